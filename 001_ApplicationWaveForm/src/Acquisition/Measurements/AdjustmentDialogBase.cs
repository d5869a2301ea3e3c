/*
 * Supplies the shared logic behind the adjustment dialogs. It maps dialog values onto firmware
 * parameters and the presenter's model, moves correction tables between text or XML files, board
 * RAM and ROM, and reports each step as a status. The sampler model forwards debug flags, ADC port
 * routing, reference voltages and slew rates straight to the firmware object that the presenter's
 * model exposes. The correction model reads its current board, type and channel from list-model
 * selections, and its outcomes go through the Status setter to the StatusChanged callback. Derived
 * classes supply the abstract RAM access, board checks and file parsing, and the static helpers
 * check value ranges and build label text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    class AdjustmentDialogBase
    {
        #region === type & methods
        #region type
        public enum StatusType
        {
            None,
            Success,
            Failure,
        }

        public enum RangeType
        {
            High,
            Middle,
            Low,
        }

        /// <summary>
        /// The numeric values of this enum line up with the corr_type arguments of the CRU methods
        /// further down, where 0 selects the plain IDs and fields and any other value selects the
        /// NRZ ones.
        /// </summary>
        public enum CruCorrType
        {
            PAM4,
            NRZ,
            CruCorrTypeCount
        }
        #endregion

        public ScopePresenter Presenter { get; set; }

        /// <summary>
        /// Holds no state of its own apart from the presenter, so every get and set reads or writes
        /// the firmware object or the model live, each time it is called.
        /// </summary>
        public abstract class SamplerModelBase
        {
            public SamplerModelBase(ScopePresenter presenter)
            {
                Presenter = presenter;
            }

            protected ScopePresenter Presenter { get; set; }

            /// <summary>
            /// Looked up through the presenter on every access rather than stored, so it always
            /// follows whatever firmware object the model holds at the moment.
            /// </summary>
            protected ScopeBoardInterface ScopeBoardInterface
            {
                get { return Presenter.Model.Data.Firmware; }
            }

            //Method
            public void UpdateHardwareParameters()
            {
                // Pushes the parameter values already set through the properties below to the
                // hardware, so it should come after a batch of property writes.
                ScopeBoardInterface.UpdateParameters();
            }

            //Property
            #region debug mode
            public bool ADCDebugMode
            {
                get { return ScopeBoardInterface.ADCDebugMode; }
                set { ScopeBoardInterface.ADCDebugMode = value; }
            }

            public bool BiasDebugMode
            {
                get { return ScopeBoardInterface.DebugMode; }
                set { ScopeBoardInterface.DebugMode = value; }
            }
            #endregion

            #region ADC read port selector
            /// <summary>
            /// The flag is stored before the ports are routed, so code that reads
            /// DirectADCReadPortEnabled during the firmware calls sees the new mode. True routes
            /// Sampler1 and Sampler2 to the debug ports of channels A and B. False restores the
            /// main ports held by their port interfaces.
            /// </summary>
            public bool ADCPortSelectMode
            {
                get { return Presenter.Model.Data.DirectADCReadPortEnabled; }
                set
                {
                    Presenter.Model.Data.DirectADCReadPortEnabled = value;

                    if (value)
                    {
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler1, Presenter.Model.Data[Channel.A].DebugMainPort);
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler2, Presenter.Model.Data[Channel.B].DebugMainPort);
                    }
                    else
                    {
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler1, Presenter.Model.Data[Channel.A].PortInterface.MainPort);
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler2, Presenter.Model.Data[Channel.B].PortInterface.MainPort);
                    }
                }
            }

            public Port ADCPortChA
            {
                get { return Presenter.Model.Data[Channel.A].DebugMainPort; }
                set
                {
                    Presenter.Model.Data[Channel.A].DebugMainPort = value;
                    // Channel C always gets the port opposite to channel A. For example, Port1 on
                    // A gives Port2 on C, and any value other than Port1 gives Port1.
                    Presenter.Model.Data[Channel.C].DebugMainPort = (value == Port.Port1) ? Port.Port2 : Port.Port1;
                    // The model value always changes, but the hardware is only re-routed while
                    // direct ADC read mode is on. Otherwise the new port takes effect the next
                    // time ADCPortSelectMode is set to true.
                    if (Presenter.Model.Data.DirectADCReadPortEnabled)
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler1, Presenter.Model.Data[Channel.A].DebugMainPort);
                }
            }

            public Port ADCPortChB
            {
                get { return Presenter.Model.Data[Channel.B].DebugMainPort; }
                set
                {
                    Presenter.Model.Data[Channel.B].DebugMainPort = value;
                    // Pairs channel D with the port opposite to channel B, in the same way that
                    // channel C is paired with channel A.
                    Presenter.Model.Data[Channel.D].DebugMainPort = (value == Port.Port1) ? Port.Port2 : Port.Port1;
                    if (Presenter.Model.Data.DirectADCReadPortEnabled)
                        Presenter.Model.Data.Firmware.SetMainPort(Sampler.Sampler2, Presenter.Model.Data[Channel.B].DebugMainPort);
                }
            }
            #endregion

            #region Vref, VOFFSET
            public int VG1P
            {
                get { return ScopeBoardInterface.VG1pParam; }
                // The int is cast to ushort in an unchecked context, so out-of-range values wrap
                // instead of failing. For example, 70000 is stored as 4464 and -1 as 65535, so
                // callers can check values first with the range helpers at the bottom.
                set { ScopeBoardInterface.VG1pParam = (ushort)value; }
            }

            public int VG1M
            {
                get { return ScopeBoardInterface.VG1mParam; }
                set { ScopeBoardInterface.VG1mParam = (ushort)value; }
            }

            public int VG2P
            {
                get { return ScopeBoardInterface.VG2pParam; }
                set { ScopeBoardInterface.VG2pParam = (ushort)value; }
            }

            public int VG2M
            {
                get { return ScopeBoardInterface.VG2mParam; }
                set { ScopeBoardInterface.VG2mParam = (ushort)value; }
            }

            /// <summary>
            /// Same unchecked ushort cast as the voltages above. IsValidSRDI accepts exactly 0 to
            /// 0xFFFF, which is the range that survives the cast unchanged.
            /// </summary>
            public int SRDI
            {
                get { return ScopeBoardInterface.SRDI; }
                set { ScopeBoardInterface.SRDI = (ushort)value; }
            }
            #endregion

            #region slew rate
            public double SlewRateChA
            {
                get { return Presenter.Model.Data.PrecisionTrigger.SlewRate[0]; }
                // Values at or below 0.1 are raised to 0.1, so the stored slew rate never falls
                // below that floor. For example, writing 0.05 or -2 stores 0.1.
                set { Presenter.Model.Data.PrecisionTrigger.SlewRate[0] = (value <= 0.1) ? 0.1 : value; }
            }

            public double SlewRateChB
            {
                get { return Presenter.Model.Data.PrecisionTrigger.SlewRate[1]; }
                set { Presenter.Model.Data.PrecisionTrigger.SlewRate[1] = (value <= 0.1) ? 0.1 : value; }
            }

            /// <summary>
            /// Exposes the slew rate in tenths as a track-bar integer. A rate of 2.35 reads as 23,
            /// because the cast truncates, and the 0.1 floor reads as 1. Writing 57 sets the rate
            /// to 5.7.
            /// </summary>
            public int SlewRateTrackBarChA
            {
                get
                {
                    var value = SlewRateChA * 10;
                    return (value <= 1) ? 1 : (int)value;
                }
                set
                {
                    var temp = value / 10.0;
                    SlewRateChA = (temp <= 0.1) ? 0.1 : temp;
                }
            }

            public int SlewRateTrackBarChB
            {
                get
                {
                    var value = SlewRateChB * 10;
                    return (value <= 1) ? 1 : (int)value;
                }
                set
                {
                    var temp = value / 10.0;
                    // Whatever this setter computes, it passes through SlewRateChB, whose setter
                    // raises anything at or below 0.1 to 0.1. Writing 0 therefore still stores
                    // 0.1.
                    SlewRateChB = (temp <= 0) ? 0 : temp;
                }
            }
            #endregion
            /// <summary>
            /// Clears the display of every channel so that no waveform drawn with the old
            /// parameters stays on screen.
            /// </summary>
            public void ParamChanged()
            {
                Presenter.ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);
            }
        }

        /// <summary>
        /// The list models below are created and filled by derived classes through the protected
        /// fields. This base class only reads their selections to pick the board, channel and
        /// correction ID for each RAM or ROM operation.
        /// </summary>
        public abstract class CorrectionModelBase
        {
            #region == property ==
            #region Model
            public IListModel Board
            {
                get { return board; }
            }

            public IListModel Type_Current
            {
                get { return type_current; }
            }

            public IListModel Type_Scope
            {
                get { return type_scope; }
            }

            public IListModel Type_Sampler
            {
                get { return type_sampler; }
            }

            public IListModel Type_OE
            {
                get { return type_oe; }
            }

            public IListModel Type_CRU
            {
                get { return type_cru; }
            }

            public IListModel Channel_Current
            {
                get { return channel_current; }
            }

            public IListModel Channel_Sampler
            {
                get { return channel_sampler; }
            }

            public IListModel Channel_OE
            {
                get { return channel_oe; }
            }

            public IListModel Port
            {
                get { return port; }
            }

            public IListModel Filter
            {
                get { return filter; }
            }

            public IListModel Fiber
            {
                get { return fiberType; }
            }

            public IListModel Range
            {
                get { return range; }
            }

            public IListModel Wavelength
            {
                get { return wavelength; }
            }

            public IListModel Rate
            {
                get { return rate; }
            }

            public IListModel Step
            {
                get { return step; }
            }
            #endregion

            public DateTime Timestamp { get; protected set; }

            /// <summary>
            /// The setter calls StatusChanged directly on every assignment, so that callback must
            /// be assigned before any public method that sets Status runs.
            /// </summary>
            public CorrectionStatus Status
            {
                get { return status; }
                protected set
                {
                    status = value;
                    StatusChanged(value);
                }
            }

            public Action<CorrectionStatus> StatusChanged { get; set; }

            /// <summary>
            /// True once the current type list has at least one entry. A board with no correction
            /// types gives no ID that RAM reads or writes could use.
            /// </summary>
            public bool CanReadWriteRAM
            {
                get { return (Type_Current.Items.Length > 0); }
            }

            /// <summary>
            /// Adds the channel only while the channel list is enabled. For example, board text X
            /// and channel text Y give "X(Y)", and with the list disabled the result is just "X".
            /// </summary>
            public string SelectedBoardName
            {
                get
                {
                    string name = Board.SelectedItem.Text;
                    if (Channel_Current.Enabled)
                        name += string.Format("({0})", Channel_Current.SelectedItem.Text);

                    return name;
                }
            }
            #endregion

            #region == method ==
            /// <summary>
            /// Order matters here: the firmware recalls the stored sampler parameters and pushes
            /// them to the hardware before the model re-reads them and rebuilds the filter
            /// correction that depends on them.
            /// </summary>
            public void ReadSamplerCorrections()
            {
                ScopeBoardInterface.RecallSamplerParameters();
                ScopeBoardInterface.UpdateParameters();
                Presenter.Model.Data.ReadSamplerCorrections();
                Presenter.Model.UpdateFilterCorrection();
            }

            /// <summary>
            /// Recalls the optical parameters and applies them, then refreshes the wavelength
            /// factors and conditions of every channel in ChannelArray before the amplitude views
            /// are redrawn.
            /// </summary>
            public void ReadOpticalCorrections()
            {
                ScopeBoardInterface.RecallOpticalParameters();
                ScopeBoardInterface.UpdateParameters();
                foreach (Channel channel in ChannelArray)
                {
                    Presenter.Model.Data[channel].UpdateFactorValuesWavelength();
                    Presenter.Model.Data[channel].UpdateConditionWavelength();
                }
                Presenter.UpdateYParameterViewsFromAmplitude();
            }

            /// <summary>
            /// A narrower form of ReadOpticalCorrections that recalls and applies only one channel
            /// and wavelength pair, then refreshes just that channel's factors.
            /// </summary>
            public void ReadTargetOpticalCorrections(Channel channel, Wavelength wavelength)
            {
                ScopeBoardInterface.RecallChannelWavelengthOpticalParameter(channel, wavelength);
                ScopeBoardInterface.UpdateHardwareChannel(channel);
                Presenter.Model.Data[channel].UpdateFactorValuesWavelength(wavelength);
                Presenter.UpdateYParameterViewsFromAmplitude();
            }

            /// <summary>
            /// The timestamp taken here is the one the parameterless WriteROM stores with the
            /// corrections, so it must be called before that write for the ROM to get a fresh time.
            /// </summary>
            public void UpdateTimestamp()
            {
                this.Timestamp = DateTime.Now;
                this.Status = new CorrectionStatus(StatusType.Success, "Update Timestamp.");
            }

            /// <summary>
            /// Returns true when the channel does not exist or has no OE board, since there is then
            /// nothing to compare. With an OE board, a missing record or negative seconds on either
            /// side gives false. Otherwise the seconds from board numbers 1 and 2 must be equal.
            /// </summary>
            public bool CheckMatchTimestamp(Channel channel)
            {
                if (Presenter.Model.Data[channel].Exist == false) return true;

                var timestampScope = ScopeBoardInterface.ReadCorrectionInfo(1, (int)channel, CorrectionType.Fixed);
                if (this.ExistsBoard(BoardType.OE, channel))
                {
                    var timestampOE = ScopeBoardInterface.ReadCorrectionInfo(2, (int)channel, CorrectionType.Fixed);
                    if (timestampScope == null || timestampOE == null || timestampScope.Item2 < 0 || timestampOE.Item2 < 0)
                    {
                        return false;
                    }
                    return timestampOE.Item2 == timestampScope.Item2;
                }
                else
                {
                    return true;
                }
            }

            /// <summary>
            /// Uses the current board and channel selections and publishes the result through
            /// Status, and so through StatusChanged.
            /// </summary>
            public void ReadROM()
            {
                this.Status = this.ReadROM(this.SelectBoard, this.SelectChannel);
            }

            /// <summary>
            /// Returns the outcome without touching Status, so callers that pass their own board
            /// and channel, such as remote commands, decide whether to publish it.
            /// </summary>
            public CorrectionStatus ReadROM(BoardType board, Channel channel)
            {
                bool success = ScopeBoardInterface.CommonInterface.RestoreCorrection((int)board, (int)channel);
                return new CorrectionStatus(success ? StatusType.Success : StatusType.Failure, "Read corrections from ROM.");
            }

            public void WriteROM()
            {
                this.Status = WriteROM(this.SelectBoard, this.SelectChannel, this.Timestamp);
            }

            public CorrectionStatus WriteROM(BoardType board, Channel channel, DateTime timestamp)
            {
                // A failed store returns at once, so no correction info, and hence no timestamp,
                // is written for corrections that did not reach ROM.
                bool success = ScopeBoardInterface.CommonInterface.StoreCorrection((int)board, (int)channel);
                if (!success)
                {
                    return new CorrectionStatus(StatusType.Failure, "Write corrections to ROM.");
                }

                // Converts the timestamp to UTC and counts whole seconds since the Unix epoch,
                // dropping any fraction. For example, a time 100.7 seconds after the epoch is
                // written as 100. ReadCorrInfo reverses this conversion.
                var epochTimestamp = timestamp.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                long epochTimestampValue = (long)epochTimestamp.TotalSeconds;
                success = ScopeBoardInterface.CommonInterface.WriteCorrectionInfo((int)board, (int)channel, epochTimestampValue, CorrectionType.Fixed);
                if (!success)
                {
                    return new CorrectionStatus(StatusType.Failure, "Write correction information to ROM.");
                }

                return new CorrectionStatus(StatusType.Success, "Write corrections to ROM.");
            }

            public void InitializeROM()
            {
                this.Status = InitializeROM(this.SelectBoard, this.SelectChannel);
            }

            /// <summary>
            /// When the record cannot be read, both versions come back as 0 and the timestamp stays
            /// at the UTC epoch. On success, Item1, Item2 and Item3 of the record give the base
            /// version, the seconds and the append version, and the time is converted to local
            /// time.
            /// </summary>
            public CorrectionStatus ReadCorrInfo(BoardType board, Channel channel,
                out int baseVersion, out DateTime timestamp, out int appendVersion)
            {
                timestamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                var verinfo = ScopeBoardInterface.ReadCorrectionInfo((int)board, (int)channel, CorrectionType.Fixed);
                if (verinfo == null)
                {
                    baseVersion = 0;
                    appendVersion = 0;
                    return new CorrectionStatus(StatusType.Failure, "Get Correction Version ROM.");
                }
                baseVersion = verinfo.Item1;
                timestamp = timestamp.AddSeconds(verinfo.Item2).ToLocalTime();
                appendVersion = verinfo.Item3;

                return new CorrectionStatus(StatusType.Success, "Get Correction Version ROM.");
            }

            /// <summary>
            /// The extension test is an exact, case-sensitive string match. Only a name ending in
            /// ".xml" goes to the filter XML reader, so ".XML" and every other extension are parsed
            /// as text for the selected channel.
            /// </summary>
            public void FileOpen(string fileName, bool isOpenCALTable)
            {
                this.Status = (Path.GetExtension(fileName) == ".xml") ?
                    FileOpenFilterXml(fileName) :
                    FileOpenTxt(fileName, isOpenCALTable, this.SelectChannel);
            }

            /// <summary>
            /// Derived classes parse the file into records for the given channel, and
            /// SetCorrections then writes them to RAM. The CAL table flag decides whether sampler
            /// offset and linearity records are kept.
            /// </summary>
            public CorrectionStatus FileOpenTxt(string fileName, bool isOpenCALTable, Channel restoreChannel)
            {
                var correctionDataList = CreateCorrectionData(fileName, (int)restoreChannel);
                return SetCorrections(correctionDataList, isOpenCALTable);
            }
            
            /// <summary>
            /// XML filter files are never treated as a CAL table, so any sampler DAC offset and
            /// linearity records in them are dropped before the RAM write.
            /// </summary>
            public CorrectionStatus FileOpenFilterXml(string fileName)
            {
                var correctionDataList = CreateFilterCorrecionData(fileName);
                return SetCorrections(correctionDataList, false);
            }

            public void FileSave(string fileName)
            {
                this.Status = FileSaveTxt(fileName);
            }

            public void FileSaveFilterXml(string filePath)
            {
                var data = Presenter.Model.LoadFilterCorrectionFirmware(false);
                ScopeSerialization.SaveObjectToXml(filePath, data);
            }

            /// <summary>
            /// Loads raw text records, then hands MakeFilterCorrection a lookup that finds the
            /// first record whose ID and argument sequence match exactly and parses its data
            /// strings as doubles. First throws when nothing matches, and an unreadable source
            /// yields an empty list, so every lookup then throws.
            /// </summary>
            public void ConvertForLoadToFilterXML(string sourcePath, string savePath, bool isThrowException)
            {
                var correctionDataList = CreateCorrectionDataList(sourcePath);
                Func<Scope.Channel, ScopeBoardInterface.CorrectionID, int[], double[]> getCorrectionData = (Scope.Channel channel, ScopeBoardInterface.CorrectionID id, int[] args) =>
                {
                    var correction = correctionDataList.Where(e => e.ID == id).Where(e => e.Args.SequenceEqual(args)).First();
                    return Array.ConvertAll(correction.Datas, double.Parse);
                };

                var data = Presenter.Model.MakeFilterCorrection(isThrowException, getCorrectionData);
                ScopeSerialization.SaveObjectToXml(savePath, data);
            }

            [Flags]
            protected enum CorrectionDataFlag
            {
                None = 0,
                SetChannel = 1,
                SetPowerSupply = 2,
                SetScale = 3,
            }

            protected ScopePresenter Presenter { get; set; }

            protected ScopeBoardInterface ScopeBoardInterface
            {
                get { return Presenter.Model.Data.Firmware; }
            }

            /// <summary>
            /// One parsed text line: the correction ID, the flag, the integer arguments that
            /// address the entry, and the data values kept as unparsed strings.
            /// </summary>
            private class CorrectionDatas
            {
                public readonly ScopeBoardInterface.CorrectionID ID;
                public readonly CorrectionDataFlag Flag;
                public readonly int[] Args;
                public readonly string[] Datas;

                public CorrectionDatas(ScopeBoardInterface.CorrectionID id, CorrectionDataFlag flag, int[] args, string[] datas)
                {
                    ID = id;
                    Flag = flag;
                    Args = args;
                    Datas = datas;
                }
            }

            protected ListModel board;
            protected ListModel type_current;
            protected ListModel type_scope;
            protected ListModel type_sampler;
            protected ListModel type_oe;
            protected ListModel type_cru;
            protected ListModel channel_current;
            protected ListModel channel_sampler;
            protected ListModel channel_oe;
            protected ListModel port;
            protected ListModel filter;
            protected ListModel fiberType;
            protected ListModel range;
            protected ListModel wavelength;
            protected ListModel rate;
            protected ListModel step;
            protected CorrectionStatus status;

            /// <summary>
            /// The selected list item's ID is cast straight to the enum, so the items in the board
            /// and channel lists must be built with enum values as their IDs.
            /// </summary>
            public Scope.BoardType SelectBoard
            {
                get { return (Scope.BoardType)Board.SelectedItem.ID; }
            }
            public Scope.Channel SelectChannel
            {
                get { return (Scope.Channel)Channel_Current.SelectedItem.ID; }
            }
            protected ScopeBoardInterface.CorrectionID SelectCorrectionID
            {
                get { return (ScopeBoardInterface.CorrectionID)Type_Current.SelectedItem.ID; }
            }

            //Method
            public abstract CorrectionStatus GetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, out string text);

            public abstract string GetRAMValue();

            public abstract CorrectionStatus SetRAMValue(ScopeBoardInterface.CorrectionID id, int[] argArray, string text);

            public abstract void SetRAMValue(string text);

            protected abstract bool ExistsBoard(Scope.BoardType board, Scope.Channel channel);

            public abstract CorrectionStatus InitializeROM(Scope.BoardType board, Scope.Channel channel);

            public abstract CorrectionStatus FileSaveTxt(string fileName);

            protected abstract void UpdateTypeItems(ListModel boardModel);

            protected abstract void UpdateCorrectionSettingEnables(ListModel typeModel);

            protected abstract int[] CreateReadWriteRAMArgList();

            public abstract int[] CreateReadWriteRAMRemoteArgList(ScopeBoardInterface.CorrectionID correctionID, string argText);

            public abstract Tuple<Scope.BoardType, Scope.Channel> CreateReadWriteROMRemoteArgValue(string argText);

            protected abstract List<long[]> CreateFilterCorrecionData(string filePath);

            /// <summary>
            /// Each line is split on commas, trimmed, and emptied of blank fields, then read as ID,
            /// flag, argument count, that many integer arguments, and the remaining data strings.
            /// For example, "7,0,2,1,3,10,20" gives ID 7, args {1,3} and data {"10","20"}. Any
            /// parse or I/O exception discards the whole file and returns an empty list.
            /// </summary>
            private List<CorrectionDatas> CreateCorrectionDataList(string filePath)
            {
                try
                {
                    var result = new List<CorrectionDatas>();
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        while (reader.Peek() > 0)
                        {
                            var values = reader.ReadLine().Trim().Split(Separator);
                            for (int i = 0; i < values.Length; i++)
                            {
                                values[i] = values[i].Trim();
                            }

                            values = values.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                            int id = int.Parse(values[0]);
                            var flag = (CorrectionDataFlag)int.Parse(values[1]);
                            int argCount = int.Parse(values[2]);
                            var args = Array.ConvertAll(values.Skip(3).Take(argCount).ToArray(), int.Parse);
                            var datas = values.Skip(3 + argCount).ToArray();
                            var correction = new CorrectionDatas((ScopeBoardInterface.CorrectionID)id, flag, args, datas);
                            result.Add(correction);
                        }
                    }

                    return result;
                }
                catch
                {
                    return new List<CorrectionDatas>(0);
                }
            }

            public abstract int GetSelectChannel(ScopeBoardInterface.CorrectionID id, Channel ch);

            protected abstract List<long[]> CreateCorrectionData(string filePath, int channelNumber);

            /// <summary>
            /// An empty list fails straight away with a file error, so parsing errors that produce
            /// no records are reported before any RAM is touched.
            /// </summary>
            private CorrectionStatus SetCorrections(List<long[]> correctionDataList, bool isOpenCALTable)
            {
                if (correctionDataList.Count <= 0)
                {
                    return new CorrectionStatus(StatusType.Failure, "File can not be read.");
                }

                if (isOpenCALTable == false)
                {
                    // Walks backward so that RemoveAt does not shift the entries still to be
                    // visited.
                    for (int i = correctionDataList.Count - 1; 0 <= i; --i)
                    {
                        var ID = (ScopeBoardInterface.CorrectionID)correctionDataList[i][0];
                        if (ID == ScopeBoardInterface.CorrectionID.Sampler_DACOffset || ID == ScopeBoardInterface.CorrectionID.Sampler_Linearity)
                        {
                            correctionDataList.RemoveAt(i);
                        }
                    }
                }

                // Each record holds the ID at index 0, the argument count at 1, then the
                // arguments, then the data. For example, {5,2,1,0,100,200} gives ID 5, argument
                // bytes {1,0} and data {100,200}. The arguments are truncated to bytes.
                foreach (var correction in correctionDataList)
                {
                    int id = (int)correction[0];
                    int argCount = (int)correction[1];
                    byte[] args = Array.ConvertAll(correction.Skip(2).Take(argCount).Select(s => (int)s).ToArray(), s => (byte)s);
                    long[] longDataList = correction.Skip(2 + argCount).ToArray();

                    // The firmware's declared element type for this ID decides how each long is
                    // narrowed. The casts are unchecked, so out-of-range values wrap; for example,
                    // 300 becomes 44 for Bit8.
                    var type = ScopeBoardInterface.CommonInterface.GetCorrectionType(id);
                    Array data = null;
                    try
                    {
                        switch (type)
                        {
                            case ScopeBoardInterface.TypeInfo.Int8:
                                data = Array.ConvertAll(longDataList, v => (sbyte)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Int16:
                                data = Array.ConvertAll(longDataList, v => (short)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Int32:
                                data = Array.ConvertAll(longDataList, v => (int)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Int64:
                                data = Array.ConvertAll(longDataList, v => (long)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Bit8:
                                data = Array.ConvertAll(longDataList, v => (byte)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Bit16:
                                data = Array.ConvertAll(longDataList, v => (ushort)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Bit32:
                                data = Array.ConvertAll(longDataList, v => (uint)v);
                                break;
                            case ScopeBoardInterface.TypeInfo.Bit64:
                                data = Array.ConvertAll(longDataList, v => (ulong)v);
                                break;
                        }
                    }
                    catch
                    {
                        return new CorrectionStatus(StatusType.Failure, "Set read corrections to RAM.");
                    }

                    // Packs the narrowed array into raw bytes, type.Size() bytes per element,
                    // which is the buffer layout SetCorrectionBuffer receives.
                    byte[] value = new byte[data.Length * type.Size()];
                    Buffer.BlockCopy(data, 0, value, 0, value.Length);

                    var result = ScopeBoardInterface.CommonInterface.SetCorrectionBuffer(id, args, value);
                    // A non-zero result stops the loop, so records written before the failing one
                    // stay in RAM while the rest are skipped.
                    if (result != 0)
                    {
                        return new CorrectionStatus(StatusType.Failure, "Set read corrections to RAM.");
                    }
                }

                // Only a CAL table load re-initializes the correction model, and only after every
                // record has been written, so it is built from the complete new table.
                if (isOpenCALTable)
                    Presenter.Model.Data.Correction.Initialize(Presenter.Model.Data.Firmware.IsScope60GHzBoard(),Presenter.Model.Data.IsSimulater);

                return new CorrectionStatus(StatusType.Success, "Read corrections to RAM.");
            }

            // CRU

            public bool CRUBiasMode { get; set; }

            public int CRUCorrectionType { get; set; }

            /// <summary>
            /// These fields act as a local copy of the CRU values and are used instead of board RAM
            /// whenever the model's IsGenuine flag is false.
            /// </summary>
            private int VREFLow { get; set; }
            private int VREFMiddle { get; set; }
            private int VREFHigh { get; set; }
            private int VAC { get; set; }

            private int VREFLow_NRZ { get; set; }
            private int VREFMiddle_NRZ { get; set; }
            private int VREFHigh_NRZ { get; set; }
            private int VAC_NRZ { get; set; }

            /// <summary>
            /// The argument pair is {1, range}. On a genuine board, the value is the integer parse
            /// of the text from the abstract GetRAMValue, and its returned status is not checked.
            /// Otherwise the local fields answer: range 2 (Low) and 1 (Middle) pick their own
            /// fields, and any other value, including 0, reads the High field.
            /// </summary>
            public int GetRAMValueVREF(int range, int corr_type)
            {
                int[] para = new int[2] { 1, range };
                if (Presenter.Model.Data.IsGenuine)
                {
                    var id = corr_type == 0 ? ScopeBoardInterface.CorrectionID.Cru_VREF : ScopeBoardInterface.CorrectionID.Cru_VREF_NRZ;
                    GetRAMValue(id, para, out string rText);
                    return Convert.ToInt32(rText);
                }
                else
                {
                    if (corr_type == 0)
                    {
                        if (range == (int)RangeType.Low)
                            return VREFLow;
                        else if (range == (int)RangeType.Middle)
                            return VREFMiddle;
                        else
                            return VREFHigh;
                    }
                    else { 
                        if (range == (int)RangeType.Low)
                            return VREFLow_NRZ;
                        else if (range == (int)RangeType.Middle)
                            return VREFMiddle_NRZ;
                        else
                            return VREFHigh_NRZ;
                    }
                }
            }

            /// <summary>
            /// VAC is a single value per correction type, so range only reaches the RAM arguments
            /// on a genuine board and has no effect on which local field is returned.
            /// </summary>
            public int GetRAMValueVAC(int range, int corr_type)
            {
                int[] para = new int[2] { 1, range };
                if (Presenter.Model.Data.IsGenuine)
                {
                    var id = corr_type == 0 ? ScopeBoardInterface.CorrectionID.Cru_VAC : ScopeBoardInterface.CorrectionID.Cru_VAC_NRZ;
                    GetRAMValue(id, para, out string rText);
                    return Convert.ToInt32(rText);
                }
                else
                {
                    if (corr_type == 0)
                        return VAC;
                    else
                        return VAC_NRZ;
                }
            }

            /// <summary>
            /// Text that Convert.ToInt32 cannot parse makes the method return silently. Neither
            /// RAM, the local fields nor Status change.
            /// </summary>
            public void SetRAMValueVREF(byte range, string value, int corr_type)
            {
                int bias;
                try
                {
                    bias = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return;
                }

                SetRAMValueVREF(range, bias, corr_type);
            }

            /// <summary>
            /// The bias is clamped to 0 through 0xFFF first, so 5000 becomes 4095 and -3 becomes 0.
            /// On a genuine board, only a failed write sets Status, and a successful one leaves it
            /// untouched. Off-board, the range picks the field in the same way as GetRAMValueVREF.
            /// </summary>
            public void SetRAMValueVREF(byte range, int bias, int corr_type)
            {
                if (bias < 0)
                    bias = 0;
                else
                    if (0xFFF < bias) bias = 0xFFF;

                if (Presenter.Model.Data.IsGenuine)
                {
                    var para = new int[2] { 1, range };
                    var id = corr_type == 0 ? ScopeBoardInterface.CorrectionID.Cru_VREF : ScopeBoardInterface.CorrectionID.Cru_VREF_NRZ;

                    var result = SetRAMValue(id, para, bias.ToString());
                    if (result.Status == StatusType.Failure)
                    {
                        Status = result;
                        return;
                    }
                }
                else
                {
                    if (corr_type == 0)
                    {
                        if (range == (int)RangeType.Low)
                            VREFLow = bias;
                        else if (range == (int)RangeType.Middle)
                            VREFMiddle = bias;
                        else
                            VREFHigh = bias;
                    }
                    else
                    {
                        if (range == (int)RangeType.Low)
                            VREFLow_NRZ = bias;
                        else if (range == (int)RangeType.Middle)
                            VREFMiddle_NRZ = bias;
                        else
                            VREFHigh_NRZ = bias;
                    }
                }
            }

            public void SetRAMValueVAC(byte range, string value, int corr_type)
            {
                int bias;
                try
                {
                    bias = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return;
                }

                SetRAMValueVAC(range, bias, corr_type);
            }

            /// <summary>
            /// Uses the same 0 to 0xFFF clamp and the same failure-only status update as
            /// SetRAMValueVREF. Off-board, only corr_type picks between the two VAC fields.
            /// </summary>
            public void SetRAMValueVAC(byte range, int bias, int corr_type)
            {
                if (bias < 0)
                    bias = 0;
                else
                    if (0xFFF < bias) bias = 0xFFF;

                if (Presenter.Model.Data.IsGenuine)
                {
                    var para = new int[2] { 1, range };
                    var id = corr_type == 0 ? ScopeBoardInterface.CorrectionID.Cru_VAC : ScopeBoardInterface.CorrectionID.Cru_VAC_NRZ;

                    var result = SetRAMValue(id, para, bias.ToString());
                    if (result.Status == StatusType.Failure)
                    {
                        Status = result;
                        return;
                    }
                }
                else
                {
                    if (corr_type == 0)
                        VAC = bias;
                    else
                        VAC_NRZ = bias;
                }
            }
            #endregion
        }

        public class CorrectionStatus
        {
            public StatusType Status { get; private set; }

            public string Message { get; private set; }

            /// <summary>
            /// Adds a prefix for the outcome. For example, Failure with "File can not be read."
            /// gives "[Failure]: File can not be read.", while None returns the message unchanged.
            /// </summary>
            public string FormattedMessage
            {
                get
                {
                    switch (Status)
                    {
                        case StatusType.Success:
                            return string.Format("[Success]: {0}", Message);
                        case StatusType.Failure:
                            return string.Format("[Failure]: {0}", Message);
                        case StatusType.None:
                        default:
                            return Message;
                    }
                }
            }

            public CorrectionStatus(StatusType status, string message)
            {
                this.Status = status;
                this.Message = message;
            }
        }

        /// <summary>
        /// The read-only view handed out by the correction model's properties, so dialogs can read
        /// and select entries without editing the item list.
        /// </summary>
        public interface IListModel
        {
            bool Enabled { get; }

            ListModelItem[] Items { get; }

            int Index { get; set; }

            ListModelItem SelectedItem { get; }
        }

        public class ListModel : IListModel
        {
            /// <summary>
            /// Uses a do-nothing callback, so the Index setter can always call IndexChanged without
            /// a null check.
            /// </summary>
            public ListModel()
                : this((listModel) => { })
            {
            }

            public ListModel(Action<ListModel> indexChanged)
            {
                this.ItemList = new List<ListModelItem>();
                this.IndexChanged = indexChanged;
            }

            public bool Enabled { get; set; }

            /// <summary>
            /// Returns a new array on each call, so edits must go through ItemList, which is the
            /// live list that SelectedItem reads.
            /// </summary>
            public ListModelItem[] Items { get { return this.ItemList.ToArray(); } }

            public List<ListModelItem> ItemList { get; private set; }

            private int index = 0;
            public int Index
            {
                get { return this.index; }
                // The callback runs on every assignment, even when the value does not change. No
                // bounds check is made here, so an out-of-range index only fails later, when
                // SelectedItem reads the list.
                set
                {
                    this.index = value;
                    this.IndexChanged(this);
                }
            }

            public ListModelItem SelectedItem { get { return this.ItemList[this.Index]; } }

            private Action<ListModel> IndexChanged;
        }

        public class ListModelItem
        {
            public ListModelItem(string text, int id)
            {
                this.Text = text;
                this.ID = id;
            }

            public string Text { get; private set; }

            public int ID { get; private set; }

            public override string ToString()
            {
                return this.Text;
            }
        }

        private class SettingRange
        {
            public SettingRange(int min, int max)
            {
                this.Min = min;
                this.Max = max;
            }

            private int Min { get; set; }

            private int Max { get; set; }

            public bool IsValid(int value) { return (Min <= value && value <= Max); }
        }

        /// <summary>
        /// The port items are named from 1 ("Port01", "Port02", and so on) but have IDs from 0, in
        /// insertion order. The list's Index therefore equals the zero-based port number that
        /// ReadMonitorADC sends.
        /// </summary>
        public class MonitorADCModel
        {
            public MonitorADCModel(ScopePresenter presenter, int portCount)
            {
                this.ScopeBoardInterface = presenter.Model.Data.Firmware;
                this.Port = new ListModel();
                this.PortCount = portCount;
                for (int i = 0; i < this.PortCount; i++)
                {
                    this.Port.ItemList.Add(new ListModelItem(string.Format("Port{0:00}", i + 1), i));
                }
            }

            public ListModel Port { get; private set; }

            public double ReadMonitorADC()
            {
                return this.ScopeBoardInterface.ReadMonitorADC(this.Port.Index);
            }

            public int PortCount { get; private set; }

            private ScopeBoardInterface ScopeBoardInterface { get; set; }
        }

        /// <summary>
        /// Accepts 0 through 0x7FFF inclusive, using the SettingRange check.
        /// </summary>
        public static bool IsValidBias(int bias)
        {
            return BiasRange.IsValid(bias);
        }

        /// <summary>
        /// Accepts 0 through 0xFFFF inclusive, the full range the ushort parameter setters store
        /// without wrapping.
        /// </summary>
        public static bool IsValidSRDI(int srdi)
        {
            return SRDIRange.IsValid(srdi);
        }

        private static readonly SettingRange BiasRange = new SettingRange(0x0000, 0x7FFF);
        private static readonly SettingRange SRDIRange = new SettingRange(0x0000, 0xFFFF);

        public static string GetEnabledText(bool enable)
        {
            return (enable == false) ? "Disable" : "Enable";
        }

        /// <summary>
        /// Any value other than Port1 is shown as "Port2".
        /// </summary>
        public static string GetPortText(Port portNumber)
        {
            return (portNumber == Port.Port1) ? "Port1" : "Port2";
        }

        /// <summary>
        /// The flag in the result reports acceptance, and rejected input always comes with 0.0.
        /// Text ending in "." is refused even though it would parse, for example "5.". Parsing
        /// follows the current culture, and values from 0.1 to 100 inclusive are accepted, so
        /// "0.05" and "150" fail.
        /// </summary>
        public Tuple<bool, double> ConvertSlewRate(string text)
        {
            if (text.EndsWith(".")) return new Tuple<bool, double>(false, 0.0);

            double result = 0.0;
            if (double.TryParse(text, out result) == false)
                return new Tuple<bool, double>(false, 0.0);

            if (result < 0.1) return new Tuple<bool, double>(false, 0.0);
            if (100.0 < result) return new Tuple<bool, double>(false, 0.0);
            return new Tuple<bool, double>(true, result);
        }

        /// <summary>
        /// Shows the first and third tuple items as major.minor and ignores the middle one. For
        /// example, (2, t, 5) for board name X gives "X: 2.5", and null gives "X: Error".
        /// </summary>
        public void SetVersionLabel(System.Windows.Forms.Label label, string boardName, Tuple<int, long, int> version)
        {
            if (version == null)
            {
                label.Text = boardName + ": Error";
                return;
            }

            label.Text = string.Format("{0}: {1}.{2}", boardName, version.Item1, version.Item3);
        }

        /// <summary>
        /// The text correction files use commas as field separators, and the same character
        /// separates remote command arguments.
        /// </summary>
        public const char Separator = ',';
        public const char RemoteArgsSeparator = ',';
        #endregion
    }
}
