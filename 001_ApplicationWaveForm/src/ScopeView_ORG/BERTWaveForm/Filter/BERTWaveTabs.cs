/*
 * Links each tab button to one content panel and switches which panel is visible. Add registers a
 * pair and shows the button. VisibleUpdate, called with the clicked button, shows and raises that
 * button's panel, hides every other registered panel, and records the button in CurrentSelect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    class BERTWaveTabs
    {
        internal BERTWaveTabs()
        {
            Relations = new Dictionary<Button, Panel>();
            CurrentSelect = null;
        }

        internal void Add(Button button, Panel panel)
        {
            if(button == null || panel == null)
            {
                return;
            }

            // Dictionary.Add throws ArgumentException if this button is already registered.
            Relations.Add(button, panel);
            button.Show();
        }
        
        internal void VisibleUpdate(Button clickedButton)
        {
            // Clicking the current tab again does nothing, and buttons that were never added are
            // ignored below.
            if (CurrentSelect == clickedButton)
            {
                return;
            }

            Panel value;
            if (!Relations.TryGetValue(clickedButton, out value))
            {
                return;
            }

            value.BringToFront();
            value.Show();
            
            foreach (var v in Relations.Values)
            {
                if (!v.Equals(value))
                {
                    v.Hide();
                }
            }

            clickedButton.BringToFront();
            CurrentSelect = clickedButton;
        }

        private Dictionary<Button,Panel> Relations { get; set; }

        public Button CurrentSelect { get; private set; }
    }
}
