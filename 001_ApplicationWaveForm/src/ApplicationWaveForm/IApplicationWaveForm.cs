/*
 * Contract the application manager uses to drive a waveform module. It covers binding to a parent
 * window and channels, opening and saving files, getting and setting parameters, querying and
 * using functions, and reporting state. It also covers remote commands, runtime counters, status
 * LEDs and closing modal dialogs.
 */
using System;

namespace ApplicationWaveForm
{
    /// <summary>
    /// アプリケーションマネージャ(AppMng)がモジュールを操作するためのインタフェース
    /// </summary>
    public interface IApplicationWaveForm
    {
        /// <summary>
        /// モジュールが開くファイルタイプを指示
        /// </summary>
        uint dwOption { set; }

        uint BindModule(IntPtr hParent, ulong nChannelCount, IntPtr[] aChannel);

        IntPtr GetWindowInfo(IntPtr hChannel);

        /// <summary>
        /// FileOpen receives the file name as a string, while FileSave receives a raw pointer, and
        /// the data type struct arrives by value in both.
        /// </summary>
        int FileOpen(IntPtr hChannel, IntPtr hFile, string lpszFileName, CS_AEFILEDATATYPEINFO pFileDataType);

        int FileSave(IntPtr hChannel, IntPtr hFile, IntPtr lpszFileName, CS_AEFILEDATATYPEINFO pFileDataType);

        int IsValidChannel(IntPtr hChannel);

        /// <summary>
        /// pSize is passed by ref, so the module can report the size of the value it returns, and
        /// pValue carries that value as a 64-bit integer.
        /// </summary>
        uint GetParameterValue(IntPtr hChannel, uint dwParamID, uint nIndex, out long pValue, ref uint pSize);

        uint SetParameterValue(IntPtr hChannel, uint dwParamID, uint nIndex, long pValue, uint dwSize);

        int IsUsableFunction(IntPtr hChannel, uint dwModuleFunctionType);

        int UseFunction(IntPtr hChannel, uint dwModuleFunctionType, int StartStop);

        int IsEnableFunction(IntPtr hChannel, uint dwModuleFunctionType);

        CS_AEMODULESTATE GetModuleState(IntPtr hChannel);

        void NotifyActiveState(IntPtr hChannel, int bActive);

        void Shutdown();

        int TabKeyPressed(int ShiftKey);

        /// <summary>
        /// Numeric arguments come as three doubles with argCount, and other data comes as a native
        /// buffer with its length; the reply goes into ResponseBuffer, with ResponseSize passed by
        /// ref.
        /// </summary>
        int RemoteControl(IntPtr hChannel, int CommandNumber, int argCount, double Param1, double Param2, double Param3,
            IntPtr ParamBufPtr, int ParamBufLen, IntPtr ResponseBuffer, ref uint ResponseSize);

        int CheckRemoteCommandNumber(IntPtr hChannel, int CommandNumber, int RemoteErrorCode);

        /// <summary>
        /// Each read method returns success as a bool and passes the value through an out
        /// parameter, and the CRU board has its own read, reset and set methods.
        /// </summary>
        bool ReadRuntime(out uint runtime);

        bool ResetRuntime();

        bool SetRuntime(uint runtime);

        bool ReadCRUBoardRuntime(out uint runtime);

        bool ResetCRUBoardRuntime();

        bool SetCRUBoardRuntime(uint runtime);

        void CloseModalDialog(IntPtr hChannel);

        bool SetStatusLED(int onoff);

        bool SetLockStatusLED(int onoff);
    }
}
