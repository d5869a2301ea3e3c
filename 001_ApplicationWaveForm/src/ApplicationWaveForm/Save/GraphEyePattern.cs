/*
 * Shows the eye pattern by cloning the shared eye bitmap under its lock and setting the copy as
 * the background of the parent's graph area. No data processing or chart is built here, so every
 * other override only returns true.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class GraphEyePattern : ScopeGraphControl
    {
        private ScopePresenter Presenter;

        internal GraphEyePattern(ScopePresenter presenter, JitterGraphList parent) : base(parent)
        {
            Presenter = presenter;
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
            // The clone is made while holding the result's lock, so the image handed to the UI is
            // a separate copy that later writes to the shared bitmap do not alter.
            lock(Presenter.Model.Result.ResultEyeBitmapLock)
            {
                bitmap = (Image)Presenter.Model.Result.ResultEyeBitmap.Clone();
            }
            Control parent = this.Parent.GraphAreaView;
            if (parent != null)
            {
                // The assignment is marshalled with BeginInvoke when called off the control's UI
                // thread.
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
