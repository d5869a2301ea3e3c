/*
 * Builds, for one channel at a time, the sample blocks that feed the pixel database, the averages,
 * pattern lock and PAM4 accumulation, then drives the draw task that measures the channels and
 * renders the eye bitmap. In fast coherent eye mode, CreateFilteredPatternData joins queued
 * waveform chunks, or in averaging mode the shared average buffers, into one pattern-sized block.
 * Its PatternNo tells ExecuteSamplingForPattern when a pattern cycle resets and when it completes;
 * ExecuteSampling handles each waveform on the other path. RunDrawTask starts DrawWaveformData
 * under a lock with a fresh cancellation token, and DrawWaveformData measures while holding the
 * screen-capture and measurement locks. Measurement-state requests hold per-channel wait locks and
 * poll until the model clears them, and background tasks per channel are chained so each starts
 * after the unfinished ones on its channels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ApplicationWaveForm
{
    // ReSharper disable once InconsistentNaming
    internal partial class ScopePresenter
    {
        #region Per-Channel Method

        /// <summary>
        /// Returns one pattern-sized block for the channel, or null when there is nothing new to
        /// draw. A block comes from queued waveform chunks when at least one pattern's worth is
        /// waiting; otherwise, in averaging mode, it comes from a freshly updated average buffer
        /// slot.
        /// </summary>
        public FilteredPatternData CreateFilteredPatternData(MeasurementData data, Scope.Channel channel)
        {
            // Pattern blocks exist only in fast coherent eye mode; null makes
            // ExecuteSamplingForPattern return without doing anything.
            if (data.FastCoherentEyeMode == false) return null;

            // Both data branches assign every one of these locals; the last branch returns null,
            // so the initializer at the end never sees an unassigned value.
            double[] filteredRawData;
            double[] filteredData;
            double[] equalizedData;
            double[] filteredTimebaseCorrection;
            double[] previousTimeBaseCorrection;          // to update pixeldb properly
            // 패턴 데이터를 그리는데 충분한 샘플 데이터를 수신하지 못한 경우 - continue
            int oneCalculableDataCount = (int)Math.Ceiling(data.PatternLength * data.BasePhaseFactor.SamplePerUI);
            // Zero means one block already spans a whole pattern; 1 to PatternMultiply marks which
            // slice of a multi-part pattern this block fills.
            int currentPatternNo;

            // The threshold is one pattern's samples, rounded up. For example, PatternLength 127
            // at SamplePerUI 16.5 gives ceil(2095.5) = 2096 samples.
            if (MeasurementChannelData.GetSampleCount(data[channel].WaveformToPatternQueue) >= oneCalculableDataCount)
            {
                // PatternLength에 도달하면 부족한 분량은 다음번에 합류하는 형태로 구분 처리
                List<FilteredWaveformData> sampleDataList = new List<FilteredWaveformData>();
                // Dequeues one chunk and then stops if the remainder, as counted by
                // GetSampleCount, still holds a full pattern; otherwise it drains the whole queue.
                // With 3000-sample chunks and a 2096 threshold, two queued chunks yield one chunk
                // taken, and one queued chunk is simply taken.
                while (data[channel].WaveformToPatternQueue.Count > 0)
                {
                    sampleDataList.Add(data[channel].WaveformToPatternQueue.Dequeue());
                    if (MeasurementChannelData.GetSampleCount(data[channel].WaveformToPatternQueue) >= oneCalculableDataCount)
                        break;
                }

                // Each filter step is concatenated across the taken chunks in dequeue order, so
                // the three arrays stay index-aligned.
                filteredRawData = sampleDataList.SelectMany(sampleData => sampleData[Scope.FilteredStep.RawData]).ToArray();
                filteredData = sampleDataList.SelectMany(sampleData => sampleData[Scope.FilteredStep.Filtered]).ToArray();
                equalizedData = sampleDataList.SelectMany(sampleData => sampleData[Scope.FilteredStep.Equalized]).ToArray();
                // Only the first chunk's raw length is used as the per-cycle size.
                int oneCycleDataCount = sampleDataList[0][Scope.FilteredStep.RawData].Length;
                // When a single chunk already exceeds one pattern, no multi-slice bookkeeping is
                // needed. Otherwise the slice number is the pattern count modulo PatternMultiply,
                // with 0 mapped to PatternMultiply. With PatternMultiply 4, a count of 5 gives
                // slice 1 and a count of 8 gives slice 4.
                if (oneCalculableDataCount < oneCycleDataCount)
                    currentPatternNo = 0;        // 패턴 갱신이 필요 없음
                else
                {
                    currentPatternNo = data[channel].TotalActualPatternCount % data.PatternMultiply;
                    if (currentPatternNo == 0) currentPatternNo = data.PatternMultiply;     // 패턴 갱신이 필요한 경우 1 ~ PatternMultiply
                }

                // Time-base corrections are gathered only with precision trigger; otherwise the
                // block carries null.
                filteredTimebaseCorrection = data.PrecisionTriggerEnabled
                    ? sampleDataList.SelectMany(sampleData => sampleData.TimeBaseCorrection).ToArray()
                    : null;

                // The block starts at the first chunk, so that chunk's previous correction is the
                // one that precedes the whole block.
                previousTimeBaseCorrection = sampleDataList.First().PreviousTimeBaseCorrection;
            }
            else if (data[channel].IsAveragingMode)
            {
                // In averaging mode the block carries no raw data or time-base corrections; only
                // the filtered and equalized steps are filled.
                filteredRawData = null;
                previousTimeBaseCorrection = null;
                filteredTimebaseCorrection = null;

                double[][] averageBuffers;
                double[] averageBuffer;
                int indexMultiplayIndex;

                // Picking a slot, clearing its flag and copying its buffer all happen under
                // AverageBufferLock, so these steps see one consistent state with respect to other
                // holders of that lock.
                lock (Model.Result[channel].AverageBufferLock)
                {
                    // Takes the lowest-numbered slot whose update flag is set; if no slot is
                    // flagged there is no new average, so the method returns null.
                    indexMultiplayIndex =
                        Array.FindIndex(Model.Result[channel].IsAverageBufferUpdate, update => update);

                    if (indexMultiplayIndex == -1) return null;

                    // Clearing the flag stops the same slot from being returned again until it is
                    // flagged anew.
                    Model.Result[channel].IsAverageBufferUpdate[indexMultiplayIndex] = false;

                    // A zero loop count yields PatternNo 0 (whole-pattern block); otherwise slot
                    // index 0 becomes PatternNo 1, and so on.
                    if (Model.Result[channel].AverageLoopCount == 0)
                        currentPatternNo = 0;
                    else
                        currentPatternNo = indexMultiplayIndex + 1;

                    // When the last DSP area index, compared by that type's own >= operator, is at
                    // or past the current index and lies in this slot, the leading samples up to
                    // its SampleIndex are zeroed. This is done on copies, so the shared buffers
                    // keep their values.
                    if (Model.Result[channel].AverageLastDSPAreaIndex >= Model.Result[channel].AverageCurrentIndex &&
                        Model.Result[channel].AverageLastDSPAreaIndex.MultiplyIndex ==
                        indexMultiplayIndex)
                    {
                        // Array.Clone is shallow: the outer array is new but its rows are still
                        // the shared buffers, which is why the chosen row is cloned separately and
                        // swapped in.
                        averageBuffers = (double[][])Model.Result[channel].AverageBuffers.Clone();
                        averageBuffer = (double[])Model.Result[channel].AverageBuffers[indexMultiplayIndex].Clone();
                        int sampleIndex = Model.Result[channel].AverageLastDSPAreaIndex.SampleIndex;
                        for (int i = 0; i < sampleIndex; ++i)
                        {
                            averageBuffer[i] = 0;
                        }
                        averageBuffers[indexMultiplayIndex] = averageBuffer;
                    }
                    else
                    {
                        // Otherwise the shared buffers are used by reference, with no copy.
                        averageBuffers = Model.Result[channel].AverageBuffers;
                        averageBuffer = Model.Result[channel].AverageBuffers[indexMultiplayIndex];
                    }
                }

                // Starts from the channel's equalizer taps; noise-reduction taps are added only
                // when a noise coefficient mode is active and a filter is selected.
                IFilterTaps[] filterTaps = data[channel][Scope.FilteredStep.Equalized].FilterTapArray;
             
                if (Model.Data[channel].NoiseCoefficientMode != Scope.NoiseCoefficientMode.OFF && data[channel].Filter != Scope.Filter.NoFilter)
                {
                    // UpdatedScopeNoise marks the equalized noise taps as already computed for
                    // this data set, so UpdateReduceScopeNoiseTaps runs once per data set rather
                    // than once per block.
                    if (data[channel].UpdatedScopeNoise.Contains(Scope.FilteredStep.Equalized) == false)
                    {
                        var filter = ScopeChannelData.GetBasedFilter(data[channel].FilterParam);
                        var scopeNoiseBeforeFilter =
                            ScopeChannelData.GetScopeNoiseBeforeFilter(Model, filter, channel);

                        Model.Data[channel].DigitalFilters[data[channel].Filter].UpdateReduceScopeNoiseTaps(null,
                            data[channel][Scope.FilteredStep.Equalized].FilterTapArray,
                            Model.Data[channel].NoiseCoefficientMode, scopeNoiseBeforeFilter,
                            Scope.FilteredStep.Equalized);

                        data[channel].UpdatedScopeNoise.Add(Scope.FilteredStep.Equalized);
                    }

                    // The extra taps are appended to a new array built through a list, so the
                    // channel's own FilterTapArray keeps its length.
                    if (Model.Data[channel].DigitalFilters[data[channel].Filter].ReduceScopeNoiseForEqualizedTaps != null)
                    {
                        List <IFilterTaps> list = filterTaps.ToList();
                        list.Add(Model.Data[channel]
                            .DigitalFilters[data[channel].Filter]
                            .ReduceScopeNoiseForEqualizedTaps);
                        filterTaps = list.ToArray();
                    }
                }
                
                // The equalized block is computed from all slot buffers for the chosen slot
                // through the combined taps; the filtered block is the slot's buffer itself, or
                // its zeroed copy.
                var sampleDataWrapper = new SamplingDataFunctions.NormalMultiFilteredEnumerable(
                    averageBuffers, indexMultiplayIndex, data.PatternMultiply, filterTaps);
                equalizedData = sampleDataWrapper.ToSingleArray();
                filteredData = averageBuffer;
            }
            else
                return null;

            // The block is stamped with the current time, and each filter step is stored through
            // the indexer.
            return new FilteredPatternData(DateTime.Now)
            {
                [Scope.FilteredStep.RawData] = filteredRawData,
                [Scope.FilteredStep.Filtered] = filteredData,
                [Scope.FilteredStep.Equalized] = equalizedData,
                TimeBaseCorrection = filteredTimebaseCorrection,
                PreviousTimeBaseCorrection = previousTimeBaseCorrection,
                PatternNo = currentPatternNo
            };
        }

        /// <summary>
        /// Handles one waveform on the non-pattern path. It refreshes the pixel database and
        /// averages for both equalizer states, runs PAM4 accumulation and, on the first pattern,
        /// pattern search. It also publishes the filtered samples to the remote trace queue and
        /// advances DataIndex.
        /// </summary>
        public void ExecuteSampling(MeasurementData data, Scope.Channel channel, FilteredWaveformData waveformData)
        {
            // 패턴 데이터를 그리는데 충분한 샘플 데이터를 수신하지 못한 경우 - continue
            if (waveformData == null) return;
            // Stored before any work starts, because the PAM4 accumulation below reads its samples
            // from ExecutingSampleData rather than from the argument.
            data[channel].ExecutingSampleData = waveformData;

            // Old sample data is cleared before the new points are added, so the database reflects
            // this waveform's window.
            Model.ClearOldSampleDataFromPixelDB(data, channel);

            // Runs once per equalizer state: it turns samples into pixel points and adds them to
            // the database, scaling the database down when the add reports it. It then updates
            // averages and sample counts and, for non-averaging persistency, keeps the points for
            // later aging.
            void AccumulateNonEqualized(object state)
            {
                var equalized = (Scope.ReferenceEqualizer)state;
                var points = Model.SampleDataToPixelPoints(data, channel, equalized).ToArray();

                if (SamplingDataFunctions.AddPointsToPixelDB(
                    data[channel][equalized].SamplingPixelData,
                    points,
                    data.WaveformPerUI))
                {
                    SamplingDataFunctions.PixelDBScaleDown(data[channel][equalized].SamplingPixelData);
                }

                Model.SampleDataToAverageValue(data, channel, equalized);
                Model.UpdateSampleCount(data, channel, equalized, points.Length);
                if (data[channel].IsAveragingMode == false &&
                    data[channel].AccumulationType == Scope.AccumulationType.Persistency)
                {
                    data[channel][equalized].PersistencyPointQueue.Enqueue(points);
                }
            }
            // The On pass runs on a pool task only when an equalizer is measured, while the Off
            // pass runs on this thread. The wait ensures both are done before the persistency
            // timestamp and pattern search below.
            Task taskEqualized = null;
            if (data[channel].IsMeasurementAnyEqualizer)
                taskEqualized = Task.Factory.StartNew(AccumulateNonEqualized, Scope.ReferenceEqualizer.On);
            AccumulateNonEqualized(Scope.ReferenceEqualizer.Off);
            if(ScopeUtility.IsTaskRunning(taskEqualized))
                taskEqualized.Wait();
            
            if (data[channel].IsAveragingMode == false &&
                data[channel].AccumulationType == Scope.AccumulationType.Persistency)
            {
                // One timestamp per waveform is queued, matching the one point batch queued per
                // equalizer state, so timestamps and point batches can be paired by position.
                data[channel].PersistencyTimestampQueue.Enqueue(waveformData.MakeTime);
            }

            Task taskIntel = null;
            Task taskIntelEqualized = null;

            // PAM4 accumulation starts here but is not awaited until after pattern search, so the
            // two overlap; the Off state always gets a task.
            if (data[channel].SignalType.IsPAM4())
            {
                void AccumulateIntel(object arg)
                {
                    var equalized = (Scope.ReferenceEqualizer)arg;
                    // Off accumulates the filtered samples and On the equalized ones.
                    var filteredStep = equalized == Scope.ReferenceEqualizer.Off
                        ? Scope.FilteredStep.Filtered
                        : Scope.FilteredStep.Equalized;

                    double[] waveform = data[channel].ExecutingSampleData[filteredStep];
                    Model.Result[channel][equalized].PAM4_OMA.Ver2Calculater.UpdateSamplePerUI(data.BasePhaseFactor.SamplePerUI);
                    // The samples-per-UI and the accumulation limit are set again on every
                    // waveform before the samples are added.
                    Model.Result[channel][equalized].PAM4_OMA.Ver2Calculater.UpdateMaxAccumulateCount(32);
                    Model.Result[channel][equalized].PAM4_OMA.Ver2Calculater.AccumulateSamplingData(waveform);
                }

                if (data[channel].IsMeasurementAnyEqualizer)
                    taskIntelEqualized = Task.Factory.StartNew(AccumulateIntel, Scope.ReferenceEqualizer.On);
                taskIntel = Task.Factory.StartNew(AccumulateIntel, Scope.ReferenceEqualizer.Off);
                
            }

            // Pattern search runs only while no pattern has yet been counted; without Persist it
            // resets the pattern state. The taskEqualized variable is reused, since the earlier
            // task has already been awaited.
            if (data[channel].TotalActualPatternCount == 0)
            {
                bool isPatternReset = !data[channel].Persist;
                void PatternSearch(object state)
                {
                    Model.ComputeSymbolPatternLockandOMA(data, channel, (Scope.ReferenceEqualizer)state, isPatternReset);
                }

                if (data[channel].IsMeasurementAnyEqualizer)
                    taskEqualized = Task.Factory.StartNew(PatternSearch, Scope.ReferenceEqualizer.On);
                PatternSearch(Scope.ReferenceEqualizer.Off);

                if (ScopeUtility.IsTaskRunning(taskEqualized))
                    taskEqualized.Wait();
            }

            if (data[channel].SignalType.IsPAM4() )
            {
                if (ScopeUtility.IsTaskRunning(taskIntel))
                    taskIntel.Wait();
                if (ScopeUtility.IsTaskRunning(taskIntelEqualized))
                    taskIntelEqualized.Wait();
            }

            // Marks the pixel database as updated by this waveform.
            data[channel].LastPixelDBUpdate = true;

            // 특정 시퀀스에서 활용하기 위해 1회 waveform 직후 샘플링 1회 실행
            if (Model.Data[channel].SamplingOnceExecutedMode)
            {
                // The delegate is read once into a local so that the null check and the call use
                // the same value.
                var action = Model.Data[channel].SamplingOnceWaveformAction;
                action?.Invoke(data, channel);
            }

            // Trace data is published unless fast coherent eye and averaging are both on.
            if (data.FastCoherentEyeMode == false || data[channel].IsAveragingMode == false)
            {
                SampleDataWithIndex sampleDataWithIndex = new SampleDataWithIndex();
                sampleDataWithIndex.DataIndex = data[channel].DataIndex;
                sampleDataWithIndex.SampleData = waveformData[Scope.FilteredStep.Filtered];
                sampleDataWithIndex.NumberOfSamples = data.NumberOfSamples;
                // In fast sampling mode the total reflects the display sample count rather than
                // the acquired count.
                sampleDataWithIndex.NumberTotalSamples = data.FastSamplingMode ? Model.Data.DisplayNumberOfSamples : sampleDataWithIndex.NumberOfSamples;

                // LOS를 체크하고 소스를 넘기는 도중에 문제가 발생하지 않도록 조치
                if (Monitor.TryEnter(Model.Result[channel].RemoteTraceDataQueueLock))
                {
                    // 최신 정보를 보낼 수 있도록 큐 초기화
                    Model.Result[channel].RemoteTraceDataQueue.Clear();
                    Model.Result[channel].RemoteTraceDataQueue.Enqueue(sampleDataWithIndex);
                    // Only the branch that acquired the lock releases it; the fallback below
                    // enqueues without clearing, so the queue may grow there.
                    Monitor.Exit(Model.Result[channel].RemoteTraceDataQueueLock);
                }
                else
                {
                    // 세마포 획득 실행은 해당 코드에서만 하고 있기 때문에 세마포 획득에 실패할 일은 없으나 만약을 위해 분기를 진행
                    Model.Result[channel].RemoteTraceDataQueue.Enqueue(sampleDataWithIndex);
                }
            }

            // Any exception while advancing DataIndex restarts the index at zero.
            try
            {
                ++data[channel].DataIndex;
            }
            catch
            {
                data[channel].DataIndex = 0;
            }
        }

        /// <summary>
        /// Handles one pattern block. It decides from PatternNo whether this block resets the
        /// accumulated pattern and whether it completes a cycle. It then updates both equalizer
        /// states and sets the last-update flags.
        /// </summary>
        public void ExecuteSamplingForPattern(MeasurementData data, Scope.Channel channel, FilteredPatternData patternData)
        {
            // 패턴 데이터를 그리는데 충분한 샘플 데이터를 수신하지 못한 경우 - continue
            if (patternData == null) return;
            data[channel].ExecutingSampleData = patternData;

            var isAveraging = data[channel].IsAveragingMode;

            bool isPatternReset;
            bool isPatternUpdate;
            // A whole-pattern block (PatternNo 0) always completes a cycle and resets unless
            // Persist is set. For slices, the first slice resets unless Persist is set with at
            // least two counted patterns, and only the last slice completes. With PatternMultiply
            // 4, slice 1 may reset, slices 2 and 3 only add, and slice 4 completes.
            if (patternData.PatternNo == 0)
            {
                isPatternReset = !data[channel].Persist;
                isPatternUpdate = true;
            }
            else
            {
                // Cleardb 사이에 예외 케이스 방지
                if ((data[channel].Persist && data[channel].TotalActualPatternCount >= 2) == false)
                    isPatternReset = patternData.PatternNo == 1;
                else
                    isPatternReset = false;
                isPatternUpdate = patternData.PatternNo == data.PatternMultiply;
            }

            // A reset clears the full-pattern flag; the pixel-database flag is cleared only in
            // averaging mode, where that flag is set again when a cycle completes.
            if (isPatternReset)
            {
                if (isAveraging)
                    data[channel].LastPixelDBUpdate = false;
                data[channel].LastFullPatternUpdate = false;
            }
            
            // Per equalizer state: it updates the plain pixel database and averages (averaging
            // mode) or clears the layered database (on reset otherwise). It then computes the
            // pattern lock and adds the points to the layered database using that result.
            void CalculateThread(object state)
            {
                var equalized = (Scope.ReferenceEqualizer) state;
                var points = Model.SampleDataToPixelPoints(data, channel, equalized);

                // In averaging mode a reset clears this state's data before the new points go in,
                // so each cycle starts empty.
                if (isAveraging)
                {
                    if (isPatternReset)
                        data[channel][equalized].Clear();

                    SamplingDataFunctions.AddPointsToPixelDB(
                        data[channel][equalized].SamplingPixelData,
                        points,
                        data.WaveformPerUI);

                    Model.SampleDataToAverageValue(data, channel, equalized);

                    if (isPatternUpdate)
                    {
                        // The sample count covers the whole cycle: block length times PatternNo
                        // when it is 2 or more. A 2096-sample block completing slice 4 counts 8384
                        // samples.
                        int sampleCount = patternData[Scope.FilteredStep.Equalized].Length;
                        if (patternData.PatternNo >= 2) sampleCount *= patternData.PatternNo;
                        Model.UpdateSampleCount(data, channel, equalized, sampleCount);
                    }
                }
                else if (isPatternReset)
                {
                    data[channel][equalized].LayeredPixelDBClear();
                }

                // In averaging mode PAM4 accumulation runs in parallel with the pattern lock; it
                // is awaited before the layered points are added.
                Task intelTask = null;
                if (isAveraging)
                {
                    void CalculateIntel()
                    {
                        var step = Scope.ToFilteredStep(equalized);

                        Model.Result[channel][equalized].PAM4_OMA.Ver2Calculater.AccumulateSamplingData(
                            data[channel].ExecutingSampleData[step]);
                    }

                    intelTask = Task.Factory.StartNew(CalculateIntel);
                }

                // The pattern result must exist before the layered add below, which needs it.
                var patternResult = Model.ComputeSymbolPatternLockandOMA(data, channel, equalized, isPatternReset);
                if (ScopeUtility.IsTaskRunning(intelTask))
                    intelTask.Wait();

                Model.AddPointsPixelDBwithLayer(points, patternResult, data, channel, equalized);
            }

            // Same split as above: the On state runs on a pool task only when an equalizer is
            // measured, and the Off state runs here.
            Task taskEqualized = null;
            if (data[channel].IsMeasurementAnyEqualizer)
                taskEqualized =  Task.Factory.StartNew(CalculateThread, Scope.ReferenceEqualizer.On);
            CalculateThread(Scope.ReferenceEqualizer.Off);
            if (ScopeUtility.IsTaskRunning(taskEqualized))
                taskEqualized.Wait();

            // A completed cycle sets the pixel-database flag in averaging mode. The full-pattern
            // flag is set only once TotalPatternCount reaches 1.
            if (isPatternUpdate)
            {
                if (isAveraging)
                    data[channel].LastPixelDBUpdate = true;
                data[channel].LastFullPatternUpdate = data[channel].TotalPatternCount >= 1;
            }

            // 특정 시퀀스에서 활용하기 위해 1회 pattern 직후 샘플링 1회 실행
            if (Model.Data[channel].SamplingOnceExecutedMode)
            {
                var action = Model.Data[channel].SamplingOncePatternAction;
                action?.Invoke(data, channel);
            }
        }
        #endregion

        /// <summary>
        /// Forwards the rate to the model's sampling-rate object.
        /// </summary>
        public void UpdateVariableSamplingRate(int rate)
        {
            Model.Data.SamplingRate.UpdateVariableSamplingRate(rate);
        }

        /// <summary>
        /// Re-runs the amplitude and time measurements for all channels.
        /// </summary>
        public void RequestUpdateResult()
        {
            ReCalculateAmplitudeTime();
        }

        /// <summary>
        /// Refreshes the main view and each dialog, one after another.
        /// </summary>
        public void RequestUpdateView()
        {
            ScopeMainView.UpdateViewQuickMenuButton();
            ScopeMainView.UpdateView();
            CRUControl.UpdateView();
            AmplitudeDialog.UpdateView();
            MeasureSetupPAM4Dialog.UpdateView();
            SetupDialog.UpdateView();
            HistogramDialog.UpdateView();
            MeasureDialog.UpdateView();
            TimeDialog.UpdateView();
        }

        protected void ReCalculateAmplitudeTime()
        {
            var channels = Model.GetChannels(Scope.ChannelType.ALL);
            ReCalculateAmplitudeTime(channels);
        }

        /// <summary>
        /// For each channel, clears the result items for both equalizer states, marks TDECQ as
        /// needing recalculation and re-measures under the current DrawToken. The view update runs
        /// once, after all channels.
        /// </summary>
        protected void ReCalculateAmplitudeTime(Scope.Channels channels)
        {
            foreach (var ch in channels.ToChannelList())
            {
                Model.Result[ch][Scope.ReferenceEqualizer.Off].Items.Clear();
                Model.Result[ch][Scope.ReferenceEqualizer.On].Items.Clear();
                Model.Result[ch].TDECQCalculationState = Scope.TDECQCalculationState.CalculationRequired;
                MeasurementFunctions.DoMeasurementAmplitudeTime(this, ch, DrawToken);
            }
            MeasurementFunctions.DoMeasurementUpdateView(this);
        }

        /// <summary>
        /// Starts a draw unless one is already running, in which case the request is dropped rather
        /// than queued. The lock keeps the running check, token replacement and task start together
        /// against other callers.
        /// </summary>
        protected void RunDrawTask(Scope.Channels channels)
        {
            var measuredChannels = Scope.Channels.None;
            lock (Model.Data.RunDrawTaskLock)
            {
                if (Drawing == true) return;
            
                // Channels that are absent or in sampling-once mode are filtered out, and if none
                // remain nothing is drawn. A None mask skips this filter and starts a draw in
                // which no channel gets per-channel measurement, while the shared steps still run.
                if (channels != Scope.Channels.None)
                {
                    var channelList = channels.ToChannelList();
                    foreach (var ch in channelList)
                    {
                        if (Model.Data[ch].Exist == false || Model.Data[ch].SamplingOnceExecutedMode) continue;
                        measuredChannels |= ch.ToChannels();
                    }

                    if (measuredChannels == Scope.Channels.None) return;     // 그리기 작업대상이 없으면 리턴
                }

                // Reached only when Drawing reports no running task, so the old source is disposed
                // and replaced before the new task reads DrawToken.
                if (DrawTokenSource != null)
                    DrawTokenSource.Dispose();

                DrawTokenSource = new CancellationTokenSource();
                DrawToken = DrawTokenSource.Token;
                // The channel mask is passed as the task state.
                DrawTask = Task.Factory.StartNew(DrawWaveformData, measuredChannels);
            }
        }

        public bool Drawing => ScopeUtility.IsTaskRunning(DrawTask);

        /// <summary>
        /// Holds the screen-capture lock for the whole draw and the measurement lock while
        /// measuring and building the bitmap. The token is checked between stages, so a
        /// cancellation returns early and leaves the picture unchanged.
        /// </summary>
        private void DrawWaveformData(Object state)
        {
            var measuredChannels = (Scope.Channels)state;

            lock (Model.ScreenCaptureLock)
            {
                Bitmap resultEyeBitmap = null;
                DateTime currenctDrawTime;

                lock (Model.Data.MeasurementLock)
                {
                    currenctDrawTime = DateTime.Now;
                    // DrawToken is read again at each check, so every check follows whatever token
                    // the field holds at that moment.
                    CancellationToken localToken = DrawToken;
                    if (localToken.IsCancellationRequested) return;
                    MeasurementFunctions.DoMeasurementPatternSearch(this);

                    //블락 측정
                    foreach (var ch in Scope.ChannelArray)
                    {
                        // Exists is refreshed for every channel, measured or not: enabled and at
                        // least one sample.
                        Model.Result[ch].Exists = Model.Data[ch].Enabled && Model.Result[ch].TotalSampleCount > 0;
                        if (measuredChannels.HasFlag(ch.ToChannels()) == false) continue;

                        var powerMonitor = 0.0;
                        if (Model.Data[ch].IsOptical)
                        {
                            // The optical power reading is divided by 100000 and scaled by the
                            // external attenuation gain; a reading of 50000 with gain 2 gives 1.0.
                            // Electrical channels keep 0, and both equalizer states get the same
                            // value.
                            powerMonitor = Model.Data.Firmware[ch].OpticalPower;
                            powerMonitor /= 100000;
                            powerMonitor *= Model.Data[ch].ExternalAttenuationGain;
                        }
                        Model.Result[ch][Scope.ReferenceEqualizer.Off].PowerMonitor = powerMonitor;
                        Model.Result[ch][Scope.ReferenceEqualizer.On].PowerMonitor = powerMonitor;
                        MeasurementFunctions.DoMeasurementAmplitudeTime(this, ch, DrawToken);

                        localToken = DrawToken;
                        if (localToken.IsCancellationRequested) return;

                        MeasurementFunctions.DoMeasurementHistogram(this, ch);

                        // Set once a channel has data and never cleared here.
                        if (Model.Result[ch].Exists)
                            Model.Result[ch].FirstMeasurementCompleted = true;

                        localToken = DrawToken;
                        if (localToken.IsCancellationRequested) return;
                    }

                    //라인 측정
                    foreach (var ch in Scope.ChannelArray)
                    {
                        // Mask positions are updated, and on a redraw request the mask points are
                        // rebuilt, for every channel before the measured-channel filter.
                        Model[ch].UpdateMaskPosition();

                        if (Model.Data.RedrawGNDBitmapRequested &&
                            Model.Data[ch].MaskTestEnabled)
                        {
                            Model[ch].CreateMaskPoints(true);
                        }

                        if (measuredChannels.HasFlag(ch.ToChannels()) == false) continue;

                        localToken = DrawToken;
                        if (localToken.IsCancellationRequested) return;

                        MeasurementFunctions.DoMeasurementMaskTest(this, ch);

                        // 작업 결과를 그리기
                        if (Model.AdvancedJitterMeasuring() == false)
                        {
                            Model.CreateColorWaveFormBitmap(ch);
                        }

                        // Every measured channel gets the same timestamp, taken when the
                        // measurement lock was acquired.
                        Model.Result[ch].LastDrawTime = currenctDrawTime;
                    }

                    localToken = DrawToken;
                    if (localToken.IsCancellationRequested) return;

                    // The flag is cleared only after the channel loop has rebuilt the masks; the
                    // information text is rebuilt unless jitter measuring is active.
                    if (Model.Data.RedrawGNDBitmapRequested)
                    {
                        Model.Data.RedrawGNDBitmapRequested = false;
                        
                        if (Model.AdvancedJitterMeasuring() == false)
                        {
                            Model.Information.Clear();
                            Model.Information.MakeInformation(Model);
                        }
                    }

                    // The reference bitmap is rebuilt before its flag is cleared; SetReference
                    // sets this flag.
                    if (Model.Data.RedrawReference)
                    {
                        Model.CreateReferenceEyeBitmap();
                        Model.Data.RedrawReference = false;
                    }

                    localToken = DrawToken;
                    if (localToken.IsCancellationRequested) return;

                    MeasurementFunctions.DoMeasurementUpdateView(this);
                    // The bitmap is built while the measurement lock is still held, then shown
                    // after it is released.
                    resultEyeBitmap = Model.CreateResultEyeBitmap();
                }
                
                CancellationToken token = DrawToken;
                if (token.IsCancellationRequested) return;
                ScopeMainView.UpdatePictureBox(resultEyeBitmap);  // measurement Lock 이후에 다른 쓰레드에서 배열을 update 하는 경우 배열 참조 시 에러

                // The jitter graph timer and a forced collection run only on a draw that was not
                // cancelled.
                UpdateJitterGraphTimer();
                GC.Collect();
            }
        }

        /// <summary>
        /// Wraps one channel and request pair into a list and returns the multi-measurement
        /// channels captured by the list overload.
        /// </summary>
        public Scope.Channels UpdateMeasurementStateRequest(Scope.Channels targetChannels, Scope.MeasurementStateRequest request)
        {
            var requestPairList = ScopeUtility.MakeMeasurementStateRequestList();
            requestPairList.Add(ScopeUtility.MakeMeasurementStateRequest(targetChannels, request));
            return UpdateMeasurementStateRequest(requestPairList);
        }

        /// <summary>
        /// Posts each request to the model and blocks until the model clears them. With channel
        /// math on, every channel is targeted. Otherwise the union of the requested channels is
        /// targeted.
        /// </summary>
        public Scope.Channels UpdateMeasurementStateRequest(List<Tuple<Scope.Channels, Scope.MeasurementStateRequest>> requestPairList)
        {
            var parameterAllChannels = Scope.Channels.None;
            if (Model.Data.ChannelMathEnabled)
            {
                parameterAllChannels = Scope.Channels.AllChannels;
            }
            else
            {
                foreach (var pair in requestPairList)
                    parameterAllChannels |= pair.Item1;
            }

            var channelList = parameterAllChannels.ToChannelList();
            Scope.Channels mulitiMeasurementChannels;
            try
            {
                // Every targeted channel's wait lock is held for the whole post-and-wait, so two
                // callers cannot interleave requests on the same channel.
                foreach (var ch in channelList)
                {
                    Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
                }

                // The multi-measurement channels are captured before posting, so the return value
                // reflects the state before these requests.
                mulitiMeasurementChannels = Model.MultiMeasurementChannels;
                if (Model.Data.ChannelMathEnabled)
                {
                    foreach (var reqPair in requestPairList)
                    {
                        Model.UpdateMeasurementStateRequest(Scope.Channels.AllChannels, reqPair.Item2);
                    }
                }
                else
                {
                    foreach (var reqPair in requestPairList)
                    {
                        Model.UpdateMeasurementStateRequest(reqPair.Item1, reqPair.Item2);
                    }
                }

                // Polls every millisecond with no timeout. For all channels it watches the global
                // request state; otherwise it watches each target channel's state in turn.
                if (parameterAllChannels == Scope.Channels.AllChannels)
                {
                    while (Model.Data.MeasurementStateRequest != Scope.MeasurementStateRequest.None)
                    {
                        Thread.Sleep(1);
                    }
                }
                else
                {
                    foreach (var ch in parameterAllChannels.ToChannelList())
                    {
                        while (Model.Data[ch].MeasurementStateRequest != Scope.MeasurementStateRequest.None)
                        {
                            Thread.Sleep(1);
                        }
                    }
                }
            }
            finally
            {
                // Releases the wait locks taken above.
                foreach (var ch in channelList)
                {
                    Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
                }
            }

            return mulitiMeasurementChannels;
        }

        /// <summary>
        /// Collects the unfinished tasks registered for the given channels, each task once even
        /// when it spans several channels. BackgroundTaskLock is a Monitor lock and can be
        /// re-entered, so StartBackgroundTask can call this while holding it.
        /// </summary>
        public Task[] GetBackgroundTask(Scope.Channels targetChannels, bool isIgnoreSelf)
        {
            var list = new List<Task>(1);
            lock (BackgroundTaskLock)
            {
                foreach (var ch in targetChannels.ToChannelList())
                {
                    foreach (var taskWrapper in BackgroundTaskListArray[(int) ch])
                    {
                        // With isIgnoreSelf, scanning a channel's list stops at the calling task,
                        // so only tasks registered before it on that channel are returned.
                        if (isIgnoreSelf && (Task.CurrentId == taskWrapper.Task.Id))
                            break;
                        if (taskWrapper.Task.IsCompleted) continue;
                        if (list.Contains(taskWrapper.Task)) continue;
                        list.Add(taskWrapper.Task);
                    }
                }
            }

            return list.ToArray();
        }
        /// <summary>
        /// Starts the action at once when nothing is pending on its channels; otherwise it chains
        /// it to start after all pending tasks finish. The new task is registered on each channel
        /// under the lock before returning, so a later call chains after it.
        /// </summary>
        public BackgroundTaskWrapper StartBackgroundTask(Scope.Channels targetChannels, Action backgroundAction)
        {
            BackgroundTaskWrapper taskWrapper;
            lock (BackgroundTaskLock)
            {
                var tokenSource = new CancellationTokenSource();
                var taskList = GetBackgroundTask(targetChannels, false);
                Task task;
                if (taskList.Length == 0)
                {
                    task = Task.Factory.StartNew(backgroundAction, tokenSource.Token);
                }
                else
                {
                    task = Task.Factory.ContinueWhenAll(taskList, (taskArray) =>
                    {
                        backgroundAction();
                    }, tokenSource.Token);
                }
                taskWrapper = new BackgroundTaskWrapper(task, tokenSource);
                foreach(var ch in targetChannels.ToChannelList())
                    BackgroundTaskListArray[(int)ch].Add(taskWrapper);
                // When the task finishes, completed wrappers are pruned from every channel list.
                taskWrapper.Task.ContinueWith(UpdateBackgroundTask);
            }

            return taskWrapper;
        }

        /// <summary>
        /// Removes all completed wrappers, from every channel, not only the finished task.
        /// </summary>
        private void UpdateBackgroundTask(Task task)
        {
            lock (BackgroundTaskLock)
            {
                foreach(var list in BackgroundTaskListArray)
                    list.RemoveAll(taskObj => taskObj.Task.IsCompleted);
            }
        }

        /// <summary>
        /// With a window handle, asks the user to confirm before testing and returns false if they
        /// do not. With IntPtr.Zero it runs without prompts.
        /// </summary>
        public bool RunSelfTest(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                if (AppMngWrapper.AmIfMessageBox(handle,"Turn off or disconnect all data and clock input signals.\nClick Ok to continue.","Application Test", 1u) != 1)
                    return false;
            }

            // The UI stays disabled for the whole test and is re-enabled in finally even if the
            // test throws.
            UpdateUIDisabled(true);
            try
            {
                ApplicationTest();

                if (handle != IntPtr.Zero)
                {
                    AppMngWrapper.AmIfMessageBox(handle, Model.Data.SelfTestResult, "Application Test", 0u);
                }
            }
            finally
            {
                UpdateUIDisabled(false);
            }

            // True means the test ran; its outcome is in SelfTestResult, shown only when a handle
            // was given.
            return true;
        }

        // ReSharper disable once InconsistentNaming
        public bool ShowColorEditor(Scope.Channel channel, Scope.ReferenceEqualizer waveformType)
        {
            // The dialog opens on the channel's current color for that waveform type. Any result
            // other than Cancel applies the selection, and the method always returns true.
            using (var dialog = new ColorMapDialogForm(Model.Data.BERTWaveColorDefine, Model.Data[channel].BERTWaveColors[waveformType].ColorID))
            {
                // The field exposes the open dialog to other members and is cleared before the
                // dialog is disposed.
                ColorMapDialog = dialog;
                if (ColorMapDialog.ShowDialog() != DialogResult.Cancel)
                    UpdateChannelColor(channel.ToChannelType(), ColorMapDialog.SelectedColorID, waveformType);

                ColorMapDialog = null;
            }
            return true;
        }

        /// <summary>
        /// Returns the formatted name on OK and an empty string otherwise, which callers take as
        /// cancel.
        /// </summary>
        public string ShowFileNameDialog(string fileName)
        {
            var result = string.Empty;
            using (var dialog = new InputFileNameDialog())
            {
                FileNameDialog = dialog;
                FileNameDialog.FileName = fileName;
                result = FileNameDialog.ShowDialog(ScopeMainView) == DialogResult.OK ? FileNameDialog.FormattedFileName : string.Empty;
                FileNameDialog = null;
            }
            return result;
        }

        // ReSharper disable once InconsistentNaming
        public bool SavePatternCapture(Scope.ChannelType type)
        {
            // Open FileName Dialog
            var path = ScopeData.UserDataPath + @"Result\TXT\";
            // Base name built from the capture samples-per-UI setting; 8 gives
            // Scope_Waveform_SamplesPerUI8.TXT.
            var capturedFileName = $"Scope_Waveform_SamplesPerUI{Model.Data.CaptureDataSamplesPerUI}.TXT";
            var extension = Path.GetExtension(capturedFileName);
            // Adds the displayed equalizer state and channel name, such as _Equalized_Ch followed
            // by the channel's string form.
            Func<Scope.Channel, string> makeFileNameWithChannel = (ch) =>
            {
                var filtered = Model[ch].DisplayEqualizerWaveform == Scope.ReferenceEqualizer.On ? "Equalized" : "NonEqualized";
                return $"_{filtered}_Ch{ch.ToString()}";
            };

            var targetChannels = Model.GetChannels(type);

            string suggestedFileName;
            // For all channels the base name is suggested and per-channel suffixes are added
            // later; a single channel gets its suffix now.
            if (type == Scope.ChannelType.ALL)
            {
                suggestedFileName = capturedFileName;
            }
            else
            {
                suggestedFileName = Path.GetFileNameWithoutExtension(capturedFileName)
                                    + makeFileNameWithChannel(targetChannels.ToChannel())
                                    + Path.GetExtension(capturedFileName);
            }

            var fileName = ShowFileNameDialog(suggestedFileName);

            // An empty name means the dialog was cancelled.
            if (fileName == string.Empty) return false;

            var name = Path.GetFileNameWithoutExtension(fileName);
            var ext = Path.GetExtension(fileName);
            // Case-insensitive. A differing extension gets .TXT appended after it, so run.csv
            // becomes run.csv.TXT and run becomes run.TXT.
            if (ext.ToLower() != extension.ToLower())
                ext += extension;

            // pair first : channel, second : filePath
            List<Tuple<Scope.Channel, string>> fileNameList = new List<Tuple<Scope.Channel, string>>();
            // For all channels, each file gets the channel suffix after the user's name; a single
            // channel uses the user's name unchanged.
            if (type == Scope.ChannelType.ALL)
            {
                foreach (var ch in targetChannels.ToChannelList())
                {
                    var chFileName = name + makeFileNameWithChannel(ch) + ext;
                    fileNameList.Add(new Tuple<Scope.Channel, string>(ch, path + chFileName));
                }
            }
            else
            {
                var general = name + ext;
                fileNameList.Add(new Tuple<Scope.Channel, string>(targetChannels.ToChannel(), path + general));
            }
            
            // Only the first existing file triggers a prompt. No cancels the whole save, and Yes
            // stops checking, so later existing files are overwritten without asking.
            foreach (var pair in fileNameList)
            {
                var chFileName = pair.Item2;
                if (File.Exists(chFileName))
                {
                    if (MessageBox.Show($"File {chFileName} already exists.\nDo you want to overwrite it?",
                            "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }
                    break;
                }
            }

            // Save
            try
            {
                // Each channel saves the interpolated pattern for its displayed equalizer state.
                // Channels with no pattern data are skipped and get no file, and existing files
                // are truncated.
                foreach (var pair in fileNameList)
                {
                    var ch = pair.Item1;
                    var filteredType = Model[ch].DisplayEqualizerWaveform;
                    var patternData = Model.CreateFilteredInterpolatePatternData(ch, filteredType);

                    if (patternData == null || patternData.Count == 0) continue;
                    using (var writer = new StreamWriter(pair.Item2, false))
                    {
                        ScopeLogFormat.WriteCaptureData(writer, patternData);
                    }
                }
            }
            catch
            {
                // Any failure returns false; files already written stay on disk.
                return false;
            }

            return true;
        }

        // ReSharper disable once InconsistentNaming
        public bool ShowLabelEditor(Scope.ChannelType type)
        {
            // The current label starts empty, so the new label ends up holding only what the
            // keyboard returns.
            var currentLabelBuilder = new StringBuilder(Scope.MaxUserLabelLength);
            currentLabelBuilder.Length = 0;

            // InputStringKeyBoard의 사이즈가 제한되있으므로 1칸 더 세팅해줌
            var newLabelBuilder = new StringBuilder(Scope.MaxUserLabelLength + 1);

            newLabelBuilder.Length = 0;
            newLabelBuilder.Append(currentLabelBuilder.ToString());

            // The field exposes the open keyboard and is cleared on both the cancel and OK paths.
            KeyBoardDialog = new InputStringKeyBoard(this);
            if (KeyBoardDialog.ShowDialog(ScopeMainView) != DialogResult.OK)
            {
                // 실패 케이스 
                KeyBoardDialog = null;
                return false;
            }

            newLabelBuilder.Append(KeyBoardDialog.LabelValue);
            KeyBoardDialog = null;

            currentLabelBuilder.Length = 0;
            // Trailing NUL characters from the keyboard are removed before the length check.
            currentLabelBuilder.Append(newLabelBuilder.ToString().TrimEnd('\0'));

            // 글자 수가 제한보다 길 경우 글자 수를 제한하는 요청
            if (currentLabelBuilder.Length > Scope.MaxUserLabelLength)
            {
                // Characters are cut from the end down to the limit; with a limit of 16, an
                // 18-character entry loses its last two characters.
                while (currentLabelBuilder.Length > Scope.MaxUserLabelLength)
                {
                    // 제한보다 길 경우 제한 밖 글자 삭제
                    currentLabelBuilder.Remove(currentLabelBuilder.Length - 1, 1);
                }
            }

            // 라벨을 세팅
            UpdateUserLabelString(currentLabelBuilder.ToString(), type);

            return true;
        }
        /// <summary>
        /// Sets the flag that DrawWaveformData uses to rebuild the reference bitmap, then requests
        /// measurement on all channels through the remote-wait path.
        /// </summary>
        public void SetReference()
        {
            Model.Data.RedrawReference = true;
            DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
        }
    }
}
