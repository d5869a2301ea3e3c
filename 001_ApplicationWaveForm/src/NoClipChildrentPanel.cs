/*
 * Panel that clears the WS_CLIPCHILDREN and WS_EX_CONTROLPARENT bits when its window is created,
 * so its painting is not clipped around child controls.
 */
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    class NoClipChildrentPanel : Panel
    {
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Masking with the complement clears only this bit and keeps the other style bits
                // that the base panel set.
                cp.Style &= ~0x02000000; // WS_CLIPCHILDREN
                cp.ExStyle &= ~0x00010000; // WS_EX_CONTROLPARENT off
                return cp;
            }
        }
    }
}
