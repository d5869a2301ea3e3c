/*
 * Builds and holds the default saved-settings tree for the scope application, filled from the
 * default values that a ScopeData reports for its parameters. ScopeSaveSetting groups five
 * sections (information, setup, measure, amplitude/OE, time), and each is a DataContract class
 * whose members are written in their Order sequence. The ScopeSaveSetting constructor first
 * creates every section with scope-wide values, then runs one per-channel routine for each entry
 * of Scope.ChannelArray. That routine writes into per-channel dictionaries that the section
 * constructors have already filled with one entry per channel. Keeping this order matters, because
 * the per-channel writes rely on those pre-created entries.
 */
using System;
using System.Runtime.Serialization;
using Scope = ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Root of the saved settings; marked both Serializable and DataContract with an empty
    /// namespace, so its XML elements carry no contract namespace.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    class ScopeSaveSetting
    {
        /// <summary>
        /// Each Order value fixes this member's position in the serialized output; changing or
        /// reusing an order number changes the element sequence that stored files must match.
        /// </summary>
        [DataMember(Order = 0)]
        public InformationSaveSetting Information { get; set; }
        [DataMember(Order = 1)]
        public SetupSaveSetting Setup { get; set; }
        [DataMember(Order = 2)]
        public MeasureSaveSetting Measure { get; set; }
        [DataMember(Order = 3)]
        public AmplitudeOESaveSetting AmplitudeOE { get; set; }
        [DataMember(Order = 4)]
        public TimeSaveSetting Time { get; set; }

        /// <summary>
        /// MemberwiseClone copies only the five section references, so the clone and the original
        /// share the same Information, Setup, Measure, AmplitudeOE and Time objects; editing a
        /// nested value through one is visible through the other.
        /// </summary>
        public ScopeSaveSetting Clone()
        {
            return (ScopeSaveSetting)this.MemberwiseClone();
        }

        /// <summary>
        /// Most values are read as data.GetParameter(id).GetDefaultValue(), or its Double or Long
        /// variant, and then cast to the matching enum or converted to bool; some come straight
        /// from ScopeData properties and others are fixed constants. The five sections are created
        /// first because the per-channel routine at the end indexes into their dictionaries, and
        /// those dictionaries exist only once the section objects have been constructed.
        /// </summary>
        public ScopeSaveSetting(ScopeData data)
        {
            //Informaiton Datta
            this.Information = new InformationSaveSetting
            {
                OptionSetting = 0,
                BERTChannelCount = AppMngWrapper.BertChannel.Bert2Channel,
                ActiveChannel = Scope.Channels.B,
                InnerActiveChannel = Scope.Channel.B,
                BitOffsetFractional = 0,
                BitOffsetWhole = 0,
                FunctionEnable = ScopeBoardInterface.FunctionBits.None,
                CurrentResultType = (Scope.MeasurementType)data.GetParameter(ScopeParameterID.CurrentResultType).GetDefaultValue(),
                LastResultType = Scope.MeasurementType.None,
                MaskIndex = 0,
                DataClockTrackingSource = Scope.TrackingSource.PPG1,
                MeasureAreaDisplayed = Convert.ToBoolean(data.GetParameter(ScopeParameterID.MeasureAreaDisplayed).GetDefaultValue()),
                MeasureAreaDisplayItemNumber = data.GetParameter(ScopeParameterID.MeasureAreaDisplayItemNumber).GetDefaultValue(),
                FastSamplingMode = true,
                DisplayNumberOfSamples = 8191,
                HistogramDisplayResult = Convert.ToBoolean(data.GetParameter(ScopeParameterID.HistogramDisplayResult).GetDefaultValue()),
                AmplitudeTimeResultColumn = (Scope.AmplitudeTimeResultColumn)data.GetParameter(ScopeParameterID.AmplitudeTimeResultColumn).GetDefaultValue(),
                PatternSearchEnable = Convert.ToBoolean(data.GetParameter(ScopeParameterID.PatternSearchEnable).GetDefaultValue()),
                EstimatedRJPJHistogram = Convert.ToBoolean(data.GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetDefaultValue()),
                AdvancedJitterDDJHistogramAllEdge = Convert.ToBoolean(data.GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetDefaultValue()),
                AdvancedJitterDDJHistogramRiseEdge = Convert.ToBoolean(data.GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetDefaultValue()),
                AdvancedJitterDDJHistogramFallEdge = Convert.ToBoolean(data.GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetDefaultValue()),
                ActiveGraph1 = 16,
                ActiveGraph2 = 17,
                ActiveGraph3 = 18,
                ActiveGraph4 = 19,
                SelectedGraphKind = 0,
                DisplayType = Scope.DisplayType.Overlap,
                AllSelect = true
            };

            //Setup
            this.Setup = new SetupSaveSetting
            {
                General = new SetupGeneralSaveSetting
                {
                    SamplingMode = (Scope.SamplingMode)data.GetParameter(ScopeParameterID.SamplingMode).GetDefaultValue(),
                    NumberOfSamples = data.GetParameter(ScopeParameterID.NumberOfSamples).GetDefaultValue(),
                    TestPattern = (Scope.TestPattern)data.GetParameter(ScopeParameterID.TestPattern).GetDefaultValue(),
                    SamplingRateType = (Scope.SamplingRateType)data.GetParameter(ScopeParameterID.SamplingRateType).GetDefaultValue(),
                    SamplesPerUI = data.GetParameter(ScopeParameterID.SamplesPerUI).GetDefaultValue()
                },
                Utilities = new SetupUtilitiesSaveSetting
                {
                    InverseBackgroundColor = Convert.ToBoolean(data.GetParameter(ScopeParameterID.WaveformColorInverted).GetDefaultValue()),
                    WaveformOnly = Convert.ToBoolean(data.GetParameter(ScopeParameterID.WaveformOnly).GetDefaultValue()),
                    WaveFormColor = (Scope.WaveformColorType)data.GetParameter(ScopeParameterID.WaveformColorType).GetDefaultValue(),
                    MaskColor = (Scope.MaskColorType)data.GetParameter(ScopeParameterID.MaskColorSelect).GetDefaultValue(),
                    PresetInformation = Convert.ToBoolean(data.GetParameter(ScopeParameterID.DisplayInformation).GetDefaultValue()),
                    ValidQuestionableEyeWarning = data.ValidQuestionableEyeWarning,
                    ValidOverloadWarning = data.ValidOverloadWarning,
                    RefTraceChannel = (Scope.Channels)data.GetParameter(ScopeParameterID.ReferenceChannel).GetDefaultValue()
                },
                Save = new SetupSaveTabSaveSetting
                {
                    CaptureDataSamplesPerUI = data.CaptureDataSamplesPerUI,
                }
            };

            //Measure
            this.Measure = new MeasureSaveSetting
            {
                //①PreSet
                AmplitudeTimeOnOff = Convert.ToBoolean(data.GetParameter(ScopeParameterID.AmplitudeTimeDisplayResult).GetDefaultValue()),
                MeasurementItems = new SaveMeasurementItemList
                {
                    Count = 0,
                },

                //②NRZ
                NRZ = new MeasureNRZSaveSetting
                {
                    RiseFallTime = (Scope.RiseFallTime)data.GetParameter(ScopeParameterID.RiseFallTime).GetDefaultValue(),
                    RiseFallTimeCorrection = Convert.ToBoolean(data.GetParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled).GetDefaultValue()),
                    RiseFallTimeCorrectionFactor = data.GetParameter(ScopeParameterID.RiseFallTimeCorrectionFactor).GetDefaultValueDouble(),
                    OffsetFromCrossing = data.GetParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing).GetDefaultValueDouble(),
                    Width = data.GetParameter(ScopeParameterID.EyeBoundaryWidth).GetDefaultValueDouble(),
                    NoiseMeasureArea = Scope.NoiseMeasureArea.ZeroOneLevel
                },
                //PAM4
                PAM4 = new MeasurePAM4SaveSetting
                {
                    SamplingTiming = (Scope.SampleTimingType)data.GetParameter(ScopeParameterID.PAM4SampleTiming).GetDefaultValue(),
                    EyeCenterType = (Scope.EyeCenterType)data.GetParameter(ScopeParameterID.EyeCenterType).GetDefaultValue(),
                    EyeOpeningDefinition = (Scope.EyeOpeningDefinitionType)data.GetParameter(ScopeParameterID.EyeOpeningDefinition).GetDefaultValue(),
                    TargetSER = (Scope.TargetSERType)data.GetParameter(ScopeParameterID.TargetSER).GetDefaultValue(),
                    TargetSERMantissa = data.GetParameter(ScopeParameterID.TargetSERMantissa).GetDefaultValueDouble(),
                    TargetSERExponent = data.GetParameter(ScopeParameterID.TargetSERExponent).GetDefaultValue(),
                    OptimizeThresholdEnabled = Convert.ToBoolean(data.GetParameter(ScopeParameterID.OptimizeThresholdEnable).GetDefaultValue()),
                    LinearityDefinition = (Scope.LinearityDefinitinoType)data.GetParameter(ScopeParameterID.LinearityDefinition).GetDefaultValue(),
                    PeakPowerDefinition = data.PeakPowerDefinition,
                    PeakPowerDefinitionMantissa = data.PeakPowerDefinitionMantissa,
                    PeakPowerDefinitionExponent = data.PeakPowerDefinitionExponent,
                    PeakPowerHitRatio = data.PeakPowerHitRatio,
                    OptimizeTDECQHistogramEnabled = Convert.ToBoolean(data.GetParameter(ScopeParameterID.OptimizeTDECQHistogram).GetDefaultValue()),
                    AdjustmentLimit = data.GetParameter(ScopeParameterID.AdjustmentLimit).GetDefaultValueDouble()
                },
                //③Jitter
                Jitter = new MeasureJitterSaveSetting
                {
                    Common = new MeasureCommonJitterSaveSetting
                    {
                        TJMeasurementBER = (Scope.TJMeasurementBERType)data.GetParameter(ScopeParameterID.TJMeasurementBER).GetDefaultValue(),
                        FixedRJ = Convert.ToBoolean(data.GetParameter(ScopeParameterID.FixedRJSelect).GetDefaultValue()),
                        RJValue = data.GetParameter(ScopeParameterID.FixedRJValue).GetDefaultValueDouble(),
                        CorrectionFactor = Convert.ToBoolean(data.GetParameter(ScopeParameterID.JitterCorrectionFactor).GetDefaultValue()),
                        RJScale = data.GetParameter(ScopeParameterID.RJScaleValue).GetDefaultValueDouble(),
                        RJRMS = data.GetParameter(ScopeParameterID.RJrmsValue).GetDefaultValueDouble(),
                        DefineThreshold = (Scope.CrossingType)data.GetParameter(ScopeParameterID.JitterCrossingType).GetDefaultValue(),
                    },
                    Advanced = new MeasureAdvancedJitterSaveSetting
                    {
                        PDJMeasurement = Convert.ToBoolean(data.GetParameter(ScopeParameterID.AdvancedPDJMeasurement).GetDefaultValue()),
                        Standard = (Scope.PDJStandardType)data.GetParameter(ScopeParameterID.AdvancedPDJStandard).GetDefaultValue(),
                        Filter = (Scope.PDJFilterType)data.GetParameter(ScopeParameterID.AdvancedPDJFilter).GetDefaultValue(),
                        MeasureEdgeType = (Scope.MeasureEdgeType)data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetDefaultValue()
                    }
                },
                //④MaskTest
                MaskTest = new MeasureMaskTestSaveSetting
                {
                    EyeMaskSelect = string.Empty,
                    MaskMarginType = Scope.MaskMarginTestType.OneShot,
                    MarginType = Scope.MarginType.HitCount,
                    HitCount = 1,
                    HitRatioMantissa = 5,
                    HitRatioExponent = -5,
                    AlignMethod = Scope.MaskAlignmentType.ZeroOneCrossing,
                    AlignmentMarker = false,
                    AlignmentMarkerX1Pixel = 0,
                    AlignmentMarkerXDeltaPixel = 0,
                    AlignmentMarkerY1Pixel = 0,
                    AlignmentMarkerYDeltaPixel = 0,
                    MaskAreaRestriction = false,
                    Angle = 0,
                    Width = 0.1
                },
                //⑥Histogram
                Histogram = new MeasureHistogramSaveSetting
                {
                    HistogramEnable = false,
                    Axis = Scope.HistogramAxis.Amplitude,
                    X1UI = data.GetParameter(ScopeParameterID.HistogramMarkerX1).GetDefaultValueDouble(),
                    X2UI = data.GetParameter(ScopeParameterID.HistogramMarkerX2).GetDefaultValueDouble(),
                    Y1 = data.GetParameter(ScopeParameterID.HistogramMarkerY1).GetDefaultValue(),
                    Y2 = data.GetParameter(ScopeParameterID.HistogramMarkerY2).GetDefaultValue()
                },
                //⑧Marker
                Marker = new MeasureMarkerSaveSetting
                {
                    X1Enable = false,
                    X2Enable = false,
                    Y1Enable = false,
                    Y2Enable = false,
                    X1 = 0,
                    X2 = 0,
                    Y1 = 0,
                    Y2 = Scope.SamplingDataSize.Height,
                },
                //⑪CTLE
                CTLE = new MeasureCTLESaveSetting()
                {
                    CTLEFileSelect = "",
                },
                //⑫DeEmbedding
                DeEmbedding = new MeasureDeEmbeddingSaveSetting()
                {
                    DeEmbeddingFileSelect = "",
                    DeEmbeddingFileSelect2 = "",
                    DeEmbeddingFileSelect3 = "",
                    DeEmbeddingMode = (Scope.DeEmbeddingMode)data.GetParameter(ScopeParameterID.DeEmbeddingMode).GetDefaultValue(),
                    DeEmbeddingMode2 = (Scope.DeEmbeddingMode)data.GetParameter(ScopeParameterID.DeEmbeddingMode2).GetDefaultValue(),
                    DeEmbeddingMode3 = (Scope.DeEmbeddingMode)data.GetParameter(ScopeParameterID.DeEmbeddingMode3).GetDefaultValue(),
                    PortNumbering = (DeEmbedding.PortNumbering)data.GetParameter(ScopeParameterID.PortNumbering).GetDefaultValue(),
                    PortNumbering2 = (DeEmbedding.PortNumbering)data.GetParameter(ScopeParameterID.PortNumbering2).GetDefaultValue(),
                    PortNumbering3 = (DeEmbedding.PortNumbering)data.GetParameter(ScopeParameterID.PortNumbering3).GetDefaultValue(),
                    FlipSParameter = Convert.ToBoolean(data.GetParameter(ScopeParameterID.FlipSParameter).GetDefaultValue()),
                    FlipSParameter2 = Convert.ToBoolean(data.GetParameter(ScopeParameterID.FlipSParameter2).GetDefaultValue()),
                    FlipSParameter3 = Convert.ToBoolean(data.GetParameter(ScopeParameterID.FlipSParameter3).GetDefaultValue())
                }
            };

            //AmplitudeOE
            this.AmplitudeOE = new AmplitudeOESaveSetting()
            {
                Amplitude = new AmplitudeSaveSetting()
                {
                    Tracking = false,
                    ChannelMathEnable = false,
                    DefineFunction = Scope.ChannelMathCalculationType.Ch2MinusCh1,
                    ChannelMathScale = 0.125,
                    ChannelMathOffset = 0.0
                },
                OE = new OESaveSetting()
            };

            //Time
            this.Time = new TimeSaveSetting()
            {
                Rate = new TimeRateSaveSetting()
                {
                    DataClockRateTracking = (Scope.DataClockRateTrackingMode)data.GetParameter(ScopeParameterID.DataClockRateTracking).GetDefaultValue(),
                    RecalculateOption = (Scope.RecalculateOption)data.GetParameter(ScopeParameterID.RecalculateOption).GetDefaultValue(),
                    ClockRate = data.ConvertFrequencyToClockRate,
                    DivideRatio = data.GetParameter(ScopeParameterID.DivideRatio).GetDefaultValue(),
                    SymbolRate = data.GetParameter(ScopeParameterID.DataRate).GetDefaultValueLong(),
                    DivideRatioDetect = (data.GetParameter(ScopeParameterID.DivideRatioAutoDetect).GetDefaultValue() == 1),
                    PrecisionTriggerEnable = false,
                    TrackingTarget = data.TrackingTargetCRU
                },
                ScaleOffset = new TimeScaleOffsetSaveSetting()
                {
                    TimeUnit = (Scope.TimeUnit)data.GetParameter(ScopeParameterID.TimeUnit).GetDefaultValue(),
                    BitOnScreen = 2,
                    PatternLengthTracking = false,
                    Master = Scope.TrackingSource.PPG1,
                    PatternLength = data.GetParameter(ScopeParameterID.PatternLength).GetDefaultValue()
                },
                CRU = new TimeCRUSaveSetting()
                {
                    OperationMode = (Scope.CRUMode)data.GetParameter(ScopeParameterID.CRUMode).GetDefaultValue(),
                    OperationRateStandard = (Scope.CRURate)data.GetParameter(ScopeParameterID.CRURateStandard).GetDefaultValue(),
                    OperationRate = data.GetParameter(ScopeParameterID.CRURate).GetDefaultValueLong(),
                    LockStatus = Scope.CRULockStatus.Invalid,
                    LoopBandWidth = (Scope.CRULoopBandwidth)data.GetParameter(ScopeParameterID.CRULoopBandwidth).GetDefaultValue(),
                    AutoRelock = (data.GetParameter(ScopeParameterID.CRUAutoRelock).GetDefaultValue() == 1)
                },
                ExternalCRU = new TimeExtarnalCRUSaveSetting()
                {
                    OperationMode = data.ExternalCRUMode,
                    OperationRateStandard = data.ExternalCRURateStandard,
                    OperationRate = data.ExternalCRURate,
                    LockStatus = Scope.ExternalCRULockStatus.Invalid,
                    LoopBandWidth = data.ExternalCRULoopBandwidth,
                    AutoRelock = data.ExternalCRUAutoRelock
                }
            };

            //각 Channel별로 설정
            this.Information.ScopeInfo[Scope.Channel.A] = AppMngWrapper.ScopeInfo.None;
            this.Information.ScopeInfo[Scope.Channel.B] = AppMngWrapper.ScopeInfo.Electrical;      //B채널 전기로 설정
            // Channels A, C and D get None, so B is the only channel marked with a scope type
            // here; every key already exists because InformationSaveSetting's constructor adds one
            // entry per channel.
            this.Information.ScopeInfo[Scope.Channel.C] = AppMngWrapper.ScopeInfo.None;
            this.Information.ScopeInfo[Scope.Channel.D] = AppMngWrapper.ScopeInfo.None;

            // The lambda captures both this and data and is run once per channel by the loop at
            // the end; every write inside it goes to the entry for that single channel.
            Action<Scope.Channel> action = (channel) =>
            {
                //Informaiton Datta
                this.Information.PicOffTeeGain[channel] = 0.0;
                // Enabled is taken from the live channel data, not from the ScopeInfo values
                // written just above. Any nonzero underlying ScopeInfo value marks the channel as
                // enabled, and zero leaves it disabled.
                this.Information.Enabled[channel] = ((uint)data[channel].ScopeInfo != 0);
                // Unlike the scope-wide EstimatedRJPJHistogram, which reads this parameter ID from
                // data, this per-channel flag reads the same ID from each channel's own
                // parameters.
                this.Information.EstimatedRJDJHistogram[channel] = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetDefaultValue());

                // Overwrites the NRZ placeholder that SetupGeneralSaveSetting's constructor put in
                // for every channel.
                this.Setup.General.SignalType[channel] = (Scope.SignalType)data[channel].GetParameter(ScopeParameterID.SignalType).GetDefaultValue();


                //Setup
                this.Setup.General.AccumulationStting[channel].AccumulationType = (Scope.AccumulationType)data[channel].GetParameter(ScopeParameterID.AccumulationType).GetDefaultValue();
                // AccumulationStting[channel] is the SetupAccumulationSaveSetting object created
                // in SetupGeneralSaveSetting's constructor, so these lines change that existing
                // object in place.
                this.Setup.General.AccumulationStting[channel].LimitType = (Scope.SamplingLimitType)data[channel].GetParameter(ScopeParameterID.SamplingLimitType).GetDefaultValue();
                this.Setup.General.AccumulationStting[channel].Time = data[channel].GetParameter(ScopeParameterID.SamplingLimitTime).GetDefaultValueDouble();
                // The default is scaled by one million as a long. For example, a default of 2 is
                // stored as 2 × 1,000,000 = 2,000,000 samples.
                this.Setup.General.AccumulationStting[channel].Samples = data[channel].GetParameter(ScopeParameterID.SamplingLimitSample).GetDefaultValue() * (long)1e6;
                this.Setup.General.AccumulationStting[channel].Waveforms = data[channel].GetParameter(ScopeParameterID.SamplingLimitWaveform).GetDefaultValue();
                // Averaging is fixed at 10 instead of coming from a parameter, while
                // AveragingEnabled on the following line comes from the channel data.
                this.Setup.General.AccumulationStting[channel].Averaging = 10;
                this.Setup.General.AccumulationStting[channel].Pattern = data[channel].GetParameter(ScopeParameterID.SamplingLimitPattern).GetDefaultValue();
                this.Setup.General.AccumulationStting[channel].AveragingEnabled = data[channel].AveragingEnabled;
                                                                                               
                // Stores only the color IDs, one for each reference equalizer state (Off and On),
                // taken from the channel's BERTWaveColors.
                this.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.Off] = data[channel].BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID;
                this.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.On] = data[channel].BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID;
                this.Setup.Utilities.Label[channel].Label = "";         //Label 지움
                // The label position still comes from the UserLabelRectX and UserLabelRectY
                // defaults even though the label text is empty.
                this.Setup.Utilities.Label[channel].X = data[channel].GetParameter(ScopeParameterID.UserLabelRectX).GetDefaultValue();
                this.Setup.Utilities.Label[channel].Y = data[channel].GetParameter(ScopeParameterID.UserLabelRectY).GetDefaultValue();


                //Measure
                this.Measure.PAM4.ChannelNoiseCoefficient[channel] = data[channel].GetParameter(ScopeParameterID.NoiseCoefficient).GetDefaultValueDouble();
                // The coefficient value and its mode are stored per channel, both from the
                // channel's own parameter defaults.
                this.Measure.PAM4.ChannelNoiseCoefficientMode[channel] = (Scope.NoiseCoefficientMode)data[channel].GetParameter(ScopeParameterID.NoiseCoefficientMode).GetDefaultValue();
                this.Measure.PAM4.TDECQ[channel].ReferenceEqualizer = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.ReferenceEqualizer).GetDefaultValue());
                this.Measure.PAM4.TDECQ[channel].DisplayEqualizedWaveform = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.DisplayEqualizedWaveform).GetDefaultValue());
                // TapCalculateSetting, NumberOfPrecursors and EqualizerType are copied from
                // channel properties, while tap count and filter values come from parameter
                // defaults.
                this.Measure.PAM4.TDECQ[channel].TapCalculateSetting = data[channel].TapCalculateSetting;
                this.Measure.PAM4.TDECQ[channel].NumberOfPrecursors = data[channel].NumberOfPrecursors;
                this.Measure.PAM4.TDECQ[channel].TapCount = data[channel].GetParameter(ScopeParameterID.EqualizerTapCount).GetDefaultValue();
                this.Measure.PAM4.TDECQ[channel].EqualizerType = data[channel].EqualizerType;
                this.Measure.PAM4.TDECQ[channel].FiberEmulationFilterEnable = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.FiberEmulationFilterEnable).GetDefaultValue());
                this.Measure.PAM4.TDECQ[channel].FiberEmulationFilterRate = data[channel].GetParameter(ScopeParameterID.FiberEmulationFilterRate).GetDefaultValueDouble();

                // Enum.GetValues returns the TapIndex values sorted by their underlying numbers,
                // so Taps receives one default per tap in that order; the list position of each
                // value therefore matches the enum order.
                foreach (Scope.TapIndex tapIndex in Enum.GetValues(typeof(Scope.TapIndex)))
                {
                    // EqualizerTap.ToParameterID turns a tap index into the parameter ID whose
                    // double default becomes the tap value; Add appends to the Taps list and does
                    // not replace existing entries.
                    this.Measure.PAM4.TDECQ[channel].Taps.Add(data[channel].GetParameter(data[channel].EqualizerTap.ToParameterID(tapIndex)).GetDefaultValueDouble());
                }

                // Both linearity values are copied from the channel's UNUSE_-prefixed properties
                // rather than from parameter defaults.
                this.Measure.PAM4.Linearity[channel].LinearityCorrectionEnabled = data[channel].UNUSE_LinearityOffsetCorrectionEnabled;
                this.Measure.PAM4.Linearity[channel].LinearityCorrection = data[channel].UNUSE_LinearityOffsetCorrection;

                // DJScale and ManualCrossing are the per-channel parts of the jitter settings; the
                // rest of Jitter.Common was set once for the whole scope above.
                this.Measure.Jitter.Common.DJScale[channel] = data[channel].GetParameter(ScopeParameterID.DJScaleValue).GetDefaultValueDouble();
                this.Measure.Jitter.Common.ManualCrossing[channel] = data[channel].GetParameter(ScopeParameterID.JitterManualCrossing).GetDefaultValue();
                // Every channel starts with mask test off and a zero margin, matching the fixed
                // OneShot and HitCount defaults in MaskTest.
                this.Measure.MaskTest.MaskTestEnabled[channel] = false;
                this.Measure.MaskTest.MaskMargin[channel] = 0.0;
                // CTLE and de-embedding enable flags are per channel, while their file and mode
                // selections above are shared by the whole scope.
                this.Measure.CTLE.CTLEEnabled[channel] = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.CTLEEnabled).GetDefaultValue());
                this.Measure.DeEmbedding.DeEmbeddingEnabled[channel] = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.DeEmbeddingEnabled).GetDefaultValue());

                //AmplitudeOE
                this.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Scale = ScopeCalculator.ConvertFromUIScale(data[channel].RemoveGain(100.0)); // 0.1V
                // The scale comes from the 100.0 input passed through the channel's RemoveGain and
                // then ScopeCalculator.ConvertFromUIScale, so it depends on that channel's gain;
                // offset and attenuation start at zero.
                this.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Offset = 0;
                this.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Attenuation = 0.0;
                // The wavelength default selects the input connector value stored for this
                // channel.
                this.AmplitudeOE.OE.OESetting[channel].InputConnector = (Scope.Wavelength)data[channel].GetParameter(ScopeParameterID.Wavelength).GetDefaultValue();
                // The single ConversionGain and Responsivity fields take the 850nm values, and the
                // loop below then stores a value for every wavelength in Scope.WavelengthArray.
                this.AmplitudeOE.OE.OESetting[channel].ConversionGain = data[channel].ConversionGain850nm;
                this.AmplitudeOE.OE.OESetting[channel].Responsivity = data[channel].Responsivity850nm;                        
                foreach (Scope.Wavelength wavelength in Scope.WavelengthArray)
                {
                    // SetConversionGain and SetResponsivity store the channel's value under each
                    // wavelength key, so the per-wavelength tables cover every entry of
                    // WavelengthArray.
                    this.AmplitudeOE.OE.OESetting[channel].SetConversionGain(wavelength, data[channel].GetConversionGain(wavelength));
                    this.AmplitudeOE.OE.OESetting[channel].SetResponsivity(wavelength, data[channel].GetResponsivity(wavelength));
                }
                // Input power, filter, bandwidth and extinction-ratio correction are all
                // per-channel parameter defaults.
                this.AmplitudeOE.OE.OESetting[channel].InputPower = data[channel].GetParameter(ScopeParameterID.InputPower).GetDefaultValueDouble();
                this.AmplitudeOE.OE.OESetting[channel].FilterSelection = (Scope.Filter)data[channel].GetParameter(ScopeParameterID.FilterSelection).GetDefaultValue();
                this.AmplitudeOE.OE.OESetting[channel].Bandwidth = data[channel].GetParameter(ScopeParameterID.Bandwidth).GetDefaultValueDouble();
                this.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorrectionEnable = Convert.ToBoolean(data[channel].GetParameter(ScopeParameterID.ExtinctionRatioCorrectionEnabled).GetDefaultValue());
                this.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorretionFactor = data[channel].GetParameter(ScopeParameterID.ExtinctionRatioCorrection).GetDefaultValueDouble();

                //Time
                this.Time.ScaleOffset.Delay[channel] = 0;
            };

            // Applies the per-channel routine to every channel in ChannelArray, the same array the
            // section constructors use to create their dictionary entries.
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                action(channel);
            }
	
        }

    }

    /// <summary>
    /// Scope-wide status and display values, plus four per-channel dictionaries that the
    /// constructor pre-fills for every channel.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    class InformationSaveSetting
    {
        [DataMember(Order = 0)]
        public long OptionSetting { get; set; }
        /// <summary>
        /// ScopeInfo, PicOffTeeGain, Enabled and EstimatedRJDJHistogram are public fields rather
        /// than properties; DataMember still serializes them.
        /// </summary>
        [DataMember(Order = 1)]
        public SerializeDictionary<Scope.Channel, AppMngWrapper.ScopeInfo> ScopeInfo;               //Scope정보 저장. 
        [DataMember(Order = 2)]
        public SerializeDictionary<Scope.Channel, double> PicOffTeeGain;
        [DataMember(Order = 3)]
        public AppMngWrapper.BertChannel BERTChannelCount { get; set; }
        [DataMember(Order = 4)]
        public Scope.Channels ActiveChannel { get; set; }                  // 글로벌변수로 설정했음.
        [DataMember(Order = 5)]
        public Scope.Channel InnerActiveChannel { get; set; }       // 일부 MainWindow에서만 사용하는 글로벌변수로 설정했음.
        [DataMember(Order = 6)]
        public byte BitOffsetFractional { get; set; }               //글로벌설정개념.
        [DataMember(Order = 7)]
        public uint BitOffsetWhole { get; set; }                    //글로벌설정개념.
        [DataMember(Order = 8)]
        public ScopeBoardInterface.FunctionBits FunctionEnable { get; set; }  // 글로벌설정개념.
        [DataMember(Order = 9)]
        public Scope.MeasurementType CurrentResultType { get; set; }
        /// <summary>
        /// LastResultType starts as MeasurementType.None in ScopeSaveSetting's constructor, while
        /// CurrentResultType takes its parameter default.
        /// </summary>
        [DataMember(Order = 10)]
        public Scope.MeasurementType LastResultType { get; set; }
        [DataMember(Order = 11)]
        public int MaskIndex { get; set; }
        [DataMember(Order = 12)]
        public SerializeDictionary<Scope.Channel, bool> Enabled;
        [DataMember(Order = 13)]
        public Scope.TrackingSource DataClockTrackingSource { get; set; }   //Tracking 모드 설정
        [DataMember(Order = 14)]
        public bool MeasureAreaDisplayed { get; set; }
        [DataMember(Order = 15)]
        public int MeasureAreaDisplayItemNumber { get; set; }
        [DataMember(Order = 16)]
        public bool FastSamplingMode { get; set; }
        /// <summary>
        /// ScopeSaveSetting's constructor sets this to 8191, independent of the NumberOfSamples
        /// default in SetupGeneralSaveSetting.
        /// </summary>
        [DataMember(Order = 17)]
        public int DisplayNumberOfSamples { get; set; }
        [DataMember(Order = 18)]
        public bool HistogramDisplayResult { get; set; }
        [DataMember(Order = 19)]
        public Scope.AmplitudeTimeResultColumn AmplitudeTimeResultColumn { get; set; }
        [DataMember(Order = 20)]
        public bool PatternSearchEnable { get; set; }
        [DataMember(Order = 21)]
        public bool EstimatedRJPJHistogram { get; set; }
        [DataMember(Order = 22)]
        public SerializeDictionary<Scope.Channel, bool> EstimatedRJDJHistogram;
        [DataMember(Order = 23)]
        public bool AdvancedJitterDDJHistogramAllEdge { get; set; }
        [DataMember(Order = 24)]
        public bool AdvancedJitterDDJHistogramRiseEdge { get; set; }
        [DataMember(Order = 25)]
        public bool AdvancedJitterDDJHistogramFallEdge { get; set; }
        /// <summary>
        /// ScopeSaveSetting's constructor fills the four graph slots with 16, 17, 18 and 19.
        /// </summary>
        [DataMember(Order = 26)]
        public int ActiveGraph1 { get; set; }
        [DataMember(Order = 27)]
        public int ActiveGraph2 { get; set; }
        [DataMember(Order = 28)]
        public int ActiveGraph3 { get; set; }
        [DataMember(Order = 29)]
        public int ActiveGraph4 { get; set; }
        [DataMember(Order = 30)]
        public int SelectedGraphKind { get; set; }
        /// <summary>
        /// ScopeSaveSetting's constructor does not assign this property, so it keeps the bool
        /// default of false.
        /// </summary>
        [DataMember(Order = 31)]
        public bool DataClockTrackingEnabled { get; set; }
        [DataMember(Order = 32)]
        public Scope.DisplayType DisplayType { get; set; }
        [DataMember(Order = 33)]
        public bool AllSelect { get; set; }

        /// <summary>
        /// Creates all four per-channel dictionaries and adds one key per channel in ChannelArray
        /// with None, 0.0 or false. Later code assigns by key, and these entries are what it writes
        /// to. DataContractSerializer does not run this constructor when it reads, so after
        /// loading, the dictionaries hold whatever the stored data contains.
        /// </summary>
        public InformationSaveSetting()
        {
            this.ScopeInfo = new SerializeDictionary<Scope.Channel, AppMngWrapper.ScopeInfo>();
            this.PicOffTeeGain = new SerializeDictionary<Scope.Channel, double>();
            this.Enabled = new SerializeDictionary<Scope.Channel, bool>();
            this.EstimatedRJDJHistogram = new SerializeDictionary<Scope.Channel, bool>();

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this.ScopeInfo.Add(channel, AppMngWrapper.ScopeInfo.None);
                this.PicOffTeeGain.Add(channel, 0.0);
                this.Enabled.Add(channel, false);
                this.EstimatedRJDJHistogram.Add(channel, false);
            }
        }
    }

    /// <summary>
    /// Has no constructor, so General, Utilities and Save stay null until they are assigned;
    /// ScopeSaveSetting's constructor assigns all three.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    class SetupSaveSetting
    {
        [DataMember(Order = 0)]
        public SetupGeneralSaveSetting General { get; set; }
        [DataMember(Order = 1)]
        public SetupUtilitiesSaveSetting Utilities { get; set; }
        [DataMember(Order = 2)]
        public SetupSaveTabSaveSetting Save { get; set; }
    }

    /// <summary>
    /// Holds scope-wide sampling choices along with per-channel signal type and accumulation
    /// settings.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    class SetupGeneralSaveSetting
    {
        /// <summary>
        /// SignalType is a public field, while AccumulationStting below is a property; both are
        /// serialized as data members.
        /// </summary>
        [DataMember(Order = 0)]
        public SerializeDictionary<Scope.Channel, Scope.SignalType> SignalType;
        [DataMember(Order = 1)]
        public Scope.SamplingMode SamplingMode { get; set; }
        [DataMember(Order = 2)]
        public int NumberOfSamples { get; set; }
        [DataMember(Order = 3)]
        public Scope.TestPattern TestPattern { get; set; }
        /// <summary>
        /// Each value is a separate SetupAccumulationSaveSetting object for its channel, so callers
        /// change it through the indexer instead of replacing it.
        /// </summary>
        [DataMember(Order = 4)]
        public SerializeDictionary<Scope.Channel, SetupAccumulationSaveSetting> AccumulationStting { get; set; }
        [DataMember(Order = 5)]
        public Scope.SamplingRateType SamplingRateType { get; set; }
        [DataMember(Order = 6)]
        public int SamplesPerUI { get; set; }

        /// <summary>
        /// Gives every channel in ChannelArray an NRZ signal type and its own new
        /// SetupAccumulationSaveSetting. ScopeSaveSetting's per-channel routine needs those
        /// accumulation objects to exist before it sets their fields.
        /// </summary>
        public SetupGeneralSaveSetting()
        {
            this.SignalType= new SerializeDictionary<Scope.Channel, Scope.SignalType>();
            this.AccumulationStting = new SerializeDictionary<Scope.Channel, SetupAccumulationSaveSetting>();

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this.SignalType.Add(channel, Scope.SignalType.NRZ);
                this.AccumulationStting.Add(channel, new SetupAccumulationSaveSetting());
            }
        }
    }

}
