namespace ApplicationWaveForm
{
	/// <summary>
	/// TJ/RJPJ/DDJ 合成ヒストグラム
	/// </summary>
	internal static class WideGraphCompositTjRjPjDdj
	{
		/// <summary>
		/// 系列 (GetNumofSample の選択)
		/// </summary>
		internal enum CompositRySeriesIndex : int
		{
			TotalJitter = 0,
			RJPJ = 1,
			DDJ = 2,
		}
	}
}
