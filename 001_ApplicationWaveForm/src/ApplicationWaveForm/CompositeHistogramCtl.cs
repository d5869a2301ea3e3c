namespace ApplicationWaveForm
{
    /// <summary>
    /// 合成ヒストグラムの系列(GetNumofSampleの選択: 0=TJ, 1=RJPJ, それ以外=DDJ)
    /// </summary>
    internal enum CompositeHistogramCtl : int
    {
        TJ = 0,
        RJPJ = 1,
        DDJ = 2,
    }
}
