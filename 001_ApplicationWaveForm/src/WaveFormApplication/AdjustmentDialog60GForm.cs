/*
 * Fills and refreshes the dialog's correction, version and ADC-monitor controls from the
 * ModelCorrection and ModelMonitorADC state, so the form shows the models' item lists and selected
 * indices. Board, port, filter, range, fiber, wavelength and rate lists are loaded once at setup.
 * Type, channel and sampling-rate lists come from the *_Current sources and each has its own
 * rebuild method, so they can be refreshed again later. Status updates may arrive from other
 * threads and are marshalled to the UI thread. When the form loads, firmware version labels are
 * read and coloured by a per-channel timestamp check.
 */
using static ApplicationWaveForm.Scope;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    partial class AdjustmentDialog60GForm : Form
    {
        /// <summary>
        /// Each combo box is cleared before it is filled, so calling this again replaces the items
        /// instead of adding them a second time.
        /// </summary>
        private void InitializeCorrecionArea()
        {
            comboBoxBoard.Items.Clear();
            comboBoxCorrectionPort.Items.Clear();
            comboBoxCorrectionFilter.Items.Clear();
            comboBoxCorrectionRange.Items.Clear();
            comboBoxCorrectionFiber.Items.Clear();
            comboBoxCorrectionWavelength.Items.Clear();
            comboBoxCorrectionRate.Items.Clear();
            comboBoxSamplingRate.Items.Clear();
            foreach (var item in ModelCorrection.Board.Items)
            {
                comboBoxBoard.Items.Add(item);
            }
            foreach (var port in ModelCorrection.Port.Items)
            {
                comboBoxCorrectionPort.Items.Add(port);
            }
            foreach (var filter in ModelCorrection.Filter.Items)
            {
                comboBoxCorrectionFilter.Items.Add(filter);
            }
            foreach (var range in ModelCorrection.Range.Items)
            {
                comboBoxCorrectionRange.Items.Add(range);
            }
            foreach (var fiber in ModelCorrection.Fiber.Items)
            {
                comboBoxCorrectionFiber.Items.Add(fiber);
            }
            foreach (var wavelength in ModelCorrection.Wavelength.Items)
            {
                comboBoxCorrectionWavelength.Items.Add(wavelength);
            }
            foreach (var rate in ModelCorrection.Rate.Items)
            {
                comboBoxCorrectionRate.Items.Add(rate);
            }
            foreach (var samplingRate in ModelCorrection.SamplingRate_Current.Items)
            {
                comboBoxSamplingRate.Items.Add(samplingRate);
            }

            // Indices are set only after every list is filled. SelectedIndex must be -1 or within
            // 0..Count-1, and a model index beyond the loaded items would throw
            // ArgumentOutOfRangeException.
            comboBoxBoard.SelectedIndex = ModelCorrection.Board.Index;
            comboBoxCorrectionPort.SelectedIndex = ModelCorrection.Port.Index;
            comboBoxCorrectionFilter.SelectedIndex = ModelCorrection.Filter.Index;
            comboBoxCorrectionRange.SelectedIndex = ModelCorrection.Range.Index;
            comboBoxCorrectionFiber.SelectedIndex = ModelCorrection.Fiber.Index;
            comboBoxCorrectionWavelength.SelectedIndex = ModelCorrection.Wavelength.Index;
            comboBoxCorrectionRate.SelectedIndex = ModelCorrection.Rate.Index;

            UpdateComboBoxCorrectionType();
            UpdateComboBoxCorrectionChannel();
            UpdateComboBoxSamplingRate();

            buttonGetRAMValue.Text = "Get";
            buttonSetRAMValue.Text = "Set";
            buttonClearRAMValue.Text = "Clear";
            buttonTimestamp.Text = "Update";
            buttonReadROM.Text = "Read";
            buttonWriteROM.Text = "Write";
            buttonInitialize.Text = "Initalize";
            buttonFileOpen.Text = "Open";
            buttonFileSave.Text = "Save";
        }

        /// <summary>
        /// When the model's list is empty, the box is left empty with no selection. Assigning a
        /// non-negative index to an empty box would be out of range.
        /// </summary>
        private void UpdateComboBoxCorrectionType()
        {
            comboBoxCorrectionType.Items.Clear();
            if (ModelCorrection.Type_Current.Items.Length != 0)
            {
                comboBoxCorrectionType.Items.AddRange(ModelCorrection.Type_Current.Items);
                comboBoxCorrectionType.SelectedIndex = ModelCorrection.Type_Current.Index;
            }
        }

        /// <summary>
        /// Copies each model Enabled flag onto its control. The RAM text box and the Get and Set
        /// buttons share the single CanReadWriteRAM flag, so they switch together. Clear, ROM and
        /// file buttons are not touched here.
        /// </summary>
        private void UpdateCorrectionControlsEnabled()
        {
            comboBoxCorrectionType.Enabled = ModelCorrection.Type_Current.Enabled;
            comboBoxCorrectionChannel.Enabled = ModelCorrection.Channel_Current.Enabled;
            comboBoxCorrectionPort.Enabled = ModelCorrection.Port.Enabled;
            comboBoxCorrectionFilter.Enabled = ModelCorrection.Filter.Enabled;
            comboBoxCorrectionRange.Enabled = ModelCorrection.Range.Enabled;
            comboBoxCorrectionFiber.Enabled = ModelCorrection.Fiber.Enabled;
            comboBoxCorrectionWavelength.Enabled = ModelCorrection.Wavelength.Enabled;
            comboBoxCorrectionRate.Enabled = ModelCorrection.Rate.Enabled;

            comboBoxSamplingRate.Enabled = ModelCorrection.SamplingRate_Current.Enabled;
            textBoxRAMValue.Enabled = ModelCorrection.CanReadWriteRAM;
            buttonGetRAMValue.Enabled = ModelCorrection.CanReadWriteRAM;
            buttonSetRAMValue.Enabled = ModelCorrection.CanReadWriteRAM;
        }

        private void UpdateComboBoxCorrectionChannel()
        {
            comboBoxCorrectionChannel.Items.Clear();
            if (ModelCorrection.Channel_Current.Items.Length != 0)
            {
                comboBoxCorrectionChannel.Items.AddRange(ModelCorrection.Channel_Current.Items);
                comboBoxCorrectionChannel.SelectedIndex = ModelCorrection.Channel_Current.Index;
            }
        }

        private void UpdateComboBoxSamplingRate()
        {
            comboBoxSamplingRate.Items.Clear();
            if (ModelCorrection.SamplingRate_Current.Items.Length != 0)
            {
                comboBoxSamplingRate.Items.AddRange(ModelCorrection.SamplingRate_Current.Items);
                comboBoxSamplingRate.SelectedIndex = ModelCorrection.SamplingRate_Current.Index;
            }
        }

        /// <summary>
        /// Can be called from a worker thread. When InvokeRequired is true, the method re-enters
        /// itself on the UI thread through Invoke, which blocks until that call finishes, and then
        /// returns. The labels are therefore only written on the thread that owns them.
        /// </summary>
        private void UpdateViewStatus(AdjustmentDialogBase.CorrectionStatus status)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<AdjustmentDialogBase.CorrectionStatus>(this.UpdateViewStatus), status);
                return;
            }

            labelCorrectionStatus.Text = status.FormattedMessage;
            labelTimestampValue.Text = ModelCorrection.Timestamp.ToString();
        }

        /// <summary>
        /// Reads Fixed-type correction info for five board/unit pairs: (0,0), (1,0), (1,1), (2,0)
        /// and (2,1). It then compares timestamps per channel. Channel A governs the two #1 labels
        /// and channel B governs the two #2 labels.
        /// </summary>
        private void UpdateCorrectionVersionStatus()
        {
            ModelAdjustmentDialog.SetVersionLabel(labelVersionA51, "A51", Presenter.Model.Data.Firmware.ReadCorrectionInfo(0, 0, Scope.CorrectionType.Fixed));
            ModelAdjustmentDialog.SetVersionLabel(labelVersionA52S1, "A52-#1(S)", Presenter.Model.Data.Firmware.ReadCorrectionInfo(1, 0, Scope.CorrectionType.Fixed));
            ModelAdjustmentDialog.SetVersionLabel(labelVersionA52S2, "A52-#2(S)", Presenter.Model.Data.Firmware.ReadCorrectionInfo(1, 1, Scope.CorrectionType.Fixed));
            ModelAdjustmentDialog.SetVersionLabel(labelVersionA52O1, "A52-#1(O)", Presenter.Model.Data.Firmware.ReadCorrectionInfo(2, 0, Scope.CorrectionType.Fixed));
            ModelAdjustmentDialog.SetVersionLabel(labelVersionA52O2, "A52-#2(O)", Presenter.Model.Data.Firmware.ReadCorrectionInfo(2, 1, Scope.CorrectionType.Fixed));

            bool ok_ch1 = ModelCorrection.CheckMatchTimestamp(Channel.A);
            bool ok_ch2 = ModelCorrection.CheckMatchTimestamp(Channel.B);
            // The mismatch warning is hidden only when both channels match. For example, if A
            // matches and B does not, the warning is shown, the A52-#2(S) and A52-#2(O) labels
            // turn red, and the #1 labels stay black.
            if (ok_ch1 && ok_ch2)
            {
                this.labelTimestampMismatch.Hide();
            }
            else
            {
                this.labelTimestampMismatch.Show();
            }

            this.labelVersionA52S1.ForeColor = ok_ch1 ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            this.labelVersionA52O1.ForeColor = ok_ch1 ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            this.labelVersionA52S2.ForeColor = ok_ch2 ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            this.labelVersionA52O2.ForeColor = ok_ch2 ? System.Drawing.Color.Black : System.Drawing.Color.Red;
        }

        /// <summary>
        /// Unlike the correction lists, only each port's Text is added, so this combo box holds
        /// plain strings rather than the model items.
        /// </summary>
        private void InitializeMonitorADCArea()
        {
            foreach (var port in ModelMonitorADC.Port.Items)
            {
                comboBoxMonitorADCPort.Items.Add(port.Text);
            }
            comboBoxMonitorADCPort.SelectedIndex = ModelMonitorADC.Port.Index;

            // Placeholder reading shown until the Read button fetches a real value.
            labelMonitorADCValue.Text = "0.000V";
            buttonMonitorADC.Text = "Read";
        }
        /// <summary>
        /// Version labels and the timestamp warning are refreshed once, when the form first loads.
        /// </summary>
        private void AdjustmentDialog60GForm_Load(object sender, EventArgs e)
        {
            UpdateCorrectionVersionStatus();
        }

        /// <summary>
        /// Standard dispose pattern. The designer components are disposed only when disposing is
        /// true, which is the explicit Dispose call rather than finalization. The base class is
        /// disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
