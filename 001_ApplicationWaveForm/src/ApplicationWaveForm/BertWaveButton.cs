/*
 * A Button drawn from bitmaps. OnPaint lets the base class paint first. If a bitmap exists for the
 * current state, it tiles that bitmap over the whole client area with DrawSkin and draws the icon
 * and text on top; otherwise the ordinary button rendering stays. The mouse down, up and leave
 * handlers keep the pressed flag _ButtonDown in step and repaint, and the image setters repaint
 * too. DrawSkin is static and internal so the toggle button can reuse the same layout, and Align,
 * Horizontal and Vertical turn a ContentAlignment into positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 画像で描画するボタンのクラスです。
    /// 有効時 (押下前/押下中) と無効時の画像を並べて描画し、その上に文字を描きます。
    /// </summary>
    public class BertWaveButton : Button
    {
        /// <summary>
        /// 画像で描画するボタンのクラスです。
        /// </summary>
        public BertWaveButton()
        {
            // A flat style with a zero-width border stops the base painting from adding a 3D edge
            // around the skin bitmap.
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Returning false hides the dotted focus rectangle, because OnPaint draws its own green
        /// frame instead.
        /// </summary>
        protected override bool ShowFocusCues { get { return false; } }

        /// <summary>
        /// 状態に合った画像を描画します。画像がない場合は通常のボタンの描画のままです。
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base class paints first so the skin covers it; with no skin bitmap the normal
            // button stays visible.
            base.OnPaint(e);

            Bitmap skin;
            if (this.Enabled)
            {
                // The pressed image shows only while a left press is held on the control, as
                // tracked by _ButtonDown.
                skin = _ButtonDown ? EnabledButtonDownImage : EnabledButtonUpImage;
            }
            else
            {
                // A disabled button has a single image, whatever the pressed state.
                skin = DisabledButtonUpImage;
            }

            if (skin != null)
            {
                DrawSkin(e.Graphics, this, skin, Image, ImageAlign, Text, null, TextAlign);
            }

            // A green 2-pixel frame, drawn 1 pixel inside the edge over the skin, marks keyboard
            // focus.
            if (Focused)
            {
                using (var pen = new Pen(Color.FromArgb(0, 192, 0), 2.0f))
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // Only left-button presses show the pressed image, although base.OnMouseDown runs for
            // every button.
            if (mevent.Button == MouseButtons.Left)
            {
                _ButtonDown = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            // Any button release clears the pressed state, so a right click also causes a repaint.
            _ButtonDown = false;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control while still holding the button drops the pressed look.
            _ButtonDown = false;
            Invalidate();
        }

        /// <summary>
        /// ボタン画像を並べて描画し、アイコン画像と文字 (2 行目があればその下) を描きます。
        /// </summary>
        internal static void DrawSkin(Graphics graphics, Control control, Image skin, Image image, ContentAlignment imageAlign,
                                      string text, string textLine2, ContentAlignment textAlign)
        {
            var rect = new Rectangle(0, 0, control.Width, control.Height);
            // Tile wrap mode repeats the bitmap across the control if it is smaller, and a larger
            // bitmap is cropped.
            using (var brush = new TextureBrush(skin))
            {
                brush.WrapMode = WrapMode.Tile;
                graphics.FillRectangle(brush, rect);
            }

            if (image != null)
            {
                // The icon keeps its own size and is placed by imageAlign within the full control
                // rectangle; it is not scaled.
                graphics.DrawImage(image, Align(rect, image.Size, imageAlign));
            }

            if (!string.IsNullOrEmpty(textLine2))
            {
                // The second line is joined with a newline, and if the first line is empty the
                // second is drawn alone; for example "CH1" and "ON" become "CH1\nON".
                text = string.IsNullOrEmpty(text) ? textLine2 : text + "\n" + textLine2;
            }
            if (string.IsNullOrEmpty(text))
            {
                // Nothing more is drawn when both lines are empty.
                return;
            }

            // Disabled controls draw their text in ControlPaint.LightLight of ForeColor, so it
            // looks greyed out.
            using (var sf = new StringFormat())
            using (var brush = new SolidBrush(control.Enabled ? control.ForeColor : ControlPaint.LightLight(control.ForeColor)))
            {
                sf.Alignment = Horizontal(textAlign);
                sf.LineAlignment = Vertical(textAlign);
                // HotkeyPrefix.Show turns "&" into an underline under the next character, as a
                // Button does for mnemonics.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                graphics.DrawString(text, control.Font, brush, rect, sf);
            }
        }

        /// <summary>
        /// Places an item of the given size inside rect, and centering uses integer division of the
        /// spare room. For example, rect width 100 with image width 31 and Center gives x = 34. An
        /// item larger than rect gets a negative offset.
        /// </summary>
        private static Rectangle Align(Rectangle rect, Size size, ContentAlignment align)
        {
            int x = rect.X, y = rect.Y;
            switch (Horizontal(align))
            {
                case StringAlignment.Center: x += (rect.Width - size.Width) / 2; break;
                case StringAlignment.Far: x += rect.Width - size.Width; break;
            }
            switch (Vertical(align))
            {
                case StringAlignment.Center: y += (rect.Height - size.Height) / 2; break;
                case StringAlignment.Far: y += rect.Height - size.Height; break;
            }
            return new Rectangle(new Point(x, y), size);
        }

        /// <summary>
        /// Maps the column of a ContentAlignment: Left values go to Near, Right values to Far, and
        /// Center values or anything else to Center.
        /// </summary>
        private static StringAlignment Horizontal(ContentAlignment align)
        {
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    return StringAlignment.Near;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Center;
            }
        }

        /// <summary>
        /// Maps the row the same way: Top values go to Near, Bottom values to Far, and Middle
        /// values to Center.
        /// </summary>
        private static StringAlignment Vertical(ContentAlignment align)
        {
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    return StringAlignment.Near;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Center;
            }
        }

        /// <summary>
        /// Each image setter repaints at once, so a change shows without waiting for another paint.
        /// </summary>
        [Category("Appearance")]
        public Bitmap DisabledButtonUpImage { get { return _DisabledButtonUpImage; } set { _DisabledButtonUpImage = value; Invalidate(); } }
        [Category("Appearance")]
        public Bitmap EnabledButtonUpImage { get { return _EnabledButtonUpImage; } set { _EnabledButtonUpImage = value; Invalidate(); } }
        [Category("Appearance")]
        public Bitmap EnabledButtonDownImage { get { return _EnabledButtonDownImage; } set { _EnabledButtonDownImage = value; Invalidate(); } }

        private Bitmap _EnabledButtonUpImage;
        private Bitmap _EnabledButtonDownImage;
        private Bitmap _DisabledButtonUpImage;
        /// <summary>
        /// True between a left press and the next mouse-up or mouse-leave.
        /// </summary>
        private bool _ButtonDown;
    }
}
