/*
 * Polls the instrument firmware state into the shared scope data and turns it into event status
 * bits, then latches rising and falling edges of those bits. It also handles events from the host
 * application manager. Parameter-change notifications are unpacked from native memory and drive
 * data-rate and pattern-length tracking, timer ticks start the status-register task, and
 * view-refresh events trigger drawing. Initialize waits for background tasks to drain, then resets
 * the firmware, the model and the views on the UI thread and requests a new measurement. The
 * remaining methods are debug helpers: they dump sampling data to files, or load it into
 * per-channel queues and request that stored sampling be reused so results are recalculated from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static ApplicationWaveForm.ScopeBoardInterface;
using ApplicationWaveForm.Shared;
using System.Drawing;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    partial class ScopePresenter
    {
        #region 画面状態更新

        /// <summary>
        /// 状態レジスタ更新
        /// </summary>
        public void UpdateStatusRegister()
        {
            // Firmware flags are copied into the model first, so every later check in this method
            // sees this tick's values. The three update flags collect what must be refreshed. The
            // time dialog and the CRU control are refreshed only after both CRU monitors are
            // sampled, so each dialog is refreshed at most once per call.
            var data = Model.Data;
            data.FreeRunning = data.Firmware.IsTriggerFreeRunning;
            data.TriggerWrongInput = data.Firmware.TriggerWrongInput;

            bool updateParam = false;
            bool updateView = false;
            bool updateExternalView = false;
            // The precision trigger's enabled state is re-evaluated only while it is being set up
            // and no application-side trigger change is in progress. The value before and after
            // the update is compared, so parameters are redrawn only when the enabled state
            // actually flips.
            if (data.IsSettingPrecissionTrigger() && !data.IsAppTriggerChanging)
            {
                bool enabled = data.PrecisionTrigger.Enabled;
                data.PrecisionTrigger.UpdateEnabled();
                if (enabled != data.PrecisionTrigger.Enabled)
                {
                    updateParam = true;
                    updateView = true;
                }
            }

            // Trigger更新待ち解除
            if (!data.IsAppTriggerChanging && data.Firmware.TriggerUpdating)
            {
                // On a 60GHz scope the firmware's pending-trigger-update flag is released at once
                // and a sampling-error recalculation is requested. On other scopes it is released
                // only once the trigger is no longer free-running. While the flag stays set, the
                // same check runs again on the next status tick.
                bool reset = false;
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    reset = true;
                    data.CalclateSamplingError = true;
                }
                else if (!data.FreeRunning)
                {
                    reset = true;
                }

                if (reset)
                {
                    // Clearing the flag and forcing a firmware update also sets updateParam, so
                    // the main view is redrawn for all channels just below.
                    data.Firmware.TriggerUpdating = false;
                    data.Firmware.ForceUpdate();
                    updateParam = true;
                }
            }
            if (!data.IsAppTriggerChanging && updateParam)
            {
                // 状態変化
                ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
            }

            // The internal 26G CRU monitor is sampled only while that CRU exists and its mode is
            // not Off. The previous lock status and rate are kept so that a change can be detected
            // after the model refreshes them. In Through mode the time dialog is refreshed on
            // every tick regardless of change.
            if (data.IsCRU26G() && data.CRUMode != CRUMode.Off)
            {
                var monLockStatus = data.CRUMonitorStatus;
                var monRate = data.CRUMonitorRate;
                Model.UpdateCRUMonitor();
                if (monLockStatus != data.CRUMonitorStatus || monRate != data.CRUMonitorRate ||
                    data.CRUMode == CRUMode.Through)
                {
                    updateView = true;
                }
            }
            else if (data.CRUMonitorStatus != CRULockStatus.Invalid)
            {
                data.CRUMonitorStatus = CRULockStatus.Invalid;
                data.CRUMonitorRate = 0;
                updateView = true;
            }

            if (data.IsCRU53G())
            {
                // This uses the same snapshot-and-compare pattern as the internal CRU, but for the
                // external 53G CRU, and it drives the CRU control instead of the time dialog.
                // There is no mode-Off check here: the monitor is sampled whenever the 53G CRU is
                // present.
                var monLockStatus = data.ExternalCRUMonitorStatus;
                var monRate = data.ExternalCRUMonitorRate;
                Model.UpdateExternalCRUMonitor();
                if (monLockStatus != data.ExternalCRUMonitorStatus || monRate != data.ExternalCRUMonitorRate ||
                    data.ExternalCRUMode == ExternalCRUMode.Through)
                {
                    updateExternalView = true;
                }
            }
            else if (data.ExternalCRUMonitorStatus != ExternalCRULockStatus.Invalid)
            {
                data.ExternalCRUMonitorStatus = ExternalCRULockStatus.Invalid;
                data.ExternalCRUMonitorRate = 0;
                updateExternalView = true;
            }

            // Dialogs are refreshed only while they are visible, and the flags from above are
            // discarded otherwise.
            if (updateView && TimeDialog.Visible)
            {
                TimeDialog.GetValues();
            }

            if (updateExternalView && CRUControl.Visible)
            {
                CRUControl.UpdateView();
            }

            // Temperatures and calibration dates are mirrored from the firmware on every tick. The
            // 600kHz temperature and the two per-frequency dates exist only on 60GHz scopes.
            data.CurrentTemperature = data.Firmware.Temperature;
            data.CalibrationTemperature = data.Firmware.CalibrationTemperature;
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                data.CalibrationTemperature_600kHz = data.Firmware.CalibrationTemperature_600kHz;
                data.CalibrationDate_150kHz = data.Firmware.CalibrationDate;
                data.CalibrationDate_6000kHz = data.Firmware.CalibrationDate_600k;
            }

            data.CalibrationRequestedBySamplingRateChanged = data.Firmware.CalRequiredforSampleRate;

            // The external CRU firmware's system information is refreshed on every tick, whether
            // or not a 53G CRU is present.
            data.ExternalCRUFirmware.UpdateSystemInformation();

            //=== STATUS TEMP =========//
            EventBits OEBefore = data.EventStatus;

            // EventStatus was captured just above, before any bit changes; it is compared with the
            // final value at the end to find transitions. The OE status register is reset so that
            // the alarm bits added below reflect only this pass.
            data.ScopeStatusRegister.ResetOEStatus();

            // Temperature alarm levels come from the absolute calibration temperature value. Above
            // 5, or when the calibration version has changed, the alarm is red. Above 2.5 and up
            // to 5 it is yellow. Otherwise both bits are cleared. For example, 3.0 gives yellow,
            // exactly 5.0 still gives yellow because the test is strict, and 5.1 gives red. Both
            // red and yellow add TempAlarm to the OE register.
            if ((data.CalibrationTemperatureAbs() > 5) || data.CalibrationVersionChanged)
            {
                data.EventStatus &= ~EventBits.TempAlarmYellow;
                data.EventStatus |= EventBits.TempAlarmRed;
                data.ScopeStatusRegister.AddOrOEStatus(OEStatusBits.TempAlarm);
            }
            else if (2.5 < data.CalibrationTemperatureAbs())
            {
                data.EventStatus &= ~EventBits.TempAlarmRed;
                data.EventStatus |= EventBits.TempAlarmYellow;
                data.ScopeStatusRegister.AddOrOEStatus(OEStatusBits.TempAlarm);
            }
            else
            {
                data.EventStatus &= ~EventBits.TempAlarmRed;
                data.EventStatus &= ~EventBits.TempAlarmYellow;
            }
            //=== STATUS TEMP END =====//

            DateTime calibrationDate;
            // The date checks run only when CalibrationDate parses as a date; an unparsable date
            // skips both. The red bit is cleared by the yellow and no-alarm branches above and set
            // again here whenever seven days have passed since calibration, so it is recomputed on
            // every tick.
            if (DateTime.TryParse(data.CalibrationDate, out calibrationDate))
            {
                //=== STATUS DATE 7days over ==//
                if (calibrationDate.AddDays(7) <= DateTime.Now)
                {
                    data.EventStatus |= EventBits.TempAlarmRed;
                }
                //=== STATUS DATE 7days over END ==//

                //=== STATUS DATE 10hours over ==//
                if (calibrationDate.AddHours(10) <= DateTime.Now)
                {
                    // Once ten hours have passed since calibration, the date alarm is raised
                    // unconditionally. With the debug option set, it is raised only while the
                    // temperature value also exceeds 1.5.
                    if (SharedData.Debug.IsCalibrationWarning10HWithTemperature)
                    {
                        if (1.5 < data.CalibrationTemperatureAbs())
                        {
                            data.ScopeStatusRegister.AddOrOEStatus(OEStatusBits.DateAlarm);
                        }
                    }
                    else
                    {
                        data.ScopeStatusRegister.AddOrOEStatus(OEStatusBits.DateAlarm);
                    }
                }
                //=== STATUS DATE 10hours over END ==//
            }

            //=== STATUS Calibrate Require =====//
            if (data.OECalibrationNeeded || data.CalibrationDateMismatch() || data.Correction.IsInvalidLinearityTable)
            {
                // Calibration is required when the OE calibration is flagged as needed, the
                // calibration date does not match, or the linearity correction table is invalid.
                // The event bit is cleared as soon as none of these hold. The OE bit needs no
                // clearing because the register was reset above.
                data.EventStatus |= EventBits.AmplitudeCalibrateRequire;
                data.ScopeStatusRegister.AddOrOEStatus(OEStatusBits.OECalibrateRequire);


            }
            else
            {
                data.EventStatus &= ~EventBits.AmplitudeCalibrateRequire;
            }
            //=== STATUS Calibrate Require END ==//

            //=== STATUS Trigger Error ==//
            if (data.DataClockRateTracking == DataClockRateTrackingMode.CRU_2 &&
                ((data.TrackingTargetCRU == TrackingTargetCRU.CRU26G && data.CRUUnlock) ||
                 (data.TrackingTargetCRU == TrackingTargetCRU.CRU53G && data.ExternalCRUUnlock)) &&
                (data.FreeRunning || data.TriggerSettingWrong))
            {
                // The four trigger-error bits are mutually exclusive, and each branch sets one bit
                // and clears the other three. Priority order is CRU unlock, then free-running,
                // then wrong trigger setting, then phase unlock. CRU unlock wins only in CRU_2
                // tracking mode, when the targeted CRU (26G or 53G) is unlocked and the trigger is
                // free-running or misconfigured.
                data.EventStatus |= EventBits.CRUUnlock;
                data.EventStatus &= ~EventBits.TriggerSettingWrong;
                data.EventStatus &= ~EventBits.FreeRunning;
                data.EventStatus &= ~EventBits.PhaseCalibrateRequire;
            }
            else if (data.FreeRunning)
            {
                data.EventStatus |= EventBits.FreeRunning;
                data.EventStatus &= ~EventBits.TriggerSettingWrong;
                data.EventStatus &= ~EventBits.PhaseCalibrateRequire;
                data.EventStatus &= ~EventBits.CRUUnlock;
            }
            else if (data.TriggerSettingWrong)
            {
                data.EventStatus |= EventBits.TriggerSettingWrong;
                data.EventStatus &= ~EventBits.PhaseCalibrateRequire;
                data.EventStatus &= ~EventBits.FreeRunning;
                data.EventStatus &= ~EventBits.CRUUnlock;
            }
            else if (data.PrecisionTrigger.PhaseUnlock)
            {
                data.EventStatus |= EventBits.PhaseCalibrateRequire;
                data.EventStatus &= ~EventBits.FreeRunning;
                data.EventStatus &= ~EventBits.TriggerSettingWrong;
                data.EventStatus &= ~EventBits.CRUUnlock;
            }
            else
            {
                data.EventStatus &= ~EventBits.PhaseCalibrateRequire;
                data.EventStatus &= ~EventBits.FreeRunning;
                data.EventStatus &= ~EventBits.TriggerSettingWrong;
                data.EventStatus &= ~EventBits.CRUUnlock;
            }

            //=== STATUS Trigger Error END ==//

            if (Model.Running)
            {
                // History is only ever ORed here, so any condition seen while running stays
                // latched until the history is reset elsewhere, for example by the debug loaders.
                data.EventStatusHistory |= data.EventStatus;
            }

            if (!Model.Running && !data.IsAppTriggerChanging)
            {
                // While stopped, and with no trigger change in progress, only the LED message bar
                // rectangle is invalidated so that the new status gets painted.
                ScopeMainView.Invalidate(ScopeMainView.LEDMessageBarRectangle);
            }
            // Edges are found in 16 bits. XOR of the old and new status gives the changed bits.
            // Rising edges are changed bits that are now set and enabled for positive transitions;
            // falling edges are changed bits that are now clear and enabled for negative
            // transitions. For example, old 0b0010 and new 0b0100 give diff 0b0110, rising 0b0100
            // and falling 0b0010, each masked by its enable. The result is ORed into
            // EventTransitions, so edges stay latched there.
            int diffEvents_Sw = ((ushort)OEBefore ^ (ushort)data.EventStatus);
            EventBits eventsRising = (EventBits)(ushort)(diffEvents_Sw & (ushort)data.EventStatus & (ushort)data.EventPTransitionEnable);
            EventBits eventsFalling = (EventBits)(ushort)(diffEvents_Sw & (ushort)(~(ushort)data.EventStatus) & (ushort)data.EventNTransitionEnable);
            data.EventTransitions |= eventsRising | eventsFalling;
        }
        #endregion

        /// <summary>
        /// Dispatches a host application-manager event by its command code. Active-module changes
        /// return 10 at once. All other handled events, and unknown ones, fall through and return
        /// 0.
        /// </summary>
        public int EventReceiver(uint dwComand, IntPtr pData)
        {
            AppMngWrapper.Events events = (AppMngWrapper.Events)dwComand;
            switch (events)
            {
                case AppMngWrapper.Events.AMEVT_CHANGE_PARAM:
                    {
                        // pData points to an AEPARAMCHANGE header. Its pElement field addresses a
                        // contiguous native array of dwParamChangeNum elements. Element i is
                        // marshaled from pElement plus i times the element size; with a size S,
                        // the third element is read at pElement + 2*S.
                        AppMngWrapper.AEPARAMCHANGE ChangeParam = new AppMngWrapper.AEPARAMCHANGE();
                        ChangeParam = (AppMngWrapper.AEPARAMCHANGE)Marshal.PtrToStructure(pData, ChangeParam.GetType());
                        for (int i = 0; i < (int)ChangeParam.dwParamChangeNum; i++)
                        {
                            AppMngWrapper.AEPARAMCHANGEELEMENT ChangeParamInfo = new AppMngWrapper.AEPARAMCHANGEELEMENT();
                            ChangeParamInfo = (AppMngWrapper.AEPARAMCHANGEELEMENT)Marshal.PtrToStructure(IntPtr.Add(ChangeParam.pElement, i * Marshal.SizeOf(ChangeParamInfo.GetType())), ChangeParamInfo.GetType());

                            // Parameter IDs 301 and 305, from any channel, re-run data clock
                            // tracking without a forced flag. This happens only when tracking is
                            // enabled and the element actually carries a value (non-zero buffer
                            // size).
                            if (301 == ChangeParamInfo.dwParamID)
                            {
                                if (Model.Data.DataClockTrackingEnabled && ChangeParamInfo.dwValueBufSize != 0)
                                {
                                    DataClockTrackingChanged(false);
                                }
                            }
                            if (305 == ChangeParamInfo.dwParamID)
                            {
                                if (Model.Data.DataClockTrackingEnabled && ChangeParamInfo.dwValueBufSize != 0)
                                {
                                    DataClockTrackingChanged(false);
                                }
                            }

                            // Data-rate tracking reacts only to elements whose channel handle
                            // matches the tracked channel, while tracking is enabled and the mode
                            // is not CRU_2, and only for parameter 157.
                            if ((IntPtr)Model.Data.DataClockTrackingChannel == ChangeParamInfo.hChannel)
                            {
                                if (Model.Data.DataClockTrackingEnabled && Model.Data.DataClockRateTracking != DataClockRateTrackingMode.CRU_2)
                                {
                                    uint paramIDDataRate = 157; //MODE != CRU-2
                                    if (ChangeParamInfo.dwParamID == paramIDDataRate)
                                    {
                                        long dataRate;
                                        // The value width follows the buffer size: 8 bytes are
                                        // read as Int64 and 4 bytes as Int32. Any other size falls
                                        // back to the current DataRate, so UpdateDataRate receives
                                        // the unchanged rate.
                                        if (ChangeParamInfo.dwValueBufSize == 8)
                                        {
                                            dataRate = Marshal.ReadInt64(ChangeParamInfo.pValue);
                                        }
                                        else if (ChangeParamInfo.dwValueBufSize == 4)
                                        {
                                            dataRate = Marshal.ReadInt32(ChangeParamInfo.pValue);
                                        }
                                        else
                                        {
                                            dataRate = (uint)Model.Data.DataRate;
                                        }
                                        UpdateDataRate(dataRate);
                                    }
                                }
                            }
                            // Pattern-length tracking watches parameter 109 when the tracking
                            // source is PPG1 to PPG4 and parameter 206 for any other source, and
                            // only on the tracked channel while tracking is enabled.
                            if ((IntPtr)Model.Data.PatternLengthTrackingChannel == ChangeParamInfo.hChannel)
                            {
                                if (Model.Data.PatternLengthTrackingEnabled)
                                {
                                    uint paramIDPatternLength;
                                    if (Model.Data.PatternLengthTrackingSource == TrackingSource.PPG1 ||
                                        Model.Data.PatternLengthTrackingSource == TrackingSource.PPG2 ||
                                        Model.Data.PatternLengthTrackingSource == TrackingSource.PPG3 ||
                                        Model.Data.PatternLengthTrackingSource == TrackingSource.PPG4 )
                                    {
                                        paramIDPatternLength = 109; //MODE == CDR
                                    }
                                    else
                                    {
                                        paramIDPatternLength = 206; //MODE != CDR
                                    }

                                    if (ChangeParamInfo.dwParamID == paramIDPatternLength)
                                    {
                                        uint patternLength;
                                        // The value is read by buffer width and truncated to uint;
                                        // unknown widths reuse the current length. The model, the
                                        // time dialog and the main view are updated only when the
                                        // length differs, so repeated identical notifications cost
                                        // nothing.
                                        if (ChangeParamInfo.dwValueBufSize == 8)
                                        {
                                            patternLength = (uint)Marshal.ReadInt64(ChangeParamInfo.pValue);
                                        }
                                        else if (ChangeParamInfo.dwValueBufSize == 4)
                                        {
                                            patternLength = (uint)Marshal.ReadInt32(ChangeParamInfo.pValue);
                                        }
                                        else
                                        {
                                            patternLength = (uint)Model.Data.PatternLength;
                                        }
                                        if (Model.Data.PatternLength != patternLength)
                                        {
                                            Model.Data.PatternLength = (int)patternLength;
                                            if (TimeDialog.Visible)
                                            {
                                                TimeDialog.GetValues();
                                            }
                                            ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
                                        }
                                    }
                                }
                            }
                            // Parameter 208 refreshes the setup dialog for any channel, and only
                            // while that dialog is visible.
                            if (208 == ChangeParamInfo.dwParamID)
                            {
                                if (SetupDialog.Visible) SetupDialog.UpdateView();
                            }
                        }
                        break;
                    }
                case AppMngWrapper.Events.AMEVT_ACTIVEMODULE_CHANGE:
                    return 10;

                case AppMngWrapper.Events.AMEVT_TIMER:
                    // A timer tick starts the status-register task only when no calibration, no
                    // status task and no auto-scale is running, so tasks never overlap and status
                    // polling pauses during those operations.
                    if (!Model.Data.CalibrationRunning && !StatusRegisterTaskRunning && !AutoScaleRunning)
                    {
                        RunUpdateStatusRegisterTask();
                    }
                    break;

                case AppMngWrapper.Events.AMEVT_VIEWREFRESH:
                    DoMeasurementDrawView();
                    break;
            }
            return 0;
        }

        #region Initialize

        /// <summary>
        /// 初期化処理（初回初期化時と表示初期化時に実行)
        /// </summary>
        public void Initialize()
        {
            //描画をContextで行っているのでメインスレッドから実行
            if (ScopeMainView.InvokeRequired)
            {
                // Invoke blocks until the marshaled call has finished, so a caller on another
                // thread still returns only after initialization is complete.
                ScopeMainView.Invoke(new Action(Initialize));
                return;
            }

            // Under BackgroundTaskLock the pending background tasks for all channels are
            // collected. If there are none, the reset runs while the lock is still held and the
            // break leaves the loop. Otherwise the lock is released, the tasks are awaited, and
            // the check repeats until no task remains.
            while (true)
            {
                Task[] backgroundTask;
                lock (BackgroundTaskLock)
                {
                    backgroundTask = GetBackgroundTask(Channels.AllChannels, true);
                    if (backgroundTask.Length == 0)
                    {
                        StopAndClearMeasurement(Channels.AllChannels);

                        try
                        {
                            // Initializing stays true for the whole reset, and the finally block
                            // clears it even on an exception. The break inside the using block
                            // still disposes the measurement-disabled flag and runs this finally
                            // block before the loop exits.
                            Model.Data.Initializing = true;
                            ScopeMainView.CloseAllSettingDialog();
                            ScopeMainView.CloseAllQuickMenu();

                            using (Model.Data.MeasurementDisabledManager.MakeFlag())
                            {
                                // Firmware parameters are reset before the model, so
                                // Model.Initialize and the per-channel defaults below start from
                                // reset firmware values.
                                Model.Data.Firmware.ResetAllParameters();

                                Model.Data.AdvancedJitterRunning = false;

                                UpdatePatternSearchEnabled(false);

                                Model.Initialize();

                                ClockSelect = AppMngWrapper.PPGEDClockSelect2110A.Unknown;
                                ClockOutput = AppMngWrapper.PPGEDClockOutput2110A.Unknown;

                                foreach (Channel channel in ChannelArray)
                                {
                                    // Each channel's filter is reset to NoFilter. The stored
                                    // bandwidth is the reserved filter bandwidth divided by 1E9:
                                    // on 60GHz scopes it is the NoFilter entry, otherwise the
                                    // Ethernet400GbE4SMF entry, even though the filter itself is
                                    // set to NoFilter. For example, a reserved value of 5.0E10 is
                                    // stored as 50.
                                    Model.Data[channel].Filter = Filter.NoFilter;
                                    double bandwidth;
                                    if (ScopeOptionManager.Instance.Is60GHzScope)
                                    {
                                        bandwidth =
                                            ScopeChannelData.GetFilterBandwidthReserved(Filter.NoFilter,
                                                Model.Data[channel].Fiber) / 1E9;
                                    }
                                    else
                                    {
                                        bandwidth =
                                            ScopeChannelData.GetFilterBandwidthReserved(Filter.Ethernet400GbE4SMF,
                                                Model.Data[channel].Fiber) / 1E9;
                                    }
                                    Model.Data[channel].Bandwidth = bandwidth;

                                    // Only optical channels get their variable tap updated during
                                    // initialization.
                                    if (Model.Data[channel].IsOptical)
                                    {
                                        UpdateVariableTap(channel);
                                    }
                                }

                                UpdateChannelMathEnabled(false);

                                // The firmware CRU function bit is kept in line with whether a 26G
                                // CRU is present: it is set if so and cleared otherwise.
                                if (Model.Data.IsCRU26G())
                                {
                                    Model.Data.Firmware.FunctionEnable |= FunctionBits.CRUEnabled;
                                }
                                else
                                {
                                    Model.Data.Firmware.FunctionEnable &= ~FunctionBits.CRUEnabled;
                                }

                                Model.Data.MarkerEnabledX1 = false;
                                Model.Data.MarkerEnabledX2 = false;
                                Model.Data.MarkerEnabledY1 = false;
                                Model.Data.MarkerEnabledY2 = false;
                                Model.Data.MarkerX1 = 0;
                                Model.Data.MarkerX2 = 0;

                                // The measurement list is cleared under its own lock, because
                                // other code reads it under the same lock.
                                lock (Model.Data.AmplitudeTimeMeasurementListLock)
                                {
                                    Model.Data.AmplitudeTimeMeasurementList.Clear();
                                }

                                Model.Data.ItemSelector.ClearWorkObject();

                                UpdateAmplitudeTimeResultColumn(Model.Data.AmplitudeTimeResultColumn);

                                UpdateTwiddlePopupSelect(TwiddleParameters.None);

                                // The displayed sample count is 8191, and the firmware sample
                                // ratio is set to 8191/8192 alongside it, while NumberOfSamples
                                // takes the default constant.
                                Model.Data.NumberOfSamples = DefaultNumberOfSamples;
                                Model.Data.DisplayNumberOfSamples = 8191;
                                Model.Data.Firmware.NumberOfSample_Numerator = 8191;
                                Model.Data.Firmware.NumberOfSample_Denomiator = 8192;
                                Model.Data.BitScale = 2;

                                UpdateFastSamplingMode(true);

                                Model.Data.PrecisionTrigger.Value = false;
                                // Tap calculation reasons are reset explicitly for channels A to
                                // D.
                                Model.Data[Channel.A].TapCalculateReason = TDECQResultState.None;
                                Model.Data[Channel.B].TapCalculateReason = TDECQResultState.None;
                                Model.Data[Channel.C].TapCalculateReason = TDECQResultState.None;
                                Model.Data[Channel.D].TapCalculateReason = TDECQResultState.None;

                                // Firmware parameters are pushed only after all model defaults are
                                // set; then the graph is rebuilt and a ground bitmap redraw is
                                // requested.
                                Model.Data.Firmware.UpdateParameters();
                                InitialGraph(true);

                                Model.SetRedrawGNDBitmapRequest();
                                break;
                            }
                        }
                        finally
                        {
                            Model.Data.Initializing = false;
                        }
                    }
                }
                // This line is reached only when background tasks were found. The wait happens
                // outside the lock, and the loop then tries again.
                Task.WaitAll(backgroundTask);
            }

            // After the reset, the views and the quick-menu buttons are refreshed, the CRU control
            // only in CRU-only mode, then the layout. A measurement is then requested for all
            // channels.
            ScopeMainView.UpdateViewQuickMenuButton();
            ScopeMainView.UpdateView();
            if (Model.Data.CRUOnlyMode)
            {
                CRUControl.UpdateView();
            }

            LayoutPresenter.UpdateLayoutForInitialize();
            Debug.WriteLine("{0} Initialize end", DateTime.Now);
            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
        }

        #endregion

        #region API

        public uint GetParameter(AppMngWrapper.PublicParameters dwParamID, ref long pValue)
        {
            // Maps public parameter IDs to model values. Tracking sources are returned as their
            // enum integer, and enabled flags as 1 or 0. An unknown ID sets pValue to 0 and
            // returns 3, and success returns 0.
            switch (dwParamID)
            {
                case AppMngWrapper.PublicParameters.PID_WF_DATARATE_MASTER:
                    pValue = (int)Model.Data.DataClockTrackingSource;
                    break;

                case AppMngWrapper.PublicParameters.PID_WF_DATARATE_TRACKING:
                    if (Model.Data.DataClockTrackingEnabled)
                        pValue = 1;
                    else
                        pValue = 0;
                    break;

                case AppMngWrapper.PublicParameters.PID_WF_PATTERNLENGTH_MASTER:
                    pValue = (int)Model.Data.PatternLengthTrackingSource;
                    break;

                case AppMngWrapper.PublicParameters.PID_WF_PATTERNLENGTH_TRACKING:
                    if (Model.Data.PatternLengthTrackingEnabled)
                        pValue = 1;
                    else
                        pValue = 0;
                    break;

                default:
                    pValue = 0;
                    return 3;
            }
            return 0;
        }

        #endregion

        public void ConvertPixelDBfromBitmap(Bitmap myBitmap, int iXStart, int iYStart)
        {
            int iHeight = myBitmap.Height;
            int iWidth = myBitmap.Width;
            int iYLocation = iYStart;
            // The region read is SamplingDataSize starting at the given offsets. A bitmap too
            // small to contain it is rejected with a message box and nothing is written.
            if (iHeight < iYLocation + Scope.SamplingDataSize.Height || iWidth < iXStart + Scope.SamplingDataSize.Width)
            {
                MessageBox.Show("Bitmap file size is incorrect!");
                return;
            }
            Color getColor;
            uint iColorArgb;
            uint bitPixelValue;
            int[,] pixelmpData = new int[665, 497];
            for (int col = 0; col < Scope.SamplingDataSize.Width; col++)
            {
                for (int row = 0; row < Scope.SamplingDataSize.Height; row++)
                {
                    int iXLocation = col + iXStart;
                    iYLocation = row + iYStart;
                    getColor = myBitmap.GetPixel(iXLocation, iYLocation);
                    // Subtracting 0xFF000000 strips the alpha byte of an opaque pixel and leaves
                    // its 24-bit RGB. The comparisons below subtract -16777216, which is the same
                    // 0xFF000000 as a signed int, so all the colour tests work on RGB only.
                    iColorArgb = ((uint)(getColor.ToArgb()) - 0xFF000000);
                    // The background, near-white, Magenta and DarkOrchid colours and mid grey
                    // (128,128,128) all map to level 0.
                    if (iColorArgb == 0xCCCCCC) //waveform background color
                    {
                        bitPixelValue = 0;
                    }
                    else if (iColorArgb == Color.FromArgb(254, 254, 254).ToArgb() - -16777216)
                    {
                        bitPixelValue = 0;
                    }
                    else if (iColorArgb == Color.Magenta.ToArgb() - -16777216)
                    {
                        bitPixelValue = 0;
                    }
                    else if (iColorArgb == Color.DarkOrchid.ToArgb() - -16777216)
                    {
                        bitPixelValue = 0;
                    }
                    else if (getColor.R == 128 && getColor.G == 128 && getColor.B == 128)
                    {
                        bitPixelValue = 0;
                    }
                    else if ((0 <= iColorArgb && 0x100 > iColorArgb) && (0x80 <= iColorArgb))
                    {
                        // Blue-only pixels from 0x80 to 0xFF map to 0 to 127. For example,
                        // 0x0000C0 gives 0xC0 - 0x80 = 64.
                        bitPixelValue = iColorArgb - 0x0080; //0x0080 =>128
                    }
                    else if (0x8080 == iColorArgb)
                    {
                        bitPixelValue = 128;
                    }
                    else if (0x8000 <= iColorArgb && 0x10000 > iColorArgb && 0 != iColorArgb % 0x80)
                    {
                        // Green pixels whose value is not a multiple of 0x80 use the green byte
                        // directly: 0xA010 gives 160. A pure green such as 0xA000 falls to the
                        // next branch and gives 0xA0 + 0x80 = 288.
                        bitPixelValue = iColorArgb / 0x0100;
                    }
                    else if (0x8000 <= iColorArgb && 0x10000 > iColorArgb)
                    {
                        bitPixelValue = iColorArgb / 0x0100 + 0x80;
                    }
                    else if (0x800000 <= iColorArgb && 0xFFFF01 > iColorArgb && 0 != iColorArgb % 0x10000)
                    {
                        // Red-range pixels use the red byte plus 0xC0. Values that are exact
                        // multiples of 0x10000 add 0x140 instead: 0xA00000 gives 0xA0 + 0x140 =
                        // 480.
                        bitPixelValue = iColorArgb / 0x010000 + 0xC0;
                    }
                    else if (0x800000 <= iColorArgb && 0xFFFF01 > iColorArgb)
                    {
                        bitPixelValue = iColorArgb / 0x010000 + 0x140;
                    }
                    else
                    {
                        bitPixelValue = 0;
                    }
                    // The stored value is the level squared, so 64 becomes 4096 and 480 becomes
                    // 230400.
                    pixelmpData[col, row] = (int)(bitPixelValue * bitPixelValue);
                }
            }
            // The output is written row by row, with comma-separated values across the width and a
            // line break after the last column of each row.
            StreamWriter outputFile = new StreamWriter("C:\\BitmapResultPixel.txt");
            for (int j = 0; j < Scope.SamplingDataSize.Height; j++)
            {
                for (int i = 0; i < Scope.SamplingDataSize.Width; i++)
                {
                    if (i == Scope.SamplingDataSize.Width - 1)
                    {
                        outputFile.WriteLine(pixelmpData[i, j].ToString());
                    }
                    else
                    {
                        outputFile.Write(pixelmpData[i, j].ToString() + ",");
                    }
                }
            }
            outputFile.Close();
        }

        public void DebugSaveSamplingData_Raw(Channel channel, string fileName)
        {
            // The file is overwritten. Each sample of each queued filtered sampling item is
            // written on its own line while the queue lock is held, so the queue cannot change
            // mid-dump.
            using (StreamWriter fd = new StreamWriter(fileName, false))
            {
                lock (Model.Result[channel].ReuseSamplingDataQueueLock)
                {
                    foreach (var reuseFilterdSamplingData in Model.Result[channel].ReuseFilterdSamplingDataQueue)
                    {
                        foreach (var d in reuseFilterdSamplingData.SamplingData)
                        {
                            fd.WriteLine(d.ToString());
                        }
                    }
                }
            }
        }

        public void DebugSaveSamplingData_DCA(Channel channel, string fileName)
        {
            // Samples per UI are forced to 8 while the DCA-format data is generated, and the
            // finally block restores the previous value even on an early return or an exception.
            // When no waveforms are produced, no file is created.
            int actualCaptureDataSamplesPerUI = Model.Data.CaptureDataSamplesPerUI;
            try
            {
                Model.Data.CaptureDataSamplesPerUI = 8;
                var equalizer = Model[channel].DisplayEqualizerWaveform;
                var waveforms = Model.CreateFilteredInterpolatePatternData(channel, equalizer);
                if (waveforms == null || waveforms.Count == 0) return;
                using (StreamWriter fd = new StreamWriter(fileName, false))
                {
                    ScopeLogFormat.WriteDCAFormatData(fd, waveforms, Model.Data, Model.Result, channel);
                }
            }
            finally
            {
                Model.Data.CaptureDataSamplesPerUI = actualCaptureDataSamplesPerUI;
            }
        }

        private void DebugLoadSamplingData(Channel channel, string fileName, DateTime createTime)
        {
            // Event history is cleared so that status from earlier runs does not mix with the
            // loaded data.
            Model.Data.EventStatusHistory = EventBits.None;
            double[] referencedata = new double[16384];
            // Filter parameters come from a companion file whose name replaces
            // PatternRawSamplingData with FirmParameters. Its lines are key=value pairs. Lines
            // without '=' and unknown keys are ignored, and a value that fails to parse throws.
            string parameterFileName = fileName.Replace("PatternRawSamplingData", "FirmParameters");
            const string FilterParameterAveragePower = "AveragePower";
            const string FilterParameterSamplingRate = "SamplingRate";
            const string FilterParameterSamplingRateType = "SamplingRateType";
            if (File.Exists(parameterFileName))
            {
                foreach (string s in File.ReadAllLines(parameterFileName))
                {
                    string[] split = s.Split('=');
                    if (2 <= split.Length)
                    {
                        switch (split[0])
                        {
                            case FilterParameterAveragePower:
                                Model.Result[channel].DigitalFilterAveragePower = double.Parse(split[1]);
                                break;

                            case FilterParameterSamplingRate:
                                Model.Result[channel].DigitalFilterSamplingRate = double.Parse(split[1]);
                                break;

                            case FilterParameterSamplingRateType:
                                Model.Result[channel].SamplingRateType = (SamplingRateType)Enum.Parse(typeof(SamplingRateType), split[1]);
                                break;
                        }
                    }
                }
            }

            // The sample file holds one value per line. Every 16384 lines become one queued item
            // that shares a single zero-filled reference array. A short final block keeps zeros in
            // its unread slots: 40000 lines give three items, the last holding 7232 real values.
            const int SamplingDataSizeInFile = 16384;
            using (StreamReader fd = new StreamReader(fileName))
            {
                lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
                {
                    Model.Result[channel].WaitExecuteSamplingDataQueue.Clear();
                    while (!fd.EndOfStream)
                    {
                        double[] inputData = new double[SamplingDataSizeInFile];
                        for (int i = 0; i < inputData.Length; i++)
                        {
                            if (fd.EndOfStream)
                            {
                                break;
                            }
                            inputData[i] = double.Parse(fd.ReadLine());
                        }
                        ConvertSamplingData convertData = new ConvertSamplingData(createTime, inputData, referencedata);
                        Model.Result[channel].WaitExecuteSamplingDataQueue.Enqueue(convertData);
                    }
                }
            }
            // NaN clears any fixed TDECQ scope noise that an earlier DCA load may have set.
            Model.Data[channel].UseSpecificScopeNoise_TDECQ = double.NaN;

            // TDECQ使用の場合にはシェディング対象なので、強引に計算終了までブロック
            for (int i = 0; Model[channel].IsRemainedRawSamplingData; i++)
            {
                // The wait polls every 10 ms and gives up after about 1001 sleeps, roughly ten
                // seconds, even if raw data remains.
                if (1000 < i) break;
                Thread.Sleep(10);
            }
        }

        public void DebugLoadSamplingData_Raw(Channel channel, string fileName)
        {
            StartMeasurement(channel.ToChannels()); // Calc画面を開いている間はMEASを保つ
            // Starting and then stopping with clear leaves the channel with empty results before
            // the file is queued. The reuse request afterwards runs the pipeline on the loaded
            // queue.
            StopAndClearMeasurement(channel.ToChannels());
            DateTime createTime = DateTime.Now;
            DebugLoadSamplingData(channel, fileName, createTime);
            ReuseSamplingRequest(channel.ToChannelType(), Scope.MeasurementStateRequest.None);
        }

        public void DebugLoadSamplingData_Raw_forChannelMath(string chAfileName, string chBfileName)
        {
            StartMeasurement(Channels.A); // Calc画面を開いている間はMEASを保つ
            StopAndClearMeasurement(Channels.A);
            DateTime createTime = DateTime.Now;
            // Both channels are stamped with the same creation time. Only channel A is started,
            // cleared and given a reuse request, while B's queue is loaded as input alongside it.
            DebugLoadSamplingData(Channel.A, chAfileName, createTime);
            DebugLoadSamplingData(Channel.B, chBfileName, createTime);
            ReuseSamplingRequest(Channels.A, Scope.MeasurementStateRequest.None);
        }

        /// <summary>
        /// Set sampling mode to CoherentEye and
        /// interpolate phase factor SamplePer8(768 samples per UI).
        /// </summary>
        /// <remarks>
        /// UpdateSamplingMode(CoherentEye)
        /// UpdatePhaseFactor(SamplePer8)
        /// SamplingMode is CoherentEye
        /// PhaseFactor is SamplePer8
        /// </remarks>
        /// <param name="channel"></param>
        /// <param name="fileName"></param>
        public void DebugLoadSamplingData_8SamplesUI(Channel channel, string fileName, bool isParameterUpdate)
        {
            // Sampling mode and accumulation are changed only on request. The custom phase factor
            // is in effect only between here and its reset to null after the reuse request.
            if (isParameterUpdate)
            {
                UpdateSamplingModeUI(SamplingModeUI.CoherentEye);
                UpdateAccumulationType(channel.ToChannelType(), AccumulationType.Averaging);
            }

            Model.Data.CustomPhaseFactor = FastCoherentEyeInterpolatePhaseFactor.SamplePer8;
            StartMeasurement(channel.ToChannels()); // Calc画面を開いている間はMEASを保つ
            StopAndClearMeasurement(channel.ToChannels());
            DateTime createTime = DateTime.Now;
            DebugLoadSamplingData(channel, fileName, createTime);
            ReuseSamplingRequest(channel.ToChannelType(), Scope.MeasurementStateRequest.None);

            Model.Data.CustomPhaseFactor = null;
        }

        /// <summary>
        /// Import sampling data on 128 samples per UI and calculate it as 8
        /// samples per UI later.
        /// Set sampling mode to CoherentEye and
        /// interpolate phase factor DCACompat(version 128). Interpolation is skipped later.
        /// </summary>
        /// <remarks>
        /// UpdateSamplingMode(CoherentEye)
        /// UpdatePhaseFactor(DCACompat)
        /// SamplingMode is CoherentEye
        /// PhaseFactor is DCACompat
        /// </remarks>
        /// <param name="channel"></param>
        /// <param name="fileName"></param>
        public void DebugLoadSamplingData_DCA(Channel channel, string fileName, bool isParameterUpdate)
        {
            if(isParameterUpdate)
            {
                this.UpdateSamplingModeUI(SamplingModeUI.CoherentEye);
                this.UpdateFilter(channel.ToChannelType(), Scope.Filter.NoFilter);
                this.UpdateDisplayEqualizedWaveform(channel.ToChannelType(), false);
            }

            // Electrical values are scaled by 1000 and optical values by 1000000. The same factor
            // applies to the header's Channel Noise and to every sample.
            double dataMultiplier = 1;
            if (Model.Data[channel].IsElectrical)
            {
                dataMultiplier = 1000;
            }
            else
            {
                dataMultiplier = 1000000; //Optical
            }

            using (StreamReader fd = new StreamReader(fileName))
            {
                int points = -1;
                int patternLength = -1;
                double channelNoise = 0;
                bool isData = false;

                // Header lines are split on commas until a line starting with Data. Points,
                // Pattern Length and Channel Noise are taken from the second field, and other
                // header keys are ignored.
                while(!fd.EndOfStream && isData == false)
                {
                    string[] readStrings = fd.ReadLine().Split(DelimiterChar.Comma);
                    switch (readStrings[0].Trim())
                    {
                        case "Data":
                            isData = true;
                            break;

                        case "Points":
                            points = (int)int.Parse(readStrings[1].Trim());
                            break;

                        case "Pattern Length":
                            patternLength = (int)int.Parse(readStrings[1].Trim());
                            break;

                        case "Channel Noise":
                            channelNoise = double.Parse(readStrings[1].Trim());
                            channelNoise *= dataMultiplier;
                            break;
                    }
                }

                // Without a Data marker, Points or Pattern Length, the method returns before
                // touching the queue or the noise settings, but any mode and filter changes made
                // above stay applied.
                if (!isData || points == -1 || patternLength == -1)
                    return;

                Model.Data.CustomPhaseFactor = new DCASampleDataPhaseFactor(points, patternLength);
                // Both scope-noise calculations are replaced by functions that ignore their
                // arguments and return the file's scaled channel noise. The same noise is also
                // fixed for TDECQ.
                Model.Data[channel].CalcScopeNoiseBeforeCeqWithoutAttFunc = (filterParam, bandwidth, nyquist, averageCount) =>
                {
                    return channelNoise;
                };
                Model.Data[channel].CalcScopeNoiseAfterFilterWithoutAttFunc = (filterParam, averageCount) =>
                {
                    return channelNoise;
                };
                Model.Data[channel].UseSpecificScopeNoise_TDECQ = channelNoise;
                StartMeasurement(channel.ToChannels()); // Calc画面を開いている間はMEASを保つ
                StopAndClearMeasurement(channel.ToChannels());

                lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
                {
                    Model.Result[channel].WaitExecuteSamplingDataQueue.Clear();
                    while (!fd.EndOfStream)
                    {
                        double[] inputData = new double[points];
                        double[] referencedata = new double[points];

                        int i;
                        // Each block reads points lines. A line that does not parse leaves 0 but
                        // still counts toward the block.
                        for (i = 0; i < inputData.Length; i++)
                        {
                            if (fd.EndOfStream)
                            {
                                break;
                            }
                            double tmp;
                            if (double.TryParse(fd.ReadLine(), out tmp))
                            {
                                inputData[i] = tmp * dataMultiplier;
                            }
                        }

                        // Only complete blocks are queued. For example, with points = 1000 and
                        // 2500 data lines, two items are queued and the last 500 values are
                        // dropped.
                        if (i == inputData.Length)
                        {
                            ConvertSamplingData convertData = new ConvertSamplingData(DateTime.Now, inputData, referencedata);
                            Model.Result[channel].WaitExecuteSamplingDataQueue.Enqueue(convertData);
                        }
                    }
                }
            }

            // The history is cleared and reuse is requested. Afterwards the custom phase factor is
            // removed and the custom sample count is reset to 0.
            Model.Data.EventStatusHistory = EventBits.None;
            ReuseSamplingRequest(channel.ToChannelType(), Scope.MeasurementStateRequest.None);
            Model.Data.CustomPhaseFactor = null;
            Model.Data.CustomNumberOfSamples = 0;
        }

        /// <summary>
        /// プレリリースモード更新
        /// </summary>
        public void UpdatePreReleaseMode(bool value)
        {
            Model.Data.PreRelease = value;

            // The flag change asks all channels to clear results and reuse both their sampling and
            // their filtered data, so results are recomputed without new acquisition.
            UpdateMeasurementStateRequest(Channels.AllChannels, Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest | Scope.MeasurementStateRequest.ReuseFilteredDataFlag);
        }

        public void UpdateTDECQNoiseCorrection(bool value)
        {
            // The debug noise-correction flag is applied before amplitude and time results are
            // recalculated, so the recalculation uses the new setting.
            SharedData.Debug.InvalidTDECQNoiseCorrection = value;
            ReCalculateAmplitudeTime();
        }

        public void UpdateAnalogFilterPairType(ScopeData.AnalogFilterPairTypeVer value)
        {
            // This only sets a static value on ScopeData; nothing is recalculated here.
            ScopeData.AnalogFilterPairType = value;
        }

        public bool IsReadyAmplitude(Channel channel)
        {
            // A channel is ready only when no measurement state request is pending, no reuse
            // processing is running and no draw is requested.
            if (Model[channel].CompareMeasurementStateRequest != Scope.MeasurementStateRequest.None
                || Model[channel].IsReuseSamplingProcessing
                || Model.Result[channel].DrawRequested)
            {
                return false;
            }
            return true;
        }

        private partial class OECalibrationData
        {
            /// <summary>
            /// Holds one entry per channel in ChannelArray, created in the constructor.
            /// </summary>
            Dictionary<Channel, OECalibrationChannelData> channelDataList;

            public OECalibrationData(ScopeData data)
            {
                // Settings are copied once at construction, so later changes to the scope data do
                // not affect this object. The sample count is the firmware maximum, not the
                // current setting.
                NumberOfSamples = data.Firmware.MaximumNumberOfSamples;
                SamplingMode = data.SamplingMode;
                BitScale = data.BitScale;
                TestPattern = data.TestPattern;

                channelDataList = new Dictionary<Channel, OECalibrationChannelData>();
                foreach (var channel in ChannelArray)
                {
                    channelDataList.Add(channel, new OECalibrationChannelData(data, channel));
                }
            }

            public OECalibrationChannelData this[Channel channel]
            {
                get
                {
                    // A channel missing from ChannelArray has no entry, and the Dictionary indexer
                    // then throws KeyNotFoundException.
                    return channelDataList[channel];
                }
            }

            public ushort NumberOfSamples { get; private set; }
        }
    }
}
