using System.Collections.Generic;
using System.Linq;

#if !CORE_MODEL_PIECES
namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープ: チャンネルモデルの一覧
    /// </summary>
    /// <remarks>
    /// 仮の部品: ScopeModel の部品 (application_source_code の channelModel, WF_1500J の this[]/Active) が
    /// ビルドに入るまで Scope.UpdateChannelColorView が使う分だけを持つ。部品が入ったらこのファイルは消す
    /// (部品を入れた作業中のビルドでは CORE_MODEL_PIECES を定義して外す)。
    /// </remarks>
    internal partial class ScopeModel
    {
        private readonly List<ScopeChannelModel> channelModels = Scope.ChannelArray.Select(c => new ScopeChannelModel(c)).ToList();
        public ScopeChannelModel this[Scope.Channel channel] { get { return channelModels[(int)channel]; } }
        public ScopeChannelModel Active { get { return channelModels[0]; } }
    }
}
#endif
