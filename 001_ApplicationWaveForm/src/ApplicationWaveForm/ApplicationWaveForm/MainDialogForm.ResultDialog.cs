/*
 * Shows a window holding a 32-item amplitude/time measurement panel and a screen-copy button, and
 * passes user clicks on them to the presenter. The constructor stores each name label's and each
 * icon label's position in its Tag, so clicking either one for an item reports the same index.
 * Every handler does nothing while the model reports the UI as disabled. ResultScreenCapture draws
 * the panel into a bitmap and moves itself onto the UI thread when called from another thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace ApplicationWaveForm
{
    internal class ResultDialogForm : SettingDialogBase
    {
        private System.ComponentModel.IContainer components;
        internal MeasurementAmplitudeTimeFor32Items measuremetAmpTime32Items;
        private BertWavePanelButton buttonScreenCopy;

        public ResultDialogForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            InitializeComponent();

            measuremetAmpTime32Items.buttonResultChange.Click += new EventHandler(measuremetAmpTime32Items_buttonResultChange_Click);

            // Tags are zero-based positions in enumeration order, so the third name label gets 2,
            // which is later passed to UpdateToggleMeasureAreaMarker.
            var i = 0;
            measuremetAmpTime32Items.ForEachName(name => { name.Tag = i++; name.Click += measuremetAmpTime32Items_labelName_Click; });

            // The counter restarts so each icon label gets the same index as its name label.
            i = 0;
            measuremetAmpTime32Items.ForEachIconLabel(control => { control.Tag = i++; control.Click += measuremetAmpTime32Items_labelName_Click; });
        }

        void measuremetAmpTime32Items_buttonResultChange_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateToggleAmplitudeTimeResultColumn();
            }
        }

        void measuremetAmpTime32Items_labelName_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // A sender that is not a Control is ignored rather than throwing.
                var label = sender as Control;
                if (label != null)
                {
                    Presenter.UpdateToggleMeasureAreaMarker((int)label.Tag);
                }
            }
        }

        private void buttonScreenCopy_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The button stays disabled while RunScopeScreenCapture runs, which blocks repeat
                // clicks, and focus is put back on it afterwards.
                this.buttonScreenCopy.Enabled = false;
                Presenter.RunScopeScreenCapture(false, Scope.Channels.None);
                this.buttonScreenCopy.Enabled = true;
                Win32APIWrapper.SetFocus(buttonScreenCopy.Handle);
            }
        }

        public Bitmap ResultScreenCapture()
        {
            if (this.InvokeRequired)
            {
                // Runs the same method on the UI thread and blocks until the bitmap is returned.
                return (Bitmap)this.Invoke(new Func<Bitmap>(ResultScreenCapture));
            }

            MeasurementAmplitudeTimeBase measuremetAmpTime = (measuremetAmpTime32Items as MeasurementAmplitudeTimeFor32Items);

            // UpdateControlOrder(true) is paired with UpdateControlOrder(false) after drawing, so
            // the panel's control order is restored once the capture is taken.
            measuremetAmpTime.UpdateControlOrder(true);

            if (!this.Visible)
            {
                Show();
                Hide();
            }

            Bitmap bmpResult = new Bitmap(measuremetAmpTime.Width, measuremetAmpTime.Height, PixelFormat.Format24bppRgb);
            measuremetAmpTime.DrawToBitmap(bmpResult, new Rectangle(0, 0, measuremetAmpTime.Width, measuremetAmpTime.Height));
            measuremetAmpTime.UpdateControlOrder(false);

            return bmpResult;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultDialogForm));
            this.measuremetAmpTime32Items = new ApplicationWaveForm.MeasurementAmplitudeTimeFor32Items();
            this.buttonScreenCopy = new ApplicationWaveForm.BertWavePanelButton();
            this.SuspendLayout();
            // 
            // measuremetAmpTime32Items
            // 
            this.measuremetAmpTime32Items.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.measuremetAmpTime32Items.DisplayResultColumn = Scope.AmplitudeTimeResultColumn.Average;
            this.measuremetAmpTime32Items.Location = new System.Drawing.Point(0, 56);
            this.measuremetAmpTime32Items.Margin = new System.Windows.Forms.Padding(0);
            this.measuremetAmpTime32Items.Name = "measuremetAmpTime32Items";
            this.measuremetAmpTime32Items.Size = new System.Drawing.Size(382, 597);
            this.measuremetAmpTime32Items.TabIndex = 2;
            // 
            // buttonScreenCopy
            // 
            this.buttonScreenCopy.CanRepeatingClick = false;
            this.buttonScreenCopy.DisabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenCopy.DisabledButtonUpImage")));
            this.buttonScreenCopy.EnabledButtonDownImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenCopy.EnabledButtonDownImage")));
            this.buttonScreenCopy.EnabledButtonUpImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonScreenCopy.EnabledButtonUpImage")));
            this.buttonScreenCopy.FlatAppearance.BorderSize = 0;
            this.buttonScreenCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonScreenCopy.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonScreenCopy.ForeColor = System.Drawing.Color.Black;
            this.buttonScreenCopy.Location = new System.Drawing.Point(12, 12);
            this.buttonScreenCopy.Name = "buttonScreenCopy";
            this.buttonScreenCopy.Size = new System.Drawing.Size(120, 35);
            this.buttonScreenCopy.TabIndex = 1;
            this.buttonScreenCopy.Text = "Screen Copy";
            this.buttonScreenCopy.UseVisualStyleBackColor = true;
            this.buttonScreenCopy.Click += new System.EventHandler(this.buttonScreenCopy_Click);
            // 
            // ResultDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(382, 654);
            this.Controls.Add(this.buttonScreenCopy);
            this.Controls.Add(this.measuremetAmpTime32Items);
            this.Name = "ResultDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scope Result";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
