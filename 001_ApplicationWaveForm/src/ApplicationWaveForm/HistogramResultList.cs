/*
 * Holds one HistogramResultData for each entry of Scope.ReferenceEqualizerArray, all created up
 * front, so the indexer never has to create entries. Clear resets each entry and drops its stored
 * histograms.
 */
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    /// <summary>
    /// イコライザOff/Onごとのヒストグラム結果 (ScopeChannelResult.HistogramResults)
    /// </summary>
    internal class HistogramResultList
    {
        /// <summary>
        /// The key is the equalizer setting; an equalizer missing from the array makes the indexer
        /// throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Scope.ReferenceEqualizer, HistogramResultData> results = new Dictionary<Scope.ReferenceEqualizer, HistogramResultData>();

        public HistogramResultList()
        {
            foreach (Scope.ReferenceEqualizer equalizer in Scope.ReferenceEqualizerArray)
            {
                // This uses indexer assignment, so a duplicate in the array replaces the entry
                // instead of throwing.
                this.results[equalizer] = new HistogramResultData();
            }
        }

        public HistogramResultData this[Scope.ReferenceEqualizer equalizer]
        {
            get { return this.results[equalizer]; }
        }

        public void Clear()
        {
            foreach (var result in this.results.Values)
            {
                result.Clear();
                result.LastHistogramData = null;
                result.LastUnscaledHistogram = null;
            }
        }
    }
}
