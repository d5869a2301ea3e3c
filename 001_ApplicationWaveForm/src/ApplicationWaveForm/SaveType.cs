namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定保存の形式
    /// </summary>
    /// <remarks>
    /// Binary: 設定ファイル(FileSave)に書き込むBinaryFormatterのデータ。
    /// XML: ログフォルダのSettings.xmlに書き出す(ChannelMathのScale/Offsetはm単位で保存)。
    /// </remarks>
    internal enum SaveType
    {
        Binary,
        XML,
    }
}
