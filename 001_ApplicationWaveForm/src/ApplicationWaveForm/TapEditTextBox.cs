/*
 * A RichTextBox for editing tap values that draws its own sunken frame, a gray fill when disabled
 * and a green focus frame over the native painting. It runs that drawing after each WM_PAINT and
 * repaints when the number of lines changes. It also raises a KeyPress of '\r' for Enter key
 * messages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
	/// <summary>
	/// RichTextBoxを適用して作成したTextBoxです。
	/// タップ同士の値を編集するために使用します。
	/// </summary>
	class TapEditTextBox : RichTextBox
	{
        #region メンバ変数宣言

        /// <summary>
        /// 描画するWM
        /// </summary>
        const int WM_PAINT = 0XF;

        /// <summary>
        /// 行番号
        /// </summary>
        private int lines = 0;

        /// <summary>
        /// コンポーネント変数
        /// </summary>
        private System.ComponentModel.IContainer components;
		
		#endregion
		
		#region イベントハンドラ

		#region CreateParams

		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				// With this bit cleared, drawing on this control is no longer clipped around its
				// child windows.
				cp.Style &= ~0x02000000; // WS_CLIPCHILDREN
				return cp;
			}
		}

		#endregion

		#region WndProc

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			// The native control paints itself in base.WndProc, so the custom drawing runs
			// afterwards with a new Graphics over the whole client area, on top of that painting.
			if (m.Msg == WM_PAINT)
			{
				using (var g = CreateGraphics())
					OnPaint(new PaintEventArgs(g, ClientRectangle));
			}
		}

		#endregion

		#region OnPaint
		
		protected override void OnPaint(PaintEventArgs e)
		{
			//ユーザーのペイント処理
			using (var containerPen = new Pen(Color.FromArgb(172, 168, 153), 1))
			using (var black1Pen = new Pen(Color.FromArgb(113, 111, 100), 1))
			using (var whitePen = new Pen(Color.FromArgb(241, 239, 226), 1))
			{
				//枠の左上と右下
				e.Graphics.DrawLines(containerPen,
				 new Point[] { new Point(0, Height - 2), new Point(0, 0), new Point(Width - 2, 0) });
				// Dark inner top-left edge one pixel in; the next call draws the light
				// bottom-right edge, which gives the sunken look.
				e.Graphics.DrawLines(black1Pen,
				 new Point[] { new Point(1, Height - 3), new Point(1, 1), new Point(Width - 3, 1) });

				e.Graphics.DrawLines(whitePen,
				 new Point[] { new Point(1, Height - 2), new Point(Width - 2, Height - 2), new Point(Width - 2, 1) });
			}

			//EnabledがFalseなら
			if (!Enabled)
			{
				//残りすべての領域をグレーでうめる
				using (var grayBrush = new SolidBrush(Color.FromArgb(192, 192, 192)))
					e.Graphics.FillRectangle(grayBrush, 2, 2, Width - 3, Height - 3);
			}

			// 単体測定インスタンスの情報表示欄用 再描画回避処理
			if (lines != Lines.Length)
			{
				// When the line count changed, the text area is blanked and Refresh repaints at
				// once. lines is updated first, so the nested OnPaint finds the counts equal and
				// does not repeat this step.
				e.Graphics.FillRectangle(Brushes.White, DisplayRectangle);
				lines = Lines.Length;
				Refresh();
			}
			lines = Lines.Length;

			if (Focused)
			{
				using (var pen = new Pen(Color.FromArgb(0, 192, 0), 2.0f))
					e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
			}

			//ベースのOnPaint
			base.OnPaint(e);
		}

		#endregion

		#region ProcessKeyEventArgs
		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			// 13 is the Enter key code; a KeyPress with '\r' is raised before the base handling
			// runs.
			if (m.WParam == (IntPtr)13)
			{
				OnKeyPress(new KeyPressEventArgs('\r'));
			}

			return base.ProcessKeyEventArgs(ref m);
		}
		#endregion

		#region OnGotFocus・OnLostFocus

		protected override void OnGotFocus(EventArgs e)
		{
			// Repainting on each focus change shows or removes the green frame drawn in OnPaint.
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		#endregion

		#endregion

		#region 自動生成変数・関数

		#region Dispose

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

		#endregion

		#region コンポーネント デザイナー生成コード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TapEditTextBox
			// 
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.Multiline = true;
			this.Size = new System.Drawing.Size(100, 19);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region コンストラクタ  

		#region TapEditTextBox   

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TapEditTextBox()
		{
		}

		#endregion

		#endregion
	}
}
