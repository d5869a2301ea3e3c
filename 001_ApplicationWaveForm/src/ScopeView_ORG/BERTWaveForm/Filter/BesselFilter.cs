/*
 * Builds a 1025-tap FIR filter from frequency-domain gain curves. Calculate creates several
 * 4th-order Bessel curves in dB over 512 bins up to Nyquist, scales them against reference noise
 * levels, and can overlay measured correction data and the spectrum of an emphasis tap set.
 * fixHighFreq then sets a flat level above passedIndex so the total reaches a target RMS. A
 * conjugate-symmetric spectrum carrying the low-pass phase is inverse transformed and rotated into
 * taps. The result is stored in Tap, which the constructor fills by calling Calculate once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace ApplicationWaveForm
{
    class BesselFilter
    {
        public IFilterTaps Tap;
        /// <summary>
        /// 1025 = 2 × gainLength + 1, so bins 0 to 512 are set directly and bins 513 to 1024 are
        /// their mirrored conjugates.
        /// </summary>
        private const int filterLength = 1025;

        public BesselFilter()
        {
            FilterParameter FilParam = new FilterParameter(Scope.Filter.Ethernet400GbE4SMF);
            this.Calculate(18e9, 26.5625e9, 53.125e9, 425e9, 1, 70e9, Scope.Channel.A, FilParam, Scope.OEInputConnectorType.SMF, null, null);
        }

        public IFilterTaps Calculate(double cutoff, double inputResponse, double dataRateHz, double sampleRateHz, double noiseCoefficient, double passedFrequency, Scope.Channel ch, FilterParameter filterParameter, Scope.OEInputConnectorType connectorType, IFilterTaps correction, FilterCorrection hardCorrection)
        {
            // Zero means a default of 1.3 × dataRateHz, for example 53.125e9 becomes 69.0625e9.
            if (passedFrequency == 0)
            {
                passedFrequency = dataRateHz * 1.3;
            }

            // Rounds to whole GHz, for example 425.4e9 becomes 425e9.
            double sampleRateRounded = Math.Round(sampleRateHz / 1e9, 0) * 1e9; //Sampling Rateはきっかり整数のはずなので四捨五入する
            double nyquist = sampleRateRounded/2;   // Nyquist frequency
            int gainLength = 512;   // Zero weight zone
            // With the constructor's values, nyquist is 212.5e9, and ceil(512 × 70e9 / 212.5e9) =
            // ceil(168.66) = 169. passedIndex must fall inside the gain curves, or the ElementAt
            // calls below throw.
            int passedIndex = (int)Math.Ceiling(gainLength * passedFrequency/nyquist);  // Index of passed frequency 

            //   LaTeX formula
            //   \sigma = \sqrt{\left(0.04\right)^{2}-\left(n\right)^{2}}
            double noise_out = 0.008;   // Reference noise value
            // sqrt(0.0016 − 0.000064) ≈ 0.0392.
            double noise_sigma_ref = Math.Sqrt(Math.Pow(0.04,2) - Math.Pow(noise_out,2));

            double futureBandwidth = inputResponse;
            IEnumerable<double> bessel = ScopeMathFunction.CreateBesselFilter(4, nyquist, futureBandwidth, gainLength).Gain.Select(x => 20 * Math.Log10(x));
            // The curve's own value at passedIndex is used as the limit for the whole curve.
            bessel = bessel.LimitMin(bessel.ElementAt(passedIndex));
            double bessel_gain = EnumerableExtension.GainToRms(bessel);
            // gain_norm is 10·log10 of the curve's RMS over noise_sigma_ref.
            double gain_norm = 10 * Math.Log10(bessel_gain / noise_sigma_ref);
            //  Normalizing
            bessel = bessel.SubGain(gain_norm);

            // ReceiverBandwidth
            double futureFrequency = ScopeChannelData.GetFilterBandwidth(new FilterParameter(ScopeChannelData.GetBasedFilter(filterParameter)), connectorType);
            IEnumerable<double> futureChannel = ScopeMathFunction.CreateBesselFilter(4, nyquist, futureFrequency, gainLength).Gain.Select(x => 20 * Math.Log10(x));
            // Rebuilt instead of reusing bessel, because bessel has already been limited and
            // normalized.
            IEnumerable<double> bessel02 = ScopeMathFunction.CreateBesselFilter(4, nyquist, futureBandwidth, gainLength).Gain.Select(x => 20 * Math.Log10(x));

            //  Scaling Rx Bandwidth Filter
            IEnumerable<double> frequencyFilter = bessel02.SubGain(futureChannel);

            /** Filtered sample Noise **/
            IEnumerable<double> sumRx = frequencyFilter;

            // This branch runs only when both corrections are given.
            if (correction != null && hardCorrection != null)
            {
                if (filterParameter.Filter == Scope.Filter.Variable)
                {
                    throw new NotImplementedException("VaribableフィルタのときはhardCorrection.Analogをリサンプリングする必要があるが未実装");
                }

                SerializeList<double> hardCorrectionAnalogData = hardCorrection.Gain[ScopeChannelData.GetBasedFilter(filterParameter)];
                
                /** Sample Filter **/
                futureChannel = futureChannel.ReplaceWith(hardCorrectionAnalogData.DownSampling(2));
                
                /** Inversed Emulation filter **/
                double[] emphasisTaps = new double[gainLength * 2];
                for (int i = 0; i < correction.Taps.Length; i++)
                {
                    // Centres the taps around index 512, so 9 taps land at indices 508 to 516.
                    // More than 1024 taps would run past the buffer.
                    emphasisTaps[gainLength + (i - correction.Taps.Length / 2)] = correction.Taps[i];
                }

                // Only the first 512 FFT bins are kept, as magnitudes in dB.
                IEnumerable<double> bufEmphasis = ScopeMathFunction.FFT(emphasisTaps).Take(gainLength).Select(x => 20 * Math.Log10(x.Magnitude));
                frequencyFilter = frequencyFilter.ReplaceWith(bufEmphasis.Take(passedIndex));
                sumRx = bufEmphasis.LimitMin(frequencyFilter);
                sumRx = sumRx.ReplaceWith(bufEmphasis.Take(passedIndex));

                bessel02 = futureChannel.AddGain(frequencyFilter);
            }

            ScopeMathFunction.GainPhaseData lowPassFilter = ScopeMathFunction.CreateBesselFilter(4, nyquist, cutoff, gainLength); //４次ベッセルLPF 係数設定
            IEnumerable<double> FilterData = lowPassFilter.Gain.Select(x => 20 * Math.Log10(x));
            // This dB offset brings bessel02's RMS to noise_out.
            double CompensationProportion = 10 * Math.Log10(noise_out / bessel02.GainToRms());

            IEnumerable<double> compensationLPFGain = bessel02.AddGain(CompensationProportion);

            IEnumerable<double> buf = bessel.AddGain(futureChannel);

            IEnumerable<double> buf2 = buf.AddPower(compensationLPFGain);

            IEnumerable<double> buf21 = buf2.FlattenGain().AddGain(sumRx);

            double rms_compare = buf2.AddGain(frequencyFilter).GainToRms();

            // The ratio between the RMS of the corrected chain and that of the uncorrected chain
            // rescales targetRms.
            double rms_normalize = (buf21.GainToRms() / rms_compare);

            double targetRms = buf2.AddGain(frequencyFilter).AddGain(FilterData).GainToRms();
            targetRms *= rms_normalize;

            IEnumerable<double> normalizedGain = fixHighFreq(buf21, FilterData, targetRms, passedIndex);

            Complex[] f = new Complex[filterLength];

            double prevPhase = 0;

            // Converts dB back to linear amplitude.
            var gain = normalizedGain.Select(x => Math.Pow(10, x / 20));
            for (int i = 0; i < filterLength; i++)
            {
                // Bin 512 reuses the value of bin 511 through Math.Min.
                if (i <= gainLength)
                {
                    //  周波数特性情報をフィルタ保存用配列 f に格納
                    int valIndex = Math.Min(i, gainLength - 1);
                    double val = gain.ElementAt(valIndex);
                    // At i = 1, bin 1's phase is stored as a slope and that bin's phase is set to
                    // zero. Later bins subtract i times that slope, so bin 2 gets Phase[2] −
                    // 2·Phase[1].
                    double ph = lowPassFilter.Phase[valIndex] - prevPhase * i;

                    if (i == 1)
                    {
                        prevPhase = ph;
                        ph = 0;
                    }
                    // Above the passband, only gain is kept and the phase is zero.
                    if (i > passedIndex)
                    {
                        ph = 0;
                    }

                    f[i] = new Complex(val * Math.Cos(ph), val * Math.Sin(ph));
                }
                else
                {
                    //  直前までの周波数特性を逆算して格納
                    f[i] = Complex.Conjugate(f[filterLength - i]);
                }
            }
            // 逆FFT
            double[] r = ScopeMathFunction.IFFT(f);

            // Taps生成
            double[] taps = new double[filterLength];
            for (int i = 0; i < filterLength; i++)
            {
                // Rotates by 513, so r[0] lands at the centre tap 512 and r[513] at tap 0.
                taps[i] = r[(i + gainLength + 1) % filterLength];
            }

            this.Tap = new FiberEmulationFilterTaps(taps);
            return this.Tap;
        }

        private IEnumerable<double> fixHighFreq(IEnumerable<double> filterdSampledNoise, IEnumerable<double> emulationfilter, double targetRms, int passedIndex)
        {
            // gain is the part of targetRms the passband leaves over, and dividing by the RMS of
            // the stopband gives a ratio. The result is a flat curve at 10·log10 of that ratio,
            // with the first passedIndex points taken from emulationfilter. If the passband
            // already reaches targetRms, gain is zero or negative, and Log10 gives -Infinity or
            // NaN.
            double gain = targetRms - filterdSampledNoise.AddGain(emulationfilter).Take(passedIndex).GainToRms();
            double gainDenom = filterdSampledNoise.Skip(passedIndex).GainToRms();
            double gainRatio = gain / gainDenom;
            return System.Linq.Enumerable.Repeat(10 * Math.Log10(gainRatio), filterdSampledNoise.Count()).ReplaceWith(emulationfilter.Take(passedIndex));
        }
    }
}
