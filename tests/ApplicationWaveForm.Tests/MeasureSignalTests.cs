using System;
using System.IO;
using System.Linq;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public class MeasureSignalTests
	{
		[Fact]
		public void NrzOneAndZeroLevelsAreMeasuredInTheEye()
		{
			// one level on row 40, zero level on row 200 (256 rows), 64 columns a UI, noise +-2 rows
			int[,] eye = MeasureTests.MakeEye(new[] { 40, 200 }, 64, 256, 4000, 2, 4);

			double oneLevel, oneSD, zeroLevel, zeroSD;
			long oneHits, zeroHits;
			MeasurementFunctions.CalcOneLevel(eye, 0, 120, 32, 6, out oneLevel, out oneSD, out oneHits);
			MeasurementFunctions.CalcZeroLevel(eye, 0, 120, 32, 6, out zeroLevel, out zeroSD, out zeroHits);

			Assert.InRange(oneLevel, 39.5, 40.5);
			Assert.InRange(zeroLevel, 199.5, 200.5);
			// amplitude: 160 rows; the uniform +-2 row noise has a standard deviation of sqrt(2)
			Assert.InRange(zeroLevel - oneLevel, 159, 161);
			Assert.InRange(oneSD, 1.2, 1.6);
			Assert.InRange(zeroSD, 1.2, 1.6);
			Assert.True(oneHits > 0 && zeroHits > 0);
		}

		private static string WriteTouchstone(string name, params string[] dataLines)
		{
			string path = Path.Combine(Path.GetTempPath(), name);
			File.WriteAllLines(path, new[] { "! channel, 6 dB flat loss", "# GHz S DB R 50" }.Concat(dataLines));
			return path;
		}

		[Fact]
		public void TouchstoneFileIsLoadedForDeEmbedding()
		{
			string path = WriteTouchstone("measure_flat.s2p",
				"1 -30 0 -6 0 -6 0 -30 0",
				"2 -30 0 -6 0 -6 0 -30 0",
				"3 -30 0 -6 0 -6 0 -30 0",
				"4 -30 0 -6 0 -6 0 -30 0",
				"5 -30 0 -6 0 -6 0 -30 0");

			DeEmbedding.SParameter s21 = DeEmbedding.FileReader.LoadS2P(path, false);

			Assert.Equal(ScopeError.None, s21.Error);
			Assert.Equal(new[] { 1e9, 2e9, 3e9, 4e9, 5e9 }, s21.Frequency.ToArray());
			Assert.All(s21.Parameter, value => Assert.InRange(value.Magnitude, 0.5011, 0.5012));
		}

		[Fact]
		public void TouchstoneFileWithFrequenciesOutOfOrderIsRefused()
		{
			string path = WriteTouchstone("measure_unordered.s2p",
				"1 -30 0 -6 0 -6 0 -30 0",
				"3 -30 0 -6 0 -6 0 -30 0",
				"2 -30 0 -6 0 -6 0 -30 0",
				"4 -30 0 -6 0 -6 0 -30 0",
				"5 -30 0 -6 0 -6 0 -30 0");

			var deEmbedding = new DeEmbedding();
			deEmbedding.Transmission = DeEmbedding.FileReader.LoadS2P(path, false);

			Assert.Equal(ScopeError.SettingConflict, deEmbedding.GetError());
		}

		[Fact]
		public void TouchstoneFileWithoutOptionLineIsRefused()
		{
			string path = Path.Combine(Path.GetTempPath(), "measure_nooption.s2p");
			File.WriteAllLines(path, new[] { "1 -30 0 -6 0 -6 0 -30 0" });

			Assert.Equal(ScopeError.CanNotSet, DeEmbedding.FileReader.LoadS2P(path, false).Error);
		}
	}
}
