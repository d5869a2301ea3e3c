/*
 * Keeps one filter correction table per scope channel. The constructor fixes which channels exist:
 * A and B always, and C and D only when the scope data reports quad-channel mode. Its indexer
 * hides the base one, so a missing channel yields a default table instead of null.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class FilterCorrectionSaveData : Correction<Scope.Channel, FilterCorrectionTable>
    {
        public FilterCorrectionSaveData(ScopeData Data, bool empty = false)
        {
            // When empty is true, each channel gets a bare table; otherwise it gets the table from
            // CreateDefaultInstance.
            this.correction.Add(Scope.Channel.A, empty ? new FilterCorrectionTable() : FilterCorrectionTable.CreateDefaultInstance());
            this.correction.Add(Scope.Channel.B, empty ? new FilterCorrectionTable() : FilterCorrectionTable.CreateDefaultInstance());
            // In two-channel mode construction stops here, so C and D are never present in that
            // instance.
            if (!Data.QuadChannelEnabled)
                return;
            this.correction.Add(Scope.Channel.C, empty ? new FilterCorrectionTable() : FilterCorrectionTable.CreateDefaultInstance());
            this.correction.Add(Scope.Channel.D, empty ? new FilterCorrectionTable() : FilterCorrectionTable.CreateDefaultInstance());
        }

        public new FilterCorrectionTable this[Scope.Channel channel]
        {
            get
            {
                if (this.correction.TryGetValue(channel, out FilterCorrectionTable filterCorrectionTable))
                    return filterCorrectionTable;
                // The fallback table is built fresh on each read and is not stored, so changes
                // made to it are lost.
                return FilterCorrectionTable.CreateDefaultInstance();
            }
            set
            {
                // Writes to a channel the constructor did not add are silently dropped, so the
                // channel set never grows after construction.
                if (!this.correction.ContainsKey(channel))
                    return;
                this.correction[channel] = value;
            }
        }
    }
}
