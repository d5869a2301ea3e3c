/*
 * Turns sampled waveform data into per-sample TIE values and runs a multi-step PJ frequency
 * search, together with helpers for jitter graphs, result clearing and result files. CalcTIEData
 * slices the samples into bits with CalcBitPattern and aligns them against
 * Model.Data.psBitPattern. It then rotates samples and bits by the shift it found, and
 * ConvertJitter maps each sample to a time through rising or falling lookup tables. The PJ steps
 * record their successor with SpecifyNextTimer and share Model.Data state. psPjCalcTime picks both
 * the pattern length and the slot where each FFT peak and sampling rate is stored, and
 * CalcPJComponentFreq later reconciles those slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Controlクラスに相当
    /// </summary>
    internal partial class ScopePresenter
    {
        /// <summary>
        /// Produces TIE values, the aligned bit pattern and the aligned resampled waveform for one
        /// channel. Results are written element by element into the caller's pdTie, plBitPattern,
        /// pdReSample and plIndex, so each must hold at least lDatalen entries. pdDatain is only
        /// read. If lDatalen is shorter than PrmJitTestpatternLength, no alignment or TIE is
        /// computed and plBitPattern is filled with 2 instead of 0 or 1.
        /// </summary>
        public void CalcTIEData(
            double[] pdDatain,
            double[] pdTie,
            long[] plBitPattern,
            long lDatalen,
            long lChannel,
            double[] pdReSample,
            long[] plIndex
        )
        {
            long zlLoopCounter = 0;
            long zlPatternCounter =0;
            long zlPatternLength = Model.Data.JitterParam.PrmJitTestpatternLength;
            bool zbPatternErr = false;
            // lpResample holds the working copy in input order. lpReSample receives the same
            // values after they are rotated by the index shift.
            double[] lpResample = new double[lDatalen];
            double[] lpReSample = new double[lDatalen];
            // 入力データ長より、パターン長が大きいとき
            if (lDatalen >= zlPatternLength)
            {
                zbPatternErr = false;
            }
            else
            {
                zbPatternErr = true;
            }
            if (!zbPatternErr)
            {
                // plBitPatternResample holds the reference pattern repeated out to lDatalen, and
                // plBitPatternInputBuf holds the bits sliced from the measured data. The shift
                // search compares the two.
                long[] plBitPatternResample = new long[lDatalen];
                long[] plBitPatternBuf = new long[lDatalen];
                long[] plBitPatternInputBuf = new long[lDatalen];
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    lpResample[zlLoopCounter] = pdDatain[zlLoopCounter];
                }
                // CalcInterleave is given the working copy, mode 0 and plIndex before the bits are
                // sliced from that same copy.
                CalcInterleave(lpResample, lDatalen, 0, plIndex);
                CalcBitPattern(lpResample, lDatalen, ref plBitPatternBuf, lChannel);
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    // The reference pattern repeats every zlPatternLength samples. With a length
                    // of 4, sample 9 takes reference bit 9 % 4 = 1.
                    zlPatternCounter = zlLoopCounter % zlPatternLength;
                    plBitPatternInputBuf[zlLoopCounter] = plBitPatternBuf[zlLoopCounter];
                    plBitPatternResample[zlLoopCounter] = Model.Data.psBitPattern[zlPatternCounter];
                }
                long zlIndexShift = 0;
                // When the data holds a whole number of pattern repetitions, CalcCrossCorrelation
                // gives the shift; otherwise CalcIndexShiftDirect, which also receives the pattern
                // length, is used. For example, 40 samples with pattern 10 take the first path and
                // 45 samples take the second.
                if (lDatalen % zlPatternLength == 0)
                {
                    zlIndexShift = CalcCrossCorrelation(plBitPatternResample, plBitPatternInputBuf, lDatalen);
                }
                else
                {
                    zlIndexShift = CalcIndexShiftDirect(plBitPatternResample, plBitPatternInputBuf, zlPatternLength, lDatalen);
                }
                // Reduces the shift to one pattern period and then makes it negative. A shift of
                // 12 with pattern length 10 becomes 2 and then -8, and a shift of 0 becomes -10.
                // For any non-negative shift the result lies between -zlPatternLength and -1.
                zlIndexShift %= zlPatternLength;
                zlIndexShift -= zlPatternLength;
                //Index値のシフト
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    // The same shift is added to every entry of the caller's plIndex, so the index
                    // values move together with the samples and bits rotated below.
                    plIndex[zlLoopCounter] += zlIndexShift;
                }
                //再サンプリング値のシフト
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    // The destination is the source position plus the shift, wrapped once into
                    // 0..lDatalen-1. With 20 samples and a shift of -3, sample 0 goes to 17 and
                    // sample 5 goes to 2. For a shift between -zlPatternLength and -1, one wrap
                    // suffices because the pattern length does not exceed lDatalen on this path.
                    zlPatternCounter = zlLoopCounter + zlIndexShift;
                    if (zlPatternCounter >= lDatalen)
                    {
                        zlPatternCounter -= lDatalen;
                    }
                    else if (zlPatternCounter < 0)
                    {
                        zlPatternCounter += lDatalen;
                    }
                    // Samples and bits use the same destination, so each bit stays paired with the
                    // sample it was sliced from.
                    lpReSample[zlPatternCounter] = lpResample[zlLoopCounter];
                    plBitPattern[zlPatternCounter] = plBitPatternInputBuf[zlLoopCounter];
                }
                // pdReSample is filled before ConvertJitter runs, because ConvertJitter rewrites
                // lpReSample in place by subtracting the threshold and clamping. The caller
                // therefore gets the rotated samples without those changes.
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    pdReSample[zlLoopCounter] = lpReSample[zlLoopCounter];
                }
                // pdTie is passed by ref, but ConvertJitter only writes its elements, so the
                // results land in the caller's array.
                ConvertJitter(lpReSample, ref pdTie, lDatalen, lChannel);
                return;
            }
            else
            {
                // On a pattern-length error the bits are marked 2, a value distinct from the 0 and
                // 1 that CalcBitPattern produces. Only the local lpReSample is zeroed, so
                // pdReSample, pdTie and plIndex keep whatever the caller put in them.
                for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
                {
                    lpReSample[zlLoopCounter] = 0.0;
                    plBitPattern[zlLoopCounter] = 2;
                }
            }
            return;
        }

        /// <summary>
        /// ビットパターンを求める
        /// </summary>
        /// <param name="pdInputData"></param>
        /// <param name="lDatalen"></param>
        /// <param name="plBitPattern"></param>
        public void CalcBitPattern(
            double[] pdInputData,
            long lDatalen,
            ref long[] plBitPattern,
            long lChannel
        )
        {
            // Slices samples into bits using a band per channel: a sample above psPlimit[lChannel]
            // is 1, a sample below psNlimit[lChannel] is 0, and a sample inside the band is
            // inferred from its neighbour. Slicing starts at an anchor fixed to 1, walks backward
            // to index 0, then walks forward to the end. plBitPattern is written in place and must
            // hold lDatalen entries.
            int zlDataFlag = 0;
            int zlLoopCounter = 0;
            int zlDataIndex = 0;
            // The anchor is the first sample strictly above the upper limit. If there is none, the
            // anchor falls back to the last sample, which is still marked 1 below.
            for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                if (pdInputData[zlLoopCounter] > Model.Data.psPlimit[lChannel])
                {
                    break;
                }
            }
            zlDataIndex = zlLoopCounter;
            if (zlDataIndex == lDatalen)
            {
                zlDataIndex = (int)lDatalen - 1;
            }
            zlDataFlag = 0;
            if (zlDataIndex != 0)
            {
                plBitPattern[zlDataIndex] = 1;
                // Backward pass. zlDataFlag is 0 right after a sample outside the band: the first
                // in-band sample after it copies the following bit, and later in-band samples
                // alternate. Example with the anchor at 3 and samples 0..2 all inside the band:
                // bit 2 copies 1, bit 1 becomes 0, bit 0 becomes 1.
                for (zlLoopCounter = 0; zlLoopCounter < zlDataIndex; zlLoopCounter++)
                {
                    if (
                        (pdInputData[zlDataIndex - 1 - zlLoopCounter] > Model.Data.psPlimit[lChannel])
                        || (pdInputData[zlDataIndex - 1 - zlLoopCounter] < Model.Data.psNlimit[lChannel])
                    )
                    {
                        if (pdInputData[zlDataIndex - 1 - zlLoopCounter] > Model.Data.psPlimit[lChannel])
                        {
                            plBitPattern[zlDataIndex - 1 - zlLoopCounter] = 1;
                        }
                        else
                        {
                            plBitPattern[zlDataIndex - 1 - zlLoopCounter] = 0;
                        }
                        zlDataFlag = 0;
                    }
                    else if (zlDataFlag == 0)
                    {
                        plBitPattern[zlDataIndex - zlLoopCounter - 1] = plBitPattern[zlDataIndex - zlLoopCounter];
                        zlDataFlag = 1;
                    }
                    else if (plBitPattern[zlDataIndex - zlLoopCounter] == 0)
                    {
                        plBitPattern[zlDataIndex - zlLoopCounter - 1] = 1;
                    }
                    else
                    {
                        plBitPattern[zlDataIndex - zlLoopCounter - 1] = 0;
                    }
                }
            }
            else
            {
                // An anchor at index 0 has no samples before it, so only that bit is set before
                // the forward pass.
                plBitPattern[0] = 1;
            }
            // Forward pass. Unlike the backward pass, an in-band sample always takes the opposite
            // of the previous bit, with no copy step. A 1 followed by two in-band samples gives 1,
            // 0, 1.
            for (zlLoopCounter = zlDataIndex + 1; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                if (
                    (pdInputData[zlLoopCounter] > Model.Data.psPlimit[lChannel])
                    || (pdInputData[zlLoopCounter] < Model.Data.psNlimit[lChannel])
                )
                {
                    if (pdInputData[zlLoopCounter] > Model.Data.psPlimit[lChannel])
                    {
                        plBitPattern[zlLoopCounter] = 1;
                    }
                    else
                    {
                        plBitPattern[zlLoopCounter] = 0;
                    }
                }
                else if (plBitPattern[zlLoopCounter - 1] == 0)
                {
                    plBitPattern[zlLoopCounter] = 1;
                }
                else
                {
                    plBitPattern[zlLoopCounter] = 0;
                }
            }
        }

        /// <summary>
        /// TIEを求める
        /// </summary>
        /// <param name="pdDatain"></param>
        /// <param name="pdTie"></param>
        /// <param name="lDatalen"></param>
        /// <param name="lChannel"></param>
        public void ConvertJitter(
            double[] pdDatain,
            ref double[] pdTie,
            long lDatalen,
            long lChannel
        )
        {
            // Converts each sample value into a time using piecewise-linear tables in Model.Data.
            // The pattern position i % PrmJitTestpatternLength selects psSlope. The sentinel
            // 9999.0 yields a TIE of 9999.0, a slope of zero or more uses the rising tables, and a
            // negative slope uses the falling tables. pdDatain is modified in place, and a value
            // that falls in no table segment leaves its pdTie entry unchanged.
            long zlLoopCounter;
            long zlLoopCounter2;
            long zlPatternCounter;
            long zlPatternLength = Model.Data.JitterParam.PrmJitTestpatternLength;
            for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                zlPatternCounter = zlLoopCounter % zlPatternLength;
                // With a nonzero JitterCrossingType, psThreshold[lChannel] is subtracted first, so
                // the tables are searched with the offset value.
                if (Model.Data.JitterCrossingType != 0)
                {
                    pdDatain[zlLoopCounter] -= Model.Data.psThreshold[lChannel];
                }
                if (Model.Data.psSlope[zlPatternCounter] != 9999.0)
                {
                    if (Model.Data.psSlope[zlPatternCounter] >= 0.0)
                    {
                        // Values at or beyond the rising range are clamped to psRiseMinY or
                        // psRiseMaxY before the table search.
                        if (
                            pdDatain[zlLoopCounter] >= Model.Data.psRiseMaxY
                            || pdDatain[zlLoopCounter] <= Model.Data.psRiseMinY
                        )
                        {
                            if (pdDatain[zlLoopCounter] >= Model.Data.psRiseMaxY)
                            {
                                pdDatain[zlLoopCounter] = Model.Data.psRiseMaxY;
                            }
                            else
                            {
                                pdDatain[zlLoopCounter] = Model.Data.psRiseMinY;
                            }
                        }
                        // Searches entries 0 to 63 of the rising table for the first segment
                        // Y[j-1]..Y[j] that contains the value, skipping pairs where either end is
                        // 9999.0. The time is interpolated back from point j. With Y[j]=0.4, slope
                        // 0.5, X[j]=1.0 and value 0.3, the result is (0.3-0.4)/0.5 + 1.0 = 0.8;
                        // psRiseRefTiming is then added and psTieoffset[lChannel] subtracted.
                        for (zlLoopCounter2 = 1; zlLoopCounter2 < 64; zlLoopCounter2++)
                        {
                            if (Model.Data.psRiseYValue[zlLoopCounter2] != 9999.0 && Model.Data.psRiseYValue[zlLoopCounter2 - 1] != 9999.0)
                            {
                                if (pdDatain[zlLoopCounter] >= Model.Data.psRiseYValue[zlLoopCounter2 - 1]
                                    && pdDatain[zlLoopCounter] <= Model.Data.psRiseYValue[zlLoopCounter2])
                                {
                                    pdTie[zlLoopCounter] = (pdDatain[zlLoopCounter] - Model.Data.psRiseYValue[zlLoopCounter2]) / Model.Data.psRiseSlope[zlLoopCounter2] + Model.Data.psXValue[zlLoopCounter2] + Model.Data.psRiseRefTiming - Model.Data.psTieoffset[lChannel];
                                    break;
                                }
                            }
                        }
                    }
                    else // fallの処理
                    {
                        if (
                            pdDatain[zlLoopCounter] >= Model.Data.psFallMaxY
                            || pdDatain[zlLoopCounter] <= Model.Data.psFallMinY
                        )
                        {
                            if (pdDatain[zlLoopCounter] >= Model.Data.psFallMaxY)
                            {
                                pdDatain[zlLoopCounter] = Model.Data.psFallMaxY;
                            }
                            else
                            {
                                pdDatain[zlLoopCounter] = Model.Data.psFallMinY;
                            }
                        }
                        // The falling table is searched for a descending segment, with Y[j-1] at
                        // or above the value and Y[j] at or below it. The interpolation matches
                        // the rising case, except that psFallRefTiming is subtracted instead of
                        // added.
                        for (zlLoopCounter2 = 1; zlLoopCounter2 < 64; zlLoopCounter2++)
                        {
                            if (Model.Data.psFallYValue[zlLoopCounter2] != 9999.0 && Model.Data.psFallYValue[zlLoopCounter2 - 1] != 9999.0)
                            {
                                if (pdDatain[zlLoopCounter] <= Model.Data.psFallYValue[zlLoopCounter2 - 1]
                                    && pdDatain[zlLoopCounter] >= Model.Data.psFallYValue[zlLoopCounter2])
                                {
                                    pdTie[zlLoopCounter] = (pdDatain[zlLoopCounter] - Model.Data.psFallYValue[zlLoopCounter2]) / Model.Data.psFallSlope[zlLoopCounter2] + Model.Data.psXValue[zlLoopCounter2] - Model.Data.psFallRefTiming - Model.Data.psTieoffset[lChannel];
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    pdTie[zlLoopCounter] = 9999.0;
                }
            }
        }

        /// <summary>
        /// オフセット値を求める
        /// </summary>
        /// <param name="pdPhaseDeviation"></param>
        /// <param name="lDatalen"></param>
        public double CalcOffset(double[] pdPhaseDeviation, long lDatalen)
        {
            // Returns the position of the smallest phase deviation multiplied by a step. The step
            // is 0.01 when PrmJitBitrate lies from 9,400,000 to 14,300,000 inclusive, otherwise
            // 0.05; a minimum at index 12 with bitrate 10,000,000 gives 0.12. Only values below
            // 9999.0 count, and ties keep the first index. If no value qualifies, the position
            // stays -1 and the result is -step.
            double minimum = 9999.0;
            long minPosition = -1;
            for (long i = 0; i < lDatalen; i++)
            {
                if (pdPhaseDeviation[i] < minimum)
                {
                    minimum = pdPhaseDeviation[i];
                    minPosition = i;
                }
            }
            double zdOffset = 0.0;
            double step = 0.1;
            double bitrate = Model.Data.JitterParam.PrmJitBitrate;
            if (9400000 <= bitrate && bitrate <= 14300000)
            {
                step = 0.01;
            }
            else
            {
                step = 0.05;
            }
            return ((double)minPosition * step) + zdOffset;
        }

        /// <summary>
        /// PhaseDeviationから最小値を検索し、見つかったときはtrueを返す
        /// </summary>
        /// <param name="pdPhaseDeviation"></param>
        /// <param name="lDatalen"></param>
        /// <returns></returns>
        public bool FindMinDeviation(double[] pdPhaseDeviation, long lDatalen)
        {
            // Empty input has no minimum, so the method returns false immediately.
            if (lDatalen < 1)
            {
                return false;
            }

            // 9999.0 serves as the not-found ceiling, so only values below it can become the
            // minimum; ties keep the earliest index.
            double zdMinimum = 9999.0;
            long zlMinPosition = -1;
            for (long i = 0; i < lDatalen; i++)
            {
                if (pdPhaseDeviation[i] < zdMinimum)
                {
                    zdMinimum = pdPhaseDeviation[i];
                    zlMinPosition = i;
                }
            }

            // good position
            if (zlMinPosition != -1 && lDatalen - zlMinPosition > 5)
            {
                // Success needs more than five entries from the minimum to the end. With 25
                // entries, a minimum at 19 leaves 6 and returns true, while a minimum at 20 leaves
                // 5 and returns false.
                return true;
            }

            // no good
            return false;
        }

        /// <summary>
        /// Records which timer step runs next by storing its id in Model.Data.NextTimerId; the PJ
        /// steps in this file name their successor through it.
        /// </summary>
        private void SpecifyNextTimer(Scope.TimerId uiID)
        {
            Model.Data.NextTimerId = uiID;
        }

        /// <summary>
        /// ピーク周波数に設定
        /// </summary>
        /// <returns></returns>
        private int CalcPjInit()
        {
            // A test pattern length of 2 takes the reset branch. Any other length looks up the PJ
            // peak in the spectrum chosen by AdvancedJitterMeasureEdgeType and then queues
            // CalcPjReSet. An edge type that matches no case leaves psPJFrequency unchanged but
            // still queues the reset, and both branches return SUCCESS.
            if (Model.Data.JitterParam.PrmJitTestpatternLength != 2)
            {
                long zlDatalen = Model.Data.psSampleDataLength;
                double zdJitterSampleRate = Model.Data.psCurrentSamplingRate;
                // ジッタの計算種類
                switch (Model.Data.GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue())
                {
                    case (int)Scope.MeasureEdgeType.ALL:
                        Model.Data.psPJFrequency = SearchPJPeak(Model.Data.psJitterSpectrum, zdJitterSampleRate, zlDatalen);
                        break;
                    case (int)Scope.MeasureEdgeType.Rising:
                        Model.Data.psPJFrequency = SearchPJPeak(Model.Data.psJitterRiseSpectrum, zdJitterSampleRate, zlDatalen);
                        break;
                    case (int)Scope.MeasureEdgeType.Falling:
                        Model.Data.psPJFrequency = SearchPJPeak(Model.Data.psJitterFallSpectrum, zdJitterSampleRate, zlDatalen);
                        break;
                }

                SpecifyNextTimer(Scope.TimerId.CalcPjReSet);
            }
            else
            {
                // Clears the TIE offset and invalidates DataIndex for channels 0 to 3. It also
                // sets psPjCalcTime to 0, so CalcPjPatternLengthSet starts again from its first
                // length.
                for (long zlCounter = 0; zlCounter < 4; zlCounter++)
                {
                    Model.Data.psTieoffset[zlCounter] = 0;
                    Model.Data.psCalcSampleData[zlCounter].DataIndex = -1;
                }
                Model.Data.psPjCalcTime = 0;
            }
            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Finds the strongest bin from 1 to lDatalen/2 - 1, skipping bin 0, and converts it to a
        /// frequency as bin / lDatalen × rate; bin 50 of 1000 points at rate 2,000,000 gives
        /// 100,000. The strict comparison keeps the first of equal peaks. The peak level is also
        /// stored in psPJFrequencyIndexValue. With fewer than 4 points no bin is scanned, so bin 0
        /// is reported with frequency 0.
        /// </summary>
        private double SearchPJPeak(double[] pdJitterSpectrum, double dScopeSamplingRate, long lDatalen)
        {
            long lPeakLoc = 0;
            double dPeakLevel = -9999.0;
            for (long lCounter = 1; lCounter < lDatalen / 2; lCounter++)
            {
                if (pdJitterSpectrum[lCounter] > dPeakLevel)
                {
                    dPeakLevel = pdJitterSpectrum[lCounter];
                    lPeakLoc = lCounter;
                }
            }
            double dFrequency = (double)lPeakLoc / (double)lDatalen * dScopeSamplingRate;
            Model.Data.psPJFrequencyIndexValue = pdJitterSpectrum[lPeakLoc];
            return dFrequency;
        }

        /// <summary>
        /// Performs no work and always returns SUCCESS.
        /// </summary>
        private int CalcPjOriginalWave()
        {
            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Chooses the pattern length for the current run as 11 + 150 × psPjCalcTime for runs 0 to
        /// 5, giving 11, 161, 311, 461, 611 and 761. From run 6 on, it restores
        /// psCoherentPatternlenBackup and clears psCalcPJSetting. The chosen length is stored in
        /// psCoherentPatternlen before it is validated.
        /// </summary>
        private int CalcPjPatternLengthSet()
        {
            long zlPatternLength;
            if (Model.Data.psPjCalcTime < 6)
            {
                zlPatternLength = 11 + Model.Data.psPjCalcTime * 150;
            }
            else
            {
                zlPatternLength = Model.Data.psCoherentPatternlenBackup;
                Model.Data.psCalcPJSetting = false;
            }
            Model.Data.psCoherentPatternlen = zlPatternLength;

            long plmin = 1;
            long plmax = 32767;
            // A length outside 1..32767 returns ERROR without touching PatternLength or any of the
            // measurement state below.
            if (zlPatternLength >= plmin && zlPatternLength <= plmax)
            {
                // Only an actual change is applied. Tracking is switched off before the new length
                // is written, then the display is cleared and TimeDialog reads its values again.
                if (Model.Data.PatternLength != (int)zlPatternLength)
                {
                    if (Model.Data.PatternLengthTrackingEnabled == true)
                    {
                        UpdatePatternLengthTrackingEnabled(false);
                    }
                    Model.Data.PatternLength = (int)zlPatternLength;
                    ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                    TimeDialog.GetValues();
                }
            }
            else
            {
                return (int)Scope.ErrorCode.ERROR;
            }

            long zlMeasChannel;

            // Maps the measurement target to a channel index, with Differential sharing index 0
            // with ChannelA. An unknown target returns ERROR, even though PatternLength may
            // already have changed above.
            switch (Model.Data.PrmJitMeasTarget)
            {
                //Add-0008 測定ch設定の追加
                case Scope.PrmJitMeasTarget.ChannelA:
                    zlMeasChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    zlMeasChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    zlMeasChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    zlMeasChannel = 3;
                    break;
                case Scope.PrmJitMeasTarget.Differential:
                    zlMeasChannel = 0;
                    break;
                default:
                    return (int)Scope.ErrorCode.ERROR;
            }

            // Invalidates the measured channel's sample record and zeroes the first 25
            // phase-deviation entries and the phase offset time.
            Model.Data.psCalcSampleData[zlMeasChannel].DataIndex = -1;

            for (long zlCounter = 0; zlCounter < 25; zlCounter++)
            {
                Model.Data.psPhaseDeviation[zlCounter] = 0.0;
            }
            Model.Data.psPhaseOffsetTime = 0;
            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Queues CalcPjReSet only when psPjCalcTime is exactly 6; at any other count it changes
        /// nothing and returns SUCCESS.
        /// </summary>
        private int CalcPjOffsetAdjust()
        {
            if (Model.Data.psPjCalcTime == 6)
            {
                SpecifyNextTimer(Scope.TimerId.CalcPjReSet);
            }
            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Fetches trace data, turns the measured channel into mean-removed TIE, and takes its FFT
        /// magnitude in dB. The peak frequency and the sampling rate are stored in slot
        /// psPjCalcTime. INTERPOLATING and CALIBRATING are passed back unchanged and other failures
        /// become ERROR; in both cases the counter is not advanced.
        /// </summary>
        private int CalcPjSamplingRateCalculate()
        {
            int ret = GetTraceData(Model.Data.psCalcSampleData);
            if (ret != (int)Scope.ErrorCode.SUCCESS)
            {
                if (ret == (int)Scope.ErrorCode.INTERPOLATING || ret == (int)Scope.ErrorCode.CALIBRATING)
                {
                    return ret;
                }
                return (int)Scope.ErrorCode.ERROR;
            }

            long zlMeasChannel;

            switch (Model.Data.PrmJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                    zlMeasChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    zlMeasChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    zlMeasChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    zlMeasChannel = 3;
                    break;
                case Scope.PrmJitMeasTarget.Differential:
                    zlMeasChannel = 0;
                    break;
                default:
                    return (int)Scope.ErrorCode.ERROR;
            }

            double[] zpdWave = Model.Data.psCalcSampleData[zlMeasChannel].Sample; // pck
            // The length comes from the channel's Sample array, not from psSampleDataLength, so
            // the FFT size follows the fetched trace.
            long zlDatalen = Model.Data.psCalcSampleData[zlMeasChannel].Sample.Length; // lCalcDatalen
            long zlPatternLength = Model.Data.JitterParam.PrmJitTestpatternLength; // k

            // 正確なRjPjを取得するための処理
            double[] zpdBufferWave = new double[zlDatalen]; // pdJipck
            // zpdBufferWave receives the TIE with its mean removed, computed with the test pattern
            // length from JitterParam.
            CalcPjRjpjData(zpdWave, zpdBufferWave, zlDatalen, zlPatternLength, zlMeasChannel);

            // FFT
            double zdFftSum = 1.0;
            double[] zpdRe = new double[zlDatalen];
            double[] zpdIm = new double[zlDatalen];
            double[] zpdFreq = new double[zlDatalen];
            double[] zpdWave2 = new double[zlDatalen];
            // fft receives a separate copy, zpdWave2, rather than zpdBufferWave itself.
            for (long zlCounter = 0; zlCounter < zlDatalen; zlCounter++)
            {
                zpdWave2[zlCounter] = zpdBufferWave[zlCounter];
            }
            // Hannの窓を掛けてない
            AppMngWrapper.fft(zpdWave2, zpdRe, zpdIm, (int)zlDatalen);
            // Each bin becomes 20·log10 of its magnitude, so a magnitude of 100 gives 40. A zero
            // magnitude, where the logarithm is undefined, is stored as -9999.0 and so ranks below
            // any real bin in SearchPJPeak.
            for (long zlCounter = 0; zlCounter < zlDatalen; zlCounter++)
            {
                zdFftSum = System.Math.Sqrt(zpdRe[zlCounter] * zpdRe[zlCounter]
                        + zpdIm[zlCounter] * zpdIm[zlCounter]);
                if (zdFftSum > 0)
                {
                    zpdFreq[zlCounter] = 20.0 * System.Math.Log10(zdFftSum);
                }
                else
                {
                    zpdFreq[zlCounter] = -9999.0;
                }
            }

            // The sampling rate for this run is PrmJitBitrate × 1000 / TotalDivider; a bitrate of
            // 10,000 with a divider of 8 gives 1,250,000. The peak found at that rate goes into
            // the same slot.
            Model.Data.psPJSamplingRate[Model.Data.psPjCalcTime] = (Model.Data.JitterParam.PrmJitBitrate * 1000.0) / Model.Data.Firmware.TotalDivider;
            Model.Data.psPJMeasureFrequency[Model.Data.psPjCalcTime] = SearchPJPeak(zpdFreq, Model.Data.psPJSamplingRate[Model.Data.psPjCalcTime], zlDatalen);

            // Advancing the counter selects both the next pattern length and the next result slot.
            // Once it reaches 6, no further pattern-length step is queued here.
            Model.Data.psPjCalcTime += 1;

            if (Model.Data.psPjCalcTime < 6)
            {
                SpecifyNextTimer(Scope.TimerId.CalcPjPatternLengthSet);
            }

            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Runs CalcTIEData on a copy of the samples and writes TIE minus its mean into Rjpj. The
        /// mean covers only pattern positions whose psSlope is not 9999.0, but it is subtracted
        /// from every entry; with no such position the mean is 0. TIE values 1, 3 and 5 at edge
        /// positions give a mean of 3 and outputs -2, 0 and 2. CalcInterleave then runs on Rjpj
        /// with mode 1 and a fresh index array.
        /// </summary>
        private void CalcPjRjpjData(double[] sample, double[] Rjpj, long lDatalen, long lPatternlen, long lChannel)
        {
            long zlLoopCounter;
            long zlDatalenCounter = 0;
            long zlPatternCounter = 0;
            double zdPhaseDiffAve = 0.0;
            double[] zpdInputData = new double[lDatalen];
            double[] pdResampleWave_pck = new double[lDatalen];
            long[] plIndex = new long[lDatalen];
            double[] pdTieUI = new double[lDatalen];
            long[] BitPattern_pck = new long[lDatalen];
            long[] Index = new long[lDatalen];
            for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                zpdInputData[zlLoopCounter] = sample[zlLoopCounter];
            }
            CalcTIEData(zpdInputData, pdTieUI, BitPattern_pck, lDatalen, lChannel, pdResampleWave_pck, plIndex);

            zlDatalenCounter = 0;
            for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                zlPatternCounter = zlLoopCounter % lPatternlen;
                if (Model.Data.psSlope[zlPatternCounter] != 9999.0)
                {
                    zdPhaseDiffAve += pdTieUI[zlLoopCounter];
                    zlDatalenCounter += 1;
                }
            }

            if (zlDatalenCounter != 0)
            {
                zdPhaseDiffAve /= zlDatalenCounter;
            }
            else
            {
                zdPhaseDiffAve = 0.0;
            }
            for (zlLoopCounter = 0; zlLoopCounter < lDatalen; zlLoopCounter++)
            {
                Rjpj[zlLoopCounter] = pdTieUI[zlLoopCounter] - zdPhaseDiffAve;
            }
            CalcInterleave(Rjpj, lDatalen, 1, Index);
        }

        private int CalcPjComponent()
        {
            // Combines the stored per-run peaks and sampling rates into psPJFrequency, then queues
            // CalcPjPatternLengthSet. Once psPjCalcTime has reached 6, that step restores the
            // backed-up pattern length.
            Model.Data.psPJFrequency = CalcPJComponentFreq(Model.Data.psPJMeasureFrequency, Model.Data.psPJSamplingRate);
            SpecifyNextTimer(Scope.TimerId.CalcPjPatternLengthSet);
            return (int)Scope.ErrorCode.SUCCESS;
        }
        /// <summary>
        /// Picks one PJ frequency from peaks measured at different sampling rates. If every
        /// neighbouring pair of peaks differs by at most 50, the first peak is returned. Otherwise
        /// each later run is compared with run 0 to collect candidate frequencies, the candidate
        /// sets are intersected with a tolerance of 1.0, and the smallest survivor is returned. An
        /// empty intersection falls back to the first peak.
        /// </summary>
        public static double CalcPJComponentFreq(double[] pdPeakFrequency, double[] pdScopeSamplingRate)
        {
            int points = pdPeakFrequency.Length;
            bool samePeakFrequency = true;
            for (int i = 0; i < points - 1; i++)
            {
                if (Math.Abs(pdPeakFrequency[i + 1] - pdPeakFrequency[i]) > 50)
                {
                    samePeakFrequency = false;
                    break;
                }
            }
            if (samePeakFrequency == true)
            {
                //通常経路
                return pdPeakFrequency[0];
            }
            List<double> freqPickNarrow = null;
            double[] peek = new double[4];
            double coef1 = 0;
            int loop1 = 1;

            // loop1 is 1, so loop2 is always 0 and run 0 is the reference for every comparison
            // with runs 1 to points-1.
            for (int loop2 = 0; loop2 < loop1; loop2++)
            {
                for (int loop3 = 1 + loop2; loop3 < points; loop3++)
                {
                    const int overtone = 2000;
                    List<double> freqPickTemp = new List<double>(1000 * peek.Length * 2);

                    // Four sign combinations of the two peaks are tried. Alternates 0 and 2
                    // rebuild the candidate with +peak0, and alternates 1 and 3 with -peak0.
                    for (int alternate = 0; alternate < peek.Length; alternate++)
                    {
                        switch (alternate)
                        {
                            case 0:
                                peek[alternate] = pdPeakFrequency[loop3] + pdPeakFrequency[loop2];
                                coef1 = 1.0;
                                break;
                            case 1:
                                peek[alternate] = pdPeakFrequency[loop3] - pdPeakFrequency[loop2];
                                coef1 = -1.0;
                                break;
                            case 2:
                                peek[alternate] = -1 * pdPeakFrequency[loop3] + pdPeakFrequency[loop2];
                                coef1 = 1.0;
                                break;
                            case 3:
                                peek[alternate] = -1 * pdPeakFrequency[loop3] - pdPeakFrequency[loop2];
                                coef1 = -1.0;
                                break;
                        }

                        // For k = 1 to 1999 (k = 0 is excluded), rate0·k/2 ± peak0 becomes a
                        // candidate when (rate0·k/2 + combination) / rate of the other run has a
                        // fractional part between 0.49 and 0.51. Example: rate0 100 and k 3 give
                        // 150; with combination 5 and the other rate 62, 155/62 = 2.5, so 150 ±
                        // peak0 is kept.
                        for (int overtoneCounter = 0; overtoneCounter < overtone; overtoneCounter++)
                        {
                            double val = (pdScopeSamplingRate[loop2] * ((double)overtoneCounter / 2) + peek[alternate]) / pdScopeSamplingRate[loop3];
                            double delta = Math.Abs(val % 1.0);

                            bool Judgement = delta > 0.49 && delta < 0.51 && overtoneCounter != 0;
                            if (Judgement)
                            {
                                double freqPickTempC1 = pdScopeSamplingRate[loop2] * ((double)overtoneCounter / 2) + coef1 * pdPeakFrequency[loop2];
                                freqPickTemp.Add(freqPickTempC1);
                            }
                        }
                    }
                    // The first comparison seeds the candidate set. Each later comparison keeps
                    // only those of its candidates that lie within 1.0 of a current survivor, so
                    // the set narrows run by run. Survivors {1000.2, 5000} and new candidates
                    // {1000.7, 3000} leave {1000.7}.
                    if (freqPickNarrow == null)
                    {
                        freqPickNarrow = freqPickTemp;
                    }
                    else
                    {
                        for (int loop = freqPickTemp.Count - 1; loop >= 0; loop--)
                        {
                            if (!freqPickNarrow.Exists((freq) => Math.Abs(freq - freqPickTemp[loop]) < 1.0))
                            {
                                freqPickTemp.RemoveAt(loop);
                            }
                        }
                        freqPickNarrow = freqPickTemp;
                        if (freqPickNarrow.Count == 0)
                        {
                            //異常経路
                            return pdPeakFrequency[0];
                        }
                    }
                }
            }
            // The smallest remaining candidate wins. An empty set, as when the only comparison
            // yields no candidate, falls back to the first peak.
            if (freqPickNarrow != null && freqPickNarrow.Count > 0)
            {
                return freqPickNarrow.Min();
            }
            else
            {
                return pdPeakFrequency[0];
            }
        }

        private int CalcPjReSet()
        {
            // Ends the PJ search: clears PatternSearchPJCalcFlag, switches off the PJ calculate
            // button and hands the timer back to GetDataPatternSearch.
            Model.Data.PatternSearchPJCalcFlag = false;
            ScopeMainView.PJCalculateButtonOff();
            SpecifyNextTimer(Scope.TimerId.GetDataPatternSearch);
            return (int)Scope.ErrorCode.SUCCESS;
        }

        /// <summary>
        /// ジッタータイマ処理
        /// </summary>
        public void UpdateJitterGraphTimer()
        {
            Model.Data.JitterGraphManager.OnUpdateGraphTimer();
        }

        /// <summary>
        /// PatternSearch設定状態の更新
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        public ScopeError UpdatePatternSearchEnabled(bool enabled)
        {
            // The change is checked first, and nothing below runs unless the check succeeds; the
            // returned error is always the check's result.
            ScopeError error = Model.UpdatePatternSearchEnableCheck(enabled);
            if (error.IsSuccess())
            {
                if (enabled)
                {
                    // When enabling, measurements on all channels stop before the model switches
                    // mode.
                    StopMeasurement(Scope.Channels.AllChannels);
                }
                Model.UpdatePatternSearchEnabled(enabled);
                MeasureDialog.UpdateMeasurementCondition();
                UpdateConditionForDeletedMeasureItems();
                // Enabling also clears the reference, removes user labels for all channel types
                // and replaces an Average display with Single.
                if (enabled)
                {
                    ClearReference();
                    DeleteUserLabelString(Scope.ChannelType.ALL);
                    if (Model.Data.DisplayType == Scope.DisplayType.Average)
                    {
                        UpdateDisplayType(Scope.DisplayType.Single, false);
                    }
                }
                if (!Model.Data.Initializing)
                {
                    ScopeMainView.UpdateView();
                    if (ScopeMainView.CurrentSettingDialog != null)
                    {
                        ScopeMainView.CurrentSettingDialog.UpdateView();
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// グラフのアルゴリズム初期化と、グラフの初期化
        /// </summary>
        /// <param name="isInitializeActiveGraph"></param>
        public void InitialGraph(bool isInitializeActiveGraph)
        {
            // グラフ初期化
            Scope.GraphAlgorithm algorithm = (Model.Data.PatternSearchEnable ? Scope.GraphAlgorithm.AdvancedJitter : Scope.GraphAlgorithm.JitterHistogram);
            // Pattern search selects the AdvancedJitter algorithm, otherwise JitterHistogram.
            // Resetting SelectedGraphKind to 0 and re-initializing the active graph happen only
            // when requested. Clearing the data and restoring the Normal stopped state always
            // happen.
            Model.Data.JitterGraphManager.SetMeasureAlgorithm(algorithm);
            if (isInitializeActiveGraph)
            {
                Model.Data.SelectedGraphKind = 0;
                Model.Data.JitterGraphManager.InitializeActiveGraph();
            }
            Model.Data.JitterGraphManager.ClearData();
            Model.Data.psStoppedMeasurementInfo = Scope.StoppedInfo.Normal;
        }

        /// <summary>
        /// Active グラフの Base / Eq を入れ替える
        /// </summary>
        /// <returns>入れ替え有無</returns>
        public bool SwapBaseAndEQGraph()
        {
            // Works on a copy of the active graph kinds and writes it back only if something
            // changed.
            List<int> newGraphKindList = new List<int>(4);
            foreach (JitterGraphList item in Model.Data.JitterGraphManager.ActiveGraphs)
            {
                newGraphKindList.Add(item.GraphKind);
            }

            bool ret = false;
            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                int convertTo;
                int convertFrom;
                // With the equalizer display on, the channel's plain eye graph is swapped for its
                // equalized one; with it off, the reverse.
                if (Model[ch].DisplayEqualizerWaveform == Scope.ReferenceEqualizer.On)
                {
                    convertFrom = Scope.EyeGraphArray[(int)ch];
                    convertTo = Scope.EqualizedEyeGraphArray[(int)ch];
                }
                else
                {
                    convertFrom = Scope.EqualizedEyeGraphArray[(int)ch];
                    convertTo = Scope.EyeGraphArray[(int)ch];
                }

                // A swap happens only when the target kind is absent and the source is present, so
                // a list already showing the target is left as is. Every occurrence of the source
                // is replaced. For example, kinds [eyeA, other] with the equalizer on for A become
                // [equalizedEyeA, other].
                if (!newGraphKindList.Exists((kind) => kind == convertTo)
                    && newGraphKindList.Exists((kind) => kind == convertFrom))
                {
                    ret = true;
                    newGraphKindList = newGraphKindList.ConvertAll(
                        (kind) => kind == convertFrom ? convertTo : kind
                    );
                }
            }
            if (ret)
            {
                Model.Data.JitterGraphManager.UpdateActiveGraph(newGraphKindList.ToArray());
            }
            return ret;
        }

        /// <summary>
        /// JitterResultの指定したも項目をクリアする
        /// </summary>
        /// <param name="target"></param>
        public void JitterResultClear(Scope.JitterUpdateTargetType target)
        {
            // Advanced, and any value without its own case, clears channel A. Only the TJ and
            // EyeOpening items of the equalizer-Off result are cleared.
            Scope.Channel channel;
            switch (target)
            {
                case Scope.JitterUpdateTargetType.ChannelA: channel = Scope.Channel.A; break;
                case Scope.JitterUpdateTargetType.ChannelB: channel = Scope.Channel.B; break;
                case Scope.JitterUpdateTargetType.ChannelC: channel = Scope.Channel.C; break;
                case Scope.JitterUpdateTargetType.ChannelD: channel = Scope.Channel.D; break;
                case Scope.JitterUpdateTargetType.Advanced:
                default:                                    channel = Scope.Channel.A; break;
            }
            Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.TJ].Clear();
            Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.EyeOpening].Clear();
        }
        /// <summary>
        /// ジッタテスト結果をファイル保存する
        /// </summary>
        /// <param name="hFile">ファイルハンドル</param>
        /// <returns>AM_SUCCESSが返る以外はエラー</returns>
        public AppMngWrapper.AMReturnCodes SaveJitterResult(IntPtr hFile, Scope.ResultFileFormat fileType)
        {
            // Builds the whole file in memory and writes it with one AmIfWriteFile call, returning
            // that call's code. The header, setup, result and graph sections are written in that
            // order through the shared StreamWriter.
            AppMngWrapper.AMReturnCodes ret = AppMngWrapper.AMReturnCodes.AM_SUCCESS;

            // たまった文字列をバッファの一時領域に吐き出し、バッファに溜まった文字をそっくりファイルに書き込む
            // StreamWriterのメモリバッファを利用して、たまった文字列を後でまとめて書き込む

            // ┏↓メモリストリーム処理┓
            MemoryStream ms = new MemoryStream();
            // A StreamWriter built on a Stream without an encoding argument encodes as UTF-8,
            // which determines the bytes written to the file.
            StreamWriter sw = new StreamWriter(ms);
            
            // ┏↓ヘッダ処理┓
            SaveJitterHeader(hFile, fileType, sw);
            // ┗↑ヘッダ処理┛

            // ┏↓設定条件┓
            SaveJitterSetup(hFile, fileType, sw);
            // ┗↑設定条件┛

            // ┏↓測定結果┓
            SaveJitterResult(hFile, fileType, sw);
            // ┗↑測定結果┛

            // ┏↓グラフ┓
            SaveJitterGraph(hFile, fileType, sw);
            // ┗↑グラフ┛

            // ┏↓ メモリストリームから実ファイルへデータ書き込み ┓
            sw.Flush();
            // The Flush just before is required, because characters still buffered in the
            // StreamWriter would otherwise be missing from ToArray. ToArray returns a copy, so
            // closing the stream afterwards does not affect ba.
            byte[] ba = ms.ToArray();
            ms.Close();

            // VC++ + winsdk の AmWriteFileに相当
            if (ret == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                // ret is still AM_SUCCESS at this point, so the write always happens and its code
                // becomes the result. The byte count is passed explicitly as a uint.
                ret = (AppMngWrapper.AMReturnCodes)AppMngWrapper.AmIfWriteFile(hFile, ba, (uint)ba.Length);
            }
            // ┗↑ メモリストリームから実ファイルへデータ書き込み ┛

            return ret;
        }

        /// <summary>
        /// Writes a blank line followed by the title line, each ended with Environment.NewLine;
        /// hFile and fileType do not change the output.
        /// </summary>
        public void SaveJitterHeader(IntPtr hFile, Scope.ResultFileFormat fileType, StreamWriter sw)
        {
            string work;
            sw.Write(Environment.NewLine); // \r\n
            work = "Jitter Measurement";
            sw.Write(work + Environment.NewLine);
        }
    }
}
