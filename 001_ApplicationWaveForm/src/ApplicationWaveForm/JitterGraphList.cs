/*
 * Pairs one graph's control and views with the kind number that ScopeGraphManager uses to select
 * and match it.
 */
namespace ApplicationWaveForm
{
    public class JitterGraphList
    {
        internal ScopeGraphControl GraphControl { get; set; }
        internal NoClipChildrentPanel SetupAreaView { get; set; }
        internal BertWaveButton GraphAreaView { get; set; }
        internal int GraphKind { get; set; }
    }
}
