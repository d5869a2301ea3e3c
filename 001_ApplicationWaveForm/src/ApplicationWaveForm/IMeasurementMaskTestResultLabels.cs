using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 1 チャンネル分のマスク テスト結果ラベル類を表します (MeasurementFunctions.DoUpdateMaskTest が値を書きます)
    /// </summary>
    public interface IMeasurementMaskTestResultLabels
    {
        /// <summary>失敗したサンプルの総数ラベル</summary>
        Label TotalFailedSamples { get; }

        /// <summary>上部マスクの失敗数ラベル (ない場合は null)</summary>
        Label TopMaskFailedSamples { get; }

        /// <summary>センターマスクの失敗数ラベル (ない場合は null)</summary>
        Label CenterMaskFailedSamples { get; }

        /// <summary>下のマスクの失敗数ラベル (ない場合は null)</summary>
        Label BottomMaskFailedSamples { get; }

        /// <summary>マスクマージンラベル</summary>
        Label MaskMargin { get; }

        /// <summary>サンプルの総数ラベル</summary>
        Label TotalSamples { get; }

        /// <summary>波形の総数ラベル</summary>
        Label TotalWaveforms { get; }
    }
}
