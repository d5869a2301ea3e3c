namespace ApplicationWaveForm
{
    partial class MeasurementAmplitudeTimeHistogram
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelHeadChannel;
        private System.Windows.Forms.Label labelHeadCurrent;
        internal System.Windows.Forms.Label labelMeas2;
        internal System.Windows.Forms.Label valueCurrent1;
        internal System.Windows.Forms.Label valueCurrent2;
        internal System.Windows.Forms.Label labelMeas1;
        internal System.Windows.Forms.Label labelUnit1;
        internal System.Windows.Forms.Label labelUnit2;
        internal System.Windows.Forms.Label labelChannel1;
        internal System.Windows.Forms.Label labelChannel2;
        internal System.Windows.Forms.Label labelMeas3;
        internal System.Windows.Forms.Label labelMeas4;
        internal System.Windows.Forms.Label labelChannel3;
        internal System.Windows.Forms.Label valueCurrent3;
        internal System.Windows.Forms.Label labelUnit3;
        internal System.Windows.Forms.Label labelChannel4;
        internal System.Windows.Forms.Label valueCurrent4;
        internal System.Windows.Forms.Label labelUnit4;
        internal System.Windows.Forms.Label labelTitle;
        internal System.Windows.Forms.Label labelQEye1;
        internal System.Windows.Forms.Label labelCorrected1;
        internal System.Windows.Forms.Label labelCorrected2;
        internal System.Windows.Forms.Label labelCorrected3;
        internal System.Windows.Forms.Label labelCorrected4;
        internal System.Windows.Forms.Label labelHistTitle;

        #region Label Variables
        private System.Windows.Forms.Label labelHits;
        private System.Windows.Forms.Label labelPP;
        private System.Windows.Forms.Label labelstdDev;
        public System.Windows.Forms.Label labelUnits3;
        public System.Windows.Forms.Label labelUnits2;
        public System.Windows.Forms.Label labelUnits1;
        private System.Windows.Forms.Label labelMean;
        public System.Windows.Forms.Label valueHits;
        public System.Windows.Forms.Label valuePP;
        public System.Windows.Forms.Label valueStdDev;
        public System.Windows.Forms.Label valueMean;
        #endregion
        internal System.Windows.Forms.Label labelCorrected8;
        internal System.Windows.Forms.Label labelCorrected7;
        internal System.Windows.Forms.Label labelCorrected6;
        internal System.Windows.Forms.Label labelCorrected5;
        internal System.Windows.Forms.Label labelUnit5;
        internal System.Windows.Forms.Label labelUnit8;
        internal System.Windows.Forms.Label labelUnit7;
        internal System.Windows.Forms.Label labelUnit6;
        internal System.Windows.Forms.Label labelMeas8;
        internal System.Windows.Forms.Label labelMeas7;
        internal System.Windows.Forms.Label labelMeas6;
        internal System.Windows.Forms.Label valueCurrent8;
        internal System.Windows.Forms.Label valueCurrent7;
        internal System.Windows.Forms.Label valueCurrent5;
        internal System.Windows.Forms.Label valueCurrent6;
        internal System.Windows.Forms.Label labelChannel8;
        internal System.Windows.Forms.Label labelChannel7;
        internal System.Windows.Forms.Label labelChannel6;
        internal System.Windows.Forms.Label labelChannel5;
        internal System.Windows.Forms.Label labelMeas5;
        internal System.Windows.Forms.Label labelIcon8;
        internal System.Windows.Forms.Label labelIcon7;
        internal System.Windows.Forms.Label labelIcon6;
        internal System.Windows.Forms.Label labelIcon5;
        internal System.Windows.Forms.Label labelIcon4;
        internal System.Windows.Forms.Label labelIcon3;
        internal System.Windows.Forms.Label labelIcon2;
        internal System.Windows.Forms.Label labelIcon1;
        internal System.Windows.Forms.Label labelQEye2;
        internal System.Windows.Forms.Label labelQEye4;
        internal System.Windows.Forms.Label labelQEye3;
        internal System.Windows.Forms.Label labelCorrectedState;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelQEye2 = new System.Windows.Forms.Label();
            this.labelQEye1 = new System.Windows.Forms.Label();
            this.labelQEye4 = new System.Windows.Forms.Label();
            this.labelQEye3 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelIcon8 = new System.Windows.Forms.Label();
            this.labelIcon7 = new System.Windows.Forms.Label();
            this.labelIcon6 = new System.Windows.Forms.Label();
            this.labelIcon5 = new System.Windows.Forms.Label();
            this.labelIcon4 = new System.Windows.Forms.Label();
            this.labelIcon3 = new System.Windows.Forms.Label();
            this.labelIcon2 = new System.Windows.Forms.Label();
            this.labelIcon1 = new System.Windows.Forms.Label();
            this.labelHistTitle = new System.Windows.Forms.Label();
            this.labelHits = new System.Windows.Forms.Label();
            this.labelPP = new System.Windows.Forms.Label();
            this.labelstdDev = new System.Windows.Forms.Label();
            this.labelMean = new System.Windows.Forms.Label();
            this.labelUnits3 = new System.Windows.Forms.Label();
            this.labelUnits2 = new System.Windows.Forms.Label();
            this.labelUnits1 = new System.Windows.Forms.Label();
            this.labelHeadCurrent = new System.Windows.Forms.Label();
            this.labelHeadChannel = new System.Windows.Forms.Label();
            this.valueHits = new System.Windows.Forms.Label();
            this.valuePP = new System.Windows.Forms.Label();
            this.valueStdDev = new System.Windows.Forms.Label();
            this.valueMean = new System.Windows.Forms.Label();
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
            this.labelCorrectedState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelQEye2
            // 
            this.labelQEye2.BackColor = System.Drawing.Color.Transparent;
            this.labelQEye2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelQEye2.ForeColor = System.Drawing.Color.Red;
            this.labelQEye2.Location = new System.Drawing.Point(88, 15);
            this.labelQEye2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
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
            this.labelQEye1.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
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
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, 0);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 16);
            this.labelTitle.TabIndex = 38;
            this.labelTitle.Text = "Amplitude/Time";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIcon8
            // 
            this.labelIcon8.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelIcon1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelIcon1.Location = new System.Drawing.Point(125, 42);
            this.labelIcon1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelIcon1.Name = "labelIcon1";
            this.labelIcon1.Size = new System.Drawing.Size(17, 17);
            this.labelIcon1.TabIndex = 85;
            this.labelIcon1.Text = "Icon";
            this.labelIcon1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon1.Visible = false;
            // 
            // labelHistTitle
            // 
            this.labelHistTitle.AutoSize = true;
            this.labelHistTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelHistTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistTitle.Location = new System.Drawing.Point(357, -2);
            this.labelHistTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelHistTitle.Name = "labelHistTitle";
            this.labelHistTitle.Size = new System.Drawing.Size(72, 16);
            this.labelHistTitle.TabIndex = 52;
            this.labelHistTitle.Text = "Histogram";
            this.labelHistTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelHistTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.labelHistTitle_Paint);
            // 
            // labelHits
            // 
            this.labelHits.BackColor = System.Drawing.Color.Transparent;
            this.labelHits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHits.Location = new System.Drawing.Point(357, 69);
            this.labelHits.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHits.Name = "labelHits";
            this.labelHits.Size = new System.Drawing.Size(60, 17);
            this.labelHits.TabIndex = 48;
            this.labelHits.Text = "Hits";
            this.labelHits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPP
            // 
            this.labelPP.BackColor = System.Drawing.Color.Transparent;
            this.labelPP.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPP.Location = new System.Drawing.Point(357, 52);
            this.labelPP.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelPP.Name = "labelPP";
            this.labelPP.Size = new System.Drawing.Size(60, 17);
            this.labelPP.TabIndex = 47;
            this.labelPP.Text = "P-P";
            this.labelPP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelstdDev
            // 
            this.labelstdDev.BackColor = System.Drawing.Color.Transparent;
            this.labelstdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelstdDev.Location = new System.Drawing.Point(357, 35);
            this.labelstdDev.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelstdDev.Name = "labelstdDev";
            this.labelstdDev.Size = new System.Drawing.Size(60, 17);
            this.labelstdDev.TabIndex = 49;
            this.labelstdDev.Text = "std Dev";
            this.labelstdDev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMean
            // 
            this.labelMean.BackColor = System.Drawing.Color.Transparent;
            this.labelMean.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMean.Location = new System.Drawing.Point(357, 18);
            this.labelMean.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMean.Name = "labelMean";
            this.labelMean.Size = new System.Drawing.Size(60, 17);
            this.labelMean.TabIndex = 44;
            this.labelMean.Text = "Mean";
            this.labelMean.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnits3
            // 
            this.labelUnits3.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits3.Location = new System.Drawing.Point(552, 52);
            this.labelUnits3.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits3.Name = "labelUnits3";
            this.labelUnits3.Size = new System.Drawing.Size(44, 14);
            this.labelUnits3.TabIndex = 41;
            this.labelUnits3.Text = "mV";
            this.labelUnits3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnits2
            // 
            this.labelUnits2.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits2.Location = new System.Drawing.Point(552, 35);
            this.labelUnits2.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits2.Name = "labelUnits2";
            this.labelUnits2.Size = new System.Drawing.Size(44, 14);
            this.labelUnits2.TabIndex = 43;
            this.labelUnits2.Text = "mV";
            this.labelUnits2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnits1
            // 
            this.labelUnits1.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits1.Location = new System.Drawing.Point(552, 19);
            this.labelUnits1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits1.Name = "labelUnits1";
            this.labelUnits1.Size = new System.Drawing.Size(44, 14);
            this.labelUnits1.TabIndex = 45;
            this.labelUnits1.Text = "mV";
            this.labelUnits1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // valueHits
            // 
            this.valueHits.BackColor = System.Drawing.Color.Transparent;
            this.valueHits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueHits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueHits.Location = new System.Drawing.Point(427, 69);
            this.valueHits.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueHits.Name = "valueHits";
            this.valueHits.Size = new System.Drawing.Size(125, 17);
            this.valueHits.TabIndex = 51;
            this.valueHits.Text = "N/A";
            this.valueHits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valuePP
            // 
            this.valuePP.BackColor = System.Drawing.Color.Transparent;
            this.valuePP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valuePP.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valuePP.Location = new System.Drawing.Point(427, 52);
            this.valuePP.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valuePP.Name = "valuePP";
            this.valuePP.Size = new System.Drawing.Size(125, 17);
            this.valuePP.TabIndex = 50;
            this.valuePP.Text = "N/A";
            this.valuePP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueStdDev
            // 
            this.valueStdDev.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev.Location = new System.Drawing.Point(427, 35);
            this.valueStdDev.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueStdDev.Name = "valueStdDev";
            this.valueStdDev.Size = new System.Drawing.Size(125, 17);
            this.valueStdDev.TabIndex = 46;
            this.valueStdDev.Text = "N/A";
            this.valueStdDev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueMean
            // 
            this.valueMean.BackColor = System.Drawing.Color.Transparent;
            this.valueMean.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMean.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMean.Location = new System.Drawing.Point(427, 18);
            this.valueMean.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueMean.Name = "valueMean";
            this.valueMean.Size = new System.Drawing.Size(125, 17);
            this.valueMean.TabIndex = 42;
            this.valueMean.Text = "N/A";
            this.valueMean.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // valueCurrent7
            // 
            this.valueCurrent7.BackColor = System.Drawing.Color.Transparent;
            this.valueCurrent7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueCurrent7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueCurrent7.Location = new System.Drawing.Point(208, 144);
            this.valueCurrent7.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueCurrent7.Name = "valueCurrent7";
            this.valueCurrent7.Size = new System.Drawing.Size(70, 17);
            this.valueCurrent7.TabIndex = 60;
            this.valueCurrent7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent7.Visible = false;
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
            this.valueCurrent6.TabIndex = 61;
            this.valueCurrent6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent6.Visible = false;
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
            this.valueCurrent5.TabIndex = 53;
            this.valueCurrent5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valueCurrent5.Visible = false;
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
            // labelCorrected8
            // 
            this.labelCorrected8.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrected8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrected8.ForeColor = System.Drawing.Color.Red;
            this.labelCorrected8.Location = new System.Drawing.Point(142, 161);
            this.labelCorrected8.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrected8.Name = "labelCorrected8";
            this.labelCorrected8.Size = new System.Drawing.Size(22, 17);
            this.labelCorrected8.TabIndex = 70;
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
            this.labelCorrected7.TabIndex = 69;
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
            this.labelCorrected6.TabIndex = 72;
            this.labelCorrected6.Text = "*Corrected";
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
            this.labelCorrected5.TabIndex = 71;
            this.labelCorrected5.Text = "*Corrected";
            this.labelCorrected5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected5.Visible = false;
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
            this.labelCorrected4.Text = "*Corrected";
            this.labelCorrected4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected4.Visible = false;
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
            this.labelCorrected3.Text = "*Corrected";
            this.labelCorrected3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected3.Visible = false;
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
            this.labelCorrected2.Text = "*Corrected";
            this.labelCorrected2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected2.Visible = false;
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
            this.labelCorrected1.Text = "*Corrected";
            this.labelCorrected1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCorrected1.Visible = false;
            // 
            // labelMeas8
            // 
            this.labelMeas8.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas8.Location = new System.Drawing.Point(8, 161);
            this.labelMeas8.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMeas8.Name = "labelMeas8";
            this.labelMeas8.Size = new System.Drawing.Size(182, 17);
            this.labelMeas8.TabIndex = 63;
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
            this.labelMeas7.TabIndex = 64;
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
            this.labelMeas6.TabIndex = 62;
            this.labelMeas6.Text = "Measurement 6";
            this.labelMeas6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas6.Visible = false;
            // 
            // labelMeas5
            // 
            this.labelMeas5.BackColor = System.Drawing.Color.Transparent;
            this.labelMeas5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMeas5.Location = new System.Drawing.Point(8, 110);
            this.labelMeas5.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMeas5.Name = "labelMeas5";
            this.labelMeas5.Size = new System.Drawing.Size(182, 17);
            this.labelMeas5.TabIndex = 56;
            this.labelMeas5.Text = "Measurement 5";
            this.labelMeas5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMeas5.Visible = false;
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
            // labelUnit8
            // 
            this.labelUnit8.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit8.Location = new System.Drawing.Point(278, 161);
            this.labelUnit8.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit8.Name = "labelUnit8";
            this.labelUnit8.Size = new System.Drawing.Size(63, 14);
            this.labelUnit8.TabIndex = 65;
            this.labelUnit8.Text = "U8";
            this.labelUnit8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit8.Visible = false;
            // 
            // labelUnit7
            // 
            this.labelUnit7.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit7.Location = new System.Drawing.Point(278, 144);
            this.labelUnit7.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit7.Name = "labelUnit7";
            this.labelUnit7.Size = new System.Drawing.Size(63, 14);
            this.labelUnit7.TabIndex = 66;
            this.labelUnit7.Text = "U7";
            this.labelUnit7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit7.Visible = false;
            // 
            // labelUnit6
            // 
            this.labelUnit6.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit6.Location = new System.Drawing.Point(278, 127);
            this.labelUnit6.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit6.Name = "labelUnit6";
            this.labelUnit6.Size = new System.Drawing.Size(63, 14);
            this.labelUnit6.TabIndex = 67;
            this.labelUnit6.Text = "U6";
            this.labelUnit6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit6.Visible = false;
            // 
            // labelUnit5
            // 
            this.labelUnit5.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnit5.Location = new System.Drawing.Point(278, 110);
            this.labelUnit5.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnit5.Name = "labelUnit5";
            this.labelUnit5.Size = new System.Drawing.Size(63, 14);
            this.labelUnit5.TabIndex = 68;
            this.labelUnit5.Text = "U5";
            this.labelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUnit5.Visible = false;
            // 
            // labelUnit4
            // 
            this.labelUnit4.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelUnit3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelUnit2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelUnit1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.labelChannel8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChannel8.Location = new System.Drawing.Point(190, 161);
            this.labelChannel8.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChannel8.Name = "labelChannel8";
            this.labelChannel8.Size = new System.Drawing.Size(17, 17);
            this.labelChannel8.TabIndex = 55;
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
            this.labelChannel7.TabIndex = 54;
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
            this.labelChannel6.TabIndex = 58;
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
            this.labelChannel5.TabIndex = 57;
            this.labelChannel5.Text = "A";
            this.labelChannel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelChannel5.Visible = false;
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
            // labelCorrectedState
            // 
            this.labelCorrectedState.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrectedState.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCorrectedState.ForeColor = System.Drawing.Color.Red;
            this.labelCorrectedState.Location = new System.Drawing.Point(164, 9);
            this.labelCorrectedState.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCorrectedState.Name = "labelCorrectedState";
            this.labelCorrectedState.Size = new System.Drawing.Size(178, 17);
            this.labelCorrectedState.TabIndex = 98;
            this.labelCorrectedState.Text = "*1 Corrected *2 Fixed";
            this.labelCorrectedState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasurementAmplitudeTimeHistogram
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelCorrectedState);
            this.Controls.Add(this.labelQEye2);
            this.Controls.Add(this.labelQEye1);
            this.Controls.Add(this.labelQEye4);
            this.Controls.Add(this.labelQEye3);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelIcon8);
            this.Controls.Add(this.labelIcon7);
            this.Controls.Add(this.labelIcon6);
            this.Controls.Add(this.labelIcon5);
            this.Controls.Add(this.labelIcon4);
            this.Controls.Add(this.labelIcon3);
            this.Controls.Add(this.labelIcon2);
            this.Controls.Add(this.labelIcon1);
            this.Controls.Add(this.labelHistTitle);
            this.Controls.Add(this.labelHits);
            this.Controls.Add(this.labelPP);
            this.Controls.Add(this.labelstdDev);
            this.Controls.Add(this.labelMean);
            this.Controls.Add(this.labelUnits3);
            this.Controls.Add(this.labelUnits2);
            this.Controls.Add(this.labelUnits1);
            this.Controls.Add(this.labelHeadCurrent);
            this.Controls.Add(this.labelHeadChannel);
            this.Controls.Add(this.valueHits);
            this.Controls.Add(this.valuePP);
            this.Controls.Add(this.valueStdDev);
            this.Controls.Add(this.valueMean);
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
            this.Name = "MeasurementAmplitudeTimeHistogram";
            this.Size = new System.Drawing.Size(633, 186);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MeasurementAmplitudeTimeHistogram_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
