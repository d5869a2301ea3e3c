/*
 * Folds periodic samples into Scope.RESAMP phase bins and turns them into edge models and bit
 * patterns, reading settings from Model.Data and writing results back to it. CalcEdgeModel locates
 * the crossing phase and builds separate rising and falling level curves. It smooths them, fits
 * each with a cubic through lstsq, rescales them to the data range, and derives slopes, extremes
 * and a crossing phase. MakeCoherentBitPattern and CalcCoherentBitPattern both reorder samples
 * with CalcInterleave and slice them with CalcOriginalBitPattern. The first stores the result as
 * the reference psBitPattern; the second aligns new data to that reference through
 * CalcCrossCorrelation or CalcIndexShiftDirect. CalcSlopeModel marks pattern edges in psSlope,
 * which CalcPhaseDeviation reads, so the reference pattern and slope model must exist before those
 * two are called.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    partial class ScopePresenter
    {
        /// <summary>
        /// Returns lTarget / RESAMP minus the average reference timing, where lTarget is the phase
        /// bin of the signal crossing. With lMode 0 it also rewrites the slope, Y-value and extreme
        /// fields of Model.Data. Other modes skip those writes, and the threshold loops then read
        /// whatever psRiseYValue and psFallYValue already hold. lbitlen is not read.
        /// </summary>
        public double CalcEdgeModel(double[] pdDatain, Int64 lUniqueSample, Int64 lChannel, Int64 lbitlen, Int64 lMode)
        {
            Int64 j, k;
            Int64 pos = 0;
            Int64 lnewpos;
            double Ave = 0;
            double dAveY = 0;
            Int64 resamprate = Scope.RESAMP;
            double dmaxmax = -99999.9;
            double dminmin = 99999.9;
            double dmaxmin = -99999.9;
            double dminmax = 99999.9;
            double dDataMax = -9.99999999999999E+13;
            double dDataMin = 9.99999999999999E+13;
            // dampl is the crossing level: the psCrossing percentage of the swing, added to
            // psVzero. Example: psVzero 0, psVone 1 and psCrossing 50 give 0.5.
            double dampl = (Model.Data.psVone - Model.Data.psVzero) * Model.Data.psCrossing / 100.0;
            dampl += Model.Data.psVzero;
            // Samples strictly inside dampl ± 3% of the swing count as crossing samples when
            // locating the crossing phase; with the example above the band is 0.47 to 0.53.
            double dCrossHigh = dampl + 3.0 * (Model.Data.psVone - Model.Data.psVzero) / 100.0;
            double dCrossLow = dampl - 3.0 * (Model.Data.psVone - Model.Data.psVzero) / 100.0;
            double dH;
            double dL;
            double dHHH;
            double dLLL;
            double dr07, dr03;
            // dr07 and dr03 lie 10% of the swing below psVone and above psVzero; samples strictly
            // between them count as in-transition when binning.
            dr07 = Model.Data.psVone - (Model.Data.psVone - Model.Data.psVzero) * 10.0 / 100.0;
            dr03 = Model.Data.psVzero + (Model.Data.psVone - Model.Data.psVzero) * 10.0 / 100.0;
            double dCurrent = 99999999999.0;
            Int64 lTarget = 0;
            Int64 lOrigin = 0;
            double dTiminglen = 0;
            double deroy = 1.0;
            double w_HTglength;
            // changelimit is the shorter of psRiseTime and psFallTime divided by 1e9 /
            // PrmJitBitrate. It is compared against psXValue below, so it acts as a half-width in
            // phase units. Example: a bitrate of 1e9 gives a divisor of 1, so a rise of 0.2 and a
            // fall of 0.3 give 0.2.
            if (Model.Data.psRiseTime <= Model.Data.psFallTime) w_HTglength = Model.Data.psRiseTime;
            else w_HTglength = Model.Data.psFallTime;
            double w_deyoffset = 1.0E9 / Model.Data.JitterParam.PrmJitBitrate;
            double changelimit = w_HTglength / w_deyoffset;
            // Arrays named with r accumulate the rising trace and those with w the falling trace.
            // Arrays with s sum samples outside the 10–90% band, and the 2 and st arrays hold the
            // matching counts. rHistctrEstr is filled only by the fallback phase search.
            double[] rHistctrGetr = new double[Scope.RESAMP];
            double[] rHistctrGetw = new double[Scope.RESAMP];
            double[] rHistctrEstr = new double[Scope.RESAMP];
            double[] rHistctrEstw = new double[Scope.RESAMP];
            double[] rHistw = new double[Scope.RESAMP];
            double[] rHistw2 = new double[Scope.RESAMP];
            double[] rHistsw = new double[Scope.RESAMP];
            double[] rHiststw = new double[Scope.RESAMP];
            double[] rHistr = new double[Scope.RESAMP];
            double[] rHistr2 = new double[Scope.RESAMP];
            double[] rHistsr = new double[Scope.RESAMP];
            double[] rHiststr = new double[Scope.RESAMP];
            for (j = 0; j < Scope.RESAMP; j++)
            {
                rHistctrGetr[j] = 0;
                rHistctrGetw[j] = 0;
                rHistr[j] = 0;
                rHistr2[j] = 0;
                rHistw[j] = 0;
                rHistw2[j] = 0;
                rHistsr[j] = 0;
                rHiststr[j] = 0;
                rHistsw[j] = 0;
                rHiststw[j] = 0;
            }
            for (j = 0; j < Scope.RESAMP; j++)
            {
                // Bin j maps to phase j / RESAMP − 0.5, so bin RESAMP/2 is phase 0 and the axis
                // runs from −0.5 to 0.5 − 1/RESAMP. Example with RESAMP 100: bin 50 gives 0 and
                // bin 75 gives 0.25.
                Model.Data.psXValue[j] = (double)(j * 1.0 / Scope.RESAMP - 0.5);
            }
            Int64 refs = -9999;
            Int64 refe = 9999;
            // The first pass records the global sample extremes and the highest (refs) and lowest
            // (refe) phase bin that holds a crossing sample.
            for (j = 0; j < lUniqueSample; j++)
            {
                if (dDataMax < pdDatain[j]) dDataMax = pdDatain[j];
                if (dDataMin > pdDatain[j]) dDataMin = pdDatain[j];
                if (pdDatain[j] < dCrossHigh && pdDatain[j] > dCrossLow)
                {
                    pos = j % Scope.RESAMP;
                    if (pos > refs) refs = pos;
                    if (pos < refe) refe = pos;
                }
            }
            // A spread of more than 48 bins is taken to mean the crossings straddle the period
            // wrap. The second pass then keeps refs as the latest crossing bin in the lower half
            // and refe as the earliest in the upper half. Example with RESAMP 100 and crossings in
            // bins 2–5 and 95–98: the first pass gives 98 and 2, the second gives refs 5 and refe
            // 95.
            if (refs - refe > 48.0)
            {
                refs = -9999;
                refe = 9999;
                for (j = 0; j < lUniqueSample; j++)
                {
                    pos = j % Scope.RESAMP;
                    if (pdDatain[j] < dCrossHigh && pdDatain[j] > dCrossLow)
                    {
                        pos = j % Scope.RESAMP;
                        if (pos > refs && pos <= Scope.RESAMP / 2) refs = pos;
                        if (pos < refe && pos >= Scope.RESAMP / 2) refe = pos;
                    }
                }
            }
            // Unwrapping puts the midpoint between the two groups. Continuing the example, refs
            // becomes 105 and lTarget is (105 + 95) / 2 = 100. The rebinning below maps that back
            // to bin RESAMP/2, and bins 98 and 2 land at 48 and 52.
            if (refs < refe) refs += Scope.RESAMP;
            lTarget = (refs + refe) / 2;
            // When the spread is under 5 bins, or no sample fell in the band so the sentinels stay
            // far apart, a fallback is used. It places the crossing at the phase whose samples,
            // strided by resamprate (equal to RESAMP), have the smallest mean squared distance
            // from dampl.
            if (Math.Abs(refs - refe) < 5 || Math.Abs(refs - refe) > 10000)
            {
                for (j = 0; j < Scope.RESAMP; j++)
                {
                    for (k = 0; k < Scope.RESAMP; k++)
                    {
                        if (k * resamprate + j < lUniqueSample)
                        {
                            rHistctrEstr[j] += (pdDatain[k * resamprate + j] - dampl) *
                                    (pdDatain[k * resamprate + j] - dampl);
                        }
                        else
                        {
                            rHistctrEstr[j] = 0;
                        }
                    }
                    // Dividing by RESAMP turns the sum into a mean over the RESAMP strided samples
                    // taken for this phase.
                    rHistctrEstr[j] /= Scope.RESAMP;
                }
                for (j = 0; j < Scope.RESAMP; j++)
                {
                    if (Math.Abs(rHistctrEstr[j]) < dCurrent)
                    {
                        dCurrent = rHistctrEstr[j];
                        lTarget = j;
                    }
                }
            }
            // lOrigin shifts every phase so lTarget lands on bin RESAMP/2 (phase 0); each shifted
            // index gets a single wrap correction back into 0..RESAMP−1.
            lOrigin = (Int64)(lTarget - Scope.RESAMP / 2.0);
            for (k = 0; k < Scope.RESAMP; k++)
            {
                pos = k - lOrigin;
                if (pos < 0) pos += Scope.RESAMP;
                else if (pos >= Scope.RESAMP) pos -= Scope.RESAMP;
                rHistctrGetr[pos] = rHistctrEstr[k];
            }
            for (j = 0; j < Scope.RESAMP; j++)
                rHistctrEstr[j] = rHistctrGetr[j];
            // Each sample is binned relative to lOrigin. Left of centre, levels above dampl feed
            // the falling trace and levels below feed the rising trace; right of centre the roles
            // swap. This follows a rising edge crossing upward through phase 0 and a falling edge
            // crossing downward. The centre bin feeds both traces with its in-transition samples
            // only.
            for (j = 0; j < lUniqueSample; j++)
            {
                pos = j % Scope.RESAMP - lOrigin;
                if (pos < 0) pos += Scope.RESAMP;
                else if (pos >= Scope.RESAMP) pos -= Scope.RESAMP;
                if (pos == Scope.RESAMP / 2)
                {
                    if (pdDatain[j] < dr07 && pdDatain[j] > dr03)
                    {
                        rHistr[pos] += pdDatain[j];
                        rHistr2[pos]++;
                        rHistw[pos] += pdDatain[j];
                        rHistw2[pos] += 1;
                    }
                }
                else if (pos < Scope.RESAMP / 2)
                {
                    if (pdDatain[j] < dr07 && pdDatain[j] > dr03)
                    {
                        if (pdDatain[j] > dampl)
                        {
                            rHistw[pos] += pdDatain[j];
                            rHistw2[pos] += 1;
                        }
                        else
                        {
                            rHistr[pos] += pdDatain[j];
                            rHistr2[pos] += 1;
                        }
                    }
                    else
                    {
                        if (pdDatain[j] > dampl)
                        {
                            rHistsw[pos] += pdDatain[j];
                            rHiststw[pos] += 1;
                        }
                        else
                        {
                            rHistsr[pos] += pdDatain[j];
                            rHiststr[pos] += 1;
                        }
                    }
                }
                else
                {
                    if (pdDatain[j] < dr07 && pdDatain[j] > dr03)
                    {
                        if (pdDatain[j] > dampl)
                        {
                            rHistr[pos] += pdDatain[j];
                            rHistr2[pos] += 1;
                        }
                        else
                        {
                            rHistw[pos] += pdDatain[j];
                            rHistw2[pos] += 1;
                        }
                    }
                    else
                    {
                        if (pdDatain[j] > dampl)
                        {
                            rHistsr[pos] += pdDatain[j];
                            rHiststr[pos] += 1;
                        }
                        else
                        {
                            rHistsw[pos] += pdDatain[j];
                            rHiststw[pos] += 1;
                        }
                    }
                }
            }
            // Each bin's mean uses only in-transition samples when their count exceeds 0.9 times
            // the out-of-band count; otherwise both groups are pooled. The falling trace follows
            // the same rule. Example: 5 in-band and 10 out-of-band samples fail 5 > 9, so the mean
            // covers all 15.
            for (j = 0; j < Scope.RESAMP; j++)
            {
                if (rHistr2[j] > 0.9 * rHiststr[j])
                {
                    if (rHistr2[j] != 0)
                        rHistr[j] /= rHistr2[j];
                    else rHistr[j] = 0;
                }
                else
                {
                    if (rHistr2[j] + rHiststr[j] != 0)
                        rHistr[j] = (rHistr[j] + rHistsr[j]) / (rHistr2[j] + rHiststr[j]);
                    else rHistr[j] = 0;
                }
                // dAveY keeps the rising-trace mean at phase 0; the threshold loops below
                // interpolate where each curve reaches it.
                if (j == Scope.RESAMP / 2)
                    dAveY = rHistr[j];
                if (rHistw2[j] > 0.9 * rHiststw[j])
                {
                    if (rHistw2[j] != 0)
                        rHistw[j] /= rHistw2[j];
                    else rHistw[j] = 0;
                }
                else
                {
                    if (rHistw2[j] + rHiststw[j] != 0)
                        rHistw[j] = (rHistw[j] + rHistsw[j]) / (rHistw2[j] + rHiststw[j]);
                    else rHistw[j] = 0;
                }
            }
            // A 16-bin moving average over offsets −8..+7, skipping empty (zero) bins and bin 0.
            // rHistr2 and rHiststr are reused as scratch for the smoothed rising and falling
            // values, and bins 0 and RESAMP−1 keep their unsmoothed means.
            double sumr = 0;
            double sumw = 0;
            double sumr2 = 0;
            double sumw2 = 0;
            double delta = 16;
            for (j = 1; j < Scope.RESAMP - 1; j++)
            {
                sumr = 0; sumw = 0; sumr2 = 0; sumw2 = 0;
                for (k = 0; k < delta; k++)
                {
                    if (j + k - (Int64)(delta / 2.0) > 0 && j + k - (Int64)(delta / 2.0) < Scope.RESAMP)
                    {
                        if (rHistr[j + k - (Int64)(delta / 2.0)] != 0)
                        {
                            sumr += rHistr[j + k - (Int64)(delta / 2.0)];
                            sumr2++;
                        }
                        if (rHistw[j + k - (Int64)(delta / 2.0)] != 0)
                        {
                            sumw += rHistw[j + k - (Int64)(delta / 2.0)];
                            sumw2++;
                        }
                    }
                }
                rHistr2[j] = (sumr2 != 0) ? sumr / sumr2 : 0;
                rHiststr[j] = (sumw2 != 0) ? sumw / sumw2 : 0;
            }
            for (j = 1; j < Scope.RESAMP - 1; j++)
            {
                rHistr[j] = rHistr2[j];
                rHistw[j] = rHiststr[j];
            }
            Int64 startpu = 0;
            Int64 endpu = Scope.RESAMP - 1;
            Int64 startd = Scope.RESAMP;
            Int64 endd = 0;
            double dx = 0.0;
            double dy = 0.0;
            long delta_p = 3;
            // This scan always ends with startpu and startd at 0 and endpu and endd at RESAMP − 1,
            // so every fit array below is RESAMP long and both fits span every bin.
            for (j = 0; j < Scope.RESAMP; j++)
            {
                pos = j;
                if (pos < 0) pos += Scope.RESAMP;
                if (pos > endpu)
                {
                    endpu = pos;
                }
                if (pos < startpu)
                {
                    startpu = pos;
                }
                if (pos >= endd)
                {
                    endd = pos;
                }
                if (pos <= startd)
                {
                    startd = pos;
                }
            }
            lnewpos = (endpu - startpu + 1);
            double[] tx = new double[lnewpos];
            double[] ty = new double[lnewpos];
            lnewpos = (endd - startd + 1);
            double[] tmy = new double[lnewpos];
            double[] tmy2 = new double[lnewpos];
            // delta_p 3 requests a cubic. p and p2 receive four coefficients, lowest power first,
            // fitted to (bin index, level) pairs.
            double[] p = new double[delta_p + 1];
            double[] p2 = new double[delta_p + 1];
            for (j = 0; j < lnewpos; j++)
            {
                tx[j] = startpu + j;
                ty[j] = rHistr[startpu + j];
            }
            for (j = 0; j < lnewpos; j++)
            {
                tmy2[j] = startd + j;
                tmy[j] = rHistw[startd + j];
            }
            lstsq(tx, ty, (Int32)lnewpos, (Int32)(delta_p), p);
            lstsq(tmy2, tmy, (Int32)(lnewpos), (Int32)delta_p, p2);
            // Each bin is replaced by its fitted value. Extremes of both fitted curves are taken
            // only where |phase| ≤ 0.8 × changelimit, that is, near the crossing.
            for (j = 0; j < Scope.RESAMP; j++)
            {
                pos = j;
                if (pos < 0) pos += Scope.RESAMP;
                dx = 0;
                for (k = 0; k <= delta_p; k++)
                    dx += Math.Pow(pos, k) * p[k];
                rHistr[pos] = (double)(dx);
                dy = 0;
                for (k = 0; k <= delta_p; k++)
                    dy += Math.Pow(pos, k) * p2[k];
                rHistw[pos] = (double)(dy);
                if (Math.Abs(Model.Data.psXValue[j]) <= changelimit * 0.8)
                {
                    if (rHistr[j] > dmaxmax)
                    {
                        dmaxmax = (double)rHistr[pos];
                    }
                    if (rHistr[j] < dminmin)
                    {
                        dminmin = (double)rHistr[pos];
                    }
                    if (rHistw[j] > dmaxmin)
                    {
                        dmaxmin = (double)rHistw[pos];
                    }
                    if (rHistw[j] < dminmax)
                    {
                        dminmax = (double)rHistw[pos];
                    }
                }
            }
            // Each curve is stretched linearly so its windowed min..max spans the full data range,
            // centred on the data midpoint. Example: data 0..1 and a rising window of 0.3..0.7
            // give dL 2.5; 0.7 maps to 1.75 − 1.25 + 0.5 = 1.0 and 0.5 stays 0.5. A flat window
            // makes the divisor zero, giving infinite or NaN levels.
            dHHH = dmaxmax - dminmin;
            dLLL = dmaxmin - dminmax;
            dL = (dDataMax - dDataMin) / dHHH;
            dH = (dDataMax - dDataMin) / dLLL;
            for (j = 0; j < Scope.RESAMP; j++)
            {
                rHistr[j] = rHistr[j] * dL - dL * (dmaxmax + dminmin) / 2.0 + (dDataMax + dDataMin) / 2.0;
                rHistw[j] = rHistw[j] * dH - dH * (dmaxmin + dminmax) / 2.0 + (dDataMax + dDataMin) / 2.0;
            }
            // lminl is the bin where the two scaled curves are closest, used as their
            // intersection. Each curve is then offset so it passes through dampl at that bin.
            double mindv = 9999999999999.0;
            long lminl = -1;
            for (j = 0; j < Scope.RESAMP; j++)
            {
                if (mindv > Math.Abs(rHistr[j] - rHistw[j]))
                {
                    mindv = Math.Abs(rHistr[j] - rHistw[j]);
                    lminl = j;
                }
            }
            double dzero = (double)dampl - rHistr[lminl];
            double doneg = (double)dampl - rHistw[lminl];
            for (j = 0; j < Scope.RESAMP; j++)
            {
                rHistr[j] -= dzero;
                rHistw[j] -= doneg;
            }
            // Slopes are backward differences per bin, and 9999 marks an unusable bin. A bin is
            // marked when it lies outside |phase| ≤ changelimit (deroy is 1), when it or its
            // neighbour has a level of exactly zero, or when the sign is wrong (a negative rise
            // slope or a positive fall slope). Bin 0 has no predecessor and is always marked.
            if(lMode==0)
            {
                for (j = 1; j < Scope.RESAMP; j++)
                {
                    if (Math.Abs(Model.Data.psXValue[j]) > (changelimit * deroy))
                        Model.Data.psRiseSlope[j] = 9999.0;
                    else if (rHistr[j] == 0 || rHistr[j - 1] == 0)
                        Model.Data.psRiseSlope[j] = 9999.0;
                    else
                        Model.Data.psRiseSlope[j] = (rHistr[j] - rHistr[j - 1]) / (Model.Data.psXValue[j] - Model.Data.psXValue[j - 1]);
                    if (Model.Data.psRiseSlope[j] < 0)
                        Model.Data.psRiseSlope[j] = 9999.0;
                    if (Math.Abs(Model.Data.psXValue[j]) > (changelimit * deroy))
                        Model.Data.psFallSlope[j] = 9999.0;
                    else if (rHistw[j] == 0 || rHistw[j - 1] == 0)
                        Model.Data.psFallSlope[j] = 9999.0;
                    else
                        Model.Data.psFallSlope[j] = (rHistw[j] - rHistw[j - 1]) / (Model.Data.psXValue[j] - Model.Data.psXValue[j - 1]);
                    if (Model.Data.psFallSlope[j] > 0)
                        Model.Data.psFallSlope[j] = 9999.0;
                }
                Model.Data.psRiseSlope[0] = 9999.0;
                Model.Data.psFallSlope[0] = 9999.0;
                // Y values take the 9999 marker wherever the slope is marked or the level is
                // exactly zero, so later loops only need to test the Y arrays.
                for (j = 0; j < Scope.RESAMP; j++)
                {
                    if ((Math.Abs(Model.Data.psRiseSlope[j] - 9999.0) <= 0) || (rHistr[j] == 0)) Model.Data.psRiseYValue[j] = 9999.0;
                    else Model.Data.psRiseYValue[j] = rHistr[j];
                    if ((Math.Abs(Model.Data.psFallSlope[j] - 9999.0) <= 0) || (rHistw[j] == 0)) Model.Data.psFallYValue[j] = 9999.0;
                    else Model.Data.psFallYValue[j] = rHistw[j];
                }
            }
            // Between two valid neighbouring bins that strictly bracket the channel threshold,
            // linear interpolation with bin j's slope gives x_j + (threshold − y_j) / slope_j.
            // Example: levels 0.4 and 0.6 at x 0.00 and 0.01 give slope 20, so threshold 0.5 gives
            // 0.01 − 0.1/20 = 0.005. dAveY is handled the same way into dTiminglen, and the last
            // bracketing pair wins.
            for (j = 1; j < Scope.RESAMP; j++)
            {
                if (Model.Data.psRiseYValue[j] != 9999.0 && Model.Data.psRiseYValue[j - 1] != 9999.0)
                {
                    if (Model.Data.psThreshold[lChannel] > Model.Data.psRiseYValue[j - 1] && Model.Data.psThreshold[lChannel] < Model.Data.psRiseYValue[j])
                        Model.Data.psRiseRefTiming = ((Model.Data.psThreshold[lChannel] - Model.Data.psRiseYValue[j])
                            / Model.Data.psRiseSlope[j]) + Model.Data.psXValue[j];
                    if (dAveY > Model.Data.psRiseYValue[j - 1] && dAveY < Model.Data.psRiseYValue[j])
                        dTiminglen = ((dAveY - Model.Data.psRiseYValue[j])
                            / Model.Data.psRiseSlope[j]) + Model.Data.psXValue[j];
                }
            }
            // The ABSOLUTE crossing type negates the reference timing; any other type measures it
            // relative to the dAveY crossing.
            if ((int)Model.Data.JitterCrossingType == Scope.ABSOLUTE)
                Model.Data.psRiseRefTiming = -1.0 * Model.Data.psRiseRefTiming;
            else Model.Data.psRiseRefTiming = Model.Data.psRiseRefTiming - 1.0 * dTiminglen;
            Model.Data.psRiseRefTiming = 0;
            // In the falling counterpart, the level must drop through the threshold (or dAveY)
            // between bins j−1 and j. If no falling pair brackets dAveY, dTiminglen keeps the
            // value from the rising loop.
            for (j = 1; j < Scope.RESAMP; j++)
            {
                if (Model.Data.psFallYValue[j] != 9999.0 && Model.Data.psFallYValue[j - 1] != 9999.0)
                {
                    if (Model.Data.psThreshold[lChannel] < Model.Data.psFallYValue[j - 1] && Model.Data.psThreshold[lChannel] > Model.Data.psFallYValue[j])
                        Model.Data.psFallRefTiming = -1 * ((Model.Data.psThreshold[lChannel] - Model.Data.psFallYValue[j])
                            / Model.Data.psFallSlope[j]) + Model.Data.psXValue[j];
                    if (dAveY < Model.Data.psFallYValue[j - 1] && dAveY > Model.Data.psFallYValue[j])
                        dTiminglen = ((dAveY - Model.Data.psFallYValue[j])
                            / Model.Data.psFallSlope[j]) + Model.Data.psXValue[j];
                }
            }
            if ((int)Model.Data.JitterCrossingType == Scope.ABSOLUTE)
                Model.Data.psFallRefTiming = -1.0 * Model.Data.psFallRefTiming;
            else Model.Data.psFallRefTiming = Model.Data.psFallRefTiming - 1.0 * dTiminglen;
            Model.Data.psFallRefTiming = 0;
            // Both reference timings were just set to zero, so Ave is 0 and the method returns
            // lTarget / RESAMP.
            Ave = (Model.Data.psRiseRefTiming + Model.Data.psFallRefTiming) / 2;
            // For each curve this records the largest and smallest valid Y and their bins; a bin
            // of −1 means no valid point was found.
            if (lMode == 0)
            {
                dmaxmax = -99999.9;
                dminmin = 99999.9;
                refs = -1;
                refe = -1;
                dmaxmin = -99999.9;
                dminmax = 99999.9;
                Int64 refsf = -1;
                Int64 refef = -1;
                for (j = 0; j < Scope.RESAMP; j++)
                {
                    if (Model.Data.psRiseYValue[j] != 9999.0 && Model.Data.psRiseYValue[j] > dmaxmax)
                    {
                        dmaxmax = Model.Data.psRiseYValue[j];
                        refs = j;
                    }
                    if (Model.Data.psRiseYValue[j] != 9999.0 && Model.Data.psRiseYValue[j] < dminmin)
                    {
                        dminmin = Model.Data.psRiseYValue[j];
                        refe = j;
                    }
                    if (Model.Data.psFallYValue[j] != 9999.0 && Model.Data.psFallYValue[j] > dmaxmin)
                    {
                        dmaxmin = Model.Data.psFallYValue[j];
                        refsf = j;
                    }
                    if (Model.Data.psFallYValue[j] != 9999.0 && Model.Data.psFallYValue[j] < dminmax)
                    {
                        dminmax = Model.Data.psFallYValue[j];
                        refef = j;
                    }
                }
                Model.Data.psRiseMaxY = dmaxmax;
                Model.Data.psRiseMinY = dminmin;
                Model.Data.psFallMaxY = dmaxmin;
                Model.Data.psFallMinY = dminmax;
                // The second pass finds the next-largest and next-smallest values that differ from
                // the extremes. The slope between each extreme and its runner-up is truncated to
                // Int64. Example: a max of 0.9 at x 0.10 and a runner-up of 0.88 at x 0.08 give
                // 0.02 / 0.02 = 1.
                double dmaxmax2 = -99999.9;
                double dminmin2 = 99999.9;
                Int64 refs2 = -1;
                Int64 refe2 = -1;
                double dmaxmin2 = -99999.9;
                double dminmax2 = 99999.9;
                Int64 refs2f = -1;
                Int64 refe2f = -1;
                for (j = 0; j < Scope.RESAMP; j++)
                {
                    if (Model.Data.psRiseYValue[j] != 9999.0 && Model.Data.psRiseYValue[j] > dmaxmax2 && dmaxmax != Model.Data.psRiseYValue[j])
                    {
                        dmaxmax2 = Model.Data.psRiseYValue[j];
                        refs2 = j;
                    }
                    if (Model.Data.psRiseYValue[j] != 9999.0 && Model.Data.psRiseYValue[j] < dminmin2 && dminmin != Model.Data.psRiseYValue[j])
                    {
                        dminmin2 = Model.Data.psRiseYValue[j];
                        refe2 = j;
                    }
                    if (Model.Data.psFallYValue[j] != 9999.0 && Model.Data.psFallYValue[j] > dmaxmin2 && dmaxmin != Model.Data.psFallYValue[j])
                    {
                        dmaxmin2 = Model.Data.psFallYValue[j];
                        refs2f = j;
                    }
                    if (Model.Data.psFallYValue[j] != 9999.0 && Model.Data.psFallYValue[j] < dminmax2 && dminmax != Model.Data.psFallYValue[j])
                    {
                        dminmax2 = Model.Data.psFallYValue[j];
                        refe2f = j;
                    }
                }
                // A slope is stored only when both bins exist, so a curve with a single distinct
                // value leaves the earlier slope in Model.Data.
                if (refs >= 0 && refs2 >= 0)
                    Model.Data.psRiseMaxSlope = (Int64)((dmaxmax - dmaxmax2) / (Model.Data.psXValue[refs] - Model.Data.psXValue[refs2]));
                if (refs >= 0)
                    Model.Data.psRiseMaxX = Model.Data.psXValue[refs];
                if (refe >= 0 && refe2 >= 0)
                    Model.Data.psRiseMinSlope = (Int64)((dminmin - dminmin2) / (Model.Data.psXValue[refe] - Model.Data.psXValue[refe2]));
                if (refe >= 0)
                    Model.Data.psRiseMinX = Model.Data.psXValue[refe];
                if (refsf >= 0 && refs2f >= 0)
                    Model.Data.psFallMaxSlope = (Int64)((dmaxmin - dmaxmin2) / (Model.Data.psXValue[refsf] - Model.Data.psXValue[refs2f]));
                if (refsf >= 0)
                    Model.Data.psFallMaxX = Model.Data.psXValue[refsf];
                if (refef >= 0 && refe2f >= 0)
                    Model.Data.psFallMinSlope = (Int64)((dminmax - dminmax2) / (Model.Data.psXValue[refef] - Model.Data.psXValue[refe2f]));
                if (refef >= 0)
                    Model.Data.psFallMinX = Model.Data.psXValue[refef];
            }
            // Continuing the wrap example, lTarget 100 with RESAMP 100 returns 1.0.
            return (((double)lTarget / (double)(Scope.RESAMP)) - Ave);
        }
        // Least-squares polynomial fit of degree m; the coefficients are written to c.
        public void lstsq(double[] x, double[] y, Int32 n, Int32 m, double[] c)
        {
            // The fit needs at least m + 1 points and a degree of at least 1. Otherwise c is left
            // as it was, which is all zeros for the fresh arrays CalcEdgeModel passes.
            if (m >= n || m < 1)
                return;
            Int32 NC, NR;       /* Normal array column and row sizes */

            Int32 i, j, k;      /* Some convenient variables */
            Int32 np;

            NC = m + 1;         /* Calculate row size of A(Normal) */
            NR = m + 2;         /* Calculate column size of A(Normal) */

            // X[i] ends up as the sum of x^(i+1), because the inner loop multiplies x by itself i
            // times. This yields the power sums up to x^(2m) that a degree-m normal matrix needs.
            np = 2 * m;

            // Allocate memory
            double[] A = new double[NC * NR * 8];
            if (A == null) return;

            double[] X = new double[NC * 2 * 8];
            if (X == null) return;

            // Get X matrix
            // Sum the powers of all X values
            for (i = 0; i < np; i++)
            {
                double xv, t;
                t = xv = 0.0;                  //Init values to avoid warnings
                double s = 0.0;
                for (j = 0; j < n; j++)
                {
                    t = xv = x[j];

                    for (k = 0; k < i; k++)
                    {
                        t *= xv;
                    }
                    s += t;
                }
                X[i] = s;
            }

            // Get Normal matrix
            A[0] = n;

            // The augmented (m+1)×(m+2) matrix is stored row-major with stride NR. Left-block
            // entry (i, j) is the sum of x^(i+j), with (0,0) already set to n.
            for (i = 0; i < NC; i++)
            {
                for (j = 0; j < NC; j++)
                {
                    if (i > 0 || j > 0)
                    {
                        A[i * NR + j] = X[i + j - 1];
                    }
                }
            }

            // Get the y values
            double yv, yt;
            yv = 0.0;
            yt = 0.0;     //Init values to avoid warnings
            // Column NC of row 0 receives the sum of y, and row i + 1 receives the sum of
            // y·x^(i+1), forming the right-hand side. Example: fitting (0,1), (1,3), (2,5) with m
            // 1 gives rows [3, 3 | 9] and [3, 5 | 13].
            double se = 0.0;
            for (i = 0; i < n; i++)
            {
                se += yv = y[i];
            }
            A[NC] = se;

            for (i = 0; i < m; i++)
            {
                se = 0.0;
                for (j = 0; j < n; j++)
                {
                    yt = yv = x[j];
                    for (k = 0; k < i; k++)
                    {

                        yt *= yv;
                    }
                    se += y[j] * yt;
                }
                A[NR * (i + 1) + NC] = se;
            }

            // Reduce to identity matrix
            for (k = 0; k < NC; k++)
            {
                // Gauss–Jordan elimination runs in place: each diagonal entry in turn is the
                // pivot, its row is divided by it, and column k is cleared from every other row.
                // Rows are never swapped, so fewer than m + 1 distinct x values yield a zero pivot
                // and infinite or NaN results. In the example the right column ends as 1 and 2.
                yv = A[NR * k + k];
                A[NR * k + k] = 1.0;
                for (j = k + 1; j < NR; j++)
                {
                    A[NR * k + j] /= yv;
                }
                for (i = 0; i < NC; i++)
                {
                    if (i != k)
                    {
                        yt = A[NR * i + k];

                        for (j = k; j < NR; j++)
                        {
                            A[NR * i + j] -= (yt * A[NR * k + j]);
                        }
                    }
                }
            }

            // Get c results
            for (i = 0; i < NC; i++)
            {
                // c[k] is the coefficient of x^k, lowest power first (y = 1 + 2x in the example),
                // matching how CalcEdgeModel evaluates the fit.
                c[i] = A[NR * i + NC];
            }

            return;
        }
        /// <summary>
        /// The caller's samples are copied before interleaving, so pdDatain is not modified.
        /// </summary>
        public void MakeCoherentBitPattern(double[] pdDatain, Int64 lDatalen, Int64 lChannel)
        {
            Int64 j;
            Int64 lMeasuredPatternlen = Model.Data.JitterParam.PrmJitTestpatternLength;
            double[] pdInterleavedData = new double[lDatalen];
            Int64[] plInterleavedIndex = new Int64[lDatalen];
            for (j = 0; j < lDatalen; j++)
            {
                pdInterleavedData[j] = pdDatain[j];
            }
            // Interleaving
            CalcInterleave(pdInterleavedData, lDatalen, 0, plInterleavedIndex);
            Int64[] plStaticOriginalBitPattern = new Int64[lDatalen];
            // Pass 1 -> Calculate Original Bit Pattern		
            CalcOriginalBitPattern(pdInterleavedData, lDatalen, ref plStaticOriginalBitPattern, lChannel);
            // psBitPattern is written for PrmJitTestpatternLength entries, with zeros where the
            // data is shorter than the pattern.
            for (j = 0; j < lMeasuredPatternlen; j++)
            {
                if (j < lDatalen)
                    Model.Data.psBitPattern[j] = (int)plStaticOriginalBitPattern[j];
                else Model.Data.psBitPattern[j] = 0;
            }
        }
        /// <summary>
        /// The reorder happens in place and uses blocks of L = PrmJitTestpatternLength entries.
        /// lDummyCounter always equals j, so index j maps within its block to (j·(D mod L + 1)) mod
        /// L, where D is psCurrentTotalDivider. Example: L 5 and D 7 give step 3, so j 0..4 map to
        /// 0, 3, 1, 4, 2. Mode 0 scatters each sample to its mapped address; any other mode gathers
        /// from it.
        /// </summary>
        public void CalcInterleave(double[] pdDatain, Int64 lDatalen, Int64 lMode, Int64[] plIndex)
        {
            Int64 lResampRate;	// Current Resampling Rate
            Int64 lMeasuredPatternlen;
            Int64 j;
            //
            Int64[] plMapAddr = new Int64[lDatalen];
            double[] pdOutputY = new double[lDatalen];
            Int64 lTmpVal1;
            Int64 lDummyCounter = 0, lDummy;
            //
            lResampRate = Model.Data.psCurrentTotalDivider;		//Obtain current resampling rate
            lMeasuredPatternlen = Model.Data.JitterParam.PrmJitTestpatternLength;
            //
            lDummy = (lResampRate % lMeasuredPatternlen);
            for (j = 0; j < lDatalen; j++)
            {
                pdOutputY[j] = 0;
                lTmpVal1 = j * lDummy + lDummyCounter;
                plMapAddr[j] = (lTmpVal1 % lMeasuredPatternlen) +
                                ((j / lMeasuredPatternlen) * lMeasuredPatternlen);
                plIndex[j] = plMapAddr[j];
                lDummyCounter++;
            }
            // If the mode in interleave
            if (lMode == 0)
            {
                // Mapped addresses at or past lDatalen, which only a final partial block can
                // produce, are skipped and leave zero in the output. If the step shares a factor
                // with L, several inputs map to one slot and the later one wins in mode 0, while
                // unmapped slots stay zero.
                for (j = 0; j < lDatalen; j++)
                {
                    if (plMapAddr[j] < lDatalen)
                        pdOutputY[plMapAddr[j]] = pdDatain[j];
                }
            }
            else // If the mode in the deinterleave
            {
                for (j = 0; j < lDatalen; j++)
                {
                    if (plMapAddr[j] < lDatalen)
                        pdOutputY[j] = pdDatain[plMapAddr[j]];
                }
            }
            // The result is copied back so the caller sees the reordered data in its own array.
            for (j = 0; j < lDatalen; j++)
            {
                pdDatain[j] = pdOutputY[j];
            }
        }
        /// <summary>
        /// A sample strictly above the channel's psThreshold gives 1, and a sample at or below it
        /// gives 0. plBitPattern must hold at least lDatalen entries.
        /// </summary>
        public void CalcOriginalBitPattern(double[] pdInputData, Int64 lDatalen, ref Int64[] plBitPattern, Int64 lChannel)
        {
            Int64 j;
            // Obtain Threshold from Decoder Parameters
            double dThreshold = Model.Data.psThreshold[lChannel];
            for (j = 0; j < lDatalen; j++)
            {
                if (pdInputData[j] > dThreshold)
                    plBitPattern[j] = 1;
                else plBitPattern[j] = 0;
            }
            return;
        }
        /// <summary>
        /// The samples are interleaved and sliced as in MakeCoherentBitPattern, and the reference
        /// psBitPattern is repeated out to lDatalen. The offset between the two patterns is then
        /// found and applied as a circular rotation into plBitPattern.
        /// </summary>
        public void CalcCoherentBitPattern(double[] pdDatain, ref Int64[] plBitPattern, Int64 lDatalen, Int64 lChannel)
        {
            Int64 j;
            Int64 lCurrIdx = 0;
            //
            Int64 lMeasuredPatternlen = Model.Data.JitterParam.PrmJitTestpatternLength;
            bool bzeroPattern = false;
            //
            if (lDatalen < lMeasuredPatternlen)
            {
                bzeroPattern = false;
            }
            else
            {
                bzeroPattern = false;
            }
            if (!bzeroPattern)
            {
                double[] pdInterleavedData = new double[lDatalen];
                Int64[] plInterleavedIndex = new Int64[lDatalen];
                Int64[] plOriginalBitPattern = new Int64[lDatalen];

                Int64[] plStdBitPattern = new Int64[lDatalen];
                Int64[] plLocalBitPattern = new Int64[lDatalen];
                //
                for (j = 0; j < lDatalen; j++)
                {
                    pdInterleavedData[j] = pdDatain[j];
                }
                // Interleaving
                CalcInterleave(pdInterleavedData, lDatalen, 0, plInterleavedIndex);
                CalcOriginalBitPattern(pdInterleavedData, lDatalen, ref plOriginalBitPattern, lChannel);
                for (j = 0; j < lDatalen; j++)
                {
                    lCurrIdx = j % lMeasuredPatternlen;
                    plLocalBitPattern[j] = plOriginalBitPattern[j];
                    plStdBitPattern[j] = Model.Data.psBitPattern[lCurrIdx];
                }
                Int64 d_tmp;
                // A whole number of pattern repeats uses the FFT correlation; otherwise the direct
                // search over L candidate shifts is used.
                if (lDatalen % lMeasuredPatternlen == 0)
                {
                    d_tmp = CalcCrossCorrelation(plStdBitPattern, plLocalBitPattern, lDatalen);		// Cross-Correlation
                }
                else                                     // lDatalen = N*lMeasuredPatternlen + M
                {
                    d_tmp = CalcIndexShiftDirect(plStdBitPattern, plLocalBitPattern, lMeasuredPatternlen, lDatalen);
                }
                // The shift becomes d mod L − L, which lies in −L..−1 for a non-negative shift.
                // For example, with L 8 a shift of 3 gives −5, and a shift of 0 or 8 gives −8.
                d_tmp = d_tmp % lMeasuredPatternlen;
                d_tmp = d_tmp - lMeasuredPatternlen;
                for (j = 0; j < lDatalen; j++)
                {
                    plInterleavedIndex[j] += d_tmp;
                }
                Int64 lTarget, lDatalast;
                // Each bit j moves to j + d_tmp with one wrap, so with −5 data bit 5 lands at
                // index 0. A single wrap is enough only when lDatalen is at least L.
                for (j = 0; j < lDatalen; j++)
                {
                    lTarget = j + d_tmp;
                    lDatalast = lDatalen;
                    if (lTarget >= lDatalast)
                    {
                        lTarget -= lDatalast;
                    }
                    else if (lTarget < 0)
                    {
                        lTarget += lDatalast;
                    }
                    plBitPattern[lTarget] = plLocalBitPattern[j];
                }
                //
            }
            else
            {
                for (j = 0; j < lDatalen; j++)
                {
                    plBitPattern[j] = 2;
                }
            }
        }
        // -- Cross correlation module.
        public static Int64 CalcCrossCorrelation(Int64[] plOriginalBitPattern, Int64[] plShiftBitPattern, Int64 lPatternlen)
        {
            Int64 lShift = 0;
            Int64 j;
            double[] pr_Re = new double[lPatternlen * 2];
            double[] pr_WkRe = new double[lPatternlen * 2];
            double[] pr_XRe = new double[lPatternlen * 2];
            double[] pr_XIm = new double[lPatternlen * 2];
            double[] pr_YRe = new double[lPatternlen * 2];
            double[] pr_YIm = new double[lPatternlen * 2];
            double[] pr_prodRe = new double[lPatternlen * 2];
            double[] pr_prodIm = new double[lPatternlen * 2];
            double[] pr_crossCorrel = new double[lPatternlen * 2];
            bool bZerosignal = false;
            for (j = 0; j < lPatternlen * 2; j++)
            {
                if (j < (lPatternlen + 1) / 2)
                {
                    pr_Re[j] = 0; pr_WkRe[j] = 0;							// zero padding
                    continue;
                }
                if (j >= lPatternlen / 2 + lPatternlen)
                {
                    pr_Re[j] = 0; pr_WkRe[j] = 0;						// zero padding
                    continue;
                }
                pr_Re[j] = plOriginalBitPattern[j - (lPatternlen + 1) / 2];
                pr_WkRe[j] = plShiftBitPattern[j - (lPatternlen + 1) / 2];
                if (pr_Re[j] != pr_WkRe[j]) bZerosignal = true;
            }
            // Inputs that are identical within the window return 0 without any transform.
            if (!bZerosignal) return 0;
            AppMngWrapper.fft(pr_Re, pr_XRe, pr_XIm, (Int32)lPatternlen * 2);		// FFT 	
            AppMngWrapper.fft(pr_WkRe, pr_YRe, pr_YIm, (Int32)lPatternlen * 2);
            // Negating the first spectrum's imaginary part conjugates it. The element-wise product
            // is then conj(X)·Y, whose inverse transform is the cross-correlation over 2N lags.
            for (j = 0; j < lPatternlen * 2; j++)
            {
                pr_XIm[j] = -1.0 * pr_XIm[j];
            }
            for (j = 0; j < lPatternlen * 2; j++)													// Element-wise multiplication
            {
                pr_prodRe[j] = pr_XRe[j] * pr_YRe[j] - pr_XIm[j] * pr_YIm[j];
                pr_prodIm[j] = pr_XIm[j] * pr_YRe[j] + pr_XRe[j] * pr_YIm[j];
            }
            AppMngWrapper.ifft(pr_prodRe, pr_prodIm, pr_crossCorrel, (Int32)lPatternlen * 2);		// IFFT
            // The shift comes from the steepest rise between adjacent correlation values, not from
            // the peak itself. The leading lags map index j to N − j − 1 and the trailing lags to
            // 2N − j. With N 8, j 0..3 give 7..4 and j 15 down to 12 give 1..4. Ties keep the
            // first hit, which favours the leading lags.
            double dmax = -99999;
            for (j = 0; j < (lPatternlen + 1) / 2; j++)                  // Find Maximum correlation value
            {
                if (pr_crossCorrel[j + 1] - pr_crossCorrel[j] > dmax)
                {
                    dmax = pr_crossCorrel[j + 1] - pr_crossCorrel[j];
                    lShift = lPatternlen - j - 1;
                }
            }
            for (j = lPatternlen * 2 - 1; j >= (lPatternlen + 1) / 2 + lPatternlen; j--)        // Find Maximum correlation value
            {
                if (pr_crossCorrel[j] - pr_crossCorrel[j - 1] > dmax)
                {
                    dmax = pr_crossCorrel[j] - pr_crossCorrel[j - 1];
                    lShift = 2 * lPatternlen - j;
                }
            }
            return lShift;
        }
        /// <summary>
        /// The shift is estimated from the first harmonic. The bin-1 phases of the two patterns,
        /// from CalcPhase, are differenced, wrapped once into [0, 2π) when negative, divided by
        /// 2π/N and rounded. Example: N 8 and a phase difference of π/2 give 2.
        /// </summary>
        public static Int64 CalcIndexShift(Int64[] plOriginalBitPattern, Int64[] plShiftBitPattern, Int64 lPatternlen)
        {
            Int64 lShift;
            double dPI = Scope.PI;
            double[] pr_x = new double[lPatternlen];
            double[] pr_WkIm = new double[lPatternlen];
            double[] pr_ImX = new double[lPatternlen];
            double[] pr_WkX = new double[lPatternlen];
            double[] pr_Y = new double[lPatternlen];
            double[] pr_ImY = new double[lPatternlen];
            double dPhaseDevX = 0;
            double dPhaseDevY = 0;
            double d_Omega0 = (double)2 * dPI / (double)lPatternlen;
            Int64 j;
            for (j = 0; j < lPatternlen; j++)		// Populate 
            {
                pr_x[j] = plOriginalBitPattern[j];
                pr_Y[j] = plShiftBitPattern[j];
            }
            AppMngWrapper.fft(pr_x, pr_ImX, pr_WkX, (Int32)lPatternlen);
            AppMngWrapper.fft(pr_Y, pr_ImY, pr_WkIm, (Int32)lPatternlen);
            dPhaseDevX = SamplingDataFunctions.CalcPhase(pr_ImX[1], pr_WkX[1]);
            dPhaseDevY = SamplingDataFunctions.CalcPhase(pr_ImY[1], pr_WkIm[1]) - dPhaseDevX;
            if (dPhaseDevY < 0) dPhaseDevY += 2.0 * dPI;
            lShift = (Int64)((double)dPhaseDevY / d_Omega0 + 0.5);
            return lShift;
        }
        /// <summary>
        /// A brute-force search for the shift j in 0..L−1 that makes the data pattern, read at k −
        /// j and wrapped once, match the reference read at k mod L. The first shift with no
        /// mismatch is returned at once. Otherwise the shift with the lowest mismatch percentage
        /// wins, and the earlier shift is kept on ties.
        /// </summary>
        public static Int64 CalcIndexShiftDirect(Int64[] plOriginalBitPattern, Int64[] plShiftBitPattern, Int64 lPatternlen, Int64 lDatalen)
        {
            Int64 lMinIdx;
            Int64 j;
            Int64 k;
            Int64 lIdxOffset, lCurrIdx, lDummyCounter;
            Int64 lSaveIdx;
            double dErrorRatio, dSaveErrorRatio;
            bool bExitFlag;

            dSaveErrorRatio = 0;
            lMinIdx = 0;
            lIdxOffset = 0;
            lSaveIdx = 0;
            bExitFlag = false;

            for (j = 0; j < lPatternlen; j++)
            {
                bExitFlag = false;
                lDummyCounter = 0;
                dErrorRatio = 0;
                // Scanning stops once mismatches pass 40% of lDatalen, so every abandoned shift
                // scores just over 40 and ranks below any fully scanned shift with fewer errors.
                // Example: with L 4 and 8 samples, 2 mismatches at shift 0 score 25, and a perfect
                // shift 1 is returned immediately.
                for (k = 0; k < lDatalen; k++)
                {
                    lCurrIdx = k % lPatternlen;
                    lIdxOffset = k - j;
                    if (lIdxOffset < 0)
                        lIdxOffset += lDatalen;
                    else if (lIdxOffset >= lDatalen)
                        lIdxOffset -= lDatalen;

                    if (plOriginalBitPattern[lCurrIdx] != plShiftBitPattern[lIdxOffset])
                    {
                        lDummyCounter++;
                        dErrorRatio = (double)lDummyCounter / (double)lDatalen * 100;
                        bExitFlag = true;
                        if (dErrorRatio > 40) break;
                    }
                }
                if (!bExitFlag)
                {
                    lMinIdx = j;
                    break;
                }
                // A saved ratio of 0 means nothing is stored yet. It cannot clash with a real
                // score, because a shift with no mismatches leaves the loop before reaching this
                // point.
                if ((dSaveErrorRatio == 0) || (dSaveErrorRatio > dErrorRatio))
                {
                    dSaveErrorRatio = dErrorRatio;
                    lSaveIdx = j;
                }
            }
            // If bExitFlag is still set, the last tried shift had mismatches, so the best saved
            // shift is returned. With L 0 the loop never runs and 0 is returned.
            if (bExitFlag) lMinIdx = lSaveIdx;
            return lMinIdx;
        }
        /// <summary>
        /// The pattern is treated as cyclic: the last bit is compared with bit 0. psSlope gets 1
        /// where a bit steps up to 1, −1 where it steps down to 0 and 9999 where it repeats the
        /// previous bit. lTransitionCount is only incremented, so the caller sets its starting
        /// value. Example: 0, 1, 1, 0 gives psSlope 9999, 1, 9999, −1 and adds 2.
        /// </summary>
        public void CalcSlopeModel(int[] pnBitPattern, Int64 lPatternlen, ref Int64 lTransitionCount)
        {
            for (Int64 i = 0; i < lPatternlen; i++)
            {
                if (i != (lPatternlen - 1))
                {
                    if (pnBitPattern[i + 1] != pnBitPattern[i])
                    {
                        lTransitionCount++;
                        if (pnBitPattern[i + 1] == 1) Model.Data.psSlope[i + 1] = 1.0;
                        else Model.Data.psSlope[i + 1] = -1.0;
                    }
                    else Model.Data.psSlope[i + 1] = 9999;
                }
                else if (i == (lPatternlen - 1))
                {
                    if (pnBitPattern[0] != pnBitPattern[i])
                    {
                        lTransitionCount++;
                        if (pnBitPattern[0] == 1) Model.Data.psSlope[0] = 1.0;
                        else Model.Data.psSlope[0] = -1.0;
                    }
                    else Model.Data.psSlope[0] = 9999;
                }
            }
        }
        /// <summary>
        /// CalcTIEData values are averaged separately over samples whose pattern slot (j mod L) is
        /// a rising or a falling edge in psSlope. The absolute rising average is returned, or 0
        /// when no rising slot exists. psSlope must already hold L slots, as CalcSlopeModel fills
        /// them.
        /// </summary>
        public double CalcPhaseDeviation(double[] pdDatain, Int64 lDatalen, Int64 lChannel)
        {
            Int64 j;
            Int64 lBitLen = 0;
            Int64 lMeasuredPatternlen = Model.Data.JitterParam.PrmJitTestpatternLength;
            double dFallPhSum = 0;
            double dRisePhSum = 0;
            Int64 lCount = 0;
            Int64 lRiseCount = 0;
            Int64 lFallCount = 0;
            double[] pdDataTie = new double[lDatalen];
            Int64[] plStdBitPattern = new Int64[lDatalen];
            Int64[] plLocalBitPattern = new Int64[lDatalen];
            double[] pdDataTmp = new double[lDatalen];
            Int64[] plBitPattern0 = new Int64[lDatalen];
            CalcTIEData(pdDatain, pdDataTie, plLocalBitPattern, lDatalen, lChannel, pdDataTmp, plBitPattern0);

            for (j = 0; j < lMeasuredPatternlen && j < lDatalen; j++)
            {
                plStdBitPattern[j] = Model.Data.psBitPattern[j];
                if (plStdBitPattern[j] != plLocalBitPattern[j]) lCount++;
            }
            // The exact comparisons with 1.0 and −1.0 match the markers CalcSlopeModel writes, and
            // slots marked 9999 are left out of both sums.
            for (j = 0; j < lDatalen; j++)
            {
                lBitLen = j % lMeasuredPatternlen;
                if (Model.Data.psSlope[lBitLen] == 1.0)
                {
                    dRisePhSum += (double)pdDataTie[j];
                    lRiseCount++;
                }
                else if (Model.Data.psSlope[lBitLen] == (-1.0))
                {
                    dFallPhSum += (double)pdDataTie[j];
                    lFallCount++;
                }
            }
            if (lRiseCount != 0) dRisePhSum /= (double)lRiseCount;
            else dRisePhSum = 0.0;
            if (lFallCount != 0) dFallPhSum /= (double)lFallCount;
            else dFallPhSum = 0.0;
            return Math.Abs(dRisePhSum);
        }
    }
}
