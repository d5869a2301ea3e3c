using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープ: チャンネルモデルの一覧
    /// </summary>
    /// <remarks>
    /// 仮の部品: ScopeModel の部品 (application_source_code の channelModel, WF_1500J の this[]/Active) が
    /// ビルドに入るまで Scope.UpdateChannelColorView が使う分だけを持つ。部品が入ったらこのファイルは消す。
    /// </remarks>
    internal partial class ScopeModel
    {
        private readonly List<ScopeChannelModel> channelModels = Scope.ChannelArray.Select(c => new ScopeChannelModel(c)).ToList();
        public ScopeChannelModel this[Scope.Channel channel] { get { return channelModels[(int)channel]; } }
        public ScopeChannelModel Active { get { return channelModels[0]; } }
    }
}
