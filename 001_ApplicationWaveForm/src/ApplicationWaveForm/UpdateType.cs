namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定更新の方法
    /// </summary>
    public enum UpdateType
    {
        /// <summary>設定条件と変更有無を確認して更新する</summary>
        Normal,
        /// <summary>設定条件の確認を省き、変更有無だけ確認して更新する</summary>
        ConditionSkip,
        /// <summary>確認なしで必ず更新する</summary>
        ForceUpdate,
    }
}
