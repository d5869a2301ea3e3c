/*
 * Holds four histogram measurements (mean, standard deviation, peak-to-peak and hits) in a double
 * array indexed by the HistogramResults enum, where NaN means not measured. Clear resets every
 * slot to NaN. ToString shows NaN as N/A, hits with no decimals and the other three with two.
 */
namespace ApplicationWaveForm
{
	/// <summary>
	/// Summary description for CHistogramResults.
	/// </summary>
	internal class CHistogramResults
	{
		internal enum HistogramResults:int
		{
			Mean		=		0,
			StdDev		=		1,
			PeakToPeak	=		2,
			Hits		=		3
		};

		/// <summary>
		/// The array is sized from the enum's name count and the indexer casts members to int, so
		/// member values must stay 0 to count-1.
		/// </summary>
		private double [] HistogramMeasurementResults = new double [System.Enum.GetNames(typeof(CHistogramResults.HistogramResults)).Length];

		internal CHistogramResults()
		{
			Clear();
		}

		public void Clear()
		{			
			for(int i=0;i<HistogramMeasurementResults.Length;i++)
			{
				HistogramMeasurementResults[i] = double.NaN;
			}
		}

		public double this[HistogramResults index]
		{
			get
			{
				return HistogramMeasurementResults[(int)index];
			}
			set
			{
				HistogramMeasurementResults[(int)index] = value;
			}
		}

		public string ToString(HistogramResults Measurement)
		{
			if(double.IsNaN(HistogramMeasurementResults[(int)Measurement]))
			{
				return("N/A");
			}
			else
			{
				if(Measurement == HistogramResults.Hits)
				{
					return(HistogramMeasurementResults[(int)Measurement].ToString("0"));
				}
				else
				{
					return(HistogramMeasurementResults[(int)Measurement].ToString("0.00"));
				}
			}
		}
	}
}
