/*
 * Holds display and label settings for saving. These include a label entry per channel and a
 * nested color table keyed first by Scope.Channel and then by Scope.ReferenceEqualizer. The
 * constructor sets up both per-channel maps for every channel in Scope.ChannelArray.
 */
using System;


using System.Windows.Forms;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{

	// Installタブの設定保存項目
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class SetupUtilitiesSaveSetting
	{
		public SetupUtilitiesSaveSetting()
		{
			Label = new SerializeDictionary<Scope.Channel, SetupLabelSaveSetting>();
			ColorID = new SerializeDictionary<Scope.Channel, SerializeDictionary<Scope.ReferenceEqualizer, Scope.ColorID>>();

			foreach (Scope.Channel c in Scope.ChannelArray)
			{
				Label.Add(c, new SetupLabelSaveSetting());
				// Each inner color dictionary starts empty, so no ReferenceEqualizer has a ColorID
				// until one is added; only the outer channel level is filled in advance.
				ColorID[c] = new SerializeDictionary<Scope.ReferenceEqualizer, Scope.ColorID>();
			}
		}
		[DataMember(Order = 0)]
		public bool InverseBackgroundColor { get; set; }
		[DataMember(Order = 1)]
		public bool WaveformOnly { get; set; }
		[DataMember(Order = 2)]
		public Scope.WaveformColorType WaveFormColor { get; set; }
		[DataMember(Order = 3)]
		public Scope.MaskColorType MaskColor { get; set; }
		[DataMember(Order = 4)]
		public bool PresetInformation { get; set; }
		[DataMember(Order = 5)]
		public SerializeDictionary<Scope.Channel, SetupLabelSaveSetting> Label { get; set; }

		/// <summary>
		/// RefTraceChannel uses the type Scope.Channels, which differs from the Scope.Channel keys
		/// used by the dictionaries.
		/// </summary>
		[DataMember(Order = 6)]
		public Scope.Channels RefTraceChannel { get; set; }

		[DataMember(Order = 7)]
		public SerializeDictionary<Scope.Channel, SerializeDictionary<Scope.ReferenceEqualizer, Scope.ColorID>> ColorID { get; set; }

		[DataMember(Order = 8)]
		public bool ValidOverloadWarning { get; set; }

		[DataMember(Order = 9)]
		public bool ValidQuestionableEyeWarning { get; set; }
	}

	// ラベル情報保存用クラス
	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class SetupLabelSaveSetting
	{
		/// <summary>
		/// The label text is a reference type and stays null until set, while X and Y default to 0.
		/// </summary>
		[DataMember(Order = 0)]
		public string Label { get; set; }
		[DataMember(Order = 1)]
		public Int32 X { get; set; }
		[DataMember(Order = 2)]
		public Int32 Y { get; set; }

	}

}
