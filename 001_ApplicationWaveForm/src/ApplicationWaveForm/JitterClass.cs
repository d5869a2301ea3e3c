namespace ApplicationWaveForm
{
	/// <summary>
	/// ジッタ解析の種別
	/// </summary>
	internal static class JitterClass
	{
		/// <summary>
		/// DDJ ヒストグラムのエッジ (GetNumofSample の選択。0 は全エッジ)
		/// </summary>
		internal enum DDJEdge : int
		{
			Rise = (int)Scope.MeasureEdgeType.Rising,
			Fall = (int)Scope.MeasureEdgeType.Falling,
		}
	}
}
