/*
 * Translates numbered remote commands and their numeric or string parameters into presenter calls
 * or model reads, all inside one large switch. Setting commands (the Cmd numbers) mostly check
 * their parameters against fixed bounds or model limits, then call a presenter Update or Run
 * method. Queries (the Qry numbers) format model values into the Response text, and the binary
 * trace query fills ResponseBytes instead. The switch body is a delegate that captures retval,
 * Response and ResponseBytes, and it runs once while the RemoteCommandResult is built, so its
 * writes are in place before those fields are read. Trace queries share state with the measurement
 * side through per-channel queues, locking each dequeue, and keep the last binary trace per
 * channel in TraceDataChannelResultBytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using static ApplicationWaveForm.AppMngWrapper;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    internal partial class RemoteCommands
    {
        /// <summary>
        /// Returns the error code as AMReturnCodes, with 0 when no case rejected the input and a
        /// negative value otherwise, together with the query text and binary bytes produced by the
        /// case for argument.CommandNumber. Command numbers with no case here, and the many cases
        /// that only break, yield 0 with an empty response.
        /// </summary>
        private static RemoteCommandResult RunOldRemoteCommand(RemoteCommandArgument argument)
        {
            // Captured by the delegate below. A rejecting case stores a negative value here and
            // breaks, and the value is returned at the end of the delegate. A few cases return a
            // code directly instead, which has the same effect because nothing runs after the
            // switch.
            var retval = 0; // 0:success, minus value:error
            // Queries assign text here. Commands leave it empty, and so do queries whose switch on
            // a model value finds no matching label.
            var Response = string.Empty;
            // Only the per-channel binary trace query assigns this; every other case leaves it
            // null.
            byte[] ResponseBytes = null;
            // The switch lives in a delegate so any case can leave at once with return. The
            // delegate is called exactly once, inside the object initializer at the end of the
            // method.
            Func<int> func = delegate
            {
                var result = argument.WaveFormResult;
                // Several cases branch on count to choose between forms of one command: no
                // parameter versus one for autoscale, exactly one for the debug commands, and two
                // versus three for run/stop and labels.
                var count = argument.Count;
                // param1 is a local copy of a numeric value, so cases that convert it from
                // picoseconds to UI in place leave argument.Param1 unchanged for the caller.
                var param1 = argument.Param1;
                var param2 = argument.Param2;
                var param3 = argument.Param3;
                var presenter = argument.Presenter;
                // Each case either validates and applies a setting or fills Response. A case that
                // fails a check sets retval and breaks out of its block, so the later steps of
                // that case do not run.
                switch (argument.CommandNumber)
                {
                    // Both autoscale numbers share this branch. With no parameter the full
                    // autoscale runs; otherwise param1 0, 1 or 2 picks both scales, Y only or X
                    // only, so param1 = 1 runs YScale. Any other param1, such as 3 or 0.5, sets
                    // -220 and no scaling happens.
                    case CommandNumbers.AG_AUToscaleCmd:
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleCmd:
                        {
                            // count 0 is tested first, so param1 is ignored when the command came
                            // without a parameter.
                            if (count == 0)
                                presenter.RunAutoScale(AutoScaleType.Full);
                            else if (param1 == 0)
                                presenter.RunAutoScale(AutoScaleType.BothScales);
                            else if (param1 == 1)
                                presenter.RunAutoScale(AutoScaleType.YScale);
                            else if (param1 == 2)
                                presenter.RunAutoScale(AutoScaleType.XScale);
                            else
                                retval = -220;
                            break;
                        }
                    // Only ScopeError.SettingConflict from the presenter becomes -221; any other
                    // error value it returns is reported as success.
                    case CommandNumbers.CALCulateMARKerAOFFCmd:
                        {
                            if (presenter.UpdateAllMarkerEnabled(false) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    // Mirror of the case above with true, turning every marker on through one
                    // presenter call, with the same single conflict check.
                    case CommandNumbers.CALCulateMARKerCENTerCmd:
                        {
                            if (presenter.UpdateAllMarkerEnabled(true) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    // Any nonzero param1 enables X1, so 0.5 or -1 both count as on. The X2, Y1 and
                    // Y2 enable commands below use the same rule and the same SettingConflict
                    // check.
                    case CommandNumbers.CALCulateMARKerX1Cmd:
                        {
                            if (presenter.UpdateMarkerEnabledX1(param1 != 0) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    // Enable queries answer with the model flag as "1" or "0" and do not look at
                    // any channel.
                    case CommandNumbers.CALCulateMARKerX1Qry:
                        {
                            Response = presenter.Model.Data.MarkerEnabledX1 ? "1" : "0";
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerX2Cmd:
                        {
                            if (presenter.UpdateMarkerEnabledX2(param1 != 0) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerX2Qry:
                        {
                            Response = presenter.Model.Data.MarkerEnabledX2 ? "1" : "0";
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerY1Cmd:
                        {
                            if (presenter.UpdateMarkerEnabledY1(param1 != 0) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerY1Qry:
                        {
                            Response = presenter.Model.Data.MarkerEnabledY1 ? "1" : "0";
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerY2Cmd:
                        {
                            if (presenter.UpdateMarkerEnabledY2(param1 != 0) == ScopeError.SettingConflict)
                                retval = -221;
                            break;
                        }
                    case CommandNumbers.CALCulateMARKerY2Qry:
                        {
                            Response = presenter.Model.Data.MarkerEnabledY2 ? "1" : "0";
                            break;
                        }
                    // Moves marker X1. The marker must already be enabled, giving -221 before the
                    // value is examined. In time units the value arrives in picoseconds and is
                    // converted to UI before the range check, so the bound is applied in UI in
                    // both unit modes.
                    case CommandNumbers.CALCulateMARKerLOCationX1Cmd:
                        {
                            if (!presenter.Model.Data.MarkerEnabledX1)
                            {
                                retval = -221;
                                break;
                            }
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                // With P = ClockFrequency * 10 * ClockFrequencyMultiplier, UI = ps
                                // * P / 1e12; for example P = 1e10 turns 50 ps into 0.5 UI. The
                                // location query below applies the inverse formula.
                                param1 = param1 * (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier) / 1000000000000;
                            }
                            // The accepted range runs from 0 up to 16777215 plus the current
                            // BitScale, so a larger BitScale raises the upper limit by the same
                            // amount.
                            if (param1 < 0 || param1 > 16777215 + presenter.Model.Data.BitScale)
                            {
                                retval = -220;
                                break;
                            }
                            // The converted UI value is what reaches the presenter, whichever unit
                            // the command was given in.
                            presenter.UpdateMarkerX1(param1);
                            break;
                        }
                    // Reports N/A while X1 is off. In time units MarkerX1 is turned back into
                    // picoseconds and rounded to a whole number: 0.5 UI with P = 1e10 gives 0.5 *
                    // 1e12 / 1e10 = 50, sent as "50".
                    case CommandNumbers.CALCulateMARKerLOCationX1Qry:
                        {
                            if (!presenter.Model.Data.MarkerEnabledX1)
                            {
                                Response = "N/A";
                                break;
                            }
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var value = presenter.Model.Data.MarkerX1 * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                Response = value.ToString("0");
                            }
                            else
                            {
                                // In UI units the stored marker value is sent with three decimals,
                                // for example 0.5 becomes "0.500".
                                Response = presenter.Model.Data.MarkerX1.ToString("0.000");
                            }
                            break;
                        }
                    // Same enable check, picosecond conversion and range as the X1 location
                    // command, applied to marker X2 and its own enable flag.
                    case CommandNumbers.CALCulateMARKerLOCationX2Cmd:
                        {
                            if (!presenter.Model.Data.MarkerEnabledX2)
                            {
                                retval = -221;
                                break;
                            }
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                param1 = param1 * (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier) / 1000000000000;
                            }
                            if (param1 < 0 || param1 > 16777215 + presenter.Model.Data.BitScale)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMarkerX2(param1);
                            break;
                        }
                    // Same formatting as the X1 location query, reading MarkerX2; N/A while X2 is
                    // off.
                    case CommandNumbers.CALCulateMARKerLOCationX2Qry:
                        {
                            if (!presenter.Model.Data.MarkerEnabledX2)
                            {
                                Response = "N/A";
                                break;
                            }
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var value = presenter.Model.Data.MarkerX2 * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                Response = value.ToString("0");
                            }
                            else
                            {
                                Response = presenter.Model.Data.MarkerX2.ToString("0.000");
                            }
                            break;
                        }
                    // Needs both X markers on, else N/A. The result is X1 minus X2, so it is
                    // negative when X2 holds the larger value. In time units each marker is
                    // converted to picoseconds before subtracting: 0.5 UI and 0.2 UI with P = 1e10
                    // give 50 − 20 = "30".
                    case CommandNumbers.CALCulateMARKerLOCationXDELtaQry:
                        {
                            if (!presenter.Model.Data.MarkerEnabledX1 || !presenter.Model.Data.MarkerEnabledX2)
                            {
                                Response = "N/A";
                                break;
                            }
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var x1 = presenter.Model.Data.MarkerX1 * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                var x2 = presenter.Model.Data.MarkerX2 * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                Response = (x1 - x2).ToString("0");
                            }
                            else
                            {
                                // In UI units the raw difference is sent with three decimals, e.g.
                                // 0.5 − 0.2 gives "0.300".
                                Response = (presenter.Model.Data.MarkerX1 - presenter.Model.Data.MarkerX2).ToString("0.000");
                            }
                            break;
                        }
                    // Sets marker Y1 for one channel. Marker Y1 must be on and the channel both
                    // enabled and existing; otherwise -221 is set and no range check happens.
                    case CommandNumbers.CALCulateMARKerLOCationChannelY1Cmd:
                        {
                            if (!presenter.Model.Data.MarkerEnabledY1 || !presenter.Model.Data[argument.Channel].Enabled || !presenter.Model.Data[argument.Channel].Exist)
                            {
                                retval = -221;
                                break;
                            }
                            // Accepts values up to 0.005 beyond either edge of the span YTop −
                            // YRange .. YTop. With YTop 100 and YRange 200 anything from −100.005
                            // to 100.005 passes, while 100.01 gives -220.
                            if (param1 - 0.005 > presenter.Model[argument.Channel].YTop || param1 + 0.005 < presenter.Model[argument.Channel].YTop - presenter.Model[argument.Channel].YRange)
                            {
                                retval = -220;
                                break;
                            }
                            // The value is passed as given, including any part inside the 0.005
                            // slack beyond the edges.
                            presenter.UpdateMarkerY1(argument.Channel, param1);
                            break;
                        }
                    // Returns the channel's MarkerY1 with two decimals, or N/A when marker Y1 is
                    // off or the channel is disabled or absent.
                    case CommandNumbers.CALCulateMARKerLOCationChannelY1Qry:
                        {
                            if (presenter.Model.Data.MarkerEnabledY1 && presenter.Model.Data[argument.Channel].Enabled && presenter.Model.Data[argument.Channel].Exist)
                            {
                                Response = presenter.Model[argument.Channel].MarkerY1.ToString("0.00");
                            }
                            else
                            {
                                Response = "N/A";
                            }
                            break;
                        }
                    // Same rules and the same 0.005 slack as the Y1 location command, for marker
                    // Y2 and its enable flag.
                    case CommandNumbers.CALCulateMARKerLOCationChannelY2Cmd:
                        {
                            if (!presenter.Model.Data.MarkerEnabledY2 || !presenter.Model.Data[argument.Channel].Enabled || !presenter.Model.Data[argument.Channel].Exist)
                            {
                                retval = -221;
                                break;
                            }
                            if (param1 - 0.005 > presenter.Model[argument.Channel].YTop || param1 + 0.005 < presenter.Model[argument.Channel].YTop - presenter.Model[argument.Channel].YRange)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMarkerY2(argument.Channel, param1);
                            break;
                        }
                    // Same conditions and formatting as the Y1 query, reading the channel's
                    // MarkerY2.
                    case CommandNumbers.CALCulateMARKerLOCationChannelY2Qry:
                        {
                            if (presenter.Model.Data.MarkerEnabledY2 && presenter.Model.Data[argument.Channel].Enabled && presenter.Model.Data[argument.Channel].Exist)
                            {
                                Response = presenter.Model[argument.Channel].MarkerY2.ToString("0.00");
                            }
                            else
                            {
                                Response = "N/A";
                            }
                            break;
                        }
                    // Unlike the Y1 and Y2 queries, the delta is rebuilt from the model-wide pixel
                    // positions MarkerY1Pixel and MarkerY2Pixel using this channel's YTop and
                    // YRange, so it needs both Y markers on plus an enabled, existing channel.
                    case CommandNumbers.CALCulateMARKerLOCationChannelYDELtaQry:
                        {
                            if (presenter.Model.Data.MarkerEnabledY1 && presenter.Model.Data.MarkerEnabledY2 && presenter.Model.Data[argument.Channel].Enabled && presenter.Model.Data[argument.Channel].Exist)
                            {
                                var yTop = presenter.Model[argument.Channel].YTop;
                                var yRange = presenter.Model[argument.Channel].YRange;
                                // pixelsPerUnit maps the sampling height onto the channel's Y
                                // span: with a Height of 500 and YRange 100 it is 5, so a marker
                                // 50 pixels down reads YTop − 10.
                                var pixelsPerUnit = SamplingDataSize.Height / yRange;
                                var y1 = yTop - presenter.Model.Data.MarkerY1Pixel / pixelsPerUnit;
                                var y2 = yTop - presenter.Model.Data.MarkerY2Pixel / pixelsPerUnit;
                                // Y1 minus Y2 with two decimals; pixels 50 and 150 at 5 per unit
                                // give (YTop − 10) − (YTop − 30) = "20.00".
                                Response = (y1 - y2).ToString("0.00");
                            }
                            else
                            {
                                Response = "N/A";
                            }
                            break;
                        }
                    // Channel math turns on for any nonzero param1. Here only ScopeError.CanNotSet
                    // maps to -221, unlike the marker commands, which test SettingConflict.
                    case CommandNumbers.CALCulateCHANnelMATHCmd:
                        {
                            if (presenter.UpdateChannelMathEnabled(param1 != 0) == ScopeError.CanNotSet)
                                retval = -221;
                            break;
                        }
                    case CommandNumbers.CALCulateCHANnelMATHQry:
                        {
                            Response = presenter.Model.Data.ChannelMathEnabled ? "1" : "0";
                            break;
                        }
                    // param1 is truncated to int, so 1.7 selects case 1 and −0.5 selects case 0.
                    // Values 0, 1 and 2 pick Ch1+Ch2, Ch2−Ch1 and Ch1−Ch2, and each valid choice
                    // also refreshes the amplitude dialog; anything else truncating outside 0..2
                    // gives -220.
                    case CommandNumbers.CALCulateCHANnelMATHDEFineCmd:
                        {
                            var item = (int)param1;
                            switch (item)
                            {
                                case 0:
                                    presenter.UpdateChannelMathCalculationType(ChannelMathCalculationType.Ch1PlusCh2);
                                    presenter.AmplitudeDialog.UpdateView();
                                    break;
                                case 1:
                                    presenter.UpdateChannelMathCalculationType(ChannelMathCalculationType.Ch2MinusCh1);
                                    presenter.AmplitudeDialog.UpdateView();
                                    break;
                                case 2:
                                    presenter.UpdateChannelMathCalculationType(ChannelMathCalculationType.Ch1MinusCh2);
                                    presenter.AmplitudeDialog.UpdateView();
                                    break;
                                default:
                                    retval = -220;
                                    break;
                            }
                            break;
                        }
                    case CommandNumbers.CALCulateCHANnelMATHDEFineQry:
                        {
                            // Reverse of the mapping above; a calculation type outside the three
                            // listed leaves Response empty and the code at 0.
                            var ch = presenter.Model.Data.ChannelMathCalculationType;
                            switch (ch)
                            {
                                case ChannelMathCalculationType.Ch1PlusCh2:
                                    Response = "0";
                                    break;
                                case ChannelMathCalculationType.Ch2MinusCh1:
                                    Response = "1";
                                    break;
                                case ChannelMathCalculationType.Ch1MinusCh2:
                                    Response = "2";
                                    break;
                            }
                            break;
                        }
                    // Clears every channel's display with no preconditions. The ALL and
                    // per-channel clear commands below refuse with -221 while channel math is on.
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarCmd:
                        {
                            result.ClearDisplay(Channels.AllChannels);
                            break;
                        }
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarALLCmd:
                        {
                            if (presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -221;
                                break;
                            }
                            result.ClearDisplay(Channels.AllChannels);
                            break;
                        }
                    case CommandNumbers.DISPlayWINDowGRAPhicsCLEarChannelCmd:
                        {
                            if (presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -221;
                                break;
                            }
                            // Only the named channel's display is cleared.
                            result.ClearDisplay(argument.Channel);
                            break;
                        }
                    // Run/stop for all channels. param1 0 means run and any other value stop.
                    // Extra parameters are only valid together with run, and then select an
                    // autoscale form instead of a plain start.
                    case CommandNumbers.SENSeSAMPlingSTATusCmd:
                    case CommandNumbers.SENSeSAMPlingSTATusALLCmd:
                        {
                            // A stop request (param1 1) with extra parameters is refused with -220
                            // before any model state is examined.
                            if ((argument.Count > 1) && ((int)argument.Param1 == 1))
                            {
                                retval = -220;
                                break;
                            }
                            // Only the ALL form refuses while channel math is on; the plain form
                            // continues to the next check.
                            if ((presenter.Model.Data.ChannelMathEnabled) && (argument.CommandNumber == CommandNumbers.SENSeSAMPlingSTATusALLCmd))
                            {
                                retval = -221;
                                break;
                            }
                            // Neither form acts when no input is enabled, whatever param1 asks,
                            // and -221 is returned.
                            if (!presenter.Model.Data.AnyInputsEnabled)
                            {
                                retval = -221;
                                break;
                            }
                            // Autoscale forms are refused under channel math or pattern search.
                            // With exactly two parameters the autoscale task covers both scales on
                            // all channels; with three or more the sampling-calculate variant
                            // runs. Both calls wait for completion before the response is
                            // returned.
                            if ((argument.Count > 1) && ((int)argument.Param1 == 0))
                            {
                                if (presenter.Model.Data.ChannelMathEnabled || presenter.Model.Data.PatternSearchEnable)
                                {
                                    retval = -221;
                                    break;
                                }
                                if (argument.Count == 2)
                                {
                                    presenter.RunAutoScaleTask(Channels.AllChannels, AutoScaleType.BothScales, TaskWaitType.WaitCompleted, TaskCompleteType.Run);
                                }
                                else
                                {
                                    // Only ScopeError.CanNotSet from the sampling calculation
                                    // becomes -221; any other result counts as success.
                                    if (ScopeError.CanNotSet == presenter.RunAutoScaleSamplingCalculate(Channels.AllChannels, ChannelType.ALL, TaskWaitType.WaitCompleted))
                                    {
                                        retval = -221;
                                    }
                                }
                                break;
                            }
                            // Plain run/stop. Run first stops a measurement or jitter task already
                            // in progress, so a run request restarts rather than continues; any
                            // nonzero param1 stops.
                            if ((int)argument.Param1 == 0)
                            {
                                if (presenter.Model.Running || presenter.Model.Data.JitterProcTaskRunning)
                                    presenter.StopMeasurementSelect();

                                presenter.StartMeasurementSelect();
                            }
                            else
                                presenter.StopMeasurementSelect();
                            break;
                        }
                    // Per-channel run/stop. It applies the same stop-with-extras rejection, then
                    // returns -221 under channel math or when the channel is disabled.
                    case CommandNumbers.SENSeSAMPlingSTATusChannelCmd:
                        {
                            if ((argument.Count > 1) && ((int)argument.Param1 == 1))
                            {
                                retval = -220;
                                break;
                            }
                            if (presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -221;
                                break;
                            }
                            if (!presenter.Model.Data[argument.Channel].Enabled)
                            {
                                retval = -221;
                                break;
                            }
                            // Exactly two parameters with run autoscales this channel on both
                            // scales; exactly three runs the sampling-calculate autoscale for
                            // argument.ChannelType. Four or more parameters with run fall through
                            // to the plain run path below.
                            if ((argument.Count == 2) && ((int)argument.Param1 == 0))
                            {
                                presenter.RunAutoScaleTask(argument.Channel.ToChannels(), AutoScaleType.BothScales, TaskWaitType.WaitCompleted, TaskCompleteType.Run);
                                break;
                            }
                            if ((argument.Count == 3) && ((int)argument.Param1 == 0))
                            {
                                // As in the all-channel form, only CanNotSet from the sampling
                                // calculation becomes -221.
                                if (ScopeError.CanNotSet == presenter.RunAutoScaleSamplingCalculate(argument.Channel.ToChannels(), argument.ChannelType, TaskWaitType.WaitCompleted))
                                {
                                    retval = -221;
                                }
                                break;
                            }
                            // Run on a channel that is already running clears its display through
                            // ParamChanged_ClearDisplay instead of stopping and starting it. Stop
                            // acts only if the channel is running, so stopping an idle channel
                            // returns success without a call.
                            if ((int)argument.Param1 == 0)
                            {
                                if (presenter.Model[argument.Channel].Running)
                                    presenter.ScopeMainView.ParamChanged_ClearDisplay(argument.Channel.ToChannels());
                                else
                                    presenter.StartMeasurement(argument.Channel.ToChannels());
                            }
                            else if (presenter.Model[argument.Channel].Running)
                                presenter.StopMeasurement(argument.Channel.ToChannels());
                            break;
                        }
                    // Three query numbers share this branch and answer RUN or HOLD. In
                    // pattern-search mode only the advanced jitter flag counts, whatever channel
                    // was named.
                    case CommandNumbers.SENSeSAMPlingSTATusQry:
                    case CommandNumbers.SENSeSAMPlingSTATusChannelQry:
                    case CommandNumbers.SENSeSAMPlingSTATusALLQry:
                        {
                            if (presenter.Model.Data.PatternSearchEnable)
                            {
                                Response = presenter.Model.Data.AdvancedJitterRunning ? "RUN" : "HOLD";
                            }
                            else
                            {
                                // A channel counts as running when a background task is active on
                                // it, even while its model Running flag is false.
                                Func<Channel, bool> isRunning = delegate(Channel ch)
                                {
                                    return (presenter.IsBackgroundTaskRunning(ch) ? true : presenter.Model[ch].Running);
                                };
                                // For ALL, RUN is reported when at least one channel in
                                // AllChannelList is running; an empty list gives HOLD.
                                if (argument.ChannelType == ChannelType.ALL)
                                {
                                    var flag = false;
                                    foreach (var ch in argument.AllChannelList)
                                    {
                                        flag |= isRunning(ch);
                                    }
                                    Response = flag ? "RUN" : "HOLD";
                                }
                                else
                                {
                                    // Under channel math the query reports channel A, and this
                                    // overwrites argument.Channel on the shared argument object.
                                    if (argument.Presenter.Model.Data.ChannelMathEnabled)
                                        argument.Channel = Channel.A;

                                    Response = isRunning(argument.Channel) ? "RUN" : "HOLD";
                                }
                            }
                            break;
                        }
                    // These autoscale command forms are not handled: they return -113 and change
                    // nothing.
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleChannelCmd:
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleALLCmd:
                        {
                            retval = -113;
                            break;
                        }
                    // The autoscale status queries likewise return -113 with no text.
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleSTATusQry:
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleChannelSTATusQry:
                    case CommandNumbers.DISPlayWINDowSCALeAUTOscaleALLSTATusQry:
                        {
                            retval = -113;
                            break;
                        }
                    // The BitScale upper limit depends on the sampling mode. Eye allows 100 in
                    // fast sampling and 1000 otherwise, Pulse and PatternSearch 65535, CoherentEye
                    // 100; any other mode keeps the initial 100.
                    case CommandNumbers.DISPlayWINDowXSCALeBITsCmd:
                        {
                            var maxBitScale = 100.0;
                            switch (presenter.Model.Data.SamplingModeUI)
                            {
                                case SamplingModeUI.Eye:
                                    maxBitScale = presenter.Model.Data.FastSamplingMode ? 100 : 1000;
                                    break;
                                case SamplingModeUI.Pulse:
                                case SamplingModeUI.PatternSearch:
                                    maxBitScale = 65535;
                                    break;
                                case SamplingModeUI.CoherentEye:
                                    maxBitScale = 100;
                                    break;
                            }
                            // The lower limit is 1 in every mode. The ushort cast drops any
                            // fraction, so 12.9 sets 12.
                            if (param1 < 1 || param1 > maxBitScale)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateBitScale((ushort)param1);
                            break;
                        }
                    // Reports BitScale with default number formatting.
                    case CommandNumbers.DISPlayWINDowXSCALeBITsQry:
                        {
                            var bitScale = presenter.Model.Data.BitScale;
                            Response = bitScale.ToString();
                            break;
                        }
                    // Sets the X offset. UI input is used directly; time input is first converted
                    // to UI by the model.
                    case CommandNumbers.DISPlayWINDowXSCALeOFFSetsCmd:
                        {
                            double uIBitOffset;
                            if (presenter.Model.Data.TimeUnit == TimeUnit.UI)
                            {
                                uIBitOffset = param1;
                            }
                            else
                            {
                                uIBitOffset = presenter.Model.Data.ConvertToUI(param1);
                            }
                            // The window 0..32768 applies after conversion, so in time units the
                            // accepted picosecond range follows the clock settings.
                            if (uIBitOffset < 0 || uIBitOffset > 32768)
                            {
                                retval = -220;
                                break;
                            }
                            // In Pulse mode an offset equal to the current BitOffset only clears
                            // all displays, while a different one goes to UpdateBitOffset. In any
                            // other mode the offset is applied through UpdateDelayFromBitOffset.
                            if (presenter.Model.Data.SamplingModeUI == SamplingModeUI.Pulse)
                            {
                                if (presenter.Model.Data.BitOffset == uIBitOffset)
                                {
                                    result.ClearDisplay(Channels.AllChannels);
                                    break;
                                }
                                else
                                {
                                    presenter.UpdateBitOffset(uIBitOffset);
                                }
                                break;
                            }
                            presenter.UpdateDelayFromBitOffset(uIBitOffset);
                            break;
                        }
                    // Only Pulse mode reports a real offset: FirmwareBitOffsetToPS as a whole
                    // number in time units, or FirmwareBitOffset with two decimals in UI. Other
                    // modes answer a fixed zero, "0" or "0.00" by unit.
                    case CommandNumbers.DISPlayWINDowXSCALeOFFSetsQry:
                        {
                            if (presenter.Model.Data.SamplingModeUI == SamplingModeUI.Pulse)
                            {
                                if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                                {
                                    Response = presenter.Model.Data.FirmwareBitOffsetToPS.ToString("0");
                                    break;
                                }
                                else
                                {
                                    Response = presenter.Model.Data.FirmwareBitOffset.ToString("0.00");
                                }
                                break;
                            }
                            else
                            {
                                if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                                {
                                    Response = "0";
                                    break;
                                }
                                Response = "0.00";
                            }
                            break;
                        }
                    // The integer part of param1 picks the unit: 0 selects UI, and anything else,
                    // including 2 or −1, selects time.
                    case CommandNumbers.DISPlayWINDowXSCALeUNITCmd:
                        {
                            if ((int)param1 == 0)
                            {
                                presenter.UpdateTimeUnit(TimeUnit.UI);
                            }
                            else
                            {
                                presenter.UpdateTimeUnit(TimeUnit.Time);
                            }
                            break;
                        }
                    // Time units are reported as "PS", UI units as "UI".
                    case CommandNumbers.DISPlayWINDowXSCALeUNITQry:
                        {
                            Response = presenter.Model.Data.TimeUnit == TimeUnit.UI ? "UI" : "PS";
                            break;
                        }
                    // Sets a channel's vertical scale. The channel must exist (-221 otherwise);
                    // the value is checked against the channel's UIScaleMin..UIScaleMax in user
                    // units, then converted by ScopeCalculator to the internal scale before the
                    // update.
                    case CommandNumbers.DISPlayWINDowYSCALeDIVisionChannelCmd:
                        {
                            if (!presenter.Model.Data[argument.Channel].Exist)
                            {
                                retval = -221;
                                break;
                            }
                            var uIScaleMin = presenter.Model.Data[argument.Channel].UIScaleMin;
                            var uIScaleMax = presenter.Model.Data[argument.Channel].UIScaleMax;
                            if (param1 < uIScaleMin || param1 > uIScaleMax)
                            {
                                retval = -220;
                                break;
                            }
                            var scale = ScopeCalculator.ConvertFromUIScale(param1);
                            presenter.UpdateScale(argument.Channel, scale, false);

                            break;
                        }
                    // Channel vertical offset; the channel must exist, and the value is checked
                    // against ScaleOffsetMin..ScaleOffsetMax before conversion.
                    case CommandNumbers.DISPlayWINDowYSCALeOFFSetsChannelCmd:
                        {
                            if (!presenter.Model.Data[argument.Channel].Exist)
                            {
                                retval = -221;
                                break;
                            }
                            var scaleOffsetMin = presenter.Model.Data[argument.Channel].ScaleOffsetMin;
                            var scaleOffsetMax = presenter.Model.Data[argument.Channel].ScaleOffsetMax;
                            if (param1 < scaleOffsetMin || param1 > scaleOffsetMax)
                            {
                                retval = -220;
                                break;
                            }
                            // Convert.ToInt32 rounds to the nearest integer with ties going to the
                            // even one, so 2.5 sets 2 and 3.5 sets 4.
                            var offset = Convert.ToInt32(param1);
                            presenter.UpdateScaleOffset(argument.Channel, offset, false);
                            break;
                        }
                    // The range check runs before the enable check, and both failures give -220
                    // rather than -221.
                    case CommandNumbers.DISPlayWINDowYSCALeDIVisionCHMathCmd:
                        {
                            if (param1 < presenter.Model.Data.ChannelMathScaleMin || param1 > presenter.Model.Data.ChannelMathScaleMax)
                            {
                                retval = -220;
                                break;
                            }
                            if (!presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -220;
                                break;
                            }
                            // Truncates to one decimal and divides by 1000: 12.37 becomes
                            // (uint)123.7 = 123, then 0.0123.
                            var scale = (uint)(param1 * 10) / 10000.0;
                            presenter.UpdateChannelMathScale(scale);
                            break;
                        }
                    // Scales back by 1000 and formats with "#.0": 0.0123 reads "12.3", and a value
                    // below 1 loses its leading zero, so 0.0005 reads ".5".
                    case CommandNumbers.DISPlayWINDowYSCALeDIVisionCHMathQry:
                        {
                            Response = String.Format("{0:#.0}", (double)presenter.Model.ChannelMathScale * 1000);
                            break;
                        }
                    // Accepts the symmetric range −ChannelMathOffsetMax..ChannelMathOffsetMax,
                    // then, like the scale command, requires channel math to be on, with -220 for
                    // both failures.
                    case CommandNumbers.DISPlayWINDowYSCALeOFFSetsCHMathCmd:
                        {
                            var offsetMax = presenter.Model.Data.ChannelMathOffsetMax;
                            if ((param1 < -offsetMax) || (param1 > offsetMax))
                            {
                                retval = -220;
                                break;
                            }
                            if (!presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -220;
                                break;
                            }
                            // The int cast truncates toward zero before dividing by 10000, so
                            // −12.37 becomes −123 and then −0.0123.
                            var offset = (int)(param1 * 10) / 10000.0;
                            presenter.UpdateChannelMathOffset(offset);
                            break;
                        }
                    // Scales back by 1000 with one fixed decimal, so −0.0123 reads "-12.3".
                    case CommandNumbers.DISPlayWINDowYSCALeOFFSetsCHMathQry:
                        {
                            var value = (presenter.Model.ChannelMathOffset * 1000);
                            Response = String.Format("{0:F1}", value);
                            break;
                        }
                    // Scale/offset tracking is refused with -221 when channel A is electrical and
                    // channel B optical; otherwise any nonzero param1 enables it.
                    case CommandNumbers.DISPlayWINDowCHANnelBOTHCmd:
                        {
                            if ((presenter.Model.Data[Channel.A].ScopeInfo == ScopeInfo.Electrical) && (presenter.Model.Data[Channel.B].IsOptical == true))
                            {
                                retval = -221;
                                break;
                            }
                            presenter.UpdateScaleOffsetTrackingEnabled(param1 != 0);
                            break;
                        }
                    case CommandNumbers.DISPlayWINDowCHANnelBOTHQry:
                        {
                            Response = presenter.Model.Data.ScaleOffsetTrackingEnabled ? "1" : "0";
                            break;
                        }
                    // The hit count is truncated to a whole number and must lie in 1..999999999.
                    case CommandNumbers.SENSeSAMPlesJUDGeCmd:
                        {
                            var hitCount = (long)param1;
                            if (hitCount < 1 || hitCount > 999999999)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateHitCount(hitCount);
                            break;
                        }
                    case CommandNumbers.SENSeSAMPlesJUDGeQry:
                        {
                            var hitCount = presenter.Model.Data.HitCount;
                            Response = hitCount.ToString();
                            break;
                        }
                    // Only 0 and 1 after truncation are accepted, and they are cast straight to
                    // MarginType. The query answers "COUNt" for HitCount and "RATE" for any other
                    // type.
                    case CommandNumbers.SENSeSAMPlesJUDGeTYPECmd:
                        {
                            var marginType = (int)param1;
                            if (marginType < 0 || marginType > 1)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMaskMarginType((MarginType)marginType);
                            break;
                        }
                    case CommandNumbers.SENSeSAMPlesJUDGeTYPEQry:
                        {
                            Response = presenter.Model.Data.MaskMarginType == MarginType.HitCount ? "COUNt" : "RATE";
                            break;
                        }
                    // Builds the hit ratio mantissa × 10^−exponent. exponent is param1 + 1 and
                    // must end in 1..12, so param1 runs 0..11; with one parameter the mantissa is
                    // 1. Example: param1 5 and param2 2.37 give exponent 6 and mantissa 2.3,
                    // passed on as (2.3, −6).
                    case CommandNumbers.SENSeSAMPlesJUDGeRATECmd:
                        {
                            var exponent = (int)param1 + 1;
                            // param2 is converted to decimal, multiplied by 10 and truncated,
                            // keeping one decimal place; the result must lie in 1.0..9.0.
                            double mantissa = (count <= 1) ? 1 : (long)((decimal)param2 * 10) / 10d;
                            if (mantissa < 1.0 || mantissa > 9.0 || exponent < 1 || exponent > 12)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateHitRatio(mantissa, -exponent);
                            break;
                        }
                    // Reports the exponent without its sign and the mantissa with one decimal: a
                    // stored exponent of −6 with mantissa 2.3 reads "E_6,2.3".
                    case CommandNumbers.SENSeSAMPlesJUDGeRATEQry:
                        {
                            var hitRatioExponent = presenter.Model.Data.HitRatioExponent;
                            Response = string.Format("E_{0},{1:0.0}", Math.Abs(hitRatioExponent), presenter.Model.Data.HitRatioMantissa);
                            break;
                        }
                    // Takes no parameters and recenters the histogram through the presenter.
                    case CommandNumbers.SENSeHISTogramCENTerCmd:
                        {
                            presenter.UpdateHistogramCenter();
                            break;
                        }
                    // Histogram marker X1. In time units the picosecond value is checked against
                    // the parameter's UI limits converted to picoseconds, with the minimum rounded
                    // up and the maximum rounded down. It is then converted to UI with rounding.
                    case CommandNumbers.SENSeHISTogramX1Cmd:
                        {
                            double x1;
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var parameter = presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerX1);
                                if (param1 < presenter.Model.Data.ConvertToPSWithMath(parameter.GetMinDouble(), Math.Ceiling) || presenter.Model.Data.ConvertToPSWithMath(parameter.GetMaxDouble(), Math.Floor) < param1)
                                {
                                    retval = -220;
                                    break;
                                }
                                x1 = presenter.Model.Data.ConvertToUIWithRound(param1);
                            }
                            else
                            {
                                x1 = param1;
                            }
                            // The UI value is checked again by IsValidValue in both units, so UI
                            // input gets its only check here.
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerX1).IsValidValue(x1))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateHistogramX1UI(x1);
                            break;
                        }
                    // Picosecond values are sent as whole numbers and UI values with two decimals.
                    case CommandNumbers.SENSeHISTogramX1Qry:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                Response = presenter.Model.Data.HistogramX1ps.ToString("0");
                            }
                            else
                            {
                                Response = presenter.Model.Data.HistogramX1UI.ToString("0.00");
                            }
                            break;
                        }
                    // Same two-stage check and conversion as X1, against the HistogramMarkerX2
                    // parameter.
                    case CommandNumbers.SENSeHISTogramX2Cmd:
                        {
                            double x2;
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var parameter = presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerX2);
                                if (param1 < presenter.Model.Data.ConvertToPSWithMath(parameter.GetMinDouble(), Math.Ceiling) || presenter.Model.Data.ConvertToPSWithMath(parameter.GetMaxDouble(), Math.Floor) < param1)
                                {
                                    retval = -220;
                                    break;
                                }
                                x2 = presenter.Model.Data.ConvertToUIWithRound(param1);
                            }
                            else
                            {
                                x2 = param1;
                            }
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerX2).IsValidValue(x2))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateHistogramX2UI(x2);
                            break;
                        }
                    // Same formatting as the X1 query, reading the X2 values.
                    case CommandNumbers.SENSeHISTogramX2Qry:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                Response = presenter.Model.Data.HistogramX2ps.ToString("0");
                            }
                            else
                            {
                                Response = presenter.Model.Data.HistogramX2UI.ToString("0.00");
                            }
                            break;
                        }
                    // Out-of-range input is clamped rather than rejected: a value at or above the
                    // maximum becomes the maximum, at or below the minimum the minimum. It is then
                    // divided by 1000 before the update, so 700 with a maximum of 500 is passed on
                    // as 0.5.
                    case CommandNumbers.SENSeHISTogramY1Cmd:
                        {
                            var y1 = param1;
                            var parameter = presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerY1);
                            // If IsValidValue fails for a value lying between the limits, neither
                            // branch applies and it is passed on unchanged.
                            if (!parameter.IsValidValue(param1))
                            {
                                if (y1 >= parameter.GetMaxDouble())
                                    y1 = parameter.GetMaxDouble();
                                else if (y1 <= parameter.GetMinDouble())
                                    y1 = parameter.GetMinDouble();
                            }
                            presenter.UpdateHistogramY1(y1 / 1000);
                            break;
                        }
                    // Returns HistogramY1Base with default number formatting; no factor of 1000 is
                    // applied here.
                    case CommandNumbers.SENSeHISTogramY1Qry:
                        {
                            Response = presenter.Model.Data.HistogramY1Base.ToString();
                            break;
                        }
                    // Same clamping and division by 1000 as Y1, against the HistogramMarkerY2
                    // parameter.
                    case CommandNumbers.SENSeHISTogramY2Cmd:
                        {
                            var y2 = param1;
                            var parameter = presenter.Model.Data.GetParameter(ScopeParameterID.HistogramMarkerY2);
                            if (!parameter.IsValidValue(param1))
                            {
                                if (y2 >= parameter.GetMaxDouble())
                                    y2 = parameter.GetMaxDouble();
                                else if (y2 <= parameter.GetMinDouble())
                                    y2 = parameter.GetMinDouble();
                            }
                            presenter.UpdateHistogramY2(y2 / 1000);
                            break;
                        }
                    // Returns HistogramY2Base with default formatting, as for Y1.
                    case CommandNumbers.SENSeHISTogramY2Qry:
                        {
                            Response = presenter.Model.Data.HistogramY2Base.ToString();
                            break;
                        }
                    // Three forms share this branch. A missing channel is refused unless param1 is
                    // exactly 1; the value must then lie in 0..30. The update targets
                    // argument.ChannelType, so one call can cover several channels.
                    case CommandNumbers.SENSeINPutATTenuationChannelCmd:
                    case CommandNumbers.SENSeINPutATTenuationALLCmd:
                    case CommandNumbers.SENSeINPutATTenuationCmd:
                        {
                            if (!presenter.Model.Data[argument.Channel].Exist && param1 != 1)
                            {
                                retval = -221;
                                break;
                            }
                            if (param1 < 0 || param1 > 30)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateExternalAttenuation(argument.ChannelType, param1);
                            break;
                        }
                    // Enables or disables inputs. The single-channel form refuses under channel
                    // math or for a missing channel; the ALL form refuses only under channel math.
                    case CommandNumbers.SENSeINPutChannelCmd:
                    case CommandNumbers.SENSeINPutALLCmd:
                        {
                            if (argument.ChannelType != ChannelType.ALL)
                            {
                                if (presenter.Model.Data.ChannelMathEnabled)
                                {
                                    retval = -221;
                                    break;
                                }
                                if (!presenter.Model.Data[argument.Channel].Exist)
                                {
                                    retval = -221;
                                    break;
                                }
                                // Resolves the channel whose earlier enable state is needed.
                                // ACTIVE follows InnerActiveChannel, and any unlisted type falls
                                // back to channel B.
                                Channel channel;
                                switch (argument.ChannelType)
                                {
                                    case ChannelType.ACTIVE:
                                        channel = presenter.Model.Data.InnerActiveChannel;
                                        break;
                                    case ChannelType.CHA:
                                        channel = Channel.A;
                                        break;
                                    case ChannelType.CHB:
                                        channel = Channel.B;
                                        break;
                                    case ChannelType.CHC:
                                        channel = Channel.C;
                                        break;
                                    case ChannelType.CHD:
                                        channel = Channel.D;
                                        break;
                                    default:
                                        channel = Channel.B;
                                        break;
                                }
                                // wasEnabled is read before the update. Measurements are
                                // re-requested only when that channel was disabled before the
                                // call, the model is running and AllSelect is set; in every other
                                // case the update alone is done.
                                var wasEnabled = presenter.Model.Data[channel].Enabled;
                                presenter.UpdateChannelEnabled(argument.ChannelType, param1 != 0);
                                if (wasEnabled || !presenter.Model.Running || !presenter.Model.Data.AllSelect)
                                    break;

                                // One request per entry of ChannelArray, sent to the presenter in
                                // a single batch. Running channels get only ClearRequest; stopped
                                // ones get Run, Clear and ParamChanged together.
                                var requests = ScopeUtility.MakeMeasurementStateRequestList(ChannelArray.Length);
                                foreach (var ch in ChannelArray)
                                {
                                    if (presenter.Model[ch].Running)
                                        requests.Add(ScopeUtility.MakeMeasurementStateRequest(ch.ToChannels(), MeasurementStateRequest.ClearRequest));
                                    else
                                        requests.Add(ScopeUtility.MakeMeasurementStateRequest(ch.ToChannels(), MeasurementStateRequest.RunRequest | MeasurementStateRequest.ClearRequest | MeasurementStateRequest.ParamChangedRequest));
                                }
                                result.Presenter.UpdateMeasurementStateRequest(requests);
                                break;
                            }
                            // ALL form: only channel math blocks it.
                            if (presenter.Model.Data.ChannelMathEnabled)
                            {
                                retval = -221;
                                break;
                            }
                            // anyDisabled records, before the update, whether at least one channel
                            // was off. The re-request below then uses the same running and
                            // AllSelect conditions as the single-channel form.
                            var anyDisabled = false;
                            foreach (var ch in ChannelArray)
                            {
                                anyDisabled |= !presenter.Model.Data[ch].Enabled;
                            }
                            presenter.UpdateChannelEnabled(argument.ChannelType, param1 != 0);
                            if (!anyDisabled || !presenter.Model.Running || !presenter.Model.Data.AllSelect)
                                break;

                            // Same request list as in the single-channel branch.
                            var allRequests = ScopeUtility.MakeMeasurementStateRequestList(ChannelArray.Length);
                            foreach (var ch in ChannelArray)
                            {
                                if (presenter.Model[ch].Running)
                                    allRequests.Add(ScopeUtility.MakeMeasurementStateRequest(ch.ToChannels(), MeasurementStateRequest.ClearRequest));
                                else
                                    allRequests.Add(ScopeUtility.MakeMeasurementStateRequest(ch.ToChannels(), MeasurementStateRequest.RunRequest | MeasurementStateRequest.ClearRequest | MeasurementStateRequest.ParamChangedRequest));
                            }
                            result.Presenter.UpdateMeasurementStateRequest(allRequests);
                            break;
                        }
                    // The clock recovery input and configuration commands and queries here all
                    // return -113 without action.
                    case CommandNumbers.SENSeINPutCLKRecoveryCmd:
                        {
                            retval = -113;
                            break;
                        }
                    case CommandNumbers.SENSeINPutCLKRecoveryQry:
                        {
                            retval = -113;
                            break;
                        }
                    case CommandNumbers.CONFigureCLKRecoveryCmd:
                        {
                            retval = -113;
                            break;
                        }
                    case CommandNumbers.CONFigureCLKRecoveryQry:
                        {
                            retval = -113;
                            break;
                        }
                    // Only the MP2110A model supports this; others get -113. The gain must lie in
                    // 1..9999, is truncated by the ushort cast and is written directly into
                    // channel B's model data, so channel B is redrawn and the amplitude dialog
                    // refreshed explicitly here.
                    case CommandNumbers.CALibrateSYSTemCGainCmd:
                        {
                            if (presenter.Model.Data.ModelType != ModelType.MP2110A)
                            {
                                retval = -113;
                                break;
                            }
                            if (param1 < 1 || param1 > 9999)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.Model.Data[Channel.B].SystemConversionGain = (ushort)param1;
                            result.ParamChanged_Redraw(Channel.B);
                            presenter.AmplitudeDialog.UpdateView();
                            break;
                        }
                    // Same model restriction; answers channel B's gain, whatever channel the
                    // command named.
                    case CommandNumbers.CALibrateSYSTemCGainQry:
                        {
                            if (presenter.Model.Data.ModelType != ModelType.MP2110A)
                            {
                                retval = -113;
                                break;
                            }
                            Response = presenter.Model.Data[Channel.B].SystemConversionGain.ToString();
                            break;
                        }
                    // Both forms run the optical auto-correction for argument.Channel, on MP2110A
                    // only.
                    case CommandNumbers.CALibrateAUTocorrectChannelCmd:
                    case CommandNumbers.CALibrateAUTocorrectCmd:
                        {
                            if (presenter.Model.Data.ModelType != ModelType.MP2110A)
                            {
                                retval = -113;
                                break;
                            }
                            presenter.RunAutoCorrectOpticalParameter(argument.Channel);
                            break;
                        }
                    // Starts the OE calibration with no parameters; its query reports the stored
                    // judgement as "Pass" or "Fail".
                    case CommandNumbers.CALibrateOEPowerCmd:
                        {
                            presenter.RunOECalibration();
                            break;
                        }
                    case CommandNumbers.CALibrateOEPowerQry:
                        {
                            Response = presenter.Model.Data.OEJudgementResult ? "Pass" : "Fail";
                            break;
                        }
                    // Asks the presenter to acquire the clock rate before reading it. CanNotSet
                    // gives -221 and no text, NotExists a zero reading, and any other result
                    // ClockRate divided by 1000, so 25781 reads "25.781 MHz".
                    case CommandNumbers.SENSeTIMEACQClockQry:
                        {
                            var responseErrorCode = presenter.ExecuteAcquireClockRate();
                            switch (responseErrorCode)
                            {
                                case ScopeError.CanNotSet:
                                    {
                                        retval = -221;
                                        break;
                                    }
                                case ScopeError.NotExists:
                                    {
                                        Response = "0.000 MHz";
                                        break;
                                    }
                                default:
                                    {
                                        Response = (presenter.Model.Data.ClockRate / 1000d).ToString("0.000 MHz");
                                        break;
                                    }
                            }
                            break;
                        }
                    // param1 is divided by 1000 into ClockRate's units, the factor the query
                    // reverses. The lower bound is MinClockRate; the upper bound is the smaller of
                    // CalculateMaxLimitClockRate and MaxClockRate.
                    case CommandNumbers.SENSeTIMECLKRateCmd:
                        {
                            var clockRate = param1 / 1000.0;
                            double limitClockRateMin = presenter.Model.Data.MinClockRate;
                            double limitClockRateMax = presenter.Model.CalculateMaxLimitClockRate();
                            if (limitClockRateMax > presenter.Model.Data.MaxClockRate)
                                limitClockRateMax = presenter.Model.Data.MaxClockRate;

                            if (clockRate < limitClockRateMin || clockRate > limitClockRateMax)
                            {
                                retval = -220;
                                break;
                            }
                            // A rate equal to the current one changes nothing. Otherwise any
                            // active tracking mode is switched off first, and then the rate is
                            // written.
                            if (presenter.Model.Data.ClockRate != clockRate)
                            {
                                if (presenter.Model.Data.DataClockRateTracking != DataClockRateTrackingMode.Off)
                                {
                                    presenter.UpdateDataClockRateTracking(DataClockRateTrackingMode.Off, false);
                                }
                                presenter.UpdateClockRate(clockRate);
                            }
                            break;
                        }
                    // ClockRate / 1000 with three decimals and a " MHz" suffix.
                    case CommandNumbers.SENSeTIMECLKRateQry:
                        {
                            var clockRate = presenter.Model.Data.ClockRate / 1000d;
                            Response = clockRate.ToString("0.000") + " MHz";
                            break;
                        }
                    // Data-rate limits are the clock limits multiplied by the current DivideRatio,
                    // with the maximum also capped by MaxDataRate; MinClockRate 1000 and
                    // DivideRatio 4 give a minimum of 4000. The clock limits are cast to long
                    // before multiplying.
                    case CommandNumbers.SENSeTIMEDATRateCmd:
                        {
                            var dataRate = param1 / 1000.0;
                            double limitDataRateMin = (long)presenter.Model.Data.MinClockRate * presenter.Model.Data.DivideRatio;
                            double limitDataRateMax = (long)presenter.Model.Data.MaxClockRate * presenter.Model.Data.DivideRatio;
                            if (limitDataRateMax > presenter.Model.Data.MaxDataRate)
                                limitDataRateMax = presenter.Model.Data.MaxDataRate;

                            if (dataRate < limitDataRateMin || dataRate > limitDataRateMax)
                            {
                                retval = -220;
                                break;
                            }
                            // The comparison and the update both use (long)dataRate, so a
                            // fractional part is dropped and a value differing only in it counts
                            // as unchanged.
                            if (presenter.Model.Data.DataRate != (long)dataRate)
                            {
                                if (presenter.Model.Data.DataClockRateTracking != DataClockRateTrackingMode.Off)
                                {
                                    presenter.UpdateDataClockRateTracking(DataClockRateTrackingMode.Off, false);
                                }
                                presenter.UpdateDataRate((long)dataRate);
                            }
                            break;
                        }
                    // DataRate / 1000 with three decimals and a " Mbps" suffix.
                    case CommandNumbers.SENSeTIMEDATRateQry:
                        {
                            var dataRate = presenter.Model.Data.DataRate / 1000d;
                            Response = dataRate.ToString("0.000") + " Mbps";
                            break;
                        }
                    // Sets the divide ratio. param2 0 selects the DataRate option and any other
                    // value ClockRate; the option is stored before the limits are computed, so it
                    // stays changed even when the ratio is then rejected.
                    case CommandNumbers.SENSeTIMEDIVRatioCmd:
                        {
                            // divideRatio is the lower bound; it starts at MinDivideRatio and is
                            // raised only in the ClockRate branch.
                            double divideRatio = presenter.Model.Data.MinDivideRatio;

                            var recalculateOption = RecalculateOption.DataRate;
                            if ((int)param2 == 0)
                            {
                                recalculateOption = RecalculateOption.DataRate;
                            }
                            else
                            {
                                recalculateOption = RecalculateOption.ClockRate;
                            }

                            presenter.UpdateRecalculateOption(recalculateOption);

                            double limitDivideRatioMax;
                            // With the DataRate option the maximum is floor(MaxDataRate /
                            // ClockRate). With the ClockRate option the ratio must keep DataRate /
                            // ratio inside MinClockRate..MaxClockRate, giving ceil(DataRate /
                            // MaxClockRate)..floor(DataRate / MinClockRate); DataRate 100000,
                            // MinClockRate 10000 and MaxClockRate 40000 give 3..10.
                            if (presenter.Model.Data.RecalculateOption == RecalculateOption.DataRate)
                            {
                                limitDivideRatioMax = (int)(presenter.Model.Data.MaxDataRate / presenter.Model.Data.ClockRate);
                            }
                            else
                            {
                                limitDivideRatioMax = (int)(presenter.Model.Data.DataRate / (double)presenter.Model.Data.MinClockRate);
                                divideRatio = (int)Math.Ceiling(presenter.Model.Data.DataRate / (double)presenter.Model.Data.MaxClockRate);
                            }
                            // Both bounds are then kept inside MinDivideRatio..MaxDivideRatio.
                            if (limitDivideRatioMax > presenter.Model.Data.MaxDivideRatio)
                                limitDivideRatioMax = presenter.Model.Data.MaxDivideRatio;

                            if (divideRatio < presenter.Model.Data.MinDivideRatio)
                                divideRatio = presenter.Model.Data.MinDivideRatio;

                            if (param1 < divideRatio || param1 > limitDivideRatioMax)
                            {
                                retval = -220;
                                break;
                            }
                            // A changed ratio switches tracking off only when tracking is on and
                            // not in PPG_UserDefined mode. The ushort cast drops fractions.
                            if (presenter.Model.Data.DivideRatio != (ushort)param1)
                            {
                                if (presenter.Model.Data.DataClockTrackingEnabled == true && presenter.Model.Data.DataClockRateTracking != DataClockRateTrackingMode.PPG_UserDefined)
                                {
                                    presenter.UpdateDataClockRateTracking(DataClockRateTrackingMode.Off, false);
                                }
                                presenter.UpdateDivideRatio((ushort)param1);
                            }
                            break;
                        }
                    // Reports the firmware's ClockFrequencyMultiplier rather than
                    // Data.DivideRatio.
                    case CommandNumbers.SENSeTIMEDIVRatioQry:
                        {
                            var ratio = presenter.Model.Data.Firmware.ClockFrequencyMultiplier;
                            Response = ratio.ToString();
                            break;
                        }
                    // Switching auto-detect on from off runs a detection at once when tracking is
                    // off, or when tracking is on in PPG_UserDefined mode. With another tracking
                    // mode, when switching off, or when already on, only the flag is updated.
                    case CommandNumbers.SENSeTIMEAUTodetectCmd:
                        {
                            if (param1 != 0 && presenter.Model.Data.AutoDetectDivideRatioEnabled == false && presenter.Model.Data.DataClockTrackingEnabled == false)
                            {
                                presenter.UpdateDivideRatioAutoDetect(true);
                                presenter.RunDivideRatioDetect();
                            }
                            else if (param1 != 0 && presenter.Model.Data.AutoDetectDivideRatioEnabled == false && presenter.Model.Data.DataClockTrackingEnabled == true)
                            {
                                if (presenter.Model.Data.DataClockRateTracking == DataClockRateTrackingMode.PPG_UserDefined)
                                {
                                    presenter.UpdateDivideRatioAutoDetect(true);
                                    presenter.RunDivideRatioDetect();
                                }
                                else
                                {
                                    presenter.UpdateDivideRatioAutoDetect(param1 != 0);
                                }
                            }
                            else
                            {
                                presenter.UpdateDivideRatioAutoDetect(param1 != 0);
                            }
                            break;
                        }
                    case CommandNumbers.SENSeTIMEAUTodetectQry:
                        {
                            Response = presenter.Model.Data.AutoDetectDivideRatioEnabled ? "ON" : "OFF";
                            break;
                        }
                    // Tracking source: 0 off, 5 PPG clock output, 6 PPG sync output, 7 PPG user
                    // defined, 8 CRU. Values 1..4 are refused with -220; 5..7 need a BERT channel
                    // and 8 needs IsSelectCRUTracking, both failures giving -221.
                    case CommandNumbers.SENSeTIMETRACkingCmd:
                        {
                            if (param1 >= 1 && param1 <= 4)
                            {
                                retval = -220;
                                break;
                            }
                            if (presenter.Model.Data.BERTChannlCount == AppMngWrapper.BertChannel.BertNoChannel && param1 >= 5 && param1 <= 7)
                            {
                                retval = -221;
                                break;
                            }
                            if (param1 == 8 && !presenter.Model.Data.IsSelectCRUTracking())
                            {
                                retval = -221;
                                break;
                            }
                            var mode = DataClockRateTrackingMode.Off;
                            // The integer part picks the mode, so 5.5 passes the checks above and
                            // maps to case 5 here.
                            switch ((int)param1)
                            {
                                case 5:
                                    mode = DataClockRateTrackingMode.PPG_ClockOutput;
                                    break;
                                case 6:
                                    mode = DataClockRateTrackingMode.PPG_SyncOutput;
                                    break;
                                case 7:
                                    mode = DataClockRateTrackingMode.PPG_UserDefined;
                                    break;
                                case 8:
                                    mode = DataClockRateTrackingMode.CRU_2;
                                    break;
                                case 0:
                                    break;
                                default:
                                    retval = -220;
                                    break;
                            }
                            presenter.UpdateDataClockRateTracking(mode, false);
                            break;
                        }
                    // Answers OFF while tracking is disabled, otherwise the mode name; an enabled
                    // state with a mode outside the four listed leaves Response empty.
                    case CommandNumbers.SENSeTIMETRACkingQry:
                        {
                            if (!presenter.Model.Data.DataClockTrackingEnabled)
                            {
                                Response = "OFF";
                                break;
                            }
                            switch (presenter.Model.Data.DataClockRateTracking)
                            {
                                case DataClockRateTrackingMode.PPG_ClockOutput:
                                    Response = "PPG_CLOCKOUT";
                                    break;
                                case DataClockRateTrackingMode.PPG_SyncOutput:
                                    Response = "PPG_SYNCOUT";
                                    break;
                                case DataClockRateTrackingMode.PPG_UserDefined:
                                    Response = "PPG_USER";
                                    break;
                                case DataClockRateTrackingMode.CRU_2:
                                    Response = "CRU";
                                    break;
                            }
                            break;
                        }
                    // Starts from NO_ERROR and keeps it whenever tracking is disabled.
                    case CommandNumbers.SENSeTIMETRACkingSTATusQry:
                        {
                            Response = "NO_ERROR";
                            if (!presenter.Model.Data.DataClockTrackingEnabled)
                                break;

                            // This block covers CRU tracking and the case without a BERT channel;
                            // without CRU mode it keeps NO_ERROR. In CRU mode the CRU26G target
                            // needs CRUMode.Recovery and the CRU53G target
                            // ExternalCRUMode.Recovery, else ERR_CRU.
                            if (presenter.Model.Data.BERTChannlCount == AppMngWrapper.BertChannel.BertNoChannel || presenter.Model.Data.DataClockRateTracking == DataClockRateTrackingMode.CRU_2)
                            {
                                if (presenter.Model.Data.DataClockRateTracking != DataClockRateTrackingMode.CRU_2)
                                    break;

                                if (presenter.Model.Data.TrackingTargetCRU == TrackingTargetCRU.CRU26G && presenter.Model.Data.CRUMode != CRUMode.Recovery)
                                {
                                    Response = "ERR_CRU";
                                }
                                else if (presenter.Model.Data.TrackingTargetCRU == TrackingTargetCRU.CRU53G && presenter.Model.Data.ExternalCRUMode != ExternalCRUMode.Recovery)
                                {
                                    Response = "ERR_CRU";
                                }
                                break;
                            }
                            // Other tracking reports ERR_REFCLC when ClockSelect is nonzero,
                            // checked first, then ERR_CLKOUT when tracking from PPG_CLOCKOUT while
                            // ClockOutput is 0.
                            if (presenter.Model.Data.ClockSelect != 0)
                            {
                                Response = "ERR_REFCLC";
                            }
                            else if (presenter.Model.Data.DataClockTrackingSource == TrackingSource.PPG_CLOCKOUT && presenter.Model.Data.ClockOutput == 0)
                            {
                                Response = "ERR_CLKOUT";
                            }
                            break;
                        }
                    // A nonzero param1 turns precision trigger on. A request matching the current
                    // value returns at once without clearing displays.
                    case CommandNumbers.SENSeTIMEPTRiggerCmd:
                        {
                            var precisionTrigger = param1 != 0;
                            if (presenter.Model.Data.PrecisionTrigger.Value == precisionTrigger)
                                break;

                            presenter.Model.Data.PrecisionTrigger.Value = precisionTrigger;
                            // After the direct model write the time dialog is refreshed with
                            // GetValues, then every channel's display is cleared.
                            presenter.TimeDialog.GetValues();
                            result.ParamChanged_ClearDisplay(Channels.AllChannels);
                            break;
                        }
                    case CommandNumbers.SENSeTIMEPTRiggerQry:
                        {
                            Response = presenter.Model.Data.PrecisionTrigger.Value ? "1" : "0";
                            break;
                        }
                    // Reset is refused with -221 while precision trigger is not enabled; otherwise
                    // the slew rate is reset, followed by the same dialog refresh and display
                    // clear as the setter.
                    case CommandNumbers.SENSeTIMEPTRiggerRESetCmd:
                        {
                            if (!presenter.Model.Data.PrecisionTrigger.Enabled)
                            {
                                retval = -221;
                                break;
                            }
                            presenter.Model.Data.PrecisionTrigger.ResetSlewRate();
                            presenter.TimeDialog.GetValues();
                            result.ParamChanged_ClearDisplay(Channels.AllChannels);
                            break;
                        }
                    // Accepted with no action: the command returns success and an empty response.
                    // The same holds for every later case whose block only breaks.
                    case CommandNumbers.TRACeDATAPREPareCmd:
                        {
                            break;
                        }
                    // Returns one queued trace as text. A disabled or missing channel gives -310.
                    case CommandNumbers.TRACeDATAChannelTEXTQry:
                        {
                            if (!presenter.Model.Data[argument.Channel].Enabled || (presenter.Model.Data[argument.Channel].Exist == false))
                            {
                                retval = -310;
                                break;
                            }
                            // The queue is tested for null and emptiness before the lock is taken;
                            // only the Dequeue itself runs under RemoteTraceDataQueueLock.
                            if (presenter.Model.Result[argument.Channel].RemoteTraceDataQueue != null && presenter.Model.Result[argument.Channel].RemoteTraceDataQueue.Count > 0)
                            {
                                SampleDataWithIndex sampleData;
                                lock (presenter.Model.Result[argument.Channel].RemoteTraceDataQueueLock)
                                {
                                    sampleData = presenter.Model.Result[argument.Channel].RemoteTraceDataQueue.Dequeue();
                                }
                                // A zero sample count is only logged; the text is still built from
                                // this sample set.
                                if (sampleData.NumberOfSamples == 0)
                                {
                                    ScopeLogInterface.GetInstance().OutLog("division by zero! : NumberOfUniqueSamples(CommandNumbers.TRACeDATAChannelTEXTQry)");
                                }
                                var bytes = ChannelTraceDataText(result, sampleData.NumberOfSamples, sampleData.SampleData, presenter.Model, argument.Channel);
                                // string.Copy gives Response its own string instance rather than
                                // the one returned by ChannelTraceDataText.
                                Response = string.Copy(bytes);
                            }
                            else
                            {
                                // With nothing queued the response is built from ChannelOff.
                                Response = CreateResponseString(ChannelOff);
                            }
                            break;
                        }
                    // Binary form of the trace. Only the enabled flag is checked here, not Exist,
                    // and a disabled channel gives -310.
                    case CommandNumbers.TRACeDATAChannelSAMPlesQry:
                        {
                            if (!presenter.Model.Data[argument.Channel].Enabled)
                            {
                                retval = -310;
                                break;
                            }
                            // A queued sample set replaces this channel's entry in
                            // TraceDataChannelResultBytes; with the queue empty, the entry from an
                            // earlier call is sent again.
                            if (0 < presenter.Model.Result[argument.Channel].RemoteTraceDataQueue.Count)
                            {
                                SampleDataWithIndex sampleData;
                                lock (presenter.Model.Result[argument.Channel].RemoteTraceDataQueueLock)
                                {
                                    sampleData = presenter.Model.Result[argument.Channel].RemoteTraceDataQueue.Dequeue();
                                }
                                if (sampleData.NumberOfSamples == 0)
                                {
                                    ScopeLogInterface.GetInstance().OutLog("division by zero! : NumberOfUniqueSamples(CommandNumbers.TRACeDATAChannelSAMPlesQry)");
                                }
                                TraceDataChannelResultBytes[(int)argument.Channel] = ChannelTraceDataBinary(sampleData.NumberOfSamples, sampleData.NumberTotalSamples, sampleData.SampleData, sampleData.DataIndex, argument.Channel);
                            }
                            // The response gets a fresh copy, so a later call that replaces the
                            // cached array does not change bytes already handed out.
                            ResponseBytes = new byte[TraceDataChannelResultBytes[(int)argument.Channel].Length];
                            TraceDataChannelResultBytes[(int)argument.Channel].CopyTo(ResponseBytes, 0);
                            break;
                        }
                    case CommandNumbers.FETChTOTalSAMPlesQry:
                        {
                            break;
                        }
                    // Time histogram summary as "mean,stddev,peak-to-peak,hits". All four fields
                    // read N/A when histogram results are hidden, the axis is not Time, or a
                    // background task runs on the histogram channel.
                    case CommandNumbers.FETChHISTogramTIMEMEASurementQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Time || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A,N/A,N/A,N/A";
                                break;
                            }

                            // Waits for the first measurement on the histogram channel, then reads
                            // the result set selected by that channel's DisplayEqualizerWaveform.
                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);
                            break;
                        }
                    // The single-value time histogram queries share the same N/A conditions and
                    // the same wait; this one returns the hit count.
                    case CommandNumbers.FETChHISTogramTIMEHITSQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Time || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);
                            break;
                        }
                    // Mean of the time histogram, same guards and wait.
                    case CommandNumbers.FETChHISTogramTIMEMEANQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Time || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean);
                            break;
                        }
                    // Peak-to-peak of the time histogram, same guards and wait.
                    case CommandNumbers.FETChHISTogramTIMEPPeakQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Time || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak);
                            break;
                        }
                    // Standard deviation of the time histogram, same guards and wait.
                    case CommandNumbers.FETChHISTogramTIMESTDDeviationQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Time || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev);
                            break;
                        }
                    // Amplitude counterpart of the time summary: same four fields in the same
                    // order, N/A unless the axis is Amplitude.
                    case CommandNumbers.FETChHISTogramAMPLitudeMEASurementQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Amplitude || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A,N/A,N/A,N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);
                            break;
                        }
                    // Amplitude histogram hits; same guards as the amplitude summary.
                    case CommandNumbers.FETChHISTogramAMPLitudeHITSQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Amplitude || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);
                            break;
                        }
                    // Amplitude histogram mean; same guards and wait.
                    case CommandNumbers.FETChHISTogramAMPLitudeMEANQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Amplitude || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean);
                            break;
                        }
                    // Amplitude histogram peak-to-peak; same guards and wait.
                    case CommandNumbers.FETChHISTogramAMPLitudePPeakQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Amplitude || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }

                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak);
                            break;
                        }
                    // Amplitude histogram standard deviation; same guards and wait.
                    case CommandNumbers.FETChHISTogramAMPLitudeSTDDeviationQry:
                        {
                            if (!presenter.Model.Data.HistogramDisplayResult || presenter.Model.Data.HistogramAxis != HistogramAxis.Amplitude || presenter.IsBackgroundTaskRunning(presenter.Model.Data.InnerHistogramChannel) == true)
                            {
                                Response = "N/A";
                                break;
                            }
                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForFirstMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev);
                            break;
                        }
                    // Event transition bits reported as an unsigned 16-bit decimal number.
                    case CommandNumbers.INSTrumentWAVEVENtQry:
                        {
                            var value = (ushort)presenter.Model.Data.EventTransitions;
                            Response = value.ToString();
                            break;
                        }
                    // Current event status, formatted the same way.
                    case CommandNumbers.INSTrumentWAVCONDitionQry:
                        {
                            var value = (ushort)presenter.Model.Data.EventStatus;
                            Response = value.ToString();
                            break;
                        }
                    // Positive-transition enable mask. The integer part must fit 0..0xFFFF;
                    // otherwise -220 is returned from the delegate at once. The value is stored
                    // directly in the model without a presenter call.
                    case CommandNumbers.INSTrumentWAVPTRansitionCmd:
                        {
                            if ((int)param1 < 0 || (int)param1 > 0xFFFF)
                            {
                                return -220;
                            }
                            presenter.Model.Data.EventPTransitionEnable = (EventBits)(ushort)param1;
                            break;
                        }
                    case CommandNumbers.INSTrumentWAVPTRansitionQry:
                        {
                            var value = (ushort)presenter.Model.Data.EventPTransitionEnable;
                            Response = value.ToString();
                            break;
                        }
                    // Negative-transition mask, with the same range check and direct store.
                    case CommandNumbers.INSTrumentWAVNTRansitionCmd:
                        {
                            if ((int)param1 < 0 || (int)param1 > 0xFFFF)
                            {
                                return -220;
                            }
                            presenter.Model.Data.EventNTransitionEnable = (EventBits)(ushort)param1;
                            break;
                        }
                    case CommandNumbers.INSTrumentWAVNTRansitionQry:
                        {
                            var value = (ushort)presenter.Model.Data.EventNTransitionEnable;
                            Response = value.ToString();
                            break;
                        }
                    // Clears the latched transition bits; the two enable masks are left as they
                    // are.
                    case CommandNumbers.INSTrumentWAVRESetCmd:
                        {
                            presenter.Model.Data.EventTransitions = EventBits.None;
                            break;
                        }
                    // param1 0 sets UIDisabled to true and any other value false; the query
                    // inverts it back, answering "0" while disabled.
                    case CommandNumbers.SYSTemDISPlayEYECmd:
                        {
                            var display = param1 == 0;
                            presenter.UpdateUIDisabled(display);
                            break;
                        }
                    case CommandNumbers.SYSTemDISPlayEYEQry:
                        {
                            Response = presenter.Model.Data.UIDisabled ? "0" : "1";
                            break;
                        }
                    // Answers a constant string without reading the model.
                    case CommandNumbers.AG_AUToscaleQry:
                        {
                            Response = "9999";
                            break;
                        }
                    // Debug bias mode needs exactly one parameter (-220 otherwise); a nonzero
                    // value turns it on.
                    case CommandNumbers.CALibrationCORRectionDBGBIASCmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.AdjustmentDialog.UpdateBiasDebugMode(!(param1 == 0));
                            break;
                        }
                    // Debug queries in this group return success with empty text.
                    case CommandNumbers.CALibrationCORRectionDBGBIASQry:
                        {
                            break;
                        }
                    // Four bias commands share their checks: exactly one parameter, truncated to
                    // int and accepted by AdjustmentDialogBase.IsValidBias, then routed by command
                    // number to the matching dialog update.
                    case CommandNumbers.CALibrationCORRectionDBGVG1PCmd:
                    case CommandNumbers.CALibrationCORRectionDBGVG1MCmd:
                    case CommandNumbers.CALibrationCORRectionDBGVG2PCmd:
                    case CommandNumbers.CALibrationCORRectionDBGVG2MCmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }

                            var bias = (int)param1;
                            if (!AdjustmentDialogBase.IsValidBias(bias))
                            {
                                retval = -220;
                                break;
                            }
                            switch (argument.CommandNumber)
                            {
                                case CommandNumbers.CALibrationCORRectionDBGVG1PCmd:
                                    {
                                        presenter.AdjustmentDialog.UpdateVG1P(bias);
                                        break;
                                    }
                                case CommandNumbers.CALibrationCORRectionDBGVG1MCmd:
                                    {
                                        presenter.AdjustmentDialog.UpdateVG1M(bias);
                                        break;
                                    }
                                case CommandNumbers.CALibrationCORRectionDBGVG2PCmd:
                                    {
                                        presenter.AdjustmentDialog.UpdateVG2P(bias);
                                        break;
                                    }
                                case CommandNumbers.CALibrationCORRectionDBGVG2MCmd:
                                    {
                                        presenter.AdjustmentDialog.UpdateVG2M(bias);
                                        break;
                                    }
                                default:
                                    {
                                        retval = -113;
                                        break;
                                    }
                            }
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGVG1PQry:
                        {
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGVG1MQry:
                        {
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGVG2PQry:
                        {
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGVG2MQry:
                        {
                            break;
                        }
                    // SRDI debug value: exactly one parameter, truncated to int and checked by
                    // IsValidSRDI before the dialog update.
                    case CommandNumbers.CALibrationCORRectionDBGSRDICmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }

                            int debugValue = (int)param1;
                            if (!AdjustmentDialogBase.IsValidSRDI(debugValue))
                            {
                                retval = -220;
                            }
                            else
                            {
                                presenter.AdjustmentDialog.UpdateSRDI(debugValue);
                            }
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGSRDIQry:
                        {
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGHWUPdateCmd:
                        {
                            break;
                        }
                    // ADC debug mode: exactly one parameter, nonzero enables.
                    case CommandNumbers.CALibrationCORRectionDBGADCCmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.AdjustmentDialog.UpdateADCDebugMode(!(param1 == 0));
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGADCQry:
                        {
                            break;
                        }
                    // ADC port select mode: exactly one parameter, nonzero enables.
                    case CommandNumbers.CALibrationCORRectionDBGPORTCmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }
                            presenter.AdjustmentDialog.UpdateADCPortSelectMode(!(param1 == 0));
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGPORTQry:
                        {
                            break;
                        }
                    // Port per channel: param1 1 or 2 maps to Port 0 or 1 (2 gives Port 1), other
                    // values give -220. Only channels A and B are accepted; others get -113.
                    case CommandNumbers.CALibrationCORRectionDBGPORTChannelCmd:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }

                            var port = (int)param1 - 1;
                            if (port < 0 || port > 1)
                            {
                                retval = -220;
                            }
                            else
                            {
                                switch (argument.Channel)
                                {
                                    case Channel.A:
                                        presenter.AdjustmentDialog.UpdateADCPortChA((Port)port);
                                        break;
                                    case Channel.B:
                                        presenter.AdjustmentDialog.UpdateADCPortChB((Port)port);
                                        break;
                                    default:
                                        retval = -113;
                                        break;
                                }
                            }
                            break;
                        }
                    case CommandNumbers.CALibrationCORRectionDBGPORTChannelQry:
                        {
                            break;
                        }
                    // The correction and adjust commands from here to the CRU block take no action
                    // and return success.
                    case CommandNumbers.CORRectionADJustCorrectionNormalCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustCorrectionNormalQry:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustCorrectionSlewRateCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustCorrectionSlewRateQry:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustCorrectionOE40dBmCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustCorrectionOE40dBmQry:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustROMWRITeCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustROMREADCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustFILETXTOPENChannelCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustFILEXMLOPENCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustFILETXTSAVECmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustTIMEUPDateCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustTIMEUPDateQry:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustREADSAMPlerCmd:
                        {
                            break;
                        }
                    case CommandNumbers.CORRectionADJustREADOPTicalCmd:
                        {
                            break;
                        }
                    // Writes one CRU reference value: exactly two parameters, param1 an index 0..3
                    // and param2 a value 0..4095, both truncated to int. The value is checked
                    // before the index.
                    case CommandNumbers.CALCORRCRUPAM4Cmd:
                    case CommandNumbers.CALCORRCRUNRZCmd:
                        {
                            if (count != 2)
                            {
                                retval = -220;
                                break;
                            }
                            var value = (int)param2;
                            if (value < 0 || value > 4095)
                            {
                                retval = -220;
                                break;
                            }
                            var index = (int)param1;
                            if (index < 0 || index > 3)
                            {
                                retval = -220;
                                break;
                            }
                            // Table selector passed to the dialog: 0 for the PAM4 command, 1 for
                            // the NRZ one.
                            var pam4Index = argument.CommandNumber == CommandNumbers.CALCORRCRUPAM4Cmd ? 0 : 1;
                            presenter.AdjustmentDialog.UpdateVREF_VAC(index, value, pam4Index);
                            break;
                        }
                    // Reads one entry back: exactly one parameter, index 0..3, with the same 0/1
                    // table selection as the command.
                    case CommandNumbers.CALCORRCRUPAM4Qry:
                    case CommandNumbers.CALCORRCRUNRZQry:
                        {
                            if (count != 1)
                            {
                                retval = -220;
                                break;
                            }
                            var index = (int)param1;
                            if (index < 0 || index > 3)
                            {
                                retval = -220;
                                break;
                            }
                            var pam4Index = argument.CommandNumber == CommandNumbers.CALCORRCRUPAM4Qry ? 0 : 1;
                            var vref = presenter.AdjustmentDialog.GetVREF_VAC(index, pam4Index);
                            Response = vref.ToString();
                            break;
                        }
                    // Writes the CRU correction through the adjustment dialog; the matching query
                    // returns the dialog's info text unchanged.
                    case CommandNumbers.CAL_WRITECRUCmd:
                        {
                            presenter.AdjustmentDialog.CurCorrWrite();
                            break;
                        }
                    case CommandNumbers.CAL_WRITECRUQry:
                        {
                            Response = presenter.AdjustmentDialog.CurCorrInfoRead();
                            break;
                        }
                    // The timer command and query here are accepted with no action.
                    case CommandNumbers.SYSTemTTIMeTMRSCmd:
                        {
                            break;
                        }
                    case CommandNumbers.SYSTemTTIMeTMCNQry:
                        {
                            break;
                        }
                    // Receives one block of sample data and hands it to a running channel. The
                    // block holds one byte channel letter, an Int64 CalculateIndex, an Int32
                    // NumberTotalSamples, an Int32 SamplesPerBit and then the samples as doubles.
                    case CommandNumbers.SENDDATABINaryCmd:
                        {
                            var ptr = IntPtr.Zero;
                            int len = 0;
                            int pos = 0;
                            char channelAlphabet;
                            var remoteData = new RemoteData();

                            // Each header field is read only if its start lies before len;
                            // otherwise -220 is returned from the delegate. pos then advances by
                            // the field's size.
                            if (pos < len)
                            {
                                channelAlphabet = (char)Marshal.ReadByte(ptr, pos);
                                pos += sizeof(byte);
                            }
                            else
                            {
                                return -220;
                            }

                            if (pos < len)
                            {
                                remoteData.CalculateIndex = Marshal.ReadInt64(ptr, pos);
                                pos += sizeof(long);
                            }
                            else
                            {
                                return -220;
                            }

                            if (pos < len)
                            {
                                remoteData.NumberTotalSamples = Marshal.ReadInt32(ptr, pos);
                                pos += sizeof(int);
                            }
                            else
                            {
                                return -220;
                            }
                            if (pos < len)
                            {
                                remoteData.SamplesPerBit = Marshal.ReadInt32(ptr, pos);
                                pos += sizeof(int);
                            }
                            else
                            {
                                return -220;
                            }

                            // The sample count must make the block end exactly at len: 17 header
                            // bytes plus 8 per sample, so 100 samples need 817 bytes. The array is
                            // allocated before this check.
                            remoteData.SampleData = new double[remoteData.NumberTotalSamples];
                            if ((pos + remoteData.NumberTotalSamples * sizeof(double)) == len)
                            {
                                Marshal.Copy(new IntPtr(ptr.ToInt64() + pos), remoteData.SampleData, 0, remoteData.NumberTotalSamples);
                            }
                            else
                            {
                                return -220;
                            }

                            // Data is accepted only while the model is running; otherwise the code
                            // is -500.
                            if (presenter.Model.Running == true)
                            {
                                int i = 0;
                                Channel channel;
                                // Letters A to D select the channel; any other byte falls back to
                                // B.
                                switch (channelAlphabet)
                                {
                                    case 'A':
                                        channel = Channel.A;
                                        break;
                                    case 'B':
                                        channel = Channel.B;
                                        break;
                                    case 'C':
                                        channel = Channel.C;
                                        break;
                                    case 'D':
                                        channel = Channel.D;
                                        break;
                                    default:
                                        channel = Channel.B;
                                        break;
                                }

                                // After enqueueing, waits up to 50 polls of 10 ms, about half a
                                // second, for the queue to empty; the command reports success
                                // whether or not it did.
                                presenter.Model.Result[channel].RemoteSendDataQueue.Enqueue(remoteData);

                                for (i = 0; i < 50; i++)
                                {
                                    if (presenter.Model.Result[channel].RemoteSendDataQueue.Count == 0)
                                    {
                                        break;
                                    }

                                    Thread.Sleep(10);
                                }
                            }
                            else
                            {
                                retval = -500;
                            }
                            break;
                        }
                    // Active channel as a number 0..3 cast to Channel; fractional input such as
                    // 2.5 passes the range check and becomes 2. SettingConflict from the presenter
                    // gives -221.
                    case CommandNumbers.CONFigureMEASureCHANnelCmd:
                        {
                            if (param1 < 0 || 3 < param1)
                            {
                                retval = -220;
                            }
                            else if (presenter.UpdateActiveChannel((Channel)(int)param1) == ScopeError.SettingConflict)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    // Reports the active channel's letter; any value outside A..D answers "B".
                    case CommandNumbers.CONFigureMEASureCHANnelQry:
                        {
                            var activeChannel = presenter.Model.Data.InnerActiveChannel;
                            switch (activeChannel)
                            {
                                case Channel.A:
                                    Response = "A";
                                    break;
                                case Channel.B:
                                    Response = "B";
                                    break;
                                case Channel.C:
                                    Response = "C";
                                    break;
                                case Channel.D:
                                    Response = "D";
                                    break;
                                default:
                                    Response = "B";
                                    break;
                            }
                            break;
                        }
                    // Measurement type 0..5 as in the switch below; refused with -221 in
                    // pattern-search mode.
                    case CommandNumbers.CONFigureMEASureTYPeCmd:
                        {
                            if (param1 < 0 || 5 < param1)
                            {
                                retval = -220;
                            }
                            else if (argument.Presenter.Model.Data.PatternSearchEnable == true)
                            {
                                retval = -221;
                            }
                            else
                            {
                                var measurement = (int)param1;
                                var codeSetError = ScopeError.None;
                                // Fractions are truncated, so 2.9 selects MaskTest; only
                                // SettingConflict counts as failure.
                                switch (measurement)
                                {
                                    case 0:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.AmplitudeTime);
                                        break;
                                    case 1:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.Histogram);
                                        break;
                                    case 2:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.MaskTest);
                                        break;
                                    case 3:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.AmplitudeTimeMaskTest);
                                        break;
                                    case 4:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.AmplitudeTimeHistogram);
                                        break;
                                    case 5:
                                        codeSetError = presenter.UpdateAllMeasurementOnOff(MeasurementType.None);
                                        break;
                                }
                                if (codeSetError == ScopeError.SettingConflict)
                                {
                                    retval = -221;
                                }
                            }
                            break;
                        }
                    // Reverse mapping; MaskTestAll and AmplitudeTimeMaskTestAll share the text of
                    // their non-All forms, and any unlisted type reads "OFF".
                    case CommandNumbers.CONFigureMEASureTYPeQry:
                        {
                            var measurement = presenter.Model.Data.MeasurementType;
                            switch (measurement)
                            {
                                case MeasurementType.AmplitudeTime:
                                    Response = "AMPTIME";
                                    break;
                                case MeasurementType.Histogram:
                                    Response = "HISTogram";
                                    break;
                                case MeasurementType.MaskTest:
                                case MeasurementType.MaskTestAll:
                                    Response = "MASK";
                                    break;
                                case MeasurementType.AmplitudeTimeMaskTest:
                                case MeasurementType.AmplitudeTimeMaskTestAll:
                                    Response = "AMPMask";
                                    break;
                                case MeasurementType.AmplitudeTimeHistogram:
                                    Response = "AMPHistogram";
                                    break;
                                default:
                                    Response = "OFF";
                                    break;
                            }
                            break;
                        }
                    // Places an amplitude/time item in slot CommandArg1. param1 is the channel,
                    // only 0 or 1; param2 is a remote item number. Every failure here returns
                    // straight from the delegate.
                    case CommandNumbers.CONFigureMEASureConfigureMeasAmptimeCmd:
                        {
                            if ((int)param1 < 0 || (int)param1 > 1)
                            {
                                return -220;
                            }

                            var index = argument.CommandArg1;
                            var channel = (Channel)(int)param1;
                            // ConvertToMeasurementItemType maps the remote numbering onto the
                            // internal item type before the NRZ check.
                            var measItemType = Scope.ConvertToMeasurementItemType((RemoteMeasurementItemType)(int)param2);
                            if (presenter.Model.Data[channel].Exist == false)
                            {
                                return -221;
                            }
                            // Only items listed in NRZAmplitudeTimeItems are accepted; others give
                            // -220.
                            if (Array.IndexOf(presenter.Model.NRZAmplitudeTimeItems, measItemType) == -1)
                            {
                                return -220;
                            }
                            // An existing entry for this item and channel is cleared and the list
                            // compacted, and then the target slot is cleared, before the slot is
                            // filled below.
                            var sameItem = presenter.Model.Data.ItemSelector.FindWorkObject(measItemType, channel, ReferenceEqualizer.Off);
                            if (sameItem != null)
                            {
                                sameItem.Clear();
                                presenter.Model.Data.ItemSelector.AlignItemsFromFirst();
                                presenter.Model.Data.ItemSelector.ClearWorkObject(index);
                            }
                            // The slot at index is filled, the list compacted again, and the
                            // presenter and measure dialog brought up to date with the new item
                            // set.
                            var workObject = presenter.Model.Data.ItemSelector.GetWorkObject(index);
                            workObject.Channel = channel;
                            workObject.Measurement = measItemType;
                            presenter.Model.Data.ItemSelector.AlignItemsFromFirst();
                            presenter.UpdateConditionForDeletedMeasureItems();
                            presenter.MeasureDialog.GetValues();
                            break;
                        }
                    // Reads slot CommandArg1 under AmplitudeTimeMeasurementListLock. Answers
                    // N/A,N/A when the slot lies past the end of the list; otherwise "CHA," or
                    // "CHB," followed by the item.
                    case CommandNumbers.CONFigureMEASureConfigureMeasAmptimeQry:
                        {
                            lock (presenter.Model.Data.AmplitudeTimeMeasurementListLock)
                            {
                                var index = argument.CommandArg1;
                                if (presenter.Model.Data.AmplitudeTimeMeasurementList.Count < index + 1)
                                {
                                    Response = "N/A,N/A";
                                    break;
                                }
                                if (presenter.Model.Data.AmplitudeTimeMeasurementList[index].Channel == Channel.C ||
                                    presenter.Model.Data.AmplitudeTimeMeasurementList[index].Channel == Channel.D)   // C/D is not supported.
                                {
                                    Response = "N/A,N/A";
                                    break;
                                }
                                var active = presenter.Model.Data.AmplitudeTimeMeasurementList[index].Channel;
                                switch (active)
                                {
                                    case Channel.A:
                                        Response = "CHA,";  // delimiter
                                        break;
                                    case Channel.B:
                                        Response = "CHB,";  // delimiter
                                        break;
                                    default:
                                        Response = "CHB,";  // delimiter
                                        break;
                                }
                                // The item is sent as its enum's integer value; the
                                // remote-to-internal conversion used by the command is not
                                // reversed here.
                                int measurementNumber = (int)presenter.Model.Data.AmplitudeTimeMeasurementList[index].Measurement;
                                Response += measurementNumber.ToString();
                            }
                            break;
                        }
                    // Rise/fall definition: 0 selects 80/20, 1 selects 90/10, others -220. The
                    // measure dialog is refreshed in every case, including the rejected one.
                    case CommandNumbers.CONFigureMEASureDEFineCmd:
                        {
                            if (param1 == 0)
                            {
                                presenter.UpdateRiseFallTime(RiseFallTime.Pct_80_20);
                            }
                            else if (param1 == 1)
                            {
                                presenter.UpdateRiseFallTime(RiseFallTime.Pct_90_10);
                            }
                            else
                            {
                                retval = -220;
                            }
                            presenter.MeasureDialog.GetValues();
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureDEFineQry:
                        {
                            // Answers "1" for every setting other than 80/20.
                            Response = presenter.Model.Data.RiseFallTime == RiseFallTime.Pct_80_20 ? "0" : "1";
                            break;
                        }
                    // Eye boundary offset, validated by its parameter's IsValidValue; only a valid
                    // value reaches the presenter and dialog.
                    case CommandNumbers.CONFigureMEASureEYEBoundaryOFFSetCmd:
                        {
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing).IsValidValue(param1))
                            {
                                retval = -220;
                            }
                            else
                            {
                                presenter.UpdateEyeBoundaryOffsetFromCrossing(param1);
                                presenter.MeasureDialog.GetValues();
                            }
                            break;
                        }
                    // Reported with two decimals.
                    case CommandNumbers.CONFigureMEASureEYEBoundaryOFFSetQry:
                        {
                            Response = presenter.Model.Data.EyeBoundaryOffsetFromCrossing.ToString("0.00");
                            break;
                        }
                    // Eye boundary width, with the same validation and refresh pattern.
                    case CommandNumbers.CONFigureMEASureEYEBoundaryWIDThCmd:
                        {
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.EyeBoundaryWidth).IsValidValue(param1))
                            {
                                retval = -220;
                            }
                            else
                            {
                                presenter.UpdateEyeBoundaryWidth(param1);
                                presenter.MeasureDialog.GetValues();
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureEYEBoundaryWIDThQry:
                        {
                            Response = presenter.Model.Data.EyeBoundaryWidth.ToString("0.00");
                            break;
                        }
                    // Any nonzero param1 enables rise/fall time correction; the measure dialog is
                    // then refreshed.
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectionCmd:
                        {
                            presenter.UpdateRiseFallTimeCorrectionEnabled(param1 != 0);
                            presenter.MeasureDialog.GetValues();
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectionQry:
                        {
                            Response = presenter.Model.Data.RiseFallTimeCorrectionEnabled ? "1" : "0";
                            break;
                        }
                    // Correction factor, validated like the boundary values; its query answers
                    // with one decimal.
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectFACTorCmd:
                        {
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.RiseFallTimeCorrectionFactor).IsValidValue(param1))
                            {
                                retval = -220;
                            }
                            else
                            {
                                presenter.UpdateRiseFallTimeCorrectionFactor(param1);
                                presenter.MeasureDialog.GetValues();
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureTRANsitionCORRectFACTorQry:
                        {
                            Response = presenter.Model.Data.RiseFallTimeCorrectionFactor.ToString("0.0");
                            break;
                        }
                    // Measure area display turns on for any nonzero param1.
                    case CommandNumbers.CONFigureMEASureAREaDISPlayCmd:
                        {
                            presenter.UpdateMeasureAreaDisplayed(param1 != 0);
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureAREaDISPlayQry:
                        {
                            Response = presenter.Model.Data.MeasureAreaDisplayed ? "1" : "0";
                            break;
                        }
                    // The item count is truncated to int before validation and update.
                    case CommandNumbers.CONFigureMEASureAREaITEMCmd:
                        {
                            if (!presenter.Model.Data.GetParameter(ScopeParameterID.MeasureAreaDisplayItemNumber).IsValidValue((int)param1))
                            {
                                retval = -220;
                            }
                            else
                            {
                                presenter.UpdateMeasureAreaDisplayItemNumber((int)param1);
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMEASureAREaITEMQry:
                        {
                            Response = presenter.Model.Data.MeasureAreaDisplayItemNumber.ToString();
                            break;
                        }
                    // The integer part is cast straight to NoiseMeasureArea without a range check.
                    case CommandNumbers.CONFigureMEASureNOISeCmd:
                        {
                            presenter.UpdateNoiseMeasureArea((NoiseMeasureArea)(int)param1);
                            break;
                        }
                    // ZERO_ONE, ZERO or ONE; any other area leaves Response empty.
                    case CommandNumbers.CONFigureMEASureNOISeQry:
                        {
                            switch (argument.Presenter.Model.Data.NoiseMeasureArea)
                            {
                                case NoiseMeasureArea.ZeroOneLevel:
                                    Response = "ZERO_ONE";
                                    break;
                                case NoiseMeasureArea.ZeroLevel:
                                    Response = "ZERO";
                                    break;
                                case NoiseMeasureArea.OneLevel:
                                    Response = "ONE";
                                    break;
                            }
                            break;
                        }
                    // Channel skew in picoseconds; the channel must exist. The bound is half of
                    // the BitScale span in picoseconds, truncated to 0.1 ps.
                    case CommandNumbers.CONFigureSKEWChannelCmd:
                        {
                            if (!presenter.Model.Data[argument.Channel].Exist)
                            {
                                retval = -221;
                                break;
                            }
                            // bitPeriod = BitScale / P × 1e12 with P as in the marker conversion.
                            // BitScale 2 and P = 1e10 give 200, so thresholdMax is (long)(200 × 10
                            // / 2) / 10 = 100.0 and −100.0..100.0 is accepted.
                            var bitPeriod = presenter.Model.Data.BitScale / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier) * 1000000000000.0;
                            var thresholdMax = (long)(bitPeriod * 10 / 2.0) / 10.0;
                            if ((param1 < -thresholdMax) || (param1 > thresholdMax))
                            {
                                retval = -220;
                                break;
                            }
                            // CanNotSet from the presenter maps to -221.
                            if (presenter.UpdateSkew(argument.Channel, param1, false) == ScopeError.CanNotSet)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    // Reports the channel's Delay with one decimal.
                    case CommandNumbers.CONFigureSKEWChannelQry:
                        {
                            Response = presenter.Model.Data[argument.Channel].Delay.ToString("0.0");
                            break;
                        }
                    // Pattern length tracking needs a BERT channel (-221 otherwise). Enabling is
                    // confirmed by reading the model flag back, and -221 results if it is still
                    // off. The time dialog refreshes in every path.
                    case CommandNumbers.CONFigureTRACkingPATLengthCmd:
                        {
                            if (presenter.Model.Data.BERTChannlCount == AppMngWrapper.BertChannel.BertNoChannel)
                            {
                                retval = -221;
                            }
                            else
                            {
                                if (param1 != 0)
                                {
                                    presenter.UpdatePatternLengthTrackingEnabled(true);
                                    if (!presenter.Model.Data.PatternLengthTrackingEnabled)
                                    {
                                        retval = -221;
                                    }
                                }
                                else
                                {
                                    presenter.UpdatePatternLengthTrackingEnabled(false);
                                }
                            }
                            presenter.TimeDialog.GetValues();
                            break;
                        }
                    case CommandNumbers.CONFigureTRACkingPATLengthQry:
                        {
                            Response = presenter.Model.Data.PatternLengthTrackingEnabled ? "1" : "0";
                            break;
                        }
                    // The source index must lie below twice BERTChannlCount, with PPG and ED
                    // sources alternating: 0 PPG1, 1 ED1, 2 PPG2, up to 7 ED4. With a count value
                    // of 2 only 0..3 pass; out-of-range gives -221, not -220.
                    case CommandNumbers.CONFigureTRACkingPATLengthMASTerCmd:
                        {
                            if (param1 < 0 || param1 >= (int)presenter.Model.Data.BERTChannlCount * 2)
                            {
                                retval = -221;
                            }
                            else
                            {
                                var source = TrackingSource.PPG1;
                                var sourceNumber = (int)param1;
                                switch (sourceNumber)
                                {
                                    case 0:
                                        source = TrackingSource.PPG1;
                                        break;
                                    case 1:
                                        source = TrackingSource.ED1;
                                        break;
                                    case 2:
                                        source = TrackingSource.PPG2;
                                        break;
                                    case 3:
                                        source = TrackingSource.ED2;
                                        break;
                                    case 4:
                                        source = TrackingSource.PPG3;
                                        break;
                                    case 5:
                                        source = TrackingSource.ED3;
                                        break;
                                    case 6:
                                        source = TrackingSource.PPG4;
                                        break;
                                    case 7:
                                        source = TrackingSource.ED4;
                                        break;
                                    default:
                                        retval = -221;
                                        break;
                                }
                                // The update is verified by reading the source back; if the model
                                // still holds another source, -221 results.
                                if (retval == 0)
                                {
                                    presenter.UpdatePatternLengthTrackingSource(source);
                                    if (presenter.Model.Data.PatternLengthTrackingSource != source)
                                    {
                                        retval = -221;
                                    }
                                }
                            }
                            // The time dialog is refreshed on every path, including the rejected
                            // ones.
                            presenter.TimeDialog.GetValues();
                            break;
                        }
                    // Reverse mapping of the indices above; an unlisted source leaves Response
                    // empty.
                    case CommandNumbers.CONFigureTRACkingPATLengthMASTerQry:
                        {
                            var source = presenter.Model.Data.PatternLengthTrackingSource;
                            switch (source)
                            {
                                case TrackingSource.PPG1:
                                    Response = "0";
                                    break;
                                case TrackingSource.ED1:
                                    Response = "1";
                                    break;
                                case TrackingSource.PPG2:
                                    Response = "2";
                                    break;
                                case TrackingSource.ED2:
                                    Response = "3";
                                    break;
                                case TrackingSource.PPG3:
                                    Response = "4";
                                    break;
                                case TrackingSource.ED3:
                                    Response = "5";
                                    break;
                                case TrackingSource.PPG4:
                                    Response = "6";
                                    break;
                                case TrackingSource.ED4:
                                    Response = "7";
                                    break;
                            }
                            break;
                        }
                    // The measure queries delegate to StopAndStartMeasurementResult. The plain
                    // forms use the amplitude/time channel and the Channel forms argument.Channel,
                    // each with the amplitude or the time item list.
                    case CommandNumbers.MEASureAMPLitudeQry:
                        {
                            Response = StopAndStartMeasurementResult(argument.Presenter, argument.Presenter.Model.Data.InnerAmplitudeTimeChannel, NRZAmplitudeItemsForMeasure);
                            break;
                        }
                    case CommandNumbers.MEASureAMPLitudeChannelQry:
                        {
                            Response = StopAndStartMeasurementResult(argument.Presenter, argument.Channel, NRZAmplitudeItemsForMeasure);
                            break;
                        }
                    case CommandNumbers.MEASureTIMEQry:
                        {
                            Response = StopAndStartMeasurementResult(argument.Presenter, argument.Presenter.Model.Data.InnerAmplitudeTimeChannel, NRZTimeItems);
                            break;
                        }
                    case CommandNumbers.MEASureTIMEChannelQry:
                        {
                            Response = StopAndStartMeasurementResult(argument.Presenter, argument.Channel, NRZTimeItems);
                            break;
                        }
                    // One-shot amplitude histogram: stops all channels, switches to Eye mode,
                    // turns histogram results on if needed, sets the Amplitude axis, restarts and
                    // waits before reading four values. A SettingConflict sets -221 but the
                    // sequence still runs to the end.
                    case CommandNumbers.MEASureHISTogramAMPLitudeQry:
                        {
                            presenter.StopMeasurement(Channels.AllChannels);
                            presenter.UpdateSamplingModeUI(SamplingModeUI.Eye);
                            var axis = presenter.Model.Data.HistogramAxis;
                            if (presenter.Model.Data.HistogramDisplayResult == false)
                            {
                                if (presenter.UpdateAllMeasurementOnOff(MeasurementType.Histogram) == ScopeError.SettingConflict)
                                {
                                    retval = -221;
                                }
                            }
                            if (axis != HistogramAxis.Amplitude)
                            {
                                presenter.UpdateHistogramAxis(HistogramAxis.Amplitude);
                            }
                            presenter.StartMeasurement(Channels.AllChannels);
                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            // Waits with WaitForCompletedMeasurement, unlike the FETCh histogram
                            // queries, which use WaitForFirstMeasurement.
                            WaitForCompletedMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);
                            break;
                        }
                    // Same sequence as the amplitude form, with the Time axis.
                    case CommandNumbers.MEASureHISTogramTIMEQry:
                        {
                            presenter.StopMeasurement(Channels.AllChannels);
                            presenter.UpdateSamplingModeUI(SamplingModeUI.Eye);
                            var axis = presenter.Model.Data.HistogramAxis;
                            if (presenter.Model.Data.HistogramDisplayResult == false)
                            {
                                if (presenter.UpdateAllMeasurementOnOff(MeasurementType.Histogram) == ScopeError.SettingConflict)
                                {
                                    retval = -221;
                                }
                            }
                            if (axis != HistogramAxis.Time)
                            {
                                presenter.UpdateHistogramAxis(HistogramAxis.Time);
                            }
                            presenter.StartMeasurement(Channels.AllChannels);
                            var ch = presenter.Model.Data.InnerHistogramChannel;
                            WaitForCompletedMeasurement(presenter, ch);
                            var displayEqualizerWaveform = presenter.Model[ch].DisplayEqualizerWaveform;
                            Response = presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Mean) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.StdDev) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.PeakToPeak) + ","
                                + presenter.Model.Result[ch].HistogramResults[displayEqualizerWaveform].ToString(HistogramResultData.HistogramResultType.Hits);

                            break;
                        }
                    // Mask test result as "total samples,failed samples". Refused with -221 when
                    // any channel carries a PAM4 signal or pattern search is on.
                    case CommandNumbers.MEASureMASKQry:
                        {
                            if (presenter.Model.Data.Any(data => data.SignalType.IsPAM4()) || presenter.Model.Data.PatternSearchEnable == true)
                            {
                                retval = -221;
                                break;
                            }
                            presenter.StopMeasurement(Channels.AllChannels);
                            presenter.UpdateSamplingModeUI(SamplingModeUI.Eye);
                            // InnerMaskChannel is read after the switch to Eye mode; mask testing
                            // is enabled for all if that channel has it off, and the same channel
                            // is then waited on and read.
                            var ch = presenter.Model.Data.InnerMaskChannel;
                            if (presenter.Model.Data[ch].MaskTestEnabled == false)
                            {
                                if (presenter.UpdateAllMeasurementOnOff(MeasurementType.MaskTest) == ScopeError.SettingConflict)
                                {
                                    retval = -221;
                                }
                            }
                            presenter.StartMeasurement(Channels.AllChannels);
                            WaitForCompletedMeasurement(presenter, ch);
                            Response = presenter.Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TotalNumberOfSamples) + "," + presenter.Model.Result[ch].MaskTestResult.ToString(CMaskTestResults.MaskTestResults.TotalFailedSamples);
                            break;
                        }
                    // Deletes the user label for the given channel type; the three forms differ
                    // only in ChannelType.
                    case CommandNumbers.DISPlayLABelDELeteChannelCmd:
                    case CommandNumbers.DISPlayLABelDELeteALLCmd:
                    case CommandNumbers.DISPlayLABelDELeteCmd:
                        {
                            presenter.DeleteUserLabelString(argument.ChannelType);
                            break;
                        }
                    // Sets a user label, optionally with a rectangle position.
                    case CommandNumbers.DISPlayLABelChannelCmd:
                    case CommandNumbers.DISPlayLABelALLCmd:
                    case CommandNumbers.DISPlayLABelCmd:
                        {
                            var label = argument.ParamString;
                            // A null label gives -220. The length limit applies before quotes are
                            // stripped, so surrounding quotes count toward MaxUserLabelLength.
                            if (label == null || label.Length > MaxUserLabelLength)
                            {
                                retval = -220;
                            }
                            else if (label != string.Empty)
                            {
                                var builder = new StringBuilder(label);
                                // Removes at most one leading and one trailing double quote, so a
                                // quoted ABC becomes ABC.
                                if (builder[0] == '"')
                                    builder.Remove(0, 1);
                                if (builder[builder.Length - 1] == '"')
                                    builder.Remove(builder.Length - 1, 1);
                                label = builder.ToString();
                            }
                            // rectX and rectY come from param2 and param3, truncated to int.
                            var useRect = false;
                            var rectX = (int)param2;
                            var rectY = (int)param3;
                            if (retval == 0)
                            {
                                // One parameter sets only the label; two is refused; three also
                                // validates the X and Y position against the UserLabelRectX and
                                // UserLabelRectY parameters; more than three is refused.
                                switch (count)
                                {
                                    case 1:
                                        break;
                                    case 2:
                                        retval = -220;
                                        break;
                                    case 3:
                                        var rectXParameter = presenter.Model.Data.GetParameter(ScopeParameterID.UserLabelRectX);
                                        var rectYParameter = presenter.Model.Data.GetParameter(ScopeParameterID.UserLabelRectY);
                                        if (!rectXParameter.IsValidValue(rectX) || !rectYParameter.IsValidValue(rectY))
                                            retval = -220;
                                        else
                                            useRect = true;
                                        break;
                                    default:
                                        retval = -220;
                                        break;
                                }
                            }
                            // A label position is refused with -221 while DisplayInformation is
                            // set.
                            if (retval == 0 && presenter.Model.Data.DisplayInformation && useRect)
                            {
                                retval = -221;
                            }
                            if (retval != 0)
                                break;

                            // The position is staged in the Temp fields before the label update.
                            if (useRect)
                            {
                                presenter.Model.Data.TempUserLabelRectX = rectX;
                                presenter.Model.Data.TempUserLabelRectY = rectY;
                            }
                            presenter.UpdateUserLabelString(label, argument.ChannelType);
                            break;
                        }
                    // Any nonzero Param1 turns histogram results on through Convert.ToBoolean;
                    // SettingConflict gives -221.
                    case CommandNumbers.CONFigureHISTogramCmd:
                        {
                            if (argument.Presenter.UpdateHistogramDisplayResult(Convert.ToBoolean(argument.Param1)) == ScopeError.SettingConflict)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureHISTogramQry:
                        {
                            Response = presenter.Model.Data.HistogramDisplayResult ? "1" : "0";
                            break;
                        }
                    // 0 selects Time and 1 Amplitude; any other value, fractional ones included,
                    // gives -220. The query answers "AMPLitude" or "TIME".
                    case CommandNumbers.CONFigureHISTogramAXISCmd:
                        {
                            if (param1 == 0)
                            {
                                presenter.UpdateHistogramAxis(HistogramAxis.Time);
                            }
                            else if (param1 == 1)
                            {
                                presenter.UpdateHistogramAxis(HistogramAxis.Amplitude);
                            }
                            else
                            {
                                retval = -220;
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureHISTogramAXISQry:
                        {
                            Response = presenter.Model.Data.HistogramAxis == HistogramAxis.Amplitude ? "AMPLitude" : "TIME";
                            break;
                        }
                    // Mask test on or off: param1 must be exactly 0 or 1. Only a SettingConflict
                    // error summary gives -221.
                    case CommandNumbers.CONFigureMASKChannelCmd:
                    case CommandNumbers.CONFigureMASKALLCmd:
                    case CommandNumbers.CONFigureMASKCmd:
                        {
                            if ((param1 != 0) && (param1 != 1))
                            {
                                retval = -220;
                                break;
                            }
                            var isEnable = (param1 == 1);
                            if (argument.ChannelType == ChannelType.ACTIVE)
                            {
                                // For the ACTIVE type the shared argument's Channel is overwritten
                                // with InnerMaskChannel.
                                argument.Channel = presenter.Model.Data.InnerMaskChannel;
                            }
                            if (presenter.UpdateMaskTestEnabled(argument.ChannelType, isEnable).ErrorSummary == ScopeError.SettingConflict)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    // Integer parts 0 or 2 are accepted, so 1 is refused. Anything but exactly 0
                    // then selects UserDefined, which includes 0.5 and 2.5.
                    case CommandNumbers.CONFigureMASKALGorithmCmd:
                        {
                            if ((int)param1 != 0 && (int)param1 != 2)
                            {
                                retval = -220;
                                break;
                            }

                            if (param1 == 0)
                            {
                                presenter.UpdateMaskAlignmentType(MaskAlignmentType.ZeroOneCrossing);
                            }
                            else
                            {
                                presenter.UpdateMaskAlignmentType(MaskAlignmentType.UserDefined);
                            }
                            break;
                        }
                    // Answers "2" for every type other than ZeroOneCrossing.
                    case CommandNumbers.CONFigureMASKALGorithmQry:
                        {
                            Response = presenter.Model.Data.MaskAlignmentType == MaskAlignmentType.ZeroOneCrossing ? "0" : "2";
                            break;
                        }
                    // Nonzero enables area restriction; SettingConflict gives -221.
                    case CommandNumbers.CONFigureMASKAREaRESTrictionCmd:
                        {
                            if (presenter.UpdateMaskAreaRestrictionEnabled(param1 != 0) == ScopeError.SettingConflict)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    // The restriction queries answer only for an NRZ active signal; other signal
                    // types give -221.
                    case CommandNumbers.CONFigureMASKAREaRESTrictionQry:
                        {
                            if (!presenter.Model.Data.Active.SignalType.IsNRZ())
                            {
                                retval = -221;
                            }
                            else
                            {
                                Response = presenter.Model.Data.MaskAreaRestrictionEnabled ? "1" : "0";
                            }
                            break;
                        }
                    // Range checking is left to the presenter: SettingConflict becomes -221 and
                    // ArgumentOutOfRange -220. The angle is truncated to int.
                    case CommandNumbers.CONFigureMASKAREaRESTrictionANGLeCmd:
                        {
                            var errorCode = presenter.UpdateMaskAreaRestrictionAngle((int)param1);
                            switch (errorCode)
                            {
                                case ScopeError.SettingConflict:
                                    {
                                        retval = -221;
                                        break;
                                    }
                                case ScopeError.ArgumentOutOfRange:
                                    {
                                        retval = -220;
                                        break;
                                    }
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMASKAREaRESTrictionANGLeQry:
                        {
                            if (!presenter.Model.Data.Active.SignalType.IsNRZ())
                            {
                                retval = -221;
                            }
                            else
                            {
                                var maskAreaRestrictionAngle = presenter.Model.Data.MaskAreaRestrictionAngle;
                                Response = maskAreaRestrictionAngle.ToString();
                            }
                            break;
                        }
                    // Same error mapping for the width, which is passed without truncation.
                    case CommandNumbers.CONFigureMASKAREaRESTrictionWIDThCmd:
                        {
                            var errorCode = presenter.UpdateMaskAreaRestrictionWidth(param1);
                            switch (errorCode)
                            {
                                case ScopeError.SettingConflict:
                                    {
                                        retval = -221;
                                        break;
                                    }
                                case ScopeError.ArgumentOutOfRange:
                                    {
                                        retval = -220;
                                        break;
                                    }
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMASKAREaRESTrictionWIDThQry:
                        {
                            if (!presenter.Model.Data.Active.SignalType.IsNRZ())
                            {
                                retval = -221;
                            }
                            else
                            {
                                Response = presenter.Model.Data.MaskAreaRestrictionWidth.ToString("0.00");
                            }
                            break;
                        }
                    // Loads a mask file named by ParamString; any failure result gives -220.
                    case CommandNumbers.CONFigureMASKRECallCmd:
                        {
                            if (presenter.UpdateEyeMaskFile(argument.ParamString).IsFailure())
                            {
                                retval = -220;
                            }
                            break;
                        }
                    // Answers the file name after the last backslash, in quotes; with no backslash
                    // the whole stored path is used, and an empty result reads N/A in quotes. A
                    // stored dir\name.msk reads "name.msk".
                    case CommandNumbers.CONFigureMASKRECallQry:
                        {
                            Response = presenter.Model.Data.UserDefinedMaskFile.Substring(presenter.Model.Data.UserDefinedMaskFile.LastIndexOf('\\') + 1);
                            if (Response == "")
                            {
                                Response = "N/A";
                            }
                            Response = "\"" + Response + "\"";
                            break;
                        }
                    // 0 one-shot, 1 continuous; values between, such as 0.5, pass the range check
                    // and select continuous.
                    case CommandNumbers.CONFigureMASKMARGinCONTupdateCmd:
                        {
                            if (param1 < 0 || param1 > 1)
                            {
                                retval = -220;
                                break;
                            }

                            if (param1 == 0)
                            {
                                presenter.UpdateMaskMarginTestType(MaskMarginTestType.OneShot);
                            }
                            else
                            {
                                presenter.UpdateMaskMarginTestType(MaskMarginTestType.Continuous);
                            }
                            break;
                        }
                    case CommandNumbers.CONFigureMASKMARGinCONTupdateQry:
                        {
                            Response = presenter.Model.Data.MaskMarginTestType == MaskMarginTestType.OneShot ? "0" : "1";
                            break;
                        }
                    // Mask alignment markers: 0..1 accepted, any nonzero value enables.
                    case CommandNumbers.CONFigureMASKUSERMARKerCmd:
                        {
                            if (param1 < 0 || param1 > 1)
                            {
                                retval = -220;
                                break;
                            }

                            presenter.UpdateMaskAlignmentMarkersEnabled(param1 != 0);
                            break;
                        }
                    case CommandNumbers.CONFigureMASKUSERMARKerQry:
                        {
                            Response = presenter.Model.Data.MaskAlignMarkersEnabled ? "1" : "0";
                            break;
                        }
                    // Mask marker X1 must lie in BitOffset..BitOffset + BitScale in UI, with
                    // picoseconds converted first by the same formula as the marker commands.
                    case CommandNumbers.CONFigureMASKUSERLOCationX1Cmd:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                param1 = param1 * (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier) / 1000000000000;
                            }

                            if (param1 < presenter.Model.Data.BitOffset || param1 > (presenter.Model.Data.BitOffset + presenter.Model.Data.BitScale))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMaskAlignmentMarkerX1(param1);
                            break;
                        }
                    // Same picosecond/UI formatting as the marker location queries, with two
                    // decimals in UI.
                    case CommandNumbers.CONFigureMASKUSERLOCationX1Qry:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var value = presenter.Model.Data.MaskAlignmentMarkerX1 * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                Response = value.ToString("0");
                            }
                            else
                            {
                                Response = presenter.Model.Data.MaskAlignmentMarkerX1.ToString("0.00");
                            }
                            break;
                        }
                    // The delta must keep X1 + delta inside the span: 0..BitOffset + BitScale −
                    // X1. Offset 0, scale 2 and X1 0.5 allow up to 1.5.
                    case CommandNumbers.CONFigureMASKUSERLOCationXDELtaCmd:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                param1 = param1 * (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier) / 1000000000000;
                            }

                            if (param1 < 0 || param1 > (presenter.Model.Data.BitOffset + presenter.Model.Data.BitScale - presenter.Model.Data.MaskAlignmentMarkerX1))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMaskAlignmentMarkerXDelta(param1);
                            break;
                        }
                    case CommandNumbers.CONFigureMASKUSERLOCationXDELtaQry:
                        {
                            if (presenter.Model.Data.TimeUnit == TimeUnit.Time)
                            {
                                var value = presenter.Model.Data.MaskAlignmentMarkerXDelta * 1000000000000 / (presenter.Model.Data.Firmware.ClockFrequency * 10d * presenter.Model.Data.Firmware.ClockFrequencyMultiplier);
                                Response = value.ToString("0");
                            }
                            else
                            {
                                Response = presenter.Model.Data.MaskAlignmentMarkerXDelta.ToString("0.00");
                            }
                            break;
                        }
                    // Y1 for the mask channel must lie within YTop − YRange..YTop, with no 0.005
                    // slack, unlike the marker Y commands.
                    case CommandNumbers.CONFigureMASKUSERLOCationY1Cmd:
                        {
                            if (param1 > presenter.Model[presenter.Model.Data.InnerMaskChannel].YTop || param1 < (presenter.Model[presenter.Model.Data.InnerMaskChannel].YTop - presenter.Model[presenter.Model.Data.InnerMaskChannel].YRange))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMaskAlignmentMarkerY1(presenter.Model.Data.InnerMaskChannel, param1);
                            break;
                        }
                    case CommandNumbers.CONFigureMASKUSERLOCationY1Qry:
                        {
                            Response = presenter.Model[presenter.Model.Data.InnerMaskChannel].MaskAlignmentMarkerY1.ToString("0.00");
                            break;
                        }
                    // Delta ranges from 0 to the distance between Y1 and the bottom edge YTop −
                    // YRange; YTop 100, YRange 200 and Y1 50 allow up to 150.
                    case CommandNumbers.CONFigureMASKUSERLOCationYDELtaCmd:
                        {
                            if (param1 < 0 || param1 > presenter.Model[presenter.Model.Data.InnerMaskChannel].MaskAlignmentMarkerY1 - (presenter.Model[presenter.Model.Data.InnerMaskChannel].YTop - presenter.Model[presenter.Model.Data.InnerMaskChannel].YRange))
                            {
                                retval = -220;
                                break;
                            }
                            presenter.UpdateMaskAlignmentMarkerYDelta(presenter.Model.Data.InnerMaskChannel, param1);
                            break;
                        }
                    case CommandNumbers.CONFigureMASKUSERLOCationYDELtaQry:
                        {
                            Response = presenter.Model[presenter.Model.Data.InnerMaskChannel].MaskAlignmentMarkerYDelta.ToString("0.00");
                            break;
                        }
                    // Applies the current mask; SettingConflict gives -221.
                    case CommandNumbers.CONFigureMASKUPDateCmd:
                        {
                            if (presenter.UpdateCurrentMeasurementMask() == ScopeError.SettingConflict)
                            {
                                retval = -221;
                            }
                            break;
                        }
                    // Command numbers without a case fall here and return success with no
                    // response.
                    default:
                        {
                            break;
                        }
                }

                // Single exit for every case that breaks; cases that returned early skip it.
                return retval;
            };

            // func() runs inside the initializer before Response and ResponseBytes are read, since
            // initializer assignments run in order; reading them before the call would return the
            // empty defaults.
            return new RemoteCommandResult
                {
                    ErrorCode = (AMReturnCodes)func(),
                    QueryRespose = Response,
                    ResponseBytes = ResponseBytes
                };
        }

    }
}
