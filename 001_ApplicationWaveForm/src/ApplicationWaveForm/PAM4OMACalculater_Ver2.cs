/*
 * Estimates four signal levels from a sampled waveform by locating long flat stretches and
 * averaging their middles. Each pass smooths the samples with a moving average and sums absolute
 * neighbour differences over the same window as a slope. Stretches whose slope stays under a
 * threshold become symbols, whose powers are sorted into P0 and P3 (plus P1 and P2 when P0P3_MODE
 * is false). AccumulateSamplingData carries unjudged tail samples forward and recomputes the
 * levels over a queue of recent calls' symbols. CalculateP0_P3 does one standalone pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
public unsafe class PAM4OMACalculater_Ver2
{
    #region [ Data member ]


    /// <summary>
    /// Shared by every instance and by CalculateP0_P3. When true, symbols between the P0 and P3
    /// thresholds are dropped and P1 and P2 are not updated.
    /// </summary>
    public static bool P0P3_MODE = true;
    /// <summary>
    /// In unit intervals: caps the flat-run judge length at 4.5 UI and, truncated to 4, caps the
    /// symbol length threshold.
    /// </summary>
    private static float LowerLimitLength = 4.5f;
    /// <summary>
    /// Symbol lists of this size or smaller use a fixed 1 UI length threshold; larger lists also
    /// cap the threshold at the tenth-longest symbol.
    /// </summary>
    private static int MinLimitLengthCount = 10;
    private static float BaseLengthRatio = 0.85f;
    private static float LowerLimitRatio = 0.85f;


    private double m_samplePerUI;
    /// <summary>
    /// Tail samples of the last combined buffer that could not yet be judged; they are prepended to
    /// the next call's data.
    /// </summary>
    private double[] m_remaindSamplingData;
    /// <summary>
    /// Symbol lists from recent calls, trimmed to m_maxAccumulateCount after each enqueue.
    /// </summary>
    private Queue<PickupDataList> m_PickupData;
    /// <summary>
    /// Sentinel written in place of invalid samples. IsNaN compares truncated integers, so any
    /// value above -16484 and at most -16483 counts as invalid.
    /// </summary>
    private static float NaN = (float)-16483.25;
    private static bool IsNaN(float value)
    {
        return (int)value == (int)NaN;
    }
    #endregion

    #region [ Public Property ]
    /// <summary>
    /// Level powers from the latest AccumulateSamplingData.
    /// </summary>
    public double P0 { get; private set; }
    public double P1 { get; private set; }
    public double P2 { get; private set; }
    public double P3 { get; private set; }
    private int m_maxAccumulateCount = 10;

    #endregion

    #region [ Constructors ]
    public PAM4OMACalculater_Ver2()
    {
        // The parameterless form assumes 8 samples per unit interval.
        m_samplePerUI = 8;
        Initalize();
    }
    public PAM4OMACalculater_Ver2(float samplePerUI)
    {
        m_samplePerUI = samplePerUI;
        Initalize();
    }
    private void Initalize()
    {

        m_remaindSamplingData = new double[0];
        m_PickupData = new Queue<PickupDataList>();
    }
    #endregion

    #region [ Public Method ]
    /// <summary>
    /// Drops the carried samples, the queued history and the levels, so the next call starts
    /// afresh.
    /// </summary>
    public void Clear()
    {
        m_remaindSamplingData = new double[0];
        m_PickupData = new Queue<PickupDataList>();
        P0 = 0.0;
        P1 = 0.0;
        P2 = 0.0;
        P3 = 0.0;
    }
    public void UpdateSamplePerUI(double samplePerUI)
    {
        // A changed rate makes the queued symbol lengths and carried samples stale, so all state
        // is cleared; passing the same value keeps it.
        if (m_samplePerUI != samplePerUI)
        {
            m_samplePerUI = samplePerUI;
            Clear();
        }
    }
    /// <summary>
    /// A smaller count takes effect gradually, since each later call dequeues at most one list.
    /// </summary>
    public void UpdateMaxAccumulateCount(int accumulateCount)
    {
        m_maxAccumulateCount = accumulateCount;
    }
    public void AccumulateSamplingData(double[] samplingData)
    {
        // The carried tail comes first so a symbol split across calls is seen whole; values are
        // narrowed to float.
        float[] combineData = new float[samplingData.Count() + m_remaindSamplingData.Count()];
        fixed ( float* pCombineData = combineData )
        {
            int i = 0;
            foreach ( double d in m_remaindSamplingData )
            {
                pCombineData[i] = (float)d;
                i++;
            }
            foreach ( double d in samplingData )
            {
                pCombineData[i] = (float)d;
                i++;
            }
        }

        PickupDataList pickupList;
        int remaindLength;
        // With no symbols found, the call returns before the tail is updated. The new samples are
        // then discarded and the previous tail is kept.
        if ( !SearchCandidateSymbolList( combineData, m_samplePerUI, out pickupList, out remaindLength ) )
        {
            return;
        }

        m_PickupData.Enqueue( pickupList );
        if ( m_PickupData.Count > m_maxAccumulateCount )
        {
            m_PickupData.Dequeue();
        }
        pickupList = null;


        //Calc power
        List<LongSymbol> pickupDataList = new List<LongSymbol>();
        // All queued symbols are pooled and reclassified against thresholds taken from the pooled
        // powers.
        foreach ( PickupDataList p in m_PickupData )
        {
            pickupDataList.AddRange( p.P0 );
            pickupDataList.AddRange( p.P3 );
            if ( !P0P3_MODE )
            {
                pickupDataList.AddRange( p.P1 );
                pickupDataList.AddRange( p.P2 );
            }

        }

        //P0 P3 Symbol
        PickupDataList extractData = new PickupDataList();
        // Besides returning a trimmed mean, CalcAccuratePower rewrites each extractData list in
        // place; those lists are not read again here.
        PickupP0P3DataList( pickupDataList, out extractData );
        P0 = CalcAccuratePower( extractData.P0 );
        P3 = CalcAccuratePower( extractData.P3 );

        if ( !P0P3_MODE )
        {
            P1 = CalcAccuratePower( extractData.P1 );
            P2 = CalcAccuratePower( extractData.P2 );
        }
        //remain Symbol
        int calcDataLength = combineData.Count() - remaindLength;
        double[] remaindArray = new double[remaindLength];

        fixed ( double* pRemaindArray = remaindArray )
        {
            for ( int i = 0; i < remaindLength; i++ )
            {
                pRemaindArray[i] = combineData[calcDataLength + i];
            }
        }
        m_remaindSamplingData = remaindArray;
        samplingData = null;
    }

    /// <summary>
    /// One pass with no history and no carried tail; returns 0 for both levels when no symbols are
    /// found. Zeros at both ends of samplingData are overwritten with the sentinel in the caller's
    /// array.
    /// </summary>
    public static void CalculateP0_P3(float[] samplingData, double samplePerUI, out double P0, out double P3)
    {
        P0 = 0.0;
        P3 = 0.0;
        PickupDataList pickupList;
        int remaindLength;
        if (!SearchCandidateSymbolList(samplingData, samplePerUI, out pickupList, out remaindLength))
        {
            return;
        }
        P0 = CalcAccuratePower(pickupList.P0);
        P3 = CalcAccuratePower(pickupList.P3);
        
    }
    #endregion
    #region [ Sampling Data Process ]
    /// <summary>
    /// Searce Pickup List
    /// </summary>
    private static bool SearchCandidateSymbolList(float[] samplingData, double samplePerUI, out PickupDataList pickupDataList, out int remaindLength)
    {
        pickupDataList = null;
        // The window is samples per UI rounded to the nearest integer. The carried tail starts at
        // (range-1)*2 to cover the end samples that the smoothing and slope passes leave
        // unresolved.
        int range = (int)(samplePerUI + 0.5);
        remaindLength = (range - 1) * 2;
        // Leading and trailing zeros become the sentinel so the window passes skip them.
        ReplaceInvalidData(samplingData, 0);
        float[] smoothData = Smoothing(samplingData, range);

        //calc slope
        int uncompleteLength;
        List<LongSymbolIndex> pickupSymbolIndexList = PickupSymbolIndex(CalcSlope(smoothData, range), samplePerUI, out uncompleteLength);
        remaindLength += uncompleteLength;
        if (pickupSymbolIndexList.Count() == 0)
        {
            return false;
        }
        //Pickup Symbol
        List<LongSymbol> pickupData = PickupSymboldata(smoothData, pickupSymbolIndexList, samplePerUI);
        if (pickupData.Count() == 0)
        {
            return false;
        }
        PickupP0P3DataList(pickupData, out pickupDataList);

        return true;
    }

    /// <summary>
    /// Calc Slope
    /// </summary>
    private static float[] CalcSlope(float[] data, int samplePerUI)
    {
        // Each slope value sums range consecutive absolute sample differences centred on its
        // position, so it is small across flat stretches and large across transitions.
        return SumRange(CalcDiff(data), samplePerUI);
    }

    /// <summary>
    /// Calc Slope Threadhold
    /// </summary>
    private static float CalcSlopeThreadhold(float[] slope, double samplePerUI)
    {
        //calc threadhold
        float max = 0.0f;
        float min = float.MaxValue;
        int n = 0;
        // Only the first samplePerUI*200 valid slopes, plus one, are scanned. min is updated only
        // when a value is not a new max. The threshold sits a twelfth of the span above min, so
        // min 0.2 and max 2.6 give 0.4.
        int length = (int)(samplePerUI * 200);
        foreach (float v in slope)
        {
            
            
            if (!IsNaN(v))
            {
                if (max < v)
                {
                    max = v;
                }
                else if (min > v)
                {
                    min = v;
                }
                n++;
            }
            if (n > length)
            {
                break;
            }
        }
 

        return min + ((max - min) / 12);
    }
    /// <summary>
    /// Pickup Symbol Index
    /// </summary>
    private static List<LongSymbolIndex> PickupSymbolIndex(float[] slope, double samplePerUI, out int uncompleteLength)
    {
        List<LongSymbolIndex> pickupSymbolIndexList = new List<LongSymbolIndex>();
        int rangePosition = 0;
        int flatRange = 0;
        // A flat run needs at least judgeRange slopes below the threshold to be recorded. Whenever
        // a longer run is recorded, range grows to its length and judgeRange becomes 0.38 of it,
        // clamped to 1..lowerLimitLength. At 8 samples per UI, a 30-sample run sets judgeRange to
        // 11.
        int range = (int)(2 * samplePerUI);
        int judgeRange = (int)samplePerUI;

        float threadhold = CalcSlopeThreadhold(slope, samplePerUI);
        // A threshold of zero or below, as from a constant nonzero signal with every slope 0,
        // yields no symbols and no open run.
        if (threadhold <= 0f)
        {
            uncompleteLength = 0;
            return pickupSymbolIndexList;
        }
        int lowerLimitLength = (int)(LowerLimitLength * samplePerUI);


        //calc judge
        foreach(float v in slope)
        {

            // Sentinel slopes advance the position without ending or extending a flat run.
            if (IsNaN(v))
            {
                rangePosition++;
                continue;
            }
            //Next Slope
            if (v < threadhold)
            {

                flatRange++;

            }
            else
            {
                //Judge
                if (flatRange >= judgeRange)
                {
                    if (range < flatRange)
                    {
                        range = flatRange;
                        judgeRange = (int)(range * 0.38);
                        judgeRange = Math.Max(judgeRange, 1);
                        judgeRange = Math.Min(judgeRange, lowerLimitLength);
                    }
                    // The run covers positions rangePosition - flatRange through rangePosition -
                    // 1, just before the current steep slope.
                    int StartIndex = rangePosition - 1 - (flatRange - 1);
                    pickupSymbolIndexList.Add(new LongSymbolIndex(StartIndex, flatRange));

                }
                flatRange = 0;



            }
            rangePosition++;
        }
        // A flat run still open at the end is not recorded; its length is returned so those
        // samples are carried into the next call.
        uncompleteLength = flatRange;

        return pickupSymbolIndexList;
    }
    /// <summary>
    /// Pickup Symbol
    /// </summary>
    private static List<LongSymbol> PickupSymboldata(float[] smoothData, List<LongSymbolIndex> pickupSymbolIndexList, double samplePerUI)
    {
        List<LongSymbol> pickupData = new List<LongSymbol>();
        fixed (float* pSmoothData = smoothData)//[ fixed ]
        {
            foreach (LongSymbolIndex i in pickupSymbolIndexList)
            {
                //Calc Count/ symbol length
                float tCount = (float)(i.Count - 3.5f * samplePerUI);
                int sampleIndex, numberOfSamples, gap;
                float max = 1.5f * (float)samplePerUI;
                float min = (i.Count) * 0.3f;
                float minSample = (int)(samplePerUI / 2.0 + 0.5);
                tCount = Math.Max(min, tCount);
                tCount = Math.Max(minSample, tCount);
                tCount = Math.Min(max, tCount);

                sampleIndex = 0;
                numberOfSamples = 1;

                gap = (int)((i.Count - tCount) / 2.0 + 0.5);

                numberOfSamples = i.Count - gap * 2;
                numberOfSamples = Math.Max(numberOfSamples, 1);//numberOfSamples用データ数（tCount) >= 1

                int sIndex = i.StartIndex + gap;
                sampleIndex = sIndex + numberOfSamples - 1;
                float tSum = 0.0f;
                for (int j = sIndex; j <= sampleIndex; j++)
                {
                    tSum += pSmoothData[j];
                }
                float power = tSum / numberOfSamples;//Symbol (range内のサンプル値の平均値)
                // Length is in unit intervals; for example, 40 samples at 8 per UI gives 5.
                float length = i.Count / (float)samplePerUI;
                pickupData.Add(new LongSymbol(power, length));

            }
        }



        return pickupData;
    }

    private static void PickupP0P3DataList(List<LongSymbol> pickupData, out PickupDataList pickupDataList)
    {
        float thresholdP0, thresholdP3;
        CalcP0P3Threshold(pickupData, out thresholdP0, out thresholdP3);
        // When P0P3_MODE is false, symbols between the thresholds are split into P1 and P2 at the
        // thresholds' midpoint.
        float P1P2Threshold = (thresholdP0 + thresholdP3) / 2f;

        pickupDataList = new PickupDataList();
        foreach (LongSymbol l in pickupData)
        {
            if (l.Power < thresholdP0)
            {
                pickupDataList.P0.Add(l);
            }
            else if (l.Power > thresholdP3)
            {
                pickupDataList.P3.Add(l);
            }
            else if (!P0P3_MODE)
            {
                if (l.Power < P1P2Threshold)
                {
                    pickupDataList.P1.Add(l);
                }
                else
                {
                    pickupDataList.P2.Add(l);
                }
            }
        }

    }

    private static void CalcP0P3Threshold(List<LongSymbol> extractDataList, out float thresholdP0, out float thresholdP3)
    {

        float max = 0.0f;
        float min = float.MaxValue;
        foreach (LongSymbol l in extractDataList)
        {
            if (max < l.Power)
            {
                max = l.Power;
            }
            if (min > l.Power)
            {
                min = l.Power;
            }
        }
        float mmm = max - min;
        // Thresholds sit a sixth of the power span inside each extreme; powers from 0.1 to 0.7
        // give P0 below 0.2 and P3 above 0.6.
        thresholdP0 = (mmm / 6f) + min;
        thresholdP3 = max - (mmm / 6f);
    }

    private static float CalcAccuratePower(List<LongSymbol> symbolDataList)
    {
        if (symbolDataList.Count() == 0)
        {
            return 0.0f;
        }
        // Only symbols at least lengththreshold UI long enter the mean.
        float lengththreshold = CalcSymbolLengthThreshold(symbolDataList);
        List<LongSymbol> length10UnderList = new List<LongSymbol>();
        foreach (LongSymbol l in symbolDataList)
        {
            if (l.Length >= lengththreshold && l.Length < 10)
            {
                length10UnderList.Add(l);
            }
        }
        List<float> averageCalcDataList = new List<float>();
        foreach (LongSymbol l in symbolDataList)
        {
            if (l.Length >= lengththreshold)
            {
                averageCalcDataList.Add(l.Power);
            }
        }
        //Cut data points
        if (averageCalcDataList.Count() >= 4)
        {
            //about 1/4 points -> delete
            int delCount = averageCalcDataList.Count() / 4;
            int averageCalcDataListCount = averageCalcDataList.Count() - (delCount * 2);
            averageCalcDataList.Sort();
            averageCalcDataList = averageCalcDataList.Skip(delCount).Take(averageCalcDataListCount).ToList();
        }

        float powerWaveformSum = 0.0f;
        float count = 0.0f;
        foreach (float a in averageCalcDataList)
        {

            powerWaveformSum += a;
            count += 1.0f;
        }

        float result = powerWaveformSum / count;
        // The caller's list is rewritten in place to hold only the long-enough symbols shorter
        // than 10 UI.
        symbolDataList.Clear();
        symbolDataList.AddRange(length10UnderList);
        return result;


    }

    private static float CalcSymbolLengthThreshold(List<LongSymbol> symbolDataList)
    {

        
        int n = symbolDataList.Count();
        if (n <= MinLimitLengthCount)
        {
            return 1.0f;
        }
        float threshold;
        List<float> lengthList = new List<float>();
        foreach (LongSymbol L in symbolDataList)
        {
            lengthList.Add(L.Length);
        }
        lengthList.Sort(); //Ascending sort
        // The threshold is the smallest of 0.85 times the length at the 85% position, the
        // tenth-longest length, and 4. For example, 20 symbols with sorted lengths 6 at index 17
        // and 3 at index 10 give min(5.1, 3, 4) = 3.
        threshold = lengthList[(int)(n * BaseLengthRatio)];
        float lr = threshold * LowerLimitRatio;
        threshold = Math.Min(threshold, lr);

        lr = lengthList[n - MinLimitLengthCount];
        threshold = Math.Min(threshold, lr);
        lr = (int)LowerLimitLength;
        threshold = Math.Min(threshold, lr);
        return threshold;
    }
    #endregion

    #region [ Math Function ]
    /// <summary>
    /// Writes into the given array. Leading and trailing runs equal to invalidValue become the
    /// sentinel, while equal values inside the data are kept. An all-invalid array is fully
    /// replaced by the first loop.
    /// </summary>
    private static void ReplaceInvalidData(float[] data, float invalidValue)
    {
        int len = data.Count();
        fixed (float* pdata = data)//[ fixed ]
        {
            int i;
            for (i = 0; i < len; i++)
            {
                if (pdata[i] != invalidValue)
                {
                    break;
                }
                pdata[i] = NaN;
            }
            for (int j = len - 1; j > i; j--)
            {
                if (pdata[j] != invalidValue)
                {
                    break;
                }
                pdata[j] = NaN;
            }
        }
    }

    private static float[] SumRange(float[] data, int range)
    {

        return CalcRange(data, range, false);
    }

    public static float[] Smoothing(float[] data, int range)
    {

        return CalcRange(data, range, true);
    }

    private static float[] CalcRange(float[] data, int range, bool isAverage)
    {
        // A zero range returns the input array itself, not a copy.
        if (range == 0)
        {
            return data;
        }

        // Output is centred: beforeRange sentinels are written at the start and afterRange at the
        // end. For example, range 3 writes a sentinel at position 0, the window over samples 0..2
        // at position 1, and a sentinel at the last position.
        int beforeRange = (range - 1) / 2;
        int afterRange = range - 1 - beforeRange;
        float sum = 0.0f;

        float[] rst = new float[data.Count()];

        // The queue gets range+1 slots because each value is enqueued before the oldest is
        // removed. Its pointer is set from the pinned array before use.
        FastQueue q = new FastQueue(range);
        fixed (float* pvalues = q.Values)
        {
            q.pValues = pvalues;
            int i = 0;
            fixed (float* prst = rst)
            {
                foreach (float v in data)
                {
                    // A sentinel input produces a sentinel output and leaves the window unchanged.
                    if (IsNaN(v))
                    {
                        prst[i] = NaN;
                        i++;
                        continue;
                    }
                    q.Enqueue(v);
                    sum += v;
                    if (q.Count() > range)
                    {
                        sum -= q.Dequeue();
                    }
                    if (q.Count() == range)
                    {
                        if (isAverage)
                        {
                            prst[i] = sum / q.Count();
                            i++;
                        }
                        else
                        {
                            prst[i] = sum;
                            i++;
                        }
                    }
                    else if (q.Count() > afterRange)
                    {

                        prst[i] = NaN;
                        i++;
                    }
                }
                // Positions not reached by a full window at the end are padded with the sentinel.
                while (i < data.Count())
                {
                    prst[i] = NaN;
                    i++;
                }
            }
        }
        return rst;
    }

    /// <summary>
    /// Each output is the absolute difference from the previous valid sample, and the output has
    /// the same length as the input. The first sample, and the first valid sample after a sentinel,
    /// get the sentinel.
    /// </summary>
    private static float[] CalcDiff(float[] data)
    {
        int len = data.Count();
        float[] rst = new float[data.Count()];
        bool isWrite = false;

        fixed (float* pdata = data)//[ fixed ]
        {
            fixed (float* prst = rst)
            {
                float last = (float)pdata[0];
                for (int i = 0; i < len; i++)
                {
                    float value = pdata[i];
                    if (IsNaN(value))
                    {
                        prst[i] = NaN;
                        isWrite = false;
                        continue;
                    }
                    if (isWrite)
                    {
                        prst[i] = Math.Abs(last - value);
                    }
                    else
                    {
                        prst[i] = NaN;
                    }
                    isWrite = true;
                    last = value;
                }
            }
        }
        return rst;
    }
    #endregion

    #region [ Value Group ]
    /// <summary>
    /// Start sample index and length in samples of one flat run.
    /// </summary>
    public class LongSymbolIndex
    {
        public int StartIndex;
        public int Count;
        public LongSymbolIndex(int startIndex, int count)
        {
            StartIndex = startIndex;
            Count = count;
        }
    }

    /// <summary>
    /// Mean power of a flat run and its length in unit intervals.
    /// </summary>
    public class LongSymbol
    {
        public float Length;
        public float Power;
        public LongSymbol(float power, float length)
        {
            Power = power;
            Length = length;
        }
    }

    /// <summary>
    /// Symbols grouped by level; the constructor creates all four lists empty.
    /// </summary>
    public class PickupDataList
    {
        public List<LongSymbol> P0;
        public List<LongSymbol> P1;
        public List<LongSymbol> P2;
        public List<LongSymbol> P3;

        public PickupDataList()
        {
            P0 = new List<LongSymbol>();
            P1 = new List<LongSymbol>();
            P2 = new List<LongSymbol>();
            P3 = new List<LongSymbol>();
        }


    }

    #endregion

    #region [ Sub Class 1 ]
    /// <summary>
    /// Ring buffer of size+1 floats that reads and writes through pValues. Callers must pin Values
    /// and assign pValues before Enqueue or Dequeue. Enqueue does not check capacity; CalcRange
    /// keeps at most range+1 values by dequeuing right after each enqueue past range.
    /// </summary>
    private unsafe class FastQueue
    {
        private int m_size;
        private float[] m_values;
        private int m_readIndex;
        private int m_writeIndex;
        private int m_count;

        public float[] Values { get { return m_values; } }
        public float* pValues;
        public FastQueue(int size)
        {
            m_size = size + 1;
            m_values = new float[m_size];
            m_readIndex = 0;
            m_writeIndex = 0;

        }
        public void Enqueue(float value)
        {
            pValues[m_writeIndex] = value;
            m_writeIndex++;
            if (m_writeIndex >= m_size)
            {
                m_writeIndex = 0;
            }
            m_count++;
        }
        public float Dequeue()
        {
            float value = pValues[m_readIndex];
            m_readIndex++;
            if (m_readIndex >= m_size)
            {
                m_readIndex = 0;
            }
            m_count--;
            return value;
        }
        public float Count()
        {
            return m_count;
        }
        public void Clear()
        {
            m_readIndex = 0;
            m_writeIndex = 0;
            m_size = 0;
        }
    }
    #endregion
}
}
