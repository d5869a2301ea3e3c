/*
 * Applies setting changes to the scope's shared state in Data: bit scale and offset, data and
 * clock rate tracking, internal and external CRU rates and monitors, histogram window bounds,
 * advanced jitter options and PAM4 options. Most setters return ScopeError.NoChange for an
 * unchanged value, and CanNotSet or NotExists when a mode or hardware check fails. Otherwise they
 * store the value in Data. Rate setters chain together: a CRU rate can call UpdateClockRate or
 * UpdateDataRate, which recompute the other rate and call RoundDelay to pull channel delays back
 * inside half of a span derived from BitScale and DataRate. Bit scale, bit offset and histogram
 * setters do their writes under Data.MeasurementLock.
 */
using System;

namespace ApplicationWaveForm
{
    internal partial class ScopeModel
    {
        #region 缩放下的匹配

        public ScopeError UpdateBitScale(ushort bitScale)
        {
            // The equality test runs before the lock is taken, so an unchanged scale takes no lock
            // and leaves channel delays alone.
            if (this.Data.BitScale == bitScale) return ScopeError.NoChange;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                this.Data.BitScale = bitScale;
                // RoundDelay runs inside the same lock as the store, because its clamping span
                // depends on the new BitScale.
                this.RoundDelay();
            });
            return ScopeError.None;
        }

        public ScopeError UpdateBitOffset(double bitOffset)
        {
            // This is an exact double comparison, so any tiny difference counts as a change.
            if (this.Data.FirmwareBitOffset == bitOffset) return ScopeError.NoChange;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                this.Data.FirmwareBitOffset = bitOffset;
            });
            return ScopeError.None;
        }

        /// <summary>
        /// Only the fractional part of the offset matters, and it is applied with its sign
        /// reversed. For example, 2.3 gives -0.3 and -2.3 gives +0.3. Each existing channel's delay
        /// is shifted by that amount in UI units, wrapped into [-0.5, 0.5], then converted back and
        /// applied with UpdateSkew. Always returns None.
        /// </summary>
        public ScopeError UpdateDelayFromBitOffset(double bitOffset)
        {
            // The C# % operator keeps the sign of the dividend, so a negative offset gives a
            // negative fraction here, which then becomes positive after the negation below.
            var baseOffset = bitOffset % 1;
            baseOffset *= -1;
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                // Channels marked as not existing are skipped, so their delay is never changed.
                if (this.Data[channel].Exist == false) continue;
                // NaN marks "not computed". If the delegate does not assign psDelay, UpdateSkew is
                // skipped for that channel.
                double psDelay = Double.NaN;
                ScopeUtility.ExecuteActionWithoutLock(this.Data[channel].AutoScaleTaskUpdateParameterLock, () =>
                {
                    var uiDelay = this.Data.ConvertToUI(this.Data[channel].Delay);
                    uiDelay += baseOffset;
                    // This wraps the delay by whole UIs. For example, -0.4 shifted by -0.3 gives
                    // -0.7, and adding 1 gives 0.3. Values exactly at ±0.5 are left as they are.
                    while (uiDelay < -0.5)
                    {
                        uiDelay += 1;
                    }
                    while (uiDelay > 0.5)
                    {
                        uiDelay -= 1;
                    }
                    psDelay = this.Data.ConvertToPS(uiDelay);
                });
                // UpdateSkew is called outside the delegate, after the per-channel parameter lock
                // section has finished.
                if (!Double.IsNaN(psDelay)) this[channel].UpdateSkew(psDelay);
            }
            return ScopeError.None;
        }

        #endregion

        #region Private Method - Update Channel

        /// <summary>
        /// Clamps each channel delay to ±skewPSBase/2, where skewPSBase = BitScale /
        /// (DataRate*1000) * 1e12. For example, BitScale 2 with DataRate 25000000 gives 80, so a
        /// delay of 45 is set to 40.0 and one of -50 is set to -40.0. Delays already inside the
        /// span are left untouched. Unlike UpdateDelayFromBitOffset, this loop does not check
        /// whether the channel exists.
        /// </summary>
        private void RoundDelay()
        {
            var skewPSBase = Convert.ToDouble(this.Data.BitScale) / (Convert.ToDouble(this.Data.DataRate) * 1000) * 1E+12;
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                if (this.Data[channel].Delay < -skewPSBase / 2)
                {
                    // Multiplying by 10, casting to long and dividing by 10.0 truncates the
                    // half-span toward zero at one decimal place. For example, a half-span of
                    // 41.666 becomes 41.6, so the clamped value never lands outside the span.
                    this[channel].UpdateSkew((long)(-skewPSBase * 10 / 2) / 10.0);
                }
                else if (this.Data[channel].Delay > skewPSBase / 2)
                {
                    this[channel].UpdateSkew((long)(skewPSBase * 10 / 2) / 10.0);
                }
            }
        }

        #endregion

        #region 주파수 추적 관련
        /// <summary>
        /// Sets the tracking mode and then decides which rate parameters the UI may edit. Off
        /// enables the divide-ratio controls, the recalculate option, and whichever of ClockRate or
        /// DataRate that option selects. PPG_UserDefined enables only the divide-ratio controls.
        /// CRU_2, and any other value, enables none of these. Both tracking modes force the
        /// recalculate option to ClockRate.
        /// </summary>
        public ScopeError UpdateDataClockRateTracking(Scope.DataClockRateTrackingMode value)
        {
            bool tracking = true;
            bool divideRatio = false;
            bool recalc = false;

            this.Data.DataClockRateTracking = value;
            ScopeParameter paramDivide = this.Data.GetParameter(ScopeParameterID.DivideRatio);

            switch (value)
            {
                case Scope.DataClockRateTrackingMode.Off:
                    tracking = false;
                    recalc = true;
                    divideRatio = true;
                    break;
                case Scope.DataClockRateTrackingMode.PPG_UserDefined:
                    divideRatio = true;
                    break;
                // The default label falls into the CRU_2 case, so an unknown mode keeps tracking =
                // true and the divide-ratio controls disabled.
                default:
                case Scope.DataClockRateTrackingMode.CRU_2:
                    break;
            }

            paramDivide.Enabled = divideRatio;
            this.Data.GetParameter(ScopeParameterID.DivideRatioAutoDetect).Enabled = divideRatio;

            // UpdateRecalculateOption runs before the RecalculateOption parameter is disabled on
            // the next line. Its own enable toggling therefore still follows the old enabled
            // state, but that toggling is overwritten by the else branch below.
            if (tracking) this.UpdateRecalculateOption(Scope.RecalculateOption.ClockRate);
            this.Data.GetParameter(ScopeParameterID.RecalculateOption).Enabled = !tracking;

            if (recalc)
            {
                // Exactly one of ClockRate and DataRate becomes editable: DataRate when the
                // recalculate option is DataRate, otherwise ClockRate.
                bool clkEnable = this.Data.RecalculateOption != Scope.RecalculateOption.DataRate ? true : false;
                bool dataEnable = this.Data.RecalculateOption == Scope.RecalculateOption.DataRate ? true : false;
                this.Data.GetParameter(ScopeParameterID.ClockRate).Enabled = clkEnable;
                this.Data.GetParameter(ScopeParameterID.DataRate).Enabled = dataEnable;
            }
            else
            {
                // In the tracking modes recalc is false, so both rate parameters are disabled
                // here.
                this.Data.GetParameter(ScopeParameterID.ClockRate).Enabled = recalc;
                this.Data.GetParameter(ScopeParameterID.DataRate).Enabled = recalc;
            }
            return ScopeError.None;
        }

        /// <summary>
        /// Always stores the option. The ClockRate and DataRate parameters are only flipped while
        /// the RecalculateOption parameter itself is enabled, and in that case exactly one of them
        /// becomes editable. Always returns None.
        /// </summary>
        public ScopeError UpdateRecalculateOption(Scope.RecalculateOption value)
        {
            this.Data.RecalculateOption = value;

            // 아래는 바인딩 상황이 true일때.
            if (this.Data.GetParameter(ScopeParameterID.RecalculateOption).Enabled)
            {
                if (value == Scope.RecalculateOption.DataRate)
                {
                    this.Data.GetParameter(ScopeParameterID.ClockRate).Enabled = false;
                    this.Data.GetParameter(ScopeParameterID.DataRate).Enabled = true;
                }
                else
                {
                    this.Data.GetParameter(ScopeParameterID.ClockRate).Enabled = true;
                    this.Data.GetParameter(ScopeParameterID.DataRate).Enabled = false;
                }
            }

            return ScopeError.None;
        }

        /// <summary>
        /// Returns NotExists when neither CRU is present and CanNotSet when the requested target's
        /// CRU is absent. Because &amp;&amp; binds tighter than ||, the condition below reads as
        /// two separate (absent &amp;&amp; requested) pairs.
        /// </summary>
        public ScopeError UpdateTrackingTargetCRU(Scope.TrackingTargetCRU value)
        {
            if (!this.Data.IsCRU53G() &&
                !this.Data.IsCRU26G()) return ScopeError.NotExists;

            if (!this.Data.IsCRU53G() && value == Scope.TrackingTargetCRU.CRU53G || !this.Data.IsCRU26G() && value == Scope.TrackingTargetCRU.CRU26G) return ScopeError.CanNotSet;
            if (value == this.Data.TrackingTargetCRU) return ScopeError.NoChange;

            this.Data.TrackingTargetCRU = value;

            return ScopeError.None;
        }

        /// <summary>
        /// Which rate is derived depends on the recalculate option. With DataRate, DataRate is
        /// recomputed from ConvertFrequencyToBitRate and delays are re-clamped. Otherwise ClockRate
        /// = DataRate / DivideRatio, so 25000000 with ratio 2 gives 12500000.
        /// </summary>
        public ScopeError UpdateDivideRatio(Int32 value)
        {
            if (value == this.Data.DivideRatio) return ScopeError.NoChange;

            this.Data.DivideRatio = value;
            if (this.Data.RecalculateOption == Scope.RecalculateOption.DataRate)
            {
                this.Data.DataRate = this.Data.ConvertFrequencyToBitRate;
                this.RoundDelay();
            }
            else
            {
                // The division is done in double, so a ratio of zero gives infinity instead of
                // throwing. RoundDelay is not needed in this branch because DataRate does not
                // change.
                this.Data.ClockRate = (Double)this.Data.DataRate / (Double)this.Data.DivideRatio;
            }

            return ScopeError.None;
        }

        /// <summary>
        /// forced skips the equality test, so ClockRate and the delay clamp are recomputed even
        /// when the rate is unchanged.
        /// </summary>
        public ScopeError UpdateDataRate(Int64 value, bool forced = false)
        {
            if (!forced && value == this.Data.DataRate) return ScopeError.NoChange;

            this.Data.DataRate = value;
            // ClockRate is kept consistent with the new rate. For example, DataRate 26562500 with
            // ratio 2 gives 13281250.
            this.Data.ClockRate = (Double)this.Data.DataRate / (Double)this.Data.DivideRatio;
            this.RoundDelay();
            return ScopeError.None;
        }

        /// <summary>
        /// The reverse path of UpdateDataRate: ClockRate is stored first, then DataRate is read
        /// from ConvertFrequencyToBitRate, and delays are re-clamped for the new DataRate.
        /// </summary>
        public ScopeError UpdateClockRate(Double value)
        {
            if (value == this.Data.ClockRate) return ScopeError.NoChange;

            this.Data.ClockRate = value;
            this.Data.DataRate = this.Data.ConvertFrequencyToBitRate;
            this.RoundDelay();
            return ScopeError.None;
        }

        public Double CalculateMaxLimitClockRate()
        {
            // Derives the clock limit from the data rate limit. For example, MaxDataRate 32000000
            // with ratio 4 gives 8000000. A ratio of zero gives infinity.
            return (Double)this.Data.MaxDataRate / (Double)this.Data.DivideRatio;
        }

        public ScopeError UpdateDivideRatioAutoDetect(Boolean value)
        {
            this.Data.AutoDetectDivideRatioEnabled = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Clock rate acquisition is refused while the trigger is changing, while advanced jitter
        /// is running, or while data/clock tracking is enabled. Any one of these makes it false.
        /// </summary>
        public Boolean IsEnableAcquireClockRate
        {
            get
            {
                if (this.Data.IsAppTriggerChanging) return false;
                if (this.Data.AdvancedJitterRunning) return false;
                if (this.Data.DataClockTrackingEnabled) return false;
                return true;
            }
        }
        #endregion

        #region CRU Range 변경하지 마세요 Boss
        /// <summary>
        /// Stores the mode with no hardware or equality check and always returns None.
        /// </summary>
        public ScopeError UpdateCRUMode(Scope.CRUMode value)
        {
            this.Data.CRUMode = value;
            return ScopeError.None;
        }

        /// <summary>
        /// The checks run in a fixed order: CRU26G presence, then whether the value is valid for
        /// the CRURateStandard parameter (NotExists), then whether it is enabled (CanNotSet), then
        /// whether it is unchanged (NoChange). Only after all of these is the standard stored and
        /// mapped to a preset rate.
        /// </summary>
        public ScopeError UpdateCRURate(Scope.CRURate value)
        {
            // intern Only
            if (!this.Data.IsCRU26G()) return ScopeError.NotExists;

            // Variable은 Common에서 선택불가
            var param = this.Data.GetParameter(ScopeParameterID.CRURateStandard);
            if (!param.IsValidValue((int)value)) return ScopeError.NotExists;
            if (!param.IsEnabledValue((int)value)) return ScopeError.CanNotSet;

            if (this.Data.CRURateStandard == value) return ScopeError.NoChange;
            this.Data.CRURateStandard = value;

            // Zero means "no preset". Variable and any unlisted standard keep the current numeric
            // CRURate.
            Int64 rate = 0;
            switch (value)
            {
                case Scope.CRURate.Ethernet100GbE4:
                    rate = 25781250;
                    break;
                case Scope.CRURate.Ethernet400GbE8:
                    rate = 26562500;
                    break;
                case Scope.CRURate.Ethernet100GbE4FEC:
                    rate = 27739300;
                    break;
                case Scope.CRURate.OTNOTU4:
                    rate = 27952493;
                    break;
                case Scope.CRURate.FC32G:
                    rate = 28050000;
                    break;
                case Scope.CRURate.CPRI48:
                    rate = 24330240;
                    break;
                case Scope.CRURate.CXP2:
                    rate = 25000000;
                    break;
                case Scope.CRURate.FC64G:
                    rate = 28900000;
                    break;
                default:
                case Scope.CRURate.Variable:
                    break;
            }

            // Don't care invalid flag
            if (rate != 0) UpdateCRURate(rate);

            return ScopeError.None;
        }

        /// <summary>
        /// The rate must lie within the CRURate parameter's min and max, inclusive, or
        /// ArgumentOutOfRange is returned with nothing stored. When tracking CRU_2 with the
        /// internal CRU as target, the clock rate is derived from the new rate, which in turn
        /// updates DataRate and the delay clamp through UpdateClockRate.
        /// </summary>
        public ScopeError UpdateCRURate(Int64 value)
        {
            // intern Only
            if (!this.Data.IsCRU26G()) return ScopeError.NotExists;

            // Common, Specific
            var param = this.Data.GetParameter(ScopeParameterID.CRURate);
            if (value < param.GetMin() ||
                value > param.GetMax()) return ScopeError.ArgumentOutOfRange;

            this.Data.CRURate = value;

            if (this.Data.DataClockRateTracking == Scope.DataClockRateTrackingMode.CRU_2 &&
                this.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU26G)
            {
                // The multiplier comes from Data.Firmware. For example, a rate of 25781250 with a
                // multiplier of 4 gives a clock of 6445312.5.
                var clock = (double)value / (double)this.Data.Firmware.ClockFrequencyMultiplier;
                UpdateClockRate(clock);
            }

            return ScopeError.None;
        }

        public ScopeError UpdateCRULoopBandwidth(Scope.CRULoopBandwidth value)
        {
            // intern Only
            if (!this.Data.IsCRU26G()) return ScopeError.NotExists;

            this.Data.CRULoopBandwidth = value;
            return ScopeError.None;
        }

        public ScopeError UpdateCRUAutoRelock(Boolean value)
        {
            // intern Only
            if (!this.Data.IsCRU26G()) return ScopeError.NotExists;

            this.Data.CRUAutoRelock = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Polls the internal CRU status. Without the CRU hardware it reports Invalid status and a
        /// rate of 0 and still returns true. When the firmware call fails, both monitor fields keep
        /// their previous values and false is returned.
        /// </summary>
        public Boolean UpdateCRUMonitor()
        {
            Int32 valid = 0;
            Int32 lock_ = 0;
            Int64 rate = 0;

            // intern fw only
            if (!this.Data.IsCRU26G())
            {
                this.Data.CRUMonitorStatus = Scope.CRULockStatus.Invalid;
                this.Data.CRUMonitorRate = 0;
                return true;
            }

            var result = this.Data.Firmware.GetCRUMonitor(ref valid, ref lock_, ref rate);

            if (result)
            {
                // Bit 0 of valid says lock_ holds a status and bit 1 says rate holds a rate. For
                // example, valid = 1 gives the reported status with a rate of 0, and valid = 2
                // gives Invalid with the reported rate.
                if ((valid & 0x01) == 0x01)
                {
                    this.Data.CRUMonitorStatus = (Scope.CRULockStatus)lock_;
                }
                else
                {
                    this.Data.CRUMonitorStatus = Scope.CRULockStatus.Invalid;
                }

                if ((valid & 0x02) == 0x02)
                {
                    this.Data.CRUMonitorRate = rate;
                }
                else
                {
                    this.Data.CRUMonitorRate = 0;
                }
            }

            return result;
        }
        #endregion
        #region External CRU
        /// <summary>
        /// Needs the external CRU. The prototype option forbids only the Through mode, while other
        /// modes are still accepted.
        /// </summary>
        public ScopeError UpdateExternalCRUMode(Scope.ExternalCRUMode value)
        {
            // extern Only, simulation need
            if (!this.Data.IsCRU53G()) return ScopeError.NotExists;
            if (ScopeOptionManager.Instance.IsCRU53GPrototype && value == Scope.ExternalCRUMode.Through)
                return ScopeError.CanNotSet;

            if (this.Data.ExternalCRUMode == value) return ScopeError.NoChange;
            this.Data.ExternalCRUMode = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Stores the standard, narrows the ExternalCRURate parameter bounds to the higher or lower
        /// band using IsExternalCRUHighRate, then applies the standard's preset rate. The prototype
        /// option blocks this call entirely. Always returns None once past the checks, and never
        /// returns NoChange.
        /// </summary>
        public ScopeError UpdateExternalCRURate(Scope.ExternalCRURate value)
        {
            // extern Only, simulation could
            if (!this.Data.IsCRU53G()) return ScopeError.NotExists;
            if (ScopeOptionManager.Instance.IsCRU53GPrototype)
                return ScopeError.CanNotSet;

            this.Data.ExternalCRURateStandard = value;

            // The standard is already stored at this point, so the band chosen here is evaluated
            // after the update.
            if (this.Data.IsExternalCRUHighRate())
            {
                this.Data.GetParameter(ScopeParameterID.ExternalCRURate).SetMin(this.Data.ExternalCRUHigherMin);
                this.Data.GetParameter(ScopeParameterID.ExternalCRURate).SetMax(this.Data.ExternalCRUHigherMax);
            }
            else
            {
                this.Data.GetParameter(ScopeParameterID.ExternalCRURate).SetMin(this.Data.ExternalCRULowerMin);
                this.Data.GetParameter(ScopeParameterID.ExternalCRURate).SetMax(this.Data.ExternalCRULowerMax);
            }

            Int64 rate = 0;
            switch (value)
            {
                case Scope.ExternalCRURate.Ethernet100GbE4:
                    rate = 25781250;
                    break;
                case Scope.ExternalCRURate.Ethernet400GbE8:
                    rate = 26562500;
                    break;
                case Scope.ExternalCRURate.Ethernet100GbE4FEC:
                    rate = 27739300;
                    break;
                case Scope.ExternalCRURate.OTNOTU4:
                    rate = 27952493;
                    break;
                case Scope.ExternalCRURate.FC32G:
                    rate = 28050000;
                    break;
                case Scope.ExternalCRURate.Ethernet400GbE4:
                    rate = 53125000;
                    break;
                case Scope.ExternalCRURate.FC64G:
                    rate = 28900000;
                    break;
                // The Variable standards keep the current rate if it fits the parameter bounds set
                // just above. If it does not, they fall back to a band default, so switching to
                // Variable53G with a rate of 25781250 resets it to 53125000 when that value lies
                // outside the new bounds.
                case Scope.ExternalCRURate.Variable26G:
                    var param = this.Data.GetParameter(ScopeParameterID.ExternalCRURate);
                    if (param.GetMin() > this.Data.ExternalCRURate ||
                        this.Data.ExternalCRURate > param.GetMax())
                        rate = 25781250;
                    break;
                case Scope.ExternalCRURate.Variable53G:
                    var param2 = this.Data.GetParameter(ScopeParameterID.ExternalCRURate);
                    if (param2.GetMin() > this.Data.ExternalCRURate ||
                        this.Data.ExternalCRURate > param2.GetMax())
                        rate = 53125000;
                    break;
                default:
                    break;
            }

            // Don't care invalid flag
            if (rate != 0) UpdateExternalCRURate(rate, true);

            return ScopeError.None;
        }

        /// <summary>
        /// A value is accepted if it lies in either the lower or the higher band, inclusive, and
        /// these checks use the Data band limits, not the parameter's current min and max. For a
        /// direct entry (standardChanged false), the standard is moved to Variable26G or
        /// Variable53G to match the band. The lower band is tested first when a value fits both.
        /// </summary>
        public ScopeError UpdateExternalCRURate(Int64 value, Boolean standardChanged = false)
        {
            // extern Only, simulation could
            if (!this.Data.IsCRU53G()) return ScopeError.NotExists;
            if (ScopeOptionManager.Instance.IsCRU53GPrototype)
                return ScopeError.CanNotSet;

            var param = this.Data.GetParameter(ScopeParameterID.ExternalCRURate);

            var validL = this.Data.ExternalCRULowerMin <= value && value <= this.Data.ExternalCRULowerMax;
            var validH = this.Data.ExternalCRUHigherMin <= value && value <= this.Data.ExternalCRUHigherMax;
            if (!validL && !validH) return ScopeError.ArgumentOutOfRange;

            this.Data.ExternalCRURate = value;

            if (!standardChanged)
            {
                if (validL && this.Data.ExternalCRURateStandard != Scope.ExternalCRURate.Variable26G)
                    UpdateExternalCRURate(Scope.ExternalCRURate.Variable26G);
                else if (validH && this.Data.ExternalCRURateStandard != Scope.ExternalCRURate.Variable53G)
                    UpdateExternalCRURate(Scope.ExternalCRURate.Variable53G);
            }
            // When tracking CRU_2 with the external CRU as target, DivideRatio is set directly
            // from Data.ClockFrequencyMultiplier, bypassing UpdateDivideRatio. UpdateDataRate then
            // derives ClockRate = value / DivideRatio, so 53125000 with a multiplier of 2 gives
            // 26562500.
            if (this.Data.DataClockRateTracking == Scope.DataClockRateTrackingMode.CRU_2 &&
                this.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU53G)
            {
                this.Data.DivideRatio = this.Data.ClockFrequencyMultiplier;
                UpdateDataRate(value);
            }

            return ScopeError.None;
        }

        public ScopeError UpdateExternalCRULoopBandwidth(Scope.ExternalCRULoopBandwidth value)
        {
            // extern Only, simulation could
            if (!this.Data.IsCRU53G()) return ScopeError.NotExists;
            if (ScopeOptionManager.Instance.IsCRU53GPrototype)
                return ScopeError.CanNotSet;

            this.Data.ExternalCRULoopBandwidth = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Unlike the other external CRU setters, this one has no prototype check. It only requires
        /// the external CRU.
        /// </summary>
        public ScopeError UpdateExternalCRUAutoRelock(Boolean value)
        {
            // extern Only, simulation work needs
            if (!this.Data.IsCRU53G()) return ScopeError.NotExists;

            this.Data.ExternalCRUAutoRelock = value;
            return ScopeError.None;
        }
        
        /// <summary>
        /// Same bit layout and failure behavior as UpdateCRUMonitor, but it reads from the external
        /// CRU firmware and fills the external monitor fields.
        /// </summary>
        public Boolean UpdateExternalCRUMonitor()
        {
            Int32 valid = 0;
            Int32 lock_ = 0;
            Int64 rate = 0;

            // extern Only, simulation need
            if (!this.Data.IsCRU53G())
            {
                this.Data.ExternalCRUMonitorStatus = Scope.ExternalCRULockStatus.Invalid;
                this.Data.ExternalCRUMonitorRate = 0;
                return true;
            }

            var results = this.Data.ExternalCRUFirmware.GetCRUMonitor(ref valid, ref lock_, ref rate);

            if (results)
            {
                if ((valid & 0x01) == 0x01)
                {
                    this.Data.ExternalCRUMonitorStatus = (Scope.ExternalCRULockStatus)lock_;
                }
                else
                {
                    this.Data.ExternalCRUMonitorStatus = Scope.ExternalCRULockStatus.Invalid;
                }

                if ((valid & 0x02) == 0x02)
                {
                    this.Data.ExternalCRUMonitorRate = rate;
                }
                else
                {
                    this.Data.ExternalCRUMonitorRate = 0;
                }
            }

            return results;
        }
        #endregion
        #region Histogram
        /// <summary>
        /// The comparison and the store happen together under MeasurementLock, so NoChange reflects
        /// the value as seen while holding the lock.
        /// </summary>
        public ScopeError UpdateHistogramX1UI(Double value)
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                if (this.Data.HistogramX1UI == value)
                {
                    error = ScopeError.NoChange;
                    return;
                }
                this.Data.HistogramX1UI = value;
            });
            return error;
        }

        public ScopeError UpdateHistogramX2UI(Double value)
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                if (this.Data.HistogramX2UI == value)
                {
                    error = ScopeError.NoChange;
                    return;
                }
                this.Data.HistogramX2UI = value;
            });
            return error;
        }

        /// <summary>
        /// Snaps the requested level in volts to a whole pixel row of the inner histogram channel,
        /// clamps the row to [-Height, 2*Height], and stores the level converted back from that
        /// row. Unlike the X setters, this never reports NoChange.
        /// </summary>
        public ScopeError UpdateHistogramY1(Double value)
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                var ch = this.Data.InnerHistogramChannel;
                var topOffset = this[ch].YTop; // unit : mV
                var range = this[ch].YRange; // unit : V
                // yPitch is rows per unit of range. For example, Height 400 with range 800 gives
                // 0.5.
                var yPitch = Scope.SamplingDataSize.Height / range;

                // 아래 계산들은 
                // (mv * Height)/ (v*1000) = (Height/1000)*(mv/v) 
                // 즉 단위 계산이 되어있음.

                // Offset과 UI을 기준으로 Point로 변경시켜줌.
                var point = (int)((topOffset - (value * 1000) /*  v -> mV */) * yPitch + 0.5);

                // The clamp allows the window to sit up to one screen height above the top and two
                // screen heights below it. Values further out are pinned to those rows.
                if (point > Scope.SamplingDataSize.Height * 2) point = Scope.SamplingDataSize.Height * 2;
                else if (point < -Scope.SamplingDataSize.Height) point = -Scope.SamplingDataSize.Height;

                // Point를 UI 기준으로 Unit 변경시킴.
                this.Data.HistogramY1 = (topOffset - point / yPitch) / 1000; // mV -> v
            });
            return error;
        }

        /// <summary>
        /// Same snapping and clamping as UpdateHistogramY1, but it writes HistogramY2.
        /// </summary>
        public ScopeError UpdateHistogramY2(Double value)
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                var ch = this.Data.InnerHistogramChannel;
                var topOffset = this[ch].YTop; // unit : mV
                var range = this[ch].YRange; // unit : V
                var yPitch = Scope.SamplingDataSize.Height / range;

                var point = (int)((topOffset - (value * 1000) /*  v -> mV */) * yPitch + 0.5);

                if (point > Scope.SamplingDataSize.Height * 2) point = Scope.SamplingDataSize.Height * 2;
                else if (point < -Scope.SamplingDataSize.Height) point = -Scope.SamplingDataSize.Height;

                this.Data.HistogramY2 = (topOffset - point / yPitch) / 1000;
            });
            return error;
        }

        /// <summary>
        /// Recenters the histogram window on the eye. X spans ±10% of half the bit scale around
        /// BitScale/2 + BitOffset, so BitScale 2 with offset 0 gives X1 0.9 and X2 1.1. Y spans
        /// ±deltaY around the vertical offset, with Y1 set above and Y2 below. Both Y values then
        /// pass through the pixel snapping in the Y setters.
        /// </summary>
        public ScopeError UpdateHistogramCenter()
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                Double center = this.Data.BitScale / 2 + this.Data.BitOffset;
                Double deltaX = this.Data.BitScale / 2 * 0.1; // Defult Scale Hist TopX, BottomX
                this.UpdateHistogramX1UI(center - deltaX);
                this.UpdateHistogramX2UI(center + deltaX);

                // Yoffset unit : mV
                // Yscale unit : V
                // deltaY unit : mV
                Double topOffset;
                Double deltaY;
                // With channel math on, the math offset and scale are used, each times 1000.
                // Otherwise the inner histogram channel's ScaleOffset and Scale are used.
                if (this.Data.ChannelMathEnabled)
                {
                    topOffset = this.ChannelMathOffset * 1000;
                    deltaY = this.ChannelMathScale * 1000 * 4;
                }
                else
                {
                    var ch = this.Data.InnerHistogramChannel;
                    topOffset = this.Data[ch].ScaleOffset;
                    deltaY = ((this.Data[ch].Scale * 5) / 5000) * 4;    //uint : V
                }

                //set hist "y1" top position by vertical value (mV unit)
                this.UpdateHistogramY1((topOffset + deltaY) / 1000);

                //set hist "y2" top position by vertical value (mV unit)
                this.UpdateHistogramY2((topOffset - deltaY) / 1000);
            });
            return error;
        }

        /// <summary>
        /// Moves the pixel window so that it ends at the given point while keeping whichever of the
        /// two edges is currently larger as the end edge. The end is clamped to the sampling width
        /// or height, and the start is end minus size, floored at 0. For example, end 300 with size
        /// 100 gives 300 and 200, and end 50 gives a start of 0.
        /// </summary>
        public ScopeError UpdateHistogramAllPixel(Int32 HistEndXPoint, Int32 HistEndYPoint, Int32 HistXSize, Int32 HistYSize)
        {
            ScopeError error = ScopeError.None;
            ScopeUtility.ExecuteActionWithLock(this.Data.MeasurementLock, () =>
            {
                if (this.Data.HistogramX1Pixel < this.Data.HistogramX2Pixel)
                {
                    if (HistEndXPoint > Scope.SamplingDataSize.Width) this.Data.HistogramX2Pixel = Scope.SamplingDataSize.Width;    //220777-1
                    else this.Data.HistogramX2Pixel = HistEndXPoint;
                    if (HistEndXPoint - HistXSize < 0) this.Data.HistogramX1Pixel = 0;
                    else this.Data.HistogramX1Pixel = HistEndXPoint - HistXSize;
                }
                else // hist1 X position > hist2 X position
                {
                    if (HistEndXPoint > Scope.SamplingDataSize.Width) this.Data.HistogramX1Pixel = Scope.SamplingDataSize.Width;    //220777-1
                    else this.Data.HistogramX1Pixel = HistEndXPoint;
                    if (HistEndXPoint - HistXSize < 0) this.Data.HistogramX2Pixel = 0;
                    else this.Data.HistogramX2Pixel = HistEndXPoint - HistXSize;
                }

                if (this.Data.HistogramY1Pixel < this.Data.HistogramY2Pixel)
                {
                    if (HistEndYPoint > Scope.SamplingDataSize.Height) this.Data.HistogramY2Pixel = Scope.SamplingDataSize.Height;    //220777-1
                    else this.Data.HistogramY2Pixel = HistEndYPoint;
                    if (HistEndYPoint - HistYSize < 0) this.Data.HistogramY1Pixel = 0;
                    else this.Data.HistogramY1Pixel = HistEndYPoint - HistYSize;
                }
                else // hist1 Y position > hist2 Y position
                {
                    if (HistEndYPoint > Scope.SamplingDataSize.Height) this.Data.HistogramY1Pixel = Scope.SamplingDataSize.Height;    //220777-1
                    else this.Data.HistogramY1Pixel = HistEndYPoint;
                    if (HistEndYPoint - HistYSize < 0) this.Data.HistogramY2Pixel = 0;
                    else this.Data.HistogramY2Pixel = HistEndYPoint - HistYSize;
                }
            });
            return error;
        }
        #endregion
        #region Advanced Jitter
        /// <summary>
        /// Allowed only in jitter sampling mode. The value is stored without any other side effect.
        /// </summary>
        public ScopeError UpdateAdvancedPDJMeasurement(Boolean value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedPDJMeasurement) return ScopeError.NoChange;
            this.Data.AdvancedPDJMeasurement = value;
            return ScopeError.None;
        }

        /// <summary>
        /// initialMode skips the mode, enable and equality checks so the standard can be applied
        /// during setup. Each standard swaps in its own filter selection list, and STM_0 and
        /// unknown values share one list. If the current filter is not in the new list, it is reset
        /// to the list's default.
        /// </summary>
        public ScopeError UpdateAdvancedPDJStandard(Scope.PDJStandardType value, Boolean initialMode = false)
        {
            if (!initialMode)
            {
                if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
                if (this.Data.AdvancedPDJMeasurement == false) return ScopeError.CanNotSet;
                if (value == this.Data.AdvancedPDJStandard) return ScopeError.NoChange;
            }
            
            this.Data.AdvancedPDJStandard = value;
            switch (value)
            {
                case Scope.PDJStandardType.STM_1:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM1);
                    break;
                case Scope.PDJStandardType.STM_4:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM4);
                    break;
                case Scope.PDJStandardType.STM_16:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM16);
                    break;
                case Scope.PDJStandardType.STM_64:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM64);
                    break;
                case Scope.PDJStandardType.STM_256:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM256);
                    break;
                default:
                case Scope.PDJStandardType.STM_0:
                    this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter).UpdateSelectionList(ScopeParameterTable.PDJFilter_STM0);
                    break;
            }

            var filter = this.Data.GetParameter(ScopeParameterID.AdvancedPDJFilter);
            // This reset keeps the stored filter consistent with the selection list that was just
            // installed.
            if (!filter.IsValidValue(filter.GetValue()))
            {
                filter.SetValue(filter.GetDefaultValue());
            }

            return ScopeError.None;
        }

        /// <summary>
        /// Requires jitter sampling mode and PDJ measurement on, which are the same conditions as
        /// changing the PDJ standard.
        /// </summary>
        public ScopeError UpdateAdvancedPDJFilter(Scope.PDJFilterType value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (this.Data.AdvancedPDJMeasurement == false) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedPDJFilter) return ScopeError.NoChange;
            this.Data.AdvancedPDJFilter = value;
            return ScopeError.None;
        }

        public ScopeError UpdateAdvancedJitterMeasureEdgeType(Scope.MeasureEdgeType value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedJitterMeasureEdgeType) return ScopeError.NoChange;
            this.Data.AdvancedJitterMeasureEdgeType = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Unlike the other jitter setters, this one also requires advanced jitter to be running.
        /// </summary>
        public ScopeError UpdateAdvancedJitterPJCalculation(Boolean value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter || !this.Data.AdvancedJitterRunning) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedJitterPJCalculation) return ScopeError.NoChange;
            this.Data.AdvancedJitterPJCalculation = value;
            return ScopeError.None;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramAllEdge(Boolean value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedJitterDDJHistogramAllEdge) return ScopeError.NoChange;
            this.Data.AdvancedJitterDDJHistogramAllEdge = value;
            return ScopeError.None;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramRiseEdge(Boolean value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedJitterDDJHistogramRiseEdge) return ScopeError.NoChange;
            this.Data.AdvancedJitterDDJHistogramRiseEdge = value;
            return ScopeError.None;
        }

        public ScopeError UpdateAdvancedJitterDDJHistogramFallEdge(Boolean value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedJitterDDJHistogramFallEdge) return ScopeError.NoChange;
            this.Data.AdvancedJitterDDJHistogramFallEdge = value;
            return ScopeError.None;
        }

        public ScopeError UpdateAdvancedEstimatedRJPJHistogram(Boolean value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter) return ScopeError.CanNotSet;
            if (value == this.Data.AdvancedEstimatedRJPJHistogram) return ScopeError.NoChange;
            this.Data.AdvancedEstimatedRJPJHistogram = value;
            return ScopeError.None;
        }

        public ScopeError UpdateTJMeasurementBER(Scope.TJMeasurementBERType value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.TJMeasurementBER) return ScopeError.NoChange;
            this.Data.TJMeasurementBER = value;
            return ScopeError.None;
        }

        public ScopeError UpdateFixedRJSelect(Boolean value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.FixedRJSelect) return ScopeError.NoChange;
            this.Data.FixedRJSelect = value;
            return ScopeError.None;
        }

        /// <summary>
        /// The value can only change while FixedRJSelect is on. Switching that selection off leaves
        /// the stored value as it is.
        /// </summary>
        public ScopeError UpdateFixedRJValue(Double value)
        {
            if (!ScopeOptionManager.Instance.IsSettingSamplingModeJitter) return ScopeError.CanNotSet;
            if (!this.Data.FixedRJSelect) return ScopeError.CanNotSet;
            if (value == this.Data.FixedRJValue) return ScopeError.NoChange;
            this.Data.FixedRJValue = value;
            return ScopeError.None;
        }

        public ScopeError UpdateJitterCorrectionFactor(Boolean value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.JitterCorrectionFactor) return ScopeError.NoChange;
            this.Data.JitterCorrectionFactor = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Both RJ correction values require JitterCorrectionFactor to be on, in addition to jitter
        /// sampling mode.
        /// </summary>
        public ScopeError UpdateRJScaleValue(Double value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (!this.Data.JitterCorrectionFactor) return ScopeError.CanNotSet;
            if (value == this.Data.RJScaleValue) return ScopeError.NoChange;
            this.Data.RJScaleValue = value;
            return ScopeError.None;
        }

        public ScopeError UpdateRJrmsValue(Double value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (!this.Data.JitterCorrectionFactor) return ScopeError.CanNotSet;
            if (value == this.Data.RJrmsValue) return ScopeError.NoChange;
            this.Data.RJrmsValue = value;
            return ScopeError.None;
        }

        public ScopeError UpdateJitterCrossingType(Scope.CrossingType value)
        {
            if (!this.Data.IsSettingSamplingModeJitter()) return ScopeError.CanNotSet;
            if (value == this.Data.JitterCrossingType) return ScopeError.NoChange;
            this.Data.JitterCrossingType = value;
            return ScopeError.None;
        }
        #endregion
        #region PAM4
        /// <summary>
        /// Each PAM4 setter requires the PAM4 signal type and otherwise stores the value, or
        /// reports NoChange.
        /// </summary>
        public ScopeError UpdatePAM4SampleTiming(Scope.SampleTimingType value)
        {
            if (!this.Data.IsSettingSignalTypePAM4()) return ScopeError.CanNotSet;
            if (value == this.Data.PAM4SampleTiming) return ScopeError.NoChange;
            this.Data.PAM4SampleTiming = value;
            return ScopeError.None;
        }


        public ScopeError UpdateEyeCenterType(Scope.EyeCenterType value)
        {
            if (!this.Data.IsSettingSignalTypePAM4()) return ScopeError.CanNotSet;
            if (value == this.Data.EyeCenterType) return ScopeError.NoChange;
            this.Data.EyeCenterType = value;
            return ScopeError.None;
        }

        public ScopeError UpdateLinearityType(Scope.LinearityDefinitinoType value)
        {
            if (!this.Data.IsSettingSignalTypePAM4()) return ScopeError.CanNotSet;
            if (value == this.Data.LinearityDefinition) return ScopeError.NoChange;
            this.Data.LinearityDefinition = value;
            return ScopeError.None;
        }

        public ScopeError UpdateEyeOpeningDefinition(Scope.EyeOpeningDefinitionType value)
        {
            if (!this.Data.IsSettingSignalTypePAM4()) return ScopeError.CanNotSet;
            if (value == this.Data.EyeOpeningDefinition) return ScopeError.NoChange;
            this.Data.EyeOpeningDefinition = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Requires the PAM4 equalizer measurement on the active channel, not only the PAM4 signal
        /// type.
        /// </summary>
        public ScopeError UpdateTargetSER(Scope.TargetSERType value)    //pam4
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel)) return ScopeError.CanNotSet;
            if (value == this.Data.TargetSER) return ScopeError.NoChange;
            this.Data.TargetSER = value;
            return ScopeError.None;
        }

        /// <summary>
        /// Entering a mantissa forces TargetSER to Variable, so a fixed SER choice no longer
        /// applies once a custom mantissa is set.
        /// </summary>
        public ScopeError UpdateTargetSERMantissa(Double value)
        {
            if (!this.Data.IsMeasurePAM4Equalizer(this.Data.Active.Channel)) return ScopeError.CanNotSet;
            if (value == this.Data.TargetSERMantissa) return ScopeError.NoChange;
            this.Data.TargetSERMantissa = value;
            if (this.Data.TargetSER != Scope.TargetSERType.Variable)
            {
                this.Data.TargetSER = Scope.TargetSERType.Variable;
            }

            return ScopeError.None;
        }
        #endregion
    }
}
