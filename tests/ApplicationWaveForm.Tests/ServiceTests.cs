using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	[Collection("ScopeBoardPorts")]
	public class ServiceTests
	{
		/// <summary>
		/// The adjustment dialog's correction model (AdjustmentDialogForm.CorrectionModel, the model the remote
		/// CORRection:ADJust commands and the dialog use) on a presenter whose model talks to the board stand-in.
		/// Only the presenter's Model is set: the correction model reaches the board through Presenter.Model.Data.Firmware.
		/// </summary>
		private static AdjustmentDialogForm.CorrectionModel CreateCorrectionModel(BoardStandIn board)
		{
			var model = new ScopeModel(IntPtr.Zero, null, null);
			model.Data.Firmware = BoardTests.Connect(board);
			// GetUninitializedObject skips the presenter's constructor, so no window is built.
			// Every member but Model stays at its default.
			var presenter = (ScopePresenter)FormatterServices.GetUninitializedObject(typeof(ScopePresenter));
			typeof(ScopePresenter).GetProperty("Model").SetValue(presenter, model);
			return new AdjustmentDialogForm.CorrectionModel(presenter);
		}

		[Fact]
		public void CorrectionRamValueWrittenIsReadBackFromTheBoard()
		{
			using (var board = new BoardStandIn())
			{
				var writer = CreateCorrectionModel(board);
				// SRDI of sampler #2 without filter, as the remote command names it ("channel,filter")
				var id = ScopeBoardInterface.CorrectionID.Sampler_SRDI;
				// "#2,No Filter" becomes {1, 0}: the sampler counted from 0, then the filter's
				// index.
				int[] args = writer.CreateReadWriteRAMRemoteArgList(id, "#2,No Filter");
				Assert.Equal(new[] { 1, 0 }, args);
				// Surrounding spaces are accepted; the value reads back as "1234".
				Assert.Equal(AdjustmentDialogBase.StatusType.Success, writer.SetRAMValue(id, args, " 1234 ").Status);
				Assert.Equal(AdjustmentDialogBase.StatusType.Success,
					writer.SetRAMValue(ScopeBoardInterface.CorrectionID.Scope_SlewRate, new int[0], "120,340").Status);

				// a second connection (another model) reads the board's RAM
				var reader = CreateCorrectionModel(board);
				string text;
				Assert.Equal(AdjustmentDialogBase.StatusType.Success, reader.GetRAMValue(id, args, out text).Status);
				Assert.Equal("1234", text);
				Assert.Equal(AdjustmentDialogBase.StatusType.Success,
					reader.GetRAMValue(ScopeBoardInterface.CorrectionID.Scope_SlewRate, new int[0], out text).Status);
				Assert.Equal("120,340", text);
				// the other sampler's value is untouched
				reader.GetRAMValue(id, new[] { 0, 0 }, out text);
				// Sampler #1 ({0, 0}) still reads 0.
				Assert.Equal("0", text);
			}
		}

		[Fact]
		public void CorrectionTextFileSavedFromRamLoadsBackIntoRam()
		{
			// the correction text file names the installer version from "<parent of the plug-in's folder>\Ver.txt"
			// (the run folder file of the example host, stubs/ExampleHost/Ver.txt)
			string ver = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Scope).Assembly.Location)) + "\\Ver.txt";
			// An existing Ver.txt is kept, and the one written here is not removed afterwards.
			if (!File.Exists(ver))
			{
				File.WriteAllText(ver, "\"INSTALLER\",\"MP2110A\",\"Installer\",\"1.00.00\"\n");
			}
			string folder = Path.Combine(Path.GetTempPath(), "ServiceTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				using (var board = new BoardStandIn())
				{
					var model = CreateCorrectionModel(board);
					var id = ScopeBoardInterface.CorrectionID.Sampler_SRDI;
					var args = new[] { 1, 0 };
					model.SetRAMValue(id, args, "1234");
					string file = Path.Combine(folder, "FirmCorrections.txt");
					Assert.Equal(AdjustmentDialogBase.StatusType.Success, model.FileSaveTxt(file).Status);
					Assert.Contains("1234    (#2, No Filter)", File.ReadAllLines(file));

					// the "_forLoad" file written beside it restores the RAM
					model.SetRAMValue(id, args, "5");
					string forLoad = Path.Combine(folder, "FirmCorrections_forLoad.txt");
					Assert.Contains("3,0,2,1,0,1234", File.ReadAllLines(forLoad));   // SRDI = 3 (the dialog's type list)
					Assert.Equal(AdjustmentDialogBase.StatusType.Success, model.FileOpenTxt(forLoad, false, Scope.Channel.A).Status);
					string text;
					model.GetRAMValue(id, args, out text);
					Assert.Equal("1234", text);
				}
			}
			finally
			{
				// The folder is removed even when an assertion fails.
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void RemoteArgumentsMustNameEveryItemTheCorrectionTakes()
		{
			using (var board = new BoardStandIn())
			{
				var model = CreateCorrectionModel(board);
				var id = ScopeBoardInterface.CorrectionID.Sampler_SRDI;
				// unknown item, missing item, one item too many: no path (the remote answers a parameter error)
				Assert.Null(model.CreateReadWriteRAMRemoteArgList(id, "#3,No Filter"));
				Assert.Null(model.CreateReadWriteRAMRemoteArgList(id, "#1"));
				Assert.Null(model.CreateReadWriteRAMRemoteArgList(id, "#1,No Filter,High"));
				// a text that is no number is refused before anything is written
				Assert.Equal(AdjustmentDialogBase.StatusType.Failure, model.SetRAMValue(id, new[] { 0, 0 }, "12a").Status);
				Assert.Equal(AdjustmentDialogBase.StatusType.Failure,
					model.SetRAMValue(ScopeBoardInterface.CorrectionID.Sampler_FilterGain, new int[0], "0.5,abc").Status);
			}
		}

		/// <summary>
		/// The standard dialog lists each correction type under its board with the firmware's correction number: every
		/// type can be chosen (its number is in the dialog's enable table) and the number belongs to the board it is listed under.
		/// </summary>
		[Fact]
		public void EveryCorrectionTypeTheDialogListsBelongsToItsBoard()
		{
			using (var board = new BoardStandIn())
			{
				var model = CreateCorrectionModel(board);
				// This interface is used only for ToBoardType's mapping.
				var firmware = new ScopeBoardInterface();
				var boards = new Dictionary<string, ScopeBoardInterface.BoardType>
				{
					{ "Scope", ScopeBoardInterface.BoardType.Scope },
					{ "Sampler", ScopeBoardInterface.BoardType.Sampler },
					{ "O/E", ScopeBoardInterface.BoardType.OE },
					{ "CRU", ScopeBoardInterface.BoardType.CRU },
				};
				for (int b = 0; b < model.Board.Items.Length; b++)
				{
					model.Board.Index = b;
					Assert.NotEmpty(model.Type_Current.Items);
					for (int t = 0; t < model.Type_Current.Items.Length; t++)
					{
						model.Type_Current.Index = t;
						var id = (ScopeBoardInterface.CorrectionID)model.Type_Current.SelectedItem.ID;
						// The dictionary keys must match the dialog's board texts exactly, or the
						// lookup throws.
						Assert.Equal(boards[model.Board.SelectedItem.Text], firmware.ToBoardType(id));
					}
				}
			}
		}
	}
}
