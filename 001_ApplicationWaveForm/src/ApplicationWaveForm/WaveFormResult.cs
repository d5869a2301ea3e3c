/*
 * Partial form class for the scope window. It paints its own title strip with sample counts,
 * calibration, trigger and measurement status text, plus the border and separator lines. A Windows
 * keyboard hook turns Enter and Tab into clicks, Space key events, focus moves or a synthetic
 * MouseWheel event. WaveFormResult_MouseWheel passes wheel notches to ParamTwiddle, which steps
 * whichever parameter Presenter.Model.Data.TwiddlePopupSelect names and keeps it within its
 * limits. Four toolbar buttons keep at most one quick menu open. The hook, the wheel handler and
 * ParamTwiddle share ShiftKeyDown, InterceptTabs, _MarkerAcceleration and the TwiddleInterval
 * stopwatch, and most actions read Presenter.Model.Data before calling a Presenter update method.
 */
#region using
using System;
using System.Numerics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Media;
#endregion

namespace ApplicationWaveForm
{
    #region internal class WaveFormResult
    internal partial class WaveFormResult : ScopeMainFormBase
    {
        #region method

        /// <summary>
        /// Asks the presenter to clear and re-measure the target channels, reusing the existing
        /// sampling. With no argument it covers all channels. The two overloads below narrow the
        /// set to one channel or to one channel type first.
        /// </summary>
        internal void ParamChanged_RedrawWithFilter(
            Scope.Channels targetChannels = Scope.Channels.AllChannels)
        {
            // While channel math is changing, the request is dropped, not queued, so this call
            // leads to no later redraw.
            if (Presenter.Model.Data.ChannelMathChanging)
            {
                return;
            }
            // The three request flags are OR-ed into one value, so a single call carries clear,
            // parameter-changed and reuse-sampling together.
            Presenter.UpdateMeasurementStateRequest(targetChannels,
                Scope.MeasurementStateRequest.ClearRequest |
                Scope.MeasurementStateRequest.ParamChangedRequest |
                Scope.MeasurementStateRequest.ReuseSamplingRequest);
        }
        /// <summary>
        /// Wraps a single channel as a channel set and goes through the main overload, so the
        /// ChannelMathChanging guard still applies.
        /// </summary>
        public void ParamChanged_RedrawWithFilter(Scope.Channel channel)
        {
            ParamChanged_RedrawWithFilter(channel.ToChannels());
        }
        public void ParamChanged_RedrawWithFilter(Scope.ChannelType type)
        {
            // The model resolves which channels belong to the given type. The request then covers
            // exactly that set.
            ParamChanged_RedrawWithFilter(Presenter.Model.GetChannels(type));
        }
        #endregion

        #region Override method
        /// <summary>
        /// Closes whichever of the four modal dialogs currently exist. FileNameDialog,
        /// KeyBoardDialog and ColorMapDialog are each null-checked. Presenter.MeasureDialog itself
        /// is dereferenced directly, so it must exist before this is called.
        /// </summary>
        public void CloseModalDialog()
        {
            if (Presenter.FileNameDialog != null)
            {
                Presenter.FileNameDialog.CallModalDialogClose();
            }
            if (Presenter.KeyBoardDialog != null)
            {
                Presenter.KeyBoardDialog.CallModalDialogClose();
            }
            if (Presenter.MeasureDialog.FileDialog != null)
            {
                Presenter.MeasureDialog.FileDialog.CallModalDialogClose();
            }
            if (Presenter.ColorMapDialog != null)
            {
                Presenter.ColorMapDialog.CallModalDialogClose();
            }
        }
        #endregion

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-enters itself through Invoke and
        /// returns, so the body only ever runs on the UI thread.
        /// </summary>
        internal void ChangeWaveformColor(Scope.WaveformColorType color)
        {
            if (InvokeRequired)
            {
                ChangeWaveformColorDelegate del = ChangeWaveformColor;
                Invoke(del, new object[] { color });
                return;
            }
            // The setup dialog is refreshed only when the stored color actually changes.
            if (Presenter.Model.Data.WaveFormColorType != color)
            {
                Presenter.Model.Data.WaveFormColorType = color;
                Presenter.SetupDialog.UpdateView();
            }
            // The redraw runs even when the color was already set, so calling this with the
            // current color still repaints every channel.
            ParamChanged_Redraw(Scope.Channels.AllChannels);
        }

        /// <summary>
        /// Keyboard hook callback. Under the Win32 hook contract, a negative code must be handed
        /// straight to CallNextHookEx. Code 0 carries a key, with the virtual key in wParam and the
        /// transition flags in lParam. Returning -1 swallows the key, and any other path passes it
        /// on along the hook chain.
        /// </summary>
        private int HookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            bool IntercepCode = false;
            if (code < 0)
            {
                return Win32APIWrapper.CallNextHookEx(hook.m_hhook, code, wParam, lParam);
            }
            if (code == 0)
            {
                // Bit 31 of lParam is set when the key is being released. The int is sign-extended
                // to long before masking, so the test still gives true for a negative value.
                bool released = (lParam.ToInt32() & 0x80000000L) == 0x80000000L;
                int key = wParam.ToInt32();
                switch (key)
                {
                    // Enter is swallowed only while the form is visible and focus sits in this
                    // form, the current setting dialog or the current quick menu. Otherwise it
                    // passes through untouched.
                    case (int)Keys.Enter:
                        if (!Visible)
                        {
                            break;
                        }
                        bool HaveFocus = false;
                        // A FocusHandleIndex of -1 means the container window itself holds focus,
                        // not one of its children.
                        int FocusHandleIndex = -1;
                        Control tmpContainer = this;
                        IntPtr hFocus = Win32APIWrapper.GetFocus();
                        SearchForFocus(ref HaveFocus, ref FocusHandleIndex, ref tmpContainer, hFocus);
                        if (!HaveFocus)
                        {
                            break;
                        }
                        IntercepCode = true;
                        // When the container itself is focused, Enter is still swallowed but
                        // nothing is fired.
                        if (FocusHandleIndex >= 0)
                        {
                            Control ctrl = tmpContainer.Controls[FocusHandleIndex];
                            // Buttons and check boxes get a Space KeyDown on press and a Space
                            // KeyUp on release, mirroring Enter. Any other control gets one left
                            // click, and only on press.
                            if (ctrl is Button || ctrl is CheckBox)
                            {
                                KeyEventArgs e = new KeyEventArgs(Keys.Space);
                                if (!released)
                                {
                                    Toolkit.FireEvent(ctrl, "KeyDown", e);
                                }
                                else
                                {
                                    Toolkit.FireEvent(ctrl, "KeyUp", e);
                                }
                            }
                            else if (!released)
                            {
                                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                                Toolkit.FireEvent(ctrl, "MouseClick", e);
                            }
                        }
                        break;
                    // Shift is tracked on both press and release so Tab can pick its direction.
                    // The Shift key itself is never swallowed.
                    case (int)Keys.ShiftKey:
                        ShiftKeyDown = !released;
                        break;
                }

                // Tab is acted on only at press time. Its release is never swallowed and goes down
                // the hook chain.
                if (key == (int)Keys.Tab && !released && Visible)
                {
                    bool HaveFocus = false;
                    int FocusHandleIndex = -1;
                    Control tmpContainer = this;
                    IntPtr hFocus = Win32APIWrapper.GetFocus();
                    // The form window itself may hold focus. Then the index is -1, so the
                    // MoveFocus calls below target index -2 with Shift or 0 without.
                    if (Handle == hFocus)
                    {
                        HaveFocus = true;
                        FocusHandleIndex = -1;
                    }
                    else
                    {
                        SearchForFocus(ref HaveFocus, ref FocusHandleIndex, ref tmpContainer, hFocus);
                    }
                    if (HaveFocus)
                    {
                        IntercepCode = true;
                        // With InterceptTabs set, Tab becomes a wheel notch of delta -1 and
                        // Shift+Tab one of delta +1, raised on the form instead of moving focus.
                        // WaveFormResult_MouseWheel treats a positive delta as forward.
                        if (InterceptTabs)
                        {
                            MouseEventArgs args;
                            if (ShiftKeyDown)
                            {
                                args = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 1);
                            }
                            else
                            {
                                args = new MouseEventArgs(MouseButtons.None, 0, 0, 0, -1);
                            }
                            Toolkit.FireEvent(this, "MouseWheel", args);
                        }
                        else if (ShiftKeyDown)
                        {
                            // Moves to the child before or after the focused one, inside the
                            // container where SearchForFocus found focus.
                            Toolkit.MoveFocus(tmpContainer, FocusHandleIndex - 1, false, false);
                        }
                        else
                        {
                            Toolkit.MoveFocus(tmpContainer, FocusHandleIndex + 1, true, false);
                        }
                    }
                }
            }
            // The key is swallowed here for every case that set IntercepCode: a handled Enter, or
            // a Tab pressed while this form's windows held focus.
            if (IntercepCode)
            {
                return -1;
            }
            return Win32APIWrapper.CallNextHookEx(hook.m_hhook, code, wParam, lParam);
        }
       
        /// <summary>
        /// Looks for the focused window first among this form's controls, then the current setting
        /// dialog, then the current quick menu, and stops at the first hit. tmpContainer is passed
        /// by reference, so it names whichever container the search ended in. FocusHandleIndex
        /// indexes that container's Controls, as the Enter branch relies on. On a miss, HaveFocus
        /// stays false and callers ignore the other values.
        /// </summary>
        private void SearchForFocus(ref bool HaveFocus, ref int FocusHandleIndex,
            ref Control tmpContainer, IntPtr FocusHwnd)
        {
            HaveFocus = Toolkit.SearchForHandle(FocusHwnd, ref tmpContainer, out FocusHandleIndex);
            
            if (!HaveFocus && CurrentSettingDialog != null)
            {
                tmpContainer = CurrentSettingDialog;
                // The dialog window itself holding focus counts as a hit, with index -1.
                if (tmpContainer.Handle == FocusHwnd)
                {
                    HaveFocus = true;
                    FocusHandleIndex = -1;
                }
                else
                {
                    HaveFocus = Toolkit.SearchForHandle(FocusHwnd, ref tmpContainer, out FocusHandleIndex);
                }
            }
            if (!HaveFocus && CurrentQuickMenu != null)
            {
                tmpContainer = CurrentQuickMenu;
                if (tmpContainer.Handle == FocusHwnd)
                {
                    HaveFocus = true;
                    FocusHandleIndex = -1;
                }
                else
                {
                    HaveFocus = Toolkit.SearchForHandle(FocusHwnd, ref tmpContainer, out FocusHandleIndex);
                }
            }
        }
        /// <summary>
        /// Acts only while InterceptTabs is set. It beeps when the UI is disabled, or when
        /// ParamTwiddle reports that no step could be taken.
        /// </summary>
        private void WaveFormResult_MouseWheel(object sender, MouseEventArgs e)//20140607
        {
            if (InterceptTabs)
            {
                if (!Presenter.Model.Data.UIDisabled)
                {
                    if (!ParamTwiddle(e.Delta > 0))
                    {
                        SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    SystemSounds.Beep.Play();
                }
            }
        }

        /// <summary>
        /// Steps the selected parameter one notch. Forward gives sign +1, which the X markers
        /// invert. It returns false when the value cannot move: it is already at a limit, or a
        /// marker had to be clamped. Returning false skips the dialog refresh and the stopwatch
        /// restart at the end.
        /// </summary>
        private bool ParamTwiddle(bool Forward)
        {
            int TwiddleSign;
            if (Forward)
            {
                TwiddleSign = 1;
            }
            else
            {
                TwiddleSign = -1;
            }

            // The stopwatch measures the gap since the last successful step. After a false return
            // it stays stopped, so the next call leaves the acceleration unchanged.
            if (TwiddleInterval.IsRunning)
            {
                TwiddleInterval.Stop();
                // Quick successive notches raise _MarkerAcceleration by 2 while it is below 20.
                // From 1, ten fast notches go 1, 3, …, 21, so 21 is the highest it reaches. A gap
                // over 300 ms when stopped, or over 400 ms when running, drops it back to 1. A gap
                // between 50 ms and that limit leaves it as is. Only the marker cases use it.
                if (TwiddleInterval.ElapsedMilliseconds < 50)//fast twiddling
                {
                    if (_MarkerAcceleration < 20)//MAX
                    {
                        _MarkerAcceleration += 2;
                    }
                }
                else if ((TwiddleInterval.ElapsedMilliseconds > 300 && !Presenter.Model.Running) ||
                    (TwiddleInterval.ElapsedMilliseconds > 400 && Presenter.Model.Running))//slow twiddling or idle
                {
                    _MarkerAcceleration = 1;
                }
            }
            Scope.Channel Channel;//tmp
            Scope.TwiddleParameters TwiddlePopupSelect = Presenter.Model.Data.TwiddlePopupSelect;

            switch (TwiddlePopupSelect)
            {
                case Scope.TwiddleParameters.AmplitudeOffset:
                    #region AmplitudeOffset
                    Channel = Presenter.Model.Data.InnerActiveChannel;//180'
                    // The offset step is 20% of the UI scale plus 0.5, raised to at least
                    // ScaleOffsetIncrement before being truncated to int. For example, UIScale 10
                    // gives 2.5. With an increment of 3 that becomes 3, and with an increment of 2
                    // it stays 2.5 and truncates to 2.
                    double tmpOffset = Presenter.Model.Data[Channel].UIScale * 0.2 + 0.5;
                    if (tmpOffset < Presenter.Model.Data[Channel].ScaleOffsetIncrement)
                    {
                        tmpOffset = Presenter.Model.Data[Channel].ScaleOffsetIncrement;
                    }
                    int TargetOffset = Presenter.Model.Data[Channel].ScaleOffset + TwiddleSign * (int)tmpOffset;
                    // With scale/offset tracking enabled, the shared MaxLowerLimitOffset and
                    // MinUpperLimitOffset bounds replace the channel's own minimum and maximum.
                    int MinScaleOffset = Presenter.Model.Data.ScaleOffsetTrackingEnabled ?
                        Presenter.Model.Data.MaxLowerLimitOffset :
                        Presenter.Model.Data[Channel].ScaleOffsetMin;
                    int MaxScaleOffset = Presenter.Model.Data.ScaleOffsetTrackingEnabled ?
                        Presenter.Model.Data.MinUpperLimitOffset :
                        Presenter.Model.Data[Channel].ScaleOffsetMax;
                    // A step past a limit snaps to that limit. If the offset already sits on it,
                    // the step is refused with false, so the wheel handler beeps.
                    if (TargetOffset < MinScaleOffset)
                    {
                        if (Presenter.Model.Data[Channel].ScaleOffset == MinScaleOffset)
                        {
                            return false;
                        }
                        TargetOffset = MinScaleOffset;
                    }
                    else if (TargetOffset > MaxScaleOffset)
                    {
                        if (Presenter.Model.Data[Channel].ScaleOffset == MaxScaleOffset)
                        {
                            return false;
                        }
                        TargetOffset = MaxScaleOffset;
                    }
                    Presenter.UpdateScaleOffset(Channel, TargetOffset,
                        Presenter.Model.Data.AllSelect);
                    break;
                #endregion
                case Scope.TwiddleParameters.AmplitudeScale:
                    #region AmplitudeScale
                    Channel = Presenter.Model.Data.InnerActiveChannel;
                    // The scale changes by 10% of its current value per notch, so steps are not
                    // symmetric. For example, 100 goes to 110, and a notch back from 110 gives 99.
                    // The result is later truncated to uint, so 105 forward gives 115.5 and then
                    // 115.
                    double scale = Presenter.Model.Data[Channel].Scale;//180'
                    scale = scale + (scale * 0.1 * TwiddleSign);
                    double min = Presenter.Model.Data.ScaleOffsetTrackingEnabled ?
                        Presenter.Model.Data.MaxLowerLimitUIScale :
                        Presenter.Model.Data[Channel].UIScaleMin;
                    double max = Presenter.Model.Data.ScaleOffsetTrackingEnabled ?
                        Presenter.Model.Data.MinUpperLimitUIScale :
                        Presenter.Model.Data[Channel].UIScaleMax;
                    // The UI-scale limits are converted into the same units as Scale before
                    // comparing, because the step itself is done on raw Scale.
                    uint MinScaleUint = ScopeCalculator.ConvertFromUIScale(min);
                    uint MaxScaleUint = ScopeCalculator.ConvertFromUIScale(max);
                    if (scale < MinScaleUint)
                    {
                        if (Presenter.Model.Data[Channel].Scale == MinScaleUint)
                        {
                            return false;
                        }
                        scale = MinScaleUint;
                    }
                    else if (scale > MaxScaleUint)
                    {
                        if (Presenter.Model.Data[Channel].Scale == MaxScaleUint)
                        {
                            return false;
                        }
                        scale = MaxScaleUint;
                    }
                    Presenter.UpdateScale(Channel, (uint)scale,
                        Presenter.Model.Data.AllSelect);
                    break;
                #endregion
                case Scope.TwiddleParameters.TimeScale:
                    #region TimeScale
                    // The time scale moves by 1 per notch with a floor of 1. The ceiling depends
                    // on the mode: 100 when fast sampling is on (checked first, so it wins in any
                    // mode), 1000 outside pulse mode, and 65535 in pulse mode.
                    double TimeScale = Presenter.Model.Data.BitScale + TwiddleSign;
                    if (TimeScale < 1)
                    {
                        if (Presenter.Model.Data.BitScale == 1)
                        {
                            return false;
                        }
                        TimeScale = 1;
                    }
                    else if (Presenter.Model.Data.FastSamplingModeEnabled && TimeScale > 100)
                    {
                        if (Presenter.Model.Data.BitScale == 100)
                        {
                            return false;
                        }
                        TimeScale = 100;
                    }
                    else if (TimeScale > 1000 && !Presenter.Model.Data.SamplingMode.IsPulseMode())
                    {
                        if (Presenter.Model.Data.BitScale == 1000)
                        {
                            return false;
                        }
                        TimeScale = 1000;
                    }
                    else if (TimeScale > 65535 && Presenter.Model.Data.SamplingMode.IsPulseMode())
                    {
                        if (Presenter.Model.Data.BitScale == 65535)
                        {
                            return false;
                        }
                        TimeScale = 65535;
                    }
                    Presenter.UpdateBitScale((ushort)TimeScale);
                    break;
                #endregion
                case Scope.TwiddleParameters.TimeOffset:
                    #region TimeOffset
                    // The time offset moves by 1% of BitScale per notch, so BitScale 200 gives
                    // 2.0. It is clamped to the range 0 to 32768. Whether the offset already sits
                    // on a limit is judged from the firmware's whole and fractional parts, not
                    // from FirmwareBitOffset.
                    double TimeOffset = Presenter.Model.Data.FirmwareBitOffset;
                    TimeOffset += Presenter.Model.Data.BitScale * 0.01 * TwiddleSign;
                    if (TimeOffset < 0)
                    {
                        if (Presenter.Model.Data.Firmware.BitOffsetFractional == 0 &&
                            Presenter.Model.Data.Firmware.BitOffsetWhole == 0)
                        {
                            return false;
                        }
                        TimeOffset = 0;
                    }
                    else if (TimeOffset > 32768)
                    {
                        if (Presenter.Model.Data.Firmware.BitOffsetFractional == 0 &&
                            Presenter.Model.Data.Firmware.BitOffsetWhole == 32768)
                        {
                            return false;
                        }
                        TimeOffset = 32768;
                    }
                    Presenter.UpdateBitOffset(TimeOffset);
                    break;
                #endregion
                case Scope.TwiddleParameters.TimeDelay:
                    #region TimeDelay
                    // ui is BitScale divided by DataRate × 1000, scaled by 1e12. For example,
                    // BitScale 1 and DataRate 1e6 give 1000. The delay may range over ±ui/2 and
                    // steps by ui/20, so 20 notches cross the whole range. With ui 1000 that is
                    // ±500 in steps of 50.
                    double ui = Presenter.Model.Data.BitScale / (double)(Presenter.Model.Data.DataRate * 1000L) * 1e12;//ps
                    double minDelay = -ui / 2;
                    double maxDelay = ui / 2;
                    Channel = Presenter.Model.Data.InnerActiveChannel;
                    double TargetDelay = Presenter.Model.Data[Channel].Delay +
                        maxDelay * 2.0 * TwiddleSign / 20;
                    if (TargetDelay < minDelay)
                    {
                        if (Presenter.Model.Data[Channel].Delay == minDelay)
                        {
                            return false;
                        }
                        TargetDelay = minDelay;
                    }
                    else if (TargetDelay > maxDelay)
                    {
                        if (Presenter.Model.Data[Channel].Delay == maxDelay)
                        {
                            return false;
                        }
                        TargetDelay = maxDelay;
                    }
                    Presenter.UpdateSkew(Channel, TargetDelay,
                        Presenter.Model.Data.AllSelect);
                    break;
                #endregion
                case Scope.TwiddleParameters.MarkerX1:
                    #region MarkerX1
                    // X markers move opposite to the wheel direction. Each notch moves BitScale /
                    // SamplingDataSize.Width × acceleration. For example, BitScale 100 and Width
                    // 500 give 0.2 at acceleration 1 and 4.2 at acceleration 21.
                    TwiddleSign *= -1;
                    double X1 = Presenter.Model.Data.MarkerX1;
                    X1 += Presenter.Model.Data.BitScale / (double)Scope.SamplingDataSize.Width *
                        TwiddleSign * (int)_MarkerAcceleration;
                    // Unlike the parameters above, an out-of-range marker is still written at the
                    // clamped value (0, or 16777215 plus one BitScale). The method then returns
                    // false, so the user hears a beep even though the marker moved.
                    if (X1 < 0)
                    {
                        Presenter.UpdateMarkerX1(0);
                        return false;
                    }
                    else if (X1 > (16777215.0 +
                        Presenter.Model.Data.BitScale))
                    {
                        Presenter.UpdateMarkerX1(16777215.0 +
                        Presenter.Model.Data.BitScale);
                        return false;
                    }
                    Presenter.UpdateMarkerX1(X1);
                    break;
                #endregion
                case Scope.TwiddleParameters.MarkerX2:
                    #region MarkerX2
                    TwiddleSign *= -1;
                    double X2 = Presenter.Model.Data.MarkerX2;
                    X2 += Presenter.Model.Data.BitScale / (double)Scope.SamplingDataSize.Width *
                        TwiddleSign * (int)_MarkerAcceleration;
                    if (X2 < 0)
                    {
                        Presenter.UpdateMarkerX2(0);
                        return false;
                    }
                    else if (X2 > 16777215.0 +
                        Presenter.Model.Data.BitScale)
                    {
                        Presenter.UpdateMarkerX2(16777215.0 +
                        Presenter.Model.Data.BitScale);
                        return false;
                    }

                    Presenter.UpdateMarkerX2(X2);
                    break;
                #endregion
                case Scope.TwiddleParameters.MarkerY1:
                    #region MarkerY1
                    // Y markers work in pixels, keep the wheel direction, and move by the
                    // acceleration in pixels. They are clamped to 0 through Height - 1 with the
                    // same update-then-false rule as the X markers.
                    int Y1 = Presenter.Model.Data.MarkerY1Pixel;
                    Y1 += TwiddleSign * (int)_MarkerAcceleration;
                    if (Y1 < 0)
                    {
                        Presenter.UpdateMarkerY1Pixel(0);
                        return false;
                    }
                    else if (Y1 > Scope.SamplingDataSize.Height - 1)
                    {
                        Presenter.UpdateMarkerY1Pixel(Scope.SamplingDataSize.Height - 1);
                        return false;
                    }
                    Presenter.UpdateMarkerY1Pixel(Y1);
                    break;
                #endregion
                case Scope.TwiddleParameters.MarkerY2:
                    #region MarkerY2
                    int Y2 = Presenter.Model.Data.MarkerY2Pixel;
                    Y2 += TwiddleSign * (int)_MarkerAcceleration;
                    if (Y2 < 0)
                    {
                        Presenter.UpdateMarkerY2Pixel(0);
                        return false;
                    }
                    else if (Y2 > Scope.SamplingDataSize.Height - 1)
                    {
                        Presenter.UpdateMarkerY2Pixel(Scope.SamplingDataSize.Height - 1);
                        return false;
                    }
                    Presenter.UpdateMarkerY2Pixel(Y2);
                    break;
                    #endregion
            }
            // Reached only after a successful step. It refreshes the open setting dialog and quick
            // menu so their shown values follow the new parameter.
            if (CurrentSettingDialog != null)
            {
                CurrentSettingDialog.UpdateView();
            }
            if (CurrentQuickMenu != null)
            {
                CurrentQuickMenu.UpdateView();
            }
            // Restarts the gap timer that the acceleration logic at the top reads on the next
            // call.
            TwiddleInterval.Reset();
            TwiddleInterval.Start();
            return true;
        }
        /// <summary>
        /// Custom paint for the title strip, border, status text and separators. It runs before
        /// base.OnPaint, so Paint handlers draw over it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // While a wait message is active, ShowWaitTimer is started if it is not already
            // running.
            if (Presenter.Model.Data.WaitStateString.IsRunning && !ShowWaitTimer.Enabled)
            {
                ShowWaitTimer.Start();
            }

            Graphics renderer = e.Graphics;
            Rectangle rect = new Rectangle(0, 0, ClientSize.Width, 22);

            if (rect.Width > 0 && rect.Height > 0)
            {
                // The form counts as active when it is the window GW_CHILD returns for
                // ParentHandle, which is the top child in Z order. Focus is taken only on the
                // inactive-to-active change, tracked through _Activated, so repaints do not keep
                // stealing focus.
                bool _Act =
                    Win32APIWrapper.GetWindow(ParentHandle,
                    Win32APIWrapper.GetWindow_Cmd.GW_CHILD) == Handle;
                if (_Act && _Act != _Activated)
                {
                    Win32APIWrapper.SetFocus(Handle);
                }
                _Activated = _Act;
                // An active form gets a gray-to-black gradient. An inactive one gets a gradient
                // whose two end colors are the same gray, which fills it flat.
                if (_Act)
                {
                    using (Brush gb = new LinearGradientBrush(rect,
                        Color.FromArgb(128, 128, 128),
                        Color.FromArgb(0, 0, 0),
                        LinearGradientMode.Horizontal))
                    {
                        renderer.FillRectangle(gb, rect);
                    }
                }
                else
                {
                    using (Brush gb = new LinearGradientBrush(rect,
                        Color.FromArgb(128, 128, 128),
                        Color.FromArgb(128, 128, 128),
                        LinearGradientMode.Horizontal))
                    {
                        renderer.FillRectangle(gb, rect);
                    }
                }
            }

            // A 4-pixel light strip sits at y 22 to 25. The border below is drawn on the left,
            // right and bottom edges only, starting at y 22 under the title strip.
            rect = new Rectangle(0, 22, ClientSize.Width, 4);
            if (rect.Width > 0 && rect.Height > 0)
            {
                using (Brush gb = new SolidBrush(Color.FromArgb(204, 204, 204)))
                {
                    renderer.FillRectangle(gb, rect);
                }
            }

            //Draw rectangle
            renderer.DrawLine(Pens.Black, 0, 22, 0, ClientSize.Height - 1);
            renderer.DrawLine(Pens.Black, ClientSize.Width - 1, 22, ClientSize.Width - 1, ClientSize.Height - 1);
            renderer.DrawLine(Pens.Black, 0, ClientSize.Height - 1, ClientSize.Width - 1, ClientSize.Height - 1);

            //Draw label
            using (Font font = new Font("Microsoft Sans Serif", 16f, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                string title = "Scope";
                renderer.DrawString(title, font, Brushes.White, 2f, 1f);

                //get string width
                float WidthScopeString = renderer.MeasureString(title, font).Width + 2f;
                // While waiting, the wait text replaces the sample counter. It is drawn at the
                // sampling button's X and refreshed by Update on each paint.
                if (Presenter.Model.Data.WaitStateString.IsRunning)
                {
                    string message = Presenter.Model.Data.WaitStateString.Update();
                    renderer.DrawString(message, font, Brushes.White,
                        (float)buttonSampling.Location.X,
                        1f);
                }
                else
                {
                    string TotalSamples = "Samples: ";
                    if (!Presenter.Model.Data.PatternSearchEnable)
                    {
                        // Counts come from the inner active channel and read as zero while that
                        // channel is disabled.
                        Scope.Channel Channel = Presenter.Model.Data.InnerActiveChannel;
                        bool Channel_Enabled = Presenter.Model.Data[Channel].Enabled;
                        long SampleCount = (Channel_Enabled) ?
                            Presenter.Model.Result[Channel].TotalSampleCount : 0;
                        int WaveCount = (Channel_Enabled) ?
                            Presenter.Model.Result[Channel].TotalWaveformCount : 0;
                        double Elapsed = (Channel_Enabled) ?
                            Presenter.Model.Result[Channel].Elapsed : 0;
                        int PatternCount = (Channel_Enabled) ?
                            Presenter.Model.Result[Channel].TotalPatternCount : 0;
                        if (Presenter.Model.Data.AntialiasingFilter)
                        {
                            // With the antialiasing filter on, the pattern count is divided by the
                            // multiplier using integer division. For example, 7 with a multiplier
                            // of 2 shows 3.
                            PatternCount /= Presenter.Model.Data.AntiAliasingMultiply;
                        }
                        //time
                        if (Presenter.Model.Data.Active.AccumulationType == Scope.AccumulationType.Persistency)
                        {
                            // In persistency mode, elapsed time is capped at the channel's limit.
                            // For example, 12.3 s against a 10 s limit shows 10.0.
                            Elapsed = Elapsed < Presenter.Model.Data[Channel].SamplingLimitTime ?
                                                Elapsed : Presenter.Model.Data[Channel].SamplingLimitTime;
                        }

                        // The format depends on the active limit type. For example, a Sample limit
                        // shows "Samples: 1,234 / 10,000" and a Time limit shows "Samples: 1,234 -
                        // 5.2 / 10.0s". Any other type shows the count alone.
                        switch (Presenter.Model.Active.CurrentLimitType)
                        {
                            case Scope.SamplingLimitType.Sample:
                                TotalSamples += String.Format("{0:#,0}", SampleCount) + " / " +
                                    String.Format("{0:#,0}", Presenter.Model.Data[Channel].SamplingLimitSample);
                                break;
                            case Scope.SamplingLimitType.Time:
                                TotalSamples += String.Format("{0:#,0}", SampleCount) + " - " +
                                    Elapsed.ToString("0.0") + " / " +
                                    Presenter.Model.Data[Channel].SamplingLimitTime.ToString("0.0") + "s";
                                break;
                            case Scope.SamplingLimitType.Waveform:
                                TotalSamples += String.Format("{0:#,0}", SampleCount) + " - " +
                                    WaveCount.ToString() + " / " +
                                    Presenter.Model.Data[Channel].SamplingLimitWaveform.ToString() + "wfms";
                                break;
                            case Scope.SamplingLimitType.Pattern:
                                TotalSamples += String.Format("{0:#,0}", SampleCount) + " - " +
                                    PatternCount.ToString() + " / " +
                                    Presenter.Model.Data[Channel].SamplingLimitPattern.ToString() + "patterns";
                                break;
                            default:
                                TotalSamples += String.Format("{0:#,0}", SampleCount);
                                break;
                        }
                    }
                    else
                    {
                        // Pattern search shows the jitter counters instead. Under Limited
                        // accumulation, a limit type with no case here leaves just "Samples: ".
                        // Any other accumulation type shows only the sample count.
                        if (Presenter.Model.JitterAccumulationType == Scope.AccumulationType.Limited)
                        {
                            Scope.Channel Channel = Presenter.Model.Data.InnerActiveChannel;
                            switch (Presenter.Model.JitterSamplingLimitType)
                            {
                                case Scope.SamplingLimitType.Sample:
                                    TotalSamples += String.Format("{0:#,0}", Presenter.Model.JitterTotalSampleCount) + " / " +
                                        String.Format("{0:#,0}", Presenter.Model.Data[Channel].SamplingLimitSample);
                                    break;
                                case Scope.SamplingLimitType.Time:
                                    TotalSamples += String.Format("{0:#,0}", Presenter.Model.JitterTotalSampleCount) + " - " +
                                        Presenter.Model.JitterElapsed.ToString("0.0") + " / " +
                                        Presenter.Model.Data[Channel].SamplingLimitTime.ToString("0.0") + "s";
                                    break;
                                case Scope.SamplingLimitType.Waveform:
                                    TotalSamples += String.Format("{0:#,0}", Presenter.Model.JitterTotalSampleCount) + " - " +
                                        Presenter.Model.JitterTotalWaveformCount.ToString() + " / " +
                                        Presenter.Model.Data[Channel].SamplingLimitWaveform.ToString() + "wfms";
                                    break;
                                case Scope.SamplingLimitType.Pattern:
                                    TotalSamples += String.Format("{0:#,0}", Presenter.Model.JitterTotalSampleCount) + " - " +
                                        Presenter.Model.JitterTotalPatternCount.ToString() + " / " +
                                        Presenter.Model.Data[Channel].SamplingLimitPattern.ToString() + "patterns";
                                    break;
                            }
                        }
                        else
                        {
                            TotalSamples += String.Format("{0:#,0}", Presenter.Model.JitterTotalSampleCount);
                        }
                    }
                    // The counter is right-aligned so it ends 5 pixels from the right edge of the
                    // client area.
                    renderer.DrawString(TotalSamples,
                        font,
                        Brushes.White,
                        (float)(ClientSize.Width -
                        renderer.MeasureString(TotalSamples, font).ToSize().Width -
                        5),
                        1f);
                }
                // The CAL marker uses the first matching EventStatus test: bit 0x02 or a
                // calibration version change gives red, then 0x01 gives yellow, then 0x04 gives
                // dark orange. CALColor goes to the setup dialog's temperature display. In the
                // dark orange case it is set back to black before that call.
                Color CALColor = Color.Black;
                //fw error
                if ((((ushort)Presenter.Model.Data.EventStatus & 0x02) == 0x02) ||
                    Presenter.Model.Data.CalibrationVersionChanged)
                {
                    string CALstring = "CAL";
                    Brush Kind = Brushes.Red;
                    CALColor = Color.Red;
                    renderer.DrawString(CALstring, font, Kind,
                        WidthScopeString + 10, 1f);
                }
                else if ((((ushort)Presenter.Model.Data.EventStatus & 0x01) == 0x01))
                {
                    string CALstring = "CAL";
                    Brush Kind = Brushes.Yellow;
                    CALColor = Color.Yellow;
                    renderer.DrawString(CALstring, font, Kind,
                        WidthScopeString + 10, 1f);
                }
                else if ((((ushort)Presenter.Model.Data.EventStatus & 0x04) == 0x04))
                {
                    string CALstring = "CAL";
                    Brush Kind = Brushes.DarkOrange;
                    CALColor = Color.DarkOrange;
                    renderer.DrawString(CALstring, font, Kind,
                        WidthScopeString + 10, 1f);
                    CALColor = Color.Black;
                }
                Presenter.SetupDialog.UpdateTemperature(Presenter.Model.Data.CurrentTemperature, Presenter.Model.Data.CalibrationTemperature, CALColor);
                //get string width
                #region 시작 중 문자 출력
                float WidthCALString = renderer.MeasureString("OE CAL", font).Width + WidthScopeString + 10;
                // At most one startup or trigger status is shown, in this priority: CAL Running,
                // then 26G CRU unlock, then 53G CRU unlock, then Free Running, then Trigger
                // Setting Wrong, then PT phase unlock. The CRU cases also need free running or a
                // wrong trigger setting.
                if (Presenter.Model.Data.CalibrationRunningDisplayed)
                {
                    renderer.DrawString("CAL Running", font, Brushes.Cyan, WidthCALString + 10, 1f);
                }
                else if (Presenter.Model.Data.DataClockRateTracking == Scope.DataClockRateTrackingMode.CRU_2 &&
                    Presenter.Model.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU26G &&
                    Presenter.Model.Data.CRUUnlock && (Presenter.Model.Data.FreeRunning ||
                    Presenter.Model.Data.TriggerSettingWrong))
                {
                    renderer.DrawString("26G CRU Unlock", font, Brushes.Orange, WidthCALString + 10, 1f);
                }
                else if (Presenter.Model.Data.DataClockRateTracking == Scope.DataClockRateTrackingMode.CRU_2 &&
                    Presenter.Model.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU53G &&
                    Presenter.Model.Data.ExternalCRUUnlock && (Presenter.Model.Data.FreeRunning ||
                    Presenter.Model.Data.TriggerSettingWrong))
                {
                    renderer.DrawString("53G CRU Unlock", font, Brushes.Orange, WidthCALString + 10, 1f);
                }
                else if (Presenter.Model.Data.FreeRunning)
                {
                    renderer.DrawString("Free Running", font, Brushes.Red, WidthCALString + 10, 1f);
                }
                else if (Presenter.Model.Data.TriggerSettingWrong)
                {
                    renderer.DrawString("Trigger Setting Wrong", font, Brushes.Orange, WidthCALString + 10, 1f);
                }
                else if (Presenter.Model.Data.PrecisionTrigger.PhaseUnlock &&
                    (!Presenter.Model.Data.PatternSearchEnable ||
                    !Presenter.Model.Data.WaitStateString.IsRunning))
                {
                    renderer.DrawString("PT phase unlock", font, Brushes.Orange, WidthCALString + 10, 1f);
                }
                #endregion

                #region Msmt 시 문자 출력
                // The measurement column starts after the width of "Trigger Setting Wrong", so its
                // text does not overlap any status text above. At most one message is drawn:
                // Exception first, then ErrPattern, then ErrTieUi.
                float WidthMsmtString = renderer.MeasureString("Trigger Setting Wrong", font).Width + WidthCALString + 10;
                if (Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.Exception))
                {
                    string MsmtSaveString = "Illegal Error";
                    Brush Kind = Brushes.Red;
                    renderer.DrawString(MsmtSaveString, font, Kind, WidthMsmtString +
                        10, 1f);
                }
                else if (Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.ErrPattern))
                {
                    string MsmtSaveString = "Pattern Lost";
                    Brush Kind = Brushes.Red;
                    renderer.DrawString(MsmtSaveString, font, Kind, WidthMsmtString +
                        10, 1f);
                }
                else if (Presenter.Model.Data.psStoppedMeasurementInfo.HasFlag(Scope.StoppedInfo.ErrTieUi))
                {
                    string MsmtSaveString = "TIE Error";
                    Brush Kind = Brushes.Red;
                    renderer.DrawString(MsmtSaveString, font, Kind, WidthMsmtString +
                        10, 1f);
                }
                #endregion
            }

            //Draw separator lines
            using (Pen sepPen = new Pen(Color.FromArgb(140, 140, 140)))
            {
                using (Pen sepPen2 = new Pen(Color.FromArgb(240, 240, 240)))
                {
                    renderer.DrawLine(sepPen,
                        new Point(buttonSampling.Left - 1, CurrentWaveFormControl.Top),
                        new Point(buttonSampling.Right - 1, CurrentWaveFormControl.Top));
                    renderer.DrawLine(sepPen2,
                        new Point(buttonSampling.Left - 1, CurrentWaveFormControl.Top + 1),
                        new Point(buttonSampling.Right - 1, CurrentWaveFormControl.Top + 1));

                    renderer.DrawLine(sepPen,
                        new Point(buttonSampling.Left - 1, buttonAutoscale.Bottom + 21),
                        new Point(buttonSampling.Right - 1, buttonAutoscale.Bottom + 21));
                    renderer.DrawLine(sepPen2,
                        new Point(buttonSampling.Left - 1, buttonAutoscale.Bottom + 21 + 1),
                        new Point(buttonSampling.Right - 1, buttonAutoscale.Bottom + 21 + 1));

                    renderer.DrawLine(sepPen,
                        new Point(buttonSampling.Left - 1, buttonClearDisplay.Bottom + 21),
                        new Point(buttonSampling.Right - 1, buttonClearDisplay.Bottom + 21));
                    renderer.DrawLine(sepPen2,
                        new Point(buttonSampling.Left - 1, buttonClearDisplay.Bottom + 21 + 1),
                        new Point(buttonSampling.Right - 1, buttonClearDisplay.Bottom + 21 + 1));

                    renderer.DrawLine(sepPen,
                        new Point(buttonSampling.Left - 1,
                        buttonScaleOffset.Bottom + 10),
                        new Point(buttonSampling.Right - 1,
                        buttonScaleOffset.Bottom + 10));
                    renderer.DrawLine(sepPen2,
                        new Point(buttonSampling.Left - 1,
                        buttonScaleOffset.Bottom + 10 + 1),
                        new Point(buttonSampling.Right - 1,
                        buttonScaleOffset.Bottom + 10 + 1));
                }
            }
            // Calling the base after the custom drawing raises the Paint event, so subscribers
            // draw on top of the strip.
            base.OnPaint(e);
        }
        #region QuickMenu
        /// <summary>
        /// Resets all four quick menus together: it unchecks their buttons, hides their dialogs and
        /// clears CurrentQuickMenu. It also turns the marker display result off and refreshes the
        /// twiddle popup. Off the UI thread it re-enters itself through Invoke.
        /// </summary>
        public void CloseAllQuickMenu()
        {
            if (InvokeRequired)
            {
                Invoke(new System.Action(CloseAllQuickMenu));
                return;
            }
            buttonMarkerDisplay.Checked = false;
            buttonHistogram.Checked = false;
            buttonScaleOffset.Checked = false;
            buttonGraph.Checked = false;
            Presenter.MarkerDialog.Hide();
            Presenter.HistogramDialog.Hide();
            Presenter.ScaleOffsetDialog.Hide();
            Presenter.GraphDialog.Hide();
            CurrentQuickMenu = null;
            Presenter.UpdateMarkerDisplayResult(false);
            Presenter.LayoutPresenter.UpdateTwiddlePopupDialog();
        }
        /// <summary>
        /// Closes every quick menu first, so at most one is open afterwards. It then checks the
        /// button that matches the dialog. The marker dialog also turns the marker display result
        /// back on, undoing the reset CloseAllQuickMenu just made. The scale/offset dialog
        /// refreshes the twiddle popup after CurrentQuickMenu is set. A dialog matching none of the
        /// four opens with no button checked.
        /// </summary>
        public void OpenQuickMenu(QuickMenuBase quickMenu)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<QuickMenuBase>(OpenQuickMenu), quickMenu);
                return;
            }
            CloseAllQuickMenu();
            CurrentQuickMenu = quickMenu;
            if (quickMenu == Presenter.MarkerDialog)
            {
                buttonMarkerDisplay.Checked = true;
                Presenter.UpdateMarkerDisplayResult(true);
            }
            else if (quickMenu == Presenter.HistogramDialog)
            {
                buttonHistogram.Checked = true;
            }
            else if (quickMenu == Presenter.ScaleOffsetDialog)
            {
                buttonScaleOffset.Checked = true;
                Presenter.LayoutPresenter.UpdateTwiddlePopupDialog();
            }
            else if (quickMenu == Presenter.GraphDialog)
            {
                buttonGraph.Checked = true;
            }
            Presenter.LayoutPresenter.UpdateQuickMenuSize();
            // The menu is shown owned by this form and then raised to the top of the window order.
            quickMenu.Show(this);
            Toolkit.SetWindowOnTop(quickMenu.Handle);
        }
        #endregion
        /// <summary>
        /// Each toolbar button acts as a toggle. A checked button means its menu is open, so a
        /// click closes every quick menu; otherwise it opens its own menu. Clicks are ignored while
        /// the UI is disabled.
        /// </summary>
        private void buttonMarkerDisplay_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (buttonMarkerDisplay.Checked)
                {
                    CloseAllQuickMenu();
                }
                else
                {
                    OpenQuickMenu(Presenter.MarkerDialog);
                }
            }
        }
        private void buttonHistogramDisplay_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (buttonHistogram.Checked)
                {
                    CloseAllQuickMenu();
                }
                else
                {
                    OpenQuickMenu(Presenter.HistogramDialog);
                }
            }
        }

        private void buttonScaleOffset_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (buttonScaleOffset.Checked)
                {
                    CloseAllQuickMenu();
                }
                else
                {
                    OpenQuickMenu(Presenter.ScaleOffsetDialog);
                }
            }
        }
        private void buttonGraph_Click(object sender, EventArgs e)//20130315
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                if (buttonGraph.Checked)
                {
                    CloseAllQuickMenu();
                }
                else
                {
                    OpenQuickMenu(Presenter.GraphDialog);
                }
            }
        }
        /// <summary>
        /// Moves the result area to the next result type, then redraws the measurement view. Like
        /// the toolbar buttons, it does nothing while the UI is disabled.
        /// </summary>
        private void buttonSwitchResultArea_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.LayoutPresenter.UpdateCurrentResultType(
                    () => Presenter.Model.SearchResultType(Scope.SwitchResultType.Next));
                Presenter.DoMeasurementDrawView();
            }
        }
    }
    #endregion
}
