/*
 * Computes the amplitude, time and eye measurements for one channel and equalizer setting from a
 * two-dimensional hit map of the sampled eye, writing each result to the channel's measurement
 * item list and each marker to the rectangles the display draws. It first turns pixel rows into
 * amplitude and columns into time from the channel scale (or optical range) and the clock rate,
 * then stores average power and the Ceq figure and takes peak-to-peak amplitude from a row
 * histogram. NRZ signals then go through crossing, one/zero levels, rise/fall, crossing level,
 * OMA, VECP, TDEC, extinction ratio, RIN, jitter and DCD; PAM4 signals go through the four levels,
 * three eye openings, skews, linearity, eye heights, outer OMA/ER and transition times. Display
 * rectangles that can run past either side edge of the map are split into a main part and a mirror
 * part wrapped to the opposite side. The returned flag is true when the eye could not be measured
 * reliably.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using static ApplicationWaveForm.Scope;
using ApplicationWaveForm;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        /// <summary>
        /// Amplitude/Time、Eye測定を実行する
        /// </summary>
        /// <returns>true;波形非収束、false;成功</returns>
        internal static bool CalculateAmplitudeTime(ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer, AmpTimeMeasurementBounds measurementArea)
        {
            // The hit map is indexed [column, row]: the first index runs across time and the
            // second down the amplitude axis, with row 0 at the top. The later sums over data[i,
            // 0] and data[i, horizontalDataSize - 1], and every rectangle built below, rely on
            // that order.
            int[,] data = model.Result[channel][equalizer].SamplingPixelData;
            // Every result of this method is written to Current on an entry of this list; values
            // that cannot be measured are set to NaN, though some items are only written on the
            // NRZ or only on the PAM4 path.
            ScopeMeasurementResultItemList items = model.Result[channel][equalizer].Items;
            // The capture's average value, in the same units as the vertical axis; it fixes the
            // starting row that splits upper and lower regions and, for PAM4, the reference for
            // the power excursion and the transition-time marker rows.
            double average = model.Result[channel][equalizer].SamplingDataAverage;
            // Only used to derive averagePowerdBm, which in turn only affects the NRZ
            // extinction-ratio correction.
            double powerMonitor = model.Result[channel][equalizer].PowerMonitor;
            // verticalDataSize is the column count (the time extent, spanning BitScale UIs) and
            // horizontalDataSize the row count (the amplitude extent); the rest of the method uses
            // them in exactly this sense, so a rectangle of width verticalDataSize crosses the
            // whole map.
            int verticalDataSize = data.GetLength(0);
            int horizontalDataSize = data.GetLength(1);

            double verticalScale;
            double verticalOffset;
            // Channel A with channel math enabled takes its scale and offset from the math
            // settings; every other case uses the channel's own Scale divided by 1000 and its
            // ScaleOffset. Either way verticalScale is a per-division value that the electrical
            // case below multiplies by five divisions.
            if (channel == Scope.Channel.A && model.Data.ChannelMathEnabled)
            {
                verticalScale = ScopeCalculator.ConvertFromUIScale(model.ChannelMathScale);
                verticalOffset = model.ChannelMathOffset * 1000;
            }
            else
            {
                verticalScale = model.Data[channel].Scale / 1000;
                verticalOffset = model.Data[channel].ScaleOffset;
            }

            double verticalZeroPositon;
            double verticalTotalRange;
            // Optical channels supply the top of the screen and the full range directly.
            // Electrical channels assume ten divisions centred on the offset: scale 20 and offset
            // 0 give a top of 100 and a range of 200. Every later pixel-to-value conversion starts
            // from this top value.
            if (model.Data[channel].IsOptical)
            {
                verticalZeroPositon = model[channel].YTop;
                verticalTotalRange = model[channel].YRange;
            }
            else
            {
                verticalZeroPositon = verticalScale * 5 + verticalOffset;
                verticalTotalRange = verticalScale * 5 * 2;
            }

            // Amplitude per pixel row: row r maps to verticalZeroPositon - r *
            // verticalOnePixelDelta, so larger rows mean lower values. A range of 200 over 400
            // rows gives 0.5 per row, and with a top of 100 row 200 sits at 0.
            double verticalOnePixelDelta = verticalTotalRange / horizontalDataSize;

            double rate = (double)model.Data.Firmware.ClockFrequency * (double)model.Data.Firmware.ClockFrequencyMultiplier * 10; // * 10: (HACK)Firmware 1.08.xx以降はIQMod基本周波数を設定する方針に変更になっているため、*10を暫定的に適用する。
            // Time per column: BitScale UIs span verticalDataSize columns and one UI lasts 1/rate,
            // so the 1.0E+12 factor yields picoseconds when rate is in hertz. BitScale 2, 400
            // columns and rate 25e9 give 2e12 / (400 * 25e9) = 0.2 per column.
            double horizontalOnePixelDelta = model.Data.BitScale * 1.0E+12 / (verticalDataSize * rate);
            // Columns in one UI, rounded to nearest: 400 columns over BitScale 2 gives 200.5,
            // truncated to 200. Most window sizes below are fractions of this count.
            int samplesPerUI = (int)((double)verticalDataSize / model.Data.BitScale + 0.5);

            // tolerance is a row distance: one and zero level rows closer than 30 stop the
            // crossing-window trimming at once and set the NRZ samplingphase flag. The search
            // variables start as half the map and are reassigned before each window below.
            int tolerance = 30;
            int searchX = 0;
            int searchWidth = verticalDataSize / 2;
            int searchY = 0;
            int searchHeight = horizontalDataSize / 2;
            double fallTimePixels = 0;

            // Row at which the average value lies, clamped to 0..horizontalDataSize: top 100,
            // average 0 and 0.5 per row give row 200. That row separates the upper (one level)
            // region from the lower (zero level) region and is where the crossing column is
            // searched.
            int yPositonMin = (int)((verticalZeroPositon - average) / verticalOnePixelDelta);
            if (yPositonMin < 0)
            {
                yPositonMin = 0;
            }
            else if (yPositonMin > horizontalDataSize)
            {
                yPositonMin = horizontalDataSize;
            }

            // 中心値
            int position = yPositonMin;

            // 平均光パワー
            model.Data.GetParameter(ScopeParameterID.AveragePowerSource).GetValue();
            // Converts the power monitor reading to dBm by dividing by 1000 before the log, the
            // same scaling the OMA code below applies from microwatts to milliwatts; 500 gives 10
            // * log10(0.5) = -3.01. A reading of 0 gives negative infinity, which lands in the
            // full-correction band of the ER correction below.
            double averagePowerdBm = 10 * Math.Log10(powerMonitor / 1000);

            // 平均光パワー保持
            StoreAveragePower(model, channel, equalizer);

            #region 等価雑音帯域幅(Ceq)
            // Ceq is only derived for the equalized result and is reported in dB as the product of
            // the reference-equalizer and CTLE contributions; the unequalized result gets 0. When
            // neither contribution applies the factor stays 1, which also reads 0 dB.
            if (equalizer == ReferenceEqualizer.On)
            {
                // Calc Ceq
                double minFilterBandwidth = ScopeChannelData.GetFilterBandwidth(
                    new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth),
                    model.Data[channel].Fiber
                );

                // Dividing the filter bandwidth by rate puts it on the same scale as the time
                // axis; the fiber emulation rate is scaled by 1e9 and divided by rate the same way
                // in the tap-based call below.
                double normalizeFilterBandwidth = minFilterBandwidth / rate;
                double ceq = 1;

                if (model.Data.IsMeasurePAM4Equalizer(channel))
                {
                    if (model.Data[channel].ReferenceEqualizer)
                    {
                        // リファレンスイコライザ適用時の Ceq を計算
                        double[] equalizerTaps = new double[model.Data[channel].EqualizerTapCount];
                        // Copies the configured taps in order into an array sized by
                        // EqualizerTapCount; the switch covers indices 0 to 20, so any slot past
                        // the 21st stays 0, and a count of 0 passes an empty array.
                        for (int i = 0; i < model.Data[channel].EqualizerTapCount; i++)
                        {
                            switch (i)
                            {
                                case 0: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap1]; break;
                                case 1: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap2]; break;
                                case 2: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap3]; break;
                                case 3: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap4]; break;
                                case 4: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap5]; break;
                                case 5: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap6]; break;
                                case 6: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap7]; break;
                                case 7: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap8]; break;
                                case 8: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap9]; break;
                                case 9: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap10]; break;
                                case 10: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap11]; break;
                                case 11: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap12]; break;
                                case 12: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap13]; break;
                                case 13: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap14]; break;
                                case 14: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap15]; break;
                                case 15: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap16]; break;
                                case 16: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap17]; break;
                                case 17: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap18]; break;
                                case 18: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap19]; break;
                                case 19: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap20]; break;
                                case 20: equalizerTaps[i] = model.Data[channel].EqualizerTap[TapIndex.Tap21]; break;
                            }
                        }
                        // Multiplies in the Ceq of the reference equalizer taps at the normalised
                        // filter bandwidth, passing whether fiber emulation is enabled and its
                        // normalised rate.
                        ceq *= SamplingDataFunctions.CalcCeqAtNormalizedFrequency(equalizerTaps, normalizeFilterBandwidth, model.Data[channel].FiberEmulationFilterEnable, model.Data[channel].FiberEmulationFilterRate * 1e9 / rate);
                    }
                }
                // The CTLE contribution is multiplied in as well, but this call works with
                // absolute values: it receives a sample rate of DataRate * 1000 * SamplesPerUI and
                // the unnormalised bandwidth and fiber rate.
                if (model.Data.IsMeasureCTLE() && model.Data[channel].CTLEEnabled)
                {
                    ceq *= SamplingDataFunctions.CalculateCeq(model.Data.CTLE.Taps.Taps, (model.Data.DataRate * 1000L) * model.Data.SamplesPerUI, minFilterBandwidth, model.Data[channel].FiberEmulationFilterEnable, model.Data[channel].FiberEmulationFilterRate * 1e9);
                }

                // log10 is undefined for a non-positive product, so such a Ceq is reported as NaN;
                // otherwise a factor of 2 reads 10 * log10(2) = 3.01 dB.
                if (ceq <= 0)
                {
                    items[MeasurementItemType.Ceq].Current = double.NaN;
                }
                else
                {
                    items[MeasurementItemType.Ceq].Current = 10 * Math.Log10(ceq);
                }
            }
            else
            {
                items[MeasurementItemType.Ceq].Current = 0;
            }
            #endregion

            // 水平方向ヒストグラム算出を先に行う
            long[] hist = new long[horizontalDataSize];
            // Histogram over every column: hist[row] counts the hits in that row. The first
            // non-zero row is the highest value reached and the last non-zero row the lowest, so
            // peak-to-peak is their value difference. On an empty map both searches return -1,
            // making max equal min and the amplitude 0.
            CalcFastHistogram(data, 0, 0, horizontalDataSize, verticalDataSize, WindowDirections.HorizontalWindow, hist);
            int maxHistNonZeroIndex = Array.FindIndex(hist, delegate (long value) { return value != 0; });
            int minHistNonZeroIndex = Array.FindLastIndex(hist, delegate (long value) { return value != 0; });
            double max = verticalZeroPositon - (maxHistNonZeroIndex * verticalOnePixelDelta);
            double min = verticalZeroPositon - (minHistNonZeroIndex * verticalOnePixelDelta);

            // One-row-high, full-width markers at the two extreme rows; [0] marks the top
            // (maximum) and [1] the bottom (minimum).
            measurementArea.rectAmplitudePeak[0] = new Rectangle(0, maxHistNonZeroIndex, verticalDataSize, 1);
            measurementArea.rectAmplitudePeak[1] = new Rectangle(0, minHistNonZeroIndex, verticalDataSize, 1);

            items[MeasurementItemType.AmplitudePP].Current = max - min;

            // NRZ signal types take the two-level measurements below and return their own
            // convergence check; every other signal type goes to the PAM4 branch.
            if (ScopeExtension.IsNRZ(model.Data[channel].SignalType))
            {
                // Find center of eye
                int zeroPositionXing;
                // Locates the crossing column at the average row; the flag is false here and true
                // in the PAM4 branch. Every later NRZ window is placed relative to
                // zeroPositionXing.
                ComputeXlingPoint(data, horizontalDataSize, verticalDataSize, samplesPerUI, position, false, out zeroPositionXing);

                // ========== Level '1' ==========
                double oneLevel;
                double oneLevelSigma;
                long oneLevelHits;
                // Measures the one level near the crossing, with the average row as the boundary
                // between level regions, returning its row, sigma in rows and hit count plus the
                // window used. That window may overhang either side edge, which the splitting
                // below resolves.
                measurementArea.rectOneLevel = CalcOneLevel(data, zeroPositionXing, position, model.Data.EyeBoundaryOffsetFromCrossingPixels, model.Data.EyeBoundaryWidthPixels, out oneLevel, out oneLevelSigma, out oneLevelHits);
                measurementArea.rectOneLevelMirrorUse = false;
                int posY = 0;
                int heightY = position;

                // The map covers whole UIs, so a window hanging off the left edge continues at the
                // right: Left -10 and Right 30 on 400 columns give a main part [0,30) and a mirror
                // part [390,400). Split parts take the whole upper region, rows 0 to position, as
                // their height.
                if (measurementArea.rectOneLevel.Left < 0)
                {
                    measurementArea.rectOneLevelMirrorUse = true;
                    int posX = 0; 
                    int width = measurementArea.rectOneLevel.Right; 
                    int posXM = verticalDataSize + measurementArea.rectOneLevel.Left; 
                    int widthM = measurementArea.rectOneLevel.Left * -1;

                    measurementArea.rectOneLevel = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectOneLevelMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                else if (measurementArea.rectOneLevel.Right > verticalDataSize)
                {
                    // Overhang past the right edge: the main part keeps its left and stops at the
                    // last column, the mirror starts at column 0. Left 380 and Right 420 on 400
                    // columns give [380,400) and [0,20).
                    measurementArea.rectOneLevelMirrorUse = true;
                    int posX = measurementArea.rectOneLevel.Left;
                    int width = verticalDataSize - measurementArea.rectOneLevel.Left;
                    int posXM = 0;
                    int widthM = measurementArea.rectOneLevel.Right - verticalDataSize;

                    measurementArea.rectOneLevel = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectOneLevelMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                // Row to value: top 100, 0.5 per row and one level at row 40 give 80.
                items[MeasurementItemType.OneLevel].Current = verticalZeroPositon - oneLevel * verticalOnePixelDelta;

                // ========== Level '0' ==========
                double zeroLevel;
                double zeroLevelSigma;
                long zeroLevelHits;
                // Same measurement for the zero level; its hit count is compared with the one
                // level's in the NRZ return check.
                measurementArea.rectZeroLevel = CalcZeroLevel(data, zeroPositionXing, position, model.Data.EyeBoundaryOffsetFromCrossingPixels, model.Data.EyeBoundaryWidthPixels, out zeroLevel, out zeroLevelSigma, out zeroLevelHits);
                measurementArea.rectZeroLevelMirrorUse = false;
                // Split zero-level rectangles span the lower region, from the average row down to
                // the last row.
                posY = position;
                heightY = horizontalDataSize - position;

                // Same edge splitting as for the one level, with the split parts spanning the
                // lower region.
                if (measurementArea.rectZeroLevel.Left < 0)
                {
                    measurementArea.rectZeroLevelMirrorUse = true;
                    int posX = 0; 
                    int width = measurementArea.rectZeroLevel.Right;
                    int posXM = verticalDataSize + measurementArea.rectZeroLevel.Left; 
                    int widthM = measurementArea.rectZeroLevel.Left * -1;

                    measurementArea.rectZeroLevel = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectZeroLevelMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                else if (measurementArea.rectZeroLevel.Right > verticalDataSize)
                {
                    measurementArea.rectZeroLevelMirrorUse = true;
                    int posX = measurementArea.rectZeroLevel.Left;
                    int width = verticalDataSize - measurementArea.rectZeroLevel.Left;
                    int posXM = 0;
                    int widthM = measurementArea.rectZeroLevel.Right - verticalDataSize;

                    measurementArea.rectZeroLevel = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectZeroLevelMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                items[MeasurementItemType.ZeroLevel].Current = verticalZeroPositon - zeroLevel * verticalOnePixelDelta;

                // Row distance from the one level down to the zero level, truncated: one at row
                // 100 and zero at row 300 give 200. It is positive while the one level lies above
                // the zero level on the map.
                int halfOpeningHeightPixel = (int)(zeroLevel - oneLevel);
                // One twentieth of a UI in columns, at least 1, passed to every edge search: 200
                // columns per UI give 10, and fewer than 20 columns would give 0 without the
                // floor.
                int pixCntOf2Percent = samplesPerUI / 20;
                if (pixCntOf2Percent <= 0)
                {
                    pixCntOf2Percent = 1;
                }

                int searchHsiteY_L;
                int searchHsiteY_H;
                // Threshold rows counted down from the one level with integer math: for 20/80 with
                // a 200-row distance from row 100, searchHsiteY_L is row 140 (near the one level)
                // and searchHsiteY_H row 260 (near the zero level). Any other setting uses the
                // 10/90 pair, here rows 120 and 280.
                if (model.Data.RiseFallTime == RiseFallTime.Pct_80_20)
                {
                    searchHsiteY_L = (int)(halfOpeningHeightPixel * 2 / 10 + oneLevel);
                    searchHsiteY_H = (int)(halfOpeningHeightPixel * 8 / 10 + oneLevel);
                }
                else
                {
                    searchHsiteY_L = (int)(halfOpeningHeightPixel * 1 / 10 + oneLevel);
                    searchHsiteY_H = (int)(halfOpeningHeightPixel * 9 / 10 + oneLevel);
                }

                // The edge search covers one UI centred on the crossing: a left half ending at the
                // crossing and a right half starting there. A start left of column 0 is wrapped by
                // adding the map width: 200 columns per UI and a crossing at 60 give -40, wrapped
                // to 360 on 400 columns.
                searchX = zeroPositionXing - samplesPerUI / 2;
                if (searchX < 0)
                {
                    searchX += verticalDataSize;
                }
                searchWidth = samplesPerUI / 2;

                // Each threshold is searched in a band starting horizontalDataSize/160 rows above
                // it and horizontalDataSize/80 rows tall; on 400 rows that is 2 above and 5 tall,
                // so threshold row 140 is searched in rows 138 to 142.
                int searchHsiteX_H = searchHsiteY_H - horizontalDataSize / 8 / 20;
                int searchHsiteX_L = searchHsiteY_L - horizontalDataSize / 8 / 20;
                searchHeight = horizontalDataSize / 8 / 10;

                double hsite1_L;
                double hsite1_H;
                int tmpx_L;
                int tmpx_H;
                // A falling edge passes the upper threshold (row searchHsiteY_L) before the
                // crossing and the lower one after it, so the left half is searched leftward on
                // the upper band and the right half rightward on the lower band. Each call returns
                // a column (hsite1_*) and a width (tmpx_*) used to draw the window from the
                // crossing.
                RiseFallTimeCalculation(data, searchX, searchHsiteX_L, searchHeight, searchWidth, HistogramSearchDirections.ToLeft, MeasureAreaPosition.Lower, pixCntOf2Percent, out hsite1_L, out tmpx_L);
                RiseFallTimeCalculation(data, searchX + searchWidth, searchHsiteX_H, searchHeight, searchWidth, HistogramSearchDirections.ToRight, MeasureAreaPosition.Upper, pixCntOf2Percent, out hsite1_H, out tmpx_H);

                // Display windows grow outward from the crossing column: rectFallL ends there and
                // rectFallH starts there, each on its own threshold band.
                measurementArea.rectFallL = new Rectangle(zeroPositionXing - tmpx_L, searchHsiteX_L, tmpx_L, searchHeight);
                measurementArea.rectFallH = new Rectangle(zeroPositionXing, searchHsiteX_H, tmpx_H, searchHeight);

                // Flags and positions for the splitting below; posX_L and posX_H hold the band
                // rows, not columns, and split parts keep the band height.
                measurementArea.rectFallLMirrorUse = false;
                measurementArea.rectFallHMirrorUse = false;
                int posX_H = searchHsiteX_H;
                int posX_L = searchHsiteX_L;
                int heightYY = searchHeight;

                // Fall windows are split at the side edges the same way as the level windows, with
                // both parts on the band's rows.
                if (measurementArea.rectFallL.Left < 0)
                {
                    measurementArea.rectFallLMirrorUse = true;
                    int posXX = 0; 
                    int width = measurementArea.rectFallL.Right;
                    int posXXM = verticalDataSize + measurementArea.rectFallL.Left; 
                    int widthM = measurementArea.rectFallL.Left * -1;
                    measurementArea.rectFallL = new Rectangle(posXX, posX_L, width, heightYY);
                    measurementArea.rectFallLMirror = new Rectangle(posXXM, posX_L, widthM, heightYY);
                }
                else if (measurementArea.rectFallL.Right > verticalDataSize)
                {
                    measurementArea.rectFallLMirrorUse = true;
                    int posXX = measurementArea.rectFallL.Left;
                    int width = verticalDataSize - measurementArea.rectFallL.Left;
                    int posXXM = 0;
                    int widthM = measurementArea.rectFallL.Right - verticalDataSize;

                    measurementArea.rectFallL = new Rectangle(posXX, posX_L, width, heightYY);
                    measurementArea.rectFallLMirror = new Rectangle(posXXM, posX_L, widthM, heightYY);
                }

                if (measurementArea.rectFallH.Left < 0)
                {
                    measurementArea.rectFallHMirrorUse = true;
                    int posXX = 0; 
                    int width = measurementArea.rectFallH.Right; 
                    int posXXM = verticalDataSize + measurementArea.rectFallH.Left; 
                    int widthM = measurementArea.rectFallH.Left * -1;

                    measurementArea.rectFallH = new Rectangle(posXX, posX_H, width, heightYY);
                    measurementArea.rectFallHMirror = new Rectangle(posXXM, posX_H, widthM, heightYY);
                }
                else if (measurementArea.rectFallH.Right > verticalDataSize)
                {
                    measurementArea.rectFallHMirrorUse = true;
                    int posXX = measurementArea.rectFallH.Left;
                    int width = verticalDataSize - measurementArea.rectFallH.Left; 
                    int posXXM = 0;
                    int widthM = measurementArea.rectFallH.Right - verticalDataSize;

                    measurementArea.rectFallH = new Rectangle(posXX, posX_H, width, heightYY);
                    measurementArea.rectFallHMirror = new Rectangle(posXXM, posX_H, widthM, heightYY);
                }
                // Fall time is the column distance between the two threshold crossings converted
                // to time: columns 40 and 70 at 0.2 per column give 6. The pixel distance is kept
                // to size the crossing window later.
                double fallTime = Math.Abs(hsite1_H - hsite1_L) * horizontalOnePixelDelta;
                fallTimePixels = Math.Abs(hsite1_H - hsite1_L);
                // The optional correction removes a known contribution in quadrature: a reading of
                // 30 with a factor of 10 becomes sqrt(900 - 100) = 28.28. A factor larger than the
                // reading would need a negative root and gives NaN instead; an equal factor gives
                // 0.
                if (model.Data.RiseFallTimeCorrectionEnabled)
                {
                    if (model.Data.RiseFallTimeCorrectionFactor > fallTime)
                    {
                        fallTime = double.NaN;
                    }
                    else
                    {
                        fallTime = Math.Sqrt((fallTime * fallTime) - (model.Data.RiseFallTimeCorrectionFactor * model.Data.RiseFallTimeCorrectionFactor));
                    }
                }
                items[MeasurementItemType.FallTime].Current = fallTime;

                // Rise time reuses the same two windows with the bands swapped, since a rising
                // edge passes the lower band before the crossing and the upper band after it. The
                // width outputs swap too, so rectRiseL takes tmpx_H and rectRiseH takes tmpx_L.
                RiseFallTimeCalculation(data, searchX, searchHsiteX_H, searchHeight, searchWidth, HistogramSearchDirections.ToLeft, MeasureAreaPosition.Upper, pixCntOf2Percent, out hsite1_L, out tmpx_H);
                RiseFallTimeCalculation(data, searchX + searchWidth, searchHsiteX_L, searchHeight, searchWidth, HistogramSearchDirections.ToRight, MeasureAreaPosition.Lower, pixCntOf2Percent, out hsite1_H, out tmpx_L);

                measurementArea.rectRiseL = new Rectangle(zeroPositionXing - tmpx_H, searchHsiteX_H, tmpx_H, searchHeight);
                measurementArea.rectRiseH = new Rectangle(zeroPositionXing, searchHsiteX_L, tmpx_L, searchHeight);

                measurementArea.rectRiseLMirrorUse = false;
                measurementArea.rectRiseHMirrorUse = false;

                // Split rise rectangles follow the swapped bands: rectRiseL lies on the
                // lower-value band (searchHsiteX_H) and rectRiseH on the upper-value band
                // (searchHsiteX_L).
                posX_H = searchHsiteX_L;
                posX_L = searchHsiteX_H;
                heightYY = searchHeight; 
   
                // Rise windows are split at the side edges like the fall windows.
                if (measurementArea.rectRiseL.Left < 0)
                {
                    measurementArea.rectRiseLMirrorUse = true;
                    int posXX = 0; 
                    int width = measurementArea.rectRiseL.Right; 
                    int posXXM = verticalDataSize + measurementArea.rectRiseL.Left; 
                    int widthM = measurementArea.rectRiseL.Left * -1;

                    measurementArea.rectRiseL = new Rectangle(posXX, posX_L, width, heightYY);
                    measurementArea.rectRiseLMirror = new Rectangle(posXXM, posX_L, widthM, heightYY);
                }
                else if (measurementArea.rectRiseL.Right > verticalDataSize)
                {
                    measurementArea.rectRiseLMirrorUse = true;
                    int posXX = measurementArea.rectRiseL.Left;
                    int width = verticalDataSize - measurementArea.rectRiseL.Left;
                    int posXXM = 0;
                    int widthM = measurementArea.rectRiseL.Right - verticalDataSize;

                    measurementArea.rectRiseL = new Rectangle(posXX, posX_L, width, heightYY);
                    measurementArea.rectRiseLMirror = new Rectangle(posXXM, posX_L, widthM, heightYY);
                }

                if (measurementArea.rectRiseH.Left < 0)
                {
                    measurementArea.rectRiseHMirrorUse = true;
                    int posXX = 0; 
                    int width = measurementArea.rectRiseH.Right; 
                    int posXXM = verticalDataSize + measurementArea.rectRiseH.Left;
                    int widthM = measurementArea.rectRiseH.Left * -1;

                    measurementArea.rectRiseH = new Rectangle(posXX, posX_H, width, heightYY);
                    measurementArea.rectRiseHMirror = new Rectangle(posXXM, posX_H, widthM, heightYY);
                }
                else if (measurementArea.rectRiseH.Right > verticalDataSize)
                {
                    measurementArea.rectRiseHMirrorUse = true;
                    int posXX = measurementArea.rectRiseH.Left;
                    int width = verticalDataSize - measurementArea.rectRiseH.Left;
                    int posXXM = 0;
                    int widthM = measurementArea.rectRiseH.Right - verticalDataSize;

                    measurementArea.rectRiseH = new Rectangle(posXX, posX_H, width, heightYY);
                    measurementArea.rectRiseHMirror = new Rectangle(posXXM, posX_H, widthM, heightYY);
                }
                // Same distance-to-time conversion and quadrature correction as the fall time;
                // riseTimePixels stays uncorrected because it only sizes the crossing window.
                double riseTime = Math.Abs(hsite1_H - hsite1_L) * horizontalOnePixelDelta;
                double riseTimePixels = Math.Abs(hsite1_H - hsite1_L);

                if (model.Data.RiseFallTimeCorrectionEnabled)
                {
                    if (model.Data.RiseFallTimeCorrectionFactor > riseTime)
                    {
                        riseTime = double.NaN;
                    }
                    else
                    {
                        riseTime = Math.Sqrt((riseTime * riseTime) - (model.Data.RiseFallTimeCorrectionFactor * model.Data.RiseFallTimeCorrectionFactor));
                    }
                }

                items[MeasurementItemType.RiseTime].Current = riseTime;

                // クロス位置(垂直方向)を求める
                double tmpCross = 0;
                long[] histForJitterMargin = new long[horizontalDataSize];
                double crossMean = 0;
                int crossMode = 0;
                long crossTotal = 0;

                // Crossing window width: 5% of the mean edge length in columns, capped at
                // verticalDataSize/60 and raised to at least 3. Edges of 40 and 60 columns give
                // 2.5, truncated to 2 and raised to 3; on 400 columns the cap is 6.
                int sample = (int)((riseTimePixels + fallTimePixels) / 2 * 0.05);
                if (sample > verticalDataSize / 60)
                {
                    sample = verticalDataSize / 60;
                }
                else if (sample < 3)
                {
                    sample = 3;
                }

                // The window is centred on the crossing column and covers the middle 80% between
                // the levels, starting 10% below the one level: one at row 100 and zero at row 300
                // give rows 120 to 279.
                searchX = zeroPositionXing - sample / 2;
                searchWidth = sample;
                searchY = (int)(oneLevel + (zeroLevel - oneLevel) * 0.1);
                searchHeight = (int)((zeroLevel - oneLevel) * 0.8);

                // Fills histForJitterMargin, indexed by absolute row, with the hits of that
                // window; the loops below read it directly at row numbers between l and h.
                CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out crossMean, out crossMode, ref histForJitterMargin, ref crossTotal);

                int l = searchY;
                int h = searchY + searchHeight;
                int loop_value = 0;
                int loop_value2 = 0;
                // Step size for trimming the crossing window, 5% of the level distance in rows:
                // 200 rows give 10.
                int sample2 = (int)((zeroLevel - oneLevel) * 0.05);
                long sum = 0;
                bool check2 = true;
                // Total hits in rows l to h-1; the clustering below is only tried when there are
                // more than 200.
                for (int k = l; k < h; k++)
                {
                    sum += histForJitterMargin[k];
                }
                // Splits the window rows into clusters: a row whose share of the total exceeds
                // thretholdhist opens a cluster, sample2 consecutive rows at or below it close it,
                // and the final row appends an entry in any case. With 10000 hits, rows with more
                // than 10 hits count as populated. Each entry keeps the cluster's hit total and
                // end row; starts are kept separately.
                if (sum > 200) //filter noise case
                {
                    var filter = new ArrayList();
                    var filterStart = new ArrayList();
                    var filterEnd = new ArrayList();
                    long maxhist = 0;
                    long noisecount = 0;
                    bool check = false;
                    double thretholdhist = 0.001;
                    for (int i = l; i < h; i++)
                    {
                        //loop end
                        if (i == h - 1)
                        {
                            noisecount = 0;
                            filter.Add(maxhist);
                            filterEnd.Add(i - 1);
                            maxhist = 0;
                            check = false;
                        }//count filter pixel and save
                        else if (((double)histForJitterMargin[i] / (double)sum <= thretholdhist) && check == true)
                        {
                            noisecount += 1; //filter -> noise cnt +1
                            if (noisecount >= sample2)
                            {
                                noisecount = 0;
                                filter.Add(maxhist);
                                filterEnd.Add(i - 1);
                                maxhist = 0;
                                check = false;
                            }
                        }
                        else if (((double)histForJitterMargin[i] / (double)sum > thretholdhist) && check == false)
                        {
                            maxhist += histForJitterMargin[i];
                            check = true;
                            filterStart.Add(i);
                        }
                        else if (((double)histForJitterMargin[i] / (double)sum > thretholdhist) && check == true)
                        {
                            noisecount = 0;
                            maxhist += histForJitterMargin[i];
                        }
                    }

                    //re-measurement
                    int remeasurementArea = -1;
                    // The cluster with the most hits becomes the crossing window and trimming is
                    // skipped (check2 false). Because the final row appends to filter and
                    // filterEnd even with no cluster open, filter can hold more entries than
                    // filterStart; an index with no start row throws, and the catch restores the
                    // full window and trimming.
                    long maxlength = -1;
                    for (int i = 0; i < filter.Count; i++)
                    {
                        if ((long)filter[i] > maxlength)
                        {
                            maxlength = (long)filter[i];
                            remeasurementArea = i;
                        }
                    }
                    if (filter.Count != 0 && filterStart.Count != 0)
                    {
                        try
                        {
                            l = (int)filterStart[remeasurementArea];
                            h = (int)filterEnd[remeasurementArea];
                            sample2 = (int)(searchHeight * 0.05);
                            check2 = false;
                        }
                        catch
                        {
                            l = searchY;
                            h = searchY + searchHeight;
                            sample2 = (int)((zeroLevel - oneLevel) * 0.05);
                            check2 = true;
                        }
                    }
                    filter.Clear();
                    filterStart.Clear();
                    filterEnd.Clear();
                }
                // Trimming: up to five times, compare the hits in the outer sample2 rows at both
                // ends of l..h with the next sample2 rows inward; while the outer rows hold more,
                // both ends move in by sample2. Rows 120..280 with step 10 first compare 120-129
                // plus 271-280 against 130-139 plus 261-270. A level distance under tolerance, or
                // a step of 0, ends this at once.
                if (check2 == true)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        if (zeroLevel - oneLevel < tolerance)
                        {
                            break;
                        }
                        for (int i = 0; i < sample2; i++)
                        {
                            loop_value += (int)histForJitterMargin[i + l];
                            loop_value += (int)histForJitterMargin[h - i];

                            loop_value2 += (int)histForJitterMargin[i + l + sample2];
                            loop_value2 += (int)histForJitterMargin[h - i - sample2];
                        }
                        if (loop_value <= loop_value2)
                        {
                            break;
                        }
                        else
                        {
                            l = l + sample2;
                            h = h - sample2;
                            loop_value = 0;
                            loop_value2 = 0;
                        }
                    }
                }

                // The final rows become the crossing search area; its mean row tmpCross sets the
                // crossing level, and the truncated row centres the jitter band below.
                searchY = l;
                searchHeight = h - l;

                CalcMean(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out tmpCross);

                int crossLevelPixel = (int)tmpCross;

                posY = searchY;
                heightY = searchHeight;

                // Display window for the crossing, as wide as the search and split at the side
                // edges like the level windows.
                measurementArea.rectCrossing = new Rectangle(zeroPositionXing - sample / 2, posY, sample, heightY);

                measurementArea.rectCrossingMirrorUse = false;

                if (measurementArea.rectCrossing.Left < 0)
                {
                    measurementArea.rectCrossingMirrorUse = true;
                    int posX = 0;
                    int width = measurementArea.rectCrossing.Right;
                    int posXM = verticalDataSize + measurementArea.rectCrossing.Left;
                    int widthM = measurementArea.rectCrossing.Left * -1;

                    measurementArea.rectCrossing = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectCrossingMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                else if (measurementArea.rectCrossing.Right > verticalDataSize)
                {
                    measurementArea.rectCrossingMirrorUse = true;
                    int posX = measurementArea.rectCrossing.Left;
                    int width = verticalDataSize - measurementArea.rectCrossing.Left;
                    int posXM = 0;
                    int widthM = measurementArea.rectCrossing.Right - verticalDataSize;

                    measurementArea.rectCrossing = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectCrossingMirror = new Rectangle(posXM, posY, widthM, heightY);
                }

                // EyeAmplitude、EyeHeight算出
                double omax = verticalZeroPositon - (oneLevel * verticalOnePixelDelta);
                // Eye amplitude is the value difference between the one and zero level rows,
                // independent of their spread.
                double omin = verticalZeroPositon - (zeroLevel * verticalOnePixelDelta);
                items[MeasurementItemType.EyeAmplitude].Current = omax - omin;

                // Eye height pulls each level 3 sigma toward the other: one at row 100 with sigma
                // 5 and zero at row 300 with sigma 4 leave rows 115 and 288, 173 rows apart.
                double oh = verticalZeroPositon - ((oneLevel + 3 * oneLevelSigma) * verticalOnePixelDelta);
                double ol = verticalZeroPositon - ((zeroLevel - 3 * zeroLevelSigma) * verticalOnePixelDelta);
                items[MeasurementItemType.EyeHeight].Current = oh - ol;

                // EyeHeight/EyeAmplitude算出
                double tmpLinear = items[MeasurementItemType.EyeHeight].Current / items[MeasurementItemType.EyeAmplitude].Current;
                // The ratio is kept only when non-negative; overlapping 3-sigma bands make the
                // height and so the ratio negative, which is reported as NaN, as is a 0/0 ratio.
                items[MeasurementItemType.EyeHeightRatio].Current = tmpLinear >= 0 ? tmpLinear : double.NaN;

                // SNR算出
                if (model.Data.SNRTEK)
                {
                    // The level rows are re-measured in a narrow window and then restored, so only
                    // the sigma and hit-count outputs change. SNR below therefore divides the
                    // original level distance by narrow-window sigmas, and the hit counts compared
                    // in the NRZ return check come from the narrow windows too.
                    double tmpZeroLevel = zeroLevel;
                    double tmpOneLevel = oneLevel;
                    // Narrow window width: 1% of the rounded UI column count, at least 1; 400
                    // columns over BitScale 2 gives 200.5 * 0.01 = 2.
                    int eyeBounaryWidthPixel = (int)((((double)verticalDataSize) / model.Data.BitScale + 0.5) * 0.01);
                    if (eyeBounaryWidthPixel <= 0)
                    {
                        eyeBounaryWidthPixel = 1;
                    }
                    CalcOneLevel(data, zeroPositionXing, position, model.Data.EyeBoundaryOffsetFromCrossingPixels, eyeBounaryWidthPixel, out oneLevel, out oneLevelSigma, out oneLevelHits);
                    CalcZeroLevel(data, zeroPositionXing, position, model.Data.EyeBoundaryOffsetFromCrossingPixels, eyeBounaryWidthPixel, out zeroLevel, out zeroLevelSigma, out zeroLevelHits);

                    zeroLevel = tmpZeroLevel;
                    oneLevel = tmpOneLevel;
                }

                // SNR is the level distance in rows over the sigma chosen by NoiseMeasureArea, the
                // combined case also taking any other setting. A zero denominator leaves 0, and
                // the result is clamped to 0..100. Example: 200 rows over sigmas 5 and 4 gives
                // 22.2.
                double snr = 0;
                switch (model.Data.NoiseMeasureArea)
                {
                    case NoiseMeasureArea.OneLevel:
                        if (oneLevelSigma != 0)
                        {
                            snr = (zeroLevel - oneLevel) / oneLevelSigma;
                        }
                        break;
                    case NoiseMeasureArea.ZeroLevel:
                        if (zeroLevelSigma != 0)
                        {
                            snr = (zeroLevel - oneLevel) / zeroLevelSigma;
                        }
                        break;
                    case NoiseMeasureArea.ZeroOneLevel:
                    default:
                        if (oneLevelSigma + zeroLevelSigma != 0)
                        {
                            snr = (zeroLevel - oneLevel) / (oneLevelSigma + zeroLevelSigma);
                        }
                        break;
                }
                if (snr > 100)
                {
                    snr = 100;
                }
                else if (snr < 0)
                {
                    snr = 0;
                }

                items[MeasurementItemType.SNR].Current = snr;

                // OMA here equals the eye amplitude; for optical channels it is rescaled before
                // being stored as OMAmW, and OMAdBm below is derived from it.
                double omaV;
                omaV = omax - omin;
                if (model.Data[channel].IsOptical)
                {
                    omaV = omaV / 1000; // uWからmWに換算
                }
                items[MeasurementItemType.OMAmW].Current = omaV;


                // OMAxing
                int crossingTop = searchY;
                int crossingBottom = crossingTop + searchHeight;
                int xWinCenter = zeroPositionXing - verticalDataSize / 120;
                int xWinWidth = xWinCenter + verticalDataSize / 60;

                double headLevel = 0;
                int headPoints = 0;
                long headSum = 0;
                // Histogram of the rows above the crossing window, sized to exactly those rows; a
                // crossing window starting at row 0 gives an empty array and no upper level.
                long[] middleHist = new long[crossingTop];

                CalcMeanModeHistogram(data, xWinCenter, 0, crossingTop, xWinWidth - xWinCenter, WindowDirections.HorizontalWindow, out headLevel, out headPoints, ref middleHist, ref headSum);

                long fullScale = 0;
                for (int i = 0; i < crossingTop; i++)
                {
                    fullScale += middleHist[i];
                }

                // Finds where the upper trace ends, scanning down from row 0: a row holding at
                // least 1% of the hits turns the filter on, and after that 20 consecutive rows
                // under 1% end the trace at the 20th. Any other row resets the count. Reaching the
                // last row takes the window top as the end; if the loop never runs, the end stays
                // 0.
                int thresholdFilterSize = 20;
                double thresholdSci = 0.01;

                bool filterOn = false;
                int oneLevelEnd = 0;
                int filterCount = 0;

                for (int i = 0; i < crossingTop; i++)
                {
                    if (i == crossingTop - 1)
                    {
                        oneLevelEnd = crossingTop;
                    }
                    else if (filterOn == false && middleHist[i] >= thresholdSci * fullScale)
                    {
                        filterOn = true;
                        filterCount = 0;
                    }
                    else if (filterOn == true && middleHist[i] < thresholdSci * fullScale)
                    {
                        filterCount++;
                        if (filterCount >= thresholdFilterSize)
                        {
                            oneLevelEnd = i;
                            break;
                        }
                    }
                    else
                    {
                        filterCount = 0;
                    }
                }

                // omaxingZeroLevelMeasFlag records that no upper trace was found, so OMAXp and
                // VECP are reported as NaN even when the lower trace is found.
                bool omaxingZeroLevelMeasFlag = false;
                double omaxZeroLevelY = 0; // 'One' レベル位置
                if (oneLevelEnd != 0)
                {
                    // The upper level is the mean row over rows 0 to the trace end in the same
                    // column window, converted to a value; the display rectangle covers exactly
                    // those rows.
                    CalcMean(data, xWinCenter, 0, oneLevelEnd, xWinWidth - xWinCenter, WindowDirections.HorizontalWindow, out headLevel);
                    omaxZeroLevelY = verticalZeroPositon - headLevel * verticalOnePixelDelta;

                    measurementArea.rectOMAXingPointOneLevel = new Rectangle(
                        xWinCenter,
                        0,
                        Math.Abs(xWinWidth - xWinCenter),
                        oneLevelEnd);
                }
                else
                {
                    omaxingZeroLevelMeasFlag = true;
                    omaxZeroLevelY = 0;
                }

                double headLevel_a = 0;
                headPoints = 0;
                headSum = 0;
                // A fresh histogram sized to the full row count, because the lower scan indexes it
                // by absolute row from crossingBottom down.
                middleHist = new long[horizontalDataSize];

                CalcMeanModeHistogram(data, xWinCenter, crossingBottom, horizontalDataSize - crossingBottom, xWinWidth - xWinCenter, WindowDirections.HorizontalWindow, out headLevel_a, out headPoints, ref middleHist, ref headSum);

                fullScale = 0;
                // Hit total for the rows below the crossing window, summed from the bottom up; the
                // 1% test below is relative to this total.
                for (int i = middleHist.Length - 1; i >= crossingBottom; i--)
                {
                    fullScale += middleHist[i];
                }

                filterOn = false;
                filterCount = 0;
                oneLevelEnd = 0;
                // Same trace-end scan as above, going down from the crossing window's bottom row;
                // reaching the last row takes that row as the end. If the window already reaches
                // the bottom the loop does not run and the end stays 0.
                for (int i = crossingBottom; i < middleHist.Length; i++)
                {
                    if (i == middleHist.Length - 1)
                    {
                        oneLevelEnd = middleHist.Length - 1;
                    }
                    else if (filterOn == false && middleHist[i] >= thresholdSci * fullScale)
                    {
                        filterOn = true;
                        filterCount = 0;
                    }
                    else if (filterOn == true && middleHist[i] < thresholdSci * fullScale)
                    {
                        filterCount++;
                        if (filterCount >= thresholdFilterSize)
                        {
                            oneLevelEnd = i;
                            break;
                        }
                    }
                    else
                    {
                        filterCount = 0;
                    }
                }
                if (oneLevelEnd != 0)
                {
                    // The lower level is the mean row from the window bottom to the trace end,
                    // converted to a value.
                    CalcMean(data, xWinCenter, crossingBottom, oneLevelEnd - crossingBottom, xWinWidth - xWinCenter, WindowDirections.HorizontalWindow, out headLevel_a);
                    double zeroPosi_omax = verticalZeroPositon - headLevel_a * verticalOnePixelDelta;

                    if (!omaxingZeroLevelMeasFlag)
                    {
                        // OMAXp is the upper level value minus the lower level value; it is also
                        // the numerator of VECP and feeds TDEC and the RIN calculation below.
                        double OMAx_value = omaxZeroLevelY - zeroPosi_omax;
                        items[MeasurementItemType.OMAXp].Current = OMAx_value;

                        //OMAx 領域
                        measurementArea.rectOMAXingPointZeroLevel = new Rectangle(
                            xWinCenter,
                            crossingBottom,
                            Math.Abs(xWinWidth - xWinCenter),
                            oneLevelEnd - crossingBottom
                            );

                        // VECP
                        int openingDepthPixel = 0;
                        // VECP compares that OMA with the eye opening found by CalcEyeOpenning
                        // from the crossing with half-UI and 4%-UI arguments: an OMA of 400
                        // against an opening worth 200 gives 10 * log10(2) = 3.01 dB. A zero
                        // opening would divide by zero, so it is reported as NaN.
                        measurementArea.rectVECPEyeOpening = CalcEyeOpenning(data, zeroPositionXing, position, (int)(samplesPerUI * 0.5), (int)(samplesPerUI * 0.04), out openingDepthPixel);
                        double vecpOpeningPower = openingDepthPixel * verticalOnePixelDelta;

                        if (openingDepthPixel != 0)
                        {
                            items[MeasurementItemType.VECP].Current =
                                10.0 * Math.Log10(
                                    (OMAx_value) /
                                    ((vecpOpeningPower))
                                );
                        }
                        else
                        {
                            items[MeasurementItemType.VECP].Current = Double.NaN;
                        }
                    }
                    else
                    {
                        items[MeasurementItemType.OMAXp].Current = double.NaN;
                        items[MeasurementItemType.VECP].Current = double.NaN;
                    }
                }
                else
                {
                    items[MeasurementItemType.OMAXp].Current = double.NaN;
                    items[MeasurementItemType.VECP].Current = double.NaN;
                }

                // TDEC
                CalcTDEC_Input calcTDEC_Input = new CalcTDEC_Input(model, channel, equalizer);
                // TDEC takes Ceq and OMAXp as stored in model.Result for this channel and
                // equalizer after the steps above, plus the crossing column as its horizontal
                // reference.
                calcTDEC_Input.ceq = model.Result[channel][equalizer].Items[MeasurementItemType.Ceq].Current;
                calcTDEC_Input.oma = model.Result[channel][equalizer].Items[MeasurementItemType.OMAXp].Current;
                calcTDEC_Input.crossX = zeroPositionXing;
                items[MeasurementItemType.TDEC].Current = CalcTDEC(calcTDEC_Input, measurementArea);

                // Ext Ratio
                if (!model.Data[channel].IsOptical)
                {
                    // Not optical. No data.
                    items[MeasurementItemType.ExtinctionRatio].Current = double.NaN;
                    items[MeasurementItemType.OMAdBm].Current = double.NaN;
                    items[MeasurementItemType.RINOMA].Current = double.NaN;
                }
                else
                {
                    // OMA_dBm
                    if (items[MeasurementItemType.OMAmW].Current < 0.000001)
                    {
                        // Error
                        items[MeasurementItemType.OMAdBm].Current = double.NaN;
                    }
                    else
                    {
                        // OMAdBm is derived from OMAmW; values below 0.000001, negatives included,
                        // are reported as NaN instead of going through the log.
                        double omaDb;
                        omaDb = 10 * Math.Log10(items[MeasurementItemType.OMAmW].Current);

                        items[MeasurementItemType.OMAdBm].Current = omaDb;
                    }

                    // ERcorrection
                    double ERCorrection = model.Data[channel].FilterExtinctionRatioCorrectionFactor;
                    // The ER correction is the filter's base factor plus a power factor scaled by
                    // average power: none above -5 dBm, a linear ramp between -5 and -10 dBm, and
                    // the full factor at or below -10 dBm. At -7.5 dBm the scale is -((-7.5 + 5) /
                    // 5) = 0.5. A user correction given in percent is added when enabled.
                    double ERPowerCorrection = model.Data[channel].FilterExtinctionRatioPowerCorrectionFactor;

                    if (averagePowerdBm > -5)
                    {
                        ERPowerCorrection = 0;
                    }
                    else if (averagePowerdBm > -10)
                    {
                        ERPowerCorrection = -1 * ((averagePowerdBm + 5) / 5) * ERPowerCorrection;
                    }
                    ERCorrection += ERPowerCorrection;

                    if (model.Data[channel].ExtinctionRatioCorrectionEnabled)
                    {
                        ERCorrection += model.Data[channel].ExtinctionRatioCorrection / 100;
                    }

                    // The ratio is zero-level value over one-level value; if the zero-level row
                    // truncates to the row count it is taken as 0. The corrected ratio goes into
                    // -10 * log10(|ratio - correction|): 100 over 1000 with no correction gives 10
                    // dB. A negative ratio is reported as NaN.
                    double extRatio;
                    if ((int)zeroLevel != horizontalDataSize)
                    {
                        extRatio = omin / omax;
                    }
                    else
                    {
                        extRatio = 0;
                    }
                    if (extRatio < 0)
                    {
                        items[MeasurementItemType.ExtinctionRatio].Current = double.NaN;
                    }
                    else
                    {
                        double erDb;
                        erDb = -10 * Math.Log10(
                            Math.Abs(extRatio - ERCorrection)
                            );
                        items[MeasurementItemType.ExtinctionRatio].Current = erDb;
                    }

                    // calc RINOMA
                    double rinoma = double.NaN;
                    // RIN needs a non-zero OMAXp and non-empty level 3 and level 0 noise
                    // histograms, which this branch takes from the unequalized result whichever
                    // equalizer is being measured; otherwise it stays NaN.
                    long[] rinHistL1 = model.Result[channel][Scope.ReferenceEqualizer.Off][PAM4Level.Three].RINData;
                    long[] rinHistL0 = model.Result[channel][Scope.ReferenceEqualizer.Off][PAM4Level.Zero].RINData;
                    if (
                       items[MeasurementItemType.OMAXp].Current != 0 &&
                       rinHistL1.Sum() != 0 &&
                       rinHistL0.Sum() != 0)
                    {
                        // Each histogram's mean and standard deviation are taken in rows over the
                        // full map height, then converted to value units by the row size.
                        double meanL3 = CalculateWeightedAverage(rinHistL1, 0, Scope.SamplingDataSize.Height);
                        double meanL0 = CalculateWeightedAverage(rinHistL0, 0, Scope.SamplingDataSize.Height);

                        double sigma2L1 = CalcHistogramSD(rinHistL1, 0, Scope.SamplingDataSize.Height, meanL3);
                        double sigma2L0 = CalcHistogramSD(rinHistL0, 0, Scope.SamplingDataSize.Height, meanL0);
                        sigma2L1 *= verticalOnePixelDelta;
                        sigma2L0 *= verticalOnePixelDelta;

                        FilterParameter filterBandwidthRin = new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth);
                        double baseBandwidth = GetBaseFilterBandwidth(filterBandwidthRin, model.Data[channel].Fiber); // Hz
                        FilterParameter basedFilterRin = new FilterParameter(ScopeChannelData.GetBasedFilter(filterBandwidthRin));
                        // Scope noise for the base filter, with the averaging count floored at 1,
                        // is scaled by the external attenuation gain and removed in quadrature
                        // from each level's sigma: sigma 5 against noise 3 leaves 4, and a sigma
                        // below the noise counts as 0. RIN is 10 * log10((sigma0 + sigma1)^2 /
                        // (OMA^2 * bandwidth)).
                        double scopeNoiseBeforeAtt = model.Data[channel].CalcScopeNoiseAfterFilterWithoutAttFunc(basedFilterRin, Math.Max(model.Result[channel].AverageLoopCount, 1));
                        scopeNoiseBeforeAtt *= model.Data[channel].ExternalAttenuationGain;
                        double rinLevel0 = sigma2L0 < scopeNoiseBeforeAtt ? 0 : Math.Sqrt((sigma2L0 * sigma2L0) - (scopeNoiseBeforeAtt * scopeNoiseBeforeAtt));
                        double rinLevel1 = sigma2L1 < scopeNoiseBeforeAtt ? 0 : Math.Sqrt((sigma2L1 * sigma2L1) - (scopeNoiseBeforeAtt * scopeNoiseBeforeAtt));
                        double heightOma = items[MeasurementItemType.OMAXp].Current;

                        rinoma = 10 * Math.Log10((rinLevel0 + rinLevel1) * (rinLevel0 + rinLevel1) / (heightOma * heightOma * baseBandwidth));
                    }
                    items[MeasurementItemType.RINOMA].Current = rinoma;
                }

                // Crossing算出
                double tmpCrossPer = 100.0d;
                // The crossing percentage places the crossing row between the level rows: zero at
                // 300, one at 100 and crossing at 200 give 100 * (200 - 300) / (100 - 300) = 50.
                // Results above 100 are capped, equal level rows report 100, and a value at or
                // beyond either end counts as a failed eye in the return check.
                if (oneLevel != zeroLevel)
                {
                    tmpCrossPer = 100.0d * (tmpCross - zeroLevel) / (oneLevel - zeroLevel);
                    if (tmpCrossPer > 100.0d)
                    {
                        tmpCrossPer = 100.0d;
                    }
                }
                items[MeasurementItemType.Crossing].Current = tmpCrossPer;

                // Crossing time is the crossing column converted to time: column 60 at 0.2 per
                // column gives 12.
                items[MeasurementItemType.CrossingTime].Current = zeroPositionXing * horizontalOnePixelDelta;

                // JitterP2P/RMS算出
                long[] histColmBuf = new long[verticalDataSize];
                long totalRecordsColBuf = 0;
                double jitterMean;
                int jitterMode;

                // Jitter window: one UI less one column, starting half a UI left of the crossing
                // and wrapped like the edge search, on a band starting horizontalDataSize/160 rows
                // above the crossing row and horizontalDataSize/80 rows tall. This histogram runs
                // along columns, so histColmBuf is indexed by column.
                searchX = zeroPositionXing - samplesPerUI / 2;
                if (searchX < 0)
                {
                    searchX += verticalDataSize;
                }
                searchWidth = samplesPerUI - 1;
                searchY = crossLevelPixel - horizontalDataSize / 8 / 20;
                searchHeight = horizontalDataSize / 8 / 10;

                CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.VerticalWindow, out jitterMean, out jitterMode, ref histColmBuf, ref totalRecordsColBuf);

                // rectWidthL marks the measured crossing and rectWidthR the same band one UI to
                // the right; both are split at the side edges on the band's rows.
                measurementArea.rectWidthL = new Rectangle(searchX, searchY, searchWidth, searchHeight);
                measurementArea.rectWidthLMirrorUse = false;

                posY = searchY;
                heightY = searchHeight;
                

                if (measurementArea.rectWidthL.Left < 0)
                {
                    measurementArea.rectWidthLMirrorUse = true;
                    int posX = 0; 
                    int width = measurementArea.rectWidthL.Right; 
                    int posXM = verticalDataSize + measurementArea.rectWidthL.Left; 
                    int widthM = measurementArea.rectWidthL.Left * -1;

                    measurementArea.rectWidthL = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectWidthLMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                else if (measurementArea.rectWidthL.Right > verticalDataSize)
                {
                    measurementArea.rectWidthLMirrorUse = true;
                    int posX = measurementArea.rectWidthL.Left;
                    int width = verticalDataSize - measurementArea.rectWidthL.Left;
                    int posXM = 0;
                    int widthM = measurementArea.rectWidthL.Right - verticalDataSize;

                    measurementArea.rectWidthL = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectWidthLMirror = new Rectangle(posXM, posY, widthM, heightY);
                }

                measurementArea.rectWidthR = new Rectangle(searchX + samplesPerUI, searchY, searchWidth, searchHeight);
                measurementArea.rectWidthRMirrorUse = false;

                if (measurementArea.rectWidthR.Left < 0)
                {
                    measurementArea.rectWidthRMirrorUse = true;
                    int posX = 0;
                    int width = measurementArea.rectWidthR.Right;
                    int posXM = verticalDataSize + measurementArea.rectWidthR.Left;
                    int widthM = measurementArea.rectWidthR.Left * -1;

                    measurementArea.rectWidthR = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectWidthRMirror = new Rectangle(posXM, posY, widthM, heightY);
                }
                else if (measurementArea.rectWidthR.Right > verticalDataSize)
                {
                    measurementArea.rectWidthRMirrorUse = true;
                    int posX = measurementArea.rectWidthR.Left;
                    int width = verticalDataSize - measurementArea.rectWidthR.Left;
                    int posXM = 0;
                    int widthM = measurementArea.rectWidthR.Right - verticalDataSize;

                    measurementArea.rectWidthR = new Rectangle(posX, posY, width, heightY);
                    measurementArea.rectWidthRMirror = new Rectangle(posXM, posY, widthM, heightY);
                }

                // Peak-to-peak jitter is the histogram's spread in columns and RMS its standard
                // deviation around the mean, both over the window's columns and converted to time.
                int jitterPP = CalcHistogramWidth(histColmBuf, searchX, searchWidth + searchX);
                items[MeasurementItemType.JitterPP].Current = jitterPP * horizontalOnePixelDelta;

                double jitterRMS = CalcHistogramSD(histColmBuf, searchX, searchWidth + searchX, jitterMean);
                items[MeasurementItemType.JitterRMS].Current = jitterRMS * horizontalOnePixelDelta;

                // Eye width is one UI minus 6 RMS in columns, floored at 0 and then converted: 200
                // - 6 * 3 = 182 columns, 36.4 at 0.2 per column.
                double eyeWidth = samplesPerUI - (jitterRMS * 6.0d);
                if (eyeWidth < 0.0d)
                {
                    eyeWidth = 0.0d;
                }
                eyeWidth = eyeWidth * horizontalOnePixelDelta;

                items[MeasurementItemType.EyeWidth].Current = eyeWidth;

                // DCD
                searchX = zeroPositionXing - samplesPerUI / 2;
                // Duty-cycle distortion uses the mode columns of four windows: the left and right
                // half UIs around the crossing, each at the 20% and 80% rows whatever the
                // rise/fall setting. The start is wrapped as before.
                if (searchX < 0)
                {
                    searchX += verticalDataSize;
                }
                searchWidth = samplesPerUI / 2;
                searchHsiteY_L = (int)(halfOpeningHeightPixel * 2 / 10 + oneLevel);
                searchHsiteY_H = (int)(halfOpeningHeightPixel * 8 / 10 + oneLevel);
                // Here the bands start horizontalDataSize/80 rows above each threshold (5 on 400
                // rows) and reuse the jitter band height, so they end just above the threshold
                // row.
                searchHsiteX_H = searchHsiteY_H - horizontalDataSize / 8 / 10;
                searchHsiteX_L = searchHsiteY_L - horizontalDataSize / 8 / 10;

                int lowerLeft;
                int upperRight;
                int upperLeft;
                int lowerRight;
                CalcMeanMode(data, searchX, searchHsiteX_L, searchHeight, searchWidth, WindowDirections.VerticalWindow, out jitterMean, out lowerLeft);
                CalcMeanMode(data, searchX + searchWidth, searchHsiteX_H, searchHeight, searchWidth, WindowDirections.VerticalWindow, out jitterMean, out upperRight);
                CalcMeanMode(data, searchX, searchHsiteX_H, searchHeight, searchWidth, WindowDirections.VerticalWindow, out jitterMean, out upperLeft);
                CalcMeanMode(data, searchX + searchWidth, searchHsiteX_L, searchHeight, searchWidth, WindowDirections.VerticalWindow, out jitterMean, out lowerRight);

                // When the two half windows run past the right edge, modes that landed in the
                // wrapped left part are moved one map width right so all four columns lie on one
                // continuous axis before they are combined.
                if (searchX < 0)
                {
                    if (upperLeft > verticalDataSize + searchX)
                    {
                        upperLeft = upperLeft - verticalDataSize;
                    }
                    if (lowerRight > verticalDataSize + searchX)
                    {
                        lowerRight = lowerRight - verticalDataSize;
                    }
                    if (upperRight > verticalDataSize + searchX)
                    {
                        upperRight = upperRight - verticalDataSize;
                    }
                    if (lowerLeft > verticalDataSize + searchX)
                    {
                        lowerLeft = lowerLeft - verticalDataSize;
                    }
                }
                else if (searchX + searchWidth * 2 > verticalDataSize)
                {
                    if (upperLeft < searchX + searchWidth * 2 - verticalDataSize)
                    {
                        upperLeft = upperLeft + verticalDataSize;
                    }
                    if (lowerRight < searchX + searchWidth * 2 - verticalDataSize)
                    {
                        lowerRight = lowerRight + verticalDataSize;
                    }
                    if (upperRight < searchX + searchWidth * 2 - verticalDataSize)
                    {
                        upperRight = upperRight + verticalDataSize;
                    }
                    if (lowerLeft < searchX + searchWidth * 2 - verticalDataSize)
                    {
                        lowerLeft = lowerLeft + verticalDataSize;
                    }
                }
                
                // DCD is half the difference between (lower-right + upper-left) and (lower-left +
                // upper-right), as a percentage of the UI in columns: (60 + 20 - 10 - 64) / 2 = 3
                // columns over a 200-column UI gives 1.5%.
                double dcd = (Math.Abs((lowerRight + upperLeft - lowerLeft - upperRight) / (2.0))) / ((double)verticalDataSize / model.Data.BitScale);
                dcd = dcd * 100.0;
                items[MeasurementItemType.DCD].Current = dcd;
                // Three further failure conditions: level rows closer than tolerance, hits in the
                // top or bottom row of the map, and jitter that is zero or spans more than 90% of
                // a UI.
                bool samplingphase = false;
                bool samplingequal = false;
                bool waveformjit = false;


                if (Math.Abs(oneLevel - zeroLevel) < tolerance)
                {
                    samplingphase = true;
                }

                long l1sum = 0;
                long l3sum = 0;
                // Sums the top row (data[i, 0]) and the bottom row across every column; any hit
                // there means the trace reaches the vertical limits of the map.
                for (int i = 0; i < verticalDataSize; i++)
                {
                    l1sum = l1sum + data[i, 0];
                    l3sum = l3sum + data[i, horizontalDataSize - 1];
                }

                if (l1sum != 0 || l3sum != 0) //right vertical pixel have data,sampling length libitation
                {
                    samplingequal = true;
                }

                // With 200 columns per UI the limit is 180 columns.
                if (jitterPP == 0 || jitterPP > samplesPerUI * 0.9) //jitter pp = 0 or more than 90%,can't capture eye
                {
                    waveformjit = true;
                }

                // With advanced jitter measuring the NRZ path returns false. Otherwise true means
                // the eye did not converge: a negative eye width, a crossing at or beyond 0% or
                // 100%, one level holding more than ten times the hits of the other (1200 against
                // 100, say), or any of the three flags.
                if (model.AdvancedJitterMeasuring())
                {
                    return false;
                }
                else
                {
                    return (items[MeasurementItemType.EyeWidth].Current < 0 ||
                    items[MeasurementItemType.Crossing].Current <= 0 ||
                    items[MeasurementItemType.Crossing].Current >= 100 ||
                    10 * zeroLevelHits < oneLevelHits ||
                    zeroLevelHits > 10 * oneLevelHits ||
                     samplingphase || samplingequal || waveformjit
                    );
                }
            }
            else
            {
                // PAM4 Eye
                bool isImplementedACTest = false;
                // The PAM4 crossing column comes from the search in PAM4 mode and anchors the
                // level and eye windows below; isImplementedACTest, returned at the end, becomes
                // true when no level structure can be found around it.
                int pam4CrossOffset;
                // Eye level rows indexed 0 upper, 1 middle and 2 lower, matching the zeroPosition
                // ranges [0..1], [1..2] and [2..3].
                int[] eyeLevelPixel = new int[3];

                // find center of eye
                ComputeXlingPoint(data, horizontalDataSize, verticalDataSize, samplesPerUI, position, true, out pam4CrossOffset);
              
                // ========== Level '3/2/1/0' ==========
                int[] zeroPosition;
                // CalcPAMLevel returns four boundary rows, top to bottom, that bracket the three
                // eyes; all zeros means nothing was found, and SearchPAM4Level is tried next with
                // the same half-UI and 10%-UI arguments.
                measurementArea.rectPAM4Levels = CalcPAMLevel(data, pam4CrossOffset, position, (int)(samplesPerUI * 0.5), (int)(samplesPerUI * 0.1), out zeroPosition, false);

                if (zeroPosition[0] == 0 && zeroPosition[1] == 0 && zeroPosition[2] == 0 && zeroPosition[3] == 0)
                {
                    measurementArea.rectPAM4Levels = SearchPAM4Level(data, pam4CrossOffset, (int)(samplesPerUI * 0.5), (int)(samplesPerUI * 0.1), out zeroPosition);
                }

                if (zeroPosition[0] == 0 && zeroPosition[1] == 0 && zeroPosition[2] == 0 && zeroPosition[3] == 0)
                {
                    // If that also fails, loop mode retries CalcPAMLevel up to 40 times with a
                    // 5%-UI argument, moving the crossing right by 2.5% of a UI each time and
                    // wrapping past one UI. On success the crossing returns to its starting column
                    // while zeroPosition and rectPAM4Levels keep the shifted result; with the mode
                    // off, or no success, the flag is set.
                    if (model.Data.SearchOuterExRAndCrossingLoopMode == false)
                    {
                        isImplementedACTest = true;
                    }
                    else
                    {
                        bool onelevelCheck = false;
                        int tmpcrossOffset = pam4CrossOffset;
                        // With 200 columns per UI the step is 5, so the 40 tries cover one whole
                        // UI.
                        int findPitch = (int)(samplesPerUI * 0.025);
                        for (int i = 0; i < 40; i++)
                        {
                            measurementArea.rectPAM4Levels = CalcPAMLevel(data, pam4CrossOffset, position, (int)(samplesPerUI * 0.5), (int)(samplesPerUI * 0.05), out zeroPosition, false);
                            if (zeroPosition[0] != 0 || zeroPosition[1] != 0 || zeroPosition[2] != 0 || zeroPosition[3] != 0)
                            {
                                pam4CrossOffset = tmpcrossOffset;
                                onelevelCheck = true;
                                break;
                            }
                            pam4CrossOffset += findPitch;
                            if (pam4CrossOffset > samplesPerUI)
                            {
                                pam4CrossOffset -= samplesPerUI;
                            }
                        }
                        if (onelevelCheck == false)
                        {
                            isImplementedACTest = true;
                        }
                    }

                }

                // 水平方向の開口中心、開口幅、開口開始位置
                int[] eyeCenterPixel = new int[3];
                int[] eyeWidthPixel = new int[3];
                int[] eyeStartPixel = new int[3];
                int unusedWidth;
                int unusedStart;

                // Level定義切り替え
                if (model.Data.EyeCenterType == EyeCenterType.MaximumEyeWidth && model.Data.PAM4SampleTiming == SampleTimingType.Independent)
                {
                    // Ch毎	/ Crossing Point

                    // Lower
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[2], zeroPosition[3] - zeroPosition[2], samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_01, out eyeLevelPixel[2]);

                    // Middle
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[1], zeroPosition[2] - zeroPosition[1], samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_01, out eyeLevelPixel[1]);

                    // Upper
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[0], zeroPosition[1] - zeroPosition[0], samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_01, out eyeLevelPixel[0]);

                    // Along each eye's widest row, ComputeEyeCenterIndex returns the centre column
                    // and fills the width and start column; the width follows the user's opening
                    // definition, while the row search above uses a fixed definition.
                    eyeCenterPixel[2] = ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[2], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[2], out eyeStartPixel[2]);
                    eyeCenterPixel[1] = ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[1], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[1], out eyeStartPixel[1]);
                    eyeCenterPixel[0] = ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[0], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[0], out eyeStartPixel[0]);
                }
                else if (model.Data.EyeCenterType == EyeCenterType.MaximumEyeWidth && model.Data.PAM4SampleTiming == SampleTimingType.TracktoCenterEye)
                {
                    // ChGroup	/ Crossing Point

                    // Middle
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[1], zeroPosition[2] - zeroPosition[1], samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_01, out eyeLevelPixel[1]);
                    eyeCenterPixel[1] = ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[1], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[1], out eyeStartPixel[1]);

                    // Middleの開口中心でLower、Upperの開口位置を求める
                    searchX = eyeCenterPixel[1] - samplesPerUI / 20;
                    // Tracking by width: the upper and lower level rows come from a height search
                    // in a UI/10 window around the middle eye's centre, 20 columns starting 10
                    // left of it when a UI is 200 columns.
                    searchWidth = samplesPerUI / 10;
                    eyeLevelPixel[2] = ComputeEyeCenterIndex(data, searchX, zeroPosition[2], zeroPosition[3] - zeroPosition[2], searchWidth, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);
                    eyeLevelPixel[0] = ComputeEyeCenterIndex(data, searchX, zeroPosition[0], zeroPosition[1] - zeroPosition[0], searchWidth, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);

                    // Lower、UpperはMiddleの位置を割り当てる
                    eyeCenterPixel[2] = eyeCenterPixel[1];
                    // All three eyes share the middle eye's centre column; only the level rows,
                    // and the widths measured at them, differ.
                    eyeCenterPixel[0] = eyeCenterPixel[1];

                    // The returned centre is discarded here; these calls only fill the width and
                    // start column for the upper and lower eyes at their own rows.
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[2], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[2], out eyeStartPixel[2]);
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[0], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[0], out eyeStartPixel[0]);
                }
                else if (model.Data.EyeCenterType == EyeCenterType.MaximumEyeHeight && model.Data.PAM4SampleTiming == SampleTimingType.Independent)
                {
                    // Ch毎	/ EyeHeight

                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[2], zeroPosition[3] - zeroPosition[2], samplesPerUI, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out eyeCenterPixel[2]);
                    // For maximum eye height, ComputePAM4MaximumEyeOpening yields the column where
                    // each eye is tallest, used directly as that eye's centre.
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[1], zeroPosition[2] - zeroPosition[1], samplesPerUI, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out eyeCenterPixel[1]);
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[0], zeroPosition[1] - zeroPosition[0], samplesPerUI, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out eyeCenterPixel[0]);

                    // Each eye's level row comes from a height search in a 10%-UI window centred
                    // on its column, and its width is then measured along that row; the tracking
                    // case below runs the same sequence with the middle column shared.
                    eyeLevelPixel[2] = ComputeEyeCenterIndex(data, eyeCenterPixel[2] - (int)(samplesPerUI * 0.05), zeroPosition[2], zeroPosition[3] - zeroPosition[2], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);
                    eyeLevelPixel[1] = ComputeEyeCenterIndex(data, eyeCenterPixel[1] - (int)(samplesPerUI * 0.05), zeroPosition[1], zeroPosition[2] - zeroPosition[1], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);
                    eyeLevelPixel[0] = ComputeEyeCenterIndex(data, eyeCenterPixel[0] - (int)(samplesPerUI * 0.05), zeroPosition[0], zeroPosition[1] - zeroPosition[0], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);

                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[2], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[2], out eyeStartPixel[2]);
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[1], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[1], out eyeStartPixel[1]);
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[0], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[0], out eyeStartPixel[0]);
                }
                else
                {
                    // ChGroup / EyeHeight

                    // Middleの開口位置を算出
                    ComputePAM4MaximumEyeOpening(data, pam4CrossOffset, zeroPosition[1], zeroPosition[2] - zeroPosition[1], samplesPerUI, EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out eyeCenterPixel[1]);

                    // Lower、UpperはMiddleの位置で埋める
                    eyeCenterPixel[2] = eyeCenterPixel[1];
                    // Tracking by height: the middle eye's tallest column serves all three eyes.
                    eyeCenterPixel[0] = eyeCenterPixel[1];

                    eyeLevelPixel[2] = ComputeEyeCenterIndex(data, eyeCenterPixel[2] - (int)(samplesPerUI * 0.05), zeroPosition[2], zeroPosition[3] - zeroPosition[2], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);
                    eyeLevelPixel[1] = ComputeEyeCenterIndex(data, eyeCenterPixel[1] - (int)(samplesPerUI * 0.05), zeroPosition[1], zeroPosition[2] - zeroPosition[1], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);
                    eyeLevelPixel[0] = ComputeEyeCenterIndex(data, eyeCenterPixel[0] - (int)(samplesPerUI * 0.05), zeroPosition[0], zeroPosition[1] - zeroPosition[0], (int)(samplesPerUI * 0.1), EyeOpeningType.EyeHeight, EyeOpeningDefinitionType.Err_1E_01, out unusedWidth, out unusedStart);

                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[2], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[2], out eyeStartPixel[2]);
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[1], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[1], out eyeStartPixel[1]);
                    ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[0], 2, samplesPerUI, EyeOpeningType.EyeWidth, model.Data.EyeOpeningDefinition, out eyeWidthPixel[0], out eyeStartPixel[0]);
                }

                // Middleの開口中心を基準にレベル探索が成立するかを確認する
                int halfUI = (int)(samplesPerUI * 0.5);
                // Checks that levels can still be found half a UI before the middle eye's centre,
                // wrapped into one UI. If not, or if the level search already failed, every eye
                // centre falls back to half a UI before the crossing: crossing 30 with 200 columns
                // per UI gives -70, wrapped to 130.
                int middleCrossX = eyeCenterPixel[1] - halfUI;
                if (middleCrossX < 0)
                {
                    middleCrossX = middleCrossX + samplesPerUI;
                }

                int[] temp;

                CalcPAMLevel(data, middleCrossX, position, (int)(samplesPerUI * 0.5), (int)(samplesPerUI * 0.05), out temp, false);

                if (isImplementedACTest || (temp[0] == 0 && temp[1] == 0 && temp[2] == 0 && temp[3] == 0))
                {
                    isImplementedACTest = true;
                    int tmpcross = pam4CrossOffset - halfUI;
                    if (tmpcross < 0)
                    {
                        tmpcross += samplesPerUI;
                    }

                    eyeCenterPixel[0] = tmpcross;
                    eyeCenterPixel[1] = tmpcross;
                    eyeCenterPixel[2] = tmpcross;
                }

                // Levels count as found only if all three level rows are above 0, so row 0 is
                // treated as a failed search; the level values, linearity and eye heights below
                // depend on this.
                bool levelsFound = eyeLevelPixel.All(value => value > 0);
                if (levelsFound)
                {
                    items[MeasurementItemType.EyeLevelLower].Current = verticalZeroPositon - (eyeLevelPixel[2] * verticalOnePixelDelta);
                    items[MeasurementItemType.EyeLevelMiddle].Current = verticalZeroPositon - (eyeLevelPixel[1] * verticalOnePixelDelta);
                    items[MeasurementItemType.EyeLevelUpper].Current = verticalZeroPositon - (eyeLevelPixel[0] * verticalOnePixelDelta);

                    measurementArea.rectPAM4EyeLevels[0] = new Rectangle(0, eyeLevelPixel[2], verticalDataSize, 1);
                    measurementArea.rectPAM4EyeLevels[1] = new Rectangle(0, eyeLevelPixel[1], verticalDataSize, 1);
                    measurementArea.rectPAM4EyeLevels[2] = new Rectangle(0, eyeLevelPixel[0], verticalDataSize, 1);
                }
                else
                {
                    items[MeasurementItemType.EyeLevelLower].Current = double.NaN;
                    items[MeasurementItemType.EyeLevelMiddle].Current = double.NaN;
                    items[MeasurementItemType.EyeLevelUpper].Current = double.NaN;
                }

                // A negative width is reported as NaN; the width markers below are still built
                // from the raw values.
                items[MeasurementItemType.EyeWidthLower].Current = eyeWidthPixel[2] < 0 ? double.NaN : eyeWidthPixel[2] * horizontalOnePixelDelta;
                items[MeasurementItemType.EyeWidthMiddle].Current = eyeWidthPixel[1] < 0 ? double.NaN : eyeWidthPixel[1] * horizontalOnePixelDelta;
                items[MeasurementItemType.EyeWidthUpper].Current = eyeWidthPixel[0] < 0 ? double.NaN : eyeWidthPixel[0] * horizontalOnePixelDelta;

                measurementArea.rectPAM4EyeWidths[0] = new Rectangle(eyeStartPixel[2], eyeLevelPixel[2], eyeWidthPixel[2], 1);
                measurementArea.rectPAM4EyeWidths[1] = new Rectangle(eyeStartPixel[1], eyeLevelPixel[1], eyeWidthPixel[1], 1);
                measurementArea.rectPAM4EyeWidths[2] = new Rectangle(eyeStartPixel[0], eyeLevelPixel[0], eyeWidthPixel[0], 1);

                // 各開口幅の中心位置
                int[] centerWidthHalf = new int[3];
                int[] centerWidthHalf1 = new int[3];
                int[] centerWidthHalf2 = new int[3];
                // A second width search at each level row with a stricter fixed opening
                // definition; its outputs are the width (centerWidthHalf1) and the start column
                // (centerWidthHalf2), combined below into the opening's centre.
                ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[2], 2, samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_05, out centerWidthHalf1[2], out centerWidthHalf2[2]);
                ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[1], 2, samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_05, out centerWidthHalf1[1], out centerWidthHalf2[1]);
                ComputeEyeCenterIndex(data, pam4CrossOffset, eyeLevelPixel[0], 2, samplesPerUI, EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_05, out centerWidthHalf1[0], out centerWidthHalf2[0]);

                for (int i = 0; i < 3; i++)
                {
                    // Centre = start + width / 2 with integer division: start 40 and width 31 give
                    // 55.
                    centerWidthHalf[i] = centerWidthHalf2[i] + centerWidthHalf1[i] / 2;
                }

                int zeroPositionSkew;
                // Skew reference: independent timing uses the truncated mean of the three centres,
                // tracking uses the middle eye's centre. Centres 50, 55 and 61 give a reference of
                // 55 and skews of -5, 0 and 6 columns before conversion to time.
                if (model.Data.PAM4SampleTiming == SampleTimingType.Independent)
                {
                    zeroPositionSkew = (int)centerWidthHalf.Average();
                }
                else
                {
                    // 'Middle' の中心で3,2,0Level共通にする
                    zeroPositionSkew = centerWidthHalf[1];
                }

                items[MeasurementItemType.EyeSkewLower].Current = ((double)centerWidthHalf[2] - (double)zeroPositionSkew) * horizontalOnePixelDelta;
                items[MeasurementItemType.EyeSkewMiddle].Current = ((double)centerWidthHalf[1] - (double)zeroPositionSkew) * horizontalOnePixelDelta;
                items[MeasurementItemType.EyeSkewUpper].Current = ((double)centerWidthHalf[0] - (double)zeroPositionSkew) * horizontalOnePixelDelta;

                measurementArea.rectPAM4EyeSkews[0] = new Rectangle(centerWidthHalf[2], 0, 1, horizontalDataSize);
                measurementArea.rectPAM4EyeSkews[1] = new Rectangle(centerWidthHalf[1], 0, 1, horizontalDataSize);
                measurementArea.rectPAM4EyeSkews[2] = new Rectangle(centerWidthHalf[0], 0, 1, horizontalDataSize);
                measurementArea.rectPAM4EyeSkews[3] = new Rectangle(zeroPositionSkew, 0, 1, horizontalDataSize);

                // Level3、2、1、0定義位置の画素位置の算出
                // LevelSkew3	Upperの開口中心
                // LevelSkew2	Upper、Middleの開口中心の中間
                // LevelSkew1	Middle、Lowerの開口中心の中間
                // LevelSkew0	Lowerの開口中心
                double[] zeroPositionLevel = new double[4];
                // Example: centres 50, 54 and 58 (upper, middle, lower) place levels 3 to 0 at 50,
                // 52, 56 and 58; their mean of 54 gives level skews of -4, -2, 2 and 4 columns.
                zeroPositionLevel[0] = eyeCenterPixel[0];
                zeroPositionLevel[1] = ((double)eyeCenterPixel[1] + (double)eyeCenterPixel[0]) / 2.0;
                zeroPositionLevel[2] = ((double)eyeCenterPixel[2] + (double)eyeCenterPixel[1]) / 2.0;
                zeroPositionLevel[3] = eyeCenterPixel[2];

                double sciaveragevalue = ((zeroPositionLevel[0] + zeroPositionLevel[1] + zeroPositionLevel[2] + zeroPositionLevel[3]) / 4);

                items[MeasurementItemType.LevelSkew3].Current = (zeroPositionLevel[0] - sciaveragevalue) * horizontalOnePixelDelta;
                items[MeasurementItemType.LevelSkew2].Current = (zeroPositionLevel[1] - sciaveragevalue) * horizontalOnePixelDelta;
                items[MeasurementItemType.LevelSkew1].Current = (zeroPositionLevel[2] - sciaveragevalue) * horizontalOnePixelDelta;
                items[MeasurementItemType.LevelSkew0].Current = (zeroPositionLevel[3] - sciaveragevalue) * horizontalOnePixelDelta;

                // Linearity	'0'、'1'、'2'、'3'の各レベルをもとめ、どの程度直線性が保たれているかを算出する。
                double minLevelStep = 1.0E+31;

                // Each level is measured in a UI/10 column band centred on its timing position,
                // over the rows between neighbouring eye level rows: level 3 from row 0 to the
                // upper eye, level 2 between upper and middle, level 1 between middle and lower,
                // and level 0 from the lower eye to the bottom.
                searchX = eyeCenterPixel[0] - samplesPerUI / 20;
                searchWidth = samplesPerUI / 10;
                searchY = 0;
                searchHeight = eyeLevelPixel[0];
                double lcl_output = 0;
                int lcl_hit = 0;
                long[] horizontalRawData = new long[verticalDataSize];
                long totalBufferHist = 0;
                long levelWidth = 0;
                // Sigma and width are in rows and convert to RMS and peak-to-peak with the row
                // size; minLevelStep starts at 1.0E+31 so the first real step replaces it, ending
                // as the smallest value step between adjacent levels.
                double levelSigma = 0;

                if (levelsFound)
                {
                    // Level3
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref horizontalRawData, ref totalBufferHist);
                    levelSigma = CalcHistogramSD(horizontalRawData, searchY, searchY + searchHeight, lcl_output);
                    levelWidth = CalcHistogramWidth(horizontalRawData, searchY, searchY + searchHeight);
                    // Value = top minus mean row times row size; CalculateCorrectedLevel derives
                    // the corrected version used by the non-RLMA120 linearity and, when enabled,
                    // by the displayed levels.
                    items[MeasurementItemType.Level3].Current = verticalZeroPositon - lcl_output * verticalOnePixelDelta;
                    items[MeasurementItemType.CorrectLevel3].Current = CalculateCorrectedLevel(items[MeasurementItemType.Level3].Current, model, channel);
                    items[MeasurementItemType.LevelRMS3].Current = levelSigma * verticalOnePixelDelta;
                    items[MeasurementItemType.LevelPP3].Current = levelWidth * verticalOnePixelDelta;
                    measurementArea.rectPAM4Levels[3] = new Rectangle(searchX, searchY, searchWidth, searchHeight);

                    // Level2
                    horizontalRawData = new long[verticalDataSize];
                    // Level 2 lies between the upper and middle eyes in time as well, so its band
                    // is centred halfway between their centres; level 1 likewise uses the middle
                    // and lower centres.
                    searchX = (eyeCenterPixel[0] + eyeCenterPixel[1]) / 2 - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = eyeLevelPixel[0];
                    searchHeight = eyeLevelPixel[1] - eyeLevelPixel[0];
                    lcl_output = 0;
                    lcl_hit = 0;
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref horizontalRawData, ref totalBufferHist);
                    levelSigma = CalcHistogramSD(horizontalRawData, searchY, searchY + searchHeight, lcl_output);
                    levelWidth = CalcHistogramWidth(horizontalRawData, searchY, searchY + searchHeight);
                    items[MeasurementItemType.Level2].Current = verticalZeroPositon - lcl_output * verticalOnePixelDelta;
                    items[MeasurementItemType.CorrectLevel2].Current = CalculateCorrectedLevel(items[MeasurementItemType.Level2].Current, model, channel);
                    items[MeasurementItemType.LevelRMS2].Current = levelSigma * verticalOnePixelDelta;
                    items[MeasurementItemType.LevelPP2].Current = levelWidth * verticalOnePixelDelta;
                    measurementArea.rectPAM4Levels[2] = new Rectangle(searchX, searchY, searchWidth, searchHeight);

                    // Level values fall from 3 to 0, so each step is the higher level minus the
                    // next lower one.
                    if (minLevelStep > (items[MeasurementItemType.Level3].Current - items[MeasurementItemType.Level2].Current))
                    {
                        minLevelStep = items[MeasurementItemType.Level3].Current - items[MeasurementItemType.Level2].Current;
                    }

                    // Level1
                    horizontalRawData = new long[verticalDataSize];
                    searchX = (eyeCenterPixel[1] + eyeCenterPixel[2]) / 2 - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = eyeLevelPixel[1];
                    searchHeight = eyeLevelPixel[2] - eyeLevelPixel[1];
                    lcl_output = 0;
                    lcl_hit = 0;
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref horizontalRawData, ref totalBufferHist);
                    levelSigma = CalcHistogramSD(horizontalRawData, searchY, searchY + searchHeight, lcl_output);
                    levelWidth = CalcHistogramWidth(horizontalRawData, searchY, searchY + searchHeight);
                    items[MeasurementItemType.Level1].Current = verticalZeroPositon - lcl_output * verticalOnePixelDelta;
                    items[MeasurementItemType.CorrectLevel1].Current = CalculateCorrectedLevel(items[MeasurementItemType.Level1].Current, model, channel);
                    items[MeasurementItemType.LevelRMS1].Current = levelSigma * verticalOnePixelDelta;
                    items[MeasurementItemType.LevelPP1].Current = levelWidth * verticalOnePixelDelta;
                    measurementArea.rectPAM4Levels[1] = new Rectangle(searchX, searchY, searchWidth, searchHeight);

                    if (minLevelStep > (items[MeasurementItemType.Level2].Current - items[MeasurementItemType.Level1].Current))
                    {
                        minLevelStep = items[MeasurementItemType.Level2].Current - items[MeasurementItemType.Level1].Current;
                    }

                    // Level0
                    horizontalRawData = new long[verticalDataSize];
                    searchX = eyeCenterPixel[2] - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = eyeLevelPixel[2];
                    searchHeight = horizontalDataSize - eyeLevelPixel[2];
                    lcl_output = 0;
                    lcl_hit = 0;
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref horizontalRawData, ref totalBufferHist);
                    levelSigma = CalcHistogramSD(horizontalRawData, searchY, searchY + searchHeight, lcl_output);
                    levelWidth = CalcHistogramWidth(horizontalRawData, searchY, searchY + searchHeight);
                    items[MeasurementItemType.Level0].Current = verticalZeroPositon - lcl_output * verticalOnePixelDelta;
                    items[MeasurementItemType.CorrectLevel0].Current = CalculateCorrectedLevel(items[MeasurementItemType.Level0].Current, model, channel);
                    items[MeasurementItemType.LevelRMS0].Current = levelSigma * verticalOnePixelDelta;
                    items[MeasurementItemType.LevelPP0].Current = levelWidth * verticalOnePixelDelta;
                    measurementArea.rectPAM4Levels[0] = new Rectangle(searchX, searchY, searchWidth, searchHeight);

                    if (minLevelStep > (items[MeasurementItemType.Level1].Current - items[MeasurementItemType.Level0].Current))
                    {
                        minLevelStep = items[MeasurementItemType.Level1].Current - items[MeasurementItemType.Level0].Current;
                    }

                    // RLMA120 linearity is the smallest step over the ideal step (full swing / 3):
                    // levels 300, 190, 100 and 0 give steps 110, 90 and 100 against 100, so 0.9.
                    if (model.Data.LinearityDefinition == LinearityDefinitinoType.RLMA120)
                    {
                        double eyep = items[MeasurementItemType.Level3].Current - items[MeasurementItemType.Level0].Current;// Linearity

                        items[MeasurementItemType.Linearity].Current = minLevelStep / (eyep / 3);
                    }
                    else
                    {
                        // Otherwise the corrected levels are compared with the midpoint of levels
                        // 0 and 3: evenly spaced levels 0, 100, 200 and 300 give a midpoint of
                        // 150, both ratios 1/3 and all four candidates 1. An inner level drifting
                        // toward a neighbour lowers one candidate, and the minimum is reported.
                        double[] Array1 = new double[4] { items[MeasurementItemType.CorrectLevel0].Current, items[MeasurementItemType.CorrectLevel1].Current, items[MeasurementItemType.CorrectLevel2].Current, items[MeasurementItemType.CorrectLevel3].Current };
                        double MaxminAverage = (Array1[3] + Array1[0]) / 2;
                        double Light1 = (Array1[1] - MaxminAverage) / (Array1[0] - MaxminAverage);
                        double Light2 = (Array1[2] - MaxminAverage) / (Array1[3] - MaxminAverage);

                        double[] tmpLines = new double[4] { 3 * Light1, 3 * Light2, 2 - 3 * Light1, 2 - 3 * Light2 };

                        items[MeasurementItemType.Linearity].Current = tmpLines.Min();
                    }

                    // PAM4 Linearity Correction
                    if (model.Data[channel].UNUSE_LinearityOffsetCorrectionEnabled)
                    {
                        // The offset is added only when both the channel flag and the global
                        // correction mode are on; the result is then clamped to 0..1.
                        if (model.Data.LinearityCorrectionMode)
                        {
                            items[MeasurementItemType.Linearity].Current += model.Data[channel].UNUSE_LinearityOffsetCorrection;
                        }
                    }

                    if (items[MeasurementItemType.Linearity].Current > 1)
                    {
                        items[MeasurementItemType.Linearity].Current = 1.0;
                    }
                    else if (items[MeasurementItemType.Linearity].Current < 0)
                    {
                        items[MeasurementItemType.Linearity].Current = 0.0;
                    }

                    // PAM4 Linearity Correction用View設定(PAM4 level 補正ONのとき、View領域を一部上書き)
                    if (model.Data.GetParameter(ScopeParameterID.UsingLinearityCorrectionLevel).GetValue() == Convert.ToInt32(true))
                    {
                        // Displayed levels are replaced by the corrected ones; the Eye-mode outer
                        // OMA and the overshoot below read Level3 and Level0, so they then use the
                        // corrected values too.
                        items[MeasurementItemType.Level0].Current = items[MeasurementItemType.CorrectLevel0].Current;
                        items[MeasurementItemType.Level1].Current = items[MeasurementItemType.CorrectLevel1].Current;
                        items[MeasurementItemType.Level2].Current = items[MeasurementItemType.CorrectLevel2].Current;
                        items[MeasurementItemType.Level3].Current = items[MeasurementItemType.CorrectLevel3].Current;
                    }
                }
                else
                {
                    items[MeasurementItemType.Level3].Current = double.NaN;
                    items[MeasurementItemType.Level2].Current = double.NaN;
                    items[MeasurementItemType.Level1].Current = double.NaN;
                    items[MeasurementItemType.Level0].Current = double.NaN;
                    items[MeasurementItemType.LevelRMS3].Current = double.NaN;
                    items[MeasurementItemType.LevelRMS2].Current = double.NaN;
                    items[MeasurementItemType.LevelRMS1].Current = double.NaN;
                    items[MeasurementItemType.LevelRMS0].Current = double.NaN;
                    items[MeasurementItemType.LevelPP3].Current = double.NaN;
                    items[MeasurementItemType.LevelPP2].Current = double.NaN;
                    items[MeasurementItemType.LevelPP1].Current = double.NaN;
                    items[MeasurementItemType.LevelPP0].Current = double.NaN;
                    items[MeasurementItemType.Linearity].Current = double.NaN;
                    items[MeasurementItemType.CorrectLevel3].Current = double.NaN;
                    items[MeasurementItemType.CorrectLevel2].Current = double.NaN;
                    items[MeasurementItemType.CorrectLevel1].Current = double.NaN;
                    items[MeasurementItemType.CorrectLevel0].Current = double.NaN;
                }
                // Level skew markers are one-column lines at each level's timing position spanning
                // that level's window rows, with [4] at the mean position over the full height.
                // When levels were not found, the rows come from the earlier level-search
                // rectangles.
                measurementArea.rectPAM4LevelSkews[0] = new Rectangle((int)zeroPositionLevel[3], measurementArea.rectPAM4Levels[0].Y, 1, measurementArea.rectPAM4Levels[0].Height);
                measurementArea.rectPAM4LevelSkews[1] = new Rectangle((int)zeroPositionLevel[2], measurementArea.rectPAM4Levels[1].Y, 1, measurementArea.rectPAM4Levels[1].Height);
                measurementArea.rectPAM4LevelSkews[2] = new Rectangle((int)zeroPositionLevel[1], measurementArea.rectPAM4Levels[2].Y, 1, measurementArea.rectPAM4Levels[2].Height);
                measurementArea.rectPAM4LevelSkews[3] = new Rectangle((int)zeroPositionLevel[0], measurementArea.rectPAM4Levels[3].Y, 1, measurementArea.rectPAM4Levels[3].Height);
                measurementArea.rectPAM4LevelSkews[4] = new Rectangle((int)sciaveragevalue, 0, 1, horizontalDataSize);

                // EyeHeight
                if (levelsFound)
                {
                    // For each eye a UI/10 band at its centre is histogrammed separately above and
                    // below its level row, each passing through OmitHistogram, and the two are
                    // summed; CalcHistogramCenter then finds the opening's start and stop rows
                    // around the level row, judged against the band's total hits over the full map
                    // height.
                    double shr_output = 0;
                    int totalhist;
                    int StartPos;
                    int StopPos;

                    // ===========EyeHeightUpper==============
                    horizontalRawData = new long[horizontalDataSize];
                    searchX = eyeCenterPixel[0] - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = 0;
                    searchHeight = eyeLevelPixel[0];
                    long[] Lcl1_1 = new long[horizontalDataSize];
                    long[] Lcl1_2 = new long[horizontalDataSize];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref Lcl1_1, ref totalBufferHist);
                    Lcl1_1 = OmitHistogram(Lcl1_1);
                    shr_output = 0;
                    searchY = eyeLevelPixel[0];
                    searchHeight = eyeLevelPixel[1] - eyeLevelPixel[0];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref Lcl1_2, ref totalBufferHist);
                    Lcl1_2 = OmitHistogram(Lcl1_2);
                    for (int i = 0; i < horizontalDataSize; i++)
                    {
                        horizontalRawData[i] = Lcl1_1[i] + Lcl1_2[i];
                    }
                    totalhist = Count(data, searchX, 0, data.GetLength(1), searchWidth);
                    // A false return means an opening was found: height is its row span times the
                    // row size, drawn as a one-column line at the band centre. rectPAM4EyeHeights
                    // runs bottom-up, [2] upper, [1] middle and [0] lower.
                    if (CalcHistogramCenter(horizontalRawData, eyeLevelPixel[0], model.Data.EyeOpeningDefinition, out StartPos, out StopPos, (long)totalhist) == false)
                    {
                        items[MeasurementItemType.EyeHeightUpper].Current = (StopPos - StartPos) * verticalOnePixelDelta;
                        measurementArea.rectPAM4EyeHeights[2] = new Rectangle(searchX + searchWidth / 2, StartPos, 1, StopPos - StartPos);
                    }
                    else
                    {
                        items[MeasurementItemType.EyeHeightUpper].Current = double.NaN;
                    }

                    // ==========EyeHeightMiddle=============
                    horizontalRawData = new long[horizontalDataSize];
                    long[] Lcl2_1 = new long[horizontalDataSize];
                    long[] Lcl2_2 = new long[horizontalDataSize];
                    searchX = eyeCenterPixel[1] - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = eyeLevelPixel[0];
                    searchHeight = eyeLevelPixel[1] - eyeLevelPixel[0];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref Lcl2_1, ref totalBufferHist);
                    Lcl2_1 = OmitHistogram(Lcl2_1);
                    shr_output = 0;
                    searchY = eyeLevelPixel[1];
                    searchHeight = eyeLevelPixel[2] - eyeLevelPixel[1];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out shr_output, out lcl_hit, ref Lcl2_2, ref totalBufferHist);
                    Lcl2_2 = OmitHistogram(Lcl2_2);
                    for (int i = 0; i < horizontalDataSize; i++)
                    {
                        horizontalRawData[i] = Lcl2_1[i] + Lcl2_2[i];
                    }

                    totalhist = Count(data, searchX, 0, data.GetLength(1), searchWidth);
                    if (CalcHistogramCenter(horizontalRawData, eyeLevelPixel[1], model.Data.EyeOpeningDefinition, out StartPos, out StopPos, (long)totalhist) == false)
                    {
                        items[MeasurementItemType.EyeHeightMiddle].Current = (StopPos - StartPos) * verticalOnePixelDelta;
                        measurementArea.rectPAM4EyeHeights[1] = new Rectangle(searchX + searchWidth / 2, StartPos, 1, StopPos - StartPos);
                    }
                    else
                    {
                        items[MeasurementItemType.EyeHeightMiddle].Current = double.NaN;
                    }

                    // ===========EyeHeightLower==============
                    horizontalRawData = new long[horizontalDataSize];
                    long[] Lcl3_1 = new long[horizontalDataSize];
                    long[] Lcl3_2 = new long[horizontalDataSize];
                    searchX = eyeCenterPixel[2] - samplesPerUI / 20;
                    searchWidth = samplesPerUI / 10;
                    searchY = eyeLevelPixel[1];
                    searchHeight = eyeLevelPixel[2] - eyeLevelPixel[1];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out lcl_output, out lcl_hit, ref Lcl3_1, ref totalBufferHist);
                    Lcl3_1 = OmitHistogram(Lcl3_1);
                    shr_output = 0;
                    searchY = eyeLevelPixel[2];
                    searchHeight = horizontalDataSize - eyeLevelPixel[2];
                    CalcMeanModeHistogram(data, searchX, searchY, searchHeight, searchWidth, WindowDirections.HorizontalWindow, out shr_output, out lcl_hit, ref Lcl3_2, ref totalBufferHist);
                    Lcl3_2 = OmitHistogram(Lcl3_2);
                    for (int i = 0; i < horizontalDataSize; i++)
                    {
                        horizontalRawData[i] = Lcl3_1[i] + Lcl3_2[i];
                    }
                    totalhist = Count(data, searchX, 0, data.GetLength(1), searchWidth);
                    if (CalcHistogramCenter(horizontalRawData, eyeLevelPixel[2], model.Data.EyeOpeningDefinition, out StartPos, out StopPos, (long)totalhist) == false)
                    {
                        items[MeasurementItemType.EyeHeightLower].Current = (StopPos - StartPos) * verticalOnePixelDelta;
                        measurementArea.rectPAM4EyeHeights[0] = new Rectangle(searchX + searchWidth / 2, StartPos, 1, StopPos - StartPos);
                    }
                    else
                    {
                        items[MeasurementItemType.EyeHeightLower].Current = double.NaN;
                    }
                }
                else
                {
                    items[MeasurementItemType.EyeHeightUpper].Current = double.NaN;
                    items[MeasurementItemType.EyeHeightMiddle].Current = double.NaN;
                    items[MeasurementItemType.EyeHeightLower].Current = double.NaN;
                }

                // サンプリングモードに応じて外部OMA、外部消光比を算出する
                double ERcorrection = 0;
                // PAM4 extinction ratios use only the user correction in percent, without the
                // filter and power terms of the NRZ path.
                if (model.Data[channel].ExtinctionRatioCorrectionEnabled)
                {
                    ERcorrection += model.Data[channel].ExtinctionRatioCorrection / 100;
                }
                // Outer OMA and ER start as NaN and are filled from the levels (Eye mode), from
                // P3/P0, or from the tuning search; outerFromOma records whether one of the first
                // two supplied them.
                double outerOma = double.NaN;
                double outerExtinctionRatio = double.NaN;
                double rinOma = double.NaN;
                double tuningOma = double.NaN;
                double tuningExtinctionRatio = double.NaN;
                Rectangle lowerLevelArea = new Rectangle();
                Rectangle upper = new Rectangle();
                bool outerFromOma = false;
                if (model.Data.SamplingMode == SamplingMode.Eye)
                {
                    // Eye sampling mode takes outer OMA as level 3 minus level 0 and the ER from
                    // their ratio; with levels not found these become NaN. RIN is not computed in
                    // this mode.
                    double level3 = items[MeasurementItemType.Level3].Current;
                    double level0 = items[MeasurementItemType.Level0].Current;
                    outerOma = level3 - level0;
                    outerExtinctionRatio = -10 * Math.Log10(Math.Abs((level0 / level3) - ERcorrection));
                    rinOma = double.NaN;
                    outerFromOma = true;
                }
                else
                {
                    model.Result[channel][equalizer].PAM4_OMA.SwitchSourceVersion(model.Data.UseOldP0_P3 ? 1 : 2); // 旧P0P3算出方法を指示する
                    // Other modes read P3 and P0 after choosing the calculation version. With the
                    // old method and a failed level search nothing is computed here, and a zero P3
                    // or P0 also skips it, leaving the tuning search below to supply the values.
                    double p3 = model.Result[channel][equalizer].PAM4_OMA.P3;
                    double p0 = model.Result[channel][equalizer].PAM4_OMA.P0;
                    if (!model.Data.UseOldP0_P3 || !isImplementedACTest)
                    {
                        // 旧P0P3計算方式で1Level探索失敗時は、OMA、ER計算を実施しない
                        if (p3 != 0 && p0 != 0)
                        {
                            outerOma = p3 - p0;
                            outerExtinctionRatio = -10 * Math.Log10(Math.Abs((p0 / p3) - ERcorrection));
                            rinOma = double.NaN;
                            outerFromOma = true;

                            // RIN here uses the current equalizer's level histograms with the same
                            // mean, sigma, noise removal and log formula as the NRZ path, but the
                            // scope noise is computed for the channel filter itself rather than
                            // its base filter.
                            long[] rinHistL3 = model.Result[channel][equalizer][PAM4Level.Three].RINData;
                            long[] rinHistL0 = model.Result[channel][equalizer][PAM4Level.Zero].RINData;

                            if (outerOma != 0 &&
                               rinHistL3.Sum() != 0 &&
                               rinHistL0.Sum() != 0)
                            {
                                double meanL3 = CalculateWeightedAverage(rinHistL3, 0, Scope.SamplingDataSize.Height);
                                double meanL0 = CalculateWeightedAverage(rinHistL0, 0, Scope.SamplingDataSize.Height);

                                double sigma2L3 = CalcHistogramSD(rinHistL3, 0, Scope.SamplingDataSize.Height, meanL3);
                                double sigma2L0 = CalcHistogramSD(rinHistL0, 0, Scope.SamplingDataSize.Height, meanL0);
                                sigma2L3 *= verticalOnePixelDelta;
                                sigma2L0 *= verticalOnePixelDelta;

                                FilterParameter filterBandwidth = new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth);
                                double baseBandwidth = GetBaseFilterBandwidth(filterBandwidth, model.Data[channel].Fiber); // Hz
                                double scopeNoiseBeforeAtt = model.Data[channel].CalcScopeNoiseAfterFilterWithoutAttFunc(filterBandwidth, Math.Max(model.Result[channel].AverageLoopCount, 1));
                                scopeNoiseBeforeAtt *= model.Data[channel].ExternalAttenuationGain;
                                double rinLevel3 = sigma2L3 < scopeNoiseBeforeAtt ? 0 : Math.Sqrt((sigma2L3 * sigma2L3) - (scopeNoiseBeforeAtt * scopeNoiseBeforeAtt));
                                double rinLevel0 = sigma2L0 < scopeNoiseBeforeAtt ? 0 : Math.Sqrt((sigma2L0 * sigma2L0) - (scopeNoiseBeforeAtt * scopeNoiseBeforeAtt));
                                rinOma = 10 * Math.Log10((rinLevel3 + rinLevel0) * (rinLevel3 + rinLevel0) / (outerOma * outerOma * baseBandwidth));
                            }
                            else
                            {
                                rinOma = double.NaN;
                            }
                        }
                    }

                    // Tuning search: a row histogram over the first UI of columns gives the median
                    // row, the first whose running total exceeds half the hits (with 1000 hits,
                    // the first past 500). The crossing is re-found at that row, replacing
                    // pam4CrossOffset for everything below.
                    long[] horizontalRank = new long[horizontalDataSize];

                    CalcFastHistogram(data, 0, 0, horizontalDataSize, samplesPerUI, WindowDirections.HorizontalWindow, horizontalRank);

                    long q1 = horizontalRank.Sum() / 2;

                    double total = 0;
                    int medianPosition = 0;

                    for (int sp = 0; sp < horizontalRank.Length; sp++)
                    {
                        total = total + horizontalRank[sp];
                        if (q1 < total)
                        {
                            medianPosition = sp;
                            break;
                        }
                    }

                    ComputeXlingPoint(data, horizontalDataSize, verticalDataSize, samplesPerUI, medianPosition, true, out pam4CrossOffset);
                    // A 10%-UI column band centred half a UI before that crossing, wrapped into
                    // the first UI, is histogrammed by row: crossing 150 with 200 columns per UI
                    // gives 150 - 100 - 10 = 40.
                    int Spreadrangecal = (int)(samplesPerUI * 0.1);
                    int pxcross2 = (int)(pam4CrossOffset - samplesPerUI * 0.5 - Spreadrangecal / 2);
                    if (pxcross2 < 0)
                    {
                        pxcross2 += samplesPerUI;
                    }

                    CalcFastHistogram(data, pxcross2, 0, horizontalDataSize, Spreadrangecal, WindowDirections.HorizontalWindow, horizontalRank);

                    // The row histogram is smoothed by two 5-point moving averages and area
                    // interpolation, and its upper extremes are found; the first extreme bounds
                    // the top region and the last bounds the bottom region.
                    var listpn = SamplingDataFunctions.CalculateExtremeIndex(
                        SamplingDataFunctions.CalculateAreaInterporlation(
                            SamplingDataFunctions.CalculateMovingAverage(
                                SamplingDataFunctions.CalculateMovingAverage(horizontalRank, 5).Select(value => (long)value).ToArray(), 5), 5), SamplingDataFunctions.ExtremeDirection.Upper);

                    if (listpn.Count() != 0)
                    {
                        double cspvu_mid = 0;
                        double tdec = 0;

                        // Weighted mean row of the raw histogram above the first extreme (top
                        // trace) and from the last extreme down (bottom trace); csp_om0 is the top
                        // value and csp_om3 the bottom value.
                        for (int i = 0; i < listpn.First().Item1; i++)
                        {
                            cspvu_mid = cspvu_mid + horizontalRank[i] * i;
                            tdec = tdec + horizontalRank[i];
                        }
                        cspvu_mid = cspvu_mid / tdec;

                        double cspvu_same = 0;
                        tdec = 0;

                        for (int i = listpn.Last().Item1; i < horizontalDataSize; i++)
                        {
                            cspvu_same = cspvu_same + horizontalRank[i] * i;
                            tdec = tdec + horizontalRank[i];
                        }
                        cspvu_same = cspvu_same / tdec;
                        double csp_om3 = verticalZeroPositon - cspvu_same * verticalOnePixelDelta;
                        double csp_om0 = verticalZeroPositon - cspvu_mid * verticalOnePixelDelta;

                        // Tuning OMA is top minus bottom value and its ER uses bottom over top:
                        // 100 over 1000 with no correction gives 10 dB. With no extremes both are
                        // NaN and the display regions stay empty.
                        tuningOma = csp_om0 - csp_om3;
                        tuningExtinctionRatio = -10 * Math.Log10(csp_om3 / csp_om0 - ERcorrection);

                        lowerLevelArea = new Rectangle(pxcross2, listpn.Last().Item1, Spreadrangecal, horizontalDataSize - listpn.Last().Item1);
                        upper = new Rectangle(pxcross2, 0, Spreadrangecal, listpn.First().Item1);
                    }
                    else
                    {
                        tuningOma = double.NaN;
                        tuningExtinctionRatio = double.NaN;
                    }

                }

                // When neither the levels nor P3/P0 supplied outer values, the tuning values are
                // used and the level 0 and level 3 display windows become the tuning regions.
                if (outerFromOma == false)
                {
                    outerOma = tuningOma;
                    outerExtinctionRatio = tuningExtinctionRatio;
                    measurementArea.rectPAM4Levels[0] = lowerLevelArea;
                    measurementArea.rectPAM4Levels[3] = upper;
                }

                items[MeasurementItemType.OuterOMAuW].Current = outerOma;
                if (model.Data[channel].IsOptical)
                {
                    // Divided by 1000 before the log as for the NRZ OMA: 500 gives -3.01 dBm.
                    // Non-optical channels get NaN for all four items.
                    items[MeasurementItemType.OuterOMAdBm].Current = 10 * Math.Log10(outerOma / 1000);
                    items[MeasurementItemType.OuterExtinctionRatio].Current = outerExtinctionRatio;
                    items[MeasurementItemType.TuningOER].Current = tuningExtinctionRatio;
                    items[MeasurementItemType.RINOMA].Current = rinOma;
                }
                else
                {
                    items[MeasurementItemType.OuterOMAdBm].Current = double.NaN;
                    items[MeasurementItemType.OuterExtinctionRatio].Current = double.NaN;
                    items[MeasurementItemType.TuningOER].Current = double.NaN;
                    items[MeasurementItemType.RINOMA].Current = double.NaN;
                }

                if (!double.IsNaN(items[MeasurementItemType.OuterOMAuW].Current))
                {
                    // Time per transition-measurement sample: 1.0E+12 / DataRate / 1000 divided by
                    // the averaging SamplePerUI; each edge's sample count times this gives its
                    // time. DataRate 50,000,000 with 32 samples per UI gives 20 / 32 = 0.625.
                    double oneui = 1.0E+12 / (model.Data.DataRate) / 1000 / model.Data[channel].AveragingInterpolatePhaseFactor.SamplePerUI;
                    double riseTransision = model.Result[channel][equalizer].TransitionTime.RiseTime.IndexLength * oneui;
                    double fallTransisiom = model.Result[channel][equalizer].TransitionTime.FallTime.IndexLength * oneui;
                    // Marker rows at the average plus and minus 30% of outer OMA: top 1000,
                    // average 500, OMA 800 and 5 per row give rows 52 (staticY1, upper) and 148
                    // (staticY2, lower).
                    double staticY1 = (verticalZeroPositon - (average + items[MeasurementItemType.OuterOMAuW].Current * 0.30)) / verticalOnePixelDelta;
                    double staticY2 = (verticalZeroPositon - (average - items[MeasurementItemType.OuterOMAuW].Current * 0.30)) / verticalOnePixelDelta;

                    if (model.Result[channel][equalizer].TransitionTime.RiseTime.Valid && riseTransision > 0)
                    {
                        double staticX = pam4CrossOffset;  // Measurement position of Transition Time meas
                        // Rise markers straddle the crossing by half the transition in columns,
                        // each shifted left by 10% of a UI so the 20%-UI-wide marker is centred
                        // there. A left end before column 0 moves the centre one UI right; a right
                        // marker that would pass the map's right edge moves it one UI left.
                        double riseOffsetLeft = -(riseTransision / horizontalOnePixelDelta / 2) - (samplesPerUI * 0.1);
                        double riseOffsetRight = (riseTransision / horizontalOnePixelDelta / 2) - (samplesPerUI * 0.1);

                        if ((int)(staticX + riseOffsetLeft) < 0)
                        {
                            staticX = staticX + samplesPerUI;
                        }
                        else if (verticalDataSize < (int)(staticX + riseOffsetRight + (samplesPerUI * 0.2)))
                        {
                            staticX = staticX - samplesPerUI;
                        }
                        int riseLeft = (int)(staticX + riseOffsetLeft);
                        int riseRight = (int)(staticX + riseOffsetRight);
                        // A rising edge goes from low to high value, so the right marker sits on
                        // the upper row and the left one on the lower row.
                        measurementArea.rectTrantisionTimeRise[0] = new Rectangle(riseRight, (int)staticY1, (int)(samplesPerUI * 0.2), 1);
                        measurementArea.rectTrantisionTimeRise[1] = new Rectangle(riseLeft, (int)staticY2, (int)(samplesPerUI * 0.2), 1);
                        items[MeasurementItemType.TransitionTime_Rise].Current = riseTransision;
                    }
                    else
                    {
                        items[MeasurementItemType.TransitionTime_Rise].Current = double.NaN;
                    }

                    if (model.Result[channel][equalizer].TransitionTime.FallTime.Valid && fallTransisiom > 0)
                    {
                        double staticX = pam4CrossOffset;
                        // Fall markers use the same placement, recomputed after any one-UI shift,
                        // but with the left marker on the upper row and the right one on the lower
                        // row.
                        int fallLeft = (int)(staticX - fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));
                        int fallRight = (int)(staticX + fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));

                        if (fallLeft < 0)
                        {
                            staticX = staticX + samplesPerUI;
                            fallLeft = (int)(staticX - fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));
                            fallRight = (int)(staticX + fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));
                        }
                        else if (verticalDataSize < fallRight + (samplesPerUI * 0.2))
                        {
                            staticX = staticX - samplesPerUI;
                            fallLeft = (int)(staticX - fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));
                            fallRight = (int)(staticX + fallTransisiom / horizontalOnePixelDelta / 2 - (samplesPerUI * 0.1));
                        }
                        measurementArea.rectTrantisionTimeFall[0] = new Rectangle(fallLeft, (int)staticY1, (int)(samplesPerUI * 0.2), 1);
                        measurementArea.rectTrantisionTimeFall[1] = new Rectangle(fallRight, (int)staticY2, (int)(samplesPerUI * 0.2), 1);
                        items[MeasurementItemType.TransitionTime_Fall].Current = fallTransisiom;
                    }
                    else
                    {
                        items[MeasurementItemType.TransitionTime_Fall].Current = double.NaN;
                    }

                    // Slowest is the larger of the two times and takes that edge's marker set; it
                    // needs at least one non-NaN time and a positive maximum.
                    if (!double.IsNaN(items[MeasurementItemType.TransitionTime_Fall].Current) || !double.IsNaN(items[MeasurementItemType.TransitionTime_Rise].Current))
                    {
                        if ((riseTransision > fallTransisiom ? riseTransision : fallTransisiom) > 0)
                        {
                            measurementArea.rectTrantisionTimeSlowest = riseTransision > fallTransisiom ? measurementArea.rectTrantisionTimeRise : measurementArea.rectTrantisionTimeFall;
                            items[MeasurementItemType.TransitionTime_Slowest].Current = riseTransision > fallTransisiom ? riseTransision : fallTransisiom;
                        }
                        else
                        {
                            items[MeasurementItemType.TransitionTime_Slowest].Current = double.NaN;
                        }
                    }
                    else
                    {
                        items[MeasurementItemType.TransitionTime_Slowest].Current = double.NaN;
                    }
                }
                else
                {
                    items[MeasurementItemType.TransitionTime_Rise].Current = double.NaN;
                    items[MeasurementItemType.TransitionTime_Fall].Current = double.NaN;
                    items[MeasurementItemType.TransitionTime_Slowest].Current = double.NaN;
                }

                // Transmitter items default to NaN; each is replaced only when its condition below
                // holds.
                items[MeasurementItemType.TransmitterOvershoot].Current = double.NaN;
                items[MeasurementItemType.TransmitterUndershoot].Current = double.NaN;
                items[MeasurementItemType.TransmitterPPeak].Current = double.NaN;
                items[MeasurementItemType.TransmitterPowerExcursion].Current = double.NaN;

                long[] verticalRawData = new long[horizontalDataSize];
                // Row histogram over the first UI of columns, used for the peak search.
                CalcFastHistogram(data, 0, 0, horizontalDataSize, samplesPerUI, WindowDirections.HorizontalWindow, verticalRawData);

                long sumFromTopAndBottom = 0;
                int minPower = 0;
                int maxPower = 0;
                // With a ratio of 0 the peaks are the first and last rows with hits. Otherwise
                // PeakPowerHitRatio percent of all hits is skipped from each end: with 10000 hits
                // and a ratio of 1, minPower is the row before the one where the count from the
                // top first exceeds 100, and maxPower the row after the one where the count from
                // the bottom does.
                if (model.Data.PeakPowerHitRatio == 0)
                {
                    minPower = Array.FindIndex(verticalRawData, delegate (long value) { return value != 0; });
                    maxPower = Array.FindLastIndex(verticalRawData, delegate (long value) { return value != 0; });
                }
                else
                {
                    long totalHit = (long)(verticalRawData.Sum() * model.Data.PeakPowerHitRatio / 100);
                    for (int i = 0; i < horizontalDataSize; i++)
                    {
                        sumFromTopAndBottom += verticalRawData[i];
                        if (totalHit < sumFromTopAndBottom)
                        {
                            minPower = i - 1;
                            break;
                        }
                    }

                    sumFromTopAndBottom = 0;
                    for (int i = horizontalDataSize - 1; i >= 0; i--)
                    {
                        sumFromTopAndBottom += verticalRawData[i];
                        if (totalHit < sumFromTopAndBottom)
                        {
                            maxPower = i + 1;
                            break;
                        }
                    }
                }

                // Extracting the ONE level
                double minimumPowerDbmTopPixel = verticalZeroPositon - minPower * verticalOnePixelDelta;
                // minPower is the top row and maxPower the bottom row, so minimumPowerDbmTopPixel
                // holds the highest value reached and maximumPowerDbmTopPixel the lowest.
                double maximumPowerDbmTopPixel = verticalZeroPositon - maxPower * verticalOnePixelDelta;

                // ---------------Picture drawing---------------
                measurementArea.rectPAM4Peaks[1] = new Rectangle(0, minPower, verticalDataSize, 1);


                // Extracting the ZERO level pixels 
                if (!double.IsNaN(items[MeasurementItemType.OuterOMAuW].Current))
                {
                    // Overshoot and undershoot use level 3 and level 0 from the same source as the
                    // outer OMA, as a percentage of it: level 3 at 900, a top peak at 950 and OMA
                    // 800 give 6.25%. Only positive results replace the NaN default, and the
                    // undershoot marker is set only then.
                    double l3;
                    double l0;
                    if (model.Data.SamplingMode == SamplingMode.Eye)
                    {
                        l3 = items[MeasurementItemType.Level3].Current;
                        l0 = items[MeasurementItemType.Level0].Current;
                    }
                    else
                    {
                        model.Result[channel][equalizer].PAM4_OMA.SwitchSourceVersion(model.Data.UseOldP0_P3 ? 1 : 2); // 旧P0P3算出方法を指示する
                        l3 = model.Result[channel][equalizer].PAM4_OMA.P3;
                        l0 = model.Result[channel][equalizer].PAM4_OMA.P0;
                    }

                    double overShoot = (minimumPowerDbmTopPixel - l3) / items[MeasurementItemType.OuterOMAuW].Current * 100;
                    if (overShoot > 0)
                    {
                        items[MeasurementItemType.TransmitterOvershoot].Current = overShoot;
                    }

                    // 0Level位置から最小値を減ずる
                    double underShoot = (l0 - maximumPowerDbmTopPixel) / items[MeasurementItemType.OuterOMAuW].Current * 100;
                    if (underShoot > 0)
                    {
                        items[MeasurementItemType.TransmitterUndershoot].Current = underShoot;
                        measurementArea.rectPAM4Peaks[0] = new Rectangle(0, maxPower, verticalDataSize, 1);
                    }
                }

                if (model.Data[channel].IsOptical)
                {
                    // A power excursion marker sits at the average row; the second copies
                    // whichever peak marker lies farther from the average.
                    int powerExcursionTop = (int)((verticalZeroPositon - average) / verticalOnePixelDelta);
                    measurementArea.rectTransmitterPowerExcursion[0] = new Rectangle(0, powerExcursionTop, verticalDataSize, 1);
                    measurementArea.rectTransmitterPowerExcursion[1] = minimumPowerDbmTopPixel - average > average - maximumPowerDbmTopPixel ? measurementArea.rectPAM4Peaks[1] : measurementArea.rectPAM4Peaks[0];

                    // Peak power and excursion need the top value above the bottom one; both are
                    // 10 * log10 of the value difference, or of the larger deviation from the
                    // average, divided by 1000.
                    if (maximumPowerDbmTopPixel < minimumPowerDbmTopPixel && minimumPowerDbmTopPixel != maximumPowerDbmTopPixel)
                    {
                        items[MeasurementItemType.TransmitterPPeak].Current = 10 * Math.Log10((minimumPowerDbmTopPixel - maximumPowerDbmTopPixel) / 1000);
                        items[MeasurementItemType.TransmitterPowerExcursion].Current = 10 * Math.Log10(Math.Max(minimumPowerDbmTopPixel - average, average - maximumPowerDbmTopPixel) / 1000);
                    }
                }

                // Reports whether the PAM4 level search failed, true meaning not converged; the
                // other PAM4 results do not affect it.
                return isImplementedACTest;
            }
        }
    }
}
