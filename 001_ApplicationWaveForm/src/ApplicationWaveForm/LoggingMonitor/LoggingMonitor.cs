/*
 * Wraps Monitor locking on LockObject instances and, when monitoring is enabled, records
 * diagnostics under a global lock (monitorLockObject). TryEnter and Enter record the calling
 * function as trying to lock. On success they also push a stack trace and record the caller as the
 * current holder. Exit releases the lock and pops that trace. CreateLog renders these tables for
 * output. All tables are keyed by LockObject.Name rather than by instance, so objects sharing a
 * name share entries. Exit is expected only after a successful TryEnter or Enter for the same
 * name.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ApplicationWaveForm;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Providing 'Multiple Enter Log' and 'Endless Loop Log'.
    /// </summary>
    public static class LoggingMonitor
    {
        /// <summary>
        /// Guards every diagnostic table below; it is held only briefly and never while blocking on
        /// a caller's lock.
        /// </summary>
        private static object monitorLockObject = new object();			// Default.
        private static Hashtable stackTraceTable = new Hashtable();			// <name, List<stack trace>>

        /// <summary>
        /// Both flags are read once during static initialization, so later changes in
        /// ScopeLogInterface have no effect here.
        /// </summary>
        private static bool loggingMonitorEnable = ScopeLogInterface.GetInstance().LoggingMonitorEnable;
        private static bool multipleEntherLogEnable = ScopeLogInterface.GetInstance().MultipleEntherLogEnable;

        /// <summary>
        /// Lists the distinct caller names that are still trying to lock each name, so CreateLog
        /// can show which functions are waiting.
        /// </summary>
        private static Dictionary<string, List<string>> functionNameOfTryingGetLock = new Dictionary<string, List<string>>();		// <name, function name list>
        private static Dictionary<string, string> functionNameOfLocked = new Dictionary<string, string>();					// <name, function name>

        /// <summary>
        /// Thread safe Monitor.TryEnter().
        /// Logging 'Multiple Monitor.Enter()'.
        /// </summary>
        public static bool TryEnter(LockObject lockObject)
        {
            // With monitoring off, no table is touched; Exit and CreateLog check the same flag.
            if (loggingMonitorEnable == false)
            {
                return Monitor.TryEnter(lockObject);
            }

            bool ret;

            Monitor.Enter(monitorLockObject);
            try
            {
                AddTryingLockFunctionName(lockObject);

                ret = Monitor.TryEnter(lockObject);

                if (ret == true)
                {
                    AddStackInformation(lockObject);
                    AddLockedFunctionName(lockObject);
                }

                // The caller is removed whether or not the lock was taken, because TryEnter does
                // not wait.
                RemoveTryingLockFunctionName(lockObject);
            }
            finally
            {
                Monitor.Exit(monitorLockObject);
            }

            return ret;
        }

        /// <summary>
        /// Thread safe Monitor.Enter().
        /// Logging 'Endless Loop'.
        /// </summary>
        public static void Enter(LockObject lockObject)
        {
            if (loggingMonitorEnable == false)
            {
                Monitor.Enter(lockObject);
                return;
            }

            Stopwatch stopwatch = new Stopwatch();
            bool loggingEndlessLoop = false;
            stopwatch.Start();

            // Polls with a non-blocking TryEnter instead of blocking, so monitorLockObject is
            // released between attempts and other threads can still record their own activity and
            // build logs.
            while (true)
            {
                Monitor.Enter(monitorLockObject);
                try
                {
                    // The caller stays in the trying list across failed attempts, because removal
                    // happens only on success, which is what makes a stuck waiter visible in
                    // CreateLog.
                    AddTryingLockFunctionName(lockObject);

                    if (Monitor.TryEnter(lockObject))
                    {
                        AddStackInformation(lockObject);
                        AddLockedFunctionName(lockObject);
                        RemoveTryingLockFunctionName(lockObject);
                        break;
                    }
                }
                finally
                {
                    Monitor.Exit(monitorLockObject);
                }

                // The threshold is 25 * 1000 = 25000 ms of waiting; the flag limits output to a
                // single report, and the loop keeps polling afterwards.
                if (stopwatch.ElapsedMilliseconds > 25 * 1000 && loggingEndlessLoop == false)
                {
                    // CreateLog takes monitorLockObject itself, and by this point the finally
                    // block has already released it.
                    ScopeLogInterface.GetInstance().OutLog("Endless loop! --- LoggingMonitor.Enter()", CreateLog(), false);
                    loggingEndlessLoop = true;
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Thread safe Monitor.Exit().
        /// </summary>
        public static void Exit(LockObject lockObject)
        {
            if (loggingMonitorEnable == false)
            {
                Monitor.Exit(lockObject);
                return;
            }

            Monitor.Enter(monitorLockObject);
            try
            {
                Monitor.Exit(lockObject);

                // Traces are popped last-in first-out, one per enter. After two nested enters the
                // list holds 2 entries: the first Exit removes index 1, and the second removes the
                // key.
                List<string> resultList = (List<string>)stackTraceTable[lockObject.Name];
                if (resultList.Count == 1)
                {
                    stackTraceTable.Remove(lockObject.Name);
                }
                else
                {
                    resultList.RemoveAt(resultList.Count - 1);
                }

                RemoveLockedFunctionName(lockObject);
            }
            finally
            {
                Monitor.Exit(monitorLockObject);
            }
        }
        /// <summary>
        /// Builds three sections: callers still trying to lock, the last recorded holder per name,
        /// and the stack traces per name numbered from #0. It returns an empty string when
        /// monitoring is off.
        /// </summary>
        public static string CreateLog()
        {
            if (loggingMonitorEnable == false)
            {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();

            Monitor.Enter(monitorLockObject);
            try
            {
                stringBuilder.AppendLine("[Trying Lock Function Name]");
                foreach (KeyValuePair<string, List<string>> pair in functionNameOfTryingGetLock)
                {
                    StringBuilder functionNameLogBuilder = new StringBuilder();
                    functionNameLogBuilder.AppendFormat(" [{0}]", pair.Key).AppendLine();
                    foreach (string name in pair.Value)
                    {
                        // Null or empty function names are skipped in the output.
                        if (string.IsNullOrEmpty(name) == false)
                        {
                            functionNameLogBuilder.AppendFormat("  {0}", name).AppendLine();
                        }
                    }

                    stringBuilder.Append(functionNameLogBuilder.ToString());
                }

                stringBuilder.AppendLine("[Locked Function Name]");
                foreach (KeyValuePair<string, string> pair in functionNameOfLocked)
                {
                    stringBuilder.AppendFormat(" [{0}]: {1}", pair.Key, pair.Value).AppendLine();
                }

                stringBuilder.AppendLine();
                foreach (DictionaryEntry entry in stackTraceTable)
                {
                    stringBuilder.AppendLine(string.Format("[{0}]", entry.Key));
                    List<string> resultList = (List<string>)entry.Value;

                    int count = 0;
                    foreach (string str in resultList)
                    {
                        stringBuilder.AppendLine(string.Format("[#{0}]", count++)).AppendLine(str.ToString());
                    }
                }
            }
            finally
            {
                Monitor.Exit(monitorLockObject);
            }

            return stringBuilder.ToString();
        }
        /// <summary>
        /// A successful enter can only occur while no other thread holds that object. An existing
        /// entry therefore means the same thread has re-entered, or another LockObject shares the
        /// name. The new trace is appended, and the whole chain is logged when the multiple-enter
        /// flag is set.
        /// </summary>
        private static void AddStackInformation(LockObject lockObject)
        {
            if (stackTraceTable.ContainsKey(lockObject.Name) == true)
            {
                List<string> resultList = (List<string>)stackTraceTable[lockObject.Name];
                resultList.Add(ScopeLogInterface.GetInstance().CreateStackInformation());

                if (multipleEntherLogEnable == true)
                {
                    StringBuilder stringBuilder = new StringBuilder();

                    int count = 0;
                    stringBuilder.AppendLine(string.Format("[{0}]", lockObject.Name));
                    foreach (string str in resultList)
                    {
                        stringBuilder.AppendLine(string.Format("[#{0}]", count++)).AppendLine(str.ToString());
                    }

                    ScopeLogInterface.GetInstance().OutLog("Multiple Monitor.Enter on the same thread.", stringBuilder.ToString(), false);
                }
            }
            else
            {
                List<string> resultList = new List<string>();
                resultList.Add(ScopeLogInterface.GetInstance().CreateStackInformation());
                stackTraceTable.Add(lockObject.Name, resultList);
            }
        }
        private static void AddTryingLockFunctionName(LockObject lockObject)
        {
            if (functionNameOfTryingGetLock.ContainsKey(lockObject.Name) == false)
            {
                functionNameOfTryingGetLock.Add(lockObject.Name, new List<string>());
            }

            // Frame 0 is this helper and frame 1 is TryEnter or Enter, so frame 2 names the code
            // that asked for the lock.
            string functionName = new StackFrame(2).GetMethod().Name;

            List<string> functionNameList = functionNameOfTryingGetLock[lockObject.Name];

            // A function name is kept once per lock name, even if several threads call from the
            // same function.
            if (functionNameList.Contains(functionName) == false)
            {
                functionNameList.Add(functionName);
            }
        }

        private static void RemoveTryingLockFunctionName(LockObject lockObject)
        {
            if (functionNameOfTryingGetLock.ContainsKey(lockObject.Name) == false)
            {
                return;
            }

            string functionName = new StackFrame(2).GetMethod().Name;

            List<string> functionNameList = functionNameOfTryingGetLock[lockObject.Name];

            if (functionNameList.Contains(functionName) == true)
            {
                functionNameList.Remove(functionName);
            }
        }
        /// <summary>
        /// Only one holder name is kept per lock name. A later enter replaces the earlier one, so
        /// nested enters show the most recent caller.
        /// </summary>
        private static void AddLockedFunctionName(LockObject lockObject)
        {
            if (functionNameOfLocked.ContainsKey(lockObject.Name) == true)
            {
                functionNameOfLocked.Remove(lockObject.Name);
            }

            string functionName = new StackFrame(2).GetMethod().Name;
            functionNameOfLocked.Add(lockObject.Name, functionName);
        }

        /// <summary>
        /// This helper reads no stack frame, since Exit clears the entry by lock name alone.
        /// </summary>
        private static void RemoveLockedFunctionName(LockObject lockObject)
        {
            if (functionNameOfLocked.ContainsKey(lockObject.Name) == true)
            {
                functionNameOfLocked.Remove(lockObject.Name);
            }
        }
    }
}
