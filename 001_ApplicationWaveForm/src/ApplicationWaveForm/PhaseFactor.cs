/*
 * Maps a sample index to a phase in unit intervals (UI): the running total ("volume") and its
 * fractional part, plus dither offsets and symbol counts. GetCurrentSymbolRateFactor caches one
 * waveform factor per samples-per-UI and shift-step pair. Each waveform factor precomputes a
 * 16384-entry table in which every 128 samples add step/128 UI on top of index/samplesPerUI. The
 * DSP-adjust subclasses copy a base factor's data through protected constructors, then rotate that
 * table or add a constant offset. DCASampleDataPhaseFactor uses a plain linear phase with no
 * dither.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    public class FastCoherentEyeWaveformPhaseFactor : IPhaseFactor
    {
        /// <summary>
        /// Compared against dataRate_kHz, so in that unit the value is 40,000,000.
        /// </summary>
        public const double Threshold40G = 40 * 1000 * 1000;
        /// <summary>
        /// Setting this to true forces the step back to 1 even at high rates, and it affects every
        /// caller, since it is static.
        /// </summary>
        public static bool PhaseShiftFixed = false;

        /// <summary>
        /// Shared by all callers: equal keys return the same instance, so its tables are shared
        /// state.
        /// </summary>
        private static Dictionary<Tuple<int, int>, FastCoherentEyeWaveformPhaseFactor>
            PhaseShiftFactors = new Dictionary<Tuple<int, int>, FastCoherentEyeWaveformPhaseFactor>();
        /// <summary>
        /// The step is 2 only when the scope is not 60GHz, dataRate_kHz is at least Threshold40G
        /// and PhaseShiftFixed is false; otherwise it is 1. For example, 8 samples per UI at
        /// 50,000,000 kHz gives the key (8, 2).
        /// </summary>
        public static FastCoherentEyeWaveformPhaseFactor GetCurrentSymbolRateFactor(double dataRate_kHz, int samplesPerUI)
        {
            int phaseShiftStep = 1;

            // For new 60GHz Design Spec, Phase Shift Step need be fixed as 1
            // For ApplicationWaveForm DLL is shared in 60GHz Scope App , so
            // check if ScopeOptionManager.Instance.Is60GHzScope is true.
            if ( !ScopeOptionManager.Instance.Is60GHzScope &&
                dataRate_kHz >= Threshold40G && PhaseShiftFixed == false)
            {
                phaseShiftStep = 2;
            }

            var tuple = new Tuple<int, int>(samplesPerUI, phaseShiftStep);
            // The factor is built only on the first request for a key; building it fills a
            // 16384-entry table.
            if (!PhaseShiftFactors.ContainsKey(tuple))
            {
                PhaseShiftFactors[tuple] = new FastCoherentEyeWaveformPhaseFactor(samplesPerUI, phaseShiftStep);
            }
            return PhaseShiftFactors[tuple];
        }

        private readonly int originalSampleIndex;
        /// <summary>
        /// It is 0 for factors built from samples per UI; the copy constructor lowers it by the sum
        /// of filter tail lengths.
        /// </summary>
        public int OriginalSampleIndex
        {
            get { return originalSampleIndex; }
        }

        /// <summary>
        /// This is the table length; larger indices wrap onto it.
        /// </summary>
        protected const int numberOfSamples = 16384;
        private const int MaxPhaseCount = 128;
        private const int PhaseLoopRange = 128;
        private readonly int PhaseShiftStep;

        public double SamplePerUI { get; private set; }
        protected double[] phaseVolumeArray;

        protected double OneWaveform_PhaseVolume { get; private set; }
        /// <summary>
        /// Indices of 16384 or more are wrapped modulo the table length before the fractional part
        /// is taken.
        /// </summary>
        public double GetPhaseUI(int sampleIndex)
        {
            if (sampleIndex >= numberOfSamples)
                sampleIndex %= numberOfSamples;
            return ScopeCalculator.GetFractionalPart(phaseVolumeArray[sampleIndex]);
        }

        /// <summary>
        /// Each full wrap adds OneWaveform_PhaseVolume. With 8 samples per UI and step 1, that
        /// value is 16384/8 + 128·(1/128) = 2049. Index 16390 then gives table[6] (0.75) + 1·2049 =
        /// 2049.75, which matches the direct formula.
        /// </summary>
        public double GetPhaseVolume(int sampleIndex)
        {
            if (sampleIndex >= numberOfSamples)
            {
                int remainder = sampleIndex / numberOfSamples;
                int quotient = sampleIndex % numberOfSamples;
                return phaseVolumeArray[quotient] + remainder * OneWaveform_PhaseVolume;
            }
            return phaseVolumeArray[sampleIndex];
        }

        private readonly double DitherNoiseRatio;
        private readonly double[] DitherUIArray;
        /// <summary>
        /// Cycles every 128 indices through evenly spaced values from -0.5·ratio to just under
        /// +0.5·ratio.
        /// </summary>
        public double CalcDitherUI(int sampleIndex)
        {
            return DitherUIArray[sampleIndex % PhaseLoopRange];
        }

        /// <summary>
        /// Returns uniform dither in [-ratio/2, ratio/2) drawn from the caller's generator.
        /// </summary>
        public double CalcDitherUI(Random random)
        {
            return (random.NextDouble() - 0.5) * DitherNoiseRatio;
        }

        /// <summary>
        /// Adds PhaseShiftStep symbols per full 16384-sample block. For example, 32768 samples at 8
        /// per UI with step 2 give 4096 + 2·2 = 4100.
        /// </summary>
        public int GetSymbolCount(int sampleDataLength)
        {
            return sampleDataLength / (int)this.SamplePerUI
                + sampleDataLength / numberOfSamples * PhaseShiftStep;
        }

        /// <summary>
        /// Array fields are assigned by reference, so this factor shares the base factor's phase
        /// and dither arrays unless a subclass replaces them.
        /// </summary>
        protected FastCoherentEyeWaveformPhaseFactor(FastCoherentEyeWaveformPhaseFactor baseFactor,
            IFilterTaps[] filterTapArray)
        {
            this.originalSampleIndex = baseFactor.originalSampleIndex;
            if (filterTapArray != null)
            {
                this.originalSampleIndex -= filterTapArray.Sum(tap => tap.TailDSPLength);
            }
            this.SamplePerUI = baseFactor.SamplePerUI;
            this.PhaseShiftStep = baseFactor.PhaseShiftStep;
            this.phaseVolumeArray = baseFactor.phaseVolumeArray;
            this.OneWaveform_PhaseVolume = baseFactor.OneWaveform_PhaseVolume;
            this.DitherNoiseRatio = baseFactor.DitherNoiseRatio;
            this.DitherUIArray = baseFactor.DitherUIArray;
        }

        private FastCoherentEyeWaveformPhaseFactor(int samplePerUI, int phaseShiftStep)
        {
            this.originalSampleIndex = 0;
            this.SamplePerUI = samplePerUI;
            this.PhaseShiftStep = phaseShiftStep;
            this.phaseVolumeArray = new double[numberOfSamples];
            for (int index = 0; index < numberOfSamples; ++index)
                phaseVolumeArray[index] = CalculatePhaseVolume(index);
            this.OneWaveform_PhaseVolume = CalculatePhaseVolume(numberOfSamples);

            // Step 1 gives 1/128 = 0.0078125 UI of dither span; step 2 doubles it.
            this.DitherNoiseRatio = phaseShiftStep / (double)MaxPhaseCount;
            this.DitherUIArray = new double[PhaseLoopRange];
            for (int ditherIndex = 0; ditherIndex < PhaseLoopRange; ++ditherIndex)
            {
                var ditherRatio = ditherIndex / (double)PhaseLoopRange - 0.5;
                DitherUIArray[ditherIndex] = ditherRatio * DitherNoiseRatio;
            }
        }

        /// <summary>
        /// (index·16) % 128 cycles through 0, 16, …, 112 and then repeats, and each 128-index block
        /// adds PhaseShiftStep. For index 130 with step 1: 2080 % 128 = 32, plus 1 block gives
        /// 33/128 ≈ 0.258 UI.
        /// </summary>
        protected double CalculatePhaseUI(int index)
        {
            int internalPhaseShiftStep = ((index * 16) % MaxPhaseCount);  // phase shift each 16 sample;
            int numberOfPhaseShift = (int)(index / (double)MaxPhaseCount);
            return ((internalPhaseShiftStep + PhaseShiftStep * numberOfPhaseShift) % MaxPhaseCount)
                / (double)MaxPhaseCount;
        }

        /// <summary>
        /// Integer division counts the completed 128-sample blocks. For index 16376 with 8 per UI
        /// and step 1: 2047 + 127/128 = 2047.9921875.
        /// </summary>
        protected double CalculatePhaseVolume(int index)
        {
            double phase1 = (index / SamplePerUI);
            int numberOfPhaseShift = index / MaxPhaseCount;
            double deltaPhase = PhaseShiftStep / (double)MaxPhaseCount;
            double phase2 = numberOfPhaseShift * deltaPhase;
            return phase1 + phase2;
        }

    }

    /// <summary>
    /// Phase grows linearly as index/samplePerUI, with no periodic shift, so the symbol count is a
    /// plain division.
    /// </summary>
    public class FastCoherentEyeInterpolatePhaseFactor : IPhaseFactor
    {
        public double SamplePerUI { get { return samplePerUI; } }

        protected readonly int samplePerUI;

        public double GetPhaseUI(int sampleIndex)
        {
            return ScopeCalculator.GetFractionalPart(GetPhaseVolume(sampleIndex));
        }

        public virtual double GetPhaseVolume(int sampleIndex)
        {
            return sampleIndex / (double)samplePerUI;
        }

        /// <summary>
        /// The second argument sets the dither cycle, which is samplePerUI·argument − 1 entries;
        /// for example, 8·32 − 1 = 255.
        /// </summary>
        public static readonly FastCoherentEyeInterpolatePhaseFactor SamplePer8 =
            new FastCoherentEyeInterpolatePhaseFactor(8, 32);
        public static readonly FastCoherentEyeInterpolatePhaseFactor SamplePer16 =
            new FastCoherentEyeInterpolatePhaseFactor(16, 16);
        public static readonly FastCoherentEyeInterpolatePhaseFactor SamplePer64 =
            new FastCoherentEyeInterpolatePhaseFactor(64, 4);
        public static readonly FastCoherentEyeInterpolatePhaseFactor SamplePer64forPRBS7 =
            new FastCoherentEyeInterpolatePhaseFactor(64, 2);     // loop 2 UI to detect wrong phase

        private readonly double DitherNoiseRatio;
        private readonly int DitherLoopRange;
        private readonly double[] DitherUIArray;
        public double CalcDitherUI(int sampleIndex)
        {
            return DitherUIArray[sampleIndex % DitherLoopRange];
        }

        public double CalcDitherUI(Random random)
        {
            return (random.NextDouble() - 0.5) * DitherNoiseRatio;
        }

        public int GetSymbolCount(int sampleDataLength)
        {
            return sampleDataLength / this.samplePerUI;
        }

        protected FastCoherentEyeInterpolatePhaseFactor(FastCoherentEyeInterpolatePhaseFactor baseFactor)
        {
            this.samplePerUI = baseFactor.samplePerUI;
            this.DitherNoiseRatio = baseFactor.DitherNoiseRatio;
            this.DitherLoopRange = baseFactor.DitherLoopRange;
            this.DitherUIArray = baseFactor.DitherUIArray;
        }

        private FastCoherentEyeInterpolatePhaseFactor(int samplePerUI, int ditherLoopSymbol)
        {
            this.samplePerUI = samplePerUI;
            this.DitherNoiseRatio = 1.0 / samplePerUI;
            // DitherUIArray has DitherLoopRange entries, and CalcDitherUI(int) indexes it modulo
            // that same count.
            this.DitherLoopRange = samplePerUI * ditherLoopSymbol - 1;
            this.DitherUIArray = new double[DitherLoopRange];
            for (int ditherIndex = 0; ditherIndex < this.DitherLoopRange; ++ditherIndex)
            {
                var ditherRatio = (double)ditherIndex / (double)this.DitherLoopRange - 0.5;
                DitherUIArray[ditherIndex] = ditherRatio * DitherNoiseRatio;
            }
        }
    }

    /// <summary>
    /// Rotates the inherited phase table so entry 0 holds the phase at sample 16384 +
    /// OriginalSampleIndex, keeping it continuous. With 8 per UI, step 1 and OriginalSampleIndex
    /// −8, startIndex is 16376 and offsetUI is 2047. The tail gives 2049 − 2047 = 2, the first
    /// entry is 0.9921875, and the wrapped-around index 0 becomes 2.0.
    /// </summary>
    public class FastCoherentEyeWaveformDSPAdjustPhaseFactor : FastCoherentEyeWaveformPhaseFactor
    {
        public FastCoherentEyeWaveformDSPAdjustPhaseFactor(FastCoherentEyeWaveformPhaseFactor baseFactor,
            IFilterTaps[] filterTapArray)
            : base(baseFactor, filterTapArray)
        {
            var adjustTable = new List<double>(numberOfSamples);

            // copy Phase Volume Table to the tail of Table
            int startIndex = numberOfSamples + this.OriginalSampleIndex;
            int offsetUI = (int)CalculatePhaseVolume(startIndex);
            double tailWaveformPhaseVolume = OneWaveform_PhaseVolume - offsetUI;
            for (int index = startIndex; index < numberOfSamples; ++index)
            {
                adjustTable.Add(CalculatePhaseVolume(index) - offsetUI);
            }
            for (int index = 0; index < startIndex; ++index)
            {
                adjustTable.Add(CalculatePhaseVolume(index) + tailWaveformPhaseVolume);
            }
            this.phaseVolumeArray = adjustTable.ToArray();
        }
    }

    /// <summary>
    /// Shifts the linear phase by a constant: the converting factor's phase volume at sample 0, or
    /// 0 when no converter is given.
    /// </summary>
    public class FastCoherentEyeInterpolateDSPAdjustPhaseFactor : FastCoherentEyeInterpolatePhaseFactor
    {
        private readonly double AdjustPhaseVolume;
        public override double GetPhaseVolume(int sampleIndex)
        {
            return base.GetPhaseVolume(sampleIndex) + this.AdjustPhaseVolume;
        }

        public FastCoherentEyeInterpolateDSPAdjustPhaseFactor(FastCoherentEyeInterpolatePhaseFactor baseFactor,
            FastCoherentEyeWaveformPhaseFactor convertFactor)
            : base(baseFactor)
        {
            if (convertFactor != null)
            {
                AdjustPhaseVolume = convertFactor.GetPhaseVolume(0);
            }
            else
            {
                AdjustPhaseVolume = 0;
            }
        }
    }

    /// <summary>
    /// Samples per UI come from points/patternLength as a double, so they can be fractional. The
    /// phase starts at 0 and no dither is applied.
    /// </summary>
    public class DCASampleDataPhaseFactor : IPhaseFactor
    {
        public double SamplePerUI { get; private set; }

        public double GetPhaseUI(int sampleIndex)
        {
            return ScopeCalculator.GetFractionalPart(GetPhaseVolume(sampleIndex));
        }

        public double GetPhaseVolume(int sampleIndex)
        {
            // the delay at first sample always is zero
            return sampleIndex * (1.0 / this.SamplePerUI);
        }

        public double CalcDitherUI(int sampleIndex)
        {
            return 0;
        }

        public double CalcDitherUI(Random random)
        {
            return 0;
        }

        /// <summary>
        /// Adding 0.5 before truncation rounds the result. For example, 4096 points over a
        /// 127-symbol pattern gives about 32.25 per UI and 127 symbols.
        /// </summary>
        public int GetSymbolCount(int sampleDataLength)
        {
            return (int)(sampleDataLength / this.SamplePerUI + 0.5);
        }

        public DCASampleDataPhaseFactor(int points, int patternLength)
        {
            this.SamplePerUI = points / (double)patternLength;
        }
    }
}
