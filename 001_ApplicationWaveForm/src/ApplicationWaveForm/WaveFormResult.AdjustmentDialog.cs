/*
 * Passes the main form's key and mouse input on to the two adjustment dialogs that the presenter
 * holds. Each dialog may be null and is handled on its own, so both receive the same input. Keys
 * are stored as they arrive. A mouse press then stores the button and shows any dialog whose
 * CanDisplay accepts the combination.
 */
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// メイン画面: 調整ダイアログの表示 (Ctrl+Shift+D を押したまま右クリック)
    /// </summary>
    internal partial class WaveFormResult
    {
        /// <summary>
        /// 押されているキーを調整ダイアログ (A51 本体は 60G 用、ほかは標準) に伝えます。
        /// </summary>
        /// <param name="keys">キーと修飾キー</param>
        private void UpdateAdjustmentDialogInputKeys(Keys keys)
        {
            if (Presenter.AdjustmentDialog != null)
            {
                Presenter.AdjustmentDialog.CurrentInputKeys = keys;
            }
            if (Presenter.AdjustmentDialog60G != null)
            {
                Presenter.AdjustmentDialog60G.CurrentInputKeys = keys;
            }
        }

        /// <summary>
        /// 押されたマウスボタンを調整ダイアログに伝え、表示できる入力 (CanDisplay) なら表示します。
        /// </summary>
        /// <param name="buttons">マウスボタン</param>
        private void ShowAdjustmentDialogByInput(MouseButtons buttons)
        {
            if (Presenter.AdjustmentDialog != null)
            {
                Presenter.AdjustmentDialog.CurrentInputMouseButtons = buttons;
                // CanDisplay is checked only after the button is stored, because it reads both the
                // keys stored earlier and this button.
                if (Presenter.AdjustmentDialog.CanDisplay)
                {
                    Presenter.AdjustmentDialog.Show();
                }
            }
            if (Presenter.AdjustmentDialog60G != null)
            {
                Presenter.AdjustmentDialog60G.CurrentInputMouseButtons = buttons;
                if (Presenter.AdjustmentDialog60G.CanDisplay)
                {
                    Presenter.AdjustmentDialog60G.Show();
                }
            }
        }
    }
}
