using System;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
	using Lib;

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
