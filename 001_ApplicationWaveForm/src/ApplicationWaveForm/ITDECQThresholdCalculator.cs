namespace ApplicationWaveForm
{
    /// <summary>
    /// Searches the threshold that gives the minimum symbol error ratio.
    /// </summary>
    public interface ITDECQThresholdCalculator
    {
        double Threshold { get; }
        bool EndOfThreshold { get; }
        double MinSER { get; }
        double MinThreshold { get; }

        void Reset();

        /// <summary>
        /// Feed the SER for each threshold until EndOfThreshold, then read MinThreshold and MinSER.
        /// </summary>
        void CalculateNextThreshold(double ser);
    }
}
