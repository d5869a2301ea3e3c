namespace ApplicationWaveForm
{
    partial class MeasureSetupAmplitudeTimeDialogForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureSetupAmplitudeTimeDialogForm));
            this.panelAmplitudeTime = new ApplicationWaveForm.NoClipChildrentPanel();
            this.buttonNoiseMeasureArea = new ApplicationWaveForm.BertWaveSelectButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSNRDefine = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.buttonRiseFallTime = new ApplicationWaveForm.BertWaveSelectButton();
            this.buttonRiseFallTimeCorrectionEnable = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.textBoxRiseFallCorrectionFactor = new ApplicationWaveForm.BertWaveTextBox();
            this.textBoxEyeBoundaryOffsetFromCrossing = new ApplicationWaveForm.BertWaveTextBox();
            this.textBoxEyeBoundaryWidth = new ApplicationWaveForm.BertWaveTextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelEYEBoundary = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.panelAmplitudeTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAmplitudeTime
            // 
            this.panelAmplitudeTime.BackColor = System.Drawing.Color.Transparent;
            this.panelAmplitudeTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAmplitudeTime.Controls.Add(this.buttonNoiseMeasureArea);
            this.panelAmplitudeTime.Controls.Add(this.label1);
            this.panelAmplitudeTime.Controls.Add(this.labelSNRDefine);
            this.panelAmplitudeTime.Controls.Add(this.label28);
            this.panelAmplitudeTime.Controls.Add(this.label29);
            this.panelAmplitudeTime.Controls.Add(this.label27);
            this.panelAmplitudeTime.Controls.Add(this.buttonRiseFallTime);
            this.panelAmplitudeTime.Controls.Add(this.buttonRiseFallTimeCorrectionEnable);
            this.panelAmplitudeTime.Controls.Add(this.textBoxRiseFallCorrectionFactor);
            this.panelAmplitudeTime.Controls.Add(this.textBoxEyeBoundaryOffsetFromCrossing);
            this.panelAmplitudeTime.Controls.Add(this.textBoxEyeBoundaryWidth);
            this.panelAmplitudeTime.Controls.Add(this.label25);
            this.panelAmplitudeTime.Controls.Add(this.label24);
            this.panelAmplitudeTime.Controls.Add(this.label22);
            this.panelAmplitudeTime.Controls.Add(this.label23);
            this.panelAmplitudeTime.Controls.Add(this.label2);
            this.panelAmplitudeTime.Controls.Add(this.labelEYEBoundary);
            this.panelAmplitudeTime.Controls.Add(this.labelTime);
            this.panelAmplitudeTime.Location = new System.Drawing.Point(1, 1);
            this.panelAmplitudeTime.Name = "panelAmplitudeTime";
            this.panelAmplitudeTime.Size = new System.Drawing.Size(372, 381);
            this.panelAmplitudeTime.TabIndex = 0;
            this.panelAmplitudeTime.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAmplitudeTime_Paint);
            // 
            // buttonNoiseMeasureArea
            // 
            this.buttonNoiseMeasureArea.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonNoiseMeasureArea.DisabledButtonUpImage")));
            this.buttonNoiseMeasureArea.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonNoiseMeasureArea.EnabledButtonDownImage")));
            this.buttonNoiseMeasureArea.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonNoiseMeasureArea.EnabledButtonUpImage")));
            this.buttonNoiseMeasureArea.FlatAppearance.BorderSize = 0;
            this.buttonNoiseMeasureArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNoiseMeasureArea.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonNoiseMeasureArea.ForeColor = System.Drawing.Color.Black;
            this.buttonNoiseMeasureArea.Location = new System.Drawing.Point(198, 337);
            this.buttonNoiseMeasureArea.Name = "buttonNoiseMeasureArea";
            this.buttonNoiseMeasureArea.Size = new System.Drawing.Size(167, 35);
            this.buttonNoiseMeasureArea.TabIndex = 40;
            this.buttonNoiseMeasureArea.Text = "One Level + Zero Level";
            this.buttonNoiseMeasureArea.UseVisualStyleBackColor = true;
            this.buttonNoiseMeasureArea.Click += new System.EventHandler(this.buttonNoiseMeasureArea_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(24, 346);
            this.label1.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 16);
            this.label1.TabIndex = 39;
            this.label1.Text = "Noise Measure Area";
            // 
            // labelSNRDefine
            // 
            this.labelSNRDefine.AutoSize = true;
            this.labelSNRDefine.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelSNRDefine.Location = new System.Drawing.Point(9, 303);
            this.labelSNRDefine.Margin = new System.Windows.Forms.Padding(3, 25, 3, 5);
            this.labelSNRDefine.Name = "labelSNRDefine";
            this.labelSNRDefine.Size = new System.Drawing.Size(113, 18);
            this.labelSNRDefine.TabIndex = 38;
            this.labelSNRDefine.Text = "SNR Definition";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(344, 125);
            this.label28.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(22, 16);
            this.label28.TabIndex = 37;
            this.label28.Text = "ps";
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(24, 116);
            this.label29.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(165, 35);
            this.label29.TabIndex = 4;
            this.label29.Text = "Correction Factor";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label27.Location = new System.Drawing.Point(24, 84);
            this.label27.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(169, 16);
            this.label27.TabIndex = 3;
            this.label27.Text = "Rise/Fall Time Correction";
            // 
            // buttonRiseFallTime
            // 
            this.buttonRiseFallTime.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTime.DisabledButtonUpImage")));
            this.buttonRiseFallTime.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTime.EnabledButtonDownImage")));
            this.buttonRiseFallTime.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTime.EnabledButtonUpImage")));
            this.buttonRiseFallTime.FlatAppearance.BorderSize = 0;
            this.buttonRiseFallTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRiseFallTime.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRiseFallTime.ForeColor = System.Drawing.Color.Black;
            this.buttonRiseFallTime.Location = new System.Drawing.Point(198, 34);
            this.buttonRiseFallTime.Name = "buttonRiseFallTime";
            this.buttonRiseFallTime.Size = new System.Drawing.Size(120, 35);
            this.buttonRiseFallTime.TabIndex = 8;
            this.buttonRiseFallTime.Text = "20/80 %";
            this.buttonRiseFallTime.UseVisualStyleBackColor = true;
            this.buttonRiseFallTime.Click += new System.EventHandler(this.buttonRiseFallTime_Click);
            // 
            // buttonRiseFallTimeCorrectionEnable
            // 
            this.buttonRiseFallTimeCorrectionEnable.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRiseFallTimeCorrectionEnable.AutoCheck = false;
            this.buttonRiseFallTimeCorrectionEnable.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonRiseFallTimeCorrectionEnable.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTimeCorrectionEnable.ButtonDownImage")));
            this.buttonRiseFallTimeCorrectionEnable.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTimeCorrectionEnable.ButtonUpImage")));
            this.buttonRiseFallTimeCorrectionEnable.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTimeCorrectionEnable.DisabledButtonDownImage")));
            this.buttonRiseFallTimeCorrectionEnable.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonRiseFallTimeCorrectionEnable.DisabledButtonUpImage")));
            this.buttonRiseFallTimeCorrectionEnable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonRiseFallTimeCorrectionEnable.LEDButtonDownImage = null;
            this.buttonRiseFallTimeCorrectionEnable.LEDButtonUpImage = null;
            this.buttonRiseFallTimeCorrectionEnable.Location = new System.Drawing.Point(198, 75);
            this.buttonRiseFallTimeCorrectionEnable.Name = "buttonRiseFallTimeCorrectionEnable";
            this.buttonRiseFallTimeCorrectionEnable.Size = new System.Drawing.Size(120, 35);
            this.buttonRiseFallTimeCorrectionEnable.TabIndex = 9;
            this.buttonRiseFallTimeCorrectionEnable.Text = "Off";
            this.buttonRiseFallTimeCorrectionEnable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRiseFallTimeCorrectionEnable.TextLine2 = null;
            this.buttonRiseFallTimeCorrectionEnable.UseVisualStyleBackColor = false;
            this.buttonRiseFallTimeCorrectionEnable.Click += new System.EventHandler(this.buttonRiseFallTimeCorrectionEnable_Click);
            // 
            // textBoxRiseFallCorrectionFactor
            // 
            this.textBoxRiseFallCorrectionFactor.BackColor = System.Drawing.Color.White;
            this.textBoxRiseFallCorrectionFactor.Enabled = false;
            this.textBoxRiseFallCorrectionFactor.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRiseFallCorrectionFactor.Highlight = false;
            this.textBoxRiseFallCorrectionFactor.Location = new System.Drawing.Point(198, 116);
            this.textBoxRiseFallCorrectionFactor.Name = "textBoxRiseFallCorrectionFactor";
            this.textBoxRiseFallCorrectionFactor.Size = new System.Drawing.Size(143, 35);
            this.textBoxRiseFallCorrectionFactor.TabIndex = 10;
            this.textBoxRiseFallCorrectionFactor.Text = "0.50";
            this.textBoxRiseFallCorrectionFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRiseFallCorrectionFactor_KeyPress);
            this.textBoxRiseFallCorrectionFactor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRiseFallCorrectionFactor_MouseClick);
            // 
            // textBoxEyeBoundaryOffsetFromCrossing
            // 
            this.textBoxEyeBoundaryOffsetFromCrossing.BackColor = System.Drawing.Color.White;
            this.textBoxEyeBoundaryOffsetFromCrossing.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxEyeBoundaryOffsetFromCrossing.Highlight = false;
            this.textBoxEyeBoundaryOffsetFromCrossing.Location = new System.Drawing.Point(198, 202);
            this.textBoxEyeBoundaryOffsetFromCrossing.Name = "textBoxEyeBoundaryOffsetFromCrossing";
            this.textBoxEyeBoundaryOffsetFromCrossing.Size = new System.Drawing.Size(143, 35);
            this.textBoxEyeBoundaryOffsetFromCrossing.TabIndex = 11;
            this.textBoxEyeBoundaryOffsetFromCrossing.Text = "0.50";
            this.textBoxEyeBoundaryOffsetFromCrossing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEyeBoundaryOffsetFromCrossing_KeyPress);
            this.textBoxEyeBoundaryOffsetFromCrossing.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxEyeBoundaryOffsetFromCrossing_MouseClick);
            // 
            // textBoxEyeBoundaryWidth
            // 
            this.textBoxEyeBoundaryWidth.BackColor = System.Drawing.Color.White;
            this.textBoxEyeBoundaryWidth.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxEyeBoundaryWidth.Highlight = false;
            this.textBoxEyeBoundaryWidth.Location = new System.Drawing.Point(198, 243);
            this.textBoxEyeBoundaryWidth.Name = "textBoxEyeBoundaryWidth";
            this.textBoxEyeBoundaryWidth.Size = new System.Drawing.Size(143, 35);
            this.textBoxEyeBoundaryWidth.TabIndex = 12;
            this.textBoxEyeBoundaryWidth.Text = "0.20";
            this.textBoxEyeBoundaryWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEyeBoundaryWidth_KeyPress);
            this.textBoxEyeBoundaryWidth.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxEyeBoundaryWidth_MouseClick);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(344, 252);
            this.label25.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(21, 16);
            this.label25.TabIndex = 30;
            this.label25.Text = "UI";
            // 
            // label24
            // 
            this.label24.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(24, 243);
            this.label24.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(165, 35);
            this.label24.TabIndex = 7;
            this.label24.Text = "Width";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(344, 211);
            this.label22.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(21, 16);
            this.label22.TabIndex = 31;
            this.label22.Text = "UI";
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(24, 202);
            this.label23.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(165, 35);
            this.label23.TabIndex = 6;
            this.label23.Text = "Offset from Crossing";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 43);
            this.label2.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Rise/Fall Time";
            // 
            // labelEYEBoundary
            // 
            this.labelEYEBoundary.AutoSize = true;
            this.labelEYEBoundary.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelEYEBoundary.Location = new System.Drawing.Point(9, 169);
            this.labelEYEBoundary.Margin = new System.Windows.Forms.Padding(3, 25, 3, 5);
            this.labelEYEBoundary.Name = "labelEYEBoundary";
            this.labelEYEBoundary.Size = new System.Drawing.Size(110, 18);
            this.labelEYEBoundary.TabIndex = 5;
            this.labelEYEBoundary.Text = "EYE Boundary";
            // 
            // labelTime
            // 
            this.labelTime.AutoSize = true;
            this.labelTime.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTime.Location = new System.Drawing.Point(9, 9);
            this.labelTime.Margin = new System.Windows.Forms.Padding(3, 25, 3, 5);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(43, 18);
            this.labelTime.TabIndex = 1;
            this.labelTime.Text = "Time";
            // 
            // MeasureSetupAmplitudeTimeDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(374, 385);
            this.Controls.Add(this.panelAmplitudeTime);
            this.Name = "MeasureSetupAmplitudeTimeDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup (NRZ Amplitude/Time)";
            this.panelAmplitudeTime.ResumeLayout(false);
            this.panelAmplitudeTime.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private NoClipChildrentPanel panelAmplitudeTime;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label27;
        private BertWaveSelectButton buttonRiseFallTime;
        private BertWavePanelToggleButton buttonRiseFallTimeCorrectionEnable;
        private BertWaveTextBox textBoxRiseFallCorrectionFactor;
        private BertWaveTextBox textBoxEyeBoundaryOffsetFromCrossing;
        private BertWaveTextBox textBoxEyeBoundaryWidth;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelEYEBoundary;
        private System.Windows.Forms.Label labelTime;
        private BertWaveSelectButton buttonNoiseMeasureArea;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSNRDefine;

    }
}
