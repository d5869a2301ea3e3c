using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	/// <summary>
	/// The main window as the host opens it, through the presenter.
	/// </summary>
	[Collection("ScopeBoardPorts")]
	public class ViewsWindowTests
	{
		/// <summary>
		/// BindModule builds the presenter and its main window; the layout presenter switches the result area to the panel
		/// of the chosen result type, and the measurement view writes the labels of the panel shown.
		/// </summary>
		[Fact]
		public void MainWindowShowsTheResultPanelTheLayoutChooses()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				ScopePresenter presenter = view.Presenter;

				presenter.LayoutPresenter.UpdateCurrentResultType(() => Scope.MeasurementType.Histogram);
				Assert.Same(view.myMeasurementHistogram, view.CurrentResultControl);
				Assert.Same(view.myMeasurementHistogram, presenter.LayoutPresenter.CurrentMainResultControl);

				// no measurement yet: the update writes "N/A" into the histogram labels of the shown panel
				view.myMeasurementHistogram.Mean.Text = "-";
				MeasurementFunctions.DoMeasurementUpdateView(presenter);
				Assert.Equal("N/A", view.myMeasurementHistogram.Mean.Text);

				presenter.LayoutPresenter.UpdateCurrentResultType(() => Scope.MeasurementType.Marker);
				Assert.Same(view.myMeasurementMarker, view.CurrentResultControl);
				// Switching the panel hides the one shown before.
				Assert.False(view.myMeasurementHistogram.Visible);
			});
		}

		/// <summary>
		/// An amplitude/time item added as the Measure dialog adds it brings the amplitude/time panel into the result area,
		/// and with sampling run the panel's row shows the level measured from the board stand-in's eye (outer level 187.5 mV).
		/// </summary>
		[Fact]
		public void ResultPanelShowsTheMeasuredOneLevel()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				view.Presenter.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.OneLevel, Scope.ReferenceEqualizer.Off, true);
				Assert.Same(view.myMeasurementAmplitudeTime, view.CurrentResultControl);
				Assert.Equal("One Level", view.myMeasurementAmplitudeTime.labelMeas1.Text);
				Assert.InRange(view.CurrentResultControl.Bottom, 0, view.ClientSize.Height);   // the panel is not cut off by the window

				Assert.Equal(0, module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START, 1));   // Sampling Run
				Label current = view.myMeasurementAmplitudeTime.GetCurrent(0);
				double level = double.NaN;
				// Loop until a positive level is parsed or 40 s pass. TryParse leaves 0 for text
				// such as "N/A", and !(level > 0) is also true for the starting NaN, so both keep
				// the loop going. DoEvents lets the label update on this thread.
				for (var until = DateTime.Now.AddSeconds(40); DateTime.Now < until && !(level > 0); Thread.Sleep(100))
				{
					Application.DoEvents();
					double.TryParse(current.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out level);
				}
				Assert.InRange(level, 180.0, 195.0);
			}, 90);
		}

		/// <summary>
		/// Auto Scale clicked while sampling runs: its single run ends (the click returns), channel A's scale fits the board
		/// stand-in's eye (outer levels +-187.5 mV over 6 divisions: about 62.5 mV/div instead of 100 mV/div) and sampling goes on.
		/// </summary>
		[Fact]
		public void AutoScaleReturnsWithTheScaleFittingTheEye()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				ScopeModel model = view.Presenter.Model;
				Assert.Equal(0, module.UseFunction(TestRunFolder.Channel, (uint)AppMngWrapper.ModuleFunctionTypes.AE_MODULEFUNC_MEASUREALL_START, 1));   // Sampling Run
				// Wait for the first samples so Auto Scale acts on a running measurement; the
				// scale still holds its 100 mV/div starting value.
				for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until && model.Result[Scope.Channel.A].TotalSampleCount == 0; Thread.Sleep(100))
				{
					Application.DoEvents();
				}
				Assert.Equal(100000u, model.Data[Scope.Channel.A].Scale);   // uV/div

				// Called directly, OnClick raises Click synchronously, so the next lines run only
				// after the click has returned.
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view.buttonAutoscale, new object[] { EventArgs.Empty });   // the button's click

				// 2 x 187.5 mV over 6 divisions is 62.5 mV/div, that is 62500 uV/div.
				Assert.InRange(model.Data[Scope.Channel.A].Scale, 55000u, 75000u);
				Assert.True(model.Running);
			}, 90);
		}

		/// <summary>
		/// Quick Menu, Amplitude Scale, then the keys as the message loop hands them to the main window's keyboard hook: Tab
		/// turns Ch A's scale a step down and Shift+Tab a step up (the twiddle's wheel directions, -+10 %), the popup's value
		/// follows, and a wheel turn over the quick menu turns it as well; with nothing selected Tab moves the focus.
		/// </summary>
		[Fact]
		public void KeyboardHookTurnsTheSelectedQuickMenuValue()
		{
			TestRunFolder.BindModule((module, view) =>
			{
				ScopePresenter presenter = view.Presenter;
				// Focus only moves among shown controls, which the last part of the test checks.
				view.Show();   // as the host shows it in its module area
				var flags = BindingFlags.Instance | BindingFlags.NonPublic;
				typeof(WaveFormResult).GetMethod("buttonScaleOffset_Click", flags).Invoke(view, new object[] { null, EventArgs.Empty });   // Quick Menu
				Action amplitudeScale = () => typeof(Control).GetMethod("OnClick", flags).Invoke(presenter.ScaleOffsetDialog.buttonAmplitudeScale, new object[] { EventArgs.Empty });
				amplitudeScale();
				Func<int, Keys, bool> key = (msg, keys) =>
				{
					// wParam carries the key code as in a real key message; the filter needs no
					// window handle.
					Message m = Message.Create(IntPtr.Zero, msg, (IntPtr)keys, IntPtr.Zero);
					// This is true when an installed message filter consumed the message.
					return Application.FilterMessage(ref m);
				};

				Assert.True(key(0x100, Keys.Tab));   // WM_KEYDOWN: the hook takes it
				// 100000 less 10 % is 90000 uV/div.
				Assert.Equal(90000u, presenter.Model.Data[Scope.Channel.A].Scale);   // uV/div
				Assert.Equal("90.0 mV", presenter.TwiddlePopupDialog.labelValue.Text);
				// Shift is held only through these messages, so the hook follows its state from
				// key down and key up; 90000 plus 10 % is 99000.
				key(0x100, Keys.ShiftKey);
				key(0x100, Keys.Tab);
				key(0x101, Keys.ShiftKey);   // WM_KEYUP
				Assert.Equal(99000u, presenter.Model.Data[Scope.Channel.A].Scale);

				// One wheel notch (delta 120) turns the value up: 99000 plus 10 % is 108900.
				typeof(Control).GetMethod("OnMouseWheel", flags).Invoke(presenter.ScaleOffsetDialog, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
				Assert.Equal(108900u, presenter.Model.Data[Scope.Channel.A].Scale);

				amplitudeScale();   // nothing selected: Tab moves the focus on
				IntPtr focus = Win32APIWrapper.GetFocus();
				Assert.True(key(0x100, Keys.Tab));
				Assert.NotEqual(focus, Win32APIWrapper.GetFocus());
				// The Tab went to the focus, not to the scale.
				Assert.Equal(108900u, presenter.Model.Data[Scope.Channel.A].Scale);
			});
		}
	}
}
