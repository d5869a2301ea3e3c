/*
 * A fixed-size dialog base form with no maximize or minimize box, icon or taskbar entry;
 * AfterOperation is an empty virtual hook.
 */
namespace ApplicationWaveForm
{
    internal class DialogForm : System.Windows.Forms.Form
    {
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
		#endregion
        public virtual void AfterOperation(object param)
        {

        }

        public DialogForm()
        {
            InitializeComponent();
        }
    }
}
