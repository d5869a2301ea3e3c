using System;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// このスレッドだけのキーボードフックを掛け外しします。
    /// メイン画面がキーボードフック (Enter/Tab の扱い) に使います。
    /// スレッドのキー入力メッセージを Windows Forms のメッセージフィルタ (Application.AddMessageFilter) で受け取り、
    /// スレッドのキーボードフック (WH_KEYBOARD) と同じ形でフックプロシージャに渡します (Mono でも Windows でも動きます)。
    /// </summary>
    internal class LocalWindowsHook : IMessageFilter
    {
        /// <summary>フックのハンドル (CallNextHookEx に渡します。Windows のフックチェーンには掛けないので 0 のままです)</summary>
        internal IntPtr m_hhook = IntPtr.Zero;

        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        private bool m_installed;

        // フックプロシージャはフックを外すまで GC に回収されないよう保持します
        private readonly Win32APIWrapper.HookProc m_filterFunc;

        /// <summary>
        /// フックを用意します (掛けるのは Install です)。
        /// </summary>
        /// <param name="hook">フックの種類 (キーボードフックです)</param>
        /// <param name="func">フックプロシージャ</param>
        public LocalWindowsHook(Win32APIWrapper.HookType hook, Win32APIWrapper.HookProc func)
        {
            m_filterFunc = func;
        }

        /// <summary>
        /// フックが掛かっているかどうか
        /// </summary>
        public bool IsInstalled
        {
            get { return m_installed; }
        }

        /// <summary>
        /// 今のスレッドにフックを掛けます。
        /// </summary>
        public void Install()
        {
            if (IsInstalled)
            {
                return;
            }
            Application.AddMessageFilter(this);
            m_installed = true;
        }

        /// <summary>
        /// フックを外します。
        /// </summary>
        public void Uninstall()
        {
            if (!IsInstalled)
            {
                return;
            }
            Application.RemoveMessageFilter(this);
            m_installed = false;
        }

        /// <summary>
        /// このスレッドのキー入力メッセージをフックプロシージャに渡します
        /// (code 0、wParam はキー、lParam の bit 31 は離されたとき 1)。0 以外が返ればそのキーは捨てます。
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            bool released = m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP;
            if (!released && m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
            {
                return false;
            }
            int flags = (int)m.LParam.ToInt64();   // 32 ビットのキーのフラグ (HookProc は ToInt32 で読みます)
            return m_filterFunc(0, m.WParam, new IntPtr(released ? flags | int.MinValue : flags)) != 0;
        }
    }
}
