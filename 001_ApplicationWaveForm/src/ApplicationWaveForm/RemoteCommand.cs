/*
 * Dispatches one parsed remote command to the scope presenter and turns the outcome into a
 * RemoteCommandResult. RunRemoteCommand switches on the command number. Set commands call a
 * Presenter.Update or Run method and map the returned ScopeError, or the ErrorSummary of a
 * per-channel result, onto an AMReturnCodes value. Queries read Presenter.Model.Data and write a
 * text reply to QueryRespose or a binary reply to ResponseBytes. Some setters first check Param1
 * against a fixed range or the parameter's own IsValidValue and call the presenter only if it
 * passes. Unmatched command numbers go to the default branch, which tries RunRemoteCommandQuery,
 * once per channel when ChannelType is ALL, and otherwise falls back to RunOldRemoteCommand.
 */
using System;
using System.IO;

using static ApplicationWaveForm.AppMngWrapper;
using System.Linq;

namespace ApplicationWaveForm
{
	internal partial class RemoteCommands
	{
		/// <summary>
		/// Builds the reply for one command. Each branch writes ErrorCode only on failure, so a
		/// branch that succeeds leaves the value the RemoteCommandResult constructor gave it. Most
		/// branches fall through to the final return of output. The default branch can instead
		/// return the object produced by RunRemoteCommandQuery or RunOldRemoteCommand.
		/// </summary>
		private static RemoteCommandResult RunRemoteCommand(RemoteCommandArgument argument)
		{
			// Single result object shared by every case below; set commands usually leave its
			// reply fields empty and only touch ErrorCode.
			var output = new RemoteCommandResult();
			// CommandNumber alone picks the case. The Channel, ALL and plain variants of a setting
			// usually share one case and are told apart later through argument.ChannelType or
			// argument.Channel, which the presenter call receives.
			switch (argument.CommandNumber)
			{
				// The three signal-type variants differ only in ChannelType. Param1 is cast
				// straight to SignalType with no local range check, so an out-of-range number
				// depends on the presenter reporting ArgumentOutOfRange.
				case CommandNumbers.DISPlaySIGNalChannelCmd:
				case CommandNumbers.DISPlaySIGNalALLCmd:
				case CommandNumbers.DISPlaySIGNalCmd:
					{
						var retVal = argument.Presenter.UpdateSignalType(argument.ChannelType, (Scope.SignalType)argument.Param1);
						// ErrorSummary condenses the per-channel results into one ScopeError.
						// Values not listed here, such as None, leave ErrorCode untouched, so the
						// command counts as accepted.
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				// Param1 is checked against the SamplingModeUI parameter's own list of valid
				// values before the cast, so an unknown mode number becomes a parameter error and
				// never reaches the presenter.
				case CommandNumbers.SENSeDISPlayMODECmd:
					{
						ScopeParameterID paramID = ScopeParameterID.SamplingModeUI;
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateSamplingModeUI((Scope.SamplingModeUI)argument.Param1);
							// Only SettingConflict is reported here; any other ScopeError from the
							// update is returned to the client as success.
							if (retVal == ScopeError.SettingConflict)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				// Translates the stored sampling mode into its mixed-case mnemonic. PatternSearch
				// is reported as AJITter. A mode with no case here leaves QueryRespose unset.
				case CommandNumbers.SENSeDISPlayMODEQry:
					{
						switch (argument.Presenter.Model.Data.SamplingModeUI)
						{
							case Scope.SamplingModeUI.Eye:
								output.QueryRespose = @"EYE";
								break;
							case Scope.SamplingModeUI.Pulse:
								output.QueryRespose = @"PULSe";
								break;
							case Scope.SamplingModeUI.CoherentEye:
								output.QueryRespose = @"COHErenteye";
								break;
							case Scope.SamplingModeUI.PatternSearch:
								output.QueryRespose = @"AJITter";
								break;
						}
					}
					break;
				// Same validate-then-update pattern as the display mode: the TestPattern parameter
				// decides which Param1 values are valid before the enum cast.
				case CommandNumbers.TIMEPATTernTYPECmd:
					{
						ScopeParameterID paramID = ScopeParameterID.TestPattern;
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateTestPattern((Scope.TestPattern)argument.Param1);
							// ArgumentOutOfRange maps to a parameter error and CanNotSet to a
							// setting conflict; SettingConflict is not listed, so it passes as
							// success in this branch.
							switch (retVal)
							{
								case ScopeError.ArgumentOutOfRange:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
							}
						}
					}
					break;
				// Maps each stored test pattern to its reply text. Variable answers VARiable and
				// the PRBS and SSPRQ patterns answer their own names; an unlisted pattern leaves
				// the reply unset.
				case CommandNumbers.TIMEPATTernTYPEQry:
					{
						switch (argument.Presenter.Model.Data.TestPattern)
						{
							case Scope.TestPattern.Variable:
								output.QueryRespose = @"VARiable";
								break;
							case Scope.TestPattern.PRBS7:
								output.QueryRespose = @"PRBS7";
								break;
							case Scope.TestPattern.PRBS9:
								output.QueryRespose = @"PRBS9";
								break;
							case Scope.TestPattern.PRBS11:
								output.QueryRespose = @"PRBS11";
								break;
							case Scope.TestPattern.PRBS13:
								output.QueryRespose = @"PRBS13";
								break;
							case Scope.TestPattern.PRBS15:
								output.QueryRespose = @"PRBS15";
								break;
							case Scope.TestPattern.SSPRQ:
								output.QueryRespose = @"SSPRQ";
								break;
						}
					}
					break;
				// No local range check: the presenter decides which sample counts are allowed.
				// Param1 is cast to int first, so a fractional value loses its fraction before the
				// presenter sees it.
				case CommandNumbers.SENSeOPTionMAXSAMPlesNUMberCmd:
					{
						var retVal = argument.Presenter.UpdateNumberOfSamples((int)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeOPTionMAXSAMPlesNUMberQry:
					// The stored sample count is returned as plain decimal text.
					output.QueryRespose = argument.Presenter.Model.Data.NumberOfSamples.ToString();
					break;
				// The Channel, ALL and plain forms share this case; ChannelType carries which
				// channels the presenter updates.
				case CommandNumbers.SENSeACCUmulationTYPeChannelCmd:
				case CommandNumbers.SENSeACCUmulationTYPeALLCmd:
				case CommandNumbers.SENSeACCUmulationTYPeCmd:
					// Fixed accepted range 0 through 4 inclusive. For example Param1 = 5 or -1
					// gives a parameter error, while 2 is cast to AccumulationType and applied to
					// the channels selected by ChannelType.
					if ((argument.Param1 < 0) || (4 < argument.Param1))
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						var retVal = argument.Presenter.UpdateAccumulationType(argument.ChannelType, (Scope.AccumulationType)argument.Param1);
						// ArgumentOutOfRange is not mapped because the range has already been
						// checked above; conflicts from the presenter become setting-conflict
						// errors.
						switch (retVal.ErrorSummary)
						{
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeACCUmulationLIMitChannelCmd:
				case CommandNumbers.SENSeACCUmulationLIMitALLCmd:
				case CommandNumbers.SENSeACCUmulationLIMitCmd:
					{
						// Param1 selects the limit type and Param2 carries the limit value; the
						// int cast drops any fractional part of Param2 before the presenter checks
						// it. Out-of-range values are reported by the presenter, not checked here.
						var retVal = argument.Presenter.UpdateSamplingLimitTypeAndValue(argument.ChannelType, (Scope.SamplingLimitType)argument.Param1, (int)argument.Param2);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeACCUmulationPERSistencyChannelCmd:
				case CommandNumbers.SENSeACCUmulationPERSistencyALLCmd:
				case CommandNumbers.SENSeACCUmulationPERSistencyCmd:
					{
						// Param1 is passed on without conversion, so the persistency value reaches
						// the presenter exactly as parsed.
						var retVal = argument.Presenter.UpdateSamplingLimitTimePersistency(argument.ChannelType, argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeACCUmulationAVERagingChannelCmd:
				case CommandNumbers.SENSeACCUmulationAVERagingALLCmd:
				case CommandNumbers.SENSeACCUmulationAVERagingCmd:
					{
						// The averaging count is cast to int before the presenter validates it;
						// ArgumentOutOfRange becomes a parameter error and both conflict kinds
						// become a setting conflict.
						var retVal = argument.Presenter.UpdateSamplingAveragingCount(argument.ChannelType, (int)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeEYEPulsePRINtCOPYCmd:
					{
						// The plain form passes Channels.None where the channel form passes the
						// addressed channel's Channels flag. A false return is reported as a
						// setting conflict.
						var ret = argument.Presenter.RunScopeScreenCapture(true, Scope.Channels.None);
						if (ret == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.SENSeEYEPulsePRINtCOPYChannelCmd:
					{
						// ToChannels turns the single addressed Channel into the matching Channels
						// flag for the capture call.
						var ret = argument.Presenter.RunScopeScreenCapture(true, argument.Channel.ToChannels());
						if (ret == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.SENSeEYEPulsePRINtCOPYQry:
					// Param1 selects the image format. The encoded image goes into ResponseBytes
					// rather than QueryRespose, so this reply is binary.
					output.ResponseBytes = argument.Presenter.GetScreenCaptureBytes(Scope.Channels.None, (Scope.ImageFormat)argument.Param1);
					break;
				case CommandNumbers.SENSeEYEPulsePRINtCOPYChannelQry:
					// Channel form of the capture query; the addressed channel's Channels flag
					// replaces Channels.None.
					output.ResponseBytes = argument.Presenter.GetScreenCaptureBytes(argument.Channel.ToChannels(), (Scope.ImageFormat)argument.Param1);
					break;
				case CommandNumbers.SENSePRINtINVerseCmd:
					// Convert.ToBoolean maps zero to false and any non-zero Param1 to true. The
					// presenter's return value is not inspected, so this command never reports an
					// error.
					argument.Presenter.UpdateWaveformColorInverted(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.SENSePRINtINVerseQry:
					// Boolean settings are answered as "1" or "0", the form used by every such
					// query in this method.
					output.QueryRespose = argument.Presenter.Model.Data.WaveformColorInverted ? "1" : "0";
					break;
				case CommandNumbers.SENSePRINtGRATiculeCmd:
					// Same zero/non-zero conversion as the inverse setting; no error path exists
					// here either.
					argument.Presenter.UpdateWaveformOnly(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.SENSePRINtGRATiculeQry:
					output.QueryRespose = argument.Presenter.Model.Data.WaveformOnly ? "1" : "0";
					break;
				case CommandNumbers.DISPlayINFormationCmd:
					{
						// The boolean is applied through the presenter; only CanNotSet is turned
						// into a setting conflict.
						var retVal = argument.Presenter.UpdateDisplayInformation(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.DISPlayINFormationQry:
					output.QueryRespose = argument.Presenter.Model.Data.DisplayInformation ? "1" : "0";
					break;
				case CommandNumbers.DISPlayWARNingOVERloadCmd:
					// The return of the update is ignored, so the overload-warning setting cannot
					// fail from the client's point of view.
					argument.Presenter.UpdateOverloadWarning(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.DISPlayWARNingOVERloadQry:
					// The reply reads ValidOverloadWarning, the flag the model keeps for this
					// warning.
					output.QueryRespose = argument.Presenter.Model.Data.ValidOverloadWarning ? "1" : "0";
					break;
				case CommandNumbers.DISPlayWARNingQUEStionableeyeCmd:
					// Same unchecked boolean update as the overload warning, for the
					// questionable-eye warning.
					argument.Presenter.UpdateQuestionableEye(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.DISPlayWARNingQUEStionableeyeQry:
					output.QueryRespose = argument.Presenter.Model.Data.ValidQuestionableEyeWarning ? "1" : "0";
					break;
				case CommandNumbers.DISPlayWAVeformCOLorCmd:
					{
						// Only 0 and 1 are accepted; anything else, for example 2, becomes a
						// parameter error before the enum cast.
						if ((argument.Param1 < 0) || (1 < argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.UpdateWaveformColor((Scope.WaveformColorType)argument.Param1);
						}
						// The break sits inside the braces, but it still ends this switch section.
						break;
					}
				case CommandNumbers.DISPlayWAVeformCOLorQry:
					// Compares the stored type's integer value: 0 answers CGRade and every other
					// value answers GSCale.
					output.QueryRespose = (int)argument.Presenter.Model.Data.WaveFormColorType == 0 ? "CGRade" : "GSCale";
					break;
				case CommandNumbers.DISPlayMASKCOLorCmd:
					{
						// Same 0 to 1 range rule as the waveform colour, applied to the mask
						// colour.
						if ((argument.Param1 < 0) || (1 < argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.UpdateMaskColorSelect((Scope.MaskColorType)argument.Param1);
						}
						break;
					}
				case CommandNumbers.DISPlayMASKCOLorQry:
					{
						// Purple answers PURPle and Gray answers GRAY; any other stored colour
						// leaves the reply unset.
						switch (argument.Presenter.Model.Data.MaskColorSelect)
						{
							case Scope.MaskColorType.Purple:
								output.QueryRespose = @"PURPle";
								break;
							case Scope.MaskColorType.Gray:
								output.QueryRespose = @"GRAY";
								break;
						}
						break;
					}
				case CommandNumbers.SENSeTMEMoryREFerenceSETCmd:
					// Reference set and clear give no status back, so these commands always report
					// success.
					argument.Presenter.SetReference();
					break;
				case CommandNumbers.SENSeTMEMoryREFerenceCLEarCmd:
					argument.Presenter.ClearReference();
					break;
				case CommandNumbers.SENSeTMEMoryCHANnelCmd:
					{
						// The upper bound is the ReferenceChannel parameter's SelectionCount, so
						// the accepted range follows that parameter's selection list rather than a
						// constant. Param1 must be at least 0 and strictly below the count.
						int upper = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.ReferenceChannel).SelectionCount;
						if ((argument.Param1 < 0) || (upper <= argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// Starts at None; an index that passes the range check but matches no
							// case below is passed to the presenter as None.
							var checkChannels = Scope.Channels.None;
							var index = (int)argument.Param1;
							// The first four cases compare the index with the Channel enum values.
							// Case 4 picks a combined selection: ABCDch when Data[Channel.C].Exist
							// is true, otherwise AandB.
							switch (index)
							{
								case (int)Scope.Channel.A:
									checkChannels = Scope.Channels.A;
									break;
								case (int)Scope.Channel.B:
									checkChannels = Scope.Channels.B;
									break;
								case (int)Scope.Channel.C:
									checkChannels = Scope.Channels.C;
									break;
								case (int)Scope.Channel.D:
									checkChannels = Scope.Channels.D;
									break;
								case 4:
									checkChannels = argument.Presenter.Model.Data[Scope.Channel.C].Exist ? Scope.Channels.ABCDch : Scope.Channels.AandB;
									break;
							}
							// Only CanNotSet is reported; the presenter decides whether the chosen
							// Channels value can be used.
							var retVal = argument.Presenter.UpdateReferenceChannel(checkChannels);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
						break;
					}
				case CommandNumbers.SENSeTMEMoryCHANnelQry:
					{
						// Combinations of C with A or B that are not one of the full sets leave
						// QueryRespose unset. Single channels answer CHA to CHD, and both AandB
						// and ABCDch answer Both.
						switch (argument.Presenter.Model.Data.ReferenceChannel)
						{
							case Scope.Channels.A | Scope.Channels.C:
								// no-op
								break;
							case Scope.Channels.B | Scope.Channels.C:
								// no-op
								break;
							case Scope.Channels.A | Scope.Channels.B | Scope.Channels.C:
								// no-op
								break;
							case Scope.Channels.A:
								output.QueryRespose = "CHA";
								break;
							case Scope.Channels.B:
								output.QueryRespose = "CHB";
								break;
							case Scope.Channels.C:
								output.QueryRespose = "CHC";
								break;
							case Scope.Channels.D:
								output.QueryRespose = "CHD";
								break;
							case Scope.Channels.AandB:
								output.QueryRespose = "Both";
								break;
							case Scope.Channels.ABCDch:
								output.QueryRespose = "Both";
								break;
						}
						break;
					}
				case CommandNumbers.TRACeDATAChannelBINaryQry:
					{
						// The channel's DisplayEqualizerWaveform setting is passed to the model
						// together with the channel, and the model builds filtered, interpolated
						// pattern data from it.
						var equalizedWaveform = argument.Presenter.Model[argument.Channel].DisplayEqualizerWaveform;
						var samplingData = argument.Presenter.Model.CreateFilteredInterpolatePatternData(argument.Channel, equalizedWaveform);
						// A null result is reported as a setting conflict; otherwise
						// CreateWaveformDataBinary packs the samples into ResponseBytes.
						if (samplingData == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
						else
						{
							output.ResponseBytes = CreateWaveformDataBinary(samplingData);
						}
						break;
					}
				case CommandNumbers.TRACeDATASPUICmd:
					{
						// Samples per UI is cast to int and range-checked by the presenter, which
						// reports ArgumentOutOfRange for a bad value.
						var retVal = argument.Presenter.UpdateCaptureDataSamplesPerUI((int)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.TRACeDATASPUIQry:
					// The stored samples-per-UI count is returned as decimal text.
					output.QueryRespose = argument.Presenter.Model.Data.CaptureDataSamplesPerUI.ToString();
					break;
				// The command and query share one branch: both run the remote calibration and
				// return its text result, so the set form also produces a reply.
				case CommandNumbers.CALibrateAMPLitudeCmd:
				case CommandNumbers.CALibrateAMPLitudeQry:
					output.QueryRespose = argument.Presenter.RunCalibrationRemote();
					break;
				case CommandNumbers.CALibrateTIMEQry:
					// The calibration date goes through CreateResponseString, the same helper used
					// below for file-name replies.
					output.QueryRespose = CreateResponseString(argument.Presenter.Model.Data.CalibrationDate);
					break;
				case CommandNumbers.CALibrateTEMPeratureQry:
					// Returns two values, current then calibration temperature, each rounded to
					// one decimal and joined by a comma. For example 25.34 and 24.96 give
					// "25.3,25.0". The decimal separator follows the current culture.
					output.QueryRespose = argument.Presenter.Model.Data.CurrentTemperature.ToString(@"0.0") + "," + argument.Presenter.Model.Data.CalibrationTemperature.ToString(@"0.0");
					break;
				case CommandNumbers.CALibrateAPPLicationCmd:
					// IntPtr.Zero is passed as the pointer argument. The outcome is not returned
					// here; a later query reads SelfTestResult.
					argument.Presenter.RunSelfTest(IntPtr.Zero);
					break;
				case CommandNumbers.CALibrateAPPLicationQry:
					// Returns the stored self-test result text as it is.
					output.QueryRespose = argument.Presenter.Model.Data.SelfTestResult;
					break;
				case CommandNumbers.CALibrateOEPowerSTATusQry:
					// The status is cast to ushort before ToString, so the reply is a plain number
					// in the range 0 to 65535.
					output.QueryRespose = ((ushort)argument.Presenter.Model.Data.ScopeStatusRegister.OEStatus).ToString();
					break;
				case CommandNumbers.SINFormationSTOReCmd:
					// Saves support information with false as its flag; the return is not
					// inspected.
					argument.Presenter.SaveSupportInformation(false);
					break;
				case CommandNumbers.SENSeINPutWAVLengthChannelCmd:
				case CommandNumbers.SENSeINPutWAVLengthALLCmd:
				case CommandNumbers.SENSeINPutWAVLengthCmd:
					{
						// Param1 is read as a remote wavelength code and turned into a wavelength
						// value by ToWavelength before the update. Only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateWavelength(argument.ChannelType, ((Scope.RemoteInterfaceWavelength)argument.Param1).ToWavelength());
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CALibrateCGainChannelCmd:
				case CommandNumbers.CALibrateCGainCmd:
					{
						// The inclusive range 0 to 65535 matches ushort, so the cast below cannot
						// wrap; for example 70000 is refused here as a parameter error.
						if ((argument.Param1 < 0) || (argument.Param1 > 65535))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var ret = argument.Presenter.UpdateConversionGain(argument.Channel, (ushort)argument.Param1, false);
							// Any result other than None, including NoChange, becomes a parameter
							// error.
							if (ret != ScopeError.None)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
							}
						}
					}
					break;
				case CommandNumbers.CALibrateCGainChannelQry:
				case CommandNumbers.CALibrateCGainQry:
					// The command and the channel form share this query; argument.Channel picks
					// whose gain is returned.
					output.QueryRespose = argument.Presenter.Model.Data[argument.Channel].ConversionGain.ToString();
					break;
				case CommandNumbers.CALibrateRESPonsivityChannelCmd:
				case CommandNumbers.CALibrateRESPonsivityCmd:
					{
						// Starts at 0 so the variable is assigned even when the conversion below
						// throws.
						ushort resp = 0;
						try
						{
							// Scales Param1 by 1000 through decimal and casts to ushort, dropping
							// the fraction; for example 0.85 becomes 850. The decimal conversion
							// throws when Param1 cannot be represented as a decimal, and the
							// ushort cast throws when the result is outside 0 to 65535, for
							// example 70 gives 70000.
							resp = (ushort)((decimal)argument.Param1 * 1000);
						}
						catch (Exception)
						{
							// Either exception becomes a parameter error, and the break inside the
							// catch ends the switch section, so the presenter is not called.
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
							break;
						}
						var ret = argument.Presenter.UpdateResponsivity(argument.Channel, resp, false);
						// Any result other than None becomes a parameter error, as in the
						// conversion-gain branch.
						if (ret != ScopeError.None)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
					}
					break;
				case CommandNumbers.CALibrateRESPonsivityChannelQry:
				case CommandNumbers.CALibrateRESPonsivityQry:
					// Returns the ToString of the responsivity parameter object, so the parameter
					// type decides the text format.
					output.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.Responsivity).ToString();
					break;
				case CommandNumbers.CALibrateCALPowerChannelCmd:
				case CommandNumbers.CALibrateCALPowerCmd:
					{
						// Param1 is passed as the optical power without conversion; any result
						// other than None is a parameter error.
						var ret = argument.Presenter.UpdateOpticalPower(argument.Channel, argument.Param1);
						if (ret != ScopeError.None)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
					}
					break;
				case CommandNumbers.CALibrateCALPowerChannelQry:
				case CommandNumbers.CALibrateCALPowerQry:
					// Same parameter-object ToString form as the responsivity query, for the
					// InputPower parameter.
					output.QueryRespose = argument.Presenter.Model.Data[argument.Channel].GetParameter(ScopeParameterID.InputPower).ToString();
					break;
				case CommandNumbers.SENSeFILTerChannelCmd:
				case CommandNumbers.SENSeFILTerALLCmd:
				case CommandNumbers.SENSeFILTerCmd:
					{
						// Param1 is a remote filter selection code; ConvertToFilter maps it to the
						// Filter enum used by the presenter.
						var filter = Scope.ConvertToFilter((Scope.RemoteFilterSelection)argument.Param1);
						var retVal = argument.Presenter.UpdateFilter(argument.ChannelType, filter);
						// NotExists becomes a parameter error, while SettingConflict and CanNotSet
						// become a setting conflict.
						switch (retVal.ErrorSummary)
						{
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.SettingConflict:
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeFILTerDIGitalBANDwidthChannelCmd:
				case CommandNumbers.SENSeFILTerDIGitalBANDwidthALLCmd:
				case CommandNumbers.SENSeFILTerDIGitalBANDwidthCmd:
					{
						// Param1 is truncated to long and mapped to a filter by its numeric value.
						var filter = Scope.ConvertNumericToFilter((long)argument.Param1); 
						// A NoFilter result is treated as an unmatched value and refused before
						// the presenter is called.
						if (filter == Scope.Filter.NoFilter)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateFilter(argument.ChannelType, filter);
							switch (retVal.ErrorSummary)
							{
								case ScopeError.NotExists:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
								case ScopeError.SettingConflict:
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureEXRCorrectionChannelCmd:
				case CommandNumbers.CONFigureEXRCorrectionALLCmd:
				case CommandNumbers.CONFigureEXRCorrectionCmd:
					// The enable flag is applied without inspecting the presenter's return, so
					// this command reports no error.
					argument.Presenter.UpdateExtinctionRatioCorrectionEnabled(argument.ChannelType, Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.CONFigureEXRCorrectionFACTorChannelCmd:
				case CommandNumbers.CONFigureEXRCorrectionFACTorALLCmd:
				case CommandNumbers.CONFigureEXRCorrectionFACTorCmd:
					{
						// Param1 is passed as the correction factor without conversion.
						var retVal = argument.Presenter.UpdateExtinctionRatioCorrection(argument.ChannelType, argument.Param1);
						// The mapping differs from most branches: CanNotSet becomes a setting
						// conflict, SettingConflict a system error, and ArgumentOutOfRange a
						// parameter error.
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.SettingConflict:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
								break;
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeTIMEPATLengthCmd:
					{
						// The pattern length is cast to int; only ArgumentOutOfRange is reported.
						var retVal = argument.Presenter.UpdatePatternLength((int)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.SENSeTIMEPATLengthQry:
					// The stored pattern length is returned as decimal text.
					output.QueryRespose = argument.Presenter.Model.Data.PatternLength.ToString();
					break;
				// Accepted and ignored; the matching query below answers "0" unconditionally.
				case CommandNumbers.CONFigureSKEWALIGnCmd:
					// no operation
					break;
				// Accepted and ignored; no presenter call is made.
				case CommandNumbers.CONFigureMEASureCTLEFILERELoadCmd:
					// no operation
					break;
				case CommandNumbers.CONFigureSKEWALIGnQry:
					output.QueryRespose = "0";
					break;
				case CommandNumbers.CONFigureMEASureAMPTimeDISPlayCmd:
					{
						// Only SettingConflict is reported for the amplitude/time display flag.
						var retVal = argument.Presenter.UpdateAmplitudeTimeDisplayResult(Convert.ToBoolean(argument.Param1));
						switch (retVal)
						{
							case ScopeError.SettingConflict:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureAMPTimeDISPlayQry:
					output.QueryRespose = argument.Presenter.Model.Data.AmplitudeTimeDisplayResult ? "1" : "0";
					break;
				case CommandNumbers.CONFigureMEASureAVEPowerCmd:
					{
						// No local range check; the presenter reports ArgumentOutOfRange for an
						// unknown source, which becomes a parameter error.
						var retVal = argument.Presenter.UpdateAveragePowerSource((Scope.AveragePowerSource)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureAVEPowerQry:
					{
						// The value comes from the AveragePowerSource parameter through GetValue
						// and is cast back to the enum; PowerMoitor answers MONitor and Waveform
						// answers WAVeform.
						switch ((Scope.AveragePowerSource)argument.Presenter.Model.Data.GetParameter(ScopeParameterID.AveragePowerSource).GetValue())
						{
							case Scope.AveragePowerSource.PowerMoitor:
								output.QueryRespose = @"MONitor";
								break;
							case Scope.AveragePowerSource.Waveform:
								output.QueryRespose = @"WAVeform";
								break;
						}
						break;
					}
				case CommandNumbers.JITTerMEASureTJBERCmd:
					{
						// The update target is built by GetJitterUpdateTarget from the command
						// number, Channel.B and the current PatternSearchEnable flag.
						var target = GetJitterUpdateTarget(argument.CommandNumber, Scope.Channel.B, argument.Presenter.Model.Data.PatternSearchEnable);
						// Param1 is cast straight to the BER enum; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateTJMeasurementBER(target, (Scope.TJMeasurementBERType)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureTJBERQry:
					{
						// Each BER level 1E-n answers E_n; for example BER_1E_012 answers E_12. An
						// unlisted value leaves the reply unset.
						switch (argument.Presenter.Model.Data.TJMeasurementBER)
						{
							case Scope.TJMeasurementBERType.BER_1E_001:
								output.QueryRespose = @"E_1";
								break;
							case Scope.TJMeasurementBERType.BER_1E_002:
								output.QueryRespose = @"E_2";
								break;
							case Scope.TJMeasurementBERType.BER_1E_003:
								output.QueryRespose = @"E_3";
								break;
							case Scope.TJMeasurementBERType.BER_1E_004:
								output.QueryRespose = @"E_4";
								break;
							case Scope.TJMeasurementBERType.BER_1E_005:
								output.QueryRespose = @"E_5";
								break;
							case Scope.TJMeasurementBERType.BER_1E_006:
								output.QueryRespose = @"E_6";
								break;
							case Scope.TJMeasurementBERType.BER_1E_007:
								output.QueryRespose = @"E_7";
								break;
							case Scope.TJMeasurementBERType.BER_1E_008:
								output.QueryRespose = @"E_8";
								break;
							case Scope.TJMeasurementBERType.BER_1E_009:
								output.QueryRespose = @"E_9";
								break;
							case Scope.TJMeasurementBERType.BER_1E_010:
								output.QueryRespose = @"E_10";
								break;
							case Scope.TJMeasurementBERType.BER_1E_011:
								output.QueryRespose = @"E_11";
								break;
							case Scope.TJMeasurementBERType.BER_1E_012:
								output.QueryRespose = @"E_12";
								break;
							case Scope.TJMeasurementBERType.BER_1E_013:
								output.QueryRespose = @"E_13";
								break;
							case Scope.TJMeasurementBERType.BER_1E_014:
								output.QueryRespose = @"E_14";
								break;
							case Scope.TJMeasurementBERType.BER_1E_015:
								output.QueryRespose = @"E_15";
								break;
							case Scope.TJMeasurementBERType.BER_1E_016:
								output.QueryRespose = @"E_16";
								break;
							case Scope.TJMeasurementBERType.BER_1E_017:
								output.QueryRespose = @"E_17";
								break;
							case Scope.TJMeasurementBERType.BER_1E_018:
								output.QueryRespose = @"E_18";
								break;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureRJFIXedCmd:
					{
						// Zero turns the fixed-RJ selection off and any non-zero Param1 turns it
						// on; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateFixedRJSelect(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureRJFIXedQry:
					output.QueryRespose = argument.Presenter.Model.Data.FixedRJSelect ? "1" : "0";
					break;
				case CommandNumbers.JITTerMEASureRJFIXedVALueCmd:
					{
						var paramID = ScopeParameterID.FixedRJValue;
						// Param1 is checked against the FixedRJValue parameter without a cast, so
						// a fractional value is validated as it is.
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue(argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateFixedRJValue(argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.JITTerMEASureRJFIXedVALueQry:
					// The reply is the parameter's double value through ToString, so the decimal
					// separator follows the current culture.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJValue).GetValueDouble().ToString();
					break;
				case CommandNumbers.JITTerMEASureCORRectionCmd:
					{
						// Boolean update for the jitter correction factor; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateJitterCorrectionFactor(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureCORRectionQry:
					output.QueryRespose = argument.Presenter.Model.Data.JitterCorrectionFactor ? "1" : "0";
					break;
				case CommandNumbers.JITTerMEASureCORRectionDJSCALeChannelCmd:
				case CommandNumbers.JITTerMEASureCORRectionDJSCALeALLCmd:
				case CommandNumbers.JITTerMEASureCORRectionDJSCALeCmd:
					{
						// Param1 is cast to double and passed for the channels selected by
						// ChannelType; the presenter checks the range.
						var retVal = argument.Presenter.UpdateDJScaleValue(argument.ChannelType, (double)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureCORRectionRJSCALeCmd:
					{
						var paramId = ScopeParameterID.RJScaleValue;
						// The RJ scale value is validated against its parameter before the update,
						// so a bad value never reaches the presenter.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((double)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateRJScaleValue(argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.JITTerMEASureCORRectionRJSCALeQry:
					// Double value of the RJ scale parameter, formatted in the current culture.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.RJScaleValue).GetValueDouble().ToString();
					break;
				case CommandNumbers.JITTerMEASureCORRectionRJRMSCmd:
					{
						var paramId = ScopeParameterID.RJrmsValue;
						// Same validate-then-update rule as the RJ scale, for the RJ rms value.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((double)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateRJrmsValue(argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.JITTerMEASureCORRectionRJRMSQry:
					// Double value of the RJ rms parameter, formatted in the current culture.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.RJrmsValue).GetValueDouble().ToString();
					break;
				case CommandNumbers.JITTerMEASureCROSsingCmd:
					// Refused while the model is running, checked before any presenter call, so
					// the crossing type cannot be changed through this command during a
					// measurement.
					if (argument.Presenter.Model.Running)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
					}
					else
					{
						// Param1 is cast to CrossingType; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateJitterCrossingType((Scope.CrossingType)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureCROSsingQry:
					{
						// Auto answers AUTO and Manual answers MANual.
						switch (argument.Presenter.Model.Data.JitterCrossingType)
						{
							case Scope.CrossingType.Auto:
								output.QueryRespose = @"AUTO";
								break;
							case Scope.CrossingType.Manual:
								output.QueryRespose = @"MANual";
								break;
						}
						break;
					}
				case CommandNumbers.JITTerMEASureCROSsingMANualChannelCmd:
				case CommandNumbers.JITTerMEASureCROSsingMANualALLCmd:
				case CommandNumbers.JITTerMEASureCROSsingMANualCmd:
					// Same running check as the crossing type, applied before the manual crossing
					// value is sent to the presenter.
					if (argument.Presenter.Model.Running)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
					}
					else
					{
						// The manual crossing value is cast to int; ArgumentOutOfRange becomes a
						// parameter error and CanNotSet a setting conflict.
						var retVal = argument.Presenter.UpdateJitterManualCrossing(argument.ChannelType, (int)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.JITTerMEASurePDJCmd:
					{
						// Boolean update of the advanced PDJ measurement; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateAdvancedPDJMeasurement(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASurePDJQry:
					output.QueryRespose = argument.Presenter.Model.Data.AdvancedPDJMeasurement ? "1" : "0";
					break;
				case CommandNumbers.JITTerMEASurePDJSTANdardCmd:
					{
						var paramID = ScopeParameterID.AdvancedPDJStandard;
						// The standard number is validated against the AdvancedPDJStandard
						// parameter before the enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateAdvancedPDJStandard((Scope.PDJStandardType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.JITTerMEASurePDJSTANdardQry:
					// The reply is the enum's integer value, not a mnemonic.
					output.QueryRespose = ((int)argument.Presenter.Model.Data.AdvancedPDJStandard).ToString();
					break;
				case CommandNumbers.JITTerMEASurePDJFILTerCmd:
					{
						var paramID = ScopeParameterID.AdvancedPDJFilter;
						// The filter number is validated against the AdvancedPDJFilter parameter
						// before the enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateAdvancedPDJFilter((Scope.PDJFilterType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.JITTerMEASurePDJFILTerQry:
					// Integer value of the stored PDJ filter, as for the standard.
					output.QueryRespose = ((int)argument.Presenter.Model.Data.AdvancedPDJFilter).ToString();
					break;
				case CommandNumbers.JITTerMEASureEDGETYPECmd:
					{
						// Param1 is cast to MeasureEdgeType with no local check; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateAdvancedJitterMeasureEdgeType((Scope.MeasureEdgeType)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerMEASureEDGETYPEQry:
					{
						// ALL, Rising and Falling answer ALL, RISE and FALL.
						switch (argument.Presenter.Model.Data.AdvancedJitterMeasureEdgeType)
						{
							case Scope.MeasureEdgeType.ALL:
								output.QueryRespose = @"ALL";
								break;
							case Scope.MeasureEdgeType.Rising:
								output.QueryRespose = @"RISE";
								break;
							case Scope.MeasureEdgeType.Falling:
								output.QueryRespose = @"FALL";
								break;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJDJCmd:
					{
						// The plain form targets the model's InnerActiveChannel; the target also
						// depends on the command number and PatternSearchEnable.
						var target = GetJitterUpdateTarget(argument.CommandNumber, argument.Presenter.Model.Data.InnerActiveChannel,
							argument.Presenter.Model.Data.PatternSearchEnable);
						var retVal = argument.Presenter.UpdateEstimatedRJPJHistogram(target, Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJDJChannelCmd:
					{
						// The channel form builds the target from the addressed channel instead of
						// the inner active one.
						var target = GetJitterUpdateTarget(argument.CommandNumber, argument.Channel, argument.Presenter.Model.Data.PatternSearchEnable);
						var retVal = argument.Presenter.UpdateEstimatedRJPJHistogram(target, Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJDJQry:
					// The plain query reads the inner active channel's histogram flag, matching
					// the channel the plain command updates.
					output.QueryRespose = argument.Presenter.Model.Data[argument.Presenter.Model.Data.InnerActiveChannel].HistogramEstimatedRJPJHistogram ? "1" : "0";
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJDJChannelQry:
					// The channel query reads the addressed channel's histogram flag.
					output.QueryRespose = argument.Presenter.Model.Data[argument.Channel].HistogramEstimatedRJPJHistogram ? "1" : "0";
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJPJCmd:
					{
						// Uses argument.Channel with the same presenter call as the RJDJ forms;
						// the command number passed to GetJitterUpdateTarget tells the targets
						// apart.
						var target = GetJitterUpdateTarget(argument.CommandNumber, argument.Channel, argument.Presenter.Model.Data.PatternSearchEnable);
						var retVal = argument.Presenter.UpdateEstimatedRJPJHistogram(target, Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhESTimateRJPJQry:
					// Unlike the RJDJ queries, the reply reads the model-wide
					// AdvancedEstimatedRJPJHistogram flag.
					output.QueryRespose = argument.Presenter.Model.Data.AdvancedEstimatedRJPJHistogram ? "1" : "0";
					break;
				case CommandNumbers.JITTerGRAPhDDJALLCmd:
					{
						// Boolean update for the all-edge DDJ histogram; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateAdvancedJitterDDJHistogramAllEdge(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhDDJALLQry:
					output.QueryRespose = argument.Presenter.Model.Data.AdvancedJitterDDJHistogramAllEdge ? "1" : "0";
					break;
				case CommandNumbers.JITTerGRAPhDDJRISECmd:
					{
						// Boolean update for the rising-edge DDJ histogram; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateAdvancedJitterDDJHistogramRiseEdge(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhDDJRISEQry:
					output.QueryRespose = argument.Presenter.Model.Data.AdvancedJitterDDJHistogramRiseEdge ? "1" : "0";
					break;
				case CommandNumbers.JITTerGRAPhDDJFALLCmd:
					{
						// Boolean update for the falling-edge DDJ histogram; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateAdvancedJitterDDJHistogramFallEdge(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhDDJFALLQry:
					output.QueryRespose = argument.Presenter.Model.Data.AdvancedJitterDDJHistogramFallEdge ? "1" : "0";
					break;
				case CommandNumbers.JITTerMEASurePJFREQuencyCALCulateCmd:
					{
						// Always passes true; the command takes no parameter of its own.
						var retVal = argument.Presenter.UpdateAdvancedJitterPJCalculation(true);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.JITTerGRAPhTJSAMPleQry:
					{
						// Reads the sample count of the graph at a fixed GraphIndex in
						// JitterGraphManager; the index enum value is cast to int for the lookup.
						var output1 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Main_RJPJ].GraphControl.GetNumofSample();
						output.QueryRespose = output1.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhTJSAMPleChannelQry:
					{
						// The -1 start value is overwritten on every path through the switch;
						// channels other than A to D fall back to channel B's graph.
						var index = -1;
						switch (argument.Channel)
						{
							case Scope.Channel.A:
								index = (int)JitterGraphManager.GraphIndex.Sub_RJPJDDJ_ChA;
								break;
							case Scope.Channel.B:
								index = (int)JitterGraphManager.GraphIndex.Sub_RJPJDDJ_ChB;
								break;
							case Scope.Channel.C:
								index = (int)JitterGraphManager.GraphIndex.Sub_RJPJDDJ_ChC;
								break;
							case Scope.Channel.D:
								index = (int)JitterGraphManager.GraphIndex.Sub_RJPJDDJ_ChD;
								break;
							default:
								index = (int)JitterGraphManager.GraphIndex.Sub_RJPJDDJ_ChB;
								break;
						}
						var ret = argument.Presenter.Model.Data.JitterGraphManager[index].GraphControl.GetNumofSample();
						output.QueryRespose = ret.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhBATHtubSAMPleChannelQry:
				case CommandNumbers.JITTerGRAPhBATHtubSAMPleQry:
					{
						var index = -1;
						// The plain and channel forms share this case and both use
						// argument.Channel; any channel outside A to D falls back to channel B's
						// bathtub graph.
						switch (argument.Channel)
						{
							case Scope.Channel.A:
								index = (int)JitterGraphManager.GraphIndex.BERtub_RawPattern_ChA;
								break;
							case Scope.Channel.B:
								index = (int)JitterGraphManager.GraphIndex.BERtub_RawPattern_ChB;
								break;
							case Scope.Channel.C:
								index = (int)JitterGraphManager.GraphIndex.BERtub_RawPattern_ChC;
								break;
							case Scope.Channel.D:
								index = (int)JitterGraphManager.GraphIndex.BERtub_RawPattern_ChD;
								break;
							default:
								index = (int)JitterGraphManager.GraphIndex.BERtub_RawPattern_ChB;
								break;
						}
						var output2 = argument.Presenter.Model.Data.JitterGraphManager[index].GraphControl.GetNumofSample();
						output.QueryRespose = output2.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhRJPJSAMPleQry:
					{
						// Reads the sample count of the fixed channel A RJPJ sub graph.
						var output3 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_RJPJ_ChA].GraphControl.GetNumofSample();
						output.QueryRespose = output3.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositDDJALLSAMPleQry:
					{
						// Series 0 of the composite DDJ graph; the rise and fall queries below
						// pass the DDJEdge values of the same graph instead.
						var output4 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_ALLDDJ_WFM_DataPoints].GraphControl.GetNumofSample(0);
						output.QueryRespose = output4.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositDDJRISESAMPleQry:
					{
						// Rise edge series of the composite DDJ graph, selected by the
						// DDJEdge.Rise value.
						var output5 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_ALLDDJ_WFM_DataPoints].GraphControl.GetNumofSample((int)JitterClass.DDJEdge.Rise);
						output.QueryRespose = output5.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositDDJFALLSAMPleQry:
					{
						// Fall edge series of the composite DDJ graph, selected by the
						// DDJEdge.Fall value.
						var output6 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_ALLDDJ_WFM_DataPoints].GraphControl.GetNumofSample((int)JitterClass.DDJEdge.Fall);
						output.QueryRespose = output6.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositTJSAMPleQry:
					{
						// The wide composite graph keeps several series; the series index selects
						// the total jitter one.
						var output7 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Wide_CompTJRJPJDDJ].GraphControl.GetNumofSample((int)WideGraphCompositTjRjPjDdj.CompositRySeriesIndex.TotalJitter);
						output.QueryRespose = output7.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositRJPJSAMPleQry:
					{
						// Same wide composite graph, RJPJ series.
						var output8 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Wide_CompTJRJPJDDJ].GraphControl.GetNumofSample((int)WideGraphCompositTjRjPjDdj.CompositRySeriesIndex.RJPJ);
						output.QueryRespose = output8.ToString();
						break;
					}
				case CommandNumbers.JITTerGRAPhCOMPositDDJSAMPleQry:
					{
						// Same wide composite graph, DDJ series.
						var output9 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Wide_CompTJRJPJDDJ].GraphControl.GetNumofSample((int)WideGraphCompositTjRjPjDdj.CompositRySeriesIndex.DDJ);
						output.QueryRespose = output9.ToString();
						break;
					}
				case CommandNumbers.JITTerRESultCURRentPATTernQry:
					{
						// Reads the sample count of the current pattern graph.
						var output10 = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_CurrentPattern].GraphControl.GetNumofSample();
						output.QueryRespose = output10.ToString();
						break;
					}
				case CommandNumbers.JITTerRESultPJFREQuencyQry:
					{
						// Divides the graph's count by 1000.0 so the reply is fractional; for
						// example 2500 becomes 2.5.
						double result = argument.Presenter.Model.Data.JitterGraphManager[(int)JitterGraphManager.GraphIndex.Sub_PJBerTub].GraphControl.GetNumofSample() / 1000.0;
						output.QueryRespose = result.ToString();
						break;
					}
				case CommandNumbers.JITTerRESultERRorQry:
					{
						// Builds a bit mask: 1 for a questionable eye, 2 for the TIE/UI error
						// flag, 4 for the pattern error flag and 0x8000 for an exception. Each bit
						// is added at most once, so the sum equals a bitwise OR; for example
						// ErrTieUi with Exception gives 2 + 32768 = 32770.
						int err = 0;

						// The questionable-eye bit is set by either the stopped-measurement flag
						// or any source warning on the advanced jitter measurement channel.
						if (argument.Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.ErrQuesEye) ||
							argument.Presenter.Model[argument.Presenter.Model.Data.AdvancedJitterMeasureChannel].HasAnySourceQuestionableWarning)
						{
							// warning displayed
							err = 1;
						}

						if (argument.Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.ErrTieUi))
						{
							// error
							err += 2;
						}

						if (argument.Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.ErrPattern))
						{
							// error
							err += 4;
						}

						if (argument.Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.Exception))
						{
							// error
							err += 0x8000;
						}

						// The mask is returned as decimal text; 0 means no flag was found.
						output.QueryRespose = err.ToString();
						break;
					}
				case CommandNumbers.TIMECRU26GCmd:
					{
						ScopeParameterID paramID = ScopeParameterID.CRUMode;
						// The CRU mode number is validated against the CRUMode parameter; the
						// update's return value is not inspected.
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.UpdateCRUMode((Scope.CRUMode)argument.Param1);
						}
					}
					break;
				case CommandNumbers.TIMECRU26GQry:
					{
						// Off, Recovery and Through answer OFF, RECovery and THRough.
						switch (argument.Presenter.Model.Data.CRUMode)
						{
							case Scope.CRUMode.Off:
								output.QueryRespose = @"OFF";
								break;
							case Scope.CRUMode.Recovery:
								output.QueryRespose = @"RECovery";
								break;
							case Scope.CRUMode.Through:
								output.QueryRespose = @"THRough";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU26GRATESTANdardCmd:
					{
						// Starts at Variable; the default case keeps this value but marks a
						// parameter error, which the check after the switch uses to skip the
						// update.
						var standard = Scope.CRURate.Variable;
						// A C# string switch matches exactly and case-sensitively, so only the
						// listed spellings are accepted.
						switch (argument.ParamString)
						{
							case @"VARIABLE":
								standard = Scope.CRURate.Variable;
								break;
							case @"100GE_4":
								standard = Scope.CRURate.Ethernet100GbE4;
								break;
							case @"400GE_8":
								standard = Scope.CRURate.Ethernet400GbE8;
								break;
							case @"100GE_4_FEC":
								standard = Scope.CRURate.Ethernet100GbE4FEC;
								break;
							case @"OTU-4":
								standard = Scope.CRURate.OTNOTU4;
								break;
							case @"32G_FC":
								standard = Scope.CRURate.FC32G;
								break;
							case @"CPRI-48":
								standard = Scope.CRURate.CPRI48;
								break;
							case @"CXP2":
								standard = Scope.CRURate.CXP2;
								break;
							case @"64G_FC":
								standard = Scope.CRURate.FC64G;
								break;
							default:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
						// Tests for the parameter-error code itself rather than for success, so
						// only an unknown standard skips the update.
						if (output.ErrorCode != AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR)
						{
							// CanNotSet becomes a setting conflict and NotExists a parameter
							// error.
							var retVal = argument.Presenter.UpdateCRURate(standard);
							switch (retVal)
							{
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
								case ScopeError.NotExists:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
							}
						}
					}
					break;
				case CommandNumbers.TIMECRU26GRATESTANdardQry:
					{
						// The standard name is wrapped in double quotes in the reply; for example
						// FC32G answers "32G_FC" including the quotes.
						switch (argument.Presenter.Model.Data.CRURateStandard)
						{
							case Scope.CRURate.Variable:
								output.QueryRespose = @"""VARIABLE""";
								break;
							case Scope.CRURate.Ethernet100GbE4:
								output.QueryRespose = @"""100GE_4""";
								break;
							case Scope.CRURate.Ethernet400GbE8:
								output.QueryRespose = @"""400GE_8""";
								break;
							case Scope.CRURate.Ethernet100GbE4FEC:
								output.QueryRespose = @"""100GE_4_FEC""";
								break;
							case Scope.CRURate.OTNOTU4:
								output.QueryRespose = @"""OTU-4""";
								break;
							case Scope.CRURate.FC32G:
								output.QueryRespose = @"""32G_FC""";
								break;
							case Scope.CRURate.CPRI48:
								output.QueryRespose = @"""CPRI-48""";
								break;
							case Scope.CRURate.CXP2:
								output.QueryRespose = @"""CXP2""";
								break;
							case Scope.CRURate.FC64G:
								output.QueryRespose = @"""64G_FC""";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU26GRATECmd:
					{
						// Param1 passes through int before widening to long, so any fraction is
						// dropped. Here NotExists becomes an undefined-header error rather than
						// the parameter error it means in other branches.
						var retVal = argument.Presenter.UpdateCRURate((long)(int)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_UNDEFINEDHEADER;
								break;
						}
					}
					break;
				case CommandNumbers.TIMECRU26GRATEQry:
					// The stored CRU rate is returned through its ToString.
					output.QueryRespose = argument.Presenter.Model.Data.CRURate.ToString();
					break;
				case CommandNumbers.TIMECRU26GFREQuencyQry:
					// Answers N/A when the monitored rate is zero, or when the mode is Recovery
					// and CRUDebugMode is off; otherwise the monitored rate as text. For example a
					// rate of 0 in any mode gives N/A.
					if (argument.Presenter.Model.Data.CRUMonitorRate == 0 ||
						(argument.Presenter.Model.Data.CRUMode == Scope.CRUMode.Recovery && !argument.Presenter.Model.Data.CRUDebugMode))
					{
						output.QueryRespose = @"N/A";
					}
					else
					{
						output.QueryRespose = argument.Presenter.Model.Data.CRUMonitorRate.ToString();
					}
					break;
				case CommandNumbers.TIMECRU26GSTATusQry:
					{
						// Both Unlock and Invalid answer UNLOCK, so only Lock gives LOCK.
						switch (argument.Presenter.Model.Data.CRUMonitorStatus)
						{
							case Scope.CRULockStatus.Unlock:
								output.QueryRespose = @"UNLOCK";
								break;
							case Scope.CRULockStatus.Invalid:
								output.QueryRespose = @"UNLOCK";
								break;
							case Scope.CRULockStatus.Lock:
								output.QueryRespose = @"LOCK";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU26GLBWidthCmd:
					{
						var paramID = ScopeParameterID.CRULoopBandwidth;
						// The loop bandwidth number is validated against its parameter; the
						// update's return value is not inspected.
						if (!argument.Presenter.Model.Data.GetParameter(paramID).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.UpdateCRULoopBandwidth((Scope.CRULoopBandwidth)argument.Param1);
						}
					}
					break;
				case CommandNumbers.TIMECRU26GLBWidthQry:
					{
						// The three bandwidth settings answer 4M, 10M and BITRATE_1667.
						switch (argument.Presenter.Model.Data.CRULoopBandwidth)
						{
							case Scope.CRULoopBandwidth.FourMHz:
								output.QueryRespose = @"4M";
								break;
							case Scope.CRULoopBandwidth.TenMHz:
								output.QueryRespose = @"10M";
								break;
							case Scope.CRULoopBandwidth.BitratePer1667:
								output.QueryRespose = @"BITRATE_1667";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU26GRELockCmd:
					// off -> on
					//       and off is done by relock command.
					argument.Presenter.Model.Data.CRUMonitorStatus = Scope.CRULockStatus.Unlock;
					// The view is refreshed before the relock so the forced Unlock status is
					// shown, then refreshed again after RelockCRU_opt054 to show the result.
					argument.Presenter.TimeDialog.UpdateView();
					argument.Presenter.RelockCRU_opt054();
					argument.Presenter.TimeDialog.UpdateView();
					break;
				case CommandNumbers.TIMECRU26GARELockCmd:
					// Zero turns auto relock off and any non-zero Param1 turns it on; the return
					// is not inspected.
					argument.Presenter.UpdateCRUAutoRelock(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.TIMECRU26GARELockQry:
					output.QueryRespose = argument.Presenter.Model.Data.CRUAutoRelock ? "1" : "0";
					break;
				case CommandNumbers.TIMECRUSELectCmd:
					{
						// In this branch CanNotSet becomes a parameter error and NotExists an
						// undefined-header error.
						var retVal = argument.Presenter.UpdateTrackingTargetCRU((Scope.TrackingTargetCRU)argument.Param1);
						switch (retVal)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_UNDEFINEDHEADER;
								break;
						}
					}
					break;
				case CommandNumbers.TIMECRUSELectQry:
					// Integer value 0 answers 26G and any other value answers 53G.
					output.QueryRespose = (int)argument.Presenter.Model.Data.TrackingTargetCRU == 0 ? "26G" : "53G";
					break;
				case CommandNumbers.CONFigureMEASurePAMTIMingCmd:
					{
						var paramId = ScopeParameterID.PAM4SampleTiming;
						// The timing number is validated against the PAM4SampleTiming parameter
						// before the enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdatePAM4SampleTiming((Scope.SampleTimingType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTIMingQry:
					{
						// TracktoCenterEye answers TRACk and Independent answers INDependent.
						switch (argument.Presenter.Model.Data.PAM4SampleTiming)
						{
							case Scope.SampleTimingType.TracktoCenterEye:
								output.QueryRespose = @"TRACk";
								break;
							case Scope.SampleTimingType.Independent:
								output.QueryRespose = @"INDependent";
								break;
						}
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMCENTerCmd:
					{
						var paramId = ScopeParameterID.EyeCenterType;
						// The centre type is validated against the EyeCenterType parameter before
						// the enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateEyeCenterType((Scope.EyeCenterType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMCENTerQry:
					{
						// MaximumEyeWidth answers WIDTh and MaximumEyeHeight answers HEIGht.
						switch (argument.Presenter.Model.Data.EyeCenterType)
						{
							case Scope.EyeCenterType.MaximumEyeWidth:
								output.QueryRespose = @"WIDTh";
								break;
							case Scope.EyeCenterType.MaximumEyeHeight:
								output.QueryRespose = @"HEIGht";
								break;
						}
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMEOPeningCmd:
					{
						var paramId = ScopeParameterID.EyeOpeningDefinition;
						// The opening definition is validated against its parameter before the
						// enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateEyeOpeningDefinition((Scope.EyeOpeningDefinitionType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMEOPeningQry:
					{
						// ZeroHits answers ZERO and each Err_1E_0n answers E_n, for example
						// Err_1E_03 answers E_3.
						switch (argument.Presenter.Model.Data.EyeOpeningDefinition)
						{
							case Scope.EyeOpeningDefinitionType.ZeroHits:
								output.QueryRespose = @"ZERO";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_01:
								output.QueryRespose = @"E_1";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_02:
								output.QueryRespose = @"E_2";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_03:
								output.QueryRespose = @"E_3";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_04:
								output.QueryRespose = @"E_4";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_05:
								output.QueryRespose = @"E_5";
								break;
							case Scope.EyeOpeningDefinitionType.Err_1E_06:
								output.QueryRespose = @"E_6";
								break;
						}
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMTDECQSERCmd:
					{
						var paramId = ScopeParameterID.TargetSER;
						// The target SER type is validated against the TargetSER parameter before
						// the enum cast.
						if (!argument.Presenter.Model.Data.GetParameter(paramId).IsValidValue((int)argument.Param1))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateTargetSER((Scope.TargetSERType)argument.Param1);
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQSERQry:
					{
						// Variable, IEEE and FC answer VARiable, IEEE and FC.
						switch (argument.Presenter.Model.Data.TargetSER)
						{
							case Scope.TargetSERType.Variable:
								output.QueryRespose = @"VARiable";
								break;
							case Scope.TargetSERType.IEEE:
								output.QueryRespose = @"IEEE";
								break;
							case Scope.TargetSERType.FC:
								output.QueryRespose = @"FC";
								break;
						}
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMTDECQSERVARiableCmd:
					{
						// The exponent is Param1 plus one, negated; for example Param1 = 3 gives
						// -4.
						int exp = -(((int)argument.Param1) + 1);
						// The mantissa is Param2 truncated toward zero to two decimals, for
						// example 2.567 becomes 2.56. When fewer than two parameters were sent it
						// defaults to 1.
						var it = ((argument.Count < 2) ? 1d : ((long)(((decimal)argument.Param2) * 100)) / 100d);
						// Both values are validated before either update, so a bad exponent or
						// mantissa leaves both settings unchanged.
						if (!argument.Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSERExponent).IsValidValue(exp)
							|| !argument.Presenter.Model.Data.GetParameter(ScopeParameterID.TargetSERMantissa).IsValidValue(it))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// The mantissa is written before the exponent, and both updates run
							// even if the first one fails.
							var checkMan = argument.Presenter.UpdateTargetSERMantissa(it);
							var checkExp = argument.Presenter.UpdateTargetSERExponent(exp);
							if ((checkMan == ScopeError.CanNotSet) || (checkExp == ScopeError.CanNotSet))
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQSERVARiableQry:
					// Reports the exponent's magnitude and the mantissa with two decimals; for
					// example -4 and 2.5 give E_4,2.50.
					output.QueryRespose = string.Format("E_{0},{1:0.00}", Math.Abs(argument.Presenter.Model.Data.TargetSERExponent), argument.Presenter.Model.Data.TargetSERMantissa);
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdCmd:
					{
						// Boolean update of optimize threshold; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateOptimizeThreshold(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdQry:
					output.QueryRespose = argument.Presenter.Model.Data.OptimizeThresholdEnabled ? "1" : "0";
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQOTHResholdTALimitCmd:
					{
						// Param1 is passed as the adjustment limit without conversion; the
						// presenter checks the range.
						var retVal = argument.Presenter.UpdateAdjustmentLimit(argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQHSPacingCmd:
					{
						// Param1 is passed as the histogram spacing without conversion; the
						// presenter checks the range.
						var retVal = argument.Presenter.UpdateHistogramSpacing(argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMLEVELCORRectionCmd:
					{
						// Convert.ToInt32 rounds instead of truncating, with halves going to the
						// even neighbour; for example 2.5 gives 2 and 3.5 gives 4.
						var retVal = argument.Presenter.UpdateLinearityCorrectionLevelsEnable(Convert.ToInt32(argument.Param1));
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMLEVELCORRectionQry:
					// The reply is the ToString of the UsingLinearityCorrectionLevel parameter
					// object.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.UsingLinearityCorrectionLevel).ToString();
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQOHIStogramCmd:
					{
						// Boolean update of the TDECQ histogram optimization; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateOptimizeTDECQHistogram(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientCmd:
					{
						// Param1 is passed as the noise coefficient for the channels selected by
						// ChannelType.
						var retVal = argument.Presenter.UpdateNoiseCoefficient(argument.ChannelType, argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientSTOReChannelCmd:
					{
						// Saves the addressed channel's noise coefficient; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.SaveNoiseCoefficientToFile(argument.Channel);
						switch (retVal)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTDECQNCOefficientRESetChannelCmd:
					{
						// Resets the addressed channel's noise coefficient; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.ResetNoiseCoefficient(argument.Channel);
						switch (retVal)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCmd:
					{
						// Zero turns the reference equalizer off and any non-zero Param1 turns it
						// on; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateReferenceEqualizer(argument.ChannelType, Convert.ToBoolean(argument.Param1));
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerDISPlayCmd:
					{
						// Boolean switch for showing the equalized waveform on the selected
						// channels; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateDisplayEqualizedWaveform(argument.ChannelType, Convert.ToBoolean(argument.Param1));
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateCmd:
					{
						// WaitCompleted makes the call wait for the tap calculation task to
						// finish, so the reply follows the calculation; null is passed as the last
						// argument.
						var retVal = argument.Presenter.RunCalculateEqualizerTap(argument.ChannelType, Scope.TaskWaitType.WaitCompleted, Scope.TaskCompleteType.None, null);
						switch (retVal)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSCOUNtCmd:
					{
						// The tap count is cast to int; NotExists becomes a parameter error.
						var retVal = argument.Presenter.UpdateEqualizerTapCount(argument.ChannelType, (int)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerTAPSChannelCmd:
					{
						// ParamString is a comma-separated tap list whose length must equal the
						// channel's EqualizerTapCount. For example, with 3 taps configured, a
						// 2-item list is a parameter error.
						var arrs = argument.ParamString.Split(',');
						if (arrs.Length != argument.Presenter.Model.Data[argument.Channel].EqualizerTapCount)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						// The array is allocated even after a count mismatch; the ErrorCode checks
						// below then skip both the parsing and the writing.
						var taps = new double[arrs.Length];
						if (output.ErrorCode == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
						{
							for (int index = 0; index < arrs.Length; index++)
							{
								// Each item is parsed with the invariant culture and float number
								// styles, so the decimal point is always '.'; the first item that
								// fails to parse stops the loop.
								if (!double.TryParse(arrs[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out taps[index]))
								{
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
								}
								// Validation maps item i to TapIndex.Tap1 + i and checks it
								// against that tap's parameter range.
								var tapIndex = (Scope.TapIndex)(((int)Scope.TapIndex.Tap1) + index);
								var paramId = argument.Presenter.Model.Data[argument.Channel].EqualizerTap.ToParameterID(tapIndex);
								if (!argument.Presenter.Model.Data[argument.Channel].GetParameter(paramId).IsValidValue(taps[index]))
								{
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
								}
							}
						}
						// The write loop runs only when every item parsed and passed validation,
						// so a rejected list writes no taps.
						if (output.ErrorCode == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
						{
							for (int index = 0; index < taps.Length; index++)
							{
								// The write loop maps item i to TapIndex value count - 1 - i; for
								// example with 3 taps item 0 goes to TapIndex 2 and item 2 to
								// TapIndex 0.
								var tapIndex = (Scope.TapIndex)(arrs.Length - (index + 1));
								var retVal = argument.Presenter.UpdateEqualizerTap(argument.Channel, tapIndex, taps[index]);
								// A CanNotSet stops the loop; taps already written before it keep
								// their new values.
								if (retVal == ScopeError.CanNotSet)
								{
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
								}
							}
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerOPTimizationCmd:
					{
						// Param1 is cast to TapCalculateSetting; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateTapCalculateSetting(argument.ChannelType, (Scope.TapCalculateSetting)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerNPRecursorsCmd:
					{
						// The precursor count is cast to int; ArgumentOutOfRange becomes a
						// parameter error.
						var retVal = argument.Presenter.UpdateNumberOfPrecursors(argument.ChannelType, (int)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerCmd:
					// On a 60 GHz scope the command is accepted as success without calling the
					// presenter.
					if (ScopeOptionManager.Instance.Is60GHzScope)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_SUCCESS;
					}
					else
					{
						// On other scopes the fiber emulation filter is switched on or off for the
						// selected channels; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateFiberEmulationFilterEnable(argument.ChannelType, Convert.ToBoolean(argument.Param1));
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerFIBerBANDwidthCmd:
					// Same 60 GHz short cut as the fiber enable command, for the fiber bandwidth.
					if (ScopeOptionManager.Instance.Is60GHzScope)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_SUCCESS;
					}
					else
					{
						// The bandwidth is cast to double and range-checked by the presenter.
						var retVal = argument.Presenter.UpdateFiberEmulationFilterRate(argument.ChannelType, (double)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMASKMARGinChannelCmd:
				case CommandNumbers.CONFigureMASKMARGinALLCmd:
				case CommandNumbers.CONFigureMASKMARGinCmd:
					{
						// Param1 is passed as the margin; only ArgumentOutOfRange is reported.
						var retVal = argument.Presenter.UpdateMaskMargin(argument.ChannelType, argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.DISPlayWINDowZOOMCmd:
					{
						// AmIfGetActiveChannel reports the currently active module; the zoom is
						// applied only when it is this model's Module, otherwise it is a setting
						// conflict.
						AppMngWrapper.AmIfGetActiveChannel(out IntPtr appptr1, out IntPtr appptr2, out IntPtr module1);
						if (argument.Presenter.Model.Data.Module != module1)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
						else
						{
							// Param1 is cast to ScreenSizeType; only CanNotSet is reported.
							var retVal = argument.Presenter.UpdateScreenSizeSelect((Scope.ScreenSizeType)argument.Param1);
							switch (retVal)
							{
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
							}
						}
					}
					break;
				case CommandNumbers.DISPlayWINDowZOOMQry:
					// FullScreen answers "1" and every other size answers "0".
					output.QueryRespose = argument.Presenter.Model.Data.ScreenSizeSelect == Scope.ScreenSizeType.FullScreen ? "1" : "0";
					break;
				case CommandNumbers.CONFigureMEASureDISPlayADELeteALLCmd:
				case CommandNumbers.CONFigureMEASureDISPlayADELeteCmd:
					// The plain and ALL forms share this case and delete the measurement items
					// without regard to channel.
					argument.Presenter.UpdateAllDeleteMeasureItems();
					break;
				case CommandNumbers.CONFigureMEASureDISPlayADELeteChannelCmd:
					// The channel form deletes only the addressed channel's measurement items.
					argument.Presenter.UpdateAllDeleteChannelMeasureItems(argument.Channel);
					break;
				case CommandNumbers.CONFigureMEASureDISPlayADDCmd:
					{
						var lowerLimit = 0;
						var upperLimit = 4;
						// Param1 must be 0 through 4 inclusive, and the int cast is applied before
						// the comparison, so the fraction is dropped first.
						if ((int)argument.Param1 < lowerLimit || upperLimit < (int)argument.Param1)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// Param1 becomes the ChannelType and Param2 is a remote item code
							// converted by ConvertToMeasurementItemType.
							var channel = (Scope.ChannelType)((int)argument.Param1);
							Scope.MeasurementItemType measurementItem = Scope.ConvertToMeasurementItemType((Scope.RemoteMeasurementItemType)argument.Param2);

							var equalizer = Scope.ReferenceEqualizer.Off;
							switch (argument.CommandNumber)
							{
								case CommandNumbers.CONFigureMEASureDISPlayBASEADDCmd:
									equalizer = Scope.ReferenceEqualizer.Off;
									break;
								case CommandNumbers.CONFigureMEASureDISPlayTEQualizerADDCmd:
									equalizer = Scope.ReferenceEqualizer.On;
									break;
								case CommandNumbers.CONFigureMEASureDISPlayADDCmd:
								default:
									// For this command a PAM4 item follows the channel's
									// DisplayEqualizerWaveform setting; other items use Off.
									if (measurementItem.IsPAM4Item())
									{
										equalizer = argument.Presenter.Model[channel.ToChannel()].DisplayEqualizerWaveform;
									}
									break;
							}
							// CanNotSet becomes a setting conflict and NotExists a parameter
							// error.
							var retVal = argument.Presenter.UpdateAddMeasureItem(channel, measurementItem, equalizer, true);
							switch (retVal)
							{
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
								case ScopeError.NotExists:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
									break;
							}
						}
						break;
					}
				case CommandNumbers.FETChTOTalSAMPlesQry:
					// Reads the total sample count from the measurement result of the inner active
					// channel.
					output.QueryRespose = argument.Presenter.Model.Result[argument.Presenter.Model.Data.InnerActiveChannel].TotalSampleCount.ToString();
					break;
				case CommandNumbers.DISPlayWINDowMODECmd:
					// Param1 is cast to DisplayType and false is passed as the second argument;
					// ArgumentOutOfRange and CanNotSet are mapped.
					switch (argument.Presenter.UpdateDisplayType((Scope.DisplayType)argument.Param1, false))
					{
						case ScopeError.ArgumentOutOfRange:
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
							break;
						case ScopeError.CanNotSet:
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							break;
					}

					break;
				case CommandNumbers.DISPlayWINDowMODEQry:
					{
						// Overlap, Single and Tile answer OVERlap, SINGle and TILE.
						switch (argument.Presenter.Model.Data.DisplayType)
						{
							case Scope.DisplayType.Overlap:
								output.QueryRespose = @"OVERlap";
								break;
							case Scope.DisplayType.Single:
								output.QueryRespose = @"SINGle";
								break;
							case Scope.DisplayType.Tile:
								output.QueryRespose = @"TILE";
								break;
						}
						break;
					}
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleChannelCmd:
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleALLCmd:
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleCmd:
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerChannelCmd:
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerALLCmd:
				case CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerCmd:
					{
						var equalizer = Scope.ReferenceEqualizer.Off;
						// The three TEQualizer variants set the equalizer to On so the colour
						// applies to the equalized trace; the others use Off.
						if ((argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerChannelCmd)
							|| (argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerALLCmd)
							|| (argument.CommandNumber == CommandNumbers.DISPlayWAVeformCOLorGSCaleTEQualizerCmd))
						{
							equalizer = Scope.ReferenceEqualizer.On;
						}

						// Param1 is cast to ColorID. None and NoChange are success, NotExists is a
						// parameter error and SettingConflict a setting conflict; other summaries
						// leave ErrorCode unchanged.
						var retVal = argument.Presenter.UpdateChannelColor(argument.ChannelType, (Scope.ColorID)argument.Param1, equalizer);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.None:
								break;
							case ScopeError.NoChange:
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.SettingConflict:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMLINearityDEFinitionCmd:
					{
						// Param1 is cast to the linearity definition type; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateLinearityDefinition((Scope.LinearityDefinitinoType)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMLINearityDEFinitionQry:
					{
						var define = argument.Presenter.Model.Data.LinearityDefinition;
						// RLMC94 and RLMA120 answer their own names; any other definition leaves
						// the reply unset.
						if (define == Scope.LinearityDefinitinoType.RLMC94)
						{
							output.QueryRespose = "RLMC94";
						}
						else if (define == Scope.LinearityDefinitinoType.RLMA120)
						{
							output.QueryRespose = "RLMA120";
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMLINearityA120dCORRectionCmd:
					{
						// Boolean update of the Annex 120D power correction; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateLinearityAnnex120DPowerCorrectionEnable(Convert.ToBoolean(argument.Param1));
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMLINearityA120dCORRectionQry:
					// The reply is the ToString of the parameter object.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.LinearityAnnex120DPowerCorrectionEnable).ToString();
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeALLCmd:
				case CommandNumbers.CONFigureMEASurePAMTEQualizerETYPeCmd:
					{
						// Param1 is cast to EqualizerType; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateEqualizerType(argument.ChannelType, (Scope.EqualizerType)argument.Param1);
						switch (retVal.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
						break;
					}
				case CommandNumbers.CORRectionADJustCorrectionNormalCmd:
				case CommandNumbers.CORRectionADJustCorrectionSlewRateCmd:
					{
						// CommandArg1 carries the correction table id parsed with the command.
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						// Builds the RAM access arguments from ParamString; a null result means
						// ParamString could not be used and is a parameter error.
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							string value = "";
							// For the slew-rate id the written value is "Param1,Param2", otherwise
							// Param2 alone; for example 3 and 0.5 give "3,0.5". Numbers are
							// formatted in the current culture.
							if (id == ScopeBoardInterface.CorrectionID.Scope_SlewRate)
							{
								value = $"{argument.Param1}{','}{argument.Param2}";
							}
							else
							{
								value = $"{argument.Param2}";
							}
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.SetRAMValue(id, readWriteArg, value);
							// A Failure status from the RAM write becomes a system error.
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustCorrectionNormalQry:
				case CommandNumbers.CORRectionADJustCorrectionSlewRateQry:
				case CommandNumbers.CORRectionADJustCorrectionStringQry:
					{
						// The three correction queries share this case; CommandArg1 picks the
						// table and ParamString the entry.
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// On success the RAM value text is returned as it is.
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.GetRAMValue(id, readWriteArg, out string input);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
							else
							{
								output.QueryRespose = input;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustCorrectionOE40dBmCmd:
					{
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// input
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.GetRAMValue(id, readWriteArg, out string input);
							var splited = input.Split(',');
							if ((ret.Status == AdjustmentDialogBase.StatusType.Failure) || (splited == null) || (splited.Length == 0))
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
								// Leaves the case after a failed read, so nothing is written back.
								break;
							}
							splited[0] = argument.Param2.ToString();
							input = string.Join(",", splited);
							// output
							ret = argument.Presenter.AdjustmentDialog.ModelCorrection.SetRAMValue(id, readWriteArg, input);
							// A Failure status from writing the rejoined value becomes a system
							// error.
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustCorrectionOE40dBmQry:
					{
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// The query returns only the first comma-separated field, the one the
							// matching command replaces.
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.GetRAMValue(id, readWriteArg, out string input);
							var splited = input.Split(',');
							if ((ret.Status == AdjustmentDialogBase.StatusType.Failure) || (splited == null) || (splited.Length == 0))
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
							else
							{
								output.QueryRespose = splited[0];
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustCorrectionStringCmd:
					{
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						char splitWord = '|';
						// ParamString must contain exactly one '|', splitting the entry part from
						// the value text. For example "X|Y" gives entry "X" and value "Y", while
						// "X" or "X|Y|Z" is a parameter error.
						var splitArgument = argument.ParamString.Split(splitWord);
						if (splitArgument.Length != 2)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
							// Leaves the case without building the RAM arguments.
							break;
						}
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, splitArgument[0]);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// The text after the '|' is written as it is; a Failure status becomes
							// a system error.
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.SetRAMValue(id, readWriteArg, splitArgument[1]);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustROMWRITeCmd:
					{
						// The ROM arguments are built from ParamString; null is a parameter error.
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteROMRemoteArgValue(argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// Writes with the correction model's current Timestamp, which the
							// TIMEUPDate command below can renew first.
							var stamp = argument.Presenter.AdjustmentDialog.ModelCorrection.Timestamp;
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.WriteROM(readWriteArg.Item1, readWriteArg.Item2, stamp);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustROMREADCmd:
					{
						var readWriteArg = argument.Presenter.AdjustmentDialog.ModelCorrection.CreateReadWriteROMRemoteArgValue(argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// Reads the ROM range given by the same tuple; only a Failure status
							// is reported and no data is returned.
							var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.ReadROM(readWriteArg.Item1, readWriteArg.Item2);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRectionADJustFILETXTOPENChannelCmd:
					{
						var channel = argument.Channel;
						// Opens the text correction file named in ParamString for the addressed
						// channel, passing false as the flag.
						var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.FileOpenTxt(argument.ParamString, false, channel);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRectionADJustFILEXMLOPENCmd:
					{
						// Opens the filter XML file named in ParamString; a Failure status becomes
						// a system error.
						var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.FileOpenFilterXml(argument.ParamString);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRectionADJustFILETXTSAVECmd:
					{
						// Saves the corrections to the text file named in ParamString; a Failure
						// status becomes a system error.
						var ret = argument.Presenter.AdjustmentDialog.ModelCorrection.FileSaveTxt(argument.ParamString);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRectionADJustTIMEUPDateCmd:
					// UpdateTimestamp returns nothing, so success is judged from the model's
					// Status right after the call.
					argument.Presenter.AdjustmentDialog.ModelCorrection.UpdateTimestamp();
					if (argument.Presenter.AdjustmentDialog.ModelCorrection.Status.Status == AdjustmentDialogBase.StatusType.Failure)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
					}
					break;
				case CommandNumbers.CORRectionADJustTIMEUPDateQry:
					// The current Timestamp is returned through its ToString.
					output.QueryRespose = argument.Presenter.AdjustmentDialog.ModelCorrection.Timestamp.ToString();
					break;
				case CommandNumbers.CORRectionADJustREADSAMPlerCmd:
					// Reading sampler and optical corrections returns no status, so these commands
					// always report success.
					argument.Presenter.AdjustmentDialog.ModelCorrection.ReadSamplerCorrections();
					break;
				case CommandNumbers.CORRectionADJustREADOPTicalCmd:
					argument.Presenter.AdjustmentDialog.ModelCorrection.ReadOpticalCorrections();
					break;
				case CommandNumbers.TIMECRU53GCmd:
					{
						// Param1 is cast to ExternalCRUMode; only CanNotSet is reported.
						var retVal = argument.Presenter.UpdateExternalCRUMode((Scope.ExternalCRUMode)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.TIMECRU53GQry:
					{
						// Off, Recovery and Through answer OFF, RECovery and THRough, as for the
						// 26G CRU.
						switch (argument.Presenter.Model.Data.ExternalCRUMode)
						{
							case Scope.ExternalCRUMode.Off:
								output.QueryRespose = @"OFF";
								break;
							case Scope.ExternalCRUMode.Recovery:
								output.QueryRespose = @"RECovery";
								break;
							case Scope.ExternalCRUMode.Through:
								output.QueryRespose = @"THRough";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU53GLBWidthCmd:
					{
						// Param1 is cast to the external loop bandwidth; only CanNotSet is
						// reported.
						var retVal = argument.Presenter.UpdateExternalCRULoopBandwidth((Scope.ExternalCRULoopBandwidth)argument.Param1);
						if (retVal == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.TIMECRU53GLBWidthQry:
					{
						// Adds 2M to the three bandwidth answers used by the 26G CRU.
						switch (argument.Presenter.Model.Data.ExternalCRULoopBandwidth)
						{
							case Scope.ExternalCRULoopBandwidth.FourMHz:
								output.QueryRespose = @"4M";
								break;
							case Scope.ExternalCRULoopBandwidth.TenMHz:
								output.QueryRespose = @"10M";
								break;
							case Scope.ExternalCRULoopBandwidth.BitratePer1667:
								output.QueryRespose = @"BITRATE_1667";
								break;
							case Scope.ExternalCRULoopBandwidth.TwoMHz:
								output.QueryRespose = @"2M";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU53GRATECmd:
					{
						// Param1 is cast straight to long, dropping any fraction;
						// ArgumentOutOfRange and CanNotSet are mapped.
						var retVal = argument.Presenter.UpdateExternalCRURate((long)argument.Param1);
						switch (retVal)
						{
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.TIMECRU53GRATEQry:
					// The stored external CRU rate is returned through its ToString.
					output.QueryRespose = argument.Presenter.Model.Data.ExternalCRURate.ToString();
					break;
				case CommandNumbers.TIMECRU53GRATESTANdardCmd:
					{
						// Starts at Variable26G; an unknown name sets a parameter error, which the
						// check after the switch uses to skip the update.
						var standard = Scope.ExternalCRURate.Variable26G;
						// Exact, case-sensitive matching as in the 26G standard command, with
						// VARIABLE26G, VARIABLE53G and 400GE_4 added.
						switch (argument.ParamString)
						{
							case @"VARIABLE26G":
								standard = Scope.ExternalCRURate.Variable26G;
								break;
							case @"VARIABLE53G":
								standard = Scope.ExternalCRURate.Variable53G;
								break;
							case @"100GE_4":
								standard = Scope.ExternalCRURate.Ethernet100GbE4;
								break;
							case @"400GE_8":
								standard = Scope.ExternalCRURate.Ethernet400GbE8;
								break;
							case @"400GE_4":
								standard = Scope.ExternalCRURate.Ethernet400GbE4;
								break;
							case @"100GE_4_FEC":
								standard = Scope.ExternalCRURate.Ethernet100GbE4FEC;
								break;
							case @"OTU-4":
								standard = Scope.ExternalCRURate.OTNOTU4;
								break;
							case @"32G_FC":
								standard = Scope.ExternalCRURate.FC32G;
								break;
							case @"64G_FC":
								standard = Scope.ExternalCRURate.FC64G;
								break;
							default:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
						if (output.ErrorCode != AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR)
						{
							// Only CanNotSet is reported for the external CRU standard.
							var retVal = argument.Presenter.UpdateExternalCRURate(standard);
							switch (retVal)
							{
								case ScopeError.CanNotSet:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
									break;
							}
						}
					}
					break;
				case CommandNumbers.TIMECRU53GRATESTANdardQry:
					{
						// The standard name is returned in double quotes, as in the 26G query.
						switch (argument.Presenter.Model.Data.ExternalCRURateStandard)
						{
							case Scope.ExternalCRURate.Variable26G:
								output.QueryRespose = @"""VARIABLE26G""";
								break;
							case Scope.ExternalCRURate.Variable53G:
								output.QueryRespose = @"""VARIABLE53G""";
								break;
							case Scope.ExternalCRURate.Ethernet100GbE4:
								output.QueryRespose = @"""100GE_4""";
								break;
							case Scope.ExternalCRURate.Ethernet400GbE4:
								output.QueryRespose = @"""400GE_4""";
								break;
							case Scope.ExternalCRURate.Ethernet400GbE8:
								output.QueryRespose = @"""400GE_8""";
								break;
							case Scope.ExternalCRURate.Ethernet100GbE4FEC:
								output.QueryRespose = @"""100GE_4_FEC""";
								break;
							case Scope.ExternalCRURate.OTNOTU4:
								output.QueryRespose = @"""OTU-4""";
								break;
							case Scope.ExternalCRURate.FC32G:
								output.QueryRespose = @"""32G_FC""";
								break;
							case Scope.ExternalCRURate.FC64G:
								output.QueryRespose = @"""64G_FC""";
								break;
						}
						break;
					}
				case CommandNumbers.TIMECRU53GFREQuencyQry:
					// Answers N/A when the monitored rate is zero, or when the mode is anything
					// other than Through and CRUDebugMode is off. For example Recovery mode
					// without debug gives N/A.
					if (argument.Presenter.Model.Data.ExternalCRUMonitorRate == 0 ||
						(argument.Presenter.Model.Data.ExternalCRUMode != Scope.ExternalCRUMode.Through &&
						 !argument.Presenter.Model.Data.CRUDebugMode))
					{
						output.QueryRespose = @"N/A";
					}
					else
					{
						output.QueryRespose = argument.Presenter.Model.Data.ExternalCRUMonitorRate.ToString();
					}
					break;
				case CommandNumbers.TIMECRU53GRELockCmd:
					// off -> on
					//       and off is done by relock command.
					argument.Presenter.Model.Data.ExternalCRUMonitorStatus = Scope.ExternalCRULockStatus.Unlock;
					// The view is refreshed around RelockCRU_opt055 so the forced Unlock status
					// and then the result are both shown.
					argument.Presenter.CRUControl.UpdateView();
					argument.Presenter.RelockCRU_opt055();
					argument.Presenter.CRUControl.UpdateView();
					break;
				case CommandNumbers.TIMECRU53GSTATusQry:
					{
						// Unlock, Invalid and NoSignal all answer UNLOCK, so only Lock gives LOCK.
						switch (argument.Presenter.Model.Data.ExternalCRUMonitorStatus)
						{
							case Scope.ExternalCRULockStatus.Unlock:
								output.QueryRespose = @"UNLOCK";
								break;
							case Scope.ExternalCRULockStatus.Invalid:
								output.QueryRespose = @"UNLOCK";
								break;
							case Scope.ExternalCRULockStatus.NoSignal:
								output.QueryRespose = @"UNLOCK";
								break;
							case Scope.ExternalCRULockStatus.Lock:
								output.QueryRespose = @"LOCK";
								break;
						}
					}
					break;
				case CommandNumbers.DBGCRU53GVPHCmd:
					// Writes the value straight into the firmware object, bypassing the presenter
					// and any range check.
					argument.Presenter.Model.Data.ExternalCRUFirmware.CRUVph = (long)argument.Param1;
					break;
				case CommandNumbers.DBGCRU53GVPHQry:
					// The "X" format gives upper-case hexadecimal, for example 255 answers FF.
					output.QueryRespose = argument.Presenter.Model.Data.ExternalCRUFirmware.CRUVph.ToString("X");
					break;
				case CommandNumbers.TIMECRU53GARELockCmd:
					// Zero turns auto relock off and any non-zero Param1 turns it on.
					argument.Presenter.UpdateExternalCRUAutoRelock(Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.TIMECRU53GARELockQry:
					output.QueryRespose = argument.Presenter.Model.Data.ExternalCRUAutoRelock ? "1" : "0";
					break;
				case CommandNumbers.SAMPlingDBGREUSeEXECuteChannelCmd:
				case CommandNumbers.SAMPlingDBGREUSeEXECuteALLCmd:
				case CommandNumbers.SAMPlingDBGREUSeEXECuteCmd:
					// Re-runs sampling for the selected channels with
					// MeasurementStateRequest.None.
					argument.Presenter.ReuseSamplingRequest(argument.ChannelType, Scope.MeasurementStateRequest.None);
					break;
				case CommandNumbers.SAMPlingDBGSAVERAWSamplingChannelCmd:
				case CommandNumbers.SAMPlingDBGSAVERAWSamplingCmd:
					// Saves the addressed channel's raw sampling data to the path in ParamString.
					argument.Presenter.DebugSaveSamplingData_Raw(argument.Channel, argument.ParamString);
					break;
				case CommandNumbers.SAMPlingDBGLOADRAWSamplingChannelCmd:
				case CommandNumbers.SAMPlingDBGLOADRAWSamplingCmd:
					// Loads raw sampling data for the addressed channel from the path in
					// ParamString.
					argument.Presenter.DebugLoadSamplingData_Raw(argument.Channel, argument.ParamString);
					break;
				case CommandNumbers.SAMPlingDBGLOADRAWSamplingMATHCmd:
					{
						// ParamString must hold exactly two parts separated by '|'; channel math
						// must be enabled, else it is a setting conflict.
						var splits = argument.ParamString.Split('|');
						if (splits.Length != 2)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else if (argument.Presenter.Model.Data.ChannelMathEnabled == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
						else
						{
							argument.Presenter.DebugLoadSamplingData_Raw_forChannelMath(splits[0], splits[1]);
						}
						break;
					}
				case CommandNumbers.SAMPlingDBGLOADDCASamplingChannelCmd:
				case CommandNumbers.SAMPlingDBGLOADDCASamplingCmd:
					// Loads DCA sampling data for the addressed channel, passing true as the flag.
					argument.Presenter.DebugLoadSamplingData_DCA(argument.Channel, argument.ParamString, true);
					break;
				case CommandNumbers.SAMPlingDBGLOADUI8SamplingChannelCmd:
				case CommandNumbers.SAMPlingDBGLOADUI8SamplingCmd:
					// Loads 8-samples-per-UI data for the addressed channel, passing true as the
					// flag.
					argument.Presenter.DebugLoadSamplingData_8SamplesUI(argument.Channel, argument.ParamString, true);
					break;
				case CommandNumbers.SAMPlingDBGLOAD53GCORRectionCmd:
					// Loads the 53G filter correction XML named in ParamString, passing false as
					// the flag.
					argument.Presenter.Model.DebugLoad53GFilterCorrectionXML(argument.ParamString, false);
					break;
				case CommandNumbers.SAMPlingDBGLOADOECORRectionCmd:
					// Loads the OE calibration correction XML named in ParamString.
					argument.Presenter.Model.DebugLoadOECALCorrectionXML(argument.ParamString);
					break;
				case CommandNumbers.SAMPlingDBGTAPCalculateREUSeCmd:
					// Sets the tap-calculate reuse flag directly on the model data, bypassing the
					// presenter.
					argument.Presenter.Model.Data.TapCalculateFromReuseSamplingData = Convert.ToBoolean(argument.Param1);
					break;
				case CommandNumbers.SAMPlingDBGTAPCalculateREUSeQry:
					output.QueryRespose = argument.Presenter.Model.Data.TapCalculateFromReuseSamplingData ? "1" : "0";
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateSAMPlingCmd:
					// 1->0, 0->1
					argument.Presenter.Model.Data.TapCalculateFromReuseSamplingData = !Convert.ToBoolean(argument.Param1);
					break;
				case CommandNumbers.CONFigureMEASurePAMTEQualizerCALCulateSAMPlingQry:
					// t->0, f->1
					output.QueryRespose = argument.Presenter.Model.Data.TapCalculateFromReuseSamplingData ? "0" : "1";
					break;
				case CommandNumbers.SAMPlingDBGDITHerCmd:
					// A non-zero Param1 clears RandomDitherDisableMode and zero sets it; the query
					// inverts back, so it echoes the last value sent.
					argument.Presenter.Model.Data.RandomDitherDisableMode = !Convert.ToBoolean(argument.Param1);
					break;
				case CommandNumbers.SAMPlingDBGDITHerQry:
					output.QueryRespose = argument.Presenter.Model.Data.RandomDitherDisableMode ? "0" : "1";
					break;
				case CommandNumbers.SAMPlingDBGCONVertXMLCmd:
					{
						var input = argument.ParamString;
						// A missing input file is a parameter error.
						if (File.Exists(input) == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var directory = Path.GetDirectoryName(input);
							// The converted file is always named FilterCorrection.xml and placed
							// in the same directory as the input.
							var output2 = Path.Combine(directory, "FilterCorrection.xml");

							try
							{
								// Uses the standard adjustment dialog when it exists, otherwise
								// the 60G one.
								if (argument.Presenter.AdjustmentDialog != null)
								{
									argument.Presenter.AdjustmentDialog.ModelCorrection.ConvertForLoadToFilterXML(input, output2, true);
								}
								else
								{
									argument.Presenter.AdjustmentDialog60G.ModelCorrection.ConvertForLoadToFilterXML(input, output2, true);
								}
							}
							catch (AggregateException)
							{
								if (argument.Presenter.AdjustmentDialog != null)
								{
									// After an AggregateException the conversion is repeated with
									// false as the last argument, and a system error is reported
									// even if the retry succeeds.
									argument.Presenter.AdjustmentDialog.ModelCorrection.ConvertForLoadToFilterXML(input, output2, false);
								}
								else
								{
									argument.Presenter.AdjustmentDialog60G.ModelCorrection.ConvertForLoadToFilterXML(input, output2, false);
								}
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.SCOPeSAMPlingDBGMADCREADChannelQry:
					{
						// Each channel selects a fixed monitor ADC id; channel D and any other
						// value share the last id.
						byte id = 0x00;
						switch (argument.Channel)
						{
							case Scope.Channel.A: id = 0x07; break;
							case Scope.Channel.B: id = 0x09; break;
							case Scope.Channel.C: id = 0x08; break;
							case Scope.Channel.D:
							default: id = 0x0A;
								break;
						}
						var firm = argument.Presenter.Model.Data.Firmware;
						// The reading from the channel's monitor ADC is returned through ToString.
						output.QueryRespose = firm.ReadMonitorADC(id).ToString();
						break;
					}
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionALLCmd:
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionCmd:
					// Zero turns linearity correction off and any non-zero Param1 turns it on; the
					// return is not inspected.
					argument.Presenter.UpdateLinearityCorrectionEnabled(argument.ChannelType, Convert.ToBoolean(argument.Param1));
					break;
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorChannelCmd:
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorALLCmd:
				case CommandNumbers.CONFigureMEASurePAMLINearityCORRectionFACTorCmd:
					{
						var ret = argument.Presenter.UpdateLinearityCorrection(argument.ChannelType, argument.Param1);
						// Only None and NoChange count as success; ArgumentOutOfRange is a
						// parameter error and every other summary a setting conflict.
						switch (ret.ErrorSummary)
						{
							case ScopeError.None:
								break;
							case ScopeError.NoChange:
								break;
							case ScopeError.ArgumentOutOfRange:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
							case ScopeError.CanNotSet:
							default:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMPPOWerHRATioCmd:
					{
						// Param1 is passed as the ratio; only ArgumentOutOfRange is reported.
						if (argument.Presenter.UpdatePeakPowerHitRatio(argument.Param1) == ScopeError.ArgumentOutOfRange)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASurePAMPPOWerHRATioQry:
					// The reply is the ToString of the PeakPowerHitRatio parameter object.
					output.QueryRespose = argument.Presenter.Model.Data.GetParameter(ScopeParameterID.PeakPowerHitRatio).ToString();
					break;
				case CommandNumbers.CONFigureMEASureCTLEChannelCmd:
				case CommandNumbers.CONFigureMEASureCTLEALLCmd:
				case CommandNumbers.CONFigureMEASureCTLECmd:
					{
						var flag = Convert.ToBoolean(argument.Param1);
						// Zero turns CTLE off and any non-zero Param1 turns it on; only CanNotSet
						// is reported.
						var ret = argument.Presenter.UpdateCTLEEnabled(argument.ChannelType, flag);
						switch (ret.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCTLEFILECmd:
					{
						// The CTLE file path comes from ParamString; NotExists becomes a parameter
						// error.
						var ret = argument.Presenter.UpdateCTLEFile(argument.ParamString);
						switch (ret)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCTLEFILEQry:
					// The stored CTLE file name goes through CreateResponseString for the reply.
					output.QueryRespose = CreateResponseString(argument.Presenter.Model.Data.CTLEFileName);
					break;
				case CommandNumbers.CONFigureMEASureCONVolveChannelCmd:
				case CommandNumbers.CONFigureMEASureCONVolveALLCmd:
				case CommandNumbers.CONFigureMEASureCONVolveCmd:
					{
						var flag = Convert.ToBoolean(argument.Param1);
						// Zero turns de-embedding off and any non-zero Param1 turns it on; only
						// CanNotSet is reported.
						var ret = argument.Presenter.UpdateDeEmbeddingEnabled(argument.ChannelType, flag);
						switch (ret.ErrorSummary)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolveFILECmd:
					{
						// CommandArg1 selects the de-embedding slot and ParamString the file;
						// NotExists becomes a parameter error.
						var ret = argument.Presenter.UpdateDeEmbeddingFile(argument.ParamString, (Scope.DeEmbeddingNumber)argument.CommandArg1);
						switch (ret)
						{
							case ScopeError.CanNotSet:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
							case ScopeError.NotExists:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
								break;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolveFILEQry:
					{
						// Reads the file name of the slot given by CommandArg1.
						var output2 = argument.Presenter.Model.Data[(Scope.DeEmbeddingNumber)argument.CommandArg1].DeEmbeddingFileName;
						output.QueryRespose = CreateResponseString(output2);
						break;
					}
				case CommandNumbers.CONFigureMEASureCONVolveMODECmd:
					{
						// Param1 is cast to the de-embedding mode for the slot given by
						// CommandArg1; only CanNotSet is reported.
						var ret = argument.Presenter.UpdateDeEmbeddingMode((Scope.DeEmbeddingMode)argument.Param1, (Scope.DeEmbeddingNumber)argument.CommandArg1);
						if (ret == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolveMODEQry:
					{
						var output2 = argument.Presenter.Model.Data[(Scope.DeEmbeddingNumber)argument.CommandArg1].DeEmbeddingMode;
						// Embedding answers EMBedding and every other mode answers DEMBedding.
						if (output2 == Scope.DeEmbeddingMode.Embedding)
						{
							output.QueryRespose = "EMBedding";
						}
						else
						{
							output.QueryRespose = "DEMBedding";
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolvePORDerCmd:
					{
						// Param1 goes through int before the PortNumbering cast; only CanNotSet is
						// reported.
						var ret = argument.Presenter.UpdatePortNumbering((DeEmbedding.PortNumbering)(int)argument.Param1, (Scope.DeEmbeddingNumber)argument.CommandArg1);
						if (ret == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolvePORDerQry:
					{
						var output2 = argument.Presenter.Model.Data[(Scope.DeEmbeddingNumber)argument.CommandArg1].PortNumberingID;
						// The slot's PortNumberingID is looked up as a parameter and its text is
						// appended to PORDer.
						output.QueryRespose = "PORDer" + argument.Presenter.Model.Data.GetParameter(output2).ToString();
						break;
					}
				case CommandNumbers.CONFigureMEASureCONVolveFMODelCmd:
					{
						var flag = Convert.ToBoolean(argument.Param1);
						// Zero turns S-parameter flipping off and any non-zero Param1 turns it on,
						// for the slot in CommandArg1.
						var ret = argument.Presenter.UpdateFlipSParameter(flag, (Scope.DeEmbeddingNumber)argument.CommandArg1);
						if (ret == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolveFMODelQry:
					{
						var output2 = argument.Presenter.Model.Data[(Scope.DeEmbeddingNumber)argument.CommandArg1].FlipSParameter;
						// Answers "0" when flipping is off and "1" when it is on.
						output.QueryRespose = output2 == false ? "0" : "1";
						break;
					}
				case CommandNumbers.CONFigureMEASureCONVolveAFILterCmd:
					{
						var flag = Convert.ToBoolean(argument.Param1);
						// The antialiasing filter setting is model-wide and takes no slot
						// argument.
						var ret = argument.Presenter.UpdateAntialiasingFilter(flag);
						if (ret == ScopeError.CanNotSet)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
						}
					}
					break;
				case CommandNumbers.CONFigureMEASureCONVolveAFILterQry:
					{
						var output2 = argument.Presenter.Model.Data.AntialiasingFilter;
						// Answers "0" when the filter is off and "1" when it is on.
						output.QueryRespose = output2 == false ? "0" : "1";
						break;
					}
				case CommandNumbers.AVERagingChannelCmd:
				case CommandNumbers.AVERagingALLCmd:
				case CommandNumbers.AVERagingCmd:
					{
						var turnON = Convert.ToBoolean(argument.Param1);
						// Zero turns averaging off and any non-zero Param1 turns it on; only
						// SettingConflict is reported.
						var ret = argument.Presenter.UpdateAveragingEnabled(argument.ChannelType, turnON);
						switch (ret.ErrorSummary)
						{
							case ScopeError.SettingConflict:
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
								break;
						}
					}
					break;
				case CommandNumbers.CALibrateWAVLengthSTOReChannelCmd:
					// Writes the addressed channel's optical correction to a file; the return is
					// not inspected.
					argument.Presenter.WriteOpticalCorrectionToFile(argument.Channel);
					break;
				case CommandNumbers.CALibrateWAVLengthFACToryRESetChannelCmd:
					// Reloads the addressed channel's optical correction from ROM; the return is
					// not inspected.
					argument.Presenter.LoadOpticalCorrectionFromROM(argument.Channel);
					break;
				case CommandNumbers.CONFigureFSAMplingCmd:
					{
						// Param1 is turned into a sampling rate by ConvertToFastSampling, and the
						// result's integer value is validated against the SamplingRateType
						// parameter.
						var rate = Scope.ConvertToFastSampling((int)argument.Param1);
						if (argument.Presenter.Model.Data.GetParameter(ScopeParameterID.SamplingRateType).IsValidValue((int)rate) == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var retVal = argument.Presenter.UpdateSamplingRateType(rate);
							// Only CanNotSet is reported for the sampling rate update.
							if (retVal == ScopeError.CanNotSet)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SETTINGCONFLICT;
							}
						}
						break;
					}
				case CommandNumbers.CALibrationCORRection60GDBGADCCmd:
					// Exactly one parameter is required; Count other than 1 is a parameter error
					// before Param1 is read.
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// Zero turns ADC debug mode off and any other value turns it on.
						argument.Presenter.AdjustmentDialog60G.UpdateADCDebugMode((argument.Param1 == 0) ? false : true);
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGPORTCmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// Same one-parameter rule; zero turns port select mode off and any other
						// value turns it on.
						argument.Presenter.AdjustmentDialog60G.UpdateADCPortSelectMode((argument.Param1 == 0) ? false : true);
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGPORTChannelCmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// Param1 is one-based: 1 and 2 become port values 0 and 1, and anything
						// else is a parameter error.
						var port = (int)argument.Param1 - 1;
						if ((port < 0) || (1 < port))
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// Only channels A and B take a port here; other channels give an
							// undefined-header error.
							switch (argument.Channel)
							{
								case Scope.Channel.A:
									argument.Presenter.AdjustmentDialog60G.UpdateADCPortChA((Scope.Port)port);
									break;
								case Scope.Channel.B:
									argument.Presenter.AdjustmentDialog60G.UpdateADCPortChB((Scope.Port)port);
									break;
								default:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_UNDEFINEDHEADER;
									break;
							}
						}
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGBIASCmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// Zero turns bias debug mode off and any other value turns it on.
						argument.Presenter.AdjustmentDialog60G.UpdateBiasDebugMode((argument.Param1 == 0) ? false : true);
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGVG1PCmd:
				case CommandNumbers.CALibrationCORRection60GDBGVG1MCmd:
				case CommandNumbers.CALibrationCORRection60GDBGVG2PCmd:
				case CommandNumbers.CALibrationCORRection60GDBGVG2MCmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// The four bias commands share one IsValidBias check and then call the
						// setter that matches the command number.
						var value = (int)argument.Param1;
						if (AdjustmentDialogBase.IsValidBias(value) == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							switch (argument.CommandNumber)
							{
								case RemoteCommands.CommandNumbers.CALibrationCORRection60GDBGVG1PCmd:
									argument.Presenter.AdjustmentDialog60G.UpdateVG1P(value);
									break;
								case RemoteCommands.CommandNumbers.CALibrationCORRection60GDBGVG1MCmd:
									argument.Presenter.AdjustmentDialog60G.UpdateVG1M(value);
									break;
								case RemoteCommands.CommandNumbers.CALibrationCORRection60GDBGVG2PCmd:
									argument.Presenter.AdjustmentDialog60G.UpdateVG2P(value);
									break;
								case RemoteCommands.CommandNumbers.CALibrationCORRection60GDBGVG2MCmd:
									argument.Presenter.AdjustmentDialog60G.UpdateVG2M(value);
									break;
								default:
									output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_UNDEFINEDHEADER;
									break;
							}
						}
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGSRDICmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// The value must pass IsValidSRDI before it is sent to the 60G adjustment
						// dialog.
						var param = (int)argument.Param1;
						if (AdjustmentDialogBase.IsValidSRDI(param) == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.AdjustmentDialog60G.UpdateSRDI(param);
						}
					}
					break;
				case CommandNumbers.CALibrationCORRection60GDBGNLTLCmd:
					if (argument.Count != 1)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
					}
					else
					{
						// Uses the same IsValidSRDI range check as the SRDI command before calling
						// UpdateNLTL.
						var param = (int)argument.Param1;
						if (AdjustmentDialogBase.IsValidSRDI(param) == false)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							argument.Presenter.AdjustmentDialog60G.UpdateNLTL(param);
						}
					}
					break;
				case CommandNumbers.CALibrationCORRectionDBGHWUPdateCmd:
				case CommandNumbers.CALibrationCORRection60GDBGHWUPdateCmd:
					// Both the standard and the 60G forms push the firmware parameters through the
					// same call.
					argument.Presenter.Model.Data.Firmware.UpdateParameters();
					break;
				case CommandNumbers.CORRection60GADJustCorrection60GHzNormalCmd:
				case CommandNumbers.CORRection60GADJustCorrectionSlewRateCmd:
					{
						// Same RAM write as the standard correction branch, but on
						// AdjustmentDialog60G. The slew-rate id writes "Param1,Param2" and other
						// ids write Param2 alone.
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						var readWriteArg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							string value = "";
							if (id == ScopeBoardInterface.CorrectionID.Scope_SlewRate)
							{
								value = $"{argument.Param1}{","}{argument.Param2}";
							}
							else
							{
								value = $"{argument.Param2}";
							}
							var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.SetRAMValue(id, readWriteArg, value);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
					}
					break;
				case CommandNumbers.CORRection60GADJustCorrectionStringCmd:
					{
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						char splitWord = '|';
						// ParamString must hold exactly one '|' separating the entry part from the
						// value text, as in the standard string command.
						var splited = argument.ParamString.Split(splitWord);
						if (splited.Length != 2)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
							break;
						}
						var readWriteArg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, splited[0]);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.SetRAMValue(id, readWriteArg, splited[1]);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustCorrectionOE40dBmCmd:
					{
						// Same read-modify-write of the first comma-separated field as the
						// standard OE 40dBm command, on the 60G correction model.
						var id = (ScopeBoardInterface.CorrectionID)argument.CommandArg1;
						var readWriteArg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteRAMRemoteArgList(id, argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							// input
							var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.GetRAMValue(id, readWriteArg, out string input);
							var splited = input.Split(',');
							if ((ret.Status == AdjustmentDialogBase.StatusType.Failure) || (splited == null) || (splited.Length == 0))
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
								// Leaves the case after a failed read, so nothing is written back.
								break;
							}
							splited[0] = argument.Param2.ToString();
							input = string.Join(",", splited);
							// output
							ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.SetRAMValue(id, readWriteArg, input);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustROMWRITeCmd:
					{
						// The ROM arguments come from ParamString; the write uses the 60G model's
						// current Timestamp.
						var readWriteArg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteROMRemoteArgValue(argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var stamp = argument.Presenter.AdjustmentDialog60G.ModelCorrection.Timestamp;
							var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.WriteROM(readWriteArg.Item1, readWriteArg.Item2, stamp);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustROMREADCmd:
					{
						// Reads the ROM range given by the parsed tuple; only a Failure status is
						// reported.
						var readWriteArg = argument.Presenter.AdjustmentDialog60G.ModelCorrection.CreateReadWriteROMRemoteArgValue(argument.ParamString);
						if (readWriteArg == null)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_PARAMERROR;
						}
						else
						{
							var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.ReadROM(readWriteArg.Item1, readWriteArg.Item2);
							if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
							{
								output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
							}
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustFILETXTOPENChannelCmd:
					{
						var channel = argument.Channel;
						// Opens the text correction file for the addressed channel on the 60G
						// model, passing false as the flag.
						var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.FileOpenTxt(argument.ParamString, false, channel);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustFILEXMLOPENCmd:
					{
						// Opens the filter XML on the 60G model; a Failure status becomes a system
						// error.
						var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.FileOpenFilterXml(argument.ParamString);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustFILETXTSAVECmd:
					{
						// Saves the 60G corrections to the text file named in ParamString.
						var ret = argument.Presenter.AdjustmentDialog60G.ModelCorrection.FileSaveTxt(argument.ParamString);
						if (ret.Status == AdjustmentDialogBase.StatusType.Failure)
						{
							output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
						}
						break;
					}
				case CommandNumbers.CORRection60GADJustTIMEUPDateCmd:
					// As in the standard form, success is judged from the model's Status after
					// UpdateTimestamp.
					argument.Presenter.AdjustmentDialog60G.ModelCorrection.UpdateTimestamp();
					if (argument.Presenter.AdjustmentDialog60G.ModelCorrection.Status.Status == AdjustmentDialogBase.StatusType.Failure)
					{
						output.ErrorCode = AppMngWrapper.AMReturnCodes.AM_ERR_RM_SYSTEMERROR;
					}
					break;
				case CommandNumbers.CORRection60GADJustREADSAMPlerCmd:
					// Reading 60G sampler and optical corrections returns no status, so these
					// commands always report success.
					argument.Presenter.AdjustmentDialog60G.ModelCorrection.ReadSamplerCorrections();
					break;
				case CommandNumbers.CORRection60GADJustREADOPTicalCmd:
					argument.Presenter.AdjustmentDialog60G.ModelCorrection.ReadOpticalCorrections();
					break;
				default:
					{
						// RemoteCommandResult.Empty is a shared sentinel and is compared by
						// reference, so a new result with the same contents is not taken as Empty.
						var queryOutput = RemoteCommandResult.Empty;
						if (argument.ChannelType != Scope.ChannelType.ALL)
						{
							// For a single channel the query handler's result is returned directly
							// unless it is the Empty sentinel.
							queryOutput = RunRemoteCommandQuery(argument);
							if (!ReferenceEquals(queryOutput, RemoteCommandResult.Empty))
							{
								return queryOutput;
							}
						}
						else
						{
							// For ALL the query runs once per channel in AllChannelList and the
							// replies are joined with commas; for example three channels answering
							// 1, 0 and 1 give "1,0,1".
							var isFirst = true;
							var ok = true;
							foreach (var channel in argument.AllChannelList)
							{
								// argument is changed in place, so after the loop Channel holds
								// the last channel tried.
								argument.Channel = channel;
								queryOutput = RunRemoteCommandQuery(argument);
								if (ReferenceEquals(queryOutput, RemoteCommandResult.Empty))
								{
									// One channel returning Empty stops the loop, and the command
									// is handed to RunOldRemoteCommand.
									ok = false;
									break;
								}
								if (isFirst)
								{
									output.QueryRespose = queryOutput.QueryRespose;
								}
								else
								{
									output.QueryRespose = output.QueryRespose + "," + queryOutput.QueryRespose;
								}
								isFirst = false;
							}
							if (ok && isFirst)
							{
								// An empty channel list leaves isFirst true and answers N/A.
								output.QueryRespose = @"N/A";
							}
							if (ok)
							{
								// The returned ErrorCode is the last channel's, so an error from
								// an earlier channel is not carried forward.
								output.ErrorCode = queryOutput.ErrorCode;
								return output;
							}
						}
						// Reached when the query handler returned Empty, for a single channel or
						// for any channel of ALL.
						return RunOldRemoteCommand(argument);
					}
			}
			// Every case handled inside the switch returns the shared output built above.
			return output;
		}
	}
}
