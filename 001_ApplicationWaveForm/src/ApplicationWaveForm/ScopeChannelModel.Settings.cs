/*
 * Applies single setting changes for one channel and reports each outcome as a ScopeError. Most
 * methods hand UpdateValue the new value, the current value, a setter and a validity flag the
 * caller has already computed. UpdateValue fixes the order of outcomes and runs the setter under
 * Data.MeasurementLock. Methods with mode restrictions test them first but only for existing
 * channels, so a missing channel still reports NotExists. The file also drives the sampling limit
 * timer, writes optical and noise corrections to their XML files, sets the channel color, and
 * builds the mask polygons that the drawing code fills.
 */
using System;
using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープの1チャンネル分: チャンネルの設定の更新 (ScopeError で結果を返す)
    /// </summary>
    internal partial class ScopeChannelModel
    {
        #region 共通
        /// <summary>
        /// 設定を更新する: チャンネルがない → NotExists、範囲外 → ArgumentOutOfRange、同じ値 → NoChange
        /// </summary>
        internal ScopeError UpdateValue<T>(T value, T current, Action<T> set, bool isValid = true)
        {
            // The checks run in a fixed order: a missing channel beats an invalid value, which
            // beats an unchanged one. An out-of-range value equal to the current one still returns
            // ArgumentOutOfRange.
            if (!Data[Channel].Exist)
            {
                return ScopeError.NotExists;
            }
            if (!isValid)
            {
                return ScopeError.ArgumentOutOfRange;
            }
            // Equals on the boxed values compares enums and booleans by value and doubles exactly,
            // so 1.0 and 1.0000001 count as a change.
            if (Equals(value, current))
            {
                return ScopeError.NoChange;
            }
            // Only the setter runs inside the lock; the checks above read without it.
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                set(value);
            });
            return ScopeError.None;
        }

        /// <summary>選択肢のパラメータで選べる値か</summary>
        private bool IsEnabledValue(ScopeParameterID id, int value)
        {
            // Selection parameters hold their enabled choices as bits, so the enum's int value is
            // tested against them.
            return Data[Channel].GetParameter(id).IsEnabledValue(value);
        }

        /// <summary>数値のパラメータの範囲内か</summary>
        private bool IsValidValue(ScopeParameterID id, double value)
        {
            return Data[Channel].GetParameter(id).IsValidValue(value);
        }
        #endregion

        #region 信号・入力
        public ScopeError UpdateSignalType(Scope.SignalType value)
        {
            return UpdateValue(value, Data[Channel].SignalType, v => Data[Channel].SignalType = v,
                IsEnabledValue(ScopeParameterID.SignalType, (int)value));
        }

        public ScopeError UpdateWavelength(Scope.Wavelength value)
        {
            // Only an existing electrical channel gets CanNotSet here; a missing channel falls
            // through, and UpdateValue reports NotExists.
            if (Data[Channel].Exist && !Data[Channel].IsOptical)
            {
                return ScopeError.CanNotSet;
            }
            return UpdateValue(value, Data[Channel].Wavelength, v => Data[Channel].Wavelength = v,
                IsEnabledValue(ScopeParameterID.Wavelength, (int)value));
        }

        public ScopeError UpdateConversionGain(double value)
        {
            return UpdateValue(value, Data[Channel].ConversionGain, v => Data[Channel].ConversionGain = v,
                IsValidValue(ScopeParameterID.ConversionGain, value));
        }

        public ScopeError UpdateResponsivity(double value)
        {
            return UpdateValue(value, Data[Channel].Responsivity, v => Data[Channel].Responsivity = v,
                IsValidValue(ScopeParameterID.Responsivity, value));
        }

        public ScopeError UpdateOpticalPower(double value)
        {
            return UpdateValue(value, Data[Channel].OpticalPower, v => Data[Channel].OpticalPower = v,
                IsValidValue(ScopeParameterID.InputPower, value));
        }

        public ScopeError UpdateBaseFilter(Scope.Filter filter)
        {
            // The base filter and the filter are one setting, so this is the same update as
            // UpdateFilter.
            return UpdateFilter(filter);
        }
        #endregion

        #region サンプリング
        public ScopeError UpdateAccumulationType(Scope.AccumulationType value)
        {
            ScopeError result = UpdateValue(value, Data[Channel].AccumulationType, v => Data[Channel].AccumulationType = v,
                IsEnabledValue(ScopeParameterID.AccumulationType, (int)value));
            // The Limit Type parameter's enabled state depends on the accumulation type, so it is
            // refreshed after a real change.
            if (result == ScopeError.None)
            {
                UpdateSamplingLimitTypeCondition();
            }
            return result;
        }

        /// <summary>Limited のときの制限の種類 (Limited でなければ Time)</summary>
        public Scope.SamplingLimitType CurrentLimitType
        {
            get
            {
                // Outside Limited, the stored limit type is ignored and Time is reported.
                return Data[Channel].AccumulationType == Scope.AccumulationType.Limited ? Data[Channel].SamplingLimitType : Scope.SamplingLimitType.Time;
            }
        }

        public ScopeError UpdateSamplingLimitType(Scope.SamplingLimitType value)
        {
            // Same existence pattern: the Limited restriction applies only to existing channels.
            if (Data[Channel].Exist && Data[Channel].AccumulationType != Scope.AccumulationType.Limited)
            {
                return ScopeError.CanNotSet;
            }
            return UpdateValue(value, Data[Channel].SamplingLimitType, v => Data[Channel].SamplingLimitType = v,
                IsEnabledValue(ScopeParameterID.SamplingLimitType, (int)value));
        }

        /// <summary>
        /// 制限の種類と、その種類の制限値(Time は秒、Sample は百万サンプル、他は数)を更新する
        /// </summary>
        public ScopeError UpdateSamplingLimitTypeAndValue(Scope.SamplingLimitType limitType, int limit)
        {
            ScopeError typeResult = UpdateSamplingLimitType(limitType);
            // NoChange on the type is not treated as a failure, so the limit value can still
            // change when only it differs.
            if (typeResult.IsFailure() && typeResult != ScopeError.NoChange)
            {
                return typeResult;
            }
            ScopeChannelData data = Data[Channel];
            ScopeError valueResult;
            switch (limitType)
            {
                case Scope.SamplingLimitType.Time:
                    // Time is stored as a double, so limit is widened for both the comparison and
                    // the range check.
                    valueResult = UpdateValue((double)limit, data.SamplingLimitTime, v => data.SamplingLimitTime = v,
                        IsValidValue(ScopeParameterID.SamplingLimitTime, limit));
                    break;
                case Scope.SamplingLimitType.Sample:
                    // The Sample case stores limit in SamplingLimitSampleBase and validates it
                    // with the SamplingLimitSample parameter.
                    valueResult = UpdateValue(limit, data.SamplingLimitSampleBase, v => data.SamplingLimitSampleBase = v,
                        data.GetParameter(ScopeParameterID.SamplingLimitSample).IsValidValue(limit));
                    break;
                case Scope.SamplingLimitType.Waveform:
                    valueResult = UpdateValue(limit, data.SamplingLimitWaveform, v => data.SamplingLimitWaveform = v,
                        data.GetParameter(ScopeParameterID.SamplingLimitWaveform).IsValidValue(limit));
                    break;
                // Any type other than Time, Sample or Waveform writes SamplingLimitPattern.
                default:
                    valueResult = UpdateValue(limit, data.SamplingLimitPattern, v => data.SamplingLimitPattern = v,
                        data.GetParameter(ScopeParameterID.SamplingLimitPattern).IsValidValue(limit));
                    break;
            }
            // A changed type with an unchanged value still reports None. Switching Time to Sample
            // with the same sample limit gives None, while the same type and value gives NoChange.
            return (typeResult == ScopeError.None && valueResult == ScopeError.NoChange) ? ScopeError.None : valueResult;
        }

        /// <summary>
        /// Persistency の保持時間(秒)を更新する
        /// </summary>
        public ScopeError UpdateSamplingLimitTimePersistency(double limit)
        {
            // Persistency reuses SamplingLimitTime, the same field as the Limited Time limit, so
            // either update changes both.
            if (Data[Channel].Exist && Data[Channel].AccumulationType != Scope.AccumulationType.Persistency)
            {
                return ScopeError.CanNotSet;
            }
            return UpdateValue(limit, Data[Channel].SamplingLimitTime, v => Data[Channel].SamplingLimitTime = v,
                IsValidValue(ScopeParameterID.SamplingLimitTime, limit));
        }

        /// <summary>
        /// Averaging の平均回数(パターン数)を更新する
        /// </summary>
        public ScopeError UpdateSamplingAveragingCount(int count)
        {
            if (Data[Channel].Exist && Data[Channel].AccumulationType != Scope.AccumulationType.Averaging)
            {
                return ScopeError.CanNotSet;
            }
            // The averaging count lives in SamplingLimitPattern and uses that parameter's range,
            // so it shares storage with the Pattern limit.
            return UpdateValue(count, Data[Channel].SamplingLimitPattern, v => Data[Channel].SamplingLimitPattern = v,
                Data[Channel].GetParameter(ScopeParameterID.SamplingLimitPattern).IsValidValue(count));
        }

        /// <summary>
        /// サンプリング中なら制限時間のタイマーを動かす
        /// </summary>
        public void UpdateSamplingLimitTimerStart(MeasurementData data)
        {
            // Start is called only when the timer is stopped, so an already running timer is left
            // untouched.
            if (Running && !data[Channel].LimitTimer.IsRunning)
            {
                data[Channel].LimitTimer.Start();
            }
        }

        /// <summary>
        /// サンプリングが止まったか制限(Limited の時間・サンプル数・波形数・パターン数、1回実行の数・タイムアウト)に達したら制限時間のタイマーを止める。
        /// 制限に達したときは停止を要求する。
        /// </summary>
        /// <returns>タイマーを止めたか</returns>
        public bool UpdateSamplingLimitTimerStop(MeasurementData data, Scope.RunningStateFlags runningState)
        {
            var timer = data[Channel].LimitTimer;
            // A stopped timer means this channel's stop was already handled, so no second hold is
            // requested.
            if (!timer.IsRunning)
            {
                return false;
            }
            ScopeChannelData channelData = Data[Channel];
            // Stopped comes from the runningState argument rather than the Running property, so
            // the caller's flags decide.
            bool stopped = (runningState & Scope.RunningStateFlags.SamplingRunning) == 0;
            bool limitReached = false;
            if (channelData.AccumulationType == Scope.AccumulationType.Limited)
            {
                // Only the limit of the selected type is compared, and only under Limited
                // accumulation.
                switch (channelData.SamplingLimitType)
                {
                    case Scope.SamplingLimitType.Time: limitReached = data[Channel].LimitElapsed >= channelData.SamplingLimitTime; break;
                    case Scope.SamplingLimitType.Sample: limitReached = data[Channel].TotalSampleCount >= channelData.SamplingLimitSample; break;
                    case Scope.SamplingLimitType.Waveform: limitReached = data[Channel].TotalWaveformCount >= channelData.SamplingLimitWaveform; break;
                    case Scope.SamplingLimitType.Pattern: limitReached = data[Channel].TotalPatternCount >= channelData.SamplingLimitPattern; break;
                }
            }
            // A once-mode time limit of 0 or less turns the timeout check off.
            bool onceTimeout = channelData.SamplingOnceExecutedMode && channelData.SamplingOnceLimitTime > 0 && data[Channel].LimitElapsed >= channelData.SamplingOnceLimitTime;
            // At least one actual waveform is required. Enabling once mode resets the actual count
            // limit to 0, so the first actual waveform ends a once run unless that limit is
            // raised.
            bool onceCount = channelData.SamplingOnceExecutedMode && data[Channel].TotalActualWaveformCount > 0 &&
                             data[Channel].TotalActualSampleCount >= channelData.SamplingOnceLimitActualCount;
            if (stopped || limitReached || onceTimeout || onceCount)
            {
                timer.Stop();
                // A limit reached while sampling still runs marks the channel as limit-stopped and
                // sets HoldRequest; if sampling had already stopped, only the timer is stopped.
                if (!stopped)
                {
                    // 制限に達したので停止を要求する (CheckMeasurementStateRequest の HoldRequest で止まる)
                    data[Channel].IsLimitStopped = true;
                    channelData.MeasurementStateRequest |= Scope.MeasurementStateRequest.HoldRequest;
                }
                return true;
            }
            return false;
        }

        public ScopeError UpdateAveragingEnabled(bool value)
        {
            // Only turning averaging on is restricted, and only for an existing channel.
            if (value && Data[Channel].Exist && !CurrentAveragingEnabledCondition)
            {
                return ScopeError.CanNotSet;
            }
            return UpdateValue(value, Data[Channel].AveragingEnabled, v => Data[Channel].AveragingEnabled = v);
        }

        public ScopeError UpdateInterpolationMode(Scope.SamplingInterpolationMode value)
        {
            return UpdateValue(value, Data[Channel].InterpolationMode, v => Data[Channel].InterpolationMode = v,
                IsEnabledValue(ScopeParameterID.SamplingInterpolationMode, (int)value));
        }

        public ScopeError UpdateAveragingSamplePerUI(Scope.AveragingSamplePerUI value)
        {
            return UpdateValue(value, Data[Channel].AveragingSamplePerUI, v => Data[Channel].AveragingSamplePerUI = v,
                IsEnabledValue(ScopeParameterID.AveragingSamplePerUI, (int)value));
        }

        /// <summary>1回実行のサンプリングの波形データがあるか (停止時に結果へ写したサンプル数で見る。Exists は描画が決めるが、1回実行のチャンネルは描画しない)</summary>
        public bool IsExistsSamplingOnceWaveformData
        {
            get { return Result[Channel].TotalSampleCount > 0; }
        }

        /// <summary>処理待ちのサンプリングデータが残っているか</summary>
        public bool IsRemainedRawSamplingData
        {
            get { return Result[Channel].WaitExecuteSamplingDataQueue.Count > 0; }
        }
        #endregion

        #region ジッタ
        public ScopeError UpdateDJScaleValue(double value)
        {
            return UpdateValue(value, Data[Channel].DJScaleValue, v => Data[Channel].DJScaleValue = v,
                IsValidValue(ScopeParameterID.DJScaleValue, value));
        }

        public ScopeError UpdateJitterManualCrossing(int value)
        {
            return UpdateValue(value, Data[Channel].JitterManualCrossing, v => Data[Channel].JitterManualCrossing = v,
                IsValidValue(ScopeParameterID.JitterManualCrossing, value));
        }

        public ScopeError UpdateEstimatedRJPJHistogram(bool value)
        {
            return UpdateValue(value, Data[Channel].HistogramEstimatedRJPJHistogram, v => Data[Channel].HistogramEstimatedRJPJHistogram = v);
        }

        /// <summary>ジッタヒストグラムを計算できるか (Jitter サンプリングモードの NRZ; パターンサーチは別の計算)</summary>
        public bool CanCalculateJitterHistogram
        {
            get { return Data[Channel].Exist && Data.SamplingModeUI == Scope.SamplingModeUI.Jitter && Data[Channel].SignalType == Scope.SignalType.NRZ; }
        }
        #endregion

        #region イコライザ・フィルタ
        public ScopeError UpdateReferenceEqualizer(bool value)
        {
            return UpdateValue(value, Data[Channel].ReferenceEqualizer, v => Data[Channel].ReferenceEqualizer = v);
        }

        public ScopeError UpdateDisplayEqualizedWaveform(bool value)
        {
            return UpdateValue(value, Data[Channel].DisplayEqualizedWaveform, v => Data[Channel].DisplayEqualizedWaveform = v);
        }

        public ScopeError UpdateTapCalculateSetting(Scope.TapCalculateSetting value)
        {
            return UpdateValue(value, Data[Channel].TapCalculateSetting, v => Data[Channel].TapCalculateSetting = v,
                IsEnabledValue(ScopeParameterID.TapCalculateSetting, (int)value));
        }

        public ScopeError UpdateEqualizerType(Scope.EqualizerType value)
        {
            return UpdateValue(value, Data[Channel].EqualizerType, v => Data[Channel].EqualizerType = v,
                IsEnabledValue(ScopeParameterID.EqualizerType, (int)value));
        }

        public ScopeError UpdateNumberOfPrecursors(int value)
        {
            return UpdateValue(value, Data[Channel].NumberOfPrecursors, v => Data[Channel].NumberOfPrecursors = v,
                IsEnabledValue(ScopeParameterID.NumberOfPrecursors, value));
        }

        public ScopeError UpdateEqualizerTapCount(int value)
        {
            return UpdateValue(value, Data[Channel].EqualizerTapCount, v => Data[Channel].EqualizerTapCount = v,
                IsEnabledValue(ScopeParameterID.EqualizerTapCount, value));
        }

        public ScopeError UpdateEqualizerTap(Scope.TapIndex tapIndex, double value)
        {
            // Each tap maps to its own parameter ID, so each tap has its own valid range.
            ScopeParameterID id = Data[Channel].EqualizerTap.ToParameterID(tapIndex);
            return UpdateValue(value, Data[Channel].EqualizerTap[tapIndex], v => Data[Channel].EqualizerTap[tapIndex] = v,
                IsValidValue(id, value));
        }

        public ScopeError UpdateFiberEmulationFilterEnable(bool value)
        {
            return UpdateValue(value, Data[Channel].FiberEmulationFilterEnable, v => Data[Channel].FiberEmulationFilterEnable = v);
        }

        public ScopeError UpdateFiberEmulationFilterRate(double value)
        {
            return UpdateValue(value, Data[Channel].FiberEmulationFilterRate, v => Data[Channel].FiberEmulationFilterRate = v,
                IsValidValue(ScopeParameterID.FiberEmulationFilterRate, value));
        }

        public ScopeError UpdateCTLEEnabled(bool value)
        {
            return UpdateValue(value, Data[Channel].CTLEEnabled, v => Data[Channel].CTLEEnabled = v);
        }

        public ScopeError UpdateDeEmbeddingEnabled(bool value)
        {
            return UpdateValue(value, Data[Channel].DeEmbeddingEnabled, v => Data[Channel].DeEmbeddingEnabled = v);
        }

        public ScopeError UpdateNoiseCoefficient(double value)
        {
            return UpdateValue(value, Data[Channel].NoiseCoefficient, v => Data[Channel].NoiseCoefficient = v,
                IsValidValue(ScopeParameterID.NoiseCoefficient, value));
        }

        public ScopeError UpdateNoiseCoefficientMode(Scope.NoiseCoefficientMode value)
        {
            return UpdateValue(value, Data[Channel].NoiseCoefficientMode, v => Data[Channel].NoiseCoefficientMode = v,
                IsEnabledValue(ScopeParameterID.NoiseCoefficientMode, (int)value));
        }
        #endregion

        #region 補正
        public ScopeError UpdateExtinctionRatioCorrectionEnabled(bool value)
        {
            return UpdateValue(value, Data[Channel].ExtinctionRatioCorrectionEnabled, v => Data[Channel].ExtinctionRatioCorrectionEnabled = v);
        }

        public ScopeError UpdateExtinctionRatioCorrection(double value)
        {
            return UpdateValue(value, Data[Channel].ExtinctionRatioCorrection, v => Data[Channel].ExtinctionRatioCorrection = v,
                IsValidValue(ScopeParameterID.ExtinctionRatioCorrection, value));
        }

        public ScopeError UpdateLinearityCorrectionEnabled(bool value)
        {
            return UpdateValue(value, Data[Channel].UNUSE_LinearityOffsetCorrectionEnabled, v => Data[Channel].UNUSE_LinearityOffsetCorrectionEnabled = v);
        }

        public ScopeError UpdateLiniarityCorrection(double value)
        {
            return UpdateValue(value, Data[Channel].UNUSE_LinearityOffsetCorrection, v => Data[Channel].UNUSE_LinearityOffsetCorrection = v,
                IsValidValue(ScopeParameterID.UNUSE_LinearityOffsetCorrection, value));
        }

        /// <summary>
        /// 今の波長の変換利得と受光感度をユーザー校正の値として波長補正ファイルへ書く
        /// </summary>
        public ScopeError WriteWavelengthOpticalCorrectionToFile(bool writeDate)
        {
            if (!Data[Channel].Exist)
            {
                return ScopeError.NotExists;
            }
            if (!Data[Channel].IsOptical)
            {
                return ScopeError.CanNotSet;
            }
            ChannelWavelengthCorrections corrections;
            // Without an existing file, a full table is built from the current gain and
            // responsivity of every channel and wavelength, so the saved file has every entry.
            if (System.IO.File.Exists(ScopeData.WavelengthCorrectionFilePath))
            {
                corrections = ChannelWavelengthCorrections.LoadValidatedObjcet(ScopeData.WavelengthCorrectionFilePath, Data.Firmware);
            }
            else
            {
                corrections = new ChannelWavelengthCorrections();
                foreach (Scope.Channel channel in Scope.ChannelArray)
                {
                    var datas = new WavelengthCorrectionDatas();
                    foreach (Scope.Wavelength wavelength in Scope.WavelengthArray)
                    {
                        datas.Add(wavelength, new WavelengthCorrectionData(Data[channel].GetConversionGain(wavelength), Data[channel].GetResponsivity(wavelength)));
                    }
                    corrections.Add(channel, datas);
                }
            }
            // Only the entry for this channel's current wavelength takes the present values; the
            // other entries are saved as loaded or built.
            corrections[Channel][Data[Channel].Wavelength].SetParameter(Data[Channel].ConversionGain, Data[Channel].Responsivity, writeDate);
            ScopeSerialization.SaveObjectToXml(ScopeData.WavelengthCorrectionFilePath, corrections);
            return ScopeError.None;
        }

        /// <summary>
        /// 変換利得と受光感度をボード(ROM)の値に戻す
        /// </summary>
        public ScopeError LoadOpticalCorrectionFromROM(AdjustmentDialogBase.CorrectionModelBase modelCorrection)
        {
            if (!Data[Channel].Exist)
            {
                return ScopeError.NotExists;
            }
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                // The factor values are reloaded inside the measurement lock, like other setting
                // writes.
                Data[Channel].UpdateFactorValuesWavelength();
            });
            return ScopeError.None;
        }

        /// <summary>
        /// 今のノイズ係数をノイズ係数ファイルへ書く
        /// </summary>
        public ScopeError SaveNoiseCoefficientToFile(bool writeDate)
        {
            if (!Data[Channel].Exist)
            {
                return ScopeError.NotExists;
            }
            // The file is loaded and validated against this channel's data; then one entry is
            // replaced and the whole set is saved.
            NoiseCoefficients noises = NoiseCoefficients.LoadValidatedObjcet(ScopeData.NoiseCoefficientFilePath, Data[Channel]);
            noises[Channel].SetParameter(Data[Channel].NoiseCoefficient, writeDate);
            ScopeSerialization.SaveObjectToXml(ScopeData.NoiseCoefficientFilePath, noises);
            // The channel's correction data is set to the saved entry, so memory and file match.
            Data[Channel].NoiseCoefficientCorrectionData = noises[Channel];
            return ScopeError.None;
        }

        /// <summary>
        /// ノイズ係数を既定値に戻す
        /// </summary>
        public ScopeError ResetNoiseCoefficient()
        {
            double value = Data[Channel].GetParameter(ScopeParameterID.NoiseCoefficient).GetDefaultValueDouble();
            // No validity flag is passed, so the default is accepted whenever the channel exists.
            ScopeError result = UpdateValue(value, Data[Channel].NoiseCoefficient, v => Data[Channel].NoiseCoefficient = v);
            if (result == ScopeError.None)
            {
                // The correction data is replaced only when the coefficient actually changed.
                Data[Channel].NoiseCoefficientCorrectionData = new NoiseCoefficientData(value);
            }
            return result;
        }
        #endregion

        #region 表示
        /// <summary>
        /// チャンネルの表示色を更新する
        /// </summary>
        public ScopeError UpdateChannelColor(Scope.ColorID color, Scope.ReferenceEqualizer waveformType)
        {
            // Numeric values that are not defined in ColorID are rejected before any comparison.
            if (!Enum.IsDefined(typeof(Scope.ColorID), color))
            {
                return ScopeError.ArgumentOutOfRange;
            }
            // The comparison uses CurrentWaveformColor, but only the calculator for waveformType
            // receives the new base color.
            if (color == CurrentWaveformColor.ColorID)
            {
                return ScopeError.NoChange;
            }
            CurrentWaveformColor.ColorID = color;
            ColorCalculater[waveformType].BaseColor = CurrentWaveformColor.GetBaseColor();
            return ScopeError.None;
        }

        /// <summary>ヒストグラムの結果を表示しているか</summary>
        public bool IsHistogramSelected
        {
            get { return Data.HistogramDisplayResult && Data.InnerHistogramChannel == Channel; }
        }

        /// <summary>アイが崩れている(Questionable Eye)警告がどちらかの波形にあるか</summary>
        public bool HasAnySourceQuestionableWarning
        {
            get
            {
                // The equalized result counts only when an equalizer is measured on this channel.
                return Result[Channel][Scope.ReferenceEqualizer.Off].IsQuestionableEye ||
                       (Data.IsMeasureAnyEqualizer(Channel) && Result[Channel][Scope.ReferenceEqualizer.On].IsQuestionableEye);
            }
        }

        /// <summary>Questionable Eye 警告の表示文字列 (警告がなければ空)</summary>
        public string QuestionableEyeText
        {
            // Empty when the warning setting is off, even if a result is questionable.
            get { return (Data.ValidQuestionableEyeWarning && HasAnySourceQuestionableWarning) ? "Questionable Eye" : string.Empty; }
        }
        #endregion

        #region マスク
        /// <summary>
        /// マスクマージンを更新する (-100～100%)
        /// </summary>
        public ScopeError UpdateMaskMargin(double value)
        {
            // The range check is inclusive at −100 and 100 percent.
            ScopeError result = UpdateValue(value, Data[Channel].MaskMargin, v => Data[Channel].MaskMargin = v, -100 <= value && value <= 100);
            if (result == ScopeError.None)
            {
                // A successful change only flags the mask; the polygons are rebuilt on the next
                // CreateMaskPoints(false).
                SetMaskPositionUpdateRequest();
            }
            return result;
        }

        /// <summary>
        /// マスク位置の更新を要求する (次の描画でマスクを作り直す)
        /// </summary>
        public void SetMaskPositionUpdateRequest()
        {
            Result[Channel].MaskPositionUpdateRequested = true;
        }

        /// <summary>
        /// マスク位置を今のマージンで作り直す
        /// </summary>
        public void UpdateMaskPosition()
        {
            CreateMaskPoints(true);
        }

        /// <summary>
        /// マスクマージン探索で目標とする、マスクに掛かるサンプル数
        /// </summary>
        public long MaskTargetSample
        {
            get
            {
                if (Data.MaskMarginType == Scope.MarginType.HitRatio)
                {
                    // Rounded up, so any fraction needs one more sample: 2,500,000 samples at a
                    // ratio of 1e-6 gives 2.5, so the target is 3.
                    return (long)Math.Ceiling(Result[Channel].TotalSampleCount * Data.HitRatio);
                }
                return Data.HitCount;
            }
        }

        /// <summary>
        /// マスクを指定のマージン(%)で作り直す。マージンはチャンネルの設定になる。
        /// </summary>
        public void CreateMaskPoints(double margin)
        {
            // Unlike UpdateMaskMargin, this writes the margin directly and rebuilds immediately
            // instead of setting the request flag.
            Data[Channel].MaskMargin = margin;
            CreateMaskPoints(true);
        }

        /// <summary>
        /// マスクを今のマージンで作る (force でなければ更新要求のあるときだけ)
        /// </summary>
        /// <remarks>
        /// マスク定義(Data.EyeMask)の標準マスクと最大/最小マージンのマスクの間をマージンで補間し、
        /// X は測ったクロスから1UI(0～1)、Y は 0 レベル(0)～1 レベル(1)で画面の座標にする
        /// (UserDefined では位置合わせマーカーの X1～X1+ΔX と Y1-ΔY～Y1)。レベルがまだなければ作らない。
        /// </remarks>
        public void CreateMaskPoints(bool force)
        {
            if (!force && !Result[Channel].MaskPositionUpdateRequested)
            {
                return;
            }
            // The flag and the old polygons are cleared before any early return, so a mask that
            // cannot be built leaves nothing for FillMask to draw.
            Result[Channel].MaskPositionUpdateRequested = false;
            Result[Channel].MaskTestCalcs.MaskPositionClear();

            EyeMask eyeMask = Data.EyeMask;
            // A missing definition, or an index outside 0..NumMasks−1, leaves the mask empty.
            if (eyeMask == null || Data.MaskIndex < 0 || eyeMask.NumMasks <= Data.MaskIndex)
            {
                return;
            }
            var items = Result[Channel][DisplayEqualizerWaveform].Items;
            double oneLevel = items[Scope.MeasurementItemType.OneLevel].Current;
            double zeroLevel = items[Scope.MeasurementItemType.ZeroLevel].Current;
            // The eye starts at the measured crossing time, converted to UI and shifted by
            // BitOffset before ToPixelX.
            float eyeStart = ToPixelX(Data.BitOffset + Data.ConvertToUI(items[Scope.MeasurementItemType.CrossingTime].Current));
            // eyeWidth is pixels per UI: width 1000 and BitScale 2 give 500.
            float eyeWidth = (float)Scope.SamplingDataSize.Width / Data.BitScale;
            if (Data.MaskAlignmentType == Scope.MaskAlignmentType.UserDefined)
            {
                // UserDefined alignment replaces all four values from the markers: X runs from X1
                // over ΔX pixels, and the levels run from the Y1 amplitude down by ΔY.
                eyeStart = Data.MaskAlignmentMarkerX1Pixel;
                eyeWidth = Data.MaskAlignmentMarkerXDeltaPixel;
                oneLevel = MaskAlignmentMarkerY1;
                zeroLevel = MaskAlignmentMarkerY1 - MaskAlignmentMarkerYDelta;
            }
            // Levels not yet measured are NaN, and no mask is built from them.
            if (double.IsNaN(oneLevel) || double.IsNaN(zeroLevel))
            {
                return;
            }

            double margin = Data[Channel].MaskMargin / 100.0;
            EyeMask.MaskPoints standard = eyeMask.StandardMask(Data.MaskIndex);
            // A positive margin moves toward the max-margin mask and a negative one toward the
            // min-margin mask, both by |margin|.
            EyeMask.MaskPoints limit = margin >= 0 ? eyeMask.MaxMarginMask(Data.MaskIndex) : eyeMask.MinMarginMask(Data.MaskIndex);
            Func<PointF[], PointF[], Point[]> toPixel = (points, limitPoints) =>
            {
                var result = new Point[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    PointF p = points[i];
                    // Points beyond the limit shape's length keep their standard position.
                    if (i < limitPoints.Length)
                    {
                        // Linear blend: standard X 0.3, limit X 0.2 and margin 50% give 0.3 + 0.5
                        // × (0.2 − 0.3) = 0.25.
                        p = new PointF(p.X + (float)(Math.Abs(margin) * (limitPoints[i].X - p.X)), p.Y + (float)(Math.Abs(margin) * (limitPoints[i].Y - p.Y)));
                    }
                    // Mask X from 0 to 1 spans one eye width from eyeStart, and Y from 0 to 1
                    // spans the zero level to the one level. With eyeStart 100 and width 500, X
                    // 0.25 lands at pixel 225. Y 0.5 between levels 0 and 100 is amplitude 50
                    // before ToPixelY.
                    result[i] = new Point((int)Math.Round(eyeStart + p.X * eyeWidth), (int)Math.Round(ToPixelY(zeroLevel + p.Y * (oneLevel - zeroLevel))));
                }
                return result;
            };
            // Eye and overshoot regions both get polygons, the same regions DrawMaskArea fills.
            foreach (Scope.PAM4EyePosition eye in Scope.PAM4EyePositionArray)
            {
                Result[Channel].MaskTestCalcs[eye].MarginPoints = toPixel(standard[eye], limit[eye]);
            }
            foreach (Scope.OverShootPosition side in Scope.OverShootPositionArray)
            {
                Result[Channel].MaskTestCalcs[side].MarginPoints = toPixel(standard[side], limit[side]);
            }
        }
        #endregion
    }
}
