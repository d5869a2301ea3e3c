/*
 * Presenter methods that sit between the scope UI and its Model. Most of them take a channel
 * selection and a value, apply it per channel through Model.UpdateAll or a single Model update,
 * and redraw the main view and dialogs only when the update reports success. The largest path
 * computes equalizer taps. CalculateEqualizerTapAction locks each target channel's
 * MeasurementRequestWaitLock and stops measurement, then AquistoinCalculateSamplingData gathers
 * equalized waveforms through a per-pattern callback. The waveforms are split into blocks,
 * Model.UpdateEqualizerTap runs for each channel on its own task, and the method then decides
 * which channels resume from reused sampling data and which are cleared. GetLimitActualCount
 * supplies the sample budget that both methods size their buffers from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
#pragma warning disable 1591

namespace ApplicationWaveForm
{
	partial class ScopePresenter
	{
        /// <summary>
        /// Calculate Equalizer Tap.
        /// </summary>
        /// <param name="targetChannels"> Target channels.</param>
        /// <param name="channelType"> Target channel type.</param>
        /// <param name="channelDataArray"> Channel data array.</param>
        /// <param name="taskCompleteType"> Task complete type.</param>
        /// <param name="aquisitionMorePattern"> Pattern aquisition flag array.</param>
        /// <returns> Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError CalculateEqualizerTapAction(Scope.Channels targetChannels, Scope.ChannelType channelType, TDECQTapBackgroundChannelData[] channelDataArray, Scope.TaskCompleteType taskCompleteType, bool [] aquisitionMorePattern)
        {
            var targetChannelArray = targetChannels.ToChannelList();

            foreach (var ch in targetChannelArray)
            {
                // Clears the previous outcome so the checks near the end see only this run's
                // reason. A channel still at None afterwards counts as failed there, because None
                // is neither Success nor FailedSER.
                Model.Data[ch].TapCalculateReason = Scope.TDECQResultState.None;
            }

            // MeasureDialog belongs to the UI thread. From a worker thread the refresh is queued
            // with BeginInvoke, and this method carries on without waiting for it.
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.BeginInvoke(new Action(MeasureDialog.UpdateView));
            }
            else
            {
                MeasureDialog.UpdateView();
            }
            var errors = new ExecutionResult();

            try
            {
                foreach (var channel in targetChannelArray)
                {
                    // Holds every target channel's MeasurementRequestWaitLock for the whole
                    // calculation. The finally block releases them, including on the early return
                    // after a sampling error.
                    System.Threading.Monitor.Enter(Model.Data[channel].MeasurementRequestWaitLock);
                }

                Scope.Channels reuseSamplingRequestChannels;

                // With reuse enabled, the captured data is kept so taps can be computed from it;
                // otherwise measurement is stopped and its data cleared. Either call returns the
                // channels that may later resume from reused sampling data.
                if (Model.Data.TapCalculateFromReuseSamplingData)
                {
                    reuseSamplingRequestChannels = StopMeasurement(targetChannels);
                }
                else
                {
                    reuseSamplingRequestChannels = StopAndClearMeasurement(targetChannels);
                }

                // A Run completion marks every target channel for reuse, overriding what the stop
                // call returned. Failed channels can still move to the clear set near the end.
                if (taskCompleteType == Scope.TaskCompleteType.Run)
                {
                    reuseSamplingRequestChannels = targetChannels;
                }

                foreach (var channel in targetChannelArray)
                {
                    // Channels that acquire extra patterns, or that are limited to exactly one
                    // pattern, are taken out of the reuse set, so they land in
                    // clearRequestChannels instead.
                    if (aquisitionMorePattern[(int)channel] || (Model.Data[channel].AccumulationType == Scope.AccumulationType.Limited && Model.Data[channel].SamplingLimitType == Scope.SamplingLimitType.Pattern && Model.Data[channel].SamplingLimitPattern == 1))
                    {
                        reuseSamplingRequestChannels = reuseSamplingRequestChannels & ~channel.ToChannels();
                    }
                }

                // From here on, every target channel sits in exactly one of the two sets: reuse or
                // clear.
                var clearRequestChannels = targetChannels & ~reuseSamplingRequestChannels;

                // Reset before acquisition so that a true value afterwards comes only from this
                // call to AquistoinCalculateSamplingData.
                Model.Data.CalclateSamplingError = false;
                System.Collections.Generic.List<double[]>[] equalizedDataLists;
                IPhaseFactor[] eqPhaseFactors;
                // Returns one list of equalized sample arrays and one phase factor per channel,
                // both indexed by channel number; entries for non-target channels stay null.
                AquistoinCalculateSamplingData(targetChannels, channelDataArray,aquisitionMorePattern, out equalizedDataLists, out eqPhaseFactors);

                // On a sampling error no waveform lists are passed on. Each channel gets Hold and
                // ReuseSamplingComplete requests for the reuse set, and UpdateEqualizerTap is
                // called with null data but with the phase factor that was collected.
                if (Model.Data.CalclateSamplingError)
                {
                    foreach (var channel in targetChannelArray)
                    {
                        // The same two-entry request list, built on the reuse set, is rebuilt and
                        // sent once per target channel.
                        var measurementStateRequestList = ScopeUtility.MakeMeasurementStateRequestList(2);
                        measurementStateRequestList.Add(ScopeUtility.MakeMeasurementStateRequest(reuseSamplingRequestChannels, Scope.MeasurementStateRequest.HoldRequest));
                        measurementStateRequestList.Add(ScopeUtility.MakeMeasurementStateRequest(reuseSamplingRequestChannels, Scope.MeasurementStateRequest.ReuseSamplingComplete));
                        UpdateMeasurementStateRequest(measurementStateRequestList);

                        ScopeError calculateError;

                        int channelId = (int)channel;
                        calculateError = Model.UpdateEqualizerTap(channelDataArray[channelId], null, eqPhaseFactors[channelId]);

                        errors.Add(calculateError);
                    }
                    if (ScopeMainView.InvokeRequired)
                    {
                        ScopeMainView.BeginInvoke(new Action(MeasureDialog.UpdateView));
                    }
                    else
                    {
                        MeasureDialog.UpdateView();
                    }
                    // Returns before the task stage; the finally block still releases the request
                    // locks.
                    return errors.ErrorSummary;
                }

                // CTLE and de-embedding taps are shared by all channels, so they are written once
                // onto the Parent object reached from the first target channel's data.
                TDECQTapBackgroundData tapData = channelDataArray[(int)targetChannelArray.First()].Parent;

                tapData.CTLETaps = Model.Data.CTLE.Taps.Taps;
                tapData.DeEmbeddingTaps1 = Model.Data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbedding.Taps.Taps;
                tapData.DeEmbeddingTaps2 = Model.Data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbedding.Taps.Taps;
                tapData.DeEmbeddingTaps3 = Model.Data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbedding.Taps.Taps;

                int limitActualCount;
                double coefficient;
                // Only limitActualCount is used here, as the cap on how many samples per channel
                // are kept when the waveform arrays are split below.
                GetLimitActualCount(Model.Data.TestPattern, out limitActualCount, out coefficient);

                // 波形カウントと3Dヒストグラムのデータ数について
                // サンプリングのpixel数3,445,248 / 3D波形表示可能な最大点数36,702。
                // 有効な64サンプルずつで抜き出して圧縮(3,445,248 / 64 / 36,702 = 1.3隻)する前に
                // 波形をカウントしたデータでも圧縮する必要がある。
                // 128 * 128 = 16384にしている。
                // 32ch分のTDECQ計算時間を短縮するため。
                const int waveformDrawDataCountMax = 16384;

                // Drops the data of channels with no sampling-once waveform, and splits a
                // channel's arrays into blocks of at most 16384 points when its first array is
                // longer than that. For example, a 40000-point array becomes blocks of 16384,
                // 16384 and 7232. With a budget of 262144 and 40000-point arrays, seven arrays
                // (280000 points) are kept, because the stop test runs after each whole array.
                foreach (var channel in targetChannelArray)
                {
                    if (!Model[channel].IsExistsSamplingOnceWaveformData)
                        equalizedDataLists[(int)channel] = null;
                    else if (equalizedDataLists[(int)channel].First().Length > waveformDrawDataCountMax)
                    {
                        //2次元データをwaveformDrawDataCountMax要素ごとに分割する
                        List<double[]> item = equalizedDataLists[(int)channel];
                        List<double[]> newItem = new List<double[]>();
                        int sum = 0;
                        foreach (var subItem in item)
                        {
                            for (int i = 0; i < subItem.Length; i += waveformDrawDataCountMax)
                            {
                                // Skip and Take copy each block into a new array, and the last
                                // block of an array holds the remainder.
                                var newSubItem = subItem.Skip(i).Take(waveformDrawDataCountMax).ToArray();
                                newItem.Add(newSubItem);
                            }
                            // The running total counts original array lengths and is checked only
                            // after an array is fully split, so kept data can exceed
                            // limitActualCount by up to one array.
                            sum += subItem.Length;
                            if (sum >= limitActualCount)
                                break;
                        }
                        equalizedDataLists[(int)channel] = newItem;
                    }
                }

                var logChannels = targetChannelArray;

                // Logs each channel's reused filtered sampling data to the pixel DB log. The
                // writer callback holds ReuseSamplingDataQueueLock while it enumerates the queue;
                // acquisition takes the same lock when it checks the queue size.
                foreach (var channel in logChannels)
                {
                    ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.TapCalculateSample, channel,
                        new Action<System.IO.StreamWriter, string>((textWriter, delimiter) =>
                        {
                            lock (Model.Result[channel].ReuseSamplingDataQueueLock)
                            {
                                foreach (var samplingData in Model.Result[channel].ReuseFilterdSamplingDataQueue)
                                {
                                    ScopeLogFormat.WriteCaptureData(textWriter, samplingData.SamplingData);
                                }
                            }
                        }));
                }

                // One task per target channel, filled in channel order, so calculateTask[i]
                // belongs to the i-th entry of targetChannelArray.
                var calculateTask = new System.Threading.Tasks.Task<ScopeError>[targetChannelArray.Length];
                int calculateTaskId = 0;

                foreach (var channel in targetChannelArray)
                {
                    // The channel data, waveform blocks and phase factor reach the task as a tuple
                    // passed as task state, so each task reads only its own channel's inputs.
                    Func<object, ScopeError> action = obj =>
                    {
                        var userData = (Tuple<TDECQTapBackgroundChannelData, List<double[]>, IPhaseFactor>)obj;
                        return Model.UpdateEqualizerTap(userData.Item1, userData.Item2, userData.Item3);
                    };

                    calculateTask[calculateTaskId++] = System.Threading.Tasks.Task.Factory.StartNew<ScopeError>(action, Tuple.Create(channelDataArray[(int)channel], equalizedDataLists[(int)channel], eqPhaseFactors[(int)channel]));
                }

                if (calculateTask.Length > 0)
                {
                    // Blocks until every channel's calculation ends. If any task threw, WaitAll
                    // raises an AggregateException, which leaves the method through the finally
                    // block.
                    System.Threading.Tasks.Task.WaitAll(calculateTask);

                    // Each task's error is merged in task order, and the merged ErrorSummary is
                    // what the method returns.
                    foreach (var task in calculateTask)
                    {
                        var calculateError = task.Result;
                        errors.Add(calculateError);
                    }
                }

                foreach (var channel in targetChannelArray)
                {
                    // Clears the flag that AquistoinCalculateSamplingData set on each channel
                    // before acquisition.
                    Model.Data[channel].SamplingOnceTapCalculating = false;
                }

                // Saves the model settings next to the tap-calculation sample log written above.
                ScopePixelDBLogger.Instance.DumpSettingFile(ScopePixelDBLogger.PixelDBType.TapCalculateSample, this.Model);

                // UpdateView and Refresh run together in one UI callback, which is queued with
                // BeginInvoke when called off the UI thread.
                var action2 = new Action(() =>
                {
                    MeasureDialog.UpdateView();
                    MeasureDialog.Refresh();
                });

                if (ScopeMainView.InvokeRequired)
                {
                    ScopeMainView.BeginInvoke(action2);
                }
                else
                {
                    action2();
                }

                // -> for data update
                if (taskCompleteType == Scope.TaskCompleteType.Run)
                {
                    // After a Run completion, channels whose calculation ended as neither Success
                    // nor FailedSER move from reuse to clear. For the ALL channel type this is all
                    // or nothing: the whole target set switches to clear only when every channel
                    // failed, and if even one succeeded both sets stay unchanged.
                    if (channelType == Scope.ChannelType.ALL)
                    {
                        if (targetChannelArray.All(channel => Model.Data[channel].TapCalculateReason != Scope.TDECQResultState.Success && Model.Data[channel].TapCalculateReason != Scope.TDECQResultState.FailedSER))
                        {
                            reuseSamplingRequestChannels = Scope.Channels.None;
                            clearRequestChannels = targetChannels;
                        }
                    }
                    else
                    {
                        // For other channel types each failed channel moves on its own, which
                        // keeps the two sets disjoint.
                        foreach (var channel in targetChannelArray)
                        {
                            if (Model.Data[channel].TapCalculateReason != Scope.TDECQResultState.Success && Model.Data[channel].TapCalculateReason != Scope.TDECQResultState.FailedSER)
                            {
                                var ch = channel.ToChannels();
                                reuseSamplingRequestChannels = reuseSamplingRequestChannels & ~ch;
                                clearRequestChannels = clearRequestChannels | ch;
                            }
                        }
                    }
                }

                {
                    // Reuse channels are asked to run, clear and reapply parameters, while the
                    // clear set goes through ReuseSamplingRequest with ReuseFilteredDataFlag.
                    // ReuseSamplingRequest is called before the request list is sent.
                    var measurementStateRequestList = ScopeUtility.MakeMeasurementStateRequestList(2);
                    measurementStateRequestList.Add(ScopeUtility.MakeMeasurementStateRequest(reuseSamplingRequestChannels, Scope.MeasurementStateRequest.RunRequest | Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest));
                    ReuseSamplingRequest(clearRequestChannels, Scope.MeasurementStateRequest.ReuseFilteredDataFlag);
                    UpdateMeasurementStateRequest(measurementStateRequestList);
                }
            }
            finally
            {
                foreach (var channel in targetChannelArray)
                {
                    // Walks the same channel array as the Enter loop, so each lock taken at the
                    // start gets its matching Exit.
                    System.Threading.Monitor.Exit(Model.Data[channel].MeasurementRequestWaitLock);
                }
            }
            return errors.ErrorSummary;
        }

        /// <summary>
        /// Returns the per-channel sample budget and a scaling coefficient for the test pattern.
        /// SSPRQ gives 0x080000 (524288) and PRBS15 gives 0x040000 (262144), both multiplied by
        /// PatternMultiply, with a coefficient of 1. PRBS13, PRBS11, PRBS9 and PRBS7 use a fixed
        /// 262144 with coefficients of 1/4, 1/16, 1/64 and 1/256. Any other pattern gets 262144
        /// with coefficient 1.
        /// </summary>
        public void GetLimitActualCount(Scope.TestPattern testPattern, out int limitActualCount, out double coefficient) 
        {
            coefficient = 1;
            switch (testPattern)
            {
                case Scope.TestPattern.SSPRQ:
                    limitActualCount = 0x080000 * Model.Data.PatternMultiply;
                    break;
                case Scope.TestPattern.PRBS15:
                    limitActualCount = 0x040000 * Model.Data.PatternMultiply;
                    break;
                case Scope.TestPattern.PRBS13:
                    coefficient = 1.0 / Math.Pow(2, 2);
                    limitActualCount = 0x040000;
                    break;
                case Scope.TestPattern.PRBS11:
                    coefficient = 1.0 / Math.Pow(2, 4);
                    limitActualCount = 0x040000;
                    break;
                case Scope.TestPattern.PRBS9:
                    coefficient = 1.0 / Math.Pow(2, 6);
                    limitActualCount = 0x040000;
                    break;
                case Scope.TestPattern.PRBS7:
                    coefficient = 1.0 / Math.Pow(2, 8);
                    limitActualCount = 0x040000;
                    break;
                default:
                    limitActualCount = 0x040000;
                    break;
            }
        }

        /// <summary>
        /// Prepares each target channel for a sampling-once pass and collects the equalized data
        /// through a callback. The callback is stored on each channel as SamplingOncePatternAction
        /// and appends to the temp lists, which are then handed back through the out parameters,
        /// indexed by channel number.
        /// </summary>
        public void AquistoinCalculateSamplingData(Scope.Channels targetChannels, TDECQTapBackgroundChannelData[] channelDataArray, bool[] aquisitionMorePattern, out System.Collections.Generic.List<double[]>[] equalizedDataLists, out IPhaseFactor[] eqPhaseFactors)
        {
            var targetChannelArray = targetChannels.ToChannelList();
            var equalizedDataLists_temp = new List<double[]>[Scope.ChannelArray.Length];
            var eqPhaseFactors_temp = new IPhaseFactor[Scope.ChannelArray.Length];
            // Runs once per processed pattern. It appends that pattern's equalized samples and
            // keeps the latest phase factor: the averaging interpolation factor in averaging mode,
            // otherwise the equalized step's waveform factor. It also copies the display scale
            // into the channel's background data.
            Action<MeasurementData, Scope.Channel> patternAction = (data, ch) =>
            {
                equalizedDataLists_temp[(int)ch].Add(data[ch].ExecutingSampleData[Scope.FilteredStep.Equalized]);
                if (data[ch].IsAveragingMode)
                {
                    eqPhaseFactors_temp[(int)ch] = data[ch].AveragingInterpolatePhaseFactor;
                }
                else
                {
                    eqPhaseFactors_temp[(int)ch] = data[ch][Scope.FilteredStep.Equalized].PhaseFactorForWaveform;
                }

                channelDataArray[(int)ch].Scale_div1e3 = data[ch].Scale_div1e3;
                channelDataArray[(int)ch].ScaleOffset = data[ch].ScaleOffset;
                channelDataArray[(int)ch].YTop = data[ch].YTop;
                channelDataArray[(int)ch].YRange = data[ch].YRange;
            };

            // Reuse sampling is stopped before the channel limits and the callback are changed.
            StopReuseSampling(targetChannels);

            int limitActualCount;
            double coefficient = 1.0;
            GetLimitActualCount(Model.Data.TestPattern, out limitActualCount, out coefficient);

            // Number of 16384-point arrays that fit the budget: 262144 / 16384 = 16, or 32 ×
            // PatternMultiply for SSPRQ. It sets each list's capacity and is the threshold for the
            // reuse queue check below.
            int maxDataFIFO = limitActualCount / 16384;
            foreach (var channel in targetChannelArray)
            {
                equalizedDataLists_temp[(int)channel] = new List<double[]>(maxDataFIFO);
                Model[channel].UpdateSamplingOnceExecutedMode(true);
                // A channel acquiring more patterns gets a reuse queue limit of
                // SamplingLimitPattern × maxDataFIFO. Its sample limit is the budget times the
                // truncated product of SamplingLimitPattern and the coefficient, but never less
                // than one budget. For PRBS13 with 8 patterns, 8 × 0.25 = 2 gives 524288. With 6
                // patterns, 1.5 truncates to 1. For PRBS7 with 8 patterns, 8/256 is below 1, so
                // the plain budget applies.
                if (aquisitionMorePattern[(int)channel])
                {
                    Model.Data[channel].ReuseSamplinDataQueueMaxCount_Next = Model.Data[channel].SamplingLimitPattern * maxDataFIFO;

                    if (Model.Data[channel].SamplingLimitPattern * coefficient < 1)
                    {
                        Model.Data[channel].SamplingOnceLimitActualCount = (uint)limitActualCount;
                    }
                    else
                    {
                        Model.Data[channel].SamplingOnceLimitActualCount = (uint)(limitActualCount * (int)(Model.Data[channel].SamplingLimitPattern * coefficient));
                    }
                }
                else
                {
                    Model.Data[channel].SamplingOnceLimitActualCount = (uint)limitActualCount;
                }
            }
            // Installs the same time limit, flags and callback on every target channel and sets
            // SamplingOnceTapCalculating, which the caller clears after the tap tasks finish.
            foreach (var channel in targetChannelArray)
            {
                Model.Data[channel].SamplingOnceLimitTime = 86400.0;
                Model.Data[channel].SamplingOnceReferenceEqualizer = false;
                Model.Data[channel].SamplingOncePatternAction = patternAction;
                Model.Data[channel].SamplingOnceTapCalculating = true;
            }

            // In reuse mode no new measurement is started. A reuse sampling request goes only to
            // channels whose reuse and waiting queues together hold at least maxDataFIFO entries.
            if (Model.Data.TapCalculateFromReuseSamplingData)
            {
                var reuseSamplingRequestChannels = targetChannels;
                foreach (var channel in targetChannelArray)
                {
                    // The two queue locks are taken in a fixed order, WaitExecuteSamplingDataQueue
                    // then ReuseSamplingDataQueueLock, so both counts are read as one total.
                    lock (Model.Result[channel].WaitExecuteSamplingDataQueue)
                    {
                        lock (Model.Result[channel].ReuseSamplingDataQueueLock)
                        {
                            if (Model.Result[channel].ReuseFilterdSamplingDataQueue.Count + Model.Result[channel].WaitExecuteSamplingDataQueue.Count < maxDataFIFO)
                            {
                                reuseSamplingRequestChannels = reuseSamplingRequestChannels & ~channel.ToChannels();
                            }
                        }
                    }
                }

                ReuseSamplingRequest(reuseSamplingRequestChannels, Scope.MeasurementStateRequest.None);
            }
            else
            {
                // Otherwise a fresh measurement runs with timeout mode on. This thread polls every
                // millisecond and leaves the loop only when no target channel reports Running.
                var runMeasurementChannels = targetChannels;
                var runMeasurementChannelList = ScopeExtension.ToChannelList(runMeasurementChannels);

                foreach (var ch in runMeasurementChannelList)
                {
                    Model.Data[ch].SamplingExecutedTimeoutMode = true;
                }

                StartMeasurement(runMeasurementChannels);
                bool isRunning;
                do
                {
                    System.Threading.Thread.Sleep(1);

                    isRunning = false;
                    foreach (var ch in runMeasurementChannelList)
                    {
                        if (Model[ch].Running == true)
                        {
                            isRunning = true;
                        }
                    }
                } while (isRunning == true);

                foreach (var ch in runMeasurementChannelList)
                {
                    // Timeout mode is switched off only after every channel has stopped.
                    Model.Data[ch].SamplingExecutedTimeoutMode = false;
                }
            }

            // Convert Array
            equalizedDataLists = equalizedDataLists_temp;
            // These are the same arrays the callback appended to, so the caller receives the
            // collected data directly.
            eqPhaseFactors = eqPhaseFactors_temp;

            // Restores the default reuse queue limit and leaves sampling-once mode on every target
            // channel, including those that did not acquire extra patterns.
            foreach (var channel in targetChannelArray)
            {
                Model.Data[channel].ReuseSamplinDataQueueMaxCount_Next = ApplicationWaveForm.Shared.SharedData.Debug.ReuseSamplinDataQueueMaxCount_Default;
                Model[channel].UpdateSamplingOnceExecutedMode(false);
            }
        }

        /// <summary>
        /// Update tap_calculate_setting Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="tapCalculateSetting"> tapCalculateSetting value </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateTapCalculateSetting(Scope.ChannelType type, Scope.TapCalculateSetting tapCalculateSetting)
        {
            // Model.UpdateAll applies the per-channel setter to the channels selected by type and
            // merges the results, and the view refreshes only when the summary is a success. The
            // other ExecutionResult methods below follow this pattern and differ in which views
            // they redraw.
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateTapCalculateSetting(value), tapCalculateSetting, type);

            if (result.ErrorSummary.IsSuccess())
            {
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update EqualizerType Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="equalizerType"> Equalizer type. Scope.EqualizerType.NonEq or Scope.EqualizerType.DFE </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateEqualizerType(Scope.ChannelType type, Scope.EqualizerType equalizerType)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateEqualizerType(value), equalizerType, type);

            if (result.ErrorSummary.IsSuccess())
            {
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update NumberOfPrecursors Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="precursors"> Number of pre tap. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateNumberOfPrecursors(Scope.ChannelType type, int precursors)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateNumberOfPrecursors(value), precursors, type);

            if (result.ErrorSummary.IsSuccess())
            {
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update EqualizerTapCount Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="count"> Tap count. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateEqualizerTapCount(Scope.ChannelType type, int count)
        {
            // Unlike the settings above, a tap count change also redraws the main view for the
            // selected channels before the dialog refreshes.
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateEqualizerTapCount(value), count, type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }

            return result;
        }


        /// <summary>
        /// Update Equalizer tap.
        /// </summary>
        /// <param name="channel"> Target channel.</param>
        /// <param name="tapIndex"> Tap index(from Min = 0 to Max = MAX_EQUALIZER_TAP_COUNT-1).</param>
        /// <param name="value"> tap value.</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet </returns>
        public ScopeError UpdateEqualizerTap(Scope.Channel channel, Scope.TapIndex tapIndex, double value)
        {
            // Sets a single tap on one channel, and on success redraws only that channel.
            ScopeError error = Model[channel].UpdateEqualizerTap(tapIndex, value);

            if (error.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(channel);
                MeasureDialog.UpdateView();
            }

            return error;
        }

        /// <summary>
        /// Update FiberEmulationFilterRate Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="rate"> FFE Bandwidth Factor. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateFiberEmulationFilterRate(Scope.ChannelType type, double rate)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateFiberEmulationFilterRate(value), rate, type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Update FiberEmulationFilterEnable Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="enable"> FFE enabled. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateFiberEmulationFilterEnable(Scope.ChannelType type, bool enable)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateFiberEmulationFilterEnable(value), enable, type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Update CTLEEnabled Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="enabled"> CTLE Enabled. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateCTLEEnabled(Scope.ChannelType type, bool enabled)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateCTLEEnabled(value), enabled, type);

            if (result.ErrorSummary.IsSuccess())
            {
                // Before redraw, the layout's current result type is refreshed from
                // Model.SearchResultType.
                LayoutPresenter.UpdateCurrentResultType(() => Model.SearchResultType(Scope.SwitchResultType.Current));
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Loads a CTLE file from ScopeData.CTLEPath joined to the name with no separator inserted.
        /// A missing file gives NotExists, and a model not measuring CTLE gives CanNotSet, both
        /// before anything changes. A null load or any exception resets CTLE to default taps,
        /// returns NotExists and keeps the old CTLEFileName. Only a successful load stores the
        /// name, updates mask state and redraws all channels.
        /// </summary>
        public ScopeError UpdateCTLEFile(string ctleFileName)
        {
            string ctlePath = ScopeData.CTLEPath + ctleFileName;
            if (!System.IO.File.Exists(ctlePath))
                return ScopeError.NotExists;

            if (!Model.Data.IsMeasureCTLE())
                return ScopeError.CanNotSet;

            ScopeError result = ScopeError.None;
            try
            {
                var ctle = CTLE.FileReader.LoadFile(ctlePath);

                if (ctle != null)
                {
                    Model.Data.CTLEFileName = ctleFileName;
                    Model.Data.CTLE = ctle;
                    Model.UpdateMaskDisabledFromParameterCondition();

                }
                else
                {
                    Model.Data.CTLE = new CTLE(Scope.DefaultTap);
                    result = ScopeError.NotExists;
                }
            }
            catch
            {
                Model.Data.CTLE = new CTLE(Scope.DefaultTap);
                result = ScopeError.NotExists;
            }
            if (result.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() => Model.SearchResultType(Scope.SwitchResultType.Current));
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Reloads the stored CTLE file. It returns SettingConflict when no channel model measures
        /// CTLE, and None without loading when the stored name is "N/A". Otherwise it returns the
        /// load above, which checks the shared Model.Data rather than each channel.
        /// </summary>
        public ScopeError UpdateCTLEFile()
        {
            bool found = Model.Any(m => m.Data.IsMeasureCTLE());
            if (!found)
                return ScopeError.SettingConflict;

            if (Model.Data.CTLEFileName == "N/A")
                return ScopeError.None;

            return UpdateCTLEFile(Model.Data.CTLEFileName);
        }

        /// <summary>
        /// Update DeEmbeddingEnabled Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="enabled"> DeEmbedding Enabled. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateDeEmbeddingEnabled(Scope.ChannelType type, bool enabled)
        {
            var result = Model.UpdateAll((ch, value) => Model[ch].UpdateDeEmbeddingEnabled(value), enabled, type);

            if (result.ErrorSummary.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() => Model.SearchResultType(Scope.SwitchResultType.Current));
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Returns SettingConflict before touching the model when no channel measures de-embedding.
        /// On success the result type, all channels and the dialog are refreshed.
        /// </summary>
        public ScopeError UpdateDeEmbeddingFile(string deEmbeddingFileName, Scope.DeEmbeddingNumber number)
        {
            bool found = Model.Any(m => m.Data.IsMeasureDeembedding(m.Channel));
            if (!found)
                return ScopeError.SettingConflict;

            var result = Model.UpdateDeEmbeddingFile(deEmbeddingFileName, number);

            if (result.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() => Model.SearchResultType(Scope.SwitchResultType.Current));
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update DeEmbedding Mode.
        /// </summary>
        /// <param name="mode">Normal=DM(dd) / Expand=CM into 16UDT LSB side(cd->dd).</param>
        /// <param name="number"> DeEmbedding number.</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / overflow=OverFlow / unsupport=OutOfService.</returns>
        public ScopeError UpdateDeEmbeddingMode(Scope.DeEmbeddingMode mode, Scope.DeEmbeddingNumber number)
        {
            ScopeError result = Model.UpdateDeEmbeddingMode(mode, number);

            if (result.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update DeEmbedding PortNumbering.
        /// </summary>
        /// <param name="numbering">Numeric or alphabetical.</param>
        /// <param name="number"> DeEmbedding number.</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / overflow=OverFlow / unsupport=OutOfService.</returns>
        public ScopeError UpdatePortNumbering(DeEmbedding.PortNumbering numbering, Scope.DeEmbeddingNumber number)
        {
            // On success the stored de-embedding file is loaded again after the numbering change.
            // The reload's result is not checked and does not affect the return value.
            ScopeError result = Model.UpdatePortNumbering(numbering, number);

            if (result.IsSuccess())
            {
                Model.UpdateDeEmbeddingFile(Model.Data[number].DeEmbeddingFileName, number);
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }

            return result;
        }

        public ScopeError UpdateFlipSParameter(bool value, Scope.DeEmbeddingNumber number)
        {
            // Same reload step as for port numbering, run after the flip setting changes.
            ScopeError result = Model.UpdateFlipSParameter(value, number);

            if (result.IsSuccess())
            {
                Model.UpdateDeEmbeddingFile(Model.Data[number].DeEmbeddingFileName, number);
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }

            return result;
        }

        public ScopeError UpdateAntialiasingFilter(bool value)
        {
            ScopeError result = Model.UpdateAntialiasingFilter(value);

            if (result.IsSuccess())
            {
                // Sets averaging on every channel to the filter value. That update's result is
                // discarded, so the return value reflects only the filter change.
                Model.UpdateAll((ch, v) => Model[ch].UpdateAveragingEnabled(v), value, Scope.ChannelType.ALL);

                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                SetupDialog.UpdateView();
                MeasureDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update AllSelect Parameter.
        /// </summary>
        /// <param name="enable"> AllSelect enable. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateAllSelect(bool enable)
        {
            // On success, refreshes the main view, its quick menu buttons and, if one is open, the
            // current setting dialog.
            ScopeError result = Model.UpdateAllSelect(enable);

            if (result.IsSuccess())
            {
                ScopeMainView.UpdateView();
                ScopeMainView.UpdateViewQuickMenuButton();
                if (ScopeMainView.CurrentSettingDialog != null)
                {
                    ScopeMainView.CurrentSettingDialog.UpdateView();
                }
            }

            return result;
        }

        /// <summary>
        /// Update ChannelColor Parameter.
        /// </summary>
        /// <param name="type"> Targeted channel type. </param>
        /// <param name="color"> Color.</param>
        /// <param name="waveformType"> WaveformType.</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateChannelColor(Scope.ChannelType type, Scope.ColorID color, Scope.ReferenceEqualizer waveformType)
        {
            ExecutionResult errors = null;

            // errors is assigned inside this callback, so DoMeasurementDrawView must run it before
            // returning; otherwise errors is still null when it is read below. A successful color
            // change inside the callback also requests a redraw of the GND bitmap.
            DoMeasurementDrawView(() =>
            {
                errors = Model.UpdateAll((ch, valueColor, valueWaveformType) => Model[ch].UpdateChannelColor(valueColor, valueWaveformType), color, waveformType, type);

                if (errors.ErrorSummary.IsSuccess())
                {
                    Model.SetRedrawGNDBitmapRequest();
                }
            });

            // Controls tied to channel color are refreshed only after the draw callback has
            // finished.
            if (errors.ErrorSummary.IsSuccess())
            {
                ScopeMainView.UpdateViewControlRelateChannelColor();
            }
            return errors;
        }

        /// <summary>
        /// Update ActiveChannelButton Color and ext.
        /// </summary>
        /// <param name="button"> Target Button.</param>
        public void UpdateActiveChannelButtonColor(BertWaveButton button)
        {
            // The button mirrors the active channel. It takes the channel's enabled state, a
            // colored image from the current waveform color or a disabled image, and a label built
            // from the channel's name.
            button.Enabled = Model.Data[Model.Data.InnerActiveChannel].Enabled;
            if (Model.Data[Model.Data.InnerActiveChannel].Enabled)
                button.BackgroundImage = ScopeDrawing.DrawChannelButtonImage(button.Size, Model.Active.CurrentWaveformColor.GetBaseColor());
            else
                button.BackgroundImage = ScopeDrawing.DrawDisableButtonImage(button.Size);

            button.Text = "Ch " + Model.Data.InnerActiveChannel.ToString();
        }

        /// <summary>
        /// Makes the same image choice as the button update, for a picture box; its enabled state
        /// and text are left as they are.
        /// </summary>
        public void UpdateActiveChannelPictColor(PictureBox pict)
        {
            if (Model.Data[Model.Data.InnerActiveChannel].Enabled)
                pict.BackgroundImage = ScopeDrawing.DrawChannelButtonImage(pict.Size, Model.Active.CurrentWaveformColor.GetBaseColor());
            else
                pict.BackgroundImage = ScopeDrawing.DrawDisableButtonImage(pict.Size);
        }

        /// <summary>
        /// Update PeakPowerHitRatio Parameter.
        /// </summary>
        /// <param name="value"> Value(%).</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdatePeakPowerHitRatio(double value)
        {
            // On success all channels redraw, and both the PAM4 measurement setup dialog and the
            // measurement item view refresh.
            ScopeError result = Model.UpdatePeakPowerHitRatio(value);

            if (result.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
                UpdateMeasurementItemView();
            }
            return result;
        }

        /// <summary>
        /// Update NoiseCoefficient Parameter.
        /// </summary>
        /// <param name="type"> Targeted channel type. </param>
        /// <param name="nc"> Noise Coemfficient </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateNoiseCoefficient(Scope.ChannelType type, double nc)
        {
            // The noise coefficient redraws through ParamChanged_RedrawWithFilter, whereas the
            // mode change below uses ParamChanged_Redraw.
            ExecutionResult result = Model.UpdateAll((ch, value) => Model[ch].UpdateNoiseCoefficient(value), nc, type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_RedrawWithFilter(type);
                MeasureSetupPAM4Dialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update NoiseCoefficientMode Parameter.
        /// </summary>
        /// <param name="type"> Target channel type. </param>
        /// <param name="mode"> NoiseCoefficient mode. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ExecutionResult UpdateNoiseCoefficientMode(Scope.ChannelType type, Scope.NoiseCoefficientMode mode)
        {
            ExecutionResult result = Model.UpdateAll((ch, value) => Model[ch].UpdateNoiseCoefficientMode(value), mode, type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureSetupPAM4Dialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// Update AdjustmentLimit Parameter.
        /// </summary>
        /// <param name="value"> Value(%).</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateAdjustmentLimit(double value)
        {
            ScopeError result = Model.UpdateAdjustmentLimit(value);

            if (result.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Update HistogramSpacing Parameter.
        /// </summary>
        /// <param name="value"> Value(%).</param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateHistogramSpacing(double value)
        {
            ScopeError result = Model.UpdateHistogramSpacing(value);

            if (result.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                MeasureSetupPAM4Dialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// Update LinearityCorrectionLevels Execute Parameter.
        /// </summary>
        /// <param name="value"> UsingLinearityCorrectionLevel. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateLinearityCorrectionLevelsEnable(int value)
        {
            // The three linearity and power settings are stored as integer parameters, and on
            // success amplitude and time results are recalculated.
            ScopeError result = Model.UpdateParameterInt(ScopeParameterID.UsingLinearityCorrectionLevel, value);

            if (result.IsSuccess())
            {
                ReCalculateAmplitudeTime();
            }

            return result;
        }

        /// <summary>
        /// Update LinearityAnnex120DPowerCorrectionEnable Parameter.
        /// </summary>
        /// <param name="value"> LinearityAnnex120DPowerCorrectionEnable. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateLinearityAnnex120DPowerCorrectionEnable(bool value)
        {
            // Convert.ToInt32 maps true to 1 and false to 0.
            ScopeError result = Model.UpdateParameterInt(ScopeParameterID.LinearityAnnex120DPowerCorrectionEnable, Convert.ToInt32(value));

            if (result.IsSuccess())
            {
                ReCalculateAmplitudeTime();
            }

            return result;
        }
        /// <summary>
        /// Update AveragePowerSource Parameter.
        /// </summary>
        /// <param name="value"> AveragePowerSource. </param>
        /// <returns>Success = ScopeError.None /  changed=CanNotSet / noTarget=SettingConflict.</returns>
        public ScopeError UpdateAveragePowerSource(Scope.AveragePowerSource value)
        {
            ScopeError result = Model.UpdateParameterInt(ScopeParameterID.AveragePowerSource, (int)value);

            if (result.IsSuccess())
            {
                ReCalculateAmplitudeTime();
            }

            return result;
        }

        public ScopeError UpdateAnalogDUTNoiseCorrection(bool value)
        {
            // Writes the shared debug flag directly with no model check. It then asks every
            // channel to clear and reuse its sampling data, and the method always returns None.
            ApplicationWaveForm.Shared.SharedData.Debug.AnalogDUTNoiseCorrection = value;

            UpdateMeasurementStateRequest(Scope.Channels.AllChannels, Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest);

            return ScopeError.None;
        }
    }
}
