/*
 * Turns queued scope traces into per-channel sample data and drives the multi-call steps of a
 * pattern and jitter measurement sequence, all through shared state in Model.Data. GetTraceData
 * takes one trace from the selected channel's queue, converts it with TraceDataToCalcSampleData,
 * and averages it with MakeAccumulate and MakeAverage. The step methods SearchTimeOffsetCenter,
 * MakeBitPattern, MakeOffsetAdjustFine and GetDataPatternSearch each start with that call and
 * return 0 when done, 1 or 2 to be called again, and -1 on failure. PreMakeBitPattern resets the
 * counters and arrays that MakeBitPattern then reads over later calls. The rest are helpers for
 * scope rate, pattern length, thresholds and restoring saved settings.
 */
using System;
using System.Linq;

namespace ApplicationWaveForm
{
    internal partial class ScopePresenter
    {
        /// <summary>
        /// Reads one averaged trace and takes the TimeOffset that CalculateAutoScale finds in it.
        /// It keeps that value in psTimeOffset and sends it to the firmware as the bit offset, with
        /// the bit scale taken from psSetBitonScreen. All channels are stopped while these values
        /// change and started again afterwards.
        /// </summary>
        public int SearchTimeOffsetCenter()
        {
            long lChannel;
            double dTemp;

            // GetTraceData's 2 (not ready or stopped) and 1 (unusable trace) are passed through
            // unchanged. Any other nonzero code becomes -1.
            int iRet = GetTraceData(Model.Data.psCalcSampleData);
            if (iRet != 0)
            {
                if (iRet == 2)
                {
                    return 2;
                }
                else if (iRet == 1)
                {
                    return 1;
                }
                return -1;
            }

            // Differential shares slot 0 with channel A. Any other target ends the step with -1
            // before a sample array is indexed.
            switch (Model.Data.PrmJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                case Scope.PrmJitMeasTarget.Differential:
                    lChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    lChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    lChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    lChannel = 3;
                    break;
                default:
                    return -1;
            }

            dTemp = MeasurementFunctions.CalculateAutoScale(Model.Data.psCalcSampleData[lChannel].Sample).TimeOffset;
            // One wrap in each direction puts offsets from -1 up to just below 2 into [0, 1). For
            // example, 1.3 becomes 0.3 and -0.2 becomes 0.8.
            if (dTemp >= 1)
            {
                dTemp -= 1;
            }

            if (dTemp < 0)
            {
                dTemp += 1;
            }
            Model.Data.psTimeOffset = dTemp;
            // The offset and bit scale are written only while all channels are stopped.
            // StartMeasurement at the end restarts them with the new values.
            StopMeasurement(Scope.Channels.AllChannels);
            Model.Data.FirmwareBitOffset = Model.Data.psTimeOffset;
            Model.Data.BitScale = (ushort)Model.Data.psSetBitonScreen;

            TimeDialog.GetValues();
            // The DataIndex of the trace just used is replaced with -1, so this held copy no
            // longer carries the index of that trace.
            Model.Data.psCalcSampleData[lChannel].DataIndex = -1;

            StartMeasurement(Scope.Channels.AllChannels);
            return 0;
        }

        /// <summary>
        /// Blocks, polling every 10 ms, until a trace can be dequeued for the target channel or
        /// JitterProcStopFlag is set. It writes the converted trace into the caller's array and
        /// folds it into the running average. It returns 2 while measurement is not running, before
        /// the first measurement completes, when stopped, or while fewer than psAverageTimes traces
        /// have been gathered. Otherwise it returns the conversion's code.
        /// </summary>
        public int GetTraceData(CalcSampleData[] pCalcSampleData)
        {
            var bReadTraceData = false;
            var iRet = -1;
            Scope.PrmJitMeasTarget lJitMeasTarget;
            Scope.Channel lChannel;

            if (!Model.Running)
            {
                // When not running, the jitter process is stopped here. The Running check below
                // then returns 2 as well.
                StopJitterProc();
            }

            lJitMeasTarget = Model.Data.PrmJitMeasTarget;
            lChannel = PrmJitMeasTargettoChannel(lJitMeasTarget);
            // With psScopeCalcDiffEnable set, the trace is always read from channel A, whatever
            // the target.
            if (Model.Data.psScopeCalcDiffEnable)
            {
                lChannel = Scope.Channel.A;
            }
            if (!Model.Running || !Model.Result[lChannel].FirstMeasurementCompleted)
            {
                return 2;
            }

            while (!bReadTraceData)
            {
                // The Count check is made outside the lock, so the queue can be empty again once
                // the lock is taken. The catch below handles that case by sleeping and retrying,
                // or by returning 2 if a stop was requested.
                if (Model.Result[lChannel].RemoteTraceDataQueue.Count != 0)
                {
                    SampleDataWithIndex sdwiGet;

                    lock (Model.Result[lChannel].RemoteTraceDataQueueLock)
                    {
                        try
                        {
                            sdwiGet = Model.Result[lChannel].RemoteTraceDataQueue.Dequeue();
                        }
                        catch
                        {
                            if (Model.Data.JitterProcStopFlag)
                            {
                                return 2;
                            }
                            System.Threading.Thread.Sleep(10);
                            continue;
                        }
                    }

                    // The converted trace goes into the slot indexed by the Scope.Channel value.
                    // On a nonzero code, no accumulation happens and that code is returned.
                    iRet = TraceDataToCalcSampleData(sdwiGet, out pCalcSampleData[(int)lChannel]);
                    bReadTraceData = true;
                }
                else
                {
                    if (Model.Data.JitterProcStopFlag)
                    {
                        return 2;
                    }
                    System.Threading.Thread.Sleep(10);
                }
            }

            if (iRet == 0)
            {
                // psAverageLoopTimes is never reset here. For example, with psAverageTimes = 4,
                // calls 1 to 3 only accumulate and return 2, and call 4 returns the sum divided by
                // 4. From call 5 on, every call returns an average, because the accumulator then
                // decays (see MakeAccumulate).
                Model.Data.psAverageLoopTimes++;

                MakeAccumulate(pCalcSampleData, Model.Data.psAccumulateSampleData, (int)lChannel, Model.Data.psAverageTimes, Model.Data.psAverageLoopTimes);

                if (Model.Data.psAverageLoopTimes < Model.Data.psAverageTimes)
                {
                    return 2;
                }

                MakeAverage(pCalcSampleData, Model.Data.psAccumulateSampleData, (int)lChannel, Model.Data.psAverageTimes, Model.Data.psAverageLoopTimes);
            }
            return iRet;
        }

        /// <summary>
        /// Builds the output even on failure, so the out value is always assigned. Without pattern
        /// search, the record is joined to itself, so a 1000-sample record becomes 2000 samples.
        /// That doubling happens before the length check, so a raw record above 16384 samples fails
        /// that check.
        /// </summary>
        public int TraceDataToCalcSampleData(SampleDataWithIndex sdwi, out CalcSampleData pCalcSampleData)
        {
            pCalcSampleData = new CalcSampleData();
            pCalcSampleData.DataIndex = sdwi.DataIndex;

            if (Model.Data.PatternSearchEnable)
            {
                pCalcSampleData.Sample = sdwi.SampleData;
            }
            else
            {
                pCalcSampleData.Sample = sdwi.SampleData.Concat(sdwi.SampleData).ToArray();
            }

            // A trace whose DataIndex is 0 is rejected with 1. This check runs before the length
            // and NaN checks.
            if (pCalcSampleData.DataIndex == 0)
            {
                return 1;
            }

            // The range 1 to 32768 matches the 32768-element arrays that PreMakeBitPattern and
            // MakeBitPattern allocate.
            if (pCalcSampleData.Sample.Length < 1 || pCalcSampleData.Sample.Length > 32768)
            {
                return -1;
            }

            if (pCalcSampleData.Sample.Any(dTemp => double.IsNaN(dTemp)))
            {
                return 1;
            }

            // psSampleDataLength is updated only for a trace that passed every check.
            Model.Data.psSampleDataLength = pCalcSampleData.Sample.Length;
            return 0;
        }

        /// <summary>
        /// Must run before a series of MakeBitPattern calls. It clears the five-pass counter, the
        /// accumulator and the retry counter, and puts the firmware offset back to psTimeOffset. It
        /// also records the current total divider and sampling rate. For example, a bitrate of
        /// 10000 with a divider of 50 gives 10000 * 1000 / 50 = 200000.
        /// </summary>
        public int PreMakeBitPattern()
        {
            Model.Data.FirmwareBitOffset = Model.Data.psTimeOffset;
            ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            Model.Data.psAccumulateBitPatternTimes = 0;
            Model.Data.psAccumulateBitPattern = new long[32768];
            Model.Data.psMakeBitPatternTimes = 0;
            Model.Data.psCurrentTotalDivider = Model.Data.Firmware.TotalDivider;
            Model.Data.psCurrentSamplingRate = Model.Data.JitterParam.PrmJitBitrate * 1000 / Model.Data.psCurrentTotalDivider;
            return 0;
        }

        /// <summary>
        /// Works as a state machine over repeated calls and returns 1 until the result is ready.
        /// Pass 0 adds MakeCoherentBitPattern's pattern to the accumulator. Passes 1 to 4 each add
        /// one majority-voted pattern, so each position holds a vote count from 0 to 5. Then every
        /// position must agree across all five passes, or the offset is shifted and the passes
        /// start again. The final call writes psBitPattern and stores in psTd[lChannel] the
        /// position found by CalcSlopeModel, as a fraction of the pattern length.
        /// </summary>
        public int MakeBitPattern()
        {
            long lChannel;
            double[] dSample;

            int iRet = GetTraceData(Model.Data.psCalcSampleData);
            if (iRet != 0)
            {
                if (iRet == 2)
                {
                    return 2;
                }
                else if (iRet == 1)
                {
                    return 1;
                }
                return -1;
            }

            switch (Model.Data.PrmJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                case Scope.PrmJitMeasTarget.Differential:
                    lChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    lChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    lChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    lChannel = 3;
                    break;
                default:
                    return -1;
            }

            // The pattern length indexes psAccumulateBitPattern, which has 32768 elements. A
            // longer pattern would run past its end.
            dSample = Model.Data.psCalcSampleData[lChannel].Sample;

            long lDataLength = Model.Data.psCalcSampleData[lChannel].Sample.Length;
            long lPatternLength = Model.Data.JitterParam.PrmJitTestpatternLength;
            var lOffset = 0L;

            if (Model.Data.psAccumulateBitPatternTimes == 0)
            {
                MakeCoherentBitPattern(dSample, lDataLength, lChannel);
                for (lOffset = 0; lOffset < lPatternLength; lOffset++)
                {
                    Model.Data.psAccumulateBitPattern[lOffset] += Model.Data.psBitPattern[lOffset];
                }
                Model.Data.psAccumulateBitPatternTimes++;
                return 1;
            }

            if (Model.Data.psAccumulateBitPatternTimes < 5)
            {
                var lLongBitPattern = new long[lDataLength];
                CalcCoherentBitPattern(dSample, ref lLongBitPattern, lDataLength, lChannel);

                // Folds the per-sample bits onto one pattern period. For example, with 1000
                // samples and a pattern of 127, the loop count is 7, and samples 0 to 888 are
                // summed into positions 0 to 126. With fewer samples than the pattern length, the
                // count is forced to 1, and positions past the data stay 0.
                var lTempLoopCount = lDataLength / lPatternLength;
                if (lTempLoopCount == 0)
                {
                    lTempLoopCount = 1;
                }

                var lShortBitPattern = new long[lPatternLength];
                for (lOffset = 0; lOffset < lTempLoopCount * lPatternLength && lOffset < lDataLength; lOffset++)
                {
                    var lBP = lOffset % lPatternLength;
                    lShortBitPattern[lBP] += lLongBitPattern[lOffset];
                }

                for (lOffset = 0; lOffset < lPatternLength; lOffset++)
                {
                    // A position counts as a 1 for this pass when at least half of its folded
                    // copies were 1. For example, 4 of 7 gives 0.57, which counts.
                    if ((lShortBitPattern[lOffset] / (double)lTempLoopCount) >= 0.5)
                    {
                        Model.Data.psAccumulateBitPattern[lOffset]++;
                    }
                }
                Model.Data.psAccumulateBitPatternTimes++;
                return 1;
            }

            {
                var iFailedBit = 0;
                for (lOffset = 0; lOffset < lPatternLength; lOffset++)
                {
                    // After five passes, a count of 0 or 5 means every pass agreed. Any other
                    // count is a position that flipped between passes.
                    if (Model.Data.psAccumulateBitPattern[lOffset] != 5 && Model.Data.psAccumulateBitPattern[lOffset] != 0)
                    {
                        iFailedBit++;
                    }
                }
                if (iFailedBit != 0)
                {
                    Model.Data.psMakeBitPatternTimes++;
                    // The first two disagreements shift the offset by 0.5 and then 1.0 bit from
                    // psTimeOffset, and all five passes are redone. On the third disagreement,
                    // this check fails and the code falls through to the majority vote below.
                    if (Model.Data.psMakeBitPatternTimes < 3)
                    {
                        Model.Data.FirmwareBitOffset = Model.Data.psTimeOffset + 0.5 * Model.Data.psMakeBitPatternTimes;
                        ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                        Model.Data.psAccumulateBitPatternTimes = 0;
                        Model.Data.psAccumulateBitPattern = new long[32768];
                        return 1;
                    }
                }
            }

            for (lOffset = 0; lOffset < lPatternLength; lOffset++)
            {
                // More than 2 of the 5 votes, so 3 or more, makes the final bit 1.
                if (Model.Data.psAccumulateBitPattern[lOffset] > 2)
                {
                    Model.Data.psBitPattern[lOffset] = 1;
                }
                else
                {
                    Model.Data.psBitPattern[lOffset] = 0;
                }
            }

            long lTempPosi = 0;
            CalcSlopeModel(Model.Data.psBitPattern, lPatternLength, ref lTempPosi);
            Model.Data.psTd[lChannel] = lTempPosi / (double)lPatternLength;
            return 0;
        }

        /// <summary>
        /// Writes psTimeOffset back as the firmware bit offset and clears every channel's display,
        /// undoing any shift left by MakeBitPattern or MakeOffsetAdjustFine.
        /// </summary>
        public int MakeBitPatternReset()
        {
            if (Model.Data.psTimeOffset >= 0 || Model.Data.psTimeOffset <= 32768)
            {
                Model.Data.FirmwareBitOffset = Model.Data.psTimeOffset;
                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
            }
            else
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Looks for the bit offset with the lowest phase deviation, one trace per call. The coarse
        /// phase steps 0.05 bit from psTimeOffset for at most 24 steps. The fine phase steps 0.01
        /// bit from the coarse step before the minimum. It returns 1 while stepping, and 0 when the
        /// fine search ends or the coarse step count has reached 24. psPhaseOffsetTime and
        /// psPhaseFineOffsetTime carry the position in the search between calls.
        /// </summary>
        public int MakeOffsetAdjustFine()
        {
            bool bDlgExist = false;
            double dTargetBitOffset = 0;

            int iRet = GetTraceData(Model.Data.psCalcSampleData);
            if (iRet != 0)
            {
                if (iRet == 2)
                {
                    return 2;
                }
                else if (iRet == 1)
                {
                    return 1;
                }
                return -1;
            }

            Scope.PrmJitMeasTarget lJitMeasTarget = Model.Data.PrmJitMeasTarget;
            long lChannel;
            switch (lJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                case Scope.PrmJitMeasTarget.Differential:
                    lChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    lChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    lChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    lChannel = 3;
                    break;
                default:
                    return -1;
            }

            var dPhaseDeviation = CalcPhaseDeviation(Model.Data.psCalcSampleData[lChannel].Sample, Model.Data.psCalcSampleData[lChannel].Sample.Length, lChannel);

            if (Model.Data.psPhaseOffsetTime < 24)
            {
                if (Model.Data.psPhaseFineOffsetTime == 0)
                {
                    // Stores the deviation for coarse step k, measured at psTimeOffset + 0.05 * k.
                    // The loop then checks whether any earlier step showed a drop into a value
                    // below 0.1.
                    Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime] = dPhaseDeviation;
                    var bTemp0 = false;
                    for (int i = 1; i < Model.Data.psPhaseOffsetTime + 1; i++)
                    {
                        if ((Model.Data.psPhaseOffsetTime != 0) && (Model.Data.psPhaseDeviation[i - 1] > Model.Data.psPhaseDeviation[i]) && (Model.Data.psPhaseDeviation[i] < 0.1))
                        {
                            bTemp0 = true;
                            break;
                        }
                    }

                    if (bTemp0)
                    {
                        // After such a drop, a rise at the latest step ends the coarse phase,
                        // unless the step before fell by more than 0.05. The fine phase then
                        // starts 0.01 past step k-1, with step k-1's deviation as fine entry 0.
                        // For example, with psTimeOffset 0.3 and k = 5, it starts at 0.3 + 0.2 +
                        // 0.01 = 0.51.
                        if (Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime - 1] < Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime])
                        {
                            var dPhaseDeviationM2 = Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime - 2];
                            var dPhaseDeviationM1 = Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime - 1];
                            if (!((dPhaseDeviationM2 > dPhaseDeviationM1) && ((dPhaseDeviationM2 - dPhaseDeviationM1) > 0.05)))
                            {
                                dTargetBitOffset = Model.Data.psTimeOffset + 0.05 * (Model.Data.psPhaseOffsetTime - 1) + 0.01;
                                Model.Data.psPhaseFineDeviation[0] = Model.Data.psPhaseDeviation[Model.Data.psPhaseOffsetTime - 1];
                                Model.Data.psPhaseFineOffsetTime = 1;
                            }
                        }
                    }
                    if (Model.Data.psPhaseFineOffsetTime == 0)
                    {
                        // Otherwise the next coarse step is taken. For example, from k = 3 to 4,
                        // with the offset psTimeOffset + 0.2.
                        Model.Data.psPhaseOffsetTime++;
                        dTargetBitOffset = Model.Data.psTimeOffset + 0.05 * Model.Data.psPhaseOffsetTime;
                    }
                }
                else
                {
                    // Fine entry j was measured 0.01 * j past coarse step k-1. If it is worse than
                    // entry j-1, the search ends and returns to offset 0.01 * (j-1). Otherwise it
                    // moves on to the next 0.01 step.
                    Model.Data.psPhaseFineDeviation[Model.Data.psPhaseFineOffsetTime] = dPhaseDeviation;
                    if (Model.Data.psPhaseFineDeviation[Model.Data.psPhaseFineOffsetTime - 1] < Model.Data.psPhaseFineDeviation[Model.Data.psPhaseFineOffsetTime])
                    {
                        dTargetBitOffset = Model.Data.psTimeOffset + 0.05 * (Model.Data.psPhaseOffsetTime - 1) + 0.01 * (Model.Data.psPhaseFineOffsetTime - 1);
                        bDlgExist = true;
                    }
                    else
                    {
                        Model.Data.psPhaseFineOffsetTime++;
                        dTargetBitOffset = Model.Data.psTimeOffset + 0.05 * (Model.Data.psPhaseOffsetTime - 1) + 0.01 * Model.Data.psPhaseFineOffsetTime;
                    }

                    // The fine phase ends after 20 steps even if the deviation is still falling.
                    // The offset set just above is kept.
                    if (Model.Data.psPhaseFineOffsetTime == 20)
                    {
                        bDlgExist = true;
                    }
                }

                if (dTargetBitOffset >= 0 || dTargetBitOffset <= 32768)
                {
                    Model.Data.FirmwareBitOffset = dTargetBitOffset;
                    ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                }
                else
                {
                    return -1;
                }
                // Every call that moves the offset also sets this DataIndex to -1. The deviation
                // for the next call comes from the trace GetTraceData reads then.
                Model.Data.psCalcSampleData[lChannel].DataIndex = -1;

                if (!bDlgExist)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Releases the integrated lock state (0) and stops the wait-state display. It refreshes
        /// the open setting dialog, if there is one, so it shows the end of the sequence.
        /// </summary>
        public int InitialSequenceEnd()
        {
            ScopeMainView.InvokeRequired_SetIntegratedLockState(0);
            Model.Data.WaitStateString.Stop();

            if (ScopeMainView.CurrentSettingDialog != null)
            {
                ScopeMainView.CurrentSettingDialog.UpdateView();
            }
            return 0;
        }

        /// <summary>
        /// Reads one trace the first time, marks jitter calculation as enabled with psCalcKind 1,
        /// and schedules MessageWait as the next timer. While calculation is already enabled, it
        /// schedules itself again. On 2, 1 or -1 from GetTraceData, it returns that code and
        /// NextTimerId is left unchanged.
        /// </summary>
        public int GetDataPatternSearch()
        {
            if (!Model.Data.JitterCalcEnable)
            {
                var iRet = GetTraceData(Model.Data.psCalcSampleData);
                if (iRet == 0)
                {
                    Model.Data.psCalcKind = 1;
                    Model.Data.JitterCalcEnable = true;
                }
                else if (iRet == 2)
                {
                    return 2;
                }
                else if (iRet == 1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }

                Model.Data.NextTimerId = Scope.TimerId.MessageWait;
            }
            else
            {
                Model.Data.NextTimerId = Scope.TimerId.GetDataPatternSearch;
            }
            return 0;
        }

        /// <summary>
        /// Sets the integrated lock state to 1, the counterpart of the 0 written by
        /// InitialSequenceEnd and JitterStoppedMeasurement.
        /// </summary>
        public int EndSequenceStart()
        {
            ScopeMainView.InvokeRequired_SetIntegratedLockState(1);
            return 0;
        }

        public int PatternSearchMeasurementStop()
        {
            return ScopeSamplingStop();
        }

        /// <summary>
        /// Copies the values held in the Save fields back into the live settings: sample count, bit
        /// scale, offset, pattern length, per-channel enable, scale, offset, attenuation,
        /// accumulation and skew, math channel, rise/fall time, and clock and data rates.
        /// UpdateParameterNumberOfSample runs before NumberOfSamples is overwritten. The channel
        /// button view is updated after the enables are restored. Pattern-length tracking is turned
        /// back on only when psPatternTrackingEnable was set, and that flag is cleared first.
        /// </summary>
        public int ParamReadEyePulse()
        {
            Model.Data.UpdateParameterNumberOfSample();
            Model.Data.NumberOfSamples = Model.Data.SaveNumberofSample;
            Model.Data.CustomNumberOfSamples = 0;
            Model.Data.BitScale = (ushort)Model.Data.SaveBitonScreen;
            Model.Data.FirmwareBitOffset = Model.Data.SaveTimeOffset;
            Model.Data.PatternLength = Model.Data.SavePatternLength;

            Model.Data[Scope.Channel.A].Enabled = Model.Data.SaveChannelA;
            Model.Data[Scope.Channel.B].Enabled = Model.Data.SaveChannelB;
            Model.Data[Scope.Channel.C].Enabled = Model.Data.SaveChannelC;
            Model.Data[Scope.Channel.D].Enabled = Model.Data.SaveChannelD;
            Model.Data.InnerActiveChannel = Model.Data.SaveInnerActiveChannel;
            ScopeMainView.UpdateViewChannelButton();

            Model.Data[Scope.Channel.A].Scale = Model.Data.SaveScaleChA;
            Model.Data[Scope.Channel.B].Scale = Model.Data.SaveScaleChB;
            Model.Data[Scope.Channel.C].Scale = Model.Data.SaveScaleChC;
            Model.Data[Scope.Channel.D].Scale = Model.Data.SaveScaleChD;
            Model.Data[Scope.Channel.A].ScaleOffset = Model.Data.SaveScaleOffsetChA;
            Model.Data[Scope.Channel.B].ScaleOffset = Model.Data.SaveScaleOffsetChB;
            Model.Data[Scope.Channel.C].ScaleOffset = Model.Data.SaveScaleOffsetChC;
            Model.Data[Scope.Channel.D].ScaleOffset = Model.Data.SaveScaleOffsetChD;
            Model.Data[Scope.Channel.A].ExternalAttenuation = Model.Data.SaveAttenuationChA;
            Model.Data[Scope.Channel.B].ExternalAttenuation = Model.Data.SaveAttenuationChB;
            Model.Data[Scope.Channel.C].ExternalAttenuation = Model.Data.SaveAttenuationChC;
            Model.Data[Scope.Channel.D].ExternalAttenuation = Model.Data.SaveAttenuationChD;

            UpdateChannelMathEnabled(Model.Data.SaveChannelMath);

            UpdateChannelMathCalculationType(Model.Data.SaveChannelMathDefine);

            Model.Data.ChannelMathScale = Model.Data.SaveChannelMathScale;
            Model.Data.ChannelMathOffset = Model.Data.SaveChannelMathOffset;

            Model.Data[Scope.Channel.A].AccumulationType = Model.Data.SaveAccumulationTypeChA;
            Model.Data[Scope.Channel.B].AccumulationType = Model.Data.SaveAccumulationTypeChB;
            Model.Data[Scope.Channel.C].AccumulationType = Model.Data.SaveAccumulationTypeChC;
            Model.Data[Scope.Channel.D].AccumulationType = Model.Data.SaveAccumulationTypeChD;

            Model.Data.RiseFallTime = Model.Data.SaveRiseFallTime;

            Model.Data.RiseFallTimeCorrectionEnabled = Model.Data.SaveTrTfCorrection;

            Model.Data[Scope.Channel.A].Delay = Model.Data.SaveSkewChA;
            Model.Data[Scope.Channel.B].Delay = Model.Data.SaveSkewChB;
            Model.Data[Scope.Channel.C].Delay = Model.Data.SaveSkewChC;
            Model.Data[Scope.Channel.D].Delay = Model.Data.SaveSkewChD;

            Model.Data.ClockRate = Model.Data.SaveClockRate;
            Model.Data.DivideRatio = Model.Data.SaveDivideRatio;
            Model.Data.DataRate = Model.Data.SaveDataRate;

            if (Model.Data.psPatternTrackingEnable)
            {
                Model.Data.psPatternTrackingEnable = false;
                UpdatePatternLengthTrackingEnabled(true);
            }

            return 0;
        }

        public void AdvancedJitterBeforeParam()
        {
            ParamReadEyePulse();
        }

        /// <summary>
        /// In order: ends the stopped-measurement state on the UI thread, clears integrated info,
        /// schedules JitterProcEnd as the next timer, stops the wait display, and then repaints.
        /// </summary>
        public int PatternSearchCheckMeasurementStop()
        {
            JitterStoppedMeasurement();
            SetIntegratedInfo(false);
            Model.Data.NextTimerId = Scope.TimerId.JitterProcEnd;
            Model.Data.WaitStateString.Stop();
            ScopeMainView.Invalidate();
            return 0;
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself through Invoke and returns, so the
        /// rest always runs on the UI thread. The lock state is set to 0 only if
        /// AmIfIsIntegratedLockState reports it as set.
        /// </summary>
        public void JitterStoppedMeasurement()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(JitterStoppedMeasurement));
                return;
            }

            if (AppMngWrapper.AmIfIsIntegratedLockState())
            {
                ScopeMainView.InvokeRequired_SetIntegratedLockState(0);
            }
            Model.Data.JitterGraphManager.UpdateNotMeasuringMessage(3u, Model.Data.AdvancedJitterMeasureChannel, false);
        }

        /// <summary>
        /// Scans candidate lengths that are multiples of lPatternlen, from max(4000, lPatternlen)
        /// up to 32767. Each candidate is pushed to the firmware as InputPatternLength and the
        /// parameters are recomputed. r = TotalDivider mod lPatternlen is then tested. A candidate
        /// fits when no ll from 1 to lPatternlen-1 makes ll*(r+1) a multiple of lPatternlen. The
        /// firmware keeps the last candidate tried.
        /// </summary>
        public long CalcCoherentPatternlength(double dBitrate, long lDivideRatio, long lPatternlen, long lFitNumber)
        {
            long lPatternlen_tmp;//pattern長を計算するためのテンポラリー
            long ll;
            long lCountLoop = 0;
            long lCountFitNumber = 0;
            var lFitFlag = 0L;
            var lFitOKFlag = 0L;
            long lFitCalcRatio;

            //		pattern_lenの初期値は4000(次のpattern長の最大値), を引数で変更可
            lPatternlen_tmp = 4000;
            if (lPatternlen_tmp < lPatternlen)
            {
                lPatternlen_tmp = lPatternlen;
            }
            for (; lPatternlen_tmp <= 32767; lPatternlen_tmp++)
            {
                //		lFitFlagは、fit_numberで指定した回数(2回を想定しているが)フィットしたことを記憶するためのフラグ
                if (lFitFlag == 1)
                {
                    if (lCountFitNumber == lFitNumber)
                    {
                        // The fit is only returned on the next loop pass, which is why this is the
                        // counter minus 1. For example, with lPatternlen 127, the first candidate
                        // is 4064. If r is 10, no multiple of 11 below 127*11 is divisible by 127,
                        // so 4064 fits. With lFitNumber 2, the second fit, 4191, is returned while
                        // 4192 is being checked.
                        return lPatternlen_tmp - 1;
                    }
                    lFitFlag = 0;
                }

                //		パターンのリピートがデータ長に丁度収まるかをチェック
                if (lFitFlag == 0 && lPatternlen_tmp % lPatternlen == 0)
                {
                    Model.Data.Firmware.InputPatternLength = (uint)lPatternlen_tmp;
                    Model.Data.Firmware.UpdateParameters();

                    lFitCalcRatio = (long)Model.Data.Firmware.TotalDivider % lPatternlen;
                    lFitOKFlag = 0;
                    lCountLoop = 0;

                    for (ll = 0; ll < lPatternlen; ll++)
                    {
                        if ((ll * lFitCalcRatio + lCountLoop) % lPatternlen == 0 && ll != 0)
                        {
                            lFitOKFlag = 1;
                            break;
                        }

                        lCountLoop++;
                    }

                    if (lFitOKFlag == 0)
                    {
                        lFitFlag = 1;
                        lCountFitNumber += 1;
                    }
                }
            }
            // Reached when fewer than lFitNumber candidates fit, or when lFitNumber is 0.
            return 0;
        }

        /// <summary>
        /// Maps the clock frequency to a divider ratio, with band edges doubling from 156250. Below
        /// 1250000 the result is 1/16, 1/8, 1/4 or 1/2; from there it is 2, 4, 8 or 16. No band
        /// gives 1. For example, 3000000 falls below 5000000, so the result is 1 * 4 / 1 = 4.
        /// </summary>
        public static double CalcPreScale2100B(double dCLKFrequency)
        {
            var lPreDiv = 1L;
            var lPostDiv = 1L;
            var lPreScale = 1L;

            if (dCLKFrequency < 156250)
            {
                lPreDiv = 1;
                lPostDiv = 1;
                lPreScale = 16;
            }
            else if (dCLKFrequency < 312500)
            {
                lPreDiv = 1;
                lPostDiv = 1;
                lPreScale = 8;
            }
            else if (dCLKFrequency < 625000)
            {
                lPreDiv = 1;
                lPostDiv = 1;
                lPreScale = 4;
            }
            else if (dCLKFrequency < 1250000)
            {
                lPreDiv = 1;
                lPostDiv = 1;
                lPreScale = 2;
            }
            else if (dCLKFrequency < 2500000)
            {
                lPreDiv = 1;
                lPostDiv = 2;
                lPreScale = 1;

            }
            else if (dCLKFrequency < 5000000)
            {
                lPreDiv = 1;
                lPostDiv = 4;
                lPreScale = 1;

            }
            else if (dCLKFrequency < 10000000)
            {
                lPreDiv = 1;
                lPostDiv = 8;
                lPreScale = 1;
            }
            else
            {
                lPreDiv = 1;
                lPostDiv = 16;
                lPreScale = 1;
            }
            return (lPreDiv * lPostDiv) / (double)lPreScale;
        }


        /// <summary>
        /// The clock is bitrate / divide ratio, divided by the prescale and then by 8. The
        /// multiplier is about ceil(ceil(rate * 0.01001) / lPatternlen), and lProgramDiv is set to
        /// lPatternlen times that multiplier. For example, 8e6 with ratio 1 uses prescale 8, giving
        /// a rate of 125000. 1251.25 becomes 1252, 1252/127 gives a multiplier of 10, lProgramDiv
        /// is 1270, and the result is 125000 / 1270 * 1000 ≈ 98425.2.
        /// </summary>
        public static double CalcScopeSamplingRate2100B(double dBitrate, long lDivideRatio, long lPatternlen, ref long lProgramDiv)
        {
            var lMultiply = 1L;
            var dSamplingpreScale = 0.0;

            var dCLKFrequency = dBitrate / lDivideRatio;
            dSamplingpreScale = CalcPreScale2100B(dCLKFrequency);

            var dSamplingrate_div_prescale = dCLKFrequency / dSamplingpreScale;
            var dSamplingrate = dSamplingrate_div_prescale / 8;
            // Adding 0.99999 before truncating rounds up, except for values within 0.00001 above a
            // whole number, which round down.
            lMultiply = (long)((long)(dSamplingrate * 0.01001 + 0.99999) / (double)lPatternlen + 0.99999);
            lProgramDiv = lPatternlen * lMultiply;

            return (dSamplingrate / lProgramDiv) * 1000;
        }

        public void CalcThreshold(double dVone, double dVzero, double dCross, Scope.Channel lChannel)
        {
            var dMargine = 0.5;
            double dCenterTmp;

            // If either level is 9999, all five outputs for the channel are set to 9999 and
            // nothing is computed.
            if (dVone == 9999 || dVzero == 9999)
            {
                Model.Data.psThreshold[(long)lChannel] = 9999;
                Model.Data.psPthreshold[(long)lChannel] = 9999;
                Model.Data.psNthreshold[(long)lChannel] = 9999;
                Model.Data.psPlimit[(long)lChannel] = 9999;
                Model.Data.psNlimit[(long)lChannel] = 9999;
                return;
            }

            var dVDiff = dVone - dVzero;

            // The crossing level is a percentage of the swing above dVzero: dCross in Auto mode,
            // otherwise the channel's JitterManualCrossing. For example, with Vone 1.0, Vzero 0.0
            // and 50 %, the threshold is 0.5, the band is 0.47 to 0.53, and the limits are 0.1 and
            // 0.9.
            if (Model.Data.JitterCrossingType == Scope.CrossingType.Auto)
            {
                dCenterTmp = dVDiff * dCross / 100;
            }
            else
            {
                dMargine = Model.Data[lChannel].JitterManualCrossing / 100;
                dCenterTmp = dVDiff * dMargine;
            }

            Model.Data.psThreshold[(long)lChannel] = dCenterTmp + dVzero;
            // The hysteresis band is 3 % of the swing on each side of the threshold.
            Model.Data.psPthreshold[(long)lChannel] = Model.Data.psThreshold[(long)lChannel] + (3 * dVDiff / 100);
            Model.Data.psNthreshold[(long)lChannel] = Model.Data.psThreshold[(long)lChannel] - (3 * dVDiff / 100);

            // Each limit sits 10 % of the swing inside its own level.
            dCenterTmp = dVDiff * 10;
            dCenterTmp /= 100;

            Model.Data.psPlimit[(long)lChannel] = dVone - dCenterTmp;
            Model.Data.psNlimit[(long)lChannel] = dVzero + dCenterTmp;
        }

        /// <summary>
        /// Returns true when the setting is invalid: a divide ratio outside 1, 2, 4, 8, 16, 32 or
        /// 64, or a clock frequency from 1.6e7 to 2.0e7 inclusive. For example, 3.6e7 / 2 = 1.8e7
        /// is invalid.
        /// </summary>
        public bool CheckScopeSetting(double dBitrate, long lDivideRatio)
        {
            var lInvalidFlag = false;

            if (lDivideRatio != 1 && lDivideRatio != 2 && lDivideRatio != 4 && lDivideRatio != 8 && lDivideRatio != 16 && lDivideRatio != 32 && lDivideRatio != 64)
            {
                lInvalidFlag = true;
            }

            var dCLKFrequency = dBitrate / lDivideRatio;
            if (1.6e7 <= dCLKFrequency && dCLKFrequency <= 2.0e7)
            {
                lInvalidFlag = true;
            }

            return lInvalidFlag;
        }

        /// <summary>
        /// Up to psAverageTimes traces (N), it adds each new trace to the accumulator. After that,
        /// it scales the accumulator by (N-1)/N before adding, so the sum settles near N times the
        /// recent level. For example, with N = 4 and a constant 2, the sum stays at 8 * 0.75 + 2 =
        /// 8. The accumulator must hold at least as many elements as the sample.
        /// </summary>
        public void MakeAccumulate(CalcSampleData[] pCalcSampleData, double[] pdAccumulateSample, long lChannel, long llAverageTimes, long llAverageLoopTimes)
        {
            long lOffset = 0;
            var lDataLength = pCalcSampleData[lChannel].Sample.Length;

            if (Model.Data.psAverageLoopTimes <= Model.Data.psAverageTimes)
            {
                for (lOffset = 0; lOffset < lDataLength; lOffset++)
                {
                    pdAccumulateSample[lOffset] += pCalcSampleData[lChannel].Sample[lOffset];
                }
            }
            else
            {
                for (lOffset = 0; lOffset < lDataLength; lOffset++)
                {
                    pdAccumulateSample[lOffset] = (pdAccumulateSample[lOffset] * ((Model.Data.psAverageTimes - 1.0) / Model.Data.psAverageTimes)) + pCalcSampleData[lChannel].Sample[lOffset];
                }
            }
        }

        /// <summary>
        /// Overwrites the channel's samples in place. Up to N traces, it divides by the number
        /// gathered; after that, by N. This matches the decaying sum from MakeAccumulate, so in the
        /// example above 8 / 4 gives back 2.
        /// </summary>
        public void MakeAverage(CalcSampleData[] pCalcSampleData, double[] pdAccumulateSample, long lChannel, long llAverageTimes, long llAverageLoopTimes)
        {
            long lOffset = 0;
            var lDataLength = pCalcSampleData[lChannel].Sample.Length;

            if (llAverageLoopTimes <= llAverageTimes)
            {
                for (lOffset = 0; lOffset < lDataLength; lOffset++)
                {
                    pCalcSampleData[lChannel].Sample[lOffset] = pdAccumulateSample[lOffset] / (double)llAverageLoopTimes;
                }
            }
            else
            {
                for (lOffset = 0; lOffset < lDataLength; lOffset++)
                {
                    pCalcSampleData[lChannel].Sample[lOffset] = pdAccumulateSample[lOffset] / llAverageTimes;
                }
            }
        }
    }
}
