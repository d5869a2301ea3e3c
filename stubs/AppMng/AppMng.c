/*
 * STAND-IN for the instrument's application manager library "AppMng.dll" (the host's native functions that
 * the waveform plug-in P/Invokes through AppMngWrapper as "..\AppMng.dll"), which this project cannot have.
 * Plain: it keeps what it is given (event receivers, status bits, integrated info, lock state), answers with
 * this machine's folders and ids, prints message boxes and host windows to stdout and logs to stderr.
 * - Folders (AmIfGetTargetPass): the run folder is $AMNG_RUN_DIR, else the current folder; the code cuts the
 *   answer after "SysFile\" or "Simulator\" and appends file names, so the run folder holds files named
 *   e.g. "SysFile\ModuleAddress_Simulation.txt" (Mono keeps '\' as a plain character).
 * - This machine: model MP2110A, module addresses of the simulation (ModuleAddress_Simulation.txt),
 *   no options, no other modules in the unit, no cooling enhancement, external control = simulation.
 * - File handles (AmIfReadFile/AmIfWriteFile) are the FILE* that the host opens with AmHostOpenFile.
 * - AmHost* functions are the host program's side (the example host calls them), not part of AppMng.dll.
 * Built with gcc into libAppMng.so by ApplicationWaveForm.csproj, mapped by <dllmap> in ApplicationWaveForm.dll.config.
 */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>

#define SLOT_MAX 16
#define SUBCPUBOARD_MAX 2
#define LOGICBOARD_MAX 2
#define OPTION_ALLNUM_MAX 25
#define MAX_SERIALNUMBER 10
#define RECEIVER_MAX 64

/* AMReturnCodes */
#define AM_SUCCESS 0
#define AM_ERR_INVALIDHANDLE 4
#define AM_ERR_FL_INVALIDFILE 207
#define AM_ERR_FL_HARDIO 211
#define AM_ERR_FL_READFAILED 216

typedef int (*EventReceiver)(void *pArgments, uint32_t dwCommand, void *pData);

/* AppMngWrapper.AEUNITINFO */
typedef struct
{
	uint32_t dwUnitID;
	void *hUnit;
	void *CompositInfo;
	void *hMainFrameConnection;
	void *SubCPULogicInfo[SUBCPUBOARD_MAX];
	void *LogicBoardLogicInfo[LOGICBOARD_MAX];
	void *SlotLogicInfo[SLOT_MAX];
	uint32_t nSlotCount;
	void *SlotInfo[SLOT_MAX];
	void *ModuleInfo;
} AEUNITINFO;

/* AppMngWrapper.AECHANGESELECTBTNELEMENT */
typedef struct
{
	uint32_t dwParamID;
	int64_t nNewValue;
} AECHANGESELECTBTNELEMENT;

/* AppMngWrapper.AESELECTBTNINFO (the members printed here) */
typedef struct
{
	uint32_t dwParamID;
	const char *szParamName;
	const char **aSzSelectList;
	uint32_t dwSelectListSize;
	const uint8_t *bitfieldShowSelectList;
	int64_t nDefaultValue;
	uint32_t dwCols;
	uint32_t dwMaxCaptionLength;
	int64_t nCurrentValue;
	uint32_t dwAlign;
} AESELECTBTNINFO;

/* AppMngWrapper.AEEDITBOXINFO (the members printed here) */
typedef struct
{
	uint32_t dwType;
	uint32_t dwParamID;
	int32_t bRound;
	int64_t nLowerLimit;
	int64_t nUpperLimit;
	const char *szParamName;
	uint32_t dwUnit;
	uint32_t dwOffset;
	uint32_t dwIncrement;
	uint32_t bitfieldEnableUnitConversion;
	int64_t nDefaultValue;
	int64_t nCurrentValue;
} AEEDITBOXINFO;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct
{
	EventReceiver function;
	void *argments;
} receivers[RECEIVER_MAX];
static int receiverCount;
static AEUNITINFO unitInfo;
static uint32_t sharedStatus;
static int integratedLock;
static unsigned char integratedInfo[1024];
static void *mainWindow;
static void *activeChannel[3];
static int remote;

/* ---------------------------------------------------------------- the host program's side */

void *AmHostOpenFile(const char *path, const char *mode)
{
	return fopen(path, mode);
}

int AmHostCloseFile(void *hFile)
{
	return hFile == NULL ? AM_ERR_FL_INVALIDFILE : fclose((FILE *)hFile);
}

void AmHostSetMainWindowHandle(void *hWnd)
{
	mainWindow = hWnd;
}

void AmHostSetActiveChannel(void *hLeft, void *hRight, void *hActive)
{
	activeChannel[0] = hLeft;
	activeChannel[1] = hRight;
	activeChannel[2] = hActive;
}

void AmHostSetRemote(int bRemote)
{
	remote = bRemote;
}

/* ---------------------------------------------------------------- events */

int AmIfAddEventReceiver(EventReceiver pFunction, void *pArgments)
{
	pthread_mutex_lock(&lock);
	int ret = AM_ERR_INVALIDHANDLE;
	if (receiverCount < RECEIVER_MAX)
	{
		receivers[receiverCount].function = pFunction;
		receivers[receiverCount].argments = pArgments;
		receiverCount++;
		ret = AM_SUCCESS;
	}
	pthread_mutex_unlock(&lock);
	return ret;
}

int AmIfRemoveEventReceiver(EventReceiver pFunction, void *pArgments)
{
	pthread_mutex_lock(&lock);
	for (int i = 0; i < receiverCount; i++)
	{
		if (receivers[i].function == pFunction && receivers[i].argments == pArgments)
		{
			receivers[i] = receivers[--receiverCount];
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return AM_SUCCESS;
}

/* Delivers the event to every registered receiver (the host's own events and the plug-in's alike). */
int AmIfSendEvent(int nEventID, void *pData)
{
	pthread_mutex_lock(&lock);
	int count = receiverCount;
	EventReceiver functions[RECEIVER_MAX];
	void *argments[RECEIVER_MAX];
	for (int i = 0; i < count; i++)
	{
		functions[i] = receivers[i].function;
		argments[i] = receivers[i].argments;
	}
	pthread_mutex_unlock(&lock);
	for (int i = 0; i < count; i++)
	{
		functions[i](argments[i], (uint32_t)nEventID, pData);
	}
	return AM_SUCCESS;
}

/* ---------------------------------------------------------------- host windows */

int AmIfMessageBox(void *hWnd, const char *lpszText, const char *lpszCaption, uint32_t nType)
{
	/* the first button of each MessageBoxTypes: IDOK, IDOK, IDABORT, IDYES, IDYES, IDRETRY */
	static const int firstButton[] = { 1, 1, 3, 6, 6, 4 };
	printf("[MessageBox] %s: %s\n", lpszCaption ? lpszCaption : "", lpszText ? lpszText : "");
	fflush(stdout);
	return nType < 6 ? firstButton[nType] : 1;
}

int AmIfShowCursorKeypadWindow(void *hWnd, AEEDITBOXINFO *pEditBoxInfo)
{
	printf("[CursorKeypadWindow] %s = %lld (%lld .. %lld)\n", pEditBoxInfo->szParamName ? pEditBoxInfo->szParamName : "",
		(long long)pEditBoxInfo->nCurrentValue, (long long)pEditBoxInfo->nLowerLimit, (long long)pEditBoxInfo->nUpperLimit);
	fflush(stdout);
	return AM_SUCCESS;
}

static void PrintSelectWindow(AESELECTBTNINFO *pSelectBtnInfo, AECHANGESELECTBTNELEMENT *pElement)
{
	printf("[SelectWindow] %s:", pSelectBtnInfo->szParamName ? pSelectBtnInfo->szParamName : "");
	for (uint32_t i = 0; i < pSelectBtnInfo->dwSelectListSize && pSelectBtnInfo->aSzSelectList != NULL; i++)
	{
		printf("%s %s", (int64_t)i == pSelectBtnInfo->nCurrentValue ? " *" : "  ", pSelectBtnInfo->aSzSelectList[i]);
	}
	printf("\n");
	fflush(stdout);
	/* nothing chosen: the current value stays */
	pElement->dwParamID = pSelectBtnInfo->dwParamID;
	pElement->nNewValue = pSelectBtnInfo->nCurrentValue;
}

int AmIfShowSelectWindow(void *hWnd, AESELECTBTNINFO *pSelectBtnInfo, AECHANGESELECTBTNELEMENT *pElement)
{
	PrintSelectWindow(pSelectBtnInfo, pElement);
	return AM_SUCCESS;
}

int AmIfShowSelectCategoryWindow(AESELECTBTNINFO *pSelectBtnInfo, AECHANGESELECTBTNELEMENT *pElement,
	void *pSelectCategoryBtnInfo, uint32_t *aCmbCategoryPair)
{
	PrintSelectWindow(pSelectBtnInfo, pElement);
	return AM_SUCCESS;
}

int AmIfInputString(void *hWnd, char *szInputString, uint32_t dwSize)
{
	printf("[InputString] %s\n", szInputString);
	fflush(stdout);
	return AM_SUCCESS;
}

int AmIfExecuteScreenCopy(void *hScreenBitmap, int bIsRemote)
{
	printf("[ScreenCopy] bitmap %p remote %d\n", hScreenBitmap, bIsRemote);
	fflush(stdout);
	return AM_SUCCESS;
}

int AmIfSaveSettingFile(void *hChannel, const char *szFileName, const char *szPath)
{
	printf("[SaveSettingFile] %s %s\n", szPath ? szPath : "", szFileName ? szFileName : "");
	fflush(stdout);
	return AM_SUCCESS;
}

int AmIfOpenSettingFile(void *hChannel, const char *szFileName, const char *szPath)
{
	printf("[OpenSettingFile] %s %s\n", szPath ? szPath : "", szFileName ? szFileName : "");
	fflush(stdout);
	return AM_SUCCESS;
}

void *AmIfGetMainWindowHandle(void)
{
	return mainWindow;
}

int AmIfGetActiveChannel(void **phLeft, void **phRight, void **phActive)
{
	*phLeft = activeChannel[0];
	*phRight = activeChannel[1];
	*phActive = activeChannel[2];
	return AM_SUCCESS;
}

int AmIfIsResultDisplay(int bDisplayBERTMode)
{
	return 1;
}

int AmIfIsRemote(void)
{
	return remote;
}

/* ---------------------------------------------------------------- kept state */

int AmIfSetIntegratedInfo(void *lpIntegratedInfo, int dwOperation)
{
	pthread_mutex_lock(&lock);
	memcpy(integratedInfo, lpIntegratedInfo, 8 + SLOT_MAX * 32);	/* AEINTEGRATEDINFO */
	pthread_mutex_unlock(&lock);
	return AM_SUCCESS;
}

int AmIfSetIntegratedLockState(int bLock)
{
	integratedLock = bLock;
	return AM_SUCCESS;
}

int AmIfIsIntegratedLockState(void)
{
	return integratedLock;
}

int AmIfSetSharedStatusBit(void *hChannel, uint32_t statusBit, int bON)
{
	pthread_mutex_lock(&lock);
	sharedStatus = bON ? (sharedStatus | statusBit) : (sharedStatus & ~statusBit);
	pthread_mutex_unlock(&lock);
	return AM_SUCCESS;
}

/* ---------------------------------------------------------------- files */

uint32_t AmIfWriteFile(void *hFile, const void *pBuffer, uint32_t nSize)
{
	if (hFile == NULL)
	{
		return AM_ERR_FL_INVALIDFILE;
	}
	return fwrite(pBuffer, 1, nSize, (FILE *)hFile) == nSize ? AM_SUCCESS : AM_ERR_FL_HARDIO;
}

uint32_t AmIfReadFile(void *hFile, void *pBuffer, uint32_t nSize)
{
	if (hFile == NULL)
	{
		return AM_ERR_FL_INVALIDFILE;
	}
	return fread(pBuffer, 1, nSize, (FILE *)hFile) == nSize ? AM_SUCCESS : AM_ERR_FL_READFAILED;
}

/* Target: 0 SysFile, 1 SysFile (documents), 2 user data, 3 log, 4 temporary, 5 simulator */
int AmIfGetTargetPass(char *lpszText, uint32_t nType)
{
	static const char *folders[] = { "SysFile\\", "SysFile\\", "UserData\\", "Log\\", "Tmp\\", "Simulator\\" };
	char cwd[1024];
	const char *run = getenv("AMNG_RUN_DIR");
	if (run == NULL || run[0] == '\0')
	{
		run = getcwd(cwd, sizeof(cwd)) ? cwd : ".";
	}
	/* the callers' StringBuilder holds 1024 + 1 characters */
	snprintf(lpszText, 1024, "%s/%s", run, folders[nType < 6 ? nType : 0]);
	return AM_SUCCESS;
}

/* ---------------------------------------------------------------- this machine */

void *AmIfGetUnitInfo(void *hModule)
{
	return &unitInfo;	/* one unit, no other modules in its slots */
}

void *AmIfGetSlotInfo(void *hModule)
{
	return NULL;
}

uint32_t AmIfGetModuleParameterValue(void *hChannel, uint32_t dwParamID, uint32_t nIndex, void *pValue, uint32_t *pSize)
{
	return AM_ERR_INVALIDHANDLE;	/* no other module in this unit answers */
}

int AmIfReadMainFrameSerialNumber(uint8_t *szSerialNumber)
{
	char host[256] = "";
	gethostname(host, sizeof(host) - 1);
	memset(szSerialNumber, 0, MAX_SERIALNUMBER);
	strncpy((char *)szSerialNumber, host, MAX_SERIALNUMBER);
	return AM_SUCCESS;
}

int AmIfGetModelType(void)
{
	return 5;	/* ModelType.MP2110A */
}

int AmIfBERTChannelCount(void)
{
	return 0;	/* BertChannel.BertNoChannel */
}

int AmIfGetScopeInfo(int scopeCh)
{
	return 1;	/* ScopeInfo.Electrical */
}

int AmIfGetReferenceReceiverType(void)
{
	return 0;	/* ReferenceReceiverType.A */
}

int AmIfGetOptionInfo(int modelType, int optionType, uint16_t *optionArray)
{
	memset(optionArray, 0, OPTION_ALLNUM_MAX * sizeof(uint16_t));	/* no options installed */
	return 0;
}

int AmIfIsExistSoftwareOption(uint16_t usOption)
{
	return 0;
}

int AmIfIsExistScope60GHzRequiredOption(void)
{
	return 0;
}

int AmIfIsEnableMode(uint32_t dwModeID)
{
	return 0;
}

uint32_t AmIfGetModuleAddressType(void)
{
	return 1;	/* ModuleAddressType.MODULEADDRESS_TYPE_SIMULATION */
}

uint32_t AmIfCheckCoolingEnhancement(void)
{
	return 0;	/* AE_COOLING_ENHANCEMENT_OFF */
}

uint32_t AmIfGetExtCtrlMode(void)
{
	return 3;	/* ExternalCtrlStatus.AE_EXTCTRL_SIMULATION */
}
