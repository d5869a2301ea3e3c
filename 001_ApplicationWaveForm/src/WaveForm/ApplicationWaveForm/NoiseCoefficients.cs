/*
 * Keeps one noise coefficient per scope channel as an XML data contract, together with the time it
 * was last set. LoadValidatedObjcet reads the stored XML when the file exists. It then adds an
 * entry built from the ScopeChannelData default for any channel in Scope.ChannelArray whose
 * indexer gives null, so callers get an entry for each of those channels.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.IO;

namespace ApplicationWaveForm
{
  [ComVisible(false)]
  [DataContract(Namespace = "")]
  class NoiseCoefficients : Correction<Scope.Channel, NoiseCoefficientData>
  {
    static internal NoiseCoefficients LoadValidatedObjcet(
      string path, ScopeChannelData data)
    {
      NoiseCoefficients noises = new NoiseCoefficients();
      if (File.Exists(path) == true)
      {
        noises =
          (NoiseCoefficients)ScopeSerialization.LoadObjectFromXml(path,
          typeof(NoiseCoefficients));
      }
      foreach (Scope.Channel channel in Scope.ChannelArray)
      {
        if (noises[channel] == null)
        {
          noises.Add(channel,
            new NoiseCoefficientData(data.NoiseCoefficient));
        }
      }
      return noises;
    }
  }

  [DataContract(Namespace = "")]
  class NoiseCoefficientData
  {
    /// <summary>
    /// Date time format.
    /// </summary>
    static internal readonly string DateFormat = "MM/dd/yyyy HH:mm:ss";

    internal NoiseCoefficientData(double noiseCoefficient)
    {
      this.NoiseCoefficient = noiseCoefficient;
      // SaveDate stays empty until SetParameter runs with writeDate true.
      this.SaveDate = string.Empty;
    }

    [DataMember]
    internal double NoiseCoefficient { get; private set; }

    [DataMember]
    internal string SaveDate { get; private set; }

    internal void SetParameter(double noiseCoefficient, bool writeDate = true)
    {
      this.NoiseCoefficient = noiseCoefficient;
      // With writeDate false the old stamp is cleared, not kept.
      this.SaveDate = writeDate ? DateTime.Now.ToString(NoiseCoefficientData.DateFormat) : "";
    }
  }
}
