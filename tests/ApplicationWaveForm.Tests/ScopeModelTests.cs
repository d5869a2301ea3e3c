/*
 * Drives ScopeModel directly, with no window or board, through its Update methods. Each method
 * returns a ScopeError: None when it changes a value, NoChange when the value already holds,
 * ArgumentOutOfRange or NotExists when it refuses, and CanNotSet when a precondition is unmet.
 * Refused calls leave the stored data as it was. Tests of per-channel behaviour first mark
 * channels B–D absent through ScopeInfo. Other tests check how channel bits are packed into
 * parameter IDs, and that the settings store has an entry for every ID.
 */
using System;
using System.Linq;
using ApplicationWaveForm;
using Xunit;

namespace ApplicationWaveForm.Tests
{
	public class ScopeModelTests
	{
		/// <summary>
		/// The model as ScopePresenter builds it, without a board connection.
		/// </summary>
		private static ScopeModel CreateModel()
		{
			// The zero handle and the two nulls give a model without a window or board; the tests
			// only use Data and the setters.
			return new ScopeModel(IntPtr.Zero, null, null);
		}

		/// <summary>
		/// Only channel A present, as an electrical input (the model asks the host for the input kind of each channel;
		/// the host stand-in reports four electrical channels, so B-D are taken away here).
		/// </summary>
		private static ScopeModel CreateModelWithChannelA()
		{
			var model = CreateModel();
			// Setting ScopeInfo to None makes a channel absent, so its setters answer NotExists,
			// as UpdateMaskMargin on B shows below.
			model.Data[Scope.Channel.A].ScopeInfo = AppMngWrapper.ScopeInfo.Electrical;
			foreach (var channel in new[] { Scope.Channel.B, Scope.Channel.C, Scope.Channel.D })
			{
				model.Data[channel].ScopeInfo = AppMngWrapper.ScopeInfo.None;
			}
			return model;
		}

		[Fact]
		public void ChannelParameterIdsUseTheChannelBitsAboveTheBaseId()
		{
			// Mainform/WaveFormResult.cs reads the Ch A RJ/PJ checkbox as (ScopeParameterID)16777294.
			var id = ScopeParameterID.EstimatedRJDJPJHistogram.GetChannelID(Scope.Channel.A);
			// GetBaseID and GetChannel recover both parts from the single packed value the main
			// form uses.
			Assert.Equal((ScopeParameterID)16777294, id);
			Assert.Equal(ScopeParameterID.EstimatedRJDJPJHistogram, id.GetBaseID());
			Assert.Equal(Scope.Channel.A, id.GetChannel());
			Assert.Equal(Scope.Channel.D, ScopeParameterID.Wavelength.GetChannelID(Scope.Channel.D).GetChannel());
		}

		[Fact]
		public void ParameterTableHoldsEveryParameterTheSettingsRead()
		{
			// the settings store as the model builds it (per-channel parameters depend on the channel inputs)
			var data = CreateModel().Data;
			// Enum members whose names start with Ch, and BaseMask, are skipped. Every other ID
			// must be found either as a model-wide parameter or as its channel A variant.
			var missing = Enum.GetNames(typeof(ScopeParameterID))
				.Where(name => !name.StartsWith("Ch") && name != "BaseMask")
				.Select(name => (ScopeParameterID)Enum.Parse(typeof(ScopeParameterID), name))
				.Where(id => data.GetParameter(id) == null && data.GetParameter(id.GetChannelID(Scope.Channel.A)) == null)
				.ToList();
			Assert.Empty(missing);
		}

		[Fact]
		public void ModelSetterChangesNumberOfSamplesAndRejectsOutOfRange()
		{
			var model = CreateModel();

			// 4050 is accepted and stored. Repeating it gives NoChange, and 3000 is refused and
			// leaves 4050 in place.
			Assert.Equal(ScopeError.None, model.UpdateNumberOfSamples(4050));
			Assert.Equal(4050, model.Data.NumberOfSamples);
			Assert.Equal(ScopeError.NoChange, model.UpdateNumberOfSamples(4050));
			Assert.Equal(ScopeError.ArgumentOutOfRange, model.UpdateNumberOfSamples(3000));
			Assert.Equal(4050, model.Data.NumberOfSamples);
		}

		[Fact]
		public void ScaleEnteredInMillivoltsIsKeptToTheMicrovolt()
		{
			var model = CreateModelWithChannelA();
			// The UI value is in millivolts and Scale is in microvolts: 1.005 mV is stored as
			// 1005.
			model.Data[Scope.Channel.A].UIScale = 1.005;
			Assert.Equal(1005u, model.Data[Scope.Channel.A].Scale);
		}

		[Fact]
		public void TrackingOffLeavesTheRateThatIsNotRecalculatedToBeEntered()
		{
			var model = CreateModel();
			// The recalculate option is set before tracking is switched off, because it decides
			// which of the two rates stays editable.
			model.Data.RecalculateOption = Scope.RecalculateOption.DataRate;
			model.UpdateDataClockRateTracking(Scope.DataClockRateTrackingMode.Off);
			Assert.True(model.Data.GetParameter(ScopeParameterID.DataRate).Enabled);
			Assert.False(model.Data.GetParameter(ScopeParameterID.ClockRate).Enabled);
		}

		[Fact]
		public void ChannelSetterChangesMaskMarginOnlyWithinRangeAndOnPresentChannels()
		{
			var model = CreateModelWithChannelA();

			// 150 is refused and 25 accepted. A refused value does not change MaskMargin.
			Assert.Equal(ScopeError.ArgumentOutOfRange, model[Scope.Channel.A].UpdateMaskMargin(150));
			Assert.Equal(ScopeError.None, model[Scope.Channel.A].UpdateMaskMargin(25));
			Assert.Equal(25, model.Data[Scope.Channel.A].MaskMargin);
			Assert.Equal(ScopeError.NoChange, model[Scope.Channel.A].UpdateMaskMargin(25));
			Assert.Equal(ScopeError.NotExists, model[Scope.Channel.B].UpdateMaskMargin(10));
		}

		[Fact]
		public void MeasurementItemsAreAddedOnceAndDeletedByChannel()
		{
			var model = CreateModelWithChannelA();

			Assert.Equal(ScopeError.None, model.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.EyeHeight, Scope.ReferenceEqualizer.Off));
			Assert.Equal(ScopeError.None, model.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.Crossing, Scope.ReferenceEqualizer.Off));
			// A repeat of the same item, channel and equalizer gives NoChange, and the absent
			// channel B gives NotExists, so the count stays 2.
			Assert.Equal(ScopeError.NoChange, model.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.EyeHeight, Scope.ReferenceEqualizer.Off));
			Assert.Equal(ScopeError.NotExists, model.UpdateAddMeasureItem(Scope.ChannelType.CHB, Scope.MeasurementItemType.EyeHeight, Scope.ReferenceEqualizer.Off));
			Assert.Equal(2, model.Data.ItemSelector.CurrentItemsCount);

			// Clearing the first work object leaves a gap; AlignItemsFromFirst packs the remaining
			// items, which moves Crossing to index 0.
			model.Data.ItemSelector.FindWorkObject(Scope.MeasurementItemType.EyeHeight, Scope.Channel.A, Scope.ReferenceEqualizer.Off).Clear();
			model.Data.ItemSelector.AlignItemsFromFirst();
			Assert.Equal(Scope.MeasurementItemType.Crossing, model.Data.ItemSelector.GetWorkObject(0).Measurement);

			// After channel A's items are deleted nothing is left, so deleting all items is a
			// NoChange.
			Assert.Equal(ScopeError.None, model.UpdateAllDeleteChannelMeasureItems(Scope.Channel.A));
			Assert.Equal(0, model.Data.ItemSelector.CurrentItemsCount);
			Assert.Equal(ScopeError.NoChange, model.UpdateAllDeleteMeasureItems());
		}

		[Fact]
		public void MeasureAreaMarkerTakesTheClickedRowsItemNumberCountedFromOne()
		{
			// the remote CONFigure:MEASure:AREa:ITEM n takes 1..32 and the view marks the row whose item Number is n
			var model = CreateModelWithChannelA();
			model.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.EyeHeight, Scope.ReferenceEqualizer.Off);
			model.UpdateAddMeasureItem(Scope.ChannelType.CHA, Scope.MeasurementItemType.Crossing, Scope.ReferenceEqualizer.Off);

			// The argument is a zero-based row and the stored item number is row + 1. With two
			// items, row 2 is out of range.
			Assert.Equal(ScopeError.None, model.UpdateToggleMeasureAreaMarker(0));   // a click on the first row
			Assert.Equal(1, model.Data.MeasureAreaDisplayItemNumber);
			Assert.True(model.Data.MeasureAreaDisplayed);
			Assert.Equal(ScopeError.None, model.UpdateToggleMeasureAreaMarker(1));
			Assert.Equal(2, model.Data.MeasureAreaDisplayItemNumber);
			Assert.Equal(ScopeError.None, model.UpdateToggleMeasureAreaMarker(1));   // the marked row again: marker off
			Assert.False(model.Data.MeasureAreaDisplayed);
			Assert.Equal(ScopeError.ArgumentOutOfRange, model.UpdateToggleMeasureAreaMarker(2));
		}

		[Fact]
		public void ResultAreaSwitchesOnlyBetweenDisplayedResults()
		{
			var model = CreateModel();
			// Both results are shown, so Next alternates: AmplitudeTime, Histogram, AmplitudeTime.
			model.Data.AmplitudeTimeDisplayResult = true;
			model.Data.HistogramDisplayResult = true;
			Assert.Equal(ScopeError.None, model.UpdateCurrentResultType(Scope.MeasurementType.AmplitudeTime));

			Assert.Equal(Scope.MeasurementType.Histogram, model.SearchResultType(Scope.SwitchResultType.Next));
			Assert.Equal(ScopeError.None, model.UpdateCurrentResultType(model.SearchResultType(Scope.SwitchResultType.Next)));
			Assert.Equal(Scope.MeasurementType.AmplitudeTime, model.SearchResultType(Scope.SwitchResultType.Next));
			Assert.Equal(Scope.MeasurementType.AmplitudeTime, model.SearchResultType(Scope.SwitchResultType.BackLast));

			// Histogram is still current but no longer displayed, so Current resolves to the
			// displayed AmplitudeTime.
			model.Data.HistogramDisplayResult = false;
			Assert.Equal(Scope.MeasurementType.AmplitudeTime, model.SearchResultType(Scope.SwitchResultType.Current));
		}

		[Fact]
		public void TwiddleMarkerNeedsTheMarkerEnabled()
		{
			var model = CreateModel();

			// Selecting X1 while its marker is off gives CanNotSet. Once it is enabled the
			// selection succeeds, and toggling the selected entry returns None.
			Assert.Equal(ScopeError.CanNotSet, model.UpdateTwiddlePopupSelect(Scope.TwiddleParameters.MarkerX1));
			Assert.Equal(ScopeError.None, model.UpdateMarkerEnabledX1(true));
			Assert.Equal(ScopeError.None, model.UpdateTwiddlePopupSelect(Scope.TwiddleParameters.MarkerX1));
			Assert.Equal(Scope.TwiddleParameters.None, model.ToggleTwiddlePopupSelect(Scope.TwiddleParameters.MarkerX1));

			// switching the marker off drops the popup's selection
			Assert.Equal(ScopeError.None, model.UpdateMarkerEnabledX1(false));
			Assert.Equal(Scope.TwiddleParameters.None, model.Data.TwiddlePopupSelect);
		}
	}
}
