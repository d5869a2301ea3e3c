/*
 * Static helpers that drive Windows Forms controls from code: raising an event by reflection
 * through its protected On<Event> method, bringing a window forward, setting a form's owner,
 * finding a control by window handle, and moving focus by tab order. SearchForHandle and MoveFocus
 * both build their lists with GetTabOrderControls (visible children sorted by TabIndex), so an
 * index found by one is valid in the other. A caller can find the focused handle, get back its
 * direct parent and position, and then call MoveFocus(container, index + 1 or - 1, forward, wrap).
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 画面部品の操作の道具
    /// </summary>
    internal static class Toolkit
    {
        /// <summary>
        /// コントロールのイベントを発生させる (On＜イベント名＞ を呼び出す)
        /// </summary>
        /// <param name="control">対象のコントロール</param>
        /// <param name="eventName">イベント名 (Click, MouseWheel, KeyDown ...)</param>
        /// <param name="e">イベント パラメータ</param>
        public static void FireEvent(Control control, string eventName, EventArgs e)
        {
            // First try an exact match on e's runtime type; e must not be null, since GetType is
            // called on it.
            MethodInfo method = control.GetType().GetMethod("On" + eventName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            // Fallback for handlers declared with a base argument type, for example
            // OnClick(EventArgs) when a MouseEventArgs is passed; the first such method found is
            // used.
            if (method == null)
            {
                method = control.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == "On" + eventName && m.GetParameters().Length == 1 &&
                                         m.GetParameters()[0].ParameterType.IsAssignableFrom(e.GetType()));
            }
            // If no On<Event> method exists, the call does nothing.
            if (method != null)
            {
                // Exceptions thrown inside the handler reach the caller wrapped in a
                // TargetInvocationException.
                method.Invoke(control, new object[] { e });
            }
        }

        /// <summary>
        /// ウインドウを最前面に出す
        /// </summary>
        public static void SetWindowOnTop(IntPtr handle)
        {
            Control control = Control.FromHandle(handle);
            // FromHandle yields null for a handle that no control in this process owns, so foreign
            // windows are ignored.
            if (control != null)
            {
                control.BringToFront();
            }
        }

        /// <summary>
        /// ウインドウの親(オーナー)を設定する
        /// </summary>
        /// <param name="handle">子ウインドウ</param>
        /// <param name="ownerHandle">親ウインドウ</param>
        public static void SetParentOwner(IntPtr handle, IntPtr ownerHandle)
        {
            Form form = Control.FromHandle(handle) as Form;
            Form owner = Control.FromHandle(ownerHandle) as Form;
            // Both handles must belong to forms of this process, and a form is never made its own
            // owner.
            if (form != null && owner != null && form != owner)
            {
                form.Owner = owner;
            }
        }

        /// <summary>
        /// コンテナの中から指定ハンドルのコントロールを探す
        /// </summary>
        /// <param name="handle">探すハンドル</param>
        /// <param name="container">探すコンテナ。見つかったときはそのコントロールを直接持つコンテナになる</param>
        /// <param name="index">見つかったコントロールのタブ順の位置</param>
        /// <returns>見つかったか</returns>
        public static bool SearchForHandle(IntPtr handle, ref Control container, out int index)
        {
            // Stays -1 whenever the handle is not found.
            index = -1;
            if (container == null)
            {
                return false;
            }
            Control[] controls = GetTabOrderControls(container);
            for (int i = 0; i < controls.Length; i++)
            {
                // IsHandleCreated is checked first because reading Handle would otherwise create a
                // handle for the control.
                if (controls[i].IsHandleCreated && controls[i].Handle == handle)
                {
                    index = i;
                    return true;
                }
            }
            // All direct children are checked before any descent, so a match closer to the top
            // wins.
            foreach (Control child in controls)
            {
                Control childContainer = child;
                int childIndex;
                if (child.HasChildren && SearchForHandle(handle, ref childContainer, out childIndex))
                {
                    // Example: for Form > Panel > TextBox, the container passed in is the form and
                    // the one returned is the panel. The index is the text box's position in the
                    // panel's tab order.
                    container = childContainer;
                    index = childIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// コンテナの中のタブ順の位置のコントロールへフォーカスを移す
        /// </summary>
        /// <param name="container">コンテナ</param>
        /// <param name="index">移す先の位置</param>
        /// <param name="forward">前方へ移動しているか (選択できないコントロールを飛ばす向き)</param>
        /// <param name="wrap">端を越えたとき反対の端へ回るか</param>
        public static void MoveFocus(Control container, int index, bool forward, bool wrap)
        {
            Control[] controls = GetTabOrderControls(container);
            if (controls.Length == 0)
            {
                return;
            }
            // At most one full lap is made; index moves one step per try in the direction given.
            for (int count = 0; count < controls.Length; count++, index += forward ? 1 : -1)
            {
                if (index < 0 || index >= controls.Length)
                {
                    if (!wrap)
                    {
                        return;
                    }
                    // With 3 controls, a forward step to index 3 wraps to 0 and a backward step to
                    // -1 wraps to 2.
                    index = (index + controls.Length) % controls.Length;
                }
                // Disabled or otherwise unselectable controls are skipped in the direction of
                // travel.
                if (controls[index].CanSelect)
                {
                    controls[index].Focus();
                    return;
                }
            }
        }

        private static Control[] GetTabOrderControls(Control container)
        {
            // Hidden controls drop out, and OrderBy is stable, so equal TabIndex values keep their
            // Controls collection order.
            return container.Controls.Cast<Control>().Where(c => c.Visible).OrderBy(c => c.TabIndex).ToArray();
        }
    }
}
