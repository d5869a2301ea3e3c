/*
 * Holds the optical-channel and timebase settings that the application saves, as classes marked
 * both [Serializable] and as data contracts in the WaveForm.ApplicationName namespace.
 * OEChannelSaveSetting keeps one conversion gain and one responsivity per Scope.Wavelength value,
 * and routes reads and writes through four switch methods keyed on the wavelength. TimeSaveSetting
 * nests four sub-setting objects for rate, scale/offset, CRU and external CRU, each a flat set of
 * enum, number and flag properties. The DataMember Order values fix the element order when a
 * DataContractSerializer writes these objects, so they are part of the saved format.
 */
using System;
using System.Runtime.Serialization;
using CultureInfos = System.Globalization.CultureInfo;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Per-channel optical settings. The DataMember-marked properties form the data contract, and
    /// the per-wavelength gain and responsivity tables sit beside them, reached through
    /// GetConversionGain, SetConversionGain, GetResponsivity and SetResponsivity.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class OEChannelSaveSetting
    {
        /// <summary>
        /// Order fixes where this member's element appears in the written contract. The
        /// DataContractSerializer reads elements in that order, so renumbering or inserting members
        /// can stop values in existing saved files from being picked up.
        /// </summary>
        [DataMember(Order = 0)]
        public Scope.Wavelength InputConnector { get; set; }
        /// <summary>
        /// ConversionGain is a single serialized value kept apart from the per-wavelength table
        /// below; nothing in this class copies between it and GetConversionGain.
        /// </summary>
        [DataMember(Order = 1)]
        public double ConversionGain { get; set; }
        /// <summary>
        /// These properties form the per-wavelength gain table and carry no DataMember attribute,
        /// so a DataContractSerializer leaves them out of the contract. Only a formatter that walks
        /// the fields of a [Serializable] type stores them. Wavelength850nm and WavelengthSMF850nm
        /// map to different entries, ConversionGain850nm and ConversionGain850nmSMF.
        /// </summary>
        public double ConversionGain850nm { get; set; }
        public double ConversionGain850nmSMF { get; set; }        
        public double ConversionGain1310nm { get; set; }
        public double ConversionGain1550nm { get; set; }
        public double ConversionGainSMFUser { get; set; }
        public double ConversionGainMMFUser { get; set; }
        public double ConversionGain850nmSMFVCSEL { get; set; }
        public double ConversionGainSMFUser2 { get; set; }
        public double ConversionGainSMFUser3 { get; set; }
        public double ConversionGainSMFUser4 { get; set; }
        public double ConversionGainMMFUser2 { get; set; }
        public double ConversionGainMMFUser3 { get; set; }
        public double ConversionGainMMFUser4 { get; set; }
        /// <summary>
        /// Responsivity is likewise one serialized value, separate from the per-wavelength
        /// responsivity table that follows, which lacks DataMember attributes just as the gain
        /// table does.
        /// </summary>
        [DataMember(Order = 2)]
        public double Responsivity { get; set; }
        public double Responsivity850nm { get; set; }
        public double Responsivity850nmSMF { get; set; }
        public double Responsivity1310nm { get; set; }
        public double Responsivity1550nm { get; set; }
        public double ResponsivitySMFUser { get; set; }
        public double ResponsivityMMFUser { get; set; }
        public double Responsivity850nmSMFVCSEL { get; set; }
        public double ResponsivitySMFUser2 { get; set; }
        public double ResponsivitySMFUser3 { get; set; }
        public double ResponsivitySMFUser4 { get; set; }
        public double ResponsivityMMFUser2 { get; set; }
        public double ResponsivityMMFUser3 { get; set; }
        public double ResponsivityMMFUser4 { get; set; }
        [DataMember(Order = 3)]
        public double InputPower { get; set; }
        [DataMember(Order = 4)]
        public Scope.Filter FilterSelection { get; set; }
        [DataMember(Order = 5)]
        public bool ExtinctionRatioCorrectionEnable { get; set; }
        [DataMember(Order = 6)]
        public double Bandwidth { get; set; }
        /// <summary>
        /// The member name keeps its spelling because the data contract uses the property name as
        /// the element name, so renaming it would change the saved element.
        /// </summary>
        [DataMember(Order = 7)]
        public double ExtinctionRatioCorretionFactor { get; set; }

        /// <summary>
        /// Looks up the gain stored for a wavelength by mapping each of the thirteen handled
        /// Scope.Wavelength values to its own property; for example, Wavelength1310nm returns
        /// ConversionGain1310nm. Any other value falls to default and yields NaN. NaN compares
        /// unequal to everything, itself included, so callers must test for it with double.IsNaN
        /// rather than ==.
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
                // Unmapped wavelengths produce NaN rather than an exception or zero, so a missing
                // entry can be told apart from a stored gain of 0.
                default:
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Writes the gain into the same property GetConversionGain reads, so SetConversionGain(w,
        /// v) followed by GetConversionGain(w) returns v for each of the thirteen mapped values.
        /// The case list must stay in step with GetConversionGain: a wavelength added to only one
        /// switch would be either written but read back as NaN, or readable but never written.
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
                // Unmapped wavelengths are ignored without error, so the write is lost and a later
                // GetConversionGain for that wavelength still returns NaN.
                default:
                    break;
            }
        }

        /// <summary>
        /// Works like GetConversionGain, mapping the same thirteen wavelengths onto the
        /// Responsivity properties; for example, Wavelength1550nm returns Responsivity1550nm, and
        /// any other value returns NaN.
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
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Works like SetConversionGain for responsivity, and must keep the same case list as
        /// GetResponsivity; unmapped wavelengths leave every property unchanged.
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
    }

    /// <summary>
    /// Groups the four timebase sub-settings. No constructor creates them, so each property is null
    /// on a newly constructed instance until a caller assigns it, and code reading a
    /// TimeSaveSetting must allow for null members.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class TimeSaveSetting
    {
        [DataMember(Order = 0)]
        public TimeRateSaveSetting Rate { get; set; }
        [DataMember(Order = 1)]
        public TimeScaleOffsetSaveSetting ScaleOffset { get; set; }
        [DataMember(Order = 2)]
        public TimeCRUSaveSetting CRU { get; set; }
        [DataMember(Order = 3)]
        public TimeExtarnalCRUSaveSetting ExternalCRU { get; set; }
    }

    /// <summary>
    /// Rate settings for the timebase: a tracking mode, a recalculation option, clock rate, divide
    /// ratio and symbol rate, plus detection and trigger flags. The class does not tie ClockRate,
    /// DivideRatio and SymbolRate to one another, so any agreement between them depends on whoever
    /// fills them in.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class TimeRateSaveSetting
    {
        [DataMember(Order = 0)]
        public Scope.DataClockRateTrackingMode DataClockRateTracking { get; set; }
        [DataMember(Order = 1)]
        public Scope.RecalculateOption RecalculateOption { get; set; }
        [DataMember(Order = 2)]
        public double ClockRate { get; set; }
        [DataMember(Order = 3)]
        public int DivideRatio { get; set; }
        [DataMember(Order = 4)]
        public double SymbolRate { get; set; }
        [DataMember(Order = 5)]
        public bool DivideRatioDetect { get; set; }
        [DataMember(Order = 6)]
        public bool PrecisionTriggerEnable { get; set; }
        [DataMember(Order = 7)]
        public Scope.TrackingTargetCRU TrackingTarget { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class TimeScaleOffsetSaveSetting
    {
        /// <summary>
        /// Delay is a public field rather than a property but is serialized like the other members.
        /// Order 5 puts it last in the written contract even though it is declared first.
        /// </summary>
        [DataMember(Order = 5)]
        public SerializeDictionary<Scope.Channel, double> Delay;

        /// <summary>
        /// Seeds Delay with a 0.0 entry for every channel in Scope.ChannelArray, so a new instance
        /// already has one entry per channel. A DataContractSerializer does not run constructors
        /// when reading, so a deserialized instance holds only the delays present in the stream,
        /// and Delay stays null if that element was absent.
        /// </summary>
        public TimeScaleOffsetSaveSetting()
        {
            Delay = new SerializeDictionary<Scope.Channel, double>();
            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                Delay.Add(ch, 0.0);
            }
        }

        [DataMember(Order = 0)]
        public Scope.TimeUnit TimeUnit { get; set; }
        /// <summary>
        /// Stored as UInt16, so it holds 0 through 65535.
        /// </summary>
        [DataMember(Order = 1)]
        public UInt16 BitOnScreen { get; set; }
        [DataMember(Order = 2)]
        public bool PatternLengthTracking { get; set; }
        [DataMember(Order = 3)]
        public Scope.TrackingSource Master { get; set; }
        [DataMember(Order = 4)]
        public int PatternLength { get; set; }
    }

    /// <summary>
    /// Settings of the built-in CRU: mode, rate standard, a numeric operation rate, lock status,
    /// loop bandwidth and an auto-relock flag. OperationRate is an Int64 kept beside the
    /// OperationRateStandard enum, and the class stores both without linking one to the other.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class TimeCRUSaveSetting
    {
        [DataMember(Order = 0)]
        public Scope.CRUMode OperationMode { get; set; }
        [DataMember(Order = 1)]
        public Scope.CRURate OperationRateStandard { get; set; }
        [DataMember(Order = 2)]
        public Int64 OperationRate { get; set; }
        [DataMember(Order = 3)]
        public Scope.CRULockStatus LockStatus { get; set; }
        [DataMember(Order = 4)]
        public Scope.CRULoopBandwidth LoopBandWidth { get; set; }
        [DataMember(Order = 5)]
        public bool AutoRelock { get; set; }
    }

    /// <summary>
    /// Same layout as TimeCRUSaveSetting but typed with the Scope.ExternalCRU enums, so values
    /// cannot move between the two without conversion. The data contract name comes from the class
    /// name, so renaming this class would change the contract that saved files must match.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = WaveForm.ApplicationName)]
    internal class TimeExtarnalCRUSaveSetting
    {
        [DataMember(Order = 0)]
        public Scope.ExternalCRUMode OperationMode { get; set; }
        [DataMember(Order = 1)]
        public Scope.ExternalCRURate OperationRateStandard { get; set; }
        [DataMember(Order = 2)]
        public Int64 OperationRate { get; set; }
        [DataMember(Order = 3)]
        public Scope.ExternalCRULockStatus LockStatus { get; set; }
        [DataMember(Order = 4)]
        public Scope.ExternalCRULoopBandwidth LoopBandWidth { get; set; }
        [DataMember(Order = 5)]
        public bool AutoRelock { get; set; }
    }
}
