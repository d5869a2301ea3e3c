namespace ApplicationWaveForm
{
    /// <summary>
    /// Searches the noise that gives the target symbol error ratio.
    /// </summary>
    public interface ITDECQNoiseCalculator
    {
        double Noise { get; }
        bool IsDone { get; }
        bool Result_Invalid { get; }

        void Reset();

        /// <summary>
        /// Feed each measured SER back in until IsDone, then check Result_Invalid.
        /// </summary>
        void CalculateNextNoise(double MeasureSER);
    }
}
