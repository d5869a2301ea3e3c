using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using static ApplicationWaveForm.AppMngWrapper;

namespace ApplicationWaveForm
{
    internal class SettingDialogBase : BertWaveChildDialogBase
    {
        protected WaveFormResult myParent { get; private set; }
        protected ScopePresenter Presenter { get; private set; }
        
        /// <summary>
        /// Runs InitializeComponent; the public constructor chains here through this().
        /// </summary>
        private SettingDialogBase() : base()
        {
            InitializeComponent();
        }

        public SettingDialogBase(WaveFormResult Parent, ScopePresenter presenter) :
            this()
        {
            myParent = Parent;
            Presenter = presenter;
            MouseWheel += MouseWheelEvent;
            FormClosing += FormClosingEvent;
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(284, 261);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingDialogBase";
            ShowIcon = false;
            ShowInTaskbar = false;

            ResumeLayout(false);
        }

        /// <summary>  
        /// Forward mouse wheel events to the myParent 
        /// </summary>  
        /// <remarks>  
        /// This enables mouse wheel events to zoom the waveform even when the cursor  
        /// is over the form or one of its child controls.  
        /// </remarks>  
        private void MouseWheelEvent(object sender, MouseEventArgs e)
        {
            Toolkit.FireEvent(myParent, "MouseWheel", e);
        }

        /// <summary>
        /// Override the close event. 
        /// When user clicks on the system close button, we don't close the form we simply hide the window. 
        /// Otherwise, close the form accordingly. 
        /// </summary>
        private void FormClosingEvent(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled. The parent then closes every setting
            // dialog and focus returns to its window. Other close reasons still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                myParent.CloseAllSettingDialog();
                Win32APIWrapper.SetFocus(myParent.Handle);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            var rcAll = new Rectangle(Point.Empty, Size);
            // Skips painting when the form has zero width or height.
            if (rcAll.Width > 0 && rcAll.Height > 0)
            {
                using (var brush = new SolidBrush(Color.FromArgb(204, 204, 204)))
                {
                    pe.Graphics.FillRectangle(brush, rcAll);
                }
            }
        }

        /// <summary>
        /// Empty defaults, so derived dialogs override only the updates they handle.
        /// </summary>
        public virtual void UpdateParameter(AECHANGEEDITBOXELEMENT pElement)
        {
        }

        public virtual void UpdateView()
        {
        }
    }
}
