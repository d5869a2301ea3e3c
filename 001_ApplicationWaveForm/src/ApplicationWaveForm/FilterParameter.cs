
/*
 * Pairs a Scope.Filter with a bandwidth, either given directly or taken from the filter's reserved
 * bandwidth for an SMF connector divided by 1e9, so 25e9 becomes 25.
 */
namespace ApplicationWaveForm
{
    public class FilterParameter
    {
        public Scope.Filter Filter { get; private set; }
        public double Bandwidth { get; private set; }

        public FilterParameter(Scope.Filter filter, double bandwidth)
        {
            Filter = filter;
            Bandwidth = bandwidth;
        }

        public FilterParameter(Scope.Filter filter)
        {
            Filter = filter;
            Bandwidth = ScopeChannelData.GetFilterBandwidthReserved(filter, Scope.OEInputConnectorType.SMF) / 1.0e9;
        }
    }
}
