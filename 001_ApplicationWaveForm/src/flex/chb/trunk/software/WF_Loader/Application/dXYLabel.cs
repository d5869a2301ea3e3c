using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Label of a marker difference ("dX", "dY") drawn with the Greek delta: ΔX, ΔY.
    /// </summary>
    internal class dXYLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            string text = Text.StartsWith("d") ? "\u0394" + Text.Substring(1) : Text;
            using (var brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
