namespace ApplicationWaveForm
{
    /// <summary>
    /// 最新情報の一覧 (ScopeData.LastestInfoList)
    /// </summary>
    internal class LastestInfoList
    {
    }
}
