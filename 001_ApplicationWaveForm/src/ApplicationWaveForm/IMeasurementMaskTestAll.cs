using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 全チャンネルのマスク テスト結果を表示するビューを表します
    /// </summary>
    public interface IMeasurementMaskTestAll
    {
        /// <summary>チャンネルの結果ラベル類</summary>
        IMeasurementMaskTestResultLabels this[Scope.Channel channel] { get; }

        /// <summary>ヒット種別ラベル</summary>
        Label HitType { get; }

        /// <summary>ヒットしきい値ラベル</summary>
        Label HitThreshold { get; }
    }
}
