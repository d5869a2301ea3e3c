/*
 * Finds runs of the symbol 0 and of the symbol 3 in a decoded symbol pattern and averages the
 * sampled signal over a window centred on each qualifying run. The window is samplesPerUI samples
 * long, or twice that for long runs. CalcOuterOMAandExtinctionRatio can also take the previous
 * block's samples and pattern, so a run that crosses the block boundary is measured across both
 * buffers. Its P0 and P3 results each hold a sum of window averages, how many windows were summed,
 * and the run length used. TotalOuterOMAResultData.Add merges such results over many calls,
 * keeping only those for the longest run length seen, and Point gives their mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;//Marshal

namespace ApplicationWaveForm
{
    /// <summary>
    /// Running total for one level. Add keeps results for shorter runs out of the total.
    /// </summary>
    public class TotalOuterOMAResultData
    {
        /// <summary>
        /// Pattern Lock Reference Total
        /// </summary>
        public double TotalPatternLock { get; set; }
        /// <summary>
        /// Maximum Pattern Length
        /// </summary>
        public int MaxPatternLength { get; set; }
        /// <summary>
        /// Measurement Count
        /// </summary>
        public int MeasurementCount { get; set; }
        /// <summary>
        /// Score
        /// </summary>
        public double Point
        { 
            get 
            {
                // Mean of the summed window averages; a zero count gives 0.0 instead of a division
                // by zero.
                if (MeasurementCount != 0)
                {
                    return TotalPatternLock / MeasurementCount;
                }
                else
                {
                    return 0.0;
                }
            }
        }




        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            TotalPatternLock = 0.0;
            MaxPatternLength = 0;
            MeasurementCount = 0;    
        }

        /// <summary>
        /// Point needs no copy because it is derived from the three copied fields.
        /// </summary>
        public void CopyTo(TotalOuterOMAResultData dest)
        {
            dest.TotalPatternLock = TotalPatternLock;
            dest.MaxPatternLength = MaxPatternLength;
            dest.MeasurementCount = MeasurementCount;
        }

        /// <summary>
        /// Add
        /// </summary>
        public void Add(LockPointResult calcResult,bool isReset)
        {
            // A zero Value carries no measurement, so it only matters when a reset is asked for,
            // which clears the totals.
            if (calcResult.Value != 0)
            {
                // A run length longer than any seen so far replaces the totals, so the average
                // comes from the longest runs. For example, totals built from length-4 runs are
                // discarded once a length-5 result arrives, and later length-4 results are
                // ignored.
                if (MaxPatternLength < calcResult.TargetLength || isReset)
                {
                    MaxPatternLength = calcResult.TargetLength;
                    TotalPatternLock = calcResult.Value;
                    MeasurementCount = calcResult.Count;
                } 
                else if (MaxPatternLength == calcResult.TargetLength)
                {
                    // Same run length: sums and counts add, so Point becomes the mean over both
                    // calls.
                    TotalPatternLock += calcResult.Value;
                    MeasurementCount += calcResult.Count;

                }
            }
            else
            {
                if (isReset)
                {
                    Clear();
                }
            }


        }



        /// <summary>
        /// Returns an empty result when the current data or pattern is missing or empty, or its
        /// pattern and captured-index arrays differ in length. In two-block mode the same checks
        /// apply to the previous data and pattern. UnclearSymbolFlag is read at every pattern
        /// position, so it must be at least as long as SymbolPattern.
        /// </summary>
        public static LockPointResultList CalcOuterOMAandExtinctionRatio(double[] SamplingData, PatternResult patternResult, double[] previousSamplingData, PatternResult previousPatternResult, int P0TargetLength, int P3TargetLength, int P0MinLength, int P3MinLength, int samplesPerUI)
        {
            LockPointResultList rst = new LockPointResultList();
            LockPointResult P0_Lock = rst.P0;
            LockPointResult P3_Lock = rst.P3;
            //Check
            if (SamplingData == null || patternResult == null)
            {
                return rst;
            }
            int[] SymbolPattern = patternResult.SymbolPattern;
            int[] CapturedIndex = patternResult.CapturedIndex;
            int[] unclearSymbolFlag = patternResult.UnclearSymbolFlag;
            if (SymbolPattern == null || CapturedIndex == null)
            {
                return rst;
            }

            if (SamplingData.Length == 0 || SymbolPattern.Length == 0 || SymbolPattern.Length != CapturedIndex.Length)
            {
                return rst;
            }
            // Two-block mode needs both previous arguments; otherwise the pre arrays alias the
            // current pattern.
            bool isTimeTransitionMode = false;
            if (previousSamplingData != null && previousPatternResult != null)
            {
                isTimeTransitionMode = true;
            }
            int[] preSymbolPattern = isTimeTransitionMode ? previousPatternResult.SymbolPattern : SymbolPattern;
            int[] preCapturedIndex = isTimeTransitionMode ? previousPatternResult.CapturedIndex : CapturedIndex;
            if (isTimeTransitionMode)
            {
                if (preSymbolPattern == null || preCapturedIndex == null)
                {
                    return rst;
                }

                if (previousSamplingData.Length == 0 || preSymbolPattern.Length == 0 || preSymbolPattern.Length != preCapturedIndex.Length)
                {
                    return rst;
                }
            }


            List<int> hXing_P0MinPatternIndexList = new List<int>();

            List<int> hXing_P3MinPatternIndexList = new List<int>();

            // abnormalPatternLengthList holds the P0 run lengths and abnormalPatternIndexList the
            // P3 run lengths, each index-aligned with the matching centre list.
            List<int> abnormalPatternIndexList = new List<int>();
            List<int> abnormalPatternLengthList = new List<int>();

            if (P0MinLength < 3)
            {
                P0MinLength = 3;
            }
            if (P3MinLength < 3)
            {
                P3MinLength = 3;
            }
            int P0PatternLength = 0;
            int P3PatternLength = 0;

            // A trailing run of 0s or 3s in the previous pattern seeds the matching counter, so
            // the run continues into this block. For example, a previous pattern ending 1,0,0
            // gives P0PatternLength 2. A previous pattern made only of that symbol leaves the
            // counter at zero.
            if (isTimeTransitionMode)
            {
                int preLastSymbol = preSymbolPattern.Last();
                if (preLastSymbol == 0)
                {
                    int index = Array.FindLastIndex(preSymbolPattern, symbol => symbol != 0);
                    if (index != -1)
                    {
                        P0PatternLength = preSymbolPattern.Length - 1 - index;
                    }
                }
                else if (preLastSymbol == 3)
                {
                    int index = Array.FindLastIndex(preSymbolPattern, symbol => symbol != 3);
                    if (index != -1)
                    {

                        P3PatternLength = preSymbolPattern.Length - 1 - index;
                    }
                }
            }
            //Search Pattern
            for (int i = 0; i < SymbolPattern.Length; i++)
            {
                int symbol = SymbolPattern[i];
                // Unclear symbols are not counted, and they also end the current run because the
                // continue below requires a clear symbol.
                if (unclearSymbolFlag[i] == 0)
                {
                    switch (symbol)
                    {
                        case 0: P0PatternLength++; break;
                        case 3: P3PatternLength++; break;
                    }

                }
                // Keep extending while the next symbol matches; otherwise the run ends at i and is
                // judged below.
                if (i != SymbolPattern.Length - 1 && symbol == SymbolPattern[i + 1] && unclearSymbolFlag[i] == 0)
                {
                    continue;
                }

                // The centre is i - L/2 for an odd length L and the later middle position for an
                // even L. A run of 4 ending at 10 covers 7..10 and gives 9; a run of 5 ending at
                // 10 covers 6..10 and gives 8. A run seeded from the previous block can give a
                // negative centre.
                if (P0PatternLength >= P0MinLength && P0PatternLength <= 6)
                {
                    if (P0PatternLength % 2 != 0)
                    {
                        hXing_P0MinPatternIndexList.Add(i - P0PatternLength / 2);
                    }
                    else
                    {
                        hXing_P0MinPatternIndexList.Add(i - P0PatternLength / 2 + 1);
                    }
                    abnormalPatternLengthList.Add(P0PatternLength);
                }

                // P3 runs qualify up to 7 symbols, one more than P0.
                if (P3PatternLength >= P3MinLength && P3PatternLength <= 7)
                {
                    if (P3PatternLength % 2 != 0)
                    {
                        hXing_P3MinPatternIndexList.Add(i - P3PatternLength / 2);
                    }
                    else
                    {
                        hXing_P3MinPatternIndexList.Add(i - P3PatternLength / 2 + 1);
                    }
                    abnormalPatternIndexList.Add(P3PatternLength);
                }
                    
                
                
                // Both counters restart after every run end, so a run of 0s never carries into a
                // run of 3s.
                P0PatternLength = 0;
                P3PatternLength = 0;

            }

            // TargetLength becomes the longest qualifying run, capped at the caller's target, and
            // only runs at least that long are measured. For example, P0 runs of 3, 5 and 4 with
            // P0TargetLength 4 give TargetLength 4, so the 5 and 4 runs are measured.
            if (abnormalPatternLengthList.Count > 0)
            {
                P0_Lock.TargetLength = abnormalPatternLengthList.Max();
            }

            if (abnormalPatternIndexList.Count > 0)
            {
                P3_Lock.TargetLength = abnormalPatternIndexList.Max();
            }
            if (P0_Lock.TargetLength > P0TargetLength)
            {
                P0_Lock.TargetLength = P0TargetLength;
            }
            if (P3_Lock.TargetLength > P3TargetLength)
            {
                P3_Lock.TargetLength = P3TargetLength;
            }

            //calc P0/P3
            for (int i = 0; i < hXing_P0MinPatternIndexList.Count; i++)
            {
                if (abnormalPatternLengthList[i] >= P0_Lock.TargetLength)
                {
                    // Runs of 6 or more average twice samplesPerUI samples; shorter runs average
                    // samplesPerUI samples.
                    int range = abnormalPatternLengthList[i] >= 6 ? samplesPerUI * 2 : samplesPerUI;
                    int targetIndex;
                    int targetLength = hXing_P0MinPatternIndexList[i];
                    // targetLength here holds the run's centre pattern index. A negative centre
                    // indexes the previous pattern's captured positions, and subtracting the
                    // previous sample count makes that position relative to the current buffer.
                    // For example, centre -1, a last previous captured index of 996 and 1000
                    // previous samples give -4.
                    if (targetLength < 0)
                    {
                        int confirmIndex = targetLength + preCapturedIndex.Length;
                        if (confirmIndex < 0)
                        {
                            continue;
                        }
                        targetIndex = preCapturedIndex[confirmIndex] - previousSamplingData.Length;
                    }
                    else
                    {
                        if (targetLength >= CapturedIndex.Length)
                        {
                            continue;
                        }
                        targetIndex = CapturedIndex[targetLength];
                    }
                    // Shift to the window start; for example, range 8 around sample 100 sums
                    // samples 96..103.
                    targetIndex = targetIndex - range / 2;
                    double power = 0.0;
                    int calcRange = 0;
                    // A window starting before sample 0 first sums the tail of the previous
                    // buffer, then continues from sample 0 of the current buffer until range
                    // samples are summed or the buffer ends.
                    if (targetIndex < 0)
                    {
                        int startIndex = targetIndex + previousSamplingData.Length;
                        if (startIndex < 0)
                        {
                            continue;
                        }
                        while (startIndex < previousSamplingData.Length && calcRange < range)
                        {
                            power += previousSamplingData[startIndex];
                            startIndex++;
                            calcRange++;
                        }
                        targetIndex = 0;
                    }
                    for (int iii = targetIndex; iii < SamplingData.Length && calcRange < range; iii++, calcRange++)
                    {
                        power += SamplingData[iii];
                    }
                    // A truncated window averages only the samples it summed. Each window adds its
                    // own mean to Value, so Value/Count is a mean of window means.
                    if (calcRange != 0)
                    {
                        P0_Lock.Value += power / calcRange;
                        P0_Lock.Count++;
                    }
                }
            }


            // Same measurement for runs of 3, with the double-width window reserved for runs of 7
            // or more.
            for (int i = 0; i < hXing_P3MinPatternIndexList.Count; i++)
            {
                if (abnormalPatternIndexList[i] >= P3_Lock.TargetLength)
                {
                    int range = abnormalPatternIndexList[i] >= 7 ? samplesPerUI * 2 : samplesPerUI;

                    int targetIndex;
                    int targetLength = hXing_P3MinPatternIndexList[i];
                    if (targetLength < 0)
                    {
                        int confirmIndex = targetLength + preCapturedIndex.Length;
                        if (confirmIndex < 0)
                        {
                            continue;
                        }
                        targetIndex = preCapturedIndex[confirmIndex] - previousSamplingData.Length;
                    }
                    else
                    {
                        if (targetLength >= CapturedIndex.Length)
                        {
                            continue;
                        }
                        targetIndex = CapturedIndex[targetLength];
                    }
                    targetIndex = targetIndex - range / 2;
                    double power = 0.0;
                    int calcRange = 0;
                    if (targetIndex < 0)
                    {
                        int startIndex = targetIndex + previousSamplingData.Length;
                        if (startIndex < 0)
                        {
                            continue;
                        }
                        while (startIndex < previousSamplingData.Length && calcRange < range)
                        {
                            power += previousSamplingData[startIndex];
                            startIndex++;
                            calcRange++;
                        }
                        targetIndex = 0;
                    }
                    for (int iii = targetIndex; iii < SamplingData.Length && calcRange < range; iii++, calcRange++)
                    {
                        power += SamplingData[iii];
                    }
                    if (calcRange != 0)
                    {
                        P3_Lock.Value += power / calcRange;
                        P3_Lock.Count++;
                    }
                }
            }
            return rst;

        }


    }
}
