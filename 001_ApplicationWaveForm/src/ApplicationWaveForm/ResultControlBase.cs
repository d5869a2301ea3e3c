using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// メイン画面の結果表示エリアに置くコントロールの基底クラスです
    /// (MeasurementViewBase, InformationView, ExternalCRUControl)。
    /// </summary>
    public class ResultControlBase : UserControl
    {
    }
}
