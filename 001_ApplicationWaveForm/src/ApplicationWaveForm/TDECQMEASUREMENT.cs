/*
 * Measures PAM4 TDECQ from a 2-D eye-diagram pixel-count array indexed [x phase, y row].
 * CalculateTDECQTap finds the crossing point, the four levels and three eye heights. It then
 * builds smoothed vertical histograms in two narrow windows left and right of the eye centre,
 * sliding them across a range of offsets on up to four tasks. For each offset, threshold
 * calculators and noise calculators iterate against SER calculators through the
 * CalculateTDECQNoise overloads; the lowest TDECQ and its histograms are kept under a lock. Those
 * histograms then go through MeasureEyeOpening to derive per-level adjustment ratios.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        /// <summary>
        /// Starting value for both MinTDECQ and MinSER in CalculateTDECQTap; if no offset ever
        /// yields a valid noise result, this value comes back unchanged in the returned tuple.
        /// </summary>
        public const double NotMeasureTDECQ = 9999.9;
        /// <summary>
        /// Returns (lowest TDECQ over all offsets, MinSER). EyeHeight receives three entries in Y
        /// units, NaN where CalcHistogramCenter returns true. LevelAdjustRatio has
        /// Scope.PAM4LevelArray.Length entries and stays all zero if no offset produced valid
        /// histograms.
        /// </summary>
        public static Tuple<double, double> CalculateTDECQTap(TDECQTapBackgroundChannelData data, int[,] samplingPixedData, double EQCeq, double average, double outerOMA, bool optimizeThresholdEnabled, out double[] EyeHeight, out double[] LevelAdjustRatio)
        {
            double MinTDECQ = NotMeasureTDECQ;
            double MinSER = NotMeasureTDECQ;

            // Dimension 0 is the horizontal (phase) axis and dimension 1 the vertical axis; every
            // window below uses x for time and y for rows.
            int iXsize = samplingPixedData.GetLength(0);
            int iYsize = samplingPixedData.GetLength(1);
            double dYTop = data.YTop;
            // Row 0 is at YTop and rows go downward in voltage, as YAxis below shows: value = YTop
            // - row * dYIncrement.
            double dYIncrement = data.YRange / iYsize;
            double dbitrate = data.Parent.BitRate_Hz;
            double unitIntervalDuration = data.Parent.BitOnScreen * 1E+12 / (iXsize * dbitrate); // ピクセル分解能（UI）
            // 1ユニットインターバルに対応する画素数（phase方向）
            int iUIPixel = (int)((double)iXsize / data.Parent.BitOnScreen + 0.5);

            EyeHeight = new double[3];

            // Converts the average level to a row index, e.g. YTop 0.5, average 0.1, increment
            // 0.01 gives row 40; the clamp keeps it in 0..iYsize inclusive before the crossing
            // search uses it.
            int initialMiddle = (int)((dYTop - average) / dYIncrement);
            if (initialMiddle < 0)
            {
                initialMiddle = 0;
            }
            else if (initialMiddle > iYsize)
            {
                initialMiddle = iYsize;
            }
            int iMiddleLevelIndex = initialMiddle;
            int iXingPointX;
            // The crossing x found on the middle row anchors every later horizontal window,
            // including the eye centre used by the TDECQ offsets (iXingPointX + iUIPixel / 2).
            ComputeXlingPoint(samplingPixedData, iYsize, iXsize, iUIPixel, iMiddleLevelIndex, true, out iXingPointX);

            // 各Levelの閾値取得

            int[] PAM4Level;
            int[] LevelMaxIndex = new int[3];
            int[] EyeWidth = new int[3];
            int[] tempEW = new int[3];

            // Produces PAM4Level; indices 0 to 3 are read below and adjacent differences are
            // passed as ranges, so eye k spans rows PAM4Level[k] to PAM4Level[k+1].
            CalcPAMLevel(samplingPixedData, iXingPointX, iMiddleLevelIndex, (int)(iUIPixel * 0.5), (int)(iUIPixel * 0.1), out PAM4Level, false);

            int dummyIndex;
            ComputePAM4MaximumEyeOpening(samplingPixedData, iXingPointX, PAM4Level[1], PAM4Level[2] - PAM4Level[1], iUIPixel, EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out LevelMaxIndex[1]);
            LevelMaxIndex[2] = LevelMaxIndex[1];
            LevelMaxIndex[0] = LevelMaxIndex[1];

            int[] iYLevelIndex = new int[3];
            // Height mode: returns the centre row of each eye, searched within a 0.1 UI wide
            // window that starts 0.05 UI before that phase; the two out values are discarded into
            // dummyIndex.
            iYLevelIndex[2] = ComputeEyeCenterIndex(samplingPixedData, LevelMaxIndex[2] - (int)(iUIPixel * 0.05), PAM4Level[2], PAM4Level[3] - PAM4Level[2], (int)(iUIPixel * 0.1), EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummyIndex, out dummyIndex);
            iYLevelIndex[1] = ComputeEyeCenterIndex(samplingPixedData, LevelMaxIndex[1] - (int)(iUIPixel * 0.05), PAM4Level[1], PAM4Level[2] - PAM4Level[1], (int)(iUIPixel * 0.1), EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummyIndex, out dummyIndex);
            iYLevelIndex[0] = ComputeEyeCenterIndex(samplingPixedData, LevelMaxIndex[0] - (int)(iUIPixel * 0.05), PAM4Level[0], PAM4Level[1] - PAM4Level[0], (int)(iUIPixel * 0.1), EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummyIndex, out dummyIndex);

            // Width mode at each eye's centre row, searching from the crossing point over one UI
            // with a 2-row range; the return value is discarded.
            dummyIndex = ComputeEyeCenterIndex(samplingPixedData, iXingPointX, iYLevelIndex[2], 2, iUIPixel, EyeOpeningType.EyeWidth, Scope.EyeOpeningDefinitionType.Err_1E_01, out EyeWidth[2], out tempEW[2]);
            dummyIndex = ComputeEyeCenterIndex(samplingPixedData, iXingPointX, iYLevelIndex[1], 2, iUIPixel, EyeOpeningType.EyeWidth, Scope.EyeOpeningDefinitionType.Err_1E_01, out EyeWidth[1], out tempEW[1]);
            dummyIndex = ComputeEyeCenterIndex(samplingPixedData, iXingPointX, iYLevelIndex[0], 2, iUIPixel, EyeOpeningType.EyeWidth, Scope.EyeOpeningDefinitionType.Err_1E_01, out EyeWidth[0], out tempEW[0]);

            // 3 modes
            long totalTop = 0;
            // Receives counts from two CalcMeanModeHistogram calls (above and below the eye
            // centre), so CalcHistogramCenter sees one combined vertical profile; totalTop keeps
            // accumulating across all six calls.
            long[] DummyHistogram = new long[iXsize];
            int iXStartIndex;
            int iXRange;
            int iYStartIndex;
            int iYRange;
            double dMean;
            int iMode;
            int iYTopIndex, iYBottomIndex;
            // A window 0.1 UI wide centred on the eye's best phase, e.g. iUIPixel 500 starts 25
            // pixels before it and spans 50.
            iXStartIndex = (int)(LevelMaxIndex[0] - iUIPixel / 20);
            iXRange = (int)(iUIPixel / 10);
            iYStartIndex = 0;
            // First call covers rows from the top down to the eye-0 centre, second from that
            // centre down to the eye-1 centre.
            iYRange = iYLevelIndex[0];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            iYStartIndex = iYLevelIndex[0];
            iYRange = iYLevelIndex[1] - iYLevelIndex[0];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            // On a false return the bounds around the eye-0 centre give the height in volts, e.g.
            // rows 40 to 70 at 0.01 per row give 0.3.
            if (!CalcHistogramCenter(DummyHistogram, iYLevelIndex[0], Scope.EyeOpeningDefinitionType.Err_1E_01, out iYTopIndex, out iYBottomIndex, 0))
            {
                EyeHeight[0] = (iYBottomIndex - iYTopIndex) * dYIncrement;
            }
            else
            {
                EyeHeight[0] = double.NaN;
            }

            // A new array is needed so the middle eye's profile does not include the counts
            // gathered for eye 0.
            DummyHistogram = new long[iXsize];
            iXStartIndex = (int)(LevelMaxIndex[1] - iUIPixel / 20);
            iXRange = (int)(iUIPixel / 10);
            iYStartIndex = iYLevelIndex[0];
            iYRange = iYLevelIndex[1] - iYLevelIndex[0];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            iYStartIndex = iYLevelIndex[1];
            iYRange = iYLevelIndex[2] - iYLevelIndex[1];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            if (!CalcHistogramCenter(DummyHistogram, iYLevelIndex[1], Scope.EyeOpeningDefinitionType.Err_1E_01, out iYTopIndex, out iYBottomIndex, 0))
            {
                EyeHeight[1] = (iYBottomIndex - iYTopIndex) * dYIncrement;
            }
            else
            {
                EyeHeight[1] = double.NaN;
            }

            DummyHistogram = new long[iXsize];
            iXStartIndex = (int)(LevelMaxIndex[1] - iUIPixel / 20);
            iXRange = (int)(iUIPixel / 10);
            iYStartIndex = iYLevelIndex[1];
            iYRange = iYLevelIndex[2] - iYLevelIndex[1];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            iYStartIndex = iYLevelIndex[2];
            // The last eye's lower half extends to the bottom row of the image.
            iYRange = iYsize - iYLevelIndex[2];
            CalcMeanModeHistogram(samplingPixedData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, out dMean, out iMode, ref DummyHistogram, ref totalTop);
            if (!CalcHistogramCenter(DummyHistogram, iYLevelIndex[2], Scope.EyeOpeningDefinitionType.Err_1E_01, out iYTopIndex, out iYBottomIndex, 0))
            {
                EyeHeight[2] = (iYBottomIndex - iYTopIndex) * dYIncrement;
            }
            else
            {
                EyeHeight[2] = double.NaN;
            }

            // Initialize threshold levels
            double[] TDECQ_ThresholdLevel = new double[3];
            int[] TDECQ_ThresholdLevel_Index = new int[3];
            // Thresholds sit at average and average ± outerOMA/3, e.g. average 0 with OMA 0.6
            // gives 0.2, 0, -0.2; index 0 is the highest voltage, so it has the smallest row
            // index.
            TDECQ_ThresholdLevel[0] = average + outerOMA / 3;   //Threshold1
            TDECQ_ThresholdLevel[1] = average;    //Threshold2
            TDECQ_ThresholdLevel[2] = average - outerOMA / 3;   //Threshold3
            // Adding 0.5 before truncation rounds each threshold voltage to the nearest row.
            TDECQ_ThresholdLevel_Index[0] = (int)((dYTop - TDECQ_ThresholdLevel[0]) / dYIncrement + 0.5);
            TDECQ_ThresholdLevel_Index[1] = (int)((dYTop - TDECQ_ThresholdLevel[1]) / dYIncrement + 0.5);
            TDECQ_ThresholdLevel_Index[2] = (int)((dYTop - TDECQ_ThresholdLevel[2]) / dYIncrement + 0.5);

            // Initialize noise values
            double dSNR = data.ScopeNoise;
            // Captured by calcTDECQAction as seed noise for the noise calculators; they are raised
            // under the lock whenever an offset lowers MinTDECQ, so offsets started afterwards
            // begin from that noise.
            double InitialNoise_L = 0;
            double InitialNoise_R = 0;
            // Histogram windows are 4% of a UI wide and cover the full height, e.g. iUIPixel 500
            // gives 20 columns.
            iXRange = (int)(iUIPixel * 4.0 / 100.0);
            iYStartIndex = 0;
            iYRange = iYsize;

            // Calculate Y-axis values
            double[] YAxis = new double[iYRange];
            // Voltage of each row, handed to the SER calculators as the y axis of the histograms.
            for (int iYIdx = 0; iYIdx < YAxis.Length; iYIdx++)
            {
                YAxis[iYIdx] = dYTop - iYIdx * dYIncrement;
            }

            // optimumIndex and the two optimum histograms are written only inside the lock;
            // optimumIndex steers the step-halving refinement after each batch.
            int optimumIndex = 0;
            double[] optimum_Histogram_Left = null;
            double[] optimum_Histogram_Right = null;

            // Offsets run from 0 to Maxtrycnt and are shifted by -Maxtrycnt/2, so the windows
            // slide ±15% of a UI around the eye centre; e.g. iXsize 1000 with BitOnScreen 2 gives
            // iUIPixel 500 and Maxtrycnt 150.
            int Maxtrycnt = (int)(iUIPixel * 0.3);

            // Guards MinTDECQ, MinSER, the optimum fields and the seed noises, since
            // calcTDECQAction runs concurrently on several tasks.
            object calcTDECQLock = new object();
            // Evaluates one offset: state is trycnt in 0..Maxtrycnt. It builds both histograms,
            // runs threshold and noise searches, and records the result if TDECQ improves.
            Action<object> calcTDECQAction = (state) =>
            {
                int trycnt = (int)state;
                // Left
                int xStartIndex = (int)(iXingPointX + iUIPixel / 2 - (int)(iUIPixel * 5.0 / 100.0) - iXRange / 2 + trycnt - Maxtrycnt / 2);
                double[] TDECQ_Histogram_Left;
                // Left window starts 5% of a UI before the eye centre, e.g. crossing 100, iUIPixel
                // 500, iXRange 20, trycnt 75 of 150: 100 + 250 - 25 - 10 + 0 = 315. Gain 0
                // disables clipping, so the returned value is the smoothed total count.
                double thresholdGain_Left = CreateSmoothHorizontalHistogram_Threshold(samplingPixedData, xStartIndex, iYStartIndex, iYRange, iXRange, 0, out TDECQ_Histogram_Left);

                // Right
                xStartIndex = (int)(iXingPointX + iUIPixel / 2 + (int)(iUIPixel * 5.0 / 100.0) - iXRange / 2 + trycnt - Maxtrycnt / 2);
                double[] TDECQ_Histogram_Right;
                // Same arithmetic 5% after the centre; with the numbers above the right window
                // starts at 365.
                double thresholdGain_Right = CreateSmoothHorizontalHistogram_Threshold(samplingPixedData, xStartIndex, iYStartIndex, iYRange, iXRange, 0, out TDECQ_Histogram_Right);

                ITDECQThresholdCalculator[] left_TDECQThresholdCalculator = new ITDECQThresholdCalculator[TDECQ_ThresholdLevel.Length];
                ITDECQThresholdCalculator[] right_TDECQThresholdCalculator = new ITDECQThresholdCalculator[TDECQ_ThresholdLevel.Length];
                // With optimisation on, the outer thresholds are binary-searched within ±delta/2
                // of their nominal value while the middle one stays fixed. delta = OMA ×
                // AdjustmentLimit × 2%, e.g. 0.6 × 5 × 0.02 = 0.06, giving ±0.03.
                if (optimizeThresholdEnabled)
                {
                    double delta = outerOMA * data.Parent.AdjustmentLimit * 2.0 * 0.01;
                    for (int iIdx = 0; iIdx < TDECQ_ThresholdLevel.Length; iIdx++)
                    {
                        if (iIdx == 1)
                        {

                            left_TDECQThresholdCalculator[iIdx] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[iIdx]);
                            right_TDECQThresholdCalculator[iIdx] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[iIdx]);
                        }
                        else
                        {
                            double minThreshold = TDECQ_ThresholdLevel[iIdx] - delta / 2.0;
                            double maxThreshold = TDECQ_ThresholdLevel[iIdx] + delta / 2.0;
                            left_TDECQThresholdCalculator[iIdx] = new BinarySearchTDECQThresholdCalculator(minThreshold, maxThreshold, 4);
                            right_TDECQThresholdCalculator[iIdx] = new BinarySearchTDECQThresholdCalculator(minThreshold, maxThreshold, 4);
                        }
                    }
                }
                else
                {
                    for (int iIdx = 0; iIdx < TDECQ_ThresholdLevel.Length; iIdx++)
                    {
                        left_TDECQThresholdCalculator[iIdx] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[iIdx]);
                        right_TDECQThresholdCalculator[iIdx] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[iIdx]);
                    }
                }
                ITDECQMeasureSERCalculator[] left_SerCalc = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
                ITDECQMeasureSERCalculator[] right_SerCalc = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
                // One SER calculator per side is shared by all three level slots (see the loop
                // after), so each level's threshold is written into the same object before its
                // CalcMeasureSER call.
                ITDECQMeasureSERCalculator left_measureSerCalculator = new SingleHistogramMeasureSERCalculator(
                    YAxis,
                    EQCeq,
                    thresholdGain_Left,
                    TDECQ_Histogram_Left,
                    true);
                ITDECQMeasureSERCalculator right_measureSerCalculator = new SingleHistogramMeasureSERCalculator(
                    YAxis,
                    EQCeq,
                    thresholdGain_Right,
                    TDECQ_Histogram_Right,
                    true);
                for (int iIdx = 0; iIdx < TDECQ_ThresholdLevel.Length; iIdx++)
                {
                    left_SerCalc[iIdx] = left_measureSerCalculator;
                    right_SerCalc[iIdx] = right_measureSerCalculator;
                }
                // The seed noise is read once here, when the calculator is built for this offset;
                // TargetSERValue is the convergence target passed to each side.
                ITDECQNoiseCalculator left_NoiseCalculator = new V7TDECQNoiseCalculator(InitialNoise_L, data.Parent.TargetSERValue, 6);
                ITDECQNoiseCalculator right_NoiseCalculator = new V7TDECQNoiseCalculator(InitialNoise_R, data.Parent.TargetSERValue, 6);

                // With this flag one set of threshold calculators serves both sides. The
                // thresholds are searched once on summed left+right SER, then each side's noise
                // runs with those thresholds fixed; the right array is replaced so the later SER
                // sums read the same calculators.
                if (ScopeData.UseSameOptimizedThreadhold)
                {
                    // Example: OMA 0.6 and EQCeq 1 give range 0.1, which CalculateTDECQThreadhold
                    // turns into a starting noise of 0.1 / 8.3 ≈ 0.012.
                    var range = outerOMA / EQCeq / 6;
                    CalculateTDECQNoise(left_SerCalc, right_SerCalc, left_TDECQThresholdCalculator, left_NoiseCalculator, right_NoiseCalculator, range);
                    right_TDECQThresholdCalculator = left_TDECQThresholdCalculator;
                }
                else
                {
                    // Alternates one noise step per side until both finish; calling a side that is
                    // already done returns at once, because CalculateTDECQNoise checks IsDone
                    // first. An invalid result on either side ends the loop early.
                    while (left_NoiseCalculator.IsDone == false || right_NoiseCalculator.IsDone == false)
                    {
                        CalculateTDECQNoise(left_SerCalc, left_TDECQThresholdCalculator, left_NoiseCalculator);
                        if (left_NoiseCalculator.Result_Invalid)
                        {
                            break;
                        }
                        CalculateTDECQNoise(right_SerCalc, right_TDECQThresholdCalculator, right_NoiseCalculator);
                        if (right_NoiseCalculator.Result_Invalid)
                        {
                            break;
                        }
                    }
                }

                // An offset contributes to MinTDECQ or MinSER only when both sides produced a
                // valid noise.
                if (left_NoiseCalculator.Result_Invalid == false && right_NoiseCalculator.Result_Invalid == false)
                {
                    // The smaller of the two sides' noise is used, then combined with the scope
                    // noise in quadrature.
                    var leftTDECQ = Math.Min(left_NoiseCalculator.Noise, right_NoiseCalculator.Noise);
                    var leftTDECQ_plus_SNR = Math.Sqrt(leftTDECQ * leftTDECQ + dSNR * dSNR);
                    // TDECQ = 10·log10((OMA/6) / (σ·Q)), e.g. OMA 0.6, σ 0.01, Q 3 gives
                    // 10·log10(3.33) ≈ 5.23 dB; a smaller σ gives a larger value.
                    var calcTDEcQ = 10.0 * Math.Log10(outerOMA / 6.0 * 1.0 / (leftTDECQ_plus_SNR * data.Parent.TargetSERQValue));

                    //thresholdが収束せず、TDECQは算出できているが、
                    //SERが算出できなかった場合は、SERの計算結果を返す
                    double sumLeftSER = left_TDECQThresholdCalculator.Sum(thresholdCalculator => thresholdCalculator.MinSER);
                    double sumRightSER = right_TDECQThresholdCalculator.Sum(thresholdCalculator => thresholdCalculator.MinSER);

                    // Each side's SER is the sum of its three levels' MinSER, and the lower side
                    // is kept.
                    double calcSER = Math.Min(sumLeftSER, sumRightSER);
                    lock (calcTDECQLock)
                    {
                        // MinSER changes only for offsets that do not lower MinTDECQ; an improving
                        // offset instead replaces the optimum index, histograms and seed noises.
                        if (calcTDEcQ < MinTDECQ)
                        {
                            MinTDECQ = calcTDEcQ;
                            optimumIndex = trycnt;
                            optimum_Histogram_Left = TDECQ_Histogram_Left;
                            optimum_Histogram_Right = TDECQ_Histogram_Right;

                            InitialNoise_L = leftTDECQ;
                            InitialNoise_R = leftTDECQ;
                        }
                        else if (calcSER < MinSER)
                        {
                            MinSER = calcSER;
                        }
                    }
                }
            };

            // trycntList holds the offsets for the next batch and resultList every offset already
            // run; the loop's exit test depends only on resultList's size.
            List<int> trycntList = new List<int>(Maxtrycnt + 1);
            List<int> resultList = new List<int>(Maxtrycnt + 1);
            // The first batch covers the centre, the left edge and the right edge (trystep, 0,
            // Maxtrycnt).
            int trystep = Maxtrycnt / 2;

            //左右のオフセット調整を行う。オフセットは中央から±１５％の範囲で調整する。
            trycntList.Add(trystep);
            trycntList.Add(0);
            trycntList.Add(Maxtrycnt);

            // Later additions skip offsets already in resultList, so the loop runs until Maxtrycnt
            // + 1 offsets have been recorded.
            while (resultList.Count <= Maxtrycnt)
            {
                if (trycntList.Count > 0)
                {
                    // Splits a batch across at most four workers by stride: worker k runs entries
                    // k, k+4, k+8 and so on. With three entries each worker runs one.
                    Action<object> branchAction = (state) =>
                    {
                        int branchCount = (int)state;

                        for (int trycntListIndex = branchCount; trycntListIndex < trycntList.Count; trycntListIndex += 4)
                        {
                            int trycnt = trycntList[trycntListIndex];
                            calcTDECQAction(trycnt);
                        }
                    };
                    int taskCount = trycntList.Count < 4 ? trycntList.Count : 4;
                    List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>(taskCount);
                    for (int threadIndex = 1; threadIndex < taskCount; threadIndex++)
                    {
                        tasks.Add(System.Threading.Tasks.Task.Factory.StartNew(branchAction, threadIndex));
                    }
                    // Worker 0 runs on the calling thread while workers 1..taskCount-1 run as
                    // tasks; WaitAll makes the whole batch finish before optimumIndex is read for
                    // the next step.
                    branchAction(0);
                    System.Threading.Tasks.Task.WaitAll(tasks.ToArray());

                    resultList.AddRange(trycntList);
                    trycntList.Clear();
                }
                else if (trystep > 2)
                {
                    //中央から遠い値の幅を1/2にし、再度計算
                    trystep /= 2;
                    // Halves the step around the current best offset, e.g. Maxtrycnt 150 with best
                    // 75: step 37 probes 38 and 112, then step 18 probes around the new best.
                    // Offsets 0 and Maxtrycnt are excluded because the first batch already ran
                    // them; if nothing new is added, the next pass halves again.
                    int rangeIndex1 = optimumIndex - trystep;
                    int rangeIndex2 = optimumIndex + trystep;
                    if (rangeIndex1 > 0 && resultList.Contains(rangeIndex1) == false)
                    {
                        trycntList.Add(rangeIndex1);
                    }
                    if (rangeIndex2 < Maxtrycnt && resultList.Contains(rangeIndex2) == false)
                    {
                        trycntList.Add(rangeIndex2);
                    }
                }
                else
                {
                    // tdecq値に変化がある最小限の計算値は求めたので、
                    // 以下の計算は、探知した幅の
                    for (int stepindex = 10; stepindex > 0; stepindex--)
                    {
                        // Once the step is 2 or less, every offset not yet run is queued in one
                        // batch, on a coarse grid first (every 10th, then 9th, down to 1). The
                        // Contains checks keep each offset from being queued twice.
                        for (int index = 0; index <= Maxtrycnt; index += stepindex)
                        {
                            if (resultList.Contains(index) == false && trycntList.Contains(index) == false)
                            {
                                trycntList.Add(index);
                            }
                        }
                    }
                }
            }
            // Indices 0 to 3 are written below, so Scope.PAM4LevelArray is expected to have four
            // entries.
            LevelAdjustRatio = new double[Scope.PAM4LevelArray.Length];

            // The optimum histograms are set only when some offset produced a valid TDECQ, so
            // without one the ratios stay at zero.
            if (optimum_Histogram_Left != null && optimum_Histogram_Right != null)
            {
                // 最適化ができた場合は、LevelAdjustRatioを算出する
                long[] optimum_Histogram_Left_long = new long[iYsize];
                long[] optimum_Histogram_Right_long = new long[iYsize];
                for (int iyIndex = 0; iyIndex < iYsize; iyIndex++)
                {
                    // The smoothed double counts are truncated to long because MeasureEyeOpening
                    // and CalcHistogramCenter take long histograms.
                    optimum_Histogram_Left_long[iyIndex] = (long)optimum_Histogram_Left[iyIndex];
                    optimum_Histogram_Right_long[iyIndex] = (long)optimum_Histogram_Right[iyIndex];
                }
                Scope.EyeOpeningDefinitionType eyeOpeningDefinitionType = Scope.EyeOpeningDefinitionType.Err_1E_01;
                // Tries error definitions from Err_1E_01 upward by enum increment. It stops at the
                // first one whose ratios deviate by 0.15 or more; if none does, the ratios from
                // the Err_1E_12 pass remain.
                while (eyeOpeningDefinitionType <= Scope.EyeOpeningDefinitionType.Err_1E_12)
                {
                    int[] OpeningIndex;
                    MeasureEyeOpening(optimum_Histogram_Left_long, eyeOpeningDefinitionType, TDECQ_ThresholdLevel_Index, out OpeningIndex);
                    int[] OpeningIndex_Right;
                    MeasureEyeOpening(optimum_Histogram_Right_long, eyeOpeningDefinitionType, TDECQ_ThresholdLevel_Index, out OpeningIndex_Right);
                    double[] width_left = new double[LevelAdjustRatio.Length];
                    double[] width_right = new double[LevelAdjustRatio.Length];

                    // Middle levels are the ratio of adjacent openings around the thresholds, e.g.
                    // openings {10,12,12,10,10,10} give width[2] = 12/12 = 1 and width[1] = 10/10
                    // = 1.
                    width_left[2] = (double)OpeningIndex[2] / OpeningIndex[1];
                    width_left[1] = (double)OpeningIndex[4] / OpeningIndex[3];
                    width_right[2] = (double)OpeningIndex_Right[2] / OpeningIndex_Right[1];
                    width_right[1] = (double)OpeningIndex_Right[4] / OpeningIndex_Right[3];

                    // Outer levels chain through the inner ratio, so with the same openings
                    // width[3] = (12/10) × 1 = 1.2 and width[0] = (10/10) × 1 = 1.
                    width_left[3] = ((double)OpeningIndex[1] / OpeningIndex[0]) * width_left[2];
                    width_left[0] = ((double)OpeningIndex[5] / OpeningIndex[4]) * width_left[1];
                    width_right[3] = ((double)OpeningIndex_Right[1] / OpeningIndex_Right[0]) * width_right[2];
                    width_right[0] = ((double)OpeningIndex_Right[5] / OpeningIndex_Right[4]) * width_right[1];

                    for (int lIndex = 0; lIndex < LevelAdjustRatio.Length; lIndex++)
                    {
                        // Each level's ratio is the mean of the left and right histogram results.
                        LevelAdjustRatio[lIndex] = (width_right[lIndex] + width_left[lIndex]) / 2d;
                    }

                    // If the largest deviation from 1 exceeds 0.3, all deviations are scaled so
                    // that the largest becomes exactly 0.3, e.g. ratios 1.5, 1, 0.9, 1 give
                    // maxDiff 0.5 and scale 0.6, so the result is 1.3, 1, 0.94, 1.
                    var maxDiff = LevelAdjustRatio.Select(ratio => Math.Abs(ratio - 1)).Max();
                    if (maxDiff > 0.3)
                    {
                        var scaleDown = 0.3 / maxDiff;
                        LevelAdjustRatio = LevelAdjustRatio.Select(ratio => (ratio - 1) * scaleDown + 1).ToArray();
                        break;
                    }
                    else if (maxDiff >= 0.15)
                    {
                        break;
                    }
                    eyeOpeningDefinitionType++;
                }
            }

            return Tuple.Create(MinTDECQ, MinSER);
        }

        /// <summary>
        /// For each of the three threshold rows it writes a pair of distances. Entry 2k is the
        /// threshold row minus the first bound from CalcHistogramCenter, and entry 2k+1 is the
        /// second bound minus the threshold row, both in rows.
        /// </summary>
        internal static void MeasureEyeOpening(long[] Histogram, Scope.EyeOpeningDefinitionType ErrorDefine, int[] TDECQ_ThresholdLevel_Index, out int[] OpeningIndex)
        {
            int Err1_max, Err1_min;
            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[0], ErrorDefine, out Err1_max, out Err1_min, 0L);
            OpeningIndex = new int[6];
            OpeningIndex[0] = TDECQ_ThresholdLevel_Index[0] - Err1_max;
            OpeningIndex[1] = Err1_min - TDECQ_ThresholdLevel_Index[0];

            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[1], ErrorDefine, out Err1_max, out Err1_min, 0L);
            OpeningIndex[2] = TDECQ_ThresholdLevel_Index[1] - Err1_max;
            OpeningIndex[3] = Err1_min - TDECQ_ThresholdLevel_Index[1];

            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[2], ErrorDefine, out Err1_max, out Err1_min, 0L);
            OpeningIndex[4] = TDECQ_ThresholdLevel_Index[2] - Err1_max;
            OpeningIndex[5] = Err1_min - TDECQ_ThresholdLevel_Index[2];
        }





        /// <summary>
        /// Measures the same six openings as MeasureEyeOpening. When MaxAdjust is nonzero, it also
        /// shifts each threshold toward equal openings by at most MaxAdjust rows and reports the
        /// shift in TDECQ_ThresholdLevel_Delta.
        /// </summary>
        internal static void AdjustThreshold(long[] Histogram, double MaxAdjust, Scope.EyeOpeningDefinitionType ErrorDefine, int[] TDECQ_ThresholdLevel_Index, out double[] TDECQ_ThresholdLevel_Delta, out double[] OpeningIndex)
        {
            int Err1_max, Err1_min;
            double deltaV;
            bool adjust = (MaxAdjust != 0);

            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[0], ErrorDefine, out Err1_max, out Err1_min, 0L);
            OpeningIndex = new double[6];
            TDECQ_ThresholdLevel_Delta = new double[3];

            OpeningIndex[0] = TDECQ_ThresholdLevel_Index[0] - Err1_max;
            OpeningIndex[1] = Err1_min - TDECQ_ThresholdLevel_Index[0];

            if (adjust)
            {
                // Example: openings 10 and 4 give midpoint 7 and shift 3; since 10 > 4 the delta
                // is -3 and both become 7. With MaxAdjust 2 the delta is -2, giving 8 and 6.
                deltaV = (OpeningIndex[0] + OpeningIndex[1]) / 2.0;
                double termV = Math.Abs(OpeningIndex[0] - deltaV);
                if (termV > MaxAdjust)
                {
                    termV = MaxAdjust;
                }
                if (OpeningIndex[0] > OpeningIndex[1])
                {
                    TDECQ_ThresholdLevel_Delta[0] = -1.0 * termV;
                    OpeningIndex[0] -= termV;
                    OpeningIndex[1] += termV;
                }
                else
                {
                    TDECQ_ThresholdLevel_Delta[0] = termV;
                    OpeningIndex[0] += termV;
                    OpeningIndex[1] -= termV;
                }
            }

            // The second and third thresholds are measured with Err_1E_01, whatever ErrorDefine
            // is.
            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[1], Scope.EyeOpeningDefinitionType.Err_1E_01, out Err1_max, out Err1_min, 0L);
            OpeningIndex[2] = TDECQ_ThresholdLevel_Index[1] - Err1_max;
            OpeningIndex[3] = Err1_min - TDECQ_ThresholdLevel_Index[1];

            if (adjust)
            {
                deltaV = (OpeningIndex[2] + OpeningIndex[3]) / 2.0;
                double termV = Math.Abs(OpeningIndex[2] - deltaV);
                if (termV > MaxAdjust)
                {
                    termV = MaxAdjust;
                }
                if (OpeningIndex[2] > OpeningIndex[3])
                {
                    TDECQ_ThresholdLevel_Delta[1] = -1.0 * termV;
                    OpeningIndex[2] -= termV;
                    OpeningIndex[3] += termV;
                }
                else
                {
                    TDECQ_ThresholdLevel_Delta[1] = 1.0 * termV;
                    OpeningIndex[2] += termV;
                    OpeningIndex[3] -= termV;
                }
            }

            CalcHistogramCenter(Histogram, TDECQ_ThresholdLevel_Index[2], Scope.EyeOpeningDefinitionType.Err_1E_01, out Err1_max, out Err1_min, 0L);
            OpeningIndex[4] = TDECQ_ThresholdLevel_Index[2] - Err1_max;
            OpeningIndex[5] = Err1_min - TDECQ_ThresholdLevel_Index[2];

            if (adjust)
            {
                deltaV = (OpeningIndex[4] + OpeningIndex[5]) / 2.0;
                double termV = Math.Abs(OpeningIndex[4] - deltaV);
                if (termV > MaxAdjust)
                {
                    termV = MaxAdjust;
                }
                if (OpeningIndex[4] > OpeningIndex[5])
                {
                    TDECQ_ThresholdLevel_Delta[2] = -1.0 * termV;
                    OpeningIndex[4] -= termV;
                    OpeningIndex[5] += termV;
                }
                else
                {
                    TDECQ_ThresholdLevel_Delta[2] = 1.0 * termV;
                    OpeningIndex[4] += termV;
                    OpeningIndex[5] -= termV;
                }
            }
        }


        /// <summary>
        /// MeasureSERCalculator and NoiseCalculator are paired by index, so NoiseCalculator must
        /// have at least as many entries. Each pass hands every unfinished noise to its SER
        /// calculator and feeds the resulting SER back, and the loop ends only when all report
        /// IsDone.
        /// </summary>
        internal static void CalculatePartialTDECQ(
            ITDECQMeasureSERCalculator[] MeasureSERCalculator,
            ITDECQNoiseCalculator[] NoiseCalculator)
        {
            // 計測する数はレベルの数で同じだが、計測器のパラメーターが異なるパターンがあるため（左右のavgの差異吸収）
            int calcLength = MeasureSERCalculator.Length;

            while (NoiseCalculator.Any(noiseCalculator => noiseCalculator.IsDone == false))
            {
                for (int iIndex = 0; iIndex < calcLength; iIndex++)
                {
                    if (NoiseCalculator[iIndex].IsDone) continue;
                    var noise = NoiseCalculator[iIndex].Noise;
                    MeasureSERCalculator[iIndex].UpdateNoise(noise);
                    var measureSER = MeasureSERCalculator[iIndex].CalcMeasureSER();
                    NoiseCalculator[iIndex].CalculateNextNoise(measureSER);
                }
            }
        }

        /// <summary>
        /// Performs one noise step and returns, so the caller must loop until IsDone.
        /// </summary>
        internal static void CalculateNRZTDECNoise(
          ITDECQMeasureSERCalculator MeasureBERCalculator,
          ITDECQNoiseCalculator NoiseCalculator)
        {
            if (NoiseCalculator.IsDone == false)
            {
                var noise = NoiseCalculator.Noise;
                MeasureBERCalculator.UpdateNoise(noise);
                var measureSER = MeasureBERCalculator.CalcMeasureSER();
                NoiseCalculator.CalculateNextNoise(measureSER);
            }
        }

        /// <summary>
        /// One noise iteration across all levels. Each level gets the current noise, then either
        /// runs a fresh threshold search (Reset, then step until EndOfThreshold) and adds its
        /// MinSER, or uses the MinThreshold from an earlier search. The summed SER goes to
        /// CalculateNextNoise.
        /// </summary>
        internal static void CalculateTDECQNoise(
            ITDECQMeasureSERCalculator[] MeasureSERCalculator,
            ITDECQThresholdCalculator[] TDECQThresholdCalculator,
            ITDECQNoiseCalculator NoiseCalculator,
            bool calcThreadhold = true)
        {
            if (NoiseCalculator.IsDone == false)
            {
                // The cast gives null for other noise calculator types, and for those the early
                // SER check below is skipped.
                V7TDECQNoiseCalculator v7TDECQNoiseCalculator = NoiseCalculator as V7TDECQNoiseCalculator;
                double totalBER = 0.0;
                double noise = NoiseCalculator.Noise;
                for (int levelIndex = 0; levelIndex < MeasureSERCalculator.Length; levelIndex++)
                {
                    MeasureSERCalculator[levelIndex].UpdateNoise(noise);
                    if (calcThreadhold)
                    {
                        TDECQThresholdCalculator[levelIndex].Reset();
                        while (TDECQThresholdCalculator[levelIndex].EndOfThreshold == false)
                        {
                            double threshold = TDECQThresholdCalculator[levelIndex].Threshold;
                            MeasureSERCalculator[levelIndex].Threshold = threshold;
                            var measureSER = MeasureSERCalculator[levelIndex].CalcMeasureSER();
                            TDECQThresholdCalculator[levelIndex].CalculateNextThreshold(measureSER);
                        }
                        totalBER += TDECQThresholdCalculator[levelIndex].MinSER;
                    }
                    else
                    {
                        MeasureSERCalculator[levelIndex].Threshold = TDECQThresholdCalculator[levelIndex].MinThreshold;
                        var measureSER = MeasureSERCalculator[levelIndex].CalcMeasureSER();
                        totalBER += measureSER;
                    }

                    // When CheckFirstSER rejects the running total after any level, the method
                    // returns without calling CalculateNextNoise for this step.
                    if (v7TDECQNoiseCalculator != null && !v7TDECQNoiseCalculator.CheckFirstSER(totalBER))
                    {
                        return;
                    }
                }
                NoiseCalculator.CalculateNextNoise(totalBER);
            }
        }

        /// <summary>
        /// Searches one threshold per level at a fixed starting noise of threadholdRange / 8.3,
        /// scoring each candidate by the sum of left and right SER so that both sides share the
        /// result.
        /// </summary>
        internal static void CalculateTDECQThreadhold(
 ITDECQMeasureSERCalculator[] left_SerCalc,
 ITDECQMeasureSERCalculator[] right_SerCalc,
 ITDECQThresholdCalculator[] TDECQThresholdCalculator,
 double threadholdRange
)
        {
            double startNoise = threadholdRange / 8.3;
            for (int levelIndex = 0; levelIndex < TDECQThresholdCalculator.Length; levelIndex++)
            {
                left_SerCalc[levelIndex].UpdateNoise(startNoise);
                right_SerCalc[levelIndex].UpdateNoise(startNoise);

                TDECQThresholdCalculator[levelIndex].Reset();
                while (TDECQThresholdCalculator[levelIndex].EndOfThreshold == false)
                {
                    double threshold = TDECQThresholdCalculator[levelIndex].Threshold;
                    left_SerCalc[levelIndex].Threshold = threshold;
                    var leftMeasureSER = left_SerCalc[levelIndex].CalcMeasureSER();
                    right_SerCalc[levelIndex].Threshold = threshold;
                    var rightMeasureSER = right_SerCalc[levelIndex].CalcMeasureSER();
                    var totalMeasureSER = leftMeasureSER + rightMeasureSER;
                    TDECQThresholdCalculator[levelIndex].CalculateNextThreshold(totalMeasureSER);
                }
            }
        }

        /// <summary>
        /// Thresholds are searched once, then each side's noise calculator is stepped to completion
        /// with calcThreadhold false, so every step reuses each level's MinThreshold. These loops
        /// end only when IsDone becomes true.
        /// </summary>
        internal static void CalculateTDECQNoise(
ITDECQMeasureSERCalculator[] MeasureSERCalculator_L,
ITDECQMeasureSERCalculator[] MeasureSERCalculator_R,
ITDECQThresholdCalculator[] TDECQThresholdCalculator,
ITDECQNoiseCalculator NoiseCalculator_L,
ITDECQNoiseCalculator NoiseCalculator_R,
double threadholdRange
)
        {
            CalculateTDECQThreadhold(MeasureSERCalculator_L, MeasureSERCalculator_R, TDECQThresholdCalculator, threadholdRange);
            if (NoiseCalculator_L.IsDone == false)
            {
                while (NoiseCalculator_L.IsDone == false)
                {
                    CalculateTDECQNoise(
              MeasureSERCalculator_L,
              TDECQThresholdCalculator,
              NoiseCalculator_L,
                    false);
                }
            }
            if (NoiseCalculator_R.IsDone == false)
            {
                while (NoiseCalculator_R.IsDone == false)
                {
                    CalculateTDECQNoise(
              MeasureSERCalculator_R,
              TDECQThresholdCalculator,
              NoiseCalculator_R,
                    false);
                }
            }

        }

        /// <summary>
        /// Smooths the vertical histogram with weights 0.2/0.6/0.2 and keeps the end rows raw, e.g.
        /// raw 0,10,20,10,0 becomes 0,10,16,10,0. Positive thresholdGain zeroes nonzero bins at or
        /// below gain × total (total 1000, gain 0.01 clears bins ≤ 10). The sum after clipping is
        /// returned.
        /// </summary>
        internal static double CreateSmoothHorizontalHistogram_Threshold(int[,] pixelData, int iXStartIndex, int iYStartIndex, int iYRange, int iXRange, double thresholdGain, out double[] TDECQ_Histogram)
        {
            var rawHistogram = new long[iYRange];
            CalcFastHistogram(pixelData, iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, rawHistogram);
            TDECQ_Histogram = new double[iYRange];
            for (int iIdx = 1; iIdx < iYRange - 1; iIdx++)
            {
                TDECQ_Histogram[iIdx] = rawHistogram[iIdx - 1] * 0.2 + rawHistogram[iIdx] * 0.6 + rawHistogram[iIdx + 1] * 0.2;
            }
            // 先頭と最後の計算ができなかったので、生データを用いる
            TDECQ_Histogram[0] = rawHistogram[0];
            TDECQ_Histogram[iYRange - 1] = rawHistogram[iYRange - 1];

            if (thresholdGain > 0.0)
            {
                var threshold = TDECQ_Histogram.Sum() * thresholdGain;
                for (int iIdx = 0; iIdx < iYRange; iIdx++)
                {
                    if (TDECQ_Histogram[iIdx] <= threshold && TDECQ_Histogram[iIdx] != 0)
                    {
                        TDECQ_Histogram[iIdx] = 0;
                    }
                }
            }
            return TDECQ_Histogram.Sum();
        }

        // Eye Layeredを用いる機能
        internal static double CreateSmoothHorizontalHistogramWithPAM4EyeLayer_Threshold(int[][,] symbolLayeredPixelData, int iXStartIndex, int iYStartIndex, int iYRange, int iXRange,
            double thresholdGain, out double[] TDECQ_Histogram, out double[,][] TDECQ_LayeredHistogram)
        {
            // Builds the same smoothed histogram from per-symbol pixel arrays. It also splits the
            // counts into six layers: the first index selects the upper, middle or lower eye, and
            // the second is the 0 or 1 position that Get*EyePosition returns for that symbol.
            TDECQ_Histogram = new double[iYRange];
            TDECQ_LayeredHistogram = new double[3, 2][];
            for (int lIndex = 0; lIndex < 3; lIndex++)
            {
                TDECQ_LayeredHistogram[lIndex, 0] = new double[iYRange];
                TDECQ_LayeredHistogram[lIndex, 1] = new double[iYRange];
            }
            var rawHistogram = new long[iYRange];
            foreach (var level in Scope.PAM4LevelArray)
            {
                var levelUpper = (int)GetUpperEyePosition(level);
                var levelMddile = (int)GetMiddleEyePosition(level);
                var levelLower = (int)GetLowerEyePosition(level);

                // symbolLayeredPixelData is indexed by the level cast to int, so it needs an entry
                // for every value in Scope.PAM4LevelArray.
                CalcFastHistogram(symbolLayeredPixelData[(int)level], iXStartIndex, iYStartIndex, iYRange, iXRange, WindowDirections.HorizontalWindow, rawHistogram);
                for (int iIdx = 0; iIdx < iYRange; iIdx++)
                {
                    double histData;
                    if (iIdx == 0 || iIdx == (iYRange - 1))
                    {
                        // 先頭と最後の計算ができなかったので、生データを用いる
                        histData = rawHistogram[iIdx];
                    }
                    else
                    {
                        histData = rawHistogram[iIdx - 1] * 0.2 + rawHistogram[iIdx] * 0.6 + rawHistogram[iIdx + 1] * 0.2;
                    }
                    // Each smoothed count goes into the combined histogram and into one layer for
                    // each of the three eyes.
                    if (histData != 0)
                    {
                        TDECQ_LayeredHistogram[0, levelUpper][iIdx] += histData;
                        TDECQ_LayeredHistogram[1, levelMddile][iIdx] += histData;
                        TDECQ_LayeredHistogram[2, levelLower][iIdx] += histData;
                        TDECQ_Histogram[iIdx] += histData;
                    }
                }
            }

            // Clipping is decided on the combined histogram, and the same rows are cleared in all
            // six layers so the layers still add up to the combined counts.
            if (thresholdGain > 0.0)
            {
                var threshold = TDECQ_Histogram.Sum() * thresholdGain;
                for (int iIdx = 0; iIdx < iYRange; iIdx++)
                {
                    if (TDECQ_Histogram[iIdx] <= threshold && TDECQ_Histogram[iIdx] != 0)
                    {
                        TDECQ_Histogram[iIdx] = 0;
                        for (int layerIndex = 0; layerIndex < 3; layerIndex++)
                        {
                            TDECQ_LayeredHistogram[layerIndex, 0][iIdx] = 0;
                            TDECQ_LayeredHistogram[layerIndex, 1][iIdx] = 0;
                        }
                    }
                }
            }
            // Collects the combined histogram and the six layers; the 2-D array is enumerated row
            // by row.
            List<double[]> histogramList = new List<double[]>(TDECQ_LayeredHistogram.Length + 1);
            histogramList.Add(TDECQ_Histogram);
            foreach (var histogram in TDECQ_LayeredHistogram)
            {
                histogramList.Add(histogram);
            }

            // Second in-place smoothing pass over each array. currentTopHist keeps the previous
            // row's pre-pass value, so already overwritten bins are not reused. The end rows stay
            // as they were, and the returned sum reflects this second pass.
            foreach (var histogram in histogramList)
            {
                double currentTopHist = histogram[0];
                for (int iIdx = 1; iIdx < iYRange - 1; iIdx++)
                {
                    double currentMiddleHist = histogram[iIdx];
                    histogram[iIdx] = currentTopHist * 0.2 + currentMiddleHist * 0.6 + histogram[iIdx + 1] * 0.2;
                    currentTopHist = currentMiddleHist;
                }
            }

            return TDECQ_Histogram.Sum();
        }





    }
}
