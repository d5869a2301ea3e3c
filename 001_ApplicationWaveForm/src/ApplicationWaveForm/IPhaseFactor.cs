using System;

namespace ApplicationWaveForm
{
    /// <summary>
    /// サンプル番号からUI上の位相を求めるインターフェース.
    /// </summary>
    public interface IPhaseFactor
    {
        /// <summary>
        /// 1UIあたりのサンプル数.
        /// </summary>
        double SamplePerUI { get; }

        /// <summary>
        /// サンプル番号の位相(UIの小数部).
        /// </summary>
        double GetPhaseUI(int sampleIndex);

        /// <summary>
        /// サンプル番号の位相(先頭からのUI数).
        /// </summary>
        double GetPhaseVolume(int sampleIndex);

        /// <summary>
        /// サンプル番号に加えるディザ(UI).
        /// </summary>
        double CalcDitherUI(int sampleIndex);

        /// <summary>
        /// 乱数によるディザ(UI).
        /// </summary>
        double CalcDitherUI(Random random);

        /// <summary>
        /// データ長に含まれるシンボル数.
        /// </summary>
        int GetSymbolCount(int sampleDataLength);
    }
}
