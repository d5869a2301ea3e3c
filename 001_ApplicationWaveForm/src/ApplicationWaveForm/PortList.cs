/*
 * Maps each of two channels to a main and a reference port, fixed once in the constructor from
 * each channel's scope info. The constructor fills a dictionary with exactly ChA and ChB. The
 * indexer and the four query methods only read it, so any other channel value throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using AppMngWrapper;
using WaveFormResult;

namespace ApplicationWaveForm {
    class ScopePortList {
        Dictionary<ChannelNumber, ScopePort> portTable;
        public ScopePortList(ScopeInfo infoChA, ScopeInfo infoChB) {
            portTable = new Dictionary<ChannelNumber, ScopePort>();
            ScopePort p;

            p = new ScopePort();
            // ChA takes Port1 as main when Electrical, otherwise the ports swap. ChB below mirrors
            // this, so with both Electrical ChA gets Port1/Port2 and ChB gets Port2/Port1.
            if (infoChA == ScopeInfo.Electrical) {
                p.MainPort = PortNumber.Port1;
                p.ReferencePort = PortNumber.Port2;
            }
            else {
                p.MainPort = PortNumber.Port2;
                p.ReferencePort = PortNumber.Port1;
            }
            portTable.Add(ChannelNumber.ChA, p);

            p = new ScopePort();
            if (infoChB == ScopeInfo.Electrical) {
                p.MainPort = PortNumber.Port2;
                p.ReferencePort = PortNumber.Port1;
            }
            else {
                p.MainPort = PortNumber.Port1;
                p.ReferencePort = PortNumber.Port2;
            }
            portTable.Add(ChannelNumber.ChB, p);
        }

        public ScopePort this[ChannelNumber channelNumber] {
            get {
                return portTable[channelNumber];
            }
        }

        public PortNumber GetMainPort(ChannelNumber channelNumber) {
            return portTable[channelNumber].MainPort;
        }

        public PortNumber GetReferencePort(ChannelNumber channelNumber) {
            return portTable[channelNumber].ReferencePort;
        }

        public bool IsMainPort(ChannelNumber channelNumber, PortNumber portNumber) {
            return portTable[channelNumber].MainPort == portNumber;
        }

        public bool IsReferencePort(ChannelNumber channelNumber, PortNumber portNumber) {
            return portTable[channelNumber].ReferencePort == portNumber;
        }
    }
    
    /// <summary>
    /// A struct, so the indexer returns a copy, and setting its properties leaves the table
    /// unchanged.
    /// </summary>
    struct ScopePort {
        public WaveFormResult.PortNumber MainPort { get; set; }
        public WaveFormResult.PortNumber ReferencePort { get; set; }
    }

}
