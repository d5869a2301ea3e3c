/*
 * A button for the parameter adjustment screen that, after the normal click handling, also calls
 * whatever EventHandler has been put in CurrentEvent, passing itself as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// パラメータ調整画面で使用するボタンのクラスです。
    /// イベント設定可能なオブジェクトにプロパティとしてイベントを定義します。
    /// </summary>
    class BertWaveFunctionButton : BertWaveButton
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// パラメータ調整画面で使用するボタンのクラスです。
        /// </summary>
        public BertWaveFunctionButton()
        {
            // この呼び出しは Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();
        }

        /// <summary>
        /// 発生させたいイベントを外から設定します。
        /// </summary>
        public EventHandler CurrentEvent { get; set; }

        /// <summary>
        /// パラメータ調整画面で使用するボタンのクラスです。
        /// </summary>
        public BertWaveFunctionButton(System.ComponentModel.IContainer container)
        {
            // Registering with the container ties this button's disposal to the container's.
            container.Add(this);
            InitializeComponent();

            CurrentEvent = null;
        }

        /// <summary>
        /// このコントロールがクリックされたときに呼ばれます。
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnClick(EventArgs e)
        {
            // base.OnClick runs first, so ordinary Click subscribers are notified before
            // CurrentEvent is called.
            base.OnClick(e);

            // CurrentEvent may be left null; then a click does nothing extra.
            if (null != CurrentEvent)
            {
                CurrentEvent(this, e);
            }
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container built in InitializeComponent is released here; everything else is
            // left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
