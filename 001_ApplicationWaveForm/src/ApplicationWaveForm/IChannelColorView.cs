using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// チャンネル色で描画するビュー (Scope.UpdateChannelColorView で更新する)
    /// </summary>
    internal interface IChannelColorView
    {
        /// <summary>表示中のチャンネル</summary>
        Scope.Channel CurrentChannel { get; set; }

        /// <summary>チャンネル表示の色</summary>
        Color ChannelColor { get; set; }

        /// <summary>チャンネル表示の再描画</summary>
        void RefreshPaintChannel();
    }
}
