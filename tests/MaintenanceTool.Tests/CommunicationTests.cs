using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MaintenanceTool;
using Xunit;

namespace MaintenanceTool.Tests
{
	/// <summary>
	/// Communication against the instrument stand-in (stubs/Instrument/instrument.py on 127.0.0.1, ports 63801/63802)
	/// and the mainframe stand-in (stubs/Communication, libCommunication.so). Each test runs in a fresh folder that holds
	/// SysFile's ModuleAddress.txt and MP2100A.ini under the names the code builds.
	/// </summary>
	public class CommunicationTests : IDisposable
	{
		private const string SYSFILE = "\\Rendalor\\MX210000A\\SysFile\\";
		private readonly string oldFolder = Environment.CurrentDirectory;
		/// <summary>
		/// Each instance gets a new folder, so tests share no files.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MaintenanceToolTests" + Guid.NewGuid().ToString("N"));
		private Process instrument;

		public CommunicationTests()
		{
			Directory.CreateDirectory(folder);
			// Relative names are resolved from here, including the
			// BERT_ReprogramCPU1Application.bin file the download test reads.
			Environment.CurrentDirectory = folder;
			// Both modules point at the loopback address: the first line is for BERT and the
			// second for Scope.
			File.WriteAllText(SYSFILE + "ModuleAddress.txt", "127.0.0.1   // BERT\r\n127.0.0.1   // Scope\r\n");
			File.WriteAllText(SYSFILE + "MP2100A.ini", "[Startup]\r\nTimeout=100\r\nRetrycount=2\r\n");
		}

		public void Dispose()
		{
			Communication.disInstance();
			if (instrument != null)
			{
				instrument.Kill();
				// Waiting for exit makes sure the process has ended before the folder it works in
				// is deleted.
				instrument.WaitForExit();
			}
			// The folder is left before it is deleted.
			Environment.CurrentDirectory = oldFolder;
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Starts the instrument stand-in on the addresses of ModuleAddress.txt and waits until it listens.
		/// </summary>
		private void StartInstrument()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries' folder. If no stubs folder is found, root becomes
			// null at the file-system root and Path.Combine throws.
			while (!File.Exists(Path.Combine(root, "stubs", "Instrument", "instrument.py")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			var start = new ProcessStartInfo("python3")
			{
				Arguments = "\"" + Path.Combine(root, "stubs", "Instrument", "instrument.py") + "\" \"" + Path.Combine(folder, SYSFILE + "ModuleAddress.txt") + "\"",
				UseShellExecute = false,
				RedirectStandardOutput = true,
				WorkingDirectory = folder,
			};
			instrument = Process.Start(start);
			// Blocks until the script's first output line. The test fails if that line is not
			// "ready".
			Assert.Equal("ready", instrument.StandardOutput.ReadLine());
		}

		[Fact]
		public void ReadsTheMacAddressOfAModule()
		{
			StartInstrument();
			string mac;
			Assert.True(Communication.getInstance().GetMACAddress(out mac, Communication.connection.BERT));
			Assert.Equal("02000000F939", mac);
		}

		[Fact]
		public void BoardVersionWrittenToOneBoardAndChannelIsReadBack()
		{
			StartInstrument();
			Communication communication = Communication.getInstance();
			int version;
			Assert.True(communication.SetBoardVersion(Communication.connection.Scope, 5, Communication.BoardNumber.Trigger, Communication.ChannelNumber.ChB));
			Assert.True(communication.GetBoardVersion(out version, Communication.connection.Scope, Communication.BoardNumber.Trigger, Communication.ChannelNumber.ChB));
			Assert.Equal(5, version);
			// A read without a channel does not see the version written to ChB and gives 0.
			Assert.True(communication.GetBoardVersion(out version, Communication.connection.Scope, Communication.BoardNumber.Trigger));
			Assert.Equal(0, version);
		}

		[Fact]
		public void DownloadSendsTheWholeFileAndEndsOnTheModulesAnswer()
		{
			StartInstrument();
			byte[] data = new byte[70000];
			// A fixed seed gives the same 70000 bytes on every run.
			new Random(1).NextBytes(data);
			Assert.True(Communication.getInstance().Download(Communication.connection.BERT, Communication.COMMANDS.ReprogramCPU1Application, data, (uint)data.Length));
			Assert.Equal(data, File.ReadAllBytes("BERT_ReprogramCPU1Application.bin"));
		}

		[Fact]
		public void ModuleThatDoesNotAnswerGivesAFailedStatus()
		{
			// The listener accepts the connection but never answers, so the status query gets no
			// reply.
			var silentModule = new TcpListener(IPAddress.Loopback, 63801);
			silentModule.Start();
			try
			{
				Assert.False(Communication.getInstance().GetApplicationStatus(Communication.connection.BERT));
			}
			finally
			{
				// Stopping the listener here frees the port even if the assertion fails.
				silentModule.Stop();
			}
		}

		[Fact]
		public void RefusedConnectionLeavesTheModulesUnconnected()
		{
			Communication communication = Communication.getInstance();
			Assert.False(communication.GetConnection(Communication.connection.BERT));
			Assert.False(communication.GetConnection(Communication.connection.Scope));
		}

		[Fact]
		public void MainframeSerialNumberIsKeptDigitByDigitInTenPlaces()
		{
			Communication communication = Communication.getInstance(false);
			string serial;
			Assert.True(communication.GetMainframeConnection());
			Assert.True(communication.SetSerialNumber("6201234"));
			Assert.True(communication.GetSerialNumber(out serial));
			// The seven digits are padded with zeros to ten places: "6201234" becomes
			// "6201234000".
			Assert.Equal("6201234000", serial);
		}
	}
}
