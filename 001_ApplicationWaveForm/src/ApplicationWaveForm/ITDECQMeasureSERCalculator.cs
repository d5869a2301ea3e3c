namespace ApplicationWaveForm
{
    /// <summary>
    /// Calculates the symbol error ratio of a TDECQ histogram at a threshold and a noise.
    /// </summary>
    public interface ITDECQMeasureSERCalculator
    {
        double Threshold { get; set; }

        void UpdateNoise(double noise);

        /// <summary>
        /// Set Threshold and call UpdateNoise before this. The result depends on both.
        /// </summary>
        double CalcMeasureSER();
    }
}
