/*
 * Flat radio buttons that paint themselves from tiled bitmaps (checked, unchecked and disabled),
 * then draw the text and a green focus frame over the image. Mouse and Space handlers track a
 * pressed state and repaint. On mouse release the control passes Click by name to
 * Toolkit.FireEvent and ignores further presses until OnClick clears the block.
 * BertWaveRadioLineButton adds a colored underline below the text of the checked button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    public class BertWaveRadioButton : RadioButton
    {
        /// <summary>
        /// Both public construction paths reach this constructor: it gives a flat look with zero
        /// border width, leaving the edges to the images.
        /// </summary>
        protected BertWaveRadioButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public BertWaveRadioButton(System.ComponentModel.IContainer container) : this()
        {
            container.Add((IComponent)this);
        }

        /// <summary>
        /// Returning false turns off the standard focus cues, so focus is shown only by the green
        /// frame that OnPaint draws.
        /// </summary>
        protected override bool ShowFocusCues { get { return false; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Set only when an image was painted; the text is then drawn again, because the image
            // covers the text that base.OnPaint drew.
            bool drawSomething = false;

            base.OnPaint(e);

            // Enabled and checked uses EnabledButtonDownImage, and enabled and unchecked uses
            // EnabledButtonUpImage. Disabled uses DisabledButtonUpImage whatever Checked is. A
            // null image leaves base.OnPaint's look untouched.
            if (this.Enabled)
            {
                if (Checked)
                {
                    if (EnabledButtonDownImage != null)
                    {
                        using (var brush = new TextureBrush(EnabledButtonDownImage))
                        {
                            brush.WrapMode = WrapMode.Tile;
                            e.Graphics.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
                        }
                        drawSomething = true;
                    }
                }
                else
                {
                    if (EnabledButtonUpImage != null)
                    {
                        using (var brush = new TextureBrush(EnabledButtonUpImage))
                        {
                            brush.WrapMode = WrapMode.Tile;
                            e.Graphics.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
                        }
                        drawSomething = true;
                    }
                }
            }
            else
            {
                if (DisabledButtonUpImage != null)
                {
                    using (var brush = new TextureBrush(DisabledButtonUpImage))
                    {
                        brush.WrapMode = WrapMode.Tile;
                        e.Graphics.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
                    }
                    drawSomething = true;
                }
            }

            if (Text.Length > 0 && drawSomething)
            {
                var strSize = e.Graphics.MeasureString(Text, Font);
                var sf = new StringFormat();
                // The vertical part of TextAlign picks LineAlignment here, and the horizontal part
                // picks Alignment in the next switch; for MiddleLeft the text is centred
                // vertically and starts at the left edge.
                switch (this.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        sf.LineAlignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        sf.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        sf.LineAlignment = StringAlignment.Far;
                        break;
                }
                switch (this.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        sf.Alignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        sf.Alignment = StringAlignment.Far;
                        break;
                }
                // Show makes an ampersand in Text underline the following character instead of
                // printing the ampersand.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                using (var brush = new SolidBrush(Enabled ? ForeColor : ControlPaint.LightLight(ForeColor)))
                    e.Graphics.DrawString(Text, Font, brush, new Rectangle(0, 0, Width, Height), sf);
                sf.Dispose();
            }

            // A 2-pixel green rectangle at (1,1), Width-2 by Height-2, marks focus; it is drawn
            // last so it sits above both image and text.
            if (Focused)
            {
                using (var pen = new Pen(Color.FromArgb(0, 192, 0), 2.0f))
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // While _IgnoreClicks is set, a press is not recorded, so no second Click is sent
            // before the first one reaches OnClick.
            if (!_IgnoreClicks)
            {
                _ButtonDown = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
        {
            // クリック判定は MouseDown 時で処理する場合もあるため、
            // 親クラスの OnMouseUp は呼び出さない。

            if (!_IgnoreClicks)
            {
                if (_ButtonDown)
                {
                    // The flag is raised before Click is handed to Toolkit.FireEvent and stays set
                    // until OnClick clears it. A release with no recorded press sends nothing.
                    _IgnoreClicks = true;
                    Toolkit.FireEvent((Control)this, "Click", new EventArgs());
                }

                _ButtonDown = false;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving the control drops the pressed state, so a release after leaving does not
            // send Click.
            _ButtonDown = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            this.Focus();
            base.OnClick(e);
            _IgnoreClicks = false;
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Space marks the control pressed and repaints before the base key handling runs;
            // OnKeyUp clears the state the same way.
            if (kevent.KeyCode == Keys.Space)
            {
                _ButtonDown = true;
                Invalidate();
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            if (kevent.KeyCode == Keys.Space)
            {
                _ButtonDown = false;
                Invalidate();
            }
            base.OnKeyUp(kevent);
        }

        [Category("Appearance")]
        public Bitmap DisabledButtonUpImage { get { return _DisabledButtonUpImage; } set { _DisabledButtonUpImage = value; } }
        [Category("Appearance")]
        public Bitmap EnabledButtonUpImage { get { return _EnabledButtonUpImage; } set { _EnabledButtonUpImage = value; } }
        [Category("Appearance")]
        public Bitmap EnabledButtonDownImage { get { return _EnabledButtonDownImage; } set { _EnabledButtonDownImage = value; } }

        private Bitmap _EnabledButtonUpImage;
        private Bitmap _EnabledButtonDownImage;
        private Bitmap _DisabledButtonUpImage;
        private bool _ButtonDown;
        private bool _IgnoreClicks;
    }

    /// <summary>
    /// A radio button drawn in button style that, when checked, draws a colored bar below its text.
    /// </summary>
    public class BertWaveRadioLineButton : BertWaveRadioButton
    {
        protected BertWaveRadioLineButton()
        {
            // Button appearance is set in both constructors, because the container constructor
            // goes through base(container) and does not call this one.
            Appearance = Appearance.Button;
        }

        public BertWaveRadioLineButton(System.ComponentModel.IContainer container) : base(container)
        {
            Appearance = Appearance.Button;
        }

        [Category("Appearance")]
        public Color LineColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // No line is drawn while LineColor is Color.Empty, which is its value until it is set.
            if (Checked && Color.Empty != LineColor)
            {
                using (var brush = new System.Drawing.SolidBrush(LineColor))
                {
                    var strSize = e.Graphics.MeasureString(Text, Font);

                    // Example: with Height 35 and a text height of 17, centralPosition = (35 - 17)
                    // / 2 + 17 = 26, so the bar spans y 23 to 27. With Width 120 the bar is 96
                    // wide and starts at x 12.
                    var centralPosition = (Height - strSize.Height) / 2 + strSize.Height;
                    var width = Width * 0.8f;
                    var centering = (Width - width) / 2;
                    var lineRect = new RectangleF(centering, centralPosition - 3, width, 4);
                    e.Graphics.FillRectangle(Brushes.Black, lineRect.X, lineRect.Y, lineRect.Width, lineRect.Height);
                    // Shrinking by one pixel on each side leaves a 1-pixel black border around the
                    // LineColor fill, here 94 by 2 at (13, 24).
                    lineRect.Inflate(-1, -1);
                    e.Graphics.FillRectangle(brush, lineRect);
                }
            }
        }
    }
}
