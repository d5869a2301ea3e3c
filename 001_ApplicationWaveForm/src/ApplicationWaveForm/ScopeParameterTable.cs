/*
 * Builds and holds the scope's table of settings: a dictionary from ScopeParameterID to
 * ScopeParameter that the rest of the program reads through the indexer. The constructor registers
 * the fixed parameters and sets their defaults, ranges, units and column counts. Many of them are
 * registered once per entry of Scope.ChannelArray, under IDs derived by
 * ScopeParameterIDExtension.GetChannelID. InitializeScopeParameterSettingWavelength and
 * InitializeScopeParameterSettings add the hardware-dependent entries later, from option flags and
 * a ScopeData. Because AddParameter rejects any ID already present, each of these can run only
 * once per table, and Initialize then calls Initialize on every entry registered so far.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace ApplicationWaveForm
{
    using ParameterType = AppMngWrapper.ParameterType;
    using ParamUnits = AppMngWrapper.ParamUnits;
    using UnitConversionAndType = AppMngWrapper.UnitConversionAndType;

    /// <summary>
    /// ScopeParameterテーブルを表すクラスです。
    /// </summary>
    class ScopeParameterTable
    {
        #region 内部メンバ変数

        /// <summary>
        /// Parameterテーブルを取得または設定します。
        /// </summary>
        Dictionary<ScopeParameterID, ScopeParameter> ParameterTable { get; set; }
        #endregion

        #region 定数
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM0 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-400k)",0),
            new Tuple<string,int>("HP0+LP\n(10-400k)",1),
            new Tuple<string,int>("HP1+LP\n(100-400k)",2),
            new Tuple<string,int>("HP2+LP\n(20k-400k)",4),
            new Tuple<string,int>("HP+LP\n(12k-400k)",5),
        };
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM1 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-1.3M)",0),
            new Tuple<string,int>("HP0+LP\n(10-1.3M)",1),
            new Tuple<string,int>("HP1+LP\n(500-1.3M)",2),
            new Tuple<string,int>("HP2+LP\n(65k-1.3M)",4),
            new Tuple<string,int>("HP+LP\n(12k-1.3M)",5),
            new Tuple<string,int>("LP\'\n(-500)",7),
            new Tuple<string,int>("HP0+LP\'\n(10-500)",8),
        };
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM4 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-5M)",0),
            new Tuple<string,int>("HP0+LP\n(10-5M)",1),
            new Tuple<string,int>("HP1+LP\n(1k-5M)",2),
            new Tuple<string,int>("HP2+LP\n(250k-5M)",4),
            new Tuple<string,int>("HP+LP\n(12k-5M)",5),
            new Tuple<string,int>("LP\'\n(-1k)",7),
            new Tuple<string,int>("HP0+LP\'\n(10-1k)",8),
        };
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM16 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-20M)",0),
            new Tuple<string,int>("HP0+LP\n(10-20M)",1),
            new Tuple<string,int>("HP1+LP\n(5k-20M)",2),
            new Tuple<string,int>("HP2+LP\n(1M-20M)",4),
            new Tuple<string,int>("HP+LP\n(12k-20M)",5),
            new Tuple<string,int>("LP\'\n(-5k)",7),
            new Tuple<string,int>("HP0+LP\'\n(10-5k)",8),
        };
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM64 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-80M)",0),
            new Tuple<string,int>("HP0+LP\n(10-80M)",1),
            new Tuple<string,int>("HP1+LP\n(20k-80M)",2),
            new Tuple<string,int>("HP1\'+LP\n(10k-80M)",3),
            new Tuple<string,int>("HP2+LP\n(4M-80M)",4),
            new Tuple<string,int>("HP+LP\n(12k-80M)",5),
            new Tuple<string,int>("HP\'+LP\n(50k-80M)",6),
            new Tuple<string,int>("LP\'\n(-20k)",7),
            new Tuple<string,int>("HP0+LP\'\n(10-20k)",8),
        };
        /// <summary>
        /// PDJ Filter のListです。
        /// </summary>
        public static readonly List<Tuple<string, int>> PDJFilter_STM256 = new List<Tuple<string, int>>()
        {
            new Tuple<string,int>("LP\n(-320M)",0),
            new Tuple<string,int>("HP1+LP\n(80k-320M)",2),
            new Tuple<string,int>("HP1\'+LP\n(20k-320M)",3),
            new Tuple<string,int>("HP2+LP\n(16M-320M)",4),
        };
        #endregion
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScopeParameterTable()
        {
            // The dictionary must exist before the first AddParameter call, because every
            // registration checks it for duplicates and then inserts into it. The rest of the
            // constructor runs in a fixed order. Steps that read an entry back through the
            // indexer, such as the temporary label copies near the end, need that entry to have
            // been added earlier, or they get null.
            ParameterTable = new Dictionary<ScopeParameterID, ScopeParameter>();

            // Registers one Signal Type parameter for each entry of Scope.ChannelArray, each under
            // the ID that GetChannelID derives from the base ID and the channel. The base
            // SignalType ID itself is never added, so looking it up through the indexer yields
            // null; callers must ask for a channel-specific ID.
            AddParameterChannels(ScopeParameterID.SignalType
                , "Signal Type"
                , new List<string>()
                {
                   "NRZ", "PAM4",
                });

            // A global entry stored under the base ID itself. A string list carries labels only,
            // while tuple lists such as the next entry pair each label with its own integer. No
            // default is set here, so the parameter keeps whatever ScopeParameter gives itself on
            // construction.
            AddParameter(new ScopeParameter(ScopeParameterID.SamplingMode
                , "Sampling Mode"
                , new List<string>()
                { "Eye", "Pulse", "Coherent Eye"}));

            // Each tuple pairs a label with an integer equal to the number shown, so a selection
            // maps straight to a sample count of 1350, 2048 or 4050. No default is assigned in
            // this class.
            AddParameter(new ScopeParameter(ScopeParameterID.AmplitudeSamples
                , "Number of Samples"
                , new List<Tuple<string, int>>()
                {
                    new Tuple<string,int>("1350",1350),
                    new Tuple<string,int>("2048",2048),
                    new Tuple<string,int>("4050",4050),
                }));

            AddParameter(new ScopeParameter(ScopeParameterID.SamplesPerUI
                , "Samples / UI", new List<Tuple<string, int>>()
                {
                    new Tuple<string,int>("8",8),
                    new Tuple<string,int>("16",16),
                    new Tuple<string,int>("32",32),
                    new Tuple<string,int>("64",64),
                    new Tuple<string,int>("128",128),
                }));
            // The value 8 lies past the last position of this five-entry list and equals the
            // integer paired with the first label "8". So for tuple lists the default is given as
            // the paired integer, not as a position.
            this[ScopeParameterID.SamplesPerUI].SetDefaultValue(8);

            // Per-channel accumulation type. ChangeParameterChannels below edits those channel
            // entries by looking them up through the indexer, so the Add call must come first;
            // otherwise the lookups return null and the action receives null.
            AddParameterChannels(ScopeParameterID.AccumulationType
                , "Accumulation Type"
                , new List<string>()
                {
                    "None", "Infinite", "Limited", "Persistency", "Averaging",
                });
            ChangeParameterChannels(ScopeParameterID.AccumulationType
                , (param) =>
                {
                    // Applied to every channel copy, laying the five accumulation choices out in
                    // two columns. No default is chosen here.
                    param.ColumnCount = 2;
                });

            // The four limit-type labels appear in the same order as the four per-channel limit
            // parameters registered right after: time, sample, waveform, then pattern.
            AddParameterChannels(ScopeParameterID.SamplingLimitType
                , "Limit Type"
                , new List<string>()
                {
                    "Time","Sample","Waveform","Pattern"
                });

            // The two-argument overload creates channel parameters with only an ID and a name.
            // Their type, unit, decimals, format and default are all filled in by the
            // ChangeParameterChannels call that follows, which must not be moved ahead of this
            // line.
            AddParameterChannels(ScopeParameterID.SamplingLimitTime
                , "Time Limit");
            ChangeParameterChannels(ScopeParameterID.SamplingLimitTime
                , (param) =>
                {
                    // The time limit is an unsigned value in seconds, shown with one decimal
                    // through Digit 1 and format "0.0". It defaults to 10.0, and no minimum or
                    // maximum is set here.
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.Unit = ParamUnits.AE_PARAMUNIT_ID_S;
                    param.Digit = 1;
                    param.TextFormat = "0.0";
                    param.SetDefaultValueDouble(10);
                });

            AddParameterChannels(ScopeParameterID.SamplingLimitSample
                , "Sample Limit");
            ChangeParameterChannels(ScopeParameterID.SamplingLimitSample
                , (param) =>
                {
                    // The sample limit defaults to 10 within 1 to 99999. The waveform and pattern
                    // limits that follow use a ceiling of 999999, ten times higher.
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValue(10);
                    param.SetMin(1);
                    param.SetMax(99999);
                });

            AddParameterChannels(ScopeParameterID.SamplingLimitWaveform
                , "Waveform Limit");
            ChangeParameterChannels(ScopeParameterID.SamplingLimitWaveform
                , (param) =>
                {
                    // The waveform limit defaults to 100, while the pattern limit in the next
                    // block defaults to 10. Both use the integer setters with the same 1 to 999999
                    // range.
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValue(100);
                    param.SetMin(1);
                    param.SetMax(999999);
                });
            
            AddParameterChannels(ScopeParameterID.SamplingLimitPattern
                , "Pattern Limit");
            ChangeParameterChannels(ScopeParameterID.SamplingLimitPattern
                , (param) =>
                {
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValue(10);
                    param.SetMin(1);
                    param.SetMax(999999);
                });

            // A global entry registered under the base ID, with no per-channel copies. No default
            // is set, so it starts wherever ScopeParameter leaves it.
            AddParameter(new ScopeParameter(ScopeParameterID.FastSampling
                , "Fast Sampling"
                , new List<string>()
                {
                    "Auto", "1x", "4x"
                }));

            AddParameter(new ScopeParameter(ScopeParameterID.InverseBackgroundColor
                , "Inverse background color"
                , new List<string>()
                {
                    "Off" , "On"
                }));

            AddParameter(new ScopeParameter(ScopeParameterID.WaveformsOnly
                , "Waveforms Only"
                , new List<string>()
                {
                    "Off", "On"
                }));

            AddParameter(new ScopeParameter(ScopeParameterID.DisplayInformation
                , "Preset Information"
                , new List<string>()
                {
                    "Off", "On"
                }));
            // Convert.ToInt32(true) yields 1, and in this two-entry Off/On list "On" sits at
            // position 1. The same idiom recurs throughout the class, with Convert.ToInt32(false)
            // giving 0 for the first label.
            this[ScopeParameterID.DisplayInformation].SetDefaultValue(Convert.ToInt32(true));

            AddParameter(new ScopeParameter(ScopeParameterID.WaveformColor
                , "Waveform Color"
                , new List<string>()
                {
                    "Color Grade", "Gray Scale"
                }));

            AddParameter(new ScopeParameter(ScopeParameterID.MaskColorSelect
                , "Mask Color"
                , new List<string>()
                {
                    "Purple", "Gray",
                }));
            // Position 0 is "Purple", the first of the two mask colours.
            this[ScopeParameterID.MaskColorSelect].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.OverloadWarning
                , "Valid Overload"
                , new List<string>()
                {
                    "Off", "On"
                }));
            // Overload warnings and, in the next block, questionable-eye warnings both default to
            // 1, the "On" position of their lists.
            this[ScopeParameterID.OverloadWarning].SetDefaultValue(Convert.ToInt32(true));

            AddParameter(new ScopeParameter(ScopeParameterID.QuestionableEyeWarning
                , "Valid Questionable Eye"
                , new List<string>()
                {
                    "Off", "On"
                }));
            this[ScopeParameterID.QuestionableEyeWarning].SetDefaultValue(Convert.ToInt32(true));

            // The action given to AddParameter runs before the parameter is inserted, so it must
            // work on its lambda argument rather than on this[...]. The upper bound is the
            // sampling data width, read once here and passed as a double value, so the stored
            // maximum is fixed at construction time.
            AddParameter(new ScopeParameter(ScopeParameterID.UserLabelRectX
                , "Label X")
                , (param) =>
                {
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValueDouble(0.0d);
                    param.SetMinDouble(0.0d);
                    param.SetMaxDouble((double)Scope.SamplingDataSize.Width);
                });
            // The same base ID is then also registered once per channel. AddParameter throws on
            // any duplicate, so this sequence only succeeds if GetChannelID yields an ID different
            // from the base for every channel. The global entry and each channel entry are
            // separate objects configured identically.
            AddParameterChannels(ScopeParameterID.UserLabelRectX, "Label X");
            ChangeParameterChannels(ScopeParameterID.UserLabelRectX, (param) =>
            {
                param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                param.SetDefaultValueDouble(0.0d);
                param.SetMinDouble(0.0d);
                param.SetMaxDouble((double)Scope.SamplingDataSize.Width);
            });

            // Label Y mirrors Label X, with the height of Scope.SamplingDataSize as its ceiling.
            // It is again one global entry plus one entry per channel, with matching settings
            // applied twice.
            AddParameter(new ScopeParameter(ScopeParameterID.UserLabelRectY
                , "Label Y")
                , (param) =>
                {
                    param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValueDouble(0.0d);
                    param.SetMinDouble(0.0d);
                    param.SetMaxDouble((double)Scope.SamplingDataSize.Height);
                });
            AddParameterChannels(ScopeParameterID.UserLabelRectY, "Label Y");
            ChangeParameterChannels(ScopeParameterID.UserLabelRectY, (param) =>
            {
                param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                param.SetDefaultValueDouble(0.0d);
                param.SetMinDouble(0.0d);
                param.SetMaxDouble((double)Scope.SamplingDataSize.Height);
            });

            // Created with an empty string list and three columns, then given its real choices by
            // UpdateSelectionList on the next line. The enabled list of this parameter is replaced
            // later in InitializeScopeParameterSettings, once channel presence is known from
            // ScopeData.
            AddParameter(new ScopeParameter(ScopeParameterID.ReferenceChannel
                , "Ref. Trace Channel"
                , new List<string>())
                { ColumnCount = 3 });
            // The integers combine per channel: "Ch A && Ch B" is 3 = 1 + 2 and "Ch A,B,C,D" is 15
            // = 1 + 2 + 4 + 8. So each single channel owns one bit, and a combined choice is the
            // sum of its members.
            this[ScopeParameterID.ReferenceChannel].UpdateSelectionList(
                new List<Tuple<string, int>>()
                {
                    new Tuple<string, int>("Ch A", 1),
                    new Tuple<string, int>("Ch B",2),
                    new Tuple<string, int>("Ch A && Ch B",3),
                    new Tuple<string, int>("Ch C",4),
                    new Tuple<string, int>("Ch D",8),
                    new Tuple<string, int>("Ch A,B,C,D",15),
                });

            // The nine-argument overload builds one numeric parameter per channel: default 1,
            // range 1 to 9999, no decimals and an empty format. Unlike the ChangeParameterChannels
            // pattern, AddParameterChannel applies default, minimum and maximum right after each
            // insertion.
            AddParameterChannels(ScopeParameterID.ConversionGain
                                         , "Conversion Gain"
                                         , 1
                                         , 1
                                         , 9999
                                         , ParameterType.AE_PARAMTYPE_UNSIGNEDNUM
                                         , ParamUnits.AE_PARAMUNIT_ID_VW
                                         , 0
                                         , "");

            // Responsivity defaults to 1 with bounds 1 to 65535, three decimals and format
            // "0.000". The bounds go through the integer SetMin and SetMax, not the Double
            // variants used elsewhere.
            AddParameterChannels(ScopeParameterID.Responsivity
                                , "Responsivity"
                                , 1
                                , 1
                                , 65535
                                , ParameterType.AE_PARAMTYPE_UNSIGNEDNUM
                                , ParamUnits.AE_PARAMUNIT_ID_AW
                                , 3
                                , "0.000");

            // A signed per-channel value in dBm with two decimals. Its default 0 and bounds -1000
            // and -200 pass through the integer SetDefaultValue, SetMin and SetMax calls inside
            // AddParameterChannel.
            AddParameterChannels(ScopeParameterID.InputPower
                                 , "Input Power"
                                 , 0
                                 , -1000
                                 , -200
                                 , ParameterType.AE_PARAMTYPE_SIGNEDNUM
                                 , ParamUnits.AE_PARAMUNIT_ID_DBM
                                 , 2
                                 , "0.00");
            // The Off/On switch and the factor registered next are separate per-channel entries.
            // No default is set for the switch, so it keeps the ScopeParameter starting value.
            AddParameterChannels(ScopeParameterID.ExtinctionRatioCorrectionEnabled
                                 , "Correction Factor Enabled"
                                 , new List<string>()
                                 {
                                     "Off", "On"
                                 });
            // The correction factor is a signed percentage with two decimals, defaulting to 0
            // within -999 to 999.
            AddParameterChannels(ScopeParameterID.ExtinctionRatioCorrection
                                 , "Correction Factor"
                                 , 0
                                 , -999
                                 , 999
                                 , ParameterType.AE_PARAMTYPE_SIGNEDNUM
                                 , ParamUnits.AE_PARAMUNIT_ID_PERCENT
                                 , 2
                                 , "0.00");

            // A per-channel linearity switch with no explicit default. The per-channel factor
            // configured next is a separate entry.
            AddParameterChannels(ScopeParameterID.LinearityCorrectionEnabled
                                 , "Linearity Correction Factor Enabled"
                                 , new List<string>()
                                 {
                                     "Off", "On"
                                 });

            // Configured entirely in the following ChangeParameterChannels call: signed, no unit,
            // three decimals, default 0, within -0.25 to 0.25. The Double setters are needed
            // because both bounds are fractional.
            AddParameterChannels(ScopeParameterID.UNUSE_LinearityOffsetCorrection
                                 , "Linearity Correction Factor");
            ChangeParameterChannels(ScopeParameterID.UNUSE_LinearityOffsetCorrection,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM;
                    param.Unit = ParamUnits.AE_PARAMUNIT_ID_NONE;
                    param.Digit = 3;
                    param.Round = 1;
                    param.Increment = 1;
                    param.TextFormat = "0.000";
                    param.SetDefaultValueDouble(0);
                    param.SetMinDouble(-0.25);
                    param.SetMaxDouble(0.25);
                });

            // The object initializer sets the display properties before AddParameter runs. The
            // numeric default and range are applied afterwards through the indexer, which works
            // only because the entry is already in the table by then.
            AddParameter(new ScopeParameter(ScopeParameterID.HistogramMarkerX1
                                 , "X1 Marker position") 
                                 { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                     Unit = ParamUnits.AE_PARAMUNIT_ID_UI,
                                     Digit = 2,
                                     Round = 1,
                                     Increment = 1,
                                     UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE,
                                     TextFormat = "### ### ### ##0.00" });
            // X1 defaults to 0.5 UI and X2 (next block) to 1.5 UI. The two markers therefore start
            // one UI apart inside a shared 0 to 65535 range.
            this[ScopeParameterID.HistogramMarkerX1].SetDefaultValueDouble(0.5);
            this[ScopeParameterID.HistogramMarkerX1].SetMinDouble(0);
            this[ScopeParameterID.HistogramMarkerX1].SetMaxDouble(65535);

            AddParameter(new ScopeParameter(ScopeParameterID.HistogramMarkerX2
                                 , "X2 Marker position") 
                                 { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                     Unit = ParamUnits.AE_PARAMUNIT_ID_UI,
                                     Digit = 2,
                                     Round = 1,
                                     Increment = 1,
                                     UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE,
                                     TextFormat = "### ### ### ##0.00" });
            this[ScopeParameterID.HistogramMarkerX2].SetDefaultValueDouble(1.5);
            this[ScopeParameterID.HistogramMarkerX2].SetMinDouble(0);
            this[ScopeParameterID.HistogramMarkerX2].SetMaxDouble(65535);

            // The Y markers are signed whole numbers, with Digit 0 and format "### ### ### ##0".
            // No unit is set and no range is given here.
            AddParameter(new ScopeParameter(ScopeParameterID.HistogramMarkerY1
                                 , "Y1 Histogram position - this value will be rounded for effective measurements") { ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                                     Digit = 0,
                                     TextFormat = "### ### ### ##0",
                                     Round = 1,
                                     UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE });
            // The default and the current value differ. SetDefaultValue stores 0 while
            // SetValueDouble sets the present value to 15000, and Y2 below repeats the same pair.
            this[ScopeParameterID.HistogramMarkerY1].SetDefaultValue(0);
            this[ScopeParameterID.HistogramMarkerY1].SetValueDouble(15000);

            AddParameter(new ScopeParameter(ScopeParameterID.HistogramMarkerY2
                                 , "Y2 Histogram position - this value will be rounded for effective measurements") { ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                                     Digit = 0,
                                     TextFormat = "### ### ### ##0",
                                     Round = 1,
                                     UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE });
            this[ScopeParameterID.HistogramMarkerY2].SetDefaultValue(0);
            this[ScopeParameterID.HistogramMarkerY2].SetValueDouble(15000);

            AddParameter(new ScopeParameter(ScopeParameterID.RecalculateOption
                                  , "Recalculate Option"
                                  , new List<string>()
                                  {
                                      "Clock Rate", "Symbol Rate"
                                  }));
            // The default comes from the Scope.RecalculateOption enum through Convert.ToInt32, so
            // it follows whatever integer ClockRate has in that enum.
            this[ScopeParameterID.RecalculateOption].SetDefaultValue(Convert.ToInt32(Scope.RecalculateOption.ClockRate));

            AddParameter(new ScopeParameter(ScopeParameterID.DivideRatio
                                             , "Divide Ratio")
            { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM });
            // The divide ratio is unsigned and limited to 1 through 99. No default is assigned in
            // this class.
            this[ScopeParameterID.DivideRatio].SetMin(1);
            this[ScopeParameterID.DivideRatio].SetMax(99);

            AddParameter(new ScopeParameter(ScopeParameterID.DivideRatioAutoDetect
                                             , "Divide Ratio Detect"
                                             , new List<string>()
                                             {
                                              "Off", "On"
                                             }));
            // Auto-detection of the divide ratio defaults to 1, the "On" position.
            this[ScopeParameterID.DivideRatioAutoDetect].SetDefaultValue(Convert.ToInt32(true));

            AddParameter(new ScopeParameter(ScopeParameterID.RiseFallTime
                                              , "Rise/Fall Time"
                                              , new List<string>()
                                              {
                                              "20/80%", "10/90%"
                                              }));
            // Default 0 selects "20/80%", the first label.
            this[ScopeParameterID.RiseFallTime].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.RiseFallTimeCorrectionEnabled
                                             , "Correction Time"
                                             , new List<string>()
                                             {
                                               "Off", "On"
                                             }));
            // Time correction is off by default (0, "Off"). The factor registered next is kept in
            // picoseconds from 0.0 to 9999.9 with one decimal.
            this[ScopeParameterID.RiseFallTimeCorrectionEnabled].SetDefaultValue(Convert.ToInt32(false));

            AddParameter(new ScopeParameter(ScopeParameterID.RiseFallTimeCorrectionFactor
                             , "Correction Factor")
            {
                ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_PS,
                Digit = 1,
                Round = 1,
                Increment = 1,
                UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE
            });
            this[ScopeParameterID.RiseFallTimeCorrectionFactor].SetDefaultValueDouble(0.0);
            this[ScopeParameterID.RiseFallTimeCorrectionFactor].SetMinDouble(0.0);
            this[ScopeParameterID.RiseFallTimeCorrectionFactor].SetMaxDouble(9999.9);


            AddParameter(new ScopeParameter(ScopeParameterID.EyeBoundaryOffsetFromCrossing
                             , "Offset from Crossing")
            {
                ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_UI,
                Digit = 2,
                Round = 1,
                Increment = 1,
                UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE
            });
            // The boundary offset defaults to 0.5 UI and the width (next block) to 0.2 UI. Both
            // are confined to 0 through 1.0 UI.
            this[ScopeParameterID.EyeBoundaryOffsetFromCrossing].SetDefaultValueDouble(0.5);
            this[ScopeParameterID.EyeBoundaryOffsetFromCrossing].SetMinDouble(0);
            this[ScopeParameterID.EyeBoundaryOffsetFromCrossing].SetMaxDouble(1.0);

            AddParameter(new ScopeParameter(ScopeParameterID.EyeBoundaryWidth
                             , "Width")
            {
                ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_UI,
                Digit = 2,
                Round = 1,
                Increment = 1,
                UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_NONE
            });
            this[ScopeParameterID.EyeBoundaryWidth].SetDefaultValueDouble(0.2);
            this[ScopeParameterID.EyeBoundaryWidth].SetMinDouble(0);
            this[ScopeParameterID.EyeBoundaryWidth].SetMaxDouble(1.0);

            AddParameter(new ScopeParameter(ScopeParameterID.NoiseMeasureArea
                                 , "Noise Measure Area"
                                 , new List<string>()
                                 {
                                     "Zero Level + One Level", "Zero Level", "One Level"
                                 }));
            // Default 0 selects "Zero Level + One Level", measuring both levels.
            this[ScopeParameterID.NoiseMeasureArea].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.TimeUnit
                                              ,"Unit"
                                        ,new List<string>()
                                        {
                                        "UI", "Time"
                                        }));
            // The default comes from Scope.TimeUnit.UI through Convert.ToInt32.
            this[ScopeParameterID.TimeUnit].SetDefaultValue(Convert.ToInt32(Scope.TimeUnit.UI));

            // No default is set, so the power source starts wherever ScopeParameter leaves it.
            AddParameter(new ScopeParameter(ScopeParameterID.AveragePowerSource, "Average Power Source"
                                ,new List<string>()
                                {
                                    "Power Monitor","Waveform"
                                }));
        
            AddParameter(new ScopeParameter(ScopeParameterID.AmplitudeTimeDisplayResult
                                , "Display Result"
                                , new List<string>()
                                {
                                    "Off", "On"
                                }));
            this[ScopeParameterID.AmplitudeTimeDisplayResult].SetDefaultValue(Convert.ToInt32(true));

            AddParameter(new ScopeParameter(ScopeParameterID.HistogramDisplayResult
                                 , "Histogram Display Result"
                                 , new List<string>()
                                 {
                                 "Off", "On"
                                 }));
            // The amplitude/time result display defaults on, while the histogram result display
            // defaults off.
            this[ScopeParameterID.HistogramDisplayResult].SetDefaultValue(Convert.ToInt32(false));

            // The choices are the member names of Scope.MeasurementType returned by Enum.GetNames,
            // which orders them by underlying value. Adding or renumbering enum members therefore
            // changes the labels and their positions here.
            AddParameter(new ScopeParameter(ScopeParameterID.CurrentResultType
                       , "Current Result Type"
                       , new List<string>(Enum.GetNames(typeof(Scope.MeasurementType)))));

            AddParameter(new ScopeParameter(ScopeParameterID.InnerHistogramChannel
                                         , "Inner Histogram Channel"
                                         , new List<string>()
                                         {
                                             "Channel A", "Channel B", "Channel C", "Channel D",
                                         }));
            // Four channel names, and default 0 selects "Channel A". The active-channel entry that
            // follows uses the same names but gets no default.
            this[ScopeParameterID.InnerHistogramChannel].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.InnerActiveChannel
                             , "Inner Active Channel"
                             , new List<string>()
                             {
                                 "Channel A", "Channel B", "Channel C", "Channel D",
                             }));

            AddParameter(new ScopeParameter(ScopeParameterID.AmplitudeTimeResultColumn
                                 , "AmplitudeTime Result Column"
                                 , new List<string>()
                                 {
                                     "Current","Average", "Std Dev", "Min", "Max"
                                 }));
            // Default 1 selects "Average", the second of the five result columns.
            this[ScopeParameterID.AmplitudeTimeResultColumn].SetDefaultValue(1);

            AddParameter(new ScopeParameter(ScopeParameterID.MeasureAreaDisplayed
                                 , "Measure Area Displayed"
                                 , new List<string>()
                                 {
                                     "Off", "On"
                                 }));
            this[ScopeParameterID.MeasureAreaDisplayed].SetDefaultValue(Convert.ToInt32(false));

            AddParameter(new ScopeParameter(ScopeParameterID.MeasureAreaDisplayItemNumber
                                 , "Measure Area Display ItemNumber")
            { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM });
            // The item number defaults to 1 within 1 to 32, using the integer setters.
            this[ScopeParameterID.MeasureAreaDisplayItemNumber].SetDefaultValue(1);
            this[ScopeParameterID.MeasureAreaDisplayItemNumber].SetMin(1);
            this[ScopeParameterID.MeasureAreaDisplayItemNumber].SetMax(32);

            // The integers are codes, not positions: "PRBS 2^11-1" is third in the list but
            // carries 6, while "PRBS 2^13-1", fourth, carries 3. Any code mapping a selection back
            // to a pattern must use the integer. No default is set here.
            AddParameter(new ScopeParameter(ScopeParameterID.TestPattern
                             , "Pattern Length Type"
                             , new List<Tuple<string, int>>()
                             {
                              new Tuple<string, int>("Variable", 0), 
                              new Tuple<string, int>("PRBS 2^7-1", 1),
                  new Tuple<string, int>("PRBS 2^9-1", 2),
                  new Tuple<string, int>("PRBS 2^11-1", 6), 
                  new Tuple<string, int>("PRBS 2^13-1", 3),
                  new Tuple<string,int>("PRBS 2^15-1",4),
                  new Tuple<string,int>("SSPRQ",5),
                             })
                             { ColumnCount = 3 });

            AddParameter(new ScopeParameter(ScopeParameterID.CaptureDataSamplesPerUI
                    , "Samples / UI",
                    new List<Tuple<string, int>>()
                    {
                        new Tuple<string, int>("1", 1),
                        new Tuple<string, int>("2", 2),
                        new Tuple<string, int>("4", 4),
                        new Tuple<string, int>("8", 8),
                        new Tuple<string, int>("16", 16),
                        new Tuple<string, int>("32", 32),
                    })
                    { ColumnCount = 3 });
            // Default 32 is the integer of the last of the six entries, laid out in three columns.
            this[ScopeParameterID.CaptureDataSamplesPerUI].SetDefaultValue(32);

            AddParameter(new ScopeParameter(ScopeParameterID.CRUMode
                                           , "Operation Mode"
                                           , new List<string>()
                                           {
                                           "Off", "Recovery", "Through"
                                           }));
            // The clock recovery unit starts in its Off mode, taken from Scope.CRUMode.
            this[ScopeParameterID.CRUMode].SetDefaultValue(Convert.ToInt32(Scope.CRUMode.Off));

            // The rate is kept in kilobaud with no decimals. The kilo, mega and giga conversion
            // flags are combined with bitwise OR into one UnitConversionType value.
            AddParameter(new ScopeParameter(ScopeParameterID.CRURate, "Operation Rate")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_KBAUD,
                Digit = 0,
                Round = 1,
                Increment = 1,
                UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_KILO |
                    UnitConversionAndType.AE_UNIT_CONVERSION_MEGA |
                    UnitConversionAndType.AE_UNIT_CONVERSION_GIGA
            });
            // With the kilobaud unit, 25781250 reads as 25.78125 Gbaud, the rate labelled
            // "100GbE/4" in the operation-rate lists. It lies inside each of the three ranges
            // chosen below.
            this[ScopeParameterID.CRURate].SetDefaultValue(25781250);
            // The range depends on the clock-recovery option. Low-rate gives 24300000 to 26000000.
            // Otherwise the minimum is 25500000 and the maximum is 28900000 with the extended
            // option or 28200000 without. These match the "Variable" labels of 24.3-26.0,
            // 25.5-28.9 and 25.5-28.2 Gbaud built in InitializeScopeParameterSettings.
            if (ScopeOptionManager.Instance.ClockRecovery == ScopeOptionManager.ScopeOption.ClockRecovery_LowRate)
            {
                this[ScopeParameterID.CRURate].SetMin(24300000);
                this[ScopeParameterID.CRURate].SetMax(26000000);
            }
            else
            {
                this[ScopeParameterID.CRURate].SetMin(25500000);
                if (ScopeOptionManager.Instance.ClockRecoveryExt == ScopeOptionManager.ScopeOption.ClockRecovery_Ext)
                {
                    this[ScopeParameterID.CRURate].SetMax(28900000);
                }
                else
                {
                    this[ScopeParameterID.CRURate].SetMax(28200000);
                }
            }

            AddParameter(new ScopeParameter(ScopeParameterID.CRULoopBandwidth
                             , "CRU Loop BW"
                             , new List<string>()
                             {
                                 "4 MHz", "10 MHz", "Bitrate/1667"
                             }));
            // The default loop bandwidth comes from Scope.CRULoopBandwidth.TenMHz, the "10 MHz"
            // choice.
            this[ScopeParameterID.CRULoopBandwidth].SetDefaultValue(Convert.ToInt32(Scope.CRULoopBandwidth.TenMHz));

            AddParameter(new ScopeParameter(ScopeParameterID.CRUAutoRelock
                             , "Auto Relock"
                             , new List<string>()
                             {
                                 "Off", "On"
                             }));
            this[ScopeParameterID.CRUAutoRelock].SetDefaultValue(Convert.ToInt32(true));



            AddParameter(new ScopeParameter(ScopeParameterID.ExternalCRURateStandard
                                          , "Operation Rate"
                                          , new List<string>()
                                          {
                                          "Variable\n(25.5-28.9Gbaud)"
                                          , "100GbE/4\n(25.78125Gbaud)"
                                          , "400GbE/8\n(26.5625Gbaud)"
                                          , "100GbE/4 FEC \n(27.7393Gbaud)"
                                          , "OTU4\n(27.952493Gbaud)"
                                          , "32GFC\n(28.05Gbaud)"
                                          , "Variable\n(51.0-58.0Gbaud)"
                                          , "400GbE/4\n(53.125Gbaud)"
                                          , "64GFC\n(28.9Gbaud)"
                                          })
                                          {
                                          // Nine fixed rate labels laid out in four columns. The
                                          // action that follows replaces the enabled list with two
                                          // entries, 255 and 1, before the parameter enters the
                                          // table.
                                          ColumnCount = 4
                                           }
                                             , (param) =>
                                             {
                                                 param.SelectionEnabledList.Clear();
                                                 param.SelectionEnabledList.Add(255);
                                                 param.SelectionEnabledList.Add(1);
                                             });
            // The default comes from Scope.ExternalCRURate.Variable53G through Convert.ToInt32.
            this[ScopeParameterID.ExternalCRURateStandard].SetDefaultValue(Convert.ToInt32(Scope.ExternalCRURate.Variable53G));

            // Each integer is a cast Scope.ExternalCRULoopBandwidth member, so the label and its
            // code stay tied to the enum. The default is FourMHz.
            AddParameter(new ScopeParameter(ScopeParameterID.ExternalCRULoopBandwidth
                             , "CRU Loop BW"
                             , new List<Tuple<string, int>>()
                             {
                                 new Tuple<string,int>("2 MHz", (int)Scope.ExternalCRULoopBandwidth.TwoMHz),
                                 new Tuple<string,int>("4 MHz", (int)Scope.ExternalCRULoopBandwidth.FourMHz),
                                 new Tuple<string,int>("10 MHz", (int)Scope.ExternalCRULoopBandwidth.TenMHz),
                                 new Tuple<string,int>("Bitrate/1667", (int)Scope.ExternalCRULoopBandwidth.BitratePer1667),
                             }));
            this[ScopeParameterID.ExternalCRULoopBandwidth].SetDefaultValue(Convert.ToInt32(Scope.ExternalCRULoopBandwidth.FourMHz));

            AddParameter(new ScopeParameter(ScopeParameterID.TrackingTargetCRU
                             , "CRU Select"
                             , new List<string>()
                             {
                             "26G","53G"
                             }));
            // The default comes from Scope.TrackingTargetCRU.CRU53G.
            this[ScopeParameterID.TrackingTargetCRU].SetDefaultValue(Convert.ToInt32(Scope.TrackingTargetCRU.CRU53G));

            AddParameter(new ScopeParameter(ScopeParameterID.ExternalCRUAutoRelock
                             , "Auto Relock"
                             , new List<string>()
                             {
                                 "Off", "On"
                             }));
            // Auto relock defaults on for the external unit, as it does for the internal one
            // above.
            this[ScopeParameterID.ExternalCRUAutoRelock].SetDefaultValue(Convert.ToInt32(true));

            // Eighteen labels from 1.00E-001 down to 1.00E-018, one per decade. The list is used
            // only as the selection list of the TJ BER parameter below.
            var berlist = new List<string>()
            {
                "1.00E-001","1.00E-002","1.00E-003","1.00E-004","1.00E-005","1.00E-006","1.00E-007","1.00E-008","1.00E-009","1.00E-010",
                "1.00E-011","1.00E-012","1.00E-013","1.00E-014","1.00E-015","1.00E-016","1.00E-017","1.00E-018"
            };
            AddParameter(new ScopeParameter(ScopeParameterID.TJMeasurementBER
                , "TJ Measurement BER"
                , berlist)
                , (param) =>
                {
                    param.ColumnCount = 3;
                    // The default comes from Scope.TJMeasurementBERType.BER_1E_012. The enabled
                    // list is then reset to exactly three entries of 255, inside the action and so
                    // before insertion.
                    param.SetDefaultValue(Convert.ToInt32(Scope.TJMeasurementBERType.BER_1E_012));
                    param.SelectionEnabledList.Clear();
                    param.SelectionEnabledList.Add(255);
                    param.SelectionEnabledList.Add(255);
                    param.SelectionEnabledList.Add(255);
                });

            var onlist = new List<string>()
            {
                "Off", "On"
            };
            // onlist serves as the Off/On list of this switch only, and the switch defaults to 0,
            // "Off".
            AddParameter(new ScopeParameter(ScopeParameterID.FixedRJSelect
                             , "Fixed RJ", onlist)
                             , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            // The RJ value is unsigned, in picoseconds rms, with two decimals. It defaults to 1.0
            // within 0.01 to 999.99, and the action applies these through the Double setters
            // before insertion.
            AddParameter(new ScopeParameter(ScopeParameterID.FixedRJValue
                             , "RJ Value"){ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                 Unit = ParamUnits.AE_PARAMUNIT_ID_PSRMS,
                 Digit = 2,
                 Round = 1,
                 Increment = 1,
                 TextFormat = "0.00"}
                             , (param) =>
                             {
                                 param.SetDefaultValueDouble(1.0);
                                 param.SetMinDouble(0.01);
                                 param.SetMaxDouble(999.99);
                             });

            // The jitter correction switch defaults to 0, "Off".
            AddParameter(new ScopeParameter(ScopeParameterID.JitterCorrectionFactor
                             , "Correction Factor"
                             , new List<string>() { "Off", "On" })
                             , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            // DJ scale is registered twice, like the label positions. One global entry is
            // configured by the action, then one entry per channel is configured identically by
            // ChangeParameterChannels. Both stay at 1.0 within 0.01 to 999.99.
            AddParameter(new ScopeParameter(ScopeParameterID.DJScaleValue
                                 , "DJ (Scale)") { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                     Digit = 2,
                                     Round = 1,
                                     Increment = 1,
                                     TextFormat = "0.00"}
                                 , (param) =>
                                 {
                                     param.SetDefaultValueDouble(1.0);
                                     param.SetMinDouble(0.01);
                                     param.SetMaxDouble(999.99);
                                 });
            AddParameterChannels(ScopeParameterID.DJScaleValue, "DJ (Scale)");
            ChangeParameterChannels(ScopeParameterID.DJScaleValue, (param) =>
            {
                param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                param.Digit = 2;
                param.Round = 1;
                param.Increment = 1;
                param.TextFormat = "0.00";
                param.SetDefaultValueDouble(1.0);
                param.SetMinDouble(0.01);
                param.SetMaxDouble(999.99);
            });


            // RJ scale exists only as a global entry, with no unit. It has the same 0.01 to 999.99
            // range and default 1.0 as DJ scale.
            AddParameter(new ScopeParameter(ScopeParameterID.RJScaleValue
                                 , "RJ (Scale)") { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                     Digit = 2,
                                     Round = 1,
                                     Increment = 1,
                                     TextFormat = "0.00" }           
                                 , (param) =>
                                 {
                                     param.SetDefaultValueDouble(1.0);
                                     param.SetMinDouble(0.01);
                                     param.SetMaxDouble(999.99);
                                 });

            // RJ rms repeats the RJ scale settings and adds the picoseconds-rms unit.
            AddParameter(new ScopeParameter(ScopeParameterID.RJrmsValue
                                 , "RJ (rms)")
                                 {
                                    ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                    Unit = ParamUnits.AE_PARAMUNIT_ID_PSRMS,
                                    Digit = 2,
                                    Round = 1,
                                    Increment = 1,
                                    TextFormat = "0.00"
                                 }
                                 , (param) =>
                                 {
                                     param.SetDefaultValueDouble(1.0);
                                     param.SetMinDouble(0.01);
                                     param.SetMaxDouble(999.99);
                                 });

            // The threshold choices are the names of Scope.CrossingType, and the default is its
            // Auto member.
            AddParameter(new ScopeParameter(ScopeParameterID.JitterCrossingType
                             , "Define Threshold"
                            , new List<string>(Enum.GetNames(typeof(Scope.CrossingType))))
                            , (param) => { param.SetDefaultValue(Convert.ToInt32(Scope.CrossingType.Auto)); });

            // The manual crossing is a whole percentage from 30 to 70, defaulting to 50. It exists
            // as a global entry and also per channel with matching settings.
            AddParameter(new ScopeParameter(ScopeParameterID.JitterManualCrossing
                             , "Manual Crossing")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_PERCENT
            }
                             , (param) =>
                             {
                                 param.SetDefaultValue(50);
                                 param.SetMin(30);
                                 param.SetMax(70);
                             });
            AddParameterChannels(ScopeParameterID.JitterManualCrossing, "Manual Crossing");
            ChangeParameterChannels(ScopeParameterID.JitterManualCrossing, (param) =>
            {
                param.ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                param.Unit = ParamUnits.AE_PARAMUNIT_ID_PERCENT;
                param.SetDefaultValue(50);
                param.SetMin(30);
                param.SetMax(70);
            });

            //advanced jitter measure setting

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedPDJEnabled
                                               , "PDJ Measurement"
                                               , new List<string>() { "Off", "On" })
                                                , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            // Six standards in two columns, one for each static PDJFilter list from STM0 to
            // STM256. The default is Scope.PDJStandardType.STM_0.
            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedPDJStandard
                                           , "Standard"
                                           , new List<string>() 
                                           {
                                               "STM-0\n(51.84M)",
                                               "STM-1\n(155.52M)",
                                               "STM-4\n(622.08M)",
                                               "STM-16\n(2.488G)",
                                               "STM-64\n(9.95328G)",
                                               "STM-256\n(39.8132G)",
                                           })
                                           , (param) =>
                                           {
                                               param.ColumnCount = 2;
                                               param.SetDefaultValue(Convert.ToInt32(Scope.PDJStandardType.STM_0));
                                           });

            // Starts from PDJFilter_STM0, which fits the default STM_0 standard set just above. It
            // is the only static filter list referenced in this class. The list is passed by
            // reference, and readonly on the field does not stop its contents from being changed.
            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedPDJFilter
                                               , "PDJ Filter"
                                               , PDJFilter_STM0)
                                               , (param) =>
            {
                param.ColumnCount = 4;
                // Four columns, default taken from Scope.PDJFilterType.LP, and an enabled list
                // reset to two entries of 255.
                param.SetDefaultValue(Convert.ToInt32(Scope.PDJFilterType.LP));
                param.SelectionEnabledList.Clear();
                param.SelectionEnabledList.Add(255);
                param.SelectionEnabledList.Add(255);
            });

            // The edge-type choices are the names of Scope.MeasureEdgeType, and the default is
            // ALL.
            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterMeasureEdgeType
                                               , "Measure Edge Type"
                                               , new List<string>(Enum.GetNames(typeof(Scope.MeasureEdgeType))))
                                                , (param) => { param.SetDefaultValue(Convert.ToInt32(Scope.MeasureEdgeType.ALL)); });

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterPJCalculateEnabled
                                               , "PJ Calculation"
                                               , new List<string>()
                                               {
                                                   "PJ Calculate","PJ Calculate"
                                               })
                                                , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            // One shared delegate that sets a default of 1 on whatever parameter it receives. It
            // is reused for the histogram switch and for both the per-channel and global
            // EstimatedRJDJPJHistogram entries.
            Action<ScopeParameter> onaction = (param) => { param.SetDefaultValue(Convert.ToInt32(true)); };

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterJitterHistogramEnabled
                                               , "Estimated RJ/PJ Histogram"
                                               , new List<string>(){"ON", "OFF"})
                                               , onaction);
            // The per-channel histogram entries come from the two-argument overload and so have no
            // selection list. onaction then gives each of them a default of 1.
            AddParameterChannels(ScopeParameterID.EstimatedRJDJPJHistogram, "Estimated RJ/PJ Histogram");
            ChangeParameterChannels(ScopeParameterID.EstimatedRJDJPJHistogram, onaction);
            AddParameter(new ScopeParameter(ScopeParameterID.EstimatedRJDJPJHistogram, "Estimated RJ/PJ Histogram"), onaction);  // all-channel value ScopeData reads
            
            // The all-edge, rise-edge and fall-edge switches each default to 1 through their own
            // inline action.
            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterAllEdgeEnabled
                                               , "All Edge"
                                               , new List<string>(){"ON", "OFF"})
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterRiseEdgeEnabled
                                               , "Rise Edge"
                                               , new List<string>(){"ON", "OFF"})
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterFallEdgeEnabled
                                               , "Fall Edge"
                                              , new List<string>(){"ON", "OFF"})
                                              , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });

            // The pattern search switch defaults to 0, "Off".
            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterPatternEnabled
                                               , "Pattern Search Enable"
                                               , new List<string>() { "Off", "On" })
                                                , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterSampleTiming
                                               , "Sample Timing"
                                               , new List<string>() 
                                               {
                                                   "Track to\nMiddle Eye Timing","Independent Timing"
                                               })
                                               , (param) =>
                                               {
                                                   // The default comes from
                                                   // Scope.SampleTimingType.TracktoCenterEye.
                                                   param.SetDefaultValue(Convert.ToInt32(Scope.SampleTimingType.TracktoCenterEye));
                                               });

            AddParameter(new ScopeParameter(ScopeParameterID.AdvancedJitterEyeCenter
                                               , "Eye Center Type"
                                               , new List<string>() 
                                               {
                                                   "Maximum Eye Width","Maximum Eye Height"
                                               })
                                               , (param) =>
                                               {
                                                   // The default comes from
                                                   // Scope.EyeCenterType.MaximumEyeWidth.
                                                   param.SetDefaultValue(Convert.ToInt32(Scope.EyeCenterType.MaximumEyeWidth));
                                               });

            AddParameter(new ScopeParameter(ScopeParameterID.LinearityDefinition
                                               , "Linearity Definition"
                                               , new List<string>() 
                                               {
                                                   "IEEE Clause 94","IEEE Annex 120D"
                                               })
                                               , (param) =>
                                               {
                                                   // The default comes from
                                                   // Scope.LinearityDefinitinoType.RLMC94.
                                                   param.SetDefaultValue(Convert.ToInt32(Scope.LinearityDefinitinoType.RLMC94));
                                               });

            // Correction levels by linearity default off, while linearity power correction (next
            // block) defaults on.
            AddParameter(new ScopeParameter(ScopeParameterID.UsingCorrectionLevelsbyLinearity
                                               , "Using Correction Levels by Linearity"
                                               , new List<string>() { "Off", "On" })
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(false)); });

            AddParameter(new ScopeParameter(ScopeParameterID.LinearityPowerCorrection
                                               , "Linearity Power Correction"
                                               , new List<string>() { "Off", "On" })
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });

            AddParameter(new ScopeParameter(ScopeParameterID.EyeOpeningDefinition
                                               , "Eye Opening Definition"
                                               , new List<string>() 
                                               {
                                                   "Zero Hits", 
                                                   "1E-01", "1E-02", "1E-03", "1E-04", "1E-05", "1E-06"
                                               })
                                               , (param) =>
                                               {
                                                   // Seven labels in four columns, and the default
                                                   // comes from
                                                   // Scope.EyeOpeningDefinitionType.ZeroHits.
                                                   param.ColumnCount = 4;
                                                   param.SetDefaultValue(Convert.ToInt32(Scope.EyeOpeningDefinitionType.ZeroHits));
                                               });

            AddParameter(new ScopeParameter(ScopeParameterID.TargetSER
                                               , "Target SER"
                                               , new List<string>()
                                               {
                                                   "Variable","IEEE","FC"
                                               })
                                               , (param) =>
                                               {
                                                   // The default comes from Scope.TargetSERType.IEEE.
                                                   param.SetDefaultValue(Convert.ToInt32(Scope.TargetSERType.IEEE));
                                               });
            // The mantissa half of a mantissa/exponent pair. It has two decimals and runs from
            // 0.01 to 9.99, defaulting to 4.8.
            AddParameter(new ScopeParameter(ScopeParameterID.TargetSERMantissa
                                               , "Target SER")
                                               {
                                                   ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                                                   Round = 1,
                                                   Increment = 1,
                                                   Digit = 2,
                                                   TextFormat = "0.00"
                                               });
            this[ScopeParameterID.TargetSERMantissa].SetDefaultValueDouble(4.8);
            this[ScopeParameterID.TargetSERMantissa].SetMinDouble(0.01);
            this[ScopeParameterID.TargetSERMantissa].SetMaxDouble(9.99);

            // Each exponent's integer equals the printed power, so "E-04" carries -4.
            // SetDefaultValue(-4) therefore selects it, and together with the mantissa default the
            // target reads 4.8E-04. The bounds -6 and -1 equal the smallest and largest codes.
            AddParameter(new ScopeParameter(ScopeParameterID.TargetSERExponent
                                               , "Target SER"
                                                  , new List<Tuple<string, int>>()
                                                  {
                                                      new Tuple<string,int>("E-01",-1),
                                                      new Tuple<string,int>("E-02",-2),
                                                      new Tuple<string,int>("E-03",-3),
                                                      new Tuple<string,int>("E-04",-4),
                                                      new Tuple<string,int>("E-05",-5),
                                                      new Tuple<string,int>("E-06",-6),
                                                  }));
            this[ScopeParameterID.TargetSERExponent].SetMin(-6);
            this[ScopeParameterID.TargetSERExponent].SetMax(-1);
            this[ScopeParameterID.TargetSERExponent].SetDefaultValue(-4);
            this[ScopeParameterID.TargetSERExponent].ColumnCount = 2;

            AddParameter(new ScopeParameter(ScopeParameterID.OptimizeThresholdEnabled
                                               , "Optimize Threshold"
                                               , new List<string>() { "Off", "On" })
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });
            AddParameter(new ScopeParameter(ScopeParameterID.OptimizeTDECQHistogramEnabled
                                               , "Optimize TDECQ Histogram"
                                               , new List<string>() { "Off", "On" })
                                               , (param) => { param.SetDefaultValue(Convert.ToInt32(true)); });
            // The reference equalizer and the display of the equalized waveform (next) are
            // per-channel switches that both default to 1, "On".
            AddParameterChannels(ScopeParameterID.ReferenceEqualizerEnabled
                                          , "Reference Equalizer"
                                          , new List<string>()
                                          {
                                              "Off", "On"
                                          });
            ChangeParameterChannels(ScopeParameterID.ReferenceEqualizerEnabled, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(true));
            });
            AddParameterChannels(ScopeParameterID.DisplayEqualizedWaveform_Reference
                          , "Display Equalized Waveform"
                          , new List<string>()
                          {
                              "Off", "On"
                          });
            ChangeParameterChannels(ScopeParameterID.DisplayEqualizedWaveform_Reference, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(true));
            });
            // The tap count runs from 3 to 21 and defaults to 5. Exactly 21 tap parameters are
            // registered below, one for each possible position up to the maximum count.
            AddParameterChannels(ScopeParameterID.EqualizerTapCount
                                              , "Tap Count");
            ChangeParameterChannels(ScopeParameterID.EqualizerTapCount,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.Increment = 1;
                    param.TextFormat = "0";
                    param.SetMin(3);
                    param.SetMax(21);
                    param.SetDefaultValue(5);
                });
            #region Equalizer Tap 
            // A local delegate that registers one tap per channel and then configures it. All taps
            // share six decimals, format "0.000000" and the -2.0 to 4.0 range, and they differ
            // only in name and default.
            Action<ScopeParameterID, string, double> settapparameter = (paramid, paramname, defaultValue) =>
            {

                AddParameterChannels(paramid, paramname);
                ChangeParameterChannels(paramid, (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.Unit = ParamUnits.AE_PARAMUNIT_ID_NONE;
                    param.Digit = 6;
                    param.Round = 1;
                    param.Increment = 1;
                    param.TextFormat = "0.000000";
                    param.SetDefaultValueDouble(defaultValue);
                    param.SetMinDouble(-2.0);
                    param.SetMaxDouble(4.0);
                }
                );
            };
            settapparameter(ScopeParameterID.EqualizerTap1, "Tap1", 0);
            settapparameter(ScopeParameterID.EqualizerTap2, "Tap2", 0);
            // Tap3 defaults to 1 while every other tap defaults to 0.
            settapparameter(ScopeParameterID.EqualizerTap3, "Tap3", 1);
            settapparameter(ScopeParameterID.EqualizerTap4, "Tap4", 0);
            settapparameter(ScopeParameterID.EqualizerTap5, "Tap5", 0);
            settapparameter(ScopeParameterID.EqualizerTap6, "Tap6", 0);
            settapparameter(ScopeParameterID.EqualizerTap7, "Tap7", 0);
            settapparameter(ScopeParameterID.EqualizerTap8, "Tap8", 0);
            settapparameter(ScopeParameterID.EqualizerTap9, "Tap9", 0);
            settapparameter(ScopeParameterID.EqualizerTap10, "Tap10", 0);
            settapparameter(ScopeParameterID.EqualizerTap11, "Tap11", 0);
            settapparameter(ScopeParameterID.EqualizerTap12, "Tap12", 0);
            settapparameter(ScopeParameterID.EqualizerTap13, "Tap13", 0);
            settapparameter(ScopeParameterID.EqualizerTap14, "Tap14", 0);
            settapparameter(ScopeParameterID.EqualizerTap15, "Tap15", 0);
            settapparameter(ScopeParameterID.EqualizerTap16, "Tap16", 0);
            settapparameter(ScopeParameterID.EqualizerTap17, "Tap17", 0);
            settapparameter(ScopeParameterID.EqualizerTap18, "Tap18", 0);
            settapparameter(ScopeParameterID.EqualizerTap19, "Tap19", 0);
            settapparameter(ScopeParameterID.EqualizerTap20, "Tap20", 0);
            settapparameter(ScopeParameterID.EqualizerTap21, "Tap21", 0);
            #endregion

            // Per-channel tap optimization, defaulting to Scope.TapCalculateSetting.Auto.
            AddParameterChannels(ScopeParameterID.TapCalculateSetting
                                              , "Optimization"
                                              , new List<string>()
                                              {
                                              "Auto",
                                              "Fast"
                                              });
            ChangeParameterChannels(ScopeParameterID.TapCalculateSetting,
                (param) =>
                {

                    param.SetDefaultValue(Convert.ToInt32(Scope.TapCalculateSetting.Auto));
                });

            // Per-channel equalizer type, defaulting to Scope.EqualizerType.TDECQ.
            AddParameterChannels(ScopeParameterID.EqualizerType
                , "Equalizer Type"
                , new List<string>()
                {
                    "TDECQ","Linear"
                });
            ChangeParameterChannels(ScopeParameterID.EqualizerType,
                (param) =>
                {
                    param.SetDefaultValue(Convert.ToInt32(Scope.EqualizerType.TDECQ));
                });
            // The precursor count runs from 0 to 4 and defaults to 2. The integer setters are used
            // because only whole numbers are allowed.
            AddParameterChannels(ScopeParameterID.NumberOfPrecursors
                                              , "Number of Precursors");
            ChangeParameterChannels(ScopeParameterID.NumberOfPrecursors,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetDefaultValue(2);
                    param.SetMin(0);
                    param.SetMax(4);
                });
            // The fiber emulation filter is off by default, and its rate (next) defaults to 18.0
            // within 13.3 to 53.2, with one decimal.
            AddParameterChannels(ScopeParameterID.MeasureTransFunctionEnabled
                                              , "Fiber Emulation Filter Enable"
                                              , new List<string>()
                                              {
                                                  "Off", "On"
                                              });
            ChangeParameterChannels(ScopeParameterID.MeasureTransFunctionEnabled, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(false));
            });

            AddParameterChannels(ScopeParameterID.FiberEmulationFilterRate
                                               , "Fiber Emulation Filter Rate");
            ChangeParameterChannels(ScopeParameterID.FiberEmulationFilterRate,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.Unit = ParamUnits.AE_PARAMUNIT_ID_NONE;
                    param.Digit = 1;
                    param.Round = 1;
                    param.Increment = 1;
                    param.TextFormat = "0.0";
                    param.SetDefaultValueDouble(18.0);
                    param.SetMinDouble(13.3);
                    param.SetMaxDouble(53.2);

                }
                );
            // CTLE is on by default, and its definition (next) defaults to
            // Scope.CTLEDefinition.Pole2.
            AddParameterChannels(ScopeParameterID.MeasureCTLEEnabled
                                              , "Enable CTLE"
                                              , new List<string>()
                                              {
                                                  "Off", "On"
                                              });
            ChangeParameterChannels(ScopeParameterID.MeasureCTLEEnabled, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(true));
            });
            AddParameterChannels(ScopeParameterID.CTLEDefinition
                                             , "CTLE Definition"
                                             , new List<string>()
                                             {
                                             "2 Pole","3 Pole","2 Gain Stage"
                                             });
            ChangeParameterChannels(ScopeParameterID.CTLEDefinition,
                (param) =>
                {
                    param.SetDefaultValue(Convert.ToInt32(Scope.CTLEDefinition.Pole2));
                });
            // The Zero1, ZeroLow, ZeroPoleLF, Pole1, Pole2 and PoleLowFreq entries all share one
            // pattern: unsigned, 10 to 60000, default 10, with no unit or format set.
            AddParameterChannels(ScopeParameterID.Zero1Freq
                               , "Zero1 Freq.");
            ChangeParameterChannels(ScopeParameterID.Zero1Freq,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);

                }
                );
            AddParameterChannels(ScopeParameterID.ZeroLowFreq
                               , "Zero Low Freq.");
            ChangeParameterChannels(ScopeParameterID.ZeroLowFreq,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);

                }
                );
            // Gain is signed from -2.00 to 2.00, defaulting to 0.
            AddParameterChannels(ScopeParameterID.Gain
                               , "Gain");
            ChangeParameterChannels(ScopeParameterID.Gain,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM;
                    param.SetMinDouble(-2.00);
                    param.SetMaxDouble(2.00);
                    param.SetDefaultValueDouble(0);
                }
                );

            AddParameterChannels(ScopeParameterID.ZeroPoleLF
                               , "Zero/Pole LF");
            ChangeParameterChannels(ScopeParameterID.ZeroPoleLF,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);
                }
                );
            // Gdc is signed from -15.0 up to 0, and its default of 0 sits at the upper bound. Gdc2
            // below follows the same shape with -4.0 as its floor.
            AddParameterChannels(ScopeParameterID.Gdc
                               , "Gdc");
            ChangeParameterChannels(ScopeParameterID.Gdc,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM;
                    param.SetMinDouble(-15.0);
                    param.SetMaxDouble(0);
                    param.SetDefaultValueDouble(0);
                }
                );
            AddParameterChannels(ScopeParameterID.Gdc2
                               , "Gdc2");
            ChangeParameterChannels(ScopeParameterID.Gdc2,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM;
                    param.SetMinDouble(-4.0);
                    param.SetMaxDouble(0);
                    param.SetDefaultValueDouble(0);
                }
                );
            AddParameterChannels(ScopeParameterID.Pole1
                               , "Pole 1");
            ChangeParameterChannels(ScopeParameterID.Pole1,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);

                }
                );
            AddParameterChannels(ScopeParameterID.Pole2
                               , "Pole 2");
            ChangeParameterChannels(ScopeParameterID.Pole2,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);
                }
                );
            AddParameterChannels(ScopeParameterID.PoleLowFreq
                               , "Pole Low Freq.");
            ChangeParameterChannels(ScopeParameterID.PoleLowFreq,
                (param) =>
                {
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.SetMinDouble(10);
                    param.SetMaxDouble(60000);
                    param.SetDefaultValueDouble(10);

                }
                );

            // De-embedding is enabled per channel by default. Mode, port numbering and flip then
            // follow as three global sets, with no suffix, suffix 2 and suffix 3.
            AddParameterChannels(ScopeParameterID.DeEmbeddingEnabled
                               , "Enable De-embedding"
                               , new List<string>()
                               {
                                "Off","On"
                               });
            ChangeParameterChannels(ScopeParameterID.DeEmbeddingEnabled, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(true));
            });

            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingMode
                             , "De-embedding Mode"
                             , new List<string>()
                             {
                             "De-embedding"
                             ,"Embedding"
                             }), (param) =>
                             {
                                 // Every mode in the three sets defaults to
                                 // Scope.DeEmbeddingMode.DeEmbedding.
                                 param.SetDefaultValue(Convert.ToInt32(Scope.DeEmbeddingMode.DeEmbedding));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingMode2
                             , "De-embedding Mode2"
                             , new List<string>()
                             {
                             "De-embedding"
                             ,"Embedding"
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(Scope.DeEmbeddingMode.DeEmbedding));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingMode3
                             , "De-embedding Mode3"
                             , new List<string>()
                             {
                             "De-embedding"
                             ,"Embedding"
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(Scope.DeEmbeddingMode.DeEmbedding));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingPortNumbering
                             , "Port Numbering1"
                             , new List<string>()
                             {
                             "1234",
                             "1324",
                             }), (param) =>
                             {
                                 // Every port numbering defaults to
                                 // DeEmbedding.PortNumbering.OneToTwo through Convert.ToInt32.
                                 param.SetDefaultValue(Convert.ToInt32(DeEmbedding.PortNumbering.OneToTwo));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingPortNumbering2
                             , "Port Numbering2"
                             , new List<string>()
                             {
                              "1234",
                             "1324",
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(DeEmbedding.PortNumbering.OneToTwo));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingPortNumbering3
                             , "Port Numbering3"
                             , new List<string>()
                             {
                              "1234",
                             "1324",
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(DeEmbedding.PortNumbering.OneToTwo));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingFlipParameter
                             , "Flip S-Parameter1"
                             , new List<string>()
                             {
                             "Off","On"
                             }), (param) =>
                             {
                                 // Each of the three flip switches defaults to 0, "Off".
                                 param.SetDefaultValue(Convert.ToInt32(false));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingFlipParameter2
                             , "Flip S-Parameter2"
                             , new List<string>()
                             {
                             "Off","On"
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(false));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingFlipParameter3
                             , "Flip S-Parameter3"
                             , new List<string>()
                             {
                             "Off","On"
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(false));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DeEmbeddingAntialiasingFilter
                             , "Antialiasing Filter"
                             , new List<string>()
                             {
                             "Off","On"
                             }), (param) =>
                             {
                                 // The antialiasing filter defaults off, while the "All" jitter
                                 // switch below defaults on.
                                 param.SetDefaultValue(Convert.ToInt32(false));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.JitterAllEnabled
                             , "All"
                             , new List<string>()
                             {
                             "Off","On"
                             }), (param) =>
                             {
                                 param.SetDefaultValue(Convert.ToInt32(true));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.DisplayType
                             , "Display Type"
                             , new List<string>()
                             {
                             "Overlap",
                             "Single",
                             "Quad",
                             }), (param) =>
                             {
                                 // The default comes from Scope.DisplayType.Overlap.
                                 param.SetDefaultValue(Convert.ToInt32(Scope.DisplayType.Overlap));
                             });

            AddParameter(new ScopeParameter(ScopeParameterID.PeakPowerDefinition
                             , "Peak Power Definition"
                             , new List<string>()
                             {
                             "Max/Min Power","Hit Ratio"
                             }), (param) =>
                             {
                                 // The default comes from
                                 // Scope.PeakPowerDefinitionType.MaxMinPower.
                                 param.SetDefaultValue(Convert.ToInt32(Scope.PeakPowerDefinitionType.MaxMinPower));
                             });
            AddParameter(new ScopeParameter(ScopeParameterID.PeakPowerDefinitionMantissa
                            , "Peak Power Definition")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Round = 1,
                Increment = 1,
                Digit = 2,
                TextFormat = "0.00"
            });
            // The mantissa defaults to 1.0 within 0.01 to 1.0. With the exponent default of -2 set
            // below, the pair reads 1.0E-02.
            this[ScopeParameterID.PeakPowerDefinitionMantissa].SetDefaultValueDouble(1.0);
            this[ScopeParameterID.PeakPowerDefinitionMantissa].SetMinDouble(0.01);
            this[ScopeParameterID.PeakPowerDefinitionMantissa].SetMaxDouble(1.0);

            AddParameter(new ScopeParameter(ScopeParameterID.PeakPowerDefinitionExponent
                                               , "Peak Power Definition"
                                                  , new List<Tuple<string, int>>()
                                                  {
                                                      new Tuple<string,int>("E-01",-1),
                                                      new Tuple<string,int>("E-02",-2),
                                                      new Tuple<string,int>("E-03",-3),
                                                      new Tuple<string,int>("E-04",-4),
                                                  }));
            // As with Target SER, the exponent codes equal the printed powers, so min -4 and max
            // -1 bound the four labels. SetDefaultValue(-2) selects "E-02".
            this[ScopeParameterID.PeakPowerDefinitionExponent].SetMin(-4);
            this[ScopeParameterID.PeakPowerDefinitionExponent].SetMax(-1);
            this[ScopeParameterID.PeakPowerDefinitionExponent].SetDefaultValue(-2);
            this[ScopeParameterID.PeakPowerDefinitionExponent].ColumnCount = 2;


            // Interpolation averaging is a per-channel switch that defaults to 0, "Off".
            AddParameterChannels(ScopeParameterID.InterpolationAverageEnabled
                                               , "Averaging Enabled"
                                               , new List<string>()
                                               {
                                                   "Off","On"
                                               });
            ChangeParameterChannels(ScopeParameterID.InterpolationAverageEnabled, (param) =>
            {
                param.SetDefaultValue(Convert.ToInt32(false));
            });
            AddParameterChannels(ScopeParameterID.InterpolationMode
                                               , "Interpolation Mode"
                                               , new List<string>()
                                               {
                                                   "Linear","Sinc"
                                               });
            ChangeParameterChannels(ScopeParameterID.InterpolationMode, (param) =>
            {
                // Default 0 selects "Linear", the first position.
                param.SetDefaultValue(0);
            });
            AddParameterChannels(ScopeParameterID.InterpolationNumberOfSamplesPerUI
                                               , "Interpolation Sample / UI"
                                               , new List<string>()
                                               {
                                                   "8","16"
                                               });
            ChangeParameterChannels(ScopeParameterID.InterpolationNumberOfSamplesPerUI, (param) =>
            {
                // Default 0 is the position of "8"; the labels are numeric text, not paired
                // integers.
                param.SetDefaultValue(0);
            });
            AddParameter(new ScopeParameter(ScopeParameterID.PeakPowerHitRatio
                            , "Peak Power Definition Hit Ratio")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_PERCENT,
                Round = 1,
                Increment = 1,
                Digit = 2,
                TextFormat = "0.00"
            });
            // The hit ratio is a percentage with two decimals, defaulting to 1.0 within 0.00 to
            // 10.
            this[ScopeParameterID.PeakPowerHitRatio].SetDefaultValueDouble(1.0);
            this[ScopeParameterID.PeakPowerHitRatio].SetMinDouble(0.00);
            this[ScopeParameterID.PeakPowerHitRatio].SetMaxDouble(10);

            AddParameterChannels(ScopeParameterID.NoiseCoefficient
                              , "Noise Ratio");
            ChangeParameterChannels(ScopeParameterID.NoiseCoefficient,
                (param) =>
                {
                    // The noise ratio is unsigned with no unit and two decimals, defaulting to 1.0
                    // within 0 to 2.0.
                    param.ParamType = AppMngWrapper.ParameterType.AE_PARAMTYPE_UNSIGNEDNUM;
                    param.Unit = ParamUnits.AE_PARAMUNIT_ID_NONE;
                    param.Round = 1;
                    param.Increment = 1;
                    param.Digit = 2;
                    param.SetDefaultValueDouble(1.0);
                    param.SetMinDouble(0);
                    param.SetMaxDouble(2.0);
                    param.TextFormat = "0.00";
                });
            // No default is set here. InitializeScopeParameterSettings chooses one per channel
            // later, based on the scope type.
            AddParameterChannels(ScopeParameterID.NoiseCoefficientMode
                              , "Noise Coefficient Mode"
                              , new List<string>()
                              {
                                  "Compatibility", "Preserve\nScope Noise", "Reduce\nScope Noise", "Preserve All\nScope Noise"
                              });

            AddParameter(new ScopeParameter(ScopeParameterID.AdjustmentLimit
                              , "Adjustment Limit")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_NONE,
                Round = 1,
                Increment = 1,
                Digit = 2,
                TextFormat = "0.00"
            });
            // The adjustment limit defaults to 1.0 within 0.00 to 10.00, with two decimals.
            this[ScopeParameterID.AdjustmentLimit].SetDefaultValueDouble(1.0);
            this[ScopeParameterID.AdjustmentLimit].SetMinDouble(0.00);
            this[ScopeParameterID.AdjustmentLimit].SetMaxDouble(10.00);

            AddParameter(new ScopeParameter(ScopeParameterID.HistogramSpacing
                              , "Histogram Spacing")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_NONE,
                Round = 1,
                Increment = 1,
                Digit = 2,
                TextFormat = "0.00"
            });
            // Histogram spacing defaults to 0.1 within 0 to 0.25.
            this[ScopeParameterID.HistogramSpacing].SetDefaultValueDouble(0.1);
            this[ScopeParameterID.HistogramSpacing].SetMinDouble(0);
            this[ScopeParameterID.HistogramSpacing].SetMaxDouble(0.25);

            // ユーザーラベルの表示位置（一時保存）
            var baseXParam = this[ScopeParameterID.UserLabelRectX];
            // Copies type, default, minimum and maximum from the global UserLabelRectX entry, not
            // the per-channel ones, into a separate entry under its own ID. It must follow that
            // entry's registration, or baseXParam would be null.
            var xParam = new ScopeParameter(ScopeParameterID.TempUserLabelRectX, "Label X");
            xParam.ParamType = baseXParam.ParamType;
            xParam.SetDefaultValue(baseXParam.GetDefaultValue());
            xParam.SetMin(baseXParam.GetMin());
            xParam.SetMax(baseXParam.GetMax());
            AddParameter(xParam);

            var baseYParam = this[ScopeParameterID.UserLabelRectY];
            // The Y copy is built the same way from the global UserLabelRectY entry.
            var yParam = new ScopeParameter(ScopeParameterID.TempUserLabelRectY, "Label Y");
            yParam.ParamType = baseYParam.ParamType;
            yParam.SetDefaultValue(baseYParam.GetDefaultValue());
            yParam.SetMin(baseYParam.GetMin());
            yParam.SetMax(baseYParam.GetMax());
            AddParameter(yParam);

            AddParameter(new ScopeParameter(ScopeParameterID.ResultAreaSizeSelect
                                , "Result Area Size Select"
                                , new List<string>(Enum.GetNames(typeof(Scope.ResultAreaSizeType)))));
            // The choices are Scope.ResultAreaSizeType names, ordered by value, and default 0
            // selects the first one. The three enum-based selectors below follow the same pattern.
            this[ScopeParameterID.ResultAreaSizeSelect].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.ScreenSizeSelect
                                , "Screen Size Select"
                                , new List<string>(Enum.GetNames(typeof(Scope.ScreenSizeType)))));
            this[ScopeParameterID.ScreenSizeSelect].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.TwiddlePopupSelect
                                , "Twiddle Popup Select"
                                , new List<string>(Enum.GetNames(typeof(Scope.TwiddleParameters)))));
            this[ScopeParameterID.TwiddlePopupSelect].SetDefaultValue(0);

            AddParameter(new ScopeParameter(ScopeParameterID.CurrentPictureBoxSelect
                                , "Current PictureBox Select"
                                , new List<string>(Enum.GetNames(typeof(Scope.CurrentPictureBoxType)))));
            this[ScopeParameterID.CurrentPictureBoxSelect].SetDefaultValue(0);

            // A separate selection built from Scope.SamplingModeUI names, distinct from the
            // Sampling Mode entry near the top. It has no default.
            AddParameter(new ScopeParameter(ScopeParameterID.SamplingModeUI
                                , "Sampling Mode"
                                , new List<string>(Enum.GetNames(typeof(Scope.SamplingModeUI)))));
        }
        #endregion

        /// <summary>
        /// 指定したIDのParameterを取得します。存在しない場合はnullを返します。
        /// </summary>
        public ScopeParameter this[ScopeParameterID id]
        {
            get
            {
                ScopeParameter parameter;
                // TryGetValue leaves the out variable null on a miss, so an unknown ID returns
                // null instead of throwing. Callers such as ChangeParameterChannels pass that
                // result on unchecked.
                ParameterTable.TryGetValue(id, out parameter);
                return parameter;
            }
        }

        /// <summary>
        /// ScopeParameterの情報を初期化します。
        /// </summary>
        public void InitializeScopeParameterSettingWavelength()
        {
            // Adds one Wavelength selection per channel, with choices that depend on Is60GHzScope.
            // Because AddParameter rejects existing IDs, a second call on the same table throws on
            // the first channel.
            foreach(var channel in Scope.ChannelArray)
            {
                // A fresh list is built for every channel, so no two channel parameters receive
                // the same list instance.
                var selectionlist = new List<Tuple<string, int>>();
                if(ScopeOptionManager.Instance.Is60GHzScope)
                {
                    // The 60 GHz branch offers six SMF entries. The integers are codes, not
                    // positions: "SMF (1550nm)" comes first but carries 2.
                    selectionlist.Add(new Tuple<string, int>("SMF\n(1550nm)", 2));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(1310nm)", 1));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User1)", 3));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User2)", 7));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User3)", 8));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User4)", 9));
                }
                else
                {
                    // The other branch offers thirteen entries, with the MMF choices first,
                    // starting at code 0, and the SMF choices after them.
                    selectionlist.Add(new Tuple<string, int>("MMF\n(850nm)", 0));
                    selectionlist.Add(new Tuple<string, int>("MMF\n(User1)", 4));
                    selectionlist.Add(new Tuple<string, int>("MMF\n(User2)", 10));
                    selectionlist.Add(new Tuple<string, int>("MMF\n(User3)", 11));
                    selectionlist.Add(new Tuple<string, int>("MMF\n(User4)", 12));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(1550nm)", 2));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(1310nm)", 1));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(850nm)", 5));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(850nm,VCSEL)", 6));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User1)", 3));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User2)", 7));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User3)", 8));
                    selectionlist.Add(new Tuple<string, int>("SMF\n(User4)", 9));
                }
                AddParameter(new ScopeParameter(ScopeParameterIDExtension.GetChannelID(ScopeParameterID.Wavelength, channel)
                                , "Input Connector"
                                , selectionlist));
            }
        }
        /// <summary>
        /// Parameterの値を初期化します。
        /// </summary>
        public void Initialize()
        {
            // Calls Initialize on every entry registered so far, in dictionary order. Entries
            // added by the two setup methods are included only if those methods ran before this
            // call.
            foreach (var parameter in ParameterTable)
            {
                parameter.Value.Initialize();
            }
        }

        /// <summary>
        /// ScopeParameterの情報を初期化します。
        /// </summary>
        public void InitializeScopeParameterSettings(ScopeData data)
        {
            // Adds entries that depend on ScopeData and option flags: per-channel filters and
            // bandwidth, tracking, pattern length, data and clock rates, and internal and external
            // CRU settings. It also adjusts the reference-channel mask and noise mode set by the
            // constructor. data is dereferenced directly, and a second call throws on the first
            // duplicate ID.
            foreach (var channel in Scope.ChannelArray)
            {
                // Every channel's filter list starts with "No Filter" at code 0, so even a channel
                // that is neither optical nor electrical has one choice.
                var filterselectionlist = new List<Tuple<string, int>>()
                {
                    new Tuple<string,int>("No Filter",0),
                };
                string filterselect;
                // The optical test comes first, so a channel reporting both optical and electrical
                // takes the optical branch. A channel reporting neither gets an empty name.
                if (data[channel].IsOptical)
                {
                    filterselect = "Filter Selection";
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        // The two 60 GHz lists are the same apart from the 37.3 GHz entry, code
                        // 28, which is added only when the 50G PON filter option is selected.
                        if (ScopeOptionManager.Instance.IsSelect50GPONFilter)
                        {
                            filterselectionlist.Add(new Tuple<string, int>("26.5625 GHz\n53 Gbaud TDECQ", 10));
                            filterselectionlist.Add(new Tuple<string, int>("27.890625 GHz\n55.78125 Gbaud", 21));
                            filterselectionlist.Add(new Tuple<string, int>("28.333 GHz\n56.666 Gbaud", 22));
                            filterselectionlist.Add(new Tuple<string, int>("37.3 GHz\n49.7664 Gbaud", 28));
                            filterselectionlist.Add(new Tuple<string, int>("39.84 GHz\n53 Gbaud", 24));
                            filterselectionlist.Add(new Tuple<string, int>("53.125 GHz\n106.25 Gbaud", 25));
                            filterselectionlist.Add(new Tuple<string, int>("53.956 GHz\n107.912 Gbaud", 29));
                            filterselectionlist.Add(new Tuple<string, int>("56.25 GHz\n112.5 Gbaud", 26));
                            filterselectionlist.Add(new Tuple<string, int>("56.71875 GHz\n113.4375 Gbaud", 27));
                            filterselectionlist.Add(new Tuple<string, int>("57.5515 GHz\n115.103 Gbaud", 30));
                        }
                        else
                        {
                            filterselectionlist.Add(new Tuple<string, int>("26.5625 GHz\n53 Gbaud TDECQ", 10));
                            filterselectionlist.Add(new Tuple<string, int>("27.890625 GHz\n55.78125 Gbaud", 21));
                            filterselectionlist.Add(new Tuple<string, int>("28.333 GHz\n56.666 Gbaud", 22));
                            filterselectionlist.Add(new Tuple<string, int>("39.84 GHz\n53 Gbaud", 24));
                            filterselectionlist.Add(new Tuple<string, int>("53.125 GHz\n106.25 Gbaud", 25));
                            filterselectionlist.Add(new Tuple<string, int>("53.956 GHz\n107.912 Gbaud", 29));
                            filterselectionlist.Add(new Tuple<string, int>("56.25 GHz\n112.5 Gbaud", 26));
                            filterselectionlist.Add(new Tuple<string, int>("56.71875 GHz\n113.4375 Gbaud", 27));
                            filterselectionlist.Add(new Tuple<string, int>("57.5515 GHz\n115.103 Gbaud", 30));
                        }
                    }
                    else
                    {
                        // For optical channels on other scopes, the four rate-based filters, codes
                        // 1 to 4, always come first. The bandwidth filters are appended only with
                        // the optical equalizer option.
                        filterselectionlist.Add(new Tuple<string, int>("100GbE/4\n(25.78125Gbit/s)", 1));
                        filterselectionlist.Add(new Tuple<string, int>("100GbE/4 FEC\n(27.7393Gbit/s)", 2));
                        filterselectionlist.Add(new Tuple<string, int>("OTU4\n(27.952493Gbit/s)", 3));
                        filterselectionlist.Add(new Tuple<string, int>("32GFC\n(28.05Gbit/s)", 4));
                        if (ScopeOptionManager.Instance.IsMeasureOpticallEqualizer)
                        {
                            // Again the 50G PON option adds only the 37.3 GHz entry, code 28,
                            // placed between 28.333 GHz and 38.7 GHz.
                            if (ScopeOptionManager.Instance.IsSelect50GPONFilter)
                            {
                                filterselectionlist.Add(new Tuple<string, int>("7.46 GHz\n9.95328 Gbaud", 17));
                                filterselectionlist.Add(new Tuple<string, int>("7.5 GHz\n10.3125 Gbaud", 16));
                                filterselectionlist.Add(new Tuple<string, int>("8.96 GHz\n26 GBaud MM", 23));
                                filterselectionlist.Add(new Tuple<string, int>("10.35 GHz\n26 Gbaud MM", 15));
                                filterselectionlist.Add(new Tuple<string, int>("11.2 GHz\n26/28.9 Gbaud MM TDECQ", 12));
                                filterselectionlist.Add(new Tuple<string, int>("12.4 GHz\n28.9 Gbaud MM", 13));
                                filterselectionlist.Add(new Tuple<string, int>("12.6 GHz\n25/26 Gbaud TDEC", 7));
                                filterselectionlist.Add(new Tuple<string, int>("13.28125 GHz\n26 Gbaud TDECQ", 8));
                                filterselectionlist.Add(new Tuple<string, int>("14.45 GHz\n28.9 Gbaud SM TDECQ", 14));
                                filterselectionlist.Add(new Tuple<string, int>("19.34 GHz\n25/26 Gbaud", 9));
                                filterselectionlist.Add(new Tuple<string, int>("26.5625 GHz\n53 Gbaud TDECQ", 10));
                                filterselectionlist.Add(new Tuple<string, int>("27.890625 GHz\n55.78125 Gbaud", 21));
                                filterselectionlist.Add(new Tuple<string, int>("28.333 GHz\n56.666 Gbaud", 22));
                                filterselectionlist.Add(new Tuple<string, int>("37.3 GHz\n49.7664 Gbaud", 28));
                                filterselectionlist.Add(new Tuple<string, int>("38.7 GHz\n53 Gbaud", 11));
                                filterselectionlist.Add(new Tuple<string, int>("39.84 GHz\n53 Gbaud", 24));
                            }
                            else
                            {
                                filterselectionlist.Add(new Tuple<string, int>("7.46 GHz\n9.95328 Gbaud", 17));
                                filterselectionlist.Add(new Tuple<string, int>("7.5 GHz\n10.3125 Gbaud", 16));
                                filterselectionlist.Add(new Tuple<string, int>("8.96 GHz\n26 GBaud MM", 23));
                                filterselectionlist.Add(new Tuple<string, int>("10.35 GHz\n26 Gbaud MM", 15));
                                filterselectionlist.Add(new Tuple<string, int>("11.2 GHz\n26/28.9 Gbaud MM TDECQ", 12));
                                filterselectionlist.Add(new Tuple<string, int>("12.4 GHz\n28.9 Gbaud MM", 13));
                                filterselectionlist.Add(new Tuple<string, int>("12.6 GHz\n25/26 Gbaud TDEC", 7));
                                filterselectionlist.Add(new Tuple<string, int>("13.28125 GHz\n26 Gbaud TDECQ", 8));
                                filterselectionlist.Add(new Tuple<string, int>("14.45 GHz\n28.9 Gbaud SM TDECQ", 14));
                                filterselectionlist.Add(new Tuple<string, int>("19.34 GHz\n25/26 Gbaud", 9));
                                filterselectionlist.Add(new Tuple<string, int>("26.5625 GHz\n53 Gbaud TDECQ", 10));
                                filterselectionlist.Add(new Tuple<string, int>("27.890625 GHz\n55.78125 Gbaud", 21));
                                filterselectionlist.Add(new Tuple<string, int>("28.333 GHz\n56.666 Gbaud", 22));
                                filterselectionlist.Add(new Tuple<string, int>("38.7 GHz\n53 Gbaud", 11));
                                filterselectionlist.Add(new Tuple<string, int>("39.84 GHz\n53 Gbaud", 24));
                            }
                        }
                    }
                    // For any optical channel, the Variable filter with code 39 is appended last
                    // when the variable-filter option is on.
                    if (ScopeOptionManager.Instance.IsSelectVariableFilter)
                    {
                        filterselectionlist.Add(new Tuple<string, int>("Variable", 39));
                    }
                }
                else if (data[channel].IsElectrical)
                {
                    filterselect = "Digital Filter";
                    // Electrical channels get 33 GHz and 40 GHz only with the electrical equalizer
                    // option. 43 GHz is added only when ScopeData also enables the additional
                    // electrical filter.
                    if (ScopeOptionManager.Instance.IsMeasureElectricalEqualizer)
                    {
                        filterselectionlist.Add(new Tuple<string, int>("     33GHz     ", 18));
                        filterselectionlist.Add(new Tuple<string, int>("     40GHz     ", 19));
                        if (data.AdditionalElectricalFilterEnabled)
                        {
                            filterselectionlist.Add(new Tuple<string, int>("     43GHz     ", 20));
                        }
                    }
                }
                else
                {
                    filterselect = string.Empty;
                }
                AddParameter(new ScopeParameter(ScopeParameterIDExtension.GetChannelID(ScopeParameterID.FilterSelection, channel)
                                                 , filterselect
                                                 , filterselectionlist));
                // The enabled list is reached through the indexer after insertion and replaced
                // with a single entry of 1, whatever list length the branches produced.
                this[ScopeParameterIDExtension.GetChannelID(ScopeParameterID.FilterSelection, channel)].SelectionEnabledList.Clear();
                this[ScopeParameterIDExtension.GetChannelID(ScopeParameterID.FilterSelection, channel)].SelectionEnabledList.Add(1);
            }



            // The minimum bandwidth is always 25000000 with default 0 and six decimals in GHz. The
            // maximum is 64000000 on a 60 GHz scope in FEAdvanceMode, 60000000 on one without it,
            // and 40000000 otherwise.
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                if (AppMngWrapper.AmIfIsEnableMode((uint)AppMngWrapper.AmIMode.FEAdvanceMode))
                {
                    AddParameterChannels(ScopeParameterID.Bandwidth
                    , "Bandwidth"
                    , 0
                    , 25000000
                    , 64000000
                    , AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM
                    , AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_GHZ
                    , 6
                    , "0.000000");
                }
                else
                {
                    AddParameterChannels(ScopeParameterID.Bandwidth
                    , "Bandwidth"
                    , 0
                    , 25000000
                    , 60000000
                    , AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM
                    , AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_GHZ
                    , 6
                    , "0.000000");
                }
            }
            else
            {
                AddParameterChannels(ScopeParameterID.Bandwidth
                , "Bandwidth"
                , 0
                , 25000000
                , 40000000
                , AppMngWrapper.ParameterType.AE_PARAMTYPE_SIGNEDNUM
                , AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_GHZ
                , 6
                , "0.000000");
            }
            // Tracking always offers "Off" at code 0. A nonzero BERTChannlCount adds codes 1 to 3,
            // and CRU tracking adds code 4. For example, with no BERT but CRU tracking selected,
            // the list is Off (0) and "Symbol Rate: CRU" (4).
            var trackingparameterlist = new List<Tuple<string, int>>()
                {
                    new Tuple<string, int>("Off", 0)
                };
            if (data.BERTChannlCount != 0)
            {
                trackingparameterlist.Add(new Tuple<string, int>("Symbol Rate: PPG, Divide Ratio: Clock Output", 1));
                trackingparameterlist.Add(new Tuple<string, int>("Symbol Rate: PPG, Divide Ratio: Sync Output", 2));
                trackingparameterlist.Add(new Tuple<string, int>("Symbol Rate: PPG, Divide Ratio: User Defined", 3));
            }
            if (data.IsSelectCRUTracking())
            {
                trackingparameterlist.Add(new Tuple<string, int>("Symbol Rate: CRU", 4));
            }
            AddParameter(new ScopeParameter(ScopeParameterID.DataClockRateTracking, "Tracking"
                            , trackingparameterlist) { ColumnCount = 1 });
            this[ScopeParameterID.DataClockRateTracking].SetDefaultValue(0);
            // The Count check avoids indexing an empty list. The AND keeps only the lowest five
            // bits of the first enabled-list entry.
            if (this[ScopeParameterID.DataClockRateTracking].SelectionEnabledList.Count > 0)
            {
                this[ScopeParameterID.DataClockRateTracking].SelectionEnabledList[0] &= 0x1f;
            }

            //データ速度
            AddParameter(new ScopeParameter(ScopeParameterID.PatternLength
                                                 , "Pattern Length")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_SYMBOLS
            });
            // The pattern length defaults to 511 symbols, with a minimum of 2. The maximum is 8192
            // on a 60 GHz scope and 32768 otherwise.
            this[ScopeParameterID.PatternLength].SetDefaultValue(511);
            this[ScopeParameterID.PatternLength].SetMin(2);
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                this[ScopeParameterID.PatternLength].SetMax(8192);
            }
            else
            {
                this[ScopeParameterID.PatternLength].SetMax(32768);
            }

            //Rate
            AddParameter(new ScopeParameter(ScopeParameterID.DataRate
                                                 , "Symbol Rate")
                                                 { ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM });
            // The symbol rate uses the long setters. A 60 GHz scope allows 500000 to 128000000 in
            // FEAdvanceMode or 500000 to 120000000 without it; other scopes allow 100000 to
            // 60000000.
            long minValue, maxValue;
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                minValue = 500000;
                if (AppMngWrapper.AmIfIsEnableMode((uint)AppMngWrapper.AmIMode.FEAdvanceMode))
                {
                    maxValue = 128000000;
                }
                else
                {
                    maxValue = 120000000;
                }
            }
            else
            {
                minValue = 100000;
                maxValue = 60000000;
            }
            this[ScopeParameterID.DataRate].SetMinLong(minValue);
            this[ScopeParameterID.DataRate].SetMaxLong(maxValue);

            //クロックレート
            AddParameter(new ScopeParameter(ScopeParameterID.ClockRate
                                                    , "Clock Rate")
            {
                ParamType = ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_KBITS_S,
                Digit = 1,
                Round = 1,
                Increment = 1,
                UnitConversionType = AppMngWrapper.UnitConversionAndType.AE_UNIT_CONVERSION_NONE
            });
            // The clock rate is disabled from the start. Its range is 500000 to 32000000 on a 60
            // GHz scope and 100000 to 15000000 otherwise, set through the Double setters.
            this[ScopeParameterID.ClockRate].Enabled = false;
            double minValueDouble, maxValueDouble;
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                minValueDouble = 500000;
                maxValueDouble = 32000000;
            }
            else
            {
                minValueDouble = 100000;
                maxValueDouble = 15000000;
            }
            this[ScopeParameterID.ClockRate].SetMinDouble(minValueDouble);
            this[ScopeParameterID.ClockRate].SetMaxDouble(maxValueDouble);

            // The list always starts with "100GbE/4" at code 1, and code 0, "Variable", is
            // appended second. The total is four entries with the low-rate option, seven with the
            // extended option (adding 64GFC, code 8), and six otherwise.
            var listOperationRate =  new List<Tuple<string, int>>()
                                    {
                                        new Tuple<string,int>("100GbE/4\n(25.78125Gbaud)",1),
                                    };
            if (ScopeOptionManager.Instance.ClockRecovery == ScopeOptionManager.ScopeOption.ClockRecovery_LowRate)
            {
                listOperationRate.Add(new Tuple<string,int>("Variable \n (24.3-26.0Gbaud)",0));
                listOperationRate.Add(new Tuple<string,int>("CPRIx48\n(24.33024Gbaud)",6));
                listOperationRate.Add(new Tuple<string,int>("CXP2\n(25.0Gbaud)",7));
            }
            else
            {
                if (ScopeOptionManager.Instance.ClockRecoveryExt == ScopeOptionManager.ScopeOption.ClockRecovery_Ext)
                {
                    listOperationRate.Add(new Tuple<string,int>("Variable\n(25.5-28.9Gbaud)",0));
                }
                else
                {
                    listOperationRate.Add(new Tuple<string,int>("Variable\n(25.5-28.2Gbaud)",0));
                }
                listOperationRate.Add(new Tuple<string,int>("400GbE/8\n(26.5625Gbaud)",2));
                listOperationRate.Add(new Tuple<string,int>("100GbE/4 FEC \n(27.7393Gbaud)",3));
                listOperationRate.Add(new Tuple<string,int>("OTU4\n(27.952493Gbaud)",4));
                listOperationRate.Add(new Tuple<string,int>("32GFC\n(28.05Gbaud)",5));
                if (ScopeOptionManager.Instance.ClockRecoveryExt == ScopeOptionManager.ScopeOption.ClockRecovery_Ext)
                {
                    listOperationRate.Add(new Tuple<string,int>("64GFC\n(28.9Gbaud)",8));
                }
            }

            AddParameter(new ScopeParameter(ScopeParameterID.CRURateStandard
                                          , "Operation Rate"
                                          , listOperationRate)
                                          {
                                          ColumnCount = 4});
            // The default comes from Scope.CRURate.Variable, so it points at the "Variable" entry
            // whatever its position in the list.
            this[ScopeParameterID.CRURateStandard].SetDefaultValue(Convert.ToInt32(Scope.CRURate.Variable));

            // On a CRU 53G prototype, the action replaces the enabled list with a single entry of
            // 3 before insertion. The default, Off, is set separately after the rate entry.
            AddParameter(new ScopeParameter(ScopeParameterID.ExternalCRUMode
                             , "Operation Mode"
                             , new List<string>()
                             {
                              "Off", "Recovery", "Through"
                             })
                             , (param) =>
            {
                if (ScopeOptionManager.Instance.IsCRU53GPrototype)
                {
                    param.SelectionEnabledList.Clear();
                    param.SelectionEnabledList.Add(3);
                }
            });
            AddParameter(new ScopeParameter(ScopeParameterID.ExternalCRURate
                                , "Operation Rate")
            {
                ParamType = ParameterType.AE_PARAMTYPE_UNSIGNEDNUM,
                Unit = ParamUnits.AE_PARAMUNIT_ID_KBAUD,
                Digit = 0,
                Round = 1,
                Increment = 1,
                UnitConversionType = UnitConversionAndType.AE_UNIT_CONVERSION_KILO |
                    UnitConversionAndType.AE_UNIT_CONVERSION_MEGA |
                    UnitConversionAndType.AE_UNIT_CONVERSION_GIGA
            });
            // With the kilobaud unit, 53125000 reads as 53.125 Gbaud, the "400GbE/4" rate in the
            // external list. The bounds come from the ExternalCRUHigherMin and
            // ExternalCRUHigherMax values of ScopeData.
            this[ScopeParameterID.ExternalCRURate].SetDefaultValue(53125000);
            this[ScopeParameterID.ExternalCRURate].SetMin(data.ExternalCRUHigherMin);
            this[ScopeParameterID.ExternalCRURate].SetMax(data.ExternalCRUHigherMax);
            this[ScopeParameterID.ExternalCRUMode].SetDefaultValue(Convert.ToInt32(Scope.ExternalCRUMode.Off));

            //RefCh
            ScopeParameter refchParam = this.ParameterTable[ScopeParameterID.ReferenceChannel];
            // The entry is read through the dictionary indexer, which would throw
            // KeyNotFoundException if missing, but the constructor always registers it. The
            // enabled list becomes one mask: 0xfb when channels C and D both exist, 7 otherwise.
            refchParam.SelectionEnabledList.Clear();
            if (data[Scope.Channel.C].Exist && data[Scope.Channel.D].Exist)
            {
                refchParam.SelectionEnabledList.Add(0xfb);
            }
            else
            {
                refchParam.SelectionEnabledList.Add(7);
            }
            // Sets the per-channel noise mode default: Reduce on a 60 GHz scope, Preserve
            // otherwise. This works because the constructor already registered the channel entries
            // that ChangeParameterChannels looks up.
            if (ScopeOptionManager.Instance.Is60GHzScope)
            {
                ChangeParameterChannels(ScopeParameterID.NoiseCoefficientMode, (param) =>
                {
                    param.SetDefaultValue(Convert.ToInt32(Scope.NoiseCoefficientMode.Reduce));
                });
            }
            else
            {
                ChangeParameterChannels(ScopeParameterID.NoiseCoefficientMode, (param) =>
                {
                    param.SetDefaultValue(Convert.ToInt32(Scope.NoiseCoefficientMode.Preserve));
                });
            }
        }

        #region プライベートメソッド
        /// <summary>
        /// The duplicate check comes first, so the action never runs on a rejected parameter. The
        /// action runs before insertion: if it throws, the table stays unchanged, and inside it
        /// this[...] returns null for the new ID.
        /// </summary>
        private void AddParameter(ScopeParameter parameter, Action<ScopeParameter> action = null)
        {
            if (ParameterTable.ContainsKey(parameter.ID))
            {
                // Throws a plain Exception rather than a typed one, which stops construction or
                // initialization at the first repeated ID.
                throw new Exception("既に存在するパラメータIDです。");
            }

            if(action != null)
            {
                action(parameter);
            }

            ParameterTable.Add(parameter.ID, parameter);
        }

        private void ChangeParameterChannels(ScopeParameterID baseID, Action<ScopeParameter> action)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                // Each channel's entry is fetched through the indexer. If AddParameterChannels has
                // not run for baseID, the action receives null for that channel.
                action(this[ScopeParameterIDExtension.GetChannelID(baseID, channel)]);
            }
        }

        private void AddParameterChannels(ScopeParameterID baseID, string name)
        {
            foreach(var channel in Scope.ChannelArray)
            {
                // Registers channels in Scope.ChannelArray order. If any derived ID already
                // exists, AddParameter throws part way through, and the channels before it stay
                // registered.
                AddParameter(new ScopeParameter(ScopeParameterIDExtension.GetChannelID(baseID, channel), name));
            }
        }
        private void AddParameterChannels(ScopeParameterID baseID, string name, List<string> selectionList)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                // Every channel's constructor receives the same list instance. The tuple overload
                // below does the same.
                AddParameter(new ScopeParameter(ScopeParameterIDExtension.GetChannelID(baseID, channel), name, selectionList));
            }
        }
        private void AddParameterChannels(ScopeParameterID baseID, string name, List<Tuple<string, int>> selectionList)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                AddParameter(new ScopeParameter(ScopeParameterIDExtension.GetChannelID(baseID, channel), name, selectionList));
            }
        }

        private void AddParameterChannels(ScopeParameterID baseID, string name, int defaultValue, int min, int max)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                // This overload fixes the remaining settings through AddParameterChannel:
                // unsigned, no unit, zero decimals, empty format.
                AddParameterChannel(ScopeParameterIDExtension.GetChannelID(baseID, channel), name, defaultValue, min, max);
            }
        }
        private void AddParameterChannels(ScopeParameterID baseID
                                        , string name
                                        , int defaultValue
                                        , int min
                                        , int max
                                        , ParameterType parameterType
                                        , ParamUnits unit
                                        , int radixPoint
                                        , string textFormat)
        {
            foreach (var channel in Scope.ChannelArray)
            {
                // Forwards every setting for each channel's derived ID to the nine-argument
                // AddParameterChannel.
                AddParameterChannel(ScopeParameterIDExtension.GetChannelID(baseID, channel)
                                    , name
                                    , defaultValue
                                    , min
                                    , max
                                    , parameterType
                                    , unit
                                    , radixPoint
                                    , textFormat);
            }
        }

        private void AddParameterChannel(ScopeParameterID id, string name, int defaultValue, int min, int max)
        {
            // Fills in unsigned type, no unit, zero decimals and an empty format, then defers to
            // the full overload.
            AddParameterChannel(id
                               , name
                               , defaultValue
                               , min
                               , max
                               , ParameterType.AE_PARAMTYPE_UNSIGNEDNUM
                               , ParamUnits.AE_PARAMUNIT_ID_NONE
                               , 0
                               , "");
        }
        private void AddParameterChannel(ScopeParameterID id
                                          , string name
                                          , int defaultValue
                                          , int min
                                          , int max
                                          , ParameterType parameterType
                                          , ParamUnits unit
                                          , int radixPoint
                                          , string textFormat)
        {
            // Inserts the parameter first and only then reaches it through the indexer to set
            // default, minimum and maximum. Reversing the order would make this[id] return null.
            AddParameter(new ScopeParameter(id, name)
            {
                ParamType = parameterType,
                Unit = unit,
                Digit = radixPoint,
                TextFormat = textFormat
            });
            this[id].SetDefaultValue(defaultValue);
            this[id].SetMin(min);
            this[id].SetMax(max);
        }
        #endregion
    }
}
