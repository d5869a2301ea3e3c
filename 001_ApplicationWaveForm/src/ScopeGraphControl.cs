/*
 * Base class for one jitter graph. It places the parent's graph panel, tracks whether graph data
 * and graph image need rebuilding, and draws the "Not Measuring" and "Processing" banners over the
 * finished image. New data goes through MakeGraphData, which runs the OnProcMakeGraphData hook and
 * marks both data and image dirty. UpdateGraphData and MakeGraphImage then run their hooks only
 * while their flag is set, and clear it afterwards. Move, EnableFullSize and Control set the flags
 * and call these two methods in that order: data first, then image. Subclasses supply the
 * graph-specific work by overriding the protected virtual On* methods, whose base versions do
 * nothing.
 */
using System;
using System.Drawing;

namespace ApplicationWaveForm {
    /// <summary>
    /// 個々のグラフの制御クラス
    /// </summary>
    public class ScopeGraphControl {
        /// <summary>
        /// Per-instance flag despite its prefix. ShowNowProcessing sets it, a successful
        /// MakeGraphData clears it, and DrawGraph reads it.
        /// </summary>
        private bool s_bShowNowProcessing;


        /// <summary>
        /// 親クラスへの参照
        /// </summary>
        public JitterGraphList Parent { get; private set; }
        /// <summary>
        /// ワーカー
        /// </summary>
        public JitterWorkerList  Worker { get; protected set; }

        /// <summary>
        /// Backing store for Channel; only the Channel setter writes it, so it always holds a
        /// listed channel or None.
        /// </summary>
        private Scope.Channels channel {
            get;
            set;
        }
        /// <summary>
        /// Scope.Channelsと互換性を持つプロパティ
        /// </summary>
        public Scope.Channels Channel {
            // Returns the value the setter validated, or None if no valid value was ever given.
            get {
                return channel;
            }
            // The value is kept only if it equals ScopeExtension.ToChannels of some entry in
            // Scope.ChannelArray.
            protected set {
                foreach (Scope.Channel c in Scope.ChannelArray) {
                    if (value == ScopeExtension.ToChannels(c)) {
                        channel = value;
                        return;
                    }
                }
                // Any value with no match in Scope.ChannelArray is stored as None instead of being
                // rejected with an exception.
                channel = Scope.Channels.None;
            }
        }

        // グラフの状態
        int m_nGraphPos;
        /// <summary>
        /// Internal so other classes in the assembly can read the full-size state; only
        /// EnableFullSize changes it.
        /// </summary>
        internal bool m_bFull;
        /// <summary>
        /// Set by MakeGraphImage to the large-layout size after an image is built; starts at 10x10.
        /// </summary>
        Size  m_GraphSize;
        /// <summary>
        /// When true, DrawGraph shows the "Not Measuring" banner, which takes precedence over the
        /// "Processing" banner.
        /// </summary>
        bool  m_bNotMeasuring;
        /// <summary>
        /// Dirty flag for graph data; UpdateGraphData clears it after running
        /// OnProcUpdateGraphData.
        /// </summary>
        bool  m_bRequiredUpdateData;
        /// <summary>
        /// Dirty flag for the image; MakeGraphImage clears it only after the hook has actually run.
        /// </summary>
        bool  m_bRequiredUpdateImage;
        /// <summary>
        /// Set by a successful MakeGraphData and cleared by UpdateResult, so OnUpdateResult runs
        /// once per new data set.
        /// </summary>
        bool  m_bUpdateReady;

        /// <summary>
        /// フルサイズの描画範囲
        /// </summary>
        public Rectangle s_DrawRectLargeFull = new Rectangle(9, 128, 665, 431 + 20);
        /// <summary>
        /// The no-setup-area variant starts 46 pixels higher (Y 82 instead of 128) and is 46 pixels
        /// taller: 451 + 46 = 497.
        /// </summary>
        public Rectangle s_DrawRectLargeFullNoSetupArea = new Rectangle(9, 82, 665, 497);
        /// <summary>
        /// Middle full layout; its no-setup-area variant below applies the same 46-pixel gain: 376
        /// + 46 = 422.
        /// </summary>
        public Rectangle s_DrawRectMiddleFull = new Rectangle(64, 128, 555, 376);
        public Rectangle s_DrawRectMiddleFullNoSetupArea = new Rectangle(64, 82, 555, 422);
        /// <summary>
        /// Used for size code 0 whatever the full-size flag is, by both Move and EnableFullSize.
        /// </summary>
        public Rectangle s_DrawRectSmallFull = new Rectangle(9 + 332, 82, 333, 248);
        /// <summary>
        /// 4分割表示のときの描画範囲[chart / result / source]
        /// </summary>
        public Rectangle[] s_DrawRectLargeNormal = new Rectangle[]{              new Rectangle(9  + 0, 82, 330, 246),   new Rectangle(9  + 335, 82, 330, 246),
                                                                                 new Rectangle(9  + 0, 333, 330, 246),  new Rectangle(9 + 335, 333, 330, 246) };
        /// <summary>
        /// 4分割表示のときの描画範囲[chart / result / source]中サイズ
        /// </summary>
        public Rectangle[] s_DrawRectMiddleNormal = new Rectangle[]{             new Rectangle(64 + 0, 82, 280, 208),   new Rectangle(64 + 285, 82, 280, 208),
                                                                                 new Rectangle(64 + 0, 295, 280, 208),  new Rectangle(64 + 285, 295, 280, 208) };

        /// <summary>
        /// 処理中カラー
        /// </summary>
        public Color GraphNowProcessingColor = Color.FromArgb(255, 128, 64);
        /// <summary>
        /// 処理中に表示する文字メッセージ
        /// </summary>
        public const string GraphNowProcessingFont = "Times New Roman";
        /// <summary>
        /// The text contains literal double quotes, so the banner shows them around the word.
        /// </summary>
        public const string GraphNowProcessingText = "\"Processing\"";

        /// <summary>
        /// 未測定カラー
        /// </summary>
        public Color GraphNotMeasuringColor = Color.FromArgb(0, 255, 255);
        /// <summary>
        /// 未測定表示に表示する文字メッセージ
        /// </summary>
        public const string GraphNotMeasuringFont = "Times New Roman";
        public const string GraphNotMeasuringText = "\"Not Measuring\"";

        /// <summary>
        /// 処理中に表示する文字サイズ
        /// </summary>
        public const int GraphNowProcessingFontSize = 60;
        /// <summary>
        /// The banner frame is a fixed 500x90 box. DrawGraph centers it inside the drawing
        /// rectangle.
        /// </summary>
        public const int GraphNowProcessingFrameWidth = 500;
        public const int GraphNowProcessingFrameHeight = 90;
        public const int GraphNowProcessingFrameLineWidth = 5;

        /// <summary>
        /// 未測定表示に表示する文字サイズ
        /// </summary>
        public const int GraphNotMeasuringFontSize = 60;
        /// <summary>
        /// Same fixed frame dimensions as the processing banner, so both banners appear at the same
        /// spot.
        /// </summary>
        public const int GraphNotMeasuringFrameWidth = 500;
        public const int GraphNotMeasuringFrameHeight = 90;
        public const int GraphNotMeasuringFrameLineWidth = 5;


        /// <summary>
        /// ＵＩ固有処理
        /// </summary>
        /// <param name="data">波形データ</param>
        /// <returns>成否</returns>
        protected virtual bool OnProcMakeGraphData(Object data) { return true; }
        /// <summary>
        /// ＧＵＩ固有処理
        /// </summary>
        /// <returns>成否</returns>
        protected virtual bool OnProcMakeGraphImage() { return true; }
        /// <summary>
        /// データを変更していないのにメイクイメージを書ける。
        /// 書いて速いときがあるので、勝手なタイミングで計算させない
        /// </summary>
        protected virtual void OnProcUpdateGraphData() {  }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親クラスへの参照</param>
        public ScopeGraphControl(JitterGraphList parent) {
            // Worker stays null until a subclass creates it in OnCreateWorkerControl.
            Parent = parent;
            Worker = null;

            m_nGraphPos = 0;
            m_bFull     = false;
            m_GraphSize.Width  = 10;
            m_GraphSize.Height = 10;
            m_bNotMeasuring   = false;
            // Both dirty flags start true, so the first UpdateGraphData and MakeGraphImage calls
            // do real work.
            m_bRequiredUpdateData  = true;
            m_bRequiredUpdateImage = true;
            m_bUpdateReady    = false;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親クラスへの参照</param>
        /// <param name="channel">測定チャンネル</param>
        public ScopeGraphControl(JitterGraphList parent, Scope.Channel channel)
            : this(parent) {
            // Goes through the Channel setter, so a channel with no match in Scope.ChannelArray
            // becomes None.
            this.Channel = ScopeExtension.ToChannels(channel);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns>成否</returns>
        public bool Initialize() {
            // Performs no work and always reports success.
            return true;
        }

        #region ControlGraph機能

        /// <summary>
        /// グラフコントロールワーク作成
        /// </summary>
        public void CreateWorkerControl() { OnCreateWorkerControl(); }

        /// <summary>
        /// グラフコントロールワーク削除
        /// </summary> 
        public void DisposeWorkerControl() {
            // Disposes the chart control and work view and nulls each reference, so a repeated
            // call finds Worker null and does nothing.
            if (Worker != null) {
                if (Worker.ChartControl != null) {
                    Worker.ChartControl.Dispose(); Worker.ChartControl = null;
                }
                if (Worker.GraphWorkView != null) {
                    // The view is disposed only if it is not already disposed, but its reference
                    // is cleared either way.
                    if (!Worker.GraphWorkView.IsDisposed) {
                        Worker.GraphWorkView.Dispose();
                    }
                    Worker.GraphWorkView = null;
                }
                Worker = null;
            }
        }

        /// <summary>
        /// フルサイズフラグの取得
        /// </summary>
        public bool IsFullSize() { return m_bFull; }
        /// <summary>
        /// 表示の初期化
        /// </summary>
        /// <param name="size">該当のグラフの表示サイズ（フル or ノーマル）</param>
        /// <param name="show">表示種別</param>
        public void ShowWindow(int size, int show) {
            // The subclass hook runs first and its return value is ignored.
            OnShowWindow(size, show);

            bool bVisibleSetupArea = false;
            bool bVisible = false;
            // Only show == 1 makes anything visible. The setup area also needs a nonzero size code
            // and full-size mode: size 2 with m_bFull shows both areas, size 0 shows only the
            // graph.
            if (show == 1) {
                if (size != 0 && m_bFull) {
                    bVisibleSetupArea = true;
                }
                bVisible = true;
            }

            // The setup area is refreshed only when it becomes visible.
            if (Parent.SetupAreaView != null) {
                Parent.SetupAreaView.Visible = bVisibleSetupArea;
                if (bVisibleSetupArea) {
                    Parent.SetupAreaView.Refresh();
                }
            }

            if (Parent.GraphAreaView != null) {
                Parent.GraphAreaView.Visible = bVisible;
            }
        }

        /// <summary>
        /// 測定中表示を切り替える
        /// </summary>
        public void ShowNowProcessing(bool bShow) {
            s_bShowNowProcessing = bShow;
        }
        /// <summary>
        /// 未測定表示を切り替える
        /// </summary>
        public void ShowNotMeasuring(bool bShow) {
            m_bNotMeasuring = bShow;

            // 描画フラグを立てて再描画処理
            m_bRequiredUpdateImage = true;
        }
        /// <summary>
        /// 波形データからグラフデータを作成
        /// </summary>
        public bool GetGraphData(Object data) {
            if (data == null) return false;
            OnGetGraphData(data);

            return true;
        }
        /// <summary>
        /// 表示位置を変更して再描画
        /// </summary>
        /// <param name="size">該当のグラフの表示サイズ（フル or ノーマル）</param>
        /// <param name="nPos">4分割表示のときの表示位置</param>
        /// <param name="bInvalidate">画面描画の見直し</param>
        internal void Move(int size, int nPos, bool bInvalidate) {
            // The position is stored even in full-size mode, so a later EnableFullSize(…, false,
            // …) can restore the right quadrant.
            m_nGraphPos = nPos;

            System.Windows.Forms.Control panel = Parent.GraphAreaView;

            // In full-size mode the panel keeps its full-size bounds; only the stored quadrant
            // index changes.
            if (!m_bFull) {
                Size sz;
                Point pt;
                // Size codes: 2 selects the large layout, 1 the middle layout, and anything else
                // the small rectangle. nPos indexes the four-entry quadrant arrays, so it must be
                // 0 to 3.
                if (size == 2) {			// 3:4
                    sz = new Size(s_DrawRectLargeNormal[m_nGraphPos].Width, s_DrawRectLargeNormal[m_nGraphPos].Height);
                    pt = new Point(s_DrawRectLargeNormal[m_nGraphPos].X, s_DrawRectLargeNormal[m_nGraphPos].Y);
                } else if (size == 1) {			// 3:4
                    sz = new Size(s_DrawRectMiddleNormal[m_nGraphPos].Width, s_DrawRectMiddleNormal[m_nGraphPos].Height);
                    pt = new Point(s_DrawRectMiddleNormal[m_nGraphPos].X, s_DrawRectMiddleNormal[m_nGraphPos].Y);
                } else {										// 1:2
                    sz = new Size(s_DrawRectSmallFull.Width, s_DrawRectSmallFull.Height);
                    pt = new Point(s_DrawRectSmallFull.X, s_DrawRectSmallFull.Y);
                }
                // Only the panel's bounds change; the stored rectangles themselves are never
                // modified.
                if (panel != null) {
                    panel.Location = pt;
                    panel.Size = sz;
                }
            }

            // 画面更新
            if (bInvalidate) {
                // 画面サイズに合わない場合、更新が必須
                m_bRequiredUpdateData = true;
                // Data is rebuilt before the image because the image hook draws from the updated
                // graph data.
                UpdateGraphData();

                m_bRequiredUpdateImage = true;
                MakeGraphImage();

                // 再描画させる
                if (panel != null) {
                    // Invalidate only schedules a repaint; painting happens later through the
                    // panel's Paint handling.
                    panel.Invalidate();
                }
            }
        }
        /// <summary>
        /// フルサイズ表示を切り替えて再描画
        /// </summary>
        /// <param name="size">該当のグラフの表示サイズ（フル or ノーマル）</param>
        /// <param name="bEnable">true：フルサイズ、false：ノーマルサイズ</param>
        /// <param name="bInvalidate">画面描画の見直し</param>
        internal void EnableFullSize(int size, bool bEnable, bool bInvalidate) {
            // Chooses the panel bounds from the size code, the new full-size flag and whether the
            // parent has a setup area.
            Size sz;
            Point pt;

            System.Windows.Forms.Control panel = Parent.GraphAreaView;

            // パネルのうち、最大表示のものを更新 
            m_bFull = bEnable;
            // Full large layout uses the setup-area rectangle when the parent has a setup view,
            // otherwise the taller rectangle; normal mode uses the quadrant stored by Move.
            if (size == 2) {
                if (m_bFull) {
                    if (Parent.SetupAreaView != null) {
                        sz = new Size(s_DrawRectLargeFull.Width, s_DrawRectLargeFull.Height);
                        pt = new Point(s_DrawRectLargeFull.X, s_DrawRectLargeFull.Y);
                    } else {
                        sz = new Size(s_DrawRectLargeFullNoSetupArea.Width, s_DrawRectLargeFullNoSetupArea.Height);
                        pt = new Point(s_DrawRectLargeFullNoSetupArea.X, s_DrawRectLargeFullNoSetupArea.Y);
                    }
                } else {
                    sz = new Size(s_DrawRectLargeNormal[m_nGraphPos].Width, s_DrawRectLargeNormal[m_nGraphPos].Height);
                    pt = new Point(s_DrawRectLargeNormal[m_nGraphPos].X, s_DrawRectLargeNormal[m_nGraphPos].Y);
                }
            } else if (size == 1) {
                if (m_bFull) {
                    if (Parent.SetupAreaView != null) {
                        sz = new Size(s_DrawRectMiddleFull.Width, s_DrawRectMiddleFull.Height);
                        pt = new Point(s_DrawRectMiddleFull.X, s_DrawRectMiddleFull.Y);
                    } else {
                        sz = new Size(s_DrawRectMiddleFullNoSetupArea.Width, s_DrawRectMiddleFullNoSetupArea.Height);
                        pt = new Point(s_DrawRectMiddleFullNoSetupArea.X, s_DrawRectMiddleFullNoSetupArea.Y);
                    }
                } else {
                    sz = new Size(s_DrawRectMiddleNormal[m_nGraphPos].Width, s_DrawRectMiddleNormal[m_nGraphPos].Height);
                    pt = new Point(s_DrawRectMiddleNormal[m_nGraphPos].X, s_DrawRectMiddleNormal[m_nGraphPos].Y);
                }
            } else {
                // For size codes other than 1 and 2, the same small rectangle is used whether full
                // size is on or off.
                sz = new Size(s_DrawRectSmallFull.Width, s_DrawRectSmallFull.Height);
                pt = new Point(s_DrawRectSmallFull.X, s_DrawRectSmallFull.Y);
            }
            if (panel != null) {
                // 表示位置を変更
                panel.Size     = sz;
                panel.Location = pt;
            }

            // 画面更新
            if (bInvalidate) {
                // 画面サイズに合わない場合、更新が必須
                m_bRequiredUpdateData = true;
                // グラフデータの更新が必要なら更新
                UpdateGraphData();

                m_bRequiredUpdateImage = true;
                MakeGraphImage();

                // 再描画させる
                if (panel != null) {
                    panel.Invalidate();
                }
            }
        }

        /// <summary>
        /// グラフデータを変更
        /// </summary>
        internal bool MakeGraphData(Object data) {
            // A null argument returns false. Otherwise the method returns true even when the hook
            // fails, and only a successful hook marks data, image and result as pending.
            if (data == null) return false;

            // 各ＵＩ固有処理
            if (OnProcMakeGraphData(data)) {
                // 要更新フラグセット
                m_bRequiredUpdateData = true;
                m_bRequiredUpdateImage = true;
                m_bUpdateReady = true;

                // New data removes both banners, so the next DrawGraph shows the plain graph.
                s_bShowNowProcessing = false;

                m_bNotMeasuring = false;
            }

            return true;
        }
        /// <summary>
        /// グラフイメージを作成
        /// </summary>
        internal bool MakeGraphImage() {
            // Returns success while leaving m_bRequiredUpdateImage set, so the image is rebuilt on
            // a later call once this check passes.
            if (AppMngWrapper.AmIfIsResultDisplay(false) == 0) {		// Dc I/F回線 接続中ではない
                return true;
            }

            // The recorded size is always taken from the large rectangles, even when the middle or
            // small layout is in use.
            Size sz = new Size(
                 (m_bFull ? s_DrawRectLargeFull.Width : s_DrawRectLargeNormal[m_nGraphPos].Width),
                 (m_bFull ? s_DrawRectLargeFull.Height : s_DrawRectLargeNormal[m_nGraphPos].Height));
            // グラフイメージを作る必要があるか調べる
            if (!m_bRequiredUpdateImage) {
                return true;
            }
            // 各ＵＩ固有処理
            switch (Parent.GraphKind) {
                // For GraphKind 0 and 16 to 23 the hook runs directly on the calling thread.
                case 0:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
					OnProcMakeGraphImage();					// 親画面内の処理[ベースとなるイメージ]
                    break;
                // For every other kind the hook is invoked synchronously through the chart
                // control's Dispatcher, so it runs on the chart's thread; its bool result is
                // ignored.
                default:
                    if ((Worker != null) && (Worker.ChartControl != null)) {
                        Worker.ChartControl.Dispatcher.Invoke(new Func<bool>(OnProcMakeGraphImage));
                    } else  {
                        // Without a worker chart control the image flag stays set, so a later call
                        // retries the build.
                        return false;
                    }
                    break;
            }

            m_GraphSize = sz;

            // Cleared only after the hook has been dispatched, so a failed early return leaves the
            // rebuild pending.
            m_bRequiredUpdateImage = false;
            return true;
        }
        /// <summary>
        /// Offset値変更セットと画面変更
        /// </summary> 
        /// <param name="nKind">変更種別(0:全体,1:Vertical Pos,2:Show Format,3:表示)</param>
        internal bool Control(int nKind) {

            // グラフ属性の更新
            switch (nKind) {
                // nKind 2 rebuilds the image immediately and nKind 3 updates the data immediately;
                // 0 and 1 do no immediate work here.
                case 2:
                    m_bRequiredUpdateImage = true;
                    MakeGraphImage();
                    break;
                case 3:
                    // グラフデータの更新
                    m_bRequiredUpdateData = true;
                    UpdateGraphData();
                    break;
            }

            // 再描画フラグを立てる処理
            bool bInvalidate = OnProcControl(nKind);
            // nKind 1 always marks data and image dirty; other kinds do so only when the subclass
            // hook asks for a redraw, and that answer is returned to the caller.
            if (bInvalidate || nKind == 1) {
                // フラグを立てて再描画処理
                m_bRequiredUpdateData  = true; 
                m_bRequiredUpdateImage = true;
            }
            return bInvalidate;
        }
        /// <summary>
        /// 必要な場合のみグラフデータを更新
        /// </summary>
        internal bool UpdateGraphData() {
            // 更新が必要か調べる
            if (!m_bRequiredUpdateData) {
                // Nothing is dirty, so the subclass hook is skipped; this still counts as success.
                return true;
            }

            // The flag is cleared after the hook returns, so calls made from inside the hook would
            // see it still set.
            OnProcUpdateGraphData();

            // 更新済みにする
            m_bRequiredUpdateData = false;

            return true;
        }
        /// <summary>
        /// 結果表示を更新
        /// </summary>
        internal void UpdateResult() {
            // Runs OnUpdateResult only once per successful MakeGraphData, then waits for the next
            // new data.
            if (m_bUpdateReady) {
                // ＵＩ固有処理
                OnUpdateResult();

                m_bUpdateReady = false;
            }
        }
        /// <summary>
        /// 測定パラメータを切り替え
        /// </summary> 
        internal void UpdateResultbyParamChange() {

            // ＵＩ固有処理
            OnUpdateResult();
        }
        /// <summary>
        /// サンプル数の取得
        /// </summary>
        internal long GetNumofSample() {
            // The base hook returns 0, so subclasses without an override report no samples.
            return OnGetNumofSample();
        }
        /// <summary>
        /// サンプル数の取得
        /// </summary>
        /// <param name="select">SelectJitter</param>
        internal long GetNumofSample(int select) {
            // Passes the selection straight to the overload hook, which also returns 0 in the base
            // class.
            return OnGetNumofSample(select);
        }

        /// <summary>
        /// 親からCreateWorkerControlで呼ばれる。
        /// </summary>
        protected virtual void OnCreateWorkerControl() { }
        /// <summary>
        /// ShowWindowで呼ばれる。
        /// </summary> 
        protected virtual bool OnShowWindow(int size, int show) { return true; }

        /// <summary>
        /// Ｏｆｆｓｅｔ値変更セットと画面変更（ＵＩ固有処理）
        /// </summary>
        /// <param name="nkind">変更種別(0:全体,1:Vertical Pos,2:Show Format,3:測定or停止)</param>
        /// <returns>成否</returns>
        protected virtual bool OnProcControl(int nkind) { return false; }

        /// <summary>
        /// Jitter測定パラメータにより結果表示部の表示項目を切り替え（ＵＩ固有処理）
        /// </summary>
        protected virtual void OnUpdateResult() { }
        /// <summary>
        /// 追加描画（ＵＩ固有処理）
        /// </summary>
        protected virtual void OnAdditionalPaint(Image image, Rectangle vRect) {
        }
        /// <summary>
        /// 波形データからグラフデータを取得（ＵＩ固有処理）
        /// </summary>
        /// <param name="data">波形データ</param>
        /// <returns>成否</returns>
        protected virtual bool OnGetGraphData(Object data) { return true; }
        /// <summary>
        /// サンプル数算出
        /// </summary>
        /// <returns>サンプル数</returns>
        protected virtual long OnGetNumofSample() { return 0; }
        /// <summary>
        /// サンプル数算出
        /// </summary>
        protected virtual long OnGetNumofSample(int select) { return 0; }

        #endregion//ControlGraph機能


        #region DrawGraph

        /// <summary>
        /// 未測定・処理中表示を描画
        /// </summary>
        /// <param name="image">Imageクラスの参照</param>
        /// <param name="rect">描画エリア</param>
        public void DrawGraph(Image image, Rectangle rect) {
            // Subclass drawing goes first so the banners are painted on top of it.
            OnAdditionalPaint(image, rect);
            // The "Not Measuring" banner returns early, so the "Processing" banner is never drawn
            // together with it.
            if (m_bNotMeasuring) {
                using (Pen pen = new Pen(GraphNotMeasuringColor, GraphNotMeasuringFrameLineWidth))		// 枠線
                using (Font font = new Font(GraphNotMeasuringFont,
                      GraphNotMeasuringFontSize, FontStyle.Bold, GraphicsUnit.Pixel))					// フォント
                using (SolidBrush brush = new SolidBrush(GraphNotMeasuringColor))
                using (Graphics g = Graphics.FromImage(image)) {
                    // Only rect's width and height are used, so the frame is centered from the
                    // image origin. In a 330x246 quadrant it lands at X (330-500)/2 = -85 and Y
                    // (246-90)/2 = 78, wider than the area; in the 665x451 full rectangle it lands
                    // at 82, 180.
                    Rectangle rectText = new Rectangle(
                        (rect.Width - GraphNotMeasuringFrameWidth) / 2,
                        (rect.Height - GraphNotMeasuringFrameHeight) / 2,
                         GraphNotMeasuringFrameWidth,
                         GraphNotMeasuringFrameHeight);
                    g.DrawRectangle(pen, rectText);

                    // Centers the text both horizontally and vertically inside the frame
                    // rectangle.
                    StringFormat sf = new StringFormat();
                    sf.Alignment     = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    g.DrawString(GraphNotMeasuringText, font, brush, rectText, sf);
                    return;
                }
            }

            // Drawn only when the "Not Measuring" banner was not shown, using the same centering
            // arithmetic.
            if (s_bShowNowProcessing) {
                using (Pen pen = new Pen(GraphNowProcessingColor, GraphNowProcessingFrameLineWidth))		// 枠線
                using (Font font = new Font(GraphNowProcessingFont,
                      GraphNowProcessingFontSize, FontStyle.Bold, GraphicsUnit.Pixel))					// フォント
                using (SolidBrush brush = new SolidBrush(GraphNowProcessingColor))
                using (Graphics g = Graphics.FromImage(image)) {
                    Rectangle rectText = new Rectangle(
                        (rect.Width - GraphNowProcessingFrameWidth) / 2,
                        (rect.Height - GraphNowProcessingFrameHeight) / 2,
                         GraphNowProcessingFrameWidth,
                         GraphNowProcessingFrameHeight);
                    g.DrawRectangle(pen, rectText);

                    StringFormat sf = new StringFormat();
                    sf.Alignment     = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    g.DrawString(GraphNowProcessingText, font, brush, rectText, sf);
                }
            }
        }

        #endregion//DrawGraph
    }
}
