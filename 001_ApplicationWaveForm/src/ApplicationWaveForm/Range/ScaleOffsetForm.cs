/*
 * Shows a small borderless popup that picks which parameter of the active channel the twiddle
 * control adjusts: amplitude scale or offset, time scale, time delay or offset, or color. Button
 * clicks only ask the presenter to toggle the selection in the shared model. UpdateView then reads
 * that model back and sets the checked, enabled and visible state of every button, so the buttons
 * mirror the model rather than their own clicks (AutoCheck is false). OnPaint draws the frame, the
 * separators and underlines in the channel color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ApplicationWaveForm;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    internal class ScaleOffsetForm : QuickMenuBase, IChannelColorView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelAmplitudeChannel;
        internal BertWaveToggleButton buttonAmplitudeScale;
        internal BertWaveToggleButton buttonAmplitudeOffset;
        internal BertWaveToggleButton buttonTimeAxisScale;
        internal BertWaveToggleButton buttonTimeAxisDelay;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Label labelAmplitude;
        private System.Windows.Forms.Label labelTimeChannel;
        internal BertWaveToggleButton buttonQuickMenuColor;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Label labelColorChannel;
        internal BertWaveToggleButton buttonTimeAxisOffset;

        internal ScaleOffsetForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            this.InitializeComponent();

            MenuPosition = MenuPositionType.MiddleRight;
        }

        public Channel CurrentChannel { get; set; }

        // The desired color of the channel labels.
        public Color ChannelColor { get; set; }

        /// <summary>
        /// Invalidating only queues a repaint, so set ChannelColor before calling this; the next
        /// OnPaint redraws the underlines with that color.
        /// </summary>
        public void RefreshPaintChannel()
        {
            this.Invalidate();
        }

        public override void UpdateView()
        {
            // May be called from a non-UI thread; it re-enters itself on the UI thread through a
            // blocking Invoke and returns, so all control access below runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateView));
                return;
            }
            this.labelAmplitudeChannel.Text = Presenter.Model.Data.InnerActiveChannel.ToString();
            // In pulse mode the time channel label is hidden, and OnPaint also skips its
            // underline.
            if (Presenter.Model.Data.SamplingModeUI == SamplingModeUI.Pulse)
            {
                this.labelTimeChannel.Visible = false;
            }
            else
            {
                this.labelTimeChannel.Visible = true;
                this.labelTimeChannel.Text = Presenter.Model.Data.InnerActiveChannel.ToString();
            }
            this.labelColorChannel.Text = Presenter.Model.Data.InnerActiveChannel.ToString();

            // Only the amplitude buttons depend on channel math; their Checked state below is
            // still taken from the selection.
            bool m = !Presenter.Model.Data.ChannelMathEnabled;

            this.buttonAmplitudeScale.Enabled = m;
            this.buttonAmplitudeOffset.Enabled = m;

            // The local tp is not reread after the resets below, so within this call the buttons
            // reflect the selection as it was on entry.
            var tp = Presenter.Model.Data.TwiddlePopupSelect;

            this.buttonAmplitudeScale.Checked = tp == TwiddleParameters.AmplitudeScale;
            this.buttonAmplitudeOffset.Checked = tp == TwiddleParameters.AmplitudeOffset;
            this.buttonTimeAxisScale.Checked = tp == TwiddleParameters.TimeScale;
            // Delay and time offset buttons share location (20,170) and size, so only one is shown
            // per mode; a selection belonging to the hidden button is cleared because it can no
            // longer be seen or toggled.
            if (Presenter.Model.Data.SamplingModeUI == SamplingModeUI.Pulse)
            {
                this.buttonTimeAxisDelay.Visible = false;
                this.buttonTimeAxisOffset.Visible = true;
                this.buttonTimeAxisOffset.Checked = tp == TwiddleParameters.TimeOffset;
                if (tp == TwiddleParameters.TimeDelay)
                {
                    // reset it if it was set
                    this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.None);
                }
            }
            else
            {
                this.buttonTimeAxisOffset.Visible = false;
                this.buttonTimeAxisDelay.Visible = true;
                this.buttonTimeAxisDelay.Checked = tp == TwiddleParameters.TimeDelay;
                if (tp == TwiddleParameters.TimeOffset)
                {
                    // reset it if it was set
                    this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.None);
                }
            }
            this.buttonQuickMenuColor.Checked = tp == TwiddleParameters.Color;
            // A Color selection survives only while the active channel is enabled; otherwise it is
            // reset to None.
            this.buttonQuickMenuColor.Enabled = Presenter.Model.Data.Active.Enabled;
            if (!this.buttonQuickMenuColor.Enabled && tp == TwiddleParameters.Color)
            {
                // reset it if it was set
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.None);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            // The using block disposes all three pens after painting; c takes the current
            // ChannelColor.
            using (Pen gr = new Pen(Color.FromArgb(140, 140, 140)), wh = new Pen(Color.FromArgb(240, 240, 240)), c = new Pen(this.ChannelColor))
            {

                // A light rectangle at (1,1) and a gray one at (0,0), both Width-2 by Height-2,
                // form a beveled edge; for the 112x291 client that is two 110x289 rectangles.
                e.Graphics.DrawRectangle(wh, new Rectangle(new Point(1, 1), new Size(this.Width - 2, this.Height - 2)));
                e.Graphics.DrawRectangle(gr, new Rectangle(new Point(0, 0), new Size(this.Width - 2, this.Height - 2)));

                g.DrawLine(gr, new Point(this.buttonAmplitudeOffset.Left, this.buttonAmplitudeOffset.Bottom + 4),
                    new Point(this.buttonAmplitudeOffset.Right - 1, this.buttonAmplitudeOffset.Bottom + 4));
                g.DrawLine(wh, new Point(this.buttonAmplitudeOffset.Left, this.buttonAmplitudeOffset.Bottom + 4 + 1),
                    new Point(this.buttonAmplitudeOffset.Right - 1, this.buttonAmplitudeOffset.Bottom + 4 + 1));
                g.DrawLine(gr, new Point(this.buttonTimeAxisDelay.Left, this.buttonTimeAxisDelay.Bottom + 4),
                    new Point(this.buttonTimeAxisDelay.Right - 1, this.buttonTimeAxisDelay.Bottom + 4));
                g.DrawLine(wh, new Point(this.buttonTimeAxisDelay.Left, this.buttonTimeAxisDelay.Bottom + 4 + 1),
                    new Point(this.buttonTimeAxisDelay.Right - 1, this.buttonTimeAxisDelay.Bottom + 4 + 1));

                // Underlines run from 1 px left of each channel label to its right edge, 2 px
                // above its bottom.
                e.Graphics.DrawLine(c, labelAmplitudeChannel.Left - 1, labelAmplitudeChannel.Bottom - 2,
                    labelAmplitudeChannel.Right, labelAmplitudeChannel.Bottom - 2);
                if (Presenter.Model.Data.SamplingModeUI != SamplingModeUI.Pulse)
                {
                    e.Graphics.DrawLine(c, labelTimeChannel.Left - 1, labelTimeChannel.Bottom - 2,
                    labelTimeChannel.Right, labelTimeChannel.Bottom - 2);
                }
                e.Graphics.DrawLine(c, labelColorChannel.Left - 1, labelColorChannel.Bottom - 2,
                    labelColorChannel.Right, labelColorChannel.Bottom - 2);
            }
        }

        /// <summary>
        /// Each click handler below ignores the click while the UI is disabled and otherwise passes
        /// its own parameter to the presenter; the visual state changes only when UpdateView runs.
        /// </summary>
        private void buttonAmplitudeScale_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.AmplitudeScale);
            }
        }

        private void buttonAmplitudeOffset_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.AmplitudeOffset);
            }
        }

        private void buttonTimeAxisScale_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.TimeScale);
            }
        }
        private void buttonTimeAxisOffset_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.TimeOffset);
            }
        }
        private void buttonTimeAxisDelay_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.TimeDelay);
            }
        }

        private void buttonQuickMenuColor_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                this.Presenter.UpdateToggleTwiddlePopupSelect(TwiddleParameters.Color);
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing explicitly, then lets the base release
        /// the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out fixed pixel positions with AutoScaleMode None, so nothing rescales with system
        /// font or DPI. buttonTimeAxisOffset is deliberately placed on top of buttonTimeAxisDelay,
        /// and UpdateView decides which one is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAmplitudeChannel = new System.Windows.Forms.Label();
            this.buttonAmplitudeScale = new BertWaveToggleButton();
            this.buttonAmplitudeOffset = new BertWaveToggleButton();
            this.buttonTimeAxisScale = new BertWaveToggleButton();
            this.buttonTimeAxisDelay = new BertWaveToggleButton();
            this.labelTime = new System.Windows.Forms.Label();
            this.labelAmplitude = new System.Windows.Forms.Label();
            this.labelTimeChannel = new System.Windows.Forms.Label();
            this.buttonQuickMenuColor = new BertWaveToggleButton();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelColorChannel = new System.Windows.Forms.Label();
            this.buttonTimeAxisOffset = new BertWaveToggleButton();
            this.SuspendLayout();
            // 
            // labelAmplitudeChannel
            // 
            this.labelAmplitudeChannel.AutoSize = true;
            this.labelAmplitudeChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelAmplitudeChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAmplitudeChannel.Location = new System.Drawing.Point(3, 46);
            this.labelAmplitudeChannel.Name = "labelAmplitudeChannel";
            this.labelAmplitudeChannel.Size = new System.Drawing.Size(17, 16);
            this.labelAmplitudeChannel.TabIndex = 2;
            this.labelAmplitudeChannel.Text = "A";
            this.labelAmplitudeChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonAmplitudeScale
            // 
            this.buttonAmplitudeScale.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonAmplitudeScale.AutoCheck = false;
            this.buttonAmplitudeScale.BackColor = System.Drawing.Color.Transparent;
            this.buttonAmplitudeScale.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonAmplitudeScale.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonAmplitudeScale.DisabledButtonDownImage = null;
            this.buttonAmplitudeScale.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonAmplitudeScale.FlatAppearance.BorderSize = 0;
            this.buttonAmplitudeScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAmplitudeScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAmplitudeScale.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonAmplitudeScale.LEDButtonUpImage = null;
            this.buttonAmplitudeScale.Location = new System.Drawing.Point(20, 21);
            this.buttonAmplitudeScale.Margin = new System.Windows.Forms.Padding(1);
            this.buttonAmplitudeScale.Name = "buttonAmplitudeScale";
            this.buttonAmplitudeScale.Size = new System.Drawing.Size(81, 40);
            this.buttonAmplitudeScale.TabIndex = 3;
            this.buttonAmplitudeScale.Text = "Scale";
            this.buttonAmplitudeScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAmplitudeScale.TextLine2 = null;
            this.buttonAmplitudeScale.UseVisualStyleBackColor = false;
            this.buttonAmplitudeScale.Click += new System.EventHandler(this.buttonAmplitudeScale_Click);
            // 
            // buttonAmplitudeOffset
            // 
            this.buttonAmplitudeOffset.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonAmplitudeOffset.AutoCheck = false;
            this.buttonAmplitudeOffset.BackColor = System.Drawing.Color.Transparent;
            this.buttonAmplitudeOffset.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonAmplitudeOffset.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonAmplitudeOffset.DisabledButtonDownImage = null;
            this.buttonAmplitudeOffset.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonAmplitudeOffset.FlatAppearance.BorderSize = 0;
            this.buttonAmplitudeOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAmplitudeOffset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAmplitudeOffset.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonAmplitudeOffset.LEDButtonUpImage = null;
            this.buttonAmplitudeOffset.Location = new System.Drawing.Point(20, 62);
            this.buttonAmplitudeOffset.Margin = new System.Windows.Forms.Padding(1, 1, 1, 5);
            this.buttonAmplitudeOffset.Name = "buttonAmplitudeOffset";
            this.buttonAmplitudeOffset.Size = new System.Drawing.Size(81, 40);
            this.buttonAmplitudeOffset.TabIndex = 4;
            this.buttonAmplitudeOffset.Text = "Offset";
            this.buttonAmplitudeOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAmplitudeOffset.TextLine2 = null;
            this.buttonAmplitudeOffset.UseVisualStyleBackColor = false;
            this.buttonAmplitudeOffset.Click += new System.EventHandler(this.buttonAmplitudeOffset_Click);
            // 
            // buttonTimeAxisScale
            // 
            this.buttonTimeAxisScale.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTimeAxisScale.AutoCheck = false;
            this.buttonTimeAxisScale.BackColor = System.Drawing.Color.Transparent;
            this.buttonTimeAxisScale.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonTimeAxisScale.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonTimeAxisScale.DisabledButtonDownImage = null;
            this.buttonTimeAxisScale.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonTimeAxisScale.FlatAppearance.BorderSize = 0;
            this.buttonTimeAxisScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTimeAxisScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTimeAxisScale.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonTimeAxisScale.LEDButtonUpImage = null;
            this.buttonTimeAxisScale.Location = new System.Drawing.Point(20, 129);
            this.buttonTimeAxisScale.Margin = new System.Windows.Forms.Padding(1, 16, 1, 1);
            this.buttonTimeAxisScale.Name = "buttonTimeAxisScale";
            this.buttonTimeAxisScale.Size = new System.Drawing.Size(81, 40);
            this.buttonTimeAxisScale.TabIndex = 9;
            this.buttonTimeAxisScale.Text = "Scale";
            this.buttonTimeAxisScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTimeAxisScale.TextLine2 = null;
            this.buttonTimeAxisScale.UseVisualStyleBackColor = false;
            this.buttonTimeAxisScale.Click += new System.EventHandler(this.buttonTimeAxisScale_Click);
            // 
            // buttonTimeAxisDelay
            // 
            this.buttonTimeAxisDelay.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTimeAxisDelay.AutoCheck = false;
            this.buttonTimeAxisDelay.BackColor = System.Drawing.Color.Transparent;
            this.buttonTimeAxisDelay.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonTimeAxisDelay.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonTimeAxisDelay.DisabledButtonDownImage = null;
            this.buttonTimeAxisDelay.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonTimeAxisDelay.FlatAppearance.BorderSize = 0;
            this.buttonTimeAxisDelay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTimeAxisDelay.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTimeAxisDelay.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonTimeAxisDelay.LEDButtonUpImage = null;
            this.buttonTimeAxisDelay.Location = new System.Drawing.Point(20, 170);
            this.buttonTimeAxisDelay.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.buttonTimeAxisDelay.Name = "buttonTimeAxisDelay";
            this.buttonTimeAxisDelay.Size = new System.Drawing.Size(81, 40);
            this.buttonTimeAxisDelay.TabIndex = 10;
            this.buttonTimeAxisDelay.Text = "Delay";
            this.buttonTimeAxisDelay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTimeAxisDelay.TextLine2 = null;
            this.buttonTimeAxisDelay.UseVisualStyleBackColor = false;
            this.buttonTimeAxisDelay.Click += new System.EventHandler(this.buttonTimeAxisDelay_Click);
            // 
            // labelTime
            // 
            this.labelTime.AutoSize = true;
            this.labelTime.BackColor = System.Drawing.Color.Transparent;
            this.labelTime.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTime.Location = new System.Drawing.Point(17, 113);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(40, 16);
            this.labelTime.TabIndex = 8;
            this.labelTime.Text = "Time";
            // 
            // labelAmplitude
            // 
            this.labelAmplitude.AutoSize = true;
            this.labelAmplitude.BackColor = System.Drawing.Color.Transparent;
            this.labelAmplitude.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAmplitude.Location = new System.Drawing.Point(17, 4);
            this.labelAmplitude.Name = "labelAmplitude";
            this.labelAmplitude.Size = new System.Drawing.Size(73, 16);
            this.labelAmplitude.TabIndex = 1;
            this.labelAmplitude.Text = "Amplitude";
            // 
            // labelTimeChannel
            // 
            this.labelTimeChannel.AutoSize = true;
            this.labelTimeChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelTimeChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTimeChannel.Location = new System.Drawing.Point(3, 179);
            this.labelTimeChannel.Name = "labelTimeChannel";
            this.labelTimeChannel.Size = new System.Drawing.Size(17, 16);
            this.labelTimeChannel.TabIndex = 11;
            this.labelTimeChannel.Text = "A";
            this.labelTimeChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonQuickMenuColor
            // 
            this.buttonQuickMenuColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonQuickMenuColor.AutoCheck = false;
            this.buttonQuickMenuColor.BackColor = System.Drawing.Color.Transparent;
            this.buttonQuickMenuColor.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonQuickMenuColor.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonQuickMenuColor.DisabledButtonDownImage = null;
            this.buttonQuickMenuColor.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonQuickMenuColor.FlatAppearance.BorderSize = 0;
            this.buttonQuickMenuColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonQuickMenuColor.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonQuickMenuColor.LEDButtonDownImage = null;
            this.buttonQuickMenuColor.LEDButtonUpImage = null;
            this.buttonQuickMenuColor.Location = new System.Drawing.Point(20, 238);
            this.buttonQuickMenuColor.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.buttonQuickMenuColor.Name = "buttonQuickMenuColor";
            this.buttonQuickMenuColor.Size = new System.Drawing.Size(81, 40);
            this.buttonQuickMenuColor.TabIndex = 12;
            this.buttonQuickMenuColor.Text = "Color";
            this.buttonQuickMenuColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonQuickMenuColor.TextLine2 = null;
            this.buttonQuickMenuColor.UseVisualStyleBackColor = false;
            this.buttonQuickMenuColor.Click += new System.EventHandler(this.buttonQuickMenuColor_Click);
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.BackColor = System.Drawing.Color.Transparent;
            this.labelColor.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColor.Location = new System.Drawing.Point(17, 222);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(73, 16);
            this.labelColor.TabIndex = 13;
            this.labelColor.Text = "Waveform";
            // 
            // labelColorChannel
            // 
            this.labelColorChannel.AutoSize = true;
            this.labelColorChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelColorChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColorChannel.Location = new System.Drawing.Point(3, 247);
            this.labelColorChannel.Name = "labelColorChannel";
            this.labelColorChannel.Size = new System.Drawing.Size(17, 16);
            this.labelColorChannel.TabIndex = 14;
            this.labelColorChannel.Text = "A";
            this.labelColorChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonTimeAxisOffset
            // 
            this.buttonTimeAxisOffset.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTimeAxisOffset.AutoCheck = false;
            this.buttonTimeAxisOffset.BackColor = System.Drawing.Color.Transparent;
            this.buttonTimeAxisOffset.ButtonDownImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Down;
            this.buttonTimeAxisOffset.ButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up;
            this.buttonTimeAxisOffset.DisabledButtonDownImage = null;
            this.buttonTimeAxisOffset.DisabledButtonUpImage = global::ApplicationWaveForm.Properties.Resources.ScaleShit_button_Up_Disabled;
            this.buttonTimeAxisOffset.FlatAppearance.BorderSize = 0;
            this.buttonTimeAxisOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTimeAxisOffset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTimeAxisOffset.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonTimeAxisOffset.LEDButtonUpImage = null;
            this.buttonTimeAxisOffset.Location = new System.Drawing.Point(20, 170);
            this.buttonTimeAxisOffset.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.buttonTimeAxisOffset.Name = "buttonTimeAxisOffset";
            this.buttonTimeAxisOffset.Size = new System.Drawing.Size(81, 40);
            this.buttonTimeAxisOffset.TabIndex = 15;
            this.buttonTimeAxisOffset.Text = "Offset";
            this.buttonTimeAxisOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTimeAxisOffset.TextLine2 = null;
            this.buttonTimeAxisOffset.UseVisualStyleBackColor = false;
            this.buttonTimeAxisOffset.Click += new System.EventHandler(this.buttonTimeAxisOffset_Click);
            // 
            // ScaleOffsetForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(112, 291);
            this.ControlBox = false;
            this.Controls.Add(this.labelColorChannel);
            this.Controls.Add(this.buttonQuickMenuColor);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelTimeChannel);
            this.Controls.Add(this.labelAmplitudeChannel);
            this.Controls.Add(this.buttonAmplitudeScale);
            this.Controls.Add(this.buttonAmplitudeOffset);
            this.Controls.Add(this.buttonTimeAxisScale);
            this.Controls.Add(this.buttonTimeAxisDelay);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.labelAmplitude);
            this.Controls.Add(this.buttonTimeAxisOffset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScaleOffsetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ScaleOffsetForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
