/*
 * Chooses the sampling-rate setting sent to the scope firmware, based on the user's choice, the
 * fast coherent eye mode and, in Auto, the measured optical power of the input channels. The
 * public update methods store the user value as a ScopeData parameter and then call
 * UpdateSamplingRateTypeFirm, which packs the variable rate and the type into one firmware value
 * and logs it. All methods share the ScopeData given to the constructor. A shared debug flag can
 * turn a 150k request into 600k when fast coherent eye sampling is valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm {
	internal class SamplingRate {
		/// <summary>
		/// Thresholds are given in dBm and converted once to mW with 10^(dBm/10): -3 dBm is about
		/// 0.501 mW, -30 dBm is 0.001 mW and -40 dBm is 0.0001 mW.
		/// </summary>
		private static readonly double ThresholdSamplingRateAveragePowerDBM = -3;
		private static readonly double ThresholdSamplingRateAveragePowerMW = Math.Pow(10, ThresholdSamplingRateAveragePowerDBM / 10);
		private static readonly double ThresholdInputChannelAveragePowerDBM = -30;
		private static readonly double ThresholdInputChannelAveragePowerMW = Math.Pow(10, ThresholdInputChannelAveragePowerDBM / 10);
		/// <summary>
		/// Used when no enabled channel passes the input threshold; at 0.0001 mW it is below the
		/// 600k threshold, so Auto then resolves to 150k.
		/// </summary>
		private static readonly double AllNoneInputPowerDBM = -40;
		private static readonly double AllNoneInputPowerMW = Math.Pow(10, AllNoneInputPowerDBM / 10);

		/// <summary>
		/// Raised with AllChannels only after UpdateSamplingRateType makes a real change; a null
		/// value means no listener.
		/// </summary>
		public Action<Scope.Channels> ActionParamChangedSampling;

		private ScopeData mData;

		public SamplingRate(ScopeData data) {
			this.mData = data;
		}

		/// <summary>
		/// Refuses when fast sampling is not set and reports NoChange for the same value, so
		/// listeners fire only on a real change; Auto is not sent to firmware here.
		/// </summary>
		public ScopeError UpdateSamplingRateType(Scope.SamplingRateType value) {
			if(!mData.IsSettingFastSampling()) {
				return ScopeError.CanNotSet;
			}

			if(mData.SamplingRateType==value) {
				return ScopeError.NoChange;
			}

			UpdateSamplingRateTypeApp(value);
			UpdateSamplingRateTypeSetting();

			if(ActionParamChangedSampling != null) {
				ActionParamChangedSampling(Scope.Channels.AllChannels);
			}

			return ScopeError.None;
		}

		public void UpdateSamplingRateTypeApp(Scope.SamplingRateType value) {
			mData.GetParameter(ScopeParameterID.SamplingRateType).SetValue((int)value);
		}

		/// <summary>
		/// Resolves Auto into a concrete firmware rate, and only on scopes with the 60 GHz option;
		/// for a fixed rate, only the log is written.
		/// </summary>
		public void UpdateSamplingRateTypeSampling() {
			if(!ScopeOptionManager.Instance.Is60GHzScope) {
				return;
			}

			Scope.SamplingRateType firmSamplingRateType = mData.SamplingRateType;

			if(mData.SamplingRateType == Scope.SamplingRateType.Auto) {
				//計測の際は必ず 600k でキャプチャしている為、計測実行時は Auto の処理が必要
				if(IsValid600kHzSampling()) {
					// When 600k is allowed, the weakest input channel's power decides; otherwise
					// 150k is the only choice.
					firmSamplingRateType = GetFirmSamplingRateAuto(); ;
				} else {
					firmSamplingRateType = Scope.SamplingRateType.Samples150k;
				}
				UpdateSamplingRateTypeFirm(firmSamplingRateType);
			}
			ScopeLogInterface.GetInstance().OutputSamplingRateLog((short)mData.Firmware.SamplingRateType);
		}

		public void UpdateVariableSamplingRate(int variableSamplingRate) {
			// Only the low 12 bits are kept (0x1234 becomes 0x234); the firmware word is rewritten
			// only when this masked value differs from the stored one.
			variableSamplingRate = variableSamplingRate & 0x0FFF;
			if(mData.VariableSamplingRate != variableSamplingRate) {
				mData.VariableSamplingRate = variableSamplingRate & 0x0FFF;
				this.UpdateSamplingRateTypeFirm(mData.SamplingRateType, mData.VariableSamplingRate);
			}
		}

		/// <summary>
		/// The flag lives in static shared debug data, so the getter and setter affect every
		/// SamplingRate instance alike.
		/// </summary>
		public bool GetParam_AutoConvertSampling150kTo600k() 
		{
			return ApplicationWaveForm.Shared.SharedData.Debug.Sampling150kTo600k;
		}

		public void SetParam_AutoConvertSampling150kTo600k(bool bValid) 
		{
			ApplicationWaveForm.Shared.SharedData.Debug.Sampling150kTo600k = bValid;
		}

		/// <summary>
		/// The caller passes the mode as it was before the change; the current mode is read from
		/// ScopeData, and only a transition between the two triggers work.
		/// </summary>
		public void InnerUpdateSamplingRate(bool isFastCoherentEyeBefore) {
			bool isFastCoherentEye = mData.IsFastCoherentEyeMode;

			//FastCoherentEye=>通常モード
			if(isFastCoherentEyeBefore && !isFastCoherentEye) {
				// 600k is valid only in fast coherent eye mode, so the stored choice drops to 150k
				// before it is resent.
				if(mData.SamplingRateType == Scope.SamplingRateType.Samples600k) {
					UpdateSamplingRateTypeApp(Scope.SamplingRateType.Samples150k);
				}
				UpdateSamplingRateTypeSetting();
			}
			//通常モード=>FastCoherentEye
			else if(!isFastCoherentEyeBefore && isFastCoherentEye) {
				// On entering the mode, a stored 150k is resent only when auto-convert is on, so
				// that UpdateSamplingRateTypeFirm can raise it to 600k.
				if(GetParam_AutoConvertSampling150kTo600k() && mData.SamplingRateType == Scope.SamplingRateType.Samples150k) {
					UpdateSamplingRateTypeSetting();
				}
			}
		}

		/// <summary>
		/// Auto has no fixed firmware value, so it is skipped here and resolved by
		/// UpdateSamplingRateTypeSampling.
		/// </summary>
		public void UpdateSamplingRateTypeSetting() {
			if(mData.SamplingRateType != Scope.SamplingRateType.Auto) {
				this.UpdateSamplingRateTypeFirm(mData.SamplingRateType, mData.VariableSamplingRate);
			}
		}

		private void UpdateSamplingRateTypeFirm(Scope.SamplingRateType value) {
			this.UpdateSamplingRateTypeFirm(value, mData.VariableSamplingRate);
		}

		public bool IsValid600kHzSampling() {
			return mData.IsFastCoherentEyeMode && mData.IsSettingFastSampling();
		}

		private void UpdateSamplingRateTypeFirm(Scope.SamplingRateType value, int variableSamplingRate) {
			if(this.GetParam_AutoConvertSampling150kTo600k()) {
				//FCE系设定で150kは600kに変換
				if(this.IsValid600kHzSampling() && value == Scope.SamplingRateType.Samples150k) {
					value = Scope.SamplingRateType.Samples600k;
				}
			}
			// The variable rate goes in bits 4 and up and the type in the low 4 bits: a variable
			// rate of 5 with a type value of 1 gives (5 << 4) | 1 = 81.
			int firmSamplingRate = (variableSamplingRate << 4) | (int)value;
			mData.Firmware.SamplingRateType = (Scope.SamplingRateType)firmSamplingRate;
			ScopeLogInterface.GetInstance().OutputSamplingRateLog((short)firmSamplingRate);
		}

		private Scope.SamplingRateType GetFirmSamplingRateAuto() {
			double inputChannelAveragePower = this.GetAveragePowerUsedJudgingSamplingRate();
			Scope.SamplingRateType firmSamplingRateType = GetSamplingRatePower(inputChannelAveragePower);
			return firmSamplingRateType;
		}

		private double GetAveragePowerUsedJudgingSamplingRate() {
			var inputChannelAveragePower = this.CreateInputChannelAveragePowerTable();
			return GetMinInputAveragePower(inputChannelAveragePower);
		}

		private double[] CreateInputChannelAveragePowerTable() {
			List<double> inputChannelAveragePower = new List<double>();

			// Only enabled channels whose power reaches 0.001 mW count as inputs, so dark channels
			// do not drag the minimum down.
			foreach(Scope.Channel targetChannel in Scope.ChannelArray) {
				double averagePower = 0;
				if(mData[targetChannel].Enabled && this.IsInputChannel(targetChannel,out averagePower)) {
					inputChannelAveragePower.Add(averagePower);
				}
			}
			return inputChannelAveragePower.ToArray();
		}

		private bool IsInputChannel(Scope.Channel targetChannel, out double averagePower) {
			// The raw optical power is scaled by 1/100000 for comparison with the mW thresholds; a
			// raw value of 50000 gives 0.5 mW.
			averagePower = mData.Firmware[targetChannel].OpticalPower / 100000.0;
			bool isInputChannel;

			if(SamplingRate.ThresholdInputChannelAveragePowerMW <= averagePower) {
				isInputChannel = true;
			} else {
				isInputChannel = false;
			}
			return isInputChannel;
		}

		private double GetMinInputAveragePower(double[] inputChannelAveragePower) {
			double minAveragePower;

			if(inputChannelAveragePower.Length != 0) {
				// The weakest input decides: powers of 0.8 and 0.3 mW give 0.3, which is below
				// 0.501, so the rate is 150k.
				minAveragePower = inputChannelAveragePower.Min();
			} else {
				minAveragePower = AllNoneInputPowerMW;
			}
			return minAveragePower;
		}

		private Scope.SamplingRateType GetSamplingRatePower(double averagePower) {
			Scope.SamplingRateType samplingRateType;

			// A power at or above about 0.501 mW, including exact equality, selects 600k.
			if(SamplingRate.ThresholdSamplingRateAveragePowerMW <= averagePower) {
				samplingRateType = Scope.SamplingRateType.Samples600k;
			} else {
				samplingRateType = Scope.SamplingRateType.Samples150k;
			}
			return samplingRateType;
		}

		public bool IsModeAutoConvertSampling150kTo600k() {
			bool result = false;
			// The low 4 bits of the firmware word hold the type actually sent; the result is true
			// when the user chose 150k but that nibble is 2 under the auto-convert conditions.
			int actualSampling = ((int)(mData.Firmware.SamplingRateType) & 0x0F);
			if(this.GetParam_AutoConvertSampling150kTo600k() && this.IsValid600kHzSampling() && mData.SamplingRateType == Scope.SamplingRateType.Samples150k && actualSampling == 2) {
				result = true;
			}
			return result;
		}
	}
}
