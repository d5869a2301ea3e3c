namespace ApplicationWaveForm
{
	/// <summary>
	/// TJ/RJPJ/DDJ 合成ヒストグラム
	/// </summary>
	internal static class WideGraphCompositTjRjPjDdj
	{
		/// <summary>
		/// 系列 (GetNumofSample の選択、CompositeHistogramCtl と同じ番号)
		/// </summary>
		internal enum CompositRySeriesIndex : int
		{
			TotalJitter = (int)CompositeHistogramCtl.TJ,
			RJPJ = (int)CompositeHistogramCtl.RJPJ,
			DDJ = (int)CompositeHistogramCtl.DDJ,
		}
	}
}
