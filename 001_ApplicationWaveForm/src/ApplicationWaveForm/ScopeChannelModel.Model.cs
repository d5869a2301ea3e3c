/*
 * Links one channel to the shared settings (Data) and results (Result), derives that channel's
 * state from them, and updates mode-dependent sampling and channel settings. Every member indexes
 * Data and Result by Channel, so these objects are shared with the other channel models. The
 * condition updaters rewrite a parameter's enabled choices and reset a current value that became
 * invalid to the parameter's default. The value setters write under Data.MeasurementLock.
 */
using System;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープの1チャンネル分: 設定と結果、チャンネルの設定の更新
    /// </summary>
    internal partial class ScopeChannelModel
    {
        #region プロパティ
        /// <summary>設定 (ScopeModel.Data)</summary>
        public ScopeData Data { get; set; }

        /// <summary>結果 (ScopeModel.Result)</summary>
        public ScopeResult Result { get; set; }

        /// <summary>波形の表示色の計算 (イコライザ Off/On)</summary>
        public WaveFormColorCalculaterList ColorCalculater
        {
            // Created on first access and reused afterwards, so a hue or base color set on it
            // persists between draws.
            get { return colorCalculater ?? (colorCalculater = new WaveFormColorCalculaterList(Channel)); }
        }

        private WaveFormColorCalculaterList colorCalculater;

        /// <summary>
        /// 表示する波形 (イコライザ後の波形を表示するときは On)
        /// </summary>
        public Scope.ReferenceEqualizer DisplayEqualizerWaveform
        {
            get
            {
                // On only when all three hold: an equalizer is measured on this channel, the
                // reference equalizer is on, and displaying the equalized waveform is requested.
                return (Data.IsMeasureAnyEqualizer(Channel) && Data[Channel].ReferenceEqualizer && Data[Channel].DisplayEqualizedWaveform) ?
                    Scope.ReferenceEqualizer.On : Scope.ReferenceEqualizer.Off;
            }
        }

        /// <summary>画面上端の振幅値</summary>
        public double YTop
        {
            get { return Data[Channel].YTop; }
        }

        /// <summary>画面の振幅範囲</summary>
        public double YRange
        {
            get { return Data[Channel].YRange; }
        }

        /// <summary>サンプリング中か</summary>
        public bool Running
        {
            get { return (Data.RunningState[(int)Channel] & Scope.RunningStateFlags.SamplingRunning) != 0; }
        }

        /// <summary>サンプリングデータの再利用処理中か</summary>
        public bool IsReuseSamplingProcessing
        {
            get { return (Data.RunningState[(int)Channel] & Scope.RunningStateFlags.ReuseSamplingProcessing) != 0; }
        }

        /// <summary>処理待ちの測定状態の要求 (全チャンネルへの要求 + このチャンネルへの要求: ScopeModel.UpdateMeasurementStateRequest は AllChannels を ScopeData 側に置く)</summary>
        public Scope.MeasurementStateRequest CompareMeasurementStateRequest
        {
            // Bitwise OR, so a request flag set either globally or on this channel counts.
            get { return Data.MeasurementStateRequest | Data[Channel].MeasurementStateRequest; }
        }

        /// <summary>アクティブチャンネルにできるか</summary>
        public bool IsChannelConditionEnabled
        {
            get { return Data[Channel].Exist && Data[Channel].Enabled; }
        }

        /// <summary>マスクテストを有効にできるか (Pulse モードとパターンサーチ中はできない)</summary>
        public bool IsMaskEnabledCondition
        {
            get { return Data[Channel].Exist && !Data.SamplingMode.IsPulseMode() && !Data.PatternSearchEnable; }
        }

        /// <summary>補間アベレージングを有効にできるか (Fast Coherent Eye のときだけ)</summary>
        public bool CurrentAveragingEnabledCondition
        {
            get { return Data.IsFastCoherentEyeMode; }
        }

        /// <summary>De-Embedding のイコライザで測定するか</summary>
        public bool IsMeasurementDeembeddingEqulizer
        {
            get { return Data.IsMeasureDeembedding(Channel) && Data[Channel].DeEmbeddingEnabled; }
        }
        #endregion

        #region サンプリング
        /// <summary>
        /// 1回実行モードを更新する。有効にするときは、その時点の測定条件を保持し、数の制限と画素DBの大きさを既定に戻す。
        /// </summary>
        public ScopeError UpdateSamplingOnceExecutedMode(bool enabled)
        {
            ScopeChannelData data = Data[Channel];
            // The snapshot and both resets run whenever enabled is true, even if the mode was
            // already on and NoChange is returned.
            if (enabled)
            {
                data.SamplingOnceSignalType = data.SignalType;
                data.SamplingOnceReferenceEqualizer = data.ReferenceEqualizer;
                data.SamplingOnceAccumulationType = data.AccumulationType;
                data.SamplingOnceAveragingEnabled = data.AveragingEnabled;
                data.SamplingOnceLimitActualCount = 0;
                data.SamplingOncePixelDBSize = Scope.SamplingDataSize;
            }
            if (data.SamplingOnceExecutedMode == enabled)
            {
                return ScopeError.NoChange;
            }
            data.SamplingOnceExecutedMode = enabled;
            return ScopeError.None;
        }

        /// <summary>
        /// Accumulation Type の選択肢の有効状態を更新する。
        /// Averaging はパターンロックのモード(Pulse/Coherent Eye)だけで選べる。
        /// </summary>
        public void UpdateAccumulationTypeCondition()
        {
            ScopeParameter parameter = Data[Channel].GetParameter(ScopeParameterID.AccumulationType);
            // Starts with every choice enabled in the first bitmask byte and clears only the
            // Averaging bit outside pattern-lock modes; if Averaging's value were 2, the mask
            // would become 0xFB.
            byte enabledBits = 0xFF;
            if (!Data.SamplingMode.IsPatternLockMode())
            {
                enabledBits &= unchecked((byte)~(1 << (int)Scope.AccumulationType.Averaging));
            }
            parameter.SelectionEnabledList[0] = enabledBits;
            // A current choice that is no longer enabled is replaced by the default, so the
            // setting never stays on a disabled option.
            if (!parameter.IsEnabledValue((int)Data[Channel].AccumulationType))
            {
                Data[Channel].AccumulationType = (Scope.AccumulationType)parameter.GetDefaultValue();
            }
        }

        /// <summary>
        /// Limit Type の有効状態を更新する。
        /// Limit Type は Limited のときだけ、Pattern はパターンロックのモードだけで選べる。
        /// </summary>
        public void UpdateSamplingLimitTypeCondition()
        {
            ScopeParameter parameter = Data[Channel].GetParameter(ScopeParameterID.SamplingLimitType);
            byte enabledBits = 0xFF;
            if (!Data.SamplingMode.IsPatternLockMode())
            {
                enabledBits &= unchecked((byte)~(1 << (int)Scope.SamplingLimitType.Pattern));
            }
            parameter.SelectionEnabledList[0] = enabledBits;
            // The whole parameter is disabled unless accumulation is Limited, but the current
            // value is still checked against the enabled bits.
            parameter.Enabled = (Data[Channel].AccumulationType == Scope.AccumulationType.Limited);
            if (!parameter.IsEnabledValue((int)Data[Channel].SamplingLimitType))
            {
                Data[Channel].SamplingLimitType = (Scope.SamplingLimitType)parameter.GetDefaultValue();
            }
        }

        /// <summary>
        /// 補間アベレージングの有効状態を更新する
        /// </summary>
        public void UpdateAveragingEnabledCondition()
        {
            bool condition = CurrentAveragingEnabledCondition;
            Data[Channel].GetParameter(ScopeParameterID.AveragingEnabled).Enabled = condition;
            Data[Channel].GetParameter(ScopeParameterID.AveragingSamplePerUI).Enabled = condition;
            // When the condition turns false, an enabled averaging setting is cleared directly.
            if (!condition && Data[Channel].AveragingEnabled)
            {
                Data[Channel].AveragingEnabled = false;
            }
        }
        #endregion

        #region チャンネルの設定
        /// <summary>
        /// マスクテストの有効/無効を更新する
        /// </summary>
        public ScopeError UpdateMaskEnabled(bool value, UpdateType updateType)
        {
            // Only enabling is conditioned, so disabling is allowed in any mode; each check runs
            // only if updateType asks for it.
            if (updateType.IsCheckCondition() && value && !IsMaskEnabledCondition)
            {
                return ScopeError.CanNotSet;
            }
            if (updateType.IsCheckChange() && value == Data[Channel].MaskTestEnabled)
            {
                return ScopeError.NoChange;
            }
            // The flag change and the clearing of the old results and mask polygons happen in one
            // locked step.
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                Data[Channel].MaskTestEnabled = value;
                Result[Channel].MaskTestResult.Clear();
                Result[Channel].MaskTestCalcs.MaskPositionClear();
            });
            return ScopeError.None;
        }

        /// <summary>
        /// チャンネルのスキュー(Delay, ps)を更新する。範囲は画面の時間幅の ±1/2。
        /// </summary>
        public ScopeError UpdateSkew(double skew)
        {
            // This is the screen time span in Delay's unit: BitScale 2 and DataRate 25000000 give
            // 2 / 25e9 × 1e12 = 80, so the skew must lie within ±40.
            double skewPSBase = Convert.ToDouble(Data.BitScale) / (Convert.ToDouble(Data.DataRate) * 1000) * 1E+12;
            if (skew < -skewPSBase / 2 || skewPSBase / 2 < skew)
            {
                return ScopeError.ArgumentOutOfRange;
            }
            // The comparison rounds to one decimal, so a change smaller than 0.05 counts as
            // unchanged; when stored, the skew is kept as given.
            if (Math.Round(skew, 1) == Data[Channel].Delay)
            {
                return ScopeError.NoChange;
            }
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                Data[Channel].Delay = skew;
            });
            return ScopeError.None;
        }

        /// <summary>
        /// フィルタを更新する
        /// </summary>
        public ScopeError UpdateFilter(Scope.Filter filter)
        {
            return UpdateValue(filter, Data[Channel].Filter, v => Data[Channel].Filter = v,
                IsEnabledValue(ScopeParameterID.FilterSelection, (int)filter));
        }

        /// <summary>
        /// Variable フィルタの帯域(GHz)を更新する
        /// </summary>
        public ScopeError UpdateBandwidth(double bandwidth)
        {
            // The range is inclusive at both MinBandwidth and MaxBandwidth.
            return UpdateValue(bandwidth, Data[Channel].Bandwidth, v => Data[Channel].Bandwidth = v,
                !(bandwidth < Data[Channel].MinBandwidth || Data[Channel].MaxBandwidth < bandwidth));
        }
        #endregion
    }
}
