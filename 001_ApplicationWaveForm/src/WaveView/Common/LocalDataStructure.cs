/*
 * Keeps per-channel request flags and the running statistics for each measurement type shown by
 * the waveform view. RequestTimeChannelStatus owns one RequestTimeChannelBufferStatus per buffer
 * type and resets or flags them all together. ScopeMeasurementResultItemList creates one
 * ScopeMeasurementResultItem for every MeasurementItemType value up front, so lookups and
 * enumeration cover the whole enum. Each item is fed by setting Current and then calling
 * UpdateDispResult. That call copies the value into a private snapshot and adds it to the count,
 * sum, sum of squares, min and max. The Disp and Formatted properties read only that snapshot,
 * through the replaceable check, convert and format delegates.
 */
using System;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 遅延時間取得時の各データバッファのステータスを管理するクラス
    /// </summary>
    class RequestTimeChannelStatus
    {
        /// <summary>
        /// チャンネルごとのステータスを管理するクラスを生成します。
        /// </summary>
        public RequestTimeChannelStatus()
        {
            // The array length is BufferTypeArray.Length, and each buffer type is stored at its
            // enum value minus one. BufferType values must therefore run from 1 up to that length;
            // a value of 0, or one past the count, throws IndexOutOfRangeException here or in the
            // indexer.
            BufferStatus = new RequestTimeChannelBufferStatus[Scope.BufferTypeArray.Length];
            foreach (Scope.BufferType buffer in Scope.BufferTypeArray)
            {
                BufferStatus[(int)buffer - 1] = new RequestTimeChannelBufferStatus();
            }
        }

        /// <summary>
        /// バッファタイプのステータスを管理するクラスを取得します。
        /// </summary>
        /// <param name="type">取得するバッファタイプ指定します</param>
        /// <returns>ステータスを管理するクラスです</returns>
        public RequestTimeChannelBufferStatus this[Scope.BufferType type]
        {
            get
            {
                // Uses the same value-minus-one mapping as the constructor, so the buffer type
                // with value 1 reads slot 0.
                return BufferStatus[(int)type - 1];
            }
        }

        /// <summary>
        /// 全てのステータスを初期化します
        /// </summary>
        public void ClearState()
        {
            // Resets the channel's own flag, then every buffer's skip flag. SkipCount on each
            // buffer keeps its value, because the buffer's ClearState only touches SkipRequested.
            this.RequestEnabled = false;

            Array.ForEach(this.BufferStatus, (buffer) =>
                {
                    buffer.ClearState();
                });
        }

        /// <summary>
        /// 全てのバッファをskipRequested設定を有効状態に変更します
        /// </summary>
        public void SetSkip()
        {
            // Every buffer ends with SkipRequested true and SkipCount 1. The two passes write
            // different members, so their order does not change the result.
            Array.ForEach(this.BufferStatus, (buffer) =>
                {
                    buffer.SkipRequested = true;
                });

            Array.ForEach(this.BufferStatus, (buffer) =>
                {
                    buffer.SkipCount = 1;   // SkipCount初期化
                });
        }

        /// <summary>
        /// 要求可能状態を取得/設定します
        /// </summary>
        public bool RequestEnabled { get; set; }

        /// <summary>
        /// 各バッファのステータスリストを取得/設定します
        /// </summary>
        private RequestTimeChannelBufferStatus[] BufferStatus
        { get; set; }
    }

    /// <summary>
    /// 遅延時間取得時の各データバッファのステータスを管理するクラス
    /// </summary>
    class RequestTimeChannelBufferStatus
    {
        /// <summary>
        /// スキップ回数の初期値を保持する変数
        /// </summary>
        public int SkipCount = 0;

        /// <summary>
        /// スキップ要求状態か否かを取得/設定します
        /// </summary>
        public bool SkipRequested { get; set; }

        /// <summary>
        /// ステータスリストを初期化します
        /// </summary>
        public RequestTimeChannelBufferStatus()
        {
        }

        /// <summary>
        /// バッファのステータス情報をクリアします
        /// </summary>
        public void ClearState()
        {
            // SkipCount is not reset here; only SetSkip on the owning channel status sets it back
            // to 1.
            this.SkipRequested = false;
        }
    }

    /// <summary>
    /// 計測結果リスト
    /// </summary>
    class ScopeMeasurementResultItemList
    {
        /// <summary>
        /// 波形表示実顔時の要素を計測種類ごとに保持したもの
        /// </summary>
        private Dictionary<Scope.MeasurementItemType, ScopeMeasurementResultItem> results;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScopeMeasurementResultItemList()
        {
            // Adds one entry per declared enum value at construction. The indexer therefore
            // returns null only for an integer cast to MeasurementItemType that is not a declared
            // member.
            this.results = new Dictionary<Scope.MeasurementItemType, ScopeMeasurementResultItem>();

            foreach (Scope.MeasurementItemType measureItem in Enum.GetValues(typeof(Scope.MeasurementItemType)))
            {
                results.Add(measureItem, new ScopeMeasurementResultItem(measureItem));
            }
        }

        /// <summary>
        /// itemTypeで指定された計測種類の要素を取得する
        /// </summary>
        /// <param name="itemType">:計測種類</param>
        /// <returns>指定された計測種類の計測要素 or null</returns>
        public ScopeMeasurementResultItem this[Scope.MeasurementItemType itemType]
        {
            get
            {
                ScopeMeasurementResultItem value;

                // TryGetValue leaves value null when the key is missing, so the indexer returns
                // null instead of throwing KeyNotFoundException.
                results.TryGetValue(itemType, out value);

                return value;
            }
        }

        /// <summary>
        /// for文等で要素の列挙ができるようにする
        /// </summary>
        /// <returns>計測要素の列挙子</returns>
        public IEnumerator<ScopeMeasurementResultItem> GetEnumerator()
        {
            // A public GetEnumerator is enough for foreach to work by pattern, without IEnumerable
            // being implemented. Items come out in the order Dictionary.Values yields them.
            foreach (ScopeMeasurementResultItem item in results.Values)
            {
                yield return item;
            }

            yield break;
        }

        /// <summary>
        /// 保持している全ての要素をクリアする
        /// </summary>
        public void Clear()
        {
            // Clears the stored results of each item but keeps the items and their delegates.
            // References already taken through the indexer stay valid and simply show empty
            // values.
            foreach (ScopeMeasurementResultItem item in results.Values)
            {
                item.Clear();
            }
        }
    }

    /// <summary>
    /// Holds one measurement's last value and running statistics, plus delegates that decide
    /// validity, visibility, unit conversion and text for GUI and remote output. Callers set
    /// Current and then call UpdateDispResult; the Disp properties and formatted strings see only
    /// what the last UpdateDispResult stored. The double values start at 0.0 when constructed and
    /// become NaN only after Clear. The statistics code reads NaN as "no data yet".
    /// </summary>
    class ScopeMeasurementResultItem
    {
        /// <summary>
        /// 欄を表示するが、数値が表示されるべきところに"N/A"と表示させる
        /// </summary>
        public const string DefaultNAFormat = "N/A";

        /// <summary>
        /// 数値のデフォルトフォーマット。GUI/リモートで変わっていなければ使用される
        /// </summary>
        public const string DefaultDigitFormat = "0.00";

        /// <summary>
        /// 数値か否かをチェックし、DefaultNAFormat or データ文字列をデフォルト設定する関数
        /// </summary>
        public static readonly Func<double, string> DefaultFormatFunc = (value) => double.IsNaN(value) ? DefaultNAFormat : value.ToString(DefaultDigitFormat);

        /// <summary>
        /// 利用者に計測値を公開するためのコンストラクタ
        /// </summary>
        /// <param name="measureItem">:計測種類</param>
        public ScopeMeasurementResultItem(Scope.MeasurementItemType measureItem)
        {
            // 計測データが数値かどうかをチェック
            ValueCheckFunc = (value) => !(double.IsNaN(value));
            // 計測値を表示するかどうかをチェック
            DisplayCheckFunc = () => true;
            // Dispで取得した値を、計測結果変換の規定があればConvertする
            ConvertNumFunc = (value) => value;

            // 全ての変換処理をデフォルト格納
            this.SetAllFormatFunc(DefaultFormatFunc);

            this.MeasureItem = measureItem;
        }

        /// <summary>
        /// 最後に計測したデータ (アクセスするとEquation/ValuecheckFuncを経由する)
        /// </summary>
        public double Current { get; set; }

        /// <summary>
        /// 平均値/StdDevのための計測回数
        /// </summary>
        public long MeasurementCount { get; private set; }

        /// <summary>
        /// 最後に計測したデータ (アクセスすると計測値そのままの値を返す)
        /// </summary>
        private double _Current { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 平均値
        /// </summary>
        private double _Average { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 標準偏差
        /// </summary>
        private double _StdDev { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 最小値
        /// </summary>
        private double _Min { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 最大値
        /// </summary>
        private double _Max { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 累積
        /// </summary>
        private double _Total { get; set; }

        /// <summary>
        /// 現在の基準(OpenMode毎に保持されている/リモート開始で初期化)
        /// での統計情報 : 累積値(StdDev用)
        /// </summary>
        private double _TotalStandardDeviation { get; set; }

        /// <summary>
        /// 計測項目を取得/設定する
        /// </summary>
        private Scope.MeasurementItemType MeasureItem { get; set; }

        /// <summary>
        /// 計測したデータが適切な値か否かのチェック関数を設定/取得
        /// </summary>
        public Func<double, bool> ValueCheckFunc { get; set; }

        /// <summary>
        /// 現在の状態が表示可能か否かのチェック関数を設定/取得
        /// </summary>
        public Func<bool> DisplayCheckFunc { get; set; }

        /// <summary>
        /// 保持している値を表示場所に入るタイミングで、
        /// 計測単位に変換する場合に、計測単位を変換する処理関数を設定/取得
        /// </summary>
        public Func<double, double> ConvertNumFunc { get; set; }

        /// <summary>
        /// 計測したデータが適切な値か否か
        /// </summary>
        public bool IsValueEnable { get { return ValueCheckFunc.Invoke(this._Current); } }

        /// <summary>
        /// 表示能力があり、かつ計測データ所得良であり、計測されていることを確認する
        /// </summary>
        public bool Exists { get { return IsValueEnable && DisplayCheckFunc.Invoke(); } }

        /// <summary>
        /// 最後に計測したデータ (アクセスすると計測結果要件が設定されていればProcess内で処理され、取得時に値が有効か否かのチェックを行われる)
        /// MeasureItemがDigitの時と有効な時は単位表示に合わせて変換されたデータを返す。
        /// </summary>
        public double DispCurrent
        {
            get
            {
                // All five Disp properties return NaN whenever Exists is false, and the default
                // format function turns NaN into "N/A". Exists tests the latest snapshot value, so
                // an invalid latest measurement also hides the average, deviation, min and max,
                // even if earlier values were valid.
                if (!Exists) { return double.NaN; }

                // ConvertNumFunc defaults to the identity function, so without a caller-supplied
                // conversion the raw snapshot value is returned.
                return this.ConvertNumFunc.Invoke(this._Current);
            }
        }

        /// <summary>
        /// 統計情報 : 平均値 (アクセスすると計測結果要件が設定されていればProcess内で処理され、取得時に値が有効か否かのチェックを行われる)
        /// MeasureItemがDigitの時と有効な時は単位表示に合わせて変換されたデータを返す。
        /// </summary>
        public double DispAverage
        {
            get
            {
                if (!Exists) { return double.NaN; }

                return this.ConvertNumFunc.Invoke(this._Average);
            }
        }

        /// <summary>
        /// 統計情報 : 標準偏差 (アクセスすると計測結果要件が設定されていればProcess内で処理され、取得時に値が有効か否かのチェックを行われる)
        /// MeasureItemがDigitの時と有効な時は単位表示に合わせて変換されたデータを返す。
        /// </summary>
        public double DispStdDev
        {
            get
            {
                if (!Exists) { return double.NaN; }

                return this.ConvertNumFunc.Invoke(this._StdDev);
            }
        }

        /// <summary>
        /// 統計情報 : 最小値 (アクセスすると計測結果要件が設定されていればProcess内で処理され、取得時に値が有効か否かのチェックを行われる)
        /// MeasureItemがDigitの時と有効な時は単位表示に合わせて変換されたデータを返す。
        /// </summary>
        public double DispMin
        {
            get
            {
                if (!Exists) { return double.NaN; }

                // After Clear and before the first counted update, _Min is NaN. With the default
                // identity conversion, that NaN passes straight through to the formatter.
                return this.ConvertNumFunc.Invoke(this._Min);
            }
        }

        /// <summary>
        /// 統計情報 : 最大値 (アクセスすると計測結果要件が設定されていればProcess内で処理され、取得時に値が有効か否かのチェックを行われる)
        /// MeasureItemがDigitの時と有効な時は単位表示に合わせて変換されたデータを返す。
        /// </summary>
        public double DispMax
        {
            get
            {
                if (!Exists) { return double.NaN; }

                return this.ConvertNumFunc.Invoke(this._Max);
            }
        }

        /// <summary>
        /// UI用のCurrent文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> GUIFormatFuncCurrent { get; set; }

        /// <summary>
        /// UI用の平均値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> GUIFormatFuncAverage { get; set; }

        /// <summary>
        /// UI用の標準偏差文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> GUIFormatFuncStdDev { get; set; }

        /// <summary>
        /// UI用の最小値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> GUIFormatFuncMin { get; set; }

        /// <summary>
        /// UI用の最大値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> GUIFormatFuncMax { get; set; }

        /// <summary>
        /// リモート用のCurrent文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> RemoteFormatFuncCurrent { get; set; }

        /// <summary>
        /// リモート用の平均値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> RemoteFormatFuncAverage { get; set; }

        /// <summary>
        /// リモート用の標準偏差文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> RemoteFormatFuncStdDev { get; set; }

        /// <summary>
        /// リモート用の最小値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> RemoteFormatFuncMin { get; set; }

        /// <summary>
        /// リモート用の最大値文字列フォーマット化処理を設定/取得
        /// </summary>
        public Func<double, string> RemoteFormatFuncMax { get; set; }

        /// <summary>
        /// 全ての文字列フォーマット化処理を設定する
        /// </summary>
        /// <param name="func">設定するフォーマット化処理</param>
        public void SetAllFormatFunc(Func<double, string> func)
        {
            // Assigns the same delegate to all ten GUI and remote formatters. A later call
            // overwrites all of them, so to customise one formatter, set its property after this
            // call.
            this.GUIFormatFuncCurrent = func;
            this.GUIFormatFuncAverage = func;
            this.GUIFormatFuncStdDev = func;
            this.GUIFormatFuncMin = func;
            this.GUIFormatFuncMax = func;
            this.RemoteFormatFuncCurrent = func;
            this.RemoteFormatFuncAverage = func;
            this.RemoteFormatFuncStdDev = func;
            this.RemoteFormatFuncMin = func;
            this.RemoteFormatFuncMax = func;
        }

        /// <summary>
        /// Current, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string GUIFormattedCurrent { get { return GUIFormatFuncCurrent.Invoke(DispCurrent); } }

        /// <summary>
        /// 平均値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string GUIFormattedAverage { get { return GUIFormatFuncAverage.Invoke(DispAverage); } }

        /// <summary>
        /// 標準偏差, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string GUIFormattedStdDev { get { return GUIFormatFuncStdDev.Invoke(DispStdDev); } }

        /// <summary>
        /// 最小値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string GUIFormattedMin { get { return GUIFormatFuncMin.Invoke(DispMin); } }

        /// <summary>
        /// 最大値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string GUIFormattedMax { get { return GUIFormatFuncMax.Invoke(DispMax); } }

        /// <summary>
        /// Current, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string RemoteFormattedCurrent { get { return RemoteFormatFuncCurrent.Invoke(DispCurrent); } }

        /// <summary>
        /// 平均値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string RemoteFormattedAverage { get { return RemoteFormatFuncAverage.Invoke(DispAverage); } }

        /// <summary>
        /// 標準偏差, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string RemoteFormattedStdDev { get { return RemoteFormatFuncStdDev.Invoke(DispStdDev); } }

        /// <summary>
        /// 最小値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string RemoteFormattedMin { get { return RemoteFormatFuncMin.Invoke(DispMin); } }

        /// <summary>
        /// 最大値, MeasureItemによって単位処理を行われてた表記文字列
        /// </summary>
        public string RemoteFormattedMax { get { return RemoteFormatFuncMax.Invoke(DispMax); } }

        /// <summary>
        /// このインスタンスが保持している計測結果（統計情報含む）をすべてクリアする。
        /// 計測開始時/run-> stopに切り替わったとき/...
        /// </summary>
        public void Clear()
        {
            // NaN marks each statistic as empty. UpdateDispResult relies on this to start the sum,
            // the sum of squares, the min and the max from the first value, instead of adding to
            // or comparing against zero.
            this.Current = double.NaN;
            this.MeasurementCount = 0;
            this._Current = double.NaN;
            this._Average = double.NaN;
            this._StdDev = double.NaN;
            this._Min = double.NaN;
            this._Max = double.NaN;
            this._Total = double.NaN;
            this._TotalStandardDeviation = double.NaN;
        }

        /// <summary>
        /// Swapのために、destに計測結果をそっくりそのまま書き込む
        /// </summary>
        /// <param name="dest">:Swapされる対象</param>
        public void CopyTo(ScopeMeasurementResultItem dest)
        {
            // Copies measured values and statistics only; the delegates and MeasureItem of dest
            // are not changed. The private setters and fields are writable here because dest is
            // the same class.
            dest.Current = this.Current;
            dest.MeasurementCount = this.MeasurementCount;
            
            dest._Current = this._Current;
            dest._Average = this._Average;
            dest._StdDev = this._StdDev;
            dest._Min = this._Min;
            dest._Max = this._Max;
            dest._Total = this._Total;
            dest._TotalStandardDeviation = this._TotalStandardDeviation;
        }

        /// <summary>
        /// Copies Current into the snapshot and, when the item Exists and isTotalCalculate is true,
        /// adds it to the running statistics. Example after Clear with values 2 then 4: count 2,
        /// total 6, average 3, sum of squares 20, s = 2*20 - 36 = 4, deviation sqrt(4)/2 = 1, min
        /// 2, max 4. The deviation is the population form sqrt(n*Σx² - (Σx)²)/n.
        /// </summary>
        public void UpdateDispResult(bool isTotalCalculate = true)
        {
            // 有効, 無効に限らず, 計測結果は保持するようにする (無効に切り替わった時は1つ前の計測結果を読み込める、それを無効化するために代入するだけ)
            this._Current = this.Current;

            // Existが無効ならStatisticsの計算行う必要がない (Totalを計算するからCurrentを保持しなくて良いわけではない)
            // totalCalculateOffなら、計測カウント/平均値etcを更新したくない
            if (!this.Exists || !isTotalCalculate)
            {
                // The snapshot was updated before this return, so an invalid or uncounted value
                // still decides Exists and what the Disp properties show.
                return;
            }

            this.MeasurementCount++;

            // A NaN total after Clear marks the first sample. The sum starts from that sample,
            // because adding to NaN would keep it NaN forever.
            if (double.IsNaN(_Total))
            {
                _Total = _Current;
            }
            else
            {
                _Total += _Current;
            }

            // The average is skipped when the sum is NaN. That can happen only if a custom
            // ValueCheckFunc lets NaN, or infinities of opposite sign, through.
            if (!double.IsNaN(_Total))
            {
                _Average = _Total / (double)MeasurementCount;
            }

            if (double.IsNaN(_TotalStandardDeviation))
            {
                _TotalStandardDeviation = _Current * _Current;
            }
            else
            {
                _TotalStandardDeviation += _Current * _Current;
            }

            if (!double.IsNaN(_Total) && !double.IsNaN(_TotalStandardDeviation))
            {
                double s = (MeasurementCount * _TotalStandardDeviation - _Total * _Total);

                // In exact arithmetic n*Σx² is never smaller than (Σx)². A negative s therefore
                // comes only from floating-point rounding when the samples are nearly equal, and
                // taking the absolute value keeps Math.Sqrt from returning NaN.
                if (s < 0)
                {
                    s = Math.Abs(s);
                }

                _StdDev = Math.Sqrt(s) / this.MeasurementCount;
            }

            // Comparisons with NaN are always false, so the explicit IsNaN test is what lets the
            // first sample after Clear set the min and max.
            if (double.IsNaN(_Min) || _Current < _Min)
            {
                _Min = _Current;
            }

            if (double.IsNaN(_Max) || _Current > _Max)
            {
                _Max = _Current;
            }

            // Halving the count, sum and sum of squares together leaves the average Σx/n
            // unchanged. s becomes s/4, its square root halves, and dividing by n/2 restores the
            // same deviation. Later samples then carry twice the weight of the halved history. Min
            // and max are untouched.
            if (MeasurementCount > 1000000000)
            {
                MeasurementCount /= 2;
                _Total /= 2.0;
                _TotalStandardDeviation /= 2.0;
            }
        }
    }
}
