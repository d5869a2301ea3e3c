using System.Windows.Forms;

namespace ApplicationWaveForm
{
    public class BertWaveChildDialogBase : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                // 子ウィンドウ領域のクリッピング(WS_CLIPCHILDREN)を外す
                cp.Style &= ~0x02000000;

                // 子ウィンドウ(WS_CHILD)スタイルを付加する
                cp.Style |= 0x40000000;

                // WS_EX_CONTROLPARENTを外す
                cp.ExStyle &= ~0x00010000;

                return cp;
            }
        }
    }
}
