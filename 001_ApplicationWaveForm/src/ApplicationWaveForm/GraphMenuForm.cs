namespace ApplicationWaveForm
{
    /// <summary>
    /// Quick menu of the graph display.
    /// </summary>
    internal class GraphMenuForm : QuickMenuBase
    {
        public GraphMenuForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            MenuPosition = MenuPositionType.UnderCenter;
        }
    }
}
