/*
 * Builds a fixed eight-row measurement table under a row of column headings, then hands its label
 * references to list fields declared in MeasurementAmplitudeTimeBase. Each row has name, channel,
 * current, average, std dev, min, max and unit labels, plus icon and correction marks. Shared base
 * code can therefore fill, show or hide a row by index without knowing the concrete label names.
 * The constructor must call InitializeComponent before building the lists, and painting is handed
 * on to an inherited routine.
 */
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    internal class MeasurementAmplitudeTime : MeasurementAmplitudeTimeBase
    {
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it and only
        /// base.Dispose runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The heading labels are private and in no list, so inherited list-driven code never
        /// touches them; the designer never hides them.
        /// </summary>
        private Label labelHeadChannel;
        private Label labelHeadCurrent;
        private Label labelHeadAverage;
        private Label labelHeadStdDev;
        private Label labelHeadMin;
        private Label labelHeadMax;
        /// <summary>
        /// The numbered row labels belong to table row 1 to 8, and the designer hides all of them,
        /// so a row shows only when other code makes it visible.
        /// </summary>
        internal Label labelMeas2;
        internal Label valueCurrent1;
        internal Label valueCurrent2;
        internal Label labelMeas1;
        internal Label labelUnit1;
        internal Label labelUnit2;
        internal Label valueAverage2;
        internal Label valueAverage1;
        internal Label valueStdDev2;
        internal Label valueStdDev1;
        internal Label labelChannel1;
        internal Label labelChannel2;
        internal Label labelMeas3;
        internal Label labelMeas4;
        internal Label labelChannel3;
        internal Label valueCurrent3;
        internal Label valueAverage3;
        internal Label valueStdDev3;
        internal Label labelUnit3;
        internal Label labelChannel4;
        internal Label valueCurrent4;
        internal Label valueAverage4;
        internal Label valueStdDev4;
        internal Label labelUnit4;
        internal Label valueMin2;
        internal Label valueMin3;
        internal Label valueMin4;
        internal Label valueMin1;
        internal Label valueMax2;
        internal Label valueMax3;
        internal Label valueMax4;
        internal Label valueMax1;
        internal Label labelTitle;
        internal Label labelQEye1;
        internal Label labelCorrected1;
        internal Label labelCorrected2;
        internal Label labelCorrected3;
        internal Label labelCorrected4;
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
        internal Label valueMax5;
        internal Label valueMin5;
        internal Label valueMax8;
        internal Label valueStdDev5;
        internal Label valueMin8;
        internal Label valueMax7;
        internal Label valueStdDev8;
        internal Label valueMin7;
        internal Label valueMax6;
        internal Label valueStdDev7;
        internal Label valueMin6;
        internal Label valueStdDev6;
        internal Label valueAverage5;
        internal Label valueAverage8;
        internal Label valueAverage7;
        internal Label valueCurrent8;
        internal Label valueAverage6;
        internal Label valueCurrent7;
        internal Label valueCurrent5;
        internal Label valueCurrent6;
        internal Label labelChannel8;
        internal Label labelChannel7;
        internal Label labelChannel6;
        internal Label labelChannel5;
        internal Label labelMeas5;
        internal Label labelIcon1;
        internal Label labelIcon2;
        internal Label labelIcon3;
        internal Label labelIcon4;
        internal Label labelIcon5;
        internal Label labelIcon6;
        internal Label labelIcon7;
        internal Label labelIcon8;
        internal Label labelQEye2;
        internal Label labelQEye3;
        internal Label labelQEye4;
        internal Label labelCorrectedState;

        public MeasurementAmplitudeTime()
        {
            // This must come first: before it every label field is null, and the lists below would
            // be filled with nulls.
            InitializeComponent();

            // Keeps the panel from taking focus as a selectable control.
            this.SetStyle(ControlStyles.Selectable, false);

            // Holds one inner list per row, with index 0 for row 1. The inner order is name,
            // channel, average, current, max, min, std dev, unit, which is not the on-screen
            // column order (current sits left of average), so positional access into an inner list
            // must follow this order. Icon and corrected marks are left out, so whole-row
            // operations on this list do not reach them.
            controlList = new System.Collections.Generic.List<System.Collections.Generic.List<Control>>()
            {
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas1,
                    labelChannel1,
                    valueAverage1,
                    valueCurrent1,
                    valueMax1,
                    valueMin1,
                    valueStdDev1,
                    labelUnit1,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas2,
                    labelChannel2,
                    valueAverage2,
                    valueCurrent2,
                    valueMax2,
                    valueMin2,
                    valueStdDev2,
                    labelUnit2,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas3,
                    labelChannel3,
                    valueAverage3,
                    valueCurrent3,
                    valueMax3,
                    valueMin3,
                    valueStdDev3,
                    labelUnit3,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas4,
                    labelChannel4,
                    valueAverage4,
                    valueCurrent4,
                    valueMax4,
                    valueMin4,
                    valueStdDev4,
                    labelUnit4,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas5,
                    labelChannel5,
                    valueAverage5,
                    valueCurrent5,
                    valueMax5,
                    valueMin5,
                    valueStdDev5,
                    labelUnit5,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas6,
                    labelChannel6,
                    valueAverage6,
                    valueCurrent6,
                    valueMax6,
                    valueMin6,
                    valueStdDev6,
                    labelUnit6,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas7,
                    labelChannel7,
                    valueAverage7,
                    valueCurrent7,
                    valueMax7,
                    valueMin7,
                    valueStdDev7,
                    labelUnit7,
                },
                new System.Collections.Generic.List<Control>()
                {
                    labelMeas8,
                    labelChannel8,
                    valueAverage8,
                    valueCurrent8,
                    valueMax8,
                    valueMin8,
                    valueStdDev8,
                    labelUnit8,
                },
            };

            // This and the following per-kind lists run parallel to controlList, with index i
            // always meaning row i+1.
            nameControlList = new System.Collections.Generic.List<Control>()
            {
                labelMeas1,
                labelMeas2,
                labelMeas3,
                labelMeas4,
                labelMeas5,
                labelMeas6,
                labelMeas7,
                labelMeas8,
            };

            iconControlList = new System.Collections.Generic.List<Control>()
            {
                labelIcon1,
                labelIcon2,
                labelIcon3,
                labelIcon4,
                labelIcon5,
                labelIcon6,
                labelIcon7,
                labelIcon8,
            };

            correctedControlList = new System.Collections.Generic.List<Control>()
            {
                labelCorrected1,
                labelCorrected2,
                labelCorrected3,
                labelCorrected4,
                labelCorrected5,
                labelCorrected6,
                labelCorrected7,
                labelCorrected8,
            };

            channelControlList = new System.Collections.Generic.List<Control>()
            {
                labelChannel1,
                labelChannel2,
                labelChannel3,
                labelChannel4,
                labelChannel5,
                labelChannel6,
                labelChannel7,
                labelChannel8,
            };

            unitControlList = new System.Collections.Generic.List<Control>()
            {
                labelUnit1,
                labelUnit2,
                labelUnit3,
                labelUnit4,
                labelUnit5,
                labelUnit6,
                labelUnit7,
                labelUnit8,
            };

            // Each statistic column is its own list, indexed by row; for example
            // currentControlList[2] is valueCurrent3, placed at y 76.
            averageControlList = new System.Collections.Generic.List<Label>() { valueAverage1, valueAverage2, valueAverage3, valueAverage4, valueAverage5, valueAverage6, valueAverage7, valueAverage8, };
            currentControlList = new System.Collections.Generic.List<Label>() { valueCurrent1, valueCurrent2, valueCurrent3, valueCurrent4, valueCurrent5, valueCurrent6, valueCurrent7, valueCurrent8, };
            maxControlList = new System.Collections.Generic.List<Label>() { valueMax1, valueMax2, valueMax3, valueMax4, valueMax5, valueMax6, valueMax7, valueMax8, };
            minControlList = new System.Collections.Generic.List<Label>() { valueMin1, valueMin2, valueMin3, valueMin4, valueMin5, valueMin6, valueMin7, valueMin8, };
            stdDevControlList = new System.Collections.Generic.List<Label>() { valueStdDev1, valueStdDev2, valueStdDev3, valueStdDev4, valueStdDev5, valueStdDev6, valueStdDev7, valueStdDev8, };

            // These four labels form a 2×2 block: 1 and 2 sit at y 15, 3 and 4 at y 28, each pair
            // at x 8 and 88.
            labelBaseQEye1 = labelQEye1;
            labelBaseQEye2 = labelQEye2;
            labelBaseQEye3 = labelQEye3;
            labelBaseQEye4 = labelQEye4;
            // Unlike the per-row corrected marks, this header label is not hidden by the designer,
            // so it shows from the start.
            labelCorrectedHeader = labelCorrectedState;

            // Clears the designer placeholder text "Icon" so the icon labels show nothing until
            // their content is set elsewhere.
            iconControlList.ForEach(control =>
            {
                control.Text = "";
            });

            // The designer makes the title transparent; this copies the panel's colour once, so a
            // later BackColor change on the panel does not carry over to the title.
            labelTitle.BackColor = this.BackColor;
        }

        /// <summary>
        /// Always reports AmplitudeTime, whatever the rows currently show.
        /// </summary>
        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.AmplitudeTime;
        }

        /// <summary>
        /// Subscribed at the end of InitializeComponent, this handler forwards every Paint event
        /// unchanged to the inherited name-line painter.
        /// </summary>
        private void MeasurementAmplitudeTime_Paint(object sender, PaintEventArgs e)
        {
            this.MeasurementAmplitudeTimeBase_NameLine_Paint(sender, e);
        }

        /// <summary>
        /// Frees designer components, when any exist, only on an explicit dispose, then always lets
        /// the base class release the child labels and the handle.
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
        /// Places every label at fixed pixels with AutoScaleMode None, so nothing rescales. Row n
        /// has its top at 42 + 17·(n−1): row 8 → 42 + 119 = 161. The value columns start at x 208,
        /// 278, 348, 418 and 488, each 70 wide, so they touch end to end, and the units sit at x
        /// 563 inside the 633×186 panel. Layout is suspended while properties are set and resumed
        /// without forcing a pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.labelMeas2 = new System.Windows.Forms.Label();
            this.valueCurrent1 = new System.Windows.Forms.Label();
            this.valueCurrent2 = new System.Windows.Forms.Label();
            this.labelMeas1 = new System.Windows.Forms.Label();
            this.labelHeadChannel = new System.Windows.Forms.Label();
            this.valueAverage2 = new System.Windows.Forms.Label();
            this.valueAverage1 = new System.Windows.Forms.Label();
            this.valueStdDev2 = new System.Windows.Forms.Label();
            this.valueStdDev1 = new System.Windows.Forms.Label();
            this.labelChannel1 = new System.Windows.Forms.Label();
            this.labelChannel2 = new System.Windows.Forms.Label();
            this.labelHeadCurrent = new System.Windows.Forms.Label();
            this.labelHeadAverage = new System.Windows.Forms.Label();
            this.labelHeadStdDev = new System.Windows.Forms.Label();
            this.labelMeas3 = new System.Windows.Forms.Label();
            this.labelMeas4 = new System.Windows.Forms.Label();
            this.labelChannel3 = new System.Windows.Forms.Label();
            this.valueCurrent3 = new System.Windows.Forms.Label();
            this.valueAverage3 = new System.Windows.Forms.Label();
            this.valueStdDev3 = new System.Windows.Forms.Label();
            this.labelUnit3 = new System.Windows.Forms.Label();
            this.labelChannel4 = new System.Windows.Forms.Label();
            this.valueCurrent4 = new System.Windows.Forms.Label();
            this.valueAverage4 = new System.Windows.Forms.Label();
            this.valueStdDev4 = new System.Windows.Forms.Label();
            this.labelUnit4 = new System.Windows.Forms.Label();
            this.labelHeadMin = new System.Windows.Forms.Label();
            this.valueMin2 = new System.Windows.Forms.Label();
            this.valueMin3 = new System.Windows.Forms.Label();
            this.valueMin4 = new System.Windows.Forms.Label();
            this.valueMin1 = new System.Windows.Forms.Label();
            this.labelHeadMax = new System.Windows.Forms.Label();
            this.valueMax2 = new System.Windows.Forms.Label();
            this.valueMax3 = new System.Windows.Forms.Label();
            this.valueMax4 = new System.Windows.Forms.Label();
            this.valueMax1 = new System.Windows.Forms.Label();
            this.labelQEye1 = new System.Windows.Forms.Label();
            this.labelCorrected1 = new System.Windows.Forms.Label();
            this.labelCorrected2 = new System.Windows.Forms.Label();
            this.labelCorrected3 = new System.Windows.Forms.Label();
            this.labelCorrected4 = new System.Windows.Forms.Label();
            this.labelCorrected8 = new System.Windows.Forms.Label();
            this.labelCorrected7 = new System.Windows.Forms.Label();
            this.labelCorrected6 = new System.Windows.Forms.Label();
            this.labelCorrected5 = new System.Windows.Forms.Label();
            this.labelUnit5 = new System.Windows.Forms.Label();
            this.labelUnit8 = new System.Windows.Forms.Label();
            this.labelUnit7 = new System.Windows.Forms.Label();
            this.labelUnit6 = new System.Windows.Forms.Label();
            this.labelMeas8 = new System.Windows.Forms.Label();
            this.labelMeas7 = new System.Windows.Forms.Label();
            this.labelMeas6 = new System.Windows.Forms.Label();
            this.valueMax5 = new System.Windows.Forms.Label();
            this.valueMin5 = new System.Windows.Forms.Label();
            this.valueMax8 = new System.Windows.Forms.Label();
            this.valueStdDev5 = new System.Windows.Forms.Label();
            this.valueMin8 = new System.Windows.Forms.Label();
            this.valueMax7 = new System.Windows.Forms.Label();
            this.valueStdDev8 = new System.Windows.Forms.Label();
            this.valueMin7 = new System.Windows.Forms.Label();
            this.valueMax6 = new System.Windows.Forms.Label();
            this.valueStdDev7 = new System.Windows.Forms.Label();
            this.valueMin6 = new System.Windows.Forms.Label();
            this.valueStdDev6 = new System.Windows.Forms.Label();
            this.valueAverage5 = new System.Windows.Forms.Label();
            this.valueAverage8 = new System.Windows.Forms.Label();
            this.valueAverage7 = new System.Windows.Forms.Label();
            this.valueCurrent8 = new System.Windows.Forms.Label();
            this.valueAverage6 = new System.Windows.Forms.Label();
            this.valueCurrent7 = new System.Windows.Forms.Label();
            this.valueCurrent5 = new System.Windows.Forms.Label();
            this.valueCurrent6 = new System.Windows.Forms.Label();
            this.labelChannel8 = new System.Windows.Forms.Label();
            this.labelChannel7 = new System.Windows.Forms.Label();
            this.labelChannel6 = new System.Windows.Forms.Label();
            this.labelChannel5 = new System.Windows.Forms.Label();
            this.labelMeas5 = new System.Windows.Forms.Label();
            this.labelIcon1 = new System.Windows.Forms.Label();
            this.labelIcon2 = new System.Windows.Forms.Label();
            this.labelIcon3 = new System.Windows.Forms.Label();
            this.labelIcon4 = new System.Windows.Forms.Label();
            this.labelIcon5 = new System.Windows.Forms.Label();
            this.labelIcon6 = new System.Windows.Forms.Label();
            this.labelIcon7 = new System.Windows.Forms.Label();
            this.labelIcon8 = new System.Windows.Forms.Label();
            this.labelQEye2 = new System.Windows.Forms.Label();
            this.labelQEye3 = new System.Windows.Forms.Label();
            this.labelQEye4 = new System.Windows.Forms.Label();
            this.labelCorrectedState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 0);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 16);
            this.labelTitle.TabIndex = 38;
            this.labelTitle.Text = "Amplitude/Time";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnit1
            // 
            this.labelUnit1.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit1.Location = new System.Drawing.Point(563, 42);
            this.labelUnit1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit1.Name = "labelUnit1";
            this.labelUnit1.Size = new System.Drawing.Size(63, 14);
            this.labelUnit1.TabIndex = 33;
            this.labelUnit1.Text = "U1";
            this.labelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit1.Visible = false;
            // 
            // labelUnit2
            // 
            this.labelUnit2.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit2.Location = new System.Drawing.Point(563, 59);
            this.labelUnit2.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit2.Name = "labelUnit2";
            this.labelUnit2.Size = new System.Drawing.Size(63, 14);
            this.labelUnit2.TabIndex = 31;
            this.labelUnit2.Text = "U2";
            this.labelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit2.Visible = false;
            // 
            // labelMeas2
            // 
            this.labelMeas2.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas2.Location = new System.Drawing.Point(8, 59);
            this.labelMeas2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas2.Name = "labelMeas2";
            this.labelMeas2.Size = new System.Drawing.Size(182, 17);
            this.labelMeas2.TabIndex = 30;
            this.labelMeas2.Text = "Measurement 2";
            this.labelMeas2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas2.Visible = false;
            // 
            // valueCurrent1
            // 
            this.valueCurrent1.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent1.Location = new System.Drawing.Point(208, 42);
            this.valueCurrent1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent1.Name = "valueCurrent1";
            this.valueCurrent1.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent1.TabIndex = 14;
            this.valueCurrent1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent1.Visible = false;
            // 
            // valueCurrent2
            // 
            this.valueCurrent2.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent2.Location = new System.Drawing.Point(208, 59);
            this.valueCurrent2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent2.Name = "valueCurrent2";
            this.valueCurrent2.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent2.TabIndex = 20;
            this.valueCurrent2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent2.Visible = false;
            // 
            // labelMeas1
            // 
            this.labelMeas1.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas1.Location = new System.Drawing.Point(8, 42);
            this.labelMeas1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMeas1.Name = "labelMeas1";
            this.labelMeas1.Size = new System.Drawing.Size(182, 17);
            this.labelMeas1.TabIndex = 17;
            this.labelMeas1.Text = "Measurement 1";
            this.labelMeas1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas1.Visible = false;
            // 
            // labelHeadChannel
            // 
            this.labelHeadChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadChannel.Location = new System.Drawing.Point(167, 25);
            this.labelHeadChannel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadChannel.Name = "labelHeadChannel";
            this.labelHeadChannel.Size = new System.Drawing.Size(41, 16);
            this.labelHeadChannel.TabIndex = 17;
            this.labelHeadChannel.Text = "Ch";
            this.labelHeadChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueAverage2
            // 
            this.valueAverage2.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage2.Location = new System.Drawing.Point(278, 59);
            this.valueAverage2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage2.Name = "valueAverage2";
            this.valueAverage2.Size = new System.Drawing.Size(70, 17);
            this.valueAverage2.TabIndex = 20;
            this.valueAverage2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage2.Visible = false;
            // 
            // valueAverage1
            // 
            this.valueAverage1.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage1.Location = new System.Drawing.Point(278, 42);
            this.valueAverage1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage1.Name = "valueAverage1";
            this.valueAverage1.Size = new System.Drawing.Size(70, 17);
            this.valueAverage1.TabIndex = 14;
            this.valueAverage1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage1.Visible = false;
            // 
            // valueStdDev2
            // 
            this.valueStdDev2.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev2.Location = new System.Drawing.Point(348, 59);
            this.valueStdDev2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev2.Name = "valueStdDev2";
            this.valueStdDev2.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev2.TabIndex = 20;
            this.valueStdDev2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev2.Visible = false;
            // 
            // valueStdDev1
            // 
            this.valueStdDev1.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev1.Location = new System.Drawing.Point(348, 42);
            this.valueStdDev1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev1.Name = "valueStdDev1";
            this.valueStdDev1.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev1.TabIndex = 14;
            this.valueStdDev1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev1.Visible = false;
            // 
            // labelChannel1
            // 
            this.labelChannel1.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel1.Location = new System.Drawing.Point(190, 42);
            this.labelChannel1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelChannel1.Name = "labelChannel1";
            this.labelChannel1.Size = new System.Drawing.Size(17, 17);
            this.labelChannel1.TabIndex = 17;
            this.labelChannel1.Text = "A";
            this.labelChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel1.Visible = false;
            // 
            // labelChannel2
            // 
            this.labelChannel2.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel2.Location = new System.Drawing.Point(190, 59);
            this.labelChannel2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel2.Name = "labelChannel2";
            this.labelChannel2.Size = new System.Drawing.Size(17, 17);
            this.labelChannel2.TabIndex = 17;
            this.labelChannel2.Text = "B";
            this.labelChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel2.Visible = false;
            // 
            // labelHeadCurrent
            // 
            this.labelHeadCurrent.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadCurrent.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadCurrent.Location = new System.Drawing.Point(205, 25);
            this.labelHeadCurrent.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadCurrent.Name = "labelHeadCurrent";
            this.labelHeadCurrent.Size = new System.Drawing.Size(73, 17);
            this.labelHeadCurrent.TabIndex = 17;
            this.labelHeadCurrent.Text = "Current";
            this.labelHeadCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHeadAverage
            // 
            this.labelHeadAverage.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAverage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAverage.Location = new System.Drawing.Point(275, 25);
            this.labelHeadAverage.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadAverage.Name = "labelHeadAverage";
            this.labelHeadAverage.Size = new System.Drawing.Size(73, 17);
            this.labelHeadAverage.TabIndex = 17;
            this.labelHeadAverage.Text = "Average";
            this.labelHeadAverage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHeadStdDev
            // 
            this.labelHeadStdDev.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadStdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadStdDev.Location = new System.Drawing.Point(345, 25);
            this.labelHeadStdDev.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadStdDev.Name = "labelHeadStdDev";
            this.labelHeadStdDev.Size = new System.Drawing.Size(73, 17);
            this.labelHeadStdDev.TabIndex = 17;
            this.labelHeadStdDev.Text = "Std Dev";
            this.labelHeadStdDev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMeas3
            // 
            this.labelMeas3.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas3.Location = new System.Drawing.Point(8, 76);
            this.labelMeas3.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas3.Name = "labelMeas3";
            this.labelMeas3.Size = new System.Drawing.Size(182, 17);
            this.labelMeas3.TabIndex = 30;
            this.labelMeas3.Text = "Measurement 3";
            this.labelMeas3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas3.Visible = false;
            // 
            // labelMeas4
            // 
            this.labelMeas4.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas4.Location = new System.Drawing.Point(8, 93);
            this.labelMeas4.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas4.Name = "labelMeas4";
            this.labelMeas4.Size = new System.Drawing.Size(182, 17);
            this.labelMeas4.TabIndex = 30;
            this.labelMeas4.Text = "Measurement 4";
            this.labelMeas4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas4.Visible = false;
            // 
            // labelChannel3
            // 
            this.labelChannel3.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel3.Location = new System.Drawing.Point(190, 76);
            this.labelChannel3.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel3.Name = "labelChannel3";
            this.labelChannel3.Size = new System.Drawing.Size(17, 17);
            this.labelChannel3.TabIndex = 17;
            this.labelChannel3.Text = "A";
            this.labelChannel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel3.Visible = false;
            // 
            // valueCurrent3
            // 
            this.valueCurrent3.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent3.Location = new System.Drawing.Point(208, 76);
            this.valueCurrent3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent3.Name = "valueCurrent3";
            this.valueCurrent3.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent3.TabIndex = 20;
            this.valueCurrent3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent3.Visible = false;
            // 
            // valueAverage3
            // 
            this.valueAverage3.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage3.Location = new System.Drawing.Point(278, 76);
            this.valueAverage3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage3.Name = "valueAverage3";
            this.valueAverage3.Size = new System.Drawing.Size(70, 17);
            this.valueAverage3.TabIndex = 20;
            this.valueAverage3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage3.Visible = false;
            // 
            // valueStdDev3
            // 
            this.valueStdDev3.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev3.Location = new System.Drawing.Point(348, 76);
            this.valueStdDev3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev3.Name = "valueStdDev3";
            this.valueStdDev3.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev3.TabIndex = 20;
            this.valueStdDev3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev3.Visible = false;
            // 
            // labelUnit3
            // 
            this.labelUnit3.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit3.Location = new System.Drawing.Point(563, 76);
            this.labelUnit3.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit3.Name = "labelUnit3";
            this.labelUnit3.Size = new System.Drawing.Size(63, 14);
            this.labelUnit3.TabIndex = 31;
            this.labelUnit3.Text = "U3";
            this.labelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit3.Visible = false;
            // 
            // labelChannel4
            // 
            this.labelChannel4.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel4.Location = new System.Drawing.Point(190, 93);
            this.labelChannel4.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel4.Name = "labelChannel4";
            this.labelChannel4.Size = new System.Drawing.Size(17, 17);
            this.labelChannel4.TabIndex = 17;
            this.labelChannel4.Text = "B";
            this.labelChannel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel4.Visible = false;
            // 
            // valueCurrent4
            // 
            this.valueCurrent4.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent4.Location = new System.Drawing.Point(208, 93);
            this.valueCurrent4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent4.Name = "valueCurrent4";
            this.valueCurrent4.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent4.TabIndex = 20;
            this.valueCurrent4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent4.Visible = false;
            // 
            // valueAverage4
            // 
            this.valueAverage4.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage4.Location = new System.Drawing.Point(278, 93);
            this.valueAverage4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage4.Name = "valueAverage4";
            this.valueAverage4.Size = new System.Drawing.Size(70, 17);
            this.valueAverage4.TabIndex = 20;
            this.valueAverage4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage4.Visible = false;
            // 
            // valueStdDev4
            // 
            this.valueStdDev4.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev4.Location = new System.Drawing.Point(348, 93);
            this.valueStdDev4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev4.Name = "valueStdDev4";
            this.valueStdDev4.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev4.TabIndex = 20;
            this.valueStdDev4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev4.Visible = false;
            // 
            // labelUnit4
            // 
            this.labelUnit4.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit4.Location = new System.Drawing.Point(563, 93);
            this.labelUnit4.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit4.Name = "labelUnit4";
            this.labelUnit4.Size = new System.Drawing.Size(63, 14);
            this.labelUnit4.TabIndex = 31;
            this.labelUnit4.Text = "U4";
            this.labelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit4.Visible = false;
            // 
            // labelHeadMin
            // 
            this.labelHeadMin.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadMin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadMin.Location = new System.Drawing.Point(415, 25);
            this.labelHeadMin.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadMin.Name = "labelHeadMin";
            this.labelHeadMin.Size = new System.Drawing.Size(73, 17);
            this.labelHeadMin.TabIndex = 17;
            this.labelHeadMin.Text = "Min";
            this.labelHeadMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valueMin2
            // 
            this.valueMin2.BackColor = System.Drawing.Color.Transparent;
            this.valueMin2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin2.Location = new System.Drawing.Point(418, 59);
            this.valueMin2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin2.Name = "valueMin2";
            this.valueMin2.Size = new System.Drawing.Size(70, 17);
            this.valueMin2.TabIndex = 20;
            this.valueMin2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin2.Visible = false;
            // 
            // valueMin3
            // 
            this.valueMin3.BackColor = System.Drawing.Color.Transparent;
            this.valueMin3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin3.Location = new System.Drawing.Point(418, 76);
            this.valueMin3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin3.Name = "valueMin3";
            this.valueMin3.Size = new System.Drawing.Size(70, 17);
            this.valueMin3.TabIndex = 20;
            this.valueMin3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin3.Visible = false;
            // 
            // valueMin4
            // 
            this.valueMin4.BackColor = System.Drawing.Color.Transparent;
            this.valueMin4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin4.Location = new System.Drawing.Point(418, 93);
            this.valueMin4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin4.Name = "valueMin4";
            this.valueMin4.Size = new System.Drawing.Size(70, 17);
            this.valueMin4.TabIndex = 20;
            this.valueMin4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin4.Visible = false;
            // 
            // valueMin1
            // 
            this.valueMin1.BackColor = System.Drawing.Color.Transparent;
            this.valueMin1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin1.Location = new System.Drawing.Point(418, 42);
            this.valueMin1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin1.Name = "valueMin1";
            this.valueMin1.Size = new System.Drawing.Size(70, 17);
            this.valueMin1.TabIndex = 14;
            this.valueMin1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin1.Visible = false;
            // 
            // labelHeadMax
            // 
            this.labelHeadMax.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadMax.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadMax.Location = new System.Drawing.Point(485, 25);
            this.labelHeadMax.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadMax.Name = "labelHeadMax";
            this.labelHeadMax.Size = new System.Drawing.Size(73, 17);
            this.labelHeadMax.TabIndex = 17;
            this.labelHeadMax.Text = "Max";
            this.labelHeadMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valueMax2
            // 
            this.valueMax2.BackColor = System.Drawing.Color.Transparent;
            this.valueMax2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax2.Location = new System.Drawing.Point(488, 59);
            this.valueMax2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax2.Name = "valueMax2";
            this.valueMax2.Size = new System.Drawing.Size(70, 17);
            this.valueMax2.TabIndex = 20;
            this.valueMax2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax2.Visible = false;
            // 
            // valueMax3
            // 
            this.valueMax3.BackColor = System.Drawing.Color.Transparent;
            this.valueMax3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax3.Location = new System.Drawing.Point(488, 76);
            this.valueMax3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax3.Name = "valueMax3";
            this.valueMax3.Size = new System.Drawing.Size(70, 17);
            this.valueMax3.TabIndex = 20;
            this.valueMax3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax3.Visible = false;
            // 
            // valueMax4
            // 
            this.valueMax4.BackColor = System.Drawing.Color.Transparent;
            this.valueMax4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax4.Location = new System.Drawing.Point(488, 93);
            this.valueMax4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax4.Name = "valueMax4";
            this.valueMax4.Size = new System.Drawing.Size(70, 17);
            this.valueMax4.TabIndex = 20;
            this.valueMax4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax4.Visible = false;
            // 
            // valueMax1
            // 
            this.valueMax1.BackColor = System.Drawing.Color.Transparent;
            this.valueMax1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax1.Location = new System.Drawing.Point(488, 42);
            this.valueMax1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax1.Name = "valueMax1";
            this.valueMax1.Size = new System.Drawing.Size(70, 17);
            this.valueMax1.TabIndex = 14;
            this.valueMax1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax1.Visible = false;
            // 
            // labelQEye1
            // 
            this.labelQEye1.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye1.ForeColor = System.Drawing.Color.Red;
            this.labelQEye1.Location = new System.Drawing.Point(8, 15);
            this.labelQEye1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelQEye1.Name = "labelQEye1";
            this.labelQEye1.Size = new System.Drawing.Size(80, 13);
            this.labelQEye1.TabIndex = 39;
            this.labelQEye1.Text = "CHA PAM4?";
            this.labelQEye1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye1.Visible = false;
            // 
            // labelCorrected1
            // 
            this.labelCorrected1.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected1.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected1.Location = new System.Drawing.Point(142, 42);
            this.labelCorrected1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected1.Name = "labelCorrected1";
            this.labelCorrected1.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected1.TabIndex = 40;
            this.labelCorrected1.Text = "*1";
            this.labelCorrected1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected1.Visible = false;
            // 
            // labelCorrected2
            // 
            this.labelCorrected2.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected2.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected2.Location = new System.Drawing.Point(142, 59);
            this.labelCorrected2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected2.Name = "labelCorrected2";
            this.labelCorrected2.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected2.TabIndex = 40;
            this.labelCorrected2.Text = "*1";
            this.labelCorrected2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected2.Visible = false;
            // 
            // labelCorrected3
            // 
            this.labelCorrected3.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected3.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected3.Location = new System.Drawing.Point(142, 76);
            this.labelCorrected3.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected3.Name = "labelCorrected3";
            this.labelCorrected3.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected3.TabIndex = 40;
            this.labelCorrected3.Text = "*1";
            this.labelCorrected3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected3.Visible = false;
            // 
            // labelCorrected4
            // 
            this.labelCorrected4.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected4.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected4.Location = new System.Drawing.Point(142, 93);
            this.labelCorrected4.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected4.Name = "labelCorrected4";
            this.labelCorrected4.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected4.TabIndex = 40;
            this.labelCorrected4.Text = "*1";
            this.labelCorrected4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected4.Visible = false;
            // 
            // labelCorrected8
            // 
            this.labelCorrected8.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected8.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected8.Location = new System.Drawing.Point(142, 161);
            this.labelCorrected8.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected8.Name = "labelCorrected8";
            this.labelCorrected8.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected8.TabIndex = 74;
            this.labelCorrected8.Text = "*Corrected";
            this.labelCorrected8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected8.Visible = false;
            // 
            // labelCorrected7
            // 
            this.labelCorrected7.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected7.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected7.Location = new System.Drawing.Point(142, 144);
            this.labelCorrected7.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected7.Name = "labelCorrected7";
            this.labelCorrected7.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected7.TabIndex = 73;
            this.labelCorrected7.Text = "*Corrected";
            this.labelCorrected7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected7.Visible = false;
            // 
            // labelCorrected6
            // 
            this.labelCorrected6.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected6.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected6.Location = new System.Drawing.Point(142, 127);
            this.labelCorrected6.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected6.Name = "labelCorrected6";
            this.labelCorrected6.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected6.TabIndex = 76;
            this.labelCorrected6.Text = "*1";
            this.labelCorrected6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected6.Visible = false;
            // 
            // labelCorrected5
            // 
            this.labelCorrected5.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected5.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected5.Location = new System.Drawing.Point(142, 110);
            this.labelCorrected5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected5.Name = "labelCorrected5";
            this.labelCorrected5.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected5.TabIndex = 75;
            this.labelCorrected5.Text = "*1";
            this.labelCorrected5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected5.Visible = false;
            // 
            // labelUnit5
            // 
            this.labelUnit5.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit5.Location = new System.Drawing.Point(563, 110);
            this.labelUnit5.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit5.Name = "labelUnit5";
            this.labelUnit5.Size = new System.Drawing.Size(63, 14);
            this.labelUnit5.TabIndex = 72;
            this.labelUnit5.Text = "U5";
            this.labelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit5.Visible = false;
            // 
            // labelUnit8
            // 
            this.labelUnit8.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit8.Location = new System.Drawing.Point(563, 161);
            this.labelUnit8.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit8.Name = "labelUnit8";
            this.labelUnit8.Size = new System.Drawing.Size(63, 14);
            this.labelUnit8.TabIndex = 69;
            this.labelUnit8.Text = "U8";
            this.labelUnit8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit8.Visible = false;
            // 
            // labelUnit7
            // 
            this.labelUnit7.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit7.Location = new System.Drawing.Point(563, 144);
            this.labelUnit7.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit7.Name = "labelUnit7";
            this.labelUnit7.Size = new System.Drawing.Size(63, 14);
            this.labelUnit7.TabIndex = 70;
            this.labelUnit7.Text = "U7";
            this.labelUnit7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit7.Visible = false;
            // 
            // labelUnit6
            // 
            this.labelUnit6.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit6.Location = new System.Drawing.Point(563, 127);
            this.labelUnit6.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit6.Name = "labelUnit6";
            this.labelUnit6.Size = new System.Drawing.Size(63, 14);
            this.labelUnit6.TabIndex = 71;
            this.labelUnit6.Text = "U6";
            this.labelUnit6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit6.Visible = false;
            // 
            // labelMeas8
            // 
            this.labelMeas8.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelMeas7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelMeas6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas6.Location = new System.Drawing.Point(8, 127);
            this.labelMeas6.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas6.Name = "labelMeas6";
            this.labelMeas6.Size = new System.Drawing.Size(182, 17);
            this.labelMeas6.TabIndex = 68;
            this.labelMeas6.Text = "Measurement 6";
            this.labelMeas6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas6.Visible = false;
            // 
            // valueMax5
            // 
            this.valueMax5.BackColor = System.Drawing.Color.Transparent;
            this.valueMax5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax5.Location = new System.Drawing.Point(488, 110);
            this.valueMax5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax5.Name = "valueMax5";
            this.valueMax5.Size = new System.Drawing.Size(70, 17);
            this.valueMax5.TabIndex = 43;
            this.valueMax5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax5.Visible = false;
            // 
            // valueMin5
            // 
            this.valueMin5.BackColor = System.Drawing.Color.Transparent;
            this.valueMin5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin5.Location = new System.Drawing.Point(418, 110);
            this.valueMin5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin5.Name = "valueMin5";
            this.valueMin5.Size = new System.Drawing.Size(70, 17);
            this.valueMin5.TabIndex = 42;
            this.valueMin5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin5.Visible = false;
            // 
            // valueMax8
            // 
            this.valueMax8.BackColor = System.Drawing.Color.Transparent;
            this.valueMax8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax8.Location = new System.Drawing.Point(488, 161);
            this.valueMax8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax8.Name = "valueMax8";
            this.valueMax8.Size = new System.Drawing.Size(70, 17);
            this.valueMax8.TabIndex = 62;
            this.valueMax8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax8.Visible = false;
            // 
            // valueStdDev5
            // 
            this.valueStdDev5.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev5.Location = new System.Drawing.Point(348, 110);
            this.valueStdDev5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev5.Name = "valueStdDev5";
            this.valueStdDev5.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev5.TabIndex = 44;
            this.valueStdDev5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev5.Visible = false;
            // 
            // valueMin8
            // 
            this.valueMin8.BackColor = System.Drawing.Color.Transparent;
            this.valueMin8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin8.Location = new System.Drawing.Point(418, 161);
            this.valueMin8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin8.Name = "valueMin8";
            this.valueMin8.Size = new System.Drawing.Size(70, 17);
            this.valueMin8.TabIndex = 61;
            this.valueMin8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin8.Visible = false;
            // 
            // valueMax7
            // 
            this.valueMax7.BackColor = System.Drawing.Color.Transparent;
            this.valueMax7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax7.Location = new System.Drawing.Point(488, 144);
            this.valueMax7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax7.Name = "valueMax7";
            this.valueMax7.Size = new System.Drawing.Size(70, 17);
            this.valueMax7.TabIndex = 63;
            this.valueMax7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax7.Visible = false;
            // 
            // valueStdDev8
            // 
            this.valueStdDev8.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev8.Location = new System.Drawing.Point(348, 161);
            this.valueStdDev8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev8.Name = "valueStdDev8";
            this.valueStdDev8.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev8.TabIndex = 65;
            this.valueStdDev8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev8.Visible = false;
            // 
            // valueMin7
            // 
            this.valueMin7.BackColor = System.Drawing.Color.Transparent;
            this.valueMin7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin7.Location = new System.Drawing.Point(418, 144);
            this.valueMin7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin7.Name = "valueMin7";
            this.valueMin7.Size = new System.Drawing.Size(70, 17);
            this.valueMin7.TabIndex = 64;
            this.valueMin7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin7.Visible = false;
            // 
            // valueMax6
            // 
            this.valueMax6.BackColor = System.Drawing.Color.Transparent;
            this.valueMax6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMax6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMax6.Location = new System.Drawing.Point(488, 127);
            this.valueMax6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMax6.Name = "valueMax6";
            this.valueMax6.Size = new System.Drawing.Size(70, 17);
            this.valueMax6.TabIndex = 60;
            this.valueMax6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMax6.Visible = false;
            // 
            // valueStdDev7
            // 
            this.valueStdDev7.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev7.Location = new System.Drawing.Point(348, 144);
            this.valueStdDev7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev7.Name = "valueStdDev7";
            this.valueStdDev7.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev7.TabIndex = 53;
            this.valueStdDev7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev7.Visible = false;
            // 
            // valueMin6
            // 
            this.valueMin6.BackColor = System.Drawing.Color.Transparent;
            this.valueMin6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMin6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMin6.Location = new System.Drawing.Point(418, 127);
            this.valueMin6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueMin6.Name = "valueMin6";
            this.valueMin6.Size = new System.Drawing.Size(70, 17);
            this.valueMin6.TabIndex = 52;
            this.valueMin6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueMin6.Visible = false;
            // 
            // valueStdDev6
            // 
            this.valueStdDev6.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev6.Location = new System.Drawing.Point(348, 127);
            this.valueStdDev6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueStdDev6.Name = "valueStdDev6";
            this.valueStdDev6.Size = new System.Drawing.Size(70, 17);
            this.valueStdDev6.TabIndex = 51;
            this.valueStdDev6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueStdDev6.Visible = false;
            // 
            // valueAverage5
            // 
            this.valueAverage5.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage5.Location = new System.Drawing.Point(278, 110);
            this.valueAverage5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage5.Name = "valueAverage5";
            this.valueAverage5.Size = new System.Drawing.Size(70, 17);
            this.valueAverage5.TabIndex = 41;
            this.valueAverage5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage5.Visible = false;
            // 
            // valueAverage8
            // 
            this.valueAverage8.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage8.Location = new System.Drawing.Point(278, 161);
            this.valueAverage8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage8.Name = "valueAverage8";
            this.valueAverage8.Size = new System.Drawing.Size(70, 17);
            this.valueAverage8.TabIndex = 54;
            this.valueAverage8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage8.Visible = false;
            // 
            // valueAverage7
            // 
            this.valueAverage7.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage7.Location = new System.Drawing.Point(278, 144);
            this.valueAverage7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage7.Name = "valueAverage7";
            this.valueAverage7.Size = new System.Drawing.Size(70, 17);
            this.valueAverage7.TabIndex = 58;
            this.valueAverage7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage7.Visible = false;
            // 
            // valueCurrent8
            // 
            this.valueCurrent8.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent8.Location = new System.Drawing.Point(208, 161);
            this.valueCurrent8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent8.Name = "valueCurrent8";
            this.valueCurrent8.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent8.TabIndex = 59;
            this.valueCurrent8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent8.Visible = false;
            // 
            // valueAverage6
            // 
            this.valueAverage6.BackColor = System.Drawing.Color.Transparent;
            this.valueAverage6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueAverage6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAverage6.Location = new System.Drawing.Point(278, 127);
            this.valueAverage6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueAverage6.Name = "valueAverage6";
            this.valueAverage6.Size = new System.Drawing.Size(70, 17);
            this.valueAverage6.TabIndex = 57;
            this.valueAverage6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueAverage6.Visible = false;
            // 
            // valueCurrent7
            // 
            this.valueCurrent7.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent7.Location = new System.Drawing.Point(208, 144);
            this.valueCurrent7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent7.Name = "valueCurrent7";
            this.valueCurrent7.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent7.TabIndex = 55;
            this.valueCurrent7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent7.Visible = false;
            // 
            // valueCurrent5
            // 
            this.valueCurrent5.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent5.Location = new System.Drawing.Point(208, 110);
            this.valueCurrent5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent5.Name = "valueCurrent5";
            this.valueCurrent5.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent5.TabIndex = 45;
            this.valueCurrent5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent5.Visible = false;
            // 
            // valueCurrent6
            // 
            this.valueCurrent6.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent6.Location = new System.Drawing.Point(208, 127);
            this.valueCurrent6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent6.Name = "valueCurrent6";
            this.valueCurrent6.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent6.TabIndex = 56;
            this.valueCurrent6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent6.Visible = false;
            // 
            // labelChannel8
            // 
            this.labelChannel8.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel8.Location = new System.Drawing.Point(190, 161);
            this.labelChannel8.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel8.Name = "labelChannel8";
            this.labelChannel8.Size = new System.Drawing.Size(17, 17);
            this.labelChannel8.TabIndex = 49;
            this.labelChannel8.Text = "B";
            this.labelChannel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel8.Visible = false;
            // 
            // labelChannel7
            // 
            this.labelChannel7.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel7.Location = new System.Drawing.Point(190, 144);
            this.labelChannel7.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel7.Name = "labelChannel7";
            this.labelChannel7.Size = new System.Drawing.Size(17, 17);
            this.labelChannel7.TabIndex = 50;
            this.labelChannel7.Text = "A";
            this.labelChannel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel7.Visible = false;
            // 
            // labelChannel6
            // 
            this.labelChannel6.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel6.Location = new System.Drawing.Point(190, 127);
            this.labelChannel6.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel6.Name = "labelChannel6";
            this.labelChannel6.Size = new System.Drawing.Size(17, 17);
            this.labelChannel6.TabIndex = 47;
            this.labelChannel6.Text = "B";
            this.labelChannel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel6.Visible = false;
            // 
            // labelChannel5
            // 
            this.labelChannel5.BackColor = System.Drawing.Color.Transparent;
            this.labelChannel5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel5.Location = new System.Drawing.Point(190, 110);
            this.labelChannel5.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelChannel5.Name = "labelChannel5";
            this.labelChannel5.Size = new System.Drawing.Size(17, 17);
            this.labelChannel5.TabIndex = 48;
            this.labelChannel5.Text = "A";
            this.labelChannel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel5.Visible = false;
            // 
            // labelMeas5
            // 
            this.labelMeas5.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas5.Location = new System.Drawing.Point(8, 110);
            this.labelMeas5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMeas5.Name = "labelMeas5";
            this.labelMeas5.Size = new System.Drawing.Size(182, 17);
            this.labelMeas5.TabIndex = 46;
            this.labelMeas5.Text = "Measurement 5";
            this.labelMeas5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas5.Visible = false;
            // 
            // labelIcon1
            // 
            this.labelIcon1.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon1.Location = new System.Drawing.Point(125, 42);
            this.labelIcon1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon1.Name = "labelIcon1";
            this.labelIcon1.Size = new System.Drawing.Size(17, 17);
            this.labelIcon1.TabIndex = 77;
            this.labelIcon1.Text = "Icon";
            this.labelIcon1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon1.Visible = false;
            // 
            // labelIcon2
            // 
            this.labelIcon2.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon2.Location = new System.Drawing.Point(125, 59);
            this.labelIcon2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon2.Name = "labelIcon2";
            this.labelIcon2.Size = new System.Drawing.Size(17, 17);
            this.labelIcon2.TabIndex = 78;
            this.labelIcon2.Text = "Icon";
            this.labelIcon2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon2.Visible = false;
            // 
            // labelIcon3
            // 
            this.labelIcon3.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon3.Location = new System.Drawing.Point(125, 76);
            this.labelIcon3.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon3.Name = "labelIcon3";
            this.labelIcon3.Size = new System.Drawing.Size(17, 17);
            this.labelIcon3.TabIndex = 79;
            this.labelIcon3.Text = "Icon";
            this.labelIcon3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon3.Visible = false;
            // 
            // labelIcon4
            // 
            this.labelIcon4.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon4.Location = new System.Drawing.Point(125, 93);
            this.labelIcon4.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon4.Name = "labelIcon4";
            this.labelIcon4.Size = new System.Drawing.Size(17, 17);
            this.labelIcon4.TabIndex = 80;
            this.labelIcon4.Text = "Icon";
            this.labelIcon4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon4.Visible = false;
            // 
            // labelIcon5
            // 
            this.labelIcon5.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon5.Location = new System.Drawing.Point(125, 110);
            this.labelIcon5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon5.Name = "labelIcon5";
            this.labelIcon5.Size = new System.Drawing.Size(17, 17);
            this.labelIcon5.TabIndex = 81;
            this.labelIcon5.Text = "Icon";
            this.labelIcon5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon5.Visible = false;
            // 
            // labelIcon6
            // 
            this.labelIcon6.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon6.Location = new System.Drawing.Point(125, 127);
            this.labelIcon6.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon6.Name = "labelIcon6";
            this.labelIcon6.Size = new System.Drawing.Size(17, 17);
            this.labelIcon6.TabIndex = 82;
            this.labelIcon6.Text = "Icon";
            this.labelIcon6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon6.Visible = false;
            // 
            // labelIcon7
            // 
            this.labelIcon7.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon7.Location = new System.Drawing.Point(125, 144);
            this.labelIcon7.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon7.Name = "labelIcon7";
            this.labelIcon7.Size = new System.Drawing.Size(17, 17);
            this.labelIcon7.TabIndex = 83;
            this.labelIcon7.Text = "Icon";
            this.labelIcon7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon7.Visible = false;
            // 
            // labelIcon8
            // 
            this.labelIcon8.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon8.Location = new System.Drawing.Point(125, 161);
            this.labelIcon8.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon8.Name = "labelIcon8";
            this.labelIcon8.Size = new System.Drawing.Size(17, 17);
            this.labelIcon8.TabIndex = 84;
            this.labelIcon8.Text = "Icon";
            this.labelIcon8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon8.Visible = false;
            // 
            // labelQEye2
            // 
            this.labelQEye2.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye2.ForeColor = System.Drawing.Color.Red;
            this.labelQEye2.Location = new System.Drawing.Point(88, 15);
            this.labelQEye2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelQEye2.Name = "labelQEye2";
            this.labelQEye2.Size = new System.Drawing.Size(80, 13);
            this.labelQEye2.TabIndex = 85;
            this.labelQEye2.Text = "CHB PAM4?";
            this.labelQEye2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye2.Visible = false;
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
            this.labelQEye3.TabIndex = 86;
            this.labelQEye3.Text = "CHC PAM4?";
            this.labelQEye3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye3.Visible = false;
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
            this.labelQEye4.TabIndex = 87;
            this.labelQEye4.Text = "CHB PAM4?";
            this.labelQEye4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelQEye4.Visible = false;
            // 
            // labelCorrectedState
            // 
            this.labelCorrectedState.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrectedState.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrectedState.ForeColor = System.Drawing.Color.Red;
            this.labelCorrectedState.Location = new System.Drawing.Point(164, 9);
            this.labelCorrectedState.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrectedState.Name = "labelCorrectedState";
            this.labelCorrectedState.Size = new System.Drawing.Size(178, 17);
            this.labelCorrectedState.TabIndex = 88;
            this.labelCorrectedState.Text = "*1 Corrected *2 Fixed";
            this.labelCorrectedState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasurementAmplitudeTime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelCorrectedState);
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
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelHeadCurrent);
            this.Controls.Add(this.labelHeadAverage);
            this.Controls.Add(this.labelHeadStdDev);
            this.Controls.Add(this.labelHeadMin);
            this.Controls.Add(this.labelHeadMax);
            this.Controls.Add(this.labelHeadChannel);
            this.Controls.Add(this.valueCurrent8);
            this.Controls.Add(this.valueCurrent7);
            this.Controls.Add(this.valueCurrent5);
            this.Controls.Add(this.valueCurrent6);
            this.Controls.Add(this.valueCurrent4);
            this.Controls.Add(this.valueCurrent3);
            this.Controls.Add(this.valueCurrent2);
            this.Controls.Add(this.valueCurrent1);
            this.Controls.Add(this.valueAverage8);
            this.Controls.Add(this.valueAverage7);
            this.Controls.Add(this.valueAverage6);
            this.Controls.Add(this.valueAverage5);
            this.Controls.Add(this.valueAverage4);
            this.Controls.Add(this.valueAverage3);
            this.Controls.Add(this.valueAverage2);
            this.Controls.Add(this.valueAverage1);
            this.Controls.Add(this.valueStdDev8);
            this.Controls.Add(this.valueStdDev7);
            this.Controls.Add(this.valueStdDev6);
            this.Controls.Add(this.valueStdDev5);
            this.Controls.Add(this.valueStdDev4);
            this.Controls.Add(this.valueStdDev3);
            this.Controls.Add(this.valueStdDev2);
            this.Controls.Add(this.valueStdDev1);
            this.Controls.Add(this.valueMin8);
            this.Controls.Add(this.valueMin7);
            this.Controls.Add(this.valueMin6);
            this.Controls.Add(this.valueMin5);
            this.Controls.Add(this.valueMin4);
            this.Controls.Add(this.valueMin3);
            this.Controls.Add(this.valueMin2);
            this.Controls.Add(this.valueMin1);
            this.Controls.Add(this.valueMax8);
            this.Controls.Add(this.valueMax7);
            this.Controls.Add(this.valueMax6);
            this.Controls.Add(this.valueMax5);
            this.Controls.Add(this.valueMax4);
            this.Controls.Add(this.valueMax3);
            this.Controls.Add(this.valueMax2);
            this.Controls.Add(this.valueMax1);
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
            this.Name = "MeasurementAmplitudeTime";
            this.Size = new System.Drawing.Size(633, 186);
            this.Paint += MeasurementAmplitudeTime_Paint;
            this.ResumeLayout(false);
        }
    }
}
