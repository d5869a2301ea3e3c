/*
 * Tap containers that differ only in tap spacing and in which index counts as the centre. The base
 * class derives HeadDSPLength and TailDSPLength from these two. The base centre, (int)(Length /
 * 2.0 + 0.501), rounds up for odd lengths, so 5 taps give 3. The CTLE, fiber and de-embedding
 * classes use (int)(Length / 2.0) instead, so 5 taps give 2; for even lengths both forms give
 * Length / 2. Spacing is 1 sample in most classes; the others take it from the caller.
 */
using System.Linq;

namespace ApplicationWaveForm
{
    public class FastCoherentEyeDigitalFilterTaps : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// DigitalFilterはタップとタップの間隔は1で使用する.
        /// </summary>
        public override int TapSpace { get { return 1; } }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FastCoherentEyeDigitalFilterTaps(double[] taps)
            : base(taps)
        {
        }
    }
    /// <summary>
    /// The tap list and the spacing come from the same object. ToArray copies the list into the
    /// array kept by the base class.
    /// </summary>
    public class FastCoherentEyeDigitalFilterTapsWithTapSpace : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// タップの間隔を示すフィールド.
        /// </summary>
        protected int _tapSpace;

        /// <summary>
        /// タップの間隔を示すプロパティ.
        /// 演算が行われる波形はこの値に１個あたりのデータの個数を掛けて使用する.
        /// </summary>
        public override int TapSpace { get { return _tapSpace; } }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FastCoherentEyeDigitalFilterTapsWithTapSpace(SerializeListWithTapSpace taps)
            : base(taps.Tap.ToArray())
        {
            _tapSpace = taps.TapSpace;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FastCoherentEyeDigitalFilterTapsWithTapSpace(double[] taps, int tapSpace)
            : base(taps)
        {
            _tapSpace = tapSpace;
        }
    }
    /// <summary>
    /// The caller gives the centre, and it is not checked against the length. With 7 taps, spacing
    /// 2 and centre 1, HeadDSPLength is 2 and TailDSPLength is (7 − 1 − 1) × 2 = 10.
    /// </summary>
    public class FastCoherentEyeDigitalFilterTapsWithTapSpaceAndCenter : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// タップの間隔を示すフィールド.
        /// </summary>
        protected int _tapSpace;

        protected int _center;

        /// <summary>
        /// タップの間隔を示すプロパティ.
        /// 演算が行われる波形はこの値に１個あたりのデータの個数を掛けて使用する.
        /// </summary>
        public override int TapSpace { get { return _tapSpace; } }

        public override int CenterIndex { get { return _center; } }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FastCoherentEyeDigitalFilterTapsWithTapSpaceAndCenter(double[] taps, int tapSpace, int center)
            : base(taps)
        {
            _tapSpace = tapSpace;

            _center = center;
        }
    }
    public class FastCoherentEyeCTLEEqualizerTaps : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// CTLEEqualizerはタップとタップの間隔は1で使用する.
        /// </summary>
        public override int TapSpace { get { return 1; } }

        /// <summary>
        /// 5 taps give centre 2, with 2 taps on each side; 4 taps give centre 2, with 2 before and
        /// 1 after.
        /// </summary>
        public override int CenterIndex { get { return (int)(taps.Length / 2.0); } }

        public FastCoherentEyeCTLEEqualizerTaps(double[] taps)
            : base(taps)
        {
        }
    }
    public class FiberEmulationFilterTaps : FastCoherentEyeFilterTaps
    {
        public override int TapSpace { get { return 1; } }

        /// <summary>
        /// Same rounded-down centre as the CTLE class.
        /// </summary>
        public override int CenterIndex { get { return (int)(taps.Length / 2.0); } }

        public FiberEmulationFilterTaps(double[] taps)
            : base(taps)
        {
        }
    }
    public class FastCoherentEyeDeEmbeddingEqualizerTaps : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// DeEmbeddingEqualizerはタップとタップの間隔は1で使用する.
        /// </summary>
        public override int TapSpace { get { return 1; } }

        /// <summary>
        /// For an even length, this is the index where the rotation in SParameter.CalculateTaps
        /// places the transform's first sample, e.g. index 3 of 6.
        /// </summary>
        public override int CenterIndex { get { return (int)(taps.Length / 2.0); } }

        public FastCoherentEyeDeEmbeddingEqualizerTaps(double[] taps)
            : base(taps)
        {
        }
    }
    public class FastCoherentEyeReferenceEqualizerTaps : FastCoherentEyeFilterTaps
    {
        /// <summary>
        /// タップとタップの間隔は1UI分の点数で使用する.
        /// </summary>
        public override int TapSpace { get { return SamplePerUI; } }

        /// <summary>
        /// Samples per unit interval, so taps sit one UI apart. Example: 4 taps at 16 samples per
        /// UI keep the base centre 2, giving HeadDSPLength 32 and TailDSPLength 16.
        /// </summary>
        protected int SamplePerUI { get; set; }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FastCoherentEyeReferenceEqualizerTaps(double[] taps, int samplePerUI)
            : base(taps)
        {
            SamplePerUI = samplePerUI;
        }
    }
}
