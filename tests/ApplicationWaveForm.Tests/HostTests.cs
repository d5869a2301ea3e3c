using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The host's side of the plug-in: CApplicationWaveForm bound to channels as the application manager binds it,
	/// through the AppMng stand-in (its folders come from AMNG_RUN_DIR) and the board stand-in.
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
		private static void MakeRunFolder()
		{
			string run = Path.Combine(Path.GetTempPath(), "HostTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(run);
			File.WriteAllText(Path.Combine(run, "SysFile\\ModuleAddress_Simulation.txt"),
				"// simulation\n127.0.0.1 // scope\n127.0.0.1 // CRU\n");
			Environment.SetEnvironmentVariable("AMNG_RUN_DIR", run);
		}

		/// <summary>
		/// Runs the host's calls in the Shown event of the host's window (the module area), on a window thread of
		/// its own, and fails if they do not return within the time limit, instead of hanging the test run.
		/// </summary>
		private static void RunAsHost(Action<Form> action, int seconds)
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				using (var area = new Form())
				{
					area.Shown += (sender, e) =>
					{
						try
						{
							action(area);
						}
						catch (Exception exception)
						{
							error = exception;
						}
						area.Close();
					};
					Application.Run(area);
				}
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(seconds)), "the host's calls did not return within " + seconds + " s");
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
		}

		[Fact]
		public void BindModuleBuildsAPresenterAndItsModelForEachChannel()
		{
			MakeRunFolder();
			var channel = new IntPtr(1);
			// BindModule reaches a loopback scope board at port 63802 + channel index and the CRU at 63803
			using (new BoardStandIn("--ports 63802,63803"))
			{
				RunAsHost(area =>
				{
					var module = new CApplicationWaveForm();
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
					Assert.Equal(0, module.IsValidChannel(channel));
				}, 120);
			}
		}
	}
}
