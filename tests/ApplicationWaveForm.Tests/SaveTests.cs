/*
 * Saves and opens instrument settings files through the example host, and reads and writes the
 * same binary layout directly so a test can check a file's contents or forge one with another
 * version number. ReadFile asserts the version and deserializes the settings between the header
 * and the check sum. WriteFile rebuilds the whole frame around any settings object. A typical test
 * saves through the host, edits the settings read back, rewrites them under some version, and then
 * opens that file through the host. The outcome is checked through query answers, message box
 * lines, or a second save. The last test loads a wavelength correction XML file against a new
 * ScopeBoardInterface.
 */
using System;
using System.IO;
using System.Linq;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// Settings files, saved and opened through the host's FileSave / FileOpen as the instrument does it: the example host
	/// (stubs/ExampleHost) binds a channel with the board stand-in on 63802/63803 and makes the host calls.
	/// A file is [Int64 size][Int64 version + the settings (ScopeSaveSetting)][check sum byte]; files of other versions
	/// are written here from a saved one.
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class SaveTests
	{
		/// <summary>
		/// Every file the host saves must carry this version, since ReadFile asserts it. A file
		/// written with this number plus one is refused as too new.
		/// </summary>
		private const long CurrentVersion = 81L;

		private static string SetAccumulationType(Scope.AccumulationType type)
		{
			return "remote " + ExampleHost.RawNumber("SENSeACCUmulationTYPeChannelCmd", Scope.ChannelType.CHA) + " " + (int)type;
		}

		private static string QueryAccumulationType()
		{
			return "remote " + ExampleHost.RawNumber("SENSeACCUmulationTYPeChannelQry", Scope.ChannelType.CHA);
		}

		private static ScopeSaveSetting ReadFile(string path)
		{
			byte[] file = File.ReadAllBytes(path);
			// The version follows the Int64 size prefix, so it is read at byte offset 8.
			Assert.Equal(CurrentVersion, BitConverter.ToInt64(file, sizeof(long)));
			// For a 1000-byte file this gives offset 16 and count 983: the size and version fields
			// and the final check sum byte are left out of the deserialized range.
			using (var stream = new MemoryStream(file, 2 * sizeof(long), file.Length - 2 * sizeof(long) - 1))
			{
				return (ScopeSaveSetting)ScopeSerialization.LoadObjectFromBinary(stream);
			}
		}

		private static void WriteFile(string path, long version, ScopeSaveSetting setting)
		{
			byte[] body;
			using (MemoryStream stream = ScopeSerialization.SaveObjectToBinary(setting))
			{
				body = BitConverter.GetBytes(version).Concat(stream.ToArray()).ToArray();
			}
			// The check sum XORs every body byte (version and settings) but not the size prefix;
			// bytes 0x0F and 0x03 alone would give 0x0C.
			byte checkSum = 0;
			foreach (byte b in body)
			{
				checkSum ^= b;
			}
			// The size field counts only the body, so the file is 8 + body.Length + 1 bytes long.
			File.WriteAllBytes(path, BitConverter.GetBytes((long)body.Length).Concat(body).Concat(new[] { checkSum }).ToArray());
		}

		private static string TempFolder()
		{
			// The GUID suffix gives every test its own folder; nothing here deletes it.
			string folder = Path.Combine(Path.GetTempPath(), "SaveTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void SettingsSavedThroughTheHostComeBackThroughFileOpenAfterTheyWereChanged()
		{
			string file = Path.Combine(TempFolder(), "settings.dat");

			// The value is changed to Limited after the save and queried before the open, so the
			// answer PERSistency after the open can only come from the file.
			string output = ExampleHost.Run(
				SetAccumulationType(Scope.AccumulationType.Persistency),
				"save " + file,
				SetAccumulationType(Scope.AccumulationType.Limited),
				QueryAccumulationType(),
				"open " + file,
				QueryAccumulationType());

			Assert.Contains("FileSave: 0\n", output);
			Assert.Contains("RemoteControl: 0 response LIMited\nFileOpen: 0\nRemoteControl: 0 response PERSistency\n", output);
			Assert.Equal(Scope.AccumulationType.Persistency, ReadFile(file).Setup.General.AccumulationStting[Scope.Channel.A].AccumulationType);
		}

		[Fact]
		public void AFileOfAnOlderVersionIsMigratedWhenItIsOpened()
		{
			string folder = TempFolder();
			string saved = Path.Combine(folder, "saved.dat");
			string old = Path.Combine(folder, "version64.dat");
			string again = Path.Combine(folder, "again.dat");
			Assert.Contains("FileSave: 0\n", ExampleHost.Run("save " + saved));

			// version 64 kept one noise coefficient for all channels; version 65 made it one a channel
			ScopeSaveSetting setting = ReadFile(saved);
			// The single coefficient (0.4) and the per-channel ones (0.9) differ, so the result
			// shows which was used: opened as version 64, every channel must come back as 0.4.
			setting.Measure.PAM4.NoiseCoefficient = 0.4;
			foreach (Scope.Channel channel in Scope.ChannelArray)
			{
				setting.Measure.PAM4.ChannelNoiseCoefficient[channel] = 0.9;
			}
			WriteFile(old, 64L, setting);

			string output = ExampleHost.Run("open " + old, "save " + again);

			Assert.Contains("FileOpen: 0\nFileSave: 0\n", output);
			ScopeSaveSetting migrated = ReadFile(again);
			foreach (Scope.Channel channel in Scope.ChannelArray)
			{
				Assert.Equal(0.4, migrated.Measure.PAM4.ChannelNoiseCoefficient[channel], 6);
			}

			// version 51 turned the file's peak power definition (mantissa, exponent) into a hit ratio in percent
			setting.Measure.PAM4.PeakPowerDefinitionMantissa = 0.5;
			setting.Measure.PAM4.PeakPowerDefinitionExponent = -1;
			WriteFile(old, 50L, setting);
			Assert.Contains("FileOpen: 0\nFileSave: 0\n", ExampleHost.Run("open " + old, "save " + again));
			Assert.Equal(5.0, ReadFile(again).Measure.PAM4.PeakPowerHitRatio, 6);
		}

		[Fact]
		public void FilesOfAVersionTooNewOrTooOldAreRefusedAndChangeNothing()
		{
			string folder = TempFolder();
			string saved = Path.Combine(folder, "saved.dat");
			Assert.Contains("FileSave: 0\n", ExampleHost.Run(SetAccumulationType(Scope.AccumulationType.Limited), "save " + saved));

			ScopeSaveSetting setting = ReadFile(saved);
			setting.Setup.General.AccumulationStting[Scope.Channel.A].AccumulationType = Scope.AccumulationType.Persistency;
			string newer = Path.Combine(folder, "newer.dat");
			string older = Path.Combine(folder, "older.dat");
			string current = Path.Combine(folder, "current.dat");
			// The three files hold identical settings and differ only in version, so any change
			// seen after an open comes from that open alone.
			WriteFile(newer, CurrentVersion + 1, setting);
			WriteFile(older, 19L, setting);
			WriteFile(current, CurrentVersion, setting);

			// Limited is set first; the query after the two refused opens still answers LIMited,
			// and only the open of the current version changes it to PERSistency.
			string output = ExampleHost.Run(
				SetAccumulationType(Scope.AccumulationType.Limited),
				"open " + newer,
				"open " + older,
				QueryAccumulationType(),
				"open " + current,
				QueryAccumulationType());

			Assert.Contains("[MessageBox] Scope: Over version.\n", output);
			Assert.Contains("[MessageBox] Scope: Under version.\n", output);
			// Exactly two opens must end with a nonzero code: the newer and the older file.
			Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("FileOpen: ") && line != "FileOpen: 0"));
			Assert.Contains("RemoteControl: 0 response LIMited\nFileOpen: 0\nRemoteControl: 0 response PERSistency\n", output);
		}

		[Fact]
		public void TheWavelengthCorrectionFileKeepsItsValuesAndTakesTheMissingOnesFromTheBoard()
		{
			var firmware = new ScopeBoardInterface();
			var corrections = new ChannelWavelengthCorrections();
			foreach (Scope.Channel channel in Scope.ChannelArray)
			{
				corrections.Add(channel, new WavelengthCorrectionDatas());
			}
			corrections[Scope.Channel.B].Add(Scope.Wavelength.Wavelength1310nm, new WavelengthCorrectionData(1.25, 0.75));
			string path = Path.Combine(TempFolder(), "WavelengthCorrection.xml");
			ScopeSerialization.SaveObjectToXml(path, corrections);

			// The file holds only channel B at 1310 nm; every other channel and wavelength pair
			// must come from the board's values.
			ChannelWavelengthCorrections loaded = ChannelWavelengthCorrections.LoadValidatedObjcet(path, firmware);

			Assert.Equal(1.25, loaded[Scope.Channel.B][Scope.Wavelength.Wavelength1310nm].ConversionGain);
			Assert.Equal(0.75, loaded[Scope.Channel.B][Scope.Wavelength.Wavelength1310nm].Responsivity);
			foreach (Scope.Channel channel in Scope.ChannelArray)
			{
				foreach (Scope.Wavelength wavelength in Scope.WavelengthArray)
				{
					if (channel != Scope.Channel.B || wavelength != Scope.Wavelength.Wavelength1310nm)
					{
						// The board's conversion gain is cast to double to compare it with the
						// loaded value.
						Assert.Equal((double)firmware[channel].GetConversionGain(wavelength), loaded[channel][wavelength].ConversionGain);
						Assert.Equal(firmware[channel].GetResponsivity(wavelength), loaded[channel][wavelength].Responsivity);
					}
				}
			}
		}
	}
}
