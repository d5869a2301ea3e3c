/*
 * Aggregates timings of named sub-monitors, one ProcessingPerformanceMonitor per method name, each
 * created on its first Start(name). InnerStart snapshots every sub-monitor's TotalElapsed, and
 * InnerStop sums how much each total grew since then into InnerElapsed. This monitor's time is
 * therefore the time spent inside the named methods during its own run. InnerReset clears that sum
 * and every sub-monitor, and WriteResult appends a per-method report to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ApplicationWaveForm
{
    public class MethodPerformanceMonitor : PerformanceMonitorBase
    {
        private Dictionary<string, ProcessingPerformanceMonitor> methodMonitorData;
        /// <summary>
        /// Per-name TotalElapsed captured at InnerStart, which is the baseline that InnerStop
        /// subtracts.
        /// </summary>
        private Dictionary<string, TimeSpan> totalElapsedAtStart;

        public MethodPerformanceMonitor(string name)
          : base(name)
        {
            this.methodMonitorData = new Dictionary<string, ProcessingPerformanceMonitor>();
            this.Reset();
        }

        protected override TimeSpan InnerElapsed { get; set; }

        protected override void InnerStart()
        {
            this.InnerElapsed = TimeSpan.Zero;
            // TimeSpan values are copied into a new dictionary, so later growth in the
            // sub-monitors leaves this baseline unchanged.
            this.totalElapsedAtStart = this.methodMonitorData.ToDictionary(pair => pair.Key, pair => pair.Value.TotalElapsed);
        }

        public void Start(string name)
        {
            if (!this.methodMonitorData.ContainsKey(name))
                this.methodMonitorData.Add(name, new ProcessingPerformanceMonitor(name));
            ProcessingPerformanceMonitor performanceMonitor = this.GetData(name);
            // A second Start on a name that is already running is ignored rather than restarting
            // its timing.
            if (performanceMonitor.IsRunning)
                return;
            performanceMonitor.Start();
        }

        protected override void InnerStop()
        {
            foreach (ProcessingPerformanceMonitor performanceMonitor in this.methodMonitorData.Values)
            {
                TimeSpan innerElapsed = this.InnerElapsed;
                // A name first started after InnerStart has no entry, so its baseline defaults to
                // zero and its whole total counts. Example: a baseline of 3s and a total of 5s at
                // stop adds 2s.
                this.totalElapsedAtStart.TryGetValue(performanceMonitor.Name, out TimeSpan totalElapsedBefore);
                TimeSpan elapsed = performanceMonitor.TotalElapsed - totalElapsedBefore;
                this.InnerElapsed = innerElapsed + elapsed;
            }
        }

        public void Stop(string name)
        {
            // Unknown names are ignored, so a Stop without a matching Start does nothing.
            if (!this.methodMonitorData.ContainsKey(name))
                return;
            this.GetData(name).Stop();
        }

        protected override void InnerReset()
        {
            this.InnerElapsed = TimeSpan.Zero;
            foreach (ProcessingPerformanceMonitor performanceMonitor in this.methodMonitorData.Values)
                performanceMonitor.Reset();
        }

        public void WriteResult(string filePath)
        {
            // The file is opened in append mode, so each call adds a new block after earlier
            // reports.
            using (StreamWriter writer = new StreamWriter(filePath, true))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("======================================================================").AppendLine(string.Format("[{0}]", (object)this.Name));
                // One line per method: elapsed, total, average, min, max, the count right-aligned
                // to width 8, then the name in brackets.
                foreach (ProcessingPerformanceMonitor performanceMonitor in this.methodMonitorData.Values)
                    stringBuilder.AppendLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5, 8}, [{6}]", (object)performanceMonitor.Elapsed, (object)performanceMonitor.TotalElapsed, (object)performanceMonitor.AverageElapsed, (object)performanceMonitor.MinElapsed, (object)performanceMonitor.MaxElapsed, (object)performanceMonitor.Count, (object)performanceMonitor.Name));
                writer.Write(stringBuilder.ToString());
            }
        }

        private ProcessingPerformanceMonitor GetData(string key)
        {
            // Returns null when the key is absent; both callers check for or add the key first.
            this.methodMonitorData.TryGetValue(key, out var data);
            return data;
        }

        public IEnumerator<ProcessingPerformanceMonitor> GetEnumerator()
        {
            // Yields from the live dictionary, so starting a new name during enumeration makes the
            // enumeration throw.
            foreach (ProcessingPerformanceMonitor performanceMonitor in this.methodMonitorData.Values)
                yield return performanceMonitor;
        }
    }
}
