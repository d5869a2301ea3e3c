/*
 * Pairs samplers with their sampling data and provides one shared Empty instance preset with two
 * samplers.
 */
namespace ApplicationWaveForm
{
	/// <summary>
	/// Sampling使用時のリスト同士のステータス比較・グラフ更新用クラス.
	/// </summary>
	class SamplingDataList : Correction<Scope.Sampler, SamplingData>
	{
		/// <summary>
		/// 空値の定義
		/// </summary>
		public static readonly SamplingDataList Empty;

		static SamplingDataList()
		{
			Empty = new SamplingDataList();
			// Empty holds an entry for each of Sampler1 and Sampler2, both set to
			// SamplingData.Empty, rather than having no entries.
			Empty.Add(Scope.Sampler.Sampler1, SamplingData.Empty);
			Empty.Add(Scope.Sampler.Sampler2, SamplingData.Empty);
		}

		public SamplingDataList()
		{

		}
	}
}
