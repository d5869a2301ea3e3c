/*
 * Amplitude settings dialog: all behavior comes from SettingDialogBase, and only the window title
 * is set here.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// Amplitude setting dialog.
    /// </summary>
    internal class AmplitudeDialogForm : SettingDialogBase
    {
        public AmplitudeDialogForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            Text = "Amplitude";
        }
    }
}
