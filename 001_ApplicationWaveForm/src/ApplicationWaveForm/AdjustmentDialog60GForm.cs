/*
 * Shows an adjustment dialog for a 60G sampler. Its track bars, text boxes, buttons and combo
 * boxes read and write a SamplerModel60G (debug modes, ADC port routing, the VG1P/VG1M/VG2P/VG2M,
 * SRDI and NLTL values, slew rates) and a CorrectionModel60G (correction selection, RAM values,
 * ROM and file operations). A separate monitor-ADC model gives one voltage reading. Each user edit
 * goes into the matching model first, and then the affected controls are redrawn from the model,
 * so the model is the single source of what is displayed. UpdateDisplay redraws everything and
 * moves onto the UI thread through Invoke. A user close only hides the form, so the same instance
 * can be shown again.
 */
using System;
using System.Windows.Forms;

namespace ApplicationWaveForm {
	internal partial class AdjustmentDialog60GForm : Form {
		/// <summary>
		/// The constructor calls InitializeComponent before any of these control fields are
		/// touched, so every later method can assume they exist.
		/// </summary>
		System.ComponentModel.IContainer components;
		Button buttonADCDebugMode;
		Button buttonBiasDebugMode;
		Button buttonUpdateHardware;
		TextBox textBoxVG2M;
		TextBox textBoxVG2P;
		TextBox textBoxVG1M;
		TextBox textBoxVG1P;
		Label labelVG2M;
		Label labelVG2P;
		Label labelVG1M;
		Label labelVG1P;
		TrackBar trackBarVG2M;
		TrackBar trackBarVG2P;
		TrackBar trackBarVG1M;
		TrackBar trackBarVG1P;
		Button buttonADCPortSelectMode;
		Button buttonADCPortChB;
		Button buttonADCPortChA;
		TableLayoutPanel tableLayoutPanel1;
		GroupBox groupBox2;
		Label labelBiasDebugMode;
		Label labelBias;
		Label labelPortChA;
		Label labelPortChB;
		Label labelPortSelect;
		Label labelADC;
		TableLayoutPanel tableLayoutPanel3;
		Label labelDebugMode;
		TrackBar trackBarSlewRateChB;
		TrackBar trackBarSlewRateChA;
		TextBox textBoxSlewRateChB;
		TextBox textBoxSlewRateChA;
		GroupBox groupBoxSlewRate;
		Label labelSlewRateChB;
		Label labelSlewRateChA;
		TableLayoutPanel tableLayoutPanel2;
		GroupBox groupBox1;
		TableLayoutPanel tableLayoutPanel4;
		Label label1;
		Label label2;
		ComboBox comboBoxBoard;
		ComboBox comboBoxCorrectionChannel;
		ComboBox comboBoxCorrectionType;
		Label label3;
		Button buttonGetRAMValue;
		Button buttonSetRAMValue;
		TextBox textBoxRAMValue;
		Label label4;
		Button buttonFileSave;
		Button buttonFileOpen;
		Button buttonWriteROM;
		Button buttonReadROM;
		Button buttonTimestamp;
		Label labelTimestampValue;
		Label label5;
		Label label7;
		Label label8;
		TableLayoutPanel tableLayoutPanel5;
		ComboBox comboBoxCorrectionRange;
		ComboBox comboBoxCorrectionPort;
		ComboBox comboBoxCorrectionFiber;
		Label label10;
		Label labelPort;
		ComboBox comboBoxCorrectionFilter;
		Label label6;
		Label labelFiberType;
		ComboBox comboBoxCorrectionWavelength;
		Label label9;
		TableLayoutPanel tableLayoutPanel6;
		Button buttonClearRAMValue;
		Label labelCorrectionStatus;
		Label label11;
		Button buttonInitialize;
		TableLayoutPanel tableLayoutPanel7;
		Label labelSRDI;
		TrackBar trackBarSRDI;
		TextBox textBoxSRDI;
		GroupBox groupBox3;
		TableLayoutPanel tableLayoutPanel8;
		ComboBox comboBoxMonitorADCPort;
		Label labelMonitorADCValue;
		Label label12;
		Button buttonMonitorADC;
		Button buttonReadOpticalCorrections;
		Button buttonReadSamplerCorrections;
		Label label13;
		ComboBox comboBoxCorrectionRate;
		Button buttonOutputFilterCorrections;
		Label labelVersionA51;
		GroupBox groupBox4;
		Label labelVersionA52O2;
		Label labelVersionA52O1;
		Label labelVersionA52S2;
		Label labelVersionA52S1;
		Label labelTimestampMismatch;
		CheckBox checkBoxOpenWithCALTable;
		TableLayoutPanel tableLayoutPanel9;
		TrackBar trackBarNLTL;
		TextBox textBoxNLTL;
		Label label14;
		Label label15;
		ComboBox comboBoxSamplingRate;
		Label labelBoardName;

		/// <summary>
		/// Used here only for ConvertSlewRate, which turns slew-rate text typed by the user into a
		/// value.
		/// </summary>
		AdjustmentDialogBase ModelAdjustmentDialog { get; set; }
		/// <summary>
		/// Holds every sampler value the dialog shows; each Update*Control method reads its value
		/// and its enabled state from this model.
		/// </summary>
		SamplerModel60G ModelSampler { get; set; }
		/// <summary>
		/// Public so the owner can reach the correction state; its StatusChanged callback is set to
		/// UpdateViewStatus in the constructor.
		/// </summary>
		public CorrectionModel60G ModelCorrection { get; set; }
		AdjustmentDialogBase.MonitorADCModel ModelMonitorADC { get; set; }
		ScopePresenter Presenter { get; set; }
		/// <summary>
		/// Only the caller can set this and only CanDisplay reads it; FormClosing resets it,
		/// together with the mouse buttons, so CanDisplay is false after each close.
		/// </summary>
		public Keys CurrentInputKeys { private get; set; }
		public MouseButtons CurrentInputMouseButtons { private get; set; }
		/// <summary>
		/// True only while Shift and Control are held, the low eight key-code bits equal D, and the
		/// right mouse button is down. F16 (0x7F) OR F17 (0x80) gives the mask 0xFF. For example,
		/// Ctrl+Shift+D gives 0x30044, and masking it leaves 0x44, which is Keys.D.
		/// </summary>
		public bool CanDisplay {
			get {
				return (CurrentInputKeys.HasFlag(Keys.Shift)
						&& CurrentInputKeys.HasFlag(Keys.Control)
						&& ((CurrentInputKeys & (Keys.F16 | Keys.F17)) == Keys.D)
						&& CurrentInputMouseButtons.HasFlag(MouseButtons.Right));
			}
		}

		/// <summary>
		/// InitializeComponent runs first so the area initializers below can fill the controls.
		/// StatusChanged is set before those initializers run, so any status change from then on
		/// reaches the view.
		/// </summary>
		public AdjustmentDialog60GForm(WaveFormResult Parent, ScopePresenter presenter) {
			InitializeComponent();
			this.Presenter = presenter;
			this.ModelAdjustmentDialog = new AdjustmentDialogBase();
			this.ModelSampler = new SamplerModel60G(presenter);
			this.ModelCorrection = new CorrectionModel60G(presenter);
			this.ModelCorrection.StatusChanged = this.UpdateViewStatus;
			// The monitor-ADC model is built with the constant 8, which is passed through
			// unchanged.
			this.ModelMonitorADC = new AdjustmentDialogBase.MonitorADCModel(presenter, 8);
			this.InitializeCorrecionArea();
			this.InitializeMonitorADCArea();
			// Setting the minimum and maximum to the designed size locks the dialog at that size.
			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;
		}

		/// <summary>
		/// Does nothing when the mode is unchanged. Otherwise it stores the mode, relabels the
		/// button, and then tells the model through ParamChanged.
		/// </summary>
		public void UpdateADCDebugMode(bool enable) {
			if(this.ModelSampler.ADCDebugMode != enable) {
				this.ModelSampler.ADCDebugMode = enable;
				this.UpdateButtonADCDebugMode();
				this.ModelSampler.ParamChanged();
			}
		}

		/// <summary>
		/// The bias debug mode sets whether the four bias controls and the SRDI and NLTL controls
		/// can be edited. UpdateButtonBiasDebugMode already refreshes the bias pair, so the SRDI
		/// and NLTL pairs are refreshed here.
		/// </summary>
		public void UpdateBiasDebugMode(bool enable) {
			if(this.ModelSampler.BiasDebugMode != enable) {
				this.ModelSampler.BiasDebugMode = enable;
				this.UpdateButtonBiasDebugMode();
				this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
				this.UpdateNLTLControl(this.trackBarNLTL, this.textBoxNLTL, this.ModelSampler.NLTL);
			}
		}

		/// <summary>
		/// The port buttons are enabled only in port-select mode, so both are redrawn whenever that
		/// mode flips.
		/// </summary>
		public void UpdateADCPortSelectMode(bool enable) {
			if(this.ModelSampler.ADCPortSelectMode != enable) {
				this.ModelSampler.ADCPortSelectMode = enable;
				this.UpdateButtonADCPortSelectMode();
				this.UpdateButtonADCPortChA();
				this.UpdateButtonADCPortChB();
			}
		}

		/// <summary>
		/// Setting the same port again is a no-op, so clicks and outside callers only redraw when
		/// the routing really changes.
		/// </summary>
		public void UpdateADCPortChA(Scope.Port port) {
			if(this.ModelSampler.ADCPortChA != port) {
				this.ModelSampler.ADCPortChA = port;
				this.UpdateButtonADCPortChA();
			}
		}

		public void UpdateADCPortChB(Scope.Port port) {
			if(this.ModelSampler.ADCPortChB != port) {
				this.ModelSampler.ADCPortChB = port;
				this.UpdateButtonADCPortChB();
			}
		}

		/// <summary>
		/// Unlike the mode setters, the bias setters do not check for a change. They always store
		/// the value and then redraw through UpdateBiasControl, which clamps what is shown to the
		/// track bar's range.
		/// </summary>
		public void UpdateVG1P(int bias) {
			this.ModelSampler.VG1P = bias;
			this.UpdateBiasControl(this.trackBarVG1P, this.textBoxVG1P, this.ModelSampler.VG1P);
		}

		public void UpdateVG1M(int bias) {
			this.ModelSampler.VG1M = bias;
			this.UpdateBiasControl(this.trackBarVG1M, this.textBoxVG1M, this.ModelSampler.VG1M);
		}

		public void UpdateVG2P(int bias) {
			this.ModelSampler.VG2P = bias;
			this.UpdateBiasControl(this.trackBarVG2P, this.textBoxVG2P, this.ModelSampler.VG2P);
		}

		public void UpdateVG2M(int bias) {
			this.ModelSampler.VG2M = bias;
			this.UpdateBiasControl(this.trackBarVG2M, this.textBoxVG2M, this.ModelSampler.VG2M);
		}

		/// <summary>
		/// UpdateSRDIControl does not clamp, so srdi must lie within the SRDI track bar's
		/// Minimum..Maximum or the TrackBar.Value assignment throws ArgumentOutOfRangeException.
		/// </summary>
		public void UpdateSRDI(int srdi) {
			this.ModelSampler.SRDI = srdi;
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
		}

		/// <summary>
		/// Same range rule as UpdateSRDI, here against the NLTL track bar.
		/// </summary>
		public void UpdateNLTL(int nltl) {
			this.ModelSampler.NLTL = nltl;
			this.UpdateNLTLControl(this.trackBarNLTL, this.textBoxNLTL, this.ModelSampler.NLTL);
		}

		/// <summary>
		/// Fills every control from the models when the form is first shown, so no control shows
		/// designer defaults.
		/// </summary>
		void AdjustmentDialog60GForm_Shown(object sender, EventArgs e) {
			this.UpdateDisplay();
		}

		/// <summary>
		/// A close started by the user is cancelled and the form is hidden, so the instance and its
		/// model state stay alive for the next showing. Other close reasons are not cancelled.
		/// </summary>
		void AdjustmentDialog60GForm_FormClosing(object sender, FormClosingEventArgs e) {
			if(e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
			}
			this.CurrentInputKeys = Keys.None;
			this.CurrentInputMouseButtons = MouseButtons.None;
			this.Hide();
		}

		/// <summary>
		/// Hands the current sampler parameters to the model's hardware update and then redraws
		/// every control from the model.
		/// </summary>
		void buttonUpdateHardware_Click(object sender, EventArgs e) {
			this.ModelSampler.UpdateHardwareParameters();
			this.UpdateDisplay();
		}

		void buttonReadSamplerCorrections_Click(object sender, EventArgs e) {
			this.ModelCorrection.ReadSamplerCorrections();
		}

		void buttonReadOpticalCorrections_Click(object sender, EventArgs e) {
			this.ModelCorrection.ReadOpticalCorrections();
		}

		/// <summary>
		/// Cancelling the dialog returns before the model is called, so no file is written.
		/// </summary>
		void buttonOutputFilterCorrections_Click(object sender, EventArgs e) {
			var dialog = new SaveFileDialog() {
				FileName = "FilterCorrection.xml",
				Filter = "XML Documents(*.xml)|*.xml|All(*.*)|*.*",
				Title = "Save Filter Corrections",
			};
			if(dialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			this.ModelCorrection.FileSaveFilterXml(dialog.FileName);
		}

		/// <summary>
		/// Toggling always gives a value that differs from the stored one, so UpdateADCDebugMode
		/// always stores it and calls ParamChanged.
		/// </summary>
		void buttonADCDebugMode_Click(object sender, System.EventArgs e) {
			this.UpdateADCDebugMode(!this.ModelSampler.ADCDebugMode);
			this.UpdateButtonADCDebugMode();
		}

		void buttonBiasDebugMode_Click(object sender, EventArgs e) {
			this.UpdateBiasDebugMode(!this.ModelSampler.BiasDebugMode);
		}

		void buttonADCPortSelectMode_Click(object sender, EventArgs e) {
			this.UpdateADCPortSelectMode(!this.ModelSampler.ADCPortSelectMode);
		}

		void buttonADCPortChA_Click(object sender, System.EventArgs e) {
			// Any port other than Port1 becomes Port1, so the button cycles between the two ports.
			Scope.Port port = (this.ModelSampler.ADCPortChA == Scope.Port.Port1) ? Scope.Port.Port2 : Scope.Port.Port1;
			this.UpdateADCPortChA(port);
		}

		void buttonADCPortChB_Click(object sender, System.EventArgs e) {
			Scope.Port port = (this.ModelSampler.ADCPortChB == Scope.Port.Port1) ? Scope.Port.Port2 : Scope.Port.Port1;
			this.UpdateADCPortChB(port);
		}

		void trackBarVG1P_Scroll(object sender, EventArgs e) {
			this.UpdateVG1P(this.trackBarVG1P.Value);
		}

		void trackBarVG1M_Scroll(object sender, EventArgs e) {
			this.UpdateVG1M(this.trackBarVG1M.Value);
		}

		void trackBarVG2P_Scroll(object sender, EventArgs e) {
			this.UpdateVG2P(this.trackBarVG2P.Value);
		}

		void trackBarVG2M_Scroll(object sender, EventArgs e) {
			this.UpdateVG2M(this.trackBarVG2M.Value);
		}

		/// <summary>
		/// TextChanged fires on every keystroke. Text that does not parse, such as an empty box or
		/// a lone "-", is ignored and the model keeps its last value until the text becomes a whole
		/// number.
		/// </summary>
		void textBoxVG1P_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxVG1P.Text, out value)) {
				return;
			}
			this.UpdateVG1P(value);
		}

		void textBoxVG1M_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxVG1M.Text, out value)) {
				return;
			}
			this.UpdateVG1M(value);
		}

		void textBoxVG2P_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxVG2P.Text, out value)) {
				return;
			}
			this.UpdateVG2P(value);
		}

		void textBoxVG2M_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxVG2M.Text, out value)) {
				return;
			}
			this.UpdateVG2M(value);
		}

		/// <summary>
		/// Does the same work as UpdateSRDI, writing the model directly and then redrawing the pair
		/// from it.
		/// </summary>
		private void trackBarSRDI_Scroll(object sender, EventArgs e) {
			this.ModelSampler.SRDI = this.trackBarSRDI.Value;
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
		}
		private void textBoxSRDI_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxSRDI.Text, out value)) {
				return;
			}
			this.ModelSampler.SRDI = value;
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
		}
		private void trackBarNLTL_Scroll(object sender, EventArgs e) {
			this.ModelSampler.NLTL = this.trackBarNLTL.Value;
			this.UpdateNLTLControl(this.trackBarNLTL, this.textBoxNLTL, this.ModelSampler.NLTL);
		}
		/// <summary>
		/// Text that does not parse leaves NLTL untouched. A number outside the track bar range
		/// reaches the Value assignment in UpdateNLTLControl and throws there.
		/// </summary>
		private void textBoxNLTL_TextChanged(object sender, EventArgs e) {
			int value;
			if(!int.TryParse(this.textBoxNLTL.Text, out value)) {
				return;
			}
			this.ModelSampler.NLTL = value;
			this.UpdateNLTLControl(this.trackBarNLTL, this.textBoxNLTL, this.ModelSampler.NLTL);
		}

		/// <summary>
		/// The track bar writes the model's track-bar-side property. The redraw then reads both
		/// that property and SlewRateChA back, so the text box shows whatever rate the model now
		/// reports.
		/// </summary>
		void trackBarSlewRateChA_Scroll(object sender, EventArgs e) {
			this.ModelSampler.SlewRateTrackBarChA = this.trackBarSlewRateChA.Value;
			this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
		}

		void trackBarSlewRateChB_Scroll(object sender, EventArgs e) {
			this.ModelSampler.SlewRateTrackBarChB = this.trackBarSlewRateChB.Value;
			this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
		}

		/// <summary>
		/// ConvertSlewRate returns a pair whose first item says whether the text converted. On
		/// failure the handler returns and nothing in the model changes.
		/// </summary>
		void textBoxSlewRateChA_TextChanged(object sender, EventArgs e) {
			var conv = this.ModelAdjustmentDialog.ConvertSlewRate(this.textBoxSlewRateChA.Text);
			if(!conv.Item1) {
				return;
			}
			this.ModelSampler.SlewRateChA = conv.Item2;
			this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
		}

		void textBoxSlewRateChB_TextChanged(object sender, EventArgs e) {
			var conv = this.ModelAdjustmentDialog.ConvertSlewRate(this.textBoxSlewRateChB.Text);
			if(!conv.Item1) {
				return;
			}
			this.ModelSampler.SlewRateChB = conv.Item2;
			this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
		}

		/// <summary>
		/// Board index 0 is labelled "(A51)" and indices 1 and 2 "(A52)". Any other index,
		/// including -1 when nothing is selected, shows "(---)". The type, channel and
		/// sampling-rate lists and the enabled states are then rebuilt for the new board.
		/// </summary>
		void comboBoxBoard_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Board.Index = this.comboBoxBoard.SelectedIndex;
			switch(this.ModelCorrection.Board.Index) {
				case 0:
					this.labelBoardName.Text = "(A51)";
					break;
				case 1:
				case 2:
					this.labelBoardName.Text = "(A52)";
					break;
				default:
					this.labelBoardName.Text = "(---)";
					break;
			}
			this.UpdateComboBoxCorrectionType();
			this.UpdateComboBoxCorrectionChannel();
			this.UpdateComboBoxSamplingRate();
			this.UpdateCorrectionControlsEnabled();
		}

		/// <summary>
		/// The correction type decides which sampling rates are offered and which correction
		/// controls are usable, so both are refreshed after the index is stored.
		/// </summary>
		void comboBoxCorrectionType_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Type_Current.Index = this.comboBoxCorrectionType.SelectedIndex;
			this.UpdateComboBoxSamplingRate();
			this.UpdateCorrectionControlsEnabled();
		}

		/// <summary>
		/// This and the handlers below copy SelectedIndex into the model unchanged, including -1
		/// when the box is cleared.
		/// </summary>
		void comboBoxCorrectionChannel_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Channel_Current.Index = this.comboBoxCorrectionChannel.SelectedIndex;
		}

		void comboBoxCorrectionPort_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Port.Index = this.comboBoxCorrectionPort.SelectedIndex;
		}

		void comboBoxCorrectionFilter_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Filter.Index = this.comboBoxCorrectionFilter.SelectedIndex;
		}

		void comboBoxCorrectionFiber_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Fiber.Index = this.comboBoxCorrectionFiber.SelectedIndex;
		}

		void comboBoxCorrectionRange_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Range.Index = this.comboBoxCorrectionRange.SelectedIndex;
		}

		void comboBoxCorrectionWavelength_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Wavelength.Index = this.comboBoxCorrectionWavelength.SelectedIndex;
		}

		void comboBoxCorrectionRate_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.Rate.Index = this.comboBoxCorrectionRate.SelectedIndex;
		}

		void comboBoxSamplingRate_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelCorrection.SamplingRate_Current.Index = this.comboBoxSamplingRate.SelectedIndex;
		}

		/// <summary>
		/// The model formats the RAM value; the text box only displays it and lets the user edit it
		/// before a Set.
		/// </summary>
		void buttonGetRAMValue_Click(object sender, EventArgs e) {
			this.textBoxRAMValue.Text = this.ModelCorrection.GetRAMValue();
		}

		void buttonSetRAMValue_Click(object sender, EventArgs e) {
			// Passes the raw text to the model; any parsing or checking of it is done by the
			// model.
			this.ModelCorrection.SetRAMValue(this.textBoxRAMValue.Text);
		}

		void buttonClearRAMValue_Click(object sender, EventArgs e) {
			// Clears only the text box; RAM in the model is not changed.
			this.textBoxRAMValue.Text = string.Empty;
		}

		void buttonTimestamp_Click(object sender, EventArgs e) {
			this.ModelCorrection.UpdateTimestamp();
		}

		/// <summary>
		/// The ROM read runs synchronously on the UI thread, and the form is disabled for its
		/// duration so no other control can be clicked meanwhile.
		/// </summary>
		void buttonReadROM_Click(object sender, EventArgs e) {
			this.Enabled = false;
			this.ModelCorrection.ReadROM();
			this.Enabled = true;
		}

		void buttonWriteROM_Click(object sender, EventArgs e) {
			this.Enabled = false;
			this.ModelCorrection.WriteROM();
			// After a ROM write the version labels are refreshed, so they show the versions just
			// written.
			this.UpdateCorrectionVersionStatus();
			this.Enabled = true;
		}

		void buttonInitialize_Click(object sender, EventArgs e) {
			// The default button is Button2 (No), so pressing Enter on the warning does not start
			// the initialization; only an explicit Yes does.
			var result = MessageBox.Show(
				$"Initialize the {this.ModelCorrection.SelectedBoardName} FlashROM.",
				"Initialize the FlashROM",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2);
			if(result == DialogResult.Yes) {
				this.Enabled = false;
				this.ModelCorrection.InitializeROM();
				this.Enabled = true;
			}
		}

		void buttonFileOpen_Click(object sender, EventArgs e) {
			// No filter is set, so any file can be chosen. The checkbox passed to FileOpen decides
			// whether the CAL table is loaded as well.
			var dialog = new OpenFileDialog();
			if(dialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			this.ModelCorrection.FileOpen(dialog.FileName, this.checkBoxOpenWithCALTable.Checked);
		}

		void buttonFileSave_Click(object sender, EventArgs e) {
			var dialog = new SaveFileDialog() {
				FileName = "CorrectionData.txt",
				Filter = "Text Documents(*.txt)|*.txt|All(*.*)|*.*",
				Title = "Save Correction Data",
			};
			if(dialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			this.ModelCorrection.FileSave(dialog.FileName);
		}

		void comboBoxMonitorADCPort_SelectedIndexChanged(object sender, EventArgs e) {
			this.ModelMonitorADC.Port.Index = this.comboBoxMonitorADCPort.SelectedIndex;
		}

		void buttonMonitorADC_Click(object sender, EventArgs e) {
			double voltage = this.ModelMonitorADC.ReadMonitorADC();
			// Shows the reading with three decimals followed by V; for example, 1.23456 appears as
			// "1.235V".
			this.labelMonitorADCValue.Text = $"{voltage:0.000}V";
		}

		static string GetEnabledText(bool enable) {
			return enable ? "Enable" : "Disable";
		}

		/// <summary>
		/// Every value other than Port1 is shown as "Port2".
		/// </summary>
		static string GetPortText(Scope.Port portNumber) {
			return portNumber == Scope.Port.Port1 ? "Port1" : "Port2";
		}

		public void UpdateDisplay() {
			// When called from a worker thread, the method calls itself again on the UI thread
			// through Invoke and returns, so every control access below runs on the UI thread.
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateDisplay));
				return;
			}
			this.UpdateButtonADCDebugMode();
			this.UpdateButtonBiasDebugMode();
			this.UpdateBiasControls();
			this.UpdateButtonADCPortSelectMode();
			this.UpdateButtonADCPortChA();
			this.UpdateButtonADCPortChB();
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
			this.UpdateNLTLControl(this.trackBarNLTL, this.textBoxNLTL, this.ModelSampler.NLTL);
			this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
			this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
			this.UpdateComboBoxCorrectionType();
			this.UpdateComboBoxCorrectionChannel();
			this.UpdateComboBoxSamplingRate();
			this.UpdateCorrectionControlsEnabled();
			// Ends with the model's current correction status, so the status area matches the
			// model even if no StatusChanged callback has fired yet.
			this.UpdateViewStatus(this.ModelCorrection.Status);
		}

		private void UpdateButtonADCDebugMode() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateButtonADCDebugMode));
				return;
			}
			this.buttonADCDebugMode.Text = GetEnabledText(this.ModelSampler.ADCDebugMode);
		}

		/// <summary>
		/// Also redraws the four bias pairs, because their enabled state depends on BiasDebugMode.
		/// </summary>
		private void UpdateButtonBiasDebugMode() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateButtonBiasDebugMode));
				return;
			}
			this.buttonBiasDebugMode.Text = GetEnabledText(this.ModelSampler.BiasDebugMode);
			this.UpdateBiasControls();
		}

		private void UpdateBiasControls() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateBiasControls));
				return;
			}
			this.UpdateBiasControl(this.trackBarVG1P, this.textBoxVG1P, this.ModelSampler.VG1P);
			this.UpdateBiasControl(this.trackBarVG1M, this.textBoxVG1M, this.ModelSampler.VG1M);
			this.UpdateBiasControl(this.trackBarVG2P, this.textBoxVG2P, this.ModelSampler.VG2P);
			this.UpdateBiasControl(this.trackBarVG2M, this.textBoxVG2M, this.ModelSampler.VG2M);
		}

		/// <summary>
		/// Clamps the value into the track bar range before it is assigned. For example, with
		/// Minimum 0 and Maximum 100, 150 is shown as 100 and -5 as 0. Setting textBox.Text raises
		/// TextChanged only when the text differs, so an edit handler on that box sees the clamped
		/// number once, and the identical text on the next pass stops the loop.
		/// </summary>
		private void UpdateBiasControl(TrackBar trackBar, TextBox textBox, int value) {
			if(this.InvokeRequired) {
				this.Invoke(new Action<TrackBar, TextBox, int>(this.UpdateBiasControl), trackBar, textBox, value);
				return;
			}
			if(trackBar.Maximum < value) {
				value = trackBar.Maximum;
			}
			if(value < trackBar.Minimum) {
				value = trackBar.Minimum;
			}
			trackBar.Value = value;
			// Bias controls can be edited only while bias debug mode is on.
			trackBar.Enabled = this.ModelSampler.BiasDebugMode;
			textBox.Text = value.ToString();
			textBox.Enabled = this.ModelSampler.BiasDebugMode;
		}

		private void UpdateButtonADCPortSelectMode() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateButtonADCPortSelectMode));
				return;
			}
			this.buttonADCPortSelectMode.Text = GetEnabledText(this.ModelSampler.ADCPortSelectMode);
		}

		private void UpdateButtonADCPortChA() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateButtonADCPortChA));
				return;
			}
			this.buttonADCPortChA.Text = GetPortText(this.ModelSampler.ADCPortChA);
			// Port buttons can be clicked only in port-select mode; their labels are kept current
			// either way.
			this.buttonADCPortChA.Enabled = this.ModelSampler.ADCPortSelectMode;
		}

		private void UpdateButtonADCPortChB() {
			if(this.InvokeRequired) {
				this.Invoke(new Action(this.UpdateButtonADCPortChB));
				return;
			}
			this.buttonADCPortChB.Text = GetPortText(this.ModelSampler.ADCPortChB);
			this.buttonADCPortChB.Enabled = this.ModelSampler.ADCPortSelectMode;
		}

		/// <summary>
		/// No clamping is done here, unlike UpdateBiasControl, so callers must keep value within
		/// the track bar range. It shares BiasDebugMode with the bias controls for its enabled
		/// state.
		/// </summary>
		private void UpdateSRDIControl(TrackBar trackBar, TextBox textBox, int value) {
			if(this.InvokeRequired) {
				this.Invoke(new Action<TrackBar, TextBox, int>(this.UpdateSRDIControl), trackBar, textBox, value);
				return;
			}
			trackBar.Value = value;
			trackBar.Enabled = this.ModelSampler.BiasDebugMode;
			textBox.Text = value.ToString();
			textBox.Enabled = this.ModelSampler.BiasDebugMode;
		}

		private void UpdateNLTLControl(TrackBar trackBar, TextBox textBox, int value) {
			if(this.InvokeRequired) {
				this.Invoke(new Action<TrackBar, TextBox, int>(this.UpdateNLTLControl), trackBar, textBox, value);
				return;
			}
			trackBar.Value = value;
			trackBar.Enabled = this.ModelSampler.BiasDebugMode;
			textBox.Text = value.ToString();
			textBox.Enabled = this.ModelSampler.BiasDebugMode;
		}

		/// <summary>
		/// Channel A reads the A properties and every other channel reads the B properties. This
		/// method has no Invoke check, so it must run on the UI thread, as it does under
		/// UpdateDisplay and the UI event handlers. The stored track-bar value must lie within the
		/// track bar range.
		/// </summary>
		private void UpdateSlewRateControl(Scope.Channel channelNumber, TrackBar trackBar, TextBox textBox) {
			if(channelNumber == Scope.Channel.A) {
				trackBar.Value = this.ModelSampler.SlewRateTrackBarChA;
				textBox.Text = this.ModelSampler.SlewRateChA.ToString();
			} else {
				trackBar.Value = this.ModelSampler.SlewRateTrackBarChB;
				textBox.Text = this.ModelSampler.SlewRateChB.ToString();
			}
		}
	}
}
