/*
 * Quick-menu panel that shows and edits the histogram settings held in Presenter.Model.Data.
 * UpdateView calls GetValues, which copies the model's toggle state, axis, unit labels and marker
 * values into the controls, moving onto the UI thread first when needed. Button clicks only send
 * requests to the presenter and never change the controls, so the panel shows a new value only
 * when GetValues next runs. Clicking a marker text box, or typing in it, opens an edit window
 * through UICommon instead of accepting typed text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    class HistogramForm : QuickMenuBase
    {
        public HistogramForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            InitializeComponent();

            this.MenuPosition = MenuPositionType.UnderCenter;
        }
        public override void UpdateView()
        {
            GetValues();
        }

        public void GetValues()
        {
            // Controls may only be touched on the thread that created them, so a call from another
            // thread re-runs GetValues through Invoke, and the return stops the original call from
            // also writing the controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(GetValues));
                return;
            }

            this.buttonToggleHistogram.Checked = Presenter.Model.Data.HistogramDisplayResult;
            // The button text comes from the parameter's own string form, while Checked is set
            // from the boolean model value on the line above.
            this.buttonToggleHistogram.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.HistogramDisplayResult).ToString();
            // The histogram toggle stays greyed out while pattern search is enabled.
            this.buttonToggleHistogram.Enabled = !Presenter.Model.Data.PatternSearchEnable;

            // Any axis value other than Time is shown as "Amplitude".
            if (Presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Time)
            {
                this.buttonHistogramAxisTimeAmplitude.Text = "Time";
            }
            else
            {
                this.buttonHistogramAxisTimeAmplitude.Text = "Amplitude";
            }

            // The Y marker unit follows the channel that InnerHistogramChannel selects: uW when
            // that channel is optical, mV otherwise. Both labels are always set together.
            if (Presenter.Model.Data[Presenter.Model.Data.InnerHistogramChannel].IsOptical)
            {
                this.labelHistYUnit1.Text = "uW";
                this.labelHistYUnit2.Text = "uW";
            }
            else
            {
                this.labelHistYUnit1.Text = "mV";
                this.labelHistYUnit2.Text = "mV";
            }

            this.textBoxHistogramMarkerY1.Text = Presenter.Model.Data.HistogramY1Base.ToString();
            this.textBoxHistogramMarkerY2.Text = Presenter.Model.Data.HistogramY2Base.ToString();
            
            // Any TimeUnit other than Time shows the X markers in UI.
            if (Presenter.Model.Data.TimeUnit == Scope.TimeUnit.Time)
            {
                this.labelX1Unit.Text = "ps";
                this.labelX2Unit.Text = "ps";

                // The spaces in this custom format are literal characters between digit
                // placeholders, so digits are split into groups of three. The final 0 makes a zero
                // value print as 0 rather than nothing.
                this.textBoxHistogramMarkerX1.Text = Presenter.Model.Data.HistogramX1ps.ToString("### ### ### ##0");
                this.textBoxHistogramMarkerX2.Text = Presenter.Model.Data.HistogramX2ps.ToString("### ### ### ##0");
            }
            else
            {
                this.labelX1Unit.Text = "UI";
                this.labelX2Unit.Text = "UI";

                // Same grouping as the ps case, but rounded to two decimals, so 0.5 UI prints
                // ending in "0.50".
                this.textBoxHistogramMarkerX1.Text = Presenter.Model.Data.HistogramX1UI.ToString("### ### ### ##0.00");
                this.textBoxHistogramMarkerX2.Text = Presenter.Model.Data.HistogramX2UI.ToString("### ### ### ##0.00");
            }
        }

        private void buttonToggleHistogram_Click(object sender, EventArgs e)
        {
            // The request flips the model's current value, not the button's Checked state. The
            // designer sets AutoCheck false, so the button never flips itself, and while
            // UIDisabled is set the click does nothing.
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateHistogramDisplayResult(!Presenter.Model.Data.HistogramDisplayResult);
            }
        }

        private void buttonHistogramAxisTimeAmplitude_Click(object sender, EventArgs e)
        {
            // Every value other than Amplitude switches to Amplitude, so the button alternates
            // between the two axes.
            if (Presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
            {
                Presenter.UpdateHistogramAxis(Scope.HistogramAxis.Time);
            }
            else
            {
                Presenter.UpdateHistogramAxis(Scope.HistogramAxis.Amplitude);
            }
        }

        private void buttonHistogramMarkerCenter_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateHistogramCenter();
            }
        }

        private void textBoxHistogramMarkerX1_MouseClick(object sender, MouseEventArgs e)
        {
            this.HistogramMarkerX1Edit();
        }

        private void textBoxHistogramMarkerX1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.HistogramMarkerX1Edit();
            // Marking the key as handled keeps the typed character out of the box, so any key
            // press just opens the edit window.
            e.Handled = true;
        }

        private void HistogramMarkerX1Edit()
        {
            // X markers use the ConvertFromTimeUnit variant, matching that their text is shown in
            // ps or UI depending on TimeUnit. The Y markers below use plain ShowEditWindow.
            UICommon.ShowEditWindow_ConvertFromTimeUnit(this, this.textBoxHistogramMarkerX1, Presenter, ScopeParameterID.HistogramMarkerX1);
        }

        private void textBoxHistogramMarkerX2_MouseClick(object sender, MouseEventArgs e)
        {
            this.HistogramMarkerX2Edit();
        }

        private void textBoxHistogramMarkerX2_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.HistogramMarkerX2Edit();
            e.Handled = true;
        }

        private void HistogramMarkerX2Edit()
        {
            UICommon.ShowEditWindow_ConvertFromTimeUnit(this, this.textBoxHistogramMarkerX2, Presenter, ScopeParameterID.HistogramMarkerX2);
        }

        private void textBoxHistogramMarkerY1_MouseClick(object sender, MouseEventArgs e)
        {
            this.HistogramMarkerY1Edit();
        }

        private void textBoxHistogramMarkerY1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.HistogramMarkerY1Edit();
            e.Handled = true;
        }

        private void HistogramMarkerY1Edit()
        {
            UICommon.ShowEditWindow(this, this.textBoxHistogramMarkerY1, Presenter, ScopeParameterID.HistogramMarkerY1);
        }

        private void textBoxHistogramMarkerY2_MouseClick(object sender, MouseEventArgs e)
        {
            this.HistogramMarkerY2Edit();
        }

        private void textBoxHistogramMarkerY2_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.HistogramMarkerY2Edit();
            e.Handled = true;
        }

        private void HistogramMarkerY2Edit()
        {
            UICommon.ShowEditWindow(this, this.textBoxHistogramMarkerY2, Presenter, ScopeParameterID.HistogramMarkerY2);
        }
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, when disposing is true, and only
            // if it was created. The base call then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramForm));
            this.labelTargetChannel = new System.Windows.Forms.Label();
            this.labelHistogramAxisTimeAmplitude = new System.Windows.Forms.Label();
            this.labelHistogramMarkerCenter = new System.Windows.Forms.Label();
            this.labelHistogramMarkerX1 = new System.Windows.Forms.Label();
            this.labelHistogramMarkerX2 = new System.Windows.Forms.Label();
            this.labelHistogramMarkerY2 = new System.Windows.Forms.Label();
            this.labelHistogramMarkerY1 = new System.Windows.Forms.Label();
            this.labelX1Unit = new System.Windows.Forms.Label();
            this.labelX2Unit = new System.Windows.Forms.Label();
            this.labelHistYUnit2 = new System.Windows.Forms.Label();
            this.labelHistYUnit1 = new System.Windows.Forms.Label();
            this.textBoxHistogramMarkerY2 = new BertWaveTextBox();
            this.textBoxHistogramMarkerY1 = new BertWaveTextBox();
            this.textBoxHistogramMarkerX2 = new BertWaveTextBox();
            this.textBoxHistogramMarkerX1 = new BertWaveTextBox();
            this.buttonHistogramMarkerCenter = new BertWavePanelButton();
            this.buttonHistogramAxisTimeAmplitude = new BertWavePanelButton();
            this.buttonToggleHistogram = new BertWavePanelToggleButton();
            this.SuspendLayout();
            // 
            // labelTargetChannel
            // 
            this.labelTargetChannel.AutoSize = true;
            this.labelTargetChannel.BackColor = System.Drawing.Color.Transparent;
            this.labelTargetChannel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelTargetChannel.Location = new System.Drawing.Point(4, 24);
            this.labelTargetChannel.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelTargetChannel.Name = "labelTargetChannel";
            this.labelTargetChannel.Size = new System.Drawing.Size(72, 16);
            this.labelTargetChannel.TabIndex = 138;
            this.labelTargetChannel.Text = "Histogram";
            // 
            // labelHistogramAxisTimeAmplitude
            // 
            this.labelHistogramAxisTimeAmplitude.AutoSize = true;
            this.labelHistogramAxisTimeAmplitude.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramAxisTimeAmplitude.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramAxisTimeAmplitude.Location = new System.Drawing.Point(4, 64);
            this.labelHistogramAxisTimeAmplitude.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramAxisTimeAmplitude.Name = "labelHistogramAxisTimeAmplitude";
            this.labelHistogramAxisTimeAmplitude.Size = new System.Drawing.Size(35, 16);
            this.labelHistogramAxisTimeAmplitude.TabIndex = 139;
            this.labelHistogramAxisTimeAmplitude.Text = "Axis";
            // 
            // labelHistogramMarkerCenter
            // 
            this.labelHistogramMarkerCenter.AutoSize = true;
            this.labelHistogramMarkerCenter.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramMarkerCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramMarkerCenter.Location = new System.Drawing.Point(4, 104);
            this.labelHistogramMarkerCenter.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramMarkerCenter.Name = "labelHistogramMarkerCenter";
            this.labelHistogramMarkerCenter.Size = new System.Drawing.Size(52, 16);
            this.labelHistogramMarkerCenter.TabIndex = 140;
            this.labelHistogramMarkerCenter.Text = "Marker";
            // 
            // labelHistogramMarkerX1
            // 
            this.labelHistogramMarkerX1.AutoSize = true;
            this.labelHistogramMarkerX1.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramMarkerX1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramMarkerX1.Location = new System.Drawing.Point(236, 4);
            this.labelHistogramMarkerX1.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramMarkerX1.Name = "labelHistogramMarkerX1";
            this.labelHistogramMarkerX1.Size = new System.Drawing.Size(24, 16);
            this.labelHistogramMarkerX1.TabIndex = 145;
            this.labelHistogramMarkerX1.Text = "X1";
            // 
            // labelHistogramMarkerX2
            // 
            this.labelHistogramMarkerX2.AutoSize = true;
            this.labelHistogramMarkerX2.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramMarkerX2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramMarkerX2.Location = new System.Drawing.Point(437, 4);
            this.labelHistogramMarkerX2.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramMarkerX2.Name = "labelHistogramMarkerX2";
            this.labelHistogramMarkerX2.Size = new System.Drawing.Size(24, 16);
            this.labelHistogramMarkerX2.TabIndex = 146;
            this.labelHistogramMarkerX2.Text = "X2";
            // 
            // labelHistogramMarkerY2
            // 
            this.labelHistogramMarkerY2.AutoSize = true;
            this.labelHistogramMarkerY2.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramMarkerY2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramMarkerY2.Location = new System.Drawing.Point(437, 74);
            this.labelHistogramMarkerY2.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramMarkerY2.Name = "labelHistogramMarkerY2";
            this.labelHistogramMarkerY2.Size = new System.Drawing.Size(23, 16);
            this.labelHistogramMarkerY2.TabIndex = 148;
            this.labelHistogramMarkerY2.Text = "Y2";
            // 
            // labelHistogramMarkerY1
            // 
            this.labelHistogramMarkerY1.AutoSize = true;
            this.labelHistogramMarkerY1.BackColor = System.Drawing.Color.Transparent;
            this.labelHistogramMarkerY1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistogramMarkerY1.Location = new System.Drawing.Point(236, 74);
            this.labelHistogramMarkerY1.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistogramMarkerY1.Name = "labelHistogramMarkerY1";
            this.labelHistogramMarkerY1.Size = new System.Drawing.Size(23, 16);
            this.labelHistogramMarkerY1.TabIndex = 147;
            this.labelHistogramMarkerY1.Text = "Y1";
            // 
            // labelX1Unit
            // 
            this.labelX1Unit.AutoSize = true;
            this.labelX1Unit.BackColor = System.Drawing.Color.Transparent;
            this.labelX1Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelX1Unit.Location = new System.Drawing.Point(333, 34);
            this.labelX1Unit.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelX1Unit.Name = "labelX1Unit";
            this.labelX1Unit.Size = new System.Drawing.Size(21, 16);
            this.labelX1Unit.TabIndex = 149;
            this.labelX1Unit.Text = "UI";
            // 
            // labelX2Unit
            // 
            this.labelX2Unit.AutoSize = true;
            this.labelX2Unit.BackColor = System.Drawing.Color.Transparent;
            this.labelX2Unit.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelX2Unit.Location = new System.Drawing.Point(530, 34);
            this.labelX2Unit.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelX2Unit.Name = "labelX2Unit";
            this.labelX2Unit.Size = new System.Drawing.Size(21, 16);
            this.labelX2Unit.TabIndex = 150;
            this.labelX2Unit.Text = "UI";
            // 
            // labelHistYUnit2
            // 
            this.labelHistYUnit2.AutoSize = true;
            this.labelHistYUnit2.BackColor = System.Drawing.Color.Transparent;
            this.labelHistYUnit2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistYUnit2.Location = new System.Drawing.Point(530, 104);
            this.labelHistYUnit2.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistYUnit2.Name = "labelHistYUnit2";
            this.labelHistYUnit2.Size = new System.Drawing.Size(29, 16);
            this.labelHistYUnit2.TabIndex = 152;
            this.labelHistYUnit2.Text = "mV";
            // 
            // labelHistYUnit1
            // 
            this.labelHistYUnit1.AutoSize = true;
            this.labelHistYUnit1.BackColor = System.Drawing.Color.Transparent;
            this.labelHistYUnit1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelHistYUnit1.Location = new System.Drawing.Point(333, 104);
            this.labelHistYUnit1.Margin = new System.Windows.Forms.Padding(15, 20, 3, 0);
            this.labelHistYUnit1.Name = "labelHistYUnit1";
            this.labelHistYUnit1.Size = new System.Drawing.Size(29, 16);
            this.labelHistYUnit1.TabIndex = 151;
            this.labelHistYUnit1.Text = "mV";
            // 
            // textBoxHistogramMarkerY2
            // 
            this.textBoxHistogramMarkerY2.BackColor = System.Drawing.Color.White;
            this.textBoxHistogramMarkerY2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHistogramMarkerY2.Highlight = false;
            this.textBoxHistogramMarkerY2.Location = new System.Drawing.Point(365, 95);
            this.textBoxHistogramMarkerY2.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxHistogramMarkerY2.Name = "textBoxHistogramMarkerY2";
            this.textBoxHistogramMarkerY2.Size = new System.Drawing.Size(160, 35);
            this.textBoxHistogramMarkerY2.TabIndex = 144;
            this.textBoxHistogramMarkerY2.Text = "0";
            this.textBoxHistogramMarkerY2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHistogramMarkerY2_KeyPress);
            this.textBoxHistogramMarkerY2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHistogramMarkerY2_MouseClick);
            // 
            // textBoxHistogramMarkerY1
            // 
            this.textBoxHistogramMarkerY1.BackColor = System.Drawing.Color.White;
            this.textBoxHistogramMarkerY1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHistogramMarkerY1.Highlight = false;
            this.textBoxHistogramMarkerY1.Location = new System.Drawing.Point(168, 95);
            this.textBoxHistogramMarkerY1.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxHistogramMarkerY1.Name = "textBoxHistogramMarkerY1";
            this.textBoxHistogramMarkerY1.Size = new System.Drawing.Size(160, 35);
            this.textBoxHistogramMarkerY1.TabIndex = 143;
            this.textBoxHistogramMarkerY1.Text = "0";
            this.textBoxHistogramMarkerY1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHistogramMarkerY1_KeyPress);
            this.textBoxHistogramMarkerY1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHistogramMarkerY1_MouseClick);
            // 
            // textBoxHistogramMarkerX2
            // 
            this.textBoxHistogramMarkerX2.BackColor = System.Drawing.Color.White;
            this.textBoxHistogramMarkerX2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHistogramMarkerX2.Highlight = false;
            this.textBoxHistogramMarkerX2.Location = new System.Drawing.Point(365, 24);
            this.textBoxHistogramMarkerX2.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxHistogramMarkerX2.Name = "textBoxHistogramMarkerX2";
            this.textBoxHistogramMarkerX2.Size = new System.Drawing.Size(160, 35);
            this.textBoxHistogramMarkerX2.TabIndex = 142;
            this.textBoxHistogramMarkerX2.Text = "0";
            this.textBoxHistogramMarkerX2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHistogramMarkerX2_KeyPress);
            this.textBoxHistogramMarkerX2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHistogramMarkerX2_MouseClick);
            // 
            // textBoxHistogramMarkerX1
            // 
            this.textBoxHistogramMarkerX1.BackColor = System.Drawing.Color.White;
            this.textBoxHistogramMarkerX1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.textBoxHistogramMarkerX1.Highlight = false;
            this.textBoxHistogramMarkerX1.Location = new System.Drawing.Point(168, 24);
            this.textBoxHistogramMarkerX1.Margin = new System.Windows.Forms.Padding(3, 20, 0, 3);
            this.textBoxHistogramMarkerX1.Name = "textBoxHistogramMarkerX1";
            this.textBoxHistogramMarkerX1.Size = new System.Drawing.Size(160, 35);
            this.textBoxHistogramMarkerX1.TabIndex = 141;
            this.textBoxHistogramMarkerX1.Text = "0";
            this.textBoxHistogramMarkerX1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHistogramMarkerX1_KeyPress);
            this.textBoxHistogramMarkerX1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxHistogramMarkerX1_MouseClick);
            // 
            // buttonHistogramMarkerCenter
            // 
            this.buttonHistogramMarkerCenter.CanRepeatingClick = false;
            this.buttonHistogramMarkerCenter.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramMarkerCenter.DisabledButtonUpImage")));
            this.buttonHistogramMarkerCenter.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramMarkerCenter.EnabledButtonDownImage")));
            this.buttonHistogramMarkerCenter.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramMarkerCenter.EnabledButtonUpImage")));
            this.buttonHistogramMarkerCenter.FlatAppearance.BorderSize = 0;
            this.buttonHistogramMarkerCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHistogramMarkerCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonHistogramMarkerCenter.ForeColor = System.Drawing.Color.Black;
            this.buttonHistogramMarkerCenter.Location = new System.Drawing.Point(79, 95);
            this.buttonHistogramMarkerCenter.Name = "buttonHistogramMarkerCenter";
            this.buttonHistogramMarkerCenter.Size = new System.Drawing.Size(80, 35);
            this.buttonHistogramMarkerCenter.TabIndex = 137;
            this.buttonHistogramMarkerCenter.Text = "Center";
            this.buttonHistogramMarkerCenter.UseVisualStyleBackColor = true;
            this.buttonHistogramMarkerCenter.Click += new System.EventHandler(this.buttonHistogramMarkerCenter_Click);
            // 
            // buttonHistogramAxisTimeAmplitude
            // 
            this.buttonHistogramAxisTimeAmplitude.CanRepeatingClick = false;
            this.buttonHistogramAxisTimeAmplitude.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramAxisTimeAmplitude.DisabledButtonUpImage")));
            this.buttonHistogramAxisTimeAmplitude.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramAxisTimeAmplitude.EnabledButtonDownImage")));
            this.buttonHistogramAxisTimeAmplitude.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHistogramAxisTimeAmplitude.EnabledButtonUpImage")));
            this.buttonHistogramAxisTimeAmplitude.FlatAppearance.BorderSize = 0;
            this.buttonHistogramAxisTimeAmplitude.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHistogramAxisTimeAmplitude.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonHistogramAxisTimeAmplitude.ForeColor = System.Drawing.Color.Black;
            this.buttonHistogramAxisTimeAmplitude.Location = new System.Drawing.Point(79, 55);
            this.buttonHistogramAxisTimeAmplitude.Name = "buttonHistogramAxisTimeAmplitude";
            this.buttonHistogramAxisTimeAmplitude.Size = new System.Drawing.Size(80, 35);
            this.buttonHistogramAxisTimeAmplitude.TabIndex = 136;
            this.buttonHistogramAxisTimeAmplitude.Text = "Time";
            this.buttonHistogramAxisTimeAmplitude.UseVisualStyleBackColor = true;
            this.buttonHistogramAxisTimeAmplitude.Click += new System.EventHandler(this.buttonHistogramAxisTimeAmplitude_Click);
            // 
            // buttonToggleHistogram
            // 
            this.buttonToggleHistogram.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonToggleHistogram.AutoCheck = false;
            this.buttonToggleHistogram.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonToggleHistogram.ButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleHistogram.ButtonDownImage")));
            this.buttonToggleHistogram.ButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleHistogram.ButtonUpImage")));
            this.buttonToggleHistogram.DisabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleHistogram.DisabledButtonDownImage")));
            this.buttonToggleHistogram.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonToggleHistogram.DisabledButtonUpImage")));
            this.buttonToggleHistogram.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonToggleHistogram.LEDButtonDownImage = null;
            this.buttonToggleHistogram.LEDButtonUpImage = null;
            this.buttonToggleHistogram.Location = new System.Drawing.Point(79, 15);
            this.buttonToggleHistogram.Name = "buttonToggleHistogram";
            this.buttonToggleHistogram.Size = new System.Drawing.Size(80, 35);
            this.buttonToggleHistogram.TabIndex = 153;
            this.buttonToggleHistogram.Text = "Off";
            this.buttonToggleHistogram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonToggleHistogram.TextLine2 = null;
            this.buttonToggleHistogram.UseVisualStyleBackColor = false;
            this.buttonToggleHistogram.Click += new System.EventHandler(this.buttonToggleHistogram_Click);
            // 
            // HistogramForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(568, 142);
            this.ControlBox = false;
            this.Controls.Add(this.buttonToggleHistogram);
            this.Controls.Add(this.labelHistYUnit2);
            this.Controls.Add(this.labelHistYUnit1);
            this.Controls.Add(this.labelX2Unit);
            this.Controls.Add(this.labelX1Unit);
            this.Controls.Add(this.labelHistogramMarkerY2);
            this.Controls.Add(this.labelHistogramMarkerY1);
            this.Controls.Add(this.labelHistogramMarkerX2);
            this.Controls.Add(this.labelHistogramMarkerX1);
            this.Controls.Add(this.textBoxHistogramMarkerY2);
            this.Controls.Add(this.textBoxHistogramMarkerY1);
            this.Controls.Add(this.textBoxHistogramMarkerX2);
            this.Controls.Add(this.textBoxHistogramMarkerX1);
            this.Controls.Add(this.labelHistogramMarkerCenter);
            this.Controls.Add(this.labelHistogramAxisTimeAmplitude);
            this.Controls.Add(this.labelTargetChannel);
            this.Controls.Add(this.buttonHistogramMarkerCenter);
            this.Controls.Add(this.buttonHistogramAxisTimeAmplitude);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HistogramForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Histogram";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Stays null unless designer code assigns a container, which is why Dispose checks it
        /// before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BertWavePanelButton buttonHistogramAxisTimeAmplitude;
        private BertWavePanelButton buttonHistogramMarkerCenter;
        private System.Windows.Forms.Label labelTargetChannel;
        private System.Windows.Forms.Label labelHistogramAxisTimeAmplitude;
        private System.Windows.Forms.Label labelHistogramMarkerCenter;
        private BertWaveTextBox textBoxHistogramMarkerX1;
        private BertWaveTextBox textBoxHistogramMarkerX2;
        private BertWaveTextBox textBoxHistogramMarkerY2;
        private BertWaveTextBox textBoxHistogramMarkerY1;
        private System.Windows.Forms.Label labelHistogramMarkerX1;
        private System.Windows.Forms.Label labelHistogramMarkerX2;
        private System.Windows.Forms.Label labelHistogramMarkerY2;
        private System.Windows.Forms.Label labelHistogramMarkerY1;
        private System.Windows.Forms.Label labelX1Unit;
        private System.Windows.Forms.Label labelX2Unit;
        private System.Windows.Forms.Label labelHistYUnit2;
        private System.Windows.Forms.Label labelHistYUnit1;
        private BertWavePanelToggleButton buttonToggleHistogram;
    }
}
