/*
 * A WinForms user control showing up to eight Amplitude/Time measurement rows on the left and a
 * per-channel mask-margin panel for a mask test on the right. The constructor first runs the
 * designer layout, then hands the row labels to the base class as parallel lists, where index i in
 * every list is row i+1. It also wraps each channel's mask-margin label so callers can reach it
 * through the channel indexer. HideChannelLabels trims channels that have no data, and OnPaint
 * draws a divider between the two panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Besides the base measurement behaviour, it exposes mask-test result labels per channel and
    /// the hit, mask-name and restriction setting labels through the two interfaces.
    /// </summary>
    internal class MeasurementAmplitudeTimeMaskTestAll : MeasurementAmplitudeTimeBase, IMeasurementMaskTestAll, IMeasurementMaskTestSettingLabels
    {
        public MeasurementAmplitudeTimeMaskTestAll()
        {
            InitializeComponent();

            // Each inner list is one row: name, channel letter, current value, unit. The rows must
            // stay in the same order as the single-column lists below, because they are matched by
            // index.
            controlList = new List<List<Control>>{
                new List<Control> {labelMeas1, labelChannel1, valueCurrent1, labelUnit1},
                new List<Control> {labelMeas2, labelChannel2, valueCurrent2, labelUnit2},
                new List<Control> {labelMeas3, labelChannel3, valueCurrent3, labelUnit3},
                new List<Control> {labelMeas4, labelChannel4, valueCurrent4, labelUnit4},
                new List<Control> {labelMeas5, labelChannel5, valueCurrent5, labelUnit5},
                new List<Control> {labelMeas6, labelChannel6, valueCurrent6, labelUnit6},
                new List<Control> {labelMeas7, labelChannel7, valueCurrent7, labelUnit7},
                new List<Control> {labelMeas8, labelChannel8, valueCurrent8, labelUnit8}
            };
            nameControlList = new List<Control>{
                labelMeas1, labelMeas2, labelMeas3, labelMeas4,
                labelMeas5, labelMeas6, labelMeas7, labelMeas8 };

            iconControlList = new List<Control>{
                labelIcon1, labelIcon2, labelIcon3, labelIcon4,
                labelIcon5, labelIcon6, labelIcon7, labelIcon8 };

            correctedControlList = new List<Control> {
                labelCorrected1, labelCorrected2, labelCorrected3, labelCorrected4,
                labelCorrected5, labelCorrected6, labelCorrected7, labelCorrected8 };

            channelControlList = new List<Control>{
                labelChannel1, labelChannel2, labelChannel3, labelChannel4,
                labelChannel5, labelChannel6, labelChannel7, labelChannel8 };

            unitControlList = new List<Control>{
                labelUnit1, labelUnit2, labelUnit3, labelUnit4,
                labelUnit5, labelUnit6, labelUnit7, labelUnit8 };

            currentControlList = new List<Label>{
                valueCurrent1, valueCurrent2, valueCurrent3, valueCurrent4,
                valueCurrent5, valueCurrent6, valueCurrent7, valueCurrent8 };

            // These are empty, zero-capacity lists: this layout has no average, max, min or
            // std-dev column, so no labels are supplied for them.
            averageControlList = new List<Label>(0);
            maxControlList = new List<Label>(0);
            minControlList = new List<Label>(0);
            stdDevControlList = new List<Label>(0);

            // Passes the four QEye labels and the corrected-state header to fields declared on the
            // base class.
            labelBaseQEye1 = labelQEye1;
            labelBaseQEye2 = labelQEye2;
            labelBaseQEye3 = labelQEye3;
            labelBaseQEye4 = labelQEye4;
            labelCorrectedHeader = labelCorrectedState;

            // Clears the designer placeholder text "Icon" so the icon cells start blank.
            iconControlList.ForEach(control => control.Text = "");

            // The designer gives these labels a Transparent back colour; they are set to the
            // control's own colour here.
            labelTitle.BackColor = this.BackColor;
            labelMaskTestTitle.BackColor = this.BackColor;
            labelHeadMaskChannel.BackColor = this.BackColor;
            labelRestrictionEnabled.BackColor = this.BackColor;

            // The array is sized by Scope.ChannelArray.Length and indexed by casting Scope.Channel
            // to int. Only the A to D entries are filled, so any other index stays null. Each
            // entry carries only a mask-margin label; its sample, waveform and failed-sample
            // labels are null because this layout has none.
            maskTestChannelLabels = new MeasurementMaskTestChannelLabels[Scope.ChannelArray.Length];
            maskTestChannelLabels[(int)Scope.Channel.A] = new MeasurementMaskTestChannelLabels()
            {
                valueTotalSamples = null,
                valueTotalWaveforms = null,
                valueMaskMargin = labelMaskValueChA,
                valueTotalFailedSamples = null,
            };
            maskTestChannelLabels[(int)Scope.Channel.B] = new MeasurementMaskTestChannelLabels()
            {
                valueTotalSamples = null,
                valueTotalWaveforms = null,
                valueMaskMargin = labelMaskValueChB,
                valueTotalFailedSamples = null,
            };
            maskTestChannelLabels[(int)Scope.Channel.C] = new MeasurementMaskTestChannelLabels()
            {
                valueTotalSamples = null,
                valueTotalWaveforms = null,
                valueMaskMargin = labelMaskValueChC,
                valueTotalFailedSamples = null,
            };
            maskTestChannelLabels[(int)Scope.Channel.D] = new MeasurementMaskTestChannelLabels()
            {
                valueTotalSamples = null,
                valueTotalWaveforms = null,
                valueMaskMargin = labelMaskValueChD,
                valueTotalFailedSamples = null,
            };
        }

        /// <summary>
        /// For each channel whose data does not Exist, hides both its letter and its mask-margin
        /// value. Nothing here shows a label again. The local array is indexed by (int)channel, so
        /// it depends on A to D mapping to 0 to 3 in that order.
        /// </summary>
        public void HideChannelLabels(ScopeData data)
        {
            var labels = new Label[] {
                labelMaskChannelA ,
                labelMaskChannelB ,
                labelMaskChannelC ,
                labelMaskChannelD 
            };
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                if (!data[channel].Exist)
                {
                    labels[(int)channel].Hide();
                    maskTestChannelLabels[(int)channel].MaskMargin.Hide();
                }
            }
        }

        /// <summary>
        /// Reports which measurement result layout this control represents.
        /// </summary>
        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.AmplitudeTimeMaskTestAll;
        }

        private MeasurementMaskTestChannelLabels[] maskTestChannelLabels { get; set; }
        /// <summary>
        /// Returns the channel's entry from maskTestChannelLabels. The lookup goes through a cast
        /// to int, so it works only for channels that have an entry.
        /// </summary>
        public IMeasurementMaskTestResultLabels this[Scope.Channel channel]
        {
            get { return maskTestChannelLabels[(int)channel]; }
        }
        public Label HitType
        {
            get { return labelHitType; }
        }
        public Label HitThreshold
        {
            get { return valueHitThreshold; }
        }
        public Label MaskName
        {
            get { return labelCurrentMaskName; }
        }
        public Label RestrictionEnabled
        {
            get { return labelRestrictionEnabled; }
        }

        /// <summary>
        /// Draws a two-pixel etched divider: a gray line at x=332 and a near-white line at x=333,
        /// running from y=7 to Height-3 (7 to 183 at the designed height of 186). It separates the
        /// measurement table from the mask panel, which starts at x=345. base.OnPaint runs first
        /// and raises Paint, so the name-line drawing below happens before the divider is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen linepen = new Pen(Color.FromArgb(140, 140, 140)))
            using (Pen linepenDark = new Pen(Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.DrawLine(linepen, new Point(332, 7), new Point(332, this.Height - 3));
                e.Graphics.DrawLine(linepenDark, new Point(333, 7), new Point(333, this.Height - 3));
            }
        }

        /// <summary>
        /// Attached to Paint in InitializeComponent; it only forwards to the base class's name-line
        /// painting.
        /// </summary>
        private void MeasurementAmplitudeTimeMask_Paint(object sender, PaintEventArgs e)
        {
            MeasurementAmplitudeTimeBase_NameLine_Paint(sender, e);
        }

        #region #IDisposable Member

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base class release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        private IContainer components;
        private Label labelHeadChannel;
        private Label labelHeadCurrent;
        internal Label labelMeas2;
        internal Label valueCurrent1;
        internal Label valueCurrent2;
        internal Label labelMeas1;
        internal Label labelUnit1;
        internal Label labelUnit2;
        internal Label labelChannel1;
        internal Label labelChannel2;
        internal Label labelMeas3;
        internal Label labelMeas4;
        internal Label labelChannel3;
        internal Label valueCurrent3;
        internal Label labelUnit3;
        internal Label labelChannel4;
        internal Label valueCurrent4;
        internal Label labelUnit4;
        internal Label labelTitle;
        internal Label labelQEye1;
        internal Label labelCorrected1;
        internal Label labelCorrected2;
        internal Label labelCorrected3;
        internal Label labelCorrected4;
        internal Label labelRestrictionEnabled;
        internal Label labelMaskTestTitle;
        public Label labelCurrentMaskName;
        private Label labelCurrentMask;
        private Label labelMaskMargin;
        internal Label labelCorrected8;
        internal Label labelCorrected7;
        internal Label labelCorrected6;
        internal Label labelCorrected5;
        internal Label labelUnit5;
        internal Label labelUnit8;
        internal Label labelUnit7;
        internal Label labelUnit6;
        internal Label labelMeas8;
        internal Label labelMeas7;
        internal Label labelMeas6;
        internal Label valueCurrent8;
        internal Label valueCurrent7;
        internal Label valueCurrent5;
        internal Label valueCurrent6;
        internal Label labelChannel8;
        internal Label labelChannel7;
        internal Label labelChannel6;
        internal Label labelChannel5;
        internal Label labelMeas5;
        internal Label labelIcon8;
        internal Label labelIcon7;
        internal Label labelIcon6;
        internal Label labelIcon5;
        internal Label labelIcon4;
        internal Label labelIcon3;
        internal Label labelIcon2;
        internal Label labelIcon1;
        internal Label labelQEye2;
        internal Label labelQEye4;
        internal Label labelQEye3;
        private Label labelHeadMaskChannel;
        /// <summary>
        /// These four value labels are private and are reached from outside only through
        /// maskTestChannelLabels and the indexer.
        /// </summary>
        private Label labelMaskValueChA;
        private Label labelMaskValueChB;
        private Label labelMaskValueChC;
        private Label labelMaskValueChD;
        internal Label labelMaskChannelA;
        internal Label labelMaskChannelB;
        internal Label labelMaskChannelC;
        internal Label labelMaskChannelD;
        internal Label labelHitType;
        public Label valueHitThreshold;
        internal Label labelCorrectedState;

        /// <summary>
        /// Builds the fixed layout. AutoScaleMode is None, so the positions are raw pixels.
        /// Measurement rows are 17 px apart, from y=42 for row 1 to y=161 for row 8. Every row
        /// label and QEye label starts hidden, while the mask panel labels start visible with
        /// "N/A".
        /// </summary>
        private void InitializeComponent()
        {
            this.labelQEye2 = new System.Windows.Forms.Label();
            this.labelQEye1 = new System.Windows.Forms.Label();
            this.labelQEye4 = new System.Windows.Forms.Label();
            this.labelQEye3 = new System.Windows.Forms.Label();
            this.labelIcon8 = new System.Windows.Forms.Label();
            this.labelIcon7 = new System.Windows.Forms.Label();
            this.labelIcon6 = new System.Windows.Forms.Label();
            this.labelIcon5 = new System.Windows.Forms.Label();
            this.labelIcon4 = new System.Windows.Forms.Label();
            this.labelIcon3 = new System.Windows.Forms.Label();
            this.labelIcon2 = new System.Windows.Forms.Label();
            this.labelIcon1 = new System.Windows.Forms.Label();
            this.labelRestrictionEnabled = new System.Windows.Forms.Label();
            this.labelMaskTestTitle = new System.Windows.Forms.Label();
            this.labelCurrentMaskName = new System.Windows.Forms.Label();
            this.labelCurrentMask = new System.Windows.Forms.Label();
            this.labelMaskMargin = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelHeadCurrent = new System.Windows.Forms.Label();
            this.labelHeadChannel = new System.Windows.Forms.Label();
            this.labelMaskValueChD = new System.Windows.Forms.Label();
            this.labelMaskValueChC = new System.Windows.Forms.Label();
            this.labelMaskValueChB = new System.Windows.Forms.Label();
            this.labelMaskValueChA = new System.Windows.Forms.Label();
            this.valueCurrent8 = new System.Windows.Forms.Label();
            this.valueCurrent7 = new System.Windows.Forms.Label();
            this.valueCurrent6 = new System.Windows.Forms.Label();
            this.valueCurrent5 = new System.Windows.Forms.Label();
            this.valueCurrent4 = new System.Windows.Forms.Label();
            this.valueCurrent3 = new System.Windows.Forms.Label();
            this.valueCurrent2 = new System.Windows.Forms.Label();
            this.valueCurrent1 = new System.Windows.Forms.Label();
            this.labelCorrected8 = new System.Windows.Forms.Label();
            this.labelCorrected7 = new System.Windows.Forms.Label();
            this.labelCorrected6 = new System.Windows.Forms.Label();
            this.labelCorrected5 = new System.Windows.Forms.Label();
            this.labelCorrected4 = new System.Windows.Forms.Label();
            this.labelCorrected3 = new System.Windows.Forms.Label();
            this.labelCorrected2 = new System.Windows.Forms.Label();
            this.labelCorrected1 = new System.Windows.Forms.Label();
            this.labelMeas8 = new System.Windows.Forms.Label();
            this.labelMeas7 = new System.Windows.Forms.Label();
            this.labelMeas6 = new System.Windows.Forms.Label();
            this.labelMeas5 = new System.Windows.Forms.Label();
            this.labelMeas4 = new System.Windows.Forms.Label();
            this.labelMeas3 = new System.Windows.Forms.Label();
            this.labelMeas2 = new System.Windows.Forms.Label();
            this.labelMeas1 = new System.Windows.Forms.Label();
            this.labelUnit8 = new System.Windows.Forms.Label();
            this.labelUnit7 = new System.Windows.Forms.Label();
            this.labelUnit6 = new System.Windows.Forms.Label();
            this.labelUnit5 = new System.Windows.Forms.Label();
            this.labelUnit4 = new System.Windows.Forms.Label();
            this.labelUnit3 = new System.Windows.Forms.Label();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.labelChannel8 = new System.Windows.Forms.Label();
            this.labelChannel7 = new System.Windows.Forms.Label();
            this.labelChannel6 = new System.Windows.Forms.Label();
            this.labelChannel5 = new System.Windows.Forms.Label();
            this.labelChannel4 = new System.Windows.Forms.Label();
            this.labelChannel3 = new System.Windows.Forms.Label();
            this.labelChannel2 = new System.Windows.Forms.Label();
            this.labelChannel1 = new System.Windows.Forms.Label();
            this.labelHeadMaskChannel = new System.Windows.Forms.Label();
            this.labelMaskChannelA = new System.Windows.Forms.Label();
            this.labelMaskChannelB = new System.Windows.Forms.Label();
            this.labelMaskChannelC = new System.Windows.Forms.Label();
            this.labelMaskChannelD = new System.Windows.Forms.Label();
            this.labelHitType = new System.Windows.Forms.Label();
            this.valueHitThreshold = new System.Windows.Forms.Label();
            this.labelCorrectedState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelQEye2
            // 
            this.labelQEye2.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye2.ForeColor = System.Drawing.Color.Red;
            this.labelQEye2.Location = new System.Drawing.Point(88, 15);
            this.labelQEye2.Margin = new System.Windows.Forms.Padding(0);
            this.labelQEye2.Name = "labelQEye2";
            this.labelQEye2.Size = new System.Drawing.Size(80, 13);
            this.labelQEye2.TabIndex = 93;
            this.labelQEye2.Text = "CHB PAM4?";
            this.labelQEye2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye2.Visible = false;
            // 
            // labelQEye1
            // 
            this.labelQEye1.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye1.ForeColor = System.Drawing.Color.Red;
            this.labelQEye1.Location = new System.Drawing.Point(8, 15);
            this.labelQEye1.Margin = new System.Windows.Forms.Padding(0);
            this.labelQEye1.Name = "labelQEye1";
            this.labelQEye1.Size = new System.Drawing.Size(80, 13);
            this.labelQEye1.TabIndex = 39;
            this.labelQEye1.Text = "CHA PAM4?";
            this.labelQEye1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye1.Visible = false;
            // 
            // labelQEye4
            // 
            this.labelQEye4.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye4.ForeColor = System.Drawing.Color.Red;
            this.labelQEye4.Location = new System.Drawing.Point(88, 28);
            this.labelQEye4.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelQEye4.Name = "labelQEye4";
            this.labelQEye4.Size = new System.Drawing.Size(80, 13);
            this.labelQEye4.TabIndex = 95;
            this.labelQEye4.Text = "CHB PAM4?";
            this.labelQEye4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye4.Visible = false;
            // 
            // labelQEye3
            // 
            this.labelQEye3.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye3.ForeColor = System.Drawing.Color.Red;
            this.labelQEye3.Location = new System.Drawing.Point(8, 28);
            this.labelQEye3.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelQEye3.Name = "labelQEye3";
            this.labelQEye3.Size = new System.Drawing.Size(80, 13);
            this.labelQEye3.TabIndex = 94;
            this.labelQEye3.Text = "CHA PAM4?";
            this.labelQEye3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye3.Visible = false;
            // 
            // labelIcon8
            // 
            this.labelIcon8.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon8.Location = new System.Drawing.Point(125, 161);
            this.labelIcon8.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon8.Name = "labelIcon8";
            this.labelIcon8.Size = new System.Drawing.Size(17, 17);
            this.labelIcon8.TabIndex = 92;
            this.labelIcon8.Text = "Icon";
            this.labelIcon8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon8.Visible = false;
            // 
            // labelIcon7
            // 
            this.labelIcon7.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon7.Location = new System.Drawing.Point(125, 144);
            this.labelIcon7.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon7.Name = "labelIcon7";
            this.labelIcon7.Size = new System.Drawing.Size(17, 17);
            this.labelIcon7.TabIndex = 91;
            this.labelIcon7.Text = "Icon";
            this.labelIcon7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon7.Visible = false;
            // 
            // labelIcon6
            // 
            this.labelIcon6.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon6.Location = new System.Drawing.Point(125, 127);
            this.labelIcon6.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon6.Name = "labelIcon6";
            this.labelIcon6.Size = new System.Drawing.Size(17, 17);
            this.labelIcon6.TabIndex = 90;
            this.labelIcon6.Text = "Icon";
            this.labelIcon6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon6.Visible = false;
            // 
            // labelIcon5
            // 
            this.labelIcon5.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon5.Location = new System.Drawing.Point(125, 110);
            this.labelIcon5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon5.Name = "labelIcon5";
            this.labelIcon5.Size = new System.Drawing.Size(17, 17);
            this.labelIcon5.TabIndex = 89;
            this.labelIcon5.Text = "Icon";
            this.labelIcon5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon5.Visible = false;
            // 
            // labelIcon4
            // 
            this.labelIcon4.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon4.Location = new System.Drawing.Point(125, 93);
            this.labelIcon4.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon4.Name = "labelIcon4";
            this.labelIcon4.Size = new System.Drawing.Size(17, 17);
            this.labelIcon4.TabIndex = 88;
            this.labelIcon4.Text = "Icon";
            this.labelIcon4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon4.Visible = false;
            // 
            // labelIcon3
            // 
            this.labelIcon3.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon3.Location = new System.Drawing.Point(125, 76);
            this.labelIcon3.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon3.Name = "labelIcon3";
            this.labelIcon3.Size = new System.Drawing.Size(17, 17);
            this.labelIcon3.TabIndex = 87;
            this.labelIcon3.Text = "Icon";
            this.labelIcon3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon3.Visible = false;
            // 
            // labelIcon2
            // 
            this.labelIcon2.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon2.Location = new System.Drawing.Point(125, 59);
            this.labelIcon2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon2.Name = "labelIcon2";
            this.labelIcon2.Size = new System.Drawing.Size(17, 17);
            this.labelIcon2.TabIndex = 86;
            this.labelIcon2.Text = "Icon";
            this.labelIcon2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon2.Visible = false;
            // 
            // labelIcon1
            // 
            this.labelIcon1.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelIcon1.Location = new System.Drawing.Point(125, 42);
            this.labelIcon1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon1.Name = "labelIcon1";
            this.labelIcon1.Size = new System.Drawing.Size(17, 17);
            this.labelIcon1.TabIndex = 85;
            this.labelIcon1.Text = "Icon";
            this.labelIcon1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon1.Visible = false;
            // 
            // labelRestrictionEnabled
            // 
            this.labelRestrictionEnabled.BackColor = System.Drawing.Color.Transparent;
            this.labelRestrictionEnabled.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRestrictionEnabled.ForeColor = System.Drawing.Color.Red;
            this.labelRestrictionEnabled.Location = new System.Drawing.Point(492, 0);
            this.labelRestrictionEnabled.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelRestrictionEnabled.Name = "labelRestrictionEnabled";
            this.labelRestrictionEnabled.Size = new System.Drawing.Size(136, 15);
            this.labelRestrictionEnabled.TabIndex = 54;
            this.labelRestrictionEnabled.Text = "*Restriction Enabled";
            this.labelRestrictionEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRestrictionEnabled.Visible = false;
            // 
            // labelMaskTestTitle
            // 
            this.labelMaskTestTitle.AutoSize = true;
            this.labelMaskTestTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskTestTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskTestTitle.Location = new System.Drawing.Point(345, -2);
            this.labelMaskTestTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskTestTitle.Name = "labelMaskTestTitle";
            this.labelMaskTestTitle.Size = new System.Drawing.Size(98, 16);
            this.labelMaskTestTitle.TabIndex = 53;
            this.labelMaskTestTitle.Text = "Mask Test - All";
            this.labelMaskTestTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrentMaskName
            // 
            this.labelCurrentMaskName.AutoEllipsis = true;
            this.labelCurrentMaskName.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCurrentMaskName.Location = new System.Drawing.Point(485, 94);
            this.labelCurrentMaskName.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelCurrentMaskName.Name = "labelCurrentMaskName";
            this.labelCurrentMaskName.Size = new System.Drawing.Size(143, 15);
            this.labelCurrentMaskName.TabIndex = 47;
            this.labelCurrentMaskName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrentMask
            // 
            this.labelCurrentMask.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCurrentMask.Location = new System.Drawing.Point(345, 94);
            this.labelCurrentMask.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCurrentMask.Name = "labelCurrentMask";
            this.labelCurrentMask.Size = new System.Drawing.Size(94, 15);
            this.labelCurrentMask.TabIndex = 48;
            this.labelCurrentMask.Text = "Current Mask";
            this.labelCurrentMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskMargin
            // 
            this.labelMaskMargin.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMargin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskMargin.Location = new System.Drawing.Point(345, 20);
            this.labelMaskMargin.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskMargin.Name = "labelMaskMargin";
            this.labelMaskMargin.Size = new System.Drawing.Size(110, 17);
            this.labelMaskMargin.TabIndex = 46;
            this.labelMaskMargin.Text = "Mask Margin (%)";
            this.labelMaskMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelTitle.Location = new System.Drawing.Point(8, 0);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 16);
            this.labelTitle.TabIndex = 38;
            this.labelTitle.Text = "Amplitude/Time";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadCurrent
            // 
            this.labelHeadCurrent.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadCurrent.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelHeadCurrent.Location = new System.Drawing.Point(205, 25);
            this.labelHeadCurrent.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadCurrent.Name = "labelHeadCurrent";
            this.labelHeadCurrent.Size = new System.Drawing.Size(73, 17);
            this.labelHeadCurrent.TabIndex = 17;
            this.labelHeadCurrent.Text = "Current";
            this.labelHeadCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHeadChannel
            // 
            this.labelHeadChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelHeadChannel.Location = new System.Drawing.Point(167, 25);
            this.labelHeadChannel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadChannel.Name = "labelHeadChannel";
            this.labelHeadChannel.Size = new System.Drawing.Size(41, 16);
            this.labelHeadChannel.TabIndex = 17;
            this.labelHeadChannel.Text = "Ch";
            this.labelHeadChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChD
            // 
            this.labelMaskValueChD.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskValueChD.Location = new System.Drawing.Point(488, 63);
            this.labelMaskValueChD.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelMaskValueChD.Name = "labelMaskValueChD";
            this.labelMaskValueChD.Size = new System.Drawing.Size(90, 16);
            this.labelMaskValueChD.TabIndex = 50;
            this.labelMaskValueChD.Text = "N/A";
            this.labelMaskValueChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChC
            // 
            this.labelMaskValueChC.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskValueChC.Location = new System.Drawing.Point(488, 47);
            this.labelMaskValueChC.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelMaskValueChC.Name = "labelMaskValueChC";
            this.labelMaskValueChC.Size = new System.Drawing.Size(90, 16);
            this.labelMaskValueChC.TabIndex = 41;
            this.labelMaskValueChC.Text = "N/A";
            this.labelMaskValueChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChB
            // 
            this.labelMaskValueChB.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskValueChB.Location = new System.Drawing.Point(488, 31);
            this.labelMaskValueChB.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskValueChB.Name = "labelMaskValueChB";
            this.labelMaskValueChB.Size = new System.Drawing.Size(90, 16);
            this.labelMaskValueChB.TabIndex = 44;
            this.labelMaskValueChB.Text = "N/A";
            this.labelMaskValueChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChA
            // 
            this.labelMaskValueChA.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskValueChA.Location = new System.Drawing.Point(488, 15);
            this.labelMaskValueChA.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskValueChA.Name = "labelMaskValueChA";
            this.labelMaskValueChA.Size = new System.Drawing.Size(90, 16);
            this.labelMaskValueChA.TabIndex = 45;
            this.labelMaskValueChA.Text = "N/A";
            this.labelMaskValueChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueCurrent8
            // 
            this.valueCurrent8.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent8.Location = new System.Drawing.Point(208, 161);
            this.valueCurrent8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent8.Name = "valueCurrent8";
            this.valueCurrent8.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent8.TabIndex = 62;
            this.valueCurrent8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent8.Visible = false;
            // 
            // valueCurrent7
            // 
            this.valueCurrent7.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent7.Location = new System.Drawing.Point(208, 144);
            this.valueCurrent7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent7.Name = "valueCurrent7";
            this.valueCurrent7.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent7.TabIndex = 63;
            this.valueCurrent7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent7.Visible = false;
            // 
            // valueCurrent6
            // 
            this.valueCurrent6.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent6.Location = new System.Drawing.Point(208, 127);
            this.valueCurrent6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent6.Name = "valueCurrent6";
            this.valueCurrent6.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent6.TabIndex = 64;
            this.valueCurrent6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent6.Visible = false;
            // 
            // valueCurrent5
            // 
            this.valueCurrent5.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent5.Location = new System.Drawing.Point(208, 110);
            this.valueCurrent5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent5.Name = "valueCurrent5";
            this.valueCurrent5.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent5.TabIndex = 56;
            this.valueCurrent5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent5.Visible = false;
            // 
            // valueCurrent4
            // 
            this.valueCurrent4.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent4.Location = new System.Drawing.Point(208, 93);
            this.valueCurrent4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent4.Name = "valueCurrent4";
            this.valueCurrent4.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent4.TabIndex = 20;
            this.valueCurrent4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent4.Visible = false;
            // 
            // valueCurrent3
            // 
            this.valueCurrent3.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent3.Location = new System.Drawing.Point(208, 76);
            this.valueCurrent3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent3.Name = "valueCurrent3";
            this.valueCurrent3.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent3.TabIndex = 20;
            this.valueCurrent3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent3.Visible = false;
            // 
            // valueCurrent2
            // 
            this.valueCurrent2.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent2.Location = new System.Drawing.Point(208, 59);
            this.valueCurrent2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent2.Name = "valueCurrent2";
            this.valueCurrent2.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent2.TabIndex = 20;
            this.valueCurrent2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent2.Visible = false;
            // 
            // valueCurrent1
            // 
            this.valueCurrent1.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueCurrent1.Location = new System.Drawing.Point(208, 42);
            this.valueCurrent1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent1.Name = "valueCurrent1";
            this.valueCurrent1.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent1.TabIndex = 14;
            this.valueCurrent1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent1.Visible = false;
            // 
            // labelCorrected8
            // 
            this.labelCorrected8.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected8.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected8.Location = new System.Drawing.Point(142, 161);
            this.labelCorrected8.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected8.Name = "labelCorrected8";
            this.labelCorrected8.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected8.TabIndex = 73;
            this.labelCorrected8.Text = "*Corrected";
            this.labelCorrected8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected8.Visible = false;
            // 
            // labelCorrected7
            // 
            this.labelCorrected7.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected7.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected7.Location = new System.Drawing.Point(142, 144);
            this.labelCorrected7.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected7.Name = "labelCorrected7";
            this.labelCorrected7.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected7.TabIndex = 72;
            this.labelCorrected7.Text = "*Corrected";
            this.labelCorrected7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected7.Visible = false;
            // 
            // labelCorrected6
            // 
            this.labelCorrected6.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected6.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected6.Location = new System.Drawing.Point(142, 127);
            this.labelCorrected6.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected6.Name = "labelCorrected6";
            this.labelCorrected6.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected6.TabIndex = 75;
            this.labelCorrected6.Text = "*Corrected";
            this.labelCorrected6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected6.Visible = false;
            // 
            // labelCorrected5
            // 
            this.labelCorrected5.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected5.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected5.Location = new System.Drawing.Point(142, 110);
            this.labelCorrected5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected5.Name = "labelCorrected5";
            this.labelCorrected5.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected5.TabIndex = 74;
            this.labelCorrected5.Text = "*Corrected";
            this.labelCorrected5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected5.Visible = false;
            // 
            // labelCorrected4
            // 
            this.labelCorrected4.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected4.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected4.Location = new System.Drawing.Point(142, 93);
            this.labelCorrected4.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected4.Name = "labelCorrected4";
            this.labelCorrected4.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected4.TabIndex = 40;
            this.labelCorrected4.Text = "*Corrected";
            this.labelCorrected4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected4.Visible = false;
            // 
            // labelCorrected3
            // 
            this.labelCorrected3.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected3.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected3.Location = new System.Drawing.Point(142, 76);
            this.labelCorrected3.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected3.Name = "labelCorrected3";
            this.labelCorrected3.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected3.TabIndex = 40;
            this.labelCorrected3.Text = "*Corrected";
            this.labelCorrected3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected3.Visible = false;
            // 
            // labelCorrected2
            // 
            this.labelCorrected2.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected2.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected2.Location = new System.Drawing.Point(142, 59);
            this.labelCorrected2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected2.Name = "labelCorrected2";
            this.labelCorrected2.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected2.TabIndex = 40;
            this.labelCorrected2.Text = "*Corrected";
            this.labelCorrected2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected2.Visible = false;
            // 
            // labelCorrected1
            // 
            this.labelCorrected1.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrected1.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected1.Location = new System.Drawing.Point(142, 42);
            this.labelCorrected1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected1.Name = "labelCorrected1";
            this.labelCorrected1.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected1.TabIndex = 40;
            this.labelCorrected1.Text = "*Corrected";
            this.labelCorrected1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected1.Visible = false;
            // 
            // labelMeas8
            // 
            this.labelMeas8.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas8.Location = new System.Drawing.Point(8, 161);
            this.labelMeas8.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas8.Name = "labelMeas8";
            this.labelMeas8.Size = new System.Drawing.Size(182, 17);
            this.labelMeas8.TabIndex = 66;
            this.labelMeas8.Text = "Measurement 8";
            this.labelMeas8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas8.Visible = false;
            // 
            // labelMeas7
            // 
            this.labelMeas7.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas7.Location = new System.Drawing.Point(8, 144);
            this.labelMeas7.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas7.Name = "labelMeas7";
            this.labelMeas7.Size = new System.Drawing.Size(182, 17);
            this.labelMeas7.TabIndex = 67;
            this.labelMeas7.Text = "Measurement 7";
            this.labelMeas7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas7.Visible = false;
            // 
            // labelMeas6
            // 
            this.labelMeas6.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas6.Location = new System.Drawing.Point(8, 127);
            this.labelMeas6.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas6.Name = "labelMeas6";
            this.labelMeas6.Size = new System.Drawing.Size(182, 17);
            this.labelMeas6.TabIndex = 65;
            this.labelMeas6.Text = "Measurement 6";
            this.labelMeas6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas6.Visible = false;
            // 
            // labelMeas5
            // 
            this.labelMeas5.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas5.Location = new System.Drawing.Point(8, 110);
            this.labelMeas5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMeas5.Name = "labelMeas5";
            this.labelMeas5.Size = new System.Drawing.Size(182, 17);
            this.labelMeas5.TabIndex = 59;
            this.labelMeas5.Text = "Measurement 5";
            this.labelMeas5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas5.Visible = false;
            // 
            // labelMeas4
            // 
            this.labelMeas4.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas4.Location = new System.Drawing.Point(8, 93);
            this.labelMeas4.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas4.Name = "labelMeas4";
            this.labelMeas4.Size = new System.Drawing.Size(182, 17);
            this.labelMeas4.TabIndex = 30;
            this.labelMeas4.Text = "Measurement 4";
            this.labelMeas4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas4.Visible = false;
            // 
            // labelMeas3
            // 
            this.labelMeas3.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas3.Location = new System.Drawing.Point(8, 76);
            this.labelMeas3.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas3.Name = "labelMeas3";
            this.labelMeas3.Size = new System.Drawing.Size(182, 17);
            this.labelMeas3.TabIndex = 30;
            this.labelMeas3.Text = "Measurement 3";
            this.labelMeas3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas3.Visible = false;
            // 
            // labelMeas2
            // 
            this.labelMeas2.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas2.Location = new System.Drawing.Point(8, 59);
            this.labelMeas2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas2.Name = "labelMeas2";
            this.labelMeas2.Size = new System.Drawing.Size(182, 17);
            this.labelMeas2.TabIndex = 30;
            this.labelMeas2.Text = "Measurement 2";
            this.labelMeas2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas2.Visible = false;
            // 
            // labelMeas1
            // 
            this.labelMeas1.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMeas1.Location = new System.Drawing.Point(8, 42);
            this.labelMeas1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMeas1.Name = "labelMeas1";
            this.labelMeas1.Size = new System.Drawing.Size(182, 17);
            this.labelMeas1.TabIndex = 17;
            this.labelMeas1.Text = "Measurement 1";
            this.labelMeas1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas1.Visible = false;
            // 
            // labelUnit8
            // 
            this.labelUnit8.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit8.Location = new System.Drawing.Point(278, 161);
            this.labelUnit8.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit8.Name = "labelUnit8";
            this.labelUnit8.Size = new System.Drawing.Size(63, 14);
            this.labelUnit8.TabIndex = 68;
            this.labelUnit8.Text = "U8";
            this.labelUnit8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit8.Visible = false;
            // 
            // labelUnit7
            // 
            this.labelUnit7.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit7.Location = new System.Drawing.Point(278, 144);
            this.labelUnit7.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit7.Name = "labelUnit7";
            this.labelUnit7.Size = new System.Drawing.Size(63, 14);
            this.labelUnit7.TabIndex = 69;
            this.labelUnit7.Text = "U7";
            this.labelUnit7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit7.Visible = false;
            // 
            // labelUnit6
            // 
            this.labelUnit6.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit6.Location = new System.Drawing.Point(278, 127);
            this.labelUnit6.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit6.Name = "labelUnit6";
            this.labelUnit6.Size = new System.Drawing.Size(63, 14);
            this.labelUnit6.TabIndex = 70;
            this.labelUnit6.Text = "U6";
            this.labelUnit6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit6.Visible = false;
            // 
            // labelUnit5
            // 
            this.labelUnit5.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit5.Location = new System.Drawing.Point(278, 110);
            this.labelUnit5.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit5.Name = "labelUnit5";
            this.labelUnit5.Size = new System.Drawing.Size(63, 14);
            this.labelUnit5.TabIndex = 71;
            this.labelUnit5.Text = "U5";
            this.labelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit5.Visible = false;
            // 
            // labelUnit4
            // 
            this.labelUnit4.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit4.Location = new System.Drawing.Point(278, 93);
            this.labelUnit4.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit4.Name = "labelUnit4";
            this.labelUnit4.Size = new System.Drawing.Size(63, 14);
            this.labelUnit4.TabIndex = 31;
            this.labelUnit4.Text = "U4";
            this.labelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit4.Visible = false;
            // 
            // labelUnit3
            // 
            this.labelUnit3.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit3.Location = new System.Drawing.Point(278, 76);
            this.labelUnit3.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit3.Name = "labelUnit3";
            this.labelUnit3.Size = new System.Drawing.Size(63, 14);
            this.labelUnit3.TabIndex = 31;
            this.labelUnit3.Text = "U3";
            this.labelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit3.Visible = false;
            // 
            // labelUnit2
            // 
            this.labelUnit2.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit2.Location = new System.Drawing.Point(278, 59);
            this.labelUnit2.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit2.Name = "labelUnit2";
            this.labelUnit2.Size = new System.Drawing.Size(63, 14);
            this.labelUnit2.TabIndex = 31;
            this.labelUnit2.Text = "U2";
            this.labelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit2.Visible = false;
            // 
            // labelUnit1
            // 
            this.labelUnit1.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelUnit1.Location = new System.Drawing.Point(278, 42);
            this.labelUnit1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit1.Name = "labelUnit1";
            this.labelUnit1.Size = new System.Drawing.Size(63, 14);
            this.labelUnit1.TabIndex = 33;
            this.labelUnit1.Text = "U1";
            this.labelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit1.Visible = false;
            // 
            // labelChannel8
            // 
            this.labelChannel8.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel8.Location = new System.Drawing.Point(190, 161);
            this.labelChannel8.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel8.Name = "labelChannel8";
            this.labelChannel8.Size = new System.Drawing.Size(17, 17);
            this.labelChannel8.TabIndex = 58;
            this.labelChannel8.Text = "B";
            this.labelChannel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel8.Visible = false;
            // 
            // labelChannel7
            // 
            this.labelChannel7.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel7.Location = new System.Drawing.Point(190, 144);
            this.labelChannel7.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel7.Name = "labelChannel7";
            this.labelChannel7.Size = new System.Drawing.Size(17, 17);
            this.labelChannel7.TabIndex = 57;
            this.labelChannel7.Text = "A";
            this.labelChannel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel7.Visible = false;
            // 
            // labelChannel6
            // 
            this.labelChannel6.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel6.Location = new System.Drawing.Point(190, 127);
            this.labelChannel6.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel6.Name = "labelChannel6";
            this.labelChannel6.Size = new System.Drawing.Size(17, 17);
            this.labelChannel6.TabIndex = 61;
            this.labelChannel6.Text = "B";
            this.labelChannel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel6.Visible = false;
            // 
            // labelChannel5
            // 
            this.labelChannel5.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel5.Location = new System.Drawing.Point(190, 110);
            this.labelChannel5.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelChannel5.Name = "labelChannel5";
            this.labelChannel5.Size = new System.Drawing.Size(17, 17);
            this.labelChannel5.TabIndex = 60;
            this.labelChannel5.Text = "A";
            this.labelChannel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel5.Visible = false;
            // 
            // labelChannel4
            // 
            this.labelChannel4.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel4.Location = new System.Drawing.Point(190, 93);
            this.labelChannel4.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel4.Name = "labelChannel4";
            this.labelChannel4.Size = new System.Drawing.Size(17, 17);
            this.labelChannel4.TabIndex = 17;
            this.labelChannel4.Text = "B";
            this.labelChannel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel4.Visible = false;
            // 
            // labelChannel3
            // 
            this.labelChannel3.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel3.Location = new System.Drawing.Point(190, 76);
            this.labelChannel3.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel3.Name = "labelChannel3";
            this.labelChannel3.Size = new System.Drawing.Size(17, 17);
            this.labelChannel3.TabIndex = 17;
            this.labelChannel3.Text = "A";
            this.labelChannel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel3.Visible = false;
            // 
            // labelChannel2
            // 
            this.labelChannel2.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel2.Location = new System.Drawing.Point(190, 59);
            this.labelChannel2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel2.Name = "labelChannel2";
            this.labelChannel2.Size = new System.Drawing.Size(17, 17);
            this.labelChannel2.TabIndex = 17;
            this.labelChannel2.Text = "B";
            this.labelChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel2.Visible = false;
            // 
            // labelChannel1
            // 
            this.labelChannel1.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelChannel1.Location = new System.Drawing.Point(190, 42);
            this.labelChannel1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelChannel1.Name = "labelChannel1";
            this.labelChannel1.Size = new System.Drawing.Size(17, 17);
            this.labelChannel1.TabIndex = 17;
            this.labelChannel1.Text = "A";
            this.labelChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel1.Visible = false;
            // 
            // labelHeadMaskChannel
            // 
            this.labelHeadMaskChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadMaskChannel.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelHeadMaskChannel.Location = new System.Drawing.Point(454, 0);
            this.labelHeadMaskChannel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadMaskChannel.Name = "labelHeadMaskChannel";
            this.labelHeadMaskChannel.Size = new System.Drawing.Size(35, 15);
            this.labelHeadMaskChannel.TabIndex = 96;
            this.labelHeadMaskChannel.Text = "Ch";
            this.labelHeadMaskChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelA
            // 
            this.labelMaskChannelA.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskChannelA.Location = new System.Drawing.Point(458, 15);
            this.labelMaskChannelA.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelA.Name = "labelMaskChannelA";
            this.labelMaskChannelA.Size = new System.Drawing.Size(28, 16);
            this.labelMaskChannelA.TabIndex = 97;
            this.labelMaskChannelA.Text = "A";
            this.labelMaskChannelA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelB
            // 
            this.labelMaskChannelB.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskChannelB.Location = new System.Drawing.Point(458, 31);
            this.labelMaskChannelB.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelB.Name = "labelMaskChannelB";
            this.labelMaskChannelB.Size = new System.Drawing.Size(28, 16);
            this.labelMaskChannelB.TabIndex = 98;
            this.labelMaskChannelB.Text = "B";
            this.labelMaskChannelB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelC
            // 
            this.labelMaskChannelC.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskChannelC.Location = new System.Drawing.Point(458, 47);
            this.labelMaskChannelC.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelC.Name = "labelMaskChannelC";
            this.labelMaskChannelC.Size = new System.Drawing.Size(28, 16);
            this.labelMaskChannelC.TabIndex = 99;
            this.labelMaskChannelC.Text = "C";
            this.labelMaskChannelC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelD
            // 
            this.labelMaskChannelD.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelMaskChannelD.Location = new System.Drawing.Point(458, 63);
            this.labelMaskChannelD.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelD.Name = "labelMaskChannelD";
            this.labelMaskChannelD.Size = new System.Drawing.Size(28, 16);
            this.labelMaskChannelD.TabIndex = 100;
            this.labelMaskChannelD.Text = "D";
            this.labelMaskChannelD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHitType
            // 
            this.labelHitType.BackColor = System.Drawing.Color.Transparent;
            this.labelHitType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelHitType.Location = new System.Drawing.Point(345, 79);
            this.labelHitType.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelHitType.Name = "labelHitType";
            this.labelHitType.Size = new System.Drawing.Size(143, 16);
            this.labelHitType.TabIndex = 101;
            this.labelHitType.Text = "Hit Count";
            this.labelHitType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueHitThreshold
            // 
            this.valueHitThreshold.BackColor = System.Drawing.Color.Transparent;
            this.valueHitThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.valueHitThreshold.Location = new System.Drawing.Point(485, 79);
            this.valueHitThreshold.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueHitThreshold.Name = "valueHitThreshold";
            this.valueHitThreshold.Size = new System.Drawing.Size(90, 16);
            this.valueHitThreshold.TabIndex = 102;
            this.valueHitThreshold.Text = "N/A";
            this.valueHitThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCorrectedState
            // 
            this.labelCorrectedState.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrectedState.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, (byte)(0));
            this.labelCorrectedState.ForeColor = System.Drawing.Color.Red;
            this.labelCorrectedState.Location = new System.Drawing.Point(164, 9);
            this.labelCorrectedState.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrectedState.Name = "labelCorrectedState";
            this.labelCorrectedState.Size = new System.Drawing.Size(178, 17);
            this.labelCorrectedState.TabIndex = 103;
            this.labelCorrectedState.Text = "*1 Corrected *2 Fixed";
            this.labelCorrectedState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasurementAmplitudeTimeMaskTestAll
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelCorrectedState);
            this.Controls.Add(this.valueHitThreshold);
            this.Controls.Add(this.labelHitType);
            this.Controls.Add(this.labelMaskChannelD);
            this.Controls.Add(this.labelMaskChannelC);
            this.Controls.Add(this.labelMaskChannelB);
            this.Controls.Add(this.labelMaskChannelA);
            this.Controls.Add(this.labelHeadMaskChannel);
            this.Controls.Add(this.labelQEye2);
            this.Controls.Add(this.labelQEye1);
            this.Controls.Add(this.labelQEye4);
            this.Controls.Add(this.labelQEye3);
            this.Controls.Add(this.labelIcon8);
            this.Controls.Add(this.labelIcon7);
            this.Controls.Add(this.labelIcon6);
            this.Controls.Add(this.labelIcon5);
            this.Controls.Add(this.labelIcon4);
            this.Controls.Add(this.labelIcon3);
            this.Controls.Add(this.labelIcon2);
            this.Controls.Add(this.labelIcon1);
            this.Controls.Add(this.labelRestrictionEnabled);
            this.Controls.Add(this.labelMaskTestTitle);
            this.Controls.Add(this.labelCurrentMaskName);
            this.Controls.Add(this.labelCurrentMask);
            this.Controls.Add(this.labelMaskMargin);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelHeadCurrent);
            this.Controls.Add(this.labelHeadChannel);
            this.Controls.Add(this.labelMaskValueChD);
            this.Controls.Add(this.labelMaskValueChC);
            this.Controls.Add(this.labelMaskValueChB);
            this.Controls.Add(this.labelMaskValueChA);
            this.Controls.Add(this.valueCurrent8);
            this.Controls.Add(this.valueCurrent7);
            this.Controls.Add(this.valueCurrent6);
            this.Controls.Add(this.valueCurrent5);
            this.Controls.Add(this.valueCurrent4);
            this.Controls.Add(this.valueCurrent3);
            this.Controls.Add(this.valueCurrent2);
            this.Controls.Add(this.valueCurrent1);
            this.Controls.Add(this.labelCorrected8);
            this.Controls.Add(this.labelCorrected7);
            this.Controls.Add(this.labelCorrected6);
            this.Controls.Add(this.labelCorrected5);
            this.Controls.Add(this.labelCorrected4);
            this.Controls.Add(this.labelCorrected3);
            this.Controls.Add(this.labelCorrected2);
            this.Controls.Add(this.labelCorrected1);
            this.Controls.Add(this.labelMeas8);
            this.Controls.Add(this.labelMeas7);
            this.Controls.Add(this.labelMeas6);
            this.Controls.Add(this.labelMeas5);
            this.Controls.Add(this.labelMeas4);
            this.Controls.Add(this.labelMeas3);
            this.Controls.Add(this.labelMeas2);
            this.Controls.Add(this.labelMeas1);
            this.Controls.Add(this.labelUnit8);
            this.Controls.Add(this.labelUnit7);
            this.Controls.Add(this.labelUnit6);
            this.Controls.Add(this.labelUnit5);
            this.Controls.Add(this.labelUnit4);
            this.Controls.Add(this.labelUnit3);
            this.Controls.Add(this.labelUnit2);
            this.Controls.Add(this.labelUnit1);
            this.Controls.Add(this.labelChannel8);
            this.Controls.Add(this.labelChannel7);
            this.Controls.Add(this.labelChannel6);
            this.Controls.Add(this.labelChannel5);
            this.Controls.Add(this.labelChannel4);
            this.Controls.Add(this.labelChannel3);
            this.Controls.Add(this.labelChannel2);
            this.Controls.Add(this.labelChannel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeasurementAmplitudeTimeMaskTestAll";
            this.Size = new System.Drawing.Size(633, 186);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MeasurementAmplitudeTimeMask_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
