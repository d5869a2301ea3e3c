using System.Drawing;
using System.Windows.Forms;


namespace ApplicationWaveForm
{
	class Measurement : MeasurementViewBase
	{
		public Measurement()
		{
			InitializeComponent();
            // This is set after InitializeComponent so the view cannot take focus when clicked,
            // and focus stays with the control that held it.
            this.SetStyle(ControlStyles.Selectable, false);
		}

        /// <summary>
        /// Always None, since this view carries no measurement result.
        /// </summary>
        public override Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.None;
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
            this.SuspendLayout();
            // 
            // Measurement
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Measurement";
            this.Size = new System.Drawing.Size(633, 112);
            this.ResumeLayout(false);

        }

        #endregion


        private System.ComponentModel.IContainer components;
    }
}
