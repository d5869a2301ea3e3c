/*
 * Estimates jitter from a channel's two-dimensional sampling histogram and keeps per-channel
 * jitter accumulators in presenter.Model.Data. CalcPixelThreshold finds the crossing column, the
 * eye center and the upper and lower levels, then derives sub-pixel edge times for each row in the
 * middle amplitude band. It turns those times into a jitter histogram, a cumulative bathtub and a
 * Q scale, and combines them with edge spreads near the requested threshold into random and
 * deterministic jitter. CalcTd counts transition samples between threshold limits.
 * ReCalcTimeAxisDiff folds interpolated crossings into phases and passes them to
 * CalcDDPWSHistogram, which calls CalcStdev to pick spectral peaks.
 */
using System;
using System.Windows;

namespace ApplicationWaveForm
{
    // Class to hold all the static wrappers for the measurement histogram, eye and slope functions called from the library
    internal static partial class MeasurementFunctions
    {
        /// <summary>
        /// Returns tsum, the total sample count of the histogram. td receives the share of
        /// crossing-column samples inside the middle band. RJrms, DJLeft and DJRight are times
        /// multiplied by clockFreq and 1000, and each is reset to 0 when it falls outside 0 to
        /// 1000. GraphPDF holds 1000 bins covering one unit interval of the threshold row,
        /// normalized by PDFSamples.
        /// </summary>
        internal static long CalcPixelThreshold(ScopePresenter presenter, Scope.Channel channel, double threshold,
            out double td, out double RJrms, out double DJLeft, out double DJRight, out double[] GraphPDF, out long PDFSamples)
        {
            int[,] vertloghist;
            int SAMPLING_VERT_PIXELS;
            int SAMPLING_HORZ_PIXELS;

            double iuVpPix;
            double YTop;
            double YRange;
            double stepSize;

            // jitter result
            RJrms = 0.0;
            DJLeft = 0.0;
            DJRight = 0.0;
            td = 0.0;

            // The histogram is indexed [column, row], so the first dimension is time and the
            // second is amplitude. Row 0 is the top, since vrt below decreases by one pixel step
            // per row.
            vertloghist = presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].SamplingPixelData;
            SAMPLING_HORZ_PIXELS = vertloghist.GetLength(0);
            SAMPLING_VERT_PIXELS = vertloghist.GetLength(1);
            
            double chScale = 0;
            double chOffset = 0;
            double chVoltpDiv = 0.0;

            double avg = presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].SamplingDataAverage;

            // get vertical scale the same as the eye is created
            if (channel == Scope.Channel.A && presenter.Model.Data.ChannelMathEnabled)
            {
                chScale = presenter.Model.ChannelMathScale;
                chOffset = presenter.Model.ChannelMathOffset;  // offset is in voltage so multiply by 1000
                chVoltpDiv = ScopeCalculator.ConvertFromUIScale(chScale);
                chOffset *= 1000.0;
            }
            else
            {
                chScale = presenter.Model.Data[channel].Scale / 1000.0;  // scale is uV/div so convert to mV/div
                chOffset = presenter.Model.Data[channel].ScaleOffset;
                chVoltpDiv = chScale;
            }

            if (presenter.Model.Data[channel].IsOptical)
            {
                // use top/bottom range for opticals (correct for both color and mono)
                YTop = presenter.Model[channel].YTop;
                YRange = presenter.Model[channel].YRange;
            }
            else
            {
                // For electrical channels the vertical window spans five divisions above and below
                // the offset. For example, 100 per division with offset 0 gives YTop 500 and
                // YRange 1000, and with 256 rows each pixel is about 3.9 units.
                YTop = (chVoltpDiv * 5) + chOffset;
                YRange = chVoltpDiv * 5 * 2;
            }
            
            // (d1) determines the size of each eye pixel
            iuVpPix = YRange / SAMPLING_VERT_PIXELS;

            // the display covers 5 divisions on either side of center
            double UP = chVoltpDiv * 5 + chOffset;
            double LP = chOffset - chVoltpDiv * 5;
            double YR = UP-LP;
            stepSize = iuVpPix;
            
            // (d2) determines the size of each time pixel
            double clockFreq = (double)presenter.Model.Data.Firmware.ClockFrequency * (double)presenter.Model.Data.Firmware.ClockFrequencyMultiplier * 10.0;
            double actualClockFreq = 1.0 / clockFreq;

            double time_scale = presenter.Model.Data.BitScale * actualClockFreq / SAMPLING_HORZ_PIXELS;

            // local variables
            long cnt;
            int sp;
            int xing_point;
            double[] xt = new double[1000];          // time offset of each jitter bin (1/10 pixel per bin)
            double[] pdf = new double[1000];         // jitter histogram
            double[] cdf = new double[1000];         // cumulative jitter (bathtub)
            double[] q = new double[1000];           // Q scale of the bathtub
            double[] qFiltered = new double[1000];   // smoothed Q scale
            double[] sigma = new double[1000];       // random jitter estimate per bin
            double[] vrt = new double[SAMPLING_VERT_PIXELS];      // Vertical (Amplitude) scale
            double[,] BathTub = new double[SAMPLING_VERT_PIXELS,7];  // per row: amplitude, sample sums and edge times
            
            long tsum = 0;

            // number of time pixels in one unit interval
            int uiPixels = (int)((double)SAMPLING_HORZ_PIXELS / (double)presenter.Model.Data.BitScale + 0.5);

            // row of the average amplitude
            int avgPixel = (int)((YTop - avg) / iuVpPix);
            if (avgPixel < 0)
            {
                avgPixel = 0;
            }
            else if (avgPixel >= SAMPLING_VERT_PIXELS)
            {
                avgPixel = SAMPLING_VERT_PIXELS - 1;
            }

            // The average row and a PAM4 flag taken from the channel's signal type are passed in.
            // xing_point comes back as a column and is used directly as a histogram index, so it
            // must lie in 0 to SAMPLING_HORZ_PIXELS - 1.
            ComputeXlingPoint(vertloghist, SAMPLING_VERT_PIXELS, SAMPLING_HORZ_PIXELS, uiPixels, avgPixel,
                ScopeExtension.IsPAM4(presenter.Model.Data[channel].SignalType), out xing_point);

            // column of the eye center, half a unit interval from the crossing
            int eyeCenter = xing_point - uiPixels / 2;
            if (eyeCenter < 0)
            {
                eyeCenter += uiPixels;
            }

            // sum the total tracking samples
            for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
            {
                // Every pixel is counted once, so tsum is the histogram's total and the method's
                // return value. The same pass fills each row's amplitude in vrt and clears its
                // bathtub entries.
                for (cnt = 0; cnt < SAMPLING_HORZ_PIXELS; cnt++)
                {
                    tsum += vertloghist[cnt, sp];
                }
                // Vertical (Amplitude) scale
                vrt[sp] = YTop - sp * stepSize;

                for (int j = 0; j < 7; j++)
                {
                    BathTub[sp, j] = 0.0;
                }
            }
            
            // reduce the sample count to determine threshold value
            double sum;
            // sum is the fraction of a total that marks a level or an edge: 10000 samples' worth,
            // capped at 0.25. With tsum 1,000,000 it is 0.01. If tsum is 0, the double division
            // gives infinity and the cap leaves 0.25.
            sum = (double) (10000 / (double) tsum);
            if (sum > 0.25) sum = 0.25;
            // uy is the value of 5.5 ln(ln(5 total / cumulative)) when the cumulative count is
            // exactly sum times the total, for example about 10.05 for sum 0.01. Every search
            // below interpolates to where that expression equals uy.
            double uy = 5.5 * System.Math.Log(System.Math.Log(5 / sum));
            
            double avg_y = 0;
            double highLevel = 0;
            double lowLevel = 0;
            double highTotal;
            double lowTotal;
            double qCur, qPrev;

            // upper level: walk from the average row towards the top at the eye center
            for (sp = 0; sp < avgPixel; sp++)
            {
                // Totals the eye-center column from the average row up to row 1. Row 0 is not
                // included.
                avg_y += vertloghist[eyeCenter, avgPixel - sp];
            }
            highTotal = avg_y;
            avg_y = 0;
            // Repeats the same upward walk and stops at the first row whose running count passes
            // sum times that total. highLevel stays 0 if no row passes.
            for (sp = 0; sp < avgPixel; sp++)
            {
                avg_y += vertloghist[eyeCenter, avgPixel - sp];
                if (avg_y > sum * highTotal)
                {
                    // qCur and qPrev are the expression at this row and at the running count
                    // before it. The 0.01 keeps the logarithm finite when that earlier count is
                    // zero. Linear interpolation between the two moves the level off the row's
                    // amplitude by the fraction of a pixel step at which the expression equals uy.
                    qCur = 5.5 * System.Math.Log(System.Math.Log(5 * highTotal / avg_y));
                    qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * highTotal / (avg_y - vertloghist[eyeCenter, avgPixel - sp] + 0.01)));
                    highLevel = vrt[avgPixel - sp] - stepSize * (qCur - uy) / (qCur - qPrev);
                    break;
                }
            }

            // lower level: walk from the average row towards the bottom at the eye center
            avg_y = 0;
            // Runs the same search downward, from the average row to the last row, to give
            // lowLevel. lowLevel stays 0 if the threshold is never passed.
            for (sp = 0; sp < SAMPLING_VERT_PIXELS - avgPixel; sp++)
            {
                avg_y += vertloghist[eyeCenter, avgPixel + sp];
            }
            lowTotal = avg_y;
            avg_y = 0;
            for (sp = 0; sp < SAMPLING_VERT_PIXELS - avgPixel; sp++)
            {
                avg_y += vertloghist[eyeCenter, avgPixel + sp];
                if (avg_y > sum * lowTotal)
                {
                    qCur = 5.5 * System.Math.Log(System.Math.Log(5 * lowTotal / avg_y));
                    qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * lowTotal / (avg_y - vertloghist[eyeCenter, avgPixel + sp] + 0.01)));
                    lowLevel = vrt[avgPixel + sp] - stepSize * (qCur - uy) / (qCur - qPrev);
                    break;
                }
            }

            // middle band between the levels used for the jitter analysis
            double bandHigh = highLevel + 0.25 * (lowLevel - highLevel);
            double bandLow = lowLevel - 0.25 * (lowLevel - highLevel);

            // transition density at the crossing column
            double outsideCount = 0;
            double insideCount = 0;
            // The edgeValid entries are set true only when at least one row lies in the band.
            // Otherwise they stay false and no sample is added to the jitter histogram.
            bool[] edgeValid = new bool[2];
            for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
            {
                if (vrt[sp] < bandHigh && vrt[sp] > bandLow)
                {
                    insideCount += vertloghist[xing_point, sp];
                }
                else
                {
                    outsideCount += vertloghist[xing_point, sp];
                }
            }

            // density is the in-band share of the crossing column. An empty column gives 1.0 and a
            // zero share is raised to 0.01, so the later divisions by density never divide by
            // zero.
            double density;
            if (insideCount + outsideCount != 0)
            {
                density = insideCount / (insideCount + outsideCount);
            }
            else
            {
                density = 1.0;
            }
            if (density == 0)
            {
                density = 0.01;
            }
            td = density;

            // edge times of each row inside the band
            for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
            {
                // Column 0 takes every row's amplitude. For band rows, columns 1 to 3 describe the
                // unit interval that starts at the eye center, and columns 4 to 6 the one that
                // ends there. Columns 1 and 4 hold the row sums. Columns 2, 3, 5 and 6 hold
                // interpolated edge times, each found by walking inward from one end of its
                // interval until the running sum passes sum times the row total.
                BathTub[sp, 0] = vrt[sp];
                if (vrt[sp] < bandHigh && vrt[sp] > bandLow)
                {
                    int column = 0;
                    int pos;
                    double rowSum;
                    double rowTotal;

                    // unit interval after the eye center
                    edgeValid[0] = true;
                    rowSum = 0;
                    // Columns past the right edge wrap to the start of the histogram, so the
                    // interval may straddle the array's end.
                    for (int k = 0; k < uiPixels; k++)
                    {
                        if (eyeCenter + k < SAMPLING_HORZ_PIXELS)
                        {
                            column = eyeCenter + k;
                        }
                        else
                        {
                            column = eyeCenter + k - SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                    }
                    rowTotal = rowSum;
                    BathTub[sp, 1] = rowSum;

                    rowSum = 0;
                    for (int k = 0; k < uiPixels; k++)
                    {
                        if (eyeCenter + k < SAMPLING_HORZ_PIXELS)
                        {
                            column = eyeCenter + k;
                        }
                        else
                        {
                            column = eyeCenter + k - SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                        if (rowSum > sum * rowTotal)
                        {
                            qCur = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / rowSum));
                            qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / (rowSum - vertloghist[column, sp] + 0.01)));
                            // The time uses the unwrapped column eyeCenter + k, so edge times lie
                            // on one continuous axis that may run past the histogram width. The
                            // pixel-time tests further down use that same axis.
                            BathTub[sp, 2] = (eyeCenter + k) * time_scale - time_scale * (qCur - uy) / (qCur - qPrev);
                            break;
                        }
                    }

                    rowSum = 0;
                    for (int k = 0; k < uiPixels; k++)
                    {
                        // Walks backward from the interval's last column, eyeCenter + uiPixels -
                        // 1, wrapping in either direction. The stored time again uses the
                        // unwrapped pos.
                        pos = eyeCenter + uiPixels - k - 1;
                        if (pos >= 0 && pos < SAMPLING_HORZ_PIXELS)
                        {
                            column = pos;
                        }
                        else if (pos < 0)
                        {
                            column = pos + SAMPLING_HORZ_PIXELS;
                        }
                        else
                        {
                            column = pos - SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                        if (rowSum > sum * rowTotal)
                        {
                            qCur = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / rowSum));
                            qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / (rowSum - vertloghist[column, sp] + 0.01)));
                            BathTub[sp, 3] = pos * time_scale - time_scale * (qCur - uy) / (qCur - qPrev);
                            break;
                        }
                    }

                    // unit interval before the eye center
                    edgeValid[1] = true;
                    // This interval covers columns eyeCenter down to eyeCenter - uiPixels + 1,
                    // wrapping below zero. Its sum in column 4 normalizes the samples on that
                    // side.
                    rowSum = 0;
                    for (int k = 0; k < uiPixels; k++)
                    {
                        if (eyeCenter - k >= 0)
                        {
                            column = eyeCenter - k;
                        }
                        else
                        {
                            column = eyeCenter - k + SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                    }
                    rowTotal = rowSum;
                    BathTub[sp, 4] = rowSum;

                    rowSum = 0;
                    for (int k = 0; k < uiPixels; k++)
                    {
                        // Walks forward from eyeCenter - uiPixels, which may be negative. The time
                        // uses that unwrapped position.
                        pos = eyeCenter - uiPixels + k;
                        if (pos >= 0 && pos < SAMPLING_HORZ_PIXELS)
                        {
                            column = pos;
                        }
                        else if (pos < 0)
                        {
                            column = pos + SAMPLING_HORZ_PIXELS;
                        }
                        else
                        {
                            column = pos - SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                        if (rowSum > sum * rowTotal)
                        {
                            qCur = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / rowSum));
                            qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / (rowSum - vertloghist[column, sp] + 0.01)));
                            BathTub[sp, 5] = pos * time_scale - time_scale * (qCur - uy) / (qCur - qPrev);
                            break;
                        }
                    }

                    rowSum = 0;
                    for (int k = 0; k < uiPixels; k++)
                    {
                        // Walks backward from the eye center itself.
                        pos = eyeCenter - k;
                        if (pos >= 0)
                        {
                            column = pos;
                        }
                        else
                        {
                            column = pos + SAMPLING_HORZ_PIXELS;
                        }
                        rowSum += vertloghist[column, sp];
                        if (rowSum > sum * rowTotal)
                        {
                            qCur = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / rowSum));
                            qPrev = 5.5 * System.Math.Log(System.Math.Log(5 * rowTotal / (rowSum - vertloghist[column, sp] + 0.01)));
                            BathTub[sp, 6] = pos * time_scale - time_scale * (qCur - uy) / (qCur - qPrev);
                            break;
                        }
                    }
                }
            }

            // smooth the edge times over neighbouring rows
            double weight = 0.4;
            double sideWeight = (1.0 - weight) / 2.0;
            // Runs three in-place passes of a 0.4/0.3/0.3 weighting over neighbouring rows, so a
            // row already smoothed in a pass feeds the next row. A row is smoothed only when both
            // neighbours have a positive column 2 time. Rows outside the band, whose times stay 0,
            // are therefore left alone and never pull their neighbours. The row sums in columns 1
            // and 4 are not smoothed.
            for (int pass = 0; pass < 3; pass++)
            {
                for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
                {
                    if (sp > 0 && sp < SAMPLING_VERT_PIXELS - 1 && BathTub[sp - 1, 2] > 0 && BathTub[sp + 1, 2] > 0)
                    {
                        BathTub[sp, 2] = weight * BathTub[sp, 2] + sideWeight * BathTub[sp - 1, 2] + sideWeight * BathTub[sp + 1, 2];
                        BathTub[sp, 3] = weight * BathTub[sp, 3] + sideWeight * BathTub[sp - 1, 3] + sideWeight * BathTub[sp + 1, 3];
                        BathTub[sp, 5] = weight * BathTub[sp, 5] + sideWeight * BathTub[sp - 1, 5] + sideWeight * BathTub[sp + 1, 5];
                        BathTub[sp, 6] = weight * BathTub[sp, 6] + sideWeight * BathTub[sp - 1, 6] + sideWeight * BathTub[sp + 1, 6];
                    }
                }
            }

            // jitter histogram relative to the edge times
            int bin = 0;
            for (int k = 0; k < 1000; k++)
            {
                // The histogram is rebuilt from zero on each call.
                xt[k] = k * time_scale / 10.0;
                pdf[k] = 0.0;
            }

            double pixelTime = 0;
            int pixelColumn = 0;
            for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
            {
                if (vrt[sp] < bandHigh && vrt[sp] > bandLow)
                {
                    // Scans two unit intervals starting at eyeCenter - uiPixels. pixelTime is
                    // taken before the column wraps, so it matches the unwrapped edge times.
                    for (int k = 0; k < uiPixels * 2; k++)
                    {
                        pixelColumn = eyeCenter - uiPixels + k;
                        pixelTime = pixelColumn * time_scale;
                        if (pixelColumn >= SAMPLING_HORZ_PIXELS)
                        {
                            pixelColumn -= SAMPLING_HORZ_PIXELS;
                        }
                        else if (pixelColumn < 0)
                        {
                            pixelColumn += SAMPLING_HORZ_PIXELS;
                        }

                        if (vertloghist[pixelColumn, sp] > 0)
                        {
                            // The first matching case wins: before the column 5 time; after the
                            // column 6 time but before the eye center; after the eye center but
                            // before the column 2 time; after the column 3 time. The bin is ten
                            // times the distance from the edge in pixels, so 2.35 pixels lands in
                            // bin 23. Each count is divided by its side's row sum so that every
                            // row adds comparable weight.
                            if (pixelTime < BathTub[sp, 5] && edgeValid[1])
                            {
                                bin = (int)(10.0 * (BathTub[sp, 5] - pixelTime) / time_scale);
                                if (bin >= 0 && bin < 1000)
                                {
                                    pdf[bin] = pdf[bin] + vertloghist[pixelColumn, sp] / BathTub[sp, 4];
                                }
                            }
                            else if (pixelTime > BathTub[sp, 6] && pixelTime < eyeCenter * time_scale && edgeValid[1])
                            {
                                bin = (int)(10.0 * (pixelTime - BathTub[sp, 6]) / time_scale);
                                if (bin >= 0 && bin < 1000)
                                {
                                    pdf[bin] = pdf[bin] + vertloghist[pixelColumn, sp] / BathTub[sp, 4];
                                }
                            }
                            else if (pixelTime < BathTub[sp, 2] && pixelTime > eyeCenter * time_scale && edgeValid[0])
                            {
                                bin = (int)(10.0 * (BathTub[sp, 2] - pixelTime) / time_scale);
                                if (bin >= 0 && bin < 1000)
                                {
                                    pdf[bin] = pdf[bin] + vertloghist[pixelColumn, sp] / BathTub[sp, 1];
                                }
                            }
                            else if (pixelTime > BathTub[sp, 3] && edgeValid[0])
                            {
                                bin = (int)(10.0 * (pixelTime - BathTub[sp, 3]) / time_scale);
                                if (bin >= 0 && bin < 1000)
                                {
                                    pdf[bin] = pdf[bin] + vertloghist[pixelColumn, sp] / BathTub[sp, 1];
                                }
                            }
                        }
                    }
                }
            }

            // rowCount and rowSamples cover only rows with a nonzero after-center sum. rowCount
            // divides the cumulative sums below.
            double rowCount = 0;
            double rowSamples = 0;
            for (sp = 0; sp < SAMPLING_VERT_PIXELS; sp++)
            {
                if (BathTub[sp, 1] > 0)
                {
                    rowCount++;
                    rowSamples += BathTub[sp, 1];
                }
            }

            // ber is ten samples' worth of probability, so 50,000 samples give 0.0002. qTarget is
            // sqrt(2) times inverf of 1 - ber/density, and later scales the random jitter
            // subtracted from the total.
            double ber = 10.0 / rowSamples;
            double qTarget = System.Math.Sqrt(2.0) * inverf((double)(1.0 - ber / density));
            int berIndex = 0;

            // Runs two in-place passes of 0.6/0.2/0.2 smoothing over the histogram. The end bins
            // are skipped so that the k - 1 and k + 1 reads stay in range. The first pass also
            // clears cdf and q.
            weight = 0.6;
            sideWeight = (1.0 - weight) / 2.0;
            for (int k = 0; k < 1000; k++)
            {
                cdf[k] = 0.0;
                q[k] = 0.0;
                if (k == 0 || k == 999)
                {
                    continue;
                }
                pdf[k] = pdf[k] * weight + pdf[k - 1] * sideWeight + pdf[k + 1] * sideWeight;
            }
            for (int k = 0; k < 1000; k++)
            {
                if (k == 0 || k == 999)
                {
                    continue;
                }
                pdf[k] = pdf[k] * weight + pdf[k - 1] * sideWeight + pdf[k + 1] * sideWeight;
            }

            // cumulate from the outside in
            for (int k = 1; k < 1000; k++)
            {
                // Accumulates from bin 998 down to 0, so cdf[k] is the sum of pdf[k] through
                // pdf[998] divided by rowCount, and cdf[999] stays 0. Because the histogram is
                // never negative, cdf never increases with k.
                cdf[1000 - k - 1] = cdf[1000 - k] + pdf[1000 - k - 1] / rowCount;
            }

            // berIndex is the first bin where cdf drops through ber. It stays 0 when no bin does.
            for (int k = 0; k < 999; k++)
            {
                if (cdf[k] > ber && cdf[k + 1] < ber)
                {
                    berIndex = k;
                    break;
                }
            }

            // Q values are computed only where cdf lies strictly between 0 and 1; elsewhere they
            // stay 0.
            for (int k = 0; k < 1000; k++)
            {
                if (cdf[k] > 0 && cdf[k] < 1)
                {
                    q[k] = System.Math.Sqrt(2.0) * inverf((double)(1.0 - cdf[k] / density));
                }
                else
                {
                    q[k] = 0.0;
                }
            }

            // alpha sets the strength of the one-pole filters below: berIndex 50 gives 1 - e^-0.2,
            // about 0.18. When berIndex is 0, the double division gives infinity, Exp returns 0
            // and alpha becomes 1, so the filters pass values through unchanged.
            double alpha = 1.0 - System.Math.Exp(-10.0 * (double)(1.0 / berIndex));
            // qFiltered[999] is not set by this loop and keeps its initial 0 for the three-tap
            // pass that follows.
            for (int k = 0; k < 999; k++)
            {
                if (k == 0)
                {
                    qFiltered[k] = q[k];
                }
                else
                {
                    qFiltered[k] = qFiltered[k - 1] + (q[k] - qFiltered[k - 1]) * alpha;
                }
            }

            weight = 0.4;
            sideWeight = (1.0 - weight) / 2.0;
            for (int k = 0; k < 1000; k++)
            {
                if (k == 0 || k == 999)
                {
                    continue;
                }
                qFiltered[k] = qFiltered[k] * weight + qFiltered[k - 1] * sideWeight + qFiltered[k + 1] * sideWeight;
            }

            // random jitter is the inverse slope of the Q scale
            for (int k = 0; k < 999; k++)
            {
                if (k == 0)
                {
                    sigma[k] = 0.0;
                }
                else if (qFiltered[k] - qFiltered[k - 1] != 0)
                {
                    // Each bin spans time_scale / 10, so dividing that by the bin-to-bin Q change
                    // gives a time per unit of Q. For example, a 1 ps bin with a Q step of 0.2
                    // gives 5 ps, which is then filtered with alpha. A flat Q resets the estimate
                    // to 0.
                    sigma[k] = sigma[k - 1] + (time_scale / 10.0 / (qFiltered[k] - qFiltered[k - 1]) - sigma[k - 1]) * alpha;
                }
                else
                {
                    sigma[k] = 0.0;
                }
            }

            // The random jitter is read where cdf drops through ten times the earlier ber, that is
            // 100 samples' worth. If no bin qualifies, sigma[0], which is 0, is used.
            ber = 100.0 / rowSamples;
            int sigmaIndex = 0;
            for (int k = 0; k < 999; k++)
            {
                if (cdf[k] > ber && cdf[k + 1] < ber)
                {
                    sigmaIndex = k;
                    break;
                }
            }
            double sigmaRj = sigma[sigmaIndex];

            // row at the requested threshold
            int thresholdRow = 0;
            // Amplitudes fall with the row index, so the search finds the adjacent pair of rows
            // that straddles threshold and picks one of the two by comparing the distances. If no
            // pair straddles it, the row stays 0. The clamp to 3 through SAMPLING_VERT_PIXELS - 4
            // keeps the five-row window used for the widths inside the array.
            for (sp = 0; sp < SAMPLING_VERT_PIXELS - 1; sp++)
            {
                if (BathTub[sp, 0] >= threshold && BathTub[sp + 1, 0] < threshold)
                {
                    if (threshold - BathTub[sp + 1, 0] < BathTub[sp, 0] - threshold)
                    {
                        thresholdRow = sp;
                        break;
                    }
                    thresholdRow = sp + 1;
                    break;
                }
            }
            if (thresholdRow <= 3)
            {
                thresholdRow = 3;
            }
            else if (thresholdRow >= SAMPLING_VERT_PIXELS - 4)
            {
                thresholdRow = SAMPLING_VERT_PIXELS - 4;
            }

            // histogram of the threshold row over one unit interval
            long[] pdfBins = new long[1000];
            GraphPDF = new double[1000];
            pixelColumn = 0;
            PDFSamples = 0;
            int pdfIndex;
            // Visits every column once, starting at the eye center. Each unit interval maps onto
            // 1000 bins, and the modulo folds later intervals onto the same bins: with 100 pixels
            // per interval, k 37 and k 137 both land in bin 370. PDFSamples sums the same row
            // unshifted, which reaches the same total because every column is visited.
            for (int k = 0; k < SAMPLING_HORZ_PIXELS; k++)
            {
                pixelColumn = k + eyeCenter;
                if (pixelColumn >= SAMPLING_HORZ_PIXELS)
                {
                    pixelColumn -= SAMPLING_HORZ_PIXELS;
                }
                pdfIndex = (int)(k * 1000.0 / uiPixels + 0.5);
                pdfIndex %= 1000;
                pdfBins[pdfIndex] += vertloghist[pixelColumn, thresholdRow];
                PDFSamples = PDFSamples + vertloghist[k, thresholdRow];
            }

            // The offset from CalcDeltaIndexPDF is passed negated to RotaryPDF before the bins are
            // normalized.
            long deltaIndex = CalcDeltaIndexPDF(pdfBins, pdfBins.Length);
            RotaryPDF(pdfBins, 1000L, -1L * deltaIndex);
            for (pdfIndex = 0; pdfIndex < 1000; pdfIndex++)
            {
                GraphPDF[pdfIndex] = (double)pdfBins[pdfIndex] / (double)PDFSamples;
            }

            // narrowest edge spread around the threshold row
            double afterWidth = BathTub[thresholdRow, 3] - BathTub[thresholdRow, 2];
            // afterWidth becomes the column 3 minus column 2 difference with the smallest
            // magnitude over rows thresholdRow - 2 to thresholdRow + 2. A negative result is
            // raised by one unit interval of time, so -0.3 of an interval becomes 0.7.
            for (int k = 0; k < 5; k++)
            {
                int row = thresholdRow - k + 2;
                if (System.Math.Abs(afterWidth) > System.Math.Abs(BathTub[row, 3] - BathTub[row, 2]))
                {
                    afterWidth = BathTub[row, 3] - BathTub[row, 2];
                }
            }
            if (afterWidth < 0)
            {
                afterWidth += uiPixels * time_scale;
            }

            // Does the same for the interval before the eye center, using columns 6 and 5.
            double beforeWidth = BathTub[thresholdRow, 6] - BathTub[thresholdRow, 5];
            for (int k = 0; k < 5; k++)
            {
                int row = thresholdRow - k + 2;
                if (System.Math.Abs(beforeWidth) > System.Math.Abs(BathTub[row, 6] - BathTub[row, 5]))
                {
                    beforeWidth = BathTub[row, 6] - BathTub[row, 5];
                }
            }
            if (beforeWidth < 0)
            {
                beforeWidth += uiPixels * time_scale;
            }

            if (afterWidth != 0 || beforeWidth != 0)
            {
                // djTotal averages the two widths, adds twice the distance at berIndex and
                // subtracts twice qTarget times the random jitter. Multiplying by clockFreq
                // expresses a time in clock periods, and the result is then multiplied by 1000.
                // The total is split evenly between left and right.
                double djTotal = (afterWidth + beforeWidth) / 2.0 + 2.0 * xt[berIndex] - 2.0 * qTarget * sigmaRj;
                RJrms = clockFreq * sigmaRj * 1000.0;
                DJLeft = clockFreq * (djTotal / 2.0) * 1000.0;
                DJRight = clockFreq * (djTotal / 2.0) * 1000.0;
            }
            else
            {
                // When both widths are 0, only the random part is reported.
                RJrms = clockFreq * sigmaRj * 1000.0;
                DJLeft = 0.0;
                DJRight = 0.0;
            }

            // Any result outside 0 to 1000 is reported as 0.
            if (RJrms > 1000 || RJrms < 0)
            {
                RJrms = 0.0;
            }
            if (DJRight > 1000 || DJRight < 0)
            {
                DJRight = 0.0;
            }
            if (DJLeft > 1000 || DJLeft < 0)
            {
                DJLeft = 0.0;
            }

            return tsum;
        }

        /// <summary>
        /// Counts samples of pdDatain lying between the channel's Nlimit and Plimit. The count
        /// covers two runs of samples bounded by Nthreshold and Pthreshold, and the results are
        /// added to the channel's transition and non-transition counters.
        /// </summary>
        private static void CalcTd(double[] pdDatain, long lDatalen, long lChannel, ScopePresenter presenter)
        {
            int idx;
            int count = 0;
            long transitions = 0;
            long nonTransitions = 0;
            long[] inBand = new long[lDatalen];
            long[] gaps = new long[lDatalen];
            long lastIndex = 0;
            long halfLength = 0;
            long splitIndex = 0;
            long splitCount = 0;

            // A threshold of 9999 on either side is treated as unset. The same 9999 is then
            // written to both counters to mark that no count was made. Otherwise the counters are
            // added to, so repeated calls accumulate into them.
            if (presenter.Model.Data.psPthreshold[lChannel] == 9999 || presenter.Model.Data.psNthreshold[lChannel] == 9999)
            {
                presenter.Model.Data.psNumTransition[lChannel] = 9999;
                presenter.Model.Data.psNumNonTransition[lChannel] = 9999;
                return;
            }

            // indices of the samples between the thresholds
            for (idx = 0; idx < lDatalen; idx++)
            {
                // inBand collects, in ascending order, the indices of samples strictly between the
                // two thresholds. Only its first count entries are meaningful.
                if (pdDatain[idx] < presenter.Model.Data.psPthreshold[lChannel] && pdDatain[idx] > presenter.Model.Data.psNthreshold[lChannel])
                {
                    inBand[count] = idx;
                    count++;
                }
            }

            lastIndex = count - 1;
            // A gap between consecutive in-band indices counts as a split when it exceeds a tenth
            // of half the data length. For example, 2000 samples give halfLength 1000 and a limit
            // of 100.
            halfLength = (long)(lDatalen / 2.0);

            // At least three in-band samples are needed; fewer leave both counters at 9999.
            if (lastIndex > 1)
            {
                // look for the single gap that splits the two transitions
                for (idx = 0; idx < lastIndex - 1; idx++)
                {
                    gaps[idx] = inBand[idx + 1] - inBand[idx];
                    if (gaps[idx] > halfLength * 100 / 1000)
                    {
                        splitIndex = idx + 1;
                        splitCount++;
                    }
                }

                // Exactly one split is required, which gives two runs. No split, or several, marks
                // the result 9999.
                if (splitCount == 0 || splitCount > 1)
                {
                    presenter.Model.Data.psNumTransition[lChannel] = 9999;
                    presenter.Model.Data.psNumNonTransition[lChannel] = 9999;
                    return;
                }

                // Each run is scanned from its first in-band index up to, but not including, its
                // last. Samples inside the limits count as transitions and all others as
                // non-transitions.
                for (idx = (int)inBand[0]; idx < inBand[splitIndex - 1]; idx++)
                {
                    if (pdDatain[idx] < presenter.Model.Data.psPlimit[lChannel] && pdDatain[idx] > presenter.Model.Data.psNlimit[lChannel])
                    {
                        transitions++;
                    }
                    else
                    {
                        nonTransitions++;
                    }
                }

                for (idx = (int)inBand[splitIndex]; idx < inBand[lastIndex]; idx++)
                {
                    if (pdDatain[idx] < presenter.Model.Data.psPlimit[lChannel] && pdDatain[idx] > presenter.Model.Data.psNlimit[lChannel])
                    {
                        transitions++;
                    }
                    else
                    {
                        nonTransitions++;
                    }
                }

                presenter.Model.Data.psNumTransition[lChannel] += transitions;
                presenter.Model.Data.psNumNonTransition[lChannel] += nonTransitions;
                return;
            }

            presenter.Model.Data.psNumTransition[lChannel] = 9999;
            presenter.Model.Data.psNumNonTransition[lChannel] = 9999;
        }

        /// <summary>
        /// Converts threshold crossings of pdTie into phases within one unit. It returns their
        /// count in llJitSample and writes each phase to pdReCalcTie. channelIndex stays 0, so
        /// every per-channel array here is read and written at index 0.
        /// </summary>
        private static void ReCalcTimeAxisDiff(double[] pdTie, long lDatalen, double[] pdReCalcTie, ref long llJitSample, ScopePresenter presenter)
        {
            long idx;
            long crossings;
            long channelIndex = 0;
            long loopTime = presenter.Model.Data.psAccumulateLoopTime;
            long phaseCount = 0;
            double phaseSum = 0;
            double phaseAverage = 0;
            double phase = 0;
            double rise = 0;
            double toThreshold = 0;
            double[] crossingPos = new double[lDatalen];
            double[] rawTie = new double[lDatalen];
            // unitsPerSample is 2 * psAccumulateLoopTime / lDatalen. Multiplying a sample position
            // by it gives that position in those units.
            double unitsPerSample = 2.0 * loopTime / lDatalen;

            // interpolated threshold crossings within each record
            crossings = 0;
            for (idx = 0; idx < lDatalen - 1; idx++)
            {
                // A pair whose second sample starts a new record of psSampleDataLength samples is
                // skipped, so no crossing is interpolated across a record boundary.
                if ((idx + 1) % presenter.Model.Data.psSampleDataLength != 0)
                {
                    // A negative product means the two samples lie on opposite sides of the
                    // threshold. The crossing is placed linearly, so values 0.2 and 0.8 against
                    // threshold 0.5 give idx + 0.5.
                    if ((pdTie[idx + 1] - presenter.Model.Data.psThreshold[channelIndex]) * (pdTie[idx] - presenter.Model.Data.psThreshold[channelIndex]) < 0)
                    {
                        rise = pdTie[idx + 1] - pdTie[idx];
                        toThreshold = presenter.Model.Data.psThreshold[channelIndex] - pdTie[idx];
                        crossingPos[crossings] = idx + toThreshold / rise;
                        crossings++;
                        rawTie[idx] = (idx + toThreshold / rise) * unitsPerSample;
                        // Values above 1 keep only their fractional part, so 3.7 becomes 0.7. A
                        // value of exactly 1 is kept.
                        if (rawTie[idx] > 1)
                        {
                            rawTie[idx] = rawTie[idx] - (long)rawTie[idx];
                        }
                        phaseSum += rawTie[idx];
                        phaseCount++;
                    }
                    else
                    {
                        rawTie[idx] = 0;
                    }
                }
                else
                {
                    rawTie[idx] = 0;
                }
            }

            if (phaseCount != 0)
            {
                phaseAverage = phaseSum / phaseCount;
            }
            else
            {
                phaseAverage = 0;
            }

            // Entries with no crossing, and any crossing whose phase came out exactly 0, take the
            // average phase before rawTie is passed on.
            for (idx = 0; idx < lDatalen; idx++)
            {
                if (rawTie[idx] == 0)
                {
                    rawTie[idx] = phaseAverage;
                }
            }

            // llJitSample receives the crossing count. The loop below then reuses crossings as the
            // write index into pdReCalcTie.
            llJitSample = crossings;
            crossings = 0;
            for (idx = 0; idx < llJitSample; idx++)
            {
                phase = crossingPos[idx] * unitsPerSample;
                if (phase > 1)
                {
                    phase -= (long)phase;
                }

                // Each crossing's phase is written to pdReCalcTie in order, whichever of these
                // conditions admits it.
                if (presenter.Model.Data.psMestimes < 10)
                {
                    pdReCalcTie[crossings] = phase;
                }
                else if (phase <= presenter.Model.Data.psTjAccumMax[channelIndex] + 0.04 && phase >= presenter.Model.Data.psTjAccumMin[channelIndex] - 0.04)
                {
                    pdReCalcTie[crossings] = phase;
                }
                else if (phase > presenter.Model.Data.psTjAccumMax[channelIndex])
                {
                    pdReCalcTie[crossings] = phase;
                }
                else if (phase < presenter.Model.Data.psTjAccumMin[channelIndex])
                {
                    pdReCalcTie[crossings] = phase;
                }

                // The accumulated maximum and minimum live in presenter.Model.Data, so they
                // persist across calls and only widen over successive measurements. They are then
                // copied to psTjmax and psTjmin.
                if (phase > presenter.Model.Data.psTjAccumMax[channelIndex])
                {
                    presenter.Model.Data.psTjAccumMax[channelIndex] = phase;
                }
                if (phase < presenter.Model.Data.psTjAccumMin[channelIndex])
                {
                    presenter.Model.Data.psTjAccumMin[channelIndex] = phase;
                }
                crossings++;
            }

            presenter.Model.Data.psTjmax[channelIndex] = presenter.Model.Data.psTjAccumMax[channelIndex];
            presenter.Model.Data.psTjmin[channelIndex] = presenter.Model.Data.psTjAccumMin[channelIndex];

            CalcDDPWSHistogram(rawTie, lDatalen, ref llJitSample, channelIndex, presenter);
        }

        /// <summary>
        /// Runs only when psMestimes % 5 is 2, for example on 2, 7 and 12. It forms the magnitude
        /// spectrum of pdRawTie, keeps a running average of it in psTieFFT and selects isolated
        /// peaks more than ten standard deviations above the mean. When the peaks' share of the
        /// phase range is smaller than the gap between psDjr and psDjl, it adds the difference to
        /// psDDPWS and counts it.
        /// </summary>
        private static void CalcDDPWSHistogram(double[] pdRawTie, long lDatalen, ref long llJitSample, long lChannel, ScopePresenter presenter)
        {
            long idx, k, neighbour;
            double[] real = new double[lDatalen];
            double[] imag = new double[lDatalen];
            double[] magnitude = new double[lDatalen];
            double[] peaks = new double[lDatalen];
            double[] isolated = new double[lDatalen];
            double total = 0;
            double ratio = 0;
            double periodicJitter = 0;
            long peakCount = 0;
            long isPeak = 0;

            if (presenter.Model.Data.psMestimes % 5 == 2)
            {
                AppMngWrapper.fft(pdRawTie, real, imag, (int)lDatalen);

                // averaged magnitude spectrum of the time interval error
                for (idx = 0; idx < lDatalen; idx++)
                {
                    // Each update averages the new magnitude and the stored one in equal parts, so
                    // earlier spectra lose half their weight per update.
                    magnitude[idx] = System.Math.Sqrt(real[idx] * real[idx] + imag[idx] * imag[idx]);
                    isolated[idx] = 0;
                    if (presenter.Model.Data.psMestimes != 1)
                    {
                        presenter.Model.Data.psTieFFT[lChannel][idx] = (magnitude[idx] + presenter.Model.Data.psTieFFT[lChannel][idx]) / 2.0;
                    }
                    else
                    {
                        presenter.Model.Data.psTieFFT[lChannel][idx] = magnitude[idx];
                    }
                }

                // remove the DC component
                for (k = 0; k < 4; k++)
                {
                    // Bin 0 is cleared in the first four channel spectra, not only in lChannel's,
                    // so psTieFFT must hold at least four.
                    presenter.Model.Data.psTieFFT[k][0] = 0;
                }

                double spectrumSum = 0;
                long spectrumCount = 0;
                double mean = 0;
                double stdev = 0;
                double limit = 0;

                for (idx = 0; idx < lDatalen; idx++)
                {
                    spectrumSum += presenter.Model.Data.psTieFFT[lChannel][idx];
                    spectrumCount++;
                }
                total = spectrumSum;
                if (spectrumCount != 0)
                {
                    mean = spectrumSum / spectrumCount;
                }
                else
                {
                    mean = 0;
                }

                // CalcStdev receives lPatternlen equal to lDatalen, so each bin is admitted by the
                // psSlope entry at its own index.
                stdev = CalcStdev(presenter.Model.Data.psTieFFT[lChannel], lDatalen, lDatalen, 0, presenter);
                // Only bins above the mean plus ten standard deviations survive as peak
                // candidates.
                limit = mean + 10.0 * stdev;

                for (idx = 0; idx < lDatalen; idx++)
                {
                    if (presenter.Model.Data.psTieFFT[lChannel][idx] > limit)
                    {
                        peaks[idx] = presenter.Model.Data.psTieFFT[lChannel][idx];
                    }
                    else
                    {
                        peaks[idx] = 0;
                    }
                }

                // keep only peaks that are the maximum of their neighbourhood
                peakCount = 0;
                // A bin is kept only if no candidate in a window of llJitSample bins centred on
                // it, wrapped around the spectrum, is larger, and no bin in that window was
                // already kept. Bins are visited in ascending order, so an earlier kept peak
                // suppresses later ones inside its window.
                for (idx = 0; idx < lDatalen; idx++)
                {
                    isPeak = 1;
                    spectrumSum = 0;
                    for (k = 0; k < llJitSample; k++)
                    {
                        neighbour = idx + k - llJitSample / 2;
                        if (neighbour < 0)
                        {
                            neighbour = lDatalen + neighbour;
                        }
                        else if (neighbour > lDatalen - 1)
                        {
                            neighbour -= lDatalen;
                        }
                        spectrumSum += isolated[neighbour];
                        if (peaks[idx] < peaks[neighbour] || spectrumSum != 0)
                        {
                            isPeak = 0;
                        }
                    }
                    if (isPeak == 1)
                    {
                        isolated[idx] = peaks[idx];
                        peakCount++;
                    }
                }

                spectrumSum = 0;
                for (idx = 0; idx < lDatalen; idx++)
                {
                    spectrumSum += isolated[idx];
                }
                // The kept peak sum is scaled by lDatalen / llJitSample and divided by the whole
                // averaged spectrum. The ratio is capped at 1.
                spectrumSum = spectrumSum * lDatalen / llJitSample;

                ratio = spectrumSum / total;
                if (ratio >= 1)
                {
                    ratio = 1;
                }

                // The peaks' share of the accumulated phase range is compared with the spread
                // between psDjr and psDjl. Only a positive excess is added and counted.
                periodicJitter = (presenter.Model.Data.psTjAccumMax[lChannel] - presenter.Model.Data.psTjAccumMin[lChannel]) * ratio;
                if (periodicJitter < System.Math.Abs(presenter.Model.Data.psDjr[lChannel] - presenter.Model.Data.psDjl[lChannel]))
                {
                    presenter.Model.Data.psDDPWS[lChannel] += System.Math.Abs(presenter.Model.Data.psDjr[lChannel] - presenter.Model.Data.psDjl[lChannel]) - periodicJitter;
                    presenter.Model.Data.psNumDDPWS[lChannel]++;
                }
            }
        }

        /// <summary>
        /// Returns the population standard deviation of the dDataIn samples admitted by the psSlope
        /// entry at idx % lPatternlen for the given lEdgeKind. Entries of 9999 are always excluded.
        /// Any other edge kind, or no admitted sample, returns 0. For example, admitted values 1, 2
        /// and 3 give mean 2, variance 2/3 and a result of about 0.816.
        /// </summary>
        private static double CalcStdev(double[] dDataIn, long lDatalen, long lPatternlen, long lEdgeKind, ScopePresenter presenter)
        {
            int idx;
            int count = 0;
            long patternIndex;
            double mean = 0;
            double variance = 0;

            // lEdgeKind: 0 = all edges, 1 = rising edges, 2 = falling edges
            for (idx = 0; idx < lDatalen; idx++)
            {
                patternIndex = idx % lPatternlen;
                if (lEdgeKind == 0)
                {
                    if (presenter.Model.Data.psSlope[patternIndex] != 9999)
                    {
                        mean += dDataIn[idx];
                        count++;
                    }
                }
                else if (lEdgeKind == 1)
                {
                    if (presenter.Model.Data.psSlope[patternIndex] != 9999 && presenter.Model.Data.psSlope[patternIndex] > 0)
                    {
                        mean += dDataIn[idx];
                        count++;
                    }
                }
                else if (lEdgeKind == 2 && presenter.Model.Data.psSlope[patternIndex] != 9999 && presenter.Model.Data.psSlope[patternIndex] < 0)
                {
                    mean += dDataIn[idx];
                    count++;
                }
            }

            if (count != 0)
            {
                mean /= count;
            }
            else
            {
                mean = 0;
            }

            // The second pass applies the same filter to the squared deviations from that mean,
            // then divides by the count rather than the count minus one.
            count = 0;
            for (idx = 0; idx < lDatalen; idx++)
            {
                patternIndex = idx % lPatternlen;
                if (lEdgeKind == 0)
                {
                    if (presenter.Model.Data.psSlope[patternIndex] != 9999)
                    {
                        variance += (dDataIn[idx] - mean) * (dDataIn[idx] - mean);
                        count++;
                    }
                }
                else if (lEdgeKind == 1)
                {
                    if (presenter.Model.Data.psSlope[patternIndex] != 9999 && presenter.Model.Data.psSlope[patternIndex] > 0)
                    {
                        variance += (dDataIn[idx] - mean) * (dDataIn[idx] - mean);
                        count++;
                    }
                }
                else if (lEdgeKind == 2 && presenter.Model.Data.psSlope[patternIndex] != 9999 && presenter.Model.Data.psSlope[patternIndex] < 0)
                {
                    variance += (dDataIn[idx] - mean) * (dDataIn[idx] - mean);
                    count++;
                }
            }

            if (count != 0)
            {
                variance /= count;
            }
            else
            {
                variance = 0;
            }

            return System.Math.Sqrt(variance);
        }
    }
}
