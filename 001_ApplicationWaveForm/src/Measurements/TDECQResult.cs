using System.Drawing;

namespace ApplicationWaveForm
{
	/// <summary>
	/// Result of the minimum TDECQ search: TDECQ, noise margin and the histogram windows and thresholds it used.
	/// </summary>
	internal class TDECQResult
	{
		public double TDECQ { get; set; }

		public double NoiseMargin { get; set; }

		/// <summary>
		/// Left and right histogram windows.
		/// </summary>
		public Rectangle[] XRange { get; private set; }

		/// <summary>
		/// Left/right x lower/middle/upper threshold lines.
		/// </summary>
		public Rectangle[,] Threshold { get; private set; }

		public TDECQResult()
		{
			XRange = new Rectangle[2];
			Threshold = new Rectangle[2, Scope.PAM4EyesCount];
		}
	}
}
