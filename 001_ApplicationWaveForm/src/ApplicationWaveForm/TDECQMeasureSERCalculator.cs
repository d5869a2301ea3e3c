/*
 * Computes a symbol error ratio (SER) from normalized histograms over a vertical axis for a given
 * Threshold and noise. It also steps noise and threshold values from measured SER results. Noise
 * calculators change Noise after each CalculateNextNoise call until IsDone, and set Result_Invalid
 * when noise goes negative or the trial limit is reached. Threshold calculators issue a sequence
 * of Threshold values and record the lowest SER passed back and where it occurred. For the SER
 * calculators, Threshold and UpdateNoise must be set before CalcMeasureSER; until UpdateNoise
 * runs, Coeff is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    public abstract class AbstractMeasureSERCalculator : ITDECQMeasureSERCalculator
    {
        /// <summary>
        /// The caller's array is held, not copied; the histograms are indexed in step with it.
        /// </summary>
        protected readonly double[] YAxis;
        protected readonly double EQCeq;
        protected readonly double SampleSum;
        public double Threshold { get; set; }
        protected double Coeff { get; private set; }

        public AbstractMeasureSERCalculator(double[] yAxis, double ceq, double sampleSum)
        {
            this.YAxis = yAxis;
            // Zero ceq and zero sampleSum are replaced by 1, so later divisions never divide by
            // zero.
            this.EQCeq = (ceq != 0) ? ceq : 1;
            this.SampleSum = (sampleSum != 0) ? sampleSum : 1;
        }

        /// <summary>
        /// Coeff turns a vertical offset into a noise-scaled z value. For example, noise 2 with ceq
        /// 1.5 gives 1/3; zero noise gives 1.
        /// </summary>
        public void UpdateNoise(double noise)
        {
            this.Coeff = (noise != 0) ? 1 / (noise * EQCeq) : 1.0;
        }

        public abstract double CalcMeasureSER();
    }

    public class SingleHistogramMeasureSERCalculator : AbstractMeasureSERCalculator
    {
        private readonly double[] TDECQ_Histogram_percent;

        private bool m_fastMode;

        public SingleHistogramMeasureSERCalculator(double[] yAxis, double ceq, double sampleSum, double[] histogram, bool fastMode)
            : base(yAxis, ceq, sampleSum)
        {
            // Cloning leaves the caller's histogram untouched; each bin becomes a fraction of
            // SampleSum.
            var WF_histogram = (double[])histogram.Clone();
            for (var index = 0; index < WF_histogram.Length; ++index)
            {
                WF_histogram[index] /= this.SampleSum;
            }
            this.TDECQ_Histogram_percent = WF_histogram;
            m_fastMode = fastMode;
        }

        /// <summary>
        /// For each nonzero bin, the distance from Threshold is scaled by Coeff. The bin then adds
        /// p·(1 − ber), where ber is MeasurementFunctions' value at |zLevel| in fast or full form.
        /// </summary>
        public override double CalcMeasureSER()
        {
            var end = YAxis.Length;
            double SER = 0;

            for (int index = 0; index < end; ++index)
            {
                var p = TDECQ_Histogram_percent[index];
                if (p != 0)
                {
                    var zLevel = (YAxis[index] - Threshold) * Coeff;

                    // Prevent Invalid Operation due to computation error.
                    // The threshold of zLevel has been modified from 35 to 8.3
                    if (zLevel >= 8.3)
                        continue;
                    // Once a bin lies 8.3 or more below the threshold, the loop stops, so every
                    // later bin is skipped as well.
                    if (zLevel <= -8.3)
                        break;

                    double ber;
                    if (m_fastMode)
                    {
                        ber = MeasurementFunctions.ComputeNORMDIST_Fast(Math.Abs(zLevel));
                    }
                    else
                    {
                        ber = MeasurementFunctions.ComputeNORMDIST(Math.Abs(zLevel));
                    }

                    double SERf = p * (1 - ber);
                    SER += SERf;
                }
            }

            return SER;
        }
    }

    /// <summary>
    /// Each bin has an upper and a lower histogram. The one on the bin's side of Threshold counts
    /// as the main share; the other is the crossing share.
    /// </summary>
    public class DualHistogramMeasureSERCalculator : AbstractMeasureSERCalculator
    {
        private readonly double[] TDECQ_Histogram_percent_Upper;
        private readonly double[] TDECQ_Histogram_percent_Lower;
        private readonly double yResolution;
        public DualHistogramMeasureSERCalculator(double[] yAxis, double ceq, double sampleSum, double[] histogram_Upper, double[] histogram_Lower)
            : base(yAxis, ceq, sampleSum)
        {
            // Normalization and assignment happen only when both histograms have the same length.
            if (histogram_Upper.Length == histogram_Lower.Length)
            {
                histogram_Upper = (double[])histogram_Upper.Clone();
                histogram_Lower = (double[])histogram_Lower.Clone();

                for (int index = 0; index < histogram_Upper.Length; ++index)
                {
                    histogram_Upper[index] /= this.SampleSum;
                    histogram_Lower[index] /= this.SampleSum;
                }

                this.TDECQ_Histogram_percent_Upper = histogram_Upper;
                this.TDECQ_Histogram_percent_Lower = histogram_Lower;
            }

            // This covers ten bin spacings and needs at least two axis points. For example, a
            // spacing of 0.5 gives 5.
            yResolution = (yAxis[1] - yAxis[0]) * 10.0;
        }

        /// <summary>
        /// Unlike the single-histogram case, bins beyond ±8.3 are clamped to ber 1 or 0 instead of
        /// being skipped, so every bin is visited.
        /// </summary>
        public override double CalcMeasureSER()
        {
            var end = YAxis.Length;
            double SER = 0;

            for (int index = 0; index < end; ++index)
            {
                double p, counterP;
                var yOffset = YAxis[index] - Threshold;
                if (yOffset > 0)
                {
                    p = TDECQ_Histogram_percent_Upper[index];
                    counterP = TDECQ_Histogram_percent_Lower[index];
                }
                else
                {
                    p = TDECQ_Histogram_percent_Lower[index];
                    counterP = TDECQ_Histogram_percent_Upper[index];
                    // Below the threshold the offset's sign is dropped, so zLevel is never
                    // negative here.
                    yOffset = Math.Abs(yOffset);
                }

                if (p != 0 || counterP != 0)
                {
                    double ber;
                    var zLevel = yOffset * Coeff;

                    // Prevent Invalid Operation due to computation error.
                    // The threshold of zLevel has been modified from 35 to 8.3
                    if (zLevel >= 8.3)
                        ber = 1;
                    else if (zLevel <= -8.3)
                        ber = 0;
                    else
                    {
                        ber = MeasurementFunctions.ComputeNORMDIST(zLevel);
                    }

                    double SERf = p * (1 - ber);

                    // If the case which counter histogram is crossed, add its SER.
                    // if yOffset >= resolution, P(counter) < P(Main)
                    if (ber < 0.9987 /* (3sigma)*/ || yOffset <= yResolution /* most short distance is 1 division*/ )
                    {
                        SERf += counterP * ber * 1.0; // (if Ceq = 0dB, 1pulse = 1 error)
                    }

                    SER += SERf;
                }
            }

            return SER;
        }
    }

    /// <summary>
    /// Reset is virtual and runs from this constructor, so a subclass's Reset runs before that
    /// subclass's constructor body sets its own fields.
    /// </summary>
    public abstract class AbstractTDECQNoiseCalculator : ITDECQNoiseCalculator
    {
        protected readonly double InitialNoise;
        protected readonly double LowerLimitNoise;
        protected readonly double TargetSER;

        public double Noise { get; protected set; }
        public bool IsDone { get; protected set; }
        public bool Result_Invalid { get; protected set; }

        public AbstractTDECQNoiseCalculator(double initialNoise, double targetSER)
        {
            this.InitialNoise = initialNoise;
            this.TargetSER = targetSER;
            // Noise starts at InitialNoise; IsDone and Result_Invalid start false.
            this.Reset();
        }

        public virtual void Reset()
        {
            this.Noise = InitialNoise;
            this.IsDone = false;
            this.Result_Invalid = false;
        }

        public abstract void CalculateNextNoise(double MeasureSER);
    }

    public class SimpleTDECQNoiseCalculator : AbstractTDECQNoiseCalculator
    {
        private double Noise_Adjust { get; set; }
        private double Previous_SER { get; set; }
        private int divideCNT { get; set; }
        private int TrialCount { get; set; }

        private const int MaxTrialCount = 100;
        private const double DefaultNoiseAdjust = 4;

        public SimpleTDECQNoiseCalculator(double initialNoise, double targetSER)
            : base(initialNoise, targetSER)
        {
            Reset();
        }

        public override void Reset()
        {
            base.Reset();
            Noise_Adjust = DefaultNoiseAdjust;
            Previous_SER = 0;
            divideCNT = 0;
            TrialCount = 0;
        }

        /// <summary>
        /// Noise moves by Noise_Adjust toward the target: up when the SER is below it, down when
        /// above. Each crossing halves the step, so after 10 halvings it is 4/1024. Because
        /// Previous_SER starts at 0, a first SER above the target counts as a crossing, so the step
        /// becomes 2 and Noise drops by 2.
        /// </summary>
        public override void CalculateNextNoise(double MeasureSER)
        {
            if (IsDone)
                return;

            // Judge whether Measured SER is crossed Target SER.
            if ((MeasureSER - TargetSER) * (Previous_SER - TargetSER) < 0)
            {
                if (divideCNT == 10)
                {
                    IsDone = true;
                }
                else
                {
                    Noise_Adjust /= 2;
                    divideCNT++;
                    // TrialCount restarts after each halving, so the 100-trial limit counts the
                    // calls made since the last crossing.
                    TrialCount = 0;

                    if (MeasureSER - TargetSER < 0)
                    {
                        Noise += Noise_Adjust;
                    }
                    else
                    {
                        Noise -= Noise_Adjust;
                    }
                }
            }
            else if (MeasureSER - TargetSER < 0)
            {
                Noise += Noise_Adjust;
            }
            else
            {
                Noise -= Noise_Adjust;
            }

            Previous_SER = MeasureSER;
            TrialCount++;


            // A negative noise is clamped to 0 and ends the search as invalid.
            if (Noise < 0)
            {
                Noise = 0;
                IsDone = true;
                Result_Invalid = true;
                return;
            }

            if (TrialCount >= MaxTrialCount)
            {
                IsDone = true;
                Result_Invalid = true;
                return;
            }
        }
    }

    /// <summary>
    /// Grows the noise step while the SER stays under the target, then halves it once the target is
    /// overshot. The search ends within 0.1% of the target or when the step falls below
    /// 4/2^Accuracy; for example, Accuracy 6 gives 0.0625.
    /// </summary>
    public class V7TDECQNoiseCalculator : AbstractTDECQNoiseCalculator
    {
        private double Noise_Adjust { get; set; }
        private int TrialCount { get; set; }
        private bool IsDetectNoisePeek { get; set; }

        private const int MaxTrialCount = 30;
        private const double DefaultNoiseAdjust = 4;

        private readonly double CalcPerSER_Range;
        private readonly double TargetSERRange;
        private readonly double TargetDivideAccuracy;

        public V7TDECQNoiseCalculator(double initialNoise, double targetSER, int Accuracy)
            : base(initialNoise, targetSER)
        {
            // When the first SER is above half the target, CheckFirstSER enlarges the first step.
            this.CalcPerSER_Range = TargetSER * 0.5;
            this.TargetSERRange = TargetSER * 0.001;  // 0.1%
            this.TargetDivideAccuracy = DefaultNoiseAdjust / Math.Pow(2, Accuracy);
            Reset();
        }

        public override void Reset()
        {
            base.Reset();
            IsDetectNoisePeek = false;

            // A zero or negative initial noise becomes 1; Noise then no longer equals
            // InitialNoise, so CheckFirstSER makes no change.
            if (Noise <= 0)
                Noise = 1;

            Noise_Adjust = DefaultNoiseAdjust;
            TrialCount = 0;
        }

        /// <summary>
        /// This acts only while Noise still equals InitialNoise. For example, with noise 1 and a
        /// measured SER of 0.8·target, the extrapolated noise is 1.25 and the step becomes 0.25/2 =
        /// 0.125. An SER already within 0.1% below the target or higher marks the run done and
        /// invalid.
        /// </summary>
        public bool CheckFirstSER(double MeasureSER)
        {
            const double ExtrapolationRatio = 2;
            if (Noise == InitialNoise)
            {
                if(MeasureSER > TargetSER - TargetSERRange)
                {
                    IsDone = true;
                    Result_Invalid = true;
                }
                else if (MeasureSER > CalcPerSER_Range)
                {
                    var noise = Noise / (MeasureSER / TargetSER);
                    if (noise > Noise && !double.IsInfinity(noise) && !double.IsNaN(noise))
                    {
                        Noise_Adjust = noise - Noise;
                        Noise_Adjust /= ExtrapolationRatio;
                    }
                }
            }

            return !IsDone;
        }

        /// <summary>
        /// Until an overshoot the step doubles each time, for example from 4 to 8 with noise raised
        /// by 8. The first SER above the target sets IsDetectNoisePeek, halves the step to 4 and
        /// lowers noise by 4; from then on steps only halve.
        /// </summary>
        public override void CalculateNextNoise(double MeasureSER)
        {
            if (IsDone)
                return;

            // Exit Condition
            if (Math.Abs(MeasureSER - TargetSER) < TargetSERRange)
            {
                IsDone = true;
            }
            else if(Noise_Adjust < TargetDivideAccuracy)
            {
                IsDone = true;
            }
            else
            {
                // Judge whether Measured SER is crossed Noise peek Or Target SER.
                if (MeasureSER - TargetSER < 0)
                {
                    // Slow down NoiseAdjust and move toward Noise Peek.
                    Noise_Adjust = Noise_Adjust * (IsDetectNoisePeek ? 0.5 : 2);
                    Noise += Noise_Adjust;
                }
                else
                {
                    IsDetectNoisePeek = true;
                    Noise_Adjust *= 0.5;
                    Noise -= Noise_Adjust;
                }

                TrialCount++;
            }

            if (Noise < 0)
            {
                IsDone = true;
                Result_Invalid = true;
                Noise = 0;
                return;
            }
            else if (TrialCount >= MaxTrialCount)
            {
                IsDone = true;
                Result_Invalid = true;
                return;
            }
        }

    }


    /// <summary>
    /// Reset reads Threshold, so subclass data that Threshold depends on must exist before Reset
    /// runs. MinSER starts at 1.
    /// </summary>
    public abstract class AbstractTDECQThresholdCalculator : ITDECQThresholdCalculator
    {
        public abstract double Threshold { get; }
        public abstract bool EndOfThreshold { get; }
        public abstract void CalculateNextThreshold(double ser);

        protected int Counter { get; set; }
        public double MinSER { get; protected set; }
        public double MinThreshold { get; protected set; }
        public virtual void Reset()
        {
            Counter = 0;
            MinSER = 1;
            MinThreshold = Threshold;
        }
    }

    public class DefinedTDECQThresholdCalculator : AbstractTDECQThresholdCalculator
    {
        private readonly double[] ThresholdArray;

        /// <summary>
        /// A single threshold gives a one-entry sequence.
        /// </summary>
        public DefinedTDECQThresholdCalculator(double threshold)
            : this(new double[] { threshold })
        {
            // for Leagacy Spec. : OMAenhanced & V7 Spec.
        }

        public DefinedTDECQThresholdCalculator(double[] thresholdArray)
        {
            // Remove Invalid NaN Threshold Value
            var list = new List<double>(thresholdArray);
            // NaN thresholds are removed before the sequence is stored.
            list.RemoveAll((value) => { return Double.IsNaN(value); });
            this.ThresholdArray = list.ToArray();
            Reset();
        }

        /// <summary>
        /// Once every value has been used, the last value keeps being returned.
        /// </summary>
        public override double Threshold
        {
            get
            {
                if (EndOfThreshold)
                    return ThresholdArray[ThresholdArray.Length - 1];
                return ThresholdArray[Counter];
            }
        }

        public override bool EndOfThreshold
        {
            get { return Counter >= ThresholdArray.Length; }
        }

        /// <summary>
        /// Only a strictly lower SER replaces the stored minimum, so on a tie the earlier threshold
        /// is kept.
        /// </summary>
        public override void CalculateNextThreshold(double ser)
        {
            if (EndOfThreshold)
                return;

            if (MinSER > ser)
            {
                MinSER = ser;
                MinThreshold = this.Threshold;
            }
            ++Counter;
        }
    }

    /// <summary>
    /// The first threshold is MaxLimit and the second is MinLimit; after that each one is the
    /// midpoint between the best threshold so far and the current one. With limits 0 and 8, 8 is
    /// tried and then 0, giving a next value of 4. If 0 had the lower SER, the following value is
    /// 2; otherwise it is 6.
    /// </summary>
    public class BinarySearchTDECQThresholdCalculator : AbstractTDECQThresholdCalculator
    {
        private readonly double MinLimit;
        private readonly double MaxLimit;
        private readonly int MaxTryCount;


        public BinarySearchTDECQThresholdCalculator(double minLimit, double maxLimit, int maxTryCount)
        {
            this.MinLimit = minLimit;
            this.MaxLimit = maxLimit;
            this.MaxTryCount = maxTryCount;
            Reset();
        }
        public override double Threshold
        {
            get { return NextThreshold; }
        }

        private double NextThreshold { get; set; }

        public override bool EndOfThreshold
        {
            get { return Counter >= MaxTryCount; }
        }

        public override void CalculateNextThreshold(double ser)
        {
            if (EndOfThreshold)
                return;

            double thisThreshold = this.Threshold;
            if (Counter == 0)
            {
                NextThreshold = MinLimit;
                MinSER = ser;
                MinThreshold = thisThreshold;
            }
            else
            {
                // The midpoint is taken before MinThreshold is updated for this SER.
                NextThreshold = (MinThreshold + thisThreshold) / 2.0;
                if (ser < MinSER)
                {
                    MinSER = ser;
                    MinThreshold = thisThreshold;
                }
            }

            ++Counter;
        }

        /// <summary>
        /// NextThreshold is set after base.Reset, so the base records MinThreshold from the value
        /// NextThreshold held before this reset.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            NextThreshold = MaxLimit;
        }
    }
}
