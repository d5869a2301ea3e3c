namespace ApplicationWaveForm
{
    partial class InputStringKeyBoard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputStringKeyBoard));
            this.textBoxLabelString = new System.Windows.Forms.TextBox();
            this.buttonOk = new ApplicationWaveForm.BertWavePanelButton();
            this.textBoxRectX = new ApplicationWaveForm.BertWaveTextBox();
            this.textBoxRectY = new ApplicationWaveForm.BertWaveTextBox();
            this.labelRectXTitle = new System.Windows.Forms.Label();
            this.labelRectYTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxLabelString
            // 
            this.textBoxLabelString.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.textBoxLabelString.Location = new System.Drawing.Point(12, 24);
            this.textBoxLabelString.MaxLength = 1023;
            this.textBoxLabelString.Name = "textBoxLabelString";
            this.textBoxLabelString.Size = new System.Drawing.Size(772, 22);
            this.textBoxLabelString.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.CanRepeatingClick = false;
            this.buttonOk.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOk.DisabledButtonUpImage")));
            this.buttonOk.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOk.EnabledButtonDownImage")));
            this.buttonOk.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonOk.EnabledButtonUpImage")));
            this.buttonOk.FlatAppearance.BorderSize = 0;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.Black;
            this.buttonOk.Location = new System.Drawing.Point(664, 57);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(120, 35);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Tag = "4";
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // textBoxRectX
            // 
            this.textBoxRectX.BackColor = System.Drawing.Color.White;
            this.textBoxRectX.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRectX.Highlight = false;
            this.textBoxRectX.Location = new System.Drawing.Point(93, 57);
            this.textBoxRectX.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxRectX.Name = "textBoxRectX";
            this.textBoxRectX.Size = new System.Drawing.Size(87, 35);
            this.textBoxRectX.TabIndex = 3;
            this.textBoxRectX.Text = "100";
            this.textBoxRectX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRectX_KeyPress);
            this.textBoxRectX.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRectX_MouseClick);
            // 
            // textBoxRectY
            // 
            this.textBoxRectY.BackColor = System.Drawing.Color.White;
            this.textBoxRectY.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxRectY.Highlight = false;
            this.textBoxRectY.Location = new System.Drawing.Point(249, 57);
            this.textBoxRectY.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxRectY.Name = "textBoxRectY";
            this.textBoxRectY.Size = new System.Drawing.Size(84, 35);
            this.textBoxRectY.TabIndex = 5;
            this.textBoxRectY.Text = "100";
            this.textBoxRectY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRectY_KeyPress);
            this.textBoxRectY.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRectY_MouseClick);
            // 
            // labelRectXTitle
            // 
            this.labelRectXTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelRectXTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRectXTitle.Location = new System.Drawing.Point(52, 57);
            this.labelRectXTitle.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelRectXTitle.Name = "labelRectXTitle";
            this.labelRectXTitle.Size = new System.Drawing.Size(35, 35);
            this.labelRectXTitle.TabIndex = 2;
            this.labelRectXTitle.Text = "X";
            this.labelRectXTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRectYTitle
            // 
            this.labelRectYTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelRectYTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelRectYTitle.Location = new System.Drawing.Point(208, 57);
            this.labelRectYTitle.Margin = new System.Windows.Forms.Padding(15, 10, 3, 0);
            this.labelRectYTitle.Name = "labelRectYTitle";
            this.labelRectYTitle.Size = new System.Drawing.Size(35, 35);
            this.labelRectYTitle.TabIndex = 4;
            this.labelRectYTitle.Text = "Y";
            this.labelRectYTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // InputStringKeyBoard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(796, 104);
            this.Controls.Add(this.labelRectYTitle);
            this.Controls.Add(this.labelRectXTitle);
            this.Controls.Add(this.textBoxRectY);
            this.Controls.Add(this.textBoxRectX);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textBoxLabelString);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputStringKeyBoard";
            this.ShowIcon = false;
            this.Text = "Label";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImputStringKey_FormClosing);
            this.Load += new System.EventHandler(this.ImputStringKeyBoard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxLabelString;
        private BertWavePanelButton buttonOk;
        private BertWaveTextBox textBoxRectX;
        private BertWaveTextBox textBoxRectY;
        private System.Windows.Forms.Label labelRectXTitle;
        private System.Windows.Forms.Label labelRectYTitle;
    }
}
