using System;
using System.Net;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 【モデル】オシロスコープ (ScopePresenter から作るコンストラクタ)
    /// </summary>
    internal partial class ScopeModel
    {
        /// <summary>
        /// ScopeModelクラスのコンストラクタ
        /// </summary>
        /// <param name="hChannel">ホストのチャンネルハンドル</param>
        /// <param name="scopeBoard">スコープボードの接続先</param>
        /// <param name="cruBoard">外部CRUボードの接続先 (なければnull)</param>
        public ScopeModel(IntPtr hChannel, IPEndPoint scopeBoard, IPEndPoint cruBoard)
            : this()
        {
            this.Data = new ScopeData();
            this.Data.Module = hChannel;
            this.Result = new ScopeResult();
            this.Information = new ScopeInformation();
            foreach (Scope.Channel channel in Scope.ChannelArray)
            {
                this[channel].Data = this.Data;
                this[channel].Result = this.Result;
            }

            if (scopeBoard != null)
            {
                this.Data.Firmware.Connect(scopeBoard);
            }
            if (cruBoard != null)
            {
                this.Data.ExternalCRUFirmware.Connect(cruBoard);
            }
        }
    }
}
