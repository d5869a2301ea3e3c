/*
 * Runs an oscilloscope autoscale on the view's thread: it scales the vertical axis, the horizontal
 * delay or both, and can optionally detect the clock divide ratio. It locks every channel's
 * measurement request lock, stops running measurements and saves the current settings, then forces
 * Eye sampling and runs the firmware autoscale. It then takes one-shot samples through callbacks
 * that fill local buffers, derives scale, offset and delay from them, and restores the saved
 * sampling mode, filters, tracking and channel math. The finally block always turns off one-shot
 * mode, releases the locks and re-enables the UI, so the locks are entered and exited on the same
 * thread.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        /// <summary>
        /// The autoScaleType argument selects the work: XScale skips the firmware autoscale and
        /// keeps the old scales, YScale keeps the old bit scale and skews, and BothScales is the
        /// only type that can run divide-ratio detection.
        /// </summary>
        public void RunAutoScale(Scope.AutoScaleType autoScaleType)
        {
            // Off the view's thread, the method calls itself again through Invoke with the same
            // argument and returns, so all the model and view calls below run on the view's
            // thread.
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action<Scope.AutoScaleType>(RunAutoScale), autoScaleType);
                return;
            }
            // The finally block below undoes the flag, the UI lock-out and the monitors set up at
            // the start of this block, even if a step throws.
            try
            {
                // This flag stays true for the whole run and is cleared only in the finally block.
                Model.Data.IsAppTriggerChanging = true;
                UpdateUIDisabled(true);
                // The view is refreshed right after the controls are disabled, so the disabled
                // state shows before the long sampling steps start.
                ScopeMainView.UpdateView();

                foreach (var ch in Scope.ChannelArray)
                {
                    // Each lock is held until the finally block. Monitor is re-entrant on one
                    // thread, so the StartMeasurement calls below can run while these locks are
                    // held.
                    Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
                }

                // The returned channel set records which channels were measuring. The end of the
                // method uses it to restart those channels and to refresh the others.
                var measurementFlag = StopAndClearMeasurement(Scope.Channels.AllChannels);

                // These snapshots are taken before any setting is changed, because the steps below
                // overwrite the live values and later branches restore them from these locals.
                var currentChannel = Model.Data.InnerActiveChannel;
                var currentSamplingMode = Model.Data.SamplingMode;
                var currentNumberOfSamples = Model.Data.NumberOfSamples;
                var maxNumberOfSamples = Model.Data.Firmware.MaximumNumberOfSamples;
                var histogramY1 = Model.Data.HistogramY1;
                var histogramY2 = Model.Data.HistogramY2;
                var isScaleOffsetTracking = Model.Data.ScaleOffsetTrackingEnabled;
                var isChannelMath = Model.Data.ChannelMathEnabled;
                var clockRate = (uint)Model.Data.ClockRate;
                var clockFrequencyMultiplier = Model.Data.Firmware.ClockFrequencyMultiplier;
                var bitScale = Model.Data.BitScale;
                var isFastCoherentEyeMode = Model.Data.IsFastCoherentEyeMode;
                var isDataClockTrackingPPG = Model.Data.DataClockTrackingEnabled && Model.Data.DataClockTrackingSource == Scope.TrackingSource.PPG;
                // Detection runs only for BothScales with auto-detect on, and only when data clock
                // tracking is off or uses the PPG source.
                bool isDivideRatioAutoDetect = autoScaleType == Scope.AutoScaleType.BothScales && Model.Data.AutoDetectDivideRatioEnabled && (!Model.Data.DataClockTrackingEnabled || isDataClockTrackingPPG);

                // The per-channel arrays are indexed with (int)channel, so the A, B, C, D order
                // must match the channel enum values.
                var previousScale = new uint[]
                {
                    Model.Data[Scope.Channel.A].Scale, Model.Data[Scope.Channel.B].Scale, Model.Data[Scope.Channel.C].Scale, Model.Data[Scope.Channel.D].Scale
                };
                var previousScaleOffset = new int[]
                {
                    Model.Data[Scope.Channel.A].ScaleOffset, Model.Data[Scope.Channel.B].ScaleOffset, Model.Data[Scope.Channel.C].ScaleOffset, Model.Data[Scope.Channel.D].ScaleOffset
                };
                // Limits are converted from UI scale units with ConvertFromUIScale so that they
                // can be compared directly with the yScale values from CalculateAutoScale.
                var scaleMin = new uint[]
                {
                    ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.A].UIScaleMin), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.B].UIScaleMin), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.C].UIScaleMin), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.D].UIScaleMin)
                };
                var scaleOffsetMin = new int[]
                {
                    Model.Data[Scope.Channel.A].ScaleOffsetMin, Model.Data[Scope.Channel.B].ScaleOffsetMin, Model.Data[Scope.Channel.C].ScaleOffsetMin, Model.Data[Scope.Channel.D].ScaleOffsetMin
                };
                var scaleOffsetMax = new int[]
                {
                    Model.Data[Scope.Channel.A].ScaleOffsetMax, Model.Data[Scope.Channel.B].ScaleOffsetMax, Model.Data[Scope.Channel.C].ScaleOffsetMax, Model.Data[Scope.Channel.D].ScaleOffsetMax
                };
                var scaleMax = new uint[]
                {
                    ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.A].UIScaleMax), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.B].UIScaleMax), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.C].UIScaleMax), ScopeCalculator.ConvertFromUIScale(Model.Data[Scope.Channel.D].UIScaleMax)
                };
                var filter = new Scope.Filter[]
                {
                    Model.Data[Scope.Channel.A].Filter, Model.Data[Scope.Channel.B].Filter, Model.Data[Scope.Channel.C].Filter, Model.Data[Scope.Channel.D].Filter
                };
                var bandwidth = new double[]
                {
                    Model.Data[Scope.Channel.A].Bandwidth, Model.Data[Scope.Channel.B].Bandwidth, Model.Data[Scope.Channel.C].Bandwidth, Model.Data[Scope.Channel.D].Bandwidth
                };
                var currentSamplingRateType = Model.Data.SamplingRateType;
                // Delays are saved in UI and turned back into picoseconds with ConvertToPS only
                // after the clock and bit rate may have changed.
                var previousDelayUI = new double[]
                {
                    Model.Data.ConvertToUI(Model.Data[Scope.Channel.A].Delay),
                    Model.Data.ConvertToUI(Model.Data[Scope.Channel.B].Delay),
                    Model.Data.ConvertToUI(Model.Data[Scope.Channel.C].Delay),
                    Model.Data.ConvertToUI(Model.Data[Scope.Channel.D].Delay)
                };

                // The active channel always goes last, even when it is disabled. For example, with
                // C active, A and C enabled and math on with B disabled, the list is A, B, C.
                var autoScaleChannelList = new List<Scope.Channel>();
                foreach (var index in Scope.ChannelArray)
                {
                    if (Model.Data[index].Enabled && index != currentChannel)
                        autoScaleChannelList.Add(index);
                }
                if (!Model.Data[Scope.Channel.B].Enabled && isChannelMath)
                    autoScaleChannelList.Add(Scope.Channel.B);
                autoScaleChannelList.Add(currentChannel);

                // This ORs each listed channel's flag into one mask for the multi-channel firmware
                // and measurement calls.
                var executionChannels = Scope.Channels.None;
                foreach (var ch in autoScaleChannelList)
                {
                    executionChannels |= ch.ToChannels();
                }

                Model.UpdateScaleOffsetTrackingEnabled(false);
                // The && binds tighter than ||, so clock acquisition is skipped for a non-PPG data
                // clock tracking source, or for any type other than BothScales.
                if (Model.Data.DataClockTrackingEnabled && !isDataClockTrackingPPG
                    ||
                        autoScaleType != Scope.AutoScaleType.BothScales)
                {
                    Model.Data.Firmware.AutoscaleSkipAcquireClock = true;
                }
                else
                {
                    Model.Data.Firmware.AutoscaleSkipAcquireClock = false;
                }
                // Channel math is switched off here and enabled again near the end if it was on.
                UpdateChannelMathEnabled(false);
                // Digital filters on the listed channels are replaced by their base filter for the
                // measurement. The original filters stay in filter[], which the coherent-eye
                // branches use to reapply them.
                foreach (var index in autoScaleChannelList)
                {
                    if (ScopeChannelData.IsDigitalFilter(filter[(int)index]))
                    {
                        var parameter = new FilterParameter(filter[(int)index], bandwidth[(int)index]);
                        Model[index].UpdateFilter(ScopeChannelData.GetBasedFilter(parameter));
                    }
                }
                // All autoscale sampling is done in Eye mode. The saved sampling mode decides
                // which mode is restored afterwards.
                Model.UpdateSamplingMode(Scope.SamplingMode.Eye);

                // The firmware autoscale runs only for a Y-axis type and only when the active
                // channel is enabled.
                if (autoScaleType != Scope.AutoScaleType.XScale && Model.Data[currentChannel].Enabled)
                {
                    Model.Data.SamplingRate.UpdateSamplingRateTypeSampling();
                    Model.Data.Firmware.Autoscale(executionChannels);
                }

                var targetChannel = currentChannel;
                var isAluminationDivideRatio = false;
                // The firmware clock frequency is divided by 100.0 before the comparison and
                // written back as clockRate * 100u. Without detection, a value above MaxDataRate /
                // multiplier is rejected; for example, with a limit of 64 and a multiplier of 2, a
                // measured 40 exceeds 32.
                var measuredClockFrequency = Model.Data.Firmware.ClockFrequency / 100.0;
                if (!isDivideRatioAutoDetect && measuredClockFrequency > Model.Data.MaxDataRate / (double)Model.Data.Firmware.ClockFrequencyMultiplier)
                {
                    // This flag makes later steps keep the old pulse bit scale, skip channel math
                    // tuning and restore the saved scales, bit scale and skews.
                    isAluminationDivideRatio = true;
                    Model.Data.Firmware.ClockFrequency = clockRate * 100u;
                    foreach (var index in autoScaleChannelList)
                    {
                        Model.Data[index].Scale = previousScale[(int)index];
                        Model.Data[index].ScaleOffset = previousScaleOffset[(int)index];
                    }
                    // The view's handle is passed as the owner of the message box.
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle,
                        "Autoscale results in an invalid Bit Rate - please check the Divide Ratio.",
                        "Scope Autoscale", 0);
                }
                else
                {
                    // On non-electrical channels the remaining offset for the saved filter is
                    // taken off, with a floor only. For example, offset 100, remainder 30 and
                    // minimum 80 give 70, which is raised to 80.
                    foreach (var index in autoScaleChannelList)
                    {
                        if (!Model.Data[index].IsElectrical)
                        {
                            var scaleOffset = Model.Data[index].ScaleOffset;
                            var parameter = new FilterParameter(filter[(int)index], bandwidth[(int)index]);
                            scaleOffset -= (int)Model.Data[index].CalcRemainOffsetFunc(parameter);
                            if (scaleOffset < scaleOffsetMin[(int)index]) scaleOffset = scaleOffsetMin[(int)index];
                            Model.Data[index].ScaleOffset = scaleOffset;
                        }
                    }
                    if (isDivideRatioAutoDetect)
                    {
                        bool isCloseEye;
                        ushort divideRatio;
                        if (!Model.Data[currentChannel].Enabled)
                        {
                            isCloseEye = true;
                            divideRatio = 0;
                        }
                        else
                        {
                            // We do not use bitScale * 2 in here intentionally.
                            Model.Data.BitScale = 1;
                            // There may be eye-opening cases with 0.5UI openings, 
                            // But since 0.5UI opening is not accurate, set 0.5UI to not open. 
                            Model.Data.DivideRatio = 2;
                            // The callback fills this buffer with the pixel database of the active
                            // channel's displayed equalizer waveform when the one-shot sample
                            // completes.
                            int[,] pixelDBAutoDetectBuffer = null;
                            Action<MeasurementData, Scope.Channel> assignW =
                                (MeasurementData data, Scope.Channel ch) =>
                                {
                                    var scopeEqualizer = Model[ch].DisplayEqualizerWaveform;
                                    pixelDBAutoDetectBuffer = data[ch][scopeEqualizer].SamplingPixelData;
                                };
                            // One-shot sampling on the target is capped at 65536 samples into a
                            // pixel database 1000 wide with the standard sampling height. The
                            // sample count setting is disabled until the run ends.
                            Model[targetChannel].UpdateSamplingOnceExecutedMode(true);
                            Model.Data[targetChannel].SamplingOnceLimitActualCount = 65536u;
                            Model.Data[targetChannel].SamplingOncePixelDBSize = new Size(1000, Scope.SamplingDataSize.Height);
                            Model.Data[targetChannel].SamplingOnceWaveformAction = assignW;
                            Model.Data.NumberOfSamplesDisabled = true;
                            // The run is started on one channel and polled in 1 ms sleeps until
                            // that channel stops.
                            StartMeasurement(targetChannel.ToChannels());
                            while (Model[targetChannel].Running)
                                Thread.Sleep(1);

                            Model.Data.NumberOfSamplesDisabled = false;

                            // If no one-shot waveform was captured, the eye counts as closed and
                            // no ratio is estimated.
                            isCloseEye = !Model[targetChannel].IsExistsSamplingOnceWaveformData;
                            if (isCloseEye)
                            {
                                divideRatio = 0;
                            }
                            else
                            {
                                // Search Data Clock BitRate,
                                // and estimate the divide ratio.
                                var estimateUI = SearchDivideRatioPAM4(pixelDBAutoDetectBuffer,
                                    Model.Data[targetChannel].SignalType.IsNRZ());
                                // The estimate is narrowed to ushort and then doubled; for
                                // example, an estimate of 4 gives a divide ratio of 8.
                                divideRatio = (ushort)estimateUI;

                                divideRatio *= 2;
                            }
                            if (Model.Data.SaveImageDivideRatioDetect)
                            {
                                var clockRateStr = (int)Model.Data.ClockRate;
                                var fileFullPath =
                                    $"{clockRateStr}_{DateTime.Now.ToString("yyyyMMddHHmmssffffff")}" +
                                    "_" + targetChannel + ".png";
                                // This path replaces the timestamped name built just above. The
                                // PNG and CSV get fixed desktop names per channel, so a later
                                // detection on the same channel overwrites them.
                                fileFullPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                                     + "\\DivideRatioDetectWaveform_Ch" + targetChannel + ".png";
                                SaveImagePixelDB(pixelDBAutoDetectBuffer, fileFullPath);
                                fileFullPath
                                    = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                                     + "\\DivideRatioDetectWaveform_Ch" + targetChannel + ".csv";
                                SaveImagePixelDBtoCSV(pixelDBAutoDetectBuffer, fileFullPath);
                            }

                            // The detection pixel database is passed to the pixel DB logger
                            // whether or not the image files were saved.
                            ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.DivideRatioDetect,
                                (textWriter, delimiter) =>
                                {
                                    ScopeLogFormat.WriteSampleCountAverage(textWriter, delimiter, Model,
                                        targetChannel.ToChannels());
                                    var buf = ScopeLogFormat.GetShortChannelHeader(targetChannel);
                                    ScopeLogFormat.WritePixelDBText(textWriter, delimiter, buf, pixelDBAutoDetectBuffer,
                                        isWaveFormHeader: true);
                                });
                        }
                        // Closed eyes use the multiplier; otherwise the ratio is rounded. A result
                        // whose product with ConvertFrequencyToClockRate exceeds MaxDataRate also
                        // falls back; for example, 8 × 10 = 80 > 64.
                        var roundOffDivideRatio = isCloseEye ? clockFrequencyMultiplier : Model.RoundOffDetectParamater(divideRatio);
                        Model.Data.DivideRatio =
                            (roundOffDivideRatio * Model.Data.ConvertFrequencyToClockRate) > Model.Data.MaxDataRate ? clockFrequencyMultiplier : roundOffDivideRatio;
                        // Data clock tracking is turned back on when its source is PPG.
                        if (isDataClockTrackingPPG)
                            UpdateDataClockTrackingEnabled(true);
                    }
                    else
                    {
                        // Without detection, the divide ratio is always the firmware clock
                        // frequency multiplier.
                        Model.Data.DivideRatio = clockFrequencyMultiplier;
                    }
                    // ClockRate and DataRate are read from the model's conversion properties only
                    // after DivideRatio and BitScale have their final values.
                    Model.Data.BitScale = 2;
                    Model.Data.ClockRate = Model.Data.ConvertFrequencyToClockRate;
                    Model.Data.DataRate = Model.Data.ConvertFrequencyToBitRate;

                    // The Eye mode forced earlier is replaced by coherent eye with its saved rate
                    // type. Fast mode reapplies the saved digital filters; the other mode restores
                    // the sample count.
                    if (currentSamplingMode.IsCoherentEyeMode())
                    {
                        Model.UpdateSamplingMode(Scope.SamplingMode.CoherentEye);
                        Model.Data.SamplingRate.UpdateSamplingRateType(currentSamplingRateType);
                        if (isFastCoherentEyeMode)
                        {
                            foreach (var index in Scope.ChannelArray)
                            {
                                if (ScopeChannelData.IsDigitalFilter(filter[(int)index]))
                                {
                                    Model[index].UpdateFilter(filter[(int)index]);
                                }
                            }
                        }
                        else
                        {
                            Model.Data.NumberOfSamples = currentNumberOfSamples;
                        }
                    }

                    //Precision Trigger enable/disable
                    if (currentSamplingMode.IsEyeMode() || currentSamplingMode.IsCoherentEyeMode())
                    {
                        // The free-running and wrong-input state is copied from the firmware. If
                        // UpdateEnabled returns false while precision trigger is still enabled,
                        // the slew rate is reset.
                        if (Model.Data.IsSettingPrecissionTrigger())
                        {
                            Model.Data.FreeRunning = Model.Data.Firmware.IsTriggerFreeRunning;
                            Model.Data.TriggerWrongInput = Model.Data.Firmware.TriggerWrongInput;
                            if (!Model.Data.PrecisionTrigger.UpdateEnabled() && Model.Data.PrecisionTrigger.Enabled)
                            {
                                Model.Data.PrecisionTrigger.ResetSlewRate();
                            }
                        }
                    }

                    //Restore Trigger Settings
                    if (!Model.Data.Firmware.IsTriggerFreeRunning && Model.Data.Firmware.TriggerUpdating)
                    {
                        // While the firmware trigger is not free running, a pending trigger update
                        // is cleared and the firmware is forced to apply its settings.
                        Model.Data.Firmware.TriggerUpdating = false;
                        Model.Data.Firmware.ForceUpdate();
                    }

                    if (!Model.Data.OnlyDetectDivideRatioParameter)
                    {
                        // Both arrays are indexed by (int)channel. Only the listed channels get a
                        // sample list, and the callback fills it.
                        var sampleListChannelArray = new List<double[]>[Scope.ChannelArray.Length];
                        var phaseFactorChannelArray = new IPhaseFactor[Scope.ChannelArray.Length];
                        // Each callback adds that channel's executing samples for the filtered
                        // step of its displayed equalizer; when the callback runs several times,
                        // the last phase factor is kept.
                        Action<MeasurementData, Scope.Channel> assignW =
                            (MeasurementData data, Scope.Channel ch) =>
                        {
                            var step = Model[ch].DisplayEqualizerWaveform.ToFilteredStep();
                            sampleListChannelArray[(int)ch].Add(data[ch].ExecutingSampleData[step]);
                            phaseFactorChannelArray[(int)ch] = data[ch][step].PhaseFactorForWaveform;
                        };

                        foreach (var ch in autoScaleChannelList)
                        {
                            Model.Data[ch].Delay = 0.0;
                            Model[ch].UpdateSamplingOnceExecutedMode(true);
                            Model.Data[ch].SamplingOnceWaveformAction = assignW;
                            sampleListChannelArray[(int)ch] = new List<double[]>();
                        }

                        // All listed channels run together, and the wait polls the model's overall
                        // Running flag rather than each channel.
                        StartMeasurement(executionChannels);

                        while (Model.Running)
                            Thread.Sleep(1);

                        // Closed *false*, Opened *true*
                        var isExistsWaveform = Model[targetChannel].IsExistsSamplingOnceWaveformData;

                        // In fast coherent eye mode, each channel is scaled from its first sample
                        // array. yScale is divided by 6 and clamped; for example, 1200 becomes 200
                        // and is then held within scaleMin and scaleMax.
                        if (isFastCoherentEyeMode)
                        {
                            foreach (var ch in autoScaleChannelList)
                            {
                                if (sampleListChannelArray[(int)ch].Count != 0)
                                {
                                    var result =
                                        MeasurementFunctions.CalculateAutoScale(
                                            sampleListChannelArray[(int)ch].First());
                                    result.yScale /= 6;

                                    if (result.yScale < scaleMin[(int)ch])
                                        result.yScale = scaleMin[(int)ch];
                                    if (result.yScale > scaleMax[(int)ch])
                                        result.yScale = scaleMax[(int)ch];
                                    if (result.yOffset < scaleOffsetMin[(int)ch])
                                        result.yOffset = scaleOffsetMin[(int)ch];
                                    if (result.yOffset > scaleOffsetMax[(int)ch])
                                        result.yOffset = scaleOffsetMax[(int)ch];
                                    Model.Data[ch].Scale = result.yScale;
                                    Model.Data[ch].ScaleOffset = result.yOffset;
                                }
                            }

                            // The background data is built from the model after the new scales are
                            // written. Each channel's pixel database is cleared and rebuilt from
                            // the collected samples, which the pixel-database autoscale below then
                            // reads.
                            var backgroundData = new AutoScaleBackgroundData(Model);
                            foreach (var ch in autoScaleChannelList)
                            {
                                if (sampleListChannelArray[(int)ch].Count != 0)
                                {
                                    var buf = sampleListChannelArray[(int)ch].ToArray();
                                    var phaseFactor = phaseFactorChannelArray[(int)ch];
                                    var scopeEqualizer = Model[ch].DisplayEqualizerWaveform;
                                    var pixelDB = Model.Result[ch][scopeEqualizer].SamplingPixelData;
                                    SamplingDataFunctions.PixelDBClear(pixelDB);
                                    ScopeModel.CreatePixelDBfromSamplingData(backgroundData, backgroundData[ch], buf, pixelDB, phaseFactor);
                                }
                            }
                        }

                        // The saved delays are restored and one-shot mode is ended for each listed
                        // channel before the pixel-database results are used.
                        foreach (var ch in autoScaleChannelList)
                        {
                            Model.Data[ch].Delay = Model.Data.ConvertToPS(previousDelayUI[(int)ch]);
                            Model[ch].UpdateSamplingOnceExecutedMode(false);
                        }

                        // The pixel database is logged, then each channel's autoscale result is
                        // clamped to the saved limits. Y values are applied unless the type is
                        // XScale, and delays unless the type is YScale.
                        if (isExistsWaveform)
                        {
                            ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.AutoScaleEye, (textWriter, delimiter) =>
                            {
                                ScopeLogFormat.WriteSampleCountAverage(textWriter, delimiter, Model, executionChannels);
                                ScopeLogFormat.WritePixelDBText(textWriter, delimiter, Model, executionChannels);
                            });
                            foreach (var ch in autoScaleChannelList)
                            {
                                var scopeEqualizer = Model[ch].DisplayEqualizerWaveform;
                                var result = MeasurementFunctions.CalculateAutoScale(
                                    Model.Result[ch][scopeEqualizer].SamplingPixelData, this, ch);

                                if (result.yScale < scaleMin[(int)ch])
                                    result.yScale = scaleMin[(int)ch];
                                if (result.yScale > scaleMax[(int)ch])
                                    result.yScale = scaleMax[(int)ch];
                                if (result.yOffset < scaleOffsetMin[(int)ch])
                                    result.yOffset = scaleOffsetMin[(int)ch];
                                if (result.yOffset > scaleOffsetMax[(int)ch])
                                    result.yOffset = scaleOffsetMax[(int)ch];
                                if (autoScaleType != Scope.AutoScaleType.XScale)
                                {
                                    Model.Data[ch].Scale = result.yScale;
                                    Model.Data[ch].ScaleOffset = result.yOffset;
                                }
                                if (autoScaleType != Scope.AutoScaleType.YScale)
                                {
                                    // With pattern search in an eye mode, only the active
                                    // channel's time offset goes to the firmware bit offset, and
                                    // every listed delay is zeroed. Pulse mode also zeroes the
                                    // delay; the other modes take the measured delay.
                                    if (Model.Data.PatternSearchEnable)
                                    {
                                        if (currentSamplingMode.IsEyeMode() || currentSamplingMode.IsCoherentEyeMode())
                                        {
                                            if (ch == Model.Data.InnerActiveChannel)
                                                Model.Data.FirmwareBitOffset = result.TimeOffset;
                                        }
                                        Model.Data[ch].Delay = 0.0;
                                    }
                                    else if (currentSamplingMode.IsPulseMode())
                                    {
                                        Model.Data[ch].Delay = 0.0;
                                    }
                                    else
                                    {
                                        Model.Data[ch].Delay = result.Delay;
                                    }
                                }
                            }
                        }
                    }
                }

                // Tracking is turned back on only if it was enabled before the run.
                if (isScaleOffsetTracking)
                {
                    Model.UpdateScaleOffsetTrackingEnabled(isScaleOffsetTracking);
                }

                // Pulse mode is restored with its sample count and rate type. Unless the type is
                // YScale or the divide ratio was rejected, the bit scale is set to 50 for patterns
                // of 128 or more and to 20 otherwise; for example, 127 gives 20.
                if (currentSamplingMode.IsPulseMode())
                {
                    Model.UpdateSamplingMode(Scope.SamplingMode.Pulse);
                    Model.Data.NumberOfSamples = currentNumberOfSamples;
                    Model.Data.SamplingRate.UpdateSamplingRateType(currentSamplingRateType);
                    if (autoScaleType != Scope.AutoScaleType.YScale && !isAluminationDivideRatio)
                    {
                        if (Model.Data.PatternLength >= 128)
                            Model.UpdateBitScale(50);
                        else
                            Model.UpdateBitScale(20);
                    }
                }
                else if (currentSamplingMode.IsCoherentEyeMode() && isAluminationDivideRatio)
                {
                    Model.UpdateSamplingMode(Scope.SamplingMode.CoherentEye);
                    Model.Data.SamplingRate.UpdateSamplingRateType(currentSamplingRateType);
                    if (isFastCoherentEyeMode)
                    {
                        foreach (var index in Scope.ChannelArray)
                        {
                            if (ScopeChannelData.IsDigitalFilter(filter[(int)index]))
                                Model[index].UpdateFilter(filter[(int)index]);
                        }
                    }
                    else
                    {
                        Model.Data.NumberOfSamples = currentNumberOfSamples;
                    }
                }

                // Channel math is always re-enabled when it was on. Its delay and scale are tuned
                // only with channel A enabled, a valid divide ratio and detect-only mode off.
                if (isChannelMath)
                {
                    UpdateChannelMathEnabled(true);

                    if (Model.Data[Scope.Channel.A].Enabled && !isAluminationDivideRatio && !Model.Data.OnlyDetectDivideRatioParameter)
                    {
                        // This places A's new delay within ±half the bit scale and keeps A−B at
                        // its saved value. For example, with saved A 0.3 and B 0.1 UI, a bit scale
                        // of 2 and an input of 1.7 UI, the difference is 1.5, which becomes 0.5
                        // with A at 0.7 UI.
                        Action<double> setChannelMath = (double chADelay) =>
                        {
                            var previousDelayDiffUI = previousDelayUI[0] - previousDelayUI[1];
                            var halfBitScale = Model.Data.BitScale / 2.0;
                            var afterDelayUI = Model.Data.ConvertToUI(chADelay);
                            var afterDelayDiffUI = afterDelayUI - previousDelayDiffUI;
                            for (; afterDelayDiffUI < -halfBitScale; ++afterDelayDiffUI)
                                afterDelayUI++;
                            for (; afterDelayDiffUI > halfBitScale; --afterDelayDiffUI)
                                afterDelayUI--;
                            while (afterDelayUI < -halfBitScale)
                                afterDelayUI += Model.Data.BitScale;
                            while (afterDelayUI > halfBitScale)
                                afterDelayUI -= Model.Data.BitScale;
                            Model.Data[Scope.Channel.A].Delay =
                                                Model.Data.ConvertToPS(afterDelayUI);
                            Model.Data[Scope.Channel.B].Delay =
                                    Model.Data.ConvertToPS(afterDelayDiffUI);
                        };
                        if (autoScaleType != Scope.AutoScaleType.YScale && !Model.Data.PatternSearchEnable)
                        {
                            if (currentSamplingMode.IsEyeMode())
                            {
                                // Channel-to-Channel Jitter don't have measure func of eye,
                                // When measurement eye, it has dij measurement function equivalent to it.
                                Model.Data[Scope.Channel.B].Delay = Model.Data[Scope.Channel.A].Delay;
                            }
                            else if (currentSamplingMode.IsCoherentEyeMode())
                            {
                                // Coherent eye first realigns A to zero delay and keeps the saved
                                // A−B difference.
                                setChannelMath(0.0);
                            }
                        }

                        // The math offset is reset and the scale is set to 0.2 times channel A's
                        // external attenuation gain. Pulse mode briefly switches to Eye, and all
                        // channels are sampled with A in one-shot mode to compute the math Y scale
                        // from A's pixel database.
                        if (autoScaleType != Scope.AutoScaleType.XScale)
                        {
                            Model.ChannelMathOffset = 0;
                            Model.ChannelMathScale = 0.2 * Model.Data[Scope.Channel.A].ExternalAttenuationGain;
                            if (currentSamplingMode.IsPulseMode())
                                Model.UpdateSamplingMode(Scope.SamplingMode.Eye);
                            Model[Scope.Channel.A].UpdateSamplingOnceExecutedMode(true);
                            StartMeasurement(Scope.Channels.AllChannels);
                            while (Model.Running)
                                Thread.Sleep(1);

                            Model[Scope.Channel.A].UpdateSamplingOnceExecutedMode(false);
                            var scopeEqualizer = Model[Scope.Channel.A].DisplayEqualizerWaveform;
                            if (autoScaleType != Scope.AutoScaleType.XScale)
                                MeasurementFunctions.CalculateAutoScaleChannelMathYScale(
                                    Model.Result[Scope.Channel.A][scopeEqualizer].SamplingPixelData,
                                    Model);

                            // In coherent eye mode, the delay measured on A's pixel database
                            // replaces the zero-delay alignment done before sampling.
                            if (autoScaleType != Scope.AutoScaleType.YScale && !Model.Data.PatternSearchEnable && currentSamplingMode.IsCoherentEyeMode())
                            {
                                var result =
                                    MeasurementFunctions.CalculateAutoScale(
                                        Model.Result[Scope.Channel.A][scopeEqualizer].SamplingPixelData, this,
                                        Scope.Channel.A);
                                setChannelMath(result.Delay);
                            }

                            // Pulse mode is restored after this extra Eye sampling, with its saved
                            // sample count and rate type.
                            if (currentSamplingMode.IsPulseMode())
                            {
                                Model.UpdateSamplingMode(Scope.SamplingMode.Pulse);
                                Model.Data.NumberOfSamples = currentNumberOfSamples;
                                Model.Data.SamplingRate.UpdateSamplingRateType(currentSamplingRateType);
                            }
                        }
                    }
                }

                // The saved scales and offsets are restored on all four channels for a rejected
                // ratio, an XScale-only run or detect-only mode.
                if (isAluminationDivideRatio || autoScaleType == Scope.AutoScaleType.XScale ||
                    Model.Data.OnlyDetectDivideRatioParameter)
                {
                    foreach (var index in Scope.ChannelArray)
                    {
                        Model.UpdateScale(index, previousScale[(int)index]);
                        Model.UpdateScaleOffset(index, previousScaleOffset[(int)index]);
                    }
                }

                // The saved bit scale is restored, and each channel's skew is set from its saved
                // UI delay, for a rejected ratio, a YScale-only run or detect-only mode.
                if (isAluminationDivideRatio || autoScaleType == Scope.AutoScaleType.YScale ||
                    Model.Data.OnlyDetectDivideRatioParameter)
                {
                    Model.UpdateBitScale(bitScale);
                    foreach (var index in Scope.ChannelArray)
                    {
                        Model[index].UpdateSkew(Model.Data.ConvertToPS(previousDelayUI[(int)index]));
                    }
                }
                if (currentSamplingMode.IsCoherentEyeMode())
                {
                    // In coherent eye mode the saved sample count is written through the parameter
                    // object.
                    Model.Data.GetParameter(ScopeParameterID.NumberOfSamples).SetValue(currentNumberOfSamples);
                }

                if (currentSamplingMode.IsPulseMode())
                {
                    // In pulse mode, the precision trigger's slew rate is reset if the trigger is
                    // enabled.
                    if (Model.Data.PrecisionTrigger.Enabled)
                        Model.Data.PrecisionTrigger.ResetSlewRate();
                }

                // The saved histogram Y positions are restored and the Y parameter views are
                // refreshed from the amplitude.
                Model.UpdateHistogramY1(histogramY1);
                Model.UpdateHistogramY2(histogramY2);
                UpdateYParameterViewsFromAmplitude();

                var isMeasurementRequested = false;
                if (currentSamplingMode.IsEyeMode() || currentSamplingMode.IsCoherentEyeMode())
                {
                    if (!Model.Data.OnlyDetectDivideRatioParameter)
                    {
                        // The ~ operator sets every bit outside the saved set, including the sign
                        // bit, which the int.MaxValue mask clears. Channels that were idle get
                        // clear and reuse requests, and channels that were measuring are started
                        // again.
                        var restoreMeasurementFlag = ~measurementFlag & (Scope.Channels)int.MaxValue;
                        UpdateMeasurementStateRequest(restoreMeasurementFlag,
                            Scope.MeasurementStateRequest.ClearRequest |
                            Scope.MeasurementStateRequest.ReuseSamplingRequest |
                            Scope.MeasurementStateRequest.ReuseFilteredDataFlag);
                        if(measurementFlag != Scope.Channels.None)
                            StartMeasurement(measurementFlag);
                        isMeasurementRequested = true;
                    }
                }

                // Pulse mode and detect-only mode get here. Channels that were measuring leave
                // one-shot mode, and every other channel gets a one-shot run capped at 3.0 and
                // 4096 samples, using its own signal type, accumulation and averaging.
                if (!isMeasurementRequested)
                {
                    foreach (var ch in measurementFlag.ToChannelList())
                    {
                        Model[ch].UpdateSamplingOnceExecutedMode(false);
                    }

                    var restoringChannelList = (~measurementFlag & (Scope.Channels)int.MaxValue).ToChannelList();
                    foreach (var ch in restoringChannelList)
                    {
                        Model[ch].UpdateSamplingOnceExecutedMode(true);

                        Model.Data[ch].SamplingOnceLimitTime = 3.0;
                        Model.Data[ch].SamplingOnceLimitActualCount = 4096u;
                        Model.Data[ch].SamplingOnceSignalType = Model.Data[ch].SignalType;
                        Model.Data[ch].SamplingOnceAccumulationType = Model.Data[ch].AccumulationType;
                        Model.Data[ch].SamplingOnceAveragingEnabled = Model.Data[ch].AveragingEnabled;
                    }

                    StartMeasurement(Scope.Channels.AllChannels);

                    // The loop sleeps at least once and repeats until none of the refreshed
                    // channels is running.
                    bool isAnyRunning ;
                    do
                    {
                        isAnyRunning = false;
                        Thread.Sleep(1);
                        foreach (var ch in restoringChannelList)
                        {
                            isAnyRunning |= Model[ch].Running;
                        }
                    }
                    while (isAnyRunning);
                }

                // The settings are always dumped. When pixel DB logging is on, a background task
                // waits 1000 ms and then logs the executed channels, which it receives as the
                // task's state argument.
                ScopePixelDBLogger.Instance.DumpSettingFile(ScopePixelDBLogger.PixelDBType.AutoScaleCompleted, Model);
                if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
                    Task.Factory.StartNew((state) =>
                    {
                        var channels = (Scope.Channels)state;
                        // show result to be drawn first.
                        Thread.Sleep(1000);
                        ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.AutoScaleCompleted,
                        (textWriter, delimiter) =>
                        {
                            ScopeLogFormat.WriteSampleCountAverage(textWriter, delimiter, Model, channels);
                            ScopeLogFormat.WritePixelDBText(textWriter, delimiter, Model, channels);
                        });
                    }, executionChannels);
            }
            finally
            {
                // Every channel, not only the listed ones, leaves one-shot mode and releases the
                // lock entered at the start. After that the trigger flag is cleared and the UI is
                // enabled again.
                foreach (var ch in Scope.ChannelArray)
                {
                    Model[ch].UpdateSamplingOnceExecutedMode(false);
                    Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
                }
                Model.Data.IsAppTriggerChanging = false;
                UpdateUIDisabled(false);
            }
        }
    }
}
