/*
 * Holds serializable offset/noise correction data per scope channel. Each OECorrection pairs two
 * bands: a main band and a 600 kHz band, each with its own per-filter data list and calibration
 * state. The factory methods either build both bands as zeroed data for every filter in
 * ScopeData.OECalibrationFilter, or rebuild one band while reusing the other band's objects from
 * an existing correction. The DataMember orders fix the element order.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class OECorrectionSaveData : Correction<Scope.Channel, OECorrection>
    {
        public OECorrectionSaveData()
          : base()
        {
        }
    }

    [DataContract(Namespace = "")]
    internal class OECorrection
    {
        public static OECorrection CreateEmptyCorrection(bool calibrated = false)
        {
            OECorrection oeCorrection = new OECorrection(new OECorrectionDataList(), new OECalibrationState(calibrated, Scope.OEInputConnectorType.SMF), new OECorrectionDataList600kHz(), new OECalibrationState600kHz(calibrated, Scope.OEInputConnectorType.SMF));
            // Every calibration filter gets a zero offset and zero noise entry in both bands. If
            // that filter list repeated a filter, the Add call would throw.
            foreach (Scope.Filter filter in ScopeData.OECalibrationFilter)
            {
                oeCorrection.Data.Add(filter, new OECorrectionData(0.0, 0.0));
                oeCorrection.Data600kHz.Add(filter, new OECorrectionData(0.0, 0.0));
            }
            return oeCorrection;
        }

        public static OECorrection CreateEmptyCorrection150kHz(
          OECorrection correction,
          bool calibrated = false)
        {
            // Only the main band is new. The 600 kHz list and state are the same object references
            // as in the given correction, so later changes through either correction affect both.
            OECorrection oeCorrection = new OECorrection(new OECorrectionDataList(), new OECalibrationState(calibrated, Scope.OEInputConnectorType.SMF), correction.Data600kHz, correction.State600kHz);
            foreach (Scope.Filter filter in ScopeData.OECalibrationFilter)
                oeCorrection.Data.Add(filter, new OECorrectionData(0.0, 0.0));
            return oeCorrection;
        }

        public static OECorrection CreateEmptyCorrection600kHz(
          OECorrection correction,
          bool calibrated = false)
        {
            // This is the mirror case: the main-band list and state are shared with the given
            // correction, and only the 600 kHz band is rebuilt with zeros.
            OECorrection oeCorrection = new OECorrection(correction.Data, correction.State, new OECorrectionDataList600kHz(), new OECalibrationState600kHz(calibrated, Scope.OEInputConnectorType.SMF));
            foreach (Scope.Filter filter in ScopeData.OECalibrationFilter)
                oeCorrection.Data600kHz.Add(filter, new OECorrectionData(0.0, 0.0));
            return oeCorrection;
        }

        public OECorrection(
          OECorrectionDataList dataList,
          OECalibrationState state,
          OECorrectionDataList600kHz dataList600kHz,
          OECalibrationState600kHz state600kHz)
        {
            this.Data = dataList;
            this.State = state;
            this.Data600kHz = dataList600kHz;
            this.State600kHz = state600kHz;
        }

        /// <summary>
        /// The explicit Name keeps the element name OECorrectionDataList rather than the property
        /// name Data.
        /// </summary>
        [DataMember(Order = 0, Name = "OECorrectionDataList")]
        public OECorrectionDataList Data { get; private set; }

        [DataMember(Order = 1)]
        public OECalibrationState State { get; private set; }

        [DataMember(Order = 2, Name = "OECorrectionDataList600kHz")]
        public OECorrectionDataList600kHz Data600kHz { get; private set; }

        [DataMember(Order = 3)]
        public OECalibrationState600kHz State600kHz { get; private set; }
    }

    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class OECorrectionDataList : Correction<Scope.Filter, OECorrectionData>
    {
        public OECorrectionDataList()
          : base()
        {
        }
    }

    [ComVisible(false)]
    [DataContract(Namespace = "")]
    internal class OECorrectionDataList600kHz : Correction<Scope.Filter, OECorrectionData>
    {
        public OECorrectionDataList600kHz()
          : base()
        {
        }
    }

    [DataContract(Namespace = "")]
    public class OECorrectionData
    {
        public OECorrectionData(double remainDCOffset, double residualNoise)
        {
            this.RemainDCOffset = remainDCOffset;
            this.ResidualNoise = residualNoise;
        }

        [DataMember]
        public double RemainDCOffset { get; set; }

        [DataMember]
        public double ResidualNoise { get; set; }
    }

    [DataContract(Namespace = "")]
    public class OECalibrationState
    {
        public OECalibrationState(bool calibrated, Scope.OEInputConnectorType connectorType)
        {
            this.Calibrated = calibrated;
            this.ConnectorType = connectorType;
        }

        [DataMember]
        public bool Calibrated { get; set; }

        [DataMember]
        public Scope.OEInputConnectorType ConnectorType { get; set; }
    }

    [DataContract(Namespace = "")]
    public class OECalibrationState600kHz
    {
        public OECalibrationState600kHz(bool calibrated, Scope.OEInputConnectorType connectorType)
        {
            this.Calibrated = calibrated;
            this.ConnectorType = connectorType;
        }

        [DataMember]
        public bool Calibrated { get; set; }

        [DataMember]
        public Scope.OEInputConnectorType ConnectorType { get; set; }
    }
}
