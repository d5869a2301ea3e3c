/*
 * Text box that switches to a fixed green background while Highlight is true and restores the
 * color it had before.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定値の表示/入力欄のクラスです。
    /// Highlight が true の間は強調色 (アクティブ表示色) の背景で表示します。
    /// </summary>
    public class BertWaveTextBox : TextBox
    {
        private static readonly Color HighlightColor = Color.FromArgb(0, 192, 0);

        private bool highlight;
        private Color normalBackColor;

        /// <summary>
        /// 強調表示するかどうかです。
        /// </summary>
        [Category("Appearance")]
        public bool Highlight
        {
            get { return highlight; }
            set
            {
                // The early return matters: setting true twice would otherwise save the green as
                // the normal color and never restore the original.
                if (highlight == value)
                {
                    return;
                }
                highlight = value;
                if (highlight)
                {
                    // The color is saved each time highlighting turns on, so BackColor changes
                    // made while not highlighted are kept.
                    normalBackColor = BackColor;
                    BackColor = HighlightColor;
                }
                else
                {
                    BackColor = normalBackColor;
                }
            }
        }
    }
}
