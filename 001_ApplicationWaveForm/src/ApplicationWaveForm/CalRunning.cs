/*
 * Fixed 400×120 dialog with no control box that shows a calibration message in bold 16-pixel
 * Arial, centered across the form; the caller sets its location.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 校正 (キャリブレーション) 実行中の表示画面です。
    /// タイトルとメッセージはメイン画面 (ShowCalibrationDialog) が設定します。
    /// </summary>
    internal class CalRunning : Form
    {
        /// <summary>メッセージ</summary>
        internal Label labelMessage;

        public CalRunning()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CalRunning
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(400, 120);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CalRunning";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
