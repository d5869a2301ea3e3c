/*
 * Holds the accumulation setup as one flat data contract of enums, counts and flags, with Order
 * numbers fixing each value's place in the saved data.
 */
using System;
using System.Windows.Forms;

using System.Runtime.Serialization;


namespace ApplicationWaveForm
{

	// セーブ用クラス
	[Serializable]
	[DataContract(Namespace = "")]
	class SetupAccumulationSaveSetting
	{
		[DataMember(Order = 0)]
		public Scope.AccumulationType AccumulationType { get; set; }
		[DataMember(Order = 1)]
		public Scope.SamplingLimitType LimitType { get; set; }
		[DataMember(Order = 2)]
		public double Time { get; set; }
		/// <summary>
		/// Samples is Int64, while Waveforms, Averaging and Pattern are Int32.
		/// </summary>
		[DataMember(Order = 3)]
		public Int64 Samples { get; set; }
		[DataMember(Order = 4)]
		public Int32 Waveforms { get; set; }
		[DataMember(Order = 5)]
		public Int32 Averaging { get; set; }
		[DataMember(Order = 6)]
		public Int32 Pattern { get; set; }
		[DataMember(Order = 7)]
		public bool AveragingEnabled { get; set; }
	}
}
