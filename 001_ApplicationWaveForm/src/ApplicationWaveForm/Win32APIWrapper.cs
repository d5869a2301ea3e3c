/*
 * Declares the native structures, constants and user32, kernel32 and gdi32 entry points the
 * program calls through P/Invoke. GetFocus is the one member written in managed code. It searches
 * the open WinForms forms for the focused control instead of asking user32.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Win32 API の呼び出し (user32.dll / kernel32.dll / gdi32.dll)
    /// </summary>
    internal static class Win32APIWrapper
    {
        #region 定義
        /// <summary>
        /// 矩形
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            /// <summary>
            /// Sequential layout matches the native RECT field order. Right and Bottom are edge
            /// coordinates, not width and height.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// GetWindow のコマンド
        /// </summary>
        public enum GetWindow_Cmd : uint
        {
            GW_HWNDFIRST = 0,
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_OWNER = 4,
            GW_CHILD = 5,
            GW_ENABLEDPOPUP = 6,
        }

        /// <summary>
        /// フックの種類
        /// </summary>
        public enum HookType : int
        {
            /// <summary>
            /// Only the keyboard hook type is declared, matching the HookProc delegate used with
            /// CallNextHookEx.
            /// </summary>
            WH_KEYBOARD = 2,
        }

        /// <summary>
        /// ウィンドウメッセージ
        /// </summary>
        public enum WindowsMessage : uint
        {
            WM_SYSCOMMAND = 0x0112,
        }

        /// <summary>
        /// WM_SYSCOMMAND のコマンド
        /// </summary>
        public enum SystemDefinition : int
        {
            SC_RESTORE = 0xF120,
        }

        /// <summary>
        /// フックプロシージャ
        /// </summary>
        public delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);
        #endregion

        #region kernel32.dll
        /// <summary>
        /// With CharSet.Ansi, strings are passed as ANSI. The StringBuilder must have room for
        /// nSize characters, and the return value is the number of characters copied.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Disable stores the old redirection state in ptr. That same value must be passed to
        /// Wow64RevertWow64FsRedirection on the same thread to restore it.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        #endregion

        #region user32.dll
        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, GetWindow_Cmd uCmd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// bRepaint is an int; any nonzero value asks the window to repaint after the move.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// キーボードフォーカスを持つコントロールのハンドル (開いているフォームの中から探します。無ければ 0)
        /// </summary>
        public static IntPtr GetFocus()
        {
            // Starts from the first open form whose focus lies inside it. If no form contains the
            // focus, the result is IntPtr.Zero.
            Control control = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.ContainsFocus);
            // Descends one level at a time through the child that contains the focus. For example:
            // a form, then a panel, then a text box, stopping at the text box whose Focused is
            // true.
            while (control != null && !control.Focused)
            {
                control = control.Controls.Cast<Control>().FirstOrDefault(child => child.ContainsFocus);
            }
            // A form that reports the focus without any child holding it ends the walk at null and
            // returns IntPtr.Zero.
            return control == null ? IntPtr.Zero : control.Handle;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, WindowsMessage Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A hook procedure passes events on through CallNextHookEx so other hooks in the chain
        /// still receive them.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
        #endregion

        #region gdi32.dll
        /// <summary>
        /// Frees GDI handles, such as bitmap handles created for native calls, which the garbage
        /// collector does not release.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        #endregion
    }
}
