/*
 * Reads instrument settings from an INI file once, in the constructor, and exposes each one as an
 * IniFileSetting that pairs a Valid flag with a typed value. Every read goes through one shared
 * 255-character buffer. A read replaces the pre-built invalid default only when the key yields
 * text and, for most numeric keys, when that text also parses. Boolean keys are true only for the
 * exact text "TRUE". A few keys fall back to fixed defaults or clamp out-of-range input. Callers
 * read the results through get-only properties that do not change after construction.
 */
using System.Linq;
using System.Text;
namespace ApplicationWaveForm
{
	/// <summary>
	/// iniファイル設定読み込みを扱うクラス
	/// </summary>
	internal class ScopeIniFileSettings
	{
		/// <summary>
		/// Holds one entry per element of Scope.ChannelArray, indexed by the channel's integer
		/// value; an entry stays invalid until its matching ScopeInfoCh key parses.
		/// </summary>
		private IniFileSetting<AppMngWrapper.ScopeInfo>[] scopeInfos;

		public ScopeIniFileSettings(string filePath)
		{
			// Every slot is filled with an invalid setting first, so a channel whose key is
			// missing or unparsable still has a non-null entry.
			this.scopeInfos = new IniFileSetting<AppMngWrapper.ScopeInfo>[Scope.ChannelArray.Count()];
			for (var i = 0; i < Scope.ChannelArray.Count(); i++)
			{
				this.scopeInfos[i] = new IniFileSetting<AppMngWrapper.ScopeInfo>();
			}
			// Each property starts as an invalid default, so a key that is absent or fails to
			// parse leaves Valid false and Value at default(T).
			this.PrecisionTriggerInstalled = new IniFileSetting<bool>();
			// SamplingModeSelect is the only default here that is Valid and true. A present key
			// replaces it, and any text other than "TRUE" turns it false.
			this.SamplingModeSelect = new IniFileSetting<bool>(true, true);
			this.SaveImageDivideRatioDetect = new IniFileSetting<bool>();
			this.NRZAutoScaleAmplitudeBaseLine = new IniFileSetting<double>();
			this.PAM4AutoScaleAmplitudeBaseCell = new IniFileSetting<double>();
			this.OvershootAutoScaleAmplitudeBaseCell = new IniFileSetting<double>();
			this.CRUDebugMode = new IniFileSetting<bool>();
			this.CRUDebugRateMax = new IniFileSetting<long>();
			this.CRUDebugRateMin = new IniFileSetting<long>();
			this.ExternalCRUDebugRateHigherMax = new IniFileSetting<int>();
			this.ExternalCRUDebugRateHigherMin = new IniFileSetting<int>();
			this.ExternalCRUDebugRateLowerMax = new IniFileSetting<int>();
			this.ExternalCRUDebugRateLowerMin = new IniFileSetting<int>();
			this.TDECQDebugMode = new IniFileSetting<bool>();
			this.SNRTEK = new IniFileSetting<bool>();
			this.NoisePreserveOFF = new IniFileSetting<bool>();
			this.RemoteNonInvokeDebugMode = new IniFileSetting<bool>();
			this.OpticalHighPowerBiasMode = new IniFileSetting<int>();
			this.OpticalHighPowerThreshold = new IniFileSetting<int>();
			this.CoefficientTDECQOmit = new IniFileSetting<int>();
			this.OpticalHighPowerOffsetRatio = new IniFileSetting<double>();
			this.OpticalHighPowerDefinedOffset = new IniFileSetting<int>();
			this.PreEqualizerDisableMode = new IniFileSetting<bool>();
			this.RandomDitherDisableMode = new IniFileSetting<bool>();
			this.LinearityCorectionEnableMode = new IniFileSetting<bool>();
			this.SearchOuterExRAndCrossingLoopMode = new IniFileSetting<bool>();
			this.TapCalculatePhaseSearchLargeTDECQSkipDisabled = new IniFileSetting<bool>();
			this.AdditionalElectricalFilterEnabled = new IniFileSetting<bool>();
			this.TDECQHistogramVersion = new IniFileSetting<Scope.TDECQHistogramVersion>();

			//Valid フラグの判定については、キーが未定義の場合は、値が""になることを利用して行っています
			//たまたま""以外で初期化される可能性があるものについては、Validのフラグを明示的に指定しています
			var tempStringBuilder = new StringBuilder(255);
			// This is the shared out target for Enum.TryParse; its value is used only when the
			// parse succeeds.
			var scopeInfo = AppMngWrapper.ScopeInfo.None;
			foreach (var channel in Scope.ChannelArray)
			{
				var section = "Scope";
				var key = "ScopeInfoCh";
				var valueChannels = channel.ToChannels();
				// The key name is ScopeInfoCh followed by the ToChannels() value as text, and text
				// longer than the buffer capacity is cut off. Enum.TryParse is case-sensitive here
				// and also accepts numeric text; a failed parse keeps the pre-filled invalid
				// entry.
				if (Win32APIWrapper.GetPrivateProfileString(section, key + valueChannels.ToString(), "", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
					&& System.Enum.TryParse(tempStringBuilder.ToString(), out scopeInfo))
				{
					// Indexing by (int)channel requires each channel's integer value to lie
					// between 0 and ChannelArray.Count()-1, matching the array size.
					scopeInfos[(int)channel] = new IniFileSetting<AppMngWrapper.ScopeInfo>(true, scopeInfo);
				}
			}
			// A positive return means the key produced text. The comparison with "TRUE" is exact
			// and case-sensitive, so "true" or "True" gives Valid true with Value false.
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "PrecisionTriggerInstalled", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.PrecisionTriggerInstalled = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "SamplingModeSelect", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.SamplingModeSelect = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "SaveImageDivideRatioDetect", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.SaveImageDivideRatioDetect = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			double d;
			// double.TryParse uses the current culture, so the decimal separator follows the
			// machine's locale; text that does not parse leaves the setting invalid.
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "NRZAutoScaleAmplitudeBaseLine", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& double.TryParse(tempStringBuilder.ToString(), out d))
			{
				this.NRZAutoScaleAmplitudeBaseLine = new IniFileSetting<double>(true, d);
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "PAM4AutoScaleAmplitudeBaseCell", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& double.TryParse(tempStringBuilder.ToString(), out d))
			{
				this.PAM4AutoScaleAmplitudeBaseCell = new IniFileSetting<double>(true, d);
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "OvershootAutoScaleAmplitudeBaseCell", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& double.TryParse(tempStringBuilder.ToString(), out d))
			{
				this.OvershootAutoScaleAmplitudeBaseCell = new IniFileSetting<double>(true, d);
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRUDebug", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.CRUDebugMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// Unlike the TryParse reads, the CRU rate keys are converted with Convert. Non-numeric
			// or out-of-range text therefore throws FormatException or OverflowException out of
			// the constructor instead of leaving the setting invalid.
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURateMax", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				// The CRU rate limits are Int64, while the external ones below are Int32, so a
				// value above Int32.MaxValue fits only here.
				this.CRUDebugRateMax = new IniFileSetting<long>(true, System.Convert.ToInt64(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURateMin", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.CRUDebugRateMin = new IniFileSetting<long>(true, System.Convert.ToInt64(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURate53GMax", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				// The ExternalCRUDebugRateHigher pair is read from the CRURate53G keys, and the
				// Lower pair below from the CRURate26G keys.
				this.ExternalCRUDebugRateHigherMax = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURate53GMin", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.ExternalCRUDebugRateHigherMin = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURate26GMax", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.ExternalCRUDebugRateLowerMax = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "CRURate26GMin", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.ExternalCRUDebugRateLowerMin = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "TDECQDebug", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.TDECQDebugMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "SNRTEK", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.SNRTEK = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "RemoteNonInvoke", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.RemoteNonInvokeDebugMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// NoisePreserveOFF is filled from the PNoise key in the System section.
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "PNoise", "", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.NoisePreserveOFF = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// These four Mask keys pass a non-empty default, so the read returns text even when
			// the key is absent and the setting is always Valid. For example, a missing
			// MaskMarginOptimize2 yields Valid true with Value 1, and the other three yield 0.
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "MaskMarginOptimize1", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.MaskMarginOptimize1 = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "MaskMarginOptimize2", "1", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.MaskMarginOptimize2 = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "MaskZeroLevelOffset", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.MaskZeroLevelOffset = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			if (0 < Win32APIWrapper.GetPrivateProfileString("Scope", "MaskOneLevelOffset", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.MaskOneLevelOffset = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
			// This is the shared out target for the int.TryParse reads; a failed parse keeps the
			// earlier invalid default.
			int i32;
			// These reads pass string.Empty as the default, so a missing key and an unparsable
			// value both keep Valid false.
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "OpticalHighPowerBiasMode", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& int.TryParse(tempStringBuilder.ToString(), out i32))
			{
				this.OpticalHighPowerBiasMode = new IniFileSetting<int>(true, i32);
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "OpticalHighPowerThreshold", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& int.TryParse(tempStringBuilder.ToString(), out i32))
			{
				this.OpticalHighPowerThreshold = new IniFileSetting<int>(true, i32);
			}
			// Among the OpticalHighPower keys, only the offset ratio is parsed as a double.
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "OpticalHighPowerOffsetRatio", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& double.TryParse(tempStringBuilder.ToString(), out d))
			{
				this.OpticalHighPowerOffsetRatio = new IniFileSetting<double>(true, d);
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "OpticalHighPowerDefinedOffset", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& int.TryParse(tempStringBuilder.ToString(), out i32))
			{
				this.OpticalHighPowerDefinedOffset = new IniFileSetting<int>(true, i32);
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "PreEqualizerDisableMode", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.PreEqualizerDisableMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "RandomDitherDisableMode", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.RandomDitherDisableMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// The property LinearityCorectionEnableMode is filled from the key
			// LinearityCorrectionEnable.
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "LinearityCorrectionEnable", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.LinearityCorectionEnableMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "SearchOuterExRAndCrossingLoopMode", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.SearchOuterExRAndCrossingLoopMode = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "TapCalculatePhaseSearchLargeTDECQSkipDisabled", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.TapCalculatePhaseSearchLargeTDECQSkipDisabled = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// Vph values are hexadecimal, so "1F" gives 31. The default "0" makes the read always
			// return text, so Valid is set only when the text is not exactly "0". A missing key
			// gives Valid false with Value 0, while "00" gives Valid true with Value 0. Non-hex
			// text throws FormatException.
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "VphMax", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.VphMax = new IniFileSetting<int>(tempStringBuilder.ToString() != "0", System.Convert.ToInt32(tempStringBuilder.ToString(), 16));
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "VphMin", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.VphMin = new IniFileSetting<int>(tempStringBuilder.ToString() != "0", System.Convert.ToInt32(tempStringBuilder.ToString(), 16));
			}
			if (Win32APIWrapper.GetPrivateProfileString("Scope", "VphStep", "0", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.VphStep = new IniFileSetting<int>(tempStringBuilder.ToString() != "0", System.Convert.ToInt32(tempStringBuilder.ToString(), 16));
			}
			if (Win32APIWrapper.GetPrivateProfileString("System", "AdditionalElectricalFilterEnabled", "", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				this.AdditionalElectricalFilterEnabled = new IniFileSetting<bool>(true, tempStringBuilder.ToString() == "TRUE");
			}
			// Only the exact texts "None", "V070210" and "V070225" map to their named versions.
			// Any other present text, including a different case, selects Latest with Valid true.
			if (Win32APIWrapper.GetPrivateProfileString("System", "TDECQHistogramVersion", "", tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0)
			{
				Scope.TDECQHistogramVersion version
					= tempStringBuilder.ToString() == "None" ? Scope.TDECQHistogramVersion.None
					: tempStringBuilder.ToString() == "V070210" ? Scope.TDECQHistogramVersion.V070210_Threshold
					: tempStringBuilder.ToString() == "V070225" ? Scope.TDECQHistogramVersion.V070225_Stdev
					: Scope.TDECQHistogramVersion.Latest;
				this.TDECQHistogramVersion = new IniFileSetting<Scope.TDECQHistogramVersion>(true, version);
			}
			// A parsed coefficient from 1 to 9 is kept. Zero, negatives and 10 or more are
			// replaced by 1 with Valid still true, so 12 becomes 1. Non-integer text leaves Valid
			// false with Value 0.
			if (Win32APIWrapper.GetPrivateProfileString("System", "TDECQCoefficient", string.Empty, tempStringBuilder, tempStringBuilder.Capacity, filePath) > 0
				&& int.TryParse(tempStringBuilder.ToString(), out i32))
			{
				if (0 < i32 && i32 < 10)
				{
					this.CoefficientTDECQOmit = new IniFileSetting<int>(true, i32);
				}
				else
				{
					this.CoefficientTDECQOmit = new IniFileSetting<int>(true, 1);
				}
			}
			// The default "-1" makes this read always return text, so TapSetOne is always Valid
			// and is -1 when the key is absent; non-numeric text throws FormatException.
			if (0 < Win32APIWrapper.GetPrivateProfileString("System", "TapSetOne", "-1", tempStringBuilder, tempStringBuilder.Capacity, filePath))
			{
				this.TapSetOne = new IniFileSetting<int>(true, System.Convert.ToInt32(tempStringBuilder.ToString()));
			}
		}

		/// <summary>
		/// Returns a shallow copy of the array so callers cannot swap the stored entries; the
		/// entries themselves are shared but expose only private setters.
		/// </summary>
		public IniFileSetting<AppMngWrapper.ScopeInfo>[] ScopeInfos
		{
			get
			{
				return (IniFileSetting<AppMngWrapper.ScopeInfo>[])this.scopeInfos.Clone();
			}
		}
		/// <summary>
		/// All settings below are fixed by the constructor, and their private setters keep them
		/// read-only to callers.
		/// </summary>
		public IniFileSetting<bool> PrecisionTriggerInstalled { get; private set; }
		public IniFileSetting<bool> SamplingModeSelect { get; private set; }
		public IniFileSetting<bool> SaveImageDivideRatioDetect { get; private set; }
		public IniFileSetting<double> NRZAutoScaleAmplitudeBaseLine { get; private set; }
		public IniFileSetting<double> PAM4AutoScaleAmplitudeBaseCell { get; private set; }
		public IniFileSetting<double> OvershootAutoScaleAmplitudeBaseCell { get; private set; }
		public IniFileSetting<bool> CRUDebugMode { get; private set; }
		public IniFileSetting<long> CRUDebugRateMax { get; private set; }
		public IniFileSetting<long> CRUDebugRateMin { get; private set; }
		public IniFileSetting<int> ExternalCRUDebugRateHigherMax { get; private set; }
		public IniFileSetting<int> ExternalCRUDebugRateHigherMin { get; private set; }
		public IniFileSetting<int> ExternalCRUDebugRateLowerMax { get; private set; }
		public IniFileSetting<int> ExternalCRUDebugRateLowerMin { get; private set; }
		public IniFileSetting<bool> TDECQDebugMode { get; private set; }
		public IniFileSetting<bool> SNRTEK { get; private set; }
		public IniFileSetting<bool> RemoteNonInvokeDebugMode { get; private set; }
		public IniFileSetting<bool> NoisePreserveOFF { get; private set; }
		public IniFileSetting<int> MaskMarginOptimize1 { get; private set; }
		public IniFileSetting<int> MaskMarginOptimize2 { get; private set; }
		public IniFileSetting<int> MaskZeroLevelOffset { get; private set; }
		public IniFileSetting<int> MaskOneLevelOffset { get; private set; }
		public IniFileSetting<int> OpticalHighPowerBiasMode { get; private set; }
		public IniFileSetting<int> OpticalHighPowerThreshold { get; private set; }
		public IniFileSetting<double> OpticalHighPowerOffsetRatio { get; private set; }
		public IniFileSetting<int> OpticalHighPowerDefinedOffset { get; private set; }
		public IniFileSetting<int> CoefficientTDECQOmit { get; private set; }
		public IniFileSetting<bool> PreEqualizerDisableMode { get; private set; }
		public IniFileSetting<bool> RandomDitherDisableMode { get; private set; }
		public IniFileSetting<bool> LinearityCorectionEnableMode { get; private set; }
		public IniFileSetting<bool> SearchOuterExRAndCrossingLoopMode { get; private set; }
		public IniFileSetting<bool> TapCalculatePhaseSearchLargeTDECQSkipDisabled { get; private set; }
		public IniFileSetting<int> TapSetOne { get; private set; }
		public IniFileSetting<int> VphMax { get; private set; }
		public IniFileSetting<int> VphMin { get; private set; }
		public IniFileSetting<int> VphStep { get; private set; }
		public IniFileSetting<bool> AdditionalElectricalFilterEnabled { get; private set; }
		public IniFileSetting<Scope.TDECQHistogramVersion> TDECQHistogramVersion { get; private set; }

		/// <summary>
		/// Pairs a value with a flag that tells whether the value came from the INI file or, for a
		/// few keys, from a chosen default. This lets callers tell a real 0 or false from an unset
		/// key.
		/// </summary>
		public class IniFileSetting<T>
		{
			public bool Valid { get; private set; }
			public T Value { get; private set; }
			/// <summary>
			/// The unset state is Valid false with Value default(T), for example 0 or false.
			/// </summary>
			public IniFileSetting()
			{
				this.Valid = false;
				this.Value = default(T);
			}
			/// <summary>
			/// Valid is taken as given and is not derived from the value; the Vph reads, for
			/// instance, compute it from the text.
			/// </summary>
			public IniFileSetting(bool valid, T value)
			{
				this.Valid = valid;
				this.Value = value;
			}
		}
	}
}
