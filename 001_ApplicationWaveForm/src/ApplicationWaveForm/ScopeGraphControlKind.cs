namespace ApplicationWaveForm
{
    /// <summary>
    /// グラフコントロールの種類 (JitterGraphList.GraphKind の値)
    /// </summary>
    internal static class ScopeGraphControlKind
    {
        /// <summary>アドバンスドジッタのバスタブカーブ (チャンネル別でないもの)</summary>
        public const int AdvancedBathtub = Scope.GraphKindBathtubNormal;
    }
}
