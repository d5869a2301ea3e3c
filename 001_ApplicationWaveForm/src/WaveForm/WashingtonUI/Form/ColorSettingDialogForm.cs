/*
 * Shows the waveform colours of channels A to D as a grid with a gray-scale button and a
 * TDECQ-equalized button for each channel, and lets the user open a colour editor for either one.
 * The constructor hides the panels of channels that do not exist and shows the equalized row
 * according to an option flag. It also keys every button by its (channel, equalizer) pair in
 * ColorButtons. UpdateView paints each button from the model's BERTWaveColors and enables a
 * channel's panel only while that channel is enabled and advanced jitter is not running. Clicks
 * pass the chosen pair to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    internal partial class ColorSettingDialogForm : SettingDialogBase
    {
        /// <summary>
        /// The parent must be a WaveFormResult, or the cast in the base call throws
        /// InvalidCastException.
        /// </summary>
        public ColorSettingDialogForm(
            IWin32Window Parent,
            ScopePresenter presenter)
            : base((WaveFormResult)Parent, presenter)
        {
            InitializeComponent();
            panelChA.Visible = this.Presenter.Model.Data[Scope.Channel.A].Exist;
            panelChB.Visible = this.Presenter.Model.Data[Scope.Channel.B].Exist;
            panelChC.Visible = this.Presenter.Model.Data[Scope.Channel.C].Exist;
            panelChD.Visible = this.Presenter.Model.Data[Scope.Channel.D].Exist;
            // Entries exist only for A to D with Off and On. Scope.ChannelArray and the
            // ReferenceEqualizer enum must hold no other values, or the lookups below throw
            // KeyNotFoundException.
            this.ColorButtons = new Dictionary<Tuple<Scope.Channel, Scope.ReferenceEqualizer>, BertWaveButton>()
            {
                {Tuple.Create(Scope.Channel.A, Scope.ReferenceEqualizer.Off), buttonGrayColorChA},
                {Tuple.Create(Scope.Channel.B, Scope.ReferenceEqualizer.Off), buttonGrayColorChB},
                {Tuple.Create(Scope.Channel.C, Scope.ReferenceEqualizer.Off), buttonGrayColorChC},
                {Tuple.Create(Scope.Channel.D, Scope.ReferenceEqualizer.Off), buttonGrayColorChD},
                {Tuple.Create(Scope.Channel.A, Scope.ReferenceEqualizer.On), buttonEqualizedColorChA},
                {Tuple.Create(Scope.Channel.B, Scope.ReferenceEqualizer.On), buttonEqualizedColorChB},
                {Tuple.Create(Scope.Channel.C, Scope.ReferenceEqualizer.On), buttonEqualizedColorChC},
                {Tuple.Create(Scope.Channel.D, Scope.ReferenceEqualizer.On), buttonEqualizedColorChD},
            };
            bool AnyRUMEqualizerVisible = false;
            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                // This reads the same global option for every channel, so the equalized buttons of
                // all channels are shown or hidden together.
                bool visible = ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
                this.ColorButtons[Tuple.Create(ch, Scope.ReferenceEqualizer.On)].Visible = visible;
                if (visible)
                {
                    AnyRUMEqualizerVisible = true;
                }
                foreach (Scope.ReferenceEqualizer referenceEqualizer in Enum.GetValues(typeof(Scope.ReferenceEqualizer)))
                {
                    this.ColorButtons[Tuple.Create(ch, referenceEqualizer)].BackColor = Color.Transparent;
                    this.ColorButtons[Tuple.Create(ch, referenceEqualizer)].DisabledButtonUpImage = ScopeDrawing.DrawDisableButtonImage(this.ColorButtons[Tuple.Create(ch, referenceEqualizer)].Size);
                }
            }
            // The "TDECQ Equalized" row label is shown only when the equalized buttons are shown.
            this.labelTDECQEqualized.Visible = AnyRUMEqualizerVisible;
            this.UpdateView();
        }

        private Dictionary<Tuple<Scope.Channel, Scope.ReferenceEqualizer>, BertWaveButton> ColorButtons { get; set; }

        /// <summary>
        /// This can be called from a non-UI thread. Invoke re-runs it on the UI thread and blocks
        /// until it finishes.
        /// </summary>
        public override void UpdateView()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateView));
            }
            else
            {
                base.UpdateView();
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    foreach (Scope.ReferenceEqualizer referenceEqualizer in Enum.GetValues(typeof(Scope.ReferenceEqualizer)))
                    {
                        // A disabled channel's buttons are not redrawn, so they keep whatever
                        // image they had before.
                        if (this.Presenter.Model.Data[ch].Enabled)
                        {
                            // The image is drawn to the button's current size from the base colour
                            // of that channel and equalizer setting.
                            this.ColorButtons[Tuple.Create(ch, referenceEqualizer)].BackgroundImage = ScopeDrawing.DrawChannelButtonImage(
                                this.ColorButtons[Tuple.Create(ch, referenceEqualizer)].Size,
                                this.Presenter.Model.Data[ch].BERTWaveColors[referenceEqualizer].GetBaseColor());
                        }
                    }
                }
                // A panel is disabled, together with its buttons, whenever its channel is off or
                // advanced jitter is running.
                this.panelChA.Enabled = this.Presenter.Model.Data[Scope.Channel.A].Enabled && this.Presenter.Model.Data.AdvancedJitterRunning == false;
                this.panelChB.Enabled = this.Presenter.Model.Data[Scope.Channel.B].Enabled && this.Presenter.Model.Data.AdvancedJitterRunning == false;
                this.panelChC.Enabled = this.Presenter.Model.Data[Scope.Channel.C].Enabled && this.Presenter.Model.Data.AdvancedJitterRunning == false;
                this.panelChD.Enabled = this.Presenter.Model.Data[Scope.Channel.D].Enabled && this.Presenter.Model.Data.AdvancedJitterRunning == false;
            }
        }

        /// <summary>
        /// Draws a two-line rule after the title: dark gray at the label's vertical middle and
        /// white 2 pixels below it. It starts 25 pixels right of the label and ends 25 pixels short
        /// of the form's client width. For example, with the designer's label at (21,11) sized
        /// 121×18, the rule starts at x=167, the gray line is at y=20, the white line is at y=22,
        /// and with a 374-pixel client width it ends at x=349.
        /// </summary>
        private void panelWaveformColor_Paint(object sender, PaintEventArgs pe)
        {
            using (Pen pen = new Pen(Brushes.DarkGray, 2))
            {
                pe.Graphics.DrawLine(
                    pen,
                    this.labelWaveformColor.Right + 25,
                    this.labelWaveformColor.Top + this.labelWaveformColor.Height / 2,
                    this.ClientRectangle.Width - 25,
                    this.labelWaveformColor.Top + this.labelWaveformColor.Height / 2);
            }
            using (Pen pen = new Pen(Brushes.White, 2))
            {
                pe.Graphics.DrawLine(
                    pen,
                    this.labelWaveformColor.Right + 25,
                    this.labelWaveformColor.Top + this.labelWaveformColor.Height / 2 + 2,
                    this.ClientRectangle.Width - 25,
                    this.labelWaveformColor.Top + this.labelWaveformColor.Height / 2 + 2);
            }
        }

        /// <summary>
        /// Each click handler only tells the presenter which channel and equalizer setting to edit.
        /// This form does not change any colour itself.
        /// </summary>
        private void buttonGrayColorChA_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.A, Scope.ReferenceEqualizer.Off);
        }

        private void buttonGrayColorChB_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.B, Scope.ReferenceEqualizer.Off);
        }

        private void buttonGrayColorChC_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.C, Scope.ReferenceEqualizer.Off);
        }

        private void buttonGrayColorChD_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.D, Scope.ReferenceEqualizer.Off);
        }

        private void buttonEqualizedColorChA_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.A, Scope.ReferenceEqualizer.On);
        }

        private void buttonEqualizedColorChB_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.B, Scope.ReferenceEqualizer.On);
        }

        private void buttonEqualizedColorChC_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.C, Scope.ReferenceEqualizer.On);
        }

        private void buttonEqualizedColorChD_Click(object sender, EventArgs e)
        {
            this.Presenter.ShowColorEditor(Scope.Channel.D, Scope.ReferenceEqualizer.On);
        }
    }
}
