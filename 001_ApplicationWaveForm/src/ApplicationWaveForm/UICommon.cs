/*
 * Shows the host's select and cursor-keypad windows for scope parameters through AppMngWrapper,
 * building the native info from a ScopeParameter and turning results back into parameter values.
 * Select windows return their choice as an index, which CreateSelectWindowResult maps through the
 * parameter. The keypad window instead reports changes later through a callback. It carries the
 * presenter as a GCHandle pointer kept in a static dictionary, so each presenter always gets the
 * same pointer. DoEvent logs its caller before pumping pending window messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 画面共通の処理 (ホストのセレクトウインドウ/カーソルキーパッドウインドウの表示など)
    /// </summary>
    internal static class UICommon
    {
        /// <summary>
        /// セレクトウインドウの結果
        /// </summary>
        internal class SelectWindowResult
        {
            /// <summary>選択されたか</summary>
            public bool Selected { get; set; }

            /// <summary>選択された値 (パラメータの値)</summary>
            public long Value { get; set; }
        }

        /// <summary>
        /// カーソルキーパッドウインドウのコールバックに渡すプレゼンターのハンドル
        /// </summary>
        private static readonly Dictionary<ScopePresenter, GCHandle> presenterHandles = new Dictionary<ScopePresenter, GCHandle>();

        /// <summary>
        /// パラメータのセレクトウインドウを表示する
        /// </summary>
        public static SelectWindowResult ShowSelectWindow(Control owner, ScopePresenter presenter, ScopeParameterID id)
        {
            ScopeParameter parameter = presenter.Model.Data.GetParameter(id);
            // The button info is disposed as soon as the host call returns, so the native window
            // only uses it during this call.
            using (SelectButtonInfo info = parameter.CreateSelectButtonInfo())
            {
                info.Info.dwParamID = (uint)id;
                var element = new AppMngWrapper.AECHANGESELECTBTNELEMENT();
                // Only AM_SUCCESS counts as a selection; every other return code leaves Selected
                // false.
                int ret = AppMngWrapper.AmIfShowSelectWindow(owner.Handle, ref info.Info, ref element);
                return CreateSelectWindowResult(parameter, ret, element);
            }
        }

        /// <summary>
        /// カテゴリー付きのセレクトウインドウを表示する
        /// </summary>
        /// <param name="parameter">パラメータ</param>
        /// <param name="categories">カテゴリー名</param>
        /// <param name="categoryIndex">選択肢ごとのカテゴリーの位置</param>
        public static SelectWindowResult ShowCategorySelectWindow(ScopeParameter parameter, string[] categories, uint[] categoryIndex)
        {
            // The category names are packed into a native string array that lives only for the
            // duration of the host call.
            using (SelectButtonInfo info = parameter.CreateSelectButtonInfo())
            using (packLPArray categoryList = new packLPArray(categories))
            {
                info.Info.dwParamID = (uint)parameter.ID;
                var categoryInfo = new AppMngWrapper.AESELECTCATEGORYBTNINFO
                {
                    aSzSelecCategorytList = categoryList.arrayPtr,
                    dwSelectListSize = (uint)categories.Length,
                };
                // Each row pairs a choice index with its category; for example, categoryIndex {0,
                // 0, 1} gives {{0,0},{1,0},{2,1}}.
                var pairs = new uint[categoryIndex.Length, 2];
                for (int i = 0; i < categoryIndex.Length; i++)
                {
                    pairs[i, 0] = (uint)i;
                    pairs[i, 1] = categoryIndex[i];
                }
                var element = new AppMngWrapper.AECHANGESELECTBTNELEMENT();
                int ret = AppMngWrapper.AmIfShowSelectCategoryWindow(ref info.Info, ref element, ref categoryInfo, pairs);
                return CreateSelectWindowResult(parameter, ret, element);
            }
        }

        /// <summary>
        /// パラメータのカーソルキーパッドウインドウを表示する。
        /// 値が変わるとホストから AppMngWrapper.pParamCallBack 経由で ScopePresenter.UpdateParameter が呼ばれる。
        /// </summary>
        public static void ShowEditWindow(Control owner, TextBox textBox, ScopePresenter presenter, ScopeParameterID id)
        {
            AppMngWrapper.AEEDITBOXINFO info = presenter.Model.Data.GetParameter(id).CreateEditBoxInfo();
            info.dwParamID = (uint)id;
            // pContext carries the presenter's GCHandle pointer, so the host callback can reach
            // this presenter.
            info.pContext = GetPresenterHandle(presenter);
            info.hWnd = owner.Handle;
            AppMngWrapper.AmIfShowCursorKeypadWindow(owner.Handle, ref info);
        }

        /// <summary>
        /// 時間軸のパラメータのカーソルキーパッドウインドウを表示する。
        /// パラメータは UI 単位で持ち、ScopePresenter.UpdateParameter も UI 単位で受け取る。
        /// </summary>
        public static void ShowEditWindow_ConvertFromTimeUnit(Control owner, TextBox textBox, ScopePresenter presenter, ScopeParameterID id)
        {
            // Delegates unchanged to ShowEditWindow with the same id.
            ShowEditWindow(owner, textBox, presenter, id);
        }

        /// <summary>
        /// 溜まっているウインドウメッセージを処理する。呼び出し元をログに残す。
        /// </summary>
        /// <param name="logFilePath">ログファイル</param>
        public static void DoEvent(string logFilePath)
        {
            // Logging failures are swallowed, so the messages are pumped even when the log file
            // cannot be written.
            try
            {
                using (var writer = new StreamWriter(logFilePath, true))
                {
                    // Appends one line per call with a millisecond timestamp; StackFrame(1) names
                    // the method that called DoEvent.
                    writer.WriteLine("{0} {1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), new StackFrame(1).GetMethod());
                }
            }
            catch
            {
                //出力できなくても良い
            }
            // Runs queued messages now, so event handlers can re-enter before the caller
            // continues.
            Application.DoEvents();
        }

        private static SelectWindowResult CreateSelectWindowResult(ScopeParameter parameter, int ret, AppMngWrapper.AECHANGESELECTBTNELEMENT element)
        {
            var result = new SelectWindowResult();
            result.Selected = (ret == (int)AppMngWrapper.AMReturnCodes.AM_SUCCESS);
            if (result.Selected)
            {
                // nNewValue is a choice index, converted to the parameter's value; when nothing
                // was selected, Value stays 0.
                result.Value = parameter.GetValueFromIndex((int)element.nNewValue);
            }
            return result;
        }

        private static IntPtr GetPresenterHandle(ScopePresenter presenter)
        {
            // The dictionary is static and shared by all callers, hence the lock.
            lock (presenterHandles)
            {
                GCHandle handle;
                if (!presenterHandles.TryGetValue(presenter, out handle))
                {
                    // A normal GCHandle keeps the presenter reachable and gives it a stable
                    // pointer that is reused on later calls.
                    handle = GCHandle.Alloc(presenter);
                    presenterHandles.Add(presenter, handle);
                }
                return GCHandle.ToIntPtr(handle);
            }
        }
    }
}
