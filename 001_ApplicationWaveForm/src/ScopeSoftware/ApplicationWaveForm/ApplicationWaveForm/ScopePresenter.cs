/*
 * Builds the scope presenter and connects the hardware model to the main window and every dialog,
 * then turns UI edits into model updates and view refreshes. The constructor runs in a fixed
 * order: it creates the model, trims the log files, hooks the crash handler and builds the views.
 * It then chooses the main form and adjustment dialog by CRU-only mode and board, copies the
 * window info to unmanaged memory and reparents the windows. Finally it prepares per-channel
 * background task lists, starts the request receiver and calls Initialize. The public update
 * methods validate or delegate to the model and refresh the affected views only when the model
 * reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Net;

namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        #region Constructor

        /// <summary>
        /// The model is created first because later steps read Model.Data (firmware board name,
        /// color definitions, sampling rate, CRU-only flag). The main view is created before every
        /// dialog because each dialog takes it as its owner view.
        /// </summary>
        public ScopePresenter(IntPtr hParent, IntPtr hChannel, IPEndPoint scopeBoard, IPEndPoint cruBoard)
        {
            this.Model = new ScopeModel(hChannel, scopeBoard, cruBoard);
            // The log file is deleted only when it exists and is larger than 1,000,000 bytes; a
            // smaller file is kept and keeps growing. The Exists check matters because
            // FileInfo.Length throws for a missing file.
            if (File.Exists(ScopeData.DoEventsLogFilePath))
            {
                FileInfo info = new FileInfo(ScopeData.DoEventsLogFilePath);
                if (info.Length > 1000000)
                {
                    File.Delete(ScopeData.DoEventsLogFilePath);
                }
            }


            DebugLog.CheckAndClearDebugFileSize();
            // Any exception that no handler catches in the app domain is written to the exception
            // log with a fixed tag, and then the application is asked to exit.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, "【Unhandled】", (Exception)args.ExceptionObject);
                Application.Exit();
            };

            // Initialize UI view
            this.ScopeMainView = new WaveFormResult(hParent, this);
            this.SetupDialog = new SetupDialogForm(this.ScopeMainView, this);
            this.MeasureDialog = new MeasureDialogForm(this.ScopeMainView, this);
            this.AmplitudeDialog = new AmplitudeDialogForm(this.ScopeMainView, this);
            this.TimeDialog = new TimeDialogForm(this.ScopeMainView, this);
            this.ResultDialog = new ResultDialogForm(this.ScopeMainView, this);
            this.MeasureSetupAmplitudeTimeDialog = new MeasureSetupAmplitudeTimeDialogForm(this.ScopeMainView, this);
            this.MeasureSetupPAM4Dialog = new MeasureSetupPAM4DialogForm(this.ScopeMainView, this);
            this.MeasureSetupJitterDialog = new MeasureSetupJitterDialogForm(this.ScopeMainView, this);
            this.ColorSettingDialog = new ColorSettingDialogForm(this.ScopeMainView, this);
            this.MarkerDialog = new MarkerForm(this.ScopeMainView, this);
            this.HistogramDialog = new HistogramForm(this.ScopeMainView, this);
            this.ScaleOffsetDialog = new ScaleOffsetForm(this.ScopeMainView, this);
            this.GraphDialog = new GraphMenuForm(this.ScopeMainView, this);
            // Unlike the other dialogs, the twiddle popup is built from the model's wave color
            // definitions rather than the main view, so its background is copied from the main
            // view by hand.
            this.TwiddlePopupDialog = new TwiddlePopup(this.Model.Data.BERTWaveColorDefine, this);
            this.TwiddlePopupDialog.BackColor = this.ScopeMainView.BackColor;
			// Exactly one of the two adjustment dialogs is created: the 60G form for the A51 main
			// board, the standard form otherwise. The correction dump at the end of the
			// constructor depends on exactly one being non-null.
			if (this.Model.Data.Firmware.GetMainBoardName() == ScopeBoardInterface.FirmwareMainBoardName.A51)
			{
				this.AdjustmentDialog = null;
				this.AdjustmentDialog60G = new AdjustmentDialog60GForm(this.ScopeMainView, this);
			}
			else
			{
				this.AdjustmentDialog = new AdjustmentDialogForm(this.ScopeMainView, this);
				this.AdjustmentDialog60G = null;
			}
            // These dialogs start out null; UpdateParameter checks KeyBoardDialog for null before
            // refreshing it.
            this.FileNameDialog = null;
            this.KeyBoardDialog = null;
            this.ColorMapDialog = null;
            // The layout presenter needs the presenter, the model and the main view, so it can
            // only be built after all three exist.
            this.LayoutPresenter = new ScopeLayoutPresenter(this, this.Model, this.ScopeMainView);
            this.ExternalCRUForm = null;


            // A sampling rate change from the model now clears the main view's display through
            // this callback.
            this.Model.Data.SamplingRate.ActionParamChangedSampling = ScopeMainView.ParamChanged_ClearDisplay;
		


			// In CRU-only mode the external CRU form becomes the current main form and is reported
			// as a one-third-size window. The scope main view is only reparented under the host.
			// Otherwise the scope main view is the main form at two-thirds size, and the CRU
			// control inside the time dialog is used, calling back into that dialog's UpdateView.
			if (this.Model.Data.CRUOnlyMode)
            {
                this.ExternalCRUForm = new ExternalCRUMainForm(this, hParent);
                this.Model.Data.MainViewInfo = new AppMngWrapper.AEWINDOWINFO
                {
                    hWindow = this.ExternalCRUForm.Handle,
                    szTitle = this.ExternalCRUForm.Text,
                    lWindowSize = AppMngWrapper.WindowSize.WINDOW_SIZE_ONE_THIRDS,
                    crTitleColor = 0x00000000
                };
                Win32APIWrapper.SetParent(this.ScopeMainView.Handle, hParent);
                Toolkit.SetParentOwner(this.ExternalCRUForm.Handle, hParent);
                this.CurrentMainForm = this.ExternalCRUForm;
                this.CRUControl = this.ExternalCRUForm.ExternalCRUControl;
            }
            else
            {
                this.Model.Data.MainViewInfo = new AppMngWrapper.AEWINDOWINFO
                {
                    hWindow = ScopeMainView.Handle,
                    szTitle = ScopeMainView.Text,
                    lWindowSize = AppMngWrapper.WindowSize.WINDOW_SIZE_TWO_THIRDS,
                    crTitleColor = 0x00000000
                };
                this.CurrentMainForm = this.ScopeMainView;
                Toolkit.SetParentOwner(this.ScopeMainView.Handle, hParent);
                this.CRUControl = this.TimeDialog.ExternalCRUControl;
                this.CRUControl.ParentUpdateViewCallback = TimeDialog.UpdateView;
            }

            // The struct is copied into a fresh unmanaged block sized by Marshal.SizeOf, and the
            // pointer is kept in Model.Data. Because it is a copy, later changes to MainViewInfo
            // do not reach this block unless it is marshalled again.
            int size = Marshal.SizeOf(this.Model.Data.MainViewInfo);
            this.Model.Data.MainViewInfoPointer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(this.Model.Data.MainViewInfo, Model.Data.MainViewInfoPointer, true);
            
            // These dialogs become children of the host window hParent.
            Win32APIWrapper.SetParent(this.SetupDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.MeasureDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.AmplitudeDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.TimeDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.ResultDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.MeasureSetupAmplitudeTimeDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.MeasureSetupPAM4Dialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.MeasureSetupJitterDialog.Handle, hParent);
            Win32APIWrapper.SetParent(this.ColorSettingDialog.Handle, hParent);

            // The marker, histogram, scale/offset, graph and twiddle popups are parented to the
            // main view instead, so they sit inside it rather than directly under the host.
            Win32APIWrapper.SetParent(this.MarkerDialog.Handle, this.ScopeMainView.Handle);
            Win32APIWrapper.SetParent(this.HistogramDialog.Handle, this.ScopeMainView.Handle);
            Win32APIWrapper.SetParent(this.ScaleOffsetDialog.Handle, this.ScopeMainView.Handle);
            Win32APIWrapper.SetParent(this.GraphDialog.Handle, this.ScopeMainView.Handle);
            Win32APIWrapper.SetParent(this.TwiddlePopupDialog.Handle, this.ScopeMainView.Handle);

            // One list per channel, indexed by (int)ch. The array length is ChannelArray.Length,
            // so this indexing assumes the channel values run from 0 to Length-1. The capacity of
            // 5 is only an initial size, not a limit.
            this.BackgroundTaskLock = new object();
            this.BackgroundTaskListArray = new List<ScopePresenter.BackgroundTaskWrapper>[Scope.ChannelArray.Length];
            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                this.BackgroundTaskListArray[(int)ch] = new List<ScopePresenter.BackgroundTaskWrapper>(5);
            }

            // The token source is kept so the receiver can be cancelled later. The receiver is
            // started before Initialize, so it can already run while initialization is still in
            // progress.
            this.RequestReceiverTokenSource = new CancellationTokenSource();
            this.RequestReceiverToken = this.RequestReceiverTokenSource.Token;
            this.RequestReceiverTask = Task.Factory.StartNew(this.DoWorkRequestReceiver, this.RequestReceiverToken);

            // Called only after every dialog, the layout presenter, the task lists and the
            // receiver exist.
            this.Initialize();

            // Uses whichever adjustment dialog was created above for the firmware correction dump,
            // then copies the OE and filter correction XML files.
            if (this.AdjustmentDialog != null)
            {
                ScopePixelDBLogger.Instance.DumpFirmCorrectionFile(this.AdjustmentDialog.ModelCorrection);
            }
            else
            {
                ScopePixelDBLogger.Instance.DumpFirmCorrectionFile(this.AdjustmentDialog60G.ModelCorrection);
            }
            ScopePixelDBLogger.Instance.CopyOECorrectionXMLFile();
            ScopePixelDBLogger.Instance.CopyFilterCorrectionXMLFile(this.Model.Data);
        }

        #endregion Constructor

        #region Property

        public ScopeModel Model { get; private set; }

        public WaveFormResult ScopeMainView { get; set; }
        public ExternalCRUMainForm ExternalCRUForm { get; set; }
        /// <summary>
        /// Either ExternalCRUForm or ScopeMainView, chosen once in the constructor by CRU-only
        /// mode.
        /// </summary>
        public ScopeMainFormBase CurrentMainForm { get; private set; }
        public SetupDialogForm SetupDialog { get; set; }
        public MeasureDialogForm MeasureDialog { get; set; }
        public AmplitudeDialogForm AmplitudeDialog { get; set; }
        public TimeDialogForm TimeDialog { get; set; }
        public ResultDialogForm ResultDialog { get; set; }
        public MarkerForm MarkerDialog { get; set; }
        public HistogramForm HistogramDialog { get; set; }
        public ScaleOffsetForm ScaleOffsetDialog { get; set; }
        public GraphMenuForm GraphDialog { get; set; }
        public AdjustmentDialogForm AdjustmentDialog { get; set; }
		public AdjustmentDialog60GForm AdjustmentDialog60G { get; set; }
        public TwiddlePopup TwiddlePopupDialog { get; set; }
        public InputFileNameDialog FileNameDialog { get; set; }
        public InputStringKeyBoard KeyBoardDialog { get; set; }
        public MeasureSetupAmplitudeTimeDialogForm MeasureSetupAmplitudeTimeDialog { get; set; }
        public MeasureSetupPAM4DialogForm MeasureSetupPAM4Dialog { get; set; }
        public MeasureSetupJitterDialogForm MeasureSetupJitterDialog { get; set; }
        public ColorSettingDialogForm ColorSettingDialog { get; set; }
        public ColorMapDialogForm ColorMapDialog { get; set; }

        public ScopeLayoutPresenter LayoutPresenter { get; private set; }
        /// <summary>
        /// Either the external CRU form's control or the time dialog's control, chosen with
        /// CurrentMainForm.
        /// </summary>
        public ExternalCRUControl CRUControl { get; private set; }

        public CancellationTokenSource RequestReceiverTokenSource { get; private set; }

        public CancellationToken RequestReceiverToken { get; private set; }

        public Task RequestReceiverTask { get; private set; }

        public CancellationTokenSource DrawTokenSource { get; private set; }

        private CancellationToken DrawToken { get; set; }

        public Task DrawTask { get; private set; }

        public object BackgroundTaskLock { get; private set; }

        /// <summary>
        /// One list of background task wrappers per channel, indexed by the channel's integer
        /// value.
        /// </summary>
        public List<BackgroundTaskWrapper>[] BackgroundTaskListArray { get; private set; }

        /// <summary>
        /// A channel counts as busy while at least one wrapper is in its list.
        /// </summary>
        public bool IsBackgroundTaskRunning(Scope.Channel channel)
        {
            return this.BackgroundTaskListArray[(int)channel].Count > 0;
        }
        #endregion Property

        #region Public
        /// <summary>
        /// Receives a raw integer from the UI, validates it against the parameter's range and
        /// routes it by base ID to a specific update method. Invalid values are dropped silently
        /// with no error returned. Base IDs with no case do nothing.
        /// </summary>
        public void UpdateParameter(ScopeParameterID id, long value)
        {
            var parameter = Model.Data.GetParameter(id);
            var baseID = id.GetBaseID();
            // When the time unit is Time, histogram X markers arrive in time and are converted to
            // UI units, then scaled by the parameter's digit coefficient. The cast to long
            // truncates the result before range validation.
            if (baseID == ScopeParameterID.HistogramMarkerX1 || baseID == ScopeParameterID.HistogramMarkerX2)
            {
                if (Model.Data.TimeUnit == Scope.TimeUnit.Time)
                {
                    value = (long)(Model.Data.ConvertToUIWithRound(value) * parameter.DigitCoefficient);
                }
            }
            // Validation casts to int, so it sees only the low 32 bits of the long value.
            if (!parameter.IsValidValue((int)value))
            {
                return;
            }
            baseID = id.GetBaseID();
            switch (baseID)
            {
                // The persistency path receives the value as a double. The other path truncates it
                // to an int before setting a time-type sampling limit.
                case ScopeParameterID.SamplingLimitTime:
                    Scope.Channel ch = id.GetChannel();
                    if (this.Model.Data[ch].AccumulationType == Scope.AccumulationType.Persistency)
                    {
                        // Most cases target Model.Data.ChannelTypeGUI, the channel selection in
                        // the GUI. Cases that call id.GetChannel() (taps, gain, responsivity,
                        // power, bandwidth, sampling limit check) use the channel encoded in the
                        // parameter ID instead.
                        UpdateSamplingLimitTimePersistency(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    }
                    else
                    {
                        UpdateSamplingLimitTypeAndValue(Model.Data.ChannelTypeGUI, Scope.SamplingLimitType.Time, (int)parameter.GetValueDouble(value));
                    }
                    break;
                case ScopeParameterID.SamplingLimitSample:
                    UpdateSamplingLimitTypeAndValue(Model.Data.ChannelTypeGUI, Scope.SamplingLimitType.Sample, (int)value);
                    break;
                case ScopeParameterID.SamplingLimitWaveform:
                    UpdateSamplingLimitTypeAndValue(Model.Data.ChannelTypeGUI, Scope.SamplingLimitType.Waveform, (int)value);
                    break;
                case ScopeParameterID.SamplingLimitPattern:
                    UpdateSamplingLimitTypeAndValue(Model.Data.ChannelTypeGUI, Scope.SamplingLimitType.Pattern, (int)value);
                    break;
                case ScopeParameterID.SamplesPerUI:
                    UpdateSamplesPerUI((int)value);
                    break;
                case ScopeParameterID.RiseFallTimeCorrectionFactor:
                    UpdateRiseFallTimeCorrectionFactor(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EyeBoundaryOffsetFromCrossing:
                    UpdateEyeBoundaryOffsetFromCrossing(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EyeBoundaryWidth:
                    UpdateEyeBoundaryWidth(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.TargetSERMantissa:
                    UpdateTargetSERMantissa(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.NumberOfPrecursors:
                    UpdateNumberOfPrecursors(Model.Data.ChannelTypeGUI, (int)value);
                    break;
                case ScopeParameterID.UNUSE_LinearityOffsetCorrection:
                    UpdateLinearityCorrection(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTapCount:
                    UpdateEqualizerTapCount(Model.Data.ChannelTypeGUI, (int)value);
                    break;
                // Each tap ID maps to the TapIndex with the same number; the scaled double value
                // is passed through.
                case ScopeParameterID.EqualizerTap1:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap1, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap2:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap2, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap3:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap3, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap4:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap4, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap5:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap5, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap6:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap6, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap7:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap7, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap8:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap8, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap9:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap9, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap10:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap10, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap11:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap11, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap12:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap12, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap13:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap13, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap14:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap14, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap15:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap15, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap16:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap16, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap17:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap17, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap18:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap18, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap19:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap19, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap20:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap20, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.EqualizerTap21:
                    UpdateEqualizerTap(id.GetChannel(), Scope.TapIndex.Tap21, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.FiberEmulationFilterRate:
                    UpdateFiberEmulationFilterRate(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.FixedRJValue:
                    UpdateFixedRJValue(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.DJScaleValue:
                    UpdateDJScaleValue(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.RJScaleValue:
                    UpdateRJScaleValue(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.RJrmsValue:
                    UpdateRJrmsValue(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.JitterManualCrossing:
                    UpdateJitterManualCrossing(Model.Data.ChannelTypeGUI, (int)value);
                    break;
                case ScopeParameterID.HistogramMarkerX1:
                    UpdateHistogramX1UI(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.HistogramMarkerX2:
                    UpdateHistogramX2UI(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.HistogramMarkerY1:
                    // The value is divided by 1000 and passed through decimal, which keeps at most
                    // 15 significant digits. This rounds away binary noise: a quotient such as
                    // 0.30000000000000004 reaches UpdateHistogramY1 as 0.3.
                    UpdateHistogramY1((double)(decimal)(parameter.GetValueDouble(value) / 1000d));
                    break;
                case ScopeParameterID.HistogramMarkerY2:
                    UpdateHistogramY2((double)(decimal)(parameter.GetValueDouble(value) / 1000d));
                    break;
                case ScopeParameterID.ConversionGain:
                    // The raw value is truncated to ushort, and the AllSelect flag lets the update
                    // reach more than the ID's own channel.
                    UpdateConversionGain(id.GetChannel(), (ushort)value, Model.Data.AllSelect);
                    break;
                case ScopeParameterID.Responsivity:
                    UpdateResponsivity(id.GetChannel(), (ushort)value, Model.Data.AllSelect);
                    break;
                case ScopeParameterID.InputPower:
                    UpdateOpticalPower(id.GetChannel(), parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.Bandwidth:
                    UpdateBandwidth(id.GetChannel(), parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.ExtinctionRatioCorrection:
                    UpdateExtinctionRatioCorrection(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.PatternLength:
                    UpdatePatternLength((int)value);
                    break;
                case ScopeParameterID.CRURate:
                    UpdateCRURate((long)value);
                    break;
                case ScopeParameterID.ExternalCRURate:
                    UpdateExternalCRURate((long)value);
                    break;
                case ScopeParameterID.PeakPowerHitRatio:
                    this.UpdatePeakPowerHitRatio(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.NoiseCoefficient:
                    UpdateNoiseCoefficient(Model.Data.ChannelTypeGUI, parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.AdjustmentLimit:
                    UpdateAdjustmentLimit(parameter.GetValueDouble(value));
                    break;
                case ScopeParameterID.HistogramSpacing:
                    UpdateHistogramSpacing(parameter.GetValueDouble(value));
                    break;
                // These label coordinates are stored directly on the parameter with no model
                // update. The on-screen keyboard, if one is open, is then refreshed.
                case ScopeParameterID.TempUserLabelRectX:
                case ScopeParameterID.TempUserLabelRectY:
                    parameter.SetValue((int)value);
                    if (this.KeyBoardDialog != null)
                    {
                        this.KeyBoardDialog.UpdateView(false);
                    }
                    break;
            }
        }
        /// <summary>
        /// With channel math enabled, only ALL is accepted as is: CHA is widened to ALL, and any
        /// other channel type returns SettingConflict without touching the model.
        /// </summary>
        public ExecutionResult UpdateSignalType(Scope.ChannelType type, Scope.SignalType signalType)
        {
            if (Model.Data.ChannelMathEnabled)
            {
                switch (type)
                {
                    case Scope.ChannelType.ALL:
                        break;
                    case Scope.ChannelType.CHA:
                        type = Scope.ChannelType.ALL;
                        break;
                    default:
                        var r = new ExecutionResult();
                        r.Add(ScopeError.SettingConflict);
                        return r;
                }
            }
            // Applies the signal type to every channel matching type. On failure the result is
            // returned without any view update.
            ExecutionResult result = this.Model.UpdateAll<Scope.SignalType>((ch, value) => this.Model[ch].UpdateSignalType(value), signalType, type);
            if (result.ErrorSummary.IsSuccess())
            {
                // The result type is recomputed for the new signal type. Only when it reports
                // NoChange is the layout refreshed here explicitly.
                ScopeError error = this.LayoutPresenter.UpdateCurrentResultType(() => this.Model.SearchResultType(Scope.SwitchResultType.Current));
                this.ScopeMainView.ParamChanged_Redraw(type);
                if (error == ScopeError.NoChange)
                {
                    this.LayoutPresenter.UpdateLayout();
                }
                ScopeMainView.UpdateViewControlRelateChannelColor();
            }
            return result;
        }
        /// <summary>
        /// Returns NoChange when the requested mode is already active. Pattern search is its own
        /// switch: choosing it enables pattern search, and choosing any other mode disables pattern
        /// search first. In that case the result of the disable call is discarded, and the mode is
        /// cast to SamplingMode, which relies on matching enum values.
        /// </summary>
        public ScopeError UpdateSamplingModeUI(Scope.SamplingModeUI mode)
        {
            if (mode == this.Model.Data.SamplingModeUI)
            {
                return ScopeError.NoChange;
            }
            ScopeError errorCodeActual;
            if (mode == Scope.SamplingModeUI.PatternSearch)
            {
                errorCodeActual = this.UpdatePatternSearchEnabled(true);
            }
            else
            {
                this.UpdatePatternSearchEnabled(false);
                errorCodeActual = this.Model.UpdateSamplingMode((Scope.SamplingMode)mode);
            }
            // Success is judged by re-reading the model's UI mode, not by the error code. If the
            // mode took effect, the error becomes None and the graph, quick menu, layout and
            // display are all refreshed. Otherwise the update's own error is returned and no view
            // is touched.
            if (mode == this.Model.Data.SamplingModeUI)
            {
                errorCodeActual = ScopeError.None;
                this.Model.UpdateSamplingModeUICondition();
                this.ScopeMainView.UpdateViewControlRelateChannelColor();
                this.InitialGraph(true);
                this.ScopeMainView.UpdateViewQuickMenuButton();
                if (this.LayoutPresenter.UpdateCurrentResultType(() => this.Model.SearchResultType(Scope.SwitchResultType.Current)) == ScopeError.NoChange)
                {
                    this.LayoutPresenter.UpdateLayout();
                }
                this.ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            }

            return errorCodeActual;
        }

        /// <summary>
        /// On success the display is cleared for all channels and the setup dialog is refreshed; on
        /// failure the views stay as they were.
        /// </summary>
        public ScopeError UpdateNumberOfSamples(int numberOfSamples)
        {
            ScopeError error = this.Model.UpdateNumberOfSamples(numberOfSamples);
            if (error.IsSuccess())
            {
                this.ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                this.SetupDialog.UpdateView();
            }
            return error;

        }
        /// <summary>
        /// After a successful change, the filter of each existing channel is reapplied so it
        /// matches the new samples-per-UI. The Channel value is cast to ChannelType, which relies
        /// on the two enums sharing values.
        /// </summary>
        public ScopeError UpdateSamplesPerUI(int samplesPerUI)
        {
            ScopeError ret = this.Model.UpdateSamplesPerUI(samplesPerUI);
            if (ret.IsSuccess())
            {
                this.ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                this.SetupDialog.UpdateView();
                foreach (Scope.Channel chaneel in Scope.ChannelArray)
                {
                    if (this.Model.Data[chaneel].Exist)
                    {
                        this.UpdateFilter((Scope.ChannelType)chaneel, this.Model.Data[chaneel].Filter);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Switches fast sampling on or off and reprograms the firmware sample-count fraction for
        /// eye modes. Every path ends with a full redraw.
        /// </summary>
        public void UpdateFastSamplingMode(bool fastSamplingEnabled)
        {
            // Turning fast sampling on while it is already on first resets it: the variable flag
            // is cleared and the mode is turned off, so the eye-mode branch below starts from a
            // clean state. BitScale is read before and written back after, so its value survives
            // the switch.
            if (fastSamplingEnabled && this.Model.Data.FastSamplingMode)
            {
                var bitScale = this.Model.Data.BitScale;
                this.Model.Data.Firmware.NumberOfSample_VariableFlag = 0;
                this.Model.Data.FastSamplingMode = false;
                this.Model.Data.BitScale = bitScale;
            }
            if (fastSamplingEnabled && this.Model.Data.SamplingMode.IsEyeMode())
            {
                // Eye mode uses the maximum sample count, and the bit scale is capped at 100.
                this.Model.Data.DisplayNumberOfSamples = this.Model.Data.MaxNumberOfSamples;

                var bitScale = Math.Min((ushort)100, this.Model.Data.BitScale);
                this.Model.Data.FastSamplingMode = true;
                this.Model.Data.Firmware.NumberOfSample_VariableFlag = 1;
                // The numerator is the samples-per-bit ratio, rounded up by adding 0.9999 before
                // truncation, then forced to be odd. For example, 2000 samples at bit scale 100
                // gives 20.9999, then 20, then 21.
                int numerator = (int)(this.Model.Data.DisplayNumberOfSamples / (double)bitScale + 0.9999);
                if (numerator % 2 == 0)
                {
                    numerator += 1;
                }
                // The loop doubles the denominator from 2 until numerator/denominator is at most
                // 1, giving the smallest power of two that is at least the numerator. For 21 the
                // loop tries 2, 4, 8 and 16, then stops at 32, giving a 21/32 fraction.
                int denomiator = 2;
                bool searchEnd = false;
                do
                {
                    if ((double)numerator / denomiator <= 1)
                    {
                        searchEnd = true;
                    }
                    else
                    {
                        denomiator *= 2;
                    }
                }
                while (searchEnd == false);
                // Both values are truncated to ushort for the firmware; the number of bits is then
                // fixed at 1.
                this.Model.Data.Firmware.NumberOfSample_Numerator = (ushort)numerator;
                this.Model.Data.Firmware.NumberOfSample_Denomiator = (ushort)denomiator;
                this.Model.Data.BitScale = bitScale;
                this.Model.Data.Firmware.NumberOfBits = 1;
            }
            else if (!fastSamplingEnabled && this.Model.Data.SamplingMode.IsEyeMode())
            {
                // Turning fast sampling off in eye mode clears the variable flag and the mode,
                // keeping BitScale unchanged as in the reset above.
                var bitScale = this.Model.Data.BitScale;
                this.Model.Data.Firmware.NumberOfSample_VariableFlag = 0;
                this.Model.Data.FastSamplingMode = false;
                this.Model.Data.BitScale = bitScale;
            }
            else
            {
                // Outside eye mode only the flag is stored, and the firmware fraction fields are
                // left untouched.
                this.Model.Data.FastSamplingMode = fastSamplingEnabled;
            }
            this.ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
        }
        #endregion
    }
}
