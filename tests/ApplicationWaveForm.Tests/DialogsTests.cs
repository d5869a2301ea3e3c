using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The setting dialogs and quick menus: a change made through a dialog's own handler reaches ScopeData through the
	/// presenter's Update* method and shows again in the dialog. The presenter is the one the host binds (AppMng stand-in).
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class DialogsTests
	{
		/// <summary>
		/// Binds one channel as the application manager does and gives its presenter to the test.
		/// </summary>
		private static void WithPresenter(Action<ScopePresenter> test)
		{
			// The test body runs inside the callback while the channel is bound.
			TestRunFolder.BindModule((module, view) => test(view.Presenter));
		}

		/// <summary>
		/// Runs a dialog's private event handler as a click on its control would.
		/// </summary>
		private static void Click(object dialog, string handler)
		{
			// Handlers get a null sender and EventArgs.Empty, so a handler that reads its sender
			// fails here. A renamed handler makes GetMethod return null and Invoke throw.
			dialog.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(dialog, new object[] { null, EventArgs.Empty });
		}

		private static T Control<T>(object dialog, string name)
		{
			// The field name must match the designer field, and T must be its control type, or the
			// cast throws.
			return (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
		}

		[Fact]
		public void MeasureDialogMaskTestButtonTogglesTheActiveChannelsMaskTest()
		{
			WithPresenter(presenter =>
			{
				var dialog = presenter.MeasureDialog;
				// The starting state is read first, so the test holds whichever way the toggle
				// starts.
				bool before = presenter.Model.Data.Active.MaskTestEnabled;

				Click(dialog, "buttonToggleMaskChannel_Click");

				Assert.Equal(!before, presenter.Model.Data.Active.MaskTestEnabled);
				Assert.Equal(!before, Control<CheckBox>(dialog, "buttonToggleMaskChannel").Checked);
			});
		}

		[Fact]
		public void MeasureDialogKeypadValueReachesTheModelAndShowsAgain()
		{
			WithPresenter(presenter =>
			{
				var dialog = presenter.MeasureDialog;

				// the host's cursor keypad window calls back with the dialog's value number and the new value
				dialog.UpdateParameter(new AppMngWrapper.AECHANGEEDITBOXELEMENT
				{
					dwParamID = (uint)MeasureDialogForm.EditItem.HitCount,
					nNewValue = 12345,
				});

				Assert.Equal(12345, presenter.Model.Data.HitCount);
				// "#,0" uses the current culture's group separator, for example 12,345.
				Assert.Equal(12345.ToString("#,0"), Control<TextBox>(dialog, "textBoxHitCount").Text);
			});
		}

		[Fact]
		public void MeasureSetupPAM4DialogTogglesTheActiveChannelsLinearityCorrection()
		{
			WithPresenter(presenter =>
			{
				bool before = presenter.Model.Data.Active.UNUSE_LinearityOffsetCorrectionEnabled;

				Click(presenter.MeasureSetupPAM4Dialog, "buttonActiveChannelLinearityCorrection_Click");

				Assert.Equal(!before, presenter.Model.Data.Active.UNUSE_LinearityOffsetCorrectionEnabled);
			});
		}

		[Fact]
		public void MeasureSetupJitterDialogKeepsFixedRJWithoutTheJitterOption()
		{
			WithPresenter(presenter =>
			{
				// the jitter settings need the jitter sampling option, which the stand-in host does not give: the check stays in force
				Assert.False(ScopeOptionManager.Instance.IsSettingSamplingModeJitter);
				// The value before the click is kept to show the click changed nothing.
				int before = presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).GetValue();

				Click(presenter.MeasureSetupJitterDialog, "buttonToggleFixedRJ_Click");

				Assert.Equal(before, presenter.Model.Data.GetParameter(ScopeParameterID.FixedRJSelect).GetValue());
			});
		}

		[Fact]
		public void MeasureSetupAmplitudeTimeDialogTogglesRiseFallCorrection()
		{
			WithPresenter(presenter =>
			{
				var dialog = presenter.MeasureSetupAmplitudeTimeDialog;
				// UpdateView loads the model's state into the dialog before the click.
				dialog.UpdateView();
				bool before = presenter.Model.Data.RiseFallTimeCorrectionEnabled;

				Click(dialog, "buttonRiseFallTimeCorrectionEnable_Click");

				Assert.Equal(!before, presenter.Model.Data.RiseFallTimeCorrectionEnabled);
			});
		}

		[Fact]
		public void QuickMenusChangeMarkerHistogramAndTwiddleSettings()
		{
			WithPresenter(presenter =>
			{
				bool markerX1 = presenter.Model.Data.MarkerEnabledX1;
				Click(presenter.MarkerDialog, "buttonX1OnOff_Click");
				Assert.Equal(!markerX1, presenter.Model.Data.MarkerEnabledX1);

				bool histogram = presenter.Model.Data.HistogramDisplayResult;
				Click(presenter.HistogramDialog, "buttonToggleHistogram_Click");
				Assert.Equal(!histogram, presenter.Model.Data.HistogramDisplayResult);

				Click(presenter.ScaleOffsetDialog, "buttonAmplitudeScale_Click");
				Assert.Equal(Scope.TwiddleParameters.AmplitudeScale, presenter.Model.Data.TwiddlePopupSelect);
			});
		}

		[Fact]
		public void ResultDialogSwitchesTheResultColumn()
		{
			WithPresenter(presenter =>
			{
				var before = presenter.Model.Data.AmplitudeTimeResultColumn;

				Click(presenter.ResultDialog, "measuremetAmpTime32Items_buttonResultChange_Click");

				// Only checks that the column changed, not which column it became.
				Assert.NotEqual(before, presenter.Model.Data.AmplitudeTimeResultColumn);
			});
		}

		[Fact]
		public void ExternalCRUControlKeepsAutoRelockWithoutA53GCRU()
		{
			WithPresenter(presenter =>
			{
				// the stand-in board has no 53G CRU: the model refuses the change (the CRU check stays in force)
				var control = presenter.CRUControl;
				control.UpdateView();
				// The parameter value 1 means auto relock is on.
				bool before = presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRUAutoRelock).GetValue() == 1;

				Click(control, "buttonAutoRelock_Click");

				Assert.Equal(before, presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRUAutoRelock).GetValue() == 1);
			});
		}

		[Fact]
		public void LabelKeyboardDialogGivesBackTheTypedLabel()
		{
			WithPresenter(presenter =>
			{
				using (var dialog = new InputStringKeyBoard(presenter))
				{
					Control<TextBox>(dialog, "textBoxLabelString").Text = "DUT 1";
					Click(dialog, "buttonOk_Click");

					Assert.Equal(DialogResult.OK, dialog.DialogResult);
					Assert.Equal("DUT 1", dialog.LabelValue);
				}
			});
		}

		[Fact]
		public void FileNameDialogGivesBackTheTypedName()
		{
			// This dialog needs no presenter, so it runs without a bound module.
			using (var dialog = new InputFileNameDialog())
			{
				Control<TextBox>(dialog, "textBoxFileName").Text = "run1";
				Click(dialog, "buttonOk_Click");

				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				Assert.Equal("run1", dialog.FormattedFileName);
			}

			// the proposed name is the base name behind a time stamp
			Assert.Matches(new Regex(@"^\d{8}_\d{9}_run1$"), InputFileNameDialog.GetTimeModuleFormatFileName("run1"));
		}
	}
}
