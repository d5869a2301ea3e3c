/*
 * Collects timestamped debug messages in a shared static list and writes them to a log file in
 * batches. The first DEBUG call creates a 5-second timer. When it fires on a thread-pool thread,
 * timeout drains the list under the same lock, discards the timer and appends the batch to the
 * file. The next DEBUG call after that starts a new timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

namespace ApplicationWaveForm
{
    public class DebugLog
    {
        // OutLogへ出力文字列を一時保存するリスト
        static List<string> debugText = new List<string>();

        // OutLogへ出力するファイルクラス
        static TextWriter tw = null;

        // タイマー；5秒後に保存された文字列をファイルへ出力する
        static Timer timer = null;

        /// <summary>
        /// ログファイルパス取得処理
        /// </summary>
        static private string GetFilePath()
        {
            // The path comes from AmIfGetTargetPass and is cut just after the first "Log\", then
            // the file name is appended. For example, "C:\App\Log\sub\x" becomes
            // "C:\App\Log\ScopeDebug.txt".
            StringBuilder sb = new StringBuilder(1025);
            sb.Length = 0;
            string LogDir = "Log" + "\\";
            AppMngWrapper.AmIfGetTargetPass(sb, 3);
            return sb.ToString().Substring(0, sb.ToString().IndexOf(LogDir) + LogDir.Length) + "ScopeDebug.txt";
        }

        public static void CheckAndClearDebugFileSize()
        {
            string filePath = GetFilePath();
            if (File.Exists(filePath))
            {
                // Counting lines reads the whole file. Once it passes 10000 lines, the file is
                // emptied rather than trimmed.
                if (File.ReadLines(filePath).Count() > 10000)
                {
                    using (StreamWriter sw = new StreamWriter(filePath, false)) { }
                    File.WriteAllText(filePath, "");
                }
            }
        }

        /// <summary>
        /// デバッグファイルオープン
        /// </summary>
        static private void OpenDebugFile()
        {
            //追加書き込み
            tw = new StreamWriter(GetFilePath(), true);
        }

        /// <summary>
        /// デバッグファイルクローズ
        /// </summary>
        static private void CloseDebugFile()
        {
            if (tw != null)
            {
                tw.Close();
            }
            tw = null;
        }

        /// <summary>
        /// デバッグ出力
        /// </summary>
        /// <param name="str">出力する文字列</param>
        public static void DEBUG(string str)
        {
            // 出力文字列にした時間を追加しリストに保存する
            string text = DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff] ") + str;
            // The lock is shared with timeout, which removes entries from this list on the timer's
            // thread.
            lock(debugText)
            {
                debugText.Add(text);
            }
            // 5秒後に文字列が追加されたファイル出力するタイマーを起動
            StartTimer();
        }

        /// <summary>
        /// Opens the file in append mode and writes the lines oldest first, emptying the given list
        /// as it goes.
        /// </summary>
        private static void OutLog(List<string> text)
        {
            OpenDebugFile();
            // 指定リストからデバッグファイルへ出力
            while (text.Count > 0)
            {
                tw.WriteLine(text[0]);
                text.RemoveAt(0);
            }
            tw.Close();
        }

        /// <summary>
        /// A timer is created only when none is pending, so further calls within the window join
        /// the same batch and do not delay it.
        /// </summary>
        private static void StartTimer()
        {
            if (timer == null)
            {
                timer = new Timer(5000);
                timer.Elapsed += timeout;
                timer.Start();
            }
        }

        static void timeout(object sender, ElapsedEventArgs e)
        {
            // Entries are moved into a local list under the lock, so the file write happens
            // outside it and DEBUG callers never wait on disk I/O.
            List<string> str = new List<string>();
            lock (debugText)
            {
                while (debugText.Count > 0)
                {
                    // 文字列を保存しているリストからコピー
                    str.Add(debugText[0]);
                    // 文字列の保存に使用していたリストから削除
                    debugText.RemoveAt(0);
                }
            }
            if (timer != null)
            {
                timer.Stop();
                // Clearing the field lets the next DEBUG call create a fresh timer.
                timer = null;
                // ファイル出力
                OutLog(str);
                CloseDebugFile();
            }
        }
    }
}
