/*
 * Keeps one shared object that reads settings from MP2100A.ini in the common documents SysFile
 * folder and appends timestamped lines to a normal log and an error log beside the executable.
 * GetIniVal rereads the file on every call. Both log methods go through Write, which takes one
 * lock per append.
 */
using System;
using System.IO;

namespace MaintenanceTool
{
    /// <summary>
    /// 共通クラス(設定ファイル読出し、ログ出力)
    /// </summary>
    internal class Common
    {
        private const string INI_FILE = "MP2100A.ini";                  // MP2100A.iniファイル
        private const string LOG_FILE = "MaintenanceTool.log";          // ログファイル
        private const string ERROR_LOG_FILE = "MaintenanceToolError.log";   // エラーログファイル

        private static Common common;       // 唯一のインスタンス

        private readonly object logLock = new object();
        private string sysFileFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Rendalor\\MX210000A\\SysFile";

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static Common getInstance()
        {
            // The object is created on first use, and every later call returns the same object, so
            // the lock and the folder path are shared by all callers.
            if (common == null)
            {
                common = new Common();
            }
            return common;
        }

        /// <summary>
        /// SysFileのMP2100A.iniから値を取得する(セクション名・キー名は大文字小文字を区別しない)
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <param name="key">キー名</param>
        /// <returns>設定値(ファイル・セクション・キーがないなら"")</returns>
        public string GetIniVal(string section, string key)
        {
            string path = sysFileFolder + "\\" + INI_FILE;
            if (File.Exists(path) == false)
            {
                return "";
            }
            // Lines before the first [section] header never match, because no section is selected
            // yet.
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int equal = text.IndexOf('=');
                if (text.StartsWith("["))
                {
                    // Brackets and inner spaces are stripped, so "[ Port ]" selects section
                    // "port". A later header with another name switches matching off again.
                    inSection = string.Equals(text.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && (equal > 0) && string.Equals(text.Substring(0, equal).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return text.Substring(equal + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void WriteLog(string message)
        {
            Write(LOG_FILE, message);
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void WriteErrorLog(string message)
        {
            Write(ERROR_LOG_FILE, message);
        }

        /// <summary>
        /// ツールのフォルダのログファイルへ日時付きで追記する
        /// </summary>
        private void Write(string file, string message)
        {
            lock (logLock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ") + message + Environment.NewLine);
            }
        }
    }
}
