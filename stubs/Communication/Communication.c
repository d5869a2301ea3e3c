/*
 * STAND-IN for the instrument's native mainframe library "Communication.dll" (MP2100A mainframe:
 * serial number, running time, AC power setting), which this project cannot have.
 * Only the functions that MaintenanceTool.Communication P/Invokes. It keeps the mainframe's values in
 * the file "Communication.dat" in the current folder (the run folder): one line
 * "<10 serial digits> <runtime> <time the runtime was written> <AC power byte>".
 * The running time counts on in seconds from the value last written (the real unit is not known here).
 * Return value 0 = success (CM_SUCCESS), 1 = the state file cannot be read or written.
 * Built with gcc into libCommunication.so by 002_MAINTENANCE/MaintenanceTool.csproj, mapped by <dllmap>.
 */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define STATE_FILE "Communication.dat"

typedef struct
{
	uint8_t serial[10];
	uint64_t runtime;
	int64_t since;
	uint8_t power;
} MainFrame;

static int Load(MainFrame *m)
{
	memset(m, 0, sizeof(*m));
	m->since = (int64_t)time(NULL);
	FILE *f = fopen(STATE_FILE, "r");
	if (f == NULL)
	{
		return 0;	/* not written yet: blank serial, runtime from now, AC power ON (0x00) */
	}
	unsigned int s[10], p;
	unsigned long long rt;
	long long since;
	int n = fscanf(f, "%u,%u,%u,%u,%u,%u,%u,%u,%u,%u %llu %lld %u",
		&s[0], &s[1], &s[2], &s[3], &s[4], &s[5], &s[6], &s[7], &s[8], &s[9], &rt, &since, &p);
	fclose(f);
	if (n != 13)
	{
		return 1;
	}
	for (int i = 0; i < 10; i++)
	{
		m->serial[i] = (uint8_t)s[i];
	}
	m->runtime = rt;
	m->since = since;
	m->power = (uint8_t)p;
	return 0;
}

static int Save(const MainFrame *m)
{
	FILE *f = fopen(STATE_FILE, "w");
	if (f == NULL)
	{
		return 1;
	}
	for (int i = 0; i < 10; i++)
	{
		fprintf(f, i == 0 ? "%u" : ",%u", m->serial[i]);
	}
	fprintf(f, " %llu %lld %u\n", (unsigned long long)m->runtime, (long long)m->since, m->power);
	return fclose(f) == 0 ? 0 : 1;
}

uint32_t CmIfIsConnect(void)
{
	MainFrame m;
	return Load(&m) == 0 ? 0 : 1;
}

uint32_t CmIfReadMainFrameSerialNumber(uint8_t *serialNumber)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	memcpy(serialNumber, m.serial, sizeof(m.serial));
	return 0;
}

uint32_t CmIfWriteMainFrameSerialNumber(const uint8_t *serialNumber, uint64_t size)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	memset(m.serial, 0, sizeof(m.serial));
	memcpy(m.serial, serialNumber, size < sizeof(m.serial) ? size : sizeof(m.serial));
	return Save(&m);
}

uint32_t CmIfReadMainFrameRuntime(uint64_t *runtime)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	*runtime = m.runtime + (uint64_t)((int64_t)time(NULL) - m.since);
	return 0;
}

uint32_t CmIfWriteMainFrameRuntime(const uint64_t *runtime)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	m.runtime = *runtime;
	m.since = (int64_t)time(NULL);
	return Save(&m);
}

uint32_t CmIfReadMainFrameACPower(uint8_t *power)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	*power = m.power;
	return 0;
}

uint32_t CmIfWriteMainFrameACPower(const uint8_t *power)
{
	MainFrame m;
	if (Load(&m) != 0)
	{
		return 1;
	}
	m.power = *power;
	return Save(&m);
}
