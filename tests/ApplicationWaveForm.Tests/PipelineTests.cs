using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
		private static string ExampleHostPath([CallerFilePath] string testFile = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ExampleHost", "bin", "Debug", "net48", "ExampleHost.exe"));
		}

		/// <summary>
		/// The raw remote number of a command (its index in the plug-in's remote command table).
		/// </summary>
		private static int RawNumber(string command)
		{
			var remoteCommands = typeof(Scope).Assembly.GetType("ApplicationWaveForm.RemoteCommands");
			var table = (Array)remoteCommands.GetField("RemoteCommandTable", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
			return Array.FindIndex(table.Cast<object>().ToArray(), entry => entry.GetType().GetProperty("CommandNumber").GetValue(entry).ToString() == command);
		}

		[Fact]
		public void SamplesFromTheBoardAreCountedInTheEye()
		{
			var info = new ProcessStartInfo("mono", "\"" + ExampleHostPath() + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				WorkingDirectory = Path.GetDirectoryName(ExampleHostPath()),
			};
			info.EnvironmentVariables.Remove("AMNG_RUN_DIR");
			string output;
			using (new BoardStandIn("--ports 63802,63803 --signal nrz"))
			using (var host = Process.Start(info))
			{
				var read = host.StandardOutput.ReadToEndAsync();
				host.StandardInput.WriteLine("remote " + RawNumber("SENSeACCUmulationTYPeCmd") + " 2");      // Limited
				host.StandardInput.WriteLine("remote " + RawNumber("SENSeACCUmulationLIMitCmd") + " 1 1");   // by Sample: 1 M samples
				host.StandardInput.WriteLine("use 30004 1");
				Thread.Sleep(20000);
				host.StandardInput.WriteLine("remote " + RawNumber("FETChTOTalSAMPlesQry"));
				host.StandardInput.WriteLine("remote " + RawNumber("FETChAMPLitudeMEASurementChannelQry"));
				host.StandardInput.WriteLine("quit");
				if (!host.WaitForExit(180 * 1000))
				{
					host.Kill();
					Assert.Fail("the example host did not end within 180 s; it printed:\n" + read.Result);
				}
				output = read.Result;
			}

			// every sampling pass threw IndexOutOfRange in AddPointsToPixelDB before the samples were made pixel points
			var answers = output.Split('\n').Where(line => line.StartsWith("RemoteControl:")).ToArray();
			Assert.StartsWith("RemoteControl: 0 response ", answers[2]);
			// a limited accumulation stops at its limit (one more board read at most): only the time limit did before
			Assert.InRange(long.Parse(answers[2].Substring("RemoteControl: 0 response ".Length)), 1000000L, 1100000L);

			// the NRZ Amplitude/Time items were not the ones updated (N/A): the '1' level is the stand-in's outer level, 187.5 mV
			Assert.InRange(double.Parse(answers[3].Substring("RemoteControl: 0 response ".Length).Split(',')[0], System.Globalization.CultureInfo.InvariantCulture), 180.0, 195.0);
		}
	}
}
