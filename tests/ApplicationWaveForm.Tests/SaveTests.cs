using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// Settings files (ScopeSerialization): written as the host's FileSave writes them
	/// ([Int64 size][Int64 version + settings][check sum byte]) and read back through the version migration.
	/// </summary>
	public class SaveTests
	{
		private const long CurrentVersion = 81L;

		/// <summary>
		/// A presenter on its own window, without boards, in a run folder of its own (AMNG_RUN_DIR).
		/// </summary>
		private static ScopePresenter MakePresenter(Form area)
		{
			string run = Path.Combine(Path.GetTempPath(), "SaveTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(run);
			Environment.SetEnvironmentVariable("AMNG_RUN_DIR", run);
			return new ScopePresenter(area.Handle, new IntPtr(1), null, null);
		}

		/// <summary>
		/// The bytes of a settings file: size, the settings with their version, check sum.
		/// </summary>
		private static byte[] MakeFile(long version, ScopeSaveSetting setting)
		{
			byte[] body;
			using (MemoryStream stream = ScopeSerialization.SaveObjectToBinary(setting))
			{
				body = BitConverter.GetBytes(version).Concat(stream.ToArray()).ToArray();
			}
			byte checkSum = 0;
			foreach (byte b in body)
			{
				checkSum ^= b;
			}
			return BitConverter.GetBytes((long)body.Length).Concat(body).Concat(new[] { checkSum }).ToArray();
		}

		/// <summary>
		/// The current settings of a presenter as the file holds them.
		/// </summary>
		private static byte[] SaveFile(ScopePresenter presenter)
		{
			long size;
			byte checkSum;
			byte[] body = ScopeSerialization.SettingSerialize(presenter.Model, out size, out checkSum);
			return BitConverter.GetBytes(size).Concat(body).Concat(new[] { checkSum }).ToArray();
		}

		private static ScopeSaveSetting ReadSetting(byte[] file)
		{
			using (var stream = new MemoryStream(file, 2 * sizeof(long), file.Length - 2 * sizeof(long) - 1))
			{
				return (ScopeSaveSetting)ScopeSerialization.LoadObjectFromBinary(stream);
			}
		}

		[Fact]
		public void SavedSettingsComeBackAfterTheyWereChanged()
		{
			using (var area = new Form())
			{
				ScopePresenter presenter = MakePresenter(area);
				ScopeData data = presenter.Model.Data;
				data.HitCount = 7;
				data.EyeBoundaryWidth = 0.3;
				data[Scope.Channel.A].MaskMargin = 12.5;
				data[Scope.Channel.B].NoiseCoefficient = 0.25;

				byte[] file = SaveFile(presenter);

				data.HitCount = 1;
				data.EyeBoundaryWidth = 0.1;
				data[Scope.Channel.A].MaskMargin = 0.0;
				data[Scope.Channel.B].NoiseCoefficient = 0.75;

				Assert.Equal(AppMngWrapper.AMReturnCodes.AM_SUCCESS, ScopeSerialization.SettingsDeserialize(file, "settings.dat", presenter));
				Assert.Equal(7L, data.HitCount);
				Assert.Equal(0.3, data.EyeBoundaryWidth, 6);
				Assert.Equal(12.5, data[Scope.Channel.A].MaskMargin, 6);
				Assert.Equal(0.25, data[Scope.Channel.B].NoiseCoefficient, 6);
			}
		}

		[Fact]
		public void AFileOfAnOlderVersionIsMigratedWhenItIsLoaded()
		{
			using (var area = new Form())
			{
				ScopePresenter presenter = MakePresenter(area);
				ScopeData data = presenter.Model.Data;

				// version 64 kept one noise coefficient for all channels (version 65 made it per channel)
				ScopeSaveSetting setting = ReadSetting(SaveFile(presenter));
				setting.Measure.PAM4.NoiseCoefficient = 0.4;
				foreach (Scope.Channel channel in Scope.ChannelArray)
				{
					setting.Measure.PAM4.ChannelNoiseCoefficient[channel] = 0.9;
				}
				foreach (Scope.Channel channel in Scope.ChannelArray)
				{
					data[channel].NoiseCoefficient = 0.9;
				}

				Assert.Equal(AppMngWrapper.AMReturnCodes.AM_SUCCESS, ScopeSerialization.SettingsDeserialize(MakeFile(64L, setting), "settings.dat", presenter));
				foreach (Scope.Channel channel in Scope.ChannelArray)
				{
					Assert.Equal(0.4, data[channel].NoiseCoefficient, 6);
				}
			}
		}

		[Fact]
		public void FilesOfAVersionTooNewOrTooOldAreRefused()
		{
			using (var area = new Form())
			{
				ScopePresenter presenter = MakePresenter(area);
				ScopeSaveSetting setting = ReadSetting(SaveFile(presenter));
				presenter.Model.Data.HitCount = 3;
				setting.Measure.MaskTest.HitCount = 5;

				Assert.Equal(AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN, ScopeSerialization.SettingsDeserialize(MakeFile(CurrentVersion + 1, setting), "settings.dat", presenter));
				Assert.Equal(AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN, ScopeSerialization.SettingsDeserialize(MakeFile(19L, setting), "settings.dat", presenter));
				Assert.Equal(3L, presenter.Model.Data.HitCount);

				Assert.Equal(AppMngWrapper.AMReturnCodes.AM_SUCCESS, ScopeSerialization.SettingsDeserialize(MakeFile(CurrentVersion, setting), "settings.dat", presenter));
				Assert.Equal(5L, presenter.Model.Data.HitCount);
			}
		}
	}
}
