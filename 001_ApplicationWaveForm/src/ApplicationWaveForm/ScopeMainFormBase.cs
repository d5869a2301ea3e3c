/*
 * A base form whose window is created as a child window by rewriting the style bits in
 * CreateParams. It keeps the handle of a parent window, which derived forms set.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ApplicationWaveForm
{
    public class ScopeMainFormBase : Form
    {
        public ScopeMainFormBase()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Clears the bits in 0x03010000 from the style inherited from Form before the new
                // bits are added.
                cp.Style &= ~0x03010000;
                cp.Style |= 0x44000000; // WS_CHILD | WS_CLIPSIBLINGS
                cp.Style |= 0x44;
                // Two extended style bits are cleared as well; the comment below explains the
                // second one.
                cp.ExStyle &= ~0x00010000;
                cp.ExStyle &= ~0x00000001; // WS_EX_DLGMODALFRAME: Mono は ShowIcon = false で枠なしのフォームにも付け、クライアント領域が 3 ピクセルずつ狭まる
                return cp;
            }
        }

        /// <summary>
        /// Only derived forms can set this, as ExternalCRUMainForm does in its constructor.
        /// </summary>
        public IntPtr ParentHandle { get; protected set; }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "MainFormBase";
        }

        #endregion
    }
}
