/*
 * Turns the scope's live settings into a versioned, checksummed byte block and rebuilds them from
 * such a block. On save, SaveCurrentSettings copies ScopeData and the installed-option flags into
 * a ScopeSaveSetting tree and serializes it with BinaryFormatter, or writes it as XML to the log
 * folder. SettingSerialize then puts a version number in front and XORs every byte into a one-byte
 * checksum. On load, SettingsDeserialize checks the checksum and the version range. It then
 * decodes the payload through a type-whitelisting binder (version 40 and up) or through a
 * fixed-order BinaryReader walk of legacy fields, and TempParamToParameter pushes the result into
 * the presenter's model. FileOpenPrep and FileOpenFinish wrap a load so that the two tracking
 * flags are held in static fields and applied only at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ApplicationWaveForm
{
    public static class ScopeSerialization
    {
        #region Serialize & Deserialize
        /// <summary>
        /// Hold the data-clock and pattern-length tracking flags that TempParamToParameter reads
        /// while DoNotSetTracking is set; FileOpenFinish applies them later. Because they are
        /// static, every load shares them and they keep the last values written, or false if none
        /// was written.
        /// </summary>
        static private bool _TempDataClockTrackingEnabled = false;
        static private bool _TempPatternLengthTrackingEnabled = false;

        private const long StartAfterHeader = 7L;
        private const long UserDefinedMaskFileNameLoc = 42L;
        private const long PatternLengthTrackingSourceLoc = 122L;
        private const long DataClockTrackingEnabledLoc = 124L;
        /// <summary>
        /// Written as the first eight bytes of every block SettingSerialize produces, and also the
        /// highest version a load accepts: SettingsDeserialize refuses a block with a larger
        /// number. Versions 20 up to this value load; 40 and above are decoded with
        /// BinaryFormatter.
        /// </summary>
        private const long SettingsVersionNumber = 81L;

        /// <summary>
        /// Writes obj as indented XML with a DataContractSerializer built for the object's runtime
        /// type, so a later LoadObjectFromXml must pass that same type. Disposing the XmlWriter
        /// flushes the output. With default settings it does not close the caller's stream, which
        /// stays the caller's to dispose. A null obj throws at GetType.
        /// </summary>
        static public void SaveObjectToXml(System.IO.Stream stream, object obj)
        {
            using (XmlWriter xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
            {
                // The serializer is created on each call from obj.GetType(), so a derived type is
                // written under its own data contract and must be read back with that derived
                // type.
                DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(xmlWriter, obj);
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file or creates a new one, so the previous
        /// contents are gone as soon as the stream opens, even if serialization then throws part
        /// way through.
        /// </summary>
        static public void SaveObjectToXml(string filePath, object obj)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                SaveObjectToXml(stream, obj);
            }
        }

        /// <summary>
        /// Serializes the whole object graph with BinaryFormatter into a new MemoryStream that the
        /// caller owns. The stream comes back with its Position at the end of the written data.
        /// ToArray, as SettingSerialize uses it, still copies every byte, but reading the stream
        /// directly needs Position set back to zero first.
        /// </summary>
        static public MemoryStream SaveObjectToBinary(object obj)
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, obj);
            return stream;
        }

        /// <summary>
        /// Reads back XML produced by SaveObjectToXml. type must be the root contract type that was
        /// written; otherwise ReadObject throws a SerializationException. The stream is left open
        /// for the caller.
        /// </summary>
        static public object LoadObjectFromXml(System.IO.Stream stream, Type type)
        {
            DataContractSerializer serializer = new DataContractSerializer(type);
            return serializer.ReadObject(stream); 
        }

        /// <summary>
        /// FileMode.Open throws if the file does not exist. The using block closes the file before
        /// the result is returned, and also when ReadObject throws.
        /// </summary>
        static public object LoadObjectFromXml(string filePath, Type type)
        {
            object obj = null;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                obj = LoadObjectFromXml(stream, type);
            }
            return obj;
        }

        /// <summary>
        /// Limits what LoadObjectFromBinary may create. BinaryFormatter passes every type name in
        /// the stream through BindToType before it creates an instance, and a refusal throws out of
        /// Deserialize, which ends the whole load.
        /// </summary>
        public class LoadObjectDeserializatinBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type name exactly as the stream records it. When the assembly or the
            /// type cannot be found, Type.GetType returns null, and that case is reported with the
            /// same SerializationException as a type that IsAllowedType rejects.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // String.Format builds "TypeName, AssemblyName", the form Type.GetType accepts for
                // a type that lives in a named assembly.
                Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || !IsAllowedType(type))
                {
                    throw new SerializationException(String.Format("Unexpected type in settings data: {0}", typeName));
                }
                return type;
            }

            /// <summary>
            /// Decides by kind of type, in this order. Arrays defer to their element type, so
            /// int[][] reduces to int. Enums, primitives, string, decimal, DateTime, TimeSpan and
            /// Guid pass. Any delegate fails. Types from this assembly or from ScopeSaveSetting's
            /// assembly pass if they are not generic, or if all their type arguments pass.
            /// Core-library generics pass only in System.Collections.Generic or as
            /// Nullable&lt;&gt;, and only when all their arguments pass. Everything else is
            /// refused: Dictionary&lt;string, double&gt; passes, while List&lt;object&gt; fails
            /// because object matches no rule.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                    return IsAllowedType(type.GetElementType());
                if (type.IsEnum || type.IsPrimitive || type == typeof(string) || type == typeof(decimal) ||
                    type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                // This check comes before the assembly rule, so a delegate type declared in this
                // assembly or in ScopeSaveSetting's assembly is still refused.
                if (typeof(Delegate).IsAssignableFrom(type))
                    return false;
                if (type.Assembly == typeof(ScopeSerialization).Assembly || type.Assembly == typeof(ScopeSaveSetting).Assembly)
                    return !type.IsGenericType || type.GetGenericArguments().All(IsAllowedType);
                // Only generic types from the core library can pass here. A non-generic core type
                // such as object, or a core generic outside System.Collections.Generic that is not
                // Nullable<>, falls through to the final refusal.
                if (type.Assembly == typeof(object).Assembly && type.IsGenericType &&
                    (type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                    return type.GetGenericArguments().All(IsAllowedType);
                return false;
            }
        }

        /// <summary>
        /// Installs LoadObjectDeserializatinBinder so every type in the stream is checked before it
        /// is created, then closes the stream. The stream therefore cannot be read again after a
        /// successful call.
        /// </summary>
        static public object LoadObjectFromBinary(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new LoadObjectDeserializatinBinder();
            var obj = formatter.Deserialize(stream);
            stream.Close();
            return obj;
        }
        #endregion

        /// <summary>
        /// Builds the block stored in a settings file: the eight bytes of SettingsVersionNumber, in
        /// BitConverter's machine byte order, followed by the binary-serialized ScopeSaveSetting.
        /// SettingsSize is the total length of that array, and CheckSum is the XOR of every byte in
        /// it, version included. SettingsDeserialize recomputes the XOR over the same range and
        /// reads the version from the first eight bytes of the block.
        /// </summary>
        internal static byte[] SettingSerialize(ScopeModel Model, out long SettingsSize, out byte CheckSum)
        {
            byte[] settings;
            using (MemoryStream stream = ScopeSerialization.SaveCurrentSettings(SaveType.Binary, Model.Data))
            {
                // ToArray copies the whole written buffer, so the stream's Position after
                // Serialize does not matter. The using block disposes the stream that
                // SaveCurrentSettings returned.
                settings = stream.ToArray();
            }
            // BitConverter.GetBytes on a long always returns eight bytes, which is why the readers
            // below skip sizeof(Int64) to reach the payload.
            byte[] version = BitConverter.GetBytes(SettingsVersionNumber);

            // Layout of the returned array: bytes 0 to 7 hold the version, and the serialized
            // settings start at byte 8.
            byte[] settingsVersion = new byte[version.Length + settings.Length];
            version.CopyTo(settingsVersion, 0);
            settings.CopyTo(settingsVersion, version.Length);
            // With a 1000-byte serialized payload, SettingsSize is 1008.
            SettingsSize = version.Length + settings.Length;

            // The order of XOR steps does not matter: the bytes 0x0F, 0xF0 and 0x01 give 0x0F ^
            // 0xF0 = 0xFF, then 0xFF ^ 0x01 = 0xFE. One flipped bit changes the result, but two
            // flips in the same bit position cancel each other out.
            CheckSum = 0;
            for (long i = 0; i < SettingsSize; i++)
            {
                CheckSum ^= (byte)settingsVersion[i];
            }
            return settingsVersion;
        }

#region LoadFile Step-5
        /// <summary>
        /// Takes a snapshot of the live ScopeData and the installed-option state as a new
        /// ScopeSaveSetting. For SaveType.Binary it returns a BinaryFormatter stream for
        /// SettingSerialize. For any other save type it writes Settings.xml under ScopeData.LogPath
        /// and returns null, so only the binary form can reach a settings block.
        /// </summary>
        internal static MemoryStream SaveCurrentSettings(SaveType saveType, ScopeData data)
        {
            // Each installed option sets one bit, from bit 0 for IsCRU26G up to bit 15 for
            // Is60GHzScope. For example, IsCRU26G together with IsSettingSignalTypePAM4 gives 1 +
            // 512 = 513. TempParamToParameter tests bits 7 and 10 of this word for files of
            // version 80 or later, so moving a bit here changes how saved files are interpreted
            // when they are loaded.
            long optionSeting = 0;
            if (ScopeOptionManager.Instance.IsCRU26G) optionSeting |= 1 << 0;
            if (ScopeOptionManager.Instance.CRUExtInstalled) optionSeting |= 1 << 1;
            if (ScopeOptionManager.Instance.IsCRU53G) optionSeting |= 1 << 2;
            if (ScopeOptionManager.Instance.IsCRU53GPrototype) optionSeting |= 1 << 3;
            if (ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF) optionSeting |= 1 << 4;
            if (ScopeOptionManager.Instance.IsMeasureMMFEmulation) optionSeting |= 1 << 5;
            if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter) optionSeting |= 1 << 6;
            if (ScopeOptionManager.Instance.IsMeasureElectricalEqualizer) optionSeting |= 1 << 7;
            if (ScopeOptionManager.Instance.IsMeasureElectricalOptical) optionSeting |= 1 << 8;
            if (ScopeOptionManager.Instance.IsSettingSignalTypePAM4) optionSeting |= 1 << 9;
            if (ScopeOptionManager.Instance.IsMeasureOpticallEqualizer) optionSeting |= 1 << 10;
            if (ScopeOptionManager.Instance.IsSelectVariableFilter) optionSeting |= 1 << 11;
            if (ScopeOptionManager.Instance.IsSelect50GPONFilter) optionSeting |= 1 << 12;
            if (ScopeOptionManager.Instance.IsSettingLowSNR) optionSeting |= 1 << 13;
            if (ScopeOptionManager.Instance.IsSettingFastSampling) optionSeting |= 1 << 14;
            if (ScopeOptionManager.Instance.Is60GHzScope) optionSeting |= 1 << 15;

            // The object initializer fills scalar and global settings. The per-channel entries are
            // written afterwards, through indexers on these section objects, by the loops below.
            // ChannelMathScale and ChannelMathOffset are multiplied by 1000 only for the XML form;
            // the binary form stores them as the model holds them. MeasurementItems.Count records
            // CurrentItemsCount, while its Items list is filled separately below.
            var settings = new ScopeSaveSetting(data)
            {
                Information = new InformationSaveSetting
                {
                    OptionSetting = optionSeting,

                    BERTChannelCount = data.BERTChannlCount,
                    InnerActiveChannel = data.InnerActiveChannel,
                    BitOffsetFractional = data.Firmware.BitOffsetFractional,
                    BitOffsetWhole = data.Firmware.BitOffsetWhole,
                    FunctionEnable = data.Firmware.FunctionEnable,
                    CurrentResultType = data.CurrentResultType,
                    LastResultType = data.LastResultType,
                    MaskIndex = data.MaskIndex,
                    DataClockTrackingSource = data.DataClockTrackingSource,
                    MeasureAreaDisplayed = data.MeasureAreaDisplayed,
                    MeasureAreaDisplayItemNumber = data.MeasureAreaDisplayItemNumber,
                    FastSamplingMode = data.FastSamplingMode,
                    DisplayNumberOfSamples = data.DisplayNumberOfSamples,
                    HistogramDisplayResult = data.HistogramDisplayResult,
                    AmplitudeTimeResultColumn = data.AmplitudeTimeResultColumn,
                    PatternSearchEnable = data.PatternSearchEnable,
                    EstimatedRJPJHistogram = data.AdvancedEstimatedRJPJHistogram,
                    AdvancedJitterDDJHistogramAllEdge = data.AdvancedJitterDDJHistogramAllEdge,
                    AdvancedJitterDDJHistogramRiseEdge = data.AdvancedJitterDDJHistogramRiseEdge,
                    AdvancedJitterDDJHistogramFallEdge = data.AdvancedJitterDDJHistogramFallEdge,
                    ActiveGraph1 = data.JitterGraphManager.ActiveTopLeft.GraphKind,
                    ActiveGraph2 = data.JitterGraphManager.ActiveTopRight.GraphKind,
                    ActiveGraph3 = data.JitterGraphManager.ActiveBottomLeft.GraphKind,
                    ActiveGraph4 = data.JitterGraphManager.ActiveBottomRight.GraphKind,
                    SelectedGraphKind = data.SelectedGraphKind,
                    DataClockTrackingEnabled = data.DataClockTrackingEnabled,
                    DisplayType = data.DisplayType,
                    AllSelect = data.AllSelect,
                },
                Setup = new SetupSaveSetting
                {
                    General = new SetupGeneralSaveSetting
                    {
                        SamplingMode = data.SamplingMode,
                        NumberOfSamples = data.NumberOfSamples,
                        SamplesPerUI = data.SamplesPerUI,
                        TestPattern = data.TestPattern,
                        SamplingRateType = data.SamplingRateType,
                    },
                    Utilities = new SetupUtilitiesSaveSetting
                    {
                        InverseBackgroundColor = data.WaveformColorInverted,
                        WaveformOnly = data.WaveformOnly,
                        WaveFormColor = data.WaveFormColorType,
                        MaskColor = data.MaskColorSelect,
                        PresetInformation = data.DisplayInformation,
                        RefTraceChannel = data.ReferenceChannel,
                        ValidOverloadWarning = data.ValidOverloadWarning,
                        ValidQuestionableEyeWarning = data.ValidQuestionableEyeWarning,
                    },
                    Save = new SetupSaveTabSaveSetting
                    {
                        CaptureDataSamplesPerUI = data.CaptureDataSamplesPerUI
                    }
                },
                Measure = new MeasureSaveSetting
                {
                    AmplitudeTimeOnOff = data.AmplitudeTimeDisplayResult,
                    MeasurementItems = new SaveMeasurementItemList
                    {
                        Count = data.ItemSelector.CurrentItemsCount,
                    },
                    NRZ = new MeasureNRZSaveSetting
                    {
                        RiseFallTime = data.RiseFallTime,
                        RiseFallTimeCorrection = data.RiseFallTimeCorrectionEnabled,
                        RiseFallTimeCorrectionFactor = data.RiseFallTimeCorrectionFactor,
                        OffsetFromCrossing = data.EyeBoundaryOffsetFromCrossing,
                        Width = data.EyeBoundaryWidth,
                        NoiseMeasureArea = data.NoiseMeasureArea
                    },
                    PAM4 = new MeasurePAM4SaveSetting
                    {
                        SamplingTiming = data.PAM4SampleTiming,
                        EyeCenterType = data.EyeCenterType,
                        EyeOpeningDefinition = data.EyeOpeningDefinition,
                        TargetSER = data.TargetSER,
                        TargetSERMantissa = data.TargetSERMantissa,
                        TargetSERExponent = data.TargetSERExponent,
                        OptimizeThresholdEnabled = data.OptimizeThresholdEnabled,
                        LinearityDefinition = data.LinearityDefinition,
                        PeakPowerDefinition = data.PeakPowerDefinition,
                        PeakPowerDefinitionExponent = data.PeakPowerDefinitionExponent,
                        PeakPowerDefinitionMantissa = data.PeakPowerDefinitionMantissa,
                        PeakPowerHitRatio = data.PeakPowerHitRatio,
                        OptimizeTDECQHistogramEnabled = data.OptimizeTDECQHistogramEnabled,
                        AdjustmentLimit = data.AdjustmentLimit,
                    },
                    Jitter = new MeasureJitterSaveSetting
                    {
                        Common = new MeasureCommonJitterSaveSetting
                        {
                            TJMeasurementBER = data.TJMeasurementBER,
                            FixedRJ = data.FixedRJSelect,
                            RJValue = data.FixedRJValue,
                            CorrectionFactor = data.JitterCorrectionFactor,
                            RJScale = data.RJScaleValue,
                            RJRMS = data.RJrmsValue,
                            DefineThreshold = data.JitterCrossingType,
                        },
                        Advanced = new MeasureAdvancedJitterSaveSetting
                        {
                            PDJMeasurement = data.AdvancedPDJMeasurement,
                            Standard = data.AdvancedPDJStandard,
                            Filter = data.AdvancedPDJFilter,
                            MeasureEdgeType = data.AdvancedJitterMeasureEdgeType,
                        }
                    },
                    MaskTest = new MeasureMaskTestSaveSetting
                    {
                        EyeMaskSelect = data.UserDefinedMaskFile,
                        MaskMarginType = data.MaskMarginTestType,
                        MarginType = data.MaskMarginType,
                        HitCount = data.HitCount,
                        HitRatioMantissa = data.HitRatioMantissa,
                        HitRatioExponent = data.HitRatioExponent,
                        AlignMethod = data.MaskAlignmentType,
                        AlignmentMarker = data.MaskAlignMarkersEnabled,
                        AlignmentMarkerX1Pixel = data.MaskAlignmentMarkerX1Pixel,
                        AlignmentMarkerXDeltaPixel = data.MaskAlignmentMarkerXDeltaPixel,
                        AlignmentMarkerY1Pixel = data.MaskAlignmentMarkerY1Pixel,
                        AlignmentMarkerYDeltaPixel = data.MaskAlignmentMarkerYDeltaPixel,
                        MaskAreaRestriction = data.MaskAreaRestrictionEnabled,
                        Angle = data.MaskAreaRestrictionAngle,
                        Width = data.MaskAreaRestrictionWidth,
                    },
                    Histogram = new MeasureHistogramSaveSetting
                    {
                        HistogramEnable = data.HistogramDisplayResult,
                        Axis = data.HistogramAxis,
                        X1UI = data.HistogramX1UI,
                        X2UI = data.HistogramX2UI,
                        Y1 = data.HistogramY1,
                        Y2 = data.HistogramY2,
                    },
                    Marker = new MeasureMarkerSaveSetting
                    {
                        X1Enable = data.MarkerEnabledX1,
                        X2Enable = data.MarkerEnabledX2,
                        Y1Enable = data.MarkerEnabledY1,
                        Y2Enable = data.MarkerEnabledY2,
                        X1 = data.MarkerX1,
                        X2 = data.MarkerX2,
                        Y1 = data.MarkerY1Pixel,
                        Y2 = data.MarkerY2Pixel,
                    },
                    CTLE = new MeasureCTLESaveSetting
                    {
                        CTLEFileSelect = data.CTLEFileName,
					},
                    DeEmbedding = new MeasureDeEmbeddingSaveSetting
                    {
                        DeEmbeddingFileSelect = data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbeddingFileName,
                        DeEmbeddingFileSelect2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbeddingFileName,
                        DeEmbeddingFileSelect3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbeddingFileName,
                        DeEmbeddingMode = data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbeddingMode,
                        DeEmbeddingMode2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbeddingMode,
                        DeEmbeddingMode3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbeddingMode,
                        PortNumbering = data[Scope.DeEmbeddingNumber.DeEmbedding1].PortNumbering,
                        PortNumbering2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].PortNumbering,
                        PortNumbering3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].PortNumbering,
                        FlipSParameter = data[Scope.DeEmbeddingNumber.DeEmbedding1].FlipSParameter,
                        FlipSParameter2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].FlipSParameter,
                        FlipSParameter3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].FlipSParameter,
                        AntialiasingFilter = data.AntialiasingFilter,
                    }
                },
                AmplitudeOE = new AmplitudeOESaveSetting
                {
                    Amplitude = new AmplitudeSaveSetting
                    {
                        Tracking = data.ScaleOffsetTrackingEnabled,
                        ChannelMathEnable = data.ChannelMathEnabled,
                        DefineFunction = data.ChannelMathCalculationType,
                        ChannelMathScale = (saveType == SaveType.XML) ? data.ChannelMathScale * 1000 : data.ChannelMathScale,
                        ChannelMathOffset = (saveType == SaveType.XML) ? data.ChannelMathOffset * 1000 : data.ChannelMathOffset,
                    },
                    OE = new OESaveSetting
                    {
                    }
                },
                Time = new TimeSaveSetting
                {
                    Rate = new TimeRateSaveSetting
                    {
                        DataClockRateTracking = data.DataClockRateTracking,
                        RecalculateOption = data.RecalculateOption,
                        ClockRate = data.ClockRate,
                        DivideRatio = data.DivideRatio,
                        SymbolRate = data.DataRate,
                        DivideRatioDetect = data.AutoDetectDivideRatioEnabled,
                        PrecisionTriggerEnable = data.PrecisionTrigger.Value,
                        TrackingTarget = data.TrackingTargetCRU,
                    },
                    ScaleOffset = new TimeScaleOffsetSaveSetting
                    {
                        TimeUnit = data.TimeUnit,
                        BitOnScreen = data.BitScale,
                        PatternLengthTracking = data.PatternLengthTrackingEnabled,
                        Master = data.PatternLengthTrackingSource,
                        PatternLength = data.PatternLength,
                    },
                    CRU = new TimeCRUSaveSetting
                    {
                        OperationMode = data.CRUMode,
                        OperationRateStandard = data.CRURateStandard,
                        OperationRate = data.CRURate,
                        LockStatus = data.CRUMonitorStatus,
                        LoopBandWidth = data.CRULoopBandwidth,
                        AutoRelock = data.CRUAutoRelock,
                    },
                    ExternalCRU = new TimeExtarnalCRUSaveSetting
                    {
                        OperationMode = data.ExternalCRUMode,
                        OperationRateStandard = data.ExternalCRURateStandard,
                        OperationRate = data.ExternalCRURate,
                        LockStatus = data.ExternalCRUMonitorStatus,
                        LoopBandWidth = data.ExternalCRULoopBandwidth,
                        AutoRelock = data.ExternalCRUAutoRelock,
                    },
                }
            };

            // Copies every entry that GetAllItemList returns, keeping only channel and measurement
            // for each. The count saved above comes from CurrentItemsCount, so the two values are
            // recorded independently.
            foreach (var item in data.ItemSelector.GetAllItemList())
            {
                settings.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem
                {
                    Channel = item.Channel,
                    Measurement = item.Measurement
                });
            }

            // Copies every per-channel value for one channel into the section dictionaries; the
            // loop further down calls it once for each entry of Scope.ChannelArray. It only reads
            // from data and only writes into settings, so the order of the assignments inside it
            // does not matter.
            Action<Scope.Channel> ChannelSetting = (Scope.Channel channel) =>
            {
                settings.Information.ScopeInfo[channel] = data[channel].ScopeInfo;
                settings.Information.PicOffTeeGain[channel] = data[channel].PickOffTeeGain;
                settings.Information.Enabled[channel] = data[channel].Enabled;
                settings.Information.EstimatedRJDJHistogram[channel] = data[channel].HistogramEstimatedRJPJHistogram;

                settings.Setup.General.SignalType[channel] = data[channel].SignalType;

                settings.Setup.General.AccumulationStting[channel].AccumulationType = data[channel].AccumulationType;
                settings.Setup.General.AccumulationStting[channel].LimitType = data[channel].SamplingLimitType;
                settings.Setup.General.AccumulationStting[channel].Time = data[channel].SamplingLimitTime;
                settings.Setup.General.AccumulationStting[channel].Samples = data[channel].SamplingLimitSample;
                settings.Setup.General.AccumulationStting[channel].Waveforms = data[channel].SamplingLimitWaveform;
                // Averaging is always saved as 10, whatever the channel holds; the enable flag
                // written two lines below comes from the channel.
                settings.Setup.General.AccumulationStting[channel].Averaging = 10;
                settings.Setup.General.AccumulationStting[channel].Pattern = data[channel].SamplingLimitPattern;
                settings.Setup.General.AccumulationStting[channel].AveragingEnabled = data[channel].AveragingEnabled;
                // Each channel saves two color IDs: one used when the reference equalizer is on
                // and one when it is off.
                settings.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.On] = data[channel].BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID;
                settings.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.Off] = data[channel].BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID;

                settings.Measure.PAM4.TDECQ[channel].ReferenceEqualizer = data[channel].ReferenceEqualizer;
                settings.Measure.PAM4.TDECQ[channel].DisplayEqualizedWaveform = data[channel].DisplayEqualizedWaveform;
                settings.Measure.PAM4.TDECQ[channel].TapCalculateSetting = data[channel].TapCalculateSetting;
                settings.Measure.PAM4.TDECQ[channel].NumberOfPrecursors = data[channel].NumberOfPrecursors;
                settings.Measure.PAM4.TDECQ[channel].EqualizerType = data[channel].EqualizerType;
                settings.Measure.PAM4.TDECQ[channel].TapCount = data[channel].EqualizerTapCount;
                settings.Measure.PAM4.TDECQ[channel].FiberEmulationFilterEnable = data[channel].FiberEmulationFilterEnable;
                settings.Measure.PAM4.TDECQ[channel].FiberEmulationFilterRate = data[channel].FiberEmulationFilterRate;
                settings.Measure.PAM4.ChannelNoiseCoefficient[channel] = data[channel].NoiseCoefficient;
                settings.Measure.PAM4.ChannelNoiseCoefficientMode[channel] = data[channel].NoiseCoefficientMode;
                // Taps are appended in the order Enum.GetValues returns TapIndex values, which is
                // ascending by underlying value. TempParamToParameter reads them back by
                // Taps[(int)tap], so the two sides line up only while the TapIndex values run 0,
                // 1, 2 and onward without gaps.
                foreach (Scope.TapIndex tap in System.Enum.GetValues(typeof(Scope.TapIndex)))
                {
                    settings.Measure.PAM4.TDECQ[channel].Taps.Add(data[channel].EqualizerTap[tap]);
                }
                settings.Measure.PAM4.Linearity[channel].LinearityCorrectionEnabled = data[channel].UNUSE_LinearityOffsetCorrectionEnabled;
                settings.Measure.PAM4.Linearity[channel].LinearityCorrection = data[channel].UNUSE_LinearityOffsetCorrection;

                settings.Measure.Jitter.Common.DJScale[channel] = data[channel].DJScaleValue;
                settings.Measure.Jitter.Common.ManualCrossing[channel] = data[channel].JitterManualCrossing;

                settings.Measure.MaskTest.MaskTestEnabled[channel] = data[channel].MaskTestEnabled;
                settings.Measure.MaskTest.MaskMargin[channel] = data[channel].MaskMargin;

                settings.Measure.CTLE.CTLEEnabled[channel] = data[channel].CTLEEnabled;

                settings.Measure.DeEmbedding.DeEmbeddingEnabled[channel] = data[channel].DeEmbeddingEnabled;

                settings.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Scale = data[channel].Scale;
                settings.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Offset = data[channel].ScaleOffset;
                settings.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Attenuation = data[channel].ExternalAttenuation;
                settings.AmplitudeOE.OE.OESetting[channel].InputConnector = data[channel].Wavelength;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain = data[channel].ConversionGain;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain850nm = data[channel].ConversionGain850nm;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain850nmSMF = data[channel].ConversionGain850nmSMF;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain850nmSMFVCSEL = data[channel].ConversionGain850nmSMFVCSEL;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain1310nm = data[channel].ConversionGain1310nm;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGain1550nm = data[channel].ConversionGain1550nm;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainSMFUser = data[channel].ConversionGainSMFUser;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainSMFUser2 = data[channel].ConversionGainSMFUser2;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainSMFUser3 = data[channel].ConversionGainSMFUser3;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainSMFUser4 = data[channel].ConversionGainSMFUser4;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainMMFUser = data[channel].ConversionGainMMFUser;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainMMFUser2 = data[channel].ConversionGainMMFUser2;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainMMFUser3 = data[channel].ConversionGainMMFUser3;
                settings.AmplitudeOE.OE.OESetting[channel].ConversionGainMMFUser4 = data[channel].ConversionGainMMFUser4;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity = data[channel].Responsivity;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity850nm = data[channel].Responsivity850nm;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity850nmSMF = data[channel].Responsivity850nmSMF;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity850nmSMFVCSEL = data[channel].Responsivity850nmSMFVCSEL;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity1310nm = data[channel].Responsivity1310nm;
                settings.AmplitudeOE.OE.OESetting[channel].Responsivity1550nm = data[channel].Responsivity1550nm;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivitySMFUser = data[channel].ResponsivitySMFUser;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivitySMFUser2 = data[channel].ResponsivitySMFUser2;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivitySMFUser3 = data[channel].ResponsivitySMFUser3;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivitySMFUser4 = data[channel].ResponsivitySMFUser4;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivityMMFUser = data[channel].ResponsivityMMFUser;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivityMMFUser2 = data[channel].ResponsivityMMFUser2;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivityMMFUser3 = data[channel].ResponsivityMMFUser3;
                settings.AmplitudeOE.OE.OESetting[channel].ResponsivityMMFUser4 = data[channel].ResponsivityMMFUser4;
                settings.AmplitudeOE.OE.OESetting[channel].InputPower = data[channel].OpticalPower;
                settings.AmplitudeOE.OE.OESetting[channel].FilterSelection = data[channel].Filter;
                settings.AmplitudeOE.OE.OESetting[channel].Bandwidth = data[channel].Bandwidth;
                settings.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorrectionEnable = data[channel].ExtinctionRatioCorrectionEnabled;
                settings.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorretionFactor = data[channel].ExtinctionRatioCorrection;

                settings.Time.ScaleOffset.Delay[channel] = data[channel].Delay;
            };
            // Runs the collector for every channel in Scope.ChannelArray, so every per-channel
            // dictionary gets an entry for each of those channels.
            foreach (Scope.Channel channel in Scope.ChannelArray)
                ChannelSetting.Invoke(channel);

            foreach (Scope.Channel channel in Scope.ChannelArray) //save label.
            {
                settings.Setup.Utilities.Label[channel].Label = data[channel].UserLabelString;
                settings.Setup.Utilities.Label[channel].X = data[channel].UserLabelRectX;
                settings.Setup.Utilities.Label[channel].Y = data[channel].UserLabelRectY;
            }

            // Binary is the only case that returns data; the XML branch writes a side file and
            // then returns null.
            if (saveType == SaveType.Binary)
                return (ScopeSerialization.SaveObjectToBinary(settings));

            SaveObjectToXml(ScopeData.LogPath + "Settings.xml", settings);

            return null;
        }
        #endregion    


        /// <summary>
        /// Reads one settings record from an open application-manager file handle, in this order:
        /// an eight-byte size, that many bytes of version plus payload, then one checksum byte.
        /// These are the same three values SettingSerialize produces. Each failed read returns its
        /// application-manager code at once, and the handle stays wherever that read stopped.
        /// </summary>
        internal static AppMngWrapper.AMReturnCodes SettingsDeserialize(IntPtr hFile,
                                                              string lpszFileName,
                                                              ScopePresenter presenter)
        {
            AppMngWrapper.AMReturnCodes retval;
            Int64 lSettingsSize = 0;
            retval = AppMngWrapper.AmIfReadFile(hFile, ref lSettingsSize, sizeof(Int64));
            if (retval != AppMngWrapper.AMReturnCodes.AM_SUCCESS) return retval;

            byte[] arySettings;
            // A negative or very large size read from a damaged file makes the allocation throw.
            // The catch turns that into AM_ERR_UNKNOWN so no exception leaves this method.
            try
            {
                arySettings = new byte[lSettingsSize];
            }
            catch
            {
                return AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
            }
            retval = AppMngWrapper.AmIfReadFile(hFile, arySettings, (uint)lSettingsSize);
            if (retval != AppMngWrapper.AMReturnCodes.AM_SUCCESS) return retval;

            // Only one byte is requested, into an int that starts at zero, so the value can be
            // compared directly with the int XOR that the core overload computes.
            int readCheckSum = 0;
            retval = AppMngWrapper.AmIfReadFile(hFile, ref readCheckSum, sizeof(byte));
            if (retval != AppMngWrapper.AMReturnCodes.AM_SUCCESS) return retval;

            // The offset is 0 because this array starts directly with the version number, unlike
            // the buffer passed to the byte-array overload.
            retval = SettingsDeserialize(arySettings, lpszFileName, presenter, 0, lSettingsSize, readCheckSum);
            return retval;
        }

        /// <summary>
        /// Takes one buffer holding the complete record: the size in bytes 0 to 7, the version and
        /// payload next, and the checksum as the final byte. For a 1008-byte block the buffer is
        /// 1017 bytes, the block starts at offset 8, and the checksum is data[1016]. The checksum
        /// is taken from the last element, so the buffer must end right after the checksum byte.
        /// </summary>
        internal static AppMngWrapper.AMReturnCodes SettingsDeserialize(byte[] data,
                                                              string lpszFileName,
                                                              ScopePresenter presenter)
        {
            long lSettingsSize = BitConverter.ToInt64(data, 0);
            // Last() returns the final byte, which is unsigned and widens to an int between 0 and
            // 255, so it compares directly with the XOR result computed from unsigned bytes.
            int readCheckSum = data.Last();
            return SettingsDeserialize(data, lpszFileName, presenter, sizeof(Int64), lSettingsSize, readCheckSum);
        }

        /// <summary>
        /// Checks and decodes one record that is already in memory. A checksum mismatch shows a
        /// message on MP2110A models and does not stop the load. A version above
        /// SettingsVersionNumber, or 19 or below, ends the load with AM_ERR_UNKNOWN, with a message
        /// only on MP2110A. One of two readers then decodes the payload, and only if it reports
        /// success is the result applied through TempParamToParameter.
        /// </summary>
        private static AppMngWrapper.AMReturnCodes SettingsDeserialize(byte[] arySettings, 
                                                                      string lpszFileName,
                                                                      ScopePresenter presenter,
                                                                      int settingsOffset, long settingsSize, int readCheckSum)
        {
            // modelMatch only decides whether message boxes are shown; the checks themselves run
            // on every model.
            bool modelMatch = AppMngWrapper.AmIfGetModelType() == AppMngWrapper.ModelType.MP2110A;

            int checkSum = 0;
            // The range covers settingsSize bytes from settingsOffset: the version and payload,
            // but not the size prefix or the checksum byte. This is the same range
            // SettingSerialize XORs.
            for (long i = settingsOffset; i < settingsSize + settingsOffset; i++)
            {
                checkSum ^= arySettings[i];
            }
            if (modelMatch && (readCheckSum != checkSum))
            {
                // Only a warning: execution carries on to the version check whether or not the box
                // is shown.
                AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, "CheckSum Error.", "Scope");
            }

            // The version is the first eight bytes of the block, read in BitConverter's machine
            // byte order, the same way SettingSerialize wrote it.
            long readSettingVersionNumber = BitConverter.ToInt64(arySettings, settingsOffset);
            if (readSettingVersionNumber > SettingsVersionNumber)
            {
                if (modelMatch) AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, "Over version.", "Scope");
                return AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
            }
            if (readSettingVersionNumber <= 19L)
            {
                if (modelMatch) AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, "Under version.", "Scope");
                return AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
            }

            // A file whose containing directory is named SysFile gets the message saying settings
            // will be initialized; any other path gets the abort message. For "x\SysFile\a.dat",
            // GetDirectoryName gives "x\SysFile" and GetFileName of that gives "SysFile".
            string OptionErrorMessage = GetOptionErrorMessage(Path.GetFileName(Path.GetDirectoryName(lpszFileName)) == "SysFile");

            // start skips the eight version bytes, and length is settingsSize minus those eight.
            // With offset 8 and size 1008, the payload is bytes 16 to 1015, which is 1000 bytes.
            int start = settingsOffset + sizeof(Int64);
            int length = (int)settingsSize - sizeof(Int64);

            AppMngWrapper.AMReturnCodes retval = AppMngWrapper.AMReturnCodes.AM_SUCCESS;
            ScopeSaveSetting tempParam ;

            using (MemoryStream ms = new MemoryStream(arySettings, start, length))
            {
                // Version 40 is the dividing line. From there on, the payload is a BinaryFormatter
                // graph of ScopeSaveSetting, handed to V7DeserializeProcess together with the
                // version, which reports its own status through retval. Below 40 it is a flat
                // sequence of fields that OldFileToTempParam decodes. If the root object is some
                // other allowed type, the cast throws.
                if (readSettingVersionNumber >= 40L)
                {
                    // Every type inside the graph passes through LoadObjectDeserializatinBinder. A
                    // rejected type throws SerializationException, and this method does not catch
                    // it.
                    var setting = (ScopeSaveSetting)ScopeSerialization.LoadObjectFromBinary(ms);
                    var deserializeProcess = new V7DeserializeProcess(readSettingVersionNumber);
                    tempParam = deserializeProcess.DeserializeProcess(setting, OptionErrorMessage, presenter, out retval);
                }
                else
                {
                    using (BinaryReader br = new BinaryReader(ms))
                        tempParam = OldFileToTempParam(br, readSettingVersionNumber, OptionErrorMessage, presenter, out retval);
                }
            }

            // When either reader reports failure, the decoded settings are dropped and
            // TempParamToParameter is not reached.
            if (retval != AppMngWrapper.AMReturnCodes.AM_SUCCESS) return retval;

            return TempParamToParameter(tempParam, presenter, readSettingVersionNumber);
        }

        /// <summary>
        /// backUpFile selects which sentence is put in front of the option and channel mismatch
        /// messages. Both strings end with a newline, so the specific reason appended by the caller
        /// starts on its own line.
        /// </summary>
        internal static string GetOptionErrorMessage(bool backUpFile)
        {
            string OptionErrorMessage;
            if (backUpFile)
            {
                OptionErrorMessage = "System configuration has been changed. Settings will be initialized.\n";
            }
            else
            {
                OptionErrorMessage = "System configuration has been changed. Abort open of the file.\n";
            }
            return OptionErrorMessage;
        }

        /// <summary>
        /// Decodes a payload older than version 40. Every field is an Int64 except the mask file
        /// name, which is a length-prefixed string. Fields must be read in exactly the stored
        /// order; fields that are no longer used are still read and thrown away so the following
        /// ones stay aligned. Which fields exist depends on readVersion, and the section from T42
        /// onward is read only on MP2110A models. Reading past the end of the stream throws
        /// EndOfStreamException, which this method does not catch.
        /// </summary>
        internal static ScopeSaveSetting OldFileToTempParam(BinaryReader br, long readVersion, string OptionErrorMessage, ScopePresenter presenter, out AppMngWrapper.AMReturnCodes retval)
        {
            retval = AppMngWrapper.AMReturnCodes.AM_SUCCESS;
            // tempParam starts from ScopeSaveSetting(presenter.Model.Data). Any field this file
            // version does not store keeps whatever that constructor set.
            ScopeSaveSetting tempParam = new ScopeSaveSetting(presenter.Model.Data);
            #region Option
            // retval was just set to success, so this block always runs. The later retval checks
            // are what stop reading after a mismatch, leaving the rest of the stream unread.
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                Int64 readOption;
                readOption = br.ReadInt64();

                // Before version 30 the option word is a single flag, where a non-zero value
                // stands for the CRU26G option. The load fails only when the file has the flag set
                // and this instrument lacks the option; a file with the flag clear opens on either
                // kind of instrument.
                if (readVersion < 30L)
                {
                    if (((readOption != 0) != ScopeOptionManager.Instance.IsCRU26G) && ScopeOptionManager.Instance.IsCRU26G == false)
                    {
                        retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                        AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, "Option mismatch.", "Scope");
                    }
                }
                else
                {
                    // From version 30 the word is a bit mask, and bits 0, 1 and 2 are checked.
                    // CRU26G must match exactly in both directions, while MMF emulation and the
                    // jitter sampling mode fail only when the file has them and the instrument
                    // does not. Example: word 6 (bits 1 and 2) on an instrument with the jitter
                    // mode but neither MMF emulation nor CRU26G fails on bit 1. This layout
                    // differs from the one SaveCurrentSettings writes, where bit 1 is
                    // CRUExtInstalled.
                    bool CRU26G = (readOption & (1 << 0)) != 0;
                    bool MMFEmulation = (readOption & (1 << 1)) != 0;
                    bool HighSenseObservation = (readOption & (1 << 2)) != 0;

                    if ((CRU26G != ScopeOptionManager.Instance.IsCRU26G) ||
                        (MMFEmulation != ScopeOptionManager.Instance.IsMeasureMMFEmulation && ScopeOptionManager.Instance.IsMeasureMMFEmulation == false) ||
                        (HighSenseObservation != ScopeOptionManager.Instance.IsSettingSamplingModeJitter && ScopeOptionManager.Instance.IsSettingSamplingModeJitter == false))
                    {
                        retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                        AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, OptionErrorMessage + Scope.OptionMismatchMessage, "Scope");
                    }
                }
            }
            #endregion

            #region T-field
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                // Before version 26 one flag describes channel B only. Channel A must be
                // electrical, and B must be OpticalSMF when the flag is set and electrical when it
                // is not. Any other live configuration fails the load.
                if (readVersion < 26L)
                {
                    bool lChannelBMode = br.ReadInt64() != 0;
                    if ((presenter.Model.Data[Scope.Channel.A].ScopeInfo != AppMngWrapper.ScopeInfo.Electrical) ||
                        (lChannelBMode && presenter.Model.Data[Scope.Channel.B].ScopeInfo != AppMngWrapper.ScopeInfo.OpticalSMF) ||
                        (!lChannelBMode && presenter.Model.Data[Scope.Channel.B].ScopeInfo != AppMngWrapper.ScopeInfo.Electrical))
                    {
                        retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                        AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, "Composition mismatch.", "Scope");
                    }
                }
                else
                {
                    // From version 26 the raw ScopeInfo values of B and then A are stored, in that
                    // order, and compared as integers with the live ones. Channels C and D must
                    // also report ScopeInfo.None, so these files open only when those two channels
                    // have no hardware.
                    Int64 lChannelBMode, lChannelAMode;
                    lChannelBMode = br.ReadInt64();
                    lChannelAMode = br.ReadInt64();
                    if ((lChannelBMode != (int)presenter.Model.Data[Scope.Channel.B].ScopeInfo) ||
                      (lChannelAMode != (int)presenter.Model.Data[Scope.Channel.A].ScopeInfo) ||
                      (presenter.Model.Data[Scope.Channel.C].ScopeInfo != AppMngWrapper.ScopeInfo.None) ||
                      (presenter.Model.Data[Scope.Channel.D].ScopeInfo != AppMngWrapper.ScopeInfo.None))
                    {
                        retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                        AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, OptionErrorMessage + Scope.ChannelMismatchMessage, "Scope");
                    }
                }
            }
            #endregion

            #region T-Check Model Type
            // The model type, the hardware resource version and the two firmware-version words
            // that follow are read only to move past them; none of them is checked against the
            // instrument.
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                br.ReadInt64();
            }
            #endregion

            #region T-Check Hardware Resource Version
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                br.ReadInt64();
            }
            #endregion

            #region T-Check Firmware Version
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                br.ReadInt64();
                br.ReadInt64();
            }
            #endregion

            #region T25-T41

            // Main body of the legacy payload. A few early words are kept in locals because how
            // they are used depends on values read later. The bit offset depends on the sampling
            // mode, and the offsets and scales are only applied inside the MP2110A section.
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                Int64 lChannelLimitType;
                double lChannelLimitUI;
                Int64 lChannelLimitSamples;

                bool MarkerPositionCondition4 = false;
                // Defaults to channel B. It decides which channel receives the mask-test enable
                // computed near the end. Older files may replace it with the stored active
                // channel, and version 30 files replace it with an explicit field.
                Scope.Channel UserDefinedNextChannel = Scope.Channel.B;

                // Nine words in a row: the active channel, the bit-offset fraction and whole part,
                // then the words later used for channel B's attenuation, offset and scale, and the
                // fourth for attenuation, offset and scale of channel A.
                tempParam.Information.ActiveChannel = (Scope.Channels)br.ReadInt64();
                // The fraction is narrowed to a byte and the whole part to a uint by unchecked
                // casts, so a stored 300 would become 44 as a byte.
                var bl_bitOffsetFractional = (byte)br.ReadInt64();
                var ul_bitOffsetWhole = (uint)br.ReadInt64();
                Int64 l_functionEnable = br.ReadInt64();
                Int32 sInput = (Int32)br.ReadInt64();
                UInt32 ul_scaleB = (UInt32)br.ReadInt64();
                Int64 functionEnable2 = br.ReadInt64();
                Int16 sInputA = (Int16)br.ReadInt64();
                UInt32 ul_scaleA = (UInt32)br.ReadInt64();

                // The word named l_functionEnable is used as channel B's external attenuation,
                // stored in hundredths. For an optical channel it is halved; for an electrical one
                // the pick-off tee attenuation is subtracted. Example: 600 gives 3.0 on an optical
                // channel, and 6.0 minus PickOffTeeAttenuation on an electrical one.
                if (presenter.Model.Data[Scope.Channel.B].IsOptical)
                {
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.B].Attenuation = l_functionEnable / 100d / 2;
                }
                else
                {
                    var PickOffTeeAttenuation = presenter.Model.Data[Scope.Channel.B].PickOffTeeAttenuation;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.B].Attenuation = l_functionEnable / 100d - PickOffTeeAttenuation;
                }

                // functionEnable2 plays the same role for channel A, using the same two formulas.
                if (presenter.Model.Data[Scope.Channel.A].IsOptical)
                {
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.A].Attenuation = functionEnable2 / 100d / 2;
                }
                else
                {
                    var PickOffTeeAttenuation = presenter.Model.Data[Scope.Channel.A].PickOffTeeAttenuation;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.A].Attenuation = functionEnable2 / 100d - PickOffTeeAttenuation;
                }

                tempParam.AmplitudeOE.Amplitude.DefineFunction = (Scope.ChannelMathCalculationType)br.ReadInt64();
                tempParam.AmplitudeOE.Amplitude.ChannelMathEnable = br.ReadInt64() != 0;
                // The offset is stored in thousandths and the scale in millionths: 2500 gives an
                // offset of 2.5, and 1500000 gives a scale of 1.5.
                tempParam.AmplitudeOE.Amplitude.ChannelMathOffset = br.ReadInt64() / 1000d;
                tempParam.AmplitudeOE.Amplitude.ChannelMathScale = br.ReadInt64() / 1000000d;

                // The stored rate is the clock rate in hundredths. The symbol rate is that clock
                // rate times the divide ratio, rounded half away from zero. Example: 250 with
                // ratio 3 gives ClockRate 2.5 and SymbolRate 7.5, which rounds to 8. The product
                // is formed in double, so it is not truncated by integer division.
                UInt32 ul_DataRate = (UInt32)br.ReadInt64();
                int l_divideRatio = (int)br.ReadInt64();
                tempParam.Time.Rate.DivideRatio = l_divideRatio;
                tempParam.Time.Rate.ClockRate = ul_DataRate / 100.0;
                double dataRateTmp = (double)ul_DataRate * l_divideRatio / 100;
                tempParam.Time.Rate.SymbolRate = (long)Math.Round(dataRateTmp, 0, MidpointRounding.AwayFromZero);

                br.ReadInt64(); //l_sweepResolution

                tempParam.Time.ScaleOffset.PatternLength = (int)br.ReadInt64();
                tempParam.Setup.General.NumberOfSamples = (int)br.ReadInt64();
                tempParam.Time.ScaleOffset.BitOnScreen = (ushort)br.ReadInt64();
                tempParam.Setup.General.SamplingMode = (Scope.SamplingMode)br.ReadInt64();
                // A single accumulation type is stored for the whole file and copied to every
                // channel in Scope.ChannelArray. The limit type, sample count and time read just
                // below are handled the same way.
                Scope.AccumulationType accType = (Scope.AccumulationType)br.ReadInt64();
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    tempParam.Setup.General.AccumulationStting[ch].AccumulationType = accType;
                }
                tempParam.Time.ScaleOffset.TimeUnit = (Scope.TimeUnit)br.ReadInt64();
                tempParam.Information.LastResultType = (Scope.MeasurementType)br.ReadInt64();

                lChannelLimitType = br.ReadInt64();
                lChannelLimitSamples = br.ReadInt64();
                // The limit time is stored in tenths: 25 becomes 2.5.
                lChannelLimitUI = br.ReadInt64() / 10d;
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    tempParam.Setup.General.AccumulationStting[ch].LimitType = (Scope.SamplingLimitType)lChannelLimitType;
                    tempParam.Setup.General.AccumulationStting[ch].Samples = lChannelLimitSamples;
                    tempParam.Setup.General.AccumulationStting[ch].Time = lChannelLimitUI;
                }

                // Version 30 stores the active channel directly. Older files store a channel that
                // is used only if the live model has hardware on it and either channel math is off
                // or the channel is A. Otherwise InnerActiveChannel and UserDefinedNextChannel
                // keep their earlier values.
                if (readVersion >= 30L)
                {
                    tempParam.Information.InnerActiveChannel = (Scope.Channel)br.ReadInt64();
                }
                else
                {
                    Scope.Channel oldChannel = (Scope.Channel)br.ReadInt64();
                    if (presenter.Model.Data[oldChannel].ScopeInfo != AppMngWrapper.ScopeInfo.None)
                    {
                        if (tempParam.AmplitudeOE.Amplitude.ChannelMathEnable == false || oldChannel == Scope.Channel.A)
                        {
                            tempParam.Information.InnerActiveChannel = oldChannel;
                            UserDefinedNextChannel = oldChannel;
                        }
                    }
                }

                tempParam.Measure.NRZ.RiseFallTime = (Scope.RiseFallTime)br.ReadInt64();

                tempParam.Measure.Histogram.Axis = (Scope.HistogramAxis)br.ReadInt64();
                // The histogram window positions are stored in thousandths and kept in locals. The
                // fix-up steps below may still convert the X values to UI and shift them by the
                // bit offset before they are stored.
                double lHistogramX1time = br.ReadInt64() / 1000d;
                double lHistogramX2time = br.ReadInt64() / 1000d;
                double lHistogramY1U1 = br.ReadInt64() / 1000d;
                double lHistogramY2U0 = br.ReadInt64() / 1000d;

                tempParam.Information.MaskIndex = (int)br.ReadInt64();
                // The only field that is not an Int64. BinaryReader.ReadString reads a
                // 7-bit-encoded length prefix followed by UTF-8 bytes, so its width varies, and
                // the position of every later field depends on it being read here.
                tempParam.Measure.MaskTest.EyeMaskSelect = br.ReadString();

                double marginValue;
                // Version 26 and earlier store the mask margin as a whole number; later versions
                // store tenths. So 55 means 55 in an old file but 5.5 in a newer one. The same
                // margin is given to every channel.
                if (readVersion <= 26L)
                {
                    marginValue = br.ReadInt64();
                }
                else
                {
                    marginValue = br.ReadInt64() / 10d;
                }
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    tempParam.Measure.MaskTest.MaskMargin[ch] = marginValue;
                }
                tempParam.Measure.MaskTest.HitCount = br.ReadInt64();

                tempParam.Information.CurrentResultType = (Scope.MeasurementType)br.ReadInt64();
                br.ReadInt64();//lSysMaskErr

                // Before version 30 the stored flag has the opposite meaning, so it is inverted: a
                // stored 1 becomes Tracking false.
                tempParam.AmplitudeOE.Amplitude.Tracking = br.ReadInt64() != 0;
                if (readVersion < 30L)
                {
                    tempParam.AmplitudeOE.Amplitude.Tracking = !tempParam.AmplitudeOE.Amplitude.Tracking;
                }

                // Channel Enabled. Channel A.B.
                tempParam.Information.Enabled[Scope.Channel.A] = br.ReadInt64() != 0;
                tempParam.Information.Enabled[Scope.Channel.B] = br.ReadInt64() != 0;

                // Marker X values are stored in hundredths (150 gives 1.5) and Y values as whole
                // pixels. Each enable flag is true only for a stored -1, so a stored 1 reads as
                // disabled.
                tempParam.Measure.Marker.X1 = br.ReadInt64() / 100d;
                tempParam.Measure.Marker.X2 = br.ReadInt64() / 100d;
                tempParam.Measure.Marker.Y1 = (int)br.ReadInt64();
                tempParam.Measure.Marker.Y2 = (int)br.ReadInt64();

                tempParam.Measure.Marker.X1Enable = (br.ReadInt64() == -1);
                tempParam.Measure.Marker.X2Enable = (br.ReadInt64() == -1);
                tempParam.Measure.Marker.Y1Enable = (br.ReadInt64() == -1);
                tempParam.Measure.Marker.Y2Enable = (br.ReadInt64() == -1);

                // Version 30 and later always store 32 slots as (measurement, channel) pairs, 512
                // bytes in all. Every slot is added as an item whatever its value;
                // TempParamToParameter stops filling once the selector's GetWorkObject returns
                // null.
                if (readVersion >= 30L)
                {
                    for (int i = 0; i < 32; i++)
                    {
                        Int64 a = br.ReadInt64();
                        Int64 b = br.ReadInt64();
                        {
                            tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)b, Measurement = (Scope.MeasurementItemType)a });
                        }
                    }
                }
                else
                {
                    // Older files hold five slots, each starting with a measurement code. When the
                    // code is 17, one more word is read and thrown away and no item is added;
                    // otherwise the next word is the channel and an item is added. Either way each
                    // slot takes two words, so the five slots use 80 bytes.
                    Int64 lChannelItem1;
                    Int64 lMeasurementItem1, lMeasurementItem2, lMeasurementItem3, lMeasurementItem4, lMeasurementItem5;
                    Int64 lMeasurementItemEnable;

                    lMeasurementItem1 = br.ReadInt64();
                    if (lMeasurementItem1 == 17)
                        lMeasurementItem1 = br.ReadInt64();  //lChannelItemEnable (dummy)
                    else
                    {
                        lChannelItem1 = br.ReadInt64();
                        tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)lChannelItem1, Measurement = (Scope.MeasurementItemType)lMeasurementItem1 });
                    }
                    lMeasurementItem2 = br.ReadInt64();
                    if (lMeasurementItem2 == 17)
                        lMeasurementItem2 = br.ReadInt64(); //lChannelItemEnable (dummy)
                    else
                    {
                        lChannelItem1 = br.ReadInt64();
                        tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)lChannelItem1, Measurement = (Scope.MeasurementItemType)lMeasurementItem2 });
                    }
                    lMeasurementItem3 = br.ReadInt64();
                    if (lMeasurementItem3 == 17)
                        lMeasurementItem3 = br.ReadInt64(); //lChannelItemEnable (dummy)
                    else
                    {
                        lChannelItem1 = br.ReadInt64();
                        tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)lChannelItem1, Measurement = (Scope.MeasurementItemType)lMeasurementItem3 });
                    }
                    lMeasurementItem4 = br.ReadInt64();
                    if (lMeasurementItem4 == 17)
                        lMeasurementItem4 = br.ReadInt64(); //lChannelItemEnable (dummy)
                    else
                    {
                        lChannelItem1 = br.ReadInt64();
                        tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)lChannelItem1, Measurement = (Scope.MeasurementItemType)lMeasurementItem4 });
                    }
                    lMeasurementItem5 = br.ReadInt64();
                    if (lMeasurementItem5 != 17)
                    {
                        lChannelItem1 = br.ReadInt64();
                        tempParam.Measure.MeasurementItems.Items.Add(new SaveMeasurementItem { Channel = (Scope.Channel)lChannelItem1, Measurement = (Scope.MeasurementItemType)lMeasurementItem5 });
                    }
                    else
                        lMeasurementItemEnable = br.ReadInt64(); 
                }
                // Maps the stored tracking source onto a rate-tracking mode. The PPG sync-output
                // sources, the PPG clock output, the plain PPG sources and the CRU each select
                // their own mode. Any other value, including unknown codes, turns rate tracking
                // off.
                tempParam.Information.DataClockTrackingSource = (Scope.TrackingSource)br.ReadInt64();
                switch (tempParam.Information.DataClockTrackingSource)
                {
                    case Scope.TrackingSource.PPG1_SYNCOUT:
                    case Scope.TrackingSource.PPG2_SYNCOUT:
                    case Scope.TrackingSource.PPG_SYNCOUT:
                        tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_SyncOutput;
                        break;
                    case Scope.TrackingSource.PPG_CLOCKOUT:
                        tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_ClockOutput;
                        break;
                    case Scope.TrackingSource.PPG1:
                    case Scope.TrackingSource.PPG2:
                    case Scope.TrackingSource.PPG:
                        tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_UserDefined;
                        break;
                    case Scope.TrackingSource.CRU:
                        tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.CRU_2;
                        break;
                    default: tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.Off;
                        break;
                }
                // The pattern-length master is read directly as a tracking source, with no mapping
                // step.
                tempParam.Time.ScaleOffset.Master = (Scope.TrackingSource)br.ReadInt64();
                tempParam.Time.Rate.RecalculateOption = (Scope.RecalculateOption)br.ReadInt64();

                // When data-clock tracking is disabled, the mode chosen by the switch above is
                // overridden to Off; the source itself is kept.
                tempParam.Information.DataClockTrackingEnabled = (br.ReadInt64() != 0);
                tempParam.Time.ScaleOffset.PatternLengthTracking = (br.ReadInt64() != 0);
                br.ReadInt64(); //lPatternLengthMaxLimit
                if (!tempParam.Information.DataClockTrackingEnabled)
                {
                    tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.Off;
                }

                // Delays are stored in thousandths and only for channels A and B; the other
                // channels keep their constructed values.
                tempParam.Time.ScaleOffset.Delay[Scope.Channel.A] = br.ReadInt64() / 1000d;
                tempParam.Time.ScaleOffset.Delay[Scope.Channel.B] = br.ReadInt64() / 1000d;


                int mask_align_method = (int)br.ReadInt64();
                tempParam.Measure.MaskTest.AlignMethod = (Scope.MaskAlignmentType)mask_align_method;

                int iWaveformColorInverted = (int)br.ReadInt64();
                tempParam.Setup.Utilities.InverseBackgroundColor = iWaveformColorInverted != 0;

                int channelReferenceWaveform = (int)br.ReadInt64();
                // For files up to version 29 the stored reference trace value is one lower, so it
                // is incremented before the cast: a stored 0 becomes 1.
                if (readVersion <= 29L)
                {
                    channelReferenceWaveform++;
                }
                tempParam.Setup.Utilities.RefTraceChannel = (Scope.Channels)channelReferenceWaveform;

                int maskMarginType_Hmt = (int)br.ReadInt64();
                tempParam.Measure.MaskTest.MaskMarginType = (Scope.MaskMarginTestType)maskMarginType_Hmt;
                tempParam.Measure.MaskTest.MaskAreaRestriction = (br.ReadInt64() != 0);
                tempParam.Measure.MaskTest.Angle = (int)br.ReadInt64();
                // The mask restriction width, the eye-boundary offset and the eye-boundary width
                // are all in hundredths: 25 gives 0.25.
                tempParam.Measure.MaskTest.Width = br.ReadInt64() / 100d;
                tempParam.Measure.NRZ.OffsetFromCrossing = br.ReadInt64() / 100d;
                tempParam.Measure.NRZ.Width = br.ReadInt64() / 100d;

                tempParam.Measure.MaskTest.AlignmentMarker = (br.ReadInt64() != 0);
                tempParam.Measure.MaskTest.AlignmentMarkerX1Pixel = (int)br.ReadInt64();
                tempParam.Measure.MaskTest.AlignmentMarkerXDeltaPixel = (int)br.ReadInt64();
                tempParam.Measure.MaskTest.AlignmentMarkerY1Pixel = (int)br.ReadInt64();
                tempParam.Measure.MaskTest.AlignmentMarkerYDeltaPixel = (int)br.ReadInt64();

                // The waveform count and the averaging value are each stored once and copied to
                // every channel.
                int bitMapSamplingWaiveforms = (int)br.ReadInt64();
                int bitMapSamplingAveraging = (int)br.ReadInt64();
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    tempParam.Setup.General.AccumulationStting[ch].Waveforms = bitMapSamplingWaiveforms;
                    tempParam.Setup.General.AccumulationStting[ch].Averaging = bitMapSamplingAveraging;
                }

                tempParam.Measure.NRZ.RiseFallTimeCorrection = br.ReadInt64() != 0;
                // The correction factor is stored in tenths: 12 gives 1.2.
                tempParam.Measure.NRZ.RiseFallTimeCorrectionFactor = br.ReadInt64() / 10d;

                tempParam.Information.MeasureAreaDisplayed = (br.ReadInt64() != 0);
                tempParam.Information.MeasureAreaDisplayItemNumber = (int)br.ReadInt64();

                tempParam.Setup.Utilities.WaveformOnly = br.ReadInt64() != 0;

                tempParam.Time.Rate.DivideRatioDetect = (br.ReadInt64() != 0);

                tempParam.Information.FastSamplingMode = br.ReadInt64() != 0;
                tempParam.Information.DisplayNumberOfSamples = (int)br.ReadInt64();

                // From version 25 the mask margin type and the hit ratio follow. The mantissa is
                // stored in tenths from version 28 on and as a whole number before that, so a
                // stored 15 means 1.5 or 15 respectively.
                if (readVersion >= 25L)
                {
                    tempParam.Measure.MaskTest.MarginType = (Scope.MarginType)br.ReadInt64();
                    double hitRatioMantissa;
                    if(readVersion >= 28)
                    {
                        hitRatioMantissa = br.ReadInt64() / 10d;
                    }
                    else
                    {
                        hitRatioMantissa = br.ReadInt64();
                    }
                    int hitRatioExponent = (int)br.ReadInt64();

                    tempParam.Measure.MaskTest.HitRatioMantissa = hitRatioMantissa;
                    tempParam.Measure.MaskTest.HitRatioExponent = hitRatioExponent;
                }

                #region T42-T46
                // The rest of the fields exist in the stream only for the MP2110A. On other
                // models, reading stops here: the optical values, per-channel scale and offset,
                // all version 30 settings and PatternSearchEnable keep their constructed values.
                // The fix-up steps after this block still run for every model.
                if (AppMngWrapper.AmIfGetModelType() == AppMngWrapper.ModelType.MP2110A)
                {
                    // For files before version 30 the stored scale words are converted: the raw
                    // value times 4/5000 is passed to ScopeCalculator.ConvertFromUIScale, so a raw
                    // 1250 is handed over as 1.0.
                    if (readVersion < 30L)
                    {
                        ul_scaleB = ScopeCalculator.ConvertFromUIScale(ul_scaleB * 4.0 / 5000.0);
                        ul_scaleA = ScopeCalculator.ConvertFromUIScale(ul_scaleA * 4.0 / 5000.0);
                    }

                    // Channel B's optical block: the wavelength; six conversion gains and six
                    // responsivities, each in billionths (1500000000 gives 1.5); the extinction
                    // ratio correction flag and factor, in hundredths; then the filter. The offset
                    // and scale set in the middle come from locals read at the start of T25, not
                    // from the stream.
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].InputConnector = (Scope.Wavelength)br.ReadInt64(); // Scope Wavelength
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGain = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGain850nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGain1310nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGain1550nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGainSMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ConversionGainMMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.B].Offset = sInput;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.B].Scale = ul_scaleB;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].Responsivity = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].Responsivity850nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].Responsivity1310nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].Responsivity1550nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ResponsivitySMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ResponsivityMMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ExtinctionRatioCorrectionEnable = br.ReadInt64() != 0;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ExtinctionRatioCorretionFactor = br.ReadInt64() / 100d;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].FilterSelection = (Scope.Filter)br.ReadInt64();

                    // Channel A follows with exactly the same field order as channel B.
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].InputConnector = (Scope.Wavelength)br.ReadInt64(); // Scope Wavelength
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGain = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGain850nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGain1310nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGain1550nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGainSMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ConversionGainMMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.A].Offset = sInputA;
                    tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[Scope.Channel.A].Scale = ul_scaleA;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].Responsivity = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].Responsivity850nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].Responsivity1310nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].Responsivity1550nm = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ResponsivitySMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ResponsivityMMFUser = br.ReadInt64() / 1e9;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ExtinctionRatioCorrectionEnable = br.ReadInt64() != 0;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ExtinctionRatioCorretionFactor = br.ReadInt64() / 100d;
                    tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].FilterSelection = (Scope.Filter)br.ReadInt64();

                    // From version 30 the factor carries two more decimal places, so it is divided
                    // again: a stored 12345 gives 123.45 above and 1.2345 here.
                    if (readVersion >= 30L)
                    {
                        tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.A].ExtinctionRatioCorretionFactor /= 100;
                        tempParam.AmplitudeOE.OE.OESetting[Scope.Channel.B].ExtinctionRatioCorretionFactor /= 100;
                    }

                    // The precision trigger flag is present in every file that reaches this
                    // section, whatever its version.
                    tempParam.Time.Rate.PrecisionTriggerEnable = br.ReadInt64() != 0;

                    // Versions 27 and 29 each append fields. The word after the preset information
                    // flag is read and thrown away.
                    if (readVersion >= 27L)
                    {
                        tempParam.Setup.Utilities.WaveFormColor = (Scope.WaveformColorType)br.ReadInt64();
                    }

                    if (readVersion >= 29L)
                    {
                        tempParam.Setup.Utilities.MaskColor = (Scope.MaskColorType)br.ReadInt64();
                        tempParam.Setup.Utilities.PresetInformation = br.ReadInt64() != 0;
                        br.ReadInt64();
                    }
                #endregion
                #region V30
                    // Version 30 adds the result-display flags and the channel that receives the
                    // mask-test enable. The word after that channel is read into a local that is
                    // never applied.
                    if (readVersion >= 30L)
                    {
                        tempParam.Measure.AmplitudeTimeOnOff = br.ReadInt64() != 0;
                        MarkerPositionCondition4 = br.ReadInt64() != 0;
                        tempParam.Information.HistogramDisplayResult = br.ReadInt64() != 0;
                        UserDefinedNextChannel = (Scope.Channel)br.ReadInt64();
                        int UserDefinedNextType = (int)br.ReadInt64();
                        tempParam.Information.AmplitudeTimeResultColumn = (Scope.AmplitudeTimeResultColumn)br.ReadInt64();
                    }
                    if (readVersion >= 30L)
                    {
                        // Internal CRU mode, rate standard, rate and loop bandwidth. Auto relock
                        // and the external CRU are not stored in this format.
                        tempParam.Time.CRU.OperationMode = (Scope.CRUMode)br.ReadInt64();
                        tempParam.Time.CRU.OperationRateStandard = (Scope.CRURate)br.ReadInt64();
                        tempParam.Time.CRU.OperationRate = br.ReadInt64();
                        tempParam.Time.CRU.LoopBandWidth = (Scope.CRULoopBandwidth)br.ReadInt64();
                    }
                    bool SearchPattern;
                    // Jitter block for version 30. Ten thrown-away words follow the advanced
                    // settings, and a thrown-away word sits between most of the common settings,
                    // so this exact sequence must be kept. The RJ value, DJ scales, RJ scale and
                    // RJ rms are all in hundredths.
                    if (readVersion >= 30L)
                    {
                        SearchPattern = br.ReadInt64() != 0;
                        tempParam.Measure.Jitter.Advanced.PDJMeasurement = br.ReadInt64() != 0;
                        tempParam.Measure.Jitter.Advanced.Standard = (Scope.PDJStandardType)br.ReadInt64();
                        tempParam.Measure.Jitter.Advanced.Filter = (Scope.PDJFilterType)br.ReadInt64();
                        tempParam.Measure.Jitter.Advanced.MeasureEdgeType = (Scope.MeasureEdgeType)br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();
                        br.ReadInt64();

                        tempParam.Measure.Jitter.Common.TJMeasurementBER = (Scope.TJMeasurementBERType)br.ReadInt64();
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.FixedRJ = br.ReadInt64() != 0;
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.RJValue = br.ReadInt64() / 100d;
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.CorrectionFactor = br.ReadInt64() != 0;
                        tempParam.Measure.Jitter.Common.DJScale[Scope.Channel.A] = br.ReadInt64() / 100d;
                        tempParam.Measure.Jitter.Common.DJScale[Scope.Channel.B] = br.ReadInt64() / 100d;
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.RJScale = br.ReadInt64() / 100d;
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.RJRMS = br.ReadInt64() / 100d;
                        br.ReadInt64();
                        tempParam.Measure.Jitter.Common.DefineThreshold = (Scope.CrossingType)br.ReadInt64();
                        tempParam.Measure.Jitter.Common.ManualCrossing[Scope.Channel.A] = (int)br.ReadInt64();
                        tempParam.Measure.Jitter.Common.ManualCrossing[Scope.Channel.B] = (int)br.ReadInt64();
                    }
                    else
                    {
                        // Files before version 30 have no pattern-search flag, so pattern search
                        // is off for them.
                        SearchPattern = false;
                    }
                    if (readVersion >= 30L)
                    {
                        tempParam.Measure.PAM4.SamplingTiming = (Scope.SampleTimingType)br.ReadInt64();
                        tempParam.Measure.PAM4.EyeCenterType = (Scope.EyeCenterType)br.ReadInt64();
                        tempParam.Measure.PAM4.EyeOpeningDefinition = (Scope.EyeOpeningDefinitionType)br.ReadInt64();
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].ReferenceEqualizer = br.ReadInt64() != 0;
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].ReferenceEqualizer = br.ReadInt64() != 0;
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].DisplayEqualizedWaveform = br.ReadInt64() != 0;
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].DisplayEqualizedWaveform = br.ReadInt64() != 0;
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].TapCount = (int)br.ReadInt64();
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].TapCount = (int)br.ReadInt64();
                        // An item read earlier is tagged as equalized only when its channel shows
                        // the equalized waveform, has the reference equalizer on, and the
                        // measurement is a PAM4 item. Every other item is tagged Off.
                        foreach (var item in tempParam.Measure.MeasurementItems.Items)
                        {
                            if (tempParam.Measure.PAM4.TDECQ[item.Channel].DisplayEqualizedWaveform && tempParam.Measure.PAM4.TDECQ[item.Channel].ReferenceEqualizer && item.Measurement.IsPAM4Item())
                            {
                                item.Equalized = Scope.ReferenceEqualizer.On;
                            }
                            else
                            {
                                item.Equalized = Scope.ReferenceEqualizer.Off;
                            }
                        }
                        // Nine taps, indices 0 to 8, stored in pairs (A, then B) for each index,
                        // in millionths: 250000 gives 0.25. Four more taps arrive with version 35.
                        for (int tapIndex = 0; tapIndex <= 8; tapIndex++)
                        {
                            tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].Taps[tapIndex] = br.ReadInt64() / 1000000d;
                            tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].Taps[tapIndex] = br.ReadInt64() / 1000000d;
                        }
                    }
                    if (readVersion >= 30L)
                    {
                        // A single pattern limit value is stored and applied to every channel.
                        int lSysMaskPtn = (int)br.ReadInt64();
                        foreach (Scope.Channel channel in Scope.ChannelArray)
                        {
                            tempParam.Setup.General.AccumulationStting[channel].Pattern = lSysMaskPtn;
                        }
                    }
                    if (readVersion >= 30L)
                    {
                        // The signal types of channels A and B, then the test pattern shared by
                        // all channels.
                        tempParam.Setup.General.SignalType[Scope.Channel.A] = (Scope.SignalType)br.ReadInt64();
                        tempParam.Setup.General.SignalType[Scope.Channel.B] = (Scope.SignalType)br.ReadInt64();
                        tempParam.Setup.General.TestPattern = (Scope.TestPattern)br.ReadInt64();
                    }

                    tempParam.Information.PatternSearchEnable = SearchPattern;

                    if (readVersion >= 30L)
                    {
                        // The estimated RJ/PJ histogram flag for the whole scope, then per-channel
                        // flags for A and B, then the three DDJ edge flags.
                        tempParam.Information.EstimatedRJPJHistogram = br.ReadInt64() != 0;
                        tempParam.Information.EstimatedRJDJHistogram[Scope.Channel.A] = br.ReadInt64() != 0;
                        tempParam.Information.EstimatedRJDJHistogram[Scope.Channel.B] = br.ReadInt64() != 0;
                        tempParam.Information.AdvancedJitterDDJHistogramAllEdge = br.ReadInt64() != 0;
                        tempParam.Information.AdvancedJitterDDJHistogramRiseEdge = br.ReadInt64() != 0;
                        tempParam.Information.AdvancedJitterDDJHistogramFallEdge = br.ReadInt64() != 0;
                        {
                            // A non-zero word selects single display when the model currently has
                            // one channel enabled, and tiled display otherwise; zero always
                            // selects tiled.
                            if (br.ReadInt64() != 0)
                                tempParam.Information.DisplayType = presenter.Model.Data.SingleChannelEnabled ? Scope.DisplayType.One : Scope.DisplayType.Tile;
                            else
                                tempParam.Information.DisplayType = Scope.DisplayType.Tile;
                        }
                        // The four graph kinds are always in the stream but are applied only when
                        // the jitter sampling mode option is installed. Otherwise they are read
                        // and thrown away to keep the stream aligned.
                        if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
                        {
                            tempParam.Information.ActiveGraph1 = (int)br.ReadInt64();
                            tempParam.Information.ActiveGraph2 = (int)br.ReadInt64();
                            tempParam.Information.ActiveGraph3 = (int)br.ReadInt64();
                            tempParam.Information.ActiveGraph4 = (int)br.ReadInt64();
                        }
                        else
                        {
                            br.ReadInt64();
                            br.ReadInt64();
                            br.ReadInt64();
                            br.ReadInt64();
                        }
                        {
                            // The stored index of the selected graph picks one of the four active
                            // graphs. Both 3 and any out-of-range value select the fourth.
                            switch ((int)br.ReadInt64())
                            {
                                case 0:
                                    tempParam.Information.SelectedGraphKind = tempParam.Information.ActiveGraph1;
                                    break;
                                case 1:
                                    tempParam.Information.SelectedGraphKind = tempParam.Information.ActiveGraph2;
                                    break;
                                case 2:
                                    tempParam.Information.SelectedGraphKind = tempParam.Information.ActiveGraph3;
                                    break;
                                case 3:
                                default:
                                    tempParam.Information.SelectedGraphKind = tempParam.Information.ActiveGraph4;
                                    break;
                            }
                        }
                        {
                            // Scanning graphs 1 to 4, the first one holding the generic EyeScale
                            // is replaced with the eye graph of the active channel; any later
                            // graph also holding EyeScale keeps it. With channel B active and
                            // graph 2 at EyeScale, graph 2 becomes EyeScaleB.
                            if (tempParam.Information.ActiveGraph1 == (int)Scope.JitterGraph.EyeScale)
                                tempParam.Information.ActiveGraph1 = GetActiveChannelEyeGraph(tempParam.Information.InnerActiveChannel);
                            else if (tempParam.Information.ActiveGraph2 == (int)Scope.JitterGraph.EyeScale)
                                tempParam.Information.ActiveGraph2= GetActiveChannelEyeGraph(tempParam.Information.InnerActiveChannel);
                            else if (tempParam.Information.ActiveGraph3 == (int)Scope.JitterGraph.EyeScale)
                                tempParam.Information.ActiveGraph3 = GetActiveChannelEyeGraph(tempParam.Information.InnerActiveChannel);
                            else if (tempParam.Information.ActiveGraph4 == (int)Scope.JitterGraph.EyeScale)
                                tempParam.Information.ActiveGraph4= GetActiveChannelEyeGraph(tempParam.Information.InnerActiveChannel);
                        }
                    }

                    if (readVersion >= 31L)
                    {
                        // Version 31 adds the tap calculation setting for A and B. Each later
                        // version up to 35 appends its fields after the previous version's, so
                        // these checks must stay in ascending order.
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].TapCalculateSetting = (Scope.TapCalculateSetting)br.ReadInt64();
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].TapCalculateSetting = (Scope.TapCalculateSetting)br.ReadInt64();
                    }

                    // Version 32 adds the target SER type, its mantissa in hundredths (150 gives
                    // 1.5) and its exponent, the threshold optimization flag, and the color IDs of
                    // A and B for equalizer on and off.
                    if (readVersion >= 32)
                    {
                        tempParam.Measure.PAM4.TargetSER = (Scope.TargetSERType)br.ReadInt64();
                        tempParam.Measure.PAM4.TargetSERMantissa = br.ReadInt64() / 100d;
                        tempParam.Measure.PAM4.TargetSERExponent = (int)br.ReadInt64();
                        tempParam.Measure.PAM4.OptimizeThresholdEnabled = br.ReadInt64() != 0;
                        tempParam.Setup.Utilities.ColorID[Scope.Channel.A][Scope.ReferenceEqualizer.On] = (Scope.ColorID)br.ReadInt64();
                        tempParam.Setup.Utilities.ColorID[Scope.Channel.A][Scope.ReferenceEqualizer.Off] = (Scope.ColorID)br.ReadInt64();
                        tempParam.Setup.Utilities.ColorID[Scope.Channel.B][Scope.ReferenceEqualizer.On] = (Scope.ColorID)br.ReadInt64();
                        tempParam.Setup.Utilities.ColorID[Scope.Channel.B][Scope.ReferenceEqualizer.Off] = (Scope.ColorID)br.ReadInt64();
                    }

                    if (readVersion >= 33L)
                    {
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].NumberOfPrecursors = (int)br.ReadInt64();
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].NumberOfPrecursors = (int)br.ReadInt64();
                    }

                    if (readVersion >= 34L)
                    {
                        tempParam.Measure.PAM4.LinearityDefinition = (Scope.LinearityDefinitinoType)br.ReadInt64();
                    }

                    // Version 35 adds four more taps through a small helper that keeps the
                    // A-then-B pairing. Each value is written to Taps at the integer value of its
                    // TapIndex name, and the equalizer type of each channel follows.
                    if (readVersion >= 35L)
                    {
                        Action<Scope.TapIndex> DeserializeTap = (Scope.TapIndex tapIndex) =>
                        {
                            tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].Taps[(int)tapIndex] = br.ReadInt64() / 1000000d;
                            tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].Taps[(int)tapIndex] = br.ReadInt64() / 1000000d;
                        };
                        DeserializeTap.Invoke(Scope.TapIndex.Tap10);
                        DeserializeTap.Invoke(Scope.TapIndex.Tap11);
                        DeserializeTap.Invoke(Scope.TapIndex.Tap12);
                        DeserializeTap.Invoke(Scope.TapIndex.Tap13);
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.A].EqualizerType = (Scope.EqualizerType)br.ReadInt64();
                        tempParam.Measure.PAM4.TDECQ[Scope.Channel.B].EqualizerType = (Scope.EqualizerType)br.ReadInt64();
                    }
                #endregion
                }
            #endregion
                #region Fix T65/T66
                // Before version 30, histogram X positions saved while the time axis showed time
                // are converted to UI; later files already hold UI values.
                if (readVersion < 30L)
                {
                    if (tempParam.Time.ScaleOffset.TimeUnit == Scope.TimeUnit.Time)
                    {
                        // ConvertToUIWithRound runs on the live model, so the result depends on
                        // the model's state at load time rather than on values in the file.
                        lHistogramX1time = presenter.Model.Data.ConvertToUIWithRound(lHistogramX1time);
                        lHistogramX2time = presenter.Model.Data.ConvertToUIWithRound(lHistogramX2time);
                    }
                }
                tempParam.Measure.Histogram.X1UI = lHistogramX1time;
                tempParam.Measure.Histogram.X2UI = lHistogramX2time;
                tempParam.Measure.Histogram.Y1 = lHistogramY1U1;
                tempParam.Measure.Histogram.Y2 = lHistogramY2U0;
                #endregion
                #region Fix T34
                // Files before version 30 store one result type instead of separate display flags,
                // so the flags are derived from it. When the current result is Marker, the last
                // result type is used instead. Off and unknown types leave all three flags false,
                // MaskTest sets the mask-test flag, and each combined type sets two flags.
                if (readVersion < 30L)
                {
                    Scope.MeasurementType lResultType;
                    if (tempParam.Information.CurrentResultType == Scope.MeasurementType.Marker)
                    {
                        lResultType = tempParam.Information.LastResultType;
                    }
                    else
                    {
                        lResultType = tempParam.Information.CurrentResultType;
                    }
                    tempParam.Measure.AmplitudeTimeOnOff = false;
                    MarkerPositionCondition4 = false;
                    tempParam.Information.HistogramDisplayResult = false;
                    switch (lResultType)
                    {
                        case Scope.MeasurementType.Off:
                            break;
                        case Scope.MeasurementType.AmplitudeTime:
                            tempParam.Measure.AmplitudeTimeOnOff = true;
                            break;
                        case Scope.MeasurementType.MaskTest:
                            MarkerPositionCondition4 = true;
                            break;
                        case Scope.MeasurementType.Histogram:
                            tempParam.Information.HistogramDisplayResult = true;
                            break;
                        case Scope.MeasurementType.AmplitudeTimeMaskTest:
                            tempParam.Measure.AmplitudeTimeOnOff = true;
                            MarkerPositionCondition4 = true;
                            break;
                        case Scope.MeasurementType.AmplitudeTimeHistogram:
                            tempParam.Measure.AmplitudeTimeOnOff = true;
                            tempParam.Information.HistogramDisplayResult = true;
                            break;
                    }
                }
                // Only the channel held in UserDefinedNextChannel receives the mask-test enable;
                // the other channels keep their constructed values.
                tempParam.Measure.MaskTest.MaskTestEnabled[UserDefinedNextChannel] = MarkerPositionCondition4;
                #endregion              
                #region Fix T45 - T46
                // In pulse modes the bit offset is kept for the firmware. In other modes it is
                // subtracted from the histogram and marker X positions: whole bits plus the
                // fraction in 1/256ths, rounded to two decimals. Whole 2 and fraction 64 give
                // 2.25, so a marker at 3.0 moves to 0.75. Fraction 1 gives 2.0039, which rounds to
                // 2.0.
                if (ScopeExtension.IsPulseMode(tempParam.Setup.General.SamplingMode))
                {
                    tempParam.Information.BitOffsetFractional = bl_bitOffsetFractional;
                    tempParam.Information.BitOffsetWhole = ul_bitOffsetWhole;
                }
                else 
                {
                    var bitOffset = ul_bitOffsetWhole + bl_bitOffsetFractional / 256.0;
                    bitOffset = (int)(bitOffset * 100 + 0.5) / 100.0;
                    tempParam.Measure.Histogram.X1UI -= bitOffset;
                    tempParam.Measure.Histogram.X2UI -= bitOffset;
                    tempParam.Measure.Marker.X1 -= bitOffset;
                    tempParam.Measure.Marker.X2 -= bitOffset;
                }
                #endregion
                #region Delay
                // With channel math on in an eye mode, channel B is given channel A's delay, so
                // both inputs end up with the same delay.
                if (tempParam.AmplitudeOE.Amplitude.ChannelMathEnable && ScopeExtension.IsEyeMode(tempParam.Setup.General.SamplingMode))
                {
                    tempParam.Time.ScaleOffset.Delay[Scope.Channel.B] = tempParam.Time.ScaleOffset.Delay[Scope.Channel.A];
                }
                #endregion
            }

            return tempParam;
        }

        /// <summary>
        /// Applies a decoded ScopeSaveSetting to the presenter and its model. It first checks that
        /// the saved tracking choices work on the current setup. If not, it shows a message and
        /// returns AM_ERR_UNKNOWN, having changed at most the pattern-length tracking source and
        /// flag. Otherwise it copies values into the model, using presenter and model Update calls
        /// for the settings that have them. It ends by recomputing parameter enable states and
        /// pushing the firmware parameters.
        /// </summary>
        internal static AppMngWrapper.AMReturnCodes TempParamToParameter(ScopeSaveSetting tempParam, ScopePresenter presenter, long readSettingVersionNumber)
        {
            AppMngWrapper.AMReturnCodes retval = AppMngWrapper.AMReturnCodes.AM_SUCCESS;

            #region T0-T6
            // Saved PPG tracking depends on the live SyncOutput. When it is -1 and the CRU26G
            // option is installed with tracking enabled, the PPG tracking is switched to CRU;
            // otherwise it stays as saved. When SyncOutput maps to a positive PPG pattern sync
            // number, the load fails with a message naming that PPG.
            if ((tempParam.Time.Rate.DataClockRateTracking == Scope.DataClockRateTrackingMode.PPG_ClockOutput) ||
                (tempParam.Time.Rate.DataClockRateTracking == Scope.DataClockRateTrackingMode.PPG_SyncOutput) ||
                (tempParam.Time.Rate.DataClockRateTracking == Scope.DataClockRateTrackingMode.PPG_UserDefined))
            {
                int syncOut = presenter.Model.Data.SyncOutput;
                if (syncOut == -1)
                {
                    if (ScopeOptionManager.Instance.IsCRU26G && tempParam.Information.DataClockTrackingEnabled)
                    {
                        tempParam.Information.DataClockTrackingSource = Scope.TrackingSource.CRU;
                        tempParam.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.CRU_2;
                    }
                }
                else
                {
                    int num = presenter.Model.GetPPGPatternSyncChannelNumber(syncOut);
                    if (num > 0)
                    {
                        string lpCaption = string.Format("Open failed.\nScope can't be tracking because SYNC out is PPG{0} Pattern SYNC.", num);
                        AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, lpCaption, "Scope Tracking");
                        retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                    }
                }
            }

            // Turns pattern-length tracking on with the saved master, then checks whether the
            // model's flag actually became true. If it is still false, the load fails with a
            // message about the 32767 limit, after the live source and flag have already been
            // changed.
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS && tempParam.Time.ScaleOffset.PatternLengthTracking == true)
            {
                presenter.Model.Data.PatternLengthTrackingSource = tempParam.Time.ScaleOffset.Master;
                presenter.UpdatePatternLengthTrackingEnabled(true);
                if (presenter.Model.Data.PatternLengthTrackingEnabled == false)
                {
                    string lpCaption = "Open failed.\nScope cant be tracking because " + presenter.Model.Data.PatternLengthTrackingSource + " pattern length exceeds 32767 of maximum Scope pattern length.";
                    AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, lpCaption, "Scope Tracking");
                    retval = AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
                }
            }
            #endregion

            #region T25-T41
            if (retval == AppMngWrapper.AMReturnCodes.AM_SUCCESS)
            {
                // The firmware bit offset is restored only in pulse modes; in other modes it is
                // zeroed. For legacy files, OldFileToTempParam has already subtracted it from the
                // histogram and marker positions in that case.
                if (ScopeExtension.IsPulseMode(tempParam.Setup.General.SamplingMode))
                {
                    presenter.Model.Data.Firmware.BitOffsetFractional = tempParam.Information.BitOffsetFractional;
                    presenter.Model.Data.Firmware.BitOffsetWhole = tempParam.Information.BitOffsetWhole;
                }
                else
                {
                    presenter.Model.Data.Firmware.BitOffsetFractional = 0;
                    presenter.Model.Data.Firmware.BitOffsetWhole = 0;
                }
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    // Attenuation is written for every channel in Scope.ChannelArray, although
                    // legacy files set it only for A and B.
                    presenter.Model.Data[channel].ExternalAttenuation = tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Attenuation;
                }
                // The channel math type and enable go through presenter updates before the offset
                // and scale are stored directly.
                presenter.UpdateChannelMathCalculationType(tempParam.AmplitudeOE.Amplitude.DefineFunction);

                presenter.UpdateChannelMathEnabled(tempParam.AmplitudeOE.Amplitude.ChannelMathEnable);
                presenter.Model.Data.ChannelMathOffset = tempParam.AmplitudeOE.Amplitude.ChannelMathOffset;
                presenter.Model.Data.ChannelMathScale = tempParam.AmplitudeOE.Amplitude.ChannelMathScale;

                // Rate values are applied only when the symbol rate lies within the model's
                // MinDataRate to MaxDataRate range. Otherwise the divide ratio, data rate and
                // clock rate all keep their current values together.
                if (presenter.Model.Data.MinDataRate <= (long)tempParam.Time.Rate.SymbolRate && (long)tempParam.Time.Rate.SymbolRate <= presenter.Model.Data.MaxDataRate)
                {
                    presenter.Model.Data.DivideRatio = tempParam.Time.Rate.DivideRatio;
                    presenter.Model.Data.DataRate = (long)tempParam.Time.Rate.SymbolRate;
                    presenter.Model.Data.ClockRate = tempParam.Time.Rate.ClockRate;
                }
                
                presenter.Model.Data.PatternLength = tempParam.Time.ScaleOffset.PatternLength;
                presenter.Model.Data.SamplingMode = tempParam.Setup.General.SamplingMode;
                presenter.Model.Data.BitScale = tempParam.Time.ScaleOffset.BitOnScreen;
                presenter.Model.Data.NumberOfSamples = tempParam.Setup.General.NumberOfSamples;
                foreach(Scope.Channel ch in Scope.ChannelArray)
                {
                    // Per-channel accumulation settings. For legacy files these hold one value
                    // that OldFileToTempParam copied to every channel.
                    presenter.Model.Data[ch].AccumulationType = tempParam.Setup.General.AccumulationStting[ch].AccumulationType;
                    presenter.Model.Data[ch].SamplingLimitType = tempParam.Setup.General.AccumulationStting[ch].LimitType;
                    presenter.Model.Data[ch].SamplingLimitTime = tempParam.Setup.General.AccumulationStting[ch].Time;
                    presenter.Model.Data[ch].SamplingLimitSample = tempParam.Setup.General.AccumulationStting[ch].Samples;
                    presenter.Model.Data[ch].SamplingLimitWaveform = tempParam.Setup.General.AccumulationStting[ch].Waveforms;
                    presenter.Model.Data[ch].SamplingLimitPattern = tempParam.Setup.General.AccumulationStting[ch].Pattern;
                    presenter.Model.Data[ch].AveragingEnabled = tempParam.Setup.General.AccumulationStting[ch].AveragingEnabled;
                }
                presenter.Model.Data.TimeUnit = tempParam.Time.ScaleOffset.TimeUnit;
                presenter.Model.Data.LastResultType = tempParam.Information.LastResultType;
                presenter.Model.Data.InnerActiveChannel = tempParam.Information.InnerActiveChannel;
                presenter.Model.Data.RiseFallTime = tempParam.Measure.NRZ.RiseFallTime;
                presenter.Model.Data.HistogramAxis = tempParam.Measure.Histogram.Axis;
                presenter.Model.Data.MaskIndex = tempParam.Information.MaskIndex;
                presenter.Model.Data.UserDefinedMaskFile = tempParam.Measure.MaskTest.EyeMaskSelect;
                // For a mask index at or above NumMasks - 1, the user mask file assigned just
                // above is loaded. With NumMasks 10, index 9 and above load it, so
                // UserDefinedMaskFile must be set before this check.
                if (presenter.Model.Data.MaskIndex >= (presenter.Model.Data.EyeMask.NumMasks - 1))
                {
                    presenter.Model.Data.EyeMask.ReadUserMask(presenter.Model.Data.UserDefinedMaskFile);
                }
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    presenter.Model.Data[ch].MaskTestEnabled = tempParam.Measure.MaskTest.MaskTestEnabled[ch];
                    presenter.Model.Data[ch].MaskMargin = tempParam.Measure.MaskTest.MaskMargin[ch];
                }
                presenter.Model.Data.HitCount = tempParam.Measure.MaskTest.HitCount;
                presenter.Model.Data.CurrentResultType = tempParam.Information.CurrentResultType;

                presenter.Model.Data.ScaleOffsetTrackingEnabled = tempParam.AmplitudeOE.Amplitude.Tracking;

                // Channel
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    presenter.Model.Data[ch].Enabled = tempParam.Information.Enabled[ch];
                }
                // If the restored enable flags switch off the active channel, the model moves to
                // its NextActiveChannel.
                if (presenter.Model.Data.Active.Enabled == false)
                {
                    presenter.Model.UpdateActiveChannel(presenter.Model.NextActiveChannel);
                }

                presenter.Model.Data.MarkerX1 = tempParam.Measure.Marker.X1;
                presenter.Model.Data.MarkerX2 = tempParam.Measure.Marker.X2;
                presenter.Model.Data.MarkerY1Pixel = tempParam.Measure.Marker.Y1;
                presenter.Model.Data.MarkerY2Pixel = tempParam.Measure.Marker.Y2;
                presenter.Model.Data.MarkerEnabledX1 = tempParam.Measure.Marker.X1Enable;
                presenter.Model.Data.MarkerEnabledX2 = tempParam.Measure.Marker.X2Enable;
                presenter.Model.Data.MarkerEnabledY1 = tempParam.Measure.Marker.Y1Enable;
                presenter.Model.Data.MarkerEnabledY2 = tempParam.Measure.Marker.Y2Enable;

                // The measurement list is rebuilt from scratch: ClearWorkObject empties it, and
                // GetWorkObject hands out one slot per saved item. When GetWorkObject returns
                // null, the remaining saved items are skipped, for example when 32 legacy slots
                // meet a selector with fewer places.
                presenter.Model.Data.ItemSelector.ClearWorkObject();
                foreach (SaveMeasurementItem saveItem in tempParam.Measure.MeasurementItems.Items)
                {
                    MeasurementItem item = presenter.Model.Data.ItemSelector.GetWorkObject();
                    if(item == null)
                    {
                        break;
                    }
                    item.Channel = saveItem.Channel;
                    item.Measurement = (Scope.MeasurementItemType)saveItem.Measurement;
                }
                presenter.Model.Data.DataClockTrackingSource = tempParam.Information.DataClockTrackingSource;
                presenter.Model.Data.PatternLengthTrackingSource = tempParam.Time.ScaleOffset.Master;
                presenter.UpdateRecalculateOption(tempParam.Time.Rate.RecalculateOption);

                // While FileOpenPrep has set DoNotSetTracking, the two tracking flags are stored
                // in the static fields for FileOpenFinish. Without that call they are applied here
                // straight away.
                if(presenter.Model.Data.DoNotSetTracking)
                {
                    _TempDataClockTrackingEnabled = tempParam.Information.DataClockTrackingEnabled;
                    _TempPatternLengthTrackingEnabled = tempParam.Time.ScaleOffset.PatternLengthTracking;
                }
                else
                {
                    presenter.Model.Data.DataClockTrackingEnabled = tempParam.Information.DataClockTrackingEnabled;
                    presenter.UpdatePatternLengthTrackingEnabled(tempParam.Time.ScaleOffset.PatternLengthTracking);
                }
                presenter.Model.UpdateTrackingTargetCRU(tempParam.Time.Rate.TrackingTarget);
                presenter.UpdateDataClockRateTracking(tempParam.Time.Rate.DataClockRateTracking, false);

                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    presenter.Model.Data[ch].Delay = tempParam.Time.ScaleOffset.Delay[ch];
                }

                presenter.Model.Data.MaskAlignmentType = tempParam.Measure.MaskTest.AlignMethod;
                presenter.Model.Data.WaveformColorInverted = tempParam.Setup.Utilities.InverseBackgroundColor;
                presenter.Model.Data.ReferenceChannel = tempParam.Setup.Utilities.RefTraceChannel;
                presenter.Model.Data.CaptureDataSamplesPerUI = tempParam.Setup.Save.CaptureDataSamplesPerUI;
                presenter.Model.Data.MaskMarginTestType = tempParam.Measure.MaskTest.MaskMarginType;
                presenter.Model.Data.MaskAreaRestrictionEnabled = tempParam.Measure.MaskTest.MaskAreaRestriction;
                presenter.Model.Data.MaskAreaRestrictionAngle = tempParam.Measure.MaskTest.Angle;
                presenter.Model.Data.MaskAreaRestrictionWidth = tempParam.Measure.MaskTest.Width;
                presenter.Model.Data.EyeBoundaryOffsetFromCrossing = tempParam.Measure.NRZ.OffsetFromCrossing;
                presenter.Model.Data.EyeBoundaryWidth = tempParam.Measure.NRZ.Width;

                presenter.Model.Data.MaskAlignMarkersEnabled = tempParam.Measure.MaskTest.AlignmentMarker;
                presenter.Model.Data.MaskAlignmentMarkerX1Pixel = tempParam.Measure.MaskTest.AlignmentMarkerX1Pixel;
                presenter.Model.Data.MaskAlignmentMarkerXDeltaPixel = tempParam.Measure.MaskTest.AlignmentMarkerXDeltaPixel;
                presenter.Model.Data.MaskAlignmentMarkerY1Pixel = tempParam.Measure.MaskTest.AlignmentMarkerY1Pixel;
                presenter.Model.Data.MaskAlignmentMarkerYDeltaPixel = tempParam.Measure.MaskTest.AlignmentMarkerYDeltaPixel;

                presenter.Model.Data.RiseFallTimeCorrectionEnabled = tempParam.Measure.NRZ.RiseFallTimeCorrection;
                presenter.Model.Data.RiseFallTimeCorrectionFactor = tempParam.Measure.NRZ.RiseFallTimeCorrectionFactor;

                presenter.Model.Data.MeasureAreaDisplayed = tempParam.Information.MeasureAreaDisplayed;
                presenter.Model.Data.MeasureAreaDisplayItemNumber = tempParam.Information.MeasureAreaDisplayItemNumber;

                presenter.Model.Data.WaveformOnly = tempParam.Setup.Utilities.WaveformOnly;

                presenter.UpdateDivideRatioAutoDetect(tempParam.Time.Rate.DivideRatioDetect);

                presenter.Model.Data.DisplayNumberOfSamples = tempParam.Information.DisplayNumberOfSamples;

                presenter.UpdateFastSamplingMode(tempParam.Information.FastSamplingMode);

                presenter.Model.Data.MaskMarginType = tempParam.Measure.MaskTest.MarginType;
                presenter.Model.Data.HitRatioMantissa = tempParam.Measure.MaskTest.HitRatioMantissa;
                presenter.Model.Data.HitRatioExponent = tempParam.Measure.MaskTest.HitRatioExponent;
                presenter.Model.Data.NoiseMeasureArea = tempParam.Measure.NRZ.NoiseMeasureArea;
                #region T42-T46
                // For each channel: on a genuine instrument, conversion gains and responsivities
                // are reinitialized instead of loaded. Otherwise each wavelength's saved value is
                // applied only when it is non-zero, so a zero keeps the current value. The
                // wavelength is set after the gains, and its condition is refreshed before the
                // scale and offset are applied.
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    if (presenter.Model.Data.IsGenuine)
                    {
                        presenter.Model.Data[channel].InitializeConversionGainResponsivity();
                    }
                    else
                    {
                        foreach (Scope.Wavelength wl in Scope.WavelengthArray)
                        {
                            var equalGain = tempParam.AmplitudeOE.OE.OESetting[channel].GetConversionGain(wl);
                            if (equalGain.Equals(0) == false)
                            {
                                presenter.Model.Data[channel].SetConversionGain(wl, equalGain);
                            }

                            var equalResp = tempParam.AmplitudeOE.OE.OESetting[channel].GetResponsivity(wl);
                            if (equalResp.Equals(0) == false)
                            {
                                presenter.Model.Data[channel].SetResponsivity(wl, equalResp);
                            }
                        }
                    }                     

                    presenter.Model.Data[channel].Wavelength = tempParam.AmplitudeOE.OE.OESetting[channel].InputConnector;
                    presenter.Model.Data[channel].UpdateConditionWavelength();

                    presenter.Model.Data[channel].ScaleOffset = tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Offset;
                    presenter.Model.Data[channel].Scale = tempParam.AmplitudeOE.Amplitude.AmplitudeSetting[channel].Scale;

                    presenter.Model.Data[channel].ExtinctionRatioCorrectionEnabled = tempParam.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorrectionEnable;

                    #region Sample
                    // An FC filter entry is skipped entirely, keeping the current filter. A
                    // Variable filter is applied only when its bandwidth is within the channel's
                    // MinBandwidth to MaxBandwidth, and then the variable taps are recomputed. Any
                    // other filter is applied with its bandwidth unchecked.
                    if (tempParam.AmplitudeOE.OE.OESetting[channel].FilterSelection != Scope.Filter.FC)
                    {
                        if (tempParam.AmplitudeOE.OE.OESetting[channel].FilterSelection == Scope.Filter.Variable)
                        {
                            if ((presenter.Model.Data[channel].MinBandwidth <= tempParam.AmplitudeOE.OE.OESetting[channel].Bandwidth) &&
                                 (tempParam.AmplitudeOE.OE.OESetting[channel].Bandwidth <= presenter.Model.Data[channel].MaxBandwidth))
                            {
                                presenter.Model.Data[channel].Filter = tempParam.AmplitudeOE.OE.OESetting[channel].FilterSelection;
                                presenter.Model.Data[channel].Bandwidth = tempParam.AmplitudeOE.OE.OESetting[channel].Bandwidth;
                                presenter.UpdateVariableTap(channel);
                            }
                        }
                        else
                        {
                            presenter.Model.Data[channel].Filter = tempParam.AmplitudeOE.OE.OESetting[channel].FilterSelection;
                            presenter.Model.Data[channel].Bandwidth = tempParam.AmplitudeOE.OE.OESetting[channel].Bandwidth;
                        }
                    }
                    #endregion
                    // The extinction ratio factor is applied for every channel, even when the
                    // filter step above was skipped.
                    presenter.Model.Data[channel].ExtinctionRatioCorrection = tempParam.AmplitudeOE.OE.OESetting[channel].ExtinctionRatioCorretionFactor;
                }
                #endregion
                #region V28
                presenter.Model.Data.WaveFormColorType = tempParam.Setup.Utilities.WaveFormColor;
                #endregion
                #region V29
                presenter.Model.Data.MaskColorSelect = tempParam.Setup.Utilities.MaskColor;
                presenter.Model.Data.DisplayInformation = tempParam.Setup.Utilities.PresetInformation;
                #endregion
                #region V30
                // These display flags come from the version 30 fields or, for older files, from
                // the result-type fix-up in OldFileToTempParam.
                presenter.Model.Data.AmplitudeTimeDisplayResult = tempParam.Measure.AmplitudeTimeOnOff;
                presenter.Model.Data.HistogramDisplayResult = tempParam.Information.HistogramDisplayResult;
                presenter.Model.Data.AmplitudeTimeResultColumn = tempParam.Information.AmplitudeTimeResultColumn;
                presenter.Model.Data.ValidOverloadWarning = tempParam.Setup.Utilities.ValidOverloadWarning;
                presenter.Model.Data.ValidQuestionableEyeWarning = tempParam.Setup.Utilities.ValidQuestionableEyeWarning;
                presenter.UpdateSamplesPerUI(tempParam.Setup.General.SamplesPerUI);

                // CRU settings are sent between begin and end calls on the firmware object. The
                // rate is updated first from the numeric rate and then from the rate standard, so
                // the standard is applied last. The external CRU follows the same pattern.
                presenter.Model.Data.Firmware.CRUForceUpdateParameters_begin();
                presenter.UpdateCRUMode(tempParam.Time.CRU.OperationMode);
                presenter.UpdateCRURate(tempParam.Time.CRU.OperationRate);
                presenter.UpdateCRURate(tempParam.Time.CRU.OperationRateStandard);
                presenter.UpdateCRULoopBandwidth(tempParam.Time.CRU.LoopBandWidth);
                presenter.UpdateCRUAutoRelock(tempParam.Time.CRU.AutoRelock);
                presenter.Model.Data.Firmware.CRUForceUpdateParameters_end();

                presenter.Model.Data.ExternalCRUFirmware.CRUForceUpdateParameters_begin();
                presenter.UpdateExternalCRUMode(tempParam.Time.ExternalCRU.OperationMode);
                presenter.UpdateExternalCRURate(tempParam.Time.ExternalCRU.OperationRate);
                presenter.UpdateExternalCRURate(tempParam.Time.ExternalCRU.OperationRateStandard);
                presenter.UpdateExternalCRULoopBandwidth(tempParam.Time.ExternalCRU.LoopBandWidth);
                presenter.UpdateExternalCRUAutoRelock(tempParam.Time.ExternalCRU.AutoRelock);
                presenter.Model.Data.ExternalCRUFirmware.CRUForceUpdateParameters_end();

                presenter.Model.Data.AdvancedPDJMeasurement = tempParam.Measure.Jitter.Advanced.PDJMeasurement;
                presenter.Model.UpdateAdvancedPDJStandard(tempParam.Measure.Jitter.Advanced.Standard, false);
                presenter.Model.Data.AdvancedPDJFilter = tempParam.Measure.Jitter.Advanced.Filter;
                presenter.Model.Data.AdvancedJitterMeasureEdgeType = tempParam.Measure.Jitter.Advanced.MeasureEdgeType;

                presenter.Model.Data.TJMeasurementBER = tempParam.Measure.Jitter.Common.TJMeasurementBER;
                presenter.Model.Data.FixedRJSelect = tempParam.Measure.Jitter.Common.FixedRJ;
                presenter.Model.Data.FixedRJValue = tempParam.Measure.Jitter.Common.RJValue;
                presenter.Model.Data.JitterCorrectionFactor = tempParam.Measure.Jitter.Common.CorrectionFactor;
                presenter.Model.Data.RJScaleValue = tempParam.Measure.Jitter.Common.RJScale;
                presenter.Model.Data.RJrmsValue = tempParam.Measure.Jitter.Common.RJRMS;
                presenter.Model.Data.JitterCrossingType = tempParam.Measure.Jitter.Common.DefineThreshold;
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model.Data[channel].DJScaleValue = tempParam.Measure.Jitter.Common.DJScale[channel];
                    presenter.Model.Data[channel].JitterManualCrossing = tempParam.Measure.Jitter.Common.ManualCrossing[channel];
                }

                presenter.Model.Data.PAM4SampleTiming = tempParam.Measure.PAM4.SamplingTiming;
                presenter.Model.Data.EyeCenterType = tempParam.Measure.PAM4.EyeCenterType;
                presenter.Model.Data.EyeOpeningDefinition = tempParam.Measure.PAM4.EyeOpeningDefinition;
                presenter.Model.Data.TargetSER = tempParam.Measure.PAM4.TargetSER;
                presenter.Model.Data.TargetSERMantissa = tempParam.Measure.PAM4.TargetSERMantissa;
                presenter.Model.Data.TargetSERExponent = tempParam.Measure.PAM4.TargetSERExponent;
                presenter.Model.Data.OptimizeThresholdEnabled = tempParam.Measure.PAM4.OptimizeThresholdEnabled;
                presenter.Model.Data.LinearityDefinition = tempParam.Measure.PAM4.LinearityDefinition;
                presenter.Model.Data.PeakPowerDefinition = tempParam.Measure.PAM4.PeakPowerDefinition;
                presenter.Model.Data.PeakPowerDefinitionExponent = tempParam.Measure.PAM4.PeakPowerDefinitionExponent;
                presenter.Model.Data.PeakPowerDefinitionMantissa = tempParam.Measure.PAM4.PeakPowerDefinitionMantissa;
                presenter.Model.Data.PeakPowerHitRatio = tempParam.Measure.PAM4.PeakPowerHitRatio;
                presenter.Model.Data.OptimizeTDECQHistogramEnabled = tempParam.Measure.PAM4.OptimizeTDECQHistogramEnabled;
                presenter.Model.Data.AdjustmentLimit = tempParam.Measure.PAM4.AdjustmentLimit;
                // Taps are read back by the integer value of each TapIndex. This matches the list
                // order SaveCurrentSettings builds as long as TapIndex values run consecutively
                // from zero.
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model.Data[channel].ReferenceEqualizer = tempParam.Measure.PAM4.TDECQ[channel].ReferenceEqualizer;
                    presenter.Model.Data[channel].DisplayEqualizedWaveform = tempParam.Measure.PAM4.TDECQ[channel].DisplayEqualizedWaveform;
                    presenter.Model.Data[channel].TapCalculateSetting = tempParam.Measure.PAM4.TDECQ[channel].TapCalculateSetting;
                    presenter.Model.Data[channel].EqualizerType = tempParam.Measure.PAM4.TDECQ[channel].EqualizerType;
                    presenter.Model.Data[channel].NumberOfPrecursors = tempParam.Measure.PAM4.TDECQ[channel].NumberOfPrecursors;
                    presenter.Model.Data[channel].EqualizerTapCount = tempParam.Measure.PAM4.TDECQ[channel].TapCount;
                    presenter.Model.Data[channel].FiberEmulationFilterEnable = tempParam.Measure.PAM4.TDECQ[channel].FiberEmulationFilterEnable;
                    presenter.Model.Data[channel].FiberEmulationFilterRate = tempParam.Measure.PAM4.TDECQ[channel].FiberEmulationFilterRate;
                    presenter.Model.Data[channel].NoiseCoefficient = tempParam.Measure.PAM4.ChannelNoiseCoefficient[channel];
                    presenter.Model.Data[channel].NoiseCoefficientMode = tempParam.Measure.PAM4.ChannelNoiseCoefficientMode[channel];
                    foreach (Scope.TapIndex tap in System.Enum.GetValues(typeof(Scope.TapIndex)))
                    {
                        presenter.Model.Data[channel].EqualizerTap[tap] = tempParam.Measure.PAM4.TDECQ[channel].Taps[(int)tap];
                    }
                    // Tap parameter names are refreshed after the taps and the equalizer type have
                    // been set.
                    presenter.Model.Data[channel].UpdateEqualizerTapParameterName();
                    presenter.Model.Data[channel].UNUSE_LinearityOffsetCorrectionEnabled = tempParam.Measure.PAM4.Linearity[channel].LinearityCorrectionEnabled;
                    presenter.Model.Data[channel].UNUSE_LinearityOffsetCorrection = tempParam.Measure.PAM4.Linearity[channel].LinearityCorrection;
                }
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model.Data[channel].SignalType = tempParam.Setup.General.SignalType[channel];
                }
                presenter.Model.UpdateTestPattern(tempParam.Setup.General.TestPattern);
                presenter.Model.Data.UpdateParameterSamplingMode();

                presenter.Model.Data.SamplingRate.UpdateSamplingRateTypeApp(tempParam.Setup.General.SamplingRateType);
                presenter.Model.Data.SamplingRate.UpdateSamplingRateTypeSetting();
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model.Data[channel].BERTWaveColors[Scope.ReferenceEqualizer.On].ColorID = tempParam.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.On];
                    presenter.Model.Data[channel].BERTWaveColors[Scope.ReferenceEqualizer.Off].ColorID = tempParam.Setup.Utilities.ColorID[channel][Scope.ReferenceEqualizer.Off];
                }
#endregion

                // Which option bits gate the CTLE and de-embedding restores depends on the file
                // version. From version 80 the positions are 10 and 7; in the layout
                // SaveCurrentSettings writes, these are IsMeasureOpticallEqualizer and
                // IsMeasureElectricalEqualizer. Older files use bits 1 and 5. For a version 81
                // file with option word 128, bit 7 is set, so CTLE is restored, while bit 10
                // (1024) is clear, so de-embedding is skipped.
                int bitCTLE;
                int bitMMFEmulation;
                if (80L <= readSettingVersionNumber)
                {
                    bitCTLE = 10;
                    bitMMFEmulation = 7;
                }
                else
                {
                    bitCTLE = 1;
                    bitMMFEmulation = 5;
                }

                Int64 lOptionSetting = tempParam.Information.OptionSetting;
                bool MarkerPositionCondition4 = (lOptionSetting & (1 << bitCTLE)) != 0;

                if ((lOptionSetting & (1 << bitMMFEmulation)) != 0)
                {
                    foreach (Scope.Channel channel in Scope.ChannelArray)
                    {
                        // The per-channel CTLE enable and the file name come from the file;
                        // UpdateCTLEFile then loads the named file and returns a ScopeError.
                        presenter.Model.Data[channel].CTLEEnabled = tempParam.Measure.CTLE.CTLEEnabled[channel];
                    }
                    presenter.Model.Data.CTLEFileName = tempParam.Measure.CTLE.CTLEFileSelect;
                    // When the presenter reports any error loading the saved CTLE file, the
                    // model's file name is replaced with N/A.
                    if (presenter.UpdateCTLEFile(presenter.Model.Data.CTLEFileName) != ScopeError.None)
                    {
                        presenter.Model.Data.CTLEFileName = "N/A";
                    }
                }

                // De-embedding is restored only for files of version 61 or later, when the option
                // bit is set, the optical equalizer option is installed and channel B is optical.
                // Otherwise every de-embedding setting keeps its current value.
                if (readSettingVersionNumber >= 61L && MarkerPositionCondition4 && ScopeOptionManager.Instance.IsMeasureOpticallEqualizer && presenter.Model.Data[Scope.Channel.B].IsOptical)
                {
                    foreach (Scope.Channel channel in Scope.ChannelArray)
                    {
                        presenter.Model.Data[channel].DeEmbeddingEnabled = tempParam.Measure.DeEmbedding.DeEmbeddingEnabled[channel];
                    }
                    presenter.UpdateDeEmbeddingFile(tempParam.Measure.DeEmbedding.DeEmbeddingFileSelect, Scope.DeEmbeddingNumber.DeEmbedding1);
                    presenter.UpdateDeEmbeddingFile(tempParam.Measure.DeEmbedding.DeEmbeddingFileSelect2, Scope.DeEmbeddingNumber.DeEmbedding2);
                    presenter.UpdateDeEmbeddingFile(tempParam.Measure.DeEmbedding.DeEmbeddingFileSelect3, Scope.DeEmbeddingNumber.DeEmbedding3);
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbeddingMode = tempParam.Measure.DeEmbedding.DeEmbeddingMode;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbeddingMode = tempParam.Measure.DeEmbedding.DeEmbeddingMode2;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbeddingMode = tempParam.Measure.DeEmbedding.DeEmbeddingMode3;

                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding1].PortNumbering = tempParam.Measure.DeEmbedding.PortNumbering;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding2].PortNumbering = tempParam.Measure.DeEmbedding.PortNumbering2;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding3].PortNumbering = tempParam.Measure.DeEmbedding.PortNumbering3;

                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding1].FlipSParameter = tempParam.Measure.DeEmbedding.FlipSParameter;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding2].FlipSParameter = tempParam.Measure.DeEmbedding.FlipSParameter2;
                    presenter.Model.Data[Scope.DeEmbeddingNumber.DeEmbedding3].FlipSParameter = tempParam.Measure.DeEmbedding.FlipSParameter3;

                    presenter.Model.Data.AntialiasingFilter = tempParam.Measure.DeEmbedding.AntialiasingFilter;
                }

                presenter.UpdatePatternSearchEnabled(tempParam.Information.PatternSearchEnable);
                // These parameter enable states are recomputed from the model after the settings
                // above have been applied, not taken from the file.
                presenter.Model.Data.GetParameter(ScopeParameterID.TestPattern).Enabled = presenter.Model.Data.IsSettingPatternLock() && presenter.Model.Data.SamplingMode.IsPatternLockMode();
                presenter.Model.Data.GetParameter(ScopeParameterID.NumberOfSamples).Enabled = !presenter.Model.Data.IsFastCoherentEyeMode;
                presenter.Model.Data.GetParameter(ScopeParameterID.SamplingRateType).Enabled = presenter.Model.Data.IsSettingFastSampling();

                presenter.Model.Data.AdvancedEstimatedRJPJHistogram = tempParam.Information.EstimatedRJPJHistogram;
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model.Data[channel].HistogramEstimatedRJPJHistogram = tempParam.Information.EstimatedRJDJHistogram[channel];
                }

                presenter.Model.Data.AdvancedJitterDDJHistogramAllEdge = tempParam.Information.AdvancedJitterDDJHistogramAllEdge;
                presenter.Model.Data.AdvancedJitterDDJHistogramRiseEdge = tempParam.Information.AdvancedJitterDDJHistogramRiseEdge;
                presenter.Model.Data.AdvancedJitterDDJHistogramFallEdge = tempParam.Information.AdvancedJitterDDJHistogramFallEdge;

                // The four active graphs are passed as one array, in position order 1 to 4.
                var activeGraphs = new[] { tempParam.Information.ActiveGraph1, tempParam.Information.ActiveGraph2, tempParam.Information.ActiveGraph3, tempParam.Information.ActiveGraph4 };
                presenter.Model.Data.JitterGraphManager.UpdateActiveGraph(activeGraphs);
                presenter.Model.Data.SelectedGraphKind = tempParam.Information.SelectedGraphKind;
                presenter.Model.Data.DisplayType = tempParam.Information.DisplayType;
                presenter.Model.Data.AllSelect = tempParam.Information.AllSelect;
                #endregion

                // The histogram positions are applied near the end;
                // UpdateHistogramYMarkerParameters then refreshes the Y marker parameters from
                // them.
                presenter.Model.Data.HistogramX1UI = tempParam.Measure.Histogram.X1UI;
                presenter.Model.Data.HistogramX2UI = tempParam.Measure.Histogram.X2UI;

                presenter.Model.Data.HistogramY1 = tempParam.Measure.Histogram.Y1;
                presenter.Model.Data.HistogramY2 = tempParam.Measure.Histogram.Y2;
                presenter.Model.UpdateHistogramYMarkerParameters();

                // The model recomputes the current result type by search, which overwrites the
                // CurrentResultType value taken from the file earlier.
                presenter.Model.UpdateCurrentResultType(presenter.Model.SearchResultType(Scope.SwitchResultType.Current));

                presenter.UpdateAmplitudeTimeResultColumn(presenter.Model.Data.AmplitudeTimeResultColumn);

                presenter.Model.Data.PrecisionTrigger.Value = tempParam.Time.Rate.PrecisionTriggerEnable;

                // If the current twiddle popup selection is not valid for the restored state, it
                // is reset to None.
                if(!presenter.Model.IsTwiddlePopupCondition(presenter.Model.Data.TwiddlePopupSelect))
                {
                    presenter.UpdateTwiddlePopupSelect(Scope.TwiddleParameters.None);
                }

                // Each channel refreshes its accumulation and limit conditions, requests a mask
                // position update and clears its TDECQ tap-calculation reason. After that the
                // ground bitmap is marked for redraw and the firmware parameters are pushed.
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    presenter.Model[channel].UpdateAccumulationTypeCondition();
                    presenter.Model[channel].UpdateSamplingLimitTypeCondition();
                    presenter.Model[channel].SetMaskPositionUpdateRequest();
                    presenter.Model.Data[channel].TapCalculateReason = Scope.TDECQResultState.None;
                }

                presenter.Model.SetRedrawGNDBitmapRequest();
                presenter.Model.Data.Firmware.UpdateParameters();
            }

            return retval;
        }

        /// <summary>
        /// Call before a settings load. It switches both kinds of tracking off and sets
        /// DoNotSetTracking, so TempParamToParameter stores the loaded tracking flags in the static
        /// fields instead of applying them mid-load.
        /// </summary>
        internal static void FileOpenPrep(ScopePresenter presenter)
        {
            presenter.UpdateDataClockTrackingEnabled(false);
            presenter.UpdatePatternLengthTrackingEnabled(false);
            presenter.Model.Data.DoNotSetTracking = true;
        }

        /// <summary>
        /// Call after the load. It applies the stored flags and clears DoNotSetTracking. If the
        /// load stopped before TempParamToParameter stored them, the values applied are those left
        /// by an earlier load, or false if there was none.
        /// </summary>
        internal static void FileOpenFinish(ScopePresenter presenter)
        {
            presenter.UpdateDataClockTrackingEnabled(_TempDataClockTrackingEnabled);
            presenter.UpdatePatternLengthTrackingEnabled(_TempPatternLengthTrackingEnabled);
            presenter.Model.Data.DoNotSetTracking = false;
        }

        /// <summary>
        /// Maps a channel to its channel-specific eye graph. A, B and C have their own, and D or
        /// any other value gets EyeScaleD.
        /// </summary>
        internal static int GetActiveChannelEyeGraph(Scope.Channel channel)
        {
            var graph = (int)Scope.JitterGraph.EyeScaleD;
            switch (channel)
            {
                case Scope.Channel.A: graph = (int)Scope.JitterGraph.EyeScaleA; break;
                case Scope.Channel.B: graph = (int)Scope.JitterGraph.EyeScaleB; break;
                case Scope.Channel.C: graph = (int)Scope.JitterGraph.EyeScaleC; break;
            }
            return graph;
        }
    }
}
