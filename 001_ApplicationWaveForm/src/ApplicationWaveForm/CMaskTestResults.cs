/*
 * Holds the counters of one mask test, indexed by MaskTestResults, and the points that hit the
 * mask. A value of -1 marks a counter not yet measured. Clear resets every counter to -1 and
 * empties the point list, and ToString shows such a counter as "N/A".
 */
using System.Collections.Generic;
using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// マスクテストの結果
    /// </summary>
    internal class CMaskTestResults
    {
        internal enum MaskTestResults : int
        {
            TotalFailedSamples = 0,
            TopMaskFailedSamples = 1,
            CenterMaskFailedSamples = 2,
            BottomMaskFailedSamples = 3,
            TotalNumberOfSamples = 4,
            TotalNumberOfWaveforms = 5,
        };

        /// <summary>
        /// The array is sized from the enum's name count, so the enum values must stay 0 to n-1,
        /// because they are used as indices.
        /// </summary>
        private long[] MaskTestMeasurementResults = new long[System.Enum.GetNames(typeof(MaskTestResults)).Length];

        internal CMaskTestResults()
        {
            this.FailedPointList = new List<Point>();
            Clear();
        }

        /// <summary>
        /// マスクに掛かった点の一覧
        /// </summary>
        public List<Point> FailedPointList { get; private set; }

        public void Clear()
        {
            for (int i = 0; i < MaskTestMeasurementResults.Length; i++)
            {
                MaskTestMeasurementResults[i] = -1;
            }
            this.FailedPointList.Clear();
        }

        public long this[MaskTestResults index]
        {
            get
            {
                return MaskTestMeasurementResults[(int)index];
            }
            set
            {
                MaskTestMeasurementResults[(int)index] = value;
            }
        }

        public string ToString(MaskTestResults Measurement)
        {
            if (MaskTestMeasurementResults[(int)Measurement] < 0)
            {
                return ("N/A");
            }
            // Format "0" prints the whole number without group separators, for example 12345 as
            // "12345".
            return (MaskTestMeasurementResults[(int)Measurement].ToString("0"));
        }
    }
}
