/*
 * Shows and edits the external clock recovery unit settings held in the presenter's model, in a
 * panel that changes with the operation mode. UpdateView copies model values into the buttons,
 * text box and labels and picks which mode panel is shown. The click handlers open a select or
 * edit window and hand the choice to a Presenter update method. The Paint handler draws separator
 * lines and a lock status LED over the recovery panel. The cached CRULockStatus makes UpdateView
 * repaint only when the monitored lock status changes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ApplicationWaveForm
{
    /// <summary>
    /// CRU 내장 타입 ExternalCRU 
    /// </summary>
    partial class ExternalCRUControl : ResultControlBase
    {
        /// <summary>
        /// Lock object for the check-and-set of buttonRelock.Enabled in buttonRelock_Click, so a
        /// second relock cannot start while one is running.
        /// </summary>
        private object CRURelock = new object();

        //CRU Lock 상태값 기본값 (Invaild)
        private Scope.ExternalCRULockStatus CRULockStatus = Scope.ExternalCRULockStatus.Invalid;

        public ExternalCRUControl()
        {
            InitializeComponent();

            // With no callback set, UpdateParentView falls back to refreshing only this control.
            ParentUpdateViewCallback = null;
        }

        public ScopePresenter Presenter { get; set; }


        public Form ParentDialog { get; set; }

        /// <summary>
        /// Only the owner can set the callback; the getter is private so it is invoked only through
        /// UpdateParentView.
        /// </summary>
        public Action ParentUpdateViewCallback { private get; set; }



        /// <summary>
        /// Lets a handler request a refresh without knowing its host: the parent's callback if one
        /// was given, otherwise this control's UpdateView.
        /// </summary>
        public void UpdateParentView()
        {
            if (ParentUpdateViewCallback != null)
            {
                //부모 컨트롤 갱신 지시
                ParentUpdateViewCallback();
            }
            else
            {
                //이 컨트롤만 갱신
                UpdateView();
            }
        }

        /// <summary>
        /// 화면 갱신
        /// </summary>
        public void UpdateView()
        {
            if (Presenter == null) { return; }

            // Model data may be refreshed from a non-UI thread; the call is re-run synchronously
            // on the UI thread before any control is touched.
            if (InvokeRequired)
            {
                Invoke(new Action(() => UpdateView()));
                return;
            }

            //CRU 설정
            buttonCRUMode.Text = Presenter.Model.Data.ExternalCRUMode.ToString();
            buttonCRUMode.Enabled = !Presenter.Model.Data.AdvancedJitterRunning;
            buttonCRURate.Enabled = !Presenter.Model.Data.AdvancedJitterRunning && !ScopeOptionManager.Instance.IsCRU53GPrototype;
            buttonCRURate.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRURateStandard).ToString();
            // The custom format groups digits with literal spaces, e.g. 25000000 is shown as "25
            // 000 000".
            textCRURate.Text = Presenter.Model.Data.ExternalCRURate.ToString(@"## ### ##0");

            // 사용자의 다양한 Variable 입력을 위하여 Editbox 방식으로 전환.

            textCRURate.Enabled = (Presenter.Model.Data.ExternalCRURateStandard == Scope.ExternalCRURate.Arbitrary 
                                                || Presenter.Model.Data.ExternalCRURateStandard == Scope.ExternalCRURate.Variable53G) 
                                                && !ScopeOptionManager.Instance.IsCRU53GPrototype && !Presenter.Model.Data.AdvancedJitterRunning;

            buttonCRULoopBandwidth.Text = Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRULoopBandwidth).ToString();
            buttonCRULoopBandwidth.Enabled = !ScopeOptionManager.Instance.IsCRU53GPrototype && !Presenter.Model.Data.AdvancedJitterRunning;
            buttonLogOutput.Visible = Presenter.Model.Data.CRUDebugMode;
            labelLogOutput.Visible = Presenter.Model.Data.CRUDebugMode;
            buttonRelock.Enabled = !Presenter.Model.Data.AdvancedJitterRunning;

            buttonAutoRelock.Text      = Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRUAutoRelock).ToString();
            buttonAutoRelock.Enabled   = !Presenter.Model.Data.AdvancedJitterRunning && Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRUAutoRelock).Enabled;
            // The toggle has AutoCheck off, so its checked look comes only from the model
            // parameter being 1.
            buttonAutoRelock.Checked = Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRUAutoRelock).GetValue() == 1;
            

            switch (Presenter.Model.Data.ExternalCRUMode)
            {
                case Scope.ExternalCRUMode.Recovery:
                    {
                        //CRU Recovery Mode
                        labelThrough.Visible = false;
                        panelRecoveryMode.Visible = true;

                        // In recovery mode the through-mode panel is stacked directly under the
                        // recovery panel (89 + 339 = 428 with the designer layout) and is shown
                        // only in CRU debug mode.
                        panelThroughMode.Top = panelRecoveryMode.Top + panelRecoveryMode.Height;
                        panelThroughMode.Visible = Presenter.Model.Data.CRUDebugMode;

                        labelCRULock.Visible = true;
                        buttonRelock.Visible = true;

                        break;
                    }

                case Scope.ExternalCRUMode.Through:
                    {
                        labelThrough.Visible = true;
                        // In through mode the recovery panel is hidden and the rate panel moves up
                        // under the hint label (55 + 41 = 96 with the designer layout).
                        panelThroughMode.Top = labelThrough.Top + labelThrough.Height;
                        panelThroughMode.Visible = true;

                        panelRecoveryMode.Visible = false;

                        break;
                    }

                case Scope.ExternalCRUMode.Off:
                default:
                    {
                        //CRU Off Mode
                        labelThrough.Visible = false;
                        panelThroughMode.Visible = false;
                        panelRecoveryMode.Visible = false;

                        break;
                    }
            }


            if (panelThroughMode.Visible)
            {
                // A monitored rate of 0 is shown as dashes rather than a number.
                if (Presenter.Model.Data.ExternalCRUMonitorRate == 0)
                {
                    labelOutputClkRateData.Text = "-----";
                }
                else
                {
                    labelOutputClkRateData.Text = Presenter.Model.Data.ExternalCRUMonitorRate.ToString(@"## ### ##0");
                }
            }

            if (panelRecoveryMode.Visible)
            {
                Scope.ExternalCRULockStatus status = Presenter.Model.Data.ExternalCRUMonitorStatus;

                // Repainting only on a change avoids redrawing the LED on every UpdateView call;
                // the Paint handler reads the status from the model itself.
                if (status != this.CRULockStatus)
                {
                    CRULockStatus = status;

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Select and edit windows need both a presenter and an owner dialog; handlers that check
        /// this do nothing until both are set.
        /// </summary>
        private bool SelectWindowDisplayable { get { return (Presenter != null) && (ParentDialog != null); } }
        private void buttonCRULoopBandwidth_MouseClick(object sender, MouseEventArgs e)
        {

            if (!SelectWindowDisplayable) { return; }

            UICommon.SelectWindowResult selectResult = UICommon.ShowSelectWindow(ParentDialog, Presenter, ScopeParameterID.ExternalCRULoopBandwidth);

            if (selectResult.Selected)
            {
                // The selected value is cast straight to the loop bandwidth enum here, unlike the
                // Click handler, which first maps the selected index through the parameter.
                Presenter.UpdateExternalCRULoopBandwidth((Scope.ExternalCRULoopBandwidth)selectResult.Value);
            }

        }

        private void userControlCRU_Paint(object sender, PaintEventArgs e)
        {
            if (Presenter == null) { return; }

            // Everything drawn here belongs to the recovery panel, so nothing is drawn when it is
            // hidden.
            if (!panelRecoveryMode.Visible) { return; }

            using (Pen pen = new Pen(Brushes.DarkGray, 2))
            {
                int top = panelRecoveryMode.Top + labelClockRecovery.Top;
                e.Graphics.DrawLine(pen, labelClockRecovery.Right + 25, top + labelClockRecovery.Height / 2,
                    this.ClientRectangle.Width - 25, top + labelClockRecovery.Height / 2);
            }

            using (Pen pen = new Pen(Brushes.White, 2))
            {
                int top = panelRecoveryMode.Top + labelClockRecovery.Top;
                e.Graphics.DrawLine(pen, labelClockRecovery.Right + 25, top + labelClockRecovery.Height / 2 + 2,
                    this.ClientRectangle.Width - 25, top + labelClockRecovery.Height / 2 + 2);
            }

            // Draws an L-shaped connector left of the rate text box: with the designer layout, top
            // = 89 + 130 = 219, the horizontal stroke runs at y 236 from x 174 to 189 and the
            // vertical one at x 175 rises to y 211.
            using (Pen pen = new Pen(Brushes.DarkGray, 3))
            {
                int top = panelRecoveryMode.Top + textCRURate.Top;
                e.Graphics.DrawLine(pen, textCRURate.Left - 20, top + textCRURate.Height / 2, textCRURate.Left - 5, top + textCRURate.Height / 2);
                e.Graphics.DrawLine(pen, textCRURate.Left - 19, top + textCRURate.Height / 2, textCRURate.Left - 19, top - 8);
            }

            Bitmap bitmap;
            // The lock status label text is also set here, so it changes only when the control is
            // painted.
            switch (Presenter.Model.Data.ExternalCRUMonitorStatus)
            {
                case Scope.ExternalCRULockStatus.Lock:
                    bitmap = Properties.Resources.LED_Green;
                    labelLockStatusData.Text = @"Lock";
                    break;

                case Scope.ExternalCRULockStatus.NoSignal:
                    bitmap = Properties.Resources.LED_RED;
                    labelLockStatusData.Text = @"Unlock(No Signal)";
                    break;

                case Scope.ExternalCRULockStatus.Unlock:
                    bitmap = Properties.Resources.LED_Orange;
                    labelLockStatusData.Text = @"Unlock";
                    break;

                case Scope.ExternalCRULockStatus.Invalid:
                default:
                    bitmap = Properties.Resources.LED_Off;
                    labelLockStatusData.Text = @"";
                    break;
            }

            // 89 + 35 + 5 = 129 with the designer layout, which is the top of the lock status row;
            // the bitmap is then centred vertically within a row of the label's height.
            int top2 = panelRecoveryMode.Top + labelLockStatusData.Height + 5;
            // The three points are the upper-left, upper-right and lower-left corners of the
            // destination, so the LED is drawn unscaled at the bitmap's own size.
            e.Graphics.DrawImage(bitmap, new Point[] { new Point(buttonCRURate.Left, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2)), new Point(buttonCRURate.Left + bitmap.Width, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2)), new Point(buttonCRURate.Left, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2) + bitmap.Height) });
            e.Graphics.DrawImage(bitmap, new Point[] { new Point(buttonCRUMode.Left, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2)), new Point(buttonCRUMode.Left + bitmap.Width, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2)), new Point(buttonCRUMode.Left, top2 + ((labelLockStatusData.Height - bitmap.Height) / 2) + bitmap.Height) });
        }

        /// <summary>
        /// The designer also wires this to the button's KeyPress event, which is why the handler
        /// takes a plain EventArgs.
        /// </summary>
        private void buttonCRUMode_Click(object sender, EventArgs e)
        {
            if (!SelectWindowDisplayable) { return; }

            UICommon.SelectWindowResult selectResult = UICommon.ShowSelectWindow(ParentDialog, Presenter, ScopeParameterID.ExternalCRUMode);

            if (selectResult.Selected)
            {
                Presenter.UpdateExternalCRUMode((Scope.ExternalCRUMode)selectResult.Value);
            }
        }


        private void buttonCRURate_Click(object sender, EventArgs e)
        {
            // Passed to the category window together with Scope.BitrateCategories; this handler
            // does not check SelectWindowDisplayable before using Presenter.
            uint[] index = new uint[] { 0, 1, 1, 1, 2, 3, 0, 1, 3 };
            UICommon.SelectWindowResult selectResult = UICommon.ShowCategorySelectWindow(Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRURateStandard), Scope.BitrateCategories, index);

            if (selectResult.Selected)
            {
                Presenter.UpdateExternalCRURate((Scope.ExternalCRURate)selectResult.Value);
            }

        }

        private void textCRURate_Click(object sender, EventArgs e)
        {

            if (!SelectWindowDisplayable) { return; }

            // The edit window writes to the text box and model through the presenter, so nothing
            // is done with a result here.
            UICommon.ShowEditWindow(ParentDialog, textCRURate, Presenter, ScopeParameterID.ExternalCRURate);
        }



        private void buttonCRULoopBandwidth_Click(object sender, EventArgs e)
        {
            if (!SelectWindowDisplayable) { return; }

            UICommon.SelectWindowResult selectResult = UICommon.ShowSelectWindow(ParentDialog, Presenter, ScopeParameterID.ExternalCRULoopBandwidth);

            if (selectResult.Selected)
            {
                // The select window returns an index; GetValueFromIndex turns it into the enum
                // value before the presenter is updated.
                int Value = Presenter.Model.Data.GetParameter(ScopeParameterID.ExternalCRULoopBandwidth).GetValueFromIndex((Int32)selectResult.Value);
                Presenter.UpdateExternalCRULoopBandwidth((Scope.ExternalCRULoopBandwidth)Value);
            }
        }

        private void buttonRelock_Click(object sender, EventArgs e)
        {

            // The LED is forced to Unlock and painted at once with Refresh, so the user sees the
            // change before the synchronous relock call blocks the UI thread.
            Presenter.Model.Data.ExternalCRUMonitorStatus = Scope.ExternalCRULockStatus.Unlock;
            UpdateView();
            this.Refresh();

            if (Presenter.Model.Data.UIDisabled == false)
            {
                lock (CRURelock)
                {
                    // Returns if a relock already in progress has disabled the button; otherwise
                    // the button is disabled under the same lock.
                    if (buttonRelock.Enabled == false)
                    {
                        return;
                    }
                    buttonRelock.Enabled = false;
                }
                // UIDisabled stays true during the relock, so other handlers that test it, such as
                // auto relock, do nothing in the meantime.
                Presenter.Model.Data.UIDisabled = true;
                Presenter.RelockCRU_opt055();
                UpdateView();
                this.Refresh();
                Presenter.Model.Data.UIDisabled = false;
                lock (CRURelock)
                {
                    //클릭 가능하도록 변경
                    buttonRelock.Enabled = true;
                    Win32APIWrapper.SetFocus(buttonRelock.Handle);  // portable 버전 에서 포커스 가 지저분해지지 않도록 포커스 이동
                }
            }
        }

        private void buttonLogOutput_Click(object sender, EventArgs e)
        {
            // The log file name is the log path plus a month-day-hour-minute-second stamp and
            // "cr.log"; returning from inside the loop still closes the writer.
            using (StreamWriter stream = new StreamWriter(ScopeData.LogPath + DateTime.Now.ToString(@"MMddhhmmss") + "cr.log"))
            {
                // The board is asked to output its log first; each GetBoardLog call then returns
                // the next chunk, decoded as ASCII and written as one line.
                Presenter.Model.Data.ExternalCRUFirmware.OutputBoardLog();
                bool run = true;

                while (run)
                {
                    byte[] data = Presenter.Model.Data.ExternalCRUFirmware.GetBoardLog();

                    // 데이터 배열이 모두 0인 경우 (읽기 할 로그가 더 이상 없을 때)
                    if (data.All(value => value == 0))
                    {
                        run = false;
                        return;

                    }

                    stream.WriteLine(System.Text.Encoding.ASCII.GetString(data));
                }
            }
        }

        private void buttonAutoRelock_Click(object sender, EventArgs e)
        {
            if (Presenter.Model.Data.UIDisabled == false)
            {
                // The requested state is the opposite of the current checked state; the button's
                // look only changes when UpdateView later reads the parameter back.
                Presenter.UpdateExternalCRUAutoRelock(!buttonAutoRelock.Checked);
            }
        }
    }
}
