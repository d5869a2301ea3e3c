using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// モジュールの状態(AE_FUNC_GET_STATE で AppMng へ返す)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CS_AEMODULESTATE
    {
        public Byte byMainFrameCond;        // メインフレームの状態
        public ushort wMainFrameErr;        // メインフレームのエラー
        public Byte byChannelState;         // チャンネルの動作状態
        public ushort wChannelCond;         // チャンネルの状態
        public ushort wChannelErr;          // チャンネルのエラー
    }
}
