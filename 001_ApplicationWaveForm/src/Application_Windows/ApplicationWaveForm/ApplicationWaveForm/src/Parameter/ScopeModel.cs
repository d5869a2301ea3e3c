/*
 * Implements the scope model's setting updates and the tap and noise-ratio math they use. Most
 * public Update methods follow one pattern. They reject conflicting states with a ScopeError,
 * report NoChange when the value already matches, and then write into Data, taking
 * Data.MeasurementLock where the measurement side reads the value. Initialize resets Data, Result
 * and Information and pushes defaults to the firmware inside a CRUForceUpdateParameters begin/end
 * pair. Sampling mode and test pattern changes both go through UpdatePatternLockConditions, which
 * recomputes pattern length, sample count, filter and sampling rate in that order. The private tap
 * helpers pick a base tap set for each filter and rescale it with
 * ScopeMathFunction.ConvertBesselCutoff_withPhase.
 */
using System;
using System.Linq;

namespace ApplicationWaveForm
{
    using static Scope;

    partial class ScopeModel
    {
        public ScopeData Data { get; private set; }
        /// <summary>
        /// Per-channel measurement results: Initialize clears them, GetSampingRateType reads the
        /// sampling rate type from them in simulator mode, and channel and histogram changes clear
        /// their histogram results.
        /// </summary>
        public ScopeResult Result { get; private set; }
        public ScopeInformation Information { get; private set; }

        public void Initialize()
        {
            // Everything up to CRUForceUpdateParameters_end runs inside this begin/end pair: the
            // Data reset, the per-channel condition updates, the PDJ default, the attenuation and
            // the histogram marker update. Data clock tracking, information bits and the delegate
            // wiring run after the pair closes.
            Data.Firmware.CRUForceUpdateParameters_begin();
            Data.Initialize();
            foreach (Channel channel in ChannelArray)
            {
                // Each channel's results are cleared and its sampling-once flag is reset before
                // its accumulation, sampling limit and averaging conditions are recomputed from
                // the freshly initialized Data.
                Result[channel].Clear(); 
                this[channel].UpdateSamplingOnceExecutedMode(false);
                this[channel].UpdateAccumulationTypeCondition();
                this[channel].UpdateSamplingLimitTypeCondition();
                this[channel].UpdateAveragingEnabledCondition();
            }
            Information.Clear();
            // Applies the default value of the AdvancedPDJStandard parameter, cast to
            // PDJStandardType, with true passed through to UpdateAdvancedPDJStandard.
            UpdateAdvancedPDJStandard((PDJStandardType)Data.GetParameter(ScopeParameterID.AdvancedPDJStandard).GetDefaultValue(), true);
            foreach (Channel channel in ChannelArray)
            {
                // Electrical channels take the pick-off tee attenuation as their external
                // attenuation, while optical channels get 0, so no tee correction reaches the
                // firmware for them.
                if (Data[channel].IsElectrical)
                {
                    Data.Firmware[channel].ExternalAttenuation = Data[channel].PickOffTeeAttenuation;
                }
                else
                {
                    Data.Firmware[channel].ExternalAttenuation = 0;
                }
            }
            UpdateHistogramYMarkerParameters();
            Data.Firmware.CRUForceUpdateParameters_end();
            // Receives Data's current DataClockRateTracking value. The information bits are
            // rebuilt from each channel's ScopeInfo only after the force-update block has closed.
            UpdateDataClockRateTracking(Data.DataClockRateTracking);
            UpdateScopeInformationBits();
            foreach (Channel channel in ChannelArray)
            {
                // Gives each channel's data a way to ask for the current sampling rate type. In
                // simulator mode that value comes from Result rather than from firmware.
                Data[channel].GetSampingRateTypeFunc = GetSampingRateType;
            }
        }
        
        /// <summary>
        /// Returns a new tap array for the given filter, since each path ends in ToArray or a
        /// conversion. SFEC, SFECPlus, Digital_37p30G and Ethernet400GbE4 rescale Tap50 or Tap75
        /// through CalculateBaseTapVariable at 53.125e9 times SamplesPerUI. The Digital and Bessel
        /// filters listed below map straight to a stored tap set, and any unlisted filter falls
        /// back to Tap50.
        /// </summary>
        private double[] GetBaseTap53G112GReserved(
            Filter filterType,
            FilterCorrection filterCorrection)
        {
            double[] baseFilter;

            switch (filterType)
            {
                case Filter.Ethernet400GbE4SMF:
                    baseFilter = filterCorrection.Tap50.ToArray();
                    break;
                case Filter.SFEC:
                    {
                        var targetFilterType = Scope.Filter.Ethernet400GbE4SMF;
                        
                        var baseFilterForVariable = filterCorrection.Tap50.ToArray();
                        
                        // This bandwidth goes into CalculateBaseTapVariable's baseBandwidth slot
                        // and the SFEC bandwidth into its bandwidth slot. Tap50 is therefore
                        // treated as having the Ethernet400GbE4SMF bandwidth and is moved to the
                        // SFEC cutoff.
                        var targetBandwidth = ScopeChannelData.GetFilterBandwidthReserved(targetFilterType, OEInputConnectorType.SMF);
                        
                        var baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.SFEC, OEInputConnectorType.SMF);
                        
                        // With SamplesPerUI 8 this is 425e9 Hz, and CalculateBaseTapVariable
                        // divides it back by SamplesPerUI, passing 53.125e9 as its last argument.
                        var sampleRate = 53.125e9 * Data.SamplesPerUI;
                        
                        baseFilter = CalculateBaseTapVariable(baseFilterForVariable, targetBandwidth, baseBandwidth, sampleRate);
                    }
                    break;
                // Same conversion as SFEC, except that the destination cutoff is the SFECPlus
                // bandwidth.
                case Filter.SFECPlus:
                    {
                        var targetFilterType = Scope.Filter.Ethernet400GbE4SMF;
                        
                        var baseFilterForVariable = filterCorrection.Tap50.ToArray();
                        
                        var targetBandwidth = ScopeChannelData.GetFilterBandwidthReserved(targetFilterType, OEInputConnectorType.SMF);
                        
                        var baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.SFECPlus, OEInputConnectorType.SMF);
                        
                        var sampleRate = 53.125e9 * Data.SamplesPerUI;
                        
                        baseFilter = CalculateBaseTapVariable(baseFilterForVariable, targetBandwidth, baseBandwidth, sampleRate);
                    }
                    break;

                // Tap75 is treated as matching the Ethernet400GbE4 bandwidth and is moved to the
                // Digital_37p30G bandwidth. Both lookups use the SMF connector type.
                case Filter.Digital_37p30G:
                    {
                        var targetFilterType = Scope.Filter.Ethernet400GbE4;
                        
                        var baseFilterForVariable = filterCorrection.Tap75.ToArray();
                        
                        var targetBandwidth = ScopeChannelData.GetFilterBandwidthReserved(targetFilterType, OEInputConnectorType.SMF);
                        
                        var baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.Digital_37p30G, OEInputConnectorType.SMF);
                       
                        var sampleRate = 53.125e9 * Data.SamplesPerUI;
                        
                        baseFilter = CalculateBaseTapVariable(baseFilterForVariable, targetBandwidth, baseBandwidth, sampleRate);
                    }
                    break;
                // Source and destination bandwidths both come from Ethernet400GbE4 with SMF, so
                // the conversion is requested with equal cutoffs.
                case Filter.Ethernet400GbE4:
                    {
                        var targetFilterType = Scope.Filter.Ethernet400GbE4;
                        
                        var baseFilterForVariable = filterCorrection.Tap75.ToArray();
                        
                        var targetBandwidth = ScopeChannelData.GetFilterBandwidthReserved(targetFilterType, OEInputConnectorType.SMF);
                        
                        var baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.Ethernet400GbE4, OEInputConnectorType.SMF);
                        
                        var sampleRate = 53.125e9 * Data.SamplesPerUI;
                        
                        baseFilter = CalculateBaseTapVariable(baseFilterForVariable, targetBandwidth, baseBandwidth, sampleRate);
                    }
                    break;
                // From here on, each filter maps one-to-one to a stored tap set without rescaling.
                // ToArray returns a new array, so callers can modify the result without touching
                // FilterCorrection.
                case Filter.Digital_39p84G:
                    baseFilter = filterCorrection.Tap75.ToArray();
                    break;
                case Filter.Digital_53p12G:
                    baseFilter = filterCorrection.Tap53p12GHz.ToArray();
                    break;
                case Filter.Digital_53p96G:
                    baseFilter = filterCorrection.Tap53p96GHz.ToArray();
                    break;
                case Filter.Digital_56p25G:
                    baseFilter = filterCorrection.Tap56p25GHz.ToArray();
                    break;
                case Filter.Digital_56p71G:
                    baseFilter = filterCorrection.Tap56p71GHz.ToArray();
                    break;
                case Filter.Digital_57p55G:
                    baseFilter = filterCorrection.Tap57p55GHz.ToArray();
                    break;
                case Filter.Electrical33GHzBessel:
                    baseFilter = filterCorrection.Tap33GHz.ToArray();
                    break;
                case Filter.Electrical40GHzBessel:
                    baseFilter = filterCorrection.Tap40GHz.ToArray();
                    break;
                case Filter.Electrical43GHzBessel:
                    baseFilter = filterCorrection.Tap43GHz.ToArray();
                    break;
                default:
                    baseFilter = filterCorrection.Tap50.ToArray();
                    break;
            }

            return baseFilter;
        }
        /// <summary>
        /// Builds taps from the channel's own Ethernet400GbE8 digital filter rather than from
        /// FilterCorrection. The SMF variant is chosen only when the channel measures 850nm on SMF
        /// and isSMF is true. The taps are moved from that filter's bandwidth to the SR4p2
        /// bandwidth. Both bandwidth lookups use the MMF connector type, even on the SMF path.
        /// </summary>
        private double[] GetBaseTap8p96GHz(Channel channel, bool isSMF)
        {
            Filter targetFilterType;
            // The non-short-circuit & evaluates IsMeasureWavelength850nmSMF even when isSMF is
            // false. The chosen filter is the same as with &&.
            if (Data.IsMeasureWavelength850nmSMF(channel) & isSMF)
                targetFilterType = Filter.Ethernet400GbE8SMF;
            else
                targetFilterType = Filter.Ethernet400GbE8MMF;

            var baseFilterForVariable = Data[channel].DigitalFilters[targetFilterType].Taps.Taps;
            
            var targetBandwidth = ScopeChannelData.GetFilterBandwidthReserved(targetFilterType, OEInputConnectorType.MMF);
            
            var baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.SR4p2, OEInputConnectorType.MMF);
            
            // 26.5625e9 is half the 53.125e9 used by the other helpers, so with SamplesPerUI 8 the
            // sample rate is 212.5e9 Hz.
            var sampleRate = 26.5625e9 * Data.SamplesPerUI;

            return CalculateBaseTapVariable(baseFilterForVariable, targetBandwidth, baseBandwidth, sampleRate);
        }

        /// <param name="bandwidth">[GHz]</param>
        private double[] GetBaseTapVariable(FilterCorrection filterCorrection, double bandwidth)
        {
            // Picks the reference taps, their bandwidth and the sample rate. On a 60GHz scope, a
            // bandwidth that Is112GBdDigitalFilterVariable accepts starts from Tap53p12GHz at
            // 106.25e9 times SamplesPerUI. Every other case starts from Tap50 at the
            // Ethernet400GbE4SMF bandwidth and 53.125e9 times SamplesPerUI.
            double[] baseFilter;
            double baseBandwidth; // [Hz]
            double sampleRate; // [Hz]

            #region 60GHzスコープの場合は、基準となるフィルタや帯域、サンプルレートを変える
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                if (ScopeChannelData.Is112GBdDigitalFilterVariable(bandwidth))
                {
                    baseFilter = filterCorrection.Tap53p12GHz.ToArray();
                    baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.Digital_53p12G, OEInputConnectorType.SMF);
                    sampleRate = 106.25e9 * Data.SamplesPerUI;
                }
                else
                {
                    baseFilter = filterCorrection.Tap50.ToArray();
                    baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.Ethernet400GbE4SMF, OEInputConnectorType.SMF);
                    sampleRate = 53.125e9 * Data.SamplesPerUI;
                }
            }
            else
            {
                baseFilter = filterCorrection.Tap50.ToArray();
                baseBandwidth = ScopeChannelData.GetFilterBandwidthReserved(Filter.Ethernet400GbE4SMF, OEInputConnectorType.SMF);
                sampleRate = 53.125e9 * Data.SamplesPerUI;
            }
            #endregion

            // The bandwidth argument arrives in GHz, so 30 becomes 30e9 Hz before it is used as
            // the destination cutoff.
            var taps = CalculateBaseTapVariable(baseFilter, baseBandwidth, bandwidth * 1e9, sampleRate);

            return taps;

        }

        /// <summary>
        /// Moves the base taps from baseBandwidth to bandwidth at sampleRate. The last argument,
        /// sampleRate divided by SamplesPerUI, recovers the rate the callers multiplied in, for
        /// example 425e9 / 8 = 53.125e9. The division uses the current SamplesPerUI, so it matches
        /// only when the caller computed sampleRate from the same value.
        /// </summary>
        private double[] CalculateBaseTapVariable(double[] baseFilterForVariable, double baseBandwidth, double bandwidth, double sampleRate)
        {
            var taps = ScopeMathFunction.ConvertBesselCutoff_withPhase(
                baseFilterForVariable,
                baseBandwidth,
                bandwidth,
                sampleRate,
                sampleRate / Data.SamplesPerUI);
            return taps;
        }

        #region all and any
        /// <summary>
        /// Evaluates func only for channel models whose channel exists in Data and returns true at
        /// the first match. With no existing channel it returns false.
        /// </summary>
        public bool Any(Func<ScopeChannelModel, bool> func)
        {
            foreach (ScopeChannelModel model in channelModel)
            {
                if (Data[model.Channel].Exist)
                {
                    if (func(model))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at existing channels and returns false at the first one that fails func. It
        /// returns true when every existing channel passes, and also when no channel exists.
        /// </summary>
        public bool All(Func<ScopeChannelModel, bool> func)
        {
            foreach (ScopeChannelModel model in channelModel)
            {
                if (Data[model.Channel].Exist)
                {
                    if (!func(model))
                        return false;
                }
            }
            return true;
        }
        #endregion all and any

        /// <summary>
        /// Compares the noise passed by the DSP filter with the noise passed by the analog base
        /// filter. Both bandwidths are looked up in Hz for the given fiber type and handed to the
        /// Bessel-gain comparison.
        /// </summary>
        public double CalculateDSPRelativeNoiseRatio(FilterParameter filterParameter, FilterCorrection filterCorrection,OEInputConnectorType fiber)
        {
            var analogBandwidth = MeasurementFunctions.GetBaseFilterBandwidth(filterParameter, fiber); // [Hz]
            var dspBandwidth = ScopeChannelData.GetFilterBandwidth(filterParameter, fiber); // [Hz]
            
            var ratio = CalculateDSPRelativeNoiseRatioDiff(filterParameter, analogBandwidth, dspBandwidth, filterCorrection);
            return ratio;
        }

        private double CalculateDSPRelativeNoiseRatioDiff(
            FilterParameter filterParameter,
            double analogBandwidth,
            double dspBandwidth,
            FilterCorrection filterCorrection)
        {
            // Builds a 256-bin frequency grid from the baud rate with 8 samples per UI. For
            // example, at 26.5625e9 baud the bin spacing is 26.5625e9 * 8 / 256 = 830.078125e6 Hz
            // and maxFrequency is 212.5e9 Hz.
            var length = 256; // fixed 256
            var baudRate = DigitalFilter.GetBaudRate(filterParameter);
            var intervalFrequency = CalculateIntervalFrequency(length, baudRate, 8);
            var maxFrequency = length * intervalFrequency;

            // 波形に適用されるアナログフィルタ帯域を導出（フィルタ導出に使用しているBaseフィルタ相当より大きい帯域は、波形は素通し）
            var analog = CalculateBesselFilterGain4Order(analogBandwidth, maxFrequency, intervalFrequency);
            
            // DSPフィルタを導出
            var dsp = CalculateBesselFilterGain4Order(dspBandwidth, maxFrequency, intervalFrequency);

            // Both gain curves share one grid, so the result is the ratio of their root-sum-square
            // gains. A DSP bandwidth narrower than the analog one gives a value below 1.
            var ratio = CalculateNoiseRatioGain(analog, dsp);
            return ratio;

        }
        /// <summary>
        /// Returns symbolRate * samplesPerUI / length. The local value is the time span of length
        /// samples at the sample interval, and its reciprocal is the bin spacing in Hz.
        /// </summary>
        private double CalculateIntervalFrequency(int length, double symbolRate, int samplesPerUI)
        {
            var maxFrequency = (length / symbolRate) / samplesPerUI;

            return 1 / maxFrequency;
        }

        /// <summary>
        /// Samples the magnitude of a normalized fourth-order Bessel low-pass, 105 / sqrt(w^8 +
        /// 10w^6 + 135w^4 + 1575w^2 + 11025), at points spaced intervalFrequency apart, with amount
        /// turning bin i into w. At i = 0 the gain is 105 / sqrt(11025) = 1, and it falls as i
        /// grows. A larger cutoffBandwidth shrinks amount, so the curve stays near 1 over more
        /// bins.
        /// </summary>
        private double[] CalculateBesselFilterGain4Order(double cutoffBandwidth,double maxBandwidth, double intervalFrequency)
        {
            var amount = (intervalFrequency * 2.113917675) / cutoffBandwidth;

            // Includes both ends of the range, so a maxBandwidth of 256 intervals gives 257
            // entries.
            var length = (int)(maxBandwidth / intervalFrequency) + 1;
            
            var besselFilter = new double[length];

            for (var i = 0; i < length; i++)
            {
                var coefficient = i * amount;
                besselFilter[i] = 105 / Math.Sqrt(1d * Math.Pow(coefficient, 8) + 10 * Math.Pow(coefficient, 6) + 135 * Math.Pow(coefficient, 4) + 1575 * Math.Pow(coefficient, 2) + 11025);
            }

            return besselFilter;
        }

        /// <summary>
        /// Returns sqrt(sum of Squared dspGain) / sqrt(sum of Squared analogGain). The two arrays
        /// must cover the same frequency grid for the ratio to compare like with like.
        /// </summary>
        private double CalculateNoiseRatioGain(double[] analogGain, double[] dspGain)
        { 
            var sumAnalog = analogGain.Squared().Sum();
            var sumDsp = dspGain.Squared().Sum();

            var ratio = Math.Sqrt(sumAnalog);

            return Math.Sqrt(sumDsp) / ratio;
        }

        #region pattern lock mode

        /// <summary>
        /// In simulator mode the type is read from the channel's Result, and Auto is replaced with
        /// Samples150k, so Auto is never returned there. On hardware the firmware's value is
        /// returned as is.
        /// </summary>
        public SamplingRateType GetSampingRateType(Channel channel = Channel.A)
        {
            SamplingRateType samplingRateType;
            if (Data.IsSimulater)
            {
                samplingRateType = Result[channel].SamplingRateType;
                if (samplingRateType == SamplingRateType.Auto)
                {
                    samplingRateType = SamplingRateType.Samples150k;
                }
            }
            else
            {
                samplingRateType = Data[channel].Firmware.SamplingRateType;
            }
            return samplingRateType;
        }
        #endregion

        #region Scope Information Bits
        /// <summary>
        /// ScopeInformationの情報をもとに、以下のビット情報を作る。（STM5/70Gのみ)
        /// Bit0：Electrical/Optical
        /// Bit1：SMF(1310nm)/MMF(850nm)
        /// ScopeInformation は ApplicationWaveForm で定義さえrているクラスのため、内部で使用するビット情報としてデータを作る。
        /// </summary>
        public void UpdateScopeInformationBits()
        {
            // Translates each channel's ScopeInfo into firmware bit flags. OpticalSMFMMF sets both
            // the SMF and MMF bits, while None and any unlisted value give no bits. The flags are
            // stored as a ushort.
            foreach (Channel channel in ChannelArray)
            {
                ScopeBoardInterface.ScopeInformationBits bit;
                switch (Data[channel].ScopeInfo)
                {
                    case AppMngWrapper.ScopeInfo.Electrical:
                        bit = ScopeBoardInterface.ScopeInformationBits.Electrical;
                        break;
                    case AppMngWrapper.ScopeInfo.OpticalSMFMMF:
                        bit = ScopeBoardInterface.ScopeInformationBits.OpticalSMF;
                        bit |= ScopeBoardInterface.ScopeInformationBits.OpticalMMF;
                        break;
                    case AppMngWrapper.ScopeInfo.OpticalSMF:
                        bit = ScopeBoardInterface.ScopeInformationBits.OpticalSMF;
                        break;
                    case AppMngWrapper.ScopeInfo.OpticalMMF:
                        bit = ScopeBoardInterface.ScopeInformationBits.OpticalMMF;
                        break;
                    case AppMngWrapper.ScopeInfo.None:
                    default:
                        bit = ScopeBoardInterface.ScopeInformationBits.None;
                        break;
                }
                Data.Firmware[channel].ScopeInformationBits = (ushort)bit;
            }
        }
        #endregion

        #region channel
        /// <summary>配信用のチャンネル情報を返す</summary>
        public Channels GetChannels(ChannelType type)
        {
            // ALL ORs together the flags of every existing channel, so with A and C existing the
            // result is A | C. ACTIVE converts the current active channel. The single-channel
            // cases ignore whether the channel exists, and unknown types give None.
            switch (type)
            {
                case ChannelType.ALL:
                    Channels channels = Channels.None;
                    foreach (Channel channel in ChannelArray)
                    {
                        if (Data[channel].Exist)
                        {
                            channels |= channel.ToChannels();
                        }
                    }
                    return channels;
                case ChannelType.ACTIVE:
                    return Active.Channel.ToChannels();
                case ChannelType.CHA:
                    return Channels.A;
                case ChannelType.CHB:
                    return Channels.B;
                case ChannelType.CHC:
                    return Channels.C;
                case ChannelType.CHD:
                    return Channels.D;
                default:
                    return Channels.None;
            }
        }

        /// <summary>有効である次のチャンネルを返す</summary>
        public Channels SearchNextChannels(Channels channels)
        {
            // Walks the fixed order None, A, B, C, D and returns the first channel after the given
            // one whose condition is enabled. Reaching D, or any value that is not a single listed
            // channel, ends at None, which ends the loop. From A, with B disabled and C enabled,
            // the result is C. From C, with D disabled, it is None.
            bool isNext = false;
            
            //有効であるチャンネルを抽出
            while (isNext == false)
            {
                switch (channels)
                {
                    case Channels.None:
                        channels = Channels.A;
                        isNext = this[Channel.A].IsChannelConditionEnabled;
                        break;
                    case Channels.A:
                        channels = Channels.B;
                        isNext = this[Channel.B].IsChannelConditionEnabled;
                        break;
                    case Channels.B:
                        channels = Channels.C;
                        isNext = this[Channel.C].IsChannelConditionEnabled;
                        break;
                    case Channels.C:
                        channels = Channels.D;
                        isNext = this[Channel.D].IsChannelConditionEnabled;
                        break;
                    case Channels.D:
                    default:
                        channels = Channels.None;
                        isNext = true;
                        break;
                }
            }
            return channels;
        }

        /// <summary>
        /// Cha終端部が外付けTeeの分を考慮した、修正したMath Scale
        /// </summary>
        public double ChannelMathScale
        {
            // The stored Data value includes channel A's pick-off tee gain, so the getter divides
            // it out and the setter multiplies it back in. With gain 2, setting 3 stores 6, and
            // reading gives 3 again.
            get
            {
                return Data.ChannelMathScale / Data[Channel.A].PickOffTeeGain;
            }
            set
            {
                Data.ChannelMathScale = value * Data[Channel.A].PickOffTeeGain;
                return;
            }
        }

        /// <summary>
        /// Cha終端部が外付けTeeの分を考慮した、修正したMath Offset
        /// </summary>
        public double ChannelMathOffset
        {
            // Applies the same gain correction as ChannelMathScale to the offset. With gain 2, a
            // stored offset of 0.4 reads as 0.2.
            get
            {
                return Data.ChannelMathOffset / Data[Channel.A].PickOffTeeGain;
            }
            set
            {
                Data.ChannelMathOffset = value * Data[Channel.A].PickOffTeeGain;
                return;
            }
        }

        /// <summary>
        /// Data.InnerActiveChannelの次の有効(Enabled=True)チャンネルを返します
        /// </summary>
        public Channel NextActiveChannel
        {
            // Steps forward from the inner active channel by enum value, wraps from D to A, and
            // stops at the first enabled channel. At most four steps are taken. If none of them
            // lands on an enabled channel, the fourth step returns to the start, so the current
            // channel comes back. Starting at B, with C disabled and D enabled, the result is D.
            get
            {
                Channel active = Data.InnerActiveChannel;
                Channel next = Data.InnerActiveChannel;
                for (int i = 0; i < 4; i++)
                {
                    if (active + 1 <= Channel.D)
                        next = active + 1;
                    else
                        next = Channel.A;

                    if (Data[next].Enabled)
                        break;

                    active = next;
                }

                return next;
            }
        }
        
        /// <summary>
        /// Checks run in this order. Running advanced jitter or a missing channel gives
        /// SettingConflict, and re-selecting the active channel gives NoChange. A disabled channel
        /// is enabled first, unless channel math is on. The switch and its follow-up updates run
        /// together under MeasurementLock.
        /// </summary>
        public ScopeError UpdateActiveChannel(Channel channel)
        {
            if (Data.AdvancedJitterRunning || !Data[channel].Exist) return ScopeError.SettingConflict;
            if (Data.InnerActiveChannel == channel) return ScopeError.NoChange;
            if (!Data[channel].Enabled)
            {
                // CHxを有効に
                if (Data.ChannelMathEnabled) return ScopeError.SettingConflict;
                Data[channel].Enabled = true;
            }
            /* アクティブチャンネルの切替えが終了するまで画面の更新を待つようにします。
             */
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                Data.InnerActiveChannel = channel;
                // In tile display, SelectedGraphKind is reset to 0 whenever the active channel
                // changes.
                if (Data.DisplayType == DisplayType.Tile) Data.SelectedGraphKind = 0;
                UpdateCurrentResultType(SearchResultType(SwitchResultType.Current));
                Result[Data.InnerHistogramChannel].HistogramResults.Clear();
                SetRedrawGNDBitmapRequest();
            });
            return ScopeError.None;
        }
        #endregion

        #region sampling mode & rate
        public ScopeError UpdateSamplingMode(SamplingMode mode)
        {
            // Captured before SamplingMode changes and passed on to UpdatePatternLockConditions,
            // so the sampling rate update learns whether fast coherent eye was active under the
            // previous mode.
            bool isFastCoherentEyeBefore = Data.IsFastCoherentEyeMode;
            // 同じKindなら変更なし(Eye同士、Pulse同士)
            //ただし、FastSamplingmode変更をする場合は変更あり
            if ((mode.IsEyeMode() && Data.SamplingMode.IsEyeMode() && (Data.FastSamplingMode == false)) ||
                (mode.IsPulseMode() && Data.SamplingMode.IsPulseMode() && (Data.FastSamplingMode == false)) ||
                (mode.IsCoherentEyeMode() && Data.SamplingMode.IsCoherentEyeMode() && (Data.FastSamplingMode == false))) return ScopeError.NoChange;
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                // The BitScale read before the mode change is written back after the dependent
                // conditions are refreshed, clamped to 100 for every mode except pulse. A value of
                // 250 becomes 100 in a non-pulse mode, while pulse keeps 250.
                ushort bitScale = Data.BitScale;

                // True only when moving between eye and pattern-lock modes, in either direction.
                // In that case InnerUpdateNumberOfSamples resets the sample count to 2048, unless
                // fast coherent eye forces 16384.
                bool isWavelengthChanged = (Data.SamplingMode.IsEyeMode() && mode.IsPatternLockMode()) || (Data.SamplingMode.IsPatternLockMode() && mode.IsEyeMode());
                Data.SamplingMode = mode;
                UpdatePatternLockConditions(isWavelengthChanged, isFastCoherentEyeBefore);
                UpdateMaskDisabledFromParameterCondition();
                // TestPattern is editable only when pattern lock is supported and the new mode is
                // a pattern-lock mode. SamplingRateType is editable only when fast sampling is
                // allowed.
                Data.GetParameter(ScopeParameterID.TestPattern).Enabled = (Data.IsSettingPatternLock() && mode.IsPatternLockMode());
                Data.GetParameter(ScopeParameterID.SamplingRateType).Enabled = (Data.IsSettingFastSampling());

                // Pulseはボーレートに縛りがないので
                if (!mode.IsPulseMode() && bitScale > 100)
                {
                    bitScale = 100;
                }
                Data.BitScale = bitScale;
                RoundDelay();

                // Eyeに切り替わったらChaとBのDelayを連動させる
                if (Data.ChannelMathEnabled && Data.SamplingMode.IsEyeMode())
                {
                    Data[Channel.B].Delay = Data[Channel.A].Delay;
                }
            });
            return ScopeError.None;
        }

        public void UpdateSamplingModeUICondition()
        {
            // 次にBitOffsetを調整するのは判定にかかってしまうので
            UpdateBitOffset(0);
            // SamplingModeは他のパラメータの有効性に影響するので、関連するパラメータを事前に更新する
            foreach (var channel in ChannelArray)
            {
                this[channel].UpdateAccumulationTypeCondition();
                this[channel].UpdateSamplingLimitTypeCondition();
                this[channel].UpdateAveragingEnabledCondition();
            }
        }

        /// <summary>
        /// Fast coherent eye always forces 16384 samples and disables the parameter. Otherwise the
        /// count is reset to 2048 only when patternLockModeChanged is true, and in every other case
        /// the current count is kept.
        /// </summary>
        private void InnerUpdateNumberOfSamples(bool patternLockModeChanged)
        {
            bool isFastCoherentEyeMode = Data.IsFastCoherentEyeMode;

            if (isFastCoherentEyeMode)
            {
                // Fast Coherent Eye の制限値
                Data.NumberOfSamples = 16384;
            }
            else if (patternLockModeChanged)
            {
                // Normalパターンロックモード時のサンプル数の初期値
                Data.NumberOfSamples = 2048;
            }

            Data.GetParameter(ScopeParameterID.NumberOfSamples).Enabled = (!isFastCoherentEyeMode);
        }

        /// <summary>
        /// Eye mode accepts 1350, 2048 and 4050. Other modes without pattern search accept 512,
        /// 1024 and 2048, or 4096, 8192 and 16384 above 2048. With pattern search on, non-eye
        /// values are not checked. Validation comes first, so an invalid value reports
        /// ArgumentOutOfRange even in fast coherent eye, where valid values get CanNotSet.
        /// </summary>
        public ScopeError UpdateNumberOfSamples(int numberOfSamples)
        {
            if (Data.SamplingMode.IsEyeMode())
            {
                switch (numberOfSamples)
                {
                    case 1350:
                    case 2048:
                    case 4050:
                        break;
                    default:
                        return ScopeError.ArgumentOutOfRange;
                }
            }
            else
            {
                if (!Data.PatternSearchEnable)
                {
                    if (numberOfSamples <= 2048)
                    {
                        switch (numberOfSamples)
                        {
                            case 512:
                            case 1024:
                            case 2048:
                                break;
                            default:
                                return ScopeError.ArgumentOutOfRange;
                        }
                    }
                    else
                    {
                        switch (numberOfSamples)
                        {
                            case 4096:
                            case 8192:
                            case 16384:
                                break;
                            default:
                                return ScopeError.ArgumentOutOfRange;
                        }
                    }
                }
            }

            if (Data.IsFastCoherentEyeMode)
            {
                return ScopeError.CanNotSet;
            }

            if (Data.NumberOfSamples == numberOfSamples)
            {
                return ScopeError.NoChange;
            }

            Data.NumberOfSamples = numberOfSamples;

            return ScopeError.None;
        }
        /// <summary>
        /// Validity comes from the SamplesPerUI parameter definition. A changed value also changes
        /// the sample rates the tap helpers compute, because they multiply by Data.SamplesPerUI.
        /// </summary>
        public ScopeError UpdateSamplesPerUI(int samplesPerUI)
        {
            if (!Data.GetParameter(ScopeParameterID.SamplesPerUI).IsValidValue(samplesPerUI))
            {
                return ScopeError.ArgumentOutOfRange;
            }

            if (Data.SamplesPerUI == samplesPerUI)
            {
                return ScopeError.NoChange;
            }

            Data.SamplesPerUI = samplesPerUI;

            return ScopeError.None;
        }
        #endregion sampling mode & rate

        #region pattern lock
        /// <summary>
        /// Runs the dependent updates in a fixed order: PatternLength first, then the sample count,
        /// then the filter, and last the sampling rate, which also receives the earlier fast
        /// coherent eye state.
        /// </summary>
        public void UpdatePatternLockConditions(bool patternLockModeChanged = false, bool isFastCoherentEyeBefore = false)
        {
            InnerUpdateTestPattern();
            InnerUpdateNumberOfSamples(patternLockModeChanged);
            InnerUpdateFilter();
            Data.SamplingRate.InnerUpdateSamplingRate(isFastCoherentEyeBefore);
        }
        /// <summary>
        /// Each listed pattern maps to a fixed length, for example 127 for PRBS7. For PRBS13,
        /// PRBS15 and SSPRQ, IsPatternLengthOdd picks 2^n - 1 or 2^n, such as 8191 or 8192 for
        /// PRBS13. Unlisted patterns keep the current PatternLength.
        /// </summary>
        private void InnerUpdateTestPattern()
        {
            switch (Data.TestPattern)
            {
                case TestPattern.PRBS7:
                    Data.PatternLength = 127;
                    break;
                case TestPattern.PRBS9:
                    Data.PatternLength = 511;
                    break;
                case TestPattern.PRBS11:
                    Data.PatternLength = 2047;
                    break;
                case TestPattern.PRBS13:
                    Data.PatternLength = Data.IsPatternLengthOdd ? 8191 : 8192;
                    break;
                case TestPattern.PRBS15:
                    Data.PatternLength = Data.IsPatternLengthOdd ? 32767 : 32768;
                    break;
                case TestPattern.SSPRQ:
                    Data.PatternLength = Data.IsPatternLengthOdd ? 65535 : 65536;
                    break;
            }
            ScopeParameter patternLength = Data.GetParameter(ScopeParameterID.PatternLength);
            // The length is then clamped to the parameter maximum. Eye mode always clamps.
            // Otherwise SSPRQ is exempt, and on a 60GHz scope PRBS15 is exempt as well, so those
            // two can stay above the maximum.
            if (Data.SamplingMode.IsEyeMode())
            {
                // Eye Modeの場合は最大値が異なる
                if (Data.PatternLength > patternLength.GetMax())
                    Data.PatternLength = patternLength.GetMax();
            }
            else
            {
                // 60GHzの場合は、SSPRQとPRBS15以外の場合は、最大値がMin。
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    if ((Data.TestPattern != TestPattern.SSPRQ && Data.TestPattern != TestPattern.PRBS15) && Data.PatternLength > patternLength.GetMax())
                        Data.PatternLength = patternLength.GetMax();
                }
                else
                {
                    if (Data.TestPattern != TestPattern.SSPRQ && Data.PatternLength > patternLength.GetMax())
                        Data.PatternLength = patternLength.GetMax();
                }
            }
            // In a pattern-lock mode, a fast pattern-lock pattern turns tracking off. The
            // PatternLength parameter is then editable only when tracking is off and that
            // combination is not active, so a fast pattern lock leaves it disabled.
            if (Data.SamplingMode.IsPatternLockMode() && Data.TestPattern.IsFastPatternLockMode())
            {
                Data.PatternLengthTrackingEnabled = false;
            }
            patternLength.Enabled = (!Data.PatternLengthTrackingEnabled && (!Data.SamplingMode.IsPatternLockMode() || !Data.TestPattern.IsFastPatternLockMode()));
        }
        /// <summary>
        /// A fast pattern-lock pattern is rejected with ArgumentOutOfRange when pattern lock cannot
        /// be set. Every other request needs a pattern-lock sampling mode, or it gets CanNotSet.
        /// Both checks come before the NoChange comparison.
        /// </summary>
        public ScopeError UpdateTestPattern(TestPattern value)
        {
            bool isFastCoherentEyeBefore = Data.IsFastCoherentEyeMode;

            if (!Data.IsSettingPatternLock() && value.IsFastPatternLockMode())
            {
                return ScopeError.ArgumentOutOfRange;
            }
            else
            {
                if (!Data.SamplingMode.IsPatternLockMode())
                {
                    return ScopeError.CanNotSet;
                }
            }

            if (Data.TestPattern == value)
            {
                return ScopeError.NoChange;
            }

            Data.TestPattern = value;
            // Recomputes pattern length, sample count, filter and sampling rate before the
            // per-channel conditions, the mask check and the SamplingRateType enable state are
            // refreshed.
            UpdatePatternLockConditions(false, isFastCoherentEyeBefore);

            foreach (Channel channel in ChannelArray)
            {
                this[channel].UpdateAccumulationTypeCondition();
                this[channel].UpdateSamplingLimitTypeCondition();
                this[channel].UpdateAveragingEnabledCondition();

            }
            UpdateMaskDisabledFromParameterCondition();
            Data.GetParameter(ScopeParameterID.SamplingRateType).Enabled = (Data.IsSettingFastSampling());

            return ScopeError.None;
        }

        /// <summary>
        /// Writes the value as given and always returns None. No range check or NoChange comparison
        /// is made here.
        /// </summary>
        public ScopeError UpdatePatternLength(int value)
        {
            Data.PatternLength = value;
            return ScopeError.None;
        }

        #endregion pattern lock


        /// <summary>
        /// MaskTestEnabled = True, IsMaskEnabledCondition = Falseの組み合わせを発見した場合、有効化している方をFalseにし、更新させる
        /// </summary>
        public ScopeError UpdateMaskDisabledFromParameterCondition()
        {
            // Any looks only at existing channels and runs outside the lock as a first test. When
            // it finds a mask test left on under a condition that no longer allows it, every
            // channel in ChannelArray is rechecked under MeasurementLock and switched off with
            // ConditionSkip. It returns None after that pass and NoChange otherwise.
            if (Any(m => Data[m.Channel].MaskTestEnabled && !m.IsMaskEnabledCondition))
            {
                lock (Data.MeasurementLock)
                {
                    foreach (Channel channel in ChannelArray)
                    {
                        if (Data[channel].MaskTestEnabled && !this[channel].IsMaskEnabledCondition)
                        {
                            this[channel].UpdateMaskEnabled(false, UpdateType.ConditionSkip);
                        }
                    }
                }
                return ScopeError.None;
            }

            return ScopeError.NoChange;
        }

        #region etc
        public ScopeError UpdateDisplayInformation(bool value)
        {
            // Blocked while pattern search is enabled, even when the request turns the display
            // off.
            if (Data.PatternSearchEnable)
            {
                return ScopeError.CanNotSet;
            }
            if (value == Data.DisplayInformation)
            {
                return ScopeError.NoChange;
            }

            Data.DisplayInformation = value;
            // GNDのビットマップ再描画要求
            SetRedrawGNDBitmapRequest();

            return ScopeError.None;
        }
        public ScopeError UpdateOverloadMeasurement(bool value)
        {
            if (value == Data.ValidOverloadWarning)
            {
                return ScopeError.NoChange;
            }
            // Only the write runs under MeasurementLock. The NoChange comparison above reads the
            // flag without the lock.
            lock (Data.MeasurementLock)
            {
                Data.ValidOverloadWarning = value;
            }
            return ScopeError.None;
        }
        public ScopeError UpdateQuestionableEyeMeasurement(bool value)
        {
            if (value == Data.ValidQuestionableEyeWarning)
            {
                return ScopeError.NoChange;
            }
            // Follows the same pattern as UpdateOverloadMeasurement: an unlocked comparison, then
            // a locked write.
            lock (Data.MeasurementLock)
            {
                Data.ValidQuestionableEyeWarning = value;
            }

            return ScopeError.None;
        }

        public ScopeError UpdateReferenceChannel(Channels channel)
        {
            // Every channel named in the flags must exist, or the result is CanNotSet. This check
            // comes before NoChange, so re-setting flags that include a missing channel still
            // fails.
            foreach (Channel chan in channel.ToChannelList())
            {
                if (!Data[chan].Exist)
                {
                    return ScopeError.CanNotSet;
                }
            }
            if (Data.ReferenceChannel == channel)
            {
                return ScopeError.NoChange;
            }
            Data.ReferenceChannel = channel;

            return ScopeError.None;
        }

        public ScopeError UpdateCaptureDataSamplesPerUI(int samplesPerUI)
        {
            // Only settable in the CoherentEye UI mode with a fast pattern-lock test pattern. The
            // value must then pass the CaptureDataSamplesPerUI parameter check.
            if (Data.SamplingModeUI != SamplingModeUI.CoherentEye || !Data.TestPattern.IsFastPatternLockMode())
            {
                return ScopeError.CanNotSet;
            }

            if (!Data.GetParameter(ScopeParameterID.CaptureDataSamplesPerUI).IsValidValue(samplesPerUI))
            {
                return ScopeError.ArgumentOutOfRange;
            }

            if (Data.CaptureDataSamplesPerUI == samplesPerUI)
            {
                return ScopeError.NoChange;
            }

            Data.CaptureDataSamplesPerUI = samplesPerUI;

            return ScopeError.None;
        }

        #endregion

        #region Measurement OnOff
        /// <summary>
        /// The write is wrapped in MeasurementLock. UpdateAllMeasurementOnOff calls this method and
        /// treats NoChange as success.
        /// </summary>
        public ScopeError UpdateAmplitudeTimeDisplayResult(bool enabled)
        {
            if (enabled == Data.AmplitudeTimeDisplayResult)
            {
                return ScopeError.NoChange;
            }
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                Data.AmplitudeTimeDisplayResult = enabled;
            });

            return ScopeError.None;
        }

        /// <summary>
        /// Checks run in this order: pattern search blocks any change, enabling needs the histogram
        /// channel's condition to be enabled, and then NoChange. Turning the histogram on refreshes
        /// the Y marker parameters and clears old histogram results inside the lock.
        /// </summary>
        public ScopeError UpdateHistogramDisplayResult(bool value)
        {
            if (Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (value && !this[Data.InnerHistogramChannel].IsChannelConditionEnabled)
            {
                return ScopeError.SettingConflict;
            }

            if (Data.HistogramDisplayResult == value)
            {
                return ScopeError.NoChange;
            }

            // 判定部から参照されている設定値のため、ロックをかける
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                Data.HistogramDisplayResult = value;
                if (Data.HistogramDisplayResult)
                {
                    UpdateHistogramYMarkerParameters();
                    Result[Data.InnerHistogramChannel].HistogramResults.Clear();
                }
            });

            return ScopeError.None;
        }
        /// <summary>
        /// Maps the requested type onto three switches: amplitude/time, mask test and histogram.
        /// Marker returns None without changing anything. An unlisted type leaves all three false,
        /// which turns every measurement off when at least one channel exists.
        /// </summary>
        public ScopeError UpdateAllMeasurementOnOff(MeasurementType value)
        {
            bool[] maskTestEnables;
            bool amplitudeEnable = false;
            bool maskTestEnable = false;
            bool isHistogramEnable = false;
            switch (value)
            {
                case MeasurementType.AmplitudeTime:
                    amplitudeEnable = true;
                    break;
                case MeasurementType.MaskTest:
                    maskTestEnable = true;
                    break;
                case MeasurementType.Histogram:
                    isHistogramEnable = true;
                    break;
                case MeasurementType.AmplitudeTimeMaskTest:
                    amplitudeEnable = true;
                    maskTestEnable = true;
                    break;
                case MeasurementType.AmplitudeTimeHistogram:
                    amplitudeEnable = true;
                    isHistogramEnable = true;
                    break;
                case MeasurementType.Marker:
                    return ScopeError.None;
                default:
                    break;
            }
            // Mask test or histogram cannot be turned on during pattern search, but turning them
            // off is still allowed.
            if ((maskTestEnable || isHistogramEnable) && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }

            // The array is indexed by the Channel enum value. Mask test is not applied to PAM4
            // channels, whose entries stay false, and setAny records whether any existing channel
            // could take the request. Asking for mask test when every existing channel is PAM4, or
            // when no channel exists, ends in SettingConflict before anything is written.
            maskTestEnables = new bool[ChannelArray.Length];
            bool setAny = false;
            foreach (Channel channel in ChannelArray)
            {
                if (Data[channel].Exist)
                {
                    if (!maskTestEnable || !Data[channel].SignalType.IsPAM4())
                    {
                        maskTestEnables[(int)channel] = maskTestEnable;
                        setAny = true;
                    }
                }
            }
            if (!setAny)
            {
                return ScopeError.SettingConflict;
            }

            // Amplitude/time is updated first through its own method, which takes the lock itself,
            // and NoChange counts as success. If this step fails, mask and histogram are left
            // untouched.
            ScopeError error = UpdateAmplitudeTimeDisplayResult(amplitudeEnable);
            if (error.IsFailure() && error != ScopeError.NoChange)
                return error;

            // 判定部から参照されている設定値のため、ロックをかける
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                // Every channel gets an entry, so channels that are missing or PAM4 have their
                // mask test turned off. The histogram flag is written directly, so the marker
                // refresh and result clearing in UpdateHistogramDisplayResult do not run here.
                foreach (Channel channel in ChannelArray)
                {
                    Data[channel].MaskTestEnabled = maskTestEnables[(int)channel];
                }
                if(Data.HistogramDisplayResult != isHistogramEnable)
                    Data.HistogramDisplayResult = isHistogramEnable;
            });


            return ScopeError.None;
        }

        #endregion Measurement OnOff

        #region marker
        /// <summary>
        /// Pattern search blocks only enabling. Disabling is always allowed.
        /// </summary>
        public ScopeError UpdateMarkerDisplayResult(bool enabled)
        {
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (enabled == Data.MarkerDisplayResult)
            {
                return ScopeError.NoChange;
            }
            Data.MarkerDisplayResult = enabled;

            return ScopeError.None;
        }
        /// <summary>
        /// Sets all four marker flags without a NoChange check. When enabling, the X markers are
        /// placed symmetrically around the centre of the bit window and the Y markers at a quarter
        /// and three quarters of the sampling data height.
        /// </summary>
        public ScopeError UpdateAllMarkerEnabled(bool enabled)
        {
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            Data.MarkerEnabledX1 = enabled;
            Data.MarkerEnabledX2 = enabled;
            Data.MarkerEnabledY1 = enabled;
            Data.MarkerEnabledY2 = enabled;

            if (enabled)
            {
                // With BitScale 2 and BitOffset 0, the centre is 1 and delta is 0.5, so X1 = 0.5
                // and X2 = 1.5.
                double center = (Data.BitScale / 2d) + Data.BitOffset;
                double delta = (Data.BitScale / 2d) * 0.5;
                Data.MarkerX1 = center - delta;
                Data.MarkerX2 = center + delta;
                Data.MarkerY1Pixel = Scope.SamplingDataSize.Height / 4;
                Data.MarkerY2Pixel = Scope.SamplingDataSize.Height * 3 / 4;
            }

            // A marker change can invalidate the selected twiddle popup. If its condition no
            // longer holds, the selection is cleared to None.
            if (!IsTwiddlePopupCondition(Data.TwiddlePopupSelect))
            {
                UpdateTwiddlePopupSelect(TwiddleParameters.None);
            }

            return ScopeError.None;
        }
        /// <summary>
        /// Works like UpdateAllMarkerEnabled for one marker. Pattern search blocks only enabling,
        /// and an unchanged flag reports NoChange. Positions are not touched, so a re-enabled
        /// marker keeps its last coordinates.
        /// </summary>
        public ScopeError UpdateMarkerEnabledX1(bool enabled)
        {
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (enabled == Data.MarkerEnabledX1)
            {
                return ScopeError.NoChange;
            }
            Data.MarkerEnabledX1 = enabled;

            if (!IsTwiddlePopupCondition(Data.TwiddlePopupSelect))
            {
                UpdateTwiddlePopupSelect(TwiddleParameters.None);
            }

            return ScopeError.None;
        }
        /// <summary>
        /// Same checks and popup handling as UpdateMarkerEnabledX1, applied to X2.
        /// </summary>
        public ScopeError UpdateMarkerEnabledX2(bool enabled)
        {
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (enabled == Data.MarkerEnabledX2)
            {
                return ScopeError.NoChange;
            }
            Data.MarkerEnabledX2 = enabled;

            if (!IsTwiddlePopupCondition(Data.TwiddlePopupSelect))
            {
                UpdateTwiddlePopupSelect(TwiddleParameters.None);
            }

            return ScopeError.None;
        }
        /// <summary>
        /// Same checks and popup handling as UpdateMarkerEnabledX1, applied to Y1.
        /// </summary>
        public ScopeError UpdateMarkerEnabledY1(bool enabled)
        {
            if (enabled && Data.PatternSearchEnable)
            {
                return ScopeError.SettingConflict;
            }
            if (enabled == Data.MarkerEnabledY1)
            {
                return ScopeError.NoChange;
            }
            Data.MarkerEnabledY1 = enabled;

            if (!IsTwiddlePopupCondition(Data.TwiddlePopupSelect))
            {
                UpdateTwiddlePopupSelect(TwiddleParameters.None);
            }

            return ScopeError.None;
        }
        #endregion  marker
    }
}
