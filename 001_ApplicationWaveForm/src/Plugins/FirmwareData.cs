/*
 * Exposes one scope channel's firmware parameters as typed properties over a FirmwareConnection.
 * The nested FirmwareParameterChannelIDList keeps one static table of parameter IDs for each
 * channel A to D. The constructor picks a table by channel, and every accessor then takes its ID
 * from that table and calls the connection's get or set methods. Values split over an LSB and an
 * MSB ID travel as one 32-bit number, and their setters hold the connection's SocketLockObject.
 * Signed values pass through casts to and from the unsigned types the connection uses.
 */
using static ApplicationWaveForm.ScopeBoardInterface;
using static ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm
{
    class FirmwareChannelData
    {
        /// <summary>
        /// Names, for one channel, the FirmwareParameterID behind each property of the outer class.
        /// The four static instances below differ only in the channel part of each ID. Because
        /// every accessor reads its ID from the instance chosen in the constructor, one property
        /// body serves all channels. Adding a parameter means adding a property here, filling it in
        /// all four tables and adding an accessor in the outer class.
        /// </summary>
        internal class FirmwareParameterChannelIDList
        {
            /// <summary>
            /// Properties ending in LSB and MSB come in pairs and are always passed together to the
            /// two-ID overloads of the connection's get and set methods, with the LSB first.
            /// </summary>
            public FirmwareParameterID YScaleLSB { get; set; }
            public FirmwareParameterID YScaleMSB { get; set; }
            public FirmwareParameterID YOffsetLSB { get; set; }
            public FirmwareParameterID YOffsetMSB { get; set; }
            public FirmwareParameterID ExternalAttenuation { get; set; }
            public FirmwareParameterID Wavelength { get; set; }
            public FirmwareParameterID OpticalConversionGain1550 { get; set; }
            public FirmwareParameterID OpticalConversionGain850 { get; set; }
            public FirmwareParameterID OpticalConversionGain1310 { get; set; }
            public FirmwareParameterID OpticalConversionGain850SMF { get; set; }
            public FirmwareParameterID OpticalConversionGain850SMFVCSEL { get; set; }
            public FirmwareParameterID OpticalResponsivity1550 { get; set; }
            public FirmwareParameterID OpticalResponsivity850 { get; set; }
            public FirmwareParameterID OpticalResponsivity1310 { get; set; }
            public FirmwareParameterID OpticalResponsivity850SMF { get; set; }
            public FirmwareParameterID OpticalResponsivity850SMFVCSEL { get; set; }
            public FirmwareParameterID OpticalResponsivityCurrent { get; set; }
            public FirmwareParameterID FilterSelection { get; set; }
            public FirmwareParameterID ExtinctionRatioFilterCorrection { get; set; }
            public FirmwareParameterID ExtinctionRatioPowerDependency { get; set; }
            public FirmwareParameterID OpticalPowerLSB { get; set; }
            public FirmwareParameterID OpticalPowerMSB { get; set; }
            public FirmwareParameterID RemainDCOffsetLSB { get; set; }
            public FirmwareParameterID RemainDCOffsetMSB { get; set; }
            public FirmwareParameterID RemainDCOffsetMiddleLSB { get; set; }
            public FirmwareParameterID RemainDCOffsetMiddleMSB { get; set; }
            public FirmwareParameterID RemainDCOffsetHighLSB { get; set; }
            public FirmwareParameterID RemainDCOffsetHighMSB { get; set; }
            public FirmwareParameterID BiasUserOffsetLSB { get; set; }
            public FirmwareParameterID BiasUserOffsetMSB { get; set; }
            public FirmwareParameterID SamplerBandGain { get; set; }
            public FirmwareParameterID ScopeInformationBits { get; set; }

            /// <summary>
            /// Table for channel A. Each entry must use the CHA form of its ID; a mismatched entry
            /// would silently read or write another channel's parameter.
            /// </summary>
            public static readonly FirmwareParameterChannelIDList IDListChA = new FirmwareParameterChannelIDList()
            {
                YScaleLSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHA_LSB,
                YScaleMSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHA_MSB,
                YOffsetLSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHA_LSB,
                YOffsetMSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHA_MSB,
                ExternalAttenuation = FirmwareParameterID.R_RAM_EXTERNAL_ATTENUATION_CHA,
                Wavelength = FirmwareParameterID.R_RAM_WAVELENGTH_CHA,
                OpticalConversionGain1550 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHA_1550,
                OpticalConversionGain850 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHA_850,
                OpticalConversionGain850SMF = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHA_850_SMF,
                OpticalConversionGain850SMFVCSEL = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHA_850_SMF_VCSEL,
                OpticalConversionGain1310 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHA_1310,
                OpticalResponsivity1550 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHA_1550,
                OpticalResponsivity850 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHA_850,
                OpticalResponsivity850SMF = FirmwareParameterID.R_RAM_RESPONSIVITY_CHA_850_SMF,
                OpticalResponsivity850SMFVCSEL = FirmwareParameterID.R_RAM_RESPONSIVITY_CHA_850_SMF_VCSEL,
                OpticalResponsivity1310 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHA_1310,
                OpticalResponsivityCurrent = FirmwareParameterID.R_RAM_RESPONSIVITY_CURRENT_CHA,
                FilterSelection = FirmwareParameterID.R_RAM_FILTER_SELECTION_CHA,
                ExtinctionRatioFilterCorrection = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHA,
                ExtinctionRatioPowerDependency = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHA,
                OpticalPowerLSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHA_LSB,
                OpticalPowerMSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHA_MSB,
                RemainDCOffsetLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_LGAIN_LSB,
                RemainDCOffsetMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_LGAIN_MSB,
                RemainDCOffsetMiddleLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_MGAIN_LSB,
                RemainDCOffsetMiddleMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_MGAIN_MSB,
                RemainDCOffsetHighLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_HGAIN_LSB,
                RemainDCOffsetHighMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHA_HGAIN_MSB,
                BiasUserOffsetLSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHA_LSB,
                BiasUserOffsetMSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHA_MSB,
                SamplerBandGain = FirmwareParameterID.R_RAM_BAND_CHANGED_GAIN_CHA,
                ScopeInformationBits = FirmwareParameterID.R_RAM_SCOPE_INFORMATION_BITS_CHA
            };

            /// <summary>
            /// Table for channel B. The constructor also falls back to this table for any channel
            /// value it does not test for.
            /// </summary>
            public static readonly FirmwareParameterChannelIDList IDListChB = new FirmwareParameterChannelIDList()
            {
                YScaleLSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHB_LSB,
                YScaleMSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHB_MSB,
                YOffsetLSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHB_LSB,
                YOffsetMSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHB_MSB,
                ExternalAttenuation = FirmwareParameterID.R_RAM_EXTERNAL_ATTENUATION_CHB,
                Wavelength = FirmwareParameterID.R_RAM_WAVELENGTH_CHB,
                OpticalConversionGain1550 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHB_1550,
                OpticalConversionGain850 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHB_850,
                OpticalConversionGain850SMF = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHB_850_SMF,
                OpticalConversionGain850SMFVCSEL = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHB_850_SMF_VCSEL,
                OpticalConversionGain1310 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHB_1310,
                OpticalResponsivity1550 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHB_1550,
                OpticalResponsivity850 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHB_850,
                OpticalResponsivity850SMF = FirmwareParameterID.R_RAM_RESPONSIVITY_CHB_850_SMF,
                OpticalResponsivity850SMFVCSEL = FirmwareParameterID.R_RAM_RESPONSIVITY_CHB_850_SMF_VCSEL,
                OpticalResponsivity1310 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHB_1310,
                OpticalResponsivityCurrent = FirmwareParameterID.R_RAM_RESPONSIVITY_CURRENT_CHB,
                FilterSelection = FirmwareParameterID.R_RAM_FILTER_SELECTION_CHB,
                ExtinctionRatioFilterCorrection = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHB,
                ExtinctionRatioPowerDependency = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHB,
                OpticalPowerLSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHB_LSB,
                OpticalPowerMSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHB_MSB,
                RemainDCOffsetLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_LGAIN_LSB,
                RemainDCOffsetMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_LGAIN_MSB,
                RemainDCOffsetMiddleLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_MGAIN_LSB,
                RemainDCOffsetMiddleMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_MGAIN_MSB,
                RemainDCOffsetHighLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_HGAIN_LSB,
                RemainDCOffsetHighMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHB_HGAIN_MSB,
                BiasUserOffsetLSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHB_LSB,
                BiasUserOffsetMSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHB_MSB,
                SamplerBandGain = FirmwareParameterID.R_RAM_BAND_CHANGED_GAIN_CHB,
                ScopeInformationBits = FirmwareParameterID.R_RAM_SCOPE_INFORMATION_BITS_CHB
            };

            /// <summary>
            /// Table for channel C, laid out entry for entry like the channel A table.
            /// </summary>
            public static readonly FirmwareParameterChannelIDList IDListChC = new FirmwareParameterChannelIDList()
            {
                YScaleLSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHC_LSB,
                YScaleMSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHC_MSB,
                YOffsetLSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHC_LSB,
                YOffsetMSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHC_MSB,
                ExternalAttenuation = FirmwareParameterID.R_RAM_EXTERNAL_ATTENUATION_CHC,
                Wavelength = FirmwareParameterID.R_RAM_WAVELENGTH_CHC,
                OpticalConversionGain1550 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHC_1550,
                OpticalConversionGain850 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHC_850,
                OpticalConversionGain850SMF = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHC_850_SMF,
                OpticalConversionGain850SMFVCSEL = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHC_850_SMF_VCSEL,
                OpticalConversionGain1310 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHC_1310,
                OpticalResponsivity1550 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHC_1550,
                OpticalResponsivity850 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHC_850,
                OpticalResponsivity850SMF = FirmwareParameterID.R_RAM_RESPONSIVITY_CHC_850_SMF,
                OpticalResponsivity850SMFVCSEL = FirmwareParameterID.R_RAM_RESPONSIVITY_CHC_850_SMF_VCSEL,
                OpticalResponsivity1310 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHC_1310,
                OpticalResponsivityCurrent = FirmwareParameterID.R_RAM_RESPONSIVITY_CURRENT_CHC,
                FilterSelection = FirmwareParameterID.R_RAM_FILTER_SELECTION_CHC,
                ExtinctionRatioFilterCorrection = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHC,
                ExtinctionRatioPowerDependency = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHC,
                OpticalPowerLSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHC_LSB,
                OpticalPowerMSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHC_MSB,
                RemainDCOffsetLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_LGAIN_LSB,
                RemainDCOffsetMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_LGAIN_MSB,
                RemainDCOffsetMiddleLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_MGAIN_LSB,
                RemainDCOffsetMiddleMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_MGAIN_MSB,
                RemainDCOffsetHighLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_HGAIN_LSB,
                RemainDCOffsetHighMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHC_HGAIN_MSB,
                BiasUserOffsetLSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHC_LSB,
                BiasUserOffsetMSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHC_MSB,
                SamplerBandGain = FirmwareParameterID.R_RAM_BAND_CHANGED_GAIN_CHC,
                ScopeInformationBits = FirmwareParameterID.R_RAM_SCOPE_INFORMATION_BITS_CHC
            };

            /// <summary>
            /// Table for channel D, laid out entry for entry like the channel A table.
            /// </summary>
            public static readonly FirmwareParameterChannelIDList IDListChD = new FirmwareParameterChannelIDList()
            {
                YScaleLSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHD_LSB,
                YScaleMSB = FirmwareParameterID.R_RAM_AMPLITUDE_SCALE_CHD_MSB,
                YOffsetLSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHD_LSB,
                YOffsetMSB = FirmwareParameterID.R_RAM_AMPLITUDE_OFFSET_CHD_MSB,
                ExternalAttenuation = FirmwareParameterID.R_RAM_EXTERNAL_ATTENUATION_CHD,
                Wavelength = FirmwareParameterID.R_RAM_WAVELENGTH_CHD,
                OpticalConversionGain1550 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHD_1550,
                OpticalConversionGain850 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHD_850,
                OpticalConversionGain850SMF = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHD_850_SMF,
                OpticalConversionGain850SMFVCSEL = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHD_850_SMF_VCSEL,
                OpticalConversionGain1310 = FirmwareParameterID.R_RAM_CONVERSION_GAIN_CHD_1310,
                OpticalResponsivity1550 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHD_1550,
                OpticalResponsivity850 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHD_850,
                OpticalResponsivity850SMF = FirmwareParameterID.R_RAM_RESPONSIVITY_CHD_850_SMF,
                OpticalResponsivity850SMFVCSEL = FirmwareParameterID.R_RAM_RESPONSIVITY_CHD_850_SMF_VCSEL,
                OpticalResponsivity1310 = FirmwareParameterID.R_RAM_RESPONSIVITY_CHD_1310,
                OpticalResponsivityCurrent = FirmwareParameterID.R_RAM_RESPONSIVITY_CURRENT_CHD,
                FilterSelection = FirmwareParameterID.R_RAM_FILTER_SELECTION_CHD,
                ExtinctionRatioFilterCorrection = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHD,
                ExtinctionRatioPowerDependency = FirmwareParameterID.R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHD,
                OpticalPowerLSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHD_LSB,
                OpticalPowerMSB = FirmwareParameterID.R_RAM_OPTICAL_POWER_CHD_MSB,
                RemainDCOffsetLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_LGAIN_LSB,
                RemainDCOffsetMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_LGAIN_MSB,
                RemainDCOffsetMiddleLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_MGAIN_LSB,
                RemainDCOffsetMiddleMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_MGAIN_MSB,
                RemainDCOffsetHighLSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_HGAIN_LSB,
                RemainDCOffsetHighMSB = FirmwareParameterID.R_RAM_DC_OFFSET_CHD_HGAIN_MSB,
                BiasUserOffsetLSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHD_LSB,
                BiasUserOffsetMSB = FirmwareParameterID.R_RAM_BIAS_USER_OFFSET_CHD_MSB,
                SamplerBandGain = FirmwareParameterID.R_RAM_BAND_CHANGED_GAIN_CHD,
                ScopeInformationBits = FirmwareParameterID.R_RAM_SCOPE_INFORMATION_BITS_CHD
            };
        }


        /// <summary>
        /// Binds the accessors to one channel and connection. Both are fixed after construction,
        /// since the setters of Channel, Connection and IDList are private and only this
        /// constructor assigns them. The connection is not checked for null, so a null value only
        /// fails later, on the first property access.
        /// </summary>
        public FirmwareChannelData(Scope.Channel channel, FirmwareConnection connection)
        {
            this.Channel = channel;
            this.Connection = connection;

            // A, C and D are tested explicitly. Any other value, whether B or something outside
            // those three, gets the channel B table, so no input leaves IDList null.
            if (this.Channel == Scope.Channel.A)
            {
                this.IDList = FirmwareParameterChannelIDList.IDListChA;
            }
            else if (this.Channel == Scope.Channel.C)
            {
                this.IDList = FirmwareParameterChannelIDList.IDListChC;
            }
            else if (this.Channel == Scope.Channel.D)
            {
                this.IDList = FirmwareParameterChannelIDList.IDListChD;
            }
            else
            {
                this.IDList = FirmwareParameterChannelIDList.IDListChB;
            }
        }

        public Scope.Channel Channel { get; private set; }

        /// <summary>
        /// Every property goes through this connection. Its SocketLockObject is what the two-ID
        /// setters lock on.
        /// </summary>
        private FirmwareConnection Connection { get; set; }

        /// <summary>
        /// A 32-bit value held under an LSB/MSB ID pair. It is read with GetCachedParameter and
        /// written with SetParameter, both of which take the pair.
        /// </summary>
        public uint YScale
        {
            get { return this.Connection.GetCachedParameter(this.IDList.YScaleLSB, this.IDList.YScaleMSB); }
            set
            {
                // The write runs while holding the connection's SocketLockObject. It therefore
                // cannot overlap any other code that locks the same object. Getters in this class
                // take no lock.
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.YScaleLSB, this.IDList.YScaleMSB, value);                
                }
            }
        }

        /// <summary>
        /// Signed view of a 32-bit pair. The getter casts the uint to int and the setter casts
        /// back, so in an unchecked context the bits are kept. For example, -1 is written as
        /// 4294967295, and a stored 0xFFFFFFFF reads back as -1.
        /// </summary>
        public int YOffset
        {
            get { return (int)(this.Connection.GetCachedParameter(this.IDList.YOffsetLSB, this.IDList.YOffsetMSB)); }
            set
            {
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.YOffsetLSB, this.IDList.YOffsetMSB, (uint)value);
                }
            }
        }

        /// <summary>
        /// Signed 16-bit value stored under a single ID. It is sent as ushort and read back as
        /// short, so -3 is written as 65533 and 65533 reads back as -3. Unlike the two-ID setters,
        /// this setter takes no lock.
        /// </summary>
        public short ExternalAttenuation
        {
            get { return (short)(this.Connection.GetCachedParameter(this.IDList.ExternalAttenuation)); }
            set
            { 
                this.Connection.SetParameter(this.IDList.ExternalAttenuation, (ushort)value); 
            }
        }

        /// <summary>
        /// Single-ID unsigned value, read and written without any conversion.
        /// </summary>
        public ushort Wavelength
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.Wavelength)); }
            set 
            { 
                this.Connection.SetParameter(this.IDList.Wavelength, value);
            }
        }

        /// <summary>
        /// The conversion gain factors are read-only and read through GetCachedParameter, one ID
        /// per wavelength variant. Callers normally reach them through GetConversionGain instead of
        /// naming a variant.
        /// </summary>
        public ushort OpticalConversionGainFactor1550nm
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalConversionGain1550)); }
        }

        public ushort OpticalConversionGainFactor850nm
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalConversionGain850)); }
        }

        public ushort OpticalConversionGainFactor850nmSMF
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalConversionGain850SMF)); }
        }

        public ushort OpticalConversionGainFactor850nmSMFVCSEL
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalConversionGain850SMFVCSEL)); }
        }

        public ushort OpticalConversionGainFactor1310nm
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalConversionGain1310)); }
        }

        /// <summary>
        /// The responsivity factors are read-only per-wavelength values, laid out like the
        /// conversion gain factors. GetResponsivity selects one of them.
        /// </summary>
        public ushort OpticalResponsivityFactor1550nm
        { 
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalResponsivity1550)); } 
        }
        
        public ushort OpticalResponsivityFactor850nm
        { 
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalResponsivity850)); } 
        }

        public ushort OpticalResponsivityFactor850nmSMF 
        { 
            get { return this.Connection.GetCachedParameter(this.IDList.OpticalResponsivity850SMF); } 
        }

        public ushort OpticalResponsivityFactor850nmSMFVCSEL
        { 
            get { return this.Connection.GetCachedParameter(this.IDList.OpticalResponsivity850SMFVCSEL); } 
        }
        
        public ushort OpticalResponsivityFactor1310nm
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalResponsivity1310)); }
        }

        /// <summary>
        /// Unlike the per-wavelength responsivity factors, this one has a setter. The write goes to
        /// a single ID and takes no lock.
        /// </summary>
        public ushort OpticalResponsivityFactorCurrent
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.OpticalResponsivityCurrent)); }
            set { this.Connection.SetParameter(this.IDList.OpticalResponsivityCurrent, value); }
        }

        /// <summary>
        /// Maps a Scope.Wavelength to the matching conversion gain getter. Each call reads the
        /// parameter afresh through the property, and nothing is stored here. The cases and
        /// fallbacks mirror GetResponsivity, so a new wavelength must be added to both switches.
        /// </summary>
        public ushort GetConversionGain(Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    return this.OpticalConversionGainFactor850nmSMF;

                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    return this.OpticalConversionGainFactor850nmSMFVCSEL;

                case Scope.Wavelength.Wavelength1310nm:
                    return this.OpticalConversionGainFactor1310nm;

                case Scope.Wavelength.Wavelength1550nm:
                    return this.OpticalConversionGainFactor1550nm;

                // All four user wavelengths share the 1550 nm factor. For example,
                // WavelengthSMFUser3 returns OpticalConversionGainFactor1550nm.
                case Scope.Wavelength.WavelengthSMFUser:
                case Scope.Wavelength.WavelengthSMFUser2:
                case Scope.Wavelength.WavelengthSMFUser3:
                case Scope.Wavelength.WavelengthSMFUser4:
                    return this.OpticalConversionGainFactor1550nm;

                case Scope.Wavelength.Wavelength850nm:
                    return this.OpticalConversionGainFactor850nm;

                // Any wavelength not listed above, including values outside the enum, falls back
                // to the 850 nm factor, the same one the explicit Wavelength850nm case returns.
                default:
                    return this.OpticalConversionGainFactor850nm;
            }
        }

        /// <summary>
        /// Same mapping as GetConversionGain, over the responsivity factors. The ushort factor
        /// widens to double with no scaling, so a stored 1234 is returned as 1234.0.
        /// </summary>
        public double GetResponsivity(Scope.Wavelength wavelength)
        {
            switch (wavelength)
            {
                case Scope.Wavelength.WavelengthSMF850nm:
                    return this.OpticalResponsivityFactor850nmSMF;

                case Scope.Wavelength.WavelengthSMF850nmVCSEL:
                    return this.OpticalResponsivityFactor850nmSMFVCSEL;

                case Scope.Wavelength.Wavelength1310nm:
                    return this.OpticalResponsivityFactor1310nm;

                case Scope.Wavelength.Wavelength1550nm:
                    return this.OpticalResponsivityFactor1550nm;

                case Scope.Wavelength.WavelengthSMFUser:
                case Scope.Wavelength.WavelengthSMFUser2:
                case Scope.Wavelength.WavelengthSMFUser3:
                case Scope.Wavelength.WavelengthSMFUser4:
                    return this.OpticalResponsivityFactor1550nm;

                case Scope.Wavelength.Wavelength850nm:
                    return this.OpticalResponsivityFactor850nm;

                default:
                    return this.OpticalResponsivityFactor850nm;
            }
        }

        /// <summary>
        /// Single-ID unsigned value with a getter and a setter, neither converted nor locked.
        /// </summary>
        public ushort FilterSelection
        {
            get { return (this.Connection.GetCachedParameter(this.IDList.FilterSelection)); }
            set { this.Connection.SetParameter(this.IDList.FilterSelection, value); }
        }

        /// <summary>
        /// Read with GetParameter rather than GetCachedParameter. The raw value is cast to short
        /// before it widens to double, so it is read as signed: a raw 0xFFFF comes back as -1.0.
        /// </summary>
        public double ExtinctionRatioFilterCorrection
        {
            get { return (short)this.Connection.GetParameter(this.IDList.ExtinctionRatioFilterCorrection); }
        }

        /// <summary>
        /// Also read with GetParameter, but with no short cast in between, so a raw 0xFFFF comes
        /// back as 65535.0 where the filter correction above would give -1.0.
        /// </summary>
        public double ExtinctionRatioPowerDependency
        {
            get { return this.Connection.GetParameter(this.IDList.ExtinctionRatioPowerDependency); }
        }

        /// <summary>
        /// Read-only 32-bit value from an LSB/MSB pair, read with GetParameter and returned as uint
        /// without a sign cast.
        /// </summary>
        public uint OpticalPower
        {
            get { return this.Connection.GetParameter(this.IDList.OpticalPowerLSB, this.IDList.OpticalPowerMSB); }
        }

        /// <summary>
        /// Signed 32-bit value read with GetParameter from an LSB/MSB pair. The setter writes the
        /// bits of value as uint while holding SocketLockObject.
        /// </summary>
        public int RemainingDCOffset
        {
            get 
            {
                int tData = (int)this.Connection.GetParameter(this.IDList.RemainDCOffsetLSB, this.IDList.RemainDCOffsetMSB);

                // A combined value of -1, that is 0xFFFFFFFF, is returned as 0, so callers never
                // receive -1 here. Other negative values pass through unchanged, and -2 stays -2.
                if(tData == -1)
                {
                    return 0;
                }

                return tData;
            }
            set
            {
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.RemainDCOffsetLSB, this.IDList.RemainDCOffsetMSB, (uint)value);
                    return;
                }   
            }
        }

        /// <summary>
        /// Same read rule (-1 becomes 0) and the same locked two-ID write as RemainingDCOffset, but
        /// on the middle-gain ID pair.
        /// </summary>
        public int RemainingDCOffsetMiddle
        {
            get
            {
                int tData = (int)this.Connection.GetParameter(this.IDList.RemainDCOffsetMiddleLSB, this.IDList.RemainDCOffsetMiddleMSB);

                if(tData == -1)
                {
                    return 0;
                }

                return tData;
            }
            set
            {
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.RemainDCOffsetMiddleLSB, this.IDList.RemainDCOffsetMiddleMSB, (uint)value);
                    return;
                }  
            }
        }

        /// <summary>
        /// Same read rule (-1 becomes 0) and the same locked two-ID write as RemainingDCOffset, but
        /// on the high-gain ID pair.
        /// </summary>
        public int RemainingDCOffsetHigh
        {
            get
            {
                int tData = (int)this.Connection.GetParameter(this.IDList.RemainDCOffsetHighLSB, this.IDList.RemainDCOffsetHighMSB);

                if (tData == -1)
                {
                    return 0;
                }

                return tData;
            }
            set
            {
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.RemainDCOffsetHighLSB, this.IDList.RemainDCOffsetHighMSB, (uint)value);
                    return;
                }
            }
        }

        /// <summary>
        /// Read-only value read with GetParameter and cast to short, so a raw 0xFFFF comes back as
        /// -1.
        /// </summary>
        public short SamplerBandGain
        {
            get { return (short)this.Connection.GetParameter(this.IDList.SamplerBandGain); }
        }        

        /// <summary>
        /// Signed 32-bit pair handled like YOffset. The read uses GetCachedParameter with no -1
        /// mapping, so a stored 0xFFFFFFFF reads as -1, unlike the RemainingDCOffset properties.
        /// </summary>
        public int BiasUserOffset
        {
            get { return (int)this.Connection.GetCachedParameter(this.IDList.BiasUserOffsetLSB, this.IDList.BiasUserOffsetMSB); }
            set
            {
                lock (this.Connection.SocketLockObject)
                {
                    this.Connection.SetParameter(this.IDList.BiasUserOffsetLSB, this.IDList.BiasUserOffsetMSB, (uint)value);
                }
            }
        }

        /// <summary>
        /// Single-ID 16-bit value, passed through unchanged. The setter takes no lock.
        /// </summary>
        public ushort ScopeInformationBits
        {
            get { return this.Connection.GetCachedParameter(this.IDList.ScopeInformationBits); }
            set { this.Connection.SetParameter(this.IDList.ScopeInformationBits, value); }
        }

        /// <summary>
        /// Assigned only in the constructor. It is never null after construction, because the
        /// constructor's final else assigns the channel B table.
        /// </summary>
        private FirmwareParameterChannelIDList IDList { get; set; }
    }
}
