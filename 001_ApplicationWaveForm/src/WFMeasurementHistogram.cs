/*
 * Histogram measurement view that shows mean, standard deviation, peak-to-peak and hit count.
 * Outside code writes these values into labels that it gets through the interface properties; each
 * label starts as "N/A". Setting CurrentChannel rewrites the title text. The title is drawn by the
 * base-class paint helper in ChannelColor. Setting ChannelColor does not repaint, so callers
 * follow it with RefreshPaintChannel.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ApplicationWaveForm
{
    class MeasurementHistogram : MeasurementViewBase, IMeasurementHistogramLabels, IChannelColorView
    {
        Scope.Channel _CurrentChannel;
        Color _ChannelColor;

        public MeasurementHistogram()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.Selectable, false);
            // Double buffering plus all-painting-in-WM_PAINT reduces flicker when the value labels
            // are updated often.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		    // Has to run after InitializeComponent, which sets the title to Transparent; it copies
		    // the control's BackColor once and does not track later changes.
		    labelTitle.BackColor = this.BackColor;
        }

        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.Histogram;
        }

        /// <summary>
        /// Returns the same Label object as the public valueMean field, so text written through
        /// either one is the same text.
        /// </summary>
        public Label Mean
        {
            get
            {
                return valueMean;
            }
        }

        public Label StdDev
        {
            get
            {
                return valueStdDev;
            }
        }

        public Label PeakToPeak
        {
            get
            {
                return valuePP;
            }
        }

        public Label Hits
        {
            get
            {
                return valueHits;
            }
        }

        public Scope.Channel CurrentChannel
        {
            get { return _CurrentChannel; }
            set
            {
                _CurrentChannel = value;

                // Any channel other than A–D leaves the title text from the previous setting, or
                // "Histogram" at first, although the stored channel still changes.
                switch (value)
                {
                    case Scope.Channel.A:
                        labelTitle.Text = "Histogram - Channel A";
                        break;

                    case Scope.Channel.B:
                        labelTitle.Text = "Histogram - Channel B";
                        break;

                    case Scope.Channel.C:
                        labelTitle.Text = "Histogram - Channel C";
                        break;

                    case Scope.Channel.D:
                        labelTitle.Text = "Histogram - Channel D";
                        break;
                }
            }
        }

        public Color ChannelColor
        {
            get { return _ChannelColor; }
            // Only stores the colour; the title keeps its old colour until RefreshPaintChannel
            // invalidates it.
            set { _ChannelColor = value; }
        }

		public void RefreshPaintChannel()
		{
			labelTitle.Invalidate();
		}

		private void labelTitle_Paint(object sender, PaintEventArgs e)
		{
			// Passes the label and the current ChannelColor to the shared base-class painter.
			MeasurementViewBase_labelTitle_Paint(labelTitle, e, this.ChannelColor);
		}

        #region Framework generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHits = new System.Windows.Forms.Label();
            this.labelPP = new System.Windows.Forms.Label();
            this.labelstdDev = new System.Windows.Forms.Label();
            this.valueHits = new System.Windows.Forms.Label();
            this.valuePP = new System.Windows.Forms.Label();
            this.valueStdDev = new System.Windows.Forms.Label();
            this.valueMean = new System.Windows.Forms.Label();
            this.labelUnits3 = new System.Windows.Forms.Label();
            this.labelUnits2 = new System.Windows.Forms.Label();
            this.labelUnits1 = new System.Windows.Forms.Label();
            this.labelMean = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelHits
            // 
            this.labelHits.BackColor = System.Drawing.Color.Transparent;
            this.labelHits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHits.Location = new System.Drawing.Point(8, 69);
            this.labelHits.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelHits.Name = "labelHits";
            this.labelHits.Size = new System.Drawing.Size(60, 17);
            this.labelHits.TabIndex = 8;
            this.labelHits.Text = "Hits";
            this.labelHits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPP
            // 
            this.labelPP.BackColor = System.Drawing.Color.Transparent;
            this.labelPP.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelPP.Location = new System.Drawing.Point(8, 52);
            this.labelPP.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelPP.Name = "labelPP";
            this.labelPP.Size = new System.Drawing.Size(60, 17);
            this.labelPP.TabIndex = 7;
            this.labelPP.Text = "P-P";
            this.labelPP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelstdDev
            // 
            this.labelstdDev.BackColor = System.Drawing.Color.Transparent;
            this.labelstdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelstdDev.Location = new System.Drawing.Point(8, 35);
            this.labelstdDev.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelstdDev.Name = "labelstdDev";
            this.labelstdDev.Size = new System.Drawing.Size(60, 17);
            this.labelstdDev.TabIndex = 9;
            this.labelstdDev.Text = "std Dev";
            this.labelstdDev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueHits
            // 
            this.valueHits.BackColor = System.Drawing.Color.Transparent;
            this.valueHits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueHits.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueHits.Location = new System.Drawing.Point(78, 69);
            this.valueHits.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueHits.Name = "valueHits";
            this.valueHits.Size = new System.Drawing.Size(125, 17);
            this.valueHits.TabIndex = 11;
            this.valueHits.Text = "N/A";
            this.valueHits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valuePP
            // 
            this.valuePP.BackColor = System.Drawing.Color.Transparent;
            this.valuePP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valuePP.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valuePP.Location = new System.Drawing.Point(78, 52);
            this.valuePP.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valuePP.Name = "valuePP";
            this.valuePP.Size = new System.Drawing.Size(125, 17);
            this.valuePP.TabIndex = 10;
            this.valuePP.Text = "N/A";
            this.valuePP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueStdDev
            // 
            this.valueStdDev.BackColor = System.Drawing.Color.Transparent;
            this.valueStdDev.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueStdDev.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueStdDev.Location = new System.Drawing.Point(78, 35);
            this.valueStdDev.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueStdDev.Name = "valueStdDev";
            this.valueStdDev.Size = new System.Drawing.Size(125, 17);
            this.valueStdDev.TabIndex = 6;
            this.valueStdDev.Text = "N/A";
            this.valueStdDev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // valueMean
            // 
            this.valueMean.BackColor = System.Drawing.Color.Transparent;
            this.valueMean.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.valueMean.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.valueMean.Location = new System.Drawing.Point(78, 18);
            this.valueMean.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.valueMean.Name = "valueMean";
            this.valueMean.Size = new System.Drawing.Size(125, 17);
            this.valueMean.TabIndex = 2;
            this.valueMean.Text = "N/A";
            this.valueMean.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUnits3
            // 
            this.labelUnits3.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits3.Location = new System.Drawing.Point(203, 52);
            this.labelUnits3.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits3.Name = "labelUnits3";
            this.labelUnits3.Size = new System.Drawing.Size(44, 14);
            this.labelUnits3.TabIndex = 1;
            this.labelUnits3.Text = "mV";
            this.labelUnits3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnits2
            // 
            this.labelUnits2.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits2.Location = new System.Drawing.Point(203, 35);
            this.labelUnits2.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits2.Name = "labelUnits2";
            this.labelUnits2.Size = new System.Drawing.Size(44, 14);
            this.labelUnits2.TabIndex = 3;
            this.labelUnits2.Text = "mV";
            this.labelUnits2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnits1
            // 
            this.labelUnits1.BackColor = System.Drawing.Color.Transparent;
            this.labelUnits1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelUnits1.Location = new System.Drawing.Point(203, 18);
            this.labelUnits1.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelUnits1.Name = "labelUnits1";
            this.labelUnits1.Size = new System.Drawing.Size(44, 14);
            this.labelUnits1.TabIndex = 5;
            this.labelUnits1.Text = "mV";
            this.labelUnits1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMean
            // 
            this.labelMean.BackColor = System.Drawing.Color.Transparent;
            this.labelMean.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelMean.Location = new System.Drawing.Point(8, 18);
            this.labelMean.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.labelMean.Name = "labelMean";
            this.labelMean.Size = new System.Drawing.Size(60, 17);
            this.labelMean.TabIndex = 4;
            this.labelMean.Text = "Mean";
            this.labelMean.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(8, -2);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(72, 16);
            this.labelTitle.TabIndex = 39;
            this.labelTitle.Text = "Histogram";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTitle_Paint);
            // 
            // MeasurementHistogram
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelHits);
            this.Controls.Add(this.labelPP);
            this.Controls.Add(this.labelstdDev);
            this.Controls.Add(this.labelUnits3);
            this.Controls.Add(this.labelUnits2);
            this.Controls.Add(this.labelUnits1);
            this.Controls.Add(this.labelMean);
            this.Controls.Add(this.valueHits);
            this.Controls.Add(this.valuePP);
            this.Controls.Add(this.valueStdDev);
            this.Controls.Add(this.valueMean);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeasurementHistogram";
            this.Size = new System.Drawing.Size(633, 112);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelHits;
        private System.Windows.Forms.Label labelPP;
        private System.Windows.Forms.Label labelstdDev;
        public System.Windows.Forms.Label valueHits;
        public System.Windows.Forms.Label valuePP;
        public System.Windows.Forms.Label valueStdDev;
        public System.Windows.Forms.Label valueMean;
        /// <summary>
        /// Unit labels sit at y 52, 35 and 18, beside P-P, std Dev and Mean, and each starts as
        /// "mV"; Hits has no unit label.
        /// </summary>
        public System.Windows.Forms.Label labelUnits3;
        public System.Windows.Forms.Label labelUnits2;
        public System.Windows.Forms.Label labelUnits1;
        private System.Windows.Forms.Label labelMean;
        internal System.Windows.Forms.Label labelTitle;
    }
}
