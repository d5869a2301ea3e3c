/*
 * Adjustment dialog for the A21 unit. It edits sampler settings, correction RAM and FlashROM data,
 * the monitor ADC and the CRU biases through models built in the constructor. The public Update
 * methods serve both remote callers and the form's own handlers: each writes the model first and
 * then redraws the matching controls from the model. UpdateDisplay, UpdateViewStatus and
 * UpdateCRUControls move themselves to the UI thread with Invoke. A user close only hides the form
 * and clears the stored input that CanDisplay checks.
 */
using System;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
	/// <summary>
	/// 調整ダイアログ (A21 本体用)。サンプラ・補正値・CRU バイアス・モニタ ADC を扱う
	/// </summary>
	internal partial class AdjustmentDialogForm : Form
	{
		/// <summary>
		/// 補正値のポート選択 (デザイナは配置だけ行い、宣言がない)
		/// </summary>
		private ComboBox comboBoxCorrectionPort;

		/// <summary>
		/// Built without the presenter and used here only for its helpers, SetVersionLabel and
		/// ConvertSlewRate.
		/// </summary>
		AdjustmentDialogBase ModelAdjustmentDialog { get; set; }
		SamplerModel ModelSampler { get; set; }
		public CorrectionModel ModelCorrection { get; set; }
		AdjustmentDialogBase.MonitorADCModel ModelMonitorADC { get; set; }
		ScopePresenter Presenter { get; set; }

		/// <summary>
		/// メイン画面で押されているキーとマウスボタン (Ctrl+Shift+D を押したまま右クリックで表示する)
		/// </summary>
		public Keys CurrentInputKeys { private get; set; }
		public MouseButtons CurrentInputMouseButtons { private get; set; }
		/// <summary>
		/// True only while Shift and Ctrl are held, the key code is D, and the right mouse button
		/// is set. All four must hold at once.
		/// </summary>
		public bool CanDisplay
		{
			get
			{
				return (CurrentInputKeys.HasFlag(Keys.Shift)
						&& CurrentInputKeys.HasFlag(Keys.Control)
						&& ((CurrentInputKeys & (Keys.F16 | Keys.F17)) == Keys.D)
						&& CurrentInputMouseButtons.HasFlag(MouseButtons.Right));
			}
		}

		/// <summary>
		/// CRU バイアス (VREF High/Middle/Low, VAC) の補正種別 (0: PAM4, 1: NRZ)
		/// </summary>
		int CRUCorrectionType
		{
			// Read from the model on every use, so handlers always pass the current PAM4 or NRZ
			// type.
			get { return this.ModelCorrection.CRUCorrectionType; }
		}

		public AdjustmentDialogForm(WaveFormResult Parent, ScopePresenter presenter)
		{
			// InitializeComponent must run first because the initialize methods below fill its
			// combo boxes. The models must exist before those methods read their item lists.
			InitializeComponent();
			this.Presenter = presenter;
			this.ModelAdjustmentDialog = new AdjustmentDialogBase();
			this.ModelSampler = new SamplerModel(presenter);
			this.ModelCorrection = new CorrectionModel(presenter);
			// The correction model reports status through this callback. UpdateViewStatus moves
			// itself to the UI thread if the model calls it from another thread.
			this.ModelCorrection.StatusChanged = this.UpdateViewStatus;
			this.ModelMonitorADC = new AdjustmentDialogBase.MonitorADCModel(presenter, 8);
			this.InitializeCorrecionArea();
			this.InitializeMonitorADCArea();
			this.InitializeCRUArea();
			// Setting the minimum and maximum size to the designed size stops the user from
			// resizing the dialog.
			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;
		}

		#region リモート・画面共通の設定
		/// <summary>
		/// Acts only on a real change, so a repeated call with the same value neither redraws nor
		/// calls ParamChanged. ParamChanged runs last, after the model and the button text hold the
		/// new mode.
		/// </summary>
		public void UpdateADCDebugMode(bool enable)
		{
			if (this.ModelSampler.ADCDebugMode != enable)
			{
				this.ModelSampler.ADCDebugMode = enable;
				this.UpdateButtonADCDebugMode();
				this.ModelSampler.ParamChanged();
			}
		}

		public void UpdateBiasDebugMode(bool enable)
		{
			if (this.ModelSampler.BiasDebugMode != enable)
			{
				this.ModelSampler.BiasDebugMode = enable;
				this.UpdateButtonBiasDebugMode();
				// The SRDI controls are also enabled by BiasDebugMode, so they are redrawn
				// together with the bias controls.
				this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
			}
		}

		public void UpdateADCPortSelectMode(bool enable)
		{
			if (this.ModelSampler.ADCPortSelectMode != enable)
			{
				this.ModelSampler.ADCPortSelectMode = enable;
				// The channel port buttons are enabled only in port-select mode, so both are
				// redrawn when the mode changes.
				this.UpdateButtonADCPortSelectMode();
				this.UpdateButtonADCPortChA();
				this.UpdateButtonADCPortChB();
			}
		}

		public void UpdateADCPortChA(Scope.Port port)
		{
			if (this.ModelSampler.ADCPortChA != port)
			{
				this.ModelSampler.ADCPortChA = port;
				this.UpdateButtonADCPortChA();
			}
		}

		public void UpdateADCPortChB(Scope.Port port)
		{
			if (this.ModelSampler.ADCPortChB != port)
			{
				this.ModelSampler.ADCPortChB = port;
				this.UpdateButtonADCPortChB();
			}
		}

		/// <summary>
		/// Unlike the mode setters, there is no change check: the value is always written. The
		/// controls are then drawn from the model property read back, not from the argument.
		/// </summary>
		public void UpdateVG1P(int bias)
		{
			this.ModelSampler.VG1P = bias;
			this.UpdateBiasControl(this.trackBarVG1P, this.textBoxVG1P, this.ModelSampler.VG1P);
		}

		public void UpdateVG1M(int bias)
		{
			this.ModelSampler.VG1M = bias;
			this.UpdateBiasControl(this.trackBarVG1M, this.textBoxVG1M, this.ModelSampler.VG1M);
		}

		public void UpdateVG2P(int bias)
		{
			this.ModelSampler.VG2P = bias;
			this.UpdateBiasControl(this.trackBarVG2P, this.textBoxVG2P, this.ModelSampler.VG2P);
		}

		public void UpdateVG2M(int bias)
		{
			this.ModelSampler.VG2M = bias;
			this.UpdateBiasControl(this.trackBarVG2M, this.textBoxVG2M, this.ModelSampler.VG2M);
		}

		public void UpdateSRDI(int srdi)
		{
			this.ModelSampler.SRDI = srdi;
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
		}

		/// <summary>
		/// CRU バイアスを設定する
		/// </summary>
		/// <param name="index">0: VREF(High), 1: VREF(Middle), 2: VREF(Low), 3: VAC</param>
		/// <param name="value">設定値 (0～4095)</param>
		/// <param name="corrType">0: PAM4, 1: NRZ</param>
		public void UpdateVREF_VAC(int index, int value, int corrType)
		{
			// Index 3 writes VAC into the High slot of the RangeType. Indexes 0 to 2 are passed
			// through as the VREF range; for example, index 1 becomes SetRAMValueVREF(1, …).
			if (index == CRUBiasIndexVAC)
			{
				this.ModelCorrection.SetRAMValueVAC((byte)AdjustmentDialogBase.RangeType.High, value, corrType);
			}
			else
			{
				this.ModelCorrection.SetRAMValueVREF((byte)index, value, corrType);
			}
			// All four CRU controls are redrawn after any single write, so each one shows the
			// model's current values.
			this.UpdateCRUControls();
		}

		/// <summary>
		/// CRU バイアスを読む
		/// </summary>
		/// <param name="index">0: VREF(High), 1: VREF(Middle), 2: VREF(Low), 3: VAC</param>
		/// <param name="corrType">0: PAM4, 1: NRZ</param>
		public int GetVREF_VAC(int index, int corrType)
		{
			// Uses the same index mapping as UpdateVREF_VAC, so a value written through one index
			// is read back through the same index.
			if (index == CRUBiasIndexVAC)
			{
				return this.ModelCorrection.GetRAMValueVAC((int)AdjustmentDialogBase.RangeType.High, corrType);
			}
			return this.ModelCorrection.GetRAMValueVREF(index, corrType);
		}

		/// <summary>
		/// CRU の補正値を FlashROM に書く
		/// </summary>
		public void CurCorrWrite()
		{
			// The timestamp is renewed before WriteROM so the ROM receives the new one. The status
			// and version labels are then refreshed from the result.
			this.ModelCorrection.UpdateTimestamp();
			var status = this.ModelCorrection.WriteROM(Scope.BoardType.CRU, Scope.Channel.A, this.ModelCorrection.Timestamp);
			this.UpdateViewStatus(status);
			this.UpdateCorrectionVersionStatus();
		}

		/// <summary>
		/// CRU の補正値の版数と書込日時 ("版数.追加版数,yyyy/MM/dd HH:mm:ss")
		/// </summary>
		public string CurCorrInfoRead()
		{
			int baseVersion;
			DateTime timestamp;
			int appendVersion;
			var status = this.ModelCorrection.ReadCorrInfo(Scope.BoardType.CRU, Scope.Channel.A, out baseVersion, out timestamp, out appendVersion);
			// Only a Failure status gives "Error"; every other status returns the formatted
			// values.
			if (status.Status == AdjustmentDialogBase.StatusType.Failure)
			{
				return "Error";
			}
			// For example, base version 2 with append version 5 gives "2.5," followed by the date.
			// The "/" in the date pattern is the culture's date separator, not a fixed slash.
			return string.Format("{0}.{1},{2:yyyy/MM/dd HH:mm:ss}", baseVersion, appendVersion, timestamp);
		}
		#endregion

		#region イベント
		void AdjustmentDialogForm_Load(object sender, EventArgs e)
		{
			// Load runs once, before the first display, so the version labels are read once at
			// that point.
			this.UpdateCorrectionVersionStatus();
		}

		void AdjustmentDialogForm_Shown(object sender, EventArgs e)
		{
			// Shown is raised only on the first display. Later Show calls after a hide do not pass
			// through here.
			this.UpdateDisplay();
		}

		void AdjustmentDialogForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user close is cancelled; other close reasons still close the form. Clearing
			// the input makes CanDisplay false until the key combination and right button arrive
			// again.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
			}
			this.CurrentInputKeys = Keys.None;
			this.CurrentInputMouseButtons = MouseButtons.None;
			this.Hide();
		}

		void buttonUpdateHardware_Click(object sender, EventArgs e)
		{
			// New hardware parameters are pushed first, then every control is redrawn from the
			// models.
			this.ModelSampler.UpdateHardwareParameters();
			this.UpdateDisplay();
		}

		void buttonReadSamplerCorrections_Click(object sender, EventArgs e)
		{
			this.ModelCorrection.ReadSamplerCorrections();
		}

		void buttonReadOpticalCorrections_Click(object sender, EventArgs e)
		{
			this.ModelCorrection.ReadOpticalCorrections();
		}

		void buttonOutputFilterCorrections_Click(object sender, EventArgs e)
		{
			var dialog = new SaveFileDialog()
			{
				FileName = "FilterCorrection.xml",
				Filter = "XML Documents(*.xml)|*.xml|All(*.*)|*.*",
				Title = "Save Filter Corrections",
			};
			// Cancelling the save dialog writes nothing.
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			this.ModelCorrection.FileSaveFilterXml(dialog.FileName);
		}

		void buttonADCDebugMode_Click(object sender, EventArgs e)
		{
			// The button goes through the public setter, so clicks and remote calls take the same
			// path.
			this.UpdateADCDebugMode(!this.ModelSampler.ADCDebugMode);
		}

		void buttonBiasDebugMode_Click(object sender, EventArgs e)
		{
			this.UpdateBiasDebugMode(!this.ModelSampler.BiasDebugMode);
		}

		void buttonADCPortSelectMode_Click(object sender, EventArgs e)
		{
			this.UpdateADCPortSelectMode(!this.ModelSampler.ADCPortSelectMode);
		}

		void buttonADCPortChA_Click(object sender, EventArgs e)
		{
			// Switches Port1 to Port2 and Port2 to Port1; any other port value switches to Port1.
			this.UpdateADCPortChA((this.ModelSampler.ADCPortChA == Scope.Port.Port1) ? Scope.Port.Port2 : Scope.Port.Port1);
		}

		void buttonADCPortChB_Click(object sender, EventArgs e)
		{
			this.UpdateADCPortChB((this.ModelSampler.ADCPortChB == Scope.Port.Port1) ? Scope.Port.Port2 : Scope.Port.Port1);
		}

		/// <summary>
		/// A track bar only yields values inside its own range; the text boxes below can pass any
		/// integer.
		/// </summary>
		void trackBarVG1P_Scroll(object sender, EventArgs e)
		{
			this.UpdateVG1P(this.trackBarVG1P.Value);
		}

		void trackBarVG1M_Scroll(object sender, EventArgs e)
		{
			this.UpdateVG1M(this.trackBarVG1M.Value);
		}

		void trackBarVG2P_Scroll(object sender, EventArgs e)
		{
			this.UpdateVG2P(this.trackBarVG2P.Value);
		}

		void trackBarVG2M_Scroll(object sender, EventArgs e)
		{
			this.UpdateVG2M(this.trackBarVG2M.Value);
		}

		void textBoxVG1P_TextChanged(object sender, EventArgs e)
		{
			int value;
			// Text that does not parse, such as an empty box or a lone "-", is ignored, and the
			// model keeps its last value.
			if (int.TryParse(this.textBoxVG1P.Text, out value))
			{
				this.UpdateVG1P(value);
			}
		}

		void textBoxVG1M_TextChanged(object sender, EventArgs e)
		{
			int value;
			if (int.TryParse(this.textBoxVG1M.Text, out value))
			{
				this.UpdateVG1M(value);
			}
		}

		void textBoxVG2P_TextChanged(object sender, EventArgs e)
		{
			int value;
			if (int.TryParse(this.textBoxVG2P.Text, out value))
			{
				this.UpdateVG2P(value);
			}
		}

		void textBoxVG2M_TextChanged(object sender, EventArgs e)
		{
			int value;
			if (int.TryParse(this.textBoxVG2M.Text, out value))
			{
				this.UpdateVG2M(value);
			}
		}

		void trackBarSRDI_Scroll(object sender, EventArgs e)
		{
			this.UpdateSRDI(this.trackBarSRDI.Value);
		}

		void textBoxSRDI_TextChanged(object sender, EventArgs e)
		{
			int value;
			if (int.TryParse(this.textBoxSRDI.Text, out value))
			{
				this.UpdateSRDI(value);
			}
		}

		void trackBarSlewRateChA_Scroll(object sender, EventArgs e)
		{
			// The model receives the bar position. The bar and the text are then redrawn from the
			// model, with the text showing SlewRateChA.
			this.ModelSampler.SlewRateTrackBarChA = this.trackBarSlewRateChA.Value;
			this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
		}

		void trackBarSlewRateChB_Scroll(object sender, EventArgs e)
		{
			this.ModelSampler.SlewRateTrackBarChB = this.trackBarSlewRateChB.Value;
			this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
		}

		void textBoxSlewRateChA_TextChanged(object sender, EventArgs e)
		{
			// Item1 tells whether the text converted and Item2 holds the value. Text that fails to
			// convert leaves the model unchanged.
			var conv = this.ModelAdjustmentDialog.ConvertSlewRate(this.textBoxSlewRateChA.Text);
			if (conv.Item1)
			{
				this.ModelSampler.SlewRateChA = conv.Item2;
				this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
			}
		}

		void textBoxSlewRateChB_TextChanged(object sender, EventArgs e)
		{
			var conv = this.ModelAdjustmentDialog.ConvertSlewRate(this.textBoxSlewRateChB.Text);
			if (conv.Item1)
			{
				this.ModelSampler.SlewRateChB = conv.Item2;
				this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
			}
		}

		void comboBoxBoard_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The type and channel lists are rebuilt after a board change because their items come
			// from the model's current board. The enabled states are refreshed last, from the new
			// selection.
			this.ModelCorrection.Board.Index = this.comboBoxBoard.SelectedIndex;
			this.UpdateComboBoxCorrectionType();
			this.UpdateComboBoxCorrectionChannel();
			this.UpdateCorrectionControlsEnabled();
		}

		void comboBoxCorrectionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Type_Current.Index = this.comboBoxCorrectionType.SelectedIndex;
			// Changing the correction type can change which of the other controls are enabled.
			this.UpdateCorrectionControlsEnabled();
		}

		void comboBoxCorrectionChannel_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Channel_Current.Index = this.comboBoxCorrectionChannel.SelectedIndex;
		}

		void comboBoxCorrectionPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Port.Index = this.comboBoxCorrectionPort.SelectedIndex;
		}

		void comboBoxCorrectionFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Filter.Index = this.comboBoxCorrectionFilter.SelectedIndex;
		}

		void comboBoxCorrectionFiber_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Fiber.Index = this.comboBoxCorrectionFiber.SelectedIndex;
		}

		void comboBoxCorrectionRange_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Range.Index = this.comboBoxCorrectionRange.SelectedIndex;
		}

		void comboBoxCorrectionWavelength_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Wavelength.Index = this.comboBoxCorrectionWavelength.SelectedIndex;
		}

		void comboBoxCorrectionRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelCorrection.Rate.Index = this.comboBoxCorrectionRate.SelectedIndex;
		}

		void buttonGetRAMValue_Click(object sender, EventArgs e)
		{
			// The text box holds the raw RAM value string in both directions: Get fills it and Set
			// reads it.
			this.textBoxRAMValue.Text = this.ModelCorrection.GetRAMValue();
		}

		void buttonSetRAMValue_Click(object sender, EventArgs e)
		{
			this.ModelCorrection.SetRAMValue(this.textBoxRAMValue.Text);
		}

		void buttonClearRAMValue_Click(object sender, EventArgs e)
		{
			this.textBoxRAMValue.Text = string.Empty;
		}

		void buttonTimestamp_Click(object sender, EventArgs e)
		{
			this.ModelCorrection.UpdateTimestamp();
		}

		void buttonReadROM_Click(object sender, EventArgs e)
		{
			// The whole form stays disabled while the ROM read runs on this thread, and is enabled
			// again afterwards.
			this.Enabled = false;
			this.ModelCorrection.ReadROM();
			this.Enabled = true;
		}

		void buttonWriteROM_Click(object sender, EventArgs e)
		{
			this.Enabled = false;
			this.ModelCorrection.WriteROM();
			// The version labels are re-read after writing because they come from the firmware's
			// correction info.
			this.UpdateCorrectionVersionStatus();
			this.Enabled = true;
		}

		void buttonInitialize_Click(object sender, EventArgs e)
		{
			// Button2, No, is the default, so pressing Enter does not erase the FlashROM.
			var result = MessageBox.Show(
				$"Initialize the {this.ModelCorrection.SelectedBoardName} FlashROM.",
				"Initialize the FlashROM",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes)
			{
				this.Enabled = false;
				this.ModelCorrection.InitializeROM();
				this.Enabled = true;
			}
		}

		void buttonFileOpen_Click(object sender, EventArgs e)
		{
			var dialog = new OpenFileDialog();
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The check box tells the model whether the CAL table is opened together with the
			// file.
			this.ModelCorrection.FileOpen(dialog.FileName, this.checkBoxOpenWithCALTable.Checked);
		}

		void buttonFileSave_Click(object sender, EventArgs e)
		{
			var dialog = new SaveFileDialog()
			{
				FileName = "CorrectionData.txt",
				Filter = "Text Documents(*.txt)|*.txt|All(*.*)|*.*",
				Title = "Save Correction Data",
			};
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			this.ModelCorrection.FileSave(dialog.FileName);
		}

		void comboBoxMonitorADCPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModelMonitorADC.Port.Index = this.comboBoxMonitorADCPort.SelectedIndex;
		}

		void buttonMonitorADC_Click(object sender, EventArgs e)
		{
			double voltage = this.ModelMonitorADC.ReadMonitorADC();
			// Three decimals with a V suffix; for example, 1.23456 is shown as "1.235V".
			this.labelMonitorADCValue.Text = $"{voltage:0.000}V";
		}

		void buttonRelock_Click(object sender, EventArgs e)
		{
			this.Presenter.RelockCRU_opt054();
		}

		void buttonCRUBiasMode_Click(object sender, EventArgs e)
		{
			// UpdateCRUControls then enables or disables every CRU control to match the new mode.
			this.ModelCorrection.CRUBiasMode = !this.ModelCorrection.CRUBiasMode;
			this.UpdateCRUControls();
		}

		void comboBoxCRUBiasStep_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The step chosen here is what StepCRUBias adds or subtracts.
			this.ModelCorrection.Step.Index = this.comboBoxCRUBiasStep.SelectedIndex;
		}

		void buttonCRUBiasGet_Click(object sender, EventArgs e)
		{
			// "Get" re-reads all four CRU values from the model without writing anything.
			this.UpdateCRUControls();
		}

		void trackBarVREFHigh_Scroll(object sender, EventArgs e)
		{
			// The RangeType values High, Middle and Low serve directly as CRU indexes 0 to 2.
			this.UpdateVREF_VAC((int)AdjustmentDialogBase.RangeType.High, this.trackBarVREFHigh.Value, this.CRUCorrectionType);
		}

		void trackBarVREFMiddle_Scroll(object sender, EventArgs e)
		{
			this.UpdateVREF_VAC((int)AdjustmentDialogBase.RangeType.Middle, this.trackBarVREFMiddle.Value, this.CRUCorrectionType);
		}

		void trackBarVREFLow_Scroll(object sender, EventArgs e)
		{
			this.UpdateVREF_VAC((int)AdjustmentDialogBase.RangeType.Low, this.trackBarVREFLow.Value, this.CRUCorrectionType);
		}

		void trackBarVAC_Scroll(object sender, EventArgs e)
		{
			this.UpdateVREF_VAC(CRUBiasIndexVAC, this.trackBarVAC.Value, this.CRUCorrectionType);
		}

		void textBoxVREFHigh_TextChanged(object sender, EventArgs e)
		{
			// Text edits go through UpdateCRUBiasFromText, which applies the mode and change
			// checks.
			this.UpdateCRUBiasFromText((int)AdjustmentDialogBase.RangeType.High, this.textBoxVREFHigh);
		}

		void textBoxVREFMiddle_TextChanged(object sender, EventArgs e)
		{
			this.UpdateCRUBiasFromText((int)AdjustmentDialogBase.RangeType.Middle, this.textBoxVREFMiddle);
		}

		void textBoxVREFLow_TextChanged(object sender, EventArgs e)
		{
			this.UpdateCRUBiasFromText((int)AdjustmentDialogBase.RangeType.Low, this.textBoxVREFLow);
		}

		void textBoxVAC_TextChanged(object sender, EventArgs e)
		{
			this.UpdateCRUBiasFromText(CRUBiasIndexVAC, this.textBoxVAC);
		}

		void buttonVREFHighUp_Click(object sender, EventArgs e)
		{
			// Up passes +1 and Down passes -1, each multiplied by the selected step.
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.High, 1);
		}

		void buttonVREFHighDown_Click(object sender, EventArgs e)
		{
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.High, -1);
		}

		void buttonVREFMiddleUp_Click(object sender, EventArgs e)
		{
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.Middle, 1);
		}

		void buttonVREFMiddleDown_Click(object sender, EventArgs e)
		{
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.Middle, -1);
		}

		void buttonVREFLowUp_Click(object sender, EventArgs e)
		{
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.Low, 1);
		}

		void buttonVREFLowDown_Click(object sender, EventArgs e)
		{
			this.StepCRUBias((int)AdjustmentDialogBase.RangeType.Low, -1);
		}

		void buttonVACUp_Click(object sender, EventArgs e)
		{
			this.StepCRUBias(CRUBiasIndexVAC, 1);
		}

		void buttonVACDown_Click(object sender, EventArgs e)
		{
			this.StepCRUBias(CRUBiasIndexVAC, -1);
		}
		#endregion

		#region 表示
		/// <summary>
		/// CRU バイアスの VAC の番号 (0～2 は VREF の RangeType)
		/// </summary>
		private const int CRUBiasIndexVAC = 3;

		private void UpdateCRUBiasFromText(int index, TextBox textBox)
		{
			int value;
			// Writes only in CRU bias mode, for text that parses, and when the value differs from
			// the model. The redraw in UpdateCRUControls sets these text boxes itself, and the
			// comparison then skips a second write of the same value.
			if (this.ModelCorrection.CRUBiasMode && int.TryParse(textBox.Text, out value) && value != this.GetVREF_VAC(index, this.CRUCorrectionType))
			{
				this.UpdateVREF_VAC(index, value, this.CRUCorrectionType);
			}
		}

		private void StepCRUBias(int index, int direction)
		{
			// The step comes from the text of the selected item, and int.Parse throws if that text
			// is not an integer. For example, a step of "10" with direction -1 turns 100 into 90.
			int step = int.Parse(this.ModelCorrection.Step.SelectedItem.Text);
			// The stepped value is not limited here. SetTrackBarAndText keeps the bar in range,
			// but the text shows the raw value.
			this.UpdateVREF_VAC(index, this.GetVREF_VAC(index, this.CRUCorrectionType) + direction * step, this.CRUCorrectionType);
		}

		public void UpdateDisplay()
		{
			// Remote callers may call this from another thread; the work is re-posted to the UI
			// thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(this.UpdateDisplay));
				return;
			}
			// Refreshes every area from the models in turn and ends with the status label.
			this.UpdateButtonADCDebugMode();
			this.UpdateButtonBiasDebugMode();
			this.UpdateButtonADCPortSelectMode();
			this.UpdateButtonADCPortChA();
			this.UpdateButtonADCPortChB();
			this.UpdateSRDIControl(this.trackBarSRDI, this.textBoxSRDI, this.ModelSampler.SRDI);
			this.UpdateSlewRateControl(Scope.Channel.A, this.trackBarSlewRateChA, this.textBoxSlewRateChA);
			this.UpdateSlewRateControl(Scope.Channel.B, this.trackBarSlewRateChB, this.textBoxSlewRateChB);
			this.UpdateComboBoxCorrectionType();
			this.UpdateComboBoxCorrectionChannel();
			this.UpdateCorrectionControlsEnabled();
			this.UpdateCRUControls();
			this.UpdateViewStatus(this.ModelCorrection.Status);
		}

		private void InitializeCorrecionArea()
		{
			foreach (var item in this.ModelCorrection.Board.Items)
			{
				this.comboBoxBoard.Items.Add(item);
			}
			this.comboBoxCorrectionPort.Items.AddRange(this.ModelCorrection.Port.Items);
			this.comboBoxCorrectionFilter.Items.AddRange(this.ModelCorrection.Filter.Items);
			this.comboBoxCorrectionRange.Items.AddRange(this.ModelCorrection.Range.Items);
			this.comboBoxCorrectionFiber.Items.AddRange(this.ModelCorrection.Fiber.Items);
			this.comboBoxCorrectionWavelength.Items.AddRange(this.ModelCorrection.Wavelength.Items);
			this.comboBoxCorrectionRate.Items.AddRange(this.ModelCorrection.Rate.Items);

			// Indexes are set only after the items are added. The board is set before the type and
			// channel lists are built, because those lists follow the selected board.
			this.comboBoxBoard.SelectedIndex = this.ModelCorrection.Board.Index;
			this.comboBoxCorrectionPort.SelectedIndex = this.ModelCorrection.Port.Index;
			this.comboBoxCorrectionFilter.SelectedIndex = this.ModelCorrection.Filter.Index;
			this.comboBoxCorrectionRange.SelectedIndex = this.ModelCorrection.Range.Index;
			this.comboBoxCorrectionFiber.SelectedIndex = this.ModelCorrection.Fiber.Index;
			this.comboBoxCorrectionWavelength.SelectedIndex = this.ModelCorrection.Wavelength.Index;
			this.comboBoxCorrectionRate.SelectedIndex = this.ModelCorrection.Rate.Index;

			this.UpdateComboBoxCorrectionType();
			this.UpdateComboBoxCorrectionChannel();

			this.buttonGetRAMValue.Text = "Get";
			this.buttonSetRAMValue.Text = "Set";
			this.buttonClearRAMValue.Text = "Clear";
			this.buttonTimestamp.Text = "Update";
			this.buttonReadROM.Text = "Read";
			this.buttonWriteROM.Text = "Write";
			this.buttonInitialize.Text = "Initalize";
			this.buttonFileOpen.Text = "Open";
			this.buttonFileSave.Text = "Save";
		}

		private void InitializeMonitorADCArea()
		{
			foreach (var port in this.ModelMonitorADC.Port.Items)
			{
				// Only each port's Text is shown; the model keeps the selected index.
				this.comboBoxMonitorADCPort.Items.Add(port.Text);
			}
			this.comboBoxMonitorADCPort.SelectedIndex = this.ModelMonitorADC.Port.Index;
			this.labelMonitorADCValue.Text = "0.000V";
			this.buttonMonitorADC.Text = "Read";
		}

		private void InitializeCRUArea()
		{
			this.comboBoxCRUBiasStep.Items.AddRange(this.ModelCorrection.Step.Items);
			this.comboBoxCRUBiasStep.SelectedIndex = this.ModelCorrection.Step.Index;
		}

		private void UpdateComboBoxCorrectionType()
		{
			this.comboBoxCorrectionType.Items.Clear();
			// An empty list leaves the combo box empty without setting SelectedIndex, because a
			// non-negative index on an empty ComboBox throws.
			if (this.ModelCorrection.Type_Current.Items.Length != 0)
			{
				this.comboBoxCorrectionType.Items.AddRange(this.ModelCorrection.Type_Current.Items);
				this.comboBoxCorrectionType.SelectedIndex = this.ModelCorrection.Type_Current.Index;
			}
		}

		private void UpdateComboBoxCorrectionChannel()
		{
			this.comboBoxCorrectionChannel.Items.Clear();
			if (this.ModelCorrection.Channel_Current.Items.Length != 0)
			{
				this.comboBoxCorrectionChannel.Items.AddRange(this.ModelCorrection.Channel_Current.Items);
				this.comboBoxCorrectionChannel.SelectedIndex = this.ModelCorrection.Channel_Current.Index;
			}
		}

		private void UpdateCorrectionControlsEnabled()
		{
			this.comboBoxCorrectionType.Enabled = this.ModelCorrection.Type_Current.Enabled;
			this.comboBoxCorrectionChannel.Enabled = this.ModelCorrection.Channel_Current.Enabled;
			this.comboBoxCorrectionPort.Enabled = this.ModelCorrection.Port.Enabled;
			this.comboBoxCorrectionFilter.Enabled = this.ModelCorrection.Filter.Enabled;
			this.comboBoxCorrectionRange.Enabled = this.ModelCorrection.Range.Enabled;
			this.comboBoxCorrectionFiber.Enabled = this.ModelCorrection.Fiber.Enabled;
			this.comboBoxCorrectionWavelength.Enabled = this.ModelCorrection.Wavelength.Enabled;
			this.comboBoxCorrectionRate.Enabled = this.ModelCorrection.Rate.Enabled;
			// The RAM text box and its Get and Set buttons all follow CanReadWriteRAM together.
			this.textBoxRAMValue.Enabled = this.ModelCorrection.CanReadWriteRAM;
			this.buttonGetRAMValue.Enabled = this.ModelCorrection.CanReadWriteRAM;
			this.buttonSetRAMValue.Enabled = this.ModelCorrection.CanReadWriteRAM;
		}

		private void UpdateViewStatus(AdjustmentDialogBase.CorrectionStatus status)
		{
			if (this.InvokeRequired)
			{
				// The status is passed through Invoke so the UI-thread call receives the same
				// value.
				this.Invoke(new Action<AdjustmentDialogBase.CorrectionStatus>(this.UpdateViewStatus), status);
				return;
			}
			this.labelCorrectionStatus.Text = status.FormattedMessage;
			// The timestamp label is redrawn with every status change, including one after
			// UpdateTimestamp.
			this.labelTimestampValue.Text = this.ModelCorrection.Timestamp.ToString();
		}

		private void UpdateCorrectionVersionStatus()
		{
			var firmware = this.Presenter.Model.Data.Firmware;
			// Each label shows the Fixed correction info of one board and unit index; the Sampler
			// and OE boards are read for units 0 and 1.
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA21, "A21", firmware.ReadCorrectionInfo((int)Scope.BoardType.Scope, 0, Scope.CorrectionType.Fixed));
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA22A, "A22-#1", firmware.ReadCorrectionInfo((int)Scope.BoardType.Sampler, 0, Scope.CorrectionType.Fixed));
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA22B, "A22-#2", firmware.ReadCorrectionInfo((int)Scope.BoardType.Sampler, 1, Scope.CorrectionType.Fixed));
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA23A, "A23-#1", firmware.ReadCorrectionInfo((int)Scope.BoardType.OE, 0, Scope.CorrectionType.Fixed));
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA23B, "A23-#2", firmware.ReadCorrectionInfo((int)Scope.BoardType.OE, 1, Scope.CorrectionType.Fixed));
			this.ModelAdjustmentDialog.SetVersionLabel(this.labelVersionA25, "A25", firmware.ReadCorrectionInfo((int)Scope.BoardType.CRU, 0, Scope.CorrectionType.Fixed));

			// The warning appears unless the timestamps of both channels match. Because && stops
			// early, channel B is not checked once channel A fails.
			bool ok = this.ModelCorrection.CheckMatchTimestamp(Scope.Channel.A) && this.ModelCorrection.CheckMatchTimestamp(Scope.Channel.B);
			this.labelTimestampMismatch.Visible = !ok;
		}

		private void UpdateButtonADCDebugMode()
		{
			this.buttonADCDebugMode.Text = AdjustmentDialogBase.GetEnabledText(this.ModelSampler.ADCDebugMode);
		}

		private void UpdateButtonBiasDebugMode()
		{
			this.buttonBiasDebugMode.Text = AdjustmentDialogBase.GetEnabledText(this.ModelSampler.BiasDebugMode);
			this.UpdateBiasControl(this.trackBarVG1P, this.textBoxVG1P, this.ModelSampler.VG1P);
			this.UpdateBiasControl(this.trackBarVG1M, this.textBoxVG1M, this.ModelSampler.VG1M);
			this.UpdateBiasControl(this.trackBarVG2P, this.textBoxVG2P, this.ModelSampler.VG2P);
			this.UpdateBiasControl(this.trackBarVG2M, this.textBoxVG2M, this.ModelSampler.VG2M);
		}

		private void UpdateButtonADCPortSelectMode()
		{
			this.buttonADCPortSelectMode.Text = AdjustmentDialogBase.GetEnabledText(this.ModelSampler.ADCPortSelectMode);
		}

		private void UpdateButtonADCPortChA()
		{
			this.buttonADCPortChA.Text = AdjustmentDialogBase.GetPortText(this.ModelSampler.ADCPortChA);
			// The port buttons can be clicked only in port-select mode.
			this.buttonADCPortChA.Enabled = this.ModelSampler.ADCPortSelectMode;
		}

		private void UpdateButtonADCPortChB()
		{
			this.buttonADCPortChB.Text = AdjustmentDialogBase.GetPortText(this.ModelSampler.ADCPortChB);
			this.buttonADCPortChB.Enabled = this.ModelSampler.ADCPortSelectMode;
		}

		private void UpdateBiasControl(TrackBar trackBar, TextBox textBox, int value)
		{
			// The bias and SRDI controls are both enabled by BiasDebugMode.
			SetTrackBarAndText(trackBar, textBox, value, this.ModelSampler.BiasDebugMode);
		}

		private void UpdateSRDIControl(TrackBar trackBar, TextBox textBox, int value)
		{
			SetTrackBarAndText(trackBar, textBox, value, this.ModelSampler.BiasDebugMode);
		}

		private void UpdateSlewRateControl(Scope.Channel channel, TrackBar trackBar, TextBox textBox)
		{
			if (channel == Scope.Channel.A)
			{
				// Unlike SetTrackBarAndText, this does not clamp: TrackBar.Value throws if the
				// model value lies outside the bar's range.
				trackBar.Value = this.ModelSampler.SlewRateTrackBarChA;
				textBox.Text = this.ModelSampler.SlewRateChA.ToString();
			}
			else
			{
				trackBar.Value = this.ModelSampler.SlewRateTrackBarChB;
				textBox.Text = this.ModelSampler.SlewRateChB.ToString();
			}
		}

		private void UpdateCRUControls()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(this.UpdateCRUControls));
				return;
			}
			// The single mode flag enables the four bars, their text boxes, the eight step buttons
			// and the step list.
			bool enabled = this.ModelCorrection.CRUBiasMode;
			this.buttonCRUBiasMode.Text = AdjustmentDialogBase.GetEnabledText(enabled);
			SetTrackBarAndText(this.trackBarVREFHigh, this.textBoxVREFHigh, this.GetVREF_VAC((int)AdjustmentDialogBase.RangeType.High, this.CRUCorrectionType), enabled);
			SetTrackBarAndText(this.trackBarVREFMiddle, this.textBoxVREFMiddle, this.GetVREF_VAC((int)AdjustmentDialogBase.RangeType.Middle, this.CRUCorrectionType), enabled);
			SetTrackBarAndText(this.trackBarVREFLow, this.textBoxVREFLow, this.GetVREF_VAC((int)AdjustmentDialogBase.RangeType.Low, this.CRUCorrectionType), enabled);
			SetTrackBarAndText(this.trackBarVAC, this.textBoxVAC, this.GetVREF_VAC(CRUBiasIndexVAC, this.CRUCorrectionType), enabled);
			foreach (var button in new[] { this.buttonVREFHighUp, this.buttonVREFHighDown, this.buttonVREFMiddleUp, this.buttonVREFMiddleDown,
				this.buttonVREFLowUp, this.buttonVREFLowDown, this.buttonVACUp, this.buttonVACDown })
			{
				button.Enabled = enabled;
			}
			this.comboBoxCRUBiasStep.Enabled = enabled;
		}

		/// <summary>
		/// トラックバーとテキストに値を出す (トラックバーの範囲に収める)
		/// </summary>
		private static void SetTrackBarAndText(TrackBar trackBar, TextBox textBox, int value, bool enabled)
		{
			// Only the bar is clamped. For example, with Maximum 4095 a value of 5000 puts the bar
			// at 4095 while the text shows "5000".
			trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, value));
			trackBar.Enabled = enabled;
			textBox.Text = value.ToString();
			textBox.Enabled = enabled;
		}
		#endregion
	}
}
