/*
 * Holds one oscilloscope channel's identity and a waveform colour list created fresh for that
 * channel; the ScopeModel constructor later points each channel's model at the shared Data and
 * Result.
 */
namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープの1チャンネル分 (ScopeModel[channel], ScopeModel.Active)
    /// </summary>
    internal partial class ScopeChannelModel
    {
        public ScopeChannelModel(Scope.Channel channel)
        {
            this.Channel = channel;
            this.CurrentWaveformColor = new BERTWaveColorList();
        }

        /// <summary>チャンネル</summary>
        public Scope.Channel Channel { get; private set; }

        /// <summary>波形の表示色</summary>
        public BERTWaveColorList CurrentWaveformColor { get; private set; }
    }
}
