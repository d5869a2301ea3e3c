/*
 * Defines the numeric vocabulary for talking to a scope board's firmware: two constants, an enum
 * of command codes and an enum of parameter IDs. Everything sits in a nested class with no state
 * and no methods, so other code can only read these values and map names to numbers. Every enum
 * member has an explicit value, so moving members around keeps their numbers, but editing a number
 * changes the code that name carries. Related fields are often split into LSB/MSB halves or spread
 * across channels A to D, and their IDs seldom follow a simple offset, so look each one up by
 * name.
 */
namespace ApplicationWaveForm
{
    partial class ScopeBoardInterface
    {
    /// <summary>
    /// Nested inside the partial ScopeBoardInterface class, so code outside it reaches these
    /// members as ScopeBoardInterface.FirmwareDefine.
    /// </summary>
    public class FirmwareDefine
    {

        /// <summary>
        /// The highest parameter ID declared below is R_RAM_OE2_DAC_MMF = 0x1DA = 474, so every
        /// FirmwareParameterID value is below this bound of 512 (0x200). Because it is a const, the
        /// value is copied into each caller at compile time, and callers in another assembly only
        /// see a change after they are rebuilt.
        /// </summary>
        public const int FirmwareParameterIDCount = 512;
        /// <summary>
        /// Also a const, so it is compiled into each caller the same way; this class gives no other
        /// meaning to the number five.
        /// </summary>
        public const int ConnectRetryCount = 5;

        /// <summary>
        /// The underlying type is the default int, yet every value lies between 0x01 and 0xFF, so
        /// each code fits in one byte once cast. A new member above 0xFF would break that.
        /// </summary>
        public enum FirmwareCommandID
        {
            // reciver
            GET_BUFFER_STATUS = 0x01,
            /// <summary>
            /// The four buffer reads take 0x02 to 0x05 in buffer-major order: channel 1 then
            /// channel 2 of buffer 1, then the same for buffer 2. The release codes that follow are
            /// keyed only by buffer number, not by channel.
            /// </summary>
            GET_CH1_BUFFER1 = 0x02,
            GET_CH2_BUFFER1 = 0x03,
            GET_CH1_BUFFER2 = 0x04,
            GET_CH2_BUFFER2 = 0x05,
            RELEASE_BUFFER_1 = 0x06,
            RELEASE_BUFFER_2 = 0x07,
            UPDATE_OPTICALPOWER = 0x08,
            UPDATE_OPTICALPOWER_CHANNEL = 0x09,
            /// <summary>
            /// SET comes before GET here (0x10, 0x11) and for the separate parameters (0x36, 0x37).
            /// The shared-RAM (0x80, 0x81) and correction-info (0x94, 0x95) pairs put GET first, so
            /// a partner code can't be found by adding or subtracting one.
            /// </summary>
            SET_PARAMETER = 0x10,
            GET_PARAMETER = 0x11,
            UPDATE_HARDWARE = 0x12,
            GET_PARAMETER_BLOCK = 0x13,
            FORCE_UPDATE = 0x14,
            UPDATE_HARDWARE_CHANNEL = 0x15,


            /// <summary>
            /// The codes fall into numeric bands that follow their names: 0x2x for clock and CRU
            /// actions, 0x3x for calibration and CRU monitoring, 0x4x to 0x7x for self-test,
            /// storage and debug.
            /// </summary>
            COUNT_CLOCK_FREQUENCY = 0x20,
            AUTOSCALE = 0x21,
            CRU_RELOCK = 0x22,
            CALIBRATE_AMPLITUDE = 0x30,
            CALIBRATE_OPTICAL_POWER = 0x32,
            CALIBRATE_REF_PHASE = 0x33,


            GET_CRU_MONITOR = 0x35,
            SET_SEPARATE_PARAMETER = 0x36,
            GET_SEPARATE_PARAMETER = 0x37,


            SELF_TEST = 0x40,

            STORE_DC_OFFSET = 0x51,

            GET_BERTWAVE_RUNNING_TIME = 0x66,
            SET_BERTWAVE_RUNNING_TIME = 0x67,
            DDS_CHB_DEBUG = 0x70,
            DDS_CHA_DEBUG = 0x71,
            DDS_READ_CHB_DEBUG = 0x72,
            PLL_DEBUG = 0x74,
            PLL_READ_DEBUG = 0x75,
            PLL_VDEBUG = 0x76,
            GET_SCOPEBOARD_LOG = 0x77,
            OUTPUT_BOARD_LOG = 0x78,

            // memory
            GET_SHARED_RAM_DIRECT = 0x80,
            SET_SHARED_RAM_DIRECT = 0x81,



            // common
            GET_BOARD_VERSION = 0x90,
            GET_BOARD_NAME = 0x92,

            GET_CORRECTION_INFO = 0x94,
            SET_CORRECTION_INFO = 0x95,

            SET_STATUS_LED =0x97,
            GET_LATEST_CORRECTION_VERSION = 0x98,
            GET_CORRECTION_INFO_VARIABLE = 0x99,


            /// <summary>
            /// This block mirrors the 0xD0 block one for one at 0x10 lower: GET, SET, READ_WRITE,
            /// FORCE_INITIALIZE and GET_TYPE sit at offsets 0 to 4 in both. For example,
            /// READ_WRITE_CORRECTION is 0xD2 and its 60GHZ twin is 0xC2.
            /// </summary>
            GET_CORRECTION_60GHZ = 0xC0,
            SET_CORRECTION_60GHZ = 0xC1,
            READ_WRITE_CORRECTION_60GHZ = 0xC2,
            FORCE_INITIALIZE_CORRECTION_60GHZ = 0xC3,
            GET_CORRECTION_TYPE_60GHZ = 0xC4,

            GET_CORRECTION = 0xD0,
            SET_CORRECTION = 0xD1,
            READ_WRITE_CORRECTION = 0xD2,
            FORCE_INITIALIZE_CORRECTION = 0xD3,
            GET_CORRECTION_TYPE = 0xD4,

            READ_MONITOR_ADC = 0xD5,


            FIRMWARE_STATUS = 0xE0,

            RECALL_SAMPLER_PARAMETERS = 0xFA,
            RECALL_OPTICAL_PARAMETERS = 0xFB,
            RECALL_TARGET_OPTICAL_PARAMETERS = 0xFC,
            /// <summary>
            /// At 0xFF this is the largest command value and the top of the one-byte range.
            /// </summary>
            CLOSE_CONNECTION = 0xFF

        }

        /// <summary>
        /// Also int-based. Values run from 0x00 to 0x1DA with many gaps, so casting an undeclared
        /// integer gives an unnamed value, and Enum.IsDefined is the way to tell the two apart.
        /// </summary>
        public enum FirmwareParameterID
        {
            /// <summary>
            /// Here the two halves of the input frequency are neighbours, but that does not hold in
            /// general. INPUT_PATTERN_LENGTH has LSB 0x05 and MSB 0x1E, and TIME_OFFSET_WHOLE has
            /// LSB 0x0A and MSB 0x1F, so always pair halves by name.
            /// </summary>
            R_RAM_INPUT_FREQUENCY_REG_LSB = 0x00,
            R_RAM_INPUT_FREQUENCY_REG_MSB = 0x01,
            R_RAM_INPUT_FREQUENCY_MULTIPLIER_REG = 0x02,
            R_RAM_SAMPLE_TYPE = 0x04,
            R_RAM_INPUT_PATTERN_LENGTH_LSB = 0x05,
            R_RAM_TIME_SCALE = 0x08,
            R_RAM_TIME_OFFSET_FRACTIONAL = 0x09,
            R_RAM_TIME_OFFSET_WHOLE_LSB = 0x0A,
            /// <summary>
            /// For amplitude scale, the MSB gets the lower ID (CHB 0x0B against its LSB 0x14; CHA
            /// 0x0D against 0x15), which is the reverse of the offset pairs at 0x0C/0x1A and
            /// 0x0E/0x19.
            /// </summary>
            R_RAM_AMPLITUDE_SCALE_CHB_MSB = 0x0B,
            R_RAM_AMPLITUDE_OFFSET_CHB_LSB = 0x0C,
            R_RAM_AMPLITUDE_SCALE_CHA_MSB = 0x0D,
            R_RAM_AMPLITUDE_OFFSET_CHA_LSB = 0x0E,
            R_RAM_PERSISTENCY = 0x0F,
            /// <summary>
            /// Channel B often comes before A (attenuation 0x10/0x11, band-changed gain 0x57/0x58,
            /// filter selection 0x6E/0x6F, wavelength 0xA3/0xA4), while slew rate puts A first
            /// (0xAB/0xAC). A channel's ID can't be worked out from its letter.
            /// </summary>
            R_RAM_EXTERNAL_ATTENUATION_CHB = 0x10,
            R_RAM_EXTERNAL_ATTENUATION_CHA = 0x11,
            R_RAM_AMPLITUDE_SCALE_CHB_LSB = 0x14,
            R_RAM_AMPLITUDE_SCALE_CHA_LSB = 0x15,
            R_RAM_MAX_NUMBER_OF_SAMPLES = 0x16,
            R_RAM_AMPLITUDE_OFFSET_CHA_MSB = 0x19,
            R_RAM_AMPLITUDE_OFFSET_CHB_MSB = 0x1A,
            R_RAM_AMPLITUDE_OFFSET_CHC_MSB = 0x1B,
            R_RAM_AMPLITUDE_OFFSET_CHD_MSB = 0x1C,
            R_RAM_NUM_UNIQUE_SAMPLES = 0x1D,
            R_RAM_INPUT_PATTERN_LENGTH_MSB = 0x1E,
            R_RAM_TIME_OFFSET_WHOLE_MSB = 0x1F,
            R_RAM_NUM_OF_SAMPLE_VARIABLE = 0x20,
            R_RAM_NUM_OF_SAMPLE_NUMERATOR = 0x21,
            R_RAM_NUM_OF_SAMPLE_DENOMATOR = 0x22,
            R_RAM_CRU_MODE = 0x23,
            R_RAM_CRU_RATE_LSB = 0x24,
            R_RAM_CRU_RATE_MSB = 0x25,
            R_RAM_CRU_LOOP_BANDWIDTH = 0x26,
            R_RAM_CRU_UPDATE_PARAMETER = 0x27,
            R_RAM_AMPLITUDE_SCALE_CHC_LSB = 0x28,
            R_RAM_AMPLITUDE_SCALE_CHC_MSB = 0x29,
            R_RAM_AMPLITUDE_SCALE_CHD_LSB = 0x2A,
            R_RAM_AMPLITUDE_SCALE_CHD_MSB = 0x2B,
            R_RAM_EXTERNAL_ATTENUATION_CHC = 0x2C,
            R_RAM_EXTERNAL_ATTENUATION_CHD = 0x2D,
            R_RAM_AMPLITUDE_OFFSET_CHC_LSB = 0x2E,
            R_RAM_AMPLITUDE_OFFSET_CHD_LSB = 0x2F,
            R_RAM_CRU_RATE_STANDARD = 0x30,

            R_RAM_FUNCTION_ENABLE = 0x40,
            R_RAM_FUNCTION_SET = 0x41,
            R_RAM_RESPONSIVITY_CHB_1550 = 0x42,
            R_RAM_CONVERSION_GAIN_CHB_1550 = 0x45,

            /// <summary>
            /// The DC offsets for channels A and B have no fixed LSB-to-MSB distance: CHB_LGAIN
            /// goes 0x4C to 0xB8 and CHA_LGAIN goes 0x4D to 0xB5.
            /// </summary>
            R_RAM_DC_OFFSET_CHB_LGAIN_LSB = 0x4C,
            R_RAM_DC_OFFSET_CHA_LGAIN_LSB = 0x4D,
            R_RAM_CALIBRATION_AVERAGE_TIME = 0x4E,
            R_RAM_DC_OFFSET_CHB_MGAIN_LSB = 0x53,
            R_RAM_DC_OFFSET_CHB_HGAIN_LSB = 0x54,
            R_RAM_BAND_CHANGED_GAIN_CHB = 0x57,
            R_RAM_BAND_CHANGED_GAIN_CHA = 0x58,

            R_RAM_CONVERSION_GAIN_CHB_1310 = 0x59, // 850 / 1310/ 1550 times of gain
            R_RAM_CONVERSION_GAIN_CHB_850 = 0x5A, // 850 / 1310/ 1550 times of gain
            R_RAM_RESPONSIVITY_CHB_1310 = 0x5B,
            R_RAM_RESPONSIVITY_CHB_850 = 0x5C,

            R_RAM_FILTER_SELECTION_CHB = 0x6E,
            R_RAM_FILTER_SELECTION_CHA = 0x6F,
            /// <summary>
            /// Channels C and D use a regular layout: six LSBs at 0x70 to 0x75 (C low, mid, high,
            /// then D), followed by the matching MSBs in the same order. So each MSB is its LSB
            /// plus 6, for example CHD_HGAIN 0x75 to 0x7B.
            /// </summary>
            R_RAM_DC_OFFSET_CHC_LGAIN_LSB = 0x70,
            R_RAM_DC_OFFSET_CHC_MGAIN_LSB = 0x71,
            R_RAM_DC_OFFSET_CHC_HGAIN_LSB = 0x72,
            R_RAM_DC_OFFSET_CHD_LGAIN_LSB = 0x73,
            R_RAM_DC_OFFSET_CHD_MGAIN_LSB = 0x74,
            R_RAM_DC_OFFSET_CHD_HGAIN_LSB = 0x75,
            R_RAM_DC_OFFSET_CHC_LGAIN_MSB = 0x76,
            R_RAM_DC_OFFSET_CHC_MGAIN_MSB = 0x77,
            R_RAM_DC_OFFSET_CHC_HGAIN_MSB = 0x78,
            R_RAM_DC_OFFSET_CHD_LGAIN_MSB = 0x79,
            R_RAM_DC_OFFSET_CHD_MGAIN_MSB = 0x7A,
            R_RAM_DC_OFFSET_CHD_HGAIN_MSB = 0x7B,

            R_RAM_BAND_CHANGED_GAIN_CHC = 0x7E,
            R_RAM_BAND_CHANGED_GAIN_CHD = 0x7F,
            R_RAM_FPGA_VERSION = 0x81,
            R_RAM_SOFTWARE_VERSION = 0x82,
            R_RAM_TEMPERATURE = 0x83,
            /// <summary>
            /// Optical power halves are scattered too: CHB has its MSB at 0x84 and its LSB at 0xB2,
            /// while CHA's pair sits together at 0xB0/0xB1.
            /// </summary>
            R_RAM_OPTICAL_POWER_CHB_MSB = 0x84,
            R_RAM_SYSTEM_ALARM = 0x86,
            R_RAM_FILTER_SELECTION_CHC = 0x87,
            R_RAM_FILTER_SELECTION_CHD = 0x88,
            R_RAM_SAMPLE_RATE_CALIBRATION_ALARM = 0x8C,
            R_RAM_SAMPLE_RATE = 0x8D,
            R_RAM_SAMPLE_RATE_CALIBRATION = 0x8E,
            R_RAM_EXPECTED_ACQUISITION_TIME = 0x8F,
            R_RAM_OPTICAL_CURRENT = 0x90,  // 850 VCSEL OLD FIELD: don't use
            R_RAM_BIAS_USER_OFFSET_CHA_MSB = 0x91,
            R_RAM_BIAS_USER_OFFSET_CHA_LSB = 0x92,
            R_RAM_BIAS_USER_OFFSET_CHB_MSB = 0x93,
            R_RAM_BIAS_USER_OFFSET_CHB_LSB = 0x94,

            R_RAM_DISABLE_OLD_DATA_PROTECTION = 0x95,
            R_RAM_AUTOSCALE_SKIP_ACQUIRECLOCK = 0x96,

            R_RAM_CONVERSION_GAIN_CHA_1550 = 0x97, // 850 / 1310/ 1550 times of gain, OLD VCSEL FIELD don't use
            R_RAM_CONVERSION_GAIN_CHA_1310 = 0x98, // 850 / 1310/ 1550 times of gain , OLD VCSEL FIELD don't use
            R_RAM_CONVERSION_GAIN_CHA_850 = 0x99, // 850 / 1310/ 1550 times of gain, OLD VCSEL FIELD don't use

            R_RAM_RESPONSIVITY_CHA_1550 = 0x9A,
            R_RAM_RESPONSIVITY_CHA_1310 = 0x9B,
            R_RAM_RESPONSIVITY_CHA_850 = 0x9C,

            R_RAM_DC_OFFSET_CHA_MGAIN_LSB = 0x9D,
            R_RAM_DC_OFFSET_CHA_HGAIN_LSB = 0x9E,

            R_RAM_SAMPLING_RATE_TYPE = 0x9F,
            R_RAM_SAMPLING_RATE_FIRM = 0xA0,

            R_RAM_WAVELENGTH_CHB = 0xA3,
            R_RAM_WAVELENGTH_CHA = 0xA4,

            R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHB = 0xA5,
            R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHA = 0xA6,
            R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHB = 0xA7,
            R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHA = 0xA8,
            R_RAM_SLEW_RATE_CHA = 0xAB,
            R_RAM_SLEW_RATE_CHB = 0xAC,
            R_RAM_WRONG_INPUT_STATUS = 0xAD,  // Bitfield: BIT0: wrong trigger input for clock and data recovery, BIT2: wrong trigger input for trigger optical power
            R_RAM_TRIGGER_UPDATING = 0xAE,
            R_RAM_TRIGGER_FREERUNNING = 0xAF,
            R_RAM_OPTICAL_POWER_CHA_MSB = 0xB0,
            R_RAM_OPTICAL_POWER_CHA_LSB = 0xB1,
            R_RAM_OPTICAL_POWER_CHB_LSB = 0xB2,

            R_RAM_DC_OFFSET_CHA_LGAIN_MSB = 0xB5,
            R_RAM_DC_OFFSET_CHA_MGAIN_MSB = 0xB6,
            R_RAM_DC_OFFSET_CHA_HGAIN_MSB = 0xB7,
            R_RAM_DC_OFFSET_CHB_LGAIN_MSB = 0xB8,
            R_RAM_DC_OFFSET_CHB_MGAIN_MSB = 0xB9,
            R_RAM_DC_OFFSET_CHB_HGAIN_MSB = 0xBA,

            R_RAM_SCOPEBOARD_LOG_UPDATING = 0xBC,
            R_RAM_TEST_PATTERN = 0xBD,

            R_RAM_BIAS_USER_OFFSET_CHC_MSB = 0xC4,
            R_RAM_BIAS_USER_OFFSET_CHC_LSB = 0xC5,
            R_RAM_BIAS_USER_OFFSET_CHD_MSB = 0xC6,
            R_RAM_BIAS_USER_OFFSET_CHD_LSB = 0xC7,

           

            /// <summary>
            /// Both SMF blocks list channels A, B, C, D in order. Each VCSEL entry below is its
            /// plain SMF partner plus 8, for example CONVERSION_GAIN_CHA_850_SMF 0xC8 to 0xD0 and
            /// RESPONSIVITY_CHA_850_SMF 0xCC to 0xD4.
            /// </summary>
            R_RAM_CONVERSION_GAIN_CHA_850_SMF = 0xC8, 
            R_RAM_CONVERSION_GAIN_CHB_850_SMF = 0xC9, 
            R_RAM_CONVERSION_GAIN_CHC_850_SMF = 0xCA, 
            R_RAM_CONVERSION_GAIN_CHD_850_SMF = 0xCB, 

            R_RAM_RESPONSIVITY_CHA_850_SMF = 0xCC,
            R_RAM_RESPONSIVITY_CHB_850_SMF = 0xCD,
            R_RAM_RESPONSIVITY_CHC_850_SMF = 0xCE,
            R_RAM_RESPONSIVITY_CHD_850_SMF = 0xCF,
            R_RAM_CONVERSION_GAIN_CHA_850_SMF_VCSEL = 0xD0,
            R_RAM_CONVERSION_GAIN_CHB_850_SMF_VCSEL = 0xD1,
            R_RAM_CONVERSION_GAIN_CHC_850_SMF_VCSEL = 0xD2,
            R_RAM_CONVERSION_GAIN_CHD_850_SMF_VCSEL = 0xD3,
            R_RAM_RESPONSIVITY_CHA_850_SMF_VCSEL = 0xD4,
            R_RAM_RESPONSIVITY_CHB_850_SMF_VCSEL = 0xD5,
            R_RAM_RESPONSIVITY_CHC_850_SMF_VCSEL = 0xD6,
            R_RAM_RESPONSIVITY_CHD_850_SMF_VCSEL = 0xD7,

         
            /// <summary>
            /// Channels C and D go in wavelength order 1550, 1310, 850, as do CHA's conversion gain
            /// (0x97 to 0x99) and responsivity (0x9A to 0x9C). CHB's entries are spread out instead
            /// (1550 at 0x45, 1310 at 0x59, 850 at 0x5A).
            /// </summary>
            R_RAM_CONVERSION_GAIN_CHC_1550 = 0xDD,
            R_RAM_CONVERSION_GAIN_CHC_1310 = 0xDE,
            R_RAM_CONVERSION_GAIN_CHC_850 = 0xDF,
            R_RAM_CONVERSION_GAIN_CHD_1550 = 0xE0,
            R_RAM_CONVERSION_GAIN_CHD_1310 = 0xE1,
            R_RAM_CONVERSION_GAIN_CHD_850 = 0xE2,

            R_RAM_RESPONSIVITY_CHC_1550 = 0xE3,
            R_RAM_RESPONSIVITY_CHC_1310 = 0xE4,
            R_RAM_RESPONSIVITY_CHC_850 = 0xE5,
            R_RAM_RESPONSIVITY_CHD_1550 = 0xE6,
            R_RAM_RESPONSIVITY_CHD_1310 = 0xE7,
            R_RAM_RESPONSIVITY_CHD_850 = 0xE8,



            R_RAM_WAVELENGTH_CHC = 0xF1,
            R_RAM_WAVELENGTH_CHD = 0xF2,
            /// <summary>
            /// In this run D comes before C for both filter corrections (0xF3/0xF4, 0xF5/0xF6), but
            /// slew rate puts C first (0xF9/0xF9+1).
            /// </summary>
            R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHD = 0xF3,
            R_RAM_OPTICAL_FILTER_CORRECTION_EXR_CHC = 0xF4,
            R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHD = 0xF5,
            R_RAM_OPTICAL_FILTER_CORRECTION_POW_CHC = 0xF6,
            R_RAM_SLEW_RATE_CHC = 0xF9,
            R_RAM_SLEW_RATE_CHD = 0xFA,
            R_RAM_OPTICAL_POWER_CHC_LSB = 0xFB, //no use
            R_RAM_OPTICAL_POWER_CHC_MSB = 0xFC,
            R_RAM_OPTICAL_POWER_CHD_LSB = 0xFD, //no use
            R_RAM_OPTICAL_POWER_CHD_MSB = 0xFE,


            /// <summary>
            /// From here on, IDs are 0x100 (256) or more and no longer fit in one byte. Anything
            /// that stores or sends a parameter ID needs at least 9 bits to reach 0x1DA.
            /// </summary>
            R_RAM_SELF_TEST_RESULT = 0x100,
            R_RAM_CALIBRATION_RESULT = 0x102,
            R_RAM_SCOPE_INFORMATION_BITS_CHA = 0x105,
            R_RAM_SCOPE_INFORMATION_BITS_CHB = 0x106,
            R_RAM_SCOPE_INFORMATION_BITS_CHC = 0x107,
            R_RAM_SCOPE_INFORMATION_BITS_CHD = 0x108,

            /// <summary>
            /// The four responsivity-current IDs, one per channel, come directly after the four
            /// information-bit IDs at 0x105 to 0x108, with both runs in channel order A to D.
            /// </summary>
            R_RAM_RESPONSIVITY_CURRENT_CHA = 0x109,
            R_RAM_RESPONSIVITY_CURRENT_CHB = 0x10A,
            R_RAM_RESPONSIVITY_CURRENT_CHC = 0x10B,
            R_RAM_RESPONSIVITY_CURRENT_CHD = 0x10C,

    
            /// <summary>
            /// Both calibration records use the same three-ID layout of temperature, date MSB and
            /// date LSB, with the MSB first. One record starts at 0x12C and the other at 0x130, 4
            /// higher.
            /// </summary>
            R_RAM_CALIBRATION_TEMPERATURE_600K = 0x12C,
            R_RAM_CALIBRATION_DATE_600K_MSB = 0x12D,
            R_RAM_CALIBRATION_DATE_600K_LSB = 0x12E,

            R_RAM_CALIBRATION_TEMPERATURE = 0x130,
            R_RAM_CALIBRATION_DATE_MSB = 0x131,
            R_RAM_CALIBRATION_DATE_LSB = 0x132,
            R_RAM_CALIBRATION_VERSION_CHANGED = 0x133,

            R_RAM_CRU_AUTO_RELOCK = 0x140,

            /// <summary>
            /// The IDs in the rest of the enum sit between 0x19A and 0x1DA, which stays below
            /// FirmwareParameterIDCount.
            /// </summary>
            R_RAM_DEBUG_MODE = 0x19A,
            R_RAM_ADC_DIRECT_READ = 0x19B,
            R_RAM_TOTAL_DIVIDER_LSB = 0x19E,
            R_RAM_TOTAL_DIVIDER_MSB = 0x19F,

            R_RAM_PRECISION_TIMEBASE_ENABLE = 0x1AA,
            R_RAM_NUMBER_OF_SAMPLES_2N = 0x1AB,
            R_RAM_VG1p = 0x1AE,
            R_RAM_VG1m = 0x1AF,
            R_RAM_VG2p = 0x1B0,
            R_RAM_VG2m = 0x1B1,
            R_RAM_SRDI = 0x1B9,
            R_RAM_NLTL = 0x1BB,
            R_RAM_PLL_RDATA = 0x1C2,
            R_RAM_PLL_RDATA2 = 0x1C3,
            R_RAM_MAIN_PORT_SAMPLER1 = 0x1CA,
            R_RAM_MAIN_PORT_SAMPLER2 = 0x1CB,
            R_RAM_CRU_VPH = 0x1CD,
            R_RAM_CRU_VPH_MAX = 0x1CF,
            R_RAM_CRU_VPH_MIN = 0x1D0,
            R_RAM_CRU_VPH_STEP = 0x1D1,

            /// <summary>
            /// These four IDs run one after another from 0x1D7. The last, 0x1DA (474), is the
            /// largest value in the enum, so adding a member at 0x200 or above would pass the 512
            /// bound.
            /// </summary>
            R_RAM_OE1_DAC_SMF = 0x1D7,
            R_RAM_OE1_DAC_MMF = 0x1D8,
            R_RAM_OE2_DAC_SMF = 0x1D9,
            R_RAM_OE2_DAC_MMF = 0x1DA



        }
    }
    }
}
