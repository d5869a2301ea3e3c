/*
 * Finds linear-equalizer taps by trying 12 sampling phases in parallel. For each phase it solves
 * for taps, filters the captured buffers with them, draws the result into a hit-count grid and
 * measures the widths and heights of the three PAM4 eyes. It then returns the taps of the phase
 * with the best average eye height, using area to decide between near ties. It also rotates a
 * captured PRBS13 pattern so it starts at the pattern's first symbol, half a UI before the
 * estimated best sampling point. Two routines turn sample arrays into [column, row] hit grids; the
 * tap search calls the first one while holding a lock on the channel data whose vertical scale it
 * may rewrite.
 */
namespace ApplicationWaveForm {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using static ApplicationWaveForm.Scope;

	internal partial class ScopeModel {
		//--------------------------------------------------
		//FastBER
		//--------------------------------------------------
		public static TDECQResultState CalculateLinearEqualizerTaps(
			TDECQTapBackgroundChannelData data,
			PreEqualizerResult preResult,
			out double[] optimumPhaseTaps) {
			//passed in variable
			int numberofTaps = data.EqualizerTapCount;

			// The next lines dereference this cast result without a check, so
			// preResult.PhaseFactor is expected to be a FastCoherentEyeWaveformPhaseFactor here.
			var waveformPhaseFactor = preResult.PhaseFactor as FastCoherentEyeWaveformPhaseFactor;
			var interpolatePhaseFactor =
				new FastCoherentEyeInterpolateDSPAdjustPhaseFactor(FastCoherentEyeInterpolatePhaseFactor.SamplePer8, waveformPhaseFactor);

			// Wraps the phase difference into [0, 1) by adding one UI when it is negative; this
			// assumes the raw difference is above -1.
			double phaseVolume = preResult.CenterUI - waveformPhaseFactor.GetPhaseVolume(0);
			if (phaseVolume < 0) {
				phaseVolume += 1;
			}
			// Converts the UI fraction into one of 128 steps, rounded to nearest. For example,
			// CenterUI 0.3 and phase volume 0.5 give -0.2, which wraps to 0.8, and 0.8 * 128 + 0.5
			// = 102.9 gives 102.
			int centerIndex = (int)(phaseVolume * 128.0 + 0.5);

			double Min = 0.0;
			double SamplePP = 0.0;

			// Both operands of the non-short-circuit | are evaluated. Zero samples count as
			// missing, so only nonzero samples of the first buffer set the amplitude. If every
			// sample is zero, Min and SamplePP stay 0.
			if (preResult.P3 == 0 | preResult.P0 == 0) {
				var baseEqualizedData = preResult.BaseEqualizedDatas[0].Where(sample => sample != 0.0);
				if (baseEqualizedData.ToArray().Length != 0) {
					Min = baseEqualizedData.Min();
					SamplePP = baseEqualizedData.Max() - Min;
				}
			} else {
				Min = preResult.PixelMin;
				SamplePP = preResult.PixelPP;
			}

			// When earlier taps exist, the pixel-derived values replace whichever pair was chosen
			// above.
			if (preResult.Taps != null) {
				Min = preResult.PixelMin;
				SamplePP = preResult.PixelPP;
			}

			int NumberOfBuffer = preResult.PatternResults.Length;
			// Every buffer is assumed to have the same symbol count as buffer 0, because the
			// matrix layout below is sized from it.
			int NumberofSymbol = preResult.PatternResults[0].SymbolPattern.Length;

			int PhaseOffset = -6;

			// Moves the phase search window according to where the main tap should sit. With 5
			// taps, (int)(4.25) = 4 and (int)(1.75) = 1, so 4 or more precursors gives -12, 1 or
			// fewer gives 0, and anything else keeps -6.
			if (data.NumberOfPrecursors >= (int)(numberofTaps * 0.75 + 0.5)) {
				PhaseOffset = -12;
			} else if (data.NumberOfPrecursors <= (int)(numberofTaps * 0.25 + 0.5)) {
				PhaseOffset = 0;
			}

			// Each slot is indexed by phase 0..11, and each task writes only its own slot, so
			// these arrays need no locking.
			double[] EyeAreaArray = new double[12];
			double[] EyeHeightAverageArray = new double[12];
			double[][] optimized_tap_Array = new double[12][];

			Action<object> createJudgeFunction =
			(object state) => {
				// The phase index 0..11 is passed as the task state.
				int Phase = (int)state;

				double[] linq_optimized_taps_local = new double[numberofTaps];

				// A local copy lets the second pass use a corrected precursor count without
				// changing data.
				int NumberOfPrecursorsTemp = data.NumberOfPrecursors;

				// Runs at most two passes. The first pass checks whether the largest tap sits at
				// the expected precursor position. If it does, the loop stops; if not, the count
				// is corrected and the taps are solved again, with the second result replacing the
				// first.
				for (int TempNumberofTapsLoop = 0; TempNumberofTapsLoop < 2; TempNumberofTapsLoop++) {
					// The target array is longer by NumberOfPrecursorsTemp entries and is written
					// at that offset, so the reference lags the measured data by the precursor
					// count.
					double[] OtherData_waveform = new double[NumberofSymbol * 12 * NumberOfBuffer +
															 NumberOfPrecursorsTemp];
					double[] OtherData_formula = new double[NumberofSymbol * 12 * NumberOfBuffer];

					for (int NumberBufferLocal = 0; NumberBufferLocal < NumberOfBuffer; NumberBufferLocal++) {
						double[] BaseData = preResult.BaseEqualizedDatas[NumberBufferLocal];
						int[] PatternData = preResult.PatternResults[NumberBufferLocal].SymbolPattern;

						// Missing (zero) samples are replaced with Min so they stay inside the
						// signal range before interpolation.
						double[] BaseData_nonZero = BaseData
							.Select(sample => sample == 0.0 ? Min : sample)
							.ToArray();
						// Symbol value -1 is mapped to level 0 before the reference waveform is
						// built.
						PatternData = PatternData.Select(symbol => symbol == -1 ? 0 : symbol).ToArray();

						double[] pixel_Equalizer_Result =
							SamplingDataFunctions.SampleDataInterpolate(BaseData_nonZero, waveformPhaseFactor,
								interpolatePhaseFactor);
						double[] pixel_SymbolData = SamplingDataFunctions.CreateGaussianWaveform(PatternData, data.SamplesPerUI);

						// Both the measured and the reference arrays go through the same
						// LinearInterpolateCollection with argument 4, so they share one sample
						// grid.
						double[] pixel_Equalizer_Result_InterPolation =
							new SamplingDataFunctions.LinearInterpolateCollection(pixel_Equalizer_Result, null, 4)
								.ToArray();
						double[] pixel_SymbolData_InterPolation =
							new SamplingDataFunctions.LinearInterpolateCollection(pixel_SymbolData, null, 4).ToArray();

						double[] waveformSymbolsBase = new double[pixel_SymbolData_InterPolation.Length];

						// Divides centerIndex by 4 to turn the 128-step position into the
						// 32-entries-per-symbol grid used below, then adds this task's phase and
						// the window shift. For example, centerIndex 102 gives 26; with phase 3
						// and PhaseOffset -6 the result is 23.
						int phase_offset = (int)(centerIndex / 4.0 + 0.5) + Phase + PhaseOffset;
						// The wrap threshold is 28 when every tap but one is a precursor, 31 when
						// there are none, and 32 otherwise. For example, 26 + 11 + 0 = 37 is at
						// least 32, so it becomes 5.
						int interval = 32;

						if (data.NumberOfPrecursors == (data.EqualizerTapCount - 1))
							interval = 28;
						else if (data.NumberOfPrecursors == 0)
							interval = 31;

						if (phase_offset >= interval)
							phase_offset -= 32;

						// Copies the reference shifted by phase_offset, skipping its first 16
						// entries, and scales it from unit levels to the measured amplitude.
						// Destinations outside the array are dropped and stay 0.
						for (int i = 0; i < pixel_SymbolData_InterPolation.Length - 16; i++) {
							int index = i + phase_offset;

							if (index < pixel_SymbolData_InterPolation.Length && index >= 0)
								waveformSymbolsBase[index] = pixel_SymbolData_InterPolation[i + 16]*SamplePP + Min;
						}

						// This offset does not depend on Phase. Twelve adjacent grid positions are
						// always sampled starting six before the center, wrapped into 0..31; for
						// example, 26 - 6 = 20.
						phase_offset = (int)(centerIndex / 4.0 + 0.5) - 6;
						if (phase_offset >= 32)
							phase_offset -= 32;
						else if (phase_offset < 0)
							phase_offset += 32;

						// Builds the matrix for the solver. Each buffer owns a block of
						// NumberofSymbol * 12 entries, arranged as 12 rows (one per grid position
						// i) of per-symbol samples taken 32 entries apart. Because j stops one
						// short, the last entry of each row stays 0.
						for (int i = 0; i < 12; i++) {
							for (int j = 0; j < (NumberofSymbol - 1); j++) {
								int in_index = phase_offset + 32 * j + i;
								var index = NumberBufferLocal * NumberofSymbol * 12 + j + i * NumberofSymbol;
								OtherData_formula[index] = pixel_Equalizer_Result_InterPolation[in_index];
								OtherData_waveform[index + NumberOfPrecursorsTemp] = waveformSymbolsBase[in_index];
							}
						}
					}

					// The solver's output is stored in reverse order.
					var linqp = SamplingDataFunctions.CalcTaps(OtherData_formula, OtherData_waveform, numberofTaps);

					for (int i = 0; i < linqp.Length; i++)
						linq_optimized_taps_local[linqp.Length - i - 1] = linqp[i];

					double MaximumTap = linq_optimized_taps_local.Max();

					if (TempNumberofTapsLoop == 0) {
						int MaximumTapIndex = 0;

						// Finds the first position of the maximum in the reversed array, then
						// converts it back to an index in the solver's order.
						for (MaximumTapIndex = 0; MaximumTapIndex < linqp.Length; MaximumTapIndex++) {
							if (linq_optimized_taps_local[MaximumTapIndex] == MaximumTap)
								break;
						}

						MaximumTapIndex = linq_optimized_taps_local.Length - MaximumTapIndex - 1;

						if (MaximumTapIndex == NumberOfPrecursorsTemp) {
							break;
						}

						// Moves the precursor count by the error, giving 2 * count - maxIndex
						// clamped at 0. For example, count 2 and max at 3 gives 1 for the second
						// pass.
						NumberOfPrecursorsTemp += NumberOfPrecursorsTemp - MaximumTapIndex;

						if (NumberOfPrecursorsTemp < 0) {
							NumberOfPrecursorsTemp = 0;
						}
					}
				}

				var taps = new FastCoherentEyeReferenceEqualizerTaps(linq_optimized_taps_local, (int)data.AveragingInterpolatePhaseFactor.SamplePerUI);

				int SamplingDataSize_width = SamplingDataSize.Width;
				int SamplingDataSize_height = SamplingDataSize.Height;
				// Pixel columns per UI, rounded. For example, width 800 with 2 UIs on screen gives
				// 400.
				int Time_div1 = (int)(SamplingDataSize_width / (double)data.Parent.BitOnScreen + 0.5);

				// Filters every captured buffer with this phase's candidate taps.
				double[][] filter_process = SamplingDataFunctions.CalcWaveformFilterProcess(preResult.BaseEqualizedDatas, taps, true);

				// Zero samples are dropped as missing. If nothing remains, max, min and avg stay
				// 0.
				var AllSamplingPointArray = filter_process.SelectMany(x => x)
					.Where(sample => sample != 0.0)
					.ToArray();

				double max = 0.0;
				double min = 0.0;
				double avg = 0.0;

				if (AllSamplingPointArray.Length != 0) {
					max = AllSamplingPointArray.Max();
					min = AllSamplingPointArray.Min();
					avg = AllSamplingPointArray.Average();
				}

				int[,] image_array;
				double scaleYRange, scaleYTop;
				// Locks because the 12 tasks share data's vertical scale fields, and
				// CreatePixelDBfromSamplingData reads them. The scale is copied out inside the
				// lock so the histogram math uses the same scale the image was drawn with.
				lock (data) {
				// Rescales only when the filtered data goes past the current window. The new range
				// is 110% of the span around its midpoint. For example, max 300 and min -100 give
				// range 440, center 100, top 320, Scale_div1e3 44 and ScaleOffset 100, which the
				// drawing routine turns back into a bottom of -120.
				if (data.YTop < max | min < data.YTop - data.YRange) {
					data.YRange = (max - min) * 1.1;
					double center = (max + min) * 0.5;
					data.YTop = center + data.YRange * 0.5;
					data.Scale_div1e3 = (uint)(data.YRange / 10.0);
					data.ScaleOffset = (int)center;
				}

				// 2nd create pixel_dB_Array from FIltered Equalized data

				image_array = new int[SamplingDataSize_width, SamplingDataSize_height];

				// Fills image_array with hit counts indexed [column, row].
				CreatePixelDBfromSamplingData(data.Parent, data, filter_process, image_array, preResult.PhaseFactor);
				scaleYRange = data.YRange;
				scaleYTop = data.YTop;
				}

#region Create Histogram_PAM4

				// Signal units per pixel row.
				double vertical_axis_change_rate = scaleYRange / SamplingDataSize_height;

				// Row of the average level, counted down from the top and clamped to [0, height].
				int Histogram_Center_y_graph = (int)((scaleYTop - avg) / vertical_axis_change_rate);

				if (Histogram_Center_y_graph < 0) {
					Histogram_Center_y_graph = 0;
				} else if (Histogram_Center_y_graph > SamplingDataSize_height) {
						Histogram_Center_y_graph = SamplingDataSize_height;
					}

				//X_crossing Point
				int y_point = Histogram_Center_y_graph;

				int CrossingPoint;
				// Finds the crossing column along the average-level row.
				MeasurementFunctions.ComputeXlingPoint(image_array, SamplingDataSize_height, SamplingDataSize_width, Time_div1,
					y_point, data.SignalType.IsPAM4(), out CrossingPoint);

				int[] PAM_Level_Global = new int[4];
				// Finds the four level rows. If all four come back as 0, level detection counts as
				// failed: every width and height for this phase then stays 0, and so do its area
				// and average height.
				MeasurementFunctions.CalcPAMLevel(image_array, CrossingPoint, y_point, (int)(Time_div1 * 0.5),
					(int)(Time_div1 * 0.1), out PAM_Level_Global, false);

				bool isDetectionLevelFailed = false;
				if (PAM_Level_Global[0] == 0 && PAM_Level_Global[1] == 0 &&
					PAM_Level_Global[2] == 0 && PAM_Level_Global[3] == 0) {
					isDetectionLevelFailed = true;
				}

				int[] center_of_eye_final = new int[3];
				int[] center_of_eye_y_final = new int[3];

				if (!isDetectionLevelFailed) {
					int[] Max_Eye_opening_width_local = new int[3];

					// Measures the three eye widths between adjacent levels. Eye 2 uses levels 2
					// and 3, eye 1 uses levels 1 and 2, and eye 0 uses levels 0 and 1.
					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[2],
						PAM_Level_Global[3] - PAM_Level_Global[2], Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Max_Eye_opening_width_local[2]);

					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[1],
						PAM_Level_Global[2] - PAM_Level_Global[1], Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Max_Eye_opening_width_local[1]);

					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[0],
						PAM_Level_Global[1] - PAM_Level_Global[0], Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Max_Eye_opening_width_local[0]);

					int[] Eye_center_point_y_local = new int[3];

					// Only the first out value is kept as center_of_eye_final, and it feeds the
					// area product below.
					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint, Max_Eye_opening_width_local[2], 2,
						Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_03,
						out center_of_eye_final[2], out Eye_center_point_y_local[2]);

					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint, Max_Eye_opening_width_local[1], 2,
						Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_03,
						out center_of_eye_final[1], out Eye_center_point_y_local[1]);

					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint, Max_Eye_opening_width_local[0], 2,
						Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth, EyeOpeningDefinitionType.Err_1E_03,
						out center_of_eye_final[0], out Eye_center_point_y_local[0]);

					// Values of one UI or more are reset to 0, which removes that eye from the
					// area sum.
					if (center_of_eye_final[0] >= Time_div1) {
						center_of_eye_final[0] = 0;
					}

					if (center_of_eye_final[1] >= Time_div1) {
						center_of_eye_final[1] = 0;
					}

					if (center_of_eye_final[2] >= Time_div1) {
						center_of_eye_final[2] = 0;
					}
				}

				int[] EyeOpeningHeight_final = new int[3];

				if (!isDetectionLevelFailed) {
					int[] ADH_Height_Local_Array = new int[3];

					// Runs the same search with the EyeHeight type; the values it returns are used
					// below as column positions.
					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[2],
						PAM_Level_Global[3] - PAM_Level_Global[2], Time_div1, MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out ADH_Height_Local_Array[2]);

					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[1],
						PAM_Level_Global[2] - PAM_Level_Global[1], Time_div1, MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out ADH_Height_Local_Array[1]);

					MeasurementFunctions.ComputePAM4MaximumEyeOpening(image_array, CrossingPoint, PAM_Level_Global[0],
						PAM_Level_Global[1] - PAM_Level_Global[0], Time_div1, MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out ADH_Height_Local_Array[0]);

					int[] EOH_Preliminary_Center_Local_Array = new int[3];

					int Temp_variable_1, Temp_variable_2;
					// Its return value is used below as a row boundary. It is searched in a window
					// 10% of a UI wide that starts 5% of a UI before the column found above.
					EOH_Preliminary_Center_Local_Array[2] = MeasurementFunctions.ComputeEyeCenterIndex(image_array,
						ADH_Height_Local_Array[2] - (int)(Time_div1 * 0.05), PAM_Level_Global[2],
						PAM_Level_Global[3] - PAM_Level_Global[2], (int)(Time_div1 * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out Temp_variable_1, out Temp_variable_2);

					EOH_Preliminary_Center_Local_Array[1] = MeasurementFunctions.ComputeEyeCenterIndex(image_array,
						ADH_Height_Local_Array[1] - (int)(Time_div1 * 0.05), PAM_Level_Global[1],
						PAM_Level_Global[2] - PAM_Level_Global[1], (int)(Time_div1 * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out Temp_variable_1, out Temp_variable_2);

					EOH_Preliminary_Center_Local_Array[0] = MeasurementFunctions.ComputeEyeCenterIndex(image_array,
						ADH_Height_Local_Array[0] - (int)(Time_div1 * 0.05), PAM_Level_Global[0],
						PAM_Level_Global[1] - PAM_Level_Global[0], (int)(Time_div1 * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight,
						EyeOpeningDefinitionType.Err_1E_01, out Temp_variable_1, out Temp_variable_2);

					int[] EOH_Preliminary_Center_Local_Array2 = new int[3];
					int[] Eye_center_point_y_local_2 = new int[3];

					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint,
						EOH_Preliminary_Center_Local_Array[2], 2, Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Eye_center_point_y_local_2[2], out EOH_Preliminary_Center_Local_Array2[2]);

					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint,
						EOH_Preliminary_Center_Local_Array[1], 2, Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Eye_center_point_y_local_2[1], out EOH_Preliminary_Center_Local_Array2[1]);

					MeasurementFunctions.ComputeEyeCenterIndex(image_array, CrossingPoint,
						EOH_Preliminary_Center_Local_Array[0], 2, Time_div1, MeasurementFunctions.EyeOpeningType.EyeWidth,
						EyeOpeningDefinitionType.Err_1E_01, out Eye_center_point_y_local_2[0], out EOH_Preliminary_Center_Local_Array2[0]);

					// Histogram accumulator that the next two calls fill through ref. It is
					// replaced with a new array before each eye.
					long[] VerticalArray_height = new long[SamplingDataSize_width];

					double local_average, local_mode;
					int local_max;
					long totalHitCount = 0;

					// The window starts Time_div1/20 before the column from the height search and
					// is Time_div1/10 wide. For example, with Time_div1 400 it starts 20 columns
					// earlier and is 40 wide.
					int HorizontalCenter = ADH_Height_Local_Array[0] - Time_div1 / 20;
					int HorizontalWidth = Time_div1 / 10;
					int VerticalCenter = 0;
					int VerticalHeight = EOH_Preliminary_Center_Local_Array[0];

					// Eye 0 is measured over two stacked row windows: from row 0 down to the first
					// boundary, then from the first to the second boundary. Both calls add into
					// the same histogram.
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_average, out local_max, ref VerticalArray_height, ref totalHitCount);

					VerticalCenter = EOH_Preliminary_Center_Local_Array[0];
					VerticalHeight = EOH_Preliminary_Center_Local_Array[1] - EOH_Preliminary_Center_Local_Array[0];
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_mode, out local_max, ref VerticalArray_height, ref totalHitCount);

					int first, second;

					// The height is taken only when CalcHistogramCenter returns false. Spans of
					// 165 rows or more are treated as invalid and set to 0.
					if (!MeasurementFunctions.CalcHistogramCenter(VerticalArray_height,
						EOH_Preliminary_Center_Local_Array[0], EyeOpeningDefinitionType.Err_1E_01,
						out first, out second)) {
						EyeOpeningHeight_final[0] = (second - first);

						if (EyeOpeningHeight_final[0] >= 165) {
							EyeOpeningHeight_final[0] = 0;
						}
					} else {
						EyeOpeningHeight_final[0] = 0;
					}

					// Eye 1 repeats the same steps with windows between boundaries 0–1 and 1–2.
					VerticalArray_height = new long[SamplingDataSize_width];
					HorizontalCenter = ADH_Height_Local_Array[1] - Time_div1 / 20;
					HorizontalWidth = Time_div1 / 10;
					VerticalCenter = EOH_Preliminary_Center_Local_Array[0];
					VerticalHeight = EOH_Preliminary_Center_Local_Array[1] - EOH_Preliminary_Center_Local_Array[0];
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_average, out local_max, ref VerticalArray_height, ref totalHitCount);

					VerticalCenter = EOH_Preliminary_Center_Local_Array[1];
					VerticalHeight = EOH_Preliminary_Center_Local_Array[2] - EOH_Preliminary_Center_Local_Array[1];
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_mode, out local_max, ref VerticalArray_height, ref totalHitCount);

					if (!MeasurementFunctions.CalcHistogramCenter(VerticalArray_height,
						EOH_Preliminary_Center_Local_Array[1], EyeOpeningDefinitionType.Err_1E_01,
						out first, out second)) {
						EyeOpeningHeight_final[1] = (second - first);

						if (EyeOpeningHeight_final[1] >= 165) {
							EyeOpeningHeight_final[1] = 0;
						}
					} else {
						EyeOpeningHeight_final[1] = 0;
					}

					// Eye 2 uses windows between boundaries 1–2 and from boundary 2 to the bottom
					// of the image.
					VerticalArray_height = new long[SamplingDataSize_width];
					HorizontalCenter = ADH_Height_Local_Array[2] - Time_div1 / 20;
					HorizontalWidth = Time_div1 / 10;
					VerticalCenter = EOH_Preliminary_Center_Local_Array[1];
					VerticalHeight = EOH_Preliminary_Center_Local_Array[2] - EOH_Preliminary_Center_Local_Array[1];
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_average, out local_max, ref VerticalArray_height, ref totalHitCount);

					VerticalCenter = EOH_Preliminary_Center_Local_Array[2];
					VerticalHeight = SamplingDataSize_height - EOH_Preliminary_Center_Local_Array[2];
					MeasurementFunctions.CalcMeanModeHistogram(
						image_array,
						HorizontalCenter, VerticalCenter, VerticalHeight, HorizontalWidth,
						MeasurementFunctions.WindowDirections.HorizontalWindow,
						out local_mode, out local_max, ref VerticalArray_height, ref totalHitCount);

					if (!MeasurementFunctions.CalcHistogramCenter(VerticalArray_height,
						EOH_Preliminary_Center_Local_Array[2], EyeOpeningDefinitionType.Err_1E_01,
						out first, out second)) {
						EyeOpeningHeight_final[2] = (second - first);

						if (EyeOpeningHeight_final[2] >= 165) {
							EyeOpeningHeight_final[2] = 0;
						}
					} else {
						EyeOpeningHeight_final[2] = 0;
					}
				}
#endregion

				double EyeAreaArraylocal;
				double EyeHeightAverageArraylocal;

				// Area is the sum over the three eyes of half the product of center_of_eye_final
				// and height. For example, 100 * 50 * 0.5 adds 2500.
				EyeAreaArraylocal = center_of_eye_final[0] * EyeOpeningHeight_final[0] * 0.5 +
									center_of_eye_final[1] * EyeOpeningHeight_final[1] * 0.5 +
									center_of_eye_final[2] * EyeOpeningHeight_final[2] * 0.5;

				// The average includes eyes whose height was set to 0.
				EyeHeightAverageArraylocal = EyeOpeningHeight_final.Average();

				EyeAreaArray[Phase] = EyeAreaArraylocal;
				EyeHeightAverageArray[Phase] = EyeHeightAverageArraylocal;
				optimized_tap_Array[Phase] = linq_optimized_taps_local;
			};

			#region

			// Keeps at most four tasks in flight. When four are running, it waits for any one to
			// finish and removes it before starting the next phase.
			List<Task> taskList = new List<Task>(4);
			for (int i = 0; i < 12; i++) {
				if (taskList.Count >= 4) {
					int waitDone = Task.WaitAny(taskList.ToArray());
					taskList.RemoveAt(waitDone);
				}

				taskList.Add(Task.Factory.StartNew(createJudgeFunction, i));
			}

			// Waits for every remaining task, so all 12 slots are filled before the selection
			// below.
			Task.WaitAll(taskList.ToArray());

			#endregion

			double Cur_Eye_height = 0;
			double Cur_Eye_Area = 0;
			int Max_index = 0;

			// A phase wins if its average height is at least the current best; ties go to the
			// later phase. It also wins if its height is within 98% of the best and its area is at
			// least the current area. In that second case the height reference stays the same:
			// with best 50 and area 2000, a phase with 49.5 and 2100 wins while the reference
			// stays 50.
			for (var i = 0; i < 12; i++) {
				if (Cur_Eye_height <= EyeHeightAverageArray[i]) {
					Cur_Eye_height = EyeHeightAverageArray[i];
					Cur_Eye_Area = EyeAreaArray[i];
					Max_index = i;
				} else if (Cur_Eye_height * 0.98 <= EyeHeightAverageArray[i] && Cur_Eye_Area <= EyeAreaArray[i]) {
					Cur_Eye_Area = EyeAreaArray[i];
					Max_index = i;
				}
			}

			// If every phase averaged 0, each one passes the first test in turn, so phase 11's
			// taps are returned.
			optimumPhaseTaps = optimized_tap_Array[Max_index];

			// Success is returned in every case, including when level detection failed for all
			// phases.
			return TDECQResultState.Success;
		}

		/// <summary>
		/// Returns null outside fast coherent-eye mode, and an empty array when the channel is
		/// disabled or has no result. Otherwise it returns the filtered pattern, rotated when it
		/// holds exactly one PRBS13 period.
		/// </summary>
		public ICollection<double> CreateFilteredInterpolatePatternData(Channel channel,
			ReferenceEqualizer equalized) {
			if (!Data.IsFastCoherentEyeMode) {
				return null;
			}

			if (!Data[channel].Enabled || !Result[channel].Exists) {
				return new double[0];
			}

			ICollection<double> patternCollection =
				new FilteredInterpolatePatternCollection(this, channel, equalized);
			// Alignment runs only when the sample count equals SamplesPerUI * 8191, that is, one
			// full PRBS13 period.
			if (Data.TestPattern == TestPattern.PRBS13 &&
				patternCollection.Count == Data.CaptureDataSamplesPerUI * 8191) {
				double[] patternArray = patternCollection.ToArray();
				int SamplesPerUI = Data.CaptureDataSamplesPerUI;
				byte[][] startOfUISliceSamples =
					new byte[SamplesPerUI][]; // [phaseIndex][sampleIndex]
				double[] diff2ArrayBySampleOffset = new double[SamplesPerUI];

				double[] allSamples = new double[8191];
				// For each sample offset inside the UI, takes one sample per UI and slices the
				// 8191 values into four states at their quartiles. It then adds up the squared
				// distance of each sample from its state's mean. The offset with the least scatter
				// has the cleanest levels.
				for (int OffsetInUI = 0; OffsetInUI < SamplesPerUI; OffsetInUI++) {
					// cut 8191 samples with a step of SamplesPerUI
					int indexOfAllSamples = OffsetInUI;
					for (int indexOf8191Samples = 0; indexOf8191Samples < 8191; indexOf8191Samples++) {
						allSamples[indexOf8191Samples] = patternArray[indexOfAllSamples];
						indexOfAllSamples += SamplesPerUI;
					}

					// Sorting in place is harmless because the array is refilled for each offset
					// and is used only to pick quartiles.
					Array.Sort(allSamples);
					// The quartile indices are 2047, 4095 and 6142.
					var q1 = allSamples[(int)(0.25 * 8190)];
					var q2 = allSamples[(int)(0.50 * 8190)];
					var q3 = allSamples[(int)(0.75 * 8190)];

					startOfUISliceSamples[OffsetInUI] = new byte[8191];
					double[] stateMean = new double[4];
					int[] stateCount = new int[4];

					// encode
					for (int patternIndex = 0; patternIndex < 8191; patternIndex++) {
						var allSamplesIndex = patternIndex * SamplesPerUI + OffsetInUI;
						byte state = patternArray[allSamplesIndex] < q1
							? (byte)0
							: patternArray[allSamplesIndex] < q2
								? (byte)1
								: patternArray[allSamplesIndex] < q3
									? (byte)2
									: (byte)3;

						startOfUISliceSamples[OffsetInUI][patternIndex] = state;
						stateMean[state] += patternArray[allSamplesIndex];
						stateCount[state]++;
					}

					double[] stateMeans = new double[4];
					// A state with no samples gets mean 0 instead of dividing by zero.
					stateMeans[0] = stateCount[0] == 0 ? 0.0 : stateMean[0] / stateCount[0];
					stateMeans[1] = stateCount[1] == 0 ? 0.0 : stateMean[1] / stateCount[1];
					stateMeans[2] = stateCount[2] == 0 ? 0.0 : stateMean[2] / stateCount[2];
					stateMeans[3] = stateCount[3] == 0 ? 0.0 : stateMean[3] / stateCount[3];

					// calc diff
					for (int i = 0; i < 8191; i++) {
						var diff = patternArray[i * SamplesPerUI + OffsetInUI] -
									 stateMeans[startOfUISliceSamples[OffsetInUI][i]];
						// each state square
						diff2ArrayBySampleOffset[OffsetInUI] += diff * diff;
					}
				}

				double xx = 0.0;
				double yy = 0.0;

				double minDiff2 = diff2ArrayBySampleOffset.Min();

				for (int OffsetInUI = 0; OffsetInUI < SamplesPerUI; OffsetInUI++) {
					// new mean
					var power = Math.Pow(1.0 / diff2ArrayBySampleOffset[OffsetInUI] * minDiff2, 100.0);
					// Averages the offsets as angles on a circle, so offsets at both ends of the
					// UI average across the wrap instead of toward the middle. For example, with
					// SamplesPerUI 16, equal weights at 15 and 1 give angle 0, which maps to 0.
					var angle = 2 * Math.PI * OffsetInUI / SamplesPerUI;
					xx += power * Math.Cos(angle);
					yy += power * Math.Sin(angle);
				}

				double sliceSampleOffset = (Math.Atan2(yy, xx) / 2.0 / Math.PI * SamplesPerUI + SamplesPerUI) % SamplesPerUI;

				long streamSampleOffset = 0;
				// GetInPhaseDataSetIndex
				int bestSliceSampleOffset = (int)Math.Round(sliceSampleOffset) % SamplesPerUI;

				int minDiff = int.MaxValue;
				var inPhaseDataSet = startOfUISliceSamples[bestSliceSampleOffset];
				// The state sequence is doubled so that every rotation can be read as one
				// contiguous 8191-entry window.
				byte[] tempArray = new byte[8191 * 2];
				// create 2xPRBS13 array
				Buffer.BlockCopy(inPhaseDataSet, 0, tempArray, 0, 8191);
				Buffer.BlockCopy(inPhaseDataSet, 0, tempArray, 8191, 8191);

				int startOfDataSet = 0;
				// Tries all 8191 rotations against the PRBS13 reference, scoring each by the sum
				// of absolute state differences. The first lowest score is kept. This costs about
				// 67 million comparisons.
				for (int tryInPhaseIndex = 0; tryInPhaseIndex < 8191; tryInPhaseIndex++) {
					int tempDiff = 0;
					for (int index = 0; index < 8191; index++) {
						int diff = PRBS13[index] - tempArray[tryInPhaseIndex + index];
						tempDiff += Math.Abs(diff);
					}

					if (tempDiff < minDiff) {
						minDiff = tempDiff;
						startOfDataSet = tryInPhaseIndex;
					}
				}

				// Converts the symbol start into a sample index.
				streamSampleOffset = startOfDataSet * SamplesPerUI;

				// Adds the rounded slice offset minus half a UI, so the cut lands half a UI before
				// the best sampling point. For example, with SamplesPerUI 16, start 100 and slice
				// 5, the result is 1600 + 5 - 8 = 1597.
				var sliceSampleOffsetCorrectByDPhaseEstimator = streamSampleOffset +
						((int)Math.Round(sliceSampleOffset) - SamplesPerUI / 2);

				// Wraps the offset into [0, length), because subtracting half a UI can make it
				// negative.
				sliceSampleOffsetCorrectByDPhaseEstimator %= patternArray.Length;
				if (sliceSampleOffsetCorrectByDPhaseEstimator < 0)
					sliceSampleOffsetCorrectByDPhaseEstimator += patternArray.Length;

				// Rotates the array left so that the chosen sample becomes element 0.
				double[] alignedPattern = new double[patternArray.Length];
				Array.Copy(patternArray, (int)sliceSampleOffsetCorrectByDPhaseEstimator, alignedPattern, 0, patternArray.Length - (int)sliceSampleOffsetCorrectByDPhaseEstimator);
				Array.Copy(patternArray, 0, alignedPattern, patternArray.Length - (int)sliceSampleOffsetCorrectByDPhaseEstimator, (int)sliceSampleOffsetCorrectByDPhaseEstimator);
				patternCollection = alignedPattern;
			}

			return patternCollection;
		}
		
		/// <summary>
		/// Turns each nonzero sample into hits in PixelDB[column, row]. The row comes from the
		/// channel's vertical scale and the column from the phase factor plus delay and dither.
		/// Each point is stamped once in every UI shown across the screen.
		/// </summary>
		public static void CreatePixelDBfromSamplingData(
			AbstractBackgroundData parentData,
			AbstractBackgroundChannelData channelData,
			double[][] samplingDataArry,
			int[,] PixelDB,
			IPhaseFactor phaseFactor
		) {
			// The view runs from ScaleOffset minus 5 divisions and spans 10 divisions.
			double scaleMin = channelData.ScaleOffset - channelData.Scale_div1e3 * 5.0;
			double scaleRange = channelData.Scale_div1e3 * 10.0;

			int PixelDBWidth = PixelDB.GetLength(0);
			int pixelDBHeight = PixelDB.GetLength(1);
			double doublePixelDBWidth = PixelDBWidth;
			double delayUI = channelData.DelayUI;

			// Rows per signal unit and columns per UI.
			double YResolution = pixelDBHeight / scaleRange;
			double XResolution = doublePixelDBWidth / parentData.BitOnScreen;

			// Every array is assumed to have the same length as the first one.
			int WaveformSamples = samplingDataArry.First().Length;

			double[] xPoints = new double[WaveformSamples];
			int[,] yPoints = new int[samplingDataArry.Length, WaveformSamples];
			// Worker k handles samples k, k+4, k+8 and so on. The four workers therefore write
			// disjoint entries of xPoints and yPoints.
			Action<object> pointsFunction =
				(object state) => {
					int wantedIndex = (int)state;
					// Each worker gets its own Random, seeded with its index, so the dither
					// repeats from run to run and no Random instance is shared across threads.
					Random dither = new Random(wantedIndex);

					Func<int, double> CalcDitherDelegate;

					// In the disable mode, the index-based CalcDitherUI overload is used instead
					// of random dither.
					if (parentData.RandomDitherDisableMode) {
						CalcDitherDelegate = phaseFactor.CalcDitherUI;
					} else {
						CalcDitherDelegate = (int index) => {
							return phaseFactor.CalcDitherUI(dither);
						};
					}

					for (int i = wantedIndex; i < WaveformSamples; i += 4) {
						// A single wrap brings x into [0, width); x is assumed to lie within one
						// screen width of that range.
						double x = (phaseFactor.GetPhaseUI(i) + delayUI + CalcDitherDelegate(i)) * XResolution;
						if (x < 0.0) {
							x += doublePixelDBWidth;
						} else if (x >= doublePixelDBWidth) {
							x -= doublePixelDBWidth;
						}

						xPoints[i] = x;

						for (int y = 0; y < samplingDataArry.Length; y++) {
							double drawY = samplingDataArry[y][i];
							// Zero samples are marked -1 and skipped when drawing.
							if (drawY == 0.0) {
								// index not exists
								yPoints[y, i] = -1;
								continue;
							}

							// Rows are flipped so that higher values land nearer row 0, then
							// clamped to the view. For example, with height 256, bottom -120 and
							// range 440, value 100 lands on row 256 - (int)(128.5) = 128.
							int outPoint = pixelDBHeight - (int)((drawY - scaleMin) * YResolution + 0.5);
							// limits the point to view area
							if (outPoint >= pixelDBHeight)
								outPoint = pixelDBHeight - 1;
							else if (outPoint < 0)
								outPoint = 0;

							yPoints[y, i] = outPoint;
						}
					}
				};

			List<Task> taskList = new List<Task>(4);
			// Workers 1–3 run as tasks while worker 0 runs on the calling thread. All four must
			// finish before drawing.
			for (int i = 1; i < 4; i++)
				taskList.Add(Task.Factory.StartNew(pointsFunction, i));
			pointsFunction(0);

			Task.WaitAll(taskList.ToArray());

			double screenOneUIWidth = (double)PixelDBWidth / parentData.BitOnScreen;
			// Hits are added on one thread after the wait, so the increments to PixelDB do not
			// race.
			for (int dataIndex = 0; dataIndex < samplingDataArry.Length; dataIndex++) {
				for (int inPhaseIndex = 0; inPhaseIndex < WaveformSamples; inPhaseIndex++) {
					var pointY = yPoints[dataIndex, inPhaseIndex];
					if (pointY == -1) continue;

					var eyeFlowIndex = (double)xPoints[inPhaseIndex];
					// Each point is stamped BitOnScreen times, one UI apart, wrapping past the
					// right edge.
					for (int oneUIIndex = 0; oneUIIndex < parentData.BitOnScreen; oneUIIndex++) {
						var pointX = (int)eyeFlowIndex;
						++PixelDB[pointX, pointY];
						eyeFlowIndex += screenOneUIWidth;
						if (eyeFlowIndex >= PixelDBWidth)
							eyeFlowIndex -= PixelDBWidth;
					}
				}
			}
		}
		
		/// <summary>
		/// Draws every point once into the single-UI band centered on screen, then fills the other
		/// columns by copying that band. This gives the same repeated-UI picture with one stamp per
		/// point.
		/// </summary>
		public static void CreatePixelDBfromSamplingDataFast(
			AbstractBackgroundData parentData,
			AbstractBackgroundChannelData channelData,
			double[][] samplingDataArry,
			int[,] PixelDB,
			IPhaseFactor phaseFactor
		) {
			double scaleMin = channelData.ScaleOffset - channelData.Scale_div1e3 * 5.0;
			double scaleRange = channelData.Scale_div1e3 * 10.0;
			int PixelDBWidth = PixelDB.GetLength(0);
			int pixelDBHeight = PixelDB.GetLength(1);
			double doublePixelDBWidth = PixelDBWidth;
			double baseOneUIWidth = (double)PixelDBWidth / parentData.BitOnScreen;
			// Left edge of the center band. For example, width 800 with 2 UIs gives a UI width of
			// 400 and a start of 200, so the band runs from 200 to 600.
			double centerStartIndex = (PixelDBWidth / 2.0) - (baseOneUIWidth / 2.0);
			double delayUI = channelData.DelayUI;

			double YResolution = pixelDBHeight / scaleRange;
			double XResolution = doublePixelDBWidth / parentData.BitOnScreen;

			int WaveformSamples = samplingDataArry.First().Length;

			double[] xPoints = new double[WaveformSamples];
			int[,] yPoints = new int[samplingDataArry.Length, WaveformSamples];
			Action<object> pointsFunction =
				(object state) => {
					int wantedIndex = (int)state;
					Random dither = new Random(wantedIndex);

					Func<int, double> CalcDitherDelegate;

					if (parentData.RandomDitherDisableMode) {
						CalcDitherDelegate = phaseFactor.CalcDitherUI;
					} else {
						CalcDitherDelegate = (int index) => {
							return phaseFactor.CalcDitherUI(dither);
						};
					}

					// Splits the samples into four contiguous chunks of ceil(n/4). For example, 10
					// samples give chunks 0–2, 3–5, 6–8 and 9.
					int oneThreadSamples = (WaveformSamples - 1) / 4 + 1;
					int minIndex = wantedIndex * oneThreadSamples;
					int exclusiveMaxIndex = Math.Min((wantedIndex + 1) * oneThreadSamples, WaveformSamples);
					for (int i = minIndex; i < exclusiveMaxIndex; i++) {
						double x = (phaseFactor.GetPhaseUI(i) + delayUI + CalcDitherDelegate(i)) * XResolution;
						// Shifts x by whole UIs until it lies within the center band.
						while (x < centerStartIndex) {
							x += baseOneUIWidth;
						}

						while (x > centerStartIndex + baseOneUIWidth) {
							x -= baseOneUIWidth;
						}

						xPoints[i] = x;
					}

					for (var y = 0; y < samplingDataArry.Length; y++) {
						for (int i = minIndex; i < exclusiveMaxIndex; i++) {
							double drawY = samplingDataArry[y][i];
							if (drawY == 0.0) {
								// index not exists
								yPoints[y, i] = -1;
								continue;
							}

							int outPoint = pixelDBHeight - (int)((drawY - scaleMin) * YResolution + 0.5);
							// limits the point to view area
							if (outPoint >= pixelDBHeight)
								outPoint = pixelDBHeight - 1;
							else if (outPoint < 0)
								outPoint = 0;

							yPoints[y, i] = outPoint;
						}
					}
				};

			List<Task> taskList = new List<Task>(4);
			for (int i = 1; i < 4; i++)
				taskList.Add(Task.Factory.StartNew(pointsFunction, i));
			pointsFunction(0);

			Task.WaitAll(taskList.ToArray());

			// Hits are added on one thread after all workers finish.
			for (int dataIndex = 0; dataIndex < samplingDataArry.Length; dataIndex++) {
				for (int inPhaseIndex = 0; inPhaseIndex < WaveformSamples; inPhaseIndex++) {
					var pointY = yPoints[dataIndex, inPhaseIndex];
					if (pointY == -1) continue;

					var pointX = (int)xPoints[inPhaseIndex];
					++PixelDB[pointX, pointY];
				}
			}

			// Copying is needed only when at least two UIs are shown.
			if (parentData.BitOnScreen >= 2) {
				// The source starts at the first multiple of the UI width at or after the band
				// start, which keeps the copied columns in phase. In the 800/2 example, the source
				// starts at 400. Columns 0–199 receive 400–599, the band 200–599 is skipped, and
				// the source wraps to 200, so columns 600–799 receive 200–399.
				double next = 0.0;
				while (next < centerStartIndex) {
					next += baseOneUIWidth;
				}

				var sourceColumn = (int)next;

				var targetColumn = (int)centerStartIndex;
				var width = (int)baseOneUIWidth;

				for (int oneUIIndex = 0; oneUIIndex < PixelDBWidth; oneUIIndex++) {
					if (oneUIIndex == targetColumn) {
						oneUIIndex += width;
					}

					if (sourceColumn >= targetColumn + width) {
						sourceColumn = targetColumn;
					}

					for (var pointY = 0; pointY < pixelDBHeight; pointY++) {
						PixelDB[oneUIIndex, pointY] = PixelDB[sourceColumn, pointY];
					}

					++sourceColumn;
				}
			}
		}

		/// <summary>
		/// Any caller can read it, but only ScopeModel can assign it.
		/// </summary>
		public object ScreenCaptureLock { get; private set; }
	}
}
