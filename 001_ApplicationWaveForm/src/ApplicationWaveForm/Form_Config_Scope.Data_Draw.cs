/*
 * Plain data holders for drawing: per channel, two 2-D int grids and a maximum, plus a persist
 * flag, sample, waveform and elapsed-time counters, and two temperatures.
 */
using System.Windows.Forms;

using System.Drawing.Imaging;

namespace ApplicationWaveForm {
    class DrawDataBWParams {
        internal int[,] Ch1PixelDB;
        internal int[,] Ch1PixelDBAveraging;
        internal int Ch1Max;
        internal int[,] Ch2PixelDB;
        internal int[,] Ch2PixelDBAveraging;
        internal int Ch2Max;
        internal bool Persist;
        internal long TotalNumSamples;
        internal double ElapsedSeconds;
        internal int TotalNumWaveforms;
        internal bool SkipMaskFailedCount;
        internal double CurrentTemp;
        internal double CalTemp;
    }

    /// <summary>
    /// Adds two flags to the full base set, so one object carries both.
    /// </summary>
    class DrawDataBWNotRunningParams : DrawDataBWParams {
        internal bool RedrawDatabase;
        internal bool ExitWhenDone;
    }
}
