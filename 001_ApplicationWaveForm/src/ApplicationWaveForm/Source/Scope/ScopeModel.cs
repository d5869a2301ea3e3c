/*
 * Turns per-channel sampled waveforms into running counters and pixel-database hits, and works out
 * pre-equalizer taps and PAM4 thresholds for the TDECQ path. On each acquisition,
 * UpdateSampleCount and SampleDataToAverageValue update the channel's totals in MeasurementData.
 * SampleDataToPixelPoints lazily maps samples to column/row points. AddPointsPixelDBwithLayer
 * takes such a sequence and files points near each captured symbol into per-PAM4-level pixel
 * databases. CalculatePrecisionTriggerCorrection and CalculateTimeCorrectionOfPower convert
 * corrections into pixel offsets, and PhaseCorrection moves samples by rounded offsets.
 * CalculatePreEqualizerWithUpdateScale may rescale the channel's vertical window, decides whether
 * an extra filter is needed and returns thresholds, taps and pattern results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ApplicationWaveForm
{
    internal partial class ScopeModel
    {
        /// <summary>
        /// Returns without touching any counter when the reference equalizer is on. Otherwise,
        /// counts either restart or grow, depending on averaging mode and AccumulationType.
        /// </summary>
        public void UpdateSampleCount(MeasurementData data, Scope.Channel channel, Scope.ReferenceEqualizer equalized, int actualSampleCount)
        {
            if (equalized == Scope.ReferenceEqualizer.On)
            {
                return;
            }
            if (data[channel].IsAveragingMode)
            {
                if (data.FastCoherentEyeMode)
                {
                    // At least one waveform is reported even when fewer than NumberOfSamples
                    // samples arrived; otherwise the count is whole blocks, e.g. 10000 samples
                    // with NumberOfSamples 4096 give 2.
                    data[channel].TotalActualWaveformCount = actualSampleCount < data.NumberOfSamples ? 1 : actualSampleCount / data.NumberOfSamples;
                    // Completed averaging loops times PatternMultiply plus the position inside the
                    // current loop, e.g. 3 loops × 4 + index 2 = 14.
                    data[channel].TotalActualPatternCount = this.Result[channel].AverageLoopCount * data.PatternMultiply + this.Result[channel].AverageCurrentIndex.MultiplyIndex;
                }
                else
                {
                    // Outside Fast Coherent Eye mode the pattern count is left as it was; only the
                    // waveform count follows the averaging loop count.
                    data[channel].TotalActualWaveformCount = this.Result[channel].AverageLoopCount;
                }
                // In averaging mode the total sample count is replaced by this acquisition's
                // count, not added to it.
                data[channel].TotalActualSampleCount = actualSampleCount;
            }
            else
            {
                if (data[channel].AccumulationType == Scope.AccumulationType.None)
                {
                    data[channel].TotalActualSampleCount = actualSampleCount;
                    data[channel].TotalActualWaveformCount = 1;
                }
                else
                {
                    // Accumulating modes add this acquisition to the running totals and count one
                    // more waveform per call.
                    data[channel].TotalActualSampleCount += actualSampleCount;
                    data[channel].TotalActualWaveformCount += 1;
                }

                // Samples per pattern is SamplePerUI × PatternLength and the quotient is
                // truncated, e.g. SamplePerUI 8 and PatternLength 127 give 1016 per pattern, so
                // 10160 samples give 10.
                data[channel].TotalActualPatternCount = (int)(data[channel].TotalActualSampleCount / (data.BasePhaseFactor.SamplePerUI * data.PatternLength));
            }
        }
        /// <summary>
        /// Runs as an iterator, so nothing is computed until the sequence is enumerated, and the
        /// sample array is read at that time. Each sample yields one point: its row comes from
        /// voltage, and its column comes from sample position or from phase.
        /// </summary>
        public IEnumerable<ShortPoint> SampleDataToPixelPoints(MeasurementData data, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            double[] executingSampleData = data[channel].ExecutingSampleData[Scope.ToFilteredStep(equalized)];
            // The alignment offset is looked up per sample index and subtracted from that sample
            // before its voltage is mapped to a row.
            var offset = data[channel].ScopeSamplingDataAlignmentOffset;
            // サンプル位置(位相)→Pixel列、電圧(YTop/YRange)→Pixel行に変換する
            var phaseFactor = data[channel].IsAveragingMode ? data[channel].AveragingInterpolatePhaseFactor : data[channel][Scope.ToFilteredStep(equalized)].PhaseFactorForWaveform;
            int height = data[channel].PixelDBSize.Height;
            double pixelPerUI = (double)data[channel].PixelDBSize.Width / data.BitOnScreen;
            double columns = (double)data[channel].PixelDBSize.Width / data.WaveformPerUI;
            // amplitude is volts per pixel row; row 0 is YTop and rows grow downward, e.g. YRange
            // 200 over height 400 gives 0.5 per row.
            double amplitude = data[channel].YRange / height;

            for (int i = 0, length = executingSampleData.Length; i < length; ++i)
            {
                int value;
                // A sample of exactly zero is placed on row 0 without any mapping.
                if (executingSampleData[i] == 0)
                {
                    value = 0;
                }
                else
                {
                    var ad = (data[channel].YTop - (executingSampleData[i] - offset.GetValue(i))) / amplitude;
                    // With YTop 100, amplitude 0.5 and a corrected sample of 50, ad = (100 − 50) /
                    // 0.5 = 100, so row 100. Values above YTop clamp to 0, values below the bottom
                    // clamp to height − 1, and midpoints round away from zero.
                    value = ad >= height - 1 ? height - 1 : ad <= 0 ? 0 : (int)Math.Round(ad, MidpointRounding.AwayFromZero);
                }

                // Eye: サンプルは画面幅に掃引される / Fast Coherent Eye: 位相(UI)から1UI内の列を求める
                double x = data.FastCoherentEyeMode ? ((phaseFactor.GetPhaseUI(i) + data[channel].DelayUI) * pixelPerUI) % columns : i * columns / length;
                // C# % keeps the dividend's sign, so a negative phase column lies in (−columns, 0)
                // and one addition of columns brings it into range, e.g. −250 % 500 = −250 becomes
                // 250. In swept mode, sample i of length goes to i × columns / length.
                yield return new ShortPoint(x < 0 ? x + columns : x, value);
            }
        }

        /// <summary>
        /// Sorts points into one list per PAM4 level, keeping only points within ±offset positions
        /// of each captured symbol index. It then flushes the lists into that level's
        /// LayeredPixelData.
        /// </summary>
        public void AddPointsPixelDBwithLayer(IEnumerable<ShortPoint> pixelPoints, PatternResult symbolResult, MeasurementData data, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            if (pixelPoints == null || symbolResult == null)
            {
                return;
            }
            var isAveragingMode = data[channel].IsAveragingMode;
            int offset = (isAveragingMode ? 20 : 2);
            // In averaging mode, captured indices are scaled to interpolated sample positions by
            // 64 / SamplePerUI (e.g. SamplePerUI 16 gives 4), and the window widens to ±20 instead
            // of ±2.
            int phaseFactor = (isAveragingMode ? (int)(64d / data[channel].AveragingInterpolatePhaseFactor.SamplePerUI) : 1);
            List<ShortPoint>[] layeredPoints = new List<ShortPoint>[Scope.PAM4LevelArray.Length];
            foreach (var state in Scope.PAM4LevelArray)
            {
                // Lists are indexed by the level's integer value, so this relies on PAM4LevelArray
                // values running from 0 to Length − 1.
                layeredPoints[(int)state] = new List<ShortPoint>(4096);
            }

            bool[] saclingDown = new bool[Scope.PAM4LevelArray.Length];
            var symPattern = symbolResult.SymbolPattern;
            var capturedIndex = symbolResult.CapturedIndex;
            int index = -1;
            int endIndex = -1, startIndex = -1, capturedEndIndex = -1;
            int patternIndex = -1;
            int patternCommand = -1;
            foreach (var p in pixelPoints)
            {
                // index is advanced before empty points are skipped, so it stays equal to the
                // position in the sequence rather than the count of non-empty points.
                index++;
                if (p.IsEmpty) continue;
                // Once the current window has been passed, the next captured symbol is taken. At
                // most one symbol is consumed per non-empty point, and after the last captured
                // index no new window opens.
                if (capturedEndIndex < index)
                {
                    patternIndex++;
                    if (patternIndex < capturedIndex.Length)
                    {
                        int symbolSize = capturedIndex[patternIndex] * phaseFactor;
                        patternCommand = symPattern[patternIndex];
                        // A pattern entry of −1 leaves the old window bounds in place. Since they
                        // already lie behind index, nothing is added, and the next point moves on
                        // to the following symbol.
                        if (patternCommand != -1)
                        {
                            startIndex = symbolSize - offset;
                            capturedEndIndex = symbolSize + offset;
                        }
                    }
                }

                if (startIndex <= index && index <= capturedEndIndex)
                {
                    var pList = layeredPoints[patternCommand];
                    pList.Add(p);
                    // Each list is flushed at 4096 points so it never holds more; the return value
                    // records whether that level's database asked to be scaled down.
                    if (pList.Count >= 4096)
                    {
                        var pixelData = data[channel][equalized][(Scope.PAM4Level)patternCommand].LayeredPixelData;
                        saclingDown[patternCommand] |= SamplingDataFunctions.AddPointsToPixelDB(pixelData, pList, data.WaveformPerUI);
                        pList.Clear();
                    }
                }
            }

            // Remaining points of every level are flushed here, including levels whose lists are
            // empty.
            foreach (var p in Scope.PAM4LevelArray)
            {
                var pixelData = data[channel][equalized][p].LayeredPixelData;
                saclingDown[(int)p] |= SamplingDataFunctions.AddPointsToPixelDB(pixelData, layeredPoints[(int)p], data.WaveformPerUI);
            }

            // If any level reported a scale-down, every level's database is scaled down together
            // so their counts stay on the same scale.
            if (saclingDown.Any(scaleDown=>scaleDown))
            {
                foreach (var p in Scope.PAM4LevelArray)
                {
                    SamplingDataFunctions.PixelDBScaleDown(data[channel][equalized][p].LayeredPixelData);
                }
            }
        }
        /// <summary>
        /// Averages the non-zero samples of one acquisition (0 if none), e.g. {0, 2, 4} gives 3,
        /// and adds that to a running sum and count. Once the count reaches uint.MaxValue − 1,
        /// further acquisitions are ignored, so the sum stays matched to the count.
        /// </summary>
        public void SampleDataToAverageValue(MeasurementData data, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            double[] executingSampleData = data[channel].ExecutingSampleData[Scope.ToFilteredStep(equalized)];

            double sum = 0d;
            int count = 0;
            foreach (var sample in executingSampleData)
            {
                if (sample != 0)
                {
                    sum += sample;
                    ++count;
                }
            }
            double average = count == 0 ? 0 : (sum / count);
            if (data[channel][equalized].TotalSamplingDataAverageCount < uint.MaxValue - 1)
            {
                data[channel][equalized].TotalSamplingDataAverageValue += average;
                data[channel][equalized].TotalSamplingDataAverageCount++;
            }
        }
        /// <summary>
        /// Removes the mean of the non-NaN corrections. It then divides by the channel's live slew
        /// rate and by the UI length in picoseconds (1e12 / BitRate_Hz), and multiplies by the
        /// pixel factor d.
        /// </summary>
        public double[] CalculatePrecisionTriggerCorrection(MeasurementData data, Scope.Channel channel, double[] sampleDataCorrection)
        {
            var ret = new double[sampleDataCorrection.Length];
            var nanCount = 0;
            double nonNanAverage = 0;
            for (int i = 0; i < sampleDataCorrection.Length; i++)
            {
                if (!double.IsNaN(sampleDataCorrection[i]))
                {
                    nonNanAverage += sampleDataCorrection[i];
                }
                else
                {
                    ++nanCount;
                }
            }
            // NaN entries are left out of the mean but stay NaN in the output; if every entry is
            // NaN the division is 0 / 0 and every result is NaN.
            nonNanAverage /= (sampleDataCorrection.Length - nanCount);

            for (int i = 0; i < sampleDataCorrection.Length; i++)
            {
                ret[i] = sampleDataCorrection[i] - nonNanAverage;
            }

            var liveSlewRate = Data.PrecisionTrigger.SlewRate[(int)channel];
            double bit = data.BitOnScreen;
            double onIncrementIntervalPsDiv = 1e12 / data.BitRate_Hz;
            double onScreenPixelWitdh = data[channel].PixelDBSize.Width;
            
            double d = 0;
            // EyeMode and the default case both use width / BitOnScreen; Fast Coherent Eye mode
            // divides by BitOnScreen a second time.
            if (data.EyeMode)
            {
                d = onScreenPixelWitdh / bit;
            }         
            else if (data.FastCoherentEyeMode)
            {
                d = onScreenPixelWitdh / bit / data.BitOnScreen;
            }
            else
            {
                d = onScreenPixelWitdh / bit;
            }

            for (int i = 0; i < ret.Length; i++)
            {

                // E.g. BitRate 25 GHz gives 40 ps per UI; with width 1000 and BitOnScreen 2, d =
                // 500, so a value of 20 after the slew-rate division becomes 20 / 40 × 500 = 250.
                ret[i] = ret[i] / liveSlewRate * 1.0 / onIncrementIntervalPsDiv * d;
            }
            return ret;
        }
        /// <summary>
        /// Moves each of the first numberOfSamples samples to index i + round(correction[i]), with
        /// Math.Round sending midpoints to even. Slots nobody lands on stay 0, and when two samples
        /// land on one slot the later i wins.
        /// </summary>
        public double[] PhaseCorrection(int numberOfSamples, double[] sampleData, double[] correctionData)
        {
            var ret = new double[numberOfSamples];
            for (int i = 0; i < numberOfSamples; ++i)
            {
                int pos = (int)Math.Round(correctionData[i]);

                // A shift past the start cancels the move, so the sample keeps its own index (i 2
                // with correction −4 stays at 2). A shift past the end lands on the last index.
                if (i + pos < 0)
                {
                    pos = 0;
                }
                else if (i + pos > numberOfSamples - 1)
                {
                    pos = numberOfSamples - 1 - i;
                }
                ret[i + pos] = sampleData[i];
            }

            return ret;
        }

        //CalculatePrecisionTriggerCorrectionを書き換え
        //Thresholdに対する補正だったものを、Powerに対する補正に変更
        public double[] CalculateTimeCorrectionOfPower(MeasurementData data, Scope.Channel channel, double[] sampleData)
        {
            // Each sample's power is looked up in the channel's delayCorrection table, and the
            // delay is scaled by pixels per UI over the UI length in picoseconds, e.g. delay 4
            // with 40 ps per UI and 500 pixels per UI gives 50.
            var ret = new double[sampleData.Length];

            double bit = data.BitOnScreen;
            double onIncrementIntervalPsDiv = 1e12 / data.BitRate_Hz;
            var onScreenPixelWitdh = data[channel].PixelDBSize.Width;

            double d = onScreenPixelWitdh / bit;
            
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = getTimeCorrection(sampleData[i], data[channel].delayCorrection);
                ret[i] *= d / onIncrementIntervalPsDiv;

            }
            return ret;
        }

        //各補正値を算出
        private double getTimeCorrection(double sampleData, DelayCorrection delayCorrection)
        {
            
            int index = 0;      //補正テーブルの何番目かを格納

            // Linear search for the first Power entry strictly greater than the sample, so the
            // table is expected in ascending order; a sample equal to an entry moves past it.
            while (index < delayCorrection.Power.Count && !(sampleData < delayCorrection.Power[index]))
            {
                index++;
            }
            //最初の0(サンプリングデータの平均値)＞Powerならば、最初の数値を返す
            if (index == 0)
                return delayCorrection.Delay[0];

            //テーブル以降の場合は最後の2点から外挿する
            if(index == delayCorrection.Power.Count)
            {
                // Extrapolation from the last two entries needs at least two rows. With Power {0,
                // 10, 20}, Delay {1, 3, 7} and sample 25: per = 5 / 10 = 0.5, result 7 + 4 × 0.5 =
                // 9.
                double per = (sampleData - delayCorrection.Power[delayCorrection.Power.Count - 1])
                    /(delayCorrection.Power[delayCorrection.Power.Count - 1] - delayCorrection.Power[delayCorrection.Power.Count - 2]);
                return delayCorrection.Delay[delayCorrection.Power.Count - 1] 
                    + ((delayCorrection.Delay[delayCorrection.Power.Count - 1] - delayCorrection.Delay[delayCorrection.Power.Count - 2]) * per);
            }
            //テーブルの間の場合、補正値を算出
            else
            {
                // Linear interpolation between entries index − 1 and index; with the same table
                // and sample 15, index is 2, per = 1 − 5 / 10 = 0.5, result 3 + 0.5 × 4 = 5.
                double per = 1 - (delayCorrection.Power[index] - sampleData)/(delayCorrection.Power[index] - delayCorrection.Power[index - 1]);
                return delayCorrection.Delay[index - 1] + (per * (delayCorrection.Delay[index] - delayCorrection.Delay[index - 1]));
            }
        }
        /// <summary>
        /// Forwards to CalculateTapTDECQ.CalculateOptimumTaps unchanged, passing its result and
        /// optimized_tap straight back.
        /// </summary>
        public static Scope.TDECQResultState CalculateOptimumTaps(TDECQTapBackgroundChannelData data, PreEqualizerResult preResult, out double[] optimized_tap)
        {
            return CalculateTapTDECQ.CalculateOptimumTaps(data, preResult, out optimized_tap);
        }

        /// <summary>
        /// Measures the equalized data on a pixel database and decides, from level detection, eye
        /// presence and noise spread, whether an extra pre-equalizer filter is needed, applying it
        /// if so. It then slices every array into symbol patterns with PAM4 or single thresholds.
        /// It can change YRange, YTop, Scale_div1e3 and ScaleOffset. It returns FailedPAM4 with a
        /// null preResult when no non-zero sample or no levels are found.
        /// </summary>
        public static Scope.TDECQResultState CalculatePreEqualizerWithUpdateScale(TDECQTapBackgroundChannelData data, List<double[]> equalizedDatas, IPhaseFactor eqPhaseFactor, out PreEqualizerResult preResult)
        {
            double[] pretaps;
            var size = Scope.SamplingDataSize;
            int width = size.Width;
            var height = size.Height;
            // Pixels per UI rounded to nearest, e.g. width 1000 and BitOnScreen 2 give 500.
            int period = (int)((double)width / data.Parent.BitOnScreen + 0.5); // 1UI pixel

            double average;
            double max, min;
            if (!CalcMaxMinAverage(equalizedDatas, out average, out max, out min))
            {
                preResult = null;
                return Scope.TDECQResultState.FailedPAM4;
            }
            if (!data.Parent.PreEqualizerDisableMode)
            {
                // When the data leave the window, it is recentred with a 10% margin, e.g. max 300
                // and min −100 give YRange 440, center 100, YTop 320, Scale_div1e3 44, ScaleOffset
                // 100.
                if (data.YTop < max || min < (data.YTop - data.YRange))
                {
                    data.YRange = (max - min) * 1.1;
                    var centerData = (max + min) * 0.5;
                    data.YTop = centerData + data.YRange * 0.5;
                    data.Scale_div1e3 = (UInt32)(data.YRange / 10);
                    data.ScaleOffset = (int)centerData;
                }
            }
            var pixelDB = new int[width, height];
            CreatePixelDBfromSamplingData(data.Parent, data, equalizedDatas.ToArray(), pixelDB, eqPhaseFactor);

            var step = data.YRange / height;  // 1pixcel step voltage

            // Row of the average voltage, used as the crossing line; it is clamped to 0..height,
            // so it may equal height.
            var xtop = (int)((data.YTop - average)/step);
            if (xtop < 0)
            {
                xtop = 0;
            }
            else if (xtop > height)
            {
                xtop = height;
            }
            var xline = xtop;
            int centerIndex;
            // x ling detect
            MeasurementFunctions.ComputeXlingPoint(pixelDB, height, width, period, xline, data.SignalType.IsPAM4(), out centerIndex);

            int[] pIndex;
            MeasurementFunctions.CalcPAMLevel(pixelDB, centerIndex, xline, (int)(period * 0.5), (int)(period * 0.10), out pIndex, false);

            // All-zero level rows mean no PAM4 levels were found, which already calls for the
            // extra filter unless disable mode is on.
            bool addExtendPreEq = (pIndex[0] == 0 && pIndex[1] == 0 && pIndex[2] == 0 && pIndex[3] == 0);
            if (data.Parent.PreEqualizerDisableMode)
            {
                addExtendPreEq = false;
            }

            int difLevelSample;
            // Levels are sampled half a UI from the crossing, on the side toward the screen
            // middle, e.g. width 1000, period 500 and crossing 700 give column 450; the strip is
            // 10% of a UI wide.
            if (centerIndex > width / 2)
            {
                difLevelSample = centerIndex - (int)(period * 0.5);
            }
            else
            {
                difLevelSample = centerIndex + (int)(period * 0.5);
            }
            int multiLevelScanLength = (int)(period * 0.1);
            int allPointNums = 0;
            for (int yc = 0; yc < height; ++yc)
            {
                for (int xc = difLevelSample; xc < difLevelSample + multiLevelScanLength; ++xc)
                {
                    if (xc < 0 || xc >= width)
                    {
                        continue;
                    }
                    allPointNums += pixelDB[xc, yc];
                }
            }

            // Rows whose strip count reaches 0.1% of the strip total mark the vertical extent. The
            // count restarts every row and is tested after each column. With fewer than 1000 hits
            // the threshold truncates to 0 and every row qualifies.
            var allPointFirstCorsor = (int)(allPointNums * 0.001);
            int firstTopAllPoint = 0;
            int lastTopAllPoint = 0;
            for (int yc = 0; yc < height; ++yc)
            {
                int levelpoint = 0;
                for (int xc = difLevelSample; xc < difLevelSample + multiLevelScanLength; ++xc)
                {
                    if (xc >= 0 && xc < width)
                    {
                        levelpoint += pixelDB[xc, yc];
                    }

                    if (levelpoint >= allPointFirstCorsor && firstTopAllPoint == 0)
                    {
                        firstTopAllPoint = yc;
                    }

                    if (levelpoint >= allPointFirstCorsor)
                    {
                        lastTopAllPoint = yc;
                    }
                }
            }
            // Row 0 is YTop, so the last qualifying row gives the lowest voltage, and the row span
            // times step gives peak-to-peak.
            var allPointPP = (lastTopAllPoint - firstTopAllPoint) * step;
            var allPointMin = data.YTop - lastTopAllPoint * step;

            int pam4HeightIndex = 0;
            int pam4Height2Index = 0;
            int pam4Height3Index = 0;
            if (!addExtendPreEq)
            {
                //pam3height,3height2
                MeasurementFunctions.ComputePAM4MaximumEyeOpening(pixelDB, centerIndex, pIndex[1], pIndex[2] - pIndex[1], period, MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out difLevelSample);
                // The column returned through difLevelSample, moved back 5% of a UI, starts a
                // 10%-wide strip in which the center row of each of the three eyes is found; these
                // rows become the slicing thresholds.
                int dummy1, dummy2;
                pam4Height3Index = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[2], pIndex[3] - pIndex[2], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy1, out dummy2);
                pam4Height2Index = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[1], pIndex[2] - pIndex[1], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy1, out dummy2);
                pam4HeightIndex = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[0], pIndex[1] - pIndex[0], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy1, out dummy2);

                var halfperiod = (int)(period * 0.5);

                // Presence checks look from the crossing, or half a UI left of it when the right
                // half UI would pass the screen width; any missing eye calls for the extra filter.
                int levelCheckPosition = centerIndex;
                if (centerIndex + halfperiod > size.Width)
                {
                    levelCheckPosition = centerIndex - halfperiod;
                }
                var l0 = MeasurementFunctions.ExistsEye(pixelDB, levelCheckPosition, pIndex[0], halfperiod, pIndex[1] - pIndex[0], 10);
                var l1 = MeasurementFunctions.ExistsEye(pixelDB, levelCheckPosition, pIndex[1], halfperiod, pIndex[2] - pIndex[1], 10);
                var l3 = MeasurementFunctions.ExistsEye(pixelDB, levelCheckPosition, pIndex[2], halfperiod, pIndex[3] - pIndex[2], 10);
                if (l0 & l1 & l3)
                {
                    // rms check
                    var rms = new double[4];
                    rms[0] = MeasurementFunctions.CalcCoarseRMS(pixelDB, centerIndex, 0, pam4HeightIndex, (int)(period * 0.5), (int)(period * 0.10));
                    rms[1] = MeasurementFunctions.CalcCoarseRMS(pixelDB, centerIndex, pam4HeightIndex, pam4Height2Index - pam4HeightIndex, (int)(period * 0.5), (int)(period * 0.10));
                    rms[2] = MeasurementFunctions.CalcCoarseRMS(pixelDB, centerIndex, pam4Height2Index, pam4Height3Index - pam4Height2Index, (int)(period * 0.5), (int)(period * 0.10));
                    rms[3] = MeasurementFunctions.CalcCoarseRMS(pixelDB, centerIndex, pam4Height3Index, height - pam4Height3Index, (int)(period * 0.5), (int)(period * 0.10));
                    // Spread is compared in raw pixel rows: zero noise in any band, or a max/min
                    // ratio above 1.5, calls for the extra filter.
                    var minRMS = rms.Min();
                    var maxRMS = rms.Max();

                    var waveformPP = (pIndex[3] - pIndex[0]) * step;

                    // Converted to volts, the outer bands are weighted 3 and the inner bands 6. If
                    // the outer level span does not exceed their sum, the filter is added, e.g.
                    // step 1 and all RMS 2 give 36 against a span of 30.
                    rms[0] = rms[0] * step * 3;
                    rms[1] = rms[1] * step * 6;
                    rms[2] = rms[2] * step * 6;
                    rms[3] = rms[3] * step * 3;

                    if (minRMS == 0)
                    {
                        addExtendPreEq = true;
                    }
                    else if ((maxRMS / minRMS) > 1.5)
                    {
                        addExtendPreEq = true;
                    }
                    else if (waveformPP <= rms.Sum()) // long tail p0/p3
                    {
                        addExtendPreEq = true;
                    }
                }
                else
                {
                    addExtendPreEq = true;
                }
            }

            // Checked again because the checks above also run in disable mode and can set the
            // flag.
            if (data.Parent.PreEqualizerDisableMode)
            {
                addExtendPreEq = false;
            }
            double[][] filterEqualizedDatas;
            if (addExtendPreEq)
            {
                var dataList = new List<double[]>();
                // PRBS7 uses the first 4096 samples of array 1 and PRBS9 all of array 1; other
                // patterns pick four consecutive arrays.
                if (data.Parent.TestPattern == Scope.TestPattern.PRBS7)
                {
                    dataList.Add(equalizedDatas[1].Take(4096).ToArray());
                }
                else if (data.Parent.TestPattern == Scope.TestPattern.PRBS9)
                {
                    dataList.Add((equalizedDatas[1]));
                }
                else
                {
                    var threshold = average;
                    // For each array, the count of non-zero samples above the average minus those
                    // at or below it measures imbalance.
                    int[] sampleDiffs = new int[equalizedDatas.Count]; // #samples data[i] > average - #samples data[i] <= average
                    for (int bitNo = 0; bitNo < equalizedDatas.Count; ++bitNo)
                    {
                        int level0 = 0, level1 = 0;
                        foreach (var sample in equalizedDatas[bitNo])
                        {
                            if (sample != 0)
                            {
                                if (sample > threshold)
                                {
                                    level0++;
                                }
                                else
                                {
                                    level1++;
                                }
                            }
                        }

                        sampleDiffs[bitNo] = level0 - level1;
                    }

                    int targetNumber = 0;
                    int minAbsSum = Int32.MaxValue;

                    // The four consecutive arrays whose imbalance sums closest to zero win,
                    // earliest on ties, e.g. diffs {5, −3, 2, −4, 1} give sums 0 and −4, so arrays
                    // 0–3. With fewer than four arrays the loop does not run and all arrays are
                    // taken.
                    for (int bitNo = 0; bitNo <= (equalizedDatas.Count - 4); ++bitNo)
                    {
                        int absSum = Math.Abs(sampleDiffs.Skip(bitNo).Take(4).Sum()); // abs sum of #samples in symbol

                        if (absSum < minAbsSum)
                        {
                            minAbsSum = absSum;
                            targetNumber = bitNo;
                        }
                    }

                    // get samples in symbol
                    var baseData = equalizedDatas;
                    // Copies the chosen four arrays by position, stopping once past them.
                    int count = 0;
                    foreach (var e in baseData)
                    {
                        if (count >= targetNumber && count < targetNumber + 4)
                        {
                            dataList.Add(e);
                        }
                        if (count >= targetNumber + 4)
                        {
                            break;
                        }
                        count++;
                    }
                }

                // apply ham window and get eqed data
                var hamData = ApplyHamWindow(dataList, min);
                // Taps come from the windowed subset, but the filter is applied to every input
                // array; BitRate_Hz is passed divided by 1e3.
                pretaps = SamplingDataFunctions.CalcPreEqualizerTap(hamData, data.Parent.BitRate_Hz / 1e3, data.SamplesPerUI);
                var tapData = new FastCoherentEyeReferenceEqualizerTaps(pretaps, (int)data.AveragingInterpolatePhaseFactor.SamplePerUI);
                filterEqualizedDatas = SamplingDataFunctions.CalcWaveformFilterProcess(equalizedDatas.ToArray(), tapData, true);

                // calc average, max, min
                var tapEqDataArray = filterEqualizedDatas.SelectMany(x => x).Where((sample) => sample != 0).ToArray();
                // Zeros are excluded before the new average, max and min are taken; if filtering
                // left nothing, the call fails.
                if (tapEqDataArray.Length != 0)
                {
                    average = tapEqDataArray.Average();
                }
                else
                {
                    preResult = null;
                    return Scope.TDECQResultState.FailedPAM4;
                }
                var plusMax = tapEqDataArray.Max();
                var minusMax = tapEqDataArray.Min();
                // Same 10% rescale as before, but step is recomputed here because the pixel
                // database is rebuilt afterwards with the new window.
                if (data.YTop < plusMax || minusMax < (data.YTop - data.YRange))
                {
                    data.YRange = (plusMax - minusMax) * 1.1;
                    var centerData = (plusMax + minusMax) * 0.5;
                    data.YTop = centerData + data.YRange * 0.5;
                    data.Scale_div1e3 = (UInt32)(data.YRange / 10);
                    data.ScaleOffset = (int)centerData;
                    step = data.YRange / height;
                }

                pixelDB = new int[width, height];
                CreatePixelDBfromSamplingData(data.Parent, data, filterEqualizedDatas.ToArray(), pixelDB, eqPhaseFactor);
                xtop = (int)((data.YTop - average) / step);
                if (xtop < 0)
                {
                    xtop = 0;
                }
                else if (xtop > height)
                {
                    xtop = height;
                }
                xline = xtop;
                // x ling detect

                MeasurementFunctions.ComputeXlingPoint(pixelDB, height, width, period, xline, data.SignalType.IsPAM4(), out centerIndex);

                MeasurementFunctions.CalcPAMLevel(pixelDB, centerIndex, xline, (int)(period * 0.5), (int)(period * 0.10), out pIndex, true);

                // When no levels are found after filtering, the database image and the taps are
                // logged before returning.
                if (pIndex[0] == 0 && pIndex[1] == 0 && pIndex[2] == 0 && pIndex[3] == 0)
                {
                    ScopePixelDBLogger.Instance.DumpPixelDBtoBitmap(ScopePixelDBLogger.PixelDBType.PreEqualizer_FailPAM4, data.Channel, pixelDB);
                    ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.PreEqualizer_FailPAM4, data.Channel, (textWriter, delimiter) =>
                    {
                        for (int i = 0; i < pretaps.Length; i++)
                        {
                            textWriter.WriteLine(string.Format("pre taps[{0}]:{1}", i, pretaps[i].ToString()));
                        }
                    });

                    preResult = null;
                    return Scope.TDECQResultState.FailedPAM4;
                }
                //pam3height,3height2
                MeasurementFunctions.ComputePAM4MaximumEyeOpening(pixelDB, centerIndex, pIndex[1], pIndex[2] - pIndex[1], period, MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out difLevelSample);
                // Thresholds are recomputed on the filtered database the same way as in the first
                // pass.
                int dummy3, dummy4;
                pam4Height3Index = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[2], pIndex[3] - pIndex[2], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy3, out dummy4);
                pam4Height2Index = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[1], pIndex[2] - pIndex[1], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy3, out dummy4);
                pam4HeightIndex = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, difLevelSample - (int)(period * 0.05), pIndex[0], pIndex[1] - pIndex[0], (int)(period * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out dummy3, out dummy4);
            }
            else
            {
                // Without the extra filter, the pixel database, crossing and threshold rows from
                // the first pass are kept and taps stay null.
                filterEqualizedDatas = equalizedDatas.ToArray();
                pretaps = null;
            }

            // The column found at the middle threshold is converted to a UI fraction, e.g. column
            // 700 with 500 pixels per UI gives 1.4, reduced to 0.4.
            int numberOfCrossPoints = MeasurementFunctions.ComputeEyeCenterIndex(pixelDB, centerIndex, pam4Height2Index, 2, period, MeasurementFunctions.EyeOpeningType.EyeWidth, Scope.EyeOpeningDefinitionType.Err_1E_01, out difLevelSample, out allPointNums);
            // Three PAM4 thresholds in volts from the eye center rows, upper first; non-PAM4
            // signals slice at the single average-voltage row xline.
            double[] PAM4levels = new double[] { data.YTop - pam4Height3Index * step, data.YTop - pam4Height2Index * step, data.YTop - pam4HeightIndex * step };
            double[] RLMlevels = new double[] { data.YTop - xline * step };
            var centerUI = (double)numberOfCrossPoints / (size.Width / (double)data.Parent.BitOnScreen);
            if (centerUI > 1)
            {
                centerUI--;
            }

            var zeroPatternLength = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(data.Parent.TestPattern, Scope.PAM4Level.Zero);
            var threePatternLength = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(data.Parent.TestPattern, Scope.PAM4Level.Three);

            TotalOuterOMAResultData v0 = new TotalOuterOMAResultData();
            TotalOuterOMAResultData v3 = new TotalOuterOMAResultData();
            double[] per_before = null;
            PatternResult patternResult_before = null;

            PatternResult[] patternResults = new PatternResult[equalizedDatas.Count];
            // per and ps_before carry the previous array and its pattern (both null on the first
            // pass), so each outer OMA step sees neighbouring arrays.
            for(int  k = 0; k < filterEqualizedDatas.Length; k++)
            {
                var per = per_before;
                per_before = filterEqualizedDatas[k];

                var ps_before = patternResult_before;

                PatternResult ps = null;
                if (data.SignalType.IsPAM4())
                {
                    ps = SamplingDataFunctions.CalculateSymbolPattern(centerUI, PAM4levels, per_before, eqPhaseFactor);
                }
                else
                {
                    ps = SamplingDataFunctions.CalculateSymbolPattern(centerUI, RLMlevels, per_before, eqPhaseFactor);
                    // For NRZ, ones are relabelled 3 so they count as the top level in the P3
                    // accumulation.
                    if (data.SignalType.IsNRZ())
                    {
                        for (int j = 0; j < ps.SymbolPattern.Length; j++)
                        {
                            if (ps.SymbolPattern[j] == 1)
                            {
                                ps.SymbolPattern[j] = 3;
                            }
                        }
                    }
                }

                patternResults[k] = ps;
                patternResult_before = ps;

                var calcResult = TotalOuterOMAResultData.CalcOuterOMAandExtinctionRatio(per_before, ps, per, ps_before, zeroPatternLength, threePatternLength, v0.MaxPatternLength, v3.MaxPatternLength, data.SamplesPerUI);
                v0.Add(calcResult.P0, false);
                v3.Add(calcResult.P3, false);
            }

            // BaseEqualizedDatas holds the unfiltered inputs, while PatternResults come from the
            // filtered arrays.
            preResult = new PreEqualizerResult()
            {
                Taps = pretaps,
                Average = average,
                CenterUI = centerUI,
                PhaseFactor = eqPhaseFactor,
                BaseEqualizedDatas = equalizedDatas.ToArray(),
                PatternResults = patternResults,
                P0 = v0.Point,
                P3 = v3.Point,
                PixelPP = allPointPP,
                PixelMin = allPointMin
            };

            var dumpDataSetId = addExtendPreEq ? ScopePixelDBLogger.PixelDBType.PreEqualizer_AddExtend : ScopePixelDBLogger.PixelDBType.PreEqualizer_NoAddExtend;
            ScopePixelDBLogger.Instance.DumpPixelDBtoBitmap(dumpDataSetId, data.Channel, pixelDB);
            // Copied to a local because an out parameter cannot be captured by a lambda.
            var argPreResult = preResult;
            ScopePixelDBLogger.Instance.DumpPixelDBLog(dumpDataSetId, data.Channel, (textWriter, delimiter) =>
            {
                ScopeLogFormat.WritePreEqualizerResult(textWriter, argPreResult, PAM4levels, pretaps);
            });

            return Scope.TDECQResultState.Success;
        }

        /// <summary>
        /// Scans every non-zero sample for sum, max and min; with none it returns false, average 0,
        /// and max/min left at double.MinValue and double.MaxValue.
        /// </summary>
        private static bool CalcMaxMinAverage(List<double[]> equalizedDatas, out double o_average, out double o_max, out double o_min)
        {
            double sumData = 0;
            int count = 0;
            double maxValue = double.MinValue;
            double minValue = double.MaxValue;

            foreach (var list in equalizedDatas)
            {
                List<double> OneSymbolData = new List<double>();
                double sum = 0;
                int cnt = 0;
                foreach (var data in list)
                {
                    //補正データを削除
                    if (data != 0)
                    {
                        sum += data;
                        cnt += 1;
                        if (data > maxValue)
                        {
                            maxValue = data;
                        }
                        if (data < minValue)
                        {
                            minValue = data;
                        }

                        OneSymbolData.Add(data);
                    }
                }
                sumData += sum;
                count += cnt;
            }

            if (count > 0)
            {
                o_average = sumData / count;
                o_max = maxValue;
                o_min = minValue;
            }
            else
            {
                o_average = 0;
                o_max = maxValue;
                o_min = minValue;
                if (count == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Joins the arrays into one, replaces zeros with min, and weights position j by 0.5 − 0.5
        /// cos(2πj/size), a raised-cosine taper that is 0 at the start and 1 at the middle. E.g.
        /// size 8 gives 0, 0.5 and 1 at j 0, 2 and 4.
        /// </summary>
        private static double[] ApplyHamWindow(List<double[]> equalizedDatas, double min)
        {
            int size = 0;
            foreach (var list in equalizedDatas)
            {
                size += list.Length;
            }

            var hamData = new double[size];
            int j = 0;
            foreach (var list in equalizedDatas)
            {
                foreach (var v in list)
                {
                    var vx = v;
                    if (vx == 0)
                    {
                        vx = min;
                    }
                    hamData[j] = vx * (0.5 - 0.5 * Math.Cos(2 * Math.PI * j / size));
                    ++j;
                }
            }

            return hamData;
        }
    }
}
