/*
 * Measures eye-diagram waveforms per channel and pushes the results to the view.
 * DoMeasurementAmplitudeTime computes amplitude/time items for the equalizer-off result, and for
 * equalizer-on too when any equalizer is measured, then refreshes their display values and runs
 * the jitter histogram step. DoMeasurementHistogram and DoMeasurementMaskTest each run only when
 * their own setting is on and the channel has a result. DoMeasurementUpdateView then redraws the
 * areas that the current result type selects. In pulse mode, CalculateAmplitudeTime_PulseMode
 * reads the sampled pixel grid directly: it finds the bias row, locks onto the bit grid, and for
 * PAM4 finds the four levels and their linearity. Average power comes either from the sampling
 * data or from the power monitor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        //---------- Types for arithmetic processing ----------
        internal static void DoMeasurementAmplitudeTime(ScopePresenter presenter, Scope.Channel channel, CancellationToken token)
        {
            // Measures the off and on equalizer cases in parallel, stores their areas and
            // questionable flags, then refreshes display values. The stored TDECQ state is reset
            // only after results are stored.
            var measurementFunc = new Action(() =>
            {
                var data = presenter.Model.Data;
                var isEnableReqEq = data.IsMeasureAnyEqualizer(channel);
                // TDECQ state is captured before any work, because the shared state is overwritten
                // with Previous further down while updateUIFunc still needs the value seen at the
                // start.
                var TDECQState = presenter.Model.Result[channel].TDECQCalculationState;

                Scope.MeasurementItemType[] targetItemTypes;
                // An NRZ signal measured while the settings select PAM4 gets the Ceq item added on
                // top of the usual NRZ list. Otherwise the NRZ list is used as is, and a PAM4
                // signal uses the fixed PAM4 list.
                if (data[channel].SignalType.IsNRZ())
                {
                    if (presenter.Model.Data.IsSettingSignalTypePAM4())
                    {
                        // A new list is built so that the shared NRZ item array on the model is
                        // not changed when Ceq is appended.
                        var temp = new List<Scope.MeasurementItemType>(presenter.Model.NRZAmplitudeTimeItems.Length + 1);
                        temp.AddRange(presenter.Model.NRZAmplitudeTimeItems);
                        temp.Add(Scope.MeasurementItemType.Ceq);
                        targetItemTypes = temp.ToArray();
                    }
                    else
                    {
                        targetItemTypes = presenter.Model.NRZAmplitudeTimeItems;
                    }
                }
                else
                {
                    targetItemTypes = Scope.PAM4AmplitudeTimeItems;
                }

                // One slot per reference equalizer. Each parallel run writes only the slot given
                // by its own equalizer value, so the two runs never write the same element.
                var measurementAreas = new AmpTimeMeasurementBounds[Scope.ReferenceEqualizerArray.Length];
                var isQuestionableEyes = new bool[Scope.ReferenceEqualizerArray.Length];

                // Measures a single equalizer case, passed in boxed as the task state. Pulse mode
                // skips TDECQ. Sampling mode computes amplitude/time first, then TDECQ using that
                // run's area and questionable flag.
                var Ampli_TimeFunc = new Action<object>((state) =>
                {
                    var refereqEqualizer = (Scope.ReferenceEqualizer)state;
                    var measurementArea = new AmpTimeMeasurementBounds();

                    bool isQuestionableEye;
                    if (data.SamplingMode.IsPulseMode())
                    {
                        isQuestionableEye = CalculateAmplitudeTime_PulseMode(presenter.Model,
                            channel, refereqEqualizer, measurementArea);
                    }
                    else
                    {
                        isQuestionableEye = CalculateAmplitudeTime(presenter.Model, channel,
                            refereqEqualizer, measurementArea);

                        if (token.IsCancellationRequested)
                            return;

                        CalculateTDECQResult(presenter.Model, channel, refereqEqualizer,
                            measurementArea, token, TDECQState, isQuestionableEye);
                    }

                    // Results are written to the shared arrays only when not cancelled, so a
                    // cancelled run leaves its slot at its default.
                    if (token.IsCancellationRequested)
                        return;

                    measurementAreas[(int)refereqEqualizer] = measurementArea;
                    isQuestionableEyes[(int)refereqEqualizer] = isQuestionableEye;
                });

                // Refreshes the display values of each target item for one equalizer.
                // TDECQ-related and receiver-sensitivity items follow the captured TDECQ state:
                // SymbolLost clears them, CalculationRequired updates normally, and Previous or
                // any other state calls UpdateDispResult(false).
                var updateUIFunc = new Action<object>((state) =>
                {
                    var refereqEqualizer = (Scope.ReferenceEqualizer)state;
                    var items = presenter.Model.Result[channel][refereqEqualizer].Items;

                    foreach (var itemType in targetItemTypes)
                    {
                        var item = items[itemType];
                        if (itemType == Scope.MeasurementItemType.TDECQ ||
                            itemType.IsTDECQItem() || itemType.IsReceiverSensitivityItem())
                        {
                            switch (TDECQState)
                            {
                                case Scope.TDECQCalculationState.SymbolLost: item.Clear(); break;
                                case Scope.TDECQCalculationState.CalculationRequired: item.UpdateDispResult(); break;
                                case Scope.TDECQCalculationState.Previous:
                                default: item.UpdateDispResult(false); break;
                            }
                        }
                        else
                        {
                            item.UpdateDispResult();
                        }
                    }
                });

                if (token.IsCancellationRequested)
                    return;

                Task eqOnTask = null;
                // The equalizer-on case runs on a pool task while the off case runs on this
                // thread. eqOnTask stays null when no equalizer is measured.
                if (isEnableReqEq)
                    eqOnTask = Task.Factory.StartNew(Ampli_TimeFunc, Scope.ReferenceEqualizer.On);

                Ampli_TimeFunc(Scope.ReferenceEqualizer.Off);

                // Both runs must finish before results are read back from the shared arrays.
                if (eqOnTask.IsTaskRunning())
                    eqOnTask.Wait();

                if (token.IsCancellationRequested)
                    return;

                var dataStatus = presenter.Model.Data.EventStatusHistory;
                // A free-running acquisition or a wrong trigger setting recorded in the event
                // history marks every equalizer's eye as questionable, whatever the calculation
                // returned.
                if (dataStatus.HasFlag(Scope.EventBits.FreeRunning) ||
                    dataStatus.HasFlag(Scope.EventBits.TriggerSettingWrong))
                {
                    foreach (var refereqEqualizer in Scope.ReferenceEqualizerArray)
                        isQuestionableEyes[(int)refereqEqualizer] = true;
                }

                // Slot 0 is read for Off and slot 1 for On, matching the indices the parallel runs
                // wrote through their cast equalizer values.
                presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].IsQuestionableEye = isQuestionableEyes[0];
                presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Areas = measurementAreas[0];
                if (isEnableReqEq)
                {
                    presenter.Model.Result[channel][Scope.ReferenceEqualizer.On].IsQuestionableEye = isQuestionableEyes[1];
                    presenter.Model.Result[channel][Scope.ReferenceEqualizer.On].Areas = measurementAreas[1];
                }

                // Once results are stored, the TDECQ state goes back to Previous, so the next pass
                // reuses the last TDECQ unless something asks for a new calculation.
                presenter.Model.Result[channel].TDECQCalculationState = Scope.TDECQCalculationState.Previous;

                // Display refresh uses the same split as the calculation: On runs as a task, Off
                // runs here, and both are joined before the RINOMA step.
                if (isEnableReqEq)
                    eqOnTask = Task.Factory.StartNew(updateUIFunc, Scope.ReferenceEqualizer.On);

                updateUIFunc(Scope.ReferenceEqualizer.Off);

                if (eqOnTask.IsTaskRunning())
                    eqOnTask.Wait();

                // RINOMA is computed only for equalizer-off. The on result takes a copy of it when
                // it is valid and is cleared otherwise, so both views agree.
                if (isEnableReqEq)
                {
                    var item_off = presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items[Scope.MeasurementItemType.RINOMA];
                    var item_on = presenter.Model.Result[channel][Scope.ReferenceEqualizer.On].Items[Scope.MeasurementItemType.RINOMA];
                    if (item_off.IsValueEnable)
                    {
                        item_off.CopyTo(item_on);
                    }
                    else
                    {
                        item_on.Clear();
                    }
                }
            });

            // Builds the peak-to-peak jitter and eye-opening results from the channel histogram,
            // then updates the jitter graph. Only equalizer-off items are refreshed here.
            var jitterHistogramFunc = new Action(() =>
            {
                // === Peak to Peak Jitter/Eye Opening measuremnt ======================================
                CalcHistogram(presenter, channel);

                presenter.Model.Data.JitterGraphManager.CalculateChannelGraphResult(channel);
                
                var histogramMesuapItems = Scope.JitterHistogramInnerItems;

                var items = presenter.Model.Result[channel][Scope.ReferenceEqualizer.Off].Items;
                foreach (var itemType in histogramMesuapItems)
                    items[itemType].UpdateDispResult();

                ChangeTJEyeOpeningResult(Scope.MeasurementItemType.TJ, items, presenter);
                ChangeTJEyeOpeningResult(Scope.MeasurementItemType.EyeOpening, items, presenter);
                
                // The graph update request is cleared only after the new graph result and item
                // values are in place.
                presenter.Model.Data[channel].JitterGraphUpdateRequest = false;
            });

            // Nothing is measured when amplitude/time display is off or the channel has no result.
            if (presenter.Model.Data.AmplitudeTimeDisplayResult == false)
                return;

            if (presenter.Model.Result[channel].Exists == false)
                return;

            //AmplitudeTime
            // === Amplitude and Time measuremnt =======================================================
            if (presenter.Model.Data.PatternSearchEnable == false ||
                presenter.Model.Data.AdvancedJitterAmpTimeEnable)
            {
                // Amplitude/time is skipped while pattern search is on, unless advanced jitter
                // amplitude/time is enabled. The jitter step below does not depend on this gate.
                measurementFunc();
            }

            if (token.IsCancellationRequested)
                return;

            // === Peak to Peak Jitter/Eye Opening measuremnt ======================================
            if (presenter.Model[channel].CanCalculateJitterHistogram)
            {
                jitterHistogramFunc();
            }
 
        }
        /// <summary>
        /// Computes voltage histogram results, only for the channel chosen as the inner histogram
        /// channel. Equalizer-on results are added when any equalizer is measured on that channel.
        /// </summary>
        internal static void DoMeasurementHistogram(ScopePresenter presenter, Scope.Channel channel)
        {
            if (presenter.Model.Data.HistogramDisplayResult == false)
                return;

            if (presenter.Model.Result[channel].Exists == false)
                return;

            // === Voltage Histogram measuremnt ================================================
            if (channel == presenter.Model.Data.InnerHistogramChannel)
            {
                CalculateHistogramResults(presenter, channel, Scope.ReferenceEqualizer.Off);
                if (presenter.Model.Data.IsMeasureAnyEqualizer(channel))
                {
                    CalculateHistogramResults(presenter, channel, Scope.ReferenceEqualizer.On);
                }
            }
        }
        /// <summary>
        /// Runs the mask test on the pixel data of whichever equalizer waveform is displayed for
        /// the channel. Real-time view mode applies only while the channel is running with the
        /// continuous margin test type.
        /// </summary>
        internal static void DoMeasurementMaskTest(ScopePresenter presenter, Scope.Channel channel)
        {
            if (presenter.Model.Data[channel].MaskTestEnabled == false)
                return;

            if (presenter.Model.Result[channel].Exists == false)
                return;

            // === Mask Test measurement ===============================================
            bool realTimeViewMode = (presenter.Model[channel].Running &&
                presenter.Model.Data.MaskMarginTestType == Scope.MaskMarginTestType.Continuous);

            // A true return from the mask calculation asks the model to redraw the ground bitmap.
            if(CalculateMaskTestResults(presenter, channel, presenter.Model.Result[channel][presenter.Model[channel].DisplayEqualizerWaveform].SamplingPixelData, realTimeViewMode))
            {
                presenter.Model.SetRedrawGNDBitmapRequest();
            }
        }
        /// <summary>
        /// Redraws the result panels for the current result type. The combined types draw
        /// amplitude/time first and then their second panel. The information area is refreshed only
        /// at the Disp32 result-area size.
        /// </summary>
        internal static void DoMeasurementUpdateView(ScopePresenter presenter)
        {
            //---------- View update presentation ----------
            switch (presenter.Model.Data.CurrentResultType)
            {
                case Scope.MeasurementType.AmplitudeTime:
                    DoUpdateAmpTime(presenter.ScopeMainView, presenter);
                    break;
                case Scope.MeasurementType.AmplitudeTimeHistogram:
                    DoUpdateAmpTime(presenter.ScopeMainView, presenter);
                    DoUpdateHistogram(presenter.ScopeMainView, presenter.Model);
                    break;
                case Scope.MeasurementType.AmplitudeTimeMaskTest:
                    DoUpdateAmpTime(presenter.ScopeMainView, presenter);
                    DoUpdateMaskTest(presenter.ScopeMainView, presenter.Model);
                    break;
                case Scope.MeasurementType.AmplitudeTimeMaskTestAll:
                    DoUpdateAmpTime(presenter.ScopeMainView, presenter);
                    DoUpdateMaskTestAll(presenter.ScopeMainView, presenter.Model);
                    break;
                case Scope.MeasurementType.Histogram: DoUpdateHistogram(presenter.ScopeMainView, presenter.Model); break;
                case Scope.MeasurementType.MaskTest: DoUpdateMaskTest(presenter.ScopeMainView, presenter.Model); break;
                case Scope.MeasurementType.MaskTestAll: DoUpdateMaskTestAll(presenter.ScopeMainView, presenter.Model); break;
                case Scope.MeasurementType.Marker: DoUpdateMarker(presenter.ScopeMainView, presenter.Model); break;
            }

            if (presenter.Model.Data.ResultAreaSizeSelect == Scope.ResultAreaSizeType.Disp32)
                DoUpdateInformation(presenter.ScopeMainView, presenter.Model.Information);
        }

        //---------- Amp, Time ----------
        internal static bool CalculateAmplitudeTime_PulseMode(ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer, AmpTimeMeasurementBounds measurementArea)
        {
            var pixInfo = model.Result[channel][equalizer].SamplingPixelData;
            var items = model.Result[channel][equalizer].Items;

            var xPixLen = pixInfo.GetLength(0);
            var yPixLen = pixInfo.GetLength(1);

            double yGain;
            double yOffset;
            // Channel A with channel math on uses the math scale and offset instead of the
            // channel's own scale.
            if (channel == Scope.Channel.A && model.Data.ChannelMathEnabled)
            {
                yGain = ScopeCalculator.ConvertFromUIScale(model.ChannelMathScale);
                yOffset = model.ChannelMathOffset * 1000.0;
            }
            else
            {
                yGain = model.Data[channel].Scale / 1000.0; // Unit [V] -> Display unit [mV] -> Internal unit[V]
                yOffset = model.Data[channel].ScaleOffset;    // If there's amp offset, you should set this factor or it'll be a bias. Mind that this one's not the ESA's offset.
            }

            // Conversion constant. Unit:[mW]. The maximum and minimum of measured data can be used on optical channel. Yet electrical channel has no room.
            double fTrueTop;
            double fRange;
            if (model.Data[channel].IsOptical)
            {
                fTrueTop = model[channel].YTop;
                fRange = model[channel].YRange;
            }
            else
            {
                // Electrical channels span ten divisions with the top five divisions above the
                // offset. For example, with yGain 0.1 and offset 0 the top is 0.5 and the range is
                // 1.0.
                fTrueTop = yGain * 5.0 + yOffset;
                fRange = yGain * 5.0 * 2;
            }
            // Value per pixel row, so row r maps to fTrueTop - r * yGain2. For example, a range of
            // 1.0 over 400 rows gives 0.0025 per row.
            var yGain2 = fRange / yPixLen;

            // Pixels per bit. For example, 1280 columns at a bit scale of 32 gives 40.
            var bit_GainX = (double)xPixLen / model.Data.BitScale;

            // Step1.Get the average bias level(fAvePixPos)
            var fAvePixPos = 0.0;

            // The mean over the whole grid is converted to a value and then back to a row. This
            // yields the bias row, clamped to 0..yPixLen.
            CalcMean(pixInfo, 0, 0, yPixLen, xPixLen, WindowDirections.HorizontalWindow, out fAvePixPos);
            fAvePixPos = fTrueTop - fAvePixPos * yGain2;

            var avePixPos = (int)((fTrueTop - fAvePixPos) / yGain2);
            if (avePixPos < 0)
            {
                avePixPos = 0;
            }
            else if (avePixPos > yPixLen)
            {
                avePixPos = yPixLen;
            }

            // --- Measurement of Average Power
            var pixBiasPoint = avePixPos;

            StoreAveragePower(model, channel, equalizer);

            // Step4.Get sync pattern(first pos, XAxisCenterOffsetPos, interval) and crossing bias(avePixPos)
            int y_first;

            int yPos = 0; // Disturbance if at all
            // The search window starts a 120th of the height above the bias row and is a 60th of
            // the height tall. It is one bit wide, and minLength is at least 1 so the scan always
            // advances.
            int yPos2 = pixBiasPoint - yPixLen / 120; // Noise stirred up for certain if the line is close to the center
            int ySize = yPixLen / 60; // Just to the threshold. If it is below -> bias.
            int minLength = (int)(bit_GainX + 0.5); // This one's close to 1000.(Of course there are cases for that. A bit easier)
            if (minLength == 0)
            {
                minLength = 1;
            }

            var fLinebiasY = 0.0; // LineBias(Y-axis) -> Mean
            var patternFound = false; // true = Pattern found

            // push X toward the positive direction -> exceed the threshold -> reset the line of bias at the point
            while (patternFound == false)
            {
                // Steps the window right one bit at a time until its mean is non-zero, which means
                // the signal crosses that band. The vertical-window mean then gives the sync
                // position. If the scan reaches the right edge without a hit, it returns false.
                CalcMean(pixInfo, yPos, yPos2, ySize, minLength, WindowDirections.HorizontalWindow, out fLinebiasY);
                if (fLinebiasY != 0)
                {
                    patternFound = true;
                    CalcMean(pixInfo, yPos, yPos2, ySize, minLength, WindowDirections.VerticalWindow, out fLinebiasY);
                }
                else
                {
                    yPos += minLength;
                }

                if (yPos + minLength >= xPixLen)
                {
                    return false; // Unsuccessful -> error analysis
                }
            }

            // Steps the sync position left by whole bits to the earliest one on screen. It is then
            // moved 0.6 bit left if that stays on screen, or 0.4 bit right otherwise, so it lands
            // the same fraction of a bit off the crossing either way.
            y_first = (int)(fLinebiasY + 0.5);

            // We're attempting to search backward the y_firstto begin with. Search crossing points
            while (y_first - minLength >= 0)
            {
                y_first -= minLength;
            }

            if (y_first - (int)(bit_GainX * 0.6) >= 0)
            {
                y_first -= (int)(bit_GainX * 0.6); // Shift to ALWays the left
            }
            else
            {
                y_first += (int)(bit_GainX * 0.4); // Shift to ALWays the right
            }


            // PAM4 only. All eight level items start as NaN, so any level that is not found below
            // stays NaN.
            if (model.Data[channel].SignalType.IsNRZ() == false)
            {
                items[Scope.MeasurementItemType.Level3].Current = double.NaN;
                items[Scope.MeasurementItemType.Level2].Current = double.NaN;
                items[Scope.MeasurementItemType.Level1].Current = double.NaN;
                items[Scope.MeasurementItemType.Level0].Current = double.NaN;

                items[Scope.MeasurementItemType.CorrectLevel3].Current = double.NaN;
                items[Scope.MeasurementItemType.CorrectLevel2].Current = double.NaN;
                items[Scope.MeasurementItemType.CorrectLevel1].Current = double.NaN;
                items[Scope.MeasurementItemType.CorrectLevel0].Current = double.NaN;

                // Maintaining the start position of the horizontal axis
                var temp = y_first;

                var aveLine2TopBias = 0.0;
                var aveLine2BtmBias = 0.0;
                // Mean hit rows of the upper half (above the bias row) and of the lower half.
                // These serve as thresholds that split each half into two levels.
                CalcMean(pixInfo, 0, 0, avePixPos, xPixLen, WindowDirections.HorizontalWindow, out aveLine2TopBias);
                CalcMean(pixInfo, 0, avePixPos, yPixLen - avePixPos, xPixLen, WindowDirections.HorizontalWindow, out aveLine2BtmBias);

                var pam4Levels = new int[(int)model.Data.BitScale];

                var minPositiveStreak = yPixLen;
                // Each bit is sampled in a window one tenth of a bit wide, starting 5% of a bit
                // before its grid position. For example, with 40 pixels per bit and y_first 24,
                // bit 1 is sampled at column 62, four columns wide.
                var minLength2 = (int)(bit_GainX * 0.1);
                if (minLength2 == 0)
                {
                    minLength2 = 1;
                }

                for (var bitIndx = 0; bitIndx < model.Data.BitScale; bitIndx++)
                {
                    var pos = (int)(y_first + bitIndx * bit_GainX - bit_GainX * 0.05); // Crossing points of the shifted sync axis(x) in 0.5clk accuracy -> Shall we shift this 10%?(-5%) 10% intervals for both x and y. Every single case
                    if (pos + minLength2 > xPixLen)
                    {
                        break;
                    }

                    var lineBiasY = 0.0;
                    CalcMean(pixInfo, pos, 0, minPositiveStreak, minLength2, WindowDirections.HorizontalWindow, out lineBiasY);

                    // Classifies each bit from the mean row of its window. A zero mean means no
                    // hits and gives -1. A row above the bias row gives 3 if above the upper-half
                    // mean, else 2. A row below gives 1 if above the lower-half mean, else 0. Bits
                    // past the right edge stay 0.
                    if (lineBiasY == 0)
                    {
                        pam4Levels[bitIndx] = -1;
                    }
                    else if (lineBiasY <= avePixPos)
                    {
                        if (lineBiasY < aveLine2TopBias)
                        {
                            pam4Levels[bitIndx] = 3;
                        }
                        else
                        {
                            pam4Levels[bitIndx] = 2;
                        }
                    }
                    else
                    {
                        if (lineBiasY < aveLine2BtmBias)
                        {
                            pam4Levels[bitIndx] = 1;
                        }
                        else
                        {
                            pam4Levels[bitIndx] = 0;
                        }
                    }
                }

                // Restore
                y_first = temp;
                //---------- PAM4 level calculation ----------
                var bitScaleLastIndex = (int)model.Data.BitScale - 1;

                //-------------------
                //Roll through all of bitScaleLastIndex Eqaulizer
                //	[] StreamCount counter OFF 
                //	[] save Max and Min
                //-------------------

                // Initialization
                var bitStreamCounter = new int[Scope.PAM4LevelArray.Length];
                var bitStreamMax = new int[Scope.PAM4LevelArray.Length];
                var levelTypes = new[] { Scope.MeasurementItemType.Level0, Scope.MeasurementItemType.Level1, Scope.MeasurementItemType.Level2, Scope.MeasurementItemType.Level3 };
                var correctedTypes = new[] { Scope.MeasurementItemType.CorrectLevel0, Scope.MeasurementItemType.CorrectLevel1, Scope.MeasurementItemType.CorrectLevel2, Scope.MeasurementItemType.CorrectLevel3 };
                // Counts runs of equal levels across adjacent bits. A bit of level L adds one to
                // L's counter and resets the others. A -1 bit leaves all counters as they are. The
                // last bit is read only as nextBitIndex.
                for (var bitIndx = 0; bitIndx < bitScaleLastIndex; bitIndx++) // "Single scan" -> count for 31 times in case of 32Gsps
                {
                    var nextBitIndex = bitIndx + 1;
                    var level = pam4Levels[bitIndx];
                    if (level >= 0) // Detect level except -1
                    {
                        for (var lvIndx = 0; lvIndx < bitStreamCounter.Length; lvIndx++)
                        {
                            if (lvIndx == level)
                            {
                                ++bitStreamCounter[lvIndx];
                            }
                            else
                            {
                                bitStreamCounter[lvIndx] = 0; // No. to restart counting is the level just got varied
                            }
                        }

                        // A level is measured again each time its longest run grows and that run
                        // ends, or at the final iteration. So each level's value comes from its
                        // longest run.
                        if (bitStreamMax[level] < bitStreamCounter[level])// Save the largest one
                        {
                            bitStreamMax[level] = bitStreamCounter[level];

                            if (pam4Levels[nextBitIndex] != level || bitIndx == bitScaleLastIndex - 1)// If the signal level got varied or at the end of the loop. Disturbance otherwise.
                            {
                                // Get the wave (about 60-70% of the longest one) -> Line Bias(of course Mean) -> Set result in Y direction. X don't
                                minLength2 = (int)(bit_GainX * bitStreamMax[level] * 0.7);

                                // then, set it to the middle.
                                var crossingShiftLevel = (int)(bitStreamMax[level] * bit_GainX * (1.0 - 0.7) / 2.0);
                                var crossingPos = (int)(y_first + (bitIndx - bitStreamMax[level] + 1) * bit_GainX) + crossingShiftLevel;

                                var fLineBias = 0.0;
                                CalcMean(pixInfo, crossingPos, 0, yPixLen, minLength2, WindowDirections.HorizontalWindow, out fLineBias);
                                // A zero mean means the window had no hits, so the level keeps its
                                // earlier value. Otherwise the mean row is converted to a value,
                                // corrected, and its window kept for drawing.
                                if (fLineBias != 0.0) //-1for error
                                {
                                    items[levelTypes[level]].Current = fTrueTop - fLineBias * yGain2; // Y direction(Average pix pos, but not Average measured ampl)
                                    items[correctedTypes[level]].Current = CalculateCorrectedLevel(items[levelTypes[level]].Current, model, channel);
                                    measurementArea.rectPAM4Levels[level] = new Rectangle(crossingPos, 0, minLength2, yPixLen);
                                }
                            }
                        }
                    }
                }

                // Same in PAM4
                var pam4LevelDiffs = new double[]
                {
                    items[Scope.MeasurementItemType.Level1].Current - items[Scope.MeasurementItemType.Level0].Current,
                    items[Scope.MeasurementItemType.Level2].Current - items[Scope.MeasurementItemType.Level1].Current,
                    items[Scope.MeasurementItemType.Level3].Current - items[Scope.MeasurementItemType.Level2].Current
                };

                // Linearity is the smallest level step divided by the average step. For example,
                // levels 0, 0.1, 0.22 and 0.3 give steps 0.1, 0.12 and 0.08 and an average of 0.1,
                // so linearity is 0.8. A negative step, a ratio outside 0..1, or any NaN level
                // (which makes the comparisons fail) gives NaN.
                var pam4LevelDiffAve = (items[Scope.MeasurementItemType.Level3].Current - items[Scope.MeasurementItemType.Level0].Current) / 3.0;
                var minLevelDiff = pam4LevelDiffs.Min() / pam4LevelDiffAve;

                if (pam4LevelDiffs.Any(diff => diff < 0))
                {
                    items[Scope.MeasurementItemType.Linearity].Current = double.NaN;
                }
                else if (minLevelDiff >= 0 && minLevelDiff <= 1)
                {
                    items[Scope.MeasurementItemType.Linearity].Current = minLevelDiff;
                }
                else
                {
                    items[Scope.MeasurementItemType.Linearity].Current = double.NaN;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores average power in mW and dBm for optical channels. Below 1e-5 mW, dBm is NaN;
        /// otherwise it is 10*log10(mW), so 1 mW is 0 dBm and 0.5 mW is about -3.01 dBm. Electrical
        /// channels get NaN for both.
        /// </summary>
        internal static void UpdateAmplitudeAveragePower(double avePow_mw, ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer)
        {
            var items = model.Result[channel][equalizer].Items;
            if (model.Data[channel].IsOptical)
            {
                var dAve_mW = avePow_mw; // Make this one dBm and store in AVEdBm item and mW in AVEmW as well

                items[Scope.MeasurementItemType.AveragePowermW].Current = dAve_mW;

                if (dAve_mW < 10e-06)
                {
                    items[Scope.MeasurementItemType.AveragePowerdBm].Current = double.NaN;
                }
                else
                {
                    var dAve_dBm = 10 * Math.Log10(dAve_mW);
                    items[Scope.MeasurementItemType.AveragePowerdBm].Current = dAve_dBm;
                }
            }
            else
            {
                items[Scope.MeasurementItemType.AveragePowerdBm].Current = double.NaN;
                items[Scope.MeasurementItemType.AveragePowermW].Current = double.NaN;
            }
        }

        /// <summary>
        /// Checks only the leftmost thirty-second of the columns. The data is rejected if, counted
        /// across those columns, more than two hits fall on the top or bottom row. It is accepted
        /// once the running total of hits reaches eight per checked column. For example, 1280
        /// columns gives 40 checked columns, which need 320 hits.
        /// </summary>
        private static bool IsValidSampleData(int[,] samplingPixedData)
        {
            var xPixLen = samplingPixedData.GetLength(0);
            var yPixLen = samplingPixedData.GetLength(1);

            xPixLen /= 32;

            var widthPoint = 0;
            var topTreshold = 0;
            var bottomTreshold = yPixLen - 1;
            for (var i = 0; i < xPixLen; ++i)
            {
                widthPoint += samplingPixedData[i, topTreshold]; // Signal line on the upper edge
                widthPoint += samplingPixedData[i, bottomTreshold]; // Signal line on the lower edge
                if (widthPoint > 2)
                {
                    return false; // If there's a waveform on the boundary -> unmeasurable case
                }
            }

            var histogram = 0;
            var isValid = false;
            for (var i = 0; i < xPixLen; ++i)
            {
                for (var j = 0; j < yPixLen; ++j)
                {
                    histogram += samplingPixedData[i, j]; // Moving horizontally and vertically to see the number.
                }

                if (histogram >= xPixLen * 8) // Horizontal pixel = 320*8 points
                {
                    isValid = true;
                    break; // -> Normal
                }
            }

            if (isValid == false)
            {
                return false; // No signal waveform -> Unmeasurable
            }

            return true;
        }
        /// <summary>
        /// Chooses where average power comes from. A parameter value of 1 selects the sampling-data
        /// average, used only when the sample grid passes IsValidSampleData. Otherwise the power
        /// monitor reading is used.
        /// </summary>
        private static void StoreAveragePower(ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer)
        {
            var isEnableAveOfSampling = (model.Data.GetParameter(ScopeParameterID.AveragePowerSource).GetValue() == 1);

            var isActualpowExist = true;
            if (isEnableAveOfSampling)
            {
                isActualpowExist = IsValidSampleData(model.Result[channel][equalizer].SamplingPixelData);
            }

            if (isEnableAveOfSampling && isActualpowExist)
            {
                // The sampling average is divided by 1000 and floored at 1e-5. That floor is not
                // below the NaN threshold in UpdateAmplitudeAveragePower, so it reports -50 dBm
                // instead of NaN.
                var dAvePower = model.Result[channel][equalizer].SamplingDataAverage / 1000.0;
                if (dAvePower < 10e-06)
                {
                    dAvePower = 10e-06;
                }

                // Set the result in dBm and mW unit.
                UpdateAmplitudeAveragePower(dAvePower, model, channel, equalizer);
            }
            else
            {
                UpdateAmplitudeAveragePower(model.Result[channel][equalizer].PowerMonitor, model, channel, equalizer);
            }
        }
    }
}
