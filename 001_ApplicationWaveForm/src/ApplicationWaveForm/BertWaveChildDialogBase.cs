/*
 * Base form for dialogs shown as child windows: it rewrites the native window styles and
 * re-applies the client size requested through SetClientSizeCore once the handle exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    public class BertWaveChildDialogBase : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                // The base parameters are fetched anew on each read and then changed, so the style
                // changes apply every time a handle is created.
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

        /// <summary>デザイナが設定したクライアント領域の大きさ</summary>
        private Size designedClientSize;

        protected override void SetClientSizeCore(int x, int y)
        {
            designedClientSize = new Size(x, y);
            base.SetClientSizeCore(x, y);
        }

        /// <summary>
        /// Mono は FormBorderStyle を変えても外形の大きさを保つ (.NET はクライアント領域を保つ) ため、
        /// 枠なしの基底の後で枠を付けるクイックメニューの下側が欠ける: ハンドル作成時にクライアント領域を戻す
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // An empty size means no client size was ever requested, so nothing is restored.
            if (!designedClientSize.IsEmpty && ClientSize != designedClientSize)
            {
                ClientSize = designedClientSize;
            }
        }
    }
}
