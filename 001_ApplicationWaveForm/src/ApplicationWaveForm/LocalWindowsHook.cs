using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// このスレッドだけのフック (SetWindowsHookEx) を掛け外しします。
    /// メイン画面がキーボードフック (Enter/Tab の扱い) に使います。
    /// </summary>
    internal class LocalWindowsHook
    {
        /// <summary>フックのハンドル (CallNextHookEx に渡します)</summary>
        internal IntPtr m_hhook = IntPtr.Zero;

        private readonly Win32APIWrapper.HookType m_hookType;

        // フックプロシージャはフックを外すまで GC に回収されないよう保持します
        private readonly Win32APIWrapper.HookProc m_filterFunc;

        /// <summary>
        /// フックを用意します (掛けるのは Install です)。
        /// </summary>
        /// <param name="hook">フックの種類</param>
        /// <param name="func">フックプロシージャ</param>
        public LocalWindowsHook(Win32APIWrapper.HookType hook, Win32APIWrapper.HookProc func)
        {
            m_hookType = hook;
            m_filterFunc = func;
        }

        /// <summary>
        /// フックが掛かっているかどうか
        /// </summary>
        public bool IsInstalled
        {
            get { return m_hhook != IntPtr.Zero; }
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
            m_hhook = SetWindowsHookEx(m_hookType, m_filterFunc, IntPtr.Zero, AppDomain.GetCurrentThreadId());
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
            UnhookWindowsHookEx(m_hhook);
            m_hhook = IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(Win32APIWrapper.HookType code, Win32APIWrapper.HookProc func, IntPtr hInstance, int threadID);

        [DllImport("user32.dll")]
        private static extern int UnhookWindowsHookEx(IntPtr hhook);
    }
}
