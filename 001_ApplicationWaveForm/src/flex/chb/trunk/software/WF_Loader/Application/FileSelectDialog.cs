/*
 * Modal list of the files in one folder. The caller reads FileName only when ShowDialog returns
 * OK. OK and a double-click both accept the selected entry. Cancel or an outside
 * CallModalDialogClose closes the dialog without setting FileName, which then stays null.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Lists the files of one folder (eye mask, CTLE, de-embedding files) and gives back the chosen file name.
    /// Opened modal by MeasureDialogForm; WaveFormResult.CloseModalDialog closes it through CallModalDialogClose.
    /// </summary>
    internal class FileSelectDialog : Form
    {
        private ListBox listBoxFiles;
        private BertWavePanelButton buttonOk;
        private BertWavePanelButton buttonCancel;

        /// <summary>
        /// Chosen file name (without folder).
        /// </summary>
        public string FileName { get; private set; }

        public FileSelectDialog(string title, string folder)
        {
            listBoxFiles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 240 };
            buttonOk = new BertWavePanelButton { Text = "OK", Left = 132, Top = 264, Width = 120, Height = 35 };
            buttonCancel = new BertWavePanelButton { Text = "Cancel", Left = 252, Top = 264, Width = 120, Height = 35 };
            buttonOk.Click += buttonOk_Click;
            // A modal dialog closed this way returns DialogResult.Cancel, and FileName stays null.
            buttonCancel.Click += (sender, e) => Close();
            // A double-click uses the OK path, so it also does nothing when no entry is selected.
            listBoxFiles.DoubleClick += buttonOk_Click;
            Controls.AddRange(new Control[] { listBoxFiles, buttonOk, buttonCancel });

            Text = title;
            ClientSize = new System.Drawing.Size(384, 311);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            // A null, empty or missing folder leaves the list empty, so only Cancel can end the
            // dialog.
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                // Only files are listed, not subfolders. Names are shown without their folder and
                // sorted with the default string comparison.
                listBoxFiles.Items.AddRange(Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray());
            }
        }

        public void CallModalDialogClose()
        {
            if (this.InvokeRequired)
            {
                // Another thread can close the dialog; the call is re-posted to the UI thread
                // first.
                this.Invoke((Action)this.CallModalDialogClose);
                return;
            }

            Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK is ignored and the dialog stays open.
            if (listBoxFiles.SelectedItem == null) { return; }

            FileName = (string)listBoxFiles.SelectedItem;
            // Setting DialogResult makes ShowDialog return OK once Close runs.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
