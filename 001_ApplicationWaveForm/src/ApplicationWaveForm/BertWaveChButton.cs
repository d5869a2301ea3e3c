/*
 * Channel on/off button that, after the skin button's painting, draws a colored bar near the
 * bottom edge when LineColor is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// チャンネルの ON/OFF ボタンのクラスです。
    /// LineColor が空でなければ (アクティブチャンネル) 文字の下にその色の線を描きます。
    /// </summary>
    public class BertWaveChButton : BertWaveButton
    {
        /// <summary>
        /// 文字の下に描く線の色です。Color.Empty の場合は描きません。
        /// </summary>
        [Category("Appearance")]
        public Color LineColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (Color.Empty != LineColor)
            {
                using (var brush = new SolidBrush(LineColor))
                {
                    // The bar is 80% of the width, centered, 4 pixels high and 6 pixels above the
                    // bottom; width 50 gives a 40-wide bar at x 5. Black is filled first, then the
                    // color inset by 1 pixel, which leaves a black border.
                    var width = Width * 0.8f;
                    var lineRect = new RectangleF((Width - width) / 2, Height - 6, width, 4);
                    e.Graphics.FillRectangle(Brushes.Black, lineRect.X, lineRect.Y, lineRect.Width, lineRect.Height);
                    lineRect.Inflate(-1, -1);
                    e.Graphics.FillRectangle(brush, lineRect);
                }
            }
        }
    }
}
