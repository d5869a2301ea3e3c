/*
 * Describes the measurement settings as nested data contracts that are saved and restored as one
 * tree. MeasureSaveSetting is the root and points to one object per area: the measurement item
 * list, NRZ, PAM4, jitter, mask test, histogram, marker, CTLE and de-embedding. Classes with
 * per-channel values build dictionaries keyed by Scope.Channel in their constructors. They add one
 * default entry per channel in Scope.ChannelArray, so each channel has a value before anything is
 * assigned. DataMember Order numbers set the position of each member in the serialized form.
 */
using System;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{

	// 設定保存用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureSaveSetting
	{
		/// <summary>
		/// This class creates none of the child settings below; each reference stays null until
		/// assigned.
		/// </summary>
		[DataMember(Order = 0)]
		public bool AmplitudeTimeOnOff { get; set; }
		[DataMember(Order = 1)]
		public SaveMeasurementItemList MeasurementItems { get; set; }
		[DataMember(Order = 2)]
		public MeasureNRZSaveSetting NRZ { get; set; }
		[DataMember(Order = 3)]
		public MeasurePAM4SaveSetting PAM4 { get; set; }
		[DataMember(Order = 4)]
        public MeasureJitterSaveSetting Jitter { get; set; }
		[DataMember(Order = 5)]
		public MeasureMaskTestSaveSetting MaskTest { get; set; }
		[DataMember(Order = 6)]
		public MeasureHistogramSaveSetting Histogram { get; set; }
		[DataMember(Order = 7)]
		public MeasureMarkerSaveSetting Marker { get; set; }
        [DataMember(Order = 8)]
        public MeasureCTLESaveSetting CTLE { get; set; }
        [DataMember(Order = 9)]
        public MeasureDeEmbeddingSaveSetting DeEmbedding { get; set; }
    }

	// 測定項目セーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class SaveMeasurementItemList
	{
		/// <summary>
		/// Only Items is created here; Count is a separately stored number, and nothing in this
		/// class keeps it equal to the number of entries in Items.
		/// </summary>
		public SaveMeasurementItemList() {
			Items = new SerializeList<SaveMeasurementItem>();
		}
		[DataMember(Order = 0)]
		public int Count { get; set; }
		/// <summary>
		/// Because the setter is private, code outside the class can change the list's contents but
		/// cannot replace the list itself, while the member is still part of the data contract.
		/// </summary>
		[DataMember(Order = 1)]
		public SerializeList<SaveMeasurementItem> Items { get; private set; }
	}

	// 測定項目を構成する項目
	[Serializable]
	[DataContractAttribute(Namespace = "", Name = "Item")]
	class SaveMeasurementItem
	{
		/// <summary>
		/// The contract Name "Item" replaces the class name as this type's data contract name, so
		/// renaming the class leaves the saved data unchanged as long as Name stays the same.
		/// </summary>
		[DataMember(Order = 0)]
		public Scope.Channel Channel { get; set; }
		[DataMember(Order = 1)]
		public Scope.MeasurementItemType Measurement { get; set; }
		[DataMember(Order = 2)]
		public Scope.ReferenceEqualizer Equalized { get; set; }
	}

	// NRZセーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureNRZSaveSetting
	{
		/// <summary>
		/// NRZ settings are single values with no per-channel dictionary, unlike the PAM4 settings
		/// below.
		/// </summary>
		[DataMember(Order = 0)]
		public Scope.RiseFallTime RiseFallTime { get; set; }
		[DataMember(Order = 1)]
		public bool RiseFallTimeCorrection { get; set; }
		[DataMember(Order = 2)]
		public double RiseFallTimeCorrectionFactor { get; set; }
		[DataMember(Order = 3)]
		public double OffsetFromCrossing { get; set; }
		[DataMember(Order = 4)]
		public double Width { get; set; }
		[DataMember(Order = 5)]
		public Scope.NoiseMeasureArea NoiseMeasureArea { get; set; }
	}

	// PAM4セーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
    class MeasurePAM4SaveSetting
	{
		/// <summary>
		/// Builds four dictionaries and gives each one entry per channel in Scope.ChannelArray: a
		/// new TDECQ setting, a new linearity setting, a noise coefficient of 0.0 and a mode of
		/// Preserve. For example, with three channels in the array the loop adds twelve entries in
		/// all.
		/// </summary>
		public MeasurePAM4SaveSetting()
		{
			TDECQ = new SerializeDictionary<Scope.Channel, MeasurePAM4TDECQSaveSetting>();
			Linearity = new SerializeDictionary<Scope.Channel, MeasurePAM4LinearitySaveSetting>();
			ChannelNoiseCoefficient = new SerializeDictionary<Scope.Channel, Double>();
			ChannelNoiseCoefficientMode = new SerializeDictionary<Scope.Channel, Scope.NoiseCoefficientMode>();
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				TDECQ.Add(c, new MeasurePAM4TDECQSaveSetting());
				Linearity.Add(c, new MeasurePAM4LinearitySaveSetting());
				ChannelNoiseCoefficient.Add(c, 0.0);
                ChannelNoiseCoefficientMode.Add(c, Scope.NoiseCoefficientMode.Preserve);
			}
		}
		[DataMember(Order = 0)]
		public Scope.SampleTimingType SamplingTiming { get; set; }
		[DataMember(Order = 1)]
		public Scope.EyeCenterType EyeCenterType { get; set; }
		[DataMember(Order = 2)]
		public Scope.EyeOpeningDefinitionType EyeOpeningDefinition { get; set; }
		[DataMember(Order = 3)]
		public Scope.TargetSERType TargetSER { get; set; }
		/// <summary>
		/// TargetSERMantissa and TargetSERExponent are two separate members, a double and an Int32;
		/// nothing here combines them into one number.
		/// </summary>
		[DataMember(Order = 4)]
		public double TargetSERMantissa { get; set; }
		[DataMember(Order = 5)]
		public Int32 TargetSERExponent { get; set; }
		[DataMember(Order = 6)]
		public bool OptimizeThresholdEnabled { get; set; }
		[DataMember(Order = 7)]
		public SerializeDictionary<Scope.Channel, MeasurePAM4TDECQSaveSetting> TDECQ { get; set; }
		[DataMember(Order = 8)]
		public Scope.LinearityDefinitinoType LinearityDefinition { get; set; }
		[DataMember(Order = 9)]
		public SerializeDictionary<Scope.Channel, MeasurePAM4LinearitySaveSetting> Linearity { get; set; }
		[DataMember(Order = 10)]
		public Scope.PeakPowerDefinitionType PeakPowerDefinition { get; set; }
		[DataMember(Order = 11)]
		public double PeakPowerDefinitionMantissa { get; set; }
		[DataMember(Order = 12)]
		public Int32 PeakPowerDefinitionExponent { get; set; }
		[DataMember(Order = 13)]
		public double PeakPowerHitRatio { get; set; }
		[DataMember(Order = 14)]
		public bool OptimizeTDECQHistogramEnabled { get; set; }
		/// <summary>
		/// NoiseCoefficient is one value for the whole object, while ChannelNoiseCoefficient at
		/// Order 17 holds a separate value per channel; both are saved.
		/// </summary>
		[DataMember(Order = 15)]
		public double NoiseCoefficient { get; set; }
		[DataMember(Order = 16)]
		public double AdjustmentLimit { get; set; }
		[DataMember(Order = 17)]
		public SerializeDictionary<Scope.Channel, double> ChannelNoiseCoefficient { get; set; }
		[DataMember(Order = 18)]
		public SerializeDictionary<Scope.Channel, Scope.NoiseCoefficientMode> ChannelNoiseCoefficientMode { get; set; }
	}

	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasurePAM4TDECQSaveSetting
	{
		/// <summary>
		/// Taps starts as an empty list; TapCount is stored separately and is not derived from the
		/// length of Taps here.
		/// </summary>
		public MeasurePAM4TDECQSaveSetting()
		{
			Taps = new SerializeList<Double>();
		}
		[DataMember(Order = 0)]
		public bool ReferenceEqualizer { get; set; }
		[DataMember(Order = 1)]
		public bool DisplayEqualizedWaveform { get; set; }
		[DataMember(Order = 2)]
		public Scope.TapCalculateSetting TapCalculateSetting { get; set; }
		[DataMember(Order = 3)]
		public Int32 TapCount { get; set; }
		/// <summary>
		/// As with Items, the private setter keeps the list from being replaced from outside while
		/// its contents stay writable.
		/// </summary>
		[DataMember(Order = 4)]
		public SerializeList<Double> Taps { get; private set; }
		[DataMember(Order = 5)]
		public Int32 NumberOfPrecursors { get; set; }
		[DataMember(Order = 6)]
		public Scope.EqualizerType EqualizerType { get; set; }
        [DataMember(Order = 7)]
        public bool FiberEmulationFilterEnable { get; set; }
        [DataMember(Order = 8)]
        public Double FiberEmulationFilterRate { get; set; }
    }

	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasurePAM4LinearitySaveSetting
	{
		/// <summary>
		/// The constructor adds nothing, so both members keep their defaults, false and 0.0, until
		/// set.
		/// </summary>
		public MeasurePAM4LinearitySaveSetting()
		{
		}
		[DataMember(Order = 0)]
		public bool LinearityCorrectionEnabled { get; set; }
		[DataMember(Order = 1)]
		public double LinearityCorrection { get; set; }
	}

	// Jitterセーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
    class MeasureJitterSaveSetting
	{
		/// <summary>
		/// Like MeasureSaveSetting, this only links the common and advanced parts; both stay null
		/// until assigned.
		/// </summary>
		[DataMember(Order = 0)]
		public MeasureCommonJitterSaveSetting Common { get; set; }

		[DataMember(Order = 1)]
		public MeasureAdvancedJitterSaveSetting Advanced { get; set; }
	}

	// Jitterタブ:共通セーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
    class MeasureCommonJitterSaveSetting
	{
		public MeasureCommonJitterSaveSetting()
		{
			// Gives every channel in Scope.ChannelArray a DJScale of 0.0 and a ManualCrossing of
			// 0, so both dictionaries start with the same keys.
			DJScale = new SerializeDictionary<Scope.Channel, Double>();
			ManualCrossing = new SerializeDictionary<Scope.Channel, int>();
			foreach(Scope.Channel c in Scope.ChannelArray)
			{
				DJScale.Add(c, 0.0);
				ManualCrossing.Add(c, 0);
			}
		}
		[DataMember(Order = 0)]
		public Scope.TJMeasurementBERType TJMeasurementBER { get; set; }
		[DataMember(Order = 1)]
		public bool FixedRJ { get; set; }
		[DataMember(Order = 2)]
		public double RJValue { get; set; }
		[DataMember(Order = 3)]
		public bool CorrectionFactor { get; set; }
		[DataMember(Order = 4)]
        public SerializeDictionary<Scope.Channel, double> DJScale { get; set; }
        [DataMember(Order = 5)]
        public double RJScale { get; set; }
        [DataMember(Order = 6)]
        public double RJRMS { get; set; }
        [DataMember(Order = 7)]
        public Scope.CrossingType DefineThreshold { get; set; }
        [DataMember(Order = 8)]
        public SerializeDictionary<Scope.Channel,int> ManualCrossing { get; set; }
	}

	/// <summary>
	/// Advanced jitter options are plain values with no constructor, so each member starts at its
	/// type's default.
	/// </summary>
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureAdvancedJitterSaveSetting
	{
		[DataMember(Order = 0)]
		public bool PDJMeasurement { get; set; }
		[DataMember(Order = 1)]
		public Scope.PDJStandardType Standard { get; set; }
		[DataMember(Order = 2)]
		public Scope.PDJFilterType Filter { get; set; }

        [DataMember(Order = 3)]
        public Scope.MeasureEdgeType MeasureEdgeType { get; set; }

    }

	// Mask Testセーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureMaskTestSaveSetting
	{
		public MeasureMaskTestSaveSetting()
		{
			// Gives every channel in Scope.ChannelArray a MaskTestEnabled of false and a
			// MaskMargin of 0.0 before anything is assigned.
			MaskTestEnabled = new SerializeDictionary<Scope.Channel, Boolean>();
			MaskMargin = new SerializeDictionary<Scope.Channel, Double>();
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				MaskTestEnabled.Add(c, false);
				MaskMargin.Add(c, 0.0);
			}
		}
		/// <summary>
		/// This and MaskMargin are public fields rather than properties. DataMember applies to
		/// fields as well, so they are saved the same way, but any code can replace the whole
		/// dictionary.
		/// </summary>
		[DataMember(Order = 0)]
		public SerializeDictionary<Scope.Channel, Boolean> MaskTestEnabled;
		[DataMember(Order = 1)]
		public String EyeMaskSelect { get; set; }
		[DataMember(Order = 2)]
		public Scope.MaskMarginTestType MaskMarginType { get; set; }
		[DataMember(Order = 3)]
		public Scope.MarginType MarginType { get; set; }
		/// <summary>
		/// HitCount is an Int64, wider than the Int32 values around it; the hit ratio is kept apart
		/// from it as a double mantissa and an Int32 exponent.
		/// </summary>
		[DataMember(Order = 4)]
		public Int64 HitCount { get; set; }
		[DataMember(Order = 5)]
		public Double HitRatioMantissa { get; set; }
		[DataMember(Order = 6)]
		public Int32 HitRatioExponent { get; set; }
		[DataMember(Order = 7)]
		public SerializeDictionary<Scope.Channel, Double> MaskMargin;
		[DataMember(Order = 8)]
		public Scope.MaskAlignmentType AlignMethod { get; set; }
		[DataMember(Order = 9)]
		public Boolean AlignmentMarker { get; set; }
		[DataMember(Order = 10)]
		public Int32 AlignmentMarkerX1Pixel { get; set; }
		[DataMember(Order = 11)]
		public Int32 AlignmentMarkerXDeltaPixel { get; set; }
		[DataMember(Order = 12)]
		public Int32 AlignmentMarkerY1Pixel { get; set; }
		[DataMember(Order = 13)]
		public Int32 AlignmentMarkerYDeltaPixel { get; set; }
		[DataMember(Order = 14)]
        public Boolean MaskAreaRestriction { get; set; }
        [DataMember(Order = 15)]
        public int Angle { get; set; }
        [DataMember(Order = 16)]
        public double Width { get; set; }
    }

	// Histogramタブセーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureHistogramSaveSetting
	{
		/// <summary>
		/// Histogram bounds are doubles on both axes, whereas the marker settings below store X as
		/// double and Y as Int32.
		/// </summary>
		[DataMember(Order = 0)]
		public bool HistogramEnable { get; set; }
		[DataMember(Order = 1)]
		public Scope.HistogramAxis Axis { get; set; }
		[DataMember(Order = 2)]
		public Double X1UI { get; set; }
		[DataMember(Order = 3)]
		public Double X2UI { get; set; }
		[DataMember(Order = 4)]
		public Double Y1 { get; set; }
		[DataMember(Order = 5)]
		public Double Y2 { get; set; }
	}


	// Markerタブセーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureMarkerSaveSetting
	{
		/// <summary>
		/// Each Enable flag is saved apart from its position, so a marker whose flag is false still
		/// keeps its X or Y value in the saved data.
		/// </summary>
		[DataMember(Order = 0)]
		public Boolean X1Enable { get; set; }
		[DataMember(Order = 1)]
		public Boolean X2Enable { get; set; }
		[DataMember(Order = 2)]
		public Boolean Y1Enable { get; set; }
		[DataMember(Order = 3)]
		public Boolean Y2Enable { get; set; }
		[DataMember(Order = 4)]
		public Double X1 { get; set; }
		[DataMember(Order = 5)]
		public Double X2 { get; set; }
		[DataMember(Order = 6)]
		public Int32 Y1 { get; set; }
		[DataMember(Order = 7)]
		public Int32 Y2 { get; set; }
	}


	/// <summary>
	/// Keeps an enable flag per channel, set to false for every channel by the constructor, and a
	/// single file selection string with no per-channel split.
	/// </summary>
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class MeasureCTLESaveSetting
	{
		public MeasureCTLESaveSetting()
		{
			CTLEEnabled = new SerializeDictionary<Scope.Channel, Boolean>();
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				CTLEEnabled.Add(c, false);
			}
		}
		/// <summary>
		/// This is a public field, like MaskTestEnabled, and is saved the same way a property would
		/// be.
		/// </summary>
		[DataMember(Order = 0)]
		public SerializeDictionary<Scope.Channel, Boolean> CTLEEnabled;
		[DataMember(Order = 1)]
        public string CTLEFileSelect { get; set; }
	}

    /// <summary>
    /// Keeps one per-channel enable dictionary and three sets of mode, port numbering, flip flag
    /// and file selection. The first set sits at Orders 1 to 5 together with AntialiasingFilter.
    /// The second and third sets follow at Orders 6 to 13, grouped by kind of member rather than by
    /// set.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "")]
    class MeasureDeEmbeddingSaveSetting
    {
        public MeasureDeEmbeddingSaveSetting()
        {
			// Every channel in Scope.ChannelArray starts with its enable flag set to false.
			DeEmbeddingEnabled = new SerializeDictionary<Scope.Channel, Boolean>();
            foreach (Scope.Channel c in Scope.ChannelArray)
            {
                DeEmbeddingEnabled.Add(c, false);
            }
        }
        [DataMember(Order = 0)]
        public SerializeDictionary<Scope.Channel, Boolean> DeEmbeddingEnabled;
        [DataMember(Order = 1)]
        public string DeEmbeddingFileSelect { get; set; }
        [DataMember(Order = 2)]
        public Scope.DeEmbeddingMode DeEmbeddingMode { get; set; }
		[DataMember(Order = 3)]
		public DeEmbedding.PortNumbering PortNumbering { get; set; }
		[DataMember(Order = 4)]
		public bool FlipSParameter { get; set; }
		/// <summary>
		/// AntialiasingFilter has no numbered counterpart, so only one value of it is saved.
		/// </summary>
		[DataMember(Order = 5)]
		public bool AntialiasingFilter { get; set; }

		[DataMember(Order = 6)]
		public Scope.DeEmbeddingMode DeEmbeddingMode2 { get; set; }
		[DataMember(Order = 7)]
		public Scope.DeEmbeddingMode DeEmbeddingMode3 { get; set; }
		[DataMember(Order = 8)]
		public DeEmbedding.PortNumbering PortNumbering2 { get; set; }
		[DataMember(Order = 9)]
		public DeEmbedding.PortNumbering PortNumbering3 { get; set; }
		[DataMember(Order = 10)]
		public bool FlipSParameter2 { get; set; }
		[DataMember(Order = 11)]
		public bool FlipSParameter3 { get; set; }
		[DataMember(Order = 12)]
		public string DeEmbeddingFileSelect2 { get; set; }
		[DataMember(Order = 13)]
		public string DeEmbeddingFileSelect3 { get; set; }
	}

}
