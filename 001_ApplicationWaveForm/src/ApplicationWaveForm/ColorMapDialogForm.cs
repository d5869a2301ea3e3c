/*
 * Modal color picker that builds one image button per Scope.ColorID except Gray, four per row,
 * with the current color shown in Popup style. Clicking a button stores its id in SelectedColorID
 * and closes with OK. CallModalDialogClose closes with Cancel from any thread and leaves
 * SelectedColorID at the initial color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Modal dialog choosing a waveform color.
    /// </summary>
    internal class ColorMapDialogForm : Form
    {
        public ColorMapDialogForm(BERTWaveColorList colors, Scope.ColorID colorID)
        {
            SelectedColorID = colorID;
            Text = "Color";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The client area fits a 4×2 grid of 56×52 cells plus a 4-pixel margin, so it has room
            // for eight colors; any more would fall outside the window.
            ClientSize = new Size(4 * 56 + 4, 2 * 52 + 4);
            int index = 0;
            foreach (Scope.ColorID id in Enum.GetValues(typeof(Scope.ColorID)))
            {
                if (id == Scope.ColorID.Gray)
                {
                    continue;
                }
                // The index counts only the buttons added, so skipping Gray leaves no gap; index 5
                // lands in column 1, row 1 at (60, 56).
                var button = new Button
                {
                    Bounds = new Rectangle(4 + (index % 4) * 56, 4 + (index / 4) * 52, 52, 48),
                    BackgroundImage = colors.GetButtonImage(id),
                    BackgroundImageLayout = ImageLayout.Stretch,
                    FlatStyle = id == colorID ? FlatStyle.Popup : FlatStyle.Standard
                };
                button.Click += (sender, e) =>
                {
                    // id is the foreach variable, and C# gives each iteration its own copy, so
                    // each lambda keeps its own color.
                    SelectedColorID = id;
                    DialogResult = DialogResult.OK;
                };
                Controls.Add(button);
                index++;
            }
        }

        /// <summary>
        /// The chosen color.
        /// </summary>
        public Scope.ColorID SelectedColorID { get; private set; }

        /// <summary>
        /// Close the dialog from outside (nothing chosen).
        /// </summary>
        public void CallModalDialogClose()
        {
            if (InvokeRequired)
            {
                // Invoke runs the call on the thread that owns the dialog and waits for it to
                // finish.
                Invoke(new Action(CallModalDialogClose));
                return;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Cancel;
        }
    }
}
