using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Setup dialog: shows the scope's current and calibration temperature.
    /// </summary>
    internal class SetupDialogForm : SettingDialogBase
    {
        private Label labelTemperature;

        public SetupDialogForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            Text = "Setup";
            labelTemperature = new Label { Dock = DockStyle.Top, Height = 24 };
            Controls.Add(labelTemperature);
        }

        /// <summary>
        /// Update the temperature display.
        /// </summary>
        /// <param name="current">Current temperature.</param>
        /// <param name="calibration">Temperature at calibration.</param>
        /// <param name="color">Color of the display (CAL alarm color).</param>
        public void UpdateTemperature(double current, double calibration, Color color)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<double, double, Color>(UpdateTemperature), current, calibration, color);
                return;
            }
            labelTemperature.ForeColor = color;
            labelTemperature.Text = string.Format("Temperature {0:0.0} C (CAL {1:0.0} C)", current, calibration);
        }
    }
}
