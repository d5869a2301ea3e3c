/*
 * Builds the per-run working state for a scope measurement from a ScopeModel, both for the whole
 * instrument and for each channel. MeasurementData.InitializeParameter reads the model and works
 * out the sample count, phase factor, pattern multipliers and queue limits. It then passes the
 * model to RequestTimeParameter, which holds acquisition timing and the buffer being read, and to
 * each MeasurementChannelData. Each channel sets its ports, correction factors, filter tap chains,
 * phase factors and average buffers from those parent values, so the parent fields must be set
 * first. Each channel also keeps the counters, queues, timers and per-equalizer pixel and PAM4
 * results that processing code fills. CopyResults publishes those into a ScopeChannelResult, and
 * Clear resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Diagnostics;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Top-level measurement state; channel objects live in an array indexed by the integer value
    /// of Scope.Channel, so each channel's value must be below ChannelArray.Length.
    /// </summary>
    internal class MeasurementData : AbstractBackgroundData
    {
        public int MaxCountPersistenctQueue = 817;

        /// <summary>
        /// The order matters: RequestParams and the channel array must exist before
        /// InitializeParameter, because it calls RequestParams.InitializeParameter and indexes
        /// this[channel]; Clear runs last to reset each channel's counters and queues.
        /// </summary>
        public MeasurementData(ScopeModel model)
            : base(model)
        {
            RequestParams = new RequestTimeParameter(model, this);

            measurementChannelDataArray = new MeasurementChannelData[Scope.ChannelArray.Length];
            foreach (var channel in Scope.ChannelArray)
            {
                measurementChannelDataArray[(int)channel] = new MeasurementChannelData(model[channel], this);
            }
            InitializeParameter(model);

            Clear();
        }

        public MeasurementData(ScopeModel model, Size defaultSamplingDataSize)
            : base(model)
        { 

        }

        /// <summary>
        /// SamplingMode, FastCoherentEyeMode, PatternLength and BitOnScreen are read below but not
        /// set in this class, so the base initialization runs first.
        /// </summary>
        public override void InitializeParameter(ScopeModel model)
        {
            base.InitializeParameter(model);
            ADCDebugMode = model.Data.Firmware.ADCDebugMode;

            UniqueSampleCount = model.Data.Firmware.NumberOfUniqueSamples;

            FastSamplingMode = model.Data.FastSamplingModeEnabled;
            EyeMode = ScopeExtension.IsEyeMode(SamplingMode);
            PulseMode = ScopeExtension.IsPulseMode(SamplingMode);

            // A custom phase factor from the model takes precedence; otherwise one is chosen from
            // the data rate and samples per UI.
            if (model.Data.CustomPhaseFactor != null)
            {
                BasePhaseFactor = model.Data.CustomPhaseFactor;
            }
            else
            {
                BasePhaseFactor = FastCoherentEyeWaveformPhaseFactor.GetCurrentSymbolRateFactor(model.Data.DataRate, model.Data.SamplesPerUI);
            }

            // Precedence for the sample count: when disabled, exactly one unique-sample block;
            // else a non-zero custom count; else the model's default count.
            if (model.Data.NumberOfSamplesDisabled)
            {
                NumberOfSamples = UniqueSampleCount;
            }
            else if (model.Data.CustomNumberOfSamples != 0)
            {
                NumberOfSamples = model.Data.CustomNumberOfSamples;
            }
            else
            {
                NumberOfSamples = model.Data.NumberOfSamples;
            }

            // Both multipliers fall back to 1 outside fast coherent eye mode, and the
            // anti-aliasing one also needs the filter switched on, so callers can multiply by them
            // without checking modes.
            PatternMultiply = FastCoherentEyeMode ? model.Data.PatternMultiply : 1;
            AntiAliasingMultiply = FastCoherentEyeMode && model.Data.AntialiasingFilter ? model.Data.AntiAliasingMultiply : 1;

            // Ceiling division: 10000 samples with 4096 unique samples gives 2 with remainder
            // 1808, so 3 reads are needed. A UniqueSampleCount of zero throws
            // DivideByZeroException here.
            NeedReadQueueCount = NumberOfSamples / UniqueSampleCount;
            if (NumberOfSamples % UniqueSampleCount > 0)
            {
                NeedReadQueueCount++;
            }

            // WaveformPerUI multiplies the channel's actual sample and waveform counts in
            // TotalSampleCount and TotalWaveformCount.
            if (FastSamplingMode || FastCoherentEyeMode)
            {
                WaveformPerUI = BitOnScreen;
            }
            else
            {
                WaveformPerUI = 1;
            }

            PrecisionTriggerEnabled = model.Data.PrecisionTrigger.Enabled;
            DelayCorrectionEnabled = model.Data.DelayCorrectionEnabled;

            // Runs after UniqueSampleCount is set, because the timing calculation reads
            // Parent.UniqueSampleCount.
            RequestParams.InitializeParameter(model);

            foreach (var channel in Scope.ChannelArray)
            {
                // Channel initialization reads NumberOfSamples, PatternMultiply, BasePhaseFactor
                // and FastCoherentEyeMode from this object, so it must follow the assignments
                // above.
                this[channel].InitializeParameter(model[channel]);

                if (FastCoherentEyeMode)
                {
                    // Queue limits in fast coherent eye mode: with PatternLength 127 and 40
                    // symbols per acquisition, n = ceil(127/40) = 4; with PatternMultiply 2 that
                    // gives 8, raised to the floor of 24, so MaxReadQueueCount is 48 and the reuse
                    // limit is at least 24. A symbol count of 0 leaves n at 1.
                    int maxReadQueueSize = 0;
                    var symbolCount = BasePhaseFactor.GetSymbolCount(NumberOfSamples);
                    int n = 1;
                    if (symbolCount > 0)
                        n = (int)Math.Ceiling((double)PatternLength / symbolCount);
                    maxReadQueueSize = n * PatternMultiply;
                    if (maxReadQueueSize < (32 - 8))
                    {
                        maxReadQueueSize = 32 - 8;
                    }
                    this[channel].MaxReadQueueCount = maxReadQueueSize * 2;
                    // The model's next reuse limit is taken as is unless it is below the computed
                    // queue size, which then acts as a lower bound.
                    this[channel].ReuseSamplinDataQueueMaxCount = model.Data[channel].ReuseSamplinDataQueueMaxCount_Next;
                    if (this[channel].ReuseSamplinDataQueueMaxCount < maxReadQueueSize)
                    {
                        this[channel].ReuseSamplinDataQueueMaxCount = maxReadQueueSize;
                    }
                }
                else
                {
                    // Otherwise a fixed reuse limit of 16 is used, and the read queue holds that
                    // many full reads: 3 reads per measurement gives 48 entries.
                    this[channel].ReuseSamplinDataQueueMaxCount = 16;
                    this[channel].MaxReadQueueCount = NeedReadQueueCount * this[channel].ReuseSamplinDataQueueMaxCount;
                }
            }
        }

        public int UniqueSampleCount { get; private set; }
        public bool FastSamplingMode { get; private set; }
        public bool EyeMode { get; private set; }
        public bool PulseMode { get; private set; }
        public IPhaseFactor BasePhaseFactor { get; private set; }
        public int PatternMultiply { get; private set; }
        public int AntiAliasingMultiply { get; private set; }
        public int NeedReadQueueCount { get; private set; }
        public int WaveformPerUI { get; private set; }
        public bool PrecisionTriggerEnabled { get; private set; }
        public bool ADCDebugMode { get; private set; }
        public bool DelayCorrectionEnabled { get; private set; }


        public MeasurementChannelData this[Scope.Channel channel] { get { return measurementChannelDataArray[(int)channel]; } }

        private MeasurementChannelData[] measurementChannelDataArray { get; set; }
        public RequestTimeParameter RequestParams { get; private set; }


        /// <summary>
        /// Passing true also empties each channel's ADC read queue and resets its overload and
        /// clipping flags and timestamps.
        /// </summary>
        public void Clear()
        {
            foreach (var channel in Scope.ChannelArray)
                this[channel].Clear(true);
        }
    }

    /// <summary>
    /// Timing and double-buffer state for polling acquisitions, with one status object per channel,
    /// indexed like the channel array.
    /// </summary>
    internal class RequestTimeParameter
    {
        public RequestTimeParameter(ScopeModel model, MeasurementData parent)
        {
            Parent = parent;
            ChannelStatus = new RequestTimeChannelStatus[Scope.ChannelArray.Length];

            foreach (var channel in Scope.ChannelArray)
            {
                ChannelStatus[(int)channel] = new RequestTimeChannelStatus();
            }

            // Only set here; ClearState leaves this flag untouched.
            IsReadDataQueueFull = false;

            ClearState();
        }

        /// <summary>
        /// Must be called after the parent's UniqueSampleCount is set.
        /// </summary>
        public void InitializeParameter(ScopeModel model)
        {
            CurrentSampleRate = model.Data.Firmware.CurrentSampleRate;

            // The acquisition time in milliseconds is one unique-sample block divided by the
            // sample rate. For example, 4096 / 150000 * 1000 is about 27.3 ms, which is under 200,
            // so the timeout is 10 times that (about 273 ms) and the sleep is about 2.7 ms. A 400
            // ms acquisition gets an 800 ms timeout instead. A zero rate yields infinity, which
            // makes TimeSpan.FromMilliseconds throw OverflowException.
            var timeout = (double)Parent.UniqueSampleCount / CurrentSampleRate * 1000.0;

            var expectedTimeout = timeout >= 200.0 ? timeout * 2.0 : timeout * 10.0;
            var sleepTime = timeout / 10.0;

            ExpectedAcquisitionTime = TimeSpan.FromMilliseconds(timeout);
            ExpectedTimeoutTime = TimeSpan.FromMilliseconds(expectedTimeout);
            SleepTime = TimeSpan.FromMilliseconds(sleepTime);
        }

        public RequestTimeChannelStatus this[Scope.Channel channel] { get { return ChannelStatus[(int)channel]; } }
        public double CurrentSampleRate { get; private set; }
        public TimeSpan ExpectedAcquisitionTime { get; private set; }
        public TimeSpan ExpectedTimeoutTime { get; private set; }
        public TimeSpan SleepTime { get; private set; }

        public Scope.BufferType BufferType { get; private set; }
        public DateTime NextReadyCheckTime { get; set; }
        public DateTime LastReadBufferTime { get; set; }
        public bool IsReadDataQueueFull { get; set; }

        public MeasurementData Parent { get; private set; }

        private RequestTimeChannelStatus[] ChannelStatus { get; set; }

        /// <summary>
        /// Restarts reading at Buffer1 and sets both timestamps to now, so the ready-check and read
        /// intervals count from this call. It also resets every channel status.
        /// </summary>
        public void ClearState()
        {
            BufferType = Scope.BufferType.Buffer1;
            NextReadyCheckTime = LastReadBufferTime = DateTime.Now;

            Array.ForEach(ChannelStatus, (channelStatus) => { channelStatus.ClearState(); });
        }

        /// <summary>
        /// Toggles between the two buffers; any value other than Buffer1 switches back to Buffer1.
        /// </summary>
        public void NextBuffer()
        {
            BufferType = BufferType == Scope.BufferType.Buffer1 ? Scope.BufferType.Buffer2 : Scope.BufferType.Buffer1;
        }
    }


    /// <summary>
    /// Per-channel working state: ports and correction factors, filter taps and phase factors per
    /// FilteredStep, pixel and PAM4 results per reference equalizer, plus the counters, queues and
    /// timers used while acquiring.
    /// </summary>
    internal class MeasurementChannelData : AbstractBackgroundChannelData
    {
        /// <summary>
        /// Slot arrays are indexed by the integer value of their enums, so those values must match
        /// positions in FilteredStepArray and ReferenceEqualizerArray.
        /// </summary>
        public MeasurementChannelData(ScopeChannelModel model, MeasurementData parent)
            : base(model)
        {
            Parent = parent;

            measurementFilteredStepChannelDataArray = new MeasurementFilteredStepChannelData[Scope.FilteredStepArray.Length];
            foreach (var filteredStep in Scope.FilteredStepArray)
            {
                measurementFilteredStepChannelDataArray[(int)filteredStep] = new MeasurementFilteredStepChannelData();
            }

            measurementEqualizerChannelDataArray = new MeasurementEqualizerChannelData[Scope.ReferenceEqualizerArray.Length];
            foreach (var equalizer in Scope.ReferenceEqualizerArray)
            {
                measurementEqualizerChannelDataArray[(int)equalizer] = new MeasurementEqualizerChannelData();
            }

            ReadDataQueue = new Queue<ReadADCData>();
            ReadDataQueueLock = new object();

            // 32 is only the initial capacity; the queue can grow beyond it.
            WaveformToPatternQueue = new Queue<FilteredWaveformData>(32);
            PersistencyTimestampQueue = new Queue<DateTime>();

            LimitTimer = new Stopwatch();
        }

        /// <summary>
        /// Relies on the parent's InitializeParameter having already set NumberOfSamples,
        /// PatternMultiply, PatternLength and BasePhaseFactor.
        /// </summary>
        public override void InitializeParameter(ScopeChannelModel model)
        {
            base.InitializeParameter(model);

            Sampler = model.Data[Channel].PortInterface.Sampler;
            MainPort = model.Data[Channel].PortInterface.MainPort;
            ReferencePort = model.Data[Channel].PortInterface.ReferencePort;

            // In direct ADC read mode the main port comes from the debug setting, and the
            // reference is whichever of Port1 and Port2 is left.
            if (model.Data.DirectADCReadPortEnabled == true)
            {
                MainPort = model.Data[Channel].DebugMainPort;
                ReferencePort = MainPort == Scope.Port.Port1 ? Scope.Port.Port2 : Scope.Port.Port1;
            }

            // The sampling-once mode uses its own pixel database size; otherwise the standard size
            // is used. CopyResults copies pixel data only for the standard size.
            if (model.Data[Channel].SamplingOnceExecutedMode == true)
            {
                PixelDBSize = model.Data[Channel].SamplingOncePixelDBSize;
            }
            else
            {
                PixelDBSize = Scope.SamplingDataSize;
            }

            OffsetRaw = model.Data.Firmware[Channel].YOffset;
            BiasUserOffsetRaw = model.Data.Firmware[Channel].BiasUserOffset;
            SkewPerNumberOfBits = DelayUI / model.Data.Firmware.NumberOfBits;
            // The overload threshold is picked from the per-fiber table and scaled by the external
            // attenuation gain.
            OverloadThreshold = model.Data.OverloadThresholds[(int)Fiber] * ExternalAttenuationGain;

            // Resizes each equalizer's pixel array to PixelDBSize, reallocating only when its
            // dimensions change.
            Array.ForEach(measurementEqualizerChannelDataArray, ch => ch.InitializeParameter(PixelDBSize));

            // When channel math is enabled, every channel takes accumulation and averaging
            // settings from channel A, while signal type and reference equalizer still come from
            // the channel itself.
            var srcChannel = Parent.ChannelMathEnabled ? Scope.Channel.A : Channel;
            if (model.Data[srcChannel].SamplingOnceExecutedMode == true)
            {
                SignalType = model.Data[Channel].SamplingOnceSignalType;
                ReferenceEqualizer = model.Data[Channel].SamplingOnceReferenceEqualizer;
                AccumulationType = model.Data[srcChannel].SamplingOnceAccumulationType;
                IsAveragingMode = model.Data[srcChannel].SamplingOnceAveragingEnabled;
            }
            else
            {
                AccumulationType = model.Data[srcChannel].AccumulationType;
                IsAveragingMode = model.Data[srcChannel].AveragingEnabled;
            }

            // Average buffer shape. In fast coherent eye averaging there is one buffer per pattern
            // repetition, each PatternLength times samples per UI long: 127 × 32 gives 2 buffers
            // of 4064 when PatternMultiply is 2. Other averaging uses one buffer of
            // NumberOfSamples, and no averaging uses one empty buffer.
            int bufferSize, bufferCount;
            if (IsAveragingMode)
            {
                if (Parent.FastCoherentEyeMode)
                {
                    bufferSize = Parent.PatternLength * (int)model.Data[Channel].AveragingInterpolatePhaseFactor.SamplePerUI;
                    bufferCount = Parent.PatternMultiply;
                }
                else
                {
                    bufferSize = Parent.NumberOfSamples;
                    bufferCount = 1;
                }
            }
            else
            {
                bufferSize = 0;
                bufferCount = 1;
            }

            // The model's average buffers are replaced under their shared lock. They are
            // reallocated only when the count or the length of the first buffer changes, so an
            // unchanged shape keeps the accumulated averages.
            lock (model.Result[Channel].AverageBufferLock)
            {
                if (model.Result[Channel].AverageBuffers.Length != bufferCount)
                {
                    // A new outer array has null entries, so the null check below then allocates
                    // every buffer.
                    model.Result[Channel].AverageBuffers = new double[bufferCount][];
                    model.Result[Channel].IsAverageBufferUpdate = new bool[bufferCount];
                }

                var buffer = model.Result[Channel].AverageBuffers[0];
                if (buffer == null || buffer.Length != bufferSize)
                {
                    for (int i = 0; i < bufferCount; i++)
                    {
                        model.Result[Channel].AverageBuffers[i] = new double[bufferSize];
                    }
                }
            }

            // Runs after Sampler, MainPort and ReferencePort are set, because the correction
            // lookups use them.
            InitializeFilterParameter(model);

            // Persistence mode requests a redraw at most every 200 ms; other modes every 50 ms.
            if (Persist)
            {
                DrawRequestTimeSpan = TimeSpan.FromMilliseconds(200.0);
            }
            else
            {
                DrawRequestTimeSpan = TimeSpan.FromMilliseconds(50.0);
            }

            this.delayCorrection = model.Data[Channel].DelayCorrection;
        }

        /// <summary>
        /// Builds the tap list for each processing step: RawData gets none, Filtered gets the
        /// digital filter taps (plus low-frequency taps if present), and Equalized gets the chained
        /// equalizers. It then derives each step's phase factor from those taps.
        /// </summary>
        public void InitializeFilterParameter(ScopeChannelModel model)
        {
            CorrectionFactors = GetCorrection(model.Data, Sampler, MainPort);
            ReferenceFactors = GetCorrection(model.Data, Sampler, ReferencePort);

            this[Scope.FilteredStep.RawData].FilterTapArray = new IFilterTaps[] { };

            var temp = new List<IFilterTaps>(1);
            if (ScopeChannelData.IsDigitalFilter(Filter))
            {
                double averagePower = 0.0;
                double samplingTimeSpan = 0.0;
                // A sample rate of exactly 1.0 reuses the rate saved from an earlier call.
                // Otherwise the value is rate / 100 (150000 gives 1500) and is stored in the
                // result for later reuse.
                if (model.Data.Firmware.CurrentSampleRate == 1.0)
                {
                    samplingTimeSpan = model.Result[Channel].DigitalFilterSamplingRate;

                }
                else
                {
                    samplingTimeSpan = model.Data.Firmware.CurrentSampleRate / 100.0;
                    model.Result[Channel].DigitalFilterSamplingRate = samplingTimeSpan;
                }

                // An optical power of 0 reuses the saved value. Otherwise the power becomes
                // 10·log10(P·1e-5), so P = 100 gives 10·log10(1e-3) = -30, and that value is
                // stored.
                if (model.Data[Channel].IsOptical)
                {
                    if (model.Data.Firmware[Channel].OpticalPower == 0)
                    {
                        averagePower = model.Result[Channel].DigitalFilterAveragePower;
                    }
                    else
                    {
                        averagePower = model.Data.Firmware[Channel].OpticalPower;
                        averagePower = 10.0 * Math.Log10(averagePower * 1e-5);
                        model.Result[Channel].DigitalFilterAveragePower = averagePower;
                    }
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        model.Result[Channel].SamplingRateType = model.Data[Channel].Firmware.SamplingRateType;
                    }
                }

                // Recalculates the taps for the current bit rate, noise coefficient, sampling rate
                // and power before they are read on the next line.
                model.Data[Channel].DigitalFilters[Filter].UpdateTaps(Parent.BitRate_Hz,
                                                                       model.Data[Channel].NoiseCoefficient,
                                                                       samplingTimeSpan,
                                                                       averagePower);
                temp.Add(model.Data[Channel].DigitalFilters[Filter].Taps);

                if (model.Data[Channel].DigitalFilters[Filter].LowFreqTaps != null)
                {
                    temp.Add(model.Data[Channel].DigitalFilters[Filter].LowFreqTaps);
                }
            }

            this[Scope.FilteredStep.Filtered].FilterTapArray = temp.ToArray();

            var bitRatePerMSec = model.Data.DataRate;
            var samplePerBit = model.Data.SamplesPerUI;

            // Equalized taps are chained in this order: reference equalizer, fiber emulation,
            // CTLE, then every de-embedding stage.
            var equalizedFilters = new List<IFilterTaps>(3);

            if (this.IsMeasurementTDECQEqualizer)
            {
               
                if (this.ReferenceEqualizer)
                {
                    equalizedFilters.Add(model.Data[Channel].EqualizerTap.Taps);
                }

                //対向エミュレーションフィルタ
                if (this.FiberEmulationFilterEnabled)
                {
                    // The fiber emulation filter is calculated from the channel's filter bandwidth
                    // and the data rate scaled by 1000. It also receives the digital filter's
                    // passed frequency (0 if no filter object exists) and, when a digital filter
                    // is active, its main taps.
                    var width = ScopeChannelData.GetFilterBandwidth(new FilterParameter(model.Data[Channel].Filter, model.Data[Channel].Bandwidth), model.Data[Channel].Fiber);
                    var measuredBandwidth = model.Data.DataRate * 1000.0 * model.Data.SamplesPerUI;
                    var passedFrequency = model.Data[Channel].DigitalFilters[model.Data[Channel].Filter] == null ? 0.0 : model.Data[Channel].DigitalFilters[model.Data[Channel].Filter].PassedFrequency;

                    model.Data[Channel].FiberEmulationFilter.Calculate(model.Data[Channel].FiberEmulationFilterRate * 1e9,
                                                                       width,
                                                                       model.Data.DataRate * 1000.0,
                                                                       measuredBandwidth,
                                                                       model.Data[Channel].NoiseCoefficient,
                                                                       passedFrequency,
                                                                       Channel,
                                                                       this.FilterParam,
                                                                       Fiber,
                                                                       ScopeChannelData.IsDigitalFilter(Filter) ? temp.First() : null,
                                                                       model.Data[Channel].FilterCorrectionTable[Fiber]
                                                                       );

                    equalizedFilters.Add(model.Data[Channel].FiberEmulationFilter.Tap);
                }

                
            }

            if(this.IsMeasurementSignalProcessingEqualizer)
            { 
                if (CTLEEnabled)
                {
                    equalizedFilters.Add(model.Data.CTLE.Taps);
                }
            }


            if (this.IsMeasurementDeembeddingEqualizer)
            { 
                if (this.DeEmbeddingEnabled)
                {
                    // Adds taps for every value of DeEmbeddingNumber, in enum order.
                    var deembeddingEnums = (Scope.DeEmbeddingNumber[])Enum.GetValues(typeof(Scope.DeEmbeddingNumber));
                    foreach (var des in deembeddingEnums)
                    {
                        equalizedFilters.Add(model.Data[des].DeEmbedding.Taps);
                    }
                }
            }

            model.Data[Channel].Event_UpdateEqualizer();

            this[Scope.FilteredStep.Equalized].FilterTapArray = equalizedFilters.ToArray();

            // The wrapping is cumulative: steps are visited in FilteredStepArray order, and each
            // step with taps wraps the factor of the step before it. So with taps on Filtered and
            // Equalized, Equalized is wrapped twice and RawData keeps the base factor.
            if (Parent.BasePhaseFactor is FastCoherentEyeWaveformPhaseFactor)
            {
                var eyeWaveformPhaseFactor = Parent.BasePhaseFactor as FastCoherentEyeWaveformPhaseFactor;
                foreach (var fs in Scope.FilteredStepArray)
                {
                    if (this[fs].FilterTapArray.Length > 0)
                    {
                        eyeWaveformPhaseFactor = new FastCoherentEyeWaveformDSPAdjustPhaseFactor(eyeWaveformPhaseFactor, this[fs].FilterTapArray);
                    }
                    this[fs].PhaseFactorForWaveform = eyeWaveformPhaseFactor;
                }
            }
            else
            {
                foreach (var fs in Scope.FilteredStepArray)
                {
                    this[fs].PhaseFactorForWaveform = Parent.BasePhaseFactor;
                }
            }

            // The averaging interpolation factors are rebuilt only when the Filtered step's factor
            // is a FastCoherentEyeWaveformPhaseFactor; otherwise they keep their previous values.
            if (this[Scope.FilteredStep.Filtered].PhaseFactorForWaveform is FastCoherentEyeWaveformPhaseFactor)
            {
                AveragingInterpolatePhaseFactor = new FastCoherentEyeInterpolateDSPAdjustPhaseFactor(
                    model.Data[Channel].AveragingInterpolatePhaseFactor,
                    (FastCoherentEyeWaveformPhaseFactor)this[Scope.FilteredStep.Filtered].PhaseFactorForWaveform);

                // PRBS7 patterns use their own per-64 sample table for the 64-sample interpolation
                // factor.
                if (Parent.TestPattern == Scope.TestPattern.PRBS7)
                {
                    AveragingInterpolatePhaseFactor64 = new FastCoherentEyeInterpolateDSPAdjustPhaseFactor(
                                    FastCoherentEyeInterpolatePhaseFactor.SamplePer64forPRBS7,
                                    (FastCoherentEyeWaveformPhaseFactor)this[Scope.FilteredStep.Filtered].PhaseFactorForWaveform);
                }
                else
                {
                    AveragingInterpolatePhaseFactor64 = new FastCoherentEyeInterpolateDSPAdjustPhaseFactor(
                                    FastCoherentEyeInterpolatePhaseFactor.SamplePer64,
                                    (FastCoherentEyeWaveformPhaseFactor)this[Scope.FilteredStep.Filtered].PhaseFactorForWaveform);
                }
            }
        }

        /// <summary>
        /// Looks up correction factors using a calibration filter index and a sampling rate index,
        /// both derived from the port.
        /// </summary>
        private double[] GetCorrection(ScopeData data, Scope.Sampler sampler, Scope.Port port)
        {
            int filter = GetCorrectionFilter(port, data);
            int samplingRate = GetSamplingRate(data);

            return data.Correction.GetCorrection(filter, sampler, port, samplingRate);
        }

        /// <summary>
        /// Only the main port uses the channel's own filter; any other port gets the reference
        /// filter index.
        /// </summary>
        private int GetCorrectionFilter(Scope.Port port, ScopeData data)
        {
            int filter;
            if (port == MainPort)
            {
                filter = GetCorrectionFilter(data);
            }
            else
            {
                filter = GetReferenceFilter();
            }
            return filter;
        }
        /// <summary>
        /// Electrical channels use the fixed electrical entry for the scope variant, and optical
        /// channels use the base filter of FilterParam. An entry missing from
        /// AmplitudeCalibrationFilter falls back to index 0.
        /// </summary>
        private int GetCorrectionFilter(ScopeData data)
        {
            int filter;
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                if (data[Channel].IsElectrical == true)
                {
                    filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Electrical60G);
                }
                else
                {
                    var baseFilter = ScopeChannelData.GetBasedFilter(FilterParam);
                    filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, baseFilter);
                }
            }
            else
            {
                if (data[Channel].IsElectrical == true)
                {
                    filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Electrical40G);
                }
                else
                {
                    var baseFilter = ScopeChannelData.GetBasedFilter(FilterParam);
                    filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, baseFilter);
                }
            }

            if (-1 == filter)
            {
                filter = 0;
            }

            return filter;
        }

        /// <summary>
        /// Picks the reference filter entry for the scope variant, falling back to index 0 when it
        /// is not in the table.
        /// </summary>
        private int GetReferenceFilter()
        {
            int filter;
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Reference60G);
            }
            else
            {
                filter = Array.IndexOf(ScopeData.AmplitudeCalibrationFilter, Scope.Filter.Reference20G);
            }

            if (-1 == filter)
            {
                filter = 0;
            }
            return filter;
        }
        /// <summary>
        /// Returns index 2 only when fast sampling is enabled in settings and the firmware reports
        /// Samples600k; every other case returns 0.
        /// </summary>
        private int GetSamplingRate(ScopeData data)
        {
            int samplingRate;
            //Settingの場合にのみ150KSPSもしくは600KSPSを適用する
            if (ScopeOptionManager.Instance.IsSettingFastSampling)
            {
                if (data.Firmware.SamplingRateType == Scope.SamplingRateType.Samples150k)
                {
                    samplingRate = 0;
                }
                else if (data.Firmware.SamplingRateType == Scope.SamplingRateType.Samples600k)
                {
                    samplingRate = 2;
                }
                else
                {
                    samplingRate = 0;
                }
            }
            else
            {
                samplingRate = 0;
            }
            return samplingRate;
        }
        public MeasurementFilteredStepChannelData this[Scope.FilteredStep filteredStep] { get { return measurementFilteredStepChannelDataArray[(int)filteredStep]; } }
        public MeasurementEqualizerChannelData this[Scope.ReferenceEqualizer equalized] { get { return measurementEqualizerChannelDataArray[(int)equalized]; } }

        public Scope.Sampler Sampler { get; private set; }
        public Scope.Port MainPort { get; private set; }
        public Scope.Port ReferencePort { get; private set; }
        public Size PixelDBSize { get; private set; }
        public double OffsetRaw { get; private set; }
        public double BiasUserOffsetRaw { get; private set; }
        public double SkewPerNumberOfBits { get; private set; }
        public Queue<DateTime> PersistencyTimestampQueue { get; private set; }
        public double OverloadThreshold { get; private set; }
        public double[] CorrectionFactors { get; private set; }
        public double[] ReferenceFactors { get; private set; }
        /// <summary>
        /// Created once per channel; Clear does not replace it.
        /// </summary>
        public SamplingDataAlignmentOffset ScopeSamplingDataAlignmentOffset { get; } = new SamplingDataAlignmentOffset();
        public int ReuseSamplinDataQueueMaxCount { get; set; }
        public int MaxReadQueueCount { get; set; }
        public Scope.AccumulationType AccumulationType { get; private set; }
        public bool IsAveragingMode { get; private set; }
        /// <summary>
        /// Persistence applies only when accumulation is on and averaging is off.
        /// </summary>
        public bool Persist { get { return AccumulationType != Scope.AccumulationType.None && !IsAveragingMode; } }

        public long ReadDataQueueZero { get; set; }
        public long DataIndex { get; set; }

        public Queue<ReadADCData> ReadDataQueue { get; private set; }
        /// <summary>
        /// Guards ReadDataQueue; Clear takes this lock before emptying it.
        /// </summary>
        public object ReadDataQueueLock { get; private set; }

        public DateTime ExecuteTimestamp { get; set; }
        public DateTime BackExecuteTimestamp { get; set; }

        public bool HasOverload { get; set; }
        public bool HasClipped { get; set; }

        /// <summary>
        /// The actual count is scaled by WaveformPerUI, and in fast coherent eye averaging also by
        /// the interpolation samples per UI. For example, 1000 × 4 = 4000, then × 32 = 128000.
        /// </summary>
        public long TotalSampleCount
        {
            get
            {
                long result = TotalActualSampleCount * Parent.WaveformPerUI;
                if (Parent.FastCoherentEyeMode && IsAveragingMode)
                    result *= (int)AveragingInterpolatePhaseFactor.SamplePerUI;
                return result;
            }
        }
        public int TotalWaveformCount { get { return TotalActualWaveformCount * Parent.WaveformPerUI; } }
        /// <summary>
        /// Integer division, so 5 actual patterns with PatternMultiply 2 report 2 patterns.
        /// </summary>
        public int TotalPatternCount { get { return TotalActualPatternCount / Parent.PatternMultiply; } }
        public long TotalActualSampleCount { get; set; }
        public int TotalActualWaveformCount { get; set; }
        public int TotalActualPatternCount { get; set; }

        public Stopwatch LimitTimer { get; private set; }
        public TimeSpan LimitStoppedTime { get; set; }
        /// <summary>
        /// Adds the running stopwatch to the time kept in LimitStoppedTime, in seconds.
        /// </summary>
        public double LimitElapsed { get { return (this.LimitTimer.Elapsed + LimitStoppedTime).TotalSeconds; } }
        public bool IsLimitStopped { get; set; }
        public bool IsPersistencyStopTimerElapsed { get; set; }

        public TimeSpan DrawRequestTimeSpan { get; private set; }
        public DateTime LastDrawRequestTime { get; set; }
        public bool LastPixelDBUpdate { get; set; }
        public bool LastFullPatternUpdate { get; set; }

        public MeasurementData Parent { get; private set; }
        private MeasurementFilteredStepChannelData[] measurementFilteredStepChannelDataArray { get; set; }
        private MeasurementEqualizerChannelData[] measurementEqualizerChannelDataArray { get; set; }


        /// <summary>
        /// FilteredWaveformDataDataIndexを受け渡しするためのキュー
        /// DataIndexは、FilteredWaveformDataに付帯してはいるが、波形一つに対して集計する必要があることからQueueを経由することとする
        /// </summary>
        public Queue<FilteredWaveformData> WaveformToPatternQueue { get; private set; }
        public FilteredSamplingData ExecutingSampleData { get; set; }
        public CalcFilterWorkData[] PreviousBaseSamples { get; private set; }

        public double[] PreviousTimebaseCorrection { get; set; }

        public IPhaseFactor AveragingInterpolatePhaseFactor { get; private set; }
        public IPhaseFactor AveragingInterpolatePhaseFactor64 { get; private set; }
        public DelayCorrection delayCorrection { get; set; }


        /// <summary>
        /// Publishes this channel's results into the shared result object.
        /// </summary>
        public void CopyResults(ScopeChannelResult channelResult)
        {
            foreach (var equalizer in Scope.ReferenceEqualizerArray)
            {
                // Pixel data is copied only at the standard size, since a sampling-once pixel
                // database can differ in size from the result's array.
                if (PixelDBSize == Scope.SamplingDataSize)
                {
                    Array.Copy(this[equalizer].SamplingPixelData, channelResult[equalizer].SamplingPixelData, channelResult[equalizer].SamplingPixelData.Length);
                }
                foreach (var level in Scope.PAM4LevelArray)
                {
                    this[equalizer][level].CopyTo(channelResult[equalizer][level], LastFullPatternUpdate);
                }
                channelResult[equalizer].TransitionTime.CopyFrom(this[equalizer].TransitionTime);
                channelResult[equalizer].SamplingDataAverage = this[equalizer].SamplingDataAverage;
            }

            // The previous pattern count is saved before it is overwritten, so a drop from a
            // positive count to zero can be detected below.
            int totalPatternCount = channelResult.TotalPatternCount;
            channelResult.HasOverload = this.HasOverload;
            channelResult.HasClipped = this.HasClipped;
            channelResult.TotalSampleCount = this.TotalSampleCount;
            channelResult.TotalActualSampleCount = this.TotalActualSampleCount;
            channelResult.Elapsed = this.LimitElapsed;
            channelResult.TotalWaveformCount = this.TotalWaveformCount;
            channelResult.TotalPatternCount = this.TotalPatternCount;

            // A full pattern update sets CalculationRequired once and is consumed by resetting the
            // flag. Without one, a pattern count falling from above zero to zero or below is
            // reported as SymbolLost.
            if (LastFullPatternUpdate)
            {
                LastFullPatternUpdate = false;
                channelResult.TDECQCalculationState = Scope.TDECQCalculationState.CalculationRequired;
            }
            else if (totalPatternCount > 0)
            {
                if (this.TotalPatternCount <= 0)
                {
                    channelResult.TDECQCalculationState = Scope.TDECQCalculationState.SymbolLost;
                }
            }

        }

        /// <summary>
        /// Resets counters, timers and accumulated results. With isReuseSamplingClear false, the
        /// ADC read queue, the overload and clipping flags and the execute timestamps are kept.
        /// </summary>
        public void Clear(bool isReuseSamplingClear)
        {
            DataIndex = 0;
            PersistencyTimestampQueue.Clear();
            ReadDataQueueZero = 0;

            WaveformToPatternQueue.Clear();
            ExecutingSampleData = null;
            // The new array holds nulls, so there are no previous samples for any step.
            PreviousBaseSamples = new CalcFilterWorkData[Scope.FilteredStepArray.Length];
            PreviousTimebaseCorrection = null;
            TotalActualSampleCount = 0;
            TotalActualWaveformCount = 0;
            TotalActualPatternCount = 0;
            LimitTimer.Reset();
            LimitStoppedTime = TimeSpan.Zero;
            IsLimitStopped = false;
            LastDrawRequestTime = DateTime.MinValue;
            LastPixelDBUpdate = false;
            LastFullPatternUpdate = false;
            IsPersistencyStopTimerElapsed = false;

            Array.ForEach(measurementEqualizerChannelDataArray, ch => ch.Clear());

            if (isReuseSamplingClear)
            {
                HasClipped = false;
                HasOverload = false;
                lock (ReadDataQueueLock)
                {
                    ReadDataQueue.Clear();
                }
                ExecuteTimestamp = BackExecuteTimestamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Sums the raw-data sample lengths of every queued waveform; an empty queue gives 0.
        /// </summary>
        public static int GetSampleCount(Queue<FilteredWaveformData> queue)
        {
            int sampleCount = 0;
            foreach (var q in queue)
            {
                sampleCount += q[Scope.FilteredStep.RawData].Length;
            }
            return sampleCount;
        }
    }

    /// <summary>
    /// Tap list and phase factor for one processing step; both stay null until
    /// InitializeFilterParameter assigns them.
    /// </summary>
    public class MeasurementFilteredStepChannelData
    {
        public MeasurementFilteredStepChannelData()
        {
            PhaseFactorForWaveform = null;
            FilterTapArray = null;
        }

        public IPhaseFactor PhaseFactorForWaveform { get; set; }
        public IFilterTaps[] FilterTapArray { get; set; }
    }

    /// <summary>
    /// Per-reference-equalizer results: a pixel database, a result object for each PAM4 level,
    /// persistence points, a running average and transition times.
    /// </summary>
    public class MeasurementEqualizerChannelData
    {
        public MeasurementEqualizerChannelData()
        {
            PersistencyPointQueue = new Queue<ShortPoint[]>();
            SamplingPixelData = new int[0, 0];

            PAM4LevelsResultDataArray = new PAM4LevelsResultData[Scope.PAM4LevelArray.Length];
            foreach (var level in Scope.PAM4LevelArray)
            {
                PAM4LevelsResultDataArray[(int)level] = new PAM4LevelsResultData();
            }

            this.TransitionTime = new TransitionTimes();
        }

        /// <summary>
        /// The pixel array is reallocated only when its width or height differs. The PAM4 level
        /// results are always initialized with Scope.SamplingDataSize, whatever size is passed in.
        /// </summary>
        public void InitializeParameter(Size samplingDataSize)
        {
            if (SamplingPixelData.GetLength(0) != samplingDataSize.Width || SamplingPixelData.GetLength(1) != samplingDataSize.Height)
            {
                SamplingPixelData = new int[samplingDataSize.Width, samplingDataSize.Height];
            }

            Array.ForEach(PAM4LevelsResultDataArray, level => level.InitializeParameter(Scope.SamplingDataSize));
        }

        public int[,] SamplingPixelData { get; private set; }
        public PAM4LevelsResultData this[Scope.PAM4Level level] { get { return PAM4LevelsResultDataArray[(int)level]; } }
        private PAM4LevelsResultData[] PAM4LevelsResultDataArray { get; set; }
        internal Queue<ShortPoint[]> PersistencyPointQueue { get; set; }
        public double TotalSamplingDataAverageValue { get; set; }
        public uint TotalSamplingDataAverageCount { get; set; }
        public double SamplingDataAverage
        {
            // Mean of the accumulated values; a count of zero returns 0 instead of dividing.
            get { return this.TotalSamplingDataAverageCount != 0 ? (double)this.TotalSamplingDataAverageValue / this.TotalSamplingDataAverageCount : 0; }
        }
        public TransitionTimes TransitionTime { get; set; }

        /// <summary>
        /// Clears the pixel counts in place rather than reallocating, so the array keeps its size.
        /// </summary>
        public void Clear()
        {
            SamplingDataFunctions.PixelDBClear(SamplingPixelData);
            Array.ForEach(PAM4LevelsResultDataArray, level => level.Clear());
            PersistencyPointQueue.Clear();
            TotalSamplingDataAverageValue = 0;
            TotalSamplingDataAverageCount = 0;
            this.TransitionTime.Clear();
        }

        /// <summary>
        /// Clears only each level's layered pixel data, leaving the other level results alone.
        /// </summary>
        public void LayeredPixelDBClear()
        {
            Array.ForEach(PAM4LevelsResultDataArray, level => SamplingDataFunctions.PixelDBClear(level.LayeredPixelData));
        }

        /// <summary>
        /// Zeroes the Zero level's RIN array and then copies it over the Three level's array, so
        /// both end up zero. The copy uses Three's length, so Three's array must not be longer than
        /// Zero's or Array.Copy throws.
        /// </summary>
        public void RINOMAClear()
        {
            var rinZero = this[Scope.PAM4Level.Zero].RINData;
            var rinThree = this[Scope.PAM4Level.Three].RINData;
            Array.Clear(rinZero,0,rinZero.Length);
            Array.Copy(rinZero, rinThree, rinThree.Length);
        }
    }
}
