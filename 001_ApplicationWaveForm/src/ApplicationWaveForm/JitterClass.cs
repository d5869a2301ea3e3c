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
			Rise = 1,
			Fall = 2,
		}
	}
}
