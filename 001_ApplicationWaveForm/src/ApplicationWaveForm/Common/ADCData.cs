/*
 * Extracts one port's signed 16-bit samples from packed 32-bit ADC words: the low half for Port1,
 * the high half for any other port.
 */
namespace ApplicationWaveForm
{
	/// <summary>
	/// ADC_DataのCH1or2の配列
	/// </summary>
	class ADCData
	{
		public int[] SplitBuffer{get;private set;}
		public ADCData(int[] buffer,Scope.Port port)
		{
			var tempBuffer = new int[buffer.Length];
			if(port == Scope.Port.Port1)
			{
				for(int i=0;i<buffer.Length;i++)
				{
					// The short cast sign-extends, so a low half of 0xFFFF yields -1 rather than
					// 65535.
					tempBuffer[i] = (short)(buffer[i] & 0xffff);
				}
			}
			else
			{
				for(int i=0;i<buffer.Length;i++)
				{
					tempBuffer[i] = (short)(buffer[i] >> 16);
				}
			}
			SplitBuffer = tempBuffer;
		}
	}
}
