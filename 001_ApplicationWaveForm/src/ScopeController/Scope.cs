/*
 * Gathers the scope application's shared constants, lookup tables and nested enumerations in one
 * static class, along with a few helpers that convert between remote-command values, numeric
 * bandwidths, firmware codes and the internal enums. Static fields are initialized in textual
 * order the first time Scope is used, and then the static constructor builds the lock icon;
 * several readonly fields read ones declared above them, so declaration order matters. Apart from
 * UpdateChannelColorView, which pushes the active channel's colour into a view, the methods are
 * switches whose default branches cast the input across unchanged. Many int constants and enums
 * repeat the same numbering (graph kinds, BER steps, edge types, algorithm ids), and the
 * per-channel arrays are indexed in Channel order A to D.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ApplicationWaveForm.Properties;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Nested enums live inside this class, so other code names them as Scope.Channel, Scope.Filter
    /// and so on. Being a top-level static class is also what lets it declare the extension methods
    /// ToColor, ToFirmValue, ToFilteredStep, ConvertToMeasurementItemType and
    /// UpdateChannelColorView.
    /// </summary>
    public static class Scope
    {
        /// <summary>
        /// Brings a channel-colour view in line with the model. The view is always told which
        /// channel is active. Its colour is reassigned, and RefreshPaintChannel called, only when
        /// the base colour of that channel's current waveform colour differs from the one the view
        /// already holds, so repeated calls with nothing changed trigger no repaint.
        /// </summary>
        internal static void UpdateChannelColorView(this IChannelColorView colorView, ScopeModel model)
        {
            // The active channel is read once and used both as the key into the model's indexer
            // and as the value handed to the view, so the colour and the channel shown always
            // belong together.
            var channel = model.Active.Channel;
            var channelColor = model[channel].CurrentWaveformColor.GetBaseColor();
            colorView.CurrentChannel = channel;
            if (colorView.ChannelColor != channelColor)
            {
                // The colour is stored before RefreshPaintChannel runs, so the repaint already
                // sees the new value.
                colorView.ChannelColor = channelColor;
                colorView.RefreshPaintChannel();
            }
        }

        // 基幹コア数の最大数
        // The maximum number of core count
        public const int MaxCoreCount = (int)GraphDrawPosList.NumGraphDrawPos; // 4

        // PAM4計測で行われる3回の波形取得(EYE-E,EYE-M,EYE-U)
        // Three waveform acquisition(EYE-E,EYE-M,EYE-U) performed in PAM4 measurement
        public const int PAM4EyesCount = 3;

        // ジッタ解析のエッジモデルの1UIあたりのリサンプル点数 (ScopeData.psXValue の長さ)
        // Resampling points a UI of the jitter edge model (length of ScopeData.psXValue)
        public const int RESAMP = 64;

        // クロスポイントを絶対値で指定する JitterCrossingType
        // JitterCrossingType whose crossing point is given as an absolute level
        public const int ABSOLUTE = (int)CrossingType.Manual;
        // PAM4パーシャルTDECQ算出で計測される回数。UL,UR,ML,MR,LL,LR
        // The number of times measured by PAM4 Partial TDECQ calculation. UL,UR,ML,MR,LL,LR
        public const int PAM4PartialTDECQCount = 6;

        /// <summary>
        /// Declared as a double so that dividing by it stays in floating point: an integer such as
        /// 12 divided by 5.0 gives 2.4 rather than 2.
        /// </summary>
        public const double SamplingScaleDivideCount = 5.0;

        /// <summary>
        /// The capacities 4, 8 and 32 correspond by name to the Disp4, Disp8 and Disp32 members of
        /// ResultAreaSizeType and to the zoom factors PictBoxZoomValueNormal,
        /// PictBoxZoomValueZoomOut8Items and PictBoxZoomValueZoomOut32Items declared further down.
        /// </summary>
        public static readonly int MaxNumberOfResultDispNormal = 4;
        public static readonly int MaxNumberOfResultDispMiddle = 8;
        public static readonly int MaxNumberOfResultDispLarge = 32;
        public static readonly int MaxUserLabelLength = 1024;
        public static readonly int DefaultNumberOfSamples = 2048;

        /// <summary>
        /// An int array nested inside a rectangular array: a 2 by 2 grid where each cell holds its
        /// own two-element int array. Both rows are identical. The cells in the first column hold
        /// {3200, 2100} and the cells in the second column hold {3200, 2600}.
        /// </summary>
        public static readonly int[,][] DefaultOverloadThresholds = new int[,][]
        {
            { new int[] { 3200, 2100 }, new int[] { 3200, 2600 } },
            { new int[] { 3200, 2100 }, new int[] { 3200, 2600 } },
        };

        /// <summary>
        /// A two-element counterpart of one DefaultOverloadThresholds cell, kept under the 60 GHz
        /// name, with both values set to 1000.
        /// </summary>
        public static readonly int[] DefaultOverloadThresholds_60GHzScope = new int[] { 1000, 1000 };

        /// <summary>
        /// Three coefficients, 1.0 in the middle and zero on each side. Used as FIR taps, such a
        /// set passes the input through unchanged apart from a one-sample delay.
        /// </summary>
        public static readonly double[] DefaultTap = new double[] { 0.0, 1.0, 0 };

        /// <summary>
        /// Enum.GetValues returns one entry per member name, sorted by the underlying value. None
        /// of the enums turned into arrays here has aliases, so each array holds every member once
        /// in numeric order; for example, ChannelArray is A, B, C, D and BufferTypeArray is
        /// Buffer1, Buffer2. An aliased enum such as Filter would produce repeated values, which is
        /// why FilterArray goes through Distinct.
        /// </summary>
        public static readonly Channel[] ChannelArray = (Channel[])Enum.GetValues(typeof(Channel));
        public static readonly BufferType[] BufferTypeArray = (BufferType[])Enum.GetValues(typeof(BufferType));
        public static readonly PAM4EyePosition[] PAM4EyePositionArray = (PAM4EyePosition[])Enum.GetValues(typeof(PAM4EyePosition));
        public static readonly OverShootPosition[] OverShootPositionArray = (OverShootPosition[])Enum.GetValues(typeof(OverShootPosition));
        public static readonly PAM4Level[] PAM4LevelArray = (PAM4Level[])Enum.GetValues(typeof(PAM4Level));
        public static readonly EyeSide[] EyeSideArray = (EyeSide[])Enum.GetValues(typeof(EyeSide));
        public static readonly Wavelength[] WavelengthArray = (Wavelength[])Enum.GetValues(typeof(Wavelength));

        /// <summary>
        /// Holds the eye graph kinds 16 to 19 in Channel order, so EyeGraphArray[(int)channel]
        /// yields that channel's kind; for example, Channel.C (2) yields GraphKindEyeCHC (18). The
        /// entries must stay in step with Channel's numbering, A = 0 through D = 3.
        /// </summary>
        public static readonly int[] EyeGraphArray = new[]
		{
			GraphKindEyeCHA,
			GraphKindEyeCHB,
			GraphKindEyeCHC,
			GraphKindEyeCHD,
        };

        /// <summary>
        /// Uses the same channel-indexed layout as EyeGraphArray, here for the equalized-eye kinds
        /// 20 to 23.
        /// </summary>
        public static readonly int[] EqualizedEyeGraphArray = new[]
        {
            GraphKindEqualizedEyeCHA,
            GraphKindEqualizedEyeCHB,
            GraphKindEqualizedEyeCHC,
            GraphKindEqualizedEyeCHD,
        };

        /// <summary>
        /// ReferenceEqualizerArray is Off, On and FilteredStepArray is RawData, Filtered,
        /// Equalized, each in numeric order.
        /// </summary>
        public static readonly ReferenceEqualizer[] ReferenceEqualizerArray = (ReferenceEqualizer[])Enum.GetValues(typeof(ReferenceEqualizer));
        public static readonly FilteredStep[] FilteredStepArray = (FilteredStep[])Enum.GetValues(typeof(FilteredStep));

        /// <summary>
        /// Filter配列
        /// </summary>
        /// <remarks>
        /// MW.Scope.Filterの定義機能を使用する、
        /// EndOfOriginalFilterの定義以前のものは不要なため除外する
        /// </remarks>
        public static readonly Filter[] FilterArray = System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Distinct(System.Array.FindAll((Filter[])Enum.GetValues(typeof(Filter)), delegate(Filter filter)
            {
                // Filter has a second set of names sharing the values 1–4, 7–17 and 21–23, and FC
                // is another name for EndOfOriginalFilter, so Enum.GetValues lists those values
                // more than once. This predicate removes 40, which drops both EndOfOriginalFilter
                // and FC, and Distinct then keeps the first copy of each remaining value. Because
                // GetValues is sorted by value, the result runs from NoFilter to Variable, 0 to
                // 39, with each value once.
                return filter != Filter.EndOfOriginalFilter;
            })));

        /// <summary>
        /// Maps a raw sampling-rate code to SamplingRateType. The codes 0, 1 and 2 are cast
        /// unchanged (Auto, Samples150k, Samples600k). Code 3 folds to Samples150k and code 4 to
        /// Samples600k, so a stored 4 comes back as Samples600k, whose value is 2. Any other
        /// number, including a negative one, is cast as it stands.
        /// </summary>
        public static Scope.SamplingRateType ConvertToFastSampling(int rate)
        {
            switch (rate)
            {
                case 0:
                case 1:
                case 2:
                    return (SamplingRateType)rate;
                case 3:
                    return SamplingRateType.Samples150k;
                case 4:
                    return SamplingRateType.Samples600k;
                default:
                    return (SamplingRateType)rate;
            }
        }

        /// <summary>
        /// Assigned once, in the static constructor, after every field initializer has run. Every
        /// reader gets the same Image instance.
        /// </summary>
        public static readonly Image LockIcon;

        /// <summary>
        /// Runs the first time Scope is used, after the field initializers have run in textual
        /// order. It draws the Lock resource into a new 16×16 ARGB bitmap at offset (1,1), scaled
        /// to 15×15 with bicubic interpolation. Because a new bitmap starts fully transparent, this
        /// leaves a one-pixel transparent strip along the top and left edges.
        /// </summary>
        static Scope()
        {
            var image = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // Drawing works from a clone, and the using block disposes only that clone, not
                // the image obtained from Resources.
                using (var icon = (Image)Resources.Lock.Clone())
                {
                    graphics.DrawImage(icon, 1, 1, 15, 15);
                }
            }
            // The Graphics object has already been disposed at this point, so the bitmap holds the
            // finished drawing when it is published.
            LockIcon = image;
        }

        public static readonly Color ActiveColor = Color.FromArgb(0, 192, 0);//Active状態での表示色
        /// <summary>
        /// Uses the large, full-screen, no-setup-area graph dimensions, 665 by 497.
        /// </summary>
        public static readonly Size SamplingDataSize = new Size(GraphDrawLargeFullNoSetupAreaWidth, GraphDrawLargeFullNoSetupAreaHeight);
        /// <summary>
        /// Built from SamplingDataSize, so this initializer must stay below it. Static fields
        /// initialize in textual order, and a readonly Size read before its own initializer has run
        /// is still empty, which would give a 0 by 0 array. As written, this is one zero-filled
        /// int[665, 497] with 330,505 elements, shared by every reader.
        /// </summary>
        public static readonly int[,] SamplingPixelDataEmpty = new int[SamplingDataSize.Width, SamplingDataSize.Height];
        public static readonly int CorrectionCount = 65536; //補正箇所を今までの波形プロット箇所の約2倍とする // Make correction direction about two times as before.
        /// <summary>
        /// The same ordering rule applies here: CorrectionCount is readonly rather than const, so
        /// this line must follow it. It evaluates to 65536 / 2 = 32768.
        /// </summary>
        public static readonly int CorrectionCountCenter = CorrectionCount / 2;
        /// <summary>
        /// The mask colours are kept as signed ARGB ints, the form that Color.ToArgb returns, so
        /// they can be compared with those results, or turned back into colours with
        /// Color.FromArgb, without any conversion.
        /// </summary>
        public static readonly int MaskColorRGBPurple = -6737204; // CogColor.MediumPurple.ToArgb();
        public static readonly int MaskColorRGBGray = -8952193; // ColorTranslator.FromHtml("#777777").ToArgb();
        public static readonly int MaskDashLineColor = -65794; // CogColor.Black.ToArgb();

        /// <summary>
        /// Default waveform hue for each channel. Read as degrees on a 0–360 hue circle, the four
        /// values (45, 135, 220, 315) sit roughly a quarter turn apart, with B and C crossed in
        /// channel order.
        /// </summary>
        public static readonly int DefaultWaveformHueChA = 45;
        public static readonly int DefaultWaveformHueChB = 220;
        public static readonly int DefaultWaveformHueChC = 135;
        public static readonly int DefaultWaveformHueChD = 315;

        //ボタン類のサイズ
        public static readonly Size ChannelButtonSize = new Size(64, 36);
        public static readonly Size DialogButtonSize = new Size(81, 51);
        /// <summary>
        /// Both button images are drawn once, during type initialization, from the sizes declared
        /// just above. Those readonly sizes must therefore stay earlier in the class, or the
        /// drawing would receive empty sizes.
        /// </summary>
        public static Bitmap DialogButtonImage = ScopeDrawing.DrawSelectButtonSymbol(ScopeDrawing.DrawEnableButtonUpImage(DialogButtonSize));
        public static Bitmap DisableButtonImage = ScopeDrawing.DrawDisableButtonImage(ChannelButtonSize);





        /// <summary>
        /// チャンネルの色取得
        /// </summary>
        public static System.Drawing.Color ToColor(this Channel channel)
        {
            // Returns a fixed display colour per channel. Any value outside A to D, for example
            // (Channel)4, falls through to white rather than throwing.
            switch (channel)
            {
                case Channel.A:
                    return Color.FromArgb(255, 255, 1);
                case Channel.B:
                    return Color.FromArgb(1, 255, 255);
                case Channel.C:
                    return Color.FromArgb(64, 255, 64);
                case Channel.D:
                    return Color.FromArgb(240, 127, 255);
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// 入力ファイバー種別
        /// </summary>
        public enum OEInputConnectorType : int
        {
            MMF,	// 0x00
            SMF,	// 0x01
        }

        /// <summary>
        /// OEの入力ファイバータイプをファームで使用される値に変換
        /// </summary>
        /// <param name="fiber">入力ファイバータイプ</param>
        /// <returns>内部で使用される変数</returns>
        public static int ToFirmValue(this OEInputConnectorType fiber)
        {
            // The firmware code reverses the enum's own numbering. SMF (enum value 1) becomes 0,
            // while MMF (enum value 0) and any undefined cast value become 1, so (int)fiber cannot
            // stand in for this result.
            if (fiber == OEInputConnectorType.SMF)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        #region フィルタ/DataRate選択処理
        /// <summary>
        /// フィルター取得
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static Filter ConvertToFilter(RemoteFilterSelection filter)
        {
            // Remote selections 41 to 51 name older filter codes and are remapped one by one to
            // the current Filter members. Every other value is cast straight across: 11 becomes
            // Filter 11 (Ethernet400GbE4), and StartOfRemoteFilter (40) becomes Filter 40, the
            // EndOfOriginalFilter value that FilterArray leaves out.
            switch (filter)
            {
                case RemoteFilterSelection.OLD_Ethernet400GbE8MMF:
                    return Filter.Ethernet400GbE8MMF;
                case RemoteFilterSelection.OLD_Ethernet400GbE8SMF:
                    return Filter.Ethernet400GbE8SMF;
                case RemoteFilterSelection.OLD_Ethernet400GbE8:
                    return Filter.Ethernet400GbE8;
                case RemoteFilterSelection.OLD_Ethernet400GbE4SMF:
                    return Filter.Ethernet400GbE4SMF;
                case RemoteFilterSelection.OLD_Ethernet400GbE4:
                    return Filter.Ethernet400GbE4;
                case RemoteFilterSelection.OLD_Ethernet400GbE8MMFD3:
                    return Filter.Ethernet400GbE8MMFD3;
                case RemoteFilterSelection.OLD_FC64GMMF:
                    return Filter.FC64GMMF;
                case RemoteFilterSelection.OLD_FC64GSMF:
                    return Filter.FC64GSMF;
                case RemoteFilterSelection.OLD_Ethernet400GbE8MMFF10:
                    return Filter.Ethernet400GbE8MMFF10;
                case RemoteFilterSelection.OLD_Ethernet10GLAN:
                    return Filter.Ethernet10GLAN;
                case RemoteFilterSelection.OLD_Ethernet10GWAN:
                    return Filter.Ethernet10GWAN;
                default:
                    return (Filter)filter;
            }
        }

        /// <summary>
        /// Looks up a filter from its bandwidth given as a whole number of hertz. The parameter is
        /// a long because the values exceed int range; 7,460,000,000 alone is more than three times
        /// int.MaxValue. Each key is exactly the GHz figure returned by ConvertFilterToBandWidth
        /// multiplied by 1e9; for example, 26562500000 pairs with 26.5625 for Ethernet400GbE4SMF.
        /// The two methods are therefore inverses across these 24 filters.
        /// </summary>
        public static Filter ConvertNumericToFilter(long filter)
        {
            // Only exact matches are accepted; a value such as 26562500001, or the 50000000000
            // that ConvertFilterToBandWidth returns by default, ends in NoFilter.
            switch (filter)
            {
                case 7460000000:
                    return Filter.Ethernet10GWAN;
                case 7500000000:
                    return Filter.Ethernet10GLAN;
                case 8960000000:
                    return Filter.SR4p2;
                case 10350000000:
                    return Filter.Ethernet400GbE8MMFF10;
                case 11200000000:
                    return Filter.Ethernet400GbE8MMFD3;
                case 12400000000:
                    return Filter.FC64GMMF;
                case 12600000000:
                    return Filter.Ethernet400GbE8MMF;
                case 13281250000:
                    return Filter.Ethernet400GbE8SMF;
                case 14450000000:
                    return Filter.FC64GSMF;
                case 19340000000:
                    return Filter.Ethernet400GbE8;
                case 26562500000:
                    return Filter.Ethernet400GbE4SMF;
                case 27890625000:
                    return Filter.SFEC;
                case 28333000000:
                    return Filter.SFECPlus;
                case 33000000000:
                    return Filter.Electrical33GHzBessel;
                case 37300000000:
                    return Filter.Digital_37p30G;
                case 38700000000:
                    return Filter.Ethernet400GbE4;
                case 39840000000:
                    return Filter.Digital_39p84G;
                case 40000000000:
                    return Filter.Electrical40GHzBessel;
                case 43000000000:
                    return Filter.Electrical43GHzBessel;
                case 53125000000:
                    return Filter.Digital_53p12G;
                case 53956000000:
                    return Filter.Digital_53p96G;
                case 56250000000:
                    return Filter.Digital_56p25G;
                case 56718750000:
                    return Filter.Digital_56p71G;
                case 57551500000:
                    return Filter.Digital_57p55G;
                default:
                    return Filter.NoFilter;
            }
        }

        /// <summary>
        /// フィルター選択からバンド幅（GHz）に変換
        /// </summary>
        /// <remarks>
        /// 不正なフィルターが選択されている時の戻り値は50Gとする
        /// </remarks>
        /// <param name="filter"> フィルター選択</param>
        /// <returns>バンド幅（GHz）</returns>
        [Obsolete("アナログフィルタも含まれるScopeChannelData:GetFilterBandwidthを使用してください")]
        public static Double ConvertFilterToBandWidth(Scope.Filter filter)
        {
            // Because Filter aliases share numbers, an alias gets the bandwidth of its twin.
            // Digital_26p56G is 10, like Ethernet400GbE4SMF, so it returns 26.5625. Analog_19p33G
            // shares 1 with Ethernet100GbE4, which has no case here, so it returns the 50.0
            // default, as does NoFilter.
            switch (filter)
            {
                case Filter.Ethernet10GWAN:
                    return 7.46;
                case Filter.Ethernet10GLAN:
                    return 7.5;
                case Filter.SR4p2:
                    return 8.96;
                case Filter.Ethernet400GbE8MMFF10:
                    return 10.35;
                case Filter.Ethernet400GbE8MMFD3:
                    return 11.2;
                case Filter.FC64GMMF:
                    return 12.4;
                case Filter.Ethernet400GbE8MMF:
                    return 12.6;
                case Filter.Ethernet400GbE8SMF:
                    return 13.28125;
                case Filter.FC64GSMF:
                    return 14.45;
                case Filter.Ethernet400GbE8:
                    return 19.34;
                case Filter.Ethernet400GbE4SMF:
                    return 26.5625;
                case Filter.SFEC:
                    return 27.890625;
                case Filter.SFECPlus:
                    return 28.333;
                case Filter.Electrical33GHzBessel:
                    return 33.0;
                case Filter.Digital_37p30G:
                    return 37.3;
                case Filter.Ethernet400GbE4:
                    return 38.7;
                case Filter.Digital_39p84G:
                    return 39.84;
                case Filter.Electrical40GHzBessel:
                    return 40.0;
                case Filter.Electrical43GHzBessel:
                    return 43.0;
                case Filter.Digital_53p12G:
                    return 53.125;
                case Filter.Digital_53p96G:
                    return 53.956;
                case Filter.Digital_56p25G:
                    return 56.25;
                case Filter.Digital_56p71G:
                    return 56.71875;
                case Filter.Digital_57p55G:
                    return 57.5515;
                default:
                    return 50.0;
            }
        }

        /// <summary>
        /// イコライザ設定から波形の処理段階を取得
        /// </summary>
        public static FilteredStep ToFilteredStep(this ReferenceEqualizer equalized)
        {
            // Only ReferenceEqualizer.On selects Equalized. Off, and any other value, give
            // Filtered, so this method never returns RawData.
            if (equalized == ReferenceEqualizer.On)
            {
                return FilteredStep.Equalized;
            }
            return FilteredStep.Filtered;
        }

        /// <summary>
        /// リモート用の測定項目を内部の測定項目に変換
        /// </summary>
        public static MeasurementItemType ConvertToMeasurementItemType(this RemoteMeasurementItemType type)
        {
            // The remote items VMA, VMAXp and OVMA (190 to 192) are redirected to the existing
            // items OMAmW, OMAXp and OuterOMAuW. Any other value keeps its number: values below
            // 189 land on the MeasurementItemType with the same number, and StartOfRemoteType
            // (189) becomes EndOfOriginalType.
            switch (type)
            {
                case RemoteMeasurementItemType.VMA:
                    return MeasurementItemType.OMAmW;
                case RemoteMeasurementItemType.VMAXp:
                    return MeasurementItemType.OMAXp;
                case RemoteMeasurementItemType.OVMA:
                    return MeasurementItemType.OuterOMAuW;
                default:
                    return (MeasurementItemType)type;
            }
        }

        // オプション名不明。GainPhaseの画面上では確認できた
        public static readonly List<Scope.Filter> GainPhaseFilters = new List<Scope.Filter>
        {
            Scope.Filter.NoFilter,
            Scope.Filter.Ethernet100GbE4,
            Scope.Filter.OTNOTU4,
        };

        /// <summary>
        /// Lists NoFilter followed by the six analog variable filters in ascending GHz order by
        /// name (40, 42, 45, 50, 55, 60). This differs from their enum numbering, where
        /// Analog_Variable_60G is 32 and the 42G to 55G members are 33 to 36.
        /// </summary>
        public static readonly List<Scope.Filter> GainPhase60GFilters = new List<Scope.Filter>
        {
            Filter.NoFilter,
            Filter.Analog_Variable_40G,
            Filter.Analog_Variable_42G,
            Filter.Analog_Variable_45G,
            Filter.Analog_Variable_50G,
            Filter.Analog_Variable_55G,
            Filter.Analog_Variable_60G,
        };

        /// <summary>
        /// サンプリングレートが強い影響を持つフィルタ群
        /// </summary>
        public static readonly List<int> GainPhaseFiltersSamplingRateDependency = new List<int>
        {
            // 150K, 300K, 600K
            150,
            NumDdjGraphSize,
            600,
        };

        /// <summary>
        /// 入力強度(-8～3)が影響を持つ範囲を持つフィルタ群
        /// </summary>
        public static readonly List<int> GainPhaseFiltersInputPowerDependency = new List<int>
        {
            -8, -7, -6, -5, -4, -3, -2, -1, 0, 1, 2, 3,
        };

        #endregion

        #region 旧ScopeBase
        /// <summary>
        /// オプション名が一致しない場合のメッセージ
        /// </summary>
        public static readonly String OptionMismatchMessage = "(Option mismatch)";

        /// <summary>
        /// チャンネル構造が一致しない場合のメッセージ
        /// </summary>
        public static readonly String ChannelMismatchMessage = "(Scope Channel mismatch)";

        /// <summary>
        /// Each of these states is a ready-made MeasurementStateRequest bit combination. With Hold
        /// = 1, Run = 2, Clear = 4, ParamChanged = 8, ReuseSampling = 16 and ReuseFilteredData =
        /// 64, StartMeasurementState works out to 2 | 4 | 8 = 14.
        /// </summary>
        public const Scope.MeasurementStateRequest StartMeasurementState =
            Scope.MeasurementStateRequest.RunRequest | Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest;
        /// <summary>
        /// The stop state is Hold on its own, value 1, with no Clear bit.
        /// </summary>
        public const Scope.MeasurementStateRequest StopMeasurementState =
            Scope.MeasurementStateRequest.HoldRequest;
        public const Scope.MeasurementStateRequest ClearDisplayState =
            Scope.MeasurementStateRequest.ClearRequest;
        /// <summary>
        /// ReuseSamplingState is 4 | 16 | 64 = 84. The WithFilter variant below drops only
        /// ReuseFilteredDataFlag, giving 20. The same one-bit difference separates
        /// ParamChangedRedrawState (92) from ParamChangedRedrawStateWithFilter (28).
        /// </summary>
        public const Scope.MeasurementStateRequest ReuseSamplingState =
            Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest | Scope.MeasurementStateRequest.ReuseFilteredDataFlag;
        public const Scope.MeasurementStateRequest ReuseSamplingStateWithFilter =
            Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest;
        /// <summary>
        /// ParamChangedClearState is 4 | 8 = 12: Clear and ParamChanged, with no reuse bit.
        /// </summary>
        public const Scope.MeasurementStateRequest ParamChangedClearState =
            Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest;
        public const Scope.MeasurementStateRequest ParamChangedRedrawState =
            Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest | Scope.MeasurementStateRequest.ReuseFilteredDataFlag;
        public const Scope.MeasurementStateRequest ParamChangedRedrawStateWithFilter =
            Scope.MeasurementStateRequest.ClearRequest | Scope.MeasurementStateRequest.ParamChangedRequest | Scope.MeasurementStateRequest.ReuseSamplingRequest;

        public const double NoneSample = 0.0;
        public const int NoneSymbol = -1;
        public const double NoneLockPoint = 0.0;
        public const int OldMeasumentTypeNone = 17;

        /// <summary>
        /// The fetch and measure lists hold the same twelve NRZ amplitude items and differ only in
        /// order. Here AveragePowerdBm comes before AveragePowermW; in NRZAmplitudeItemsForMeasure
        /// the two are swapped. Any code that pairs results with these arrays by position must use
        /// the matching array.
        /// </summary>
        public static readonly MeasurementItemType[] NRZAmplitudeItemsForFetch = new MeasurementItemType[]
        {
            MeasurementItemType.OneLevel,
            MeasurementItemType.ZeroLevel,
            MeasurementItemType.EyeAmplitude,
            MeasurementItemType.EyeHeight,
            MeasurementItemType.Crossing,
            MeasurementItemType.SNR,
            MeasurementItemType.AveragePowerdBm,
            MeasurementItemType.AveragePowermW,
            MeasurementItemType.ExtinctionRatio,
            MeasurementItemType.OMAmW,
            MeasurementItemType.OMAdBm,
            MeasurementItemType.AmplitudePP,
        };

        public static readonly MeasurementItemType[] NRZAmplitudeItemsForMeasure = new MeasurementItemType[]
        {
            MeasurementItemType.OneLevel,
            MeasurementItemType.ZeroLevel,
            MeasurementItemType.EyeAmplitude,
            MeasurementItemType.EyeHeight,
            MeasurementItemType.Crossing,
            MeasurementItemType.SNR,
            MeasurementItemType.AveragePowermW,
            MeasurementItemType.AveragePowerdBm,
            MeasurementItemType.ExtinctionRatio,
            MeasurementItemType.OMAmW,
            MeasurementItemType.OMAdBm,
            MeasurementItemType.AmplitudePP,
        };

        /// <summary>
        /// A power-only subset, listed mW before dBm, the same order as the measure list.
        /// </summary>
        public static readonly MeasurementItemType[] NRZAveragePowerdItemsForFetch = new MeasurementItemType[]
        {
            MeasurementItemType.AveragePowermW,
            MeasurementItemType.AveragePowerdBm,
        };

        /// <summary>
        /// Seven NRZ time items. CrossingTime is 180 in the enum, far from the others at 9 to 14,
        /// so membership is defined by this list rather than by a numeric range.
        /// </summary>
        public static readonly MeasurementItemType[] NRZTimeItems = new MeasurementItemType[]
        {
            MeasurementItemType.JitterPP,
            MeasurementItemType.JitterRMS,
            MeasurementItemType.RiseTime,
            MeasurementItemType.FallTime,
            MeasurementItemType.EyeWidth,
            MeasurementItemType.DCD,
            MeasurementItemType.CrossingTime,
        };

        /// <summary>
        /// The selection list for PAM4. Where PAM4AmplitudeTimeItems names each member of a group,
        /// this list holds the group's Base value, the enum member placed just before the group's
        /// parts. For example, LevelsBase (114) precedes Level0–Level3 (115–118), and
        /// PartialTDECQBase (156) precedes the six PartialTDECQ items. TransitionTime_Slowest,
        /// TransmitterPPeak and TransmitterPowerExcursion appear here alongside their Base values.
        /// </summary>
        public static readonly MeasurementItemType[] PAM4AmplitudeTimeSelectionItems = new MeasurementItemType[]
        {
            MeasurementItemType.TDECQ,
            MeasurementItemType.OuterOMAdBm,
            MeasurementItemType.OuterOMAuW,
            MeasurementItemType.OuterExtinctionRatio,
            MeasurementItemType.Linearity,
            MeasurementItemType.Ceq,
            MeasurementItemType.PartialTDECQBase,
            MeasurementItemType.LevelsBase,
            MeasurementItemType.LevelsRMSBase,
            MeasurementItemType.LevelsPPBase,
            MeasurementItemType.LevelSkewsBase,
            MeasurementItemType.EyeLevelsBase,
            MeasurementItemType.EyeSkewsBase,
            MeasurementItemType.EyeHeightsBase,
            MeasurementItemType.EyeWidthsBase,
            MeasurementItemType.NoiseMargin,
            MeasurementItemType.PartialNoiseMarginBase,
            MeasurementItemType.TransitionTimeBase,
            MeasurementItemType.TransitionTime_Slowest,
            MeasurementItemType.TransmitterBase,
            MeasurementItemType.TransmitterPPeak,
            MeasurementItemType.TransmitterPowerExcursion,
        };

        /// <summary>
        /// The full, expanded list of 63 PAM4 items. Levels run from 3 down to 0 and eye items from
        /// Upper to Lower, the reverse of their enum numbering (Level0 is 115, EyeLevelLower is
        /// 135). Any consumer that works by position sees the array order, not the enum order.
        /// </summary>
        public static readonly MeasurementItemType[] PAM4AmplitudeTimeItems = new MeasurementItemType[]
        {
            MeasurementItemType.TDECQ,
            MeasurementItemType.OuterOMAdBm,
            MeasurementItemType.OuterOMAuW,
            MeasurementItemType.OuterExtinctionRatio,
            MeasurementItemType.Linearity,
            MeasurementItemType.AmplitudePP,
            MeasurementItemType.Ceq,
            MeasurementItemType.RINOMA,
            MeasurementItemType.TransitionTime_Rise,
            MeasurementItemType.TransitionTime_Fall,
            MeasurementItemType.TransitionTime_Slowest,
            MeasurementItemType.Level3,
            MeasurementItemType.Level2,
            MeasurementItemType.Level1,
            MeasurementItemType.Level0,
            MeasurementItemType.LevelRMS3,
            MeasurementItemType.LevelRMS2,
            MeasurementItemType.LevelRMS1,
            MeasurementItemType.LevelRMS0,
            MeasurementItemType.LevelPP3,
            MeasurementItemType.LevelPP2,
            MeasurementItemType.LevelPP1,
            MeasurementItemType.LevelPP0,
            MeasurementItemType.LevelSkew3,
            MeasurementItemType.LevelSkew2,
            MeasurementItemType.LevelSkew1,
            MeasurementItemType.LevelSkew0,
            MeasurementItemType.EyeLevelUpper,
            MeasurementItemType.EyeLevelMiddle,
            MeasurementItemType.EyeLevelLower,
            MeasurementItemType.EyeSkewUpper,
            MeasurementItemType.EyeSkewMiddle,
            MeasurementItemType.EyeSkewLower,
            MeasurementItemType.EyeHeightUpper,
            MeasurementItemType.EyeHeightMiddle,
            MeasurementItemType.EyeHeightLower,
            MeasurementItemType.EyeWidthUpper,
            MeasurementItemType.EyeWidthMiddle,
            MeasurementItemType.EyeWidthLower,
            MeasurementItemType.AveragePowerdBm,
            MeasurementItemType.AveragePowermW,
            MeasurementItemType.PartialTDECQ_UpperLeft,
            MeasurementItemType.PartialTDECQ_UpperRight,
            MeasurementItemType.PartialTDECQ_MiddleLeft,
            MeasurementItemType.PartialTDECQ_MiddleRight,
            MeasurementItemType.PartialTDECQ_LowerLeft,
            MeasurementItemType.PartialTDECQ_LowerRight,
            MeasurementItemType.TransmitterOvershoot,
            MeasurementItemType.TransmitterUndershoot,
            MeasurementItemType.TransmitterPPeak,
            MeasurementItemType.TransmitterPowerExcursion,
            MeasurementItemType.NoiseMargin,
            MeasurementItemType.PartialNoiseMargin_UpperLeft,
            MeasurementItemType.PartialNoiseMargin_UpperRight,
            MeasurementItemType.PartialNoiseMargin_MiddleLeft,
            MeasurementItemType.PartialNoiseMargin_MiddleRight,
            MeasurementItemType.PartialNoiseMargin_LowerLeft,
            MeasurementItemType.PartialNoiseMargin_LowerRight,
            MeasurementItemType.CorrectLevel3,
            MeasurementItemType.CorrectLevel2,
            MeasurementItemType.CorrectLevel1,
            MeasurementItemType.CorrectLevel0,
            MeasurementItemType.TuningOER,
        };

        /// <summary>
        /// Holds TDECQ and NoiseMargin, each followed by its six partial regions, fourteen items in
        /// all. The count of six matches PAM4PartialTDECQCount.
        /// </summary>
        public static readonly MeasurementItemType[] PAM4TDECQNoiseItems = new MeasurementItemType[]
        {
            MeasurementItemType.TDECQ,
            MeasurementItemType.PartialTDECQ_UpperLeft,
            MeasurementItemType.PartialTDECQ_UpperRight,
            MeasurementItemType.PartialTDECQ_MiddleLeft,
            MeasurementItemType.PartialTDECQ_MiddleRight,
            MeasurementItemType.PartialTDECQ_LowerLeft,
            MeasurementItemType.PartialTDECQ_LowerRight,
            MeasurementItemType.NoiseMargin,
            MeasurementItemType.PartialNoiseMargin_UpperLeft,
            MeasurementItemType.PartialNoiseMargin_UpperRight,
            MeasurementItemType.PartialNoiseMargin_MiddleLeft,
            MeasurementItemType.PartialNoiseMargin_MiddleRight,
            MeasurementItemType.PartialNoiseMargin_LowerLeft,
            MeasurementItemType.PartialNoiseMargin_LowerRight,
        };

        /// <summary>
        /// Seven histogram jitter results. J4 is 151 in the enum while J2 and J9 are 22 and 23, so
        /// sorting by number would not produce the J2, J4, J9 sequence used here.
        /// </summary>
        public static readonly MeasurementItemType[] JitterHistogramItems = new MeasurementItemType[]
        {
            MeasurementItemType.TJ,
            MeasurementItemType.DJ,
            MeasurementItemType.RJ,
            MeasurementItemType.J2,
            MeasurementItemType.J4,
            MeasurementItemType.J9,
            MeasurementItemType.EyeOpening,
        };

        /// <summary>
        /// Extends JitterHistogramItems with eighteen numbered TJ items and eighteen numbered
        /// EyeOpening items, 43 in all. Eighteen is also the number of TJMeasurementBERType steps.
        /// </summary>
        public static readonly MeasurementItemType[] JitterHistogramInnerItems = new MeasurementItemType[]
        {
            MeasurementItemType.TJ,
            MeasurementItemType.DJ,
            MeasurementItemType.RJ,
            MeasurementItemType.J2,
            MeasurementItemType.J4,
            MeasurementItemType.J9,
            MeasurementItemType.EyeOpening,
            MeasurementItemType.TJ_01,
            MeasurementItemType.TJ_02,
            MeasurementItemType.TJ_03,
            MeasurementItemType.TJ_04,
            MeasurementItemType.TJ_05,
            MeasurementItemType.TJ_06,
            MeasurementItemType.TJ_07,
            MeasurementItemType.TJ_08,
            MeasurementItemType.TJ_09,
            MeasurementItemType.TJ_10,
            MeasurementItemType.TJ_11,
            MeasurementItemType.TJ_12,
            MeasurementItemType.TJ_13,
            MeasurementItemType.TJ_14,
            MeasurementItemType.TJ_15,
            MeasurementItemType.TJ_16,
            MeasurementItemType.TJ_17,
            MeasurementItemType.TJ_18,
            MeasurementItemType.EyeOpening_01,
            MeasurementItemType.EyeOpening_02,
            MeasurementItemType.EyeOpening_03,
            MeasurementItemType.EyeOpening_04,
            MeasurementItemType.EyeOpening_05,
            MeasurementItemType.EyeOpening_06,
            MeasurementItemType.EyeOpening_07,
            MeasurementItemType.EyeOpening_08,
            MeasurementItemType.EyeOpening_09,
            MeasurementItemType.EyeOpening_10,
            MeasurementItemType.EyeOpening_11,
            MeasurementItemType.EyeOpening_12,
            MeasurementItemType.EyeOpening_13,
            MeasurementItemType.EyeOpening_14,
            MeasurementItemType.EyeOpening_15,
            MeasurementItemType.EyeOpening_16,
            MeasurementItemType.EyeOpening_17,
            MeasurementItemType.EyeOpening_18,
        };

        /// <summary>
        /// Fourteen pattern-search items, prefixed ps, with no numbered variants. As with J4, psJ4
        /// (152) sits apart in the enum from psJ2 and psJ9 (64 and 65).
        /// </summary>
        public static readonly MeasurementItemType[] JitterPatternSearchItems = new MeasurementItemType[]
        {
            MeasurementItemType.psTJ,
            MeasurementItemType.psDJdd,
            MeasurementItemType.psRJdd,
            MeasurementItemType.psJ2,
            MeasurementItemType.psJ4,
            MeasurementItemType.psJ9,
            MeasurementItemType.psEyeOpening,
            MeasurementItemType.psDDPWS,
            MeasurementItemType.psRJrms,
            MeasurementItemType.psPJpp,
            MeasurementItemType.psDDJpp,
            MeasurementItemType.psDCD,
            MeasurementItemType.psISIpp,
            MeasurementItemType.psPJFrequency,
        };
        #endregion

        #region // *ターゲットコマンドの共通パケット定義

        /// <summary>
        /// 左上
        /// </summary>
        public const int GraphDrawPosTopLeft = (int)GraphDrawPosList.GraphDrawPosTopLeft;

        /// <summary>
        /// 右上
        /// </summary>
        public const int GraphDrawPosTopRight = (int)GraphDrawPosList.GraphDrawPosTopRight;

        /// <summary>
        /// 左下
        /// </summary>
        public const int GraphDrawPosBottomLeft = (int)GraphDrawPosList.GraphDrawPosBottomLeft;

        /// <summary>
        /// 右下
        /// </summary>
        public const int GraphDrawPosBottomRight = (int)GraphDrawPosList.GraphDrawPosBottomRight;

        /// <summary>
        /// グラフ領域数
        /// </summary>
        public const int NumGraphDrawPos = (int)GraphDrawPosList.NumGraphDrawPos;

        /// <summary>
        /// グラフ削除ボタン数
        /// </summary>
        public const int NumGraphButton = 8;

        // グラフ種別
        public const int GraphKindEyePattern = 0;
        public const int GraphKindTjHistogram = 1;
        /// <summary>
        /// The per-channel kinds are not contiguous. TJ estimate histograms are 2 and 3 for CHA and
        /// CHB but 12 and 13 for CHC and CHD, and bathtubs are 9 and 10, then 14 and 15, so a
        /// channel's kind cannot be found by adding the channel index to a base. Only the eye kinds
        /// (16–19) and the equalized-eye kinds (20–23) run contiguously in Channel order.
        /// </summary>
        public const int GraphKindTjEstimateHistogramCHA = 2;
        public const int GraphKindTjEstimateHistogramCHB = 3;
        public const int GraphKindRjpjHistogram = 4;
        public const int GraphKindDdjHistogram = 5;
        public const int GraphKindCompositeHistogram = 6;
        public const int GraphKindDdjVsBit = 7;
        public const int GraphKindBathtubNormal = 8;
        public const int GraphKindBathtubCHA = 9;
        public const int GraphKindBathtubCHB = 10;
        public const int GraphKindPjVsFrequency = 11;
        public const int GraphKindTjEstimateHistogramCHC = 12;
        public const int GraphKindTjEstimateHistogramCHD = 13;
        public const int GraphKindBathtubCHC = 14;
        public const int GraphKindBathtubCHD = 15;
        public const int GraphKindEyeCHA = 16;
        public const int GraphKindEyeCHB = 17;
        public const int GraphKindEyeCHC = 18;
        public const int GraphKindEyeCHD = 19;
        public const int GraphKindEqualizedEyeCHA = 20;
        public const int GraphKindEqualizedEyeCHB = 21;
        public const int GraphKindEqualizedEyeCHC = 22;
        public const int GraphKindEqualizedEyeCHD = 23;
        /// <summary>
        /// One past the highest graph kind (23), so it also counts the kinds: 24.
        /// </summary>
        public const int NumJitterGraph = 24;

        /// <summary>
        /// ジッタグラフ種別(設定ファイルのActiveGraph)
        /// </summary>
        /// <remarks>
        /// EyeScale: 旧バージョンのアイパターン(1画面)。ファイル読込時にアクティブチャンネルのEyeScaleA～Dへ置き換える。
        /// </remarks>
        public enum JitterGraph : int
        {
            /// <summary>
            /// EyeScale reuses kind 0 (GraphKindEyePattern), and the per-channel members reuse 16
            /// to 19. An ActiveGraph value read from a settings file therefore casts directly to
            /// the same number as the graph-kind constants.
            /// </summary>
            EyeScale = GraphKindEyePattern,
            EyeScaleA = GraphKindEyeCHA,
            EyeScaleB = GraphKindEyeCHB,
            EyeScaleC = GraphKindEyeCHC,
            EyeScaleD = GraphKindEyeCHD,
        }
        public const int NumGraphPatternSerch = 9;
        public const int NumGraphHistogram = 4;
        public const int NumGraphMenuButtonMax = 4;

        // グラフサイズ
        public const int GraphSizeSmall = 0;
        public const int GraphSizeMiddle = 1;
        public const int GraphSizeLarge = 2;
        public const int ActiveGraphNum = 4;

        /// <summary>
        /// Hide and Show also supply the values of the WindowState enum, so changing them changes
        /// that enum as well.
        /// </summary>
        public const int Hide = 0;
        public const int Show = 1;

        public const int IntegratedLockStateFalse = 0;
        public const int IntegratedLockStateTrue = 1;
        public const int IntegratedNone = 0;
        public const int IntegratedJitter = 1;
        public const int IntegratedFalse = 0;
        public const int IntegratedTrue = 1;

        public const int OPE_REGISTER = 1;
        public const int OPE_DEREGISTER = 2;
        /// <summary>
        /// The two option bits sit above every operation code. OPE_OPT_CH_NOUPDATE is bit 30
        /// (0x40000000) and OPE_OPT_INFORENEW is int.MinValue, which is bit 31. Either can be ORed
        /// onto OPE_REGISTER or OPE_DEREGISTER without overlap; for example, OPE_REGISTER |
        /// OPE_OPT_CH_NOUPDATE is 0x40000001. Any combination that includes bit 31 is a negative
        /// int.
        /// </summary>
        public const int OPE_OPT_CH_NOUPDATE = 0x40000000;
        public const int OPE_OPT_INFORENEW = int.MinValue;

        public const int SlotMax = 16;

        /// <summary>
        /// Uses the same numbering as MeasAlgorism (PatternSearch 0, Histogram 1) and as
        /// DtifMeasPatternSearch and DtifMeasHistogram. NumMeasureAlgorithm is their count.
        /// </summary>
        public const int MeasureAlgorithmPatternSearch = 0;
        public const int MeasureAlgorithmHistogram = 1;
        public const int NumMeasureAlgorithm = 2;
        public const int NumberOfActiveGraph = 4;

        // グラフ描画位置・サイズ
        public const int GraphDrawLargeFullPosX = 9;
        /// <summary>
        /// The full-size areas share a bottom edge with their no-setup variants. For the large
        /// size, 128 + 451 = 579 with the setup area and 82 + 497 = 579 without it; for the middle
        /// size, 128 + 376 = 82 + 422 = 504. Each no-setup variant is the same area extended 46
        /// upward.
        /// </summary>
        public const int GraphDrawLargeFullPosY = 128;
        public const int GraphDrawLargeFullWidth = 665;
        public const int GraphDrawLargeFullHeight = 451;
        public const int GraphDrawLargeFullNoSetupAreaPosX = 9;
        public const int GraphDrawLargeFullNoSetupAreaPosY = 82;
        public const int GraphDrawLargeFullNoSetupAreaWidth = 665;
        public const int GraphDrawLargeFullNoSetupAreaHeight = 497;
        public const int GraphDrawMiddleFullPosX = 64;
        public const int GraphDrawMiddleFullPosY = 128;
        public const int GraphDrawMiddleFullWidth = 555;
        public const int GraphDrawMiddleFullHeight = 376;
        public const int GraphDrawMiddleFullNoSetupAreaPosX = 64;
        public const int GraphDrawMiddleFullNoSetupAreaPosY = 82;
        public const int GraphDrawMiddleFullNoSetupAreaWidth = 555;
        public const int GraphDrawMiddleFullNoSetupAreaHeight = 422;
        /// <summary>
        /// The right edge of the small full area, 341 + 333 = 674, matches the right edge of the
        /// large full area, 9 + 665.
        /// </summary>
        public const int GraphDrawSmallFullPosX = 341;
        public const int GraphDrawSmallFullPosY = 82;
        public const int GraphDrawSmallFullWidth = 333;
        public const int GraphDrawSmallFullHeight = 248;
        /// <summary>
        /// Two large normal tiles plus the gap of 5 fill the large full area exactly. Across, 9 +
        /// 330 + 5 + 330 = 674; down, 82 + 246 + 5 + 246 = 579. These are the same right and bottom
        /// edges as the no-setup full area.
        /// </summary>
        public const int GraphDrawLargeNormalPosX = 9;
        public const int GraphDrawLargeNormalPosY = 82;
        public const int GraphDrawLargeNormalIntervalX = 5;
        public const int GraphDrawLargeNormalIntervalY = 5;
        public const int GraphDrawLargeNormalWidth = 330;
        public const int GraphDrawLargeNormalHeight = 246;
        public const int GraphDrawMiddleNormalPosX = 64;
        public const int GraphDrawMiddleNormalPosY = 82;
        public const int GraphDrawMiddleNormalIntervalX = 5;
        public const int GraphDrawMiddleNormalIntervalY = 5;
        public const int GraphDrawMiddleNormalWidth = 280;
        public const int GraphDrawMiddleNormalHeight = 208;

        // グラフ制御
        public const int GraphControlDataClear = 0;
        public const int GraphControlContolled = 1;
        public const int GraphControlUpdateImage = 2;
        public const int GraphControlUpdateGraphData = 3;
        public const int GraphControlShowTj = 4;
        public const int GraphControlShowRjpj = 5;
        public const int GraphControlShowDdj = 6;
        public const int GraphControlZoomIn = 7;
        public const int GraphControlZoomOut = 8;
        public const int GraphControlLeftOffset = 9;
        public const int GraphControlRightOffset = 10;
        public const int GraphControlFullSpan = 11;
        public const int GraphControlLatestEdge = 12;
        public const int GraphControlEarliestEdge = 13;

        // 通知情報
        public const int InformationStartedMeasurement = 1;
        public const int InformationStartedCriticalInterrupt = 2;
        public const int InformationStoppedMeasurement = 3;
        public const int InformationStartedLinkUnlink = 4;
        public const int InformationStoppedLinkUnlink = 5;
        public const int InformaitonIntegratedLock = 6;
        public const int InformaitonGraphFull = 7;
        public const int InformaitonGraphMid = 8;
        public const int InformationGraphSizeNonUpdate = 9;
        public const int InformationUpdateGraphLayout = 10;
        public const int InformationMeasAlgorithm = 11;
        public const int InformationNotMeasurementStart = 12;
        public const int InformationNotMeasurementStop = 13;

        public static readonly string[] EnhanceOpticalVariableFilterCategories =
            new[] { "", "Digital Filter", "" };

        public static readonly string[] EnhanceOpticalFilterCategories =
            new[] { "", "Digital Filter" };

        public static readonly string[] OpticalVariableFilterCategories =
            new[] { "", "Hardware Filter", "Digital Filter", "", "" };

        public static readonly string[] OpticalFilterCategories =
            new[] { "", "Hardware Filter", "Digital Filter", "" };

        public static readonly string[] ElectricalFilterCategories =
            new[] { "", "Digital Filter" };

        public static readonly string[] BitrateCategories =
          new[] { "", "Ethernet", "OTN", "Fibre Channel", "Others" };

        public static readonly string[] BitrateLowRateCategories =
           new[] { "", "Ethernet", "CPRI", "Others" };

        public static readonly string[] FiberCategories =
          new[] { "SMF Input", "MMF Input" };

        public static readonly string[] Fiber60GHzScopeCategories =
          new[] { "" };

        /// <summary>
        /// A fixed absolute directory written as a literal. Nothing here derives it from an install
        /// location or a setting.
        /// </summary>
        public static readonly string DivideRatioDetectImageDirectoryPath = @"C:\Users\Public\Documents\Rendalor\MX210000A\Log\DivideRatioDetect";

        /// <summary>
        /// ピクチャーボックスの表示倍率（标准）
        /// </summary>
        public static readonly double PictBoxZoomValueNormal = 1;
        /// <summary>
        /// ピクチャーボックスの表示倍率（８面时）
        /// </summary>
        public static readonly double PictBoxZoomValueZoomOut8Items = 0.85;
        /// <summary>
        /// ピクチャーボックスの表示倍率（３２面时）
        /// </summary>
        public static readonly double PictBoxZoomValueZoomOut32Items = 0.50;

        #endregion // その他Devise依存共通定義

        #region // *メッセージ文定義
        /// <summary>
        /// 測定方法用のパーツの順番
        /// </summary>
        public enum MeasAlgorism
        {
            /// <summary>
            /// パターンサーチ法
            /// </summary>
            PatternSearch,
            /// <summary>
            /// ヒストグラム法
            /// </summary>
            Histogram,
        }
        #endregion

        #region 定数　<-- JMM マクロで定義していた定数類

        /// <summary>
        /// Scope設定コマンドバッファサイズ（暫定
        /// </summary>
        public const int ScopeSetCommandBufferSize = 32;

        // -------------- BERT --------------
        /// <summary>
        /// Phase設定ステップ
        /// </summary>
        public const double PhaseStep = 0.05;

        /// <summary>
        /// Phase FINE設定ステップ
        /// </summary>
        public const double PhaseFineStep = 0.01;

        // Scope起動wait上限
        public const int WaitScopeCountMax = 3000;


        // *ファイル操作系

        //ファイルオーブン結果
        public const int FileOpenSuccess = 0;

        // -------------- Scope --------------
        // --------------
        // 新測定アルゴリズムの種類
        /// <summary>
        /// ジッタ測定方式
        /// </summary>
        public const int JitterCalcNone = 0;
        /// <summary>
        /// パターンサーチ法
        /// </summary>
        public const int JitterCalcPatternSearch = 1;
        /// <summary>
        /// パターンサーチ法 (差動ジッタ測定)
        /// </summary>
        public const int JitterCalcPatternSearchDifferential = 2;
        /// <summary>
        /// ヒストグラム法
        /// </summary>
        public const int JitterCalcHistogram = 3;
        /// <summary>
        /// ヒストグラム法 (差動ジッタ測定)
        /// </summary>
        public const int JitterCalcHistogramDifferential = 4;
        /// <summary>
        /// Dual channel test mode 
        /// </summary>
        public const int JitterCalcHistogramDual = 5;

        // JITTER AdvancedJitter.
        /// <summary>
        /// パターンサーチに使うビット数
        /// </summary>
        public const int JitterPatternSearchBitOnScreen = 96;

        public const int GraphDefaultLabelNum = 5;    // Graph label display content.
        /// <summary>
        /// Axis unit labels: UI for jitter in unit intervals, s for jitter in seconds.
        /// </summary>
        public const string GraphJitterUnitUI = "UI";
        public const string GraphJitterUnitTime = "s";

        // Filter set.
        public static string[] aCmbMeasEdgeType = { "(ALL)", "(Rising)", "(Falling)" };


        // *エンドレスウィット操作状態
        /// <summary>
        /// メアースエッジタイプ (ALL)
        /// </summary>
        public const int DtifMeasEdgeAll = 0;        // MEAS_EDGE_ALL
        /// <summary>
        /// メアースエッジタイプ (Rising)
        /// </summary>
        public const int DtifMeasEdgeRising = 1;        // MEAS_EDGE_RISING
        /// <summary>
        /// メアースエッジタイプ (Falling)
        /// </summary>
        public const int DtifMeasEdgeFalling = 2;        // MEAS_EDGE_FALLING


        //*JITTER internal define

        /// <summary>
        /// 成功
        /// </summary>
        public const int ProcGraphResultSuccess = 0;

        /// <summary>
        /// リピート
        /// </summary>
        public const int ProcGraphResultRepeat = 1;

        /// <summary>
        /// スコープ待ち
        /// </summary>
        public const int ProcGraphResultWaitScope = 2;

        /// <summary>
        /// 測定停止
        /// </summary>
        public const int ProcGraphResultFailed = (-1);

        /// <summary>
        /// 測定停止
        /// </summary>
        public const int ProcGraphResultErrId = (-2);


        /// <summary>
        /// Together with JITTER_EYE_PULSE_FILE_EXT, this forms the working file name
        /// JitterEyePulse.WFS.
        /// </summary>
        public const string JITTER_EYE_PULSE_FILE_NAME = "JitterEyePulse";           // JIT測定で使用する作業用一時ファイル名称
        public const string JITTER_EYE_PULSE_FILE_EXT = ".WFS";             // JIT測定で使用する作業用一時ファイル拡張子　// 元々ラフ波形のファイルだった、今はもう意味を考えないかもしれない。
        /// <summary>
        /// The same 8192 as NumberOfSampleCoherent and DiffHistAccumulateSample.
        /// JitterNumberOfSamplePatternSearchDiff, 16384, is twice this value.
        /// </summary>
        public const int JITTER_NUMBER_OF_SAMPLE_COHERENT = 8192;             // 逐次波形更新を行うサンプリングモードでのサンプル数


        #endregion

        #region // *測定結果id処理
        /// <summary>
        /// TJ結果の項目数
        /// </summary>
        public const int TjMeasNum = 19;

        /// <summary>
        /// イーグレッシブ結果の項目数
        /// </summary>
        public const int TjEspNum = 3;

        /// <summary>
        /// 差動ジッタOFF
        /// </summary>
        public const int DtifOff = 0;
        /// <summary>
        /// 差動ジッタON
        /// </summary>
        public const int DtifOn = 1;

        public const int GraphDataTagSize = 3;      // グラフデータコメントサイズ
        /// <summary>
        /// Both constants equal uint.MaxValue, 4,294,967,295, despite their different names.
        /// </summary>
        public const uint MaxLong = uint.MaxValue; // 不明
        public const uint MaxDword = uint.MaxValue; // 不明

        /// <summary>
        /// リミット条件：なし
        /// </summary>
        public const int DtifLimitNone = 0;
        /// <summary>
        /// リミット条件：時間
        /// </summary>
        public const int DtifLimitTime = 1;
        /// <summary>
        /// リミット条件：パターン
        /// </summary>
        public const int DtifLimitPattern = 2;
        /// <summary>
        /// リミット条件：サンプル
        /// </summary>
        public const int DtifLimitSample = 3;
        /// <summary>
        /// リミット条件：平均回数
        /// </summary>
        public const int DtifLimitAverage = 4;
        /// <summary>
        /// リミット条件：波形数
        /// </summary>
        public const int DtifLimitWaveform = 5;

        /// <summary>
        /// INI未設定時のアドバンスドジッタ算出間隔
        /// </summary>
        public const int IniDefCalcInterval = 10;

        /// <summary>
        /// ビットループ追加時のREULTデータ処理
        /// </summary>
        public const int SamplingDataCorrect = 0;
        /// <summary>
        /// ビットループ追加時のREULTデータ処理（エラー起き）
        /// </summary>
        public const int SamplingDataIncorrect = 1;

        // パターン照合結果
        public const int PatternMatch = 0;
        public const int PatternMiss = 2;

        // TIE算出結果
        public const int TieCalcSuccess = 0;
        public const int TieCalcErrorOverrange = 1;
        public const int TieCalcErrorPatternLost = 2;
        public const int PatternLostThreshold = 40;

        #endregion

        #region // グラフ関連マクロ

        /// <summary>
        /// Fonts are given as TrueType file names rather than family names. The title and the
        /// legend use the same file.
        /// </summary>
        public const string GraphTitleFont = "timesbi.ttf";     // グラフタイトルフォント       // グラフ内タイトル文字列
        public const string GraphTextFont = "timesb.ttf";    // グラフテキストフォント       // グラフ内キャプション文字列
        public const string GraphLegendTextFont = "timesbi.ttf";     // グラフラベルフォント         // グラフ内凡例文字

        public const int GraphTitleFontSize = 18;       // グラフタイトルサイズ 
        public const int GraphLabelTextFont = 0;        // グラフテキストフォント       // グラフ内ラベル文字列
        public const int GraphLabelTextFontSize = 14;   // グラフラベル文字サイズ       // グラフ内ラベル文字列 
        public const int GraphLegendTextFontSize = 14;      // グラフ凡例文字サイズ         // グラフ内凡例文字 
        public const int GraphTextFontSize = 14;        // グラフテキストサイズ         // グラフ内キャプション文字列 


        /// <summary>
        /// Colours in this class are packed into a uint as 0xAARRGGBB, with alpha in the top byte;
        /// an alpha of 0xFF, as here, means fully opaque.
        /// </summary>
        public const uint GraphColorText = 0xFFFFFFFF;   // グラフ文字

        #endregion

        #region // *TJ結果用マクロ

        /// <summary>
        /// TjBER : 1E-001
        /// </summary>
        public const int DtifTjMeasBer1E_001 = 0;
        /// <summary>
        /// TjBER : 1E-002
        /// </summary>
        public const int DtifTjMeasBer1E_002 = 1;
        /// <summary>
        /// TjBER : 1E-003
        /// </summary>
        public const int DtifTjMeasBer1E_003 = 2;
        /// <summary>
        /// TjBER : 1E-004
        /// </summary>
        public const int DtifTjMeasBer1E_004 = 3;
        /// <summary>
        /// TjBER : 1E-005
        /// </summary>
        public const int DtifTjMeasBer1E_005 = 4;
        /// <summary>
        /// TjBER : 1E-006
        /// </summary>
        public const int DtifTjMeasBer1E_006 = 5;
        /// <summary>
        /// TjBER : 1E-007
        /// </summary>
        public const int DtifTjMeasBer1E_007 = 6;
        /// <summary>
        /// TjBER : 1E-008
        /// </summary>
        public const int DtifTjMeasBer1E_008 = 7;
        /// <summary>
        /// TjBER : 1E-009
        /// </summary>
        public const int DtifTjMeasBer1E_009 = 8;
        /// <summary>
        /// TjBER : 1E-010
        /// </summary>
        public const int DtifTjMeasBer1E_010 = 9;
        /// <summary>
        /// TjBER : 1E-011
        /// </summary>
        public const int DtifTjMeasBer1E_011 = 10;
        /// <summary>
        /// TjBER : 1E-012
        /// </summary>
        public const int DtifTjMeasBer1E_012 = 11;
        /// <summary>
        /// TjBER : 1E-013
        /// </summary>
        public const int DtifTjMeasBer1E_013 = 12;
        /// <summary>
        /// TjBER : 1E-014
        /// </summary>
        public const int DtifTjMeasBer1E_014 = 13;
        /// <summary>
        /// TjBER : 1E-015
        /// </summary>
        public const int DtifTjMeasBer1E_015 = 14;
        /// <summary>
        /// TjBER : 1E-016
        /// </summary>
        public const int DtifTjMeasBer1E_016 = 15;
        /// <summary>
        /// TjBER : 1E-017
        /// </summary>
        public const int DtifTjMeasBer1E_017 = 16;
        /// <summary>
        /// TjBER : 1E-018
        /// </summary>
        public const int DtifTjMeasBer1E_018 = 17;

        #endregion

        #region Bathtub Normal系

        public const string GraphBathtubSamplesText = "Samples : ";
        public const string GraphBathtubBerName = "Dual-Dirac BER Bathtub";
        public const string GraphBathtubTdName = "TD Data";
        public const int GraphBathtubProtMarginL = 75;
        public const int GraphBathtubProtMarginT = 0;
        public const int GraphBathtubProtMarginR = 35;
        public const int GraphBathtubProtMarginB = 40;
        public const double GraphBathtubAxisMarginL = 10;
        public const double GraphBathtubAxisMarginR = 10;
        public const double GraphBathtubAxisMarginT = 10000;
        public const double GraphBathtubAxisMarginB = 10;
        public const double GraphBathtubLegendPosX = 10;
        public const double GraphBathtubLegendPosY = 10;
        public const double GraphBathtubPositionOffsetY = 4.0;
        /// <summary>
        /// The marker heights for the eye opening, J2, J4 and J9 are the same numbers as
        /// EyeOpeningBer, J2Ber, J4Ber and J9Ber in the PDJ region (1E-12, 2.5E-3, 2.5E-5,
        /// 2.5E-10). Changing one set without the other moves the markers away from those values.
        /// </summary>
        public const double GraphBathtubEyeOpeningPosY = 1.0E-12;
        public const double GraphBathtubJ2PosY = 2.5E-3;
        public const double GraphBathtubJ4PosY = 2.5E-5;
        public const double GraphBathtubJ9PosY = 2.5E-10;
        public const double GraphBathtubMarkerOffsetY = 1.35;
        public const double GraphBathtubLabelTextOffsetX = 15;
        public const int GraphBathtubAxisMarkerLineWidth = 2;
        public const int GraphBathtubTjLineWidth = 2;
        public const int GraphBathtubBerLineWidth = 2;
        public const int GraphBathtubLegendRectangleWidth = 2;
        public const int NumBathtubDataMax = 100;
        public const uint GraphBathtubMarkerLineColor = 0xFFFF0000;
        public const uint GraphBathtubJ2Color = 0xFF3366FF;
        public const uint GraphBathtubJ4Color = 0xFFFFC000;
        public const uint GraphBathtubJ9Color = 0xFFFF00FF;
        public const uint GraphBathtubDefaultTextColor = 0xFFFFFFFF;
        /// <summary>
        /// The log axis runs from 1 down to 1E-18, eighteen decades, the same bounds as BerMax and
        /// BerMin.
        /// </summary>
        public const double NumBathtubLogScaleMax = 1;
        public const double NumBathtubLogScaleMin = 1E-18;
        public const double NumBathtubUiMax = 1.0;
        public const double NumBathtubUiMin = 0.0;
        public const double GraphBathtubArrowWidth = 2.5;
        public const double GraphBathtubArrowHeight = 2.5;

        public static readonly String GraphBathtubNormalTitle = "Bathtub ";
        public static readonly uint GraphBathtubNormalTjLineColor = 0xFF00FFFF;
        /// <summary>
        /// Color.Red.ToArgb() is not a compile-time constant, so these colours must be static
        /// readonly rather than const. The (uint) cast reinterprets the negative int produced by an
        /// opaque colour, because conversions of non-constant values are unchecked by default.
        /// </summary>
        public static readonly uint GraphBathtubNormalTjLineGapColor = (uint)Color.Red.ToArgb();
        public static readonly uint GraphBathtubNormalBerLineColor = 0xFF66CC00;
        public static readonly uint GraphBathtubNormalBerLineGapColor = (uint)Color.Red.ToArgb();

        #endregion

        #region TdEstimateHistogram
        /// <summary>
        /// Each per-channel array in this region has four entries indexed A to D, following
        /// Channel's numbering.
        /// </summary>
        public static readonly string[] GraphTjEstimateHistogramTitle = new[] {
            "TJ Histogram CHA",
            "TJ Histogram CHB",
            "TJ Histogram CHC",
            "TJ Histogram CHD",
        };
        /// <summary>
        /// These are the same four values as GraphBathtubBerLineColor, so a channel's histogram
        /// bars and its bathtub BER line share one colour.
        /// </summary>
        public static readonly uint[] GraphTjEstimateHistogramColorBar = {
            0xFFFFFF99, // A
            0xFF9999FF, // B
            0xFF40FF40, // C
            0xFFF07FFF, // D
        };
        public static readonly uint[] GraphTjEstimateHistogramColorBarBorder = {
            0xFF777722, // A
            0xFF222277, // B
            0xFF777722, // C
            0xFF222277, // D
        };
        /// <summary>
        /// Filled from GraphRjpjHistogramEstimatePjColorBar, which is declared further down. This
        /// works only because that field is a const whose value is folded in at compile time; if it
        /// became static readonly, these entries would read 0 during initialization.
        /// </summary>
        public static readonly uint[] GraphTjEstimateHistogramDjColorBar = { GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar // D
        };
        public static readonly uint[] GraphTjEstimateHistogramDjColorBarBorder = { GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar,
            GraphRjpjHistogramEstimatePjColorBar
        };
        /// <summary>
        /// The same const rule applies to GraphCompositeHistogramDdjColorBar, which is also
        /// declared further down.
        /// </summary>
        public static readonly uint[] GraphTjEstimateHistogramHitColorBar = { GraphCompositeHistogramDdjColorBar,
            GraphCompositeHistogramDdjColorBar,
            GraphCompositeHistogramDdjColorBar,
            GraphCompositeHistogramDdjColorBar // D
        };
        public static readonly uint[] GraphTjEstimateHistogramHitColorBarBorder = { 0xffffff00,
            0xffffff00,
            0xffffff00,
            0xffffff00 // D
        };
        /// <summary>
        /// Channel parameter IDs in A to D order, so they can be looked up by channel index like
        /// the other arrays here.
        /// </summary>
        public static readonly ScopeParameterID[] GraphTjEstimateHistogramParameterID = { ScopeParameterID.ChA,
            ScopeParameterID.ChB,
            ScopeParameterID.ChC,
            ScopeParameterID.ChD
        };

        public const string GraphTjEstimateHistogramSamplesText = "Samples : ";
        public const int GraphTjEstimateHistogramProtMarginL = 45;
        public const int GraphTjEstimateHistogramProtMarginT = 0;
        public const int GraphTjEstimateHistogramProtMarginR = 35;
        public const int GraphTjEstimateHistogramProtMarginB = 40;
        public const double GraphTjEstimateHistogramAxisMarginL = 2.5;
        public const double GraphTjEstimateHistogramAxisMarginR = 2.5;
        public const double GraphTjEstimateHistogramAxisMarginT = 0.15;
        public const double GraphTjEstimateHistogramAxisMarginB = 0.0;
        public const double GraphTjEstimateHistogramSamplesPosX = 0.825;
        public const double GraphTjEstimateHistogramSamplesPosY = 0.9;
        public const double GraphTjEstimateHistogramColorBarWidth = 1.0;

        public const int GraphTjEstimateHistogramLabelYSplit = 4;
        public const int NumTjEstimateHistogramDataMax = 100;

        #endregion

        #region Histogram of TJ

        public const string GraphTjHistogramTitle = "TJ Histogram ";
        public const string GraphTjHistogramSamplesText = "Samples : ";
        public const int GraphTjHistogramProtMarginL = 45;
        public const int GraphTjHistogramProtMarginT = 0;
        public const int GraphTjHistogramProtMarginR = 35;
        public const int GraphTjHistogramProtMarginB = 40;
        public const double GraphTjHistogramAxisMarginL = 2.5;
        public const double GraphTjHistogramAxisMarginR = 2.5;
        public const double GraphTjHistogramAxisMarginT = 0.15;
        public const double GraphTjHistogramAxisMarginB = 0.0;
        public const double GraphTjHistogramSamplesPosX = 0.825;
        public const double GraphTjHistogramSamplesPosY = 0.85;
        public const double GraphTjHistogramColorBarWidth = 1.0;
        public const uint GraphTjHistogramColorBar = 0xFF99FF99;
        public const uint GraphTjHistogramColorBarBorder = 0xFF227722;

        public const int GraphTjHistogramLabelYSplit = 4;
        public const int NumTjHistogramDataMax = 100;

        #endregion

        #region RJ/PJ Histogram

        public const string GraphRjpjHistogramTitle = "RJ/PJ Histogram ";
        public const string GraphRjpjHistogramSamplesText = "Samples : ";
        public const int GraphRjpjHistogramProtMarginL = 45;
        public const int GraphRjpjHistogramProtMarginT = 0;
        public const int GraphRjpjHistogramProtMarginR = 35;
        public const int GraphRjpjHistogramProtMarginB = 40;
        public const double GraphRjpjHistogramAxisMarginL = 2.5;
        public const double GraphRjpjHistogramAxisMarginR = 2.5;
        public const double GraphRjpjHistogramAxisMarginT = 0.15;
        public const double GraphRjpjHistogramAxisMarginB = 0.0;
        public const double GraphRjpjHistogramSamplesPosX = 0.825;
        public const double GraphRjpjHistogramSamplesPosY = 0.9;
        public const uint GraphRjpjHistogramColorBar = 0xFFCC5588;
        public const uint GraphRjpjHistogramColorBarBorder = 0xFF995588;
        public const double GraphRjpjHistogramColorBarWidth = 1.0;
        public const uint GraphRjpjHistogramEstimatePjColorBar = 0x88FF0000;
        public const uint GraphRjpjHistogramEstimatePjColorBarBorder = 0xff0000;
        public const uint GraphRjpjHistogramEstimateHitColorBar = 0x50FFFF00;
        public const uint GraphRjpjHistogramEstimateHitColorBarBorder = 0xFFFFFF00;

        public const int GraphRjpjHistogramLabelYSplit = 4;
        public const int NumRjpjHistogramDataMax = 100;

        #endregion

        #region DDJ Histogram

        public const string GraphDdjHistogramTitle = "DDJ Histogram ";
        public const string GraphDdjHistogramAllName = "All Edges ";
        public const string GraphDdjHistogramRiseName = "Rise Edges ";
        public const string GraphDdjHistogramFallName = "Fall Edges ";
        public const string GraphDdjHistogramAllSamplesText = "All Samples : ";
        public const string GraphDdjHistogramRiseSamplesText = "Rise Samples: ";
        public const string GraphDdjHistogramFallSamplesText = "Fall Samples: ";
        public const int GraphDdjHistogramProtMarginL = 45;
        public const int GraphDdjHistogramProtMarginT = 0;
        public const int GraphDdjHistogramProtMarginR = 35;
        public const int GraphDdjHistogramProtMarginB = 40;
        public const double GraphDdjHistogramAxisMarginL = 2.5;
        public const double GraphDdjHistogramAxisMarginR = 2.5;
        public const double GraphDdjHistogramAxisMarginT = 0.15;
        public const double GraphDdjHistogramAxisMarginB = 0.0;
        public const double GraphDdjHistogramLegendPosX = 5.0;
        public const double GraphDdjHistogramLegendPosY = 0.9;
        public const double GraphDdjHistogramLegendIntervalX = 25.0;
        public const double GraphDdjHistogramLegendSize = 0.03;
        /// <summary>
        /// The all, rise and fall sample labels share the X value 0.825 and step down in Y by 0.05
        /// (0.85, 0.8, 0.75), so the three lines stack. The composite histogram below uses the same
        /// spacing.
        /// </summary>
        public const double GraphDdjHistogramAllSamplesPosX = 0.825;
        public const double GraphDdjHistogramAllSamplesPosY = 0.85;
        public const double GraphDdjHistogramRiseSamplesPosX = 0.825;
        public const double GraphDdjHistogramRiseSamplesPosY = 0.8;
        public const double GraphDdjHistogramFallSamplesPosX = 0.825;
        public const double GraphDdjHistogramFallSamplesPosY = 0.75;
        public const uint GraphDdjHistogramAllColorBar = 0xDDFFFF00;
        public const uint GraphDdjHistogramAllColorBarBorder = 0xffffff00;
        public const uint GraphDdjHistogramRiseColorBar = 0x884444FF;
        public const uint GraphDdjHistogramRiseColorBarBorder = 0xFF4444FF;
        public const uint GraphDdjHistogramFallColorBar = 0x88FF99FF;
        public const uint GraphDdjHistogramFallColorBarBorder = 0xFFFF99FF;
        public const int GraphDdjHistogramBarWidth = 1;

        public const int GraphDdjHistogramLabelYSplit = 4;
        public const int NumDdjHistogramDataMax = 100;

        #endregion

        #region Composite Histogram

        public const string GraphCompositeHistogramTitle = "Composite Histogram ";
        public const string GraphCompositeHistogramTjName = "TJ";
        public const string GraphCompositeHistogramRjpjName = "RJ/PJ";
        public const string GraphCompositeHistogramDdjName = "DDJ";
        public const string GraphCompositeHistogramTjSamplesText = "TJ  Samples : ";
        public const string GraphCompositeHistogramRjpjSamplesText = "RJ/PJ Samples : ";
        public const string GraphCompositeHistogramDdjSamplesText = "DDJ  Samples : ";
        public const int GraphCompositeHistogramProtMarginL = 45;
        public const int GraphCompositeHistogramProtMarginT = 0;
        public const int GraphCompositeHistogramProtMarginR = 35;
        public const int GraphCompositeHistogramProtMarginB = 40;
        public const double GraphCompositeHistogramAxisMarginL = 2.5;
        public const double GraphCompositeHistogramAxisMarginR = 2.5;
        public const double GraphCompositeHistogramAxisMarginT = 0.15;
        public const double GraphCompositeHistogramAxisMarginB = 0.0;
        public const double GraphCompositeHistogramLegendPosX = 5.0;
        public const double GraphCompositeHistogramLegendPosY = 0.9;
        public const double GraphCompositeHistogramLegendIntervalX = 25.0;
        public const double GraphCompositeHistogramLegendSize = 0.03;
        public const double GraphCompositeHistogramTjSamplesPosX = 0.825;
        public const double GraphCompositeHistogramTjSamplesPosY = 0.85;
        public const double GraphCompositeHistogramRjpjSamplesPosX = 0.825;
        public const double GraphCompositeHistogramRjpjSamplesPosY = 0.8;
        public const double GraphCompositeHistogramDdjSamplesPosX = 0.825;
        public const double GraphCompositeHistogramDdjSamplesPosY = 0.75;
        public const uint GraphCompositeHistogramTjColorBar = 0xDD4444FF;
        public const uint GraphCompositeHistogramTjColorBarBorder = 0xFF4444FF;
        public const uint GraphCompositeHistogramRjpjColorBar = 0x88FF99FF;
        public const uint GraphCompositeHistogramRjpjColorBarBorder = 0xFFFF99FF;
        public const uint GraphCompositeHistogramDdjColorBar = 0x88FFFF00;
        public const uint GraphCompositeHistogramDdjColorBarBorder = 0xffffff00;
        public const int GraphCompositeHistogramBarWidth = 1;

        public const int GraphCompositeHistogramLabelYSplit = 4;
        public const int NumCompositeHistogramDataMax = 100;
        /// <summary>
        /// The sample indices 0 to 2 follow the TJ, RJ/PJ, DDJ order of the name and samples-text
        /// constants above.
        /// </summary>
        public const int GraphCompositeTJSample = 0;
        public const int GraphCompositeRJPJSample = 1;
        public const int GraphCompositeDDJSample = 2;

        #endregion

        #region DDJ vs Bit系

        public const string GraphDdjVsBitTitlePdjOn = "PDJ vs Bit ";
        public const string GraphDdjVsBitTitlePdjOff = "DDJ vs Bit ";
        public const int GraphDdjVsBitProtMarginL = 125;
        public const int GraphDdjVsBitProtMarginT = 0;
        public const int GraphDdjVsBitProtMarginR = 40;
        public const int GraphDdjVsBitProtMarginB = 35;
        public const double GraphDdjVsBitAxisMarginL = 0.05;
        public const double GraphDdjVsBitAxisMarginR = 0.05;
        public const double GraphDdjVsBitAxisMarginT = 25.0;
        public const double GraphDdjVsBitAxisMarginB = 30.0;
        public const int GraphDdjVsBitEdgeSymbolSize = 12;
        public const int GraphPjVsFrequencyPeakSymbolSize = 12;
        public const uint GraphDdjVsBitEdgeSymbolLatestColor = 0xFFFF0000;
        public const uint GraphDdjVsBitEdgeSymbolEarliestColor = 0xFF0000FF;
        public const uint GraphPjVsFrequencyPeakSymbolColor = 0xFFFF0000;
        public const uint GraphDdjVsBitJitterLineColor = 0xFFFFFF00;
        public const uint GraphDdjVsBitJitterSymbolColor = 0xFFFFFF00;
        public const double GraphDdjVsBitJitterLineWidth = 2.0;
        public const double GraphDdjVsBitJitterSymbolSize = 5.0;
        /// <summary>
        /// The full-screen limits are double the sub-graph limits: 256 against 128 for jitter
        /// symbols, and 128 against 64 for pattern lines.
        /// </summary>
        public const int GraphDdjVsBitShowJitterSymbolLimitSub = 128;
        public const int GraphDdjVsBitShowJitterSymbolLimitFull = 256;
        public const uint GraphDdjVsBitPatternLineColor = 0xFFFFFFFF;
        public const double GraphDdjVsBitPatternLineWidth = 1.0;
        public const int GraphDdjVsBitShowPatternLineLimitSub = 64;
        public const int GraphDdjVsBitShowPatternLineLimitFull = 128;
        public const double GraphDdjVsBitLabelPosX = 0.85;
        public const double GraphDdjVsBitLabelPosY = 0.05;
        /// <summary>
        /// NumDdjGraphSize (300) also supplies the middle entry of
        /// GainPhaseFiltersSamplingRateDependency, so changing it changes that list too.
        /// </summary>
        public const int NumDdjGraphSize = 300;
        public const int NumDdjVsBitDataMax = 32768;
        public const int NumDdjVsBitShowWidthMin = 1;
        public const int NumDdjVsBitLengthMin = 2;
        public const int NumDdjVsBitMoveOffsetRatio = 10;
        public const int NumDdjVsBitShowEdgeWidth = 12;
        /// <summary>
        /// The jitter range is symmetric around zero, from -4.70 to 4.70.
        /// </summary>
        public const double NumDdjVsBitJitterMin = -4.70;
        public const double NumDdjVsBitJitterMax = 4.70;
        public const int LineSeparateLenMax = 80;
        public const int LineTitleLenMax = 40;
        public const int LineData1LenMax = 16;
        public const int LineData2LenMax = 16;
        public const string LineSeparateHor = "-";
        public const string LineSeparateCloss = "+";
        public const int PhaseOffsetSampleTime = 25;
        public const int PhaseFineOffsetSampleTime = 20;
        public const int JitterNumberOfSamplePhase = 512;
        /// <summary>
        /// 16384 is twice the coherent sample count of 8192.
        /// </summary>
        public const int JitterNumberOfSamplePatternSearchDiff = 16384;
        public const int NumResultData = 4;
        public const int MaxMin = 9999;
        /// <summary>
        /// EdgeKindAll, EdgeKindRise and EdgeKindFall use 0 to 2, like MeasureEdgeType and the
        /// DtifMeasEdge constants, and EdgeKindNum (3) counts them.
        /// </summary>
        public const int EdgeKindAll = 0;
        public const int EdgeKindRise = 1;
        public const int EdgeKindFall = 2;
        public const int EdgeKindNum = 3;
        /// <summary>
        /// NumDataMax, NumSampleDataMax, NumDdjVsBitDataMax and NumDdjvsBitDataMax are all 32768,
        /// which is 2 to the 15th.
        /// </summary>
        public const int NumDataMax = 32768;
        public const int NumPdfSize = 1000;
        public const int PdfSizeGraph = 100;
        /// <summary>
        /// Matches RESAMP: 64 resampled points per UI.
        /// </summary>
        public const int EdgeSampleNumber = 64;
        public const int SearchBit = 20;
        public const int FineOffsetMaxIndex = 20;
        public const int NumSampleDataMax = 32768;
        public const int NumberOfSampleCoherent = 8192; // == JITTER_NUMBER_OF_SAMPLE_COHERENT;
        public const int JitterQuestionEyeTime = 20;
        public const int JitterDataNA = 9999;
        public const int ThresholdRange = 3;
        public const int JitterRange = 10; // *ジッタ計算範囲
        public const int SingleEdgeThreshold = 10;
        public const int JitterBitOnScreenEdge = 127;
        /// <summary>
        /// Equals JitterBitOnScreenEdge times RESAMP: 127 × 64 = 8128. If one of these three values
        /// changes, the others must be kept consistent with it.
        /// </summary>
        public const int JitterEdgeModelSample = 8128;
        public const int ScopeTraceDataHeaderSize = 17;

        /// <summary>
        /// The jitter channel numbers 0 to 3 follow Channel A to D, so (int)channel gives the
        /// matching constant.
        /// </summary>
        public const int JitterChannelA = 0;
        public const int JitterChannelB = 1;
        public const int JitterChannelC = 2;
        public const int JitterChannelD = 3;
        public const int EdgeCreateEnable = 0;
        public const int EdgeCreateDisabel = 1;
        public const int PhaseAccumulateTime = 3;
        /// <summary>
        /// NonEdge, JitterDataNA and MaxMin all use 9999 as their marker value.
        /// </summary>
        public const int NonEdge = 9999;
        public const int InterleaveNormal = 0;
        public const int InterleaveInverse = 1;
        public const int BitPatternAccumulateNumber = 5;
        public const int MakeBitPatternNumber = 3;

        /// <summary>
        /// Computed at type initialization as four times atan(1), which is π. Because it is static
        /// readonly, it cannot appear in const expressions or attribute arguments.
        /// </summary>
        public static readonly double PI = Math.Atan(1.0) * 4.0; // JMMは定数だけど、こちらは関数値セットする。

        #endregion

        #region PJ vs Frequencey系

        public const string GraphPjVsFrequencyTitle = "PJ vs Frequency ";
        public const int GraphPjVsFrequencyProtMarginL = 15;
        public const int GraphPjVsFrequencyProtMarginT = 0;
        public const int GraphPjVsFrequencyProtMarginR = 35;
        public const int GraphPjVsFrequencyProtMarginB = 40;
        public const int GraphPjVsFrequencyAxisMarginL = 2;
        public const int GraphPjVsFrequencyAxisMarginR = 2;
        public const int GraphPjVsFrequencyAxisMarginT = 10;
        public const int GraphPjVsFrequencyAxisMarginB = 1;
        public const double GraphPjVsFrequencyTopBottomMarginFactor = 0.1;
        public const double GraphPjVsFrequencyZoomDecisionFactor = 0.01;
        public const uint GraphPjVsFrequencyLineColor = 0xFF00FF00;
        public const uint GraphPjVsFrequencyLineGapColor = 0xFFFF0000;
        public const int GraphPjVsFrequencyTopMargin = 15;
        public const int GraphPjVsFrequencyTopLabelMargin = 10;
        public const int GraphPjVsFrequencyLineWidth = 2;
        public const int NumPjVsFrequencyDataMax = 100;
        public const int NumPjVsFrequencyPowerMax = 0;
        public const int NumPjVsFrequencyPowerMin = -100;
        public const uint GraphPjVsFrequencyTextColor = 0xFFFFFFFF;

        public const int NumDdjvsBitDataMax = 32768;
        /// <summary>
        /// 1.7E+308 is just below double.MaxValue (about 1.797E+308), so it remains a finite
        /// double.
        /// </summary>
        public const double NoValue = 1.7E+308;
        /// <summary>
        /// DtifGraphQuarter/DtifGraphFull and DtifMeasPatternSearch/DtifMeasHistogram are both 0/1
        /// pairs; the second pair matches MeasAlgorism's numbering.
        /// </summary>
        public const int DtifGraphQuarter = 0;
        public const int DtifGraphFull = 1;
        public const int DtifMeasPatternSearch = 0;
        public const int DtifMeasHistogram = 1;
        public const int DiffHistMaxNonSignalLoop = 1000;
        public const int DiffHistAccumulateSample = 8192;
        public const int TdEstimateGap = 100;
        public const int LpfTapNum = 10;
        public const int DdpwsLoopTime = 5;

        /// <summary>
        /// The error strings pair by name with StoppedInfo members: ErrQuesEye, ErrTieUi,
        /// ErrPattern, and ErrException with Exception.
        /// </summary>
        public const string ErrException = "Illegal Error";
        public const string ErrQuesEye = "NRZ?";
        public const string ErrPattern = "Pattern Lost";
        public const string ErrTieUi = "TIE Error";
        public const string ErrNormal = "";

        #endregion

        #region PDJ

        //////////////////////////////////////////////////////
        // フィルタの種類
        //////////////////////////////////////////////////////
        public enum PDJFilterType : int
        {
            LP,
            HP0_LP,
            HP1_LP,
            HP1Dash_LP,
            HP2_LP,
            HP_LP,
            HPDash_LP,
            LPDash,
            HP0_LPDash,
        }

        //////////////////////////////////////////////////////
        // 規格の種類
        //////////////////////////////////////////////////////
        public enum PDJStandardType : int
        {
            STM_0,
            STM_1,
            STM_4,
            STM_16,
            STM_64,
            STM_256,
        }

        /// <summary>
        /// The Dtif standard constants are the PDJStandardType values 0 to 5. DtifStandardStmMax
        /// (6) is one past STM_256, which makes it the member count.
        /// </summary>
        public const int DtifStandardStm0 = (int)PDJStandardType.STM_0;
        public const int DtifStandardStm1 = (int)PDJStandardType.STM_1;
        public const int DtifStandardStm4 = (int)PDJStandardType.STM_4;
        public const int DtifStandardStm16 = (int)PDJStandardType.STM_16;
        public const int DtifStandardStm64 = (int)PDJStandardType.STM_64;
        public const int DtifStandardStm256 = (int)PDJStandardType.STM_256;
        public const int DtifStandardStmMax = (int)PDJStandardType.STM_256 + 1;

        public const int DtifFilterLp = (int)PDJFilterType.LP;
        public const int DtifFilterHp0Lp = (int)PDJFilterType.HP0_LP;
        public const int DtifFilterHp1Lp = (int)PDJFilterType.HP1_LP;
        public const int DtifFilterHp1dLp = (int)PDJFilterType.HP1Dash_LP;
        public const int DtifFilterHp2Lp = (int)PDJFilterType.HP2_LP;
        public const int DtifFilterHpLp = (int)PDJFilterType.HP_LP;
        public const int DtifFilterHpdLp = (int)PDJFilterType.HPDash_LP;
        public const int DtifFilterLpd = (int)PDJFilterType.LPDash;
        public const int DtifFilterHp0Lpd = (int)PDJFilterType.HP0_LPDash;
        /// <summary>
        /// HP0_LPDash (8) plus one gives 9, the PDJFilterType member count. Adding a filter type
        /// after HP0_LPDash requires this expression to refer to the new last member.
        /// </summary>
        public const int DtifFilterMax = DtifFilterHp0Lpd + 1;

        public const int PdjHp0 = 10;


        /// <summary>
        /// Within each set, the per-standard values rise with the STM level.
        /// </summary>
        public const int PdjHp1Stm0 = 100;
        public const int PdjHp1Stm1 = 500;
        public const int PdjHp1Stm4 = 1000;
        public const int PdjHp1Stm16 = 5000;
        public const int PdjHp1Stm64 = 20000;
        public const int PdjHp1Stm256 = 80000;

        /// <summary>
        /// The HP1-dash set has values only for STM-64 and STM-256. The LP-dash set further down
        /// covers only STM-1 to STM-64.
        /// </summary>
        public const int PdjHp1dStm64 = 10000;
        public const int PdjHp1dStm256 = 20000;

        public const int PdjHp2Stm0 = 20000;
        public const int PdjHp2Stm1 = 65000;
        public const int PdjHp2Stm4 = 250000;
        public const int PdjHp2Stm16 = 1000000;
        public const int PdjHp2Stm64 = 4000000;
        public const int PdjHp2Stm256 = 16000000;
        public const int PdjHpdStm64 = 50000;

        public const int PdjHp = 12000;

        /// <summary>
        /// From STM-4 upward, each low-pass value is four times the one before (5,000,000;
        /// 20,000,000; 80,000,000; 320,000,000), and the HP2 values from STM-4 on follow the same
        /// pattern (250,000 up to 16,000,000). The largest value, 320,000,000, is well within int
        /// range.
        /// </summary>
        public const int PdjLpStm0 = 400000;
        public const int PdjLpStm1 = 1300000;
        public const int PdjLpStm4 = 5000000;
        public const int PdjLpStm16 = 20000000;
        public const int PdjLpStm64 = 80000000;
        public const int PdjLpStm256 = 320000000;

        public const int PdjLpdStm1 = 500;
        public const int PdjLpdStm4 = 1000;
        public const int PdjLpdStm16 = 5000;
        public const int PdjLpdStm64 = 20000;

        public const int RjpjCalcTime = 4; // 計算されるRJ/PJの個数
        public const int PjComponentCalctime = 6; // 計算されるPM成分
        public const int PjSearchRange = 1000; // PJ周波数検索範囲

        public const int NumPjvsFrequencyDataMax = 100;
        public const double ScaleMargin = 1.2;
        public const int CalcTimePatternSearch = 3;
        public const int CalcTimeHistogram = 1;
        public const double BerMax = 1.0;
        public const double BerMin = 1E-18;
        public const double EyeOpeningBer = 1E-12;
        public const double J2Ber = 2.5E-3;
        public const double J4Ber = 2.5E-5;
        public const double J9Ber = 2.5E-10;

        #endregion

        #region Bathtub 補助図系

        /// <summary>
        /// Per-channel bathtub arrays indexed A to D. The TJ line colour is the same for all four
        /// channels, while the BER line colours repeat GraphTjEstimateHistogramColorBar.
        /// </summary>
        public static readonly String[] GraphBathtubTitle = new string[]{
                    "Bathtub CHA",
                    "Bathtub CHB",
                    "Bathtub CHC",
                    "Bathtub CHD",
        };
        public static readonly uint[] GraphBathtubTjLineColor = {
            0xFF00FFFF, 0xFF00FFFF, 0xFF00FFFF, 0xFF00FFFF,
        };
        public static readonly uint[] GraphBathtubTjLineGapColor = {
            (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(),
        };
        public static readonly uint[] GraphBathtubBerLineColor = {
            0xFFFFFF99, 0xFF9999FF, 0xFF40FF40, 0xFFF07FFF,
        };
        public static readonly uint[] GraphBathtubBerLineGapColor = {
            (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(), (uint)Color.Red.ToArgb(),
        };

        #endregion

        #region 列挙型

        /// <summary>
        /// Port names count from 01 while their values count from 0, so Port05 is 4.
        /// </summary>
        public enum ADCPort : int
        {
            Port01 = 0,
            Port02 = 1,
            Port03 = 2,
            Port04 = 3,
            Port05 = 4,
            Port06 = 5,
            Port07 = 6,
            Port08 = 7,
            Port09 = 8,
            Port10 = 9,
            Port11 = 10,
        }

        public enum AccumulationType : int
        {
            None = 0,
            Infinite = 1,
            Limited = 2,
            Persistency = 3,
            Averaging = 4,
        }

        /// <summary>
        /// Columns are numbered from 1, so Average is column 1 and Max is column 4.
        /// </summary>
        internal enum AmplitudeTimeResultColumn : int
        {
            Average = 1,
            StdDev = 2,
            Min = 3,
            Max = 4,
        }

        public enum AutoCorrecttionState : int
        {
            NoError = 0,
            CALAlaramDetect = 1,
            CannotDetectOpticalPower = 2,
            CannotAcquiretheData = 3,
        }

        public enum AutoScaleType : int
        {
            Full = 0,
            BothScales = 1,
            YScale = 2,
            XScale = 3,
        }

        public enum AveragePowerSource : int
        {
            PowerMoitor = 0,
            Waveform = 1,
        }

        public enum AveragingSamplePerUI : int
        {
            SamplePer8 = 0,
            SamplePer16 = 1,
        }

        public enum BoardType : int
        {
            Scope = 0,
            Sampler = 1,
            OE = 2,
            Trigger = 3,
            CRU = 4,
        }

        public enum BoardVersionNumber : int
        {
            Scope = 0,
            BERT = 1,
            Trigger = 2,
            OE = 3,
            Sampler = 4,
            RF = 5,
            CRU = 6,
            ExternalCRUParent = 7,
            ExternalCRUOE = 8,
            ExternalCRUChild = 9,
        }

        /// <summary>
        /// Buffers are numbered from 1, so (int)buffer - 1 gives a zero-based position.
        /// </summary>
        public enum BufferType : int
        {
            Buffer1 = 1,
            Buffer2 = 2,
        }

        public enum CRULockStatus : int
        {
            Lock = 0,
            Unlock = 1,
            Invalid = 2,
        }

        public enum CRULoopBandwidth : int
        {
            FourMHz = 0,
            TenMHz = 1,
            BitratePer1667 = 2,
        }

        public enum CRUMode : int
        {
            Off = 0,
            Recovery = 1,
            Through = 2,
        }

        public enum CRURate : int
        {
            Variable = 0,
            Ethernet100GbE4 = 1,
            Ethernet400GbE8 = 2,
            Ethernet100GbE4FEC = 3,
            OTNOTU4 = 4,
            FC32G = 5,
            CPRI48 = 6,
            CXP2 = 7,
            FC64G = 8,
        }

        public enum CTLEDefinition : int
        {
            Pole2 = 0,
            Pole3 = 1,
            Gain2Stage = 2,
        }

        public enum CTLEFileType : int
        {
            TapFile = 0,
            Pole2Parameter = 1,
            Pole3Parameter = 2,
            Gain2StageParameter = 3,
            None = -1,
        }

        /// <summary>
        /// Channel is zero-based, A = 0 to D = 3. The Channels flag for a channel is 1 &lt;&lt;
        /// (int)channel; for example, C (2) gives Channels.C (4).
        /// </summary>
        public enum Channel : int
        {
            A = 0,
            B = 1,
            C = 2,
            D = 3,
        }

        public enum ChannelMathCalculationType : int
        {
            Ch1MinusCh2 = 1,
            Ch1PlusCh2 = 2,
            Ch2MinusCh1 = 3,
            NotCh1 = 7,
            NotCh2 = 8,
        }

        public enum ChannelType : int
        {
            CHA = 0,
            CHB = 1,
            CHC = 2,
            CHD = 3,
            ALL = 4,
            ACTIVE = 5,
            USERDEFINED = 6,
            NOUSE = -1,
        }

        /// <summary>
        /// AllChannels is int.MaxValue, with all 31 non-sign bits set, so it contains A to D and
        /// every higher bit as well. AandB is A | B = 3, and ABCDch is A | B | C | D = 15.
        /// </summary>
        [Flags]
        public enum Channels : int
        {
            None = 0,
            A = 1,
            B = 2,
            C = 4,
            D = 8,
            AandB = 3,
            ABCDch = 15,
            AllChannels = int.MaxValue,
        }

        public enum ColorID : int
        {
            Yellow = 0,
            Blue = 1,
            Green = 2,
            Pink = 3,
            Orange = 4,
            LightBlue = 5,
            LightGreen = 6,
            Red = 7,
            Gray = 8,
        }

        /// <summary>
        /// Both is Corrected | Fixed, 1 | 2 = 3.
        /// </summary>
        [Flags]
        public enum CorrectionTextState : int
        {
            None = 0,
            Corrected = 1,
            Fixed = 2,
            Both = 3,
        }

        public enum CorrectionType : int
        {
            Fixed = 0,
            Variable = 1,
        }

        /// <summary>
        /// Manual (1) is also exposed as the ABSOLUTE constant.
        /// </summary>
        public enum CrossingType : int
        {
            Auto = 0,
            Manual = 1,
        }

        public enum CurrentPictureBoxType : int
        {
            RequestInitialize = 0,
            Eye = 1,
            Graph = 2,
        }

        public enum DataClockRateTrackingMode : int
        {
            Off = 0,
            PPG_ClockOutput = 1,
            PPG_SyncOutput = 2,
            PPG_UserDefined = 3,
            CRU_2 = 4,
        }

        public enum DeEmbeddingFileType : int
        {
            MagnitudeArgument = 0,
            DBMagnitudeArgument = 1,
            RealImaginary = 2,
            None = -1,
        }

        public enum DeEmbeddingMode : int
        {
            DeEmbedding = 0,
            Embedding = 1,
        }

        public enum DeEmbeddingNumber : int
        {
            DeEmbedding1 = 0,
            DeEmbedding2 = 1,
            DeEmbedding3 = 2,
        }

        /// <summary>
        /// These numbers (9, 5, 0) differ from ResultAreaSizeType (Disp4 0, Disp8 1, Disp32 2), so
        /// the two enums cannot be converted into each other with a cast.
        /// </summary>
        public enum DisplaySizeItemCount : int
        {
            Disp32 = 9,
            Disp8 = 5,
            Disp4 = 0,
        }

        /// <summary>
        /// One is another name for Single (1). Enum.GetValues lists the value 1 twice, and ToString
        /// on that value may return either name.
        /// </summary>
        public enum DisplayType : int
        {
            Overlap = 0,
            Single = 1,
            Tile = 2,
            One = Single,
            Average = 3,
        }

        public enum ButtonState : int { Off = 0, On = 1 }       // parameter on/off values (graphs' MaskPatternBitStreamView)
        /// <summary>
        /// WindowState takes its values from the Scope.Hide and Scope.Show constants, 0 and 1.
        /// </summary>
        public enum WindowState : int { Hide = Scope.Hide, Show = Scope.Show }    // ScopeGraphControl.ShowWindow 'show' argument

        public enum EqualizerType : int
        {
            TDECQ = 0,
            Linear = 1,
            DecisionFeedback = 2,
            Feedforward = 3,
            LinearFFE = 4,
        }

        /// <summary>
        /// A ushort flag set with one bit per condition, covering bits 0 to 8. For example,
        /// TempAlarmYellow | CRUUnlock is 1 + 128 = 129.
        /// </summary>
        [Flags]
        public enum EventBits : ushort
        {
            None = 0,
            TempAlarmYellow = 1,
            TempAlarmRed = 2,
            AmplitudeCalibrateRequire = 4,
            OECalibrateRequire = 8,
            FreeRunning = 16,
            TriggerSettingWrong = 32,
            PhaseCalibrateRequire = 64,
            CRUUnlock = 128,
            ExternalCRUUnlock = 256,
        }

        /// <summary>
        /// Invalid is 255, set apart from the ordinary states 0 to 2.
        /// </summary>
        public enum ExternalCRULockStatus : int
        {
            Lock = 0,
            Unlock = 1,
            NoSignal = 2,
            Invalid = 255,
        }

        public enum ExternalCRULoopBandwidth : int
        {
            FourMHz = 0,
            TenMHz = 1,
            BitratePer1667 = 2,
            TwoMHz = 3,
        }

        public enum ExternalCRUMode : int
        {
            Off = 0,
            Recovery = 1,
            Through = 2,
        }

        /// <summary>
        /// Values 1 to 5 and 8 have the same names and numbers as CRURate, but 6 and 7 differ:
        /// Variable53G and Ethernet400GbE4 here, CPRI48 and CXP2 there. Value 0 is Variable26G,
        /// which Arbitrary also names. A cast between the two enums keeps the meaning only for the
        /// shared values.
        /// </summary>
        public enum ExternalCRURate : int
        {
            Variable26G = 0,
            Ethernet100GbE4 = 1,
            Ethernet400GbE8 = 2,
            Ethernet100GbE4FEC = 3,
            OTNOTU4 = 4,
            FC32G = 5,
            Variable53G = 6,
            Ethernet400GbE4 = 7,
            FC64G = 8,
            Arbitrary = Variable26G,
        }

        public enum EyeCenterType : int
        {
            MaximumEyeWidth = 0,
            MaximumEyeHeight = 1,
        }

        /// <summary>
        /// Each Err_ member's value is its BER exponent; for example, Err_1E_12 is 12. ZeroHits is
        /// 0.
        /// </summary>
        public enum EyeOpeningDefinitionType : int
        {
            ZeroHits = 0,
            Err_1E_01 = 1,
            Err_1E_02 = 2,
            Err_1E_03 = 3,
            Err_1E_04 = 4,
            Err_1E_05 = 5,
            Err_1E_06 = 6,
            Err_1E_12 = 12,
        }

        public enum EyeSide : int
        {
            Left = 0,
            Right = 1,
        }

        /// <summary>
        /// Two naming schemes share numbers here. The second set of names reuses 1–4, 7–17 and
        /// 21–23, FC is another name for 40, and 40 marks the end of the original range.
        /// RemoteFilterSelection starts at 40, so ConvertToFilter's straight cast sends every
        /// remote value below 40 to these members.
        /// </summary>
        public enum Filter : int
        {
            NoFilter = 0,
            Ethernet100GbE4 = 1,
            Ethernet100GbE4FEC = 2,
            OTNOTU4 = 3,
            FC32G = 4,
            Electrical40G = 5,
            Reference20G = 6,
            Ethernet400GbE8MMF = 7,
            Ethernet400GbE8SMF = 8,
            Ethernet400GbE8 = 9,
            Ethernet400GbE4SMF = 10,
            Ethernet400GbE4 = 11,
            Ethernet400GbE8MMFD3 = 12,
            FC64GMMF = 13,
            FC64GSMF = 14,
            Ethernet400GbE8MMFF10 = 15,
            Ethernet10GLAN = 16,
            Ethernet10GWAN = 17,
            Electrical33GHzBessel = 18,
            Electrical40GHzBessel = 19,
            Electrical43GHzBessel = 20,
            SFEC = 21,
            SFECPlus = 22,
            SR4p2 = 23,
            Digital_39p84G = 24,
            Digital_53p12G = 25,
            Digital_56p25G = 26,
            Digital_56p71G = 27,
            Digital_37p30G = 28,
            Digital_53p96G = 29,
            Digital_57p55G = 30,
            Analog_Variable_40G = 31,
            Analog_Variable_60G = 32,
            Analog_Variable_42G = 33,
            Analog_Variable_45G = 34,
            Analog_Variable_50G = 35,
            Analog_Variable_55G = 36,
            Electrical60G = 37,
            Reference60G = 38,
            Variable = 39,
            EndOfOriginalFilter = 40,
            FC = EndOfOriginalFilter,  // 旧バージョンのFCフィルタ: 本バージョンにはないため設定ファイルから読んでも適用しない
            Analog_19p33G = 1,
            Analog_20p80G = 2,
            Analog_20p96G = 3,
            Analog_21p03G = 4,
            Digital_12p89G = 7,
            Digital_13p28G = 8,
            Digital_19p34G = 9,
            Digital_26p56G = 10,
            Digital_38p67G = 11,
            Digital_11p20G = 12,
            Digital_12p40 = 13,
            Digital_14p45 = 14,
            Digital_10p35G = 15,
            Digital_7p50G = 16,
            Digital_7p46G = 17,
            Digital_27p89G = 21,
            Digital_28p33G = 22,
            Digital_8p96G = 23,
        }

        public enum FilteredStep : int
        {
            RawData = 0,
            Filtered = 1,
            Equalized = 2,
        }

        public enum GraphAlgorithm : int
        {
            AdvancedJitter = 0,
            JitterHistogram = 1,
        }

        /// <summary>
        /// NumGraphDrawPos (4) is the count of the four positions before it. MaxCoreCount and the
        /// NumGraphDrawPos constant are both taken from it.
        /// </summary>
        public enum GraphDrawPosList : int
        {
            GraphDrawPosTopLeft = 0,
            GraphDrawPosTopRight = 1,
            GraphDrawPosBottomLeft = 2,
            GraphDrawPosBottomRight = 3,
            NumGraphDrawPos = 4,
        }

        public enum HistogramAxis : int
        {
            Time = 0,
            Amplitude = 1,
        }

        public enum ImageFormat : int
        {
            PNG = 0,
            JPEG = 1,
        }

        public enum InterpolationMethod : int
        {
            INTERPOLATION_CARTESIAN = 0,
            INTERPOLATION_POLAR = 1,
        }

        public enum JitterUpdateTargetType : int
        {
            Advanced = 0,
            ChannelA = 1,
            ChannelB = 2,
            ChannelC = 3,
            ChannelD = 4,
        }

        public enum LinearityDefinitinoType : int
        {
            RLMC94 = 0,
            RLMA120 = 1,
        }

        public enum MarginType : int
        {
            HitCount = 0,
            HitRatio = 1,
        }

        public enum MaskAlignmentType : int
        {
            ZeroOneCrossing = 0,
            UserDefined = 1,
        }

        public enum MaskColorType : int
        {
            Purple = 0,
            Gray = 1,
        }

        public enum MaskMarginTestType : int
        {
            OneShot = 0,
            Continuous = 1,
        }

        /// <summary>
        /// ALL, Rising and Falling are 0, 1 and 2, the same as DtifMeasEdgeAll, DtifMeasEdgeRising
        /// and DtifMeasEdgeFalling and as the label positions in aCmbMeasEdgeType.
        /// </summary>
        public enum MeasureEdgeType : int
        {
            ALL = 0,
            Rising = 1,
            Falling = 2,
        }

        /// <summary>
        /// Grouped PAM4 results put a Base member just before their parts; for example, LevelsBase
        /// (114) is followed by Level0–Level3. J4 (151) and psJ4 (152) are numbered apart from
        /// J2/J9 and psJ2/psJ9.
        /// </summary>
        public enum MeasurementItemType : int
        {
            OneLevel = 0,
            ZeroLevel = 1,
            EyeAmplitude = 2,
            EyeHeight = 3,
            Crossing = 4,
            SNR = 5,
            AveragePowerdBm = 6,
            AveragePowermW = 7,
            ExtinctionRatio = 8,
            JitterPP = 9,
            JitterRMS = 10,
            RiseTime = 11,
            FallTime = 12,
            EyeWidth = 13,
            DCD = 14,
            OMAmW = 15,
            OMAdBm = 16,
            OMAXp = 17,
            VECP = 18,
            TJ = 19,
            DJ = 20,
            RJ = 21,
            J2 = 22,
            J9 = 23,
            EyeOpening = 24,
            TJ_01 = 25,
            TJ_02 = 26,
            TJ_03 = 27,
            TJ_04 = 28,
            TJ_05 = 29,
            TJ_06 = 30,
            TJ_07 = 31,
            TJ_08 = 32,
            TJ_09 = 33,
            TJ_10 = 34,
            TJ_11 = 35,
            TJ_12 = 36,
            TJ_13 = 37,
            TJ_14 = 38,
            TJ_15 = 39,
            TJ_16 = 40,
            TJ_17 = 41,
            TJ_18 = 42,
            EyeOpening_01 = 43,
            EyeOpening_02 = 44,
            EyeOpening_03 = 45,
            EyeOpening_04 = 46,
            EyeOpening_05 = 47,
            EyeOpening_06 = 48,
            EyeOpening_07 = 49,
            EyeOpening_08 = 50,
            EyeOpening_09 = 51,
            EyeOpening_10 = 52,
            EyeOpening_11 = 53,
            EyeOpening_12 = 54,
            EyeOpening_13 = 55,
            EyeOpening_14 = 56,
            EyeOpening_15 = 57,
            EyeOpening_16 = 58,
            EyeOpening_17 = 59,
            EyeOpening_18 = 60,
            psTJ = 61,
            psDJdd = 62,
            psRJdd = 63,
            psJ2 = 64,
            psJ9 = 65,
            psEyeOpening = 66,
            psDDPWS = 67,
            psRJrms = 68,
            psPJpp = 69,
            psDDJpp = 70,
            psDCD = 71,
            psISIpp = 72,
            psPJFrequency = 73,
            psTJ_01 = 74,
            psTJ_02 = 75,
            psTJ_03 = 76,
            psTJ_04 = 77,
            psTJ_05 = 78,
            psTJ_06 = 79,
            psTJ_07 = 80,
            psTJ_08 = 81,
            psTJ_09 = 82,
            psTJ_10 = 83,
            psTJ_11 = 84,
            psTJ_12 = 85,
            psTJ_13 = 86,
            psTJ_14 = 87,
            psTJ_15 = 88,
            psTJ_16 = 89,
            psTJ_17 = 90,
            psTJ_18 = 91,
            psEyeOpening_01 = 92,
            psEyeOpening_02 = 93,
            psEyeOpening_03 = 94,
            psEyeOpening_04 = 95,
            psEyeOpening_05 = 96,
            psEyeOpening_06 = 97,
            psEyeOpening_07 = 98,
            psEyeOpening_08 = 99,
            psEyeOpening_09 = 100,
            psEyeOpening_10 = 101,
            psEyeOpening_11 = 102,
            psEyeOpening_12 = 103,
            psEyeOpening_13 = 104,
            psEyeOpening_14 = 105,
            psEyeOpening_15 = 106,
            psEyeOpening_16 = 107,
            psEyeOpening_17 = 108,
            psEyeOpening_18 = 109,
            TDECQ = 110,
            OuterOMAuW = 111,
            OuterExtinctionRatio = 112,
            Linearity = 113,
            LevelsBase = 114,
            Level0 = 115,
            Level1 = 116,
            Level2 = 117,
            Level3 = 118,
            LevelsRMSBase = 119,
            LevelRMS0 = 120,
            LevelRMS1 = 121,
            LevelRMS2 = 122,
            LevelRMS3 = 123,
            LevelsPPBase = 124,
            LevelPP0 = 125,
            LevelPP1 = 126,
            LevelPP2 = 127,
            LevelPP3 = 128,
            LevelSkewsBase = 129,
            LevelSkew0 = 130,
            LevelSkew1 = 131,
            LevelSkew2 = 132,
            LevelSkew3 = 133,
            EyeLevelsBase = 134,
            EyeLevelLower = 135,
            EyeLevelMiddle = 136,
            EyeLevelUpper = 137,
            EyeSkewsBase = 138,
            EyeSkewLower = 139,
            EyeSkewMiddle = 140,
            EyeSkewUpper = 141,
            EyeHeightsBase = 142,
            EyeHeightLower = 143,
            EyeHeightMiddle = 144,
            EyeHeightUpper = 145,
            EyeWidthsBase = 146,
            EyeWidthLower = 147,
            EyeWidthMiddle = 148,
            EyeWidthUpper = 149,
            TDEC = 150,
            J4 = 151,
            psJ4 = 152,
            EyeHeightRatio = 153,
            Ceq = 154,
            RINOMA = 155,
            PartialTDECQBase = 156,
            PartialTDECQ_LowerRight = 157,
            PartialTDECQ_LowerLeft = 158,
            PartialTDECQ_MiddleRight = 159,
            PartialTDECQ_MiddleLeft = 160,
            PartialTDECQ_UpperRight = 161,
            PartialTDECQ_UpperLeft = 162,
            OuterOMAdBm = 163,
            TransitionTimeBase = 164,
            TransitionTime_Fall = 165,
            TransitionTime_Rise = 166,
            TransitionTime_Slowest = 167,
            TransmitterBase = 168,
            TransmitterUndershoot = 169,
            TransmitterOvershoot = 170,
            TransmitterPPeak = 171,
            NoiseMargin = 172,
            PartialNoiseMarginBase = 173,
            PartialNoiseMargin_LowerRight = 174,
            PartialNoiseMargin_LowerLeft = 175,
            PartialNoiseMargin_MiddleRight = 176,
            PartialNoiseMargin_MiddleLeft = 177,
            PartialNoiseMargin_UpperRight = 178,
            PartialNoiseMargin_UpperLeft = 179,
            CrossingTime = 180,
            TransmitterPowerExcursion = 181,
            AmplitudePP = 182,
            CorrectLevelsBase = 183,
            CorrectLevel0 = 184,
            CorrectLevel1 = 185,
            CorrectLevel2 = 186,
            CorrectLevel3 = 187,
            TuningOER = 188,
            /// <summary>
            /// EndOfOriginalType (189) is the same number as
            /// RemoteMeasurementItemType.StartOfRemoteType. None uses 99999, outside both ranges.
            /// </summary>
            EndOfOriginalType = 189,
            None = 99999,
        }

        /// <summary>
        /// Bit flags from 1 to 128. The Scope constants such as StartMeasurementState are
        /// predefined combinations of them.
        /// </summary>
        [Flags]
        public enum MeasurementStateRequest : int
        {
            None = 0,
            HoldRequest = 1,
            RunRequest = 2,
            ClearRequest = 4,
            ParamChangedRequest = 8,
            ReuseSamplingRequest = 16,
            ReuseSamplingComplete = 32,
            ReuseFilteredDataFlag = 64,
            StopReuseSamplingRequest = 128,
        }

        public enum MeasurementType : int
        {
            None = 0,
            Amplitude = 1,
            Histogram = 2,
            Marker = 3,
            MaskTest = 4,
            Time = 5,
            AmplitudeTime = 6,
            AmplitudeTimeMaskTest = 7,
            AmplitudeTimeHistogram = 8,
            MaskTestAll = 9,
            AmplitudeTimeMaskTestAll = 10,
            Jitter = 11,
            /// <summary>
            /// Last is 255, and Off is another name for None, 0.
            /// </summary>
            Last = 255,
            Off = None,
        }

        public enum NoiseCoefficientMode : int
        {
            Preserve = 0,
            PreserveNew = 1,
            Reduce = 2,
            PreserveNewAll = 3,
            /// <summary>
            /// OFF is another name for Preserve, 0.
            /// </summary>
            OFF = Preserve,
        }

        public enum NoiseMeasureArea : int
        {
            ZeroOneLevel = 0,
            ZeroLevel = 1,
            OneLevel = 2,
        }

        public enum OEStatusBits : ushort
        {
            None = 0,
            DateAlarm = 1,
            TempAlarm = 2,
            OECalibrateRequire = 4,
        }

        public enum OEType : int
        {
            None = 0,
            Opt02xOE = 1,
            Opt03xOE = 2,
            Opt04xOE = 3,
        }

        public enum OpticalHighPowerBiasMode : int
        {
            None = 0,
            StaticOffset = 1,
            _OLD_ADCDataAverage_ = 2,
            OEAveragePower = 3,
            UserDefined = 4,
        }

        public enum OverShootPosition : int
        {
            Top = 0,
            Bottom = 1,
        }

        /// <summary>
        /// Three eye positions, the count held in PAM4EyesCount.
        /// </summary>
        public enum PAM4EyePosition : int
        {
            Lower = 0,
            Middle = 1,
            Upper = 2,
        }

        public enum PAM4Level : int
        {
            Zero = 0,
            One = 1,
            Two = 2,
            Three = 3,
        }

        public enum PatternSearchError : int
        {
            None = 0,
            Stop = 1,
        }

        public enum PatternSearchState : int
        {
            PreProcess = 0,
            LoopProcess = 1,
            PJCalcProcess = 2,
        }

        public enum PeakPowerDefinitionType : int
        {
            MaxMinPower = 0,
            HitRatio = 1,
        }

        public enum Port : int
        {
            Port1 = 0,
            Port2 = 1,
        }

        /// <summary>
        /// NotEffective (3) includes the On bit, so HasFlag(On) is true for both On and
        /// NotEffective. HasFlag(Off) is true for every value because Off is 0. Compare with == to
        /// tell the states apart.
        /// </summary>
        [Flags]
        internal enum PrecisionTriggerState : int
        {
            Off = 0,
            On = 1,
            NotEffective = 3,
            Invalid = 16,
        }

        public enum PrimaryResultType : int
        {
            AmplitudeTime = 0,
            MaskTest = 1,
            MaskTestAll = 2,
            Histogram = 3,
        }

        /// <summary>
        /// Each value is a single bit from 1 to 16, with None as 0. This differs from
        /// JitterUpdateTargetType, where channels A to D are 1 to 4 in sequence: ChannelC is 4 here
        /// but 3 there.
        /// </summary>
        public enum PrmJitMeasTarget : int
        {
            None = 0,
            ChannelA = 1,
            ChannelB = 2,
            ChannelC = 4,
            ChannelD = 8,
            Differential = 16,
        }

        public enum Range : int
        {
            Low = 0,
            Middle = 1,
            High = 2,
        }

        public enum RecalculateOption : int
        {
            ClockRate = 0,
            DataRate = 1,
        }

        public enum ReferenceEqualizer : int
        {
            Off = 0,
            On = 1,
        }

        /// <summary>
        /// Remote numbering continues where Filter ends. StartOfRemoteFilter shares 40 with
        /// EndOfOriginalFilter, and ConvertToFilter translates the OLD_ entries 41 to 51 back to
        /// Filter members.
        /// </summary>
        public enum RemoteFilterSelection : int
        {
            StartOfRemoteFilter = 40,
            OLD_Ethernet400GbE8MMF = 41,
            OLD_Ethernet400GbE8SMF = 42,
            OLD_Ethernet400GbE8 = 43,
            OLD_Ethernet400GbE4SMF = 44,
            OLD_Ethernet400GbE4 = 45,
            OLD_Ethernet400GbE8MMFD3 = 46,
            OLD_FC64GMMF = 47,
            OLD_FC64GSMF = 48,
            OLD_Ethernet400GbE8MMFF10 = 49,
            OLD_Ethernet10GLAN = 50,
            OLD_Ethernet10GWAN = 51,
        }

        /// <summary>
        /// Members 0 to 12 have the same numbers and order as Wavelength, from MMF850nm matching
        /// Wavelength850nm at 0 up to MMFUser4 at 12. Members 13 to 15 have no Wavelength
        /// counterpart.
        /// </summary>
        public enum RemoteInterfaceWavelength : int
        {
            MMF850nm = 0,
            SMF1310nm = 1,
            SMF1550nm = 2,
            SMFUser = 3,
            MMFUser = 4,
            SMF850nm = 5,
            SMF850nmVCSEL = 6,
            SMFUser2 = 7,
            SMFUser3 = 8,
            SMFUser4 = 9,
            MMFUser2 = 10,
            MMFUser3 = 11,
            MMFUser4 = 12,
            EndOfOriginalWavelength = 13,
            SMFUser1 = 14,
            MMFUser1 = 15,
        }

        /// <summary>
        /// Continues after MeasurementItemType.EndOfOriginalType (189).
        /// ConvertToMeasurementItemType redirects the values 190 to 192.
        /// </summary>
        public enum RemoteMeasurementItemType : int
        {
            StartOfRemoteType = 189,
            VMA = 190,
            VMAXp = 191,
            OVMA = 192,
        }

        public enum ResultAreaSizeType : int
        {
            Disp4 = 0,
            Disp8 = 1,
            Disp32 = 2,
        }

        public enum ResultFileFormat : int
        {
            Binary = 0,
            Text = 1,
            CSV = 2,
        }

        public enum RiseFallTime : int
        {
            Pct_80_20 = 0,
            Pct_90_10 = 1,
        }

        [Flags]
        public enum RunningStateFlags : int
        {
            None = 0,
            SamplingRunning = 1,
            ReuseSamplingProcessing = 2,
        }

        public enum SampleTimingType : int
        {
            TracktoCenterEye = 0,
            Independent = 1,
        }

        public enum Sampler : int
        {
            Sampler1 = 0,
            Sampler2 = 1,
        }

        public enum SamplingInterpolationMode : int
        {
            Linear = 0,
            Sinc = 1,
        }

        public enum SamplingLimitType : int
        {
            Time = 0,
            Sample = 1,
            Waveform = 2,
            Pattern = 3,
        }

        public enum SamplingMode : int
        {
            Eye = 0,
            Pulse = 1,
            CoherentEye = 2,
        }

        /// <summary>
        /// The first three values equal SamplingMode's, and PeakJitter is another name for Jitter,
        /// 4.
        /// </summary>
        public enum SamplingModeUI : int
        {
            Eye = 0,
            Pulse = 1,
            CoherentEye = 2,
            PatternSearch = 3,
            Jitter = 4,
            PeakJitter = Jitter,
        }

        /// <summary>
        /// ConvertToFastSampling maps the raw codes 0 to 4 onto these three members.
        /// </summary>
        public enum SamplingRateType : int
        {
            Auto = 0,
            Samples150k = 1,
            Samples600k = 2,
        }

        public enum ScreenSizeType : int
        {
            NormalScreen = 0,
            FullScreen = 1,
        }

        public enum SignalType : int
        {
            NRZ = 0,
            PAM4 = 1,
            AutoDetect = 2,
        }

        /// <summary>
        /// The slot numbers are not contiguous: 0, 1, 7 and 8.
        /// </summary>
        public enum SlotID : int
        {
            PPGED1 = 0,
            PPGED2 = 1,
            PPGED3 = 7,
            PPGED4 = 8,
        }

        public enum StartUpMood : int
        {
            ImitateMode = 0,
            GenuineMode = 1,
        }

        /// <summary>
        /// ジッタ解析シーケンスの各ステップの戻り値 (0: 次へ, 1: 処理継続, 2: 波形取得待ち, -1: エラー)
        /// </summary>
        public enum ErrorCode : int
        {
            /// <summary>
            /// These numbers match ProcGraphResultSuccess, ProcGraphResultRepeat,
            /// ProcGraphResultWaitScope and ProcGraphResultFailed (0, 1, 2, -1).
            /// ProcGraphResultErrId (-2) has no member here.
            /// </summary>
            SUCCESS = 0,
            INTERPOLATING = 1,
            CALIBRATING = 2,
            ERROR = -1,
        }

        /// <summary>
        /// Each code is a distinct power of two (1, 2, 4, 32768), although the enum carries no
        /// Flags attribute.
        /// </summary>
        public enum StoppedInfo : int
        {
            Normal = 0,
            ErrQuesEye = 1,
            ErrTieUi = 2,
            ErrPattern = 4,
            Exception = 32768,
        }

        public enum SwitchResultType : int
        {
            Current = 0,
            BackLast = 1,
            Next = 2,
        }

        public enum TDECQCalculationState : int
        {
            Previous = 0,
            CalculationRequired = 1,
            SymbolLost = 2,
        }

        public enum TDECQHistogramVersion : int
        {
            Latest = 0,
            None = 1,
            V070210_Threshold = 2,
            V070225_Stdev = 3,
        }

        public enum TDECQResultState : int
        {
            None = 0,
            SymbolLost = 1,
            FailedPAM4 = 2,
            FailedOMA = 3,
            FailedSER = 4,
            Success = 5,
        }

        /// <summary>
        /// Each member's value is its BER exponent minus one, matching the DtifTjMeasBer constants;
        /// for example, BER_1E_012 is 11. There are eighteen members, from 1E-1 to 1E-18.
        /// </summary>
        public enum TJMeasurementBERType : int
        {
            BER_1E_001 = 0,
            BER_1E_002 = 1,
            BER_1E_003 = 2,
            BER_1E_004 = 3,
            BER_1E_005 = 4,
            BER_1E_006 = 5,
            BER_1E_007 = 6,
            BER_1E_008 = 7,
            BER_1E_009 = 8,
            BER_1E_010 = 9,
            BER_1E_011 = 10,
            BER_1E_012 = 11,
            BER_1E_013 = 12,
            BER_1E_014 = 13,
            BER_1E_015 = 14,
            BER_1E_016 = 15,
            BER_1E_017 = 16,
            BER_1E_018 = 17,
        }

        /// <summary>
        /// The center-tap steps 0 to 12 stay below the named stages, which start at 10000, so the
        /// two kinds of step never share a value.
        /// </summary>
        public enum TapCalculateIterationType : int
        {
            CenterTap0 = 0,
            CenterTap1 = 1,
            CenterTap2 = 2,
            CenterTap3 = 3,
            CenterTap4 = 4,
            CenterTap5 = 5,
            CenterTap6 = 6,
            CenterTap7 = 7,
            CenterTap8 = 8,
            CenterTap9 = 9,
            CenterTap10 = 10,
            CenterTap11 = 11,
            CenterTap12 = 12,
            OuterOMACheck = 10000,
            CenterTapRemove = 10001,
            AmplitudeSearch = 10002,
            CalcBasicTDECQ = 10003,
            SymbolUpdate = 10004,
            PhaseSearch = 10005,
        }

        public enum TapCalculateSetting : int
        {
            Auto = 0,
            Fast = 1,
            AutoFitSimple = 2,
        }

        /// <summary>
        /// Tap names count from 1 while their values count from 0, so Tap21 is 20.
        /// </summary>
        public enum TapIndex : int
        {
            Tap1 = 0,
            Tap2 = 1,
            Tap3 = 2,
            Tap4 = 3,
            Tap5 = 4,
            Tap6 = 5,
            Tap7 = 6,
            Tap8 = 7,
            Tap9 = 8,
            Tap10 = 9,
            Tap11 = 10,
            Tap12 = 11,
            Tap13 = 12,
            Tap14 = 13,
            Tap15 = 14,
            Tap16 = 15,
            Tap17 = 16,
            Tap18 = 17,
            Tap19 = 18,
            Tap20 = 19,
            Tap21 = 20,
        }

        public enum TargetSERType : int
        {
            Variable = 0,
            IEEE = 1,
            FC = 2,
        }

        public enum TaskCompleteType : int
        {
            None = 0,
            Run = 1,
            AfterCalculate = 2,
        }

        public enum TaskWaitType : int
        {
            NoneWait = 0,
            WaitCompleted = 1,
        }

        public enum TestPattern : int
        {
            Variable = 0,
            PRBS7 = 1,
            PRBS9 = 2,
            PRBS13 = 3,
            PRBS15 = 4,
            SSPRQ = 5,
            PRBS11 = 6,
            Step = 7,
        }

        internal enum TimeUnit : int
        {
            UI = 0,
            Time = 1,
        }

        /// <summary>
        /// Timer IDs run without gaps from 0 to 42, with SequenceNone last.
        /// </summary>
        public enum TimerId : int
        {
            InitPatternSearch = 0,
            ParamSaveEyePulse = 1,
            ScopePatternSearchActiveChanel = 2,
            PreProcessPatternSearch = 3,
            ScopeEYEMode = 4,
            ScopeMeasureTypeAmpTime = 5,
            ScopeAutoScale = 6,
            ScopeSamplingRun = 7,
            ScopeQuestionableEyeLoop = 8,
            MakeCrossingRange = 9,
            ScopeSamplingStop = 10,
            ScopeCoherentEyeMode = 11,
            SetScopeParameterPatternSearch = 12,
            SetScopeParameterPatternSearchSingle = 13,
            PreMakeEdgeModel = 14,
            MakeEdgeModel = 15,
            PreSearchTimeOffsetCenter = 16,
            SearchTimeOffsetCenter = 17,
            PreMakeBitPattern = 18,
            MakeBitPattern = 19,
            MakeBitPatternReset = 20,
            MakeOffsetAdjustFine = 21,
            InitialSequenceEnd = 22,
            GetDataPatternSearch = 23,
            CalcPjInit = 24,
            CalcPjOriginalWave = 25,
            CalcPjPatternLengthSet = 26,
            PreMakeEdgeModelPJ = 27,
            MakeEdgeModelPJ = 28,
            PreSearchTimeOffsetCenterPJ = 29,
            SearchTimeOffsetCenterPJ = 30,
            MakeOffsetAdjustFinePJ = 31,
            CalcPjOffsetAdjust = 32,
            CalcPjSamplingRateCalculate = 33,
            CalcPjComponent = 34,
            CalcPjReSet = 35,
            EndSequenceStart = 36,
            PatternSearchMeasurementStop = 37,
            ParamReadEyePulse = 38,
            PatternSearchCheckMeasurementStop = 39,
            MessageWait = 40,
            JitterProcEnd = 41,
            SequenceNone = 42,
        }

        public enum TrackingSource : int
        {
            PPG1 = 0,
            PPG2 = 1,
            ED1 = 2,
            ED2 = 3,
            PPG3 = 4,
            PPG4 = 5,
            ED3 = 6,
            ED4 = 7,
            PPG1_SYNCOUT = 8,
            PPG2_SYNCOUT = 9,
            PPG = 10,
            PPG_CLOCKOUT = 11,
            PPG_SYNCOUT = 12,
            CRU = 13,
        }

        public enum TrackingTargetCRU : int
        {
            CRU26G = 0,
            CRU53G = 1,
        }

        /// <summary>
        /// TriggerSetting_CRUUnlock (3) is TriggerSetting | CRUUnlock. OldTriggerSetting is 65535.
        /// </summary>
        public enum TriggerWrongInputState : int
        {
            None = 0,
            TriggerSetting = 1,
            CRUUnlock = 2,
            TriggerSetting_CRUUnlock = 3,
            OldTriggerSetting = 65535,
        }

        public enum TwiddleParameters : int
        {
            None = 0,
            AmplitudeScale = 1,
            AmplitudeOffset = 2,
            TimeScale = 3,
            TimeOffset = 4,
            TimeDelay = 5,
            Color = 6,
            MarkerX1 = 7,
            MarkerX2 = 8,
            MarkerY1 = 9,
            MarkerY2 = 10,
        }

        public enum WaveformColorType : int
        {
            ColorGrade = 0,
            GrayScale = 1,
        }

        /// <summary>
        /// Numbered 0 to 12 in the same order as the first thirteen members of
        /// RemoteInterfaceWavelength, and WavelengthArray lists them in that order.
        /// </summary>
        public enum Wavelength : int
        {
            Wavelength850nm = 0,
            Wavelength1310nm = 1,
            Wavelength1550nm = 2,
            WavelengthSMFUser = 3,
            WavelengthMMFUser = 4,
            WavelengthSMF850nm = 5,
            WavelengthSMF850nmVCSEL = 6,
            WavelengthSMFUser2 = 7,
            WavelengthSMFUser3 = 8,
            WavelengthSMFUser4 = 9,
            WavelengthMMFUser2 = 10,
            WavelengthMMFUser3 = 11,
            WavelengthMMFUser4 = 12,
        }

        #endregion
    }
}
