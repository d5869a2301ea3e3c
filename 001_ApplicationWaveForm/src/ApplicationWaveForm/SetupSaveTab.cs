/*
 * Saves a single setup value, CaptureDataSamplesPerUI, as an Int32 data contract member.
 */
using System;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{

	[Serializable]
	[DataContractAttribute(Namespace = "")]
	class SetupSaveTabSaveSetting
	{
		public SetupSaveTabSaveSetting()
		{

		}

		[DataMember(Order = 0)]
		public Int32 CaptureDataSamplesPerUI { get; set; }
	}

}
