/*
 * Gives screen-role names to jitter graph kinds, using Scope graph-kind constants so a cast to int
 * gives the kind.
 */
namespace ApplicationWaveForm
{
	/// <summary>
	/// ジッタグラフ (ScopeData.JitterGraphManager[グラフ種別]) の番号
	/// </summary>
	internal static class JitterGraphManager
	{
		internal enum GraphIndex : int
		{
			/// <summary>
			/// Main_RJPJ carries the TJ histogram kind, while Sub_RJPJ_ChA carries the RJPJ kind.
			/// </summary>
			Main_RJPJ = Scope.GraphKindTjHistogram,
			Sub_RJPJDDJ_ChA = Scope.GraphKindTjEstimateHistogramCHA,
			Sub_RJPJDDJ_ChB = Scope.GraphKindTjEstimateHistogramCHB,
			Sub_RJPJDDJ_ChC = Scope.GraphKindTjEstimateHistogramCHC,
			Sub_RJPJDDJ_ChD = Scope.GraphKindTjEstimateHistogramCHD,
			Sub_RJPJ_ChA = Scope.GraphKindRjpjHistogram,
			Sub_ALLDDJ_WFM_DataPoints = Scope.GraphKindDdjHistogram,
			Wide_CompTJRJPJDDJ = Scope.GraphKindCompositeHistogram,
			Sub_CurrentPattern = Scope.GraphKindDdjVsBit,
			/// <summary>
			/// Bathtub kinds here are per channel, unlike Jitter.BathTub, which uses
			/// GraphKindBathtubNormal.
			/// </summary>
			BERtub_RawPattern_ChA = Scope.GraphKindBathtubCHA,
			BERtub_RawPattern_ChB = Scope.GraphKindBathtubCHB,
			BERtub_RawPattern_ChC = Scope.GraphKindBathtubCHC,
			BERtub_RawPattern_ChD = Scope.GraphKindBathtubCHD,
			Sub_PJBerTub = Scope.GraphKindPjVsFrequency,
		}
	}
}
