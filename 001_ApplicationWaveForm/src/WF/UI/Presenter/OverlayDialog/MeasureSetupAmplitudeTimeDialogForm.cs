/*
 * Provides the setup dialog for rise/fall time, its correction, the eye boundary offset and width,
 * and the noise measure area. Button clicks and text box clicks or key presses open select or edit
 * windows through UICommon, and chosen selections go to the presenter. UpdateView then reads the
 * presenter's model and rewrites every control, so the controls mirror the model rather than hold
 * settings of their own.
 */
using System;

using System.Drawing;
using System.Windows.Forms;


namespace ApplicationWaveForm
{
    internal partial class MeasureSetupAmplitudeTimeDialogForm : SettingDialogBase
    {
        public MeasureSetupAmplitudeTimeDialogForm(IWin32Window Parent, ScopePresenter presenter)
            : base((WaveFormResult)Parent, presenter)
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Draws a separator after the Time and EYE Boundary headings: a dark gray line through the
        /// heading's vertical middle, then a white one 2 px lower. For labelTime (left 9, width 43,
        /// top 9, height 18), both lines run from x=77 to x=349, at y=18 and y=20.
        /// </summary>
        private void panelAmplitudeTime_Paint(object sender, PaintEventArgs e)
        {
            if (panelAmplitudeTime.Visible == true)
            {
                using (Pen p0 = new Pen(Brushes.DarkGray, 2.0f))
                {
                    e.Graphics.DrawLine(p0, labelTime.Right + 25, labelTime.Top + labelTime.Height / 2,
                        this.ClientRectangle.Width - 25, labelTime.Top + labelTime.Height / 2);
                    e.Graphics.DrawLine(p0, labelEYEBoundary.Right + 25, labelEYEBoundary.Top + labelEYEBoundary.Height / 2,
                        this.ClientRectangle.Width - 25, labelEYEBoundary.Top + labelEYEBoundary.Height / 2);
                }
                using (Pen p1 = new Pen(Brushes.White, 2.0f))
                {
                    e.Graphics.DrawLine(p1, labelTime.Right + 25, labelTime.Top + labelTime.Height / 2 + 2,
                        this.ClientRectangle.Width - 25, labelTime.Top + labelTime.Height / 2 + 2);
                    e.Graphics.DrawLine(p1, labelEYEBoundary.Right + 25, labelEYEBoundary.Top + labelEYEBoundary.Height / 2 + 2,
                        this.ClientRectangle.Width - 25, labelEYEBoundary.Top + labelEYEBoundary.Height / 2 + 2);
                }
            }
        }

        private void buttonRiseFallTime_Click(object sender, EventArgs e)
        {
            // Only a confirmed selection reaches the presenter; the returned value is cast through
            // int to the enum, and a cancelled window leaves the setting as it was.
            var resultRiseFallTime = UICommon.ShowSelectWindow(this, this.Presenter, ScopeParameterID.RiseFallTime);
            if (resultRiseFallTime.Selected == true)
                Presenter.UpdateRiseFallTime((Scope.RiseFallTime)(int)resultRiseFallTime.Value);
        }

        /// <summary>
        /// The designer sets AutoCheck to false, so the toggle never flips itself; it sends the
        /// inverse of its current state, and Checked changes only when UpdateView reads the model
        /// back.
        /// </summary>
        private void buttonRiseFallTimeCorrectionEnable_Click(object sender, EventArgs e)
        {
            // While the model reports the UI as disabled, clicks are ignored.
            if (Presenter.Model.Data.UIDisabled == false)
            {
                Presenter.UpdateRiseFallTimeCorrectionEnabled(!buttonRiseFallTimeCorrectionEnable.Checked);
            }
        }

        private void textBoxRiseFallCorrectionFactor_MouseClick(object sender, MouseEventArgs e)
        {
            RiseFallCorrectionFactorEdit();
        }

        /// <summary>
        /// Any key opens the edit window instead of typing, and marking the event handled discards
        /// the character so the box never holds hand-typed text.
        /// </summary>
        private void textBoxRiseFallCorrectionFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            RiseFallCorrectionFactorEdit();
            e.Handled = true;
        }

        private void RiseFallCorrectionFactorEdit()
        {
            UICommon.ShowEditWindow(this, this.textBoxRiseFallCorrectionFactor, 
                this.Presenter, ScopeParameterID.RiseFallTimeCorrectionFactor);
        }

        private void textBoxEyeBoundaryOffsetFromCrossing_MouseClick(object sender, MouseEventArgs e)
        {
            EyeBoundaryOffsetFromCrossingEdit();
        }

        private void textBoxEyeBoundaryOffsetFromCrossing_KeyPress(object sender, KeyPressEventArgs e)
        {
            EyeBoundaryOffsetFromCrossingEdit();
            e.Handled = true;
        }

        private void EyeBoundaryOffsetFromCrossingEdit()
        {
            UICommon.ShowEditWindow(this, this.textBoxEyeBoundaryOffsetFromCrossing, 
                this.Presenter, ScopeParameterID.EyeBoundaryOffsetFromCrossing);
        }
        
        private void textBoxEyeBoundaryWidth_MouseClick(object sender, MouseEventArgs e)
        {
            EyeBoundaryWidthEdit();
        }

        private void textBoxEyeBoundaryWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            EyeBoundaryWidthEdit();
            e.Handled = true;
        }

        private void EyeBoundaryWidthEdit()
        {
            UICommon.ShowEditWindow(this, this.textBoxEyeBoundaryWidth,
                this.Presenter, ScopeParameterID.EyeBoundaryWidth);
        }

        private void buttonNoiseMeasureArea_Click(object sender, EventArgs e)
        {
            var resultNoiseMeasureArea = UICommon.ShowSelectWindow(this, this.Presenter, ScopeParameterID.NoiseMeasureArea);
            if (resultNoiseMeasureArea.Selected == true)
                Presenter.UpdateNoiseMeasureArea((Scope.NoiseMeasureArea)(int)resultNoiseMeasureArea.Value);
        }

        /// <summary>
        /// Can be called from a non-UI thread; it re-runs itself on the control's thread and
        /// returns, so every control write below happens on the owning thread.
        /// </summary>
        public override void UpdateView()
        {
            if (this.InvokeRequired == true) { this.Invoke(new Action(UpdateView)); return; }

            buttonRiseFallTime.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.RiseFallTime).ToString();

            this.buttonRiseFallTimeCorrectionEnable.Checked = Presenter.Model.Data.RiseFallTimeCorrectionEnabled;
            this.buttonRiseFallTimeCorrectionEnable.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled).ToString();

            // Depends on Checked having been set from the model just above, so the factor box is
            // editable only while correction is on.
            this.textBoxRiseFallCorrectionFactor.Enabled = buttonRiseFallTimeCorrectionEnable.Checked;
            // The factor uses one decimal while the eye boundary values use two, so 0.5 shows as
            // "0.5" here but 0.2 shows as "0.20" below.
            this.textBoxRiseFallCorrectionFactor.Text = Presenter.Model.Data.RiseFallTimeCorrectionFactor.ToString("0.0");

            this.textBoxEyeBoundaryOffsetFromCrossing.Text = Presenter.Model.Data.EyeBoundaryOffsetFromCrossing.ToString("0.00");
            this.textBoxEyeBoundaryWidth.Text = Presenter.Model.Data.EyeBoundaryWidth.ToString("0.00");

            this.buttonNoiseMeasureArea.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.NoiseMeasureArea).ToString();
        }
    }
}
