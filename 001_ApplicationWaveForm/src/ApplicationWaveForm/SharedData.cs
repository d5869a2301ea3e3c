namespace ApplicationWaveForm.Shared
{
    /// <summary>
    /// アプリケーション全体で共有するデータ
    /// </summary>
    internal static class SharedData
    {
        /// <summary>
        /// 実行中の測定データ
        /// </summary>
        public static MeasurementData Measure { get; set; }

        /// <summary>
        /// デバッグ設定 (DebugForm で変更する)
        /// </summary>
        public static class Debug
        {
            /// <summary>再利用するサンプリングデータのキュー数の既定値</summary>
            public static int ReuseSamplinDataQueueMaxCount_Default { get; set; } = 16;

            /// <summary>TDECQのノイズ補正を無効にする</summary>
            public static bool InvalidTDECQNoiseCorrection { get; set; }

            /// <summary>アナログDUTノイズを補正する</summary>
            public static bool AnalogDUTNoiseCorrection { get; set; }

            /// <summary>どのオプションの設定ファイルも読み込みを許す</summary>
            public static bool AllowFileLoad_AnyOption { get; set; }

            /// <summary>温度込みで10時間の校正警告を出す</summary>
            public static bool IsCalibrationWarning10HWithTemperature { get; set; }

            /// <summary>150kサンプリングを600kで行う</summary>
            public static bool Sampling150kTo600k { get; set; }
        }
    }
}
