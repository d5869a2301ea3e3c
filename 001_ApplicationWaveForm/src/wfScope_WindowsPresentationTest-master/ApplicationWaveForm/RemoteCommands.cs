/*
 * Checks incoming remote commands against the presenter's current mode and runs them on the scope
 * model. AdvancedJitterCheck takes a command number and an error code, and returns the code -221
 * when the command is in the list blocked while advanced jitter analysis is running, or in the
 * list blocked while pattern search is enabled. Otherwise it returns the code it was given.
 * ProcessCommand rounds the three numeric parameters and fills a RemoteCommandArgument from the
 * RemoteCommandTable entry for the command number. It then resolves the target channel, lists the
 * channels that exist and maps CRU command numbers through ConvertCRUCommandCommonToExisting
 * before handing the argument to RunRemoteCommand. The result's error code and response are passed
 * back to the caller, with a text response turned into ASCII bytes, and any exception is logged
 * and swallowed.
 */
using System;

namespace ApplicationWaveForm
{
    partial class RemoteCommands
    {
        #region 各リモートコマンド

        /// <summary>
        /// 高速ジッタ解析 RUN中、パターン探索有効中に使用できないコマンドをチェックする
        /// </summary>
        /// <param name="RemoteErrorCode"></param>
        /// <returns></returns>
        internal static int AdvancedJitterCheck(ScopePresenter presenter, CommandNumbers formattedCommandNum, int RemoteErrorCode)
        {

            // 高速ジッタ解析が実行中で指定コマンドはエラー
            if (presenter.Model.Data.AdvancedJitterRunning)
            {
                // This block acts only while AdvancedJitterRunning is true. A listed command
                // overwrites the incoming code with -221, and any other command leaves the code
                // exactly as the caller passed it in.
                switch (formattedCommandNum)
                {
                    // The cases share one body, so the order of the labels does not matter. Adding
                    // a command to this run of labels is enough to block it during jitter
                    // analysis.
                    case CommandNumbers.SENSeINPutChannelCmd:
                    case CommandNumbers.SENSeINPutALLCmd:
                    case CommandNumbers.SENSeDISPlayMODECmd:
                    case CommandNumbers.SENSeACCUmulationLIMitChannelCmd:
                    case CommandNumbers.SENSeACCUmulationLIMitALLCmd:
                    case CommandNumbers.SENSeACCUmulationLIMitCmd:
                    case CommandNumbers.SENSeACCUmulationPERSistencyChannelCmd:
                    case CommandNumbers.SENSeACCUmulationPERSistencyALLCmd:
                    case CommandNumbers.SENSeACCUmulationPERSistencyCmd:
                    case CommandNumbers.SENSeACCUmulationTYPeChannelCmd:
                    case CommandNumbers.SENSeACCUmulationTYPeALLCmd:
                    case CommandNumbers.SENSeACCUmulationTYPeCmd:
                    case CommandNumbers.SENSeACCUmulationAVERagingChannelCmd:
                    case CommandNumbers.SENSeACCUmulationAVERagingALLCmd:
                    case CommandNumbers.SENSeACCUmulationAVERagingCmd:
                    case CommandNumbers.CALCulateCHANnelMATHCmd:
                    case CommandNumbers.CALCulateCHANnelMATHDEFineCmd:
                    case CommandNumbers.SENSeINPutWAVLengthChannelCmd:
                    case CommandNumbers.SENSeINPutWAVLengthALLCmd:
                    case CommandNumbers.SENSeINPutWAVLengthCmd:
                    case CommandNumbers.CALibrateCGainChannelCmd:
                    case CommandNumbers.CALibrateCGainCmd:	// No SCPI command
                    case CommandNumbers.CALibrateRESPonsivityChannelCmd:
                    case CommandNumbers.CALibrateRESPonsivityCmd:	// No SCPI command
                    case CommandNumbers.CALibrateAUTocorrectChannelCmd:
                    case CommandNumbers.CALibrateAUTocorrectCmd:	// No SCPI command
                    case CommandNumbers.CALibrateCALPowerChannelCmd:
                    case CommandNumbers.CALibrateCALPowerCmd:	// No SCPI command
                    case CommandNumbers.SENSeFILTerChannelCmd:
                    case CommandNumbers.SENSeFILTerALLCmd:
                    case CommandNumbers.SENSeFILTerCmd:
                    case CommandNumbers.SENSeTIMEPATLengthCmd:
                    case CommandNumbers.CONFigureTRACkingPATLengthCmd:
                    case CommandNumbers.CONFigureTRACkingPATLengthMASTerCmd:
                    case CommandNumbers.SENSeTIMEACQClockQry:
                    case CommandNumbers.SENSeTIMECLKRateCmd:
                    case CommandNumbers.SENSeTIMEDATRateCmd:
                    case CommandNumbers.SENSeTIMEDIVRatioCmd:
                    case CommandNumbers.SENSeTIMEAUTodetectCmd:
                    case CommandNumbers.SENSeTIMETRACkingCmd:
                    case CommandNumbers.SENSeTIMEPTRiggerCmd:
                    case CommandNumbers.SENSeTIMEPTRiggerRESetCmd:
                    case CommandNumbers.TIMECRUCmd:
                    case CommandNumbers.TIMECRURATESTANdardCmd:
                    case CommandNumbers.TIMECRURATECmd:
                    case CommandNumbers.TIMECRULBWidthCmd:
                    case CommandNumbers.TIMECRURELockCmd:
                    case CommandNumbers.JITTerMEASureCROSsingCmd:
                    case CommandNumbers.JITTerMEASureCROSsingMANualChannelCmd:
                    case CommandNumbers.JITTerMEASureCROSsingMANualALLCmd:
                    case CommandNumbers.JITTerMEASureCROSsingMANualCmd:     // No SCPI command
                    case CommandNumbers.DISPlayWAVeformCOLorCmd:
                    case CommandNumbers.TIMECRU53GCmd:
                    case CommandNumbers.TIMECRU53GRATESTANdardCmd:
                    case CommandNumbers.TIMECRU53GRATECmd:
                    case CommandNumbers.TIMECRU53GLBWidthCmd:
                    case CommandNumbers.TIMECRU53GRELockCmd:
                    case CommandNumbers.TIMECRU26GCmd:
                    case CommandNumbers.TIMECRU26GRATESTANdardCmd:
                    case CommandNumbers.TIMECRU26GRATECmd:
                    case CommandNumbers.TIMECRU26GLBWidthCmd:
                    case CommandNumbers.TIMECRU26GRELockCmd:
                        // This replaces any code that was passed in, even a different nonzero one,
                        // so the caller's earlier error is lost for blocked commands.
                        RemoteErrorCode = -221;
                        break;

                    // Commands that are not listed fall through unchanged. For example, an
                    // incoming 0 is still 0 when the pattern-search check starts.
                    default:
                        break;
                }
            }

            // パターン探索有効時エラー処理
            if (presenter.Model.Data.PatternSearchEnable)
            {
                // This check runs even when the jitter check has already set -221. It can only
                // write the same value, so a command found in both lists, or with both flags set,
                // still ends at -221.
                switch (formattedCommandNum)
                {
                    // These labels form a separate list from the jitter list above. A command is
                    // blocked during pattern search only if it appears here, whatever the jitter
                    // list holds.
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarChannelCmd:
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarALLCmd:	// No SCPI command
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarCmd:	// No SCPI command
                    case CommandNumbers.SENSeSAMPlingSTATusChannelCmd:
                    case CommandNumbers.SENSeSAMPlingSTATusALLCmd:	// No SCPI command
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleCmd:
                    case CommandNumbers.DISPlaySIGNalChannelCmd:
                    case CommandNumbers.DISPlaySIGNalALLCmd:	// No SCPI command
                    case CommandNumbers.DISPlaySIGNalCmd:	// No SCPI command
                    case CommandNumbers.SENSeOPTionMAXSAMPlesNUMberCmd:
                    case CommandNumbers.DISPlayWINDowXSCALeBITsCmd:
                    case CommandNumbers.DISPlayWINDowXSCALeOFFSetsCmd:
                    case CommandNumbers.CONFigureSKEWChannelCmd:
                    case CommandNumbers.CONFigureSKEWALIGnCmd:
                    case CommandNumbers.DISPlayWINDowCHANnelBOTHCmd:
                    case CommandNumbers.SENSeINPutATTenuationChannelCmd:
                    case CommandNumbers.SENSeINPutATTenuationALLCmd:
                    case CommandNumbers.SENSeINPutATTenuationCmd:	// No SCPI command
                    case CommandNumbers.DISPlayWINDowYSCALeDIVisionChannelCmd:
                    case CommandNumbers.DISPlayWINDowYSCALeOFFSetsChannelCmd:
                    case CommandNumbers.DISPlayWINDowYSCALeDIVisionCHMathCmd:
                    case CommandNumbers.DISPlayWINDowYSCALeOFFSetsCHMathCmd:
                    case CommandNumbers.CALibrateAMPLitudeCmd:
                    case CommandNumbers.CALibrateAMPLitudeQry:
                    case CommandNumbers.CALibrateAPPLicationCmd:
                    case CommandNumbers.CALibrateOEPowerCmd:
                    case CommandNumbers.CONFigureEXRCorrectionChannelCmd:
                    case CommandNumbers.CONFigureEXRCorrectionALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureEXRCorrectionCmd:	// No SCPI command
                    case CommandNumbers.CONFigureEXRCorrectionFACTorChannelCmd:
                    case CommandNumbers.CONFigureEXRCorrectionFACTorALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureEXRCorrectionFACTorCmd:	// No SCPI command
                    case CommandNumbers.TIMEPATTernTYPECmd:
                    case CommandNumbers.CONFigureMEASureTYPeCmd:
                    case CommandNumbers.MEASureHISTogramTIMEQry:
                    case CommandNumbers.MEASureHISTogramAMPLitudeQry:
                    case CommandNumbers.MEASureMASKQry:
                    case CommandNumbers.MEASureAMPLitudeChannelQry:
                    case CommandNumbers.MEASureAMPLitudeQry:	// No SCPI command
                    case CommandNumbers.MEASureTIMEChannelQry:
                    case CommandNumbers.MEASureTIMEQry:     // No SCPI command
                    case CommandNumbers.CONFigureMEASureDEFineCmd:
                    case CommandNumbers.CONFigureMEASureEYEBoundaryOFFSetCmd:
                    case CommandNumbers.CONFigureMEASureEYEBoundaryWIDThCmd:
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectionCmd:
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectFACTorCmd:
                    case CommandNumbers.CONFigureMEASurePAMTIMingCmd:
                    case CommandNumbers.CONFigureMEASurePAMCENTerCmd:
                    case CommandNumbers.CONFigureMEASurePAMEOPeningCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerChannelCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayChannelCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateChannelCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtChannelCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtALLCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSChannelCmd:
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationChannelCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMASKChannelCmd:
                    case CommandNumbers.CONFigureMASKALLCmd:	// No SCPI command
                    case CommandNumbers.CONFigureMASKCmd:	// No SCPI command
                    case CommandNumbers.CONFigureHISTogramCmd:
                    case CommandNumbers.CALCulateMARKerAOFFCmd:
                    case CommandNumbers.CALCulateMARKerCENTerCmd:
                    case CommandNumbers.CALCulateMARKerX1Cmd:
                    case CommandNumbers.CALCulateMARKerX2Cmd:
                    case CommandNumbers.CALCulateMARKerY1Cmd:
                    case CommandNumbers.CALCulateMARKerY2Cmd:
                    case CommandNumbers.CALCulateMARKerLOCationX1Cmd:
                    case CommandNumbers.CALCulateMARKerLOCationX2Cmd:
                    case CommandNumbers.CALCulateMARKerLOCationChannelY1Cmd:
                    case CommandNumbers.CALCulateMARKerLOCationChannelY2Cmd:
                    case CommandNumbers.DISPlayMASKCOLorCmd:
                    case CommandNumbers.DISPlayLABelChannelCmd:
                    case CommandNumbers.DISPlayLABelALLCmd:	// No SCPI command
                    case CommandNumbers.DISPlayLABelCmd:	// No SCPI command
                    case CommandNumbers.DISPlayLABelDALLChannelCmd:
                    case CommandNumbers.DISPlayLABelDALLALLCmd:	// No SCPI command
                    case CommandNumbers.DISPlayLABelDALLCmd:	// No SCPI command
                    case CommandNumbers.SENSeTMEMoryREFerenceSETCmd:	// No SCPI command
                    case CommandNumbers.SENSeTMEMoryREFerenceCLEarCmd:	// No SCPI command
                    case CommandNumbers.SENSeTMEMoryCHANnelCmd:	// No SCPI command
                    case CommandNumbers.SENSePRINtINVerseCmd:	// No SCPI command
                    case CommandNumbers.TRACeDATAChannelTEXTQry:
                    case CommandNumbers.AG_AUToscaleCmd:
                        // The same code as the jitter block, so a caller cannot tell from the
                        // value which of the two modes rejected the command.
                        RemoteErrorCode = -221;
                        break;

                    default:
                        break;
                }
            }
            // The result is either -221 or the code that was passed in, unchanged.
            return RemoteErrorCode;
        }

        /// <summary>
        /// リモートコマンド処理
        /// </summary>
        /// <param name="SCPICommandNumber"></param>
        /// <param name="argCount"></param>
        /// <param name="Param1"></param>
        /// <param name="Param2"></param>
        /// <param name="Param3"></param>
        /// <param name="ParamBufPtr"></param>
        /// <param name="ParamBufLen"></param>
        internal static int ProcessCommand(WaveFormResult thisWaveFormResult, int SCPICommandNumber, int argCount, double Param1, double Param2, double Param3, IntPtr ParamBufPtr, int ParamBufLen, out byte[] ResponseBytes, ScopePresenter presenter)
        {
            // This stays 0 unless a non-empty result sets it. It is also still 0 when an exception
            // is caught before the result is read.
            int RemoteErrorCode = 0;
            // An empty string means there is no text reply. The check at the end compares against
            // it to decide whether to build ResponseBytes from text.
            string tempResponse = "";
            // The out parameter has to be assigned before the try, because the method can reach
            // its return through the catch without any other assignment.
            ResponseBytes = null;

            // This copy is declared outside the try so the catch block can still put the command
            // number in the log message.
            int commandNum = SCPICommandNumber;

            try
            {
                // A zero value is skipped because rounding zero gives zero. Other values are
                // rounded to 10 decimal places with midpoints away from zero, which clears binary
                // noise. For example, 0.30000000000000004 becomes 0.3 before the command sees it.
                if (Param1 != 0)
                {
                    Param1 = Math.Round(Param1, 10, System.MidpointRounding.AwayFromZero);
                }
                if (Param2 != 0)
                {
                    Param2 = Math.Round(Param2, 10, System.MidpointRounding.AwayFromZero);
                }
                if (Param3 != 0)
                {
                    Param3 = Math.Round(Param3, 10, System.MidpointRounding.AwayFromZero);
                }

                // This wraps the raw parameter buffer pointer and its length. The braces that
                // follow only make a scope block; they do not guard anything.
                RemoteCommandArgument rmtCmdArg = new RemoteCommandArgument(ParamBufPtr, ParamBufLen);
                {
                    rmtCmdArg.Presenter = presenter;

                    // The SCPI number is used directly as the key into RemoteCommandTable. If the
                    // lookup throws, the catch logs it and the method returns 0 with ResponseBytes
                    // left null. The table entry also supplies the three fixed command arguments
                    // below.
                    rmtCmdArg.CommandNumber = RemoteCommandTable[commandNum].CommandNumber;
                    rmtCmdArg.Count = argCount;
                    rmtCmdArg.Param1 = Param1;
                    rmtCmdArg.Param2 = Param2;
                    rmtCmdArg.Param3 = Param3;
                    rmtCmdArg.CommandArg1 = RemoteCommandTable[commandNum].Item1;
                    rmtCmdArg.CommandArg2 = RemoteCommandTable[commandNum].Item2;
                    rmtCmdArg.CommandArg3 = RemoteCommandTable[commandNum].Item3;

                    // The entry's OmitOpe value is cast to ChannelType, so the table decides how
                    // the target channel is chosen for this command.
                    rmtCmdArg.ChannelType = (Scope.ChannelType)RemoteCommandTable[commandNum].OmitOpe;
                    // CHA to CHD name one fixed channel, and ALL uses channel B as its single
                    // representative. ACTIVE, USERDEFINED, NOUSE and any other value all take the
                    // model's InnerActiveChannel.
                    switch ((Scope.ChannelType)rmtCmdArg.ChannelType)
                    {
                        case Scope.ChannelType.CHA:
                        case Scope.ChannelType.CHB:
                        case Scope.ChannelType.CHC:
                        case Scope.ChannelType.CHD:
                            // The cast keeps the numeric value unchanged, so each of CHA to CHD
                            // becomes the Channel member that has the same underlying value.
                            rmtCmdArg.Channel = (Scope.Channel)rmtCmdArg.ChannelType;
                            break;
                        case Scope.ChannelType.ALL:
                            // For ALL commands, Channel holds B as a fixed choice. The full set of
                            // channels is carried separately in AllChannelList.
                            rmtCmdArg.Channel = Scope.Channel.B;
                            break;

                        case Scope.ChannelType.ACTIVE:
                            rmtCmdArg.Channel = rmtCmdArg.Presenter.Model.Data.InnerActiveChannel;
                            break;

                        case Scope.ChannelType.USERDEFINED:
                            rmtCmdArg.Channel = rmtCmdArg.Presenter.Model.Data.InnerActiveChannel;
                            break;

                        case Scope.ChannelType.NOUSE:
                        default:
                            rmtCmdArg.Channel = rmtCmdArg.Presenter.Model.Data.InnerActiveChannel;
                            break;
                    }

                    // A new list is built on every call. It holds only the channels whose model
                    // data has Exist set, in the order of Scope.ChannelArray, so a missing channel
                    // never appears.
                    rmtCmdArg.AllChannelList = new System.Collections.Generic.List<Scope.Channel>();

                    foreach (var channel in Scope.ChannelArray)
                    {
                        if (rmtCmdArg.Presenter.Model.Data[channel].Exist)
                        {
                            rmtCmdArg.AllChannelList.Add(channel);
                        }
                    }
                    // This runs after the argument is filled in, and it replaces the command
                    // number taken from the table. RunRemoteCommand therefore sees the converted
                    // number, not the table's.
                    rmtCmdArg.CommandNumber = ConvertCRUCommandCommonToExisting(rmtCmdArg.Presenter, rmtCmdArg.CommandNumber);

                    // コマンドの実体。
                    RemoteCommandResult remoteCommadResult = RunRemoteCommand(rmtCmdArg);

                    // When the result equals Empty, the error code stays 0 and neither the text
                    // reply nor the bytes are set.
                    if (remoteCommadResult != RemoteCommandResult.Empty)
                    {
                        RemoteErrorCode = (int)remoteCommadResult.ErrorCode;
                        // The text reply is held back until after the try, so it can be encoded
                        // once in a single place.
                        tempResponse = remoteCommadResult.QueryRespose;
                        // Bytes from the result are used only when there is no text reply. A
                        // non-empty text reply overwrites them below.
                        ResponseBytes = remoteCommadResult.ResponseBytes;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the exception log file with a remote tag, and also
                // to the log interface together with the command number. It is then swallowed, so
                // the caller gets a normal return instead of a throw.
                ScopeUtility.WriteExceptionLog(ScopeData.ExceptionLogFilePath, "【Remote】", ex);
                ScopeLogInterface.GetInstance().OutLog("Exception! : ProcessCommand(" + commandNum.ToString() + ")", ex.ToString());
            }

            // A non-empty text reply replaces ResponseBytes with its ASCII encoding. For example,
            // "1.5" becomes the three bytes 0x31, 0x2E and 0x35, and any non-ASCII character is
            // encoded as '?'.
            if (tempResponse != "")
            {
                ResponseBytes = System.Text.Encoding.ASCII.GetBytes(tempResponse);
            }

            // The caller gets the command's error code, or 0 when the result was Empty or an
            // exception was caught. The reply travels separately in ResponseBytes.
            return RemoteErrorCode;
        }

        #endregion    
    }
}
