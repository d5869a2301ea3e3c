using System;
using System.IO;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The host's side of the plug-in: CApplicationWaveForm bound to channels as the application manager binds it,
	/// through the AppMng stand-in (its folders come from AMNG_RUN_DIR).
	/// </summary>
	public class HostTests
	{
		private const uint PID_WF_DATARATE_TRACKING = 327681;
		private const uint AE_NO_ERROR = 0;
		private const uint AE_INVALID_OBJECT = 1;
		private const uint AE_ALREADY_BIND = 2;

		/// <summary>
		/// A run folder holding "SysFile\ModuleAddress_Simulation.txt" (one scope channel and the CRU on this machine).
		/// </summary>
		private static string MakeRunFolder()
		{
			string run = Path.Combine(Path.GetTempPath(), "HostTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(run);
			File.WriteAllText(Path.Combine(run, "SysFile\\ModuleAddress_Simulation.txt"),
				"// simulation\n127.0.0.1 // scope\n127.0.0.1 // CRU\n");
			Environment.SetEnvironmentVariable("AMNG_RUN_DIR", run);
			return run;
		}

		[Fact]
		public void BindModuleBuildsAPresenterAndItsModelForEachChannel()
		{
			MakeRunFolder();
			var module = new CApplicationWaveForm();
			var channel = new IntPtr(1);
			// BindModule reaches a loopback scope board at port 63802 + channel index and the CRU at 63803
			using (new BoardStandIn("--ports 63802,63803"))
			using (var area = new Form())
			{
				try
				{
					Assert.Equal(AE_NO_ERROR, module.BindModule(area.Handle, 1, new[] { channel }));
					Assert.NotEqual(IntPtr.Zero, module.GetWindowInfo(channel));
					Assert.Equal(1, module.IsValidChannel(channel));

					// the host's parameter request goes through the presenter to the model's data
					uint size = sizeof(long);
					long value;
					Assert.Equal(0u, module.GetParameterValue(channel, PID_WF_DATARATE_TRACKING, 0, out value, ref size));
					Assert.InRange(value, 0, 1);
					Assert.Equal(3u, module.GetParameterValue(channel, 12345, 0, out value, ref size));

					// a channel is bound once; an unknown channel is refused
					Assert.Equal(AE_ALREADY_BIND, module.BindModule(area.Handle, 1, new[] { channel }));
					Assert.Equal(AE_INVALID_OBJECT, module.GetParameterValue(new IntPtr(2), PID_WF_DATARATE_TRACKING, 0, out value, ref size));
					Assert.Equal(0, module.IsValidChannel(new IntPtr(2)));
				}
				finally
				{
					module.Shutdown();
				}
			}
			Assert.Equal(0, module.IsValidChannel(channel));
		}
	}
}
