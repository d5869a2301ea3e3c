/*
 * A fixed 390 by 693 borderless form without a control box that hosts one ExternalCRUControl at
 * its top-left corner. The presenter constructor links that control to the presenter and back to
 * this form, and keeps the parent window handle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace ApplicationWaveForm
{
    /// <summary>
    /// External控除作業フォーム
    /// </summary>
    public class ExternalCRUMainForm : ScopeMainFormBase
    {
        #region コンストラクタ
        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so ExternalCRUControl exists before
        /// its Presenter and ParentDialog are set.
        /// </summary>
        internal ExternalCRUMainForm(ScopePresenter presenter, IntPtr parentHandle) : this()
        {
            this.ParentHandle = parentHandle;
            ExternalCRUControl.Presenter = presenter;
            ExternalCRUControl.ParentDialog = this;
        }

        internal ExternalCRUMainForm()
        {
            InitializeComponent();
        }
        #endregion

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCRUTab = new BertWaveTabButton();
            this.ExternalCRUControl = new ApplicationWaveForm.ExternalCRUControl();
            this.SuspendLayout();
            // 
            // buttonCRUTab
            // 
            this.buttonCRUTab.BackColor = System.Drawing.Color.Transparent;
            this.buttonCRUTab.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonCRUTab.FlatAppearance.BorderSize = 0;
            this.buttonCRUTab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonCRUTab.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonCRUTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCRUTab.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCRUTab.Location = new System.Drawing.Point(0, 0);
            this.buttonCRUTab.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCRUTab.Name = "buttonCRUTab";
            this.buttonCRUTab.Size = new System.Drawing.Size(120, 35);
            this.buttonCRUTab.TabIndex = 47;
            this.buttonCRUTab.Text = "CRU";
            this.buttonCRUTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCRUTab.UseVisualStyleBackColor = false;
            this.buttonCRUTab.Visible = false;
            // 
            // ExternalCRUControl
            // 
            this.ExternalCRUControl.BackColor = System.Drawing.Color.Transparent;
            this.ExternalCRUControl.CausesValidation = false;
            this.ExternalCRUControl.Location = new System.Drawing.Point(0, 0);
            this.ExternalCRUControl.Name = "ExternalCRUControl";
            this.ExternalCRUControl.ParentDialog = null;
            this.ExternalCRUControl.Presenter = null;
            this.ExternalCRUControl.Size = new System.Drawing.Size(382, 611);
            this.ExternalCRUControl.TabIndex = 0;
            // 
            // ExternalCRUMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(390, 693);
            this.ControlBox = false;
            this.Controls.Add(this.ExternalCRUControl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(390, 693);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 693);
            this.Name = "ExternalCRUMainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CRU";
            this.ResumeLayout(false);
        }

        #endregion

        private BertWaveTabButton buttonCRUTab;
        /// <summary>
        /// Internal, so the hosted control can be reached from anywhere in the assembly.
        /// </summary>
        internal ExternalCRUControl ExternalCRUControl;
        #endregion
    }
}
