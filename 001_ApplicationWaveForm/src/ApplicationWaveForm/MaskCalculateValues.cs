/*
 * Holds mask polygon vertices for one channel result: one entry per PAM4 eye and one per overshoot
 * side, each starting with an empty point array.
 */
using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// マスク1つ分の計算値
    /// </summary>
    internal class MaskCalculateValue
    {
        /// <summary>マージンを含めたマスクの頂点(ピクセル座標)</summary>
        public Point[] MarginPoints { get; set; } = new Point[0];
    }

    /// <summary>
    /// マスクテストの計算値: アイ(下/中/上)の中央マスクと上下(Top/Bottom)のマスク (ScopeChannelResult.MaskTestCalcs)
    /// </summary>
    internal class MaskCalculateValues
    {
        /// <summary>
        /// The indexers cast the enum to int, so each enum's values must run from 0 to its Scope
        /// array length minus one.
        /// </summary>
        private readonly MaskCalculateValue[] eyes = new MaskCalculateValue[Scope.PAM4EyePositionArray.Length];
        private readonly MaskCalculateValue[] sides = new MaskCalculateValue[Scope.OverShootPositionArray.Length];

        public MaskCalculateValues()
        {
            MaskPositionClear();
        }

        public MaskCalculateValue this[Scope.PAM4EyePosition eye]
        {
            get { return this.eyes[(int)eye]; }
        }

        public MaskCalculateValue this[Scope.OverShootPosition side]
        {
            get { return this.sides[(int)side]; }
        }

        /// <summary>
        /// マスク位置をクリアする
        /// </summary>
        public void MaskPositionClear()
        {
            for (int i = 0; i < this.eyes.Length; i++)
            {
                // Clearing creates new objects rather than emptying the old ones, so an entry
                // fetched earlier keeps its points but is no longer reachable through the
                // indexers.
                this.eyes[i] = new MaskCalculateValue();
            }
            for (int i = 0; i < this.sides.Length; i++)
            {
                this.sides[i] = new MaskCalculateValue();
            }
        }
    }
}
