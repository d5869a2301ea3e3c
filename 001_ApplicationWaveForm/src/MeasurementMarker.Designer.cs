namespace ApplicationWaveForm
{
    partial class MeasurementMarker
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
            this.label2 = new System.Windows.Forms.Label();
            this.labelHits = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelstdDev = new System.Windows.Forms.Label();
            this.valueXDelta = new System.Windows.Forms.Label();
            this.valueX2 = new System.Windows.Forms.Label();
            this.valueX1 = new System.Windows.Forms.Label();
            this.valueChBYDelta = new System.Windows.Forms.Label();
            this.valueChAYDelta = new System.Windows.Forms.Label();
            this.valueChBY2 = new System.Windows.Forms.Label();
            this.valueChAY2 = new System.Windows.Forms.Label();
            this.valueChBY1 = new System.Windows.Forms.Label();
            this.valueChAY1 = new System.Windows.Forms.Label();
            this.labelChBYUnit = new System.Windows.Forms.Label();
            this.labelChAYUnit = new System.Windows.Forms.Label();
            this.labelXUnit = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.valueChCY1 = new System.Windows.Forms.Label();
            this.valueChCY2 = new System.Windows.Forms.Label();
            this.valueChCYDelta = new System.Windows.Forms.Label();
            this.valueChDYDelta = new System.Windows.Forms.Label();
            this.valueChDY2 = new System.Windows.Forms.Label();
            this.valueChDY1 = new System.Windows.Forms.Label();
            this.labelChCYUnit = new System.Windows.Forms.Label();
            this.labelChDYUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(44, 74);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 17);
            this.label2.TabIndex = 20;
            this.label2.Text = "X1-X2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHits
            // 
            this.labelHits.BackColor = System.Drawing.Color.Transparent;
            this.labelHits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHits.Location = new System.Drawing.Point(44, 57);
            this.labelHits.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHits.Name = "labelHits";
            this.labelHits.Size = new System.Drawing.Size(75, 17);
            this.labelHits.TabIndex = 19;
            this.labelHits.Text = "X2";
            this.labelHits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(226, 74);
            this.label12.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(75, 17);
            this.label12.TabIndex = 26;
            this.label12.Text = "Y1-Y2";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(226, 57);
            this.label9.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 17);
            this.label9.TabIndex = 25;
            this.label9.Text = "Y2";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(226, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 17);
            this.label1.TabIndex = 24;
            this.label1.Text = "Y1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelstdDev
            // 
            this.labelstdDev.BackColor = System.Drawing.Color.Transparent;
            this.labelstdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelstdDev.Location = new System.Drawing.Point(44, 32);
            this.labelstdDev.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelstdDev.Name = "labelstdDev";
            this.labelstdDev.Size = new System.Drawing.Size(75, 17);
            this.labelstdDev.TabIndex = 23;
            this.labelstdDev.Text = "X1";
            this.labelstdDev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valueXDelta
            // 
            this.valueXDelta.BackColor = System.Drawing.Color.Transparent;
            this.valueXDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueXDelta.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueXDelta.Location = new System.Drawing.Point(128, 74);
            this.valueXDelta.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueXDelta.Name = "valueXDelta";
            this.valueXDelta.Size = new System.Drawing.Size(90, 17);
            this.valueXDelta.TabIndex = 21;
            this.valueXDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueX2
            // 
            this.valueX2.BackColor = System.Drawing.Color.Transparent;
            this.valueX2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueX2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueX2.Location = new System.Drawing.Point(128, 57);
            this.valueX2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueX2.Name = "valueX2";
            this.valueX2.Size = new System.Drawing.Size(90, 17);
            this.valueX2.TabIndex = 22;
            this.valueX2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueX1
            // 
            this.valueX1.BackColor = System.Drawing.Color.Transparent;
            this.valueX1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueX1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueX1.Location = new System.Drawing.Point(128, 32);
            this.valueX1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueX1.Name = "valueX1";
            this.valueX1.Size = new System.Drawing.Size(90, 17);
            this.valueX1.TabIndex = 9;
            this.valueX1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChBYDelta
            // 
            this.valueChBYDelta.BackColor = System.Drawing.Color.Transparent;
            this.valueChBYDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChBYDelta.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChBYDelta.Location = new System.Drawing.Point(390, 74);
            this.valueChBYDelta.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChBYDelta.Name = "valueChBYDelta";
            this.valueChBYDelta.Size = new System.Drawing.Size(75, 17);
            this.valueChBYDelta.TabIndex = 14;
            this.valueChBYDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChAYDelta
            // 
            this.valueChAYDelta.BackColor = System.Drawing.Color.Transparent;
            this.valueChAYDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChAYDelta.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChAYDelta.Location = new System.Drawing.Point(310, 74);
            this.valueChAYDelta.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChAYDelta.Name = "valueChAYDelta";
            this.valueChAYDelta.Size = new System.Drawing.Size(75, 17);
            this.valueChAYDelta.TabIndex = 17;
            this.valueChAYDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChBY2
            // 
            this.valueChBY2.BackColor = System.Drawing.Color.Transparent;
            this.valueChBY2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChBY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChBY2.Location = new System.Drawing.Point(390, 57);
            this.valueChBY2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChBY2.Name = "valueChBY2";
            this.valueChBY2.Size = new System.Drawing.Size(75, 17);
            this.valueChBY2.TabIndex = 15;
            this.valueChBY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChAY2
            // 
            this.valueChAY2.BackColor = System.Drawing.Color.Transparent;
            this.valueChAY2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChAY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChAY2.Location = new System.Drawing.Point(310, 57);
            this.valueChAY2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChAY2.Name = "valueChAY2";
            this.valueChAY2.Size = new System.Drawing.Size(75, 17);
            this.valueChAY2.TabIndex = 13;
            this.valueChAY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChBY1
            // 
            this.valueChBY1.BackColor = System.Drawing.Color.Transparent;
            this.valueChBY1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChBY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChBY1.Location = new System.Drawing.Point(390, 32);
            this.valueChBY1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChBY1.Name = "valueChBY1";
            this.valueChBY1.Size = new System.Drawing.Size(75, 17);
            this.valueChBY1.TabIndex = 16;
            this.valueChBY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChAY1
            // 
            this.valueChAY1.BackColor = System.Drawing.Color.Transparent;
            this.valueChAY1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChAY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChAY1.Location = new System.Drawing.Point(310, 32);
            this.valueChAY1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChAY1.Name = "valueChAY1";
            this.valueChAY1.Size = new System.Drawing.Size(75, 17);
            this.valueChAY1.TabIndex = 18;
            this.valueChAY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelChBYUnit
            // 
            this.labelChBYUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelChBYUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChBYUnit.Location = new System.Drawing.Point(390, 16);
            this.labelChBYUnit.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChBYUnit.Name = "labelChBYUnit";
            this.labelChBYUnit.Size = new System.Drawing.Size(75, 17);
            this.labelChBYUnit.TabIndex = 11;
            this.labelChBYUnit.Text = "Ch B [mV]";
            this.labelChBYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelChAYUnit
            // 
            this.labelChAYUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelChAYUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChAYUnit.Location = new System.Drawing.Point(310, 16);
            this.labelChAYUnit.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChAYUnit.Name = "labelChAYUnit";
            this.labelChAYUnit.Size = new System.Drawing.Size(75, 17);
            this.labelChAYUnit.TabIndex = 12;
            this.labelChAYUnit.Text = "Ch A [mV]";
            this.labelChAYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelXUnit
            // 
            this.labelXUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelXUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelXUnit.Location = new System.Drawing.Point(126, 16);
            this.labelXUnit.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelXUnit.Name = "labelXUnit";
            this.labelXUnit.Size = new System.Drawing.Size(90, 17);
            this.labelXUnit.TabIndex = 10;
            this.labelXUnit.Text = "(UI)";
            this.labelXUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, -2);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(52, 16);
            this.labelTitle.TabIndex = 39;
            this.labelTitle.Text = "Marker";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueChCY1
            // 
            this.valueChCY1.BackColor = System.Drawing.Color.Transparent;
            this.valueChCY1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChCY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChCY1.Location = new System.Drawing.Point(470, 32);
            this.valueChCY1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChCY1.Name = "valueChCY1";
            this.valueChCY1.Size = new System.Drawing.Size(75, 17);
            this.valueChCY1.TabIndex = 40;
            this.valueChCY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChCY2
            // 
            this.valueChCY2.BackColor = System.Drawing.Color.Transparent;
            this.valueChCY2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChCY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChCY2.Location = new System.Drawing.Point(470, 57);
            this.valueChCY2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChCY2.Name = "valueChCY2";
            this.valueChCY2.Size = new System.Drawing.Size(75, 17);
            this.valueChCY2.TabIndex = 41;
            this.valueChCY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChCYDelta
            // 
            this.valueChCYDelta.BackColor = System.Drawing.Color.Transparent;
            this.valueChCYDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChCYDelta.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChCYDelta.Location = new System.Drawing.Point(470, 74);
            this.valueChCYDelta.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChCYDelta.Name = "valueChCYDelta";
            this.valueChCYDelta.Size = new System.Drawing.Size(75, 17);
            this.valueChCYDelta.TabIndex = 42;
            this.valueChCYDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChDYDelta
            // 
            this.valueChDYDelta.BackColor = System.Drawing.Color.Transparent;
            this.valueChDYDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChDYDelta.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChDYDelta.Location = new System.Drawing.Point(550, 74);
            this.valueChDYDelta.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChDYDelta.Name = "valueChDYDelta";
            this.valueChDYDelta.Size = new System.Drawing.Size(75, 17);
            this.valueChDYDelta.TabIndex = 45;
            this.valueChDYDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChDY2
            // 
            this.valueChDY2.BackColor = System.Drawing.Color.Transparent;
            this.valueChDY2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChDY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChDY2.Location = new System.Drawing.Point(550, 57);
            this.valueChDY2.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChDY2.Name = "valueChDY2";
            this.valueChDY2.Size = new System.Drawing.Size(75, 17);
            this.valueChDY2.TabIndex = 44;
            this.valueChDY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueChDY1
            // 
            this.valueChDY1.BackColor = System.Drawing.Color.Transparent;
            this.valueChDY1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueChDY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueChDY1.Location = new System.Drawing.Point(550, 32);
            this.valueChDY1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueChDY1.Name = "valueChDY1";
            this.valueChDY1.Size = new System.Drawing.Size(75, 17);
            this.valueChDY1.TabIndex = 43;
            this.valueChDY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelChCYUnit
            // 
            this.labelChCYUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelChCYUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChCYUnit.Location = new System.Drawing.Point(470, 16);
            this.labelChCYUnit.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChCYUnit.Name = "labelChCYUnit";
            this.labelChCYUnit.Size = new System.Drawing.Size(75, 17);
            this.labelChCYUnit.TabIndex = 46;
            this.labelChCYUnit.Text = "Ch C [mV]";
            this.labelChCYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelChDYUnit
            // 
            this.labelChDYUnit.BackColor = System.Drawing.Color.Transparent;
            this.labelChDYUnit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelChDYUnit.Location = new System.Drawing.Point(550, 16);
            this.labelChDYUnit.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelChDYUnit.Name = "labelChDYUnit";
            this.labelChDYUnit.Size = new System.Drawing.Size(75, 17);
            this.labelChDYUnit.TabIndex = 47;
            this.labelChDYUnit.Text = "Ch D [mV]";
            this.labelChDYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MeasurementMarker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.valueChDY1);
            this.Controls.Add(this.labelChDYUnit);
            this.Controls.Add(this.valueChCY1);
            this.Controls.Add(this.labelChCYUnit);
            this.Controls.Add(this.valueChDYDelta);
            this.Controls.Add(this.valueChDY2);
            this.Controls.Add(this.valueChCYDelta);
            this.Controls.Add(this.valueChCY2);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelHits);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelstdDev);
            this.Controls.Add(this.valueXDelta);
            this.Controls.Add(this.valueX2);
            this.Controls.Add(this.valueX1);
            this.Controls.Add(this.valueChBYDelta);
            this.Controls.Add(this.valueChAYDelta);
            this.Controls.Add(this.valueChBY2);
            this.Controls.Add(this.valueChAY2);
            this.Controls.Add(this.valueChBY1);
            this.Controls.Add(this.valueChAY1);
            this.Controls.Add(this.labelChBYUnit);
            this.Controls.Add(this.labelChAYUnit);
            this.Controls.Add(this.labelXUnit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeasurementMarker";
            this.Size = new System.Drawing.Size(633, 112);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelHits;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelstdDev;
        public System.Windows.Forms.Label valueXDelta;
        public System.Windows.Forms.Label valueX2;
        public System.Windows.Forms.Label valueX1;
        public System.Windows.Forms.Label valueChBYDelta;
        public System.Windows.Forms.Label valueChAYDelta;
        public System.Windows.Forms.Label valueChBY2;
        public System.Windows.Forms.Label valueChAY2;
        public System.Windows.Forms.Label valueChBY1;
        public System.Windows.Forms.Label valueChAY1;
        public System.Windows.Forms.Label labelChBYUnit;
        public System.Windows.Forms.Label labelChAYUnit;
        public System.Windows.Forms.Label labelXUnit;
        internal System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Label valueChCY1;
        public System.Windows.Forms.Label valueChCY2;
        public System.Windows.Forms.Label valueChCYDelta;
        public System.Windows.Forms.Label valueChDYDelta;
        public System.Windows.Forms.Label valueChDY2;
        public System.Windows.Forms.Label valueChDY1;
        public System.Windows.Forms.Label labelChCYUnit;
        public System.Windows.Forms.Label labelChDYUnit;
    }
}
