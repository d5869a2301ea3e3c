namespace ApplicationWaveForm
{
	/// <summary>
	/// Histogram results of one waveform (equalizer off/on): the CHistogramResults values under the names the
	/// measurement and remote code use, plus the last histogram drawn.
	/// </summary>
	internal class HistogramResultData : CHistogramResults
	{
		internal enum HistogramResultType : int
		{
			Mean = HistogramResults.Mean,
			StdDev = HistogramResults.StdDev,
			PeakToPeak = HistogramResults.PeakToPeak,
			Hits = HistogramResults.Hits
		};

		/// <summary>
		/// Histogram scaled for the display.
		/// </summary>
		public long[] LastHistogramData { get; set; }

		/// <summary>
		/// Histogram hits as counted.
		/// </summary>
		public long[] LastUnscaledHistogram { get; set; }

		public double this[HistogramResultType index]
		{
			get
			{
				return this[(HistogramResults)index];
			}
			set
			{
				this[(HistogramResults)index] = value;
			}
		}

		public string ToString(HistogramResultType Measurement)
		{
			return ToString((HistogramResults)Measurement);
		}
	}
}
