/*
 * Edits the user label of the active scope channel and its X/Y position, and opens the Windows
 * on-screen keyboard next to the dialog. The constructor reads the current label, copies the
 * channel's position into the model's temporary X/Y values, computes a base position from the main
 * window, and starts or restores the keyboard. Load fills the controls through UpdateView and
 * places the dialog 100 pixels above that base. The X/Y boxes change only through the shared edit
 * window, which works on the temporary values. OK publishes the typed text as LabelValue, and the
 * keyboard is closed however the form closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace ApplicationWaveForm
{
    internal partial class InputStringKeyBoard : Form
    {
        #region Definition
        delegate void ModalDialogCloseDelegate();
        private IntPtr m_mainHwnd;
        private Win32APIWrapper.RECT m_windMain;
        /// <summary>
        /// Centered origin computed once in the constructor; both the dialog and the keyboard
        /// window are placed relative to it.
        /// </summary>
        private int m_basePozX;
        private int m_basePozY;

        private const string OnScreenKeyboardApplication = "osk.exe";
        /// <summary>
        /// Same name that Path.GetFileNameWithoutExtension derives from
        /// OnScreenKeyboardApplication; CloseKeyBoard looks up processes by it.
        /// </summary>
        private const string softkey = "osk";



        #endregion
        #region Property
        private ApplicationWaveForm.ScopePresenter Presenter { get; set; }
        /// <summary>
        /// Set to the channel's current label in the constructor, so it keeps the old text unless
        /// OK replaces it.
        /// </summary>
        public string LabelValue { get; private set; }
        #endregion

        //==============================================================================
        #region Constractor
        public InputStringKeyBoard(ScopePresenter presenter)
        {
            InitializeComponent();
            this.Presenter = presenter;

            Scope.Channel activeCh = this.Presenter.Model.Data.InnerActiveChannel;
            this.LabelValue = this.Presenter.Model.Data[activeCh].UserLabelString;
            // Position edits go to these temporary values, so the channel's own X/Y stay unchanged
            // while the dialog is open.
            this.Presenter.Model.Data.TempUserLabelRectX = this.Presenter.Model.Data[activeCh].UserLabelRectX;
            this.Presenter.Model.Data.TempUserLabelRectY = this.Presenter.Model.Data[activeCh].UserLabelRectY;

            //window information
            m_mainHwnd = AppMngWrapper.AmIfGetMainWindowHandle();
            Win32APIWrapper.GetWindowRect(m_mainHwnd, out m_windMain);

            // base position
            m_basePozX = m_windMain.Left + ((m_windMain.Right - m_windMain.Left) / 2 - this.Width / 2);
            // Uses this.Width and this.Height, which are valid here because InitializeComponent
            // has already applied the designer size.
            m_basePozY = m_windMain.Top + ((m_windMain.Bottom - m_windMain.Top) / 2 - this.Height / 2);

            this.textBoxLabelString.Focus();// control focus for virtual keyboard windows10

            // The keyboard opens before the dialog is shown, so it is placed from the base
            // position rather than the dialog's final location.
            OpenKeyBoard();
        }
        #endregion
        //==============================================================================
        #region Method
        public void UpdateView(bool update)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Action<bool>)this.UpdateView, update);
                return;
            }

            // Passing false keeps whatever the user has typed in the label box and refreshes only
            // the position boxes and their enabled state.
            if (update)
            {
                Scope.Channel activeCh = this.Presenter.Model.Data.InnerActiveChannel;
                this.textBoxLabelString.Text = this.Presenter.Model.Data[activeCh].UserLabelString;
            }

            // user label rect
            this.textBoxRectX.Text = this.Presenter.Model.Data.TempUserLabelRectX.ToString();
            this.textBoxRectY.Text = this.Presenter.Model.Data.TempUserLabelRectY.ToString();

            // position editable only while information display is off
            bool enable = !this.Presenter.Model.Data.DisplayInformation;
            this.textBoxRectX.Enabled = enable;
            this.textBoxRectY.Enabled = enable;
            this.labelRectXTitle.Enabled = enable;
            this.labelRectYTitle.Enabled = enable;
        }


		#endregion
        //==============================================================================
        #region Event
		public void CallModalDialogClose()
        {
            // Always goes through Invoke, so the close runs on the thread that owns the form.
            ModalDialogCloseDelegate del = ModalDialogClose;
            this.Invoke(del);
        }
        private void ModalDialogClose()
        {
            Close();
        }
        private void ImputStringKeyBoard_Load(object sender, EventArgs e)
        {
            this.UpdateView(true);

            //record pozition
            int x = m_basePozX;
            // Puts the dialog 100 pixels above the centered position, because the keyboard is
            // moved to the centered position itself.
            int y = m_basePozY - 100;

            this.Location = new System.Drawing.Point(x, y);
        }
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only the text is captured here; the position values stay in the model's temporary
            // fields.
            this.LabelValue = this.textBoxLabelString.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
        private void ImputStringKey_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on OK and on any other close, so the keyboard is closed however the dialog
            // ends.
            this.CloseKeyBoard();
        }
        #endregion
        //==============================================================================
        #region Event
        private void textBoxRectX_MouseClick(object sender, MouseEventArgs e)
        {
            UpdateTextBoxRectX();
        }
        private void textBoxRectX_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press opens the same edit window as a click does.
            UpdateTextBoxRectX();
        }
        private void UpdateTextBoxRectX()
        {
            // Passes the box and the temporary-X parameter ID to the shared edit window.
            UICommon.ShowEditWindow(this, this.textBoxRectX, this.Presenter, ScopeParameterID.TempUserLabelRectX);
        }
        private void textBoxRectY_MouseClick(object sender, MouseEventArgs e)
        {
            UpdateTextBoxRectY();
        }
        private void textBoxRectY_KeyPress(object sender, KeyPressEventArgs e)
        {
            UpdateTextBoxRectY();
        }
        private void UpdateTextBoxRectY()
        {
            UICommon.ShowEditWindow(this, this.textBoxRectY, this.Presenter, ScopeParameterID.TempUserLabelRectY);
        }
        #endregion
        //==============================================================================
        #region Method
        private void OpenKeyBoard()
        {
            int winLeft = m_basePozX;
            int winTop = m_basePozY;
            int moveWidth = 30;
            // The keyboard window is placed at the base position, resized to the dialog's width
            // plus 30 pixels and 190 pixels tall.
            int moveHeight = 190;

            string processName = Path.GetFileNameWithoutExtension(OnScreenKeyboardApplication);
            Process process =
                (from pr in Process.GetProcesses( )
                 where pr.ProcessName == processName
                 select pr).FirstOrDefault( );

            // not yet running
            if (process == null)
            {
                IntPtr value = new IntPtr();
                bool processFlag = false;
                try
                {
                    if (Environment.Is64BitOperatingSystem)
                    {
                        // Same redirection handling as the launch in the file-name dialog: the
                        // flag makes the finally block revert only when disabling succeeded.
                        processFlag = Win32APIWrapper.Wow64DisableWow64FsRedirection(ref value);
                    }
                    using (Process proc = new Process())
                    {
                        proc.StartInfo.FileName = OnScreenKeyboardApplication;
                        proc.Start();
                        try
                        {
                            // Waits up to 3000 ms so the keyboard has a main window to move. The
                            // InvalidOperationException thrown when the process has no message
                            // loop is ignored, and the move still runs.
                            proc.WaitForInputIdle(3000);
                        }
                        catch (InvalidOperationException)
                        {
                        }

                        Win32APIWrapper.RECT windRect;
                        Win32APIWrapper.GetWindowRect(proc.MainWindowHandle, out windRect);
                        Win32APIWrapper.MoveWindow(
                            proc.MainWindowHandle,
                            winLeft, winTop, this.Width + moveWidth, moveHeight, 1);
                    }
                }
                finally
                {
                    // revert redirection
                    if (processFlag)
                    {
                        Win32APIWrapper.Wow64RevertWow64FsRedirection(value);
                    }
                }
            }
            else
            {
                IntPtr handle = process.MainWindowHandle;
                // A keyboard that is already running may be minimized, so it is restored with
                // WM_SYSCOMMAND/SC_RESTORE before being moved.
                Win32APIWrapper.SendMessage(
                    handle, 
                    Win32APIWrapper.WindowsMessage.WM_SYSCOMMAND, 
                    new IntPtr((int)Win32APIWrapper.SystemDefinition.SC_RESTORE), new IntPtr(0));

                Win32APIWrapper.RECT windRect;
                Win32APIWrapper.GetWindowRect(handle, out windRect);
                Win32APIWrapper.MoveWindow(handle,
                    winLeft, winTop, this.Width + moveWidth, moveHeight, 1);
            }
        }
        private void CloseKeyBoard()
        {
            try
            {
                System.Diagnostics.Process[] myProcesses;

                myProcesses = Process.GetProcessesByName(softkey);

                // Only the first process found with that name is handled.
                if (myProcesses.Length > 0)
                {

                    // Kill follows only when the close message was sent to the main window; Close
                    // and Dispose then release this Process object in both cases.
                    if (myProcesses[0].CloseMainWindow())
                    {
                        myProcesses[0].Kill();
                    }
                    myProcesses[0].Close();
                    myProcesses[0].Dispose();

                }
            }
            catch (Exception expn)
            {
                // Any failure while closing is shown in a message box instead of propagating out
                // of the FormClosing handler.
                MessageBox.Show(expn.Message);
            }
        }
        #endregion
    }
}
