/*
 * Decides whether a remote command, given as an index into a static command table, may run in the
 * scope's current state, and returns -113 to reject it. ProcessCheckRemoteCommandNumber looks up
 * the table entry, takes its command enum and channel operand, and maps the command through
 * ConvertCRUCommandCommonToExisting. It then applies a chain of gates in a fixed order: CRU-only
 * mode, per-command option and mode requirements, main-board restrictions, and channel existence.
 * Any failing gate returns at once, and a command that passes all of them goes to
 * AdvancedJitterCheck, whose result is the final answer. Settings are only read, from
 * presenter.Model.Data, ScopeOptionManager.Instance and the firmware, and nothing here modifies
 * them.
 */
using System.Linq;
using static ApplicationWaveForm.ScopeBoardInterface;

namespace ApplicationWaveForm
{
    internal partial class RemoteCommands
    {
        /// <summary>
        /// Upper bound for the command index accepted by ProcessCheckRemoteCommandNumber. The bound
        /// check compares against this value rather than RemoteCommandTable.Length, so it must not
        /// exceed the number of table entries, or a lookup would run past the array.
        /// </summary>
        public static readonly int RemoteCommandTableSize;
        /// <summary>
        /// Indexed by the incoming command number. Each entry supplies the command enum in
        /// CommandNumber and, in OmitOpe, a value read as a Scope.ChannelType that names the
        /// channel, or all channels, the command addresses.
        /// </summary>
        static RemoteCommand[] RemoteCommandTable;

        /// <summary>
        /// Returns -113 when the command must be rejected, and otherwise whatever
        /// AdvancedJitterCheck returns for the converted command. RemoteErrorCode is not inspected
        /// here and is only passed through to AdvancedJitterCheck. The checks run in order and stop
        /// at the first failure, so moving a gate changes which condition decides the outcome when
        /// several fail.
        /// </summary>
        internal static int ProcessCheckRemoteCommandNumber(ScopePresenter presenter, int CommandNumber, int RemoteErrorCode)
        {
            // One value serves for every rejection in this method, so the result does not tell a
            // caller which gate failed.
            const int IllegalCommandError = -113;

            // These are placeholders. When the index is in range they are overwritten from the
            // table, and when it is not, the method returns before using them. ch stays -1 unless
            // the table entry names one specific channel, and the later channel-existence checks
            // test for exactly that.
            CommandNumbers com = CommandNumbers.SENSeINPutChannelCmd;
            int ch = -1;
            Scope.ChannelType type = Scope.ChannelType.NOUSE;

            // Only indexes below RemoteCommandTableSize reach the table. With a size of 800, for
            // example, an index of 800 returns -113 without any lookup.
            if (CommandNumber < RemoteCommandTableSize)
            {
                com = RemoteCommandTable[CommandNumber].CommandNumber;
                // OmitOpe is reinterpreted as a channel type. Values from CHA through CHD select
                // one channel, and that numeric value is kept in ch and later cast to
                // Scope.Channel to index presenter.Model.Data, so the code relies on CHA to CHD
                // lining up with the matching Scope.Channel entries. ALL or NOUSE leave ch at -1,
                // and ALL is handled near the end.
                type = (Scope.ChannelType)RemoteCommandTable[CommandNumber].OmitOpe;
                if (type >= Scope.ChannelType.CHA && type <= Scope.ChannelType.CHD)
                {
                    ch = (int)type;
                }
            }
            else
            {
                return IllegalCommandError;
            }

            // Every check below uses the converted command, not the raw table value, so a
            // conversion that changes the command also changes which gates apply to it.
            com = ConvertCRUCommandCommonToExisting(presenter, com);

            // In CRU-only mode the command's numeric value must fall in one of three inclusive
            // ranges: 641 to 642, 719 to 729, or 745 to 746. For example, 725 goes on to the next
            // checks, while 700 or 743 returns -113.
            if (presenter.Model.Data.CRUOnlyMode)
            {
                int number = (int)com;
                if ((number < 641 || number > 642) && (number < 719 || number > 729) && (number < 745 || number > 746))
                {
                    return IllegalCommandError;
                }
            }

            // Gates groups of set and query commands on installed options
            // (ScopeOptionManager.Instance) or on the current measurement settings
            // (presenter.Model.Data). A command not listed in any group falls to the default case
            // with no restriction at this stage.
            switch (com)
            {
                // Fast-sampling set and query are rejected unless IsSettingFastSampling reports
                // true.
                case CommandNumbers.CONFigureFSAMplingCmd:
                case CommandNumbers.CONFigureFSAMplingQry:
                    if (!ScopeOptionManager.Instance.IsSettingFastSampling)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Math channel definitions and the math vertical scale and offset commands are
                // allowed only when IsSelectElectrical2ch reports true.
                case CommandNumbers.CALCulateCHANnelMATHCmd:
                case CommandNumbers.CALCulateCHANnelMATHQry:
                case CommandNumbers.CALCulateCHANnelMATHDEFineCmd:
                case CommandNumbers.CALCulateCHANnelMATHDEFineQry:
                case CommandNumbers.DISPlayWINDowYSCALeDIVisionCHMathCmd:
                case CommandNumbers.DISPlayWINDowYSCALeDIVisionCHMathQry:
                case CommandNumbers.DISPlayWINDowYSCALeOFFSetsCHMathCmd:
                case CommandNumbers.DISPlayWINDowYSCALeOFFSetsCHMathQry:
                    if (!presenter.Model.Data.IsSelectElectrical2ch())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Rejected when no channel data entry reports IsOptical. Because All is true for
                // an empty sequence, a model with no channel data also rejects these commands.
                case CommandNumbers.CALibrateOEPowerCmd:
                case CommandNumbers.CALibrateOEPowerQry:
                    if (presenter.Model.Data.All(data => !data.IsOptical))
                    {
                        return IllegalCommandError;
                    }
                    break;
                // The CRU select commands accept either CRU kind, while each group below requires
                // its own specific one.
                case CommandNumbers.TIMECRUSELectCmd:
                case CommandNumbers.TIMECRUSELectQry:
                    if (!presenter.Model.Data.IsCRU53G() && !presenter.Model.Data.IsCRU26G())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Every 26G CRU command, including the frequency and status queries and the relock
                // commands, needs IsCRU26G.
                case CommandNumbers.TIMECRU26GCmd:
                case CommandNumbers.TIMECRU26GQry:
                case CommandNumbers.TIMECRU26GRATESTANdardCmd:
                case CommandNumbers.TIMECRU26GRATESTANdardQry:
                case CommandNumbers.TIMECRU26GRATECmd:
                case CommandNumbers.TIMECRU26GRATEQry:
                case CommandNumbers.TIMECRU26GFREQuencyQry:
                case CommandNumbers.TIMECRU26GSTATusQry:
                case CommandNumbers.TIMECRU26GLBWidthCmd:
                case CommandNumbers.TIMECRU26GLBWidthQry:
                case CommandNumbers.TIMECRU26GRELockCmd:
                case CommandNumbers.TIMECRU26GARELockCmd:
                case CommandNumbers.TIMECRU26GARELockQry:
                    if (!presenter.Model.Data.IsCRU26G())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // The matching set of 53G CRU commands is gated on IsCRU53G alone.
                case CommandNumbers.TIMECRU53GCmd:
                case CommandNumbers.TIMECRU53GQry:
                case CommandNumbers.TIMECRU53GRATESTANdardCmd:
                case CommandNumbers.TIMECRU53GRATESTANdardQry:
                case CommandNumbers.TIMECRU53GRATECmd:
                case CommandNumbers.TIMECRU53GRATEQry:
                case CommandNumbers.TIMECRU53GFREQuencyQry:
                case CommandNumbers.TIMECRU53GSTATusQry:
                case CommandNumbers.TIMECRU53GLBWidthCmd:
                case CommandNumbers.TIMECRU53GLBWidthQry:
                case CommandNumbers.TIMECRU53GRELockCmd:
                case CommandNumbers.TIMECRU53GARELockCmd:
                case CommandNumbers.TIMECRU53GARELockQry:
                    if (!presenter.Model.Data.IsCRU53G())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Jitter measurement settings, in their per-channel, ALL and plain forms, are
                // accepted only while IsSettingSamplingModeJitter reports true.
                case CommandNumbers.JITTerMEASureTJBERCmd:
                case CommandNumbers.JITTerMEASureTJBERQry:
                case CommandNumbers.JITTerMEASureRJFIXedCmd:
                case CommandNumbers.JITTerMEASureRJFIXedQry:
                case CommandNumbers.JITTerMEASureRJFIXedVALueCmd:
                case CommandNumbers.JITTerMEASureRJFIXedVALueQry:
                case CommandNumbers.JITTerMEASureCORRectionCmd:
                case CommandNumbers.JITTerMEASureCORRectionQry:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeChannelCmd:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeALLCmd:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeCmd:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeChannelQry:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeALLQry:
                case CommandNumbers.JITTerMEASureCORRectionDJSCALeQry:
                case CommandNumbers.JITTerMEASureCORRectionRJSCALeCmd:
                case CommandNumbers.JITTerMEASureCORRectionRJSCALeQry:
                case CommandNumbers.JITTerMEASureCORRectionRJRMSCmd:
                case CommandNumbers.JITTerMEASureCORRectionRJRMSQry:
                case CommandNumbers.JITTerMEASureCROSsingCmd:
                case CommandNumbers.JITTerMEASureCROSsingQry:
                case CommandNumbers.JITTerMEASureCROSsingMANualChannelCmd:
                case CommandNumbers.JITTerMEASureCROSsingMANualALLCmd:
                case CommandNumbers.JITTerMEASureCROSsingMANualCmd:
                case CommandNumbers.JITTerMEASureCROSsingMANualChannelQry:
                case CommandNumbers.JITTerMEASureCROSsingMANualALLQry:
                case CommandNumbers.JITTerMEASureCROSsingMANualQry:
                case CommandNumbers.JITTerMEASurePDJCmd:
                case CommandNumbers.JITTerMEASurePDJQry:
                case CommandNumbers.JITTerMEASurePDJSTANdardCmd:
                case CommandNumbers.JITTerMEASurePDJSTANdardQry:
                case CommandNumbers.JITTerMEASurePDJFILTerCmd:
                case CommandNumbers.JITTerMEASurePDJFILTerQry:
                case CommandNumbers.JITTerMEASureEDGETYPECmd:
                case CommandNumbers.JITTerMEASureEDGETYPEQry:
                    if (!presenter.Model.Data.IsSettingSamplingModeJitter())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Binary trace data and the SPUI trace commands depend on the same
                // IsMeasureOpticallEqualizer flag as the equalizer display and convolution groups
                // further down.
                case CommandNumbers.TRACeDATAChannelBINaryQry:
                case CommandNumbers.TRACeDATASPUICmd:
                case CommandNumbers.TRACeDATASPUIQry:
                    if (!ScopeOptionManager.Instance.IsMeasureOpticallEqualizer)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Pattern type commands require IsSettingPatternLock.
                case CommandNumbers.TIMEPATTernTYPECmd:
                case CommandNumbers.TIMEPATTernTYPEQry:
                    if (!presenter.Model.Data.IsSettingPatternLock())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // PAM4 equalizer display and the digital filter bandwidth commands also require
                // IsMeasureOpticallEqualizer.
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayQry:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthChannelCmd:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthALLCmd:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthCmd:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthChannelQry:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthALLQry:
                case CommandNumbers.SENSeFILTerDIGitalBANDwidthQry:
                    if (!ScopeOptionManager.Instance.IsMeasureOpticallEqualizer)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // The CTLE commands, including file load and reload, form the only group here that
                // needs IsMeasureElectricalEqualizer.
                case CommandNumbers.CONFigureMEASureCTLEChannelCmd:
                case CommandNumbers.CONFigureMEASureCTLEALLCmd:
                case CommandNumbers.CONFigureMEASureCTLECmd:
                case CommandNumbers.CONFigureMEASureCTLEChannelQry:
                case CommandNumbers.CONFigureMEASureCTLEALLQry:
                case CommandNumbers.CONFigureMEASureCTLEQry:
                case CommandNumbers.CONFigureMEASureCTLEFILECmd:
                case CommandNumbers.CONFigureMEASureCTLEFILEQry:
                case CommandNumbers.CONFigureMEASureCTLEFILERELoadCmd:
                    if (!ScopeOptionManager.Instance.IsMeasureElectricalEqualizer)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Convolution settings, including file, mode and order, are gated on
                // IsMeasureOpticallEqualizer, like the trace and display groups above.
                case CommandNumbers.CONFigureMEASureCONVolveChannelCmd:
                case CommandNumbers.CONFigureMEASureCONVolveALLCmd:
                case CommandNumbers.CONFigureMEASureCONVolveCmd:
                case CommandNumbers.CONFigureMEASureCONVolveChannelQry:
                case CommandNumbers.CONFigureMEASureCONVolveALLQry:
                case CommandNumbers.CONFigureMEASureCONVolveQry:
                case CommandNumbers.CONFigureMEASureCONVolveFILECmd:
                case CommandNumbers.CONFigureMEASureCONVolveFILEQry:
                case CommandNumbers.CONFigureMEASureCONVolveMODECmd:
                case CommandNumbers.CONFigureMEASureCONVolveMODEQry:
                case CommandNumbers.CONFigureMEASureCONVolvePORDerCmd:
                case CommandNumbers.CONFigureMEASureCONVolvePORDerQry:
                    if (!ScopeOptionManager.Instance.IsMeasureOpticallEqualizer)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // A signal display command whose table entry names a single channel needs that
                // channel to exist. When the entry names no single channel, ch is -1 and nothing
                // is checked here.
                case CommandNumbers.DISPlaySIGNalChannelCmd:
                case CommandNumbers.DISPlaySIGNalALLCmd:
                case CommandNumbers.DISPlaySIGNalCmd:
                case CommandNumbers.DISPlaySIGNalChannelQry:
                case CommandNumbers.DISPlaySIGNalALLQry:
                case CommandNumbers.DISPlaySIGNalQry:
                    if (ch != -1)
                    {
                        if (!presenter.Model.Data[(Scope.Channel)ch].Exist)
                        {
                            return IllegalCommandError;
                        }
                    }
                    break;
                // PAM timing, center, eye opening, linearity definition, power ratio, level
                // correction and equalizer sampling commands are accepted only when the signal
                // type is PAM4.
                case CommandNumbers.CONFigureMEASurePAMTIMingCmd:
                case CommandNumbers.CONFigureMEASurePAMTIMingQry:
                case CommandNumbers.CONFigureMEASurePAMCENTerCmd:
                case CommandNumbers.CONFigureMEASurePAMCENTerQry:
                case CommandNumbers.CONFigureMEASurePAMEOPeningCmd:
                case CommandNumbers.CONFigureMEASurePAMEOPeningQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityDEFinitionCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityDEFinitionQry:
                case CommandNumbers.CONFigureMEASurePAMPPOWerHRATioCmd:
                case CommandNumbers.CONFigureMEASurePAMPPOWerHRATioQry:
                case CommandNumbers.CONFigureMEASurePAMLEVELCORRectionCmd:
                case CommandNumbers.CONFigureMEASurePAMLEVELCORRectionQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateSAMPlingCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateSAMPlingQry:
                    if (!presenter.Model.Data.IsSettingSignalTypePAM4())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // TDECQ settings need IsSettingPAM4TDECQ. These include thresholds, histogram,
                // noise coefficients with their store, reset and store-time forms, and spacing.
                case CommandNumbers.CONFigureMEASurePAMTDECQSERCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQSERQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQSERVARiableCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQSERVARiableQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQOHIStogramCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQOHIStogramQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientALLQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdTALimitCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdTALimitQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientSTOReChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientRESetChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientSTOReTIMEChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTDECQHSPacingCmd:
                case CommandNumbers.CONFigureMEASurePAMTDECQHSPacingQry:
                    if (!presenter.Model.Data.IsSettingPAM4TDECQ())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // The PAM4 equalizer tap count, tap, calculation, result, optimization and
                // precursor commands depend on the IsMeasureElectricalOptical option.
                case CommandNumbers.CONFigureMEASurePAMTEQualizerChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateRESultQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsQry:
                    if (!ScopeOptionManager.Instance.IsMeasureElectricalOptical)
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Fiber and fiber bandwidth settings for the PAM4 equalizer are tied to the TDECQ
                // setting, not to an option flag.
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthALLCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthCmd:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthChannelQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthALLQry:
                case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthQry:
                    if (!presenter.Model.Data.IsSettingPAM4TDECQ())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Both conditions must hold: LinearityCorrectionMode must be on and
                // IsMeasureLinearityCorrection must be true. If either is false the command is
                // rejected.
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionALLCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionChannelQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionALLQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorChannelCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorALLCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorCmd:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorChannelQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorALLQry:
                case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorQry:
                    if (!presenter.Model.Data.LinearityCorrectionMode || !presenter.Model.Data.IsMeasureLinearityCorrection())
                    {
                        return IllegalCommandError;
                    }
                    break;
                // Precision trigger commands, including reset, require IsSettingPrecissionTrigger.
                case CommandNumbers.SENSeTIMEPTRiggerCmd:
                case CommandNumbers.SENSeTIMEPTRiggerQry:
                case CommandNumbers.SENSeTIMEPTRiggerRESetCmd:
                    if (!presenter.Model.Data.IsSettingPrecissionTrigger())
                    {
                        return IllegalCommandError;
                    }
                    break;

                // Commands without a listed requirement continue to the board and channel checks
                // below.
                default:
                    break;
            }

            // Commands numbered 650 through 689 inclusive are refused on the A51 main board. For
            // example, command 660 on A51 returns -113, while on another board it goes on to the
            // channel checks. Because of the else branch, the named board checks below apply only
            // to commands outside this range.
            if ((int)com >= 650 && (int)com <= 689)
            {
                if (presenter.Model.Data.Firmware.GetMainBoardName() == FirmwareMainBoardName.A51)
                {
                    return IllegalCommandError;
                }
            }
            else
            {
                // For commands outside 650 to 689, only those listed here get a board check; all
                // others pass straight on to the channel checks.
                switch (com)
                {
                    // The correction string set and query share the A51 restriction of the
                    // numbered range above.
                    case CommandNumbers.CORRectionADJustCorrectionStringCmd:
                    case CommandNumbers.CORRectionADJustCorrectionStringQry:
                        if (presenter.Model.Data.Firmware.GetMainBoardName() == FirmwareMainBoardName.A51)
                        {
                            return IllegalCommandError;
                        }
                        break;
                    // The 60G calibration debug and 60G correction commands are refused when the
                    // main board name equals the default value of FirmwareMainBoardName, which is
                    // the enum value zero.
                    case CommandNumbers.CALibrationCORRection60GDBGADCCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGADCQry:
                    case CommandNumbers.CALibrationCORRection60GDBGPORTCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGPORTQry:
                    case CommandNumbers.CALibrationCORRection60GDBGPORTChannelCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGPORTChannelQry:
                    case CommandNumbers.CALibrationCORRection60GDBGBIASCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGBIASQry:
                    case CommandNumbers.CALibrationCORRection60GDBGVG1PCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGVG1PQry:
                    case CommandNumbers.CALibrationCORRection60GDBGVG1MCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGVG1MQry:
                    case CommandNumbers.CALibrationCORRection60GDBGVG2PCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGVG2PQry:
                    case CommandNumbers.CALibrationCORRection60GDBGVG2MCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGVG2MQry:
                    case CommandNumbers.CALibrationCORRection60GDBGSRDICmd:
                    case CommandNumbers.CALibrationCORRection60GDBGSRDIQry:
                    case CommandNumbers.CALibrationCORRection60GDBGNLTLCmd:
                    case CommandNumbers.CALibrationCORRection60GDBGNLTLQry:
                    case CommandNumbers.CALibrationCORRection60GDBGHWUPdateCmd:
                    case CommandNumbers.CORRection60GADJustCorrection60GHzNormalCmd:
                    case CommandNumbers.CORRection60GADJustCorrection60GHzNormalQry:
                    case CommandNumbers.CORRection60GADJustCorrectionSlewRateCmd:
                    case CommandNumbers.CORRection60GADJustCorrectionSlewRateQry:
                    case CommandNumbers.CORRection60GADJustCorrectionOE40dBmCmd:
                    case CommandNumbers.CORRection60GADJustCorrectionOE40dBmQry:
                    case CommandNumbers.CORRection60GADJustCorrectionStringCmd:
                    case CommandNumbers.CORRection60GADJustCorrectionStringQry:
                    case CommandNumbers.CORRection60GADJustROMWRITeCmd:
                    case CommandNumbers.CORRection60GADJustROMREADCmd:
                    case CommandNumbers.CORRection60GADJustFILETXTOPENChannelCmd:
                    case CommandNumbers.CORRection60GADJustFILEXMLOPENCmd:
                    case CommandNumbers.CORRection60GADJustFILETXTSAVECmd:
                    case CommandNumbers.CORRection60GADJustTIMEUPDateCmd:
                    case CommandNumbers.CORRection60GADJustTIMEUPDateQry:
                    case CommandNumbers.CORRection60GADJustREADSAMPlerCmd:
                    case CommandNumbers.CORRection60GADJustREADOPTicalCmd:
                        if (presenter.Model.Data.Firmware.GetMainBoardName() == default(FirmwareMainBoardName))
                        {
                            return IllegalCommandError;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Applies to every command that names one channel, not only the signal display group.
            // Such a command is rejected when the data entry at that channel index reports Exist
            // false.
            if (ch != -1)
            {
                if (!presenter.Model.Data[(Scope.Channel)ch].Exist)
                {
                    return IllegalCommandError;
                }
            }

            // A command addressed to all channels needs at least one of channels A to D to exist.
            // It is rejected only when all four report Exist false.
            if (type == Scope.ChannelType.ALL && !presenter.Model.Data[Scope.Channel.A].Exist && !presenter.Model.Data[Scope.Channel.B].Exist && !presenter.Model.Data[Scope.Channel.C].Exist && !presenter.Model.Data[Scope.Channel.D].Exist)
            {
                return IllegalCommandError;
            }

            // Reached only after every gate has passed. The jitter-specific check receives the
            // converted command and the caller's error code, and its return value is passed back
            // unchanged.
            return AdvancedJitterCheck(presenter, com, RemoteErrorCode);
        }

    }
}
