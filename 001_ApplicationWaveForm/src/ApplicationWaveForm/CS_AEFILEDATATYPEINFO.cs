using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// FileOpen / FileSave で AppMng から渡されるファイル・データタイプ情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CS_AEFILEDATATYPEINFO
    {
        public UInt32 dwDataTypeID;         // AppMngWrapper.FileTypes の値(40001:全て 40002:設定 40003:結果)
        public Int32 bBinaryFileType;       // 結果ファイルをバイナリで保存
        public Int32 bCSVFileType;          // 結果ファイルをCSVで保存
    }
}
