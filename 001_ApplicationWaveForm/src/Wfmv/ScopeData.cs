/*
 * Holds the scope's whole measurement state in one object. Most settings live in a shared
 * ScopeParameterTable and are read and written through typed properties. Many setters also push
 * the new value to the ScopeBoardInterface firmware object, or rebuild the selection lists other
 * settings offer. Per-channel state sits in ScopeChannelData objects, and de-embedding state sits
 * in three DeEmbeddingData objects; the constructor builds all of them over the same table, and it
 * must run before Initialize, which resets every setting to its table default in a fixed order.
 * Coordinate helpers convert marker and histogram positions between UI, picoseconds and bitmap
 * pixels using BitScale, BitOffset and Scope.SamplingDataSize. Option queries combine
 * ScopeOptionManager flags with the current sampling mode and test pattern, and the ps-prefixed
 * members are working buffers and counters for the jitter calculation, allocated and reset by
 * InitJitterParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace ApplicationWaveForm
{
	internal class ScopeData
	{
		/// <summary>
		/// Settings for one of the three de-embedding slots. The mode, port numbering and flip flag
		/// are not stored in this object but in the shared ScopeParameterTable, under parameter IDs
		/// picked by Number, so slots with different numbers never share a setting. Only the
		/// S-parameter file name and the DeEmbedding object are kept per instance.
		/// </summary>
		internal class DeEmbeddingData
		{
			/// <summary>
			/// Marks a slot that has no loaded S-parameter file. The outer class's
			/// AreAllFilesDefault compares file names against CTLEDefaultFileName, which holds the
			/// same text, so the two constants must stay equal.
			/// </summary>
			public const string DefaultFileName = "N/A";

			public Scope.DeEmbeddingNumber Number { get; private set; }

			public string DeEmbeddingFileName { get; private set; }

			public DeEmbedding DeEmbedding { get; private set; }

			public DeEmbeddingData(Scope.DeEmbeddingNumber number, ScopeParameterTable table)
			{
				// The table must be set before any property that calls GetParameter is used. The
				// constructor reads no table value, so the table defaults are loaded only when
				// Initialize runs.
				ParameterTable = table;
				Number = number;
				DeEmbedding = new DeEmbedding();
				DeEmbeddingFileName = DefaultFileName;
			}

			/// <summary>
			/// Resets the slot: the file name goes back to the default marker, the three
			/// table-backed settings go back to their table defaults, and a new empty DeEmbedding
			/// object replaces the old one, which drops any loaded S-parameters.
			/// </summary>
			public void Initialize()
			{
				DeEmbeddingFileName = DefaultFileName;
				DeEmbeddingMode = (Scope.DeEmbeddingMode)GetParameter(DeEmbeddingModeID).GetDefaultValue();
				PortNumbering = (DeEmbedding.PortNumbering)GetParameter(PortNumberingID).GetDefaultValue();
				FlipSParameter = Convert.ToBoolean(GetParameter(FlipSParameterID).GetDefaultValue());
				DeEmbedding = new DeEmbedding();
			}

			/// <summary>
			/// When the name is the default marker or no parameter is given, a fresh DeEmbedding
			/// replaces the current one first. In every case the name and Transmission are then
			/// written from the arguments, so a call with no arguments leaves the default marker
			/// name and a null Transmission on a new object.
			/// </summary>
			public void SetSParameter(string fileName = DefaultFileName, DeEmbedding.SParameter parameter = null)
			{
				if (fileName == DefaultFileName || parameter == null)
				{
					DeEmbeddingFileName = DefaultFileName;
					DeEmbedding = new DeEmbedding();
				}
				DeEmbeddingFileName = fileName;
				DeEmbedding.Transmission = parameter;
			}

			/// <summary>
			/// Stored in the table as 0 or 1 and converted to bool on read. The Synchronized setter
			/// locks this DeEmbeddingData instance, not the table, so it only orders writes made
			/// through this same object.
			/// </summary>
			public bool FlipSParameter
			{
				get
				{
					return Convert.ToBoolean(GetParameter(FlipSParameterID).GetValue());
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				set
				{
					GetParameter(FlipSParameterID).SetValue(Convert.ToInt32(value));
				}
			}

			public Scope.DeEmbeddingMode DeEmbeddingMode
			{
				get
				{
					return (Scope.DeEmbeddingMode)GetParameter(DeEmbeddingModeID).GetValue();
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				set
				{
					GetParameter(DeEmbeddingModeID).SetValue(Convert.ToInt32(value));
				}
			}

			public DeEmbedding.PortNumbering PortNumbering
			{
				get
				{
					return (DeEmbedding.PortNumbering)GetParameter(PortNumberingID).GetValue();
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				set
				{
					GetParameter(PortNumberingID).SetValue(Convert.ToInt32(value));
				}
			}

			public ScopeParameter GetParameter(ScopeParameterID id)
			{
				return ParameterTable[id];
			}

			private ScopeParameterTable ParameterTable { get; set; }

			/// <summary>
			/// Each of the three ID properties maps Number to the matching table ID. Any value
			/// other than DeEmbedding2 or DeEmbedding3, including a value outside the enum, falls
			/// back to the first slot's ID.
			/// </summary>
			public ScopeParameterID FlipSParameterID
			{
				get
				{
					switch (Number)
					{
					case Scope.DeEmbeddingNumber.DeEmbedding2:
						return ScopeParameterID.FlipSParameter2;
					case Scope.DeEmbeddingNumber.DeEmbedding3:
						return ScopeParameterID.FlipSParameter3;
					case Scope.DeEmbeddingNumber.DeEmbedding1:
					default:
						return ScopeParameterID.FlipSParameter;
					}
				}
			}

			public ScopeParameterID DeEmbeddingModeID
			{
				get
				{
					switch (Number)
					{
					case Scope.DeEmbeddingNumber.DeEmbedding2:
						return ScopeParameterID.DeEmbeddingMode2;
					case Scope.DeEmbeddingNumber.DeEmbedding3:
						return ScopeParameterID.DeEmbeddingMode3;
					case Scope.DeEmbeddingNumber.DeEmbedding1:
					default:
						return ScopeParameterID.DeEmbeddingMode;
					}
				}
			}

			public ScopeParameterID PortNumberingID
			{
				get
				{
					switch (Number)
					{
					case Scope.DeEmbeddingNumber.DeEmbedding2:
						return ScopeParameterID.PortNumbering2;
					case Scope.DeEmbeddingNumber.DeEmbedding3:
						return ScopeParameterID.PortNumbering3;
					case Scope.DeEmbeddingNumber.DeEmbedding1:
					default:
						return ScopeParameterID.PortNumbering;
					}
				}
			}
		}

		public enum AnalogFilterPairTypeVer
		{
			V8_00_28Beta,
			Current
		}

		/// <summary>
		/// Also the default-name marker that AreAllFilesDefault checks de-embedding file names
		/// against; it must hold the same text as DeEmbeddingData.DefaultFileName.
		/// </summary>
		public const string CTLEDefaultFileName = "N/A";

		public JitterParam JitterParam = new JitterParam();

		public Scope.TimerId TimerId;

		public Scope.TimerId NextTimerId;

		/// <summary>
		/// InitJitterParam replaces this with four entries, each a new CalcSampleData whose
		/// DataIndex starts at -1.
		/// </summary>
		public CalcSampleData[] psCalcSampleData;

		public List<JitterGraphList> JitterGraphTbl;

		public int SelectedGraphKind;

		public int SaveNumberofSample;

		public int SaveBitonScreen;

		public double SaveTimeOffset;

		public int SavePatternLength;

		public bool SaveChannelA;

		public bool SaveChannelB;

		public bool SaveChannelC;

		public bool SaveChannelD;

		public Scope.Channel SaveInnerActiveChannel;

		public bool SaveChannelMath;

		public Scope.ChannelMathCalculationType SaveChannelMathDefine;

		public double SaveChannelMathScale;

		public double SaveChannelMathOffset;

		public Scope.AccumulationType SaveAccumulationTypeChA;

		public Scope.AccumulationType SaveAccumulationTypeChB;

		public Scope.AccumulationType SaveAccumulationTypeChC;

		public Scope.AccumulationType SaveAccumulationTypeChD;

		public Scope.RiseFallTime SaveRiseFallTime;

		public bool SaveTrTfCorrection;

		public double SaveSkewChA;

		public double SaveSkewChB;

		public double SaveSkewChC;

		public double SaveSkewChD;

		public uint SaveScaleChA;

		public uint SaveScaleChB;

		public uint SaveScaleChC;

		public uint SaveScaleChD;

		public int SaveScaleOffsetChA;

		public int SaveScaleOffsetChB;

		public int SaveScaleOffsetChC;

		public int SaveScaleOffsetChD;

		public double SaveAttenuationChA;

		public double SaveAttenuationChB;

		public double SaveAttenuationChC;

		public double SaveAttenuationChD;

		public double SaveClockRate;

		public int SaveDivideRatio;

		public long SaveDataRate;

		public bool JitterSaveBitmapEnable;

		public bool AdvancedJitterAmpTimeEnable;

		public Scope.PrmJitMeasTarget AdvancedJitterMeasureTarget;

		/// <summary>
		/// Filled by the constructor in Scope.ChannelArray order and read by the indexer as
		/// channelData[(int)channel], so each entry's position must equal its channel's numeric
		/// value.
		/// </summary>
		private List<ScopeChannelData> channelData;

		public int VariableSamplingRate;

		public int ExternalCRULowerMin = 25500000;

		public int ExternalCRULowerMax = 28900000;

		public int ExternalCRUHigherMin = 51000000;

		public int ExternalCRUHigherMax = 58000000;

		/// <summary>
		/// Backing store for EventTransitions; reading that property returns this value and clears
		/// it.
		/// </summary>
		private Scope.EventBits eventTransitions;

		public static string TmpPath { get; set; }

		public bool JitterProcTaskRunning { get; set; }

		public bool AdvancedJitterRunning { get; set; }

		public Scope.PatternSearchState PatternSearchState { get; set; }

		public bool JitterProcStopFlag { get; set; }

		public bool PatternSearchPJCalcFlag { get; set; }

		public bool psPatternTrackingEnable { get; set; }

		public Scope.DataClockRateTrackingMode psDataClockRateTracking { get; set; }

		public Scope.TrackingSource psBitrateTrackingSource { get; set; }

		public Scope.StoppedInfo psStoppedMeasurementInfo { get; set; }

		public long psPhaseOffsetTime { get; set; }

		public long psPhaseFineOffsetTime { get; set; }

		public long psAccumulateBitPatternTimes { get; set; }

		public long psMakeBitPatternTimes { get; set; }

		public long psAverageTimes { get; set; }

		public long psAverageLoopTimes { get; set; }

		/// <summary>
		/// InitJitterParam allocates this with 25 entries and psPhaseFineDeviation with 20,
		/// replacing any earlier arrays.
		/// </summary>
		public double[] psPhaseDeviation { get; set; }

		public double[] psPhaseFineDeviation { get; set; }

		public bool psCalcPJStatus { get; set; }

		public bool psCalcPJSetting { get; set; }

		public bool psScopeCalcDiffEnable { get; set; }

		public long psAccumulateSample { get; set; }

		public long psAccumulateLoopTime { get; set; }

		public long psMestimes { get; set; }

		public long psMeswaveforms { get; set; }

		public long psLoopTime { get; set; }

		public long psBitIndex { get; set; }

		public long psTjRisemessamples { get; set; }

		public long psTjFallmessamples { get; set; }

		public long psRjpjmessamples { get; set; }

		public long psRjpjRisemessamples { get; set; }

		public long psRjpjFallmessamples { get; set; }

		public long psDdjmessamples { get; set; }

		public long psDdjRisemessamples { get; set; }

		public long psDdjFallmessamples { get; set; }

		public long psMespattern { get; set; }

		public long psRjpjCount { get; set; }

		public long psRjpjRiseCount { get; set; }

		public long psRjpjFallCount { get; set; }

		public double psSamplingDataAverage { get; set; }

		public long psSamplingDataAverageCount { get; set; }

		public double psSamplingDataStdDev { get; set; }

		public long psSamplingDataStdDevCount { get; set; }

		public long[] psTjmessamples { get; set; }

		public long[] psTotalSamples { get; set; }

		public double[] psTieoffset { get; set; }

		public double[] psThreshold { get; set; }

		public double[] psPthreshold { get; set; }

		public double[] psNthreshold { get; set; }

		public double[] psPlimit { get; set; }

		public double[] psNlimit { get; set; }

		public long[] psRotaryIndex { get; set; }

		public double[] psTd { get; set; }

		public long[] psNumTransition { get; set; }

		public long[] psNumNonTransition { get; set; }

		public long[] psWrongCount { get; set; }

		public double[] psDjl { get; set; }

		public double[] psDjr { get; set; }

		/// <summary>
		/// InitJitterParam seeds the maximum arrays with 0 and the minimum arrays with 9999, so a
		/// smaller-than test against any lower value replaces the seed.
		/// </summary>
		public double[] psTjmax { get; set; }

		public double[] psTjmin { get; set; }

		public double[] psTjAccumMax { get; set; }

		public double[] psTjAccumMin { get; set; }

		public double[] psDDPWS { get; set; }

		public long[] psNumDDPWS { get; set; }

		public double psDataperiod { get; set; }

		public double psPJFrequency { get; set; }

		/// <summary>
		/// InitJitterParam sets this to -1, which lies outside any valid array index.
		/// </summary>
		public long psPJFrequencyPeakIndex { get; set; }

		public double psPJFrequencyIndexValue { get; set; }

		public double psCoherentPatternlen { get; set; }

		public long psCoherentPatternlenBackup { get; set; }

		public ulong psStartTime { get; set; }

		public ulong psElapseTime { get; set; }

		public long[] psRotaryIndexPS { get; set; }

		public double[] psAccumulateSampleData { get; set; }

		public double[] psDdj { get; set; }

		public double[] psDdjNum { get; set; }

		public long[] psAccumulateBitPattern { get; set; }

		public double[] psJitterSpectrum { get; set; }

		public double[] psJitterRiseSpectrum { get; set; }

		public double[] psJitterFallSpectrum { get; set; }

		public long psPjCalcTime { get; set; }

		public double[] psPJMeasureFrequency { get; set; }

		public double[] psPJSamplingRate { get; set; }

		public double[][] psTieFFT { get; set; }

		public long[] psTiePdf { get; set; }

		public long[] psTieRisePdf { get; set; }

		public long[] psTieFallPdf { get; set; }

		public long[] psRjpjPdf { get; set; }

		public long[] psRjpjRisePdf { get; set; }

		public long[] psRjpjFallPdf { get; set; }

		public double[] psDdjPdf { get; set; }

		public double[] psDdjRisePdf { get; set; }

		public double[] psDdjFallPdf { get; set; }

		public long[] psRjpjCalcPdf { get; set; }

		public long[] psRjpjRiseCalcPdf { get; set; }

		public long[] psRjpjFallCalcPdf { get; set; }

		public double[] psSkew { get; set; }

		public double[] psRiseYValue { get; set; }

		public double[] psFallYValue { get; set; }

		public double[] psXValue { get; set; }

		public double[] psRiseSlope { get; set; }

		public double[] psFallSlope { get; set; }

		public double psRiseRefTiming { get; set; }

		public double psFallRefTiming { get; set; }

		public bool psEdgeCreateFinsh { get; set; }

		public long psOffsetAdjustTime { get; set; }

		public double[] psSlope { get; set; }

		public double psVone { get; set; }

		public double psVzero { get; set; }

		public double psCrossing { get; set; }

		public double psRiseTime { get; set; }

		public double psFallTime { get; set; }

		public double psTimeOffset { get; set; }

		public double psBitOffsetFrac { get; set; }

		public bool psRunProcess { get; set; }

		public long psSampleDataLength { get; set; }

		public long psbitpatternlen { get; set; }

		public long psRiseMaxSlope { get; set; }

		public long psRiseMinSlope { get; set; }

		public long psFallMaxSlope { get; set; }

		public long psFallMinSlope { get; set; }

		public double psRiseMaxX { get; set; }

		public double psRiseMinX { get; set; }

		public double psFallMaxX { get; set; }

		public double psFallMinX { get; set; }

		public double psRiseMaxY { get; set; }

		public double psRiseMinY { get; set; }

		public double psFallMaxY { get; set; }

		public double psFallMinY { get; set; }

		public int psSetBitonScreen { get; set; }

		public int psSetNumberofSample { get; set; }

		public double psCurrentSamplingRate { get; set; }

		public long psCurrentTotalDivider { get; set; }

		public int[] psBitPattern { get; set; }

		public long[] pslAccumulateBitPattern { get; set; }

		public int psWaitScopeCount { get; set; }

		public int psCalcKind { get; set; }

		public bool JitterCalcEnable { get; set; }

		public Scope.TimerId CalcEndNextTimerId { get; set; }

		public bool JitterCalcEnd { get; set; }

		public bool JitterClearDataRequest { get; set; }

		public ScopeJitterGraphManager JitterGraphManager { get; set; }

		/// <summary>
		/// With channel math on, the target is Differential alone, whatever the single channels are
		/// set to. Otherwise each enabled channel whose signal type is NRZ adds its flag. For
		/// example, A and C enabled as NRZ and B enabled as PAM4 give ChannelA | ChannelC. When no
		/// channel qualifies, the result is None. Only Enabled is tested here, not Exist.
		/// </summary>
		public Scope.PrmJitMeasTarget PrmJitMeasTarget
		{
			get
			{
				if (ChannelMathEnabled)
				{
					return Scope.PrmJitMeasTarget.Differential;
				}
				bool flag = this[Scope.Channel.A].Enabled && ((Scope.SignalType)this[Scope.Channel.A].SignalType).IsNRZ();
				bool flag2 = this[Scope.Channel.B].Enabled && ((Scope.SignalType)this[Scope.Channel.B].SignalType).IsNRZ();
				bool flag3 = this[Scope.Channel.C].Enabled && ((Scope.SignalType)this[Scope.Channel.C].SignalType).IsNRZ();
				bool flag4 = this[Scope.Channel.D].Enabled && ((Scope.SignalType)this[Scope.Channel.D].SignalType).IsNRZ();
				Scope.PrmJitMeasTarget result = Scope.PrmJitMeasTarget.None;
				if (flag)
				{
					result |= Scope.PrmJitMeasTarget.ChannelA;
				}
				if (flag2)
				{
					result |= Scope.PrmJitMeasTarget.ChannelB;
				}
				if (flag3)
				{
					result |= Scope.PrmJitMeasTarget.ChannelC;
				}
				if (flag4)
				{
					result |= Scope.PrmJitMeasTarget.ChannelD;
				}
				return result;
			}
		}

		/// <summary>
		/// The target is compared for exact equality, so only a single-channel flag maps to B, C or
		/// D. None, Differential, ChannelA and any combination of flags all give channel A.
		/// </summary>
		public Scope.Channel AdvancedJitterMeasureChannel
		{
			get
			{
				if (AdvancedJitterMeasureTarget == Scope.PrmJitMeasTarget.ChannelD)
				{
					return Scope.Channel.D;
				}
				if (AdvancedJitterMeasureTarget == Scope.PrmJitMeasTarget.ChannelC)
				{
					return Scope.Channel.C;
				}
				if (AdvancedJitterMeasureTarget == Scope.PrmJitMeasTarget.ChannelB)
				{
					return Scope.Channel.B;
				}
				return Scope.Channel.A;
			}
		}

		/// <summary>
		/// Resets every jitter working value and allocates fresh buffers. It replaces the arrays
		/// rather than clearing them, so a holder of an old array reference keeps the old contents.
		/// The large buffers hold 32768 entries, the PDF buffers 1000, the edge tables 64 and the
		/// small arrays 4. Counters start at 0, except psAverageTimes and psCalcKind, which start
		/// at 1. JitterCalcEnable and JitterCalcEnd are cleared, and AdvancedJitterMeasureTarget
		/// goes back to None.
		/// </summary>
		public void InitJitterParam()
		{
			psSlope = new double[32768];
			psDdj = new double[32768];
			psBitPattern = new int[32768];
			// This is a jagged array: new double[4][] creates only the outer array, so the loop
			// must allocate each of the four 32768-entry rows before they can be used.
			psTieFFT = new double[4][];
			for (int i = 0; i < 4; i++)
			{
				psTieFFT[i] = new double[32768];
			}
			psDdjNum = new double[32768];
			PatternSearchPJCalcFlag = false;
			psPatternTrackingEnable = false;
			psStoppedMeasurementInfo = Scope.StoppedInfo.Normal;
			psPhaseOffsetTime = 0L;
			psPhaseFineOffsetTime = 0L;
			psAccumulateBitPatternTimes = 0L;
			psAverageTimes = 1L;
			psAverageLoopTimes = 0L;
			psPhaseDeviation = new double[25];
			psPhaseFineDeviation = new double[20];
			psCalcPJStatus = false;
			psCalcPJSetting = false;
			psScopeCalcDiffEnable = false;
			psAccumulateSample = 0L;
			psAccumulateLoopTime = 0L;
			psMestimes = 0L;
			psMeswaveforms = 0L;
			psLoopTime = 0L;
			psBitIndex = 0L;
			psTjRisemessamples = 0L;
			psTjFallmessamples = 0L;
			psRjpjmessamples = 0L;
			psRjpjRisemessamples = 0L;
			psRjpjFallmessamples = 0L;
			psDdjmessamples = 0L;
			psDdjRisemessamples = 0L;
			psDdjFallmessamples = 0L;
			psMespattern = 0L;
			psRjpjCount = 0L;
			psRjpjRiseCount = 0L;
			psRjpjFallCount = 0L;
			psSamplingDataAverage = 0.0;
			psSamplingDataAverageCount = 0L;
			psSamplingDataStdDev = 0.0;
			psSamplingDataStdDevCount = 0L;
			psTjmessamples = new long[4];
			psTotalSamples = new long[4];
			psTieoffset = new double[4];
			psThreshold = new double[4];
			psPthreshold = new double[4];
			psNthreshold = new double[4];
			psPlimit = new double[4];
			psNlimit = new double[4];
			psRotaryIndex = new long[4];
			psTd = new double[4];
			psNumTransition = new long[4];
			psNumNonTransition = new long[4];
			psWrongCount = new long[4];
			psDjl = new double[4];
			psDjr = new double[4];
			psTjmax = new double[4];
			psTjmin = new double[4];
			psTjAccumMax = new double[4];
			psTjAccumMin = new double[4];
			psDDPWS = new double[4];
			psNumDDPWS = new long[4];
			// The minimum trackers start at 9999 instead of 0, so that any lower measured value
			// passes a smaller-than test against the seed.
			for (int j = 0; j < 4; j++)
			{
				psTjmin[j] = 9999.0;
				psTjAccumMin[j] = 9999.0;
			}
			psDataperiod = 0.0;
			psPJFrequency = 0.0;
			psCoherentPatternlen = 0.0;
			psPJFrequencyPeakIndex = -1L;
			psTimeOffset = 0.0;
			psStartTime = 0uL;
			psElapseTime = 0uL;
			psRotaryIndexPS = new long[3];
			psAccumulateSampleData = new double[32768];
			psDdj = new double[32768];
			psAccumulateBitPattern = new long[32768];
			psJitterSpectrum = new double[32768];
			psJitterRiseSpectrum = new double[32768];
			psJitterFallSpectrum = new double[32768];
			psPJMeasureFrequency = new double[6];
			psPJSamplingRate = new double[6];
			psTiePdf = new long[1000];
			psTieRisePdf = new long[1000];
			psTieFallPdf = new long[1000];
			psRjpjPdf = new long[1000];
			psRjpjRisePdf = new long[1000];
			psRjpjFallPdf = new long[1000];
			psDdjPdf = new double[1000];
			psDdjRisePdf = new double[1000];
			psDdjFallPdf = new double[1000];
			psRjpjCalcPdf = new long[1000];
			psRjpjRiseCalcPdf = new long[1000];
			psRjpjFallCalcPdf = new long[1000];
			psSkew = new double[4];
			psRiseYValue = new double[64];
			psFallYValue = new double[64];
			psXValue = new double[64];
			psRiseSlope = new double[64];
			psFallSlope = new double[64];
			psRiseRefTiming = 0.0;
			psFallRefTiming = 0.0;
			psEdgeCreateFinsh = false;
			psOffsetAdjustTime = 0L;
			// Each slot gets its own CalcSampleData object with DataIndex -1, outside any valid
			// index, rather than sharing one instance.
			psCalcSampleData = new CalcSampleData[4];
			for (int k = 0; k < 4; k++)
			{
				psCalcSampleData[k] = new CalcSampleData();
				psCalcSampleData[k].DataIndex = -1L;
			}
			psVone = 0.0;
			psVzero = 0.0;
			psCrossing = 0.0;
			psRiseTime = 0.0;
			psFallTime = 0.0;
			psCalcKind = 1;
			JitterCalcEnable = false;
			JitterCalcEnd = false;
			AdvancedJitterMeasureTarget = Scope.PrmJitMeasTarget.None;
		}

		/// <summary>
		/// On equal inputs both min and max return y, which is the same value as x, so ties have no
		/// effect on the result.
		/// </summary>
		public static int min(int x, int y)
		{
			if (x >= y)
			{
				return y;
			}
			return x;
		}

		public static int max(int x, int y)
		{
			if (x <= y)
			{
				return y;
			}
			return x;
		}

		/// <summary>
		/// ホストのフォルダ (SysFile\, UserData\, Log\) を取得する
		/// </summary>
		static ScopeData()
		{
			// Each call asks the native layer for a path by type number and keeps the text up to
			// and including the folder marker. All three paths therefore end with a backslash, so
			// the file paths derived below can append a file name directly.
			SystemFilePath = GetTargetFolder(1, @"SysFile\");
			UserDataPath = GetTargetFolder(2, @"UserData\");
			LogPath = GetTargetFolder(3, @"Log\");
		}

		/// <summary>
		/// The StringBuilder gives the native call a buffer with a capacity of 1025 characters. The
		/// returned text is cut right after the first occurrence of folder; for example,
		/// X\UserData\Sub\ with the folder UserData\ gives X\UserData\. If the marker is absent,
		/// IndexOf returns -1, and Substring then keeps only the first folder.Length - 1
		/// characters.
		/// </summary>
		private static string GetTargetFolder(uint type, string folder)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(1025);
			AppMngWrapper.AmIfGetTargetPass(sb, type);
			return sb.ToString().Substring(0, sb.ToString().IndexOf(folder) + folder.Length);
		}

		public static string UserDataPath { get; set; }

		public static string LogPath { get; set; }

		public static string SystemFilePath { get; set; }

		public static string SystemFileDocumentPath { get; set; }

		public static string MaskPath { get; set; }

		public static string CTLEPath { get; set; }

		public static string DeEmbeddingPath { get; set; }

		public static string BinOpenSourcePath => System.Windows.Forms.Application.StartupPath + "\\OpenSource\\";

		public static string UserDeskTopPath => Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";

		/// <summary>
		/// Built on LogPath and SystemFilePath, which the static constructor fills with a trailing
		/// backslash, so plain concatenation yields the full file path.
		/// </summary>
		public static string ExceptionLogFilePath => LogPath + "Exception.log";

		public static string DoEventsLogFilePath => LogPath + "DoEvents.log";

		public static string OECorrectionFilePath => SystemFilePath + "correction.xml";

		public static string WavelengthCorrectionFilePath => SystemFilePath + "WavelengthCorrection.xml";

		public static string NoiseCoefficientFilePath => SystemFilePath + "Coefficients.xml";

		public static string FilterCorrectionFilePath => SystemFilePath + "FilterCorrection.xml";

		public static string FilterDefineFilePath => SystemFilePath + "FilterDefine.xml";

		public static string FilterDefinePresetFilePath => SystemFilePath + "FilterDefinePreset.xml";

		public static string DelayCorrectionFilePath => SystemFilePath + "DelayCorrection.txt";

		public ScopeBoardInterface Firmware { get; set; }

		public ExternalCRUBoardInterface ExternalCRUFirmware { get; set; }

		public ScopeStatusRegisterData ScopeStatusRegister { get; private set; }

		public SamplingRate SamplingRate { get; private set; }

		public StateString WaitStateString { get; private set; }

		/// <summary>
		/// Holds three entries in DeEmbeddingNumber order, and the indexer reads them as
		/// DeEmbeddingDataList[(int)number].
		/// </summary>
		private List<DeEmbeddingData> DeEmbeddingDataList { get; set; }

		public bool SystemConfigrationFatalCheck { get; set; }

		public bool PAM4Installed { get; set; }

		public bool JitterInstalled { get; set; }

		public static double RemoveRatio_EstimateTotalNoise { get; set; }

		public bool PreRelease { get; set; }

		public bool UseOldP0_P3 { get; set; }

		public bool SignalProcessingInstalled { get; set; }

		public bool SWDM4Installed { get; set; }

		public bool Scope60GHzInstalled { get; set; }

		public bool FastSamplingInstalled { get; set; }

		public bool Scope60GHzPAM4Installed { get; set; }

		/// <summary>
		/// True when the PAM4, signal-processing or 60 GHz PAM4 option is installed.
		/// IsAnyEqualizerOptionInstalled below applies exactly the same test.
		/// </summary>
		public bool IsAnyPatternCaptureOptionInstalled
		{
			get
			{
				if (!PAM4Installed && !SignalProcessingInstalled)
				{
					return Scope60GHzPAM4Installed;
				}
				return true;
			}
		}

		public bool IsAnyEqualizerOptionInstalled
		{
			get
			{
				if (!PAM4Installed && !SignalProcessingInstalled)
				{
					return Scope60GHzPAM4Installed;
				}
				return true;
			}
		}

		public bool QuadChannelEnabled { get; set; }

		/// <summary>
		/// A single-channel configuration is recognised only by channel A being absent. Initialize
		/// then makes channel B active and forces the Single display type.
		/// </summary>
		public bool SingleChannelEnabled => !this[Scope.Channel.A].Exist;

		public Scope.RunningStateFlags[] RunningState { get; set; }

		public Scope.MeasurementStateRequest MeasurementStateRequest { get; set; }

		public bool IsValidAnySMFVCSELCorrectionValue { get; set; }

		public bool IsValidUG195CorrectionValue { get; set; }

		public bool IsValidUG198CorrectionValue { get; set; }

		/// <summary>
		/// Tests Enabled on every channel in ChannelArray without checking Exist, and stops at the
		/// first enabled one.
		/// </summary>
		public bool AnyInputsEnabled
		{
			get
			{
				Array channelArray = Scope.ChannelArray;
				for (int i = 0; i < channelArray.Length; i++)
				{
					if (this[(Scope.Channel)channelArray.GetValue(i)].Enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Only an existing optical channel makes this false, so with no channel present the result
		/// is true.
		/// </summary>
		public bool AllChannelElectrical
		{
			get
			{
				Array channelArray = Scope.ChannelArray;
				for (int i = 0; i < channelArray.Length; i++)
				{
					Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
					if (this[channel].Exist && this[channel].IsOptical)
					{
						return false;
					}
				}
				return true;
			}
		}

		public Scope.SamplingMode SamplingMode
		{
			get
			{
				return (Scope.SamplingMode)GetParameter(ScopeParameterID.SamplingMode).GetValue();
			}
			// The order matters. The table and firmware get the mode first. The UI mode copy is
			// updated only while pattern search is off, because pattern search pins the UI mode.
			// The two list refreshes run last, because both read SamplingMode, and the filter
			// refresh also reads IsFastCoherentEyeMode, which depends on it.
			set
			{
				GetParameter(ScopeParameterID.SamplingMode).SetValue((int)value);
				Firmware.SampleType = value;
				if (!PatternSearchEnable)
				{
					GetParameter(ScopeParameterID.SamplingModeUI).SetValue((int)value);
				}
				UpdateParameterNumberOfSample();
				UpdateParameterFilter();
			}
		}

		public Scope.SamplingModeUI SamplingModeUI => (Scope.SamplingModeUI)GetParameter(ScopeParameterID.SamplingModeUI).GetValue();

		public int NumberOfSamples
		{
			get
			{
				return GetParameter(ScopeParameterID.NumberOfSamples).GetValue();
			}
			// In eye modes the firmware limit is fixed at 8191, whatever value is stored. In other
			// modes the firmware limit follows the stored value; for example, storing 2048 sets a
			// firmware maximum of 2048.
			set
			{
				GetParameter(ScopeParameterID.NumberOfSamples).SetValue(value);
				if (!SamplingMode.IsEyeMode())
				{
					MaxNumberOfSamples = value;
				}
				else
				{
					MaxNumberOfSamples = 8191;
				}
			}
		}

		public int SamplesPerUI
		{
			get
			{
				return GetParameter(ScopeParameterID.SamplesPerUI).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.SamplesPerUI).SetValue(value);
			}
		}

		public bool FastSamplingMode { get; set; }

		public bool FastSamplingModeEnabled => FastSamplingMode && SamplingMode.IsEyeMode();

		/// <summary>
		/// Reads and writes the firmware's maximum sample count. The setter narrows the value to
		/// ushort, so it must fit 0 to 65535.
		/// </summary>
		public int MaxNumberOfSamples
		{
			get
			{
				if (SamplingMode.IsEyeMode())
				{
					return Firmware.MaximumNumberOfSamples;
				}
				if (Firmware.MaximumNumberOfSamples != 1350)
				{
					return Firmware.MaximumNumberOfSamples;
				}
				return 1350;
			}
			set
			{
				if (SamplingMode.IsEyeMode())
				{
					Firmware.MaximumNumberOfSamples = (ushort)value;
				}
				else
				{
					Firmware.MaximumNumberOfSamples = ((value == 1350) ? ((ushort)1350) : ((ushort)value));
				}
			}
		}

		public Scope.SamplingRateType SamplingRateType => (Scope.SamplingRateType)GetParameter(ScopeParameterID.SamplingRateType).GetValue();

		public int DisplayNumberOfSamples { get; set; }

		public bool WaveformColorInverted
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.WaveformColorInverted).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.WaveformColorInverted).SetValue(Convert.ToInt32(value));
			}
		}

		public bool WaveformOnly
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.WaveformOnly).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.WaveformOnly).SetValue(Convert.ToInt32(value));
			}
		}

		public bool DisplayInformation
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.DisplayInformation).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.DisplayInformation).SetValue(Convert.ToInt32(value));
			}
		}

		public bool ValidOverloadWarning
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.OverloadWarning).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.OverloadWarning).SetValue(Convert.ToInt32(value));
			}
		}

		public bool ValidQuestionableEyeWarning
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.QuestionableEyeWarning).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.QuestionableEyeWarning).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.WaveformColorType WaveFormColorType
		{
			get
			{
				return (Scope.WaveformColorType)GetParameter(ScopeParameterID.WaveformColorType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.WaveformColorType).SetValue((int)value);
			}
		}

		public Scope.MaskColorType MaskColorSelect
		{
			get
			{
				return (Scope.MaskColorType)GetParameter(ScopeParameterID.MaskColorSelect).GetValue();
			}
			// Also sets MaskColorArgb: Gray selects the gray colour, and every other value,
			// including 0, selects purple.
			set
			{
				GetParameter(ScopeParameterID.MaskColorSelect).SetValue((int)value);
				if ((int)value != 0 && value == Scope.MaskColorType.Gray)
				{
					MaskColorArgb = Scope.MaskColorRGBGray;
				}
				else
				{
					MaskColorArgb = Scope.MaskColorRGBPurple;
				}
			}
		}

		public int MaskColorArgb { get; set; }

		public int TempUserLabelRectX
		{
			get
			{
				return GetParameter(ScopeParameterID.TempUserLabelRectX).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TempUserLabelRectX).SetValue(value);
			}
		}

		public int TempUserLabelRectY
		{
			get
			{
				return GetParameter(ScopeParameterID.TempUserLabelRectY).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TempUserLabelRectY).SetValue(value);
			}
		}

		public Scope.Channels ReferenceChannel
		{
			get
			{
				return (Scope.Channels)GetParameter(ScopeParameterID.ReferenceChannel).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ReferenceChannel).SetValue((int)value);
			}
		}

		public int CaptureDataSamplesPerUI
		{
			get
			{
				return GetParameter(ScopeParameterID.CaptureDataSamplesPerUI).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CaptureDataSamplesPerUI).SetValue(value);
			}
		}

		public Scope.TestPattern TestPattern
		{
			get
			{
				return (Scope.TestPattern)GetParameter(ScopeParameterID.TestPattern).GetValue();
			}
			// The filter list refresh runs after the firmware write, because
			// IsFastCoherentEyeMode, which the refresh reads, depends on TestPattern.
			set
			{
				GetParameter(ScopeParameterID.TestPattern).SetValue((int)value);
				Firmware.PatternLengthType = value;
				UpdateParameterFilter();
			}
		}

		public int PatternLength
		{
			get
			{
				return GetParameter(ScopeParameterID.PatternLength).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.PatternLength).SetValue(value);
				// The value is also sent to the firmware as the input pattern length, so table and
				// device stay in step.
				Firmware.InputPatternLength = (uint)value;
			}
		}

		public int PatternMultiply { get; set; }

		public int AntiAliasingMultiply { get; set; }

		public static bool UseSameOptimizedThreadhold { get; set; }

		public static AnalogFilterPairTypeVer AnalogFilterPairType { get; set; }

		public bool AmplitudeTimeDisplayResult
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AmplitudeTimeDisplayResult).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AmplitudeTimeDisplayResult).SetValue(Convert.ToInt32(value));
			}
		}

		public bool HistogramDisplayResult
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.HistogramDisplayResult).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramDisplayResult).SetValue(Convert.ToInt32(value));
			}
		}

		public bool MarkerDisplayResult { get; set; }

		/// <summary>
		/// True as soon as two channels have mask test enabled. The count runs over ChannelArray
		/// without checking Exist, and one channel or none gives false.
		/// </summary>
		public bool MaskTestAllEnabled
		{
			get
			{
				int num = 0;
				Array channelArray = Scope.ChannelArray;
				for (int i = 0; i < channelArray.Length; i++)
				{
					if (this[(Scope.Channel)channelArray.GetValue(i)].MaskTestEnabled)
					{
						num++;
						if (num >= 2)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public Scope.MeasurementType CurrentResultType
		{
			get
			{
				return (Scope.MeasurementType)GetParameter(ScopeParameterID.CurrentResultType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CurrentResultType).SetValue((int)value);
			}
		}

		public Scope.MeasurementType LastResultType { get; set; }

		/// <summary>
		/// The mask, histogram and amplitude/time channels all follow the single InnerActiveChannel
		/// setting; no view keeps a channel of its own.
		/// </summary>
		public Scope.Channel InnerMaskChannel => InnerActiveChannel;

		public Scope.Channel InnerHistogramChannel => InnerActiveChannel;

		public Scope.Channel InnerActiveChannel
		{
			get
			{
				return (Scope.Channel)GetParameter(ScopeParameterID.InnerActiveChannel).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.InnerActiveChannel).SetValue((int)value);
			}
		}

		public Scope.Channel InnerAmplitudeTimeChannel => InnerActiveChannel;

		public Scope.MeasurementType MeasurementType => CurrentResultType;

		public Scope.AmplitudeTimeResultColumn AmplitudeTimeResultColumn
		{
			get
			{
				return (Scope.AmplitudeTimeResultColumn)GetParameter(ScopeParameterID.AmplitudeTimeResultColumn).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.AmplitudeTimeResultColumn).SetValue(Convert.ToInt32(value));
			}
		}

		public double PictBoxZoomValue { get; set; }

		public Scope.ResultAreaSizeType ResultAreaSizeSelect
		{
			get
			{
				return (Scope.ResultAreaSizeType)GetParameter(ScopeParameterID.ResultAreaSizeSelect).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ResultAreaSizeSelect).SetValue((int)value);
			}
		}

		public Scope.ScreenSizeType ScreenSizeSelect
		{
			get
			{
				return (Scope.ScreenSizeType)GetParameter(ScopeParameterID.ScreenSizeSelect).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ScreenSizeSelect).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.DisplayType DisplayType
		{
			get
			{
				return (Scope.DisplayType)GetParameter(ScopeParameterID.DisplayType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.DisplayType).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.TwiddleParameters TwiddlePopupSelect
		{
			get
			{
				return (Scope.TwiddleParameters)GetParameter(ScopeParameterID.TwiddlePopupSelect).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TwiddlePopupSelect).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.CurrentPictureBoxType CurrentPictureBoxSelect
		{
			get
			{
				return (Scope.CurrentPictureBoxType)GetParameter(ScopeParameterID.CurrentPictureBoxSelect).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CurrentPictureBoxSelect).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.Filter[] OECalibrationAnalogFilter { get; private set; }

		public Scope.Filter[] OECalibrationNotUsedFilter { get; private set; }

		public static Scope.Filter[] OECalibrationFilter { get; private set; }

		/// <summary>
		/// Must run after SetAmplitudeCalibrationFilter, because it keeps only candidates present
		/// in AmplitudeCalibrationFilter. Before that call the array is null, and
		/// Enumerable.Contains throws. The combined list holds the kept first-group filters, then
		/// the kept second-group ones, each in candidate order. For example, on a 60 GHz scope it
		/// yields NoFilter, Analog_Variable_40G, Analog_Variable_60G, Electrical60G and
		/// Reference60G.
		/// </summary>
		public void SetOECalibrationFilter()
		{
			List<Scope.Filter> obj = new List<Scope.Filter>
			{
				Scope.Filter.NoFilter,
				Scope.Filter.Ethernet100GbE4,
				Scope.Filter.Ethernet100GbE4FEC,
				Scope.Filter.OTNOTU4,
				Scope.Filter.FC32G,
				Scope.Filter.Analog_Variable_40G,
				Scope.Filter.Analog_Variable_60G
			};
			List<Scope.Filter> list = new List<Scope.Filter>
			{
				Scope.Filter.Electrical40G,
				Scope.Filter.Reference20G,
				Scope.Filter.Electrical60G,
				Scope.Filter.Reference60G
			};
			List<Scope.Filter> list2 = new List<Scope.Filter>();
			List<Scope.Filter> list3 = new List<Scope.Filter>();
			List<Scope.Filter> list4 = new List<Scope.Filter>();
			foreach (Scope.Filter filter in obj)
			{
				if (AmplitudeCalibrationFilter.Contains(filter))
				{
					list2.Add(filter);
					list3.Add(filter);
				}
			}
			foreach (Scope.Filter filter2 in list)
			{
				if (AmplitudeCalibrationFilter.Contains(filter2))
				{
					list2.Add(filter2);
					list4.Add(filter2);
				}
			}
			// OECalibrationFilter is static, while the analog and not-used lists belong to this
			// instance, so every ScopeData sees the last combined list built by any of them.
			OECalibrationFilter = list2.ToArray();
			OECalibrationAnalogFilter = list3.ToArray();
			OECalibrationNotUsedFilter = list4.ToArray();
		}

		public static Scope.Filter[] AmplitudeCalibrationFilter { get; private set; }

		/// <summary>
		/// Builds a fixed list that depends on the scope type: nine filters on a 60 GHz scope,
		/// seven otherwise. The list is stored in a static array shared by all instances, and
		/// SetOECalibrationFilter reads it.
		/// </summary>
		public void SetAmplitudeCalibrationFilter()
		{
			List<Scope.Filter> obj = new List<Scope.Filter>();
			if (ScopeOptionManager.Instance.Is60GHzScope)
			{
				obj.Add(Scope.Filter.NoFilter);
				obj.Add(Scope.Filter.Analog_Variable_40G);
				obj.Add(Scope.Filter.Analog_Variable_42G);
				obj.Add(Scope.Filter.Analog_Variable_45G);
				obj.Add(Scope.Filter.Analog_Variable_50G);
				obj.Add(Scope.Filter.Analog_Variable_55G);
				obj.Add(Scope.Filter.Analog_Variable_60G);
				obj.Add(Scope.Filter.Electrical60G);
				obj.Add(Scope.Filter.Reference60G);
			}
			else
			{
				obj.Add(Scope.Filter.NoFilter);
				obj.Add(Scope.Filter.Ethernet100GbE4);
				obj.Add(Scope.Filter.Ethernet100GbE4FEC);
				obj.Add(Scope.Filter.OTNOTU4);
				obj.Add(Scope.Filter.FC32G);
				obj.Add(Scope.Filter.Electrical40G);
				obj.Add(Scope.Filter.Reference20G);
			}
			AmplitudeCalibrationFilter = obj.ToArray();
		}

		public static ushort[] CorrectionSamplingRateTypeValue { get; private set; }

		/// <summary>
		/// Three sampling rate values with the fast sampling option installed, otherwise only 150.
		/// The array is static and shared.
		/// </summary>
		public void SetCorrectionSamplingRateValue()
		{
			List<ushort> obj = new List<ushort>();
			if (ScopeOptionManager.Instance.IsSettingFastSampling)
			{
				obj.Add(150);
				obj.Add(300);
				obj.Add(600);
			}
			else
			{
				obj.Add(150);
			}
			CorrectionSamplingRateTypeValue = obj.ToArray();
		}

		public double CalibrationTemperature { get; set; }

		public double CalibrationTemperature_600kHz { get; set; }

		public double CurrentTemperature { get; set; }

		/// <summary>
		/// Returns how far the current temperature is from the calibration temperature. A 60 GHz
		/// scope has a second calibration temperature, and the larger distance wins. For example,
		/// calibrations at 25.0 and 27.0 with a current temperature of 24.0 give distances of 1.0
		/// and 3.0, so 3.0 is returned.
		/// </summary>
		public double CalibrationTemperatureAbs()
		{
			double num = Math.Abs(CalibrationTemperature - CurrentTemperature);
			if (ScopeOptionManager.Instance.Is60GHzScope)
			{
				double num2 = Math.Abs(CalibrationTemperature_600kHz - CurrentTemperature);
				if (num2 > num)
				{
					return num2;
				}
				return num;
			}
			return num;
		}

		public double CalibrationDate_150kHz { get; set; }

		public double CalibrationDate_6000kHz { get; set; }

		/// <summary>
		/// Only a 60 GHz scope carries two calibration dates, and any difference between them,
		/// compared as exact doubles, counts as a mismatch. Other scopes always report no mismatch.
		/// </summary>
		public bool CalibrationDateMismatch()
		{
			if (ScopeOptionManager.Instance.Is60GHzScope)
			{
				return CalibrationDate_150kHz != CalibrationDate_6000kHz;
			}
			return false;
		}

		public string CalibrationDate { get; set; }

		public bool CalibrationVersionChanged { get; set; }

		public bool ScaleOffsetTrackingEnabled { get; set; }

		/// <summary>
		/// These four properties give the range every existing channel accepts: the highest of the
		/// lower limits and the lowest of the upper limits. With no existing channel the sequence
		/// is empty, and Max or Min throws InvalidOperationException.
		/// </summary>
		public double MaxLowerLimitScale => Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].ScaleMin)
			.Max();

		public double MinUpperLimitScale => Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].ScaleMax)
			.Min();

		public double MinUpperLimitUIScale => Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].UIScaleMax)
			.Min();

		public double MaxLowerLimitUIScale => Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].UIScaleMin)
			.Max();

		/// <summary>
		/// Takes the highest per-channel offset minimum and cuts it to a multiple of
		/// MaxOffsetIncrement by subtracting the remainder. A C# remainder keeps the sign of the
		/// dividend, so both signs move toward zero: with a step of 100, 1050 becomes 1000 and
		/// -1050 becomes -1000.
		/// </summary>
		public int MaxLowerLimitOffset
		{
			get
			{
				int num = Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].ScaleOffsetMin)
					.Max();
				int num2 = (int)(num % (long)MaxOffsetIncrement);
				if (num2 != 0)
				{
					num -= num2;
				}
				return num;
			}
		}

		/// <summary>
		/// Applies the same toward-zero alignment as MaxLowerLimitOffset to the lowest per-channel
		/// offset maximum.
		/// </summary>
		public int MinUpperLimitOffset
		{
			get
			{
				int num = Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].ScaleOffsetMax)
					.Min();
				int num2 = (int)(num % (long)MaxOffsetIncrement);
				if (num2 != 0)
				{
					num -= num2;
				}
				return num;
			}
		}

		/// <summary>
		/// The largest offset step among existing channels; the offset helpers align their results
		/// to multiples of it.
		/// </summary>
		public uint MaxOffsetIncrement => Scope.ChannelArray.Where((Scope.Channel ch) => this[ch].Exist).Select((Scope.Channel ch) => this[ch].ScaleOffsetIncrement)
			.Max();

		/// <summary>
		/// Clamps a raw scale to the range every existing channel accepts, after converting the
		/// shared UI limits with ScopeCalculator.ConvertFromUIScale. The upper bound is tested
		/// first, so a value above it is never checked against the lower bound.
		/// </summary>
		public uint RestrictScaleInTracking(uint scale)
		{
			uint num = scale;
			uint num2 = ScopeCalculator.ConvertFromUIScale(MinUpperLimitUIScale);
			uint num3 = ScopeCalculator.ConvertFromUIScale(MaxLowerLimitUIScale);
			if (num > num2)
			{
				num = num2;
			}
			else if (num < num3)
			{
				num = num3;
			}
			return num;
		}

		/// <summary>
		/// Clamps the offset to the shared range, then aligns it toward zero to a multiple of
		/// MaxOffsetIncrement. For example, with a range of -1000 to 1000 and a step of 100, 1234
		/// clamps to 1000 and stays there, while 555 is inside the range and becomes 500.
		/// </summary>
		public int RestrictOffsetInTracking(int offset)
		{
			int num = offset;
			int minUpperLimitOffset = MinUpperLimitOffset;
			int maxLowerLimitOffset = MaxLowerLimitOffset;
			if (num > minUpperLimitOffset)
			{
				num = minUpperLimitOffset;
			}
			else if (num < maxLowerLimitOffset)
			{
				num = maxLowerLimitOffset;
			}
			int num2 = (int)(num % (long)MaxOffsetIncrement);
			if (num2 != 0)
			{
				num -= num2;
			}
			return num;
		}

		/// <summary>
		/// False when the shared scale range is empty, that is, when some channel's lower limit
		/// exceeds another channel's upper limit.
		/// </summary>
		public bool IsValidScaleOffsetTracking => MaxLowerLimitScale <= MinUpperLimitScale;

		public Scope.TimeUnit TimeUnit
		{
			get
			{
				return (Scope.TimeUnit)GetParameter(ScopeParameterID.TimeUnit).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TimeUnit).SetValue(Convert.ToInt32(value));
			}
		}

		private ushort InnerBitScale { get; set; }

		/// <summary>
		/// The stored value always keeps what was set. In fast sampling eye mode, however, the
		/// firmware is given 1 bit instead. The pixel helpers below divide by BitScale, so a value
		/// of 0 gives infinite pixel scales.
		/// </summary>
		public ushort BitScale
		{
			get
			{
				return InnerBitScale;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				InnerBitScale = value;
				if (FastSamplingModeEnabled)
				{
					Firmware.NumberOfBits = 1;
				}
				else
				{
					Firmware.NumberOfBits = value;
				}
			}
		}

		/// <summary>
		/// Only the Pulse UI mode has a bit offset; in other modes the getter returns 0 and the
		/// setter does nothing. The firmware keeps whole bits plus a fraction in 1/256 steps.
		/// Reading whole 3 with fraction 128 gives 3.5, and (int)(350 + 0.5) / 100 keeps two
		/// decimals, giving 3.5. Writing 3.5 rounds it to three decimals, stores 3 as the whole
		/// part and (byte)(0.5 * 256 + 0.5) = 128 as the fraction.
		/// </summary>
		public double BitOffset
		{
			get
			{
				if (SamplingModeUI == Scope.SamplingModeUI.Pulse)
				{
					return (double)(int)((Firmware.BitOffsetWhole + (double)(int)Firmware.BitOffsetFractional / 256.0) * 100.0 + 0.5) / 100.0;
				}
				return 0.0;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (SamplingModeUI == Scope.SamplingModeUI.Pulse)
				{
					double num = Math.Round(value, 3);
					Firmware.BitOffsetWhole = (uint)num;
					num -= (uint)num;
					num *= 256.0;
					num += 0.5;
					Firmware.BitOffsetFractional = (byte)num;
				}
			}
		}

		/// <summary>
		/// The same conversion as BitOffset without the Pulse check, so it reads and writes the
		/// firmware offset in any mode.
		/// </summary>
		public double FirmwareBitOffset
		{
			get
			{
				return (double)(int)((Firmware.BitOffsetWhole + (double)(int)Firmware.BitOffsetFractional / 256.0) * 100.0 + 0.5) / 100.0;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				double num = Math.Round(value, 3);
				Firmware.BitOffsetWhole = (uint)num;
				num -= (uint)num;
				num *= 256.0;
				num += 0.5;
				Firmware.BitOffsetFractional = (byte)num;
			}
		}

		public double FirmwareBitOffsetToPS => ConvertToPS(FirmwareBitOffset);

		/// <summary>
		/// The denominator is ClockFrequency * 10 * multiplier. The ClockRate setter stores its
		/// value times 100 in ClockFrequency, so this equals ClockRate * 1000 * multiplier. For
		/// example, a ClockFrequency of 644531300 with multiplier 4 gives 25781252000, and 1 UI
		/// converts to about 38.79. The firmware multiplier that DivideRatio writes is used here,
		/// not the ClockFrequencyMultiplier property derived from the tracking source.
		/// </summary>
		public double ConvertToPS(double uiValue)
		{
			return uiValue * 1000000000000.0 / (Firmware.ClockFrequency * 10.0 * Firmware.ClockFrequencyMultiplier);
		}

		/// <summary>
		/// Rounds half up to a whole number through Math.Floor(x + 0.5), so 38.79 becomes 39 and
		/// 38.5 becomes 39.
		/// </summary>
		public double ConvertToPSWithRound(double uiValue)
		{
			return Math.Floor(ConvertToPS(uiValue) + 0.5);
		}

		public double ConvertToPSWithMath(double uiValue, Func<double, double> funcMath)
		{
			double arg = ConvertToPS(uiValue);
			return funcMath(arg);
		}

		/// <summary>
		/// The exact inverse of ConvertToPS, using the same firmware frequency and multiplier.
		/// </summary>
		public double ConvertToUI(double psValue)
		{
			return psValue / 1000000000000.0 * (Firmware.ClockFrequency * 10.0 * Firmware.ClockFrequencyMultiplier);
		}

		/// <summary>
		/// Keeps two decimals by adding 0.5 to the scaled value and truncating through a long cast.
		/// For positive inputs this rounds half up: 0.4567 UI becomes 45.67 + 0.5 = 46.17,
		/// truncated to 46, giving 0.46. For negative inputs the cast truncates toward zero.
		/// </summary>
		public double ConvertToUIWithRound(double psValue)
		{
			return (double)(long)(ConvertToUI(psValue) * 100.0 + 0.5) / 100.0;
		}

		public ScopeChannelData this[Scope.Channel channel] => channelData[(int)channel];

		public DeEmbeddingData this[Scope.DeEmbeddingNumber number] => DeEmbeddingDataList[(int)number];

		/// <summary>
		/// Looks up the channel from the table-backed InnerActiveChannel on every call, so the
		/// result follows each write to that parameter.
		/// </summary>
		public ScopeChannelData Active => channelData[(int)InnerActiveChannel];

		public Scope.TrackingSource DataClockTrackingSource { get; set; }

		public bool DataClockTrackingEnabled { get; set; }

		public IntPtr DataClockTrackingChannel { get; set; }

		public Scope.TrackingSource PatternLengthTrackingSource { get; set; }

		public bool PatternLengthTrackingEnabled { get; set; }

		public IntPtr PatternLengthTrackingChannel { get; set; }

		public bool DoNotSetTracking { get; set; }

		public bool ChannelMathEnabled { get; set; }

		public double ChannelMathScale { get; set; }

		public double ChannelMathOffset { get; set; }

		/// <summary>
		/// These limits scale with channel A's external attenuation gain and are truncated, not
		/// rounded, to one decimal. For example, a gain of 1.25 gives 12.5, truncated to 12, so the
		/// minimum is 1.2; the maximum is 2500 / 10 = 250.0.
		/// </summary>
		public double ChannelMathScaleMin => (int)(1.0 * (double)this[Scope.Channel.A].ExternalAttenuationGain * 10.0) / 10.0;

		public double ChannelMathScaleMax => (int)(200.0 * (double)this[Scope.Channel.A].ExternalAttenuationGain * 10.0) / 10.0;

		public double ChannelMathOffsetMax => (int)(1000.0 * (double)this[Scope.Channel.A].ExternalAttenuationGain * 10.0) / 10.0;

		public string SelfTestResult { get; set; }

		public Scope.ChannelMathCalculationType ChannelMathCalculationType { get; set; }

		/// <summary>
		/// Walks every occupied slot of the unit info and takes the first channel handle of the
		/// first module whose name contains PPGED. That handle is queried for parameter 305 into an
		/// 8-byte long. The result is -1 when no such module is found or when the query returns a
		/// nonzero status. SyncOutput and ClockSelect below repeat the same walk with other
		/// parameter IDs. Synchronized locks this instance during the walk.
		/// </summary>
		public int ClockOutput
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				int result = -1;
				IntPtr intPtr = IntPtr.Zero;
				// Marshal.PtrToStructure copies each native structure into a managed value, so the
				// walk reads a snapshot of the unit information.
				IntPtr ptr = AppMngWrapper.AmIfGetUnitInfo(Module);
				AppMngWrapper.AEUNITINFO structure = default(AppMngWrapper.AEUNITINFO);
				structure = (AppMngWrapper.AEUNITINFO)Marshal.PtrToStructure(ptr, ((object)structure).GetType());
				for (int i = 0; i < structure.AESLOTINFOSlotInfo.Length; i++)
				{
					if (structure.AESLOTINFOSlotInfo[i] != IntPtr.Zero)
					{
						AppMngWrapper.AESLOTINFO structure2 = default(AppMngWrapper.AESLOTINFO);
						structure2 = (AppMngWrapper.AESLOTINFO)Marshal.PtrToStructure(structure.AESLOTINFOSlotInfo[i], ((object)structure2).GetType());
						AppMngWrapper.AEMODULEINFO structure3 = default(AppMngWrapper.AEMODULEINFO);
						structure3 = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(structure2.AEMODULEINFOModuleInfo, ((object)structure3).GetType());
						if (new string(structure3.szModuleName).Contains("PPGED"))
						{
							AppMngWrapper.AECHANNELINFO structure4 = default(AppMngWrapper.AECHANNELINFO);
							structure4 = (AppMngWrapper.AECHANNELINFO)Marshal.PtrToStructure(structure2.AECHANNELINFOChannelInfo[0], ((object)structure4).GetType());
							intPtr = structure4.hChannel;
							break;
						}
					}
				}
				if (intPtr != IntPtr.Zero)
				{
					long value = 0L;
					uint size = 8u;
					uint paramId = 305u;
					if (AppMngWrapper.AmIfGetModuleParameterValue(intPtr, paramId, 0u, ref value, ref size) == 0)
					{
						result = (int)value;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Performs the same module lookup as ClockOutput but queries parameter 301. It returns -1
		/// when no PPGED module is found or when the query fails.
		/// </summary>
		public int SyncOutput
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				int result = -1;
				IntPtr intPtr = IntPtr.Zero;
				IntPtr ptr = AppMngWrapper.AmIfGetUnitInfo(Module);
				AppMngWrapper.AEUNITINFO structure = default(AppMngWrapper.AEUNITINFO);
				structure = (AppMngWrapper.AEUNITINFO)Marshal.PtrToStructure(ptr, ((object)structure).GetType());
				for (int i = 0; i < structure.AESLOTINFOSlotInfo.Length; i++)
				{
					if (structure.AESLOTINFOSlotInfo[i] != IntPtr.Zero)
					{
						AppMngWrapper.AESLOTINFO structure2 = default(AppMngWrapper.AESLOTINFO);
						structure2 = (AppMngWrapper.AESLOTINFO)Marshal.PtrToStructure(structure.AESLOTINFOSlotInfo[i], ((object)structure2).GetType());
						AppMngWrapper.AEMODULEINFO structure3 = default(AppMngWrapper.AEMODULEINFO);
						structure3 = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(structure2.AEMODULEINFOModuleInfo, ((object)structure3).GetType());
						if (new string(structure3.szModuleName).Contains("PPGED"))
						{
							AppMngWrapper.AECHANNELINFO structure4 = default(AppMngWrapper.AECHANNELINFO);
							structure4 = (AppMngWrapper.AECHANNELINFO)Marshal.PtrToStructure(structure2.AECHANNELINFOChannelInfo[0], ((object)structure4).GetType());
							intPtr = structure4.hChannel;
							break;
						}
					}
				}
				if (intPtr != IntPtr.Zero)
				{
					long value = 0L;
					uint size = 8u;
					uint paramId = 301u;
					if (AppMngWrapper.AmIfGetModuleParameterValue(intPtr, paramId, 0u, ref value, ref size) == 0)
					{
						result = (int)value;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Performs the same module lookup as ClockOutput but queries parameter 108. It returns -1
		/// when no PPGED module is found or when the query fails.
		/// </summary>
		public int ClockSelect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				int result = -1;
				IntPtr intPtr = IntPtr.Zero;
				IntPtr ptr = AppMngWrapper.AmIfGetUnitInfo(Module);
				AppMngWrapper.AEUNITINFO structure = default(AppMngWrapper.AEUNITINFO);
				structure = (AppMngWrapper.AEUNITINFO)Marshal.PtrToStructure(ptr, ((object)structure).GetType());
				for (int i = 0; i < structure.AESLOTINFOSlotInfo.Length; i++)
				{
					if (structure.AESLOTINFOSlotInfo[i] != IntPtr.Zero)
					{
						AppMngWrapper.AESLOTINFO structure2 = default(AppMngWrapper.AESLOTINFO);
						structure2 = (AppMngWrapper.AESLOTINFO)Marshal.PtrToStructure(structure.AESLOTINFOSlotInfo[i], ((object)structure2).GetType());
						AppMngWrapper.AEMODULEINFO structure3 = default(AppMngWrapper.AEMODULEINFO);
						structure3 = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(structure2.AEMODULEINFOModuleInfo, ((object)structure3).GetType());
						if (new string(structure3.szModuleName).Contains("PPGED"))
						{
							AppMngWrapper.AECHANNELINFO structure4 = default(AppMngWrapper.AECHANNELINFO);
							structure4 = (AppMngWrapper.AECHANNELINFO)Marshal.PtrToStructure(structure2.AECHANNELINFOChannelInfo[0], ((object)structure4).GetType());
							intPtr = structure4.hChannel;
							break;
						}
					}
				}
				if (intPtr != IntPtr.Zero)
				{
					long value = 0L;
					uint size = 8u;
					uint paramId = 108u;
					if (AppMngWrapper.AmIfGetModuleParameterValue(intPtr, paramId, 0u, ref value, ref size) == 0)
					{
						result = (int)value;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Derived from the tracking source, not from the stored DivideRatio. PPG clock-out
		/// tracking maps the clock output setting to 1, 2 or 4. CRU tracking gives 2 for the 26G
		/// target, 8 when the external CRU uses a high-rate standard, and 4 otherwise. Any other
		/// source follows the sync output setting, giving 8, 16 or 40. Unknown settings, including
		/// the -1 returned when the module lookup fails, give 1.
		/// </summary>
		public ushort ClockFrequencyMultiplier
		{
			get
			{
				if (DataClockTrackingSource == Scope.TrackingSource.PPG_CLOCKOUT)
				{
					switch ((AppMngWrapper.PPGEDClockOutput2110A)ClockOutput)
					{
					case AppMngWrapper.PPGEDClockOutput2110A.DTIF_MP2110A_CLOCKOUTPUT_PPG_OFF:
						return 1;
					case AppMngWrapper.PPGEDClockOutput2110A.DTIF_MP2110A_CLOCKOUTPUT_PPG_12:
						return 2;
					case AppMngWrapper.PPGEDClockOutput2110A.DTIF_MP2110A_CLOCKOUTPUT_PPG_14:
						return 4;
					default:
						return 1;
					}
				}
				if (DataClockTrackingSource == Scope.TrackingSource.CRU)
				{
					if (TrackingTargetCRU == Scope.TrackingTargetCRU.CRU26G)
					{
						return 2;
					}
					if (IsExternalCRUHighRate())
					{
						return 8;
					}
					return 4;
				}
				switch ((AppMngWrapper.PPGEDSyncOutput2110A)SyncOutput)
				{
				case AppMngWrapper.PPGEDSyncOutput2110A.DTIF_MP2110A_SYNCOUTPUT_PPG_18:
					return 8;
				case AppMngWrapper.PPGEDSyncOutput2110A.DTIF_MP2110A_SYNCOUTPUT_PPG_116:
					return 16;
				case AppMngWrapper.PPGEDSyncOutput2110A.DTIF_MP2110A_SYNCOUTPUT_PPG_140:
					return 40;
				default:
					return 1;
				}
			}
		}

		/// <summary>
		/// Paired with AmplitudeTimeMeasurementListLock. This class never takes that lock itself,
		/// so callers coordinate access only by locking on it.
		/// </summary>
		public List<MeasurementItem> AmplitudeTimeMeasurementList { get; private set; }

		public object AmplitudeTimeMeasurementListLock { get; private set; }

		public int MeasureAreaDisplayItemNumber
		{
			get
			{
				return GetParameter(ScopeParameterID.MeasureAreaDisplayItemNumber).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.MeasureAreaDisplayItemNumber).SetValue(value);
			}
		}

		public Scope.RiseFallTime RiseFallTime
		{
			get
			{
				return (Scope.RiseFallTime)GetParameter(ScopeParameterID.RiseFallTime).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.RiseFallTime).SetValue((int)value);
			}
		}

		public bool RiseFallTimeCorrectionEnabled
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled).SetValue(Convert.ToInt32(value));
			}
		}

		public double RiseFallTimeCorrectionFactor
		{
			get
			{
				return GetParameter(ScopeParameterID.RiseFallTimeCorrectionFactor).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.RiseFallTimeCorrectionFactor).SetValueDouble(value);
			}
		}

		public double EyeBoundaryOffsetFromCrossing
		{
			get
			{
				return GetParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing).SetValueDouble(value);
			}
		}

		/// <summary>
		/// Converts a UI distance to bitmap pixels as value / BitScale * Width, truncated. For
		/// example, 0.1 UI with BitScale 2 and a width of 1000 gives 50 pixels.
		/// EyeBoundaryWidthPixels below uses the same formula.
		/// </summary>
		public int EyeBoundaryOffsetFromCrossingPixels => (int)(EyeBoundaryOffsetFromCrossing / (double)BitScale * (double)Scope.SamplingDataSize.Width);

		public double EyeBoundaryWidth
		{
			get
			{
				return GetParameter(ScopeParameterID.EyeBoundaryWidth).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.EyeBoundaryWidth).SetValueDouble(value);
			}
		}

		public int EyeBoundaryWidthPixels => (int)(EyeBoundaryWidth / (double)BitScale * (double)Scope.SamplingDataSize.Width);

		public Scope.NoiseMeasureArea NoiseMeasureArea
		{
			get
			{
				return (Scope.NoiseMeasureArea)GetParameter(ScopeParameterID.NoiseMeasureArea).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.NoiseMeasureArea).SetValue((int)value);
			}
		}

		public ItemSelectWork ItemSelector { get; set; }

		public EyeMask EyeMask { get; set; }

		public int MaskIndex { get; set; }

		public Scope.MaskMarginTestType MaskMarginTestType { get; set; }

		public Scope.MarginType MaskMarginType { get; set; }

		public long HitCount { get; set; }

		/// <summary>
		/// The mantissa times a power of ten; Initialize sets 5 and -5, which gives 5e-5.
		/// </summary>
		public double HitRatio => HitRatioMantissa * Math.Pow(10.0, HitRatioExponent);

		public double HitRatioMantissa { get; set; }

		public int HitRatioExponent { get; set; }

		public Scope.MaskAlignmentType MaskAlignmentType { get; set; }

		public bool MaskAlignMarkersEnabled { get; set; }

		public int MaskAlignmentMarkerX1Pixel { get; set; }

		public int MaskAlignmentMarkerXDeltaPixel { get; set; }

		public int MaskAlignmentMarkerY1Pixel { get; set; }

		public int MaskAlignmentMarkerYDeltaPixel { get; set; }

		/// <summary>
		/// Uses Width / BitScale pixels per UI, not the Width - 1 the histogram helpers use. The
		/// pixel position becomes a UI value plus BitOffset, rounded to two decimals. For example,
		/// pixel 250 with a width of 1000 and BitScale 2 gives 250 / 500 = 0.5 UI before the offset
		/// is added.
		/// </summary>
		public double MaskAlignmentMarkerX1
		{
			get
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				return (double)(int)(((double)MaskAlignmentMarkerX1Pixel / num + BitOffset) * 100.0 + 0.5) / 100.0;
			}
		}

		/// <summary>
		/// A delta needs no offset, so it is only scaled and left unrounded.
		/// </summary>
		public double MaskAlignmentMarkerXDelta
		{
			get
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				return (double)MaskAlignmentMarkerXDeltaPixel / num;
			}
		}

		public bool MaskAreaRestrictionEnabled { get; set; }

		public int MaskAreaRestrictionAngle { get; set; }

		public double MaskAreaRestrictionWidth { get; set; }

		public string UserDefinedMaskFile { get; set; }

		/// <summary>
		/// The Operate prefix marks zoomed picture-box coordinates: each stored pixel value is
		/// multiplied by PictBoxZoomValue and truncated to int.
		/// </summary>
		public int OperateMaskAlignmentMarkerX1Pixel => (int)((double)MaskAlignmentMarkerX1Pixel * PictBoxZoomValue);

		public int OperateMaskAlignmentMarkerXDeltaPixel => (int)((double)MaskAlignmentMarkerXDeltaPixel * PictBoxZoomValue);

		public int OperateMaskAlignmentMarkerY1Pixel => (int)((double)MaskAlignmentMarkerY1Pixel * PictBoxZoomValue);

		public int OperateMaskAlignmentMarkerYDeltaPixel => (int)((double)MaskAlignmentMarkerYDeltaPixel * PictBoxZoomValue);

		public Scope.HistogramAxis HistogramAxis { get; set; }

		/// <summary>
		/// The marker is stored in UI. The ps view converts on every read and rounds to a whole
		/// number, and a ps write converts back with two-decimal rounding, so a write followed by a
		/// read need not return the same value.
		/// </summary>
		public double HistogramX1ps
		{
			get
			{
				return ConvertToPSWithRound(HistogramX1UI);
			}
			set
			{
				HistogramX1UI = ConvertToUIWithRound(value);
			}
		}

		public double HistogramX2ps
		{
			get
			{
				return ConvertToPSWithRound(HistogramX2UI);
			}
			set
			{
				HistogramX2UI = ConvertToUIWithRound(value);
			}
		}

		public double HistogramX1UI
		{
			get
			{
				return GetParameter(ScopeParameterID.HistogramMarkerX1).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerX1).SetValueDouble(value);
			}
		}

		public double HistogramX2UI
		{
			get
			{
				return GetParameter(ScopeParameterID.HistogramMarkerX2).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerX2).SetValueDouble(value);
			}
		}

		/// <summary>
		/// The table stores the marker value times 1000; this property divides by 1000, while
		/// HistogramY1Base exposes the stored integer directly. For example, setting Y1 to 0.1
		/// stores 100.
		/// </summary>
		public double HistogramY1
		{
			get
			{
				return (double)GetParameter(ScopeParameterID.HistogramMarkerY1).GetValueDouble() / 1000.0;
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerY1).SetValueDouble(value * 1000.0);
			}
		}

		public double HistogramY2
		{
			get
			{
				return (double)GetParameter(ScopeParameterID.HistogramMarkerY2).GetValueDouble() / 1000.0;
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerY2).SetValueDouble(value * 1000.0);
			}
		}

		public int HistogramY1Base
		{
			get
			{
				return GetParameter(ScopeParameterID.HistogramMarkerY1).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerY1).SetValue(value);
			}
		}

		public int HistogramY2Base
		{
			get
			{
				return GetParameter(ScopeParameterID.HistogramMarkerY2).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramMarkerY2).SetValue(value);
			}
		}

		/// <summary>
		/// Maps a UI marker to a bitmap column, with Width - 1 pixels spanning BitScale UI. The
		/// result is rounded, then clamped to 0 through Width - 1. For example, with a width of
		/// 1000, BitScale 2 and offset 0, 1.0 UI gives 1.0 * 499.5 + 0.5 = 500. The setter applies
		/// the inverse without rounding or clamping.
		/// </summary>
		public int HistogramX1Pixel
		{
			get
			{
				double num = (double)((int)Scope.SamplingDataSize.Width - 1) / (double)BitScale;
				double num2 = (HistogramX1UI - BitOffset) * num + 0.5;
				if (num2 >= (double)Scope.SamplingDataSize.Width)
				{
					num2 = (double)((int)Scope.SamplingDataSize.Width - 1);
				}
				else if (num2 < 0.0)
				{
					num2 = 0.0;
				}
				return (int)num2;
			}
			set
			{
				double num = (double)((int)Scope.SamplingDataSize.Width - 1) / (double)BitScale;
				HistogramX1UI = (double)value / num + BitOffset;
			}
		}

		/// <summary>
		/// Uses the same column mapping as HistogramX1Pixel, applied to the second marker.
		/// </summary>
		public int HistogramX2Pixel
		{
			get
			{
				double num = (double)((int)Scope.SamplingDataSize.Width - 1) / (double)BitScale;
				double num2 = (HistogramX2UI - BitOffset) * num + 0.5;
				if (num2 >= (double)Scope.SamplingDataSize.Width)
				{
					num2 = (double)((int)Scope.SamplingDataSize.Width - 1);
				}
				else if (num2 < 0.0)
				{
					num2 = 0.0;
				}
				return (int)num2;
			}
			set
			{
				double num = (double)((int)Scope.SamplingDataSize.Width - 1) / (double)BitScale;
				HistogramX2UI = (double)value / num + BitOffset;
			}
		}

		/// <summary>
		/// Rows count down from the top value: row = (top - Y * 1000) * (Height - 1) / range,
		/// rounded and clamped to 0 through Height - 1. With channel math on, the top is five scale
		/// units above the offset times 1000, and the range is ten scale units; otherwise the
		/// histogram channel's YTop and YRange apply. For example, top 500, range 1000 and height
		/// 501 give (500 - 100) * 0.5 + 0.5 = 200.5 for Y 0.1, so row 200.
		/// </summary>
		public int HistogramY1Pixel
		{
			get
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				double num4;
				if (ChannelMathEnabled)
				{
					double num5 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num6 = (double)ChannelMathOffset * 1000.0;
					num = num5 * 5.0 + num6;
					num2 = num5 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)((int)Scope.SamplingDataSize.Height - 1) / num2;
				num4 = (num - (double)HistogramY1 * 1000.0) * num3 + 0.5;
				if (num4 >= (double)Scope.SamplingDataSize.Height)
				{
					num4 = (double)((int)Scope.SamplingDataSize.Height - 1);
				}
				else if (num4 < 0.0)
				{
					num4 = 0.0;
				}
				return (int)num4;
			}
			// Applies the inverse mapping without rounding or clamping. The result goes through
			// HistogramY1, which multiplies by 1000 again before storing.
			set
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				if (ChannelMathEnabled)
				{
					double num4 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num5 = (double)ChannelMathOffset * 1000.0;
					num = num4 * 5.0 + num5;
					num2 = num4 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)((int)Scope.SamplingDataSize.Height - 1) / num2;
				HistogramY1 = (num - (double)value / num3) / 1000.0;
			}
		}

		/// <summary>
		/// Uses the same row mapping as HistogramY1Pixel, applied to the second marker.
		/// </summary>
		public int HistogramY2Pixel
		{
			get
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				double num4;
				if (ChannelMathEnabled)
				{
					double num5 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num6 = (double)ChannelMathOffset * 1000.0;
					num = num5 * 5.0 + num6;
					num2 = num5 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)((int)Scope.SamplingDataSize.Height - 1) / num2;
				num4 = (num - (double)HistogramY2 * 1000.0) * num3 + 0.5;
				if (num4 >= (double)Scope.SamplingDataSize.Height)
				{
					num4 = (double)((int)Scope.SamplingDataSize.Height - 1);
				}
				else if (num4 < 0.0)
				{
					num4 = 0.0;
				}
				return (int)num4;
			}
			set
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				if (ChannelMathEnabled)
				{
					double num4 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num5 = (double)ChannelMathOffset * 1000.0;
					num = num4 * 5.0 + num5;
					num2 = num4 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)((int)Scope.SamplingDataSize.Height - 1) / num2;
				HistogramY2 = (num - (double)value / num3) / 1000.0;
			}
		}

		/// <summary>
		/// Orders each marker pair so the rectangle starts at the smaller pixel and has a
		/// non-negative width and height, whichever marker lies on which side. Each pixel property
		/// is recomputed from the current parameters every time it is read.
		/// </summary>
		public Rectangle HistogramRect
		{
			get
			{
				int num = 0;
				int num2 = 0;
				if (HistogramY1Pixel < HistogramY2Pixel)
				{
					num = HistogramY1Pixel;
					num2 = HistogramY2Pixel;
				}
				else
				{
					num2 = HistogramY1Pixel;
					num = HistogramY2Pixel;
				}
				int num3 = 0;
				int num4 = 0;
				if (HistogramX1Pixel < HistogramX2Pixel)
				{
					num3 = HistogramX1Pixel;
					num4 = HistogramX2Pixel;
				}
				else
				{
					num4 = HistogramX1Pixel;
					num3 = HistogramX2Pixel;
				}
				return new Rectangle(num3, num, num4 - num3, num2 - num);
			}
		}

		/// <summary>
		/// Unlike HistogramX1Pixel, this uses Width rather than Width - 1 pixels per BitScale UI
		/// and applies the zoom. It clamps to -Width through 2 * Width, so a marker outside the
		/// visible area still gets a bounded coordinate.
		/// </summary>
		public int OperateHistogramX1Pixel
		{
			get
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				double num2 = (HistogramX1UI - BitOffset) * num + 0.5;
				num2 *= PictBoxZoomValue;
				if (num2 > (double)((int)Scope.SamplingDataSize.Width * 2))
				{
					num2 = (double)((int)Scope.SamplingDataSize.Width * 2);
				}
				else if (num2 < (double)(-(int)Scope.SamplingDataSize.Width))
				{
					num2 = (double)(-(int)Scope.SamplingDataSize.Width);
				}
				return (int)num2;
			}
		}

		public int OperateHistogramX2Pixel
		{
			get
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				double num2 = (HistogramX2UI - BitOffset) * num + 0.5;
				num2 *= PictBoxZoomValue;
				if (num2 > (double)((int)Scope.SamplingDataSize.Width * 2))
				{
					num2 = (double)((int)Scope.SamplingDataSize.Width * 2);
				}
				else if (num2 < (double)(-(int)Scope.SamplingDataSize.Width))
				{
					num2 = (double)(-(int)Scope.SamplingDataSize.Width);
				}
				return (int)num2;
			}
		}

		/// <summary>
		/// A zoomed row computed as in HistogramY1Pixel but with Height per range, then clamped to
		/// -Height through 2 * Height.
		/// </summary>
		public int OperateHistogramY1Pixel
		{
			get
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				double num4;
				if (ChannelMathEnabled)
				{
					double num5 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num6 = (double)ChannelMathOffset * 1000.0;
					num = num5 * 5.0 + num6;
					num2 = num5 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)(int)Scope.SamplingDataSize.Height / num2;
				num4 = (num - (double)HistogramY1 * 1000.0) * num3 + 0.5;
				num4 *= PictBoxZoomValue;
				if (num4 > (double)((int)Scope.SamplingDataSize.Height * 2))
				{
					num4 = (double)((int)Scope.SamplingDataSize.Height * 2);
				}
				else if (num4 < (double)(-(int)Scope.SamplingDataSize.Height))
				{
					num4 = (double)(-(int)Scope.SamplingDataSize.Height);
				}
				return (int)num4;
			}
		}

		public int OperateHistogramY2Pixel
		{
			get
			{
				Scope.Channel innerHistogramChannel = InnerHistogramChannel;
				double num;
				double num2;
				double num3;
				double num4;
				if (ChannelMathEnabled)
				{
					double num5 = ScopeCalculator.ConvertFromUIScale(ChannelMathScale);
					double num6 = (double)ChannelMathOffset * 1000.0;
					num = num5 * 5.0 + num6;
					num2 = num5 * 5.0 * 2.0;
				}
				else
				{
					num = this[innerHistogramChannel].YTop;
					num2 = this[innerHistogramChannel].YRange;
				}
				num3 = (double)(int)Scope.SamplingDataSize.Height / num2;
				num4 = (num - (double)HistogramY2 * 1000.0) * num3 + 0.5;
				num4 *= PictBoxZoomValue;
				if (num4 > (double)((int)Scope.SamplingDataSize.Height * 2))
				{
					num4 = (double)((int)Scope.SamplingDataSize.Height * 2);
				}
				else if (num4 < (double)(-(int)Scope.SamplingDataSize.Height))
				{
					num4 = (double)(-(int)Scope.SamplingDataSize.Height);
				}
				return (int)num4;
			}
		}

		public bool MarkerEnabledX1 { get; set; }

		public bool MarkerEnabledX2 { get; set; }

		public bool MarkerEnabledY1 { get; set; }

		public bool MarkerEnabledY2 { get; set; }

		public double MarkerX1 { get; set; }

		public double MarkerX2 { get; set; }

		/// <summary>
		/// A disabled marker reports -5, just left of the bitmap. An enabled one maps as (MarkerX1
		/// - BitOffset) * Width / BitScale, unrounded and clamped to -5 through Width + 5. The
		/// setter stores the inverse without clamping.
		/// </summary>
		public double MarkerX1Pixel
		{
			get
			{
				if (MarkerEnabledX1)
				{
					double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
					double num2 = (MarkerX1 - BitOffset) * num;
					if (num2 < -5.0)
					{
						num2 = -5.0;
					}
					else if (num2 > (double)((int)Scope.SamplingDataSize.Width + 5))
					{
						num2 = Scope.SamplingDataSize.Width + 5;
					}
					return num2;
				}
				return -5.0;
			}
			set
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				MarkerX1 = value / num + BitOffset;
			}
		}

		public double MarkerX2Pixel
		{
			get
			{
				if (MarkerEnabledX2)
				{
					double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
					double num2 = (MarkerX2 - BitOffset) * num;
					if (num2 < -5.0)
					{
						num2 = -5.0;
					}
					else if (num2 > (double)((int)Scope.SamplingDataSize.Width + 5))
					{
						num2 = Scope.SamplingDataSize.Width + 5;
					}
					return num2;
				}
				return -5.0;
			}
			set
			{
				double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				MarkerX2 = value / num + BitOffset;
			}
		}

		public int MarkerY1Pixel { get; set; }

		public int MarkerY2Pixel { get; set; }

		/// <summary>
		/// Computed as in MarkerX1Pixel, with the zoom applied before clamping; the clamp bounds
		/// stay at the unzoomed -5 and Width + 5.
		/// </summary>
		public double OperateMarkerX1Pixel
		{
			get
			{
				if (MarkerEnabledX1)
				{
					double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
					double num2 = (MarkerX1 - BitOffset) * num;
					num2 *= PictBoxZoomValue;
					if (num2 < -5.0)
					{
						num2 = -5.0;
					}
					else if (num2 > (double)((int)Scope.SamplingDataSize.Width + 5))
					{
						num2 = Scope.SamplingDataSize.Width + 5;
					}
					return num2;
				}
				return -5.0;
			}
			set
			{
				double num = value / PictBoxZoomValue;
				double num2 = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				MarkerX1 = num / num2 + BitOffset;
			}
		}

		public double OperateMarkerX2Pixel
		{
			get
			{
				if (MarkerEnabledX2)
				{
					double num = (double)Scope.SamplingDataSize.Width / (double)BitScale;
					double num2 = (MarkerX2 - BitOffset) * num;
					num2 *= PictBoxZoomValue;
					if (num2 < -5.0)
					{
						num2 = -5.0;
					}
					else if (num2 > (double)((int)Scope.SamplingDataSize.Width + 5))
					{
						num2 = Scope.SamplingDataSize.Width + 5;
					}
					return num2;
				}
				return -5.0;
			}
			set
			{
				double num = value / PictBoxZoomValue;
				double num2 = (double)Scope.SamplingDataSize.Width / (double)BitScale;
				MarkerX2 = num / num2 + BitOffset;
			}
		}

		public int OperateMarkerY1Pixel => (int)((double)MarkerY1Pixel * PictBoxZoomValue);

		public int OperateMarkerY2Pixel => (int)((double)MarkerY2Pixel * PictBoxZoomValue);

		public bool OEJudgementResult { get; set; }

		/// <summary>
		/// In quad mode, any channel in ChannelArray that needs calibration makes this true,
		/// without checking Exist. Otherwise only channels A and B are consulted.
		/// </summary>
		public bool OECalibrationNeeded
		{
			get
			{
				if (QuadChannelEnabled)
				{
					bool flag = false;
					Array channelArray = Scope.ChannelArray;
					for (int i = 0; i < channelArray.Length; i++)
					{
						Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
						flag |= this[channel].OECalibrationNeeded;
					}
					return flag;
				}
				if (!this[Scope.Channel.A].OECalibrationNeeded)
				{
					return this[Scope.Channel.B].OECalibrationNeeded;
				}
				return true;
			}
		}

		/// <summary>
		/// True when EventStatus has either temperature alarm bit or the amplitude-calibration bit
		/// set.
		/// </summary>
		public bool NeedsCalibration => (EventStatus & (Scope.EventBits.TempAlarmYellow | Scope.EventBits.TempAlarmRed | Scope.EventBits.AmplitudeCalibrateRequire)) != 0;

		public Scope.DataClockRateTrackingMode DataClockRateTracking
		{
			get
			{
				return (Scope.DataClockRateTrackingMode)GetParameter(ScopeParameterID.DataClockRateTracking).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.DataClockRateTracking).SetValue((int)value);
			}
		}

		public Scope.RecalculateOption RecalculateOption
		{
			get
			{
				return (Scope.RecalculateOption)GetParameter(ScopeParameterID.RecalculateOption).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.RecalculateOption).SetValue((int)value);
			}
		}

		public Scope.TrackingTargetCRU TrackingTargetCRU
		{
			get
			{
				return (Scope.TrackingTargetCRU)GetParameter(ScopeParameterID.TrackingTargetCRU).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TrackingTargetCRU).SetValue((int)value);
			}
		}

		public int DivideRatio
		{
			get
			{
				return GetParameter(ScopeParameterID.DivideRatio).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.DivideRatio).SetValue(value);
				// The firmware multiplier is written only when it differs, so setting the current
				// value leaves the firmware untouched. The value is narrowed to ushort on the way.
				if (value != Firmware.ClockFrequencyMultiplier)
				{
					Firmware.ClockFrequencyMultiplier = (ushort)value;
				}
			}
		}

		public int MaxDivideRatio => GetParameter(ScopeParameterID.DivideRatio).GetMax();

		public int MinDivideRatio => GetParameter(ScopeParameterID.DivideRatio).GetMin();

		/// <summary>
		/// ClockFrequency times the firmware multiplier, divided by 100 and rounded half away from
		/// zero. For example, 644531300 * 4 / 100 = 25781252. ConvertFrequencyToClockRate below
		/// undoes only the ClockRate setter's factor of 100.
		/// </summary>
		public long ConvertFrequencyToBitRate => (long)Math.Round((double)Firmware.ClockFrequency * (double)(int)Firmware.ClockFrequencyMultiplier / 100.0, 0, MidpointRounding.AwayFromZero);

		public double ConvertFrequencyToClockRate => (double)Firmware.ClockFrequency / 100.0;

		public long DataRate
		{
			get
			{
				return GetParameter(ScopeParameterID.DataRate).GetValueLong();
			}
			set
			{
				GetParameter(ScopeParameterID.DataRate).SetValueLong(value);
			}
		}

		public long MaxDataRate => GetParameter(ScopeParameterID.DataRate).GetMaxLong();

		public long MinDataRate => GetParameter(ScopeParameterID.DataRate).GetMinLong();

		public double ClockRate
		{
			get
			{
				return GetParameter(ScopeParameterID.ClockRate).GetValueDouble();
			}
			// The firmware holds the rate times 100 as a truncated uint, so 6445313.0 becomes
			// 644531300. The write is skipped when the firmware already holds that value.
			set
			{
				GetParameter(ScopeParameterID.ClockRate).SetValueDouble(value);
				uint num = (uint)(value * 100.0);
				if (num != Firmware.ClockFrequency)
				{
					Firmware.ClockFrequency = num;
				}
			}
		}

		public double MaxClockRate => GetParameter(ScopeParameterID.ClockRate).GetMaxDouble();

		public double MinClockRate => GetParameter(ScopeParameterID.ClockRate).GetMinDouble();

		public bool CRUInstalled { get; set; }

		public bool CRUExtInstalled { get; set; }

		public Scope.CRULockStatus CRUMonitorStatus { get; set; }

		public long CRUMonitorRate { get; set; }

		/// <summary>
		/// The CRU setters here write both the table and the firmware; CRURateStandard writes only
		/// the table. The external CRU setters below mirror every change to ExternalCRUFirmware.
		/// </summary>
		public Scope.CRUMode CRUMode
		{
			get
			{
				return (Scope.CRUMode)GetParameter(ScopeParameterID.CRUMode).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CRUMode).SetValue((int)value);
				Firmware.CRUMode = value;
			}
		}

		public Scope.CRURate CRURateStandard
		{
			get
			{
				return (Scope.CRURate)GetParameter(ScopeParameterID.CRURateStandard).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CRURateStandard).SetValue((int)value);
			}
		}

		public long CRURate
		{
			get
			{
				return GetParameter(ScopeParameterID.CRURate).GetValueLong();
			}
			set
			{
				GetParameter(ScopeParameterID.CRURate).SetValueLong(value);
				Firmware.CRURate = value;
			}
		}

		public Scope.CRULoopBandwidth CRULoopBandwidth
		{
			get
			{
				return (Scope.CRULoopBandwidth)GetParameter(ScopeParameterID.CRULoopBandwidth).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.CRULoopBandwidth).SetValue((int)value);
				Firmware.CRULoopBandwidth = value;
			}
		}

		public bool CRUAutoRelock
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.CRUAutoRelock).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.CRUAutoRelock).SetValue((!value) ? 0 : 1);
				Firmware.CRUAutoRelock = value;
			}
		}

		public bool ExternalCRUInstalled { get; set; }

		public bool IsExternalCRUPrototype { get; set; }

		public Scope.ExternalCRULockStatus ExternalCRUMonitorStatus { get; set; }

		public long ExternalCRUMonitorRate { get; set; }

		public Scope.ExternalCRUMode ExternalCRUMode
		{
			get
			{
				return (Scope.ExternalCRUMode)GetParameter(ScopeParameterID.ExternalCRUMode).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ExternalCRUMode).SetValue((int)value);
				ExternalCRUFirmware.CRUMode = value;
			}
		}

		public Scope.ExternalCRURate ExternalCRURateStandard
		{
			get
			{
				return (Scope.ExternalCRURate)GetParameter(ScopeParameterID.ExternalCRURateStandard).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ExternalCRURateStandard).SetValue((int)value);
				ExternalCRUFirmware.CRURateStandard = value;
			}
		}

		public long ExternalCRURate
		{
			get
			{
				return GetParameter(ScopeParameterID.ExternalCRURate).GetValueLong();
			}
			set
			{
				GetParameter(ScopeParameterID.ExternalCRURate).SetValueLong(value);
				ExternalCRUFirmware.CRURate = value;
			}
		}

		public Scope.ExternalCRULoopBandwidth ExternalCRULoopBandwidth
		{
			get
			{
				return (Scope.ExternalCRULoopBandwidth)GetParameter(ScopeParameterID.ExternalCRULoopBandwidth).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.ExternalCRULoopBandwidth).SetValue((int)value);
				ExternalCRUFirmware.CRULoopBandwidth = value;
			}
		}

		public bool ExternalCRUAutoRelock
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.ExternalCRUAutoRelock).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.ExternalCRUAutoRelock).SetValue((!value) ? 0 : 1);
				ExternalCRUFirmware.AutoRelock = value;
			}
		}

		/// <summary>
		/// Subtracting 6 and comparing as unsigned tests for the two enum values 6 and 7 in one
		/// comparison: 6 and 7 give 0 and 1, and anything below 6 wraps to a large unsigned number.
		/// </summary>
		public bool IsExternalCRUHighRate()
		{
			Scope.ExternalCRURate externalCRURateStandard = ExternalCRURateStandard;
			if ((uint)(externalCRURateStandard - 6) <= 1u)
			{
				return true;
			}
			return false;
		}

		public bool AdvancedPDJMeasurement
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedPDJMeasurement).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedPDJMeasurement).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.PDJStandardType AdvancedPDJStandard
		{
			get
			{
				return (Scope.PDJStandardType)GetParameter(ScopeParameterID.AdvancedPDJStandard).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedPDJStandard).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.PDJFilterType AdvancedPDJFilter
		{
			get
			{
				return (Scope.PDJFilterType)GetParameter(ScopeParameterID.AdvancedPDJFilter).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedPDJFilter).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.MeasureEdgeType AdvancedJitterMeasureEdgeType
		{
			get
			{
				return (Scope.MeasureEdgeType)GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).SetValue(Convert.ToInt32(value));
			}
		}

		public bool AdvancedJitterPJCalculation
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedPJCalculation).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedPJCalculation).SetValue(Convert.ToInt32(value));
			}
		}

		public bool AdvancedJitterDDJHistogramAllEdge
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).SetValue(Convert.ToInt32(value));
			}
		}

		public bool AdvancedJitterDDJHistogramRiseEdge
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).SetValue(Convert.ToInt32(value));
			}
		}

		public bool AdvancedJitterDDJHistogramFallEdge
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).SetValue(Convert.ToInt32(value));
			}
		}

		public bool AdvancedEstimatedRJPJHistogram
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.TJMeasurementBERType TJMeasurementBER
		{
			get
			{
				return (Scope.TJMeasurementBERType)GetParameter(ScopeParameterID.TJMeasurementBER).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TJMeasurementBER).SetValue(Convert.ToInt32(value));
			}
		}

		public bool FixedRJSelect
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.FixedRJSelect).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.FixedRJSelect).SetValue(Convert.ToInt32(value));
			}
		}

		public double FixedRJValue
		{
			get
			{
				return GetParameter(ScopeParameterID.FixedRJValue).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.FixedRJValue).SetValueDouble(value);
			}
		}

		public bool JitterCorrectionFactor
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.JitterCorrectionFactor).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.JitterCorrectionFactor).SetValue(Convert.ToInt32(value));
			}
		}

		public double RJScaleValue
		{
			get
			{
				return GetParameter(ScopeParameterID.RJScaleValue).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.RJScaleValue).SetValueDouble(value);
			}
		}

		public double RJrmsValue
		{
			get
			{
				return GetParameter(ScopeParameterID.RJrmsValue).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.RJrmsValue).SetValueDouble(value);
			}
		}

		public Scope.CrossingType JitterCrossingType
		{
			get
			{
				return (Scope.CrossingType)GetParameter(ScopeParameterID.JitterCrossingType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.JitterCrossingType).SetValue(Convert.ToInt32(value));
			}
		}

		public AppMngWrapper.AEWINDOWINFO MainViewInfo { get; set; }

		/// <summary>
		/// The unit handle passed to AmIfGetUnitInfo by the PPGED lookups and by GetTrackingSource;
		/// it must be set before either is used.
		/// </summary>
		public IntPtr MainViewInfoPointer { get; set; }

		public IntPtr Module { get; set; }

		public AppMngWrapper.ModelType ModelType { get; set; }

		public Scope.StartUpMood StartUpMood { get; set; }

		/// <summary>
		/// Both IsSimulater and IsGenuine are false for any other start-up mode.
		/// </summary>
		public bool IsSimulater => StartUpMood == Scope.StartUpMood.ImitateMode;

		public bool IsGenuine => StartUpMood == Scope.StartUpMood.GenuineMode;

		public AppMngWrapper.ReferenceReceiverType ReferenceReceiverType { get; set; }

		public AppMngWrapper.BertChannel BERTChannlCount { get; set; }

		public long MaxBitRate { get; set; }

		public BERTWaveColorList BERTWaveColorDefine { get; set; }

		/// <summary>
		/// Switching this on pins the UI sampling mode to 3, the Advanced Jitter entry in the list
		/// UpdateParameterSamplingMode builds. Switching it off restores the UI mode from
		/// SamplingMode. The SamplingMode setter respects this by leaving the UI mode alone while
		/// pattern search is on.
		/// </summary>
		public bool PatternSearchEnable
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.PatternSearchEnable).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.PatternSearchEnable).SetValue(Convert.ToInt32(value));
				if (value)
				{
					GetParameter(ScopeParameterID.SamplingModeUI).SetValue(3);
				}
				else
				{
					GetParameter(ScopeParameterID.SamplingModeUI).SetValue((int)SamplingMode);
				}
			}
		}

		/// <summary>
		/// Needs both a coherent-eye sampling mode and a fast pattern-lock test pattern; most of
		/// the option checks at the end of the class gate on it.
		/// </summary>
		public bool IsFastCoherentEyeMode => SamplingMode.IsCoherentEyeMode() && TestPattern.IsFastPatternLockMode();

		public Scope.SampleTimingType PAM4SampleTiming
		{
			get
			{
				return (Scope.SampleTimingType)GetParameter(ScopeParameterID.PAM4SampleTiming).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.PAM4SampleTiming).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.EyeCenterType EyeCenterType
		{
			get
			{
				return (Scope.EyeCenterType)GetParameter(ScopeParameterID.EyeCenterType).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.EyeCenterType).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.LinearityDefinitinoType LinearityDefinition
		{
			get
			{
				return (Scope.LinearityDefinitinoType)GetParameter(ScopeParameterID.LinearityDefinition).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.LinearityDefinition).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.EyeOpeningDefinitionType EyeOpeningDefinition
		{
			get
			{
				return (Scope.EyeOpeningDefinitionType)GetParameter(ScopeParameterID.EyeOpeningDefinition).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.EyeOpeningDefinition).SetValue(Convert.ToInt32(value));
			}
		}

		public Scope.TargetSERType TargetSER
		{
			get
			{
				return (Scope.TargetSERType)GetParameter(ScopeParameterID.TargetSER).GetValue();
			}
			// The IEEE and FC presets overwrite mantissa and exponent, with 4.8e-4 and 2.18e-4;
			// any other type keeps the current pair. Each of the two writes recomputes the derived
			// values, so the mantissa write computes with the old exponent, and the exponent write
			// then gives the final result.
			set
			{
				GetParameter(ScopeParameterID.TargetSER).SetValue(Convert.ToInt32(value));
				switch (value)
				{
				case Scope.TargetSERType.IEEE:
					TargetSERMantissa = 4.8;
					TargetSERExponent = -4;
					break;
				case Scope.TargetSERType.FC:
					TargetSERMantissa = 2.18;
					TargetSERExponent = -4;
					break;
				}
			}
		}

		public double TargetSERValue { get; private set; }

		public double TargetSERQValue { get; private set; }

		/// <summary>
		/// Rebuilds the three derived values from the stored mantissa and exponent. The SER Q value
		/// takes SER / 2 / 0.75 as input and the BER Q value takes SER / 2; both results are
		/// rounded to three decimals. For example, 4.8e-4 gives 2.4e-4 as the BER input and 3.2e-4
		/// as the SER input.
		/// </summary>
		private void innerUpdateTargetSERValue()
		{
			TargetSERValue = TargetSERMantissa * Math.Pow(10.0, TargetSERExponent);
			TargetSERQValue = Math.Round(SamplingDataFunctions.ComputeQNorm(TargetSERValue / 2.0 / 0.75), 3);
			TargetBERQValue = Math.Round(SamplingDataFunctions.ComputeQNorm(TargetSERValue / 2.0), 3);
		}

		public double TargetBERQValue { get; private set; }

		public double TargetSERMantissa
		{
			get
			{
				return GetParameter(ScopeParameterID.TargetSERMantissa).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.TargetSERMantissa).SetValueDouble(value);
				innerUpdateTargetSERValue();
			}
		}

		public int TargetSERExponent
		{
			get
			{
				return GetParameter(ScopeParameterID.TargetSERExponent).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.TargetSERExponent).SetValue(value);
				innerUpdateTargetSERValue();
			}
		}

		public bool OptimizeThresholdEnabled
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.OptimizeThresholdEnable).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.OptimizeThresholdEnable).SetValue(Convert.ToInt32(value));
			}
		}

		public bool OptimizeTDECQHistogramEnabled
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.OptimizeTDECQHistogram).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.OptimizeTDECQHistogram).SetValue(Convert.ToInt32(value));
			}
		}

		public CTLE CTLE { get; set; }

		public string CTLEFileName { get; set; }

		public bool AntialiasingFilter
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AntialiasingFilter).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AntialiasingFilter).SetValue(Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// True only when every de-embedding slot still carries the default file name, so one
		/// loaded file is enough for false. Synchronized locks this ScopeData instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool AreAllFilesDefault()
		{
			return DeEmbeddingDataList.All((DeEmbeddingData value) => value.DeEmbeddingFileName == CTLEDefaultFileName);
		}

		public bool AllSelect
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.AllSelect).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.AllSelect).SetValue(Convert.ToInt32(value));
			}
		}

		public int[] OverloadThresholds { get; private set; }

		public Scope.PeakPowerDefinitionType PeakPowerDefinition
		{
			get
			{
				return (Scope.PeakPowerDefinitionType)GetParameter(ScopeParameterID.PeakPowerDefinition).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.PeakPowerDefinition).SetValue(Convert.ToInt32(value));
			}
		}

		public double PeakPowerDefinitionMantissa
		{
			get
			{
				return GetParameter(ScopeParameterID.PeakPowerDefinitionMantissa).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.PeakPowerDefinitionMantissa).SetValueDouble(value);
			}
		}

		public int PeakPowerDefinitionExponent
		{
			get
			{
				return GetParameter(ScopeParameterID.PeakPowerDefinitionExponent).GetValue();
			}
			set
			{
				GetParameter(ScopeParameterID.PeakPowerDefinitionExponent).SetValue(value);
			}
		}

		public double PeakPowerHitRatio
		{
			get
			{
				return GetParameter(ScopeParameterID.PeakPowerHitRatio).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.PeakPowerHitRatio).SetValueDouble(value);
			}
		}

		public double AdjustmentLimit
		{
			get
			{
				return GetParameter(ScopeParameterID.AdjustmentLimit).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.AdjustmentLimit).SetValueDouble(value);
			}
		}

		public double HistogramSpacing
		{
			get
			{
				return GetParameter(ScopeParameterID.HistogramSpacing).GetValueDouble();
			}
			set
			{
				GetParameter(ScopeParameterID.HistogramSpacing).SetValueDouble(value);
			}
		}

		public Scope.EventBits EventStatus { get; set; }

		public Scope.EventBits EventStatusHistory { get; set; }

		/// <summary>
		/// Reading returns the pending bits and clears them, so a second read without a new write
		/// gives None. Writing replaces the pending bits rather than adding to them.
		/// </summary>
		public Scope.EventBits EventTransitions
		{
			get
			{
				Scope.EventBits result = eventTransitions;
				eventTransitions = Scope.EventBits.None;
				return result;
			}
			set
			{
				eventTransitions = value;
			}
		}

		public Scope.EventBits EventPTransitionEnable { get; set; }

		public Scope.EventBits EventNTransitionEnable { get; set; }

		public CorrectionTable Correction { get; set; }

		public PrecisionTrigger PrecisionTrigger { get; set; }

		public bool DelayCorrectionEnabled { get; set; }

		public LastestInfoList LastestInfoList { get; set; }

		public bool MeasureAreaDisplayed
		{
			get
			{
				return Convert.ToBoolean(GetParameter(ScopeParameterID.MeasureAreaDisplayed).GetValue());
			}
			set
			{
				GetParameter(ScopeParameterID.MeasureAreaDisplayed).SetValue(Convert.ToInt32(value));
			}
		}

		public bool RedrawReference { get; set; }

		public bool RedrawGNDBitmapRequested { get; set; }

		public bool CalibrationRequestedBySamplingRateChanged { get; set; }

		public bool AutoDetectDivideRatioEnabled
		{
			get
			{
				return GetParameter(ScopeParameterID.DivideRatioAutoDetect).GetValue() == 1;
			}
			set
			{
				GetParameter(ScopeParameterID.DivideRatioAutoDetect).SetValue(value ? 1 : 0);
			}
		}

		public bool OnlyDetectDivideRatioParameter { get; set; }

		public bool Initializing { get; set; }

		public bool UIDisabled { get; set; }

		public bool CalibrationRunning { get; set; }

		public bool CalibrationRunningDisplayed { get; set; }

		public object MeasurementLock { get; private set; }

		public object MeasurementStateRequestLock { get; private set; }

		public UsingFlagManager MeasurementDisabledManager { get; private set; }

		public object RunDrawTaskLock { get; private set; }

		public bool IsAppTriggerChanging { get; set; }

		public bool SaveImageDivideRatioDetect { get; set; }

		public bool SamplingModeSelect { get; set; }

		public bool NoisePreserveOFF { get; set; }

		public bool FreeRunning { get; set; }

		public Scope.TriggerWrongInputState TriggerWrongInput { get; set; }

		/// <summary>
		/// True if the trigger-setting bit is set in TriggerWrongInput; failing that,
		/// PrecisionTrigger's own Invalid state decides.
		/// </summary>
		public bool TriggerSettingWrong
		{
			get
			{
				if ((TriggerWrongInput & Scope.TriggerWrongInputState.TriggerSetting) == 0)
				{
					return PrecisionTrigger.Invalid;
				}
				return true;
			}
		}

		public bool CRUUnlock => (TriggerWrongInput & Scope.TriggerWrongInputState.CRUUnlock) != 0;

		/// <summary>
		/// Any status other than Lock counts as unlocked, including the Invalid status that
		/// Initialize sets.
		/// </summary>
		public bool ExternalCRUUnlock => ExternalCRUMonitorStatus != Scope.ExternalCRULockStatus.Lock;

		public bool ChannelMathChanging { get; set; }

		public bool NumberOfSamplesDisabled { get; set; }

		public IPhaseFactor CustomPhaseFactor { get; set; }

		public int CustomNumberOfSamples { get; set; }

		public object ReadSamplingBufferLock { get; private set; }

		public double NRZAutoScaleAmplitudeBaseLine { get; set; }

		public double PAM4AutoScaleAmplitudeBaseCell { get; set; }

		public double OvershootAutoScaleAmplitudeBaseCell { get; set; }

		/// <summary>
		/// Both bitmaps are sized to the sampling data and created once in the constructor, using
		/// the premultiplied 32-bit ARGB format.
		/// </summary>
		public Bitmap TemplateGridBitmap { get; private set; }

		public Bitmap TransparentBitmap { get; private set; }

		public bool DirectADCReadPortEnabled { get; set; }

		public bool SoftwareNoiseEnabled { get; set; }

		public double SoftwareNoise { get; set; }

		public double SoftwareJitter { get; set; }

		public double SoftwareGain { get; set; }

		public bool GrayScaleKMode { get; set; }

		public bool CRUDebugMode { get; set; }

		public bool CRUOnlyMode { get; set; }

		public bool TDECQDebugMode { get; set; }

		public bool SNRTEK { get; set; }

		public bool RemoteNonInvokeDebugMode { get; set; }

		public int MaskMarginOptimize1 { get; set; }

		public int MaskMarginOptimize2 { get; set; }

		public int MaskZeroLevelOffset { get; set; }

		public int MaskOneLevelOffset { get; set; }

		public Scope.OpticalHighPowerBiasMode OpticalHighPowerBiasMode { get; set; }

		public int OpticalHighPowerThreshold { get; set; }

		public double OpticalHighPowerOffsetRatio { get; set; }

		public int OpticalHighPowerDefinedOffset { get; set; }

		public bool PreEqualizerDisableMode { get; set; }

		public bool RandomDitherDisableMode { get; set; }

		public bool LinearityCorrectionMode { get; set; }

		public bool SearchOuterExRAndCrossingLoopMode { get; set; }

		public bool TapCalculatePhaseSearchLargeTDECQSkipDisabled { get; set; }

		public bool TapCalculateFromReuseSamplingData { get; set; }

		public bool AdditionalElectricalFilterEnabled { get; set; }

		public bool CalclateSamplingError { get; set; }

		private bool Is53GbaudFilterSelectEnabled { get; set; }

		public bool FilterSelectEnabledMode
		{
			get
			{
				return Is53GbaudFilterSelectEnabled;
			}
			// Changing this rebuilds every existing channel's filter selection list at once.
			set
			{
				Is53GbaudFilterSelectEnabled = value;
				UpdateParameterFilter();
			}
		}

		private bool IsDividRatioDetectDataReadEnable { get; set; }

		public bool DivideRatioDetectDataReadEnable
		{
			get
			{
				return IsDividRatioDetectDataReadEnable;
			}
			set
			{
				IsDividRatioDetectDataReadEnable = value;
			}
		}

		private string DividRatioDebugFilePath { get; set; }

		public string DividRatioSamplingFilePath
		{
			get
			{
				return DividRatioDebugFilePath;
			}
			set
			{
				DividRatioDebugFilePath = value;
			}
		}

		/// <summary>
		/// Passes straight through to the static CalculateTapTDECQ.Algorithm, so the setting is
		/// shared by every ScopeData instance.
		/// </summary>
		public CalculateTapTDECQ.AlgorithmVersion TDECQEqAlgorithm
		{
			get
			{
				return CalculateTapTDECQ.Algorithm;
			}
			set
			{
				CalculateTapTDECQ.Algorithm = value;
			}
		}

		public Scope.TDECQHistogramVersion TDECQHistogramVersion { get; set; }

		public int CoefficientTDECQOmit { get; set; }

		public bool IsPatternLengthOdd { get; set; }

		/// <summary>
		/// Builds the object graph in dependency order. The parameter table comes first, because
		/// the channel and de-embedding data wrap it. The firmware interface comes before the
		/// correction table and precision trigger, which take it. SamplingRate comes last, because
		/// it receives this object. Settings are not reset here; Initialize does that.
		/// </summary>
		public ScopeData()
		{
			ParameterTable = new ScopeParameterTable();
			Firmware = new ScopeBoardInterface();
			ExternalCRUFirmware = new ExternalCRUBoardInterface();
			ScopeStatusRegister = new ScopeStatusRegisterData();
			Correction = new CorrectionTable(Firmware.CommonInterface);
			// The trigger gets a delegate rather than a value, so it sees FreeRunning as it stands
			// at each call, not as it stood at construction.
			PrecisionTrigger = new PrecisionTrigger(Firmware, ScopeOptionManager.Instance.IsSettingPrecisionTrigger, () => !FreeRunning);
			BERTWaveColorDefine = new BERTWaveColorList();
			channelData = new List<ScopeChannelData>();
			Array channelArray = Scope.ChannelArray;
			// Every channel shares the parameter table and firmware interface and reports info
			// changes through UpdateParameterWavelength. The indexer reads
			// channelData[(int)channel], so ChannelArray order must match the enum's numeric
			// values.
			for (int i = 0; i < channelArray.Length; i++)
			{
				Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
				channelData.Add(new ScopeChannelData(ParameterTable, channel));
				this[channel].UpdateScopeInfoDelegate = UpdateParameterWavelength;
				this[channel].Firmware = Firmware;
			}
			// Kept in DeEmbeddingNumber order, because the indexer uses (int)number as the
			// position.
			DeEmbeddingDataList = new List<DeEmbeddingData>
			{
				new DeEmbeddingData(Scope.DeEmbeddingNumber.DeEmbedding1, ParameterTable),
				new DeEmbeddingData(Scope.DeEmbeddingNumber.DeEmbedding2, ParameterTable),
				new DeEmbeddingData(Scope.DeEmbeddingNumber.DeEmbedding3, ParameterTable)
			};
			MeasurementLock = new object();
			MeasurementStateRequestLock = new object();
			RunDrawTaskLock = new object();
			AmplitudeTimeMeasurementListLock = new object();
			ReadSamplingBufferLock = new object();
			MeasurementDisabledManager = new UsingFlagManager();
			SoftwareNoiseEnabled = false;
			SoftwareNoise = 0.0;
			SoftwareJitter = 0.0;
			SoftwareGain = 1.0;
			GrayScaleKMode = false;
			// Given a 500 ms span and four texts with a growing number of dots.
			WaitStateString = new StateString(new TimeSpan(0, 0, 0, 0, 500), new string[] { "Wait", "Wait.", "Wait..", "Wait..." });
			MaxBitRate = 120000000000L;
			AmplitudeTimeMeasurementList = new List<MeasurementItem>();
			TemplateGridBitmap = new Bitmap(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height, PixelFormat.Format32bppPArgb);
			TransparentBitmap = new Bitmap(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height, PixelFormat.Format32bppPArgb);
			OEJudgementResult = false;
			OnlyDetectDivideRatioParameter = false;
			Initializing = false;
			LastestInfoList = new LastestInfoList();
			StartUpMood = Scope.StartUpMood.GenuineMode;
			// Holds one threshold per fiber connector type, sized from the enum so the array
			// length always matches the enum.
			OverloadThresholds = new int[Enum.GetValues(typeof(Scope.OEInputConnectorType)).Length];
			RunningState = new Scope.RunningStateFlags[Scope.ChannelArray.Length];
			IsValidUG195CorrectionValue = true;
			IsValidUG198CorrectionValue = true;
			IsValidAnySMFVCSELCorrectionValue = true;
			IsPatternLengthOdd = true;
			// Written through the parameter table created at the top of the constructor, which
			// must already exist at this point.
			SamplesPerUI = 8;
			SystemConfigrationFatalCheck = false;
			SamplingRate = new SamplingRate(this);
		}

		/// <summary>
		/// Non-existent channels are skipped and never passed to func. With no channel present, Any
		/// returns false and All returns true.
		/// </summary>
		public bool Any(Func<ScopeChannelData, bool> func)
		{
			for (int i = 0; i < channelData.Count; i++)
			{
				ScopeChannelData scopeChannelData = channelData[i];
				if (scopeChannelData.Exist && func(scopeChannelData))
				{
					return true;
				}
			}
			return false;
		}

		public bool All(Func<ScopeChannelData, bool> func)
		{
			for (int i = 0; i < channelData.Count; i++)
			{
				ScopeChannelData scopeChannelData = channelData[i];
				if (scopeChannelData.Exist && !func(scopeChannelData))
				{
					return false;
				}
			}
			return true;
		}

		public void InitializeScopeParameterSettingWavelength()
		{
			ParameterTable.InitializeScopeParameterSettingWavelength();
		}

		public void InitializeScopeParameterSettings()
		{
			ParameterTable.InitializeScopeParameterSettings(this);
		}

		/// <summary>
		/// Resets every setting to its default, and the order matters. The table is reset first.
		/// SamplingMode is set before AmplitudeTimeDisplayResult and CurrentResultType read it.
		/// Channels are initialised before UpdateParameterSamplingMode checks their signal types.
		/// TargetSER is set before the mantissa and exponent it drives. Synchronized locks this
		/// instance for the whole run.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Initialize()
		{
			ParameterTable.Initialize();
			MeasurementStateRequest = Scope.MeasurementStateRequest.None;
			SamplingRate.UpdateSamplingRateTypeApp(Scope.SamplingRateType.Auto);
			// Taken from the firmware. The setter pushes it back and rebuilds the sample count and
			// filter lists.
			SamplingMode = Firmware.SampleType;
			FastSamplingMode = true;
			TestPattern = Scope.TestPattern.Variable;
			GetParameter(ScopeParameterID.TestPattern).Enabled = false;
			GetParameter(ScopeParameterID.NumberOfSamples).Enabled = true;
			SamplesPerUI = 8;
			// Each of the three configurations gets its own Channels value: quad, single (channel
			// A absent) and otherwise.
			ReferenceChannel = ((Scope.Channels)(QuadChannelEnabled ? 15 : (SingleChannelEnabled ? 2 : 3)));
			WaveformColorInverted = false;
			WaveformOnly = false;
			SelfTestResult = "None";
			DisplayInformation = GetParameter(ScopeParameterID.DisplayInformation).GetDefaultValue() != 0;
			ValidOverloadWarning = Convert.ToBoolean(GetParameter(ScopeParameterID.OverloadWarning).GetDefaultValue());
			ValidQuestionableEyeWarning = Convert.ToBoolean(GetParameter(ScopeParameterID.QuestionableEyeWarning).GetDefaultValue());
			WaveFormColorType = Scope.WaveformColorType.GrayScale;
			MaskColorSelect = (Scope.MaskColorType)GetParameter(ScopeParameterID.MaskColorSelect).GetDefaultValue();
			CaptureDataSamplesPerUI = GetParameter(ScopeParameterID.CaptureDataSamplesPerUI).GetDefaultValue();
			ScaleOffsetTrackingEnabled = false;
			DataClockTrackingSource = Scope.TrackingSource.PPG;
			DataClockTrackingEnabled = false;
			PatternLengthTrackingSource = Scope.TrackingSource.PPG1;
			PatternLengthTrackingEnabled = false;
			RecalculateOption = Scope.RecalculateOption.ClockRate;
			TimeUnit = (Scope.TimeUnit)GetParameter(ScopeParameterID.TimeUnit).GetDefaultValue();
			ChannelMathEnabled = false;
			ChannelMathCalculationType = Scope.ChannelMathCalculationType.Ch2MinusCh1;
			ChannelMathScale = 0.125;
			ChannelMathOffset = 0.0;
			RiseFallTime = (Scope.RiseFallTime)GetParameter(ScopeParameterID.RiseFallTime).GetDefaultValue();
			RiseFallTimeCorrectionEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled).GetDefaultValue());
			RiseFallTimeCorrectionFactor = GetParameter(ScopeParameterID.RiseFallTimeCorrectionFactor).GetDefaultValueDouble();
			EyeBoundaryOffsetFromCrossing = GetParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing).GetDefaultValueDouble();
			EyeBoundaryWidth = GetParameter(ScopeParameterID.EyeBoundaryWidth).GetDefaultValueDouble();
			NoiseMeasureArea = (Scope.NoiseMeasureArea)GetParameter(ScopeParameterID.NoiseMeasureArea).GetDefaultValue();
			PatternLength = GetParameter(ScopeParameterID.PatternLength).GetDefaultValue();
			GetParameter(ScopeParameterID.PatternLength).Enabled = true;
			PatternMultiply = 1;
			AntiAliasingMultiply = 8;
			UseSameOptimizedThreadhold = true;
			AmplitudeTimeDisplayResult = SamplingMode != Scope.SamplingMode.Pulse;
			HistogramDisplayResult = Convert.ToBoolean(GetParameter(ScopeParameterID.HistogramDisplayResult).GetDefaultValue());
			CurrentResultType = ((SamplingMode == Scope.SamplingMode.Pulse) ? Scope.MeasurementType.AmplitudeTime : Scope.MeasurementType.Jitter);
			LastResultType = CurrentResultType;
			// In a single-channel configuration channel A is absent, so channel B becomes active.
			InnerActiveChannel = (SingleChannelEnabled ? Scope.Channel.B : Scope.Channel.A);
			AmplitudeTimeResultColumn = (Scope.AmplitudeTimeResultColumn)GetParameter(ScopeParameterID.AmplitudeTimeResultColumn).GetDefaultValue();
			ResultAreaSizeSelect = (Scope.ResultAreaSizeType)GetParameter(ScopeParameterID.ResultAreaSizeSelect).GetDefaultValue();
			ScreenSizeSelect = (Scope.ScreenSizeType)GetParameter(ScopeParameterID.ScreenSizeSelect).GetDefaultValue();
			CurrentPictureBoxSelect = (Scope.CurrentPictureBoxType)GetParameter(ScopeParameterID.CurrentPictureBoxSelect).GetDefaultValue();
			MeasureAreaDisplayed = Convert.ToBoolean(GetParameter(ScopeParameterID.MeasureAreaDisplayed).GetDefaultValue());
			MeasureAreaDisplayItemNumber = GetParameter(ScopeParameterID.MeasureAreaDisplayItemNumber).GetDefaultValue();
			EyeMask = new EyeMask();
			MaskMarginType = Scope.MarginType.HitCount;
			MaskMarginTestType = Scope.MaskMarginTestType.OneShot;
			MaskIndex = 0;
			HitCount = 1L;
			HitRatioMantissa = 5.0;
			HitRatioExponent = -5;
			MaskAlignmentType = Scope.MaskAlignmentType.ZeroOneCrossing;
			MaskAlignMarkersEnabled = false;
			// The default mask markers sit at a quarter of the bitmap, with a span of half its
			// size, on both axes.
			Size sampingDataSize = Scope.SamplingDataSize;
			MaskAlignmentMarkerX1Pixel = sampingDataSize.Width / 4;
			Size sampingDataSize2 = Scope.SamplingDataSize;
			MaskAlignmentMarkerXDeltaPixel = sampingDataSize2.Width / 2;
			Size sampingDataSize3 = Scope.SamplingDataSize;
			MaskAlignmentMarkerY1Pixel = sampingDataSize3.Height / 4;
			Size sampingDataSize4 = Scope.SamplingDataSize;
			MaskAlignmentMarkerYDeltaPixel = sampingDataSize4.Height / 2;
			MaskAreaRestrictionEnabled = false;
			MaskAreaRestrictionAngle = 0;
			MaskAreaRestrictionWidth = 0.1;
			UserDefinedMaskFile = string.Empty;
			HistogramAxis = Scope.HistogramAxis.Amplitude;
			HistogramX1UI = GetParameter(ScopeParameterID.HistogramMarkerX1).GetDefaultValueDouble();
			HistogramX2UI = GetParameter(ScopeParameterID.HistogramMarkerX2).GetDefaultValueDouble();
			HistogramY1 = 0.1;
			HistogramY2 = -0.1;
			MarkerEnabledX1 = false;
			MarkerEnabledX2 = false;
			MarkerEnabledY1 = false;
			MarkerEnabledY2 = false;
			MarkerX1 = 0.0;
			MarkerX2 = 0.0;
			MarkerY1Pixel = 0;
			Size sampingDataSize5 = Scope.SamplingDataSize;
			MarkerY2Pixel = sampingDataSize5.Height;
			DataClockRateTracking = (Scope.DataClockRateTrackingMode)GetParameter(ScopeParameterID.DataClockRateTracking).GetDefaultValue();
			RecalculateOption = (Scope.RecalculateOption)GetParameter(ScopeParameterID.RecalculateOption).GetDefaultValue();
			// Taken from the firmware multiplier, so the DivideRatio setter finds the two equal
			// and skips its firmware write.
			DivideRatio = Firmware.ClockFrequencyMultiplier;
			// These defaults depend on the scope type. ClockRate also writes the firmware clock
			// frequency as the value times 100; DataRate only sets the table.
			ClockRate = (ScopeOptionManager.Instance.Is60GHzScope ? 26562500.0 : 6445313.0);
			DataRate = (ScopeOptionManager.Instance.Is60GHzScope ? 106250000 : 25781250);
			AutoDetectDivideRatioEnabled = GetParameter(ScopeParameterID.DivideRatioAutoDetect).GetDefaultValue() == 1;
			EventStatus = Scope.EventBits.None;
			EventStatusHistory = Scope.EventBits.None;
			EventTransitions = Scope.EventBits.None;
			EventPTransitionEnable = Scope.EventBits.None;
			EventNTransitionEnable = Scope.EventBits.None;
			ScopeStatusRegister.Initialize();
			RedrawReference = false;
			RedrawGNDBitmapRequested = false;
			CalibrationRequestedBySamplingRateChanged = false;
			UIDisabled = false;
			IsAppTriggerChanging = false;
			ChannelMathChanging = false;
			NumberOfSamplesDisabled = false;
			CustomPhaseFactor = null;
			CustomNumberOfSamples = 0;
			// Each channel is reset after the global settings. UpdateParameterSamplingMode must
			// follow, because it checks the channels' signal types.
			Array channelArray = Scope.ChannelArray;
			for (int i = 0; i < channelArray.Length; i++)
			{
				Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
				this[channel].Initialize();
			}
			UpdateParameterSamplingMode();
			CRUMode = (Scope.CRUMode)GetParameter(ScopeParameterID.CRUMode).GetDefaultValue();
			CRURateStandard = (Scope.CRURate)GetParameter(ScopeParameterID.CRURateStandard).GetDefaultValue();
			CRURate = GetParameter(ScopeParameterID.CRURate).GetDefaultValueLong();
			CRULoopBandwidth = (Scope.CRULoopBandwidth)GetParameter(ScopeParameterID.CRULoopBandwidth).GetDefaultValue();
			CRUMonitorStatus = Scope.CRULockStatus.Invalid;
			CRUMonitorRate = 0L;
			CRUAutoRelock = true;
			ExternalCRUMode = (Scope.ExternalCRUMode)GetParameter(ScopeParameterID.ExternalCRUMode).GetDefaultValue();
			ExternalCRURateStandard = (Scope.ExternalCRURate)GetParameter(ScopeParameterID.ExternalCRURateStandard).GetDefaultValue();
			ExternalCRURate = GetParameter(ScopeParameterID.ExternalCRURate).GetDefaultValue();
			ExternalCRULoopBandwidth = (Scope.ExternalCRULoopBandwidth)GetParameter(ScopeParameterID.ExternalCRULoopBandwidth).GetDefaultValue();
			ExternalCRUMonitorStatus = Scope.ExternalCRULockStatus.Invalid;
			ExternalCRUMonitorRate = 0L;
			// The 53G target is chosen only when the 53G option is installed and the 26G option is
			// not. Any other combination, including neither option, gives 26G.
			TrackingTargetCRU = ((!IsCRU26G() && IsCRU53G()) ? Scope.TrackingTargetCRU.CRU53G : Scope.TrackingTargetCRU.CRU26G);
			ExternalCRUAutoRelock = true;
			AdvancedPDJMeasurement = Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedPDJMeasurement).GetDefaultValue());
			AdvancedPDJFilter = (Scope.PDJFilterType)GetParameter(ScopeParameterID.AdvancedPDJFilter).GetDefaultValue();
			AdvancedJitterMeasureEdgeType = (Scope.MeasureEdgeType)GetParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType).GetDefaultValue();
			AdvancedJitterPJCalculation = Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedPJCalculation).GetDefaultValue());
			AdvancedEstimatedRJPJHistogram = Convert.ToBoolean(GetParameter(ScopeParameterID.EstimatedRJDJPJHistogram).GetDefaultValue());
			AdvancedJitterDDJHistogramAllEdge = Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramAllEdge).GetDefaultValue());
			AdvancedJitterDDJHistogramRiseEdge = Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramRiseEdge).GetDefaultValue());
			AdvancedJitterDDJHistogramFallEdge = Convert.ToBoolean(GetParameter(ScopeParameterID.AdvancedDDJHistogramFallEdge).GetDefaultValue());
			TJMeasurementBER = (Scope.TJMeasurementBERType)GetParameter(ScopeParameterID.TJMeasurementBER).GetDefaultValue();
			FixedRJSelect = Convert.ToBoolean(GetParameter(ScopeParameterID.FixedRJSelect).GetDefaultValue());
			FixedRJValue = GetParameter(ScopeParameterID.FixedRJValue).GetDefaultValueDouble();
			JitterCorrectionFactor = Convert.ToBoolean(GetParameter(ScopeParameterID.JitterCorrectionFactor).GetDefaultValue());
			RJScaleValue = GetParameter(ScopeParameterID.RJScaleValue).GetDefaultValueDouble();
			RJrmsValue = GetParameter(ScopeParameterID.RJrmsValue).GetDefaultValueDouble();
			JitterCrossingType = (Scope.CrossingType)GetParameter(ScopeParameterID.JitterCrossingType).GetDefaultValue();
			PAM4SampleTiming = (Scope.SampleTimingType)GetParameter(ScopeParameterID.PAM4SampleTiming).GetDefaultValue();
			EyeCenterType = (Scope.EyeCenterType)GetParameter(ScopeParameterID.EyeCenterType).GetDefaultValue();
			LinearityDefinition = (Scope.LinearityDefinitinoType)GetParameter(ScopeParameterID.LinearityDefinition).GetDefaultValue();
			EyeOpeningDefinition = (Scope.EyeOpeningDefinitionType)GetParameter(ScopeParameterID.EyeOpeningDefinition).GetDefaultValue();
			TargetSER = (Scope.TargetSERType)GetParameter(ScopeParameterID.TargetSER).GetDefaultValue();
			OptimizeThresholdEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.OptimizeThresholdEnable).GetDefaultValue());
			OptimizeTDECQHistogramEnabled = Convert.ToBoolean(GetParameter(ScopeParameterID.OptimizeTDECQHistogram).GetDefaultValue());
			CTLEFileName = "N/A";
			CTLE = new CTLE(Scope.DefaultTap);
			// Resets every de-embedding slot listed in the enum, which also drops any loaded
			// S-parameters.
			Scope.DeEmbeddingNumber[] array = (Scope.DeEmbeddingNumber[])Enum.GetValues(typeof(Scope.DeEmbeddingNumber));
			foreach (Scope.DeEmbeddingNumber number in array)
			{
				this[number].Initialize();
			}
			AntialiasingFilter = Convert.ToBoolean(GetParameter(ScopeParameterID.AntialiasingFilter).GetDefaultValue());
			AllSelect = Convert.ToBoolean(GetParameter(ScopeParameterID.AllSelect).GetDefaultValue());
			// A single-channel configuration forces the Single display type; otherwise the table
			// default applies.
			DisplayType = ((!SingleChannelEnabled) ? ((Scope.DisplayType)GetParameter(ScopeParameterID.DisplayType).GetDefaultValue()) : Scope.DisplayType.Single);
			PeakPowerDefinition = (Scope.PeakPowerDefinitionType)GetParameter(ScopeParameterID.PeakPowerDefinition).GetDefaultValue();
			PeakPowerDefinitionExponent = GetParameter(ScopeParameterID.PeakPowerDefinitionExponent).GetDefaultValue();
			PeakPowerDefinitionMantissa = GetParameter(ScopeParameterID.PeakPowerDefinitionMantissa).GetDefaultValueDouble();
			PeakPowerHitRatio = GetParameter(ScopeParameterID.PeakPowerHitRatio).GetDefaultValueDouble();
			AdjustmentLimit = GetParameter(ScopeParameterID.AdjustmentLimit).GetDefaultValueDouble();
			HistogramSpacing = GetParameter(ScopeParameterID.HistogramSpacing).GetDefaultValueDouble();
			TempUserLabelRectX = GetParameter(ScopeParameterID.TempUserLabelRectX).GetDefaultValue();
			TempUserLabelRectY = GetParameter(ScopeParameterID.TempUserLabelRectY).GetDefaultValue();
		}

		public ScopeParameter GetParameter(ScopeParameterID id)
		{
			return ParameterTable[id];
		}

		public ScopeParameterID GetActiveChannelParamID(ScopeParameterID paramID)
		{
			return paramID.GetChannelID(InnerActiveChannel);
		}

		public ScopeParameter GetActiveChannelParameter(ScopeParameterID paramID)
		{
			return this[InnerActiveChannel].GetParameter(paramID);
		}

		/// <summary>
		/// Returns ALL when AllSelect is on, otherwise ACTIVE. ToChannelTypeOnGUI below likewise
		/// reports ALL, or the given channel's own type.
		/// </summary>
		public Scope.ChannelType ChannelTypeGUI
		{
			get
			{
				if (!AllSelect)
				{
					return Scope.ChannelType.ACTIVE;
				}
				return Scope.ChannelType.ALL;
			}
		}

		public Scope.ChannelType ToChannelTypeOnGUI(Scope.Channel channel)
		{
			if (!AllSelect)
			{
				return channel.ToChannelType();
			}
			return Scope.ChannelType.ALL;
		}

		/// <summary>
		/// Maps PPG or ED numbers 1 to 4 to the fixed slot indices 0, 1, 7 and 8 of the unit info,
		/// then returns the first channel handle of that slot's module. Any other source leaves the
		/// pointer at zero, and an empty slot also gives IntPtr.Zero.
		/// </summary>
		public IntPtr GetTrackingSource(Scope.TrackingSource trackingSource)
		{
			IntPtr ptr = AppMngWrapper.AmIfGetUnitInfo(Module);
			AppMngWrapper.AEUNITINFO structure = default(AppMngWrapper.AEUNITINFO);
			structure = (AppMngWrapper.AEUNITINFO)Marshal.PtrToStructure(ptr, ((object)structure).GetType());
			IntPtr intPtr = IntPtr.Zero;
			switch (trackingSource)
			{
			case Scope.TrackingSource.PPG1:
			case Scope.TrackingSource.ED1:
				intPtr = structure.AESLOTINFOSlotInfo[0];
				break;
			case Scope.TrackingSource.PPG2:
			case Scope.TrackingSource.ED2:
				intPtr = structure.AESLOTINFOSlotInfo[1];
				break;
			case Scope.TrackingSource.PPG3:
			case Scope.TrackingSource.ED3:
				intPtr = structure.AESLOTINFOSlotInfo[7];
				break;
			case Scope.TrackingSource.PPG4:
			case Scope.TrackingSource.ED4:
				intPtr = structure.AESLOTINFOSlotInfo[8];
				break;
			}
			if (intPtr == IntPtr.Zero)
			{
				return IntPtr.Zero;
			}
			AppMngWrapper.AESLOTINFO structure2 = default(AppMngWrapper.AESLOTINFO);
			structure2 = (AppMngWrapper.AESLOTINFO)Marshal.PtrToStructure(intPtr, ((object)structure2).GetType());
			AppMngWrapper.AEMODULEINFO structure3 = default(AppMngWrapper.AEMODULEINFO);
			structure3 = (AppMngWrapper.AEMODULEINFO)Marshal.PtrToStructure(structure2.AEMODULEINFOModuleInfo, ((object)structure3).GetType());
			AppMngWrapper.AECHANNELINFO structure4 = default(AppMngWrapper.AECHANNELINFO);
			structure4 = (AppMngWrapper.AECHANNELINFO)Marshal.PtrToStructure(structure2.AECHANNELINFOChannelInfo[0], ((object)structure4).GetType());
			return structure4.hChannel;
		}

		/// <summary>
		/// Copies two extinction-ratio correction values per channel from the firmware. The power
		/// dependency arrives as an unsigned 16-bit pattern: 65535 is taken as 0, and other values
		/// above 255 are read as negative by subtracting 65536, so 65530 becomes -6. Values from 0
		/// to 255 pass through unchanged.
		/// </summary>
		public void ReadSamplerCorrections()
		{
			Array channelArray = Scope.ChannelArray;
			for (int i = 0; i < channelArray.Length; i++)
			{
				Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
				this[channel].FilterExRCorrectionFactor = Firmware[channel].ExtinctionRatioFilterCorrection;
				this[channel].FilterExRPowerCorrectionFactor = Firmware[channel].ExtinctionRatioPowerDependency;
				if (this[channel].FilterExRPowerCorrectionFactor == 65535.0)
				{
					this[channel].FilterExRPowerCorrectionFactor = 0.0;
				}
				else if (this[channel].FilterExRPowerCorrectionFactor > 255.0)
				{
					this[channel].FilterExRPowerCorrectionFactor -= 65536.0;
				}
			}
		}

		private ScopeParameterTable ParameterTable { get; set; }

		/// <summary>
		/// Rebuilds the UI sampling mode choices. With the jitter option installed, a fourth entry,
		/// Advanced Jitter with value 3, is added, and the enabled list gets one value when any
		/// existing channel is PAM4 and a different value otherwise. Without the option the
		/// three-entry list is used, and the enabled list is left as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void UpdateParameterSamplingMode()
		{
			ScopeParameter parameter = GetParameter(ScopeParameterID.SamplingModeUI);
			if (IsSettingSamplingModeJitter())
			{
				parameter.UpdateSelectionList(new List<Tuple<string, int>>
				{
					new Tuple<string, int>("Eye", 0),
					new Tuple<string, int>("Pulse", 1),
					new Tuple<string, int>("Coherent Eye", 2),
					new Tuple<string, int>("Advanced Jitter", 3)
				});
				parameter.ColumnCount = 4;
				if (Any(delegate(ScopeChannelData data)
				{
					Scope.SignalType signalType = (Scope.SignalType)data.SignalType;
					return signalType.IsPAM4();
				}))
				{
					parameter.SelectionEnabledList.Clear();
					parameter.SelectionEnabledList.Add(7);
				}
				else
				{
					parameter.SelectionEnabledList.Clear();
					parameter.SelectionEnabledList.Add(15);
				}
			}
			else
			{
				parameter.UpdateSelectionList(new List<Tuple<string, int>>
				{
					new Tuple<string, int>("Eye", 0),
					new Tuple<string, int>("Pulse", 1),
					new Tuple<string, int>("Coherent Eye", 2)
				});
				parameter.ColumnCount = 3;
			}
		}

		/// <summary>
		/// Mode value 0 offers 1350, 2048 and 4050 samples; every other mode offers powers of two
		/// from 512 to 16384. The overload below replaces the list with a single fixed entry.
		/// </summary>
		public void UpdateParameterNumberOfSample()
		{
			ScopeParameter parameter = GetParameter(ScopeParameterID.NumberOfSamples);
			if ((int)SamplingMode == 0)
			{
				parameter.UpdateSelectionList(new List<Tuple<string, int>>
				{
					new Tuple<string, int>("1350", 1350),
					new Tuple<string, int>("2048", 2048),
					new Tuple<string, int>("4050", 4050)
				});
			}
			else
			{
				parameter.UpdateSelectionList(new List<Tuple<string, int>>
				{
					new Tuple<string, int>("512", 512),
					new Tuple<string, int>("1024", 1024),
					new Tuple<string, int>("2048", 2048),
					new Tuple<string, int>("4096", 4096),
					new Tuple<string, int>("8192", 8192),
					new Tuple<string, int>("16384", 16384)
				});
			}
		}

		public void UpdateParameterNumberOfSample(int samples)
		{
			GetParameter(ScopeParameterID.NumberOfSamples).UpdateSelectionList(new List<Tuple<string, int>>
			{
				new Tuple<string, int>(samples.ToString(), samples)
			});
		}

		/// <summary>
		/// Installed as each channel's UpdateScopeInfoDelegate by the constructor. It clears the
		/// channel's enabled wavelength list and refills it from the input kind and the options.
		/// For SMF the result depends on a 60 GHz scope, on the 850 nm SMF option (split by whether
		/// any SMF VCSEL correction is valid), or on neither. MMF gets one fixed entry, and a
		/// combined SMF/MMF input uses the 850 nm split. Any other info value leaves the list
		/// empty.
		/// </summary>
		private void UpdateParameterWavelength(Scope.Channel channel, AppMngWrapper.ScopeInfo info)
		{
			ScopeParameter parameter = GetParameter(ScopeParameterID.Wavelength.GetChannelID(channel));
			parameter.SelectionEnabledList.Clear();
			switch (info)
			{
			case AppMngWrapper.ScopeInfo.OpticalSMF:
				if (ScopeOptionManager.Instance.Is60GHzScope)
				{
					parameter.SelectionEnabledList.Add(63);
				}
				else if (IsMeasureWavelength850nmSMF(channel))
				{
					if (IsValidAnySMFVCSELCorrectionValue)
					{
						parameter.SelectionEnabledList.Add(224);
						parameter.SelectionEnabledList.Add(31);
					}
					else
					{
						parameter.SelectionEnabledList.Add(224);
						parameter.SelectionEnabledList.Add(30);
					}
				}
				else
				{
					parameter.SelectionEnabledList.Add(96);
					parameter.SelectionEnabledList.Add(30);
				}
				break;
			case AppMngWrapper.ScopeInfo.OpticalMMF:
				parameter.SelectionEnabledList.Add(31);
				break;
			case AppMngWrapper.ScopeInfo.OpticalSMFMMF:
				if (IsMeasureWavelength850nmSMF(channel))
				{
					if (IsValidAnySMFVCSELCorrectionValue)
					{
						parameter.SelectionEnabledList.Add(255);
						parameter.SelectionEnabledList.Add(31);
					}
					else
					{
						parameter.SelectionEnabledList.Add(255);
						parameter.SelectionEnabledList.Add(30);
					}
				}
				else
				{
					parameter.SelectionEnabledList.Add(127);
					parameter.SelectionEnabledList.Add(30);
				}
				break;
			}
		}

		/// <summary>
		/// Rebuilds the filter choices of each existing channel. For optical channels the result
		/// depends on the scope type, on digital filter selection (which needs fast coherent eye
		/// mode) and on the UG195 correction. For electrical channels it depends on digital filter
		/// selection, the UG198 correction and the additional electrical filter flag. A channel
		/// that is neither optical nor electrical is left with an empty list.
		/// </summary>
		private void UpdateParameterFilter()
		{
			Array channelArray = Scope.ChannelArray;
			for (int i = 0; i < channelArray.Length; i++)
			{
				Scope.Channel channel = (Scope.Channel)channelArray.GetValue(i);
				if (!this[channel].Exist)
				{
					continue;
				}
				ScopeParameter parameter = this[channel].GetParameter(ScopeParameterID.FilterSelection);
				parameter.SelectionEnabledList.Clear();
				if (this[channel].IsOptical)
				{
					if (ScopeOptionManager.Instance.Is60GHzScope)
					{
						if (IsSelectDigitalFilter())
						{
							parameter.SelectionEnabledList.Add(255);
							parameter.SelectionEnabledList.Add(3);
						}
						else
						{
							parameter.SelectionEnabledList.Add(1);
						}
					}
					else if (IsSelectDigitalFilter() && IsValidUG195CorrectionValue)
					{
						parameter.SelectionEnabledList.Add(255);
						parameter.SelectionEnabledList.Add(255);
						parameter.SelectionEnabledList.Add(255);
					}
					else
					{
						parameter.SelectionEnabledList.Add(31);
					}
				}
				else if (this[channel].IsElectrical)
				{
					if (IsSelectDigitalFilter() && IsValidUG198CorrectionValue)
					{
						if (AdditionalElectricalFilterEnabled)
						{
							parameter.SelectionEnabledList.Add(15);
						}
						else
						{
							parameter.SelectionEnabledList.Add(7);
						}
					}
					else
					{
						parameter.SelectionEnabledList.Add(1);
					}
				}
			}
		}

		/// <summary>
		/// Pairs the monitor ADC reading from the channel's port with the channel's optical power
		/// reported by the firmware.
		/// </summary>
		public Tuple<double, double> GetADCandPower(Scope.Channel ch)
		{
			return new Tuple<double, double>(Firmware.ReadMonitorADC(GetADCPort(ch)), Firmware[ch].OpticalPower);
		}

		/// <summary>
		/// In quad mode, channels A to D map to ports 7 to 10 in order. Otherwise the mapping
		/// depends on the fiber: SMF uses 7, 9, 8 and 10, and other fibers use 8, 10, 7 and 9.
		/// Unknown channels fall back to 7.
		/// </summary>
		private int GetADCPort(Scope.Channel ch)
		{
			if (QuadChannelEnabled)
			{
				switch (ch)
				{
				case Scope.Channel.A:
					return 7;
				case Scope.Channel.B:
					return 8;
				case Scope.Channel.C:
					return 9;
				case Scope.Channel.D:
					return 10;
				default:
					return 7;
				}
			}
			if (this[ch].Fiber == Scope.OEInputConnectorType.SMF)
			{
				switch (ch)
				{
				case Scope.Channel.A:
					return 7;
				case Scope.Channel.B:
					return 9;
				case Scope.Channel.C:
					return 8;
				case Scope.Channel.D:
					return 10;
				default:
					return 7;
				}
			}
			switch (ch)
			{
			case Scope.Channel.A:
				return 8;
			case Scope.Channel.B:
				return 10;
			case Scope.Channel.C:
				return 7;
			case Scope.Channel.D:
				return 9;
			default:
				return 7;
			}
		}

		public bool IsSamplingAutoCalc()
		{
			return ScopeOptionManager.Instance.IsMeasureElectricalOptical;
		}

		/// <summary>
		/// Most checks from here on follow one pattern: an installed option from
		/// ScopeOptionManager, then a further restriction to fast coherent eye mode where the
		/// measurement needs it.
		/// </summary>
		public bool IsMeasureNRZPAM4Equalizer()
		{
			bool isMeasureElectricalOptical = ScopeOptionManager.Instance.IsMeasureElectricalOptical;
			if (isMeasureElectricalOptical)
			{
				isMeasureElectricalOptical = IsFastCoherentEyeMode;
			}
			return isMeasureElectricalOptical;
		}

		public bool IsMeasureMMFEmulation()
		{
			bool isMeasureMMFEmulation = ScopeOptionManager.Instance.IsMeasureMMFEmulation;
			if (isMeasureMMFEmulation)
			{
				isMeasureMMFEmulation = IsFastCoherentEyeMode;
			}
			return isMeasureMMFEmulation;
		}

		public bool IsSettingSignalTypePAM4()
		{
			return ScopeOptionManager.Instance.IsSettingSignalTypePAM4;
		}

		/// <summary>
		/// Needs both the electrical-optical and PAM4 options. A PAM4 channel then qualifies in
		/// fast coherent eye mode. An NRZ channel qualifies only when PreRelease is also set. Any
		/// other signal type never qualifies.
		/// </summary>
		public bool IsMeasurePAM4Equalizer(Scope.Channel channel)
		{
			bool flag = ScopeOptionManager.Instance.IsMeasureElectricalOptical && ScopeOptionManager.Instance.IsSettingSignalTypePAM4;
			if (flag)
			{
				Scope.SignalType signalType = (Scope.SignalType)this[channel].SignalType;
				if (!signalType.IsPAM4())
				{
					Scope.SignalType signalType2 = (Scope.SignalType)this[channel].SignalType;
					flag = (signalType2.IsNRZ() && PreRelease) && IsFastCoherentEyeMode;
				}
				else
				{
					flag = IsFastCoherentEyeMode;
				}
			}
			return flag;
		}

		public bool IsSettingPAM4TDECQ()
		{
			return ScopeOptionManager.Instance.IsMeasureElectricalOptical && ScopeOptionManager.Instance.IsSettingSignalTypePAM4;
		}

		public bool IsMeasureLinearityCorrection()
		{
			if (!ScopeOptionManager.Instance.IsMeasureElectricalOptical)
			{
				return ScopeOptionManager.Instance.IsSettingSignalTypePAM4;
			}
			return true;
		}

		public bool IsSettingPatternLock()
		{
			return ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
		}

		/// <summary>
		/// Optical channels need the optical equalizer option, and every other channel needs the
		/// electrical equalizer option; either result is then limited to fast coherent eye mode.
		/// </summary>
		public bool IsMeasureDeembedding(Scope.Channel channel)
		{
			bool flag;
			if (this[channel].IsOptical)
			{
				flag = ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
			}
			else
			{
				flag = ScopeOptionManager.Instance.IsMeasureElectricalEqualizer;
			}
			if (flag)
			{
				flag = IsFastCoherentEyeMode;
			}
			return flag;
		}

		public bool IsSelectDigitalFilter()
		{
			bool isMeasureOpticallEqualizer = ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
			if (isMeasureOpticallEqualizer)
			{
				isMeasureOpticallEqualizer = IsFastCoherentEyeMode;
			}
			return isMeasureOpticallEqualizer;
		}

		public bool IsMeasureAnyItem()
		{
			if (!ScopeOptionManager.Instance.IsSettingSignalTypePAM4)
			{
				return ScopeOptionManager.Instance.IsSettingSamplingModeJitter;
			}
			return true;
		}

		public bool IsSaveWaveformData()
		{
			bool isMeasureOpticallEqualizer = ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
			if (isMeasureOpticallEqualizer)
			{
				isMeasureOpticallEqualizer = IsFastCoherentEyeMode;
			}
			return isMeasureOpticallEqualizer;
		}

		public bool IsMeasureRINOMA()
		{
			return ScopeOptionManager.Instance.IsMeasureOpticallEqualizer;
		}

		public bool IsSettingLowSNR()
		{
			bool isSettingLowSNR = ScopeOptionManager.Instance.IsSettingLowSNR;
			if (isSettingLowSNR)
			{
				isSettingLowSNR = IsFastCoherentEyeMode;
			}
			return isSettingLowSNR;
		}

		public bool IsSettingFastSampling()
		{
			bool isSettingFastSampling = ScopeOptionManager.Instance.IsSettingFastSampling;
			if (isSettingFastSampling)
			{
				isSettingFastSampling = IsFastCoherentEyeMode;
			}
			return isSettingFastSampling;
		}

		public bool IsMeasureWavelength850nmSMF(Scope.Channel channel)
		{
			bool result = false;
			if (this[channel].IsOptical)
			{
				result = ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF;
			}
			return result;
		}

		public bool IsMeasureCTLE()
		{
			bool isMeasureElectricalEqualizer = ScopeOptionManager.Instance.IsMeasureElectricalEqualizer;
			if (isMeasureElectricalEqualizer)
			{
				isMeasureElectricalEqualizer = IsFastCoherentEyeMode;
			}
			return isMeasureElectricalEqualizer;
		}

		/// <summary>
		/// Returns false for a non-electrical channel before any option is consulted.
		/// </summary>
		public bool IsSelectElectricalDigitalFilter(Scope.Channel channel)
		{
			bool result = false;
			if (this[channel].IsElectrical)
			{
				result = ScopeOptionManager.Instance.IsMeasureElectricalEqualizer;
			}
			if (result)
			{
				result = IsFastCoherentEyeMode;
			}
			return result;
		}

		public bool IsSettingSamplingModeJitter()
		{
			return ScopeOptionManager.Instance.IsSettingSamplingModeJitter;
		}

		/// <summary>
		/// True only when channels A and B both report Electrical info.
		/// </summary>
		public bool IsSelectElectrical2ch()
		{
			if (AppMngWrapper.ScopeInfo.Electrical == this[Scope.Channel.A].ScopeInfo)
			{
				return AppMngWrapper.ScopeInfo.Electrical == this[Scope.Channel.B].ScopeInfo;
			}
			return false;
		}

		public bool IsSelectCRUTracking()
		{
			if (ScopeOptionManager.Instance.IsCRU26G)
			{
				return true;
			}
			return ScopeOptionManager.Instance.IsCRU53G;
		}

		public bool IsCRU26G()
		{
			return ScopeOptionManager.Instance.IsCRU26G;
		}

		public bool IsCRU53G()
		{
			return ScopeOptionManager.Instance.IsCRU53G;
		}

		/// <summary>
		/// True only when both the 26G and the 53G CRU options are installed.
		/// </summary>
		public bool IsCRU26G53G()
		{
			if (ScopeOptionManager.Instance.IsCRU26G)
			{
				return ScopeOptionManager.Instance.IsCRU53G;
			}
			return false;
		}

		public bool IsSettingPrecissionTrigger()
		{
			return ScopeOptionManager.Instance.IsSettingPrecisionTrigger;
		}

		/// <summary>
		/// Any one of CTLE, PAM4 equalizer or de-embedding is enough. They are tried in that order,
		/// and the later checks are skipped once one returns true.
		/// </summary>
		public bool IsMeasureAnyEqualizer(Scope.Channel channel)
		{
			if (!IsMeasureCTLE() && !IsMeasurePAM4Equalizer(channel))
			{
				return IsMeasureDeembedding(channel);
			}
			return true;
		}
	}
}
