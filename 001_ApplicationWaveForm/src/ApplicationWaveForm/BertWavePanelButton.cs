/*
 * Skin button that repeats clicks while held. A left press starts a timer at 500 ms, and each tick
 * raises Click and switches the interval to 100 ms, so after the first repeat clicks come ten per
 * second. Mouse up or leave stops the timer, and a tick that finds the button disabled or hidden
 * stops it too.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// パネル上の画像ボタンのクラスです。
    /// CanRepeatingClick が true の場合、押し続けている間クリックを繰り返します。
    /// </summary>
    public class BertWavePanelButton : BertWaveButton
    {
        /// <summary>押し続けてから繰り返しを始めるまでの時間 (ms)</summary>
        private const int RepeatDelay = 500;

        /// <summary>繰り返しの間隔 (ms)</summary>
        private const int RepeatInterval = 100;

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so OnClick can touch the control directly.
        /// </summary>
        private readonly Timer repeatTimer = new Timer();

        /// <summary>
        /// パネル上の画像ボタンのクラスです。
        /// </summary>
        public BertWavePanelButton()
        {
            CanRepeatingClick = true;
            repeatTimer.Tick += repeatTimer_Tick;
        }

        /// <summary>
        /// 押し続けている間クリックを繰り返すかどうかです。
        /// </summary>
        [Category("Behavior")]
        public bool CanRepeatingClick { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (CanRepeatingClick && mevent.Button == MouseButtons.Left)
            {
                // The interval is reset to the first delay on each press, because the tick leaves
                // it at the repeat interval.
                repeatTimer.Interval = RepeatDelay;
                repeatTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // The timer stops before the base handler clears the pressed look.
            repeatTimer.Stop();
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            repeatTimer.Stop();
            base.OnMouseLeave(e);
        }

        private void repeatTimer_Tick(object sender, EventArgs e)
        {
            repeatTimer.Interval = RepeatInterval;
            if (!Enabled || !Visible)
            {
                repeatTimer.Stop();
                return;
            }
            // Click is raised directly, and the release itself may still raise the ordinary Button
            // click afterwards.
            OnClick(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is owned by this control and is disposed with it.
                repeatTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
