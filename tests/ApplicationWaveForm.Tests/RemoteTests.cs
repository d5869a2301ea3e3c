using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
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
			private static int RawNumber(List<Tuple<string, int, int, Scope.ChannelType>> table, string command, Scope.ChannelType type)
		{
			return table.FindIndex(entry => entry.Item1 == command && entry.Item4 == type);
		}

		/// <summary>
		/// The host's call: raw command number and numeric parameters in, error code and response bytes out.
		/// </summary>
		private static int Send(CApplicationWaveForm module, IntPtr channel, int rawNumber, double param1, out string response)
		{
			IntPtr param = Marshal.StringToHGlobalAnsi(param1.ToString());
			IntPtr buffer = Marshal.AllocHGlobal(65536);
			try
			{
				uint size = 0;
				int ret = module.RemoteControl(channel, rawNumber, 1, param1, 0, 0, param, param1.ToString().Length, buffer, ref size);
				var bytes = new byte[size];
				Marshal.Copy(buffer, bytes, 0, (int)size);
				response = Encoding.ASCII.GetString(bytes);
				return ret;
			}
			finally
			{
				Marshal.FreeHGlobal(param);
				Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// A run folder as HostTests makes it: one scope channel and the CRU on this machine.
		/// </summary>
		private static void MakeRunFolder()
		{
			string run = Path.Combine(Path.GetTempPath(), "RemoteTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(run);
			File.WriteAllText(Path.Combine(run, "SysFile\\ModuleAddress_Simulation.txt"),
				"// simulation\n127.0.0.1 // scope\n127.0.0.1 // CRU\n");
			Environment.SetEnvironmentVariable("AMNG_RUN_DIR", run);
		}

		[Fact]
		public void RemoteControlSetsASettingAndAQueryAnswersIt()
		{
			MakeRunFolder();
			var table = Table();
			var module = new CApplicationWaveForm();
			var channel = new IntPtr(1);
			using (var area = new Form())
			{
				try
				{
					Assert.Equal(0u, module.BindModule(area.Handle, 1, new[] { channel }));
					string response;

					Assert.Equal(0, Send(module, channel, RawNumber(table, "SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA), (double)Scope.AccumulationType.Persistency, out response));
					Assert.Equal("", response);
					Assert.Equal(0, Send(module, channel, RawNumber(table, "SENSeACCUmulationTYPeChannelQry", Scope.ChannelType.CHA), 0, out response));
					Assert.Equal("PERSistency", response);

					Assert.Equal(0, Send(module, channel, RawNumber(table, "SENSeACCUmulationTYPeCmd", Scope.ChannelType.ACTIVE), (double)Scope.AccumulationType.Infinite, out response));
					Assert.Equal(0, Send(module, channel, RawNumber(table, "SENSeACCUmulationTYPeQry", Scope.ChannelType.ACTIVE), 0, out response));
					Assert.Equal("INFinite", response);
				}
				finally
				{
					module.Shutdown();
				}
			}
		}

		[Fact]
		public void CommandsNotAllowedNowAnswerTheirErrorCode()
		{
			MakeRunFolder();
			var table = Table();
			var module = new CApplicationWaveForm();
			var channel = new IntPtr(1);
			using (var area = new Form())
			{
				try
				{
					Assert.Equal(0u, module.BindModule(area.Handle, 1, new[] { channel }));
					const int IllegalCommandError = -113;

					// a raw number the table does not hold, and a channel that is not there
					Assert.Equal(IllegalCommandError, module.CheckRemoteCommandNumber(channel, table.Count, 0));
					Assert.Equal(IllegalCommandError, module.CheckRemoteCommandNumber(channel, RawNumber(table, "SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHD), 0));
					Assert.Equal(0, module.CheckRemoteCommandNumber(channel, RawNumber(table, "SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA), 0));

					// an unknown channel handle: AM_ERR_RM_SYSTEMERROR
					string response;
					Assert.Equal(-310, Send(module, new IntPtr(2), 0, 0, out response));
				}
				finally
				{
					module.Shutdown();
				}
			}
		}
	}
}
