using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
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
	}
}
