using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Popup beside the quick menu: the value being turned (labelValue) or the waveform colors of the active channel.
    /// </summary>
    internal class TwiddlePopup : Form
    {
        public Label labelValue;
        public Button buttonYellow;
        public Button buttonBlue;
        public Button buttonGreen;
        public Button buttonPink;
        public Button buttonOrange;
        public Button buttonLightBlue;
        public Button buttonLightGreen;
        public Button buttonRed;

        private ScopePresenter Presenter { get; set; }

        public TwiddlePopup(BERTWaveColorList colors, ScopePresenter presenter)
        {
            Presenter = presenter;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            labelValue = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            ColorButtons = new Dictionary<Scope.ColorID, Button>
            {
                { Scope.ColorID.Yellow, buttonYellow = new Button() },
                { Scope.ColorID.Blue, buttonBlue = new Button() },
                { Scope.ColorID.Green, buttonGreen = new Button() },
                { Scope.ColorID.Pink, buttonPink = new Button() },
                { Scope.ColorID.Orange, buttonOrange = new Button() },
                { Scope.ColorID.LightBlue, buttonLightBlue = new Button() },
                { Scope.ColorID.LightGreen, buttonLightGreen = new Button() },
                { Scope.ColorID.Red, buttonRed = new Button() },
            };
            int index = 0;
            foreach (KeyValuePair<Scope.ColorID, Button> pair in ColorButtons)
            {
                Scope.ColorID colorID = pair.Key;
                pair.Value.Bounds = new Rectangle(4 + (index % 4) * 53, 4 + (index / 4) * 50, 50, 46);
                pair.Value.BackgroundImage = colors.GetButtonImage(colorID);
                pair.Value.BackgroundImageLayout = ImageLayout.Stretch;
                pair.Value.Visible = false;
                pair.Value.Click += (sender, e) => Presenter.UpdateChannelColor(
                    Presenter.Model.Data.InnerActiveChannel.ToChannelType(), colorID, Scope.ReferenceEqualizer.Off);
                Controls.Add(pair.Value);
                index++;
            }
            Controls.Add(labelValue);
        }

        /// <summary>
        /// Color buttons by color.
        /// </summary>
        public Dictionary<Scope.ColorID, Button> ColorButtons { get; private set; }

        /// <summary>
        /// The focus that showing the popup gives it goes back to the control that had it (the quick menu's button), so
        /// that the main window's keyboard hook still finds it there.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            Control previous = m.Msg == 0x0007 ? Control.FromHandle(m.WParam) : null;   // WM_SETFOCUS (wParam: the window that lost it)
            if (previous != null)
            {
                previous.Focus();
            }
        }
    }
}
