/*
 * Holds the scope's four channel models and the logic that prepares one channel's jitter and
 * eye-opening results and switches pattern search on or off. UpdateJitterMeasurementItemCheck
 * installs value-check, display-check and number-conversion delegates on the Off
 * reference-equalizer result items of a channel; those delegates read Data each time they run, not
 * when they are installed. UpdatePatternSearchEnableCheck reports whether a change is allowed
 * without touching any state, while UpdatePatternSearchEnabled applies it. The two flags that
 * AdvancedJitterMeasuring combines are written by UpdatePatternSearchEnabled and
 * AdvancedJitterCoherentEyeDisplay.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// ScopeModel class
    /// </summary>
    internal partial class ScopeModel
    {
        #region フィールド

        /// <summary>
        /// スコープチャネルモデルの一覧
        /// </summary>
        private List<ScopeChannelModel> channelModel;

        #endregion フィールド
        #region コンストラクタ

        /// <summary>
        /// ScopeModelクラスのコンストラクタ
        /// </summary>
        public ScopeModel()
        {
            // スコープチャネルモデルの取得
            channelModel = new List<ScopeChannelModel>();
            // Channels are added in A, B, C, D order, so the list always holds these four entries
            // at indexes 0 to 3.
            channelModel.Add(new ScopeChannelModel(Scope.Channel.A));
            channelModel.Add(new ScopeChannelModel(Scope.Channel.B));
            channelModel.Add(new ScopeChannelModel(Scope.Channel.C));
            channelModel.Add(new ScopeChannelModel(Scope.Channel.D));
        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// アドバンスドジッター測定中かをチェックします。	
        /// </summary>
        /// <returns>true：測定中/false：測定していない</returns>
        public bool AdvancedJitterMeasuring()
        {
            // Both flags must be set. Because UpdatePatternSearchEnabled always clears
            // JitterSaveBitmapEnable, this returns false right after that call until
            // AdvancedJitterCoherentEyeDisplay(true) runs.
            return (Data.PatternSearchEnable && Data.JitterSaveBitmapEnable);
        }

        /// <summary>
        /// ジッタ測定項目が表示可能かをチェックします。	
        /// </summary>
        public void UpdateJitterMeasurementItemCheck(Scope.Channel channel)
        {
            // Each item here gets checkFuncSeconds, which rejects only zero and NaN.
            Scope.MeasurementItemType[] itemsSeconds = {
                    Scope.MeasurementItemType.TJ,
                    Scope.MeasurementItemType.DJ,
                    Scope.MeasurementItemType.RJ,
                    Scope.MeasurementItemType.J2,
                    Scope.MeasurementItemType.J4,
                    Scope.MeasurementItemType.J9,
                    Scope.MeasurementItemType.psTJ,
                    Scope.MeasurementItemType.psDJdd,
                    Scope.MeasurementItemType.psRJdd,
                    Scope.MeasurementItemType.psJ2,
                    Scope.MeasurementItemType.psJ4,
                    Scope.MeasurementItemType.psJ9,
                    Scope.MeasurementItemType.psDDPWS,
                    Scope.MeasurementItemType.psRJrms,
                    Scope.MeasurementItemType.psPJpp,
                    Scope.MeasurementItemType.psDDJpp,
                    Scope.MeasurementItemType.psDCD,
                    Scope.MeasurementItemType.psISIpp,
                    Scope.MeasurementItemType.psPJFrequency,

                    Scope.MeasurementItemType.TJ_01, 
                    Scope.MeasurementItemType.TJ_02,
                    Scope.MeasurementItemType.TJ_03,
                    Scope.MeasurementItemType.TJ_04,
                    Scope.MeasurementItemType.TJ_05,
                    Scope.MeasurementItemType.TJ_06,
                    Scope.MeasurementItemType.TJ_07,
                    Scope.MeasurementItemType.TJ_08,
                    Scope.MeasurementItemType.TJ_09,
                    Scope.MeasurementItemType.TJ_10,
                    Scope.MeasurementItemType.TJ_11,
                    Scope.MeasurementItemType.TJ_12,
                    Scope.MeasurementItemType.TJ_13,
                    Scope.MeasurementItemType.TJ_14,
                    Scope.MeasurementItemType.TJ_15,
                    Scope.MeasurementItemType.TJ_16,
                    Scope.MeasurementItemType.TJ_17,
                    Scope.MeasurementItemType.TJ_18,

                    Scope.MeasurementItemType.psTJ_01, 
                    Scope.MeasurementItemType.psTJ_02,
                    Scope.MeasurementItemType.psTJ_03,
                    Scope.MeasurementItemType.psTJ_04,
                    Scope.MeasurementItemType.psTJ_05,
                    Scope.MeasurementItemType.psTJ_06,
                    Scope.MeasurementItemType.psTJ_07,
                    Scope.MeasurementItemType.psTJ_08,
                    Scope.MeasurementItemType.psTJ_09,
                    Scope.MeasurementItemType.psTJ_10,
                    Scope.MeasurementItemType.psTJ_11,
                    Scope.MeasurementItemType.psTJ_12,
                    Scope.MeasurementItemType.psTJ_13,
                    Scope.MeasurementItemType.psTJ_14,
                    Scope.MeasurementItemType.psTJ_15,
                    Scope.MeasurementItemType.psTJ_16,
                    Scope.MeasurementItemType.psTJ_17,
                    Scope.MeasurementItemType.psTJ_18,
            };
            // Each item here gets checkFuncUnitInterval, the stricter check that also rejects
            // exactly 1000.
            Scope.MeasurementItemType[] itemsUnitInterval = {
                    Scope.MeasurementItemType.EyeOpening,
                    Scope.MeasurementItemType.EyeOpening_01, 
                    Scope.MeasurementItemType.EyeOpening_02,
                    Scope.MeasurementItemType.EyeOpening_03,
                    Scope.MeasurementItemType.EyeOpening_04,
                    Scope.MeasurementItemType.EyeOpening_05,
                    Scope.MeasurementItemType.EyeOpening_06,
                    Scope.MeasurementItemType.EyeOpening_07,
                    Scope.MeasurementItemType.EyeOpening_08,
                    Scope.MeasurementItemType.EyeOpening_09,
                    Scope.MeasurementItemType.EyeOpening_10,
                    Scope.MeasurementItemType.EyeOpening_11,
                    Scope.MeasurementItemType.EyeOpening_12,
                    Scope.MeasurementItemType.EyeOpening_13,
                    Scope.MeasurementItemType.EyeOpening_14,
                    Scope.MeasurementItemType.EyeOpening_15,
                    Scope.MeasurementItemType.EyeOpening_16,
                    Scope.MeasurementItemType.EyeOpening_17,
                    Scope.MeasurementItemType.EyeOpening_18,

                    Scope.MeasurementItemType.psEyeOpening, 
                    Scope.MeasurementItemType.psEyeOpening_01, 
                    Scope.MeasurementItemType.psEyeOpening_02,
                    Scope.MeasurementItemType.psEyeOpening_03,
                    Scope.MeasurementItemType.psEyeOpening_04,
                    Scope.MeasurementItemType.psEyeOpening_05,
                    Scope.MeasurementItemType.psEyeOpening_06,
                    Scope.MeasurementItemType.psEyeOpening_07,
                    Scope.MeasurementItemType.psEyeOpening_08,
                    Scope.MeasurementItemType.psEyeOpening_09,
                    Scope.MeasurementItemType.psEyeOpening_10,
                    Scope.MeasurementItemType.psEyeOpening_11,
                    Scope.MeasurementItemType.psEyeOpening_12,
                    Scope.MeasurementItemType.psEyeOpening_13,
                    Scope.MeasurementItemType.psEyeOpening_14,
                    Scope.MeasurementItemType.psEyeOpening_15,
                    Scope.MeasurementItemType.psEyeOpening_16,
                    Scope.MeasurementItemType.psEyeOpening_17,
                    Scope.MeasurementItemType.psEyeOpening_18,
            };

            // Only the base TJ to J9, EyeOpening and ps items get the unit conversion. The
            // numbered _01 to _18 variants and psPJFrequency get a value check but no conversion.
            Scope.MeasurementItemType[] convertItems = {
                    Scope.MeasurementItemType.TJ,
                    Scope.MeasurementItemType.DJ,
                    Scope.MeasurementItemType.RJ,
                    Scope.MeasurementItemType.J2,
                    Scope.MeasurementItemType.J4,
                    Scope.MeasurementItemType.J9,
                    Scope.MeasurementItemType.EyeOpening,
                    Scope.MeasurementItemType.psTJ,
                    Scope.MeasurementItemType.psDJdd,
                    Scope.MeasurementItemType.psRJdd,
                    Scope.MeasurementItemType.psJ2,
                    Scope.MeasurementItemType.psJ4,
                    Scope.MeasurementItemType.psJ9,
                    Scope.MeasurementItemType.psEyeOpening,
                    Scope.MeasurementItemType.psDDPWS,
                    Scope.MeasurementItemType.psRJrms,
                    Scope.MeasurementItemType.psPJpp,
                    Scope.MeasurementItemType.psDDJpp,
                    Scope.MeasurementItemType.psDCD,
                    Scope.MeasurementItemType.psISIpp,
            };

            // Returns true for any non-zero number that is not NaN, including infinities. For
            // example, 0 gives false and -3.2 gives true.
            Func<double, bool> checkFuncSeconds = (double value) =>
            {
                // TJ～J9測定項目表示設定
                return ((value != 0d) && !double.IsNaN(value));
            };

            // Returns true only when the value is neither 0, nor exactly 1000, nor NaN. For
            // example, 1000 gives false and 999.5 gives true.
            Func<double, bool> checkFuncUnitInterval = (double value) =>
            {
                // TJ～J9測定項目表示設定
                return ((value != 1000d) && (value != 0d) && !double.IsNaN(value));
            };

            // Only the ReferenceEqualizer.Off entry of the given channel is changed. Each
            // assignment replaces any check set before, so calling this method again gives the
            // same result.
            foreach (var item in itemsSeconds)
            {
                // TJ～J9測定項目表示設定のチェック
                Result[channel][Scope.ReferenceEqualizer.Off].Items[item].ValueCheckFunc = checkFuncSeconds;
            }
            foreach (var item in itemsUnitInterval)
            {
                // TJ～J9測定項目表示設定のチェック
                Result[channel][Scope.ReferenceEqualizer.Off].Items[item].ValueCheckFunc = checkFuncUnitInterval;
            }

            //===========================================================
            // ジッタ解析を行ったかをチェック
            //===========================================================
            Func<bool> displayCheck = () => { return Data.psStoppedMeasurementInfo == Scope.StoppedInfo.Normal; };
            // The lambda reads Data.psStoppedMeasurementInfo each time it is invoked. The
            // pattern-search items are therefore shown only while that value is currently Normal,
            // whatever it was when this loop ran.
            foreach (var item in Scope.JitterPatternSearchItems)
            {
                // パターンサーチ測定項目表示設定のチェック
                Result[channel][Scope.ReferenceEqualizer.Off].Items[item].DisplayCheckFunc = displayCheck;
            }

            // Data.TimeUnit is read on every call, so switching the time unit later changes the
            // conversion without installing the delegates again.
            Func<double, double> convertNumFunc = (double value) =>
            {
                // Only the Time unit scales the value. Every other unit passes it through.
                if (Data.TimeUnit == Scope.TimeUnit.Time)
                {
                    // The clock value is ClockFrequency times 10 times the multiplier. For
                    // example, 2.5 times 10 times 4 gives 100.
                    double clock_freq = Data.Firmware.ClockFrequency * 10d * Data.Firmware.ClockFrequencyMultiplier;  //試験信号動作クロックを取得
                    // With clock_freq at 100, UI is 1e+09 divided by 100, which is 1e+07.
                    double UI = 1e+09 / clock_freq;
                    // The incoming value is multiplied by UI. Continuing the example, 0.5 becomes
                    // 5e+06.
                    return value * UI;
                }
                // For non-Time units the value is returned unchanged.
                return value;
            };

            foreach (var item in convertItems)
            {
                // All convertible items on this channel's Off entry share the same delegate
                // instance.
                Result[channel][Scope.ReferenceEqualizer.Off].Items[item].ConvertNumFunc = convertNumFunc;
            }
        }

        /// <summary>
        /// パターンサーチが有効かを更新します。
        /// </summary>
        public void UpdatePatternSearchEnabled(bool enabled)
        {
            // While Data.Initializing is true, the reset of channel selection, test pattern,
            // locks, measurements, markers and popups is skipped, and so is the deletion of
            // measurement items. The sample count, the pattern-search flag and the bitmap flag are
            // still written below.
            if (!Data.Initializing)
            {
                // Enabling first selects all channels and sets a Variable test pattern. It then
                // turns off pattern locks, sets the measurement on/off state by amplitude-time
                // display, and clears markers and the Twiddle popup. Next it refreshes the display
                // information and turns off scale/offset tracking. After this branch, measurement
                // items are deleted whether enabling or disabling.
                if (enabled)
                {
                    // 全チャネル選択
                    UpdateAllSelect(true);
                    // Test Pattern 設定
                    Data.TestPattern = Scope.TestPattern.Variable;
                    // ファースト・ロックを「OFF」に設定する
                    UpdatePatternLockConditions(false, false);
                    // 振幅時間軸表示が有効の場合は全測定項目(振幅時間軸)
                    if (Data.AmplitudeTimeDisplayResult)
                        UpdateAllMeasurementOnOff(Scope.MeasurementType.AmplitudeTime);
                    // 振幅時間軸表示が無効の場合は全測定項目(無し)
                    else
                        UpdateAllMeasurementOnOff(Scope.MeasurementType.None);
                    // Marker Measurement OFF
                    UpdateAllMarkerEnabled(false);
                    // Twiddleポップアップの選択を解除(クリア)
                    UpdateTwiddlePopupSelect(Scope.TwiddleParameters.None);

                    // 表示情報更新
                    UpdateDisplayInformation(true);

                    // Tracking OFF
                    Data.ScaleOffsetTrackingEnabled = false;
                }
                // 全測定項目削除
                UpdateAllDeleteMeasureItems();
            }
            // This runs even during initialization, so enabling always forces the sample count.
            if (enabled)
            {
                // Disabling leaves NumberOfSamples at whatever value it currently has.
                Data.NumberOfSamples = 2048;
            }
            // パターンサーチActiveフラグ更新
            Data.PatternSearchEnable = enabled;
            // EnableJSBが変化した可能性があるので内部を更新する
            AdvancedJitterCoherentEyeDisplay(false);
        }

        /// <summary>
        /// パターンサーチ Enable の設定可否を確認し、エラー種別として返す
        /// </summary>
        public ScopeError UpdatePatternSearchEnableCheck(bool enabled)
        {
            // The PAM4 conflict is tested before the no-change test. So enabling while already
            // enabled still returns SettingConflict if any entry in Data has a PAM4 signal type.
            if (enabled)
            {
                // Enable が PAM4 と同時に設定される場合エラー
                if (Data.Any(data => data.SignalType.IsPAM4()))
                {
                    // Disabling never reaches this check, so turning pattern search off cannot
                    // report a conflict.
                    return ScopeError.SettingConflict;
                }
            }
            // Compared against the stored Data.PatternSearchEnable, so a request equal to the
            // current state returns NoChange.
            if (enabled == Data.PatternSearchEnable)
            {
                // 変化なし
                return ScopeError.NoChange;
            }

            // None means the caller may go on to UpdatePatternSearchEnabled. This method itself
            // changes no state.
            return ScopeError.None;
        }

        #endregion メソッド
        #region メソッド[アドバンスド ジッター]

        /// <summary>
        /// NRZ-AmplitudeTimeタブの測定項目
        /// </summary>
        public readonly Scope.MeasurementItemType[] NRZAmplitudeTimeItems =
            Scope.NRZAmplitudeItemsForMeasure.Concat(Scope.NRZTimeItems).ToArray();

        /// <summary>
        /// アドバンスドジッター時においてビットマップ保持有効状況を更新
        /// </summary>
        public void AdvancedJitterCoherentEyeDisplay(bool enable)
        {
            // Both branches amount to assigning the argument to Data.JitterSaveBitmapEnable, which
            // AdvancedJitterMeasuring reads together with PatternSearchEnable.
            if (enable)
                Data.JitterSaveBitmapEnable = true;
            else
                Data.JitterSaveBitmapEnable = false;
        }
        #endregion メソッド[アドバンスド ジッター]
    }
}
