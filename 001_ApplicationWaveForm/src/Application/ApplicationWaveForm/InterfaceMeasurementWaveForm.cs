/*
 * Supplies the result-label set for a channel mask test by wrapping four Label fields that the
 * caller assigns. The interface properties return those fields. The top, center and bottom failure
 * labels always return null, so this label set holds no per-mask failure counts.
 */
using PointF = System.Drawing.PointF;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ApplicationWaveForm
{
	#region 構造体

	/// <summary>
	/// 測定マスク テスト結果ラベル類クラスを表します
	/// </summary>
	public struct MeasurementMaskTestChannelLabels : IMeasurementMaskTestResultLabels
	{
		/// <summary>
		/// These public fields are the backing labels. As a struct, a copy holds the same Label
		/// references.
		/// </summary>
		public Label valueTotalFailedSamples;
		public Label valueMaskMargin;
		public Label valueTotalSamples;
		public Label valueTotalWaveforms;

		/// <summary>
		/// 失敗したサンプルの総数ラベルを表します
		/// </summary>
		public Label TotalFailedSamples
		{
			get { return valueTotalFailedSamples; }
		}

		/// <summary>
		/// 上部マスクの失敗数ラベルを表します
		/// </summary>
		public Label TopMaskFailedSamples
		{
			// Always null; callers must check before using this or the center and bottom
			// counterparts.
			get { return null; }
		}

		/// <summary>
		/// センターマスクの失敗数ラベルを表します
		/// </summary>
		public Label CenterMaskFailedSamples
		{
			get { return null; }
		}

		/// <summary>
		/// 下のマスクの失敗数ラベルを表します
		/// </summary>
		public Label BottomMaskFailedSamples
		{
			get { return null; }
		}

		/// <summary>
		/// マスク/差し引きトレース間のマージンラベルを表します
		/// </summary>
		public Label MaskMargin
		{
			get { return valueMaskMargin; }
		}

		/// <summary>
		/// サンプルの総数ラベルを表します
		/// </summary>
		public Label TotalSamples
		{
			get { return valueTotalSamples; }
		}

		/// <summary>
		/// 波形の総数ラベルを表します
		/// </summary>
		public Label TotalWaveforms
		{
			get { return valueTotalWaveforms; }
		}
	}

	#endregion 構造体
}
