/*
 * Keeps the table of jitter graph entries and a four-slot list of the entries currently shown, and
 * passes each request on to the entries' graph controls. Initialize fills the table from a list,
 * initializes each control and seeds the active slots from the first four entries;
 * CreateWorkerControl and DisposeWorkerControl then create and release the work controls. Data,
 * result and image updates go to every table entry, to the entries that ChannelGraphCheck ties to
 * one channel, or to the active slots only. MessageInformation and UpdateNotMeasuringMessage map
 * numeric message codes onto status text, full-size flags, graph size and window layout, while
 * SelelctActiveGraph reorders the active slots.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ApplicationWaveForm
{
    public class ScopeGraphManager
    {
        /// <summary>
        /// Holds every graph entry in the order given to Initialize. The indexer,
        /// SelelctActiveGraph and IsGraphControlEye use a graph kind or a fixed number directly as
        /// a position in this array, so a kind and its position must match for those lookups to
        /// reach that kind.
        /// </summary>
        protected JitterGraphList[] m_ppGraphTbl;
        protected int m_nGraphTblSize;
        /// <summary>
        /// Has four slots, read back as top-left, top-right, bottom-left and bottom-right; slot i
        /// is laid out at s_nGraphDrawPosList[i] and paired with m_pActiveGraphView[i].
        /// </summary>
        protected JitterGraphList[] m_pActiveGraph;
        /// <summary>
        /// Bounds every loop over the active slots, so slots beyond this count are not visited even
        /// when they are filled.
        /// </summary>
        protected int m_nActiveGraphNum;
        /// <summary>
        /// Maps each active slot to the same draw position, which MessageInformation code 10 passes
        /// to Move.
        /// </summary>
        protected int[] s_nGraphDrawPosList = { 0, 1, 2, 3 };
        /// <summary>
        /// Holds the layout size code passed to Move, ShowWindow and EnableFullSize; Initialize
        /// sets it to 2 and message code 9 replaces it with lParam.
        /// </summary>
        protected int m_nGraphSize;
        /// <summary>
        /// Holds the view for each active slot; SelelctActiveGraph gives the entry in slot i this
        /// view as its GraphAreaView.
        /// </summary>
        protected BertWaveButton[] m_pActiveGraphView;

        public JitterGraphList this[int graphKind]
        {
            // Looks entries up by position, so an index outside the table throws rather than
            // returning null, and before Initialize the table is null, so any lookup throws.
            get { return this.m_ppGraphTbl[graphKind]; }
        }

        public IEnumerable<JitterGraphList> GraphTable
        {
            get { return this.m_ppGraphTbl; }
        }

        public IEnumerable<JitterGraphList> ActiveGraphs
        {
            get { return this.m_pActiveGraph; }
        }

        public JitterGraphList ActiveTopLeft
        {
            get { return this.m_pActiveGraph[0]; }
        }

        public JitterGraphList ActiveTopRight
        {
            get { return this.m_pActiveGraph[1]; }
        }

        public JitterGraphList ActiveBottomLeft
        {
            get { return this.m_pActiveGraph[2]; }
        }

        public JitterGraphList ActiveBottomRight
        {
            get { return this.m_pActiveGraph[3]; }
        }

        public ScopeGraphManager() 
        {
            // The table stays null with size zero until Initialize runs, while the active-slot and
            // view arrays are four long from the start.
            this.m_ppGraphTbl = null;
            this.m_nGraphTblSize = 0;
            this.m_pActiveGraph = new JitterGraphList[4];
            this.m_nActiveGraphNum = 0;
            this.m_pActiveGraphView = new BertWaveButton[4];
        }

        // 有効な状態のグラフ描画領域の結合矩形を取得
        private void GetGraphAreaRect(Rectangle rect)
        {
            for (int i = 0; i < m_nActiveGraphNum; i++)
            {
                // The first active graph found at full size wins, and its full rectangle is taken
                // whole.
                if (m_pActiveGraph[i].GraphControl.IsFullSize())
                {
                    rect = m_pActiveGraph[i].GraphControl.s_DrawRectLargeFull;
                    return;
                }
            }

            // With no active graph at full size, X and Width come from normal rectangle 0 and Y
            // and Height from normal rectangle 3 of the first active graph.
            rect.X = m_pActiveGraph[0].GraphControl.s_DrawRectLargeNormal[0].X;
            rect.Y = m_pActiveGraph[0].GraphControl.s_DrawRectLargeNormal[3].Y;
            rect.Width = m_pActiveGraph[0].GraphControl.s_DrawRectLargeNormal[0].Width;
            rect.Height = m_pActiveGraph[0].GraphControl.s_DrawRectLargeNormal[3].Height;
        }

        internal virtual bool Initialize(List<JitterGraphList> pGraphTbl, BertWaveButton[] activeGraphViews)
        {
            // Returns false and changes no state when either argument is null.
            if(pGraphTbl == null || activeGraphViews == null) {
                return false;
            }

            int count = pGraphTbl.Count;
            this.m_nGraphTblSize = count;
            // The table gets its own array of the list's references, so later changes to the list
            // itself don't reach it, but the entries are shared.
            this.m_ppGraphTbl = new JitterGraphList[this.m_nGraphTblSize];
            this.GetGraphSize();

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                this.m_ppGraphTbl[i] = pGraphTbl[i];

                if (this.m_ppGraphTbl[i].GraphControl != null)
                {
                    // グラフコントロールの設定初期化
                    this.m_ppGraphTbl[i].GraphControl.Initialize();
                }
            }

            // The first min(4, count) entries become the active slots; with fewer than four
            // entries, the remaining slots keep whatever they held before.
            for (int i = 0; i < 4 && i < this.m_nGraphTblSize; i++)
            {
                this.m_pActiveGraph[i] = pGraphTbl[i];
            }

            this.m_nGraphSize = 2;
            // activeGraphViews must hold at most four views, because CopyTo into the four-slot
            // array throws otherwise; with fewer, the trailing views stay as they were.
            activeGraphViews.CopyTo(m_pActiveGraphView, 0);

            return true;
        }

        public void CreateWorkerControl()
        {
            // Runs in two passes, so every control's worker exists before any control builds graph
            // data or an image; entries with no GraphControl are skipped in both passes.
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                if (m_ppGraphTbl[i].GraphControl != null)
                {
                    this.m_ppGraphTbl[i].GraphControl.CreateWorkerControl();
                }
            }

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                if (m_ppGraphTbl[i].GraphControl != null)
                {
                    // グラフ描画のためのデータ更新
                    this.m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                    // グラフ描画用画像イメージファイル作成
                    this.m_ppGraphTbl[i].GraphControl.MakeGraphImage();
                }
            }
        }

        public void DisposeWorkerControl()
        {
            // Entries without a GraphControl are skipped, as in CreateWorkerControl.
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                if (m_ppGraphTbl[i].GraphControl != null)
                {
                    this.m_ppGraphTbl[i].GraphControl.DisposeWorkerControl();
                }
            }
        }

        // グラフに表示しているデータのクリア
        public bool ClearData()
        {
            // Every entry gets Control(0), then the whole table has its data and results
            // recomputed, and only then does every entry get Control(1).
            for (int i = 0; i < this.m_nGraphTblSize; i++)
            {
                m_ppGraphTbl[i].GraphControl.Control(0);
            }

            this.CalculateAllGraphResult();

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                m_ppGraphTbl[i].GraphControl.Control(1);
            }

            return true;
        }

        public bool ClearData(Scope.Channel channel)
        {
            // Runs the same clear sequence entry by entry, but only for entries whose kind
            // ChannelGraphCheck ties to channel: Control(0), data update, result update, then
            // Control(1). Returns true even when no entry matches.
            for (int i = 0; i < this.m_nGraphTblSize; i++)
            {
                // チャンネルに紐づくグラフのみData-Clear実施
                if (ChannelGraphCheck(m_ppGraphTbl[i].GraphKind, channel))
                {
                    m_ppGraphTbl[i].GraphControl.Control(0);
                    // グラフ描画のためのデータ更新
                    m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                    // 結果描画のためのデータ更新
                    m_ppGraphTbl[i].GraphControl.UpdateResult();
                    m_ppGraphTbl[i].GraphControl.Control(1);
                }
            }

            return true;
        }

        // Channelがどのグラフに紐づくかのチェック
        public bool ChannelGraphCheck(int graphKind, Scope.Channel channel)
        {
            // Each channel owns two kinds: 2 and 9 for A, 3 and 10 for B, 12 and 14 for C, 13 and
            // 15 for D. For example, kind 10 with channel B gives true, kind 10 with channel A
            // gives false, and any other kind gives false for every channel.
            switch (graphKind)
            {
                case 2:
                case 9:
                    {
                        if (channel != Scope.Channel.A)
                        {
                            return false;
                        }
                        return true;
                    }
                case 3:
                case 10:
                    {
                        if (channel != Scope.Channel.B)
                        {
                            return false;
                        }
                        return true;
                    }
                case 12:
                case 14:
                    {
                        if (channel != Scope.Channel.C)
                        {
                            return false;
                        }
                        return true;
                    }
                case 13:
                case 15:
                    {
                        if (channel != Scope.Channel.D)
                        {
                            return false;
                        }
                        return true;
                    }
                default:
                    return false;
            }
        }

        // パターンサーチの対象ではないグラフの種類かチェック
        public bool PatternSearchGraphCheck(int graphKind)
        {
            // Returns false for kinds 0, 2, 3, 9, 10 and 12 to 23, and true for everything else,
            // including 1, 4 to 8, 11 and any kind outside 0 to 23.
            switch (graphKind)
            {
                case 0:
                case 2:
                case 3:
                case 9:
                case 10:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                {
                    return false;
                }

                default:
                    break;
            }

            return true;
        }

        internal void SelelctActiveGraph(int targetGraphKind)
        {
            // A negative index or one past the end of the table leaves the active slots unchanged.
            if (targetGraphKind < 0 || targetGraphKind >= m_ppGraphTbl.Length)
            {
                return;
            }

            // When the target is not already active, the last counted active slot is the one given
            // up.
            int overlapIndex = this.m_nActiveGraphNum - 1; // デフォルトは一番後ろ

            // アクティブグラフにタゲット画面があるかどうか
            for (int i = 0; i < this.m_nActiveGraphNum; i++)
            {
                // Matches on GraphKind rather than on reference, and the first active entry with
                // the target's kind is taken.
                if (m_pActiveGraph[i].GraphKind == m_ppGraphTbl[targetGraphKind].GraphKind)
                {
                    overlapIndex = i;
                    break;
                }
            }

            // The entry leaving its place loses its view first; if that entry is the target
            // itself, it gets view 0 back below.
            m_pActiveGraph[overlapIndex].GraphAreaView = null;

            // 画面構成を入れ替え
            for (int i = overlapIndex; i > 0; i--)
            {
                // Shifts slots 0 to overlapIndex-1 down by one, and each entry takes the view of
                // its new slot. Example: active A, B, C, D with target C gives overlapIndex 2 and
                // ends as C, A, B, D; a target outside the four, with a count of 4, drops D and
                // ends as target, A, B, C.
                m_pActiveGraph[i] = m_pActiveGraph[i - 1];
                m_pActiveGraph[i].GraphAreaView = m_pActiveGraphView[i];
            }

            // The target always ends in slot 0, the top-left position.
            m_pActiveGraph[0] = m_ppGraphTbl[targetGraphKind];
            m_pActiveGraph[0].GraphAreaView = m_pActiveGraphView[0];
        }

        internal void SetGraphSize(int size)
        {
            this.m_nGraphSize = size;
        }

        internal int GetGraphSize()
        {
            return m_nGraphSize;
        }

        // グラフ画面の描画
        private bool GraphControl(int nGraph, int nKind, long lParam, double dParam)
        {
            // Passes nKind to Control of the entry at table position nGraph and returns its
            // result.
            return m_ppGraphTbl[nGraph].GraphControl.Control(nKind);
        }

        /// <summary>
        /// WAVE関係のボタンプッシュ
        /// データ画面の更新はここで実施
        /// </summary>
        internal bool OnUpdateGraphTimer()
        {
            // While IsGraphControlEye reports a full-size graph at one of the positions it checks,
            // the timer does no drawing work and still returns true.
            if (IsGraphControlEye())
            {
                return true;
            }

            for (int i = 0; i < m_nActiveGraphNum; i++)
            {
                // Only active entries that have a GraphControl rebuild their data and image on
                // each tick.
                if (m_pActiveGraph[i].GraphControl != null)
                {
                    // グラフ描画のためのデータ更新
                    m_pActiveGraph[i].GraphControl.UpdateGraphData();
                    // グラフ描画用画像イメージファイル作成
                    m_pActiveGraph[i].GraphControl.MakeGraphImage();
                }
            }

            return true;
        }

        internal virtual bool MessageInformation(uint wParam, long lParam)
        {
            GetGraphSize();

            // Unknown codes fall through to the default case and still return true.
            switch (wParam)
            {
                case 2:
                    {
                        // Every entry is marked as processing before any entry is redrawn with
                        // Control(1).
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.ShowNowProcessing(true);
                        }

                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.Control(1);
                        }
                        break;
                    }
                case 12:
                    {
                        // Codes 12 and 13 set and clear the not-measuring state on every entry,
                        // then redraw each entry.
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.ShowNotMeasuring(true);
                        }

                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.Control(1);
                        }
                        break;
                    }
                case 13:
                    {
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.ShowNotMeasuring(false);
                        }

                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.Control(1);
                        }
                        break;
                    }
                case 7:
                {
                        // 画面を拡大状態に切り替える
                    for (int i = 0; i < m_nGraphTblSize; i++)
                    {
                        // lParam is compared with the table position, so only the entry at that
                        // position becomes full size; a value outside the table leaves every entry
                        // not full.
                        if (i == lParam)
                        {
                            m_ppGraphTbl[i].GraphControl.m_bFull = true;
                        }
                        else
                        {
                            m_ppGraphTbl[i].GraphControl.m_bFull = false;
                        }
                    }

                    break;
                }
                case 8:
                    {
                        // 画面を通常状態に戻す
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            // Entries without a GraphControl are passed over here.
                            if (m_ppGraphTbl[i].GraphControl != null)
                            {
                                m_ppGraphTbl[i].GraphControl.m_bFull = false;
                            }
                        }
                        break;
                    }
                case 9:
                    {
                        // 1/2/4分割グラフサイズ変更
                        SetGraphSize((int)lParam);
                        break;
                    }
                case 10:
                    {
                        // グラフ画面を切り替える
                        int nSize = GetGraphSize();
                        bool bFull = false;

                        // A single full-size active entry switches the whole layout into
                        // single-graph mode.
                        for (int i = 0; i < m_nActiveGraphNum; i++)
                        {
                            if (m_pActiveGraph[i].GraphControl.IsFullSize())
                            {
                                bFull = true;
                                break;
                            }
                        }

                        List<int> activeGraphKindList = new List<int>(m_pActiveGraph.Length);

                        // Active画面の表示/移動
                        for (int i = 0; i < m_nActiveGraphNum; i++)
                        {
                            // In full mode, only the first full-size entry is enlarged, shown and
                            // recorded, and the loop stops; otherwise every counted active entry
                            // is moved to its slot's draw position, shown and recorded.
                            if (bFull)
                            {
                                if (!m_pActiveGraph[i].GraphControl.IsFullSize())
                                {
                                    continue;
                                }

                                m_pActiveGraph[i].GraphControl.EnableFullSize(nSize, true, true);
                                m_pActiveGraph[i].GraphControl.ShowWindow(nSize, 1);
                                activeGraphKindList.Add(m_pActiveGraph[i].GraphKind);
                                break;
                            }
                            else
                            {
                                m_pActiveGraph[i].GraphControl.Move(nSize, s_nGraphDrawPosList[i], true);
                                m_pActiveGraph[i].GraphControl.ShowWindow(nSize, 1);
                                activeGraphKindList.Add(m_pActiveGraph[i].GraphKind);
                            }
                        }

                        // Active画面以外の画面を非表示
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            // Entries of any kind not recorded above are hidden with
                            // ShowWindow(nSize, 0), so only the recorded kinds stay visible.
                            if (m_ppGraphTbl[i].GraphControl != null && !activeGraphKindList.Contains(m_ppGraphTbl[i].GraphKind))
                            {
                                m_ppGraphTbl[i].GraphControl.ShowWindow(nSize, 0);
                            }
                        }

                        break;
                    }
                default:
                    break;
            }

            return true;
        }

        internal bool UpdateNotMeasuringMessage(uint wParam,Scope.Channel channel ,bool enableCh = false)
        {
            // Codes other than 1 and 3 change nothing and return true.
            switch(wParam)
            {
                case 1:
                    {
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            // チャンネルに紐づくグラフ、且つChがDisableでなければ
                            if (!enableCh && ChannelGraphCheck(m_ppGraphTbl[i].GraphKind, channel))
                            {
                                m_ppGraphTbl[i].GraphControl.ShowNotMeasuring(true); // NotMeasuring文字列の設定
                                m_ppGraphTbl[i].GraphControl.Control(1);
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        // Clears both status texts on every entry and recomputes data and results
                        // for the whole table, and only then redraws the active slots with
                        // Control(2); inactive entries hold fresh data but are not redrawn here.
                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.ShowNowProcessing(false);
                        }

                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            m_ppGraphTbl[i].GraphControl.ShowNotMeasuring(false);
                        }

                        for (int i = 0; i < m_nGraphTblSize; i++)
                        {
                            // グラフ描画のためのデータ更新
                            m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                            // 結果描画のためのデータ更新
                            m_ppGraphTbl[i].GraphControl.UpdateResult();
                        }

                        for (int i = 0; i< m_nActiveGraphNum; i++)
                        {
                            m_pActiveGraph[i].GraphControl.Control(2);
                        }
                        break;
                    }
            }

            return true;
        }

        private void ReadIniFile()
        {

        }

        internal void CalculateAllGraphResult()
        {
            // Recomputes every entry in table order, with graph data before results for each
            // entry.
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                // グラフ描画のためのデータ更新
                m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                // 結果描画のためのデータ更新
                m_ppGraphTbl[i].GraphControl.UpdateResult();
            }
        }

        internal void CalculateChannelGraphResult(Scope.Channel channel)
        {
            // Works like CalculateAllGraphResult but only for entries that ChannelGraphCheck ties
            // to channel, so kinds tied to no channel are never touched here.
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                // チャンネルに紐づくグラフのみResult更新
                if (ChannelGraphCheck(m_ppGraphTbl[i].GraphKind, channel))
                {
                    // グラフ描画のためのデータ更新
                    m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                    // 結果描画のためのデータ更新
                    m_ppGraphTbl[i].GraphControl.UpdateResult();
                }
            }
        }

        internal void UpdateAllResultbyParamChange()
        {
            // Works like CalculateAllGraphResult, except that the result step is
            // UpdateResultbyParamChange.
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                // グラフ描画のためのデータ更新
                m_ppGraphTbl[i].GraphControl.UpdateGraphData();
                // 結果描画のためのデータ更新
                m_ppGraphTbl[i].GraphControl.UpdateResultbyParamChange();
            }
        }

        public void UpdateActiveGraphImage()
        {
            // Redraws the active slots with Control(2) alone, without recomputing any data.
            for (int i = 0; i < m_nActiveGraphNum; i++)
            {
                // グラフ描画用画像イメージファイル作成
                m_pActiveGraph[i].GraphControl.Control(2);
            }
        }

        public void UpdateActiveGraphDataImage()
        {
            for (int i = 0; i < m_nActiveGraphNum; i++)
            {
                // グラフ描画用画像イメージファイル作成
                m_pActiveGraph[i].GraphControl.Control(3);
                // Each active entry gets Control(3) immediately before Control(2).
                m_pActiveGraph[i].GraphControl.Control(2);
            }
        }

        // UpdateかCLEAR、どちらでも描画前にシンタルのMemberを使用するタイプの
        // グラフが含まれるかチェック
        // コレに含まれるグラフが表示されている場合、グラフのデータ抽出が終わるまでは
        // WF_GraphLibのメソッドを呼べないため、そのチェックが必要
        // デフォルトはコントロールMode（10GのEyeなどは、まず、MakeGraphImgaで受け取ったデータを
        // 保持し、SetDataでそのデータをWF_GraphLibに渡して、Update（作図命令）を行うため）
        public bool IsGraphControlEye()
        {
            // Full画面ならGraph0しかArrayに入っていないので、簡易に判定可能。
            if (m_ppGraphTbl[0].GraphControl.IsFullSize())
            {
                return true;
            }

            // Positions 16 to 23 are checked the same way as position 0, so the table must hold at
            // least 24 entries or this method throws before it returns.
            if (m_ppGraphTbl[16].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[17].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[18].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[19].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[20].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[21].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[22].GraphControl.IsFullSize())
            {
                return true;
            }

            if (m_ppGraphTbl[23].GraphControl.IsFullSize())
            {
                return true;
            }

            // Returns false only when none of positions 0 and 16 to 23 is at full size; full size
            // at any other position does not count.
            return false;
        }
    }
}
