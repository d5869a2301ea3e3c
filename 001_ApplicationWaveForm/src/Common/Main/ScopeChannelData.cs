/*
 * Holds one scope channel's settings. Most values live in the shared ScopeParameterTable under
 * channel-specific IDs reached through GetParameter, and the wavelength, filter, scale, offset,
 * responsivity and attenuation setters also write to Firmware[Channel]. Setters that change
 * filtering call Event_UpdateDigitalFilter, which marks the two cached scope-noise values stale so
 * that GetScopeNoiseWithFilters recomputes them. Static helpers sort filters into 26, 53 and 112
 * GBaud digital families, pick the analog filter running beneath a digital one, and give
 * bandwidths in Hz. Firmware, UpdateScopeInfoDelegate and GetSampingRateTypeFunc must be assigned
 * before the members that call them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using ApplicationWaveForm.Shared;

namespace ApplicationWaveForm
{
    /// <summary>
    /// One instance exists per Scope.Channel. It owns its filter objects, color list, lock objects
    /// and noise cache, but reaches shared state through ParameterTable and Firmware, so two
    /// instances with the same Channel would read and write the same parameters and firmware entry.
    /// </summary>
    class ScopeChannelData
    {
        /// <summary>
        /// Initialize sets this back to false. Nothing in this class sets it to true or reads it,
        /// so its meaning comes entirely from the code that uses it.
        /// </summary>
        public bool JitterGraphUpdateRequest;

        /// <summary>
        /// Created once in the constructor with a back-reference to this instance, and handed out
        /// unchanged by the EqualizerTap property.
        /// </summary>
        private EqualizerTapIndexAccessor _EqualizerTapIndexAccessor;

        #region Constructor
        /// <summary>
        /// Only allocates containers and fixed objects. The parameter values themselves are left to
        /// Initialize, which needs Firmware and ScopeInfo to be assigned first.
        /// </summary>
        public ScopeChannelData(ScopeParameterTable table, Scope.Channel channel)
        {
            ParameterTable = table;
            Channel = channel;
            BERTWaveColors = new ChannelColorList();

            MeasurementRequestWaitLock = new object();
            AutoScaleTaskUpdateParameterLock = new object();
            TDECQTapTaskUpdateParameterLock = new object();

            // Zero attenuation and unit gain make the electrical paths of ExternalAttenuation,
            // RemoveGain and AddGain pass values through unchanged until other code sets a real
            // pick-off tee.
            PickOffTeeAttenuation = 0;
            PickOffTeeGain = 1.0;  // gain of the pick-off tee at 0 dB attenuation (RemoveGain/AddGain divide by it)

            DigitalFilters = new DigitalFilters();
            DigitalLowFilters = new Dictionary<Scope.Filter, IFilterTaps>();
            FilterCorrectionTable = new FilterCorrectionTable();

            SamplingExecutedTimeoutMode = false;

            // The accessor reads EqualizerTapCount and the tap parameters through this instance,
            // so it must be built after ParameterTable and Channel are set above.
            _EqualizerTapIndexAccessor = new EqualizerTapIndexAccessor(this);

            FiberEmulationFilter = new BesselFilter();

            // 設計誌化専用
            ReuseSamplinDataQueueMaxCount_Next = ApplicationWaveForm.Shared.SharedData.Debug.ReuseSamplinDataQueueMaxCount_Default;

            // Field initializers run before the constructor body, so m_updateFlag already exists
            // here. Both slots start marked stale, which makes the first GetScopeNoiseWithFilters
            // call compute a value instead of returning the zero cache.
            Event_UpdateDigitalFilter();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Combined with ParameterTable in GetParameter to turn a generic ScopeParameterID into
        /// this channel's own entry.
        /// </summary>
        public Scope.Channel Channel
        {
            get;
            private set;
        }

        public ScopeParameterTable ParameterTable
        {
            get;
            private set;
        }

        // 設計誌化専用
        public Action<Scope.Channel, AppMngWrapper.ScopeInfo> UpdateScopeInfoDelegate { get; set; }

        /// <summary>
        /// Backing field for ScopeInfo. Writing the field directly would skip the delegate call
        /// made by the property setter.
        /// </summary>
        private AppMngWrapper.ScopeInfo scopeInfo;
        // FW化対応で使われている
        public AppMngWrapper.ScopeInfo ScopeInfo 
        {
            get
            {
                return this.scopeInfo;
            }
            // The setter invokes UpdateScopeInfoDelegate with no null check, so the delegate must
            // be assigned before ScopeInfo is first set. Otherwise the field is updated and the
            // call then throws.
            set
            {
                this.scopeInfo = value;
                this.UpdateScopeInfoDelegate(this.Channel, this.scopeInfo);  // 設計誌化対応
            }
        }
        public ScopeBoardInterface Firmware
        {
            get;
            set;
        }

        public ChannelColorList BERTWaveColors
        {
            get;
            private set;
        }

        public ScopePortInterface PortInterface
        {
            get;
            set;
        }

        /// <summary>
        /// True for the three optical ScopeInfo values. This choice switches RemoveGain, AddGain,
        /// ExternalAttenuation, ExternalAttenuationGain, YTop, YRange and Fiber between their
        /// optical and electrical formulas.
        /// </summary>
        public bool IsOptical
        {
            get
            {
                return new AppMngWrapper.ScopeInfo[]{
                    AppMngWrapper.ScopeInfo.OpticalSMFMMF,
                    AppMngWrapper.ScopeInfo.OpticalSMF,
                    AppMngWrapper.ScopeInfo.OpticalMMF
                }.Contains(ScopeInfo);
            }
        }

        /// <summary>
        /// Electrical and optical are exclusive. ScopeInfo.None, and any value outside these four,
        /// makes both IsOptical and IsElectrical false.
        /// </summary>
        public bool IsElectrical
        {
            get
            {
                return ScopeInfo == AppMngWrapper.ScopeInfo.Electrical;
            }
        }

        /// <summary>
        /// False only when ScopeInfo is None. Initialize uses the same test to set Enabled and
        /// BeforeChannelMathMode.
        /// </summary>
        public bool Exist
        {
            get
            {
                return ScopeInfo != AppMngWrapper.ScopeInfo.None;
            }
        }

        public Scope.OEType OEType
        {
            get;
            set;
        }

        public bool SamplingExecutedTimeoutMode
        {
            get;
            set;
        }

        /// <summary>
        /// These three objects exist only to be locked on. This file passes
        /// AutoScaleTaskUpdateParameterLock to ScopeUtility in the SystemConversionGain setter, and
        /// the other two are used by other code.
        /// </summary>
        public object MeasurementRequestWaitLock
        {
            get;
            private set;
        }

        public object AutoScaleTaskUpdateParameterLock
        {
            get;
            private set;
        }

        public object TDECQTapTaskUpdateParameterLock
        {
            get;
            private set;
        }

        public Scope.MeasurementStateRequest MeasurementStateRequest
        {
            get;
            set;
        }

        public bool MultiAutoScaleRunning
        {
            get;
            set;
        }

        public bool SamplingOnceExecutedMode
        {
            get;
            set;
        }

        public uint SamplingOnceLimitActualCount
        {
            get;
            set;
        }

        public double SamplingOnceLimitTime
        {
            get;
            set;
        }

        public Size SamplingOncePixelDBSize
        {
            get;
            set;
        }

        public Scope.SignalType SamplingOnceSignalType
        {
            get;
            set;
        }

        public bool SamplingOnceReferenceEqualizer
        {
            get;
            set;
        }

        public Scope.AccumulationType SamplingOnceAccumulationType
        {
            get;
            set;
        }

        public bool SamplingOnceAveragingEnabled
        {
            get;
            set;
        }

        public bool SamplingOnceBiasOffsetEnabled
        {
            get;
            set;
        }

        public Action<MeasurementData, Scope.Channel> SamplingOnceWaveformAction
        {
            get;
            set;
        }

        public Action<MeasurementData, Scope.Channel> SamplingOncePatternAction
        {
            get;
            set;
        }

        public bool SamplingOnceTapCalculating
        {
            get;
            set;
        }

        /// <summary>
        /// Enum values are stored in the table as int and cast back on read, so the table holds the
        /// enum's numeric value and not its name.
        /// </summary>
        public Scope.SignalType SignalType
        {
            get
            {
                return (Scope.SignalType)GetParameter(ScopeParameterID.SignalType).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SignalType).SetValue((int)value);
            }
        }

        public Scope.Wavelength Wavelength
        {
            get
            {
                return (Scope.Wavelength)GetParameter(ScopeParameterID.Wavelength).GetValue();
            }
            // The table is written first, and the firmware then receives the value read back from
            // the table. If the table changes or limits the value, the firmware gets the table's
            // version.
            set
            {
                GetParameter(ScopeParameterID.Wavelength).SetValue((int)value);
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].Wavelength = (ushort)this.Wavelength;
            }
        }

        public Scope.AccumulationType AccumulationType
        {
            get
            {
                return (Scope.AccumulationType)GetParameter(ScopeParameterID.AccumulationType).GetValue();
            }
            // Changing accumulation also re-limits SamplingLimitTime. For Persistency it forces
            // the limit type to Time, so set AccumulationType before SamplingLimitType and
            // SamplingLimitTime, as Initialize does.
            set
            {
                GetParameter(ScopeParameterID.AccumulationType).SetValue((int)value);

                UpdateParameterSamplingLimitTime();
            }
        }

        public Scope.SamplingLimitType SamplingLimitType
        {
            get
            {
                return (Scope.SamplingLimitType)GetParameter(ScopeParameterID.SamplingLimitType).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingLimitType).SetValue((int)value);
            }
        }

        public double SamplingLimitTime
        {
            get
            {
                return GetParameter(ScopeParameterID.SamplingLimitTime).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingLimitTime).SetValueDouble(value);
            }
        }

        /// <summary>
        /// Stored in the table in units of one million samples. Setting 10,000,000 stores 10 and
        /// reads back 10,000,000. Setting 2,500,000 stores 2 because of integer division, and reads
        /// back 2,000,000.
        /// </summary>
        public long SamplingLimitSample
        {
            get
            {
                return SamplingLimitSampleBase * 1000000L;
            }
            set
            {
                SamplingLimitSampleBase = (int)(value / 1000000);
            }
        }

        /// <summary>
        /// The raw table value in millions of samples, shared with SamplingLimitSample. Writing
        /// either property changes both.
        /// </summary>
        public int SamplingLimitSampleBase
        {
            get
            {
                return GetParameter(ScopeParameterID.SamplingLimitSample).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingLimitSample).SetValue(value);
            }
        }

        public int SamplingLimitWaveform
        {
            get
            {
                return GetParameter(ScopeParameterID.SamplingLimitWaveform).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingLimitWaveform).SetValue(value);
            }
        }

        public int SamplingLimitPattern
        {
            get
            {
                return GetParameter(ScopeParameterID.SamplingLimitPattern).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingLimitPattern).SetValue(value);
            }
        }

        public string UserLabelString
        {
            get;
            set;
        }

        public int UserLabelRectX
        {
            get
            {
                return GetParameter(ScopeParameterID.UserLabelRectX).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.UserLabelRectX).SetValue(value);
            }
        }
        public int UserLabelRectY
        {
            get
            {
                return GetParameter(ScopeParameterID.UserLabelRectY).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.UserLabelRectY).SetValue(value);
            }
        }

        /// <summary>
        /// The table holds an int, so the setter drops the fractional part. Setting 450.7 stores
        /// 450 and reads back 450.0. SystemConversionGain is derived from this value.
        /// </summary>
        public double ConversionGain
        {
            get
            {
                return GetParameter(ScopeParameterID.ConversionGain).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.ConversionGain).SetValue((int)value);
            }
        }

        public double Responsivity
        {
            get
            {
                return GetParameter(ScopeParameterID.Responsivity).GetValue();
            }
            // The value is cast to int for the table, and the firmware receives the table value
            // read back and cast to ushort. Setting 0.8 therefore sends 0 to the firmware.
            set
            {
                GetParameter(ScopeParameterID.Responsivity).SetValue((int)value);
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].OpticalResponsivityFactorCurrent = (ushort)this.Responsivity;
            }
        }

        // FW化対応 AppMngWrapper.Scope.P01 DoubleValueに変更
        public double OpticalPower
        {
            get
            {
                return (double)GetParameter(ScopeParameterID.InputPower).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.InputPower).SetValueDouble(value);
            }
        }

        /// <summary>
        /// Any bandwidth change marks both cached scope-noise values stale, because a Variable
        /// filter's based analog filter and digital taps depend on this value.
        /// </summary>
        public double Bandwidth
        {
            get
            {
                return (double)GetParameter(ScopeParameterID.Bandwidth).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.Bandwidth).SetValueDouble(value);
                Event_UpdateDigitalFilter();
            }
        }
        
        /// <summary>
        /// Bandwidth limits come from the parameter definition, not from the filter in use.
        /// </summary>
        public double MaxBandwidth
        {
            get
            {
                return GetParameter(ScopeParameterID.Bandwidth).GetMaxDouble();
            }
        }
        
        public double MinBandwidth
        {
            get
            {
                return GetParameter(ScopeParameterID.Bandwidth).GetMinDouble();
            }
        }

        /// <summary>
        /// Get returns whatever was stored in the table, including Variable. Set also resolves a
        /// Variable selection through GetBasedFilterVariable(Bandwidth), so Bandwidth should be set
        /// before Filter.
        /// </summary>
        public Scope.Filter Filter
        {
            get
            {
                Scope.Filter result = (Scope.Filter)GetParameter(ScopeParameterID.FilterSelection).GetValue();
                return result;
            }
            set
            {
                // Variableフィルタの選択時は、Bandwidthをもとに決定したアナログフィルタを適用する
                Scope.Filter setFilter = value == Scope.Filter.Variable ? GetBasedFilterVariable(Bandwidth) : value;

                // Translates the resolved filter into the numeric code the firmware expects. Any
                // filter not listed below, such as NoFilter or a Variable that resolves to itself,
                // sends code 0.
                ushort firmwareFilter = 0;
                switch (setFilter)
                {
                    // 100GbE 4λ
                    case Scope.Filter.Ethernet100GbE4:
                        firmwareFilter = 33;
                        break;
                    case Scope.Filter.Ethernet100GbE4FEC:
                        firmwareFilter = 34;
                        break;
                    // 100G OTU4 4λ
                    case Scope.Filter.OTNOTU4:
                        firmwareFilter = 35;
                        break;
                    case Scope.Filter.FC32G:
                        firmwareFilter = 36;
                        break;
                    case Scope.Filter.Ethernet400GbE8MMF:
                        firmwareFilter = 37;
                        break;
                    case Scope.Filter.Ethernet400GbE8SMF:
                        firmwareFilter = 38;
                        break;
                    case Scope.Filter.Ethernet400GbE8://4eCFP設計誌化
                        firmwareFilter = 39;
                        break;
                    case Scope.Filter.Ethernet400GbE4SMF://4eCFP設計誌化
                        firmwareFilter = 40;
                        break;
                    case Scope.Filter.Ethernet400GbE4://4eCFP設計誌化
                        firmwareFilter = 41;
                        break;
                    case Scope.Filter.Ethernet400GbE8MMFD3:
                        firmwareFilter = 42;
                        break;
                    case Scope.Filter.FC64GMMF:
                        firmwareFilter = 43;
                        break;
                    case Scope.Filter.FC64GSMF:
                        firmwareFilter = 44;
                        break;
                    case Scope.Filter.Ethernet400GbE8MMFF10:
                        firmwareFilter = 45;
                        break;
                    case Scope.Filter.Ethernet10GLAN:
                        firmwareFilter = 46;
                        break;
                    case Scope.Filter.Ethernet10GWAN:
                        firmwareFilter = 47;
                        break;
                    case Scope.Filter.Electrical33GHzBessel:
                        firmwareFilter = 48;
                        break;
                    case Scope.Filter.Electrical40GHzBessel:
                        firmwareFilter = 49;
                        break;
                    case Scope.Filter.Electrical43GHzBessel:
                        firmwareFilter = 50;
                        break;
                    case Scope.Filter.SFEC:
                        firmwareFilter = 51;
                        break;
                    case Scope.Filter.SFECPlus:
                        firmwareFilter = 52;
                        break;
                    case Scope.Filter.SR4p2:
                        firmwareFilter = 53;
                        break;
                    case Scope.Filter.Digital_39p84G:
                        firmwareFilter = 54;
                        break;
                    case Scope.Filter.Digital_37p30G:
                        firmwareFilter = 55;
                        break;
                    case Scope.Filter.Digital_53p12G:
                        firmwareFilter = 56;
                        break;
                    case Scope.Filter.Digital_53p96G:
                        firmwareFilter = 57;
                        break;
                    case Scope.Filter.Digital_56p25G:
                        firmwareFilter = 58;
                        break;
                    case Scope.Filter.Digital_56p71G:
                        firmwareFilter = 59;
                        break;
                    case Scope.Filter.Digital_57p55G:
                        firmwareFilter = 60;
                        break;
                    case Scope.Filter.Analog_Variable_40G:
                        firmwareFilter = 61;
                        break;
                    case Scope.Filter.Analog_Variable_42G:
                        firmwareFilter = 62;
                        break;
                    case Scope.Filter.Analog_Variable_45G:
                        firmwareFilter = 63;
                        break;
                    case Scope.Filter.Analog_Variable_50G:
                        firmwareFilter = 64;
                        break;
                    case Scope.Filter.Analog_Variable_55G:
                        firmwareFilter = 65;
                        break;
                    case Scope.Filter.Analog_Variable_60G:
                        firmwareFilter = 66;
                        break;
                    case Scope.Filter.Electrical60G:
                        firmwareFilter = 67;
                        break;
                    case Scope.Filter.Reference60G:
                        firmwareFilter = 68;
                        break;
                    default:
                        firmwareFilter = 0;
                        break;
                }

                // The table keeps the caller's choice (for example Variable) while the firmware
                // gets the code of the resolved analog filter. On a 60 GHz scope with Variable at
                // 44 GHz, the table holds Variable and the firmware gets the code for
                // Analog_Variable_45G.
                GetParameter(ScopeParameterID.FilterSelection).SetValue((int)value);
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].FilterSelection = firmwareFilter;

                // Read only after the firmware filter code is written, so the correction factor
                // matches the newly selected filter.
                FilterExRCorrectionFactor = this.Firmware[this.Channel].ExtinctionRatioFilterCorrection;

                // A filter change invalidates both cached scope-noise values.
                Event_UpdateDigitalFilter();
            }
        }
        // 60GHzの場合、BasedFilterとFilterが異なる可能性がある
        public Scope.Filter BaseFilter
        {
            // Decodes the firmware's current filter code back to an analog variable filter. Any
            // code other than the six listed, including standard filters set through Filter, gives
            // NoFilter.
            get
            {
                Scope.Filter bandwidthBaseFilter;
                switch (this.Firmware[this.Channel].FilterSelection)
                {
                    case 61:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_40G;
                        break;
                    case 62:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_42G;
                        break;
                    case 63:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_45G;
                        break;
                    case 64:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_50G;
                        break;
                    case 65:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_55G;
                        break;
                    case 66:
                        bandwidthBaseFilter = Scope.Filter.Analog_Variable_60G;
                        break;
                    default:
                        bandwidthBaseFilter = Scope.Filter.NoFilter;
                        break;
                }
                return bandwidthBaseFilter;
            }
            // Writes only the firmware code, never the FilterSelection parameter, so the Filter
            // getter does not change. Filters other than the six analog variable ones write code
            // 0.
            set
            {
                ushort firmwareFilter = 0;
                switch (value)
                {
                    case Scope.Filter.Analog_Variable_40G:
                        firmwareFilter = 61;
                        break;
                    case Scope.Filter.Analog_Variable_42G:
                        firmwareFilter = 62;
                        break;
                    case Scope.Filter.Analog_Variable_45G:
                        firmwareFilter = 63;
                        break;
                    case Scope.Filter.Analog_Variable_50G:
                        firmwareFilter = 64;
                        break;
                    case Scope.Filter.Analog_Variable_55G:
                        firmwareFilter = 65;
                        break;
                    case Scope.Filter.Analog_Variable_60G:
                        firmwareFilter = 66;
                        break;
                    default:
                        firmwareFilter = 0;
                        break;
                }
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].FilterSelection = firmwareFilter;
            }
        }

        /// <summary>
        /// Variable counts as digital at every bandwidth. The reserved forms pass bandwidth 0, so
        /// for named filters only the filter identity decides membership.
        /// </summary>
        public static bool IsDigitalFilter(Scope.Filter filter)
        {
            return (filter == Scope.Filter.Variable) // バンド幅による帯域制限を行うフィルターです。デジタル処理フィルターの一種です。
                || Is53GBdDigitalFilterReserved(filter) // デジタル実態のあるフィルターです。
                || Is26GBdDigitalFilter(filter) // デジタル実態のあるフィルターです。
                || Is112GBdDigitalFilterReserved(filter); // 8LaneEFPAの時のみ利用可能なフィルタ。デジタル実態ありのフィルタです。
        }

        /// <summary>
        /// デジタルフィルターの53GBaudフィルターかを判断する(型指定ver.)。
        /// </summary>
        /// <param name="filterParameter">型指定。</param>
        /// <returns></returns>
        public static bool Is53GBdDigitalFilter(FilterParameter filterParameter)
        {
            // A filter counts as 53 GBaud either because it is listed here or because it is
            // Variable with a bandwidth in range.
            switch (filterParameter.Filter)
            {
                case Scope.Filter.Ethernet400GbE4SMF:
                case Scope.Filter.Ethernet400GbE4:
                case Scope.Filter.Electrical33GHzBessel:
                case Scope.Filter.Electrical40GHzBessel:
                case Scope.Filter.Electrical43GHzBessel:
                case Scope.Filter.SFEC:
                case Scope.Filter.SFECPlus:
                case Scope.Filter.Digital_39p84G:
                case Scope.Filter.Digital_37p30G:
                    return true;

                // Inclusive range in GHz. Bandwidth 25 or 40 gives true, while 40.5 falls to the
                // 112 GBaud test and 24.9 matches neither family.
                case Scope.Filter.Variable:
                    return (25 <= filterParameter.Bandwidth) && (filterParameter.Bandwidth <= 40);

                default:
                    return false;
            }
        }

        /// <summary>
        /// VariableFilterで、指定した帯域幅が53GBaudかを判断する。
        /// </summary>
        /// <param name="bandwidth">帯域幅。</param>
        /// <returns></returns>
        public static bool Is53GBdDigitalFilterVariable(double bandwidth)
        {
            // Wraps the bandwidth as a Variable filter, so only the 25 to 40 GHz range check
            // applies.
            return Is53GBdDigitalFilter(new FilterParameter(Scope.Filter.Variable, bandwidth));
        }

        /// <summary>
        /// デジタルフィルターの53GBaudフィルターかを判断する(予約語ver.)。
        /// </summary>
        /// <param name="filter">現在選択しているフィルター。</param>
        /// <returns></returns>
        public static bool Is53GBdDigitalFilterReserved(Scope.Filter filter)
        {
            // Bandwidth 0 makes the Variable case false here, but IsDigitalFilter still tests
            // Variable separately.
            return Is53GBdDigitalFilter(new FilterParameter(filter, 0));
        }

        /// <summary>
        /// Purely identity based, with no bandwidth case. Variable is never a 26 GBaud filter.
        /// </summary>
        public static bool Is26GBdDigitalFilter(Scope.Filter filter)
        {
            switch (filter)
            {
                case Scope.Filter.Ethernet400GbE8MMF:
                case Scope.Filter.Ethernet400GbE8SMF:
                case Scope.Filter.Ethernet400GbE8:
                case Scope.Filter.Ethernet400GbE8MMFD3:
                case Scope.Filter.FC64GMMF:
                case Scope.Filter.FC64GSMF:
                case Scope.Filter.Ethernet400GbE8MMFF10:
                case Scope.Filter.Ethernet10GLAN:
                case Scope.Filter.Ethernet10GWAN:
                case Scope.Filter.SR4p2:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// デジタルフィルターの112GBaudフィルターかを判断する(型指定ver.)。
        /// 60GHz版と25GHz版では判定方法が異なる。
        /// </summary>
        /// <param name="filterParameter">型指定。</param>
        /// <returns></returns>
        public static bool Is112GBdDigitalFilter(FilterParameter filterParameter)
        {
            // Variable counts only above 40 GHz, so it never overlaps the 53 GBaud range. The
            // upper limit is 64 GHz when the TRIA CH1 8G interface mode is enabled and 60 GHz
            // otherwise, so 62 GHz is 112 GBaud only in that mode.
            switch (filterParameter.Filter)
            {
                case Scope.Filter.Digital_53p12G:
                case Scope.Filter.Digital_56p25G:
                case Scope.Filter.Digital_56p71G:
                case Scope.Filter.Digital_53p96G:
                case Scope.Filter.Digital_57p55G:
                    return true;

                case Scope.Filter.Variable:
                    if (AppMngWrapper.AmIfIsEnableMode(AppMngWrapper.INTERFACE_MODE.CHL_MODE_TRIA_CH1_8G))
                    {
                        return 40 < filterParameter.Bandwidth && filterParameter.Bandwidth <= 64;
                    }
                    else if(40 < filterParameter.Bandwidth)
                    {
                        return filterParameter.Bandwidth <= 60;
                    }
                    else
                    {
                        return false;
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// VariableFilterで、指定した帯域幅が112GBaudかを判断する。
        /// </summary>
        /// <param name="bandwidth">帯域幅。</param>
        /// <returns></returns>
        public static bool Is112GBdDigitalFilterVariable(double bandwidth)
        {
            // Wraps the bandwidth as a Variable filter, so the result depends on the interface
            // mode checked in Is112GBdDigitalFilter.
            return Is112GBdDigitalFilter(new FilterParameter(Scope.Filter.Variable, bandwidth));
        }

        /// <summary>
        /// デジタルフィルターの8LaneEFPAフィルターかを判断する(予約語ver.)
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static bool Is112GBdDigitalFilterReserved(Scope.Filter filter)
        {
            // Bandwidth 0 makes Variable false here, so only the five Digital_5x filters give
            // true.
            return Is112GBdDigitalFilter(new FilterParameter(filter, 0));
        }

        /// <summary>
        /// Gives the analog filter that runs beneath the requested one. OE correction tables and
        /// noise estimates are indexed by this result, not by the digital filter. Non-digital
        /// filters come back unchanged on every scope type.
        /// </summary>
        public static Scope.Filter GetBasedFilter(FilterParameter filterParameter)
        {
            Scope.Filter result;
            // On a 60 GHz scope every digital filter must map to one of the analog variable
            // filters. A digital filter missing from the switch below throws instead of returning.
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                if (IsDigitalFilter(filterParameter.Filter))
                {
                    switch (filterParameter.Filter)
                    {
                        // Steps round the bandwidth to the nearest analog filter. For example, 41
                        // GHz selects 42G (not below 41), 44 GHz selects 45G, 52.5 GHz selects
                        // 55G, and anything from 57.5 GHz up selects 60G.
                        case Scope.Filter.Variable:
                            if (filterParameter.Bandwidth < 41)
                            {
                                result = Scope.Filter.Analog_Variable_40G;
                            }
                            else if (filterParameter.Bandwidth < 43.5)
                            {
                                result = Scope.Filter.Analog_Variable_42G;
                            }
                            else if (filterParameter.Bandwidth < 47.5)
                            {
                                result = Scope.Filter.Analog_Variable_45G;
                            }
                            else if (filterParameter.Bandwidth < 52.5)
                            {
                                result = Scope.Filter.Analog_Variable_50G;
                            }
                            else if (filterParameter.Bandwidth < 57.5)
                            {
                                result = Scope.Filter.Analog_Variable_55G;
                            }
                            else
                            {
                                result = Scope.Filter.Analog_Variable_60G;
                            }
                            break;
                                    
                        case Scope.Filter.Digital_53p12G:
                        case Scope.Filter.Digital_56p25G:
                        case Scope.Filter.Digital_56p71G:
                        case Scope.Filter.Digital_53p96G:
                        case Scope.Filter.Digital_57p55G:
                            result = Scope.Filter.Analog_Variable_60G;
                            break;
                        case Scope.Filter.Ethernet400GbE4SMF:
                        case Scope.Filter.SFEC:
                        case Scope.Filter.SFECPlus:
                        case Scope.Filter.Digital_39p84G:
                        case Scope.Filter.Digital_37p30G:
                            result = Scope.Filter.Analog_Variable_40G;
                            break;
                        // Ethernet400GbE4, the three ElectricalxxGHzBessel filters and every 26
                        // GBaud filter are digital but unlisted, so on a 60 GHz scope they reach
                        // this throw.
                        default:
                            throw new NotImplementedException("Filterのcase文が不足している");
                    }
                }
                else
                {
                    result = filterParameter.Filter;
                }
            }
            else if (Is53GBdDigitalFilter(filterParameter) || Is112GBdDigitalFilter(filterParameter))
            {
                // On other scopes the 53 and 112 GBaud filters run without an analog filter
                // beneath them. A Variable below 25 GHz, or above the 112 GBaud limit, matches
                // neither test and is returned as Variable by the final branch.
                result = Scope.Filter.NoFilter;
            }
            else if(Is26GBdDigitalFilter(filterParameter.Filter))
            {
                // Every 26 GBaud filter runs on top of the Ethernet100GbE4 analog filter.
                result = Scope.Filter.Ethernet100GbE4;
            }
            else
            {
                result = filterParameter.Filter;
            }

            return result;
        }

        /// <summary>
        /// Shortcut for a Variable filter at the given bandwidth in GHz. The Filter setter uses it
        /// to choose the firmware filter.
        /// </summary>
        public static Scope.Filter GetBasedFilterVariable(double bandwidth)
        {
            return GetBasedFilter(new FilterParameter(Scope.Filter.Variable, bandwidth));
        }

        /// <summary>
        /// Returns a bandwidth in Hz. The fiber argument is consulted only for NoFilter on scopes
        /// that are not 60 GHz, and a filter missing from the switch throws.
        /// </summary>
        public static double GetFilterBandwidth(FilterParameter filterParameter, Scope.OEInputConnectorType fiber)
        {
            double result;
            switch (filterParameter.Filter)
            {
                case Scope.Filter.Ethernet100GbE4:
                    result = 19.3359375e9;
                    break;
                case Scope.Filter.Ethernet100GbE4FEC:
                    result = 20.8044750e9;
                    break;
                case Scope.Filter.OTNOTU4:
                    result = 20.9643697500e9;
                    break;
                case Scope.Filter.FC32G:
                    result = 21.03750e9;
                    break;
                case Scope.Filter.Ethernet400GbE8SMF:
                    result = 13.281250e9;
                    break;
                case Scope.Filter.Ethernet400GbE8MMF:
                    result = 12.890625e9;
                    break;
                case Scope.Filter.Ethernet400GbE8:
                    result = 19.3359375e9;
                    break;
                case Scope.Filter.Ethernet400GbE4SMF:
                    result = 26.5625e9;
                    break;
                case Scope.Filter.Ethernet400GbE4:
                    result = 38.671875e9;
                    break;
                case Scope.Filter.Digital_39p84G:
                    result = 39.84375e9;
                    break;
                case Scope.Filter.Ethernet400GbE8MMFD3:
                    result = 11.2e9;
                    break;
                case Scope.Filter.Ethernet400GbE8MMFF10:
                    result = 10.35e9;
                    break;
                case Scope.Filter.Ethernet10GLAN:
                    result = 7.5e9;
                    break;
                case Scope.Filter.Ethernet10GWAN:
                    result = 7.46e9;
                    break;
                case Scope.Filter.FC64GMMF:
                    result = 12.4e9;
                    break;
                case Scope.Filter.FC64GSMF:
                    result = 14.45e9;
                    break;
                case Scope.Filter.Electrical33GHzBessel:
                    result = 33e9;
                    break;
                case Scope.Filter.Electrical40GHzBessel:
                    result = 40e9;
                    break;
                case Scope.Filter.Electrical43GHzBessel:
                    result = 43e9;
                    break;
                case Scope.Filter.SFEC:
                    result = 27.890625e9;
                    break;
                case Scope.Filter.SFECPlus:
                    result = 28.333e9;
                    break;
                case Scope.Filter.SR4p2:
                    result = 8.96e9;
                    break;
                case Scope.Filter.Digital_53p12G:
                    result = 53.1250e9;
                    break;
                case Scope.Filter.Digital_56p25G:
                    result = 56.2500e9;
                    break;
                case Scope.Filter.Digital_56p71G:
                    result = 56.71875e9;
                    break;
                case Scope.Filter.Digital_37p30G:
                    result = 37.30e9;
                    break;
                case Scope.Filter.Digital_53p96G:
                    result = 53.956e9;
                    break;
                case Scope.Filter.Digital_57p55G:
                    result = 57.55515e9;
                    break;
                // Variable carries its bandwidth in GHz, so 44 becomes 44e9 Hz.
                case Scope.Filter.Variable:
                    result = (double)filterParameter.Bandwidth * 1e9;
                    break;
                case Scope.Filter.NoFilter:
                    // NoFilter gives 50 GHz on a 60 GHz scope, otherwise 35 GHz for SMF and 25 GHz
                    // for MMF.
                    if(ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        result = 50.0e9;
                    }
                    else if (fiber == Scope.OEInputConnectorType.SMF)
                    {
                        result = 35e9;
                    }
                    else
                    {
                        result = 25e9;
                    }
                    break;
                case Scope.Filter.Analog_Variable_40G:
                    result = 40.0e9;
                    break;
                case Scope.Filter.Analog_Variable_42G:
                    result = 42.0e9;
                    break;
                case Scope.Filter.Analog_Variable_45G:
                    result = 45.0e9;
                    break;
                case Scope.Filter.Analog_Variable_50G:
                    result = 50.0e9;
                    break;
                case Scope.Filter.Analog_Variable_55G:
                    result = 55.0e9;
                    break;
                case Scope.Filter.Analog_Variable_60G:
                    result = 60.0e9;
                    break;
                default:
                    throw new NotImplementedException("Filterのcase文が不足している");
            }
            return result;
        }

        /// <summary>
        /// Passes bandwidth 0, so a Variable filter through this shortcut yields 0 Hz.
        /// </summary>
        public static double GetFilterBandwidthReserved(Scope.Filter filter, Scope.OEInputConnectorType fiber)
        {
            return GetFilterBandwidth(new FilterParameter(filter, 0), fiber);
        }

        /// <summary>
        /// Per-filter digital filter objects indexed by Scope.Filter. The noise methods read their
        /// Taps, PassedFrequency and scope-noise values.
        /// </summary>
        public DigitalFilters DigitalFilters
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts empty. Nothing in this class adds to it or reads it.
        /// </summary>
        public Dictionary<Scope.Filter, IFilterTaps> DigitalLowFilters
        {
            get;
            private set;
        }

        /// <summary>
        /// FilterCorrectionTable is indexed by fiber and based filter in
        /// GetScopeNoiseBeforeCeqWithoutAtt to get per-bin correction values in dB.
        /// </summary>
        public FilterCorrectionTable FilterCorrectionTable { get; set; }
        public FilterDefineTable FilterDefineTable { get; set; }

        public DelayCorrection DelayCorrection { get; set; }

        public bool MaskTestEnabled
        {
            get;
            set;
        }

        public double MaskMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Booleans are kept in the table as 0 or 1 through Convert.ToInt32, and read back with
        /// Convert.ToBoolean, so any non-zero stored value reads as true.
        /// </summary>
        public bool ExtinctionRatioCorrectionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.ExtinctionRatioCorrectionEnabled).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.ExtinctionRatioCorrectionEnabled).SetValue(Convert.ToInt32(value));
            }
        }

        public double ExtinctionRatioCorrection
        {
            get
            {
                return (double)GetParameter(ScopeParameterID.ExtinctionRatioCorrection).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.ExtinctionRatioCorrection).SetValueDouble(value);
            }
        }

        public bool UNUSE_LinearityOffsetCorrectionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrectionEnabled).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrectionEnabled).SetValue(Convert.ToInt32(value));
            }
        }

        public double UNUSE_LinearityOffsetCorrection
        {
            get
            {
                return (double)GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrection).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrection).SetValueDouble(value);
            }
        }

        public bool AveragingEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.AveragingEnabled).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.AveragingEnabled).SetValue(Convert.ToInt32(value));
            }
        }

        public Scope.SamplingInterpolationMode InterpolationMode
        {
            get
            {
                return (Scope.SamplingInterpolationMode)GetParameter(ScopeParameterID.SamplingInterpolationMode).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.SamplingInterpolationMode).SetValue(Convert.ToInt32(value));
            }
        }

        public Scope.AveragingSamplePerUI AveragingSamplePerUI
        {
            get
            {
                return (Scope.AveragingSamplePerUI)GetParameter(ScopeParameterID.AveragingSamplePerUI).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.AveragingSamplePerUI).SetValue(Convert.ToInt32(value));
            }
        }

        /// <summary>
        /// Only SamplePer16 selects the 16-phase factor. Every other AveragingSamplePerUI value
        /// falls back to SamplePer8. EqualizerTapIndexAccessor uses its SamplePerUI as the tap
        /// spacing.
        /// </summary>
        public FastCoherentEyeInterpolatePhaseFactor AveragingInterpolatePhaseFactor
        {
            get
            {
                return this.AveragingSamplePerUI == Scope.AveragingSamplePerUI.SamplePer16
                    ? FastCoherentEyeInterpolatePhaseFactor.SamplePer16 : FastCoherentEyeInterpolatePhaseFactor.SamplePer8;
            }
        }

        /// <summary>
        /// Builds a new delegate on each read. Linear mode picks linear interpolation, and every
        /// other mode picks sinc interpolation.
        /// </summary>
        public Func<double[], IPhaseFactor, IPhaseFactor, double[]> InterpolateFunction
        {
            get
            {
                return this.InterpolationMode == Scope.SamplingInterpolationMode.Linear ?
                    new Func<double[], IPhaseFactor, IPhaseFactor, double[]>(SamplingDataFunctions.SampleDataInterpolate) :
                    new Func<double[], IPhaseFactor, IPhaseFactor, double[]>(SamplingDataFunctions.InterpolateSincFunction);
            }
        }
        public double DJScaleValue
        {
            get
            {
                return (double)GetParameter(ScopeParameterID.DJScaleValue).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.DJScaleValue).SetValueDouble(value);
            }
        }

        public int JitterManualCrossing
        {
            get
            {
                return GetParameter(ScopeParameterID.JitterManualCrossing).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.JitterManualCrossing).SetValue(value);
            }
        }

        public bool HistogramEstimatedRJPJHistogram
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).SetValue(Convert.ToInt32(value));
            }
        }

        public bool ReferenceEqualizer
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.ReferenceEqualizer).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.ReferenceEqualizer).SetValue(Convert.ToInt32(value));
            }
        }

        public bool DisplayEqualizedWaveform
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.DisplayEqualizedWaveform).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.DisplayEqualizedWaveform).SetValue(Convert.ToInt32(value));
            }
        }

        public Scope.TapCalculateSetting TapCalculateSetting
        {
            get
            {
                return (Scope.TapCalculateSetting)GetParameter(ScopeParameterID.TapCalculateSetting).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.TapCalculateSetting).SetValue(Convert.ToInt32(value));
            }
        }

        public Scope.EqualizerType EqualizerType
        {
            get
            {
                return (Scope.EqualizerType)GetParameter(ScopeParameterID.EqualizerType).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.EqualizerType).SetValue(Convert.ToInt32(value));
            }
        }

        public int NumberOfPrecursors
        {
            get
            {
                return GetParameter(ScopeParameterID.NumberOfPrecursors).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.NumberOfPrecursors).SetValue(value);
            }
        }

        /// <summary>
        /// Setting the tap count re-limits NumberOfPrecursors to at most count minus 1. The tap
        /// values and their names are not renamed or re-centered here, so Initialize calls
        /// InitializeEqualizerTap and UpdateEqualizerTapParameterName afterwards.
        /// </summary>
        public int EqualizerTapCount
        {
            get
            {
                return GetParameter(ScopeParameterID.EqualizerTapCount).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.EqualizerTapCount).SetValue(value);
                UpdateParameterNumberOfPrecursors();
            }
        }

        public Scope.TDECQResultState TapCalculateReason
        {
            get;
            set;
        }

        /// <summary>
        /// Lets callers read and write tap parameters by Scope.TapIndex, and build IFilterTaps from
        /// the current tap values.
        /// </summary>
        public EqualizerTapIndexAccessor EqualizerTap
        {
            get
            {
                return _EqualizerTapIndexAccessor;
            }
        }

        /// <summary>
        /// Enabling or disabling the fiber emulation filter changes
        /// GetScopeNoiseBeforeCeqWithoutAtt, and the setter invalidates both noise caches.
        /// </summary>
        public bool FiberEmulationFilterEnable
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.FiberEmulationFilterEnable).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.FiberEmulationFilterEnable).SetValue(Convert.ToInt32(value));
                Event_UpdateDigitalFilter();
            }
        }

        /// <summary>
        /// Rate in GHz. GetScopeNoiseBeforeCeqWithoutAtt multiplies it by 1e9 to get the Bessel
        /// emphasis filter bandwidth.
        /// </summary>
        public double FiberEmulationFilterRate
        {
            get
            {
                return GetParameter(ScopeParameterID.FiberEmulationFilterRate).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.FiberEmulationFilterRate).SetValueDouble(value);
                Event_UpdateDigitalFilter();
            }
        }

        /// <summary>
        /// Changes here and to NoiseCoefficientMode invalidate both cached scope-noise values. When
        /// the mode is not OFF, the noise methods read values stored in DigitalFilters instead of
        /// computing from taps.
        /// </summary>
        public double NoiseCoefficient
        {
            get
            {
                return GetParameter(ScopeParameterID.NoiseCoefficient).GetValueDouble();
            }
            set
            {
                GetParameter(ScopeParameterID.NoiseCoefficient).SetValueDouble(value);
                Event_UpdateDigitalFilter();
            }
        }
        public Scope.NoiseCoefficientMode NoiseCoefficientMode
        {
            get
            {
                return (Scope.NoiseCoefficientMode)GetParameter(ScopeParameterID.NoiseCoefficientMode).GetValue();
            }
            set
            {
                GetParameter(ScopeParameterID.NoiseCoefficientMode).SetValue((int)value);
                Event_UpdateDigitalFilter();
            }
        }
        public NoiseCoefficientData NoiseCoefficientCorrectionData { get; set; }
        /// <summary>
        /// Created once in the constructor. This class never replaces it.
        /// </summary>
        public BesselFilter FiberEmulationFilter
        {
            get;
            private set;
        }

        public bool CTLEEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.CTLEEnabled).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.CTLEEnabled).SetValue(Convert.ToInt32(value));
            }
        }

        public string CTLEFileName
        {
            get;
            set;
        }

        public bool DeEmbeddingEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(ScopeParameterID.DeEmbeddingEnabled).GetValue());
            }
            set
            {
                GetParameter(ScopeParameterID.DeEmbeddingEnabled).SetValue(Convert.ToInt32(value));
            }
        }

        /// <summary>
        /// The generic ID is converted to this channel's ID with GetChannelID, so the same
        /// ScopeParameterID reaches a different table entry on each channel.
        /// </summary>
        public ScopeParameter GetParameter(ScopeParameterID id)
        {
            return ParameterTable[id.GetChannelID(Channel)];
        }

        /// <summary>
        /// UIScale is the user-facing form of Scale. Both directions go through ScopeCalculator,
        /// and the setter ends in a firmware YScale write through AddGain.
        /// </summary>
        public double UIScale
        {
            get
            {
                return ScopeCalculator.ConvertToUIScale(Scale);
            }
            set
            {
                Scale = ScopeCalculator.ConvertFromUIScale(value);
            }
        }

        /// <summary>
        /// RemoveGain returns a whole number, so scaling by 10 first and dividing by 10.0
        /// afterwards keeps one decimal place. For example, optical with SystemConversionGain 500
        /// and attenuation gain 1 gives RemoveGain(10) = 20, so the result is 2.0.
        /// </summary>
        public double UIScaleMin
        {
            get
            {
                double scaleValue = ExternalAttenuationGain * 1;
                return RemoveGain(scaleValue * 10) / 10.0;
            }
        }

        /// <summary>
        /// The firmware range of 1 to 200 is converted to display units through RemoveGain. With an
        /// optical gain of 500, the limits are 2 and 400.
        /// </summary>
        public double ScaleMin
        {
            get
            {
                return Convert.ToDouble(RemoveGain(1));
            }
        }

        public double ScaleMax
        {
            get
            {
                return Convert.ToDouble(RemoveGain(200));
            }
        }
        

        /// <summary>
        /// The same conversion as UIScaleMin at 200 times the attenuation gain, capped at the
        /// constant below.
        /// </summary>
        public double UIScaleMax
        {
            get
            {
                double scaleValue;
                scaleValue = ExternalAttenuationGain * 200;
                double value = Convert.ToDouble(RemoveGain(scaleValue * 10) / 10.0);
                // XmlMessage.UpdateMaxParameterValueについての警告が出る場合は、　4294967.295
                //よりも大きいか小さいかによってパラメータが代入される処理があるので、
                // 4294967.295　 以上の場合は 4294967.295
                const double MAXUIScale = 4294967.295;
                if (MAXUIScale < value)
                {
                    value = MAXUIScale;
                }
                return value;
            }
        }

        /// <summary>
        /// The range of plus and minus 500 firmware units, scaled by the external attenuation gain
        /// and converted with RemoveGain. It is cast to int after rounding.
        /// </summary>
        public int ScaleOffsetMin
        {
            get
            {
                double scaleOffsetValue;
                scaleOffsetValue = ExternalAttenuationGain * -500;
                return (int)RemoveGain(scaleOffsetValue);
            }
        }

        public int ScaleOffsetMax
        {
            get
            {
                double scaleOffsetValue;
                scaleOffsetValue = ExternalAttenuationGain * 500;
                return (int)RemoveGain(scaleOffsetValue);
            }
        }
        /// <summary>
        /// One firmware unit in display units, never below 1. With an optical gain of 2000, 0.5
        /// rounds away from zero to 1. With a gain of 3000, 0.33 rounds to 0 and is raised to 1.
        /// </summary>
        public uint ScaleOffsetIncrement
        {
            get
            {
                uint value = (uint)RemoveGain(1);
                return value < 1 ? 1 : value;
            }
        }

        /// <summary>
        /// Converts a firmware value to display units. The optical path divides by
        /// SystemConversionGain and multiplies by 1000, and the electrical path divides by
        /// PickOffTeeGain. For example, optical 100 at gain 500 gives 200. An electrical
        /// PickOffTeeGain of 0 divides by zero.
        /// </summary>
        public long RemoveGain(double value)
        {
            double gain;
            if (IsOptical)
            {
                gain = value / SystemConversionGain * 1000.0;
            }
            else
            {
                gain = value / PickOffTeeGain;
            }
            // Rounds halves away from zero before the long cast truncates. 2.5 gives 3 and -2.5
            // gives -3, where a bare cast would give 2 and -2.
            gain = Math.Round(gain, MidpointRounding.AwayFromZero);
            return (long)gain;
        }

        /// <summary>
        /// The inverse of RemoveGain. Optical 200 at gain 500 gives 100. A round trip can move a
        /// value by one unit because both directions round.
        /// </summary>
        public long AddGain(double value)
        {
            double gain;
            if (IsOptical)
            {
                gain = value * SystemConversionGain / 1000.0;
            }
            else
            {
                gain = value * PickOffTeeGain;
            }
            gain = Math.Round(gain, MidpointRounding.AwayFromZero);
            return (long)gain;
        }

        /// <summary>
        /// The firmware stores YScale in its own units. This property converts in both directions
        /// using the current SystemConversionGain, so the same firmware value reads differently
        /// after the gain changes.
        /// </summary>
        internal uint Scale
        {
            get
            {
                // FW化対応 Deviceにまとめる
                return (uint)RemoveGain(this.Firmware[this.Channel].YScale);
            }
            set
            {
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].YScale = (uint)AddGain(value);
            }
        }

        /// <summary>
        /// Same conversion as Scale, but signed, for the firmware YOffset.
        /// </summary>
        public int ScaleOffset
        {
            get
            {
                // FW化対応 Deviceにまとめる
                return (int)RemoveGain(this.Firmware[this.Channel].YOffset);
            }
            set
            {
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].YOffset = (int)AddGain(value);
            }
        }

        /// <summary>
        /// Rounded to one decimal on write with Math.Round's default to-even midpoint rule, so 1.25
        /// is stored as 1.2 and 1.35 as 1.4.
        /// </summary>
        public double Delay
        {
            get
            {
                return _Delay;
            }
            set
            {
                _Delay = Math.Round(value, 1);
            }
        }

        double _Delay;

        /// <summary>
        /// Electrical channels divide by this in RemoveGain and multiply by it in AddGain. It also
        /// appears in SystemConversionGain.
        /// </summary>
        public double PickOffTeeGain { get; set; }

        public short PickOffTeeAttenuation { get; set; }

        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Top of the screen in display units: the offset plus five scale divisions. Optical
        /// converts firmware values directly. YScale 1000, YOffset 0 and gain 500 give (0 + 5) /
        /// 500 × 1000 = 10. Electrical adds five divisions of Scale to ScaleOffset.
        /// </summary>
        public double YTop
        {
             get
             {
                 if (this.IsOptical)
                 {
                     // FW化対応 Deviceにまとめる
                     uint scale = this.Firmware[this.Channel].YScale;
                     return ((this.Firmware[this.Channel].YOffset + (scale / 1e3 * 5)) / this.SystemConversionGain * 1e3);
                 }
                 else
                 {
                     double ret = Scale  / 1e3 * 5;
                     ret += ScaleOffset;
                     return ret;
                 }
             }
        }

        /// <summary>
        /// Screen height, which is ten divisions. Electrical Scale 1000 gives 10. Optical works out
        /// to 10 × YScale / SystemConversionGain, so YScale 1000 at gain 500 gives 20, and the
        /// offset cancels out.
        /// </summary>
        public double YRange
        {
            get
            {
                if (this.IsOptical)
                {
                    // FW化対応 Deviceにまとめる
                    uint scale = this.Firmware[this.Channel].YScale;
                    double offset = this.Firmware[this.Channel].YOffset;
                    double bottom = ((offset - (scale / 1e3 * 5)) / this.SystemConversionGain * 1e3);
                    double top = ((offset + (scale / 1e3 * 5)) / this.SystemConversionGain * 1e3);
                    return top - bottom;
                }
                else
                {
                    return (Scale / 1e3 * 5) * 2;
                }
            }
        }

        /// <summary>
        /// One stored conversion gain per wavelength, filled by UpdateFactorValuesWavelength or
        /// from the correction file and selected by UpdateConditionWavelength.
        /// </summary>
        public double ConversionGain850nm
        {
            get;
            set;
        }

        public double ConversionGain850nmSMF
        {
            get;
            set;
        }

        public double ConversionGain850nmSMFVCSEL
        {
            get;
            set;
        }

        public double ConversionGain1310nm
        {
            get;
            set;
        }

        public double ConversionGain1550nm
        {
            get;
            set;
        }

        public double ConversionGainSMFUser
        {
            get;
            set;
        }

        public double ConversionGainSMFUser2
        {
            get;
            set;
        }

        public double ConversionGainSMFUser3
        {
            get;
            set;
        }

        public double ConversionGainSMFUser4
        {
            get;
            set;
        }
        public double ConversionGainMMFUser
        {
            get;
            set;
        }

        public double ConversionGainMMFUser2
        {
            get;
            set;
        }

        public double ConversionGainMMFUser3
        {
            get;
            set;
        }

        public double ConversionGainMMFUser4
        {
            get;
            set;
        }

        /// <summary>
        /// Stores a gain for one of 13 wavelengths. Any other wavelength is ignored without error.
        /// </summary>
        public void SetConversionGain(Scope.Wavelength wavelength, double value)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    ConversionGain850nmSMF = value;
                    break;
                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    ConversionGain850nmSMFVCSEL = value;
                    break;
                case Scope.Wavelength.Wavelength1310nm:
                    ConversionGain1310nm = value;
                    break;
                case Scope.Wavelength.Wavelength1550nm:
                    ConversionGain1550nm = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser:
                    ConversionGainSMFUser = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser2:
                    ConversionGainSMFUser2 = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser3:
                    ConversionGainSMFUser3 = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser4:
                    ConversionGainSMFUser4 = value;
                    break;
                case Scope.Wavelength.Wavelength850nm:
                    ConversionGain850nm = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser:
                    ConversionGainMMFUser = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser2:
                    ConversionGainMMFUser2 = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser3:
                    ConversionGainMMFUser3 = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser4:
                    ConversionGainMMFUser4 = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns NaN for a wavelength outside the 13 handled, which UpdateConditionWavelength
        /// would then pass to ConversionGain.
        /// </summary>
        public double GetConversionGain(Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    return ConversionGain850nmSMF;
                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    return ConversionGain850nmSMFVCSEL;
                case Scope.Wavelength.Wavelength1310nm:
                    return ConversionGain1310nm;
                case Scope.Wavelength.Wavelength1550nm:
                    return ConversionGain1550nm;
                case Scope.Wavelength.WavelengthSMFUser:
                    return ConversionGainSMFUser;
                case Scope.Wavelength.WavelengthSMFUser2:
                    return ConversionGainSMFUser2;
                case Scope.Wavelength.WavelengthSMFUser3:
                    return ConversionGainSMFUser3;
                case Scope.Wavelength.WavelengthSMFUser4:
                    return ConversionGainSMFUser4;
                case Scope.Wavelength.Wavelength850nm:
                    return ConversionGain850nm;
                case Scope.Wavelength.WavelengthMMFUser:
                    return ConversionGainMMFUser;
                case Scope.Wavelength.WavelengthMMFUser2:
                    return ConversionGainMMFUser2;
                case Scope.Wavelength.WavelengthMMFUser3:
                    return ConversionGainMMFUser3;
                case Scope.Wavelength.WavelengthMMFUser4:
                    return ConversionGainMMFUser4;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// The overall gain that RemoveGain, AddGain and the noise and offset helpers divide by. It
        /// is rounded and never below 1.
        /// </summary>
        public ushort SystemConversionGain
        {
            get
            {
                // Adding 0.5 before the int cast rounds non-negative products to nearest. 450 × 1
                // × 1 gives 450, and a product of 0.3 gives 0, which is then raised to 1 so
                // callers never divide by zero.
                int systemConversionGain = (int)(ConversionGain * PickOffTeeGain * FilterGain + 0.5);
                return systemConversionGain < 1 ? (ushort)1 : (ushort)systemConversionGain;
            }
            // Works backwards to the base ConversionGain. With FilterGain 1 and PickOffTeeGain 1,
            // setting 900 stores 900. The value is also saved under the current Wavelength.
            set
            {
                ConversionGain = (value / FilterGain) / PickOffTeeGain;
                // Limits the stored base gain to 9999. The ConversionGain parameter is read back
                // here, so it already holds a whole number.
                if (ConversionGain > 9999)
                {
                    ConversionGain = 9999;
                }
                SetConversionGain(Wavelength, ConversionGain);
                // SystemConversionGainをZeroCenterにも適応したい
                ScopeUtility.ExecuteActionWithoutLock(AutoScaleTaskUpdateParameterLock, () =>
                {
                    // Reading each value through the getter and writing it back re-quantises the
                    // firmware YOffset and YScale using the new SystemConversionGain just
                    // computed.
                    ScaleOffset = ScaleOffset;
                    Scale = Scale;
                });
            }
        }

        /// <summary>
        /// One stored responsivity per wavelength, filled and selected in the same way as the
        /// conversion gains.
        /// </summary>
        public double Responsivity850nm
        {
            get;
            set;
        }

        public double Responsivity850nmSMF
        {
            get;
            set;
        }

        public double Responsivity850nmSMFVCSEL
        {
            get;
            set;
        }

        public double Responsivity1310nm
        {
            get;
            set;
        }

        public double Responsivity1550nm
        {
            get;
            set;
        }

        public double ResponsivitySMFUser
        {
            get;
            set;
        }

        public double ResponsivitySMFUser2
        {
            get;
            set;
        }

        public double ResponsivitySMFUser3
        {
            get;
            set;
        }

        public double ResponsivitySMFUser4
        {
            get;
            set;
        }

        public double ResponsivityMMFUser
        {
            get;
            set;
        }

        public double ResponsivityMMFUser2
        {
            get;
            set;
        }

        public double ResponsivityMMFUser3
        {
            get;
            set;
        }

        public double ResponsivityMMFUser4
        {
            get;
            set;
        }

        /// <summary>
        /// Same 13-wavelength dispatch as SetConversionGain. Unknown wavelengths are ignored.
        /// </summary>
        public void SetResponsivity(Scope.Wavelength wavelength, double value)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    Responsivity850nmSMF = value;
                    break;
                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    Responsivity850nmSMFVCSEL = value;
                    break;
                case Scope.Wavelength.Wavelength1310nm:
                    Responsivity1310nm = value;
                    break;
                case Scope.Wavelength.Wavelength1550nm:
                    Responsivity1550nm = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser:
                    ResponsivitySMFUser = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser2:
                    ResponsivitySMFUser2 = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser3:
                    ResponsivitySMFUser3 = value;
                    break;
                case Scope.Wavelength.WavelengthSMFUser4:
                    ResponsivitySMFUser4 = value;
                    break;
                case Scope.Wavelength.Wavelength850nm:
                    Responsivity850nm = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser:
                    ResponsivityMMFUser = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser2:
                    ResponsivityMMFUser2 = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser3:
                    ResponsivityMMFUser3 = value;
                    break;
                case Scope.Wavelength.WavelengthMMFUser4:
                    ResponsivityMMFUser4 = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns NaN for wavelengths outside the 13 handled.
        /// </summary>
        public double GetResponsivity(Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    return Responsivity850nmSMF;
                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    return Responsivity850nmSMFVCSEL;
                case Scope.Wavelength.Wavelength1310nm:
                    return Responsivity1310nm;
                case Scope.Wavelength.Wavelength1550nm:
                    return Responsivity1550nm;
                case Scope.Wavelength.WavelengthSMFUser:
                    return ResponsivitySMFUser;
                case Scope.Wavelength.WavelengthSMFUser2:
                    return ResponsivitySMFUser2;
                case Scope.Wavelength.WavelengthSMFUser3:
                    return ResponsivitySMFUser3;
                case Scope.Wavelength.WavelengthSMFUser4:
                    return ResponsivitySMFUser4;
                case Scope.Wavelength.Wavelength850nm:
                    return Responsivity850nm;
                case Scope.Wavelength.WavelengthMMFUser:
                    return ResponsivityMMFUser;
                case Scope.Wavelength.WavelengthMMFUser2:
                    return ResponsivityMMFUser2;
                case Scope.Wavelength.WavelengthMMFUser3:
                    return ResponsivityMMFUser3;
                case Scope.Wavelength.WavelengthMMFUser4:
                    return ResponsivityMMFUser4;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// Set to 1.0 by Initialize, and private to this class. It multiplies into
        /// SystemConversionGain and divides in its setter.
        /// </summary>
        public double FilterGain
        {
            get;
            private set;
        }

        public double FilterExRCorrectionFactor
        {
            get;
            set;
        }

        /// <summary>
        /// The stored factor divided by 10000. For example, 150 gives 0.015.
        /// </summary>
        public double FilterExtinctionRatioCorrectionFactor
        {
            get
            {
                return FilterExRCorrectionFactor / 100.0 / 100.0;
            }
        }

        public double FilterExRPowerCorrectionFactor
        {
            get;
            set;
        }

        /// <summary>
        /// Same divide-by-10000 scaling as the extinction ratio factor, applied to the power
        /// correction factor.
        /// </summary>
        public double FilterExtinctionRatioPowerCorrectionFactor
        {
            get
            {
                return FilterExRPowerCorrectionFactor / 100.0 / 100.0;
            }
        }

        public OECorrection OECorrection
        {
            get;
            set;
        }

        /// <summary>
        /// Always false for channels that are not optical. An optical channel needs calibration
        /// when its OE correction is uncalibrated or was made for a different fiber type. On 60 GHz
        /// scopes the 600 kHz state must also pass both checks.
        /// </summary>
        public bool OECalibrationNeeded
        {
            get
            {
                bool result;
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    result = (this.IsOptical && !this.OECorrection.State.Calibrated)
                        || (this.IsOptical && this.OECorrection.State.ConnectorType != this.Fiber)
                        || (this.IsOptical && !this.OECorrection.State600kHz.Calibrated)
                        || (this.IsOptical && this.OECorrection.State600kHz.ConnectorType != this.Fiber);
                }
                else
                {
                    result = (this.IsOptical && !this.OECorrection.State.Calibrated)
                        || (this.IsOptical && this.OECorrection.State.ConnectorType != this.Fiber);
                }
                return result;
            }
        }

        /// <summary>
        /// フィルタを適用しない時の残留DCオフセット
        /// </summary>
        /// <param name="filterParameter">フィルタタイプ</param>
        public double GetRemainOffset(FilterParameter filterParameter)
        {
            // Digital filters have no OE correction entry of their own, so the based analog filter
            // is looked up instead. Analog filters are used directly.
            Scope.Filter filter = filterParameter.Filter;
            if (IsDigitalFilter(filter))
            {
                filter = GetBasedFilter(filterParameter);
            }

            double offset;
            // The table choice follows channel A's sampling rate even when this instance is
            // another channel. GetSampingRateTypeFunc must be assigned before this runs.
            Scope.SamplingRateType ch1SamplingRate = this.GetSampingRateTypeFunc.Invoke(Scope.Channel.A);
            if (ScopeOptionManager.Instance.Is60GHzScope && ch1SamplingRate == Scope.SamplingRateType.Samples600k)
            {
                // Converts to display units the same way as RemoveGain. A RemainDCOffset of 5 at
                // gain 500 gives 5 × 1000 / 500 = 10.
                offset = OECorrection.Data600kHz[filter].RemainDCOffset * 1000 / this.SystemConversionGain;
            }
            else
            {
                offset = OECorrection.Data[filter].RemainDCOffset * 1000 / this.SystemConversionGain;
            }

            return offset;
        }
        /// <summary>
        /// フィルタを適用しない時の残留DCオフセット
        /// </summary>
        /// <param name="filter">フィルタタイプ</param>
        public double GetRemainOffset(Scope.Filter filter)
        {
            // Wraps a bare filter into a FilterParameter, whose bandwidth comes from that type's
            // constructor.
            var tmpFilterParameter = new FilterParameter(filter);
            return GetRemainOffset(tmpFilterParameter);
        }


        /// <summary>
        /// Initialize points these at this instance's own methods. Other code can swap in different
        /// implementations through these fields.
        /// </summary>
        public Func<FilterParameter, double> CalcRemainOffsetFunc;  // 設計誌化対応
        public Func<Scope.Channel, Scope.SamplingRateType> GetSampingRateTypeFunc;  // 設計誌化対応

        /// <summary>
        /// フィルタを適用しない時の残留増幅器ノイズ
        /// </summary>
        /// <param name="filterParameter">フィルタタイプ</param>
        /// <param name="averageCount">平均化サンプル数</param>
        /// <returns>残留ノイズ。ただし、リニアスケールで測定したもの。</returns>
        public double GetScopeNoiseAfterFilterWithoutAtt(FilterParameter filterParameter, int averageCount)
        {
            // Unlike GetRemainOffset, this always looks up the based filter. That makes no
            // difference for analog filters, which GetBasedFilter returns unchanged.
            Scope.Filter filter = GetBasedFilter(filterParameter);

            double noise;
            Scope.SamplingRateType ch1SamplingRate = this.GetSampingRateTypeFunc.Invoke(Scope.Channel.A);
            if (ScopeOptionManager.Instance.Is60GHzScope && ch1SamplingRate == Scope.SamplingRateType.Samples600k)
            {
                // Residual noise is converted to display units and divided by the square root of
                // the averaging count, so 4 averages halve it. averageCount must be at least 1,
                // because 0 divides by zero.
                noise = OECorrection.Data600kHz[filter].ResidualNoise * 1000 / this.SystemConversionGain / Math.Sqrt(averageCount);
            }
            else
            {
                noise = OECorrection.Data[filter].ResidualNoise * 1000 / this.SystemConversionGain / Math.Sqrt(averageCount);
            }
            // With noise coefficients enabled and a real filter, digital filters use the
            // precomputed FilteredScopeNoise, divided by the averaging root and by the external
            // attenuation gain. Analog filters keep the table value.
            if (this.NoiseCoefficientMode != Scope.NoiseCoefficientMode.OFF && filterParameter.Filter != Scope.Filter.NoFilter)
            {
                if (IsDigitalFilter(filterParameter.Filter))
                {
                    return this.DigitalFilters[filterParameter.Filter].FilteredScopeNoise / Math.Sqrt(averageCount) / ExternalAttenuationGain;
                }

                return noise;
            }
            else
            {
                // Applies only when a digital filter runs over a different analog filter. The
                // noise is scaled by the RMS magnitude of the digital taps' spectrum. With noise
                // coefficients on and NoFilter selected, this branch is reached but the filter
                // equals its base, so nothing changes.
                if (filterParameter.Filter != filter)
                {
                    // 使用しているタップを取っておく
                    IFilterTaps usingTaps = this.DigitalFilters[filterParameter.Filter].Taps;

                    Complex[] dft = ScopeMathFunction.FFT(usingTaps.Taps);
                    // Averages over the positive-frequency bins without DC. For 5 taps, half is 3,
                    // so bins 1 and 2 are summed and divided by 2.
                    int half = (usingTaps.Taps.Length + 1) / 2;

                    double total = 0;
                    for (int i = 1; i < half; i++)
                    {
                        total += Math.Pow(dft[i].Magnitude, 2);
                    }

                    double ratio = Math.Sqrt(total / (half - 1));
                    noise *= ratio;
                }
            }

            return noise;
        }
        /// <summary>
        /// フィルタを適用しない時の残留増幅器ノイズ
        /// </summary>
        /// <param name="filter">フィルタタイプ</param>
        /// <param name="averageCount">平均化サンプル数</param>
        /// <returns>残留ノイズ。ただし、リニアスケールで測定したもの。</returns>
        public double GetScopeNoiseAfterFilterWithoutAtt(Scope.Filter filter, int averageCount)
        {
            // Bare-filter wrapper, with the bandwidth left to the FilterParameter constructor.
            var tmpFilterParameter = new FilterParameter(filter);
            return GetScopeNoiseAfterFilterWithoutAtt(tmpFilterParameter, averageCount);
        }

        /// <summary>
        /// Assigned to GetScopeNoiseAfterFilterWithoutAtt in Initialize.
        /// </summary>
        public Func<FilterParameter, int, double> CalcScopeNoiseAfterFilterWithoutAttFunc; // 設計誌化対応

        // TDECQ中にスコープノイズを上書きで使用する値を設定する内容変数
        public double UseSpecificScopeNoise_TDECQ{ get; set; }

        /// <summary>
        /// フィルター、フィルター補正を適応しない時の残留増幅器ノイズ
        /// 増幅器はデジタルフィルター倍数
        /// </summary>
        /// <param name="filterParameter">フィルタータイプ</param>
        /// <param name="averageCount">平均化サンプル数</param>
        /// <returns>残留ノイズ。ただし、リニアスケールで測定したもの。</returns>
        public double GetScopeNoiseBeforeCeqWithoutAtt(FilterParameter filterParameter, double dataRateHz, double nyquistFreq, int averageCount)
        {
            // Starts from the filtered residual noise. Without fiber emulation, that value is
            // returned as is.
            double noise = GetScopeNoiseAfterFilterWithoutAtt(filterParameter, averageCount);

            if (FiberEmulationFilterEnable == false)
            {
                return noise;
            }

            // 補正有りバージョン
            // カイフィルタ部分とそうでない部分を生成する

            double[] kaiGain;

            // For this filter the 1024-bin power response is assembled from measured corrections,
            // the digital taps' spectrum and Bessel ratios. For every other filter, a fourth-order
            // Bessel at the filter bandwidth is used.
            if (filterParameter.Filter == Scope.Filter.Ethernet400GbE4SMF)
            {
                double passedFrequency = DigitalFilters[filterParameter.Filter].PassedFrequency;
                IFilterTaps taps = DigitalFilters[filterParameter.Filter].Taps;

                // The taps are centred in a 2048-point buffer starting at 1024 minus half their
                // length. A 21-tap filter fills indexes 1014 to 1034, and the rest stays zero.
                double[] tapsFreq = new double[2048];
                for (int i = 0; i < taps.Taps.Length; i++)
                {
                    tapsFreq[1024 - taps.Taps.Length / 2 + i] = taps.Taps[i];
                }
                Complex[] referenceEqualizerFilterResponse = ScopeMathFunction.FFT(tapsFreq);

                // Two fourth-order Bessel gains: one at the based analog filter's bandwidth and
                // one at this filter's bandwidth. Their ratio rescales measured corrections beyond
                // the pass band.
                double correctionBandwidthBase = GetFilterBandwidthReserved(GetBasedFilter(filterParameter), Fiber);
                double[] correctionFilterBase = ScopeMathFunction.CreateBesselFilter(4, nyquistFreq, correctionBandwidthBase, 1024).Gain;

                double correctionBandwidth = GetFilterBandwidth(filterParameter, Fiber);
                double[] correctionFilter = ScopeMathFunction.CreateBesselFilter(4, nyquistFreq, correctionBandwidth, 1024).Gain;

                // 補正をかける部分とかけない部分
                SerializeList<double> kaiCorrection = FilterCorrectionTable[Fiber].Gain[GetBasedFilter(filterParameter)];

                // Bin i lies at nyquistFreq / 1024 × i. Below PassedFrequency the tap response is
                // used, above it the Bessel ratio is used, and measured dB corrections are applied
                // where the table has an entry for that bin.
                kaiGain = new double[1024];
                for (int i = 0; i < 1024; i++)
                {
                    double freq = nyquistFreq / 1024 * i;
                    if (freq < passedFrequency && i < kaiCorrection.Count)
                    {
                        // The correction is in dB and becomes a power factor through 10^(dB/10). A
                        // value of 3 dB multiplies the squared tap response by about 2.
                        kaiGain[i] = Math.Pow(10, kaiCorrection[i] / 10) * Math.Pow(referenceEqualizerFilterResponse[i].Real, 2);
                    }
                    else if (i < kaiCorrection.Count)
                    {
                        kaiGain[i] = Math.Pow(10, kaiCorrection[i] / 10) * Math.Pow(correctionFilter[i] / correctionFilterBase[i], 2);
                    }
                    else if (freq < passedFrequency)
                    {
                        kaiGain[i] = Math.Pow(correctionFilterBase[i], 2) * Math.Pow(referenceEqualizerFilterResponse[i].Real, 2);
                    }
                    else
                    {
                        kaiGain[i] = Math.Pow(correctionFilter[i], 2);
                    }
                }
            }
            else
            {
                // Squares the Bessel gains to get a power response across 1024 bins.
                double correctionBandwidth = GetFilterBandwidth(filterParameter, Fiber);
                kaiGain = ScopeMathFunction.CreateBesselFilter(4, nyquistFreq, correctionBandwidth, 1024).Gain
                            .Select(x => Math.Pow(x, 2)).ToArray();
            }
                        
            // The emphasis filter is a fourth-order Bessel at FiberEmulationFilterRate GHz. Its
            // squared gain weights each bin of the received-signal power.
            double[] emphasisGain = ScopeMathFunction.CreateBesselFilter(4, nyquistFreq, FiberEmulationFilterRate * 1e9, 1024).Gain;

            var emphasizedMerged = new double[1024];
            for (int i = 0; i < 1024; i++)
            {
                emphasizedMerged[i] = kaiGain[i] * Math.Pow(emphasisGain[i], 2);
            }

            // The share of received power that passes the emphasis filter. An emphasis gain of 1
            // in every bin gives a factor of 1 and leaves the noise unchanged.
            double noiseFromReceivedSignal = emphasizedMerged.Sum() / kaiGain.Sum();

            return noise * noiseFromReceivedSignal;
        }

        /// <summary>
        /// Assigned to GetScopeNoiseBeforeCeqWithoutAtt in Initialize.
        /// </summary>
        public Func<FilterParameter, double, double, int, double> CalcScopeNoiseBeforeCeqWithoutAttFunc;//設計誌化対応

        /// <summary>
        /// Marks only the equalizer-on cache slot stale, because tap changes do not affect the
        /// unequalized noise.
        /// </summary>
        public void Event_UpdateEqualizer()
        {
            m_updateFlag[(int)Scope.ReferenceEqualizer.On] = true;
        }

        /// <summary>
        /// フィルターを更新する際に呼び出す
        /// </summary>
        public void Event_UpdateDigitalFilter()
        {
            // A filter change affects both slots, so both are marked stale.
            m_updateFlag[(int)Scope.ReferenceEqualizer.Off] = true;
            m_updateFlag[(int)Scope.ReferenceEqualizer.On] = true;
        }

        /// <summary>
        /// 配列の末尾以降を指定区間分空白部分を埋める
        /// </summary>
        /// <param name="data">拡張する前のデータ</param>
        /// <param name="newSize">拡張後の配列の要素数</param>
        /// <param name="setData">拡張的に代入する値</param>
        /// <returns>拡張した配列</returns>
        public T[] ExtendArray<T>(T[] data, int newSize, T setData)
        {
            // Clones the input, so the caller's array is not changed. A newSize smaller than the
            // input truncates it, and in that case the fill loop does nothing.
            int oldSize = data.Length;
            T[] extended = (T[])data.Clone();
            Array.Resize(ref extended, newSize);

            for (int i = oldSize; i < newSize; i++)
            {
                extended[i] = setData;
            }
            return extended;
        }

        // 生成済みのスコープノイズをキャッシュする
        protected double[] m_scopeNoiseWithFiltered = new double[2];

        // 生成フラグ
        protected bool[] m_updateFlag = new bool[2];

        /// <summary>
        /// Results are cached per equalizer state only. Changing filterParameter does not trigger a
        /// recompute unless an Event_Update method has marked the slot stale. The cache holds the
        /// value before averaging, so each call divides by its own averageCount.
        /// </summary>
        public double GetScopeNoiseWithFilters(FilterParameter filterParameter, ScopeModel model, Scope.ReferenceEqualizer equalizer, int averageCount)
        {
            // TDECQ計算用の特殊値により上書きされている場合
            if (!double.IsNaN(model.Data[this.Channel].UseSpecificScopeNoise_TDECQ))
            {
                // A non-NaN TDECQ override on the model's channel data replaces the cache and is
                // returned without the averaging division. Later cache hits on that slot do divide
                // it by the averaging root.
                m_scopeNoiseWithFiltered[(int)equalizer] = model.Data[this.Channel].UseSpecificScopeNoise_TDECQ;
                m_updateFlag[(int)equalizer] = false;
                return model.Data[this.Channel].UseSpecificScopeNoise_TDECQ;

            }

            // キャッシュ取得呼び出しの場合
            if (m_updateFlag[(int)equalizer] == false)
            {
                // On a cache hit, only the averaging division is applied. Four averages halve the
                // cached value.
                return m_scopeNoiseWithFiltered[(int)equalizer] / Math.Sqrt(averageCount);
            }

            bool isEqualizerOn = equalizer == Scope.ReferenceEqualizer.On;

            double scopeNoiseWithFilters;

            // The noise-coefficient mode is read from the model's channel data, not from this
            // instance's own property.
            if (model.Data[this.Channel].NoiseCoefficientMode == Scope.NoiseCoefficientMode.OFF)
            {
                scopeNoiseWithFilters = GetScopeNoiseWithFilters_Normal(filterParameter, model, equalizer);
                // DJやフィルターの考慮
                {
                    // Ceq is in dB. A Ceq of 3 makes eqError about 2, which halves the noise.
                    double eqError = Math.Pow(10, (model.Result[this.Channel][equalizer].Items[Scope.MeasurementItemType.Ceq].Current) / 10);
                    scopeNoiseWithFilters = scopeNoiseWithFilters / eqError;
                }
            }
            else
            {
                // Precomputed values are used only when the filter object has
                // ReduceScopeNoiseTaps. Otherwise the method falls back to the tap-based
                // calculation with the same Ceq division.
                DigitalFilter digitalFilter = model.Data[this.Channel].DigitalFilters[filterParameter.Filter];
                if (digitalFilter != null && digitalFilter.ReduceScopeNoiseTaps != null)
                {
                    scopeNoiseWithFilters =
                        isEqualizerOn ?
                        digitalFilter.BeforeEqualizerScopeNoise :
                        digitalFilter.FilteredScopeNoise;
                }
                else
                {
                    // LUTが生成されていないなら、通常通りスコープノイズを計算する
                    scopeNoiseWithFilters = GetScopeNoiseWithFilters_Normal(filterParameter, model, equalizer);
                    // DJやフィルターの考慮
                    {
                        double eqError = Math.Pow(10, (model.Result[this.Channel][equalizer].Items[Scope.MeasurementItemType.Ceq].Current) / 10);
                        scopeNoiseWithFilters = scopeNoiseWithFilters / eqError;
                    }
                }
            }

            // Stores the value before averaging and clears the stale flag, so the next calls for
            // this equalizer state return the cache.
            m_scopeNoiseWithFiltered[(int)equalizer] = scopeNoiseWithFilters;
            m_updateFlag[(int)equalizer] = false;

            scopeNoiseWithFilters = scopeNoiseWithFilters / Math.Sqrt(averageCount);
            return scopeNoiseWithFilters;
        }

        /// <summary>
        /// Scales residual noise by the RMS gain of the digital filter spectrum, times the
        /// equalizer spectra when the equalizer is on. All spectra share a length of at least 512
        /// bins.
        /// </summary>
        private double GetScopeNoiseWithFilters_Normal(FilterParameter filterParameter, ScopeModel model, Scope.ReferenceEqualizer equalizer)
        {
            bool isEqualizerOn = equalizer == Scope.ReferenceEqualizer.On;

            // Starting length for every spectrum. It grows to fit the digital filter's taps times
            // their spacing, or the longest equalizer tap list.
            int maxTapSize = 512;

            double scopeNoiseWithFilters = 0;
            Scope.Filter filter = GetBasedFilter(filterParameter);
            // Uses the same channel-A sampling-rate choice as the other noise helpers, then
            // applies the model's external attenuation gain.
            Scope.SamplingRateType ch1SamplingRate = this.GetSampingRateTypeFunc.Invoke(Scope.Channel.A);
            if (ScopeOptionManager.Instance.Is60GHzScope && ch1SamplingRate == Scope.SamplingRateType.Samples600k)
            {
                scopeNoiseWithFilters = OECorrection.Data600kHz[filter].ResidualNoise * 1000 / this.SystemConversionGain;
            }
            else
            {
                scopeNoiseWithFilters = OECorrection.Data[filter].ResidualNoise * 1000 / this.SystemConversionGain;
            }
            scopeNoiseWithFilters = scopeNoiseWithFilters * model.Data[this.Channel].ExternalAttenuationGain;

            IFilterTaps digitalFilterTaps = null;
            if (IsDigitalFilter(filterParameter.Filter))
            {
                digitalFilterTaps = DigitalFilters[filterParameter.Filter].Taps;

                // Taps are spaced TapSpace samples apart, so a 64-tap filter with spacing 8 needs
                // at least 512 bins.
                int maxTapSizeByDigitalFilter = digitalFilterTaps.Taps.Length * digitalFilterTaps.TapSpace;

                if (maxTapSize < maxTapSizeByDigitalFilter)
                {
                    maxTapSize = maxTapSizeByDigitalFilter;
                }
            }

            List<IFilterTaps> equalizerTaps = null;
            if (isEqualizerOn)
            {
                // The model supplies the equalizer taps for this channel. Each set may have its
                // own spacing.
                equalizerTaps = model.GetEqualizedFilter(Channel);

                foreach (IFilterTaps taps in equalizerTaps)
                {
                    if (maxTapSize < taps.Taps.Length)
                    {
                        maxTapSize = taps.Taps.Length;
                    }
                }
            }

            // フィルター（デジタルフィルター倍数補正）
            double[] digitalFilterGain = new double[maxTapSize];
            // The default of 1 in every bin makes the digital factor neutral for analog filters.
            for (int i = 0; i < maxTapSize; i++)
            {
                digitalFilterGain[i] = 1.0;
            }

            if (IsDigitalFilter(filterParameter.Filter))
            {
                // For digital filters the array is reset to zeros and filled from the FFT only
                // when the based filter differs. If the based filter is the same, the gains stay
                // at zero and the final correction is 0.
                digitalFilterGain = new double[maxTapSize];

                if (filterParameter.Filter != filter)
                {
                    Complex[] digitalFilterDFT;
                    {
                        // Zero-pads the taps to maxTapSize before the FFT, so the digital filter's
                        // spectrum has one magnitude per bin.
                        double[] digitalFilterArray = ExtendArray<double>(digitalFilterTaps.Taps, maxTapSize, 0.0);
                        digitalFilterDFT = ScopeMathFunction.FFT(digitalFilterArray);
                    }

                    for (int i = 0; i < maxTapSize; i++)
                    {
                        digitalFilterGain[i] = digitalFilterDFT[i].Magnitude;
                    }
                }
            }

            // 等化器
            List<double[]> equalizerGain = new List<double[]>();
            if (isEqualizerOn)
            {
                foreach (var taps in equalizerTaps)
                {
                    // Each equalizer's spectrum length is maxTapSize divided by its tap spacing,
                    // rounded. With 512 bins and spacing 8, that is 64 bins.
                    int maxTapsSizePerInternalizer = (int)(maxTapSize / (double)taps.TapSpace + 0.5);
                    Complex[] equalizerFilter = ScopeMathFunction.FFT(ExtendArray<double>(taps.Taps, maxTapsSizePerInternalizer, 0.0));

                    double[] gain = new double[maxTapsSizePerInternalizer];

                    for (int i = 0; i < equalizerFilter.Length; i++)
                    {
                        gain[i] = equalizerFilter[i].Magnitude;
                    }
                    equalizerGain.Add(gain);
                }
            }

            // 最終出力
            double[] filteredGain = Enumerable.Repeat(1.0, maxTapSize).ToArray();

            // The loops below start at 1 to skip the DC bin. With the equalizer on, the combined
            // gain is squared. Equalizer spectra shorter than maxTapSize repeat by modulo, so with
            // 64 bins, bin 100 uses gain 36.
            double rangeMean = 0.0;
            // 1:DC(直流)を除く
            if (isEqualizerOn)
            {
                foreach (var gain in equalizerGain)
                {
                    for (int i = 1; i < maxTapSize; i++)
                    {
                        int gainIndex = i % gain.Length; // 等化器は使用タップ長が短いので、ループさせる
                        filteredGain[i] *= gain[gainIndex];
                    }
                }
                for (int i = 1; i < maxTapSize; i++)
                {
                    rangeMean += Math.Pow(filteredGain[i] * digitalFilterGain[i], 2);
                }
            }
            else
            {
                for (int i = 1; i < maxTapSize; i++)
                {
                    rangeMean += Math.Pow(digitalFilterGain[i], 2);
                }
            }
            // RMS over the non-DC bins. Gains of 1 in every bin give a factor of 1 and leave the
            // noise unchanged.
            double digitalSubFilterCorrection = Math.Sqrt(rangeMean / (maxTapSize - 1));


            scopeNoiseWithFilters = scopeNoiseWithFilters * digitalSubFilterCorrection;

            return scopeNoiseWithFilters;
        }
        /// <summary>
        /// Static variant that reads everything from the model's data for the given channel. It
        /// applies no digital filter, equalizer or averaging adjustment.
        /// </summary>
        public static double GetScopeNoiseBeforeFilter(ScopeModel model, Scope.Filter basedFilter, Scope.Channel channel)
        {
            double scopeNoise = 0;
            Scope.SamplingRateType ch1SamplingRate = model.GetSampingRateType(Scope.Channel.A);
            if (ScopeOptionManager.Instance.Is60GHzScope && ch1SamplingRate == Scope.SamplingRateType.Samples600k)
            {
                scopeNoise = model.Data[channel].OECorrection.Data600kHz[basedFilter].ResidualNoise * 1000;
            }
            else
            {
                scopeNoise = model.Data[channel].OECorrection.Data[basedFilter].ResidualNoise * 1000;
            }
            
            // The division by SystemConversionGain comes after the attenuation factor, matching
            // the other helpers' conversion to display units.
            scopeNoise = scopeNoise * model.Data[channel].ExternalAttenuationGain / model.Data[channel].SystemConversionGain;
            return scopeNoise;
        }

        public bool BeforeChannelMathMode
        {
            get;
            set;
        }

        public Scope.Port DebugMainPort
        {
            get;
            set;
        }

        /// <summary>
        /// Seeded in the constructor from the shared debug default. This class does nothing else
        /// with it.
        /// </summary>
        public int ReuseSamplinDataQueueMaxCount_Next
        {
            get;
            set;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// The order matters. ScopeInfo and Firmware must already be set. Wavelength is chosen
        /// before the stored gains are loaded and selected, and FilterGain is set before UIScale,
        /// which relies on SystemConversionGain. The delegate fields are assigned last.
        /// </summary>
        public void Initialize()
        {
            Delay = 0;

            Enabled = ScopeInfo != AppMngWrapper.ScopeInfo.None;
            BeforeChannelMathMode = ScopeInfo != AppMngWrapper.ScopeInfo.None;

            // MMF channels start at 850 nm, and every other channel type, electrical included,
            // starts at 1310 nm. Because the Wavelength setter writes to the firmware, Firmware
            // must be assigned before this runs.
            Wavelength = ScopeInfo == AppMngWrapper.ScopeInfo.OpticalMMF ? Scope.Wavelength.Wavelength850nm : Scope.Wavelength.Wavelength1310nm;

            MeasurementStateRequest = Scope.MeasurementStateRequest.None;

            MultiAutoScaleRunning = false;

            SignalType = Scope.SignalType.NRZ;
            // Persistency forces the limit type to Time and a range of 0.1 to 99, so the 10-second
            // limit set next is within range.
            AccumulationType = Scope.AccumulationType.Persistency;
            SamplingLimitType = Scope.SamplingLimitType.Time;
            SamplingLimitTime = 10.0;
            SamplingLimitSample = 10000000;
            SamplingLimitWaveform = 100;
            SamplingLimitPattern = GetParameter(ScopeParameterID.SamplingLimitPattern).GetDefaultValue();

            // Fills the per-wavelength tables from the correction file or the firmware, then
            // copies the current wavelength's values into ConversionGain, Responsivity and
            // FilterExRCorrectionFactor.
            InitializeConversionGainResponsivity();

            FilterGain = 1.0;

            OpticalPower = -7.00;

            ExtinctionRatioCorrectionEnabled = false;
            ExtinctionRatioCorrection = 0.00;

            UNUSE_LinearityOffsetCorrectionEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrectionEnabled).GetDefaultValue());
            UNUSE_LinearityOffsetCorrection = GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrection).GetDefaultValueDouble();


            AveragingEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.AveragingEnabled).GetDefaultValue());
            InterpolationMode = (Scope.SamplingInterpolationMode)GetParameter(ScopeParameterID.SamplingInterpolationMode).GetDefaultValue();
            AveragingSamplePerUI = (Scope.AveragingSamplePerUI)GetParameter(ScopeParameterID.AveragingSamplePerUI).GetDefaultValue();

            // The initial scale corresponds to 100 firmware units converted to display units with
            // the gain just established.
            UIScale = RemoveGain(100);

            DJScaleValue = GetParameter(ScopeParameterID.DJScaleValue).GetDefaultValueDouble();
            
            JitterManualCrossing = GetParameter(ScopeParameterID.JitterManualCrossing).GetDefaultValue();

            HistogramEstimatedRJPJHistogram = Convert.ToBoolean(GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetDefaultValue());
            JitterGraphUpdateRequest = false;

            ReferenceEqualizer = Convert.ToBoolean(GetParameter(ScopeParameterID.ReferenceEqualizer).GetDefaultValue());

            DisplayEqualizedWaveform = Convert.ToBoolean(GetParameter(ScopeParameterID.DisplayEqualizedWaveform).GetDefaultValue());

            TapCalculateSetting = (Scope.TapCalculateSetting)GetParameter(ScopeParameterID.TapCalculateSetting).GetDefaultValue();
            NumberOfPrecursors = GetParameter(ScopeParameterID.NumberOfPrecursors).GetDefaultValue();
            // NumberOfPrecursors is set first, so this setter can immediately clamp it to the new
            // tap count minus 1.
            EqualizerTapCount = GetParameter(ScopeParameterID.EqualizerTapCount).GetDefaultValue();
            EqualizerType = (Scope.EqualizerType)GetParameter(ScopeParameterID.EqualizerType).GetDefaultValue();

            FiberEmulationFilterEnable = Convert.ToBoolean(GetParameter(ScopeParameterID.FiberEmulationFilterEnable).GetDefaultValue());
            FiberEmulationFilterRate = GetParameter(ScopeParameterID.FiberEmulationFilterRate).GetDefaultValueDouble();
            // A saved noise-coefficient file supplies this channel's correction data and
            // coefficient. Otherwise the default coefficient is used and fresh correction data is
            // built from it.
            if (File.Exists(ScopeData.NoiseCoefficientFilePath))
            {
                NoiseCoefficientCorrectionData = NoiseCoefficients.LoadValidatedObjcet(ScopeData.NoiseCoefficientFilePath, this)[Channel];
                NoiseCoefficient = NoiseCoefficientCorrectionData.NoiseCoefficient;
            }
            else
            {
                NoiseCoefficient = GetParameter(ScopeParameterID.NoiseCoefficient).GetDefaultValueDouble();
                NoiseCoefficientCorrectionData = new NoiseCoefficientData(NoiseCoefficient);
            }
            NoiseCoefficientMode = (Scope.NoiseCoefficientMode)GetParameter(ScopeParameterID.NoiseCoefficientMode).GetDefaultValue();

            // Must follow EqualizerTapCount, because both methods loop over the current tap count.
            InitializeEqualizerTap();
            UpdateEqualizerTapParameterName();

            CTLEEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.CTLEEnabled).GetDefaultValue());
            DeEmbeddingEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.DeEmbeddingEnabled).GetDefaultValue());

            MaskTestEnabled = false;
            MaskMargin = 0;

            UserLabelString = string.Empty;
            UserLabelRectX = GetParameter(ScopeParameterID.UserLabelRectX).GetDefaultValue();
            UserLabelRectY = GetParameter(ScopeParameterID.UserLabelRectY).GetDefaultValue();

            // 設計誌化対応
            switch(Channel)
            {
                // Each of the four channels gets a fixed pair of colors: a lighter one for
                // equalized waveforms and a darker one for unequalized ones. Other Channel values
                // leave the colors unchanged.
                case Scope.Channel.A:
                    BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID = Scope.ColorID.Orange;
                    BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID = Scope.ColorID.Yellow;
                    break;
                case Scope.Channel.B:
                    BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID = Scope.ColorID.LightBlue;
                    BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID = Scope.ColorID.Blue;
                    break;
                case Scope.Channel.C:
                    BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID = Scope.ColorID.LightGreen;
                    BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID = Scope.ColorID.Green;
                    break;
                case Scope.Channel.D:
                    BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID = Scope.ColorID.Red;
                    BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID = Scope.ColorID.Pink;
                    break;
            }

            CalcRemainOffsetFunc = this.GetRemainOffset;  // 設計誌化対応
            CalcScopeNoiseAfterFilterWithoutAttFunc = this.GetScopeNoiseAfterFilterWithoutAtt;  // 設計誌化対応
            CalcScopeNoiseBeforeCeqWithoutAttFunc = this.GetScopeNoiseBeforeCeqWithoutAtt;  // 設計誌化対応
            // NaN means no TDECQ override, so GetScopeNoiseWithFilters computes noise normally.
            UseSpecificScopeNoise_TDECQ = double.NaN;
        }

        /// <summary>
        /// Adjusts the SamplingLimitTime parameter's limits whenever the accumulation type changes,
        /// and moves the current value into the new range.
        /// </summary>
        void UpdateParameterSamplingLimitTime()
        {
            ScopeParameter targetParameter = GetParameter(ScopeParameterID.SamplingLimitTime);

            if (AccumulationType == Scope.AccumulationType.Persistency)
            {
                // Persistency allows only a time limit, from 0.1 to 99 in steps of 1. A value
                // above 99 is lowered to 99, and one below 0.1 is left as is.
                SamplingLimitType = Scope.SamplingLimitType.Time;

                targetParameter.SetMinDouble(0.1);
                targetParameter.SetMaxDouble(99);
                targetParameter.Increment = 1;

                if (targetParameter.GetValueDouble() > targetParameter.GetMaxDouble())
                {
                    targetParameter.SetValueDouble(targetParameter.GetMaxDouble());
                }
            }
            else
            {
                targetParameter.SetMinDouble(1);
                targetParameter.SetMaxDouble(99999);
                targetParameter.Increment = 10;

                // Other accumulation types use 1 to 99999 in steps of 10. A value below 1 is
                // raised to 1, and fractions are then dropped, so 0.5 becomes 1 and 12.7 becomes
                // 12.
                if (targetParameter.GetValueDouble() < targetParameter.GetMinDouble())
                {
                    targetParameter.SetValueDouble(targetParameter.GetMinDouble());
                }

                targetParameter.SetValueDouble(Math.Floor(targetParameter.GetValueDouble()));
            }
        }

        /// <summary>
        /// Converts decibels to a linear factor: power ratio (divide by 10) for optical, amplitude
        /// ratio (divide by 20) for electrical. Both 3 dB optical and 6 dB electrical give about
        /// 1.995.
        /// </summary>
        public double ExternalAttenuationGain
        {
            get
            {
                return IsOptical ?
                    Math.Pow(10.0, ( ExternalAttenuation / 10.0)) :
                    Math.Pow(10.0, ( ExternalAttenuation / 20.0));
            }
        }

         /// <summary>
         /// The firmware stores a short in hundredths. Optical values are halved on read and
         /// doubled on write, and electrical values have PickOffTeeAttenuation removed on read and
         /// added on write.
         /// </summary>
         public double ExternalAttenuation
         {
            get
            {
                // FW化対応 Deviceにまとめる
                short attenuation = this.Firmware[this.Channel].ExternalAttenuation;
                if (IsOptical)
                {
                    // A firmware value of 600 reads as 600 / 100 / 2 = 3 dB on an optical channel.
                    return attenuation / 100.0 / 2;
                }
                else
                {
                    return attenuation / 100.0 - PickOffTeeAttenuation;
                }
            }
            set
            {
                double attenuation = value;
                if (IsOptical)
                {
                    attenuation = attenuation * 2;
                }
                else
                {
                    attenuation = attenuation + PickOffTeeAttenuation;
                }
                // Together with the next line, this equals value × 100 + 0.5, which the short cast
                // truncates. That rounds non-negative values to the nearest hundredth. Optical 3
                // dB becomes 6, then 600.5, then 600.
                attenuation = (attenuation * 100.0 + 0.5) / 100.0;
                attenuation = attenuation * 100;
                // FW化対応 Deviceにまとめる
                this.Firmware[this.Channel].ExternalAttenuation = (short)attenuation;
            }
         }

        /// <summary>
        /// Electrical channels always report SMF. Optical channels decide by wavelength, which
        /// selects the NoFilter bandwidth and the FilterCorrectionTable entry.
        /// </summary>
        public Scope.OEInputConnectorType Fiber
        {
            get
            {
                if (IsOptical)
                {
                    return ScopeExtension.IsMMF(Wavelength) ? Scope.OEInputConnectorType.MMF : Scope.OEInputConnectorType.SMF;
                }
                else
                {
                    return Scope.OEInputConnectorType.SMF;
                }
            }
        }
        /// <summary>
        /// スコープ起動時に、過去の波長条件の情報を読み込む。
        /// </summary>
        public void InitializeConversionGainResponsivity()
        {
            // A correction file that is missing or fails to load in any way falls back to the
            // values held in the firmware. Either way, the current wavelength's values are
            // selected afterwards.
            if (File.Exists(ScopeData.WavelengthCorrectionFilePath))
            {
                try
                {
                    UpdateFactorValuesWavelengthFromFile();
                }
                catch
                {
                    UpdateFactorValuesWavelength();
                }
            }
            else
            {
                UpdateFactorValuesWavelength();
            }

            UpdateConditionWavelength();
        }

        /// <summary>
        /// Copies every wavelength's conversion gain and responsivity from the firmware into the
        /// per-wavelength properties, replacing any file-loaded values.
        /// </summary>
        public void UpdateFactorValuesWavelength()
        {
            foreach (var wavelength in Scope.WavelengthArray)
            {
                // デバイスから取得した値を書き込む
                SetConversionGain(wavelength, Firmware[Channel].GetConversionGain(wavelength));
                SetResponsivity(wavelength, Firmware[Channel].GetResponsivity(wavelength));
            }
        }

        public void UpdateFactorValuesWavelengthFromFile()
        {
            // The loader receives Firmware. Entries that are zero or NaN fall back to the firmware
            // value one by one, so a partly filled file still yields a complete set.
            var wavelengthCorrectionData = ChannelWavelengthCorrections.LoadValidatedObjcet(
                ScopeData.WavelengthCorrectionFilePath, Firmware);

            foreach (var wavelength in Scope.WavelengthArray)
            {
                // 対象ファイルか保存された値を書き込む
                // 但し、ゼロ値だった場合は、EFPA側のデータを参照する(設計誌化前の物を折衷)
                if(wavelengthCorrectionData[Channel][wavelength].ConversionGain.Equals(0.0)
                    || double.IsNaN(wavelengthCorrectionData[Channel][wavelength].ConversionGain))
                {
                    SetConversionGain(wavelength, Firmware[Channel].GetConversionGain(wavelength));
                }
                else
                {
                    SetConversionGain(wavelength, wavelengthCorrectionData[Channel][wavelength].ConversionGain);
                }

                if (wavelengthCorrectionData[Channel][wavelength].Responsivity.Equals(0.0)
                    || double.IsNaN(wavelengthCorrectionData[Channel][wavelength].Responsivity))
                {
                    SetResponsivity(wavelength, Firmware[Channel].GetResponsivity(wavelength));
                }
                else
                {
                    SetResponsivity(wavelength, wavelengthCorrectionData[Channel][wavelength].Responsivity);
                }
            }

            // Set only on this file path. When the file is missing or fails to load, this keeps
            // its earlier value.
            WavelengthCorrections = wavelengthCorrectionData[Channel];
        }

        /// <summary>
        /// 波長とConversionGain、Responsivityの値を紐づけて、デバイスから取得した値を書き込む
        /// </summary>
        /// <param name="wavelength"></param>
        public void UpdateFactorValuesWavelength(Scope.Wavelength wavelength)
        {
            // Refreshes a single wavelength from the firmware and leaves the others untouched.
            SetConversionGain(wavelength, Firmware[Channel].GetConversionGain(wavelength));
            SetResponsivity(wavelength, Firmware[Channel].GetResponsivity(wavelength));
        }

        /// <summary>
        /// Activates the stored values for the current Wavelength. The Responsivity setter forwards
        /// its value to the firmware, while ConversionGain and its int storage stay in the table.
        /// </summary>
        public void UpdateConditionWavelength()
        {
            ConversionGain = GetConversionGain(Wavelength);
            Responsivity = GetResponsivity(Wavelength);
            FilterExRCorrectionFactor = Firmware[Channel].ExtinctionRatioFilterCorrection;
        }

        public WavelengthCorrectionDatas WavelengthCorrections { get; set; }


        /// <summary>
        /// < numberOfPrecursors < tapCount に保つ。
        /// </summary>
        private void UpdateParameterNumberOfPrecursors()
        {
            // The precursor maximum follows the tap count. With 5 taps the maximum becomes 4, and
            // a stored value of 6 is lowered to 4.
            ScopeParameter xParameter = GetParameter(ScopeParameterID.NumberOfPrecursors);
            xParameter.SetMax(EqualizerTapCount - 1);
            if (xParameter.GetMax() < xParameter.GetValue())
            {
                xParameter.SetValue((int)xParameter.GetMax());
            }
        }

        /// <summary>
        /// 全てのタップのパラメーター名を更新する。
        /// </summary>
        public void UpdateEqualizerTapParameterName()
        {
            // Names run in reverse. With 5 taps, parameter EqualizerTap5 is named Tap1 and
            // EqualizerTap1 is named Tap5. This relies on the tap IDs being consecutive from
            // EqualizerTap1.
            int tapCount = EqualizerTapCount;

            for (int i = 1; i <= tapCount; i++)
            {
                int x = (tapCount - i);
                ScopeParameterID id = ScopeParameterID.EqualizerTap1 + x;
                var parameter = GetParameter(id);
                parameter.Name = "Tap" + i.ToString();
            }
        }

        /// <summary>
        /// 中央のタップだけ1、後はゼロに初期化する。
        /// </summary>
        public void InitializeEqualizerTap()
        {
            int tapCount = EqualizerTapCount;
            // Picks the middle tap, 1-based, with the small epsilon pushing exact halves down. 5
            // taps give 3 and 4 taps give 2. Because the indexes are reversed, both cases set
            // parameter EqualizerTap3 to 1.
            int lastTapIndex1Origin = (int)((double)tapCount / 2 + 1 - 1e-10);

            for (int i = 1; i <= tapCount; i++)
            {
                double value = (i == lastTapIndex1Origin) ? 1 : 0;

                int x = (tapCount - i);
                ScopeParameterID id = ScopeParameterID.EqualizerTap1 + x;

                GetParameter(id).SetValueDouble(value);
            }
        }
       

        /// <summary>
        /// Maps Scope.TapIndex values to this channel's tap parameters and builds equalizer tap
        /// objects from them. It holds no tap values of its own.
        /// </summary>
        public class EqualizerTapIndexAccessor
        {
            ScopeChannelData Data { get; set; }

            public EqualizerTapIndexAccessor(ScopeChannelData data)
            {
                Data = data;
            }

            /// <summary>
            /// Reads and writes go straight to the owning channel's parameter table as doubles.
            /// </summary>
            public double this[Scope.TapIndex tapIndex]
            {
                set
                {
                    Data.GetParameter(ToParameterID(tapIndex)).SetValueDouble(value);
                }
                get
                {
                    return Data.GetParameter(ToParameterID(tapIndex)).GetValueDouble();
                }
            }

            /// <summary>
            /// Explicit one-to-one mapping for Tap1 through Tap21. Any other TapIndex value reaches
            /// the default and also returns EqualizerTap21.
            /// </summary>
            public ScopeParameterID ToParameterID(Scope.TapIndex tapIndex)
            {
                switch(tapIndex)
                {
                    case Scope.TapIndex.Tap1:
                        return ScopeParameterID.EqualizerTap1;
                    case Scope.TapIndex.Tap2:
                        return ScopeParameterID.EqualizerTap2;
                    case Scope.TapIndex.Tap3:
                        return ScopeParameterID.EqualizerTap3;
                    case Scope.TapIndex.Tap4:
                        return ScopeParameterID.EqualizerTap4;
                    case Scope.TapIndex.Tap5:
                        return ScopeParameterID.EqualizerTap5;
                    case Scope.TapIndex.Tap6:
                        return ScopeParameterID.EqualizerTap6;
                    case Scope.TapIndex.Tap7:
                        return ScopeParameterID.EqualizerTap7;
                    case Scope.TapIndex.Tap8:
                        return ScopeParameterID.EqualizerTap8;
                    case Scope.TapIndex.Tap9:
                        return ScopeParameterID.EqualizerTap9;
                    case Scope.TapIndex.Tap10:
                        return ScopeParameterID.EqualizerTap10;
                    case Scope.TapIndex.Tap11:
                        return ScopeParameterID.EqualizerTap11;
                    case Scope.TapIndex.Tap12:
                        return ScopeParameterID.EqualizerTap12;
                    case Scope.TapIndex.Tap13:
                        return ScopeParameterID.EqualizerTap13;
                    case Scope.TapIndex.Tap14:
                        return ScopeParameterID.EqualizerTap14;
                    case Scope.TapIndex.Tap15:
                        return ScopeParameterID.EqualizerTap15;
                    case Scope.TapIndex.Tap16:
                        return ScopeParameterID.EqualizerTap16;
                    case Scope.TapIndex.Tap17:
                        return ScopeParameterID.EqualizerTap17;
                    case Scope.TapIndex.Tap18:
                        return ScopeParameterID.EqualizerTap18;
                    case Scope.TapIndex.Tap19:
                        return ScopeParameterID.EqualizerTap19;
                    case Scope.TapIndex.Tap20:
                        return ScopeParameterID.EqualizerTap20;
                    case Scope.TapIndex.Tap21:
                        return ScopeParameterID.EqualizerTap21;
                    default:
                        return ScopeParameterID.EqualizerTap21;
                }
            }

            /// <summary>
            /// Collects EqualizerTapCount values by casting each array index to TapIndex. The tap
            /// spacing comes from the samples-per-UI of the current averaging phase factor. Each
            /// call builds a new object.
            /// </summary>
            public IFilterTaps MakeTap()
            {
                double[] taps = new double[Data.EqualizerTapCount];
                for(int i = 0; i < taps.Length; i++)
                {
                    taps[i] = this[(Scope.TapIndex)i];
                }
                
                return new FastCoherentEyeReferenceEqualizerTaps(taps, (int)Data.AveragingInterpolatePhaseFactor.SamplePerUI);
            }

            /// <summary>
            /// Builds the same result as MakeTap, freshly on every read, so changes to the tap
            /// parameters show up the next time it is read.
            /// </summary>
            public IFilterTaps Taps
            {
                get
                {
                    double[] taps = new double[Data.EqualizerTapCount];
                    for (int i = 0; i < taps.Length; i++)
                    {
                        taps[i] = this[(Scope.TapIndex)i];
                    }
                    return new FastCoherentEyeReferenceEqualizerTaps(taps, (int)Data.AveragingInterpolatePhaseFactor.SamplePerUI);
                }
            }
        }
        #endregion
    }
}
