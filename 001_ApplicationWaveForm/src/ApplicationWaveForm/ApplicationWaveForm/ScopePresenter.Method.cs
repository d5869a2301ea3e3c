/*
 * Adds measurement-driven setup routines to ScopePresenter: a multi-channel auto-scale,
 * divide-ratio detection over pixel-density buffers, optical responsivity and conversion-gain
 * correction, and calibration entry points for the GUI and remote use. The auto-scale and
 * optical-correction routines follow one pattern. They take per-channel Monitor locks, stop
 * measurement, switch channels to one-shot sampling, start measurement, and poll Running flags
 * with 1 ms sleeps until capture ends. They then apply the results, and release the locks and
 * restart measurement in a finally block. Pixel buffers are indexed [x, y], with width as
 * dimension 0 and height as dimension 1. View refreshes are posted with BeginInvoke when the
 * caller is off the UI thread.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ApplicationWaveForm {
	partial class ScopePresenter {
		/// <summary>
		/// Captures one-shot waveforms on measChannels, derives scale, offset and delay from them,
		/// and applies all or part of the result depending on autoScaleType. Both per-channel locks
		/// of every control channel are held for the whole run and released in finally by the same
		/// loop order. Each control channel is flagged as MultiAutoScaleRunning while the run
		/// lasts, which is what AutoScaleRunning reports.
		/// </summary>
		private void AutoScaleAction(Scope.Channels measChannels, Scope.Channels controlChannels, AutoScaleBackgroundData modelData, Scope.AutoScaleType autoScaleType, Scope.TaskCompleteType taskCompleteType) {
			try {
				WaitStatusRegisterTaskEnd();
				// Evaluated before any channel setting changes, so it reflects the tracking state
				// the run started with; an X-only auto-scale never triggers the amplitude
				// alignment step below.
				bool channelMathAutoScaling = autoScaleType != Scope.AutoScaleType.XScale && modelData.ScaleOffsetTrackingEnabled;
				foreach (var ch in controlChannels.ToChannelList()) {
					Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
					Monitor.Enter(Model.Data[ch].AutoScaleTaskUpdateParameterLock);
					Model.Data[ch].MultiAutoScaleRunning = true;
				}
				// BeginInvoke posts the refresh without waiting, so this thread does not block on
				// the UI while it holds the channel locks.
				if (ScopeMainView.InvokeRequired) {
					ScopeMainView.BeginInvoke(new Action(ScopeMainView.UpdateView));
				}
				else {
					ScopeMainView.UpdateView();
				}
				// The returned set is what gets restarted at the end; with Run completion the
				// measured channels are added so they resume afterwards even if they were stopped.
				var activeChannels = StopAndClearMeasurement(controlChannels);
				if (taskCompleteType == Scope.TaskCompleteType.Run) {
					activeChannels |= measChannels;
				}
				// Only coherent eye mode with a Step test pattern uses BitOnScreen here; every
				// other mode gives 1, which skips the reordering step further down.
				int measCount = (ScopeExtension.IsCoherentEyeMode(modelData.SamplingMode) && modelData.TestPattern == Scope.TestPattern.Step) ? modelData.BitOnScreen : 1;
				// These arrays are indexed by (int)channel and sized to every channel, so slots
				// for channels outside measChannels stay null.
				AutoScaleResult[] oldParam_ChArray = new AutoScaleResult[Scope.ChannelArray.Length];
				List<double[]>[] sampleDataList_ChArray = new List<double[]>[Scope.ChannelArray.Length];
				IPhaseFactor waveformFactor = null;
				double[][] sortSampleData_ChArray = new double[Scope.ChannelArray.Length][];
				foreach (var ch in measChannels.ToChannelList()) {
					sampleDataList_ChArray[(int)ch] = new List<double[]>();
					// Saved values are the fallback when a channel yields no data, and also supply
					// whichever half (amplitude or timing) the chosen auto-scale type leaves
					// unchanged.
					oldParam_ChArray[(int)ch] = new AutoScaleResult() {
						yScale = Model.Data[ch].Scale,
						yOffset = Model.Data[ch].ScaleOffset,
						Delay = Model.Data[ch].Delay
					};
					if (!modelData[ch].Optical) {
						Model.Data[ch].ScaleOffset = 0;
					}
					// Skew is zeroed so the captured waveform's delay is measured from zero and
					// can be applied directly later.
					Model[ch].UpdateSkew(0);
					// Runs once per captured waveform and appends it to the channel's list.
					// waveformFactor is a single shared variable, so after capture it holds the
					// factor from whichever callback ran last, and that one value is used for
					// every channel's conversion.
					Action<MeasurementData, Scope.Channel> func = (data, channel) => {
						var step = Scope.ToFilteredStep(modelData[channel].DisplayEqualizerWaveform);
						sampleDataList_ChArray[(int)channel].Add(data[channel].ExecutingSampleData[step]);
						waveformFactor = data[channel][step].PhaseFactorForWaveform;
					};
					Model[ch].UpdateSamplingOnceExecutedMode(true);
					Model.Data[ch].SamplingOnceLimitActualCount = 4096;
					Model.Data[ch].SamplingOnceWaveformAction = func;
				}
				StartMeasurement(measChannels);
				// スキャナ動作中はだめ
				bool running;
				// Sleeps at least once before checking, then ORs the Running flags of all measured
				// channels; the loop ends only when none of them reports Running.
				do {
					running = false;
					Thread.Sleep(1);
					foreach (var ch in measChannels.ToChannelList()) {
						running |= Model[ch].Running;
					}
				} while (running);
				AutoScaleResult[] autoScaleResult_ChArray = new AutoScaleResult[Scope.ChannelArray.Length];
				foreach (var ch in measChannels.ToChannelList()) {
					// A channel that produced no one-shot data keeps its previous scale, offset
					// and delay.
					if (!Model[ch].IsExistsSamplingOnceWaveformData) {
						autoScaleResult_ChArray[(int)ch] = oldParam_ChArray[(int)ch];
					}
					else {
						List<double[]> list = new List<double[]>();
						foreach (var arr in sampleDataList_ChArray[(int)ch]) {
							if (modelData.FastCoherentEyeMode) {
								list.Add(SamplingDataFunctions.ConvertFastPatternLockModeBuffer(arr, waveformFactor));
							}
							else {
								list.Add(arr);
							}
						}
						// Interleaves the waveforms column by column: element i*list_count + j is
						// list[j][i], so [a0,a1] and [b0,b1] become [a0,b0,a1,b1]. Every waveform
						// is read with the length of the first one.
						if (list.Count != 0) {
							var dataSize = list[0].Length;
							var list_count = list.Count;
							List<double> flattenList = new List<double>(list_count * dataSize);
							for (int i = 0; i < dataSize; i++) {
								for (int j = 0; j < list_count; j++) {
									flattenList.Add(list[j][i]);
								}
							}
							var sampleData = flattenList.ToArray();
							// Expands each sample into measCount rows and reads them back in a
							// stride pattern. With measCount 2 and [s0,s1,s2,s3], row 0 is
							// [s0,s0,s1,s1], row 1 is [s2,s2,s3,s3], and the read-back gives
							// [s0,s2,s1,s3].
							if (measCount > 1) {
								var sampleDataSize = sampleData.Length;
								var _2DimensionSampleData = new double[measCount, sampleDataSize];
								for (int i = 0, count = _2DimensionSampleData.Length; i < count; i++) {
									int dim0 = i / sampleDataSize;
									int dim1 = i % sampleDataSize;
									_2DimensionSampleData[dim0, dim1] = sampleData[i / measCount];
								}
								List<double> convertSampleData = new List<double>(sampleDataSize);
								for (int i = 0; i < sampleDataSize; i++) {
									int v0 = i % measCount;
									int v1 = i - v0;
									convertSampleData.Add(_2DimensionSampleData[v0, v1]);
								}
								sampleData = convertSampleData.ToArray();
							}

							// Kept only for the PixelDB sample-data log written after the run.
							sortSampleData_ChArray[(int)ch] = sampleData;

							autoScaleResult_ChArray[(int)ch] = MeasurementFunctions.CalculateAutoScale(sampleData);
							// The computed amplitude is divided by twice the PAM4 base cell and
							// truncated by the uint cast.
							autoScaleResult_ChArray[(int)ch].yScale = (uint)(autoScaleResult_ChArray[(int)ch].yScale / (Model.Data.PAM4AutoScaleAmplitudeBaseCell * 2));
							// Multiplies by the bit period in picoseconds; for example, 0.5 at
							// 25e9 Hz becomes 0.5 × 40 = 20.
							autoScaleResult_ChArray[(int)ch].Delay *= 1.0 / modelData.BitRate_Hz * 1.0e+12;
							if (ScopeExtension.IsPulseMode(modelData.SamplingMode)) {
								autoScaleResult_ChArray[(int)ch].Delay = 0;
							}
							// Scale and offset are clamped independently to the channel's min/max
							// limits; delay is not clamped.
							if (autoScaleResult_ChArray[(int)ch].yScale < modelData[ch].yMinScale) {
								autoScaleResult_ChArray[(int)ch].yScale = modelData[ch].yMinScale;
							}
							if (autoScaleResult_ChArray[(int)ch].yScale > modelData[ch].yMaxScale) {
								autoScaleResult_ChArray[(int)ch].yScale = modelData[ch].yMaxScale;
							}
							if (autoScaleResult_ChArray[(int)ch].yOffset < modelData[ch].yMinOffset) {
								autoScaleResult_ChArray[(int)ch].yOffset = modelData[ch].yMinOffset;
							}
							if (autoScaleResult_ChArray[(int)ch].yOffset > modelData[ch].yMaxOffset) {
								autoScaleResult_ChArray[(int)ch].yOffset = modelData[ch].yMaxOffset;
							}
						}
					}
				}
				// XScale keeps the old amplitude and applies the new delay, YScale keeps the old
				// delay and applies the new amplitude, and any other type applies both.
				foreach (var ch in measChannels.ToChannelList()) {
					var paramAmp = (autoScaleType == Scope.AutoScaleType.XScale) ? oldParam_ChArray[(int)ch] : autoScaleResult_ChArray[(int)ch];
					Model.Data[ch].Scale = paramAmp.yScale;
					Model.Data[ch].ScaleOffset = paramAmp.yOffset;
					var paramTiming = (autoScaleType == Scope.AutoScaleType.YScale) ? oldParam_ChArray[(int)ch] : autoScaleResult_ChArray[(int)ch];
					Model[ch].UpdateSkew(paramTiming.Delay);
				}
				if (channelMathAutoScaling) {
					Model.AlignChannelAmplitude(Model.Active.Channel);
				}

				UpdateYParameterViewsFromAmplitude();
				if (ScopeExtension.IsEyeMode(modelData.SamplingMode) || ScopeExtension.IsCoherentEyeMode(modelData.SamplingMode)) {
					// The mask selects every channel bit that was not active before the run; those
					// channels are cleared and told to reuse sampled and filtered data.
					var clearCahnnels = (Scope.Channels)int.MaxValue & ~activeChannels;
					UpdateMeasurementStateRequest(clearCahnnels, Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest | Scope.MeasurementStateRequest.ReuseFilteredDataFlag);
					// ユーザーが止めていたら計測再開する。止めていないなら再開計測されるはず
					if (activeChannels != 0) {
						// One-shot mode is switched off before restarting, so these channels
						// resume continuous measurement.
						foreach (var ch in activeChannels.ToChannelList()) {
							Model[ch].UpdateSamplingOnceExecutedMode(false);
						}
						StartMeasurement(activeChannels);
					}
				}
				else {
					// Outside eye modes, control channels that were not running get one extra
					// one-shot capture (3 limit time, 4096 count), copying their current signal,
					// accumulation and averaging settings. With AfterCalculate completion, the
					// measured channels are left out of this capture.
					foreach (var ch in controlChannels.ToChannelList()) {
						Model[ch].UpdateSamplingOnceExecutedMode(false);
					}
					var channels = controlChannels;
					if (taskCompleteType == Scope.TaskCompleteType.AfterCalculate) {
						channels &= ~measChannels;
					}
					var start_list = (channels & ~activeChannels).ToChannelList();
					foreach (var ch in start_list) {
						Model[ch].UpdateSamplingOnceExecutedMode(true);
						Model.Data[ch].SamplingOnceLimitTime = 3;
						Model.Data[ch].SamplingOnceLimitActualCount = 4096;
						Model.Data[ch].SamplingOnceSignalType = Model.Data[ch].SignalType;
						Model.Data[ch].SamplingOnceAccumulationType = Model.Data[ch].AccumulationType;
						Model.Data[ch].SamplingOnceAveragingEnabled = Model.Data[ch].AveragingEnabled;
					}
					// The start is skipped when no channel remains, but the wait loop below still
					// runs once and exits after one sleep when start_list is empty.
					if (channels != 0) {
						StartMeasurement(channels);
					}
					// スキャナ動作中はだめ
					do {
						running = false;
						Thread.Sleep(1);
						foreach (var ch in start_list) {
							running |= Model[ch].Running;
						}
					} while (running);
				}
				// PixelDBログ
				ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.MultiAutoScaleEye, (textWriter, delimiter) => {
					ScopeLogFormat.WriteMultiAutoScaleSampleDatas(textWriter, delimiter, sortSampleData_ChArray, measChannels);
				});
				// セットアップファイルログ
				ScopePixelDBLogger.Instance.DumpSettingFile(ScopePixelDBLogger.PixelDBType.MultiAutoScaleCompleted, Model);
				if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled) {
					// The delayed log runs on a worker task and waits 1000 ms before writing; the
					// channel set is passed as task state rather than captured.
					Task.Factory.StartNew((state) => {
						var channels = (Scope.Channels)state;
						Thread.Sleep(1000);
						ScopePixelDBLogger.Instance.DumpPixelDBLog(ScopePixelDBLogger.PixelDBType.MultiAutoScaleCompleted, (textWriter, delimiter) => {
							// サンプル数平均ログ
							ScopeLogFormat.WriteSampleCountAverage(textWriter, delimiter, Model, channels);
							// PixelDBログ
							ScopeLogFormat.WritePixelDBText(textWriter, delimiter, Model, channels);
						});
					}, measChannels);
				}
			}
			finally {
				// Runs even when the body throws: it clears one-shot mode, releases both locks and
				// the running flag per control channel, and then refreshes any open dialog, quick
				// menu, twiddle label and the main view on the UI thread.
				foreach (var ch in controlChannels.ToChannelList()) {
					Model[ch].UpdateSamplingOnceExecutedMode(false);
					Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
					Monitor.Exit(Model.Data[ch].AutoScaleTaskUpdateParameterLock);
					Model.Data[ch].MultiAutoScaleRunning = false;
				}
				Action update = () => {
					if (ScopeMainView.CurrentSettingDialog != null) { ScopeMainView.CurrentSettingDialog.UpdateView(); }
					if (ScopeMainView.CurrentQuickMenu != null) { ScopeMainView.CurrentQuickMenu.UpdateView(); }
					ScopeMainView.UpdateTwiddlePopupLabel();
					ScopeMainView.UpdateView();
				};
				if (ScopeMainView.InvokeRequired) {
					ScopeMainView.BeginInvoke(update);
				}
				else {
					update();
				}
			}
		}

		/// <summary>
		/// True while any of channels A through D has its multi auto-scale flag set.
		/// </summary>
		public bool AutoScaleRunning {
			get {
				if (Model.Data[Scope.Channel.A].MultiAutoScaleRunning ||
					Model.Data[Scope.Channel.B].MultiAutoScaleRunning ||
					Model.Data[Scope.Channel.C].MultiAutoScaleRunning ||
					Model.Data[Scope.Channel.D].MultiAutoScaleRunning) {
					return true;
				}
				return false;
			}
		}

		public void RunDivideRatioDetect() {
			// The flag is set only around this RunAutoScale call and is cleared when the call
			// returns.
			Model.Data.OnlyDetectDivideRatioParameter = true;
			RunAutoScale(Scope.AutoScaleType.Full);
			Model.Data.OnlyDetectDivideRatioParameter = false;
		}

		/// <summary>
		/// Estimates a repeat count from a pixel buffer. It sums 20 rows per column, smooths the
		/// sums with a 7-column RMS and then a 7-column moving average, removes the mean, runs an
		/// FFT, and returns the first bin from 1 to 49 whose magnitude reaches 40% of the largest.
		/// The buffer must be at least 50 columns wide for the bins read here.
		/// </summary>
		public static int SearchDivideRatioPAM4(int[,] PixelDBBuffer, bool doPeakSearch) {
			var width = PixelDBBuffer.GetLength(0);
			var height = PixelDBBuffer.GetLength(1);

			int[] gatherY = null;
			int maxGap = 0;
			int searchBestPoint = 0; {
				//探索領域
				int start = (int)(height * 3.5 / 10.0);
				int end = (int)(height * 6.5 / 10.0);
				if (doPeakSearch) {
					for (int pos = start; pos < end; pos += 5) {
						// 20テーブルで探索する。斜めを検出しないようにするため。
						int[] gatherTable = new int[width];
						for (int x = 0; x < width; x++) {
							for (int y = pos - 10; y < pos + 10; y++) {
								gatherTable[x] += PixelDBBuffer[x, y];
							}
						}
						// 公差を判定する
						var gap = gatherTable.Max() - gatherTable.Min();
						if (maxGap < gap) {
							maxGap = gap;
							searchBestPoint = pos;
							gatherY = gatherTable;
						}
					}
				}
				else {
					// Without peak search, the band is centred on half of
					// Scope.SamplingDataSize.Height, not on the buffer's own height.
					var sampleDataSize = Scope.SamplingDataSize;
					int gY = sampleDataSize.Height / 2;
					searchBestPoint = gY;
					gatherY = new int[width];
					for (int x = 0; x < width; x++) {
						for (int y = gY - 10; y < gY + 10; y++) {
							gatherY[x] += PixelDBBuffer[x, y];
						}
					}
				}
			}

			// Zero means no band ever showed any variation (or the search range was empty), and 1
			// is returned without running the FFT.
			if (searchBestPoint == 0) {
				return 1;
			}
			double[] shiftedGatherY = new double[width];

			int[] gatherYSquared = new int[width];
			for (int x = 0; x < width; x++) {
				gatherYSquared[x] = gatherY[x] * gatherY[x];
			}

			double[] rms_y_array = new double[width];
			for (int x = 0; x < width; x++) {
				int rmsY_window = 3;
				double rmsY_sum = 0;
				int rmsY_count = 0;
				for (int i = -rmsY_window; i <= rmsY_window; i++) {
					if (x + i >= 0 && x + i < width) {
						rmsY_count += 1;
						rmsY_sum += gatherYSquared[x + i];
					}
				}

				if (rmsY_count > 0) {
					rms_y_array[x] = Math.Sqrt(rmsY_sum / rmsY_count);
				}
			}

			for (int x = 0; x < width; x++) {
				int filter_window = 3;
				double filter_sum = 0;
				int filter_count = 0;
				for (int i = -filter_window; i <= filter_window; i++) {
					if (x + i >= 0 && x + i < width) {
						filter_count += 1;
						filter_sum += rms_y_array[x + i];
					}
				}

				if (filter_count > 0) {
					shiftedGatherY[x] = filter_sum / filter_count;
				}
			}

			var offset = shiftedGatherY.Average();
			var centeredGatherY = shiftedGatherY.Select((a) => {
				return a - offset;
			}).ToArray();
			

			var realData = new double[gatherY.Length];
			var imagData = new double[gatherY.Length];

			AppMngWrapper.fft(centeredGatherY, realData, imagData, gatherY.Length);


			//ここのデータを描画して波形を見ると周期がわかる。
			var NUM_FFT = 50;
			// gain[0] is left at 0, so the DC bin never wins unless every magnitude is zero, in
			// which case index 0 qualifies and 0 is returned.
			var gain = new double[NUM_FFT];
			for (int i = 1; i < NUM_FFT; i++) {
				gain[i] = Math.Sqrt(realData[i] * realData[i] + imagData[i] * imagData[i]);
			}
			var englishTest = gain.Select((item, index) => new { Index = index, Value = item }).Where(item => item.Value >= gain.Max() * 0.4).Select(item => item.Index).First();
			return englishTest;
		}

		/// <summary>
		/// Counts signal segments in a band around the mean level of a pixel buffer. It returns
		/// false with numberOfEdge set to a value from 1 to 99 when detection succeeds, and returns
		/// true otherwise, including when the upper/lower difference is too small.
		/// </summary>
		public bool AutoDetectDivideRatioParamter(Scope.Channel channel, int[,] pixelDBAutoDetectBuffer, out ushort numberOfEdge) {
			numberOfEdge = 0;
			var PixelDBBuffer = pixelDBAutoDetectBuffer;

			double editConvGain = Model.Result[channel][Scope.ReferenceEqualizer.Off].SamplingDataAverage;
			double ampScale = 0;
			double ampOffset = 0;
			// With channel math enabled, scale and offset come from the math settings instead of
			// the channel's own settings.
			if (!Model.Data.ChannelMathEnabled) {
				ampScale = Model.Data[channel].Scale / 1000d;
				ampOffset = Model.Data[channel].ScaleOffset;
			}
			else {
				ampScale = ScopeCalculator.ConvertFromUIScale(Model.ChannelMathScale);
				ampOffset = Model.ChannelMathOffset * 1000d;
			}

			//PixelDB結果からの真中
			int width = PixelDBBuffer.GetLength(0);
			int height = PixelDBBuffer.GetLength(1);
			double topVoltage = ampScale * 5 + ampOffset;
			double perHeightVoltage = ampScale * 5 * 2 / (double)height;
			// Maps the average sample value to a row, counting down from the top of the screen.
			// For example, with scale 0.1, offset 0 and height 200, the top is 0.5 and each row is
			// 0.005, so an average of 0.1 gives row (0.5-0.1)/0.005 = 80.
			int divideRatioLocation = (int)((topVoltage - editConvGain) / perHeightVoltage);

			if (divideRatioLocation < 0) {
				divideRatioLocation = 0;
			}
			else if (divideRatioLocation > height) {
				divideRatioLocation = height;
			}

			double SUM_ABS = 0;
			int DATA_NUM_ABS = 0;

			MeasurementFunctions.CalcMeanMode(PixelDBBuffer, 0, divideRatioLocation - height / 120, height / 60, width, MeasurementFunctions.WindowDirections.VerticalWindow, out SUM_ABS, out DATA_NUM_ABS);

			//上下判定用データ取得
			double SUM_UPPER, SUM_LOWER;
			MeasurementFunctions.CalcMean(PixelDBBuffer, 0, 0, divideRatioLocation, width, MeasurementFunctions.WindowDirections.HorizontalWindow, out SUM_UPPER);
			MeasurementFunctions.CalcMean(PixelDBBuffer, 0, divideRatioLocation, (height - divideRatioLocation), width, MeasurementFunctions.WindowDirections.HorizontalWindow, out SUM_LOWER);

			// 差異が少ない場合は検出をSkip
			if (Math.Abs(SUM_UPPER - SUM_LOWER) < 90)
				return true;

			// 上下を検出
			int divideRatioLocationUpper = (int)(SUM_UPPER - (SUM_UPPER - SUM_LOWER) * 0.2);
			int divideRatioLocationLower = (int)(SUM_LOWER + (SUM_UPPER - SUM_LOWER) * 0.2);

			int[] GATHER_Y = new int[width];
			//サーチ
			for (int x = 0; x < width; x++) {
				for (int y = divideRatioLocationUpper; y < divideRatioLocationLower; y++) {
					GATHER_Y[x] += PixelDBBuffer[x, y];
				}
			}

			//判定値算出
			int GatherYSum = GATHER_Y.Sum();
			//判定量を動的に変更できる(行のデータ数/250)個
			var numberOfEdgeDetermination = width / 250;

			//作業用
			//波形情報
			var waveformDataCount = new List<long>();
			var risingEdgeLocations = new List<int>();
			var fallEdgeLocations = new List<int>();

			//一時保管
			long tempStorage = 0;
			long edgeWidthCount = 0;
			bool seekWaveform = false;
			bool startwaveformBelowDeterminationValue = false;
			bool endwaveformBelowDeterminationValue = false;

			//検索開始
			for (int i = 0; i < GATHER_Y.Length; i++) {
				// The last column force-closes any open segment and marks it as cut at the right
				// edge; that column's own value is not added.
				if ((i == (GATHER_Y.Length - 1)) && seekWaveform) {
					edgeWidthCount = 0;
					waveformDataCount.Add(tempStorage);
					tempStorage = 0;
					fallEdgeLocations.Add(i - 1);
					seekWaveform = false;
					endwaveformBelowDeterminationValue = true;
				}
				else if (((double)GATHER_Y[i] / (double)GatherYSum) <= 0.0001) {
					if (seekWaveform) {
						edgeWidthCount++;

						//ある程度(判定用変数分)エッジの幅が空いた場合は、立ち下がりエッジを検出したとみなす。
						//不連続な数値にならない様に、ある程度気を付けて設定する
						if (edgeWidthCount >= numberOfEdgeDetermination) {
							edgeWidthCount = 0;
							waveformDataCount.Add(tempStorage);
							tempStorage = 0;
							fallEdgeLocations.Add(i - 1);
							seekWaveform = false;;
						}
					}

				}
				else if (seekWaveform) {
					// データがある場合は一時ストレージに保管する
					tempStorage += GATHER_Y[i];
					edgeWidthCount = 0;;
				}
				else {
					// 最初のエッジ検出
					tempStorage += GATHER_Y[i];
					seekWaveform = true;
					risingEdgeLocations.Add(i);
					// A segment starting at column 0 is marked as cut at the left edge.
					if (i == 0) {
						// 最初の描画領域とエッジが被っている場合
						startwaveformBelowDeterminationValue = true;
					}

				}
			}

			//集計
			if (waveformDataCount.Count != 0) {
				//平均判定値を出す。判定値は調整する
				double avParameter = waveformDataCount.Average() * 0.25;

				//判定
				ushort numberOfedge = 0;
				// When both edges are cut, the first and last segments count together as one, and
				// only the inner segments are tested. For example, sums [10,100,100,10] give a
				// threshold of 13.75 and a count of 1+2 = 3.
				if (startwaveformBelowDeterminationValue && endwaveformBelowDeterminationValue) {
					// 最初と最後を切っているので+1からスタート
					numberOfedge = 1;
					for (int i = 1; i < (waveformDataCount.Count - 1); i++) {
						if (waveformDataCount[i] >= avParameter) {
							numberOfedge++;
						}
					}
				}
				else {
					for (int i = 0; i < waveformDataCount.Count; i++) {
						if (waveformDataCount[i] >= avParameter) {
							numberOfedge++;
						}
					}
				}

				//1つ以上出力されていたら、その時点でDivideはOK
				if ((numberOfedge != 0) && (numberOfedge < 100)) {
					numberOfEdge = numberOfedge;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the buffer as a PNG in which any nonzero cell is black and every zero cell is
		/// white, all fully opaque. Bytes are filled in B,G,R,A order per pixel, row by row, which
		/// matches the locked 32bpp layout whose stride is width*4.
		/// </summary>
		public void SaveImagePixelDB(int[,] pixelDBDatas, string filePath) {
			var width = pixelDBDatas.GetLength(0);
			var height = pixelDBDatas.GetLength(1);

			var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			byte[] bmpBytes = new byte[bmp.Width * bmp.Height * 4];
			Marshal.Copy(bmpData.Scan0, bmpBytes, 0, bmpBytes.Length);
			int i = 0;
			for (int y_Counter = 0; y_Counter < height; y_Counter++) {
				for (int x_Counter = 0; x_Counter < width; x_Counter++) {
					byte color = (pixelDBDatas[x_Counter, y_Counter] > 0) ? (byte)0 : (byte)255;
					bmpBytes[i++] = color;
					bmpBytes[i++] = color;
					bmpBytes[i++] = color;
					bmpBytes[i++] = 255;
				}
			}
			Marshal.Copy(bmpBytes, 0, bmpData.Scan0, bmpBytes.Length);
			bmp.UnlockBits(bmpData);
			bmp.Save(filePath, ImageFormat.Png);
		}

		/// <summary>
		/// Writes one CSV line per row (y), with every value followed by a comma, so each line ends
		/// in a trailing comma. Any existing file is overwritten and written with UTF-8 encoding.
		/// </summary>
		public void SaveImagePixelDBtoCSV(int[,] pixelDBDatas, string filePath) {
			var width = pixelDBDatas.GetLength(0);
			var height = pixelDBDatas.GetLength(1);

			StreamWriter _sw = new StreamWriter(filePath, false, Encoding.UTF8);

			// 出力行数
			for (int y_Counter = 0; y_Counter < height; y_Counter++) {
				// 出力列数
				for (int x_Counter = 0; x_Counter < width; x_Counter++) {
					_sw.Write(pixelDBDatas[x_Counter, y_Counter]);
					_sw.Write(",");

				}

				// 最後に改行               
				_sw.WriteLine();
			}

			_sw.Close();

		}

		public ScopeError WriteOpticalCorrectionToFile(Scope.Channel channel) {
			// The display is cleared and the amplitude dialog refreshed only when the write
			// succeeds; the error is returned either way.
			var retError = Model[channel].WriteWavelengthOpticalCorrectionToFile(true);
			if (retError.IsSuccess()) {
				ScopeLogInterface.GetInstance().OutputUserCALLog(Model, channel, retError);
				ScopeMainView.ParamChanged_ClearDisplay(channel.ToChannelType());
				AmplitudeDialog.UpdateView();
			}

			return retError;
		}

		public ScopeError LoadOpticalCorrectionFromROM(Scope.Channel channel) {
			// Uses the correction from AdjustmentDialog when it exists and from
			// AdjustmentDialog60G otherwise; this method always returns None.
			if(AdjustmentDialog!=null)
			Model[channel].LoadOpticalCorrectionFromROM(AdjustmentDialog.ModelCorrection);
			else
				Model[channel].LoadOpticalCorrectionFromROM(AdjustmentDialog60G.ModelCorrection);
			AmplitudeDialog.UpdateView();
			ScopeMainView.ParamChanged_ClearDisplay(channel.ToChannelType());
			return ScopeError.None;
		}

		public ScopeError SaveNoiseCoefficientToFile(Scope.Channel channel) {
			// On success, the display is redrawn rather than cleared and the PAM4 measurement
			// dialog is refreshed.
			var retError = Model[channel].SaveNoiseCoefficientToFile(true);
			if (retError.IsSuccess()) {
				ScopeMainView.ParamChanged_Redraw(channel.ToChannelType());
				MeasureSetupPAM4Dialog.UpdateView();
			}

			return retError;
		}

		public ScopeError ResetNoiseCoefficient(Scope.Channel channel) {
			// Reset follows the same success-only refresh as the save above, with the dialog
			// refreshed first.
			var retError = Model[channel].ResetNoiseCoefficient();
			if (retError.IsSuccess()) {
				MeasureSetupPAM4Dialog.UpdateView();
				ScopeMainView.ParamChanged_Redraw(channel.ToChannelType());
			}

			return retError;
		}

		//光パワー設定をしてから動かして、戻す。

		public Scope.AutoCorrecttionState RunAutoCorrectOpticalParameter(Scope.Channel channel) {
			// RunningしているかどうかでPixelDBログを取るかどうかの判断しているが、停止中に呼ばれたとき対策でフラグ化しておく
			var runningLog = Model.Running;

			// Recomputes the channel's responsivity from the power meter and its conversion gain
			// from a one-shot capture, then rescales scale and offset to match. Every channel's
			// wait lock is held throughout. Every return path, including the early error returns,
			// passes through finally, which releases the locks and restarts the stopped channels
			// if the model was running on entry.
			Scope.Channels channelList = Scope.Channels.None;
			try {
				UpdateUIDisabled(true);

				foreach (var ch in Scope.ChannelArray) {
					Monitor.Enter(Model.Data[ch].MeasurementRequestWaitLock);
				}
				channelList= StopAndClearMeasurement(Scope.Channels.AllChannels);

				var oldOP = Model.Data[channel].OpticalPower;
				var reso = (ushort)Model.Data[channel].Responsivity;

				// 1000
				Model[channel].UpdateResponsivity(1000);
				Model.Data.Firmware.OpticalPowerMeterUpdate();
				var opticalPower = Model.Data.Firmware[channel].OpticalPower;
				// A reading of 5 or less is rejected, with the previous responsivity restored
				// before returning.
				if (opticalPower <= 5) {
					// マイナス領域はエラーとしてはじく
					Model[channel].UpdateResponsivity(reso);
					return Scope.AutoCorrecttionState.CannotDetectOpticalPower;
				}

				// The reading is divided by 1e5 and by 10^(OpticalPower/10). For example, a
				// reading of 20000 with OpticalPower 0 gives 0.2, so the new responsivity is 200.
				var converted = opticalPower / 100000.0;
				converted /= Math.Pow(10, (oldOP / 10.0));

				// 新しい応答度
				Model[channel].UpdateResponsivity((ushort)(converted * 1000.0 + 0.5));

				// 取得数
				var oldNumberOfSamples = Model.Data.NumberOfSamples;
				var oldMode = Model.Data.SamplingMode;
				var oldFilter = new Scope.Filter[]{
			Model.Data[Scope.Channel.A].Filter,
			Model.Data[Scope.Channel.B].Filter,
			Model.Data[Scope.Channel.C].Filter,
			Model.Data[Scope.Channel.D].Filter
		};
				var oldBandwidth = new double[]{
			Model.Data[Scope.Channel.A].Bandwidth,
			Model.Data[Scope.Channel.B].Bandwidth,
			Model.Data[Scope.Channel.C].Bandwidth,
			Model.Data[Scope.Channel.D].Bandwidth
		};
				var oldSamplingRate = Model.Data.SamplingRateType;
				Model.UpdateSamplingMode(Scope.SamplingMode.Eye);
				// 校正後に行うことが必要ない場合は省略する
				if (Model.Data.CalibrationTemperatureAbs() > 2.5) {
					// 変更したパラメータを戻す
					Model[channel].UpdateResponsivity(reso);
					Model.UpdateSamplingMode(oldMode);
					Model.Data.NumberOfSamples = oldNumberOfSamples;
					Model.Data.SamplingRate.UpdateSamplingRateType(oldSamplingRate);
					foreach (var ch in Scope.ChannelArray) {
						Model[ch].UpdateFilter(oldFilter[(int)ch]);
						Model[ch].UpdateBandwidth(oldBandwidth[(int)ch]);
					}
					// これ以上は正しく校正できないはず
					return Scope.AutoCorrecttionState.CALAlaramDetect;
				}

				var oldFpgaGain = Model.Data[channel].SystemConversionGain;
				Model.Data[channel].SystemConversionGain = 1000;

				// オフ状態の表示データがあるので、オンにしなす。
				var oldChannelEnabled = Model.Data[channel].Enabled;
				UpdateChannelEnabled(channel.ToChannelType(), true);

				// オート中は編集値がゲインなので、自己変換値をオートゲインに設定していく
				var oldScale = Model.Data[channel].Scale;
				var oldOffset = Model.Data[channel].ScaleOffset;

				// スケール最小値誘導する
				Model.UpdateScale(channel, ScopeCalculator.ConvertFromUIScale(200d));
				// ひとまずオフセット0くらいからはじめる
				Model.UpdateScaleOffset(channel, 0);

				Model[channel].UpdateSamplingOnceExecutedMode(true);
				Model.Data[channel].SamplingOnceBiasOffsetEnabled = false;
				StartMeasurement(channel.ToChannels());
				// スキャナ動作中はだめ
				while (Model.Running) {
					Thread.Sleep(1);
				}

				// この値を条件にしていたが、1度目のタイムアウトは失敗ではない。
				var elapsed = Model.Result[channel].Elapsed;
				var samplingAverage = Model.Result[channel][Scope.ReferenceEqualizer.Off].SamplingDataAverage;

				// エラーでない場合はデータが取れているので年度目が正しい
				if (elapsed < Model.Data[channel].SamplingOnceLimitTime || samplingAverage != 0) {
					// 一度目のタイムアウトだった場合、レンジを狭くして広帯域だと取れるようなので再度トライする
					Model.UpdateScale(channel, ScopeCalculator.ConvertFromUIScale(50d));
					Model.UpdateScaleOffset(channel, (int)samplingAverage);
					StartMeasurement(channel.ToChannels());
					// スキャナ動作中はだめ
					while (Model.Running) {
						Thread.Sleep(1);
					}

					elapsed = Model.Result[channel].Elapsed;
					samplingAverage = Model.Result[channel][Scope.ReferenceEqualizer.Off].SamplingDataAverage;
				}
				// Sampling mode, sample count, rate, filters, bandwidths and channel enable are
				// restored before the result is judged, so they are restored on success and on
				// failure alike.
				Model[channel].UpdateSamplingOnceExecutedMode(false);


				// 変更したパラメータを戻す
				Model.UpdateSamplingMode(oldMode);
				Model.Data.NumberOfSamples = oldNumberOfSamples;
				Model.Data.SamplingRate.UpdateSamplingRateType(oldSamplingRate);
				foreach (var ch in Scope.ChannelArray) {
					Model[ch].UpdateFilter(oldFilter[(int)ch]);
					Model[ch].UpdateBandwidth(oldBandwidth[(int)ch]);
				}
				UpdateChannelEnabled(channel.ToChannelType(), oldChannelEnabled);

				// A timeout or a zero average restores responsivity, conversion gain, scale and
				// offset and reports CannotAcquiretheData.
				if (elapsed >= Model.Data[channel].SamplingOnceLimitTime || samplingAverage == 0) {
					// 取得できなかった場合
					Model[channel].UpdateResponsivity(reso);
					Model.Data[channel].SystemConversionGain = oldFpgaGain;
					Model.UpdateScale(channel, oldScale);
					Model.UpdateScaleOffset(channel, oldOffset);
					return Scope.AutoCorrecttionState.CannotAcquiretheData;
				}
				// The new gain is the average divided by 1000 and by 10^(OpticalPower/10), scaled
				// by 1000 and rounded. For example, an average of 800 with OpticalPower 0 gives a
				// gain of 800.
				converted = (double)samplingAverage / 1000;
				converted /= Math.Pow(10, (oldOP / 10.0));
				//光パワー側に誤差がないため、デバイスとの誤差を吸収するために調整
				Model.Data[channel].SystemConversionGain = (ushort)(converted * 1000.0 + 0.5);

				// 取得した光パワーの分の増減を実施する
				converted = (double)Model.Data[channel].SystemConversionGain / oldFpgaGain;
				uint newScale = (uint)(oldScale / converted * 1000 / Model.Data[channel].SystemConversionGain);
				int newOffset = (int)(oldOffset / converted * 1000 / Model.Data[channel].SystemConversionGain);

				// The lower bound is raised to 1 when the UI minimum converts to 0, and the new
				// scale is then clamped between the two bounds.
				uint minScale = ScopeCalculator.ConvertFromUIScale(Model.Data[channel].UIScaleMin);
				// 余りにも小さい先はこのあとの編集で矯正されるが、あまり小さくすると編集激が誤動作するので、調整
				if (minScale < 1) { minScale = 1; }
				uint maxScale = ScopeCalculator.ConvertFromUIScale(Model.Data[channel].UIScaleMax);
				if (newScale < minScale) { newScale = minScale; }
				if (newScale > maxScale) { newScale = maxScale; }

				Model.UpdateScale(channel, newScale);
				Model.UpdateScaleOffset(channel, newOffset);

				UpdateYParameterViewsFromAmplitude();
				// 補正によって描画領域がかわるので、その前の表示を消しておく
				ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
			}
			finally {
				foreach (var ch in Scope.ChannelArray) {
					Monitor.Exit(Model.Data[ch].MeasurementRequestWaitLock);
				}
				if (runningLog) {
					// ログを取るために止めてしまったデータを戻しておく
					ScopeMainView.ClearDisplay(Scope.Channels.AllChannels);
					StartMeasurement(channelList);
				}

				UpdateUIDisabled(false);
			}
			return Scope.AutoCorrecttionState.NoError;
		}

		public void RunCalibrationGUI() {
			// Anything other than OK in the confirmation box cancels before any dialog or
			// calibration starts.
			if (ScopeMainView.ShowMessageBox("Turn off or disconnect all data and clock input signals.\nClick Ok to continue.", "Calibration", AppMngWrapper.MessageBoxTypes.MB_OKCANCEL) != AppMngWrapper.MessageBoxResult.IDOK) {
				return;
			}
			ScopeMainView.ShowCalibrationDialog("Calibration", "Calibration running...");
			string message = string.Empty;
			var innerApplicationTestResult = false;
			// The self test runs only after a successful calibration, and a self-test failure
			// reports a different message than a calibration failure.
			var result = RunCalibration();
			if (result == ScopeBoardInterface.AmplitudeCalibrationResultBits.AmplitudeCalibrationSuccess) {
				innerApplicationTestResult = InnerApplicationTest();
			}
			if (result == ScopeBoardInterface.AmplitudeCalibrationResultBits.AmplitudeCalibrationSuccess && innerApplicationTestResult != false) {
				message = "Calibration complete.";
			}
			else if (result == ScopeBoardInterface.AmplitudeCalibrationResultBits.AmplitudeCalibrationSuccess && !innerApplicationTestResult) {
				message = "Calibration failed.";
			}
			else {
				message = "Calibration failed - please remove clock signal or check clock settings.";
			}
			ScopeMainView.HideCalibrationDialog();
			ScopeMainView.ShowMessageBox(message, "Calibration", AppMngWrapper.MessageBoxTypes.MB_OK);
		}

		private bool InnerApplicationTest() {
			// The test passes only when SelfTestResult exactly equals "Self Test Passed!".
			this.ApplicationTest();
			bool innerApplicationTestResult;
			if ("Self Test Passed!" == Model.Data.SelfTestResult) {
				innerApplicationTestResult = true;
			}
			else {
				innerApplicationTestResult = false;
			}
			return innerApplicationTestResult;
		}

		public string RunCalibrationRemote() {
			// The flag is drawn in the LED message bar area invalidated here, and is cleared in
			// finally even if calibration throws.
			Model.Data.CalibrationRunningDisplayed = true;
			ScopeMainView.Invalidate(ScopeMainView.LEDMessageBarRectangle);
			string message = string.Empty; message = "Illegal failed.";
			try {
				var innerApplicationTestResult = false;
				var result = RunCalibration();
				if (result == ScopeBoardInterface.AmplitudeCalibrationResultBits.AmplitudeCalibrationSuccess) {
					innerApplicationTestResult = InnerApplicationTest();
				}
				// Unlike the GUI path, every failure here reports the same "Calibration failed."
				// message.
				if (result == ScopeBoardInterface.AmplitudeCalibrationResultBits.AmplitudeCalibrationSuccess && innerApplicationTestResult) {
					message = "Calibration complete.";
				}
				else {
					message = "Calibration failed.";
				}
			}
			finally {
				Model.Data.CalibrationRunningDisplayed = false;
			}
			return message;
		}
	}
}
