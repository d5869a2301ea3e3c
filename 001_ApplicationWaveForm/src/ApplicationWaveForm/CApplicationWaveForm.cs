/*
 * Hosts one ScopePresenter per channel handle that the application manager binds, and answers the
 * manager's per-channel calls by routing them to that presenter, its main view or its model.
 * BindModule reads an address file to give each channel an endpoint plus one shared CRU endpoint,
 * then creates a presenter and registers the static event callback for each handle. Two static
 * lists, CreatedChannelsList and ScopePresenterList, are kept parallel, so a handle's index in the
 * first finds its presenter in the second. Each call that takes a handle looks it up first and
 * returns an invalid-object code, zero, a not-accessed state or nothing when it is absent.
 * Shutdown disposes every view and empties both lists, after which every handle looks unbound.
 * Runtime counters and status LEDs are applied across all presenters rather than per channel.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// おまじない
using AEMEMHANDLE = System.IntPtr;
using AEFILEHANDLE = System.IntPtr;
using AECHANNEL = System.IntPtr;
using AEOPTIONNO = System.UInt16;
using AEKEYCODE = System.UInt16;
using AEKEYMODE = System.UInt16;

namespace ApplicationWaveForm
{
    /// <summary>
    /// CApplicationWaveForm クラスの概要の説明です。
    /// </summary>
    [Guid("6E89D0BC-03BA-435b-A307-3E63E4D16A29")]
    public class CApplicationWaveForm : IApplicationWaveForm
    {
        // --------------------------------------------------------------
        //    List of channels
        // --------------------------------------------------------------
        static List<AECHANNEL> CreatedChannelsList = new List<AECHANNEL>();
        /// <summary>
        /// Parallel to CreatedChannelsList: the presenter at index i serves the handle at index i.
        /// BindModule appends to both in the same step and Shutdown clears both, which keeps the
        /// pairing. Both lists are static, so every instance of this class shares them.
        /// </summary>
        static List<ScopePresenter> ScopePresenterList = new List<ScopePresenter>();

        /// <summary>
        /// Holding the delegate in a static field keeps it reachable while the class is loaded, so
        /// the garbage collector does not reclaim it while native code still holds the callback
        /// registered in BindModule.
        /// </summary>
        static AppMngWrapper.EventReceiverDelegate EventReceiveCallBackDelegate = new AppMngWrapper.EventReceiverDelegate(EventReceiverCallBack);

        // --------------------------------------------------------------
        //    Initial value to be saved in the setup file
        // --------------------------------------------------------------
        const long INITIAL_VALUE_NARROW_BANDBIAS_PERCENT = 80;  // 製品版の初期値(80%)
        const long INITIAL_VALUE_FILTEROFF_BANDBIAS_PERCENT = 101; // FilterOffを考慮した設定値(101%)

        #region CApplicationModule Member

        uint _dwOption;

        /// <summary>
        /// モジュールが開くファイルタイプを指示
        /// </summary>
        /// <param name="dwOption">開くファイルタイプ。AMOPENFILETYPEの組み合わせ。</param>
        public uint dwOption
        {
            set
            {
                _dwOption = value;
            }
        }

        public CApplicationWaveForm()
		{

		}
		~CApplicationWaveForm()
		{
            //終了時にかならず呼ばれるとは限らないので、シャットダウン処理はShutdown()で実施する。
		}

        /// <summary>
        /// Binds each handle in aChannel to a new ScopePresenter. The address file is read before
        /// any presenter is made, so the nth handle receives the endpoint parsed from the nth
        /// address line (or null), and every presenter receives the same CRU endpoint. Returns
        /// AE_ALREADY_BIND as soon as a handle is already in CreatedChannelsList.
        /// </summary>
        public uint BindModule(
            System.IntPtr hParent,				// ファイルマネージャが持つモジュール表示用のフォームハンドル
            ulong nChannelCount,
            System.IntPtr[] aChannel)			// モジュールを表示するフォームハンドル
		{
            // Index into ChannelAddressPortPairs, advanced once per bound handle so each handle
            // pairs with the address line at its own position.
            int ChannelIndex = 0;
            // CopyTo needs aChannel to have no more than nChannelCount entries; if it has fewer,
            // the trailing slots stay IntPtr.Zero and go through the loop below like any other
            // handle.
            System.IntPtr[] ibyScope1ValidChannel = new System.IntPtr[nChannelCount];
            aChannel.CopyTo(ibyScope1ValidChannel, 0);

            // One entry per channel line in file order; null marks a line that was empty or was
            // not an IP address, and the presenter for that channel receives the null.
            List<IPEndPoint> ChannelAddressPortPairs = new List<IPEndPoint>();
            // Stays null unless the line after the channel lines holds a valid IP address.
            IPEndPoint cruAdressPortPair = null;
            
            // Connect addresses of Scope and CRU Unit.
            string TextFileName = "";
            // The module address type picks the file: the simulation file, the external control
            // file, or the default file for any other value.
            if (AppMngWrapper.AmIfGetModuleAddressType() == (uint)AppMngWrapper.ModuleAddressTypes.AE_MODULE_ADDRESS_TYPE_SIM)
            {
                TextFileName = "ModuleAddress_Simulation.txt";
            }
            else if (AppMngWrapper.AmIfGetModuleAddressType() == (uint)AppMngWrapper.ModuleAddressTypes.AE_MODULE_ADDRESS_TYPE_EXT)
            {
                TextFileName = "ModuleAddress_ExtCtrlOn.txt";
            }
            else
            {
                TextFileName = "ModuleAddress.txt";
            }

            const int MAX_FILE_PATH = 1024;                             //最大ファイルパス長
            // Capacity is set before the native call fills the builder with the target path.
            System.Text.StringBuilder sFullPath = new System.Text.StringBuilder(MAX_FILE_PATH + 1);
            sFullPath.Length = 0;
            string sSearch = @"SysFile\";                               //導出のために予め設定してある文字列
            AppMngWrapper.AmIfGetTargetPass(sFullPath, 1); 	            // USBフォルダ位置を文字列で受け取る
            // Keeps the target path up to and including the first "SysFile\" and appends the
            // chosen name; for example "D:\Tool\SysFile\Bin" with the default type gives
            // "D:\Tool\SysFile\ModuleAddress.txt".
            TextFileName = sFullPath.ToString().Substring(0, sFullPath.ToString().IndexOf(sSearch) + sSearch.Length) + TextFileName;

            // File layout: one header line that is skipped, then one line per channel, then one
            // CRU line. The using block closes the reader even when parsing throws.
            using (StreamReader sr = File.OpenText(TextFileName))
            {
                try
                {
                    // Read the first line.
                    sr.ReadLine();

                    for (int i = 0; i < (int)nChannelCount; i++)
                    {
                        // Read the address line.
                        string textLine = sr.ReadLine();

                        // An empty line or end of file still adds a null entry, so later lines
                        // keep their channel positions.
                        if (string.IsNullOrEmpty(textLine))
                        {
                            ChannelAddressPortPairs.Add(null);
                            continue;
                        }

                        /* Remove the comment. */
                        textLine = textLine.Trim();
                        if (textLine.IndexOf(@"//") >= 0)
                        {
                            textLine = textLine.Substring(0, textLine.IndexOf(@"//")).Trim();
                        }

                        /* Set the End point pair. */
                        IPAddress ipaddr = null;
                        if (!IPAddress.TryParse(textLine, out ipaddr))
                        {
                            ChannelAddressPortPairs.Add(null);
                            continue;
                        }

                        // A loopback address marks simulation, where each channel gets its own
                        // port: channel 0 gets 63802 and channel 2 gets 63804. Any other address
                        // uses 63802 for every channel.
                        int port = (IPAddress.IsLoopback(ipaddr)) ?
                            63802 + i : 63802; // in case of simulation, port number increments by one.
                        ChannelAddressPortPairs.Add(new IPEndPoint(ipaddr, port));
                    }
                }
                catch(Exception e)
                {
                    // A read or parse failure is logged and stops reading the remaining channel
                    // lines.
                    ScopeLogInterface.GetInstance().OutLog("[Connection Error]", "Scope board connection unexpected error. " + e.ToString());
                }

                // Set the CRU endpoint pair.
                try
                {
                    // The CRU line is the one after the last channel line and gets the same
                    // comment stripping as the channel lines.
                    string textLine = sr.ReadLine();
                    if (!string.IsNullOrEmpty(textLine))
                    {
                        textLine = textLine.Trim();
                        if (textLine.IndexOf(@"//") >= 0)
                        {
                            textLine = textLine.Substring(0, textLine.IndexOf(@"//")).Trim();
                        }

                        IPAddress ipaddr = null;
                        // A loopback CRU address gets port 63803, one above the base, and any
                        // other address gets 63802.
                        if (IPAddress.TryParse(textLine, out ipaddr))
                        {
                            // 2016.05.25 for variable CRU Address
                            cruAdressPortPair = (IPAddress.IsLoopback(ipaddr)) ?
                                new IPEndPoint(ipaddr, 63802 + 1) : // in case of simulation, port number increments by one.
                                new IPEndPoint(ipaddr, 63802);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here leaves cruAdressPortPair null and is only logged; binding
                    // continues.
                    ScopeLogInterface.GetInstance().OutLog("[Connection Error]", "CRU board connection unexpected error." + e.ToString());
                }
            }

            foreach (AECHANNEL hChannel in ibyScope1ValidChannel)
			{
                // Binding the same handle twice is refused. The lists are not rolled back, so
                // handles added earlier in this loop stay registered.
                if (CreatedChannelsList.Contains(hChannel))
                {
                    return (uint)AppMngWrapper.ModuleBindErrorCode.AE_ALREADY_BIND;
                }

				// Module info is first read through the unit info and then replaced by the slot
				// info's module info when that read succeeds. Every failure is swallowed, leaving
				// the last value read or the default.
				AppMngWrapper.AEMODULEINFO defModuleInfo = new AppMngWrapper.AEMODULEINFO();

				// Module informaion
				try
				{
					IntPtr AEUNITINFO = AppMngWrapper.AmIfGetUnitInfo(hChannel);
					AppMngWrapper.AEUNITINFO pUnitInfo = new AppMngWrapper.AEUNITINFO();
					// PtrToStructure copies the native structure behind the returned pointer into
					// a managed value.
					pUnitInfo = (AppMngWrapper.AEUNITINFO)Marshal.PtrToStructure(AEUNITINFO, pUnitInfo.GetType());

					try
					{
                        defModuleInfo = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(pUnitInfo.AEMODULEINFOModuleInfo, defModuleInfo.GetType());

						string sModuleName = new String(defModuleInfo.szModuleName);
					}
					catch
					{
					}
				}
				catch
				{
				}
				try
				{
					IntPtr AESLOTINFO = AppMngWrapper.AmIfGetSlotInfo(hChannel);
					AppMngWrapper.AESLOTINFO pUnitInfo = new AppMngWrapper.AESLOTINFO();
					pUnitInfo = (AppMngWrapper.AESLOTINFO)Marshal.PtrToStructure(AESLOTINFO, pUnitInfo.GetType());
					try
					{
                        defModuleInfo = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(pUnitInfo.AEMODULEINFOModuleInfo, defModuleInfo.GetType());
                    }
					catch
					{
					}
				}
				catch
				{
				}

				// 取得オプションナンバー
				int iTargetListCount = 25;
				// The valid option numbers for the model fill a fixed array of 25 entries, and
				// zero entries are skipped. This runs once per bound handle, so the same numbers
				// are passed to ScopeOptionManager again for each channel.
				AppMngWrapper.ModelType AEModelType = AppMngWrapper.AmIfGetModelType();
				AEOPTIONNO[] ayoTargetList = new AEOPTIONNO[iTargetListCount];
				AppMngWrapper.AmIfGetOptionInfo(AEModelType, AppMngWrapper.OptionType.Option_ALL_Valid, ayoTargetList);
				for (int i = 0; i < iTargetListCount; i++)
				{
                    if (ayoTargetList[i] > 0)
					{
                        ScopeOptionManager.Instance.AddOptionNumber(ayoTargetList[i]);
					}
				}
				// A nonzero result from the 60 GHz option check sets the option condition to true.
				ScopeOptionManager.Instance.SetOptionCondition(AppMngWrapper.AmIfIsExistScope60GHzRequiredOption() != 0);

				// Scope生成
                ScopePresenter scopePresenter = new ScopePresenter(hParent, hChannel,
                    ChannelAddressPortPairs[ChannelIndex], cruAdressPortPair);
                // Presenter and handle are appended together so their indexes stay equal; every
                // lookup and EventReceiverCallBack depend on that.
                ScopePresenterList.Add(scopePresenter);
                CreatedChannelsList.Add(hChannel);

                // Register the callback function.
                AppMngWrapper.AmIfAddEventReceiver(EventReceiveCallBackDelegate, hChannel);
                // Advances only after a handle is bound, keeping the handle's position in aChannel
                // matched to its address line.
                ChannelIndex++;
            }

            // Reached only when every handle was bound.
            return (uint) AppMngWrapper.ModuleBindErrorCode.AE_NO_ERROR;
		}

		// chenel window handle
        public IntPtr GetWindowInfo(IntPtr hChannel)
		{
            // Returns IntPtr.Zero for an unbound handle; otherwise the main view info pointer held
            // in the channel's model data.
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
                return IntPtr.Zero;

            return ScopePresenterList[index].Model.Data.MainViewInfoPointer;
        }
        /// <summary>
		/// ファイルオープン
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="lpszFileName">開くファイルの名前</param>
		/// <returns>エラーコード</returns>
        public int FileOpen(
            AECHANNEL hChannel,					// チャンネルのハンドル
            AEFILEHANDLE hFile,
            string lpszFileName,				// 開くファイルの名前
            CS_AEFILEDATATYPEINFO pFileDataType		// 指定ﾊﾟﾀｰﾝﾌｧｲﾙとﾊﾟﾀｰﾝ情報
            )			// エラーコード
		{
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                // unchecked lets the error constant convert to int even if its value lies above
                // int.MaxValue, keeping the bit pattern.
                return unchecked((int)AppMngWrapper.FileOpenErrorCode.AEFILE_OBJECT_INVALID);
            }
            WaveFormResult scopeMainView = ScopePresenterList[index].ScopeMainView;

            try
            {
                // pFileDataType is passed by reference to the main view. Any exception is logged
                // with its stack trace, shown to the user as "Invalid file." and turned into
                // AEFILE_FILE_INVALID.
                return scopeMainView.FileOpen(hFile, lpszFileName, ref pFileDataType);
            }
            catch(Exception e)
            {
                ScopeLogInterface.GetInstance().OutLog("File open error(Invalid file)", e.StackTrace.ToString());
                AppMngWrapper.AmIfMessageBox(
                        IntPtr.Zero,
                        "Invalid file.",
                        "Scope",
                        0
                        );
                return (int)AppMngWrapper.FileOpenErrorCode.AEFILE_FILE_INVALID;
            }
		}
		/// <summary>
		/// ファイルセーブ
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="lpszFileName">セーブするファイルの名前</param>
		/// <returns>エラーコード</returns>
        public int FileSave(
            AECHANNEL hChannel,				// チャンネルのハンドル
            AEFILEHANDLE hFile,
            AEMEMHANDLE lpszFileName,	        // セーブするファイルの名前
            CS_AEFILEDATATYPEINFO pFileDataType
            )    // エラーコード
		{
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return unchecked((int)AppMngWrapper.FileOpenErrorCode.AEFILE_OBJECT_INVALID);
            }
            WaveFormResult scopeMainView = ScopePresenterList[index].ScopeMainView;
            // The file name arrives as a pointer to an ANSI string and is converted before the
            // call. Exceptions from the view's FileSave are not caught here and reach the caller.
            string lpszFileName_string = Marshal.PtrToStringAnsi(lpszFileName);
			return (scopeMainView.FileSave(hFile, lpszFileName_string, ref pFileDataType));
		}

        /// <summary>
        /// 機能提供は可能かチェック
        /// </summary>
        /// <param name="hChannel">チャンネルのハンドル</param>
        /// <returns>指定した機能オブジェクトの提供は可能</returns>
        public int IsValidChannel(AECHANNEL hChannel)
        {
            // Returns 1 for a bound handle and 0 otherwise.
            if (0 <= CreatedChannelsList.IndexOf(hChannel))
            {
                return 1;
            }
            else
            {
                return 0;
            }
		}

		/// <summary>
		/// パラメータ情報を取得(AE_FUNC_PARAMETER)
		/// 機能を提供していれるすべてのチャンネルで、対象となるパラメータの意味が同一であること
		/// (例) BER：0.1を100倍表現とか。
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="dwParamID">PARAMETERID_"で始まる列挙値</param>
		/// <param name="nIndex">パラメータが同時に２項目以上取得可能なものには、置数１~dwSizeを設定</param>
		/// <param name="pValue">パラメータ値</param>
		/// <param name="pSize">パラメータのサイズ</param>
		/// <returns>エラーコード</returns>
        public uint GetParameterValue(
            AECHANNEL hChannel,					// チャンネルのハンドル
            uint dwParamID,						// PARAMETERID_"で始まる列挙値
            uint nIndex,						// パラメータが同時に２項目以上取得可能なものには、置数１~dwSizeを設定
            out long pValue,                    // 取得用値受け取り用(Setの場合はIn, Getの場合はout)
            ref uint pSize                      // 設定用パラメータのサイズ
            )	//Setの場合はデータサイズの指定 Getの場合はデータ取得先バッファサイズの指定
		{
            // Set first so the out value is defined even when the handle is unknown.
            pValue = 0;
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return (uint)AppMngWrapper.ModuleBindErrorCode.AE_INVALID_OBJECT;
            }
            // dwParamID is cast to PublicParameters; the presenter fills pValue and supplies the
            // returned error code.
            return ScopePresenterList[index].GetParameter((AppMngWrapper.PublicParameters)dwParamID, ref pValue);
		}

		/// <summary>
		/// パラメータ情報を設定(AE_FUNC_PARAMETER)
		/// 機能を提供していれるすべてのチャンネルで、対象となるパラメータの意味が同一であること
		/// (例) BER：0.1を100倍表現とか。
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="dwParamID">PARAMETERID_"で始まる列挙値</param>
		/// <param name="nIndex">パラメータが同時に２項目以上取得可能なものには、置数１~dwSizeを設定</param>
		/// <param name="pValue">パラメータ値</param>
		/// <param name="dwSize">パラメータのサイズ</param>
		/// <returns>エラーコード</returns>
        public uint SetParameterValue(
            AECHANNEL hChannel,					// チャンネルのハンドル
			uint dwParamID,						// PARAMETERID_"で始まる列挙値
			uint nIndex,						// パラメータが同時に２項目以上取得可能なものには、置数１~dwSizeを設定
			long pValue,                        // 取得用値受け取り用(Setの場合はIn, Getの場合はout)
			uint dwSize                         // 設定用パラメータのサイズ
			)	//Setの場合はデータサイズの指定 Getの場合はデータ取得先バッファサイズの指定
        {
            // Only the handle is checked; a bound handle gets AE_NO_ERROR.
            if (CreatedChannelsList.IndexOf(hChannel) < 0)
            {
                pValue = 0;
                return (uint)AppMngWrapper.ModuleBindErrorCode.AE_INVALID_OBJECT;
            }
            return (uint)AppMngWrapper.ModuleBindErrorCode.AE_NO_ERROR;
		}

		/// <summary>
		/// 各チャンネルで特定の機能を提供していれるか。
		/// 機能提供の有無をページ移行前に知るため
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
        /// <param name="dwModuleFunctionType">dwModuleFunctionTypeで始まる列挙値</param>
		/// <returns>エラーコード</returns>
        public int IsUsableFunction(
			AECHANNEL hChannel,					// チャンネルのハンドル
            uint dwModuleFunctionType
			)	// dwModuleFunctionTypeで始まる列挙値
		{
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return 0;
            }
            // An unbound handle gives 0. In normal mode, measure start, measure stop and
            // initialize are usable. In CRU-only mode, only initialize is; reboot and power down
            // return 0, the same as any unlisted function.
            if (!ScopePresenterList[index].Model.Data.CRUOnlyMode)
            {
                switch ((AppMngWrapper.ModuleFunctionTypes)dwModuleFunctionType)
                {
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START:
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_STOP:
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE:
                    return 1;
                default:
                    return 0;
                }
                    
            }
            else
            {
                switch ((AppMngWrapper.ModuleFunctionTypes)dwModuleFunctionType)
                {
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_REBOOT:
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_POWERDOWN:
                    return 0;
                case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE:
                    return 1;
                default:
                    return 0;
                }
            }
		}


		/// <summary>
		/// モジュールの機能が実行できるようにする
		/// ここで初めてスロットへのアクセスを開始する
		/// アクセスに際して他に制限のあるモジュールだけに使用する
		/// 今のところIP-**以下すべてが制限あり
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="dwModuleFunctionType">dwModuleFunctionTypeで始まる列挙値</param>
		/// <param name="StartStop">入力パラメータ</param>
		/// <returns>エラーコード</returns>
        public int UseFunction(
			AECHANNEL hChannel,					// チャンネルのハンドル
            uint dwModuleFunctionType,	        // dwModuleFunctionTypeで始まる列挙値
            int StartStop)
		{
            // An unbound handle returns AE_OBJECT_INVALID before any function is dispatched.
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_OBJECT_INVALID;
            }
            ScopePresenter presenter = ScopePresenterList[index];
            WaveFormResult scopeMainView = presenter.ScopeMainView;

			// Each listed function returns AE_NO_ERROR once handled; an unlisted function returns
			// AE_INVALID_FUNCTION.
			switch ((AppMngWrapper.ModuleFunctionTypes)dwModuleFunctionType)
			{
			case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_STOP:
                scopeMainView.Presenter.StopMeasurementSelect();
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;

			case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE:
                // Measurement is stopped first, then the presenter is initialized.
                scopeMainView.Presenter.StopMeasurementSelect();
                presenter.Initialize();
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;

            case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START:
                // Start is ignored while a jitter task or calibration runs, and AE_NO_ERROR is
                // still returned.
                if ( !(scopeMainView.Presenter.Model.Data.JitterProcTaskRunning || scopeMainView.Presenter.Model.Data.CalibrationRunning))
                {
                    // With pattern search enabled, the selected measurement starts only when at
                    // least one input is enabled.
                    if (scopeMainView.Presenter.Model.Data.PatternSearchEnable)
                    {
                        if (scopeMainView.Presenter.Model.Data.AnyInputsEnabled)
                        {
                            scopeMainView.Presenter.StartMeasurementSelect();
                        }
                    }
                    else
                    {
                        // Otherwise one request per scope channel is built and all are sent in a
                        // single update. A running channel is only cleared, while a stopped
                        // channel is set to run with clear and parameter-changed flags; with
                        // channel A running and B stopped, A gets Clear and B gets
                        // Run|Clear|ParamChanged.
                        var requestList = ScopeUtility.MakeMeasurementStateRequestList(Scope.ChannelArray.Length);
                        foreach (var channel in Scope.ChannelArray)
                        {
                            if (scopeMainView.Presenter.Model[channel].Running)
                            {
                                requestList.Add(ScopeUtility.MakeMeasurementStateRequest(
                                    channel.ToChannels(), Scope.MeasurementStateRequest.ClearRequest));
                            }
                            else
                            {
                                requestList.Add(ScopeUtility.MakeMeasurementStateRequest(
                                    channel.ToChannels(),
                                    Scope.MeasurementStateRequest.RunRequest |
                                    Scope.MeasurementStateRequest.ClearRequest |
                                    Scope.MeasurementStateRequest.ParamChangedRequest));
                            }
                        }
                        scopeMainView.Presenter.UpdateMeasurementStateRequest(requestList);
                    }
                }
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;


            // Accepted with no action.
            case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_SYNCH_STANDBY:
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;

            case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_FILE_READ_ALL_PRE:
                // Prep and finish bracket the manager's read of all files, calling the main view
                // before and after it.
                scopeMainView.FileOpenPrep();
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;

            case AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_FILE_READ_ALL_FIN:
                scopeMainView.FileOpenFinish();
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_NO_ERROR;

            default:
                return (int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_INVALID_FUNCTION;
			}

		}

		/// <summary>
		/// モジュールにおける特定機能の使用可能性をチェック
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <param name="dwModuleFunctionType">dwModuleFunctionTypeで始まる列挙値</param>
		/// <returns>エラーコード</returns>
        public int IsEnableFunction(
			AECHANNEL hChannel,					// チャンネルのハンドル
            uint dwModuleFunctionType	        // dwModuleFunctionTypeで始まる列挙値
			)
		{
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return 0;

            }
            WaveFormResult scopeMainView = ScopePresenterList[index].ScopeMainView;

            AppMngWrapper.ModuleFunctionTypes dwFunc = (AppMngWrapper.ModuleFunctionTypes)dwModuleFunctionType;

			// For a bound handle, only synchronized standby and initialize are enabled. Every
			// other function, and any unbound handle, gives 0.
			if ((dwFunc == AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_SYNCH_STANDBY) ||
                (dwFunc == AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE))
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 機能オブジェクトの状態を取得(AE_FUNC_GET_STATE)
		/// 
		/// </summary>
		/// <param name="hChannel">チャンネルのハンドル</param>
		/// <returns>モジュールの状態</returns>
        public CS_AEMODULESTATE GetModuleState(
			AECHANNEL hChannel					// チャンネルのハンドル
			)
		{
            CS_AEMODULESTATE csModuleState;
            int index = CreatedChannelsList.IndexOf(hChannel);
            // The main frame part is always reported as normal with no error, whatever the
            // channel's state.
            csModuleState.byMainFrameCond = (Byte)AppMngWrapper.State.AE_MODULESTATE_NORMAL; // Issue for MM when the module changes into ERROR state, status bar in AppFrame is no change when channel 4 error state
            csModuleState.wMainFrameErr = (ushort)AppMngWrapper.ErrorCode.AE_MODULEERROR_NOERROR;
			if (index >= 0)
			{
                WaveFormResult scopeMainView = ScopePresenterList[index].ScopeMainView;
                ScopeModel scopeModel = ScopePresenterList[index].Model;
                // A running model means operating; otherwise the channel is on standby.
                if (scopeMainView.Presenter.Model.Running)
                {
                    csModuleState.byChannelState = (Byte)AppMngWrapper.State.AE_MODULESTATE_OPERATING;
                }
                else
                {
                    csModuleState.byChannelState = (byte)AppMngWrapper.State.AE_MODULESTATE_STANDBY;
                }
                // Alarms are checked in a fixed priority and only the first match is reported:
                // firmware temperature (6), CalibrationTemperatureAbs above 5.0 (5), firmware
                // clock (23), then external CRU clock (25) and temperature (32), which count only
                // when IsCRU53G holds. A temperature alarm together with a clock alarm reports
                // only error 6.
                if (scopeModel.Data.Firmware.TemperatureAlarm)
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
				    csModuleState.wChannelErr  = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_6;
                }
                else if (scopeModel.Data.CalibrationTemperatureAbs() > 5.0)
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
                    csModuleState.wChannelErr = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_5;
                }
                else if (scopeModel.Data.Firmware.InternalClockAlarm)
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
				    csModuleState.wChannelErr  = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_23;
                }
                else if (scopeModel.Data.IsCRU53G() && scopeModel.Data.ExternalCRUFirmware.InternalClockAlarm)
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
				    csModuleState.wChannelErr  = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_25; // 2.15.0
                }
                else if (scopeModel.Data.IsCRU53G() && scopeModel.Data.ExternalCRUFirmware.TemperatureAlarm)
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
				    csModuleState.wChannelErr  = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_32; // 2.15.0
                }
                else
                {
				    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_NORMAL;
				    csModuleState.wChannelErr  = (ushort)AppMngWrapper.ErrorCode.AE_MODULEERROR_NOERROR;
                    
                    // System Fata Check.
                    if (!scopeModel.Data.SystemConfigrationFatalCheck)
                    {
                        // The system configuration check runs once per model because the flag is
                        // set afterwards. Errors 33 to 35 are therefore reported only by the call
                        // that ran the check, and later calls report normal unless an alarm fires.
                        bool fatalCheckTestMode = false;
                        
                        // Read the ini file
                        String TextFileName = ScopeData.SystemFilePath + "MP2100A.ini";
                        
                        StringBuilder sb = new StringBuilder(255);
                        Win32APIWrapper.GetPrivateProfileString(
                            "SystemErrorTest",
                            "TestMode",
                            "OFF",
                            sb,
                            255,
                            TextFileName);
                        // TestMode in section SystemErrorTest defaults to OFF. Only the exact text
                        // "ON" enables test mode, which raises error 33 or 34 where the external
                        // control mode alone would not.
                        if (sb.ToString() == "ON")
                            fatalCheckTestMode = true;
                        
                        // System (basicaly Based A88D06A or A88D06B).
                        uint tmpCoolingEnhance = AppMngWrapper.AmIfCheckCoolingEnhancement();
                        uint tmpExtCtrlMode = AppMngWrapper.AmIfGetExtCtrlMode();
                        
                        // With cooling enhancement on, an external control mode below 2, or test
                        // mode, gives error 33; mode 2 or higher without test mode stays normal.
                        if (tmpCoolingEnhance == (uint)AppMngWrapper.AE_COOLING_ENHANCEMENT.AE_COOLING_ENHANCEMENT_ON)
                        {
                            if ((tmpExtCtrlMode < 2) ||
                                (fatalCheckTestMode == true))
                            {
                                csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
                                csModuleState.wChannelErr = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_33;
                            }
                        }
                        else if ((tmpCoolingEnhance == (uint)AppMngWrapper.AE_COOLING_ENHANCEMENT.AE_COOLING_ENHANCEMENT_OFF) || (tmpCoolingEnhance == (uint)AppMngWrapper.AE_COOLING_ENHANCEMENT.AE_COOLING_ENHANCEMENT_ILLEGAL))
                        {
                            // With cooling enhancement off or illegal, only a 60 GHz scope is
                            // checked. Mode exactly 2 gives error 35 even in test mode, because it
                            // is tested first; a mode below 2, or test mode, gives 34. Any other
                            // cooling value leaves the state normal.
                            if (ScopeOptionManager.Instance.Is60GHzScope)
                            {
                                if (tmpExtCtrlMode == 2)
                                {
                                    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
                                    csModuleState.wChannelErr = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_35;
                                }
                                else if ((tmpExtCtrlMode < 2) ||
                                    (fatalCheckTestMode == true))
                                {
                                    csModuleState.wChannelCond = (ushort)AppMngWrapper.State.AE_MODULESTATE_ERROR;
                                    csModuleState.wChannelErr = (ushort)AppMngWrapper.ErrorCode.AE_USER_MODULEERROR_34;
                                }

                            }
                        }

                        scopeModel.Data.SystemConfigrationFatalCheck = true;
                    }
                }
			}
			else
			{
                // An unbound handle reports not accessed with a normal condition and no error.
                csModuleState.byChannelState = (byte)AppMngWrapper.State.AE_MODULESTATE_NOT_ACCESSED;
				csModuleState.wChannelCond   = (ushort)AppMngWrapper.State.AE_MODULESTATE_NORMAL;
				csModuleState.wChannelErr    = (ushort)AppMngWrapper.ErrorCode.AE_MODULEERROR_NOERROR;
			}

            return csModuleState;
		}

        /// <summary>
        /// active state
        /// </summary>
        public void NotifyActiveState(AECHANNEL hChannel, int bActive)
        {
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return;
            }
            ScopePresenter scopePresenter = ScopePresenterList[index];

            // GetWindow with GW_CHILD returns the parent's child at the top of the Z order. If
            // that is already this channel's main form, it is brought on top; otherwise the
            // setting dialogs are closed, except in CRU-only mode.
            if (Win32APIWrapper.GetWindow(scopePresenter.CurrentMainForm.ParentHandle, Win32APIWrapper.GetWindow_Cmd.GW_CHILD) == 
                scopePresenter.CurrentMainForm.Handle)
            {
                Toolkit.SetWindowOnTop(scopePresenter.CurrentMainForm.Handle);
            }
            else
            {
                if (!scopePresenter.Model.Data.CRUOnlyMode)
                {
                    scopePresenter.ScopeMainView.CloseAllSettingDialog();
                }
            }
        }

        public void Shutdown()
        {
            // Each view is shut down before it is disposed; in CRU-only mode the external CRU form
            // is disposed too.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                presenter.ScopeMainView.Shutdown();
                presenter.ScopeMainView.Dispose();
                if (presenter.Model.Data.CRUOnlyMode)
                {
                    presenter.ExternalCRUForm.Dispose();
                }
            }
            // Clearing both lists makes every handle unbound, so later calls give their
            // invalid-object or zero results and BindModule can bind the same handles again.
            ScopePresenterList.Clear();

            CreatedChannelsList.Clear();
        }

        public int TabKeyPressed(int ShiftKey)
        {
            bool tabMoved = false;
            // The first presenter whose view handles the key ends the loop, with nonzero ShiftKey
            // passed as true. Returns -1 when a view moved the focus and 0 when none did.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                if (presenter.ScopeMainView.TabKeyPressed(ShiftKey != 0))
                {
                    tabMoved = true;
                    break;
                }
            }
            if (tabMoved)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }


        // Remote Command

        public int RemoteControl(
            AECHANNEL hChannel,					// チャンネルのハンドル
            int CommandNumber,
            int argCount,
            double Param1,
            double Param2,
            double Param3,
            IntPtr ParamBufPtr,
            int ParamBufLen,
            IntPtr ResponseBuffer,
            ref uint ResponseSize
            )
        {
            int index = CreatedChannelsList.IndexOf(hChannel);

            if (index < 0)
            {
                return (int)AppMngWrapper.RemoteErrorCode.AE_REMOTE_OBJECT_INVALID;
            }

            WaveFormResult scopeMainView = ScopePresenterList[index].ScopeMainView;
            ScopeModel scopeModel = ScopePresenterList[index].Model;

            // Cleared before processing so that a command with no response reports size 0.
            ResponseSize = 0;

            byte[] responseString = null;
            int ret = RemoteCommands.ProcessCommand(scopeMainView, CommandNumber, argCount,
                Param1, Param2, Param3, ParamBufPtr, ParamBufLen, out responseString,
                scopeMainView.Presenter);

            if (responseString != null)
            {
                // Marshal.Copy writes the whole response with no check against a buffer size, so
                // ResponseBuffer must hold the longest possible response; ResponseSize then
                // reports the byte count.
                Marshal.Copy(responseString, 0, ResponseBuffer, responseString.Length);
                ResponseSize = (uint)responseString.Length;
            }

            return ret;
        }

        // Check Remote Control method
        public int CheckRemoteCommandNumber(
            AECHANNEL hChannel,					
            int CommandNumber,
            int RemoteErrorCode
            )
        {
            int index = CreatedChannelsList.IndexOf(hChannel);

            if (index < 0)
            {
                return (int)AppMngWrapper.RemoteErrorCode.AE_REMOTE_OBJECT_INVALID;
            }

            // Validation of the command number is passed on with the channel's presenter and the
            // caller's error code.
            return RemoteCommands.ProcessCheckRemoteCommandNumber(ScopePresenterList[index], 
                CommandNumber, RemoteErrorCode);
        }

        // 2.11.0
        // Move from MainFrame for AE_MODULEFUNC_SYNCH_STANDBY
        /// <summary>
        /// 積算時間を取得する
        /// </summary>
        /// <param name="runtime">Runtime for only APL</param>
        /// <returns></returns>
        public bool ReadRuntime(out uint runtime)
        {
            runtime = 0;
            // With several presenters, the result is the last presenter's counter; with none, it
            // is 0 and true. The first exception returns false.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    runtime = presenter.Model.Data.Firmware.BertWaveRunTimeMP2110A;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 積算時間をリセットする
        /// </summary>
        /// <returns></returns>
        public bool ResetRuntime()
        {
            // Presenters are reset in list order; if one throws, false is returned and the ones
            // before it stay reset.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.Firmware.BertWaveRunTimeMP2110A = 0;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 積算時間をセットする
        /// </summary>
        /// <param name="runtime">integrated time for only APL</param>
        /// <returns></returns>
        public bool SetRuntime(uint runtime)
        {
            // Every presenter gets the same value in list order; if one throws, false is returned
            // and the earlier ones keep the new value.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.Firmware.BertWaveRunTimeMP2110A = runtime;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 積算時間をFirmwareから取得する(CRU用)
        /// </summary>
        /// <param name="runtime"></param>
        /// <returns></returns>
        public bool ReadCRUBoardRuntime(out uint runtime)
        {
            runtime = 0;
            // Reads the external CRU firmware counter under the same rules as ReadRuntime: the
            // last presenter wins and an exception gives false.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    runtime = presenter.Model.Data.ExternalCRUFirmware.BertWaveRunTimeMP2110A;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 積算時間をリセットする
        /// </summary>
        /// <returns></returns>
        public bool ResetCRUBoardRuntime()
        {
            // Resets the external CRU counters in list order, stopping with false at the first
            // exception.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.ExternalCRUFirmware.BertWaveRunTimeMP2110A = 0;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 積算時間をCRUのFirmwareにセットする
        /// </summary>
        /// <param name="runtime"></param>
        /// <returns></returns>
        public bool SetCRUBoardRuntime(uint runtime)
        {
            // Writes runtime to every external CRU firmware in list order, stopping with false at
            // the first exception.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.ExternalCRUFirmware.BertWaveRunTimeMP2110A = runtime;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// モーダルダイアログを閉じる
        /// </summary>
        /// <param name="hChannel">Channel Handle</param>
        public void CloseModalDialog(IntPtr hChannel)
        {
            int index = CreatedChannelsList.IndexOf(hChannel);
            if (index < 0)
            {
                return;
            }

            // Does nothing for an unbound handle; otherwise the main view closes its modal dialog.
            ScopePresenterList[index].ScopeMainView.CloseModalDialog();
        }


        /// <summary>
        /// Set Lamp Status (Valid setting must be OrangeLamp)
        /// </summary>
        /// <param name="onoff">1=On, 0=Off</param>
        /// <returns>True or False</returns>
        public bool SetStatusLED(int onoff)
        {
            // onoff goes to the Firmware of every presenter; the first exception stops the loop
            // and returns false.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.Firmware.SetStatusLED(onoff);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        public bool SetLockStatusLED(int onoff)
        {
            // Works like SetStatusLED but drives the external CRU firmware of each presenter.
            foreach (ScopePresenter presenter in ScopePresenterList)
            {
                try
                {
                    presenter.Model.Data.ExternalCRUFirmware.SetStatusLED(onoff);
                }
                catch
                {
                    return false;
                }
            }
            return true;

        }

        #endregion

        // ----------------------------------------------------------------
        //      Functions called via hook
        // ----------------------------------------------------------------        
        private static int EventReceiverCallBack(IntPtr pArgments, uint dwCommand, IntPtr pData)
        {
            // pArgments carries the channel handle registered with AmIfAddEventReceiver in
            // BindModule, which finds the presenter that handles the event; an unknown handle
            // returns 0.
            int index = CreatedChannelsList.IndexOf(pArgments);

            if (index < 0)
            {
                return 0;
            }
            else
            {
                return ScopePresenterList[index].EventReceiver(dwCommand, pData);
            }
        }

    }
}
