/*
 * Checks the result views on their own, without a presenter: Scope's lock icon is built from the
 * embedded resources, the amplitude/time view writes a row's name, channel and unit into that
 * row's labels and hides only the row that is switched off, and the 32-item view hands out its
 * other-column labels only at the ResultDialog width.
 */
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The main window's result views and the resources they draw with.
	/// </summary>
	public class ViewsTests
	{
		[Fact]
		public void ScopeLockIconIsDrawnFromTheEmbeddedResources()
		{
			// Scope's static constructor draws LockIcon from Properties.Resources.Lock: it needs the embedded resources
			Assert.Equal(16, Scope.LockIcon.Width);
		}

		[Fact]
		public void AmplitudeTimeRowShowsWhatItIsGivenAndHidesWhenSwitchedOff()
		{
			using (var form = new Form())
			using (var view = new MeasurementAmplitudeTime())
			{
				form.Controls.Add(view);
				// The form is shown because a control's Visible reads false while its parent is
				// hidden, so the Visible checks below need it.
				form.Show();

				// rows start hidden: the measurement functions switch on the rows of the chosen items
				view.SetItemVisibled(0, true);
				view.SetItemVisibled(1, true);
				view.SetName(0, "Eye Amplitude");
				view.SetChannel(0, Scope.Channel.B, Scope.ReferenceEqualizer.Off);
				view.SetUnit(0, "(mV)");
				view.GetCurrent(0).Text = "123.4";
				// Row 99 does not exist; the test passes only if the call does not throw.
				view.SetName(99, "ignored");

				Assert.Equal("Eye Amplitude", view.labelMeas1.Text);
				Assert.Equal("B", view.labelChannel1.Text);
				Assert.Equal("(mV)", view.labelUnit1.Text);
				Assert.True(view.valueCurrent1.Visible);

				view.SetItemVisibled(0, false);
				Assert.False(view.labelMeas1.Visible);
				Assert.False(view.valueCurrent1.Visible);
				// Switching off row 0 leaves row 1's controls visible.
				Assert.True(view.valueCurrent2.Visible);
			}
		}

		[Fact]
		public void ThirtyTwoItemsShowTheChosenOtherColumnOnlyInTheResultDialog()
		{
			using (var view = new MeasurementAmplitudeTimeFor32Items())
			{
				Assert.Equal(32, view.Count);
				view.DisplayResultColumn = Scope.AmplitudeTimeResultColumn.StdDev;
				Assert.Equal("Std Dev", view.buttonResultChange.Text);

				view.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.Normal);
				// At Normal width the other column is not handed out, so the getter gives null.
				Assert.Null(view.GetStdDev(0));

				view.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.ResultDialog);
				// Indexes start at 0 while the control names count from 1, so index 4 gives
				// valueOther5.
				Assert.Same(view.valueOther5, view.GetStdDev(4));
				// With StdDev chosen, the getter for the average column gives null.
				Assert.Null(view.GetAverage(4));
				// Index 32 is past the last of the 32 items, so it gives null.
				Assert.Null(view.GetStdDev(32));
				Assert.Same(view.valueCurrent32, view.GetCurrent(31));
			}
		}
	}
}
