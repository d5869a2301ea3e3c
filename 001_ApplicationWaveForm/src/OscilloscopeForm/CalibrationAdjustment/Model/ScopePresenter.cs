/*
 * Runs the scope's amplitude calibration and the optical/electrical DC-offset (OE) calibration,
 * and holds the measurement-request helpers these flows use. RunCalibration starts
 * DoWorkCalibration on a worker task. That method snapshots the channel and sampling settings,
 * locks every channel's measurement-request lock, runs the firmware calibrations, and restores
 * everything in a finally block. Both calibration paths end in CalibrationRemainingDC, which
 * switches the scope into a known state and has CalculateRMSNoise measure per-filter averages and
 * noise sigmas. CalculateRMSNoise stores those as OECorrection values and saves them to XML. The
 * Model.Data.CalibrationRunning flag and the per-channel MeasurementRequestWaitLock objects are
 * the shared state that marks and guards a running calibration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static ApplicationWaveForm.ScopeBoardInterface;
using static ApplicationWaveForm.Scope;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace ApplicationWaveForm
{
    partial class ScopePresenter
    {
        #region -------- public property --------


        #endregion

        #region -------- public -------
        /// <summary>
        /// Launch the task in the background
        /// </summary>
        public AmplitudeCalibrationResultBits RunCalibration()
        {
            // Starts as the failure value, so the caller gets CalibrationFailedByApplication if
            // the task ends without assigning a result.
            AmplitudeCalibrationResultBits result = AmplitudeCalibrationResultBits.CalibrationFailedByApplication;
            Task task = Task.Factory.StartNew(() =>
            {
                // The closure writes the captured local, and the read at the return happens only
                // after the task has completed.
                result = DoWorkCalibration();
            });

            // InvokeRequired is true when the caller is not on the view's UI thread. Blocking here
            // is then harmless, because the UI thread stays free to serve the worker's
            // ScopeMainView.Invoke.
            if (ScopeMainView.InvokeRequired)
            {
                task.Wait();
            }
            else
            {
                // On the UI thread a plain Wait would block the ScopeMainView.Invoke that
                // DoWorkCalibration makes first, so the thread polls the task instead and calls
                // UICommon.DoEvent every 10 ms.
                while (!task.IsCompleted)
                {
                    UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
                    System.Threading.Thread.Sleep(10);
                }
            }

            return result;
        }

        #endregion

        #region -------- private -------

        /// <summary>
        /// Does the work for RunCalibration on a background task and returns the firmware's result
        /// bits, or a failure value set by the application. All settings changed inside the try
        /// block are put back in finally, including when the function returns early.
        /// </summary>
        private AmplitudeCalibrationResultBits DoWorkCalibration()
        {
            // The check-and-set of CalibrationRunning runs on the UI thread through Invoke, so of
            // two overlapping calls only one can see the flag clear and go on.
            bool isValid = (bool)ScopeMainView.Invoke(new Func<bool>(() =>
            {
                if (Model.Data.CalibrationRunning)
                {
                    return false;
                }
                Model.Data.CalibrationRunning = true;

                return true;
            }));

            AmplitudeCalibrationResultBits result = AmplitudeCalibrationResultBits.CalibrationFailedByApplication;

            if (!isValid)
            {
                // This return comes before the try block, so the finally block does not clear the
                // flag owned by the calibration that is already running.
                return result;
            }

            // Snapshot of the sample count, mode and bit scale, restored in finally when the mode
            // is switched to Eye below.
            int samplingAmount = Model.Data.NumberOfSamples;
            SamplingMode samplingMode = Model.Data.SamplingMode;
            ushort scale = Model.Data.BitScale;
            // Per-channel values indexed by (int)Channel, captured so the finally block can
            // restore attenuation, filter and bandwidth after calibration changes them.
            double[] exAttenuations = new double[]
            {
                Model.Data[Channel.A].ExternalAttenuation,
                Model.Data[Channel.B].ExternalAttenuation,
                Model.Data[Channel.C].ExternalAttenuation,
                Model.Data[Channel.D].ExternalAttenuation
            };

            Filter[] filters = new Filter[]
            {
                Model.Data[Channel.A].Filter,
                Model.Data[Channel.B].Filter,
                Model.Data[Channel.C].Filter,
                Model.Data[Channel.D].Filter
            };

            double[] bandwidths = new double[]
            {
                Model.Data[Channel.A].Bandwidth,
                Model.Data[Channel.B].Bandwidth,
                Model.Data[Channel.C].Bandwidth,
                Model.Data[Channel.D].Bandwidth
            };

            SamplingRateType samplingRate = Model.Data.SamplingRateType;
            // The auto 150k-to-600k conversion is turned off so the explicit rate switches made
            // during calibration stay as set; the saved flag is written back in finally.
            bool autoConvert150kto600k = Model.Data.SamplingRate.GetParam_AutoConvertSampling150kTo600k();
            Model.Data.SamplingRate.SetParam_AutoConvertSampling150kTo600k(false);
            Tuple<double, double>[] beforeCorrectionADCPower = new Tuple<double, double>[0];
            // ADC and power readings before calibration are taken only when IsGenuine is set.
            // Otherwise the empty array goes to the calibration log.
            if (Model.Data.IsGenuine)
            {
                beforeCorrectionADCPower = new Tuple<double, double>[]{
                Model.Data.GetADCandPower(Channel.A),
                Model.Data.GetADCandPower(Channel.B),
                Model.Data.GetADCandPower(Channel.C),
                Model.Data.GetADCandPower(Channel.D) };
            }

            try
            {
                UpdateUIDisabled(true);
                // Each channel's MeasurementRequestWaitLock is held for the whole calibration and
                // released in the finally loop, in the same channel order.
                foreach (Channel ch in ChannelArray)
                {
                    System.Threading.Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
                }
                StopAndClearMeasurement(Channels.AllChannels);

                if (samplingMode.IsCoherentEyeMode())
                {
                    // In coherent-eye mode the firmware sample limit is set to 16381 before
                    // calibrating.
                    Model.Data.Firmware.MaximumNumberOfSamples = 16381;
                }
                // Calibration runs in Eye mode. The original mode, sample count and bit scale are
                // restored in finally only when this switch happened.
                if (!samplingMode.IsEyeMode())
                {
                    Model.UpdateSamplingMode(SamplingMode.Eye);
                    LayoutPresenter.UpdateLayout();
                }

                foreach (Channel ch in ChannelArray)
                {
                    // External attenuation is zeroed only on channels where it was nonzero, and
                    // finally restores exactly those channels.
                    if (exAttenuations[(int)ch] != 0)
                    {
                        Model.Data[ch].ExternalAttenuation = 0;
                    }
                }

                // A trial acquisition that reaches the time limit ends the calibration with
                // CalibrationFailedByApplication. The finally block still restores all settings.
                if (!CheckCalibrationExecute())
                {
                    return result;
                }

                // The 60 GHz scope calibrates amplitude once per sampling-rate type: first at
                // 150k, then at 600k only if the 150k pass returned zero.
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    // The calibration date is the count of whole seconds from 1970-01-01 to
                    // DateTime.Now, cast to uint and written before the firmware calibration runs.
                    TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    long currentDateTime = (long)ts.TotalSeconds;
                    Model.Data.Firmware.CalibrationDate = (uint)currentDateTime;
                    Model.Data.SamplingRate.UpdateSamplingRateTypeApp(SamplingRateType.Samples150k);
                    Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();

                    result = (AmplitudeCalibrationResultBits)Model.Data.Firmware.CalibrateAmplitude();

                    // A zero value from CalibrateAmplitude is treated as success and lets the next
                    // step run; any other bits are kept as the result.
                    if (result == 0)
                    {
                        Model.Data.Firmware.CalibrationDate_600k = (uint)currentDateTime;
                        Model.Data.SamplingRate.UpdateSamplingRateTypeApp(SamplingRateType.Samples600k);
                        Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();
                        result = (AmplitudeCalibrationResultBits)Model.Data.Firmware.CalibrateAmplitude();
                    }

                    if (result == 0)
                    {
                        // The loop steps through every SamplingRateType whose integer value lies
                        // from Samples150k to Samples600k. At each rate it reruns optical power
                        // calibration, reloads the correction tables and recalibrates the
                        // remaining DC offset.
                        for (int setting = (int)SamplingRateType.Samples150k; setting <= (int)SamplingRateType.Samples600k; setting++)
                        {
                            Model.Data.SamplingRate.UpdateSamplingRateTypeApp((SamplingRateType)setting);
                            Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();

                            if (Model.Data[Channel.B].IsOptical || Model.Data[Channel.A].IsOptical)
                            {
                                Model.Data.Firmware.CalibrateOpticalPower();
                            }

                            Model.Data.Correction.Initialize(ScopeOptionManager.Instance.Is60GHzScope, Model.Data.IsSimulater);
                            if (Model.Data.Correction.IsInvalidLinearityTable)
                            {
                                // A bad linearity table marks the result as failed, but the loop
                                // goes on for the remaining rates. A later pass does not clear
                                // this value.
                                result = AmplitudeCalibrationResultBits.CalibrationFailedByTableCheckError;
                            }
                            CalibrationRemainingDC();
                        }
                    }

                    // The rate is left at 150k here; the rate saved before calibration is written
                    // back in finally.
                    Model.Data.SamplingRate.UpdateSamplingRateTypeApp(SamplingRateType.Samples150k);
                    Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();
                }
                else
                {
                    // Non-60 GHz path: a single amplitude calibration, followed by the same
                    // optical, table-check and remaining-DC steps when it returns zero.
                    result = (AmplitudeCalibrationResultBits)Model.Data.Firmware.CalibrateAmplitude();
                    if (result == 0)
                    {
                        if (Model.Data[Channel.B].IsOptical || Model.Data[Channel.A].IsOptical)
                        {
                            Model.Data.Firmware.CalibrateOpticalPower();
                        }

                        Model.Data.Correction.Initialize(ScopeOptionManager.Instance.Is60GHzScope, Model.Data.IsSimulater);
                        if (Model.Data.Correction.IsInvalidLinearityTable)
                        {
                            result = AmplitudeCalibrationResultBits.CalibrationFailedByTableCheckError;
                        }

                        CalibrationRemainingDC();
                    }
                }

                // ADC and power readings after calibration, taken under the same IsGenuine rule so
                // the log gets matching before and after arrays.
                Tuple<double, double>[] afterCorrectionADCPower = new Tuple<double, double>[0];
                if (Model.Data.IsGenuine)
                {
                    afterCorrectionADCPower = new Tuple<double, double>[]{
                        Model.Data.GetADCandPower(Channel.A),
                        Model.Data.GetADCandPower(Channel.B),
                        Model.Data.GetADCandPower(Channel.C),
                        Model.Data.GetADCandPower(Channel.D)};
                }
                // The same seconds-since-1970 timestamp is written to the correction info, and
                // LoadLastCalibrationDate then rereads the stored date.
                TimeSpan miliSecondTime = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                long dateCalibrated = (long)miliSecondTime.TotalSeconds;
                Model.Data.Firmware.CommonInterface.WriteCorrectionInfo(0, 0, dateCalibrated, CorrectionType.Variable);
                Model.LoadLastCalibrationDate();

                ScopeLogInterface.GetInstance().OutputCalibrationLog(Model, beforeCorrectionADCPower, afterCorrectionADCPower);
                // A table-check failure also dumps the firmware correction file to the log. The
                // AdjustmentDialog60G correction is used when AdjustmentDialog is null.
                if (result == AmplitudeCalibrationResultBits.CalibrationFailedByTableCheckError)
                {
                    ScopeLogInterface.GetInstance().OutLog("Calibration Failed : TableCheckError", string.Empty);

                    if (AdjustmentDialog != null)
                        ScopeLogInterface.GetInstance().DumpFirmCorrectionFile(AdjustmentDialog.ModelCorrection);
                    else
                        ScopeLogInterface.GetInstance().DumpFirmCorrectionFile(AdjustmentDialog60G.ModelCorrection);
                }

                // The firmware correction file is dumped to ScopePixelDBLogger after each
                // calibration that gets this far, whatever the result.
                if (AdjustmentDialog != null)
                    ScopePixelDBLogger.Instance.DumpFirmCorrectionFile(AdjustmentDialog.ModelCorrection);
                else
                    ScopePixelDBLogger.Instance.DumpFirmCorrectionFile(AdjustmentDialog60G.ModelCorrection);
            }
            finally
            {
                foreach (Channel ch in ChannelArray)
                {
                    if (exAttenuations[(int)ch] != 0)
                    {
                        // Only channels whose saved attenuation was nonzero were changed, so only
                        // they are written back.
                        Model.Data[ch].ExternalAttenuation = exAttenuations[(int)ch];
                    }
                    System.Threading.Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
                }

                if (!samplingMode.IsEyeMode())
                {
                    // Restores the mode, then the sample count and bit scale, in that order,
                    // because UpdateSamplingMode runs before the saved values are assigned.
                    Model.UpdateSamplingMode(samplingMode);
                    Model.Data.NumberOfSamples = samplingAmount;
                    Model.Data.BitScale = scale;
                    LayoutPresenter.UpdateLayout();
                }

                foreach (Channel ch in ChannelArray)
                {
                    // Filter and bandwidth are restored on each channel, since
                    // CalibrationRemainingDC and the firmware steps can change them.
                    Model[ch].UpdateFilter(filters[(int)ch]);
                    Model[ch].UpdateBandwidth(bandwidths[(int)ch]);
                }

                Model.Data.SamplingRate.SetParam_AutoConvertSampling150kTo600k(autoConvert150kto600k);
                // Only the 60 GHz path changed the rate type, so only that path restores the saved
                // rate.
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    Model.Data.SamplingRate.UpdateSamplingRateTypeApp(samplingRate);
                    Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();
                }
                ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);
                // CalibrationRunning is cleared last, after all settings are back, just before the
                // UI is enabled again.
                Model.Data.CalibrationRunning = false;
                UpdateUIDisabled(false);
            }
            return result;
        }
        #endregion

        #region OE補正用処理
        /// <summary>
        /// Runs only the optical power and remaining-DC parts of calibration, keeping the current
        /// amplitude calibration. Measurement is restarted afterwards on the channels that were
        /// running.
        /// </summary>
        public void RunOECalibration()
        {
            SamplingRateType samplingRate = Model.Data.SamplingRateType;
            bool autoConvert150kto600k = Model.Data.SamplingRate.GetParam_AutoConvertSampling150kTo600k();
            Model.Data.SamplingRate.SetParam_AutoConvertSampling150kTo600k(false);
            Filter[] filters = new Filter[]
            {
                Model.Data[Channel.A].Filter,
                Model.Data[Channel.B].Filter,
                Model.Data[Channel.C].Filter,
                Model.Data[Channel.D].Filter
            };
            double[] bandwidths = new double[]
            {
                Model.Data[Channel.A].Bandwidth,
                Model.Data[Channel.B].Bandwidth,
                Model.Data[Channel.C].Bandwidth,
                Model.Data[Channel.D].Bandwidth
            };

            // The flag is set directly with no check for a calibration already running, unlike
            // DoWorkCalibration.
            Model.Data.CalibrationRunning = true;
            try
            {
                UpdateUIDisabled(true);
                foreach (Channel ch in ChannelArray)
                {
                    System.Threading.Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
                }
                // OEJudgementResult becomes false if any optical channel's raw OpticalPower
                // divided by 100000 is above 0.001. For example, a raw value of 150 gives 0.0015,
                // so the judgement is false, while 100 gives exactly 0.001 and keeps it true.
                Model.Data.OEJudgementResult = true;
                foreach (Channel ch in ChannelArray)
                {
                    if (Model.Data[ch].IsOptical && Model.Data.Firmware[ch].OpticalPower / 100000d > 0.001)
                    {
                        Model.Data.OEJudgementResult = false;
                        break;
                    }
                }
                // The running state and the channels StopAndClearMeasurement returns are saved, so
                // StartMeasurement can restart exactly those channels after calibration.
                bool isRunning = Model.Running;
                Channels removedChannels = StopAndClearMeasurement(Channels.AllChannels);

                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    SamplingMode samplingMode = Model.Data.SamplingMode;
                    // On the 60 GHz scope the mode is switched to Eye for the per-rate loop and
                    // restored inside the try block, not in finally.
                    if (!samplingMode.IsEyeMode())
                    {
                        Model.UpdateSamplingMode(SamplingMode.Eye);
                        LayoutPresenter.UpdateLayout();
                    }
                    for (int setting = (int)SamplingRateType.Samples150k; setting <= (int)SamplingRateType.Samples600k; setting++)
                    {
                        Model.Data.SamplingRate.UpdateSamplingRateTypeApp((SamplingRateType)setting);
                        Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();

                        if (Model.Data[Channel.B].IsOptical || Model.Data[Channel.A].IsOptical)
                        {
                            Model.Data.Firmware.CalibrateOpticalPower();
                        }
                        CalibrationRemainingDC();
                    }
                    if (!samplingMode.IsEyeMode())
                    {
                        Model.UpdateSamplingMode(samplingMode);
                        LayoutPresenter.UpdateLayout();
                    }
                }
                else
                {
                    if (Model.Data[Channel.B].IsOptical || Model.Data[Channel.A].IsOptical)
                    {
                        Model.Data.Firmware.CalibrateOpticalPower();
                    }
                    CalibrationRemainingDC();
                }

                // Measurement restarts only if it was running before. The display is cleared first
                // so old waveforms are not mixed with new ones.
                if (isRunning)
                {
                    ScopeMainView.ClearDisplay(Channels.AllChannels);
                    StartMeasurement(removedChannels);
                }
            }
            finally
            {
                foreach (Channel ch in ChannelArray)
                {
                    System.Threading.Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
                }
                // After the locks are released, a GND bitmap redraw is requested and a draw is
                // triggered; the draw is waited for only in remote mode.
                Model.SetRedrawGNDBitmapRequest();
                DoMeasurementRequestWithWaitRemote();
                Model.Data.SamplingRate.SetParam_AutoConvertSampling150kTo600k(autoConvert150kto600k);
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    Model.Data.SamplingRate.UpdateSamplingRateTypeApp(samplingRate);
                    Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();
                    // Filters and bandwidths are restored only on the 60 GHz scope, which is the
                    // only path here that changes the rate type.
                    foreach (Channel ch in ChannelArray)
                    {
                        Model[ch].UpdateFilter(filters[(int)ch]);
                        Model[ch].UpdateBandwidth(bandwidths[(int)ch]);
                    }
                }
                Model.Data.CalibrationRunning = false;
                UpdateUIDisabled(false);
            }
        }

        /// <summary>
        /// Runs the user correction of conversion gain or responsivity for one channel and shows a
        /// message box for each result state. Any state not listed gets the generic error text.
        /// </summary>
        public void RunOEAutoCorrection(Channel channel)
        {
            AutoCorrecttionState result = RunAutoCorrectOpticalParameter(channel);
            switch (result)
            {
                case AutoCorrecttionState.NoError:
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle, "Completed", "User Correction for Conversion Gain/Responsivity", 0);
                    break;
                case AutoCorrecttionState.CALAlaramDetect:
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle, "Calibration alarm is detected.\nPlease execute scope calibration before auto correction.", "User Correction for Conversion Gain/Responsivity", 0);
                    break;
                case AutoCorrecttionState.CannotDetectOpticalPower:
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle, "Cannot detect the optical signal.\nPlease check the optical signal setup.", "User Correction for Conversion Gain/Responsivity", 0);
                    break;
                case AutoCorrecttionState.CannotAcquiretheData:
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle, "Cannot acquire sampling data.\nPlease confirm trigger setup.", "User Correction for Conversion Gain/Responsivity", 0);
                    break;
                default:
                    AppMngWrapper.AmIfMessageBox(ScopeMainView.Handle, "Error occured", "User Correction for Conversion Gain/Responsivity", 0);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Measures and stores the remaining DC offset and noise for each existing channel at the
        /// current sampling rate. It puts the scope into a fixed measuring state and restores the
        /// settings captured in the OECalibrationData snapshot.
        /// </summary>
        private void CalibrationRemainingDC()
        {
            // The snapshot is taken before anything changes, and every restore step below reads
            // from it.
            OECalibrationData data = new OECalibrationData(Model.Data);
            Model.Data.Firmware.ResetRemainDCOffsets();

            Channels usedChannels = Channels.None;
            foreach (Channel channel in ChannelArray)
            {
                if (Model.Data[channel].Exist)
                {
                    // Only channels that exist are collected into usedChannels, so C and D are
                    // skipped on a two-channel unit.
                    usedChannels |= channel.ToChannels();
                }
            }
            foreach (Channel channel in usedChannels.ToChannelList())
            {
                if (ScopeOptionManager.Instance.Is60GHzScope && Model.Data[channel].Firmware.SamplingRateType == SamplingRateType.Samples600k)
                {
                    // The correction for the current rate is replaced by an empty one built from
                    // the existing correction. The 600k builder is used only on the 60 GHz scope
                    // at 600k, and the 150k builder in every other case.
                    Model.Data[channel].OECorrection = OECorrection.CreateEmptyCorrection600kHz(Model.Data[channel].OECorrection, false);
                }
                else
                {
                    Model.Data[channel].OECorrection = OECorrection.CreateEmptyCorrection150kHz(Model.Data[channel].OECorrection, false);
                }
            }

            // On the 60 GHz scope with IsSettingBasicFunc the measurement uses the SSPRQ pattern
            // in CoherentEye mode; otherwise it uses Eye mode. The mode is changed only if it is
            // not already the target.
            if (ScopeOptionManager.Instance.Is60GHzScope && ScopeOptionManager.Instance.IsSettingBasicFunc)
            {
                Model.Data.TestPattern = TestPattern.SSPRQ;
                if (data.SamplingMode != SamplingMode.CoherentEye)
                {
                    Model.UpdateSamplingMode(SamplingMode.CoherentEye);
                    LayoutPresenter.UpdateLayout();
                }
            }
            else
            {
                if (data.SamplingMode != SamplingMode.Eye)
                {
                    Model.UpdateSamplingMode(SamplingMode.Eye);
                    LayoutPresenter.UpdateLayout();
                }
            }

            foreach (Channel ch in usedChannels.ToChannelList())
            {
                if (!data[ch].Enabled)
                {
                    // Disabled channels are enabled for the measurement and disabled again
                    // afterwards, using the snapshot's Enabled value.
                    Model.Data[ch].Enabled = true;
                }
                Model.UpdateExternalAttenuation(ch, 0);

                if (Model.Data[ch].IsOptical)
                {
                    // Optical channels get a fixed system conversion gain of 1000 during the
                    // measurement; the original gain values are restored afterwards.
                    Model.Data[ch].SystemConversionGain = 1000;
                }
                // Scale Offset＆Scale補正しないとOE補正に影響がある
                // 最低限のスケール設定（電気オプティカルのために実行）今回測定に影響がないようにデフォルトの値を設定しておく
                Model.UpdateScaleOffset(ch, 0);
                // The scale is set to half of ScaleMax, times 1000. For example, a ScaleMax of 4
                // gives 4 / 2 * 1000 = 2000.
                Model.UpdateScale(ch, (uint)(Model.Data[ch].ScaleMax / 2 * 1000));
            }
            // With the scope in this state, CalculateRMSNoise does the acquisitions and stores new
            // corrections in Model.Data[ch].OECorrection.
            CalculateRMSNoise();

            if (ScopeOptionManager.Instance.Is60GHzScope && ScopeOptionManager.Instance.IsSettingBasicFunc)
            {
                // The restore mirrors the earlier switch: the mode and bit scale are written back
                // only when the snapshot mode differed from the measuring mode.
                Model.Data.TestPattern = data.TestPattern;
                if (data.SamplingMode != SamplingMode.CoherentEye)
                {
                    Model.UpdateSamplingMode(data.SamplingMode);
                    Model.Data.BitScale = data.BitScale;
                    LayoutPresenter.UpdateLayout();
                }
            }
            else
            {
                if (data.SamplingMode != SamplingMode.Eye)
                {
                    Model.UpdateSamplingMode(data.SamplingMode);
                    Model.Data.BitScale = data.BitScale;
                    LayoutPresenter.UpdateLayout();
                }
            }
            foreach (Channel ch in usedChannels.ToChannelList())
            {
                // If the correction for the current rate is still not marked Calibrated, the
                // measurement did not produce a valid result, so the channel gets back its
                // snapshot correction. The 600k state is checked only on the 60 GHz scope at 600k.
                if ((ScopeOptionManager.Instance.Is60GHzScope && Model.Data[ch].Firmware.SamplingRateType == SamplingRateType.Samples600k && !Model.Data[ch].OECorrection.State600kHz.Calibrated)
                    || (ScopeOptionManager.Instance.Is60GHzScope && Model.Data[ch].Firmware.SamplingRateType == SamplingRateType.Samples150k && !Model.Data[ch].OECorrection.State.Calibrated)
                    || (!ScopeOptionManager.Instance.Is60GHzScope && !Model.Data[ch].OECorrection.State.Calibrated))
                {
                    Model.Data[ch].OECorrection = data[ch].OECorrection;
                }

                if (!data[ch].Enabled)
                {
                    Model.Data[ch].Enabled = false;
                }
                Model.UpdateExternalAttenuation(ch, data[ch].ExternalAttenuation);
                if (Model.Data[ch].IsOptical)
                {
                    Model.Data[ch].SystemConversionGain = data[ch].SystemConversionGain;
                    Model.Data[ch].ConversionGain = data[ch].ConversionGain;
                }
                // Scale is restored before scale offset, the reverse of the order used to set them
                // for the measurement.
                Model.UpdateScale(ch, data[ch].Scale);
                Model.UpdateScaleOffset(ch, data[ch].Offset);
                Model[ch].UpdateFilter(data[ch].Filter);
                Model[ch].UpdateBandwidth(data[ch].Bandwidth);
            }
            UpdateYParameterViewsFromAmplitude();
            ScopeMainView.UpdateView();

            // After the views update, the OE correction XML file is copied by ScopePixelDBLogger.
            ScopePixelDBLogger.Instance.CopyOECorrectionXMLFile();
        }

        /// <summary>
        /// For each filter in OECalibrationAnalogFilter it runs one acquisition on all channels and
        /// computes each channel's average and standard deviation. The results are stored as
        /// OECorrection data for the current rate and saved to the OE correction XML file.
        /// </summary>
        public void CalculateRMSNoise()
        {
            Dictionary<Channel, OECorrectionDataList> data = new Dictionary<Channel, OECorrectionDataList>();
            Dictionary<Channel, OECorrectionDataList600kHz> data600kHz = new Dictionary<Channel, OECorrectionDataList600kHz>();
            // Only one of the two dictionaries is filled: the 600k one on the 60 GHz scope at
            // 600k, the other in every other case. Later code picks the same one with the same
            // test.
            if (ScopeOptionManager.Instance.Is60GHzScope && Model.Data.Firmware.SamplingRateType == SamplingRateType.Samples600k)
            {
                foreach (Channel channel in ChannelArray)
                {
                    data600kHz.Add(channel, new OECorrectionDataList600kHz());
                }
            }
            else
            {
                foreach (Channel channel in ChannelArray)
                {
                    data.Add(channel, new OECorrectionDataList());
                }
            }

            // One sample buffer per channel, indexed by the channel's integer value, filled by the
            // once-sampling callback and emptied after each filter.
            List<double>[] samplingDataBuf = new List<double>[ChannelArray.Length];
            for (int i = 0; i < ChannelArray.Length; i++)
            {
                samplingDataBuf[i] = new List<double>();
            }

            try
            {
                Action<MeasurementData, Channel> completeSamplingOnceByBatchAction = (MeasurementData measurementData, Channel channel) =>
                    {
                        // The callback keeps only nonzero raw samples, so zero values do not count
                        // in the sigma below.
                        double[] samplingDataRaw = measurementData[channel].ExecutingSampleData[FilteredStep.RawData].Where(sample => sample != 0).ToArray();
                        samplingDataBuf[(int)channel].AddRange(samplingDataRaw);
                    };

                foreach (Filter filter in Model.Data.OECalibrationAnalogFilter)
                {
                    foreach (Channel channel in ChannelArray)
                    {
                        // Each channel is put in sampling-once mode with this filter, a limit of
                        // 131072 samples, the buffering callback and bias offset turned off. The
                        // 60 GHz scope sets the base filter, other scopes set the filter itself.
                        Model[channel].UpdateSamplingOnceExecutedMode(true);
                        if (ScopeOptionManager.Instance.Is60GHzScope)
                        {
                            Model[channel].UpdateBaseFilter(filter);
                        }
                        else
                        {
                            Model[channel].UpdateFilter(filter);
                        }
                        Model.Data[channel].SamplingOnceLimitActualCount = 131072;
                        Model.Data[channel].SamplingOnceWaveformAction = completeSamplingOnceByBatchAction;
                        Model.Data[channel].SamplingOnceBiasOffsetEnabled = false;
                    }

                    StartMeasurement(Channels.AllChannels);
                    // The acquisition runs asynchronously; this thread polls every 1 ms until
                    // Model.Running turns false.
                    while (Model.Running) { System.Threading.Thread.Sleep(1); }

                    foreach (Channel channel in ChannelArray)
                    {
                        Model[channel].UpdateSamplingOnceExecutedMode(false);
                    }

                    {
                        double[] sigmas = new double[ChannelArray.Length];

                        foreach (Channel channel in ChannelArray)
                        {
                            double[] samplingDataRaw = samplingDataBuf[(int)channel].ToArray();
                            samplingDataBuf[(int)channel].Clear();
                            // Population standard deviation of the buffered samples: mean squared
                            // deviation from the average, then the square root. For example,
                            // samples 1 and 3 give avg 2, sum 1 + 1 = 2, 2 / 2 = 1, sigma 1. An
                            // empty buffer gives avg 0 and sigma 0.
                            double avg = samplingDataRaw.Length != 0 ? samplingDataRaw.Average() : 0;
                            double sigma = 0;
                            int count = 0;

                            for (int i = 0; i < samplingDataRaw.Length; ++i)
                            {
                                sigma += (samplingDataRaw[i] - avg) * (samplingDataRaw[i] - avg);
                                ++count;
                            }

                            if (count != 0)
                            {
                                sigma /= count;
                            }
                            else
                            {
                                sigma = 0;
                            }

                            sigma = Math.Sqrt(sigma);

                            sigmas[(int)channel] = sigma;
                        }

                        foreach (Channel channel in ChannelArray)
                        {
                            double avg;
                            double sigma;

                            // Electrical channels store zero average and zero sigma for every
                            // filter except NoFilter. Other cases store the measurement result's
                            // SamplingDataAverage, not the buffer mean above, together with the
                            // computed sigma.
                            if (Model.Data[channel].IsElectrical && filter != Filter.NoFilter)
                            {
                                avg = sigma = 0;
                            }
                            else
                            {
                                avg = Model.Result[channel][ReferenceEqualizer.Off].SamplingDataAverage;
                                sigma = sigmas[(int)channel];
                            }
                            if (ScopeOptionManager.Instance.Is60GHzScope && Model.Data.Firmware.SamplingRateType == SamplingRateType.Samples600k)
                            {
                                data600kHz[channel].Add(filter, new OECorrectionData(avg, sigma));
                            }
                            else
                            {
                                data[channel].Add(filter, new OECorrectionData(avg, sigma));
                            }
                        }
                    }
                }

                foreach (Channel channel in ChannelArray)
                {
                    // Filters in OECalibrationNotUsedFilter are not measured; they get zero
                    // entries so each channel's list also has entries for them.
                    foreach (Filter filter in Model.Data.OECalibrationNotUsedFilter)
                    {
                        if (ScopeOptionManager.Instance.Is60GHzScope && Model.Data.Firmware.SamplingRateType == SamplingRateType.Samples600k)
                        {
                            data600kHz[channel].Add(filter, new OECorrectionData(0, 0));
                        }
                        else
                        {
                            data[channel].Add(filter, new OECorrectionData(0, 0));

                        }
                    }
                }

                {
                    OECorrectionSaveData saveData = new OECorrectionSaveData();
                    foreach (Channel channel in ChannelArray)
                    {
                        // Corrections are saved and applied for channels A and B always, and for C
                        // and D only when QuadChannelEnabled is set.
                        if (Model.Data.QuadChannelEnabled || channel == Channel.A || channel == Channel.B)
                        {
                            if (ScopeOptionManager.Instance.Is60GHzScope && Model.Data.Firmware.SamplingRateType == SamplingRateType.Samples600k)
                            {
                                // At 600k the new data and a Calibrated 600k state go into the
                                // 600k slots, and the 150k data and state are carried over from
                                // the channel's current correction. The else branch does the
                                // reverse for 150k.
                                saveData.Add(channel, new OECorrection(Model.Data[channel].OECorrection.Data, Model.Data[channel].OECorrection.State, data600kHz[channel],
                                    new OECalibrationState600kHz(true, Model.Data[channel].Fiber)));
                            }
                            else
                            {
                                saveData.Add(channel, new OECorrection(data[channel], new OECalibrationState(true, Model.Data[channel].Fiber), Model.Data[channel].OECorrection.Data600kHz, Model.Data[channel].OECorrection.State600kHz));
                            }
                            Model.Data[channel].OECorrection = saveData[channel];
                        }
                    }

                    // OECorrection.xml(Program File)
                    {
                        // The existing file is moved to a backup named SystemFilePath + "_" + file
                        // name, the new file is written, and the backup is deleted. If any step
                        // throws, the backup is moved back in place of the new file.
                        string bakFileName = ScopeData.SystemFilePath + "_" + Path.GetFileName(ScopeData.OECorrectionFilePath);

                        try
                        {
                            if (File.Exists(ScopeData.OECorrectionFilePath))
                                File.Move(ScopeData.OECorrectionFilePath, bakFileName);

                            ScopeSerialization.SaveObjectToXml(ScopeData.OECorrectionFilePath, saveData);

                            if (File.Exists(bakFileName))
                                File.Delete(bakFileName);
                        }
                        catch (Exception ex)
                        {
                            ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, MethodBase.GetCurrentMethod().Name, ex);
                            if (File.Exists(bakFileName))
                            {
                                if (File.Exists(ScopeData.OECorrectionFilePath))
                                    File.Delete(ScopeData.OECorrectionFilePath);
                                File.Move(bakFileName, ScopeData.OECorrectionFilePath);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above logs the exception and resets every channel's
                // correction to an empty one. CalibrationRemainingDC then finds them not
                // Calibrated and restores the snapshot corrections.
                ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, MethodBase.GetCurrentMethod().Name, ex);
                foreach (Channel channel in ChannelArray)
                {
                    Model.Data[channel].OECorrection = OECorrection.CreateEmptyCorrection(false);
                }
            }
        }

        /// <summary>
        /// Runs one trial acquisition on all channels with a once-sampling time limit of 4. It
        /// returns false if any channel's Elapsed reached that same limit of 4, and true if all
        /// finished under it.
        /// </summary>
        public bool CheckCalibrationExecute()
        {
            foreach (Channel channel in ChannelArray)
            {
                Model[channel].UpdateSamplingOnceExecutedMode(true);
                Model.Data[channel].SamplingOnceLimitTime = 4;
                Model.Data[channel].SamplingOnceBiasOffsetEnabled = false;
            }
            StartMeasurement(Channels.AllChannels);
            while (Model.Running) { System.Threading.Thread.Sleep(1); }
            double maxElapsed = 0;
            foreach (Channel channel in ChannelArray)
            {
                Model[channel].UpdateSamplingOnceExecutedMode(false);
                // maxElapsed keeps the largest Elapsed over all channels, so a single slow channel
                // is enough to fail the check.
                maxElapsed = (Model.Result[channel].Elapsed > maxElapsed) ? Model.Result[channel].Elapsed : maxElapsed;
            }
            if (maxElapsed >= 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes mask-test results for one channel from its current waveform and requests a
        /// redraw. The call is marshalled to the UI thread when made from another thread.
        /// </summary>
        public ScopeError CalculateMaskMargin(Channel channel)
        {
            if (ScopeMainView.InvokeRequired)
            {
                return (ScopeError)ScopeMainView.Invoke(new Func<Channel, ScopeError>(CalculateMaskMargin), channel);
            }

            // It returns CanNotSet when the mask test is disabled and NoChange when the channel
            // has no result yet; the mask is recalculated only in the other case.
            if (!Model.Data[channel].MaskTestEnabled)
                return ScopeError.CanNotSet;
            if (!Model.Result[channel].Exists)
                return ScopeError.NoChange;

            StopMeasurement(channel.ToChannels());
            lock (Model.Data.MeasurementLock)
            {
                // The mask is evaluated on the pixel data of the waveform shown for the channel's
                // display equalizer, while MeasurementLock is held.
                MeasurementFunctions.CalculateMaskTestResults(this, channel, Model.Result[channel][Model[channel].DisplayEqualizerWaveform].SamplingPixelData, true);
            }
            Model.SetRedrawGNDBitmapRequest();
            DoMeasurementRequestWithWaitRemote(channel.ToChannels());

            return ScopeError.None;
        }

        /// <summary>
        /// Requests a redraw and waits for it to finish only when AmIfIsRemote returns nonzero.
        /// Otherwise it returns as soon as the request is made.
        /// </summary>
        public void DoMeasurementRequestWithWaitRemote(Channels channels = Channels.AllChannels)
        {

            if (AppMngWrapper.AmIfIsRemote() != 0)
            {
                DoMeasurementRequestWithWaitSelect(true, channels);
            }
            else
            {
                DoMeasurementRequestWithWaitSelect(false, channels);
            }
        }

        public void DoMeasurementRequestWithWaitSelect(bool waitForComplete, Channels channels = Channels.AllChannels)
        {
            // Nothing is requested while MeasurementDisabledManager is active.
            if (Model.Data.MeasurementDisabledManager.IsActive)
            {
                return;
            }

            DateTime requestTime;
            // The request time is taken and the DrawRequested flags are set under RunDrawTaskLock,
            // so the draw task sees them together with the timestamp.
            lock (Model.Data.RunDrawTaskLock)
            {
                requestTime = DateTime.Now;

                foreach (Channel channel in channels.ToChannelList())
                {
                    if (Model.Data[channel].Exist)
                    {
                        Model.Result[channel].DrawRequested = true;
                    }
                }
            }
            if (!waitForComplete)
            {
                return;
            }

            foreach (Channel channel in channels.ToChannelList())
            {
                if (Model.Data[channel].Exist)
                {
                    // For each existing channel, the wait ends when the draw task clears
                    // DrawRequested or when LastDrawTime reaches requestTime. The loop polls every
                    // 1 ms and has no timeout.
                    while (Model.Result[channel].DrawRequested == true
                        && requestTime > Model.Result[channel].LastDrawTime)
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the optional action under MeasurementLock. Unless measurement is disabled, it then
        /// waits for any running draw, starts a new draw with Channels.None and blocks until that
        /// draw finishes.
        /// </summary>
        public void DoMeasurementDrawView(Action action = null)
        {
            if (action != null)
            {
                lock (Model.Data.MeasurementLock)
                {
                    action();
                }
            }

            // For copy mode.
            if (Model.Data.MeasurementDisabledManager.IsActive)
            {
                return;
            }

            if (this.Drawing)
            {
                DrawTask.Wait();
            }
            RunDrawTask(Channels.None);
            DrawTask.Wait();
        }

        /// <summary>
        /// True only while a status-register task has been started and has not completed; false
        /// when none was ever started.
        /// </summary>
        public bool StatusRegisterTaskRunning
        {
            get
            {
                if (this.updateStatusRegisterTask == null)
                {
                    return false;
                }

                return !this.updateStatusRegisterTask.IsCompleted;
            }
        }

        public void WaitStatusRegisterTaskEnd()
        {
            if (this.updateStatusRegisterTask == null)
            {
                return;
            }

            // Blocks until the last status-register task finishes, and returns at once if none was
            // started.
            this.updateStatusRegisterTask.Wait();
        }

        public void RunUpdateStatusRegisterTask()
        {
            // Each call starts a new UpdateStatusRegister task and replaces the stored reference,
            // so WaitStatusRegisterTaskEnd and StatusRegisterTaskRunning track only the most
            // recent task.
            this.updateStatusRegisterTask = Task.Factory.StartNew(() => { this.UpdateStatusRegister(); });
        }
    }
}
