using System.Linq;
using System.Threading;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The sampling pipeline as the instrument runs it: the example host binds a channel, the measurement is started
	/// and the board stand-in's NRZ samples (signed ADC codes) go through the conversion into the eye's pixel DB.
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class PipelineTests
	{
		[Fact]
		public void SamplesFromTheBoardAreCountedInTheEye()
		{
			string output = ExampleHost.Run("--signal nrz", input =>
				{
					Thread.Sleep(20000);
					input.WriteLine("remote " + ExampleHost.RawNumber("FETChTOTalSAMPlesQry", Scope.ChannelType.NOUSE));
					input.WriteLine("remote " + ExampleHost.RawNumber("FETChAMPLitudeMEASurementChannelQry", Scope.ChannelType.CHA));
				},
				"remote " + ExampleHost.RawNumber("SENSeACCUmulationTYPeCmd", Scope.ChannelType.ACTIVE) + " 2",      // Limited
				"remote " + ExampleHost.RawNumber("SENSeACCUmulationLIMitCmd", Scope.ChannelType.ACTIVE) + " 1 1",   // by Sample: 1 M samples
				"use 30004 1");

			// every sampling pass threw IndexOutOfRange in AddPointsToPixelDB before the samples were made pixel points
			var answers = output.Split('\n').Where(line => line.StartsWith("RemoteControl:")).ToArray();
			Assert.StartsWith("RemoteControl: 0 response ", answers[2]);
			// a limited accumulation stops at its limit (one more board read at most): only the time limit did before
			Assert.InRange(long.Parse(answers[2].Substring("RemoteControl: 0 response ".Length)), 1000000L, 1100000L);

			// the NRZ Amplitude/Time items were not the ones updated (N/A): the '1' level is the stand-in's outer level, 187.5 mV
			Assert.InRange(double.Parse(answers[3].Substring("RemoteControl: 0 response ".Length).Split(',')[0], System.Globalization.CultureInfo.InvariantCulture), 180.0, 195.0);
		}

		[Fact]
		public void AveragingBuffersOfTheFirstFastCoherentEyeMeasurementHoldTheWholePattern()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				var model = view.Presenter.Model;
				model.Data.SamplingMode = Scope.SamplingMode.CoherentEye;
				model.Data.TestPattern = Scope.TestPattern.PRBS7;
				model.Data[Scope.Channel.A].AveragingEnabled = true;

				new MeasurementData(model);
				Assert.Equal(model.Data.PatternLength * 8, model.Result[Scope.Channel.A].AverageBuffers[0].Length);   // 8 samples a UI
			});
		}

		/// <summary>
		/// The mask margin search (MEAS:MASK:MARG?) on the stand-in's eye with the given noise, after 10 s of mask test.
		/// </summary>
		private static double MaskMarginSearch(string noise)
		{
			string output = ExampleHost.Run("--noise " + noise, input =>
				{
					Thread.Sleep(10000);
					input.WriteLine("remote " + ExampleHost.RawNumber("MEASureMASKMARGinChannelQry", Scope.ChannelType.CHA));
				},
				"use 30004 1",
				"remote " + ExampleHost.RawNumber("CONFigureMEASureTYPeCmd", Scope.ChannelType.NOUSE) + " 2",   // Mask Test
				"remote " + ExampleHost.RawNumber("CONFigureMASKChannelCmd", Scope.ChannelType.CHA) + " 1");
			string answer = output.Split('\n').Last(line => line.StartsWith("RemoteControl:"));
			return double.Parse(answer.Substring("RemoteControl: 0 response ".Length), System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void MaskMarginSearchEndsInsideTheRangeAndFallsAsTheNoiseRises()
		{
			// the margin masks of eyeMask.txt were the standard mask: every margin failed alike and the search ended at -100
			double open = MaskMarginSearch("0.03");
			Assert.InRange(open, 1.0, 99.0);
			Assert.True(MaskMarginSearch("0.12") < open - 20, "no lower margin on the noisier eye");
		}
	}
}
