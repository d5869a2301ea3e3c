/*
 * Works out, for one scope channel, which sampler serves it and which of two ports is its main
 * input and which is its reference. Channels A and C use Sampler1; every other channel uses
 * Sampler2. The port pair depends on the channel and on whether its data is electrical. A channel
 * C or D that does not exist instead mirrors the ports of A or B. Because of that mirroring, the
 * port interfaces for A and B must already be stored in the ScopeData before an absent C or D is
 * built.
 */
namespace ApplicationWaveForm
{
    class ScopePortInterface
    {
        public ScopePortInterface(Scope.Channel channel, ScopeData data)
        {
            ScopeChannelData channelData = data[channel];
            // Both switches read the channel stored in the channel data, not the channel argument.
            switch (channelData.Channel)
            {
                case Scope.Channel.A:
                case Scope.Channel.C:
                    Sampler = Scope.Sampler.Sampler1;
                    break;
                default: // B and D
                    Sampler = Scope.Sampler.Sampler2;
                    break;
            }
            switch (channelData.Channel)
            {
                case Scope.Channel.A:
                    // An electrical A uses Port1 as main and Port2 as reference, and a
                    // non-electrical A reverses this. B and an existing C use the opposite
                    // pairing, while an existing D matches A.
                    if (channelData.IsElectrical)
                    {
                        MainPort = Scope.Port.Port1;
                        ReferencePort = Scope.Port.Port2;
                    }
                    else
                    {
                        MainPort = Scope.Port.Port2;
                        ReferencePort = Scope.Port.Port1;
                    }
                    break;
                case Scope.Channel.B:
                    if (channelData.IsElectrical)
                    {
                        MainPort = Scope.Port.Port2;
                        ReferencePort = Scope.Port.Port1;
                    }
                    else
                    {
                        MainPort = Scope.Port.Port1;
                        ReferencePort = Scope.Port.Port2;
                    }
                    break;
                case Scope.Channel.C:
                    if (!channelData.Exist)
                    {
                        // Swaps A's ports. For example, a non-electrical A has main Port2 and
                        // reference Port1, so an absent C gets main Port1 and reference Port2.
                        // This reads data[Scope.Channel.A].PortInterface, so A's interface must
                        // already be built.
                        MainPort = data[Scope.Channel.A].PortInterface.ReferencePort;
                        ReferencePort = data[Scope.Channel.A].PortInterface.MainPort;
                    }
                    else
                    {
                        if (channelData.IsElectrical)
                        {
                            MainPort = Scope.Port.Port2;
                            ReferencePort = Scope.Port.Port1;
                        }
                        else
                        {
                            MainPort = Scope.Port.Port1;
                            ReferencePort = Scope.Port.Port2;
                        }
                    }
                    break;
                case Scope.Channel.D:
                    if (!channelData.Exist)
                    {
                        // The same mirroring taken from channel B, so B's port interface must
                        // already exist in the data.
                        MainPort = data[Scope.Channel.B].PortInterface.ReferencePort;
                        ReferencePort = data[Scope.Channel.B].PortInterface.MainPort;
                    }
                    else
                    {
                        if (channelData.IsElectrical)
                        {
                            MainPort = Scope.Port.Port1;
                            ReferencePort = Scope.Port.Port2;
                        }
                        else
                        {
                            MainPort = Scope.Port.Port2;
                            ReferencePort = Scope.Port.Port1;
                        }
                    }
                    break;
                // Any channel other than A to D falls back to the same pairing as B.
                default:
                    if (channelData.IsElectrical)
                    {
                        MainPort = Scope.Port.Port2;
                        ReferencePort = Scope.Port.Port1;
                    }
                    else
                    {
                        MainPort = Scope.Port.Port1;
                        ReferencePort = Scope.Port.Port2;
                    }
                    break;
            }
        }

        public Scope.Sampler Sampler { get; private set; }
        public Scope.Port MainPort { get; private set; }
        public Scope.Port ReferencePort { get; private set; }
    }
}
