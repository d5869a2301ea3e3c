namespace ApplicationWaveForm {
    partial class MeasurementMaskTestAllHalf {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.labelTitle = new System.Windows.Forms.Label();
            this.valueHitThreshold = new System.Windows.Forms.Label();
            this.labelHitType = new System.Windows.Forms.Label();
            this.labelMaskChannelD = new System.Windows.Forms.Label();
            this.labelMaskChannelC = new System.Windows.Forms.Label();
            this.labelMaskChannelB = new System.Windows.Forms.Label();
            this.labelMaskChannelA = new System.Windows.Forms.Label();
            this.labelHeadMaskChannel = new System.Windows.Forms.Label();
            this.labelRestrictionEnabled = new System.Windows.Forms.Label();
            this.labelCurrentMaskName = new System.Windows.Forms.Label();
            this.labelCurrentMask = new System.Windows.Forms.Label();
            this.labelMaskMargin = new System.Windows.Forms.Label();
            this.labelMaskValueChD = new System.Windows.Forms.Label();
            this.labelMaskValueChC = new System.Windows.Forms.Label();
            this.labelMaskValueChB = new System.Windows.Forms.Label();
            this.labelMaskValueChA = new System.Windows.Forms.Label();
            this.labelMaskMarginUnitChA = new System.Windows.Forms.Label();
            this.labelMaskMarginUnitChB = new System.Windows.Forms.Label();
            this.labelMaskMarginUnitChC = new System.Windows.Forms.Label();
            this.labelMaskMarginUnitChD = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, -2);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(98, 16);
            this.labelTitle.TabIndex = 118;
            this.labelTitle.Text = "Mask Test - All";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueHitThreshold
            // 
            this.valueHitThreshold.BackColor = System.Drawing.Color.Transparent;
            this.valueHitThreshold.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueHitThreshold.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueHitThreshold.Location = new System.Drawing.Point(175, 79);
            this.valueHitThreshold.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.valueHitThreshold.Name = "valueHitThreshold";
            this.valueHitThreshold.Size = new System.Drawing.Size(96, 16);
            this.valueHitThreshold.TabIndex = 117;
            this.valueHitThreshold.Text = "N/A";
            this.valueHitThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelHitType
            // 
            this.labelHitType.BackColor = System.Drawing.Color.Transparent;
            this.labelHitType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHitType.Location = new System.Drawing.Point(8, 79);
            this.labelHitType.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelHitType.Name = "labelHitType";
            this.labelHitType.Size = new System.Drawing.Size(143, 16);
            this.labelHitType.TabIndex = 116;
            this.labelHitType.Text = "Hit Count";
            this.labelHitType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskChannelD
            // 
            this.labelMaskChannelD.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskChannelD.Location = new System.Drawing.Point(158, 63);
            this.labelMaskChannelD.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelD.Name = "labelMaskChannelD";
            this.labelMaskChannelD.Size = new System.Drawing.Size(14, 16);
            this.labelMaskChannelD.TabIndex = 115;
            this.labelMaskChannelD.Text = "D";
            this.labelMaskChannelD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelC
            // 
            this.labelMaskChannelC.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskChannelC.Location = new System.Drawing.Point(158, 47);
            this.labelMaskChannelC.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelC.Name = "labelMaskChannelC";
            this.labelMaskChannelC.Size = new System.Drawing.Size(14, 16);
            this.labelMaskChannelC.TabIndex = 114;
            this.labelMaskChannelC.Text = "C";
            this.labelMaskChannelC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelB
            // 
            this.labelMaskChannelB.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskChannelB.Location = new System.Drawing.Point(158, 31);
            this.labelMaskChannelB.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelB.Name = "labelMaskChannelB";
            this.labelMaskChannelB.Size = new System.Drawing.Size(14, 16);
            this.labelMaskChannelB.TabIndex = 113;
            this.labelMaskChannelB.Text = "B";
            this.labelMaskChannelB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaskChannelA
            // 
            this.labelMaskChannelA.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskChannelA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskChannelA.Location = new System.Drawing.Point(158, 15);
            this.labelMaskChannelA.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskChannelA.Name = "labelMaskChannelA";
            this.labelMaskChannelA.Size = new System.Drawing.Size(14, 16);
            this.labelMaskChannelA.TabIndex = 112;
            this.labelMaskChannelA.Text = "A";
            this.labelMaskChannelA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHeadMaskChannel
            // 
            this.labelHeadMaskChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadMaskChannel.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelHeadMaskChannel.Location = new System.Drawing.Point(147, -1);
            this.labelHeadMaskChannel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHeadMaskChannel.Name = "labelHeadMaskChannel";
            this.labelHeadMaskChannel.Size = new System.Drawing.Size(35, 16);
            this.labelHeadMaskChannel.TabIndex = 111;
            this.labelHeadMaskChannel.Text = "Ch";
            this.labelHeadMaskChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRestrictionEnabled
            // 
            this.labelRestrictionEnabled.AutoSize = true;
            this.labelRestrictionEnabled.BackColor = System.Drawing.Color.Transparent;
            this.labelRestrictionEnabled.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRestrictionEnabled.ForeColor = System.Drawing.Color.Red;
            this.labelRestrictionEnabled.Location = new System.Drawing.Point(8, 35);
            this.labelRestrictionEnabled.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelRestrictionEnabled.Name = "labelRestrictionEnabled";
            this.labelRestrictionEnabled.Size = new System.Drawing.Size(80, 32);
            this.labelRestrictionEnabled.TabIndex = 110;
            this.labelRestrictionEnabled.Text = "*Restriction\r\n Enabled";
            this.labelRestrictionEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRestrictionEnabled.Visible = false;
            // 
            // labelCurrentMaskName
            // 
            this.labelCurrentMaskName.AutoEllipsis = true;
            this.labelCurrentMaskName.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCurrentMaskName.Location = new System.Drawing.Point(138, 94);
            this.labelCurrentMaskName.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelCurrentMaskName.Name = "labelCurrentMaskName";
            this.labelCurrentMaskName.Size = new System.Drawing.Size(153, 15);
            this.labelCurrentMaskName.TabIndex = 107;
            this.labelCurrentMaskName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrentMask
            // 
            this.labelCurrentMask.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCurrentMask.Location = new System.Drawing.Point(8, 94);
            this.labelCurrentMask.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelCurrentMask.Name = "labelCurrentMask";
            this.labelCurrentMask.Size = new System.Drawing.Size(94, 15);
            this.labelCurrentMask.TabIndex = 108;
            this.labelCurrentMask.Text = "Current Mask";
            this.labelCurrentMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskMargin
            // 
            this.labelMaskMargin.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMargin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskMargin.Location = new System.Drawing.Point(7, 15);
            this.labelMaskMargin.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskMargin.Name = "labelMaskMargin";
            this.labelMaskMargin.Size = new System.Drawing.Size(147, 16);
            this.labelMaskMargin.TabIndex = 106;
            this.labelMaskMargin.Text = "Mask Margin";
            this.labelMaskMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskValueChD
            // 
            this.labelMaskValueChD.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskValueChD.Location = new System.Drawing.Point(175, 63);
            this.labelMaskValueChD.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelMaskValueChD.Name = "labelMaskValueChD";
            this.labelMaskValueChD.Size = new System.Drawing.Size(96, 16);
            this.labelMaskValueChD.TabIndex = 109;
            this.labelMaskValueChD.Text = "N/A";
            this.labelMaskValueChD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChC
            // 
            this.labelMaskValueChC.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskValueChC.Location = new System.Drawing.Point(175, 47);
            this.labelMaskValueChC.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelMaskValueChC.Name = "labelMaskValueChC";
            this.labelMaskValueChC.Size = new System.Drawing.Size(96, 16);
            this.labelMaskValueChC.TabIndex = 103;
            this.labelMaskValueChC.Text = "N/A";
            this.labelMaskValueChC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChB
            // 
            this.labelMaskValueChB.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskValueChB.Location = new System.Drawing.Point(175, 31);
            this.labelMaskValueChB.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskValueChB.Name = "labelMaskValueChB";
            this.labelMaskValueChB.Size = new System.Drawing.Size(96, 16);
            this.labelMaskValueChB.TabIndex = 104;
            this.labelMaskValueChB.Text = "N/A";
            this.labelMaskValueChB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskValueChA
            // 
            this.labelMaskValueChA.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskValueChA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMaskValueChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskValueChA.Location = new System.Drawing.Point(175, 15);
            this.labelMaskValueChA.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelMaskValueChA.Name = "labelMaskValueChA";
            this.labelMaskValueChA.Size = new System.Drawing.Size(96, 16);
            this.labelMaskValueChA.TabIndex = 105;
            this.labelMaskValueChA.Text = "Bottom.-100.0";
            this.labelMaskValueChA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMaskMarginUnitChA
            // 
            this.labelMaskMarginUnitChA.AutoSize = true;
            this.labelMaskMarginUnitChA.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMarginUnitChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskMarginUnitChA.Location = new System.Drawing.Point(273, 15);
            this.labelMaskMarginUnitChA.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskMarginUnitChA.Name = "labelMaskMarginUnitChA";
            this.labelMaskMarginUnitChA.Size = new System.Drawing.Size(18, 16);
            this.labelMaskMarginUnitChA.TabIndex = 119;
            this.labelMaskMarginUnitChA.Text = "%";
            this.labelMaskMarginUnitChA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskMarginUnitChB
            // 
            this.labelMaskMarginUnitChB.AutoSize = true;
            this.labelMaskMarginUnitChB.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMarginUnitChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskMarginUnitChB.Location = new System.Drawing.Point(273, 31);
            this.labelMaskMarginUnitChB.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskMarginUnitChB.Name = "labelMaskMarginUnitChB";
            this.labelMaskMarginUnitChB.Size = new System.Drawing.Size(18, 16);
            this.labelMaskMarginUnitChB.TabIndex = 120;
            this.labelMaskMarginUnitChB.Text = "%";
            this.labelMaskMarginUnitChB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskMarginUnitChC
            // 
            this.labelMaskMarginUnitChC.AutoSize = true;
            this.labelMaskMarginUnitChC.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMarginUnitChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskMarginUnitChC.Location = new System.Drawing.Point(273, 47);
            this.labelMaskMarginUnitChC.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskMarginUnitChC.Name = "labelMaskMarginUnitChC";
            this.labelMaskMarginUnitChC.Size = new System.Drawing.Size(18, 16);
            this.labelMaskMarginUnitChC.TabIndex = 121;
            this.labelMaskMarginUnitChC.Text = "%";
            this.labelMaskMarginUnitChC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMaskMarginUnitChD
            // 
            this.labelMaskMarginUnitChD.AutoSize = true;
            this.labelMaskMarginUnitChD.BackColor = System.Drawing.Color.Transparent;
            this.labelMaskMarginUnitChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMaskMarginUnitChD.Location = new System.Drawing.Point(273, 63);
            this.labelMaskMarginUnitChD.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelMaskMarginUnitChD.Name = "labelMaskMarginUnitChD";
            this.labelMaskMarginUnitChD.Size = new System.Drawing.Size(18, 16);
            this.labelMaskMarginUnitChD.TabIndex = 122;
            this.labelMaskMarginUnitChD.Text = "%";
            this.labelMaskMarginUnitChD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasurementMaskTestAllHalf
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelMaskMarginUnitChD);
            this.Controls.Add(this.labelMaskMarginUnitChC);
            this.Controls.Add(this.labelMaskMarginUnitChB);
            this.Controls.Add(this.labelMaskMarginUnitChA);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.valueHitThreshold);
            this.Controls.Add(this.labelHitType);
            this.Controls.Add(this.labelMaskChannelD);
            this.Controls.Add(this.labelMaskChannelC);
            this.Controls.Add(this.labelMaskChannelB);
            this.Controls.Add(this.labelMaskChannelA);
            this.Controls.Add(this.labelHeadMaskChannel);
            this.Controls.Add(this.labelRestrictionEnabled);
            this.Controls.Add(this.labelCurrentMaskName);
            this.Controls.Add(this.labelCurrentMask);
            this.Controls.Add(this.labelMaskMargin);
            this.Controls.Add(this.labelMaskValueChD);
            this.Controls.Add(this.labelMaskValueChC);
            this.Controls.Add(this.labelMaskValueChB);
            this.Controls.Add(this.labelMaskValueChA);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeasurementMaskTestAllHalf";
            this.Size = new System.Drawing.Size(633, 112);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label valueHitThreshold;
        internal System.Windows.Forms.Label labelHitType;
        internal System.Windows.Forms.Label labelMaskChannelD;
        internal System.Windows.Forms.Label labelMaskChannelC;
        internal System.Windows.Forms.Label labelMaskChannelB;
        internal System.Windows.Forms.Label labelMaskChannelA;
        private System.Windows.Forms.Label labelHeadMaskChannel;
        internal System.Windows.Forms.Label labelRestrictionEnabled;
        public System.Windows.Forms.Label labelCurrentMaskName;
        private System.Windows.Forms.Label labelCurrentMask;
        private System.Windows.Forms.Label labelMaskMargin;
        private System.Windows.Forms.Label labelMaskValueChD;
        private System.Windows.Forms.Label labelMaskValueChC;
        private System.Windows.Forms.Label labelMaskValueChB;
        private System.Windows.Forms.Label labelMaskValueChA;
        internal System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMaskMarginUnitChA;
        private System.Windows.Forms.Label labelMaskMarginUnitChB;
        private System.Windows.Forms.Label labelMaskMarginUnitChC;
        private System.Windows.Forms.Label labelMaskMarginUnitChD;
    }
}
