namespace ApplicationWaveForm
{
    partial class ColorSettingDialogForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelWaveformColor = new ApplicationWaveForm.NoClipChildrentPanel();
            this.panelChD = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelColorChD = new System.Windows.Forms.Label();
            this.buttonEqualizedColorChD = new ApplicationWaveForm.BertWaveButton();
            this.buttonGrayColorChD = new ApplicationWaveForm.BertWaveButton();
            this.panelChC = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelColorChC = new System.Windows.Forms.Label();
            this.buttonGrayColorChC = new ApplicationWaveForm.BertWaveButton();
            this.buttonEqualizedColorChC = new ApplicationWaveForm.BertWaveButton();
            this.panelChB = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelColorChB = new System.Windows.Forms.Label();
            this.buttonGrayColorChB = new ApplicationWaveForm.BertWaveButton();
            this.buttonEqualizedColorChB = new ApplicationWaveForm.BertWaveButton();
            this.panelChA = new ApplicationWaveForm.NoClipChildrentPanel();
            this.labelColorChA = new System.Windows.Forms.Label();
            this.buttonEqualizedColorChA = new ApplicationWaveForm.BertWaveButton();
            this.buttonGrayColorChA = new ApplicationWaveForm.BertWaveButton();
            this.labelTDECQEqualized = new System.Windows.Forms.Label();
            this.labelGrayScale = new System.Windows.Forms.Label();
            this.labelWaveformColor = new System.Windows.Forms.Label();
            this.panelWaveformColor.SuspendLayout();
            this.panelChD.SuspendLayout();
            this.panelChC.SuspendLayout();
            this.panelChB.SuspendLayout();
            this.panelChA.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWaveformColor
            // 
            this.panelWaveformColor.BackColor = System.Drawing.Color.Transparent;
            this.panelWaveformColor.Controls.Add(this.panelChD);
            this.panelWaveformColor.Controls.Add(this.panelChC);
            this.panelWaveformColor.Controls.Add(this.panelChB);
            this.panelWaveformColor.Controls.Add(this.panelChA);
            this.panelWaveformColor.Controls.Add(this.labelTDECQEqualized);
            this.panelWaveformColor.Controls.Add(this.labelGrayScale);
            this.panelWaveformColor.Controls.Add(this.labelWaveformColor);
            this.panelWaveformColor.Location = new System.Drawing.Point(1, 1);
            this.panelWaveformColor.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelWaveformColor.Name = "panelWaveformColor";
            this.panelWaveformColor.Size = new System.Drawing.Size(382, 236);
            this.panelWaveformColor.TabIndex = 46;
            this.panelWaveformColor.Paint += new System.Windows.Forms.PaintEventHandler(this.panelWaveformColor_Paint);
            // 
            // panelChD
            // 
            this.panelChD.Controls.Add(this.labelColorChD);
            this.panelChD.Controls.Add(this.buttonEqualizedColorChD);
            this.panelChD.Controls.Add(this.buttonGrayColorChD);
            this.panelChD.Location = new System.Drawing.Point(298, 51);
            this.panelChD.Name = "panelChD";
            this.panelChD.Size = new System.Drawing.Size(64, 145);
            this.panelChD.TabIndex = 69;
            // 
            // labelColorChD
            // 
            this.labelColorChD.BackColor = System.Drawing.Color.Transparent;
            this.labelColorChD.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColorChD.Location = new System.Drawing.Point(12, 5);
            this.labelColorChD.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelColorChD.Name = "labelColorChD";
            this.labelColorChD.Size = new System.Drawing.Size(40, 23);
            this.labelColorChD.TabIndex = 63;
            this.labelColorChD.Text = "Ch D";
            this.labelColorChD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonEqualizedColorChD
            // 
            this.buttonEqualizedColorChD.BackColor = System.Drawing.Color.White;
            this.buttonEqualizedColorChD.DisabledButtonUpImage = null;
            this.buttonEqualizedColorChD.EnabledButtonDownImage = null;
            this.buttonEqualizedColorChD.EnabledButtonUpImage = null;
            this.buttonEqualizedColorChD.FlatAppearance.BorderSize = 0;
            this.buttonEqualizedColorChD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizedColorChD.Location = new System.Drawing.Point(12, 92);
            this.buttonEqualizedColorChD.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonEqualizedColorChD.Name = "buttonEqualizedColorChD";
            this.buttonEqualizedColorChD.Size = new System.Drawing.Size(40, 40);
            this.buttonEqualizedColorChD.TabIndex = 7;
            this.buttonEqualizedColorChD.UseVisualStyleBackColor = false;
            this.buttonEqualizedColorChD.Click += new System.EventHandler(this.buttonEqualizedColorChD_Click);
            // 
            // buttonGrayColorChD
            // 
            this.buttonGrayColorChD.BackColor = System.Drawing.Color.White;
            this.buttonGrayColorChD.DisabledButtonUpImage = null;
            this.buttonGrayColorChD.EnabledButtonDownImage = null;
            this.buttonGrayColorChD.EnabledButtonUpImage = null;
            this.buttonGrayColorChD.FlatAppearance.BorderSize = 0;
            this.buttonGrayColorChD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGrayColorChD.Location = new System.Drawing.Point(12, 32);
            this.buttonGrayColorChD.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonGrayColorChD.Name = "buttonGrayColorChD";
            this.buttonGrayColorChD.Size = new System.Drawing.Size(40, 40);
            this.buttonGrayColorChD.TabIndex = 6;
            this.buttonGrayColorChD.UseVisualStyleBackColor = false;
            this.buttonGrayColorChD.Click += new System.EventHandler(this.buttonGrayColorChD_Click);
            // 
            // panelChC
            // 
            this.panelChC.Controls.Add(this.labelColorChC);
            this.panelChC.Controls.Add(this.buttonGrayColorChC);
            this.panelChC.Controls.Add(this.buttonEqualizedColorChC);
            this.panelChC.Location = new System.Drawing.Point(233, 51);
            this.panelChC.Name = "panelChC";
            this.panelChC.Size = new System.Drawing.Size(64, 145);
            this.panelChC.TabIndex = 68;
            // 
            // labelColorChC
            // 
            this.labelColorChC.BackColor = System.Drawing.Color.Transparent;
            this.labelColorChC.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColorChC.Location = new System.Drawing.Point(12, 5);
            this.labelColorChC.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelColorChC.Name = "labelColorChC";
            this.labelColorChC.Size = new System.Drawing.Size(40, 23);
            this.labelColorChC.TabIndex = 62;
            this.labelColorChC.Text = "Ch C";
            this.labelColorChC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonGrayColorChC
            // 
            this.buttonGrayColorChC.BackColor = System.Drawing.Color.White;
            this.buttonGrayColorChC.DisabledButtonUpImage = null;
            this.buttonGrayColorChC.EnabledButtonDownImage = null;
            this.buttonGrayColorChC.EnabledButtonUpImage = null;
            this.buttonGrayColorChC.FlatAppearance.BorderSize = 0;
            this.buttonGrayColorChC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGrayColorChC.Location = new System.Drawing.Point(12, 32);
            this.buttonGrayColorChC.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonGrayColorChC.Name = "buttonGrayColorChC";
            this.buttonGrayColorChC.Size = new System.Drawing.Size(40, 40);
            this.buttonGrayColorChC.TabIndex = 4;
            this.buttonGrayColorChC.UseVisualStyleBackColor = false;
            this.buttonGrayColorChC.Click += new System.EventHandler(this.buttonGrayColorChC_Click);
            // 
            // buttonEqualizedColorChC
            // 
            this.buttonEqualizedColorChC.BackColor = System.Drawing.Color.White;
            this.buttonEqualizedColorChC.DisabledButtonUpImage = null;
            this.buttonEqualizedColorChC.EnabledButtonDownImage = null;
            this.buttonEqualizedColorChC.EnabledButtonUpImage = null;
            this.buttonEqualizedColorChC.FlatAppearance.BorderSize = 0;
            this.buttonEqualizedColorChC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizedColorChC.Location = new System.Drawing.Point(12, 92);
            this.buttonEqualizedColorChC.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonEqualizedColorChC.Name = "buttonEqualizedColorChC";
            this.buttonEqualizedColorChC.Size = new System.Drawing.Size(40, 40);
            this.buttonEqualizedColorChC.TabIndex = 5;
            this.buttonEqualizedColorChC.UseVisualStyleBackColor = false;
            this.buttonEqualizedColorChC.Click += new System.EventHandler(this.buttonEqualizedColorChC_Click);
            // 
            // panelChB
            // 
            this.panelChB.Controls.Add(this.labelColorChB);
            this.panelChB.Controls.Add(this.buttonGrayColorChB);
            this.panelChB.Controls.Add(this.buttonEqualizedColorChB);
            this.panelChB.Location = new System.Drawing.Point(168, 51);
            this.panelChB.Name = "panelChB";
            this.panelChB.Size = new System.Drawing.Size(64, 145);
            this.panelChB.TabIndex = 67;
            // 
            // labelColorChB
            // 
            this.labelColorChB.BackColor = System.Drawing.Color.Transparent;
            this.labelColorChB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColorChB.Location = new System.Drawing.Point(12, 5);
            this.labelColorChB.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelColorChB.Name = "labelColorChB";
            this.labelColorChB.Size = new System.Drawing.Size(40, 23);
            this.labelColorChB.TabIndex = 61;
            this.labelColorChB.Text = "Ch B";
            this.labelColorChB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonGrayColorChB
            // 
            this.buttonGrayColorChB.BackColor = System.Drawing.Color.White;
            this.buttonGrayColorChB.DisabledButtonUpImage = null;
            this.buttonGrayColorChB.EnabledButtonDownImage = null;
            this.buttonGrayColorChB.EnabledButtonUpImage = null;
            this.buttonGrayColorChB.FlatAppearance.BorderSize = 0;
            this.buttonGrayColorChB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGrayColorChB.Location = new System.Drawing.Point(12, 32);
            this.buttonGrayColorChB.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonGrayColorChB.Name = "buttonGrayColorChB";
            this.buttonGrayColorChB.Size = new System.Drawing.Size(40, 40);
            this.buttonGrayColorChB.TabIndex = 2;
            this.buttonGrayColorChB.UseVisualStyleBackColor = false;
            this.buttonGrayColorChB.Click += new System.EventHandler(this.buttonGrayColorChB_Click);
            // 
            // buttonEqualizedColorChB
            // 
            this.buttonEqualizedColorChB.BackColor = System.Drawing.Color.White;
            this.buttonEqualizedColorChB.DisabledButtonUpImage = null;
            this.buttonEqualizedColorChB.EnabledButtonDownImage = null;
            this.buttonEqualizedColorChB.EnabledButtonUpImage = null;
            this.buttonEqualizedColorChB.FlatAppearance.BorderSize = 0;
            this.buttonEqualizedColorChB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizedColorChB.Location = new System.Drawing.Point(12, 92);
            this.buttonEqualizedColorChB.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonEqualizedColorChB.Name = "buttonEqualizedColorChB";
            this.buttonEqualizedColorChB.Size = new System.Drawing.Size(40, 40);
            this.buttonEqualizedColorChB.TabIndex = 3;
            this.buttonEqualizedColorChB.UseVisualStyleBackColor = false;
            this.buttonEqualizedColorChB.Click += new System.EventHandler(this.buttonEqualizedColorChB_Click);
            // 
            // panelChA
            // 
            this.panelChA.Controls.Add(this.labelColorChA);
            this.panelChA.Controls.Add(this.buttonEqualizedColorChA);
            this.panelChA.Controls.Add(this.buttonGrayColorChA);
            this.panelChA.Location = new System.Drawing.Point(103, 51);
            this.panelChA.Name = "panelChA";
            this.panelChA.Size = new System.Drawing.Size(64, 145);
            this.panelChA.TabIndex = 66;
            // 
            // labelColorChA
            // 
            this.labelColorChA.BackColor = System.Drawing.Color.Transparent;
            this.labelColorChA.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelColorChA.Location = new System.Drawing.Point(12, 5);
            this.labelColorChA.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelColorChA.Name = "labelColorChA";
            this.labelColorChA.Size = new System.Drawing.Size(40, 23);
            this.labelColorChA.TabIndex = 60;
            this.labelColorChA.Text = "Ch A";
            this.labelColorChA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonEqualizedColorChA
            // 
            this.buttonEqualizedColorChA.BackColor = System.Drawing.Color.White;
            this.buttonEqualizedColorChA.DisabledButtonUpImage = null;
            this.buttonEqualizedColorChA.EnabledButtonDownImage = null;
            this.buttonEqualizedColorChA.EnabledButtonUpImage = null;
            this.buttonEqualizedColorChA.FlatAppearance.BorderSize = 0;
            this.buttonEqualizedColorChA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEqualizedColorChA.Location = new System.Drawing.Point(12, 92);
            this.buttonEqualizedColorChA.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonEqualizedColorChA.Name = "buttonEqualizedColorChA";
            this.buttonEqualizedColorChA.Size = new System.Drawing.Size(40, 40);
            this.buttonEqualizedColorChA.TabIndex = 1;
            this.buttonEqualizedColorChA.UseVisualStyleBackColor = false;
            this.buttonEqualizedColorChA.Click += new System.EventHandler(this.buttonEqualizedColorChA_Click);
            // 
            // buttonGrayColorChA
            // 
            this.buttonGrayColorChA.BackColor = System.Drawing.Color.White;
            this.buttonGrayColorChA.DisabledButtonUpImage = null;
            this.buttonGrayColorChA.EnabledButtonDownImage = null;
            this.buttonGrayColorChA.EnabledButtonUpImage = null;
            this.buttonGrayColorChA.FlatAppearance.BorderSize = 0;
            this.buttonGrayColorChA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGrayColorChA.Location = new System.Drawing.Point(12, 32);
            this.buttonGrayColorChA.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonGrayColorChA.Name = "buttonGrayColorChA";
            this.buttonGrayColorChA.Size = new System.Drawing.Size(40, 40);
            this.buttonGrayColorChA.TabIndex = 0;
            this.buttonGrayColorChA.UseVisualStyleBackColor = false;
            this.buttonGrayColorChA.Click += new System.EventHandler(this.buttonGrayColorChA_Click);
            // 
            // labelTDECQEqualized
            // 
            this.labelTDECQEqualized.BackColor = System.Drawing.Color.Transparent;
            this.labelTDECQEqualized.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTDECQEqualized.Location = new System.Drawing.Point(26, 143);
            this.labelTDECQEqualized.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelTDECQEqualized.Name = "labelTDECQEqualized";
            this.labelTDECQEqualized.Size = new System.Drawing.Size(83, 40);
            this.labelTDECQEqualized.TabIndex = 65;
            this.labelTDECQEqualized.Text = "TDECQ\r\nEqualized";
            this.labelTDECQEqualized.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGrayScale
            // 
            this.labelGrayScale.BackColor = System.Drawing.Color.Transparent;
            this.labelGrayScale.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelGrayScale.Location = new System.Drawing.Point(26, 83);
            this.labelGrayScale.Margin = new System.Windows.Forms.Padding(18, 11, 4, 0);
            this.labelGrayScale.Name = "labelGrayScale";
            this.labelGrayScale.Size = new System.Drawing.Size(83, 40);
            this.labelGrayScale.TabIndex = 64;
            this.labelGrayScale.Text = "Gray Scale";
            this.labelGrayScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelWaveformColor
            // 
            this.labelWaveformColor.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.labelWaveformColor.AutoSize = true;
            this.labelWaveformColor.BackColor = System.Drawing.Color.Transparent;
            this.labelWaveformColor.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelWaveformColor.Location = new System.Drawing.Point(21, 11);
            this.labelWaveformColor.Margin = new System.Windows.Forms.Padding(4, 11, 4, 0);
            this.labelWaveformColor.Name = "labelWaveformColor";
            this.labelWaveformColor.Size = new System.Drawing.Size(121, 18);
            this.labelWaveformColor.TabIndex = 45;
            this.labelWaveformColor.Text = "Waveform Color";
            // 
            // ColorSettingDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(374, 241);
            this.Controls.Add(this.panelWaveformColor);
            this.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "ColorSettingDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Color Setting Dialog";
            this.panelWaveformColor.ResumeLayout(false);
            this.panelWaveformColor.PerformLayout();
            this.panelChD.ResumeLayout(false);
            this.panelChC.ResumeLayout(false);
            this.panelChB.ResumeLayout(false);
            this.panelChA.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelWaveformColor;
        private BertWaveButton buttonGrayColorChA;
        private BertWaveButton buttonEqualizedColorChA;
        private BertWaveButton buttonEqualizedColorChB;
        private BertWaveButton buttonGrayColorChB;
        private BertWaveButton buttonEqualizedColorChC;
        private BertWaveButton buttonGrayColorChC;
        private BertWaveButton buttonEqualizedColorChD;
        private BertWaveButton buttonGrayColorChD;
        private NoClipChildrentPanel panelWaveformColor;
        private System.Windows.Forms.Label labelColorChB;
        private System.Windows.Forms.Label labelColorChA;
        private NoClipChildrentPanel panelChB;
        private NoClipChildrentPanel panelChA;
        private System.Windows.Forms.Label labelGrayScale;
        private NoClipChildrentPanel panelChC;
        private System.Windows.Forms.Label labelColorChC;
        private NoClipChildrentPanel panelChD;
        private System.Windows.Forms.Label labelColorChD;
        private System.Windows.Forms.Label labelTDECQEqualized;
    }
}
