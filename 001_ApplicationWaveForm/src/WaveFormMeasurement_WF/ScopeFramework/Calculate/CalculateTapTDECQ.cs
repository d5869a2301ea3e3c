/*
 * Computes equalizer tap weights for one channel's TDECQ measurement and reports whether the
 * search succeeded. The static entry point creates a fresh instance, so all per-run state lives in
 * instance fields. First the outer OMA is checked against the noise. Then up to four captured
 * buffers whose symbol levels sit closest to ideal are scored, and the one with the lowest basic
 * TDECQ is chosen. A sequence of search iterations, chosen by Algorithm, follows. Each iteration
 * sizes the per-trial arrays with InitSearchOptimizedTapParams and queues trials through
 * CallSearchVolumeAction, at most four running at once. It waits on all of them before reading the
 * TDECQ, SER, OMA and tap results each trial wrote into its own slot.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace ApplicationWaveForm
{
	internal class CalculateTapTDECQ
	{
		/// <summary>
		/// Channel settings and captured data for the current run, assigned at the start of
		/// CalculateOptimumTaps_work.
		/// </summary>
		private TDECQTapBackgroundChannelData m_chData;
		protected PreEqualizerResult m_preResult;
		protected const double FailedOMA = 1.0;
		/// <summary>
		/// Tap count used for symbol-update fits outside the v7xx path, in place of the channel's
		/// EqualizerTapCount.
		/// </summary>
		protected const int SymbolUpdateEqualizerTaps = 15;
		/// <summary>
		/// Index into PatternResults and BaseEqualizedDatas of the buffer whose samples and symbols
		/// every trial fits against.
		/// </summary>
		protected int m_targetArryIndex;
		protected int m_NumberOfBuffer;
		protected int m_NumberofSymbol;
		/// <summary>
		/// Noise-enhancement factor from the CTLE, or 1.0 when the CTLE is not applied. It
		/// multiplies each trial's ceq and the noise in CalculateOMA.
		/// </summary>
		protected double m_baseEQCeq;
		/// <summary>
		/// Filter bandwidth divided by bit rate. For example, a 13.28 GHz bandwidth at 26.56 GBd
		/// gives 0.5. It is the frequency at which tap ceq is evaluated.
		/// </summary>
		protected double m_NormCutoff;
		/// <summary>
		/// Read by every trial task when it starts, so it must be set before trials are queued and
		/// left unchanged until they finish.
		/// </summary>
		protected Scope.TapCalculateIterationType m_iterationType;
		/// <summary>
		/// P3 minus P0 from the pre-equalizer result, or 1.0 when either level is zero.
		/// </summary>
		protected double m_outerOMA;
		/// <summary>
		/// Created only when pixel DB logging is enabled. Every write to it is behind the same
		/// check.
		/// </summary>
		protected List<string> m_pixelDBLogList;

		/// <summary>
		/// Selects the sequence of search iterations in SearchOptimizedTap and which tap-fitting
		/// path SearchVolumeAction uses.
		/// </summary>
		public enum AlgorithmVersion
		{
			/// <summary>
			/// 2022-12-15リリース版 Ver.7.xx.0026
			/// </summary>
			v7xx = 0,
			/// <summary>
			/// 2022-12-08 リリースされなかったVer
			/// </summary>
			PoC = 1,
			/// <summary>
			/// 8.0.0026 ロジック, bugfix#33538 100μW対策だけ反映
			/// </summary>
			v80026 = 2,
			/// <summary>
			/// 8.xx Symbol Update以降は一元化現在最新のロジック
			/// </summary>
			v8xx = 3,
		}

		public static int TapSetOne { get; set; }

		/// <summary>
		/// Static, so a change applies to every later calculation in the process, not only to one
		/// instance.
		/// </summary>
		public static AlgorithmVersion Algorithm { get; set; } = AlgorithmVersion.v8xx;

		// EqualizerTap計算の周回を行う, searchVolumeAction メソッドに与えられる引数
		protected struct SearchVolumeActionArgs
		{
			/// <summary>
			/// Slot in the per-trial arrays that this trial writes. Slot indexes must be below the
			/// count passed to InitSearchOptimizedTapParams.
			/// </summary>
			public int TrialIndex;
			/// <summary>
			/// Meaning depends on the iteration type. In AmplitudeSearch it scales the level
			/// ratios. In PhaseSearch it carries the center tap index. In center-tap iterations it
			/// is the phase offset in UI.
			/// </summary>
			public double AdjustVolume;
			/// <summary>
			/// Asks the trial to reclassify symbols after fitting. It is honored only when
			/// Algorithm is later than v80026.
			/// </summary>
			public bool isSymbolUpdate;
		}

		/// <summary>
		/// Tapを計算する
		/// </summary>
		public static Scope.TDECQResultState CalculateOptimumTaps(TDECQTapBackgroundChannelData chData, PreEqualizerResult preResult, out double[] optimized_tap)
		{
			// A new instance per call keeps the per-run fields of concurrent calls apart.
			// Algorithm stays shared.
			CalculateTapTDECQ cls = new CalculateTapTDECQ();
			return cls.CalculateOptimumTaps_work(chData, preResult, out optimized_tap);
		}

		protected Scope.TDECQResultState CalculateOptimumTaps_work(TDECQTapBackgroundChannelData chData, PreEqualizerResult preResult, out double[] optimized_tap)
		{
			m_chData = chData;
			m_preResult = preResult;
			if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
			{
				m_pixelDBLogList = new List<string>();
			}
			optimized_tap = null;

			// Assumes at least one buffer, and that every buffer has as many symbols as the first.
			m_NumberOfBuffer = m_preResult.PatternResults.Length;
			m_NumberofSymbol = m_preResult.PatternResults[0].SymbolPattern.Length;

            m_baseEQCeq = 1.0;

            double bandwidth = ScopeChannelData.GetFilterBandwidth(m_chData.FilterParam, m_chData.Fiber);
            m_NormCutoff = bandwidth / m_chData.Parent.BitRate_Hz;

            // The CTLE raises the base ceq only when equalizer signal processing and the CTLE are
            // both enabled. The fiber emulation rate is scaled by 1e9 before use.
            if (m_chData.IsMeasurementSignalProcessingEqualizer && m_chData.CTLEEnabled)
            {
                m_baseEQCeq *= SamplingDataFunctions.CalculateCeq(
                    m_chData.Parent.CTLETaps
                    , m_chData.Parent.BitRate_Hz * m_chData.Parent.SamplesPerUI
                    , bandwidth
                    , m_chData.FiberEmulationFilterEnabled
                    , m_chData.FiberEmulationFilterRate * 1e9);
            }
			 
			// OMAの計算
			bool ret_tapSearch = CalculateOMA(out m_outerOMA);
			// Stays false when the OMA check fails, so the result mapping below reports FailedOMA
			// first.
			bool isSER_Success = false;

			if (ret_tapSearch)
			{
				// Up to this many candidate buffers are scored by a basic TDECQ trial before the
				// full search.
				int take = 4;
				m_targetArryIndex = 0;
				List<int> idxs = SelectAppropriateTapShot(take);
				// Empty when no buffer produced an error below double.MaxValue, for example when
				// every buffer holds only lost (-1) symbols.
				if (idxs.Count() == 0)
				{
					return Scope.TDECQResultState.SymbolLost;
				}
				else if (idxs.Count == 1)
				{
					m_targetArryIndex = idxs[0];
				}
				else
				{
					// Each candidate runs one basic trial, and the strictly lowest TDECQ wins, so
					// on a tie the earlier candidate is kept. SearchBasicTapTDECQ resets the
					// interpolation cache, so data cached for one buffer is never reused for
					// another.
					double min_basicTDECQ = double.MaxValue;
					int idx_min_basicTDECQ = 0;
					for (int i = 0; i < idxs.Count; i++)
					{
						m_targetArryIndex = idxs[i];
						double basicTDECQ = SearchBasicTapTDECQ();
						if (basicTDECQ < min_basicTDECQ)
						{
							min_basicTDECQ = basicTDECQ;
							idx_min_basicTDECQ = i;
						}
					}
					m_targetArryIndex = idxs[idx_min_basicTDECQ];
				}
				// Runs the iteration sequence on the chosen buffer. optimized_tap stays null if no
				// trial ever beats the initial 9999.9 minimums.
				isSER_Success = SearchOptimizedTap(out optimized_tap);
			}

			if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
			{
				ScopePixelDBLogger.PixelDBType log_category;
				if (!ret_tapSearch)
				{
					log_category = ScopePixelDBLogger.PixelDBType.TDECQTapCalculate_FailOMA;
				}
				else if (optimized_tap == null)
				{
					log_category = ScopePixelDBLogger.PixelDBType.TDECQTapCalculate_FailInvalidSER;
				}
				else if (!isSER_Success)
				{
					log_category = ScopePixelDBLogger.PixelDBType.TDECQTapCalculate_PassSER;
				}
				else
				{
					log_category = ScopePixelDBLogger.PixelDBType.TDECQTapCalculate_Complete;
				}
				// The buffered log lines are written in the order they were added, under a
				// category matching the outcome.
				ScopePixelDBLogger.Instance.DumpPixelDBLog(log_category, m_chData.Channel, (textWriter, delimiter) =>
				{
					m_pixelDBLogList.ForEach(text =>
					{
						textWriter.WriteLine(text);
					});
				});
			}

			//タップの計算結果返答
			if (!ret_tapSearch)
			{
				return Scope.TDECQResultState.FailedOMA;
			}
			else if (optimized_tap == null)
			{
				// The OMA check passed, but no search iteration selected a tap set.
				return Scope.TDECQResultState.SymbolLost;
			}
			else if (!isSER_Success)
			{
				return Scope.TDECQResultState.FailedSER;
			}
			else
			{
				return Scope.TDECQResultState.Success;
			}

		}

		// 16回encode実行されているのを避ける
		protected Dictionary<double, double[]> m_dictionaryActualDatas;
		/// <summary>
		/// For each phase in phaseList, samples the target buffer at every symbol's capture
		/// position shifted by (argPhaseOffset + phase) × SamplePerUI, using linear interpolation.
		/// The blocks are concatenated, giving m_NumberofSymbol × phaseList.Length values. Example:
		/// offset 0.1, phase -0.05, SamplePerUI 32, capture index 100.0 gives position 101.6, i0
		/// 101, r 0.6, and the value 0.4·d[101] + 0.6·d[102].
		/// </summary>
		protected double[] createActualDataLR(double argPhaseOffset, double[] phaseList)
		{
			// タップ計算の並行処理に対応する
			lock (m_chData.TapCalculateMultiTaskLock)
			{
				// The lookup and the store are locked, but the computation is not. Two tasks that
				// both miss compute the same offset, and the later store replaces the earlier one.
				if (m_dictionaryActualDatas.ContainsKey(argPhaseOffset))
				{
					return m_dictionaryActualDatas[argPhaseOffset];
				}
			}

			double[] phases = new double[phaseList.Length];
			for (int i = 0; i < phaseList.Length; i++)
			{
				phases[i] = argPhaseOffset + phaseList[i];
			}

			List<double> newTaps = new List<double>(m_NumberofSymbol * phases.Length);
			var datas = m_preResult.BaseEqualizedDatas[m_targetArryIndex];
			var symbolIndex_d = m_preResult.PatternResults[m_targetArryIndex].CapturedIndex_d;
			for (int j = 0; j < phases.Length; j++)
			{
				double phase = phases[j];
				var tmpArray = new double[m_NumberofSymbol];
				for (int k = 0; k < m_NumberofSymbol; k++)
				{
					double sam = symbolIndex_d[k] + phase * m_chData.AveragingInterpolatePhaseFactor.SamplePerUI;
					// Positions are clamped to [0, Length-1]. At the top end both i0 and i1 become
					// Length-1 with r 0, so the last sample is used as is.
					if (sam < 0)
					{
						sam = 0;
					}
					if (sam >= datas.Length - 1)
					{
						sam = datas.Length - 1;
					}
					int i0 = (int)sam;
					int i1 = i0 + 1;
					double r = sam - i0;
					if (i1 >= datas.Length - 1)
					{
						i1 = datas.Length - 1;
					}
					tmpArray[k] = datas[i0] * (1.0 - r) + datas[i1] * r;
				}
				newTaps.AddRange(tmpArray);
			}
			double[] actualDatalr = newTaps.ToArray();

			// タップ計算の並行処理に対応する
			lock (m_chData.TapCalculateMultiTaskLock)
			{
				m_dictionaryActualDatas[argPhaseOffset] = actualDatalr;
			}

			return actualDatalr;
		}

		/// <summary>
		/// Keeps at most four trials running. With four queued, it blocks until any one finishes
		/// and drops it before starting the new one. Callers must still WaitAll before reading
		/// results.
		/// </summary>
		protected void CallSearchVolumeAction(List<Task> taskList, SearchVolumeActionArgs args)
		{
			if (taskList.Count >= 4)
			{
				int index = Task.WaitAny(taskList.ToArray());
				taskList.RemoveAt(index);
			}
			taskList.Add(
				Task.Factory.StartNew(this.SearchVolumeAction, args)
			);
		}

		/// <summary>
		/// PAM4 samples three phases around the symbol center. Other signals use four, two of them
		/// at ±0.5 UI, which the v7xx path treats as one-sided because |phase| exceeds 0.4.
		/// </summary>
		protected static double[] GetPhaseList(bool isPAM4 = true)
		{
			if (isPAM4)
			{
				return new double[] { 0.0, -0.05, 0.05 };
			}
			else
			{
				return new double[] { -0.02, 0.02, -0.5, 0.5 };
			}
		}

		/// <summary>
		/// Runs one trial end to end. It picks the lock offset, OMA, data and level ratios for the
		/// current iteration type, then fits taps and optionally reclassifies symbols. Next it
		/// filters all buffers with the reversed taps, builds an eye pixel database and measures
		/// it. Results go only into slot TrialIndex, except symbol reclassification, which writes
		/// into the shared SymbolPattern array.
		/// </summary>
		protected void SearchVolumeAction(object state)
		{
			SearchVolumeActionArgs arg = (SearchVolumeActionArgs)state;
			int trialIndex = arg.TrialIndex;
			double adjustVolume = arg.AdjustVolume;
			// Recorded so selection code can recover the tap index or phase that produced the best
			// trial.
			this.m_historyAdjustVolume[trialIndex] = adjustVolume;

			// タップ計算
			int[] actualData = m_preResult.PatternResults[m_targetArryIndex].SymbolPattern;

			double[] actualDatalr;
			int lockoffset;
			double outerOMA;
			double[] levelAdjustRatio;
			double[] phaseList = GetPhaseList(m_chData.SignalType.IsPAM4());
			Scope.TapCalculateIterationType iterationType = this.m_iterationType;
			switch (iterationType)
			{
				case Scope.TapCalculateIterationType.SymbolUpdate:
					// Symbol-update trials use a fixed lock offset of 7. The OMA below is unused
					// by the non-v7xx fit.
					lockoffset = 7;
					outerOMA = 1d; // dummy
					actualDatalr = createActualDataLR(0.0, phaseList);
					levelAdjustRatio = m_defaultLevelAdjustRatio;
					break;
				case Scope.TapCalculateIterationType.CalcBasicTDECQ:
					lockoffset = this.m_optimizeCenterTap;
					outerOMA = this.m_outerOMA;
					actualDatalr = createActualDataLR(0.0, phaseList);
					levelAdjustRatio = this.m_defaultLevelAdjustRatio;
					break;
				// The trial index doubles as the center tap, so trials run from minCenterTap up to
				// centerTap.
				case Scope.TapCalculateIterationType.OuterOMACheck:
					lockoffset = trialIndex;
					outerOMA = this.m_checkedOuterOMA[lockoffset];
					actualDatalr = createActualDataLR(0.0, phaseList);
					levelAdjustRatio = this.m_defaultLevelAdjustRatio;
					break;
				// Cloned because the v7xx path writes P1 into lost-symbol positions of
				// actualDatalr. Each level ratio's deviation from 1 is scaled, so ratio 1.04 with
				// volume 0.5 becomes 1.02.
				case Scope.TapCalculateIterationType.AmplitudeSearch:
					lockoffset = this.m_optimizeCenterTap;
					outerOMA = this.m_optimizeOuterOMA;
					actualDatalr = (double[])this.m_optimizeActualDataLR.Clone();
					levelAdjustRatio = new double[this.m_optimizeLevelAdjustRatio.Length];
					for (int k = 0; k < levelAdjustRatio.Length; k++)
					{
						levelAdjustRatio[k] = 1d + (this.m_optimizeLevelAdjustRatio[k] - 1d) * adjustVolume;
					}
					break;
				case Scope.TapCalculateIterationType.PhaseSearch:
					// PhaseSearch passes the tap index in AdjustVolume. The data at the current
					// phase was stored in m_optimizeActualDataLR before this trial was queued.
					lockoffset = (int)adjustVolume;
					outerOMA = 1d; // dummy
					actualDatalr = m_optimizeActualDataLR;
					levelAdjustRatio = this.m_defaultLevelAdjustRatio;
					break;
				default:
					// Center-tap iterations are TapCalculateIterationType values cast from a tap
					// index in TapCalc_CenterTapRemove. The numeric type is therefore the lock
					// offset, and AdjustVolume is the phase offset.
					lockoffset = (int)this.m_iterationType;
					outerOMA = this.m_checkedOuterOMA[lockoffset];
					actualDatalr = createActualDataLR(adjustVolume, phaseList);
					levelAdjustRatio = this.m_defaultLevelAdjustRatio;
					break;
			}

			double Average = m_preResult.Average;
			// Target levels around the average. With average 0, OMA 600 and all ratios 1: P1 -300,
			// P2NL -100, P2NH 100, P3 300, P1down -150, P3up 150.
			double P3up = Average + outerOMA * 0.25 * levelAdjustRatio[3];
			double P2 = Average;
			double P1down = Average - outerOMA * 0.25 * levelAdjustRatio[0];
			double P1 = Average - outerOMA * 0.5 * levelAdjustRatio[0];
			double P2NL = Average - outerOMA * levelAdjustRatio[1] / 6.0;
			double P2NH = Average + outerOMA * levelAdjustRatio[1] / 6.0;
			double P3 = Average + outerOMA * 0.5 * levelAdjustRatio[3];

			double[] tapValues;
			if (Algorithm == AlgorithmVersion.v7xx)
			{
				// The target vector is longer than the data by lockoffset. Its first lockoffset
				// entries stay zero, so each target lands lockoffset samples later than its data.
				double[] newDataLR = new double[m_NumberofSymbol * phaseList.Length + lockoffset];
				for (int i = 0; i < m_NumberofSymbol; i++)
				{
					int symbol = actualData[i];
					double level;
					switch (symbol)
					{
						case 0:
							level = P1;
							break;
						case 1:
							level = P2NL;
							break;
						case 2:
							level = P2NH;
							break;
						case 3:
							level = P3;
							break;
						// A lost symbol forces both the data and the target to P1 in every phase
						// block, so it adds no level error to the fit.
						case -1:
						default: // symbol lost の判定
							level = P1;
							for (int j = 0; j < phaseList.Length; j++)
							{
								actualDatalr[i + m_NumberofSymbol * j] = P1;
							}
							break;
					}
					for (int j = 0; j < phaseList.Length; j++)
					{
						if (m_chData.SignalType.IsPAM4())
						{
							newDataLR[i + m_NumberofSymbol * j + lockoffset] = level;
						}
						else
						{
							// For non-PAM4 signals at the ±0.5 UI phases, the target comes from
							// thresholding the measured sample into P1, P2 or P3 rather than from
							// the symbol.
							if (phaseList[j] < -0.4 || phaseList[j] > 0.4) // 片方だけ
							{
								if (actualDatalr[i + m_NumberofSymbol * j] < P1down)
								{
									newDataLR[i + m_NumberofSymbol * j + lockoffset] = P1;
								}
								else if (actualDatalr[i + m_NumberofSymbol * j] > P3up)
								{
									newDataLR[i + m_NumberofSymbol * j + lockoffset] = P3;
								}
								else
								{
									newDataLR[i + m_NumberofSymbol * j + lockoffset] = P2;
								}
							}
							else // 両側
							{
								newDataLR[i + m_NumberofSymbol * j + lockoffset] = level;
							}
						}
					}
				}
				for (int i = 0; i < lockoffset; i++)
				{
					newDataLR[i] = 0;
				}

				tapValues = SamplingDataFunctions.CalcTaps(actualDatalr, newDataLR, m_chData.EqualizerTapCount);
			}
			else
			{
				int equalizerTapCount = m_chData.EqualizerTapCount;
				// The symbol-update fit uses 15 taps, so this trial's reversed-tap slot is
				// replaced with a 15-entry array to match the copy loop below.
				if (m_iterationType == Scope.TapCalculateIterationType.SymbolUpdate)
				{
					equalizerTapCount = SymbolUpdateEqualizerTaps;
					m_taps_reverse[trialIndex] = new double[equalizerTapCount];
				}
				tapValues = SamplingDataFunctions.CalcTapsWithAdjustLevels(actualDatalr, actualData, equalizerTapCount, lockoffset);
				for (int i = 0; i < equalizerTapCount; i++)
				{
					// A NaN tap ends the trial with its TDECQ still at 9999.9, so it never wins a
					// selection.
					if (double.IsNaN(tapValues[i]))
					{
						return;
					}
				}

				// シンボルアップデート
				if (m_iterationType == Scope.TapCalculateIterationType.SymbolUpdate || ((int)Algorithm > (int)AlgorithmVersion.v80026 && arg.isSymbolUpdate))
				{
					// Skips lost symbols at both ends. The loops assume at least one symbol is not
					// -1.
					int useSamples_start = 0;
					while (actualData[useSamples_start] == -1)
					{
						useSamples_start++;
					}
					int useSamples_end = actualData.Length - 1;
					while (actualData[useSamples_end] == -1)
					{
						useSamples_end--;
					}
					// Convolves the valid part of the first phase block with the taps. Output i
					// uses data at i + start + lockoffset − j for each tap j, skipping indexes
					// outside the valid range.
					double[] convActual = new double[useSamples_end - useSamples_start + 1];
					for (int i = 0; i < convActual.Length; i++)
					{
						int dataidx = i + useSamples_start + lockoffset;
						for (int j = 0; j < equalizerTapCount; j++)
						{
							int aidx = dataidx - j;
							if (aidx >= useSamples_start && aidx <= useSamples_end)
							{
								convActual[i] += actualDatalr[aidx] * tapValues[j];
							}
						}
					}
					var sortedConvActual = new double[convActual.Length];
					convActual.CopyTo(sortedConvActual, 0);
					Array.Sort(sortedConvActual);
					// Splits the sorted outputs into quarters, rounding the size up. For example,
					// 10 values give groups of 3, 3, 3 and 1. Each quarter's mean stands for one
					// level, which treats the four levels as equally frequent.
					int divlen = (sortedConvActual.Length + 3) / 4;
					double[] avgs = new double[]
					{
						sortedConvActual.Take(divlen).Average(),
						sortedConvActual.Skip(divlen).Take(divlen).Average(),
						sortedConvActual.Skip(divlen * 2).Take(divlen).Average(),
						sortedConvActual.Skip(divlen * 3).Average(),
					};

					var P0P1cross = (avgs[0] + avgs[1]) / 2.0;
					var P1P2cross = (avgs[1] + avgs[2]) / 2.0;
					var P2P3cross = (avgs[2] + avgs[3]) / 2.0;
					for (int i = 0; i < convActual.Length; i++)
					{
						// Each symbol is reassigned to 0–3 by comparing its convolved value with
						// the midpoints between adjacent quarter means.
						actualData[i + useSamples_start] = convActual[i] < P0P1cross ? 0 : convActual[i] < P1P2cross ? 1 : convActual[i] < P2P3cross ? 2 : 3;
					}
				}
			}
			// Noise enhancement of this trial's taps at the normalized cutoff, combined with the
			// CTLE factor.
			double ceq = SamplingDataFunctions.CalcCeqAtNormalizedFrequency(tapValues, m_NormCutoff, m_chData.FiberEmulationFilterEnabled, m_chData.FiberEmulationFilterRate * 1e9 / m_chData.Parent.BitRate_Hz);
			ceq *= m_baseEQCeq;

			// Taps are stored in reverse order. This reversed array is both the filter applied
			// below and the tap set a search returns.
			for (int j = 0; j < tapValues.Length; j++)
			{
				this.m_taps_reverse[trialIndex][tapValues.Length - j - 1] = tapValues[j];
			}

			IFilterTaps taps = new FastCoherentEyeReferenceEqualizerTaps(m_taps_reverse[trialIndex], (int)m_chData.AveragingInterpolatePhaseFactor.SamplePerUI);
			double[][] newwfms = SamplingDataFunctions.CalcWaveformFilterProcess(m_preResult.BaseEqualizedDatas, taps, true);

			// Zero samples are left out of the average.
			double newWaveformAverage = 0;
			int _Count = 0;
			foreach (double[] array in newwfms)
			{
				foreach (double item in array)
				{
					if (item != 0)
					{
						newWaveformAverage += item;
						_Count++;
					}
				}
			}
			newWaveformAverage /= _Count;
			
			int mea_arrayWidth = Scope.SamplingDataSize.Width;
			int mea_arrayHeight = Scope.SamplingDataSize.Height;
			// Pixel columns per UI, rounded. For example, a 1000-pixel width showing 2 bits gives
			// 500.
			int mea_crossXmg = (int)((double)mea_arrayWidth / (double)m_chData.Parent.BitOnScreen + 0.5);
			int i_Y;
			int[,] mea_pixelData = new int[mea_arrayWidth, mea_arrayHeight];
			double Y_range = m_chData.YRange;
			double dYTarget = Y_range / Scope.SamplingDataSize.Height;
			ScopeModel.CreatePixelDBfromSamplingData(m_chData.Parent, m_chData, newwfms, mea_pixelData, m_preResult.PhaseFactor);
			
			// Pixel row of the waveform average, counted down from YTop and clamped at the top.
			i_Y = (int)((m_chData.YTop  - newWaveformAverage ) / dYTarget);
			if (i_Y < 0)
			{
				i_Y = 0;
			}
			else if (i_Y > mea_arrayHeight)
			{
				i_Y = mea_arrayHeight;
			}

			int crossPoint;
			MeasurementFunctions.ComputeXlingPoint(mea_pixelData, mea_arrayHeight, mea_arrayWidth, mea_crossXmg, i_Y, m_chData.SignalType.IsPAM4(), out crossPoint);

			if (m_chData.SignalType.IsPAM4())
			{
				int[] levels;
				// Finds the PAM4 level rows, then uses the middle eye to set the row from which
				// the three eye centers are searched.
				MeasurementFunctions.CalcPAMLevel(mea_pixelData, crossPoint, i_Y, (int)(mea_arrayWidth * 0.25), (int)(mea_arrayWidth * 0.1), out levels, false);
				int y_line;
				MeasurementFunctions.ComputePAM4MaximumEyeOpening(mea_pixelData, crossPoint, levels[1], levels[2] - levels[1], mea_crossXmg, MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out y_line);

				int y1, y2;
				int LockPoint = MeasurementFunctions.ComputeEyeCenterIndex(mea_pixelData, y_line - (int)(mea_crossXmg * 0.05), levels[2], levels[3] - levels[2], (int)(mea_crossXmg * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out y1, out y2);
				int LockPoint23 = MeasurementFunctions.ComputeEyeCenterIndex(mea_pixelData, y_line - (int)(mea_crossXmg * 0.05), levels[1], levels[2] - levels[1], (int)(mea_crossXmg * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out y1, out y2);
				int LockPoint23_1 = MeasurementFunctions.ComputeEyeCenterIndex(mea_pixelData, y_line - (int)(mea_crossXmg * 0.05), levels[0], levels[1] - levels[0], (int)(mea_crossXmg * 0.1), MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_01, out y1, out y2);
				double[] i_lockPointsGrid = new double[3];
				// Eye-center rows are converted back to amplitude to serve as decision thresholds
				// for the symbol pattern of each filtered buffer.
				i_lockPointsGrid[0] = m_chData.YTop - LockPoint * dYTarget; //　変換してPAM4の測定に合わせる
				i_lockPointsGrid[1] = m_chData.YTop - LockPoint23 * dYTarget; //　変換してPAM4の測定に合わせる
				i_lockPointsGrid[2] = m_chData.YTop - LockPoint23_1 * dYTarget; //　変換してPAM4の測定に合わせる

				int symbolLevel_0 = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(m_chData.Parent.TestPattern, Scope.PAM4Level.Zero);
				int symbolLevel_3 = SamplingDataFunctions.GetPAM4SymbolPatternTargetLength(m_chData.Parent.TestPattern, Scope.PAM4Level.Three);
				TotalOuterOMAResultData total0 = new TotalOuterOMAResultData();
				TotalOuterOMAResultData total3 = new TotalOuterOMAResultData();
				double[] symbol = null;
				PatternResult symbolpattern = null;
				// Outer OMA is accumulated over every buffer. Each buffer's call also receives the
				// previous buffer's waveform and pattern.
				for (int i = 0; i < m_NumberOfBuffer; i++)
				{
					var symbol_bef = symbol;
					symbol = newwfms[i];
					var symbolpattern_bef = symbolpattern;
					symbolpattern = SamplingDataFunctions.CalculateSymbolPattern(m_preResult.CenterUI, i_lockPointsGrid, symbol, m_preResult.PhaseFactor);

					LockPointResultList lockpointlist1 = TotalOuterOMAResultData.CalcOuterOMAandExtinctionRatio( symbol, symbolpattern, symbol_bef, symbolpattern_bef, symbolLevel_0, symbolLevel_3, total0.MaxPatternLength, total3.MaxPatternLength, m_chData.Parent.SamplesPerUI);					
					total0.Add(lockpointlist1.P0, false);
					total3.Add(lockpointlist1.P3, false);

				}

				double point0 = total0.Point;
				double point3 = total3.Point;
				// The trial's OMA keeps its 1.0 sentinel unless both outer levels were found.
				if (point0 != 0 && point3 != 0)
				{
					m_equalizedOMA[trialIndex] = point3 - point0;
				}

				double[] levelAdjust;
				// Stores TDECQ and SER for the trial. The level adjust ratio is written straight
				// into the trial's history slot, where an amplitude search can reuse it.
				Tuple<double, double> after_tdecq = MeasurementFunctions.CalculateTDECQTap(m_chData, mea_pixelData, ceq, newWaveformAverage, m_outerOMA, true, out levelAdjust, out m_historyLevelAdjustRatio[trialIndex]);
				m_TDECQ[trialIndex] = after_tdecq.Item1;
				m_SER[trialIndex] = after_tdecq.Item2;
				return;
			}
			else
			{
				double Pam4TRatio = 0;
				// Measures a window 4% of a UI wide, centered on the crossing point.
				int peakToPeak = (int)(mea_crossXmg * 0.04);
				int leftX = (int)(crossPoint - peakToPeak / 2);

				int P3up_index = (int)((m_chData.YTop - P3up) / dYTarget);
				int P1down_index = (int)((m_chData.YTop - P1down) / dYTarget);

				double P3RangeIndexNumber = 0;
				double P1RangeIndexNumber = 0;

				// Mean rows above P3up and below P1down. Their pixel distance times the amplitude
				// per pixel is taken as the OMA.
				MeasurementFunctions.CalcMean(mea_pixelData, leftX, 0, P3up_index, peakToPeak, MeasurementFunctions.WindowDirections.HorizontalWindow, out P3RangeIndexNumber);
				MeasurementFunctions.CalcMean(mea_pixelData, leftX, P1down_index, mea_arrayHeight - P1down_index, peakToPeak, MeasurementFunctions.WindowDirections.HorizontalWindow, out P1RangeIndexNumber);
				Pam4TRatio = (double)(P1RangeIndexNumber - P3RangeIndexNumber) * dYTarget;
				double after_OMA = Pam4TRatio;
				m_equalizedOMA[trialIndex] = after_OMA;
				MeasurementFunctions.CalcTDEC_Input tdec_input = new MeasurementFunctions.CalcTDEC_Input();
				tdec_input.pixedData = mea_pixelData;
				tdec_input.YTop = m_chData.YTop;
				tdec_input.YRange = m_chData.YRange;
				tdec_input.crossX = crossPoint;
				// NRZ trials write no SER, so their SER slot keeps 9999.9.
				tdec_input.bitScale = 2;
				tdec_input.average = newWaveformAverage;
				tdec_input.scopeNoise = m_chData.ScopeNoise;
				tdec_input.externalAttenuationGain = m_chData.ExternalAttenuationGain;
				tdec_input.ceq = ceq;
				tdec_input.oma = after_OMA;
				m_TDECQ[trialIndex] = MeasurementFunctions.CalcTDEC(tdec_input, null);
			}
		}

		/// <summary>
		/// TDECQ（basic計算）の計算
		/// </summary>
		protected double SearchBasicTapTDECQ()
		{
			// Runs a single CalcBasicTDECQ trial with the center tap at NumberOfPrecursors and
			// returns its TDECQ, which is 9999.9 if the fit produced NaN.
			m_dictionaryActualDatas = new Dictionary<double, double[]>();
			int centerTap = this.m_chData.NumberOfPrecursors;

			this.m_optimizeCenterTap = 0;
			this.m_optimizeOuterOMA = 1.0;
			// Must be set before InitSearchOptimizedTapParams, which copies this reference into
			// every level ratio history slot.
			this.m_defaultLevelAdjustRatio = new double[] { 1.0, 1.0, 1.0, 1.0 };
			this.m_optimizeLevelAdjustRatio = this.m_defaultLevelAdjustRatio;
			this.m_checkedTDECQ = new double[centerTap + 1];
			this.m_checkedOuterOMA = new double[centerTap + 1];

			this.m_optimizeCenterTap = centerTap;
			List<Task> taskList = new List<Task>(4);

			InitSearchOptimizedTapParams(1);
			this.m_iterationType = Scope.TapCalculateIterationType.CalcBasicTDECQ;
			// Default arguments mean trial slot 0 with an adjust volume of 0.
			CallSearchVolumeAction(taskList, default(SearchVolumeActionArgs));

			if (taskList.Count > 0)
			{
				Task.WaitAll(taskList.ToArray());
				taskList.Clear();
			}

			return this.m_TDECQ[0];
		}

		/// <summary>
		/// Best TDECQ accepted so far across iterations. A later iteration must go strictly below
		/// it to replace the chosen taps.
		/// </summary>
		private double m_optimizeMinimumTDECQ;
		private double m_optimizeMinimumSER;
		protected int m_optimizeCenterTap;
		protected double m_optimizeOuterOMA;
		protected double[] m_defaultLevelAdjustRatio;
		protected double[] m_optimizeLevelAdjustRatio;
		/// <summary>
		/// Best TDECQ per center tap index from the outer OMA checks, starting at 9999.9.
		/// </summary>
		protected double[] m_checkedTDECQ;
		/// <summary>
		/// OMA used per center tap in center-tap trials. It starts at m_outerOMA.
		/// </summary>
		protected double[] m_checkedOuterOMA;
		/// <summary>
		/// Data at the phase currently being tried. It is set before PhaseSearch or AmplitudeSearch
		/// trials are queued and cleared at the start of each iteration.
		/// </summary>
		protected double[] m_optimizeActualDataLR;

		/// <summary>
		/// Runs the iteration list for the current Algorithm. Returns true if any PhaseSearch or
		/// amplitude-style iteration lowered the best TDECQ, and sets optimized_tap to the last tap
		/// set selected.
		/// </summary>
		protected bool SearchOptimizedTap(out double[] optimized_tap)
		{
			m_dictionaryActualDatas = new Dictionary<double, double[]>();
			int centerTap = m_chData.NumberOfPrecursors;
			// In Auto mode center taps from 0 up to NumberOfPrecursors are tried. Otherwise only
			// NumberOfPrecursors is tried.
			int minCenterTap = m_chData.TapCalculateSetting == Scope.TapCalculateSetting.Auto ? 0 : centerTap;
			optimized_tap = null;

			this.m_optimizeMinimumTDECQ = 9999.9d;
			this.m_optimizeMinimumSER  = 9999.9d;
			bool isSER = false; ////乗るSERかどうか

			this.m_optimizeCenterTap = 0;
			this.m_optimizeOuterOMA = 1.0;
			double optimizePhaseOffset = 0.0;
			this.m_defaultLevelAdjustRatio = new double[] { 1.0, 1.0, 1.0, 1.0 };
			this.m_optimizeLevelAdjustRatio = this.m_defaultLevelAdjustRatio;
			this.m_checkedTDECQ = new double[centerTap + 1];
			this.m_checkedOuterOMA = new double[centerTap + 1];

			// Outer OMAの配列を初期値下取る
			for (int j = 0; j <= centerTap; j++)
			{
				this.m_checkedTDECQ[j] = 9999.9;
				this.m_checkedOuterOMA[j] = m_outerOMA;
			}

			// 処理
			List<Scope.TapCalculateIterationType> iterationTypes = new List<Scope.TapCalculateIterationType>();
			switch (Algorithm)
			{
				case AlgorithmVersion.v7xx:
					iterationTypes.Add(Scope.TapCalculateIterationType.OuterOMACheck);
					iterationTypes.Add(Scope.TapCalculateIterationType.OuterOMACheck);
					iterationTypes.Add(Scope.TapCalculateIterationType.CenterTapRemove);
					break;

				case AlgorithmVersion.PoC:
					iterationTypes.Add(Scope.TapCalculateIterationType.SymbolUpdate);
					iterationTypes.Add(Scope.TapCalculateIterationType.OuterOMACheck);
					iterationTypes.Add(Scope.TapCalculateIterationType.CenterTapRemove);
					break;
				
				case AlgorithmVersion.v80026:
				case AlgorithmVersion.v8xx:
					this.m_optimizeCenterTap = centerTap;
					iterationTypes.Add(Scope.TapCalculateIterationType.SymbolUpdate);
					iterationTypes.Add(Scope.TapCalculateIterationType.PhaseSearch);
					break;

				// Reached only for enum values without a case, so a new AlgorithmVersion needs its
				// own case here.
				default:
					// Algorithm列挙体フィールドを追加した場合はここにもcase文を追加する
					throw new NotImplementedException("AlgorithmVersionのcase文が不足している");
			}
			// Count is re-read on every pass, so types appended by CenterTapRemove are run in the
			// same loop.
			for (int i = 0; i < iterationTypes.Count; i++)
			{
				this.m_iterationType = iterationTypes[i];
				GC.Collect();
				m_optimizeActualDataLR = null;
				if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.SymbolUpdate)
				{
					TapCalc_SymbolUpdate();
				}
				else if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.OuterOMACheck)
				{
					TapCalc_OMACheck(centerTap, minCenterTap);
				}
				else if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.CenterTapRemove)
				{
					List<Scope.TapCalculateIterationType> nextIterationTypes;
					TapCalc_CenterTapRemove(centerTap, minCenterTap, out nextIterationTypes);
					foreach (var nextType in nextIterationTypes)
					{
						iterationTypes.Add(nextType);
					}
				}
				else if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.PhaseSearch)
				{
					isSER |= TapCalc_PhaseSearch(centerTap, minCenterTap, ref optimized_tap, ref optimizePhaseOffset);
				}
				else
				{
					// Handles AmplitudeSearch and every center-tap type appended by
					// CenterTapRemove.
					isSER |= CalcTap_AmplitudeSearch(ref optimized_tap, ref optimizePhaseOffset);
				}

			}
			// Only the last iteration's trials are logged, because each iteration reallocates the
			// per-trial arrays.
			if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
			{
				if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.AmplitudeSearch)
				{
					m_pixelDBLogList.Add(string.Format("CenterTap[{0}], PhaseOffset[{1,7:F4}], LevelAdjustRatio {2,6:F4}, {3,6:F4}, {4,6:F4}, {5,6:F4}",
						m_optimizeCenterTap, optimizePhaseOffset,

						m_optimizeLevelAdjustRatio[0], m_optimizeLevelAdjustRatio[1], m_optimizeLevelAdjustRatio[2], m_optimizeLevelAdjustRatio[3]));
				}

				for (int i = 0; i < m_TDECQ.Length; i++)
				{
					double iTDECQ = m_TDECQ[i];
					double iSER = this.m_SER[i];
					double iOMA = this.m_equalizedOMA[i];
					// The 9999.9 and 1.0 sentinels are printed as dashes, marking trials that
					// produced no value.
					string TDECQ_text = iTDECQ == 9999.9 ? "------" : iTDECQ.ToString("0.0000");
					string SER_text = iSER == 9999.9 ? "----" : iSER.ToString();
					string OMA_text = iOMA == 1.0 ? "----" : iOMA.ToString("0.00");


					m_pixelDBLogList.Add(string.Format("iteration_time[{0}] TrialIndex[{1,2}] AdjustVolume[{2,7:F4}] CenterTap:{3,6:F4}, TDECQ:{4}, SER:{5}, OMA:{6}"
						, m_iterationType, i, m_historyAdjustVolume[i], m_taps_reverse[i].Max(), TDECQ_text, SER_text, OMA_text));
				}

				if ((int)m_iterationType == (int)Scope.TapCalculateIterationType.AmplitudeSearch)
				{
					double minTDECQ = this.m_TDECQ.Min();
					double minSER = this.m_SER.Min();
					string TDECQ_text = minTDECQ == 9999.9 ? "------" : minTDECQ.ToString("0.0000");
					string SER_text = minSER == 9999.9 ? "----" : minSER.ToString();

					m_pixelDBLogList.Add(string.Format("minTDECQ:{0}, minSER:{1}", TDECQ_text, SER_text));

					if (optimized_tap != null)
					{
						for (int j = 0; j < optimized_tap.Length; j++)
						{
							m_pixelDBLogList.Add(string.Format("optimized_tap[{0,2}] {1,9:F6}", j, optimized_tap[j]));
						}
					}
				}
			}
			return isSER;
		}

		/// <summary>
		/// Runs one symbol-update trial in slot 0. Its reclassified symbols stay in the buffer's
		/// pattern for all later iterations.
		/// </summary>
		protected void TapCalc_SymbolUpdate()
		{

			{
				int symbolUpdateCount = 1;
				InitSearchOptimizedTapParams(symbolUpdateCount);			
				List<Task> taskList = new List<Task>(4);
				CallSearchVolumeAction(taskList, default(SearchVolumeActionArgs));

				if (taskList.Count > 0)
				{
					Task.WaitAll(taskList.ToArray());
					taskList.Clear();
				}
			}
		}

		/// <summary>
		/// Runs one trial per allowed center tap, with the slot equal to the tap index. For each
		/// tap it keeps the best TDECQ seen so far together with that trial's measured OMA.
		/// </summary>
		protected void TapCalc_OMACheck(int centerTap, int minCenterTap)
		{
			int BestOMAIndex;

			int conuter = centerTap + 1;
			BestOMAIndex = minCenterTap;

			InitSearchOptimizedTapParams(conuter);
			List<Task> taskList = new List<Task>(4);
			for (int i = BestOMAIndex; i < conuter; i++)
			{
				CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
				{
					TrialIndex = i
				}
				);
			}
			if (taskList.Count > 0)
			{
				Task.WaitAll(taskList.ToArray());
				taskList.Clear();
			}
			// When a tap does not improve, its OMA reverts to m_outerOMA while its earlier best
			// TDECQ is kept. For example, 2.1 in the first pass is stored with its OMA, and 2.3 in
			// the second pass resets only the OMA.
			for (int j = minCenterTap; j <= centerTap; j++)
			{
				if (m_checkedTDECQ[j] > m_TDECQ[j])
				{
					this.m_checkedTDECQ[j] = m_TDECQ[j];
					this.m_checkedOuterOMA[j] = m_equalizedOMA[j];
				}
				else
				{
					this.m_checkedOuterOMA[j] = m_outerOMA;
				}
			}
		}

		/// <summary>
		/// TapCalc_CenterTapRemove
		/// 【処理内容】
		/// 　TDECQの大きいセンタータップを除外し、次に計算する反復種別を決める
		/// </summary>
		/// <param name="centerTap"></param>
		/// <param name="minCenterTap"></param>
		/// <param name="iteration_types"></param>
		protected void TapCalc_CenterTapRemove(int centerTap, int minCenterTap, out List<Scope.TapCalculateIterationType> iteration_types)
		{
			iteration_types = new List<Scope.TapCalculateIterationType>();

			double minTDECQ = this.m_checkedTDECQ.Min();
			for (int j = minCenterTap; j <= centerTap; j++)
			{
				double iv = this.m_checkedTDECQ[j];
				if (iv < 0.5)
				{
					iv *= 1;
				}
				else if (iv < 1.5)
				{
					iv *= 0.9;
				}
				else if (iv < 2.5)
				{
					iv *= 0.85;
				}
				else if (iv < 3.5)
				{
					iv *= 0.8;
				}
				else if (iv < 4.5)
				{
					iv *= 0.75;
				}
				else if (iv < 5.5)
				{
					iv *= 0.7;
				}
				else
				{
					iv *= 0.65;
				}
				if (iv <= minTDECQ || m_chData.Parent.TapCalculatePhaseSearchLargeTDECQSkipDisabled)
				{
					// The tap index is cast to an iteration type. SearchVolumeAction's default
					// branch reads it back as the lock offset.
					iteration_types.Add((Scope.TapCalculateIterationType)j);
				}
				else
				{
					if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
					{
						m_pixelDBLogList.Add(string.Format("{0} is skipped.", (Scope.TapCalculateIterationType)j));
					}
				}
			}
			if (Algorithm == AlgorithmVersion.v7xx)
			{
				iteration_types.Add(Scope.TapCalculateIterationType.AmplitudeSearch);
			}
		}

		/// <summary>
		/// Narrows the phase offset inside [-0.3, 0.3] UI by Fibonacci ratios, trying the unmasked
		/// center taps at each probed phase. It then re-evaluates the other taps at the best phase
		/// and selects the lowest TDECQ, or the lowest SER when TDECQ does not improve.
		/// </summary>
		protected bool TapCalc_PhaseSearch(int centerTap, int minCenterTap, ref double[] optimized_tap, ref double optimizePhaseOffset)
		{
			bool isSER = false;

			double min_phase = -0.3; 
			double max_phase = 0.3;
			int num_scan = 5;
			int[] div1 = new int[] { 1, 1, 2, 3, 5, 8, 13, 21, 34 };

			// True means a tap is excluded. Taps below minCenterTap are excluded from the start.
			bool[] tapMask = new bool[centerTap + 1];
			for (int i = 0; i < minCenterTap; i++)
			{
				tapMask[i] = true; //最初から検索マスクをかけておく
			}
			// Thirteen phases are probed per tap: 1, then 3, then 2 for each of the four narrowing
			// passes, then 1 final. Later probes use fewer taps, so the slots are enough.
			int trialMax = tapMask.Count(t => !t) * (4 + (num_scan - 1) * 2 + 1);

			double[] historyPhase;

			this.InitSearchOptimizedTapParams(trialMax);
			historyPhase = new double[trialMax];

			int trialIndex = 0;			
			List<Task> taskList = new List<Task>(4);

			double[] phaseList = GetPhaseList(m_chData.SignalType.IsPAM4());

			// 指定位相ごとにマスクされていないタップを計算し、位相ごとの最小TDECQを返す
			double[] calcSearchVolume(double[] phases, bool isSymbolUpdate = false)
			{
				int[] startIndexes = new int[phases.Length];
				int n = 0;
				foreach (double phase in phases)
				{
					startIndexes[n++] = trialIndex;
					Task.WaitAll(taskList.ToArray());
					taskList.Clear();
					m_optimizeActualDataLR = createActualDataLR(phase, phaseList);
					for (int tap = minCenterTap; tap <= centerTap; tap++)
					{
						if (!tapMask[tap])
						{
							historyPhase[trialIndex] = phase;
							CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
							{
								TrialIndex = trialIndex++,
								AdjustVolume = tap,
								isSymbolUpdate = isSymbolUpdate
							}
							);
							// The flagged symbol-update trial runs alone and finishes before the
							// rest, so they see the reclassified symbols. Only the first trial is
							// flagged.
							if (isSymbolUpdate)
							{
								Task.WaitAll(taskList.ToArray());
								taskList.Clear();
								isSymbolUpdate = false;
							}
						}
					}
				}
				Task.WaitAll(taskList.ToArray());
				taskList.Clear();

				// Groups are bounded by recorded start slots. For example, starts [4, 6] give
				// group 0 slots 4–5. The last group reads every later slot, whose unused entries
				// stay at 9999.9.
				double[] results = new double[phases.Length];
				for (n = 0; n < phases.Length - 1; n++)
				{
					results[n] = m_TDECQ.Take(startIndexes[n + 1]).Skip(startIndexes[n]).Min();
				}
				results[phases.Length - 1] = m_TDECQ.Skip(startIndexes[phases.Length - 1]).Min();
				return results;
			}

			int n_scanOffset = num_scan + 3;
			// Worked values: offset 8 gives 34, 8 and 13 from div1, so m1 = -0.3 + 0.6/34·8 ≈
			// -0.159, m2 ≈ -0.071, m3 ≈ 0.071 and m4 ≈ 0.159.
			var m1 = min_phase + (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];
			var m2 = min_phase + (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 2];
			var m3 = max_phase - (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 2];
			var m4 = max_phase - (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];
			// This first probe puts one trial per tap in slots 0 onward, in tap order.
			var tdecq2 = calcSearchVolume(new double[] { m2 })[0];//TDECQ2計算登録

			// A tap becomes a candidate when its TDECQ at m2 is a local minimum among its
			// neighbours.
			List<int> targetCenterTapIndexes = new List<int>(centerTap);
			if (m_TDECQ[0] < m_TDECQ[1])
			{
				targetCenterTapIndexes.Add(minCenterTap);
			}
			int _i = 1;
			for (int i = minCenterTap + 1; i <= centerTap; i++)
			{
				if (m_TDECQ[_i] <= m_TDECQ[_i - 1] && m_TDECQ[_i] < m_TDECQ[_i + 1])
				{
					targetCenterTapIndexes.Add(i);
				}
				_i++;
			}

			if (targetCenterTapIndexes.Any())
			{
				// Only the one or two best candidate taps remain unmasked for the rest of the
				// narrowing.
				int[] masks = targetCenterTapIndexes.OrderBy(idx => (this.m_TDECQ[idx - minCenterTap])).ToArray();

				tapMask = Enumerable.Repeat<bool>(true, tapMask.Length).ToArray();
				tapMask[masks[0]] = false;
				if (masks.Length >= 2)
				{
					tapMask[masks[1]] = false;
				}
			}

			var tdecq34 = calcSearchVolume(new double[] { m1, m3, m4 });//TDECQ3と４の計算登録//TDECQ1の計算登録
			var tdecq1 = tdecq34[0];
			var tdecq3 = tdecq34[1];
			var tdecq4 = tdecq34[2];

			n_scanOffset--;

			for (int i = 2; i <= num_scan; i++)
			{
				// With num_scan 5 this is true only for i == 2, and that pass's first trial
				// performs a symbol update.
				bool isLastLoop = i == (int)(num_scan * 0.5);
				bool isSymbolUpdate = i == num_scan - 1;
				// If m1 or m2 is best, the right end moves in to m3 and new points are probed on
				// the left part. Otherwise the left end moves to m2. Each pass reuses two old
				// probes and adds two new ones.
				if (new double[] { tdecq1, tdecq2, tdecq3, tdecq4 }.MinIndex() <= 1)
				{
					max_phase = m3;
					m3 = m2;
					tdecq3 = tdecq2;
					m2 = m1;
					tdecq2 = tdecq1;

					m1 = min_phase + (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];
					m4 = max_phase - (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];

					var a = calcSearchVolume(new double[] { m1, m4 }, isLastLoop);
					tdecq1 = a[0];
					tdecq4 = a[1];
				}
				else
				{
					min_phase = m2;
					m2 = m3;
					tdecq2 = tdecq3;
					m3 = m4;
					tdecq3 = tdecq4;

					m1 = min_phase + (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];
					m4 = max_phase - (max_phase - min_phase) / div1[n_scanOffset] * div1[n_scanOffset - 3];

					var a = calcSearchVolume(new double[] { m1, m4 }, isLastLoop);
					tdecq1 = a[0];
					tdecq4 = a[1];
				}
				// When the best TDECQ differs from the stored best, the search is restricted to
				// the single tap that produced it.
				if (isSymbolUpdate)
				{
					int idx_minTDECQ = m_TDECQ.MinIndex();
					double minTDECQ = m_TDECQ[idx_minTDECQ];
					if (minTDECQ != this.m_optimizeMinimumTDECQ)
					{
						tapMask = Enumerable.Repeat(true, tapMask.Length).ToArray();
						tapMask[(int)m_historyAdjustVolume[idx_minTDECQ]] = false;
					}
				}
                n_scanOffset--;
			}
			// ここからは探索ソープの終わりで極値のサーチ
			tapMask = Enumerable.Repeat(false, tapMask.Length).ToArray();

			int best_minTDECQ = m_TDECQ.MinIndex();
			int best_historyAdjustVolume = (int)m_historyAdjustVolume[best_minTDECQ];
			tapMask[best_historyAdjustVolume] = true;
			calcSearchVolume(new double[] { historyPhase[best_minTDECQ] });
			int flag_optimum = -1;
			double minTDECQ3 = this.m_TDECQ.Min();
			if (minTDECQ3 < this.m_optimizeMinimumTDECQ)
			{
				isSER = true;
				m_optimizeMinimumTDECQ = minTDECQ3;
				// The first slot holding the minimum is selected, and its tap, center tap and
				// phase become the result.
				flag_optimum = Array.FindIndex(m_TDECQ, delegate(double tdecq)
				{
					return tdecq == minTDECQ3;
				});
			}
			else if (!isSER)
			{
				double minSER = this.m_SER.Min();
				if (minSER < m_optimizeMinimumSER)
				{
					m_optimizeMinimumSER = minSER;
					flag_optimum = Array.FindIndex(this.m_SER, delegate(double ser)
					{
						return ser == minSER;
					});
				}
			}
			if (flag_optimum != -1)
			{
				optimized_tap = this.m_taps_reverse[flag_optimum];
				m_optimizeCenterTap = (int)this.m_historyAdjustVolume[flag_optimum];
				optimizePhaseOffset = historyPhase[flag_optimum];
			}

			return isSER;
		}

		/// <summary>
		/// For the AmplitudeSearch type it only rebuilds m_optimizeActualDataLR at the chosen phase
		/// and returns false. For center-tap types it runs 11 trials over phase offsets in [-0.15,
		/// 0.15], halving the step around the best offset found so far.
		/// </summary>
		protected bool CalcTap_AmplitudeSearch(ref double[] optimized_tap, ref double optimizePhaseOffset)
		{
			bool isSER = false;
			int trialCount;
			double max_adjustvolume;
			double min_adjustvolume;
			if (m_iterationType == Scope.TapCalculateIterationType.AmplitudeSearch)
			{
				double[] phaseList = GetPhaseList(m_chData.SignalType.IsPAM4());
				this.m_optimizeActualDataLR = createActualDataLR(optimizePhaseOffset, phaseList);
				return isSER;
			}
			else
			{
				trialCount = 11;
				max_adjustvolume = 0.15;
				min_adjustvolume = -0.15;
			}
			InitSearchOptimizedTapParams(trialCount);
			List<Task> taskList = new List<Task>(4);

			// First pass: input 0 and step 0.15, so offsets 0, 0.15 and -0.15 are queued. Later
			// passes start from the best trial's offset with a step of 0.075, then 0.0375, and so
			// on.
			double threshold = (min_adjustvolume + max_adjustvolume) / 2.0;
			double diff_adjustvolume = max_adjustvolume - min_adjustvolume;
			int trialIndex = 0;
			while (trialIndex < trialCount)
			{
				double input = 0;
				double minTDECQ = this.m_TDECQ.Min();
				if (minTDECQ < 9999.9)
				{
					int minTDECQ_index = Array.FindIndex(this.m_TDECQ, delegate(double tdecq)
					{
						return tdecq == minTDECQ;
					});
					input = m_historyAdjustVolume[minTDECQ_index];
				}
				else
				{
					input = threshold;
				}

				diff_adjustvolume /= 2;
				double input2 = input + diff_adjustvolume;
				double input3 = input - diff_adjustvolume;

				// A probe beyond a bound is moved to the other side of the input at half the step.
				if (input2 > max_adjustvolume)
				{
					diff_adjustvolume /= 2;
					input2 = input - diff_adjustvolume;
				}
				if (input3 < min_adjustvolume)
				{
					diff_adjustvolume /= 2;
					input3 = input + diff_adjustvolume;
				}

				if (trialIndex == 0)
				{
					CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
					{
						TrialIndex = trialIndex++,
						AdjustVolume = threshold
					}
					);
				}
				else if (minTDECQ == 9999.9)
				{
					double input4 = max_adjustvolume - diff_adjustvolume;
					double input5 = min_adjustvolume + diff_adjustvolume;

					if (input4 != input2 && trialIndex < trialCount)
					{
						CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
						{
							TrialIndex = trialIndex++,
							AdjustVolume = max_adjustvolume - diff_adjustvolume
						}
					   );
					}

					if (input5 != input3 && trialIndex < trialCount)
					{
						CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
						{
							TrialIndex = trialIndex++,
							AdjustVolume = min_adjustvolume + diff_adjustvolume
						}
						);
					}
				}
				if (trialIndex < trialCount)
				{
					CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
					{
						TrialIndex = trialIndex++,
						AdjustVolume = input2
					}
					);
				}
				if (trialIndex < trialCount)
				{
					CallSearchVolumeAction(taskList, new SearchVolumeActionArgs
					{
						TrialIndex = trialIndex++,
						AdjustVolume = input3
					}
					);
				}
				// All trials of a pass finish before the next pass reads the minimum.
				Task.WaitAll(taskList.ToArray());
				taskList.Clear();
			}
			{
				int flag_selectedIndex = -1;
				double minTDECQ = m_TDECQ.Min();
				if (minTDECQ < this.m_optimizeMinimumTDECQ)
				{
					isSER = true;
					this.m_optimizeMinimumTDECQ = minTDECQ;
					flag_selectedIndex = Array.FindIndex(this.m_TDECQ, (double tdecq) => tdecq == minTDECQ);
				}
				else if (!isSER)
				{
					double minSER = m_SER.Min();
					if (minSER < m_optimizeMinimumSER)
					{
						m_optimizeMinimumSER = minSER;
						flag_selectedIndex = Array.FindIndex(this.m_SER, (double ser) => ser == minSER);
					}
				}
				if (flag_selectedIndex != -1)
				{
					optimized_tap = this.m_taps_reverse[flag_selectedIndex];
					// Center-tap iterations also record the tap, phase, OMA and level ratios that
					// a later AmplitudeSearch reads.
					if (m_iterationType != Scope.TapCalculateIterationType.AmplitudeSearch)
					{
						this.m_optimizeCenterTap = (int)this.m_iterationType;
						optimizePhaseOffset = this.m_historyAdjustVolume[flag_selectedIndex];
						this.m_optimizeOuterOMA = this.m_equalizedOMA[flag_selectedIndex];
						this.m_optimizeLevelAdjustRatio = this.m_historyLevelAdjustRatio[flag_selectedIndex];
					}

				}
			}
			return isSER;
		}

		/// <summary>
		/// Passes when both pre-equalizer levels exist and the noise-to-OMA ratio is below 0.06.
		/// The noise is scope noise times the CTLE factor and, when present, the pre-equalizer
		/// taps' ceq. For example, noise 10 × 1.5 = 15 over an OMA of 300 gives 0.05, which passes.
		/// </summary>
		protected bool CalculateOMA(out double outerOMA)
		{
			bool ret_tapSearch = true;
			if (m_preResult.P0 != 0.0 && m_preResult.P3 != 0.0)
			{
				outerOMA = m_preResult.P3 - m_preResult.P0;

				// まずノイズを計算
				double noise = m_chData.ScopeNoise * m_baseEQCeq;
				// プリイコ作業あったら増幅
				if (m_preResult.Taps != null)
				{
					noise *= SamplingDataFunctions.CalcCeqAtNormalizedFrequency(m_preResult.Taps, m_NormCutoff, m_chData.FiberEmulationFilterEnabled, m_chData.FiberEmulationFilterRate * 1e9 / m_chData.Parent.BitRate_Hz);
				}

				ret_tapSearch = !double.IsNaN(outerOMA) && outerOMA != 0.0 && noise / outerOMA < 0.06; //0.06よりしたであればＯＫと言うこと 
			}
			else
			{
				// A missing level gives an OMA of 1.0 and a failed check.
				outerOMA = 1.0;
				ret_tapSearch = false;
			}
			if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
			{
				m_pixelDBLogList.Add(string.Format("First Check , Pre-Equalizer:{0}, Outer OMA:{1}, {2}, m_Average:{3}", (m_preResult.Taps != null).ToString(), ret_tapSearch.ToString(), outerOMA.ToString("0.00"), m_preResult.Average.ToString("0.00")));
			}
			return ret_tapSearch;
		}

		/// <summary>
		/// Per-trial results, indexed by TrialIndex and reallocated for each iteration.
		/// </summary>
		protected double[] m_historyAdjustVolume;
		protected double[] m_equalizedOMA;
		protected double[] m_TDECQ;
		protected double[] m_SER;
		protected double[][] m_historyLevelAdjustRatio;
		protected double[][] m_taps_reverse;

		/// <summary>
		/// Resets the per-trial arrays to sentinels: TDECQ and SER 9999.9, OMA 1.0, and level
		/// ratios sharing the default array. Each tap slot holds EqualizerTapCount entries.
		/// </summary>
		protected void InitSearchOptimizedTapParams(int MaxTrialCount)
		{
			m_taps_reverse = new double[MaxTrialCount][];
			m_historyAdjustVolume = new double[MaxTrialCount];
			m_equalizedOMA = new double[MaxTrialCount];
			m_TDECQ = new double[MaxTrialCount];
			m_SER = new double[MaxTrialCount];
			m_historyLevelAdjustRatio = new double[MaxTrialCount][];
			for (int i = 0; i < MaxTrialCount; i++)
			{
				m_taps_reverse[i] = new double[m_chData.EqualizerTapCount];
				m_equalizedOMA[i] = 1.0;
				m_TDECQ[i] = 9999.9;
				m_SER[i] = 9999.9;
				m_historyLevelAdjustRatio[i] = m_defaultLevelAdjustRatio;
			}
		}

		/// <summary>
		/// Scores each buffer by the absolute distance of its symbol samples from the ideal levels,
		/// divided by its valid symbol count. PAM4 buffers with uneven level counts get no score.
		/// NRZ buffers are scored on levels 0 and 3 only. Returns up to outputCount indexes, lowest
		/// score first.
		/// </summary>
		protected List<int> SelectAppropriateTapShot(int outputCount = 1)
		{

			int check_waveformIndex = 0; // debug用

			double[][] idealDiffs = new double[m_NumberOfBuffer][];
			int[][] symbolCounts = new int[m_NumberOfBuffer][];


			//理想値との差分を調査
			double[] idealValues = new double[]
			{
				m_preResult.Average - m_outerOMA * 0.5,
				m_preResult.Average - m_outerOMA / 6,
				m_preResult.Average + m_outerOMA / 6,
				m_preResult.Average + m_outerOMA * 0.5,
			};
			for (int i = 0; i < m_NumberOfBuffer; i++)
			{
				var symbol = m_preResult.PatternResults[i].SymbolPattern;

				double[] idealDiff = new double[Scope.PAM4LevelArray.Length];
				int[] symbolCount = new int[Scope.PAM4LevelArray.Length];
				for (int j = 0; j < m_NumberofSymbol; j++)
				{
					int s = symbol[j];
					// シンボルが無い場合に-1が交じるため、その場合計算しない
					if (s != -1)
					{
						// Symbols other than -1 must lie in 0–3, since they index both idealValues
						// and the per-level arrays.
						idealDiff[s] += Math.Abs(idealValues[s] - m_preResult.PatternResults[i].SymbolData[j]);
						symbolCount[s]++;
					}
				}
				idealDiffs[i] = idealDiff;
				symbolCounts[i] = symbolCount;
			}

			List<int> outputIndex = new List<int>();
			double[] errors = new double[m_NumberOfBuffer];
			for (int i = 0; i < m_NumberOfBuffer; i++) 
			{
				errors[i] = double.MaxValue;
				int totalCount = symbolCounts[i].Sum();
				if (totalCount != 0)
				{
					if (m_chData.SignalType.IsPAM4())
					{
						if (!IsExcessVariation(symbolCounts[i], 0.125))
						{
							// The sum of the largest and smallest per-level distance totals.
							errors[i] = idealDiffs[i].Max() + idealDiffs[i].Min();
						}
					}
					else
					{
						errors[i] = idealDiffs[i][0] + idealDiffs[i][3];
					}

					errors[i] /= totalCount;
				}
			}

			// Each pass takes the lowest remaining score, breaking ties by the lower index. A
			// buffer whose score stayed at double.MaxValue is never taken.
			for (int oc = 0; oc < outputCount; oc++)
			{
				double slimError = double.MaxValue;
				int maxErrorIndex = -1;	
				for (int i = 0; i < m_NumberOfBuffer; i++)
				{
					if (!outputIndex.Contains(i) && slimError > errors[i])
					{
						slimError = errors[i];
						maxErrorIndex = i;
					}
				}
				if (maxErrorIndex >= 0)
				{
					outputIndex.Add(maxErrorIndex);
				}
			}

			if (ScopePixelDBLogger.Instance.IsPixelDBLogEnabled)
			{
				for (int i = 0; i < m_NumberOfBuffer; i++)
				{
					var idealDiff = idealDiffs[i];
					var symbolCount = symbolCounts[i];
					m_pixelDBLogList.Add(string.Format("wfms[{0,2}] L0:{1,3}, L1:{2,3}, L2:{3,3}, L3:{4,3}, IdealDiff:{5,8:F1}, {6,8:F1}, {7,8:F1}, {8,8:F1}"
						, i, symbolCount[0], symbolCount[1], symbolCount[2], symbolCount[3], idealDiff[0], idealDiff[1], idealDiff[2], idealDiff[3]));
				}
				m_pixelDBLogList.Add(string.Format("Select Waveform[{0}]", check_waveformIndex));
			}

			//tap探索に使う４つのシンボルパターンwaveformを持つリストが返される.
			return outputIndex;
		}
		/// <summary>
		///  指定の割合*countでの値の数が存在していないかを見る
		///  レベルが均等分布してなく下側に寄っているとき、
		///  上側のレベルを捨ててしまうと正しいTDECQが算出できるから用意
		/// </summary>
		/// <param name="values"></param>
		/// <param name="ratio"></param>
		protected bool IsExcessVariation(int[] values, double ratio)
		{
			// True when any count differs from the mean count by more than ratio × mean. Counts
			// {30, 25, 25, 20} give mean 25 and limit 3.125, so the deviation of 5 returns true.
			// The mean is an integer quotient.
			bool ret = false;
			int sum = 0;
			for (int i = 0; i < values.Count(); i++)
			{
				sum += values[i];
			}
			double avg = sum / values.Count();
			double Avgratio = avg * ratio;

			for (int i = 0; i < values.Count(); i++)
			{
				if (Math.Abs(avg - values[i]) > Avgratio)
				{
					ret = true;
					break;
				}
			}
			return ret;
		}
	}
		
}
