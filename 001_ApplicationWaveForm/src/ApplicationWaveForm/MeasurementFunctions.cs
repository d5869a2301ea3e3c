/*
 * Turns 1000-bin jitter hit histograms into 100-bucket graph data, and computes total jitter and
 * eye opening for a set of bit error rates. In these histograms bin 500 is zero offset and one bin
 * is 0.001 of the jitter unit. CreateRjpjPdfGraph and CreateCompositePdfGraph each find the
 * occupied span of a histogram and widen it by 20% symmetrically about bin 500. They then re-bin
 * it into 100 buckets by one of three rules chosen by the span width, and divide by sample counts
 * held in the presenter's model. Each hands three entries (all, rise and fall edges) to a graph
 * control in JitterGraphTbl. CreateRjpjPdfGraph also overlays a two-Gaussian estimate built from
 * RMS and left/right PJ positions, the same formula CalcEstimateHistogram samples over all 1000
 * bins. CalcTjEyeOpening fills 22 BER entries through inverf, a piecewise rational inverse error
 * function.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    static partial class MeasurementFunctions
    {
        #region Jitter histogram

        // JPJ histogram data
        static void CreateRjpjPdfGraph(
            Int64[]     pllRjpjPdf,
            Int64[]     pllRjpjRisePdf,
            Int64[]     pllRjpjFallPdf,
            Double[]    pdRjrms,
            Double[]    pdPjleft,
            Double[]    pdPjright,
            ScopePresenter    presenter
            )
        {
            #region Valuable declaration.

            // Local value declaration
            int a;
            // Builds the RJPJ graph. Index 0, 1 and 2 of pdRjrms, pdPjleft and pdPjright pair with
            // pllRjpjPdf, pllRjpjRisePdf and pllRjpjFallPdf in that order, as the output loop
            // shows. Each PDF must hold at least 1000 bins, since bins 0 to 999 are read and
            // copied. Positions and RMS are in jitter units where 0.001 is one bin, so a position
            // p lands on bin (Int64)(p * 1000) + 500.
            int b;
            // Edges start past either end so the first non-zero bin sets both; if every bin is
            // zero they stay at 1000 and 0.
            Int64 lXleftMax = 1000;
            Int64 lXrightMax = 0;
            Double dLeftPoint = 0;
            Double dRightPoint = 0;
            Double dGaussDistSum = 0;
            Double dGaussDistRightSum = 0;
            Double dGaussDistLeftSum = 0;
            // In the widest branch dWindow is the running right edge of the current bucket,
            // measured from lXleftMax. In the middle branch it is the absolute, possibly
            // fractional, bin where the current bucket starts.
            Double dWindow = 0;
            // Whole-bin offset from lXleftMax where the current bucket starts in the widest
            // branch; it trails dWindow by one bucket.
            Int64 lXleft = 0;
            Double dSubwindow = 1;
            Double dLeftSum = 0;
            Double dFallSum = 0;
            Double dRightSum = 0;
            // Jitter-unit x position, (bin - 500) / 1000, at which the Gaussian estimate is
            // sampled for the current bucket. It starts at the window's left edge and advances one
            // bucket width per bucket, so a span of 192 bins steps it by 0.00192.
            Double dLeft = 0;
            // One-shot flags for the middle branch. Each turns 1 once its PJ marker has been
            // placed, because a bin split between two buckets is visited by both.
            Int64 lJpjMeasureEnd = 0;
            Int64 lJpjMeasureStart = 0;
            Int64 lRjpjRiseEnd = 0;
            Int64 lRjpjRiseStart = 0;
            Int64 lRjpjFallEnd = 0;
            Int64 lRjpjFallStart = 0;
            // Result array
            Double[] dRjpjHist = new double[100];
            Double[] dRjpjHistRise = new double[100];
            Double[] dRjpjHistFall = new double[100];
            Double[] dGaussData = new double[100];
            Double[] dGaussDataLeft = new double[100];
            Double[] dGaussDataRight = new double[100];
            // Per-bucket PJ markers: 1 where a bucket covers the bin of a left or right PJ
            // position, 0 elsewhere. The Rise and Fall arrays use the index 1 and index 2
            // positions.
            Double[] dJpjPoint = new double[100];
            Double[] dJpjRisePoint = new double[100];
            Double[] dJpjFallPoint = new double[100];

            #endregion

            // Array initialize. 
            for (a = 0; a < 100; a++)
            {
                dRjpjHist[a] = 0;
                dRjpjHistRise[a] = 0;
                dRjpjHistFall[a] = 0;
                dGaussData[a] = 0;
                dGaussDataLeft[a] = 0;
                dGaussDataRight[a] = 0;
                dJpjPoint[a] = 0;
                dJpjRisePoint[a] = 0;
                dJpjFallPoint[a] = 0;
            }


            // Check left and right edge of [0~999] sample.
            for (a = 0; a < 1000; a++)
            {
                if (pllRjpjPdf[a] != 0)
                {
                    if (a < lXleftMax)
                    {
                        lXleftMax = a;
                    }
                    if (a > lXrightMax)
                    {
                        lXrightMax = a;
                    }
                }
            }
            // Make offset by 500
            lXleftMax -= 500;
            // Edges are now signed bin distances from the centre bin 500; for example, occupied
            // bins 430 to 580 give -70 and 80.
            lXrightMax -= 500;

            // Estimate window position.
            dLeftPoint = (pdPjleft[0] - 3 * pdRjrms[0])*1000;
            // Expected reach of the jitter, three RMS beyond each PJ position, converted to bins.
            // Pjleft -0.03, Pjright 0.04 and Rjrms 0.01 give -60 and 70.
            dRightPoint = (pdPjright[0] + 3 * pdRjrms[0])*1000;
            // Estimate right window.
            if (lXrightMax > (Int64)dRightPoint)
            {
                // The right edge keeps whichever reaches further: the observed 80 beats the
                // estimated 70 in the running example, so 80 stays.
                lXrightMax = lXrightMax;
            }
            else
            {
                lXrightMax = (Int64)(dRightPoint );
            }
            // Estimate left window.
            if (Math.Abs(lXleftMax) > Math.Abs((Int64)dLeftPoint ))
            {
                // The left side compares magnitudes because both values are normally negative;
                // |-70| beats |-60|, so -70 stays.
                lXleftMax = lXleftMax ;
            }
            else
            {
                lXleftMax = (Int64)(dLeftPoint);
            }

            // Estimate large window.
            if (lXrightMax > Math.Abs(lXleftMax))
            {
                // The window is made symmetric about the centre: the wider side grows by 20% and
                // the other side mirrors it. Continuing the example, 80 exceeds 70, so the right
                // becomes 96 and the left -96.
                lXrightMax = (Int64)(lXrightMax * 1.2);
                lXleftMax = -1 * lXrightMax;
            }
            else
            {
                lXleftMax = (Int64)(lXleftMax * 1.2);
                lXrightMax = -1 * lXleftMax;
            }
            // Back to bin indices, 404 to 596 in the example, a span of 192 that selects the
            // middle branch. The window is symmetric about bin 500, so a span of at most 1000
            // never starts below bin 0.
            lXrightMax += 500;
            lXleftMax += 500;


            // The span is wider than the 1000-bin array, so each bucket takes a whole-bin stretch
            // and bins outside 0 to 999 are skipped. A span of 1200 gives 12 bins per bucket
            // starting at bin -100, so the first buckets read nothing and stay zero.
            if (lXrightMax - lXleftMax > 1000)
            {
                dSubwindow = ((double)lXrightMax - (double)lXleftMax) / 100;
                dLeft = (double)((lXleftMax - 500.0) / 1000);
                dLeftPoint = (pdPjleft[0] - 3 * pdRjrms[0]) * 1000; // Posisition of left 3 sigma 
                dRightPoint = (pdPjright[0] + 3 * pdRjrms[0]) * 1000; // posisition of right 3 sigma 
                for (a = 0; a < 100; a++)
                {
                    // Bucket a covers offsets lXleft up to but not including (Int64)dWindow.
                    // Fractional widths are truncated, so no bin is shared between buckets.
                    dWindow += dSubwindow; // y window
                    // Estimate spread histogram.
                    for (b = 0; b < (Int64)dWindow - lXleft; b++)
                    {
                        // Out-of-range bins are skipped for the sums but still tested for PJ
                        // markers below. Each bin lies in one bucket only, so these markers need
                        // no one-shot flags.
                        if ((b + lXleft + lXleftMax) < 1000 && (b + lXleft + lXleftMax) >= 0)
                        {
                            dRjpjHist[a] += pllRjpjPdf[b + lXleft + lXleftMax];
                            dRjpjHistRise[a] += pllRjpjRisePdf[b + lXleft + lXleftMax];
                            dRjpjHistFall[a] += pllRjpjFallPdf[b + lXleft + lXleftMax];
                        }

                        // Estimate sampling interval exist within 3 sigma window.
                        if (((b + lXleft + lXleftMax) == (Int64)(pdPjleft[0] * 1000) + 500) ||
                            ((b + lXleft + lXleftMax) == (Int64)(pdPjright[0] * 1000) + 500))
                        {
                            dJpjPoint[a] = 1;
                        }
                        if (((b + lXleft + lXleftMax) == (Int64)(pdPjleft[1] * 1000) + 500) ||
                            ((b + lXleft + lXleftMax) == (Int64)(pdPjright[1] * 1000) + 500))
                        {
                            dJpjRisePoint[a] = 1;
                        }
                        if (((b + lXleft + lXleftMax) == (Int64)(pdPjleft[2] * 1000) + 500) ||
                            ((b + lXleft + lXleftMax) == (Int64)(pdPjright[2] * 1000) + 500))
                        {
                            dJpjFallPoint[a] = 1;
                        }
                    }
                    // The next bucket starts where this one ended, truncated to a whole bin.
                    lXleft = (Int64)(dWindow);

                    // Esimate Estimate distribution (Left and Right) Eye optening.                    
                    dGaussData[a] = Math.Exp(-1 * (dLeft - pdPjleft[0]) * (dLeft - pdPjleft[0]) / (2 * pdRjrms[0] * pdRjrms[0])) +
                                    Math.Exp(-1 * (dLeft - pdPjright[0]) * (dLeft - pdPjright[0]) / (2 * pdRjrms[0] * pdRjrms[0]));
                    // dGaussDataLeft and dGaussDataRight repeat the two-Gaussian sum with the
                    // index 1 and index 2 RMS and PJ positions, which the output pairs with the
                    // rise and fall PDFs respectively.
                    dGaussDataLeft[a] = Math.Exp(-1 * (dLeft - pdPjleft[1]) * (dLeft - pdPjleft[1]) / (2 * pdRjrms[1] * pdRjrms[1])) +
                                        Math.Exp(-1 * (dLeft - pdPjright[1]) * (dLeft - pdPjright[1]) / (2 * pdRjrms[1] * pdRjrms[1]));
                    dGaussDataRight[a] = Math.Exp(-1 * (dLeft - pdPjleft[2]) * (dLeft - pdPjleft[2]) / (2 * pdRjrms[2] * pdRjrms[2])) +
                                         Math.Exp(-1 * (dLeft - pdPjright[2]) * (dLeft - pdPjright[2]) / (2 * pdRjrms[2] * pdRjrms[2]));
                    // Estimate gauss distribution sum.
                    dGaussDistSum += dGaussData[a];
                    // These running sums let the normalisation loop scale each estimate so its 100
                    // buckets add up to 1.
                    dGaussDistLeftSum += dGaussDataLeft[a];
                    dGaussDistRightSum += dGaussDataRight[a];

                    // Y window distance increment.
                    dLeft += (double)(((double)lXrightMax - (double)lXleftMax) / 100000.0);
                }

                // Hit number normalize.
                for (a = 0; a < 100; a++)
                {
                    // Bucket hits become fractions of the measured sample counts from the
                    // presenter's model. The dividend is a double, so a zero count yields infinity
                    // or NaN rather than an exception.
                    dRjpjHist[a] = dRjpjHist[a] / presenter.Model.Data.psRjpjmessamples;
                    dRjpjHistRise[a] = dRjpjHistRise[a] / presenter.Model.Data.psRjpjRisemessamples;
                    dRjpjHistFall[a] = dRjpjHistFall[a] / presenter.Model.Data.psRjpjFallmessamples;
                    // Each Gaussian estimate is divided by its own sum, so its buckets total 1 and
                    // can be drawn on the same scale as the hit fractions.
                    dGaussData[a] = dGaussData[a] / dGaussDistSum;
                    dGaussDataLeft[a] = dGaussDataLeft[a] / dGaussDistLeftSum;
                    dGaussDataRight[a] = dGaussDataRight[a] / dGaussDistRightSum;
                }
            }
            else if (lXrightMax - lXleftMax > 100)
            {
                // For spans of 101 to 1000 bins, buckets are dSubwindow bins wide, usually
                // fractional. A bin cut by a bucket boundary is shared between the two neighbours
                // in proportion to the overlap.
                dSubwindow = ((double)lXrightMax - (double)lXleftMax) / 100;
                dLeft = (double)((lXleftMax - 500.0) / 1000);
                // Buckets start at the absolute window edge, 404 in the example, and step by 1.92
                // bins.
                dWindow = lXleftMax;
                for (a = 0; a < 100; a++)
                {                    
                    // Per line make spread histogram.
                    dLeftSum = 0;
                    dRightSum = 0;
                    dFallSum = 0;
                    // The +0.9 stretches the loop end so the bin holding the fractional right edge
                    // is included. With dWindow 405.92 and dSubwindow 1.92 the loop visits bins
                    // 405, 406 and 407.
                    for (b = (int)dWindow; b < (Int64)(dWindow + dSubwindow + 0.9); b++)
                    {
                        if (b == (Int64)dWindow)
                        {
                            // The first bin counts only from dWindow to its upper edge, so bin 405
                            // with dWindow 405.92 gets weight 0.08.
                            dLeftSum += pllRjpjPdf[b] * (1 - (dWindow - b));
                            dRightSum += pllRjpjRisePdf[b] * (1 - (dWindow - b));
                            dFallSum += pllRjpjFallPdf[b] * (1 - (dWindow - b));
                        }
                        else if (b == (Int64)(dWindow + dSubwindow))
                        {
                            // The last bin counts only up to the right edge dWindow + dSubwindow.
                            // 407.84 gives bin 407 weight 0.84, so with bin 406 at full weight the
                            // bucket totals 0.08 + 1 + 0.84 = 1.92 bins.
                            dLeftSum += pllRjpjPdf[b] * (dWindow + dSubwindow - b);
                            dRightSum += pllRjpjRisePdf[b] * (dWindow + dSubwindow - b);
                            dFallSum += pllRjpjFallPdf[b] * (dWindow + dSubwindow - b);
                        }
                        else
                        {
                            dLeftSum += pllRjpjPdf[b];
                            dRightSum += pllRjpjRisePdf[b];
                            dFallSum += pllRjpjFallPdf[b];
                        }

                        // Estimate leayst sample interval
                        if ((b == (Int64)(pdPjleft[0] * 1000 + 500)) && (lJpjMeasureStart == 0))
                        {
                            // Only the first bucket to reach a PJ bin marks it; the flag keeps the
                            // neighbour that shares the split bin from marking it again.
                            dJpjPoint[a] = 1;
                            lJpjMeasureStart = 1;
                        }
                        else if ((b == (Int64)(pdPjright[0] * 1000 + 500)) && (lJpjMeasureEnd == 0))
                        {
                            dJpjPoint[a] = 1;
                            lJpjMeasureEnd = 1;
                        }
                        if ((b == (Int64)(pdPjleft[1] * 1000 + 500)) && (lRjpjRiseStart == 0))
                        {
                            dJpjRisePoint[a] = 1;
                            lRjpjRiseStart = 1;
                        }
                        else if ((b == (Int64)(pdPjright[1] * 1000 + 500)) && (lRjpjRiseEnd == 0))
                        {
                            dJpjRisePoint[a] = 1;
                            lRjpjRiseEnd = 1;
                        }
                        if ((b == (Int64)(pdPjleft[2] * 1000 + 500)) && (lRjpjFallStart == 0))
                        {
                            dJpjFallPoint[a] = 1;
                            lRjpjFallStart = 1;
                        }
                        else if ((b == (Int64)(pdPjright[2] * 1000 + 500)) && (lRjpjFallEnd == 0))
                        {
                            dJpjFallPoint[a] = 1;
                            lRjpjFallEnd = 1;
                        }
                    }
                    // Increment x window.
                    dWindow += dSubwindow;


                    // Estimate gauss distribution per one sample.
                    dGaussData[a] = Math.Exp(-1 * (dLeft - pdPjleft[0]) * (dLeft - pdPjleft[0]) / (2 * pdRjrms[0] * pdRjrms[0])) +
                                    Math.Exp(-1 * (dLeft - pdPjright[0]) * (dLeft - pdPjright[0]) / (2 * pdRjrms[0] * pdRjrms[0]));
                    // These are the same two-Gaussian estimates as in the widest branch, sampled
                    // at this bucket's left edge dLeft.
                    dGaussDataLeft[a] = Math.Exp(-1 * (dLeft - pdPjleft[1]) * (dLeft - pdPjleft[1]) / (2 * pdRjrms[1] * pdRjrms[1])) +
                                        Math.Exp(-1 * (dLeft - pdPjright[1]) * (dLeft - pdPjright[1]) / (2 * pdRjrms[1] * pdRjrms[1]));
                    dGaussDataRight[a] = Math.Exp(-1 * (dLeft - pdPjleft[2]) * (dLeft - pdPjleft[2]) / (2 * pdRjrms[2] * pdRjrms[2])) +
                                         Math.Exp(-1 * (dLeft - pdPjright[2]) * (dLeft - pdPjright[2]) / (2 * pdRjrms[2] * pdRjrms[2]));

                    // Each hitted data.
                    dRjpjHist[a] = dLeftSum;
                    dRjpjHistRise[a] = dRightSum;
                    dRjpjHistFall[a] = dFallSum;

                    // Estimate gauss distribution sum.
                    dGaussDistSum += dGaussData[a];
                    dGaussDistLeftSum += dGaussDataLeft[a];
                    dGaussDistRightSum += dGaussDataRight[a];

                    //dx increment.
                    dLeft += (double)(((double)lXrightMax - (double)lXleftMax) / 100000.0);
                }

                // Hit normalize.
                for (a = 0; a < 100; a++)
                {
                    dRjpjHist[a] = dRjpjHist[a] / presenter.Model.Data.psRjpjmessamples;
                    dRjpjHistRise[a] = dRjpjHistRise[a] / presenter.Model.Data.psRjpjRisemessamples;
                    dRjpjHistFall[a] = dRjpjHistFall[a] / presenter.Model.Data.psRjpjFallmessamples;
                    dGaussData[a] = dGaussData[a] / dGaussDistSum;
                    dGaussDataLeft[a] = dGaussDataLeft[a] / dGaussDistLeftSum;
                    dGaussDataRight[a] = dGaussDataRight[a] / dGaussDistRightSum;
                }
            }
            else
            {
                // Set right edge.
                lXrightMax = 550;
                // Set left edge.
                lXleftMax = 450;
                // Calculate left position.
                dLeft = (double)((lXleftMax - 500) / 1000.0);

                // point estimate.
                for (a = 0; a < 100; a++)
                {
                    // For spans of 100 bins or fewer, a fixed window of bins 450 to 549 is used,
                    // one bin per bucket. dLeft starts at -0.05 and steps 0.001, one bin width;
                    // lXrightMax 550 makes dJitterMax report 0.05.
                    dRjpjHist[a] = pllRjpjPdf[a + lXleftMax];
                    dRjpjHistRise[a] = pllRjpjRisePdf[a + lXleftMax];
                    dRjpjHistFall[a] = pllRjpjFallPdf[a + lXleftMax];

                    // Estimate Estimate distribution (Left and Right) Eye optening.
                    dGaussData[a] = Math.Exp(-1 * (dLeft - pdPjleft[0]) * (dLeft - pdPjleft[0]) / (2 * pdRjrms[0] * pdRjrms[0])) +
                                    Math.Exp(-1 * (dLeft - pdPjright[0]) * (dLeft - pdPjright[0]) / (2 * pdRjrms[0] * pdRjrms[0]));
                    dGaussDataLeft[a] = Math.Exp(-1 * (dLeft - pdPjleft[1]) * (dLeft - pdPjleft[1]) / (2 * pdRjrms[1] * pdRjrms[1])) +
                                        Math.Exp(-1 * (dLeft - pdPjright[1]) * (dLeft - pdPjright[1]) / (2 * pdRjrms[1] * pdRjrms[1]));
                    dGaussDataRight[a] = Math.Exp(-1 * (dLeft - pdPjleft[2]) * (dLeft - pdPjleft[2]) / (2 * pdRjrms[2] * pdRjrms[2])) +
                                         Math.Exp(-1 * (dLeft - pdPjright[2]) * (dLeft - pdPjright[2]) / (2 * pdRjrms[2] * pdRjrms[2]));

                    // Estimate gauss distribution sum.
                    dGaussDistSum += dGaussData[a];
                    dGaussDistLeftSum += dGaussDataLeft[a];
                    dGaussDistRightSum += dGaussDataRight[a];

                    // Increment left position.
                    dLeft += 0.001;

                    // A bucket is a single bin here, so a PJ position p marks bucket a when
                    // (Int64)(p * 1000) + 500 equals a + 450.
                    if ((a + lXleftMax) == (Int64)(pdPjleft[0] * 1000) + 500)
                    {
                        dJpjPoint[a] = 1;
                    }
                    else if ((a + lXleftMax) == (Int64)(pdPjright[0] * 1000) + 500)
                    {
                        dJpjPoint[a] = 1;
                    }
                    if ((a + lXleftMax) == (Int64)(pdPjleft[1] * 1000) + 500)
                    {
                        dJpjRisePoint[a] = 1;
                    }
                    else if ((a + lXleftMax) == (Int64)(pdPjright[1] * 1000) + 500)
                    {
                        dJpjRisePoint[a] = 1;
                    }
                    if ((a + lXleftMax) == (Int64)(pdPjleft[2] * 1000) + 500)
                    {
                        dJpjFallPoint[a] = 1;
                    }
                    else if ((a + lXleftMax) == (Int64)(pdPjright[2] * 1000) + 500)
                    {
                        dJpjFallPoint[a] = 1;
                    }
                }

                // Hit normalize.
                for (a = 0; a < 100; a++)
                {
                    dRjpjHist[a] = dRjpjHist[a] / presenter.Model.Data.psRjpjmessamples;
                    dRjpjHistRise[a] = dRjpjHistRise[a] / presenter.Model.Data.psRjpjRisemessamples;
                    dRjpjHistFall[a] = dRjpjHistFall[a] / presenter.Model.Data.psRjpjFallmessamples;
                    dGaussData[a] = dGaussData[a] / dGaussDistSum;
                    dGaussDataLeft[a] = dGaussDataLeft[a] / dGaussDistLeftSum;
                    dGaussDataRight[a] = dGaussDataRight[a] / dGaussDistRightSum;
                }
            }

            // One entry is packed per edge set (0 all, 1 rise, 2 fall), each with the 100 bucket
            // values, the Gaussian estimate, the PJ markers and a full copy of the 1000-bin input.
            RjpjHistogramData[] rhd = new RjpjHistogramData[3];
            for (a = 0; a < 3; a++)
            {
                rhd[a] = new RjpjHistogramData();

                rhd[a].dSampleHit = new Double[100];
                rhd[a].dEstimateSampleHit = new Double[100];
                rhd[a].dEstimatePjHit = new Double[100];
                rhd[a].lSampleHit = new Int64[1000];
            }

            for (a = 0; a < 3; a++)
            {
                rhd[a].lSampleLen = 100;
                // Window edges go back to jitter units; bins 404 and 596 give -0.096 and 0.096.
                rhd[a].dJitterMax = (double)((lXrightMax - 500) / 1000.0);
                rhd[a].dJitterMin = (double)((lXleftMax - 500) / 1000.0);
                if (a == 0)
                {
                    rhd[a].llSamples = presenter.Model.Data.psRjpjmessamples;
                    // Buffer.BlockCopy counts bytes, so 100 * sizeof(double) is 800 bytes covering
                    // all 100 buckets, and the 1000-bin copy moves 8000 bytes.
                    Buffer.BlockCopy(dRjpjHist, 0, rhd[a].dSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dGaussData, 0, rhd[a].dEstimateSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dJpjPoint, 0, rhd[a].dEstimatePjHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjPdf, 0, rhd[a].lSampleHit, 0, 1000 * sizeof(long));
                }
                else if (a == 1)
                {
                    rhd[a].llSamples = presenter.Model.Data.psRjpjRisemessamples;
                    Buffer.BlockCopy(dRjpjHistRise, 0, rhd[a].dSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dGaussDataLeft, 0, rhd[a].dEstimateSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dJpjRisePoint, 0, rhd[a].dEstimatePjHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjRisePdf, 0, rhd[a].lSampleHit, 0, 1000 * sizeof(long));
                }
                else if (a == 2)
                {
                    rhd[a].llSamples = presenter.Model.Data.psRjpjFallmessamples;
                    Buffer.BlockCopy(dRjpjHistFall, 0, rhd[a].dSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dGaussDataRight, 0, rhd[a].dEstimateSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dJpjFallPoint, 0, rhd[a].dEstimatePjHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjFallPdf, 0, rhd[a].lSampleHit, 0, 1000 * sizeof(long));
                }

                rhd[a].dRjrms = pdRjrms[a];
                // Peak-to-peak PJ is the distance between the right and left positions, e.g. 0.04
                // - (-0.03) = 0.07.
                rhd[a].dPjpp = Math.Abs(pdPjright[a] - pdPjleft[a]);
            }
            // Graph slot 4 of JitterGraphTbl receives the three entries.
            presenter.Model.Data.JitterGraphTbl[4].GraphControl.MakeGraphData(rhd);
        }

        /// <summary>
        /// Builds the composite graph, in which TJ, DDJ and RJPJ histograms, each for all, rise and
        /// fall edges, share one window. Every input PDF must hold at least 1000 bins. lChannel
        /// only picks the all-edge count from psTjmessamples; the rise and fall counts are not
        /// indexed by channel.
        /// </summary>
        static void CreateCompositePdfGraph(
            Int64[]     pllTiePdf, 
            Int64[]     pllTieRisePdf, 
            Int64[]     pllTieFallPdf, 
            Double[]    pdDdjPdf, 
            Double[]    pdDdjRisePdf, 
            Double[]    pdDdjFallPdf, 
            Int64[]     pllRjpjPdf, 
            Int64[]     pllRjpjRisePdf, 
            Int64[]     pllRjpjFallPdf, 
            Int64       lChannel,
            ScopePresenter presenter
            )
        {

            #region Valuable declaration.

            int a;
            int b;

            Int64 lXleftMax = 1000;
            Int64 lXrightMax = 0;
            Int64 lXleft = 0;
            Double dSubwindow = 1;
            Double dWindow = 0;
            // TJ hit sums
            Double dTjSum = 0;
            Double dTjRiseSum = 0;
            Double dTjFallSum = 0;
            // DDJ hit sums
            Double dDdjSum = 0;
            Double dDdjRiseSum = 0;
            Double dDdjFallSum = 0;
            // RJPJ hit sums
            Double dRjpjSum = 0;
            Double dRjpjRiseSum = 0;
            Double dRjpjFallSum = 0;

            // Result data
            Double[] dTjPdf = new Double[100];
            Double[] dTjRisePdf = new Double[100];
            Double[] dTjFallPdf = new Double[100];
            Double[] dOnlyDdjPdf = new Double[100];
            Double[] dOnlyDdjRisePdf = new Double[100];
            Double[] dOnlyDdjFallPdf = new Double[100];
            Double[] dOnlyRjpjPdf = new Double[100];
            Double[] dOnlyRjpjRisePdf = new Double[100];
            Double[] dOnlyRjpjFallPdf = new Double[100];

            #endregion

            for (a = 0; a < 100; a++)
            {
                dTjPdf[a] = 0;
                dTjRisePdf[a] = 0;
                dTjFallPdf[a] = 0;
                dOnlyDdjPdf[a] = 0;
                dOnlyDdjRisePdf[a] = 0;
                dOnlyDdjFallPdf[a] = 0;
                dOnlyRjpjPdf[a] = 0;
                dOnlyRjpjRisePdf[a] = 0;
                dOnlyRjpjFallPdf[a] = 0;
            }

            // Estimate TJ.
            for (a = 0; a < 1000; a++)
            {
                // Extents come from the model's psTiePdf rather than the pllTiePdf argument, and
                // no RMS or PJ estimate widens them here.
                if (presenter.Model.Data.psTiePdf[a] != 0)
                {
                    if (a < lXleftMax)
                    {
                        lXleftMax = a;
                    }
                    if (a > lXrightMax)
                    {
                        lXrightMax = a;
                    }
                }
            }

            // Make offset 500.
            lXleftMax -= 500;
            lXrightMax -= 500;

            // Estimate TJ size.
            if (lXrightMax > Math.Abs(lXleftMax))
            {
                // This is the same symmetric 20% widening as in CreateRjpjPdfGraph. Occupied bins
                // 430 to 580 give offsets -70 and 80, then 96 and -96, then bins 404 to 596.
                lXrightMax = (Int64)(lXrightMax * 1.2);
                lXleftMax = -1 * lXrightMax;
            }
            else
            {
                lXleftMax = (Int64)(lXleftMax * 1.2);
                lXrightMax = -1 * lXleftMax;
            }
            lXrightMax += 500;
            lXleftMax += 500;

            // Set TJ size. 
            if (lXrightMax - lXleftMax > 1000)
            {
                // Widest case: whole-bin buckets, with bins outside 0 to 999 skipped, as in
                // CreateRjpjPdfGraph.
                dSubwindow = ((double)lXrightMax - (double)lXleftMax) / 100;
                for (a = 0; a < 100; a++) // x window
                {
                    dWindow += dSubwindow;

                    // Bucket a takes offsets lXleft to (Int64)dWindow - 1 from lXleftMax, so each
                    // bin feeds exactly one bucket.
                    for (b = 0; b < (Int64)dWindow - lXleft; b++)
                    {
                        if ((b + lXleft + lXleftMax) < 1000 && (b + lXleft + lXleftMax) >= 0)
                        {
                            dTjPdf[a] += pllTiePdf[b + lXleft + lXleftMax];
                            dTjRisePdf[a] += pllTieRisePdf[b + lXleft + lXleftMax];
                            dTjFallPdf[a] += pllTieFallPdf[b + lXleft + lXleftMax];

                            dOnlyDdjPdf[a] += pdDdjPdf[b + lXleft + lXleftMax];
                            dOnlyDdjRisePdf[a] += pdDdjRisePdf[b + lXleft + lXleftMax];
                            dOnlyDdjFallPdf[a] += pdDdjFallPdf[b + lXleft + lXleftMax];

                            dOnlyRjpjPdf[a] += pllRjpjPdf[b + lXleft + lXleftMax];
                            dOnlyRjpjRisePdf[a] += pllRjpjRisePdf[b + lXleft + lXleftMax];
                            dOnlyRjpjFallPdf[a] += pllRjpjFallPdf[b + lXleft + lXleftMax];
                        }
                    }
                    lXleft = (Int64)dWindow;
                }

                for (a = 0; a < 100; a++)
                {
                    // All nine curves are divided by the TJ sample counts, so the DDJ and RJPJ
                    // buckets are scaled against the TJ totals rather than their own counts.
                    dTjPdf[a] = dTjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dTjRisePdf[a] = dTjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dTjFallPdf[a] = dTjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyDdjPdf[a] = dOnlyDdjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyDdjRisePdf[a] = dOnlyDdjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyDdjFallPdf[a] = dOnlyDdjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyRjpjPdf[a] = dOnlyRjpjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyRjpjRisePdf[a] = dOnlyRjpjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyRjpjFallPdf[a] = dOnlyRjpjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                }
            }
            else if (lXrightMax - lXleftMax > 100)
            {
                // Middle case: fractional buckets with overlap-weighted boundary bins, applied to
                // all nine PDFs.
                dSubwindow = ((double)lXrightMax - (double)lXleftMax) / 100;
                dWindow = lXleftMax;
                for (a = 0; a < 100; a++) // x window
                {
                    // Hit sum initialization.
                    dTjSum = 0;
                    dTjRiseSum = 0;
                    dTjFallSum = 0;
                    dDdjSum = 0;
                    dDdjRiseSum = 0;
                    dDdjFallSum = 0;
                    dRjpjSum = 0;
                    dRjpjRiseSum = 0;
                    dRjpjFallSum = 0;

                    // One sample length each hit sample calculation.
                    for (b = (int)dWindow; b < (Int64)(dWindow + dSubwindow + 0.9); b++)
                    {
                        // First, last and interior bins take the same weights as in
                        // CreateRjpjPdfGraph, so a bucket 1.92 bins wide gathers 1.92 bins' worth
                        // of hits from each PDF.
                        if (b == (Int64)dWindow)
                        {
                            // TJ hit
                            dTjSum += pllTiePdf[b] * (1 - (dWindow - b));
                            dTjRiseSum += pllTieRisePdf[b] * (1 - (dWindow - b));
                            dTjFallSum += pllTieFallPdf[b] * (1 - (dWindow - b));

                            // DDJ hit
                            dDdjSum += pdDdjPdf[b] * (1 - (dWindow - b));
                            dDdjRiseSum += pdDdjRisePdf[b] * (1 - (dWindow - b));
                            dDdjFallSum += pdDdjFallPdf[b] * (1 - (dWindow - b));

                            //RJPJ hit
                            dRjpjSum += pllRjpjPdf[b] * (1 - (dWindow - b));
                            dRjpjRiseSum += pllRjpjRisePdf[b] * (1 - (dWindow - b));
                            dRjpjFallSum += pllRjpjFallPdf[b] * (1 - (dWindow - b));
                        }
                        else if (b == (Int64)(dWindow + dSubwindow))
                        {
                            // TJ hit
                            dTjSum += pllTiePdf[b] * (dWindow + dSubwindow - b);
                            dTjRiseSum += pllTieRisePdf[b] * (dWindow + dSubwindow - b);
                            dTjFallSum += pllTieFallPdf[b] * (dWindow + dSubwindow - b);

                            // DDJ hit
                            dDdjSum += pdDdjPdf[b] * (dWindow + dSubwindow - b);
                            dDdjRiseSum += pdDdjRisePdf[b] * (dWindow + dSubwindow - b);
                            dDdjFallSum += pdDdjFallPdf[b] * (dWindow + dSubwindow - b);

                            //RJPJ hit
                            dRjpjSum += pllRjpjPdf[b] * (dWindow + dSubwindow - b);
                            dRjpjRiseSum += pllRjpjRisePdf[b] * (dWindow + dSubwindow - b);
                            dRjpjFallSum += pllRjpjFallPdf[b] * (dWindow + dSubwindow - b);
                        }
                        else
                        {
                            // TJ hit
                            dTjSum += pllTiePdf[b];
                            dTjRiseSum += pllTieRisePdf[b];
                            dTjFallSum += pllTieFallPdf[b];

                            // DDJ hit
                            dDdjSum += pdDdjPdf[b];
                            dDdjRiseSum += pdDdjRisePdf[b];
                            dDdjFallSum += pdDdjFallPdf[b];

                            //RJPJ hit
                            dRjpjSum += pllRjpjPdf[b];
                            dRjpjRiseSum += pllRjpjRisePdf[b];
                            dRjpjFallSum += pllRjpjFallPdf[b];
                        }
                    }

                    // Move to next window.
                    dWindow += dSubwindow;

                    // Hit sample set.
                    dTjPdf[a] = dTjSum;
                    dTjRisePdf[a] = dTjRiseSum;
                    dTjFallPdf[a] = dTjFallSum;

                    dOnlyDdjPdf[a] = dDdjSum;
                    dOnlyDdjRisePdf[a] = dDdjRiseSum;
                    dOnlyDdjFallPdf[a] = dDdjFallSum;

                    dOnlyRjpjPdf[a] = dRjpjSum;
                    dOnlyRjpjRisePdf[a] = dRjpjRiseSum;
                    dOnlyRjpjFallPdf[a] = dRjpjFallSum;
                }

                for (a = 0; a < 100; a++)
                {
                    dTjPdf[a] = dTjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dTjRisePdf[a] = dTjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dTjFallPdf[a] = dTjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyDdjPdf[a] = dOnlyDdjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyDdjRisePdf[a] = dOnlyDdjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyDdjFallPdf[a] = dOnlyDdjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyRjpjPdf[a] = dOnlyRjpjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyRjpjRisePdf[a] = dOnlyRjpjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyRjpjFallPdf[a] = dOnlyRjpjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                }
            }
            else
            {
                // Narrow case: fixed bins 450 to 549, one per bucket, reported as -0.05 to 0.05.
                lXrightMax = 550;
                lXleftMax = 450;
                for (a = 0; a < 100; a++)
                {
                    dTjPdf[a] = pllTiePdf[a + lXleftMax];
                    dTjRisePdf[a] = pllTieRisePdf[a + lXleftMax];
                    dTjFallPdf[a] = pllTieFallPdf[a + lXleftMax];

                    dOnlyDdjPdf[a] = pdDdjPdf[a + lXleftMax];
                    dOnlyDdjRisePdf[a] = pdDdjRisePdf[a + lXleftMax];
                    dOnlyDdjFallPdf[a] = pdDdjFallPdf[a + lXleftMax];

                    dOnlyRjpjPdf[a] = pllRjpjPdf[a + lXleftMax];
                    dOnlyRjpjRisePdf[a] = pllRjpjRisePdf[a + lXleftMax];
                    dOnlyRjpjFallPdf[a] = pllRjpjFallPdf[a + lXleftMax];
                }
                for (a = 0; a < 100; a++)
                {
                    dTjPdf[a] = dTjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dTjRisePdf[a] = dTjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dTjFallPdf[a] = dTjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyDdjPdf[a] = dOnlyDdjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyDdjRisePdf[a] = dOnlyDdjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyDdjFallPdf[a] = dOnlyDdjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                    dOnlyRjpjPdf[a] = dOnlyRjpjPdf[a] / presenter.Model.Data.psTjmessamples[lChannel];
                    dOnlyRjpjRisePdf[a] = dOnlyRjpjRisePdf[a] / presenter.Model.Data.psTjRisemessamples;
                    dOnlyRjpjFallPdf[a] = dOnlyRjpjFallPdf[a] / presenter.Model.Data.psTjFallmessamples;
                }
            }


            // Data push to compposite parameter.
            CompositeHistogramData[] chd = new CompositeHistogramData[3];
            for (a = 0; a < 3; a++)
            {
                chd[a] = new CompositeHistogramData();

                // The 100-bucket arrays carry the re-binned curves, and the 1000-entry arrays
                // carry raw copies of the inputs.
                chd[a].dTjSampleHit = new Double[100];
                chd[a].dRjpjSampleHit = new Double[100];
                chd[a].dDdjSampleHit = new Double[100];
                chd[a].lTjSampleHit = new Int64[1000];
                chd[a].lRjpjSampleHit = new Int64[1000];
                chd[a].lDdjSampleHit = new Int64[1000];
            }

            for (a = 0; a < 3; a++)
            {
                chd[a].lSampleLen = 100;
                chd[a].dJitterMax = (double)((lXrightMax - 500) / 1000.0);
                chd[a].dJitterMin = (double)((lXleftMax - 500) / 1000.0);
                if (a == 0)
                {
                    // Entry 0 takes the all-edge counts. The DDJ count comes from psDdjmessamples
                    // even though the DDJ buckets were divided by the TJ count.
                    chd[a].llTjSamples = presenter.Model.Data.psTjmessamples[lChannel];
                    chd[a].llRjpjSamples = presenter.Model.Data.psRjpjmessamples;
                    chd[a].llDdjSamples = presenter.Model.Data.psDdjmessamples;
                    Buffer.BlockCopy(dTjPdf, 0, chd[a].dTjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyRjpjPdf, 0, chd[a].dRjpjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyDdjPdf, 0, chd[a].dDdjSampleHit, 0, 100 * sizeof(double));
                    // The byte count uses sizeof(double), which equals sizeof(long) at 8 bytes, so
                    // all 1000 Int64 bins are copied.
                    Buffer.BlockCopy(pllTiePdf, 0, chd[a].lTjSampleHit, 0, 1000 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjPdf, 0, chd[a].lRjpjSampleHit, 0, 1000 * sizeof(double));
                    for (b = 0; b < 1000; b++)
                    {
                        // DDJ bins are doubles, so each is cast to Int64, dropping any fraction
                        // toward zero.
                        chd[a].lDdjSampleHit[b] = (Int64)pdDdjPdf[b];
                    }
                }
                else if (a == 1)
                {
                    chd[a].llTjSamples = presenter.Model.Data.psTjRisemessamples;
                    chd[a].llRjpjSamples = presenter.Model.Data.psRjpjRisemessamples;
                    chd[a].llDdjSamples = presenter.Model.Data.psDdjRisemessamples;
                    Buffer.BlockCopy(dTjRisePdf, 0, chd[a].dTjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyRjpjRisePdf, 0, chd[a].dRjpjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyDdjRisePdf, 0, chd[a].dDdjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(pllTieRisePdf, 0, chd[a].lTjSampleHit, 0, 1000 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjRisePdf, 0, chd[a].lRjpjSampleHit, 0, 1000 * sizeof(double));
                    for (b = 0; b < 1000; b++)
                    {
                        chd[a].lDdjSampleHit[b] = (Int64)pdDdjRisePdf[b];
                    }
                }
                else if (a == 2)
                {
                    chd[a].llTjSamples = presenter.Model.Data.psTjFallmessamples;
                    chd[a].llRjpjSamples = presenter.Model.Data.psRjpjFallmessamples;
                    chd[a].llDdjSamples = presenter.Model.Data.psDdjFallmessamples;
                    Buffer.BlockCopy(dTjFallPdf, 0, chd[a].dTjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyRjpjFallPdf, 0, chd[a].dRjpjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(dOnlyDdjFallPdf, 0, chd[a].dDdjSampleHit, 0, 100 * sizeof(double));
                    Buffer.BlockCopy(pllTieFallPdf, 0, chd[a].lTjSampleHit, 0, 1000 * sizeof(double));
                    Buffer.BlockCopy(pllRjpjFallPdf, 0, chd[a].lRjpjSampleHit, 0, 1000 * sizeof(double));
                    for (b = 0; b < 1000; b++)
                    {
                        chd[a].lDdjSampleHit[b] = (Int64)pdDdjFallPdf[b];
                    }
                }
            }
            // Graph slot 6 of JitterGraphTbl receives the three composite entries.
            presenter.Model.Data.JitterGraphTbl[6].GraphControl.MakeGraphData(chd);
        }

        /// <summary>
        /// Samples the two-Gaussian estimate on the 1000-bin grid, with x from -0.5 in steps of
        /// 0.001 so entry i sits at (i - 500) / 1000. It then divides by the total so the entries
        /// sum to 1. pdEstTiePdf must hold at least 1000 entries.
        /// </summary>
        static void CalcEstimateHistogram(
            Double dRjrms,
            Double dDjleft,
            Double dDjright,
            Double[] pdEstTiePdf
            )
        {
            int a;

            // Contribution.
            double x = -0.5;
            double dSum = 0;

            // Entire calcution x margine -500/1000 ~ 500/1000(ps)
            for (a = 0; a < 1000; a++)
            {

                // V(x) = exp(-(x - Djleft)^2/(2 * Rjrms^2)) + exp(-(x - Djright)^2/(2 * Rjrms^2))
                pdEstTiePdf[a] = Math.Exp(-1 * (x - dDjleft) * (x - dDjleft) / (2 * dRjrms * dRjrms)) +
                              Math.Exp(-1 * (x - dDjright) * (x - dDjright) / (2 * dRjrms * dRjrms));

                dSum += pdEstTiePdf[a];
                x += 0.001;
            }


            for (a = 0; a < 1000; a++)
            {
                // With Djleft -0.03, Djright 0.04 and Rjrms 0.01, the peaks fall near entries 470
                // and 540 and each holds about half of the total.
                pdEstTiePdf[a] = pdEstTiePdf[a] / dSum;
            }
        }

        #endregion Jitter histogram

        #region Tj ayeOpening

        /// <summary>
        /// Calculate total jitter and eye opening for each bit error rate.
        /// </summary>
        static void CalcTjEyeOpening(
            Double          dRjrms,
            Double          dDjdd,
            Double[]        pdTj,
            Double[]        pdEyeOpening,
            Double          td,
            Int64           lChannel,
            ScopePresenter presenter
            )
        {
            // For 22 bit error rates, fills pdTj with TJ = 2 * dTbUi * dRjrms + dDjdd and
            // pdEyeOpening with 1 - TJ, so both arrays need 22 entries and jitter is measured as a
            // fraction of 1. dTbUi is sqrt(2) * inverf(1 - BER / td).
            int a;
            double dBer;
            double dTbUi;
 
		    // Index a selects BER 10^-a for 0 to 18, and the extra rates 2.5e-3, 2.5e-5 and
		    // 2.5e-10 at 19, 20 and 21.
		    for(a=0;a<22;a++){
			    if(a==19)dBer=2.5/1000;
			    else if(a==20)dBer=2.5/100000;
			    else if(a==21)dBer=2.5/10000000000;
			    else dBer =Math.Pow(10,-1*a);

                // With td near 1, 1 - 1e-17 and 1 - 1e-18 round to exactly 1.0 in a double, which
                // inverf answers with its 9999 sentinel. Indices 17 and 18 use fixed multipliers
                // instead.
                if (a == 17)
                {
                    dTbUi = 6.0060188 * Math.Sqrt(2);
                }
                else if (a == 18)
                {
                    dTbUi = 6.192339 * Math.Sqrt(2);
                }
                else
                {
                    // Worked example with td 1 and a 1: BER 0.1 gives inverf(0.9) of about 1.1631
                    // and dTbUi of about 1.6449. With dRjrms 0.02 and dDjdd 0.1, TJ is 0.1658 and
                    // the eye opening 0.8342.
                    dTbUi = Math.Sqrt(2) * inverf(1.0 - dBer / td);
                }

                pdTj[a] = (2 * dTbUi * dRjrms + dDjdd);
			    // A BER larger than td makes the inverf argument negative, so TJ can fall below 0
			    // and is clamped.
			    if(pdTj[a] <0)
                {
				    pdTj[a]=0;
			    }
			    pdEyeOpening[a]=(1-pdTj[a]);
			    // When TJ exceeds 1 there is no eye, so both values are zeroed. A TJ of 0 can
			    // therefore mean either no jitter or a closed eye.
			    if(pdEyeOpening[a]<0){
				    pdTj[a]=0;
				    pdEyeOpening[a]=0;
			    }
		    }
        }

        /// <summary>
        /// Approximates the inverse error function with rational functions: a central form for |x|
        /// below 0.7, and a tail form in r = sqrt(-ln((1 - |x|) / 2)) beyond it. Inputs at or
        /// beyond plus or minus 1, where the true value is infinite, return the sentinels 9999 and
        /// -9999.
        /// </summary>
        static double inverf(double x)
        {
            // Parameter.
            double a0 = 0.886226899;
            double a1 = -1.645349621;
            double a2 = 0.914624893;
            double a3 = -0.140543331;
            double b1 = -2.118377725;
            double b2 = 1.442710462;
            double b3 = -0.329097515;
            double b4 = 0.012229801;
            double c0 = -1.970840454;
            double c1 = -1.624906493;
            double c2 = 3.429567803;
            double c3 = 1.641345311;
            double d1 = 3.5438892;
            double d2 = 1.6370678;

           // r,r2,d,n is variable.
            double r;
            double r2;
            double d;
            double n;

            // Exception handling.
            if (x >= 1)
            {
                // Callers get 9999 rather than infinity, so a TJ built from it is large but
                // finite.
                return 9999;
            }

            if (x <= -1)
            {
                return (-9999);
            }

            // If "x" is lower point about 0.7, calculate by this method.
            if (Math.Abs(x) < 0.7)
            {
                // Central form: x times a cubic over a quartic in x squared. For inverf(0.5), r is
                // 0.25, the numerator about 0.52986 and the denominator about 0.55548, giving
                // 0.47694.
                r = x * x;
                r2 = ((a3 * r + a2) * r + a1) * r + a0;
                d = (((b4 * r + b3) * r + b2) * r + b1) * r + 1;
                return x * (r2 / d);
            }

            // Calculate by this method.
            if (0.7 < x && x < 1.0)
            {
                // Upper tail: r grows as x nears 1; x 0.9 gives r of about 1.7308 and n / d of
                // about 1.1631.
                r = Math.Sqrt(-1 * Math.Log((-1 * x + 1) / 2));
                n = ((c3 * r + c2) * r + c1) * r + c0;
                d = (d2 * r + d1) * r + 1;
                return n / d;
            }
            else
            {
                // Every input not caught above ends here. It uses (x + 1) / 2 and negates the
                // result, mirroring the upper tail since inverf(-x) = -inverf(x).
                r = Math.Sqrt(-1 * Math.Log((x + 1) / 2));
                n = ((c3 * r + c2) * r + c1) * r + c0;
                d = (d2 * r + d1) * r + 1;
                return -1 * n / d;
            }

        }
        #endregion Tj ayeOpening 
    }
}
