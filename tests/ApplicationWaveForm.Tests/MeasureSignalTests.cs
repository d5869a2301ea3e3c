using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public class MeasureSignalTests
	{
		[Fact]
		public void NrzCrossingAndLevelsAreMeasuredInTheEye()
		{
			// one level on row 40, zero level on row 200 (256 rows), 64 columns a UI, noise +-2 rows; crossings at x = 0 and 64
			int[,] eye = MeasureTests.MakeEye(new[] { 40, 200 }, 64, 256, 4000, 2, 4);

			int crossing;
			var found = MeasurementFunctions.ComputeXlingPoint(eye, 256, 128, 64, 120, false, out crossing);
			Assert.Equal(MeasurementFunctions.XingPointResult.PeekHitOnce, found);
			// The crossing may be found at either end of the UI, near 0 or near 64, so the check
			// takes the distance to the nearer one.
			Assert.True(Math.Min(crossing, 64 - crossing) <= 1, "crossing at " + crossing);

			double oneLevel, oneSD, zeroLevel, zeroSD;
			long oneHits, zeroHits;
			MeasurementFunctions.CalcOneLevel(eye, crossing, 120, 32, 6, out oneLevel, out oneSD, out oneHits);
			MeasurementFunctions.CalcZeroLevel(eye, crossing, 120, 32, 6, out zeroLevel, out zeroSD, out zeroHits);

			Assert.InRange(oneLevel, 39.5, 40.5);
			Assert.InRange(zeroLevel, 199.5, 200.5);
			// amplitude: 160 rows; the uniform +-2 row noise has a standard deviation of sqrt(2)
			Assert.InRange(zeroLevel - oneLevel, 159, 161);
			// Noise of -2..+2 rows in whole steps has variance (4+1+0+1+4)/5 = 2, so an SD of
			// 1.41.
			Assert.InRange(oneSD, 1.2, 1.6);
			Assert.InRange(zeroSD, 1.2, 1.6);
			Assert.True(oneHits > 0 && zeroHits > 0);
		}

		[Fact]
		public void MaskTestCountsOnlyTheHitsInsideTheMask()
		{
			int[,] eye = MeasureTests.MakeEye(new[] { 40, 200 }, 64, 256, 2000, 2, 5);

			// a hexagon inside the open eye (x 16..48, rows 70..170) and one across the one level (rows 30..50)
			var inEye = new[] { new Point(16, 120), new Point(24, 70), new Point(40, 70), new Point(48, 120), new Point(40, 170), new Point(24, 170) };
			var onLevel = new[] { new Point(20, 30), new Point(44, 30), new Point(44, 50), new Point(20, 50) };
			var failed = new List<Point>();

			// Transitions fill only x 0..7 and 56..63 of each UI, and the levels stay on rows
			// 38..42 and 198..202, so nothing reaches the hexagon.
			Assert.Equal(0, MeasurementFunctions.CalculateMaskFailedSamples(eye, inEye, failed, false));
			Assert.Empty(failed);

			long hits = MeasurementFunctions.CalculateMaskFailedSamples(eye, onLevel, failed, false);
			long expected = 0;
			// Summing x 20..43 and rows 30..49 pins the rule that the rectangle's right and bottom
			// edges lie outside the mask.
			for (int x = 20; x < 44; x++)
			{
				for (int y = 30; y < 50; y++)
				{
					expected += eye[x, y];
				}
			}
			Assert.Equal(expected, hits);
			Assert.NotEmpty(failed);
		}

		[Fact]
		public void MaskLiesBetweenTheMeasuredCrossingsOrOnTheAlignmentMarkers()
		{
			// an NRZ eye of +-187.5 mV (6 mV rms noise) at 100 mV/div, 2 UI across, crossings at 0, 1 and 2 UI; the tracked 10GbE mask
			var model = new ScopeModel(IntPtr.Zero, null, null);
			model.Data.BitScale = 2;
			model.Data.Firmware.ClockFrequency = 2578125;
			model.Data.Firmware.ClockFrequencyMultiplier = 1;
			model.Data[Scope.Channel.A].Scale = 100000;
			model.Data.EyeMask.ReadUserMask(TestRunFolder.TrackedEyeMask);
			int[,] pixels = model.Result[Scope.Channel.A][Scope.ReferenceEqualizer.Off].SamplingPixelData;
			int width = pixels.GetLength(0), height = pixels.GetLength(1);
			// Rows are 1000/height mV down from +500 mV, the span at 100 mV/div. The eye is copied
			// into the model's own array, which the measurement reads.
			Array.Copy(MeasureTests.MakeGaussianEye(new[] { 187.5, -187.5 }, 500, 1000.0 / height, width, height, width / 2, 2, 6, 4000, 3), pixels, pixels.Length);
			MeasurementFunctions.CalculateAmplitudeTime(model, Scope.Channel.A, Scope.ReferenceEqualizer.Off, new AmpTimeMeasurementBounds());

			model[Scope.Channel.A].CreateMaskPoints(true);

			// the hexagon's points 0 and 3 (0.25 and 0.75 UI at 0.5) lie about the middle of an eye, on its middle row; no sample is in the mask
			var calcs = model.Result[Scope.Channel.A].MaskTestCalcs;
			Point[] hexagon = calcs[Scope.PAM4EyePosition.Middle].MarginPoints;
			// The midpoint is taken modulo one UI (width/2 columns), so the hexagon may sit in
			// either UI; width/4 is the middle of a UI.
			Assert.InRange((hexagon[0].X + hexagon[3].X) / 2 % (width / 2), width / 4 - 3, width / 4 + 3);
			Assert.InRange(hexagon[0].Y, height / 2 - 3, height / 2 + 3);
			var regions = new[] { hexagon, calcs[Scope.OverShootPosition.Top].MarginPoints, calcs[Scope.OverShootPosition.Bottom].MarginPoints };
			Assert.All(regions, region => Assert.Equal(0, MeasurementFunctions.CalculateMaskFailedSamples(pixels, region, new List<Point>(), false)));

			// User Defined: the mask's 0..1 lie on the alignment markers X1..X1+dX and Y1+dY..Y1 (pixels)
			model.Data.MaskAlignmentType = Scope.MaskAlignmentType.UserDefined;
			model.Data.MaskAlignmentMarkerX1Pixel = 100;
			model.Data.MaskAlignmentMarkerXDeltaPixel = 400;
			model.Data.MaskAlignmentMarkerY1Pixel = 200;
			model.Data.MaskAlignmentMarkerYDeltaPixel = 100;
			model[Scope.Channel.A].CreateMaskPoints(true);
			// Point 0 lies at (0.25, 0.5), so x = 100 + 0.25 * 400 = 200. Y runs from 300 at 0 to
			// 200 at 1, so 0.5 gives 250.
			Assert.Equal(new Point(100 + 100, 250), calcs[Scope.PAM4EyePosition.Middle].MarginPoints[0]);
		}

		/// <summary>
		/// Writes a Touchstone file of a channel with a 6 dB flat loss at the given frequencies (GHz), in their order.
		/// </summary>
		private static string WriteTouchstone(string name, params int[] frequencies)
		{
			string path = Path.Combine(Path.GetTempPath(), name);
			// Each line is the frequency, then S11, S21, S12 and S22 as dB and angle; -6 dB gives
			// |S21| = 10^(-6/20) = 0.5012.
			File.WriteAllLines(path, new[] { "! channel, 6 dB flat loss", "# GHz S DB R 50" }.Concat(frequencies.Select(f => f + " -30 0 -6 0 -6 0 -30 0")));
			return path;
		}

		[Fact]
		public void TouchstoneFileIsLoadedForDeEmbedding()
		{
			string path = WriteTouchstone("measure_flat.s2p", 1, 2, 3, 4, 5);

			DeEmbedding.SParameter s21 = DeEmbedding.FileReader.LoadS2P(path, false);

			Assert.Equal(ScopeError.None, s21.Error);
			Assert.Equal(new[] { 1e9, 2e9, 3e9, 4e9, 5e9 }, s21.Frequency.ToArray());
			Assert.All(s21.Parameter, value => Assert.InRange(value.Magnitude, 0.5011, 0.5012));
		}

		[Fact]
		public void DeEmbeddingTapsOfAFlatChannelAreAnImpulse()
		{
			string path = WriteTouchstone("measure_flat_taps.s2p", 1, 2, 3, 4, 5);
			var deEmbedding = new DeEmbedding();
			deEmbedding.Transmission = DeEmbedding.FileReader.LoadS2P(path, false);

			IFilterTaps taps = deEmbedding.UpdateTaps(20e9, Scope.DeEmbeddingMode.DeEmbedding);

			Assert.Equal(ScopeError.None, deEmbedding.GetError());
			Assert.InRange(taps.Taps.Sum(), 0.999, 1.001);
			int peak = Array.IndexOf(taps.Taps, taps.Taps.Max());
			Assert.Equal(taps.CenterIndex, peak);
		}

		[Fact]
		public void TouchstoneFileWithFrequenciesOutOfOrderIsRefused()
		{
			string path = WriteTouchstone("measure_unordered.s2p", 1, 3, 2, 4, 5);

			var deEmbedding = new DeEmbedding();
			deEmbedding.Transmission = DeEmbedding.FileReader.LoadS2P(path, false);

			// The file itself loads; the out-of-order frequencies are refused only once the
			// de-embedding takes them.
			Assert.Equal(ScopeError.SettingConflict, deEmbedding.GetError());
		}

		[Fact]
		public void TouchstoneFileWithoutOptionLineIsRefused()
		{
			string path = Path.Combine(Path.GetTempPath(), "measure_nooption.s2p");
			// Without the '#' option line the loader itself refuses the file.
			File.WriteAllLines(path, new[] { "1 -30 0 -6 0 -6 0 -30 0" });

			Assert.Equal(ScopeError.CanNotSet, DeEmbedding.FileReader.LoadS2P(path, false).Error);
		}
	}
}
