/*
 * Measurement helpers for the scope: TIE samples are filtered and mapped to a folded time axis for
 * the DDPWS histogram, a measured total-jitter histogram is rebinned next to a dual-Gaussian
 * estimate for the jitter graphs, and auto-scale values come from either a pixel hit buffer or an
 * averaged trace. Result labels for amplitude/time measurements are refreshed, and pattern-search
 * jitter results are finalized. All methods share state through presenter.Model.Data, which also
 * supplies MeasurementLock and AmplitudeTimeMeasurementListLock to serialize access. Several
 * methods also persist values there, such as per-channel jitter accumulators and auto-scale
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

namespace ApplicationWaveForm
{
    static partial class MeasurementFunctions
    {
        /// <summary>
        /// Accepts only TIE samples inside the channel's [psNthreshold, psPthreshold] window and
        /// rebuilds two outputs from their positions rather than their values. The first is a
        /// full-length array in which rejected slots hold the mean of the accepted values, and it
        /// is passed on to CalcDDPWSHistogram. The second is a compact list in pdReCalcTie that is
        /// clamped against the running per-channel min/max. llJitSample returns the accepted count,
        /// so pdReCalcTie must have room for that many entries.
        /// </summary>
        private static void ReCalcTimeAxis(double[] pdTie, long lDatalen, double[] pdReCalcTie, ref long llJitSample, long lChannel, ScopePresenter presenter)
        {
            int i, j;
            double dTimeTie;
            double psTjmax = 0;
            double psTjmin = 9999;
            // griData collects the indices of accepted samples in order, so only its first j
            // entries are meaningful.
            long[] griData = new long[lDatalen];
            double[] reCalcTieData = new double[lDatalen];

            double dStep;
            double dAverage = 0;
            long lcount = 0;

            j = 0;

            // The index is scaled onto 0..2 and later folded into 0..1. With lDatalen=8 the step
            // is 0.25, so i=5 gives 1.25, which folds to 0.25, and i=4 gives exactly 1.0, which is
            // not folded.
            dStep = (double)2 / lDatalen;

            psTjmax = 0;
            psTjmin = 9999;

            for (i = 0; i < lDatalen; i++)
            {
                // Both threshold bounds are inclusive.
                if ((pdTie[i] <= presenter.Model.Data.psPthreshold[lChannel]) && (pdTie[i] >= presenter.Model.Data.psNthreshold[lChannel]))
                {
                    griData[j] = (long)i;

                    j++;
                    reCalcTieData[i] = pdTie[i];
                    // The stored value depends only on the index i, using the fold described
                    // above.
                    reCalcTieData[i] = (double)i * dStep;
                    if (reCalcTieData[i] > (double)1)
                    {
                        reCalcTieData[i]--;
                    }
                    dAverage += reCalcTieData[i];
                    lcount++;
                }
                else
                {
                    // Rejected slots are marked with 0 here and then overwritten with the mean in
                    // the second pass. Any accepted entry that is exactly 0, such as index 0, is
                    // also replaced.
                    reCalcTieData[i] = 0;
                }
            }

            // When no sample passes the window, the mean is forced to 0 to avoid dividing by zero,
            // so every slot stays 0.
            if (lcount != 0)
            {
                dAverage = dAverage / lcount;
            }
            else
            {
                dAverage = 0;
            }

            for (i = 0; i < lDatalen; i++)
            {
                if (reCalcTieData[i] == 0)
                {
                    reCalcTieData[i] = dAverage;
                }
            }

            // Only the first llJitSample entries of griData, and of pdReCalcTie, are filled below.
            llJitSample = j;

            j = 0;
            for (i = 0; i < llJitSample; i++)
            {
                // This recomputes the same folded position from the stored index, giving one entry
                // per accepted sample.
                dTimeTie = (double)griData[i] * 2 / lDatalen;

                if (dTimeTie > 1)
                {
                    dTimeTie--;
                }

                // For the first 10 measurements the position is stored unfiltered. After that,
                // values within 0.040 of the accumulated range are kept as they are, and values
                // beyond it are pinned 0.05 outside the range.
                if (presenter.Model.Data.psMestimes < 10)
                {
                    pdReCalcTie[j] = dTimeTie;
                }
                else if ((dTimeTie <= presenter.Model.Data.psTjAccumMax[lChannel] + 0.040) && (dTimeTie >= presenter.Model.Data.psTjAccumMin[lChannel] - 0.040))
                {
                    pdReCalcTie[j] = dTimeTie;
                }

                else if (dTimeTie > presenter.Model.Data.psTjAccumMax[lChannel])
                {
                    dTimeTie = presenter.Model.Data.psTjAccumMax[lChannel] + (0.0500);
                    pdReCalcTie[j] = dTimeTie;
                }
                else if (dTimeTie < presenter.Model.Data.psTjAccumMin[lChannel])
                {
                    dTimeTie = presenter.Model.Data.psTjAccumMin[lChannel] - (0.0500);
                    pdReCalcTie[j] = dTimeTie;
                }

                if (dTimeTie < psTjmin)
                {
                    psTjmin = dTimeTie;
                }
                if (psTjmax < dTimeTie)
                {
                    psTjmax = dTimeTie;
                }

                // The accumulators only widen and are never reset here; any reset must happen
                // outside this method.
                if (dTimeTie > presenter.Model.Data.psTjAccumMax[lChannel])
                {
                    presenter.Model.Data.psTjAccumMax[lChannel] = dTimeTie;
                }
                if (dTimeTie < presenter.Model.Data.psTjAccumMin[lChannel])
                {
                    presenter.Model.Data.psTjAccumMin[lChannel] = dTimeTie;
                }

                j++;
            }

            // The published per-channel TJ min/max are the accumulated values, not the extremes of
            // this call.
            presenter.Model.Data.psTjmax[lChannel] = presenter.Model.Data.psTjAccumMax[lChannel];
            presenter.Model.Data.psTjmin[lChannel] = presenter.Model.Data.psTjAccumMin[lChannel];

            // The histogram receives the full-length reCalcTieData, with rejected slots holding
            // the mean, not the compacted pdReCalcTie.
            CalcDDPWSHistogram(reCalcTieData, lDatalen, ref llJitSample, lChannel, presenter);
        }

        /// <summary>
        /// Turns a 1000-bin measured TJ histogram into 100 display bins over a window symmetric
        /// about bin 500. Alongside it, an estimate is built from two Gaussians with sigma dRjrms
        /// centered at dDjleft and dDjright, and the bins containing the two DJ positions are
        /// marked. Measured bins are normalized by llTjmessamples and the estimate by its own sum.
        /// The result is handed to the graph control chosen by lChannel.
        /// </summary>
        private static void CreateTjpdfGraph(long[] pllMesTjPdf, double dRjrms, double dDjleft, double dDjright, long llTjmessamples, long llTotalSamples, long lChannel, ScopePresenter presenter)
        {
            int i, j;
            long llDataMin, llDataMax;
            double dblEstHistMax, dblEstHistMin;
            double dblTmpPos, dblTmpStep;
            double dblBinPos;
            double dblEstimateSampleHit;
            double dblEstEtaSum;
            long llLlDataPos;

            long lbln_dj_flag;
            long lbln_dj_flag2;

            long llTmpMin;
            long llTmpMax;

            llDataMin = 1000;
            llDataMax = 0;

            dblEstimateSampleHit = 0;
            dblEstEtaSum = 0;
            dblTmpStep = 1;
            dblTmpPos = 0;
            dblBinPos = 0;
            llLlDataPos = 0;
            lbln_dj_flag = 0;
            lbln_dj_flag2 = 0;

            llTmpMin = 0;
            llTmpMax = 0;

            // The display resolution is fixed at 100 bins. The BlockCopy byte counts below (8 *
            // 100) depend on it.
            long pp_llNDataTbl = 100;
            double[] pp_dblNPdfTbl = new double[pp_llNDataTbl];
            double[] pp_dblNEstTbl = new double[pp_llNDataTbl];
            double[] pp_dblDjTbl = new double[pp_llNDataTbl];

            for (i = 0; i < pp_llNDataTbl; i++)
            {
                pp_dblNPdfTbl[i] = 0;
                pp_dblNEstTbl[i] = 0;
                pp_dblDjTbl[i] = 0;
            }

            // The histogram must have at least 1000 entries. Bin 500 stands for zero, and each bin
            // is one thousandth of the unit used by dDjleft, dDjright and dRjrms.
            for (i = 0; i < 1000; i++)
            {
                if (pllMesTjPdf[i] != 0)
                {
                    if (i < llDataMin)
                    {
                        llDataMin = i;
                    }
                    if (i > llDataMax)
                    {
                        llDataMax = i;
                    }
                }
            }

            // These values are now relative to the zero bin. If every bin is empty, the untouched
            // starting values turn into min 500 and max -500.
            llDataMin -= 500;
            llDataMax -= 500;

            // These are the left and right extents of the model, each 3 sigma beyond its DJ peak,
            // in bin units. The left extent is held in dblEstHistMax and the right one in
            // dblEstHistMin.
            dblEstHistMax = (double)((dDjleft - (3 * dRjrms)) * 1000);
            dblEstHistMin = (double)((dDjright + (3 * dRjrms)) * 1000);

            if (llDataMax > (long)dblEstHistMin)
            {
                llTmpMax = llDataMax;
            }
            else
            {
                llTmpMax = (long)dblEstHistMin;
            }

            // The left side keeps whichever candidate lies farther from zero, comparing
            // magnitudes.
            if (System.Math.Abs(llDataMin) > System.Math.Abs((long)dblEstHistMax))
            {
                llTmpMin = llDataMin;
            }
            else
            {
                llTmpMin = (long)dblEstHistMax;
            }

            // The wider side is scaled by 1.2 and mirrored. Example: right extent 40 and left -35
            // give ±48, then 452..548 after re-centering. That span of 96 falls into the fixed
            // 450..550 branch below.
            if (llTmpMax > System.Math.Abs(llTmpMin))
            {
                llTmpMax = (long)(llTmpMax * 1.2);
                llTmpMin = -1L * llTmpMax;
            }
            else
            {
                llTmpMin = (long)(llTmpMin * 1.2);
                llTmpMax = -1L * llTmpMin;
            }

            llTmpMax += 500;
            llTmpMin += 500;


            // The window span selects a strategy: above 1000 the bins are summed over clipped
            // source ranges, above 100 the bins are fractional with split edges, and otherwise 100
            // source bins are copied one to one.
            if ((llTmpMax - llTmpMin) > 1000)
            {
                dblTmpStep = (double)(((double)llTmpMax - (double)llTmpMin) / pp_llNDataTbl);
                dblTmpPos = (double)((llTmpMin - 500d) / 1000d);

                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    // dblBinPos is a running fractional edge. Each display bin sums the source
                    // bins from the previous truncated edge up to the new one, so no source bin is
                    // counted twice.
                    dblBinPos += dblTmpStep;

                    for (i = 0; i < (long)dblBinPos - llLlDataPos; i++)
                    {
                        // The window extends past 0..999 in this branch, so source indices outside
                        // the histogram are skipped.
                        if ((i + llLlDataPos + llTmpMin < 1000) && (i + llLlDataPos + llTmpMin >= 0))
                        {
                            pp_dblNPdfTbl[j] += pllMesTjPdf[i + llLlDataPos + llTmpMin];
                        }
                        // The bin containing either DJ position, converted to a source index as
                        // value*1000+500, is flagged so the graph can mark it.
                        if ((i + llLlDataPos + llTmpMin == (long)(dDjleft * 1000) + 500) || (i + llLlDataPos + llTmpMin == (long)(dDjright * 1000) + 500))
                        {
                            pp_dblDjTbl[j] = 1d;
                        }
                    }

                    llLlDataPos = (long)dblBinPos;

                    // The sum of two unnormalized Gaussians is evaluated at dblTmpPos, which is in
                    // the same unit as the DJ values.
                    pp_dblNEstTbl[j] = System.Math.Exp(-1 * (dblTmpPos - dDjleft) * (dblTmpPos - dDjleft) / (2 * dRjrms * dRjrms) ) +
                        System.Math.Exp(-1 * (dblTmpPos - dDjright) * (dblTmpPos - dDjright) / (2 * dRjrms * dRjrms) );

                    dblEstEtaSum += pp_dblNEstTbl[j];

                    // One display bin spans (span/100) source bins, which is (span/100)/1000 in
                    // value units, hence the division by 100000.
                    dblTmpPos += (double)(((double)llTmpMax - (double)llTmpMin) / 100000.0d);
                }

                // This guard keeps the normalization below from dividing by zero when every
                // Gaussian term underflows to 0.
                if (dblEstEtaSum == 0)
                {
                    dblEstEtaSum = 1;
                }
                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    // Measured bins become fractions of llTjmessamples, and the estimate is scaled
                    // so its 100 bins sum to 1.
                    pp_dblNPdfTbl[j] = (double)(pp_dblNPdfTbl[j] / (double)llTjmessamples);
                    pp_dblNEstTbl[j] = (double)(pp_dblNEstTbl[j] / dblEstEtaSum);
                }
            }
            else if ((llTmpMax - llTmpMin) > 100)
            {
                dblTmpStep = (double)(((double)llTmpMax - (double)llTmpMin) / pp_llNDataTbl);
                dblTmpPos = (double)((llTmpMin - 500d) / 1000d);

                // Example with step 2.5 starting at m: bin 0 takes m and m+1 fully and m+2 at
                // weight 0.5. Bin 1 starts at m+2.5 and takes m+2 at weight 0.5 again, so a source
                // bin on a boundary is split between its neighbors.
                dblBinPos = llTmpMin;
                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    // In this branch dblEstEtaSum is reused as the per-bin measured sum, and the
                    // estimate total is kept in dblEstimateSampleHit instead.
                    dblEstEtaSum = 0;

                    for (i = (int)dblBinPos; i < (long)(dblBinPos + dblTmpStep + 0.9); i++)
                    {
                        if (i == (long)dblBinPos)
                        {
                            dblEstEtaSum += pllMesTjPdf[i] * (1 - (dblBinPos - i));
                        }
                        else if (i == (long)(dblBinPos + dblTmpStep))
                        {
                            dblEstEtaSum += pllMesTjPdf[i] * (dblBinPos + dblTmpStep - i);
                        }
                        else
                        {
                            dblEstEtaSum += pllMesTjPdf[i];
                        }

                        // The flags ensure each DJ position is marked only once, even though
                        // boundary source bins are visited by two display bins.
                        if (i == (long)((dDjleft * 1000d) + 500d) && (lbln_dj_flag == 0))
                        {
                            pp_dblDjTbl[j] = 1d;
                            lbln_dj_flag = 1;
                        }
                        else if (i == (long)((dDjright * 1000d) + 500d) && (lbln_dj_flag2 == 0))
                        {
                            pp_dblDjTbl[j] = 1d;
                            lbln_dj_flag2 = 1;
                        }
                    }

                    dblBinPos += dblTmpStep;
                    pp_dblNPdfTbl[j] = dblEstEtaSum;

                    pp_dblNEstTbl[j] = System.Math.Exp(-1 * (dblTmpPos - dDjleft) * (dblTmpPos - dDjleft) / (2 * dRjrms * dRjrms) ) +
                        System.Math.Exp(-1 * (dblTmpPos - dDjright) * (dblTmpPos - dDjright) / (2 * dRjrms * dRjrms) );

                    dblEstimateSampleHit += pp_dblNEstTbl[j];

                    dblTmpPos += (double)(((double)llTmpMax - (double)llTmpMin)/ 100000.0d);

                }

                if (dblEstimateSampleHit == 0)
                {
                    dblEstimateSampleHit = 1;
                }
                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    pp_dblNPdfTbl[j] = (double)(pp_dblNPdfTbl[j] / (double)llTjmessamples);
                    pp_dblNEstTbl[j] = (double)(pp_dblNEstTbl[j] / dblEstimateSampleHit);
                }
            }
            else
            {
                // A small span uses a fixed window of bins 450..550, one source bin per display
                // bin, with positions stepping 0.001 from -0.05.
                dblEstEtaSum = 0;

                llTmpMax = 550;
                llTmpMin = 450;

                dblTmpPos = (double)((llTmpMin - 500) / 1000d);

                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    pp_dblNPdfTbl[j] = pllMesTjPdf[j + llTmpMin];

                    pp_dblNEstTbl[j] = System.Math.Exp(-1 * (dblTmpPos - dDjleft) * (dblTmpPos - dDjleft) / (2 * dRjrms * dRjrms) ) +
                        System.Math.Exp(-1 * (dblTmpPos - dDjright) * (dblTmpPos - dDjright) / (2 * dRjrms * dRjrms) );

                    dblEstEtaSum += pp_dblNEstTbl[j];

                    dblTmpPos += 0.001d;
                    if ((j + llTmpMin == (long)(dDjleft * 1000) + 500) || (j + llTmpMin == (long)(dDjright * 1000) + 500))
                    {
                        pp_dblDjTbl[j] = 1d;
                    }

                }

                if (dblEstEtaSum == 0)
                {
                    dblEstEtaSum = 1;
                }
                for (j = 0; j < pp_llNDataTbl; j++)
                {
                    pp_dblNPdfTbl[j] = (double)(pp_dblNPdfTbl[j] / (double)llTjmessamples);
                    pp_dblNEstTbl[j] = (double)(pp_dblNEstTbl[j] / dblEstEtaSum);

                }
            }

            // All three entries get identical copies of the same tables and window limits.
            TjEstimateHistogramData[] graphDataList = new TjEstimateHistogramData[3];

            for (int k = 0; k < graphDataList.Length; k++)
            {
                graphDataList[k] = new TjEstimateHistogramData();
                graphDataList[k].lSampleLen = pp_llNDataTbl;
                graphDataList[k].llSamples = llTjmessamples;
                // The window limits are converted back from bin index to value units, for example
                // 548 → 0.048.
                graphDataList[k].dJitterMax = (double)((llTmpMax - 500) / 1000d);
                graphDataList[k].dJitterMin = (double)((llTmpMin - 500) / 1000d);

                graphDataList[k].dMeasureSampleHit = new double[pp_llNDataTbl];
                // BlockCopy counts bytes, so 8 * 100 copies 100 doubles, and 8 * 1000 below copies
                // the 1000 raw long bins.
                Buffer.BlockCopy(pp_dblNPdfTbl, 0, graphDataList[k].dMeasureSampleHit, 0, 8 * 100);

                graphDataList[k].dEstimateSampleHit = new double[pp_llNDataTbl];
                Buffer.BlockCopy(pp_dblNEstTbl, 0, graphDataList[k].dEstimateSampleHit, 0, 8 * 100);

                graphDataList[k].dEstimateDjHit = new double[pp_llNDataTbl];
                Buffer.BlockCopy(pp_dblDjTbl, 0, graphDataList[k].dEstimateDjHit, 0, 8 * 100);

                graphDataList[k].lMeasureSampleHit = new long[1000];
                Buffer.BlockCopy(pllMesTjPdf, 0, graphDataList[k].lMeasureSampleHit, 0, 8 * 1000);
            }

            // Channels 0 to 3 map to graph table entries 2, 3, 12 and 13. For any other channel
            // value the data is built but no graph is updated.
            if (lChannel == 0)
            {
                presenter.Model.Data.JitterGraphTbl[2].GraphControl.MakeGraphData(graphDataList);
            }
            else if (lChannel == 1)
            {
                presenter.Model.Data.JitterGraphTbl[3].GraphControl.MakeGraphData(graphDataList);
            }
            else if (lChannel == 2)
            {
                presenter.Model.Data.JitterGraphTbl[12].GraphControl.MakeGraphData(graphDataList);
            }
            else if (lChannel == 3)
            {
                presenter.Model.Data.JitterGraphTbl[13].GraphControl.MakeGraphData(graphDataList);

            }

        }
        #region extension Pam4LevelExtension
        /// <summary>
        /// Only Three maps to Upper. Two, One and Zero map to Lower, and any other value throws
        /// NotSupportedException.
        /// </summary>
        internal static MeasureAreaPosition GetUpperEyePosition(this Scope.PAM4Level level)
        {
            switch (level)
            {
                case Scope.PAM4Level.Three:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.Two:
                    return MeasureAreaPosition.Lower;
                case Scope.PAM4Level.One:
                    return MeasureAreaPosition.Lower;
                case Scope.PAM4Level.Zero:
                    return MeasureAreaPosition.Lower;
                default:
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Three and Two map to Upper, One and Zero map to Lower, and any other value throws.
        /// </summary>
        internal static MeasureAreaPosition GetMiddleEyePosition(this Scope.PAM4Level level)
        {
            switch (level)
            {
                case Scope.PAM4Level.Three:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.Two:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.One:
                    return MeasureAreaPosition.Lower;
                case Scope.PAM4Level.Zero:
                    return MeasureAreaPosition.Lower;
                default:
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Three, Two and One map to Upper, only Zero maps to Lower, and any other value throws.
        /// </summary>
        internal static MeasureAreaPosition GetLowerEyePosition(this Scope.PAM4Level level)
        {
            switch (level)
            {
                case Scope.PAM4Level.Three:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.Two:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.One:
                    return MeasureAreaPosition.Upper;
                case Scope.PAM4Level.Zero:
                    return MeasureAreaPosition.Lower;
                default:
                    throw new System.NotSupportedException();
            }
        }
        #endregion

        #region MeasurementLevelFunction
        /// <summary>
        /// Returns the level unchanged unless the channel is optical and its wavelength passes
        /// IsSMF1310nm1550nm, the 60 GHz scope is not installed, and the correction parameter is
        /// non-zero. Only then is the polynomial overload applied with the channel's external
        /// attenuation gain.
        /// </summary>
        internal static double CalculateCorrectedLevel(double level, ScopeModel model, Scope.Channel channel)
        {
            double extGain = model.Data[channel].ExternalAttenuationGain;
            bool bIsOptical = model.Data[channel].IsOptical;
            bool isSMF1310nm1550nm = model.Data[channel].Wavelength.IsSMF1310nm1550nm();
            bool bScope60GHzInstalled = model.Data.Scope60GHzInstalled;
            // Convert.ToInt32(false) is 0, so this flag is true when the parameter value is 0, and
            // in that case the level is returned uncorrected.
            bool bLinearityAnnex120DPowerCorrectionEnable = model.Data.GetParameter(ScopeParameterID.LinearityAnnex120DPowerCorrectionEnable).GetValue() == Convert.ToInt32(false);

            if (bIsOptical == false
                || isSMF1310nm1550nm == false
                || bScope60GHzInstalled == true
                || bLinearityAnnex120DPowerCorrectionEnable == true )
            {
                return level;
            }
            return MeasurementFunctions.CalculateCorrectedLevel(level, extGain);
        }
        
        /// <summary>
        /// Removes the external gain, applies a fourth-order polynomial, and restores the gain.
        /// Example with gain 1 and level 100: 0.00128 - 0.04151 - 0.07716 + 99.0127 + 0.35373 ≈
        /// 99.249.
        /// </summary>
        internal static double CalculateCorrectedLevel(double level, double externalAttGain)
        {
			double levelVpp = level / externalAttGain;
			levelVpp = 1.28094E-11 * Math.Pow(levelVpp, 4) - 4.1507E-8 * Math.Pow(levelVpp, 3) - 7.71585E-6 * Math.Pow(levelVpp, 2) + 0.990127 * Math.Pow(levelVpp, 1) + 0.353733;
			levelVpp *= externalAttGain;

            return levelVpp;
        }
        #endregion

        /// <summary>
        /// Rescales the channel-math vertical axis from a pixel hit buffer. It takes the mean level
        /// and the per-pixel level histogram from CalcMeanModeHistogram, finds the outermost
        /// occupied pixels, and sets ChannelMathScale and ChannelMathOffset on the model.
        /// </summary>
        internal static void CalculateAutoScaleChannelMathYScale(int[,] PixelDBBuffer, ScopeModel model)
        {
            int length = PixelDBBuffer.GetLength(0);
            int HorizontalLength = PixelDBBuffer.GetLength(1);

            double average;
            int center;
            long[] levelArray = new long[HorizontalLength];

            long levelArrayElementCount = 0;
            CalcMeanModeHistogram(
                PixelDBBuffer,
                0,
                0,
                HorizontalLength,
                length,
                WindowDirections.HorizontalWindow,
                out average,
                out center,
                ref levelArray,
                ref levelArrayElementCount);

            double originalScale = model.ChannelMathScale;
            double originalOffset = model.ChannelMathOffset;
            // This is the value per pixel across the current 10-division span. Example: scale 100
            // over 500 pixels gives 2.
            double scalePixelRatio = originalScale * 10 / HorizontalLength;

            int minPixel = -1;
            int maxPixel = HorizontalLength;

            // Both scans skip index 0. If nothing is occupied, the extremes stay at -1 and
            // HorizontalLength.
            for (int i = 1; i < HorizontalLength; i++)
            {
                if (levelArray[i] > 0)
                {
                    minPixel = i;
                    break;
                }
            }

            for (int i = HorizontalLength - 1; i >= 1; i--)
            {
                if (levelArray[i] > 0)
                {
                    maxPixel = i;
                    break;
                }
            }

            // The wider side of the mean is chosen so that it fills 2.8 divisions. Example: ratio
            // 2, min 100, max 300, mean 180 gives the larger side 120 and a scale of 120*2/2.8 ≈
            // 85.7.
            if (average - minPixel > maxPixel - average)
            {
                model.ChannelMathScale = (average - minPixel) * scalePixelRatio / 2.8;
            }
            else
            {
                model.ChannelMathScale = (maxPixel - average) * scalePixelRatio / 2.8;
            }

            // The occupied band's midpoint is moved to the screen center. For the example above,
            // (250 - 200) * 2 = 100.
            model.ChannelMathOffset = (HorizontalLength / 2.0d - (maxPixel + minPixel) / 2.0d) * scalePixelRatio;
        }

        /// <summary>
        /// Derives vertical scale and offset from the rows where cumulative hits cross 1% of the
        /// total. It also derives a horizontal delay from the largest low-hit gap in a narrow band
        /// around the vertical center, all under MeasurementLock.
        /// </summary>
        internal static AutoScaleResult CalculateAutoScale(int[,] PixelDBBuffer, ScopePresenter presenter, Scope.Channel channel)
        {
            AutoScaleResult result = new AutoScaleResult();

            lock (presenter.Model.Data.MeasurementLock)
            {
                int length = PixelDBBuffer.GetLength(0);
                int HorizontalLength = PixelDBBuffer.GetLength(1);

                int HorizontalCenterPosition = HorizontalLength / 2;
                int VerticalCenterPosition = length / 2;

                // In AutoDetect mode, a crossing point is located and PAM levels are computed
                // before the main scaling.
                if (presenter.Model.Data[channel].SignalType == Scope.SignalType.AutoDetect)
                {
                    int XingPointPixel;

                    int TimeOffset;
                    int StartSamplePoint;

                    ComputeXlingPoint(PixelDBBuffer, HorizontalLength, length, length / 2, HorizontalLength / 2, true, out XingPointPixel);

                    TimeOffset = (int)(1000d * (XingPointPixel - VerticalCenterPosition / 2) / VerticalCenterPosition);

                    if (XingPointPixel > length / 2)
                    {
                        StartSamplePoint = XingPointPixel - length / 2;
                    }
                    else
                    {
                        StartSamplePoint = XingPointPixel;
                    }

                    int[] TempLevel = new int[4];
                    CalcPAMLevel(PixelDBBuffer, StartSamplePoint, (int)(HorizontalLength * 0.5), (int)(length * 0.25), (int)(length * 0.05), out TempLevel, false);
                }

                // Channel Scale is stored in thousandths. yScale below is converted back with
                // ×1000.
                double targetScale = presenter.Model.Data[channel].Scale / 1000.0d;
                double targetOffset = presenter.Model.Data[channel].ScaleOffset;

                // The screen spans 10 divisions centered on the offset, so pixel 0 lies 5
                // divisions above it.
                double pixelTopValue = targetScale * 5 + targetOffset;
                double pixelWidthYAxis = targetScale * 5 * 2;

                double PixelPerValue = pixelWidthYAxis / HorizontalLength;

                int[][] dbBuffer = ArrayFunction.ConvertToJaggedArray(PixelDBBuffer);
                int pixelSum = dbBuffer.Select<int[], int>(array => array.Sum()).Sum();

                // The 1% threshold (integer division) is used by the top and bottom index
                // searches.
                int samplePixel = pixelSum / 100;
                int topIndex = CalculateTopYIndex(dbBuffer, samplePixel);
                int bottomIndex = GetBottomIndex(dbBuffer, samplePixel);

                // The index is mapped to a value as top minus index/H of the span. Example: scale
                // 0.2, offset 0, H=500 → top 1, span 2, so index 100 → 0.6.
                double measureTopPosition        = -((double)(topIndex) / (double)HorizontalLength * pixelWidthYAxis - pixelTopValue);
                double measureBottomPosition = -((double)(bottomIndex) / (double)HorizontalLength * pixelWidthYAxis - pixelTopValue);

                // The measured amplitude is spread over PAM4AutoScaleAmplitudeBaseCell divisions
                // on each side of the new offset, which is the midpoint of top and bottom.
                targetScale = (measureTopPosition - measureBottomPosition) / (presenter.Model.Data.PAM4AutoScaleAmplitudeBaseCell * 2);
                targetOffset = (measureTopPosition + measureBottomPosition) / 2;


                // The number of time rows used for the histogram is length divided by BitScale,
                // rounded.
                int lHitNum_Y = (int)((double)length / (double)presenter.Model.Data.BitScale + 0.5);

                int[] lHistgramData2 = new int[lHitNum_Y];

                int lData;

                int uiPHITBERThresholdCount = (int)(pixelSum * 0.05);
                int lDataMax = GetTopLevelIndex(dbBuffer, uiPHITBERThresholdCount);
                int lDataMin = GetBottomLevelIndex(dbBuffer, uiPHITBERThresholdCount);

                // The band covers one sixth of the 5%-threshold span, centered between the two
                // levels. Example: 100 and 400 give a half-width of 25, so columns 225..275.
                int HistgramWidth = (lDataMin - lDataMax) / 6 / 2;

                int CenterV = (lDataMin + lDataMax) / 2;
                int VerticalMin = CenterV - HistgramWidth;
                int VerticalMax = CenterV + HistgramWidth;

                for (int lSampleY = 0; lSampleY < lHistgramData2.Length; lSampleY++)
                {
                    for (int VLoop = VerticalMin; VLoop <= VerticalMax; VLoop++)
                    {
                        lHistgramData2[lSampleY] += PixelDBBuffer[lSampleY, VLoop];
                    }

                }

                // The histogram is smoothed with a window of 15 before the gap search, so
                // single-row noise does not split a gap.
                lHistgramData2 = CalcurateMovingAverage(lHistgramData2, 15);

                var range = lHistgramData2.OrderBy(a => a);

                // The gap threshold is the ceiling of the mean of the lowest 60% of smoothed
                // values.
                int GapLevel = (int)Math.Ceiling(range.Take(lHistgramData2.Length * 6 / 10).Average());
                int FirstZ = CalculateMaxGapCenterIndex(lHistgramData2, GapLevel);

                // sampling point -> ps
                lData = (int)((1.0d / lHitNum_Y) * FirstZ * 1000);
                // The gap center becomes a fraction of the row count in thousandths, and values
                // past 1000 wrap back by one full span. Example: FirstZ 300 of 400 rows gives 750.
                if (lData > 1000)
                {
                    lData -= 1000;
                }

                result.yScale = (uint)(targetScale * 1000);
                result.yOffset = (int)(targetOffset);
                result.TimeOffset = lData / 1000.0;
                double EyeShift = result.TimeOffset;
                // The shift is folded into (-0.5, 0.5], so 0.75 becomes -0.25. That value is
                // converted to picoseconds and negated into Delay.
                if (EyeShift > 500.0d / 1000)
                {
                    EyeShift--;
                }
                double shiftDelay = presenter.Model.Data.ConvertToPS(EyeShift);

                result.Delay = shiftDelay * -1;


            }
            return result;
        }

        /// <summary>
        /// FastAutoScaleⅡ
        /// </summary>
        /// <param name="uiSampleData">縦軸のデータのみ取得。アベレージング済みトレースデータを想定</param>
        public static AutoScaleResult CalculateAutoScale(double[] uiSampleData)
        {
            //Vertical Scale
            double dStableHighAverage, dCrossingAverage = 0;

            // Zero samples are dropped and the rest sorted ascending. An averaging window of
            // 1/1024 of the count, with a minimum of 1, is taken from each end. Example: 2048
            // nonzero samples average 2 values at each end.
            double[] samplePoint = uiSampleData.Where(sample => sample != 0).OrderBy(sample => sample).ToArray();
            int SamplePoint = samplePoint.Length / 1024;
            SamplePoint = SamplePoint > 0 ? SamplePoint : 1;

            double DifferenceHighLow = 0;
            double UpperDataAverage = 0;
            double LowerDataAverage = 0;

            // With no nonzero samples every level stays 0, and the histogram band below collapses
            // to the single value 0.
            if (samplePoint.Length != 0)
            {
                UpperDataAverage = samplePoint.Take(SamplePoint).Average();
                LowerDataAverage = samplePoint.Skip(samplePoint.Length - SamplePoint).Average();

                // The band center is the midpoint of the 5th and 95th percentile values. Example:
                // 2048 samples use indices 102 and 1945.
                int yBER5Index = (int)(samplePoint.Length * 0.05);

                double Xa = samplePoint[yBER5Index];
                double Xb = samplePoint[samplePoint.Length - 1 - yBER5Index];

                DifferenceHighLow = (Xb + Xa) / 2.0;
            }

            // The absolute difference makes the amplitude independent of which end average is
            // larger.
            dStableHighAverage = Math.Abs(UpperDataAverage - LowerDataAverage);
            dCrossingAverage = (UpperDataAverage + LowerDataAverage) / 2.0d;

            #region Set histogram to X scale

            int[] histogram = new int[uiSampleData.Length];

            // A sample index scores 1 when its value lies inside a band one sixth of the amplitude
            // wide around the percentile midpoint.
            double dVRange = dStableHighAverage / 6;
            double dLevelLow = DifferenceHighLow - dVRange / 2;
            double dLevelHigh = DifferenceHighLow + dVRange / 2;

            int k;
            for (k = 0; k < uiSampleData.Length; k++)
            {
                if (((dLevelLow <= uiSampleData[k])) &&
                    (uiSampleData[k] <= dLevelHigh))
                {
                    histogram[k]++;
                }
            }

            int WidthCounterNumber;
            // Hits are grouped into coarse bins of 64 samples when the length allows it, otherwise
            // 50, otherwise left ungrouped. Example: 4096 samples become 64 bins of 64.
            if (histogram.Length % 64 == 0)
            {
                WidthCounterNumber = 64;
            }
            else if (histogram.Length % 50 == 0)
            {
                WidthCounterNumber = 50;
            }
            else
            {
                WidthCounterNumber = 1;
            }

            int[] pHitTable = new int[histogram.Length / WidthCounterNumber];

            for (int i = 0; i < histogram.Length; i++)
            {
                pHitTable[i / WidthCounterNumber] += histogram[i];
            }

            histogram = pHitTable;

            // This is an in-place circular three-tap sum: each bin becomes previous + self + next
            // with wrap-around, using saved originals so that updated neighbors are not reused.
            int first = histogram.First();
            int last = histogram.Last();
            for (int i = 0; i < histogram.Length - 1; i++)
            {
                int temp = last + histogram[i + 1];
                last = histogram[i];
                histogram[i] += temp;
            }
            histogram[histogram.Length - 1] += last + first;

            histogram = CalcurateMovingAverage(histogram, 15);

            var range = histogram.OrderBy(a => a);
            // The gap threshold is the ceiling of the mean of the lowest 60% of smoothed bins.
            int GapLevel = (int)Math.Ceiling(range.Take(histogram.Length * 6 / 10).Average());


            int FirstZ = CalculateMaxGapCenterIndex(histogram, GapLevel);

            // The gap center is scaled back to a sample index and wrapped into [0, length), then
            // expressed as a fraction of the trace.
            FirstZ *= WidthCounterNumber;
            if (FirstZ < 0)
                FirstZ += uiSampleData.Length;
            if (FirstZ >= uiSampleData.Length)
                FirstZ -= uiSampleData.Length;
            double EyeShift = (double)FirstZ / (double)uiSampleData.Length;

            #endregion

            #region Shift data to center of histogram

            // The shift is normalized into [-0.5, 0.5] and negated. Example: 0.75 → -0.25 → Delay
            // 0.25. Unlike the pixel-buffer overload, it stays a fraction and is not converted to
            // picoseconds.
            double first_delay = EyeShift;

            for (; first_delay < -0.5; first_delay++)
            {

            }
            for (; first_delay > 0.5; first_delay--)
            {

            }

            first_delay *= -1;
            #endregion

            #region return scaling result
            // The scale is computed from the full amplitude, and the offset is the end-average
            // midpoint truncated to an integer.
            uint yScale = ScopeCalculator.ConvertFromUIScale(dStableHighAverage);
            //calculate vertical offset
            int yOffset = (int)dCrossingAverage;

            return new AutoScaleResult() { yScale = yScale, yOffset = yOffset, Delay = first_delay, TimeOffset = EyeShift };
            #endregion
        }

        /// <summary>
        /// Finds the amplitude/time result view, preferring the sub result control over the main
        /// one, and does nothing if neither is that type. Otherwise it refreshes the
        /// questionable-eye labels and then every configured measurement row.
        /// </summary>
        internal static void DoUpdateAmpTime(WaveFormResult parent, ScopePresenter presenter)
        {
            MeasurementAmplitudeTimeBase measurementView = presenter.LayoutPresenter.CurrentSubResultControl as MeasurementAmplitudeTimeBase;

            if (measurementView == null)
            {
                measurementView = presenter.LayoutPresenter.CurrentMainResultControl as MeasurementAmplitudeTimeBase;
            }

            if (measurementView != null)
            {
                DoUpdateQuestinableEye(parent, presenter, measurementView);

                // The same lock is taken again inside DoUpdateAmpTimeItem. C# lock is re-entrant
                // on the same thread, so the nested acquire does not block.
                lock (presenter.Model.Data.AmplitudeTimeMeasurementListLock)
                {
                    for (int i = 0; i < presenter.Model.Data.AmplitudeTimeMeasurementList.Count; i++)
                    {
                        DoUpdateAmpTimeItem(parent, presenter, measurementView, i);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the four QEye labels in order with the questionable-eye text of each channel that
        /// has one, shown in red when that channel has any source warning. Labels left over are
        /// hidden.
        /// </summary>
        internal static void DoUpdateQuestinableEye(WaveFormResult parent, ScopePresenter presenter, MeasurementAmplitudeTimeBase ampTimeBase)
        {
            Label[] labels = new Label[] { ampTimeBase.QEye1, ampTimeBase.QEye2, ampTimeBase.QEye3, ampTimeBase.QEye4 };
            int labelCount = 0;

            Action<Scope.Channel> updateQuestionableEye = (Scope.Channel channel) =>
                {
                    var text = presenter.Model[channel].QuestionableEyeText;
                    if (text != string.Empty)
                    {
                        var color = presenter.Model[channel].HasAnySourceQuestionableWarning ? Color.Red : Color.Black;

                        parent.UpdateValue(labels[labelCount++], text, color, true);
                    }
                };

            // In single display only the active channel is reported. Otherwise channels are
            // reported in Scope.ChannelArray order.
            if (presenter.Model.Data.DisplayType == Scope.DisplayType.Single)
            {
                updateQuestionableEye(presenter.Model.Active.Channel);
            }
            else
            {
                foreach (var channel in Scope.ChannelArray)
                {
                    updateQuestionableEye(channel);
                }
            }

            while (labelCount < labels.Length)
            {
                var label = labels[labelCount];
                parent.UpdateVisible(label, false);
                labelCount++;
            }

        }

        /// <summary>
        /// Writes current, average, standard deviation, min and max for the measurement at Counter.
        /// Indices beyond what the view's height state can display are ignored.
        /// </summary>
        internal static void DoUpdateAmpTimeItem(WaveFormResult parent, ScopePresenter presenter, MeasurementAmplitudeTimeBase ampTimeBase, int Counter)
        {
            Label itemCurr, itemAvgr, itemSdev, itemMin, itemMax;

            if (Counter >= 0 && Counter < ampTimeBase.ResultHeightTypeState.ToMaxNumberOfResultDisp())
            {
                itemCurr = ampTimeBase.GetCurrent(Counter);
                itemAvgr = ampTimeBase.GetAverage(Counter);
                itemSdev = ampTimeBase.GetStdDev(Counter);
                itemMin = ampTimeBase.GetMin(Counter);
                itemMax = ampTimeBase.GetMax(Counter);
            }
            else
            {
                return;
            }

            MeasurementItem mi;

            lock (presenter.Model.Data.AmplitudeTimeMeasurementListLock)
            {
                // The item is read under the list lock. The result is then taken for the channel's
                // currently displayed equalizer reference.
                mi = presenter.Model.Data.AmplitudeTimeMeasurementList[Counter];
            }

            var reference = presenter.Model[mi.Channel].DisplayEqualizerWaveform;

            ScopeMeasurementResultItem resultItem = presenter.Model.Result[mi.Channel][reference].Items[mi.Measurement];


            parent.UpdateValue(itemCurr, resultItem.GUIFormattedCurrent);
            parent.UpdateValue(itemAvgr, resultItem.GUIFormattedAverage);
            parent.UpdateValue(itemSdev, resultItem.GUIFormattedStdDev);
            parent.UpdateValue(itemMin, resultItem.GUIFormattedMin);
            parent.UpdateValue(itemMax, resultItem.GUIFormattedMax);

            return;
        }

        /// <summary>
        /// For TJ, EyeOpening and their ps forms, the result of the variant for the selected BER is
        /// copied into the base item; other types are left untouched. The variant for BER index n
        /// is taken as the enum value n steps after the matching _01 member. Example: index 2 with
        /// TJ reads TJ_01 + 2.
        /// </summary>
        internal static void ChangeTJEyeOpeningResult(Scope.MeasurementItemType itemType, ScopeMeasurementResultItemList itemlist, ScopePresenter presenter)
        {
            Scope.MeasurementItemType itemSetNumTypeP;

            switch (itemType)
            {
                case Scope.MeasurementItemType.TJ:
                    itemSetNumTypeP = Scope.MeasurementItemType.TJ_01;
                    break;
                case Scope.MeasurementItemType.EyeOpening:
                    itemSetNumTypeP = Scope.MeasurementItemType.EyeOpening_01;
                    break;
                case Scope.MeasurementItemType.psTJ:
                    itemSetNumTypeP = Scope.MeasurementItemType.psTJ_01;
                    break;
                case Scope.MeasurementItemType.psEyeOpening:
                    itemSetNumTypeP = Scope.MeasurementItemType.psEyeOpening_01;
                    break;
                default:
                    return;
            }

            int index = presenter.Model.Data.GetParameter(ScopeParameterID.TJMeasurementBER).GetValue();

            Scope.MeasurementItemType itemSetNumType = (Scope.MeasurementItemType)((int)itemSetNumTypeP + index);

            itemlist[itemSetNumType].CopyTo(itemlist[itemType]);
        }

        /// <summary>
        /// Runs once per request: only when pattern search and the jitter-calculation flag are both
        /// set. The flag is cleared at the end, so it must be set again before the next
        /// calculation.
        /// </summary>
        internal static void DoMeasurementPatternSearch(ScopePresenter presenter)
        {
            if (presenter.Model.Data.PatternSearchEnable == true && presenter.Model.Data.JitterCalcEnable == true)
            {
                
                JitterCalcProc(presenter);

                // Graph results are computed after JitterCalcProc, and results are read from the
                // jitter channel's equalizer-off list.
                presenter.Model.Data.JitterGraphManager.CalculateAllGraphResult();

                ScopeMeasurementResultItemList resultlist = presenter.Model.Result[presenter.Model.Data.AdvancedJitterMeasureChannel][Scope.ReferenceEqualizer.Off].Items;

                ChangeTJEyeOpeningResult(Scope.MeasurementItemType.psTJ, resultlist, presenter);
                ChangeTJEyeOpeningResult(Scope.MeasurementItemType.psEyeOpening , resultlist, presenter);

                // Each pattern-search item refreshes its display result with false after the
                // BER-selected values have been copied in.
                foreach (var itemType in Scope.JitterPatternSearchItems)
                {
                    resultlist[itemType].UpdateDispResult(false);
                }

                presenter.Model.Data.JitterCalcEnable = false;
            }

            return;
        }
    }

}
