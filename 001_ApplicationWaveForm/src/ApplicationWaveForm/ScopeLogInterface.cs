/*
 * Appends timestamped text records to one log file under ScopeData.LogPath through a lazily
 * created, process-wide instance. The private constructor reads the on/off flags once from the
 * [Log] section of the .ini file in ScopeData.SystemFilePath, so edits to that file are not picked
 * up by an instance that already exists. OutLog builds a record from a millisecond timestamp, the
 * title, optional detail and an optional caller stack trace, and MakeLogFile writes it under a
 * single lock. Write failures are swallowed, so logging never interrupts the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ApplicationWaveForm
{
    /// <summary>
    /// ログ出力 (ScopeData.LogPath の ScopeLog.log へ追記する)
    /// </summary>
    /// <remarks>
    /// 出力の有効/無効は MP2100A.ini の [Log] セクションで指定する。
    /// </remarks>
    internal partial class ScopeLogInterface
    {
        /// <summary>
        /// 指定で出力するログの種類
        /// </summary>
        public enum LogKind
        {
            TriggerTimeout,
        }

        /// <summary>
        /// Guards the null check and creation in GetInstance so two threads cannot each build an
        /// instance.
        /// </summary>
        private static readonly object instanceLock = new object();
        private static ScopeLogInterface instance;
        /// <summary>
        /// Serializes every write made through this instance so records appended from different
        /// threads do not interleave.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// One flag per LogKind, indexed by the member's int value, which only works while LogKind
        /// values run from 0 upward without gaps.
        /// </summary>
        private readonly bool[] logKindEnabled = new bool[Enum.GetValues(typeof(LogKind)).Length];

        /// <summary>
        /// インスタンスの取得
        /// </summary>
        public static ScopeLogInterface GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ScopeLogInterface();
                }
                return instance;
            }
        }

        private ScopeLogInterface()
        {
            this.LoggingMonitorEnable = ReadLogSetting("LoggingMonitorEnable");
            this.MultipleEntherLogEnable = ReadLogSetting("MultipleEntherLogEnable");
            foreach (LogKind kind in Enum.GetValues(typeof(LogKind)))
            {
                // Each [Log] key is the enum member's name, for example TriggerTimeout.
                this.logKindEnabled[(int)kind] = ReadLogSetting(kind.ToString());
            }
        }

        /// <summary>
        /// LoggingMonitor のログを出力するか
        /// </summary>
        public bool LoggingMonitorEnable { get; private set; }

        /// <summary>
        /// 同一スレッドからの多重 Monitor.Enter をログ出力するか
        /// </summary>
        public bool MultipleEntherLogEnable { get; private set; }

        /// <summary>
        /// ログファイルのパス
        /// </summary>
        public static string LogFilePath => ScopeData.LogPath + "ScopeLog.log";

        /// <summary>
        /// 指定の種類のログを出力するか
        /// </summary>
        public bool IsLog(LogKind kind)
        {
            return this.logKindEnabled[(int)kind];
        }

        /// <summary>
        /// ログを出力する
        /// </summary>
        /// <param name="title">表題</param>
        /// <param name="detail">詳細 (null可)</param>
        /// <param name="withStackInformation">呼び出し元のスタック情報を付けるか</param>
        public void OutLog(string title, string detail = null, bool withStackInformation = true)
        {
            var text = new StringBuilder();
            // The title shares its line with a local-time timestamp that includes milliseconds.
            text.AppendLine(string.Format("[{0}] {1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), title));
            // Null or empty detail adds no line at all.
            if (!string.IsNullOrEmpty(detail))
            {
                text.AppendLine(detail);
            }
            if (withStackInformation)
            {
                text.AppendLine(CreateStackInformation());
            }
            // OutLog always appends, so earlier records in the file are kept.
            MakeLogFile(LogFilePath, text.ToString(), true);
        }

        /// <summary>
        /// 呼び出し元のスタック情報を作成する
        /// </summary>
        public string CreateStackInformation()
        {
            // Skipping one frame leaves CreateStackInformation itself out, so the trace starts at
            // its caller, which is OutLog when OutLog asks for it. The true argument requests file
            // and line numbers where symbols are available.
            return string.Format("Thread[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId) + Environment.NewLine
                + new StackTrace(1, true).ToString();
        }

        /// <summary>
        /// ファイルへ出力する
        /// </summary>
        /// <param name="filePath">出力先</param>
        /// <param name="text">内容</param>
        /// <param name="append">追記するか</param>
        public void MakeLogFile(string filePath, string text, bool append)
        {
            lock (this.lockObject)
            {
                try
                {
                    // With append false, the file is overwritten. The writer is disposed after
                    // each call, so the file is not held open between records.
                    using (var writer = new StreamWriter(filePath, append))
                    {
                        writer.Write(text);
                    }
                }
                catch
                {
                    //出力できなくても良い
                }
            }
        }

        /// <summary>
        /// サンプリングレート(ファームの設定値)のログ
        /// </summary>
        public void OutputSamplingRateLog(short samplingRateType)
        {
            OutLog("SamplingRateType", samplingRateType.ToString(), false);
        }

        /// <summary>
        /// デバッグ用ログ
        /// </summary>
        [Conditional("DEBUG")]
        public static void _DEBUG_LOG(string message)
        {
            // The Conditional attribute removes every call to this method in builds without DEBUG,
            // so these records exist only in debug builds.
            GetInstance().OutLog("[DEBUG] " + message, null, false);
        }

        /// <summary>
        /// 情報ログ
        /// </summary>
        public static void _INFORMATION_LOG(string message)
        {
            GetInstance().OutLog("[INFORMATION] " + message, null, false);
        }

        private static bool ReadLogSetting(string key)
        {
            try
            {
                var buf = new StringBuilder(255);
                // A missing key or missing file yields the default "FALSE", and the reply is cut
                // to the 255-character buffer.
                Win32APIWrapper.GetPrivateProfileString("Log", key, "FALSE", buf, buf.Capacity, ScopeData.SystemFilePath + "MP2100A.ini");
                // The comparison is exact and case-sensitive, so "true" or "TRUE " leave the flag
                // off.
                return buf.ToString() == "TRUE";
            }
            catch
            {
                // Any failure while reading the file counts as disabled.
                return false;
            }
        }
    }
}
