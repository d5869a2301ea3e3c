namespace ApplicationWaveForm
{
    /// <summary>
    /// 項目選択の作業データ (ScopeData.ItemSelector)
    /// </summary>
    internal class ItemSelectWork
    {
    }
}
