/*
 * Answers remote query commands by reading the current setting or measurement for a channel from
 * the presenter's model and turning it into the response text of a RemoteCommandResult. A first
 * pass picks the fetch output format from one of the two numeric command arguments. A second
 * switch then sends the command to its formatting branch. In most groups the Channel, ALL and
 * plain forms of a command share one branch. Measurement fetches are built through the
 * CreateResponseMeasurementResult and CreateResponseMeasurementReason helpers, mask fetches wait
 * on WaitForFirstMeasurement first, and the correction-adjustment queries report failure through
 * ErrorCode instead of text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;



namespace ApplicationWaveForm
{
    partial class RemoteCommands
    {
        /// <summary>
        /// Handles one query and returns a result holding response text, an error code, or the
        /// shared RemoteCommandResult.Empty for commands not handled here. For some mask queries
        /// the method overwrites argument.Channel, so later reads in those branches use the
        /// redirected channel. Every value is read from argument.Presenter, so the presenter and
        /// its Model must be set before the call.
        /// </summary>
        private static RemoteCommandResult RunRemoteCommandQuery(RemoteCommandArgument argument)
        {
            // A fresh result per call. Some branches end in an inner switch with no default, such
            // as accumulation type, sampling rate or optimization. When no case matches there,
            // QueryRespose is never assigned and the caller gets the object's initial value.
            var result = new RemoteCommandResult();
            // ALL is the format for every fetch whose output format is not set by the first pass.
            // That includes the MEASurement and plain REASon queries, and any command outside the
            // integer range tested next.
            var format = FetchOutputFormatType.ALL;

            // Only command numbers whose integer value lies in this inclusive range reach the
            // format switch. Commands outside it keep the ALL default even if they appear in the
            // case lists below.
            if (432 <= (int)argument.CommandNumber && (int)argument.CommandNumber <= 638)
            {
                // This switch has no default, so a command inside the range but in neither list
                // keeps ALL. Only format is set here; the response itself is built by the second
                // switch.
                switch (argument.CommandNumber)
                {
                    // These result-style fetches carry the measurement item type in CommandArg1,
                    // which the second switch casts to MeasurementItemType. The output format
                    // therefore travels in the second argument.
                    case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatQry:
                    case CommandNumbers.FETChTIMEAJITterAdvancedJitterOutputFormatQry:
                    case CommandNumbers.FETChTIMEResultJitterOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMEResultJitterOutputFormatALLQry:
                    case CommandNumbers.FETChTIMEResultJitterOutputFormatQry:
                    case CommandNumbers.FETChTIMEResultTimeOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMEResultTimeOutputFormatALLQry:
                    case CommandNumbers.FETChTIMEResultTimeOutputFormatQry:
                    case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatALLQry:
                    case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatQry:
                        // An enum cast accepts any integer, so the argument value is passed on to
                        // the helpers as given, whether or not it names a defined
                        // FetchOutputFormatType member.
                        format = (FetchOutputFormatType)argument.CommandArg2;
                        break;

                    // These fixed-item fetches (levels, average power, eye level, height, skew and
                    // width) name their items in code and take no item argument. Their output
                    // format is therefore the first argument.
                    case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeLEVELOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeLEVELOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeLEVELOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatChannelQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatALLQry:
                    case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatQry:
                    case CommandNumbers.FETChTIMELEVELSKEWOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMELEVELSKEWOutputFormatALLQry:
                    case CommandNumbers.FETChTIMELEVELSKEWOutputFormatQry:
                    case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatALLQry:
                    case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatQry:
                    case CommandNumbers.FETChTIMEEYESKEWOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMEEYESKEWOutputFormatALLQry:
                    case CommandNumbers.FETChTIMEEYESKEWOutputFormatQry:
                    case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatALLQry:
                    case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatQry:
                    case CommandNumbers.FETChTIMEEYEWIDThOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMEEYEWIDThOutputFormatALLQry:
                    case CommandNumbers.FETChTIMEEYEWIDThOutputFormatQry:
                    case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatChannelQry:
                    case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatALLQry:
                    case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatQry:
                        format = (FetchOutputFormatType)argument.CommandArg1;
                        break;
                }
            }

            // Main dispatch. The format chosen above is used only by branches that call
            // CreateResponseMeasurementResult; the setting queries ignore it.
            switch (argument.CommandNumber)
            {
                case CommandNumbers.SENSeINPutWAVLengthChannelQry:
                case CommandNumbers.SENSeINPutWAVLengthALLQry:
                case CommandNumbers.SENSeINPutWAVLengthQry:
                    // Maps the channel's wavelength enum to its remote keyword: the three fixed
                    // wavelengths as plain numbers, and the user slots as USER or USER_MMF with a
                    // suffix for slots two to four. Any value not listed gives an empty string
                    // rather than an error.
                    switch (argument.Presenter.Model.Data[argument.Channel].Wavelength)
                    {
                        case Scope.Wavelength.Wavelength850nm: result.QueryRespose = "850"; break;
                        case Scope.Wavelength.Wavelength1310nm: result.QueryRespose = "1310"; break;
                        case Scope.Wavelength.Wavelength1550nm: result.QueryRespose = "1550"; break;
                        case Scope.Wavelength.WavelengthSMFUser: result.QueryRespose = "USER"; break;
                        case Scope.Wavelength.WavelengthSMFUser2: result.QueryRespose = "USER2"; break;
                        case Scope.Wavelength.WavelengthSMFUser3: result.QueryRespose = "USER3"; break;
                        case Scope.Wavelength.WavelengthSMFUser4: result.QueryRespose = "USER4"; break;
                        case Scope.Wavelength.WavelengthMMFUser: result.QueryRespose = "USER_MMF"; break;
                        case Scope.Wavelength.WavelengthMMFUser2: result.QueryRespose = "USER_MMF2"; break;
                        case Scope.Wavelength.WavelengthMMFUser3: result.QueryRespose = "USER_MMF3"; break;
                        case Scope.Wavelength.WavelengthMMFUser4: result.QueryRespose = "USER_MMF4"; break;
                        case Scope.Wavelength.WavelengthSMF850nm: result.QueryRespose = "850_SMF"; break;
                        case Scope.Wavelength.WavelengthSMF850nmVCSEL: result.QueryRespose = "850_VCSEL"; break;
                        default: result.QueryRespose = ""; break;
                    }
                    break;
                case CommandNumbers.SENSeFILTerChannelQry:
                case CommandNumbers.SENSeFILTerALLQry:
                case CommandNumbers.SENSeFILTerQry:
                    var b = argument.Presenter.Model.Data[argument.Channel].Bandwidth.ToString();
                    // Filter names are returned inside literal double quotes, for example
                    // Scope.Filter.SFEC gives "SFEC" with the quotes included. A filter value not
                    // listed falls to the default, which is an empty string with no quotes.
                    switch (argument.Presenter.Model.Data[argument.Channel].Filter)
                    {
                        case Scope.Filter.NoFilter: result.QueryRespose = "\"NO_FILTER\""; break;
                        case Scope.Filter.Ethernet100GbE4: result.QueryRespose = "\"100GE_4\""; break;
                        case Scope.Filter.Ethernet100GbE4FEC: result.QueryRespose = "\"100GE_4_FEC\""; break;
                        case Scope.Filter.OTNOTU4: result.QueryRespose = "\"OTU-4\""; break;
                        case Scope.Filter.FC32G: result.QueryRespose = "\"32G_FC\""; break;
                        case Scope.Filter.Ethernet400GbE8MMF: result.QueryRespose = "\"400GE_8_MMF\""; break;
                        case Scope.Filter.Ethernet400GbE8SMF: result.QueryRespose = "\"400GE_8_SMF\""; break;
                        case Scope.Filter.Ethernet400GbE8: result.QueryRespose = "\"400GE_8\""; break;
                        case Scope.Filter.Ethernet400GbE4SMF: result.QueryRespose = "\"400GE_4_SMF\""; break;
                        case Scope.Filter.Ethernet400GbE4: result.QueryRespose = "\"400GE_4\""; break;
                        case Scope.Filter.Digital_39p84G: result.QueryRespose = "\"39.84 GHz\""; break;
                        case Scope.Filter.Ethernet400GbE8MMFD3: result.QueryRespose = "\"400GE_8_MMF_D3\""; break;
                        case Scope.Filter.FC64GMMF: result.QueryRespose = "\"64GFC_MMF\""; break;
                        case Scope.Filter.FC64GSMF: result.QueryRespose = "\"64GFC_SMF\""; break;
                        case Scope.Filter.Ethernet400GbE8MMFF10: result.QueryRespose = "\"400GE_8_MMF_10p35\""; break;
                        case Scope.Filter.Ethernet10GLAN: result.QueryRespose = "\"10G_LAN\""; break;
                        case Scope.Filter.Ethernet10GWAN: result.QueryRespose = "\"10G_WAN\""; break;
                        case Scope.Filter.SR4p2: result.QueryRespose = "\"SR4.2\""; break;
                        case Scope.Filter.Electrical33GHzBessel: result.QueryRespose = "\"33 GHz\""; break;
                        case Scope.Filter.Electrical40GHzBessel: result.QueryRespose = "\"40 GHz\""; break;
                        case Scope.Filter.Electrical43GHzBessel: result.QueryRespose = "\"43 GHz\""; break;
                        case Scope.Filter.SFEC: result.QueryRespose = "\"SFEC\""; break;
                        case Scope.Filter.SFECPlus: result.QueryRespose = "\"SFEC+\""; break;
                        case Scope.Filter.Digital_37p30G: result.QueryRespose = "\"37.30 GHz\""; break;
                        case Scope.Filter.Digital_53p12G: result.QueryRespose = "\"53.12 GHz\""; break;
                        case Scope.Filter.Digital_53p96G: result.QueryRespose = "\"53.96 GHz\""; break;
                        case Scope.Filter.Digital_56p25G: result.QueryRespose = "\"56.25 GHz\""; break;
                        case Scope.Filter.Digital_56p71G: result.QueryRespose = "\"56.71 GHz\""; break;
                        case Scope.Filter.Digital_57p55G: result.QueryRespose = "\"57.55 GHz\""; break;
                        case Scope.Filter.Variable: result.QueryRespose = "\"VARIABLE\""; break;
                        default: result.QueryRespose = ""; break;
                    }
                    break;
                case CommandNumbers.CONFigureEXRCorrectionChannelQry:
                case CommandNumbers.CONFigureEXRCorrectionALLQry:
                case CommandNumbers.CONFigureEXRCorrectionQry:
                    // Boolean settings in this method answer "1" or "0", the same convention used
                    // by the other on/off queries below.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].ExtinctionRatioCorrectionEnabled ? "1" : "0";
                    break;
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthChannelQry:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthALLQry:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthQry:
                    // Reports the digital bandwidth tied to each fixed filter as text, with more
                    // digits than the filter's label. For example Digital_53p12G is labelled
                    // "53.12 GHz" by the filter query but answers 53.125 here. The five filters
                    // without a digital bandwidth answer N/A. Variable reports the channel's own
                    // Bandwidth through ToString. This switch has no default, so a filter outside
                    // these cases leaves the response unassigned.
                    switch (argument.Presenter.Model.Data[argument.Channel].Filter)
                    {
                        case Scope.Filter.Ethernet400GbE8MMF: result.QueryRespose = "12.6"; break;
                        case Scope.Filter.Ethernet400GbE8SMF: result.QueryRespose = "13.28125"; break;
                        case Scope.Filter.Ethernet400GbE8: result.QueryRespose = "19.34"; break;
                        case Scope.Filter.Ethernet400GbE4SMF: result.QueryRespose = "26.5625"; break;
                        case Scope.Filter.Ethernet400GbE4: result.QueryRespose = "38.7"; break;
                        case Scope.Filter.Digital_39p84G: result.QueryRespose = "39.84"; break;
                        case Scope.Filter.Ethernet400GbE8MMFD3: result.QueryRespose = "11.2"; break;
                        case Scope.Filter.FC64GMMF: result.QueryRespose = "12.4"; break;
                        case Scope.Filter.FC64GSMF: result.QueryRespose = "14.45"; break;
                        case Scope.Filter.Ethernet400GbE8MMFF10: result.QueryRespose = "10.35"; break;
                        case Scope.Filter.Ethernet10GLAN: result.QueryRespose = "7.5"; break;
                        case Scope.Filter.Ethernet10GWAN: result.QueryRespose = "7.46"; break;
                        case Scope.Filter.SR4p2: result.QueryRespose = "8.96"; break;
                        case Scope.Filter.Electrical33GHzBessel: result.QueryRespose = "33"; break;
                        case Scope.Filter.Electrical40GHzBessel: result.QueryRespose = "40"; break;
                        case Scope.Filter.Electrical43GHzBessel: result.QueryRespose = "43"; break;
                        case Scope.Filter.SFEC: result.QueryRespose = "27.890625"; break;
                        case Scope.Filter.SFECPlus: result.QueryRespose = "28.333"; break;
                        case Scope.Filter.Digital_37p30G: result.QueryRespose = "37.3"; break;
                        case Scope.Filter.Digital_53p12G: result.QueryRespose = "53.125"; break;
                        case Scope.Filter.Digital_53p96G: result.QueryRespose = "53.956"; break;
                        case Scope.Filter.Digital_56p25G: result.QueryRespose = "56.25"; break;
                        case Scope.Filter.Digital_56p71G: result.QueryRespose = "56.71875"; break;
                        case Scope.Filter.Digital_57p55G: result.QueryRespose = "57.5515"; break;
                        case Scope.Filter.NoFilter:
                        case Scope.Filter.Ethernet100GbE4:
                        case Scope.Filter.Ethernet100GbE4FEC:
                        case Scope.Filter.OTNOTU4:
                        case Scope.Filter.FC32G: result.QueryRespose = "N/A"; break;
                        case Scope.Filter.Variable: result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].Bandwidth.ToString(); break;
                    }
                    break;
                case CommandNumbers.CONFigureEXRCorrectionFACTorChannelQry:
                case CommandNumbers.CONFigureEXRCorrectionFACTorALLQry:
                case CommandNumbers.CONFigureEXRCorrectionFACTorQry:
                    // The text comes from the parameter object's own ToString, not from a GetValue
                    // or GetValueDouble call as in the jitter queries further down.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.ExtinctionRatioCorrection).ToString();
                    break;
                // Only Channel and ALL forms exist for this command, and it answers ON/OFF rather
                // than the 1/0 used by most other switches here.
                case CommandNumbers.SENSeINPutChannelQry:
                case CommandNumbers.SENSeINPutALLQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].Enabled ? "ON" : "OFF";
                    break;
                case CommandNumbers.DISPlaySIGNalChannelQry:
                case CommandNumbers.DISPlaySIGNalALLQry:
                case CommandNumbers.DISPlaySIGNalQry:
                    // AutoDetect answers AUTO. Any other signal type gives an empty string.
                    switch (argument.Presenter.Model.Data[argument.Channel].SignalType)
                    {
                        case Scope.SignalType.NRZ: result.QueryRespose = "NRZ"; break;
                        case Scope.SignalType.PAM4: result.QueryRespose = "PAM4"; break;
                        case Scope.SignalType.AutoDetect: result.QueryRespose = "AUTO"; break;
                        default: result.QueryRespose = ""; break;
                    }
                    break;
                case CommandNumbers.DISPlayLABelChannelQry:
                case CommandNumbers.DISPlayLABelALLQry:
                case CommandNumbers.DISPlayLABelQry:
                    {
                        // The label is wrapped in double quotes as stored, with nothing escaped
                        // between them.
                        result.QueryRespose = string.Format("\"{0}\"", argument.Presenter.Model.Data[argument.Channel].UserLabelString);

                        var x = argument.Presenter.Model.Data[argument.Channel].UserLabelRectX;
                        var y = argument.Presenter.Model.Data[argument.Channel].UserLabelRectY;
                        var pX = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.UserLabelRectX);
                        var pY = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.UserLabelRectY);
                        // The label position is appended only when either coordinate differs from
                        // its parameter default. For example a label "Rx" at the default position
                        // answers "Rx" in quotes, while the same label moved to 10,20 answers
                        // "Rx",10,20.
                        if (x != pX.GetDefaultValue() || y != pY.GetDefaultValue())
                        {
                            result.QueryRespose += string.Format(",{0},{1}", x, y);
                        }
                        break;
                    }

                case CommandNumbers.SENSeACCUmulationTYPeChannelQry:
                case CommandNumbers.SENSeACCUmulationTYPeALLQry:
                case CommandNumbers.SENSeACCUmulationTYPeQry:
                    {
                        Scope.AccumulationType accumulationType;
                        
                        // While advanced jitter is running the accumulation type is the model-wide
                        // jitter setting, not the queried channel's, so all channels report the
                        // same value in that state.
                        if (argument.Presenter.Model.Data.AdvancedJitterRunning)
                        {
                            accumulationType = argument.Presenter.Model.JitterAccumulationType;
                        }
                        else
                        {
                            accumulationType = argument.Presenter.Model.Data[argument.Channel].AccumulationType;
                        }

                        // Keywords are mixed case, with capitals marking the short form in the
                        // usual SCPI style. The switch has no default, so an unlisted type leaves
                        // the response unassigned.
                        switch (accumulationType)
                        {
                            case Scope.AccumulationType.None: result.QueryRespose = "NONe"; break;
                            case Scope.AccumulationType.Infinite: result.QueryRespose = "INFinite"; break;
                            case Scope.AccumulationType.Limited: result.QueryRespose = "LIMited"; break;
                            case Scope.AccumulationType.Persistency: result.QueryRespose = "PERSistency"; break;
                            case Scope.AccumulationType.Averaging: result.QueryRespose = "AVERaging"; break;
                        }
                    }
                    break;
                case CommandNumbers.SENSeACCUmulationLIMitChannelQry:
                case CommandNumbers.SENSeACCUmulationLIMitALLQry:
                case CommandNumbers.SENSeACCUmulationLIMitQry:
                    {
                        Scope.SamplingLimitType limitType;

                        // As with accumulation type, the limit type comes from the jitter model
                        // while advanced jitter runs. The number appended after the keyword is
                        // still read from the queried channel's own fields.
                        if (argument.Presenter.Model.Data.AdvancedJitterRunning)
                        {
                            limitType = argument.Presenter.Model.JitterSamplingLimitType;
                        }
                        else
                        {
                            limitType = argument.Presenter.Model.Data[argument.Channel].SamplingLimitType;
                        }

                        // Answers keyword, comma, value. For Time the value is formatted with "0",
                        // so a SamplingLimitTime of 12.6 gives "TIME,13". The other types use
                        // plain ToString, and an unlisted type leaves the response unassigned.
                        switch (limitType)
                        {
                            case Scope.SamplingLimitType.Time: result.QueryRespose = "TIME," + argument.Presenter.Model.Data[argument.Channel].SamplingLimitTime.ToString("0"); break;
                            case Scope.SamplingLimitType.Sample: result.QueryRespose = "SAMPLe," + argument.Presenter.Model.Data[argument.Channel].SamplingLimitSampleBase.ToString(); break;
                            case Scope.SamplingLimitType.Waveform: result.QueryRespose = "WAVeform," + argument.Presenter.Model.Data[argument.Channel].SamplingLimitWaveform.ToString(); break;
                            case Scope.SamplingLimitType.Pattern: result.QueryRespose = "PATTern," + argument.Presenter.Model.Data[argument.Channel].SamplingLimitPattern.ToString(); break;
                        }
                    }
                    break;
                case CommandNumbers.SENSeACCUmulationPERSistencyChannelQry:
                case CommandNumbers.SENSeACCUmulationPERSistencyALLQry:
                case CommandNumbers.SENSeACCUmulationPERSistencyQry:
                    // Persistency reads the same SamplingLimitTime field as the Time limit, but
                    // with one decimal, so 5 gives "5.0".
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].SamplingLimitTime.ToString("0.0");
                    break;
                case CommandNumbers.SENSeACCUmulationAVERagingChannelQry:
                case CommandNumbers.SENSeACCUmulationAVERagingALLQry:
                case CommandNumbers.SENSeACCUmulationAVERagingQry:
                    // The choice follows CurrentLimitType of the active channel, not the queried
                    // one. Pattern returns the channel's pattern count. Waveform, and any other
                    // limit type through the default, return the waveform count.
                    switch (argument.Presenter.Model.Active.CurrentLimitType)
                    {
                        case Scope.SamplingLimitType.Pattern: result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].SamplingLimitPattern.ToString(); break;
                        case Scope.SamplingLimitType.Waveform:
                        default: result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].SamplingLimitWaveform.ToString(); break;
                    }
                    break;
                case CommandNumbers.SENSeINPutATTenuationChannelQry:
                case CommandNumbers.SENSeINPutATTenuationALLQry:
                case CommandNumbers.SENSeINPutATTenuationQry:
                    // "F" with no precision uses the current culture's default decimal count,
                    // which is two under the invariant culture, so an attenuation of 3 answers
                    // "3.00" there.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].ExternalAttenuation.ToString("F");
                    break;
                case CommandNumbers.DISPlayWINDowYSCALeDIVisionChannelQry:
                    // The custom format "#.0" drops a leading zero, so a scale of 0.5 answers ".5"
                    // and 0 answers ".0". Only the Channel form of this command exists.
                    result.QueryRespose = string.Format("{0:#.0}", argument.Presenter.Model.Data[argument.Channel].UIScale);
                    break;
                case CommandNumbers.DISPlayWINDowYSCALeOFFSetsChannelQry:
                    // Plain ToString, so the number of digits follows the value's own type and the
                    // current culture.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].ScaleOffset.ToString();
                    break;
                case CommandNumbers.DISPlayWINDowXCENTerQry:
                    var bitScale = argument.Presenter.Model.Data.BitScale;
                    // periodD is the reciprocal of DataRate scaled by 1e9. The centre combines
                    // half of the displayed span (period × BitScale / 2) with the bit offset
                    // converted to the same unit.
                    var periodD = (1 / argument.Presenter.Model.Data.DataRate) * 1E+9;
                    // Math.Round with no mode rounds midpoints to even. For example a period of 1
                    // with BitScale 3 and BitOffset 1 gives 1.5 + 1 = 2.5, which rounds to 2,
                    // while 3.5 would round to 4.
                    var ticksD = Math.Round(periodD * bitScale / 2 + (argument.Presenter.Model.Data.BitOffset * periodD));
                    result.QueryRespose = ticksD.ToString();
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerQry:
                    // Here ReferenceEqualizer is the channel's boolean switch. It is distinct from
                    // the Scope.ReferenceEqualizer enum that selects equalized results in the
                    // fetch branches.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].ReferenceEqualizer ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].DisplayEqualizedWaveform ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultQry:
                    // Collapses the tap calculation state to three words. None answers None.
                    // SymbolLost, FailedPAM4 and FailedOMA answer Fail. Success and any state not
                    // listed answer Pass.
                    switch (argument.Presenter.Model.Data[argument.Channel].TapCalculateReason)
                    {
                        case Scope.TDECQResultState.None: result.QueryRespose = "None"; break;
                        case Scope.TDECQResultState.SymbolLost: // through
                        case Scope.TDECQResultState.FailedPAM4: // through
                        case Scope.TDECQResultState.FailedOMA: result.QueryRespose = "Fail"; break;
                        case Scope.TDECQResultState.Success: // though
                        default: result.QueryRespose = "Pass"; break;
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].EqualizerTapCount.ToString();
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSChannelQry:
                    {
                        // The tap count is used both as list capacity and as the loop bound. With
                        // a count of zero the loop does not run, and an empty string is passed to
                        // CreateResponseString.
                        var tapSize = argument.Presenter.Model.Data[argument.Channel].EqualizerTapCount;
                        var list = new List<string>(tapSize);
                        // Taps are listed from the highest index down to zero, each with six
                        // decimals. For example three taps with index 0 = 0.1, 1 = 0.8 and 2 = 0.2
                        // give "0.200000,0.800000,0.100000" before wrapping.
                        for (var i = tapSize - 1; i >= 0; i--)
                        {
                            list.Add(argument.Presenter.Model.Data[argument.Channel].EqualizerTap[(Scope.TapIndex)i].ToString("F6"));
                        }
                        result.QueryRespose = CreateResponseString(string.Join(",", list));
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationQry:
                    // Only Auto and Fast are mapped, and there is no default, so any other setting
                    // leaves the response unassigned.
                    switch (argument.Presenter.Model.Data[argument.Channel].TapCalculateSetting)
                    {
                        case Scope.TapCalculateSetting.Auto: result.QueryRespose = "AUTO"; break;
                        case Scope.TapCalculateSetting.Fast: result.QueryRespose = "FAST"; break;
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].NumberOfPrecursors.ToString();
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerQry:
                    // A 60 GHz scope, as reported by the ScopeOptionManager singleton, always
                    // answers 0 for fiber emulation, whatever the channel's stored
                    // FiberEmulationFilterEnable says.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        result.QueryRespose = "0";
                    }
                    else
                    {
                        result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].FiberEmulationFilterEnable ? "1" : "0";
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthQry:
                    // On a 60 GHz scope the fiber bandwidth answers the fixed text 18.0. Elsewhere
                    // the channel's FiberEmulationFilterRate is given with one decimal.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        result.QueryRespose = "18.0";
                    }
                    else
                    {
                        result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].FiberEmulationFilterRate.ToString("0.0");
                    }
                    break;
                case CommandNumbers.CONFigureMEASureCTLEChannelQry:
                case CommandNumbers.CONFigureMEASureCTLEALLQry:
                case CommandNumbers.CONFigureMEASureCTLEQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].CTLEEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASureCONVolveChannelQry:
                case CommandNumbers.CONFigureMEASureCONVolveALLQry:
                case CommandNumbers.CONFigureMEASureCONVolveQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].DeEmbeddingEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMASKChannelQry:
                case CommandNumbers.CONFigureMASKALLQry:
                case CommandNumbers.CONFigureMASKQry:
                    // With the ACTIVE channel type, the mask query is answered for the model's
                    // InnerMaskChannel instead of the requested channel. argument.Channel is
                    // overwritten, so the read below uses the redirected channel.
                    if (argument.ChannelType == Scope.ChannelType.ACTIVE)
                    {
                        argument.Channel = argument.Presenter.Model.Data.InnerMaskChannel;
                    }
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].MaskTestEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMASKMARGinChannelQry:
                case CommandNumbers.CONFigureMASKMARGinALLQry:
                case CommandNumbers.CONFigureMASKMARGinQry:
                    if (argument.ChannelType == Scope.ChannelType.ACTIVE)
                    {
                        argument.Channel = argument.Presenter.Model.Data.InnerMaskChannel;
                    }
                    // The configured margin carries a percent sign, so 12.34 answers "12.3%". The
                    // measured margin query below returns the number without it.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].MaskMargin.ToString("0.0") + "%";
                    break;
                case CommandNumbers.MEASureMASKMARGinChannelQry:
                case CommandNumbers.MEASureMASKMARGinALLQry:
                case CommandNumbers.MEASureMASKMARGinQry:
                    // Pattern Search が Enable のときは計算しない。前面 UI の動作と同じ。
                    if (argument.Presenter.Model.Data.PatternSearchEnable)
                    {
                        result.QueryRespose = "N/A";
                    }
                    else if (argument.Presenter.CalculateMaskMargin(argument.Channel).IsSuccess())
                    {
                        result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].MaskMargin.ToString("0.0");
                    }
                    else
                    {
                        result.QueryRespose = "N/A";
                    }
                    break;
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeChannelQry:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeALLQry:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeQry:
                    // The DJ scale goes through GetValueDouble before ToString, while the manual
                    // crossing below uses GetValue. The two may therefore format differently.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.DJScaleValue).GetValueDouble().ToString();
                    break;
                case CommandNumbers.JITTerMEASureCROSsingMANualChannelQry:
                case CommandNumbers.JITTerMEASureCROSsingMANualALLQry:
                case CommandNumbers.JITTerMEASureCROSsingMANualQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.JitterManualCrossing).GetValue().ToString();
                    break;
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleChannelQry:
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleALLQry:
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleQry:
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerChannelQry:
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerALLQry:
                case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerQry:
                    // The three TEQualizer forms select the equalized waveform colour set
                    // (ReferenceEqualizer.On). The plain forms select the unequalized set. Both
                    // read BERTWaveColors of the queried channel.
                    var eqType = Scope.ReferenceEqualizer.Off;
                    if (argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerChannelQry ||
                        argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerALLQry ||
                        argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerQry)
                    {
                        eqType = Scope.ReferenceEqualizer.On;
                    }
                    // ToRemoteResponse turns the colour identifier into the response text.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].BERTWaveColors[eqType].ColorID.ToRemoteResponse();
                    break;
                case CommandNumbers.FETChAMPTimeQUEStionableeyeChannelQry:
                case CommandNumbers.FETChAMPTimeQUEStionableeyeALLQry:
                case CommandNumbers.FETChAMPTimeQUEStionableeyeQry:
                    // When the amplitude/time results are not shown, the answer is N/A regardless
                    // of the measurement. Otherwise the flag is read through the model's channel
                    // indexer rather than Model.Data.
                    if (!argument.Presenter.Model.Data.AmplitudeTimeDisplayResult)
                    {
                        result.QueryRespose = "N/A";
                    }
                    else
                    {
                        result.QueryRespose = argument.Presenter.Model[argument.Channel].HasAnySourceQuestionableWarning ? "1" : "0";
                    }
                    break;
                case CommandNumbers.FETChAMPTimeQUEStionableeyeSTATusChannelQry:
                case CommandNumbers.FETChAMPTimeQUEStionableeyeSTATusALLQry:
                    // Builds a bit sum: 1 for a questionable eye, 2 for overload and 4 for
                    // clipping. For example a questionable, clipped channel answers 5. When no
                    // result exists for the channel the answer is 0.
                    var state = 0;
                    if (argument.Presenter.Model.Result[argument.Channel].Exists)
                    {
                        // The questionable-eye bit is taken from the result matching the waveform
                        // the channel currently displays, equalized or not. Overload and clipping
                        // come from the channel result as a whole.
                        var eqct = argument.Presenter.Model[argument.Channel].DisplayEqualizerWaveform;

                        // The questionable-eye bit is added only while amplitude/time results are
                        // displayed, matching the N/A rule of the plain questionable query above.
                        if (argument.Presenter.Model.Result[argument.Channel][eqct].IsQuestionableEye &&
                            argument.Presenter.Model.Data.AmplitudeTimeDisplayResult)
                        {
                            state += 1;
                        }

                        if (argument.Presenter.Model.Result[argument.Channel].HasOverload)
                        {
                            state += 2;
                        }

                        if (argument.Presenter.Model.Result[argument.Channel].HasClipped)
                        {
                            state += 4;
                        }
                    }
                    result.QueryRespose = state.ToString();
                    break;
                case CommandNumbers.FETChAMPLitudeMEASurementChannelQry:
                case CommandNumbers.FETChAMPLitudeMEASurementQry:
                    // Fetches the whole NRZ amplitude item set in one response. The MEASurement
                    // commands are not in the format lists, so format here is the ALL default
                    // unless the first pass set it.
                    result.QueryRespose = CreateResponseMeasurementResult(
                        argument.Presenter,
                        argument.Channel,
                        Scope.NRZAmplitudeItemsForFetch,
                        format);
                    break;
                case CommandNumbers.FETChAMPLitudeAVEPowerChannelQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerALLQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerOutputFormatQry:
                    // Plain and OutputFormat average-power commands share this branch. Only the
                    // OutputFormat forms can have had format set by the first pass; the plain
                    // forms use ALL.
                    result.QueryRespose = CreateResponseMeasurementResult(
                        argument.Presenter,
                        argument.Channel,
                        Scope.NRZAveragePowerdItemsForFetch,
                        format);
                    break;
                case CommandNumbers.MONitorAVEPowerChannelQry:
                case CommandNumbers.MONitorAVEPowerALLQry:
                case CommandNumbers.MONitorAVEPowerQry:
                    // Immediate monitor readings go through CreateResponseAveragePowerImmediately
                    // rather than the stored measurement result. The two flags pick which units
                    // appear: both here, milliwatt only and dBm only in the next two branches.
                    result.QueryRespose = CreateResponseAveragePowerImmediately(
                        argument.Presenter,
                        argument.Channel,
                        isdBm: true,
                        ismWatt: true);
                    break;
                case CommandNumbers.MONitorAVEPowerMWChannelQry:
                case CommandNumbers.MONitorAVEPowerMWALLQry:
                case CommandNumbers.MONitorAVEPowerMWQry:
                    result.QueryRespose = CreateResponseAveragePowerImmediately(
                        argument.Presenter,
                        argument.Channel,
                        isdBm: false,
                        ismWatt: true);
                    break;
                case CommandNumbers.MONitorAVEPowerDBMChannelQry:
                case CommandNumbers.MONitorAVEPowerDBMALLQry:
                case CommandNumbers.MONitorAVEPowerDBMQry:
                    result.QueryRespose = CreateResponseAveragePowerImmediately(
                        argument.Presenter,
                        argument.Channel,
                        isdBm: true,
                        ismWatt: false);
                    break;
                case CommandNumbers.FETChAMPLitudeLEVELChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELQry:
                case CommandNumbers.FETChAMPLitudeLEVELOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELOutputFormatQry:
                    // Builds four comma-separated values ordered from Level3 down to Level0, one
                    // helper call per level, in the form L3,L2,L1,L0. Every call receives the same
                    // format.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level3, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level2, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level1, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level0, format);
                    break;
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionQry:
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELCORRectionOutputFormatQry:
                    // Same four-value layout as the level query, with the corrected level items
                    // instead of the raw ones.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel3, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel2, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel1, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel0, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELOutputFormatQry:
                    // The TEQualizer forms pass ReferenceEqualizer.On, so each value is taken from
                    // the equalized waveform's results, in the same Level3-to-Level0 order as the
                    // unequalized query.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level3, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level2, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level1, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.Level0, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELCORRectionOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel3, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel2, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel1, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.CorrectLevel0, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeLEVELRMSChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELRMSALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELRMSQry:
                case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELRMSOutputFormatQry:
                    // RMS levels are returned in the same Level3-to-Level0 order and comma layout
                    // as the level query.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS3, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS2, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS1, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS0, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELRMSOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS3, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS2, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS1, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelRMS0, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeLEVELPPeakChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELPPeakALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELPPeakQry:
                case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeLEVELPPeakOutputFormatQry:
                    // Peak-to-peak levels use the same four-value order, highest level first.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP3, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP2, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP1, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP0, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerLEVELPPeakOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP3, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP2, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP1, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelPP0, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeEYELEVELChannelQry:
                case CommandNumbers.FETChAMPLitudeEYELEVELALLQry:
                case CommandNumbers.FETChAMPLitudeEYELEVELQry:
                case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeEYELEVELOutputFormatQry:
                    // Eye values come in three parts ordered upper, middle, lower. The eye height,
                    // skew and width branches below use the same order.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelUpper, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelMiddle, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelLower, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYELEVELOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelUpper, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelMiddle, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeLevelLower, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtChannelQry:
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtALLQry:
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtQry:
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeEYEHEIGhtOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightUpper, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightMiddle, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightLower, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerEYEHEIGhtOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightUpper, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightMiddle, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeHeightLower, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeResultAmplitudeChannelQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeALLQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeOutputFormatQry:
                    // The item to fetch is whatever MeasurementItemType CommandArg1 casts to, read
                    // from the unequalized results. The format was taken from CommandArg2 by the
                    // first pass.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.Off, format);
                    break;
                case CommandNumbers.FETChAMPLitudeResultAmplitudeREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeREASonALLQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeREASonQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeCURRentREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeCURRentREASonALLQry:
                case CommandNumbers.FETChAMPLitudeResultAmplitudeCURRentREASonQry:
                    // REASon and CURRentREASon forms call the helper with identical arguments, so
                    // in this method both answer the same text.
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.Off);
                    break;
                case CommandNumbers.FETChAMPLitudeAVEPowerREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerREASonALLQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerREASonQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerCURRentREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerCURRentREASonALLQry:
                case CommandNumbers.FETChAMPLitudeAVEPowerCURRentREASonQry:
                    // The average power reason is always asked for the dBm item, whatever unit the
                    // result query reported.
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Channel, Scope.MeasurementItemType.AveragePowerdBm, Scope.ReferenceEqualizer.Off);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeOutputFormatQry:
                    // Same as the plain result fetch, but read from the equalized results.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeREASonALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeREASonQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeCURRentREASonChannelQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeCURRentREASonALLQry:
                case CommandNumbers.FETChAMPLitudeTEQualizerResultAmplitudeCURRentREASonQry:
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.On);
                    break;
                case CommandNumbers.FETChTIMEMEASurementChannelQry:
                case CommandNumbers.FETChTIMEMEASurementQry:
                    result.QueryRespose = CreateResponseMeasurementResult(
                        argument.Presenter,
                        argument.Channel,
                        Scope.NRZTimeItems,
                        format);
                    break;
                case CommandNumbers.FETChTIMELEVELSKEWChannelQry:
                case CommandNumbers.FETChTIMELEVELSKEWALLQry:
                case CommandNumbers.FETChTIMELEVELSKEWQry:
                case CommandNumbers.FETChTIMELEVELSKEWOutputFormatChannelQry:
                case CommandNumbers.FETChTIMELEVELSKEWOutputFormatALLQry:
                case CommandNumbers.FETChTIMELEVELSKEWOutputFormatQry:
                    // Level skew uses the same Level3-to-Level0 order and comma layout as the
                    // amplitude level queries.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew3, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew2, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew1, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew0, format);
                    break;
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWChannelQry:
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWALLQry:
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWQry:
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatChannelQry:
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatALLQry:
                case CommandNumbers.FETChTIMETEQualizerLEVELSKEWOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew3, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew2, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew1, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.LevelSkew0, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChTIMEEYESKEWChannelQry:
                case CommandNumbers.FETChTIMEEYESKEWALLQry:
                case CommandNumbers.FETChTIMEEYESKEWQry:
                case CommandNumbers.FETChTIMEEYESKEWOutputFormatChannelQry:
                case CommandNumbers.FETChTIMEEYESKEWOutputFormatALLQry:
                case CommandNumbers.FETChTIMEEYESKEWOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewUpper, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewMiddle, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewLower, format);
                    break;
                case CommandNumbers.FETChTIMETEQualizerEYESKEWChannelQry:
                case CommandNumbers.FETChTIMETEQualizerEYESKEWALLQry:
                case CommandNumbers.FETChTIMETEQualizerEYESKEWQry:
                case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatChannelQry:
                case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatALLQry:
                case CommandNumbers.FETChTIMETEQualizerEYESKEWOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewUpper, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewMiddle, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeSkewLower, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChTIMEEYEWIDThChannelQry:
                case CommandNumbers.FETChTIMEEYEWIDThALLQry:
                case CommandNumbers.FETChTIMEEYEWIDThQry:
                case CommandNumbers.FETChTIMEEYEWIDThOutputFormatChannelQry:
                case CommandNumbers.FETChTIMEEYEWIDThOutputFormatALLQry:
                case CommandNumbers.FETChTIMEEYEWIDThOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthUpper, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthMiddle, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthLower, format);
                    break;
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThChannelQry:
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThALLQry:
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThQry:
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatChannelQry:
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatALLQry:
                case CommandNumbers.FETChTIMETEQualizerEYEWIDThOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthUpper, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthMiddle, Scope.ReferenceEqualizer.On, format) + ",";
                    result.QueryRespose = result.QueryRespose + CreateResponseMeasurementResult(argument.Presenter, argument.Channel, Scope.MeasurementItemType.EyeWidthLower, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChTIMEAJITterAdvancedJitterQry:
                case CommandNumbers.FETChTIMEAJITterAdvancedJitterOutputFormatQry:
                    // Advanced jitter results are read for the model's
                    // AdvancedJitterMeasureChannel. argument.Channel is ignored, and only the
                    // plain and OutputFormat forms exist.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Presenter.Model.Data.AdvancedJitterMeasureChannel, (Scope.MeasurementItemType)argument.CommandArg1, format);
                    break;
                case CommandNumbers.FETChTIMEAJITterAdvancedJitterREASonQry:
                case CommandNumbers.FETChTIMEAJITterAdvancedJitterCURRentREASonQry:
                    // The reason is read for the same advanced jitter channel, always from the
                    // unequalized results.
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Presenter.Model.Data.AdvancedJitterMeasureChannel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.Off);
                    break;
                case CommandNumbers.FETChTIMEResultJitterChannelQry:
                case CommandNumbers.FETChTIMEResultJitterALLQry:
                case CommandNumbers.FETChTIMEResultJitterQry:
                case CommandNumbers.FETChTIMEResultJitterOutputFormatChannelQry:
                case CommandNumbers.FETChTIMEResultJitterOutputFormatALLQry:
                case CommandNumbers.FETChTIMEResultJitterOutputFormatQry:
                case CommandNumbers.FETChTIMEResultTimeChannelQry:
                case CommandNumbers.FETChTIMEResultTimeALLQry:
                case CommandNumbers.FETChTIMEResultTimeQry:
                case CommandNumbers.FETChTIMEResultTimeOutputFormatChannelQry:
                case CommandNumbers.FETChTIMEResultTimeOutputFormatALLQry:
                case CommandNumbers.FETChTIMEResultTimeOutputFormatQry:
                    // Jitter and time results share one path. Both name their item in CommandArg1
                    // and are read without equalization.
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.Off, format);
                    break;
                case CommandNumbers.FETChTIMEResultJitterREASonChannelQry:
                case CommandNumbers.FETChTIMEResultJitterREASonALLQry:
                case CommandNumbers.FETChTIMEResultJitterREASonQry:
                case CommandNumbers.FETChTIMEResultJitterCURRentREASonChannelQry:
                case CommandNumbers.FETChTIMEResultJitterCURRentREASonALLQry:
                case CommandNumbers.FETChTIMEResultJitterCURRentREASonQry:
                case CommandNumbers.FETChTIMEResultTimeREASonChannelQry:
                case CommandNumbers.FETChTIMEResultTimeREASonALLQry:
                case CommandNumbers.FETChTIMEResultTimeREASonQry:
                case CommandNumbers.FETChTIMEResultTimeCURRentREASonChannelQry:
                case CommandNumbers.FETChTIMEResultTimeCURRentREASonALLQry:
                case CommandNumbers.FETChTIMEResultTimeCURRentREASonQry:
                    // Jitter and time reasons share one path with equalization off. The
                    // CURRentREASon forms are answered the same way as REASon.
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.Off);
                    break;
                case CommandNumbers.FETChTIMETEQualizerResultTimeChannelQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeALLQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatChannelQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatALLQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeOutputFormatQry:
                    result.QueryRespose = CreateResponseMeasurementResult(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.On, format);
                    break;
                case CommandNumbers.FETChTIMETEQualizerResultTimeREASonChannelQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeREASonALLQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeREASonQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeCURRentREASonChannelQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeCURRentREASonALLQry:
                case CommandNumbers.FETChTIMETEQualizerResultTimeCURRentREASonQry:
                    result.QueryRespose = CreateResponseMeasurementReason(argument.Presenter, argument.Channel, (Scope.MeasurementItemType)argument.CommandArg1, Scope.ReferenceEqualizer.On);
                    break;
                case CommandNumbers.FETChMASKMEASurementChannelQry:
                case CommandNumbers.FETChMASKMEASurementQry:
                    // N/A,N/A keeps the two-field shape of a normal answer. It is returned when
                    // the mask test is off, when the signal is not NRZ, or while a background task
                    // runs on the channel.
                    if (!argument.Presenter.Model.Data[argument.Channel].MaskTestEnabled ||
                        !argument.Presenter.Model.Data[argument.Channel].SignalType.IsNRZ() ||
                        argument.Presenter.IsBackgroundTaskRunning(argument.Channel))
                    {
                        result.QueryRespose = "N/A,N/A";
                    }
                    else
                    {
                        var channel = argument.Channel;
                        // Waits for the channel's first measurement before reading, so the
                        // counters below are not read before any result exists.
                        WaitForFirstMeasurement(argument.Presenter, channel);
                        // Answers total samples, a comma, then failed samples, both formatted by
                        // the mask result's ToString for the chosen counter.
                        result.QueryRespose =
                            argument.Presenter.Model.Result[channel].MaskTestResult.ToString(
                                CMaskTestResults.MaskTestResults.TotalNumberOfSamples) + ",";
                        result.QueryRespose +=
                            argument.Presenter.Model.Result[channel].MaskTestResult.ToString(
                                CMaskTestResults.MaskTestResults.TotalFailedSamples);
                    }
                    break;
                case CommandNumbers.FETChMASKSAMPlesTOTalChannelQry:
                case CommandNumbers.FETChMASKSAMPlesTOTalQry:
                    // Unlike the combined mask query, this count has no NRZ check. Only a disabled
                    // mask test or a running background task gives N/A.
                    if (!argument.Presenter.Model.Data[argument.Channel].MaskTestEnabled ||
                        argument.Presenter.IsBackgroundTaskRunning(argument.Channel))
                    {
                        result.QueryRespose = "N/A";
                    }
                    else
                    {
                        WaitForFirstMeasurement(argument.Presenter, argument.Channel);
                        result.QueryRespose =
                            argument.Presenter.Model.Result[argument.Channel].MaskTestResult.ToString(
                                CMaskTestResults.MaskTestResults.TotalNumberOfSamples);
                    }
                    break;
                case CommandNumbers.FETChMASKSAMPlesFAILedChannelQry:
                case CommandNumbers.FETChMASKSAMPlesFAILedQry:
                    // The failed-sample count checks only whether the mask test is enabled. It
                    // does not look at background tasks or the signal type before waiting and
                    // reading.
                    if (!argument.Presenter.Model.Data[argument.Channel].MaskTestEnabled)
                    {
                        result.QueryRespose = "N/A";
                    }
                    else
                    {
                        var channel = argument.Channel;
                        WaitForFirstMeasurement(argument.Presenter, channel);
                        result.QueryRespose =
                            argument.Presenter.Model.Result[channel].MaskTestResult.ToString(
                                CMaskTestResults.MaskTestResults.TotalFailedSamples);
                    }
                    break;
                case CommandNumbers.FETChMASKSAMPlesFAILedMaskNRZPositionChannelQry:
                case CommandNumbers.FETChMASKSAMPlesFAILedMaskNRZPositionQry:
                    if (!argument.Presenter.Model.Data[argument.Channel].MaskTestEnabled ||
                        argument.Presenter.IsBackgroundTaskRunning(argument.Channel))
                    {
                        result.QueryRespose = "N/A";
                    }
                    else
                    {
                        // CommandArg1 is cast to a MaskTestResults selector, so the client chooses
                        // which counter of the mask result to report.
                        var type = (CMaskTestResults.MaskTestResults)argument.CommandArg1;
                        WaitForFirstMeasurement(argument.Presenter, argument.Channel);
                        result.QueryRespose = argument.Presenter.Model.Result[argument.Channel].MaskTestResult.ToString(type);
                    }
                    break;
                case CommandNumbers.FETChHISTogramDATAQry:
                    {
                        // Histogram queries use the active channel and its displayed equalizer
                        // choice. argument.Channel plays no part in them.
                        var channel = argument.Presenter.Model.Active.Channel;
                        var eq = argument.Presenter.Model.Active.DisplayEqualizerWaveform;
                        // The stored unscaled histogram is read, despite the local variable's
                        // name. A null histogram, or histogram results not being displayed,
                        // answers 0.
                        var scaledHistogram = argument.Presenter.Model.Result[channel].HistogramResults[eq].LastUnscaledHistogram;
                        if (scaledHistogram != null && argument.Presenter.Model.Data.HistogramDisplayResult)
                        {
                            int first;
                            int count;
                            var data = string.Empty;

                            if (argument.Presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
                            {
                                // The window starts at the smaller pixel bound and is inclusive of
                                // both ends. For example Y1 = 10 and Y2 = 5 give first 5 and count
                                // 6, covering bins 5 to 10.
                                first = (argument.Presenter.Model.Data.HistogramY2Pixel > argument.Presenter.Model.Data.HistogramY1Pixel)
                                    ? argument.Presenter.Model.Data.HistogramY1Pixel
                                    : argument.Presenter.Model.Data.HistogramY2Pixel;
                                count = Math.Abs(argument.Presenter.Model.Data.HistogramY2Pixel - argument.Presenter.Model.Data.HistogramY1Pixel) + 1;
                                // On the amplitude axis the selected bins are reversed, so bins 5
                                // to 10 are returned from 10 down to 5. Skip and Take stop
                                // silently at the end of the data, so a window past the end
                                // returns fewer values.
                                data = string.Join(",", scaledHistogram.Skip(first).Take(count).Reverse());
                            }
                            else
                            {
                                first = (argument.Presenter.Model.Data.HistogramX2Pixel > argument.Presenter.Model.Data.HistogramX1Pixel)
                                    ? argument.Presenter.Model.Data.HistogramX1Pixel
                                    : argument.Presenter.Model.Data.HistogramX2Pixel;
                                count = Math.Abs(argument.Presenter.Model.Data.HistogramX2Pixel - argument.Presenter.Model.Data.HistogramX1Pixel) + 1;
                                // On the time axis the bins keep their natural order. A negative
                                // start is treated by Skip as zero.
                                data = string.Join(",", scaledHistogram.Skip(first).Take(count));
                            }

                            // An empty selection, for example a window starting past the last bin,
                            // answers 0 rather than an empty string.
                            result.QueryRespose = data == string.Empty ? "0" : data;

                        }
                        else
                        {
                            result.QueryRespose = "0";
                        }
                        break;
                    }
                case CommandNumbers.FETChHISTogramPOINtsQry:
                    {
                        var channel = argument.Presenter.Model.Active.Channel;
                        var eq = argument.Presenter.Model.Active.DisplayEqualizerWaveform;
                        // Uses the same conditions as the data query for answering 0, so both
                        // agree on whether a histogram is available.
                        if (argument.Presenter.Model.Result[channel].HistogramResults[eq].LastUnscaledHistogram == null || !argument.Presenter.Model.Data.HistogramDisplayResult)
                        {
                            result.QueryRespose = "0";
                        }
                        else if (argument.Presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
                        {
                            // The point count is the inclusive window width, |Y1 − Y2| + 1, for
                            // example 6 for pixels 5 and 10. It is not limited to the histogram's
                            // length, so it can exceed the number of values the data query returns
                            // near the end of the data.
                            result.QueryRespose = (Math.Abs(argument.Presenter.Model.Data.HistogramY1Pixel - argument.Presenter.Model.Data.HistogramY2Pixel) + 1).ToString();

                        }
                        else
                        {
                            result.QueryRespose = (Math.Abs(argument.Presenter.Model.Data.HistogramX1Pixel - argument.Presenter.Model.Data.HistogramX2Pixel) + 1).ToString();
                        }
                        break;
                    }
                case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeQry:
                    // Any equalizer type other than TDECQ answers LINEAR.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].EqualizerType == Scope.EqualizerType.TDECQ ? "TDECQ" : "LINEAR";
                    break;
                case CommandNumbers.CALibrateSTATusQry:
                    result.QueryRespose = argument.Presenter.Model.Data.NeedsCalibration ? "UNCALIBRATED" : "CALIBRATED";
                    break;
                case CommandNumbers.TIMESTATusQry:
                    var timeStatus = argument.Presenter.Model.Data.EventStatus;

                    // The flags are tested in priority order and only the first match is reported.
                    // For example a status with both FreeRunning and CRUUnlock set answers
                    // NO_TRIGGER_INPUT. READY is returned only when none of the tested flags is
                    // present.
                    if (timeStatus.HasFlag(Scope.EventBits.FreeRunning))
                    {
                        result.QueryRespose = "NO_TRIGGER_INPUT";
                    }
                    else if (timeStatus.HasFlag(Scope.EventBits.TriggerSettingWrong))
                    {
                        result.QueryRespose = "SETTING_WRONG";
                    }
                    else if (timeStatus.HasFlag(Scope.EventBits.CRUUnlock) || timeStatus.HasFlag(Scope.EventBits.ExternalCRUUnlock))
                    {
                        result.QueryRespose = "CRU_UNLOCK";
                    }
                    else if (timeStatus.HasFlag(Scope.EventBits.PhaseCalibrateRequire))
                    {
                        result.QueryRespose = "PRECISION_TRIGGER_UNLOCK";
                    }
                    else
                    {
                        result.QueryRespose = "READY";
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionChannelQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionALLQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionQry:
                    // Linearity correction is read from the UNUSE_ prefixed members, with the same
                    // 1/0 convention as the other switches.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].UNUSE_LinearityOffsetCorrectionEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorChannelQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorALLQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.UNUSE_LinearityOffsetCorrection).ToString();
                    break;
                case CommandNumbers.CONFigureMEASureCONVolveFILEREASonQry:
                    // The de-embedding slot is chosen by casting CommandArg1 to DeEmbeddingNumber,
                    // not by the channel. Its error maps SettingConflict and CanNotSet to quoted
                    // messages. Any other error answers a pair of empty quotes.
                    switch (argument.Presenter.Model.Data[(Scope.DeEmbeddingNumber)argument.CommandArg1].DeEmbedding.GetError())
                    {
                        case ScopeError.SettingConflict:
                            result.QueryRespose = "\"Data Error\"";
                            break;
                        case ScopeError.CanNotSet:
                            result.QueryRespose = "\"File Format Error\"";
                            break;
                        default:
                            result.QueryRespose = "\"\"";
                            break;
                    }
                    break;
                case CommandNumbers.AVERagingChannelQry:
                case CommandNumbers.AVERagingALLQry:
                case CommandNumbers.AVERagingQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].AveragingEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASurePAMTDECQOHIStogramQry:
                    // A model-wide setting, so there are no channel forms of this command.
                    result.QueryRespose = argument.Presenter.Model.Data.OptimizeTDECQHistogramEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientALLQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientQry:
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.NoiseCoefficient).ToString();
                    break;
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientSTOReTIMEChannelQry:
                    {
                        var saveDate = argument.Presenter.Model.Data[argument.Channel].NoiseCoefficientCorrectionData.SaveDate;
                        // An empty or null save date answers two literal quote characters. Any
                        // other date is passed through CreateResponseString.
                        result.QueryRespose = string.IsNullOrEmpty(saveDate) ? "\"\"" : CreateResponseString(saveDate);
                    }
                    break;
                case CommandNumbers.CALibrateWAVLengthSTOReTIMEChannelQry:
                    {
                        var wavelength = argument.Presenter.Model.Data[argument.Channel].Wavelength;
                        // The calibration date reported belongs to the correction entry for the
                        // wavelength currently selected on the channel. Switching the wavelength
                        // changes which date this query returns.
                        var date = argument.Presenter.Model.Data[argument.Channel].WavelengthCorrections[wavelength].CalibrationDate;
                        result.QueryRespose = string.IsNullOrEmpty(date) ? "\"\"" : CreateResponseString(date);
                    }
                    break;
                case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdTALimitQry:
                    // Threshold adjustment limit and histogram spacing are model-level parameters,
                    // read through the model's GetParameter rather than a channel's.
                    result.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.AdjustmentLimit).ToString();
                    break;
                case CommandNumbers.CONFigureMEASurePAMTDECQHSPacingQry:
                    result.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.HistogramSpacing).ToString();
                    break;
                case CommandNumbers.CONFigureFSAMplingQry:
                    // Only the three listed rates are mapped, and there is no default, so any
                    // other type leaves the response unassigned.
                    switch (argument.Presenter.Model.Data.SamplingRateType)
                    {
                        case Scope.SamplingRateType.Auto:
                            result.QueryRespose = "AUTO";
                            break;
                        case Scope.SamplingRateType.Samples150k:
                            result.QueryRespose = "S1X";
                            break;
                        case Scope.SamplingRateType.Samples600k:
                            result.QueryRespose = "S4X";
                            break;
                    }
                    break;
                case CommandNumbers.CALibrationCORRectionDBGADCQry:
                case CommandNumbers.CALibrationCORRection60GDBGADCQry:
                    // Each debug query has a standard and a 60G command number sharing one branch.
                    // Both read the same firmware or model field.
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.ADCDebugMode ? "1" : "0";
                    break;
                case CommandNumbers.CALibrationCORRectionDBGPORTQry:
                case CommandNumbers.CALibrationCORRection60GDBGPORTQry:
                    result.QueryRespose = argument.Presenter.Model.Data.DirectADCReadPortEnabled ? "1" : "0";
                    break;
                case CommandNumbers.CALibrationCORRectionDBGPORTChannelQry:
                case CommandNumbers.CALibrationCORRection60GDBGPORTChannelQry:
                    // Port1 answers 1, and every other port value answers 2.
                    result.QueryRespose = argument.Presenter.Model.Data[argument.Channel].DebugMainPort == Scope.Port.Port1 ? "1" : "2";
                    break;
                case CommandNumbers.CALibrationCORRectionDBGBIASQry:
                case CommandNumbers.CALibrationCORRection60GDBGBIASQry:
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.DebugMode ? "1" : "0";
                    break;
                case CommandNumbers.CALibrationCORRectionDBGVG1PQry:
                case CommandNumbers.CALibrationCORRection60GDBGVG1PQry:
                    // The firmware debug parameters are returned through their own ToString, with
                    // no formatting applied.
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.VG1pParam.ToString();
                    break;
                case CommandNumbers.CALibrationCORRectionDBGVG1MQry:
                case CommandNumbers.CALibrationCORRection60GDBGVG1MQry:
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.VG1mParam.ToString();
                    break;
                case CommandNumbers.CALibrationCORRectionDBGVG2PQry:
                case CommandNumbers.CALibrationCORRection60GDBGVG2PQry:
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.VG2pParam.ToString();
                    break;
                case CommandNumbers.CALibrationCORRectionDBGVG2MQry:
                case CommandNumbers.CALibrationCORRection60GDBGVG2MQry:
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.VG2mParam.ToString();
                    break;
                case CommandNumbers.CALibrationCORRectionDBGSRDIQry:
                case CommandNumbers.CALibrationCORRection60GDBGSRDIQry:
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.SRDI.ToString();
                    break;
                case CommandNumbers.CALibrationCORRection60GDBGNLTLQry:
                    // NLTL has only the 60G command form.
                    result.QueryRespose = argument.Presenter.Model.Data.Firmware.NLTL.ToString();
                    break;
                case CommandNumbers.CORRection60GADJustCorrection60GHzNormalQry:
                case CommandNumbers.CORRection60GADJustCorrectionSlewRateQry:
                case CommandNumbers.CORRection60GADJustCorrectionStringQry:
                    {
                        // CommandArg1 picks the correction table. ParamString is turned into a RAM
                        // argument list by CreateReadWriteRAMRemoteArgList, and a null list means
                        // the parameters could not be used.
                        var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
                        var arg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);

                        if (arg == null)
                        {
                            // On a parameter error only ErrorCode is set and QueryRespose is left
                            // unassigned, so the caller must check the error code first.
                            result.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
                        }
                        else
                        {
                            string value;
                            var st = argument.Presenter.AdjustmentDialog60G.ModelCorrection.GetRAMValue(id, arg, out value);
                            // A failed RAM read is reported as a system error. Otherwise the raw
                            // value text is returned unchanged.
                            if (st.Status == AdjustmentDialogBase.StatusType.Failure)
                            {
                                result.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
                            }
                            else
                            {
                                result.QueryRespose = value;
                            }
                        }
                    }
                    break;
                case CommandNumbers.CORRection60GADJustCorrectionOE40dBmQry:
                    {
                        // Works like the correction query above, with the same argument parsing
                        // and error codes, but answers only the first comma-separated field of the
                        // RAM value.
                        var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
                        var arg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);

                        if (arg == null)
                        {
                            result.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
                        }
                        else
                        {
                            string value;
                            var st = argument.Presenter.AdjustmentDialog60G.ModelCorrection.GetRAMValue(id, arg, out value);
                            // The value is split before the status check. For example "-12.5,3"
                            // answers "-12.5", and a value with no comma is returned whole.
                            var l = value.Split(',');
                            if (st.Status == AdjustmentDialogBase.StatusType.Failure || l == null || l.Length == 0)
                            {
                                result.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
                            }
                            else
                            {
                                result.QueryRespose = l[0];
                            }
                        }
                        break;
                    }
                case CommandNumbers.CORRection60GADJustTIMEUPDateQry:
                    // The correction timestamp is converted with ToString, so its text follows the
                    // type's default format and the current culture.
                    result.QueryRespose = argument.Presenter.AdjustmentDialog60G.ModelCorrection.Timestamp.ToString();
                    break;
                // Unhandled commands return the shared Empty result instead of the fresh result
                // built at the top, so callers can tell "not handled here" apart from a handled
                // query.
                default: return RemoteCommandResult.Empty;
            }

            // Every handled command reaches this return, with either QueryRespose or ErrorCode
            // filled in, or with QueryRespose left at its initial value where an inner switch had
            // no match.
            return result;
        }
    }
}
