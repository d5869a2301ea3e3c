using System;
using System.Windows.Forms;
using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// グラフ種別/操作ボタンのフォーム上必要事項を保持するクラス - Class to hold the necessary items on the form of the graph type / operation button
    /// </summary>
    internal class GraphButtonInfo
    {
        /// <summary>
        /// ボタンが表示されているか否か - Whether the button is displayed or not
        /// </summary>
        internal bool Visible;
        /// <summary>
        ///  ボタンが有効化されているか否か - Whether the button is enabled or not
        /// </summary>
        internal bool Enabled;
        /// <summary>
        /// ボタン対象のタイトル/グラフ種別を示す値 - A value indicating the title / graph type of the button target
        /// </summary>
        internal int GraphKind;
        /// <summary>
        /// ボタンに表示されている文字 - Characters displayed on the button
        /// </summary>
        internal string ButtonText;
        /// <summary>
        /// ボタンのUp状態の表示 - Button up status display
        /// </summary>
        internal System.Drawing.Bitmap ButtonUpImage;
        /// <summary>
        /// ボタンのDown状態の表示 - Button down state display
        /// </summary>
        internal System.Drawing.Bitmap ButtonDownImage;
        /// <summary>
        /// ボタンの配置が終了してよいか否か - Whether it is okay to finish button placement
        /// </summary>
        internal bool Terminator;
        /// <summary>
        /// テキストの更新 - Update Text
        /// </summary>
        internal UpdateText UpdateButtonText;
        /// <summary>
        /// 対象グラフの種別の更新 - Update target graph type
        /// </summary>
        internal UpdateKind UpdateGraphKind;
        /// <summary>
        /// クリックイベント動作中 - Click event in operation
        /// </summary>
        internal EventHandler ClickEvent;

        //内部delegate定義
        //指定したボタンに表示すべき文字列の更新 - Update of character string to be displayed on the designated button
        internal delegate string UpdateText(int graphKind);
        //対象のボタンに表示すべき情報の更新 - Update of information to be displayed on the target button
        internal delegate int UpdateKind(int graphKind);

        /// <summary>
        /// コンストラクタ - Constructor
        /// </summary>
        internal GraphButtonInfo()
        {
            //初期化 - initialization
            Visible = false;
            Enabled = false;
            GraphKind = 0;
            // The text starts as a run of spaces, not an empty string.
            ButtonText = "                            ";
            // Each instance allocates two blank 282x210 bitmaps as default up and down images.
            ButtonUpImage = new System.Drawing.Bitmap(282, 210);
            ButtonDownImage = new System.Drawing.Bitmap(282, 210);
            Terminator = false;
            // The default delegates return the current fields, so UpdateInformation changes
            // nothing until they are replaced.
            UpdateButtonText = new UpdateText((temp) =>
            {
                return this.ButtonText;
            });

            UpdateGraphKind = new UpdateKind((temp) =>
            {
                return this.GraphKind;
            });

            ClickEvent = null;
        }

        /// <summary>
        /// グラフ種別とボタン表示文字を更新する - Update graph type and button text
        /// </summary>
        internal void UpdateInformation()
        {
            // GraphKind is updated first, so UpdateButtonText receives the new kind, not the old
            // one.
            GraphKind = this.UpdateGraphKind(this.GraphKind);
            ButtonText = this.UpdateButtonText(this.GraphKind);
        }

        /// <summary>
        /// 表示要素を不要化する - Make display element unnecessary
        /// </summary>
        /// <returns></returns>
        internal GraphButtonInfo SetInvisible()
        {
            // Returns this so a caller can hide the entry and pass it on in one expression.
            Visible = false;
            Enabled = false;

            //呼出元で捨てきれるように並行して返却する - Return in parallel so that it can be thrown away at the caller
            return this;
        }
    }

    /// <summary>
    /// クイックメニューの基底クラス - Base class of quick menu
    /// </summary>
    internal class QuickMenuBase : BertWaveChildDialogBase
    {
        /// <summary>
        /// コンポーネント類
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 取得中波形の高さ種別
        /// </summary>
        public Scope.ResultAreaSizeType CurrentResultControlHeight { get; set; }

        /// <summary>
        /// メインウィンドウ - Main window
        /// </summary>
        protected WaveFormResult myParent { get; private set; }
        /// <summary>
        /// scopeグラフのプレゼンター
        /// </summary>
        protected ScopePresenter Presenter { get; private set; }

        /// <summary>
        /// メニュー位置種別 - Menu position type
        /// </summary>
        public enum MenuPositionType
        {
            Manual,
            UnderCenter,
            MiddleRight,
        }

        /// <summary>
        /// 表示開始位置 - Display start position
        /// </summary>
        public QuickMenuBase.MenuPositionType MenuPosition { get; protected set; }

        /// <summary>
        /// デフォルトコンストラクタ - default constructor
        /// </summary>
        private QuickMenuBase()
        {
            // Defaults set here apply to every instance, because the public constructor chains to
            // this one.
            this.CurrentResultControlHeight = Scope.ResultAreaSizeType.Disp32;
            this.MenuPosition = MenuPositionType.Manual;
        }

        /// <summary>
        /// フォーム生成
        /// </summary>
        //子フォームを出すWFメインフォーム - WF main form showing child form
        //グラフPresenter - Graph presenter
        internal QuickMenuBase(WaveFormResult Parent, ScopePresenter presenter) : this()
        {
            //簡易タッチメニュー描画を滑らかにする - Smooth drawing of simple touch menu
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // AllPaintingInWmPaint with OptimizedDoubleBuffer keeps background and foreground in
            // one buffered paint.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            //-- 初期化 --
            this.myParent = Parent;
            this.Presenter = presenter;

            //メニューフォームが開いている際の子フォーム終了を抑制する - Suppress end of child form when menu form is open
            this.FormClosing += new FormClosingEventHandler(FormClosingEvent);
            //マウスホイールを親フォームへ回す (設定ダイアログと同じ) - Forward mouse wheel events to the parent form as the setting dialogs do
            this.MouseWheel += (sender, e) => Toolkit.FireEvent(this.myParent, "MouseWheel", e);
            //拡大/縮小設定メニューの取得中波形サイズの初期化
            VisibleChanged += InitializeHeightType;
        }

        /// <summary>
        /// ユーザーによるフォーム終了は取り消し、親フォームにクイックメニューをすべて閉じさせる - Cancel closing by the user and let the parent form close all quick menus
        /// </summary> 
        //送信者 - Sender
        //Cancel可能 - Cancel possible
        private void FormClosingEvent(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled; other close reasons let the form close normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                //親フォームにクイックメニューを閉じさせる - Let the parent form close the quick menus
                e.Cancel = true;
                // The close is cancelled first, and then the parent closes all quick menus
                // together, so this form is not closed on its own.
                this.myParent.CloseAllQuickMenu();
                //親フォームへフォーカスを戻す - Return focus to the parent form
                Win32APIWrapper.SetFocus(this.myParent.Handle);
            }
        }

        /// <summary>
        /// 画面の出力を更新する - Update screen output
        /// </summary>
        public virtual void UpdateView()
        {
            //継承先で処理する - Process at the successor
        }

        /// <summary>
        /// フォーム非表示化時に取得中波形の高さ設定を最大に初期化する
        /// </summary>
        //送信者 - Sender
        //イベント引数 - Event argument
        private void InitializeHeightType(object sender, EventArgs e)
        {
            // VisibleChanged fires on both show and hide; only hiding resets the height to Disp32.
            if (false == Visible)
            {
                CurrentResultControlHeight = Scope.ResultAreaSizeType.Disp32;
            }
        }

        /// <summary>
        /// フォームの破棄
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose; a finalizer call just reaches
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面デザインの内容を定義
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuickMenuBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickMenuBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

    }
}
