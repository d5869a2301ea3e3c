/*
 * Forwards scope settings changes and screen-capture requests from the UI to the model, then
 * refreshes the views that depend on them. Most setters follow the same order: change the model
 * (under Model.Data.MeasurementLock when measurement settings are touched), check the ScopeError
 * or ExecutionResult, and only on success redraw the main view, refresh dialogs or request a new
 * measurement. Screen capture runs on the UI thread with the UI disabled. It temporarily switches
 * the display to a single full-screen channel when one is named, waits for that channel to be
 * redrawn, and merges the main form, the setting dialog and an eye bitmap into one image. It
 * restores the previous display afterwards. That image either goes to AppMngWrapper or comes back
 * as bytes behind a length header.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using static ApplicationWaveForm.Scope;
using System.Text;

namespace ApplicationWaveForm
{
    partial class ScopePresenter
    {
        #region 操作処理

        /// <summary>
        /// Applies the averaging flag to the channels selected by type through Model.UpdateAll,
        /// which collects one result per channel. Views are redrawn and the setup dialog refreshed
        /// only when the summary is a success, so a failed or unchanged update leaves the screen
        /// untouched.
        /// </summary>
        public ExecutionResult UpdateAveragingEnabled(ChannelType type, bool enabled)
        {
            ExecutionResult errors = new ExecutionResult();

            errors = Model.UpdateAll(
                (ch, value) => Model[ch].UpdateAveragingEnabled(value),
                enabled, type);

            if (ScopeExtension.IsSuccess(errors.ErrorSummary))
            {
                ScopeMainView.ParamChanged_Redraw(type);

                SetupDialog.UpdateView();
            }

            return errors;
        }

        /// <summary>
        /// Same pattern as UpdateAveragingEnabled: per-channel update through Model.UpdateAll, then
        /// a redraw of the affected channels and a setup dialog refresh only on success.
        /// </summary>
        public ExecutionResult UpdateInterpolationMode(ChannelType type, SamplingInterpolationMode mode)
        {
            ExecutionResult errors = new ExecutionResult();

            errors = Model.UpdateAll(
                (ch, value) => Model[ch].UpdateInterpolationMode(value),
                mode, type);

            if (ScopeExtension.IsSuccess(errors.ErrorSummary))
            {
                ScopeMainView.ParamChanged_Redraw(type);

                SetupDialog.UpdateView();
            }

            return errors;
        }

        /// <summary>
        /// Same pattern as UpdateAveragingEnabled for the averaging samples-per-UI setting.
        /// </summary>
        public ExecutionResult UpdateAveragingSamplePerUI(ChannelType type,
            AveragingSamplePerUI samplePerUI)
        {
            ExecutionResult errors = new ExecutionResult();

            errors = Model.UpdateAll(
                (ch, Value) => Model[ch].UpdateAveragingSamplePerUI(Value),
                samplePerUI, type);

            if (ScopeExtension.IsSuccess(errors.ErrorSummary))
            {
                ScopeMainView.ParamChanged_Redraw(type);

                SetupDialog.UpdateView();
            }

            return errors;
        }
        #endregion

        #region 画面キャプチャ関連

        /// <summary>
        /// Returns true only when ExportScreenCopy reports success. The UI is disabled for the
        /// whole capture and re-enabled in finally, even if capture or export throws.
        /// </summary>
        public bool RunScopeScreenCapture(bool isRemote, Channels channel = Channels.None)
        {
            // ScreenCopyは別スレッドより呼ぶと固まるのでメインスレッドから呼ぶ
            if (ScopeMainView.InvokeRequired)
            {
                // Re-enters this method on the UI thread via Control.Invoke and returns its boxed
                // result, so a worker-thread caller blocks until the capture finishes.
                return (bool)ScopeMainView.Invoke(
                    new Func<bool, Channels, bool>(RunScopeScreenCapture), isRemote, channel);
            }

            try
            {
                UpdateUIDisabled(true);
                // The composed bitmap is owned here and disposed after export. ExportScreenCopy
                // only borrows it.
                using (var bitmap = GetScreenCopy(channel))
                {
                    return ExportScreenCopy(bitmap, isRemote);
                }
            }
            finally
            {
                UpdateUIDisabled(false);
            }
        }

        /// <summary>
        /// Builds the composite capture image and hands ownership of it to the caller. channels
        /// must match exactly one entry of ChannelArray to select single-channel mode. Any other
        /// value, such as a combination of channels, falls back to Channels.None, which captures
        /// the current layout as it is.
        /// </summary>
        private Bitmap GetScreenCopy(Channels channels)
        {
            // チャンネル数チェック
            bool channelExists = false;
            foreach (var ch in ChannelArray)
            {
                if (channels == ch.ToChannels())
                {
                    channelExists = true;
                    break;
                }
            }
            // Normalising here lets the rest of the method test only channelExists instead of
            // re-checking the flags.
            if (!channelExists && channels != Channels.None)
            {
                channels = Channels.None;
            }

            var pictureBox = ScopeMainView.CurrentWaveFormControl as PictureBox;
            // CreateCaptureImage needs the waveform control's location, so a current waveform
            // control that is not a PictureBox aborts the capture with InvalidCastException.
            if (pictureBox == null) { throw new InvalidCastException(); }

            // One指定の場合、画面キャプチャ前にAで指定チャンネル画面とする
            var changeStatus = false;
            // The active channel, display type and screen size are saved so the display can be put
            // back after the capture. The active channel is always restored; the other two are
            // restored only when changeStatus is set.
            var tempActiveChannel = Model.Active.Channel;
            var tempDisplayType = Model.Data.DisplayType;
            var tempScreenSize = Model.Data.ScreenSizeSelect;
            if (channelExists)
            {
                // A disabled channel is not made active, but the display is still switched to
                // single full-screen.
                if (Model.Data[channels.ToChannel()].Enabled)
                {
                    UpdateActiveChannel(channels.ToChannel());
                }
                UpdateDisplayType(Scope.DisplayType.Single);
                UpdateScreenSizeSelect(ScreenSizeType.FullScreen);
                changeStatus = true;
            }

            Bitmap controlBitmap = null;
            Bitmap settingBitmap = null;
            Bitmap resultEyeBitmap = null;

            var startTime = DateTime.Now;
            // True while a redraw is requested for the channel and its last draw happened before
            // the capture began, so the wait ends once a frame drawn after startTime exists or no
            // redraw is pending.
            Func<Channel, bool> func = (ch) =>
            {
                return Model.Result[ch].DrawRequested && Model.Result[ch].LastDrawTime < startTime;
            };

            // メインチャンネルの描画が完了するまで待つ
            while (true)
            {
                bool repeat;
                // With a named channel only that channel is waited for. Otherwise the loop keeps
                // going while any channel in ChannelArray still has an older pending draw.
                if (channelExists)
                {
                    repeat = func(channels.ToChannel());
                }
                else
                {
                    repeat = false;
                    foreach (var ch in ChannelArray)
                    {
                        repeat |= func(ch);
                    }
                }

                if (repeat)
                {
                    // Polls every millisecond with no timeout, so a channel whose redraw request
                    // never completes keeps this loop, and the UI thread it runs on, waiting.
                    Thread.Sleep(1);
                    continue;
                }
                else
                {
                    break;
                }
            }

            // The empty lock block acquires and releases ScreenCaptureLock, so it returns only
            // after any current holder has released it.
            lock (Model.ScreenCaptureLock)
            {
            }

            // モジュールからのモード取得を待つ
            UICommon.DoEvent(ScopeData.DoEventsLogFilePath);

            // Stays Channels.None when no eye bitmap is taken, which tells CreateCaptureImage
            // there is no eye image to label.
            var tempChannels = Channels.None;

            lock (Model.ScreenCaptureLock)
            {
                // メイン画面を取得
                controlBitmap = ScopeMainView.MainFormScreenCapture();
                // When a channel is named but the eye picture box is not the current view,
                // everything except the bottom 300 pixels is painted with the form's background
                // colour. For a 1000-pixel-high capture that blanks rows 0 to 699.
                if (Model.Data.CurrentPictureBoxSelect != CurrentPictureBoxType.Eye && channelExists)
                {
                    // チャンネル数の場合はアイ画面を背景色で塗りつぶす
                    using (Graphics gr = Graphics.FromImage(controlBitmap))
                    {
                        gr.FillRectangle(new SolidBrush(ScopeMainView.BackColor), 0, 0,
                            controlBitmap.Width, controlBitmap.Height - 300);
                    }
                }

                // 設定画面を取得
                {
                    // 設定画面を取得
                    var dialog = ScopeMainView.CurrentSettingDialog as ResultDialogForm;
                    // Only a ResultDialogForm can provide a setting image. Any other dialog, or
                    // none, leaves settingBitmap null.
                    if (dialog != null)
                    {
                        settingBitmap = dialog.ResultScreenCapture();
                    }
                }

                if (channelExists)
                {
                    // The eye bitmap is cloned under ResultEyeBitmapLock, so the composite uses a
                    // private copy. That copy is disposed below, independent of the model's
                    // bitmap.
                    lock (Model.Result.ResultEyeBitmapLock)
                    {
                        // 変化する可能性があったため直接参照 -> クローンに変更
                        resultEyeBitmap = (Model.Result[channels.ToChannel()].ResultEyeBitmap[
                            Model[channels.ToChannel()].DisplayEqualizerWaveform]).Clone() as Bitmap;
                    }
                    tempChannels = channels;
                }
                else
                {
                    // An eye bitmap is taken only when the display type is a full-graph type and
                    // the eye picture box is current. Otherwise resultEyeBitmap stays null and
                    // tempChannels stays None.
                    if (!ScopeExtension.IsGraphFull(Model.Data.DisplayType)
                        || Model.Data.CurrentPictureBoxSelect != CurrentPictureBoxType.Eye) { }
                    else
                    {
                        lock (Model.Result.ResultEyeBitmapLock)
                        {
                            // 変化する可能性があったため直接参照 -> クローンに変更
                            resultEyeBitmap = (Model.Data.DisplayType == DisplayType.Overlap)
                                ? Model.Result.ResultEyeBitmap.Clone() as Bitmap
                                        : Model.Result[Model.Active.Channel].ResultEyeBitmap[
                                            Model.Active.DisplayEqualizerWaveform].Clone() as Bitmap;
                        }
                        // Overlap display uses the combined all-channel eye bitmap and is labelled
                        // AllChannels. Any other full display uses the active channel's bitmap for
                        // its current equaliser waveform.
                        tempChannels = (Model.Data.DisplayType == DisplayType.Overlap)
                            ? Channels.AllChannels : Model.Active.Channel.ToChannels();
                    }
                }
            }
            var bitmap = Model.CreateCaptureImage(controlBitmap, settingBitmap, resultEyeBitmap,
                                  pictureBox.Location, tempChannels);

            // The three source bitmaps are released as soon as the composite exists. Each may be
            // null if its step was skipped.
            if (controlBitmap != null) { controlBitmap.Dispose(); }
            if (settingBitmap != null) { settingBitmap.Dispose(); }
            if (resultEyeBitmap != null) { resultEyeBitmap.Dispose(); }

            UpdateActiveChannel(tempActiveChannel);
            if (changeStatus)
            {
                UpdateDisplayType(tempDisplayType);
                UpdateScreenSizeSelect(tempScreenSize);
            }

            return bitmap;
        }

        /// <summary>
        /// GetHbitmap creates a GDI bitmap handle that the managed Bitmap does not own. The finally
        /// block frees it with DeleteObject whether the export succeeds, fails or throws. Only a
        /// return value of 0 from AmIfExecuteScreenCopy counts as success.
        /// </summary>
        private bool ExportScreenCopy(Bitmap bitmap, bool isRemote)
        {
            IntPtr hBitmap = IntPtr.Zero;
            try
            {
                hBitmap = bitmap.GetHbitmap();
                int tempRemote = isRemote ? 1 : 0;
                if (AppMngWrapper.AmIfExecuteScreenCopy(hBitmap, tempRemote) == 0)
                {
                    return true;
                }
            }
            finally
            {
                if (hBitmap != IntPtr.Zero)
                {
                    Win32APIWrapper.DeleteObject(hBitmap);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the capture as a length-prefixed block: '#', one ASCII digit giving the number
        /// of length digits, the length in ASCII decimal, then the encoded image. Like
        /// RunScopeScreenCapture, it marshals to the UI thread and disables the UI while capturing.
        /// </summary>
        public byte[] GetScreenCaptureBytes(Channels channel, ImageFormat captureType)
        {
            // ScreenCopyは別スレッドより呼ぶと固まるのでメインスレッドから呼ぶ
            if (ScopeMainView.InvokeRequired)
            {
                return (byte[])ScopeMainView.Invoke(
                    new Func<Channels, ImageFormat, byte[]>(GetScreenCaptureBytes), channel, captureType);
            }

            try
            {
                UpdateUIDisabled(true);
                using (var bitmap = GetScreenCopy(channel))
                {
                    using (var ms = new System.IO.MemoryStream())
                    {
                        // Any format other than JPEG is encoded as PNG.
                        var imageFormat = (captureType == ImageFormat.JPEG)
                            ? System.Drawing.Imaging.ImageFormat.Jpeg
                            : System.Drawing.Imaging.ImageFormat.Png;
                        bitmap.Save(ms, imageFormat);
                        var temp = ms.ToArray();
                        // For a 12345-byte image the prefix is the bytes of "#5" followed by
                        // "12345", and the image bytes follow.
                        var header = new byte[] { 0x23, (byte)Convert.ToChar(
                            temp.Length.ToString().Length.ToString())};
                        var size = ASCIIEncoding.ASCII.GetBytes(temp.Length.ToString());

                        return header.Concat(size).ToArray().Concat(temp).ToArray();
                    }
                }
            }
            finally
            {
                UpdateUIDisabled(false);
            }
        }
        #endregion

        #region 画面更新処理

        /// <summary>
        /// Setting the flag to its current value does nothing, so nested disable/enable pairs do
        /// not pump messages or refresh views twice.
        /// </summary>
        public void UpdateUIDisabled(bool disabled)
        {
            if (disabled == Model.Data.UIDisabled)
            {
                return;
            }

            // On re-enable, pending window messages are pumped while the flag is still set, before
            // it is cleared. This step and the one below are skipped when called off the UI
            // thread.
            if (!disabled && !ScopeMainView.InvokeRequired)
            {
                UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
            }

            Model.Data.UIDisabled = disabled;

            // ここでUIビフォアコマンドを送らないと相手モジュールが止まる
            if (disabled && !ScopeMainView.InvokeRequired)
            {
                UICommon.DoEvent(ScopeData.DoEventsLogFilePath);
            }

            // Views are refreshed only on re-enable, because changes made while disabled are not
            // shown until then. Setting dialog and quick menu come first, then the main view.
            if (!disabled)
            {
                // 画面全体の更新
                // ScopeDialogを更新すると、横の項目の表示等がおかしくなるので直接切り替える
                if (ScopeMainView.CurrentSettingDialog != null)
                {
                    ScopeMainView.CurrentSettingDialog.UpdateView();
                }

                if (ScopeMainView.CurrentQuickMenu != null)
                {
                    ScopeMainView.CurrentQuickMenu.UpdateView();
                }

                ScopeMainView.UpdateView();

                // 最後に、表示中のツマミ直上のポップアップを更新することで、
                // ワンスクロール出力中の途中値が見えないようにする
                ScopeMainView.UpdateTwiddlePopupLabel();
            }
        }
        #endregion

        #region スケール･オフセット関連(Model)

        /// <summary>
        /// The Y-axis views are refreshed after any successful change. If scale-offset tracking is
        /// on or the caller asks for all channels, every channel is redrawn; otherwise only the
        /// changed one. A failure returns the model's error with no redraw.
        /// </summary>
        public ScopeError UpdateScale(Channel channel, uint scale, bool allSelectEnabled = false)
        {
            var error = Model.UpdateScale(channel, scale);

            if (ScopeExtension.IsSuccess(error))
            {
                UpdateYParameterViewsFromAmplitude();

                // The non-short-circuit | evaluates both flags, which only affects evaluation
                // order, since both are plain reads.
                if (Model.Data.ScaleOffsetTrackingEnabled | allSelectEnabled)
                {
                    ScopeMainView.ParamChanged_Redraw(ChannelType.ALL);
                    return error;
                }

                ScopeMainView.ParamChanged_Redraw(channel);
            }

            return error;
        }

        /// <summary>
        /// Same flow as UpdateScale, for the vertical offset.
        /// </summary>
        public ScopeError UpdateScaleOffset(Channel channel, int value, bool allSelectEnabled = false)
        {
            var error = Model.UpdateScaleOffset(channel, value);

            if (ScopeExtension.IsSuccess(error))
            {
                UpdateYParameterViewsFromAmplitude();

                if (Model.Data.ScaleOffsetTrackingEnabled | allSelectEnabled)
                {
                    ScopeMainView.ParamChanged_Redraw(ChannelType.ALL);
                    return error;
                }

                ScopeMainView.ParamChanged_Redraw(channel);
            }

            return error;
        }

        public ScopeError UpdateBitScale(ushort bitScale)
        {
            // グラフの軸が変わるので更新フラグをここで。
            var error = Model.UpdateBitScale(bitScale);

            if (ScopeExtension.IsSuccess(error))
            {
                // The mask align marker values are converted through BitScale (see
                // UpdateMaskAlignmentMarkerX1), so the measure dialog re-reads them along with the
                // time dialog.
                ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
                ScopeMainView.UpdateTwiddlePopupLabel();
                MeasureDialog.GetValuesMaskAlignMarkers();
                TimeDialog.GetValues();
            }

            return error;
        }

        /// <summary>
        /// Like UpdateBitScale, but the measure dialog's marker values are not re-read here.
        /// </summary>
        public ScopeError UpdateBitOffset(double bitOffset)
        {
            // グラフの軸が変わるので更新フラグをここで。
            var error = Model.UpdateBitOffset(bitOffset);

            if (ScopeExtension.IsSuccess(error))
            {
                ScopeMainView.UpdateTwiddlePopupLabel();
                ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
                TimeDialog.GetValues();
            }

            return error;
        }

        /// <summary>
        /// Same refresh set as UpdateBitOffset. The model derives the delay from the given bit
        /// offset.
        /// </summary>
        public ScopeError UpdateDelayFromBitOffset(double bitOffset)
        {
            // グラフの軸が変わるので更新フラグをここで。
            var error = Model.UpdateDelayFromBitOffset(bitOffset);

            if (ScopeExtension.IsSuccess(error))
            {
                ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
                ScopeMainView.UpdateTwiddlePopupLabel();
                TimeDialog.GetValues();
            }

            return error;
        }

        /// <summary>
        /// Collects one result per targeted channel. ALL skips channels whose Exist flag is false,
        /// ACTIVE uses the current active channel, and any unlisted type adds NoChange so nothing
        /// is redrawn.
        /// </summary>
        public ExecutionResult UpdateExternalAttenuation(ChannelType type, double value)
        {
            ExecutionResult errors = new ExecutionResult();

            switch (type)
            {
                case ChannelType.ALL:
                    foreach (var ch in ChannelArray)
                    {
                        if (Model.Data[ch].Exist)
                        {
                            errors.Add(Model.UpdateExternalAttenuation(ch, value));
                        }
                    }
                    break;

                case ChannelType.ACTIVE:
                    errors.Add(Model.UpdateExternalAttenuation(Model.Active.Channel, value));
                    break;

                case ChannelType.CHA:
                    errors.Add(Model.UpdateExternalAttenuation(Channel.A, value));
                    break;

                case ChannelType.CHB:
                    errors.Add(Model.UpdateExternalAttenuation(Channel.B, value));
                    break;

                case ChannelType.CHC:
                    errors.Add(Model.UpdateExternalAttenuation(Channel.C, value));
                    break;

                case ChannelType.CHD:
                    errors.Add(Model.UpdateExternalAttenuation(Channel.D, value));
                    break;

                default:
                    errors.Add(ScopeError.NoChange);
                    break;
            }

            // グラフの軸が変わるので更新フラグをここで。
            if (ScopeExtension.IsSuccess(errors.ErrorSummary))
            {
                // Unlike the scale setters, this clears every channel's display instead of
                // redrawing it, since the existing traces were drawn with the old attenuation.
                UpdateYParameterViewsFromAmplitude();
                ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);
            }

            return errors;
        }

        public ScopeError UpdateScaleOffsetTrackingEnabled(bool enabled)
        {
            // グラフの軸が変わるので更新フラグをここで。
            var error = Model.UpdateScaleOffsetTrackingEnabled(enabled);

            if (ScopeExtension.IsSuccess(error))
            {
                UpdateYParameterViewsFromAmplitude();
                ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);
                ScaleOffsetDialog.UpdateView();
            }

            return error;
        }

        /// <summary>
        /// Uses exact double equality, so only an identical value returns NoChange. Any other
        /// value, even a tiny difference, is stored and clears all channel displays.
        /// </summary>
        public ScopeError UpdateChannelMathScale(double value)
        {
            if (Model.ChannelMathScale == value)
            {
                return ScopeError.NoChange;
            }

            Model.ChannelMathScale = value;

            UpdateYParameterViewsFromAmplitude();
            ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);

            return ScopeError.None;
        }

        /// <summary>
        /// Same flow as UpdateChannelMathScale, for the channel math offset.
        /// </summary>
        public ScopeError UpdateChannelMathOffset(double value)
        {
            if (Model.ChannelMathOffset == value)
            {
                return ScopeError.NoChange;
            }

            Model.ChannelMathOffset = value;

            UpdateYParameterViewsFromAmplitude();
            ScopeMainView.ParamChanged_ClearDisplay(Channels.AllChannels);

            return ScopeError.None;
        }
        #endregion

        #region トラッキング(Model)

        /// <summary>
        /// Stores the value without a change check, so DataClockTrackingChanged runs even when the
        /// value is the same.
        /// </summary>
        public void UpdateDataClockTrackingEnabled(bool enabled)
        {
            Model.Data.DataClockTrackingEnabled = enabled;
            DataClockTrackingChanged();
        }

        public void UpdateDataClockTrackingSource(TrackingSource source)
        {
            Model.Data.DataClockTrackingSource = source;
            DataClockTrackingChanged();
        }

        /// <summary>
        /// Does not write the field itself. The new flag is paired with the current source and
        /// passed to PatternLengthTrackingChanged, and only when the flag actually changes.
        /// </summary>
        public void UpdatePatternLengthTrackingEnabled(bool enabled)
        {
            if (Model.Data.PatternLengthTrackingEnabled != enabled)
            {
                PatternLengthTrackingChanged(
                    enabled, Model.Data.PatternLengthTrackingSource);
            }
        }

        /// <summary>
        /// Mirror of UpdatePatternLengthTrackingEnabled: the current enabled flag is passed with
        /// the new source, and only when the source changes.
        /// </summary>
        public void UpdatePatternLengthTrackingSource(TrackingSource source)
        {
            if (Model.Data.PatternLengthTrackingSource != source)
            {
                PatternLengthTrackingChanged(
                    Model.Data.PatternLengthTrackingEnabled, source);
            }
        }
        #endregion

        #region 測定条件(Model)

        /// <summary>
        /// The value is written under MeasurementLock so a measurement in progress does not read it
        /// halfway through. A remeasure of all channels and a dialog refresh follow even when the
        /// value is unchanged.
        /// </summary>
        public void UpdateRiseFallTime(RiseFallTime value)
        {
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.RiseFallTime != value)
                    {
                        Model.Data.RiseFallTime = value;
                    }
                }
            );
#endregion
            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);

            MeasureSetupAmplitudeTimeDialog.UpdateView();
            return;
        }

        /// <summary>
        /// Also refreshes the measurement item view before remeasuring, unlike the other rise/fall
        /// setters.
        /// </summary>
        public void UpdateRiseFallTimeCorrectionEnabled(bool enabled)
        {
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.RiseFallTimeCorrectionEnabled != enabled)
                    {
                        Model.Data.RiseFallTimeCorrectionEnabled = enabled;
                    }
                }
            );
#endregion
            UpdateMeasurementItemView();
            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);

            MeasureSetupAmplitudeTimeDialog.UpdateView();
        }

        /// <summary>
        /// Same locked write and unconditional remeasure as UpdateRiseFallTime.
        /// </summary>
        public void UpdateRiseFallTimeCorrectionFactor(double value)
        {
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.RiseFallTimeCorrectionFactor != value)
                    {
                        Model.Data.RiseFallTimeCorrectionFactor = value;
                    }
                }
            );
#endregion
            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
            MeasureSetupAmplitudeTimeDialog.UpdateView();
        }

        /// <summary>
        /// Same locked write and unconditional remeasure as UpdateRiseFallTime.
        /// </summary>
        public void UpdateEyeBoundaryOffsetFromCrossing(double value)
        {
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.EyeBoundaryOffsetFromCrossing != value)
                    {
                        Model.Data.EyeBoundaryOffsetFromCrossing = value;
                    }
                }
            );
#endregion
            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);

            MeasureSetupAmplitudeTimeDialog.UpdateView();
        }

        /// <summary>
        /// Same locked write and unconditional remeasure as UpdateRiseFallTime.
        /// </summary>
        public void UpdateEyeBoundaryWidth(double value)
        {
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.EyeBoundaryWidth != value)
                    {
                        Model.Data.EyeBoundaryWidth = value;
                    }
                }
            );
#endregion

            DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
            MeasureSetupAmplitudeTimeDialog.UpdateView();
        }

        /// <summary>
        /// Unlike the settings above, this returns NoChange before locking when the area is
        /// unchanged, and on change it redraws all channels instead of requesting a measurement.
        /// </summary>
        public ScopeError UpdateNoiseMeasureArea(NoiseMeasureArea value)
        {
            if (Model.Data.NoiseMeasureArea == value)
            {
                return ScopeError.NoChange;
            }

            // ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    Model.Data.NoiseMeasureArea = value;
                }
            );

            ScopeMainView.ParamChanged_Redraw(Channels.AllChannels);

            MeasureSetupAmplitudeTimeDialog.UpdateView();

            return ScopeError.None;
        }
        #endregion

        #region マスクテスト(Model)

        /// <summary>
        /// The per-channel mask flags are set under MeasurementLock. The current result type is
        /// then switched to the mask-test result even when nothing changed. A real change triggers
        /// a full remeasure; NoChange only redraws the measurement view.
        /// </summary>
        public ExecutionResult UpdateMaskTestEnabled(ChannelType type, bool enabled)
        {
            ExecutionResult errors = new ExecutionResult();
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    errors = Model.UpdateAll(
                        (ch, value) => Model[ch].UpdateMaskEnabled(value, UpdateType.Normal),
                        enabled, type);
                }
            );
#endregion
            ScopeError error = errors.ErrorSummary;

            if (ScopeExtension.IsSuccess(error) || error == ScopeError.NoChange)
            {
                // ALL selects the all-channel mask test result; any single-channel type selects
                // the per-channel mask test result.
                if (type == ChannelType.ALL)
                {
                    LayoutPresenter.UpdateCurrentResultType(() =>
                        Model.SearchResultType(PrimaryResultType.MaskTestAll));
                }
                else
                {
                    LayoutPresenter.UpdateCurrentResultType(() =>
                        Model.SearchResultType(PrimaryResultType.MaskTest));
                }
            }

            // Any other error skips both refresh paths and is only returned to the caller.
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
            }
            else if (error == ScopeError.NoChange)
            {
                DoMeasurementDrawView();
            }
            return errors;
        }

        /// <summary>
        /// maskFileName is appended directly to ScopeData.MaskPath. A successful read selects the
        /// user mask via index 0. A failed read returns CanNotSet, and an exception from any step
        /// in the try returns NotExists.
        /// </summary>
        public ScopeError UpdateEyeMaskFile(string maskFileName)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    try
                    {
                        string maskPath = ScopeData.MaskPath + maskFileName;

                        if (Model.Data.EyeMask.ReadUserMask(maskPath))
                        {
                            Model.Data.UserDefinedMaskFile = maskPath;
                            Model.Data.MaskIndex = 0;    // ユーザー定義マスクを選択する
                            error = ScopeError.None;
                        }
                        else
                        {
                            error = ScopeError.CanNotSet;
                        }
                        // The ground bitmap redraw is requested on both success and read failure,
                        // but not after an exception.
                        Model.SetRedrawGNDBitmapRequest();
                    }
                    catch
                    {
                        error = ScopeError.NotExists;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);

                MeasureDialog.UpdateView();
                ScopeMainView.ChangeMaskTestControlValues();
            }
            return error;
        }

        /// <summary>
        /// On success only the channels selected by type are remeasured, not all channels.
        /// </summary>
        public ExecutionResult UpdateMaskMargin(ChannelType type, double margin)
        {
            ExecutionResult errors = new ExecutionResult();
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    errors = Model.UpdateAll(
                        (ch, value) => Model[ch].UpdateMaskMargin(value),
                        margin, type);
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(errors.ErrorSummary))
            {
                // マージンが変わったので、マスクのグレイアウトを更新要求
                Model.SetRedrawGNDBitmapRequest();
                DoMeasurementRequestWithWaitRemote(Model.GetChannels(type));
                MeasureDialog.UpdateView();
            }
            return errors;
        }

        /// <summary>
        /// error becomes None only if the value differs, so an unchanged setting skips the
        /// remeasure and refresh.
        /// </summary>
        public ScopeError UpdateMaskMarginType(MarginType value)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskMarginType != value)
                    {
                        Model.Data.MaskMarginType = value;
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);

                MeasureDialog.UpdateView();
                ScopeMainView.ChangeMaskTestControlValues();
            }
            return error;
        }

        public ScopeError UpdateMaskMarginTestType(MaskMarginTestType value)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskMarginTestType != value)
                    {
                        Model.Data.MaskMarginTestType = value;
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
            }
            return error;
        }

        /// <summary>
        /// Both parts are compared and written separately, so a change in either part gives success
        /// and causes one remeasure.
        /// </summary>
        public ScopeError UpdateHitRatio(double mantissa, int exponent)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.HitRatioMantissa != mantissa)
                    {
                        Model.Data.HitRatioMantissa = mantissa;
                        error = ScopeError.None;
                    }
                    if (Model.Data.HitRatioExponent != exponent)
                    {
                        Model.Data.HitRatioExponent = exponent;
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
                ScopeMainView.ChangeMaskTestControlValues();
            }
            return error;
        }

        /// <summary>
        /// Keeps the current exponent and changes only the mantissa.
        /// </summary>
        public ScopeError UpdateHitRatioMantissa(double value)
        {
            return UpdateHitRatio(value, Model.Data.HitRatioExponent);
        }

        /// <summary>
        /// Keeps the current mantissa and changes only the exponent.
        /// </summary>
        public ScopeError UpdateHitRatioExponent(int value)
        {
            return UpdateHitRatio(Model.Data.HitRatioMantissa, value);
        }

        /// <summary>
        /// Same change-detect-then-remeasure pattern as UpdateMaskMarginType, for the hit count.
        /// </summary>
        public ScopeError UpdateHitCount(long value)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.HitCount != value)
                    {
                        Model.Data.HitCount = value;
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
                ScopeMainView.ChangeMaskTestControlValues();
            }
            return error;
        }

        /// <summary>
        /// On change, every channel is flagged to recompute its mask position and the ground bitmap
        /// is marked for redraw, all inside the lock, before a full remeasure.
        /// </summary>
        public ScopeError UpdateMaskAlignmentType(MaskAlignmentType value)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskAlignmentType != value)
                    {
                        Model.Data.MaskAlignmentType = value;
                        foreach (var ch in ChannelArray)
                        {
                            Model[ch].SetMaskPositionUpdateRequest();
                        }
                        Model.SetRedrawGNDBitmapRequest();
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
            }
            return error;
        }

        /// <summary>
        /// Only the flag is stored here; mask positions are not re-requested, unlike the alignment
        /// type and marker setters.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkersEnabled(bool enabled)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskAlignMarkersEnabled != enabled)
                    {
                        Model.Data.MaskAlignMarkersEnabled = enabled;
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.UpdateView();
            }
            return error;
        }

        /// <summary>
        /// Converts a bit-position value to a pixel column as (value - BitOffset) * Width /
        /// BitScale, truncated toward zero. If Width were 640 and BitScale 2, a value of 1.5 with
        /// BitOffset 0.5 gives (1.0) * 320 = pixel 320.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerX1(double value)
        {
            // Mask Align Markerの数値は常にFullScreenとしているので、マスクのX方向の
            // ビット数が64bitでない限りは正しく動作しない
            // ピクセルに変換
            double pointsPerPixel = (double)SamplingDataSize.Width / (double)Model.Data.BitScale;
            return UpdateMaskAlignmentMarkerX1Pixel((int)((value - Model.Data.BitOffset) * pointsPerPixel));
        }

        /// <summary>
        /// The pixel is clamped to [-5, Width + 5] before comparison, so out-of-range inputs that
        /// clamp to the stored value return NoChange.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerX1Pixel(int value)
        {
            ScopeError error = ScopeError.NoChange;

            // 見やすさのためにバウンド
            if (value < -5)
            {
                value = -5;
            }
            else if (value > SamplingDataSize.Width + 5)
            {
                value = SamplingDataSize.Width + 5;
            }

#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskAlignmentMarkerX1Pixel != value)
                    {
                        Model.Data.MaskAlignmentMarkerX1Pixel = value;
                        foreach (var ch in ChannelArray)
                        {
                            Model[ch].SetMaskPositionUpdateRequest();
                        }
                        Model.SetRedrawGNDBitmapRequest();
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                // Only the marker values are re-read into the measure dialog, not its full view.
                MeasureDialog.GetValuesMaskAlignMarkers();
            }
            return error;
        }

        /// <summary>
        /// A width has no origin, so BitOffset is not subtracted. Only the Width / BitScale factor
        /// applies, truncated toward zero.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerXDelta(double value)
        {
            // Mask Align Markerの数値は常に
            // FullScreenとしているので、マスクのX方向のビット数が
            // 64bitでない限りは正しく動作しない
            // ピクセルに変換
            double pointsPerPixel = (double)SamplingDataSize.Width / (double)Model.Data.BitScale;
            return UpdateMaskAlignmentMarkerXDeltaPixel((int)(value * pointsPerPixel));
        }

        /// <summary>
        /// The delta is clamped to [0, Width + 5 - X1Pixel], so X1 plus the delta never passes the
        /// same right bound used for X1. The bound uses X1Pixel as read outside the lock.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerXDeltaPixel(int value)
        {
            ScopeError error = ScopeError.NoChange;

            // 見やすさのためにバウンド
            if (value < 0)
            {
                value = 0;
            }
            else
            {
                int bounds = SamplingDataSize.Width + 5 - Model.Data.MaskAlignmentMarkerX1Pixel;
                if (value > bounds)
                {
                    value = bounds;
                }
            }

#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskAlignmentMarkerXDeltaPixel != value)
                    {
                        Model.Data.MaskAlignmentMarkerXDeltaPixel = value;
                        foreach (var ch in ChannelArray)
                        {
                            Model[ch].SetMaskPositionUpdateRequest();
                        }
                        Model.SetRedrawGNDBitmapRequest();
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.GetValuesMaskAlignMarkers();
            }

            return error;
        }

        /// <summary>
        /// Unlike X1, the Y pixel is stored without clamping. As with the other markers, a change
        /// re-requests every channel's mask position and the ground bitmap.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerY1Pixel(int value)
        {
            ScopeError error = ScopeError.NoChange;
#region ロックをかけて終了まで処理
            ScopeUtility.ExecuteActionWithLock(
                Model.Data.MeasurementLock, () =>
                {
                    if (Model.Data.MaskAlignmentMarkerY1Pixel != value)
                    {
                        Model.Data.MaskAlignmentMarkerY1Pixel = value;
                        foreach (var ch in ChannelArray)
                        {
                            Model[ch].SetMaskPositionUpdateRequest();
                        }
                        Model.SetRedrawGNDBitmapRequest();
                        error = ScopeError.None;
                    }
                }
            );
#endregion
            if (ScopeExtension.IsSuccess(error))
            {
                DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
                MeasureDialog.GetValuesMaskAlignMarkers();
            }
            return error;
        }

        /// <summary>
        /// Maps value to the pixel row whose value is closest, with row 0 at YTop and Height rows
        /// spanning YRange. tempY truncates, and the next row on the other side of value is checked
        /// as well. For example, YTop 1.0, YRange 2.0 and Height 400 give a ratio of 200. A value
        /// of 0.123 gives tempY 175 (row value 0.125), and its neighbour 176 has row value 0.120.
        /// The differences are 0.002 and 0.003, so row 175 is chosen.
        /// </summary>
        public ScopeError UpdateMaskAlignmentMarkerY1(Channel channel, double value)
        {
            // 値からピクセルに変換して設定
            double topValue = Model[channel].YTop;
            double range = Model[channel].YRange;
            double ratio = (double)SamplingDataSize.Height / range;
            int tempY = (int)((topValue - value) * ratio);

            double temp_Left = topValue - (double)tempY / ratio;

            int tempLeftValue;
            // If row tempY is above value the neighbour is the next row down, otherwise the row
            // above. This also covers negative products, which truncate toward zero.
            if (temp_Left > value) { tempLeftValue = tempY + 1; }
            else { tempLeftValue = tempY - 1; }

            double temp_Right = topValue - (double)tempLeftValue / ratio;

            // A tie chooses the neighbour row.
            if (Math.Abs(temp_Left - value) < Math.Abs(temp_Right - value))
            {
                return UpdateMaskAlignmentMarkerY1Pixel(tempY);
            }
            else
            {
                return UpdateMaskAlignmentMarkerY1Pixel(tempLeftValue);
            }
        }
        #endregion
    }
}
