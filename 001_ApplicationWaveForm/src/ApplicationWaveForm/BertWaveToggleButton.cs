/*
 * CheckBox shown as a button and drawn from bitmaps. OnPaint picks one of four skin images from
 * Checked and Enabled and paints it with BertWaveButton.DrawSkin, including an optional second
 * text line. It then draws an LED bitmap chosen by Checked near the left edge, and a green focus
 * frame. Unlike BertWaveButton, the pressed look follows Checked rather than the mouse, so
 * OnCheckedChanged repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 画像で描画するトグルボタンのクラスです。
    /// ON/OFF と有効/無効に合った画像を描き、LED 画像と 2 行目の文字 (TextLine2) を持てます。
    /// </summary>
    public class BertWaveToggleButton : CheckBox
    {
        /// <summary>
        /// 画像で描画するトグルボタンのクラスです。
        /// </summary>
        public BertWaveToggleButton()
        {
            // Appearance.Button makes the CheckBox toggle like a push button, with no check mark.
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        protected override bool ShowFocusCues { get { return false; } }

        /// <summary>
        /// 状態に合った画像と LED 画像を描画します。画像がない場合は通常の描画のままです。
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Bitmap skin;
            if (this.Enabled)
            {
                skin = Checked ? ButtonDownImage : ButtonUpImage;
            }
            else
            {
                skin = Checked ? DisabledButtonDownImage : DisabledButtonUpImage;
            }

            // When no bitmap exists for the state, the base CheckBox rendering is left as it is.
            if (skin != null)
            {
                BertWaveButton.DrawSkin(e.Graphics, this, skin, Image, ImageAlign, Text, TextLine2, TextAlign);
            }

            var led = Checked ? LEDButtonDownImage : LEDButtonUpImage;
            if (led != null)
            {
                // The LED is drawn 4 pixels from the left at its own size, centered vertically
                // whether or not a skin was drawn; with height 40 and a 12-pixel LED, its top is
                // at 14.
                e.Graphics.DrawImage(led, 4, (Height - led.Height) / 2, led.Width, led.Height);
            }

            if (Focused)
            {
                using (var pen = new Pen(Color.FromArgb(0, 192, 0), 2.0f))
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // Repaints so the skin and LED follow a Checked change made from code.
            Invalidate();
        }

        /// <summary>2 行目の文字です。null の場合は 1 行で描きます。</summary>
        [Category("Appearance")]
        public string TextLine2 { get { return _TextLine2; } set { _TextLine2 = value; Invalidate(); } }
        /// <summary>
        /// Unlike TextLine2, these image setters do not repaint, so a change shows only at the next
        /// paint.
        /// </summary>
        [Category("Appearance")]
        public Bitmap ButtonUpImage { get; set; }
        [Category("Appearance")]
        public Bitmap ButtonDownImage { get; set; }
        [Category("Appearance")]
        public Bitmap DisabledButtonUpImage { get; set; }
        [Category("Appearance")]
        public Bitmap DisabledButtonDownImage { get; set; }
        [Category("Appearance")]
        public Bitmap LEDButtonUpImage { get; set; }
        [Category("Appearance")]
        public Bitmap LEDButtonDownImage { get; set; }

        private string _TextLine2;
    }
}
