/*
 * Holds a select-button info value together with an LP array and a byte array, and when disposed
 * it disposes both arrays, the byte array first.
 */
using System;

namespace ApplicationWaveForm
{
	internal class SelectButtonInfo : IDisposable
	{
		public AppMngWrapper.AESELECTBTNINFO Info;
		public SelectButtonInfo(AppMngWrapper.AESELECTBTNINFO selectButtonInfo, packLPArray lpArray, AEByteArray byteArray)
		{
			this.Info = selectButtonInfo;
			this.ByteArray = byteArray;
			this.LPArray = lpArray;
		}

		public void Dispose()
		{
			this.ByteArray.Dispose();
			this.LPArray.Dispose();
		}

		public AEByteArray ByteArray { get; set; }
		public packLPArray LPArray { get; set; }
	}
}
