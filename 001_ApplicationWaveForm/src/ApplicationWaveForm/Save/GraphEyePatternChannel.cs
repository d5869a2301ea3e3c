/*
 * Shows the eye pattern for one channel and one reference-equalizer setting by cloning the
 * matching bitmap from the channel's result and placing it behind the parent's graph area. The
 * channel is given to the base class, and the equalizer setting is kept here as the key for the
 * bitmap lookup. No chart is built and no data is processed.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class GraphEyePatternChannel : ScopeGraphControl
    {
        private ScopePresenter Presenter { get; set; }
        private Scope.ReferenceEqualizer Equalized { get; set; }

        internal GraphEyePatternChannel(ScopePresenter presenter, JitterGraphList parent, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
            : base(parent, channel)
        {
            Presenter = presenter;
            Equalized = equalized;
        }


        #region Overrides of ScopeGraphControl

        protected override void OnCreateWorkerControl()
        {

        }


        protected override bool OnProcMakeGraphData(object data)
        {
            return true;
        }

        protected override bool OnProcMakeGraphImage()
        {
            Image bitmap;
            lock (Presenter.Model.Result.ResultEyeBitmapLock)
            {
                // The per-channel bitmap is chosen by channel and equalizer, and it is cloned
                // under the same shared lock that protects the eye bitmaps.
                bitmap = (Image)Presenter.Model.Result[Channel.ToChannel()].ResultEyeBitmap[Equalized].Clone();
            }
            Control parent = this.Parent.GraphAreaView;
            if (parent != null)
            {
                // BeginInvoke moves the assignment onto the UI thread when the caller is on
                // another thread.
                if (parent.InvokeRequired)
                    parent.BeginInvoke((Action)(() => parent.BackgroundImage = bitmap));
                else
                    parent.BackgroundImage = bitmap;
            }
            return true;
        }


        protected override bool OnShowWindow(int size, int show)
        {
            return true;
        }
        #endregion
    }
}
