/*
 * Shows a small popup of ten buttons for the four waveform markers X1, X2, Y1 and Y2: an on/off
 * toggle above a select button for each, plus All Off above Center, laid out as a grid of 66 by 35
 * pixel cells. The click handlers do not set button state themselves; they pass requests to the
 * shared presenter. UpdateView then redraws every button from Presenter.Model.Data, so the form
 * only shows a model change after UpdateView is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ApplicationWaveForm.Properties;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Quick menu for the X/Y markers.
    /// </summary>
    class MarkerForm : QuickMenuBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Select buttons: each is enabled only while its marker is on, and checked only while that
        /// marker is the twiddle popup selection.
        /// </summary>
        public BertWavePanelToggleButton buttonX1;
        public BertWavePanelToggleButton buttonX2;
        public BertWavePanelToggleButton buttonY1;
        public BertWavePanelToggleButton buttonY2;
        /// <summary>
        /// On/off toggles: their captions and Checked state follow the model's marker-enabled
        /// flags.
        /// </summary>
        private BertWavePanelToggleButton buttonX1OnOff;
        private BertWavePanelToggleButton buttonX2OnOff;
        private BertWavePanelToggleButton buttonY1OnOff;
        private BertWavePanelToggleButton buttonY2OnOff;
        /// <summary>
        /// All Off turns every marker off and Center turns every marker on, both through
        /// UpdateAllMarkerEnabled.
        /// </summary>
        internal BertWavePanelButton buttonAllOff;
        internal BertWavePanelButton buttonCenter;
        
        public MarkerForm(WaveFormResult Parent, ScopePresenter presenter)
        : base(Parent, presenter)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MenuPosition = MenuPositionType.UnderCenter;
        }
        #region Update Widget
        public override void UpdateView()
        {
            // When called from a non-UI thread, Invoke runs this method again on the UI thread and
            // waits for it. The return stops the original call from touching the controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => UpdateView()));
                return;
            }
            // PatternSearch
            buttonX1OnOff.Enabled = !Presenter.Model.Data.PatternSearchEnable;
            buttonX2OnOff.Enabled = !Presenter.Model.Data.PatternSearchEnable;
            buttonY1OnOff.Enabled = !Presenter.Model.Data.PatternSearchEnable;
            buttonY2OnOff.Enabled = !Presenter.Model.Data.PatternSearchEnable;
            buttonAllOff.Enabled = !Presenter.Model.Data.PatternSearchEnable;
            buttonCenter.Enabled = !Presenter.Model.Data.PatternSearchEnable;

            // One flag drives each marker's caption, toggle state and select button. For example,
            // MarkerEnabledX1 false gives "X1 Off", an unchecked toggle and a greyed buttonX1. The
            // pattern-search flag above does not touch the select buttons.
            bool yes = Presenter.Model.Data.MarkerEnabledX1;
            buttonX1OnOff.Text = (yes) ? "X1 On" : "X1 Off";
            buttonX1OnOff.Checked = yes;
            buttonX1.Enabled = yes;
            yes = Presenter.Model.Data.MarkerEnabledX2;
            buttonX2OnOff.Text = (yes) ? "X2 On" : "X2 Off";
            buttonX2OnOff.Checked = yes;
            buttonX2.Enabled = yes;
            yes = Presenter.Model.Data.MarkerEnabledY1;
            buttonY1OnOff.Text = (yes) ? "Y1 On" : "Y1 Off";
            buttonY1OnOff.Checked = yes;
            buttonY1.Enabled = yes;
            yes = Presenter.Model.Data.MarkerEnabledY2;
            buttonY2OnOff.Text = (yes) ? "Y2 On" : "Y2 Off";
            buttonY2OnOff.Checked = yes;
            buttonY2.Enabled = yes;

            // TwiddlePopupSelect holds a single value, so at most one select button is checked.
            // Any value other than the four markers leaves all four unchecked.
            Scope.TwiddleParameters which = Presenter.Model.Data.TwiddlePopupSelect;
            buttonX1.Checked = ((which == Scope.TwiddleParameters.MarkerX1));
            buttonX2.Checked = ((which == Scope.TwiddleParameters.MarkerX2));
            buttonY1.Checked = ((which == Scope.TwiddleParameters.MarkerY1));
            buttonY2.Checked = ((which == Scope.TwiddleParameters.MarkerY2));
        }
        #endregion

        #region Events
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Every handler ignores clicks while the model's UIDisabled flag is set.
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The marker is only handed to the presenter. The checked state the user sees
                // comes from TwiddlePopupSelect on the next UpdateView.
                Presenter.UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.MarkerX1);
            }
        }
        private void buttonX2_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.MarkerX2);
            }
        }
        private void buttonY1_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.MarkerY1);
            }
        }
        private void buttonY2_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.MarkerY2);
            }
        }
        private void buttonCenter_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Enables all four markers in one presenter call.
                Presenter.UpdateAllMarkerEnabled(true);
            }
        }
        private void buttonAllOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateAllMarkerEnabled(false);
            }
        }
        private void buttonX1OnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The new value is taken from the model's flag, not from the button's Checked
                // state. For example, MarkerEnabledX1 true sends false.
                Presenter.UpdateMarkerEnabledX1((!Presenter.Model.Data.MarkerEnabledX1));
            }
        }
        private void buttonX2OnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateMarkerEnabledX2((!Presenter.Model.Data.MarkerEnabledX2));
            }
        }
        private void buttonY1OnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateMarkerEnabledY1((!Presenter.Model.Data.MarkerEnabledY1));
            }
        }
        private void buttonY2OnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateMarkerEnabledY2((!Presenter.Model.Data.MarkerEnabledY2));
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps this from
            // throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class's cleanup runs after the container is disposed.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerForm));
            this.buttonX1OnOff = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonX1 = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonX2OnOff = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonX2 = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonY1OnOff = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonY1 = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonY2OnOff = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonY2 = new ApplicationWaveForm.BertWavePanelToggleButton();
            this.buttonAllOff = new ApplicationWaveForm.BertWavePanelButton();
            this.buttonCenter = new ApplicationWaveForm.BertWavePanelButton();
            this.SuspendLayout();
            // 
            // buttonX1OnOff
            // 
            this.buttonX1OnOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonX1OnOff.BackColor = Color.Transparent;
            this.buttonX1OnOff.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1OnOff.ButtonDownImage")));
            this.buttonX1OnOff.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1OnOff.ButtonUpImage")));
            this.buttonX1OnOff.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1OnOff.DisabledButtonDownImage")));
            this.buttonX1OnOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1OnOff.DisabledButtonUpImage")));
            this.buttonX1OnOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonX1OnOff.LEDButtonDownImage = null;
            this.buttonX1OnOff.LEDButtonUpImage = null;
            this.buttonX1OnOff.Location = new System.Drawing.Point(0, 0);
            this.buttonX1OnOff.Margin = new System.Windows.Forms.Padding(0);
            this.buttonX1OnOff.Name = "buttonX1OnOff";
            this.buttonX1OnOff.Size = new System.Drawing.Size(66, 35);
            this.buttonX1OnOff.TabIndex = 5;
            this.buttonX1OnOff.Text = "X1 On";
            this.buttonX1OnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonX1OnOff.TextLine2 = null;
            this.buttonX1OnOff.UseVisualStyleBackColor = false;
            this.buttonX1OnOff.Click += new System.EventHandler(this.buttonX1OnOff_Click);
            // 
            // buttonX1
            // 
            this.buttonX1.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonX1.BackColor = Color.Transparent;
            this.buttonX1.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1.ButtonDownImage")));
            this.buttonX1.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1.ButtonUpImage")));
            this.buttonX1.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1.DisabledButtonDownImage")));
            this.buttonX1.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX1.DisabledButtonUpImage")));
            this.buttonX1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonX1.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonX1.LEDButtonUpImage = null;
            this.buttonX1.Location = new System.Drawing.Point(0, 35);
            this.buttonX1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(66, 35);
            this.buttonX1.TabIndex = 5;
            this.buttonX1.Text = "X1";
            this.buttonX1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonX1.TextLine2 = null;
            this.buttonX1.UseVisualStyleBackColor = false;
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // buttonX2OnOff
            // 
            this.buttonX2OnOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonX2OnOff.BackColor = Color.Transparent;
            this.buttonX2OnOff.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2OnOff.ButtonDownImage")));
            this.buttonX2OnOff.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2OnOff.ButtonUpImage")));
            this.buttonX2OnOff.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2OnOff.DisabledButtonDownImage")));
            this.buttonX2OnOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2OnOff.DisabledButtonUpImage")));
            this.buttonX2OnOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonX2OnOff.LEDButtonDownImage = null;
            this.buttonX2OnOff.LEDButtonUpImage = null;
            this.buttonX2OnOff.Location = new System.Drawing.Point(66, 0);
            this.buttonX2OnOff.Margin = new System.Windows.Forms.Padding(0);
            this.buttonX2OnOff.Name = "buttonX2OnOff";
            this.buttonX2OnOff.Size = new System.Drawing.Size(66, 35);
            this.buttonX2OnOff.TabIndex = 5;
            this.buttonX2OnOff.Text = "X2 On";
            this.buttonX2OnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonX2OnOff.TextLine2 = null;
            this.buttonX2OnOff.UseVisualStyleBackColor = false;
            this.buttonX2OnOff.Click += new System.EventHandler(this.buttonX2OnOff_Click);
            // 
            // buttonX2
            // 
            this.buttonX2.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonX2.BackColor = Color.Transparent;
            this.buttonX2.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2.ButtonDownImage")));
            this.buttonX2.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2.ButtonUpImage")));
            this.buttonX2.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2.DisabledButtonDownImage")));
            this.buttonX2.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonX2.DisabledButtonUpImage")));
            this.buttonX2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonX2.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonX2.LEDButtonUpImage = null;
            this.buttonX2.Location = new System.Drawing.Point(66, 35);
            this.buttonX2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(66, 35);
            this.buttonX2.TabIndex = 5;
            this.buttonX2.Text = "X2";
            this.buttonX2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonX2.TextLine2 = null;
            this.buttonX2.UseVisualStyleBackColor = false;
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            // 
            // buttonY1OnOff
            // 
            this.buttonY1OnOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonY1OnOff.BackColor = Color.Transparent;
            this.buttonY1OnOff.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1OnOff.ButtonDownImage")));
            this.buttonY1OnOff.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1OnOff.ButtonUpImage")));
            this.buttonY1OnOff.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1OnOff.DisabledButtonDownImage")));
            this.buttonY1OnOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1OnOff.DisabledButtonUpImage")));
            this.buttonY1OnOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonY1OnOff.LEDButtonDownImage = null;
            this.buttonY1OnOff.LEDButtonUpImage = null;
            this.buttonY1OnOff.Location = new System.Drawing.Point(132, 0);
            this.buttonY1OnOff.Margin = new System.Windows.Forms.Padding(0);
            this.buttonY1OnOff.Name = "buttonY1OnOff";
            this.buttonY1OnOff.Size = new System.Drawing.Size(66, 35);
            this.buttonY1OnOff.TabIndex = 5;
            this.buttonY1OnOff.Text = "Y1 On";
            this.buttonY1OnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonY1OnOff.TextLine2 = null;
            this.buttonY1OnOff.UseVisualStyleBackColor = false;
            this.buttonY1OnOff.Click += new System.EventHandler(this.buttonY1OnOff_Click);
            // 
            // buttonY1
            // 
            this.buttonY1.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonY1.BackColor = Color.Transparent;
            this.buttonY1.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1.ButtonDownImage")));
            this.buttonY1.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1.ButtonUpImage")));
            this.buttonY1.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1.DisabledButtonDownImage")));
            this.buttonY1.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY1.DisabledButtonUpImage")));
            this.buttonY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonY1.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonY1.LEDButtonUpImage = null;
            this.buttonY1.Location = new System.Drawing.Point(132, 35);
            this.buttonY1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonY1.Name = "buttonY1";
            this.buttonY1.Size = new System.Drawing.Size(66, 35);
            this.buttonY1.TabIndex = 5;
            this.buttonY1.Text = "Y1";
            this.buttonY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonY1.TextLine2 = null;
            this.buttonY1.UseVisualStyleBackColor = false;
            this.buttonY1.Click += new System.EventHandler(this.buttonY1_Click);
            // 
            // buttonY2OnOff
            // 
            this.buttonY2OnOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonY2OnOff.BackColor = Color.Transparent;
            this.buttonY2OnOff.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2OnOff.ButtonDownImage")));
            this.buttonY2OnOff.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2OnOff.ButtonUpImage")));
            this.buttonY2OnOff.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2OnOff.DisabledButtonDownImage")));
            this.buttonY2OnOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2OnOff.DisabledButtonUpImage")));
            this.buttonY2OnOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonY2OnOff.LEDButtonDownImage = null;
            this.buttonY2OnOff.LEDButtonUpImage = null;
            this.buttonY2OnOff.Location = new System.Drawing.Point(198, 0);
            this.buttonY2OnOff.Margin = new System.Windows.Forms.Padding(0);
            this.buttonY2OnOff.Name = "buttonY2OnOff";
            this.buttonY2OnOff.Size = new System.Drawing.Size(66, 35);
            this.buttonY2OnOff.TabIndex = 5;
            this.buttonY2OnOff.Text = "Y2 On";
            this.buttonY2OnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonY2OnOff.TextLine2 = null;
            this.buttonY2OnOff.UseVisualStyleBackColor = false;
            this.buttonY2OnOff.Click += new System.EventHandler(this.buttonY2OnOff_Click);
            // 
            // buttonY2
            // 
            this.buttonY2.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonY2.BackColor = Color.Transparent;
            this.buttonY2.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2.ButtonDownImage")));
            this.buttonY2.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2.ButtonUpImage")));
            this.buttonY2.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2.DisabledButtonDownImage")));
            this.buttonY2.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonY2.DisabledButtonUpImage")));
            this.buttonY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonY2.LEDButtonDownImage = global::ApplicationWaveForm.Properties.Resources.Mouse;
            this.buttonY2.LEDButtonUpImage = null;
            this.buttonY2.Location = new System.Drawing.Point(198, 35);
            this.buttonY2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonY2.Name = "buttonY2";
            this.buttonY2.Size = new System.Drawing.Size(66, 35);
            this.buttonY2.TabIndex = 5;
            this.buttonY2.Text = "Y2";
            this.buttonY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonY2.TextLine2 = null;
            this.buttonY2.UseVisualStyleBackColor = false;
            this.buttonY2.Click += new System.EventHandler(this.buttonY2_Click);
            // 
            // buttonAllOff
            // 
            this.buttonAllOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonAllOff.CanRepeatingClick = false;
            this.buttonAllOff.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllOff.DisabledButtonUpImage")));
            this.buttonAllOff.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllOff.EnabledButtonDownImage")));
            this.buttonAllOff.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonAllOff.EnabledButtonUpImage")));
            this.buttonAllOff.FlatAppearance.BorderSize = 0;
            this.buttonAllOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAllOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonAllOff.ForeColor = System.Drawing.Color.Black;
            this.buttonAllOff.Location = new System.Drawing.Point(264, 0);
            this.buttonAllOff.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAllOff.Name = "buttonAllOff";
            this.buttonAllOff.Size = new System.Drawing.Size(66, 35);
            this.buttonAllOff.TabIndex = 5;
            this.buttonAllOff.Text = "All Off";
            this.buttonAllOff.UseVisualStyleBackColor = false;
            this.buttonAllOff.Click += new System.EventHandler(this.buttonAllOnOff_Click);
            // 
            // buttonCenter
            // 
            this.buttonCenter.BackColor = System.Drawing.Color.Transparent;
            this.buttonCenter.CanRepeatingClick = false;
            this.buttonCenter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCenter.DisabledButtonUpImage")));
            this.buttonCenter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCenter.EnabledButtonDownImage")));
            this.buttonCenter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonCenter.EnabledButtonUpImage")));
            this.buttonCenter.FlatAppearance.BorderSize = 0;
            this.buttonCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCenter.ForeColor = System.Drawing.Color.Black;
            this.buttonCenter.Location = new System.Drawing.Point(264, 35);
            this.buttonCenter.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCenter.Name = "buttonCenter";
            this.buttonCenter.Size = new System.Drawing.Size(66, 35);
            this.buttonCenter.TabIndex = 5;
            this.buttonCenter.Text = "Center";
            this.buttonCenter.UseVisualStyleBackColor = false;
            this.buttonCenter.Click += new System.EventHandler(this.buttonCenter_Click);
            // 
            // MarkerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(330, 70);
            this.ControlBox = false;
            this.Controls.Add(this.buttonX1OnOff);
            this.Controls.Add(this.buttonX2OnOff);
            this.Controls.Add(this.buttonY1OnOff);
            this.Controls.Add(this.buttonY2OnOff);
            this.Controls.Add(this.buttonAllOff);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.buttonX2);
            this.Controls.Add(this.buttonY1);
            this.Controls.Add(this.buttonY2);
            this.Controls.Add(this.buttonCenter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Marker";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
