/*
 * Moves FIR filter taps to a different 4th-order Bessel cutoff in the frequency domain and
 * supplies phase helpers. ConvertBesselCutoff runs FFT, scales magnitudes by the ratio of two
 * Calculate4thBesselFunction responses, then runs IFFT. ConvertBesselCutoff_withPhase goes through
 * ConvertGainPhase, applies gain ratios and phase differences from CreateBesselFilterDiff, and
 * rebuilds taps with ConvertTaps. AppMngWrapper.fft and ifft perform every transform.
 * RaoundRotate, UnWrapPhase and RemovePhaseRotate wrap phase, unwrap it and strip a linear slope.
 */
using System;
using System.Linq;
using System.Numerics;

namespace ApplicationWaveForm
{
  public static class ScopeMathFunction
  {
    /// <summary>
    /// Returns 105 / |P(jw)| for P(s) = s^4 + 10s^3 + 45s^2 + 105s + 105, whose squared magnitude
    /// expands to the sum under the root, so DC gain is 1. Bins above length / 2 are mirrored; for
    /// length 8, bin 5 uses index 3.
    /// </summary>
    public static double[] Calculate4thBesselFunction(double samplingRate, double cutoff, int length)
    {
      double[] values = new double[length];
      for (int i = 0; i < length; i++)
      {
        int index = i;
        if (i > (length / 2)) index = length - i;
        double tmp = samplingRate / length * (index) / cutoff * 2.113917675;
        values[i] = 105 / (Math.Sqrt(Math.Pow(tmp, 8) + Math.Pow(tmp, 6) * 10 + Math.Pow(tmp, 4) * 135 + Math.Pow(tmp, 2) * 1575 + 11025));
      }
      return values;
    }

    public static double[] ConvertBesselCutoff(double[] baseTap, double beforeCutOff, double afterCutOff,
       double samplingRate, double dataRate)
    {
      double[] valueBase = Calculate4thBesselFunction(samplingRate, afterCutOff, baseTap.Length);
      double[] valueOrig = Calculate4thBesselFunction(samplingRate, beforeCutOff, baseTap.Length);

      Complex[] ret = FFT(baseTap);
      for (int i = 0; i < baseTap.Length; i++)
      {
        double freq = samplingRate / baseTap.Length * i;
        double rate = 1;

        // Only bins within dataRate of either end are scaled: with samplingRate 100, 10 taps and
        // dataRate 25, bins 0-2 and 8-9 change and bins 3-7 do not.
        if (freq < dataRate || samplingRate - freq < dataRate)
        {
          rate = valueBase[i] / valueOrig[i];
        }

        double mag = ret[i].Magnitude * rate;
        ret[i] = Complex.FromPolarCoordinates(mag, ret[i].Phase);
      }
      return IFFT(ret);
    }

    public static double[] ConvertBesselCutoff_withPhase(double[] baseTap, double beforeCutOff, double afterCutOff,
      double samplingRate, double dataRate)
    {
      int Length = baseTap.Length;
      ScopeMathFunction.GainPhaseData data = ScopeMathFunction.ConvertGainPhase(baseTap);

      // The diff has (Length + 1) / 2 points over half the sampling rate, so 8 taps give 4 points
      // spaced samplingRate / 8, matching the FFT bins.
      ScopeMathFunction.GainPhaseData diff = ScopeMathFunction.CreateBesselFilterDiff(samplingRate / 2, ((Length + 1) / 2),
        beforeCutOff, afterCutOff);

      int center = Length / 2;
      int nyquistLength = Length;
      // Only for dataRate exactly 5.3125E+10 and a length other than 8192, nyquistLength is
      // dataRate * Length / samplingRate truncated, and bins above it up to Length - nyquistLength
      // keep their gain and phase.
      if (5.3125E+10 == dataRate && 8192 != baseTap.Length)
      {
        double timeScale = baseTap.Length * (1.0d / samplingRate);
        nyquistLength = (int)((dataRate * 1e-9) * (timeScale * 1e9));
      }

      for (int i = 0; i < Length; i++)
      {
        bool isNotNyquist = true;
        if (5.3125E+10 == dataRate && 8192 != baseTap.Length && (nyquistLength < i && i <= (Length - nyquistLength)))
        {
          isNotNyquist = false;
        }
        if (isNotNyquist)
        {
          // Upper bins use index Length - i - 1 with the phase subtracted; with 8 taps, bin 5 uses
          // diff index 2 and bin 7 uses index 0.
          if (i < center)
          {
            data.Gain[i] *= diff.Gain[i];
            data.Phase[i] += diff.Phase[i];
          }
          else
          {
            int index = Length - i - 1;
            data.Gain[i] *= diff.Gain[index];
            data.Phase[i] -= diff.Phase[index];
          }
        }
      }
      return ScopeMathFunction.ConvertTaps(data);
    }

    public static Complex[] FFT(double[] taps)
    {
      int length = taps.Length;
      double[] real = new double[length];
      double[] imaginary = new double[length];

      AppMngWrapper.fft(taps, real, imaginary, length);
      Complex[] ret = new Complex[length];
      for (int i = 0; i < length; i++)
      {
        // Outputs are multiplied by length here, and IFFT divides by length before ifft, so the
        // two scalings cancel in a round trip.
        ret[i] = new Complex(real[i] * length, imaginary[i] * length);
      }
      return ret;
    }

    public static double[] IFFT(Complex[] frequencyResponse)
    {
      int length = frequencyResponse.Length;
      double[] real = frequencyResponse.Select(v => v.Real / length).ToArray();
      double[] imaginary = frequencyResponse.Select(v => v.Imaginary / length).ToArray();
      double[] taps = new double[length];
      AppMngWrapper.ifft(real, imaginary, taps, length);
      return taps;
    }


    /// <summary>
    /// Multiplies num down to 2, so 4 gives 24; 0 and 1 give 1.
    /// </summary>
    public static int Factorial(int num)
    {
      int cnt = 1;
      for (int i = num - 1, j = 0; j < i; j++)
      {
        cnt *= num - j;
      }
      return cnt;
    }

    public static GainPhaseData CreateBesselFilter(int polynomialNum, double samplingRate, double cutoff,
      int length)
    {
      GainPhaseData data = new GainPhaseData(length);

      if (polynomialNum > 10)
      {
        return null;
      }
      // For polynomialNum 4 this yields 105, 105, 45, 10 and then 1, the same polynomial as
      // Calculate4thBesselFunction; up to 10 fit the 11 slots.
      int[] coefficients = new int[11];
      for (int i = 0; i < polynomialNum; i++)
      {
        int up = Factorial(2 * polynomialNum - i);
        int down = (int)Math.Pow(2, (polynomialNum - i)) * Factorial(i) * Factorial((polynomialNum - i));
        coefficients[i] = up / down;
      }
      coefficients[polynomialNum] = 1;
      // The grid is not mirrored; bin i lies at i * samplingRate / length.
      Double step_cyc = samplingRate / length;
      for (int i = 0; i < length; i++)
      {
        double omega = step_cyc * i / cutoff * 2.113917675;
        var complex = new Complex(0, omega);

        double gainAve = coefficients[0];
        Complex phaseComp = new Complex();
        for (int j = 0; j <= polynomialNum; j++)
        {
          phaseComp += coefficients[j] * Complex.Pow(complex, j);
        }
        // Dividing by coefficients[0] makes DC gain 1; the phase is that of 1 / P(jw).
        data.Gain[i] = gainAve / Complex.Abs(phaseComp);
        data.Phase[i] = Math.Atan2(-phaseComp.Imaginary, phaseComp.Real);
      }
      return data;
    }

    public static GainPhaseData CreateBesselFilterDiff(double samplingRate, int length, double cutoff_before, double cutoff_after)
    {
      var firstBeforeData = ScopeMathFunction.CreateBesselFilter(4, samplingRate, cutoff_before, length);
      var firstAfterData = ScopeMathFunction.CreateBesselFilter(4, samplingRate, cutoff_after, length);
      if (firstBeforeData == null || firstAfterData == null)
      {
        return null;
      }
      for (int i = 0; i < length; i++)
      {
        // Gains smaller in magnitude than 1e-12 become ±1e-12 (zero becomes +1e-12), so the
        // division never divides by zero.
        if (firstBeforeData.Gain[i] < 0.000000000001 && firstBeforeData.Gain[i] >= 0)
        {
          firstBeforeData.Gain[i] = 0.000000000001;
        }
        else if (firstBeforeData.Gain[i] > -0.000000000001 && firstBeforeData.Gain[i] < 0)
        {
          firstBeforeData.Gain[i] = -0.000000000001;
        }

        // Overwrites firstAfterData in place with after/before gain and after-minus-before phase.
        firstAfterData.Gain[i] = (firstAfterData.Gain[i] / firstBeforeData.Gain[i]);
        firstAfterData.Phase[i] = firstAfterData.Phase[i] - firstBeforeData.Phase[i];
      }
      return firstAfterData;
    }

    public static GainPhaseData ConvertGainPhase(double[] taps)
    {
      int length = taps.Length;
      double[] slideTaps = new double[length];
      double[] reverseTaps = new double[length];
      // Reverses the taps, then rotates them by length / 2, so [t0,t1,t2,t3] becomes
      // [t1,t0,t3,t2]; unlike FFT, no length scaling is applied.
      Array.Copy(taps, reverseTaps, length);
      Array.Reverse(reverseTaps);

      int slideLen = length / 2;
      for (int i = 0; i < length; ++i)
      {
        int idx = i + slideLen;
        if (idx >= length)
        {
          idx -= length;
        }
        slideTaps[i] = reverseTaps[idx];
      }

      double[] real = new double[length];
      double[] imag = new double[length];

      AppMngWrapper.fft(slideTaps, real, imag, length);

      GainPhaseData result = new GainPhaseData(length);

      for (int i = 0; i < length; i++)
      {
        result.Gain[i] = CalcGain(real[i], imag[i]);
        result.Phase[i] = CalcPhase(real[i], imag[i]);
      }
      return result;
    }

    public static double[] ConvertTaps(GainPhaseData freqChar)
    {
      int length = freqChar.Gain.Length;
      double[] real = new double[length];
      double[] imag = new double[length];
      for (int i = 0; i < length; ++i)
      {
        real[i] = freqChar.Gain[i] * Math.Cos(freqChar.Phase[i]);
        imag[i] = freqChar.Gain[i] * Math.Sin(freqChar.Phase[i]);
      }
      double[] taps = new double[length];
      AppMngWrapper.ifft(real, imag, taps, length);

      // Rotates by (length + 1) / 2 and then reverses, undoing ConvertGainPhase's reorder:
      // [t1,t0,t3,t2] returns as [t0,t1,t2,t3], and odd lengths also return to order.
      double[] tmp = new double[length];
      int MaxTaps = (length + 1) / 2;

      for (int i = 0; i < length; ++i)
      {
        int idx = i + MaxTaps;
        if (idx >= length)
        {
          idx -= length;
        }
        tmp[i] = taps[idx];
      }
      Array.Reverse(tmp);
      return tmp;
    }

    public static double CalcPhase(double real, double imaginary)
    {
      // A zero real part becomes 1e-12, so (0, 0) gives 0 and (0, -1) gives nearly -π/2.
      if (real == 0)
      {
        real = 0.000000000001;
      }
      return Math.Atan2(imaginary, real);
    }

    public static double CalcGain(double real, double imaginary)
    {
      return Math.Sqrt(real * real + imaginary * imaginary);
    }

    /// <summary>
    /// Needs at least 3 phases. Wrapped deviations from the bin 1-2 step are summed up to
    /// StartIndex and then carried as a running sum. Each sum is divided by its index and the base
    /// step added back, giving a mean slope per bin; a steady 0.1 rise gives 0.1 everywhere.
    /// </summary>
    private static double[] CalcPhaseRotates(double[] Phases, int StartIndex, int EndIndex)
    {
      double[] Rotates = new double[Phases.Length];
      double BasePhaseStep = Phases[2] - Phases[1];
      for (int MachIndex = 2; MachIndex <= StartIndex; MachIndex++)
      {
        double PhaseStep = Phases[MachIndex] - Phases[MachIndex - 1] - BasePhaseStep;
        PhaseStep = RaoundRotate(PhaseStep);
        Rotates[StartIndex] += PhaseStep;
      }
      for (int MachIndex = StartIndex + 1; MachIndex <= EndIndex; MachIndex++)
      {
        double PhaseStep = Phases[MachIndex] - Phases[MachIndex - 1] - BasePhaseStep;
        PhaseStep = RaoundRotate(PhaseStep);
        Rotates[MachIndex] = Rotates[MachIndex - 1] + PhaseStep;
      }
      for (int MachIndex = StartIndex; MachIndex <= EndIndex; MachIndex++)
      {
        if (MachIndex > 0) Rotates[MachIndex] /= MachIndex;
        Rotates[MachIndex] += (BasePhaseStep);
      }

      return Rotates;
    }

    private static double CalcPhaseRotate(double[] Phases, int StartIndex, int EndIndex)
    {
      double Rotate = 0;
      double[] Rotates = CalcPhaseRotates(Phases, StartIndex, EndIndex);
      for (int MachIndex = StartIndex; MachIndex <= EndIndex; MachIndex++)
      {
        Rotate += Rotates[MachIndex];
      }
      Rotate /= (EndIndex - StartIndex + 1);

      return Rotate;
    }

    private static double[] RemovePhaseRotate(double[] Phases, int StartIndex, int EndIndex)
    {
      double Rotate = CalcPhaseRotate(Phases, StartIndex, EndIndex);

      double[] Ret = new double[Phases.Length];
      // Bin 0 is forced to 0, and every other bin loses index * Rotate.
      Ret[0] = 0;
      for (int index = 1; index < Phases.Length; index++)
      {
        Ret[index] = Phases[index] - index * Rotate;
      }
      return Ret;
    }
    public static double[] RemovePhaseRotate(double[] phases, double phaseStep, double startPhase, double endPhase)
    {
      // Fewer than 4 phases are returned unchanged as the same array.
      if (phases.Length < 4) return phases;

      double LengthOfTime = phases.Length * phaseStep;
      if (startPhase > LengthOfTime) startPhase = LengthOfTime;
      if (endPhase > LengthOfTime) endPhase = LengthOfTime;

      // Rounds and clamps: with 10 phases and phaseStep 0.5, startPhase 1.2 gives index 2, and
      // endPhase 100 is clamped to 5.0, giving 10 and then 9.
      int StartIndex = (int)(startPhase / phaseStep + 0.5); //Round
      int EndIndex = (int)(endPhase / phaseStep + 0.5);//Round
      if (StartIndex >= phases.Length) StartIndex = phases.Length - 1;
      if (EndIndex >= phases.Length) EndIndex = phases.Length - 1;

      return ScopeMathFunction.RemovePhaseRotate(ScopeMathFunction.UnWrapPhase(phases), StartIndex, EndIndex);
    }
    /// <summary>
    /// Wraps into (-π, π] by whole turns: 4 becomes about -2.28, and -π becomes π.
    /// </summary>
    public static double RaoundRotate(double phases)
    {
      double Value = phases;
      while (Value > Math.PI)
      {
        Value -= 2 * Math.PI;
      }
      while (Value <= -Math.PI)
      {
        Value += 2 * Math.PI;
      }
      return Value;
    }
    /// <summary>
    /// Needs at least 2 entries. Ret[0] is 0 and Phase[0] is ignored; Ret[1] is Phase[1] wrapped.
    /// Each later entry adds the wrapped step, corrected by 2π when the step exceeds π.
    /// </summary>
    public static double[] UnWrapPhase(double[] Phase)
    {
      double[] Ret = new double[Phase.Length];
      double BasePhase = RaoundRotate(Phase[1]);
      double PrePhase;
      double CurPhase = -BasePhase;
      Ret[0] = 0;
      for (int i = 1; i < Phase.Length; i++)
      {
        PrePhase = CurPhase;
        CurPhase = RaoundRotate(Phase[i] - BasePhase);
        double Delta = CurPhase - PrePhase;
        Ret[i] = Ret[i - 1] + Delta;
        if (Delta < -Math.PI) Ret[i] += 2 * Math.PI;
        else if (Delta > Math.PI) Ret[i] -= 2 * Math.PI;
      }
      return Ret;
    }

    /// <summary>
    /// The parameterless constructor leaves Gain and Phase null; initalize replaces both with
    /// zero-filled arrays of one length.
    /// </summary>
    public class GainPhaseData
    {
      public double[] Gain { get; set; }

      public double[] Phase { get; set; }

      public GainPhaseData()
      {
      }

      public GainPhaseData(int length)
      {
        this.initalize(length);
      }

      public void initalize(int length)
      {
        Gain = new double[length];
        Phase = new double[length];
      }
    }

  }
}
