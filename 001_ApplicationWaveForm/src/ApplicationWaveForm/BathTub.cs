/*
 * Turns measured and estimated jitter data into bathtub-curve, total-jitter PDF and eye-opening
 * graph data for one scope channel. CalcHistogram drives the flow: it reads settings and eye
 * measurements, gets a threshold and a deterministic-jitter PDF from CalcPixelThreshold, and
 * builds two bathtub curves with CreateBathtub. It then splits jitter into a deterministic width
 * and a random sigma, estimates a total-jitter PDF, and computes eye openings. Finally it sums a
 * moving window over the PDF and hands everything to CreateTjpdfGraph and CreateBathtubGraph.
 * CalcSmoothing and CalcDerivative are standalone helpers for averaging and differentiating
 * sampled data.
 */
using System;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        /// <summary>
        /// Creates graph data for bathtub curve.
        /// </summary>
        /// <param name="pdMesBathtub">Measured bathtub curve</param>
        /// <param name="pdEstBathtub">Estimated bathtub curve</param>
        /// <param name="pdRjdd">RjDD</param>
        /// <param name="pdDjdd">DjDD</param>
        /// <param name="dTj">Tj indices</param>
        /// <param name="dEyeOpening">EyeOpening indices</param>
        /// <param name="nCalcKind">Jitter kind</param>
        private static void CreateBathtubGraph(double[] pdMesBathtub, double[] pdEstBathtub, double[] pdMesRiseBathtub,
            double[] pdEstRiseBathtub, double[] pdMesFallBathtub, double[] pdEstFallBathtub, double[] pdRjdd, double[] pdDjdd, double[] dTj, double[] dTjRise, double[] dTjFall, double[] dEyeOpening,
            double[] dEyeOpeningRise, double[] dEyeOpeningFall, long lCalcMode, long llTjmessamples, long llTotalSamples,
            long lChannel, int nCalcKind, ScopePresenter presenter)
        {
            int nIndex_i, nIndex_j, nIndex2, nLoop;
            double dBer = 0;
            long lDataNum = 1;

            // Modes 0 and 1 both give three data sets (overall, rise, fall); any other mode keeps
            // one set. In mode 1 the rise and fall curves are never copied below, so their slots
            // hold zeros.
            if (lCalcMode == 0)
            {
                lDataNum = 3;
            }
            else if (lCalcMode == 1)
            {
                lDataNum = 3;
            }

            // A step of 1/0.099 (about 10.1) thins each long source curve to 100 points; for
            // example, point 50 reads source index (long)(50 * 10.1) = 505, and point 99 reads at
            // or near index 1000.
            double dStep = (double)(1e+00 / (0.099e+0 * 1e+0));
            double[] pdTransBathtubMes = new double[100];
            double[] pdTransRiseBathtubMes = new double[100];
            double[] pdTransFallBathtubMes = new double[100];
            double[] pdTransBathtubEst = new double[100];
            double[] pdTransRiseBathtubEst = new double[100];
            double[] pdTransFallBathtubEst = new double[100];

            // Crossing results are stored flat, 22 BER levels per data set, so set n and level k
            // sit at index n * 22 + k.
            double[] pdZIntercept = new double[(int)(22 * lDataNum)];
            double[] pdZSlope = new double[(int)(22 * lDataNum)];
            double[] pdEyeX = new double[22];
            double[] pdEyeY = new double[22];

            for (nIndex_i = 0; nIndex_i < 22 * lDataNum; nIndex_i++)
            {
                pdZIntercept[nIndex_i] = (double)0;
                pdZSlope[nIndex_i] = (double)0;
            }
            for (nIndex_i = 0; nIndex_i < 100; nIndex_i++)
            {
                pdTransBathtubMes[nIndex_i] = pdMesBathtub[(long)(nIndex_i * dStep)];
                pdTransBathtubEst[nIndex_i] = pdEstBathtub[(long)(nIndex_i * dStep)];
                // Only mode 0 thins the rise and fall curves; other modes leave those transfer
                // arrays at zero.
                if (lCalcMode == 0)
                {
                    pdTransRiseBathtubMes[nIndex_i] = pdMesRiseBathtub[(long)(nIndex_i * dStep)];
                    pdTransRiseBathtubEst[nIndex_i] = pdEstRiseBathtub[(long)(nIndex_i * dStep)];
                    pdTransFallBathtubMes[nIndex_i] = pdMesFallBathtub[(long)(nIndex_i * dStep)];
                    pdTransFallBathtubEst[nIndex_i] = pdEstFallBathtub[(long)(nIndex_i * dStep)];
                }
            }

            // For each data set and each of the 22 target BER levels, this walks the thinned
            // estimated curve looking for points where it crosses the target level.
            for (nLoop = 0; nLoop < lDataNum; nLoop++)
            {
                for (nIndex2 = 0; nIndex2 < 22; nIndex2++)
                {
                    nIndex_j = 0;
                    nIndex_i = 0;
                    for (; nIndex_i < 99; nIndex_i++)
                    {
                        double dCurZ = 0;
                        double dBathZ = 0;

                        // Levels 0 to 18 are the decades 1e-1 down to 1e-19; levels 19, 20 and 21
                        // are the fixed values 0.0025, 0.000025 and 0.00000000025, whose results
                        // later fill the J2, J4 and J9 fields.
                        if (nIndex2 < 19)
                        {
                            dBer = System.Math.Pow(10, -1.0 * (nIndex2 + 1));
                        }
                        else if (nIndex2 == 19)
                        {
                            dBer = 0.0025;
                        }
                        else if (nIndex2 == 20)
                        {
                            dBer = 0.000025;
                        }
                        else if (nIndex2 == 21)
                        {
                            dBer = 0.00000000025;
                        }

                        // A zero RJ entry for the set forces both differences to zero, so no
                        // crossing is found and both results for that set stay 0. CalcHistogram
                        // passes zeros for entries 1 and 2, which blanks the rise and fall
                        // results.
                        if (pdRjdd[nLoop] != (double)0)
                        {
                            if (nLoop == 0)
                            {
                                dCurZ = pdTransBathtubEst[nIndex_i + 1] - dBer;
                                dBathZ = pdTransBathtubEst[nIndex_i] - dBer;
                            }
                            else if (nLoop == 1)
                            {
                                dCurZ = pdTransRiseBathtubEst[nIndex_i + 1] - dBer;
                                dBathZ = pdTransRiseBathtubEst[nIndex_i] - dBer;
                            }
                            else if (nLoop == 2)
                            {
                                dCurZ = pdTransFallBathtubEst[nIndex_i + 1] - dBer;
                                dBathZ = pdTransFallBathtubEst[nIndex_i] - dBer;
                            }

                        }
                        else
                        {
                            dCurZ = 0;
                            dBathZ = 0;
                        }

                        // A negative product means the curve minus the BER level changes sign
                        // between points i and i+1. Only the first two sign changes are recorded;
                        // any later ones are ignored.
                        if (dCurZ * dBathZ < 0)
                        {
                            if (nIndex_j == 0)
                            {
                                if (nIndex2 < 19)
                                {
                                    // The first crossing goes to pdZSlope as a UI fraction, so a
                                    // change between points 20 and 21 gives 0.21. The three fixed
                                    // levels use i + 2 instead, which gives 0.22.
                                    pdZSlope[nLoop * 22 + nIndex2] = (nIndex_i + 1) / (double)100;
                                    nIndex_j++;

                                }
                                else
                                {
                                    pdZSlope[nLoop * 22 + nIndex2] = (nIndex_i + 2) / (double)100;
                                    nIndex_j++;
                                }

                            }
                            else if (nIndex_j == 1)
                            {
                                if (nIndex2 < 19)
                                {
                                    // The second crossing goes to pdZIntercept as i/100, or (i -
                                    // 1)/100 for the three fixed levels. For example, a change
                                    // between points 80 and 81 gives 0.80, or 0.79 for the fixed
                                    // levels.
                                    pdZIntercept[nLoop * 22 + nIndex2] = nIndex_i / (double)100;
                                    nIndex_j++;

                                }
                                else
                                {
                                    pdZIntercept[nLoop * 22 + nIndex2] = (nIndex_i - 1) / (double)100;
                                    nIndex_j++;
                                }

                            }
                        }

                        if (nIndex_j == 0 && nIndex_i == 99)
                        {
                            pdZSlope[nLoop * 22 + nIndex2] = (double)0;
                            pdZIntercept[nLoop * 22 + nIndex2] = (double)0;
                        }

                    }
                }
            }

            // All three result records are allocated with fixed-size arrays even when only one
            // data set is filled, so the graph control always receives three records.
            BathtubData[] pstBathtub = new BathtubData[3];
            for (nIndex_i = 0; nIndex_i < 3; nIndex_i++)
            {
                pstBathtub[nIndex_i] = new BathtubData();
                pstBathtub[nIndex_i].dBerBathtub = new double[100];
                pstBathtub[nIndex_i].dTjData = new double[100];
                pstBathtub[nIndex_i].dTjpp = new double[19];
                pstBathtub[nIndex_i].dEyeOpen = new double[19];
                pstBathtub[nIndex_i].dEyeOpenRight = new double[19];
                pstBathtub[nIndex_i].dEyeOpenLeft = new double[19];

            }
            // Records are filled only up to lDataNum. Beyond it they keep their empty arrays and
            // default scalars.
            for (nIndex_i = 0; nIndex_i < lDataNum; nIndex_i++)
            {
                pstBathtub[nIndex_i].lPhaseLength = 100;
                pstBathtub[nIndex_i].dBerMax = 1;
                pstBathtub[nIndex_i].dBerMin = 1e-18;
                if (nIndex_i == 0)
                {
                    // Buffer.BlockCopy counts bytes, so 8 * 100 copies 100 doubles and 8 * 19
                    // copies the first 19 values. Callers must supply at least that many elements
                    // in dTj and dEyeOpening.
                    pstBathtub[nIndex_i].llSamples = llTjmessamples;
                    Buffer.BlockCopy(pdTransBathtubEst, 0, pstBathtub[nIndex_i].dBerBathtub, 0, 8 * 100);
                    Buffer.BlockCopy(pdTransBathtubMes, 0, pstBathtub[nIndex_i].dTjData, 0, 8 * 100);
                    Buffer.BlockCopy(dTj, 0, pstBathtub[nIndex_i].dTjpp, 0, 8 * 19);
                    Buffer.BlockCopy(dEyeOpening, 0, pstBathtub[nIndex_i].dEyeOpen, 0, 8 * 19);

                    // The first-crossing results become the left eye edge and the second-crossing
                    // results the right edge. Only the 19 decade levels are block-copied into the
                    // edge arrays.
                    for (nIndex_j = 0; nIndex_j < 22; nIndex_j++)
                    {
                        pdEyeY[nIndex_j] = pdZSlope[nIndex_i * 22 + nIndex_j];
                        pdEyeX[nIndex_j] = pdZIntercept[nIndex_i * 22 + nIndex_j];
                    }
                    Buffer.BlockCopy(pdEyeY, 0, pstBathtub[nIndex_i].dEyeOpenLeft, 0, 8 * 19);
                    Buffer.BlockCopy(pdEyeX, 0, pstBathtub[nIndex_i].dEyeOpenRight, 0, 8 * 19);

                    // Entries 19 to 21 of the Tj array and of the crossing results hold the three
                    // fixed BER levels, stored separately as J2, J4 and J9 with their left and
                    // right edges.
                    pstBathtub[nIndex_i].dJ2 = dTj[19];
                    pstBathtub[nIndex_i].dJ4 = dTj[20];
                    pstBathtub[nIndex_i].dJ9 = dTj[21];
                    pstBathtub[nIndex_i].dJ2Right = pdEyeX[19];
                    pstBathtub[nIndex_i].dJ2Left = pdEyeY[19];
                    pstBathtub[nIndex_i].dJ4Right = pdEyeX[20];
                    pstBathtub[nIndex_i].dJ4Left = pdEyeY[20];
                    pstBathtub[nIndex_i].dJ9Right = pdEyeX[21];
                    pstBathtub[nIndex_i].dJ9Left = pdEyeY[21];
                }
                else if (nIndex_i == 1)
                {
                    // Rise and fall records each report half the sample count, truncated toward
                    // zero; for example, 1001 samples gives 500.
                    pstBathtub[nIndex_i].llSamples = (long)(llTjmessamples / 2.0);
                    Buffer.BlockCopy(pdTransRiseBathtubEst, 0, pstBathtub[nIndex_i].dBerBathtub, 0, 8 * 100);
                    Buffer.BlockCopy(pdTransRiseBathtubMes, 0, pstBathtub[nIndex_i].dTjData, 0, 8 * 100);
                    Buffer.BlockCopy(dTjRise, 0, pstBathtub[nIndex_i].dTjpp, 0, 8 * 19);
                    Buffer.BlockCopy(dEyeOpeningRise, 0, pstBathtub[nIndex_i].dEyeOpen, 0, 8 * 19);

                    for (nIndex_j = 0; nIndex_j < 22; nIndex_j++)
                    {
                        pdEyeY[nIndex_j] = pdZSlope[nIndex_i * 22 + nIndex_j];
                        pdEyeX[nIndex_j] = pdZIntercept[nIndex_i * 22 + nIndex_j];
                    }
                    Buffer.BlockCopy(pdEyeY, 0, pstBathtub[nIndex_i].dEyeOpenLeft, 0, 8 * 19);
                    Buffer.BlockCopy(pdEyeX, 0, pstBathtub[nIndex_i].dEyeOpenRight, 0, 8 * 19);

                    pstBathtub[nIndex_i].dJ2 = dTjRise[19];
                    pstBathtub[nIndex_i].dJ4 = dTjRise[20];
                    pstBathtub[nIndex_i].dJ9 = dTjRise[21];
                    pstBathtub[nIndex_i].dJ2Right = pdEyeX[19];
                    pstBathtub[nIndex_i].dJ2Left = pdEyeY[19];
                    pstBathtub[nIndex_i].dJ4Right = pdEyeX[20];
                    pstBathtub[nIndex_i].dJ4Left = pdEyeY[20];
                    pstBathtub[nIndex_i].dJ9Right = pdEyeX[21];
                    pstBathtub[nIndex_i].dJ9Left = pdEyeY[21];
                }
                else if (nIndex_i == 2)
                {
                    pstBathtub[nIndex_i].llSamples = (long)(llTjmessamples / 2.0);
                    Buffer.BlockCopy(pdTransFallBathtubEst, 0, pstBathtub[nIndex_i].dBerBathtub, 0, 8 * 100);
                    Buffer.BlockCopy(pdTransFallBathtubMes, 0, pstBathtub[nIndex_i].dTjData, 0, 8 * 100);
                    Buffer.BlockCopy(dTjFall, 0, pstBathtub[nIndex_i].dTjpp, 0, 8 * 19);
                    Buffer.BlockCopy(dEyeOpeningFall, 0, pstBathtub[nIndex_i].dEyeOpen, 0, 8 * 19);

                    for (nIndex_j = 0; nIndex_j < 22; nIndex_j++)
                    {
                        pdEyeY[nIndex_j] = pdZSlope[nIndex_i * 22 + nIndex_j];
                        pdEyeX[nIndex_j] = pdZIntercept[nIndex_i * 22 + nIndex_j];
                    }
                    Buffer.BlockCopy(pdEyeY, 0, pstBathtub[nIndex_i].dEyeOpenLeft, 0, 8 * 19);
                    Buffer.BlockCopy(pdEyeX, 0, pstBathtub[nIndex_i].dEyeOpenRight, 0, 8 * 19);

                    pstBathtub[nIndex_i].dJ2 = dTjFall[19];
                    pstBathtub[nIndex_i].dJ4 = dTjFall[20];
                    pstBathtub[nIndex_i].dJ9 = dTjFall[21];
                    pstBathtub[nIndex_i].dJ2Right = pdEyeX[19];
                    pstBathtub[nIndex_i].dJ2Left = pdEyeY[19];
                    pstBathtub[nIndex_i].dJ4Right = pdEyeX[20];
                    pstBathtub[nIndex_i].dJ4Left = pdEyeY[20];
                    pstBathtub[nIndex_i].dJ9Right = pdEyeX[21];
                    pstBathtub[nIndex_i].dJ9Left = pdEyeY[21];
                }
                // pdDjdd and pdRjdd must have at least lDataNum entries, since each filled record
                // reads its own index.
                pstBathtub[nIndex_i].dDjdd = pdDjdd[nIndex_i];
                pstBathtub[nIndex_i].dRjdd = pdRjdd[nIndex_i];
                // Kinds 3 to 5 zero the DDPWS value, and kinds 1 and 2 copy the first stored DDPWS
                // value. Any other kind leaves the record's default.
                if (nCalcKind == 3 || nCalcKind == 4 || nCalcKind == 5)
                {
                    pstBathtub[nIndex_i].dDdpws = (double)0;
                }
                else if (nCalcKind == 1 || nCalcKind == 2)
                {
                    pstBathtub[nIndex_i].dDdpws = presenter.Model.Data.psDDPWS[0];
                }
            }
            // Kinds 3 to 5 pick a graph-table slot by channel (0 to 9, 1 to 10, 2 to 14, 3 to 15).
            // A channel outside 0 to 3 produces no graph.
            if (nCalcKind == 3 || nCalcKind == 4 || nCalcKind == 5)
            {
                if (lChannel == 0)
                {
                    //Create bathtub graph                    
                    presenter.Model.Data.JitterGraphTbl[9].GraphControl.MakeGraphData(pstBathtub);  //CH1 Bathtub하단 Graph
                }
                else if (lChannel == 1)
                {
                    presenter.Model.Data.JitterGraphTbl[10].GraphControl.MakeGraphData(pstBathtub);  //CH2 Bathtub하단 Graph
                }
                else if (lChannel == 2)
                {
                    presenter.Model.Data.JitterGraphTbl[14].GraphControl.MakeGraphData(pstBathtub);  //CH3 Bathtub하단 Graph
                }
                else if (lChannel == 3)
                {
                    presenter.Model.Data.JitterGraphTbl[15].GraphControl.MakeGraphData(pstBathtub);  //CH4 Bathtub하단 Graph
                }
            }
            else
            {
                // All other calculation kinds send the records to the single table entry 8,
                // whatever the channel.
                presenter.Model.Data.JitterGraphTbl[8].GraphControl.MakeGraphData(pstBathtub);

            }

        }
        /// <summary>
        /// This function Calcurates MovingSmoothing value using pointer of data and Percent.
        /// The percent should be judged at position of one unit data.
        /// </summary>
        /// <param name="pdInput">: Pointer of input data</param>
        /// <param name="dPercent">: Smoothing percent. Range : 0(No smoothing) ~ 100</param>
        /// <param name="lDatalen">: Length of input data</param>
        /// <param name="pdOutput">: Pointer of output data</param>
        private static void CalcSmoothing(double[] pdInput, double dPercent, long lDatalen, double[] pdOutput)
        {
            long nIndex, nIndex2, nMasking, nTemp1 = 0, nTemp2 = 0;
            double dTemp;

            // Percentages below 0.01 mean no smoothing, and the input is copied unchanged.
            if (dPercent < 0.01)
                nMasking = 0;
            else
            {
                // The window length is the rounded percentage of the data length, bumped to an
                // even number. For example, 1.25% of 1000 gives 13, which becomes 14.
                nMasking = (long)(dPercent / 100.0 * lDatalen + 0.5);
                if (nMasking % 2 != 0) nMasking++;
            }
            if (nMasking == 0)
            {
                for (nIndex = 0; nIndex < lDatalen; nIndex++)
                    pdOutput[nIndex] = pdInput[nIndex];
                return;
            }
            // Each output is the mean of the window samples that fall inside the data. Edge
            // outputs therefore average fewer points rather than padding with zeros.
            for (nIndex = 0; nIndex < lDatalen; nIndex++)
            {
                dTemp = 0;
                nTemp2 = 0;
                for (nIndex2 = 0; nIndex2 < nMasking; nIndex2++)
                {
                    // The window runs from nIndex - nMasking/2 to nIndex + nMasking/2 - 1, one
                    // sample longer on the left. A 14-sample window covers i - 7 through i + 6.
                    nTemp1 = nIndex - (long)(nMasking / 2.0) + nIndex2;
                    if (nTemp1 >= 0 && nTemp1 < lDatalen)
                    {
                        dTemp = dTemp + pdInput[nTemp1];
                        nTemp2++;
                    }
                }
                // Because an even window of at least 2 always includes the centre sample, the
                // count is at least one here.
                if (nTemp2 != 0) pdOutput[nIndex] = (double)(dTemp / nTemp2);
            }
        }
        /// <summary>
        /// This function calcurates numerical data with FIR filter method using pointer of data and time resolution.
        /// </summary>
        /// <param name="pdInput">: Pointer of input data</param>
        /// <param name="dDeltaX">: Time resolution of input data (It can not be zero)</param>
        /// <param name="lDatalen">: Length of input data</param>
        /// <param name="pdOutput">: Pointer of output data</param>
        private static void CalcDerivative(double[] pdInput, double dDeltaX, long lDatalen, double[] pdOutput)
        {
            long lIndex, lIndex2, lTemp1 = 0;
            int ulOutOfRange;
            // N is fixed at 5, so the five-point coefficients are the ones applied; M is the
            // spacing between taps in samples.
            long N = (long)5;
            long M = (long)1;
            double dTemp, dDenominator = 1;

            double[] pdFilter = new double[N];

            if (N == 3)
            {
                dDenominator = 2;
                pdFilter[0] = 1;
                pdFilter[1] = 0;
                pdFilter[2] = -1;
            }
            else if (N == 5)
            {
                // With taps at i-2, i-1, i+1 and i+2 weighted 1, -8, 8 and -1 over 12, the result
                // is (f[i-2] - 8f[i-1] + 8f[i+1] - f[i+2]) / (12 * dDeltaX).
                dDenominator = 12;
                pdFilter[0] = 1;
                pdFilter[1] = -8;
                pdFilter[2] = 0;
                pdFilter[3] = 8;
                pdFilter[4] = -1;
            }
            else
            {
                dDenominator = 1;
                for (lIndex = 0; lIndex < N; lIndex++)
                    pdFilter[lIndex] = 0;
            }

            for (lIndex = 0; lIndex < lDatalen; lIndex++)
            {
                dTemp = 0;
                ulOutOfRange = 0;
                for (lIndex2 = 0; lIndex2 < N; lIndex2++)
                {
                    // Tap positions are centred on lIndex, running from lIndex - 2 to lIndex + 2
                    // when N is 5 and M is 1.
                    lTemp1 = lIndex + (lIndex2 - (N - 1) / 2) * M;
		            // Out-of-range taps are clamped to the first or last sample, but the flag they
		            // set makes that output 0 anyway.
		            if(lTemp1<0)   //if it is out of range, lagging by fastest available data
                    {
			            dTemp=dTemp+pdFilter[lIndex2] * pdInput[0];
                        ulOutOfRange=1;
                    }
		            else 
                        if(lTemp1 >= lDatalen) //if it is out of range, leading by latest data
                        {
			                dTemp=dTemp+pdFilter[lIndex2] * pdInput[lDatalen-1];
                            ulOutOfRange=1;   
                        }
   		            else
                        dTemp=dTemp+pdFilter[lIndex2] * pdInput[lTemp1];
                }
                // Only outputs whose taps all lie inside the data keep the derivative; the first
                // and last two become 0.
                if (ulOutOfRange == 0)
                    pdOutput[lIndex] = dTemp / (dDenominator * dDeltaX);
                else
                    pdOutput[lIndex] = 0;
            }

            //for live graph
            for (lIndex = 0; lIndex < (N - 1) / 2; lIndex++)
                pdOutput[lIndex] = pdOutput[N];
            // The zeroed ends are overwritten with nearby valid values: outputs 0 and 1 take
            // output 5, and the last two take output lDatalen - 6. For 1000 points, outputs 998
            // and 999 take output 994, so lDatalen must exceed 6.
            for (lIndex = 0; lIndex < (N - 1) / 2; lIndex++)
                pdOutput[lDatalen - 1 - lIndex] = pdOutput[lDatalen - 1 - N];

        }
        /// <summary>
        /// Builds jitter PDF and bathtub graphs for one channel from its eye measurements and
        /// jitter settings. It splits the measured jitter into a deterministic width and a random
        /// sigma, then feeds the bathtub, Tj PDF and eye-opening routines.
        /// </summary>
        internal static void CalcHistogram(ScopePresenter presenter, Scope.Channel channel)
        {
            // The clock rate is the firmware frequency times its multiplier, divided by 100. It is
            // used only to scale a user-fixed RJ value.
            double dClockRate =
               (double)presenter.Model.Data.Firmware.ClockFrequency * presenter.Model.Data.Firmware.ClockFrequencyMultiplier /
               100.0;
            double[] dTjPdf = new double[1000];
            double[] dUnitPdf = new double[1000];
            double[] pdRjPdf = new double[1000];
            double[] pdInputEyeHeight = new double[22];
            double[] pdMatrixDD = new double[22];
            double[] pdMatrixJP = new double[3];
            double[] pdMatrixJPDD = new double[3];

            bool JRange = presenter.Model.Data.FixedRJSelect;
            double dUserDefinedRJ = presenter.Model.Data.FixedRJValue;
            bool PdfInputValue = presenter.Model.Data.JitterCorrectionFactor;

            double dMeasuredDJ = 1.0;
            double dMeasuredRJ = 1.0;
            double dCurrentRjrmsValue = 0.0;

            // Without the correction-factor setting, both scales stay 1.0 and the RJ rms to remove
            // stays 0, so measured values pass through unchanged.
            if (PdfInputValue)
            {
                dMeasuredDJ = presenter.Model.Data[channel].DJScaleValue;
                dMeasuredRJ = presenter.Model.Data.RJScaleValue;
                dCurrentRjrmsValue = presenter.Model.Data.RJrmsValue;
            }

            double dCrossingRjPdf = 0.0;
            double dCrossingTransitonDenistyLeft = 0.0;
            double dCrossingTransitonDenistyRight = 0.0;
            double dUIdatapoints = 50.0;

            // The crossing percentage comes either from the manual setting or from the current
            // Crossing measurement with the reference equalizer off.
            if (presenter.Model.Data.JitterCrossingType == Scope.CrossingType.Manual)
            {
                dUIdatapoints = presenter.Model.Data[channel].JitterManualCrossing;
            }
            else
            {
                dUIdatapoints =
                   presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.Crossing].
                      Current;
            }

            double dPercentOfEyeHeight = 0;
            
            // This turns the crossing percentage into an absolute level on the eye: zero level
            // plus that share of eye amplitude. For example, amplitude 400, crossing 50 and zero
            // level 100 give 300.
            dPercentOfEyeHeight =
               presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.EyeAmplitude].Current *
               dUIdatapoints / 100.0 +
               presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.ZeroLevel].Current;


            double[] pdDJ = new double[1000];
            long nPixelPerMaxCount = 0;
            double dBerTh = 0.5;

            // CalcPixelThreshold returns the count per pixel and, through out parameters, the BER
            // threshold, RJ PDF width at the crossing, left and right transition densities, the DJ
            // PDF and a scale from PDF value to count.
            long nRealCountPerPixel =
               CalcPixelThreshold(presenter, channel, dPercentOfEyeHeight, out dBerTh, out dCrossingRjPdf, 
                                  out dCrossingTransitonDenistyLeft, out dCrossingTransitonDenistyRight, out pdDJ, out nPixelPerMaxCount);

            // The measured DJ PDF is drawn as one bathtub. dUnitPdf is the buffer later given to
            // CreateBathtubGraph as the measured curve.
            CreateBathtub(pdDJ, dUnitPdf, dBerTh, (int)channel, presenter);  //Bathtub 우축 Graph 출력

            // The deterministic width is the absolute sum of the two transition densities, divided
            // by 1000 and scaled. For example, 30 and 50 with a scale of 1 give 0.08.
            double dDDtemp =
               Math.Abs(dCrossingTransitonDenistyLeft + dCrossingTransitonDenistyRight) / 1000 *
               dMeasuredDJ;

            // The DJ model is symmetric, with edges at minus and plus half the width.
            double dIntercept1 = -1 * dDDtemp / 2;
            double dSlope1 = 1 * dDDtemp / 2;

            double dDivBy1000D = 0;
            
            // Random jitter is the crossing RJ width over 1000 minus the current RJ rms, combined
            // in quadrature. When the difference of squares is not positive, RJ stays 0 and the
            // square root is skipped.
            if (dCrossingRjPdf / 1000 * (dCrossingRjPdf / 1000) - dCurrentRjrmsValue * dCurrentRjrmsValue > 0)
            {
                dDivBy1000D = dMeasuredRJ * Math.Sqrt(dCrossingRjPdf / 1000 * (dCrossingRjPdf / 1000) - dCurrentRjrmsValue * dCurrentRjrmsValue);
            }
                     

            // A fixed RJ setting replaces the measured value: the user value times the clock rate
            // times 1e-9.
            if (JRange)
                dDivBy1000D = dUserDefinedRJ * (dClockRate * 1000.0 / 1000000000000.0);            

            // CalcEstimateHistogram builds a total-jitter PDF from the RJ sigma and the DJ edges.
            // CreateBathtub then draws it as the second bathtub, using pdRjPdf as the buffer later
            // passed as the estimated curve.
            CalcEstimateHistogram(dDivBy1000D, dIntercept1, dSlope1, dTjPdf);
            
            CreateBathtub(dTjPdf, pdRjPdf, dBerTh, (int)channel, presenter);  //Bathtub 좌축 Graph 출력


        
            // CalcTjEyeOpening takes the same RJ and DJ values and fills the 22-level Tj and
            // eye-opening arrays that CreateBathtubGraph copies.
            CalcTjEyeOpening(dDivBy1000D, dDDtemp, pdInputEyeHeight, pdMatrixDD, dBerTh, (int)channel, presenter);

            // Only entry 0 carries RJ and DJ. Zeros in entries 1 and 2 make CreateBathtubGraph
            // skip the crossing search for the rise and fall sets.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    pdMatrixJPDD[i] = dDDtemp;
                    pdMatrixJP[i] = dDivBy1000D;
                }
                else
                {
                    pdMatrixJPDD[i] = 0.0;
                    pdMatrixJP[i] = 0.0;
                }
            }

            long[] lPowerWeightedPdf = new long[1000];
            long[] lCmaPower = new long[1000];
            long lCmaTotal = 0;
            
            for (int i = 0; i < 1000; i++)
            {
                lPowerWeightedPdf[i] = (long) (pdDJ[i]*nPixelPerMaxCount + 0.5);
            }

            // Each entry from 10 to 989 sums 20 rounded counts from i - 10 to i + 9, so entry 10
            // covers PDF points 0 to 19. Entries 0 to 9 and 990 to 999 stay 0, and the total adds
            // every window sum.
            for (int i = 10; i < 990; i++)
            {
                lCmaPower[i] = 0;

                for (int j = 0; j < 20; j++)
                    lCmaPower[i] += (long) (pdDJ[i + j - 10]*nPixelPerMaxCount + 0.5);

                lCmaTotal += lCmaPower[i];
            }

            // CreateTjpdfGraph receives the windowed counts with the RJ and DJ model, so the
            // measured and modelled PDFs can be plotted together.
            CreateTjpdfGraph(lCmaPower, dDivBy1000D, dIntercept1, dSlope1, lCmaTotal, nRealCountPerPixel, (int)channel,
                             presenter);

            // Mode 1 gives three data sets but thins only the overall curves. Calculation kind 3
            // zeros DDPWS and routes output by channel, and the window total is passed as the
            // sample count.
            CreateBathtubGraph(dUnitPdf, pdRjPdf, dUnitPdf, pdRjPdf, dUnitPdf, pdRjPdf, pdMatrixJP, pdMatrixJPDD, pdInputEyeHeight, pdInputEyeHeight,
                               pdInputEyeHeight, pdMatrixDD, pdMatrixDD, pdMatrixDD, 1, lCmaTotal, nRealCountPerPixel,
                               (int)channel, 3, presenter);

        }

    }

}
