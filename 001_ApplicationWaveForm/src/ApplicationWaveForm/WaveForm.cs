namespace ApplicationWaveForm
{
    /// <summary>
    /// WaveFormアプリケーションの定数
    /// </summary>
    internal static class WaveForm
    {
        /// <summary>
        /// アプリケーション名(保存データのDataContract名前空間)
        /// </summary>
        internal const string ApplicationName = "ApplicationWaveForm";
    }
}
