namespace ApplicationWaveForm
{
    /// <summary>
    /// グラフの操作イベント (ScopeGraphControl.Control の種別 0～3 の後に続く値)
    /// </summary>
    internal enum EccursorCaptronEvents
    {
        /// <summary>表示範囲を選択範囲にする</summary>
        EvcSheetSelect = 4,
        /// <summary>表示範囲を広げる</summary>
        EvcSheetOneSelect,
        /// <summary>表示位置を前へ</summary>
        EvcSheetSubtract,
        /// <summary>表示位置を後へ</summary>
        EvcSheetAdd,
        /// <summary>全ビットを表示</summary>
        EvcSheetAllBits,
        /// <summary>最も早いレベルへ</summary>
        EvcLevelEarliest,
        /// <summary>最も遅いレベルへ</summary>
        EvcLevelLatest,
    }
}
