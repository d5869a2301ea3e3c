/*
 * Keeps per-channel, per-wavelength calibration values (conversion gain, responsivity, name and
 * timestamp) as XML data contracts. Loading deserializes the saved table and then walks every
 * channel and wavelength in the scope's arrays. Any pair the file lacks is filled from the board's
 * own values, so callers get a table covering every combination.
 */
namespace ApplicationWaveForm
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class ChannelWavelengthCorrections : Correction<Scope.Channel, WavelengthCorrectionDatas>
    {
        internal static ChannelWavelengthCorrections LoadValidatedObjcet(string path, ScopeBoardInterface firmware)
        {
            var corr = (ChannelWavelengthCorrections)ScopeSerialization.LoadObjectFromXml(path, typeof(ChannelWavelengthCorrections));
            foreach (var ch in Scope.ChannelArray)
            {
                foreach (var wl in Scope.WavelengthArray)
                {
                    // A missing entry is seeded from the board's current gain and responsivity, so
                    // its Name and CalibrationDate stay empty.
                    if (corr[ch][wl] == null)
                    {
                        corr[ch].Add(wl, new WavelengthCorrectionData(firmware[ch].GetConversionGain(wl), firmware[ch].GetResponsivity(wl)));
                    }
                }
            }
            return corr;
        }
    }

    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class WavelengthCorrectionDatas : Correction<Scope.Wavelength, WavelengthCorrectionData>
    {
    }

    [DataContract(Namespace = "")]
    internal class WavelengthCorrectionData
    {
        internal static readonly string DateFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Values built here carry empty Name and CalibrationDate rather than null.
        /// </summary>
        internal WavelengthCorrectionData(double conversionGain, double responsivity)
        {
            this.ConversionGain = conversionGain;
            this.Responsivity = responsivity;
            this.Name = String.Empty;
            this.CalibrationDate = string.Empty;
        }
        [DataMember]
        internal double ConversionGain { get; private set; }
        [DataMember]
        internal double Responsivity { get; private set; }
        [DataMember]
        internal string Name { get; private set; }
        [DataMember]
        internal string CalibrationDate { get; private set; }

        internal void SetParameter(double conversionGain, double responsivity, bool writeDate = true, string name = "")
        {
            this.ConversionGain = conversionGain;
            this.Responsivity = responsivity;
            this.Name = name;
            // The timestamp is local time in DateFormat. Passing writeDate as false clears any
            // earlier date instead of keeping it.
            this.CalibrationDate = writeDate ? DateTime.Now.ToString(DateFormat) : String.Empty;
        }
    }
}
