/*
 * Builds the text replies for remote-control commands, reading channel data and measurement
 * results through a ScopePresenter's model. Fetch replies first check two things: amplitude-time
 * results must be available, and the channel must have no background task running. If either check
 * fails they return "N/A" or "No Data" placeholders; otherwise they wait for the first measurement
 * and then read result items. Multi-field replies append each selected value followed by a comma
 * and trim the final comma. A separate path stops all channels, switches to eye sampling, restarts
 * measurement and waits for completion before reading current values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ApplicationWaveForm
{
#pragma warning disable 1587
    ///<summary>R & D 원격 제어 명령어를 위한 클래스</summary>
#pragma warning restore 1587
    internal partial class RemoteCommands
    {
#pragma warning disable 1591
        /// <summary>
        /// Maps a jitter command to the target whose settings it updates. The first group of
        /// setting commands depends on the pattern-search flag. The second group always maps to a
        /// channel. The listed queries, and any command not listed at all, map to Advanced.
        /// </summary>
        private static Scope.JitterUpdateTargetType GetJitterUpdateTarget(CommandNumbers commandNumber, Scope.Channel commandCh, bool PatternSearchEnable)
        {
            switch (commandNumber)
            {
                // PatternSearchEnable가 true인 경우 -> Advanced, 아니면 CHx
                case CommandNumbers.JITTerMEASureTJBERCmd:
                case CommandNumbers.JITTerMEASureRJFIXedCmd:
                case CommandNumbers.JITTerMEASureRJFIXedVALueCmd:
                case CommandNumbers.JITTerMEASureCORRectionCmd:
                case CommandNumbers.JITTerMEASureCORRectionRJSCALeCmd:
                case CommandNumbers.JITTerMEASureCORRectionRJRMSCmd:
                case CommandNumbers.JITTerMEASureCROSsingCmd:
                    // The channel target is ChannelA offset by the channel's integer value, so
                    // channel enum values must line up with consecutive channel targets from
                    // ChannelA onward. For example, a channel with value 2 gives ChannelA + 2.
                    if (PatternSearchEnable == true)
                    {
                        // ADVANCE
                        return Scope.JitterUpdateTargetType.Advanced;
                    }
                    else
                    {
                        // CH1, CH2, CH3, CH4
                        return Scope.JitterUpdateTargetType.ChannelA + (int)commandCh;
                    }

                // PatternSearchEnable에 영향을 안받는 경우 -> CHx
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeChannelCmd:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeALLCmd:
                case CommandNumbers.JITTerMEASureCROSsingMANualChannelCmd:
                case CommandNumbers.JITTerMEASureCROSsingMANualALLCmd:
                // The magnifier command and its query share this per-channel mapping, even though
                // they are not jitter commands.
                case CommandNumbers.MAGnifierON:
                case CommandNumbers.MAGnifierONQry:
                    // CH1, CH2, CH3, CH4
                    return Scope.JitterUpdateTargetType.ChannelA + (int)commandCh;

                // 쿼리 및 그 외 명령 -> Advanced
                case CommandNumbers.JITTerMEASureTJBERQry:
                case CommandNumbers.JITTerMEASureRJFIXedQry:
                case CommandNumbers.JITTerMEASureRJFIXedVALueQry:
                case CommandNumbers.JITTerMEASureCORRectionQry:
                case CommandNumbers.JITTerMEASureCORRectionRJSCALeQry:
                case CommandNumbers.JITTerMEASureCORRectionRJRMSQry:
                case CommandNumbers.JITTerMEASureCROSsingQry:
                // The default case also catches every unrelated command, so an unexpected command
                // number never throws here and quietly targets Advanced.
                default:
                    // ADVANCE
                    return Scope.JitterUpdateTargetType.Advanced;
            }
        }

        /// <summary>
        /// Formats average optical power as mW, dBm, or both. Electrical channels have no optical
        /// power, so both fields become "N/A".
        /// </summary>
        private static string CreateResponseAveragePowerImmediately(ScopePresenter presenter, Scope.Channel channel, Boolean ismWatt, Boolean isdBm)
        {
            string strPowermWatt, strPowerdBm;

            if(presenter.Model.Data[channel].IsElectrical == true)
            {
                strPowermWatt = strPowerdBm = "N/A";
            }
            else
            {
                // Worked example: a firmware value of 50000 with a gain of 1.0 gives 50000 /
                // 100000 = 0.5 mW, which prints as "0.50". In dBm that is 10 * log10(0.5) = -3.01.
                double fAvgOpticalPower_mW = presenter.Model.Data.Firmware[channel].OpticalPower; // Scope Firmware Value
                // The gain is applied before the division, so the attenuation correction scales
                // the raw firmware value.
                fAvgOpticalPower_mW *= presenter.Model.Data[channel].ExternalAttenuationGain;
                fAvgOpticalPower_mW /= 100000;

                // Anything below 0.00001 mW (-50 dBm) reports dBm as "N/A", which also keeps Log10
                // away from zero or negative input. The mW field is still printed, as "0.00" under
                // the two-decimal format.
                if(fAvgOpticalPower_mW < 0.00001)
                {
                    strPowerdBm = "N/A";
                }
                else
                {
                    strPowerdBm = ((10 * Math.Log10(fAvgOpticalPower_mW))).ToString("0.00");
                }

                strPowermWatt = (fAvgOpticalPower_mW).ToString("0.00");
            }

            // Both flags set gives "mW,dBm". Only mW gives that field alone. Any other
            // combination, including both flags false, falls through to the dBm value.
            if(ismWatt == true && isdBm == true)
            {
                return string.Format("{0},{1}", strPowermWatt, strPowerdBm);
            }
            else if(ismWatt == true)
            {
                return strPowermWatt;
            }
            else
            {
                return strPowerdBm;
            }
        }

        /// <summary>
        /// Passes the reason text through CreateResponseString before returning it to the caller.
        /// </summary>
        private static string CreateResponseMeasurementReason(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            return CreateResponseString(InnerCreateResponseMeasurementReason(presenter, channel, itemType, equalized));
        }

        /// <summary>
        /// Returns why a measurement result is missing or doubtful. An empty string means there is
        /// nothing to report. The availability check runs before the wait, so a blocked channel
        /// answers at once.
        /// </summary>
        private static string InnerCreateResponseMeasurementReason(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            // ADT
            if (presenter.Model.Data.AmplitudeTimeDisplayResult == false || presenter.IsBackgroundTaskRunning(channel) == true)
            {
                return "No Data";
            }

            // 첫번째 측정이 완료될때까지 기다리기
            WaitForFirstMeasurement(presenter, channel);

            // PAM4 TDECQ noise items take their reason from TDECQResultReason of the chosen
            // equalizer. Every other item uses the channel-level Exists flag and the equalizer's
            // IsQuestionableEye flag.
            if (Array.Exists(Scope.PAM4TDECQNoiseItems, (Scope.MeasurementItemType type) =>
            {
                return type == itemType;
            }) == true)
            {
                switch (presenter.Model.Result[channel][equalized].TDECQResultReason)
                {
                    case Scope.TDECQResultState.None:
                    case Scope.TDECQResultState.SymbolLost:
                        return "No Data";
                    case Scope.TDECQResultState.FailedPAM4:
                        return "Eye?";
                    case Scope.TDECQResultState.FailedOMA:
                        return "OMA?";
                    case Scope.TDECQResultState.FailedSER:
                        return "SER?";
                    // Any TDECQ state not listed above reports an empty reason.
                    default:
                        return string.Empty;
                }
            }
            // PAM4 TDECQ Noise를 제외한 다른 Item
            else
            {
                // Existence is checked on the channel result before indexing by equalizer. A
                // missing result therefore reports "No Data" before IsQuestionableEye is read.
                if (presenter.Model.Result[channel].Exists == false)
                {
                    return "No Data";
                }
                else if (presenter.Model.Result[channel][equalized].IsQuestionableEye == true)
                {
                    return "Eye?";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Convenience overload that fetches the unequalized (Off) result.
        /// </summary>
        private static string CreateResponseMeasurementResult(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType itemType, FetchOutputFormatType outputFormatType)
        {
            return CreateResponseMeasurementResult(presenter, channel, itemType, Scope.ReferenceEqualizer.Off, outputFormatType);
        }

        /// <summary>
        /// Returns the selected statistics of one item, always in the order Current, Average,
        /// StdDev, Min, Max, whatever order the flags are combined in. For example, Max|Average
        /// yields "avg,max".
        /// </summary>
        private static string CreateResponseMeasurementResult(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized, FetchOutputFormatType outputFormatType)
        {
            if (presenter.Model.Data.AmplitudeTimeDisplayResult == false || presenter.IsBackgroundTaskRunning(channel) == true)
            {
                // HasFlag is true only when every bit of ALL is present, and then five
                // placeholders are returned to match the five fields. Any other combination gets a
                // single "N/A".
                return outputFormatType.HasFlag(FetchOutputFormatType.ALL) ? "N/A,N/A,N/A,N/A,N/A" : "N/A";
            }

            // 첫번째 측정이 완료될때까지 기다리기
            WaitForFirstMeasurement(presenter, channel);

            ScopeMeasurementResultItem resultItem = presenter.Model.Result[channel][equalized].Items[itemType];
            // 50 is only the starting capacity. The builder grows if the formatted values are
            // longer.
            StringBuilder stringBuilder = new StringBuilder(50);

            if (outputFormatType.HasFlag(FetchOutputFormatType.Current))
            {
                stringBuilder.Append(resultItem.RemoteFormattedCurrent);
                stringBuilder.Append(',');
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Average))
            {
                stringBuilder.Append(resultItem.RemoteFormattedAverage);
                stringBuilder.Append(',');
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.StdDev))
            {
                stringBuilder.Append(resultItem.RemoteFormattedStdDev);
                stringBuilder.Append(',');
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Min))
            {
                stringBuilder.Append(resultItem.RemoteFormattedMin);
                stringBuilder.Append(',');
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Max))
            {
                stringBuilder.Append(resultItem.RemoteFormattedMax);
                stringBuilder.Append(',');
            }
            // Removes the trailing comma left by the last field. If no field flag is set, the
            // reply is an empty string.
            return stringBuilder.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Fetches several items at once and groups the output by statistic, not by item. For
        /// example, items A and B with Current|Min give "A.cur,B.cur,A.min,B.min". This overload
        /// always reads the unequalized (Off) result.
        /// </summary>
        private static string CreateResponseMeasurementResult(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType[] itemTypeArray, FetchOutputFormatType outputFormatType)
        {
            if (presenter.Model.Data.AmplitudeTimeDisplayResult == false || presenter.IsBackgroundTaskRunning(channel) == true)
            {
                string singleString = string.Empty;
                string resultString = string.Empty;

                // Builds one "N/A," per item, repeated five times when ALL is requested. For
                // example, three items with ALL give 15 placeholders. An empty array yields an
                // empty string.
                for (int i = 0; i < itemTypeArray.Length; i++)
                {
                    singleString += "N/A,";
                }

                if (outputFormatType.HasFlag(FetchOutputFormatType.ALL))
                {
                    resultString += singleString;
                    resultString += singleString;
                    resultString += singleString;
                    resultString += singleString;
                    resultString += singleString;
                }
                else
                {
                    resultString += singleString;
                }

                resultString = resultString.TrimEnd(',');
                return resultString;
            }

            // 첫번째 측정이 완료될때까지 기다리기
            WaitForFirstMeasurement(presenter, channel);

            // Each item is looked up once, so the per-statistic loops below reuse the same result
            // objects in the caller's array order.
            List<ScopeMeasurementResultItem> measurementResultItemList = new List<ScopeMeasurementResultItem>(itemTypeArray.Length);

            foreach (var itemType in itemTypeArray)
            {
                measurementResultItemList.Add(presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[itemType]);
            }

            // 캐퍼시티 조정
            StringBuilder stringBuilder = new StringBuilder(1024);

            if (outputFormatType.HasFlag(FetchOutputFormatType.Current))
            {
                foreach (var measurementResultItem in measurementResultItemList)
                {
                    stringBuilder.Append(measurementResultItem.RemoteFormattedCurrent);
                    stringBuilder.Append(',');
                }
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Average))
            {
                foreach (var measurementResultItem in measurementResultItemList)
                {
                    stringBuilder.Append(measurementResultItem.RemoteFormattedAverage);
                    stringBuilder.Append(',');
                }
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.StdDev))
            {
                foreach (var measurementResultItem in measurementResultItemList)
                {
                    stringBuilder.Append(measurementResultItem.RemoteFormattedStdDev);
                    stringBuilder.Append(',');
                }
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Min))
            {
                foreach (var measurementResultItem in measurementResultItemList)
                {
                    stringBuilder.Append(measurementResultItem.RemoteFormattedMin);
                    stringBuilder.Append(',');
                }
            }
            if (outputFormatType.HasFlag(FetchOutputFormatType.Max))
            {
                foreach (var measurementResultItem in measurementResultItemList)
                {
                    stringBuilder.Append(measurementResultItem.RemoteFormattedMax);
                    stringBuilder.Append(',');
                }
            }
            return stringBuilder.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Runs a fresh measurement on all channels and returns only the Current values of the
        /// given items, comma-separated in array order. The steps must happen in this order: stop,
        /// set eye mode, adjust amplitude-time, start, wait. Results are read only after
        /// WaitForCompletedMeasurement returns.
        /// </summary>
        private static string StopAndStartMeasurementResult(ScopePresenter presenter, Scope.Channel channel, Scope.MeasurementItemType[] itemTypeArray)
        {
            // Stop
            presenter.StopMeasurement(Scope.Channels.AllChannels);

            // 측정 모드를 Eye로 변경하기
            presenter.UpdateSamplingModeUI(Scope.SamplingModeUI.Eye);

            // AT 옵션이 비활성화 되어 있는 라이센스일 경우 AT를 Off해줌
            if (presenter.Model.Data.AmplitudeTimeDisplayResult == false)
            {
                // This runs only when the model reports amplitude-time results as unavailable, and
                // it is applied before the measurement is started.
                presenter.UpdateAllMeasurementOnOff(Scope.MeasurementType.AmplitudeTime);
            }

            // Start Single
            presenter.StartMeasurement(Scope.Channels.AllChannels);

            // 측정이 완료될때까지 기다리기
            WaitForCompletedMeasurement(presenter, channel);

            // 캐퍼시티 조정
            StringBuilder stringBuilder = new StringBuilder(10 * itemTypeArray.Length);

            // Unlike the fetch paths, there is no "N/A" placeholder check here. Values are read
            // straight from the Off result of the requested channel, even though measurement was
            // restarted on all channels.
            foreach (var itemType in itemTypeArray)
            {
                stringBuilder.Append(presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[itemType].RemoteFormattedCurrent);
                stringBuilder.Append(',');
            }
            return stringBuilder.ToString().TrimEnd(',');
        }
#pragma warning restore 1591
    }
}
