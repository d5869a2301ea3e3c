/*
 * Data containers and colour helpers for the waveform display. ShortPoint packs a plot coordinate
 * into two shorts, with X kept in sixteenths of a pixel. EqualizeBitmap and
 * WaveFormColorCalculaterList keep one bitmap or one colour calculator per ReferenceEqualizer
 * value, indexed by the enum's integer. The ADC, sampling and filtered classes hold arrays stamped
 * with a time, AverageBufferIndex orders ring-buffer positions, and ExecutionResult folds
 * per-channel errors into one status. WaveFormColorCalculater precomputes 3000-entry lookup tables
 * that map an intensity fraction 0..1 to 32-bit ARGB colours. Each instance builds one table from
 * HSV curves, and one shared table is built from a fixed ramp; gradient and light colours are
 * derived from a base colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 1点分の座標
    /// </summary>
    struct ShortPoint
    {
        /// <summary>
        /// 空の座標(=表示上重要視しないもの)
        /// </summary>
        public static readonly ShortPoint Zero = new ShortPoint();

        // 16分の1の精度に設定し、WritePixelでX座標のみ16倍して利用する
        private readonly short _x;
        /// <summary>
        /// _y keeps whole-pixel precision; with _x the struct occupies four bytes.
        /// </summary>
        private readonly short _y;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public ShortPoint(double x, int y)
        {
            // x is multiplied by 16 and truncated toward zero: x = 12.3 stores 196, giving DoubleX
            // 12.25 and X 12. The stored value must fit in a short, which limits x to roughly
            // ±2048. X uses an arithmetic shift, so a stored -8 gives X -1 while DoubleX is -0.5.
            this._x = (short)(x * 16);
            this._y = (short)y;

            // A real point that truncates to (0,0) would otherwise equal Zero. Setting _x to 1
            // (DoubleX 0.0625, X 0) keeps it distinguishable, so only default-constructed points
            // report IsEmpty.
            if (IsEmpty)
            {
                this._x = 1;
            }
        }

        /// <summary>
        /// X座標
        /// </summary>
        public int X { get { return this._x >> 4; } }

        /// <summary>
        /// X座標(間引き時の等倍用)
        /// </summary>
        public double DoubleX { get { return this._x / 16.0; } }

        /// <summary>
        /// Y座標
        /// </summary>
        public int Y { get { return this._y; } }

        /// <summary>
        /// Zero状態かどうかを返します
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this._y == 0 && this._x == 0;
            }
        }
    }

    /// <summary>
    /// 均等化Bitmap管理クラス
    /// </summary>

    public class EqualizeBitmap
    {
        private Bitmap[] bitmapList { get; set; }

        /// <summary>
        /// EqualizeBitmapインスタンスを初期化
        /// </summary>
        public EqualizeBitmap()
        {
            // Creates two bitmaps at the sampling data size in premultiplied 32-bit ARGB. The
            // indexer uses the ReferenceEqualizer integer as the slot, so only values 0 and 1 are
            // usable.
            bitmapList = new Bitmap[]{new Bitmap(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb),
                new Bitmap(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)};
        }

        /// <summary>
        /// 均等化波形获得
        /// </summary>
        public Bitmap this[Scope.ReferenceEqualizer equalized]
        {
            get { return bitmapList[(int)equalized]; }
            // The setter replaces the stored bitmap without disposing the previous one; disposing
            // the replaced bitmap is left to the caller.
            set { bitmapList[(int)equalized] = value; }
        }
    }

    /// <summary>
    /// オートスケール結果クラス
    /// </summary>
    public class AutoScaleResult
    {
        /// <summary>
        /// y軸スケール
        /// </summary>
        public uint yScale { get; set; }

        /// <summary>
        /// y軸オフセット
        /// </summary>
        public int yOffset { get; set; }

        /// <summary>
        /// 遅延時間差(絶対値)
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        /// オフセット時間差(絶対値)
        /// </summary>
        public double TimeOffset { get; set; }
    }

    /// <summary>
    /// 読み込み済みDllADCデータ管理クラス
    /// </summary>
    public class ReadADCData
    {
        /// <summary>
        /// バッファの種別
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// ADCデータ
            /// </summary>
            ADC = 0,

            /// <summary>
            /// サンプルRAWデータ
            /// </summary>
            SAMPLERAW,
        }
        /// <summary>
        /// 読み込み済みDllADCデータバッファの種別を取得/設定
        /// </summary>
        public DataType dataType
        {
            // Unlike ReadTime and ADCData, dataType has a public setter, so the tag can be changed
            // after construction.
            get;
            set;
        }
        /// <summary>
        /// 読み出し時刻を取得
        /// </summary>
        public DateTime ReadTime { get; private set; }

        /// <summary>
        /// ADCデータを取得
        /// </summary>
        public int[] ADCData { get; private set; }

        /// <summary>
        /// 読み込み済みDllADCデータを初期化 (データの型はADCになります)
        /// </summary>
        /// <param name="readTime">読み出し時刻を指定</param>
        /// <param name="adcData">読み出したADCデータを指定</param>
        public ReadADCData(DateTime readTime, int[] adcData)
        {
            // The array is stored by reference, so later writes to the caller's array show through
            // ADCData.
            ReadTime = readTime;
            ADCData = adcData;

            // The two-argument constructor always tags the data as ADC; the three-argument
            // constructor is needed for SAMPLERAW.
            dataType = DataType.ADC;
        }

        /// <summary>
        /// 読み込み済みDllADCデータ初期化
        /// </summary>
        /// <param name="readTime">読み出し時刻を指定</param>
        /// <param name="adcData">読み出したADCデータを指定</param>
        /// <param name="setDataType">格納するデータの型を指定</param>
        public ReadADCData(DateTime readTime, int[] adcData, DataType setDataType)
        {
            ReadTime = readTime;
            ADCData = adcData;

            dataType = setDataType;
        }
    }

    /// <summary>
    /// 変換済みADCデータ管理クラス
    /// </summary>
    public class WorkADCData
    {
        /// <summary>
        /// バッファの種別
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// ADCデータ
            /// </summary>
            ADC = 0,

            /// <summary>
            /// サンプルRAWデータ
            /// </summary>
            SAMPLERAW,
        }
        /// <summary>
        /// 変換済みADCデータバッファの種別を取得/設定
        /// </summary>
        public DataType dataType
        {
            get;
            set;
        }

        /// <summary>
        /// 変換時刻を取得
        /// </summary>
        public DateTime MakeTime { get; private set; }

        /// <summary>
        /// ADCデータを取得
        /// </summary>
        public int[] ADCData { get; private set; }

        /// <summary>
        /// 変換済みADCデータを初期化 (データの型はADCになります)
        /// </summary>
        /// <param name="makeTime">変換した時刻を指定</param>
        /// <param name="adcData">変換したADCデータを指定</param>
        public WorkADCData(DateTime makeTime, int[] adcData)
        {
            // Mirrors ReadADCData, with MakeTime in place of ReadTime; the array is kept by
            // reference here as well.
            MakeTime = makeTime;
            ADCData = adcData;

            dataType = DataType.ADC;
        }

        /// <summary>
        /// 変換済みADCデータを初期化
        /// </summary>
        /// <param name="makeTime">変換した時刻を指定</param>
        /// <param name="adcData">変換したADCデータを指定</param>
        /// <param name="setDataType">格納するデータの型を指定</param>
        public WorkADCData(DateTime makeTime, int[] adcData, DataType setDataType)
        {
            MakeTime = makeTime;
            ADCData = adcData;

            dataType = setDataType;
        }
    }

    /// <summary>
    /// 符号化済みサンプリングデータ
    /// </summary>
    public class ConvertSamplingData
    {
        /// <summary>
        /// 符号化時間
        /// </summary>
        public DateTime MakeTime { get; private set; }

        /// <summary>
        /// サンプリングデータ
        /// </summary>
        public double[] SamplingData { get; private set; }

        /// <summary>
        /// ローパスフィルタ適用済みの波形
        /// </summary>
        public double[] FilteredData { get; set; }

        /// <summary>
        /// TimeBase補正値
        /// </summary>
        public double[] TimeBaseCorrection { get; private set; }

        /// <summary>
        /// 符号化済みサンプリングデータの初期化
        /// </summary>
        /// <param name="makeTime">符号化時間</param>
        /// <param name="samplingData">サンプリングデータ</param>
        /// <param name="timeBaseCorrection">TimeBase補正値</param>
        public ConvertSamplingData(DateTime makeTime, double[] samplingData, double[] timeBaseCorrection)
        {
            MakeTime = makeTime;
            SamplingData = samplingData;
            // FilteredData starts null and is filled later through its public setter. Readers must
            // handle null until filtering has produced a result.
            FilteredData = null;
            TimeBaseCorrection = timeBaseCorrection;
        }
    }

    /// <summary>
    /// 合成済みサンプリングデータ
    /// </summary>
    public class WaveformSamplingData
    {
        /// <summary>
        /// 符号化時間を取得
        /// </summary>
        public DateTime MakeTime { get; private set; }

        /// <summary>
        /// サンプリングデータを取得
        /// </summary>
        public double[] SamplingData { get; private set; }

        /// <summary>
        /// TimeBase補正値を取得
        /// </summary>
        public double[] TimeBaseCorrection { get; private set; }

        /// <summary>
        /// 合成済みサンプリングデータを初期化
        /// </summary>
        /// <param name="makeTime">符号化時間</param>
        /// <param name="samplingData">サンプリングデータ</param>
        /// <param name="timeBaseCorrection">TimeBase補正値</param>
        public WaveformSamplingData(DateTime makeTime, double[] samplingData, double[] timeBaseCorrection)
        {
            // Both arrays are kept by reference, as passed in.
            MakeTime = makeTime;
            SamplingData = samplingData;
            TimeBaseCorrection = timeBaseCorrection;
        }
    }

    /// <summary>
    /// フィルタ(or パターンマッチ)後サンプリングデータ抽象クラス。
    /// </summary>
    public abstract class FilteredSamplingData
    {
        /// <summary>
        /// 符号化時間を取得
        /// </summary>
        public DateTime MakeTime { get; private set; }

        /// <summary>
        /// ローパスフィルタ適用後の波形を取得/設定
        /// </summary>
        private double[][] filteredStepSamplingData { get; set; }

        /// <summary>
        /// TimeBase補正値
        /// </summary>
        public double[] TimeBaseCorrection { get; set; }

        /// <summary>
        /// 末端絞込み時の、絞込み前の値vs絞込み後の差を吸収するために、1つ前の絞込み異常の差分を保持
        /// </summary>
        public double[] PreviousTimeBaseCorrection { get; set; }

        /// <summary>
        /// フィルタ適用後サンプリングデータの初期化抽象クラス
        /// </summary>
        /// <param name="makeTime">符号化時間</param>
        public FilteredSamplingData(DateTime makeTime)
        {
            MakeTime = makeTime;
            // Creates one slot per FilteredStepArray entry, each null until set through the
            // indexer; both time-base correction arrays also start null.
            this.filteredStepSamplingData = new double[Scope.FilteredStepArray.Length][];
            this.TimeBaseCorrection = null;
            this.PreviousTimeBaseCorrection = null;
        }

        /// <summary>
        /// フィルタ適用後の波形を取得/設定
        /// </summary>
        public double[] this[Scope.FilteredStep filteredStep]
        {
            // The step's integer value is used directly as the slot, so FilteredStep values must
            // run from 0 to FilteredStepArray.Length - 1. This differs from the value-minus-one
            // mapping used for buffer types.
            get { return filteredStepSamplingData[(int)filteredStep]; }
            set { filteredStepSamplingData[(int)filteredStep] = value; }
        }
    }

    /// <summary>
    /// フィルタ処理済みサンプリングデータ
    /// </summary>
    public class FilteredWaveformData : FilteredSamplingData
    {
        /// <summary>
        /// フィルタ適用後サンプリングデータの初期化クラス
        /// </summary>
        /// <param name="makeTime">符号化時間</param>
        public FilteredWaveformData(DateTime makeTime) : base(makeTime)
        {
        }
    }

    /// <summary>
    /// パターンサーチ+フィルタ処理済みサンプリングデータ
    /// </summary>
    public class FilteredPatternData : FilteredSamplingData
    {
        /// <summary>
        /// パターンジェネレータNoを取得/設定
        /// </summary>
        public int PatternNo { get; set; }

        /// <summary>
        /// パターンフィルタ適用後サンプリングデータの初期化
        /// </summary>
        /// <param name="makeTime">符号化時間</param>
        public FilteredPatternData(DateTime makeTime) : base(makeTime)
        {
        }
    }

    /// <summary>
    /// アベレージ時のリングバッファマスター位置
    /// </summary>
    public class AverageBufferIndex
    {
        /// <summary>
        /// 位置情報を初期化
        /// </summary>
        public AverageBufferIndex()
        {
            // A new index starts at (0,0), the head of the ring buffer, and not at the empty
            // marker (-1,-1).
            this.Clear();
        }

        /// <summary>
        /// Multiply位置情報を取得/設定
        /// </summary>
        public int MultiplyIndex { get; set; }

        /// <summary>
        /// サンプリング位置情報を取得/設定
        /// </summary>
        public int SampleIndex { get; set; }

        /// <summary>
        /// 位置情報をクリア（=リングバッファ上の先頭位置をマスターとする）
        /// </summary>
        public void Clear()
        {
            this.MultiplyIndex = 0;
            this.SampleIndex = 0;
        }

        /// <summary>
        /// 空状態に設定
        /// </summary>
        public void SetEmpty()
        {
            // (-1,-1) marks "no position". IsEmpty needs both parts to be -1, so (-1,0) does not
            // count as empty.
            this.MultiplyIndex = -1;
            this.SampleIndex = -1;
        }

        /// <summary>
        /// 空状態を取得(MultiplyIndexとSampleIndex両方とも-1の場合true)
        /// </summary>
        public bool IsEmpty { get { return this.MultiplyIndex == -1 && this.SampleIndex == -1; } }

        /// <summary>
        /// インスタンスの値をdestに書き込む
        /// </summary>
        public void CopyTo(AverageBufferIndex dest)
        {
            dest.MultiplyIndex = this.MultiplyIndex;
            dest.SampleIndex = this.SampleIndex;
        }

        /// <summary>
        /// Compares MultiplyIndex first and SampleIndex only on a tie: (1,5) &lt; (2,0) and (2,3)
        /// &lt; (2,7). The empty marker (-1,-1) compares below every non-negative position. Both
        /// operands are dereferenced, so a null operand throws NullReferenceException.
        /// </summary>
        public static bool operator <(AverageBufferIndex x, AverageBufferIndex y)
        {
            if (x.MultiplyIndex == y.MultiplyIndex)
            {
                return x.SampleIndex < y.SampleIndex;
            }
            return x.MultiplyIndex < y.MultiplyIndex;
        }
        public static bool operator >(AverageBufferIndex x, AverageBufferIndex y)
        {
            if (x.MultiplyIndex == y.MultiplyIndex)
            {
                return x.SampleIndex > y.SampleIndex;
            }
            return x.MultiplyIndex > y.MultiplyIndex;
        }
        /// <summary>
        /// Built from the strict operators, so x &lt;= y holds exactly when x is not greater; equal
        /// positions such as (2,3) &lt;= (2,3) return true.
        /// </summary>
        public static bool operator <=(AverageBufferIndex x, AverageBufferIndex y)
        {
            return !(x > y);
        }
        public static bool operator >=(AverageBufferIndex x, AverageBufferIndex y)
        {
            return !(x < y);
        }
    }

    /// <summary>
    /// 各チャンネル一括実行結果管理クラス
    /// </summary>
    class ExecutionResult
    {
        /// <summary>
        /// 実行結果管理クラスを初期化
        /// </summary>
        public ExecutionResult()
        {
            this.Errors = new List<ScopeError>();
        }

        /// <summary>
        /// エラーリストを返す
        /// </summary>
        public List<ScopeError> Errors { get; private set; }
        /// <summary>
        /// チャンネル間のエラー状態によって、エラーステータスを返す
        /// </summary>
        public ScopeError ErrorSummary
        {
            // Priority order is None, then NoChange, then one error shared by every channel, and
            // otherwise CanNotSet. For example, [CanNotSet, NoChange] gives NoChange. An empty
            // list has zero distinct values and also falls through to CanNotSet.
            get
            {
                // OKがあれば採用
                if (this.Errors.Any(value => value == ScopeError.None)) { return ScopeError.None; }
                // OKがない場合にNoChangeがあれば採用
                if (this.Errors.Any(value => value == ScopeError.NoChange)) { return ScopeError.NoChange; }

                // 全て同じエラーであればそのエラーを採用
                if (this.Errors.Distinct().Count() == 1) { return this.Errors.First(); }

                // 異なるエラーが混在する場合
                return ScopeError.CanNotSet;
            }
        }
        /// <summary>
        /// エラーリストにエラーステータスを追加する
        /// </summary>
        /// <param name="error">:エラーステータス</param>
        public void Add(ScopeError error)
        {
            // Duplicates are kept in the list; they do not change the summary, because Distinct
            // collapses them.
            this.Errors.Add(error);
        }
    }

    /// <summary>
    /// 全waveform表示色の管理クラス
    /// </summary>
    public class WaveFormColorCalculaterList
    {
        /// <summary>
        /// WaveFormColorCalculaterListインスタンスを初期化
        /// </summary>
        /// <param name="channel">対象チャンネル</param>
        public WaveFormColorCalculaterList(Scope.Channel channel)
        {
            // Builds one calculator per ReferenceEqualizer, all for the same channel. They start
            // with identical colours and tables but can be changed independently; the enum's
            // integer is the array index.
            this.calculatorList = new WaveFormColorCalculater[Scope.ReferenceEqualizerArray.Length];
            foreach (Scope.ReferenceEqualizer referenceEqualizer in Scope.ReferenceEqualizerArray)
            {
                this.calculatorList[(int)referenceEqualizer] = new WaveFormColorCalculater(channel);
            }
        }
        /// <summary>
        /// indexersで波形表示色の管理クラスを取得する
        /// </summary>
        /// <param name="equalized">均等化種別</param>
        /// <returns>波形表示色の管理クラス</returns>
        public WaveFormColorCalculater this[Scope.ReferenceEqualizer equalized]
        {
            get
            {
                return this.calculatorList[(int)equalized];
            }
        }
        /// <summary>
        /// 波形表示色の管理クラス
        /// </summary>
        private WaveFormColorCalculater[] calculatorList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 波形表示色の管理クラス
    /// </summary>
    public class WaveFormColorCalculater
    {
        /// <summary>
        /// 取得/設定ベース色
        /// </summary>
        private Color baseColor;

        /// <summary>
        /// Number of entries in each lookup table. An intensity fraction p selects entry (int)(p *
        /// 3000), so the tables resolve steps of 1/3000.
        /// </summary>
        private const int linearityCount = 3000;

        /// <summary>
        /// 対象チャンネルを取得/設定
        /// </summary>
        private Scope.Channel Channel { get; set; }


        /// <summary>
        /// 指定したチャンネルのWaveformHueを取得/設定
        /// </summary>
        public int WaveformHue
        {
            get
            {
                return this.WaveformHue_base;
            }
            set
            {
                if (this.WaveformHue_base != value)
                {
                    this.WaveformHue_base = value;
                    // The lambda reads the WaveformHue property, which already holds the new
                    // value, so the rebuilt table uses the new hue. Setting the same hue again
                    // skips rebuilding the 3000 entries.
                    Func<double, int> func = (percent) => FromHSV(WaveformHue,
                                                            CalculateSaturation(percent),
                                                            CalculateBrightness(percent));
                    this.LinearityColorGrayScale = CreateLinearityArray(func);
                }
            }
        }
        /// <summary>
        /// 取得/設定ベース色 C1.0.014 2012/09/20 追加
        /// </summary>
        public Color BaseColor
        {
            get
            {
                return this.baseColor;
            }
            set
            {
                // Derived values are recomputed only when the colour changes. This keeps
                // LightColor and the three gradient ratios consistent with the current base
                // colour.
                if (this.baseColor != value)
                {
                    this.baseColor = value;
                    this.LightColor = WaveFormColorCalculater.CalculateLightColor(baseColor);
                    // Each ratio depends only on its own component. For example, base (255,128,0)
                    // gives ratios 1, about 0.751, and 0.5.
                    this.gradientRatioRed = WaveFormColorCalculater.CalculateGradientRatio(baseColor.R);
                    this.gradientRatioGreen = WaveFormColorCalculater.CalculateGradientRatio(baseColor.G);
                    this.gradientRatioBlue = WaveFormColorCalculater.CalculateGradientRatio(baseColor.B);
                }
            }
        }
        /// <summary>
        /// 読み取り専用プロパティ：LightColor を取得/設定
        /// </summary>
        public Color LightColor
        {
            get;
            private set;
        }
        /// <summary>
        /// 読み取り専用プロパティ：gradientRatioRed を取得/設定
        /// </summary>
        private double gradientRatioRed
        {
            get;
            set;
        }
        /// <summary>
        /// 読み取り専用プロパティ：gradientRatioGreen を取得/設定
        /// </summary>
        private double gradientRatioGreen
        {
            get;
            set;
        }
        /// <summary>
        /// 読み取り専用プロパティ：gradientRatioBlue を取得/設定
        /// </summary>
        private double gradientRatioBlue
        {
            get;
            set;
        }
        /// <summary>
        /// プロパティ:読み取り専用のWaveformHue_baseを取得/設定 C1.0.014 2012/09/20 追加
        /// </summary>
        private int WaveformHue_base
        {
            get;
            set;
        }
        
        /// <summary>
        /// 1%刻みの値を見て、補正した値を取得
        /// </summary>
        private int[] LinearityColorGrayScale { get; set; }


        /// <summary>
        /// WaveFormColorCalculaterインスタンスを初期化
        /// </summary>
        /// <param name="channel">対象チャンネル</param>
        public WaveFormColorCalculater(Scope.Channel channel)
        {
            this.Channel = channel;
            // The backing field starts as Color.Empty, so assigning through the setter derives
            // LightColor and the ratios unless ToColor itself returns an empty colour.
            this.BaseColor = Scope.ToColor(channel);

            // ENG_LOG に合わせるために、勝手に変更されないようにする
            this.WaveformHue_base = 1;

            // The hue was written to the backing property directly, which bypasses the setter's
            // rebuild, so the table has to be built explicitly here.
            this.LinearityColorGrayScale = CreateLinearityArray((percent) => FromHSV(WaveformHue,
                                                            CalculateSaturation(percent),
                                                            CalculateBrightness(percent)));
        }

        /// <summary>
        /// 指定したチャンネルの色を取得する
        /// 対数的な非線形補正をして返す
        /// </summary>
        /// <param name="percent">階調の割合(0〜1.0)</param>
        /// <returns>指定したチャンネルの表示色</returns>
        public int GetGrayScaleColor(double percent)
        {
            // percent 0.5 gives index 1500. percent 1.0 gives 3000, which is clamped to 2999, and
            // negative values clamp to 0, so out-of-range input picks the end colours.
            int index = (int)(percent * WaveFormColorCalculater.linearityCount);

            if (index < 0)
            {
                index = 0;
            }
            else if (index >= linearityCount)
            {
                index = linearityCount - 1;
            }
            return this.LinearityColorGrayScale[index];
        }
        /// <summary>
        /// 色の階調を1%刻みで保持しているテーブルを元に
        /// 指定した階調(%)に対応する色を返す
        /// </summary>
        /// <param name="percent">階調の割合(0〜1.0)</param>
        /// <returns>指定した階調から取得できる色</returns>
        public static int GetColorGrade(double percent)
        {
            // Uses the same index and clamping as GetGrayScaleColor, but reads the shared static
            // table, which does not depend on any instance's hue or base colour.
            int index = (int)(percent * WaveFormColorCalculater.linearityCount);

            if (index < 0)
            {
                index = 0;
            }
            else if (index >= linearityCount)
            {
                index = linearityCount - 1;
            }
            return WaveFormColorCalculater.LinearityColorGrade[index];
        }
        /// <summary>
        /// LinearityArrayを作成する
        /// 1%刻みの値を見て、非線形数の値を補正した値を作成して配列に格納する
        /// </summary>
        /// <param name="func">配列の値を設定する処理</param>
        /// <returns>作成した配列</returns>
        private static int[] CreateLinearityArray(Func<double, int> func)
        {
            int[] table;

            table = new int[WaveFormColorCalculater.linearityCount];

            // Entry i holds the colour for i/3000. The last entry is for 2999/3000, and 1.0 itself
            // is served by that entry after clamping.
            for (int i = 0; i < WaveFormColorCalculater.linearityCount; i++)
            {
                // 色の割合 0% ～ 100%
                double percent = (double)i / WaveFormColorCalculater.linearityCount;

                table[i] = func(percent);
            }

            return table;
        }

        /// <summary>
        /// 階調の割合からSaturationを求める
        /// </summary>
        /// <param name="percent">階調の割合(0〜1.0)</param>
        private static int CalculateSaturation(double percent)
        {
            // Piecewise: a falling straight line below 0.1 and a decaying exponential from 0.1 on,
            // truncated to int and clamped to 0..255. At percent 0 it gives (int)195.65 = 195.
            return Math.Min(Math.Max(percent < 0.1 ? (int)(-719.64 * percent + 195.65) :
                                    (int)(200.04 * Math.Exp((-4.672 * percent))),
                             0), 255);
        }
        /// <summary>
        /// 階調の割合からBrightnessを求める
        /// </summary>
        /// <param name="percent">階調の割合(0〜1.0)</param>
        private static int CalculateBrightness(double percent)
        {
            // Two cubic polynomials split at 0.1, truncated and clamped to 0..255. Percent 0 gives
            // 25; percent 0.1 takes the second branch, about 189.7, so 189.
            return Math.Min(Math.Max(percent < 0.1 ? (int)(75808 * Math.Pow(percent, 3) -
                                                                    29154 * Math.Pow(percent, 2) +
                                                                    3813.7 * percent +
                                                                    25.609) :
                                    (int)(165.89 * Math.Pow(percent, 3) -
                                            392.39 * Math.Pow(percent, 2) +
                                            319.96 * percent +
                                            161.5),
                            0), 255);
        }
        /// <summary>
        /// WaveformHue、Brightness、Saturationから表示色(16進数)を取得
        /// </summary>
        /// <param name="h">色相</param>
        /// <param name="s">彩度</param>
        /// <param name="v">明度</param>
        private static int FromHSV(int h, int s, int v)
        {
            //色相は0...360,彩度/明度は0...255
            //色相はhue、彩度はsaturation、明度はvalue
            //彩度が0の時は白黒なので、hの値には依存しない
            if (255 < s)
            {
                // A saturation above 255 wraps modulo 256 rather than clamping, so 300 becomes 44.
                s %= 256;
            }
            if (s <= 0)
            {
                // Zero or negative saturation returns a gray with all three channels equal to v; v
                // is not clamped here.
                return Color.FromArgb(v, v, v).ToArgb();
            }

            float hue = h;
            float saturation = (float)s / 255;
            float value = (float)v / 255;
            // i is the 60-degree sector of the hue circle and f the position inside it. Example
            // with h = 1 and s = v = 255: i = 0 and f = 1/60, so R = 1, G = tf ≈ 0.0167 and B = 0,
            // giving 0xFFFF0400.
            int i = (int)Math.Floor(hue / 60) % 6;
            float f = (float)hue / 60 - i;
            float pf = (float)value * (1 - saturation);
            float qf = (float)value * (1 - f * saturation);
            float tf = (float)value * (1 - (1.0f - f) * saturation);

            float R;
            float G;
            float B;
            switch (i)
            {
                case 0:
                    R = value;
                    G = tf;
                    B = pf;
                    break;
                case 1:
                    R = qf;
                    G = value;
                    B = pf;
                    break;
                case 2:
                    R = pf;
                    G = value;
                    B = tf;
                    break;
                case 3:
                    R = pf;
                    G = qf;
                    B = value;
                    break;
                case 4:
                    R = tf;
                    G = pf;
                    B = value;
                    break;
                case 5:
                    R = value;
                    G = pf;
                    B = qf;
                    break;
                // Only a negative hue reaches this branch, because % keeps the sign of the
                // dividend. Color.Empty.ToArgb() is 0, which is fully transparent black.
                default:
                    // ここにはこないはず
                    Color color = Color.Empty;
                    return color.ToArgb();
            }
            // Alpha is fixed at 0xFF. Each channel is scaled back to 0..255 and truncated before
            // being packed into its ARGB byte.
            return unchecked((int)0xff000000) | ((int)(R * 255) << 16) | ((int)(G * 255) << 8) | (int)(B * 255);
        }

        /// <summary>
        /// 0%〜100%の階調に対応する表示色をグラデ－ションで作る場合の値を取得する
        /// 階調の平方根に応じてRGBの組み合わせを段階的に変化させる
        /// </summary>
        /// <param name="percent">定義されている範囲は0〜1</param>
        /// <returns>指定した階調に対応する色</returns>
        private static int CalculateColorGrade(double percent)
        {
            int color;
            // num = floor(640·√percent), so for percent in [0,1) it runs from 0 to 639 and low
            // intensities get more steps. Bands: below 128, blue rises from 128; up to 256, green
            // and blue rise together; up to 384, green alone; up to 448, red and green together;
            // up to 576, red alone.
            int num = (int)Math.Sqrt(percent * 409600); // 640 * 640

            // Example: percent 0.25 gives num 320, which falls in the third band with green 192,
            // returning 0xFF00C000.
            if (num < 128)
            {
                color = (int)(0xFF000000 + num + 128);
            }
            else if (num < 256)
            {
                color = (int)(0xFF000000 + 0x100 * num + num);
            }
            else if (num < 384)
            {
                color = (int)(0xFF000000 + 0x100 * (num - 0x80));
            }
            else if (num < 448)
            {
                color = (int)(0xFF000000 + 0x10000 * (num - 0xC0) + 0x100 * (num - 0xC0));
            }
            else if (num < 576)
            {
                color = (int)(0xFF000000 + 0x10000 * (num - 0x140));
            }
            else
            {
                // -1 is 0xFFFFFFFF, opaque white. It is used from num 576 upward, that is, from
                // percent 0.81.
                color = (int)-1;
            }
            return color;
        }


        /// <summary>
        /// ベース色を元に、指定した階調に対応するグラデーション色を取得する
        /// </summary>
        /// <param name="percent">色の階調 (平方根を取ることで非線形性を強調する)</param>
        /// <returns>グラデーション色</returns>
        public int CalculateReferenceGradientColor(double percent)
        {
            //RGBはそれぞれ0〜255(16進数で0x0-0xFF)の値を取る
            //RGBは8bit=1byte
            //32bit = 4bytesの32bitカラー(1pixel)では
            //alpha(透明度),red(赤),green(緑),blue(青)はそれぞれ0〜255の値を持つ
            //そしてこれらを16進数の8bit(2bytes)で表す
            //ARGB  0x--------と表現できる
            //↑0x11223344ならAが0x11,Rが0x22,Gが0x33,Bが0x44
            //よって(red << 16)と(green << 8)でそれぞれをシフトして
            //4byteに埋め込む
            int temp = (int)Math.Sqrt(percent * 224 * 224);
            // temp = floor(224·√percent). Adding 32 gives zero intensity a floor of 32, and the
            // clamp caps the value at 255 (percent 1 gives 256, clamped to 255). Each channel is
            // then scaled by its 0.5..1 ratio, so a base of red 255 and blue 0 at percent 0 gives
            // red 32 and blue 16.
            int setColset = Math.Min(Math.Max(temp + 32, 0), 0xFF);
            int red = (int)(setColset * this.gradientRatioRed);
            int green = (int)(setColset * this.gradientRatioGreen);
            int blue = (int)(setColset * this.gradientRatioBlue);

            return unchecked((int)0xFF000000) | (red << 16) | (green << 8) | blue;
        }
        /// <summary>
        /// ベース色から明るい色を求める
        /// </summary>
        /// <param name="baseColor">ベース色</param>
        private static Color CalculateLightColor(Color baseColor)
        {
            // Each component moves toward 255 by keeping 196/255 of its distance from white:
            // result = 255 - floor((255 - c)·196/255), so 0 becomes 59 and 255 stays 255. The
            // locals r and g carry the green and blue components.
            int color = Math.Abs(baseColor.R - 0xFF);
            int r = Math.Abs(baseColor.G - 0xFF);
            int g = Math.Abs(baseColor.B - 0xFF);

            int red = (int)(((double)color / 255) * 196);
            r = (int)(((double)r / 255) * 196);
            g = (int)(((double)g / 255) * 196);

            int lightRed = Math.Abs(red - 0xFF);
            r = Math.Abs(r - 0xFF);
            g = Math.Abs(g - 0xFF);

            return Color.FromArgb(lightRed, r, g);
        }
        /// <summary>
        /// 色成分の値からグラデーションの比率(0.5〜1.0)を求める
        /// </summary>
        /// <param name="baseNum">色成分の値</param>
        /// <returns>グラデーションの比率</returns>
        private static double CalculateGradientRatio(int baseNum)
        {
            // Maps 0..255 linearly onto 0.5..1.0; for example, 128 gives 0.5 + 0.5·128/255 ≈
            // 0.751. Inputs outside 0..255 are clamped to the end values.
            if (baseNum >= 255) { return 1; }
            if (baseNum <= 0) { return 0.5f; }

            double ratio = (double)baseNum / 255;
            ratio = 0.5f + (0.5f * ratio);

            return ratio;
        }
        /// <summary>
        /// Maps a ratio to a fixed colour by walking ascending thresholds and taking the first band
        /// whose bound exceeds the ratio. Channels B and D use one ladder and every other channel
        /// uses another; a ratio at or above the last bound gives white.
        /// </summary>
        public int CalculateGrayScaleKModeForDebug(double ratio)
        {
            //ratio setting
            int value;
            if ((Channel == Scope.Channel.B) || (Channel == Scope.Channel.D))
            {
                //d_equalize1
                if (ratio < 0.014285714)
                {
                    value = Color.FromArgb(0x1B, 0x37, 0x4B).ToArgb();
                }
                else if (ratio < 0.0285714285714286)
                {
                    value = Color.FromArgb(0x2B, 0x57, 0x75).ToArgb();
                }
                else if (ratio < 0.0428571428571429)
                {
                    value = Color.FromArgb(0x33, 0x67, 0x8A).ToArgb();
                }
                else if (ratio < 0.0571428571428571)
                {
                    value = Color.FromArgb(0x3A, 0x77, 0xA0).ToArgb();
                }
                else if (ratio < 0.0714285714285714)
                {
                    value = Color.FromArgb(0x45, 0x86, 0xB2).ToArgb();
                }
                else if (ratio < 0.1)
                {
                    value = Color.FromArgb(0x55, 0x94, 0xC0).ToArgb();
                }
                else if (ratio < 0.142857142857143)
                {
                    value = Color.FromArgb(0x6A, 0xA2, 0xC8).ToArgb();
                }
                else if (ratio < 0.185714285714286)
                {
                    value = Color.FromArgb(0x7F, 0xAF, 0xD0).ToArgb();
                }
                else if (ratio < 0.242857142857143)
                {
                    value = Color.FromArgb(0x95, 0xBC, 0xD8).ToArgb();
                }
                else if (ratio < 0.271428571428571)
                {
                    value = Color.FromArgb(0xAA, 0xCA, 0xE0).ToArgb();
                }
                else if (ratio < 0.328571428571429)
                {
                    value = Color.FromArgb(0xBF, 0xD7, 0xE7).ToArgb();
                }
                else if (ratio < 0.428571428571429)
                {
                    value = Color.FromArgb(0xD4, 0xE4, 0xEF).ToArgb();
                }
                else if (ratio < 0.571428571428571)
                {
                    value = Color.FromArgb(0xEA, 0xF1, 0xF7).ToArgb();
                }
                //d_equalize3                    
                else
                {
                    value = Color.FromArgb(0xFF, 0xFF, 0xFF).ToArgb();
                }
            }
            else
            {
                //d_equalize1
                if (ratio < 0.008695652)
                {
                    value = Color.FromArgb(0x4D, 0x4D, 0x19).ToArgb();
                }
                else if (ratio < 0.013043478)
                {
                    value = Color.FromArgb(0x62, 0x61, 0x1F).ToArgb();
                }
                else if (ratio < 0.017391304)
                {
                    value = Color.FromArgb(0x8B, 0x8A, 0x2C).ToArgb();
                }
                else if (ratio < 0.02173913)
                {
                    value = Color.FromArgb(0x95, 0x94, 0x2F).ToArgb();
                }
                else if (ratio < 0.026086957)
                {
                    value = Color.FromArgb(0xA0, 0x9F, 0x33).ToArgb();
                }
                else if (ratio < 0.030434783)
                {
                    value = Color.FromArgb(0xAA, 0xA9, 0x36).ToArgb();
                }
                else if (ratio < 0.034782609)
                {
                    value = Color.FromArgb(0xB3, 0xB1, 0x3B).ToArgb();
                }
                else if (ratio < 0.039130435)
                {
                    value = Color.FromArgb(0xBB, 0xBA, 0x40).ToArgb();
                }
                else if (ratio < 0.047826087)
                {
                    value = Color.FromArgb(0xC4, 0xC2, 0x45).ToArgb();
                }
                else if (ratio < 0.056521739)
                {
                    value = Color.FromArgb(0xC7, 0xC5, 0x4F).ToArgb();
                }
                else if (ratio < 0.065217391)
                {
                    value = Color.FromArgb(0xCB, 0xC9, 0x5A).ToArgb();
                }
                else if (ratio < 0.07826087)
                {
                    value = Color.FromArgb(0xCE, 0xCC, 0x64).ToArgb();
                }
                else if (ratio < 0.091304348)
                {
                    value = Color.FromArgb(0xD1, 0xD0, 0x6E).ToArgb();
                }
                else if (ratio < 0.104347826)
                {
                    value = Color.FromArgb(0xD5, 0xD3, 0x79).ToArgb();
                }
                else if (ratio < 0.126086957)
                {
                    value = Color.FromArgb(0xD8, 0xD7, 0x83).ToArgb();
                }
                else if (ratio < 0.147826087)
                {
                    value = Color.FromArgb(0xDB, 0xDA, 0x8D).ToArgb();
                }
                else if (ratio < 0.17826087)
                {
                    value = Color.FromArgb(0xDF, 0xDE, 0x98).ToArgb();
                }
                else if (ratio < 0.208695652)
                {
                    value = Color.FromArgb(0xE2, 0xE1, 0xA2).ToArgb();
                }
                else if (ratio < 0.247826087)
                {
                    value = Color.FromArgb(0xE5, 0xE4, 0xAC).ToArgb();
                }
                else if (ratio < 0.295652174)
                {
                    value = Color.FromArgb(0xE8, 0xE8, 0xB7).ToArgb();
                }
                else if (ratio < 0.352173913)
                {
                    value = Color.FromArgb(0xEB, 0xEB, 0xC1).ToArgb();
                }
                else if (ratio < 0.417391304)
                {
                    value = Color.FromArgb(0xEE, 0xEE, 0xCB).ToArgb();
                }
                else if (ratio < 0.5)
                {
                    value = Color.FromArgb(0xF2, 0xF2, 0xD6).ToArgb();
                }
                else if (ratio < 0.591304348)
                {
                    value = Color.FromArgb(0xF5, 0xF5, 0xE0).ToArgb();
                }
                else if (ratio < 0.704347826)
                {
                    value = Color.FromArgb(0xF8, 0xF8, 0xEA).ToArgb();
                }
                else if (ratio < 0.839130435)
                {
                    value = Color.FromArgb(0xFC, 0xFC, 0xF5).ToArgb();
                }
                else
                {
                    value = Color.FromArgb(0xFF, 0xFF, 0xFF).ToArgb();
                }
            }
            return value;
        }

        /// <summary>
        /// 色グラデーション数値計算
        /// </summary>
        private static int[] LinearityColorGrade = WaveFormColorCalculater.CreateLinearityArray(
                                                            new Func<double, int>(WaveFormColorCalculater.CalculateColorGrade));

    }
}
