/*
 * Runs one pass of a jitter measurement on the latest captured waveform and folds the result into
 * totals kept across passes. JitterCalcProc turns the measurement target into a channel index and
 * sends kind 1 (one channel, TIE from presenter.CalcTIEData) or kind 2 (channel A minus a
 * skew-shifted channel B, crossings found by ConvertJitterDiff) into CalcPatternSearch. Shared
 * state lives in presenter.Model.Data: pass counters, pattern count, TIE offset, reference bit
 * pattern and slopes, accumulated PDFs and bit index. psLoopTime of 0 marks the first pass, so
 * calls must come in capture order. Once the pattern and range checks pass, the DDJ, spectrum,
 * PDF, bathtub, tail-fit and eye-opening steps run. Each pass then updates elapsed time, tests the
 * accumulation limits and sets JitterCalcEnd for the caller.
 */
using System;
namespace ApplicationWaveForm
{
    static partial class MeasurementFunctions
    {
        public const double OMARatioForMeasureTDECQ = 0.06;

        /// <summary>
        /// Sentinel stored in psSlope and in pdTie for bit positions with no edge. The code tests
        /// it with == and !=, and CalcTIERange skips it by ignoring values of 9000 or more.
        /// </summary>
        const double NoEdgeValue = 9999.0;

        /// <summary>
        /// Chooses the channel index used for every per-channel array, then dispatches on
        /// psCalcKind. An unknown target or an unknown kind calls StopJitterProc and returns before
        /// any calculation or counter update.
        /// </summary>
        public static void JitterCalcProc(ScopePresenter presenter)
        {
            long lChannel;

            switch (presenter.Model.Data.PrmJitMeasTarget)
            {
                case Scope.PrmJitMeasTarget.ChannelA:
                    lChannel = 0;
                    break;
                case Scope.PrmJitMeasTarget.ChannelB:
                    lChannel = 1;
                    break;
                case Scope.PrmJitMeasTarget.ChannelC:
                    lChannel = 2;
                    break;
                case Scope.PrmJitMeasTarget.ChannelD:
                    lChannel = 3;
                    break;
                // Differential results are kept under index 0, so per-channel totals, offsets and
                // limits for a differential run are those of channel A.
                case Scope.PrmJitMeasTarget.Differential:
                    lChannel = 0;
                    break;
                default:
                    presenter.StopJitterProc();
                    return;
            }

            // Kind 1 is the single-channel path and kind 2 the A-minus-B differential path inside
            // CalcPatternSearch. Any other value stops the measurement.
            switch (presenter.Model.Data.psCalcKind)
            {
                case 1:
                case 2:
                    CalcPatternSearch(presenter.Model.Data.psCalcSampleData, presenter.Model.Data.psCalcKind, lChannel, presenter);
                    break;
                default:
                    presenter.StopJitterProc();
                    break;
            }
        }

        /// <summary>
        /// Works through one capture. It builds TIE values, checks them against the reference
        /// pattern and the allowed TIE range, and only when both checks pass runs the analysis
        /// chain and updates the graphs. It always updates the timing and limit bookkeeping
        /// afterward. Many local buffers have a fixed size of 32768, and kind 2 fills them for i
        /// &lt; lSize, so a capture longer than 32768 samples would overrun them.
        /// </summary>
        static void CalcPatternSearch(CalcSampleData[] pCalcSampleData, int nCalcKind, long lChannel, ScopePresenter presenter)
        {
            long i = 0;
            long lJitterCountTmp = 0;
            long lSampleCount = 0;

            bool bMeasEndFlagTmp = false;
            double dTieOffsetTmp = 0.0; //オフセット値算出用
            long lOffsetCountTmp = 0; //オフセット値算出回数

            long lF1 = 0;
            long lSize = 0;
            long lPatternlen = 0;
            long lStartIndex = 0, lStopIndex = 0;
            long lRemainder = 0, lTotalBit = 0;
            long lBitIndex = 0;
            // PrmJitBitrate is used as the rate factor. 1e9 divided by it gives the per-bit length
            // at 246, and bitrate*1000/1e12 scales the RJ values at 82 and 490.
            double dTIETriggerLevel = presenter.Model.Data.JitterParam.PrmJitBitrate;

            bool bFixRJSelect = false;
            double dFixRJValue = 0;
            double dSigmaOffset = 0.0;

            double dDataperiodModToChToDigitize = 1.0; //補正用変数
            double dRJscale = 1.0; //補正用変数
            double dTempSigma = 0; //補正用変数

            bFixRJSelect = presenter.Model.Data.FixedRJSelect;
            dFixRJValue = presenter.Model.Data.FixedRJValue;

            // With correction on, the model supplies a DJ scale, an RJ scale and an RJ sigma that
            // is later removed in quadrature. With correction off, the values 1, 1 and 0 make
            // those steps leave results unchanged, because scale*sqrt(x*x - 0) is just |x|.
            if (presenter.Model.Data.JitterCorrectionFactor == true)
            {
                dDataperiodModToChToDigitize = presenter.Model.Data[(Scope.Channel)lChannel].DJScaleValue;
                dRJscale = presenter.Model.Data.RJScaleValue;
                // Puts the model's RJ rms on the same scale as dTailFit/1000 and dRjMes, which it
                // is subtracted from in quadrature at 444 and 478.
                dTempSigma = presenter.Model.Data.RJrmsValue * (dTIETriggerLevel * 1000.0 / 1e12);
            }
            else
            {
                dDataperiodModToChToDigitize = 1.0;
                dRJscale = 1.0;
                dTempSigma = 0.0;
            }

            // lSize starts as the sample count of the chosen channel. The kind 2 branch later
            // reuses it as a bit count, at 311.
            lSize = pCalcSampleData[(int)lChannel].Sample.Length;
            lPatternlen = presenter.Model.Data.JitterParam.PrmJitTestpatternLength;

            double[] pdDatain = new double[lSize];
            double[] pParameter = new double[lSize];
            long[] plInterleaveIndex = new long[lSize];
            double[] pSamplingDatain_0 = new double[32768];
            double[] pSamplingDatain_1 = new double[32768];
            double[] pSamplingDatain_1_Shift = new double[32768];
            double[] pdDatain_Diff = new double[32768];
            long[] lSamplingIndex = new long[lSize];
            double[] pdTie = new double[32768];
            double[] pdDdj = new double[32768];
            double[] pSpectrum = new double[32768];
            double[] pSpectrumRise = new double[32768];
            double[] pSpectrumFall = new double[32768];
            double[] pSpectrumRjpj = new double[32768];
            double[] pSpectrumRjpjRise = new double[32768];
            double[] pSpectrumRjpjFall = new double[32768];

            long[] lTiePdf = new long[1000];
            long[] lTieRisePdf = new long[1000];
            long[] lTieFallPdf = new long[1000];
            double[] dTieRangeAry = new double[1000];
            double[] dTieRangeAryRise = new double[1000];
            double[] dTieRangeAryFall = new double[1000];
            double[] dDataSum = new double[1000];
            double[] dDataRiseSum = new double[1000];
            double[] dDataFallSum = new double[1000];
            double[] dDataDiffSum = new double[1000];
            double[] dDataDiffSumRise = new double[1000];
            double[] dDataDiffSumFall = new double[1000];
            double[] dTieRange = new double[1000];
            double[] dTieRangeRise = new double[1000];
            double[] dTieRangeFall = new double[1000];
            double[] LineBER = new double[22];
            double[] LineBERR = new double[22];
            double[] LineBERF = new double[22];
            double[] PosiBER = new double[22];
            double[] PosiBERR = new double[22];
            double[] PosiBERF = new double[22];

            double[] dPjMes = new double[3];
            double[] dDjMes = new double[3];
            double[] dRjMes = new double[3];
            double[] dEstSigmaAid = new double[3];
            double[] dDjEst = new double[3];
            double[] dTailFit = new double[3];
            double[] dIcaEst = new double[3];
            double[] dIcaEstLeft = new double[3];
            double[] dIcaEstRight = new double[3];
            double[] dTailFitMes = new double[3];
            double[] dTailFitEst = new double[3];
            for (i = 0; i < 32768; i++)
            {
                pdTie[i] = 0;
                pSpectrum[i] = 0;
                pSpectrumRise[i] = 0;
                pSpectrumFall[i] = 0;
            }

            for (i = 0; i < 3; i++)//spectrum解析結果クリア　周波数、peak値　
            {
                dPjMes[i] = 0;
                dDjMes[i] = 0;
                dRjMes[i] = 0;
                dEstSigmaAid[i] = 0;
                dDjEst[i] = 0;
                dIcaEst[i] = 0;
                dIcaEstLeft[i] = 0;
                dIcaEstRight[i] = 0;
                dTailFit[i] = 0;
                dTailFitMes[i] = 0;
                dTailFitEst[i] = 0;
            }
            for (i = 0; i < 22; i++)
            {
                LineBER[i] = 0;
                PosiBER[i] = 0;
            }
            // On the first pass the start tick is recorded, masked to 31 bits like the end tick at
            // 522, so the elapsed-time subtraction compares values of the same width.
            if (presenter.Model.Data.psLoopTime == 0)
            {
                presenter.Model.Data.psStartTime = unchecked((uint)Environment.TickCount & (uint)0X7fffffff);
                presenter.Model.Data.psElapseTime = 0;
            }
            if (nCalcKind == 1)
            {
                // On the first measurement the channel's TIE offset is reset and psDataperiod is
                // set to the number of pattern repeats in one capture. For example, 4096 samples
                // with a pattern length of 128 gives 32.0, which is added to psMespattern each
                // pass at 227.
                if (presenter.Model.Data.psMestimes == 0)
                {
                    presenter.Model.Data.psTieoffset[lChannel] = 0;
                    presenter.Model.Data.psDataperiod = (double)lSize / (double)lPatternlen;
                }

                for (i = 0; i < lSize; i++)
                {
                    pdDatain[i] = pCalcSampleData[(int)lChannel].Sample[i];
                }

                // Fills pdTie, lSamplingIndex, pParameter and plInterleaveIndex, which the checks
                // below read. pParameter is the data CheckSamplingData uses to find outliers.
                presenter.CalcTIEData(pdDatain, pdTie, lSamplingIndex, lSize, lChannel, pParameter, plInterleaveIndex);
                // Replaces TIE values at edge positions whose sample parameter lies far from the
                // running average, before any offset or range check.
                bMeasEndFlagTmp = CheckSamplingData(pParameter, pdTie, plInterleaveIndex, lSize, lChannel, presenter);

                // On the first measurement, or when psCalcPJStatus requests it, the offset becomes
                // the mean TIE over edge positions only. Position is i mod pattern length. For
                // example, with pattern length 4 and psSlope[2] equal to NoEdgeValue, samples 2,
                // 6, 10 and so on are left out of the mean.
                if ((presenter.Model.Data.psMestimes == 0) || (presenter.Model.Data.psCalcPJStatus))
                {
                    for (i = 0; i < lSize; i++)//diffでsave
                    {
                        lF1 = (i % lPatternlen);
                        if (presenter.Model.Data.psSlope[lF1] != NoEdgeValue)
                        {
                            dTieOffsetTmp += pdTie[i];
                            lOffsetCountTmp++;
                        }
                    }

                    // With no edge positions at all, the offset is set to 0 instead of dividing by
                    // a zero count.
                    if (lOffsetCountTmp != 0)
                    {
                        dTieOffsetTmp /= (double)lOffsetCountTmp;
                    }
                    else
                    {
                        dTieOffsetTmp = 0; //ゼロ除算回避用
                    }
                    presenter.Model.Data.psTieoffset[lChannel] = dTieOffsetTmp;  //PJモードの時は、こちらが有効
                }
                // The stored offset is subtracted from pdTie only in these same passes.
                // psCalcPJStatus is then cleared, so a request causes one recalculation.
                if ((presenter.Model.Data.psMestimes == 0) || (presenter.Model.Data.psCalcPJStatus))
                {
                    for (i = 0; i < lSize; i++)
                    {
                        pdTie[i] = pdTie[i] - presenter.Model.Data.psTieoffset[lChannel];
                    }
                    presenter.Model.Data.psCalcPJStatus = false;
                }

                // ComparePattern adds 2 on a bit-pattern mismatch. CalcTIERange adds 1 if any TIE
                // exceeds 0.5 in magnitude. Any nonzero total skips the analysis block and leads
                // to StopJitterProc at 518.
                lJitterCountTmp += ComparePattern(lSamplingIndex, lSize, lPatternlen, presenter);
                lJitterCountTmp += CalcTIERange(pdTie, lSize, 0.50, presenter);

                presenter.Model.Data.psMestimes++;
                presenter.Model.Data.psMespattern += (long)(presenter.Model.Data.psDataperiod);
                presenter.Model.Data.psTotalSamples[lChannel] += lSize;

            }
            else if (nCalcKind == 2)
            {
                // In differential mode psMestimes rises here only on the first loop. Later it
                // rises at 583 each time the bit index wraps past the pattern length, so it counts
                // pattern cycles rather than captures.
                if (presenter.Model.Data.psLoopTime == 0)
                {
                    presenter.Model.Data.psMestimes++;
                }

                long lWorkIndex = 0;

                double dBitSample = 96;

                // For example, 9600 samples give lBitNum = 100. ConvertJitterDiff uses this as the
                // spacing for splitting crossings into bit slots, and pTimebaseScale is 96/9600 =
                // 0.01.
                long lBitNum = lSize / (long)dBitSample;          //timebase誤差を含む

                double pTimebaseScale = dBitSample / lSize;

                double dBitSampleDouble = 1.0e9 / dTIETriggerLevel;
                double dBitSampleCorrecting = pTimebaseScale * dBitSampleDouble;                          //timebase誤差補正
                // The skew difference is converted into a sample shift. Adding 0.5 before the cast
                // rounds non-negative quotients to the nearest integer, for example 2.6 becomes 3.
                // A negative quotient is truncated toward zero after the addition, for example
                // -2.7 becomes -2.
                long lStartBit = (long)(((presenter.Model.Data.psSkew[0] - presenter.Model.Data.psSkew[1]) / dBitSampleCorrecting) + 0.5); //+0.5は四捨五入対応

                // Bits left after removing the shifted part. For example, lSize 9600 and lStartBit
                // 5 give (long)(0.01 * 9595) = 95.
                lTotalBit = (long)(pTimebaseScale * (lSize - Math.Abs(lStartBit)));

                // A positive shift skips the first lStartBit samples. A negative shift cuts the
                // same number of samples from the end, for example lStartBit -5 with lSize 9600
                // gives a window of 0 to 9595.
                if (lStartBit >= 0)
                {
                    lStartIndex = lStartBit;
                    lStopIndex = lSize;
                }
                else
                {
                    lStartIndex = 0;
                    lStopIndex = lSize + lStartBit;
                }

                //トレース取り込みを隣接する2ch間で比較
                for (i = 0; i < lSize; i++)
                {
                    pSamplingDatain_0[i] = pCalcSampleData[0].Sample[i];
                    pSamplingDatain_1[i] = pCalcSampleData[1].Sample[i];
                }

                // Shifts channel B circularly by lStartBit, then subtracts it from channel A. For
                // example, with lStartBit 3 and i = lSize-1, the index 9602 wraps to 2. Only one
                // wrap is applied, so the shift must be smaller in magnitude than lSize.
                for (i = 0; i < lSize; i++)
                {
                    lWorkIndex = i + lStartBit;  //load調整分を加味
                    if (lWorkIndex < 0) { lWorkIndex += lSize; }
                    else if (lWorkIndex >= lSize) { lWorkIndex -= lSize; }
                    pSamplingDatain_1_Shift[i] = pSamplingDatain_1[lWorkIndex];
                    pdDatain_Diff[i] = pSamplingDatain_0[i] - pSamplingDatain_1_Shift[i];
                }

                long lTmp1 = 0;
                double dTieOffsetTmp1 = 0;
                long lAverageOffset = 0;
                // Every slot starts as NoEdgeValue, so bit slots where ConvertJitterDiff finds no
                // crossing stay marked as having no edge.
                for (i = 0; i < lSize; i++)
                {
                    pdTie[i] = NoEdgeValue;
                }
                // Returns the number of accepted crossings in lTmp1 and their mean fractional TIE
                // in dTieOffsetTmp1. The offset index of 0 and the disabled edge correction are
                // fixed here.
                ConvertJitterDiff(pdDatain_Diff, pdTie, lSize, lBitNum, lStartIndex, lStopIndex, 0, lChannel, false, ref lTmp1, ref dTieOffsetTmp1, ref lAverageOffset, presenter);

                presenter.Model.Data.psNumTransition[lChannel] = lTmp1;
                presenter.Model.Data.psNumNonTransition[lChannel] = lTotalBit - lTmp1;
                // Transition density equals crossings divided by lTotalBit, because
                // non-transitions are defined as the rest. For example, 60 crossings in 96 bits
                // gives 0.625, which is later passed to every CreateBathtub and CalcTjEyeOpening
                // call.
                presenter.Model.Data.psTd[lChannel] = ((double)presenter.Model.Data.psNumTransition[lChannel]) / ((double)(presenter.Model.Data.psNumTransition[lChannel] + presenter.Model.Data.psNumNonTransition[lChannel]));

                // The offset is captured on the first loop only and reused unchanged for all later
                // captures.
                if (presenter.Model.Data.psLoopTime == 0)
                {
                    presenter.Model.Data.psTieoffset[lChannel] = dTieOffsetTmp1;
                }

                // Only real edges are shifted by the offset, so NoEdgeValue markers stay exact for
                // the equality tests that follow.
                for (i = 0; i < lTotalBit; i++)
                {
                    if (pdTie[i] != NoEdgeValue)
                    {
                        pdTie[i] = pdTie[i] - presenter.Model.Data.psTieoffset[lChannel];
                    }
                }
                // The reference bit pattern and slopes are written only while psMestimes is 1,
                // meaning during the first pattern cycle, starting at the stored bit index.
                if (presenter.Model.Data.psMestimes == 1)
                {
                    CalcBitPatternDiff(pdDatain_Diff, pdTie, lSize, lPatternlen, lTotalBit, presenter.Model.Data.psBitIndex, lChannel, presenter);
                }

                presenter.Model.Data.psTotalSamples[lChannel] += lSize;

                // From here lSize means the number of bits to analyze, the smaller of pattern
                // length and lTotalBit, and not the number of samples. Every later call in this
                // pass receives it with that meaning.
                if (lPatternlen > lTotalBit)
                {
                    lSize = lTotalBit;
                }
                else
                {
                    lSize = lPatternlen;
                }

                // When the pattern is longer than one capture, the local bit index advances by the
                // capture's bits. Otherwise each capture counts as one pattern and the index
                // restarts at 0.
                if (lPatternlen > lTotalBit)
                { /* パターン数が取り込みよりも大きい場合はmesが0になるのでここではカウントしない*/
                    lBitIndex = presenter.Model.Data.psBitIndex + lTotalBit;
                }
                else
                {
                    lBitIndex = 0;
                    presenter.Model.Data.psMespattern++;
                }

                // Wraps the advanced index. For example, psBitIndex 100 plus 96 bits with pattern
                // 127 gives 196, so the remainder is 1, the index becomes 69 and psMespattern
                // rises by 1. An index exactly equal to the pattern length is not wrapped, because
                // the test is strictly greater.
                if (lBitIndex > lPatternlen)
                {
                    lRemainder = (long)((double)lBitIndex / (double)lPatternlen);
                    lBitIndex = lBitIndex - lPatternlen * lRemainder;
                    presenter.Model.Data.psMespattern += lRemainder;
                }

                // Distance of the offset from the nearest whole unit, used as the TIE limit. For
                // example, 0.8 gives 0.2 and 0.3 stays 0.3.
                double dTieOffsetTmp2 = 0.0;
                if (presenter.Model.Data.psTieoffset[lChannel] > 0.5)
                {
                    dTieOffsetTmp2 = 1.0 - presenter.Model.Data.psTieoffset[lChannel];
                }
                else
                {
                    dTieOffsetTmp2 = presenter.Model.Data.psTieoffset[lChannel];
                }

                lJitterCountTmp += ComparePatternDiff(pdDatain_Diff, pdTie, lSize, lPatternlen, presenter);
                lJitterCountTmp += CalcTIERange(pdTie, lSize, dTieOffsetTmp2, presenter);
            }

            // Analysis runs only when the pattern and range checks added nothing and
            // CheckSamplingData did not report an end.
            if (lJitterCountTmp == 0 && !bMeasEndFlagTmp)
            {
                CalcDdj(pdTie, pdDdj, lSize, lPatternlen, nCalcKind, presenter);

                CalcIsiDcd(pdDdj, lSize, lPatternlen, dDataperiodModToChToDigitize, dSigmaOffset, lBitIndex, lChannel, 1, presenter);

                // Spectra are computed only after more than 4 patterns in kind 1, or more than 1
                // pattern in kind 2. Before that the Rjpj spectrum buffers and dPjMes, dDjMes and
                // dRjMes stay zero, and those zeros reach CreateSpectrumGraph and CreatePdf.
                long lMeasCount;
                if (nCalcKind == 1)
                {
                    lMeasCount = 4;
                }
                else
                {
                    lMeasCount = 1;
                }

                if (presenter.Model.Data.psMespattern > lMeasCount)
                {
                    CalcRjpj(pdTie, pdDdj, pSpectrum, lSize, lPatternlen, 0, presenter);
                    CalcRjpj(pdTie, pdDdj, pSpectrumRise, lSize, lPatternlen, 1, presenter);
                    CalcRjpj(pdTie, pdDdj, pSpectrumFall, lSize, lPatternlen, 2, presenter);
                    SeparateRjpj(pSpectrum, pSpectrumRjpj, dPjMes, dDjMes, dRjMes, lSize, lPatternlen, 1, 0, presenter);
                    // BlockCopy counts bytes, so sizeof(double)*lSize copies lSize doubles. For
                    // example, 127 bits is 1016 bytes. The model's spectrum arrays must hold at
                    // least lSize entries.
                    Buffer.BlockCopy(pSpectrumRjpj, 0, presenter.Model.Data.psJitterSpectrum, 0, (int)(sizeof(double) * lSize));

                    SeparateRjpj(pSpectrumRise, pSpectrumRjpjRise, dPjMes, dDjMes, dRjMes, lSize, lPatternlen, 1, 1, presenter);
                    Buffer.BlockCopy(pSpectrumRjpjRise, 0, presenter.Model.Data.psJitterRiseSpectrum, 0, (int)(sizeof(double) * lSize));

                    SeparateRjpj(pSpectrumFall, pSpectrumRjpjFall, dPjMes, dDjMes, dRjMes, lSize, lPatternlen, 1, 2, presenter);
                    Buffer.BlockCopy(pSpectrumRjpjFall, 0, presenter.Model.Data.psJitterFallSpectrum, 0, (int)(sizeof(double) * lSize));
                }

                //Fourie->Spectrum logをグラフで表示させる
                CreateSpectrumGraph(pSpectrumRjpj, pSpectrumRjpjRise, pSpectrumRjpjFall, lSize, lPatternlen, nCalcKind, presenter);

                // Each PDF call adds to the model's running histogram and returns how many values
                // it added. These running counts are the denominators at 422.
                long lF2 = CalcPDF(pdTie, lSize, lPatternlen, presenter.Model.Data.psTiePdf, presenter);
                presenter.Model.Data.psTjmessamples[lChannel] += lF2;

                lF2 = CalcRisePDF(pdTie, lSize, lPatternlen, presenter.Model.Data.psTieRisePdf, presenter);
                presenter.Model.Data.psTjRisemessamples += lF2;

                lF2 = CalcFallPDF(pdTie, lSize, lPatternlen, presenter.Model.Data.psTieFallPdf, presenter);
                presenter.Model.Data.psTjFallmessamples += lF2;

                CreateMesTjpdfGraph(presenter.Model.Data.psTiePdf, presenter.Model.Data.psTieRisePdf, presenter.Model.Data.psTieFallPdf, lChannel, presenter);

                // Local copies are used so that the rotation below does not change the accumulated
                // histograms in the model.
                for (i = 0; i < 1000; i++)
                {
                    lTiePdf[i] = presenter.Model.Data.psTiePdf[i];
                    lTieRisePdf[i] = presenter.Model.Data.psTieRisePdf[i];
                    lTieFallPdf[i] = presenter.Model.Data.psTieFallPdf[i];
                }

                // In kind 1, each PDF's shift index from CalcDeltaIndexPDF is stored in
                // psRotaryIndexPS, and the copy is rotated by the negative of that index.
                if (nCalcKind == 1)
                {
                    for (i = 0; i < 1000; i++)
                    {
                        lTiePdf[i] = presenter.Model.Data.psTiePdf[i];
                        lTieRisePdf[i] = presenter.Model.Data.psTieRisePdf[i];
                        lTieFallPdf[i] = presenter.Model.Data.psTieFallPdf[i];
                    }

                    presenter.Model.Data.psRotaryIndexPS[0] = CalcDeltaIndexPDF(lTiePdf, 1000);
                    presenter.Model.Data.psRotaryIndexPS[1] = CalcDeltaIndexPDF(lTieRisePdf, 1000);
                    presenter.Model.Data.psRotaryIndexPS[2] = CalcDeltaIndexPDF(lTieFallPdf, 1000);
                    RotaryPDF(lTiePdf, 1000, -1 * presenter.Model.Data.psRotaryIndexPS[0]);
                    RotaryPDF(lTieRisePdf, 1000, -1 * presenter.Model.Data.psRotaryIndexPS[1]);
                    RotaryPDF(lTieFallPdf, 1000, -1 * presenter.Model.Data.psRotaryIndexPS[2]);
                }

                // Turns counts into fractions of all accumulated samples, so each normalized
                // histogram sums to 1 when its count matches its sample total.
                for (i = 0; i < 1000; i++)
                {
                    dDataSum[i] = (double)lTiePdf[i] / (double)presenter.Model.Data.psTjmessamples[lChannel];
                    dDataRiseSum[i] = (double)lTieRisePdf[i] / (double)presenter.Model.Data.psTjRisemessamples;
                    dDataFallSum[i] = (double)lTieFallPdf[i] / (double)presenter.Model.Data.psTjFallmessamples;
                }

                CreateBathtub(dDataSum, dDataDiffSum, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CreateBathtub(dDataRiseSum, dDataDiffSumRise, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CreateBathtub(dDataFallSum, dDataDiffSumFall, presenter.Model.Data.psTd[lChannel], lChannel, presenter);

                // Tail fits run on the measured normalized PDFs for all edges, rising edges and
                // falling edges, filling index 0, 1 and 2 of the result arrays.
                CalcTailFit(dDataSum, 1000, ref dTailFit[0], ref dTailFitMes[0], ref dTailFitEst[0], presenter);
                CalcTailFit(dDataRiseSum, 1000, ref dTailFit[1], ref dTailFitMes[1], ref dTailFitEst[1], presenter);
                CalcTailFit(dDataFallSum, 1000, ref dTailFit[2], ref dTailFitMes[2], ref dTailFitEst[2], presenter);

                // Turns bin positions into signed values, with bin 500 as zero and 1000 bins per
                // unit. For example, bin 620 gives 0.12. The DJ estimate is the distance between
                // the measured and estimated positions.
                for (i = 0; i < 3; i++)
                {
                    dTailFitMes[i] = (dTailFitMes[i] - 500.0) / 1000.0;
                    dTailFitEst[i] = (dTailFitEst[i] - 500.0) / 1000.0;
                    dDjEst[i] = Math.Abs(dTailFitMes[i] - dTailFitEst[i]);
                }

                // Removes the RJ sigma in quadrature and applies the RJ scale. For example, a
                // fitted 50/1000 = 0.05 with dTempSigma 0.03 gives sqrt(0.0025 - 0.0009) = 0.04. A
                // result that is not positive becomes 0 instead of taking the root of a negative.
                double dEstTempSigma = 0.0;
                dEstTempSigma = dTailFit[0] / 1000.0;
                if ((dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma) > 0)
                {
                    dEstSigmaAid[0] = dRJscale * Math.Sqrt(dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma);
                }
                else
                {
                    dEstSigmaAid[0] = 0.0;
                }

                dEstTempSigma = dTailFit[1] / 1000.0;
                if ((dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma) > 0)
                {
                    dEstSigmaAid[1] = dRJscale * Math.Sqrt(dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma);
                }
                else
                {
                    dEstSigmaAid[1] = 0.0;
                }

                dEstTempSigma = dTailFit[2] / 1000.0;
                if ((dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma) > 0)
                {
                    dEstSigmaAid[2] = dRJscale * Math.Sqrt(dEstTempSigma * dEstTempSigma - dTempSigma * dTempSigma);
                }
                else
                {
                    dEstSigmaAid[2] = 0.0;
                }

                // dIcaEst is only zeroed in this method, so the left and right edges sit at minus
                // and plus half the scaled DJ. For example, a DJ of 0.1 gives -0.05 and 0.05. The
                // measured RJ gets the same quadrature correction.
                for (i = 0; i < 3; i++)
                {
                    dDjEst[i] = dDataperiodModToChToDigitize * dDjEst[i];
                    dIcaEstLeft[i] = -1.0 * dDjEst[i] / 2.0 + dIcaEst[i];
                    dIcaEstRight[i] = 1.0 * dDjEst[i] / 2.0 + dIcaEst[i];
                    if ((dRjMes[i] * dRjMes[i] - dTempSigma * dTempSigma) > 0)
                    {
                        dRjMes[i] = dRJscale * Math.Sqrt(dRjMes[i] * dRjMes[i] - dTempSigma * dTempSigma);
                    }
                    else
                    {
                        dRjMes[i] = 0.0;
                    }
                }

                // A fixed RJ replaces both the estimated and the measured sigma for all three edge
                // sets. It is scaled by the same rate factor as dTempSigma but is not corrected in
                // quadrature.
                if (bFixRJSelect)
                {
                    dFixRJValue *= dTIETriggerLevel * 1000.0 / 1e12;
                    for (i = 0; i < 3; i++)
                    {
                        dEstSigmaAid[i] = dFixRJValue;
                        dRjMes[i] = dFixRJValue;
                    }
                }

                // Builds estimated histograms from each sigma and its pair of DJ edges, then
                // bathtubs and eye openings from them, so the graph gets measured curves
                // (dDataDiffSum*) and estimated curves (dTieRange*, LineBER, PosiBER) side by
                // side.
                CreatePdf(pdTie, pdDdj, pSpectrum, dPjMes, dDjMes, dRjMes, lSize, lPatternlen, lChannel, nCalcKind, presenter);
                CalcEstimateHistogram(dEstSigmaAid[0], dIcaEstLeft[0], dIcaEstRight[0], dTieRangeAry);
                CalcEstimateHistogram(dEstSigmaAid[1], dIcaEstLeft[1], dIcaEstRight[1], dTieRangeAryRise);
                CalcEstimateHistogram(dEstSigmaAid[2], dIcaEstLeft[2], dIcaEstRight[2], dTieRangeAryFall);

                CreateBathtub(dTieRangeAry, dTieRange, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CreateBathtub(dTieRangeAryRise, dTieRangeRise, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CreateBathtub(dTieRangeAryFall, dTieRangeFall, presenter.Model.Data.psTd[lChannel], lChannel, presenter);

                CalcTjEyeOpening(dEstSigmaAid[0], dDjEst[0], LineBER, PosiBER, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CalcTjEyeOpening(dEstSigmaAid[1], dDjEst[1], LineBERR, PosiBERR, presenter.Model.Data.psTd[lChannel], lChannel, presenter);
                CalcTjEyeOpening(dEstSigmaAid[2], dDjEst[2], LineBERF, PosiBERF, presenter.Model.Data.psTd[lChannel], lChannel, presenter);

                //Us,Usavrg Graph作成
                CreateBathtubGraph(dDataDiffSum, dTieRange, dDataDiffSumRise, dTieRangeRise, dDataDiffSumFall, dTieRangeFall,
                 dEstSigmaAid, dDjEst, LineBER, LineBERR, LineBERF, PosiBER, PosiBERR, PosiBERF, 0,
                 presenter.Model.Data.psTjmessamples[lChannel], presenter.Model.Data.psTotalSamples[lChannel], lChannel, nCalcKind, presenter);
            }
            else if (!bMeasEndFlagTmp)
            {
                // Checks failed with no end flag, so the measurement is stopped. The counter and
                // time bookkeeping below still runs for this pass.
                presenter.StopJitterProc();
            }

            presenter.Model.Data.psMeswaveforms++;
            // If the masked current tick is below the start tick, the counter has wrapped, so the
            // gap up to 0xFFFFFFFF is added instead of subtracting, which would underflow in uint.
            uint dwQueryCountThisTime = unchecked((uint)Environment.TickCount & (uint)0x7fffffff);
            if (presenter.Model.Data.psStartTime > dwQueryCountThisTime)
            {
                presenter.Model.Data.psElapseTime = dwQueryCountThisTime + (0xFFFFFFFF - presenter.Model.Data.psStartTime);
            }
            else
            {
                presenter.Model.Data.psElapseTime = dwQueryCountThisTime - presenter.Model.Data.psStartTime;
            }
            // Publishes the totals for display. Elapsed time is kept in milliseconds and shown in
            // seconds.
            presenter.Model.JitterTotalSampleCount = presenter.Model.Data.psTjmessamples[lChannel];
            presenter.Model.JitterTotalPatternCount = presenter.Model.Data.psMespattern;
            presenter.Model.JitterElapsed = presenter.Model.Data.psElapseTime / 1000.0;
            presenter.Model.JitterTotalWaveformCount = (int)(presenter.Model.Data.psMeswaveforms);

            // In Limited mode, reaching the limit of the selected type sets lSampleCount. The stop
            // happens at 592, after the bit index and loop counter have been updated.
            Scope.Channel ch = lChannelToChannel(lChannel);
            if (GetAccumulationType(presenter, ch) == Scope.AccumulationType.Limited)
            {
                if (presenter.Model.Data[ch].SamplingLimitType
                        == Scope.SamplingLimitType.Sample)
                {
                    if (presenter.Model.Data.psTjmessamples[lChannel] >= presenter.Model.Data[ch].SamplingLimitSample)
                    {
                        lSampleCount = 1;
                    }
                }
                else if (presenter.Model.Data[ch].SamplingLimitType
                        == Scope.SamplingLimitType.Pattern)
                {
                    if (presenter.Model.Data.psMespattern >= presenter.Model.Data[ch].SamplingLimitPattern)
                    {
                        lSampleCount = 1;
                    }
                }
                else if (presenter.Model.Data[ch].SamplingLimitType
                        == Scope.SamplingLimitType.Time)
                {
                    // SamplingLimitTime is multiplied by 1000 to match psElapseTime, which is in
                    // milliseconds.
                    if (presenter.Model.Data.psElapseTime >= presenter.Model.Data[ch].SamplingLimitTime * 1000.0)
                    {
                        lSampleCount = 1;
                    }
                }
                else if (presenter.Model.Data[ch].SamplingLimitType == Scope.SamplingLimitType.Waveform)
                {
                    if (presenter.Model.Data.psMeswaveforms >= presenter.Model.Data[ch].SamplingLimitWaveform)
                    {
                        lSampleCount = 1;
                    }
                }
            }

            // Saves the bit index across captures when the pattern is longer than one capture. For
            // example, pattern 127 with 96 bits per capture goes 0, 96, then 192 wraps to 65, and
            // psMestimes rises only on a wrap after the first loop. This ends the psMestimes==1
            // window in which CalcBitPatternDiff builds the reference.
            if (nCalcKind == 2)    //差動計算か?
            {
                if (lPatternlen > lTotalBit)
                {
                    presenter.Model.Data.psBitIndex = presenter.Model.Data.psBitIndex + lTotalBit;
                    if (presenter.Model.Data.psBitIndex > lPatternlen)
                    {
                        lRemainder = (long)((double)presenter.Model.Data.psBitIndex / (double)lPatternlen);
                        presenter.Model.Data.psBitIndex = presenter.Model.Data.psBitIndex - lPatternlen * lRemainder;
                        if (presenter.Model.Data.psLoopTime != 0)
                        {
                            presenter.Model.Data.psMestimes++;
                        }
                    }
                }
            }

            // Increases on every call that reaches this point, so every first-pass branch keyed on
            // psLoopTime runs once per measurement.
            presenter.Model.Data.psLoopTime = presenter.Model.Data.psLoopTime + 1;
            if (lSampleCount == 1)
            {
                presenter.StopJitterProc();
            }

            // Tells the caller that this pass is done and which timer to continue with.
            presenter.Model.Data.CalcEndNextTimerId = Scope.TimerId.GetDataPatternSearch;              //Request Flag setting for complete the processing.
            presenter.Model.Data.JitterCalcEnd = true;
        }

        /// <summary>
        /// Maps index 0 to 3 to channels A to D. Any other value returns channel B.
        /// </summary>
        static Scope.Channel lChannelToChannel(long lChannel)
        {
            switch (lChannel)
            {
                case 0:
                    return Scope.Channel.A;
                case 1:
                    return Scope.Channel.B;
                case 2:
                    return Scope.Channel.C;
                case 3:
                    return Scope.Channel.D;
            }
            return Scope.Channel.B;
        }
        /// <summary>
        /// Reads the per-channel accumulation setting. Any channel other than A to D falls back to
        /// channel B's setting.
        /// </summary>
        static Scope.AccumulationType GetAccumulationType(ScopePresenter presenter, Scope.Channel channel)
        {
            switch (channel)
            {
                case Scope.Channel.A:
                    return presenter.Model.Data.SaveAccumulationTypeChA;
                case Scope.Channel.B:
                    return presenter.Model.Data.SaveAccumulationTypeChB;
                case Scope.Channel.C:
                    return presenter.Model.Data.SaveAccumulationTypeChC;
                case Scope.Channel.D:
                    return presenter.Model.Data.SaveAccumulationTypeChD;
                default:
                    return presenter.Model.Data.SaveAccumulationTypeChB;
            }
        }

        /// <summary>
        /// Over edge positions (psSlope not NoEdgeValue), computes this capture's mean and
        /// population standard deviation of pdDatain and adds them to running sums in the model.
        /// Each edge sample whose value is more than 3.5 times the averaged deviation away from the
        /// averaged mean then has its TIE replaced by this capture's mean TIE. For example, an
        /// average of 10 with an averaged deviation of 2 gives a bound of 7, so 18 is replaced and
        /// 16 is kept.
        /// </summary>
        static bool CheckSamplingData(
        double[] pdDatain,
        double[] pdTie,
        long[] plInterleaveIndex,
        long lDatalen,
        long lChannel,
        ScopePresenter presenter)
        {
            long i;
            long lPosi = 0;
            long lPatternlen = presenter.Model.Data.JitterParam.PrmJitTestpatternLength;
            double dSumStripMean = 0.0;
            double dAveMean = 0.0;
            double dAveStripMean = 0.0;

            double dSum = 0.0;
            long lSamplingDataCount = 0;
            bool bSamplingExitFlag = false;

            //StripMeanを求める
            for (i = 0; i < lDatalen; i++)
            {
                lPosi = i % lPatternlen;
                if (presenter.Model.Data.psSlope[lPosi] != NoEdgeValue)
                {
                    dSum += pdDatain[i];
                    dSumStripMean += pdTie[i];
                    lSamplingDataCount++;
                }
            }
            // With no edge positions the mean stays 0 and neither running sum changes, so one
            // empty capture does not distort the averages.
            if (lSamplingDataCount != 0)
            {
                dAveMean = dSum / lSamplingDataCount;
                presenter.Model.Data.psSamplingDataAverage += dAveMean;
                presenter.Model.Data.psSamplingDataAverageCount++;
                dAveStripMean = dSumStripMean / lSamplingDataCount;
            }


            //標本偏差を求める
            dSum = 0.0;
            lSamplingDataCount = 0;
            for (i = 0; i < lDatalen; i++)
            {
                lPosi = i % lPatternlen;

                if (presenter.Model.Data.psSlope[lPosi] != NoEdgeValue)
                {
                    dSum += (pdDatain[i] - dAveMean) * (pdDatain[i] - dAveMean);
                    lSamplingDataCount++;
                }
            }

            double dStdDiverse;
            // Divides by N, not N-1, so this is the population standard deviation.
            if (lSamplingDataCount != 0)
            {
                dStdDiverse = dSum / lSamplingDataCount;
                dStdDiverse = Math.Sqrt(dStdDiverse);
                presenter.Model.Data.psSamplingDataStdDev += dStdDiverse;
                presenter.Model.Data.psSamplingDataStdDevCount++;
            }


            //get over
            for (i = 0; i < lDatalen; i++)
            {
                lPosi = i % lPatternlen;

                if (presenter.Model.Data.psSlope[lPosi] != NoEdgeValue)
                {
                    if (Math.Abs(pdDatain[i] - presenter.Model.Data.psSamplingDataAverage / presenter.Model.Data.psSamplingDataAverageCount) >
                       3.5 * presenter.Model.Data.psSamplingDataStdDev / presenter.Model.Data.psSamplingDataStdDevCount)
                    {
                        pdTie[i] = dAveStripMean;
                    }
                }
            }


            if (bSamplingExitFlag)
            { return true; }
            return false;
        }

        /// <summary>
        /// Compares each entry with the reference pattern repeated every lPatternlen positions.
        /// More than 40% mismatches sets ErrPattern and returns 2. For example, 401 mismatches in
        /// 1000 entries fails, while exactly 400 passes because the test is strictly greater.
        /// </summary>
        static long ComparePattern(long[] lBitPattern, long lDatalen, long lPatternlen, ScopePresenter presenter)
        {
            long i, lF1 = 0;
            long lBitPatternErrCount = 0;
            long lCompErrFlag = 0;
            for (i = 0; i < lDatalen; i++)
            {
                lF1 = i % lPatternlen;

                if (presenter.Model.Data.psBitPattern[lF1] != lBitPattern[i])
                {
                    lBitPatternErrCount++;
                }
            }

            if ((lBitPatternErrCount / (double)lDatalen) * 100.0 > 40.0)
            {
                lCompErrFlag = 1;
            }

            if (lCompErrFlag == 1)
            {
                presenter.Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrPattern;
                return (2);
            }
            return (0);
        }




        /// <summary>
        /// Returns 1 and sets ErrTieUi as soon as any TIE magnitude exceeds dMaxTIE. Values of 9000
        /// or more, including the NoEdgeValue marker, are ignored. For example, with a limit of
        /// 0.2, a TIE of -0.25 fails.
        /// </summary>
        static long CalcTIERange(double[] pdTie, long lDatalen, double dMaxTIE, ScopePresenter presenter)
        {
            long i;
            long lErrFlag = 0;
            for (i = 0; i < lDatalen; i++)
            {
                if ((Math.Abs(pdTie[i]) > dMaxTIE) && pdTie[i] < 9000.0)
                {
                    lErrFlag = 1;
                    break;
                }
            }

            if (lErrFlag == 1)
            {
                presenter.Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrTieUi;
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Finds threshold crossings of the differential data. It linearly interpolates each
        /// crossing's position, then stores the crossing's fraction of a bit as the TIE in the slot
        /// floor(position / lBitSample). For example, samples -0.2 and 0.3 at i = 250 with
        /// threshold 0 give 250 + 0.2/0.5 = 250.4. With lBitSample 100 that is slot 2 with TIE
        /// 0.504. The crossing count and mean TIE are returned by ref.
        /// </summary>
        static void ConvertJitterDiff(double[] pdDatain, double[] pdTie, long lDatalen, long lBitSample, long lStartIndex, long lStopIndex, long lOffsetIndex
          , long lChannel, bool dwEDGEProcess, ref long lTransitionBitCount, ref double dTieAverage, ref long lAverageOffset, ScopePresenter presenter)
        {
            long i;
            long lBitCounterPrevious = 0; //断定Timing補正用に追加
            long lBitCount = 0;
            long lBitIndex = 0;
            double dX = 0;
            double dY = 0;
            double dAverage = 0.0;
            double[] dTrigPoint = new double[32768];
            double dOffsetCounter = 0.0;  //平均TIE算出用
            bool bMinusFlag = false;  //TIE算出時に負ならbit1区間幅に変換
            bool bAmpHigher = false;
            for (i = 0; i < 32768; i++)
            {
                dTrigPoint[i] = 0.0;
            }

            // Examines lStopIndex - lStartIndex - 1 adjacent pairs starting from index 0, so the
            // loop covers the window's length.
            for (i = 0; i < lStopIndex - 1 - lStartIndex; i++)
            {
                // A negative product means the two samples lie strictly on opposite sides of the
                // threshold. A sample exactly at the threshold gives 0 and does not count as a
                // crossing.
                if (((pdDatain[i + 1] - presenter.Model.Data.psThreshold[lChannel]) * (pdDatain[i] - presenter.Model.Data.psThreshold[lChannel])) < 0.0)
                {  //INデータがスライスレベル跨いで前回の立ち上がりから50%以上離れていれば有効
                    // A crossing is accepted if it is the first one, or if it lies more than half
                    // a bit after the last accepted one. This keeps noise near the threshold from
                    // producing several edges in one bit.
                    if ((lBitCount == 0) || ((i - lBitCounterPrevious) > (0.50 * lBitSample)))
                    {

                        dX = pdDatain[i + 1] - pdDatain[i];
                        dY = presenter.Model.Data.psThreshold[lChannel] - pdDatain[i];
                        dTrigPoint[lBitCount] = i + dY / dX;
                        dTrigPoint[lBitCount] -= lOffsetIndex;
                        double dTieAverageTmp = dTrigPoint[lBitCount] - ((long)(dTrigPoint[lBitCount] / (double)lBitSample) * lBitSample);
                        // bAmpHigher becomes true when a crossing falls in the outer 10% of a bit,
                        // and it stays true for the rest of the scan. Only with dwEDGEProcess set
                        // does it lower such values above 90% by 1.
                        if ((dTieAverageTmp < lBitSample * 0.1) || (dTieAverageTmp > lBitSample * 0.9))
                        {
                            bAmpHigher = true; //add Jitter Rising Falling slicelvel setting OK
                        }


                        if ((bAmpHigher) && (dwEDGEProcess))
                        {
                            if (dTieAverageTmp > lBitSample * 0.9)
                            {
                                dTieAverageTmp = dTieAverageTmp - 1;
                            }
                        }

                        dAverage += dTieAverageTmp;
                        lBitIndex = (long)(dTrigPoint[lBitCount] / (double)lBitSample);   //時間Index

                        // The position goes negative only when lOffsetIndex is larger than the
                        // crossing index. With an offset of 0, i + dY/dX is never negative. Once
                        // bMinusFlag is set, every later slot index is moved up by one.
                        if (lBitIndex < 0)
                        {
                            bMinusFlag = true;
                        }
                        if (bMinusFlag)
                        {
                            lBitIndex += 1;
                        }


                        pdTie[lBitIndex] = (dTrigPoint[lBitCount] - ((long)(dTrigPoint[lBitCount] / (double)lBitSample) * lBitSample)) / (double)lBitSample;

                        dOffsetCounter += pdTie[lBitIndex] ;
                        lBitCounterPrevious = i;
                        lBitCount++;
                    }
                }
            }

            // With no crossings the outputs are set to 1.0 and 1 instead of dividing by zero. Kind
            // 2 stores this 1.0 as the TIE offset on a first loop with no crossings.
            lTransitionBitCount = lBitCount;
            if (lBitCount != 0)
            {
                dTieAverage = dOffsetCounter / lBitCount;
                lAverageOffset = (long)(dAverage / lBitCount);
            }
            else
            {//NumTransitionが０の時、並列処理できないのでここだけ特異処理
                dTieAverage = 1.0;
                lAverageOffset = 1;
            }
        }


        /// <summary>
        /// Writes the reference pattern from the first cycle's TIE slots, starting at pattern
        /// position lStartBit. A slot with no edge repeats the previous bit and is marked
        /// NoEdgeValue. A slot with an edge flips the bit, with slope 1 for 0 to 1 and -1 for 1 to
        /// 0. Position lPatternlen itself is still written before the loop stops, so the pattern
        /// arrays need at least lPatternlen+1 entries.
        /// </summary>
        static void CalcBitPatternDiff(
         double[] pdDatain,
         double[] pdTie,
         long lDatalen,
         long lPatternlen,
         long lTotalBit,
         long lStartBit,
         long lChannel,
         ScopePresenter presenter)
        {
            long i;
            long lF1 = 0;
            for (i = 0; i < lTotalBit; i++)
            {
                lF1 = i + lStartBit; //lBitIndexが余りに大きいときバグで落ちたので対策
                if (lF1 > lPatternlen)
                {
                    break;
                }

                // Position 0 has no previous bit, so its value comes from the first differential
                // sample's side of the threshold. Its slope is rise when an edge exists there and
                // that sample is below the threshold.
                if (lF1 == 0)
                {
                    if (pdDatain[0] < presenter.Model.Data.psThreshold[lChannel])
                    {
                        presenter.Model.Data.psBitPattern[0] = 0;
                    }
                    else
                    {
                        presenter.Model.Data.psBitPattern[0] = 1;
                    }

                    if (pdTie[0] == NoEdgeValue)
                    {
                        presenter.Model.Data.psSlope[0] = NoEdgeValue;
                    }
                    else if (pdDatain[0] < presenter.Model.Data.psThreshold[lChannel])
                    {              //差分側
                        presenter.Model.Data.psSlope[0] = 1;  //Rise
                    }
                    else
                    {
                        presenter.Model.Data.psSlope[0] = -1; //fall
                    }
                }
                else if (pdTie[i] == NoEdgeValue)
                {
                    presenter.Model.Data.psBitPattern[lF1] = presenter.Model.Data.psBitPattern[lF1 - 1];
                    presenter.Model.Data.psSlope[lF1] = NoEdgeValue;
                }
                else
                {
                    if (presenter.Model.Data.psBitPattern[lF1 - 1] == 0)
                    {
                        presenter.Model.Data.psBitPattern[lF1] = 1;
                        presenter.Model.Data.psSlope[lF1] = 1;
                    }
                    else
                    {
                        presenter.Model.Data.psBitPattern[lF1] = 0;
                        presenter.Model.Data.psSlope[lF1] = -1;
                    }
                }
            }

        }

        /// <summary>
        /// Checks each analyzed bit for whether it has an edge, against the reference slope at
        /// psBitIndex + i, wrapped once. For example, index 100 with i 30 and pattern 127 uses
        /// position 3. A single disagreement sets ErrPattern and returns 2. Before psMespattern
        /// reaches 1, it returns 0 without checking.
        /// </summary>
        static long ComparePatternDiff(double[] pdDatain, double[] pdTie, long lDatalen, long lPatternlen, ScopePresenter presenter)
        {
            long i, lF1 = 0;
            long lJitterErrCount = 0;
            if (presenter.Model.Data.psMespattern >= 1)
            {
                for (i = 0; i < lDatalen; i++)
                {
                    //diff use Bit start index
                    lF1 = presenter.Model.Data.psBitIndex + i;
                    if (lF1 >= lPatternlen)
                    {
                        lF1 -= lPatternlen;
                    }
                    if (((presenter.Model.Data.psSlope[lF1] == NoEdgeValue) && (pdTie[i] != NoEdgeValue)) ||
                       ((presenter.Model.Data.psSlope[lF1] != NoEdgeValue) && (pdTie[i] == NoEdgeValue)))
                    {
                        lJitterErrCount++;
                    }
                }

                if (lJitterErrCount != 0)
                {
                    presenter.Model.Data.psStoppedMeasurementInfo |= Scope.StoppedInfo.ErrPattern;
                    return (2);
                }
            }
            return (0);


        }



    }
}
