/*
 * Builds and loads the per-channel correction data that the model keeps in Data. Filter correction
 * tables come either from an XML file, where missing tap lists are filled from a lazily built
 * default table, or from a getter delegate such as the firmware reader, where every read is
 * isolated so that failures are logged and optionally rethrown together. Delay tables are parsed
 * from a sectioned comma-separated text file, and wavelength tables are derived from each
 * channel's gain and responsivity. Debug loaders install loaded tables into the channels and then
 * rebuild digital filters or fill OE corrections. De-embedding setters first check whether any
 * channel measures with de-embedding and report the outcome as a ScopeError code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;
using static ApplicationWaveForm.ScopeBoardInterface;
using static ApplicationWaveForm.DeEmbedding;

namespace ApplicationWaveForm
{
    #region ScopeModel
    /// <summary>
    /// This class is model of MVC model.
    /// </summary>
    internal partial class ScopeModel
    {
        #region Load XML
        /// <summary>
        /// Returns null when the file is absent; otherwise the deserialized table is patched and
        /// validated channel by channel. For each channel, any tap list left null is taken from the
        /// default table, keyed by the same connector. The channel's table is then checked against
        /// its hardware kind. A channel that fails the check is logged and replaced by the default
        /// table as a whole, so the patching done just before is dropped for that channel.
        /// </summary>
        public FilterCorrectionSaveData LoadFilterCorrectionXML(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            // The default table is built at most once, on the first null tap or failed channel,
            // and is not built at all when neither case occurs. The same instance is handed to
            // every channel and connector that draws from it, and its tap lists are assigned by
            // reference, not copied.
            var firstDefault = new Lazy<FilterCorrectionTable>(() => 
            {
                return FilterCorrectionTable.CreateDefaultInstance();
            });
            // This call sits outside the try block, so any exception thrown while reading or
            // deserializing the file propagates to the caller unchanged.
            var loadXMLData = (FilterCorrectionSaveData)ScopeSerialization.LoadObjectFromXml(filePath, typeof(FilterCorrectionSaveData));
            foreach (var channel in Scope.ChannelArray)
            {
                // Only connectors present in the loaded channel table are visited, so a connector
                // missing from the file is not added here.
                foreach (var inputConnector in loadXMLData[channel].Keys)
                {
                    // Each tap field is checked on its own, so a file that supplies some tap lists
                    // keeps them and only the null ones are filled.
                    if (loadXMLData[channel][inputConnector].Tap50 == null)
                    {
                        loadXMLData[channel][inputConnector].Tap50 = firstDefault.Value[inputConnector].Tap50;
                    }
                    if (loadXMLData[channel][inputConnector].Tap75 == null)
                    {
                        loadXMLData[channel][inputConnector].Tap75 = firstDefault.Value[inputConnector].Tap75;
                    }
                    if (loadXMLData[channel][inputConnector].Tap53p12GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap53p12GHz = firstDefault.Value[inputConnector].Tap53p12GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap53p96GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap53p96GHz = firstDefault.Value[inputConnector].Tap53p96GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap56p25GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap56p25GHz = firstDefault.Value[inputConnector].Tap56p25GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap56p71GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap56p71GHz = firstDefault.Value[inputConnector].Tap56p71GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap57p55GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap57p55GHz = firstDefault.Value[inputConnector].Tap57p55GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap33GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap33GHz = firstDefault.Value[inputConnector].Tap33GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap40GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap40GHz = firstDefault.Value[inputConnector].Tap40GHz;
                    }
                    if (loadXMLData[channel][inputConnector].Tap43GHz == null)
                    {
                        loadXMLData[channel][inputConnector].Tap43GHz = firstDefault.Value[inputConnector].Tap43GHz;
                    }
                }
                // Only the validation below is guarded; exceptions are thrown here on purpose so
                // that they reach the shared logging and fallback path in the catch block.
                try
                {
                    // Optical channels must pass IsValidOptical and electrical channels must pass
                    // IsValidElectrical. If a channel reports both kinds, both checks apply. A
                    // channel that is neither is accepted without a check.
                    if ((Data[channel].IsOptical) && (!loadXMLData[channel].IsValidOptical))
                    {
                        throw new InvalidOperationException(string.Format("Invalid XML file. (Ch{0})", channel));
                    }
                    if ((Data[channel].IsElectrical) && (!loadXMLData[channel].IsValidElectrical))
                    {
                        throw new InvalidOperationException(string.Format("Invalid XML file. (Ch{0})", channel));
                    }
                }
                catch (Exception exception)
                {
                    ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, MethodInfo.GetCurrentMethod().Name, exception);
                    // The whole channel entry is swapped, not just the invalid parts, so every
                    // connector of this channel uses the default data afterwards.
                    loadXMLData[channel] = firstDefault.Value;
                }
            }
            return loadXMLData;
        }
        /// <summary>
        /// Reads a text file of "[ChX]" section lines, each followed by "power,delay" pairs. For
        /// example, the lines "[ChB]", "-40,1.5" and "-30,1.2" give channel B the Power list [-40,
        /// -30] and the Delay list [1.5, 1.2]. Returns null when the file is absent.
        /// </summary>
        public DelayCorrectionSaveData LoadDelayCorrectionTable(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            var loadData = new DelayCorrectionSaveData();

            var file = new StreamReader(filePath);
            string line;
            var splitter = new[] { ',' };
            string[] datas;
            // Pairs that appear before any section header are collected for channel A.
            var channel = Scope.Channel.A;
            // One collector per channel, indexed by (int)channel. This relies on channels A to D
            // casting to 0 to 3, which is the same mapping used when the results are stored below.
            var delayCorrections = new DelayCorrection[]
            {
                new DelayCorrection(),
                new DelayCorrection(),
                new DelayCorrection(),
                new DelayCorrection()
            };
            // A repeated section header resumes appending to that channel's existing lists,
            // because the collectors are never reset between sections.
            while ((line = file.ReadLine()) != null)
            {
                datas = line.Split(splitter);

                // Header matching is exact and case-sensitive, so "[cha]" or a header with extra
                // spaces leaves the current channel unchanged. An empty line also splits into one
                // field and is ignored in the same way.
                if (datas.Length == 1)
                {// ex) [ChA]
                    if (datas[0].Equals("[ChA]"))
                    {
                        channel = Scope.Channel.A;
                    }
                    else if (datas[0].Equals("[ChB]"))
                    {
                        channel = Scope.Channel.B;
                    }
                    else if (datas[0].Equals("[ChC]"))
                    {
                        channel = Scope.Channel.C;
                    }
                    else if (datas[0].Equals("[ChD]"))
                    {
                        channel = Scope.Channel.D;
                    }
                }
                else if (datas.Length == 2)
                {// ex) -40[dBm],1[us]
                    delayCorrections[(int)channel].Power.Add(Convert.ToDouble(datas[0]));
                    delayCorrections[(int)channel].Delay.Add(Convert.ToDouble(datas[1]));
                }
            }
            // A channel that has no section in the file gets an empty DelayCorrection rather than
            // null.
            loadData[Scope.Channel.A] = delayCorrections[0];
            loadData[Scope.Channel.B] = delayCorrections[1];
            loadData[Scope.Channel.C] = delayCorrections[2];
            loadData[Scope.Channel.D] = delayCorrections[3];
            file.Close();
            return loadData;
        }
        #endregion
        #region GetWavelengthCorrection
        /// <summary>
        /// Builds, for every channel, a table that maps each wavelength in Scope.WavelengthArray to
        /// the pair (conversion gain, responsivity) read from that channel's own data for that
        /// wavelength.
        /// </summary>
        private ChannelWavelengthCorrections GetWavelengthCorrection()
        {
            var channelDatas = new ChannelWavelengthCorrections();
            foreach (var channel in Scope.ChannelArray)
            {
                // OpticalSensitivityTableをWaveLengthCorrectionsに変換
                var wavelengthCorrection = new WavelengthCorrectionDatas();
                foreach (var wavelength in Scope.WavelengthArray)
                {
                    wavelengthCorrection.Add(
                        wavelength,
                        new WavelengthCorrectionData(
                            Data[channel].GetConversionGain(wavelength),
                            Data[channel].GetResponsivity(wavelength)));
                }
                channelDatas.Add(channel, wavelengthCorrection);
            }
            return channelDatas;
        }
        #endregion

        #region LoadFilterCorrectionFirmware
        /// <summary>
        /// Uses the firmware's double reader as the getter, so the firmware becomes the data source
        /// for MakeFilterCorrection. isThrowException is passed through unchanged.
        /// </summary>
        public FilterCorrectionSaveData LoadFilterCorrectionFirmware(bool isThrowException)
        {
            return MakeFilterCorrection(isThrowException, Data.Firmware.GetDoubleCorrection);
        }

        /// <summary>
        /// Fills a fresh correction table by calling getDouble with a channel, a correction ID and
        /// an index array that always starts with the sampler and the main port. The 60 GHz scope
        /// path reads analog gain and phase, sampling-rate and power dependency, and ExR and phase
        /// corrections; the other path reads tap lists and per-filter gain and phase. Each read has
        /// its own try block, so one failure skips only the entry it would fill.
        /// </summary>
        public FilterCorrectionSaveData MakeFilterCorrection(bool isThrowException, Func<Scope.Channel, CorrectionID, int[], double[]> getDouble)
        {
            var correctionSaveData = new FilterCorrectionSaveData(Data, false);
            var exceptionList = new List<Exception>();
            // Wraps the original exception as the inner exception of a message naming the failed
            // item, writes it to the exception log, and keeps it for the optional aggregate throw
            // at the end.
            Action<Exception, string> writeException = (innerException, message) =>
            {
                var exception = new Exception(message, innerException);
                ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, MethodInfo.GetCurrentMethod().Name, exception);
                exceptionList.Add(exception);
            };

            foreach (var channel in Scope.ChannelArray)
            {
                var sampler = Data[channel].PortInterface.Sampler;
                var port = Data[channel].PortInterface.MainPort;
                if (ScopeOptionManager.Instance.Is60GHzScope)
                {
                    // The connector is passed to the getter as Scope.ToFirmValue(input), not as
                    // the raw enum value.
                    foreach (var input in (Scope.OEInputConnectorType[])Enum.GetValues(typeof(Scope.OEInputConnectorType)))
                    {
                        // i serves two purposes: it is the filter index sent to the getter, and it
                        // is the position used to look up the filter key under which the result is
                        // stored.
                        for (int i = 0; i < Scope.GainPhase60GFilters.Count; i++)
                        {
                            try
                            {
                                // Gain and phase are both read before either is stored, so a
                                // failed phase read also leaves that filter's gain list untouched.
                                var gain = getDouble(channel, CorrectionID.Sampler_FilterGain, new[] { (int)sampler, (int)port, i, Scope.ToFirmValue(input) });
                                var phase = getDouble(channel, CorrectionID.Sampler_FilterPhase, new[] { (int)sampler, (int)port, i, Scope.ToFirmValue(input) });
                                correctionSaveData[channel][input].Analog[Scope.GainPhase60GFilters[i]].Gain.AddRange(gain);
                                correctionSaveData[channel][input].Analog[Scope.GainPhase60GFilters[i]].Phase.AddRange(phase);
                            }
                            catch (Exception exception)
                            {
                                // Failures are logged and collected only for channels whose Exist
                                // flag is set; failures for other channels are silently skipped.
                                if (Data[channel].Exist)
                                {
                                    writeException(exception, string.Format("gain and phase, Ch{0}, {1}, {2}", channel, input, i));
                                }
                            }
                        }
                    }
                    // Sampling-rate dependency is read once per filter and rate index, independent
                    // of the connector, and the same values are then copied to every connector.
                    for (int filter = 0; filter < Scope.GainPhase60GFilters.Count; filter++)
                    {
                        for (int index = 0; index < Scope.GainPhaseFiltersSamplingRateDependency.Count; index++)
                        {
                            try
                            {
                                var gain = getDouble(channel, CorrectionID.Sampler_SamplingRate_DependencyGain, new[] { (int)sampler, (int)port, filter, index });
                                var phase = getDouble(channel, CorrectionID.Sampler_SamplingRate_DependencyPhase, new[] { (int)sampler, (int)port, filter, index });
                                foreach (var oe in (Scope.OEInputConnectorType[])Enum.GetValues(typeof(Scope.OEInputConnectorType)))
                                {
                                    // Keys are the rate followed by "kHz", so a list value of 600
                                    // gives the key "600kHz". Each connector receives its own new
                                    // list, and any entry already stored under that key is
                                    // replaced.
                                    correctionSaveData[channel][oe].SamplingRateDependency[Scope.GainPhase60GFilters[filter]][string.Format("{0}kHz", Scope.GainPhaseFiltersSamplingRateDependency[index])] = new GainPhaseSerializeList();
                                    correctionSaveData[channel][oe].SamplingRateDependency[Scope.GainPhase60GFilters[filter]][string.Format("{0}kHz", Scope.GainPhaseFiltersSamplingRateDependency[index])].Gain.AddRange(gain);
                                    correctionSaveData[channel][oe].SamplingRateDependency[Scope.GainPhase60GFilters[filter]][string.Format("{0}kHz", Scope.GainPhaseFiltersSamplingRateDependency[index])].Phase.AddRange(phase);
                                }
                            }
                            catch (Exception exception)
                            {
                                if (Data[channel].Exist)
                                {
                                    writeException(exception, string.Format("sampling rate dependeny gain and phase, Ch{0}, {1}, {2}", channel, filter, index));
                                }
                            }
                        }
                        try // Filter・・・60G用のフィルター、Port・・・Ch、FilterType(0-7)
                        {
                            // Only element 0 of each returned array is used, scaled by 0.1; a raw
                            // value of 25 is stored as 2.5. An empty array makes the indexing
                            // throw, and that failure is logged like any other read failure.
                            var filterExRCorrections = getDouble(channel, CorrectionID.Sampler_FilterExR_Correction, new[] { (int)sampler, (int)port, filter });
                            var filterPhaseCorrections = getDouble(channel, CorrectionID.Sampler_FilterPhase_Correction, new[] { (int)sampler, (int)port, filter });
                            foreach (var oe in (Scope.OEInputConnectorType[])Enum.GetValues(typeof(Scope.OEInputConnectorType)))
                            {
                                correctionSaveData[channel][oe].FilterExRCorrection[Scope.GainPhase60GFilters[filter]] = filterExRCorrections[0] * 0.1;
                                correctionSaveData[channel][oe].FilterPhaseCorrection[Scope.GainPhase60GFilters[filter]] = filterPhaseCorrections[0] * 0.1;
                            }
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].Exist)
                            {
                                writeException(exception, string.Format("filter ExR correction & phase correction, Ch{0}, {1}", channel, filter));
                            }
                        }
                    }
                    try
                    {
                        // Power dependency is read only by port, once per channel, and outside the
                        // filter loop.
                        var gain = getDouble(channel, CorrectionID.OE_Inputpower_DependencyGain, new[] { (int)port });
                        var phase = getDouble(channel, CorrectionID.OE_Inputpower_DependencyPhase, new[] { (int)port });

                        // gain holds consecutive blocks of 256 values, one block per power level.
                        // The level count is the smaller of the number of complete blocks and the
                        // number of defined levels. For example, 1300 values give 1300/256 = 5
                        // blocks; with 4 defined levels, 4 are stored and the last 276 values are
                        // ignored.
                        var valueNum = Math.Min(gain.Length / 256, Scope.GainPhaseFiltersInputPowerDependency.Count);

                        for (var i = 0; i < valueNum; i++)
                        {
                            var index = Scope.GainPhaseFiltersInputPowerDependency[i];
                            foreach (var oe in (Scope.OEInputConnectorType[])Enum.GetValues(typeof(Scope.OEInputConnectorType)))
                            {
                                // Keys are the level followed by "dBm", so a level of -10 gives
                                // the key "-10dBm". phase is sliced at the same offsets; if it is
                                // shorter, Skip and Take just return fewer values without
                                // throwing.
                                correctionSaveData[channel][oe].PowerDependency[string.Format("{0}dBm", index)] = new GainPhaseSerializeList();
                                correctionSaveData[channel][oe].PowerDependency[string.Format("{0}dBm", index)].Gain.AddRange(gain.Skip(i * 256).Take(256));
                                correctionSaveData[channel][oe].PowerDependency[string.Format("{0}dBm", index)].Phase.AddRange(phase.Skip(i * 256).Take(256));
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        if (Data[channel].Exist)
                        {
                            writeException(exception, string.Format("power dependeny gain and phase, Ch{0}", channel));
                        }
                    }
                }
                else
                {
                    // On this path each connector gets five tap lists plus gain and phase per
                    // filter. Tap failures are logged only for the channel kind the taps belong
                    // to: the 50 and 75 taps for optical channels, and the 33, 40 and 43 GHz taps
                    // for electrical channels.
                    foreach (var input in (Scope.OEInputConnectorType[])Enum.GetValues(typeof(Scope.OEInputConnectorType)))
                    {
                        try
                        {
                            var taps = getDouble(channel, CorrectionID.Sampler_FilterTaps50, new[] { (int)sampler, (int)port, Scope.ToFirmValue(input) });
                            // An array of all zeros is rejected as abnormal, and so is an empty
                            // array, because All returns true for an empty sequence. Throwing
                            // sends the case to the catch block, so the tap field keeps whatever
                            // value it already had.
                            if (taps.All(number => { return number == 0.0; }))
                            {
                                throw new Exception("Abnormal Taps(All 0).");
                            }
                            // Tap lists are replaced as a whole, whereas the gain and phase lists
                            // are extended with AddRange.
                            correctionSaveData[channel][input].Tap50 = new SerializeList<double>(taps);
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].IsOptical)
                            {
                                writeException(exception, string.Format("taps50, Ch{0}, {1}", channel, input));
                            }
                        }
                        try
                        {
                            var taps = getDouble(channel, CorrectionID.Sampler_FilterTaps75, new[] { (int)sampler, (int)port, Scope.ToFirmValue(input) });
                            if (taps.All(number => { return number == 0.0; }))
                            {
                                throw new Exception("Abnormal Taps(All 0).");
                            }
                            correctionSaveData[channel][input].Tap75 = new SerializeList<double>(taps);
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].IsOptical)
                            {
                                writeException(exception, string.Format("taps75, Ch{0}, {1}", channel, input));
                            }
                        }
                        try
                        {
                            var taps = getDouble(channel, CorrectionID.Sampler_FilterTaps33GHz, new[] { (int)sampler, (int)port, Scope.ToFirmValue(input) });
                            if (taps.All(number => { return number == 0.0; }))
                            {
                                throw new Exception("Abnormal Taps(All 0).");
                            }
                            correctionSaveData[channel][input].Tap33GHz = new SerializeList<double>(taps);
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].IsElectrical)
                            {
                                writeException(exception, string.Format("taps33GHz, Ch{0}, {1}", channel, input));
                            }
                        }
                        try
                        {
                            var taps = getDouble(channel, CorrectionID.Sampler_FilterTaps40GHz, new[] { (int)sampler, (int)port, Scope.ToFirmValue(input) });
                            if (taps.All(number => { return number == 0.0; }))
                            {
                                throw new Exception("Abnormal Taps(All 0).");
                            }
                            correctionSaveData[channel][input].Tap40GHz = new SerializeList<double>(taps);
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].IsElectrical)
                            {
                                writeException(exception, string.Format("taps40GHz, Ch{0}, {1}", channel, input));
                            }
                        }
                        try
                        {
                            var taps = getDouble(channel, CorrectionID.Sampler_FilterTaps43GHz, new[] { (int)sampler, (int)port, Scope.ToFirmValue(input) });
                            if (taps.All(number => { return number == 0.0; }))
                            {
                                throw new Exception("Abnormal Taps(All 0).");
                            }
                            correctionSaveData[channel][input].Tap43GHz = new SerializeList<double>(taps);
                        }
                        catch (Exception exception)
                        {
                            if (Data[channel].IsElectrical)
                            {
                                writeException(exception, string.Format("taps43GHz, Ch{0}, {1}", channel, input));
                            }
                        }

                        foreach (Scope.Filter filter in Scope.GainPhaseFilters)
                        {
                            try
                            {
                                // Here the filter enum value cast to int is the firmware index,
                                // unlike the 60 GHz path, which sends a position in
                                // GainPhase60GFilters.
                                var gain = getDouble(channel, CorrectionID.Sampler_FilterGain, new[] { (int)sampler, (int)port, (int)filter, Scope.ToFirmValue(input) });
                                var phase = getDouble(channel, CorrectionID.Sampler_FilterPhase, new[] { (int)sampler, (int)port, (int)filter, Scope.ToFirmValue(input) });
                                correctionSaveData[channel][input].Gain[filter].AddRange(gain);
                                correctionSaveData[channel][input].Phase[filter].AddRange(phase);
                            }
                            catch (Exception exception)
                            {
                                if (Data[channel].Exist)
                                {
                                    writeException(exception, string.Format("gain and phase, Ch{0}, {1}, {2}", channel, input, filter));
                                }
                            }
                        }
                    }
                }
            }

            // When isThrowException is false, errors are only logged and the caller receives a
            // partially filled table. When it is true and any read failed, all collected
            // exceptions are thrown together and no table is returned.
            if (isThrowException && exceptionList.Count > 0)
            {
                throw new AggregateException("MakeFilterCorrection Error.", exceptionList);
            }
            return correctionSaveData;
        }
        #endregion
        #region Debug
        /// <summary>
        /// Installs either filter define tables (isFilterDefine true) or filter correction tables
        /// from the file into every channel. It then rebuilds each channel's digital filters from
        /// the tables currently held for the SMF connector. The table that is not loaded here is
        /// taken as it already is in Data.
        /// </summary>
        public void DebugLoad53GFilterCorrectionXML(string fileName, bool isFilterDefine = false)
        {
            if (isFilterDefine)
            {
                var filterDefineData = (FilterDefineSaveData)ScopeSerialization.LoadObjectFromXml(fileName, typeof(FilterDefineSaveData));

                foreach (var channel in Scope.ChannelArray)
                {
                    Data[channel].FilterDefineTable = filterDefineData[channel];
                }
            }
            else
            {
                var filterCorrectionDatas = LoadFilterCorrectionXML(fileName);

                foreach (var channel in Scope.ChannelArray)
                {
                    Data[channel].FilterCorrectionTable = filterCorrectionDatas[channel];
                }
            }

            foreach (var channel in Scope.ChannelArray)
            {
                // Only the SMF connector's tables are used for every filter written below.
                var filterCorrection = Data[channel].FilterCorrectionTable[Scope.OEInputConnectorType.SMF];
                var filterDefine = Data[channel].FilterDefineTable[Scope.OEInputConnectorType.SMF];
                // Optical channels get a common set of filters plus either the 60 GHz set or the
                // 400GbE4 filter. Electrical channels get the three Bessel filters. A channel that
                // is neither gets no filters written.
                if (Data[channel].IsOptical)
                {
                    var filter400GbEthernetE4SMF = CreateDigitalFilter(Scope.Filter.Ethernet400GbE4SMF, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter400GbEthernetE4SMF);

                    var filterSFEC = CreateDigitalFilter(Scope.Filter.SFEC, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filterSFEC);

                    var filterSFECPlus = CreateDigitalFilter(Scope.Filter.SFECPlus, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filterSFECPlus);

                    var filter37p30G = CreateDigitalFilter(Scope.Filter.Digital_37p30G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter37p30G);

                    var filter39p84G = CreateDigitalFilter(Scope.Filter.Digital_39p84G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter39p84G);

                    var filterVariable = CreateDigitalFilter(Scope.Filter.Variable, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filterVariable);

                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        var filter53p12G = CreateDigitalFilter(Scope.Filter.Digital_53p12G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter53p12G);

                        var filter53p96G = CreateDigitalFilter(Scope.Filter.Digital_53p96G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter53p96G);

                        var filter56p25G = CreateDigitalFilter(Scope.Filter.Digital_56p25G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter56p25G);

                        var filter56p71G = CreateDigitalFilter(Scope.Filter.Digital_56p71G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter56p71G);

                        var filter57p55G = CreateDigitalFilter(Scope.Filter.Digital_57p55G, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter57p55G);
                    }
                    else
                    {
                        var filter400GbEthernetE4 = CreateDigitalFilter(Scope.Filter.Ethernet400GbE4, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                        Data[channel].DigitalFilters.Write(filter400GbEthernetE4);
                    }
                }
                else if (Data[channel].IsElectrical)
                {
                    var filter33G = CreateDigitalFilter(Scope.Filter.Electrical33GHzBessel, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter33G);

                    var filter40G = CreateDigitalFilter(Scope.Filter.Electrical40GHzBessel, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter40G);

                    var filter43G = CreateDigitalFilter(Scope.Filter.Electrical43GHzBessel, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
                    Data[channel].DigitalFilters.Write(filter43G);
                }
            }
        }
        /// <summary>
        /// Loads OE corrections from XML and, for each channel, removes filters that cannot be
        /// calibrated, adds a default entry for each calibratable filter that is missing, and
        /// installs the result into the channel.
        /// </summary>
        public void DebugLoadOECALCorrectionXML(string fileName)
        {
            var correctionsArray = (OECorrectionSaveData)ScopeSerialization.LoadObjectFromXml(fileName, typeof(OECorrectionSaveData));
            // Concat followed by ToArray produces a new array, so adding the three variable
            // filters for the current pair type does not change ScopeData.OECalibrationFilter
            // itself.
            var calibratableFilters = ScopeData.OECalibrationFilter;
            if (ScopeData.AnalogFilterPairType == ScopeData.AnalogFilterPairTypeVer.Current)
            {
                calibratableFilters = calibratableFilters.Concat(new[] {
                    Scope.Filter.Analog_Variable_42G,
                    Scope.Filter.Analog_Variable_45G,
                    Scope.Filter.Analog_Variable_55G
                }).ToArray();
            }

            foreach (var channel in Scope.ChannelArray)
            {
                // These delegate bindings and the NaN reset are applied to every channel, whether
                // or not the file holds data for it.
                Data[channel].CalcRemainOffsetFunc = Data[channel].GetRemainOffset;
                Data[channel].CalcScopeNoiseAfterFilterWithoutAttFunc = Data[channel].GetScopeNoiseAfterFilterWithoutAtt;
                Data[channel].CalcScopeNoiseBeforeCeqWithoutAttFunc = Data[channel].GetScopeNoiseBeforeCeqWithoutAtt;
                Data[channel].UseSpecificScopeNoise_TDECQ = double.NaN;

                OECorrection defaultOECorrection = null;
                if (correctionsArray[channel] != null)
                {
                    // The keys are copied to an array first so that entries can be removed while
                    // the loop is running.
                    foreach (var key in correctionsArray[channel].Data.Keys.ToArray())
                    {
                        if (!calibratableFilters.Contains(key))
                        {
                            correctionsArray[channel].Data.Remove(key);
                        }
                    }
                    // When the file has no 600 kHz table, a replacement correction is created from
                    // the already pruned loaded correction and installed instead of the loaded
                    // object.
                    if (correctionsArray[channel].Data600kHz != null)
                    {
                        foreach (var key in correctionsArray[channel].Data600kHz.Keys.ToArray())
                        {
                            if (!calibratableFilters.Contains(key))
                            {
                                correctionsArray[channel].Data600kHz.Remove(key);
                            }
                        }
                    }
                    else
                    {
                        defaultOECorrection = OECorrection.CreateEmptyCorrection600kHz(correctionsArray[channel], false);
                    }
                    if (defaultOECorrection != null)
                    {
                        Data[channel].OECorrection = defaultOECorrection;
                    }
                    else
                    {
                        Data[channel].OECorrection = correctionsArray[channel];
                    }
                }
                else
                {
                    // A channel that is missing from the file gets an empty correction, which the
                    // loops below then fill with default entries.
                    Data[channel].OECorrection = OECorrection.CreateEmptyCorrection(false);
                }

                // Every calibratable filter missing from the main table is added. Variable analog
                // filters copy the DC offset and residual noise of the NoFilter entry, so that
                // entry has to be present at this point; all other filters start at zero. Any
                // addition marks the correction as not calibrated.
                foreach (Scope.Filter filter in calibratableFilters)
                {
                    if (!Data[channel].OECorrection.Data.Keys.Contains(filter))
                    {
                        switch (filter)
                        {
                            case Scope.Filter.Analog_Variable_40G:
                            case Scope.Filter.Analog_Variable_42G:
                            case Scope.Filter.Analog_Variable_45G:
                            case Scope.Filter.Analog_Variable_50G:
                            case Scope.Filter.Analog_Variable_55G:
                            case Scope.Filter.Analog_Variable_60G:
                                {
                                    Data[channel].OECorrection.Data.Add(filter, new OECorrectionData(
                                        Data[channel].OECorrection.Data[Scope.Filter.NoFilter].RemainDCOffset,
                                        Data[channel].OECorrection.Data[Scope.Filter.NoFilter].ResidualNoise));
                                    Data[channel].OECorrection.State.Calibrated = false;
                                    break;
                                }
                            default:
                                {
                                    Data[channel].OECorrection.Data.Add(filter, new OECorrectionData(0, 0));
                                    Data[channel].OECorrection.State.Calibrated = false;
                                    break;
                                }
                        }
                    }
                }

                // The 600 kHz table is filled with zeros only, and it has its own calibrated flag,
                // separate from the main table's.
                foreach (Scope.Filter filter in calibratableFilters)
                {
                    if (!Data[channel].OECorrection.Data600kHz.Keys.Contains(filter))
                    {
                        Data[channel].OECorrection.Data600kHz.Add(filter, new OECorrectionData(0, 0));
                        Data[channel].OECorrection.State600kHz.Calibrated = false;
                    }
                }
            }
        }
        #endregion

        #region De-embedding
        /// <summary>
        /// The directory and file name are joined by plain concatenation, so DeEmbeddingPath has to
        /// end with a separator. Every failure path clears the slot to "N/A" with no S-parameters.
        /// The existence check runs before the de-embedding check, so a missing file reports
        /// NotExists even when no channel uses de-embedding.
        /// </summary>
        public ScopeError UpdateDeEmbeddingFile(string deEmbeddingFileName, Scope.DeEmbeddingNumber number)
        {
            var filePath = ScopeData.DeEmbeddingPath + deEmbeddingFileName;
            if (!File.Exists(filePath))
            {
                this.Data[number].SetSParameter("N/A", null);
                return ScopeError.NotExists;
            }
            // Setting is allowed only if at least one element enumerated from this model measures
            // with de-embedding on its channel.
            if (!this.Any(m => { return m.Data.IsMeasureDeembedding(m.Channel); }))
            {
                this.Data[number].SetSParameter("N/A", null);
                return ScopeError.CanNotSet;
            }
            try
            {
                string extension = Path.GetExtension(filePath);
                DeEmbedding.SParameter sParameter = null;
                // The extension comparison ignores case, so ".s2p" is accepted. Any extension
                // other than S2P or S4P leaves sParameter null, which leads to NotExists below.
                // The current port numbering and flip settings are read at load time, so changing
                // them has no effect until the file is loaded again.
                if (extension.ToUpper() == ".S2P")
                {
                    sParameter = DeEmbedding.FileReader.LoadS2P(filePath, this.Data[number].FlipSParameter);
                }
                else if (extension.ToUpper() == ".S4P")
                {
                    sParameter = DeEmbedding.FileReader.LoadS4P(filePath, this.Data[number].PortNumbering, this.Data[number].FlipSParameter);
                }

                if (sParameter != null)
                {
                    // When the reader reports an error, the slot is cleared but the method still
                    // goes on to return ScopeError.None.
                    if (sParameter.Error.IsSuccess())
                    {
                        this.Data[number].SetSParameter(deEmbeddingFileName, sParameter);
                    }
                    else
                    {
                        this.Data[number].SetSParameter("N/A", null);
                    }

                    // The mask-disabled state is recomputed only when a reader actually returned
                    // an object, whether that load succeeded or not.
                    this.UpdateMaskDisabledFromParameterCondition();
                }
                else
                {
                    this.Data[number].SetSParameter("N/A", null);
                    return ScopeError.NotExists;
                }
            }
            catch
            {
                this.Data[number].SetSParameter("N/A", null);
                return ScopeError.NotExists;
            }

            return ScopeError.None;
        }
        /// <summary>
        /// Same pattern as the other setters: CanNotSet when no channel measures with de-embedding,
        /// NoChange when the value is unchanged, otherwise the value is stored and None is
        /// returned.
        /// </summary>
        public ScopeError UpdateDeEmbeddingMode(Scope.DeEmbeddingMode value, Scope.DeEmbeddingNumber number)
        {
            if (!this.Any(m => { return m.Data.IsMeasureDeembedding(m.Channel); }))
            {
                return ScopeError.CanNotSet;
            }
            if (value == this.Data[number].DeEmbeddingMode)
            {
                return ScopeError.NoChange;
            }
            this.Data[number].DeEmbeddingMode = value;
            return ScopeError.None;
        }
        /// <summary>
        /// Only the stored setting changes here; the S4P file is read with the new numbering only
        /// on the next call to UpdateDeEmbeddingFile.
        /// </summary>
        public ScopeError UpdatePortNumbering(PortNumbering value, Scope.DeEmbeddingNumber number)
        {
            if (!this.Any(m => { return m.Data.IsMeasureDeembedding(m.Channel); }))
            {
                return ScopeError.CanNotSet;
            }
            if (value == this.Data[number].PortNumbering)
            {
                return ScopeError.NoChange;
            }
            this.Data[number].PortNumbering = value;
            return ScopeError.None;
        }
        /// <summary>
        /// Like PortNumbering, the flip is applied only when the file is next loaded through
        /// UpdateDeEmbeddingFile.
        /// </summary>
        public ScopeError UpdateFlipSParameter(bool value, Scope.DeEmbeddingNumber number)
        {
            if (!this.Any(m => { return m.Data.IsMeasureDeembedding(m.Channel); }))
            {
                return ScopeError.CanNotSet;
            }
            if (value == this.Data[number].FlipSParameter)
            {
                return ScopeError.NoChange;
            }
            this.Data[number].FlipSParameter = value;
            return ScopeError.None;
        }
        /// <summary>
        /// Three gates run in order, and the first one that fails returns CanNotSet: no channel
        /// measures with de-embedding, all files are at their defaults, or some channel's
        /// averaging-enabled condition is false. Only after all three pass is the value compared
        /// for NoChange.
        /// </summary>
        public ScopeError UpdateAntialiasingFilter(bool value)
        {
            if (!this.Any(m => { return m.Data.IsMeasureDeembedding(m.Channel); }))
            {
                return ScopeError.CanNotSet;
            }
            if (Data.AreAllFilesDefault())
            {
                return ScopeError.CanNotSet;
            }
            if (!Scope.ChannelArray.All(ch => { return this[ch].CurrentAveragingEnabledCondition; }))
            {
                return ScopeError.CanNotSet;
            }
            if (value == this.Data.AntialiasingFilter)
            {
                return ScopeError.NoChange;
            }
            this.Data.AntialiasingFilter = value;
            return ScopeError.None;
        }
        #endregion

        #region IsSame
        /// <summary>
        /// Each IsSame method passes a per-channel selector to SameCheckAll, so the result depends
        /// on how that helper compares the selected values across channels.
        /// </summary>
        public bool IsSameAccumulationType()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].AccumulationType;
            });
        }
        public bool IsSameLimitType()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].SamplingLimitType;
            });
        }
        public bool IsSameLimitTime()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].SamplingLimitTime;
            });
        }
        public bool IsSameLimitSample()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].SamplingLimitSample;
            });
        }
        public bool IsSameLimitWaveform()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].SamplingLimitWaveform;
            });
        }
        public bool IsSameLimitPattern()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].SamplingLimitPattern;
            });
        }
        public bool IsSameAveragingEnabled()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].AveragingEnabled;
            });
        }
        public bool IsSameInterpolationMode()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].InterpolationMode;
            });
        }
        public bool IsSameAveragingSamplePerUI()
        {
            return SameCheckAll(ch =>
            {
                return Data[ch].AveragingSamplePerUI;
            });
        }
        /// <summary>
        /// Despite its name, this compares Wavelength, and it uses the optical-only variant of the
        /// check.
        /// </summary>
        public bool IsSameInputConnector()
        {
            return SameCheckAllOptical(ch =>
            {
                return Data[ch].Wavelength;
            });
        }
        /// <summary>
        /// Compares the Filter setting, also through the optical-only check.
        /// </summary>
        public bool IsSameFilterSelection()
        {
            return SameCheckAllOptical(ch =>
            {
                return Data[ch].Filter;
            });
        }
        #endregion
    }
    #endregion
}
