/*
 * Applies setting changes requested from the operation side to the scope model, then refreshes the
 * views that depend on them. Most methods follow the same pattern. They call a Model update,
 * either directly, per channel through Model.UpdateAll, or inside a DoMeasurementDrawView action.
 * They then check the returned ScopeError or ExecutionResult.ErrorSummary, and only on success
 * refresh dialogs or layout, or request a clear, redraw or new measurement. Some methods call each
 * other: UpdateFilter reuses UpdateBandwidth and the tap builders, and UpdateDisplayType can call
 * UpdateActiveChannel. UpdateMeasurementItemView runs on the main view's UI thread and holds
 * Model.Data.MeasurementLock and then AmplitudeTimeMeasurementListLock while it rebuilds the
 * measurement item rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// データ部品を監視して操作部品から呼ばれる関数
    /// </summary>
    partial class ScopePresenter
    {

        #region UpdateMethod

        /// <summary>
        /// ActiveChannel設定更新
        /// </summary>
        /// <param name="channel">CH</param>
        public ScopeError UpdateActiveChannel(Scope.Channel channel)
        {
            // The model validates and applies the channel first. Every view step below depends on
            // its result: when IsSuccess is false, nothing else runs and the error goes straight
            // back to the caller.
            ScopeError error = Model.UpdateActiveChannel(channel);

            if (error.IsSuccess())
            {
                // The lambda only returns the error already obtained, so the layout refresh
                // applies no further model change. The true flag matches the one UpdateDisplayType
                // passes in its fallback layout call.
                LayoutPresenter.UpdateLayoutParameter(() => error, true);
                // A new measurement is requested only for the newly active channel, given in its
                // Channels form through ToChannels.
                DoMeasurementRequestWithWaitRemote(channel.ToChannels());
                // Only the setting dialog that is open at the moment is refreshed; when none is
                // open the null check skips this step.
                if (this.ScopeMainView.CurrentSettingDialog != null)
                {
                    this.ScopeMainView.CurrentSettingDialog.UpdateView();
                }
                // Y parameter views are refreshed from amplitude data before the twiddle popup
                // label and the main view, so those last two are drawn from the state after the
                // channel switch.
                UpdateYParameterViewsFromAmplitude();
                this.ScopeMainView.UpdateTwiddlePopupLabel();
                this.ScopeMainView.UpdateView();
            }

            return error;
        }

        public void UpdateActiveChannel()
        {
            // Advances to Model.NextActiveChannel through the overload above and discards the
            // ScopeError it returns, so callers of this form cannot see whether the switch
            // succeeded.
            UpdateActiveChannel(Model.NextActiveChannel);
        }

        /// <summary>
        /// AccumulationType設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="accumulationType">設定対象値</param>
        public ExecutionResult UpdateAccumulationType(Scope.ChannelType type, Scope.AccumulationType accumulationType)
        {
            // The lambda receives a channel and the value and forwards them to that channel's
            // model. Model.UpdateAll applies it for the channels selected by type and returns one
            // ExecutionResult, whose ErrorSummary decides whether any view is touched.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateAccumulationType(value),
                                        accumulationType,
                                        type);

            // The display of the affected channel type is cleared before the setup dialog is
            // refreshed. This happens only on success, so a rejected accumulation type leaves the
            // current waveforms on screen.
            if (result.ErrorSummary.IsSuccess())
            {
                //次の計測要求で再計測
                ScopeMainView.ParamChanged_ClearDisplay(type);
                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// SamplingLimitType設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="limitType">設定対象値</param>
        public ExecutionResult UpdateSamplingLimitType(Scope.ChannelType type, Scope.SamplingLimitType limitType)
        {
            // Same per-channel pattern as UpdateAccumulationType, but no clear or redraw is
            // requested; only the setup dialog shows the new limit type.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateSamplingLimitType(value),
                                        limitType,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// SamplingLimitTypeAndValue設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="limitType">設定対象値</param>
        /// <param name="limit">設定対象値</param>
        public ExecutionResult UpdateSamplingLimitTypeAndValue(Scope.ChannelType type, Scope.SamplingLimitType limitType, int limit)
        {
            // Uses the two-value form of Model.UpdateAll, so the limit type and the limit count
            // reach each channel's UpdateSamplingLimitTypeAndValue together in a single call
            // rather than as two separate updates.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, valueLimitType, valueLimit) => Model[ch].UpdateSamplingLimitTypeAndValue(valueLimitType, valueLimit),
                                        limitType,
                                        limit,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// UpdateSamplingLimitTimePersistency設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="limit">設定対象値</param>
        public ExecutionResult UpdateSamplingLimitTimePersistency(Scope.ChannelType type, double limit)
        {
            // The time persistency limit is passed as a double to each selected channel. On
            // success only the setup dialog is refreshed and the display is kept.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateSamplingLimitTimePersistency(value),
                                        limit,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// SamplingAveragingCount設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="count">設定対象値</param>
        public ExecutionResult UpdateSamplingAveragingCount(Scope.ChannelType type, int count)
        {
            // On success this calls ClearDisplay, not ParamChanged_ClearDisplay as the
            // accumulation and wavelength updates do, for the selected type, and only then
            // refreshes the setup dialog.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateSamplingAveragingCount(count),
                                        count,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ClearDisplay(type);

                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// SamplingRateType設定更新
        /// </summary>
        /// <param name="samplingRateType">設定対象値</param>
        public ScopeError UpdateSamplingRateType(Scope.SamplingRateType samplingRateType)
        {
            // The sampling rate type lives on Model.Data.SamplingRate rather than on a channel, so
            // it is updated once, without Model.UpdateAll.
            ScopeError error = Model.Data.SamplingRate.UpdateSamplingRateType(samplingRateType);

            if (error.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return error;
        }

        /// <summary>
        /// WaveformColorInverted設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public void UpdateWaveformColorInverted(bool value)
        {
            // The value is written and the setup dialog refreshed only when it differs from the
            // stored one. Repeating the same value does nothing, and no ScopeError is produced
            // either way.
            if (Model.Data.WaveformColorInverted != value)
            {
                Model.Data.WaveformColorInverted = value;
                SetupDialog.UpdateView();
            }
        }

        /// <summary>
        /// WaveformOnly設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public void UpdateWaveformOnly(bool value)
        {
            // Same compare-then-write rule as UpdateWaveformColorInverted: an equal value leaves
            // both the model and the setup dialog untouched.
            if (Model.Data.WaveformOnly != value)
            {
                Model.Data.WaveformOnly = value;
                SetupDialog.UpdateView();
            }
        }

        /// <summary>
        /// UpdateDisplayInformation設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateDisplayInformation(bool value)
        {
            // Starts as NoChange, so the caller still gets a defined result if the action below
            // never assigns the variable.
            ScopeError error = ScopeError.NoChange;

            // The model change runs as the action handed to DoMeasurementDrawView. The error is
            // written from inside the lambda through the captured local variable and is read only
            // after DoMeasurementDrawView returns.
            DoMeasurementDrawView(() =>
            {
                error = Model.UpdateDisplayInformation(value);
            });

            if (error.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return error;
        }

        /// <summary>
        /// UpdateOverloadWarning設定更新
        /// </summary>
        /// <param name="valid">有効可否</param>
        internal ScopeError UpdateOverloadWarning(bool valid)
        {
            // On success the setup dialog is refreshed first. DoMeasurementDrawView then gets a
            // null action because the model has already been updated above.
            ScopeError error = Model.UpdateOverloadMeasurement(valid);

            if (error.IsSuccess())
            {
                SetupDialog.UpdateView();
                DoMeasurementDrawView(null);
            }

            return error;
        }

        /// <summary>
        /// QuestionableEyeMeasurement設定更新
        /// </summary>
        /// <param name="valid">有効可否</param>
        internal ScopeError UpdateQuestionableEye(bool valid)
        {
            // Same order as UpdateOverloadWarning: model first, then the setup dialog, then a draw
            // request with no extra action.
            ScopeError error = Model.UpdateQuestionableEyeMeasurement(valid);

            if (error.IsSuccess())
            {
                SetupDialog.UpdateView();
                DoMeasurementDrawView(null);
            }

            return error;
        }

        /// <summary>
        /// WaveformColor設定更新
        /// </summary>
        /// <param name="type">設定対象値</param>
        public void UpdateWaveformColor(Scope.WaveformColorType type)
        {
            // The colour type is compared before writing. On a change every channel gets
            // ParamChanged_Redraw rather than ParamChanged_ClearDisplay, and the setup dialog is
            // refreshed.
            if (Model.Data.WaveFormColorType != type)
            {
                Model.Data.WaveFormColorType = type;
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                SetupDialog.UpdateView();
            }
        }

        /// <summary>
        /// MaskColorSelect設定更新
        /// </summary>
        /// <param name="color">設定対象値</param>
        public void UpdateMaskColorSelect(Scope.MaskColorType color)
        {
            // Same compare, write and redraw-all sequence as UpdateWaveformColor, applied to the
            // mask colour selection.
            if (Model.Data.MaskColorSelect != color)
            {
                Model.Data.MaskColorSelect = color;
                ScopeMainView.ParamChanged_Redraw(Scope.Channels.AllChannels);
                SetupDialog.UpdateView();
            }
        }

        /// <summary>
        /// UpdateUserLabelString設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="label">設定対象値</param>
        public void UpdateUserLabelString(string label, Scope.ChannelType type)
        {
            // Every channel of the requested type gets the same label text and the position
            // currently held in TempUserLabelRectX and TempUserLabelRectY. That temporary position
            // must therefore be set before this call. The GND bitmap redraw request is raised
            // once, after the loop.
            DoMeasurementDrawView(() =>
                {
                    foreach (Scope.Channel channel in Model.GetChannels(type).ToChannelList())
                    {
                        Model.Data[channel].UserLabelString = label;
                        Model.Data[channel].UserLabelRectX = Model.Data.TempUserLabelRectX;
                        Model.Data[channel].UserLabelRectY = Model.Data.TempUserLabelRectY;
                    }
                    Model.SetRedrawGNDBitmapRequest();
                });
        }

        /// <summary>
        /// DeleteUserLabelString設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        public void DeleteUserLabelString(Scope.ChannelType type)
        {
            // Clears the label text and resets both the per-channel position and the temporary
            // position to the parameter defaults. A label added later through
            // UpdateUserLabelString therefore starts from the default position.
            DoMeasurementDrawView(() =>
                {
                    foreach (Scope.Channel channel in Model.GetChannels(type).ToChannelList())
                    {
                        Model.Data[channel].UserLabelString = "";
                        Model.Data[channel].UserLabelRectX = Model.Data.GetParameter(ScopeParameterID.UserLabelRectX).GetDefaultValue();
                        Model.Data[channel].UserLabelRectY = Model.Data.GetParameter(ScopeParameterID.UserLabelRectY).GetDefaultValue();
                    }
                    Model.Data.TempUserLabelRectX = Model.Data.GetParameter(ScopeParameterID.UserLabelRectX).GetDefaultValue();
                    Model.Data.TempUserLabelRectY = Model.Data.GetParameter(ScopeParameterID.UserLabelRectY).GetDefaultValue();
                    Model.SetRedrawGNDBitmapRequest();
                });
        }

        /// <summary>
        /// ReferenceChannel設定更新
        /// </summary>
        /// <param name="channel">設定対象値</param>
        public ScopeError UpdateReferenceChannel(Scope.Channels channel)
        {
            // The model checks the reference channel. Only on success is the setup dialog
            // refreshed; nothing is cleared or redrawn.
            ScopeError result = Model.UpdateReferenceChannel(channel);

            if (result.IsSuccess())
            {
                SetupDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// UpdateCaptureDataSamplesPerUI設定更新
        /// </summary>
        /// <param name="samplesPerUI">設定対象値</param>
        public ScopeError UpdateCaptureDataSamplesPerUI(int samplesPerUI)
        {
            // On success only the setup dialog is refreshed, and existing digital filter taps are
            // left as they are. UpdateFilter rebuilds a stored tap later when its SamplesPerUI no
            // longer matches Model.Data.SamplesPerUI.
            ScopeError result = Model.UpdateCaptureDataSamplesPerUI(samplesPerUI);
            if (result.IsSuccess())
            {
                SetupDialog.UpdateView();
            }
            return result;
        }
#endregion

        /// <summary>
        /// Wavelength設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="wavelength">設定対象値</param>
        public ExecutionResult UpdateWavelength(Scope.ChannelType type, Scope.Wavelength wavelength)
        {
            // On success the amplitude-derived Y views are refreshed, the affected channels are
            // cleared and the channel buttons are redrawn. UpdateSamplesPerUITap also reads
            // Wavelength to choose between the SMF and MMF tables.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateWavelength(value),
                                        wavelength,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                UpdateYParameterViewsFromAmplitude();
                ScopeMainView.ParamChanged_ClearDisplay(type);
                ScopeMainView.UpdateViewChannelButton();
            }

            return result;
        }

        #region YWindow(垂直軸)
        /// <summary>
        /// UpdateConversionGain設定更新
        /// </summary>
        /// <param name="channel">設定対象値</param>
        /// <param name="gain">設定対象値</param>
        public ScopeError UpdateConversionGain(Scope.Channel channel, ushort gain, bool allSelectEnabled = false)
        {
            // The gain is applied to the given channel only. When ScaleOffsetTrackingEnabled is
            // on, AlignChannelAmplitude then runs with this channel as its argument, before the
            // amplitude dialog reads the values.
            ScopeError result = Model[channel].UpdateConversionGain(gain);
            if (result.IsSuccess())
            {
                if (Model.Data.ScaleOffsetTrackingEnabled == true)
                {
                    //Agile Alignment
                    Model.AlignChannelAmplitude(channel);
                }
                AmplitudeDialog.UpdateView();
                UpdateYParameterViewsFromAmplitude();
                // Tracking on, or allSelectEnabled set, clears every channel; otherwise only the
                // given channel is cleared. Example: tracking off and allSelectEnabled false
                // clears just this channel, while tracking on clears all channels even with
                // allSelectEnabled false.
                if (Model.Data.ScaleOffsetTrackingEnabled || allSelectEnabled)
                {
                    //次の計測要求で全チャネルを再計測
                    ScopeMainView.ParamChanged_ClearDisplay(Scope.ChannelType.ALL);
                }
                else
                {
                    ScopeMainView.ParamChanged_ClearDisplay(channel);
                }
            }
            return result;
        }

        /// <summary>
        /// UpdateResponsivity設定更新
        /// </summary>
        /// <param name="channel">設定対象値</param>
        /// <param name="responsivity">設定対象値</param>
        public ScopeError UpdateResponsivity(Scope.Channel channel, ushort responsivity, bool allSelectEnabled = false)
        {
            // Unlike UpdateConversionGain, no amplitude alignment runs and the amplitude dialog is
            // not refreshed. Only allSelectEnabled widens the clear to all channels.
            ScopeError result = Model[channel].UpdateResponsivity(responsivity);
            if (result.IsSuccess())
            {
                UpdateYParameterViewsFromAmplitude();

                if (allSelectEnabled)
                {
                    //次の計測要求で全チャネルを再計測
                    ScopeMainView.ParamChanged_ClearDisplay(Scope.ChannelType.ALL);
                }
                else
                {
                    ScopeMainView.ParamChanged_ClearDisplay(channel);
                }
            }
            return result;

        }

        /// <summary>
        /// UpdateOpticalPower設定更新
        /// </summary>
        /// <param name="channel">設定対象値</param>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateOpticalPower(Scope.Channel channel, double value)
        {
            // On success only the amplitude dialog is refreshed; no clear, redraw or measurement
            // is requested.
            ScopeError result = Model[channel].UpdateOpticalPower(value);
            if (result.IsSuccess())
            {
                AmplitudeDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// UpdateBandwidth設定更新
        /// </summary>
        /// <param name="channel">設定対象値</param>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateBandwidth(Scope.Channel channel, double value)
        {
            // For any filter other than Variable, the caller's value is ignored and replaced by
            // that filter's reserved bandwidth for the channel's fiber, divided by 1e9 like every
            // other bandwidth in this file. Only the Variable filter accepts a bandwidth supplied
            // by the caller.
            if (Model.Data[channel].Filter != Scope.Filter.Variable)
            {
                value = ScopeChannelData.GetFilterBandwidthReserved(Model.Data[channel].Filter, Model.Data[channel].Fiber) / 1e9;
            }

            ScopeError result = Model[channel].UpdateBandwidth(value);
            // The amplitude dialog is refreshed only when the active channel's filter is Variable.
            // This reads Model.Data.Active, not the channel just updated, so updating a non-active
            // Variable channel while the active one uses a fixed filter leaves the dialog as it
            // is.
            if (result.IsSuccess() && Scope.Filter.Variable == Model.Data.Active.Filter)
            {
                AmplitudeDialog.UpdateView();
            }
            return result;
        }

        /// <summary>
        /// UpdateFilter設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="filter">設定対象値</param>
        public ExecutionResult UpdateFilter(Scope.ChannelType type, Scope.Filter filter)
        {
            // With ChannelMathEnabled on, ALL passes unchanged and CHA is widened to ALL. Any
            // other type returns an ExecutionResult holding only SettingConflict, before any
            // channel is touched.
            if (Model.Data.ChannelMathEnabled)
            {
                //チャンネルマスキング有効時、特定CHのみを設定するフィルタは設定しない
                switch (type)
                {
                    case Scope.ChannelType.ALL:
                        break;
                    case Scope.ChannelType.CHA:
                        type = Scope.ChannelType.ALL;
                        break;
                    default:
                        ExecutionResult err_result = new ExecutionResult();
                        err_result.Add(ScopeError.SettingConflict);
                        return err_result;
                }
            }

            // isRestoreFilter records that at least one changed channel moved between compatible
            // digital filters, and isAnyRestoreFilterDisabled that at least one did not. Together
            // they choose between a redraw with the new filter and a clear.
            bool isRestoreFilter = false;
            bool isAnyRestoreFilterDisabled = false;
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) =>
                                        {
                                            // The previous filter and its effective bandwidth are
                                            // captured before UpdateFilter replaces them, because
                                            // the compatibility test further down compares the
                                            // state before and after.
                                            Scope.Filter beforefilter = Model.Data[ch].Filter;
                                            double beforebandwith = ScopeChannelData.GetFilterBandwidth(new FilterParameter(beforefilter, Model.Data[ch].Bandwidth), Model.Data[ch].Fiber) / 1e9;
                                            ScopeError err_result = Model[ch].UpdateFilter(value);

                                            if (err_result.IsSuccess())
                                            {
                                                FilterParameter afterinfo = new FilterParameter(value, Model.Data[ch].Bandwidth);

                                                // After a successful change the bandwidth is
                                                // reapplied through this presenter's
                                                // UpdateBandwidth. For a fixed filter that method
                                                // substitutes the reserved bandwidth for the value
                                                // passed here.
                                                UpdateBandwidth(ch, ScopeChannelData.GetFilterBandwidth(afterinfo, Model.Data[ch].Fiber) / 1e9);
                                                if (value == Scope.Filter.Variable)
                                                {
                                                    //可変フィルタ設定時、フィルタ帯域が1次フィルタ、2次フィルタかチェック(53GBdか112GBdか)
                                                    if ((ScopeChannelData.Is53GBdDigitalFilterVariable(Model.Data[ch].Bandwidth) == false) && (ScopeChannelData.Is112GBdDigitalFilterVariable(Model.Data[ch].Bandwidth) == false))
                                                    {
                                                        //どちらも該当しない場合は、400GbEの値に設定する。
                                                        Model.Data[ch].Bandwidth = ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.Ethernet400GbE4SMF, Model.Data[ch].Fiber) / 1e9;
                                                    }

                                                    // The Variable taps are regenerated for the
                                                    // channel's final bandwidth. This includes the
                                                    // 400GbE fallback bandwidth written just above, so
                                                    // the taps match what Model.Data now holds.
                                                    UpdateVariableTap(ch);
                                                }
                                            }

                                            // This runs even when UpdateFilter did not succeed. If
                                            // a tap is stored for the chosen filter but was built
                                            // for a SamplesPerUI other than the current global
                                            // value, it is rebuilt. A null entry skips the
                                            // rebuild.
                                            bool isSamplesPerUIUpdating = (Model.Data[ch].DigitalFilters[value] != null && Model.Data[ch].DigitalFilters[value].SamplesPerUI != Model.Data.SamplesPerUI);
                                            if (isSamplesPerUIUpdating)
                                            {
                                                UpdateSamplesPerUITap(ch);
                                            }

                                            // A channel whose filter changed or whose taps were
                                            // rebuilt is classified here. It counts as restorable
                                            // only when both filters are digital and agree on the
                                            // 26, 53 and 112 GBd classes and on the based filter.
                                            // A change to or from a non-digital filter is never
                                            // restorable.
                                            if (err_result.IsSuccess() || isSamplesPerUIUpdating)
                                            {
                                                FilterParameter beforeinfo = new FilterParameter(beforefilter, beforebandwith);
                                                FilterParameter afterinfo = new FilterParameter(value, Model.Data[ch].Bandwidth);
                                                if (ScopeChannelData.IsDigitalFilter(beforefilter) && ScopeChannelData.IsDigitalFilter(value))
                                                {
                                                    if (ScopeChannelData.Is26GBdDigitalFilter(beforefilter) == ScopeChannelData.Is26GBdDigitalFilter(value)
                                                        && ScopeChannelData.Is53GBdDigitalFilter(beforeinfo) == ScopeChannelData.Is53GBdDigitalFilter(afterinfo)
                                                        && ScopeChannelData.Is112GBdDigitalFilter(beforeinfo) == ScopeChannelData.Is112GBdDigitalFilter(afterinfo)
                                                        && ScopeChannelData.GetBasedFilter(beforeinfo) == ScopeChannelData.GetBasedFilter(afterinfo))
                                                    {
                                                        isRestoreFilter = true;
                                                    }
                                                    else
                                                    {
                                                        isAnyRestoreFilterDisabled = true;
                                                    }
                                                }
                                                else
                                                {
                                                    isAnyRestoreFilterDisabled = true;
                                                }
                                            }
                                            return err_result;
                                        },
                                        filter,
                                        type);

            // For ALL, one non-restorable channel cancels the restore for every channel; for a
            // narrower type, one restorable channel is enough. Example: under ALL, one channel
            // restorable and another not gives isRestoreFilter false, so the display is cleared.
            if (type == Scope.ChannelType.ALL && isAnyRestoreFilterDisabled)
            {
                isRestoreFilter = false;
            }
            if (result.ErrorSummary.IsSuccess())
            {
                AmplitudeDialog.UpdateView();
                // A restorable change redraws the existing data with the new filter through
                // ParamChanged_RedrawWithFilter. Any other change clears the display for the type,
                // so that the next measurement request measures again.
                if (isRestoreFilter)
                {
                    ScopeMainView.ParamChanged_RedrawWithFilter(type);
                }
                else
                {
                    ScopeMainView.ParamChanged_ClearDisplay(type);
                }
            }

            return result;
        }

        /// <summary>
        /// UpdateVariableFilter設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="beforeBandwidths">設定前の周波数</param>
        public ExecutionResult UpdateVariableFilter(Scope.ChannelType type, double[] beforeBandwidths)
        {
            // Builds its own result with one entry per channel of the type. A Variable channel
            // whose bandwidth differs from its recorded value adds None, and one whose bandwidth
            // is equal adds NoChange. A channel not on the Variable filter adds CanNotSet.
            ExecutionResult result = new ExecutionResult();
            bool isRestoreFilter = false;
            bool isAnyRestoreFilterDisabled = false;

            // beforeBandwidths is indexed by the integer value of each channel, so it must hold an
            // entry for every channel index the type can yield; a shorter array throws
            // IndexOutOfRangeException.
            foreach (Scope.Channel channel in Model.GetChannels(type).ToChannelList())
            {
                if (Model.Data[channel].Filter == Scope.Filter.Variable)
                {
                    //フィルタ設定
                    Model[channel].UpdateFilter(Model.Data[channel].Filter);

                    // The test is exact double equality against the bandwidth recorded before the
                    // change, so only a bit-identical value counts as unchanged.
                    if (Model.Data[channel].Bandwidth != beforeBandwidths[(int)channel])
                    {
                        //バンド幅変更有効時、タップ再生成する
                        UpdateVariableTap(channel);

                        // The change is restorable only when the old and new bandwidths fall in
                        // the same 53 GBd class and the same 112 GBd class. Crossing either class
                        // boundary marks it as non-restorable.
                        if (ScopeChannelData.Is53GBdDigitalFilterVariable(beforeBandwidths[(int)channel]) == ScopeChannelData.Is53GBdDigitalFilterVariable(Model.Data[channel].Bandwidth)
                            && ScopeChannelData.Is112GBdDigitalFilterVariable(beforeBandwidths[(int)channel]) == ScopeChannelData.Is112GBdDigitalFilterVariable(Model.Data[channel].Bandwidth))
                        {
                            isRestoreFilter = true;
                        }
                        else
                        {
                            isAnyRestoreFilterDisabled = true;
                        }
                        result.Add(ScopeError.None);
                    }
                    else
                    {
                        result.Add(ScopeError.NoChange);
                    }
                }
                else
                {
                    result.Add(ScopeError.CanNotSet);
                }
            }
            // Same rule as in UpdateFilter: under ALL, any non-restorable channel forces the plain
            // redraw for all channels.
            if (type == Scope.ChannelType.ALL && isAnyRestoreFilterDisabled)
            {
                isRestoreFilter = false;
            }
            if (result.ErrorSummary.IsSuccess())
            {
                AmplitudeDialog.UpdateView();
                // A restorable bandwidth change reuses the captured data through
                // ReuseSamplingRequest, with no state request. Otherwise the type gets
                // ParamChanged_Redraw.
                if (isRestoreFilter)
                {
                    //帯域設定のみで, 53GBdフィルタ以外の設定でタップ再生成による帯域設定ならば、取込み済みデータを再利用
                    ReuseSamplingRequest(type, Scope.MeasurementStateRequest.None);
                }
                else
                {
                    ScopeMainView.ParamChanged_Redraw(type);
                }
            }

            return result;
        }

        /// <summary>
        /// 可変帯域取得時のタップ更新
        /// </summary>
        /// <param name="channel">設定するCH</param>
        public void UpdateVariableTap(Scope.Channel channel)
        {
            // Always builds the Variable filter from the SMF correction and definition tables,
            // with OEType.None and the SMF flag true, whatever the channel's wavelength. The
            // result is then written into the channel's DigitalFilters.
            FilterCorrection filterCorrection = Model.Data[channel].FilterCorrectionTable[Scope.OEInputConnectorType.SMF];
            FilterDefine filterDefine = Model.Data[channel].FilterDefineTable[Scope.OEInputConnectorType.SMF];
            DigitalFilter digitalFilter = Model.CreateDigitalFilter(Scope.Filter.Variable, filterCorrection, filterDefine, channel, Scope.OEType.None, true, false);
            Model.Data[channel].DigitalFilters.Write(digitalFilter);
        }

        /// <summary>
        /// SamplesPerUI用のタップ更新
        /// </summary>
        /// <param name="channel">設定するCH</param>
        private void UpdateSamplesPerUITap(Scope.Channel channel)
        {
            // Chooses the SMF or MMF tables from the channel's wavelength and rebuilds the tap for
            // the channel's current filter and OE type. UpdateFilter calls this when a stored
            // tap's SamplesPerUI differs from Model.Data.SamplesPerUI.
            bool isInputSMF = ScopeExtension.IsSMF(Model.Data[channel].Wavelength);
            FilterCorrection filterCorrection = Model.Data[channel].FilterCorrectionTable[isInputSMF ? Scope.OEInputConnectorType.SMF : Scope.OEInputConnectorType.MMF];
            FilterDefine filterDefine = Model.Data[channel].FilterDefineTable[isInputSMF ? Scope.OEInputConnectorType.SMF : Scope.OEInputConnectorType.MMF];
            DigitalFilter digitalFilter = Model.CreateDigitalFilter(
                                            Model.Data[channel].Filter,
                                            filterCorrection,
                                            filterDefine,
                                            channel,
                                            Model.Data[channel].OEType,
                                            isInputSMF,
                                            false);
            Model.Data[channel].DigitalFilters.Write(digitalFilter);
        }

        /// <summary>
        /// LinearityCorrectionEnabled設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="enabled">設定対象値</param>
        public ExecutionResult UpdateLinearityCorrectionEnabled(Scope.ChannelType type, bool enabled)
        {
            // On success the measurement item view is rebuilt first. The affected channels are
            // then redrawn and the PAM4 setup dialog is refreshed.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateLinearityCorrectionEnabled(value),
                                        enabled,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                UpdateMeasurementItemView();
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureSetupPAM4Dialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// UpdateLinearityCorrection設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="correctionValue">設定対象値</param>
        public ExecutionResult UpdateLinearityCorrection(Scope.ChannelType type, double correctionValue)
        {
            // A new correction value only triggers a redraw of the type and a PAM4 dialog refresh.
            // Unlike the enable switch, the measurement item view is not rebuilt.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateLiniarityCorrection(value),
                                        correctionValue,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                ScopeMainView.ParamChanged_Redraw(type);
                MeasureSetupPAM4Dialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// ExtinctionRatioCorrectionEnabled設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="enabled">設定対象値</param>
        public ExecutionResult UpdateExtinctionRatioCorrectionEnabled(Scope.ChannelType type, bool enabled)
        {
            // On success the item view is rebuilt. Then, instead of a redraw, a new measurement is
            // requested for the channels of the type, and the amplitude dialog is refreshed after
            // the request.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateExtinctionRatioCorrectionEnabled(value),
                                        enabled,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                UpdateMeasurementItemView();
                DoMeasurementRequestWithWaitRemote(Model.GetChannels(type));
                AmplitudeDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// UpdateExtinctionRatioCorrection設定更新
        /// </summary>
        /// <param name="type">設定するCH</param>
        /// <param name="correctionValue">設定対象値</param>
        public ExecutionResult UpdateExtinctionRatioCorrection(Scope.ChannelType type, double correctionValue)
        {
            // Like the enable switch, a new correction value requests a new measurement for the
            // type's channels, but it does not rebuild the measurement item view.
            ExecutionResult result = Model.UpdateAll(
                                        (ch, value) => Model[ch].UpdateExtinctionRatioCorrection(value),
                                        correctionValue,
                                        type);

            if (result.ErrorSummary.IsSuccess())
            {
                DoMeasurementRequestWithWaitRemote(Model.GetChannels(type));
                AmplitudeDialog.UpdateView();
            }

            return result;
        }
        #endregion

        /// <summary>
        /// UpdateAmplitudeTimeDisplayResult設定更新
        /// </summary>
        /// <param name="enabled">設定対象値</param>
        public ScopeError UpdateAmplitudeTimeDisplayResult(bool enabled)
        {
            // On success the current result type is set to the amplitude-time result the model
            // finds, a new measurement is requested for all channels and the measure dialog is
            // refreshed.
            ScopeError result = Model.UpdateAmplitudeTimeDisplayResult(enabled);
            if (result.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return Model.SearchResultType(Scope.PrimaryResultType.AmplitudeTime);
                });

                DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
            }
            else if (result == ScopeError.NoChange)
            {
                // NoChange still sets the current result type and redraws with no model action,
                // but requests no new measurement. Any other error returns without touching the
                // views.
                LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return Model.SearchResultType(Scope.PrimaryResultType.AmplitudeTime);
                });

                DoMeasurementDrawView(null);
            }

            return result;
        }

        /// <summary>
        /// UpdateHistogramDisplayResult設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateHistogramDisplayResult(bool value)
        {
            // Same branching as UpdateAmplitudeTimeDisplayResult, except that success calls
            // HistogramDialog.GetValues rather than an UpdateView method.
            ScopeError result = Model.UpdateHistogramDisplayResult(value);
            if (result.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return Model.SearchResultType(Scope.PrimaryResultType.Histogram);
                });

                DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                HistogramDialog.GetValues();
            }
            else if (result == ScopeError.NoChange)
            {
                LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return Model.SearchResultType(Scope.PrimaryResultType.Histogram);
                });

                DoMeasurementDrawView(null);
            }

            return result;
        }

        /// <summary>
        /// UpdateAllMeasurementOnOff設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateAllMeasurementOnOff(Scope.MeasurementType value)
        {
            // On success the MeasurementType itself becomes the current result type, all channels
            // are measured again, and both the measure and histogram dialogs are refreshed.
            ScopeError result = Model.UpdateAllMeasurementOnOff(value);
            if (result.IsSuccess())
            {
                LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return value;
                });

                DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
                MeasureDialog.UpdateView();
                HistogramDialog.UpdateView();
            }

            return result;
        }

        /// <summary>
        /// UpdateResultColumn設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateAmplitudeTimeResultColumn(Scope.AmplitudeTimeResultColumn value)
        {
            // The column value is wrapped in a lambda, the form that LayoutPresenter's update
            // methods take, and LayoutPresenter's ScopeError is returned unchanged.
            return LayoutPresenter.UpdateAmplitudeTimeResultColumn(() =>
            {
                return value;
            });
        }

        /// <summary>
        /// トグル状態でResultColumn設定更新
        /// </summary>
        public ScopeError UpdateToggleAmplitudeTimeResultColumn()
        {
            return LayoutPresenter.UpdateAmplitudeTimeResultColumn(() =>
            {
                // The toggle runs inside the lambda, so the model changes only when
                // LayoutPresenter evaluates it.
                return Model.ToggleAmplitudeTimeResultColumn();
            });
        }

        /// <summary>
        /// ScreenSizeSelect設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        public ScopeError UpdateScreenSizeSelect(Scope.ScreenSizeType value)
        {
            // Same wrapping as UpdateAmplitudeTimeResultColumn, with no further view refresh in
            // this method.
            return LayoutPresenter.UpdateScreenSizeSelect(() =>
            {
                return value;
            });
        }

        /// <summary>
        /// DisplayType設定更新
        /// </summary>
        /// <param name="value">設定対象値</param>
        /// <param name="isUpdateActiveGraph">ActiveGraphも一緒に設定するか</param>
        public ScopeError UpdateDisplayType(Scope.DisplayType value, bool isUpdateActiveGraph = false)
        {
            // The display type is applied to the model first. Every later step, including an
            // optional active channel switch, runs only when that update succeeds.
            ScopeError result = Model.UpdateDisplayType(value);
            if (result.IsSuccess())
            {
                ScopeError error = ScopeError.NoChange;
                // Only a full-graph display with isUpdateActiveGraph set follows the channel of
                // the selected jitter graph. Channels.None means the graph has no channel, and the
                // active channel is left as it is.
                if (value.IsGraphFull() && isUpdateActiveGraph)
                {
                    //ActiveGraphも一緒に設定する

                    Scope.Channels channel = Model.Data.JitterGraphManager[Model.Data.SelectedGraphKind].GraphControl.Channel;
                    if (channel != Scope.Channels.None)
                    {
                        error = UpdateActiveChannel(channel.ToChannel());
                    }
                }
                // error stays NoChange when no channel switch was attempted. Whenever IsFailure
                // holds, the layout is refreshed with the display type result and the view is
                // redrawn here, since UpdateActiveChannel did neither.
                if (error.IsFailure())
                {
                    LayoutPresenter.UpdateLayoutParameter(() =>
                    {
                        return result;
                    }, true); // Layoutは整えておく
                    DoMeasurementDrawView(null);
                }

                // Compared by reference: the open setting dialog is refreshed only when it is the
                // setup dialog itself.
                if (this.ScopeMainView.CurrentSettingDialog == this.SetupDialog)
                {
                    //Setup画面を開いていたらUpdateView
                    this.ScopeMainView.CurrentSettingDialog.UpdateView();
                }
            }

            return result;
        }

        /// <summary>
        /// トグル状態でScreenSelect設定更新
        /// </summary>
        public ScopeError UpdateToggleScreenSize()
        {
            // The toggle runs inside LayoutPresenter's lambda. Only on success is the measurement
            // item view rebuilt for the new screen size.
            ScopeError result = LayoutPresenter.UpdateScreenSizeSelect(() =>
            {
                return Model.ToggleScreenSizeType();
            });

            if (result.IsSuccess())
            {
                UpdateMeasurementItemView();
            }

            return result;
        }

        /// <summary>
        /// ToggleMeasureAreaMarker設定更新
        /// </summary>
        /// <param name="index">設定対象値</param>
        public ScopeError UpdateToggleMeasureAreaMarker(int index)
        {
            // On success the measurement item view is rebuilt so that the marker state reaches the
            // rows, and then a redraw is requested with no action.
            ScopeError result = Model.UpdateToggleMeasureAreaMarker(index);
            if (result.IsSuccess())
            {
                UpdateMeasurementItemView();
                DoMeasurementDrawView(null);
            }

            return result;
        }

        /// <summary>
        /// MeasureAreaDisplayed設定更新
        /// </summary>
        /// <param name="enabled">設定対象値</param>
        public void UpdateMeasureAreaDisplayed(bool enabled)
        {
            // The flag is written while MeasurementLock is held. The item view rebuild and the
            // redraw run afterwards even when the value was already equal.
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                if (Model.Data.MeasureAreaDisplayed != enabled)
                {
                    Model.Data.MeasureAreaDisplayed = enabled;
                }
            });


            UpdateMeasurementItemView();
            DoMeasurementDrawView(null);
        }

        /// <summary>
        /// MeasureAreaDisplayItemNumber設定更新
        /// </summary>
        /// <param name="number">設定対象値</param>
        public void UpdateMeasureAreaDisplayItemNumber(int number)
        {
            // Same locked write as UpdateMeasureAreaDisplayed. The stored number is matched
            // against each item's Number when area markers are enabled.
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                if (Model.Data.MeasureAreaDisplayItemNumber != number)
                {
                    Model.Data.MeasureAreaDisplayItemNumber = number;
                }
            });


            UpdateMeasurementItemView();
            DoMeasurementDrawView(null);
        }

        /// <summary>
        /// 評価アイテムを更新する。
        /// </summary>
        public void UpdateMeasurementItemView()
        {
            // When called off the UI thread, the method re-invokes itself on the main view's
            // thread with a synchronous Invoke and returns. The rest therefore always runs on the
            // UI thread.
            if (this.ScopeMainView.InvokeRequired)
            {
                this.ScopeMainView.Invoke(new Action(this.UpdateMeasurementItemView));
                return;
            }

            // MeasurementLock is taken first and AmplitudeTimeMeasurementListLock inside it. Other
            // code that takes both locks needs the same order to avoid a deadlock with this
            // method.
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () =>
            {
                // The visible items are those the selector returns for the current display type
                // and active channel, in that order.
                List<MeasurementItem> apeared_measurement_item_list = Model.Data.ItemSelector.GetCurrentItemList(
                    Model.Data.DisplayType, Model.Active.Channel);

                lock (Model.Data.AmplitudeTimeMeasurementListLock)
                {
                    // The shared list is replaced only when SequenceEqual, using MeasurementItem's
                    // equality, finds a difference; an equal list is left in place.
                    if (!apeared_measurement_item_list.SequenceEqual(Model.Data.AmplitudeTimeMeasurementList))
                    {
                        Model.Data.AmplitudeTimeMeasurementList.Clear();
                        Model.Data.AmplitudeTimeMeasurementList.AddRange(apeared_measurement_item_list);
                    }

                    // The sub result control is preferred and the main one is the fallback. If
                    // neither is a MeasurementAmplitudeTimeBase, the return leaves only the
                    // lambda, after the shared list has already been updated.
                    MeasurementAmplitudeTimeBase measurement_amp_time = this.LayoutPresenter.CurrentSubResultControl as MeasurementAmplitudeTimeBase;
                    if (measurement_amp_time == null)
                    {
                        measurement_amp_time = this.LayoutPresenter.CurrentMainResultControl as MeasurementAmplitudeTimeBase;
                        if (measurement_amp_time == null)
                        {
                            return;
                        }
                    }

                    Scope.CorrectionTextState correctionHeader_state = Scope.CorrectionTextState.None;
                    // Rows are filled up to the maximum the result height allows. Example: three
                    // items with room for five fill rows 0 to 2 and hide rows 3 and 4. Seven items
                    // with room for five show only the first five.
                    int number_of_items = measurement_amp_time.ResultHeightTypeState.ToMaxNumberOfResultDisp();
                    for (int i = 0; i < number_of_items; i++)
                    {
                        if (i < apeared_measurement_item_list.Count)
                        {
                            MeasurementItem item = apeared_measurement_item_list[i];

                            // 評価アイテムの構築
                            measurement_amp_time.SetName(i, item.Measurement.GetItemName(Model.Data, item.Channel));

                            MeasurementItem.MeasurementItemStatus status = item.GetMeasurementItemStatus(Model.Data);
                            // The correction states of all shown items are combined with bitwise
                            // OR, so the header reflects every kind of correction among the
                            // visible rows.
                            correctionHeader_state |= status.State;

                            measurement_amp_time.SetCorrectedEnabled(i, status.Enabled);
                            measurement_amp_time.SetStatusText(i, status.Text);
                            measurement_amp_time.SetStatusTextColor(i, status.TextColor);
                            measurement_amp_time.SetStatusIcon(i, status.Icon);
                            measurement_amp_time.SetChannel(i, item.Channel, item.Equalized);
                            measurement_amp_time.SetUnit(i, item.GetUnitText(Model.Data));
                            measurement_amp_time.SetItemVisibled(i, true);
                            // The area marker is enabled only on the row whose item Number equals
                            // MeasureAreaDisplayItemNumber, and only while MeasureAreaDisplayed is
                            // on.
                            measurement_amp_time.SetAreaMarkerEnabled(i,
                                Model.Data.MeasureAreaDisplayed && Model.Data.MeasureAreaDisplayItemNumber == item.Number);

                            // 計測結果を更新
                            MeasurementFunctions.DoUpdateAmpTimeItem(this.ScopeMainView, this, measurement_amp_time, i);
                        }
                        else
                        {
                            measurement_amp_time.SetItemVisibled(i, false);
                        }
                    }

                    measurement_amp_time.SetCorrectionHeaderVisible(correctionHeader_state);
                }
            });
        }

        /// <summary>
        /// すべての評価を削除する
        /// </summary>
        public ScopeError UpdateAllDeleteMeasureItems()
        {
            // Only a successful deletion reaches the shared layout and view refresh; a failure is
            // returned with the views left as they were.
            ScopeError result = Model.UpdateAllDeleteMeasureItems();
            if (result.IsSuccess())
            {
                UpdateConditionForDeletedMeasureItems();
            }
            return result;
        }

        /// <summary>
        /// CH指定した評価を削除する
        /// </summary>
        /// <param name="channel">チャネル</param>
        public ScopeError UpdateAllDeleteChannelMeasureItems(Scope.Channel channel)
        {
            // Same as UpdateAllDeleteMeasureItems, but the model removes only the items of the
            // given channel.
            ScopeError result = Model.UpdateAllDeleteChannelMeasureItems(channel);
            if (result.IsSuccess())
            {
                UpdateConditionForDeletedMeasureItems();
            }
            return result;
        }

        /// <summary>
        /// 評価を追加する。
        /// </summary>
        /// <param name="channelType">追加するチャネル(ALLの場合はオールレーンを追加)</param>
        /// <param name="baseItemType">追加する評価アイテム</param>
        /// <param name="isSavingDisplayType">離散の場合の値を保存するフラグ</param>
        public ScopeError UpdateAddMeasureItem(Scope.ChannelType channelType, Scope.MeasurementItemType baseItemType, Scope.ReferenceEqualizer equalized, bool isSavingDisplayType)
        {
            // NoChange is treated like success, so the layout conditions and views are refreshed
            // even when the model added nothing.
            ScopeError result = Model.UpdateAddMeasureItem(channelType, baseItemType, equalized);
            if (result.IsSuccess() || result == ScopeError.NoChange)
            {
                UpdateConditionForAddedMeasureItems(isSavingDisplayType);
            }
            return result;
        }

        /// <summary>
        /// 評価削除時のレイアウト条件更新
        /// </summary>
        public void UpdateConditionForDeletedMeasureItems()
        {
            // When the layout reports NoChange, the item view is rebuilt directly here. For any
            // other result this method does not rebuild it. The redraw and the measure dialog
            // refresh always run.
            if (LayoutPresenter.UpdateLayoutParameter(() => Model.UpdateResultAreaSizeCondition(), false) == ScopeError.NoChange)
            {
                UpdateMeasurementItemView();
            }
  
            DoMeasurementDrawView(null);
            MeasureDialog.UpdateView();
        }

        /// <summary>
        /// 評価追加時のレイアウト条件更新
        /// </summary>
        /// <param name="isSavingDisplayType">離散の場合の値を保存するフラグ</param>
        public void UpdateConditionForAddedMeasureItems(bool isSavingDisplayType)
        {
            // Builds the layout updater that LayoutPresenter runs. It selects the amplitude-time
            // result type and recomputes the result area size, and their errors are collected into
            // one ExecutionResult.
            Func<ScopeError> layout_parameter_updater = () =>
                {
                    ExecutionResult result = new ExecutionResult();
                    result.Add(Model.UpdateCurrentResultType(Model.SearchResultType(Scope.PrimaryResultType.AmplitudeTime)));
                    result.Add(Model.UpdateResultAreaSizeCondition());

                    // With isSavingDisplayType set and the result area at Disp32, the screen is
                    // also switched to FullScreen. All outcomes are folded into a single
                    // ErrorSummary.
                    if (isSavingDisplayType && Model.Data.ResultAreaSizeSelect == Scope.ResultAreaSizeType.Disp32)
                    {
                        result.Add(Model.UpdateScreenSizeSelect(Scope.ScreenSizeType.FullScreen));
                    }

                    return result.ErrorSummary;
                };

            // Same NoChange rule as UpdateConditionForDeletedMeasureItems: only then is the item
            // view rebuilt here, and the redraw and the dialog refresh follow in every case.
            if (LayoutPresenter.UpdateLayoutParameter(layout_parameter_updater, false) == ScopeError.NoChange)
            {
                UpdateMeasurementItemView();
            }
    
            DoMeasurementDrawView(null);
            MeasureDialog.UpdateView();
        }

        /// <summary>
        /// Twiddle対象を変更する。
        /// </summary>
        /// <param name="value">設定対象Twiddle対象</param>
        public ScopeError UpdateTwiddlePopupSelect(Scope.TwiddleParameters value)
        {
            // On success the marker and scale/offset dialogs are refreshed, then the twiddle popup
            // through LayoutPresenter.
            ScopeError result = Model.UpdateTwiddlePopupSelect(value);
            if (result.IsSuccess())
            {
                MarkerDialog.UpdateView();
                ScaleOffsetDialog.UpdateView();
                LayoutPresenter.UpdateTwiddlePopupDialog();
            }
            return result;
        }

        /// <summary>
        /// 各画面ごとの初期選択項目へのトグル動作でのTwiddle対象を変更する。
        /// </summary>
        /// <param name="value">設定対象Twiddle対象</param>
        public void UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters value)
        {
            // The toggled parameter is fed into UpdateTwiddlePopupSelect, and the ScopeError that
            // method returns is discarded.
            UpdateTwiddlePopupSelect(Model.ToggleTwiddlePopupSelect(value));
        }

        /// <summary>
        /// Edge表示・Jitter表示に表示を設定更新
        /// Channel設定更新し、再計測を行う。Histogram表示Graphを表示する状態なら、ヒストグラムは画面から削除する。
        /// </summary>
        public ScopeError UpdateTestPattern(Scope.TestPattern value)
        {
            // The test pattern is applied to the model first. The result type search, the clear
            // and the colour refresh all depend on its success.
            ScopeError result = Model.UpdateTestPattern(value);
            
            if (result.IsSuccess())
            {
                ScopeError heightError = LayoutPresenter.UpdateCurrentResultType(() =>
                {
                    return Model.SearchResultType(Scope.SwitchResultType.Current);
                });

                ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
                ScopeMainView.UpdateViewControlRelateChannelColor();
                // When UpdateCurrentResultType reports NoChange, UpdateLayout is called explicitly
                // after the clear and the colour refresh.
                if (heightError == ScopeError.NoChange)
                {
                    LayoutPresenter.UpdateLayout();
                }
            }
            return result;
        }
    }
}
