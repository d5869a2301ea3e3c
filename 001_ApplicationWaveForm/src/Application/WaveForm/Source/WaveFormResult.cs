/*
 * Draws incoming waveform bitmaps into the picture box, routes the form's buttons to the
 * presenter, and keeps at most one setting dialog open through CurrentSettingDialog. Most handlers
 * first check Presenter.Model.Data.UIDisabled and do nothing while it is set. Mouse handling over
 * the waveform is a small state machine built on MarkerHistDragMode. MouseDown picks the marker,
 * histogram edge or mask alignment marker under the pointer. MouseMove sends new pixel positions
 * to the presenter while a mode is set, and MouseUp or MouseLeave clears it. SaveSettings and
 * OpenSettings write and restore the presenter's model through an AppMng file handle, and
 * OpenSettings first waits until no background tasks are running.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Windows.Forms;


    using static ApplicationWaveForm.Scope;

    internal partial class WaveFormResult : ScopeMainFormBase
    {
        /// <summary>
        /// Draws a bitmap into the waveform picture box, scaled to the box's current size, and can
        /// be called from any thread. On the drawing path the method disposes cloneBitmap after
        /// copying it, so the caller hands over a bitmap it must not use again.
        /// </summary>
        public void UpdatePictureBox(Bitmap cloneBitmap)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so the calling
                // thread does not wait for the UI; the bitmap travels with the queued call.
                BeginInvoke(new Action<Bitmap>(this.UpdatePictureBox), cloneBitmap);
                return;
            }

            // When the result display query returns 0, nothing is drawn and the LED message bar is
            // not invalidated either.
            if (AppMngWrapper.AmIfIsResultDisplay(false) == 0)
            {
                return;
            }

            if (cloneBitmap != null)
            {
                // A new bitmap of the box's size is drawn here, so the box shows a pre-scaled
                // image. For example, a 2000x500 source drawn into a 1000x250 box is shrunk once
                // with bicubic filtering.
                var current = new Bitmap(pictureBoxWaveForm.Width, pictureBoxWaveForm.Height);
                using (var g = Graphics.FromImage(current))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(cloneBitmap, 0, 0, pictureBoxWaveForm.Width, pictureBoxWaveForm.Height);
                }

                // The old image is disposed only after the box holds the new one, so the control
                // never references a disposed bitmap.
                var previous = pictureBoxWaveForm.Image;
                pictureBoxWaveForm.Image = current;
                if (previous != null)
                {
                    previous.Dispose();
                }
                cloneBitmap.Dispose();

                pictureBoxWaveForm.Invalidate();
            }

            // Runs even when cloneBitmap is null, so the LED message bar area is repainted on
            // every call that gets past the display check.
            Invalidate(LEDMessageBarRectangle);
        }

        /// <summary>
        /// Asks the presenter to toggle the screen size; ignored while the UI is disabled.
        /// </summary>
        private void pictureBoxMagnify_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateToggleScreenSize();
            }
        }

        /// <summary>
        /// Hides the open setting dialog, if any, and clears CurrentSettingDialog. Invoke is
        /// synchronous, so a caller on another thread gets control back only after the dialog is
        /// hidden.
        /// </summary>
        public void CloseAllSettingDialog()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(this.CloseAllSettingDialog));
                return;
            }

            // Captured before the field is cleared, so the result dialog check below still sees
            // which dialog was open.
            var previous = CurrentSettingDialog;

            if (CurrentSettingDialog != null)
            {
                // Hide rather than Close keeps the dialog instance, so the presenter can show the
                // same object again later.
                CurrentSettingDialog.Hide();
                CurrentSettingDialog = null;
            }

            // Closing the result dialog undoes the full-screen selection that OpenSettingDialog
            // makes when it opens that dialog.
            if (previous == this.Presenter.ResultDialog)
            {
                Presenter.UpdateScreenSizeSelect(ScreenSizeType.NormalScreen);
            }
        }

        /// <summary>
        /// Shows settingDialog as the single current dialog and returns whether it was opened. A
        /// null argument only closes the current dialog and returns true. For callers on other
        /// threads, Invoke runs the method on the UI thread and the boxed bool result is unboxed.
        /// </summary>
        public bool OpenSettingDialog(SettingDialogBase settingDialog)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<SettingDialogBase, bool>(this.OpenSettingDialog), settingDialog);
            }

            IntPtr Channel1Module;
            IntPtr Channel2Module;
            IntPtr Channel3Module;

            AppMngWrapper.AmIfGetActiveChannel(out Channel1Module, out Channel2Module, out Channel3Module);

            if (Presenter.Model.Data.Module != Channel3Module)
            {
                return false;
            }

            Point openPoint;
            if (Presenter.Model.Data.Module == Channel1Module)
            {
                openPoint = new Point(780, 0);
            }
            else if (Presenter.Model.Data.Module == Channel2Module)
            {
                openPoint = new Point(0, 0);
            }
            else
            {
                return false;
            }

            // Must run before CurrentSettingDialog is overwritten. It hides whatever that field
            // holds, and it restores normal screen size if that was the result dialog.
            CloseAllSettingDialog();

            CurrentSettingDialog = settingDialog;
            if (settingDialog == null)
            {
                return true;
            }

            // Only the result dialog switches the screen to full size; CloseAllSettingDialog
            // reverses this.
            if (settingDialog == this.Presenter.ResultDialog)
            {
                Presenter.UpdateScreenSizeSelect(ScreenSizeType.FullScreen);
            }

            // Keeps the dialog's right edge at or left of 1173. A 500-wide dialog at X 780 would
            // end at 1280, so X becomes 673.
            if ((openPoint.X + settingDialog.Width) > 1173)
            {
                openPoint.X = 1173 - settingDialog.Width;
            }

            settingDialog.Location = openPoint;
            // UpdateView runs before Show so the dialog appears with current model values. Then it
            // is raised above other windows and given keyboard focus.
            settingDialog.UpdateView();
            settingDialog.Show();
            Toolkit.SetWindowOnTop(settingDialog.Handle);
            Win32APIWrapper.SetFocus(settingDialog.Handle);

            return true;
        }

        /// <summary>
        /// Opens the setup dialog; if OpenSettingDialog refuses, focus goes back to this form
        /// instead.
        /// </summary>
        private void buttonSetup_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (!OpenSettingDialog(Presenter.SetupDialog))
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Same pattern as the setup button, with the measure dialog.
        /// </summary>
        private void buttonMeasure_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (!OpenSettingDialog(Presenter.MeasureDialog))
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Same pattern, with the amplitude dialog.
        /// </summary>
        private void buttonAmplitude_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (!OpenSettingDialog(Presenter.AmplitudeDialog))
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Same pattern, with the time dialog.
        /// </summary>
        private void buttonTime_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (!OpenSettingDialog(Presenter.TimeDialog))
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Flips the model's all-channel selection flag through the presenter.
        /// </summary>
        private void buttonAllSelect_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateAllSelect(!Presenter.Model.Data.AllSelect);
            }
        }

        /// <summary>
        /// Each channel button passes only its own channel letter, so the new on/off state is
        /// worked out in UpdateChannelEnableStatus.
        /// </summary>
        private void buttonChAOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateChannelEnableStatus(Channel.A);
            }
        }

        private void buttonChBOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateChannelEnableStatus(Channel.B);
            }
        }

        private void buttonChCOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateChannelEnableStatus(Channel.C);
            }
        }

        private void buttonChDOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateChannelEnableStatus(Channel.D);
            }
        }

        /// <summary>
        /// A start/stop toggle whose target depends on the mode. With pattern search on,
        /// JitterProcTaskRunning chooses between the select start and stop calls. Otherwise, with
        /// all channels selected the whole model's Running flag decides; with one channel, only
        /// that channel's Running flag decides.
        /// </summary>
        private void buttonSampling_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (Presenter.Model.Data.PatternSearchEnable)
                {
                    if (Presenter.Model.Data.JitterProcTaskRunning)
                    {
                        this.Presenter.StopMeasurementSelect();
                    }
                    else
                    {
                        this.Presenter.StartMeasurementSelect();
                    }
                }
                else
                {
                    if (Presenter.Model.Data.AllSelect)
                    {
                        if (this.Presenter.Model.Running)
                        {
                            this.Presenter.StopMeasurement(Channels.AllChannels);
                        }
                        else
                        {
                            this.Presenter.StartMeasurement(Channels.AllChannels);
                        }
                    }
                    else
                    {
                        // With channel B active and running, for example, only B's channel set is
                        // passed to StopMeasurement.
                        var activeChannel = Presenter.Model.Data.InnerActiveChannel;

                        if (this.Presenter.Model[activeChannel].Running)
                        {
                            this.Presenter.StopMeasurement(activeChannel.ToChannels());
                        }
                        else
                        {
                            this.Presenter.StartMeasurement(activeChannel.ToChannels());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The second argument is true only when the current layout is Tile; the Tile button below
        /// always passes false.
        /// </summary>
        private void buttonToggleOverlap_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateDisplayType(DisplayType.Overlap, Presenter.Model.Data.DisplayType == DisplayType.Tile);
            }
        }

        private void buttonToggleSingle_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateDisplayType(DisplayType.Single, Presenter.Model.Data.DisplayType == DisplayType.Tile);
            }
        }

        private void buttonToggleTile_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateDisplayType(DisplayType.Tile, false);
            }
        }

        /// <summary>
        /// Moving the form closes any open setting dialog, because the dialog's Location was fixed
        /// when it opened and is not updated afterwards.
        /// </summary>
        private void WaveFormResult_LocationChanged(object sender, EventArgs e)
        {
            this.CloseAllSettingDialog();
        }

        /// <summary>
        /// When this form is hidden, the open setting dialog is closed too, so it is not left
        /// showing on its own.
        /// </summary>
        private void WaveFormResult_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                this.CloseAllSettingDialog();
            }
        }

        /// <summary>
        /// Clears all channels or only the active channel, following the all-select flag.
        /// </summary>
        private void buttonClearDisplay_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (Presenter.Model.Data.AllSelect)
                {
                    this.ClearDisplay(Channels.AllChannels);
                }
                else
                {
                    this.ClearDisplay(Presenter.Model.Data.InnerActiveChannel);
                }
            }
        }

        /// <summary>
        /// Shared by several name labels. Each label's Tag must hold a boxed int, because the
        /// unboxing cast throws for null or for any other type.
        /// </summary>
        private void measuremetAmplitudeTime_labelName_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // The as cast yields null for a sender that is not a Control, and such a click is
                // ignored.
                var control = sender as Control;
                if (control != null)
                {
                    Presenter.UpdateToggleMeasureAreaMarker((int)control.Tag);
                }
            }
        }

        /// <summary>
        /// Runs on every pointer move over the waveform and does one of two jobs. While
        /// MarkerHistDragMode is set, it sends the new pointer coordinate to the presenter.
        /// Otherwise it picks the cursor shape that shows what a press at this point would grab.
        /// Unlike the click handlers, it does not check UIDisabled.
        /// </summary>
        private void pictureBoxWaveForm_MouseMove(object sender, MouseEventArgs e)
        {
            // With no histogram selected and nothing draggable enabled, the cursor is reset and no
            // drag or hover work is done.
            if (!Presenter.Model[Presenter.Model.Data.InnerActiveChannel].IsHistogramSelected)
            {
                if (!Presenter.Model.Data.MarkerEnabledX1 &&
                    !Presenter.Model.Data.MarkerEnabledX2 &&
                    !Presenter.Model.Data.MarkerEnabledY1 &&
                    !Presenter.Model.Data.MarkerEnabledY2 &&
                    !(Presenter.Model.Data.MaskAlignMarkersEnabled && Presenter.Model.Data.MaskAlignmentType == MaskAlignmentType.UserDefined))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            // Leaving the box's bounds ends any drag. The test is inclusive, so an X equal to
            // Width still counts as inside.
            if (e.X < 0 || e.X > pictureBoxWaveForm.Width || e.Y < 0 || e.Y > pictureBoxWaveForm.Height)
            {
                MarkerHistDragMode = MarkerHistDragModes.None;
            }

            // Plain marker and histogram cases forward the raw coordinate; the mask delta cases
            // forward a distance from the first mask marker instead.
            switch (MarkerHistDragMode)
            {
                case MarkerHistDragModes.MarkerX1:
                    Presenter.UpdateOperateMarkerX1Pixel(e.X);
                    break;
                case MarkerHistDragModes.MarkerX2:
                    Presenter.UpdateOperateMarkerX2Pixel(e.X);
                    break;
                case MarkerHistDragModes.MarkerY1:
                    Presenter.UpdateOperateMarkerY1Pixel(e.Y);
                    break;
                case MarkerHistDragModes.MarkerY2:
                    Presenter.UpdateOperateMarkerY2Pixel(e.Y);
                    break;
                case MarkerHistDragModes.MaskAlignMarkerX1:
                    Presenter.UpdateOperateMaskAlignmentMarkerX1Pixel(e.X);
                    break;
                case MarkerHistDragModes.MaskAlignMarkerXDelta:
                    // Converts the absolute pointer X into an offset from X1. With X1 at 200 and
                    // the pointer at 260, the delta becomes 60.
                    var slave1XPixel = e.X - Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel;
                    Presenter.UpdateOperateMaskAlignmentMarkerXDeltaPixel(slave1XPixel);
                    break;
                case MarkerHistDragModes.MaskAlignMarkerY1:
                    Presenter.UpdateOperateMaskAlignmentMarkerY1Pixel(e.Y);
                    break;
                case MarkerHistDragModes.MaskAlignMarkerYDelta:
                    var slave1YPixel = e.Y - Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel;
                    Presenter.UpdateOperateMaskAlignmentMarkerYDeltaPixel(slave1YPixel);
                    break;
                case MarkerHistDragModes.HistogramX1:
                    Presenter.UpdateOperateHistogramX1Pixel(e.X);
                    break;
                case MarkerHistDragModes.HistogramX2:
                    Presenter.UpdateOperateHistogramX2Pixel(e.X);
                    break;
                case MarkerHistDragModes.HistogramY1:
                    Presenter.UpdateOperateHistogramY1Pixel(e.Y);
                    break;
                case MarkerHistDragModes.HistogramY2:
                    Presenter.UpdateOperateHistogramY2Pixel(e.Y);
                    break;
                case MarkerHistDragModes.HistogramAll:
                    // Adding HistAllOffset turns the pointer position back into the box's far
                    // corner, as captured in MouseDown. With offset (50,50), a pointer at
                    // (160,110) sends corner (210,160) together with the starting width and
                    // height.
                    this.Presenter.UpdateOperateHistogramAllPixel(e.X + HistAllOffset.X, e.Y + HistAllOffset.Y, HistStartSize.Width, HistStartSize.Height);
                    break;
                // Hover checks run in the same order as MouseDown, so the cursor shown matches
                // what a press would grab. Each hit window is open and 5 pixels wide on each side:
                // a marker at 100 matches pointer X from 96 to 104.
                default:
                    if ((e.X > Presenter.Model.Data.OperateMarkerX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateMarkerX1Pixel + 5) && Presenter.Model.Data.MarkerEnabledX1)
                    {
                        this.Cursor = Cursors.SizeWE;
                        break;
                    }
                    if ((e.X > Presenter.Model.Data.OperateMarkerX2Pixel - 5) && (e.X < Presenter.Model.Data.OperateMarkerX2Pixel + 5) && Presenter.Model.Data.MarkerEnabledX2)
                    {
                        this.Cursor = Cursors.SizeWE;
                        break;
                    }
                    if ((e.Y > Presenter.Model.Data.OperateMarkerY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMarkerY1Pixel + 5) && Presenter.Model.Data.MarkerEnabledY1)
                    {
                        this.Cursor = Cursors.SizeNS;
                        break;
                    }
                    if ((e.Y > Presenter.Model.Data.OperateMarkerY2Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMarkerY2Pixel + 5) && Presenter.Model.Data.MarkerEnabledY2)
                    {
                        this.Cursor = Cursors.SizeNS;
                        break;
                    }

                    // A histogram edge matches only between the other two edges, in either order:
                    // with Y1 at 150 and Y2 at 50, a pointer Y of 80 is inside. A point inside the
                    // box on both axes shows the move cursor.
                    if (Presenter.Model[Presenter.Model.Data.InnerActiveChannel].IsHistogramSelected)
                    {
                        if ((e.X > Presenter.Model.Data.OperateHistogramX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateHistogramX1Pixel + 5))
                        {
                            if (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                                ((e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y > Presenter.Model.Data.OperateHistogramY2Pixel)))
                            {
                                this.Cursor = Cursors.SizeWE;
                                break;
                            }
                        }

                        if ((e.X > Presenter.Model.Data.OperateHistogramX2Pixel - 5) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel + 5))
                        {
                            if (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                                ((e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y > Presenter.Model.Data.OperateHistogramY2Pixel)))
                            {
                                this.Cursor = Cursors.SizeWE;
                                break;
                            }
                        }

                        if ((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateHistogramY1Pixel + 5))
                        {
                            if (((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                                ((e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X > Presenter.Model.Data.OperateHistogramX2Pixel)))
                            {
                                this.Cursor = Cursors.SizeNS;
                                break;
                            }
                        }

                        if ((e.Y > Presenter.Model.Data.OperateHistogramY2Pixel - 5) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel + 5))
                        {
                            if (((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                                ((e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X > Presenter.Model.Data.OperateHistogramX2Pixel)))
                            {
                                this.Cursor = Cursors.SizeNS;
                                break;
                            }
                        }

                        if ((((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel) && (Presenter.Model.Data.OperateHistogramX1Pixel < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                            ((e.X > Presenter.Model.Data.OperateHistogramX2Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (Presenter.Model.Data.OperateHistogramX2Pixel < Presenter.Model.Data.OperateHistogramX1Pixel))))
                        {
                            if (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel) && (Presenter.Model.Data.OperateHistogramY1Pixel < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                                ((e.Y > Presenter.Model.Data.OperateHistogramY2Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (Presenter.Model.Data.OperateHistogramY2Pixel < Presenter.Model.Data.OperateHistogramY1Pixel)))
                            {
                                this.Cursor = Cursors.SizeAll;
                                break;
                            }
                        }
                        // While a histogram is selected, its checks alone decide the cursor, and
                        // the mask alignment markers are not tested.
                        this.Cursor = Cursors.Default;
                        break;
                    }

                    // Mask alignment markers respond only when all four conditions hold: the
                    // measurement type is not Marker, mask test is on for the mask channel,
                    // alignment markers are enabled, and alignment is user-defined.
                    if (Presenter.Model.Data.MeasurementType != MeasurementType.Marker &&
                        Presenter.Model.Data[Presenter.Model.Data.InnerMaskChannel].MaskTestEnabled &&
                        Presenter.Model.Data.MaskAlignMarkersEnabled &&
                        Presenter.Model.Data.MaskAlignmentType == MaskAlignmentType.UserDefined)
                    {
                        // The second marker of each pair sits at the first plus its delta; X1 200
                        // and delta 60 put it at 260.
                        if ((e.X > Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + 5))
                        {
                            this.Cursor = Cursors.SizeWE;
                        }
                        else if ((e.X > Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerXDeltaPixel - 5) && 
                            (e.X < Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerXDeltaPixel + 5))
                        {
                            this.Cursor = Cursors.SizeWE;
                        }
                        else if ((e.Y > Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + 5))
                        {
                            this.Cursor = Cursors.SizeNS;
                        }
                        else if ((e.Y > Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerYDeltaPixel - 5) && 
                            (e.Y < Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerYDeltaPixel + 5))
                        {
                            this.Cursor = Cursors.SizeNS;
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                        }
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }
                    break;
            }

            System.Threading.Thread.Sleep(1);
        }

        /// <summary>
        /// Ends any drag when the pointer leaves the box, and resets a resize cursor left over from
        /// hovering.
        /// </summary>
        private void pictureBoxWaveForm_MouseLeave(object sender, EventArgs e)
        {
            if ((this.Cursor == Cursors.SizeNS) || (this.Cursor == Cursors.SizeWE) || (MarkerHistDragMode != MarkerHistDragModes.None))
            {
                MarkerHistDragMode = MarkerHistDragModes.None;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Chooses the drag mode from the item under the pointer, and the first match wins. The
        /// order is markers X1, X2, Y1, Y2; then, if a histogram is selected, its four edges and
        /// its interior; otherwise, the mask alignment markers. Where two items overlap, the
        /// earlier one in this order is dragged.
        /// </summary>
        private void pictureBoxWaveForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }

            if ((e.X > Presenter.Model.Data.OperateMarkerX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateMarkerX1Pixel + 5) && Presenter.Model.Data.MarkerEnabledX1)
            {
                MarkerHistDragMode = MarkerHistDragModes.MarkerX1;
                return;
            }

            if ((e.X > Presenter.Model.Data.OperateMarkerX2Pixel - 5) && (e.X < Presenter.Model.Data.OperateMarkerX2Pixel + 5) && Presenter.Model.Data.MarkerEnabledX2)
            {
                MarkerHistDragMode = MarkerHistDragModes.MarkerX2;
                return;
            }

            if ((e.Y > Presenter.Model.Data.OperateMarkerY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMarkerY1Pixel + 5) && Presenter.Model.Data.MarkerEnabledY1)
            {
                MarkerHistDragMode = MarkerHistDragModes.MarkerY1;
                return;
            }

            if ((e.Y > Presenter.Model.Data.OperateMarkerY2Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMarkerY2Pixel + 5) && Presenter.Model.Data.MarkerEnabledY2)
            {
                MarkerHistDragMode = MarkerHistDragModes.MarkerY2;
                return;
            }

            // The histogram branch and the mask alignment branch exclude each other, so mask
            // markers cannot be grabbed while a histogram is selected.
            if (Presenter.Model[Presenter.Model.Data.InnerActiveChannel].IsHistogramSelected)
            {

                if ((e.X > Presenter.Model.Data.OperateHistogramX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateHistogramX1Pixel + 5))
                {
                    if (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                        ((e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y > Presenter.Model.Data.OperateHistogramY2Pixel)))
                    {
                        MarkerHistDragMode = MarkerHistDragModes.HistogramX1;
                        return;
                    }
                }

                if ((e.X > Presenter.Model.Data.OperateHistogramX2Pixel - 5) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel + 5))
                {
                    if (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                        ((e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y > Presenter.Model.Data.OperateHistogramY2Pixel)))
                    {
                        MarkerHistDragMode = MarkerHistDragModes.HistogramX2;
                        return;
                    }
                }

                if ((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateHistogramY1Pixel + 5))
                {
                    if (((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                        ((e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X > Presenter.Model.Data.OperateHistogramX2Pixel)))
                    {
                        MarkerHistDragMode = MarkerHistDragModes.HistogramY1;
                        return;
                    }
                }

                if ((e.Y > Presenter.Model.Data.OperateHistogramY2Pixel - 5) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel + 5))
                {
                    if (((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                        ((e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X > Presenter.Model.Data.OperateHistogramX2Pixel)))
                    {
                        MarkerHistDragMode = MarkerHistDragModes.HistogramY2;
                        return;
                    }
                }

                // The interior test also requires the edge order to match the range being tested.
                // A point counts as inside for either ordering of X1/X2 and Y1/Y2, but never
                // inside a box of zero width or height.
                if ((((e.X > Presenter.Model.Data.OperateHistogramX1Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX2Pixel) && (Presenter.Model.Data.OperateHistogramX1Pixel < Presenter.Model.Data.OperateHistogramX2Pixel)) || 
                    ((e.X > Presenter.Model.Data.OperateHistogramX2Pixel) && (e.X < Presenter.Model.Data.OperateHistogramX1Pixel) && (Presenter.Model.Data.OperateHistogramX2Pixel < Presenter.Model.Data.OperateHistogramX1Pixel))) &&
                    (((e.Y > Presenter.Model.Data.OperateHistogramY1Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY2Pixel) && (Presenter.Model.Data.OperateHistogramY1Pixel < Presenter.Model.Data.OperateHistogramY2Pixel)) || 
                    ((e.Y > Presenter.Model.Data.OperateHistogramY2Pixel) && (e.Y < Presenter.Model.Data.OperateHistogramY1Pixel) && (Presenter.Model.Data.OperateHistogramY2Pixel < Presenter.Model.Data.OperateHistogramY1Pixel))))
                {
                    MarkerHistDragMode = MarkerHistDragModes.HistogramAll;
                    // Stores the far corner (the larger X and larger Y) minus the pointer, plus
                    // the box size, so MouseMove can rebuild the box as it moves. With X1 100, X2
                    // 200, Y1 50, Y2 150 and a press at (150,100), the offset is (50,50) and the
                    // size (100,100).
                    HistAllOffset = new Point(Math.Max(Presenter.Model.Data.OperateHistogramX1Pixel, Presenter.Model.Data.OperateHistogramX2Pixel), Math.Max(Presenter.Model.Data.OperateHistogramY1Pixel, Presenter.Model.Data.OperateHistogramY2Pixel));
                    HistAllOffset.X -= e.X;
                    HistAllOffset.Y -= e.Y;
                    HistStartSize = new Size(Math.Abs(Presenter.Model.Data.OperateHistogramX1Pixel - Presenter.Model.Data.OperateHistogramX2Pixel), Math.Abs(Presenter.Model.Data.OperateHistogramY1Pixel - Presenter.Model.Data.OperateHistogramY2Pixel));
                    return;
                }
            }
            else if (Presenter.Model.Data.MeasurementType != MeasurementType.Marker &&
                Presenter.Model.Data[Presenter.Model.Data.InnerMaskChannel].MaskTestEnabled &&
                Presenter.Model.Data.MaskAlignMarkersEnabled &&
                Presenter.Model.Data.MaskAlignmentType == MaskAlignmentType.UserDefined)
            {
                if ((e.X > Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel - 5) && (e.X < Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + 5))
                {
                    MarkerHistDragMode = MarkerHistDragModes.MaskAlignMarkerX1;
                    return;
                }

                if ((e.X > Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerXDeltaPixel - 5) && 
                    (e.X < Presenter.Model.Data.OperateMaskAlignmentMarkerX1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerXDeltaPixel + 5))
                {
                    MarkerHistDragMode = MarkerHistDragModes.MaskAlignMarkerXDelta;
                    return;
                }

                if ((e.Y > Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel - 5) && (e.Y < Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + 5))
                {
                    MarkerHistDragMode = MarkerHistDragModes.MaskAlignMarkerY1;
                    return;
                }

                if ((e.Y > Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerYDeltaPixel - 5) && 
                    (e.Y < Presenter.Model.Data.OperateMaskAlignmentMarkerY1Pixel + Presenter.Model.Data.OperateMaskAlignmentMarkerYDeltaPixel + 5))
                {
                    MarkerHistDragMode = MarkerHistDragModes.MaskAlignMarkerYDelta;
                }
            }
        }

        /// <summary>
        /// Ends any drag first, then lets ShowAdjustmentDialogByInput act on the released button.
        /// </summary>
        private void pictureBoxWaveForm_MouseUp(object sender, MouseEventArgs e)
        {
            MarkerHistDragMode = MarkerHistDragModes.None;
            ShowAdjustmentDialogByInput(e.Button);
        }

        /// <summary>
        /// With all channels selected, the scale runs synchronously between the AutoScale and
        /// Initialize lock states. Otherwise only the active channel is auto-scaled, as a task that
        /// is waited on until it completes.
        /// </summary>
        private void buttonAutoscale_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (Presenter.Model.Data.AllSelect)
                {
                    InvokeRequired_SetIntegratedLockState(Application_Mode.AutoScale);
                    Presenter.RunAutoScale(AutoScaleType.Full);
                    InvokeRequired_SetIntegratedLockState(Application_Mode.Initialize);
                }
                else
                {
                    Presenter.RunAutoScaleTask(Presenter.Model.Data.InnerActiveChannel.ToChannels(), AutoScaleType.Full, TaskWaitType.WaitCompleted, TaskCompleteType.None);
                }

                buttonAutoscale.Focus();
            }
        }

        /// <summary>
        /// The steps run in order: lock, show the processing dialog, run the calculation for the
        /// GUI channel type's channels, hide the dialog, unlock. The calculation is requested with
        /// WaitCompleted, so the dialog and the lock state bracket it.
        /// </summary>
        private void buttonRunCalculateAutoScale_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                InvokeRequired_SetIntegratedLockState(Application_Mode.AutoScale);

                ShowCalibrationDialog("Processing", "Now Processing...");

                var activeChannels = Presenter.Model.GetChannels(Presenter.Model.Data.ChannelTypeGUI);

                Presenter.RunAutoScaleSamplingCalculate(activeChannels, Presenter.Model.Data.ChannelTypeGUI, TaskWaitType.WaitCompleted);

                HideCalibrationDialog();

                InvokeRequired_SetIntegratedLockState(Application_Mode.Initialize);

                buttonRunCalculateAutoScale.Focus();
            }
        }

        /// <summary>
        /// Writes the serialized settings as three records. The first is the payload length as an
        /// 8-byte long, then the payload of that many bytes, then the sub type in one byte. Writing
        /// stops at the first error code, which is returned; AmNoErr means all three writes
        /// succeeded.
        /// </summary>
        private AppMngWrapper.AMReturnCodes SaveSettings(IntPtr hFile)
        {
            long size;
            byte subType;
            var bytes = ScopeSerialization.SettingSerialize(Presenter.Model, out size, out subType);

            var r = (AppMngWrapper.AMReturnCodes)AppMngWrapper.AmIfWriteFile(hFile, ref size, (uint)sizeof(long));
            if (r == AppMngWrapper.AMReturnCodes.AmNoErr)
            {
                r = (AppMngWrapper.AMReturnCodes)AppMngWrapper.AmIfWriteFile(hFile, bytes, (uint)size);
            }

            if (r == AppMngWrapper.AMReturnCodes.AmNoErr)
            {
                // Copied into an int for the by-ref write, of which only sizeof(byte), one byte,
                // is requested.
                int subType_int = subType;
                r = (AppMngWrapper.AMReturnCodes)AppMngWrapper.AmIfWriteFile(hFile, ref subType_int, sizeof(byte));
            }

            return r;
        }

        /// <summary>
        /// Loads settings from the file only when no background task is running for any channel.
        /// Under BackgroundTaskLock it fetches the tasks. If there are none, it stops and clears
        /// measurement and deserializes; otherwise it leaves the lock, waits for those tasks and
        /// tries again.
        /// </summary>
        private AppMngWrapper.AMReturnCodes OpenSettings(IntPtr hFile, string lpszFileName)
        {
            AppMngWrapper.AMReturnCodes r;
            while (true)
            {
                Task[] backgroundTask;

                lock (Presenter.BackgroundTaskLock)
                {
                    backgroundTask = Presenter.GetBackgroundTask(Channels.AllChannels, true);
                    if (backgroundTask.Length == 0)
                    {
                        Presenter.StopAndClearMeasurement(Channels.AllChannels);

                        try
                        {
                            // Initializing is reset in finally, so it is cleared even if
                            // deserializing throws. The flag from MakeFlag is disposed by its
                            // using block before that happens.
                            Presenter.Model.Data.Initializing = true;

                            using (Presenter.Model.Data.MeasurementDisabledManager.MakeFlag())
                            {
                                r = ScopeSerialization.SettingsDeserialize(hFile, lpszFileName, this.Presenter);
                                // Breaking out disposes the measurement-disabled flag, runs the
                                // finally block and releases the lock before the view refresh
                                // below.
                                break;
                            }
                        }
                        finally
                        {
                            Presenter.Model.Data.Initializing = false;
                        }
                    }
                }

                // Waits outside the lock, so the lock is not held while blocking; the loop then
                // reads the task list again under the lock.
                Task.WaitAll(backgroundTask);
            }

            // After loading, each view is refreshed from the new model in turn: the quick menu
            // buttons, this form, any open dialog and quick menu, and the twiddle label. Then the
            // graph and layout are reinitialised.
            this.UpdateViewQuickMenuButton();

            UpdateView();

            if (CurrentSettingDialog != null)
            {
                CurrentSettingDialog.UpdateView();
            }

            if (CurrentQuickMenu != null)
            {
                CurrentQuickMenu.UpdateView();
            }

            UpdateTwiddlePopupLabel();

            Presenter.InitialGraph(false);

            Presenter.LayoutPresenter.UpdateLayoutForInitialize();

            // With the jitter sampling option on and PeakJitter selected, all channels are only
            // redrawn; in every other case a measurement request is sent for all channels.
            if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter && (Presenter.Model.Data.SamplingModeUI == SamplingModeUI.PeakJitter))
            {
                ParamChanged_Redraw(Channels.AllChannels);
            }
            else
            {
                this.Presenter.DoMeasurementRequestWithWaitRemote(Channels.AllChannels);
            }

            return r;
        }
    }
}
