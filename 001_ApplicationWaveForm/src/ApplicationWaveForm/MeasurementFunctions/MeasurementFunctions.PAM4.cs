/*
 * Computes TDEC/TDECQ figures from an eye diagram held as a 2-D array of pixel hit counts, and
 * fills the TDECQ and noise-margin results for each channel and equalizer. CalcTDEC divides every
 * level by the external attenuation gain and builds two smoothed histograms from narrow windows
 * left and right of the eye centre. It then steps two noise searches until both finish and turns
 * the smaller noise into a dB figure. CalculateTDECQResult resets results to NaN and runs its
 * gating checks in a fixed order. It then restores the stored previous values, or calls
 * CalculateMinimumTDECQ and keeps its output as the new previous values.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Threading;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm {
    internal static partial class MeasurementFunctions {
        /// <summary>
        /// Swaps the given filter for its base filter, then looks up that base filter's bandwidth
        /// for the given connector type.
        /// </summary>
        public static double GetBaseFilterBandwidth(FilterParameter filterParameter, OEInputConnectorType fiber) {
            FilterParameter basedFilter = new FilterParameter(ScopeChannelData.GetBasedFilter(filterParameter));
            return ScopeChannelData.GetFilterBandwidth(basedFilter, fiber);
        }

        // measureTDECQ
        internal static double CalcTDEC(CalcTDEC_Input input, AmpTimeMeasurementBounds measurementArea = null) {
            // Stays NaN, and is returned as NaN, when the OMA gate fails, when either noise search
            // ends invalid, or when the corrected noise is zero.
            double tdecq = double.NaN;
            int[,] pixelData = input.pixedData;
            double averageLevel = input.average;
            // Dimension 0 is the horizontal (time) axis and dimension 1 the vertical (level) axis,
            // so deltaY is the level step per pixel row.
            int arrayWidth = pixelData.GetLength(0);
            int arrayHeight = pixelData.GetLength(1);

            double yTop = input.YTop;
            double yRange = input.YRange;
            double deltaY = yRange / arrayHeight;
            // 4레벨당 24xUI 개 픽셀 데이터가 들어감.
            int uiPixelCount = (int)(arrayWidth / (double)input.bitScale + 0.5);
            int crossX = input.crossX;
            // Converts ceq from dB to a linear power ratio; for example 3 dB gives about 1.995.
            double ceq = Math.Pow(10, input.ceq / 10.0);
            double scopeNoise = input.scopeNoise;
            double externalAttenuationGain = input.externalAttenuationGain;

            double plainOMA = input.oma / externalAttenuationGain;
            // Both noise and OMA are divided by the same gain, so the gain cancels in the ratio;
            // the OMA must also be a number and nonzero.
            if (!double.IsNaN(plainOMA) && ((plainOMA != 0) && (scopeNoise / externalAttenuationGain) / plainOMA < OMARatioForMeasureTDECQ)) {
                // All level values are divided by the gain so that histogram levels, scope noise
                // and plainOMA share one unit.
                averageLevel /= externalAttenuationGain;
                // Holds the gain-corrected average, which later sets the DDJ correction.
                double vAverage = averageLevel;
                yTop /= externalAttenuationGain;
                yRange /= externalAttenuationGain;
                scopeNoise /= externalAttenuationGain;
                deltaY = yRange / arrayHeight;

                double threshold = averageLevel;
                double successRate = 10;

                double successRate2 = 10;
                // 좌/우 측 히스토그램 계산.
                // 개구부가 아닌 곳에서는 적은 노이즈가 존재함.
                // 간섭도와 오버슛 영향이 줄어듬.(jitter가 어느정도 존재하더라도)
                // 히스토그램의 흐림은 고려해 보아야함.
                // TIA/AMP에 노이즈가 없을 경우, 계산 결과가 상당히 작게 나옴.
                double uiRatio = 0.2;
                double areaUIRatio2 = 0.04;

                // Each window is 4% of a UI wide, truncated; 240 pixels per UI gives 9 pixels (9.6
                // truncated).
                int areaXWidth = (int)(uiPixelCount * areaUIRatio2);
                int areaYSize = arrayHeight;

                // Left window sits 0.38 UI after the crossing (eye centre minus 0.1 UI minus half
                // a window width); crossX 100 with 240 pixels per UI gives 191. Positions past the
                // array width wrap back by one width.
                int startX = (int)(crossX + uiPixelCount * (0.5 - uiRatio / 2.0 - areaUIRatio2 / 2.0));
                int startY = 0;
                if (startX > arrayWidth) {
                    startX -= arrayWidth;
                }

                if (measurementArea != null) {
                    // measurementArea is optional here and only records the window rectangles; it
                    // does not affect the result.
                    measurementArea.rectTDECEyeOpening[0] = new Rectangle(startX, startY, areaXWidth, areaYSize);
                }

                double[] leftHistogramY;
                // Returns a horizontal value and, through the out array, one smoothed count per
                // row of the window; 1e-07 is passed as the threshold argument.
                double leftHistogramX = CreateSmoothHorizontalHistogram_Threshold(pixelData, startX, startY,
                    areaYSize, areaXWidth, 1e-07, out leftHistogramY);

                // Right window starts 0.58 UI after the crossing; the same example gives 100 +
                // 139.2, which truncates to 239.
                startX = (int)(crossX + uiPixelCount * (0.5 + uiRatio / 2.0 - areaUIRatio2 / 2.0));
                startY = 0;
                if (startX > arrayWidth) {
                    startX -= arrayWidth;
                }

                if (measurementArea != null) {
                    measurementArea.rectTDECEyeOpening[1] = new Rectangle(startX, startY, areaXWidth, areaYSize);
                }

                double[] rightHistogramY;
                double rightHistogramX = CreateSmoothHorizontalHistogram_Threshold(pixelData, startX, startY,
                    areaYSize, areaXWidth, 1e-07, out rightHistogramY);

                // Maps each row to a level: row 0 is yTop and each row below is one deltaY lower,
                // so yTop 1.0 and deltaY 0.01 give 0.9 at row 10.
                double[] valuesY = new double[areaYSize];
                for (int i = 0; i < areaYSize; i++) {
                    valuesY[i] = yTop - (i * deltaY);
                }

                // Both calculators share the level axis and ceq but each gets its own histogram;
                // both decide at the gain-corrected average level.
                ITDECQMeasureSERCalculator leftCalculator = new SingleHistogramMeasureSERCalculator(valuesY, ceq, leftHistogramX, leftHistogramY, false);
                ITDECQMeasureSERCalculator rightCalculator = new SingleHistogramMeasureSERCalculator(valuesY, ceq, rightHistogramX, rightHistogramY, false);

                leftCalculator.Threshold = threshold;
                rightCalculator.Threshold = threshold;

                // 일정 오차 이내로 정확성.
                ITDECQNoiseCalculator leftNoiseCalculator = new SimpleTDECQNoiseCalculator(successRate, 0.05 / 1000);
                ITDECQNoiseCalculator rightNoiseCalculator = new SimpleTDECQNoiseCalculator(successRate2, 0.05 / 1000);

                // Alternates one step on each side until both searches report done; an invalid
                // result on either side ends the loop, and the later check then leaves tdecq as
                // NaN.
                while (!leftNoiseCalculator.IsDone || !rightNoiseCalculator.IsDone) {
                    CalculateNRZTDECNoise(leftCalculator, leftNoiseCalculator);
                    if (leftNoiseCalculator.Result_Invalid) {
                        break;
                    }
                    CalculateNRZTDECNoise(rightCalculator, rightNoiseCalculator);
                    if (rightNoiseCalculator.Result_Invalid) {
                        break;
                    }
                }

                // TDEC 결과에 적용되는 upper level 보정값은
                // upper(+), level(1)의 경우 DDJ 0.035 UI
                // lower, level(0)의 경우 DDJ 0.035 UI
                // upper(+), lower level(-)인 두 곳에 DDJ 0.035 UI
                double ddj = 0.0175 * vAverage;
                if (!(leftNoiseCalculator.Result_Invalid || rightNoiseCalculator.Result_Invalid)) {
                    double selected = Math.Min(leftNoiseCalculator.Noise, rightNoiseCalculator.Noise);
                    // Squares the scope noise but keeps its sign, so a negative scope noise is
                    // removed in quadrature instead of added.
                    double mulScopeNoise = (scopeNoise >= 0 ? scopeNoise * scopeNoise : -scopeNoise * scopeNoise);
                    // Quadrature sum; for example selected 0.03, scope noise 0.01 and ddj 0.005
                    // give sqrt(0.0009 + 0.0001 - 0.000025), about 0.0312. A negative sum makes
                    // Math.Sqrt return NaN, which then flows into the result.
                    double noise = Math.Sqrt((selected * selected) + mulScopeNoise - (ddj * ddj));
                    // RNP * 0.96 (ISI 보정 후 RSS RNP)
                    double calculatedNoise = 0.96 * noise;
                    if (calculatedNoise != 0) {
                        // For example OMA 0.5 and corrected noise 0.03 give 0.25 / 0.116718, about
                        // 2.142, which is about 3.31 dB.
                        tdecq = 10.0 * Math.Log10((plainOMA / 2.0) * (1.0 / (3.8906 * calculatedNoise)));
                    }
                }
            }

            return tdecq;
        }

        internal static void CalculateTDECQResult(ScopeModel model, Channel channel,
            ReferenceEqualizer equalizer, AmpTimeMeasurementBounds measurementArea,
            CancellationToken token, TDECQCalculationState TDECQState, bool isQuestionableEye) {
            // Every read and write below goes through this one list for the given channel and
            // equalizer.
            ScopeMeasurementResultItemList resultList = model.Result[channel][equalizer].Items;

            // All TDECQ and noise-margin items start as NaN, so every early return below leaves
            // them NaN.
            resultList[MeasurementItemType.TDECQ].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_LowerRight].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_LowerLeft].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_MiddleRight].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_MiddleLeft].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_UpperRight].Current = double.NaN;
            resultList[MeasurementItemType.PartialTDECQ_UpperLeft].Current = double.NaN;
            resultList[MeasurementItemType.NoiseMargin].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_LowerLeft].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_LowerRight].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_MiddleLeft].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_MiddleRight].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_UpperLeft].Current = double.NaN;
            resultList[MeasurementItemType.PartialNoiseMargin_UpperRight].Current = double.NaN;

            // Only the Previous state keeps the stored previous values; every other state clears
            // them before the gating checks run.
            if (TDECQState != TDECQCalculationState.Previous) {
                model.Result[channel][equalizer].ClearPreviousTDECQ();
            }
            // Gates run in this order: no data, questionable eye, symbol lost, then OMA; each sets
            // its own reason and returns.
            if (!model.Result[channel].Exists) {
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.None;
                return;
            }


            if (isQuestionableEye) {
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.FailedPAM4;
                return;
            }
            if (TDECQState == TDECQCalculationState.SymbolLost) {
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.SymbolLost;
                return;
            }

            FilterParameter filter = new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth);
            // Math.Max keeps the loop count at one or more when AverageLoopCount is zero.
            double scopeNoise = model.Data[channel].GetScopeNoiseWithFilters(filter, model, equalizer, Math.Max(model.Result[channel].AverageLoopCount, 1));
            //TDECQ 계산시는 Tap*1.2 Noise를 빼지 않은 상태의 ScopeNoise로 OMA 업데이트 후 비교한다.
            scopeNoise /= model.Data[channel].ExternalAttenuationGain;

            double gain = model.Data[channel].ExternalAttenuationGain;
            double plainOMA = resultList[MeasurementItemType.OuterOMAuW].Current / gain;

            // The negated comparison also fails the gate when the ratio is NaN.
            if (double.IsNaN(plainOMA) || plainOMA == 0 || !(scopeNoise / plainOMA < OMARatioForMeasureTDECQ)) {
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.FailedOMA;
                return;
            }

            // Restores the stored values without recomputing. Partial indices 0–2 are lower,
            // middle and upper on the left, and 3–5 the same on the right. measurementArea is
            // dereferenced here and on the success path, so it must not be null for them.
            if (TDECQState == TDECQCalculationState.Previous) {
                resultList[MeasurementItemType.TDECQ].Current = model.Result[channel][equalizer].PreviousTDECQ;
                resultList[MeasurementItemType.PartialTDECQ_LowerLeft].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[0];
                resultList[MeasurementItemType.PartialTDECQ_MiddleLeft].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[1];
                resultList[MeasurementItemType.PartialTDECQ_UpperLeft].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[2];
                resultList[MeasurementItemType.PartialTDECQ_LowerRight].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[3];
                resultList[MeasurementItemType.PartialTDECQ_MiddleRight].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[4];
                resultList[MeasurementItemType.PartialTDECQ_UpperRight].Current = model.Result[channel][equalizer].PreviousPartialTDECQ[5];
                resultList[MeasurementItemType.NoiseMargin].Current = model.Result[channel][equalizer].PreviousNoiseMargin;
                resultList[MeasurementItemType.PartialNoiseMargin_LowerLeft].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[0];
                resultList[MeasurementItemType.PartialNoiseMargin_MiddleLeft].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[1];
                resultList[MeasurementItemType.PartialNoiseMargin_UpperLeft].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[2];
                resultList[MeasurementItemType.PartialNoiseMargin_LowerRight].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[3];
                resultList[MeasurementItemType.PartialNoiseMargin_MiddleRight].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[4];
                resultList[MeasurementItemType.PartialNoiseMargin_UpperRight].Current = model.Result[channel][equalizer].PreviousPartialNoiseMargin[5];
                measurementArea.rectPAM4TDECQXRange = model.Result[channel][equalizer].PreviousTDECQXRange;
                measurementArea.rectPAM4TDECQThreshold = model.Result[channel][equalizer].PreviousTDECQThreshold;
                return;
            }

            // Returns with all items still NaN and without setting a new reason.
            if (model.Data[channel].SamplingOnceTapCalculating && model.Data[channel].TapCalculateReason == 0) {
                // 최초 Average 계산전까지는 TDECQ Measure는 동작하지 않는다.
                return;
            }

            // Passes a 0.04 UI window ratio and half of the model's histogram spacing as the
            // horizontal ratio.
            double uiRatio = 0.04;
            double xRatio = model.Data.HistogramSpacing / 2.0;
            TDECQResult tdecqAndNoiseMargin = CalculateMinimumTDECQ(model, channel, equalizer, token, uiRatio, xRatio, resultList, true);

            // A null result or the NotMeasureTDECQ marker counts as failure; on success the values
            // are also kept as previous values for later Previous requests.
            if (tdecqAndNoiseMargin != null && tdecqAndNoiseMargin.TDECQ != NotMeasureTDECQ) {
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.Success;
                resultList[MeasurementItemType.TDECQ].Current = tdecqAndNoiseMargin.TDECQ;
                resultList[MeasurementItemType.NoiseMargin].Current = tdecqAndNoiseMargin.NoiseMargin;
                measurementArea.rectPAM4TDECQXRange = tdecqAndNoiseMargin.XRange;
                measurementArea.rectPAM4TDECQThreshold = tdecqAndNoiseMargin.Threshold;

                model.Result[channel][equalizer].PreviousTDECQ = tdecqAndNoiseMargin.TDECQ;
                model.Result[channel][equalizer].PreviousNoiseMargin = tdecqAndNoiseMargin.NoiseMargin;
                model.Result[channel][equalizer].PreviousTDECQXRange = tdecqAndNoiseMargin.XRange;
                model.Result[channel][equalizer].PreviousTDECQThreshold = tdecqAndNoiseMargin.Threshold;
            } else {
                // On failure the reason is FailedSER and both headline items stay NaN.
                model.Result[channel][equalizer].TDECQResultReason = TDECQResultState.FailedSER;
                resultList[MeasurementItemType.TDECQ].Current = double.NaN;
                resultList[MeasurementItemType.NoiseMargin].Current = double.NaN;
            }
        }
    }
}
