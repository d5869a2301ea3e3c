/*
 * Turns accumulated eye-diagram pixel counts, held in 2-D int arrays indexed [column, row], into
 * histogram, mask-test, marker and crossing-point figures, and pushes them to result labels. The
 * calculation methods read a pixel buffer and the presenter's model settings, then write their
 * figures into presenter.Model.Result for a channel and equalizer. The DoUpdate methods later
 * format those stored figures through parent.UpdateValue, showing "N/A" or blanks when no result
 * exists. The mask test can loop, moving the channel's MaskMargin by a halving step and rebuilding
 * the mask points on each pass, until the failed-sample total falls just below MaskTargetSample.
 * The crossing-point and PAM4 histogram routines build on shared helpers such as
 * CalcFastHistogram, CalcMean and CalcMeanMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        #region Histogram

        /// <summary>
        /// For each level in Scope.PAM4LevelArray, takes a horizontal-window histogram of that
        /// level's pixel layer, zeroes every bin outside mean ± a confidence half-width, and
        /// smooths it with a 0.2/0.6/0.2 kernel. Each smoothed level goes into the total histogram
        /// and into three eye slots picked by the level's eye positions. All seven arrays are then
        /// smoothed once more in place, and the method returns the sum of the doubly smoothed
        /// total.
        /// </summary>
        internal static double CreateSmoothHorizontalHistogramWithPAM4EyeLayer_StdevConfidence(
            int[][,] symbolLayeredPixelData,
            int iXStartIndex,
            int iYStartIndex,
            int iYRange,
            int iXRange,
            double thresholdGain,
            out double[] TDECQ_Histogram,
            out double[,][] TDECQ_LayeredHistogram)
        {
            TDECQ_Histogram = new double[iYRange];
            // The first index picks the upper, middle or lower eye and the second is the level's
            // position for that eye, so the Get*EyePosition results must cast to 0 or 1.
            TDECQ_LayeredHistogram = new double[3, 2][];
            for (int pamui = 0; pamui < 3; pamui++)
            {
                TDECQ_LayeredHistogram[pamui, 0] = new double[iYRange];
                TDECQ_LayeredHistogram[pamui, 1] = new double[iYRange];
            }

            // One buffer is reused by every level and is filled by CalcFastHistogram over iYRange
            // bins.
            long[] layeredHistogramBuf = new long[iYRange];
            foreach (var pamType in Scope.PAM4LevelArray)
            {
                var layerUpper = (int)GetUpperEyePosition(pamType);
                var layerMiddle = (int)GetMiddleEyePosition(pamType);
                var layerLower = (int)GetLowerEyePosition(pamType);

                CalcFastHistogram(
                    symbolLayeredPixelData[(int)pamType],
                    iXStartIndex,
                    iYStartIndex,
                    iYRange,
                    iXRange,
                    WindowDirections.HorizontalWindow,
                    layeredHistogramBuf);

                // The mean is the count-weighted average bin index, rounded to a whole bin because
                // it is kept in a long: counts 2 at bin 1 and 2 at bin 2 give 6 / 4 = 1.5, and
                // Math.Round's to-even rounding gives bin 2.
                long mean = 0;
                var amountOfNumbers = (double)layeredHistogramBuf.Sum();
                for (int i = 0; i < iYRange; i++)
                {
                    mean += (i * layeredHistogramBuf[i]);
                }

                mean = (long)Math.Round(mean / amountOfNumbers);
                // Population standard deviation of the bin index, measured around the rounded mean
                // rather than the exact one.
                double stdev = 0;
                for (int i = 0; i < iYRange; i++)
                {
                    stdev += (layeredHistogramBuf[i] * (i - mean) * (i - mean));
                }

                stdev = Math.Sqrt(stdev / amountOfNumbers);
                // The half-width is stdev times the coefficient that ScopeCalculator returns for
                // the sample count multiplied by 100.
                double confidence = stdev * ScopeCalculator.GetCoefConfidenceInterval(amountOfNumbers * (4 * 25));

                // Bins outside [mean - confidence, mean + confidence] are cleared: with mean 50
                // and confidence 3.2, bins 47 to 53 survive and bin 46 (below 46.8) becomes zero.
                for (int i = 0; i < iYRange; i++)
                {
                    if (i < mean - confidence || mean + confidence < i)
                    {
                        layeredHistogramBuf[i] = 0;
                    }
                }

                // Reads only the untouched buffer and writes to separate arrays, so neighbours are
                // never already smoothed. The two end bins are copied unsmoothed. For example, 0,
                // 10, 0 gives 6 at the middle and 2 at each neighbour.
                for (int i = 0; i < iYRange; i++)
                {
                    double value = 0;
                    if (i == 0 || i == iYRange - 1)
                    {
                        value = layeredHistogramBuf[i];
                    }
                    else
                    {
                        value = layeredHistogramBuf[i - 1] * 0.2 + layeredHistogramBuf[i] * 0.6 +
                                layeredHistogramBuf[i + 1] * 0.2;
                    }

                    if (value != 0)
                    {
                        // The same value is added once per eye, into the slot given by this
                        // level's upper, middle and lower position, and once into the total.
                        TDECQ_LayeredHistogram[0, layerUpper][i] += value;
                        TDECQ_LayeredHistogram[1, layerMiddle][i] += value;
                        TDECQ_LayeredHistogram[2, layerLower][i] += value;
                        TDECQ_Histogram[i] += value;
                    }
                }
            }

            // Holds the total plus the six layered arrays; foreach over the 3x2 array visits them
            // in row-major order.
            List<double[]> histArray = new List<double[]>(TDECQ_LayeredHistogram.Length + 1);
            histArray.Add(TDECQ_Histogram);
            foreach (double[] dArray in TDECQ_LayeredHistogram)
            {
                histArray.Add(dArray);
            }

            // Second in-place smoothing pass. prevValue keeps the original left neighbour because
            // dArray[i - 1] is already overwritten, while dArray[i + 1] is still original. The
            // first and last bins stay unchanged.
            foreach (double[] dArray in histArray)
            {
                var prevValue = dArray[0];
                for (int i = 1; i < iYRange - 1; i++)
                {
                    var value = dArray[i];
                    dArray[i] = prevValue * 0.2 + value * 0.6 +
                                dArray[i + 1] * 0.2;
                    prevValue = value;
                }
            }

            // TDECQ_Histogram is in histArray, so this sum reflects both smoothing passes and the
            // confidence trimming.
            return TDECQ_Histogram.Sum();
        }

        /// <summary>
        /// Sums each column of a band that skips the top and bottom 40% of the given height, then
        /// counts columns whose sum is below the cut-off. Returns true as soon as
        /// zeroCountThreshold such columns are found.
        /// </summary>
        internal static bool ExistsEye(int[,] samplingPixelData, int x, int y, int width, int height,
            int zeroCountThreshold = 10)
        {
            // For height 100 the offset is 40, so only rows y+40 to y+59 are summed.
            int offsetInHeightPercent = (int)(height * 0.4);
            int startHeightIndex = y + offsetInHeightPercent;
            int endHeightIndex = y + height - offsetInHeightPercent;
            int startWidthIndex = x;
            int endWidthIndex = x + width;
            int[] areas = new int[width];

            int areaIndex = 0;
            int horizontalAxisSize = samplingPixelData.GetLength(0);
            for (int widthIndex = startWidthIndex; widthIndex < endWidthIndex; widthIndex++)
            {
                // Only negative columns wrap to the end of the first axis: -3 on a 1000-column
                // buffer reads column 997. Indices past the end are not wrapped.
                int index = widthIndex < 0 ? horizontalAxisSize + widthIndex : widthIndex;
                for (int heightIndex = startHeightIndex; heightIndex < endHeightIndex; heightIndex++)
                {
                    areas[areaIndex] += samplingPixelData[index, heightIndex];
                }
                
                areaIndex++;
            }

            var minimum = int.MaxValue;
            var sum = 0;
            foreach (var sumOfArea in areas)
            {
                if (minimum > sumOfArea)
                {
                    minimum = sumOfArea;
                }

                sum += sumOfArea;
            }

            // The cut-off is the mean column sum minus the smallest column sum: sums 0, 0, 10, 10
            // give 5 - 0 = 5, so two columns count.
            var avg = (double)sum / areas.Length - minimum;
            var zerocount = 0;
            foreach (var sumOfArea in areas)
            {
                if (sumOfArea < avg)
                {
                    zerocount++;
                    if (zerocount >= zeroCountThreshold) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// X comes from a vertical-window mean over the left half of the buffer, in a thin band
        /// starting just above the centre row. Y comes from a horizontal-window mean in a narrow
        /// strip around that X.
        /// </summary>
        private static void ComputeiXingPoints(int[,] PixelDBBuffer, int iNumXPix, int iNumYPix, int iYCenter,
            out int iXingPointX, out int iXingPointY)
        {
            double fMean;
            // X 축
            CalcMean(PixelDBBuffer, 0, iYCenter * 19 / 20, iYCenter / 20, iNumXPix / 2,
                WindowDirections.VerticalWindow, out fMean);
            iXingPointX = (int)fMean;
            // Clamping X to at least iNumXPix/100 (10 for 1000 columns) keeps the next window's
            // start, X - iNumXPix/100, at or above zero.
            if (iXingPointX < (iNumXPix / 10) / 10)
                iXingPointX = (iNumXPix / 10) / 10;
            // Y 축
            CalcMean(PixelDBBuffer, iXingPointX - (iNumXPix / 10) / 10, iNumYPix * 3 / 10, iYCenter * 4 / 5,
                iNumXPix / 10 / 5, WindowDirections.HorizontalWindow, out fMean);
            iXingPointY = (int)fMean;
        }

        /// <summary>
        /// Reads the histogram box from model data, orders and clamps its pixel corners to the
        /// buffer, and builds an amplitude (per-row) or time (per-column) histogram. Stores mean,
        /// standard deviation, peak-to-peak and hit count in physical units, together with the
        /// scaled and unscaled histogram arrays.
        /// </summary>
        private static void CalculateHistogramResults(ScopePresenter presenter, Scope.Channel channel,
            Scope.ReferenceEqualizer equalized)
        {
            var PixelDBBuffer = presenter.Model.Result[channel][equalized].SamplingPixelData;
            int iNumXPix = PixelDBBuffer.GetLength(0);
            int iNumYPix = PixelDBBuffer.GetLength(1);
            int iYCenter = iNumYPix / 2;

            int iXingPointX, iXingPointY;
            ComputeiXingPoints(PixelDBBuffer, iNumXPix, iNumYPix, iYCenter, out iXingPointX, out iXingPointY);

            // Histogram mean, std-dev 값의 계산
            var YTop = presenter.Model[channel].YTop;
            int x1, x2, y1, y2;
            // Vertical units per pixel row. Row 0 is the top, which is why the amplitude mean
            // below is YTop minus rows times this factor.
            double ps_per_pixel = (double)presenter.Model[channel].YRange / iNumYPix;
            // Because value falls as the row index grows, the marker with the larger value has the
            // smaller row; this ordering puts that row into y1 so that y1 ≤ y2.
            if (presenter.Model.Data.HistogramY1 < presenter.Model.Data.HistogramY2)
            {
                y2 = presenter.Model.Data.HistogramY1Pixel;
                y1 = presenter.Model.Data.HistogramY2Pixel;
            }
            else
            {
                y1 = presenter.Model.Data.HistogramY1Pixel;
                y2 = presenter.Model.Data.HistogramY2Pixel;
            }

            if (y1 < 0)
            {
                y1 = 0;
            }

            if (y2 >= iNumYPix)
            {
                y2 = iNumYPix - 1;
            }

            // 10^12 divided by this factor gives picoseconds per UI, the same conversion the
            // marker display uses. A 2.5e9 clock with multiplier 1 gives 2.5e10, so 1 UI = 40 ps;
            // with BitScale 2 over 1000 columns that is 0.08 ps per column.
            double fUIPixel = (double)presenter.Model.Data.Firmware.ClockFrequency *
                              presenter.Model.Data.Firmware.ClockFrequencyMultiplier * 10;

            double ps_per_x_pixel = presenter.Model.Data.BitScale * 1000000000000.0 / (iNumXPix * fUIPixel);
            double ps_wo_bit_offset = presenter.Model.Data.BitOffset * 1000000000000.0 / fUIPixel;

            // A marker to the right of BitOffset whose pixel came out negative is moved to the
            // last column. The same rule is applied to the second marker below.
            double dXPosOffset = presenter.Model.Data.HistogramX1UI - presenter.Model.Data.BitOffset;
            x1 = presenter.Model.Data.HistogramX1Pixel;
            if (dXPosOffset > 0 && x1 < 0)
            {
                x1 = iNumXPix - 1;
            }

            dXPosOffset = presenter.Model.Data.HistogramX2UI - presenter.Model.Data.BitOffset;
            x2 = presenter.Model.Data.HistogramX2Pixel;
            if (dXPosOffset > 0 && x2 < 0)
            {
                x2 = iNumXPix - 1;
            }

            // Orders the columns by their UI values, so x1 is the left edge before clamping.
            if (presenter.Model.Data.HistogramX1UI >= presenter.Model.Data.HistogramX2UI)
            {
                var temp = x2;
                x2 = x1;
                x1 = temp;
            }

            if (x1 < 0)
            {
                x1 = 0;
            }

            if (x2 >= iNumXPix)
            {
                x2 = iNumXPix - 1;
            }

            long Total = 0;

            double Mean;
            int Mode;
            long[] HistogramData, UnscaledHistogramData;
            if (presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude)
            {
                HistogramData = new long[iNumYPix];

                // The mean and mode are row indices inside the box, measured from the buffer's
                // top, and HistogramData gets one bin per row.
                CalcMeanModeHistogram(PixelDBBuffer, x1, y1, Math.Abs(y2 - y1), Math.Abs(x2 - x1),
                    WindowDirections.HorizontalWindow, out Mean, out Mode, ref HistogramData, ref Total);

                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .Mean] = YTop - Mean * ps_per_pixel;

                var StdDev = CalcHistogramSD(HistogramData, y1, y2, Mean);
                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .StdDev] = StdDev * ps_per_pixel;

                var PeakToPeak = CalcHistogramWidth(HistogramData, y1, y2);
                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .PeakToPeak] = PeakToPeak * ps_per_pixel;

                // The copy is taken before scaling so LastUnscaledHistogram keeps the raw counts.
                UnscaledHistogramData = (long[])HistogramData.Clone();

                if (Total > 0)
                {
                    for (var i = 0; i < HistogramData.Length; i++)
                    {
                        // Integer scaling multiplies before dividing so precision is kept until
                        // the end: a bin of 50 with 1000 columns and Total 500 gives
                        // 50*1000/500/10 = 10. A bin holding every hit reaches iNumXPix/10, and
                        // small shares truncate to 0.
                        HistogramData[i] = HistogramData[i] * iNumXPix / Total / 10;
                    }
                }
            }
            else
            {
                HistogramData = new long[iNumXPix];

                CalcMeanModeHistogram(PixelDBBuffer, x1, y1, y2 - y1, x2 - x1, WindowDirections.VerticalWindow,
                    out Mean, out Mode, ref HistogramData, ref Total);

                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .Mean] = ps_wo_bit_offset + Mean * ps_per_x_pixel;

                var StdDev = CalcHistogramSD(HistogramData, x1, x2, Mean);
                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .StdDev] = StdDev * ps_per_x_pixel;

                var PeakToPeak = CalcHistogramWidth(HistogramData, x1, x2);
                presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType
                    .PeakToPeak] = PeakToPeak * ps_per_x_pixel;

                UnscaledHistogramData = (long[])HistogramData.Clone();

                if (Total > 0)
                {
                    for (var i = 0; i < HistogramData.Length; i++)
                    {
                        HistogramData[i] = HistogramData[i] * iNumYPix / Total / 10;
                    }
                }
            }

            // Counts every pixel in the box including both edge rows and columns, independent of
            // the histogram's window extent.
            long hits = 0;

            for (int i = x1; i <= x2; i++)
            {
                for (int j = y1; j <= y2; j++)
                {
                    hits += PixelDBBuffer[i, j];
                }
            }

            presenter.Model.Result[channel].HistogramResults[equalized][HistogramResultData.HistogramResultType.Hits] =
                hits;


            // The scaled array is what the display reads; DoUpdateHistogram treats a null here as
            // "nothing measured yet".
            presenter.Model.Result[channel].HistogramResults[equalized].LastHistogramData = HistogramData;
            presenter.Model.Result[channel].HistogramResults[equalized].LastUnscaledHistogram =
                UnscaledHistogramData;
        }

        /// <summary>
        /// Shows blanks when the channel has a result but no histogram has been computed, and "N/A"
        /// when the channel has no result at all.
        /// </summary>
        private static void DoUpdateHistogram(WaveFormResult parent, ScopeModel model)
        {
            var parentResultControl = parent.CurrentResultControl as IMeasurementHistogramLabels;
            if (parentResultControl == null)
            {
                return;
            }

            Scope.Channel channel = model.Data.InnerHistogramChannel;
            Scope.ReferenceEqualizer equalized = model[channel].DisplayEqualizerWaveform;
            if (model.Result[channel].Exists)
            {
                if (model.Result[channel].HistogramResults[equalized].LastHistogramData == null)
                {
                    parent.UpdateValue(parentResultControl.Mean, string.Empty);
                    parent.UpdateValue(parentResultControl.StdDev, string.Empty);
                    parent.UpdateValue(parentResultControl.PeakToPeak, string.Empty);
                    parent.UpdateValue(parentResultControl.Hits, string.Empty);
                    return;
                }

                parent.UpdateValue(parentResultControl.Mean,
                    model.Result[channel].HistogramResults[equalized].ToString(HistogramResultData.HistogramResultType
                        .Mean));
                parent.UpdateValue(parentResultControl.StdDev,
                    model.Result[channel].HistogramResults[equalized].ToString(HistogramResultData.HistogramResultType
                        .StdDev));
                parent.UpdateValue(parentResultControl.PeakToPeak,
                    model.Result[channel].HistogramResults[equalized].ToString(HistogramResultData.HistogramResultType
                        .PeakToPeak));
                parent.UpdateValue(parentResultControl.Hits,
                    model.Result[channel].HistogramResults[equalized].ToString(HistogramResultData.HistogramResultType
                        .Hits));
            }
            else
            {
                parent.UpdateValue(parentResultControl.Mean, "N/A");
                parent.UpdateValue(parentResultControl.StdDev, "N/A");
                parent.UpdateValue(parentResultControl.PeakToPeak, "N/A");
                parent.UpdateValue(parentResultControl.Hits, "N/A");
            }
        }

        #endregion

        #region Mask

        /// <summary>
        /// Counts hits inside every eye mask and overshoot mask. With isMarginUpdate it searches
        /// the margin instead: the margin moves down while failures are at or above
        /// MaskTargetSample and up while they are below, and the step halves each time the
        /// direction reverses. Returns true only when the final margin differs from the starting
        /// one.
        /// </summary>
        internal static bool CalculateMaskTestResults(ScopePresenter presenter, Scope.Channel channel,
            int[,] PixelDBBuffer, bool isMarginUpdate)
        {
            var ret = false;
            // -1 marks "no pass yet", so the first pass counts failures with the mask as it
            // stands, and the margin only starts moving from the second pass.
            var msum = -1L;
            // Indexed by casting the eye and overshoot enum values, so the arrays are sized by
            // those position arrays.
            var vl = new long[Scope.PAM4EyePositionArray.Length];
            var vr = new long[Scope.OverShootPositionArray.Length];
            var margin = presenter.Model.Data[channel].MaskMargin;
            double newMargin;
            var dbDensity = 0;
            // Starting step of 32 margin units. dbDensity is 0 before the first move, then +1
            // while raising and -1 while lowering.
            var dbLevel = 32.0;
            
            do
            {
                if (msum != -1 && isMarginUpdate)
                {
                    // The step halves on each reversal, and 32 / 2^15 ≈ 0.00098 ends the coarse
                    // stage. Example from margin 0 with target 1: 0 failures → +32; 5 failures →
                    // reversal, margin 32 - 16 = 16; 0 failures → reversal, margin 16 + 8 = 24.
                    if (dbLevel > 0.001)
                    {
                        if (msum >= presenter.Model[channel].MaskTargetSample)
                        {
                            // Stops rather than lower past -100; the upper branch stops at +100 in
                            // the same way.
                            if (presenter.Model.Data[channel].MaskMargin <= -100f)
                            {
                                break;
                            }

                            if (dbDensity == 1)
                            {
                                dbLevel /= 2;
                            }

                            dbDensity = -1;
                        }
                        else
                        {
                            if (presenter.Model.Data[channel].MaskMargin >= 100f)
                            {
                                break;
                            }

                            if (dbDensity == -1)
                            {
                                dbLevel /= 2;
                            }

                            dbDensity = 1;
                        }

                        // Each pass reads MaskMargin back from the model rather than a local copy,
                        // so the search moves on from whatever the model holds after
                        // CreateMaskPoints(newMargin).
                        newMargin = presenter.Model.Data[channel].MaskMargin + dbLevel * dbDensity;
                    }
                    else
                    {
                        // Fine stage: lowers the margin in 0.001 steps while failures stay at or
                        // above the target inside (-100, 100), and stops at the first pass below
                        // the target.
                        if (msum >= presenter.Model[channel].MaskTargetSample && presenter.Model.Data[channel].MaskMargin > -100f &&
                            presenter.Model.Data[channel].MaskMargin < 100f)
                        {
                            newMargin = presenter.Model.Data[channel].MaskMargin - 0.001;
                        }
                        else
                        {
                            break;
                        }
                    }

                    presenter.Model[channel].CreateMaskPoints(newMargin);
                }

                // Cleared on every pass and shared by all masks, so it ends up with only the
                // failed points of the last pass.
                var failures = presenter.Model.Result[channel].MaskTestResult.FailedPointList;
                failures.Clear();
                foreach (var eye in Scope.PAM4EyePositionArray)
                {
                    var maskPoints = presenter.Model.Result[channel].MaskTestCalcs[eye].MarginPoints;
                    vl[(int)eye] = CalculateMaskFailedSamples(PixelDBBuffer, maskPoints, failures, false);
                }

                foreach (var side in Scope.OverShootPositionArray)
                {
                    var maskPoints = presenter.Model.Result[channel].MaskTestCalcs[side].MarginPoints;
                    vr[(int)side] = CalculateMaskFailedSamples(PixelDBBuffer, maskPoints, failures, false);
                }

                // With isMarginUpdate false the do-while runs exactly once; with it true only the
                // breaks above end the loop.
                msum = vl.Sum() + vr.Sum();
            } while (isMarginUpdate);

            if (isMarginUpdate)
            {
                //InformationWindow의 Mask Margin 수치가 바르게 표시되지 않는 문제를 해결하기 위한 코드
                if (presenter.Model.Data[channel].MaskMargin < -100f)
                {
                    // Clamps the stored margin to ±100 before the final CreateMaskPoints(true)
                    // rebuild.
                    presenter.Model.Data[channel].MaskMargin = -100f;
                }
                else if (presenter.Model.Data[channel].MaskMargin > 100f)
                {
                    presenter.Model.Data[channel].MaskMargin = 100f;
                }

                presenter.Model[channel].CreateMaskPoints(true);
                // A changed margin makes the method return true and refreshes the margin values in
                // the measure dialog.
                if (margin != presenter.Model.Data[channel].MaskMargin)
                {
                    ret = true;
                    presenter.MeasureDialog.GetValuesMaskMargin();
                }
            }

            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalFailedSamples] =
                msum;

            // Top and bottom totals come from overshoot slots 0 and 1, and the centre total from
            // eye slot 1, following the enum-to-index casts above.
            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TopMaskFailedSamples] =
                vr[0];

            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.CenterMaskFailedSamples] =
                vl[1];

            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.BottomMaskFailedSamples] =
                vr[1];

            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalNumberOfSamples] =
                presenter.Model.Result[channel].TotalSampleCount;

            presenter.Model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalNumberOfWaveforms] =
                presenter.Model.Result[channel].TotalWaveformCount;

            return ret;
        }

        /// <summary>
        /// <para>점(x, y)가 다각형의 내부에 위치한지를 판단하는 함수이다. 만약 점이 다각형 내부에 있으면,
        /// true를 리턴하고, 외부에 있으면 false를 리턴한다.</para>
        /// <para>xp와 yp에는 다각형을 이루는 정점(Vertex)들의 x, y좌표 리스트, N에는 다각형을 이루는 전체 Vertex의 개수가
        /// 들어가도록 한다. 그리고, 외부에 있는지(false값) 경계선에 겨우 걸린 경우, 내부인 경우 (true값)를 리턴하기 때문에,
        /// PointInPolygon이 true라는 값을 리턴하는 것만으로는 점이 다각형 내부에 있다고 판단하기 어려울 수 있으므로
        /// 이 점을 주의하여 사용하도록 한다.</para>
        /// </summary>
        /// <param name="xp">다각형(Polygon)을 이루는 Vertex들의 x좌표 리스트</param>
        /// <param name="yp">다각형(Polygon)을 이루는 Vertex들의 y좌표 리스트</param>
        /// <param name="N">다각형(Polygon)을 이루는 Vertex의 총합(혹은 distinct 총합)</param>
        /// <param name="p">확인하고자 하는 점</param>
        /// <returns>해당 점이 다각형 내부에 존재하는 경우 true, 외부 혹은 경계선에 겨우 걸친 경우 false</returns>
        internal static bool PointInPolygon(float[] xp, float[] yp, int N, Point p)
        {
            // Ray casting: each edge that crosses the point's horizontal line to the right of the
            // point flips inside, so an odd number of crossings means inside.
            int i, j;
            var inside = false;
            var pointCount = N;
            float x = p.X;
            float y = p.Y;
            // j trails i by one vertex, starting at the last, so the closing edge from the last
            // vertex back to the first is included.
            for (i = 0, j = pointCount - 1; i < pointCount; j = i++)
            {
                // The half-open test counts a vertex lying on the line for only one of its two
                // edges, and it also guarantees yp[i] != yp[j], so the division below never
                // divides by zero. For the square (0,0), (10,0), (10,10), (0,10) and p (5,5), only
                // the edge at x = 10 lies to the right, so the result is true.
                if (((yp[i] <= y) && (y < yp[j])) || ((yp[j] <= y) && (y < yp[i])))
                {
                    if (x < (xp[j] - xp[i]) * (y - yp[i]) / (yp[j] - yp[i]) + xp[i])
                        inside = !inside;
                }
            }

            return inside;
        }

        /// <summary>
        /// Runs the single-channel update once per channel in Scope.ChannelArray, each with that
        /// channel's label set.
        /// </summary>
        private static void DoUpdateMaskTestAll(WaveFormResult parent, ScopeModel model)
        {
            var parentResultControl = parent.CurrentResultControl as IMeasurementMaskTestAll;
            if (parentResultControl == null)
            {
                return;
            }

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                DoUpdateMaskTest(parent, model, channel, parentResultControl[channel]);
            }
        }

        /// <summary>
        /// Uses the model's inner mask channel. A control that is not
        /// IMeasurementMaskTestResultLabels arrives as null and is ignored by the overload.
        /// </summary>
        private static void DoUpdateMaskTest(WaveFormResult parent, ScopeModel model)
        {
            var parentResultControl = parent.CurrentResultControl as IMeasurementMaskTestResultLabels;
            DoUpdateMaskTest(parent, model, model.Data.InnerMaskChannel, parentResultControl);
        }

        private static void DoUpdateMaskTest(WaveFormResult parent, ScopeModel model, Scope.Channel channel,
            IMeasurementMaskTestResultLabels myMaskTest)
        {
            if (myMaskTest == null)
            {
                return;  
            }

            // Figures are shown only when the channel has a result and mask testing is on;
            // otherwise failures show "N/A" and the totals show "0".
            if (model.Result[channel].Exists && model.Data[channel].MaskTestEnabled)
            {
                parent.UpdateValue(myMaskTest.MaskMargin, model.Data[channel].MaskMargin.ToString("0.0"));

                var TotalFailedSamples = model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalFailedSamples];
                string ErrorSamples = model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalFailedSamples].ToString();

                // The failed total turns red once it reaches MaskTargetSample, the same limit the
                // margin search in CalculateMaskTestResults works against.
                if (TotalFailedSamples >= model[channel].MaskTargetSample)
                {
                    parent.UpdateValue(myMaskTest.TotalFailedSamples, ErrorSamples, Color.Red);
                }
                else
                {
                    parent.UpdateValue(myMaskTest.TotalFailedSamples, ErrorSamples, Color.Black);
                }
               
                parent.UpdateValue(myMaskTest.TopMaskFailedSamples,
                    model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TopMaskFailedSamples]
                        .ToString());
                parent.UpdateValue(myMaskTest.CenterMaskFailedSamples,
                    model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.CenterMaskFailedSamples]
                        .ToString());
                parent.UpdateValue(myMaskTest.BottomMaskFailedSamples,
                    model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.BottomMaskFailedSamples]
                        .ToString());
                parent.UpdateValue(myMaskTest.TotalSamples,
                    model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalNumberOfSamples]
                        .ToString());
                parent.UpdateValue(myMaskTest.TotalWaveforms,
                    model.Result[channel].MaskTestResult[CMaskTestResults.MaskTestResults.TotalNumberOfWaveforms]
                        .ToString());
            }
            else
            {
                parent.UpdateValue(myMaskTest.MaskMargin, model.Data[channel].MaskMargin.ToString("0.0"));
                parent.UpdateValue(myMaskTest.TotalFailedSamples, "N/A", Color.Black);
                parent.UpdateValue(myMaskTest.TopMaskFailedSamples, "N/A");
                parent.UpdateValue(myMaskTest.CenterMaskFailedSamples, "N/A");
                parent.UpdateValue(myMaskTest.BottomMaskFailedSamples, "N/A");
                parent.UpdateValue(myMaskTest.TotalSamples, "0");
                parent.UpdateValue(myMaskTest.TotalWaveforms, "0");
            }
        }

        /// <summary>
        /// PixelDBBuffer안에서 다각형 영역 안의 Sample Count를 더해 return함
        /// </summary>
        /// <param name="isSquare"> true면 전체 다 확인, false면 MaskTest 수행</param>
        public static long CalculateMaskFailedSamples(int[,] PixelDBBuffer,
            Point[] MaskPoints, List<Point> FailedPointList, bool isSquare)
        {
            // An empty mask counts nothing and leaves FailedPointList untouched.
            if (MaskPoints.Length == 0)
            {
                return 0;
            }

            // MaskPoints의 크기는 PixelDBBuffer의 크기에 의존하므로, PixelDBBuffer의 좌표범위가 MaskPoints의 그것보다 넓다는 것이 보장된다.
            int i, j, max_x = PixelDBBuffer.GetLength(0), max_y = PixelDBBuffer.GetLength(1);
            int mask_max_x = max_x;
            int mask_max_y = max_y;
            int mask_min_x = 0;
            int mask_min_y = 0;

            // Despite their names, mask_max_x and mask_max_y end up as the smallest X and Y of the
            // points, and mask_min_x and mask_min_y as the largest, which gives the polygon's
            // bounding box.
            for (i = 0; i < MaskPoints.Length; i++)
            {
                if (mask_max_x > MaskPoints[i].X) mask_max_x = MaskPoints[i].X;
                if (mask_min_x < MaskPoints[i].X) mask_min_x = MaskPoints[i].X;
                if (mask_max_y > MaskPoints[i].Y) mask_max_y = MaskPoints[i].Y;
                if (mask_min_y < MaskPoints[i].Y) mask_min_y = MaskPoints[i].Y;
            }

            // Clamps the box to the buffer, so the loops below stay between 0 and the buffer size.
            if (mask_max_x < 0) mask_max_x = 0;
            if (mask_min_x > max_x) mask_min_x = max_x;
            if (mask_max_y < 0) mask_max_y = 0;
            if (mask_min_y > max_y) mask_min_y = max_y;

            var Cx = new float[MaskPoints.Length];
            var Cy = new float[MaskPoints.Length];
            for (int k = 0; k < MaskPoints.Length; k++)
            {
                Cx[k] = MaskPoints[k].X;
                Cy[k] = MaskPoints[k].Y;
            }

            // max_count의 경우 long 타입까지 가능함
            long sum_count = 0;

            // The upper bound is exclusive: points spanning x 10 to 20 test columns 10 to 19.
            for (i = mask_max_x; i < mask_min_x; i++)
            {
                for (j = mask_max_y; j < mask_min_y; j++)
                {
                    // Empty pixels are skipped before the costlier polygon test.
                    if (PixelDBBuffer[i, j] <= 0)
                    {
                        continue;
                    }

                    var iPoint = new Point(i, j);
                    // isSquare counts every non-empty pixel in the bounding box; otherwise only
                    // pixels inside the polygon count. Each counted pixel adds its hit count and,
                    // when a list is given, its point.
                    if (isSquare || PointInPolygon(Cx, Cy, MaskPoints.Length, iPoint))
                    {
                        sum_count += PixelDBBuffer[i, j];

                        if (FailedPointList != null)
                        {
                            FailedPointList.Add(iPoint);
                        }
                    }
                }
            }

            return sum_count;
        }
        #endregion

        #region Marker

        /// <summary>
        /// Writes X markers in picoseconds or UI depending on TimeUnit, and the Y markers for each
        /// enabled channel. A disabled marker or channel shows "N/A", and a delta is shown only
        /// when both of its markers are enabled.
        /// </summary>
        private static void DoUpdateMarker(WaveFormResult parent, ScopeModel model)
        {
            var parentResultControl = parent.CurrentResultControl as MeasurementMarker;
            if (parentResultControl == null)
            {
                return;
            }

            if (model.Data.TimeUnit == Scope.TimeUnit.Time)
            {
                parent.UpdateValue(parentResultControl.labelXUnit, "(ps)");
                // UI to picoseconds: 0.5 UI with a 2.5e9 clock and multiplier 1 gives 0.5 * 10^12
                // / 2.5e10 = 20 ps.
                double marker1 = model.Data.MarkerX1 * 1000000000000.0 / (model.Data.Firmware.ClockFrequency * 10.0 *
                                                                          model.Data.Firmware
                                                                              .ClockFrequencyMultiplier);
                double marker2 = model.Data.MarkerX2 * 1000000000000.0 / (model.Data.Firmware.ClockFrequency * 10.0 *
                                                                          model.Data.Firmware
                                                                              .ClockFrequencyMultiplier);
                if (model.Data.MarkerEnabledX1)
                {
                    parent.UpdateValue(parentResultControl.valueX1, marker1.ToString("0"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueX1, "N/A");
                }

                if (model.Data.MarkerEnabledX2)
                {
                    parent.UpdateValue(parentResultControl.valueX2, marker2.ToString("0"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueX2, "N/A");
                }

                if (model.Data.MarkerEnabledX1 && model.Data.MarkerEnabledX2)
                {
                    // The delta is X1 minus X2, so it is negative when X1 lies left of X2.
                    parent.UpdateValue(parentResultControl.valueXDelta, (marker1 - marker2).ToString("0"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueXDelta, "N/A");
                }
            }
            else
            {
                parent.UpdateValue(parentResultControl.labelXUnit, "(UI)");
                if (model.Data.MarkerEnabledX1)
                {
                    parent.UpdateValue(parentResultControl.valueX1, model.Data.MarkerX1.ToString("0.000"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueX1, "N/A");
                }

                if (model.Data.MarkerEnabledX2)
                {
                    parent.UpdateValue(parentResultControl.valueX2, model.Data.MarkerX2.ToString("0.000"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueX2, "N/A");
                }

                if (model.Data.MarkerEnabledX1 && model.Data.MarkerEnabledX2)
                {
                    parent.UpdateValue(parentResultControl.valueXDelta,
                        (model.Data.MarkerX1 - model.Data.MarkerX2).ToString("0.000"));
                }
                else
                {
                    parent.UpdateValue(parentResultControl.valueXDelta, "N/A");
                }
            }

            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                if (model.Data[channel].Enabled)
                {
                    if (model.Data.MarkerEnabledY1)
                    {
                        parent.UpdateValue(parentResultControl.ChannelY1Values[channel],
                            model[channel].MarkerY1.ToString("0.00"));
                    }
                    else
                    {
                        parent.UpdateValue(parentResultControl.ChannelY1Values[channel], "N/A");
                    }

                    if (model.Data.MarkerEnabledY2)
                    {
                        parent.UpdateValue(parentResultControl.ChannelY2Values[channel],
                            model[channel].MarkerY2.ToString("0.00"));
                    }
                    else
                    {
                        parent.UpdateValue(parentResultControl.ChannelY2Values[channel], "N/A");
                    }

                    if (model.Data.MarkerEnabledY1 && model.Data.MarkerEnabledY2)
                    {
                        parent.UpdateValue(parentResultControl.ChannelYDeltaValues[channel],
                            (model[channel].MarkerY1 - model[channel].MarkerY2).ToString("0.00"));
                    }
                    else
                    {
                        parent.UpdateValue(parentResultControl.ChannelYDeltaValues[channel], "N/A");
                    }
                }
                else
                {
                    parent.UpdateValue(parentResultControl.ChannelY1Values[channel], "N/A");
                    parent.UpdateValue(parentResultControl.ChannelY2Values[channel], "N/A");
                    parent.UpdateValue(parentResultControl.ChannelYDeltaValues[channel], "N/A");
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies preformatted strings from ScopeInformation, indexed by the active channel and its
        /// displayed equalizer, into the information view; the equalizer label's visibility is set
        /// before its text.
        /// </summary>
        private static void DoUpdateInformation(WaveFormResult parent, ScopeInformation information)
        {
            var inflabels = parent.myInformationView;
            var RefeverlInformation = parent.Presenter.Model.Active.DisplayEqualizerWaveform;
            parent.UpdateValue(inflabels.labelHeadAmpActiveCh,
                "Ch " + parent.Presenter.Model.Active.Channel.ToString());
            parent.UpdateValue(inflabels.valueAmpLevelActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].Amplitude_Level);
            parent.UpdateValue(inflabels.valueAmpScaleActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].Amplitude_Scale);
            parent.UpdateValue(inflabels.valueAmpOffsetActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].Amplitude_Offset);
            parent.UpdateValue(inflabels.valueAmpSMFActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].Amplitude_SMF_MMF);
            parent.UpdateVisible(inflabels.valueRefEquActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].AnyEqualizerVisibled);
            parent.UpdateValue(inflabels.valueRefEquActiveCh,
                information[RefeverlInformation, parent.Presenter.Model.Active.Channel].Amplitude_RefEqu);
            parent.UpdateValue(inflabels.valueTimeScale, information.Time_Scale);
            parent.UpdateValue(inflabels.valueTimeOffsetMin, information.Time_MinOffset);
            parent.UpdateValue(inflabels.valueTimeOffsetMax, information.Time_MaxOffset);
            parent.UpdateValue(inflabels.valueBitRate, information.BitRate);
            parent.UpdateValue(inflabels.valuePrecisionTriggerStatus, information.PrecisionTriggerStatus);
            parent.UpdateValue(inflabels.valueChannelMathEnabled, information.ChannelMathEnabled);
        }

        /// <summary>
        /// NRZ: finds the mode column in a thin band around iYAverage, re-centres a one-UI window
        /// on it and takes the mean column. PAM4: builds a column histogram, smooths it and picks
        /// the crossing from the gap centres of its peaks and eye openings. Either result is folded
        /// into [0, iUIPixel).
        /// </summary>
        public static XingPointResult ComputeXlingPoint(int[,] PixelDBBuffer, int iH, int iW, int iUIPixel,
            int iYAverage, bool IsPAM4, out int iXingPointX)
        {
            double fMean;
            int iMode; //mode surface가 아닌 mode point

            // 최빈값에 center: eye diagram에서 center
            var iXCenter = iW / 2 - iUIPixel / 2;
            var iWidth = iUIPixel;
            var iYCenter = iYAverage - iH / 120;
            var iHeight = iH / 60; // mask의 경우는 iYCenter - iH / 40, (iH / 40)이 baseline을 잡음.
            XingPointResult resultPointPosition;

            if (IsPAM4 == false)
            {
                CalcMeanMode(PixelDBBuffer, iXCenter, iYCenter, iHeight, iWidth, WindowDirections.VerticalWindow,
                    out fMean, out iMode);
                // The second window is one UI wide and centred on the mode column.
                iXCenter = iMode - iUIPixel / 2;
                CalcMean(PixelDBBuffer, iXCenter, iYCenter, iHeight, iWidth,
                    WindowDirections.VerticalWindow, out fMean);
                iXingPointX = (int)fMean;
                resultPointPosition = XingPointResult.PeekHitOnce;
            }
            else
            {
                var eye_x = iXCenter;
                var eye_w = iWidth;
                var eye_y = iYCenter;
                var eye_h = iHeight;
                var VHistogramDegrade = 100;
                // The moving-average half-width is 1% of the eye width, at least 1: eye_w 200
                // gives winSize 2 and a 5-column window.
                var winSize = (int)(eye_w / VHistogramDegrade);
                if (winSize < 1)
                {
                    winSize = 1;
                }

                var fullWinSize = winSize * 2 + 1;
                var eyeHistogram = new long[iW];

                CalcFastHistogram(PixelDBBuffer, eye_x, eye_y, eye_h, eye_w, WindowDirections.VerticalWindow,
                    eyeHistogram);

                var windowedHistogram = new double[iW];
                int startLoopPoint = eye_x, endLoopPoint = eye_x + eye_w - 1;

                for (var i = startLoopPoint; i <= endLoopPoint; i++)
                {
                    double windowHitsSum = 0;
                    for (var winIndex = -winSize; winIndex <= winSize; winIndex++)
                    {
                        var searchIdx = i + winIndex;

                        // Out-of-window indices wrap inside the eye window, so the average is
                        // circular over one UI.
                        if (searchIdx < eye_x)
                        {
                            searchIdx += eye_w;
                        }
                        else if (searchIdx > endLoopPoint)
                        {
                            searchIdx -= eye_w;
                        }

                        windowHitsSum += eyeHistogram[searchIdx];
                    }

                    windowedHistogram[i] = windowHitsSum / fullWinSize;
                }

                // Replaces each block of fullWinSize columns with its block maximum, flattening
                // small dips before the threshold searches.
                var i2 = startLoopPoint;
                while (i2 <= endLoopPoint)
                {
                    var windowMax = windowedHistogram.Skip(i2).Take(fullWinSize).Max();

                    var end = i2 + fullWinSize - 1;
                    if (end > endLoopPoint)
                    {
                        end = endLoopPoint;
                    }

                    for (var j = i2; j <= end; j++)
                    {
                        windowedHistogram[j] = windowMax;
                    }

                    i2 += fullWinSize;
                }

                var histArray = windowedHistogram.Skip(eye_x).Take(eye_w).ToArray();
                var uiHistogramMin = histArray.Min();
                var uiHistogramMax = histArray.Max();

                resultPointPosition = XingPointResult.NotFound;

                // The first column holding the maximum is the fallback crossing, returned with
                // NotFound when no rule below matches.
                iXingPointX = Array.FindIndex(windowedHistogram, value => value == uiHistogramMax);
                double maxThreshold = uiHistogramMax * 0.9;
                // Gap searches run only when the minimum is at most 80% of the maximum; a flatter
                // histogram keeps the NotFound result.
                if (uiHistogramMin / uiHistogramMax <= 0.8)
                {
                    Func<double, bool> conditionFunction = hits => hits >= maxThreshold;
                    var gapCenterIndeciesForPeek =
                        CalculateGapCenterIndexWithUILoop(windowedHistogram, conditionFunction, eye_x, eye_w);

                    double minThreshold = uiHistogramMin + uiHistogramMax * 0.1;
                    Func<double, bool> conditionFunction2 = hits => hits <= minThreshold;
                    var gapCenterIndeciesForUI =
                        CalculateGapCenterIndexWithUILoop(windowedHistogram, conditionFunction2, eye_x, eye_w);

                    // A single eye-opening centre wins: the crossing is half a UI before it,
                    // wrapped into the window. With eye_x 100, eye_w 200 and centre 150, 150 - 100
                    // = 50 lies before 100, so 250 is used.
                    if (gapCenterIndeciesForUI.Count() == 1)
                    {
                        iXingPointX = gapCenterIndeciesForUI.First() - (eye_w / 2);
                        if (iXingPointX < eye_x)
                        {
                            iXingPointX += eye_w;
                        }

                        resultPointPosition = XingPointResult.EyeHitOnce;
                    }
                    else if (gapCenterIndeciesForPeek.Count == 1)
                    {
                        iXingPointX = gapCenterIndeciesForPeek.First();
                        resultPointPosition = XingPointResult.PeekHitOnce;
                    }
                    else
                    {
                        // Otherwise the first three peak and eye candidates are paired, and the
                        // first peak lying 3/8 to 5/8 of a UI from an eye centre (30 to 50 columns
                        // for eye_w 80) is taken.
                        var minPosOfUI = (int)(eye_w * 3 / 8.0);
                        var maxPosOfUI = (int)(eye_w * 5 / 8.0);
                        foreach (var iPeekCandid in gapCenterIndeciesForPeek.Take(3))
                        {
                            foreach (var iEyeCandid in gapCenterIndeciesForUI.Take(3))
                            {
                                var diffPosition = Math.Abs(iPeekCandid - iEyeCandid);
                                if (diffPosition >= minPosOfUI && diffPosition <= maxPosOfUI)
                                {
                                    iXingPointX = iPeekCandid;
                                    resultPointPosition = XingPointResult.SearchHalfUI;
                                    break;
                                }
                            }

                            if (resultPointPosition != XingPointResult.NotFound)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // Folds the crossing into one UI: with UI 100, 250 becomes 50 and -30 becomes -30 %
            // 100 + 100 = 70. A zero UI forces 0 and NotFound before any modulo is taken.
            if (iUIPixel == 0)
            {
                iXingPointX = 0;
                resultPointPosition = XingPointResult.NotFound;
            }
            else if (iXingPointX >= iUIPixel)
            {
                iXingPointX = iXingPointX % iUIPixel;
            }
            else if (iXingPointX < 0)
            {
                iXingPointX = (iXingPointX % iUIPixel) + iUIPixel;
            }

            return resultPointPosition;
        }

        #region TP2 TP3 Waveform/Equalizer measure

        /// <summary>
        /// Calls the longer CalcOneLevel overload with the buffer's middle row index as its extra
        /// argument and discards the total it reports.
        /// </summary>
        private static Rectangle CalcOneLevel(int[,] PixelDBBuffer, int iXingPointX, int XOffset, int XWidth,
            out double fOneLevel, out double fSDOneLevel)
        {
            long total;
            return CalcOneLevel(PixelDBBuffer, iXingPointX, PixelDBBuffer.GetLength(1)/2, XOffset, XWidth, out fOneLevel,
                out fSDOneLevel, out total);
        }

        #endregion
    }
}
