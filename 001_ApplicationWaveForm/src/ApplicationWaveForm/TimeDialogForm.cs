using System;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Time setting dialog; holds the external CRU settings.
    /// </summary>
    internal class TimeDialogForm : SettingDialogBase
    {
        public TimeDialogForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            Text = "Time";
            ExternalCRUControl = new ExternalCRUControl { Dock = DockStyle.Fill, Presenter = presenter, ParentDialog = this };
            ClientSize = ExternalCRUControl.Size;
            Controls.Add(ExternalCRUControl);
        }

        /// <summary>
        /// External CRU settings shown in this dialog.
        /// </summary>
        public ExternalCRUControl ExternalCRUControl { get; private set; }

        public override void UpdateView()
        {
            base.UpdateView();
            ExternalCRUControl.UpdateView();
        }

        /// <summary>
        /// Read the values again from the model.
        /// </summary>
        public void GetValues()
        {
            UpdateView();
        }
    }
}
