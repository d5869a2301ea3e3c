using System;
using System.Reflection;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The adjustment dialogs as the main window opens them.
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class ServiceWindowTests
	{
		/// <summary>
		/// The main window opens the board's adjustment dialog (A21: standard, A51: 60G) when Ctrl+Shift+D is held and the
		/// right mouse button clicks the eye; another click or the right button alone does not, and closing the dialog forgets the keys.
		/// </summary>
		[Theory]
		[InlineData("A21")]
		[InlineData("A51")]
		public void AdjustmentDialogOpensOnCtrlShiftDAndRightClick(string mainBoard)
		{
			TestRunFolder.BindModule((module, view) =>
			{
				// Board A51 opens the 60G dialog; every other board opens the standard one.
				Form dialog = (mainBoard == "A51") ? (Form)view.Presenter.AdjustmentDialog60G : view.Presenter.AdjustmentDialog;
				Assert.NotNull(dialog);
				// The handlers are non-public, so they are invoked by reflection with the view as
				// sender.
				Action<string, EventArgs> raise = (handler, args) => typeof(WaveFormResult)
					.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { view, args });
				Func<MouseButtons, MouseEventArgs> click = button => new MouseEventArgs(button, 1, 100, 100, 0);

				raise("WaveFormResult_Key", new KeyEventArgs(Keys.D | Keys.Control | Keys.Shift));
				// A left click does not open the dialog and does not forget the keys, so the right
				// click after it still opens it.
				raise("pictureBoxWaveForm_MouseUp", click(MouseButtons.Left));
				Assert.False(dialog.Visible);
				raise("pictureBoxWaveForm_MouseUp", click(MouseButtons.Right));
				Assert.True(dialog.Visible);

				// Close must only hide the dialog, so the same instance can open again. It also
				// forgets the keys, so a right click alone does nothing.
				dialog.Close();
				Assert.False(dialog.Visible);
				Assert.False(dialog.IsDisposed);
				raise("pictureBoxWaveForm_MouseUp", click(MouseButtons.Right));
				Assert.False(dialog.Visible);
				// Without D among the keys, a right click opens nothing.
				raise("WaveFormResult_Key", new KeyEventArgs(Keys.ShiftKey | Keys.Control | Keys.Shift));
				raise("WaveFormResult_MouseClick", click(MouseButtons.Right));
				Assert.False(dialog.Visible);
			}, boardOptions: "--board " + mainBoard);
		}
	}
}
