namespace ApplicationWaveForm
{
    partial class InputFileNameDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputFileNameDialog));
            this.buttonScreenKeyboard = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonOk = new ApplicationWaveForm.BertWavePanelButton();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonScreenKeyboard
            // 
            this.buttonScreenKeyboard.CanRepeatingClick = false;
            this.buttonScreenKeyboard.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenKeyboard.DisabledButtonUpImage")));
            this.buttonScreenKeyboard.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenKeyboard.EnabledButtonDownImage")));
            this.buttonScreenKeyboard.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenKeyboard.EnabledButtonUpImage")));
            this.buttonScreenKeyboard.FlatAppearance.BorderSize = 0;
            this.buttonScreenKeyboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonScreenKeyboard.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonScreenKeyboard.ForeColor = System.Drawing.Color.Black;
            this.buttonScreenKeyboard.Location = new System.Drawing.Point(12, 73);
            this.buttonScreenKeyboard.Name = "buttonScreenKeyboard";
            this.buttonScreenKeyboard.Size = new System.Drawing.Size(168, 35);
            this.buttonScreenKeyboard.TabIndex = 2;
            this.buttonScreenKeyboard.Tag = "4";
            this.buttonScreenKeyboard.Text = "Screen Keyboard";
            this.buttonScreenKeyboard.UseVisualStyleBackColor = true;
            this.buttonScreenKeyboard.Click += new System.EventHandler(this.buttonScreenKeyboard_Click);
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
            this.buttonOk.Location = new System.Drawing.Point(467, 73);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(120, 35);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Tag = "4";
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.textBoxFileName.Location = new System.Drawing.Point(12, 23);
            this.textBoxFileName.MaxLength = 1023;
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(575, 22);
            this.textBoxFileName.TabIndex = 4;
            // 
            // InputFileNameDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(599, 144);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.buttonScreenKeyboard);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputFileNameDialog";
            this.ShowIcon = false;
            this.Text = "Select File Name";
            this.Load += new System.EventHandler(this.InputFileNameDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BertWavePanelButton buttonOk;
        private BertWavePanelButton buttonScreenKeyboard;
        private System.Windows.Forms.TextBox textBoxFileName;
    }
}
