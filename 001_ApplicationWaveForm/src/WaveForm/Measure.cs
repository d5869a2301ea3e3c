/*
 * Builds 1000-bin histograms of per-sample values, with bin = value·1000 + 500. Each sample is
 * also sorted by whether its test-pattern entry has a rising or falling slope. From these
 * histograms the methods make display data: 100-point resampled PDF graphs, a max-per-window
 * spectrum and a bathtub curve from cumulative tail sums. CalcTailFit estimates a random width and
 * two peak positions by fitting quadratics, through the presenter's lstsq, to the log of a
 * smoothed histogram's tails. CreatePdf drives one pass: it bins DDJ values, bins RjPj values
 * through CalcPDF, CalcRisePDF and CalcFallPDF when psMespattern is high enough, then refreshes
 * the DDJ, RjPj and composite graphs. Histograms and sample counters live in presenter.Model.Data
 * and accumulate across passes; CalcDeltaIndexPDF measures how far a histogram's occupied span
 * sits from the array centre and RotaryPDF rotates a histogram circularly.
 */
using System.Numerics;
using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        #region Calc_TailFit
        /// <summary>
        /// Calculate dDjl,dDjr,dRjrms based on tailfit.
        /// </summary>
        /// <param name="pdPDF"></param>
        /// <param name="lDatalen"></param>
        /// <param name="dRjrms"></param>
        /// <param name="dDjl"></param>
        /// <param name="dDjr"></param>
        private static void CalcTailFit(double[] pdPDF, long lDatalen, ref double dRjrms, ref double dDjl, ref double dDjr, ScopePresenter presenter)
        {
            // Estimates a random width and two peak positions from a histogram by fitting
            // parabolas to the logarithm of its tails, since a Gaussian tail is a parabola in log
            // space. Results go to the ref arguments. If no peak qualifies, dDjl and dDjr keep
            // whatever the caller passed in, and the clamps at the end bound all three outputs.
            double dMax = 0;
            double dRjrmsL = 0;
            double dRjrmsR = 0;
            long lRjCount = 0;
            long i,j,k;

            //Determine the maximum value of PDF
            for (i = 0; i < lDatalen; i++)
            {
                // dMax is the reference for the 20% peak test and for the half-maximum points used
                // in the close-peaks case below.
                if (pdPDF[i] > dMax)
                {
                    dMax = pdPDF[i];
                }
            }

            double dLogBin = 5;

            double dlogthreshold = 2.5;

            //This value was found to produce the  most consistent results
            long lTailLength = 100;

            double dDjThreshold = 0.2;

            long lPolyOrder = 2;

            double[] dLogPDF = new double[lDatalen];
            double[] pdBin = new double[lDatalen];
            double[] pdSlope = new double[lDatalen];
            double[] pdBin2 = new double[lDatalen];

            // pdCoe holds lPolyOrder + 1 = 3 coefficients and is reused by every lstsq fit below.
            double[] pdCoe = new double[lPolyOrder + 1];

            // Two smoothed copies are made: dLogPDF (parameter 5) feeds the derivatives that
            // locate the peaks, while pdBin (parameter 2.5) supplies the tail values that are
            // logged and fitted.
            CalcSmoothing(pdPDF, dLogBin, lDatalen, dLogPDF);
            CalcSmoothing(pdPDF, dlogthreshold, lDatalen, pdBin);

            //Find the first/last sample above the threshold
            long lFirstSample = 0;
            long lLastSample = 0;

            // lFirstSample is the first index where two neighbouring smoothed bins are both
            // non-zero, so a lone non-zero bin does not start the tail; if no pair exists it stays
            // 0.
            for (i = 0; i < lDatalen - 1; i++)
            {
                if (pdBin[i] != 0 && pdBin[i + 1] != 0)
                {
                    lFirstSample = i;
                    break;
                }
            }

            // Same pair test scanning down from the top end; lLastSample stays 0 if no pair is
            // found.
            for (j = lDatalen - 1; j > 0; j--)
            {
                if (pdBin[j] != 0 && pdBin[j - 1] != 0)
                {
                    lLastSample = j;
                    break;
                }
            }

            //find Dj1 and Dj2 by locating the outermost peaks where the slope of the PDF changes sign while the PDF is above 20% of max
            //first determine slope(based on lBin):
            CalcDerivative(dLogPDF, 1, lDatalen, pdSlope);

            //Derivative of the slope
            CalcDerivative(pdSlope, 1, lDatalen, pdBin2);

            // A peak needs three things at once: the first derivative changes sign between i and
            // i+1, the second derivative at i is negative (a maximum, not a minimum), and the raw
            // PDF there exceeds 20% of dMax. The first such index from the left becomes dDjl.
            for (i = 0; i < lDatalen - 1; i++)
            {
                if (((pdSlope[i + 1] * pdSlope[i]) < 0) && (pdBin2[i] < 0) && ((pdPDF[i] / dMax) > dDjThreshold))
                {
                    dDjl = i;
                    break;
                }
            }

            // Scanning from the right, the outermost qualifying peak gives dDjr; i + 1 is stored
            // because the sign change lies between i and i+1.
            for (i = lDatalen - 2; i > 0; i--)
            {
                if (((pdSlope[i + 1] * pdSlope[i]) < 0) && (pdBin2[i] < 0) && ((pdPDF[i] / dMax) > dDjThreshold))
                {
                    dDjr = i + 1;
                    break;
                }
            }

            // PR32775 Different logic depending on if JTF has collapsed(ISI OFF) or not.
            if (Math.Abs(dDjl - dDjr) < 40)
            {
                // When the outer peaks are within 40 bins the distribution is treated as one hump.
                // Each side's tail then runs from the outer edge to the half-maximum point, and
                // both the width and the peak position are taken from the fit.
                double dY1 = 0.01;
                long lCheckDataL = 0;

                for (i = 0; i < lDatalen; ++i)
                {
                    if (pdPDF[i] > dMax / 2.0)
                    {
                        lCheckDataL = i;
                        break;
                    }
                }

                //Extract Rj_l by fitting a line to the tail end
                long i1 = 3;

                // The left tail spans lFirstSample up to the first bin above half maximum; if that
                // bin is not past lFirstSample, the tail falls back to 3 bins.
                if (lCheckDataL > lFirstSample)
                {
                    i1 = lCheckDataL - lFirstSample;
                }

                double[] adWkX1 = new double[i1];
                double[] adWkY1 = new double[i1];

                long i1s = 0;
                // Points are collected from the half-maximum end back toward the edge. A zero bin
                // is stored as the log of the last positive value (0.01 before any), which avoids
                // log(0). A positive value equal to the last positive one steps i1s back, so it
                // overwrites the previous slot instead of adding a repeated point.
                for (i = lFirstSample + i1 - 1; i >= lFirstSample; --i)
                {
                    if (pdBin[i] > 0)
                    {
                        if (i1s != 0 && dY1 == pdBin[i])
                        {
                            --i1s;
                        }

                        adWkY1[i1s] = Math.Log(pdBin[i]);
                    }
                    else
                    {
                        adWkY1[i1s] = Math.Log(dY1);
                    }

                    if (pdBin[i] > 0) dY1 = pdBin[i];

                    adWkX1[i1s] = i;
                    i1s++;
                }

                // i1 becomes the stored point count minus one and is the largest count handed to
                // lstsq.
                i1 = i1s - 1;

                double cy = 0.0;
                double dc = 0.0;

                // Fitting needs more than 25 points. The quadratic is fitted 20 times, with the
                // count shrinking from i1 to i1 − 19, which drops the edge-most points first. The
                // pass with the most negative x² coefficient is kept.
                if (i1 > 25)
                {
                    for (j = 0; j < 20; ++j)
                    {
                        presenter.lstsq(adWkX1, adWkY1, (int)(i1 - j), (int)lPolyOrder, pdCoe);

                        if (pdCoe[2] < 0 && Math.Abs(pdCoe[2]) > Math.Abs(cy))
                        {
                            cy = pdCoe[2];
                            dc = pdCoe[1];
                        }
                    }

                    // Treating pdCoe[2] and pdCoe[1] as the x² and x terms, ln y = c −
                    // (x−μ)²/(2σ²) gives σ = sqrt(−1/(2a)) and μ = −b/(2a). For a = −0.02 and b =
                    // 2 this gives σ = 5 bins and μ = 50, and dDjl is replaced by that centre.
                    if (cy < 0)
                    {
                        dRjrmsL = Math.Sqrt(-1.0 / (2.0 * cy));	//Calculate the fit
                        dDjl = -1.0 * dc / (2.0 * cy);
                    }
                }

                // The right side mirrors the left: lCheckDataR is the last bin above half maximum,
                // found scanning downward, and stays 0 if none is.
                long lCheckDataR = 0;
                for (i = lDatalen - 1; i >= 0; --i)
                {
                    if (pdPDF[i] > dMax / 2.0)
                    {
                        lCheckDataR = i;
                        break;
                    }
                }

                long lWkmix1 = 3;
                if (lLastSample > lCheckDataR) lWkmix1 = lLastSample - lCheckDataR;
                double[] adWkX2 = new double[lWkmix1];
                double[] adWkY2 = new double[lWkmix1];

                i1s = 0;
                double dY2 = 0.01;

                // Points run upward from just past the half-maximum bin to lLastSample − 1, so the
                // list again starts at the half-maximum end and the shrinking fits again drop
                // edge-most points first.
                for (i = lCheckDataR + 1; i < lLastSample; i++)
                {
                    if (i >= 0)
                    {
                        if (pdBin[i] > 0)
                        {
                            if (i1s != 0 && dY2 == pdBin[i])
                            {
                                i1s--;
                            }

                            adWkY2[i1s] = Math.Log(pdBin[i]);
                        }
                        else
                        {
                            adWkY2[i1s] = Math.Log(dY2);
                        }
                        if (pdBin[i] > 0) dY2 = pdBin[i];
                        adWkX2[i1s] = i;
                        i1s++;
                    }
                }

                lWkmix1 = i1s - 1;
                cy = 0.0;
                dc = 0.0;

                if (lWkmix1 > 25)
                {
                    for (j = 0; j < 20; ++j)
                    {
                        presenter.lstsq(adWkX2, adWkY2, (int)(lWkmix1 - j), (int)lPolyOrder, pdCoe);

                        if (pdCoe[2] < 0 && Math.Abs(pdCoe[2]) > Math.Abs(cy))
                        {
                            cy = pdCoe[2];
                            dc = pdCoe[1];
                        }
                    }

                    // Same conversion as the left side; dDjr becomes the fitted centre of the
                    // right tail.
                    if (cy < 0)
                    {
                        dRjrmsR = Math.Sqrt(-1.0 / (2.0 * cy));
                        dDjr = -1.0 * dc / (2.0 * cy);
                    }
                }
            }
            else
            {
                // With distinct peaks, each tail is fitted over a fixed window of lTailLength bins
                // from the outer edge, and the peak positions from the derivative search are kept.
                double dYp1 = 0.01;

                //Extract Rj_L by fitting a line to the tail end
                double[] pddataX = new double[lTailLength * 2];
                // Sized for up to lTailLength collected points plus one mirror image of each.
                double[] pddataY = new double[lTailLength * 2];
                long lTailnum = 0;

                i = 0;
                // Bins at or past lDatalen are skipped; zero and repeated values are handled as in
                // the close-peaks case.
                for (k = lFirstSample; k < lFirstSample + lTailLength; k++)
                {
                    if (k < lDatalen)
                    {
                        if (pdBin[k] > 0)
                        {
                            if (i != 0 && dYp1 == pdBin[k])
                            {
                                i--;
                            }

                            pddataY[i] = Math.Log(pdBin[k]);
                        }
                        else
                        {
                            pddataY[i] = Math.Log(dYp1);
                        }

                        if (pdBin[k] > 0) dYp1 = pdBin[k]; //336 規定の0で無ければ(>0なら)

                        pddataX[i] = k;
                        i++;
                    }
                }

                // Mirror the data
                i--;
                // After the decrement, i is the last filled slot. The loop appends the points in
                // reverse order, each reflected about dDjl (x' = 2·dDjl − x), so the fit sees a
                // parabola symmetric about the peak. With dDjl = 200, a point at x = 150 is
                // mirrored to 250.
                lTailnum = i;
                for (j=i;j>=0;j--)
                {
                    pddataY[i + 1] = pddataY[j];
                    pddataX[i + 1] = 2.0 * dDjl - pddataX[j];
                    i++;
                }

                // Only the curvature of this fit is used; dDjl keeps its derivative-search value.
                presenter.lstsq(pddataX, pddataY, (int)lTailnum * 2, (int)lPolyOrder, pdCoe);

                if (pdCoe[2] < 0)	//Calculate the fit
                {
                    dRjrmsL = Math.Sqrt(-1.0 / (2 * pdCoe[2]));
                }
                //Extract Rj_R by fitting a line to the tail end
                i = 0;
                lTailnum = 0;
                dYp1 = 0.01;

                // The right window runs downward from lLastSample for lTailLength bins, skips
                // negative indices, and is reflected about dDjr below.
                for (k = lLastSample; k > lLastSample - lTailLength; k--)
                {
                    if (k >= 0)	
                    {
                        if (pdBin[k] > 0)
                        {
                            if (i != 0 && dYp1 == pdBin[k])
                            {
                                i--;
                            }

                            pddataY[i] = Math.Log(pdBin[k]);
                        }
                        else
                        {
                            pddataY[i] = Math.Log(dYp1);
                        }

                        if (pdBin[k] > 0) dYp1 = pdBin[k];

                        pddataX[i] = k;
                        i++;
                    }
                }

                // Mirror the data
                i--;
                lTailnum = i;

                for (j=i;j>=0;j--)
                {
                    pddataY[i + 1] = pddataY[j];
                    pddataX[i + 1] = 2.0 * dDjr - pddataX[j];
                    i++;
                }

                presenter.lstsq(pddataX, pddataY, (int)lTailnum * 2, (int)lPolyOrder, pdCoe);

                if (pdCoe[2] < 0)	//Calculate the fit
                {
                    dRjrmsR = Math.Sqrt(-1.0 / (2 * pdCoe[2]));
                }

            }

            //Average the left and right tail results
            if (dRjrmsL != 0)
            {
                // Non-zero side widths are added onto the incoming dRjrms and divided by how many
                // sides were found. With dRjrms passed as 0, L = 4 and R = 6 give 5, and a single
                // found side is used alone.
                dRjrms = dRjrms + dRjrmsL;
                lRjCount++;
            }

            if (dRjrmsR != 0)
            {
                dRjrms = dRjrms + dRjrmsR;
                lRjCount++;
            }

            if (lRjCount != 0)
            {
                dRjrms = dRjrms / lRjCount;
            }
            else
            {
                dRjrms = 0;
            }

            // Widths outside 0..1000 become 0, and peak positions outside that range are reset to
            // 500.
            if (dRjrms > 1000 || dRjrms < 0)
            {
                dRjrms = 0;
            }

            if (dDjr > 1000 || dDjr < 0)
            {
                dDjr = 500;
            }

            if (dDjl > 1000 || dDjl < 0)
            {
                dDjl = 500;
            }
        }
        #endregion

        #region PDF Analys Function
        /// <summary>
        /// Adds to llPdfin a histogram of samples whose pattern slope is positive, and returns how
        /// many such samples were seen. Sample i maps to pattern entry (i + psBitIndex) mod
        /// lPatternlen, and entries equal to 9999 are skipped. Values are binned at value·1000 +
        /// 500 plus 0.5 truncated, so 0.0123 lands in bin 512 and −0.0123 in bin 488. Samples
        /// outside 0..999 are counted but not binned, and llPdfin is not cleared, so repeated calls
        /// add up.
        /// </summary>
        private static long CalcRisePDF(double[] dDatain, long lDatalen, long lPatternlen, long[] llPdfin, ScopePresenter presenter)
        {
            int i;
            long j;
            long llCount = 0;

            for (i = 0; i < lDatalen; i++)
            {
                j = (i + (int)presenter.Model.Data.psBitIndex) % lPatternlen;
                if (presenter.Model.Data.psSlope[j] != 9999 && presenter.Model.Data.psSlope[j] > 0)
                {
                    llCount++;

                    long Work = (long)(dDatain[i] * 1000.0 + 500.0 + 0.5);
                    if (Work >= 0 && Work < 1000)
                    {
                        llPdfin[Work]++;
                    }

                }
            }
            return llCount;
        }

        /// <summary>
        /// Same as CalcRisePDF but for negative slope entries; samples whose slope is exactly 0 go
        /// into neither histogram.
        /// </summary>
        private static long CalcFallPDF(double[] dDatain, long lDatalen, long lPatternlen, long[] llPdfin, ScopePresenter presenter)
        {
            int i;
            long j;
            long llCount = 0;

            for (i = 0; i < lDatalen; i++)
            {
                j = (i + (int)presenter.Model.Data.psBitIndex) % lPatternlen;
                if (presenter.Model.Data.psSlope[j] != 9999 && presenter.Model.Data.psSlope[j] < 0)
                {
                    llCount++;

                    long Work = (long)(dDatain[i] * 1000.0 + 500.0 + 0.5);
                    if (Work >= 0 && Work < 1000)
                    {
                        llPdfin[Work]++;
                    }

                }
            }

            return llCount;
        }
        #endregion

        #region Spectrum Analyze
        /// <summary>
        /// Calculate the spectrum
        /// </summary>
        /// <param name="pdJitterSpectrum"></param>
        /// <param name="pdJitterSpectrumRise"></param>
        /// <param name="pdJitterSpectrumFall"></param>
        /// <param name="lDatalen"></param>
        /// <param name="lPatternlen"></param>
        /// <param name="nCalcKind"></param>
        private static void CreateSpectrumGraph(double[] pdJitterSpectrum, double[] pdJitterSpectrumRise, double[] pdJitterSpectrumFall, long lDatalen, long lPatternlen, int nCalcKind, ScopePresenter presenter)
        {
            // Runs only for nCalcKind 1. Reduces the three spectra to 100 points each by taking
            // the maximum over consecutive windows of lDatalen/200 indices, starting at index 1 so
            // index 0 is left out. With lDatalen = 4096 each window is 20.48 wide: the first
            // covers 1–20, and the next starts at 21.48 and covers 21–40. A window that truncates
            // to no indices leaves −9999, which happens when lDatalen is under 200.
            long i, j;
            double dStart = 1.0;
            double dEnd = 1.0;
            double dWorkC, dWorkR, dWorkF;
            long lWork = 100;
            double dWork;
            double[] pdFFTdata = new double[100];
            double[] pdFFTdataR = new double[100];
            double[] pdFFTdataF = new double[100];

            if (nCalcKind == 1)		//SPECTRUM
            {
                dEnd = lDatalen / 2.0 / 100;

                for (i = 0; i < 100; ++i)
                {
                    dWorkC = -9999;
                    dWorkR = -9999;
                    dWorkF = -9999;

                    for (j = (long)dStart; j < (long)(dStart + dEnd); ++j)
                    {
                        if (pdJitterSpectrum[j] > dWorkC)
                        {
                            dWorkC = pdJitterSpectrum[j];
                        }
                        if (pdJitterSpectrumRise[j] > dWorkR)
                        {
                            dWorkR = pdJitterSpectrumRise[j];
                        }
                        if (pdJitterSpectrumFall[j] > dWorkF)
                        {
                            dWorkF = pdJitterSpectrumFall[j];
                        }
                    }
                    dStart += dEnd;
                    pdFFTdata[i] = dWorkC;
                    pdFFTdataR[i] = dWorkR;
                    pdFFTdataF[i] = dWorkF;
                }

                // The frequency axis of each of the three records (total, rising, falling) runs
                // from 0 to half the current sampling rate, the Nyquist limit.
                dWork = presenter.Model.Data.psCurrentSamplingRate;

                PjvsFrequencyData[] pPjvsFrequencyData;
                    pPjvsFrequencyData = new PjvsFrequencyData[3];
                for (i = 0; i < 3; i++)
                {
                    pPjvsFrequencyData[i] = new PjvsFrequencyData();
                    pPjvsFrequencyData[i].dPower = new double[100];
                }

                for (i = 0; i < 3; i++)
                {
                    pPjvsFrequencyData[i].lFrequencyLength = lWork;
                    pPjvsFrequencyData[i].dPowerMax = (dWork / 2.0);
                    pPjvsFrequencyData[i].dPowerMin = 0;
                    pPjvsFrequencyData[i].dPjFrequency = presenter.Model.Data.psPJFrequency;
                    if (i == 0)
                    {
                        // 800 bytes is 100 doubles, the full display array.
                        Buffer.BlockCopy(pdFFTdata, 0, pPjvsFrequencyData[i].dPower, 0, 800);
                    }
                    else if (i == 1)
                    {
                        Buffer.BlockCopy(pdFFTdataR, 0, pPjvsFrequencyData[i].dPower, 0, 800);
                    }
                    else if (i == 2)
                    {
                        Buffer.BlockCopy(pdFFTdataF, 0, pPjvsFrequencyData[i].dPower, 0, 800);
                    }
                }

                // Graph slot 11 receives the three spectrum records.
                presenter.Model.Data.JitterGraphTbl[11].GraphControl.MakeGraphData(pPjvsFrequencyData);
            }
        }
        #endregion

        #region Creates a PDF and displays the measurement graph
        #region Measurement graph display
        /// <summary>
        /// Create a PDF and display the measurement result graph
        /// </summary>
        /// <param name="pllTjPdf"></param>
        /// <param name="pllTjRisePdf"></param>
        /// <param name="pllTjFallPdf"></param>
        /// <param name="lChannel"></param>
        private static void CreateMesTjpdfGraph(long[] pllTjPdf, long[] pllTjRisePdf, long[] pllTjFallPdf, long lChannel, ScopePresenter presenter)
        {
            // Builds 100-point display curves from the 1000-bin total, rise and fall histograms,
            // and passes them with the raw histograms to graph slot 1. The display range is
            // symmetric about bin 500 and 20% wider than the farthest non-zero bin on the dominant
            // side.
            long i, j;
            double dWork;
            long lMove = 0;
            double dPdf, dPdfR, dPdfF;
            double dWork1 = 0;
            long lMax = 1000;
            long lWorkMax = 0;
            long lTAmax, lTAmin;

            //Create a graph of 100 points
            double[] pdGraph = new double[100];
            double[] pdGraphR = new double[100];
            double[] pdGraphF = new double[100];

            for (i = 0; i < 100; i++)
            {
                pdGraph[i] = 0;
                pdGraphR[i] = 0;
                pdGraphF[i] = 0;
            }

            //Determine the min and max
            for (i = 0; i < 1000; i++)
            {
                // lMax ends as the lowest non-zero bin and lWorkMax as the highest; an empty
                // histogram leaves them at 1000 and 0.
                if (pllTjPdf[i] != 0)
                {
                    //Extraction of minimum value
                    if (i < lMax)
                    {
                        lMax = i;
                    }

                    //Extraction of maximum value
                    if (i > lWorkMax)
                    {
                        lWorkMax = i;
                    }
                }
            }
            //Reduce the bias
            lMax = lMax - 500;
            lWorkMax = lWorkMax - 500;
            lTAmax = lWorkMax;
            lTAmin = lMax;
            //Calculate the range to display in the  graph
            if (lTAmax > Math.Abs(lTAmin))
            {
                // Example: non-zero bins 470..560 give −30 and 60. Since 60 dominates, the range
                // becomes ±72, bins 428..572, a span of 144 that takes the fractional branch. An
                // empty histogram yields a negative span and falls through to the fixed window.
                lTAmax = (long)(lTAmax * 1.2);
                lTAmin = -1 * lTAmax;
            }
            else
            {
                lTAmin = (long)(lTAmin * 1.2);
                lTAmax = -1 * lTAmin;
            }
            lTAmax = lTAmax + 500;
            lTAmin = lTAmin + 500;

            // A span over 1000 means more than 10 bins per point. Each point sums whole bins from
            // lMove up to the truncated running edge, so with dWork = 10.8 the points take 10,
            // then 11 bins, and so on. Bins outside 0..999 add nothing, so with lTAmin = −40 the
            // first point stays 0.
            if (lTAmax - lTAmin > 1000)
            {
                //When using an entire section as a point
                dWork = ((double)(lTAmax) - (double)(lTAmin)) / 100.0;
                for (i = 0; i < 100; i++)
                {
                    dWork1 += dWork;
                    for (j = 0; j < (long)(dWork1) - lMove; j++)
                    {
                        if (j + lMove + lTAmin < 1000 && j + lMove + lTAmin >= 0)
                        {
                            pdGraph[i] += pllTjPdf[j + lMove + lTAmin];
                            pdGraphR[i] += pllTjRisePdf[j + lMove + lTAmin];
                            pdGraphF[i] += pllTjFallPdf[j + lMove + lTAmin];
                        }
                    }
                    lMove = (long)dWork1;
                }
                for (i = 0; i < 100; i++)
                {
                    // Each curve is divided by its own sample count, turning hit counts into
                    // fractions.
                    pdGraph[i] = 1.0 * pdGraph[i] / presenter.Model.Data.psTjmessamples[lChannel];
                    pdGraphR[i] = 1.0 * pdGraphR[i] / presenter.Model.Data.psTjRisemessamples;
                    pdGraphF[i] = 1.0 * pdGraphF[i] / presenter.Model.Data.psTjFallmessamples;
                }
            }
            //When taking a fraction
            else if (lTAmax - lTAmin > 100)
            {
                // For spans of 101..1000 bins each point covers dWork bins (just over 1 up to 10),
                // with the partial bins at both ends weighted by overlap; the +0.9 lets the loop
                // reach the partial last bin. With lTAmin = 428 and dWork = 1.44, point 0 takes
                // bin 428 at weight 1 and bin 429 at 0.44. Point 1 starts at 429.44 and takes bin
                // 429 at 0.56 and bin 430 at 0.88, so each point sums to 1.44.
                dWork = ((double)(lTAmax) - (double)(lTAmin)) / 100.0;
                dWork1 = lTAmin;
                for (i = 0; i < 100; i++)
                {
                    dPdf = 0.0;
                    dPdfR = 0.0;
                    dPdfF = 0.0;
                    for (j = (long)dWork1; j < (long)(dWork1 + dWork + 0.9); j++)
                    {
                        if (j == (long)dWork1)
                        {
                            dPdf += pllTjPdf[j] * (1 - (dWork1 - j));
                            dPdfR += pllTjRisePdf[j] * (1 - (dWork1 - j));
                            dPdfF += pllTjFallPdf[j] * (1 - (dWork1 - j));
                        }
                        else if (j == (long)(dWork1 + dWork))
                        {
                            dPdf += pllTjPdf[j] * (dWork1 + dWork - j);
                            dPdfR += pllTjRisePdf[j] * (dWork1 + dWork - j);
                            dPdfF += pllTjFallPdf[j] * (dWork1 + dWork - j);
                        }
                        else
                        {
                            dPdf += pllTjPdf[j];
                            dPdfR += pllTjRisePdf[j];
                            dPdfF += pllTjFallPdf[j];
                        }
                    }
                    dWork1 += dWork;

                    pdGraph[i] = dPdf;
                    pdGraphR[i] = dPdfR;
                    pdGraphF[i] = dPdfF;
                }
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = 1.0 * pdGraph[i] / presenter.Model.Data.psTjmessamples[lChannel];
                    pdGraphR[i] = 1.0 * pdGraphR[i] / presenter.Model.Data.psTjRisemessamples;
                    pdGraphF[i] = 1.0 * pdGraphF[i] / presenter.Model.Data.psTjFallmessamples;
                }
            }
            //In all other cases, 100 points are centered
            else
            {
                // Narrow distributions, with a span of 100 bins or less, are shown bin for bin
                // over 450..549 without resampling.
                lTAmax = 550;
                lTAmin = 450;
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = pllTjPdf[i + lTAmin];
                    pdGraphR[i] = pllTjRisePdf[i + lTAmin];
                    pdGraphF[i] = pllTjFallPdf[i + lTAmin];
                }
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = 1.0 * pdGraph[i] / presenter.Model.Data.psTjmessamples[lChannel];
                    pdGraphR[i] = 1.0 * pdGraphR[i] / presenter.Model.Data.psTjRisemessamples;
                    pdGraphF[i] = 1.0 * pdGraphF[i] / presenter.Model.Data.psTjFallmessamples;
                }
            }

            TjHistogramData[] pTJHistogramData;
            pTJHistogramData = new TjHistogramData[3];
            for (i = 0; i < 3; i++)
            {
                pTJHistogramData[i] = new TjHistogramData();

                //Data length of measured value of Tj distribution graph
                pTJHistogramData[i].dSampleHit = new double[100];

                //The value near the median of the measurement data is copied to the array of data graph
                pTJHistogramData[i].lSampleHit = new long[1000];
            }

            for (i = 0; i < 3; i++)
            {
                pTJHistogramData[i].lSampleLen = 100;

                // The limits convert bins back to value units by undoing the ×1000 + 500 mapping,
                // so bin 572 gives 0.072.
                pTJHistogramData[i].dJitterMax = (lTAmax - 500) / 1000.0;
                pTJHistogramData[i].dJitterMin = (lTAmin - 500) / 1000.0;
                if (i == 0)
                {
                    pTJHistogramData[i].llSamples = presenter.Model.Data.psTjmessamples[lChannel];
                    // 800 bytes copies the 100 display doubles; 8000 bytes copies all 1000 longs
                    // of the raw histogram.
                    Buffer.BlockCopy(pdGraph, 0, pTJHistogramData[i].dSampleHit, 0, 800);
                    Buffer.BlockCopy(pllTjPdf, 0, pTJHistogramData[i].lSampleHit, 0, 8000);
                }
                else if (i == 1)
                {
                    pTJHistogramData[i].llSamples = presenter.Model.Data.psTjRisemessamples;
                    Buffer.BlockCopy(pdGraphR, 0, pTJHistogramData[i].dSampleHit, 0, 800);
                    Buffer.BlockCopy(pllTjRisePdf, 0, pTJHistogramData[i].lSampleHit, 0, 8000);
                }
                else if (i == 2)
                {
                    pTJHistogramData[i].llSamples = presenter.Model.Data.psTjFallmessamples;
                    Buffer.BlockCopy(pdGraphF, 0, pTJHistogramData[i].dSampleHit, 0, 800);
                    Buffer.BlockCopy(pllTjFallPdf, 0, pTJHistogramData[i].lSampleHit, 0, 8000);
                }
            }

            presenter.Model.Data.JitterGraphTbl[1].GraphControl.MakeGraphData(pTJHistogramData);
        }
        #endregion

        #region Offset
        /// <summary>
        /// Finds the midpoint of the occupied part of a histogram and returns how many bins it lies
        /// below the array centre. One loop scans both ends: lMaxL follows the trailing zero run
        /// and settles one bin past the last non-zero bin, and lMaxR settles one bin before the
        /// first. For 1000 bins non-zero at 300..399 this gives 400 and 299, a centre of 349 by
        /// integer division, and a result of 151. With no zeros at either end, or an all-zero
        /// histogram, the centre is (lDatalen − 1)/2.
        /// </summary>
        private static long CalcDeltaIndexPDF(long[] pllPDF, long lDatalen)
        {
            long i;
            long lmaxrfft;
            long lMaxL;
            long lMaxR = -1;
            long lTzero = 0;
            long lvalue = 0;
            long lvalue1 = 0;

            //Determine Nlft and Nrt
            lMaxL = lDatalen;
            for (i = 0; i < lDatalen; i++)
            {
                if (pllPDF[lDatalen - i - 1] == 0 && lvalue == 0)
                {

                    lMaxL = lDatalen - i - 1;
                }
                else
                {
                    lvalue = 1;
                }
                if (pllPDF[i] == 0 && lvalue1 == 0)
                {
                    lMaxR = i;
                }
                else
                {
                    lvalue1 = 1;
                }

            }
            //Center position
            lTzero = (lMaxL + lMaxR) / 2;
            lmaxrfft = lDatalen / 2 - lTzero;
            return lmaxrfft;

        }
        #endregion
        #endregion

        #region RotaryPDF
        /// <summary>
        /// Rotates the histogram circularly: bin i takes the old value at i + RotarySample, so a
        /// positive shift moves content toward lower indices and wraps around. With 1000 bins and a
        /// shift of 151, bin 0 gets old bin 151 and bin 900 gets old bin 51. The wrap is applied
        /// only once, so the shift has to lie within ±lDatalen to stay in range.
        /// </summary>
        private static void RotaryPDF(long[] pllPDF, long lDatalen, long RotarySample)
        {
            //time shift
            long i, j;
            // A copy is needed because shifting in place would read values that were already
            // overwritten.
            long[] llcopyPdf = new long[lDatalen];
            for (i = 0; i < lDatalen; i++)
            {
                llcopyPdf[i] = pllPDF[i];
            }
            for (i = 0; i < lDatalen; i++)
            {
                j = i + RotarySample;
                if (j < 0)
                    j += lDatalen;
                else if (j >= lDatalen)
                    j -= lDatalen;
                pllPDF[i] = llcopyPdf[j];
            }
        }
        #endregion

        #region Create a Bathtub
        /// <summary>;
        /// Creates a Bathtub.;
        /// </summary>;
        /// <param name="pdTiepdf"></param>;
        /// <param name="pdBathtub"></param>;
        /// <param name="td"></param>;
        /// <param name="lChannel"></param>;
        private static void CreateBathtub(double[] pdTiepdf, double[] pdBathtub, double td, long lChannel, ScopePresenter presenter)
        {
            // Turns a 1000-bin PDF into a 1000-point bathtub curve scaled by td. The first loop
            // accumulates bins 0..499 and writes the running sums outward from the centre into the
            // upper half, so pdBathtub[500] = td·pdf[0] and pdBathtub[999] is td times the whole
            // lower half. The second loop accumulates bins 999 down to 500 into pdBathtub[499]
            // down to [0], so each half grows from the centre toward its edge.
            int i, j;
            double dCalcWork;

            dCalcWork = 0.0;
            for (i = 0; i < 500; i++)
            {
                dCalcWork += pdTiepdf[i];
                pdBathtub[i + 500] = td * dCalcWork;
            }
            dCalcWork = 0.0;
            j = 1;
            for (i = 1000; i > 500; i--)
            {
                dCalcWork += pdTiepdf[i - 1];
                pdBathtub[500 - j] = td * dCalcWork;
                j++;
            }
        }
        #endregion
        #region Create a PDF

        /// <summary>
        /// Bins one batch of samples into the shared DDJ histograms, adds to the RjPj histograms
        /// when psMespattern is high enough, then refreshes the DDJ, RjPj and composite graphs in
        /// that order. All histograms and counters live in presenter.Model.Data and are added to,
        /// not reset, so they accumulate across calls.
        /// </summary>
        private static void CreatePdf(double[] pdTie, double[] pdDdjaverage, double[] pdRjpj, double[] pdPj_pluspeak, double[] pdPj_minuspeak, double[] pdRjrms, long lDatalen, long lPatternlen, long lChannel, int nCalcKind, ScopePresenter presenter)
        {
            long i;
            long lWork;
            long j;
            long lWork2;

            // The pattern length comes from the jitter parameters and replaces the value passed
            // in.
            lPatternlen = (long)presenter.Model.Data.JitterParam.PrmJitTestpatternLength;

            long lMesPtn = 1;
            //235 Creates the RjPj data with Suppress Period. If you want to exclude ox-sync data, change it to zero.

            if (nCalcKind == 1)
            {
                // nCalcKind 1 raises the psMespattern threshold for RjPj accumulation from 1 to 4.
                lMesPtn = 4;
            }

            long lMaxData = lPatternlen;
            //Normally, lMaxData=lPatternlen;

            if (nCalcKind == 2)
            {
                // nCalcKind 2 bins every sample of pdDdjaverage instead of one pattern length.
                lMaxData = lDatalen;
            }

            // Compute histograms with testpattern
            for (i = 0; i < lMaxData; i++)
            {
                // Uses the same pattern indexing, 9999 skip and ×1000 + 500 binning as
                // CalcRisePDF. Here, though, out-of-range samples are not counted, and zero-slope
                // entries go only into the total histogram.
                j = (i + presenter.Model.Data.psBitIndex) % lPatternlen;

                if (presenter.Model.Data.psSlope[j] != 9999)
                {
                    lWork = (long)(pdDdjaverage[i] * 1000.0 + 500.0 + 0.5);

                    if (lWork >= 0 && lWork < 1000)
                    {
                        presenter.Model.Data.psDdjPdf[lWork]++;
                        presenter.Model.Data.psDdjmessamples++;

                        if (presenter.Model.Data.psSlope[j] > 0.0)
                        {
                            presenter.Model.Data.psDdjRisePdf[lWork]++;
                            presenter.Model.Data.psDdjRisemessamples++;
                        }
                        else if (presenter.Model.Data.psSlope[j] < 0.0)
                        {
                            presenter.Model.Data.psDdjFallPdf[lWork]++;
                            presenter.Model.Data.psDdjFallmessamples++;
                        }
                    }
                }
            }

            //DDJ graph
            CreateDDJPDFGraph(presenter.Model.Data.psDdjPdf, presenter.Model.Data.psDdjRisePdf, presenter.Model.Data.psDdjFallPdf, presenter);
           
            //RJPJ
            if (presenter.Model.Data.psMespattern > lMesPtn)
            {
                // Each helper returns the number of samples it considered, which is added to the
                // matching counter.
                lWork2 = CalcPDF(pdRjpj, lDatalen, lPatternlen, presenter.Model.Data.psRjpjPdf,presenter);
                presenter.Model.Data.psRjpjmessamples += lWork2;
                lWork2 = CalcRisePDF(pdRjpj, lDatalen, lPatternlen, presenter.Model.Data.psRjpjRisePdf, presenter);
                presenter.Model.Data.psRjpjRisemessamples += lWork2;
                lWork2 = CalcFallPDF(pdRjpj, lDatalen, lPatternlen, presenter.Model.Data.psRjpjFallPdf, presenter);
                presenter.Model.Data.psRjpjFallmessamples += lWork2;
            }

            
            //RJPJ graph
            CreateRjpjPdfGraph(presenter.Model.Data.psRjpjPdf, presenter.Model.Data.psRjpjRisePdf, presenter.Model.Data.psRjpjFallPdf, pdRjrms, pdPj_minuspeak, pdPj_pluspeak, presenter);
            
            //Tie graph
            CreateCompositePdfGraph(presenter.Model.Data.psTiePdf, presenter.Model.Data.psTieRisePdf, presenter.Model.Data.psTieFallPdf, presenter.Model.Data.psDdjPdf, presenter.Model.Data.psDdjRisePdf, presenter.Model.Data.psDdjFallPdf, presenter.Model.Data.psRjpjPdf, presenter.Model.Data.psRjpjRisePdf, presenter.Model.Data.psRjpjFallPdf, lChannel, presenter);
        }
        #endregion
        #region Creating a DDJPDF Graph
        /// <summary>
        /// Creates a DDJPDF graph
        /// </summary>
        private static void CreateDDJPDFGraph(double[] pdDdjPdf, double[] pdDdjRisePdf, double[] pdDdjFallPdf, ScopePresenter presenter)
        {
            // Resamples the three DDJ histograms, held as doubles, into 100-point curves as
            // CreateMesTjpdfGraph does, and sends them to graph slot 5. The range rule and the
            // normalization differ from that method.
            long i, j;
            double dWork;
            long lMove = 0;
            double dPdf, dPdfR, dPdfF;
            double dWork1 = 0;
            long lMax = 1000;
            long lWorkMax = 0;
            long lTAmax, lTAmin;

            //Create a graph of 100 points
            double[] pdGraph = new double[100];
            double[] pdGraphR = new double[100];
            double[] pdGraphF = new double[100];

            for (i = 0; i < 100; i++)
            {
                pdGraph[i] = 0;
                pdGraphR[i] = 0;
                pdGraphF[i] = 0;
            }

            //Determine the min and max
            for (i = 0; i < 1000; i++)
            {
                if (pdDdjPdf[i] != 0)
                {
                    //Extraction of minimum value
                    if (i < lMax)
                    {
                        lMax = i;
                    }

                    //Extraction of maximum value
                    if (i > lWorkMax)
                    {
                        lWorkMax = i;
                    }
                }
            }
            //Reduce the bias
            lMax = lMax - 500;
            lWorkMax = lWorkMax - 500;
            lTAmax = lWorkMax;
            lTAmin = lMax;

            //Calculate the range to display in the  graph
            if (lTAmax > Math.Abs(lTAmin))
            {
                // Only the dominant side is widened by 20%; the other limit mirrors its unwidened
                // extent. Non-zero bins 470..560 give limits 572 and 440, a span of 132.
                lTAmax = (long)(lWorkMax * 1.2);
                lTAmin = -1 * lWorkMax;
            }
            else
            {
                lTAmin = (long)(lMax * 1.2);
                lTAmax = -1 * lMax;
            }

            lTAmax = lTAmax + 500;
            lTAmin = lTAmin + 500;

            if (lTAmax - lTAmin > 1000)
            {
                //When using an entire section as a point
                dWork = ((double)(lTAmax) - (double)(lTAmin)) / 100.0;
                for (i = 0; i < 100; i++)
                {
                    dWork1 += dWork;
                    for (j = 0; j < (long)dWork1 - lMove; j++)
                    {
                        if (j + lMove + lTAmin < 1000 && j + lMove + lTAmin >= 0)
                        {
                            pdGraph[i] += pdDdjPdf[j + lMove + lTAmin];
                            pdGraphR[i] += pdDdjRisePdf[j + lMove + lTAmin];
                            pdGraphF[i] += pdDdjFallPdf[j + lMove + lTAmin];
                        }
                    }
                    lMove = (long)dWork1;
                }
                for (i = 0; i < 100; i++)
                {
                    // All three curves, rise and fall included, are divided by the total DDJ
                    // sample count, so rise and fall come out as shares of all samples rather than
                    // of their own.
                    pdGraph[i] = (pdGraph[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphR[i] = (pdGraphR[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphF[i] = (pdGraphF[i] / presenter.Model.Data.psDdjmessamples);
                }
            }
            //When taking a fraction
            else if (lTAmax - lTAmin > 100)
            {
                dWork = ((double)(lTAmax) - (double)(lTAmin)) / 100.0;
                dWork1 = lTAmin;
                for (i = 0; i < 100; i++)
                {
                    dPdf = 0.0;
                    dPdfR = 0.0;
                    dPdfF = 0.0;
                    for (j = (long)dWork1; j < (long)(dWork1 + dWork + 0.9); j++)
                    {
                        // Indices are checked against 0..999 here, and bin 999 is always weighted
                        // as a final partial bin.
                        if (j < 1000 && j >= 0)
                        {
                            if (j == (long)dWork1)
                            {
                                dPdf += pdDdjPdf[j] * (1 - (dWork1 - j));
                                dPdfR += pdDdjRisePdf[j] * (1 - (dWork1 - j));
                                dPdfF += pdDdjFallPdf[j] * (1 - (dWork1 - j));
                            }
                            else if (j == (long)(dWork1 + dWork) || j == 999)
                            {
                                dPdf += pdDdjPdf[j] * (dWork1 + dWork - j);
                                dPdfR += pdDdjRisePdf[j] * (dWork1 + dWork - j);
                                dPdfF += pdDdjFallPdf[j] * (dWork1 + dWork - j);
                            }
                            else
                            {
                                dPdf += pdDdjPdf[j];
                                dPdfR += pdDdjRisePdf[j];
                                dPdfF += pdDdjFallPdf[j];
                            }
                        }
                    }
                    dWork1 += dWork;
                    pdGraph[i] = dPdf;
                    pdGraphR[i] = dPdfR;
                    pdGraphF[i] = dPdfF;
                }
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = (pdGraph[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphR[i] = (pdGraphR[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphF[i] = (pdGraphF[i] / presenter.Model.Data.psDdjmessamples);
                }
            }
            //In all other cases, 100 points are centered
            else
            {
                // As in the Tj graph, narrow or empty histograms show bins 450..549 directly.
                lTAmax = 550;
                lTAmin = 450;
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = pdDdjPdf[i + lTAmin];
                    pdGraphR[i] = pdDdjRisePdf[i + lTAmin];
                    pdGraphF[i] = pdDdjFallPdf[i + lTAmin];
                }
                for (i = 0; i < 100; i++)
                {
                    pdGraph[i] = (pdGraph[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphR[i] = (pdGraphR[i] / presenter.Model.Data.psDdjmessamples);
                    pdGraphF[i] = (pdGraphF[i] / presenter.Model.Data.psDdjmessamples);
                }
            }

            //Extract the value of DDJ graph
            DdjHistogramData[] pDdjHistogramData;
            pDdjHistogramData = new DdjHistogramData[3];
            for (i = 0; i < 3; i++)
            {
                pDdjHistogramData[i] = new DdjHistogramData();

                //Data length of measured value of DDJ distribution graph
                pDdjHistogramData[i].dSampleHit = new double[100];

                //The value near the median of the measurement data is copied to the array of data graph
                pDdjHistogramData[i].lSampleHit = new long[1000];
            }

            for (i = 0; i < 3; i++)
            {
                pDdjHistogramData[i].lSampleLen = 100;

                pDdjHistogramData[i].dJitterMax = (lTAmax - 500) / 1000.0;
                pDdjHistogramData[i].dJitterMin = (lTAmin - 500) / 1000.0;

                if (i == 0)
                {
                    pDdjHistogramData[i].llSamples = presenter.Model.Data.psDdjmessamples;
                    Buffer.BlockCopy(pdGraph, 0, pDdjHistogramData[i].dSampleHit, 0, 800);
                    // lSampleHit is long while the source is double, so values are cast one at a
                    // time; Buffer.BlockCopy would copy raw bytes rather than convert them.
                    for (j = 0; j < 1000; j++)
                    {
                        pDdjHistogramData[i].lSampleHit[j] = (long)pdDdjPdf[j];
                    }
                }
                else if (i == 1)
                {
                    pDdjHistogramData[i].llSamples = presenter.Model.Data.psDdjRisemessamples;
                    Buffer.BlockCopy(pdGraphR, 0, pDdjHistogramData[i].dSampleHit, 0, 800);
                    for (j = 0; j < 1000; j++)
                    {
                        pDdjHistogramData[i].lSampleHit[j] = (long)pdDdjRisePdf[j];
                    }
                }
                else if (i == 2)
                {
                    pDdjHistogramData[i].llSamples = presenter.Model.Data.psDdjFallmessamples;
                    Buffer.BlockCopy(pdGraphF, 0, pDdjHistogramData[i].dSampleHit, 0, 800);
                    for (j = 0; j < 1000; j++)
                    {
                        pDdjHistogramData[i].lSampleHit[j] = (long)pdDdjFallPdf[j];
                    }
                }
            }

            presenter.Model.Data.JitterGraphTbl[5].GraphControl.MakeGraphData(pDdjHistogramData);
        }
        #endregion

    }
}
