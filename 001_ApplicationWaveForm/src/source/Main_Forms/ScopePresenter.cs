/*
 * Writes the scope's jitter measurement results and jitter setup to a result file through a
 * StreamWriter the caller supplies, either as aligned text or as comma-separated rows.
 * SaveJitterResult and SaveJitterSetup both read Model.Data and Model.Result and branch on
 * PatternSearchEnable. When it is set, each item is written once for a single channel derived from
 * AdvancedJitterMeasureTarget. Otherwise rows are written for every existing channel in
 * ChannelArray, filtered by PrmJitMeasTarget. Small helpers turn the flag-style target value into
 * a channel, a channel label or a per-channel yes/no, and the OutText methods format and write
 * each row ending in CRLF.
 */
using static ApplicationWaveForm.Scope;
using System;
using System.IO;

namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        /// <summary>
        /// Appends the results section: an optional error block, then a blank line and a header,
        /// then one block per item in a fixed order (TJ, DJ, RJ, psRJrms, psPJpp, psDDJpp, psDCD,
        /// psISIpp, eye opening, J2, J4, J9, psDDPWS, psPJFrequency). In pattern-search mode each
        /// block is one row for the channel from PrmJitMeasTargettoChannel and uses the ps-prefixed
        /// item keys. Otherwise only TJ, DJ, RJ, eye opening, J2, J4 and J9 are written, one row
        /// per existing channel. All values come from the ReferenceEqualizer.Off results.
        /// </summary>
        public void SaveJitterResult(IntPtr hFile, ResultFileFormat fileType, StreamWriter sw)
        {
            string szTitle, szData;
            double dData;
            // Read once and applied to every time-based item below. TimeUnit.Time multiplies
            // DispCurrent by 1e-12, so 35.2 becomes 3.52e-11. Any other unit multiplies by 0.001,
            // so 350 becomes 0.35.
            TimeUnit attribute = Model.Data.TimeUnit;
            PrmJitMeasTarget prmJitMeasTarget;
            // Pattern search uses its own target setting. SaveJitterSetup makes the same choice,
            // so the setup and result sections describe the same channels.
            if(Model.Data.PatternSearchEnable)
                prmJitMeasTarget = Model.Data.AdvancedJitterMeasureTarget;
            else
                prmJitMeasTarget = Model.Data.PrmJitMeasTarget;
            // A nonzero stop reason adds a blank line and a [Measurement Error] block ahead of the
            // results. The message comes from StoppedMeasurementInfoToString, and a flag set it
            // does not recognise produces an empty line here.
            if(Model.Data.psStoppedMeasurementInfo != 0)
            {
                szData = "";
                OutTextLine(szData,sw);

                szData = "[Measurement Error]";
                OutTextLine(szData,sw);

                szData = StoppedMeasurementInfoToString(Model.Data.psStoppedMeasurementInfo);
                OutTextLine(szData,sw);
            }
            szData = "";
            OutTextLine(szData,sw);
            // The results header is always preceded by a blank line, whether or not the error
            // block was written.
            szData = "[Jitter Measurement Results]";
            OutTextLine(szData,sw);
            if(Model.Data.PatternSearchEnable)
            {
                // The title embeds the display string of the TJ BER parameter, so the row reads
                // TJ(<BER>) and then the value.
                szTitle = "TJ(" + Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString() + ")";

                // Only one channel is reported in this mode. A target that is not exactly one of
                // the listed members falls back to the active channel.
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psTJ].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                // NaN and exact zero are both written as "-". Other values use the "e" format,
                // which gives six decimals and a three-digit exponent, so 3.52e-11 becomes
                // 3.520000e-011. The same rule repeats for every item below.
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                // Channels whose Exist is false are skipped entirely. Existing channels outside
                // the target still get a row, so in this branch each item has one row per present
                // channel.
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = "TJ(" + Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString() + ")";
                    // The channel suffix uses the enum name, so channel A gives a title ending in
                    // " (CHA)".
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    // The per-channel path reads the TJ item, while pattern search reads psTJ. The
                    // two modes never share result items.
                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.TJ].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    // The value is computed for every existing channel but written only when the
                    // channel belongs to the target. Otherwise "-" is written in its place.
                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            if(Model.Data.PatternSearchEnable)
            {
                // Pattern search reports psDJdd here, while the per-channel path below reports DJ,
                // each titled with its own item name.
                szTitle = MeasurementItemType.psDJdd.ToItemName();

                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psDJdd].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.DJ.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.DJ].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            // RJ follows the same split: psRJdd for pattern search, RJ for each channel.
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psRJdd].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psRJdd.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.RJ.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.RJ].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            // psRJrms, psPJpp, psDDJpp, psDCD and psISIpp exist only in pattern-search mode. With
            // it off, these blocks write nothing, and the next per-channel rows are for eye
            // opening.
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psRJrms].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psRJrms.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psPJpp].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psPJpp.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psDDJpp].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psDDJpp.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psDCD].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psDCD.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psISIpp].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psISIpp.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            // Eye opening, J2, J4 and J9 return to the two-mode form, each with the per-channel
            // "-" fallback for channels outside the target.
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psEyeOpening].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psEyeOpening.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.EyeOpening.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.EyeOpening].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psJ2].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psJ2.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.J2.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.J2].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psJ4].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psJ4.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.J4.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.J4].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psJ9].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psJ9.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = MeasurementItemType.J9.ToItemName();
                    szTitle = szTitle + " (CH" + channel2.ToString() + ")";

                    dData = Model.Result[channel2][ReferenceEqualizer.Off].Items[MeasurementItemType.J9].DispCurrent;
                    dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                    szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterList(fileType,szTitle,szData,sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            // psDDPWS has no per-channel counterpart, so it appears only in pattern-search output.
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psDDPWS].DispCurrent;
                dData = dData * (attribute == TimeUnit.Time ? 1e-12 : 0.001);
                szTitle = MeasurementItemType.psDDPWS.ToItemName();
                szData = (double.IsNaN(dData) || dData == 0.0) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            // PJ frequency is the last row and is scaled by 1000 regardless of TimeUnit, so 12.5
            // is written as 1.250000e+004. NaN or zero still prints "-".
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                dData = Model.Result[channel][ReferenceEqualizer.Off].Items[MeasurementItemType.psPJFrequency].DispCurrent;
                dData = dData * 1000;
                szTitle = MeasurementItemType.psPJFrequency.ToItemName();
                szData = (dData == 0.0 || double.IsNaN(dData)) ? "-" : dData.ToString("e");
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
        }
        /// <summary>
        /// Maps a target to the single channel whose results and settings are read. Differential
        /// maps to channel A. The switch compares whole values, so 0, or any combination of channel
        /// flags that is not itself one of these members, falls to the default and uses the active
        /// channel.
        /// </summary>
        private Channel PrmJitMeasTargettoChannel(PrmJitMeasTarget target)
        {
            switch(target)
            {
                case PrmJitMeasTarget.ChannelA:
                case PrmJitMeasTarget.Differential:
                    return Channel.A;
                case PrmJitMeasTarget.ChannelB:
                    return Channel.B;
                case PrmJitMeasTarget.ChannelC:
                    return Channel.C;
                case PrmJitMeasTarget.ChannelD:
                    return Channel.D;
                default:
                    return Model.Data.Active.Channel;
            }
        }

        /// <summary>
        /// Tests whether a channel belongs to the target by flag membership, so a combined target
        /// such as ChannelA|ChannelC accepts both A and C. Differential counts as channel A only.
        /// Any channel outside A to D returns false.
        /// </summary>
        private bool ChannelChecktoPrmJitMeasTarget(PrmJitMeasTarget enJitMeasTarget , Channel channel)
        {
            switch(channel)
            {
                case Channel.A:
                    return enJitMeasTarget.HasFlag(PrmJitMeasTarget.ChannelA) || enJitMeasTarget.HasFlag(PrmJitMeasTarget.Differential);
                case Channel.B:
                    return enJitMeasTarget.HasFlag(PrmJitMeasTarget.ChannelB);
                case Channel.C:
                    return enJitMeasTarget.HasFlag(PrmJitMeasTarget.ChannelC);
                case Channel.D:
                    return enJitMeasTarget.HasFlag(PrmJitMeasTarget.ChannelD);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Builds the "Target Channel" label for the setup section. Differential wins over any
        /// channel flags and returns "Diff". A target of 0 names the active channel, for example
        /// "CHB".
        /// </summary>
        private string PrmJitMeasTargettoTargetChannel(PrmJitMeasTarget target)
        {
            if(target.HasFlag(PrmJitMeasTarget.Differential))
                return "Diff";

            if(target == 0)
                return "CH" + Model.Data.Active.Channel.ToString();

            // Letters are appended in A, B, C, D order with "&" between them, and other records
            // whether a letter has already been written. ChannelA|ChannelC gives "CHA&C". A
            // nonzero value with none of these four flags leaves just "CH".
            string channel = "CH";
            bool other = false;

            if(target.HasFlag(PrmJitMeasTarget.ChannelA))
            {
                channel += "A";
                other = true;
            }
            if(target.HasFlag(PrmJitMeasTarget.ChannelB))
            {
                if(other)
                    channel += "&B";
                else
                {
                    channel += "B";
                    other = true;
                }
            }
            if(target.HasFlag(PrmJitMeasTarget.ChannelC))
            {
                if(other)
                    channel += "&C";
                else
                {
                    channel += "C";
                    other = true;
                }
            }
            if(target.HasFlag(PrmJitMeasTarget.ChannelD))
            {
                if(other)
                    channel += "&D";
                else
                {
                    channel += "D";
                    other = true;
                }
            }
            return channel;
        }
        /// <summary>
        /// When several flags are set, returns one message chosen by priority: Exception first,
        /// then ErrQuesEye, ErrPattern and ErrTieUi. A value with none of them returns an empty
        /// string.
        /// </summary>
        private string StoppedMeasurementInfoToString(StoppedInfo StoppedMeasurementInfo)
        {
            string info;

            if(StoppedMeasurementInfo.HasFlag(StoppedInfo.Exception))
                info = "Illegal Error";
            else if(StoppedMeasurementInfo.HasFlag(StoppedInfo.ErrQuesEye))
                info = "NRZ?";
            else if(StoppedMeasurementInfo.HasFlag(StoppedInfo.ErrPattern))
                info = "Pattern Lost";
            else if(StoppedMeasurementInfo.HasFlag(StoppedInfo.ErrTieUi))
                info = "TIE Error";
            else
                info = "";
            return info;
        }

        /// <summary>
        /// Appends the setup section: symbol rate, divide ratio, pattern length, target label,
        /// accumulation settings, algorithm, pattern-search options, BER and RJ/DJ settings,
        /// crossing settings and jitter unit. Accumulation settings are written only for the
        /// channel from PrmJitMeasTargettoChannel, even when pattern search is off. DJ scale and
        /// manual crossing follow the same per-channel split as SaveJitterResult.
        /// </summary>
        public void SaveJitterSetup(IntPtr hFile, ResultFileFormat fileType, StreamWriter sw)
        {
            string szTitle,szData;
            PrmJitMeasTarget prmJitMeasTarget;
            if(Model.Data.PatternSearchEnable)
                prmJitMeasTarget = Model.Data.AdvancedJitterMeasureTarget;
            else
                prmJitMeasTarget = Model.Data.PrmJitMeasTarget;
            szTitle = "[Setup]";
            OutTextLine(szTitle,sw);
            szTitle = "Symbol Rate";
            // The int cast truncates the fraction, so 9953.28 is written as "9953 kbaud".
            szData = ((int)(Model.Data.DataRate)).ToString() + " kbaud";
            OutTextParameterList(fileType,szTitle,szData,sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.DivideRatio).Name;
            szData = Model.Data.DivideRatio.ToString();
            OutTextParameterList(fileType,szTitle,szData,sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.PatternLength).Name;
            szData = Model.Data.PatternLength.ToString();
            OutTextParameterList(fileType,szTitle,szData,sw);
            szTitle = "Target Channel";
            szData = PrmJitMeasTargettoTargetChannel(prmJitMeasTarget);
            OutTextParameterList(fileType,szTitle,szData,sw);

            // With a combined or zero target this resolves to the active channel, and that
            // channel's accumulation settings are the only ones written.
            Channel channel = PrmJitMeasTargettoChannel(prmJitMeasTarget);

            // Both the title and the value come from the channel's AccumulationType parameter, and
            // the title gets a channel suffix such as " (CHB)".
            szTitle = Model.Data[channel].GetParameter(ScopeParameterID.AccumulationType).Name + " (CH" + channel.ToString() + ")";
            szData = Model.Data[channel].GetParameter(ScopeParameterID.AccumulationType).ToString();
            OutTextParameterList(fileType,szTitle,szData,sw);

            AccumulationType Accum = Model.Data[channel].AccumulationType;

            // Limited writes the limit type plus the one limit that matches it. Persistency writes
            // the time limit with two fixed decimals. Averaging writes the waveform limit. None
            // and Infinite add nothing.
            switch(Accum)
            {
                case AccumulationType.Limited:
                    szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitType).Name + " (CH" + channel.ToString() + ")";
                    szData = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitType).ToString();
                    OutTextParameterList(fileType,szTitle,szData,sw);
                    switch(Model.Data[channel].SamplingLimitType)
                    {
                        case SamplingLimitType.Time:
                            szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitTime).Name + " (CH" + channel.ToString() + ")";
                            // The "0.##" format drops trailing zeros, so 1.50 prints as "1.5" and
                            // 2.00 as "2". Persistency's "0.00" keeps them, so the same 1.5 prints
                            // as "1.50" there.
                            szData = Model.Data[channel].SamplingLimitTime.ToString("0.##");
                            break;
                        case SamplingLimitType.Sample:
                            szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitSample).Name + " (CH" + channel.ToString() + ")";
                            szData = Model.Data[channel].SamplingLimitSample.ToString();
                            break;
                        case SamplingLimitType.Pattern:
                            szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitPattern).Name + " (CH" + channel.ToString() + ")";
                            szData = Model.Data[channel].SamplingLimitPattern.ToString("0.##");
                            break;
                        case SamplingLimitType.Waveform:
                            szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitWaveform).Name + " (CH" + channel.ToString() + ")";
                            szData = Model.Data[channel].SamplingLimitWaveform.ToString("0.##");
                            break;
                    }
                    OutTextParameterList(fileType,szTitle,szData,sw);
                    break;
                case AccumulationType.Persistency:
                    szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitTime).Name + " (CH" + channel.ToString() + ")";

                    szData = Model.Data[channel].SamplingLimitTime.ToString("0.00");
                    OutTextParameterList(fileType,szTitle,szData,sw);
                    break;
                case AccumulationType.Averaging:
                    szTitle = Model.Data[channel].GetParameter(ScopeParameterID.SamplingLimitWaveform).Name + " (CH" + channel.ToString() + ")";
                    szData = Model.Data[channel].SamplingLimitWaveform.ToString("0.##");
                    OutTextParameterList(fileType,szTitle,szData,sw);
                    break;
                case AccumulationType.None:
                case AccumulationType.Infinite:
                default:
                    break;
            }

            szTitle = "Measure Algorithm";
            // The algorithm label follows the mode. The four advanced parameters after it are
            // written only when pattern search is on.
            if(Model.Data.PatternSearchEnable)
                szData = "Advanced Jitter";
            else
                szData = "Histogram";
            OutTextParameterList(fileType,szTitle,szData,sw);
            if(Model.Data.PatternSearchEnable)
            {
                szTitle = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJMeasurement).Name;
                szData = Model.Data.AdvancedPDJMeasurement ? "ON" : "OFF";
                OutTextParameterList(fileType,szTitle,szData,sw);
                szTitle = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJStandard).Name;
                szData = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJStandard).ToString();
                // Newlines in the parameter's display string are replaced by spaces, so the value
                // stays on one row of the file.
                szData = szData.Replace('\n',' ');
                OutTextParameterList(fileType,szTitle,szData,sw);
                szTitle = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).Name;
                szData = Model.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).ToString();
                szData = szData.Replace('\n',' ');
                OutTextParameterList(fileType,szTitle,szData,sw);
                szTitle = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).Name;
                szData = Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).ToString();
                OutTextParameterList(fileType,szTitle,szData,sw);
            }
            // BER, fixed RJ and correction factor settings are global, written once without a
            // channel suffix in both modes.
            szTitle = Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).Name;
            szData = Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).ToString();
            OutTextParameterList(fileType,szTitle,szData,sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).Name;
            szData = Model.Data.FixedRJSelect ? "ON" : "OFF";
            OutTextParameterList(fileType,szTitle,szData,sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.FixedRJValue).Name;
            // An offset of 0 prints the value with two decimals, followed by a space and the unit.
            OutTextParameterValue(fileType,szTitle,Model.Data.FixedRJValue,0,"ps rms",sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.JitterCorrectionFactor).Name;
            szData = Model.Data.JitterCorrectionFactor ? "ON" : "OFF";
            OutTextParameterList(fileType,szTitle,szData,sw);
            if(Model.Data.PatternSearchEnable)
            {
                // Pattern search writes one DJ scale row without a channel suffix, taken from the
                // resolved channel.
                Channel channel2 = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                szTitle = Model.Data.GetParameter(ScopeParameterID.DJScaleValue).Name;
                OutTextParameterValue(fileType,szTitle,Model.Data[channel2].DJScaleValue,0,"",sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = Model.Data[channel2].GetParameter(ScopeParameterID.DJScaleValue).Name + " (CH" + channel2.ToString() + ")";

                    // Existing channels outside the target get "-" instead of their scale value.
                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterValue(fileType,szTitle,Model.Data[channel2].DJScaleValue,0,"",sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            // RJ scale and RJ rms are global values, written once in both modes.
            szTitle = Model.Data.GetParameter(ScopeParameterID.RJScaleValue).Name;
            OutTextParameterValue(fileType,szTitle,Model.Data.RJScaleValue,0,"",sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.RJrmsValue).Name;
            OutTextParameterValue(fileType,szTitle,Model.Data.RJrmsValue,0,"ps",sw);
            szTitle = Model.Data.GetParameter(ScopeParameterID.JitterCrossingType).Name;
            szData = Model.Data.JitterCrossingType.ToString();
            OutTextParameterList(fileType,szTitle,szData,sw);
            // Manual crossing follows the DJ scale pattern: one unsuffixed row in pattern-search
            // mode, otherwise one row per channel with "-" for non-target channels. Values get two
            // decimals and a % unit.
            if(Model.Data.PatternSearchEnable)
            {
                Channel channel2 = PrmJitMeasTargettoChannel(prmJitMeasTarget);
                szTitle = Model.Data.GetParameter(ScopeParameterID.JitterManualCrossing).Name;
                OutTextParameterValue(fileType,szTitle,Model.Data[channel2].JitterManualCrossing,0,"%",sw);
            }
            else
            {
                foreach(Channel channel2 in ChannelArray)
                {
                    if(!Model.Data[channel2].Exist)
                        continue;

                    szTitle = Model.Data[channel2].GetParameter(ScopeParameterID.JitterManualCrossing).Name + " (CH" + channel2.ToString() + ")";

                    if(ChannelChecktoPrmJitMeasTarget(prmJitMeasTarget,channel2))
                        OutTextParameterValue(fileType,szTitle,Model.Data[channel2].JitterManualCrossing,0,"%",sw);
                    else
                        OutTextParameterList(fileType,szTitle,"-",sw);
                }
            }
            szTitle = "Jitter Unit";
            // Any unit other than TimeUnit.Time is labelled UI, which matches the 0.001 scaling
            // branch in SaveJitterResult.
            szData = (Model.Data.TimeUnit == TimeUnit.Time) ? "Time" : "UI";
            OutTextParameterList(fileType,szTitle,szData,sw);
        }
        /// <summary>
        /// Appends CRLF and writes the line only when sw is not null. Returns the number of
        /// characters written including the two line-end characters, or 0 when sw is null. For
        /// example, "[Setup]" gives 9.
        /// </summary>
        public int OutTextLine(string rLine,StreamWriter sw)
        {
            int dwByte = 0;
            rLine += "\r\n";
            if(sw != null)
            {
                dwByte = rLine.Length;
                sw.Write(rLine);
            }
            rLine = "";
            return dwByte;
        }
        /// <summary>
        /// Text rows pad the title with spaces to column 40 before the value, so a 12-character
        /// title gets 28 spaces. A title of 40 or more characters gets none, and the value follows
        /// it directly. Other formats join title and value with a single comma.
        /// </summary>
        public void OutTextParameterList(ResultFileFormat dwFileType,string szTitle,string szData,StreamWriter sw)
        {
            string szTemp;
            if(dwFileType == ResultFileFormat.Text)
            {
                szTemp = szTitle;
                szTemp += GetSeparateSpace(40 - szTitle.Length);
                szTemp += szData;
            }
            else
            {
                szTemp = szTitle;
                szTemp += ",";
                szTemp += szData;
            }
            szTemp += "\r\n";
            sw.Write(szTemp);
        }
        /// <summary>
        /// Two-value variant with 16-character columns: the title is padded to 16, then the first
        /// value to 16 more, before the second value. A title of "RJ" gets 14 spaces. The comma
        /// form puts a comma between all three fields.
        /// </summary>
        public void OutTextParameterList(ResultFileFormat dwFileType,string szTitle,string szData1,string szData2,StreamWriter sw)
        {
            string szTemp;
            if(dwFileType == ResultFileFormat.Text)
            {
                szTemp = szTitle;
                szTemp += GetSeparateSpace(16 - szTitle.Length);
                szTemp += szData1;
                szTemp += GetSeparateSpace(16 - szData1.Length);
                szTemp += szData2;
            }
            else
            {
                szTemp = szTitle;
                szTemp += ",";
                szTemp += szData1;
                szTemp += ",";
                szTemp += szData2;
            }
            szTemp += "\r\n";
            sw.Write(szTemp);
        }
        /// <summary>
        /// Formats a number into a row. NaN prints "-" and skips scaling. Otherwise the value is
        /// divided by 10^dwOffset and written with two decimals, so 1234 with offset 2 becomes
        /// "12.34".
        /// </summary>
        public void OutTextParameterValue(ResultFileFormat dwFileType,string szTitle,double dData,int dwOffset,string szUnit,StreamWriter sw)
        {
            string szTemp,szData;
            if(double.IsNaN(dData))
            {
                szData = "-";
            }
            else if(dwOffset == 0)
            {
                szData = dData.ToString("0.00");
            }
            else
            {
                dData /= (double)Math.Pow(10,dwOffset);
                szData = dData.ToString("0.00");
            }
            // The layout matches OutTextParameterList: column 40 for text, a comma otherwise.
            if(dwFileType == ResultFileFormat.Text)
            {
                szTemp = szTitle;
                szTemp += GetSeparateSpace(40 - szTitle.Length);
                szTemp += szData;
                // A non-null, non-empty unit is appended after a space in both formats, so a NaN
                // row still ends with its unit, as in "- ps".
                if(szUnit != null && String.Compare(szUnit,"") != 0)
                {
                    szTemp += " ";
                    szTemp += szUnit;
                }
            }
            else
            {
                szTemp = szTitle;
                szTemp += ",";
                szTemp += szData;
                if(szUnit != null && String.Compare(szUnit,"") != 0)
                {
                    szTemp += " ";
                    szTemp += szUnit;
                }
            }
            szTemp += "\r\n";
            sw.Write(szTemp);
        }
        /// <summary>
        /// Builds ILength spaces by repeated concatenation. Zero or a negative length returns an
        /// empty string, which is why over-long titles in the row writers stay unpadded instead of
        /// failing.
        /// </summary>
        public string GetSeparateSpace(long ILength)
        {
            long i = 0;
            string szTemp = "";
            for(i = 0; i < ILength; i++)
                szTemp += " ";
            return szTemp;
        }
    }
}
