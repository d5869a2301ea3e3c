/*
 * Builds and maintains the main waveform result form for a four-channel scope view, reading every
 * state it shows from Presenter.Model. The constructor sets the update-stop flag first, prepares
 * images, the keyboard hook, per-channel eye bitmaps and label click wiring, then lifts the flag
 * so UpdateView runs once on a finished form. Most public refresh methods first move themselves
 * onto the UI thread with Invoke, except label updates, which are queued with BeginInvoke. File
 * open and save, clearing and redraw requests are forwarded to ScopeSerialization or the
 * presenter. Shutdown stops the receiver task, disposes the dialogs, removes the hook and
 * disconnects both firmware links.
 */
#pragma warning disable 0105
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using ApplicationWaveForm.Properties;

namespace ApplicationWaveForm
{
    internal partial class WaveFormResult : ScopeMainFormBase
    {
        //==============================================================================
        //
        //==============================================================================
        private void UpdateViewChannelButton( Scope.Channel channel )
        {
            // Picks the on/off button and the sampling status picture for the channel; any value
            // outside A to D falls back to the B controls, so both locals are always assigned
            // before use.
            BertWaveChButton button;
            PictureBox pictureButton;
            switch( channel ) {
            case Scope.Channel.A:
                button        = this.buttonChAOnOff;
                pictureButton = this.pictureSamplingStatusChA;
                break;
            case Scope.Channel.B:
                button        = this.buttonChBOnOff;
                pictureButton = this.pictureSamplingStatusChB;
                break;
            case Scope.Channel.C:
                button        = this.buttonChCOnOff;
                pictureButton = this.pictureSamplingStatusChC;
                break;
            case Scope.Channel.D:
                button        = this.buttonChDOnOff;
                pictureButton = this.pictureSamplingStatusChD;
                break;
            default:
                button        = this.buttonChBOnOff;
                pictureButton = this.pictureSamplingStatusChB;
                break;
            }

            // channel exist ?
            if( this.Presenter.Model.Data[channel].Exist ) {

                // set button state
                pictureButton.Image = (this.Presenter.Model[channel].Running ?
                                       Resources.Run : Resources.Hold);

                // enabled button
                bool enabled = this.Presenter.Model.Data[channel].Enabled;
                // The enabled flag feeds both the button text and the background image, which is
                // the channel's waveform color image or its gray variant.
                button.Text  = this.Presenter.CreateChannelButtonText( enabled, channel );
                button.BackgroundImage = (enabled ?
                    this.Presenter.Model[channel].CurrentWaveformColor.GetButtonImage() :
                    this.Presenter.Model[channel].CurrentWaveformColor.GetButtonImage( Scope.ColorID.Gray ));

                // Advanced jitter and channel math override the color image chosen above: with
                // channel math on, channel A gets the math button image and every other channel
                // the disabled image; with only advanced jitter running, every channel gets the
                // disabled image.
                if( this.Presenter.Model.Data.AdvancedJitterRunning || this.Presenter.Model.Data.ChannelMathEnabled ) {
                    button.BackgroundImage = 
                        (this.Presenter.Model.Data.ChannelMathEnabled && channel == Scope.Channel.A ?
                         this.Presenter.Model[channel].CurrentWaveformColor.GetChannelMathButtonImage() :
                         Scope.DisableButtonImage);
                }
                // Clicks are accepted only when neither mode is active, the same condition that
                // forces the override images above, so the picture and the clickability agree.
                button.Enabled = !this.Presenter.Model.Data.AdvancedJitterRunning &&
                                 !this.Presenter.Model.Data.ChannelMathEnabled;

    			// Only the active channel gets the outline color, and Color.Empty clears it on the
    			// others; Invalidate then repaints, since LineColor and the image may change
    			// without any layout change.
    			button.LineColor = ( channel == this.Presenter.Model.Active.Channel ?
                                     Scope.ActiveColor : Color.Empty );
                button.Invalidate();

            }
            else {
                // A missing channel loses both its button and its status picture; this method
                // never shows them again, even if Exist later becomes true.
                pictureButton.Hide();
                button.Hide();
            }
        }

        //==============================================================================
        //
        //==============================================================================
        public void UpdateViewQuickMenuButton()
        {
            // Re-runs the method on the UI thread and returns, because every control property
            // below belongs to the thread that created the form.
            if( this.InvokeRequired ) {
                this.Invoke( new Action( UpdateViewQuickMenuButton ) );
                return;
            }

            // Pattern search turns off scale/offset, histogram, marker display and the overlap
            // toggle below; the graph button follows its own jitter rules.
            Scope.SamplingModeUI uiMode = this.Presenter.Model.Data.SamplingModeUI;

            // scale offset
            bool enableScaleOffset =
                (uiMode != Scope.SamplingModeUI.PatternSearch);

            // graph
            bool enableGraph = false;
            // The graph is offered only when the jitter sampling mode is set, and then only if the
            // active channel can compute a jitter histogram or pattern search is on; otherwise
            // enableGraph stays false. Example: jitter mode set, histogram not computable, pattern
            // search on gives true.
            if( this.Presenter.Model.Data.IsSettingSamplingModeJitter() ) {
                enableGraph |= 
                    this.Presenter.Model.Active.CanCalculateJitterHistogram ||
                    this.Presenter.Model.Data.PatternSearchEnable;
            }

            // histogram
            bool enableHistogram =
                (uiMode != Scope.SamplingModeUI.PatternSearch);

            // marker display
            bool enableMarkerDisplay =
                (uiMode != Scope.SamplingModeUI.PatternSearch);

            // toggle overlap
            bool enableToggleOverlap =
                (uiMode != Scope.SamplingModeUI.PatternSearch) &&
                (!this.Presenter.Model.Data.SingleChannelEnabled);

            // enable/disable
            buttonScaleOffset.Enabled = enableScaleOffset;
            buttonGraph.Enabled       = enableGraph;
            buttonHistogram.Enabled   = enableHistogram;
            buttonMarkerDisplay.Enabled = enableMarkerDisplay;
            buttonToggleOverlap.Enabled = enableToggleOverlap;

            // set overlap/single/tile
            buttonToggleOverlap.Checked = false;            
            buttonToggleSingle.Checked = false;
            buttonToggleTile.Checked = false;
            // All three toggles were cleared just above, so after this switch exactly one is
            // checked for Overlap, Single or Tile, and none for any other DisplayType.
            switch( this.Presenter.Model.Data.DisplayType ) {
            case Scope.DisplayType.Overlap:
                buttonToggleOverlap.Checked = true;
                break;
            case Scope.DisplayType.Single:
                buttonToggleSingle.Checked = true;
                break;
            case Scope.DisplayType.Tile:
                buttonToggleTile.Checked = true;
                break;
            }

            // close quick menu
            if( !enableScaleOffset &&
                (this.CurrentQuickMenu == this.Presenter.ScaleOffsetDialog) ) {
                // A quick menu whose button was just disabled is closed, so no dialog stays open
                // for a feature the current mode no longer allows; each check compares the open
                // menu against the presenter's own dialog instance.
                this.CloseAllQuickMenu();
            }
            // The graph dialog closes whenever enableGraph is false, which includes every mode
            // without the jitter setting, not only pattern search.
            if( !enableGraph &&
                (this.CurrentQuickMenu == this.Presenter.GraphDialog) ) {
                this.CloseAllQuickMenu();
            }
            if( !enableHistogram &&
                (this.CurrentQuickMenu == this.Presenter.HistogramDialog) ) {
                this.CloseAllQuickMenu();
            }
            if( !enableMarkerDisplay &&
                (this.CurrentQuickMenu == this.Presenter.MarkerDialog) ) {
                this.CloseAllQuickMenu();
            }
        }

        //==============================================================================
        //
        //==============================================================================
        internal double gblSampleIndex = 1;
        internal int CEYEFTWCNTValue = 1;
        private int[,] PixelDBBufferReadFromBitamp = new int[665, 497];
        
        /// <summary>
        /// Sets the integrated lock state through AppMngWrapper on the UI thread; from another
        /// thread it calls itself again synchronously through Invoke and unboxes the int, so
        /// callers on any thread get the native return value.
        /// </summary>
        public int InvokeRequired_SetIntegratedLockState( int bLock )
        {
            if( this.InvokeRequired ) {
                return (int)this.Invoke(
                    new Func<int,int>( this.InvokeRequired_SetIntegratedLockState ),
                    new object[]{ bLock } );
            }
            return AppMngWrapper.AmIfSetIntegratedLockState( bLock );
        }

        private double _MarkerAcceleration = 1;
        private Stopwatch TwiddleInterval = new Stopwatch();

        //==============================================================================
        //
        //==============================================================================
        internal WaveFormResult( IntPtr hParent, ScopePresenter presenter )
        {
            InitializeComponent();
            this.Presenter = presenter;
            // Updates are blocked from the first moment so that setup steps below cannot run
            // UpdateView on a half-built form; RestartUpdateView at the end lifts the block.
            this.StopUpdateView();

            // make the background of the area switch button transparent
            Bitmap switchImage = new Bitmap( buttonSwitchResultArea.Image );
            // The top-left pixel's color is taken as the background and made transparent on a
            // working copy; a clone of that copy is assigned and the copy disposed, so the button
            // keeps its own bitmap.
            switchImage.MakeTransparent( switchImage.GetPixel( 0, 0 ) );
            buttonSwitchResultArea.Image = (Image)switchImage.Clone();
            switchImage.Dispose();

            this.MouseWheel += new MouseEventHandler( WaveFormResult_MouseWheel );

            // keyboard hook
            hook = new LocalWindowsHook( Win32APIWrapper.HookType.WH_KEYBOARD, new Win32APIWrapper.HookProc( HookProc ) );
            // Installed here and removed in Shutdown, which uninstalls it only while IsInstalled
            // is true.
            hook.Install();

            // Setting dialog, quick menu and result controls start empty; later methods test these
            // fields, and CurrentWaveFormControl is the area GetCenterLocation centers dialogs
            // over.
            this.ParentHandle             = hParent;
            this.CurrentSettingDialog     = null;
            this.CurrentQuickMenu         = null;
            this.CurrentWaveFormControl   = this.pictureBoxWaveForm;
            this.CurrentLeftResultControl = null;
            this.CurrentResultControl     = null;

            // button text
            if( this.Presenter.Model.Data[Scope.Channel.A].IsOptical || this.Presenter.Model.Data[Scope.Channel.B].IsOptical ) {
                // The O/E label is used when channel A or B is optical; channels C and D are not
                // checked here.
                buttonAmplitude.Text = "Amplitude\nO/E";
            } else {
                buttonAmplitude.Text = "Amplitude";
            }
            if( this.Presenter.Model.Data.IsSelectCRUTracking() ) {
                // The CRU suffix appears only while CRU tracking is selected when the form is
                // built; this text is not refreshed elsewhere in this file.
                buttonTime.Text = "Time\nCRU";
            } else {
                buttonTime.Text = "Time";
            }

            // button image
            buttonAmplitude.BackgroundImage = Scope.DialogButtonImage;
            buttonSetup.BackgroundImage     = Scope.DialogButtonImage;
            buttonMeasure.BackgroundImage   = Scope.DialogButtonImage;
            buttonTime.BackgroundImage      = Scope.DialogButtonImage;
            // The All-select button gets up, down and disabled images drawn at its own size.
            buttonAllSelect.EnabledButtonUpImage   = ScopeDrawing.DrawEnableButtonUpImage( buttonAllSelect.Size );
            buttonAllSelect.EnabledButtonDownImage = ScopeDrawing.DrawEnableButtonDownImage( buttonAllSelect.Size );
            buttonAllSelect.DisabledButtonUpImage  = ScopeDrawing.DrawDisableButtonImage( buttonAllSelect.Size );

            // single channel
            if( this.Presenter.Model.Data.SingleChannelEnabled ) {
                // With single channel on, the channel target controls and the overlap toggle are
                // removed; the single and tile toggles are removed too unless the jitter sampling
                // mode option is set, in which case they stay for jitter use.
                buttonAllSelect.Hide();
                labelControlTarget.Hide();
                buttonToggleOverlap.Enabled = false;
                buttonToggleOverlap.Hide();
                if( !ScopeOptionManager.Instance.IsSettingSamplingModeJitter ) {
                    buttonToggleSingle.Enabled = false;
                    buttonToggleTile.Enabled = false;
                    buttonToggleSingle.Hide();
                    buttonToggleTile.Hide();
                }
            }

            JitterFormResult();

            // grid template
            using( Graphics graphics = Graphics.FromImage( this.Presenter.Model.Data.TemplateGridBitmap ) ) {
                // The grid is drawn once into the shared template at the sampling data size; each
                // channel's eye bitmaps below start as clones of it.
                DrawOnlyGrid( graphics, Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height );
            }
            this.Presenter.Model.Data.TransparentBitmap.MakeTransparent( Color.Black );

            foreach( Scope.Channel channel in Scope.ChannelArray ) {
                // Each channel gets its own clone of the template, marked with the text None when
                // the channel does not exist, and that clone is cloned again for the equalizer on
                // and off bitmaps.
                Bitmap bitmap = (Bitmap)this.Presenter.Model.Data.TemplateGridBitmap.Clone();
                if( !this.Presenter.Model.Data[channel].Exist ) {
                    ScopeDrawing.DrawStringBackgroundImage( bitmap, "None" );
                }
                // Both eye bitmaps are replaced while holding ResultEyeBitmapLock, the lock object
                // the result model exposes for these bitmaps.
                lock( this.Presenter.Model.Result.ResultEyeBitmapLock ) {
                    this.Presenter.Model.Result[channel].ResultEyeBitmap[Scope.ReferenceEqualizer.On]  = (Bitmap)bitmap.Clone();
                    this.Presenter.Model.Result[channel].ResultEyeBitmap[Scope.ReferenceEqualizer.Off] = (Bitmap)bitmap.Clone();
                }
            }

            // The auto-calc button and its picture are shown only when the sampling auto-calc mode
            // applies.
            if( !presenter.Model.Data.IsSamplingAutoCalc() ) {
                buttonRunCalculateAutoScale.Visible = false;
                pictureRunCalculateAutoscale.Visible = false;
            }

            myMeasurementMaskTestAll.HideChannelLabels( this.Presenter.Model.Data );
            myMeasurementMaskTestAllHalf.HideChannelLabels( this.Presenter.Model.Data );
            myMeasurementAmplitudeTimeMaskTestAll.HideChannelLabels( this.Presenter.Model.Data );

            // marker labels of missing channels
            foreach( Scope.Channel channel in Scope.ChannelArray ) {
                // Missing channels also lose their unit, Y1, Y2 and delta labels in the marker
                // readout.
                if( !this.Presenter.Model.Data[channel].Exist ) {
                    myMeasurementMarker.ChannelUnits[channel].Hide();
                    myMeasurementMarker.ChannelY1Values[channel].Hide();
                    myMeasurementMarker.ChannelY2Values[channel].Hide();
                    myMeasurementMarker.ChannelYDeltaValues[channel].Hide();
                }
            }

            // name label click
            foreach( MeasurementAmplitudeTimeBase resultCtrl in new MeasurementAmplitudeTimeBase[] {
                        myMeasurementAmplitudeTime,
                        myMeasurementAmplitudeTimeMask,
                        myMeasurementAmplitudeTimeMaskTestAll,
                        myMeasurementAmplitudeTimeHistogram,
                        myMeasurementAmplitudeTimeFor32Items } ) {
                // Name labels and icon labels are numbered separately from zero in enumeration
                // order, and the number goes into Tag, so the shared click handler can read the
                // item index from the sender. The lambda captures this counter, so it has to be
                // reset before the second pass.
                int index = 0;
                resultCtrl.ForEachName( name =>
                {
                    name.Tag = index++;
                    name.Click += new EventHandler( measuremetAmplitudeTime_labelName_Click );
                } );
                index = 0;
                resultCtrl.ForEachIconLabel( control =>
                {
                    control.Tag = index++;
                    control.Click += new EventHandler( measuremetAmplitudeTime_labelName_Click );
                } );
            }

            // wait message
            this.LEDMessageBarRectangle = new Rectangle( 0, 0, this.Width, 22 );
            // The wait timer fires once per start, 500 ms later (AutoReset false), and repaints
            // only the 22-pixel message strip across the top of the form, and only if the wait
            // state is still running. With no SynchronizingObject set, Elapsed runs on a
            // thread-pool thread.
            this.ShowWaitTimer = new System.Timers.Timer() { Interval = 500, AutoReset = false };
            this.ShowWaitTimer.Elapsed += ( sender, e ) =>
            {
                if( this.Presenter.Model.Data.WaitStateString.IsRunning ) {
                    this.Invalidate( this.LEDMessageBarRectangle );
                }
            };

            // These five pictures are the set UpdateViewChannelPictColor recolors and raises, or
            // sends behind their buttons.
            this.ChannelPicts = new List<PictureBox>() {
                pictureAllSelect,
                pictureAutoScale,
                pictureClear,
                pictureSampling,
                pictureRunCalculateAutoscale
            };

            // Clears the block set at the start and runs the first UpdateView now that all
            // controls are prepared.
            this.RestartUpdateView();
        }

        //==============================================================================
        //
        //==============================================================================
        internal void Shutdown()
        {
            // Measurement selection stops first; the receiver task is then cancelled and waited
            // on, and its token source is disposed only after the task has finished with it.
            this.Presenter.StopMeasurementSelect();
            this.Presenter.RequestReceiverTokenSource.Cancel();
            this.Presenter.RequestReceiverTask.Wait();
            this.Presenter.RequestReceiverTokenSource.Dispose();
            // The jitter graph is stopped only when the jitter sampling mode option is set.
            if( ScopeOptionManager.Instance.IsSettingSamplingModeJitter ) {
                this.Presenter.StopJitterGraph();
            }

            ScopePixelDBLogger logger = ScopePixelDBLogger.Instance;
            if( logger != null ) {
                logger.Dispose();
            }

            // The window info is read, its title cleared and written back through the property;
            // the unmanaged block behind MainViewInfoPointer is then freed with FreeHGlobal, so it
            // must not be touched after Shutdown.
            AppMngWrapper.AEWINDOWINFO info = this.Presenter.Model.Data.MainViewInfo;
            info.szTitle = "";
            this.Presenter.Model.Data.MainViewInfo = info;
            Marshal.FreeHGlobal( this.Presenter.Model.Data.MainViewInfoPointer );

            // dialogs
            this.Presenter.SetupDialog.Dispose();
            // Each presenter dialog is disposed in turn; the two adjustment dialogs and the
            // calibration dialog are null-checked, the calibration one being created only by
            // ShowCalibrationDialog.
            this.Presenter.MeasureDialog.Dispose();
            this.Presenter.AmplitudeDialog.Dispose();
            this.Presenter.TimeDialog.Dispose();
            this.Presenter.ResultDialog.Dispose();
            this.Presenter.MeasureSetupAmplitudeTimeDialog.Dispose();
            this.Presenter.MeasureSetupPAM4Dialog.Dispose();
            this.Presenter.MeasureSetupJitterDialog.Dispose();
            this.Presenter.ColorSettingDialog.Dispose();
            this.Presenter.MarkerDialog.Dispose();
            this.Presenter.HistogramDialog.Dispose();
            this.Presenter.ScaleOffsetDialog.Dispose();
            this.Presenter.GraphDialog.Dispose();
            if( this.Presenter.AdjustmentDialog != null ) {
                this.Presenter.AdjustmentDialog.Dispose();
            }
            if( this.Presenter.AdjustmentDialog60G != null ) {
                this.Presenter.AdjustmentDialog60G.Dispose();
            }
            if( this.CalRunningDialog != null ) {
                this.CalRunningDialog.Dispose();
            }
            this.Presenter.TwiddlePopupDialog.Dispose();

            if( hook.IsInstalled ) {
                hook.Uninstall();
            }

            // Both firmware connections are disconnected last, after the receiver task, dialogs
            // and hook are gone.
            this.Presenter.Model.Data.Firmware.Disconnect();
            this.Presenter.Model.Data.ExternalCRUFirmware.Disconnect();
        }

        //==============================================================================
        //
        //==============================================================================
        public void StopUpdateView()
        {
            // Only raises the flag; UpdateView returns at once while it is set.
            IsStopUpdateView = true;
        }

        public void RestartUpdateView()
        {
            // Refreshes only when the view was stopped, so repeated calls cause no extra refresh.
            if( IsStopUpdateView ) {
                IsStopUpdateView = false;
                this.UpdateView();
            }
        }

        public void UpdateView()
        {
            // stop update view
            if( IsStopUpdateView ) {
                // The stop flag is checked before the thread check, so a stopped view never blocks
                // a worker thread on Invoke.
                return;
            }

            // called from GUI
            if( this.InvokeRequired ) {
                this.Invoke( new Action( this.UpdateView ) );
                return;
            }

            // Run/Hold and enabled come from one of three sources: pattern search uses the
            // advanced jitter state and whether any input is enabled; All selection uses the
            // model-wide running state; otherwise the inner active channel's own state. Example:
            // All off, channel C active, running but disabled, gives a checked Run button that
            // cannot be clicked.
            Scope.Channel active = this.Presenter.Model.Data.InnerActiveChannel;
            bool running;
            bool enabled;
            if( this.Presenter.Model.Data.PatternSearchEnable ) { // PatternSearch
                running = this.Presenter.Model.Data.AdvancedJitterRunning;
                enabled = this.Presenter.Model.Data.AnyInputsEnabled;
            } else if( this.Presenter.Model.Data.AllSelect ) { // All != 0
                running = this.Presenter.Model.Running;
                enabled = this.Presenter.Model.Data.AnyInputsEnabled;
            } else { // All == 0
                running = this.Presenter.Model[active].Running;
                enabled = this.Presenter.Model.Data[active].Enabled;
            }

            // Samplingボタンの状態を新状態に変更
            buttonSampling.TextLine2 = (running ? "Run" : "Hold");
            buttonSampling.Checked = running;
            buttonSampling.Enabled = enabled;

            // オートスケールボタンの選択可否
            bool isAutoScaleEnabled = !this.Presenter.Model.Data.PatternSearchEnable &&
                                      !this.Presenter.Model.Data.IsAppTriggerChanging &&
                                      !this.Presenter.Model.Data[active].MultiAutoScaleRunning;
            // Auto scale is blocked during pattern search, while the app trigger is changing, and
            // while multi auto scale runs on the active channel.
            buttonAutoscale.Enabled = isAutoScaleEnabled;
            buttonClearDisplay.Enabled = !this.Presenter.Model.Data.PatternSearchEnable;

            // オートスケールACALボタンの選択可否
            buttonRunCalculateAutoScale.Enabled = !this.Presenter.Model.Data.PatternSearchEnable && !this.Presenter.Model.Data.ChannelMathEnabled;

            // Channel A/B/C/D
            UpdateViewChannelButton();

            // All選択ボタンの状態を新状態に変更
            buttonAllSelect.Text = ( this.Presenter.Model.Data.AllSelect ? "All" : "Single" );
            // All/Single switching is locked during pattern search and channel math.
            buttonAllSelect.Enabled = !( this.Presenter.Model.Data.PatternSearchEnable || this.Presenter.Model.Data.ChannelMathEnabled );

            // All選択で必要な各チャネル状態表示ボタンの状態を新状態に変更
            UpdateViewChannelPictColor();
        }

        //==============================================================================
        //
        //==============================================================================
        private List<PictureBox> ChannelPicts { get; set; }
        /// <summary>
        /// With All off, each picture gets the active channel's color, or the disabled image when
        /// that channel is disabled, and is raised in front of its button; with All on it is sent
        /// behind. The images are drawn anew on every call.
        /// </summary>
        private void UpdateViewChannelPictColor()
        {
            // single 時の点灯状態を表示
            bool useBackground = !this.Presenter.Model.Data.AllSelect;
            foreach( var item in this.ChannelPicts ) {
                if( useBackground ) {
                    item.BackgroundImage =
                        (this.Presenter.Model.Data.Active.Enabled ?
                         ScopeDrawing.DrawChannelButtonImage( item.Size, this.Presenter.Model.Active.CurrentWaveformColor.GetBaseColor() ) :
                         ScopeDrawing.DrawDisableButtonImage( item.Size ));
                    item.BringToFront();
                } else {
                    item.SendToBack();
                }
            }
        }

        //==============================================================================
        //
        //==============================================================================
        public void UpdateViewControlRelateChannelColor()
        {
            // Moves to the UI thread, since every step below touches controls.
            if( this.InvokeRequired ) {
                this.Invoke( new Action( this.UpdateViewControlRelateChannelColor ) );
                return;
            }

            //---------------------------
            // ChannelButton
            this.UpdateViewChannelButton();
            // Channel buttons and selection pictures are refreshed first, then the result control,
            // setting dialog and quick menu, and finally the twiddle label.
            this.UpdateViewChannelPictColor();

            //---------------------------
            // alert
            var alert = this.CurrentResultControl as IChannelColorView;
            // Only a result control implementing IChannelColorView is recolored; any other type,
            // or none, is skipped.
            if( alert != null ) {
                Scope.UpdateChannelColorView( alert, this.Presenter.Model );
            }

            //---------------------------
            // setting dialog
            if( this.CurrentSettingDialog != null ) {
                // An open setting dialog is fully refreshed rather than recolored through the
                // interface.
                this.CurrentSettingDialog.UpdateView();
            }

            //---------------------------
            // quick menu
            var menu  = this.CurrentQuickMenu as IChannelColorView;
            if( menu != null ) {
                Scope.UpdateChannelColorView( menu, this.Presenter.Model );
            }

            // Twiddle
            UpdateTwiddlePopupLabel();
        }

        //==============================================================================
        //
        //==============================================================================
        private CalRunning CalRunningDialog { get; set; }

        public void ShowCalibrationDialog( string title, string message )
        {
            // create CalRunning
            if( this.CalRunningDialog == null ) {
                // The calibration dialog is created once, reparented to the host window handle,
                // and reused by later calls; HideCalibrationDialog only hides it and Shutdown
                // disposes it.
                this.CalRunningDialog = new CalRunning();
                Win32APIWrapper.SetParent( this.CalRunningDialog.Handle, this.ParentHandle );
            }
            this.CalRunningDialog.Text = title;
            this.CalRunningDialog.labelMessage.Text = message;
            // Position is recomputed on every call over the current waveform control, then the
            // dialog is forced on top and given focus before being shown.
            this.CalRunningDialog.Location = GetCenterLocation( this.CalRunningDialog );
            Toolkit.SetWindowOnTop( this.CalRunningDialog.Handle );
            Win32APIWrapper.SetFocus( this.CalRunningDialog.Handle );
            this.CalRunningDialog.Show();
        }

        public void HideCalibrationDialog()
        {
            if( this.CalRunningDialog != null ) {
                this.CalRunningDialog.Hide();
            }
        }

        //==============================================================================
        //  MessageBox
        //==============================================================================
        public AppMngWrapper.MessageBoxResult ShowMessageBox(
                                                 string text,
                                                 string title,
                                                 AppMngWrapper.MessageBoxTypes buttonType)
        {
            // The native message box is owned by this form's handle, and its raw return code is
            // cast straight to MessageBoxResult.
            AppMngWrapper.MessageBoxResult result =
                (AppMngWrapper.MessageBoxResult)AppMngWrapper.AmIfMessageBox(
                                                this.Handle, text, title, (uint)buttonType);
            return  result;
        }

        //==============================================================================
        //  File
        //==============================================================================
        internal void FileOpenPrep()
        {
            ScopeSerialization.FileOpenPrep( this.Presenter );
        }

        internal void FileOpenFinish()
        {
            ScopeSerialization.FileOpenFinish( this.Presenter );
        }

        internal int FileOpen( IntPtr hFile, string lpszFileName, ref CS_AEFILEDATATYPEINFO pFileDataType )
        {
            // From a non-UI thread the call is re-run synchronously through Invoke with the
            // arguments in an object array, and the boxed result is cast back to int.
            if( this.InvokeRequired ) {
                FileOpenDelegate openDelegate = new FileOpenDelegate( this.FileOpen );
                return (int)this.Invoke( openDelegate, new object[]{ hFile, lpszFileName, pFileDataType } );
            }
            // The data type info is not consulted on open; OpenSettings works from the handle and
            // file name alone.
            return (int)OpenSettings( hFile, lpszFileName );
        }

        internal int FileSave( IntPtr hFile, string lpszFileName, ref CS_AEFILEDATATYPEINFO pFileDataType )
        {
            if( this.InvokeRequired ) {
                FileSaveDelegate saveDelegate = new FileSaveDelegate( this.FileSave );
                return (int)this.Invoke( saveDelegate, new object[]{ hFile, lpszFileName, pFileDataType } );
            }

            // Starts as command-failed, which is what comes back for any data type ID the branches
            // below do not handle.
            AppMngWrapper.AMReturnCodes result = AppMngWrapper.AMReturnCodes.AM_ERR_COMMAND_FAILED;

            // not connected
            if( !this.Presenter.Model.Data.Firmware.Connected &&
                !this.Presenter.Model.Data.ExternalCRUFirmware.Connection.Connected ) {
                // With neither firmware link connected nothing is written and 0 is returned
                // directly.
                return 0;
            }

            // IDs 40001 and 40002 save settings; 40003 saves results, with the binary flag winning
            // over CSV and text used when neither is set. Example: binary and CSV flags both
            // nonzero gives Binary.
            if( pFileDataType.dwDataTypeID == 40001 || pFileDataType.dwDataTypeID == 40002 ) {
                // settings
                result = SaveSettings( hFile );
            } else if( pFileDataType.dwDataTypeID == 40003 ) {
                // result
                Scope.ResultFileFormat format;
                if( pFileDataType.bBinaryFileType != 0 ) {
                    format = Scope.ResultFileFormat.Binary;
                } else if( pFileDataType.bCSVFileType != 0 ) {
                    format = Scope.ResultFileFormat.CSV;
                } else {
                    format = Scope.ResultFileFormat.Text;
                }
                result = SaveResult( hFile, format );
                // In Jitter or PatternSearch UI mode with the jitter option set, the jitter save
                // runs after SaveResult and its code replaces SaveResult's, so only the jitter
                // outcome is returned.
                if( ScopeOptionManager.Instance.IsSettingSamplingModeJitter ) {
                    if( this.Presenter.Model.Data.SamplingModeUI == Scope.SamplingModeUI.Jitter ||
                        this.Presenter.Model.Data.SamplingModeUI == Scope.SamplingModeUI.PatternSearch ) {
                        result = this.Presenter.SaveJitterResult( hFile, format );
                    }
                }
            }
            return (int)result;
        }

        //==============================================================================
        //
        //==============================================================================
        private bool InterceptTabs
        {
            // Reports tabs as intercepted whenever any twiddle parameter is selected.
            get
            {
                // here put conditions when tabs are not allowed
                return 
                    ( this.Presenter.Model.Data.TwiddlePopupSelect != Scope.TwiddleParameters.None );
            }
        }

        //==============================================================================
        //
        //==============================================================================
        internal bool TabKeyPressed( bool ShiftKey )
        {
            // Always reports the tab key as not handled, whatever the shift state.
            return false;
        }

        //==============================================================================
        //
        //==============================================================================
        private System.Timers.Timer ShowWaitTimer { get; set; }
        public Rectangle LEDMessageBarRectangle { get; private set; }

        //==============================================================================
        //
        //==============================================================================
        internal void UpdateTwiddlePopupLabel()
        {
            // Moves to the UI thread before reading the quick menu and writing the label.
            if( this.InvokeRequired ) {
                this.Invoke( new Action( this.UpdateTwiddlePopupLabel ) );
                return;
            }

            // OffsetScale
            var dlg = this.CurrentQuickMenu as ScaleOffsetForm;
            // The twiddle label is refreshed only while the scale/offset quick menu is open; with
            // any other menu or none it is left as is.
            if( dlg == null ) {
                return;
            }

            var twiddle = Presenter.TwiddlePopupDialog;
            string newValue;
            Scope.Channel channel;
            // Each case formats the value with space-separated digit groups and TrimStart drops
            // leading spaces left by empty digit places; no selection or an unknown parameter
            // returns without touching the label.
            switch( this.Presenter.Model.Data.TwiddlePopupSelect ) {

            // 表示しない場合
            default:
                return;

            // 'Offset'
            case Scope.TwiddleParameters.AmplitudeOffset:
                channel = this.Presenter.Model.Data.InnerActiveChannel;
                // Example: an offset of 1234 formats as "1 234", followed by " uW" for an optical
                // channel or " mV" otherwise, and is drawn in the channel's base color.
                newValue = this.Presenter.Model.Data[channel].ScaleOffset.ToString( "### ##0" ).TrimStart(' ');
                if( this.Presenter.Model.Data[channel].IsOptical ) {
                    newValue += " uW";
                } else {
                    newValue += " mV";
                }
                this.UpdateValue( twiddle.labelValue,
                                  newValue,
                                  this.Presenter.Model[channel].CurrentWaveformColor.GetBaseColor(),
                                  true );
                break;


            // 'Scale' 
            case Scope.TwiddleParameters.AmplitudeScale:
                channel = this.Presenter.Model.Data.InnerActiveChannel;
                // Scale keeps one decimal and takes its unit from the channel's optical flag, like
                // offset.
                double scale = this.Presenter.Model.Data[channel].UIScale;
                newValue = scale.ToString( "### ### ##0.0" ).TrimStart(' ');
                if( this.Presenter.Model.Data[channel].IsOptical ) {
                    newValue += " uW";
                } else {
                    newValue += " mV";
                }
                this.UpdateValue( twiddle.labelValue,
                                  newValue,
                                  this.Presenter.Model[channel].CurrentWaveformColor.GetBaseColor(),
                                  true );
                break;


            // Time'Delay'
            case Scope.TwiddleParameters.TimeDelay:
                channel = this.Presenter.Model.Data.InnerActiveChannel;
                double delay = this.Presenter.Model.Data[channel].Delay;
                // Delay is always shown in ps with one decimal, in the active channel's color.
                newValue = (delay.ToString( "### ##0.0" ) + " ps").TrimStart(' ');
                this.UpdateValue( twiddle.labelValue,
                                  newValue,
                                  this.Presenter.Model[channel].CurrentWaveformColor.GetBaseColor(),
                                  true );
                break;


            //'Phase'
            case Scope.TwiddleParameters.TimeOffset:
                // Phase shows FirmwareBitOffset as-is in UI with two decimals, or converted by
                // ConvertToPS as whole ps; it is not tied to a channel, so it is drawn in white.
                if( this.Presenter.Model.Data.TimeUnit == Scope.TimeUnit.UI ) {
                    double offset = this.Presenter.Model.Data.FirmwareBitOffset;
                    newValue = (offset.ToString( "## ### ##0.00" ) + " UI").TrimStart(' ');
                } else {
                    newValue = (this.Presenter.Model.Data.ConvertToPS( this.Presenter.Model.Data.FirmwareBitOffset ).ToString( "### ### ### ### ##0" ) + " ps").TrimStart(' ');
                }
                this.UpdateValue( twiddle.labelValue,
                                  newValue,
                                  Color.White,
                                  true );
                break;


            //'Time Scale'
            case Scope.TwiddleParameters.TimeScale:
                // Time scale shows BitScale as whole UI, also in white.
                newValue = (this.Presenter.Model.Data.BitScale.ToString( "### ##0" ) + " UI").TrimStart(' ');
                this.UpdateValue( twiddle.labelValue,
                                  newValue,
                                  Color.White,
                                  true );
                break;

            case Scope.TwiddleParameters.Color:

                // For color, the popup is only repainted and the value label is left untouched.
                twiddle.Invalidate();
                break;
            }


        }

        //==============================================================================
        //  ラベルの値を更新するメソッド
        //==============================================================================
        internal void UpdateValue( Label ValueToUpdate, string NewValue )
        {
            // The UpdateValue overloads and UpdateVisible each wrap their changes in a small
            // action and pass it to UpdateLabel, which applies it on the label's thread.
            UpdateLabel( ValueToUpdate, label => label.Text = NewValue );
        }

        internal void UpdateValue( Label ValueToUpdate, string newValue, Color newColor )
        {
            UpdateLabel( ValueToUpdate, label =>
            {
                label.Text = newValue;
                label.ForeColor = newColor;
            } );
        }

        internal void UpdateValue( Label ValueToUpdate, string newValue, Color newColor, bool visibled )
        {
            UpdateLabel( ValueToUpdate, label =>
            {
                label.Text = newValue;
                label.ForeColor = newColor;
                label.Visible = visibled;
            } );
        }

        internal void UpdateVisible( Label valueToUpdate, bool visibled )
        {
            UpdateLabel( valueToUpdate, label =>
            {
                label.Visible = visibled;
            } );
        }

        private void UpdateLabel( Label ValueToUpdate, Action<Label> updateAction )
        {
            // A null label or action is ignored without error.
            if( ValueToUpdate == null || updateAction == null ) {
                return;
            }

            // Off the label's thread the update is queued with BeginInvoke and this returns at
            // once, unlike the synchronous Invoke used elsewhere here, so the label may not have
            // changed yet when the caller continues.
            if( ValueToUpdate.InvokeRequired ) {
                ValueToUpdate.BeginInvoke( new Action<Label, Action<Label>>( this.innerUpdateLabel ), new object[] 
            {
                    ValueToUpdate,
                    updateAction
                } );
            } else {
                this.innerUpdateLabel( ValueToUpdate, updateAction );
            }
        }

        private void innerUpdateLabel( Label label, Action<Label> action )
        {
            try {
                // The action runs only when AmIfIsResultDisplay(false) returns 1; any exception
                // from that check or from the action is caught and dropped, so a failed update
                // leaves the label as it was.
                if( AppMngWrapper.AmIfIsResultDisplay( false ) == 1 ) {
                    action( label );
                }
            } catch {
            }
        }

        //==============================================================================
        //  指定チャネルを消去
        //==============================================================================
        internal void ClearDisplay( Scope.Channels targetChannels = Scope.Channels.AllChannels )
        {
            // Clearing is a presenter request with only ClearRequest set; the single-channel and
            // channel-type overloads convert to a Channels set and call this one.
            this.Presenter.UpdateMeasurementStateRequest( targetChannels, Scope.MeasurementStateRequest.ClearRequest );
        }

        internal void ClearDisplay( Scope.Channel channel )
        {
            this.ClearDisplay( channel.ToChannels() );
        }

        internal void ClearDisplay( Scope.ChannelType type )
        {
            this.ClearDisplay( this.Presenter.Model.GetChannels( type ) );
        }

        //==============================================================================
        //  指定のフォームをメインフォームの中央に持っていくための座標を返す
        //==============================================================================
        public Point GetCenterLocation( Form dialog )
        {
            // 自ウインドウが画面外に出ないように計算
            dialog.Location = new Point( 0, 0 );
            // The dialog was just moved to 0,0, so the later subtraction of its Location removes
            // nothing. The center is the waveform control's client origin on screen plus half its
            // size minus half the dialog's size. Example: origin 100,50, control 600x400, dialog
            // 200x100 gives 100+300-100=300 and 50+200-50=200.
            Point form2Rectangle = this.CurrentWaveFormControl.PointToScreen( this.CurrentWaveFormControl.ClientRectangle.Location );
            Point center         = new Point( form2Rectangle.X + ( this.CurrentWaveFormControl.Width  / 2 ) - ( dialog.Width / 2 ),
                                              form2Rectangle.Y + ( this.CurrentWaveFormControl.Height / 2 ) - ( dialog.Height / 2 ) );
            center.X -= dialog.Location.X;
            center.Y -= dialog.Location.Y;
            // A negative X is mirrored to its positive value; a negative Y is returned unchanged.
            if( center.X < 0 ) {
                center.X *= -1;
            }
            return center;
        }

        //==============================================================================
        //
        //==============================================================================
        internal void UpdateHistogramAxisUnit()
        {
            // ラベルの取得
            Label label1 = null;
            Label label2 = null;
            Label label3 = null;
            // Unit labels come from whichever histogram control is current; for any other result
            // type they stay null, UpdateValue ignores them, and the method changes nothing.
            if( CurrentResultControl.GetResultType() == Scope.MeasurementType.Histogram ) {
                MeasurementHistogram ctrl = (MeasurementHistogram)CurrentResultControl;
                label1 = ctrl.labelUnits1;
                label2 = ctrl.labelUnits2;
                label3 = ctrl.labelUnits3;
            } else if( CurrentResultControl.GetResultType() == Scope.MeasurementType.AmplitudeTimeHistogram ) {
                MeasurementAmplitudeTimeHistogram ctrl = (MeasurementAmplitudeTimeHistogram)CurrentResultControl;
                label1 = ctrl.labelUnits1;
                label2 = ctrl.labelUnits2;
                label3 = ctrl.labelUnits3;
            }

            // 表示文字列の生成
            if( this.Presenter.Model.Data.HistogramAxis == Scope.HistogramAxis.Amplitude ) {
                // The amplitude axis takes uW or mV from the histogram channel's optical flag; the
                // time axis always uses ps.
                if( this.Presenter.Model.Data[this.Presenter.Model.Data.InnerHistogramChannel].IsOptical ) {
                    this.UpdateValue( label1, "uW" );
                    this.UpdateValue( label2, "uW" );
                    this.UpdateValue( label3, "uW" );
                } else {
                    this.UpdateValue( label1, "mV" );
                    this.UpdateValue( label2, "mV" );
                    this.UpdateValue( label3, "mV" );
                }
            } else {
                this.UpdateValue( label1, "ps" );
                this.UpdateValue( label2, "ps" );
                this.UpdateValue( label3, "ps" );
            }
        }

        //==============================================================================
        //
        //==============================================================================
        internal void UpdateMarkerUnit()
        {
            // Each channel's marker unit label becomes "Ch ", the channel name and the unit, so an
            // optical channel B reads "Ch B [uW]".
            foreach( Scope.Channel channel in Scope.ChannelArray ) {
                if( this.Presenter.Model.Data[channel].IsOptical ) {
                    UpdateValue( myMeasurementMarker.ChannelUnits[channel], "Ch " + channel.ToString() + " [uW]" );
                } else {
                    UpdateValue( myMeasurementMarker.ChannelUnits[channel], "Ch " + channel.ToString() + " [mV]" );
                }
            }
        }

        // screen capture of the main form
        internal Bitmap MainFormScreenCapture()
        {
            // called from GUI
            if( this.InvokeRequired ) {
                // Captures on the UI thread and returns the bitmap produced there.
                return (Bitmap)this.Invoke( new Func<Bitmap>( this.MainFormScreenCapture ) );
            }

            // メインフォームを再描画された後に保存するために保存した際のチャートを再描画する
            MeasurementAmplitudeTimeBase resultCtrl = this.CurrentLeftResultControl as MeasurementAmplitudeTimeBase;
            // The left result control is preferred when it is an amplitude-time view, else the
            // right one; UpdateControlOrder(true) before the capture and (false) after it bracket
            // the snapshot.
            if( resultCtrl == null ) {
                resultCtrl = this.CurrentResultControl as MeasurementAmplitudeTimeBase;
            }
            if( resultCtrl != null ) {
                resultCtrl.UpdateControlOrder( true );
            }
            this.CurrentResultControl.BringToFront();

            // ダイアログが出ていた場合は、ダイアログが出たままExportを行うが、取得時点では隠す
            bool isShowDialog = false;
            // The quick menu's visibility is remembered so it is shown again only if it was
            // visible before the capture.
            if( this.CurrentQuickMenu != null ) {
                isShowDialog = this.CurrentQuickMenu.Visible;
                this.CurrentQuickMenu.Hide();
            }

            // エリア切り替えボタンを取得時に表示しないようにする
            buttonSwitchResultArea.Hide();

            // メインフォームが表示されていない場合は、一旦表示させて隠す
            // 表示させないと、スクリーンショットが正しく取得できない
            if( !this.Visible ) {
                this.Show();
                this.Hide();
            }

            // メインフォームのスクリーンショット取得
            Bitmap bitmap = new Bitmap( this.Width, this.Height, PixelFormat.Format24bppRgb );
            // The whole form is rendered into a new 24-bit RGB bitmap of the form's size, which
            // the caller receives and owns.
            DrawToBitmap( bitmap, new Rectangle( 0, 0, this.Width, this.Height ) );

            // 隠したオブジェクトを表示させる
            buttonSwitchResultArea.Show();
            if( isShowDialog ) {
                this.CurrentQuickMenu.Show();
            }
            this.Presenter.LayoutPresenter.ChangeMainFormControlOrder();    // 右ペインの順番を保存時のものに変更する

            // 再描画を描画と同じ順番に戻す
            if( resultCtrl != null ) {
                resultCtrl.UpdateControlOrder( false );
            }

            return bitmap;
        }

        //==============================================================================
        //
        //==============================================================================
        internal void ParamChanged_ClearDisplay( Scope.Channels targetChannels = Scope.Channels.AllChannels )
        {
            // While a channel math change is in progress, the request is dropped entirely rather
            // than queued.
            if( this.Presenter.Model.Data.ChannelMathChanging ) {
                return;
            }

            // Sends parameter-changed together with clear; unlike ParamChanged_Redraw it sets
            // neither reuse flag.
            this.Presenter.UpdateMeasurementStateRequest( targetChannels,
                Scope.MeasurementStateRequest.ParamChangedRequest | Scope.MeasurementStateRequest.ClearRequest );
        }

        public void ParamChanged_ClearDisplay( Scope.Channel channel )
        {
            this.ParamChanged_ClearDisplay( channel.ToChannels() );
        }

        public void ParamChanged_ClearDisplay( Scope.ChannelType type )
        {
            this.ParamChanged_ClearDisplay( this.Presenter.Model.GetChannels( type ) );
        }

        //==============================================================================
        //
        //==============================================================================
        internal void ParamChanged_Redraw( Scope.Channels targetChannels = Scope.Channels.AllChannels )
        {
            if( this.Presenter.Model.Data.ChannelMathChanging ) {
                return;
            }

            // Combines both reuse flags with parameter-changed and clear into one request, the
            // same guard as ParamChanged_ClearDisplay applying first.
            this.Presenter.UpdateMeasurementStateRequest( targetChannels,
                    Scope.MeasurementStateRequest.ReuseSamplingRequest |
                    Scope.MeasurementStateRequest.ParamChangedRequest |
                    Scope.MeasurementStateRequest.ReuseFilteredDataFlag |
                    Scope.MeasurementStateRequest.ClearRequest );
        }

        public void ParamChanged_Redraw( Scope.Channel channel )
        {
            this.ParamChanged_Redraw( channel.ToChannels() );
        }

        public void ParamChanged_Redraw( Scope.ChannelType type )
        {
            this.ParamChanged_Redraw( this.Presenter.Model.GetChannels( type ) );
        }
    }

}
// namespace ApplicationWaveForm
#pragma warning restore 0105
