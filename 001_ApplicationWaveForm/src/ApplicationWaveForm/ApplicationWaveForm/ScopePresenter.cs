/*
 * Applies timebase, clock-rate, CRU, jitter and PAM4 settings for the scope. Most public methods
 * pass the new value to Model, or to a per-channel model through Model[channel]. Only when that
 * call succeeds do they refresh the dialogs and main view that show the affected data. Data rate,
 * divide ratio and clock rate clear the displayed waveforms, while CRU and PAM4 settings redraw
 * them instead. Jitter settings either request a new measurement while advanced jitter is running,
 * or clear graphs and results otherwise. ExecuteAcquireClockRate and RunCalculateEqualizerTap are
 * longer sequences, and most other methods return the model's ScopeError or ExecutionResult
 * unchanged.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using static ApplicationWaveForm.AppMngWrapper;
using Microsoft.Win32;
using System.Media;
namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        #region 時間軸設定

        public ScopeError UpdatePatternLength(int value)
        {
            // Both lock checks must hold to reject with CanNotSet; if either is false, the call
            // goes on to the range check.
            if (ScopeExtension.IsPatternLockMode(Model.Data.SamplingMode) &&
                ScopeExtension.IsFastPatternLockMode(Model.Data.TestPattern)) return ScopeError.CanNotSet;
        
            // The allowed range is whatever the PatternLength parameter descriptor accepts, and a
            // rejected value is refused before any state changes.
            if (!Model.Data.GetParameter(ScopeParameterID.PatternLength).IsValidValue(value))
                return ScopeError.ArgumentOutOfRange;
            
            // Setting the current length again returns success early, so tracking stays enabled
            // and the display is left intact.
            if (Model.Data.PatternLength == value) return ScopeError.None;
            
            // Tracking is turned off for every accepted new length, before
            // Model.UpdatePatternLength runs and whether or not that call then succeeds.
            if (Model.Data.PatternLengthTrackingEnabled)
                UpdatePatternLengthTrackingEnabled(false);

            var error = Model.UpdatePatternLength(value);
            if (error.IsSuccess())
            {
                
                // Waveforms on all channels are cleared, then TimeDialog reloads its fields
                // through GetValues rather than UpdateView.
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                TimeDialog.GetValues();
            }
            
            return error;
        }

        /// <summary>
        /// This option refreshes only TimeDialog; no waveform clear or redraw follows it.
        /// </summary>
        public ScopeError UpdateRecalculateOption(Scope.RecalculateOption value)
        {
            var error = Model.UpdateRecalculateOption(value);
            if (error == ScopeError.None)
                TimeDialog.UpdateView();
            return error;
        }

          
        public ScopeError UpdateTrackingTargetCRU(Scope.TrackingTargetCRU value)
        {
            var error = Model.UpdateTrackingTargetCRU(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
                // DataClockTrackingChanged runs after the dialog refresh and only when the model
                // accepted the new target.
                DataClockTrackingChanged();
            }
            return error;
        }

        /// <summary>
        /// The tracking flag and source below are changed whether or not the model update
        /// succeeded; silent only suppresses the final TimeDialog refresh.
        /// </summary>
        public ScopeError UpdateDataClockRateTracking(Scope.DataClockRateTrackingMode value, bool silent = false)
        {
            var error = Model.UpdateDataClockRateTracking(value);
            if (value == Scope.DataClockRateTrackingMode.Off)
            {
                // Off goes through UpdateDataClockTrackingEnabled(false), not a direct write of
                // the flag.
                UpdateDataClockTrackingEnabled(false);
            }
            else
            {
                // Any other mode writes the flag straight into the data and then selects a
                // tracking source.
                Model.Data.DataClockTrackingEnabled = true;
                string mode;

                // Each mode is mapped to a TrackingSource member name. For example, PPG_SyncOutput
                // yields "PPG_SYNCOUT", CRU_2 yields "CRU", and an unlisted mode falls back to
                // "PPG_CLOCKOUT".
                switch (value)
                {
                    case Scope.DataClockRateTrackingMode.Off:
                        mode =  "PPG1";
                        break;
                    case Scope.DataClockRateTrackingMode.PPG_ClockOutput:
                        mode = "PPG_CLOCKOUT";
                        break;
                    case Scope.DataClockRateTrackingMode.PPG_SyncOutput:
                        mode = "PPG_SYNCOUT";
                        break;
                    case Scope.DataClockRateTrackingMode.PPG_UserDefined:
                        mode = "PPG";
                        break;
                    case Scope.DataClockRateTrackingMode.CRU_2:
                        mode = "CRU";
                        break;
                    default:
                        mode = "PPG_CLOCKOUT";
                        break;
                }
                
                // Enum.Parse(Type, string) is case-sensitive and throws ArgumentException for a
                // name that is not a member, so these strings must match Scope.TrackingSource
                // member names exactly.
                UpdateDataClockTrackingSource((Scope.TrackingSource)Enum.Parse(typeof(Scope.TrackingSource), mode));
            }
            
            if (error == ScopeError.None && !silent)
                TimeDialog.UpdateView();
            return error;
        }

        /// <summary>
        /// On success, the time, measure and histogram dialogs are refreshed and every channel's
        /// display is cleared. UpdateDivideRatio and UpdateClockRate follow the same sequence.
        /// </summary>
        public ScopeError UpdateDataRate(long value)
        {
            var error = Model.UpdateDataRate(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
                MeasureDialog.UpdateView();                                
                HistogramDialog.UpdateView();
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            }
            return error;
        }

        public ScopeError UpdateDivideRatio(int value)
        {
            var error = Model.UpdateDivideRatio(value);
            if (error == ScopeError.None)
            {                
                TimeDialog.UpdateView();
                MeasureDialog.UpdateView();                                
                HistogramDialog.UpdateView();
                
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            }
            return error;
        }

        /// <summary>
        /// The auto-detect toggle refreshes only TimeDialog and leaves the waveforms untouched.
        /// </summary>
        public ScopeError UpdateDivideRatioAutoDetect(bool value)
        {
            var error = Model.UpdateDivideRatioAutoDetect(value);
            if (error == ScopeError.None)
                TimeDialog.UpdateView();
            return error;
        }

        public ScopeError UpdateClockRate(double value)
        {
            var error = Model.UpdateClockRate(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();                
                MeasureDialog.UpdateView();
                HistogramDialog.UpdateView();                
                
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            }
            return error;
        }

        /// <summary>
        /// Skew is set on one channel's model. With allSelectEnabled the redraw covers
        /// Scope.ChannelType.ALL, otherwise only the given channel. The twiddle popup label and
        /// TimeDialog are refreshed in both cases.
        /// </summary>
        public ScopeError UpdateSkew(Scope.Channel channel, double skew, bool allSelectEnabled = false)
        {
            var error = Model[channel].UpdateSkew(skew);
            if (error.IsSuccess())
            {                
                if (allSelectEnabled)
                {             
                    ScopeMainView.ParamChanged_Redraw(Scope.ChannelType.ALL);
                }
                else
                {             
                    ScopeMainView.ParamChanged_Redraw(channel);
                }
                ScopeMainView.UpdateTwiddlePopupLabel();
                TimeDialog.UpdateView();
            }
            return error;
        }

        #endregion
        #region クロックレート計測
        public ScopeError ExecuteAcquireClockRate()
        {
            // Returns CanNotSet when the model reports that clock-rate acquisition is unavailable.
            // Otherwise the whole sequence runs in try/finally, so the flag and UI lock are
            // released even if a step throws.
            if (!Model.IsEnableAcquireClockRate) return ScopeError.CanNotSet;

            var result = ScopeError.None;
            try
            {
                // Set before anything else and cleared in finally, so it covers the full
                // acquisition.
                Model.Data.IsAppTriggerChanging = true;

                // The UI is disabled before measurement stops, and TimeDialog is refreshed right
                // after.
                UpdateUIDisabled(true);
                TimeDialog.UpdateView();

                //計測停止
                var isrun = Model.Running;
                // The running state read just above decides whether measurement restarts at the
                // end. StopAndClearMeasurement returns the channel set that StartMeasurement later
                // reuses.
                var clearch = StopAndClearMeasurement(Scope.Channels.AllChannels);

                //計測
                var backup_clock = Model.Data.Firmware.ClockFrequency;
                // The previous ClockFrequency is saved just before this read so it can be written
                // back if the reading is rejected. The firmware value is divided by 100.0 in
                // floating point.
                var clock = Model.Data.Firmware.AcquireClockRate() / 100.0;

                //取得データ確認
                if (clock > (double)Model.Data.MaxDataRate / Model.Data.DivideRatio)
                {
                    // Reached when the reading exceeds MaxDataRate divided by DivideRatio,
                    // computed as a double. For example, a maximum of 32,000,000,000 with ratio 2
                    // rejects any reading above 16,000,000,000. The result becomes NotExists and a
                    // beep sounds.
                    result = ScopeError.NotExists;

                    SystemSounds.Beep.Play();

                    //元のクロックレートに戻す
                    Model.Data.Firmware.ClockFrequency = backup_clock;
                    // The saved frequency is written straight to the firmware just above,
                    // bypassing Model.UpdateClockRate, and the display is then cleared.
                    ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                }
                else
                {
                    // An accepted reading goes through the model's normal clock-rate update; no
                    // extra view refresh happens here.
                    Model.UpdateClockRate(clock);
                }

                // The slew-rate reset follows both branches whenever the precision trigger is
                // enabled.
                if(Model.Data.PrecisionTrigger.Enabled)
                {
                    Model.Data.PrecisionTrigger.ResetSlewRate();
                }

                // Waits 10 ms before checking the trigger. If it is not free-running and an update
                // is pending, the pending flag is cleared and a forced firmware update is issued.
                Thread.Sleep(10);
                if (!Model.Data.Firmware.IsTriggerFreeRunning && Model.Data.Firmware.TriggerUpdating)
                {
                    Model.Data.Firmware.TriggerUpdating = false;
                    Model.Data.Firmware.ForceUpdate();
                }

                //その他
                if (isrun)
                {
                    // Only when measurement was running beforehand: all channels are cleared and
                    // measurement restarts on the channels returned by StopAndClearMeasurement.
                    ScopeMainView.ClearDisplay(Scope.Channels.AllChannels);                    
                    StartMeasurement(clearch);
                }
            }
            finally
            {
                // Runs on success, rejection or exception: the flag is cleared, the UI is
                // re-enabled and the histogram dialog is refreshed.
                Model.Data.IsAppTriggerChanging = false;
                UpdateUIDisabled(false);
                HistogramDialog.UpdateView();
            }
            return result;
        }

        public PPGEDClockSelect2110A ClockSelect { get;private set; }

        public PPGEDClockOutput2110A ClockOutput { get; private set; }

        #endregion
        #region CRU設定

        public ScopeError UpdateCRUMode(Scope.CRUMode value)
        {
            // A CRU mode change refreshes only TimeDialog.
            var error = Model.UpdateCRUMode(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateCRURate(Scope.CRURate value)
        {
            // CRU rate changes refresh the time, measure and histogram dialogs and then redraw all
            // channels rather than clearing them.
            var error = Model.UpdateCRURate(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
                MeasureDialog.UpdateView();
                HistogramDialog.UpdateView();                
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
            }
            return error;
        }

        public ScopeError UpdateCRURate(long value)
        {
            var error = Model.UpdateCRURate(value);
            // This runs before the error check and its own result is discarded. CRURateStandard
            // becomes Variable even if the rate update failed, and the return value reflects only
            // the rate update.
            if (Model.Data.CRURateStandard != Scope.CRURate.Variable)
            {
                Model.UpdateCRURate(Scope.CRURate.Variable);
            }
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
                MeasureDialog.UpdateView();                
                HistogramDialog.UpdateView();                
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
            }
            return error;
        }

        public ScopeError UpdateCRULoopBandwidth(Scope.CRULoopBandwidth value)
        {
            var error = Model.UpdateCRULoopBandwidth(value);
            if (error == ScopeError.None)
            {
                TimeDialog.UpdateView();
                MeasureDialog.UpdateView();                                
                HistogramDialog.UpdateView();                
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
            }
            return error;
        }

        public void RelockCRU_opt055()
        {
            // Relock runs on the external CRU firmware with a callback that refreshes the external
            // CRU monitor. The status register is updated after Relock returns.
            Model.Data.ExternalCRUFirmware.Relock(() => Model.UpdateExternalCRUMonitor());
            UpdateStatusRegister();
        }

        public void RelockCRU_opt054()
        {
            // Same sequence against the main firmware, with the internal CRU monitor refreshed in
            // the callback.
            Model.Data.Firmware.Relock(() => Model.UpdateCRUMonitor());
            UpdateStatusRegister();
        }

        public ScopeError UpdateCRUAutoRelock(bool value)
        {
            var error = Model.UpdateCRUAutoRelock(value);            
            if (error == ScopeError.None)
            {                
                TimeDialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateExternalCRUMode(Scope.ExternalCRUMode value)
        {
            // External CRU changes always refresh CRUControl's parent view; the main waveform view
            // is redrawn only outside CRUOnlyMode.
            var error = Model.UpdateExternalCRUMode(value);
            if (error == ScopeError.None)
            {                
                CRUControl.UpdateParentView();
                if (!Model.Data.CRUOnlyMode)
                    ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
            }
            return error;
        }

        public ScopeError UpdateExternalCRURate(Scope.ExternalCRURate value)
        {
            var error = Model.UpdateExternalCRURate(value);
            if (error == ScopeError.None)
            {
                CRUControl.UpdateParentView();
                // Outside CRUOnlyMode the rate change also refreshes the time, measure and
                // histogram dialogs. The numeric overload below behaves the same way.
                if (!Model.Data.CRUOnlyMode)
                {
                    ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                    TimeDialog.UpdateView();
                    MeasureDialog.UpdateView();                    
                    HistogramDialog.UpdateView();                    
                }
            }
            return error;
        }

        public ScopeError UpdateExternalCRURate(long value)
        {
            var error = Model.UpdateExternalCRURate(value);
            if (error == ScopeError.None)
            {
                CRUControl.UpdateParentView();
                if (!Model.Data.CRUOnlyMode)
                {
                    ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                    TimeDialog.UpdateView();
                    MeasureDialog.UpdateView();                    
                    HistogramDialog.UpdateView();                    
                }
            }
            return error;
        }

        public ScopeError UpdateExternalCRULoopBandwidth(Scope.ExternalCRULoopBandwidth value)
        {
            var error = Model.UpdateExternalCRULoopBandwidth(value);
            if (error == ScopeError.None)
            {
                CRUControl.UpdateParentView();
                if (!Model.Data.CRUOnlyMode)
                    ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
            }
            return error;
        }

        public ScopeError UpdateExternalCRUAutoRelock(bool value)
        {
            // Auto-relock refreshes CRUControl itself rather than its parent view, and never
            // touches the waveform view.
            var error = Model.UpdateExternalCRUAutoRelock(value);
            if (error == ScopeError.None)
                CRUControl.UpdateView();
            return error;
        }

        #endregion
        #region ジッタ―設定

        public ScopeError UpdateTJMeasurementBER(Scope.JitterUpdateTargetType target, Scope.TJMeasurementBERType value)
        {
            var error = ScopeError.None;
            int tableindex;
            // Every target calls the same model-level update. The target only picks which
            // JitterGraphTbl entry is refreshed later: A gives 9, B 10, C 14, D 15, and Advanced
            // or any other value 8.
            switch (target)
            {
                case Scope.JitterUpdateTargetType.ChannelA:
                    error =Model.UpdateTJMeasurementBER(value);
                    tableindex = 9;
                    break;
                case Scope.JitterUpdateTargetType.ChannelB:
                    error = Model.UpdateTJMeasurementBER(value);
                    tableindex = 10;
                    break;
                case Scope.JitterUpdateTargetType.ChannelC:
                    error = Model.UpdateTJMeasurementBER(value);
                    tableindex = 14;
                    break;
                case Scope.JitterUpdateTargetType.ChannelD:
                    error = Model.UpdateTJMeasurementBER(value);
                    tableindex = 15;
                    break;
                case Scope.JitterUpdateTargetType.Advanced:
                default:
                    error = Model.UpdateTJMeasurementBER(value);
                    tableindex = 8;
                    break;
            }

            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();
                UpdateMeasurementItemView();
                // A measurement request for all channels is sent whether or not acquisition is
                // running; the branch below differs only in how graphs are handled.
                DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);

                // When stopped, results are recalculated from the held data and the chosen table
                // entry gets Control(3) then Control(2). When running, results for the target are
                // cleared instead.
                if(!Model.Running)
                {
                    Model.Data.JitterGraphManager.UpdateAllResultbyParamChange();
                    Model.Data.JitterGraphTbl[tableindex].GraphControl.Control(3);
                    Model.Data.JitterGraphTbl[tableindex].GraphControl.Control(2);
                }
                else
                {
                    JitterResultClear(target);
                }
            }
            return error;
        }

       

        public ScopeError UpdateFixedRJSelect(bool value)
        {
            var error = Model.UpdateFixedRJSelect(value);
            // On success the jitter setup dialog is refreshed. A new measurement is requested only
            // when acquisition and advanced jitter are both running; otherwise GraphandResultClear
            // discards graphs and results. The following setters repeat this shape.
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();
                UpdateMeasurementItemView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateFixedRJValue(double value)
        {
            var error = Model.UpdateFixedRJValue(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }

            }
            return error;
        }

        public ScopeError UpdateJitterCorrectionFactor(bool value)
        {
            var error = Model.UpdateJitterCorrectionFactor(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();
                UpdateMeasurementItemView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ExecutionResult UpdateDJScaleValue(Scope.ChannelType type, double scale)
        {
            // UpdateAll applies the value to each channel selected by type through its per-channel
            // model. Success is judged on the combined ErrorSummary, and the full ExecutionResult
            // is returned.
            var errors = Model.UpdateAll(
                (Scope.Channel ch, double value) => Model[ch].UpdateDJScaleValue(value), scale, type);
            if (errors.ErrorSummary.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }

            }
            return errors;
        }

        public ScopeError UpdateRJScaleValue(double value)
        {
            var error = Model.UpdateRJScaleValue(value);
            if (error.IsSuccess())
            {                
                MeasureSetupJitterDialog.UpdateView();
                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateRJrmsValue(double value)
        {
            var error = Model.UpdateRJrmsValue(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateJitterCrossingType(Scope.CrossingType value)
        {
            var error = Model.UpdateJitterCrossingType(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
               
            return error;
        }

        public ExecutionResult UpdateJitterManualCrossing(Scope.ChannelType type, int crossing)
        {
            // Same per-channel UpdateAll pattern as UpdateDJScaleValue, applied to the manual
            // crossing value.
            var errors = Model.UpdateAll(
                (Scope.Channel ch, int value) => Model[ch].UpdateJitterManualCrossing(value), crossing, type);
            if (errors.ErrorSummary.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Running && Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }              
            }
            return errors;
        }

        public ScopeError UpdateAdvancedPDJMeasurement(bool value)
        {
            var error = Model.UpdateAdvancedPDJMeasurement(value);

            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();
                // CurrentQuickMenu can be null; it is refreshed only when set.
                if (ScopeMainView.CurrentQuickMenu != null)
                {
                    ScopeMainView.CurrentQuickMenu.UpdateView();
                }

                // Unlike the setters above, the PDJ settings check only AdvancedJitterRunning, not
                // Model.Running, before requesting a measurement.
                if (Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateAdvancedPDJStandard(Scope.PDJStandardType value)
        {
            var error = Model.UpdateAdvancedPDJStandard(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateAdvancedPDJFilter(Scope.PDJFilterType value)
        {
            var error = Model.UpdateAdvancedPDJFilter(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();

                if (Model.Data.AdvancedJitterRunning)
                {
                    DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                }
                else
                {
                    GraphandResultClear();
                }
            }
            return error;
        }

        public ScopeError UpdateAdvancedJitterMeasureEdgeType(Scope.MeasureEdgeType value)
        {
            var error = Model.UpdateAdvancedJitterMeasureEdgeType(value);
            if (error.IsSuccess())
            {
                MeasureSetupJitterDialog.UpdateView();                

                // When stopped, the active graph image and all results are recalculated from held
                // data. DoUpdateAmpTime runs after every successful change, running or not.
                if (!Model.Running)
                {
                    Model.Data.JitterGraphManager.UpdateActiveGraphDataImage();
                    Model.Data.JitterGraphManager.UpdateAllResultbyParamChange();
                }

                MeasurementFunctions.DoUpdateAmpTime(ScopeMainView, this);
            }

            return error;
        }

        internal void GraphandResultClear()
        {
            // The coherent eye display is switched off in the model before every channel's display
            // is cleared.
            Model.AdvancedJitterCoherentEyeDisplay(false);

            ScopeMainView.ClearDisplay(Scope.Channels.AllChannels);            
        }

        public ScopeError UpdateAdvancedJitterPJCalculation(bool value)
        {
            var error = Model.UpdateAdvancedJitterPJCalculation(value);
            if (error.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();
                
                // Enabling also starts PatternSearchPJCalculation; disabling only refreshes the
                // views.
                if (value)
                {
                    PatternSearchPJCalculation();
                }
            }
            return error;
        }

        public ScopeError UpdateEstimatedRJPJHistogram(Scope.JitterUpdateTargetType target, bool value)
        {
            var error = ScopeError.None;
            int tableindex;

            // Channel targets update that channel's own model, while Advanced and any unlisted
            // target update the model-wide setting. Each target selects its JitterGraphTbl entry:
            // A gives 2, B 3, C 12, D 13, and otherwise 4.
            switch (target)
            {
                case Scope.JitterUpdateTargetType.ChannelA:
                    error = Model[Scope.Channel.A].UpdateEstimatedRJPJHistogram(value);
                    tableindex = 2;
                    break;
                case Scope.JitterUpdateTargetType.ChannelB:
                    error = Model[Scope.Channel.B].UpdateEstimatedRJPJHistogram(value);
                    tableindex = 3;
                    break;
                case Scope.JitterUpdateTargetType.ChannelC:
                    error = Model[Scope.Channel.C].UpdateEstimatedRJPJHistogram(value);
                    tableindex = 12;
                    break;
                case Scope.JitterUpdateTargetType.ChannelD:
                    error = Model[Scope.Channel.D].UpdateEstimatedRJPJHistogram(value);
                    tableindex = 13;
                    break;
                case Scope.JitterUpdateTargetType.Advanced:
                default:
                    error = Model.UpdateAdvancedEstimatedRJPJHistogram(value);
                    tableindex = 4;
                    break;
            }

            if (error.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();

                Model.Data.JitterGraphTbl[tableindex].GraphControl.Control(3);
                Model.Data.JitterGraphTbl[tableindex].GraphControl.Control(2);
            }

            return error;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramAllEdge(bool value)
        {
            var error = Model.UpdateAdvancedJitterDDJHistogramAllEdge(value);
            if (error.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();

                // The DDJ histogram all, rise and fall edge setters all refresh JitterGraphTbl
                // entry 5 with Control(3) then Control(2).
                Model.Data.JitterGraphTbl[5].GraphControl.Control(3);
                Model.Data.JitterGraphTbl[5].GraphControl.Control(2);
            }
            return error;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramRiseEdge(bool value)
        {
            var error = Model.UpdateAdvancedJitterDDJHistogramRiseEdge(value);
            if (error.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();

                Model.Data.JitterGraphTbl[5].GraphControl.Control(3);
                Model.Data.JitterGraphTbl[5].GraphControl.Control(2);
            }
            return error;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramFallEdge(bool value)
        {
            var error = Model.UpdateAdvancedJitterDDJHistogramFallEdge(value);
            if (error.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.JitterUpdateView();

                Model.Data.JitterGraphTbl[5].GraphControl.Control(3);
                Model.Data.JitterGraphTbl[5].GraphControl.Control(2);
            }
            return error;
        }

        #endregion
        #region PAM4設定

        public ScopeError UpdatePAM4SampleTiming(Scope.SampleTimingType value)
        {
            var error = Model.UpdatePAM4SampleTiming(value);
            if (error.IsSuccess())
            {
                // PAM4 settings redraw every channel and refresh the PAM4 setup dialog on success.
                // Linearity and eye-opening definitions also refresh the measurement item view.
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateEyeCenterType(Scope.EyeCenterType value)
        {
            var error = Model.UpdateEyeCenterType(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateLinearityDefinition(Scope.LinearityDefinitinoType value)
        {
            var error = Model.UpdateLinearityType(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                UpdateMeasurementItemView();
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateEyeOpeningDefinition(Scope.EyeOpeningDefinitionType value)
        {
            var error = Model.UpdateEyeOpeningDefinition(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                UpdateMeasurementItemView();
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateTargetSER(Scope.TargetSERType value)
        {
            var error = Model.UpdateTargetSER(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateTargetSERMantissa(double value)
        {
            var error = Model.UpdateTargetSERMantissa(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateTargetSERExponent(int value)
        {
            var error = Model.UpdateTargetSERExponent(value);
            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateOptimizeThreshold(bool value)
        {
            var error = ScopeError.NoChange;
            // The model update runs through ExecuteActionWithLock on MeasurementLock. error starts
            // as NoChange and keeps that value unless the lambda assigns one. View refreshes
            // happen after the locked section.
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                error = Model.UpdateOptimizeThreshold(value);
            });

            if(error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ScopeError UpdateOptimizeTDECQHistogram(bool value)
        {
            var error = ScopeError.NoChange;
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                error = Model.UpdateOptimizeTDECQHistogram(value);
            });

            if(error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return error;
        }

        public ExecutionResult UpdateReferenceEqualizer(Scope.ChannelType type, bool enabled)
        {
            ExecutionResult errors = null;
            // errors is assigned inside the locked lambda. Afterwards only the given channel type
            // is redrawn and MeasureDialog is refreshed.
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                errors = Model.UpdateAll(
                    (Scope.Channel ch, bool value) => Model[ch].UpdateReferenceEqualizer(value), enabled, type);
            });

            if (errors.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }
            return errors;
        }

        public ExecutionResult UpdateDisplayEqualizedWaveform(Scope.ChannelType type, bool enabled)
        {
            ExecutionResult errors = null;
            // The per-channel update runs inside DoMeasurementDrawView. On success,
            // SetRedrawGNDBitmapRequest is called in that same callback; channel colour controls
            // and layout are refreshed afterwards.
            DoMeasurementDrawView(() =>
            {
                errors = Model.UpdateAll(
                    (Scope.Channel ch, bool value) => Model[ch].UpdateDisplayEqualizedWaveform(value), enabled, type);
                if (errors.ErrorSummary.IsSuccess())
                    Model.SetRedrawGNDBitmapRequest();
            });
            //Eye波形View更新
            if (errors.ErrorSummary.IsSuccess())
            {
                ScopeMainView.UpdateViewControlRelateChannelColor();
                LayoutPresenter.UpdateLayout();
            }
            return errors;
        }

        public ScopeError RunCalculateEqualizerTap(Scope.ChannelType channelType, Scope.TaskWaitType waitType,
            Scope.TaskCompleteType taskCompleteType = Scope.TaskCompleteType.None, bool[] aquisitionMorePattern = null)
        {
            // A null array is replaced with four false flags.
            if (aquisitionMorePattern == null)
            {
                aquisitionMorePattern = new[] { false, false, false, false };
            }

            // CaclulateTapChannel reduces channelType to the channels to calculate. An empty set
            // returns CanNotSet before any data is built.
            var targetChannels = CaclulateTapChannel(channelType);
            if (targetChannels == Scope.Channels.None) return ScopeError.CanNotSet;

            // The data objects are built on the calling thread before any task starts. The array
            // is indexed by channel value and sized for every channel, so entries for non-target
            // channels stay null.
            var dataModel = new TDECQTapBackgroundData(Model);

            var channels = new TDECQTapBackgroundChannelData[Scope.ChannelArray.Length];
            foreach (var ch in targetChannels.ToChannelList())
            {
                channels[(int)ch] = new TDECQTapBackgroundChannelData(Model[ch], dataModel);
            }

            // WaitCompleted runs the calculation synchronously and returns its error. Any other
            // wait type starts a background task for the target channels and returns None at once,
            // discarding the task's own result.
            if (waitType == Scope.TaskWaitType.WaitCompleted)
            {
                return CalculateEqualizerTapAction(targetChannels, channelType, channels, taskCompleteType,
                    aquisitionMorePattern);

            }
            else
            {
                StartBackgroundTask(targetChannels, () =>
                {
                    CalculateEqualizerTapAction(targetChannels, channelType, channels, taskCompleteType,
                        aquisitionMorePattern);
                });

                return ScopeError.None;
            }
        }
        #endregion
    }
}
