/*
 * Declares, as part of the partial AppMngWrapper class, the numeric codes exchanged between
 * CApplicationWaveForm and the host library AppMng.dll: module states, error codes, and the return
 * values of binding, file, function, remote and address-type calls. Several enums take their
 * values from ChannelErrors, AMReturnCodes and ModuleAddressType, so the host and the application
 * agree on one number per meaning. It also imports one native mode check and adds a shorter
 * message-box overload.
 */
using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// AppMngWrapper のうち、CApplicationWaveForm とホスト(AppMng)の間で使う定義
    /// </summary>
    partial class AppMngWrapper
    {
        //-------------------------
        // モジュールの状態定義
        //-------------------------
        public enum State
        {
            /// <summary>
            /// The values after this one are implicit, so ERROR is 1, NOT_ACCESSED 2, STANDBY 3 and
            /// OPERATING 4; inserting a member shifts every later value.
            /// </summary>
            AE_MODULESTATE_NORMAL = 0,              // 正常
            AE_MODULESTATE_ERROR,                   // エラー
            AE_MODULESTATE_NOT_ACCESSED,            // 未アクセス
            AE_MODULESTATE_STANDBY,                 // 待機中
            AE_MODULESTATE_OPERATING                // 測定中
        }

        //-------------------------
        // モジュールエラーコード定義(ChannelErrors と同じ番号)
        //-------------------------
        public enum ErrorCode
        {
            /// <summary>
            /// Each member is cast from ChannelErrors, so it follows any change to that enum's
            /// numbering without editing this list.
            /// </summary>
            AE_MODULEERROR_NOERROR = (int)ChannelErrors.AE_ERRORTYPE_NONE,
            AE_USER_MODULEERROR_5 = (int)ChannelErrors.AE_ERRORTYPE_WAVE_TEMP,
            AE_USER_MODULEERROR_6 = (int)ChannelErrors.AE_ERRORTYPE_WAVE_FATAL_TEMP,
            AE_USER_MODULEERROR_23 = (int)ChannelErrors.AE_ERRORTYPE_WAVE_INTERNAL_CLOCK_ERROR,
            AE_USER_MODULEERROR_25 = (int)ChannelErrors.AE_ERRORTYPE_EXT_CRU_INTERNAL_CLOCK_ERROR,
            AE_USER_MODULEERROR_32 = (int)ChannelErrors.AE_ERRORTYPE_EXT_CRU_TEMP,
            AE_USER_MODULEERROR_33 = (int)ChannelErrors.AE_ERRORTYPE_FAN_FPGA_OLD,
            AE_USER_MODULEERROR_34 = (int)ChannelErrors.AE_ERRORTYPE_FAN_SYSTEM_CONFIG,
            AE_USER_MODULEERROR_35 = (int)ChannelErrors.AE_ERRORTYPE_FAN_SYSTEM_CONFIG_PC
        }

        //-------------------------
        // BindModule / Get,SetParameterValue の戻り値
        //-------------------------
        public enum ModuleBindErrorCode : uint
        {
            /// <summary>
            /// INVALID_OBJECT is 1 and ALREADY_BIND is 2, and the underlying type is uint.
            /// </summary>
            AE_NO_ERROR = 0,
            AE_INVALID_OBJECT,                      // 登録されていないチャンネル
            AE_ALREADY_BIND                         // バインド済みのチャンネル
        }

        //-------------------------
        // FileOpen / FileSave の戻り値
        //-------------------------
        public enum FileOpenErrorCode : uint
        {
            AEFILE_NO_ERROR = 0,
            AEFILE_FILE_INVALID = 1,                // 不正なファイル
            /// <summary>
            /// This value sets only the highest bit of the uint, so it stays apart from the small
            /// values 0 and 1.
            /// </summary>
            AEFILE_OBJECT_INVALID = 0x80000000      // 登録されていないチャンネル
        }

        //-------------------------
        // UseFunction の戻り値
        //-------------------------
        public enum ModuleUseFunctionErrorCode
        {
            /// <summary>
            /// The underlying type is int here, unlike the uint bind and file codes; OBJECT_INVALID
            /// is 1 and INVALID_FUNCTION is 2.
            /// </summary>
            AE_NO_ERROR = 0,
            AE_OBJECT_INVALID,                      // 登録されていないチャンネル
            AE_INVALID_FUNCTION                     // 提供していない機能
        }

        //-------------------------
        // RemoteControl / CheckRemoteCommandNumber の戻り値
        //-------------------------
        public enum RemoteErrorCode
        {
            /// <summary>
            /// This is the only member, and it reuses the host's system-error code from
            /// AMReturnCodes rather than a number of its own.
            /// </summary>
            AE_REMOTE_OBJECT_INVALID = (int)AMReturnCodes.AM_ERR_RM_SYSTEMERROR  // 登録されていないチャンネル
        }

        //-------------------------
        // AmIfGetModuleAddressType の戻り値(ModuleAddressType と同じ番号)
        //-------------------------
        public enum ModuleAddressTypes : uint
        {
            /// <summary>
            /// The cast to uint matches this enum's underlying type, so each value is the same
            /// number as in ModuleAddressType.
            /// </summary>
            AE_MODULE_ADDRESS_TYPE_NORMAL = (uint)ModuleAddressType.MODULEADDRESS_TYPE_NORMAL,
            AE_MODULE_ADDRESS_TYPE_SIM = (uint)ModuleAddressType.MODULEADDRESS_TYPE_SIMULATION,
            AE_MODULE_ADDRESS_TYPE_EXT = (uint)ModuleAddressType.MODULEADDRESS_TYPE_EXTCTRL_ON
        }

        //-------------------------
        // AmIfCheckCoolingEnhancement の戻り値
        //-------------------------
        public enum AE_COOLING_ENHANCEMENT : uint
        {
            /// <summary>
            /// ON is 1 and ILLEGAL is 2, so any value other than 0 does not mean the feature is
            /// off.
            /// </summary>
            AE_COOLING_ENHANCEMENT_OFF = 0,         // 冷却強化なし
            AE_COOLING_ENHANCEMENT_ON,              // 冷却強化あり
            AE_COOLING_ENHANCEMENT_ILLEGAL          // 判定不能
        }

        //-------------------------
        // AmIfIsEnableMode のモード番号
        //-------------------------
        public enum AmIMode : uint
        {
            FEAdvanceMode = 1                       // FE Advance モード
        }

        public enum INTERFACE_MODE : uint
        {
            CHL_MODE_TRIA_CH1_8G = 2                // TRIA CH1 8G モード
        }

        #region モードの状態調べる(インタフェースモード指定)
        /// <summary>
        /// The enum argument is passed as its uint value. With default marshaling, the bool result
        /// is read as a 4-byte Win32 BOOL, where any nonzero value becomes true.
        /// </summary>
        [ DllImport("..\\AppMng.dll", EntryPoint = "AmIfIsEnableMode", CallingConvention = CallingConvention.StdCall) ]
        public static extern bool AmIfIsEnableMode(INTERFACE_MODE dwModeID);
        #endregion

        #region メッセージボックス表示(種別省略時はOKボタンのみ)
        public static int AmIfMessageBox(IntPtr hWnd, string lpszText, string lpszCaption)
        {
            // Passes 0u as the fourth argument and returns that overload's result unchanged.
            return AmIfMessageBox(hWnd, lpszText, lpszCaption, 0u);
        }
        #endregion
    }
}
