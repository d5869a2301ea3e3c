namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープの1チャンネル分: 設定と結果
    /// </summary>
    internal partial class ScopeChannelModel
    {
        /// <summary>設定 (ScopeModel.Data)</summary>
        public ScopeData Data { get; set; }

        /// <summary>結果 (ScopeModel.Result)</summary>
        public ScopeResult Result { get; set; }
    }
}
