/*
 * Builds a Touchstone S2P file, FeedbackTap.S2P in the de-embedding folder, from a frequency
 * response. The response comes either from an FFT of equalizer taps or from gain, phase and
 * settings text files. Both routes end in the gain/phase Create, which removes the average linear
 * phase and writes the same complex value into all four S-parameter columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;

namespace ApplicationWaveForm {
	/// <summary>
	/// FIR-Level用ファイル作成クラス
	/// </summary>
	public class CreateEmbeddingFile {
		/// <summary>
		/// FIR-Level用ファイルの作成
		/// </summary>
		public static void Create(double[] eqTap, double dataRate, int sampleCountPerFreqStep = 512) {
			// Taps are treated at 8 times the data rate; with dataRate 10 and the default 512,
			// sampleRate is 80, freqStep is 0.15625 and sampleCount is 64.
			const int ResampleRateX8 = 8;
			double sampleRate = dataRate * ResampleRateX8;
			double freqStep = sampleRate / sampleCountPerFreqStep;

			var sampleCount = sampleCountPerFreqStep / ResampleRateX8;
			var array = new double[sampleCount];

			// Taps are copied into a zero-filled buffer of sampleCount entries, so eqTap must not
			// be longer than that or BlockCopy throws.
			Buffer.BlockCopy(eqTap, 0, array, 0, eqTap.Length * sizeof(double));
			// Only bins 0 to N/2 of the real input are kept: 33 of 64.
			var freqCount = sampleCount / 2 + 1;
			var temp = 
				ScopeMathFunction.FFT(array).Take(freqCount);

			double[] gainArray = temp
				.Select(x => x.Magnitude)
				.ToArray();

			double[] phaseArray = temp
				.Select(x => x.Phase)
				.ToArray();
			double maxFreq = sampleRate / 2;
			Create(gainArray, phaseArray, maxFreq, freqStep);
		}

		/// <summary>
		/// FIR-Level用ファイルの作成
		/// </summary>
		/// <param name="gain">ゲイン</param>
		/// <param name="phase">位相</param>
		/// <param name="maxFreq">最大周波数</param>
		/// <param name="freqStep">周波数ステップ</param>
		public static void Create(double[] gain, double[] phase, double maxFreq, double freqStep)
		{
			// S2P作成
			string path = ScopeData.DeEmbeddingPath + @"FeedbackTap.S2P";
			List<string> writeBuff = new List<string>();
			writeBuff.Add("! CORRECTED   DATA\t\t\t\t\t\t\t\t\t");
			writeBuff.Add("# GHz    S       RI      R    50.00\t\t\t\t\t\t\t\t\t");
			writeBuff.Add("!\tFREQ\tS11RE\tS11IM\tS21RE\tS21IM\tS12RE\tS12IM\tS22RE\tS22IM");
			double aveDelayTime = 0;
			// 群遅延が一定値であるものとして、群遅延を計算(静的補正)
			{
				// Wrapped phase differences are summed and averaged over Length - 1 steps, giving
				// a slope in radians per bin; the first step measures phase[0] against 0.
				double totalDelay = 0;
				double prevPhase = 0;
				for (int i = 0; i < phase.Length; i++)
				{
					double adjPhase = phase[i] - prevPhase;
					if (adjPhase < -System.Math.PI)
					{
						adjPhase += 2 * System.Math.PI;
					}
					else if (adjPhase > System.Math.PI)
					{
						adjPhase -= 2 * System.Math.PI;
					}
					totalDelay += adjPhase;
					prevPhase = phase[i];
				}

				aveDelayTime = totalDelay / (phase.Length - 1);
			}
			// 群遅延除去
			double[] outPhase = new double[phase.Length];
			for (int i = 0; i < phase.Length; i++)
			{
				// Subtracting slope times bin index removes the constant group delay and leaves
				// the residual phase.
				outPhase[i] = phase[i] - aveDelayTime * i;
			}

			// 折り返し部分以外
			int freqIndex = 0;
			// Exactly maxFreqIndex rows are written; with maxFreq 40 and freqStep 0.15625 that is
			// 256 rows.
			int maxFreqIndex = (int)System.Math.Ceiling(maxFreq / freqStep);
			while (freqIndex < maxFreqIndex)
			{
				// 正方向
				for (int index = 0; index < gain.Length - 1 && freqIndex < maxFreqIndex; index++, freqIndex++)
				{
					double real = System.Math.Cos(outPhase[index]) * gain[index];
					double imag = System.Math.Sin(outPhase[index]) * gain[index];
					writeBuff.Add("\t" + (freqStep * freqIndex) + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag);
				}
				// 逆方向
				for (int index = gain.Length - 1; index > 0 && freqIndex < maxFreqIndex; index--, freqIndex++)
				{
					double real = System.Math.Cos(-outPhase[index]) * gain[index];
					double imag = System.Math.Sin(-outPhase[index]) * gain[index];
					writeBuff.Add("\t" + (freqStep * freqIndex) + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag + "\t" + real + "\t" + imag);
				}
			}
			FileControl.SaveFile(path, writeBuff.ToArray());
		}

		/// <summary>
		/// 等価回路補償ファイルの作成(S2Pファイルが作成できる形式で出力する)
		/// </summary>
		public static void CreateFromStaticFile()
		{
			double[] gain = FileControl.LoadFile_Double(ScopeData.DeEmbeddingPath + "LoadGain.txt");
			double[] phase = FileControl.LoadFile_Double(ScopeData.DeEmbeddingPath + "LoadPhase.txt");
			double[] settings = FileControl.LoadFile_Double(ScopeData.DeEmbeddingPath + "LoadSettings.txt");
			// If any file fails to load, settings has fewer than two values, or gain and phase
			// differ in length, nothing is written.
			if (gain != null && phase != null && settings != null && settings.Length >= 2 && gain.Length == phase.Length)
			{
				double maxFreq = settings[0];//maxFreq
				double freqStep = settings[1];//freqStep
				CreateEmbeddingFile.Create(gain, phase, maxFreq, freqStep);
			}
		}
	}

}
