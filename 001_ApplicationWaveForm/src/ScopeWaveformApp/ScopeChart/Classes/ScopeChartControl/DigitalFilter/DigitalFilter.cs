/*
 * Computes FIR coefficients for a scope's digital filter, plus companion taps that shape the
 * residual noise spectrum. The filter source is either a fixed tap set or a measured hardware
 * gain/phase response with optional corrections. Both sit behind IDigitalFilterBaseData, which
 * supplies the filter response, a Bessel target gain and a reference hardware gain on one
 * frequency grid. Spectra travel as GainPhase values and are turned into taps with AppMngWrapper
 * fft/ifft. UpdateTaps sets Taps, BaudRate, PassedFrequency and NoiseFloorStartFrequency, which
 * UpdateReduceScopeNoiseTaps then reads; in that method the Equalized step relies on TotalNoise,
 * FilteredGain and FilteredScopeNoise written only by a preceding Filtered call.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;

    internal class DigitalFilter
    {
        /// <summary>
        /// Builds the filter from measured taps sampled at GetBaudRate × samplesPerUI. FilterParam
        /// is assigned first because ValidFilterFrequencyCeil reads it. BaseData is still null
        /// while that ceiling is computed, so the ceiling comes from the filter family alone.
        /// DSPNoiseRatio and SamplesPerUI must be set before the closing UpdateTaps, which reads
        /// both.
        /// </summary>
        public DigitalFilter(FilterParameter filterParameter, double[] baseTaps, double dspNoiseRatio, int samplesPerUI)
        {
            this.FilterParam = filterParameter;
            var baudRate = GetBaudRate(filterParameter);
            this.BaseData = new DigitalFilterBaseTaps(baseTaps, baudRate * samplesPerUI,
                                                      this.FilterParam.Bandwidth * 1e9,
                                                      this.ValidFilterFrequencyCeil());
            this.DSPNoiseRatio = dspNoiseRatio;
            this.SamplesPerUI = samplesPerUI;

            // 以下の値は更新しなくてもデジタルフィルタ係数が計算できるように変更する
            this.UpdateTaps(BaseBitrate26Gbd, 1.0, 150000.0, 0.0);
        }

        /// <summary>
        /// Builds the filter from a hardware gain/phase response plus corrections. correction must
        /// be non-null, and its HardCorrection and TargetCorrection must hold non-null Gain arrays,
        /// because DigitalFilterHardGainPhase reads their Length; an empty array switches that
        /// correction off. Here the frequency ceiling comes from the measured response, not from
        /// the filter family.
        /// </summary>
        public DigitalFilter(FilterParameter filterParameter, GainPhase hard, GainPhaseCorrection correction, double dspNoiseRatio, int samplesPerUI)
        {
            this.FilterParam = filterParameter;
            this.BaseData = new DigitalFilterHardGainPhase(hard, filterParameter.Bandwidth * 1e9, correction);
            this.DSPNoiseRatio = dspNoiseRatio;
            this.SamplesPerUI = samplesPerUI;

            // 以下の値は更新しなくてもデジタルフィルタ係数が計算できるように変更する
            this.UpdateTaps(BaseBitrate26Gbd, 1.0, 150000.0, 0.0);
        }

        /// <summary>
        /// Symbol rates in Hz returned by GetBaudRate; the 26 Gbd value also seeds the
        /// constructors' first UpdateTaps.
        /// </summary>
        public const double BaseBitrate26Gbd = 25.78125e9;
        public const double BaseBitrate53Gbd = 53.125e9;
        private const double BaseBitrate112Gbd = 106.25e9;
        /// <summary>
        /// Mutable statics given in GHz and multiplied by 1e9 where used. They set the gain-clamp
        /// start in DigitalFilterHardGainPhase.CalculateFilterGainPhase and the start and end of
        /// the raised-cosine taper on the target; ValidFilterFrequency112Gbaud is also the ceiling
        /// for 112 Gbd base-tap filters.
        /// </summary>
        public static double GainLimitStartFrequency112Gbaud = 65;
        public static double RaisedCosineStartFrequency112Gbaud = 70;
        public static double ValidFilterFrequency112Gbaud = 75;
        /// <summary>
        /// When PTaps is longer than this, UpdateTaps splits it into a short full-rate filter plus
        /// a tap-spaced low-frequency filter, provided the sampling Nyquist is at least twice
        /// PassedFrequency.
        /// </summary>
        public static int ThresholdSplitLowFreqDigitalFilter = 2048;
        /// <summary>
        /// Share of noise attributed to the light source in UpdateReduceScopeNoiseTaps. At 0.0 the
        /// expression there gives 1/0 = infinity, so bandwdthNoiseRatio becomes 0 and halfDutRatio
        /// 1, weighting noise evenly over all bins.
        /// </summary>
        public static double LightSourceNoiseRatio = 0.0;

        /// <summary>
        /// Either DigitalFilterBaseTaps or DigitalFilterHardGainPhase; UpdateTaps, CalculatePTaps
        /// and ValidFilterFrequencyCeil test the concrete type and take different paths.
        /// </summary>
        private IDigitalFilterBaseData BaseData { get; set; }
        public FilterParameter FilterParam { get; private set; }
        public int SamplesPerUI { get; private set; }
        /// <summary>
        /// Working coefficients from the last UpdateTaps, normalized to sum 1 and windowed before
        /// being wrapped in Taps.
        /// </summary>
        private double[] PTaps { get; set; }
        /// <summary>
        /// Noise amplitude ratio per bin; squared and multiplied by the tap count, it gives the
        /// noise power budget in CalculatePTaps and CalculatePTaps_Previous.
        /// </summary>
        private double DSPNoiseRatio { get; set; }

        /// <summary>
        /// Inputs of the most recent UpdateTaps, kept for UpdateReduceScopeNoiseTaps and
        /// ValidFilterFrequencyCeil.
        /// </summary>
        public double BaudRate { get; private set; }
        public double NoiseCoefficient { get; private set; }
        public double FastSamplingRate { get; private set; }
        public double AveragePower { get; private set; }

        /// <summary>
        /// Main coefficients. LowFreqTaps is non-null only when UpdateTaps split the filter, and it
        /// then runs with its own tap spacing.
        /// </summary>
        public IFilterTaps Taps { get; private set; }
        public IFilterTaps LowFreqTaps { get; private set; }

        /// <summary>
        /// Noise-shaping taps from UpdateReduceScopeNoiseTaps: the first from the Filtered step,
        /// the second from the Equalized step (null when there are no equalizers).
        /// </summary>
        public IFilterTaps ReduceScopeNoiseTaps { get; internal set; }
        public IFilterTaps ReduceScopeNoiseForEqualizedTaps { get; internal set; }
        /// <summary>
        /// Estimated in the Filtered step only; a later Equalized step reuses it together with
        /// FilteredGain and FilteredScopeNoise.
        /// </summary>
        public double TotalNoise { get; private set; }
        public double FilteredScopeNoise { get; private set; }
        public double FilteredGain { get; private set; }
        public double EqualizedScopeNoise { get; private set; }
        public double BeforeEqualizerScopeNoise { get; private set; }

        /// <summary>
        /// Passband edge and noise-floor start in Hz, recomputed on every UpdateTaps.
        /// </summary>
        public double PassedFrequency { get; private set; }
        public double NoiseFloorStartFrequency { get; private set; }
        public double SamplingFrequencyRatio { get; private set; }
        /// <summary>
        /// Intermediate noise values recorded by UpdateReduceScopeNoiseTaps: noise before filtering
        /// and the scaled DUT noise after each step.
        /// </summary>
        public double DebugBeforeFilterScopeNoise { get; private set; }
        public double DebugBeforeFilterDutNoise { get; private set; }
        public double DebugFilteredDutNoise { get; private set; }
        public double DebugEqualizedDutNoise { get; private set; }
        /// <summary>
        /// One-sided spectrum: Gain[i] and Phase[i] (radians) belong to frequency i × Resolution,
        /// from DC up to Nyquist, so Length = TapLength / 2 + 1. Because the struct holds arrays,
        /// copies share them; in-place edits to Gain (AntiAliasing, the clamp in
        /// CalculateFilterGainPhase) are made on fresh or cloned arrays.
        /// </summary>
        public struct GainPhase
        {
            public double[] Gain;
            public double[] Phase;
            public double Resolution;

            public GainPhase(double[] gain, double[] phase, double resolution)
            {
                this.Gain = gain;
                this.Phase = phase;
                this.Resolution = resolution;
            }

            /// <summary>
            /// Turns a tap set of even length N into N/2 + 1 bins, with the magnitude multiplied by
            /// N as other fft results in this class are. Example: 1024 taps with a 100 GHz Nyquist
            /// give 513 bins at 100e9 / 512 ≈ 195.3 MHz.
            /// </summary>
            public static GainPhase MakeFromTaps(double[] taps, double nyquistFrequency)
            {
                var real = new double[taps.Length];
                var imaginary = new double[taps.Length];
                AppMngWrapper.fft(taps, real, imaginary, taps.Length);
                var gain = new double[(taps.Length / 2) + 1];
                var phase = new double[(taps.Length / 2) + 1];
                for(int i = 0; i < gain.Length; i++)
                {
                    gain[i] = Math.Sqrt((real[i] * real[i]) + (imaginary[i] * imaginary[i])) * taps.Length;
                    // A delay of N/2 samples multiplies bin i by e^(−jπi) = (−1)^i. Subtracting π
                    // on odd bins removes that factor, so centred taps give near-zero phase;
                    // CalculatePTaps adds −π·i back when it rebuilds taps.
                    phase[i] = Math.Atan2(imaginary[i], real[i]) - (i % 2 * Math.PI);
                }
                return new GainPhase(gain, phase, nyquistFrequency / (gain.Length - 1));
            }

            /// <summary>
            /// Cascades two responses: gains multiply and phases add. Resolutions must agree within
            /// 1% (100 MHz and 100.5 MHz pass, 102 MHz throws), and the result keeps a's
            /// resolution.
            /// </summary>
            public static GainPhase operator + (GainPhase a, GainPhase b)
            {
                if(Math.Abs(a.Resolution / b.Resolution - 1) > 0.01)
                {
                    throw new InvalidDataException("Calculation performed on data with different resolutions.");
                }
                var gain = a.Gain.Multiply(b.Gain).ToArray();
                var phase = a.Phase.Add(b.Phase).ToArray();
                return new GainPhase(gain, phase, a.Resolution);
            }

            /// <summary>
            /// Removes b from a: gains divide and phases subtract, so a − b is the response that
            /// turns b into a. Uses the same 1% resolution check as +.
            /// </summary>
            public static GainPhase operator -(GainPhase a, GainPhase b)
            {
                if(Math.Abs(a.Resolution / b.Resolution - 1) > 0.01)
                {
                    throw new InvalidDataException("Calculation performed on data with different resolutions.");
                }
                var gain = a.Gain.Divide(b.Gain).ToArray();
                var phase = a.Phase.Subtract(b.Phase).ToArray();
                return new GainPhase(gain, phase, a.Resolution);
            }

            /// <summary>
            /// Scales the gain bin by bin; the returned value shares this Phase array.
            /// </summary>
            public GainPhase GainMultiply(double[] gain)
            {
                return new GainPhase(this.Gain.Multiply(gain).ToArray(), this.Phase, this.Resolution);
            }

            /// <summary>
            /// Resamples gain and phase to a new bin spacing by passing the ratio new/old
            /// resolution to the Interpolate extension.
            /// </summary>
            public GainPhase Interpolate(double resolution)
            {
                return new GainPhase(Gain.Interpolate(resolution / Resolution).ToArray(), Phase.Interpolate(resolution / Resolution).ToArray(), resolution);
            }

            public int Length { get { return Gain.Length; } }
            /// <summary>
            /// Length of the real tap set whose spectrum this is: 513 bins correspond to 1024 taps.
            /// </summary>
            public int TapLength { get { return (Length - 1) * 2; } }
            public double Nyquist { get { return (Length - 1) * Resolution; } }
        }

        /// <summary>
        /// Corrections applied to a hardware response: a fixed HardCorrection and TargetCorrection,
        /// plus responses tabulated against average power and sampling rate and kept sorted by key.
        /// </summary>
        internal class GainPhaseCorrection
        {
            public GainPhase HardCorrection { get; }
            public GainPhase TargetCorrection { get; }
            private SortedDictionary<double, GainPhase> PowerDependency { get; }
            private SortedDictionary<double, GainPhase> SamplingRateDependency { get; }
            /// <summary>
            /// True only when both tables have entries; both dictionaries must be non-null, as Any
            /// throws on null.
            /// </summary>
            public bool IsValidDependencyCorrection
            {
                get
                {
                    return PowerDependency.Any() && SamplingRateDependency.Any();
                }
            }

            public GainPhaseCorrection(GainPhase hardCorrection, GainPhase targetCorrection, SortedDictionary<double, GainPhase> powerDependency, SortedDictionary<double, GainPhase> samplingRateDependency)
            {
                HardCorrection = hardCorrection;
                TargetCorrection = targetCorrection;
                PowerDependency = powerDependency;
                SamplingRateDependency = samplingRateDependency;
            }

            /// <summary>
            /// Interpolates each table at its own key, resampled to resolution, and cascades the
            /// two with +, so gains multiply and phases add.
            /// </summary>
            public GainPhase GetDependencyCorrection(double power, double samplingRate, double resolution)
            {
                var fromPower = Interpolate(PowerDependency, power, resolution);
                var fromSamplingRate = Interpolate(SamplingRateDependency, samplingRate, resolution);
                return fromPower + fromSamplingRate;
            }

            /// <summary>
            /// Linear interpolation between the two entries that bracket value. The window starts
            /// at the first two keys and slides up while value is at or above its upper key. With
            /// keys 0, 10 and 20, value 15 ends on 10–20 with um = 0.5, and value 5 stays on 0–10
            /// with um = 0.5. Values outside the key range extrapolate from the first or last pair.
            /// An empty table throws in First; the only caller here checks
            /// IsValidDependencyCorrection first.
            /// </summary>
            private GainPhase Interpolate(SortedDictionary<double, GainPhase> data, double value, double resolution)
            {
                if (data.Count == 1)
                {
                    return data.First().Value.Interpolate(resolution);
                }
                var lowerKey = data.First().Key;
                var setX = data.ElementAt(1).Key;
                var lowerValue = data.First().Value;
                var upperValue = data.ElementAt(1).Value;
                foreach(var a in data.Skip(2))
                {
                    if(value < setX)
                    {
                        break;
                    }
                    lowerKey = setX;
                    setX = a.Key;
                    lowerValue = upperValue;
                    upperValue = a.Value;
                }
                var um = (value - lowerKey) / (setX - lowerKey);
                var interpolateData = new GainPhase(new double[lowerValue.Length], new double[lowerValue.Length], lowerValue.Resolution);
                for(int i = 0; i < lowerValue.Length; i++)
                {
                    // Blending as complex numbers avoids averaging wrapped phases directly; the
                    // resulting phase comes back in (−π, π]. upperValue must be at least as long
                    // as lowerValue.
                    var lower = System.Numerics.Complex.FromPolarCoordinates(lowerValue.Gain[i], lowerValue.Phase[i]);
                    var upper = System.Numerics.Complex.FromPolarCoordinates(upperValue.Gain[i], upperValue.Phase[i]);
                    var inter = (lower * (1.0 - um)) + (upper * um);
                    interpolateData.Gain[i] = inter.Magnitude;
                    interpolateData.Phase[i] = inter.Phase;
                }
                return interpolateData.Interpolate(resolution);
            }
        }

        internal interface IDigitalFilterData
        {
            GainPhase CalculateFilterGainPhase(double bandwidth);
        }

        /// <summary>
        /// Common view of the two filter sources: CalculateFilterGainPhase gives the filter's own
        /// response, TargetGain the desired gain on the Resolution grid, and CalculateHardGain the
        /// reference gain used in noise estimates.
        /// </summary>
        internal interface IDigitalFilterBaseData
        {
            double Bandwidth { get; }
            double Resolution { get; }
            int GainPhaseLength { get; }
            double[] TargetGain { get; }
            GainPhase CalculateFilterGainPhase(double fastSamplingRate, double averagePower);
            double[] CalculateHardGain(double fastSamplingRate, double averagePower);
        }

        /// <summary>
        /// Response taken from a fixed tap set; it does not depend on sampling rate or power.
        /// </summary>
        internal class DigitalFilterBaseTaps :IDigitalFilterBaseData
        {
            public double[] BaseTaps { get; private set; }
            public double BaseSamplingFrequency { get; private set; }
            public double Bandwidth { get; private set; }
            public double Resolution { get { return FilterGainPhase.Resolution; } }
            public int GainPhaseLength { get { return FilterGainPhase.Length; } }
            private GainPhase FilterGainPhase { get; set; }
            private double ValidFilterFrequency { get; set; }
            public double[] TargetGain { get; private set; }

            /// <summary>
            /// Takes the spectrum of baseTaps, with Nyquist at half the base sampling frequency,
            /// and a target gain truncated to the bins below validFilterFrequency.
            /// </summary>
            public DigitalFilterBaseTaps(double[] baseTaps, double baseSamplingFrequency, double bandwidth, double validFilterFrequency)
            {
                this.BaseTaps = baseTaps;
                this.BaseSamplingFrequency = baseSamplingFrequency;
                this.Bandwidth = bandwidth;
                this.ValidFilterFrequency = validFilterFrequency;
                this.FilterGainPhase = DigitalFilter.GainPhase.MakeFromTaps(this.BaseTaps, this.BaseSamplingFrequency / 2);
                // Example: a 40e9 valid frequency at 100 MHz resolution keeps 400 bins, so
                // TargetGain can be shorter than FilterGainPhase.Gain.
                var validFilterLength = (int)(this.ValidFilterFrequency / this.Resolution);
                // The second argument simplifies to (validFilterLength − 1) × Resolution, the
                // frequency of the last kept bin. This puts the Bessel gain on the same grid as
                // FilterGainPhase.
                this.TargetGain = ScopeMathFunction.CreateBesselFilter(4, FilterGainPhase.Nyquist * (validFilterLength - 1) / (FilterGainPhase.Length - 1), this.Bandwidth, validFilterLength).Gain;
            }

            /// <summary>
            /// Ignores both inputs and returns the stored response itself. Its arrays are shared,
            /// which is why UpdateTaps clones Gain before editing it.
            /// </summary>
            public GainPhase CalculateFilterGainPhase(double fastSamplingRate, double averagePower)
            {
                return FilterGainPhase;
            }

            /// <summary>
            /// Returns TargetGain / FilterGainPhase.Gain bin by bin; both inputs are ignored.
            /// </summary>
            public double[] CalculateHardGain(double fastSamplingRate, double averagePower)
            {
                return TargetGain.Divide(FilterGainPhase.Gain).ToArray();
            }
        }

        /// <summary>
        /// Response built from a measured hardware gain/phase: the filter is target ÷ hardware,
        /// optionally corrected for power and sampling-rate dependence.
        /// </summary>
        internal class DigitalFilterHardGainPhase : IDigitalFilterBaseData
        {
            public double Bandwidth { get; private set; }
            public double Resolution { get { return HardGainPhase.Resolution; } }
            public int GainPhaseLength { get { return HardGainPhase.Length; } }
            public double ValidFilterFrequency { get; }
            public double[] TargetGain { get { return TargetGainPhase.Gain; } }
            private GainPhase HardGainPhase { get; }
            private GainPhase TargetGainPhase { get; }
            private GainPhaseCorrection Correction { get; }

            public DigitalFilterHardGainPhase(GainPhase hard, double bandwidth, GainPhaseCorrection correction)
            {
                HardGainPhase = hard;
                // HardCorrection is cascaded onto the hardware response only when it has bins.
                if (correction.HardCorrection.Length > 0)
                {
                    HardGainPhase += correction.HardCorrection;
                }
                // The usable span ends at the first bin whose gain is 0.001 or less; for example,
                // 600 leading bins above it at 100 MHz give 60e9.
                ValidFilterFrequency = HardGainPhase.Gain.TakeWhile(x => x > 0.001).Count() * HardGainPhase.Resolution;
                Bandwidth = bandwidth;
                Correction = correction;
                // The Bessel target spans the same bins and Nyquist as the hardware response, so
                // target ÷ hardware lines up bin for bin.
                var bessel = ScopeMathFunction.CreateBesselFilter(4, HardGainPhase.Nyquist, Bandwidth, HardGainPhase.Length);
                TargetGainPhase = new GainPhase(bessel.Gain, bessel.Phase, HardGainPhase.Resolution);

                if (Correction.TargetCorrection.Length > 0)
                {
                    // Stretches the correction's frequency axis by Bandwidth / 50e9 before
                    // resampling; with a 25e9 bandwidth, each correction point moves to half its
                    // original frequency.
                    var t = Bandwidth / 50e9;
                    var correct = new GainPhase(Correction.TargetCorrection.Gain, Correction.TargetCorrection.Phase, Correction.TargetCorrection.Resolution * t);
                    TargetGainPhase += correct.Interpolate(HardGainPhase.Resolution);
                    // The usable span can only shrink: it becomes the shorter of the hardware span
                    // and the span where the corrected target stays above 0.001.
                    ValidFilterFrequency = Math.Min(ValidFilterFrequency, TargetGainPhase.Gain.TakeWhile(x => x > 0.001).Count() * TargetGainPhase.Resolution);
                }
                else
                {
                    // Without a target correction, the target is tapered. Gain is 1 up to
                    // RaisedCosineStartFrequency112Gbaud, follows a half-cosine down toward 0
                    // before ValidFilterFrequency112Gbaud, and is 0 beyond, because the loop stops
                    // and the array keeps its default zeros. With the default 70 and 75 GHz, 72.5
                    // GHz gets cos(π/2)/2 + 0.5 = 0.5.
                    var raisedCosine = new double[HardGainPhase.Length];
                    for (int i = 0; i < HardGainPhase.Length; i++)
                    {
                        var frequency = i * HardGainPhase.Resolution;
                        if (frequency <= RaisedCosineStartFrequency112Gbaud * 1e9)
                        {
                            raisedCosine[i] = 1;
                        }
                        else if (frequency < ValidFilterFrequency112Gbaud * 1e9)
                        {
                            raisedCosine[i] = (Math.Cos((frequency - RaisedCosineStartFrequency112Gbaud * 1e9) / (ValidFilterFrequency112Gbaud * 1e9 - RaisedCosineStartFrequency112Gbaud * 1e9) * Math.PI) / 2) + 0.5;
                        }
                        else
                        {
                            break;
                        }
                    }
                    TargetGainPhase = TargetGainPhase.GainMultiply(raisedCosine);
                    // Bins from ValidFilterFrequency112Gbaud upward are zero, so the usable span
                    // is capped there.
                    ValidFilterFrequency = Math.Min(ValidFilterFrequency, ValidFilterFrequency112Gbaud * 1e9);
                }
            }

            /// <summary>
            /// The filter response is target ÷ (hardware × dependency correction), with phases
            /// subtracted. The parameters are named averagePower first, matching the positional
            /// call in UpdateTaps. The dependency correction is added only when both tables have
            /// entries.
            /// </summary>
            public GainPhase CalculateFilterGainPhase(double averagePower, double fastSamplingRate)
            {
                var current = HardGainPhase;
                if (Correction.IsValidDependencyCorrection)
                {
                    current += Correction.GetDependencyCorrection(averagePower, fastSamplingRate, HardGainPhase.Resolution);
                }
                // The − operator gives filterData new arrays, so the clamp below leaves
                // TargetGainPhase and HardGainPhase untouched.
                var filterData = TargetGainPhase - current;
                double minValue = -999;
                // From GainLimitStartFrequency112Gbaud upward, the gain may not rise above its
                // value at the first bin of that range. minValue is set once from that bin and
                // never lowered, so 3, 4, 2 become 3, 3, 2.
                for (int i = (int)(GainLimitStartFrequency112Gbaud * 1e9 / filterData.Resolution); i < filterData.Length; i++)
                {
                    if (minValue < 0)
                    {
                        minValue = filterData.Gain[i];
                    }
                    else if (filterData.Gain[i] > minValue)
                    {
                        filterData.Gain[i] = minValue;
                    }
                }
                return filterData;
            }

            /// <summary>
            /// Returns the stored hardware response after HardCorrection, ignoring both inputs.
            /// </summary>
            public double[] CalculateHardGain(double averagePower, double fastSamplingRate)
            {
                return HardGainPhase.Gain;
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins: five filters with fixed rates, then the
        /// 112 and 53 Gbd families, with the 26 Gbd constant for everything else.
        /// </summary>
        public static double GetBaudRate(FilterParameter filterParameter)
        {
            double baseBitrate;
            if (Scope.Filter.Digital_53p12G == filterParameter.Filter)
            {
                baseBitrate = DigitalFilter.BaseBitrate112Gbd;
            }
            else if (Scope.Filter.Digital_53p96G == filterParameter.Filter)
            {
                baseBitrate = 107.912e9;
            }
            else if (Scope.Filter.Digital_56p25G == filterParameter.Filter)
            {
                baseBitrate = 112.5e9;
            }
            else if (Scope.Filter.Digital_56p71G == filterParameter.Filter)
            {
                baseBitrate = 113.4375e9;
            }
            else if (Scope.Filter.Digital_57p55G == filterParameter.Filter)
            {
                baseBitrate = 115.103e9;
            }
            else if (ScopeChannelData.Is112GBdDigitalFilter(filterParameter))
            {
                baseBitrate = DigitalFilter.BaseBitrate112Gbd;
            }
            else if (ScopeChannelData.Is53GBdDigitalFilter(filterParameter))
            {
                baseBitrate = DigitalFilter.BaseBitrate53Gbd;
            }
            else
            {
                baseBitrate = DigitalFilter.BaseBitrate26Gbd;
            }
            return baseBitrate;
        }

        /// <summary>
        /// Rebuilds Taps and LowFreqTaps for a baud rate. The sampling rate is BaudRate ×
        /// SamplesPerUI, and Nyquist is half of it; 106.25e9 × 4 gives a 212.5e9 Nyquist. Tap sets
        /// of at most 512 go to UpdateTaps_Previous. Otherwise the response is phase-adjusted,
        /// anti-aliased, resized to the new Nyquist and turned into taps with a noise floor above
        /// PassedFrequency, then normalized and windowed.
        /// </summary>
        public void UpdateTaps(double baudRate, double noiseCoefficient, double fastSamplingRate, double averagePower)
        {
            // BaudRate has to be stored before CalculatePassedFrequency, because
            // ValidFilterFrequencyCeil caps hardware filters at 1.3 × BaudRate.
            this.BaudRate = baudRate;
            this.NoiseCoefficient = noiseCoefficient;
            this.FastSamplingRate = fastSamplingRate;
            this.AveragePower = averagePower;

            var nyquistFrequency = this.BaudRate * this.SamplesPerUI / 2;

            PassedFrequency = CalculatePassedFrequency(nyquistFrequency);
            // Throws NotImplementedException for filters outside the 26, 53 and 112 Gbd families,
            // so such filters cannot be constructed.
            NoiseFloorStartFrequency = CalculateNoiseFloorStartFrequency();

            // 旧のタイプの方式を使っていれば、その計算を行う
            var baseTaps = this.BaseData as DigitalFilterBaseTaps;
            // The short-tap path sets Taps itself and leaves LowFreqTaps null.
            if (baseTaps != null && baseTaps.BaseTaps.Length <= 512)
            {
                this.UpdateTaps_Previous(baudRate, noiseCoefficient, baseTaps);
                return;
            }

            // DigitalFilterBaseTaps ignores both arguments.
            var original = BaseData.CalculateFilterGainPhase(averagePower, fastSamplingRate);
            var resolution = original.Resolution;
            // RemovePhaseRotate gets the band 0.2–0.3 × BaudRate as its reference range.
            original.Phase = ScopeMathFunction.RemovePhaseRotate(original.Phase, resolution, BaudRate * 0.2, BaudRate * 0.3);
            // The clone keeps AntiAliasing from zeroing the stored response of
            // DigitalFilterBaseTaps, whose CalculateFilterGainPhase returns its own arrays.
            original.Gain = (double[])original.Gain.Clone();
            AntiAliasing(original, nyquistFrequency);
            // p is the response on the new Nyquist; later steps use its Resolution, Gain, Phase
            // and TapLength.
            var p = CalculateInterpolation(original, nyquistFrequency);
            this.PTaps = CalculatePTaps(p);

            // Dividing by the sum sets the DC gain to 1; a zero sum would yield infinities or NaN.
            var taps_sum = this.PTaps.Sum();
            this.PTaps = this.PTaps.Select(value => value / taps_sum).ToArray();

            if (PTaps.Length > ThresholdSplitLowFreqDigitalFilter)
            {
                // Example: a 212.5e9 Nyquist with a 75e9 PassedFrequency gives tapSpace 2 (floor
                // of 2.83); the split happens only for 2 or more.
                int tapSpace = (int)Math.Floor(nyquistFrequency / PassedFrequency);
                int validGainIndex = Math.Max((int)Math.Floor(PassedFrequency / p.Resolution), 1);
                if (tapSpace > 1)
                {
                    // Keeps the central TapLength / 16 taps, rounded up to an even count: 4096
                    // taps give 256, and a quotient of 249 becomes 250.
                    var cutTapLength = p.TapLength / 16;
                    cutTapLength = ((cutTapLength + 1) / 2) * 2;
                    var startIndex = (p.TapLength - cutTapLength) / 2;
                    this.PTaps = PTaps.Skip(startIndex).Take(cutTapLength).ToArray();
                    // DC-adjusted windowing keeps the short filter's sum at exactly 1.
                    this.CalculateWindow(this.PTaps, true);

                    // Zero-pads the short filter back to TapLength at its original position, so
                    // its spectrum uses the same bins as p.
                    var cutTap = GainPhase.MakeFromTaps(Enumerable.Repeat(0.0, startIndex).Concat(PTaps).Concat(Enumerable.Repeat(0.0, p.TapLength - startIndex - PTaps.Length)).ToArray(), nyquistFrequency);
                    // The low-frequency filter runs on every tapSpace-th sample with TapLength /
                    // tapSpace taps. Its bin spacing (fs / tapSpace) / (TapLength / tapSpace)
                    // therefore equals p.Resolution, and index i means the same frequency in both
                    // spectra. For example, 4096 taps with tapSpace 2 give 2048 taps.
                    var lowFreqTapLength = (int)Math.Round(p.TapLength / (double)tapSpace);
                    // Bins at and above validGainIndex keep a flat gain with zero phase, scaled by
                    // 1/N as in CalculatePTaps.
                    var reGain = Enumerable.Repeat(1.0 / lowFreqTapLength, lowFreqTapLength).ToArray();
                    var imGain = new double[lowFreqTapLength];
                    // Phase still needed after the short filter: target phase minus short-filter
                    // phase, adjusted over the same band as at the start of UpdateTaps.
                    double[] phaseDiff = new double[validGainIndex];
                    for (int i = 0; i < validGainIndex; i++)
                    {
                        phaseDiff[i] = p.Phase[i] - cutTap.Phase[i];
                    }
                    var resolution1 = p.Resolution;
                    phaseDiff = ScopeMathFunction.RemovePhaseRotate(phaseDiff, resolution1, BaudRate * 0.2, BaudRate * 0.3);

                    for(int i = 0; i < validGainIndex; i++)
                    {
                        // The required gain is the target normalized to its DC value, matching
                        // PTaps' DC gain of 1, divided by what the short filter already supplies.
                        // The conjugate mirror keeps the ifft output real.
                        var gain = p.Gain[i] / p.Gain[0] / cutTap.Gain[i];
                        var phase = phaseDiff[i];
                        reGain[i] = (gain * Math.Cos(phase)) / (double)lowFreqTapLength;
                        imGain[i] = (gain * Math.Sin(phase)) / (double)lowFreqTapLength;
                        if (i != 0)
                        {
                            reGain[lowFreqTapLength - i] = reGain[i];
                            imGain[lowFreqTapLength - i] = -imGain[i];
                        }
                    }
                    var lowFreqTap = new double[lowFreqTapLength];
                    AppMngWrapper.ifft(reGain, imGain, lowFreqTap, lowFreqTapLength);
                    // Rotating by half the length moves the impulse from index 0 to the centre.
                    lowFreqTap = lowFreqTap.Skip(lowFreqTapLength / 2).Concat(lowFreqTap.Take(lowFreqTapLength / 2)).ToArray();
                    this.CalculateWindow(lowFreqTap, true);

                    this.Taps = new FastCoherentEyeDigitalFilterTaps(this.PTaps);
                    this.LowFreqTaps = new FastCoherentEyeDigitalFilterTapsWithTapSpace(lowFreqTap, tapSpace);
                    return;
                }
            }
            // In the unsplit path the window is applied without DC adjustment, and LowFreqTaps is
            // cleared.
            this.CalculateWindow(this.PTaps);

            this.Taps = new FastCoherentEyeDigitalFilterTaps(this.PTaps);
            this.LowFreqTaps = null;
        }

        /// <summary>
        /// Builds taps that keep the main filter's passband and set a flat stopband, so the
        /// residual noise matches a target share, and records the resulting noise figures. The
        /// Filtered step estimates TotalNoise from samplingData and builds ReduceScopeNoiseTaps.
        /// The Equalized step reuses TotalNoise and FilteredGain from a prior Filtered call, folds
        /// in the equalizers' gain and builds ReduceScopeNoiseForEqualizedTaps. UpdateTaps must
        /// have set Taps first.
        /// </summary>
        public void UpdateReduceScopeNoiseTaps(double[] samplingData, IFilterTaps[] equalizers, Scope.NoiseCoefficientMode noiseCoefficientMode, double scopeNoise, Scope.FilteredStep filteredStep)
        {
            // With no equalizers the Equalized step has nothing to shape: its taps are cleared and
            // both equalized noise figures equal FilteredScopeNoise.
            if (equalizers.Length == 0 && filteredStep == Scope.FilteredStep.Equalized)
            {
                this.ReduceScopeNoiseForEqualizedTaps = null;
                this.EqualizedScopeNoise = this.FilteredScopeNoise;
                this.BeforeEqualizerScopeNoise = this.FilteredScopeNoise;
                return;
            }
            var samplingFrequency = this.BaudRate * this.SamplesPerUI;
            double gain;
            double remainScopeNoise;

            // The common FFT length is the longest of the main taps and each equalizer's span
            // (Taps.Length × TapSpace), so every equalizer fits when spread out below.
            int tapLengthCommon = this.Taps.Taps.Length;
            if (filteredStep == Scope.FilteredStep.Equalized)
            {
                foreach (var e in equalizers)
                {
                    var eTapLength = e.Taps.Length * e.TapSpace;
                    if (tapLengthCommon < eTapLength)
                    {
                        tapLengthCommon = eTapLength;
                    }
                }
            }
            var expandedTap = this.Taps.Taps.Extend(tapLengthCommon, 0.0);
            // A circular shift by half the original length moves the centre tap to index 0, so a
            // centred symmetric filter gets near-zero phase in the FFT.
            expandedTap = expandedTap.Skip(this.Taps.Taps.Length / 2).Concat(expandedTap.Take(this.Taps.Taps.Length / 2));
            var taps = expandedTap.ToArray();
            // Bin count and spacing of the common grid; 425e9 samples/s and 4096 taps give 2049
            // bins about 103.8 MHz apart.
            int gainLength = tapLengthCommon / 2 + 1;
            double h = samplingFrequency / tapLengthCommon;

            if (filteredStep == Scope.FilteredStep.Filtered)
            {
                int halfLength = samplingData.Length / 2 + 1;
                // The noise floor is read from bins at or above NoiseFloorStartFrequency up to
                // Nyquist; if that start lies past Nyquist, TotalNoise is 0.
                int startIndex = (int)Math.Ceiling(samplingData.Length * this.NoiseFloorStartFrequency / samplingFrequency);
                int currentLength = halfLength - startIndex;
                if (0 < currentLength)
                {
                    var dataRe = new double[samplingData.Length];
                    var dataIm = new double[samplingData.Length];
                    AppMngWrapper.fft(samplingData, dataRe, dataIm, samplingData.Length);
                    var spectrum = new double[currentLength];
                    for (int i = startIndex; i < halfLength; i++)
                    {
                        var power = (dataRe[i] * dataRe[i]) + (dataIm[i] * dataIm[i]);
                        spectrum[i - startIndex] = power;
                    }
                    // Keeps only the quietest (100 − RemoveRatio_EstimateTotalNoise)% of those
                    // bins, dropping the strongest ones. It then scales their mean power by the
                    // record length and divides by a polynomial correction in that percentage. If
                    // removeLength truncates to 0, the result is NaN.
                    var removeLength = (int)(currentLength * (100 - ScopeData.RemoveRatio_EstimateTotalNoise) / 100);
                    var calcNoise = spectrum.OrderBy(a => a).Take(removeLength).Sum();
                    var q = ScopeData.RemoveRatio_EstimateTotalNoise;
                    var correction = (((((1.7066e-8 * q - 1.1565e-6) * q + 3.1074e-5) * q - 4.2585e-4) * q + 3.3176e-3) * q - 2.5458e-2) * q + 1;
                    this.TotalNoise = Math.Sqrt(calcNoise * samplingData.Length / removeLength);
                    this.TotalNoise /= correction;
                }
                else
                {
                    this.TotalNoise = 0;
                }
            }
            // DUT noise is what remains after removing scope noise in quadrature: a total of 5 and
            // scope noise of 3 give 4, and a total at or below the scope noise gives 0.
            var dutNoise = (this.TotalNoise > scopeNoise) ? Math.Sqrt((this.TotalNoise * this.TotalNoise) - (scopeNoise * scopeNoise)) : 0;

            // passedLength counts bins from DC through PassedFrequency, and cutLength counts all
            // two-sided bins outside them. With 4096 taps at 425e9 and 75e9 passed, these are 723
            // and 4096 − 1446 + 1 = 2651.
            var passedLength = (int)Math.Ceiling(tapLengthCommon * this.PassedFrequency / samplingFrequency);
            var cutLength = tapLengthCommon - passedLength * 2 + 1;
            var preRe = new double[tapLengthCommon];
            var preIm = new double[tapLengthCommon];
            AppMngWrapper.fft(taps, preRe, preIm, tapLengthCommon);
            var amplitude = new double[passedLength];
            for (int i = 0; i < passedLength; i++)
            {
                // The main filter's passband magnitude, scaled by the FFT length like the other
                // spectra here.
                amplitude[i] = Math.Sqrt((preRe[i] * preRe[i]) + (preIm[i] * preIm[i])) * tapLengthCommon;
            }

            // Target and hardware gains are resampled from BaseData.Resolution to this grid's
            // spacing h.
            var targetGain = this.BaseData.TargetGain.Interpolate(h / this.BaseData.Resolution).ToArray();
            var hardGain = this.BaseData.CalculateHardGain(this.AveragePower, this.FastSamplingRate).Interpolate(h / this.BaseData.Resolution).ToArray();
            // bandCutStart counts the BaseData-resolution bins below 1e9 Hz.
            int bandCutStart = (int)(1e9 / this.BaseData.Resolution);
            // Noise weights give a share bandwdthNoiseRatio² spread over the first bandCutStart
            // bins and a share halfDutRatio² spread over all gainLength bins. With
            // LightSourceNoiseRatio 0, every bin gets 1/gainLength.
            var bandwdthNoiseRatio = Math.Sqrt(1 / (1 + Math.Pow((1 / LightSourceNoiseRatio) - 1, 2)));
            var halfDutRatio = Math.Sqrt(1 - (bandwdthNoiseRatio * bandwdthNoiseRatio));
            double inBandwidthNoiseRatio = bandwdthNoiseRatio * bandwdthNoiseRatio / bandCutStart + halfDutRatio * halfDutRatio / gainLength;
            double outBandwidthNoiseRatio = halfDutRatio * halfDutRatio / gainLength;
            var noiseRatio = Enumerable.Repeat(inBandwidthNoiseRatio, bandCutStart).Concat(Enumerable.Repeat(outBandwidthNoiseRatio, gainLength - bandCutStart));

            // taps_, gain and remainScopeNoise are outputs that the local function below writes
            // through its closure.
            var filterLength = tapLengthCommon;
            var taps_ = new double[filterLength];

            //指定されたノイズ成分に基づいてタップを計算し、残りのスコープノイズを計算するローカル関数
            void CalcTapsAndRemainScopeNoise(double dutRatio, double scopeRatio, IEnumerable<double> filterLowGain, double filterHighGain, bool isEqualizer)
            {
                // The target noise combines the scaled DUT and scope shares in quadrature, as a
                // fraction of TotalNoise. NPowerSub is that fraction as power summed over
                // filterLength bins; filterLowGainSum is the two-sided passband power, counting DC
                // once and every other bin twice.
                var dutNoise_ = dutNoise * dutRatio;
                var scopeNoise_ = scopeNoise * scopeRatio;
                var ratio = Math.Sqrt((dutNoise_ * dutNoise_) + (scopeNoise_ * scopeNoise_)) / TotalNoise;
                var NPowerSub = ratio * ratio * filterLength;
                var filterLowGainSum = Math.Pow(filterLowGain.ElementAt(0), 2) + (2 * filterLowGain.Skip(1).Squared().Sum());
                // If the passband leaves room, the stopband gain fills the remainder evenly:
                // NPowerSub 1024, passband 600, 2651 stopband bins and filterHighGain 1 give
                // sqrt(424 / 2651) ≈ 0.4. Otherwise the stopband is closed, and the scope noise
                // left is what the passband alone passes minus the DUT share.
                if (filterLowGainSum < NPowerSub && cutLength > 0 && filterHighGain >= 0.01)
                {
                    gain = Math.Sqrt((NPowerSub - filterLowGainSum) / cutLength) / filterHighGain;
                    remainScopeNoise = scopeNoise_;
                }
                else
                {
                    gain = 0;
                    var temp = Math.Sqrt(filterLowGainSum / filterLength) * TotalNoise;
                    remainScopeNoise = Math.Sqrt((temp * temp) - (dutNoise_ * dutNoise_));
                }

                // The spectrum is the passband bins, then cutLength stopband bins of constant real
                // gain, then the passband mirror, filterLength bins in all. The equalizer variant
                // uses a flat unit passband; the other keeps the main filter's own passband
                // values. With cutLength of 0 or less, taps_ stays all zero.
                if (cutLength > 0)
                {
                    double[] reGain;
                    double[] imGain;
                    if (isEqualizer)
                    {
                        reGain = Enumerable.Repeat(1.0 / filterLength, passedLength)
                                           .Concat(Enumerable.Repeat(gain / filterLength, cutLength))
                                           .Concat(Enumerable.Repeat(1.0 / filterLength, passedLength - 1))
                                           .ToArray();
                        imGain = Enumerable.Repeat(0.0, filterLength).ToArray();
                    }
                    else
                    {
                        reGain = preRe.Take(passedLength).Concat(Enumerable.Repeat(gain / filterLength, cutLength)).Concat(preRe.Skip(preRe.Length - passedLength + 1)).ToArray();
                        imGain = preIm.Take(passedLength).Concat(Enumerable.Repeat(0.0, cutLength)).Concat(preIm.Skip(preIm.Length - passedLength + 1)).ToArray();
                    }
                    AppMngWrapper.ifft(reGain, imGain, taps_, filterLength);
                    // Centres the impulse, as in UpdateTaps.
                    taps_ = taps_.Skip(filterLength / 2).Concat(taps_.Take(filterLength / 2)).ToArray();
                }
            }

            // Reference noise power: hardware gain times noise weight, squared and summed without
            // the DC bin.
            double sum = hardGain.Multiply(noiseRatio).Skip(1).Squared().Sum();

            if (filteredStep == Scope.FilteredStep.Filtered)
            {
                // num scales DUT noise by the RMS ratio of target to hardware over the weighted
                // bins, times NoiseCoefficient; the switch then picks the scope share by mode,
                // with Reduce asking for none.
                double num = Math.Sqrt(targetGain.Multiply(noiseRatio).Skip(1).Squared().Sum() / sum) * this.NoiseCoefficient;
                double num2;
                switch (noiseCoefficientMode)
                {
                    case Scope.NoiseCoefficientMode.PreserveNewAll: num2 = Math.Sqrt(targetGain.Skip(1).Squared().Sum() / hardGain.Skip(1).Squared().Sum()); break;
                    case Scope.NoiseCoefficientMode.PreserveNew: num2 = Math.Sqrt(amplitude.Skip(1).Squared().Sum() / gainLength); break;
                    case Scope.NoiseCoefficientMode.Reduce: num2 = 0.0; break;
                    default: throw new NotImplementedException("NoiseCoefficientModeのcase文が不足している");
                }

                // With filterHighGain 1, the stopband gain is used as computed at this stage.
                CalcTapsAndRemainScopeNoise(num, num2, amplitude, 1, false);
                this.ReduceScopeNoiseTaps = new FastCoherentEyeDigitalFilterTaps(taps_.ToArray());

                // FilteredGain becomes the stopband reference for a later Equalized step.
                this.FilteredGain = gain;
                this.FilteredScopeNoise = remainScopeNoise;
                this.DebugBeforeFilterDutNoise = dutNoise;
                this.DebugBeforeFilterScopeNoise = scopeNoise;
                this.DebugFilteredDutNoise = dutNoise * num;
            }

            if (filteredStep == Scope.FilteredStep.Equalized)
            {
                // Cumulative magnitude of all equalizers on the common grid, starting from 1.
                var currentEqualizerGain = Enumerable.Repeat(1.0, gainLength).ToArray();
                foreach (var egq in equalizers)
                {
                    var egfTap = new double[filterLength];
                    // Each equalizer is spread out by placing its taps TapSpace apart. Starting at
                    // index 0 only adds linear phase, so the magnitude used here is unaffected.
                    // The sizing at the top guarantees the last index, (Length − 1) × TapSpace,
                    // fits.
                    for (int i = 0; i < egq.Taps.Length; i++)
                    {
                        egfTap[i * egq.TapSpace] = egq.Taps[i];
                    }
                    var egfPreRe = new double[filterLength];
                    var egfPreIm = new double[filterLength];
                    AppMngWrapper.fft(egfTap, egfPreRe, egfPreIm, filterLength);
                    for (int i = 0; i < gainLength; i++)
                    {
                        currentEqualizerGain[i] *= Math.Sqrt(egfPreRe[i] * egfPreRe[i] + egfPreIm[i] * egfPreIm[i]) * filterLength;
                    }
                }
                {
                    // Same as the Filtered step, with the equalizers' magnitude folded into every
                    // gain.
                    var num = Math.Sqrt(targetGain.Multiply(noiseRatio).Multiply(currentEqualizerGain).Skip(1).Squared().Sum() / sum) * this.NoiseCoefficient;
                    double num2;
                    switch (noiseCoefficientMode)
                    {
                        case Scope.NoiseCoefficientMode.PreserveNewAll: num2 = Math.Sqrt(targetGain.Multiply(currentEqualizerGain).Skip(1).Squared().Sum() / hardGain.Skip(1).Squared().Sum()); break;
                        case Scope.NoiseCoefficientMode.PreserveNew: num2 = Math.Sqrt(amplitude.Multiply(currentEqualizerGain).Skip(1).Squared().Sum() / gainLength); break;
                        case Scope.NoiseCoefficientMode.Reduce: num2 = 0.0; break;
                        default: throw new NotImplementedException("NoiseCoefficientModeのcase文が不足している");
                    }

                    // The stopband reference is the Filtered-step gain times the mean equalizer
                    // gain over bins from passedLength on; if that product is below 0.01, the
                    // stopband is closed.
                    CalcTapsAndRemainScopeNoise(num, num2, amplitude.Multiply(currentEqualizerGain), this.FilteredGain * currentEqualizerGain.Skip(passedLength).Mean(), true);

                    this.CalculateWindow(taps_);

                    // Pads both ends so that half the length minus one becomes a multiple of
                    // SamplesPerUI. With 4096 taps at 3 samples per UI, 2047 mod 3 = 1, so 2 zeros
                    // each side give 4100 taps and 2049 mod 3 = 0. At 4 per UI, one zero each side
                    // gives 4098.
                    var irreducibly = (tapLengthCommon / 2 - 1) % this.SamplesPerUI;
                    if (irreducibly != 0)
                    {
                        taps_ = Enumerable.Repeat(0.0, this.SamplesPerUI - irreducibly)
                                           .Concat(taps_)
                                           .Concat(Enumerable.Repeat(0.0, this.SamplesPerUI - irreducibly))
                                           .ToArray();
                    }
                    this.ReduceScopeNoiseForEqualizedTaps = new FastCoherentEyeDigitalFilterTaps(taps_.ToArray());

                    this.EqualizedScopeNoise = remainScopeNoise;
                    // Noise before equalization is the remaining noise divided by the equalizers'
                    // RMS amplification over the main filter's passband.
                    this.BeforeEqualizerScopeNoise = remainScopeNoise / Math.Sqrt(amplitude.Multiply(currentEqualizerGain).Skip(1).Squared().Sum() / amplitude.Skip(1).Squared().Sum());
                    this.DebugEqualizedDutNoise = dutNoise * num;
                }
            }
        }

        /// <summary>
        /// Applies a Hann window in place, w[i] = 0.5 − 0.5·cos(2πi/(N−1)), which is 0 at both ends
        /// and 1 at the centre. With adjustDC, a constant o is first subtracted from every tap so
        /// that the windowed sum is exactly 1. Since Σ(t − o)w = Σtw − oΣw, choosing o = (Σtw −
        /// 1)/Σw makes that sum 1.
        /// </summary>
        private void CalculateWindow(double[] taps, bool adjustDC = false)
        {
            if(adjustDC)
            {
                double sumOfTaps = 0;
                double sumOfWindow = 0;
                for(int i = 0; i < taps.Length; i++)
                {
                    var windowCoefficient = 0.5 - (0.5 * Math.Cos(2 * Math.PI * i / (taps.Length - 1)));
                    sumOfTaps += taps[i] * windowCoefficient;
                    sumOfWindow += windowCoefficient;
                }
                double offset = (sumOfTaps - 1) / sumOfWindow;
                for(int t = 0; t < taps.Length; t++)
                {
                    var windowCoefficient = 0.5 - (0.5 * Math.Cos(2 * Math.PI * t / (taps.Length - 1)));
                    taps[t] = (taps[t] - offset) * windowCoefficient;
                }
                return;
            }

            for(int i = 0; i < taps.Length; i++)
            {
                //Hann window
                var windowCoefficient = 0.5 - (0.5 * Math.Cos(2 * Math.PI * i / (taps.Length - 1)));
                taps[i] *= windowCoefficient;
            }
        }

        /// <summary>
        /// If the new Nyquist is below the usable-frequency ceiling, zeroes gain in place from
        /// Nyquist / 1.3 upward; a 50e9 Nyquist clears bins from about 38.5e9.
        /// </summary>
        private void AntiAliasing(GainPhase gainphase, double nyquistFrequency)
        {
            if (this.OccurAliasing(nyquistFrequency))
            {
                for (int i = (int)Math.Floor(nyquistFrequency / 1.3 / gainphase.Resolution); i < gainphase.Length; i++)
                {
                    gainphase.Gain[i] = 0;
                }
            }
        }

        /// <summary>
        /// Resizes a response to end at nyquistFrequency. Within 1% it is returned unchanged, with
        /// the same arrays. Otherwise the bin count becomes round(Nyquist / Resolution) + 1, gain
        /// and phase are truncated or zero-padded, and Resolution is reset so the last bin sits
        /// exactly on Nyquist. For example, 100 MHz bins and a 50e9 target give 501 bins.
        /// </summary>
        private static GainPhase CalculateInterpolation(GainPhase gainphase, double nyquistFrequency)
        {
            var ratio = nyquistFrequency / gainphase.Nyquist;
            if (0.99 < ratio && ratio < 1.01)
            {
                return gainphase;
            }
            var length = Math.Max((int)Math.Round(nyquistFrequency / gainphase.Resolution) + 1, 1);
            if (length == gainphase.Length)
            {
                return gainphase;
            }
            double[] gain;
            double[] phase;
            if (length < gainphase.Length)
            {
                gain = gainphase.Gain.Take(length).ToArray();
                phase = gainphase.Phase.Take(length).ToArray();
            }
            else
            {
                gain = gainphase.Gain.Concat(Enumerable.Repeat(0.0, length - gainphase.Length)).ToArray();
                phase = gainphase.Phase.Concat(Enumerable.Repeat(0.0, length - gainphase.Length)).ToArray();
            }
            return new GainPhase(gain, phase, nyquistFrequency / (length - 1));
        }

        /// <summary>
        /// Builds taps of gainphase.TapLength. Passband bins keep the response; bins above
        /// PassedFrequency get a constant noise magnitude sized so total power reaches
        /// DSPNoiseRatio² × TapLength. A ratio of 0.01 with 4096 taps gives a budget of 0.4096.
        /// Passband power above the budget leaves only the base-tap term in the stopband.
        /// </summary>
        private double[] CalculatePTaps(GainPhase gainphase)
        {
            var passedLength = Math.Max((int)Math.Floor(this.PassedFrequency / gainphase.Resolution), 1);

            int tapLength = gainphase.TapLength;
            double Poriginal = (this.DSPNoiseRatio * this.DSPNoiseRatio) * tapLength;
            // Passband power is counted two-sided as 2 × Σ gain² over DC through passedLength,
            // then adjusted by CorrectNoiseGain.
            double Pgain = gainphase.Gain.Take(passedLength + 1).Select(gain => gain * gain).Sum() * 2;
            Pgain = this.CorrectNoiseGain(Pgain);
            double Pnegative = Poriginal - Pgain;
            if (Pnegative < 0)
            {
                Pnegative = 0;
            }
            // Number of stopband bins over the two-sided spectrum.
            var outOfPassedFrequency = tapLength - ((passedLength * 2) - 1);
            double currentDSPNoiseRatio = Math.Sqrt(Pnegative / outOfPassedFrequency);
            if (this.BaseData is DigitalFilterBaseTaps)
            {
                // AWGNは4次ベッセルフィルタを通過しているので)
                var fGraph = (this.BaudRate * this.SamplesPerUI / 2) / gainphase.Nyquist - 1;
                var pRandam = fGraph * Pgain;
                currentDSPNoiseRatio += pRandam / outOfPassedFrequency;
            }
            if (currentDSPNoiseRatio < 0)
            {
                currentDSPNoiseRatio = 0;
            }

            currentDSPNoiseRatio *= NoiseCoefficient;

            var reGain = new double[tapLength];   // gain * cos(phase)
            var imGain = new double[tapLength];   // gain * sin(phase)

            reGain[0] = (gainphase.Gain[0] * Math.Cos(gainphase.Phase[0])) / tapLength;
            imGain[0] = (gainphase.Gain[0] * Math.Sin(gainphase.Phase[0])) / tapLength;
            // Adding −π·i restores the (−1)^i factor removed by MakeFromTaps, so the taps come out
            // centred at TapLength / 2; each bin's conjugate mirror keeps them real.
            for (int i = 1; i <= passedLength; i++)
            {
                reGain[i] = (gainphase.Gain[i] * Math.Cos(-Math.PI * i + gainphase.Phase[i])) / tapLength;
                imGain[i] = (gainphase.Gain[i] * Math.Sin(-Math.PI * i + gainphase.Phase[i])) / tapLength;
                reGain[tapLength - i] = reGain[i];
                imGain[tapLength - i] = -imGain[i];
            }
            for (int i = passedLength + 1; i < gainphase.Length - 1; i++)
            {
                // Stopband bins get magnitude currentDSPNoiseRatio, with a phase from this formula
                // plus the same −π·i centring.
                var currF2Bessel = 2 * Math.PI * i / (tapLength - 1);
                var startPhase = Math.Atan2(Math.Sin(currF2Bessel) - Math.Sin(2 * currF2Bessel), 1 - Math.Cos(currF2Bessel) + Math.Cos(2 * currF2Bessel));
                reGain[i] = (currentDSPNoiseRatio * Math.Cos(-Math.PI * i + startPhase)) / tapLength;
                imGain[i] = (currentDSPNoiseRatio * Math.Sin(-Math.PI * i + startPhase)) / tapLength;
                reGain[tapLength - i] = reGain[i];
                imGain[tapLength - i] = -imGain[i];
            }

            // The Nyquist bin has no mirror and must be real.
            reGain[gainphase.Length - 1] = currentDSPNoiseRatio / tapLength;    // Nyquist Frequency
            imGain[gainphase.Length - 1] = 0;

            var currentTaps = new double[tapLength];
            AppMngWrapper.ifft(reGain, imGain, currentTaps, tapLength);

            return currentTaps;
        }

        /// <summary>
        /// Path for base tap sets of at most 512: it resizes the cloned taps to the new sampling
        /// rate in the frequency domain, adds the noise floor, normalizes to sum 1 and applies a
        /// Hann window without DC adjustment. BaseTaps itself is never modified.
        /// </summary>
        public void UpdateTaps_Previous(double datarate, double noiseCoefficient, DigitalFilterBaseTaps baseTaps)
        {
            double[] taps = (double[])baseTaps.BaseTaps.Clone();

            // interpolation is the new sampling rate divided by the base sampling rate; an equal
            // rate gives 1, and CalculateInterpolation then leaves the taps as they are.
            var interpolation = datarate * this.SamplesPerUI / baseTaps.BaseSamplingFrequency;
            taps = this.AntiAliasing_Previous(datarate, taps, baseTaps);
            taps = CalculateInterpolation(interpolation, taps);
            this.PTaps = CalculatePTaps_Previous(taps, datarate, noiseCoefficient, baseTaps);

            var taps_sum = this.PTaps.Sum();
            this.PTaps = this.PTaps.Select(value => value / taps_sum).ToArray();

            for (int i = 0; i < PTaps.Length; i++)
            {
                //Hann window
                var windowCoefficient = 0.5 - (0.5 * Math.Cos(2 * Math.PI * i / (PTaps.Length - 1)));
                PTaps[i] *= windowCoefficient;
            }

            this.Taps = new FastCoherentEyeDigitalFilterTaps(this.PTaps);
            this.LowFreqTaps = null;
        }

        /// <summary>
        /// True when the sampling Nyquist lies below the frequency up to which the filter must act.
        /// </summary>
        private bool OccurAliasing(double nyquistFrequency)
        {
            return (nyquistFrequency < this.ValidFilterFrequencyCeil());
        }

        /// <summary>
        /// Zeroes bins from Nyquist / 1.3 up to just below the base Nyquist, plus their mirrors,
        /// then transforms back into the same array. The bin spacing is that of the base taps,
        /// because they have not been resized yet.
        /// </summary>
        private double[] AntiAliasing_Previous(double baudRate, double[] taps, DigitalFilterBaseTaps baseTaps)
        {
            double nyquistFrequency = baudRate * this.SamplesPerUI / 2;

            if (!this.OccurAliasing(nyquistFrequency))
            {
                return taps;
            }

            double[] Re;
            double[] Im;
            Re = new double[taps.Length];
            Im = new double[taps.Length];
            AppMngWrapper.fft(taps, Re, Im, taps.Length);

            {
                double res = baseTaps.BaseSamplingFrequency / taps.Length;
                for (int i = (int)Math.Floor(nyquistFrequency / 1.3 / res); i < taps.Length / 2; i++)
                {
                    Re[i] = 0;
                    Im[i] = 0;
                    Re[taps.Length - i] = 0;
                    Im[taps.Length - i] = 0;
                }
            }

            AppMngWrapper.ifft(Re, Im, taps, taps.Length);
            return taps;
        }

        /// <summary>
        /// In the aliasing case the passband ends at Nyquist / 1.3, keeping a margin; otherwise it
        /// ends at the ceiling.
        /// </summary>
        private double CalculatePassedFrequency(double nyquistFrequency)
        {
            if (this.OccurAliasing(nyquistFrequency))
            {
                return nyquistFrequency / 1.3;
            }
            return this.ValidFilterFrequencyCeil();
        }

        /// <summary>
        /// Hardware filters get the lower of 1.3 × BaudRate and their measured span. Other filters
        /// get a fixed value per family: 40e9, 70e9, or ValidFilterFrequency112Gbaud × 1e9, and 0
        /// for anything else. While the first constructor runs, BaseData is null, so the family
        /// branches apply.
        /// </summary>
        private double ValidFilterFrequencyCeil()
        {
            var currentData = this.BaseData as DigitalFilterHardGainPhase;
            if (currentData != null)
            {
                return Math.Min(this.BaudRate * 1.3, currentData.ValidFilterFrequency);
            }
            else if (ScopeChannelData.Is26GBdDigitalFilter(this.FilterParam.Filter))
            {
                return 40e9;
            }
            else if (ScopeChannelData.Is53GBdDigitalFilter(FilterParam))
            {
                return 70e9;
            }
            else if (ScopeChannelData.Is112GBdDigitalFilter(FilterParam))
            {
                return ValidFilterFrequency112Gbaud * 1.0e9;
            }
            return 0;
        }

        /// <summary>
        /// The noise floor starts at twice the bandwidth for every supported family; any other
        /// filter throws.
        /// </summary>
        private double CalculateNoiseFloorStartFrequency()
        {
            if (ScopeChannelData.Is26GBdDigitalFilter(this.FilterParam.Filter))
            {
                return this.FilterParam.Bandwidth * 1e9 * 2;
            }
            else if (ScopeChannelData.Is53GBdDigitalFilter(FilterParam))
            {
                return this.FilterParam.Bandwidth * 1e9 * 2;
            }
            else if (ScopeChannelData.Is112GBdDigitalFilter(FilterParam))
            {
                return this.FilterParam.Bandwidth * 1e9 * 2;
            }
            else
            {
                throw new NotImplementedException("FilterParamの条件文が不足している");
            }
        }

        /// <summary>
        /// Only SR4p2 adjusts the passband power, by subtracting 96.08 and halving the result.
        /// </summary>
        private double CorrectNoiseGain(double gainSum)
        {
            if (FilterParam.Filter == Scope.Filter.SR4p2)
            {
                return (gainSum - 96.08) / 2;
            }
            return gainSum;
        }

        /// <summary>
        /// Sums N·|X[i]| over all N bins of the resized taps and scales the total by (taps.Length /
        /// BaseTaps.Length − 1). The factor is 0 when the length is unchanged and negative for
        /// fewer taps; 512 base taps resized to 563 give about 0.0996.
        /// </summary>
        private double CalculateRandamNoisePreserveGain_Previous(double[] taps, DigitalFilterBaseTaps baseTaps)
        {
            double[] Re;
            double[] Im;
            Re = new double[taps.Length];
            Im = new double[taps.Length];
            AppMngWrapper.fft(taps, Re, Im, taps.Length);

            double sum = 0;
            double taplengthsqueared = taps.Length * taps.Length;
            for (int i = 0; i < taps.Length; i++)
            {
                sum += Math.Sqrt((Re[i] * Re[i] + Im[i] * Im[i]) * taplengthsqueared);
            }

            return ((double)taps.Length / (double)baseTaps.BaseTaps.Length - 1.0) * sum;
        }

        /// <summary>
        /// Tap-domain counterpart of CalculatePTaps. The passband comes from the taps' own spectrum
        /// scaled by N, and bins above tap_cutoffStart up to N/2 get the noise magnitude.
        /// Everything is scaled back by 1/N before the ifft. Pgain here sums power over all bins.
        /// </summary>
        private double[] CalculatePTaps_Previous(double[] taps, double BaudRate, double noiseCoefficient, DigitalFilterBaseTaps baseTaps)
        {
            int Tap_length = taps.Length;

            double[] PRe;
            double[] PIm;
            PRe = new double[Tap_length];
            PIm = new double[Tap_length];
            AppMngWrapper.fft(taps, PRe, PIm, Tap_length);

            for (int i = 0; i < Tap_length; i++)
            {
                PRe[i] = PRe[i] * Tap_length;
                PIm[i] = PIm[i] * Tap_length;
            }

            double Poriginal = (this.DSPNoiseRatio * this.DSPNoiseRatio) * Tap_length;

            double Pgain = 0;
            for (int i = 0; i < Tap_length; i++)
            {
                var gain = Math.Sqrt(PRe[i] * PRe[i] + PIm[i] * PIm[i]);
                Pgain += gain * gain;
            }
            Pgain = CorrectNoiseGain(Pgain);

            double Pnegative = Poriginal - Pgain;

            if (Pnegative < 0)
            {
                Pnegative = 0;
            }

            var actualBitrate = BaudRate * this.SamplesPerUI;

            // tap_cutoffStart is the bin of PassedFrequency at a spacing of sampling rate / N.
            int tap_cutoffStart = (int)Math.Floor(this.PassedFrequency / (actualBitrate / taps.Length));
            int outOfPassedFrequency = Tap_length - (tap_cutoffStart * 2 + 1) - 1;
            var Pansource = CalculateRandamNoisePreserveGain_Previous(taps, baseTaps);
            // The noise magnitude is the spread-out power shortfall plus, per stopband bin, the
            // resize term from CalculateRandamNoisePreserveGain_Previous.
            double currentDSPNoiseRatio = Math.Sqrt((Pnegative) / (outOfPassedFrequency)) + (Pansource) / (outOfPassedFrequency);

            if (currentDSPNoiseRatio < 0)
            {
                currentDSPNoiseRatio = 0;
            }
            currentDSPNoiseRatio *= noiseCoefficient;

            double[] reGain = (double[])PRe.Clone();
            double[] imGain = (double[])PIm.Clone();

            for (int i = tap_cutoffStart + 1; i <= Tap_length / 2; i++)
            {
                var currF2Bessel = 2 * Math.PI * i / (Tap_length - 1);
                var startPhase = Math.Atan2(Math.Sin(currF2Bessel) - Math.Sin(2 * currF2Bessel), 1 - Math.Cos(currF2Bessel) + Math.Cos(2 * currF2Bessel));
                reGain[i] = currentDSPNoiseRatio * Math.Cos(-Math.PI * i + startPhase);
                imGain[i] = currentDSPNoiseRatio * Math.Sin(-Math.PI * i + startPhase);

                reGain[Tap_length - i] = reGain[i];
                imGain[Tap_length - i] = imGain[i] * (-1);

            }

            double[] temp;
            temp = new double[Tap_length];
            for (int i = 0; i < Tap_length; i++)
            {
                reGain[i] = reGain[i] / Tap_length;
                imGain[i] = imGain[i] / Tap_length;
            }

            AppMngWrapper.ifft(reGain, imGain, temp, Tap_length);

            return temp;
        }

        /// <summary>
        /// Changes the sampling rate of a tap set by ratio in the frequency domain, and the output
        /// length follows the resized spectrum. For example, 1000 taps with ratio 1.1 get 100 zero
        /// bins and come back as 1100 taps.
        /// </summary>
        public static double[] CalculateInterpolation(double ratio, double[] sourceTap)
        {
            //実際のデータ採取をシミュレーションした場合は、このコードが呼ばれる（フィルタ係数の最大長がソース係数の長さを異なる場合がある）
            var sourceRe = new double[sourceTap.Length];
            var sourceIm = new double[sourceTap.Length];
            AppMngWrapper.fft(sourceTap, sourceRe, sourceIm, sourceTap.Length);

            // 帯域を拡大もしくは縮小する
            var interplation = CalculateInterpolation(ratio, sourceRe, sourceIm);
            var reGain = interplation.Item1;
            var imGain = interplation.Item2;

            var sourceCalculated = new double[reGain.Length];
            AppMngWrapper.ifft(reGain, imGain, sourceCalculated, sourceCalculated.Length);
            return sourceCalculated;
        }

        /// <summary>
        /// Inserts or removes bins at index N/2 + 1, the first bin after the positive half.
        /// Inserting zeros there keeps every existing bin index. Length and sampling rate grow by
        /// the same ratio, so the spacing stays the same and the response gains zeros above the old
        /// Nyquist. Shrinking removes bins centred on that point, cutting the top of the band.
        /// Ratios below 0.01 or within 1% of 1 return the arrays unchanged.
        /// </summary>
        public static Tuple<double[], double[]> CalculateInterpolation(double ratio, double[] real, double[] imaginary)
        {
            var reGain =  real.ToList();
            var imGain = imaginary.ToList();
            
            //比が0.01以下の場合は、何もしない
            if (ratio < 0.01)
            {
                return Tuple.Create(real, imaginary);
            }
            //比が1に近ければ、何もしない。例：0.99 <= ratio <= 1.01 何もしない
            if (0.99 < ratio && ratio < 1.01)
            {
                return Tuple.Create(real, imaginary);
            }
            //ゲインの大きさ。例：TAPを512とした場合は、257が入る
            var halfLength = (real.Length / 2) + 1;
            //補間する帯域幅(補間する周波数の量)。例：ratio0.9で、TAPを512とした場合は、52が入る
            var interpolationTaps = (int)Math.Round(Math.Abs(Math.Round(1.0 - ratio, 2) * real.Length));

            //ゲインを拡大する 例：ratio1.1
            if (ratio >= 1.0)
            {
                //補間する容量分、0を挿入する
                var adddition = Enumerable.Repeat(0.0, interpolationTaps);
                reGain.InsertRange(halfLength, adddition);
                imGain.InsertRange(halfLength, adddition);
            }
            //ゲインを縮小する 例：ratio0.9
            else
            {
                //補間する容量分、ゲインを削除する
                var startIndex = halfLength - (interpolationTaps / 2);
                reGain.RemoveRange(startIndex, interpolationTaps);
                imGain.RemoveRange(startIndex, interpolationTaps);
            }
            var currentReGain = reGain.ToArray();
            var currentImGain = imGain.ToArray();
            return Tuple.Create(currentReGain, currentImGain);
        }

        private static double CalculatePhase(double real, double imaginary)
        {
            if (real == 0)
            {
                real = 1.0E-012;
            }

            double y = Math.Atan(imaginary / real);
            if (real < 0)
            {
                y = imaginary >= 0 ? y + Math.PI : y - Math.PI;
            }
            if (real < 0 && imaginary >= 0)
            {
                y += Math.PI;
            }
            else if (real < 0 && imaginary < 0)
            {
                y += -Math.PI;
            }
            return y;
        }
    }

}
