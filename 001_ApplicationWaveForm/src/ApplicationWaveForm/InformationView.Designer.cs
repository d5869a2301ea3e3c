namespace ApplicationWaveForm
{
    partial class InformationView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.labelHeadTitle = new System.Windows.Forms.Label();
            this.labelHeadAmplitude = new System.Windows.Forms.Label();
            this.labelHeadAmpLevel = new System.Windows.Forms.Label();
            this.labelHeadAmpScale = new System.Windows.Forms.Label();
            this.labelHeadAmpOffset = new System.Windows.Forms.Label();
            this.labelHeadTime = new System.Windows.Forms.Label();
            this.labelHeadTimeScale = new System.Windows.Forms.Label();
            this.labelHeadTimeOffset = new System.Windows.Forms.Label();
            this.labelHeadTimeOffsetMin = new System.Windows.Forms.Label();
            this.labelHeadTimeOffsetMax = new System.Windows.Forms.Label();
            this.labelHeadBitRate = new System.Windows.Forms.Label();
            this.labelHeadAmpActiveCh = new System.Windows.Forms.Label();
            this.valueAmpLevelActiveCh = new System.Windows.Forms.Label();
            this.valueAmpScaleActiveCh = new System.Windows.Forms.Label();
            this.valueAmpOffsetActiveCh = new System.Windows.Forms.Label();
            this.valueTimeScale = new System.Windows.Forms.Label();
            this.valueTimeOffsetMin = new System.Windows.Forms.Label();
            this.valueTimeOffsetMax = new System.Windows.Forms.Label();
            this.valueAmpSMFActiveCh = new System.Windows.Forms.Label();
            this.valueBitRate = new System.Windows.Forms.Label();
            this.valuePrecisionTriggerStatus = new System.Windows.Forms.Label();
            this.valueChannelMathEnabled = new System.Windows.Forms.Label();
            this.labelDummyAmpActiveCh = new System.Windows.Forms.Label();
            this.valueRefEquActiveCh = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelHeadTitle
            // 
            this.labelHeadTitle.AutoSize = true;
            this.labelHeadTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTitle.Location = new System.Drawing.Point(2, 2);
            this.labelHeadTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelHeadTitle.Name = "labelHeadTitle";
            this.labelHeadTitle.Size = new System.Drawing.Size(72, 15);
            this.labelHeadTitle.TabIndex = 1;
            this.labelHeadTitle.Text = "Information";
            this.labelHeadTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadAmplitude
            // 
            this.labelHeadAmplitude.AutoSize = true;
            this.labelHeadAmplitude.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAmplitude.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAmplitude.Location = new System.Drawing.Point(15, 21);
            this.labelHeadAmplitude.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadAmplitude.Name = "labelHeadAmplitude";
            this.labelHeadAmplitude.Size = new System.Drawing.Size(64, 15);
            this.labelHeadAmplitude.TabIndex = 2;
            this.labelHeadAmplitude.Text = "Amplitude";
            this.labelHeadAmplitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadAmpLevel
            // 
            this.labelHeadAmpLevel.AutoSize = true;
            this.labelHeadAmpLevel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAmpLevel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAmpLevel.Location = new System.Drawing.Point(54, 40);
            this.labelHeadAmpLevel.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadAmpLevel.Name = "labelHeadAmpLevel";
            this.labelHeadAmpLevel.Size = new System.Drawing.Size(37, 15);
            this.labelHeadAmpLevel.TabIndex = 3;
            this.labelHeadAmpLevel.Text = "Level";
            this.labelHeadAmpLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadAmpScale
            // 
            this.labelHeadAmpScale.AutoSize = true;
            this.labelHeadAmpScale.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAmpScale.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAmpScale.Location = new System.Drawing.Point(52, 59);
            this.labelHeadAmpScale.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadAmpScale.Name = "labelHeadAmpScale";
            this.labelHeadAmpScale.Size = new System.Drawing.Size(39, 15);
            this.labelHeadAmpScale.TabIndex = 4;
            this.labelHeadAmpScale.Text = "Scale";
            this.labelHeadAmpScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadAmpOffset
            // 
            this.labelHeadAmpOffset.AutoSize = true;
            this.labelHeadAmpOffset.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAmpOffset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAmpOffset.Location = new System.Drawing.Point(49, 78);
            this.labelHeadAmpOffset.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadAmpOffset.Name = "labelHeadAmpOffset";
            this.labelHeadAmpOffset.Size = new System.Drawing.Size(42, 15);
            this.labelHeadAmpOffset.TabIndex = 5;
            this.labelHeadAmpOffset.Text = "Offset";
            this.labelHeadAmpOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadTime
            // 
            this.labelHeadTime.AutoSize = true;
            this.labelHeadTime.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTime.Location = new System.Drawing.Point(15, 133);
            this.labelHeadTime.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadTime.Name = "labelHeadTime";
            this.labelHeadTime.Size = new System.Drawing.Size(35, 15);
            this.labelHeadTime.TabIndex = 6;
            this.labelHeadTime.Text = "Time";
            this.labelHeadTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadTimeScale
            // 
            this.labelHeadTimeScale.AutoSize = true;
            this.labelHeadTimeScale.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTimeScale.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTimeScale.Location = new System.Drawing.Point(52, 151);
            this.labelHeadTimeScale.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadTimeScale.Name = "labelHeadTimeScale";
            this.labelHeadTimeScale.Size = new System.Drawing.Size(39, 15);
            this.labelHeadTimeScale.TabIndex = 7;
            this.labelHeadTimeScale.Text = "Scale";
            this.labelHeadTimeScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadTimeOffset
            // 
            this.labelHeadTimeOffset.AutoSize = true;
            this.labelHeadTimeOffset.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTimeOffset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTimeOffset.Location = new System.Drawing.Point(49, 170);
            this.labelHeadTimeOffset.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadTimeOffset.Name = "labelHeadTimeOffset";
            this.labelHeadTimeOffset.Size = new System.Drawing.Size(42, 15);
            this.labelHeadTimeOffset.TabIndex = 8;
            this.labelHeadTimeOffset.Text = "Offset";
            this.labelHeadTimeOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadTimeOffsetMin
            // 
            this.labelHeadTimeOffsetMin.AutoSize = true;
            this.labelHeadTimeOffsetMin.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTimeOffsetMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTimeOffsetMin.Location = new System.Drawing.Point(113, 170);
            this.labelHeadTimeOffsetMin.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadTimeOffsetMin.Name = "labelHeadTimeOffsetMin";
            this.labelHeadTimeOffsetMin.Size = new System.Drawing.Size(27, 15);
            this.labelHeadTimeOffsetMin.TabIndex = 9;
            this.labelHeadTimeOffsetMin.Text = "Min";
            this.labelHeadTimeOffsetMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadTimeOffsetMax
            // 
            this.labelHeadTimeOffsetMax.AutoSize = true;
            this.labelHeadTimeOffsetMax.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadTimeOffsetMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadTimeOffsetMax.Location = new System.Drawing.Point(109, 189);
            this.labelHeadTimeOffsetMax.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadTimeOffsetMax.Name = "labelHeadTimeOffsetMax";
            this.labelHeadTimeOffsetMax.Size = new System.Drawing.Size(31, 15);
            this.labelHeadTimeOffsetMax.TabIndex = 10;
            this.labelHeadTimeOffsetMax.Text = "Max";
            this.labelHeadTimeOffsetMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadBitRate
            // 
            this.labelHeadBitRate.AutoSize = true;
            this.labelHeadBitRate.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadBitRate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadBitRate.Location = new System.Drawing.Point(62, 208);
            this.labelHeadBitRate.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadBitRate.Name = "labelHeadBitRate";
            this.labelHeadBitRate.Size = new System.Drawing.Size(78, 15);
            this.labelHeadBitRate.TabIndex = 11;
            this.labelHeadBitRate.Text = "Symbol Rate";
            this.labelHeadBitRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeadAmpActiveCh
            // 
            this.labelHeadAmpActiveCh.AutoSize = true;
            this.labelHeadAmpActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadAmpActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHeadAmpActiveCh.Location = new System.Drawing.Point(209, 21);
            this.labelHeadAmpActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelHeadAmpActiveCh.Name = "labelHeadAmpActiveCh";
            this.labelHeadAmpActiveCh.Size = new System.Drawing.Size(30, 15);
            this.labelHeadAmpActiveCh.TabIndex = 12;
            this.labelHeadAmpActiveCh.Text = "ChA";
            this.labelHeadAmpActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valueAmpLevelActiveCh
            // 
            this.valueAmpLevelActiveCh.AutoSize = true;
            this.valueAmpLevelActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.valueAmpLevelActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAmpLevelActiveCh.Location = new System.Drawing.Point(193, 40);
            this.valueAmpLevelActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueAmpLevelActiveCh.Name = "valueAmpLevelActiveCh";
            this.valueAmpLevelActiveCh.Size = new System.Drawing.Size(47, 15);
            this.valueAmpLevelActiveCh.TabIndex = 14;
            this.valueAmpLevelActiveCh.Text = "383mV";
            this.valueAmpLevelActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.valueAmpLevelActiveCh.TextChanged += new System.EventHandler(this.valueAmpLevelActiveCh_TextChanged);
            // 
            // valueAmpScaleActiveCh
            // 
            this.valueAmpScaleActiveCh.AutoSize = true;
            this.valueAmpScaleActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.valueAmpScaleActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAmpScaleActiveCh.Location = new System.Drawing.Point(193, 59);
            this.valueAmpScaleActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueAmpScaleActiveCh.Name = "valueAmpScaleActiveCh";
            this.valueAmpScaleActiveCh.Size = new System.Drawing.Size(70, 15);
            this.valueAmpScaleActiveCh.TabIndex = 16;
            this.valueAmpScaleActiveCh.Text = "76.7mV/Div";
            this.valueAmpScaleActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueAmpOffsetActiveCh
            // 
            this.valueAmpOffsetActiveCh.AutoSize = true;
            this.valueAmpOffsetActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.valueAmpOffsetActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAmpOffsetActiveCh.Location = new System.Drawing.Point(193, 78);
            this.valueAmpOffsetActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueAmpOffsetActiveCh.Name = "valueAmpOffsetActiveCh";
            this.valueAmpOffsetActiveCh.Size = new System.Drawing.Size(37, 15);
            this.valueAmpOffsetActiveCh.TabIndex = 18;
            this.valueAmpOffsetActiveCh.Text = "-1mV";
            this.valueAmpOffsetActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueTimeScale
            // 
            this.valueTimeScale.AutoSize = true;
            this.valueTimeScale.BackColor = System.Drawing.Color.Transparent;
            this.valueTimeScale.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueTimeScale.Location = new System.Drawing.Point(193, 151);
            this.valueTimeScale.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueTimeScale.Name = "valueTimeScale";
            this.valueTimeScale.Size = new System.Drawing.Size(58, 15);
            this.valueTimeScale.TabIndex = 22;
            this.valueTimeScale.Text = "7.8ps/Div";
            this.valueTimeScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueTimeOffsetMin
            // 
            this.valueTimeOffsetMin.AutoSize = true;
            this.valueTimeOffsetMin.BackColor = System.Drawing.Color.Transparent;
            this.valueTimeOffsetMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueTimeOffsetMin.Location = new System.Drawing.Point(193, 170);
            this.valueTimeOffsetMin.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueTimeOffsetMin.Name = "valueTimeOffsetMin";
            this.valueTimeOffsetMin.Size = new System.Drawing.Size(42, 15);
            this.valueTimeOffsetMin.TabIndex = 23;
            this.valueTimeOffsetMin.Text = "0.49UI";
            this.valueTimeOffsetMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueTimeOffsetMax
            // 
            this.valueTimeOffsetMax.AutoSize = true;
            this.valueTimeOffsetMax.BackColor = System.Drawing.Color.Transparent;
            this.valueTimeOffsetMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueTimeOffsetMax.Location = new System.Drawing.Point(193, 189);
            this.valueTimeOffsetMax.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueTimeOffsetMax.Name = "valueTimeOffsetMax";
            this.valueTimeOffsetMax.Size = new System.Drawing.Size(42, 15);
            this.valueTimeOffsetMax.TabIndex = 24;
            this.valueTimeOffsetMax.Text = "2.49UI";
            this.valueTimeOffsetMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueAmpSMFActiveCh
            // 
            this.valueAmpSMFActiveCh.AutoSize = true;
            this.valueAmpSMFActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.valueAmpSMFActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueAmpSMFActiveCh.Location = new System.Drawing.Point(193, 97);
            this.valueAmpSMFActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueAmpSMFActiveCh.Name = "valueAmpSMFActiveCh";
            this.valueAmpSMFActiveCh.Size = new System.Drawing.Size(60, 15);
            this.valueAmpSMFActiveCh.TabIndex = 20;
            this.valueAmpSMFActiveCh.Text = "SMF/MMF";
            this.valueAmpSMFActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueBitRate
            // 
            this.valueBitRate.AutoSize = true;
            this.valueBitRate.BackColor = System.Drawing.Color.Transparent;
            this.valueBitRate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueBitRate.Location = new System.Drawing.Point(193, 208);
            this.valueBitRate.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueBitRate.Name = "valueBitRate";
            this.valueBitRate.Size = new System.Drawing.Size(101, 15);
            this.valueBitRate.TabIndex = 25;
            this.valueBitRate.Text = "25.781258kbaud";
            this.valueBitRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valuePrecisionTriggerStatus
            // 
            this.valuePrecisionTriggerStatus.AutoSize = true;
            this.valuePrecisionTriggerStatus.BackColor = System.Drawing.Color.Transparent;
            this.valuePrecisionTriggerStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valuePrecisionTriggerStatus.Location = new System.Drawing.Point(16, 227);
            this.valuePrecisionTriggerStatus.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valuePrecisionTriggerStatus.Name = "valuePrecisionTriggerStatus";
            this.valuePrecisionTriggerStatus.Size = new System.Drawing.Size(124, 15);
            this.valuePrecisionTriggerStatus.TabIndex = 26;
            this.valuePrecisionTriggerStatus.Text = "Precision Trigger Off";
            this.valuePrecisionTriggerStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueChannelMathEnabled
            // 
            this.valueChannelMathEnabled.AutoSize = true;
            this.valueChannelMathEnabled.BackColor = System.Drawing.Color.Transparent;
            this.valueChannelMathEnabled.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChannelMathEnabled.Location = new System.Drawing.Point(124, 2);
            this.valueChannelMathEnabled.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChannelMathEnabled.Name = "valueChannelMathEnabled";
            this.valueChannelMathEnabled.Size = new System.Drawing.Size(148, 15);
            this.valueChannelMathEnabled.TabIndex = 27;
            this.valueChannelMathEnabled.Text = "Math Enabled: ChA + ChB";
            this.valueChannelMathEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDummyAmpActiveCh
            // 
            this.labelDummyAmpActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.labelDummyAmpActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelDummyAmpActiveCh.Location = new System.Drawing.Point(209, 40);
            this.labelDummyAmpActiveCh.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelDummyAmpActiveCh.Name = "labelDummyAmpChA";
            this.labelDummyAmpActiveCh.Size = new System.Drawing.Size(34, 16);
            this.labelDummyAmpActiveCh.TabIndex = 28;
            this.labelDummyAmpActiveCh.Text = "--";
            this.labelDummyAmpActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valueRefEquActiveCh
            // 
            this.valueRefEquActiveCh.AutoSize = true;
            this.valueRefEquActiveCh.BackColor = System.Drawing.Color.Transparent;
            this.valueRefEquActiveCh.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueRefEquActiveCh.Location = new System.Drawing.Point(193, 116);
            this.valueRefEquActiveCh.Name = "valueRefEquActiveCh";
            this.valueRefEquActiveCh.Size = new System.Drawing.Size(61, 15);
            this.valueRefEquActiveCh.TabIndex = 30;
            this.valueRefEquActiveCh.Text = "Equalized";
            this.valueRefEquActiveCh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InformationView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.valueRefEquActiveCh);
            this.Controls.Add(this.labelDummyAmpActiveCh);
            this.Controls.Add(this.valueChannelMathEnabled);
            this.Controls.Add(this.valuePrecisionTriggerStatus);
            this.Controls.Add(this.valueBitRate);
            this.Controls.Add(this.valueAmpSMFActiveCh);
            this.Controls.Add(this.valueTimeOffsetMax);
            this.Controls.Add(this.valueTimeOffsetMin);
            this.Controls.Add(this.valueTimeScale);
            this.Controls.Add(this.valueAmpOffsetActiveCh);
            this.Controls.Add(this.valueAmpScaleActiveCh);
            this.Controls.Add(this.valueAmpLevelActiveCh);
            this.Controls.Add(this.labelHeadAmpActiveCh);
            this.Controls.Add(this.labelHeadBitRate);
            this.Controls.Add(this.labelHeadTimeOffsetMax);
            this.Controls.Add(this.labelHeadTimeOffsetMin);
            this.Controls.Add(this.labelHeadTimeOffset);
            this.Controls.Add(this.labelHeadTimeScale);
            this.Controls.Add(this.labelHeadTime);
            this.Controls.Add(this.labelHeadAmpOffset);
            this.Controls.Add(this.labelHeadAmpScale);
            this.Controls.Add(this.labelHeadAmpLevel);
            this.Controls.Add(this.labelHeadAmplitude);
            this.Controls.Add(this.labelHeadTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "InformationView";
            this.Size = new System.Drawing.Size(334, 246);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label valueAmpLevelActiveCh;
        internal System.Windows.Forms.Label valueAmpScaleActiveCh;
        internal System.Windows.Forms.Label valueAmpOffsetActiveCh;
        internal System.Windows.Forms.Label valueTimeScale;
        internal System.Windows.Forms.Label valueTimeOffsetMin;
        internal System.Windows.Forms.Label valueTimeOffsetMax;
        internal System.Windows.Forms.Label valueAmpSMFActiveCh;
        internal System.Windows.Forms.Label valueBitRate;
        internal System.Windows.Forms.Label valuePrecisionTriggerStatus;
        internal System.Windows.Forms.Label valueChannelMathEnabled;
        private System.Windows.Forms.Label labelHeadTitle;
        private System.Windows.Forms.Label labelHeadAmplitude;
        private System.Windows.Forms.Label labelHeadAmpLevel;
        private System.Windows.Forms.Label labelHeadAmpScale;
        private System.Windows.Forms.Label labelHeadAmpOffset;
        private System.Windows.Forms.Label labelHeadTime;
        private System.Windows.Forms.Label labelHeadTimeScale;
        private System.Windows.Forms.Label labelHeadTimeOffset;
        private System.Windows.Forms.Label labelHeadTimeOffsetMin;
        private System.Windows.Forms.Label labelHeadTimeOffsetMax;
        private System.Windows.Forms.Label labelHeadBitRate;
        internal System.Windows.Forms.Label labelHeadAmpActiveCh;
        internal System.Windows.Forms.Label labelDummyAmpActiveCh;
        internal System.Windows.Forms.Label valueRefEquActiveCh;






    }
}
