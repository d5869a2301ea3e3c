/*
 * Tab header button: after normal painting it draws a 2-pixel dark gray outline on the left, top
 * and right, leaving the bottom open to join its panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 設定画面のタブのボタンのクラスです (BERTWaveTabs でパネルと組にします)。
    /// 左・上・右に枠を描き、下側は組になるパネルとつながるよう開けておきます。
    /// </summary>
    public class BertWaveTabButton : Button
    {
        protected override bool ShowFocusCues { get { return false; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (var pen = new Pen(Color.DarkGray, 2.0f))
            {
                // The lines sit 1 pixel in so the 2-pixel pen is not clipped at the edges.
                e.Graphics.DrawLines(pen, new[] { new Point(1, Height), new Point(1, 1), new Point(Width - 1, 1), new Point(Width - 1, Height) });
            }
        }
    }
}
