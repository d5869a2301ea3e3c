using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// ヒストグラム結果のラベル類を表します (MeasurementFunctions.DoUpdateHistogram が値を書きます)
    /// </summary>
    public interface IMeasurementHistogramLabels
    {
        /// <summary>平均値ラベル</summary>
        Label Mean { get; }

        /// <summary>標準偏差ラベル</summary>
        Label StdDev { get; }

        /// <summary>ピーク間ラベル</summary>
        Label PeakToPeak { get; }

        /// <summary>ヒット数ラベル</summary>
        Label Hits { get; }
    }
}
