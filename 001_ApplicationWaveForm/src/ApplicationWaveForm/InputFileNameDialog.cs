/*
 * Collects a file name for saving. On load it fills the text box with a timestamp followed by the
 * caller's FileName, and centers the dialog over the main application window. OK accepts the text
 * only after it passes the empty, invalid-character and length checks, then stores it in
 * FormattedFileName with DialogResult OK. A separate button starts the Windows on-screen keyboard
 * unless one is already running.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

namespace ApplicationWaveForm
{
    public partial class InputFileNameDialog : Form
    {
        #region Definition
        private const string OnScreenKeyboardApplication = "osk.exe";

        private const string MSGBOX_INVALIDFILENAME = @"A file name cannot contain any of the following characters \ / : * ? "" < > |";
        private const string MSGBOX_FILENAMETOLONG = "File name is too long.";

        private const string INPUT_INVALID_CHARACTER = @"\/:*?""<>|";
        /// <summary>
        /// This limit is tighter than the text box's own MaxLength of 1023, so the OK handler is
        /// what enforces it.
        /// </summary>
        private const int INPUT_FILENAME_MAX = 240;
        #endregion
        #region Property
        /// <summary>
        /// Base name the caller sets before showing the dialog; Load puts the timestamp in front of
        /// it.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Stays empty unless OK passes every check, so callers should read it only when
        /// DialogResult is OK.
        /// </summary>
        public string FormattedFileName { get; private set; }
        #endregion
        #region Constractor
        public InputFileNameDialog()
        {
            InitializeComponent();
            FileName = string.Empty;
            FormattedFileName = string.Empty;
        }
        #endregion
        #region Method
        /// <summary>
        /// Can be called from any thread; off the UI thread it calls itself again through Invoke,
        /// so Close runs on the UI thread.
        /// </summary>
        public void CallModalDialogClose()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Action)this.CallModalDialogClose);
                return;
            }

            Close();
        }
        /// <summary>
        /// Produces "MMddyyyy_HHmmssfff_" plus the base: month, day, four-digit year, then 24-hour
        /// time down to milliseconds. A null base gives the timestamp with a trailing underscore.
        /// </summary>
        public static string GetTimeModuleFormatFileName(string baseFileName)
        {
            if (baseFileName == null) { baseFileName = string.Empty; }

            DateTime dtTime = DateTime.Now;
            return string.Format("{0}_{1}", dtTime.ToString("MMddyyyy_HHmmssfff"), baseFileName);
        }
        #endregion
        #region Event
        private void InputFileNameDialog_Load(object sender, EventArgs e)
        {
            textBoxFileName.Text = InputFileNameDialog.GetTimeModuleFormatFileName(this.FileName);
            Win32APIWrapper.RECT rectMainWnd;
            Win32APIWrapper.GetWindowRect(AppMngWrapper.AmIfGetMainWindowHandle(), out rectMainWnd);

            // Centers on the main window: with Left 0, Right 1000 and a dialog 600 wide, x = 0 +
            // 500 - 300 = 200.
            int x = rectMainWnd.Left + (rectMainWnd.Right - rectMainWnd.Left) / 2 - this.Width / 2;
            int y = rectMainWnd.Top + (rectMainWnd.Bottom - rectMainWnd.Top) / 2 - this.Height / 2;

            this.Location = new System.Drawing.Point(x, y);
        }
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An empty name is ignored without any message, and the dialog stays open.
            if (this.textBoxFileName.Text == string.Empty) { return; }

            #region Invalid File Name Check
            string invalidCharacter = INPUT_INVALID_CHARACTER;

            // Each of the nine characters is tested; the first match shows the error and keeps the
            // dialog open.
            for (int i = 0; i < invalidCharacter.Length; i++)
            {
                if (this.textBoxFileName.Text.Contains(invalidCharacter[i]))
                {
                    MessageBox.Show(MSGBOX_INVALIDFILENAME, "Save"
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            #endregion
            #region File Name Length Check
            if (this.textBoxFileName.Text.Length > INPUT_FILENAME_MAX )
            {
                MessageBox.Show(MSGBOX_FILENAMETOLONG, "Save"
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion

            // DialogResult is set before Close so that ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            FormattedFileName = this.textBoxFileName.Text;
            Close();
        }
        private void buttonScreenKeyboard_Click(object sender, EventArgs e)
        {
            string processName = Path.GetFileNameWithoutExtension(OnScreenKeyboardApplication);

            // Matching on process name finds any running keyboard, not only one this dialog
            // started.
            Process process =
                (from pr in Process.GetProcesses( )
                 where pr.ProcessName == processName
                 select pr).FirstOrDefault( );
            // already running
            if (process != null) { return; }

            IntPtr value = new IntPtr();
            bool processFlag = false;
            try
            {
                // On 64-bit Windows, file-system redirection is turned off for the launch. The
                // returned flag records whether that worked, so the finally block reverts only
                // what was changed, even if Start throws.
                if (Environment.Is64BitOperatingSystem)
                {
                    processFlag = Win32APIWrapper.Wow64DisableWow64FsRedirection(ref value);
                }

                using (Process proc = new Process())
                {
                    proc.StartInfo.FileName = OnScreenKeyboardApplication;
                    proc.Start();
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
        #endregion
    }
}
