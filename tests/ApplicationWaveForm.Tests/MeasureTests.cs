using System;
using System.Collections.Generic;
using System.Linq;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public class MeasureTests
	{
		/// <summary>
		/// A PAM4 signal of levels 0, 1, 2, 3 (8 samples a symbol, long runs of each level) with a little noise.
		/// </summary>
		public static float[] MakePam4(double[] levels, int samplesPerUI, int symbols, int seed)
		{
			var random = new Random(seed);
			var data = new List<float>();
			for (int s = 0; s < symbols; s++)
			{
				double level = levels[random.Next(levels.Length)];
				// Each draw is a run of 1..8 symbols, so 'symbols' counts runs and the signal
				// holds between symbols and 8 * symbols UI.
				int run = 1 + random.Next(8);
				for (int i = 0; i < run * samplesPerUI; i++)
				{
					// Noise is uniform within +-0.001 about the level.
					data.Add((float)(level + (random.NextDouble() - 0.5) * 0.002));
				}
			}
			return data.ToArray();
		}

		/// <summary>
		/// Eye diagram pixel data [x, y] (y = 0 at the top) of a random multi-level signal: 2 UI across, uiPixels columns a UI,
		/// each symbol on the row of its level, transitions of 1/4 UI centred on the UI boundaries (x = 0 and uiPixels),
		/// and a noise of +-noiseRows rows.
		/// </summary>
		public static int[,] MakeEye(int[] levelRows, int uiPixels, int ySize, int symbols, int noiseRows, int seed)
		{
			// Random.Next's upper bound is exclusive, hence noiseRows + 1, which gives noise of
			// -noiseRows..+noiseRows inclusive.
			return MakeEye(levelRows.Select(row => (double)row).ToArray(), 2 * uiPixels, ySize, uiPixels, 2, symbols, seed,
				(random, row) => (int)Math.Round(row) + random.Next(-noiseRows, noiseRows + 1));
		}

		/// <summary>
		/// An eye [x, y] of rows of mVPerRow from yTop down: symbols on the given levels (mV), uiPixels columns a UI, bitScale UI across
		/// (in xSize columns), transitions of 1/4 UI centred on the UI boundaries, and Gaussian noise of sigma mV.
		/// </summary>
		public static int[,] MakeGaussianEye(double[] levels, double yTop, double mVPerRow, int xSize, int ySize, int uiPixels, int bitScale, double sigma, int symbols, int seed)
		{
			return MakeEye(levels, xSize, ySize, uiPixels, bitScale, symbols, seed, (random, level) =>
			{
				// This is Box-Muller. 1 - NextDouble lies in (0, 1], so Log never sees zero.
				double gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
				// Higher mV sits on smaller rows. With yTop 250 and 1 mV a row, 187.5 mV gives
				// 62.5, which rounds to even as row 62.
				return (int)Math.Round((yTop - level - sigma * gauss) / mVPerRow);
			});
		}

		/// <summary>
		/// An eye [x, y] of random symbols on the given levels, uiPixels columns a UI, bitScale UI across (in xSize columns),
		/// transitions of 1/4 UI centred on the UI boundaries; row gives the noisy row of a level.
		/// </summary>
		private static int[,] MakeEye(double[] levels, int xSize, int ySize, int uiPixels, int bitScale, int symbols, int seed, Func<Random, double, int> row)
		{
			var random = new Random(seed);
			var eye = new int[xSize, ySize];
			// One extra symbol on each side lets the transitions into symbol 1 and out of the last
			// one read symbol[k - 1] and symbol[k + 1].
			double[] symbol = new double[symbols + 2];
			for (int i = 0; i < symbol.Length; i++)
			{
				symbol[i] = levels[random.Next(levels.Length)];
			}
			for (int k = 1; k <= symbols; k++)
			{
				for (int p = 0; p < uiPixels; p++)
				{
					double frac = p / (double)uiPixels;
					double level = symbol[k];
					// The first eighth of a UI is the second half of a raised-cosine transition (u
					// 0.5..1), and the last eighth is its first half (u 0..0.5). The halfway point
					// therefore falls on the UI boundary: at p = 0 the level is the mean of the
					// two symbols.
					if (frac < 0.125)
					{
						double u = (frac + 0.125) / 0.25;
						level = symbol[k - 1] + (symbol[k] - symbol[k - 1]) * (0.5 - 0.5 * Math.Cos(Math.PI * u));
					}
					else if (frac >= 0.875)
					{
						double u = (frac - 0.875) / 0.25;
						level = symbol[k] + (symbol[k + 1] - symbol[k]) * (0.5 - 0.5 * Math.Cos(Math.PI * u));
					}
					int y = row(random, level);
					// Columns wrap every bitScale UI, so symbol k lands in UI k % bitScale. Noise
					// beyond the top or bottom piles onto the first or last row.
					eye[(k % bitScale) * uiPixels + p, Math.Max(0, Math.Min(ySize - 1, y))]++;
				}
			}
			return eye;
		}

		[Fact]
		public void Pam4LevelsAndOuterOmaAreMeasuredInTheSampledEye()
		{
			// channel A at 100 mV/div (the pixel DB spans +-500 mV), PAM4 levels +-187.5 and +-62.5 mV with 6 mV rms noise, Eye sampling mode
			var model = new ScopeModel(IntPtr.Zero, null, null);
			model.Data.BitScale = 2;
			model.Data[Scope.Channel.A].SignalType = Scope.SignalType.PAM4;
			model.Data[Scope.Channel.A].Scale = 100000;
			model.Data[Scope.Channel.A].ScaleOffset = 0;
			var result = model.Result[Scope.Channel.A][Scope.ReferenceEqualizer.Off];
			int[,] pixels = result.SamplingPixelData;
			int width = pixels.GetLength(0), height = pixels.GetLength(1);
			Array.Copy(MakeGaussianEye(new[] { 187.5, 62.5, -62.5, -187.5 }, 500, 1000.0 / height, width, height, width / 2, 2, 6, 4000, 7), pixels, pixels.Length);

			MeasurementFunctions.CalculateAmplitudeTime(model, Scope.Channel.A, Scope.ReferenceEqualizer.Off, new AmpTimeMeasurementBounds());

			var items = result.Items;
			Assert.InRange(items[Scope.MeasurementItemType.Level3].Current, 185.5, 189.5);
			Assert.InRange(items[Scope.MeasurementItemType.Level2].Current, 60.5, 64.5);
			Assert.InRange(items[Scope.MeasurementItemType.Level1].Current, -64.5, -60.5);
			Assert.InRange(items[Scope.MeasurementItemType.Level0].Current, -189.5, -185.5);
			// the outer OMA of the Eye mode is level 3 - level 0
			Assert.Equal(items[Scope.MeasurementItemType.Level3].Current - items[Scope.MeasurementItemType.Level0].Current,
				items[Scope.MeasurementItemType.OuterOMAuW].Current, 6);
		}

		[Fact]
		public void TapSearchTdecqOfAnEyeIsThePenaltyOfItsGaussianNoise()
		{
			// the equalized eye the reference equalizer's tap search rates: OMA 375 mV, 12 mV rms noise, no ISI, no scope noise
			var model = new ScopeModel(IntPtr.Zero, null, null);
			model.Data.BitScale = 2;
			var parent = new TDECQTapBackgroundData(model);
			var data = new TDECQTapBackgroundChannelData(model[Scope.Channel.A], parent);
			data.YTop = 250;
			data.YRange = 500;
			data.ScopeNoise = 0;
			double oma = 375, sigma = 12;
			// 1 mV a row down from +250 mV over 500 rows, matching YTop and YRange, with 100
			// columns a UI.
			int[,] eye = MakeGaussianEye(new[] { 187.5, 62.5, -62.5, -187.5 }, 250, 1, 2 * 100, 500, 100, 2, sigma, 20000, 5);

			double[] eyeHeight, levelAdjustRatio;
			var result = MeasurementFunctions.CalculateTDECQTap(data, eye, 1.0, 0.0, oma, false, out eyeHeight, out levelAdjustRatio);

			// the ideal eye meets the target SER with noise OMA / 6 / Q; this eye leaves room for sqrt(ideal^2 - sigma^2)
			double ideal = oma / 6 / parent.TargetSERQValue;
			// 10 * log10(ideal / sqrt(ideal^2 - sigma^2)) is written here as -5 * log10(1 -
			// sigma^2 / ideal^2).
			double expected = -5 * Math.Log10(1 - sigma * sigma / (ideal * ideal));
			Assert.InRange(result.Item1, expected - 0.1, expected + 0.1);
		}

		[Fact]
		public void Pam4LevelsAndEyeHeightAreFoundInTheEye()
		{
			int[] rows = { 40, 100, 160, 220 };
			int[,] eye = MakeEye(rows, 64, 256, 4000, 2, 2);

			int[] levels;
			var areas = MeasurementFunctions.CalcPAMLevel(eye, 0, 130, 32, 6, out levels, false);
			Assert.Equal(4, levels.Length);
			for (int i = 0; i < 4; i++)
			{
				Assert.InRange(levels[i], rows[i] - 2, rows[i] + 2);
			}
			Assert.Equal(29, areas[0].X);

			// upper eye: between the two top levels, at the eye centre (x 29..34)
			int height, top;
			int center = MeasurementFunctions.ComputeEyeCenterIndex(eye, 29, levels[0], levels[1] - levels[0], 6,
				MeasurementFunctions.EyeOpeningType.EyeHeight, Scope.EyeOpeningDefinitionType.Err_1E_03, out height, out top);
			// The upper eye opens from below the top level's noise (row 42) to above the next
			// level's (row 98). That is about 56 rows, centred near row 70.
			Assert.InRange(center, 66, 74);
			Assert.InRange(height, 50, 60);
			Assert.InRange(top, 42, 46);
		}

		[Fact]
		public void Pam4LevelsAreNotReportedWithoutAnEye()
		{
			int[,] eye = MakeEye(new[] { 40, 220 }, 64, 256, 2000, 2, 3);
			int[] levels;
			MeasurementFunctions.CalcPAMLevel(eye, 0, 130, 32, 6, out levels, false);
			// Two levels give no PAM4 eye, so all four levels come back zero rather than two being
			// found.
			Assert.Equal(new[] { 0, 0, 0, 0 }, levels);
		}

		[Fact]
		public void TdecNoiseSearchFindsTheNoiseOfTheTargetSymbolErrorRatio()
		{
			// half of the hits 50 above the threshold, half 50 below: SER(noise) = Q(50 / noise)
			double[] yAxis = new double[201];
			double[] histogram = new double[201];
			for (int i = 0; i < yAxis.Length; i++)
			{
				// Index i is y = 100 - i, so the hits at 50 and 150 lie at +50 and -50.
				yAxis[i] = 100 - i;
			}
			histogram[50] = 500;
			histogram[150] = 500;
			double targetSER = 4.8e-4;

			ITDECQMeasureSERCalculator ser = new SingleHistogramMeasureSERCalculator(yAxis, 1.0, 1000, histogram, false);
			ser.Threshold = 0;
			ITDECQNoiseCalculator noise = new SimpleTDECQNoiseCalculator(10, targetSER);
			// The search is driven from outside. Each pass gives the SER calculator the noise to
			// try and gives the search its SER, until the search reports done.
			while (!noise.IsDone)
			{
				ser.UpdateNoise(noise.Noise);
				noise.CalculateNextNoise(ser.CalcMeasureSER());
			}

			Assert.False(noise.Result_Invalid);
			// Q(3.3) = 4.83e-4
			Assert.InRange(noise.Noise, 50 / 3.31, 50 / 3.29);
		}

		[Fact]
		public void TdecNoiseSearchGivesUpWhenTheNoiseFallsBelowZero()
		{
			double[] yAxis = { 1, 0, -1 };
			// All hits sit on the threshold itself.
			double[] histogram = { 0, 10, 0 };
			ITDECQMeasureSERCalculator ser = new SingleHistogramMeasureSERCalculator(yAxis, 1.0, 10, histogram, false);
			ser.Threshold = 0;
			ITDECQNoiseCalculator noise = new SimpleTDECQNoiseCalculator(1, 1e-3);
			while (!noise.IsDone)
			{
				ser.UpdateNoise(noise.Noise);
				noise.CalculateNextNoise(ser.CalcMeasureSER());
			}
			Assert.True(noise.Result_Invalid);
		}

		[Fact]
		public void CtleTapFileIsLoadedAsEqualizerTaps()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "measure_ctle_taps.xml");
			System.IO.File.WriteAllText(path,
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
				"<TapFile><FileType>TapFile</FileType><BaseBitrate>53.125</BaseBitrate><Version>1</Version>" +
				"<Taps><double>-0.1</double><double>1.2</double><double>-0.1</double></Taps></TapFile>");

			CTLE ctle = CTLE.FileReader.LoadFile(path);

			Assert.Equal(new[] { -0.1, 1.2, -0.1 }, ctle.Taps.Taps);
			Assert.Equal(1, ctle.Taps.TapSpace);
			Assert.Equal(1, ctle.Taps.CenterIndex);
		}

		[Fact]
		public void CtleFileOfAnUnloadableKindGivesNoCtle()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "measure_ctle_pole3.xml");
			System.IO.File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<Pole3Parameter><DCGain>-3</DCGain></Pole3Parameter>");

			// A file of another kind loads as null rather than throwing.
			Assert.Null(CTLE.FileReader.LoadFile(path));
		}

		[Fact]
		public void Pam4OuterLevelsAreFoundInSamplingData()
		{
			float[] data = MakePam4(new[] { 0.1, 0.3, 0.5, 0.7 }, 8, 2000, 1);
			double p0, p3;
			PAM4OMACalculater_Ver2.CalculateP0_P3(data, 8, out p0, out p3);
			Assert.InRange(p0, 0.09, 0.11);
			Assert.InRange(p3, 0.69, 0.71);
		}

		[Theory]
		[InlineData(381, 120)]
		[InlineData(401, 40)]
		public void PatternSearchFindsWhereTheCapturedBitsStandInThePattern(int dataLength, int shift)
		{
			// PRBS7 captured from its bit 'shift' on; CalcTIEData takes the shift by cross correlation when the data holds
			// whole patterns, else by direct comparison, and uses it modulo the pattern length
			int length = 127;
			long[] bits = new long[length];
			// Feedback from bits 6 and 5 is the x^7 + x^6 + 1 PRBS7, with period 127 from any
			// nonzero seed.
			int register = 0x7f;
			for (int i = 0; i < length; i++)
			{
				int bit = ((register >> 6) ^ (register >> 5)) & 1;
				register = ((register << 1) | bit) & 0x7f;
				bits[i] = bit;
			}
			long[] pattern = new long[dataLength];
			long[] captured = new long[dataLength];
			for (int i = 0; i < dataLength; i++)
			{
				pattern[i] = bits[i % length];
				captured[i] = bits[(i + shift) % length];
			}

			long found = dataLength % length == 0
				? ScopePresenter.CalcCrossCorrelation(pattern, captured, dataLength)
				: ScopePresenter.CalcIndexShiftDirect(pattern, captured, length, dataLength);

			Assert.Equal(shift, found % length);
		}

		[Fact]
		public void PeriodicJitterFrequencyIsFoundFromItsPeaksAtTheSixSamplingRates()
		{
			// a PJ of 1.234567 MHz seen at six sampling rates: each peak lies at its distance from the nearest odd multiple
			// of half that sampling rate, the pairing CalcPJComponentFreq undoes
			double pj = 1234567;
			double[] rates = new double[6];
			double[] peaks = new double[6];
			for (int i = 0; i < rates.Length; i++)
			{
				rates[i] = 1e6 / (1 + 0.13 * i);
				// For i = 0 (1 MHz), pj / rate - 0.5 = 0.73 rounds to 1. The nearest odd
				// half-multiple is then 1.5 MHz and the peak 265433 Hz.
				peaks[i] = Math.Abs(pj - (Math.Round(pj / rates[i] - 0.5) + 0.5) * rates[i]);
			}

			Assert.Equal(pj, ScopePresenter.CalcPJComponentFreq(peaks, rates), 3);

			// the same peak at every rate: that peak is the PJ frequency
			Assert.Equal(250000, ScopePresenter.CalcPJComponentFreq(new double[] { 250000, 250010, 250020, 250000, 250000, 250000 }, rates));
		}
	}
}
