/*
 * Runs ScopeBoardInterface and ExternalCRUBoardInterface against a Python board process that
 * BoardStandIn starts for each test on a loopback port. BoardStandIn picks a free port and
 * launches the script with it. It waits for the script's first output line before it hands out the
 * endpoint. On Dispose it closes the script's standard input, and kills the process if it has not
 * exited within five seconds. The tests connect, drive registers, correction tables, correction
 * info or the CRU link, and disconnect before the board is disposed. The relock test disposes the
 * board first, and the last test uses no board at all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using ApplicationWaveForm;
using Xunit;
using FD = ApplicationWaveForm.ScopeBoardInterface.FirmwareDefine;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// Starts the board stand-in (stubs/ScopeBoard/scope_board.py) on a free loopback port and stops it after the test.
	/// </summary>
	public sealed class BoardStandIn : IDisposable
	{
		private readonly Process process;

		public BoardStandIn(string options = "")
		{
			// Binding to port 0 lets the operating system choose a free port; the listener is
			// stopped at once so the script can bind that same port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			// the stand-in ends with our end too: it exits when its standard input closes
			process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --until-stdin-closes --ports {1} {2}", ScriptPath(), port, options))
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
			});
			// Blocks until the script prints its first line, so no test connects before the port
			// is open.
			process.StandardOutput.ReadLine();   // "listening on ..."
			EndPoint = new IPEndPoint(IPAddress.Loopback, port);
		}

		public IPEndPoint EndPoint { get; private set; }

		/// <summary>
		/// CallerFilePath fills in this source file's compile-time path, so the script is found
		/// from the repository root (two levels above this file's folder) whatever the working
		/// directory is.
		/// </summary>
		private static string ScriptPath([CallerFilePath] string testFile = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "stubs", "ScopeBoard", "scope_board.py"));
		}

		public void Dispose()
		{
			// Closing standard input is the script's signal to exit; the final WaitForExit makes
			// sure a killed process is gone before it is disposed.
			process.StandardInput.Close();
			if (!process.WaitForExit(5000))
			{
				process.Kill();
			}
			process.WaitForExit();
			process.Dispose();
		}
	}

	public partial class BoardTests
	{
		/// <summary>
		/// Failing here on Connected stops a test before it reads values that would only come from
		/// the local cache.
		/// </summary>
		internal static ScopeBoardInterface Connect(BoardStandIn board)
		{
			var firmware = new ScopeBoardInterface();
			firmware.Connect(board.EndPoint);
			Assert.True(firmware.Connected);
			return firmware;
		}

		[Fact]
		public void RegistersWrittenAreReadBackByTheNextConnection()
		{
			using (var board = new BoardStandIn())
			{
				var first = Connect(board);
				// Channel A is read before any write, so the second connection can show that
				// registers nobody wrote keep their value.
				uint untouched = first[Scope.Channel.A].YScale;
				first.ClockFrequency = 2578125000;
				first.ClockFrequencyMultiplier = 4;
				first[Scope.Channel.B].YScale = 0x00012345;
				first[Scope.Channel.B].YOffset = -200;
				first.Disconnect();

				// a new connection fills its cache from the board's parameter block
				var second = Connect(board);
				Assert.Equal(2578125000u, second.ClockFrequency);
				Assert.Equal((ushort)4, second.ClockFrequencyMultiplier);
				Assert.Equal(0x00012345u, second[Scope.Channel.B].YScale);
				Assert.Equal(-200, second[Scope.Channel.B].YOffset);
				Assert.Equal(untouched, second[Scope.Channel.A].YScale);
				// The multiplier written through the property must also appear under its raw
				// parameter ID.
				Assert.Equal((ushort)4, second.GetParameter((int)FD.FirmwareParameterID.R_RAM_INPUT_FREQUENCY_MULTIPLIER_REG));
				second.Disconnect();
			}
		}

		[Fact]
		public void CorrectionTableRoundTripsThroughRamAndRom()
		{
			using (var board = new BoardStandIn())
			{
				var firmware = Connect(board);
				var common = firmware.CommonInterface;
				int id = (int)ScopeBoardInterface.CorrectionID.Sampler_FilterGain;
				byte[] args = { 1, 0, 3 };
				int[] table = Enumerable.Range(0, 1000).Select(i => i * i - 5000).ToArray();   // 4000 bytes: several 1460-byte segments

				Assert.Equal(ScopeBoardInterface.TypeInfo.Int32, common.GetCorrectionType(id));
				Assert.Equal(0, firmware.SetCorrection(id, args, table));
				Assert.Equal(table, common.GetCorrectionBuffer(id, args).GetCorrection<int>());
				// The same RAM table, read for channel B with int arguments, comes back converted
				// element by element to double.
				Assert.Equal(table.Select(x => (double)x), firmware.GetDoubleCorrection(Scope.Channel.B, ScopeBoardInterface.CorrectionID.Sampler_FilterGain, new[] { 1, 0, 3 }));

				// store to ROM, overwrite RAM, restore from ROM
				Assert.True(common.StoreCorrection((int)ScopeBoardInterface.BoardType.Sampler, 1));
				// A one-element table replaces the 1000-element one in RAM, so the check after
				// RestoreCorrection can only pass if ROM still held the full table.
				Assert.Equal(0, firmware.SetCorrection(id, args, new[] { 7 }));
				Assert.Equal(new[] { 7 }, firmware.GetCorrection<int>(id, new[] { 1, 0, 3 }));
				Assert.True(common.RestoreCorrection((int)ScopeBoardInterface.BoardType.Sampler, 1));
				Assert.Equal(table, firmware.GetCorrection<int>(id, new[] { 1, 0, 3 }));

				// the type of the table is checked
				Assert.ThrowsAny<Exception>(() => firmware.GetCorrection<short>(id, new[] { 1, 0, 3 }));
				firmware.Disconnect();
			}
		}

		[Fact]
		public void CorrectionInfoWrittenIsReadBackAndClearedByForceInitialize()
		{
			using (var board = new BoardStandIn())
			{
				var firmware = Connect(board);
				long timestamp = 1700000000;
				// WriteCorrectionInfo numbers boards its own way (OE = 2 is written as CVU = 1)
				Assert.True(firmware.CommonInterface.WriteCorrectionInfo((int)ScopeBoardInterface.BoardType.OE, 1, timestamp));
				// Item2 of the returned tuple is the timestamp; index 0 still reads 0, so entries
				// are kept per index.
				Assert.Equal(timestamp, firmware.ReadCorrectionInfo((int)ScopeBoardInterface.BoardType.OE, 1, Scope.CorrectionType.Fixed).Item2);
				Assert.Equal(0, firmware.ReadCorrectionInfo((int)ScopeBoardInterface.BoardType.OE, 0, Scope.CorrectionType.Fixed).Item2);

				// ForceInitialize clears the entry written above, so its timestamp reads back as
				// 0.
				Assert.True(firmware.ForceInitialize((int)ScopeBoardInterface.BoardType.OE, 1));
				Assert.Equal(0, firmware.ReadCorrectionInfo((int)ScopeBoardInterface.BoardType.OE, 1, Scope.CorrectionType.Fixed).Item2);
				firmware.Disconnect();
			}
		}

		[Fact]
		public void ExternalCruLinkReadsVersionAndSetsModeAndRate()
		{
			using (var board = new BoardStandIn())
			{
				var cru = new ExternalCRUBoardInterface();
				cru.Connect(board.EndPoint);
				Assert.True(cru.Connection.Connected);
				Assert.Equal((ushort)0x0205, cru.FirmwareVersion);

				int flag = 0, status = 0;
				long rate = 0;
				Assert.True(cru.GetCRUMonitor(ref flag, ref status, ref rate));
				// Before any mode or rate is set, the monitor reports NoSignal.
				Assert.Equal((int)Scope.ExternalCRULockStatus.NoSignal, status);

				cru.CRUMode = Scope.ExternalCRUMode.Recovery;
				cru.CRURate = 2656250000;
				Assert.Equal((ushort)Scope.ExternalCRUMode.Recovery, cru.Connection.GetParameter(FD.FirmwareParameterID.R_RAM_CRU_MODE));
				Assert.True(cru.GetCRUMonitor(ref flag, ref status, ref rate));
				// Setting the Recovery mode and a rate makes bit 0 of the flag 1, turns the status
				// to Lock and makes the monitor echo the rate.
				Assert.Equal(1, flag & 0x01);
				Assert.Equal((int)Scope.ExternalCRULockStatus.Lock, status);
				Assert.Equal(2656250000L, rate);

				cru.Disconnect();
				Assert.False(cru.Connection.Connected);
			}
		}

		[Fact]
		public void RelockOfAnExternalCruThatDoesNotAnswerEndsAtTheReadTimeout()
		{
			// No using block here, because the board is disposed in the middle of the test.
			var board = new BoardStandIn();
			var cru = new ExternalCRUBoardInterface();
			cru.Connect(board.EndPoint);
			Assert.True(cru.Connection.Connected);
			// With a 500 ms read timeout, the relock should end well within the 10 s that Join
			// allows.
			cru.Connection.ReadTimeout = 500;
			board.Dispose();   // the board is gone: nothing answers the relock command

			// A background thread keeps a relock that never returns from holding the test process
			// open.
			var relock = new Thread(() => cru.Relock()) { IsBackground = true };
			relock.Start();
			Assert.True(relock.Join(10000), "the relock waited for the board's answer without end");
		}

		[Fact]
		public void PowerDependencyOfA60GHzScopeIsKeyedByTheInputPower()
		{
			using (var board = new BoardStandIn("--board A51"))
			{
				var model = new ScopeModel(IntPtr.Zero, null, null);
				var firmware = model.Data.Firmware;
				firmware.Connect(board.EndPoint);
				byte[] port = { (byte)model.Data[Scope.Channel.A].PortInterface.MainPort };
				// i / 256 gives 0 for the first 256 points and 11 for the last 256, so the "3dBm"
				// entry, the twelfth step, must read 11.0 at every point.
				int[] table = Enumerable.Range(0, 12 * 256).Select(i => i / 256).ToArray();   // one 256-point table a power step, -8..3 dBm
				firmware.SetCorrection((int)ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain, port, table);
				firmware.SetCorrection((int)ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase, port, table);
				// The option manager is a shared singleton, so the finally block turns the
				// condition off again for later tests.
				ScopeOptionManager.Instance.SetOptionCondition(true);
				try
				{
					var powerDependency = model.LoadFilterCorrectionFirmware(false)[Scope.Channel.A][Scope.OEInputConnectorType.SMF].PowerDependency;
					// The keys must follow GainPhaseFiltersInputPowerDependency in order, each
					// value with "dBm" appended.
					Assert.Equal(Scope.GainPhaseFiltersInputPowerDependency.Select(dBm => dBm + "dBm"), powerDependency.Keys);
					Assert.Equal(Enumerable.Repeat(11.0, 256), powerDependency["3dBm"].Gain);
				}
				finally
				{
					ScopeOptionManager.Instance.SetOptionCondition(false);
					firmware.Disconnect();
				}
			}
		}

		[Fact]
		public void NoBoardMeansNotConnected()
		{
			// The port is released at once, so nothing listens there and Connect has to fail.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var endPoint = (IPEndPoint)listener.LocalEndpoint;
			listener.Stop();

			var firmware = new ScopeBoardInterface();
			firmware.Connect(endPoint);
			Assert.False(firmware.Connected);
			// A disconnected interface returns null for correction info.
			Assert.Null(firmware.ReadCorrectionInfo(0, 0, Scope.CorrectionType.Fixed));
			firmware.ClockFrequency = 1000;   // kept in the cache only
			Assert.Equal(1000u, firmware.ClockFrequency);
		}
	}
}
