/*
 * Holds the amplitude and OE settings in a form that can be saved and restored through data
 * contract serialization. AmplitudeOESaveSetting pairs one AmplitudeSaveSetting with one
 * OESaveSetting. Each of those keeps a dictionary keyed by Scope.Channel, which its constructor
 * fills with one default entry per channel in Scope.ChannelArray. The DataMember Order numbers fix
 * where each value sits in the saved data.
 */
using System;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{

	// セーブ用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class AmplitudeOESaveSetting
	{
		/// <summary>
		/// Both parts are reference types with no initializer, so they stay null until a caller
		/// assigns them.
		/// </summary>
		[DataMember(Order = 0)]
		public AmplitudeSaveSetting Amplitude { get; set; }
		[DataMember(Order = 1)]
		public OESaveSetting OE { get; set; }
	}

	//==================================================================================
	// Amplitudeタブ
	//==================================================================================
	#region Amplitudeタブ

	// 設定保存用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class AmplitudeSaveSetting
	{
		public AmplitudeSaveSetting()
		{
			// One entry per channel goes in up front, so any channel in Scope.ChannelArray can be
			// looked up without a missing-key case; each entry starts at Scale 0, Offset 0 and
			// Attenuation 0.0.
			AmplitudeSetting = new SerializeDictionary<Scope.Channel, AmplitudeChannelSaveSetting>();
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				AmplitudeSetting.Add(c, new AmplitudeChannelSaveSetting());
			}
		}
		[DataMember(Order = 0)]
		public SerializeDictionary<Scope.Channel, AmplitudeChannelSaveSetting> AmplitudeSetting { get; set; }
		[DataMember(Order = 1)]
		public bool Tracking { get; set; }

		[DataMember(Order = 2)]
		public bool ChannelMathEnable { get; set; }
		[DataMember(Order = 3)]
		public Scope.ChannelMathCalculationType DefineFunction { get; set; }
		[DataMember(Order = 4)]
		public Double ChannelMathScale { get; set; }
		[DataMember(Order = 5)]
		public Double ChannelMathOffset { get; set; }
	}

	// 設定保存用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class AmplitudeChannelSaveSetting
	{
		/// <summary>
		/// Scale is unsigned while Offset is signed, so a saved Scale can never be negative.
		/// </summary>
		[DataMember(Order = 0)]
		public UInt32 Scale { get; set; }
		[DataMember(Order = 1)]
		public Int32 Offset { get; set; }
		[DataMember(Order = 2)]
		public double Attenuation { get; set; }
	}
	#endregion

	//==================================================================================
	// OEタブ
	//==================================================================================
	#region OEタブ

	// 保存用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class OESaveSetting
	{
		public OESaveSetting()
		{
			// This is the same per-channel pre-fill as in the amplitude settings, with a default
			// OEChannelSaveSetting for each channel.
			OESetting = new SerializeDictionary<Scope.Channel, OEChannelSaveSetting>();
			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				OESetting.Add(c, new OEChannelSaveSetting());
			}

		}
		[DataMember(Order = 0)]
		public SerializeDictionary<Scope.Channel, OEChannelSaveSetting> OESetting { get; set; }
	}

	#endregion
}
