/*
 * Turns stored capture data into filter tap lists, per-channel digital filter tables, and a stream
 * of filtered samples aligned to the test pattern. UpdateFilterCorrection loads a correction
 * table, gives each channel its entry, and then builds and writes each channel's digital filters
 * from its SMF correction. Anything that later reads DigitalFilters sees only what the most recent
 * call wrote. FilteredInterpolatePatternCollection snapshots captures from the Result reuse queues
 * under their locks and filters them with the channel's digital filter taps. With channel math on,
 * it combines channels A and B. It then folds the captures into PatternMultiply pattern arrays,
 * optionally convolves equalization taps, and resamples each array to CaptureDataSamplesPerUI as
 * it yields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    partial class ScopeModel
    {
        public bool IsSameBandwidth()
        {
            // Passes SameCheckAllOptical a selector that reads each channel's Bandwidth, so the
            // result depends entirely on how that helper compares the selected values.
            return SameCheckAllOptical(ch => Data[ch].Bandwidth);
        }

        /// <summary>
        /// Builds the tap list in a fixed order: reference equalizer, fiber emulation, CTLE, then
        /// every de-embedding stage. If no measurement or enable flag applies, it returns an empty
        /// list, never null.
        /// </summary>
        public List<IFilterTaps> GetEqualizedFilter(Channel channel)
        {
            List<IFilterTaps> eq = new List<IFilterTaps>();

            // Each group needs both the measurement-level check on Data and the channel's own
            // enable flag.
            if (Data.IsMeasurePAM4Equalizer(channel))
            {
                if (Data[channel].ReferenceEqualizer)
                {
                    eq.Add(Data[channel].EqualizerTap.Taps);
                }
                if (Data[channel].FiberEmulationFilterEnable)
                {
                    eq.Add(Data[channel].FiberEmulationFilter.Tap);
                }
            }

            if (Data.IsMeasureCTLE())
            {
                if (Data[channel].CTLEEnabled)
                {
                    // The CTLE taps come from Data.CTLE, which is shared, not from the channel, so
                    // every channel with CTLE enabled adds the same tap object.
                    eq.Add(Data.CTLE.Taps);
                }
            }

            if (Data.IsMeasureDeembedding(channel))
            {
                if (Data[channel].DeEmbeddingEnabled)
                {
                    // One tap set is added for each value defined in DeEmbeddingNumber, indexed by
                    // that value rather than by channel. With three values, for example, the list
                    // grows by three entries.
                    foreach (DeEmbeddingNumber types in Enum.GetValues(typeof(DeEmbeddingNumber)))
                    {
                        eq.Add(Data[types].DeEmbedding.Taps);
                    }
                }
            }

            return eq;
        }

        public void UpdateFilterCorrection()
        {
            // The whole table is loaded once, and each channel receives its own entry. The second
            // loop relies on this loop having filled FilterCorrectionTable for every channel.
            FilterCorrectionSaveData allCorrectionTable = LoadFilterCorrectionFirmware(false);

            foreach (Channel ch in Scope.ChannelArray)
            {
                Data[ch].FilterCorrectionTable = allCorrectionTable[ch];
            }

            foreach (Channel ch in Scope.ChannelArray)
            {
                // Every filter built below uses the SMF connector entries for correction and
                // definition. The channel's Wavelength reaches CreateDigitalFilter only as the
                // separate IsSMF flag.
                FilterCorrection currentCorrection = Data[ch].FilterCorrectionTable[OEInputConnectorType.SMF];
                FilterDefine currentCorrectionDefine = Data[ch].FilterDefineTable[OEInputConnectorType.SMF];

                // On scopes without the 60 GHz option, this set is written for every channel,
                // whether optical, electrical or neither.
                if (!ScopeOptionManager.Instance.Is60GHzScope)
                {
                    DigitalFilter tenGWAN = CreateDigitalFilter(Filter.Ethernet10GWAN, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    // Each filter is built and written straight into the channel's DigitalFilters.
                    // Only the Filter value changes between these calls.
                    Data[ch].DigitalFilters.Write(tenGWAN);

                    DigitalFilter tenGLAN = CreateDigitalFilter(Filter.Ethernet10GLAN, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(tenGLAN);

                    DigitalFilter eightMmf10 = CreateDigitalFilter(Filter.Ethernet400GbE8MMFF10, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(eightMmf10);

                    DigitalFilter eightMmf3 = CreateDigitalFilter(Filter.Ethernet400GbE8MMFD3, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(eightMmf3);

                    DigitalFilter mmf64G = CreateDigitalFilter(Filter.FC64GMMF, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(mmf64G);

                    DigitalFilter eightMmf = CreateDigitalFilter(Filter.Ethernet400GbE8MMF, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(eightMmf);

                    DigitalFilter eightSmf = CreateDigitalFilter(Filter.Ethernet400GbE8SMF, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(eightSmf);

                    DigitalFilter smf64G = CreateDigitalFilter(Filter.FC64GSMF, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(smf64G);

                    DigitalFilter eight = CreateDigitalFilter(Filter.Ethernet400GbE8, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(eight);
                }


                // Optical channels get a common set and then either the 60 GHz set or the other
                // set. Electrical channels get Bessel filters only on scopes without the 60 GHz
                // option, so on a 60 GHz scope this branch adds nothing for them.
                if (Data[ch].IsOptical)
                {
                    DigitalFilter fourSmf = CreateDigitalFilter(Filter.Ethernet400GbE4SMF, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(fourSmf);

                    DigitalFilter filter370G = CreateDigitalFilter(Filter.Digital_37p30G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(filter370G);
                    DigitalFilter filter398G = CreateDigitalFilter(Filter.Digital_39p84G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(filter398G);
                    DigitalFilter variableFilter = CreateDigitalFilter(Filter.Variable, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(variableFilter);

                    DigitalFilter sFEC = CreateDigitalFilter(Filter.SFEC, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(sFEC);
                    DigitalFilter sFECPlus = CreateDigitalFilter(Filter.SFECPlus, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                    Data[ch].DigitalFilters.Write(sFECPlus);
                    // These five filters are built only for optical channels on 60 GHz scopes.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        DigitalFilter filter53p12G = CreateDigitalFilter(Filter.Digital_53p12G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(filter53p12G);

                        DigitalFilter filter53p96G = CreateDigitalFilter(Filter.Digital_53p96G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(filter53p96G);

                        DigitalFilter filter56p25G = CreateDigitalFilter(Filter.Digital_56p25G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(filter56p25G);

                        DigitalFilter filter56p71G = CreateDigitalFilter(Filter.Digital_56p71G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(filter56p71G);

                        DigitalFilter filter57p55G = CreateDigitalFilter(Filter.Digital_57p55G, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(filter57p55G);
                    }
                    else
                    {
                        // This path is for optical channels on scopes without the 60 GHz option,
                        // which also received the shared set above.
                        DigitalFilter four = CreateDigitalFilter(Filter.Ethernet400GbE4, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(four);

                        DigitalFilter sR4 = CreateDigitalFilter(Filter.SR4p2, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(sR4);
                    }
                }
                else if (Data[ch].IsElectrical)
                {
                    if (ScopeOptionManager.Instance.Is60GHzScope == false)
                    {
                        DigitalFilter electrical33 = CreateDigitalFilter(Filter.Electrical33GHzBessel, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(electrical33);
                        DigitalFilter electrical40 = CreateDigitalFilter(Filter.Electrical40GHzBessel, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(electrical40);
                        DigitalFilter electrical43 = CreateDigitalFilter(Filter.Electrical43GHzBessel, currentCorrection, currentCorrectionDefine, ch, Data[ch].OEType, ScopeExtension.IsSMF(Data[ch].Wavelength), true);
                        Data[ch].DigitalFilters.Write(electrical43);
                    }
                }
            }
        }

        /// <summary>
        /// Enumerable of display samples for one channel. No work is done until it is enumerated,
        /// and each enumeration reads fresh snapshots of the reuse queues.
        /// </summary>
        public class FilteredInterpolatePatternCollection : AbstractSampleCollection
        {
            readonly ScopeModel model;
            private readonly Channel channel;
            private readonly ReferenceEqualizer equalized;

            /// <summary>
            /// Data and Result are read through the model on every access, so settings changed
            /// during enumeration can be seen partway through.
            /// </summary>
            private ScopeData Data { get { return model.Data; } }
            private ScopeResult Result { get { return model.Result; } }

            public FilteredInterpolatePatternCollection(ScopeModel model, Channel channel, ReferenceEqualizer equalized)
            {
                this.model = model;
                this.channel = channel;
                this.equalized = equalized;
            }

            public override int Count
            {
                // Computed from current settings only, not from queue contents or channel math.
                // For example, PatternMultiply 2, PatternLength 127 and CaptureDataSamplesPerUI 16
                // give 4064.
                get { return Data.PatternMultiply * Data.PatternLength * Data.CaptureDataSamplesPerUI; }
            }

            /// <summary>
            /// Runs as an iterator, so all of the work below happens on the first MoveNext. With
            /// channel math on, that first call can block in the polling loop.
            /// </summary>
            public override IEnumerator<double> GetEnumerator()
            {
                // Applies the channel's own digital filter to each capture. If the filter is not
                // digital, the list stays empty and the input array is returned unchanged, as the
                // same reference. The output always has one entry per input capture.
                Func<Channel, double[][], double[][]> filtering = (ch, inputDataArray) =>
                {
                    List<IFilterTaps> filters = new List<IFilterTaps>(1);
                    if (ScopeChannelData.IsDigitalFilter(Data[ch].Filter))
                    {
                        // The noise-reduction taps replace the main taps only when noise mode is
                        // not OFF and those taps exist. LowFreqTaps, when present, is added as a
                        // second filter.
                        if (model.Data[ch].NoiseCoefficientMode != NoiseCoefficientMode.OFF &&
                            model.Data[ch].DigitalFilters[Data[ch].Filter].ReduceScopeNoiseTaps != null)
                        {
                            filters.Add(model.Data[ch].DigitalFilters[Data[ch].Filter].ReduceScopeNoiseTaps);
                        }
                        else
                        {
                            filters.Add(Data[ch].DigitalFilters[Data[ch].Filter].Taps);
                        }
                        if (Data[ch].DigitalFilters[Data[ch].Filter].LowFreqTaps != null)
                        {
                            filters.Add(Data[ch].DigitalFilters[Data[ch].Filter].LowFreqTaps);
                        }
                    }

                    double[][] samplingDatas;

                    if (filters.Count == 0)
                    {
                        samplingDatas = inputDataArray;
                    }
                    else
                    {
                        samplingDatas = new double[inputDataArray.Length][];

                        // withFftArray holds the same capture references plus a trailing
                        // one-element array. The filter is given this extended length while
                        // capture i is processed, and the captures themselves are not copied.
                        var withFftArray = new double[inputDataArray.Length + 1][];
                        for (int j = 0; j < inputDataArray.Length; j++)
                        {
                            withFftArray[j] = inputDataArray[j];
                        }
                        withFftArray[inputDataArray.Length] = new double[1];

                        for (int i = 0; i < inputDataArray.Length; i++)
                        {
                            var filtered = new SamplingDataFunctions.NormalMultiFilteredEnumerable(withFftArray, i, withFftArray.Length, filters.ToArray());
                            double[] filteredArray = filtered.ToSingleArray();

                            if (Data[ch].IsElectrical)
                            {
                                //フーリエ変換して線形補完されたスペクトラムをエミュレートする
                                var param = new FilterParameter(Data[ch].Filter, Data[ch].Bandwidth);
                                // The rate is passed multiplied by 1000, and filteredArray is
                                // stored after this call.
                                SamplingDataFunctions.SeparateLineSpectrum(withFftArray[i], filteredArray, Data.DataRate * 1000, param);
                            }

                            samplingDatas[i] = filteredArray;
                        }
                    }

                    return samplingDatas;
                };

                bool isDigitalFilter;
                double[][] channelAsamplingDatas;
                double[][] channelBsamplingDatas;

                if (Data.ChannelMathEnabled)
                {
                    // Only channel A's enumerator produces data in channel-math mode. An
                    // enumerator for any other channel ends immediately with no samples.
                    if (channel != Channel.A)
                    {
                        yield break;
                    }

                    ConvertSamplingData[] channelAReuse = null;
                    ConvertSamplingData[] channelBReuse = null;

                    // Polls every millisecond, taking the A lock and then the B lock. It stops
                    // with no data once A's queue is empty. It continues only when both queues
                    // hold the same count and their last entries share a MakeTime; otherwise it
                    // keeps retrying.
                    while (true)
                    {
                        lock (Result[Channel.A].ReuseSamplingDataQueueLock)
                        {
                            lock (Result[Channel.B].ReuseSamplingDataQueueLock)
                            {
                                if (Result[Channel.A].ReuseFilterdSamplingDataQueue.Count == 0)
                                {
                                    //Bチャンネルの使用をやめたときにAチャンネルがここにくる
                                    yield break;
                                }

                                if (Result[Channel.A].ReuseFilterdSamplingDataQueue.Count == Result[Channel.B].ReuseFilterdSamplingDataQueue.Count)
                                {
                                    var a = Result[Channel.A].ReuseFilterdSamplingDataQueue.Last();
                                    var b = Result[Channel.B].ReuseFilterdSamplingDataQueue.Last();
                                    //キューのトップのWFM測定時刻が同じなら利用可能
                                    if (a.MakeTime == b.MakeTime)
                                    {
                                        // The queues are snapshotted inside the locks, so the
                                        // filtering and combining below run without holding either
                                        // lock.
                                        channelAReuse = Result[Channel.A].ReuseFilterdSamplingDataQueue.ToArray();
                                        channelBReuse = Result[Channel.B].ReuseFilterdSamplingDataQueue.ToArray();
                                        break;
                                    }
                                }
                            }
                        }
                        Thread.Sleep(1);
                    }

                    var channelAsamplingDataArray = channelAReuse.Select(reuse => reuse.SamplingData).ToArray();
                    var channelBsamplingDataArray = channelBReuse.Select(reuse => reuse.SamplingData).ToArray();
                    // Each channel is filtered with its own Filter setting. Because the counts
                    // matched under the locks, filteredA and filteredB have the same length.
                    var filteredA = filtering(Channel.A, channelAsamplingDataArray);
                    var filteredB = filtering(Channel.B, channelBsamplingDataArray);

                    channelAsamplingDatas = new double[filteredA.Length][];
                    // Each Delay is divided by 1e9 and multiplied by DataRate. If delayA works out
                    // to 2.0 and delayB to 0.5 with SamplesPerUI 16, diffDelay becomes 24.
                    double delayA = Data[Channel.A].Delay / 1e+9 * Data.DataRate;
                    double delayB = Data[Channel.B].Delay / 1e+9 * Data.DataRate;
                    //A-Bなので、Data[Channel.A].Delayの方がDelay(秒換算)が大きいなら、
                    //サンプリング値は小さくなるということでマイナス
                    double diffDelay = (delayA - delayB) * Data.SamplesPerUI;

                    //データレートが違う場合でも、データの長さが同じであることを考慮しない計算式
                    for (int i = 0; i < channelAsamplingDatas.Length; i++)
                    {
                        channelAsamplingDatas[i] = CompositeSamplingDataMath(filteredA[i], filteredB[i], diffDelay, Data.ChannelMathCalculationType);
                    }

                    // When either channel uses a digital filter, the unfiltered captures are also
                    // combined so that the zero-fill step below has values to copy from.
                    isDigitalFilter = ScopeChannelData.IsDigitalFilter(Data[Channel.A].Filter) || ScopeChannelData.IsDigitalFilter(Data[Channel.B].Filter);
                    if (isDigitalFilter)
                    {
                        channelBsamplingDatas = new double[channelAsamplingDataArray.Length][];

                        for (int i = 0; i < channelBsamplingDatas.Length; i++)
                        {
                            channelBsamplingDatas[i] = CompositeSamplingDataMath(channelAsamplingDataArray[i], channelBsamplingDataArray[i], diffDelay, Data.ChannelMathCalculationType);
                        }
                    }
                    else
                    {
                        // Both variables then refer to the same arrays, and isDigitalFilter is
                        // false, so the second pattern pass is skipped.
                        channelBsamplingDatas = channelAsamplingDatas;
                    }
                }
                else
                {
                    ConvertSamplingData[] reuseSampling;
                    lock (Result[channel].ReuseSamplingDataQueueLock)
                    {
                        // Snapshot taken under the channel's lock. If the queue is empty, the
                        // pattern arrays below remain at their zero initial values.
                        reuseSampling = Result[channel].ReuseFilterdSamplingDataQueue.ToArray();
                    }
                    isDigitalFilter = ScopeChannelData.IsDigitalFilter(Data[channel].Filter);
                    // In this branch the two variables hold this channel's raw and filtered
                    // captures, not channels A and B.
                    channelBsamplingDatas = reuseSampling.Select(reuse => reuse.SamplingData).ToArray();
                    channelAsamplingDatas = filtering(channel, channelBsamplingDatas);
                }

                // Folds captures into PatternMultiply arrays of PatternLength * SamplesPerUI
                // samples each; for example, 2, 127 and 16 give two arrays of 2032. The arrival
                // flags, buffer indexes and average count are shared across the captures of one
                // call but are fresh for each call.
                Func<double[][], double[][]> interpolatePattern = inputDataArray =>
                {
                    double[][] arrays = new double[Data.PatternMultiply][];
                    for (int i = 0; i < arrays.Length; i++)
                    {
                        arrays[i] = new double[Data.PatternLength * Data.SamplesPerUI];
                    }

                    bool[] waitArrivals = new bool[Data.PatternMultiply];

                    AverageBufferIndex firstIndex = new AverageBufferIndex();
                    AverageBufferIndex lastIndex = new AverageBufferIndex();
                    int averageBufferCount = 0;
                    // With averaging off, averageMax is 1. In channel-math mode, the channel here
                    // is A, so A's averaging settings apply to the combined data.
                    int averageMax = Data[channel].AveragingEnabled ? Data[channel].SamplingLimitPattern : 1;

                    // The phase factor is computed once per call from the current DataRate and
                    // SamplesPerUI.
                    FastCoherentEyeWaveformPhaseFactor waveformPhaseFactor = FastCoherentEyeWaveformPhaseFactor.GetCurrentSymbolRateFactor(Data.DataRate, model.Data.SamplesPerUI);
                    foreach (double[] samplingData in inputDataArray)
                    {
                        //補完&単データ化した測定データ
                        var interpolatedData = SamplingDataFunctions.SampleDataInterpolate(samplingData, waveformPhaseFactor, FastCoherentEyeInterpolatePhaseFactor.SamplePer8);
                        SamplingDataFunctions.CapturePatternData(interpolatedData, arrays, waitArrivals, firstIndex, lastIndex, ref averageBufferCount, averageMax);
                    }

                    return arrays;
                };

                double[][] patternDatas = interpolatePattern(channelAsamplingDatas);
                // Each exact 0.0 in a filtered pattern is replaced by the sample at the same index
                // of the unfiltered pattern. For example, {0.3, 0, 0.1, 0} with unfiltered {0.4,
                // 0.2, 0.1, 0.5} becomes {0.3, 0.2, 0.1, 0.5}.
                if (isDigitalFilter)
                {
                    double[][] bitDatas = interpolatePattern(channelBsamplingDatas);

                    for (int i = 0; i < patternDatas.Length; i++)
                    {
                        //ビットパターン0にメインフィルタのデータが補間されてしまった時
                        //BESSEL43のように整数のビットパターンが0になることはないので
                        //Sample & Holdされていることも検知できる
                        int findIndex = Array.FindIndex(patternDatas[i], 0, sample => sample == 0);
                        while (findIndex != -1)
                        {
                            patternDatas[i][findIndex] = bitDatas[i][findIndex];
                            // The search restarts after the slot just replaced, so each slot is
                            // examined once.
                            findIndex = Array.FindIndex(patternDatas[i], findIndex + 1, sample => sample == 0);
                        }
                    }
                }

                // Each pattern repetition is processed and yielded in full before the next one
                // starts.
                for (int multiplyIndex = 0; multiplyIndex < patternDatas.Length; multiplyIndex++)
                {

                    double[] filterdData;
                    double[] nextData;

                    //振幅等化用にタップを畳み込み時点で使用するか選択用
                    if (equalized == ReferenceEqualizer.On)
                    {
                        // Taps are gathered in the same order as GetEqualizedFilter, with the
                        // noise-reduction equalized taps added last when noise mode is not OFF.
                        List<IFilterTaps> taps = new List<IFilterTaps>(3);

                        if (model.Data.IsMeasurePAM4Equalizer(channel))
                        {
                            if (Data[channel].ReferenceEqualizer)
                            {
                                taps.Add(Data[channel].EqualizerTap.Taps);
                            }
                            if (Data[channel].FiberEmulationFilterEnable)
                            {
                                taps.Add(model.Data[channel].FiberEmulationFilter.Tap);
                            }
                        }

                        if (model.Data.IsMeasureCTLE())
                        {
                            if (Data[channel].CTLEEnabled)
                            {
                                taps.Add(Data.CTLE.Taps);
                            }
                        }

                        if (model.Data.IsMeasureDeembedding(channel))
                        {
                            if (Data[channel].DeEmbeddingEnabled)
                            {
                                foreach (DeEmbeddingNumber types in Enum.GetValues(typeof(DeEmbeddingNumber)))
                                {
                                    taps.Add(Data[types].DeEmbedding.Taps);
                                }
                            }
                        }

                        if (ScopeChannelData.IsDigitalFilter(Data[channel].Filter))
                        {
                            if (model.Data[channel].NoiseCoefficientMode != NoiseCoefficientMode.OFF &&
                                model.Data[channel].DigitalFilters[Data[channel].Filter].ReduceScopeNoiseForEqualizedTaps != null)
                            {
                                taps.Add(model.Data[channel].DigitalFilters[Data[channel].Filter].ReduceScopeNoiseForEqualizedTaps);
                            }
                        }

                        // The taps are convolved across all repetitions around multiplyIndex, and
                        // nextData is taken from the filter's own calculated continuation.
                        var collection = new SamplingDataFunctions.NormalMultiFilteredEnumerable(patternDatas, multiplyIndex, Data.PatternMultiply, taps.ToArray());
                        filterdData = collection.ToSingleArray();
                        nextData = collection.CalculatedNextData;
                    }
                    else
                    {
                        filterdData = patternDatas[multiplyIndex];
                        // Without equalization, the next repetition supplies continuation data and
                        // wraps around: with PatternMultiply 3, index 2 takes index 0.
                        int nextMultiplyIndex = multiplyIndex + 1;
                        if (nextMultiplyIndex >= Data.PatternMultiply)
                        {
                            nextMultiplyIndex = 0;
                        }
                        nextData = patternDatas[nextMultiplyIndex];
                    }

                    //画面表示用補完処理
                    IEnumerable<double> data;
                    int captureDataSamples = Data.CaptureDataSamplesPerUI;
                    // The ratio is truncated to an integer. Capture 64 against SamplesPerUI 16
                    // interpolates by 4, capture 8 decimates by 2, and capture 24 gives a factor
                    // of 1.
                    if (captureDataSamples > Data.SamplesPerUI)
                    {
                        int lineCount = (int)(captureDataSamples / Data.SamplesPerUI);
                        data = new SamplingDataFunctions.LinearInterpolateCollection(filterdData, nextData, lineCount);
                    }
                    else if (captureDataSamples < Data.SamplesPerUI)
                    {
                        int compression = (int)(Data.SamplesPerUI / captureDataSamples);
                        data = new SamplingDataFunctions.SampleDecimationCollection(filterdData, compression);
                    }
                    else
                    {
                        data = filterdData;
                    }

                    foreach (double sample in data)
                    {
                        yield return sample;
                    }
                }
            }
        }
    }
}
