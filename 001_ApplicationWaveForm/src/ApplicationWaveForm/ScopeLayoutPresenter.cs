/*
 * Arranges the waveform window's result tables, graph area, quick menus and value popup after
 * model changes, always on the form's UI thread. Public update methods re-enter themselves through
 * Invoke, then run under the model's MeasurementLock. UpdateLayoutParameter also holds a
 * MeasurementDisabledManager flag while a caller-supplied model change runs. SelectResultControl
 * picks the current result views and SetupResultControl refreshes them, after which ChangeLayout
 * resizes and positions the areas in a fixed order. The chosen main and sub controls are kept
 * between calls so later calls can detect a change.
 */
using System;
using System.Drawing;

namespace ApplicationWaveForm
{
    internal class ScopeLayoutPresenter
    {
        /// <summary>
        /// Top-left of the sampling area; the waveform control, quick menus, popup and left result
        /// table are placed relative to it.
        /// </summary>
        public readonly static Point   SamplingDataPoint       = new Point (  9,  82);

        /// <summary>
        /// The normal result area spans x 9 to 642 and y 577 to 689. ChangeMainResultArea keeps
        /// that right and bottom edge when resizing.
        /// </summary>
        public readonly static Size    ResultAreaSize          = new Size(633, 112);
        public readonly static Point   ResultAreaPoint         = new Point(  9, 577);

        /// <summary>
        /// Its bottom edge, 331 + 246 = 577, meets the top of the normal result area.
        /// </summary>
        public readonly static Size    InformationAreaSize     = new Size(334, 246);
        public readonly static Point   InformationAreaPoint    = new Point(341, 331);


        #region Propery
        private ScopePresenter Presenter { get; set; }
        private ScopeModel Model { get; set; }
        private WaveFormResult ScopeMainView { get; set; }

        /// <summary>
        /// Set only by SelectResultControl. Both start null, so the first selection always reports
        /// a change.
        /// </summary>
        public MeasurementViewBase CurrentMainResultControl { get; private set; }
        public MeasurementViewBase CurrentSubResultControl { get; private set; }
        #endregion

        #region Constructor
        public ScopeLayoutPresenter(ScopePresenter parent, ScopeModel model, WaveFormResult view)
        {
            this.Presenter = parent;
            this.Model = model;
            this.ScopeMainView = view;

            this.CurrentMainResultControl = null;
            this.CurrentSubResultControl = null;
        }
        #endregion

        #region Public
        /// <summary>
        /// When called off the UI thread it replays itself through Invoke and returns, so the
        /// layout code runs once, on the form's thread.
        /// </summary>
        public void UpdateLayout()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(UpdateLayout));
                return;
            }


            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock,
                () =>
                {
                    ChangeLayout();
                });
        }

        /// <summary>
        /// Runs the whole selection, setup and layout chain under the measurement lock without the
        /// success check UpdateLayoutParameter applies. ChangeLayout itself does nothing while
        /// Model.Data.Initializing is set.
        /// </summary>
        public void UpdateLayoutForInitialize()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(UpdateLayoutForInitialize));
                return;
            }

            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock,
                () =>
                {
                    Model.UpdateDisplayTypeRelationalParameters();
                    ScopeMainView.UpdateSwitchResultAreaButton();
                    SelectResultControl();
                    SetupResultControl(this.CurrentMainResultControl);
                    SetupResultControl(this.CurrentSubResultControl);
                    Model.UpdateCurrentPictureBoxSelect(Scope.CurrentPictureBoxType.RequestInitialize);
                    ChangeLayout();
                });

        }

        /// <summary>
        /// On a cross-thread call the whole method, func included, is replayed on the UI thread and
        /// its boxed result returned. func runs under MeasurementLock with a
        /// MeasurementDisabledManager flag held, so IsActive reads true throughout and the using
        /// block releases the flag even if func throws. Result views are re-selected only when func
        /// succeeds. The layout is rebuilt when the selection changed or isForceChangeLayout is
        /// set, and func's result is returned.
        /// </summary>
        public ScopeError UpdateLayoutParameter(Func<ScopeError> func, bool isForceChangeLayout)
        {
            if (ScopeMainView.InvokeRequired)
            {
                return (ScopeError)ScopeMainView.Invoke(new Func<Func<ScopeError>, bool, ScopeError>(UpdateLayoutParameter), new object[] { func, isForceChangeLayout });
            }

            ScopeError result = ScopeError.NoChange;
            bool isControlChange = false;


            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock,
                () =>
                {
                    using (Model.Data.MeasurementDisabledManager.MakeFlag())
                    {
                        result = func.Invoke();

                        if (result.IsSuccess())
                        {
                            Model.UpdateDisplayTypeRelationalParameters();
                            isControlChange = SelectResultControl();
                            SetupResultControl(this.CurrentMainResultControl);
                            SetupResultControl(this.CurrentSubResultControl);
                        }

                        // Runs even when func failed, so the button follows the current model
                        // state either way.
                        ScopeMainView.UpdateSwitchResultAreaButton();

                        if (isControlChange | isForceChangeLayout)
                        {
                            ChangeLayout();
                        }
                    }
                });


            return result;
        }

        /// <summary>
        /// func is evaluated inside UpdateLayoutParameter, on the UI thread under the lock.
        /// isForceChangeLayout is false, so only a changed result selection rebuilds the layout.
        /// </summary>
        public ScopeError UpdateCurrentResultType(Func<Scope.MeasurementType> func)
        {
            return UpdateLayoutParameter(() => { return Model.UpdateCurrentResultType(func.Invoke()); }, false);
        }

        /// <summary>
        /// Entering or leaving FullScreen moves the 32-item table between the form's left half and
        /// ResultDialog through SelectResultControl and ChangeSubResultArea.
        /// </summary>
        public ScopeError UpdateScreenSizeSelect(Func<Scope.ScreenSizeType> func)
        {
            return UpdateLayoutParameter(() => { return Model.UpdateScreenSizeSelect(func.Invoke()); }, false);
        }

        /// <summary>
        /// Unlike UpdateLayoutParameter, the model is updated before and outside the lock, and no
        /// disabled flag is taken. The column is pushed to both 32-item views whatever the model
        /// returned. Results are recomputed only when no MeasurementDisabledManager flag is
        /// outstanding.
        /// </summary>
        public ScopeError UpdateAmplitudeTimeResultColumn(Func<Scope.AmplitudeTimeResultColumn> func)
        {
            if (ScopeMainView.InvokeRequired)
            {
                return (ScopeError)ScopeMainView.Invoke(new Func<Func<Scope.AmplitudeTimeResultColumn>, ScopeError>(UpdateAmplitudeTimeResultColumn), new object[] { func });
            }

            var value = func.Invoke();
            ScopeError result = Model.UpdateAmplitudeTimeResultColumn(value);
            ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock,
                () =>
                {
                    ScopeMainView.myMeasurementAmplitudeTimeFor32Items.DisplayResultColumn = value;
                    Presenter.ResultDialog.measuremetAmpTime32Items.DisplayResultColumn = value;
                    if (!Model.Data.MeasurementDisabledManager.IsActive)
                    {
                        MeasurementFunctions.DoUpdateAmpTime(Presenter.ScopeMainView, Presenter);
                    }
                });

            return result;
        }

        /// <summary>
        /// ChangeQuickMenuArea moves the menu only when the result control's height type differs
        /// from the one the menu last recorded.
        /// </summary>
        public void UpdateQuickMenuSize()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(UpdateQuickMenuSize));
                return;
            }

            ChangeQuickMenuArea();
        }

        /// <summary>
        /// Each call resets the popup to 133 x 18 and hides it. It is placed and shown again only
        /// when the scale/offset quick menu is open and the parameter maps to a button there, so
        /// markers and unknown parameters leave it hidden.
        /// </summary>
        public void UpdateTwiddlePopupDialog()
        {
            if (ScopeMainView.InvokeRequired)
            {
                ScopeMainView.Invoke(new Action(UpdateTwiddlePopupDialog));
                return;
            }


            TwiddlePopup popUp = Presenter.TwiddlePopupDialog;
            popUp.Width = 133;
            popUp.Height = 18;
            popUp.Hide();

            bool locationUpdate;
            if (ScopeMainView.CurrentQuickMenu is ScaleOffsetForm)
            {
                locationUpdate = true;
                // Base point: X is the sampling area's right edge less the dialog and popup
                // widths, and Y is half the sampling height the dialog leaves over plus half the
                // popup height. Each case then adds its button's Left and Top.
                Point popUpLocation = ScopeLayoutPresenter.SamplingDataPoint;
                popUpLocation.X += Scope.SamplingDataSize.Width - Presenter.ScaleOffsetDialog.Width - popUp.Width;
                popUpLocation.Y += (Scope.SamplingDataSize.Height - Presenter.ScaleOffsetDialog.Height + popUp.Height) / 2;

                bool colorVisible = (Presenter.Model.Data.TwiddlePopupSelect == Scope.TwiddleParameters.Color);
                popUp.buttonYellow.Visible = colorVisible;
                popUp.buttonBlue.Visible = colorVisible;
                popUp.buttonGreen.Visible = colorVisible;
                popUp.buttonPink.Visible = colorVisible;
                popUp.buttonOrange.Visible = colorVisible;
                popUp.buttonLightBlue.Visible = colorVisible;
                popUp.buttonLightGreen.Visible = colorVisible;
                popUp.buttonRed.Visible = colorVisible;
                switch (Presenter.Model.Data.TwiddlePopupSelect)
                {
                    case Scope.TwiddleParameters.AmplitudeScale:
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonAmplitudeScale.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonAmplitudeScale.Top;
                        break;
                    case Scope.TwiddleParameters.AmplitudeOffset:
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonAmplitudeOffset.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonAmplitudeOffset.Top;
                        break;
                    case Scope.TwiddleParameters.MarkerX1:
                        locationUpdate = false;
                        break;
                    case Scope.TwiddleParameters.MarkerX2:
                        locationUpdate = false;
                        break;
                    case Scope.TwiddleParameters.MarkerY1:
                        locationUpdate = false;
                        break;
                    case Scope.TwiddleParameters.MarkerY2:
                        locationUpdate = false;
                        break;
                    case Scope.TwiddleParameters.TimeDelay:
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonTimeAxisDelay.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonTimeAxisDelay.Top;
                        break;
                    case Scope.TwiddleParameters.TimeOffset:
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonTimeAxisOffset.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonTimeAxisOffset.Top;
                        break;
                    case Scope.TwiddleParameters.TimeScale:
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonTimeAxisScale.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonTimeAxisScale.Top;
                        break;
                    // The palette uses a 220 x 104 popup and recomputes the base point without the
                    // half-height term. It then centres the popup on the color button's vertical
                    // middle, with its top 104 / 2 = 52 pixels above that middle.
                    case Scope.TwiddleParameters.Color:
                        popUp.labelValue.Visible = false;
                        popUp.Width = 220;
                        popUp.Height = 104;
                        popUpLocation = ScopeLayoutPresenter.SamplingDataPoint;
                        popUpLocation.X += Scope.SamplingDataSize.Width - Presenter.ScaleOffsetDialog.Width - popUp.Width;
                        popUpLocation.Y += (Scope.SamplingDataSize.Height - Presenter.ScaleOffsetDialog.Height) / 2;
                        popUpLocation.X += Presenter.ScaleOffsetDialog.buttonQuickMenuColor.Left;
                        popUpLocation.Y += Presenter.ScaleOffsetDialog.buttonQuickMenuColor.Top - popUp.Height / 2 + Presenter.ScaleOffsetDialog.buttonQuickMenuColor.Height / 2;
                        break;
                    default:
                        locationUpdate = false;
                        break;
                }

                if (locationUpdate)
                {
                    popUp.Location = popUpLocation;
                }
            }
            else
            {
                locationUpdate = false;
            }

            // Focus goes to the current waveform color's button whichever parameter is selected.
            // The z-order is then reapplied so the shown popup sits above the result control and
            // magnifier.
            if (locationUpdate)
            {
                ScopeMainView.UpdateTwiddlePopupLabel();
                popUp.Show();
                popUp.ColorButtons[Presenter.Model.Active.CurrentWaveformColor.ColorID].Focus();
                ChangeMainFormControlOrder();
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Skipped while the model is initializing. The height type comes from the left table when
        /// one exists, otherwise from the main one, and it drives both graph size and waveform
        /// zoom. Result areas are sized before the graph and quick menu, and the picture control
        /// step also recomputes measurements and resizes the waveform.
        /// </summary>
        private void ChangeLayout()
        {
            if (Model.Data.Initializing)
            {
                return;
            }

            Scope.ResultAreaSizeType resultHeightType = ScopeMainView.CurrentResultControl.ResultHeightTypeState;
            if (ScopeMainView.CurrentLeftResultControl != null)
            {
                resultHeightType = ScopeMainView.CurrentLeftResultControl.ResultHeightTypeState;
            }

            ChangeMainResultArea();
            ChangeSubResultArea();
            ChangeGraphArea(resultHeightType);
            ChangeQuickMenuArea();
            ChangeCurrentPictureControl(resultHeightType);

            ChangeMainFormControlOrder();

            ScopeMainView.UpdateViewQuickMenuButton();

            Presenter.UpdateMeasurementItemView();
        }

        /// <summary>
        /// Each BringToFront raises its control above the earlier ones, so the final order from
        /// bottom to top is result control, magnifier, popup, then the open quick menu.
        /// </summary>
        public void ChangeMainFormControlOrder()
        {
            ScopeMainView.CurrentResultControl.SendToBack();
            ScopeMainView.pictureBoxMagnify.BringToFront();
            Presenter.TwiddlePopupDialog.BringToFront();

            if (ScopeMainView.CurrentQuickMenu != null)
            {
                ScopeMainView.CurrentQuickMenu.BringToFront();
            }
        }

        /// <summary>
        /// Sets width and height from the control's states, then moves it so its right and bottom
        /// edges stay at 642 and 689. For Normal width and Disp8: 633 x 186, p.Y = 577 - (186 -
        /// 112) = 503, and p.X stays 9, so the control grows upward. ResultDialog width leaves
        /// Width unchanged. The control is invalidated only when its size or location actually
        /// changed.
        /// </summary>
        private void ChangeMainResultArea()
        {
            MeasurementViewBase control = ScopeMainView.CurrentResultControl;
            Size size = control.Size;
            Point location = control.Location;

            switch (control.ResultWidthTypeState)
            {
                case MeasurementViewBase.ResultAreaWidthType.LeftHalf:
                    control.Width = Scope.SamplingDataSize.Width / 2;
                    break;
                case MeasurementViewBase.ResultAreaWidthType.RightHalf:
                    control.Width = ResultAreaSize.Width - Scope.SamplingDataSize.Width / 2;
                    break;
                case MeasurementViewBase.ResultAreaWidthType.ResultDialog:
                    break;
                case MeasurementViewBase.ResultAreaWidthType.Normal:
                default:
                    control.Width = ResultAreaSize.Width;
                    break;
            }

            switch (control.ResultHeightTypeState)
            {
                case Scope.ResultAreaSizeType.Disp8:
                    control.Height = ResultAreaSize.Height + 74;
                    break;
                default:
                    control.Height = ResultAreaSize.Height;
                    break;
            }

            Point p = ResultAreaPoint;
            p.X -= control.Width - ResultAreaSize.Width;
            p.Y -= control.Height - ResultAreaSize.Height;
            control.Location = p;

            if (control.Size != size || control.Location != location)
            {
                control.Invalidate();
            }
        }

        private void ChangeSubResultArea()
        {
            if (ScopeMainView.CurrentLeftResultControl != null)
            {
                // The left table is half the sampling width and runs from y 82 to 82 + 607 = 689,
                // the result area's bottom. The information view and magnifier are shown only in
                // this split layout.
                ScopeMainView.CurrentLeftResultControl.Width = Scope.SamplingDataSize.Width / 2;
                ScopeMainView.CurrentLeftResultControl.Height = 607;
                ScopeMainView.CurrentLeftResultControl.Location = ScopeLayoutPresenter.SamplingDataPoint;

                ScopeMainView.myInformationView.Size = ScopeLayoutPresenter.InformationAreaSize;
                ScopeMainView.myInformationView.Location = ScopeLayoutPresenter.InformationAreaPoint;
                ScopeMainView.myInformationView.Show();

                ScopeMainView.pictureBoxMagnify.Show();
            }
            else
            {
                ScopeMainView.myInformationView.Hide();
                ScopeMainView.pictureBoxMagnify.Hide();
            }

            // In full screen ResultDialog is opened if it is not already current. Outside full
            // screen all setting dialogs are closed, but only when ResultDialog is the current
            // one.
            if (Model.Data.ScreenSizeSelect == Scope.ScreenSizeType.FullScreen)
            {
                if (this.ScopeMainView.CurrentSettingDialog != Presenter.ResultDialog)
                {
                    ScopeMainView.OpenSettingDialog(this.Presenter.ResultDialog);
                }
            }
            else if (this.ScopeMainView.CurrentSettingDialog == Presenter.ResultDialog)
            {
                ScopeMainView.CloseAllSettingDialog();
            }
        }

        /// <summary>
        /// Picks the zoom for the height type and scales the sampling size by it, truncating to
        /// int. Disp8 centres the result horizontally, Disp32 aligns it to the right edge, and
        /// other types keep x 9; the top stays at y 82. For example, with zoom 0.5 and width 600,
        /// Disp8 gives X = 9 + 150 and Disp32 gives X = 9 + 300. SetBounds runs only on an actual
        /// change.
        /// </summary>
        private void ChangeWaveFormArea(Scope.ResultAreaSizeType resultHeightTypeState)
        {
            System.Windows.Forms.Control control = ScopeMainView.CurrentWaveFormControl;
            switch (resultHeightTypeState)
            {
                case Scope.ResultAreaSizeType.Disp8:
                    Model.Data.PictBoxZoomValue = Scope.PictBoxZoomValueZoomOut8Items;
                    break;
                case Scope.ResultAreaSizeType.Disp32:
                    Model.Data.PictBoxZoomValue = Scope.PictBoxZoomValueZoomOut32Items;
                    break;
                default:
                    Model.Data.PictBoxZoomValue = Scope.PictBoxZoomValueNormal;
                    break;
            }
            Size targetSize = Scope.SamplingDataSize;
            targetSize.Width = (int)(targetSize.Width * Model.Data.PictBoxZoomValue);
            targetSize.Height = (int)(targetSize.Height * Model.Data.PictBoxZoomValue);
            Point targetLocation = ScopeLayoutPresenter.SamplingDataPoint;

            switch (resultHeightTypeState)
            {
                case Scope.ResultAreaSizeType.Disp8:
                    targetLocation.X += (Scope.SamplingDataSize.Width - targetSize.Width) / 2;

                    break;
                case Scope.ResultAreaSizeType.Disp32:
                    targetLocation.X += (Scope.SamplingDataSize.Width - targetSize.Width);

                    break;
            }

            if (control.Location != targetLocation || control.Size != targetSize)
            {
                control.SetBounds(targetLocation.X, targetLocation.Y, targetSize.Width, targetSize.Height);
            }
        }

        /// <summary>
        /// Maps the height type to a graph size (Disp8 1, Disp32 0, otherwise 2) and sends message
        /// 9 only if the manager reports a different size. Message 7 or 8 then carries the selected
        /// graph kind, depending on IsGraphFull, and SwapBaseAndEQGraph runs every time.
        /// </summary>
        private void ChangeGraphArea(Scope.ResultAreaSizeType resultHeightTypeState)
        {
            int graphSize;
            switch (resultHeightTypeState)
            {
                case Scope.ResultAreaSizeType.Disp8:
                    graphSize = 1;
                    break;
                case Scope.ResultAreaSizeType.Disp32:
                    graphSize = 0;
                    break;
                default:
                    graphSize = 2;
                    break;
            }

            if (Model.Data.JitterGraphManager.GetGraphSize() != graphSize)
            {
                Model.Data.JitterGraphManager.MessageInformation(9u, graphSize);
            }

            if (Model.Data.DisplayType.IsGraphFull())
            {
                Model.Data.JitterGraphManager.MessageInformation(7u, Model.Data.SelectedGraphKind);
            }
            else
            {
                Model.Data.JitterGraphManager.MessageInformation(8u, Model.Data.SelectedGraphKind);
            }
            Presenter.SwapBaseAndEQGraph();
        }

        /// <summary>
        /// Does nothing without an open quick menu. If the result type is not Marker while the
        /// marker dialog is still visible, all quick menus are closed instead. Otherwise colors and
        /// view refresh on every call, but the menu moves only when the result control's height
        /// type differs from the value stored on it, which is updated first.
        /// </summary>
        private void ChangeQuickMenuArea()
        {
            QuickMenuBase quickMenu = ScopeMainView.CurrentQuickMenu;
            if (quickMenu == null)
            {
                return;
            }

            if ((Model.Data.CurrentResultType != Scope.MeasurementType.Marker) && Presenter.MarkerDialog.Visible)
            {
                ScopeMainView.CloseAllQuickMenu();
                return;
            }

            IChannelColorView channelQuickMenu = quickMenu as IChannelColorView;
            if (channelQuickMenu != null)
            {
                Scope.UpdateChannelColorView(channelQuickMenu, Presenter.Model);
            }
            if (ScopeMainView.CurrentQuickMenu != null)
            {
                ScopeMainView.CurrentQuickMenu.UpdateView();
            }

            if (ScopeMainView.CurrentResultControl.ResultHeightTypeState == quickMenu.CurrentResultControlHeight)
            {
                return;
            }
            quickMenu.CurrentResultControlHeight = ScopeMainView.CurrentResultControl.ResultHeightTypeState;
            Point location = quickMenu.Location;
            // UnderCenter centres the menu horizontally with its bottom 5 pixels below the result
            // control's top for Disp8, or 5 below the sampling area's bottom otherwise. Manual
            // keeps the location. MiddleRight and unknown types put the right edge one pixel past
            // the sampling area's right edge and centre the menu vertically.
            switch (quickMenu.MenuPosition)
            {
                case QuickMenuBase.MenuPositionType.UnderCenter:
                    location = new Point();
                    switch (ScopeMainView.CurrentResultControl.ResultHeightTypeState)
                    {
                        case Scope.ResultAreaSizeType.Disp8:
                            location.X = ScopeLayoutPresenter.SamplingDataPoint.X + (Scope.SamplingDataSize.Width / 2) - (quickMenu.Width / 2);
                            location.Y = ScopeMainView.CurrentResultControl.Top + 5 - quickMenu.Height;
                            break;
                        default:
                            location.X = ScopeLayoutPresenter.SamplingDataPoint.X + (Scope.SamplingDataSize.Width / 2) - (quickMenu.Width / 2);
                            location.Y = ScopeLayoutPresenter.SamplingDataPoint.Y + Scope.SamplingDataSize.Height + 5 - quickMenu.Height;
                            break;
                    }
                    break;
                case QuickMenuBase.MenuPositionType.Manual:
                    break;
                case QuickMenuBase.MenuPositionType.MiddleRight:
                default:
                    location = ScopeLayoutPresenter.SamplingDataPoint;
                    location.X += (Scope.SamplingDataSize.Width - quickMenu.Width + 1);
                    location.Y += (Scope.SamplingDataSize.Height - quickMenu.Height) / 2;
                    break;
            }

            if (quickMenu.Location != location)
            {
                quickMenu.Location = location;
            }
        }

        /// <summary>
        /// Selects Eye when the graph manager reports an eye control, otherwise Graph. It then
        /// refreshes measurement views and builds the eye bitmap under MeasurementLock before
        /// resizing the waveform area. The waveform control is shown and graphs hidden when the
        /// model's selection is Eye; otherwise message 10 is sent and the control hidden. Each
        /// visibility change applies only if the selection call succeeded, and the bitmap is passed
        /// to the picture box in every case.
        /// </summary>
        private void ChangeCurrentPictureControl(Scope.ResultAreaSizeType resultHeightTypeState)
        {
            ScopeError result;
            if (!Model.Data.JitterGraphManager.IsGraphControlEye())
            {
                result = Model.UpdateCurrentPictureBoxSelect(Scope.CurrentPictureBoxType.Graph);
            }
            else
            {
                result = Model.UpdateCurrentPictureBoxSelect(Scope.CurrentPictureBoxType.Eye);
            }

            Bitmap resultEyeBitmap = null;
            lock (Model.Data.MeasurementLock)
            {
                MeasurementFunctions.DoMeasurementUpdateView(this.Presenter);

                resultEyeBitmap = Model.CreateResultEyeBitmap();
            }

            ChangeWaveFormArea(resultHeightTypeState);

            if (Model.Data.CurrentPictureBoxSelect == Scope.CurrentPictureBoxType.Eye)
            {
                if (result.IsSuccess())
                {
                    ScopeMainView.CurrentWaveFormControl.Show();
                    Presenter.Model.Data.JitterGraphManager.HideAllGraph();
                }
            }
            else
            {
                Presenter.Model.Data.JitterGraphManager.MessageInformation(10u, 0L);
                if (result.IsSuccess())
                {
                    ScopeMainView.CurrentWaveFormControl.Hide();

                }
            }
            ScopeMainView.UpdatePictureBox(resultEyeBitmap);
        }

        /// <summary>
        /// In full screen or Disp32, the four amplitude/time types get a main table plus the
        /// 32-item sub table. That sub table sits in ResultDialog in full screen (Normal and
        /// ResultDialog widths) or in the left half (RightHalf and LeftHalf widths). Every other
        /// case falls back to one full-width control whose height follows ResultAreaSizeSelect,
        /// with no sub control. It returns true if either control or the fallback height changed.
        /// </summary>
        private bool SelectResultControl()
        {
            bool isControlChange = false;
            MeasurementViewBase resultControlForMainResult = null;
            MeasurementViewBase resultControlForSubResult = null;

            bool isFullScreen = (Model.Data.ScreenSizeSelect == Scope.ScreenSizeType.FullScreen);
            bool isResultDisp32 = (Model.Data.ResultAreaSizeSelect == Scope.ResultAreaSizeType.Disp32);
            if (isFullScreen || isResultDisp32)
            {
                switch (Model.Data.CurrentResultType)
                {
                    case Scope.MeasurementType.AmplitudeTime:
                        resultControlForMainResult = ScopeMainView.myMeasurement;
                        resultControlForSubResult = (isFullScreen ?
                            Presenter.ResultDialog.measuremetAmpTime32Items :
                            ScopeMainView.myMeasurementAmplitudeTimeFor32Items);
                        break;
                    case Scope.MeasurementType.AmplitudeTimeMaskTest:
                        resultControlForMainResult = ScopeMainView.myMeasurementMaskTest;
                        resultControlForSubResult = (isFullScreen ?
                            Presenter.ResultDialog.measuremetAmpTime32Items :
                            ScopeMainView.myMeasurementAmplitudeTimeFor32Items);
                        break;
                    case Scope.MeasurementType.AmplitudeTimeMaskTestAll:
                        if (isFullScreen)
                        {
                            resultControlForMainResult = ScopeMainView.myMeasurementMaskTestAll;
                            resultControlForSubResult = Presenter.ResultDialog.measuremetAmpTime32Items;
                        }
                        else
                        {
                            resultControlForMainResult = ScopeMainView.myMeasurementMaskTestAllHalf;
                            resultControlForSubResult = ScopeMainView.myMeasurementAmplitudeTimeFor32Items;
                        }
                        break;
                    case Scope.MeasurementType.AmplitudeTimeHistogram:
                        resultControlForMainResult = ScopeMainView.myMeasurementHistogram;
                        resultControlForSubResult = (isFullScreen ?
                            Presenter.ResultDialog.measuremetAmpTime32Items :
                            ScopeMainView.myMeasurementAmplitudeTimeFor32Items);
                        break;
                    default:
                        break;
                }
                if (resultControlForMainResult != null)
                {
                    if (isFullScreen)
                    {
                        resultControlForMainResult.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.Normal);
                        resultControlForSubResult.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.ResultDialog);
                    }
                    else
                    {
                        resultControlForMainResult.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.RightHalf);
                        resultControlForSubResult.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.LeftHalf);
                    }
                }
            }

            if (resultControlForMainResult == null)
            {
                switch (Model.Data.CurrentResultType)
                {
                    case Scope.MeasurementType.AmplitudeTime:
                        resultControlForMainResult = ScopeMainView.myMeasurementAmplitudeTime;
                        break;
                    case Scope.MeasurementType.AmplitudeTimeMaskTest:
                        resultControlForMainResult = ScopeMainView.myMeasurementAmplitudeTimeMask;
                        break;
                    case Scope.MeasurementType.AmplitudeTimeMaskTestAll:
                        resultControlForMainResult = ScopeMainView.myMeasurementAmplitudeTimeMaskTestAll;
                        break;
                    case Scope.MeasurementType.AmplitudeTimeHistogram:
                        resultControlForMainResult = ScopeMainView.myMeasurementAmplitudeTimeHistogram;
                        break;
                    case Scope.MeasurementType.MaskTest:
                        resultControlForMainResult = ScopeMainView.myMeasurementMaskTest;
                        break;
                    case Scope.MeasurementType.MaskTestAll:
                        resultControlForMainResult = ScopeMainView.myMeasurementMaskTestAll;
                        break;
                    case Scope.MeasurementType.Histogram:
                        resultControlForMainResult = ScopeMainView.myMeasurementHistogram;
                        break;
                    case Scope.MeasurementType.Marker:
                        resultControlForMainResult = ScopeMainView.myMeasurementMarker;
                        break;
                    default:
                        resultControlForMainResult = ScopeMainView.myMeasurement;
                        break;
                }

                resultControlForMainResult.SetResultWidthTypeState(MeasurementViewBase.ResultAreaWidthType.Normal);
                Scope.ResultAreaSizeType oldSize = resultControlForMainResult.ResultHeightTypeState;
                resultControlForMainResult.SetResultHeightTypeState(Model.Data.ResultAreaSizeSelect);

                // The paired controls' height states are not set here, so only the fallback can
                // report a height-only change.
                isControlChange = (resultControlForMainResult.ResultHeightTypeState != oldSize);
            }

            if (resultControlForMainResult != this.CurrentMainResultControl)
            {
                isControlChange = true;
                this.CurrentMainResultControl = resultControlForMainResult;
                ScopeMainView.UpdateResultControl(resultControlForMainResult);
            }

            // In full screen the form's left slot is cleared rather than given the sub table, and
            // a switch back to a single table also passes null.
            if (resultControlForSubResult != this.CurrentSubResultControl)
            {
                isControlChange = true;
                this.CurrentSubResultControl = resultControlForSubResult;
                if (isFullScreen)
                {
                    ScopeMainView.UpdateLeftResultControl(null);
                }
                else
                {
                    ScopeMainView.UpdateLeftResultControl(resultControlForSubResult);
                }
            }

            return isControlChange;
        }

        /// <summary>
        /// Null, as for an absent sub control, is ignored. Colors, mask-test values, histogram
        /// units or marker units are refreshed by result type. For amplitude/time views, items from
        /// the height type's maximum display count up to Count - 1 are hidden. If that maximum were
        /// 8 and Count 32, items 8 to 31 would be hidden; none are hidden when the maximum reaches
        /// Count, and lower items are not re-shown here.
        /// </summary>
        private void SetupResultControl(MeasurementViewBase resultControl)
        {
            if (resultControl ==null)
            {
                return;
            }

            IChannelColorView channelResultControl = resultControl as IChannelColorView;
            if (channelResultControl != null)
            {
                Scope.UpdateChannelColorView(channelResultControl, Presenter.Model);
            }

            switch (resultControl.GetResultType())
            {
                case Scope.MeasurementType.MaskTest:
                case Scope.MeasurementType.AmplitudeTimeMaskTest:
                case Scope.MeasurementType.MaskTestAll:
                case Scope.MeasurementType.AmplitudeTimeMaskTestAll:
                    ScopeMainView.ChangeMaskTestControlValues();
                    break;
                case Scope.MeasurementType.Histogram:
                case Scope.MeasurementType.AmplitudeTimeHistogram:
                    ScopeMainView.UpdateHistogramAxisUnit();
                    break;
                case Scope.MeasurementType.Marker:
                    ScopeMainView.UpdateMarkerUnit();
                    break;
                default:
                    break;
            }

            MeasurementAmplitudeTimeBase amplitudeTimeView = resultControl as MeasurementAmplitudeTimeBase;
            if (amplitudeTimeView != null)
            {
                for (int i = amplitudeTimeView.ResultHeightTypeState.ToMaxNumberOfResultDisp(); i < amplitudeTimeView.Count; ++i)
                {
                    amplitudeTimeView.SetItemVisibled(i, false);
                }
            }
        }
        #endregion
    }
}
