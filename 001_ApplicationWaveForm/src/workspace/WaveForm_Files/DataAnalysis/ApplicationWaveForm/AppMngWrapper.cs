/*
 * Declares the managed side of a native application-manager interface: constants that fix array
 * lengths, enums for status codes, events, units and device settings, structs whose field order
 * and inline array sizes mirror native layouts, and extern entry points into the manager, logging
 * and FFT libraries. Callers fill these structs and pass them by reference to the imported
 * functions, or read raw pointers that those functions return. The constants are baked into the
 * SizeConst of the marshaled arrays, so they and the struct layouts must change together. One
 * static delegate bridges native parameter-change callbacks back to a managed settings dialog or
 * scope presenter through a GCHandle passed as the instance pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace ApplicationWaveForm
{
    partial class AppMngWrapper
    {
        //---------------------------------------------------------------
        // 定数
        //---------------------------------------------------------------

        public const int MAX_SERIALNUMBER = 10;                     // 最大シリアル番号

        /// <summary>
        /// These private counts are only used as SizeConst values for inline arrays below, so each
        /// one fixes the byte layout the native library sees; changing one shifts every later field
        /// of the struct that uses it.
        /// </summary>
        private const int SUBCPUBOARD_MAX = 2;                      // サブCPUボード枚数
        private const int LOGICBOARD_MAX = 2;                       // ロジックボード枚数
        /// <summary>
        /// SLOT_MAX is public and sizes four inline arrays: the per-channel integrated info, the
        /// logic-board slot pointers, and both slot-pointer arrays of the unit info.
        /// </summary>
        public const int SLOT_MAX = 16;                             // スロット枚数
        private const int UNIT_MAX = 4;                             // 最大マルチ機器台数
        private const int MODULE_NAME_MAX = 10;                     // 最大モジュール名
        private const int MODULE_SERIALNUM_MAX = 10;                // 最大モジュールシリアル番号
        private const int MODULE_HWVER_SIZE = 3;                    // モジュールHWバージョンサイズ                       
        private const int MODULE_FPGAVER_SIZE = 3;                  // モジュールFPGAバージョンサイズ                      
        private const int FPGA_MAX = 7;                             // FPGA個数
        private const int PLD_MAX = 1;                              // PLD個数
        private const int OPTION_FPGA_MAX = 4;                      // OPTION FPGA個数
        private const int OPTION_MAX = 20;                          // オプション情報最大数
        private const int PACKAGE_MAX = 10;                         // パッケージ情報最大数
        /// <summary>
        /// MAX_SERIALNUMBER above, OPTION_ALLNUM_MAX and BTN_MAX are public for callers; none of
        /// the three sizes anything in this file.
        /// </summary>
        public const int OPTION_ALLNUM_MAX = 25;                    // オプションの全数
        private const int MODULE_DIPSW_MAX = 3;                     // モジュールディップSW最大数(S1～S3)
        private const int MODULE_BOOTVER_SIZE = 3;                  // モジュールのBOOTバージョン最大数
        private const int MODULE_APPVER_SIZE = 3;                   // モジュールのアプリケーションバージョン最大数
        private const int MODULE_MACADDRESS_SIZE = 6;               // MACアドレス最大数
        private const int CHANNEL_MAX = 8;                          // チャンネル枚数
        /// <summary>
        /// Base added to the module function IDs below, so the first of them, output, is 30000 + 1
        /// = 30001.
        /// </summary>
        private const int APFUNC_AMOFFSET = 30000;                  // アプリ独自関数IDのオフセット値
        public const int BTN_MAX = 50;		                        // ボタン最大数


        //-------------------------
        // ステータスコード一覧
        //-------------------------
        public enum AMReturnCodes
        {
            /// <summary>
            /// Codes are grouped by range: 1 to 10 are general, and each later group starts at an
            /// explicit offset (101, 201, 301, 401, 501, 601), with its members counting up from
            /// there.
            /// </summary>
            AM_SUCCESS = 0,
            /// <summary>
            /// AmNoErr is an alias with the same value 0, so the enumerator after it continues from
            /// 0 and AM_ERROFFSET becomes 1.
            /// </summary>
            AmNoErr = AM_SUCCESS,
	        /// <summary>
	        /// Counting from that offset, AM_ERR_UNKNOWN is 2 and AM_ERR_COMMAND_FAILED ends the
	        /// general group at 10.
	        /// </summary>
	        AM_ERROFFSET,                           // 小分類
	        AM_ERR_UNKNOWN,		                    // 不明なエラー
	        AM_ERR_INVALIDPARAMETER,		        // 不正なパラメータ
	        AM_ERR_INVALIDHANDLE,		            // 不正なハンドル
	        AM_ERR_SYSTEMERROR,		                // システムエラー
	        AM_ERR_OUTOFMEMORY,		                // メモリ不足
            AM_ERR_INVALID_ARG,                     // 指定できない引数
            AM_ERR_PARAMINFO_ERR,                   // パラメータ情報エラー
            AM_ERR_UNKNOWN_COMMAND,                 // 登録されていないコマンド
            AM_ERR_COMMAND_FAILED,                  // コマンド操作に失敗した

            /// <summary>
            /// The unit group starts at 101, so the init and exit command failures are 102 and 103.
            /// </summary>
            AM_ERROFFSET_UT     = 101,              // 小分類:ユニットエラー                  
            AM_ERR_UT_INITCOMMAND,                  // (UNITENTRY_INIT)コマンド処理に失敗
            AM_ERR_UT_EXITCOMMAND,                  // (UNITENTRY_EXIT)コマンド処理に失敗   

            /// <summary>
            /// File errors count up from 201: FILENOTFOUND is 203, BADPATH 204, and the last one,
            /// COMPOSITION, is 217.
            /// </summary>
            AM_ERROFFSET_FL     = 201,		        // 小分類:ファイルエラー   
	        AM_ERR_FL_GENERIC,		                // 不明なエラー
	        AM_ERR_FL_FILENOTFOUND,		            // ファイルが見つからない
	        AM_ERR_FL_BADPATH,		                // 不正なパス
	        AM_ERR_FL_TOOMANYOPEN,		            // オープンできるファイル数のオーバー
	        AM_ERR_FL_ACCESSDENIED,		            // アクセス禁止
        	AM_ERR_FL_INVALIDFILE,		            // 不正なファイルハンドル
	        AM_ERR_FL_REMOVECURRENTDIR,		        // 変更したディレクトリを実行使用としている
        	AM_ERR_FL_DIRECTORYFULL,		        // ディレクトリがいっぱい(ルートディレクトリで使用される)
	        AM_ERR_FL_BADSEEK,		                // 不正なシーク位置指定
	        AM_ERR_FL_HARDIO,		                // ハードウェアによる I/O エラー
	        AM_ERR_FL_SHARINGVIOLATION,		        // 共有違反
        	AM_ERR_FL_LOCKVIOLATION,		        // ロック違反
        	AM_ERR_FL_DISKFULL,		                // ディスクの空き領域不足
        	AM_ERR_FL_ENDOFFILE,		            // ファイルの終わり
        	AM_ERR_FL_READFAILED,		            // 読み込みに失敗した
        	AM_ERR_FL_COMPOSITION,		            // ファイルの構成が不正

            /// <summary>
            /// Printer errors run from 302 (printer enumeration) to 310 (bitmap drawing).
            /// </summary>
            AM_ERROFFSET_PR     = 301,              // 小分類:プリンターエラー   
            AM_ERR_PR_PRINTERENUM,                  // プリンターが見つかりません
            AM_ERR_PR_DCCREATE,                     // デバイスコンテキストに失敗
            AM_ERR_PR_JOBCREATE,                    // 印刷ジョブに失敗
            AM_ERR_PR_GENERIC,                      // 不明なエラー
            AM_ERR_PR_APPABORT,                     // 印刷アプリケーションエラー
            AM_ERR_PR_USERABORT,                    // ユーザーによる中断
            AM_ERR_PR_OUTOFDISK,                    // ディスクの空き領域不足
            AM_ERR_PR_OUTOFMEMORY,                  // プリンター・メモリ不足
            AM_ERR_PR_BITMAPDRAW,                   // ビットマップ描画に失敗

            /// <summary>
            /// Application errors count up from 401, from 402 for the missing module DLL to 406 for
            /// a failed download.
            /// </summary>
            AM_ERROFFSET_AP     = 401,              // 小分類:アプリケーションエラー
            AM_ERR_AP_MODULE_DLL_NOTHING,           // DLLが見つからない
            AM_ERR_AP_MODULE_DLL_IF_FAILED,         // DLLのインタフェースの処理に失敗した
            AM_ERR_AP_BIND_FAILED,                  // バインドに失敗した
            AM_ERR_AP_DOWNLOADED,                   // ダウンロードファイルがすでにダウンロードされている
            AM_ERR_AP_DOWNLOADFAILED,               // ダウンロードに失敗した
                                                                   
            /// <summary>
            /// The grouping offset is spelled ERROROFFSET, unlike the other group offsets; its two
            /// members are 502 and 503.
            /// </summary>
            AM_ERROROFFSET_GR   = 501,              // 小分類:グルーピングエラー
            AM_ERR_GR_SET_FALSE_PARAMETERE,         // 不当なパラメーターの設定
            AM_ERR_GR_SET_FALSE_COMBINATION,        // チャンネルの組み合わせが不正

            /// <summary>
            /// Card errors are 602 for a slot that is not found and 603 for a different download
            /// target.
            /// </summary>
            AM_ERROFFSET_CB     = 601,              // 小分類:カードエラー
            AM_ERR_CB_SLOT_NOTFOUND,                // スロットの位置が見つからない
            AM_ERR_CB_DIFFERENTMODULE,              // ダウンロード対象の機器が違う

            // リモートコマンドの戻り値
	        AM_ERR_RM_INVALIDCHAR       =  -101,
            /// <summary>
            /// The remote-command codes are negative and set one by one, so they cannot overlap any
            /// of the positive group ranges above; gaps such as -103 and -105 to -107 are simply
            /// not declared.
            /// </summary>
            AM_ERR_RM_SYNTAX            =  -102,
            AM_ERR_RM_DATATYPE          =  -104,
	        AM_ERR_RM_PARAMNOTALLOWED   =  -108,
	        AM_ERR_RM_COMMANDHEADER     =  -110,
	        AM_ERR_RM_PROGRAMMNEMONICLONG = -112,
	        AM_ERR_RM_UNDEFINEDHEADER   =  -113,
	        AM_ERR_RM_PARAMERROR        =  -220,
	        AM_ERR_RM_SETTINGCONFLICT   =  -221,
	        AM_ERR_RM_SYSTEMERROR       =  -310,
	        AM_ERR_RM_NOTEXECSYSCMD     =  -500
        }

        //-------------------------
        // アプリケーションのステータスコード一覧
        //-------------------------
        public enum APReturnCodes
        {
            /// <summary>
            /// Application codes are a separate, smaller scheme from AMReturnCodes; both use 0 for
            /// success, so a result must be compared against the enum it came from.
            /// </summary>
            AP_SUCCESS = 0,
            AP_ERROFFSET,
            /// <summary>
            /// AP_ERR_UNKNOWN shares the value 1 with AP_ERROFFSET, so the next member is 2 and the
            /// list ends at AP_ERR_CONST_INFO_CHANGED = 11.
            /// </summary>
            AP_ERR_UNKNOWN = AP_ERROFFSET,
            AP_ERR_NONREGISTERD_CHANNEL,
            AP_ERR_PARAMETERINFO_FAILED,
            AP_ERR_SEND_PARAMETERSIZE_FAILED,
            AP_ERR_NOT_INITIALIZED,
            AP_ERR_CHANNEL_DIFF,
            AP_ERR_MODULE_FAILED,
            AP_ERR_FUNCTION_FAILED,
            AP_ERR_ARGUMENT_FAILED,
            AP_ERR_LOWMEMORY,
            AP_ERR_CONST_INFO_CHANGED
        }

        // イベント定義
        public enum Events
        {
            /// <summary>
            /// Event IDs are explicit and start at 10001; 10255 for the disconnect confirmation
            /// stands apart from the consecutive block.
            /// </summary>
            AMEVT_CHANGE_PARAM = 10001,      // パラメータ変更イベント
            AMEVT_CHANGE_UNIT_STATE = 10003,      // ユニットの状態変更イベント
            AMEVT_CHANGE_MODULE_STATE = 10004,      // モジュールの状態変更イベント
            AMEVT_CHANGE_CH_STATE = 10005,      // チャンネルの状態変更イベント
            AMEVT_VIEWCHANGE = 10006,      // ビュー変更イベント
            AMEVT_ACTIVEMODULE_CHANGE = 10007,      // アクティブモジュール変更イベント
            AMEVT_CHANGE_EXCMD_MENU = 10008,      // メニュー変更イベント
            AMEVT_CHANGE_EXCMD_BUTTON = 10009,      // ボタン変更イベント 
            AMEVT_CHANGE_EXCMD_STATE = 10010,      // 外部コマンドState変更イベント
            AMEVT_TIMER = 10011,      // タイマイベント
            AMEVT_CHANGE_STATUS_MESSAGE = 10012,      // ステータスメッセージ変更イベント
            AMEVT_CHANGE_LOCK_STATE = 10013,      // 鍵変更イベント
            AMEVT_CHANGE_TRACKING = 10014,      // 連動情報変更イベント
            AMEVT_CHANGE_LED_STATE = 10015,      // LED状態変更イベント
            AMEVT_VIEWREFRESH = 10019,      // ビュー更新イベント
            AMEVT_EVTDISCONNECT_CONFIRM = 10255		// 切断確認
        };

        //-------------------------
        // オプションビットフィールド
        //-------------------------
        public enum OptionType
        {
            /// <summary>
            /// The first four option kinds take 0 to 3; Option_ALL_Valid is set apart at 7.
            /// </summary>
            Option_ALL = 0,                         // ALLオプション
            Option_IF,                              // IFオプション
            Option_WF,                              // WFオプション
            Option_SLOT,                            // SLOTオプション
            Option_ALL_Valid = 7                    // ALLオプション(有効)
        };

        //-------------------------
        // モード定義
        //-------------------------
        public enum ModuleFunctionTypes
        {
            /// <summary>
            /// IDs are the 30000 offset plus a small index, declared out of numeric order: reboot
            /// (30006) and power-down (30007) appear last although they fall between measure-stop
            /// (30005) and initialize (30008).
            /// </summary>
            AE_MODULEFUNC_OUTPUT = APFUNC_AMOFFSET + 1,	            // モジュール出力状態変更
            AE_MODULEFUNC_SYNCH_STANDBY = APFUNC_AMOFFSET + 2,      // モジュール同期START条件待ち状態変更
            AE_MODULEFUNC_MEASUREALL_START = APFUNC_AMOFFSET + 4,   // 引き込み通信開始
            AE_MODULEFUNC_MEASUREALL_STOP = APFUNC_AMOFFSET + 5,    // 引き込み通信終了
            AE_MODULEFUNC_INITIALIZE = APFUNC_AMOFFSET + 8,         // 初期化
            AE_MODULEFUNC_FILE_READ_ALL_PRE = APFUNC_AMOFFSET + 9,  // 自動補正前設定ファイル幅広読み出し
            AE_MODULEFUNC_FILE_READ_ALL_FIN = APFUNC_AMOFFSET + 10, // 自動補正後設定ファイル幅広読み出し
            AE_MODULEFUNC_REBOOT = APFUNC_AMOFFSET + 6,             // モジュール再起動
            AE_MODULEFUNC_POWERDOWN = APFUNC_AMOFFSET + 7,          // モジュール電源断
        };

        //-------------------------
        // BOOL定義
        //-------------------------
        public enum APBoolean
        {
            /// <summary>
            /// Holds the 0/1 integer form of a boolean, as used by the Int32 flag fields in the
            /// structs below.
            /// </summary>
            FALSE = 0,
            TRUE
        }

        //-------------------------
        // キャプション表示位置定義
        //-------------------------
        public enum AlignTypes
        {
            /// <summary>
            /// These values equal the Win32 button-style alignment constants BS_LEFT, BS_RIGHT and
            /// BS_CENTER, which makes them usable for the dwAlign field of the select-button info.
            /// </summary>
            BS_LEFT     = 0x0100,
            BS_RIGHT    = 0x0200,
            BS_CENTER   = 0x0300
        }

        //-------------------------
        // パラメータタイプ定義
        //-------------------------
        public enum ParameterType
        {
            /// <summary>
            /// Starts at 1, so the value 0 does not name any parameter type.
            /// </summary>
            AE_PARAMTYPE_SIGNEDNUM = 1,
            AE_PARAMTYPE_UNSIGNEDNUM,
            AE_PARAMTYPE_BITFIELD,
            AE_PARAMTYPE_STRING,
            AE_PARAMTYPE_POINTER
        }

        //------------------------------------------
        // ENUM                                     
        //------------------------------------------
        [Flags]
        public enum StatusBit                       // 機器のステータスを送受信する際に使用するステータスビット定義                      
        {
            /// <summary>
            /// DB0 to DB15 each take one of the low sixteen bits, so any combination fits in 16
            /// bits.
            /// </summary>
            DB0     = 0x0001,                       // 装置固有状態（予約）                                             
	        DB1     = 0x0002,                       // 装置固有状態（予約）                                             
	        DB2     = 0x0004,                       // 装置固有状態（予約）                                             
	        DB3     = 0x0008,                       // 装置固有状態（予約）                                             
	        DB4     = 0x0010,                       // 装置固有状態（予約）                                             
	        DB5     = 0x0020,                       // 装置固有状態（予約）                                             
	        DB6     = 0x0040,                       // 装置固有状態（予約）                                             
	        DB7     = 0x0080,                       // 装置固有状態（予約）                                             
	        DB8     = 0x0100,                       // 装置固有状態（予約）                                             
	        DB9     = 0x0200,                       // 装置固有状態（予約）                                             
	        DB10    = 0x0400,                       // 装置固有状態（予約）                                             
	        DB11    = 0x0800,                       // 装置固有状態（予約）                                             
	        DB12    = 0x1000,                       // 装置固有状態（予約）                                             
	        DB13    = 0x2000,                       // 装置固有状態（予約）                                             
	        DB14    = 0x4000,                       // 装置固有状態（予約）                                             
	        DB15    = 0x8000,                       // 装置固有状態（予約）                                             
	        /// <summary>
	        /// These three names reuse bits already named above: Measuring is 0x10 like DB4,
	        /// PatternSeting is 0x0800 like DB11 and Initialize is 0x1000 like DB12, so a status
	        /// word with such a bit matches both names.
	        /// </summary>
	        Measuring			= 0x10,             // Measuring状態                                                    
	        PatternSeting		= 0x0800,           // Patternの設定変更中                                              
	        Initialize			= 0x1000            // 初期化中                                                         
        }

        //-------------------------
        // サンプリングスコープ定義
        //-------------------------
        public enum ScopeInfo
        {
            /// <summary>
            /// Values 0 to 4 describe the fitted scope for one channel; this is the type returned
            /// by the scope-info and option-info imports.
            /// </summary>
            None = 0,            // サンプリングスコープなし
            Electrical,          // 電気のみ     
            OpticalSMFMMF,       // 光のみ       
            OpticalSMF,          // 光SMFのみ 
            OpticalMMF           // 光MMFのみ
        }
        /// <summary>
        /// Describes the pairing of two scope fronts rather than one channel; 0 again means no
        /// scope.
        /// </summary>
        public enum ScopeComposition
        {
            None = 0,           // サンプリングスコープなし
            ElectrialAndOptical,// 電気＋光     
            Optical,            // 光＋光       
            DualElectrical      // 電気＋電気
        } 

        //-------------------------
        // サンプリングスコープチャンネル定義
        //-------------------------
        public enum ScopeChannel
        {
            /// <summary>
            /// Indexes the four scope channels A to D as 0 to 3 and is the argument type of the
            /// scope-info query.
            /// </summary>
            ScopeChA = 0,
            ScopeChB,
            ScopeChC,
            ScopeChD
        }

        //-------------------------
        // デジタル変換タイプ定義
        //-------------------------
        [Flags]
        public enum UnitConversionAndType
        {
            /// <summary>
            /// Unit types fill the low bits and count up from 1 (percent) through 25 (VW);
            /// conversion prefixes use separate high bits, so one value can carry both, and the
            /// unit IDs in ParamUnits are built that way.
            /// </summary>
            AE_UNITTYPE_PERCENT = 1,	// %     
            AE_UNITTYPE_PICS,			// ppm   
            AE_UNITTYPE_DB,			    // dB    
            AE_UNITTYPE_METER,          // m     
            AE_UNITTYPE_SECOND,			// s     
            AE_UNITTYPE_INV,			// INV   
            AE_UNITTYPE_BLOCK,			// Block 
            AE_UNITTYPE_E_,        		// E(エラー)
            AE_UNITTYPE_WAR,			// WAR   
            AE_UNITTYPE_ROW,			// ROW   
            AE_UNITTYPE_HM,         	// hm    
            AE_UNITTYPE_VPP,			// Vp-p  
            AE_UNITTYPE_UI,				// UI    
            AE_UNITTYPE_CLOCK,			// ck    
            AE_UNITTYPE_VOLT,			// V     
            AE_UNITTYPE_TIME,			// time  
            AE_UNITTYPE_HERTZ,			// Hz    
            AE_UNITTYPE_OHM,			// Ω∪    
            AE_UNITTYPE_BITS,			// b/s ?  
            AE_UNITTYPE_BIT,			// bit   
            AE_UNITTYPE_DBM,			// dBm   
            AE_UNITTYPE_BIT_S,			// bit/s 
            AE_UNITTYPE_PPM,			// ppm   
            AE_UNITTYPE_W,			    // W     
            AE_UNITTYPE_VW,			    // VW←→W
            /// <summary>
            /// The explicit 32 restarts numbering, so sample through DB/div take 33 to 41.
            /// </summary>
            AE_UNITTYPE_AW = 32,		// AW←→W
            AE_UNITTYPE_SAMPLE,			// sample
            AE_UNITTYPE_PATTERN,    	// pattern
            AE_UNITTYPE_WFMS,			// WF.MS 
            AE_UNITTYPE_PSRMS,			// ps RMS
            AE_UNITTYPE_DEGREE,			// deg   
            AE_UNITTYPE_RADIAN,			// rad   
            AE_UNITTYPE_TIMES,			// times 
            AE_UNITTYPE_PS_DIV,			// ps/div
            AE_UNITTYPE_DB_DIV,			// dB/div
            /// <summary>
            /// A second restart at 48, after which samples, patterns, baud and symbols take 49 to
            /// 52.
            /// </summary>
            AE_UNITTYPE_GHZ_DIV = 48,	// GHz/div

            AE_UNITTYPE_SAMPLES,		// samples
            AE_UNITTYPE_PATTERNS,		// patterns
            AE_UNITTYPE_BAUD,			// bit/s 
            AE_UNITTYPE_SYMBOLS,		// symbol s

            /// <summary>
            /// Kilo, mega and giga sit in bits 16 to 18 and milli down to pico in bits 24 to 27,
            /// which keeps them clear of every unit type value, the largest being 52.
            /// </summary>
            AE_UNIT_CONVERSION_NONE			= 0x00000000,	// 単位変換なし
            AE_UNIT_CONVERSION_KILO			= 0x00010000,	// kに変換
            AE_UNIT_CONVERSION_MEGA			= 0x00020000,	// Mに変換
            AE_UNIT_CONVERSION_GIGA			= 0x00040000,	// Gに変換
            AE_UNIT_CONVERSION_MILLI		= 0x01000000,	// mに変換
            AE_UNIT_CONVERSION_MICRO		= 0x02000000,	// μに変換
            AE_UNIT_CONVERSION_NANO			= 0x04000000,	// nに変換
            AE_UNIT_CONVERSION_PICO			= 0x08000000 	// pに変換

        }

        //-------------------------
        // ファイル・データタイプ定義
        //-------------------------
        public enum FileTypes
        {
            /// <summary>
            /// File data types start at 40000, so unknown, all, setting and result are 40000 to
            /// 40003.
            /// </summary>
            AE_FILEDATATYPE_UNKNOWN = 40000,// 分类不明のファイル形式
            AE_FILEDATATYPE_ALL,			// 全âファイル
            AE_FILEDATATYPE_SETTING,		// 設定ファイル(設定状態を保存したファイルの置かれた)
            AE_FILEDATATYPE_RESULT			// 結果ファイル(測定結果を保存したファイルの置かれた)
        }

        //-------------------------
        // ユニットの状態定義
        //-------------------------
        public enum ChannelStates
        {
            /// <summary>
            /// Normal, invalid and measuring are 0, 1 and 2; these are plain states, not bits.
            /// </summary>
            AE_CHANNELSTATE_NORMAL  = 0,      // Normal
            AE_CHANNELSTATE_INVALID,    	// Invalid
            AE_CHANNELSTATE_MEAS    		// Measure
        }

        //-------------------------
        // チャンネルの状態定義
        //-------------------------
        public enum ChannelConditions
        {
            /// <summary>
            /// Each condition is a distinct bit (1, 2, 4, 0x10, 0x20), so a condition word is
            /// tested member by member with a bitwise AND; the enum has no Flags attribute.
            /// </summary>
            AE_CHANNELCOND_SERIOUSERROR	    = 0x00000001,   // Serious Error
            AE_CHANNELCOND_SYSTEMERROR  	= 0x00000002,   // System Error
            AE_CHANNELCOND_SYSTEMALARM  	= 0x00000004,   // System Alarm
            AE_CHANNELCOND_MEASERROR    	= 0x00000010,   // Meas Error
            AE_CHANNELCOND_MEASALARM    	= 0x00000020    // Meas Alarm
        }

        //-------------------------
        // チャンネルエラータイプ定義
        //-------------------------
        public enum ChannelErrors
        {
	        /// <summary>
	        /// Errors come in explicit blocks: 0 to 6 count up from none, then the numbering jumps
	        /// to 23.
	        /// </summary>
	        AE_ERRORTYPE_NONE = 0,
            
	        AE_ERRORTYPE_FAN,
	        AE_ERRORTYPE_POWER,
	        AE_ERRORTYPE_PLLUNLOCK,

	        AE_ERRORTYPE_PPGED_TEMP,
	        AE_ERRORTYPE_WAVE_TEMP,
            AE_ERRORTYPE_WAVE_FATAL_TEMP,

            /// <summary>
            /// From 23 the clock and CRU errors count up to 25.
            /// </summary>
            AE_ERRORTYPE_WAVE_INTERNAL_CLOCK_ERROR = 23,

            AE_ERRORTYPE_CRU_TEMP,
            AE_ERRORTYPE_EXT_CRU_INTERNAL_CLOCK_ERROR,

            /// <summary>
            /// Restarts at 32, so the remaining fan-related errors are 33 to 35.
            /// </summary>
            AE_ERRORTYPE_EXT_CRU_TEMP = 32,
            AE_ERRORTYPE_FAN_FPGA_OLD,
            AE_ERRORTYPE_FAN_SYSTEM_CONFIG,
            AE_ERRORTYPE_FAN_SYSTEM_CONFIG_PC
        }


        //-------------------------
        // モジュールDCUの取付状態定義
        //-------------------------
        public enum BackplaneFpgaAndFanCase
        {
            /// <summary>
            /// Six cases numbered 0 to 5 in declaration order; 0 means nothing is fitted.
            /// </summary>
            BACKPLANE_FPGA_AND_FAN_CASE0_NONE = 0,
            BACKPLANE_FPGA_AND_FAN_CASE1_NEW_NEW,
            BACKPLANE_FPGA_AND_FAN_CASE2_NEW_OLD,
            BACKPLANE_FPGA_AND_FAN_CASE3_OLD_NEW,
            BACKPLANE_FPGA_AND_FAN_CASE4_OLD_OLD,
            BACKPLANE_FPGA_AND_FAN_CASE5_ETC
        }

        //-------------------------
        // パラメータ単位定義
        //-------------------------
        public enum ParamUnits
        {
            /// <summary>
            /// Each ID carries a unit type in its low bits and an optional conversion prefix in its
            /// high bits, matching UnitConversionAndType; plain units use the bare type number.
            /// </summary>
            AE_PARAMUNIT_ID_NONE = 0,
            AE_PARAMUNIT_ID_PERCENT = 1,
            AE_PARAMUNIT_ID_PICS,
            AE_PARAMUNIT_ID_DB,

            /// <summary>
            /// Nano is 0x04000000 and meter is 4, so nm is 0x04000000 | 4 = 0x04000004.
            /// </summary>
            AE_PARAMUNIT_ID_NM = (int)UnitConversionAndType.AE_UNIT_CONVERSION_NANO | 4,     // n変換m
            AE_PARAMUNIT_ID_US = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MICRO | 5,    // μ変換s
            AE_PARAMUNIT_ID_INV = 6,
            AE_PARAMUNIT_ID_BLOCK,
            AE_PARAMUNIT_ID_E_,
            AE_PARAMUNIT_ID_WAR,
            AE_PARAMUNIT_ID_ROW,

            /// <summary>
            /// Picoseconds and seconds share the second unit type 5 and differ only by the pico
            /// bit: ps is 0x08000000 | 5, while the plain seconds ID below is just 5.
            /// </summary>
            AE_PARAMUNIT_ID_PS = (int)UnitConversionAndType.AE_UNIT_CONVERSION_PICO | 5,     // p変換s
            AE_PARAMUNIT_ID_HM = 11,

            AE_PARAMUNIT_ID_VPP = 12,
            /// <summary>
            /// S is declared explicitly as 5, the bare second type, the same low bits that the μs,
            /// ps and ms IDs carry with their prefixes.
            /// </summary>
            AE_PARAMUNIT_ID_S = 5,
            AE_PARAMUNIT_ID_MS = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MILLI | 5,      // mに変換s
            AE_PARAMUNIT_ID_UI = 13,
            AE_PARAMUNIT_ID_MUI = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MILLI | 13,    // mに変換UI
            AE_PARAMUNIT_ID_CLOCK = 14,
            AE_PARAMUNIT_ID_V = 15,
            AE_PARAMUNIT_ID_MV = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MILLI | 15,     // mに変換V
            AE_PARAMUNIT_ID_TIME = 16,

            /// <summary>
            /// Giga is 0x00040000 and hertz is 17, so GHz is 0x00040011; MHz and kHz below use the
            /// mega and kilo bits with the same 17.
            /// </summary>
            AE_PARAMUNIT_ID_GHZ = (int)UnitConversionAndType.AE_UNIT_CONVERSION_GIGA | 17,     // Gに変換Hz
            AE_PARAMUNIT_ID_MHZ = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MEGA | 17,     // Mに変換Hz
            AE_PARAMUNIT_ID_HZ = 17,
            AE_PARAMUNIT_ID_OHM = 18,
            AE_PARAMUNIT_ID_BITS = 19,
            AE_PARAMUNIT_ID_BIT = 20,
            AE_PARAMUNIT_ID_DBM = 21,
            AE_PARAMUNIT_ID_KHZ = (int)UnitConversionAndType.AE_UNIT_CONVERSION_KILO | 17,     // kに変換Hz
            AE_PARAMUNIT_ID_GBITS_S = (int)UnitConversionAndType.AE_UNIT_CONVERSION_GIGA | 22,    // Gに変換b/s―bit/s
            AE_PARAMUNIT_ID_PPM = 23,

            AE_PARAMUNIT_ID_UW = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MICRO | 24,   // μに変換W
            AE_PARAMUNIT_ID_VW = 25,

            AE_PARAMUNIT_ID_AW = 32,
            AE_PARAMUNIT_ID_KBITS_S = (int)UnitConversionAndType.AE_UNIT_CONVERSION_KILO | 22,    // kに変換b/s―bit/s
            AE_PARAMUNIT_ID_BITS_S = 22,

            /// <summary>
            /// The k-sample ID is 33 with no kilo bit, the same value as the sample unit type; the
            /// plural form is 49.
            /// </summary>
            AE_PARAMUNIT_ID_KSAMPLE = 33,
            AE_PARAMUNIT_ID_KSAMPLES = 49,

            AE_PARAMUNIT_ID_PATTERN = 34,
            AE_PARAMUNIT_ID_PATTERNS = 50,
            AE_PARAMUNIT_ID_WFMS = 35,
            AE_PARAMUNIT_ID_PSRMS = 36,
            AE_PARAMUNIT_ID_DEGREE = 37,
            AE_PARAMUNIT_ID_RADIAN = 38,
            AE_PARAMUNIT_ID_TIMES = 39,

            AE_PARAMUNIT_ID_PS_DIV = 40,
            AE_PARAMUNIT_ID_DB_DIV = 41,

            AE_PARAMUNIT_ID_GHZ_DIV = (int)UnitConversionAndType.AE_UNIT_CONVERSION_GIGA | 48,    // Gに変換Hz/div

            /// <summary>
            /// Baud is unit type 51, so GBaud is 0x00040000 | 51 and the plain baud ID below is 51.
            /// </summary>
            AE_PARAMUNIT_ID_GBAUD = (int)UnitConversionAndType.AE_UNIT_CONVERSION_GIGA | 51,      // Gに変換baud-baud
            AE_PARAMUNIT_ID_MBAUD = (int)UnitConversionAndType.AE_UNIT_CONVERSION_MEGA | 51,      // Mに変換baud-baud
            AE_PARAMUNIT_ID_KBAUD = (int)UnitConversionAndType.AE_UNIT_CONVERSION_KILO | 51,      // kに変換baud-baud

            AE_PARAMUNIT_ID_BAUD = 51,
            AE_PARAMUNIT_ID_SYMBOLS = 52
        }

        //-------------------------
        // モジュールアドレスタイプ定義
        //-------------------------
        public enum ModuleAddressType
        {
	        /// <summary>
	        /// Normal, simulation and external-control-on are 0 to 2.
	        /// </summary>
	        MODULEADDRESS_TYPE_NORMAL = 0,
	        MODULEADDRESS_TYPE_SIMULATION,
	        MODULEADDRESS_TYPE_EXTCTRL_ON
        }

        //-------------------------
        // ビット列定義
        //-------------------------
        public enum BertChannel
        {
            /// <summary>
            /// Values equal the channel counts 0, 1, 2 and 4; this is the return type of the
            /// bit-sequence channel-count query.
            /// </summary>
            BertNoChannel = 0,
            Bert1Channel = 1,
            Bert2Channel = 2,
            Bert4Channel = 4
        }

        //-------------------------
        // スロット定義
        //-------------------------
        public enum Slot_Index
        {
            /// <summary>
            /// Slot positions 0 to 4 in declaration order.
            /// </summary>
            SLOT_INDEX_PPGED1 = 0,
            SLOT_INDEX_PPGED2,
            SLOT_INDEX_XFPSFP,
            SLOT_INDEX_OE,
            SLOT_INDEX_WAVEFORM
        }
        
        //-------------------------
        // 共有パラメータ定義
        //-------------------------
        public enum PublicParameters{
            /// <summary>
            /// Parameter IDs are set one by one and are not contiguous; the first group stays below
            /// 400.
            /// </summary>
            PRM_PPG_CLK_SEL = 108, 
            PRM_PPG_TESTPATTERN_LENGTH = 109,
            PRM_ED_TESTPATTERN_LENGTH = 206, 
            PRM_PPG_BITRATE_IF = 157, 
            PRM_ED_IN_DTORG = 208,
            PRM_ED_EXT_ATT_FACTOR = 210, 
            PRM_ED_BITRATE_IF = 268, 
            PRM_COMMON_SYNCOUTPUT = 301,
            PRM_COMMON_CLOCKOUT = 305,
            /// <summary>
            /// The waveform tracking and master IDs are a separate, much larger range (327681 to
            /// 327685).
            /// </summary>
            PID_WF_DATARATE_TRACKING = 327681,
            PID_WF_DATARATE_MASTER = 327682,
            PID_WF_PATTERNLENGTH_TRACKING = 327684,
            PID_WF_PATTERNLENGTH_MASTER = 327685
        }

        //-------------------------
        // ED データ入力条件定義
        //-------------------------
        public enum EDCRUSource
        {
            /// <summary>
            /// Four data input conditions, 0 to 3.
            /// </summary>
            DTIF_DATAINPUTCOND_SINGLEDATA = 0,
            DTIF_DATAINPUTCOND_SINGLEXDATA,
            DTIF_DATAINPUTCOND_DIFFERENTIAL50,
            DTIF_DATAINPUTCOND_OPTICAL
        }

        //-------------------------
        // SYNC出力定義
        //-------------------------
        public enum PPGEDSyncOutput
        {
            /// <summary>
            /// Unknown is -1 so that 0 stays the first real output; the 24 divided outputs then run
            /// 0 to 23 in four blocks of six.
            /// </summary>
            Unknown = -1,
            DTIF_SYNCOUTPUT_PPG_1_11 = 0,
            DTIF_SYNCOUTPUT_PPG_1_12,
            DTIF_SYNCOUTPUT_PPG_1_14,
            DTIF_SYNCOUTPUT_PPG_1_18,
            DTIF_SYNCOUTPUT_PPG_1_116,
            DTIF_SYNCOUTPUT_PPG_1_164,
            DTIF_SYNCOUTPUT_PPG_2_11,
            DTIF_SYNCOUTPUT_PPG_2_12,
            DTIF_SYNCOUTPUT_PPG_2_14,
            DTIF_SYNCOUTPUT_PPG_2_18,
            DTIF_SYNCOUTPUT_PPG_2_116,
            DTIF_SYNCOUTPUT_PPG_2_164,
            /// <summary>
            /// The ED outputs start at 12, after the twelve PPG entries (0 to 11).
            /// </summary>
            DTIF_SYNCOUTPUT_ED_1_11,
            DTIF_SYNCOUTPUT_ED_1_12,
            DTIF_SYNCOUTPUT_ED_1_14,
            DTIF_SYNCOUTPUT_ED_1_18,
            DTIF_SYNCOUTPUT_ED_1_116,
            DTIF_SYNCOUTPUT_ED_1_164,
            DTIF_SYNCOUTPUT_ED_2_11,
            DTIF_SYNCOUTPUT_ED_2_12,
            DTIF_SYNCOUTPUT_ED_2_14,
            DTIF_SYNCOUTPUT_ED_2_18,
            DTIF_SYNCOUTPUT_ED_2_116,
            DTIF_SYNCOUTPUT_ED_2_164,
            /// <summary>
            /// The two PS outputs follow the last ED output (23) as 24 and 25.
            /// </summary>
            DTIF_SYNCOUTPUT_PPG_1_PS,
            DTIF_SYNCOUTPUT_PPG_2_PS
        }

        //-------------------------
        // SYNC出力定義(MP2110A)
        //-------------------------
        public enum PPGEDSyncOutput2110A
        {
            /// <summary>
            /// Model-specific sync outputs; again -1 for unknown and 0 to 6 for real selections.
            /// </summary>
            Unknown = -1,
            DTIF_MP2110A_SYNCOUTPUT_PPG_18 = 0,
            DTIF_MP2110A_SYNCOUTPUT_PPG_116,
            DTIF_MP2110A_SYNCOUTPUT_PPG_140,
            DTIF_MP2110A_SYNCOUTPUT_PPG_1_PS,
            DTIF_MP2110A_SYNCOUTPUT_PPG_2_PS,
            DTIF_MP2110A_SYNCOUTPUT_PPG_3_PS,
            DTIF_MP2110A_SYNCOUTPUT_PPG_4_PS
        }

        //-------------------------
        // クロック出力定義(MP2110A)
        //-------------------------
        public enum PPGEDClockOutput2110A
        {
            /// <summary>
            /// Model-specific clock output: off is 0 and the two divided outputs are 1 and 2.
            /// </summary>
            Unknown = -1,
            DTIF_MP2110A_CLOCKOUTPUT_PPG_OFF = 0,
            DTIF_MP2110A_CLOCKOUTPUT_PPG_12,
            DTIF_MP2110A_CLOCKOUTPUT_PPG_14
        }

        //-------------------------
        // クロック選択定義(MP2110A)
        //-------------------------
        public enum PPGEDClockSelect2110A
        {
            /// <summary>
            /// Model-specific clock select: internal is 0 and the two divided sources are 1 and 2.
            /// </summary>
            Unknown = -1,
            DTIF_MP2110A_CLOCKSELECT_INTERNAL = 0,
            DTIF_MP2110A_CLOCKSELECT_116,
            DTIF_MP2110A_CLOCKSELECT_140
        }

        //---------------------------------------------------------------
        // ファイルのターゲットパス解釈方法の定義
        //---------------------------------------------------------------
        public enum Target
        {
            /// <summary>
            /// Values 0 to 5 in declaration order, one for each directory convention.
            /// </summary>
            PASS_SYSFILE = 0,           // 指定したパスでの取り決めのファイルを開く
            PASS_SYSFILE_DOC,           // ドキュメントディレクトリの取り決めのファイルを開く
            PASS_USERDATA,              // AppData（ユーザーデータ用）ディレクトリの取り決めのファイルを開く
            PASS_LOG,                   // AppData/local（aublog用）ディレクトリの取り決めのファイルを開く
            PASS_TMP,                   // ファイル保存用一時フォルダの取り決めのファイルを開く
            PASS_SIMULATOR              // シミュレータ起動指示ファイル用の一時ディレクトリの取り決めのファイルを開く
        };

        //---------------------------------------------------------------
        // ReferenceReceiver 種別定義
        //---------------------------------------------------------------
        public enum ReferenceReceiverType
        {
            /// <summary>
            /// A is 0 and B is 1; this is the return type of the reference-receiver query.
            /// </summary>
            A,
            B
        } 

        //--------------------
        //外部制御の状態定義
        //--------------------
        public enum ExternalCtrlStatus
        {
	        /// <summary>
	        /// Off through inspection take 0 to 5 in declaration order.
	        /// </summary>
	        AE_EXTCTRL_OFF,                       	// None(OFF)
	        AE_EXTCTRL_ON,                        	// 外部制御ON
	        AE_EXTCTRL_PC,                        	// PC
	        AE_EXTCTRL_SIMULATION,                	// シミュレーション
	        AE_EXTCTRL_DEBUG,                   	// デバッグ
            AE_EXTCTRL_INSPECTION                   // 点検
        };


        // CommandLineID追加
        public enum CommandLineID
        {
            /// <summary>
            /// Inspection and simulation modes are 0 and 1.
            /// </summary>
            MODE_INSPECTION,
            MODE_SIMULATION,
            /// <summary>
            /// MAX_ID_NUM is 2, the count of the IDs above it, so it can size an array indexed by
            /// them.
            /// </summary>
            MAX_ID_NUM
        };

        //-------------------------
        // メッセージボックスのボタン
        //-------------------------
        public enum MessageBoxResult
	    {
	        /// <summary>
	        /// Values equal the Win32 dialog result IDs IDOK (1) through IDNO (7).
	        /// </summary>
	        IDOK = 1,
	        IDCANCEL,
	        IDABORT,
	        IDRETRY,
	        IDIGNORE,
	        IDYES,
	        IDNO
	    };
    
        //-------------------------
        // メッセージボックスのタイプ
        //-------------------------
        public enum MessageBoxTypes : uint
	    {
            /// <summary>
            /// Values equal the Win32 MB_ button-set styles 0 to 5; the uint base lets a value go
            /// to AmIfMessageBox's UInt32 nType with a plain cast.
            /// </summary>
            MB_OK = 0,
	        MB_OKCANCEL,
	        MB_ABORTRETRYIGNORE,
	        MB_YESNOCANCEL,
	        MB_YESNO,
	        MB_RETRYCANCEL
	    };

        //-------------------------
        // ウインドウサイズのタイプ
        //-------------------------
        public enum WindowSize
        {
            /// <summary>
            /// One-third and two-thirds sizes are 2 and 4.
            /// </summary>
            WINDOW_SIZE_ONE_THIRDS = 2,
            WINDOW_SIZE_TWO_THIRDS = 4       
        }   
    
        //-------------------------
        // ウインドウ情報
        //-------------------------
        public struct AEWINDOWINFO {
            /// <summary>
            /// Field order is the marshaled layout; the title sits behind a private pointer so
            /// managed code reaches it only through szTitle.
            /// </summary>
            public IntPtr               hWindow;
            public WindowSize           lWindowSize;
            /// <summary>
            /// Holds a native ANSI copy of the title allocated with CoTaskMem, or zero when there
            /// is no title.
            /// </summary>
            private IntPtr              lpszTitle;
            public UInt32               crTitleColor;

            /// <summary>
            /// Converts between the managed string and the native pointer; the struct has no
            /// finalizer, so the last allocation is released only when the setter runs again.
            /// </summary>
            public string szTitle
            {
                get
                {
                    // A zero pointer reads back as an empty string, never null.
                    if(lpszTitle == IntPtr.Zero)
                    {
                        return "";
                    }
                    else {
                        return Marshal.PtrToStringAnsi(lpszTitle);
                    }
                    
                }
                // Frees any earlier copy first, so setting the title repeatedly reuses one
                // allocation slot and does not accumulate memory.
                set
                {
                    // Copies of the struct carry the same pointer value, so the memory belongs to
                    // whichever copy last set it.
                    if ( lpszTitle != IntPtr.Zero ) {
                        Marshal.FreeCoTaskMem(lpszTitle);
                        lpszTitle = IntPtr.Zero;
                    }

                    // Assigning "" leaves the pointer zero after the free above, which clears the
                    // title; any other value gets a fresh ANSI copy.
                    if ( value != "" ) {
                       lpszTitle = Marshal.StringToCoTaskMemAnsi(value);
                    }
                }
            }
        } 
        
        //------------------------
        // 連動ウインドウの数値項目を変更イベント
        //------------------------
        public struct AECHANGEEDITBOXELEMENT {
	        /// <summary>
	        /// Passed by reference to the parameter callback; dwParamID and nNewValue are the two
	        /// fields ParamCallBack forwards.
	        /// </summary>
	        public UInt32               dwParamID;
	        public UInt32               dwCursorKeypadWindowState;
	        public long                 nNewValue;
        }
        
        //------------------------
        // 連動ウインドウの選択項目を変更イベント
        //------------------------
        public struct AECHANGESELECTBTNELEMENT {
	        /// <summary>
	        /// Passed by reference to the select window calls so the native side can return the
	        /// chosen value.
	        /// </summary>
	        public UInt32               dwParamID;
	        public long                 nNewValue;
        }
        
        /// <summary>
        /// Handles and raw pointers only; the slot and module info behind them must be copied
        /// separately.
        /// </summary>
        public struct AECHANNELINFO {
        	public UInt32               dwChannelID;
        	public IntPtr               hChannel;
	        public IntPtr               AESLOTINFOSlotInfo;
            public IntPtr               AEMODULEINFOModuleInfo;
        }

        /// <summary>
        /// StdCall is declared explicitly because native code invokes this delegate through a raw
        /// function pointer taken from AEEDITBOXINFO.pFunction.
        /// </summary>
        [ UnmanagedFunctionPointer(CallingConvention.StdCall) ]
        public delegate UInt32 ParamCallBackDelegate(ref AECHANGEEDITBOXELEMENT pElement, IntPtr pInstance);

        /// <summary>
        /// The unit pointers are inlined as exactly UNIT_MAX (4) entries; nUnitCount says how many
        /// of them are meaningful.
        /// </summary>
        public struct AECOMPOSITEINFO {
            public UInt32               nUnitCount;                            // 接続機器台数
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = UNIT_MAX)]
            public IntPtr[]             AEUNITINFOUnitInfo;
        }

        //------------------------
        // ウインドウ表示
        //------------------------
        public struct AEEDITBOXINFO {                // カーソルキーパッドウインドウ情報
	        /// <summary>
	        /// The field order must match the native edit-box info; C# structs default to
	        /// sequential layout.
	        /// </summary>
	        public UInt32               dwType; 
	        public UInt32               dwParamID;      // パラメータ番号
	        public Int32                bRound;         // 端数値の区別
	        public long                 nLowerLimit;    // 下限値
	        public long                 nUpperLimit;    // 上限値
	        /// <summary>
	        /// A string field in a struct marshals as a pointer to an ANSI copy that exists only
	        /// for the duration of the call.
	        /// </summary>
	        public string               szParamName;    // 表示名称
	        public UInt32               dwUnit;         // 単位
            public UInt32               dwOffset;       // オフセット値 
	        public UInt32               dwIncrement;    // 拡張分解能
            public UInt32               bitfieldEnableUnitConversion;  // 単位変換使用可能状態
	        public long                 nDefaultValue;  // 登録値
	        public long                 nCurrentValue;  // 現在値  
            /// <summary>
            /// The delegate is marshaled as a function pointer; the delegate object must stay
            /// reachable while native code can call it, which the static pParamCallBack field
            /// provides.
            /// </summary>
            public ParamCallBackDelegate pFunction;      // 値変更時の読み出し関数 
            public IntPtr               pContext;       // 値変更時の読み出し関数
            public IntPtr               hWnd;           // ウインドウハンドル
        }

        /// <summary>
        /// The version bytes are inlined as MODULE_FPGAVER_SIZE (3) bytes, so each entry has a
        /// fixed size inside the arrays that embed it.
        /// </summary>
        public struct AEFPGAINFO {                                                   
	        public UInt16               nFPGANumber;	                // FPGA的番号  
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=MODULE_FPGAVER_SIZE)]
	        public Byte[]               aFPGAVersion;	                // FPGAのバージョン
	        public Int32	            lCustomizeHistory;              // カスタマイズ履歴（DC8ビット，UIDの最低8ビット）
        }                                                                            

        /// <summary>
        /// The flags are Int32 so each one occupies four bytes in the native layout.
        /// </summary>
        public struct AEINTEGRATEDCHANNELINFO{
            public IntPtr               hIntegratedChannel;             // 統合CH(統合Serviceモード時にHandle、0:HandleなしをServiceへ通知して下さい)
            public Int32                bDisplay;                       // RAPP再表示のON/OFF
            public Int32                bRemote;                        // プリンタ印字のON/OFF 
            public Int32                bSettingFileSave;               // 設定ファイル保存のON/OFF    
            public Int32                bResultFileSave;                // 結果ファイル保存のON/OFF
            public Int32                bFileOpen;                      // 設定ファイル読み出しのON/OFF
            public Int32                bMeasureStartStop;              // 測定開始/停止のON/OFF 
        }   

        /// <summary>
        /// The channel entries are inlined as SLOT_MAX (16) structs, so callers must supply exactly
        /// 16 before marshaling.
        /// </summary>
        public struct AEINTEGRATEDINFO {
            public UInt32               dwIntegratedState;                                          // 統合状態
            public UInt32               dwIntegratedMeasure;                                        // 統合測定
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SLOT_MAX)]                             // RAPP各チャンネルに対しての統合情報(各チャンネルが接続されているスロット数と同数だけ存在し、CH順に入っています)。
            public AEINTEGRATEDCHANNELINFO[] AEINTEGRATEDCHANNELINFOIntegratedChannelInfo;
        }               
                           
        /// <summary>
        /// The slot-pointer array is inline with SLOT_MAX entries; the other pointer fields are raw
        /// IntPtr values.
        /// </summary>
        public struct AELOGICINFO {                // ロジックボード情報     
	        public UInt32               dwLogicID;  // 論理ID        
	        public IntPtr               hConnection;            // ifaceハンドル
	        public IntPtr               AEUNITINFOUnitInfo;     // C#内では無関係。C#からAppMngを操作する際は、必ずNULL。
	        public UInt32               nSlotCount;             // C#内では無関係。C#からAppMngを操作する際は、必ス-1を設定。
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SLOT_MAX)]
	        public IntPtr[]             AESLOTINFOSlotInfo;     // ApMngから取得した総スロット数に対してのGアドレス上のスロットポインタ。AppMng初回処理起動時にはNULL。
	        public IntPtr               AEMODULEINFOModuleInfo; // C#内では無関係。C#からAppMngを操作する際は、必ずNULL。
        }                                                                         

        /// <summary>
        /// Ten inline arrays, several of nested structs, make this a large fixed-size block; every
        /// SizeConst here is a private constant above.
        /// </summary>
        public struct AEMODULEINFO {                                                                        
        	public Int32                lSlotNumber;                // ユニット上の論理スロット位置型スロット位置  形式例：３スロット上的３枚属の１枚目 100
            public Int32                lChannelNumber;             // ユニット上の論理位置
	        public Int32                lChannelCount;              // 搭載しているチャンネル数
            /// <summary>
            /// Name and serial buffers are one element longer than their maximum, 10 + 1 = 11,
            /// which leaves room for a terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_NAME_MAX+1)]
	        public char[]               szModuleName;     	        // モジュール名称
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_SERIALNUM_MAX + 1)]
	        public char[]               szSerialNumber;		        // シリアル番号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_HWVER_SIZE)]
	        public Byte[]               aHardwareVersion;	        // ハードウエアバージョン
            /// <summary>
            /// FPGA_MAX (7) and PLD_MAX (1) entries of AEFPGAINFO follow one another inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = FPGA_MAX)]
        	public AEFPGAINFO[]         aFPGAInfo;        	        // FPGA情報
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = PLD_MAX)]
	        public AEFPGAINFO[]         aPLDInfo;         	        // PLD情報
            /// <summary>
            /// Option, package and package-option arrays inline 20, 10 and 20 AEOPTIONINFO entries,
            /// and each of those carries four FPGA entries of its own.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = OPTION_MAX)]
	        public AEOPTIONINFO[]       aOptionInfo;       	        // 内部オプションのバージョン
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = PACKAGE_MAX)]
	        public AEOPTIONINFO[]       aPackageInfo;     	        // 外部パッケージ情報構成
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = OPTION_MAX)]
	        public AEOPTIONINFO[]       aPackageOptionInfo;    	    // パッケージ内オプション情報
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_DIPSW_MAX)]
	        public UInt16[]             aDipSW;             	    // ディップSW設定状態
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_BOOTVER_SIZE)]
	        public Byte[]               aBootVersion;           	// BOOTバージョン
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_APPVER_SIZE)]
	        public Byte[]               aApplicationVersion;  	    // アプリケーションバージョン
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODULE_MACADDRESS_SIZE)]
	        public Byte[]               aMacAddress;       	        // MACアドレス
	        public UInt32               ulIPAddress;                // IPアドレス
        }

        /// <summary>
        /// Each option carries OPTION_FPGA_MAX (4) FPGA entries inline, so its size depends on
        /// AEFPGAINFO's.
        /// </summary>
        public struct AEOPTIONINFO {                                               
	        public UInt16               nOptionNumber;            // オプション型番単体番号レビジョン
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=MODULE_HWVER_SIZE)]
	        public Byte[]               aHardwareVersion;	      // HWバージョンx.y.z
            [MarshalAs(UnmanagedType.ByValArray,SizeConst=OPTION_FPGA_MAX)]
	        public AEFPGAINFO[]         aFPGAInfo;		          // OPTION FPGA情報
        }  
     
        /// <summary>
        /// pElement is a raw pointer; nothing here reads the elements behind it.
        /// </summary>
        public struct AEPARAMCHANGE {
            public UInt32               dwParamChangeNum;
            public IntPtr               pElement;
        }
            
        /// <summary>
        /// Every field is a fixed-size value or raw pointer, so the layout needs no array sizes.
        /// </summary>
        public struct AEPARAMCHANGEELEMENT {
            public UInt32               dwChangeFrag;
            public IntPtr               hChannel;
            public UInt32               dwParamID;			// userFunctionでは常に0
            public UInt32               dwIndex;		    // userFunctionでは常に0xffffffff
            public UInt32               dwValueBufSize;
            public IntPtr			    pValue;		        // ParameterTypeがチャンネル間比較タイプの場合のみ有効
            public long                 nLowerLimit;
            public long                 nUpperLimit;
            public Int32                bEnable;
            public Int32                bVisible;
            public UInt32               dwUnit;
            public UInt32               dwOffset;
            public IntPtr               bitfieldShowSelectList;
            public UInt32               dwIncrement;
        }
            
        /// <summary>
        /// szParamName marshals as an ANSI pointer, while the select list and shown-list are raw
        /// pointers the caller must prepare.
        /// </summary>
        public struct AESELECTBTNINFO {
        	public UInt32               dwParamID;                  	// パラメータ番号
            public string               szParamName;       	            // 表示名称
        	public IntPtr               aSzSelectList;             	    // 選択肢リストへのポインタ
        	public UInt32               dwSelectListSize;          	    // 選択肢リスト配列要素数
        	public IntPtr               bitfieldShowSelectList;	        // 選択可能リストへのポインタ
        	public long                 nDefaultValue;             	    // 登録値
        	public UInt32               dwCols;                    	    // カラム数
        	public UInt32               dwMaxCaptionLength;         	// 1選択肢表示のためのキャプション文字数
        	public long                 nCurrentValue;             	    // 現在値
        	public UInt32               dwAlign;                    	// キャプション表示位置
        }

        /// <summary>
        /// Raw pointer plus element count for the category captions.
        /// </summary>
        public struct AESELECTCATEGORYBTNINFO {
            public IntPtr               aSzSelecCategorytList;
            public UInt32               dwSelectListSize;                     
        }                                                                     

        /// <summary>
        /// Channel info pointers are inline with CHANNEL_MAX (8) entries.
        /// </summary>
        public struct AESLOTINFO {                     // スロット情報                    
	        public UInt32               dwSlotID;                   // 物理スロットＩＤ
            public IntPtr               hSlot;                      // スロットＨａｎｄｌｅ（操作で必要）
	        public IntPtr               AEUNITINFOUnitInfo;         // C#内では無関係。C#からAppMngを操作する際は、必ずNULL。
	        public IntPtr               AELOGICINFOLogicInfo;       // ロジックボード情報  
	        public UInt32               nChannelCount;              // チャンネル数     
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CHANNEL_MAX)]
	        public IntPtr[]             AECHANNELINFOChannelInfo;   // GアドレスへのCHINFOチャンネル情報    0～7 物理CH
            public IntPtr               AEMODULEINFOModuleInfo;     // モジュール情報
        }                                                             
      
        /// <summary>
        /// Three pointer arrays sized 2, 2 and 16 precede nSlotCount, then another 16-entry array,
        /// all inline.
        /// </summary>
        public struct AEUNITINFO {                              // ユニット情報                    
	        public UInt32               dwUnitID;	
            public IntPtr               hUnit;                  // 物理ユニットHandle、操作で必要
            public IntPtr               AECOMPOSITEINFOCompositInfo;// 複合機器情報
            public IntPtr               hMainFrameConnection;   // メインフレーム通信にﾊﾝﾄdﾙ  
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SUBCPUBOARD_MAX)]
	        public IntPtr[]             AELOGICINFOSubCPULogicInfo;     // サブCPUボード情報  
            [MarshalAs(UnmanagedType.ByValArray,SizeConst=LOGICBOARD_MAX)]
            public IntPtr[]             AELOGICINFOLogicBoardLogicInfo; // 搭載可能なロジックボード情RB  
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SLOT_MAX)]
            public IntPtr[]             AELOGICINFOSlotLogicInfo;       // 搭載可能なモジュールスロット件数互換性9ボード情RB
            public UInt32               nSlotCount;             // スロット数
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SLOT_MAX)]
            public IntPtr[]             AESLOTINFOSlotInfo;     // AeUtility上の通算スロット数に対しての、GアドレスへのAESLOTINFOスロット情報ポインタ。 AppMng初回処理起動時にはNULL。
            public IntPtr               AEMODULEINFOModuleInfo; // モジュール情報
        }

        //---------------------
        // 通知関数のプロトタイプ定義
        //---------------------
        [ UnmanagedFunctionPointer(CallingConvention.StdCall) ]
        public delegate int EventReceiverDelegate(IntPtr pArgments, uint dwComand, IntPtr pData);


        //---------------------------------------------------------------
        // API
        //---------------------------------------------------------------

    #region カーソルキーパッドウインドウ指示
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfShowCursorKeypadWindow")]
        public static extern int AmIfShowCursorKeypadWindow(IntPtr hWnd, ref AEEDITBOXINFO pEditBoxInfo);
    #endregion

    #region セレクトウインドウ指示
        /// <summary>
        /// No CallingConvention is given here or in the next few imports, so they use the platform
        /// default, which is StdCall on 32-bit Windows.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfShowSelectWindow")]
        public static extern int AmIfShowSelectWindow(IntPtr hWnd, ref AESELECTBTNINFO pSelectBtnInfo, ref AECHANGESELECTBTNELEMENT pElement);
    #endregion

    #region 複合機器情報読み取り
        /// <summary>
        /// Returns a raw native pointer; nothing here copies or frees what it points to.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetUnitInfo") ]
        public static extern IntPtr AmIfGetUnitInfo(IntPtr hModule);

        //---------------------------------------------------------------
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetSlotInfo") ]
        public static extern IntPtr AmIfGetSlotInfo(IntPtr hModule);

        #endregion

    #region AppMngのシリアルナンバーの読み込みAPI
        /// <summary>
        /// No buffer length is passed, so the byte array the caller allocates must be large enough
        /// for whatever the native side writes.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfReadMainFrameSerialNumber") ]
        public static extern int AmIfReadMainFrameSerialNumber(Byte[] szSerialNumber);
        #endregion

    #region アプリケーションシグナル割り当ての登録API 登録シグナルが配信されたときに呼ばれる関数
        /// <summary>
        /// The delegate is turned into a native function pointer; it must stay reachable for as
        /// long as it is registered, or the pointer can outlive the delegate.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfAddEventReceiver") ]
        public static extern int AmIfAddEventReceiver(EventReceiverDelegate pFunction, IntPtr pArgments);

        //---------------------------------------------------------------
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfRemoveEventReceiver") ]
        public static extern int AmIfRemoveEventReceiver(EventReceiverDelegate pFunction, IntPtr pArgments);

        #endregion

    #region WindowSizeの変更
        /// <summary>
        /// Declared Cdecl, unlike most imports; a convention that does not match the native export
        /// unbalances the stack on 32-bit Windows. The integrated info struct goes by reference
        /// with its 16 channel entries inline.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfSetIntegratedInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AmIfSetIntegratedInfo(ref AEINTEGRATEDINFO lpIntegratedInfo, int dwOperation);
        #endregion

    #region ファイルアクセス
        /// <summary>
        /// Four overloads bind the same entry point with different buffer types; a ref long or ref
        /// Int32 passes the address of that single value, and an array passes a pointer to its
        /// first element.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfWriteFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfWriteFile(IntPtr hFile, ref long pBuffer, UInt32 nSize);

        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfWriteFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfWriteFile(IntPtr hFile, ref Int32 pBuffer, UInt32 nSize);

        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfWriteFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfWriteFile(IntPtr hFile, Char[] pBuffer, UInt32 nSize);

        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfWriteFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfWriteFile(IntPtr hFile, Byte[] pBuffer, UInt32 nSize);

        /// <summary>
        /// Read results are typed as AMReturnCodes, whereas the write overloads above return a raw
        /// UInt32.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfReadFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern AMReturnCodes AmIfReadFile(IntPtr hFile, ref long pBuffer, UInt32 nSize);

        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfReadFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern AMReturnCodes AmIfReadFile(IntPtr hFile, ref Int32 pBuffer, UInt32 nSize);

        /// <summary>
        /// Byte arrays are blittable and pinned during the call, so data the native side writes
        /// into them is visible to the caller without an Out attribute.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfReadFile", CallingConvention = CallingConvention.StdCall) ]
        public static extern AMReturnCodes AmIfReadFile(IntPtr hFile, Byte[] pBuffer, UInt32 nSize);
        #endregion

    #region イベントを送出
        /// <summary>
        /// pData is passed as an untyped pointer; its meaning depends on nEventID.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfSendEvent", CallingConvention = CallingConvention.StdCall) ]
        public static extern int AmIfSendEvent(int nEventID, IntPtr pData);
        #endregion

        #region MP2100Aのタイプを取得
        /// <summary>
        /// The result is read straight into the nested ModelType enum, whose values 0 to 5 must
        /// match the native numbering.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetModelType", CallingConvention = CallingConvention.StdCall) ]
        public static extern ModelType AmIfGetModelType();

        // MP2100A のタイプ(Enum)
        public enum ModelType
        {
            /// <summary>
            /// 0 means an unknown model; the five model identifiers take 1 to 5.
            /// </summary>
            UnknownType = 0,
            MP2100A,
            MP2101A,
            MP2102A,
            MP2100B,
            MP2110A
        }

        #endregion

    #region アプリケーション・メイン・ウインドウハンドル取得
        /// <summary>
        /// Returns a window handle that can serve as the hWnd owner for the dialog imports.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetMainWindowHandle", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr AmIfGetMainWindowHandle();
        #endregion

    #region ビット列作成モードにおけるチャンネル数の取得
        /// <summary>
        /// The result is read into BertChannel, so the native value should be 0, 1, 2 or 4.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfBERTChannelCount", CallingConvention = CallingConvention.StdCall)]
        public static extern BertChannel AmIfBERTChannelCount();
        #endregion

    #region アクティブチャンネルの取得
         /// <summary>
         /// All three handles come back through out parameters; the int return is the status.
         /// </summary>
         [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetActiveChannel", CallingConvention = CallingConvention.StdCall)]
         public static extern int AmIfGetActiveChannel(out IntPtr phLeft, out IntPtr phRight, out IntPtr phActive);
        #endregion

    #region モジュールインタフェースをコール（RAPP）
        /// <summary>
        /// Two overloads bind one entry point with an 8-byte or a 4-byte value buffer; pSize is
        /// passed by reference, so the size can be read back after the call.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetModuleParameterValue", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AmIfGetModuleParameterValue(IntPtr hChannel, UInt32 dwParamID, UInt32 nIndex, ref long pValue, ref UInt32 pSize);
        //---------------------------------------------------------------
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetModuleParameterValue", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AmIfGetModuleParameterValue(IntPtr hChannel, UInt32 dwParamID, UInt32 nIndex, ref UInt32 pValue, ref UInt32 pSize);
        #endregion

    #region メッセージボックス表示
        /// <summary>
        /// Both strings marshal as ANSI by default, and nType takes a MessageBoxTypes value cast to
        /// UInt32.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfMessageBox", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfMessageBox(IntPtr hWnd, string lpszText, string lpszCaption, UInt32 nType);

        #endregion
    //---------------------------------------------------------------

    #region 表示結果指示
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsResultDisplay", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfIsResultDisplay(bool bDisplayBERTMode);
        #endregion

    #region スクリーンコピー実行指示
        /// <summary>
        /// bIsRemote is an int flag, not a bool, so it crosses as a plain 32-bit value.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfExecuteScreenCopy", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfExecuteScreenCopy(IntPtr hScreenBitmap, int bIsRemote);
        #endregion

    #region ローカルであるかの確認
        /// <summary>
        /// Returns an int rather than a bool, so callers test it against zero.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsRemote", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfIsRemote();
        #endregion

    #region ファイル名入力指示
        /// <summary>
        /// A StringBuilder crosses as a writable ANSI buffer; its capacity should be at least
        /// dwSize, or the native side may write past it.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfInputString", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfInputString(IntPtr hWnd, StringBuilder szInputString, UInt32 dwSize);
        #endregion

    #region ウインドウ連動(RAPP)

        // 連動ロック状態設定
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfSetIntegratedLockState", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AmIfSetIntegratedLockState(int bLock);

        // 連動ロック状態確認
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsIntegratedLockState", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool AmIfIsIntegratedLockState();

        #endregion

    #region コマンド状態(RAPP)

        // コマンド処理状態ステータス設定
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfSetSharedStatusBit", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfSetSharedStatusBit(IntPtr hChannel, AppMngWrapper.StatusBit statusBit, bool bON);
        #endregion

    #region ログ出力(RAPP)

        // ログ出力
        [ DllImport("..\\AeUtility.dll", EntryPoint = "outputLog", CallingConvention = CallingConvention.StdCall) ]
        public static extern void outputLog(int logLevel, string message, string location);
        #endregion

    #region セレクトウインドウ指示（カテゴリー付）
        /// <summary>
        /// The two-dimensional uint array is passed as one contiguous block in row-major order, and
        /// In, Out copies its contents back after the call.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfShowSelectCategoryWindow", CallingConvention = CallingConvention.StdCall) ]
        public static extern int AmIfShowSelectCategoryWindow( 
            ref AESELECTBTNINFO         pSelectBtnInfo, 
            ref AECHANGESELECTBTNELEMENT  pElement,
            ref AESELECTCATEGORYBTNINFO   pSelectCategoryBtnInfo,
            [ In, Out ] uint[,]         aCmbCategoryPair);  
        #endregion

    #region サンプリングスコープオプション確認
        /// <summary>
        /// Queries one scope channel and maps the native result onto ScopeInfo values 0 to 4.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetScopeInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern ScopeInfo AmIfGetScopeInfo(ScopeChannel scopeCh);
        #endregion

    #region リファレンスレシーバ情報確認
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetReferenceReceiverType", CallingConvention = CallingConvention.StdCall)]
        public static extern ReferenceReceiverType AmIfGetReferenceReceiverType(); 
        #endregion

    #region オプション確認API
        /// <summary>
        /// The return is read as ScopeInfo; optionArray is a blittable ushort array, pinned for the
        /// call, so native writes into it reach the caller.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetOptionInfo", CallingConvention = CallingConvention.StdCall) ]
        public static extern ScopeInfo AmIfGetOptionInfo( 
            ModelType      modelType,
            OptionType     optionType,
            ushort[]       optionArray);
        #endregion

    #region 保存ファイル登録フォルダ取得API
        /// <summary>
        /// No buffer size is passed, so the StringBuilder's capacity alone bounds what the native
        /// side may write.
        /// </summary>
        [DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetTargetPass", CallingConvention = CallingConvention.StdCall)]
        public static extern int AmIfGetTargetPass(StringBuilder lpszText, uint nType); 
        #endregion

    #region ソフトウェアオプションの存在確認
        /// <summary>
        /// Returns an int flag for a single option number.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsExistSoftwareOption", CallingConvention = CallingConvention.StdCall) ]
        public static extern int AmIfIsExistSoftwareOption(ushort usOption); 
        #endregion

    #region 60GHz測定器必須オプションの存在確認
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsExistScope60GHzRequiredOption", CallingConvention = CallingConvention.StdCall) ]
        public static extern int AmIfIsExistScope60GHzRequiredOption();
        #endregion

    #region ファイルメニュー実行指示
        /// <summary>
        /// Both setting-file imports are Cdecl and pass the file name and path as separate ANSI
        /// strings.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfSaveSettingFile", CallingConvention = CallingConvention.Cdecl) ]
        public static extern int AmIfSaveSettingFile(IntPtr hChannel, string szFileName, string szPath);

        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfOpenSettingFile", CallingConvention = CallingConvention.Cdecl) ]
        public static extern int AmIfOpenSettingFile(IntPtr hChannel, string szFileName, string szPath);
        #endregion

        #region モードの状態調べる

        // モードの状態調べる（true：有効、false：無効）
        // ※モードの状態取得
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsEnableMode", CallingConvention = CallingConvention.StdCall) ]
        public static extern bool AmIfIsEnableMode(UInt32 dwModeID);

        #endregion

    #region モジュールアドレスタイプ取得API
        /// <summary>
        /// Returns a raw UInt32; comparing it with an enum above needs a cast.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetModuleAddressType", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfGetModuleAddressType();
        #endregion

    #region 冷却強化(IA)取付確認API
        /// <summary>
        /// Also returns a raw UInt32 rather than a typed enum.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfCheckCoolingEnhancement", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfCheckCoolingEnhancement();
        #endregion

    #region 外部制御の状況取得API
        /// <summary>
        /// Raw UInt32 result; the ExternalCtrlStatus values 0 to 5 are plain integers that can be
        /// compared after a cast.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfGetExtCtrlMode", CallingConvention = CallingConvention.StdCall) ]
        public static extern UInt32 AmIfGetExtCtrlMode();
        #endregion

    #region FFT変換
        /// <summary>
        /// Cdecl with no EntryPoint, so the export name is the method name; only size is passed, so
        /// each array should hold at least size elements, and the output arrays are filled in place
        /// because double arrays are pinned.
        /// </summary>
        [DllImport("..\\FFTFunction.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void fft(
            double[]     indata,                        // 実部
            double[]     out_re,                        // fft後実部
            double[]     out_im,                        // fft後虚部
            Int32           size);                      // 配列サイズ

        /// <summary>
        /// Inverse of fft with the same size rule: two input arrays in, one real output array
        /// written in place.
        /// </summary>
        [DllImport("..\\FFTFunction.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ifft(
            double[]     in_re,                         // 変換前実部
            double[]     in_im,                         // 変換前虚部
            double[]     outc,                          // 実部
            Int32           size);                      // 配列サイズ
        #endregion

    #region パラメータ変更コールバック
        /// <summary>
        /// Kept in a static field so the delegate, and the native thunk created for it, stay alive
        /// for the whole process; handing out a temporary delegate instead would let the collector
        /// reclaim it while native code still holds the pointer.
        /// </summary>
        public static ParamCallBackDelegate pParamCallBack = new ParamCallBackDelegate(ParamCallBack);

        /// <summary>
        /// Runs when native code reports an edited value; pInstance must be the pointer form of a
        /// live GCHandle, and the element arrives by reference.
        /// </summary>
        private static UInt32 ParamCallBack(ref AECHANGEEDITBOXELEMENT pElement, IntPtr pInstance)
        {
            // The explicit conversion rebuilds the GCHandle from the pointer; reading Target from
            // a freed handle throws.
            GCHandle handle = (GCHandle)pInstance;
            // A settings dialog receives the whole element; every other target is cast to
            // ScopePresenter, which gets the ID cast to ScopeParameterID plus the new value, so a
            // target of any third type makes that cast throw.
            if (handle.Target is SettingDialogBase)
            {
                ((SettingDialogBase)handle.Target).UpdateParameter(pElement);
            }
            else
            {
                ((ScopePresenter)handle.Target).UpdateParameter((ScopeParameterID)pElement.dwParamID, pElement.nNewValue);
            }
            // Always returns 0, whichever target handled the update.
            return 0;
        }
        #endregion
    }
}
