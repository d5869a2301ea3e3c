/*
 * Finds the lowest TDECQ for one channel and reference equalizer. It slides a pair of horizontal
 * histogram windows, one each side of the eye centre, across a layered PAM4 eye pixel map and
 * keeps the window offset that gives the smallest penalty. Pixel maps, averages and measured items
 * come from model.Result, and settings come from model.Data. Voltages are first referred back
 * through the external attenuation gain. Trial offsets then run in parallel batches, each fitting
 * thresholds and a noise value to the target SER, and the best trial is kept under a lock. Window
 * and threshold rectangles follow, plus optional per-threshold partial values written to items and
 * model.Result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using ApplicationWaveForm.Shared;

namespace ApplicationWaveForm
{
	internal static partial class MeasurementFunctions
	{
		/// <summary>
		/// Returns null if cancellation is seen before a batch of trials starts. Otherwise it
		/// returns the best TDECQ, its noise margin and the drawing rectangles; if no trial
		/// produces a valid noise result, TDECQ stays at NotMeasureTDECQ. items is needed both for
		/// threshold optimization and for partial TDECQ.
		/// </summary>
		private static TDECQResult CalculateMinimumTDECQ(ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer, CancellationToken token,
			double iXRangeCoef, double histogramCenter, ScopeMeasurementResultItemList items = null, bool calculetePartialTDECQ = false)
		{
			int iXStartIndex;
			int iXingPointX;
			CreateSmoothHorizontalHistogramWithPAM4EyeLayer CreateSmoothHorizontalHistogramWithPAM4EyeLayer;
			double thresholdGain;
			// Starts at the NotMeasureTDECQ marker, so a trial counts only if its value comes out
			// below that marker.
			double MinTDECQ = NotMeasureTDECQ;
			double NoiseMargin = double.MaxValue;
			TDECQResult tdecqResult = new TDECQResult();

			// Whole-eye pixel counts are used only to find the crossing point; the histograms are
			// built from the per-level layered maps.
			int[,] SymbolAllPixelData = model.Result[channel][equalizer].SamplingPixelData;
			// Indexed by the PAM4 level's enum value, so the array order follows the order of that
			// enum.
			int[][,] symbolLayeredPixelData = new int[Scope.PAM4LevelArray.Length][,];
			foreach (Scope.PAM4Level level in Scope.PAM4LevelArray)
			{
				symbolLayeredPixelData[(int)level] = model.Result[channel][equalizer][level].LayeredPixelData;
			}

			int iNumXPix = SymbolAllPixelData.GetLength(0);
			int iNumYPix = SymbolAllPixelData.GetLength(1);
			// Pixels per unit interval, rounded to nearest: for example 800 columns with BitScale
			// 2 gives 400.
			int iUIPixel = (int)((double)iNumXPix / (double)model.Data.BitScale + 0.5);
			double UI = 1.0 / (model.Data.Firmware.ClockFrequency * model.Data.Firmware.ClockFrequencyMultiplier);

			double average_Voltage_value = model.Result[channel][equalizer].SamplingDataAverage;
			double max_Voltage_value = model[channel].YTop;
			double Y_range = model[channel].YRange;

			double ExternalAttenuationGain = model.Data[channel].ExternalAttenuationGain;
			// Outer OMA and the voltages below are divided by the attenuation gain so all noise
			// work happens before attenuation; NoiseMargin and the partial margins multiply it
			// back in.
			double outerOMA = model.Result[channel][equalizer].Items[Scope.MeasurementItemType.OuterOMAuW].Current / ExternalAttenuationGain;
			average_Voltage_value = average_Voltage_value / ExternalAttenuationGain;
			max_Voltage_value = max_Voltage_value / ExternalAttenuationGain;
			Y_range = Y_range / ExternalAttenuationGain;

			// Row 0 is the top voltage and rows go down in steps of mVPerPixel: Y_range 0.8 over
			// 400 rows gives 0.002 per row, and max 0.4 with average 0 puts the average on row
			// 200.
			double mVPerPixel = Y_range / iNumYPix;
			// Clamped so the crossing search starts inside the map; note the upper clamp allows
			// iNumYPix itself.
			int iYingPointY = (int)((max_Voltage_value - average_Voltage_value) / mVPerPixel);
			if (iYingPointY < 0)
			{
				iYingPointY = 0;
			}
			else if (iYingPointY > iNumYPix)
			{
				iYingPointY = iNumYPix;
			}
			int iYStartIndex = iYingPointY;

			// Locates the eye crossing column at the average-voltage row; every window position
			// below is measured from iXingPointX.
			ComputeXlingPoint(SymbolAllPixelData, iNumYPix, iNumXPix, iUIPixel, iYStartIndex, true, out iXingPointX);

			// Picks the histogram builder and its gain: the threshold builder with zero gain when
			// no histogram version is set, the threshold builder with a gain scaled by BitScale
			// and CoefficientTDECQOmit when histogram optimization is on, otherwise the
			// standard-deviation builder.
			if (model.Data.TDECQHistogramVersion == Scope.TDECQHistogramVersion.None)
			{
				CreateSmoothHorizontalHistogramWithPAM4EyeLayer = CreateSmoothHorizontalHistogramWithPAM4EyeLayer_Threshold;
				thresholdGain = 0.0;
			}
			else if (model.Data.OptimizeTDECQHistogramEnabled)
			{
				CreateSmoothHorizontalHistogramWithPAM4EyeLayer = CreateSmoothHorizontalHistogramWithPAM4EyeLayer_Threshold;
				thresholdGain = 25
					* model.Data.BitScale
					* 0.00048
					* 0.005
					* model.Data.CoefficientTDECQOmit;
			}
			else
			{
				CreateSmoothHorizontalHistogramWithPAM4EyeLayer = CreateSmoothHorizontalHistogramWithPAM4EyeLayer_StdevConfidence;
				thresholdGain = 0.0;
			}

			double[] TDECQ_ThresholdLevel = new double[3];
			int[] TDECQ_ThresholdLevel_Index = new int[3];

			// Index 0 is the upper threshold and index 2 the lower one, a third of outer OMA above
			// and below the average; every later per-threshold array keeps this order.
			TDECQ_ThresholdLevel[0] = average_Voltage_value + outerOMA / 3.0;
			TDECQ_ThresholdLevel[1] = average_Voltage_value;
			TDECQ_ThresholdLevel[2] = average_Voltage_value - outerOMA / 3.0;

			// Same row mapping as the Y axis, rounded to nearest: with the numbers above and OMA
			// 0.6, the upper threshold 0.2 lands on row 100.
			TDECQ_ThresholdLevel_Index[0] = (int)((max_Voltage_value - TDECQ_ThresholdLevel[0]) / mVPerPixel + 0.5);
			TDECQ_ThresholdLevel_Index[1] = (int)((max_Voltage_value - TDECQ_ThresholdLevel[1]) / mVPerPixel + 0.5);
			TDECQ_ThresholdLevel_Index[2] = (int)((max_Voltage_value - TDECQ_ThresholdLevel[2]) / mVPerPixel + 0.5);

			double[] TDECQ_Measure_ThresholdLevel_Left = new double[3];
			double[] TDECQ_Measure_ThresholdLevel_Right = new double[3];

			// Converts the Ceq item from dB to a linear ratio; 3 dB gives about 2.0.
			double EQCeq = Math.Pow(10.0, (model.Result[channel][equalizer].Items)[Scope.MeasurementItemType.Ceq].Current / 10.0);

			FilterParameter filterParameter = new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth);
			// At least one averaging loop is passed, so a zero loop count still yields a noise
			// figure.
			double ScopeNoise = model.Data[channel].GetScopeNoiseWithFilters(filterParameter, model, equalizer, Math.Max(model.Result[channel].AverageLoopCount, 1));
			ScopeNoise /= model.Data[channel].ExternalAttenuationGain;

			// The square keeps the sign of the scope noise, so a negative value reduces the eye
			// noise when combined in quadrature.
			double ScopeNoiseSq = ScopeNoise * ScopeNoise;
			if (ScopeNoise < 0.0)
			{
				ScopeNoiseSq = -ScopeNoiseSq;
			}

			// Seed noise for each trial's noise solver; trials that beat the current best
			// overwrite these, so later batches start from the best noise found so far.
			double InitialNoise_L = 0.0;
			double InitialNoise_R = 0.0;

			// Histogram window width in pixels, a fraction of one UI; for 400 pixels and a
			// coefficient of 0.04 it is 16.
			int iXRange = (int)((double)iUIPixel * iXRangeCoef);
			int iYRange = iNumYPix;

			double[] YAxis = new double[iYRange];
			for (int i = 0; i < iYRange; i++)
			{
				YAxis[i] = max_Voltage_value - ((double)i * mVPerPixel);
			}

			int optimumIndex = 0;
			// Trial offsets run from 0 to Maxtrycnt inclusive, 30 percent of a UI; for 400 pixels
			// that is 0..120.
			int Maxtrycnt = (int)((double)iUIPixel * 0.3);

			// Guards MinTDECQ, NoiseMargin, optimumIndex, the seed noises and the chosen threshold
			// arrays, which all batch tasks update.
			object calcTDECQLock = new object();

			// Evaluates one trial offset, passed as a boxed int, and records it if it beats the
			// current best.
			Action<object> calcTDECQAction = (state) =>
			{
				int trycnt = (int)state;

				// Left window start: crossing plus half a UI, moved left by histogramCenter UIs,
				// centred on its width, then shifted by trycnt minus Maxtrycnt/2, so trial
				// Maxtrycnt/2 (for an even Maxtrycnt) leaves the nominal position unchanged.
				int startIndex = iXingPointX + iUIPixel / 2 - (int)((double)iUIPixel * histogramCenter) - iXRange / 2 + trycnt - (Maxtrycnt / 2);
				double[] LeftCount;
				double[,][] LeftCount_eachLevels;
				double LeftSampleCount = CreateSmoothHorizontalHistogramWithPAM4EyeLayer(symbolLayeredPixelData, startIndex, 0, iYRange, iXRange, thresholdGain, out LeftCount, out LeftCount_eachLevels);

				// The right window mirrors the left about the eye centre and moves by the same
				// offset, so both windows stay 2 * histogramCenter UI apart.
				startIndex = iXingPointX + iUIPixel / 2 + (int)((double)iUIPixel * histogramCenter) - iXRange / 2 + trycnt - (Maxtrycnt / 2);
				double[] RightCount;
				double[,][] RightCount_eachLevels;
				double RightSampleCount = CreateSmoothHorizontalHistogramWithPAM4EyeLayer(symbolLayeredPixelData, startIndex, 0, iYRange, iXRange, thresholdGain, out RightCount, out RightCount_eachLevels);

				ITDECQThresholdCalculator[] thresholdCalculators_Left = new ITDECQThresholdCalculator[TDECQ_ThresholdLevel.Length];
				ITDECQThresholdCalculator[] thresholdCalculators_Right = new ITDECQThresholdCalculator[TDECQ_ThresholdLevel.Length];

				// With optimization on, each threshold may move within plus or minus
				// AdjustmentLimit percent of outer OMA; otherwise each side uses the three fixed
				// thresholds.
				if (model.Data.OptimizeThresholdEnabled && items != null)
				{
					long[] LeftHistogram = new long[iNumYPix];
					long[] RightHistogram = new long[iNumYPix];
					for (int i1 = 0; i1 < iNumYPix; i1++)
					{
						LeftHistogram[i1] = (long)LeftCount[i1];
						RightHistogram[i1] = (long)RightCount[i1];
					}
					MeasureEyeOpening(LeftHistogram, Scope.EyeOpeningDefinitionType.Err_1E_04, TDECQ_ThresholdLevel_Index, out int[] widthLeft);
					MeasureEyeOpening(RightHistogram, Scope.EyeOpeningDefinitionType.Err_1E_04, TDECQ_ThresholdLevel_Index, out int[] widthRight);
					// Full width of that search band: OMA 0.6 and AdjustmentLimit 5 give 0.06
					// volts, that is 0.03 each side, or 30 rows at 0.002 per row.
					double minwidth = outerOMA * model.Data.AdjustmentLimit * 2.0 * 0.01;
					double minheight = minwidth / mVPerPixel;
					// MeasureEyeOpening returns two values per threshold at 2j and 2j+1; a
					// threshold gets a binary search only if their sum spans at least the band
					// height in rows, otherwise a fixed candidate list.
					bool[,] usebinarysearch = new bool[2, 3] { { Math.Abs(widthLeft[0 * 2 + 0] + widthLeft[0 * 2 + 1]) >= minheight, Math.Abs(widthLeft[1 * 2 + 0] + widthLeft[1 * 2 + 1]) >= minheight, Math.Abs(widthLeft[2 * 2 + 0] + widthLeft[2 * 2 + 1]) >= minheight },
												 { Math.Abs(widthRight[0 * 2 + 0] + widthRight[0 * 2 + 1]) >= minheight, Math.Abs(widthRight[1 * 2 + 0] + widthRight[1 * 2 + 1]) >= minheight, Math.Abs(widthRight[2 * 2 + 0] + widthRight[2 * 2 + 1]) >= minheight } };
					for (int i = 0; i < 2; ++i)
					{
						ITDECQThresholdCalculator[] thresholdCalculators = (i == 0) ? thresholdCalculators_Left : thresholdCalculators_Right;
						for (int j = 0; j < TDECQ_ThresholdLevel.Length; ++j)
						{
							double min = TDECQ_ThresholdLevel[j] - minwidth * 0.5;
							double center = TDECQ_ThresholdLevel[j];
							double max = TDECQ_ThresholdLevel[j] + minwidth * 0.5;
							if (usebinarysearch[i, j])
							{
								thresholdCalculators[j] = new BinarySearchTDECQThresholdCalculator(min, max, 6);
							}
							else
							{
								// Five evenly spaced candidates across the band, plus a sixth
								// taken from the measured eye level.
								double[] thresholds = new double[6]
								{
									 min,
									 (min + center) / 2,
									 center,
									 (max + center) / 2,
									 max,
									 0.0
								};
								int eyelevelIndex;
								// Maps threshold index to its eye level item: 0 upper, 1 middle, 2
								// lower.
								switch (j)
								{
									case 2:
										eyelevelIndex = (int)Scope.MeasurementItemType.EyeLevelLower;
										break;
									case 1:
										eyelevelIndex = (int)Scope.MeasurementItemType.EyeLevelMiddle;
										break;
									case 0:
									default:
										eyelevelIndex = (int)Scope.MeasurementItemType.EyeLevelUpper;
										break;
								}
								// An eye level outside the band is replaced by the midpoint of the
								// two outermost candidates on that side, so the sixth candidate
								// always stays within the band.
								double eyelevel = items[(Scope.MeasurementItemType)eyelevelIndex].Current;
								if (eyelevel < min)
								{
									thresholds[5] = (thresholds[0] + thresholds[1]) / 2;
								}
								else if (eyelevel > max)
								{
									thresholds[5] = (thresholds[3] + thresholds[4]) / 2;
								}
								else
								{
									thresholds[5] = eyelevel;
								}
								thresholdCalculators[j] = new DefinedTDECQThresholdCalculator(thresholds);
							}
						}
					}
				}
				else
				{
					for (int i = 0; i < TDECQ_ThresholdLevel.Length; ++i)
					{
						thresholdCalculators_Left[i] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[i]);
						thresholdCalculators_Right[i] = new DefinedTDECQThresholdCalculator(TDECQ_ThresholdLevel[i]);
					}
				}
				// Each threshold's SER is computed from its two per-level histograms of the
				// window, scaled by EQCeq and the window's total sample count.
				ITDECQMeasureSERCalculator[] serCalculators_Left = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
				ITDECQMeasureSERCalculator[] serCalculators_Right = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
				for (int i = 0; i < TDECQ_ThresholdLevel.Length; ++i)
				{
					serCalculators_Left[i] = new DualHistogramMeasureSERCalculator(YAxis, EQCeq, LeftSampleCount, LeftCount_eachLevels[i, 0], LeftCount_eachLevels[i, 1]);
					serCalculators_Right[i] = new DualHistogramMeasureSERCalculator(YAxis, EQCeq, RightSampleCount, RightCount_eachLevels[i, 0], RightCount_eachLevels[i, 1]);
				}

				// Both solvers start from the current shared seed noise and aim at TargetSERValue.
				ITDECQNoiseCalculator noiseCalculator_L = new V7TDECQNoiseCalculator(InitialNoise_L, model.Data.TargetSERValue, 8);
				ITDECQNoiseCalculator noiseCalculator_R = new V7TDECQNoiseCalculator(InitialNoise_R, model.Data.TargetSERValue, 8);

				// In the shared mode, one joint calculation uses a total noise of OMA / Ceq / 6
				// and the left threshold calculators; the right side then reuses them, so both
				// sides report the same thresholds.
				if (ScopeData.UseSameOptimizedThreadhold)
				{
					double totalnoise = outerOMA / EQCeq / 6.0;
					CalculateTDECQNoise(serCalculators_Left, serCalculators_Right, thresholdCalculators_Left, noiseCalculator_L, noiseCalculator_R, totalnoise);
					thresholdCalculators_Right = thresholdCalculators_Left;
				}
				else
				{

					// Otherwise left and right are refined in alternating steps until both solvers
					// finish. The loop stops early if either result becomes invalid, and an
					// invalid result discards the trial below.
					while (!noiseCalculator_L.IsDone || !noiseCalculator_R.IsDone)
					{
						CalculateTDECQNoise(serCalculators_Left, thresholdCalculators_Left, noiseCalculator_L, true);
						if (noiseCalculator_L.Result_Invalid)
						{
							break;
						}
						CalculateTDECQNoise(serCalculators_Right, thresholdCalculators_Right, noiseCalculator_R, true);
						if (noiseCalculator_R.Result_Invalid)
						{
							break;
						}
					}
				}

				if (!noiseCalculator_L.Result_Invalid && !noiseCalculator_R.Result_Invalid)
				{
					// The smaller of the two side noises is taken, and it is then combined with
					// scope noise in quadrature.
					double InitialNoise = Math.Min(noiseCalculator_L.Noise, noiseCalculator_R.Noise);
					double TempEyeNoise = Math.Sqrt(InitialNoise * InitialNoise + ScopeNoiseSq);

					var digitalFilter = model.Data[channel].DigitalFilters[filterParameter.Filter];
					// The noise coefficient correction is skipped when coefficient scaling is
					// active (mode not OFF and the filter has ReduceScopeNoiseTaps) or when the
					// debug switch disables it.
					bool useNoiseCoefficientScaling = (model.Data[channel].NoiseCoefficientMode != Scope.NoiseCoefficientMode.OFF) && digitalFilter != null && digitalFilter.ReduceScopeNoiseTaps != null;
					if (!SharedData.Debug.InvalidTDECQNoiseCorrection && !useNoiseCoefficientScaling)
					{
						TempEyeNoise = CorrectNoise_NoiseCoefficient(TempEyeNoise, model.Data[channel].NoiseCoefficient);
					}

					// TDECQ in dB is 10 * log10 of (OMA / 6) divided by (eye noise * target SER
					// Q). Larger noise gives a smaller value, and the search keeps the smallest.
					double TempTDECQ = 10.0 * Math.Log10((outerOMA / 6.0) * (1.0 / (TempEyeNoise * model.Data.TargetSERQValue)));
					// The comparison and all the updates happen inside one lock, so the recorded
					// offset, noise, seed and thresholds always come from the same trial.
					lock (calcTDECQLock)
					{
						if (TempTDECQ < MinTDECQ)
						{
							MinTDECQ = TempTDECQ;
							// Stored after multiplying back by the attenuation gain, so the margin
							// is in post-attenuation units.
							NoiseMargin = TempEyeNoise * ExternalAttenuationGain;
							optimumIndex = trycnt;

							InitialNoise_L = InitialNoise;
							InitialNoise_R = InitialNoise;

							for (int k = 0; k < TDECQ_ThresholdLevel.Length; k++)
							{
								TDECQ_Measure_ThresholdLevel_Left[k] = thresholdCalculators_Left[k].MinThreshold;
								TDECQ_Measure_ThresholdLevel_Right[k] = thresholdCalculators_Right[k].MinThreshold;
							}
						}
					}
				}
				return;
			};

			// trycntList holds the next batch and trycntWrittenList the offsets already evaluated;
			// the loop ends once Maxtrycnt + 1 offsets have been run.
			List<int> trycntList = new List<int>(Maxtrycnt + 1);
			List<int> trycntWrittenList = new List<int>(Maxtrycnt + 1);

			// Coarse-to-fine order: first the middle and both ends, then the best offset plus or
			// minus a halving step, then a fill pass. With Maxtrycnt 30 that is 15, 0, 30, then
			// best ±7, ±3 and ±1, and finally every offset not yet run.
			int step = Maxtrycnt / 2;
			trycntList.Add(step);
			trycntList.Add(0);
			trycntList.Add(Maxtrycnt);
			while (trycntWrittenList.Count <= Maxtrycnt)
			{
				if (trycntList.Count > 0)
				{
					// Cancellation is checked only between batches; a batch already started runs
					// to completion.
					if (token.IsCancellationRequested)
					{
						return null;
					}
					// Each worker takes every fourth entry of the batch starting at its own index,
					// so four workers cover the list without overlap.
					Action<object> calcTDECQ = (state) =>
					{
						for (int i = (int)state; i < trycntList.Count; i += 4)
						{
							int trycnt = trycntList[i];
							calcTDECQAction(trycnt);
						}
					};

					// Workers 1 to n-1 run as tasks while worker 0 runs on the calling thread;
					// WaitAll then makes sure the whole batch has finished before the list is
					// cleared.
					int calcTDECQTaskNum = (trycntList.Count < 4) ? trycntList.Count : 4;
					List<Task> CalculateTDECQTasks = new List<Task>(calcTDECQTaskNum);
					for (int i = 1; i < calcTDECQTaskNum; ++i)
					{
						CalculateTDECQTasks.Add(Task.Factory.StartNew(calcTDECQ, i));
					}
					calcTDECQ(0);
					Task.WaitAll(CalculateTDECQTasks.ToArray());

					trycntWrittenList.AddRange(trycntList);
					trycntList.Clear();
				}
				else if (step > 2)
				{
					// Probes the best offset so far on both sides. Offsets already run or outside
					// the range are skipped, and offset 0 is excluded because the first batch
					// already covers it.
					step /= 2;
					int first = optimumIndex - step;
					int end = optimumIndex + step;
					if (first > 0 && !trycntWrittenList.Contains(first))
					{
						trycntList.Add(first);
					}
					if (end < Maxtrycnt && !trycntWrittenList.Contains(end))
					{
						trycntList.Add(end);
					}
				}
				else
				{
					// Fill pass: strides from 10 down to 1 queue every offset not yet run, so the
					// final minimum covers the whole range 0..Maxtrycnt.
					for (int s = 10; s > 0; s--)
					{
						for (int i = 0; i <= Maxtrycnt; i += s)
						{
							if (!trycntWrittenList.Contains(i) && !trycntList.Contains(i))
							{
								trycntList.Add(i);
							}
						}
					}
				}
			}

			// Rebuilds the winning left window from optimumIndex with the same formula the trials
			// used.
			tdecqResult.TDECQ = MinTDECQ;
			tdecqResult.NoiseMargin = NoiseMargin;

			// Xrange
			iXStartIndex = iXingPointX + iUIPixel / 2 - (int)((double)iUIPixel * histogramCenter) - iXRange / 2 + optimumIndex - (Maxtrycnt / 2);
			tdecqResult.XRange[0] = new Rectangle(iXStartIndex, 0, iXRange, iYRange);

			// Left threshold
			tdecqResult.Threshold[0, 0] = new Rectangle(0, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Left[2]) / mVPerPixel + 0.5), iXStartIndex + iXRange, 1);
			// Threshold row 0 holds the lower level and row 2 the upper one, the reverse of the
			// threshold arrays. Left lines run from column 0 to the end of the left window.
			tdecqResult.Threshold[0, 1] = new Rectangle(0, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Left[1]) / mVPerPixel + 0.5), iXStartIndex + iXRange, 1);
			tdecqResult.Threshold[0, 2] = new Rectangle(0, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Left[0]) / mVPerPixel + 0.5), iXStartIndex + iXRange, 1);

			double[] OptimumLeftCount;
			double[,][] OptimumLeftCount_eachLevels;
			// Histograms at the best offset; they feed the partial TDECQ calculation below.
			double OptimumLeftSampleCount = CreateSmoothHorizontalHistogramWithPAM4EyeLayer(symbolLayeredPixelData, iXStartIndex, 0, iYRange, iXRange, thresholdGain, out OptimumLeftCount, out OptimumLeftCount_eachLevels);

			iXStartIndex = iXingPointX + iUIPixel / 2 + (int)((double)iUIPixel * histogramCenter) - iXRange / 2 + optimumIndex - (Maxtrycnt / 2);
			tdecqResult.XRange[1] = new Rectangle(iXStartIndex, 0, iXRange, iYRange);

			// Right threshold
			tdecqResult.Threshold[1, 0] = new Rectangle(iXStartIndex, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Right[2]) / mVPerPixel + 0.5), iNumXPix, 1);
			tdecqResult.Threshold[1, 1] = new Rectangle(iXStartIndex, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Right[1]) / mVPerPixel + 0.5), iNumXPix, 1);
			tdecqResult.Threshold[1, 2] = new Rectangle(iXStartIndex, (int)((max_Voltage_value - TDECQ_Measure_ThresholdLevel_Right[0]) / mVPerPixel + 0.5), iNumXPix, 1);

			double[] OptimumRightCount;
			double[,][] OptimumRightCount_eachLevels;
			double OptimumRightSampleCount = CreateSmoothHorizontalHistogramWithPAM4EyeLayer(symbolLayeredPixelData, iXStartIndex, 0, iYRange, iXRange, thresholdGain, out OptimumRightCount, out OptimumRightCount_eachLevels);

			// Partial values are computed or cleared only when both the flag and items are
			// supplied.
			if (calculetePartialTDECQ && (items != null))
			{
				if (tdecqResult.TDECQ != NotMeasureTDECQ)
				{
					// Each threshold's SER now uses the optimum histograms with its chosen
					// threshold fixed, instead of searching for one.
					ITDECQMeasureSERCalculator[] serCalculators_Left = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
					ITDECQMeasureSERCalculator[] serCalculators_Right = new ITDECQMeasureSERCalculator[TDECQ_ThresholdLevel.Length];
					for (int i = 0; i < TDECQ_ThresholdLevel.Length; ++i)
					{
						serCalculators_Left[i] = new DualHistogramMeasureSERCalculator(YAxis, EQCeq, OptimumLeftSampleCount, OptimumLeftCount_eachLevels[i, 0], OptimumLeftCount_eachLevels[i, 1]);
						serCalculators_Right[i] = new DualHistogramMeasureSERCalculator(YAxis, EQCeq, OptimumRightSampleCount, OptimumRightCount_eachLevels[i, 0], OptimumRightCount_eachLevels[i, 1]);
						serCalculators_Left[i].Threshold = TDECQ_Measure_ThresholdLevel_Left[i];
						serCalculators_Right[i].Threshold = TDECQ_Measure_ThresholdLevel_Right[i];
					}

					ITDECQNoiseCalculator[] SimplenoiseCalculators_L = new ITDECQNoiseCalculator[TDECQ_ThresholdLevel.Length];
					ITDECQNoiseCalculator[] SimplenoiseCalculators_R = new ITDECQNoiseCalculator[TDECQ_ThresholdLevel.Length];
					// Each threshold has its own solver at half the target SER, seeded with the
					// best trial's noise.
					double targetSER = model.Data.TargetSERValue / 2.0;
					for (int i = 0; i < TDECQ_ThresholdLevel.Length; ++i)
					{
						SimplenoiseCalculators_L[i] = new SimpleTDECQNoiseCalculator(InitialNoise_L, targetSER);
						SimplenoiseCalculators_R[i] = new SimpleTDECQNoiseCalculator(InitialNoise_R, targetSER);
					}
					CalculatePartialTDECQ(serCalculators_Left, SimplenoiseCalculators_L);
					CalculatePartialTDECQ(serCalculators_Right, SimplenoiseCalculators_R);

					// Partial TDECQ uses OMA / 6 divided by the BER Q value, where the main TDECQ
					// uses the SER Q value.
					double totalErrorProbability = outerOMA / 6.0 * (1.0 / model.Data.TargetBERQValue);
					double iNoise, iTemptdecq, iEyeNoise;

					// Solver index 2 is the lower threshold, 1 the middle and 0 the upper, on each
					// side.
					iNoise = SimplenoiseCalculators_L[2].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_LowerLeft].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft].Current = iEyeNoise * ExternalAttenuationGain;
					iNoise = SimplenoiseCalculators_L[1].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_MiddleLeft].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft].Current = iEyeNoise * ExternalAttenuationGain;
					iNoise = SimplenoiseCalculators_L[0].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_UpperLeft].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft].Current = iEyeNoise * ExternalAttenuationGain;
					iNoise = SimplenoiseCalculators_R[2].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_LowerRight].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_LowerRight].Current = iEyeNoise * ExternalAttenuationGain;
					iNoise = SimplenoiseCalculators_R[1].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_MiddleRight].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight].Current = iEyeNoise * ExternalAttenuationGain;
					iNoise = SimplenoiseCalculators_R[0].Noise;
					iEyeNoise = Math.Sqrt(iNoise * iNoise + ScopeNoiseSq);
					iTemptdecq = 10.0 * Math.Log10(totalErrorProbability / iEyeNoise);
					items[Scope.MeasurementItemType.PartialTDECQ_UpperRight].Current = iTemptdecq;
					items[Scope.MeasurementItemType.PartialNoiseMargin_UpperRight].Current = iEyeNoise * ExternalAttenuationGain;

					// Kept on the result in the order lower, middle, upper left, then the same for
					// right.
					model.Result[channel][equalizer].PreviousPartialTDECQ[0] = items[Scope.MeasurementItemType.PartialTDECQ_LowerLeft].Current;
					model.Result[channel][equalizer].PreviousPartialTDECQ[1] = items[Scope.MeasurementItemType.PartialTDECQ_MiddleLeft].Current;
					model.Result[channel][equalizer].PreviousPartialTDECQ[2] = items[Scope.MeasurementItemType.PartialTDECQ_UpperLeft].Current;
					model.Result[channel][equalizer].PreviousPartialTDECQ[3] = items[Scope.MeasurementItemType.PartialTDECQ_LowerRight].Current;
					model.Result[channel][equalizer].PreviousPartialTDECQ[4] = items[Scope.MeasurementItemType.PartialTDECQ_MiddleRight].Current;
					model.Result[channel][equalizer].PreviousPartialTDECQ[5] = items[Scope.MeasurementItemType.PartialTDECQ_UpperRight].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[0] = items[Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[1] = items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[2] = items[Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[3] = items[Scope.MeasurementItemType.PartialNoiseMargin_LowerRight].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[4] = items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight].Current;
					model.Result[channel][equalizer].PreviousPartialNoiseMargin[5] = items[Scope.MeasurementItemType.PartialNoiseMargin_UpperRight].Current;
				}
				else
				{
					// An unmeasured TDECQ leaves all twelve partial items as NaN, and the Previous
					// arrays keep their earlier values.
					items[Scope.MeasurementItemType.PartialTDECQ_LowerLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialTDECQ_MiddleLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialTDECQ_UpperLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialTDECQ_LowerRight].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialTDECQ_MiddleRight].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialTDECQ_UpperRight].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_LowerLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_UpperLeft].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_LowerRight].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_MiddleRight].Current = double.NaN;
					items[Scope.MeasurementItemType.PartialNoiseMargin_UpperRight].Current = double.NaN;
				}
			}

			// The XRange and Threshold rectangles are in pixel coordinates of the sampling map.
			return tdecqResult;
		}
	}
}
