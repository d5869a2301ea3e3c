namespace ApplicationWaveForm
{
    /// <summary>
    /// パラメータ設定の結果
    /// </summary>
    public enum ScopeError
    {
        /// <summary>設定した</summary>
        None,
        /// <summary>現在値と同じため変更なし</summary>
        NoChange,
        /// <summary>現在の状態では設定できない</summary>
        CanNotSet,
        /// <summary>他の設定と競合する</summary>
        SettingConflict,
        /// <summary>範囲外の値</summary>
        ArgumentOutOfRange,
        /// <summary>対象が存在しない</summary>
        NotExists,
    }
}
