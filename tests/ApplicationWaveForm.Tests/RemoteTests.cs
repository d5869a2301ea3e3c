using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	[Collection("ScopeBoardPorts")]
	public class RemoteTests
	{
		private const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		private static readonly Type RemoteCommands = typeof(Scope).Assembly.GetType("ApplicationWaveForm.RemoteCommands");

		/// <summary>
		/// RemoteCommandTable as RemoteCommands.ProcessCommand reads it: host raw number -> (command name, Item1, Item2, channel type).
		/// </summary>
		private static List<Tuple<string, int, int, Scope.ChannelType>> Table()
		{
			var table = (Array)RemoteCommands.GetField("RemoteCommandTable", Static).GetValue(null);
			var list = new List<Tuple<string, int, int, Scope.ChannelType>>();
			foreach (var entry in table)
			{
				Func<string, object> get = name => entry.GetType().GetProperty(name).GetValue(entry);
				list.Add(Tuple.Create(get("CommandNumber").ToString(), (int)get("Item1"), (int)get("Item2"), (Scope.ChannelType)(int)get("OmitOpe")));
			}
			return list;
		}

		private static Scope.ChannelType[] ChannelTypesOf(List<Tuple<string, int, int, Scope.ChannelType>> table, string command)
		{
			return table.Where(entry => entry.Item1 == command).Select(entry => entry.Item4).ToArray();
		}

		[Fact]
		public void RawNumbersGiveEachChannelVariantOfACommand()
		{
			var table = Table();
			Assert.Equal((int)RemoteCommands.GetField("RemoteCommandTableSize", Static).GetValue(null), table.Count);

			Assert.Equal(new[] { Scope.ChannelType.CHA, Scope.ChannelType.CHB, Scope.ChannelType.CHC, Scope.ChannelType.CHD },
				ChannelTypesOf(table, "SENSeINPutWAVLengthChannelCmd"));
			Assert.Equal(new[] { Scope.ChannelType.ALL }, ChannelTypesOf(table, "SENSeINPutWAVLengthALLCmd"));
			Assert.Equal(new[] { Scope.ChannelType.ACTIVE }, ChannelTypesOf(table, "SENSeINPutWAVLengthCmd"));
			Assert.Equal(new[] { Scope.ChannelType.NOUSE }, ChannelTypesOf(table, "SENSeTIMEPATLengthCmd"));
			// "DALL" (delete all) is no channel operand
			Assert.Equal(new[] { Scope.ChannelType.ACTIVE }, ChannelTypesOf(table, "DISPlayLABelDALLCmd"));
		}

		[Fact]
		public void FetchRawNumbersCarryItemAndOutputFormat()
		{
			var table = Table();

			// per-item queries: Item1 = measurement item, Item2 = output format (RunRemoteCommandQuery reads CommandArg1/CommandArg2)
			Assert.Contains(Tuple.Create("FETChAMPLitudeResultAmplitudeOutputFormatChannelQry", (int)Scope.MeasurementItemType.OMAdBm, 0x2, Scope.ChannelType.CHB), table);
			Assert.Contains(Tuple.Create("FETChTIMEResultTimeQry", (int)Scope.MeasurementItemType.RiseTime, 0, Scope.ChannelType.ACTIVE), table);
			// fixed-item queries: Item1 = output format
			Assert.Contains(Tuple.Create("FETChAMPLitudeLEVELOutputFormatALLQry", 0x10, 0, Scope.ChannelType.ALL), table);
			Assert.DoesNotContain(table, entry => entry.Item1 == "FETChAMPLitudeLEVELOutputFormatALLQry" && entry.Item2 == 0);
		}

		[Fact]
		public void ARawNumberOutsideTheTableIsAnIllegalCommand()
		{
			var check = RemoteCommands.GetMethod("ProcessCheckRemoteCommandNumber", Static);
			int size = (int)RemoteCommands.GetField("RemoteCommandTableSize", Static).GetValue(null);

			// the host asks before it sends: a number past the table is refused with -113 (the presenter is not looked at)
			Assert.Equal(-113, (int)check.Invoke(null, new object[] { null, size, 0 }));
		}

		private static int RawNumber(List<Tuple<string, int, int, Scope.ChannelType>> table, string command, Scope.ChannelType type)
		{
			return table.FindIndex(entry => entry.Item1 == command && entry.Item4 == type);
		}

		private static string ExampleHostPath([CallerFilePath] string testFile = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ExampleHost", "bin", "Debug", "net48", "ExampleHost.exe"));
		}

		/// <summary>
		/// Runs the example host (as HostTests does: board stand-in on 63802/63803) with the given host calls and returns
		/// the lines it printed; fails if it does not end in time.
		/// </summary>
		private static string[] RunExampleHost(params string[] commands)
		{
			var info = new ProcessStartInfo("mono", "\"" + ExampleHostPath() + "\" \"" + string.Join("\" \"", commands) + "\" \"quit\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				WorkingDirectory = Path.GetDirectoryName(ExampleHostPath()),
			};
			// the example host's own folder is its run folder (other tests point AMNG_RUN_DIR elsewhere)
			info.EnvironmentVariables.Remove("AMNG_RUN_DIR");
			using (new BoardStandIn("--ports 63802,63803"))
			using (var host = Process.Start(info))
			{
				var output = host.StandardOutput.ReadToEndAsync();
				if (!host.WaitForExit(180 * 1000))
				{
					host.Kill();
					Assert.Fail("the example host did not end within 180 s; it printed:\n" + output.Result);
				}
				return output.Result.Split('\n').Where(line => line.StartsWith("RemoteControl:") || line.StartsWith("CheckRemoteCommandNumber:")).ToArray();
			}
		}

		[Fact]
		public void RemoteControlSetsASettingAndAQueryAnswersIt()
		{
			var table = Table();

			var answers = RunExampleHost(
				"remote " + RawNumber(table, "SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA) + " " + (int)Scope.AccumulationType.Persistency,
				"remote " + RawNumber(table, "SENSeACCUmulationTYPeChannelQry", Scope.ChannelType.CHA),
				// a command that every newer handler passes on to the old one: measurement type histogram
				"remote " + RawNumber(table, "CONFigureMEASureTYPeCmd", Scope.ChannelType.NOUSE) + " 1",
				"remote " + RawNumber(table, "CONFigureMEASureTYPeQry", Scope.ChannelType.NOUSE));

			Assert.Equal(new[] { "RemoteControl: 0 response ", "RemoteControl: 0 response PERSistency", "RemoteControl: 0 response ", "RemoteControl: 0 response HISTogram" }, answers);
		}

		[Fact]
		public void CommandsNotAllowedNowAnswerTheirErrorCode()
		{
			var table = Table();
			int accumulationType = RawNumber(table, "SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA);

			var answers = RunExampleHost(
				// a PAM4 setting while the signal is NRZ, the fast sampling option that is not installed, an allowed command
				"check " + RawNumber(table, "CONFigureMEASurePAMTIMingCmd", Scope.ChannelType.NOUSE),
				"check " + RawNumber(table, "CONFigureFSAMplingCmd", Scope.ChannelType.NOUSE),
				"check " + accumulationType,
				// a parameter out of range: AM_ERR_RM_PARAMERROR
				"remote " + accumulationType + " 7");

			Assert.Equal(new[] { "CheckRemoteCommandNumber: -113", "CheckRemoteCommandNumber: -113", "CheckRemoteCommandNumber: 0", "RemoteControl: -220 response " }, answers);
		}
	}
}
