/*
 * Builds and runs the PAM4 measurement setup dialog. The constructor shows or hides sections based
 * on the model's linearity-correction mode and signal type. UpdateView copies the presenter's
 * model values into the controls. The event handlers turn clicks and key presses into select or
 * edit windows and presenter update calls. The select-button handlers pass choices to the
 * presenter without changing the buttons, whose text is refreshed by UpdateView. Three paint
 * handlers draw divider and bracket lines placed from label bounds.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;

    class MeasureSetupPAM4DialogForm : SettingDialogBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MeasureSetupPAM4DialogForm(IWin32Window Parent, ScopePresenter presenter)
            : base((WaveFormResult)Parent, presenter)
        {
            // InitializeComponent must run first, because every control read or moved below is
            // created there.
            InitializeComponent();

            // The correction panel stays hidden unless the model is in linearity-correction mode;
            // the non-PAM4 branch below moves it but never shows it again.
            if (!presenter.Model.Data.LinearityCorrectionMode)
            {
                panelLinearityCorrection.Hide();
            }

            // show_TDECQ_PAM4
            if (!Presenter.Model.Data.IsSettingSignalTypePAM4())
            {
                // Space freed by hiding the TDECQ header, panel and message, plus 5 pixels. With
                // the designer sizes this is 18 + 320 + 32 + 5 = 375 pixels taken off the form
                // height.
                var hideHeight = labelTDECQ.Height + panelTDECQ.Height + labelMessage.Height + 5;

                // Height is the outer form height, so the client area shrinks by the same amount.
                Height -= hideHeight;

                labelTDECQ.Visible = false;
                panelTDECQ.Visible = false;
                labelMessage.Visible = false;

                //リニアリティ補正の位置をMeasureTD、MeasureTD_PAM4に合わせる
                if (presenter.Model.Data.LinearityCorrectionMode)
                {
                    // Moves the correction panel up to where the hidden TDECQ header sat (designer
                    // Top 273), then adds back its own 152-pixel height so the form still fits it.
                    panelLinearityCorrection.Location = new Point(panelLinearityCorrection.Location.X, labelTDECQ.Top);
                    Height += panelLinearityCorrection.Height;
                    // Raises the panel to the top of its siblings' z-order, so it draws over any
                    // sibling it overlaps at the new position.
                    panelLinearityCorrection.BringToFront();
                }
            }

            // LEDList holds the three indicator pictures whose visibility follows the AllSelect
            // flag in UpdateView. pictSaveReset is not in the list, so it is colored but never
            // hidden by that flag.
            LEDList = new List<PictureBox>()
            {
                pictLinearityCorrection,
                pictCorrectionFactor,
                pictNoiseCoefficient,
            };
        }

        private List<PictureBox> LEDList{
            get; set;
        }

        /// <summary>
        /// Draws a pair of 2-pixel lines to the right of each section header: gray 3 pixels above
        /// the label's vertical middle and white 1 pixel above it. Each pair runs from 25 pixels
        /// past the label's right edge to 25 pixels before the form's client width. For
        /// labelConfigurationHead at (3,1), size 105x18, the middle is y = 10, so the lines run
        /// from x = 133 to 349 (client width 374) at y = 7 and y = 9.
        /// </summary>
        private void panelPAM4Configuration_Paint(object sender, PaintEventArgs e)
        {
            using (Pen penGray = new Pen(Brushes.DarkGray, 2), penWhite = new Pen(Brushes.White, 2))
            {
                Action<Label, int> DrawDashLine = (label, endwidth) =>
                {
                    var y = label.Top + (label.Height / 2);
                    e.Graphics.DrawLine(penGray, label.Right + 25, y - 3, endwidth - 25, y - 3);
                    e.Graphics.DrawLine(penWhite, label.Right + 25, y - 1, endwidth - 25, y - 1);
                };

                DrawDashLine(labelConfigurationHead, this.ClientRectangle.Width);
                DrawDashLine(labelEyeHeightsWidthsHead, this.ClientRectangle.Width);
                DrawDashLine(labelTDECQ, this.ClientRectangle.Width);
            }
        }

        /// <summary>
        /// リソース使用の確定を行う
        /// </summary>
        /// <param name="disposing">直接ないしは間接に Dispose を呼び出す場合は True 、アンマネージ リソースを解放するファイナライザから呼び出す場合は False</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when Dispose is called directly and the container
            // exists; base.Dispose then releases the form's own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 表示している画面の更新
        /// </summary>
        public override void UpdateView()
        {
            // When called off the UI thread, UpdateView re-runs itself synchronously on the UI
            // thread through Invoke and returns, so the code below always touches controls on
            // their owning thread.
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateView));
                return;
            }

            Presenter.UpdateActiveChannelButtonColor(buttonLinearityCorrectionActiveChannel);

            // ExistenceofEye対応
            if (Presenter.Model.Data.AllSelect)
            {
                // With AllSelect set, the indicator pictures are hidden; otherwise they are shown.
                // They are recolored below in either case.
                LEDList.ForEach(led => led.Hide());
            }
            else
            {
                LEDList.ForEach(led => led.Show());
            }

            LEDList.ForEach(led => Presenter.UpdateActiveChannelPictColor(led));
            Presenter.UpdateActiveChannelPictColor(pictSaveReset);
            Presenter.UpdateActiveChannelPictColor(pictLinearityCorrection);
            Presenter.UpdateActiveChannelPictColor(pictCorrectionFactor);

            // Each select button shows the string form of its model parameter, so the caption
            // always reflects the model, not the last choice made in this dialog.
            buttonSampleTiming.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.PAM4SampleTiming).ToString();
            buttonEyeCenterType.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.EyeCenterType).ToString();
            buttonLinearityDefinition.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.LinearityDefinition).ToString();
            buttonEyeOpeningDefinition.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.EyeOpeningDefinition).ToString();

            // Whether the active channel measures the PAM4 equalizer decides two things below:
            // panelTDECQ is enabled only when it does, and labelMessage is visible only when it
            // does not.
            bool measure_equ = Presenter.Model.Data.IsMeasurePAM4Equalizer(Presenter.Model.Data.Active.Channel);


            panelTDECQ.Enabled = measure_equ;

            buttonTargetSER.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSER).ToString();

            textBoxTargetSER.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSERMantissa).ToString();

            buttonTargetSERExponent.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSERExponent).ToString();

            buttonOptimizeThreshold.Checked = Presenter.Model.Data.OptimizeThresholdEnabled;
            buttonOptimizeThreshold.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.OptimizeThresholdEnable).ToString();

            buttonOptimizeTDECQHistogram.Checked = Presenter.Model.Data.OptimizeTDECQHistogramEnabled;
            buttonOptimizeTDECQHistogram.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.OptimizeTDECQHistogram).ToString();

            labelMessage.Visible = !measure_equ;


            // The save date and coefficient come from the active channel's noise-correction data.
            // An empty or null date blanks the label. Otherwise the coefficient is formatted with
            // two decimals, so 1.5 shows as "value=1.50" above the date.
            string saveDate = Presenter.Model.Data.Active.NoiseCoefficientCorrectionData.SaveDate;
            if (string.IsNullOrEmpty(saveDate))
            {
                labelLastSaveTime.Text = "";
            }
            else
            {
                string noiseCoefficient = Presenter.Model.Data.Active.NoiseCoefficientCorrectionData.NoiseCoefficient.ToString("0.00");
                labelLastSaveTime.Text = string.Format("Last Save Time (value={0}) :\n {1}", noiseCoefficient, saveDate);
            }


            // The toggle caption comes from the parameter object, but its Checked state and the
            // factor box's Enabled state come from the per-channel data indexed by
            // InnerActiveChannel. The factor can therefore be edited only while that channel's
            // correction is on.
            buttonActiveChannelLinearityCorrection.Text = Presenter.Model.Data.GetActiveChannelParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrectionEnabled).ToString();
            buttonActiveChannelLinearityCorrection.Checked = Presenter.Model.Data[Presenter.Model.Data.InnerActiveChannel].UNUSE_LinearityOffsetCorrectionEnabled;
            textBoxActiveChannelLinearityCorrectionFactor.Text = Presenter.Model.Data.GetActiveChannelParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrection).ToString();
            textBoxActiveChannelLinearityCorrectionFactor.Enabled = Presenter.Model.Data[Presenter.Model.Data.InnerActiveChannel].UNUSE_LinearityOffsetCorrectionEnabled;
            textBoxPeakPowerRatio.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.PeakPowerHitRatio).ToString();

            // The noise coefficient is read per active channel, while the adjustment limit below
            // is a single global parameter.
            textBoxNoiseCoefficient.Text = Presenter.Model.Data.GetActiveChannelParameter(ScopeParameterID.NoiseCoefficient).ToString();
            textBoxAdjustmentLimit.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.AdjustmentLimit).ToString();
            // This depends on buttonOptimizeThreshold.Checked having been set from the model
            // earlier in this method; the limit box is editable only while threshold optimization
            // is on.
            textBoxAdjustmentLimit.Enabled = buttonOptimizeThreshold.Checked;
        }

        /// <summary>
        /// Opens the selection window for the parameter. When nothing is selected, nothing changes.
        /// Otherwise the chosen value is cast through int to the enum the presenter expects. The
        /// same pattern is used for the eye-center, eye-opening, target-SER and
        /// linearity-definition buttons.
        /// </summary>
        private void buttonSampleTiming_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.PAM4SampleTiming);
            if (result.Selected)
            {
                Scope.SampleTimingType sampleTimingType = (Scope.SampleTimingType)(int)result.Value;

                Presenter.UpdatePAM4SampleTiming(sampleTimingType);
            }
        }

        private void buttonEyeCenterType_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.EyeCenterType);
            if (result.Selected)
            {
                Scope.EyeCenterType type = (Scope.EyeCenterType)(int)result.Value;
                Presenter.UpdateEyeCenterType(type);
            }
        }

        private void buttonEyeOpeningDefinition_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.EyeOpeningDefinition);
            if (result.Selected)
            {
                Scope.EyeOpeningDefinitionType type = (Scope.EyeOpeningDefinitionType)(int)result.Value;
                Presenter.UpdateEyeOpeningDefinition(type);
            }
        }

        private void buttonTargetSER_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.TargetSER);
            if (result.Selected)
            {
                Scope.TargetSERType type = (Scope.TargetSERType)(int)result.Value;
                Presenter.UpdateTargetSER(type);
            }
        }

        /// <summary>
        /// A mouse click and a key press on this box both open the same edit window for the
        /// mantissa parameter.
        /// </summary>
        private void textBoxTargetSER_MouseClick(object sender, MouseEventArgs e)
        {
            UICommon.ShowEditWindow(this, textBoxTargetSER, Presenter, ScopeParameterID.TargetSERMantissa);
        }

        private void textBoxTargetSER_KeyPress(object sender, KeyPressEventArgs e)
        {
            UICommon.ShowEditWindow(this, textBoxTargetSER, Presenter, ScopeParameterID.TargetSERMantissa);
            // Marking the key handled keeps the typed character out of the box, so the value can
            // change only through the edit window.
            e.Handled = true;
        }

        private void buttonTargetSERExponent_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.TargetSERExponent);
            if (result.Selected)
            {
                var selectItem = (int)result.Value;
                // Unlike the other select buttons, the selected index is not cast to an enum. The
                // parameter maps it to the exponent value through GetValueFromIndex, and that
                // value is passed to the presenter.
                int exponent = Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSERExponent).GetValueFromIndex(selectItem);

                Presenter.UpdateTargetSERExponent(exponent);
            }
        }

        private void buttonOptimizeThreshold_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The new state is the inverse of the model's flag, not of the button's Checked
                // property, so the model alone decides the toggle. Nothing happens while
                // UIDisabled is set.
                bool enable = !Presenter.Model.Data.OptimizeThresholdEnabled;
                Presenter.UpdateOptimizeThreshold(enable);
            }
        }

        private void buttonOptimizeTDECQHistogram_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                bool enable = !Presenter.Model.Data.OptimizeTDECQHistogramEnabled;
                Presenter.UpdateOptimizeTDECQHistogram(enable);
            }
        }

        private void buttonLinearityDefinition_Click(object sender, EventArgs e)
        {
            var result = UICommon.ShowSelectWindow(this, Presenter, ScopeParameterID.LinearityDefinition);
            if (result.Selected)
            {
                Scope.LinearityDefinitinoType linearityDefinition = (Scope.LinearityDefinitinoType)(int)result.Value;
                Presenter.UpdateLinearityDefinition(linearityDefinition);
            }
        }

        /// <summary>
        /// Wired to buttonLinearityCorrectionActiveChannel; the presenter picks the next active
        /// channel, and UpdateView recolors this button.
        /// </summary>
        private void buttonActiveChannel_Click(object sender, EventArgs e)
        {
            Presenter.UpdateActiveChannel();
        }

        private void textBoxActiveChannelLinearityCorrectionFactor_MouseClick(object sender, MouseEventArgs e)
        {
            // GetChannelID combines the base parameter ID with InnerActiveChannel, so the edit
            // window targets the active channel's correction factor.
            UICommon.ShowEditWindow(this, textBoxActiveChannelLinearityCorrectionFactor, Presenter, ScopeParameterIDExtension.GetChannelID(ScopeParameterID.UNUSE_LinearityOffsetCorrection, Presenter.Model.Data.InnerActiveChannel));
        }

        private void textBoxActiveChannelLinearityCorrectionFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key-press path opens the edit window only while UIDisabled is false.
            if (!Presenter.Model.Data.UIDisabled)
            {
                UICommon.ShowEditWindow(this, textBoxActiveChannelLinearityCorrectionFactor, Presenter, ScopeParameterIDExtension.GetChannelID(ScopeParameterID.UNUSE_LinearityOffsetCorrection, Presenter.Model.Data.InnerActiveChannel));
            }
        }

        private void buttonActiveChannelLinearityCorrection_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The designer sets AutoCheck to false on this toggle, so a click does not flip
                // it. The new state is the negation of the active channel's flag, sent with
                // ChannelTypeGUI, and Checked is set again only in UpdateView.
                Presenter.UpdateLinearityCorrectionEnabled(Presenter.Model.Data.ChannelTypeGUI, !Presenter.Model.Data.Active.UNUSE_LinearityOffsetCorrectionEnabled);
            }
        }

        private void panelLinearityCorrection_Paint(object sender, PaintEventArgs e)
        {
            using (Pen penGray = new Pen(Brushes.DarkGray, 2), penWhite = new Pen(Brushes.White, 2))
            {
                // Same divider style as panelPAM4Configuration_Paint, for the correction header.
                // The end point uses the form's client width, not the panel's.
                var y = labelLinearityCorrections.Top + (labelLinearityCorrections.Height / 2);
                e.Graphics.DrawLine(penGray, labelLinearityCorrections.Right + 25, y - 3, this.ClientRectangle.Width - 25, y - 3);
                e.Graphics.DrawLine(penWhite, labelLinearityCorrections.Right + 25, y - 1, this.ClientRectangle.Width - 25, y - 1);
            }
        }

        private void textBoxPeakPowerRatio_Click(object sender, EventArgs e)
        {
            // Bound to Click rather than MouseClick, and has no key-press handler.
            UICommon.ShowEditWindow(this, textBoxPeakPowerRatio, Presenter, ScopeParameterID.PeakPowerHitRatio);
        }

        private void textBoxNoiseCoefficient_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Like the correction factor, the noise coefficient is edited through a
                // channel-specific ID for the active channel, and only while UIDisabled is false.
                UICommon.ShowEditWindow(this, textBoxNoiseCoefficient, Presenter, ScopeParameterIDExtension.GetChannelID(ScopeParameterID.NoiseCoefficient, Presenter.Model.Data.InnerActiveChannel));
                e.Handled = true;
            }
        }

        private void textBoxNoiseCoefficient_MouseClick(object sender, MouseEventArgs e)
        {
            UICommon.ShowEditWindow(this, textBoxNoiseCoefficient, Presenter, ScopeParameterIDExtension.GetChannelID(ScopeParameterID.NoiseCoefficient, Presenter.Model.Data.InnerActiveChannel));
        }

        private void textBoxAdjustmentLimit_MouseClick(object sender, MouseEventArgs e)
        {
            UICommon.ShowEditWindow(this, textBoxAdjustmentLimit, Presenter, ScopeParameterID.AdjustmentLimit);
        }

        private void textBoxAdjustmentLimit_KeyPress(object sender, KeyPressEventArgs e)
        {
            UICommon.ShowEditWindow(this, textBoxAdjustmentLimit, Presenter, ScopeParameterID.AdjustmentLimit);
            e.Handled = true;
        }

        /// <summary>
        /// Draws two L-shaped brackets with a 3-pixel gray pen: a short horizontal stroke from 17
        /// to 3 pixels left of the control at its vertical middle, and a vertical stroke 16 pixels
        /// left of it rising to 12 pixels above its top. For labelAdjustmentLimit at (44,141) with
        /// height 16, the middle is 149, so the stroke runs x 27 to 41 and the vertical runs at x
        /// 28 from 149 up to 129. For pictSaveReset at (47,265), 15/2 gives 7, so the middle is
        /// 272.
        /// </summary>
        private void panelTDECQ_Paint(object sender, PaintEventArgs e)
        {
            using (Pen penGray = new Pen(Brushes.DarkGray, 3))
            {
                e.Graphics.DrawLine(penGray, labelAdjustmentLimit.Left - 17, labelAdjustmentLimit.Top + (labelAdjustmentLimit.Height / 2), labelAdjustmentLimit.Left - 3, labelAdjustmentLimit.Top + (labelAdjustmentLimit.Height / 2));
                e.Graphics.DrawLine(penGray, labelAdjustmentLimit.Left - 16, labelAdjustmentLimit.Top + (labelAdjustmentLimit.Height / 2), labelAdjustmentLimit.Left - 16, labelAdjustmentLimit.Top - 12);

                e.Graphics.DrawLine(penGray, pictSaveReset.Left - 17, pictSaveReset.Top + (pictSaveReset.Height / 2), pictSaveReset.Left - 3, pictSaveReset.Top + (pictSaveReset.Height / 2));
                e.Graphics.DrawLine(penGray, pictSaveReset.Left - 16, pictSaveReset.Top + (pictSaveReset.Height / 2), pictSaveReset.Left - 16, pictSaveReset.Top - 12);
            }
        }

        private void buttonWriteToFile_Click(object sender, EventArgs e)
        {
            string text = "Writes the Noise Coefficient to File and OVERWRITES THE PREVIOUS VALUE. Are you sure you want to continue?\n";
            string caption = "Write to File";
            // MessageBoxDefaultButton.Button2 makes Cancel the default, so pressing Enter does not
            // overwrite. Any result other than OK returns without saving.
            if (MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            ScopeError result = Presenter.SaveNoiseCoefficientToFile(Presenter.Model.Active.Channel);
            // Only ScopeError.None brings up the success box; any other result returns without a
            // message from this dialog.
            if (result == ScopeError.None)
            {
                MessageBox.Show("Success!", "Result");
            }
        }

        private void buttonFactoryReset_Click(object sender, EventArgs e)
        {
            string text = "Resets the current Noise Coefficient to default setting.";
            string caption = "Reset";
            // The same confirmation pattern as saving: Cancel is the default, and only OK
            // continues to the reset of the active channel's coefficient.
            if (MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            ScopeError result = Presenter.ResetNoiseCoefficient(Presenter.Model.Active.Channel);
            if (result == ScopeError.None)
            {
                MessageBox.Show("Success!", "Result");
            }
        }
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureSetupPAM4DialogForm));
            this.panelPAM4Configuration = new ApplicationWaveForm.NoClipChildrentPanel();
            this.panelTDECQ = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelSaveReset = new System.Windows.Forms.Label();
            this.pictSaveReset = new System.Windows.Forms.PictureBox();
            this.labelLastSaveTime = new System.Windows.Forms.Label();
            this.buttonFactoryReset = new ApplicationWaveForm.BertWaveSelectButton();
            this.buttonWriteToFile = new ApplicationWaveForm.BertWaveSelectButton();
            this.pictNoiseCoefficient = new System.Windows.Forms.PictureBox();
            this.labelAdjustmentLimitUnit = new System.Windows.Forms.Label();
            this.textBoxAdjustmentLimit = new ApplicationWaveForm.BertWaveTextBox();
            this.labelAdjustmentLimit = new System.Windows.Forms.Label();
            this.textBoxNoiseCoefficient = new ApplicationWaveForm.BertWaveTextBox();
            this.labelNoiseCoefficient = new System.Windows.Forms.Label();
            this.buttonOptimizeTDECQHistogram = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.labelOptimizeTDECQHistogram = new System.Windows.Forms.Label();
            this.labelTargetSER = new System.Windows.Forms.Label();
            this.buttonOptimizeThreshold = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonTargetSER = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelOptimizeThreshold = new System.Windows.Forms.Label();
            this.textBoxTargetSER = new ApplicationWaveForm.BertWaveTextBox();
            this.buttonTargetSERExponent = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelRatioX = new System.Windows.Forms.Label();
            this.panelLinearityCorrection = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelLinearityCorrections = new System.Windows.Forms.Label();
            this.buttonLinearityCorrectionActiveChannel = new ApplicationWaveForm.BertWaveButton();
            this.labelLinearityCorrectionEnable = new System.Windows.Forms.Label();
            this.pictCorrectionFactor = new System.Windows.Forms.PictureBox();
            this.buttonActiveChannelLinearityCorrection = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.pictLinearityCorrection = new System.Windows.Forms.PictureBox();
            this.textBoxActiveChannelLinearityCorrectionFactor = new ApplicationWaveForm.BertWaveTextBox();
            this.labelLinearityCorrectionFactor = new System.Windows.Forms.Label();
            this.labelPercent = new System.Windows.Forms.Label();
            this.textBoxPeakPowerRatio = new ApplicationWaveForm.BertWaveTextBox();
            this.labelPeakPowerDefinition = new System.Windows.Forms.Label();
            this.labelLinearityDefinition = new System.Windows.Forms.Label();
            this.buttonLinearityDefinition = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelTDECQ = new System.Windows.Forms.Label();
            this.buttonSampleTiming = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelSampleTiming = new System.Windows.Forms.Label();
            this.labelConfigurationHead = new System.Windows.Forms.Label();
            this.buttonEyeCenterType = new ApplicationWaveForm.BertWaveSelectButton();
            this.labelEyeHeightsWidthsHead = new System.Windows.Forms.Label();
            this.labelEyeCenterType = new System.Windows.Forms.Label();
            this.labelEyeOpeningDefinition = new System.Windows.Forms.Label();
            this.buttonEyeOpeningDefinition = new ApplicationWaveForm.BertWaveSelectButton();
            this.panelPAM4Configuration.SuspendLayout();
            this.panelTDECQ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSaveReset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictNoiseCoefficient)).BeginInit();
            this.panelLinearityCorrection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCorrectionFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLinearityCorrection)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPAM4Configuration
            // 
            this.panelPAM4Configuration.Controls.Add(this.panelTDECQ);
            this.panelPAM4Configuration.Controls.Add(this.panelLinearityCorrection);
            this.panelPAM4Configuration.Controls.Add(this.labelPercent);
            this.panelPAM4Configuration.Controls.Add(this.textBoxPeakPowerRatio);
            this.panelPAM4Configuration.Controls.Add(this.labelPeakPowerDefinition);
            this.panelPAM4Configuration.Controls.Add(this.labelLinearityDefinition);
            this.panelPAM4Configuration.Controls.Add(this.buttonLinearityDefinition);
            this.panelPAM4Configuration.Controls.Add(this.labelMessage);
            this.panelPAM4Configuration.Controls.Add(this.labelTDECQ);
            this.panelPAM4Configuration.Controls.Add(this.buttonSampleTiming);
            this.panelPAM4Configuration.Controls.Add(this.labelSampleTiming);
            this.panelPAM4Configuration.Controls.Add(this.labelConfigurationHead);
            this.panelPAM4Configuration.Controls.Add(this.buttonEyeCenterType);
            this.panelPAM4Configuration.Controls.Add(this.labelEyeHeightsWidthsHead);
            this.panelPAM4Configuration.Controls.Add(this.labelEyeCenterType);
            this.panelPAM4Configuration.Controls.Add(this.labelEyeOpeningDefinition);
            this.panelPAM4Configuration.Controls.Add(this.buttonEyeOpeningDefinition);
            this.panelPAM4Configuration.Location = new System.Drawing.Point(1, 4);
            this.panelPAM4Configuration.Name = "panelPAM4Configuration";
            this.panelPAM4Configuration.Size = new System.Drawing.Size(371, 660);
            this.panelPAM4Configuration.TabIndex = 66;
            this.panelPAM4Configuration.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPAM4Configuration_Paint);
            // 
            // panelTDECQ
            // 
            this.panelTDECQ.Controls.Add(this.labelSaveReset);
            this.panelTDECQ.Controls.Add(this.pictSaveReset);
            this.panelTDECQ.Controls.Add(this.labelLastSaveTime);
            this.panelTDECQ.Controls.Add(this.buttonFactoryReset);
            this.panelTDECQ.Controls.Add(this.buttonWriteToFile);
            this.panelTDECQ.Controls.Add(this.pictNoiseCoefficient);
            this.panelTDECQ.Controls.Add(this.labelAdjustmentLimitUnit);
            this.panelTDECQ.Controls.Add(this.textBoxAdjustmentLimit);
            this.panelTDECQ.Controls.Add(this.labelAdjustmentLimit);
            this.panelTDECQ.Controls.Add(this.textBoxNoiseCoefficient);
            this.panelTDECQ.Controls.Add(this.labelNoiseCoefficient);
            this.panelTDECQ.Controls.Add(this.buttonOptimizeTDECQHistogram);
            this.panelTDECQ.Controls.Add(this.labelOptimizeTDECQHistogram);
            this.panelTDECQ.Controls.Add(this.labelTargetSER);
            this.panelTDECQ.Controls.Add(this.buttonOptimizeThreshold);
            this.panelTDECQ.Controls.Add(this.buttonTargetSER);
            this.panelTDECQ.Controls.Add(this.labelOptimizeThreshold);
            this.panelTDECQ.Controls.Add(this.textBoxTargetSER);
            this.panelTDECQ.Controls.Add(this.buttonTargetSERExponent);
            this.panelTDECQ.Controls.Add(this.labelRatioX);
            this.panelTDECQ.Location = new System.Drawing.Point(3, 330);
            this.panelTDECQ.Name = "panelTDECQ";
            this.panelTDECQ.Size = new System.Drawing.Size(367, 320);
            this.panelTDECQ.TabIndex = 21;
            this.panelTDECQ.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTDECQ_Paint);
            // 
            // labelSaveReset
            // 
            this.labelSaveReset.AutoSize = true;
            this.labelSaveReset.BackColor = System.Drawing.Color.Transparent;
            this.labelSaveReset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelSaveReset.Location = new System.Drawing.Point(69, 264);
            this.labelSaveReset.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelSaveReset.Name = "labelSaveReset";
            this.labelSaveReset.Size = new System.Drawing.Size(87, 16);
            this.labelSaveReset.TabIndex = 197;
            this.labelSaveReset.Text = "Save / Reset";
            // 
            // pictSaveReset
            // 
            this.pictSaveReset.Location = new System.Drawing.Point(47, 265);
            this.pictSaveReset.Name = "pictSaveReset";
            this.pictSaveReset.Size = new System.Drawing.Size(15, 15);
            this.pictSaveReset.TabIndex = 196;
            this.pictSaveReset.TabStop = false;
            // 
            // labelLastSaveTime
            // 
            this.labelLastSaveTime.AutoSize = true;
            this.labelLastSaveTime.BackColor = System.Drawing.Color.Transparent;
            this.labelLastSaveTime.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLastSaveTime.ForeColor = System.Drawing.Color.Black;
            this.labelLastSaveTime.Location = new System.Drawing.Point(181, 289);
            this.labelLastSaveTime.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLastSaveTime.Name = "labelLastSaveTime";
            this.labelLastSaveTime.Size = new System.Drawing.Size(103, 24);
            this.labelLastSaveTime.TabIndex = 195;
            this.labelLastSaveTime.Text = "Last Save Time :\r\n04/11/2022 13:00:00";
            // 
            // buttonFactoryReset
            // 
            this.buttonFactoryReset.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFactoryReset.DisabledButtonUpImage")));
            this.buttonFactoryReset.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFactoryReset.EnabledButtonDownImage")));
            this.buttonFactoryReset.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonFactoryReset.EnabledButtonUpImage")));
            this.buttonFactoryReset.FlatAppearance.BorderSize = 0;
            this.buttonFactoryReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFactoryReset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonFactoryReset.ForeColor = System.Drawing.Color.Black;
            this.buttonFactoryReset.Location = new System.Drawing.Point(259, 254);
            this.buttonFactoryReset.Name = "buttonFactoryReset";
            this.buttonFactoryReset.Size = new System.Drawing.Size(70, 35);
            this.buttonFactoryReset.TabIndex = 194;
            this.buttonFactoryReset.Tag = "0";
            this.buttonFactoryReset.Text = "Reset";
            this.buttonFactoryReset.UseVisualStyleBackColor = true;
            this.buttonFactoryReset.Click += new System.EventHandler(this.buttonFactoryReset_Click);
            // 
            // buttonWriteToFile
            // 
            this.buttonWriteToFile.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonWriteToFile.DisabledButtonUpImage")));
            this.buttonWriteToFile.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonWriteToFile.EnabledButtonDownImage")));
            this.buttonWriteToFile.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonWriteToFile.EnabledButtonUpImage")));
            this.buttonWriteToFile.FlatAppearance.BorderSize = 0;
            this.buttonWriteToFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonWriteToFile.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonWriteToFile.ForeColor = System.Drawing.Color.Black;
            this.buttonWriteToFile.Location = new System.Drawing.Point(181, 254);
            this.buttonWriteToFile.Name = "buttonWriteToFile";
            this.buttonWriteToFile.Size = new System.Drawing.Size(70, 35);
            this.buttonWriteToFile.TabIndex = 193;
            this.buttonWriteToFile.Tag = "0";
            this.buttonWriteToFile.Text = "Save";
            this.buttonWriteToFile.UseVisualStyleBackColor = true;
            this.buttonWriteToFile.Click += new System.EventHandler(this.buttonWriteToFile_Click);
            // 
            // pictNoiseCoefficient
            // 
            this.pictNoiseCoefficient.Location = new System.Drawing.Point(3, 223);
            this.pictNoiseCoefficient.Name = "pictNoiseCoefficient";
            this.pictNoiseCoefficient.Size = new System.Drawing.Size(15, 15);
            this.pictNoiseCoefficient.TabIndex = 192;
            this.pictNoiseCoefficient.TabStop = false;
            // 
            // labelAdjustmentLimitUnit
            // 
            this.labelAdjustmentLimitUnit.AutoSize = true;
            this.labelAdjustmentLimitUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAdjustmentLimitUnit.Location = new System.Drawing.Point(329, 141);
            this.labelAdjustmentLimitUnit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelAdjustmentLimitUnit.Name = "labelAdjustmentLimitUnit";
            this.labelAdjustmentLimitUnit.Size = new System.Drawing.Size(18, 16);
            this.labelAdjustmentLimitUnit.TabIndex = 191;
            this.labelAdjustmentLimitUnit.Text = "%";
            // 
            // textBoxAdjustmentLimit
            // 
            this.textBoxAdjustmentLimit.BackColor = System.Drawing.Color.White;
            this.textBoxAdjustmentLimit.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxAdjustmentLimit.Highlight = false;
            this.textBoxAdjustmentLimit.Location = new System.Drawing.Point(181, 132);
            this.textBoxAdjustmentLimit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxAdjustmentLimit.Name = "textBoxAdjustmentLimit";
            this.textBoxAdjustmentLimit.Size = new System.Drawing.Size(148, 35);
            this.textBoxAdjustmentLimit.TabIndex = 190;
            this.textBoxAdjustmentLimit.Text = "1.00";
            this.textBoxAdjustmentLimit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAdjustmentLimit_KeyPress);
            this.textBoxAdjustmentLimit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxAdjustmentLimit_MouseClick);
            // 
            // labelAdjustmentLimit
            // 
            this.labelAdjustmentLimit.AutoSize = true;
            this.labelAdjustmentLimit.BackColor = System.Drawing.Color.Transparent;
            this.labelAdjustmentLimit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelAdjustmentLimit.Location = new System.Drawing.Point(44, 141);
            this.labelAdjustmentLimit.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelAdjustmentLimit.Name = "labelAdjustmentLimit";
            this.labelAdjustmentLimit.Size = new System.Drawing.Size(115, 16);
            this.labelAdjustmentLimit.TabIndex = 189;
            this.labelAdjustmentLimit.Text = "Adjustment Limit";
            // 
            // textBoxNoiseCoefficient
            // 
            this.textBoxNoiseCoefficient.BackColor = System.Drawing.Color.White;
            this.textBoxNoiseCoefficient.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxNoiseCoefficient.Highlight = false;
            this.textBoxNoiseCoefficient.Location = new System.Drawing.Point(181, 213);
            this.textBoxNoiseCoefficient.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxNoiseCoefficient.Name = "textBoxNoiseCoefficient";
            this.textBoxNoiseCoefficient.Size = new System.Drawing.Size(148, 35);
            this.textBoxNoiseCoefficient.TabIndex = 188;
            this.textBoxNoiseCoefficient.Text = "1.00";
            this.textBoxNoiseCoefficient.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNoiseCoefficient_KeyPress);
            this.textBoxNoiseCoefficient.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxNoiseCoefficient_MouseClick);
            // 
            // labelNoiseCoefficient
            // 
            this.labelNoiseCoefficient.AutoSize = true;
            this.labelNoiseCoefficient.BackColor = System.Drawing.Color.Transparent;
            this.labelNoiseCoefficient.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelNoiseCoefficient.Location = new System.Drawing.Point(18, 222);
            this.labelNoiseCoefficient.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelNoiseCoefficient.Name = "labelNoiseCoefficient";
            this.labelNoiseCoefficient.Size = new System.Drawing.Size(115, 16);
            this.labelNoiseCoefficient.TabIndex = 23;
            this.labelNoiseCoefficient.Text = "Noise Coefficient";
            // 
            // buttonOptimizeTDECQHistogram
            // 
            this.buttonOptimizeTDECQHistogram.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonOptimizeTDECQHistogram.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeTDECQHistogram.ButtonDownImage")));
            this.buttonOptimizeTDECQHistogram.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeTDECQHistogram.ButtonUpImage")));
            this.buttonOptimizeTDECQHistogram.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeTDECQHistogram.DisabledButtonDownImage")));
            this.buttonOptimizeTDECQHistogram.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeTDECQHistogram.DisabledButtonUpImage")));
            this.buttonOptimizeTDECQHistogram.FlatAppearance.BorderSize = 0;
            this.buttonOptimizeTDECQHistogram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOptimizeTDECQHistogram.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonOptimizeTDECQHistogram.ForeColor = System.Drawing.Color.Black;
            this.buttonOptimizeTDECQHistogram.LEDButtonDownImage = null;
            this.buttonOptimizeTDECQHistogram.LEDButtonUpImage = null;
            this.buttonOptimizeTDECQHistogram.Location = new System.Drawing.Point(181, 173);
            this.buttonOptimizeTDECQHistogram.Name = "buttonOptimizeTDECQHistogram";
            this.buttonOptimizeTDECQHistogram.Size = new System.Drawing.Size(80, 35);
            this.buttonOptimizeTDECQHistogram.TabIndex = 22;
            this.buttonOptimizeTDECQHistogram.Text = "On";
            this.buttonOptimizeTDECQHistogram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonOptimizeTDECQHistogram.TextLine2 = null;
            this.buttonOptimizeTDECQHistogram.UseVisualStyleBackColor = true;
            this.buttonOptimizeTDECQHistogram.Click += new System.EventHandler(this.buttonOptimizeTDECQHistogram_Click);
            // 
            // labelOptimizeTDECQHistogram
            // 
            this.labelOptimizeTDECQHistogram.AutoSize = true;
            this.labelOptimizeTDECQHistogram.BackColor = System.Drawing.Color.Transparent;
            this.labelOptimizeTDECQHistogram.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOptimizeTDECQHistogram.Location = new System.Drawing.Point(18, 172);
            this.labelOptimizeTDECQHistogram.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelOptimizeTDECQHistogram.Name = "labelOptimizeTDECQHistogram";
            this.labelOptimizeTDECQHistogram.Size = new System.Drawing.Size(120, 32);
            this.labelOptimizeTDECQHistogram.TabIndex = 21;
            this.labelOptimizeTDECQHistogram.Text = "Optimize\r\nTDECQ Histogram";
            // 
            // labelTargetSER
            // 
            this.labelTargetSER.AutoSize = true;
            this.labelTargetSER.BackColor = System.Drawing.Color.Transparent;
            this.labelTargetSER.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTargetSER.Location = new System.Drawing.Point(18, 12);
            this.labelTargetSER.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTargetSER.Name = "labelTargetSER";
            this.labelTargetSER.Size = new System.Drawing.Size(78, 16);
            this.labelTargetSER.TabIndex = 10;
            this.labelTargetSER.Text = "Target SER";
            // 
            // buttonOptimizeThreshold
            // 
            this.buttonOptimizeThreshold.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonOptimizeThreshold.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeThreshold.ButtonDownImage")));
            this.buttonOptimizeThreshold.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeThreshold.ButtonUpImage")));
            this.buttonOptimizeThreshold.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeThreshold.DisabledButtonDownImage")));
            this.buttonOptimizeThreshold.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOptimizeThreshold.DisabledButtonUpImage")));
            this.buttonOptimizeThreshold.FlatAppearance.BorderSize = 0;
            this.buttonOptimizeThreshold.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOptimizeThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonOptimizeThreshold.ForeColor = System.Drawing.Color.Black;
            this.buttonOptimizeThreshold.LEDButtonDownImage = null;
            this.buttonOptimizeThreshold.LEDButtonUpImage = null;
            this.buttonOptimizeThreshold.Location = new System.Drawing.Point(181, 90);
            this.buttonOptimizeThreshold.Name = "buttonOptimizeThreshold";
            this.buttonOptimizeThreshold.Size = new System.Drawing.Size(80, 35);
            this.buttonOptimizeThreshold.TabIndex = 20;
            this.buttonOptimizeThreshold.Text = "On";
            this.buttonOptimizeThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonOptimizeThreshold.TextLine2 = null;
            this.buttonOptimizeThreshold.UseVisualStyleBackColor = true;
            this.buttonOptimizeThreshold.Click += new System.EventHandler(this.buttonOptimizeThreshold_Click);
            // 
            // buttonTargetSER
            // 
            this.buttonTargetSER.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonTargetSER.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSER.DisabledButtonUpImage")));
            this.buttonTargetSER.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSER.EnabledButtonDownImage")));
            this.buttonTargetSER.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSER.EnabledButtonUpImage")));
            this.buttonTargetSER.FlatAppearance.BorderSize = 0;
            this.buttonTargetSER.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTargetSER.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTargetSER.ForeColor = System.Drawing.Color.Black;
            this.buttonTargetSER.Location = new System.Drawing.Point(181, 3);
            this.buttonTargetSER.Name = "buttonTargetSER";
            this.buttonTargetSER.Size = new System.Drawing.Size(148, 35);
            this.buttonTargetSER.TabIndex = 11;
            this.buttonTargetSER.Text = "Variable";
            this.buttonTargetSER.UseVisualStyleBackColor = true;
            this.buttonTargetSER.Click += new System.EventHandler(this.buttonTargetSER_Click);
            // 
            // labelOptimizeThreshold
            // 
            this.labelOptimizeThreshold.AutoSize = true;
            this.labelOptimizeThreshold.BackColor = System.Drawing.Color.Transparent;
            this.labelOptimizeThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelOptimizeThreshold.Location = new System.Drawing.Point(18, 99);
            this.labelOptimizeThreshold.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelOptimizeThreshold.Name = "labelOptimizeThreshold";
            this.labelOptimizeThreshold.Size = new System.Drawing.Size(132, 16);
            this.labelOptimizeThreshold.TabIndex = 19;
            this.labelOptimizeThreshold.Text = "Optimize Threshold";
            // 
            // textBoxTargetSER
            // 
            this.textBoxTargetSER.BackColor = System.Drawing.Color.White;
            this.textBoxTargetSER.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxTargetSER.Highlight = false;
            this.textBoxTargetSER.Location = new System.Drawing.Point(181, 44);
            this.textBoxTargetSER.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxTargetSER.Name = "textBoxTargetSER";
            this.textBoxTargetSER.Size = new System.Drawing.Size(69, 35);
            this.textBoxTargetSER.TabIndex = 12;
            this.textBoxTargetSER.Text = "4.80";
            this.textBoxTargetSER.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTargetSER_KeyPress);
            this.textBoxTargetSER.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTargetSER_MouseClick);
            // 
            // buttonTargetSERExponent
            // 
            this.buttonTargetSERExponent.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSERExponent.DisabledButtonUpImage")));
            this.buttonTargetSERExponent.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSERExponent.EnabledButtonDownImage")));
            this.buttonTargetSERExponent.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonTargetSERExponent.EnabledButtonUpImage")));
            this.buttonTargetSERExponent.FlatAppearance.BorderSize = 0;
            this.buttonTargetSERExponent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTargetSERExponent.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonTargetSERExponent.ForeColor = System.Drawing.Color.Black;
            this.buttonTargetSERExponent.Location = new System.Drawing.Point(278, 45);
            this.buttonTargetSERExponent.Name = "buttonTargetSERExponent";
            this.buttonTargetSERExponent.Size = new System.Drawing.Size(80, 35);
            this.buttonTargetSERExponent.TabIndex = 18;
            this.buttonTargetSERExponent.Text = "E-04";
            this.buttonTargetSERExponent.UseVisualStyleBackColor = true;
            this.buttonTargetSERExponent.Click += new System.EventHandler(this.buttonTargetSERExponent_Click);
            // 
            // labelRatioX
            // 
            this.labelRatioX.AutoSize = true;
            this.labelRatioX.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRatioX.Location = new System.Drawing.Point(258, 54);
            this.labelRatioX.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelRatioX.Name = "labelRatioX";
            this.labelRatioX.Size = new System.Drawing.Size(16, 16);
            this.labelRatioX.TabIndex = 13;
            this.labelRatioX.Text = "x";
            // 
            // panelLinearityCorrection
            // 
            this.panelLinearityCorrection.Controls.Add(this.labelLinearityCorrections);
            this.panelLinearityCorrection.Controls.Add(this.buttonLinearityCorrectionActiveChannel);
            this.panelLinearityCorrection.Controls.Add(this.labelLinearityCorrectionEnable);
            this.panelLinearityCorrection.Controls.Add(this.pictCorrectionFactor);
            this.panelLinearityCorrection.Controls.Add(this.buttonActiveChannelLinearityCorrection);
            this.panelLinearityCorrection.Controls.Add(this.pictLinearityCorrection);
            this.panelLinearityCorrection.Controls.Add(this.textBoxActiveChannelLinearityCorrectionFactor);
            this.panelLinearityCorrection.Controls.Add(this.labelLinearityCorrectionFactor);
            this.panelLinearityCorrection.Location = new System.Drawing.Point(6, 327);
            this.panelLinearityCorrection.Name = "panelLinearityCorrection";
            this.panelLinearityCorrection.Size = new System.Drawing.Size(367, 152);
            this.panelLinearityCorrection.TabIndex = 190;
            this.panelLinearityCorrection.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLinearityCorrection_Paint);
            // 
            // labelLinearityCorrections
            // 
            this.labelLinearityCorrections.AutoSize = true;
            this.labelLinearityCorrections.BackColor = System.Drawing.Color.Transparent;
            this.labelLinearityCorrections.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLinearityCorrections.Location = new System.Drawing.Point(3, 9);
            this.labelLinearityCorrections.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLinearityCorrections.Name = "labelLinearityCorrections";
            this.labelLinearityCorrections.Size = new System.Drawing.Size(84, 18);
            this.labelLinearityCorrections.TabIndex = 190;
            this.labelLinearityCorrections.Text = "Correction";
            // 
            // buttonLinearityCorrectionActiveChannel
            // 
            this.buttonLinearityCorrectionActiveChannel.BackColor = System.Drawing.Color.Transparent;
            this.buttonLinearityCorrectionActiveChannel.DisabledButtonUpImage = null;
            this.buttonLinearityCorrectionActiveChannel.EnabledButtonDownImage = null;
            this.buttonLinearityCorrectionActiveChannel.EnabledButtonUpImage = null;
            this.buttonLinearityCorrectionActiveChannel.FlatAppearance.BorderSize = 0;
            this.buttonLinearityCorrectionActiveChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLinearityCorrectionActiveChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.buttonLinearityCorrectionActiveChannel.Location = new System.Drawing.Point(4, 32);
            this.buttonLinearityCorrectionActiveChannel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonLinearityCorrectionActiveChannel.Name = "buttonLinearityCorrectionActiveChannel";
            this.buttonLinearityCorrectionActiveChannel.Size = new System.Drawing.Size(64, 36);
            this.buttonLinearityCorrectionActiveChannel.TabIndex = 189;
            this.buttonLinearityCorrectionActiveChannel.Text = "Ch A";
            this.buttonLinearityCorrectionActiveChannel.UseVisualStyleBackColor = false;
            this.buttonLinearityCorrectionActiveChannel.Click += new System.EventHandler(this.buttonActiveChannel_Click);
            // 
            // labelLinearityCorrectionEnable
            // 
            this.labelLinearityCorrectionEnable.AutoSize = true;
            this.labelLinearityCorrectionEnable.BackColor = System.Drawing.Color.Transparent;
            this.labelLinearityCorrectionEnable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLinearityCorrectionEnable.Location = new System.Drawing.Point(19, 74);
            this.labelLinearityCorrectionEnable.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLinearityCorrectionEnable.Name = "labelLinearityCorrectionEnable";
            this.labelLinearityCorrectionEnable.Size = new System.Drawing.Size(134, 16);
            this.labelLinearityCorrectionEnable.TabIndex = 184;
            this.labelLinearityCorrectionEnable.Text = "Linearity Correction";
            // 
            // pictCorrectionFactor
            // 
            this.pictCorrectionFactor.Location = new System.Drawing.Point(2, 118);
            this.pictCorrectionFactor.Name = "pictCorrectionFactor";
            this.pictCorrectionFactor.Size = new System.Drawing.Size(15, 15);
            this.pictCorrectionFactor.TabIndex = 188;
            this.pictCorrectionFactor.TabStop = false;
            // 
            // buttonActiveChannelLinearityCorrection
            // 
            this.buttonActiveChannelLinearityCorrection.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonActiveChannelLinearityCorrection.AutoCheck = false;
            this.buttonActiveChannelLinearityCorrection.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonActiveChannelLinearityCorrection.ButtonDownImage")));
            this.buttonActiveChannelLinearityCorrection.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonActiveChannelLinearityCorrection.ButtonUpImage")));
            this.buttonActiveChannelLinearityCorrection.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonActiveChannelLinearityCorrection.DisabledButtonDownImage")));
            this.buttonActiveChannelLinearityCorrection.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonActiveChannelLinearityCorrection.DisabledButtonUpImage")));
            this.buttonActiveChannelLinearityCorrection.FlatAppearance.BorderSize = 0;
            this.buttonActiveChannelLinearityCorrection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonActiveChannelLinearityCorrection.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonActiveChannelLinearityCorrection.ForeColor = System.Drawing.Color.Black;
            this.buttonActiveChannelLinearityCorrection.LEDButtonDownImage = null;
            this.buttonActiveChannelLinearityCorrection.LEDButtonUpImage = null;
            this.buttonActiveChannelLinearityCorrection.Location = new System.Drawing.Point(204, 67);
            this.buttonActiveChannelLinearityCorrection.Name = "buttonActiveChannelLinearityCorrection";
            this.buttonActiveChannelLinearityCorrection.Size = new System.Drawing.Size(120, 35);
            this.buttonActiveChannelLinearityCorrection.TabIndex = 183;
            this.buttonActiveChannelLinearityCorrection.Text = "Off";
            this.buttonActiveChannelLinearityCorrection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonActiveChannelLinearityCorrection.TextLine2 = null;
            this.buttonActiveChannelLinearityCorrection.UseVisualStyleBackColor = true;
            this.buttonActiveChannelLinearityCorrection.Click += new System.EventHandler(this.buttonActiveChannelLinearityCorrection_Click);
            // 
            // pictLinearityCorrection
            // 
            this.pictLinearityCorrection.Location = new System.Drawing.Point(2, 74);
            this.pictLinearityCorrection.Name = "pictLinearityCorrection";
            this.pictLinearityCorrection.Size = new System.Drawing.Size(15, 15);
            this.pictLinearityCorrection.TabIndex = 187;
            this.pictLinearityCorrection.TabStop = false;
            // 
            // textBoxActiveChannelLinearityCorrectionFactor
            // 
            this.textBoxActiveChannelLinearityCorrectionFactor.BackColor = System.Drawing.Color.White;
            this.textBoxActiveChannelLinearityCorrectionFactor.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxActiveChannelLinearityCorrectionFactor.Highlight = false;
            this.textBoxActiveChannelLinearityCorrectionFactor.Location = new System.Drawing.Point(204, 109);
            this.textBoxActiveChannelLinearityCorrectionFactor.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxActiveChannelLinearityCorrectionFactor.Name = "textBoxActiveChannelLinearityCorrectionFactor";
            this.textBoxActiveChannelLinearityCorrectionFactor.Size = new System.Drawing.Size(120, 35);
            this.textBoxActiveChannelLinearityCorrectionFactor.TabIndex = 186;
            this.textBoxActiveChannelLinearityCorrectionFactor.Text = "0";
            this.textBoxActiveChannelLinearityCorrectionFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxActiveChannelLinearityCorrectionFactor_KeyPress);
            this.textBoxActiveChannelLinearityCorrectionFactor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxActiveChannelLinearityCorrectionFactor_MouseClick);
            // 
            // labelLinearityCorrectionFactor
            // 
            this.labelLinearityCorrectionFactor.AutoSize = true;
            this.labelLinearityCorrectionFactor.BackColor = System.Drawing.Color.Transparent;
            this.labelLinearityCorrectionFactor.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLinearityCorrectionFactor.Location = new System.Drawing.Point(19, 117);
            this.labelLinearityCorrectionFactor.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLinearityCorrectionFactor.Name = "labelLinearityCorrectionFactor";
            this.labelLinearityCorrectionFactor.Size = new System.Drawing.Size(118, 16);
            this.labelLinearityCorrectionFactor.TabIndex = 185;
            this.labelLinearityCorrectionFactor.Text = "Correction Factor";
            // 
            // labelPercent
            // 
            this.labelPercent.AutoSize = true;
            this.labelPercent.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPercent.Location = new System.Drawing.Point(335, 122);
            this.labelPercent.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(18, 16);
            this.labelPercent.TabIndex = 188;
            this.labelPercent.Text = "%";
            // 
            // textBoxPeakPowerRatio
            // 
            this.textBoxPeakPowerRatio.BackColor = System.Drawing.Color.White;
            this.textBoxPeakPowerRatio.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxPeakPowerRatio.Highlight = false;
            this.textBoxPeakPowerRatio.Location = new System.Drawing.Point(187, 113);
            this.textBoxPeakPowerRatio.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.textBoxPeakPowerRatio.Name = "textBoxPeakPowerRatio";
            this.textBoxPeakPowerRatio.Size = new System.Drawing.Size(148, 35);
            this.textBoxPeakPowerRatio.TabIndex = 187;
            this.textBoxPeakPowerRatio.Text = "1.00";
            this.textBoxPeakPowerRatio.Click += new System.EventHandler(this.textBoxPeakPowerRatio_Click);
            // 
            // labelPeakPowerDefinition
            // 
            this.labelPeakPowerDefinition.AutoSize = true;
            this.labelPeakPowerDefinition.BackColor = System.Drawing.Color.Transparent;
            this.labelPeakPowerDefinition.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPeakPowerDefinition.Location = new System.Drawing.Point(16, 122);
            this.labelPeakPowerDefinition.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelPeakPowerDefinition.Name = "labelPeakPowerDefinition";
            this.labelPeakPowerDefinition.Size = new System.Drawing.Size(143, 16);
            this.labelPeakPowerDefinition.TabIndex = 182;
            this.labelPeakPowerDefinition.Text = "Peak Power Hit Ratio";
            // 
            // labelLinearityDefinition
            // 
            this.labelLinearityDefinition.AutoSize = true;
            this.labelLinearityDefinition.BackColor = System.Drawing.Color.Transparent;
            this.labelLinearityDefinition.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelLinearityDefinition.Location = new System.Drawing.Point(18, 237);
            this.labelLinearityDefinition.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelLinearityDefinition.Name = "labelLinearityDefinition";
            this.labelLinearityDefinition.Size = new System.Drawing.Size(129, 16);
            this.labelLinearityDefinition.TabIndex = 181;
            this.labelLinearityDefinition.Text = "Linearity Definition";
            // 
            // buttonLinearityDefinition
            // 
            this.buttonLinearityDefinition.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonLinearityDefinition.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLinearityDefinition.DisabledButtonUpImage")));
            this.buttonLinearityDefinition.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLinearityDefinition.EnabledButtonDownImage")));
            this.buttonLinearityDefinition.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonLinearityDefinition.EnabledButtonUpImage")));
            this.buttonLinearityDefinition.FlatAppearance.BorderSize = 0;
            this.buttonLinearityDefinition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLinearityDefinition.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonLinearityDefinition.ForeColor = System.Drawing.Color.Black;
            this.buttonLinearityDefinition.Location = new System.Drawing.Point(187, 228);
            this.buttonLinearityDefinition.Name = "buttonLinearityDefinition";
            this.buttonLinearityDefinition.Size = new System.Drawing.Size(148, 35);
            this.buttonLinearityDefinition.TabIndex = 180;
            this.buttonLinearityDefinition.Text = "Clause 94";
            this.buttonLinearityDefinition.UseVisualStyleBackColor = true;
            this.buttonLinearityDefinition.Click += new System.EventHandler(this.buttonLinearityDefinition_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMessage.ForeColor = System.Drawing.Color.Blue;
            this.labelMessage.Location = new System.Drawing.Point(85, 290);
            this.labelMessage.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(279, 32);
            this.labelMessage.TabIndex = 179;
            this.labelMessage.Text = "TDECQ settings can be selected only\r\nwhen set PAM4, Coherent Eye and Pattern.";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTDECQ
            // 
            this.labelTDECQ.AutoSize = true;
            this.labelTDECQ.BackColor = System.Drawing.Color.Transparent;
            this.labelTDECQ.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTDECQ.Location = new System.Drawing.Point(3, 273);
            this.labelTDECQ.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTDECQ.Name = "labelTDECQ";
            this.labelTDECQ.Size = new System.Drawing.Size(62, 18);
            this.labelTDECQ.TabIndex = 9;
            this.labelTDECQ.Text = "TDECQ";
            // 
            // buttonSampleTiming
            // 
            this.buttonSampleTiming.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonSampleTiming.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSampleTiming.DisabledButtonUpImage")));
            this.buttonSampleTiming.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSampleTiming.EnabledButtonDownImage")));
            this.buttonSampleTiming.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonSampleTiming.EnabledButtonUpImage")));
            this.buttonSampleTiming.FlatAppearance.BorderSize = 0;
            this.buttonSampleTiming.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSampleTiming.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonSampleTiming.ForeColor = System.Drawing.Color.Black;
            this.buttonSampleTiming.Location = new System.Drawing.Point(187, 29);
            this.buttonSampleTiming.Name = "buttonSampleTiming";
            this.buttonSampleTiming.Size = new System.Drawing.Size(148, 35);
            this.buttonSampleTiming.TabIndex = 3;
            this.buttonSampleTiming.Text = "Track to\r\nCenter Eye Timing";
            this.buttonSampleTiming.UseVisualStyleBackColor = true;
            this.buttonSampleTiming.Click += new System.EventHandler(this.buttonSampleTiming_Click);
            // 
            // labelSampleTiming
            // 
            this.labelSampleTiming.AutoSize = true;
            this.labelSampleTiming.BackColor = System.Drawing.Color.Transparent;
            this.labelSampleTiming.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelSampleTiming.Location = new System.Drawing.Point(16, 38);
            this.labelSampleTiming.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelSampleTiming.Name = "labelSampleTiming";
            this.labelSampleTiming.Size = new System.Drawing.Size(105, 16);
            this.labelSampleTiming.TabIndex = 2;
            this.labelSampleTiming.Text = "Sample Timing";
            // 
            // labelConfigurationHead
            // 
            this.labelConfigurationHead.AutoSize = true;
            this.labelConfigurationHead.BackColor = System.Drawing.Color.Transparent;
            this.labelConfigurationHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelConfigurationHead.Location = new System.Drawing.Point(3, 1);
            this.labelConfigurationHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelConfigurationHead.Name = "labelConfigurationHead";
            this.labelConfigurationHead.Size = new System.Drawing.Size(105, 18);
            this.labelConfigurationHead.TabIndex = 1;
            this.labelConfigurationHead.Text = "Configuration";
            // 
            // buttonEyeCenterType
            // 
            this.buttonEyeCenterType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonEyeCenterType.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeCenterType.DisabledButtonUpImage")));
            this.buttonEyeCenterType.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeCenterType.EnabledButtonDownImage")));
            this.buttonEyeCenterType.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeCenterType.EnabledButtonUpImage")));
            this.buttonEyeCenterType.FlatAppearance.BorderSize = 0;
            this.buttonEyeCenterType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEyeCenterType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEyeCenterType.ForeColor = System.Drawing.Color.Black;
            this.buttonEyeCenterType.Location = new System.Drawing.Point(187, 72);
            this.buttonEyeCenterType.Name = "buttonEyeCenterType";
            this.buttonEyeCenterType.Size = new System.Drawing.Size(148, 35);
            this.buttonEyeCenterType.TabIndex = 5;
            this.buttonEyeCenterType.Text = "Maximum Eye Height";
            this.buttonEyeCenterType.UseVisualStyleBackColor = true;
            this.buttonEyeCenterType.Click += new System.EventHandler(this.buttonEyeCenterType_Click);
            // 
            // labelEyeHeightsWidthsHead
            // 
            this.labelEyeHeightsWidthsHead.AutoSize = true;
            this.labelEyeHeightsWidthsHead.BackColor = System.Drawing.Color.Transparent;
            this.labelEyeHeightsWidthsHead.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEyeHeightsWidthsHead.Location = new System.Drawing.Point(3, 158);
            this.labelEyeHeightsWidthsHead.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelEyeHeightsWidthsHead.Name = "labelEyeHeightsWidthsHead";
            this.labelEyeHeightsWidthsHead.Size = new System.Drawing.Size(145, 18);
            this.labelEyeHeightsWidthsHead.TabIndex = 6;
            this.labelEyeHeightsWidthsHead.Text = "Eye Heights/Widths";
            // 
            // labelEyeCenterType
            // 
            this.labelEyeCenterType.AutoSize = true;
            this.labelEyeCenterType.BackColor = System.Drawing.Color.Transparent;
            this.labelEyeCenterType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEyeCenterType.Location = new System.Drawing.Point(16, 81);
            this.labelEyeCenterType.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelEyeCenterType.Name = "labelEyeCenterType";
            this.labelEyeCenterType.Size = new System.Drawing.Size(111, 16);
            this.labelEyeCenterType.TabIndex = 4;
            this.labelEyeCenterType.Text = "Eye Center Type";
            // 
            // labelEyeOpeningDefinition
            // 
            this.labelEyeOpeningDefinition.AutoSize = true;
            this.labelEyeOpeningDefinition.BackColor = System.Drawing.Color.Transparent;
            this.labelEyeOpeningDefinition.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEyeOpeningDefinition.Location = new System.Drawing.Point(18, 196);
            this.labelEyeOpeningDefinition.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelEyeOpeningDefinition.Name = "labelEyeOpeningDefinition";
            this.labelEyeOpeningDefinition.Size = new System.Drawing.Size(154, 16);
            this.labelEyeOpeningDefinition.TabIndex = 7;
            this.labelEyeOpeningDefinition.Text = "Eye Opening Definition";
            // 
            // buttonEyeOpeningDefinition
            // 
            this.buttonEyeOpeningDefinition.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonEyeOpeningDefinition.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeOpeningDefinition.DisabledButtonUpImage")));
            this.buttonEyeOpeningDefinition.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeOpeningDefinition.EnabledButtonDownImage")));
            this.buttonEyeOpeningDefinition.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonEyeOpeningDefinition.EnabledButtonUpImage")));
            this.buttonEyeOpeningDefinition.FlatAppearance.BorderSize = 0;
            this.buttonEyeOpeningDefinition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEyeOpeningDefinition.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonEyeOpeningDefinition.ForeColor = System.Drawing.Color.Black;
            this.buttonEyeOpeningDefinition.Location = new System.Drawing.Point(187, 187);
            this.buttonEyeOpeningDefinition.Name = "buttonEyeOpeningDefinition";
            this.buttonEyeOpeningDefinition.Size = new System.Drawing.Size(148, 35);
            this.buttonEyeOpeningDefinition.TabIndex = 8;
            this.buttonEyeOpeningDefinition.Text = "Zero Hits";
            this.buttonEyeOpeningDefinition.UseVisualStyleBackColor = true;
            this.buttonEyeOpeningDefinition.Click += new System.EventHandler(this.buttonEyeOpeningDefinition_Click);
            // 
            // MeasureSetupPAM4DialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(374, 654);
            this.Controls.Add(this.panelPAM4Configuration);
            this.Name = "MeasureSetupPAM4DialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup (PAM4 Amplitude/Time)";
            this.panelPAM4Configuration.ResumeLayout(false);
            this.panelPAM4Configuration.PerformLayout();
            this.panelTDECQ.ResumeLayout(false);
            this.panelTDECQ.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSaveReset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictNoiseCoefficient)).EndInit();
            this.panelLinearityCorrection.ResumeLayout(false);
            this.panelLinearityCorrection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCorrectionFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLinearityCorrection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelConfigurationHead;
        private System.Windows.Forms.Label labelSampleTiming;
        private BertWaveSelectButton buttonSampleTiming;
        private System.Windows.Forms.Label labelEyeCenterType;
        private BertWaveSelectButton buttonEyeCenterType;
        private System.Windows.Forms.Label labelEyeOpeningDefinition;
        private BertWaveSelectButton buttonEyeOpeningDefinition;
        private NoClipChildrentPanel panelPAM4Configuration;
        private BertWaveSelectButton buttonTargetSER;
        private System.Windows.Forms.Label labelTargetSER;
        private System.Windows.Forms.Label labelTDECQ;
        private BertWaveTextBox textBoxTargetSER;
        private System.Windows.Forms.Label labelRatioX;
        private BertWaveSelectButton buttonTargetSERExponent;
        private BertWavePanelToggleButton buttonOptimizeThreshold;
        private System.Windows.Forms.Label labelOptimizeThreshold;
        /// <summary>
        /// Holds the TDECQ controls. It is enabled only while the active channel measures the PAM4
        /// equalizer, and it is hidden together with its header and message for non-PAM4 signal
        /// types.
        /// </summary>
        private NoClipChildrentPanel panelTDECQ;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelLinearityDefinition;
        private BertWaveSelectButton buttonLinearityDefinition;
        private System.Windows.Forms.Label labelEyeHeightsWidthsHead;
        private System.Windows.Forms.PictureBox pictCorrectionFactor;
        private System.Windows.Forms.Label labelLinearityCorrectionFactor;
        private System.Windows.Forms.Label labelLinearityCorrectionEnable;
        private BertWaveTextBox textBoxActiveChannelLinearityCorrectionFactor;
        private BertWavePanelToggleButton buttonActiveChannelLinearityCorrection;
        private System.Windows.Forms.PictureBox pictLinearityCorrection;
        private BertWaveButton buttonLinearityCorrectionActiveChannel;
        /// <summary>
        /// Shown only in linearity-correction mode. For non-PAM4 signal types it is moved up to the
        /// TDECQ header position.
        /// </summary>
        private NoClipChildrentPanel panelLinearityCorrection;
        private System.Windows.Forms.Label labelLinearityCorrections;
        private System.Windows.Forms.Label labelPeakPowerDefinition;
        private BertWaveTextBox textBoxPeakPowerRatio;
        private System.Windows.Forms.Label labelPercent;
        private BertWavePanelToggleButton buttonOptimizeTDECQHistogram;
        private System.Windows.Forms.Label labelOptimizeTDECQHistogram;
        private BertWaveTextBox textBoxNoiseCoefficient;
        private System.Windows.Forms.Label labelNoiseCoefficient;
        private System.Windows.Forms.Label labelAdjustmentLimitUnit;
        private BertWaveTextBox textBoxAdjustmentLimit;
        private System.Windows.Forms.Label labelAdjustmentLimit;
        private System.Windows.Forms.PictureBox pictNoiseCoefficient;
        private BertWaveSelectButton buttonFactoryReset;
        private BertWaveSelectButton buttonWriteToFile;
        private System.Windows.Forms.Label labelLastSaveTime;
        private System.Windows.Forms.Label labelSaveReset;
        /// <summary>
        /// Colored with the active-channel color in UpdateView, and used as an anchor for the
        /// second bracket in panelTDECQ_Paint.
        /// </summary>
        private System.Windows.Forms.PictureBox pictSaveReset;
    }
}
