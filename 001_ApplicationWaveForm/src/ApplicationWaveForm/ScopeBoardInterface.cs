/*
 * Top-level client for the scope board. It owns one FirmwareConnection, a BoardCommonInterface
 * built on that connection, and one FirmwareChannelData per Scope.Channel, and it exposes board
 * registers as typed properties. Connect opens the socket and, outside factory mode, reads the
 * firmware version and board name, refreshes the command ID list, disables old-data protection and
 * loads the whole parameter cache. Disconnect restores protection and sends CLOSE_CONNECTION. Many
 * setters write through to the board while their getters read the cache; status-like properties
 * query the board on every read. CRU setters also request a CRU update unless a force-update
 * bracket is open, and slow commands run with a longer read timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using FD = ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm
{
    /// <summary>
    /// スコープボード(ファームウェア)との通信クラス．
    /// ScopePresenter が受け取った IPEndPoint にTCPで接続し，FirmwareDefine のコマンドとパラメータ(レジスタ)で
    /// サンプリングデータの読み出し，補正値(RAM/ROM)の読み書き，ハードウェアの更新を行います．
    /// </summary>
    internal partial class ScopeBoardInterface
    {
        #region 定義
        /// <summary>
        /// メインボードの名前
        /// </summary>
        public enum FirmwareMainBoardName : int
        {
            A21 = 0,
            A51 = 1,
        }

        /// <summary>
        /// 補正値の型情報 (下位4bitがバイト数)
        /// </summary>
        public enum TypeInfo : int
        {
            None = 0x00,
            Bit8 = 0x01,
            Bit16 = 0x02,
            Bit32 = 0x04,
            Bit64 = 0x08,
            /// <summary>
            /// The high nibble 1 marks signed types and the low nibble gives the byte count; for
            /// example, Int32 = 0x14 is signed and 4 bytes wide.
            /// </summary>
            Int8 = 0x11,
            Int16 = 0x12,
            Int32 = 0x14,
            Int64 = 0x18,
        }

        /// <summary>
        /// 補正値を持つボードの種類
        /// </summary>
        public enum BoardType : int
        {
            Scope = 0,
            Sampler = 1,
            OE = 2,
            Trigger = 3,
            CRU = 4,
        }

        /// <summary>
        /// 補正ID．標準の Adjustment ダイアログの補正種別の番号 (AdjustmentDialogForm.CorrectionModel の一覧) と
        /// CorrectionUIEnabledTable の並び (0～47, 64, 65) のとおりです．
        /// 60G 専用の補正 (LeakGain～, OE_VCC～) の番号は一覧にないため空いている 48～59 に置いています．
        /// 版によって綴りの異なる名前は同じ値の別名です．
        /// </summary>
        public enum CorrectionID : int
        {
            Sampler_DAC = 0,
            Sampler_DACOffset = 1,
            Sampler_DACTemperatureGain = 2,
            Sampler_SRDI = 3,
            Sampler_SRDITemperatureGain = 4,
            Sampler_SRDV = 5,
            Sampler_SRDVTemperatureGain = 6,
            Sampler_FilterExR = 7,
            Sampler_FilterPower = 8,
            Sampler_IFGain = 9,
            Sampler_DCOffset = 10,
            Sampler_LeakPhaseShifter = 11,
            Sampler_LeakDelay = 12,
            Sampler_LeakFIR = 13,
            Sampler_StrobeOffset = 14,
            Sampler_StrobePeriod = 15,
            Sampler_StrobeTiming = 16,
            Sampler_StrobeDelay = 17,
            Sampler_Linearity = 18,
            OE_ConversionGain = 19,
            OE_Responsivity = 20,
            OE_Slope = 21,
            OE_InterceptVoltage = 22,
            OE_InterceptCurrent = 23,
            Scope_SlewRate = 24,
            OE_InterceptVoltageFixed = 25,
            OE_InterceptCurrentFixed = 26,
            CRU_RefVoltage_VREF = 27,
            CRU_InputAmpVoltage_VAC = 28,
            CRU_RefVoltage_VREF_NRZ = 29,
            CRU_InputAmpVoltage_VAC_NRZ = 30,
            CRU_LockDetect100ppm = 31,
            CRU_LockDetect1ppm = 32,
            CRU_VcoThresholdHigh_1 = 33,
            CRU_VcoThresholdLow = 34,
            CRU_VcoUnlockCount = 35,
            Sampler_FilterGain = 36,
            Sampler_FilterPhase = 37,
            Sampler_FilterTaps50 = 38,
            Sampler_FilterTaps75 = 39,
            CRU_VcoThresholdHigh_2 = 40,
            CRU_VcoThresholdHigh_3 = 41,
            Sampler_FilterTaps33GHz = 42,
            Sampler_FilterTaps40GHz = 43,
            Sampler_FilterTaps43GHz = 44,
            OE_CwPowerSourceDiff = 45,
            OE_AdcTransientCorr = 46,
            OE_OutRangeSlope2 = 47,
            Sampler_LeakGain = 48,
            Sampler_NLTL = 49,
            Sampler_FilterExR_Correction = 50,
            Sampler_FilterPhase_Correction = 51,
            Sampler_SamplingRate_DependencyGain = 52,
            Sampler_SamplingRate_DependencyPhase = 53,
            OE_VCC = 54,
            OE_VEE1 = 55,
            OE_VEE2 = 56,
            OE_VB = 57,
            OE_Inputpower_DependencyGain = 58,
            OE_Inputpower_DependencyPhase = 59,
            Sampler_Leak_Phase_Shifter_a1 = 64,
            Sampler_Leak_Phase_Shifter_a2 = 65,
            /// <summary>振幅校正の生データ (ゼロスロット)．一覧にない番号です</summary>
            GetCalibration = 0x70,

            /// <summary>
            /// Each alias has the same underlying value as its primary name, so a switch or
            /// comparison cannot tell them apart, and ToString on such a value may return either
            /// name.
            /// </summary>
            CorrectData = Sampler_Linearity,
            Sampler_AmpDCOffset = Sampler_DCOffset,
            Sampler_DAC_Value = Sampler_DAC,
            Sampler_DAC_Offset = Sampler_DACOffset,
            Sampler_DAC_TempCorrection = Sampler_DACTemperatureGain,
            Sampler_SRDI_TempGain = Sampler_SRDITemperatureGain,
            Sampler_NLTLDACValue = Sampler_NLTL,
            Sampler_FilterPowerCompensation = Sampler_FilterPower,
            Sampler_FilterExRCorrection = Sampler_FilterExR_Correction,
            Sampler_FilterPhaseCorrection = Sampler_FilterPhase_Correction,
            Sampler_LeakPhaseShifter_a1 = Sampler_Leak_Phase_Shifter_a1,
            Sampler_LeakPhaseShifter_a2 = Sampler_Leak_Phase_Shifter_a2,
            Sampler_FilterTapsFor43GHz = Sampler_FilterTaps43GHz,
            Filter_FilterTapsFor40GHz = Sampler_FilterTaps40GHz,
            Filter_FilterGain = Sampler_FilterGain,
            /// <summary>60G の一覧の "Leak Time Shifter" (標準の "Leak Phase Shifter" の位置．60G の補正ファイルは Sampler_LeakPhaseShifter で書く)</summary>
            Sampler_LeakTimeShifter = Sampler_LeakPhaseShifter,

            OE_VoltageSlopeIntercept = OE_Slope,
            OE_CWPowerSourceDifference = OE_CwPowerSourceDiff,
            OE_ADCTransientCorrection = OE_AdcTransientCorr,
            OE_Out_SlopeRange2 = OE_OutRangeSlope2,
            OE_VccDACValue = OE_VCC,
            OE_Vee1DACValue = OE_VEE1,
            OE_Vee2DACValue = OE_VEE2,
            OE_VbDACValue = OE_VB,

            /// <summary>本体 (Scope) の SRDV: 補正ファイルは Sampler_SRDV の名前で [Scope] に書く</summary>
            Scope_SRDV = Sampler_SRDV,
            Scope_SRDV_TempGain = Sampler_SRDVTemperatureGain,
            Scope_High_LowSlewRate = Scope_SlewRate,

            Cru_VAC = CRU_InputAmpVoltage_VAC,
            Cru_VAC_NRZ = CRU_InputAmpVoltage_VAC_NRZ,
            Cru_VREF = CRU_RefVoltage_VREF,
            Cru_VREF_NRZ = CRU_RefVoltage_VREF_NRZ,
        }

        /// <summary>
        /// R_RAM_FUNCTION_ENABLE / R_RAM_FUNCTION_SET のビット
        /// </summary>
        [Flags]
        public enum FunctionBits : ushort
        {
            None = 0x0000,
            /// <summary>
            /// The three bits can be combined, e.g. 0x0003 for CRUEnabled | HighFrequencyCRU.
            /// </summary>
            CRUEnabled = 0x0001,
            HighFrequencyCRU = 0x0002,
            LowFrequencyCRU = 0x0004,
        }

        /// <summary>
        /// R_RAM_SCOPE_INFORMATION_BITS_CHx のビット
        /// </summary>
        [Flags]
        public enum ScopeInformationBits : ushort
        {
            None = 0x0000,
            Electrical = 0x0001,
            OpticalSMF = 0x0002,
            OpticalMMF = 0x0004,
        }

        /// <summary>
        /// R_RAM_CALIBRATION_RESULT のビット (0 が成功)
        /// </summary>
        [Flags]
        public enum AmplitudeCalibrationResultBits : int
        {
            /// <summary>
            /// Success is the absence of both failure bits, so a check must compare the whole value
            /// with 0.
            /// </summary>
            AmplitudeCalibrationSuccess = 0x0000,
            CalibrationFailedByApplication = 0x4000,
            CalibrationFailedByTableCheckError = 0x8000,
        }
        #endregion

        public ScopeBoardInterface()
        {
            Connection = new FirmwareConnection();
            CommonInterface = new BoardCommonInterface(Connection);
            // This first refresh runs before any board name has been read. Connect refreshes the
            // list again after setting MainBoardName.
            CommonInterface.UpdateCommandIDList();
            channels = new Dictionary<Scope.Channel, FirmwareChannelData>();
            foreach (Scope.Channel channel in Enum.GetValues(typeof(Scope.Channel)))
            {
                // Every Scope.Channel value gets an entry, and all entries share this one
                // connection and its lock.
                channels[channel] = new FirmwareChannelData(channel, Connection);
            }
        }

        private readonly Dictionary<Scope.Channel, FirmwareChannelData> channels;

        #region 接続
        public FirmwareConnection Connection { get; private set; }

        public BoardCommonInterface CommonInterface { get; private set; }

        public FirmwareChannelData this[Scope.Channel channel]
        {
            // Cannot miss, because the constructor fills one entry for each Scope.Channel value.
            get { return channels[channel]; }
        }

        public bool Connected
        {
            get { return Connection.Connected; }
        }

        /// <summary>
        /// Stays 0 until a connection outside factory mode succeeds.
        /// </summary>
        public ushort FirmwareVersion { get; private set; }

        public void Connect(IPEndPoint boardConnection)
        {
            if (!Connection.Connect(boardConnection))
            {
                // A failed connect raises nothing and changes no state here, so callers must check
                // Connected.
                return;
            }

            try
            {
                // In factory mode none of the setup below runs, so FirmwareVersion, MainBoardName
                // and the cache keep their previous values.
                if (!Connection.IsFactoryMode)
                {
                    // Bit 15 of the version register is masked off; for example, 0x8123 becomes
                    // 0x0123.
                    FirmwareVersion = (ushort)(Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SOFTWARE_VERSION) & 0x7FFF);
                    // MainBoardName is set before the command ID list is refreshed on the next
                    // line.
                    CommonInterface.MainBoardName = GetMainBoardName();
                    CommonInterface.UpdateCommandIDList();

                    // Disable Old Data Protection
                    Connection.SetParameter(FD.FirmwareParameterID.R_RAM_DISABLE_OLD_DATA_PROTECTION, 0xFFFF);

                    // Update Cache Info.
                    Connection.UpdateAllCacheParameter();
                }
            }
            catch
            {
                // Any failure during setup, including the fifth failed retry inside Query, drops
                // the connection, so Connected is false afterwards.
                Connection.Disconnect();
            }
        }

        public void Disconnect()
        {
            // Not connected means nothing is sent, so old-data protection is restored only over a
            // live socket.
            if (!Connection.Connected)
            {
                return;
            }

            lock (Connection.SocketLockObject)
            {
                try
                {
                    // Old-data protection is set back to 0 before closing. The finally closes the
                    // socket even if this exchange throws, and the exception still reaches the
                    // caller.
                    Connection.SetParameter(FD.FirmwareParameterID.R_RAM_DISABLE_OLD_DATA_PROTECTION, 0x0000);
                    // CLOSE_CONNECTION is written without reading any reply.
                    Connection.WriteCommand(FD.FirmwareCommandID.CLOSE_CONNECTION);
                }
                finally
                {
                    Connection.Disconnect();
                }
            }
        }

        public FirmwareMainBoardName GetMainBoardName()
        {
            if (!Connection.CanCommunicate)
            {
                // Offline, the name cached in CommonInterface from the last successful connect is
                // returned.
                return CommonInterface.MainBoardName;
            }
            // The one-byte reply is cast straight to the enum, so 0 means A21 and 1 means A51.
            return (FirmwareMainBoardName)Connection.ExecuteCommand((byte)FD.FirmwareCommandID.GET_BOARD_NAME);
        }

        public bool IsScope60GHzBoard()
        {
            // Offline, the result depends on the name cached at the last connect.
            return GetMainBoardName() == FirmwareMainBoardName.A51;
        }

        public int ReadBoardVersion(Scope.BoardVersionNumber board, Scope.Channel channel)
        {
            if (!Connection.CanCommunicate)
            {
                return 0;
            }
            // The request is command, board number, channel. The reply is a big-endian 16-bit
            // version, and 0 is returned when offline.
            byte[] data = Connection.Query(2, (byte)FD.FirmwareCommandID.GET_BOARD_VERSION, (byte)board, (byte)channel);
            return (data[0] << 8) | data[1];
        }

        public uint ScopeApplicationVersionNumber
        {
            // Unlike FirmwareVersion, this keeps bit 15 and queries the board on every read, or
            // falls back to the cache when offline.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SOFTWARE_VERSION); }
        }

        public uint FPGADateCode
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_FPGA_VERSION); }
        }
        #endregion

        #region パラメータ
        public ushort GetParameter(int index)
        {
            // A raw index into the parameter table; it must lie inside the cache or the cache
            // access throws.
            return Connection.GetParameter(index);
        }

        public void SetParameter(int index, ushort value)
        {
            Connection.SetParameter(index, value);
        }

        /// <summary>
        /// 設定したパラメータをハードウェアに反映します
        /// </summary>
        public void UpdateParameters()
        {
            // Offline, nothing is sent and no error is raised, so the registers written so far
            // take effect only once this succeeds while connected.
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.UPDATE_HARDWARE);
        }

        public void UpdateHardwareChannel(Scope.Channel channel)
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.UPDATE_HARDWARE_CHANNEL, (byte)channel);
        }

        public void ForceUpdate()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.FORCE_UPDATE);
        }

        /// <summary>
        /// パラメータのキャッシュをボードの値で読み直します
        /// </summary>
        public void ResetAllParameters()
        {
            // Does nothing offline or in factory mode, leaving the cache as it was.
            Connection.UpdateAllCacheParameter();
        }

        public uint ClockFrequency
        {
            // Both getter halves come from the cache and reflect the last value written or loaded,
            // not a fresh read. The setter writes the low word, then the high word.
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_REG_LSB, FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_REG_MSB); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_REG_LSB, FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_REG_MSB, value); }
        }

        public ushort ClockFrequencyMultiplier
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_MULTIPLIER_REG); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_MULTIPLIER_REG, value); }
        }

        public Scope.SamplingMode SampleType
        {
            get { return (Scope.SamplingMode)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_SAMPLE_TYPE); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_SAMPLE_TYPE, (ushort)value); }
        }

        public Scope.TestPattern PatternLengthType
        {
            get { return (Scope.TestPattern)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_TEST_PATTERN); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_TEST_PATTERN, (ushort)value); }
        }

        public uint InputPatternLength
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_INPUT_PATTERN_LENGTH_LSB, FD.FirmwareParameterID.R_RAM_INPUT_PATTERN_LENGTH_MSB); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_INPUT_PATTERN_LENGTH_LSB, FD.FirmwareParameterID.R_RAM_INPUT_PATTERN_LENGTH_MSB, value); }
        }

        /// <summary>
        /// 画面に表示するビット数(タイムスケール)
        /// </summary>
        public ushort NumberOfBits
        {
            // Reads the cache only; the setter updates both the cache and the board.
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_TIME_SCALE); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_TIME_SCALE, value); }
        }

        public uint BitOffsetWhole
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_TIME_OFFSET_WHOLE_LSB, FD.FirmwareParameterID.R_RAM_TIME_OFFSET_WHOLE_MSB); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_TIME_OFFSET_WHOLE_LSB, FD.FirmwareParameterID.R_RAM_TIME_OFFSET_WHOLE_MSB, value); }
        }

        public byte BitOffsetFractional
        {
            // Only the low byte of the 16-bit register is kept.
            get { return (byte)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_TIME_OFFSET_FRACTIONAL); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_TIME_OFFSET_FRACTIONAL, value); }
        }

        public ushort MaximumNumberOfSamples
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_MAX_NUMBER_OF_SAMPLES); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_MAX_NUMBER_OF_SAMPLES, value); }
        }

        /// <summary>
        /// 1回のサンプリングで得られるサンプル数 (ボードが決める値)
        /// </summary>
        public int NumberOfUniqueSamples
        {
            // Unlike most cached getters here, this asks the board on every read while connected.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_NUM_UNIQUE_SAMPLES); }
        }

        public ushort NumberOfSample_VariableFlag
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_VARIABLE); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_VARIABLE, value); }
        }

        public ushort NumberOfSample_Numerator
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_NUMERATOR); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_NUMERATOR, value); }
        }

        public ushort NumberOfSample_Denomiator
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_DENOMATOR); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_NUM_OF_SAMPLE_DENOMATOR, value); }
        }

        public Scope.SamplingRateType SamplingRateType
        {
            get { return (Scope.SamplingRateType)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_SAMPLING_RATE_TYPE); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_SAMPLING_RATE_TYPE, (ushort)value); }
        }

        /// <summary>
        /// 現在のサンプリングレート [Sa/s] (レジスタは100Sa/s単位)
        /// </summary>
        public double CurrentSampleRate
        {
            // The register is in units of 100 Sa/s; for example, a value of 1500 gives 150 000
            // Sa/s.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SAMPLE_RATE) * 100.0; }
        }

        public uint TotalDivider
        {
            // A live read of two words, high word first, under one lock.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_TOTAL_DIVIDER_LSB, FD.FirmwareParameterID.R_RAM_TOTAL_DIVIDER_MSB); }
        }

        public FunctionBits FunctionEnable
        {
            get { return (FunctionBits)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_FUNCTION_ENABLE); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_FUNCTION_ENABLE, (ushort)value); }
        }

        /// <summary>
        /// ボードが実際に有効にしている機能
        /// </summary>
        public FunctionBits FunctionSet
        {
            // Read live from the board, whereas FunctionEnable returns the cached requested bits,
            // so the two can differ.
            get { return (FunctionBits)Connection.GetParameter(FD.FirmwareParameterID.R_RAM_FUNCTION_SET); }
        }

        public bool TriggerUpdating
        {
            // Any nonzero register value reads as true; the setter writes 1 or 0.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_TRIGGER_UPDATING) != 0; }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_TRIGGER_UPDATING, (ushort)(value ? 1 : 0)); }
        }

        public bool IsTriggerFreeRunning
        {
            // A live read, because this register is state that the board reports.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_TRIGGER_FREERUNNING) != 0; }
        }

        public Scope.TriggerWrongInputState TriggerWrongInput
        {
            get { return (Scope.TriggerWrongInputState)Connection.GetParameter(FD.FirmwareParameterID.R_RAM_WRONG_INPUT_STATUS); }
        }

        public bool AutoscaleSkipAcquireClock
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_AUTOSCALE_SKIP_ACQUIRECLOCK) != 0; }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_AUTOSCALE_SKIP_ACQUIRECLOCK, (ushort)(value ? 1 : 0)); }
        }

        public bool DebugMode
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_DEBUG_MODE) != 0; }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_DEBUG_MODE, (ushort)(value ? 1 : 0)); }
        }

        public bool ADCDebugMode
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_ADC_DIRECT_READ) != 0; }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_ADC_DIRECT_READ, (ushort)(value ? 1 : 0)); }
        }

        public ushort VG1pParam
        {
            // These VG, SRDI and NLTL getters query the board on every read instead of reading the
            // cache.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_VG1p); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_VG1p, value); }
        }

        public ushort VG1mParam
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_VG1m); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_VG1m, value); }
        }

        public ushort VG2pParam
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_VG2p); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_VG2p, value); }
        }

        public ushort VG2mParam
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_VG2m); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_VG2m, value); }
        }

        public ushort SRDI
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SRDI); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_SRDI, value); }
        }

        public ushort NLTL
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_NLTL); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_NLTL, value); }
        }

        public uint PLLRData
        {
            // PLL_RDATA is the low word and PLL_RDATA2 the high word, read live under one lock.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_PLL_RDATA, FD.FirmwareParameterID.R_RAM_PLL_RDATA2); }
        }

        public void SetMainPort(Scope.Sampler sampler, Scope.Port port)
        {
            // Any sampler other than Sampler1 selects the SAMPLER2 register.
            Connection.SetParameter(sampler == Scope.Sampler.Sampler1 ? FD.FirmwareParameterID.R_RAM_MAIN_PORT_SAMPLER1 : FD.FirmwareParameterID.R_RAM_MAIN_PORT_SAMPLER2, (ushort)port);
        }

        public Scope.PrecisionTriggerState PrecisionTriggerState
        {
            get { return (Scope.PrecisionTriggerState)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_PRECISION_TIMEBASE_ENABLE); }
            set
            {
                // The lock keeps the register write and the UPDATE_HARDWARE command together, so
                // no other thread's exchange falls between them.
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FD.FirmwareParameterID.R_RAM_PRECISION_TIMEBASE_ENABLE, (ushort)value);
                    UpdateParameters();
                }
            }
        }

        /// <summary>
        /// チャンネルのスルーレート (レジスタは0.01単位の符号付き)
        /// </summary>
        public double GetSlewRateParameter(int channel)
        {
            // channel 0 to 3 selects CHA to CHD; any other value throws IndexOutOfRangeException.
            var ids = new[] { FD.FirmwareParameterID.R_RAM_SLEW_RATE_CHA, FD.FirmwareParameterID.R_RAM_SLEW_RATE_CHB, FD.FirmwareParameterID.R_RAM_SLEW_RATE_CHC, FD.FirmwareParameterID.R_RAM_SLEW_RATE_CHD };
            // The register is read as signed; for example, 0xFF9C is −100, which gives −1.00.
            return (short)Connection.GetParameter(ids[channel]) / 100.0;
        }
        #endregion

        #region 温度・校正情報
        /// <summary>
        /// ボード温度 [℃] (bit15:アラーム, bit14:負, bit13-0:0.01℃単位)
        /// </summary>
        public double Temperature
        {
            // A live read, decoded by ToTemperature, which ignores the alarm bit.
            get { return ToTemperature(Connection.GetParameter(FD.FirmwareParameterID.R_RAM_TEMPERATURE)); }
        }

        public bool TemperatureAlarm
        {
            get
            {
                // Two separate reads; the system alarm register is read only when bit 15 of the
                // temperature register is clear.
                return (Connection.GetParameter(FD.FirmwareParameterID.R_RAM_TEMPERATURE) & 0x8000) != 0
                    || (Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SYSTEM_ALARM) & 0x0001) != 0;
            }
        }

        public bool InternalClockAlarm
        {
            // Bit 2 of the system alarm register.
            get { return (Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SYSTEM_ALARM) & 0x0004) != 0; }
        }

        public double CalibrationTemperature
        {
            get { return ToTemperature(Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_TEMPERATURE)); }
        }

        public double CalibrationTemperature_600kHz
        {
            get { return ToTemperature(Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_TEMPERATURE_600K)); }
        }

        public uint CalibrationDate
        {
            // A live read of the low and high words under one lock; the setter writes the low word
            // first.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_LSB, FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_MSB); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_LSB, FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_MSB, value); }
        }

        public uint CalibrationDate_600k
        {
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_600K_LSB, FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_600K_MSB); }
            set { Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_600K_LSB, FD.FirmwareParameterID.R_RAM_CALIBRATION_DATE_600K_MSB, value); }
        }

        /// <summary>
        /// サンプリングレートの変更で校正が必要になったか
        /// </summary>
        public bool CalRequiredforSampleRate
        {
            // Any nonzero value in the alarm register means a calibration is required.
            get { return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SAMPLE_RATE_CALIBRATION_ALARM) != 0; }
        }

        private static double ToTemperature(ushort value)
        {
            // The low 14 bits are hundredths of a degree and bit 14 is the sign. For example,
            // 0x4A28 has bit 14 set and 0x0A28 = 2600, giving −26.00 ℃.
            double temperature = (value & 0x3FFF) / 100.0;
            return ((value & 0x4000) != 0) ? -temperature : temperature;
        }
        #endregion

        #region CRU
        public Scope.CRUMode CRUMode
        {
            get { return (Scope.CRUMode)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_CRU_MODE); }
            // Goes through SetCRUParameter, so the register write and the update request share one
            // lock.
            set { SetCRUParameter(FD.FirmwareParameterID.R_RAM_CRU_MODE, (ushort)value); }
        }

        public long CRURate
        {
            // The cached 32-bit value is widened to long. The setter's uint cast keeps only the
            // low 32 bits.
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_CRU_RATE_LSB, FD.FirmwareParameterID.R_RAM_CRU_RATE_MSB); }
            set
            {
                lock (Connection.SocketLockObject)
                {
                    Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CRU_RATE_LSB, FD.FirmwareParameterID.R_RAM_CRU_RATE_MSB, (uint)value);
                    CRUUpdateParameters();
                }
            }
        }

        public Scope.CRULoopBandwidth CRULoopBandwidth
        {
            get { return (Scope.CRULoopBandwidth)Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_CRU_LOOP_BANDWIDTH); }
            set { SetCRUParameter(FD.FirmwareParameterID.R_RAM_CRU_LOOP_BANDWIDTH, (ushort)value); }
        }

        public bool CRUAutoRelock
        {
            get { return Connection.GetCachedParameter(FD.FirmwareParameterID.R_RAM_CRU_AUTO_RELOCK) != 0; }
            // Convert.ToUInt16 turns true into 1 and false into 0.
            set { SetCRUParameter(FD.FirmwareParameterID.R_RAM_CRU_AUTO_RELOCK, Convert.ToUInt16(value)); }
        }

        private void SetCRUParameter(FD.FirmwareParameterID id, ushort value)
        {
            lock (Connection.SocketLockObject)
            {
                Connection.SetParameter(id, value);
                CRUUpdateParameters();
            }
        }

        /// <summary>
        /// While true, CRU setters skip the per-change update request. Begin and end bracket a
        /// batch of changes.
        /// </summary>
        private bool IsCRUForceUpdate { get; set; }

        private void CRUUpdateParameters()
        {
            if (!IsCRUForceUpdate)
            {
                // Each CRU change outside a bracket writes 1 to the update register, asking for
                // one update per change.
                Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CRU_UPDATE_PARAMETER, 0x1);
            }
        }

        public void CRUForceUpdateParameters_begin()
        {
            IsCRUForceUpdate = true;
        }

        public void CRUForceUpdateParameters_end()
        {
            // Ending the bracket writes 2 once for the whole batch, then turns per-change requests
            // back on. Calling end without begin still sends the 2.
            Connection.SetParameter(FD.FirmwareParameterID.R_RAM_CRU_UPDATE_PARAMETER, 0x2);
            IsCRUForceUpdate = false;
        }

        public void Relock(Action updateCRUMonitor = null)
        {
            if (!Connection.CanCommunicate)
            {
                return;
            }
            // The command, its one-byte acknowledgement and the optional callback run under the
            // socket lock. A failure reopens the socket and is swallowed, so the caller sees no
            // error.
            Connection.ResetSocketIfActionFailedWithLock(() =>
            {
                Connection.WriteCommand(FD.FirmwareCommandID.CRU_RELOCK);
                Connection.ReadByte();
                if (updateCRUMonitor != null)
                {
                    // The callback runs while the lock is held, so its own connection calls on
                    // this thread go through the re-entrant lock without interleaving with other
                    // threads.
                    updateCRUMonitor();
                }
            });
        }

        /// <summary>
        /// CRUの状態 (flag, ロック状態, レート) を一度に読み出します
        /// </summary>
        public bool GetCRUMonitor(ref int flag, ref int status, ref Int64 rate)
        {
            if (!Connection.CanCommunicate)
            {
                return false;
            }
            byte[] data = null;
            Connection.ResetSocketIfActionFailedWithLock(() =>
            {
                Connection.WriteCommand(FD.FirmwareCommandID.GET_CRU_MONITOR);
                data = Connection.ReadExactly(10);
            });
            // data stays null only when the exchange threw, and it is reported as false.
            if (data == null)
            {
                return false;
            }
            flag = data[0];
            status = data[1];
            // Reply layout: byte 0 is the flag, byte 1 the lock status, and bytes 2 to 9 the rate.
            // BitConverter reads the rate in host byte order, unlike the big-endian register
            // replies.
            rate = BitConverter.ToInt64(data, 2);
            return true;
        }
        #endregion

        #region バッファ
        /// <summary>
        /// バッファのサンプリングが完了しているか (GET_BUFFER_STATUS の bit0:Buffer1, bit1:Buffer2)
        /// </summary>
        public bool CanReadSamplingData(Scope.BufferType bufferType)
        {
            // The enum's integer value itself is the mask tested against the status byte. Offline,
            // ExecuteCommand returns 0, so this reports false.
            int status = Connection.ExecuteCommand((byte)FD.FirmwareCommandID.GET_BUFFER_STATUS);
            return (status & (int)bufferType) != 0;
        }

        public void ReleaseBuffer(Scope.BufferType bufferType)
        {
            // Any buffer type other than Buffer1 releases buffer 2.
            Connection.ExecuteCommand((byte)(bufferType == Scope.BufferType.Buffer1 ? FD.FirmwareCommandID.RELEASE_BUFFER_1 : FD.FirmwareCommandID.RELEASE_BUFFER_2));
        }

        /// <summary>
        /// 両方のバッファを解放して次のサンプリングからやり直します
        /// </summary>
        public void ClearBuffer()
        {
            ReleaseBuffer(Scope.BufferType.Buffer1);
            ReleaseBuffer(Scope.BufferType.Buffer2);
        }
        #endregion

        #region 校正・計測
        public void Autoscale(Scope.Channels channels)
        {
            // The channel set is sent as one byte, keeping only its low 8 bits.
            LongCommand((byte)FD.FirmwareCommandID.AUTOSCALE, (byte)channels);
        }

        /// <summary>
        /// 入力クロックの周波数を測定します (ClockFrequency と同じ単位)
        /// </summary>
        public uint AcquireClockRate()
        {
            if (!Connection.CanCommunicate)
            {
                return 0;
            }
            // A four-byte big-endian reply; for example, 00 98 96 80 gives 10 000 000.
            byte[] data = Connection.Query(4, (byte)FD.FirmwareCommandID.COUNT_CLOCK_FREQUENCY);
            return (uint)((data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3]);
        }

        /// <summary>
        /// 振幅校正を実行し，結果 (AmplitudeCalibrationResultBits) を返します
        /// </summary>
        public int CalibrateAmplitude()
        {
            // The result register is read after the long command returns. Offline, nothing is sent
            // and GetParameter returns the cached result.
            LongCommand((byte)FD.FirmwareCommandID.CALIBRATE_AMPLITUDE);
            return Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CALIBRATION_RESULT);
        }

        public void CalibrateOpticalPower()
        {
            LongCommand((byte)FD.FirmwareCommandID.CALIBRATE_OPTICAL_POWER);
        }

        public void CalibrateRefClockPhase()
        {
            LongCommand((byte)FD.FirmwareCommandID.CALIBRATE_REF_PHASE);
        }

        public void OpticalPowerMeterUpdate()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.UPDATE_OPTICALPOWER);
        }

        public void UpdateOpticalPowerChannel(Scope.Channel channel)
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.UPDATE_OPTICALPOWER_CHANNEL, (byte)channel);
        }

        public void ResetRemainDCOffsets()
        {
            // Clears the three remaining-offset values on every channel while holding the socket
            // lock.
            lock (Connection.SocketLockObject)
            {
                foreach (var channel in channels.Values)
                {
                    channel.RemainingDCOffset = 0;
                    channel.RemainingDCOffsetMiddle = 0;
                    channel.RemainingDCOffsetHigh = 0;
                }
            }
        }

        /// <summary>
        /// セルフテストを実行します．devFlag は失敗したデバイスのビットです．
        /// </summary>
        public bool SelfTest(out ushort devFlag)
        {
            // devFlag starts at 0xFFFF, so an offline call reports every device as failed. After a
            // real test, 0 means every device passed.
            devFlag = 0xFFFF;
            if (!Connection.CanCommunicate)
            {
                return false;
            }
            LongCommand((byte)FD.FirmwareCommandID.SELF_TEST);
            devFlag = Connection.GetParameter(FD.FirmwareParameterID.R_RAM_SELF_TEST_RESULT);
            return devFlag == 0;
        }

        /// <summary>
        /// モニタADC (O/Eの受光電流) を読み出します
        /// </summary>
        public double ReadMonitorADC(int port)
        {
            if (!Connection.CanCommunicate)
            {
                return 0.0;
            }
            // The reply is a big-endian 16-bit value read as signed; for example, FF FE gives
            // −2.0. Offline returns 0.0.
            byte[] data = Connection.Query(2, (byte)FD.FirmwareCommandID.READ_MONITOR_ADC, (byte)port);
            return (short)((data[0] << 8) | data[1]);
        }

        public void RecallSamplerParameters()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.RECALL_SAMPLER_PARAMETERS);
        }

        public void RecallOpticalParameters()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.RECALL_OPTICAL_PARAMETERS);
        }

        public void RecallChannelWavelengthOpticalParameter(Scope.Channel channel, Scope.Wavelength wavelength)
        {
            // The request is command, channel, wavelength, with each enum sent as a single byte.
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.RECALL_TARGET_OPTICAL_PARAMETERS, (byte)channel, (byte)wavelength);
        }

        /// <summary>
        /// 時間のかかるコマンドを長いタイムアウトで実行します
        /// </summary>
        private int LongCommand(params byte[] message)
        {
            // Offline or in factory mode, returns 0 without sending.
            if (!Connection.CanCommunicate)
            {
                return 0;
            }
            lock (Connection.SocketLockObject)
            {
                // Under the lock, the read timeout is raised to 120 000 ms for one ExecuteCommand,
                // and the previous value is restored in finally even when every retry fails.
                int timeout = Connection.ReadTimeout;
                try
                {
                    Connection.ReadTimeout = 120000;
                    return Connection.ExecuteCommand(message);
                }
                finally
                {
                    Connection.ReadTimeout = timeout;
                }
            }
        }
        #endregion

        #region 補正値
        public T[] GetCorrection<T>(int correctionID, int[] args)
        {
            // The board ID is passed as an int, so aliases and IDs outside CorrectionID reach
            // CommonInterface unchanged.
            return CommonInterface.GetCorrectionBuffer(correctionID, args).GetCorrection<T>();
        }

        /// <summary>
        /// 補正値をボードのRAMに書き込みます．0 が成功です．
        /// </summary>
        public int SetCorrection<T>(int correctionID, byte[] args, T[] values)
        {
            // Buffer.BlockCopy copies the values in host memory layout and accepts only arrays of
            // primitive types; for example, three shorts become 6 bytes.
            byte[] buffer = new byte[Buffer.ByteLength(values)];
            Buffer.BlockCopy(values, 0, buffer, 0, buffer.Length);
            return CommonInterface.SetCorrectionBuffer(correctionID, args, buffer);
        }

        /// <summary>
        /// 補正値をその型のまま読み出して double に変換します
        /// </summary>
        public double[] GetDoubleCorrection(Scope.Channel channel, CorrectionID correctionID, int[] args)
        {
            CorrectionBuffer buffer = CommonInterface.GetCorrectionBuffer((int)correctionID, args);
            // The buffer's own type info decides the element type. None or any value not listed
            // throws, naming the correction ID.
            switch (buffer.TypeInfo)
            {
                case TypeInfo.Int8: return buffer.GetCorrection<sbyte>().Select(x => (double)x).ToArray();
                case TypeInfo.Int16: return buffer.GetCorrection<short>().Select(x => (double)x).ToArray();
                case TypeInfo.Int32: return buffer.GetCorrection<int>().Select(x => (double)x).ToArray();
                case TypeInfo.Int64: return buffer.GetCorrection<long>().Select(x => (double)x).ToArray();
                case TypeInfo.Bit8: return buffer.GetCorrection<byte>().Select(x => (double)x).ToArray();
                case TypeInfo.Bit16: return buffer.GetCorrection<ushort>().Select(x => (double)x).ToArray();
                case TypeInfo.Bit32: return buffer.GetCorrection<uint>().Select(x => (double)x).ToArray();
                case TypeInfo.Bit64: return buffer.GetCorrection<ulong>().Select(x => (double)x).ToArray();
            }
            throw new Exception(string.Format("Correction {0} has no value.", correctionID));
        }

        /// <summary>
        /// ROMの補正情報 (基本バージョン, 書込み時刻[UNIX秒], 追加バージョン) を読み出します．読めなければ null．
        /// </summary>
        public Tuple<int, long, int> ReadCorrectionInfo(int boardType, int channelNumber, Scope.CorrectionType type)
        {
            if (!Connection.CanCommunicate)
            {
                return null;
            }
            // A 17-byte reply. Byte 0 is a flag (0 gives null). Bytes 1 to 4 hold the base
            // version, 5 to 12 the write time and 13 to 16 the additional version, each decoded by
            // BitConverter in host byte order.
            byte[] data = Connection.Query(17, (byte)FD.FirmwareCommandID.GET_CORRECTION_INFO, (byte)boardType, (byte)channelNumber, (byte)type);
            if (data[0] == 0)
            {
                return null;
            }
            return new Tuple<int, long, int>(BitConverter.ToInt32(data, 1), BitConverter.ToInt64(data, 5), BitConverter.ToInt32(data, 13));
        }

        /// <summary>
        /// ボードの補正値(ROM/RAM)を初期値に戻します
        /// </summary>
        public bool ForceInitialize(int boardType, int channelNumber)
        {
            // Uses the command ID from CommonInterface.CommandIDList rather than a fixed
            // FirmwareCommandID. A nonzero reply counts as success, and offline returns false.
            return LongCommand((byte)CommonInterface.CommandIDList.ForceInitializeCorrection, (byte)boardType, (byte)channelNumber) != 0;
        }

        /// <summary>
        /// 補正値を持つボード (補正ファイルの [Scope]/[Sampler]/[O/E]/[CRU] の分け方)
        /// </summary>
        public BoardType ToBoardType(CorrectionID id)
        {
            // Cases match by value, so aliases such as Scope_SRDV or Cru_VAC fall into the same
            // branch as their primary names. Every ID not listed, GetCalibration included, maps to
            // Sampler.
            switch (id)
            {
                case CorrectionID.Sampler_SRDV:
                case CorrectionID.Sampler_SRDVTemperatureGain:
                case CorrectionID.Scope_SlewRate:
                    return BoardType.Scope;
                case CorrectionID.OE_ConversionGain:
                case CorrectionID.OE_Responsivity:
                case CorrectionID.OE_Slope:
                case CorrectionID.OE_InterceptVoltage:
                case CorrectionID.OE_InterceptCurrent:
                case CorrectionID.OE_InterceptVoltageFixed:
                case CorrectionID.OE_InterceptCurrentFixed:
                case CorrectionID.OE_CwPowerSourceDiff:
                case CorrectionID.OE_AdcTransientCorr:
                case CorrectionID.OE_OutRangeSlope2:
                case CorrectionID.OE_VCC:
                case CorrectionID.OE_VEE1:
                case CorrectionID.OE_VEE2:
                case CorrectionID.OE_VB:
                case CorrectionID.OE_Inputpower_DependencyGain:
                case CorrectionID.OE_Inputpower_DependencyPhase:
                    return BoardType.OE;
                case CorrectionID.CRU_RefVoltage_VREF:
                case CorrectionID.CRU_InputAmpVoltage_VAC:
                case CorrectionID.CRU_RefVoltage_VREF_NRZ:
                case CorrectionID.CRU_InputAmpVoltage_VAC_NRZ:
                case CorrectionID.CRU_LockDetect100ppm:
                case CorrectionID.CRU_LockDetect1ppm:
                case CorrectionID.CRU_VcoThresholdHigh_1:
                case CorrectionID.CRU_VcoThresholdLow:
                case CorrectionID.CRU_VcoUnlockCount:
                case CorrectionID.CRU_VcoThresholdHigh_2:
                case CorrectionID.CRU_VcoThresholdHigh_3:
                    return BoardType.CRU;
                default:
                    return BoardType.Sampler;
            }
        }
        #endregion

        #region デバッグ
        public void UpdateDDS1()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.DDS_CHA_DEBUG);
        }

        public void UpdateDDS2()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.DDS_CHB_DEBUG);
        }

        public void UpdateRDDS1()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.DDS_READ_CHB_DEBUG);
        }

        public void UpdatePLL()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.PLL_DEBUG);
        }

        public void UpdateRPLL()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.PLL_READ_DEBUG);
        }

        public void UpdateVPLL()
        {
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.PLL_VDEBUG);
        }

        public int GetSharedRAMParameter(int index)
        {
            if (!Connection.CanCommunicate)
            {
                return 0;
            }
            // Bypasses the parameter cache. The index and the reply are big-endian 16-bit values,
            // and nothing is stored; offline returns 0.
            byte[] data = Connection.Query(2, (byte)FD.FirmwareCommandID.GET_SHARED_RAM_DIRECT, (byte)(index >> 8), (byte)index);
            return (data[0] << 8) | data[1];
        }

        public void SetSharedRAMParameter(int index, int value)
        {
            // Only the low 16 bits of index and value are sent.
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.SET_SHARED_RAM_DIRECT, (byte)(index >> 8), (byte)index, (byte)(value >> 8), (byte)value);
        }

        // Front Panel Status LED
        public void SetStatusLED(int enabled)
        {
            // Only the low byte of enabled is sent.
            Connection.ExecuteCommand((byte)FD.FirmwareCommandID.SET_STATUS_LED, (byte)(enabled & 0xFF));
        }

        // 連続でBERT波形を動かした時間 (FPGA is big-endian)
        public uint BertWaveRunTimeMP2110A
        {
            get
            {
                if (!Connection.CanCommunicate)
                {
                    return 0x0;
                }
                byte[] data = null;
                // A failed exchange reopens the socket and leaves data null, so the getter returns
                // 0 instead of throwing.
                Connection.ResetSocketIfActionFailedWithLock(() =>
                {
                    Connection.WriteCommand(FD.FirmwareCommandID.GET_BERTWAVE_RUNNING_TIME);
                    data = Connection.ReadExactly(4);
                });
                if (data == null)
                {
                    return 0x0;
                }
                // A four-byte big-endian reply; for example, 00 00 0E 10 gives 3600.
                return (uint)((data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3]);
            }
            set
            {
                // The setter sends the value as four big-endian bytes through ExecuteCommand and
                // its retries. The getter instead reads its reply directly and gives up after one
                // failure.
                Connection.ExecuteCommand((byte)FD.FirmwareCommandID.SET_BERTWAVE_RUNNING_TIME, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            }
        }
        #endregion
    }
}
