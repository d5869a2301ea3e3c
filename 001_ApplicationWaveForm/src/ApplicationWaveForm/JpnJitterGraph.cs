/*
 * Provides int constants for the eye-pattern graph kinds, taken from Scope. Being const, they can
 * serve as switch case labels and be compared to a GraphKind value directly.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// ジッタグラフの種類 (JitterGraphList.GraphKind の値)
    /// </summary>
    internal static class JpnJitterGraph
    {
        /// <summary>アイパターン(1画面)</summary>
        public const int Eye = Scope.GraphKindEyePattern;

        /// <summary>チャンネルごとのアイパターン</summary>
        public const int Eye1_CH1 = Scope.GraphKindEyeCHA;
        public const int Eye1_CH2 = Scope.GraphKindEyeCHB;
        public const int Eye1_CH3 = Scope.GraphKindEyeCHC;
        public const int Eye1_CH4 = Scope.GraphKindEyeCHD;

        /// <summary>チャンネルごとのイコライザ後のアイパターン</summary>
        public const int Eye2_CH1 = Scope.GraphKindEqualizedEyeCHA;
        public const int Eye2_CH2 = Scope.GraphKindEqualizedEyeCHB;
        public const int Eye2_CH3 = Scope.GraphKindEqualizedEyeCHC;
        public const int Eye2_CH4 = Scope.GraphKindEqualizedEyeCHD;
    }
}
