namespace ApplicationWaveForm
{
    /// <summary>
    /// 外部CRU計算結果のリストを示す
    /// </summary>
    public class LockPointResultList
    {
        /// <summary>
        /// Both results are created up front and their setters are private, so P3 and P0 are never
        /// null. Callers update them in place.
        /// </summary>
        public LockPointResultList()
        {
            P3 = new LockPointResult();
            P0 = new LockPointResult();
        }

        /// <summary>
        /// 「1」の電力値
        /// </summary>
        public LockPointResult P3
        {
            get;
            private set;
        }

        /// <summary>
        /// 「0」の電力値
        /// </summary>
        public LockPointResult P0
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// 外部CRU計算結果のP0かP3かを示す
    /// </summary>
    public class LockPointResult
    {
        public LockPointResult()
        {
            // A new result reads as zero for length, average and count.
            this.TargetLength = 0;
            this.Value = 0;
            this.Count = 0;
        }

        /// <summary>
        /// 対象となるデータの長さ: アイパターン調整画面で使用した「データ点数」の値。
        /// </summary>
        public int TargetLength { get; set; }
        /// <summary>
        /// 平均値: CRU計算の結果。
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// 個数: CRU計算の上位デフォルト5%。
        /// </summary>
        public int Count { get; set; }
    }
}
