using System;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The host's side of the plug-in, run as the instrument runs it: the example host (stubs/ExampleHost, the
	/// application manager's stand-in) loads the plug-in from its run folder, binds a channel (BindModule -> ScopePresenter
	/// -> ScopeModel, the board stand-in on 63802/63803) and then makes the host calls given on its command line.
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class HostTests
	{
		/// <summary>
		/// The same parameter ID that the unbound-channel test passes as a number, given here as
		/// text for the example host's command line.
		/// </summary>
		private const string PID_WF_DATARATE_TRACKING = "327681";

		[Fact]
		public void BindModuleBuildsThePresenterAndItsModelAndAnswersTheHost()
		{
			// 12345 is an ID that no parameter has, so its request takes the refusal path
			// alongside the accepted one.
			string output = ExampleHost.Run("get " + PID_WF_DATARATE_TRACKING, "get 12345");

			Assert.Contains("BindModule: 0\n", output);
			// the host's parameter request goes through the presenter to the model's data; an unknown one is refused (3)
			Assert.Matches("GetParameterValue: 0 value [01]\n", output);
			Assert.Contains("GetParameterValue: 3 value 0\n", output);
			Assert.Contains("Shutdown\n", output);
		}

		[Fact]
		public void CallsForAChannelThatIsNotBoundAreRefused()
		{
			var module = new CApplicationWaveForm();
			// A fresh module has bound no channel, so handle 99 is unknown and every host call
			// must answer it with its own not-valid code rather than throw.
			var channel = new IntPtr(99);
			long value;
			uint size = sizeof(long);
			uint responseSize = 0;

			Assert.Equal(0, module.IsValidChannel(channel));
			Assert.Equal(IntPtr.Zero, module.GetWindowInfo(channel));
			Assert.Equal((uint)AppMngWrapper.ModuleBindErrorCode.AE_INVALID_OBJECT, module.GetParameterValue(channel, 327681, 0, out value, ref size));
			Assert.Equal((uint)AppMngWrapper.ModuleBindErrorCode.AE_INVALID_OBJECT, module.SetParameterValue(channel, 327681, 0, 1, sizeof(long)));
			// unchecked lets the cast wrap if the file error code lies above int.MaxValue, since
			// these methods return int.
			Assert.Equal(unchecked((int)AppMngWrapper.FileOpenErrorCode.AEFILE_OBJECT_INVALID), module.FileOpen(channel, IntPtr.Zero, "x", new CS_AEFILEDATATYPEINFO()));
			Assert.Equal(unchecked((int)AppMngWrapper.FileOpenErrorCode.AEFILE_OBJECT_INVALID), module.FileSave(channel, IntPtr.Zero, IntPtr.Zero, new CS_AEFILEDATATYPEINFO()));
			Assert.Equal(0, module.IsUsableFunction(channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE));
			Assert.Equal((int)AppMngWrapper.ModuleUseFunctionErrorCode.AE_OBJECT_INVALID, module.UseFunction(channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_INITIALIZE, 1));
			Assert.Equal((int)AppMngWrapper.RemoteErrorCode.AE_REMOTE_OBJECT_INVALID, module.RemoteControl(channel, 24, 0, 0, 0, 0, IntPtr.Zero, 0, IntPtr.Zero, ref responseSize));
			Assert.Equal((int)AppMngWrapper.RemoteErrorCode.AE_REMOTE_OBJECT_INVALID, module.CheckRemoteCommandNumber(channel, 24, 0));
			CS_AEMODULESTATE state = module.GetModuleState(channel);
			Assert.Equal((byte)AppMngWrapper.State.AE_MODULESTATE_NOT_ACCESSED, state.byChannelState);
			Assert.Equal((ushort)AppMngWrapper.ErrorCode.AE_MODULEERROR_NOERROR, state.wChannelErr);
		}
	}
}
