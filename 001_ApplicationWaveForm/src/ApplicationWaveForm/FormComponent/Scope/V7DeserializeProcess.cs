/*
 * Brings a scope save setting read from an older settings file up to the current layout, then
 * decides whether this instrument may load it. DeserializeProcess clones the setting and runs, in
 * ascending version order, every ConvertSetting step whose threshold exceeds the file's version,
 * so an old file passes through each later step in turn. Most steps fill fields the old file
 * lacked from the live ScopeData in the presenter's model, and some later steps read values that
 * earlier steps wrote. CheckOptionInformation then compares the file's option bits and per-channel
 * scope info with the installed instrument.
 */
using System;
using System.Linq;

using ApplicationWaveForm.Shared;


namespace ApplicationWaveForm
{
    /// <summary>
    /// The version checks in DeserializeProcess must stay in ascending order, because later steps
    /// read fields that earlier steps create or pad (taps, NoiseCoefficient, PeakPowerDefinition
    /// values).
    /// </summary>
    internal class V7DeserializeProcess : BaseDeserializeProcess
    {
        /// <summary>
        /// Version number read from the settings file; it picks which conversion steps run and
        /// which option bit layout IsReadSettingOption uses (80 and above selects the 16-bit
        /// layout).
        /// </summary>
        protected readonly long ReadSettingsVersionNumber;

        public V7DeserializeProcess(long readSettingsVersionNumber)
        {
            this.ReadSettingsVersionNumber = readSettingsVersionNumber;
        }

        /// <summary>
        /// Every step below writes into the clone tempParam, which is returned even when retval is
        /// an error code, so callers must check retval before using the result. Example: a file
        /// read as version 60 runs the steps guarded by &lt; 61, &lt; 62, &lt; 63, &lt; 64, &lt;
        /// 65, &lt; 80 and &lt; 81, in that order; a file at 81 or above runs no step and goes
        /// straight to the option check.
        /// </summary>
        internal override ScopeSaveSetting DeserializeProcess(ScopeSaveSetting setting, string OptionErrorMessage, ScopePresenter presenter, out AppMngWrapper.AMReturnCodes retval)
        {
            // 設定の複製を取っておく
            ScopeSaveSetting tempParam = setting.Clone();

            #region ----- 設定ファイルバージョンによる差異の吸収 -----

            // ファイル読み込み時のバーションと現在のバーションを比較する。
            #region ----- Ver40 -----

            if (ReadSettingsVersionNumber < 41)
            {
                // Version 40 and older files start here, and the current per-channel precursor
                // counts are copied from presenter.Model.Data.
                ConvertSetting_Ver40_to_Ver41(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver41 -----
            if (ReadSettingsVersionNumber < 42)
            {
                ConvertSetting_Ver41_to_Ver42(tempParam);
            }
            #endregion

            #region ----- Ver42 -----
            if (ReadSettingsVersionNumber < 43)
            {
                // Pads each channel's TDECQ tap list; ConvertSetting_Ver59_to_Ver60 later relies
                // on the length this leaves.
                ConvertSetting_Ver42_to_Ver43(tempParam);
            }
            #endregion

            #region ----- Ver43 -----
            if (ReadSettingsVersionNumber < 44)
            {
                ConvertSetting_Ver43_to_Ver44(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver44 -----
            if (ReadSettingsVersionNumber < 45)
            {
                ConvertSetting_Ver44_to_Ver45(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver45 -----
            if (ReadSettingsVersionNumber < 46)
            {
                ConvertSetting_Ver45_to_Ver46(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver48 -----
            if (ReadSettingsVersionNumber < 49)
            {
                // No step is guarded between 46 and 49, so a file read as 46, 47 or 48 first gets
                // this step.
                ConvertSetting_Ver48_to_Ver49(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver49 -----
            if (ReadSettingsVersionNumber < 50)
            {
                ConvertSetting_Ver49_to_Ver50(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver50 -----
            if (ReadSettingsVersionNumber < 51)
            {
                // Must run after the < 50 step, because it derives PeakPowerHitRatio from the
                // mantissa and exponent that step may have just filled in.
                ConvertSetting_Ver50_to_Ver51(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver5x -----
            if (ReadSettingsVersionNumber < 57)
            {
                // Covers every version from 51 through 56 in a single step.
                ConvertSetting_Ver5x_to_Ver57(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver57 -----
            if (ReadSettingsVersionNumber < 58)
            {
                ConvertSetting_Ver57_to_Ver58(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver58 -----
            if (ReadSettingsVersionNumber < 59)
            {
                ConvertSetting_Ver58_to_Ver59(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver59 -----
            if (ReadSettingsVersionNumber < 60)
            {
                ConvertSetting_Ver59_to_Ver60(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver60 -----
            if (ReadSettingsVersionNumber < 61)
            {
                ConvertSetting_Ver60_to_Ver61(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver61 -----
            if (ReadSettingsVersionNumber < 62)
            {
                ConvertSetting_Ver61_to_Ver62(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver62 -----
            if (ReadSettingsVersionNumber < 63)
            {
                ConvertSetting_Ver62_to_Ver63(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver63 -----
            if (ReadSettingsVersionNumber < 64)
            {
                ConvertSetting_Ver63_to_Ver64(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver64 -----
            if (ReadSettingsVersionNumber < 65)
            {
                // Copies the single NoiseCoefficient to every channel, so it must follow the < 61
                // step that fills NoiseCoefficient for older files.
                ConvertSetting_Ver64_to_Ver65(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver6x -----
            if (ReadSettingsVersionNumber < 80)
            {
                // Covers every version from 65 through 79 in a single step.
                ConvertSetting_Ver6x_to_Ver80(tempParam, presenter.Model.Data);
            }
            #endregion

            #region ----- Ver80 -----
            if (ReadSettingsVersionNumber < 81)
            {
                ConvertSetting_Ver80_to_Ver81(tempParam, presenter.Model.Data);
            }
            #endregion
            #endregion
            // The check runs on the converted tempParam, so the option bits and scope info it
            // reads come from the file after all upgrades.
            retval = CheckOptionInformation(tempParam, OptionErrorMessage, presenter);
            return tempParam;
        }

        /// <summary>
        /// The debug flag skips both checks. Otherwise option bits are checked before channel
        /// structure, so only the first mismatch is reported. Each failure shows a message box on
        /// the scope main view and returns AM_ERR_UNKNOWN.
        /// </summary>
        internal virtual AppMngWrapper.AMReturnCodes CheckOptionInformation(ScopeSaveSetting tempParam, string OptionErrorMessage, ScopePresenter presenter)
        {
            if (SharedData.Debug.AllowFileLoad_AnyOption)
            {
                return AppMngWrapper.AMReturnCodes.AM_SUCCESS;
            }

            long option = tempParam.Information.OptionSetting;
            if (!IsReadSettingOption(option))
            {
                // The caller's OptionErrorMessage is prefixed to the mismatch text; the box is
                // titled "Scope" and passes 0u as its flags.
                AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, OptionErrorMessage + Scope.OptionMismatchMessage, "Scope", 0u);
                return AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
            }

            // Reached only when the option bits pass; compares channels A to D of the file against
            // the live model.
            if (!IsSameScopeInfo(tempParam.Information.ScopeInfo, presenter.Model.Data))
            {
                AppMngWrapper.AmIfMessageBox(presenter.ScopeMainView.Handle, OptionErrorMessage + Scope.ChannelMismatchMessage, "Scope", 0u);
                return AppMngWrapper.AMReturnCodes.AM_ERR_UNKNOWN;
            }

            return AppMngWrapper.AMReturnCodes.AM_SUCCESS;
        }

        #region ----- Setting Convert -----
        /// <summary>
        /// Maps the old DataClockTrackingSource to the newer DataClockRateTracking mode. Both PPG
        /// sync-out sources and the plain one become PPG_SyncOutput, the PPG sources become
        /// PPG_UserDefined, CRU becomes CRU_2, and any other source becomes Off.
        /// </summary>
        private static void ConvertSetting_Ver40_to_Ver41(ScopeSaveSetting setting, ScopeData data)
        {
            switch (setting.Information.DataClockTrackingSource)
            {
                case Scope.TrackingSource.PPG1_SYNCOUT:
                case Scope.TrackingSource.PPG2_SYNCOUT:
                case Scope.TrackingSource.PPG_SYNCOUT:
                    setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_SyncOutput;
                    break;
                case Scope.TrackingSource.PPG_CLOCKOUT:
                    setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_ClockOutput;
                    break;
                case Scope.TrackingSource.PPG1:
                case Scope.TrackingSource.PPG2:
                case Scope.TrackingSource.PPG:
                    setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.PPG_UserDefined;
                    break;
                case Scope.TrackingSource.CRU:
                    setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.CRU_2;
                    break;
                default:
                    setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.Off;
                    break;
            }

            // Applied after the switch, so a disabled tracking flag forces Off whatever source was
            // mapped above.
            if (!setting.Information.DataClockTrackingEnabled)
            {
                setting.Time.Rate.DataClockRateTracking = Scope.DataClockRateTrackingMode.Off;
            }

            // The file has no precursor count for this version, so each channel takes the value
            // currently held by the live data.
            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.PAM4.TDECQ[ch].NumberOfPrecursors = data[ch].NumberOfPrecursors;
            }
        }

        /// <summary>
        /// Rewrites Equalized on every measurement item. It is On only when the item's channel has
        /// both DisplayEqualizedWaveform and ReferenceEqualizer set and the measurement is a PAM4
        /// item; otherwise it is Off, even if the file said On.
        /// </summary>
        private static void ConvertSetting_Ver41_to_Ver42(ScopeSaveSetting setting)
        {
            foreach (var item in setting.Measure.MeasurementItems.Items)
            {
                if (setting.Measure.PAM4.TDECQ[item.Channel].DisplayEqualizedWaveform
                 && setting.Measure.PAM4.TDECQ[item.Channel].ReferenceEqualizer
                 && ScopeExtension.IsPAM4Item(item.Measurement))
                {
                    item.Equalized = Scope.ReferenceEqualizer.On;
                }
                else
                {
                    item.Equalized = Scope.ReferenceEqualizer.Off;
                }
            }
        }

        private static void ConvertSetting_Ver42_to_Ver43(ScopeSaveSetting setting)
        {
            foreach (var ch in Scope.ChannelArray)
            {
                // Pads with 0 until the list holds 13 entries: a list of 10 gains three zeros, one
                // of 13 or more is left as is.
                while (setting.Measure.PAM4.TDECQ[ch].Taps.Count <= 12)
                {
                    setting.Measure.PAM4.TDECQ[ch].Taps.Add(0d);
                }
            }

            // Overwritten unconditionally, not taken from the file or the live data.
            setting.Measure.NRZ.NoiseMeasureArea = Scope.NoiseMeasureArea.ZeroOneLevel;
        }

        private static void ConvertSetting_Ver43_to_Ver44(ScopeSaveSetting setting, ScopeData data)
        {
            // Replaces the whole Save tab object, so any Save values loaded from the old file are
            // discarded before CaptureDataSamplesPerUI is taken from the live data.
            setting.Setup.Save = new SetupSaveTabSaveSetting();
            setting.Setup.Save.CaptureDataSamplesPerUI = data.CaptureDataSamplesPerUI;
        }

        private static void ConvertSetting_Ver44_to_Ver45(ScopeSaveSetting setting, ScopeData data)
        {
            // A new ExternalCRU object is filled entirely from the live external CRU state, and
            // the tracking target comes from the live CRU target.
            setting.Time.ExternalCRU = new TimeExtarnalCRUSaveSetting();
            setting.Time.ExternalCRU.OperationMode = data.ExternalCRUMode;
            setting.Time.ExternalCRU.OperationRate = data.ExternalCRURate;
            setting.Time.ExternalCRU.OperationRateStandard = data.ExternalCRURateStandard;
            setting.Time.ExternalCRU.LoopBandWidth = data.ExternalCRULoopBandwidth;
            setting.Time.ExternalCRU.LockStatus = data.ExternalCRUMonitorStatus;
            setting.Time.ExternalCRU.AutoRelock = data.ExternalCRUAutoRelock;
            setting.Time.Rate.TrackingTarget = data.TrackingTargetCRU;
        }

        private static void ConvertSetting_Ver45_to_Ver46(ScopeSaveSetting setting, ScopeData data)
        {
            // Both warning flags come from the live data rather than from the file.
            setting.Setup.Utilities.ValidOverloadWarning = data.ValidOverloadWarning;
            setting.Setup.Utilities.ValidQuestionableEyeWarning = data.ValidQuestionableEyeWarning;
        }

        private static void ConvertSetting_Ver48_to_Ver49(ScopeSaveSetting setting, ScopeData data)
        {
            // A fresh dictionary is created first so that Add below cannot hit an existing key;
            // each channel then gets a new linearity entry filled from the live per-channel UNUSE_
            // values.
            setting.Measure.PAM4.Linearity = new SerializeDictionary<Scope.Channel, MeasurePAM4LinearitySaveSetting>();

            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.PAM4.Linearity.Add(ch, new MeasurePAM4LinearitySaveSetting());
                setting.Measure.PAM4.Linearity[ch].LinearityCorrectionEnabled = data[ch].UNUSE_LinearityOffsetCorrectionEnabled;
                setting.Measure.PAM4.Linearity[ch].LinearityCorrection = data[ch].UNUSE_LinearityOffsetCorrection;
            }
        }

        private static void ConvertSetting_Ver49_to_Ver50(ScopeSaveSetting setting, ScopeData data)
        {
            setting.Measure.PAM4.PeakPowerDefinition = data.PeakPowerDefinition;
            setting.Measure.PAM4.PeakPowerDefinitionExponent = data.PeakPowerDefinitionExponent;
            setting.Measure.PAM4.PeakPowerDefinitionMantissa = data.PeakPowerDefinitionMantissa;
        }

        private static void ConvertSetting_Ver50_to_Ver51(ScopeSaveSetting setting, ScopeData data)
        {
            // Combines mantissa and exponent into a percentage: mantissa 2.4 with exponent -4
            // gives 2.4 × 10^-4 × 100 = 0.024.
            setting.Measure.PAM4.PeakPowerHitRatio = setting.Measure.PAM4.PeakPowerDefinitionMantissa * Math.Pow(10d, setting.Measure.PAM4.PeakPowerDefinitionExponent) * 100d;
        }

        // ver57 : Auto-Relock対応
        private static void ConvertSetting_Ver5x_to_Ver57(ScopeSaveSetting setting, ScopeData data)
        {
            // AutoRelock is set from the parameter's default value, not its current value; it is
            // true only when that default equals 1.
            setting.Time.CRU.AutoRelock = data.GetParameter(ScopeParameterID.CRUAutoRelock).GetDefaultValue() == 1;
        }


        // ver58 : CTLE対応
        private static void ConvertSetting_Ver57_to_Ver58(ScopeSaveSetting setting, ScopeData data)
        {
            // A new CTLE block replaces any existing one; each channel's enable flag and the
            // shared file name come from the live data.
            setting.Measure.CTLE = new MeasureCTLESaveSetting();

            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.CTLE.CTLEEnabled[ch] = data[ch].CTLEEnabled;
            }

            setting.Measure.CTLE.CTLEFileSelect = data.CTLEFileName;
        }

        // ver59 : De-Embedding対応
        private static void ConvertSetting_Ver58_to_Ver59(ScopeSaveSetting setting, ScopeData data)
        {
            // De-embedding enables are taken per channel, while file name, mode and port numbering
            // come from the live DeEmbedding1 slot only.
            setting.Measure.DeEmbedding = new MeasureDeEmbeddingSaveSetting();

            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.DeEmbedding.DeEmbeddingEnabled[ch] = data[ch].DeEmbeddingEnabled;
            }

            setting.Measure.DeEmbedding.DeEmbeddingFileSelect = data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbeddingFileName;
            setting.Measure.DeEmbedding.DeEmbeddingMode = data[Scope.DeEmbeddingNumber.DeEmbedding1].DeEmbeddingMode;
            setting.Measure.DeEmbedding.PortNumbering = data[Scope.DeEmbeddingNumber.DeEmbedding1].PortNumbering;
        }

        // ver60 : PRT11のTapCountの拡張
        private static void ConvertSetting_Ver59_to_Ver60(ScopeSaveSetting setting, ScopeData data)
        {
            // After the < 43 step every list has at least 13 taps, so this holds when every
            // channel still has exactly 13. Only then is FlipSParameter copied from the live
            // DeEmbedding1 slot; if any channel already has more taps, the file's value is kept.
            if (Scope.ChannelArray.Select(ch => setting.Measure.PAM4.TDECQ[ch].Taps.Count).All(count => count <= 13))
            {
                setting.Measure.DeEmbedding.FlipSParameter = data[Scope.DeEmbeddingNumber.DeEmbedding1].FlipSParameter;
            }
            foreach (var ch in Scope.ChannelArray)
            {
                // Pads to 21 entries, so a 13-entry list gains eight zeros.
                while (setting.Measure.PAM4.TDECQ[ch].Taps.Count <= 20)
                {
                    setting.Measure.PAM4.TDECQ[ch].Taps.Add(0d);
                }
            }
        }

        // ver61 : De-EmbeddingComplex対応 / OEスイープ対応 / SamplingRate6.5対応 / 平均化機能対応
        private static void ConvertSetting_Ver60_to_Ver61(ScopeSaveSetting setting, ScopeData data)
        {
            // Fills the second and third de-embedding slots from the live DeEmbedding2 and
            // DeEmbedding3 entries, matching how the < 59 step filled the first slot from
            // DeEmbedding1.
            setting.Measure.DeEmbedding.DeEmbeddingMode2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbeddingMode;
            setting.Measure.DeEmbedding.FlipSParameter2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].FlipSParameter;
            setting.Measure.DeEmbedding.PortNumbering2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].PortNumbering;
            setting.Measure.DeEmbedding.DeEmbeddingFileSelect2 = data[Scope.DeEmbeddingNumber.DeEmbedding2].DeEmbeddingFileName;

            setting.Measure.DeEmbedding.DeEmbeddingMode3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbeddingMode;
            setting.Measure.DeEmbedding.FlipSParameter3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].FlipSParameter;
            setting.Measure.DeEmbedding.PortNumbering3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].PortNumbering;
            setting.Measure.DeEmbedding.DeEmbeddingFileSelect3 = data[Scope.DeEmbeddingNumber.DeEmbedding3].DeEmbeddingFileName;
            setting.Measure.DeEmbedding.AntialiasingFilter = data.AntialiasingFilter;

            foreach (var ch in Scope.ChannelArray)
            {
                // AverageTypeの変換はバージョンによるが、一緒に書いてしまう
                if (setting.Setup.General.AccumulationStting[ch].AccumulationType == Scope.AccumulationType.Averaging)
                {
                    // A file that stored averaging as an accumulation type gets the newer enable
                    // flag set, and its Averaging count is moved to a different field depending on
                    // sampling mode.
                    setting.Setup.General.AccumulationStting[ch].AveragingEnabled = true;
                    // In Pulse sampling mode the count goes to Waveforms; in any other mode it
                    // goes to Pattern. For example, Averaging 16 in Pulse mode sets Waveforms to
                    // 16.
                    if (setting.Setup.General.SamplingMode == Scope.SamplingMode.Pulse)
                    {
                        setting.Setup.General.AccumulationStting[ch].Waveforms = setting.Setup.General.AccumulationStting[ch].Averaging;
                    }
                    else
                    {
                        setting.Setup.General.AccumulationStting[ch].Pattern = setting.Setup.General.AccumulationStting[ch].Averaging;
                    }
                }
                else
                {
                    // Channels not using averaging accumulation take the enable flag from the live
                    // channel data instead.
                    setting.Setup.General.AccumulationStting[ch].AveragingEnabled = data[ch].AveragingEnabled;
                }
            }
            setting.Measure.PAM4.OptimizeTDECQHistogramEnabled = data.OptimizeTDECQHistogramEnabled;
            // The single NoiseCoefficient comes from the live active data; the < 65 step later
            // copies it to every channel.
            setting.Measure.PAM4.NoiseCoefficient = data.Active.NoiseCoefficient;
        }

        // ver62 : オプション容量を増やした為、互換性を失う。設定ファイルをとりあえず貯める
        private static void ConvertSetting_Ver61_to_Ver62(ScopeSaveSetting setting, ScopeData data)
        {
            foreach (var ch in Scope.ChannelArray)
            {
                // The newer wavelength slots have no stored values, so the SMF user slots and the
                // SMF 850nm VCSEL slot take the live 1550nm conversion gain, while the MMF user
                // slots take the live 850nm gain.
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthSMF850nmVCSEL, data[ch].GetConversionGain(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthSMFUser2, data[ch].GetConversionGain(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthSMFUser3, data[ch].GetConversionGain(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthSMFUser4, data[ch].GetConversionGain(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthMMFUser2, data[ch].GetConversionGain(Scope.Wavelength.Wavelength850nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthMMFUser3, data[ch].GetConversionGain(Scope.Wavelength.Wavelength850nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetConversionGain(Scope.Wavelength.WavelengthMMFUser4, data[ch].GetConversionGain(Scope.Wavelength.Wavelength850nm));

                // Responsivity follows the same split: SMF slots from the live 1550nm value, MMF
                // slots from the live 850nm value.
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthSMF850nmVCSEL, data[ch].GetResponsivity(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthSMFUser2, data[ch].GetResponsivity(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthSMFUser3, data[ch].GetResponsivity(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthSMFUser4, data[ch].GetResponsivity(Scope.Wavelength.Wavelength1550nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthMMFUser2, data[ch].GetResponsivity(Scope.Wavelength.Wavelength850nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthMMFUser3, data[ch].GetResponsivity(Scope.Wavelength.Wavelength850nm));
                setting.AmplitudeOE.OE.OESetting[ch].SetResponsivity(Scope.Wavelength.WavelengthMMFUser4, data[ch].GetResponsivity(Scope.Wavelength.Wavelength850nm));
            }
        }

        // ver63 : AdjustmentLimitの追加
        private static void ConvertSetting_Ver62_to_Ver63(ScopeSaveSetting setting, ScopeData data)
        {
            // AdjustmentLimit is taken from the live data.
            setting.Measure.PAM4.AdjustmentLimit = data.AdjustmentLimit;
        }

        // ver64 : FiberEmulationの有効／無効とPackagingRateの追加
        private static void ConvertSetting_Ver63_to_Ver64(ScopeSaveSetting setting, ScopeData data)
        {
            foreach (var ch in Scope.ChannelArray)
            {
                // Both fiber emulation fields come from the live per-channel data.
                setting.Measure.PAM4.TDECQ[ch].FiberEmulationFilterEnable = data[ch].FiberEmulationFilterEnable;
                setting.Measure.PAM4.TDECQ[ch].FiberEmulationFilterRate = data[ch].FiberEmulationFilterRate;
            }
        }

        // ver65 : CH単位のNoiseCoefficient
        private static void ConvertSetting_Ver64_to_Ver65(ScopeSaveSetting setting, ScopeData data)
        {
            // A new dictionary replaces any existing one, so every channel starts from the one
            // file-wide NoiseCoefficient.
            setting.Measure.PAM4.ChannelNoiseCoefficient = new SerializeDictionary<Scope.Channel, double>();

            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.PAM4.ChannelNoiseCoefficient[ch] = setting.Measure.PAM4.NoiseCoefficient;
            }
        }

        // ver80 : SamplesPerUIの計算方法変更／CH単位のNoiseCoefficientMode
        private static void ConvertSetting_Ver6x_to_Ver80(ScopeSaveSetting setting, ScopeData data)
        {
            // Sampling rate type and samples per UI are taken from the live data, not recomputed
            // from the file, and each channel's noise coefficient mode comes from the live channel
            // data.
            setting.Setup.General.SamplingRateType = data.SamplingRateType;
            setting.Setup.General.SamplesPerUI = data.SamplesPerUI;
            setting.Measure.PAM4.ChannelNoiseCoefficientMode = new SerializeDictionary<Scope.Channel, Scope.NoiseCoefficientMode>();

            foreach (var ch in Scope.ChannelArray)
            {
                setting.Measure.PAM4.ChannelNoiseCoefficientMode[ch] = data[ch].NoiseCoefficientMode;
            }
        }

        private static void ConvertSetting_Ver80_to_Ver81(ScopeSaveSetting setting, ScopeData data)
        {
            foreach (var ch in Scope.ChannelArray)
            {
                // The precursor count changes only for channels whose tap calculation is
                // AutoFitSimple with a TapCount of 6 or more; other channels keep their stored
                // value.
                if (setting.Measure.PAM4.TDECQ[ch].TapCalculateSetting == Scope.TapCalculateSetting.AutoFitSimple
                 && setting.Measure.PAM4.TDECQ[ch].TapCount >= 6)
                {
                    // Post:12CONFIG -> 10CONFIG
                    setting.Measure.PAM4.TDECQ[ch].NumberOfPrecursors = 3;
                }
            }
        }
        #endregion

        #region ----- Option check -----
        /// <summary>
        /// Files at version 80 or above use the 16-bit layout in IsReadSettingOptionV8. Older files
        /// use a 7-bit layout whose bit positions differ: jitter, for instance, is 0x4 there but
        /// 0x40 in V8.
        /// </summary>
        bool IsReadSettingOption(Int64 option)
        {
            var retval = false;

            // 読込む設定ファイルの Ver.IV以 降は、CTLEを含めたオプション比較へ
            if (80L <= ReadSettingsVersionNumber)
            {
                retval = IsReadSettingOptionV8(option);
            }
            else
            {
                // The debug flag chooses the variant that compares bit 0x2 against a combined
                // electrical-optical and PAM4 condition instead of MMF emulation.
                if (DebugForm.IsJudge60GHzScopeOption)
                {
                    retval = IsReadSettingOptionV7Debug(option);
                }
                else
                {
                    // CTLEを含めないオプション確認
                    retval = IsReadSettingOptionV7(option);
                }
            }

            return retval;
        }

        private bool IsReadSettingOptionV7Debug(Int64 option)
        {
            bool retval = true;

            // For every bit after the first, "(bit != installed) && !installed" reduces to "the
            // file has the bit set but the option is not installed", so a file using fewer options
            // than the instrument still loads. The first bit must match exactly in both
            // directions. Example: option 0x5 sets bits 0x1 and 0x4; it is rejected if 26G CRU is
            // not installed, or if jitter sampling mode is absent.
            bool mask1bit = ((option & 0x0000000000000001) != 0);
            bool mask2bit = ((option & 0x0000000000000002) != 0);
            bool mask3bit = ((option & 0x0000000000000004) != 0);
            bool mask4bit = ((option & 0x0000000000000008) != 0);
            bool mask5bit = ((option & 0x0000000000000010) != 0);
            bool mask6bit = ((option & 0x0000000000000020) != 0);
            bool mask7bit = ((option & 0x0000000000000040) != 0);

            // Bit 0x2 here is checked against both electrical-optical measurement and the PAM4
            // signal type being available.
            var bDisplayEqualizer = ScopeOptionManager.Instance.IsMeasureElectricalOptical
                                    && ScopeOptionManager.Instance.IsSettingSignalTypePAM4;

            // 読込む設定ファイルにJitter解析が含まれていて
            // デバッグアプリにJitter解析のオプションが無いとき、
            // もしくは読込む設定ファイルにJitter解析が含まれていなくて
            // デバッグアプリにJitter解析のオプションがあるとときは
            // 読み込まない。

            // 読込む設定ファイルに26Gのオプションが含まれていて
            // デバッグアプリに26Gオプションが無いとき、
            // もしくは読込む設定ファイルに26Gのオプションが含まれていなくて
            // デバッグアプリに26Gオプションがあるとときは
            // 読み込まない。
            if ((mask1bit != ScopeOptionManager.Instance.IsCRU26G)
             || ((mask2bit != bDisplayEqualizer) && !bDisplayEqualizer)
             || ((mask3bit != ScopeOptionManager.Instance.IsSettingSamplingModeJitter) && !ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
             || ((mask4bit != ScopeOptionManager.Instance.IsCRU53G) && !ScopeOptionManager.Instance.IsCRU53G)
             || ((mask5bit != ScopeOptionManager.Instance.CRUExtInstalled) && !ScopeOptionManager.Instance.CRUExtInstalled)
             || ((mask6bit != ScopeOptionManager.Instance.IsMeasureElectricalEqualizer) && !ScopeOptionManager.Instance.IsMeasureElectricalEqualizer)
             || ((mask7bit != ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF) && !ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF))
            {
                // Any single mismatch rejects the whole file.
                retval = false;
            }

            return retval;
        }

        // CTLE、OE、広帯域を含まないオプション確認
        private bool IsReadSettingOptionV7(Int64 option)
        {
            bool retval = true;

            // Same rules as the debug variant, except that bit 0x2 is checked against MMF
            // emulation.
            bool mask1bit = ((option & 0x0000000000000001) != 0);
            bool mask2bit = ((option & 0x0000000000000002) != 0);
            bool mask3bit = ((option & 0x0000000000000004) != 0);
            bool mask4bit = ((option & 0x0000000000000008) != 0);
            bool mask5bit = ((option & 0x0000000000000010) != 0);
            bool mask6bit = ((option & 0x0000000000000020) != 0);
            bool mask7bit = ((option & 0x0000000000000040) != 0);

            // 読込む設定ファイルにJitter解析が含まれていて
            // デバッグアプリにJitter解析のオプションが無いとき、
            // もしくは読込む設定ファイルにJitter解析が含まれていなくて
            // デバッグアプリにJitter解析のオプションがあるとときは
            // 読み込まない。

            // 読込む設定ファイルに26Gのオプションが含まれていて
            // デバッグアプリに26Gオプションが無いとき、
            // もしくは読込む設定ファイルに26Gのオプションが含まれていなくて
            // デバッグアプリに26Gオプションがあるとときは
            // 読み込まない。
            if ((mask1bit != ScopeOptionManager.Instance.IsCRU26G)
             || ((mask2bit != ScopeOptionManager.Instance.IsMeasureMMFEmulation) && !ScopeOptionManager.Instance.IsMeasureMMFEmulation)
             || ((mask3bit != ScopeOptionManager.Instance.IsSettingSamplingModeJitter) && !ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
             || ((mask4bit != ScopeOptionManager.Instance.IsCRU53G) && !ScopeOptionManager.Instance.IsCRU53G)
             || ((mask5bit != ScopeOptionManager.Instance.CRUExtInstalled) && !ScopeOptionManager.Instance.CRUExtInstalled)
             || ((mask6bit != ScopeOptionManager.Instance.IsMeasureElectricalEqualizer) && !ScopeOptionManager.Instance.IsMeasureElectricalEqualizer)
             || ((mask7bit != ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF) && !ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF))
            {
                retval = false;
            }

            return retval;
        }

        private bool IsReadSettingOptionV8(Int64 option)
        {
            bool retval = true;

            // The 16-bit layout used for files from version 80 on, with options at different
            // positions from the 7-bit layout.
            bool mask1bit = ((option & 0x0000000000000001) != 0);
            bool mask2bit = ((option & 0x0000000000000002) != 0);
            bool mask3bit = ((option & 0x0000000000000004) != 0);
            bool mask4bit = ((option & 0x0000000000000008) != 0);
            bool mask5bit = ((option & 0x0000000000000010) != 0);
            bool mask6bit = ((option & 0x0000000000000020) != 0);
            bool mask7bit = ((option & 0x0000000000000040) != 0);
            bool mask8bit = ((option & 0x0000000000000080) != 0);
            bool mask9bit = ((option & 0x0000000000000100) != 0);
            bool mask10bit = ((option & 0x0000000000000200) != 0);
            bool mask11bit = ((option & 0x0000000000000400) != 0);
            bool mask12bit = ((option & 0x0000000000000800) != 0);
            bool mask13bit = ((option & 0x0000000000001000) != 0);
            bool mask14bit = ((option & 0x0000000000002000) != 0);
            bool mask15bit = ((option & 0x0000000000004000) != 0);
            bool mask16bit = ((option & 0x0000000000008000) != 0);

            // As in the 7-bit layouts, a middle bit only fails when the file has it set and the
            // option is missing. Both the first bit (26G CRU) and the last bit 0x8000 (60GHz
            // scope) must match exactly, so a file saved with the 60GHz bit cleared is rejected on
            // a 60GHz instrument.
            if ((mask1bit != ScopeOptionManager.Instance.IsCRU26G)
             || ((mask2bit != ScopeOptionManager.Instance.CRUExtInstalled) && !ScopeOptionManager.Instance.CRUExtInstalled)
             || ((mask3bit != ScopeOptionManager.Instance.IsCRU53G) && !ScopeOptionManager.Instance.IsCRU53G)
             || ((mask4bit != ScopeOptionManager.Instance.IsCRU53GPrototype) && !ScopeOptionManager.Instance.IsCRU53GPrototype)
             || ((mask5bit != ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF) && !ScopeOptionManager.Instance.IsMeasureWavelength850nmSMF)
             || ((mask6bit != ScopeOptionManager.Instance.IsMeasureMMFEmulation) && !ScopeOptionManager.Instance.IsMeasureMMFEmulation)
             || ((mask7bit != ScopeOptionManager.Instance.IsSettingSamplingModeJitter) && !ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
             || ((mask8bit != ScopeOptionManager.Instance.IsMeasureElectricalEqualizer) && !ScopeOptionManager.Instance.IsMeasureElectricalEqualizer)
             || ((mask9bit != ScopeOptionManager.Instance.IsMeasureElectricalOptical) && !ScopeOptionManager.Instance.IsMeasureElectricalOptical)
             || ((mask10bit != ScopeOptionManager.Instance.IsSettingSignalTypePAM4) && !ScopeOptionManager.Instance.IsSettingSignalTypePAM4)
             || ((mask11bit != ScopeOptionManager.Instance.IsMeasureOpticallEqualizer) && !ScopeOptionManager.Instance.IsMeasureOpticallEqualizer)
             || ((mask12bit != ScopeOptionManager.Instance.IsSelectVariableFilter) && !ScopeOptionManager.Instance.IsSelectVariableFilter)
             || ((mask13bit != ScopeOptionManager.Instance.IsSelect50GPONFilter) && !ScopeOptionManager.Instance.IsSelect50GPONFilter)
             || ((mask14bit != ScopeOptionManager.Instance.IsSettingLowSNR) && !ScopeOptionManager.Instance.IsSettingLowSNR)
             || ((mask15bit != ScopeOptionManager.Instance.IsSettingFastSampling) && !ScopeOptionManager.Instance.IsSettingFastSampling)
             || (mask16bit != ScopeOptionManager.Instance.Is60GHzScope))
            {
                retval = false;
            }

            return retval;
        }


        /// <summary>
        /// Returns true when channel structure checking is disabled by the debug flag, or when all
        /// four channels' stored ScopeInfo equal the live values.
        /// </summary>
        bool IsSameScopeInfo(SerializeDictionary<Scope.Channel, AppMngWrapper.ScopeInfo> scopeInfo, ScopeData data)
        {
            bool retval = true;

            if (!DebugForm.IsNotConsiderChannelStructure)
            {
                // Only channels A to D are read from the file's dictionary and compared with the
                // live data.
                var ch1ScopeInfo = scopeInfo[Scope.Channel.A];
                var ch2ScopeInfo = scopeInfo[Scope.Channel.B];
                var ch3ScopeInfo = scopeInfo[Scope.Channel.C];
                var ch4ScopeInfo = scopeInfo[Scope.Channel.D];
                // Any single channel differing fails the whole comparison.
                if (ch1ScopeInfo != data[Scope.Channel.A].ScopeInfo
                    || ch2ScopeInfo != data[Scope.Channel.B].ScopeInfo
                    || ch3ScopeInfo != data[Scope.Channel.C].ScopeInfo
                    || ch4ScopeInfo != data[Scope.Channel.D].ScopeInfo)
                {
                    retval = false;
                }
            }

            return retval;
        }

        #endregion
    }
}
