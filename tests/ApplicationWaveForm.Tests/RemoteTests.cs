using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	[Collection("ScopeBoardPorts")]
	public class RemoteTests
	{
		/// <summary>
		/// Public and non-public alike, so the lookups hold whatever access the RemoteCommands
		/// members have.
		/// </summary>
		private const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Reached by name and reflection, so a renamed type or member fails only at run time, as a
		/// null.
		/// </summary>
		private static readonly Type RemoteCommands = typeof(Scope).Assembly.GetType("ApplicationWaveForm.RemoteCommands");

		private static Scope.ChannelType[] ChannelTypesOf(List<Tuple<string, int, int, Scope.ChannelType>> table, string command)
		{
			return table.Where(entry => entry.Item1 == command).Select(entry => entry.Item4).ToArray();
		}

		[Fact]
		public void RawNumbersGiveEachChannelVariantOfACommand()
		{
			var table = ExampleHost.RemoteCommandTable();
			// There is one row per raw number, so the table has exactly RemoteCommandTableSize
			// entries.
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
			var table = ExampleHost.RemoteCommandTable();

			// per-item queries: Item1 = measurement item, Item2 = output format (RunRemoteCommandQuery reads CommandArg1/CommandArg2)
			Assert.Contains(Tuple.Create("FETChAMPLitudeResultAmplitudeOutputFormatChannelQry", (int)Scope.MeasurementItemType.OMAdBm, 0x2, Scope.ChannelType.CHB), table);
			Assert.Contains(Tuple.Create("FETChTIMEResultTimeQry", (int)Scope.MeasurementItemType.RiseTime, 0, Scope.ChannelType.ACTIVE), table);
			// fixed-item queries: Item1 = output format
			Assert.Contains(Tuple.Create("FETChAMPLitudeLEVELOutputFormatALLQry", 0x10, 0, Scope.ChannelType.ALL), table);
			// No row of this query leaves its format 0.
			Assert.DoesNotContain(table, entry => entry.Item1 == "FETChAMPLitudeLEVELOutputFormatALLQry" && entry.Item2 == 0);
		}

		[Fact]
		public void ARawNumberOutsideTheTableIsAnIllegalCommand()
		{
			var check = RemoteCommands.GetMethod("ProcessCheckRemoteCommandNumber", Static);
			// size is the first raw number past the table.
			int size = (int)RemoteCommands.GetField("RemoteCommandTableSize", Static).GetValue(null);

			// the host asks before it sends: a number past the table is refused with -113 (the presenter is not looked at)
			Assert.Equal(-113, (int)check.Invoke(null, new object[] { null, size, 0 }));
		}

		/// <summary>
		/// Runs the example host with the given host calls and returns the answers it printed to them.
		/// </summary>
		private static string[] RunExampleHost(params string[] commands)
		{
			return ExampleHost.Run(commands).Split('\n').Where(line => line.StartsWith("RemoteControl:") || line.StartsWith("CheckRemoteCommandNumber:")).ToArray();
		}

		[Fact]
		public void RemoteControlSetsASettingAndAQueryAnswersIt()
		{
			var answers = RunExampleHost(
				"remote " + ExampleHost.RawNumber("SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA) + " " + (int)Scope.AccumulationType.Persistency,
				"remote " + ExampleHost.RawNumber("SENSeACCUmulationTYPeChannelQry", Scope.ChannelType.CHA),
				// a command that every newer handler passes on to the old one: measurement type histogram
				"remote " + ExampleHost.RawNumber("CONFigureMEASureTYPeCmd", Scope.ChannelType.NOUSE) + " 1",
				"remote " + ExampleHost.RawNumber("CONFigureMEASureTYPeQry", Scope.ChannelType.NOUSE));

			// Commands answer with an empty response; queries answer with the setting's keyword.
			Assert.Equal(new[] { "RemoteControl: 0 response ", "RemoteControl: 0 response PERSistency", "RemoteControl: 0 response ", "RemoteControl: 0 response HISTogram" }, answers);
		}

		[Fact]
		public void CommandsNotAllowedNowAnswerTheirErrorCode()
		{
			int accumulationType = ExampleHost.RawNumber("SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA);

			var answers = RunExampleHost(
				// a PAM4 setting while the signal is NRZ, the fast sampling option that is not installed, an allowed command
				"check " + ExampleHost.RawNumber("CONFigureMEASurePAMTIMingCmd", Scope.ChannelType.NOUSE),
				"check " + ExampleHost.RawNumber("CONFigureFSAMplingCmd", Scope.ChannelType.NOUSE),
				"check " + accumulationType,
				// a parameter out of range: AM_ERR_RM_PARAMERROR
				"remote " + accumulationType + " 7");

			// check answers only a code: -113 for the refused commands, as for a number past the
			// table, and 0 for the allowed one.
			Assert.Equal(new[] { "CheckRemoteCommandNumber: -113", "CheckRemoteCommandNumber: -113", "CheckRemoteCommandNumber: 0", "RemoteControl: -220 response " }, answers);
		}
	}
}
