using System;

namespace ApplicationWaveForm
{
    internal static partial class MeasurementFunctions
    {
        /// <summary>
        /// Input of CalcTDEC: the eye's pixel data and the values the TDEC calculation scales it with.
        /// </summary>
        internal class CalcTDEC_Input
        {
            public int[,] pixedData;
            public double average;
            public double YTop;
            public double YRange;
            public double bitScale;
            public int crossX;
            /// <summary>dB</summary>
            public double ceq;
            public double scopeNoise;
            public double externalAttenuationGain = 1;
            public double oma;

            public CalcTDEC_Input()
            {
            }

            /// <summary>
            /// Takes the pixel data, levels and noise of the channel's measured waveform; ceq, oma and crossX are set by the caller.
            /// </summary>
            public CalcTDEC_Input(ScopeModel model, Scope.Channel channel, Scope.ReferenceEqualizer equalizer)
            {
                pixedData = model.Result[channel][equalizer].SamplingPixelData;
                average = model.Result[channel][equalizer].SamplingDataAverage;
                YTop = model[channel].YTop;
                YRange = model[channel].YRange;
                bitScale = model.Data.BitScale;
                FilterParameter filter = new FilterParameter(model.Data[channel].Filter, model.Data[channel].Bandwidth);
                scopeNoise = model.Data[channel].GetScopeNoiseWithFilters(filter, model, equalizer, Math.Max(model.Result[channel].AverageLoopCount, 1));
                externalAttenuationGain = model.Data[channel].ExternalAttenuationGain;
            }
        }
    }
}
