/*
 * Validates and applies the TDECQ and equalizer settings and stores equalizer taps produced by a
 * background calculation. It sends one update to a single channel or to a set of channels, builds
 * screen-capture images by cropping, color-remapping and compositing bitmaps, and layers the
 * eye-diagram result bitmaps for one channel or for all channels overlaid. Most setters follow the
 * same order: a measurement-mode guard, then a no-change check, then a range check, then
 * assignment. Reference and color waveform bitmaps are written by the Create methods and read by
 * the Write methods. Both sides take the same two lock objects on this.Result, so the rendering
 * code never sees a half-replaced bitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace ApplicationWaveForm
{
    internal partial class ScopeModel
    {

        //====================================================================================================
        // 更新関連
        //----------------------------------------------------------------------------------------------------
        public ScopeError UpdateTargetSERExponent(int value)
        {
            // The mode guard comes before the equality test, so when the active channel is not
            // measuring with the PAM4 equalizer, even an unchanged value returns CanNotSet rather
            // than NoChange. No range check is made on the exponent.
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel))
            {
                return ScopeError.CanNotSet;
            }

            if (value == this.Data.TargetSERExponent)
            {
                return ScopeError.NoChange;
            }

            this.Data.TargetSERExponent = value;

            // Storing an exponent also switches the target SER type to Variable, so the new
            // exponent is the one in effect. The type is written only when it differs.
            if (this.Data.TargetSER != Scope.TargetSERType.Variable)
            {
                this.Data.TargetSER = Scope.TargetSERType.Variable;
            }

            return ScopeError.None;
        }

        /// <summary>
        /// Same guard order as the SER exponent: CanNotSet outside PAM4 equalizer measurement, then
        /// NoChange for an equal flag, else the flag is stored and None returned.
        /// </summary>
        public ScopeError UpdateOptimizeThreshold(bool value)
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel))
            {
                return ScopeError.CanNotSet;
            }

            if (value == this.Data.OptimizeThresholdEnabled)
            {
                return ScopeError.NoChange;
            }
            this.Data.OptimizeThresholdEnabled = value;

            return ScopeError.None;
        }

        /// <summary>
        /// Same guard order as the threshold flag, applied to the histogram optimization flag.
        /// </summary>
        public ScopeError UpdateOptimizeTDECQHistogram(bool value)
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel))
            {
                return ScopeError.CanNotSet;
            }

            if (value == this.Data.OptimizeTDECQHistogramEnabled)
            {
                return ScopeError.NoChange;
            }
            this.Data.OptimizeTDECQHistogramEnabled = value;

            return ScopeError.None;
        }

        /// <summary>
        /// Failure is never returned to the caller: the method always returns None and records the
        /// calculation state in TapCalculateReason. A null or empty sample list gives SymbolLost.
        /// Otherwise the pre-equalizer step runs first, and taps are only calculated when it
        /// succeeds. Any state other than Success or FailedSER resets the channel's taps.
        /// </summary>
        public ScopeError UpdateEqualizerTap(TDECQTapBackgroundChannelData data, List<double[]> equalizedDatas, IPhaseFactor eqPhaseFactor)
        {
            Scope.Channel channel = data.Channel;
            double[] calcTaps = null;
            Scope.TDECQResultState result;
            //イコライザ計算実処理は非同期のため、スレッドセーフの確認 ⇒ 対処済み
            if (equalizedDatas != null && equalizedDatas.Count > 0)
            {
                // Filled by the pre-equalizer step and consumed only by the tap calculation that
                // follows a successful result.
                PreEqualizerResult preEqResult = null;
                // When this does not return Success, its state is kept as the final result and no
                // tap calculation runs.
                result = CalculatePreEqualizerWithUpdateScale(data, equalizedDatas, eqPhaseFactor, out preEqResult);
                if (result == Scope.TDECQResultState.Success)
                {
                    // DecisionFeedback, Feedforward and LinearFFE share their branch with default,
                    // so every equalizer type except Linear, including unknown values, goes to the
                    // optimum-tap calculation.
                    switch (data.EqualizerType)
                    {
                        case Scope.EqualizerType.DecisionFeedback:
                        case Scope.EqualizerType.Feedforward:
                        case Scope.EqualizerType.LinearFFE:
                        default:
                            result = CalculateOptimumTaps(data, preEqResult, out calcTaps);
                            break;
                        case Scope.EqualizerType.Linear:
                            result = CalculateLinearEqualizerTaps(data, preEqResult, out calcTaps);
                            break;
                    }
                }
            }
            else
            {
                // Without equalized samples there is nothing to calculate. SymbolLost then takes
                // the reset branch under the lock below.
                result = Scope.TDECQResultState.SymbolLost;
            }

            // Only the write-back of shared channel state is locked; the calculation itself runs
            // outside the lock. The reason, the tap values and the update event are therefore
            // published together to any code that takes the same lock object.
            lock (this.Data[channel].TDECQTapTaskUpdateParameterLock)
            {
                this.Data[channel].TapCalculateReason = result;
                // FailedSER is treated like Success here: the taps are still written, so a result
                // that misses the SER target still shows its calculated taps.
                if (result != Scope.TDECQResultState.Success && result != Scope.TDECQResultState.FailedSER)
                {
                    this.Data[channel].InitializeEqualizerTap();
                    return ScopeError.None;
                }

                // A non-negative TapSetOne replaces the calculated values with a single 1.0,
                // counted from the last tap. For example, with 5 taps and TapSetOne 0, index 4
                // (Tap5) becomes 1 and Tap1–Tap4 become 0. With TapSetOne 1, Tap4 becomes 1.
                if (CalculateTapTDECQ.TapSetOne >= 0)
                {
                    for (var tap = 0; tap < calcTaps.Length; tap++)
                    {
                        // Float literals are widened to double, and 1.0 and 0.0 are exact either
                        // way.
                        double value = (tap == (calcTaps.Length - 1 - CalculateTapTDECQ.TapSetOne)) ? 1.0F : 0.0F;
                        // Maps array index 0–20 to Tap1–Tap21. An index above 20 has no case and
                        // is dropped. Taps beyond calcTaps.Length are not touched and keep their
                        // earlier values.
                        switch (tap)
                        {
                            case 0:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap1] = value;
                                break;
                            case 1:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap2] = value;
                                break;
                            case 2:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap3] = value;
                                break;
                            case 3:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap4] = value;
                                break;
                            case 4:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap5] = value;
                                break;
                            case 5:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap6] = value;
                                break;
                            case 6:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap7] = value;
                                break;
                            case 7:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap8] = value;
                                break;
                            case 8:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap9] = value;
                                break;
                            case 9:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap10] = value;
                                break;
                            case 10:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap11] = value;
                                break;
                            case 11:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap12] = value;
                                break;
                            case 12:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap13] = value;
                                break;
                            case 13:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap14] = value;
                                break;
                            case 14:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap15] = value;
                                break;
                            case 15:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap16] = value;
                                break;
                            case 16:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap17] = value;
                                break;
                            case 17:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap18] = value;
                                break;
                            case 18:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap19] = value;
                                break;
                            case 19:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap20] = value;
                                break;
                            case 20:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap21] = value;
                                break;
                        }
                    }
                }
                else
                {
                    // Copies the calculated coefficients with the same index-to-tap mapping,
                    // including the 21-tap limit and the untouched trailing taps.
                    for (var tap = 0; tap < calcTaps.Length; tap++)
                    {
                        switch (tap)
                        {
                            case 0:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap1] = calcTaps[tap];
                                break;
                            case 1:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap2] = calcTaps[tap];
                                break;
                            case 2:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap3] = calcTaps[tap];
                                break;
                            case 3:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap4] = calcTaps[tap];
                                break;
                            case 4:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap5] = calcTaps[tap];
                                break;
                            case 5:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap6] = calcTaps[tap];
                                break;
                            case 6:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap7] = calcTaps[tap];
                                break;
                            case 7:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap8] = calcTaps[tap];
                                break;
                            case 8:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap9] = calcTaps[tap];
                                break;
                            case 9:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap10] = calcTaps[tap];
                                break;
                            case 10:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap11] = calcTaps[tap];
                                break;
                            case 11:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap12] = calcTaps[tap];
                                break;
                            case 12:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap13] = calcTaps[tap];
                                break;
                            case 13:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap14] = calcTaps[tap];
                                break;
                            case 14:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap15] = calcTaps[tap];
                                break;
                            case 15:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap16] = calcTaps[tap];
                                break;
                            case 16:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap17] = calcTaps[tap];
                                break;
                            case 17:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap18] = calcTaps[tap];
                                break;
                            case 18:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap19] = calcTaps[tap];
                                break;
                            case 19:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap20] = calcTaps[tap];
                                break;
                            case 20:
                                this.Data[channel].EqualizerTap[Scope.TapIndex.Tap21] = calcTaps[tap];
                                break;
                        }
                    }

                }

                //計算が終わったのでスケールを更新する
                this.Data[channel].Event_UpdateEqualizer();
            }

            // Reached on both the written-taps path and the early reset path.
            return ScopeError.None;
        }

        /// <summary>
        /// Unlike the other setters, this has no guard and no no-change check; it stores the flag
        /// and reports None every time.
        /// </summary>
        public ScopeError UpdateAllSelect(bool enabled)
        {
            this.Data.AllSelect = enabled;
            return ScopeError.None;
        }

        /// <summary>
        /// Runs updateMethod on exactly one channel chosen from the channel type. ALL and ACTIVE
        /// both resolve to the active channel, and CHA–CHD map to A–D. NOUSE, USERDEFINED and any
        /// other value return NotExists without calling updateMethod.
        /// </summary>
        public ScopeError UpdateIndependent<T>(Func<Scope.Channel, T, ScopeError> updateMethod, T arguments, Scope.ChannelType type)
        {
            ScopeError ret;
            switch (type)
            {
                //LSI手前で元信号の伝送とクロックが分離できるため、Arguments.SingleChannel=falseの場合はCHABCDの一括指定として扱うため、こちらに来ることはない
                case Scope.ChannelType.ALL: //Arguments.SingleChannel = falseの場合は此方
                //アクティブなペインを見るのか、選択のアクティブを見るのか、使用状態から各チャネルにアサインして欲しいのか、disp側がさばいてルータ側に来る
                case Scope.ChannelType.ACTIVE: //Arguments.SingleChannel = true
                    ret = updateMethod(Active.Channel, arguments);
                    break;
                case Scope.ChannelType.CHA:
                    ret = updateMethod(Scope.Channel.A, arguments);
                    break;
                case Scope.ChannelType.CHB:
                    ret = updateMethod(Scope.Channel.B, arguments);
                    break;
                case Scope.ChannelType.CHC:
                    ret = updateMethod(Scope.Channel.C, arguments);
                    break;
                case Scope.ChannelType.CHD:
                    ret = updateMethod(Scope.Channel.D, arguments);
                    break;
                //以下のタイプは扱わない
                case Scope.ChannelType.NOUSE:
                // These types are rejected without invoking updateMethod, so nothing changes.
                case Scope.ChannelType.USERDEFINED:
                default:
                    ret = ScopeError.NotExists;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Calls updateMethod once for each channel that GetChannels gives for the type, in list
        /// order. Every ScopeError is added to the ExecutionResult and a failure does not stop the
        /// loop. An empty channel set yields an empty result.
        /// </summary>
        public ExecutionResult UpdateAll<T>(Func<Scope.Channel, T, ScopeError> updateMethod, T arguments, Scope.ChannelType type)
        {
            ExecutionResult ret = new ExecutionResult();
            foreach (var c in GetChannels(type).ToChannelList())
            {
                ret.Add(updateMethod(c, arguments));
            }
            return ret;
        }

        /// <summary>
        /// Two-argument form of the loop above. Both arguments are passed unchanged to every
        /// channel, and each outcome is collected.
        /// </summary>
        public ExecutionResult UpdateAll<T1, T2>(Func<Scope.Channel, T1, T2, ScopeError> updateMethod, T1 argument1, T2 argument2, Scope.ChannelType type)
        {
            ExecutionResult ret = new ExecutionResult();
            foreach (var c in GetChannels(type).ToChannelList())
            {
                ret.Add(updateMethod(c, argument1, argument2));
            }
            return ret;
        }

        /// <summary>
        /// There is no measurement-mode guard here. Equality is tested before the range, so a value
        /// equal to the current one returns NoChange even if it would fail validation.
        /// </summary>
        public ScopeError UpdatePeakPowerHitRatio(double value)
        {
            if (value == this.Data.PeakPowerHitRatio)
            {
                return ScopeError.NoChange;
            }

            if (!this.Data.GetParameter(ScopeParameterID.PeakPowerHitRatio).IsValidValue(value))
            {
                return ScopeError.ArgumentOutOfRange;
            }
            this.Data.PeakPowerHitRatio = value;

            return ScopeError.None;
        }

        /// <summary>
        /// Guard, then no-change, then the limits held by the AdjustmentLimit parameter definition.
        /// Only a value that passes all three is stored.
        /// </summary>
        public ScopeError UpdateAdjustmentLimit(double value)
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel))
            {
                return ScopeError.CanNotSet;
            }

            if (value == this.Data.AdjustmentLimit)
            {
                return ScopeError.NoChange;
            }

            if (!this.Data.GetParameter(ScopeParameterID.AdjustmentLimit).IsValidValue(value))
            {
                return ScopeError.ArgumentOutOfRange;
            }

            this.Data.AdjustmentLimit = value;

            return ScopeError.None;
        }

        /// <summary>
        /// Same three-step check as the adjustment limit, using the HistogramSpacing parameter's
        /// limits.
        /// </summary>
        public ScopeError UpdateHistogramSpacing(double value)
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel))
            {
                return ScopeError.CanNotSet;
            }

            if (value == this.Data.HistogramSpacing)
            {
                return ScopeError.NoChange;
            }

            if (!this.Data.GetParameter(ScopeParameterID.HistogramSpacing).IsValidValue(value))
            {
                return ScopeError.ArgumentOutOfRange;
            }

            this.Data.HistogramSpacing = value;

            return ScopeError.None;
        }
        /// <summary>
        /// 現在選択状態のParameterかつ、値はint型のときのみ動作する品
        /// </summary>
        public ScopeError UpdateParameterInt(ScopeParameterID id, int value)
        {
            // The current int value comes from the parameter object itself, so the comparison and
            // the range check both use that parameter's own state and limits.
            int v = this.Data.GetParameter(id).GetValue();
            if (value == v)
            {
                return ScopeError.NoChange;
            }

            if (!this.Data.GetParameter(id).IsValidValue(value))
            {
                return ScopeError.ArgumentOutOfRange;
            }
            this.Data.GetParameter(id).SetValue(value);

            return ScopeError.None;
        }

        /// <summary>
        /// For every channel set to a digital filter, and only when fast coherent eye mode is off,
        /// the filter is reset to NoFilter and a bandwidth is applied. The bandwidth is the
        /// reserved value divided by 10^9. It is always looked up with channel D's fiber setting,
        /// whatever channel is being reset.
        /// </summary>
        private void InnerUpdateFilter()
        {
            foreach (var c in Scope.ChannelArray)
            {
                //開始・停止から分けることになったので、開始ボタン押下からは除外
                if (ScopeChannelData.IsDigitalFilter(this.Data[c].Filter) && !this.Data.IsFastCoherentEyeMode)
                {
                    this[c].UpdateFilter(Scope.Filter.NoFilter);
                    // With the 60 GHz scope option the bandwidth is the NoFilter reserved value.
                    // Otherwise it is the value reserved for the 400GbE 4-lane SMF filter.
                    if (ScopeOptionManager.Instance.Is60GHzScope)
                    {
                        this[c].UpdateBandwidth(ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.NoFilter, this.Data[Scope.Channel.D].Fiber) / 1000000000);
                    }
                    else
                    {
                        this[c].UpdateBandwidth(ScopeChannelData.GetFilterBandwidthReserved(Scope.Filter.Ethernet400GbE4SMF, this.Data[Scope.Channel.D].Fiber) / 1000000000);
                    }
                }
            }
        }


        /// <summary>
        /// Composes the capture returned to the caller, who owns it. Waveform-only mode returns
        /// early: in tile display it returns a clipped region of the main form, and in the jitter
        /// graph view it returns a clone of the graph background. Otherwise a fixed region is
        /// cropped, colors are optionally remapped in place, and the capture is assembled with the
        /// result image on the left, the crop to its right and the eye bitmap pasted at its
        /// on-screen position. When inversion is on, the eyeBitmap and resultCapture passed in are
        /// changed in place as well.
        /// </summary>
        public Bitmap CreateCaptureImage(Bitmap mainFormCapture, Bitmap resultCapture, Bitmap eyeBitmap, Point eyePoint, Scope.Channels eyeChannels)
        {
            bool isWaveformOnly = this.Data.WaveformOnly;
            bool isColorInverted = this.Data.WaveformColorInverted;
            bool isJitter = false;

            // Tile display never inverts colors. In the other displays, the graph picture box also
            // disables inversion and marks the capture as a jitter graph, which matters only for
            // waveform-only mode.
            if (this.Data.DisplayType == Scope.DisplayType.Tile)
            {
                isColorInverted = false;
            }
            else
            {
                if (this.Data.CurrentPictureBoxSelect == Scope.CurrentPictureBoxType.Graph)
                {
                    isColorInverted = false;
                    isJitter = true;
                }
            }

            //結果画像切り張り用の座標と張付画像
            Point location = new Point(7, 80);
            // Stays null when there is no main form capture or when waveform-only mode falls
            // through without cropping. The eye-only return further down depends on that.
            Bitmap crop_image = null;
            if (mainFormCapture != null)
            {
                //eyeパターン画像
                //Waveform image
                if (!isWaveformOnly)
                {
                    // The region is fixed at 669×610 pixels from (7,80), and converting to 24 bpp
                    // drops alpha before the remap and compose steps.
                    crop_image = mainFormCapture.Clone(new Rectangle(location, new Size(669, 610)), PixelFormat.Format24bppRgb);
                }
                else
                {
                    if (this.Data.DisplayType == Scope.DisplayType.Tile)
                    {
                        //TILE表示はクリップの範囲を想定して変更するのみ、colorInvertは実施しない
                        location = new Point(9, 82);
                        // Starts from the sampling area size at (9,82). In the 8-item result
                        // layout the size is scaled by the zoom-out factor, the height is reduced
                        // by one, and X is moved to center the smaller area plus 5. For example, a
                        // width of 600 scaled by 0.5 gives 300 and X = 9 + 150 + 5 = 164.
                        var size = new Size(Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height);

                        if (this.Data.ResultAreaSizeSelect == Scope.ResultAreaSizeType.Disp8)
                        {
                            size.Width = (int)((double)size.Width * Scope.PictBoxZoomValueZoomOut8Items);
                            size.Height = (int)((double)size.Height * Scope.PictBoxZoomValueZoomOut8Items) - 1;
                        
                            location.X = location.X + ((Scope.SamplingDataSize.Width - size.Width) / 2 + 5);
                        }
                        
                        // This path returns before any color remapping, so tile captures are never
                        // inverted, as the comment above states.
                        return mainFormCapture.Clone(new Rectangle(location, size), PixelFormat.Format24bppRgb);
                    }
                    else
                    {
                        if (isJitter)
                        {
                            // Returns a copy of the active jitter graph's background image. The
                            // main form capture and the eye bitmap are not used.
                            return (Bitmap)this.Data.JitterGraphManager.GetActiveFullGraph().GraphAreaView.BackgroundImage.Clone();
                        }
                    }
                }
            }

            // Both remap tables swap the light palette colors (yellow, light blue, light green,
            // pink) for darker ones (orange, blue, green, red). The waveform table also swaps pure
            // black and white, while the result table turns the two grays, 204 and 192, into
            // white.
            if (isColorInverted)
            {
                ColorMap[] colorMap_WF = {
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap()
                };
                colorMap_WF[0].OldColor = Color.FromArgb(0, 0, 0);
                colorMap_WF[0].NewColor = Color.FromArgb(255, 255, 255);
                colorMap_WF[1].OldColor = Color.FromArgb(255, 255, 255);
                colorMap_WF[1].NewColor = Color.FromArgb(0, 0, 0);
                colorMap_WF[2].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Yellow);
                colorMap_WF[2].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Orange);
                colorMap_WF[3].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.LightBlue);
                colorMap_WF[3].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Blue);
                colorMap_WF[4].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.LightGreen);
                colorMap_WF[4].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Green);
                colorMap_WF[5].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Pink);
                colorMap_WF[5].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Red);

                ColorMap[] colorMap_RS = {
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap(),
                    new ColorMap()
                };
                colorMap_RS[0].OldColor = Color.FromArgb(204, 204, 204);
                colorMap_RS[0].NewColor = Color.FromArgb(255, 255, 255);
                colorMap_RS[1].OldColor = Color.FromArgb(192, 192, 192);
                colorMap_RS[1].NewColor = Color.FromArgb(255, 255, 255);
                colorMap_RS[2].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Yellow);
                colorMap_RS[2].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Orange);
                colorMap_RS[3].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.LightBlue);
                colorMap_RS[3].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Blue);
                colorMap_RS[4].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.LightGreen);
                colorMap_RS[4].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Green);
                colorMap_RS[5].OldColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Pink);
                colorMap_RS[5].NewColor = this.Data.BERTWaveColorDefine.GetBaseColor(Scope.ColorID.Red);

                // One ImageAttributes is reused, and its remap table is replaced before each
                // image. Each bitmap is drawn onto itself, so the remap is applied in place, which
                // needs no extra copy but changes the caller's bitmaps.
                using (ImageAttributes imgAttr = new ImageAttributes())
                {
                    if (eyeBitmap != null)
                    {
                        imgAttr.SetRemapTable(colorMap_WF);

                        using (Graphics g = Graphics.FromImage(eyeBitmap))
                        {
                            g.DrawImage(eyeBitmap, new Rectangle(0, 0, eyeBitmap.Width, eyeBitmap.Height), 0, 0, eyeBitmap.Width, eyeBitmap.Height, GraphicsUnit.Pixel, imgAttr);
                            // The warning text is drawn after the remap, so its colors are not
                            // remapped.
                            this.DrawWarningMessage(g, eyeChannels);
                        }
                    }
                    if (crop_image != null)
                    {
                        imgAttr.SetRemapTable(colorMap_RS);
                        using (Graphics g = Graphics.FromImage(crop_image))
                        {
                            g.DrawImage(crop_image, new Rectangle(0, 0, crop_image.Width, crop_image.Height), 0, 0, crop_image.Width, crop_image.Height, GraphicsUnit.Pixel, imgAttr);
                        }
                    }
                    if (resultCapture != null)//resultCaptureは反転をしないときはnullが入る
                    {
                        imgAttr.SetRemapTable(colorMap_RS);
                        using (Graphics g = Graphics.FromImage(resultCapture))
                        {
                            g.DrawImage(resultCapture, new Rectangle(0, 0, resultCapture.Width, resultCapture.Height), 0, 0, resultCapture.Width, resultCapture.Height, GraphicsUnit.Pixel, imgAttr);
                        }
                    }
                }
            }

            // Without a crop, the result is just a copy of the eye bitmap, which must then be
            // non-null.
            if (crop_image == null)
            {
                return eyeBitmap.Clone() as Bitmap;
            }

            // The result image sits to the left of the crop, and its width is added to the output.
            // The output height is the crop height, so a taller result image is clipped at the
            // bottom.
            int resultWidth = (resultCapture != null) ? resultCapture.Width : 0;

            //結果画像貼り付け用
            Bitmap bitmap = new Bitmap(crop_image.Width + resultWidth, crop_image.Height);

            // Later draws cover earlier ones: background, then the result image, then the crop,
            // then the eye bitmap on top.
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                if (resultCapture != null)
                {
                    //画像位置のズレかたが背景色に透けてしまうので背景色設定
                    using (var brush = new SolidBrush(this.Data.WaveformColorInverted ? Color.FromArgb(255, 255, 255) : Color.FromArgb(204, 204, 204)))
                    {
                        // The background is filled only when a result image is present. It uses
                        // white when inverted and gray 204 otherwise, matching what the RS table
                        // produces, so a shifted result image does not leave a visible seam.
                        g.FillRectangle(brush, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    }
                    // The result image is drawn two pixels down to line it up with the crop.
                    g.DrawImage(resultCapture, new Rectangle(0, 2, resultCapture.Width, resultCapture.Height), 0, 0, resultCapture.Width, resultCapture.Height, GraphicsUnit.Pixel);
                }

                if (crop_image != null)
                {
                    // The crop is placed immediately after the result image's width.
                    g.DrawImage(crop_image, new Rectangle(resultWidth, 0, crop_image.Width, crop_image.Height), 0, 0, crop_image.Width, crop_image.Height, GraphicsUnit.Pixel);
                }

                if (eyeBitmap != null)
                {
                    //アイパターン貼り付け
                    Point pt = eyePoint;
                    // eyePoint is in main-form coordinates. It is shifted right by the result
                    // width and moved back by the crop origin. For example, (50,100) with a result
                    // width of 200 and origin (7,80) gives (243,20). The pasted size is the eye
                    // bitmap scaled by the current picture box zoom.
                    pt.X += resultWidth;//結果画像分ずらし
                    pt.X -= location.X;//切り取り済みなので、切り取った分を戻す
                    pt.Y -= location.Y;
                    Size size = eyeBitmap.Size;
                    size.Width = (int)((double)size.Width * this.Data.PictBoxZoomValue);
                    size.Height = (int)((double)size.Height * this.Data.PictBoxZoomValue);
                    g.DrawImage(eyeBitmap, new Rectangle(pt, size), 0, 0, eyeBitmap.Width, eyeBitmap.Height, GraphicsUnit.Pixel);
                }
            }
            // Only the intermediate crop is disposed. The input bitmaps stay with the caller, and
            // the returned composite passes to the caller.
            crop_image.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Refits both Y marker parameters to the histogram channel's vertical scale. The range
        /// becomes [YTop − YRange − 0.5, YTop + 0.5], the step is set from pixels per division, and
        /// the unit is µW for optical channels and mV otherwise. Each current value is clamped into
        /// range. The method returns None if either marker was moved and NoChange if neither was.
        /// </summary>
        public ScopeError UpdateHistogramYMarkerParameters()
        {
            ScopeError result = ScopeError.NoChange;

            Scope.Channel ch = this.Data.InnerHistogramChannel;
            ScopeParameter param = this.Data.GetParameter(ScopeParameterID.HistogramMarkerY1);

            param.SetMinDouble(this[ch].YTop - this[ch].YRange - 0.5);
            param.SetMaxDouble(this[ch].YTop + 0.5);

            // Integer division of the vertical range by the sampling height gives units per pixel,
            // with a floor of 1. For example, YTop 100, YRange 400 and height 200 give a range of
            // −300.5 to 100.5 with increment 2, and a value of 150 is clamped to 100.5.
            int increment = (int)(this[ch].YRange / Scope.SamplingDataSize.Height);
            if (increment <= 0)
            {
                increment = 1;
            }
            param.Increment = increment;

            if (this.Data[ch].IsOptical)
            {
                param.Unit = AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_UW;
            }
            else
            {
                param.Unit = AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_MV;
            }

            double to = param.GetMaxDouble();
            double from = param.GetMinDouble();
            double val = param.GetValueDouble();

            // Only an out-of-range value is rewritten. A value already inside the new limits is
            // kept as it is.
            if (val > to)
            {
                param.SetValueDouble(to);
                result = ScopeError.None;
            }
            else if (val < from)
            {
                param.SetValueDouble(from);
                result = ScopeError.None;
            }


            // Same steps for the second marker. result keeps None if the first marker was already
            // clamped.
            param = this.Data.GetParameter(ScopeParameterID.HistogramMarkerY2);

            param.SetMinDouble(this[ch].YTop - this[ch].YRange - 0.5);
            param.SetMaxDouble(this[ch].YTop + 0.5);

            increment = (int)(this[ch].YRange / Scope.SamplingDataSize.Height);
            if (increment <= 0)
            {
                increment = 1;
            }
            param.Increment = increment;

            if (this.Data[ch].IsOptical)
            {
                param.Unit = AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_UW;
            }
            else
            {
                param.Unit = AppMngWrapper.ParamUnits.AE_PARAMUNIT_ID_MV;
            }

            to = param.GetMaxDouble();
            from = param.GetMinDouble();
            val = param.GetValueDouble();

            if (val > to)
            {
                param.SetValueDouble(to);
                result = ScopeError.None;
            }
            else if (val < from)
            {
                param.SetValueDouble(from);
                result = ScopeError.None;
            }

            return result;
        }

        /// <summary>
        /// Overlays source onto a destination the caller has already locked. Every source pixel
        /// whose 32-bit value is non-zero overwrites the destination, and zero pixels (fully
        /// transparent in premultiplied ARGB) leave it unchanged. A null argument or a size
        /// mismatch returns without drawing. The destination must use 4 bytes per pixel, since it
        /// is addressed the same way as the source.
        /// </summary>
        private unsafe void WriteBitmapToBitmap(BitmapData drawData, Bitmap sourceBitmap)
        {
            if (drawData == null || sourceBitmap == null)
            {
                return;
            }

            if (new Size(drawData.Width, drawData.Height) != sourceBitmap.Size)
            {
                return;
            }

            BitmapData readData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);

            try
            {
                // Each pixel is read at Scan0 + y × Stride + x × 4 in both buffers, so row padding
                // is handled through each bitmap's own Stride.
                for (int x = 0; x < drawData.Width; x++)
                {
                    for (int y = 0; y < drawData.Height; y++)
                    {
                        Int32 srcColor = *((Int32*)((byte*)readData.Scan0 + (y * readData.Stride) + (x * 4)));
                        if (srcColor != 0)
                        {
                            *((Int32*)((byte*)drawData.Scan0 + (y * drawData.Stride) + (x * 4))) = srcColor;
                        }
                    }
                }
            }
            finally
            {
                // The source is unlocked in finally, so a fault during the copy still releases it.
                sourceBitmap.UnlockBits(readData);
            }

        }

        /// <summary>
        /// For each reference channel, a new reference eye is drawn on a copy of the transparent
        /// template from the sampling data for the channel's displayed equalizer state. A channel
        /// without a result gets null, which clears its reference. The drawing happens outside the
        /// lock, and only the swap is locked.
        /// </summary>
        public void CreateReferenceEyeBitmap()
        {
            //測定の有効チャンネル
            foreach (var c in this.Data.ReferenceChannel.ToChannelList())
            {
                Bitmap bitmap = null;
                if (this.Result[c].Exists)
                {
                    bitmap = (Bitmap)this.Data.TransparentBitmap.Clone();
                    Scope.ReferenceEqualizer isEqualized = this[c].DisplayEqualizerWaveform;
                    this[c].WriteDBToBitmap(bitmap, this.Result[c][isEqualized].SamplingPixelData, ScopeChannelModel.WriteDBMode.Reference, isEqualized);
                }

                // The previous bitmap is disposed and replaced under the same lock the eye
                // renderers hold while drawing it, so they never draw a disposed image.
                lock (this.Result.ReferenceEyeBitmapLock)
                {
                    if (this.Result[c].ReferenceEyeBitmap != null)
                    {
                        this.Result[c].ReferenceEyeBitmap.Dispose();
                    }
                    this.Result[c].ReferenceEyeBitmap = bitmap;
                }
            }
        }

        /// <summary>
        /// Redraws the channel's existing color bitmaps in place rather than allocating new ones.
        /// The equalizer-off image is always written, and the equalizer-on image only when an
        /// equalizer is being measured. A channel that does not exist is skipped.
        /// </summary>
        public void CreateColorWaveFormBitmap(Scope.Channel channel)
        {
            if (!this.Data[channel].Exist)
            {
                return;
            }
            lock (this.Result.ColorWaveFormBitmapLock)
            {
                this[channel].WriteDBToBitmap(this.Result[channel].ColorWaveFormBitmap[Scope.ReferenceEqualizer.Off], this.Result[channel][Scope.ReferenceEqualizer.Off].SamplingPixelData, ScopeChannelModel.WriteDBMode.Normal, Scope.ReferenceEqualizer.Off);

                if (this.Data.IsMeasureAnyEqualizer(channel))
                {
                    this[channel].WriteDBToBitmap(this.Result[channel].ColorWaveFormBitmap[Scope.ReferenceEqualizer.On], this.Result[channel][Scope.ReferenceEqualizer.On].SamplingPixelData, ScopeChannelModel.WriteDBMode.Normal, Scope.ReferenceEqualizer.On);
                }
            }
        }

        /// <summary>
        /// Draws one channel's eye view in layers, with later layers covering earlier ones:
        /// template grid, ground, mask area, reference eye, live eye, mask failures, histogram,
        /// measurements, marker lines, warnings and mask marker lines. If the equalized view is
        /// asked for on a channel with no equalizer measurement, the bitmap shows only a notice
        /// after the mask area, and the remaining layers are skipped.
        /// </summary>
        private void WriteSingleResultEyeBitmap(Scope.Channel channel, Bitmap resultBitmap, Scope.ReferenceEqualizer equalized)
        {
            if (!this.Data[channel].Exist)
            {
                return;
            }

            using (Graphics g = Graphics.FromImage(resultBitmap))
            {
                //==============================================================================
                //Templateグリッドを表示
                g.DrawImageUnscaled(this.Data.TemplateGridBitmap, 0, 0);
                //==============================================================================
                //グランドを表示
                this.WriteGNDAreaToBitmap(channel, resultBitmap, equalized);

                //==============================================================================
                //測定領域
                this[channel].DrawMaskArea(g);

                //==============================================================================
                //過去波形の書き込み
                if (equalized == Scope.ReferenceEqualizer.On && !this.Data.IsMeasureAnyEqualizer(channel))
                {
                    // Returning here still disposes the Graphics through the using block.
                    ScopeDrawing.DrawStringBackgroundImage(resultBitmap, "Can't Equalizing");
                    return;
                }
                lock (this.Result.ReferenceEyeBitmapLock)
                {
                    if (this.Result[channel].ReferenceEyeBitmap != null)
                    {
                        g.DrawImageUnscaled(this.Result[channel].ReferenceEyeBitmap, 0, 0);
                    }
                }

                //==============================================================================
                //Eyeの書き込み
                lock (this.Result.ColorWaveFormBitmapLock)
                {
                    // The live eye is also drawn during advanced jitter measurement, even when the
                    // channel has no result yet.
                    if (this.Result[channel].Exists || this.AdvancedJitterMeasuring())
                    {
                        g.DrawImageUnscaled(this.Result[channel].ColorWaveFormBitmap[equalized], 0, 0);
                    }
                }
                this[channel].WriteMaskFailedPointToBitmap(resultBitmap);
                //[AW-T_3348]ADC1GAreaPlusModeでヒストグラム領域が表示されない
                //視覚的に、EyeとヒストグラムがSingleの時のみで実行させる
                //※そもそも、このルーチンがチャンネル毎でループを回っていて、Allの際にも呼ばれるために、このような制御が必要！
                if (this[channel].DisplayEqualizerWaveform == equalized)
                {
                    //==============================================================================
                    //ヒストグラム領域
                    this[channel].DrawHistogramArea(g);
                }

                //==============================================================================
                //測定結果表示
                this[channel].DrawMeasurementArea(g, equalized);

                //==============================================================================
                //目盛りの表示
                DrawMarkerLine(g);
                //警告書出し
                this.DrawWarningMessage(g, channel.ToChannels());
                //LMC
                this[channel].DrawMaskMarkerLine(g);
            }
        }

        /// <summary>
        /// Overlays all channels into one view. The other channels are drawn in reverse array order
        /// and the active channel last, so the active channel is on top. The mask area is filled
        /// after the other channels' eyes but before the active eye. Mask failures, histogram and
        /// mask markers come from the active channel only, while measurements are drawn for every
        /// channel.
        /// </summary>
        private void WriteOverlapResultEyeBitmap(Bitmap resultBitmap)
        {
            using (Graphics g = Graphics.FromImage(resultBitmap))
            {
                //==============================================================================
                //Templateグリッドを表示
                g.DrawImageUnscaled(this.Data.TemplateGridBitmap, 0, 0);
                //==============================================================================
                //グランドを表示
                this.WriteGNDAreaToBitmap(resultBitmap);
                //==============================================================================
                //過去波形の書き込み
                lock (this.Result.ReferenceEyeBitmapLock)
                {
                    // Reverse order puts lower-indexed channels above higher ones among the
                    // non-active channels.
                    foreach (var c in Scope.ChannelArray.Reverse())
                    {
                        if (c != this.Data.InnerActiveChannel && this.Result[c].ReferenceEyeBitmap != null)
                        {
                            g.DrawImageUnscaled(this.Result[c].ReferenceEyeBitmap, 0, 0);
                        }
                    }
                    // The active reference eye is drawn after the loop so it lies above the other
                    // references.
                    if (this.Result[this.Data.InnerActiveChannel].ReferenceEyeBitmap != null)
                    {
                        g.DrawImageUnscaled(this.Result[this.Data.InnerActiveChannel].ReferenceEyeBitmap, 0, 0);
                    }
                }

                //==============================================================================
                //Eyeの書き込み
                lock (this.Result.ColorWaveFormBitmapLock)
                {
                    foreach (var c in Scope.ChannelArray.Reverse())
                    {
                        if (c != this.Data.InnerActiveChannel && this.Result[c].Exists)
                        {
                            g.DrawImageUnscaled(this.Result[c].ColorWaveFormBitmap[this[c].DisplayEqualizerWaveform], 0, 0);
                        }
                    }
                    //測定領域（各CH描画が終わってから塗りつぶし）
                    this[this.Data.InnerActiveChannel].DrawMaskArea(g);

                    // The active channel's eye is drawn after the mask fill, so the mask area does
                    // not hide it.
                    if (this.Result[this.Data.InnerActiveChannel].Exists)
                    {
                        g.DrawImageUnscaled(this.Result[this.Data.InnerActiveChannel].ColorWaveFormBitmap[this[this.Data.InnerActiveChannel].DisplayEqualizerWaveform], 0, 0);
                    }
                }

                this[this.Data.InnerActiveChannel].WriteMaskFailedPointToBitmap(resultBitmap);

                //==============================================================================
                //ヒストグラム領域
                this[this.Data.InnerActiveChannel].DrawHistogramArea(g);

                //==============================================================================
                //測定結果表示
                foreach (var c in Scope.ChannelArray)
                {
                    // Each channel's measurements use that channel's own displayed equalizer
                    // state, not a shared one.
                    this[c].DrawMeasurementArea(g, this[c].DisplayEqualizerWaveform);
                }

                //==============================================================================
                //警告表示
                this.DrawWarningMessage(g, Scope.Channels.AllChannels);

                //==============================================================================
                //目盛りの表示
                DrawMarkerLine(g);
                //LMC
                this[this.Data.InnerActiveChannel].DrawMaskMarkerLine(g);
            }
        }
    }
}
