using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// マスク テストの設定表示ラベル類を表します
    /// </summary>
    public interface IMeasurementMaskTestSettingLabels
    {
        /// <summary>マスク名ラベル</summary>
        Label MaskName { get; }

        /// <summary>制限 (Restriction) 有効表示ラベル</summary>
        Label RestrictionEnabled { get; }
    }
}
