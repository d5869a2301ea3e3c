using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace ApplicationWaveForm {
    /// <summary>
    /// リアルタイム解析中のサンプルデータ
    /// </summary>
    public class CalcSampleData {
        /// <summary>
        /// 波形データ取込み開始ポジション
        /// </summary>
        public long DataIndex;
        /// <summary>
        /// サンプルデータ
        /// </summary>
        /// <remarks>波形データの場合nullとなる</remarks>
        public double[] Sample;
    }

    /// <summary>
    /// ジッタ測定パラメータ
    /// </summary>
    public class JitterParam {
        /// <summary>
        /// Jitter Measurement Selection（ＪＡＲ５５８３Ｃ[1461]）
        /// </summary>
        public long PrmJitMeasSel { get; set; }
        /// <summary>
        /// Jitter Pattern Setting Mode（ＪＡＲ５５８３Ｃ[1710]）
        /// </summary>
        public long PrmJitPtnSettingMode { get; set; }
        /// <summary>
        /// Jitter Pattern Type of Uncorrelated Mode（ＪＡＲ５５８３Ｃ[1520]）
        /// </summary>
        public long PrmJitTestpatternType { get; set; }
        
        /// <summary>
        /// Sampling Limit Type（ＪＡＲ５５８３Ｃ[1725]）
        /// </summary>
        public Scope.SamplingLimitType PrmJitLimitType { get; set; }
        /// <summary>
        /// Jit(1)Measure CrossingType（ＪＡＲ５５８３Ｃ[1509]）
        /// </summary>
        public Scope.CrossingType PrmJitMeasCrossingType { get; set; }
        /// <summary>
        /// Jitter(A)Measure CrossingType（ＪＡＲ５５８３Ｃ[1511]）
        /// </summary>
        public Scope.CrossingType PrmJitChaMeasCrossingType { get; set; }
        /// <summary>
        /// Jitter(B)Measure CrossingType（ＪＡＲ５５８３Ｃ[1512]）
        /// </summary>
        public Scope.CrossingType PrmJitChbMeasCrossingType { get; set; }

        /// <summary>
        /// CH Setting（8:BOTH CHs, 1:Ch1, 2:Ch2）
        /// </summary>
        public long PrmJitSetupChannel { get; set; }
        /// <summary>
        /// 測定アイテム
        /// </summary>
        public long PrmJitMeasItem { get; set; }
        
        /// <summary>
        /// Jitter Pattern Bit Rate（ＪＡＲ５５８３Ｃ[1730]）
        /// </summary>
        public double PrmJitBitrate { get; set; }
        /// <summary>
        /// Jitter Pattern Divide Ratio（ＪＡＲ５５８３Ｃ[1731]）
        /// </summary>
        public double PrmJitDivideRatio { get; set; }
        /// <summary>
        /// Testpattern Length
        /// PatternMode:= 3のとき、有効
        /// </summary>
        public int PrmJitTestpatternLength { get; set; }
        /// <summary>
        /// Sampling Limit Sample（ＪＡＲ５５８３Ｃ[1727]）
        /// </summary>
        /// <remarks>測定波形の最大長</remarks>
        public long PrmJitLimitSample { get; set; }

        /// <summary>
        /// CH1 Correlation Coefficient Value RJ (0.00～1.00)
        /// </summary>
        public double CorrValueChARJ { get; set; }
        /// <summary>
        /// CH1 Correlation Coefficient Value DJ (0.00～1.00)
        /// </summary>
        public double CorrValueChADJ { get; set; }
        /// <summary>
        /// CH2 Correlation Coefficient Value RJ (0.00～1.00)
        /// </summary>
        public double CorrValueChBRJ { get; set; }
        /// <summary>
        /// CH2 Correlation Coefficient Value DJ (0.00～1.00)
        /// </summary>
        public double CorrValueChBDJ { get; set; }
    }

    /// <summary>
    /// jitter vs frequency 結果、スペクトルデータ
    /// </summary>
    public class PjvsFrequencyData : ICloneable {
        /// <summary>
        /// 測定した高速フーリエ変換データからpower配列データを、高速フーリエ変換の周波数の　１／２サイズを生成する。
        /// </summary>
        public long lFrequencyLength;
        /// <summary>
        /// スペクトルのパワー最大値
        /// </summary>
        public double dPowerMax;
        /// <summary>
        /// スペクトルのパワー最小値
        /// </summary>
        public double dPowerMin;
        /// <summary>
        /// スペクトルのパワー
        /// </summary>
        public double[] dPower;
        /// <summary>
        /// 各測定アイテムの最大側波帯の周波数
        /// </summary>
        public double dPjFrequency;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public object Clone() {
            // Deep copy: every array is reallocated, so the clone shares no buffer with this
            // instance. The scalars are copied first because the array length below is taken from
            // lFrequencyLength.
            PjvsFrequencyData data = new PjvsFrequencyData();

            data.lFrequencyLength = lFrequencyLength;
            data.dPowerMax = dPowerMax;
            data.dPowerMin = dPowerMin;
            // The copy is sized by lFrequencyLength, not by dPower.Length. dPower must hold at
            // least that many entries or Array.Copy throws, and entries beyond it are dropped. A
            // null dPower also throws. A length of zero gives an empty array.
            data.dPower = new double[lFrequencyLength];
            Array.Copy(dPower, data.dPower, data.dPower.Length);
            data.dPjFrequency = dPjFrequency;
            return data;
        }
    }

    /// <summary>
    /// Ｔｊ
    /// </summary>
    public class TjHistogramData : ICloneable {
        /// <summary>
        /// ヒストグラムのデータ数
        /// 測定した高速フーリエ変換データのサンプル数
        /// </summary>
        public long lSampleLen;
        /// <summary>
        /// 測定サンプル数（＝累積値）
        /// </summary>
        public long llSamples;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// Jitter Histogram計算結果
        /// 測定したジッタ波形から、Ｔｊ値をマイナス３０ｓｉｇｍａ?＋３０ｓｉｇｍａに変換したヒットデータ
        /// </summary>
        public double[] dSampleHit;
        /// <summary>
        /// 各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lSampleHit;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public object Clone() {
            // Deep copy. lSampleLen is copied before the arrays because it sizes dSampleHit.
            TjHistogramData data = new TjHistogramData();

            data.lSampleLen = lSampleLen;
            data.llSamples = llSamples;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            // dSampleHit is sized from lSampleLen, so the source needs at least that many entries.
            // For example, lSampleLen 2048 with a 1024-entry source throws during the copy.
            data.dSampleHit = new double[lSampleLen];
            Array.Copy(dSampleHit, data.dSampleHit, data.dSampleHit.Length);
            // The hit-count array is always 1000 entries, whatever lSampleLen is. The source must
            // hold at least 1000 or the copy throws, and anything past index 999 is not carried
            // over.
            data.lSampleHit = new long[1000];
            Array.Copy(lSampleHit, data.lSampleHit, data.lSampleHit.Length);
            return data;
        }
    }

    /// <summary>
    /// Ｔｊ（推定値表示用）
    /// </summary>
    public class TjEstimateHistogramData : ICloneable {
        /// <summary>
        /// ヒストグラムのデータ数
        /// </summary>
        public long lSampleLen;
        /// <summary>
        /// 測定サンプル数（＝累積値）
        /// </summary>
        public long llSamples;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// 測定値のヒストグラム
        /// </summary>
        public double[] dMeasureSampleHit;
        /// <summary>
        /// 推定値ヒストグラム
        /// </summary>
        public double[] dEstimateSampleHit;
        /// <summary>
        /// 除外ＤＪを含む推定値ヒストグラム
        /// </summary>
        public double[] dEstimateDjHit;
        /// <summary>
        /// 各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lMeasureSampleHit;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public object Clone() {
            // Deep copy. All three double histograms are sized by the same lSampleLen, so each
            // source array must be at least that long.
            TjEstimateHistogramData data = new TjEstimateHistogramData();

            data.lSampleLen = lSampleLen;
            data.llSamples = llSamples;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            // The measured, estimate and excluded-DJ histograms are treated as one length. If any
            // one of them is shorter than lSampleLen, the clone throws partway through.
            data.dMeasureSampleHit = new double[lSampleLen];
            Array.Copy(dMeasureSampleHit, data.dMeasureSampleHit,
                       data.dMeasureSampleHit.Length);
            data.dEstimateSampleHit = new double[lSampleLen];
            Array.Copy(dEstimateSampleHit, data.dEstimateSampleHit,
                       data.dEstimateSampleHit.Length);
            data.dEstimateDjHit = new double[lSampleLen];
            Array.Copy(dEstimateDjHit, data.dEstimateDjHit,
                       data.dEstimateDjHit.Length);
            // The measured hit counts are fixed at 1000 entries, independent of lSampleLen. The
            // source must hold at least 1000.
            data.lMeasureSampleHit = new long[1000];
            Array.Copy(lMeasureSampleHit, data.lMeasureSampleHit,
                       data.lMeasureSampleHit.Length);
            return data;
        }
    }

    /// <summary>
    /// Dj(δδj)
    /// Dj(δδj) は, 測定した波形をデータパターンに基づき分離し, 同じデータパターンのジッターの時系列信号のヒストグラムを解析し, 系列相関によるジッター成分を Dj(δδj) として分離したものである.
    /// </summary>
    public class DdjHistogramData : ICloneable {
        /// <summary>
        /// ヒストグラムのデータ数
        /// 測定した高速フーリエ変換データのサンプル数
        /// </summary>
        public long lSampleLen;
        /// <summary>
        /// 測定サンプル数（＝累積値）
        /// </summary>
        public long llSamples;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// Ddj Histogram計算結果
        /// 測定したジッタ波形から、Dj値をマイナス１１００ｓｉｇｍａ?＋１１００ｓｉｇｍａに変換したヒットデータ
        /// </summary>
        public double[] dSampleHit;
        /// <summary>
        /// 各測定アイテムの内部ヒットカウントデータ
        /// </summary>
        public long[] lSampleHit;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public virtual object Clone() {
            // Virtual so a derived histogram type can return its own type. The same length rules
            // as the other histogram clones apply: lSampleLen for dSampleHit, 1000 for lSampleHit.
            DdjHistogramData data = new DdjHistogramData();

            data.lSampleLen = lSampleLen;
            data.llSamples = llSamples;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            data.dSampleHit = new double[lSampleLen];
            Array.Copy(dSampleHit, data.dSampleHit, data.dSampleHit.Length);
            data.lSampleHit = new long[1000];
            Array.Copy(lSampleHit, data.lSampleHit, data.lSampleHit.Length);
            return data;
        }
    }

    /// <summary>
    /// Ｔｊの解析結果のクラス
    /// Ｒｊ、ＰＪ（ｒｍｓ、ｐｐ）と、解析後のＲｊ、ＰＪを表示する。
    /// </summary>
    public class RjpjHistogramData : ICloneable {
        /// <summary>
        /// ヒストグラムのデータ数
        /// 測定した高速フーリエ変換データのサンプル数
        /// </summary>
        public long lSampleLen;
        /// <summary>
        /// 測定サンプル数（＝累積値）
        /// </summary>
        public long llSamples;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// 解析対象ヒストグラム
        /// </summary>
        public double[] dSampleHit;
        /// <summary>
        /// 解析後の算出推定値ヒストグラム（図中黒のヒストグラム）
        /// </summary>
        public double[] dEstimateSampleHit;
        /// <summary>
        /// 解析後の算出ＰＪヒストグラム（図中青のヒストグラム）
        /// </summary>
        public double[] dEstimatePjHit;
        /// <summary>
        /// 各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lSampleHit;
        /// <summary>
        /// Rj (root mean squared)測定結果
        /// 測定結果が解析後の算出推定値ヒストグラムと合わない場合のみリアル表示される
        /// </summary>
        public double dRjrms;
        /// <summary>
        /// Pj (peak-to-peak)測定結果
        /// 測定結果が解析後の算出ＰＪヒストグラムと合わない場合のみリアル表示される
        /// </summary>
        public double dPjpp;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public virtual object Clone() {
            // Deep copy of the analysis histograms. dRjrms and dPjpp are plain scalars and are
            // copied as-is at the end.
            RjpjHistogramData data = new RjpjHistogramData();
            data.lSampleLen = lSampleLen;
            data.llSamples = llSamples;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            // dSampleHit, dEstimateSampleHit and dEstimatePjHit all share lSampleLen. Each source
            // must be at least that long or Array.Copy throws.
            data.dSampleHit = new double[lSampleLen];
            Array.Copy(dSampleHit, data.dSampleHit, data.dSampleHit.Length);
            data.dEstimateSampleHit = new double[lSampleLen];
            Array.Copy(dEstimateSampleHit, data.dEstimateSampleHit, data.dEstimateSampleHit.Length);
            data.dEstimatePjHit = new double[lSampleLen];
            Array.Copy(dEstimatePjHit, data.dEstimatePjHit, data.dEstimatePjHit.Length);
            // The hit counts are fixed at 1000 entries, as in the other histogram classes.
            data.lSampleHit = new long[1000];
            Array.Copy(lSampleHit, data.lSampleHit, data.lSampleHit.Length);
            data.dRjrms = dRjrms;
            data.dPjpp = dPjpp;
            return data;
        }
    }

    /// <summary>
    /// Compositeの結果、Ｔｊ、Ｒｊ+Ｐｊ、Ｄｊ測定値ヒストグラム、解析後のＴｊ、Ｒｊ+Ｐｊ、Ｄｊヒストグラム（推定値ヒストグラム）
    /// </summary>
    public class CompositeHistogramData : ICloneable {
        /// <summary>
        /// ヒストグラムのデータ数
        /// 測定した高速フーリエ変換データのサンプル数
        /// </summary>
        public long lSampleLen;
        /// <summary>
        /// （Ｔｊ）測定サンプル数（＝累積値）
        /// </summary>
        public long llTjSamples;
        /// <summary>
        /// （Ｒｊ+Ｐｊ）測定サンプル数（＝累積値）
        /// </summary>
        public long llRjpjSamples;
        /// <summary>
        /// （Ｄｊ）測定サンプル数（＝累積値）
        /// </summary>
        public long llDdjSamples;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// （Ｔｊ）解析対象ヒストグラム
        /// </summary>
        public double[] dTjSampleHit;
        /// <summary>
        /// （Ｒｊ＋Ｐｊ）解析対象ヒストグラム
        /// </summary>
        public double[] dRjpjSampleHit;
        /// <summary>
        /// （Ｄｊ）解析対象ヒストグラム
        /// </summary>
        public double[] dDdjSampleHit;
        /// <summary>
        /// （Ｔｊ）各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lTjSampleHit;
        /// <summary>
        /// （Ｒｊ＋Ｐｊ）各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lRjpjSampleHit;
        /// <summary>
        /// （Ｄｊ）各測定アイテムのヒットカウントデータ
        /// </summary>
        public long[] lDdjSampleHit;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public virtual object Clone() {
            // Unlike the other histogram clones, each copy here is bounded by Math.Min. A short
            // source leaves trailing zeros and a long one is truncated instead of throwing. For
            // example, lSampleLen 2048 with a 1500-entry source copies 1500 values and leaves 548
            // zeros. A null source array still throws.
            CompositeHistogramData data = new CompositeHistogramData();
            data.lSampleLen = lSampleLen;
            data.llTjSamples = llTjSamples;
            data.llRjpjSamples = llRjpjSamples;
            data.llDdjSamples = llDdjSamples;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            data.dTjSampleHit = new double[lSampleLen];
            Array.Copy(dTjSampleHit, data.dTjSampleHit, Math.Min(dTjSampleHit.Length, data.dTjSampleHit.Length));
            data.dRjpjSampleHit = new double[lSampleLen];
            Array.Copy(dRjpjSampleHit, data.dRjpjSampleHit, Math.Min(dRjpjSampleHit.Length, data.dRjpjSampleHit.Length));
            data.dDdjSampleHit = new double[lSampleLen];
            Array.Copy(dDdjSampleHit, data.dDdjSampleHit, Math.Min(dDdjSampleHit.Length, data.dDdjSampleHit.Length));
            // The three hit-count arrays are always 1000 entries. Shorter sources are zero-padded
            // here too.
            data.lTjSampleHit = new long[1000];
            Array.Copy(lTjSampleHit, data.lTjSampleHit, Math.Min(lTjSampleHit.Length, data.lTjSampleHit.Length));
            data.lRjpjSampleHit = new long[1000];
            Array.Copy(lRjpjSampleHit, data.lRjpjSampleHit, Math.Min(lRjpjSampleHit.Length, data.lRjpjSampleHit.Length));
            data.lDdjSampleHit = new long[1000];
            Array.Copy(lDdjSampleHit, data.lDdjSampleHit, Math.Min(lDdjSampleHit.Length, data.lDdjSampleHit.Length));
            return data;
        }
    }

    /// <summary>
    /// Ｄｊｖｓ Ｂｉｔ の計算結果
    /// </summary>
    public class DdjvsBitData : ICloneable {
        /// <summary>
        /// データビットamplitude配列数（１２８の倍数になること。マックスデータ数）
        /// </summary>
        public long lBitLength;
        /// <summary>
        /// ジッター最大値
        /// </summary>
        public double dJitterMax;
        /// <summary>
        /// ジッター最小値
        /// </summary>
        public double dJitterMin;
        /// <summary>
        /// データパターン
        /// </summary>
        public double[] pdPattern;
        /// <summary>
        /// ジッター波形データ
        /// </summary>
        public double[] pdJitter;
        /// <summary>
        /// パターン並びごとの平均取得数
        /// </summary>
        public long lPatternNum;
        /// <summary>
        /// パターンごと波形取得率
        /// </summary>
        public double dPatternRate;
        /// <summary>
        /// ＤＤｊｖｓ　Ｂｉｔ　ｐｐ
        /// </summary>
        public double dDdjpp;
        /// <summary>
        /// Dj(ISI) [UIpp]
        /// </summary>
        public double dIsipp;
        public double dDcd;
        public double dDdpws;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public virtual object Clone() {
            // Builds a base DdjvsBitData. CDdjVsBitData overrides this so its clones keep the
            // derived type.
            DdjvsBitData data = new DdjvsBitData();

            data.lBitLength = lBitLength;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            // pdPattern and pdJitter are both sized by lBitLength. Each source must hold at least
            // lBitLength entries.
            data.pdPattern = new double[lBitLength];
            Array.Copy(pdPattern, data.pdPattern, data.pdPattern.Length);
            data.pdJitter = new double[lBitLength];
            Array.Copy(pdJitter, data.pdJitter, data.pdJitter.Length);
            data.lPatternNum = lPatternNum;
            data.dPatternRate = dPatternRate;
            data.dDdjpp = dDdjpp;
            data.dIsipp = dIsipp;
            data.dDcd = dDcd;
            data.dDdpws = dDdpws;
            return data;
        }
    }

    /// <summary>
    /// ＢＥＲ
    /// </summary>
    public class BathtubData : ICloneable {
        /// <summary>
        /// アイ半開き継続時間
        /// </summary>
        public long lPhaseLength;
        public long llSamples;
        public double dBerMax;
        public double dBerMin;
        public double[] dBerBathtub;
        /// <summary>
        /// ＢＥＲ、ＴＪの合成結果
        /// </summary>
        public double[] dTjData;
        /// <summary>
        /// Ｄｊｖｓ　ＢＩＴ　ｐｐから求めたＤＪＤＤの値
        /// </summary>
        public double dDjdd;
        public double dRjdd;
        /// <summary>
        /// アイ開口度TOP １９０９＜= BER <= 1e-3
        /// </summary>
        public double[] dTjpp;
        /// <summary>
        /// アイ開口度BUTTOM
        /// </summary>
        public double[] dEyeOpen;
        public double[] dEyeOpenRight;
        public double[] dEyeOpenLeft;
        public double dJ2;
        public double dJ2Right;
        public double dJ2Left;
        public double dJ4;
        public double dJ4Right;
        public double dJ4Left;
        public double dJ9;
        public double dJ9Right;
        public double dJ9Left;
        /// <summary>
        /// エラーフリーサンプル数
        /// </summary>
        public double dDdpws;

        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public object Clone() {
            // Deep copy. The phase-length arrays and the fixed 19-entry eye arrays are sized
            // independently.
            BathtubData data = new BathtubData();
            data.lPhaseLength = lPhaseLength;
            data.llSamples = llSamples;
            data.dBerMax = dBerMax;
            data.dBerMin = dBerMin;
            // dBerBathtub and dTjData share lPhaseLength. The long-length Array.Copy overload is
            // used because lPhaseLength is long.
            data.dBerBathtub = new double[lPhaseLength];
            Array.Copy(dBerBathtub, 0, data.dBerBathtub, 0, lPhaseLength);
            data.dTjData = new double[lPhaseLength];
            Array.Copy(dTjData, 0, data.dTjData, 0, lPhaseLength);
            data.dDjdd = dDjdd;
            data.dRjdd = dRjdd;
            // dTjpp, dEyeOpen, dEyeOpenRight and dEyeOpenLeft are always 19 entries, regardless of
            // lPhaseLength. Each source must hold at least 19 entries.
            data.dTjpp = new double[19];
            Array.Copy(dTjpp, 0, data.dTjpp, 0, 19);
            data.dEyeOpen = new double[19];
            Array.Copy(dEyeOpen, 0, data.dEyeOpen, 0, 19);
            data.dEyeOpenRight = new double[19];
            Array.Copy(dEyeOpenRight, 0, data.dEyeOpenRight, 0, 19);
            data.dEyeOpenLeft = new double[19];
            Array.Copy(dEyeOpenLeft, 0, data.dEyeOpenLeft, 0, 19);
            data.dJ2 = dJ2;
            data.dJ2Right = dJ2Right;
            data.dJ2Left = dJ2Left;
            data.dJ4 = dJ4;
            data.dJ4Right = dJ4Right;
            data.dJ4Left = dJ4Left;
            data.dJ9 = dJ9;
            data.dJ9Right = dJ9Right;
            data.dJ9Left = dJ9Left;
            data.dDdpws = dDdpws;

            return data;
        }
    }

    /// <summary>
    /// Ｄｊｖｓ Ｂｉｔ の計算結果
    /// </summary>
    public class CDdjVsBitData : DdjvsBitData {
        /// <summary>
        /// Ｄｊｖｓ　Ｂｉｔのクラスのコンストラクタ
        /// </summary>
        /// <param name="bitLength">データビットamplitude配列数</param>
        public CDdjVsBitData(long bitLength = (long) 0x01) {
            // The requested length is bounded to 1..32768 before any array is allocated. For
            // example, 0 gives 1, 40000 gives 32768, and the default of 1 gives one-element
            // arrays.
            lBitLength = ScopeData.min(ScopeData.max((int)bitLength, 1), 32768);
            pdPattern = new double[lBitLength];
            pdJitter  = new double[lBitLength];
            // Initial jitter range is symmetric around zero, ±4.7. All result scalars start at
            // zero.
            dJitterMax = +4.7;
            dJitterMin = -4.7;
            lPatternNum = 0;
            dPatternRate = 0.0;
            dDdjpp = 0.0; dIsipp = 0.0;dDcd =0.0;
            dDdpws = 0.0;

        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CDdjVsBitData() { }
        /// <summary>
        /// コピーを作成
        /// </summary>
        /// <returns>コピー</returns>
        public override object Clone() {
            // The parameterless constructor allocates one-element arrays, which are replaced right
            // below. Overriding keeps the clone a CDdjVsBitData even when it is cloned through a
            // DdjvsBitData reference.
            var data = new CDdjVsBitData();

            data.lBitLength = lBitLength;
            data.dJitterMax = dJitterMax;
            data.dJitterMin = dJitterMin;
            data.pdPattern = new double[lBitLength];
            Array.Copy(pdPattern, data.pdPattern, data.pdPattern.Length);
            data.pdJitter = new double[lBitLength];
            Array.Copy(pdJitter, data.pdJitter, data.pdJitter.Length);
            data.lPatternNum = lPatternNum;
            data.dPatternRate = dPatternRate;
            data.dDdjpp = dDdjpp;
            data.dIsipp = dIsipp;
            data.dDcd = dDcd;
            data.dDdpws = dDdpws;
            return data;
        }

        /// <summary>
        /// ビットデータ数の変更
        /// </summary>
        /// <param name="bitLength">データビットデータ数</param>
        public void Resize(long bitLength) {
            // Uses the same 1..32768 bounds as the constructor. The old pattern and jitter
            // contents are discarded and the new arrays are zero-filled. The result scalars
            // (dDdjpp, lPatternNum and the rest) keep their previous values.
            lBitLength = ScopeData.min(ScopeData.max((int)bitLength, 1), 32768);
            pdPattern = new double[lBitLength];
            pdJitter = new double[lBitLength];
        }
    }
}
