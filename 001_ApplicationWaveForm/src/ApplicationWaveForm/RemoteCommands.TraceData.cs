namespace ApplicationWaveForm
{
	partial class RemoteCommands
	{
		/// <summary>
		/// TRACe:DATA:CHx:TEXT? の応答 (送るトレースデータがない時)
		/// </summary>
		private const string ChannelOff = "OFF";

		/// <summary>
		/// TRACe:DATA:CHx:SAMPles? で最後に作ったバイナリ応答 (チャネルごと。新しいデータがない時はこれを返す)
		/// </summary>
		private static readonly byte[][] TraceDataChannelResultBytes = new byte[][] { new byte[0], new byte[0], new byte[0], new byte[0] };
	}
}
