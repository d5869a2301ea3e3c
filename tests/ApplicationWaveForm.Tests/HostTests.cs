using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The host's side of the plug-in, run as the instrument runs it: the example host (stubs/ExampleHost, the
	/// application manager's stand-in) loads the plug-in from its run folder, binds a channel (BindModule -> ScopePresenter
	/// -> ScopeModel, the board stand-in on 63802/63803) and then makes the host calls given on its command line.
	/// </summary>
	public class HostTests
	{
		private const string PID_WF_DATARATE_TRACKING = "327681";

		private static string ExampleHostPath([CallerFilePath] string testFile = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ExampleHost", "bin", "Debug", "net48", "ExampleHost.exe"));
		}

		/// <summary>
		/// Runs the example host with the given host calls and returns what it printed; fails if it does not end in time.
		/// </summary>
		private static string RunExampleHost(int seconds, params string[] commands)
		{
			var info = new ProcessStartInfo("mono", "\"" + ExampleHostPath() + "\" \"" + string.Join("\" \"", commands) + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			using (var host = Process.Start(info))
			{
				var output = host.StandardOutput.ReadToEndAsync();
				if (!host.WaitForExit(seconds * 1000))
				{
					host.Kill();
					Assert.True(false, "the example host did not end within " + seconds + " s; it printed:\n" + output.Result);
				}
				return output.Result;
			}
		}

		[Fact]
		public void BindModuleBuildsThePresenterAndItsModelAndAnswersTheHost()
		{
			string output;
			using (new BoardStandIn("--ports 63802,63803"))
			{
				output = RunExampleHost(180, "get " + PID_WF_DATARATE_TRACKING, "get 12345", "quit");
			}

			Assert.Contains("BindModule: 0\n", output);
			// the host's parameter request goes through the presenter to the model's data; an unknown one is refused (3)
			Assert.Matches("GetParameterValue: 0 value [01]\n", output);
			Assert.Contains("GetParameterValue: 3 value 0\n", output);
			Assert.Contains("Shutdown\n", output);
		}
	}
}
