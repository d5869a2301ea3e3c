using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Logs start and stop times of named operations for debug diagnostics.
    /// Writes tab-separated records to "Performance.txt" in the scope log folder.
    /// Thread-safe via lock on lockObject.
    /// Singleton pattern: access via Instance property.
    /// </summary>
    public class ScopePerformanceLogger : IDisposable
    {
        private readonly string path;
        private object lockObject { get; set; }
        private StringBuilder pendingString = new StringBuilder();
        /// <summary>
        /// Starts at construction, so logged times are seconds since the logger was first created.
        /// </summary>
        private Stopwatch stopwatch = Stopwatch.StartNew();
        private Dictionary<string, long> startTicks = new Dictionary<string, long>();

        #region singleton

        private static ScopePerformanceLogger instance;

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ScopePerformanceLogger Instance
        {
            get
            {
                // AutoStop reads this field directly; it is already set whenever StartWithAutoStop
                // has run, because that call needs the instance.
                if (instance == null) { instance = new ScopePerformanceLogger(); }
                return instance;
            }
        }

        private ScopePerformanceLogger()
        {
            lockObject = new object();
            // The path is fixed at construction; later changes to ScopeData.LogPath do not affect
            // it.
            path = Path.Combine(ScopeData.LogPath, "Performance.txt");
        }

        #endregion

        /// <summary>
        /// Disposes the logger and performs final flush.
        /// </summary>
        public void Dispose()
        {
            Flush();
        }

        /// <summary>
        /// Records the start time for a measurement key.
        /// </summary>
        public void Start(string key)
        {
            lock(lockObject)
            {
                startTicks[key] = stopwatch.ElapsedTicks;
            }
        }

        /// <summary>
        /// Records the stop time and writes the start and stop times to the log file buffer.
        /// </summary>
        public void Stop(string key)
        {
            // The time is read before taking the lock, so time spent waiting for the lock is not
            // counted in the stop time.
            long stopTicks = stopwatch.ElapsedTicks;
            lock(lockObject)
            {
                // A Stop with no matching Start writes nothing. The start entry is kept, so a
                // second Stop for the same key reuses the same start time.
                if (startTicks.TryGetValue(key, out long startTick))
                {
                    // Each line is key, start and stop in seconds, separated by tabs. For example,
                    // with Frequency 10,000,000 a start tick of 25,000,000 prints 2.5.
                    pendingString.AppendLine($"{key}\t{ (double)startTick / (double)Stopwatch.Frequency }\t{(double)stopTicks / (double)Stopwatch.Frequency}");
                }
            }
        }

        /// <summary>
        /// Begins timing and returns a disposable that calls Stop when the
        /// using-scope exits.  If flush is true the buffer is written to disk
        /// immediately so the record survives application crashes.
        /// </summary>
        public AutoStop StartWithAutoStop(string key, bool flush = false)
        {
            Start(key);
            return new AutoStop(key, flush);
        }

        /// <summary>
        /// Disposable returned by StartWithAutoStop.
        /// </summary>
        public class AutoStop : IDisposable
        {
            private string key;
            private bool flush;

            public AutoStop(string key, bool flush)
            {
                this.key = key;
                this.flush = flush;
            }

            public void Dispose()
            {
                // Monitor locks are re-entrant, so Stop and Flush can take this lock again on the
                // same thread without deadlock. Holding it here makes the stop record and the
                // flush one step.
                lock(ScopePerformanceLogger.instance.lockObject)
                {
                    ScopePerformanceLogger.instance.Stop(key);
                    if (flush) { ScopePerformanceLogger.instance.Flush(); }
                }
            }
        }

        /// <summary>
        /// Writes all pending log entries to the log file and clears the buffer.
        /// </summary>
        public void Flush()
        {
            lock(lockObject)
            {
                // Creates the file if it does not exist; an empty buffer appends nothing.
                File.AppendAllText(path, pendingString.ToString());
                pendingString.Clear();
            }
        }
    }
}
