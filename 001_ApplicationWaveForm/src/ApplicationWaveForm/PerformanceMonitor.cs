/*
 * Collects timing statistics keyed by method name. Start(methodName) creates a
 * MethodPerformanceMonitor on first use and starts it. The other Start and Stop overloads only act
 * on names already registered this way, and they forward to named processing steps inside that
 * method's monitor. WriteResult appends a text report: for each method, a total row and then one
 * row per processing step with its share of the method's total time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ApplicationWaveForm
{
    public class PerformanceMonitor
    {
        /// <summary>
        /// Default is a shared, process-wide instance. SimpleDefault is a separate single-method
        /// monitor that is not stored in any PerformanceMonitor's table.
        /// </summary>
        public static readonly PerformanceMonitor Default = new PerformanceMonitor();
        public static readonly MethodPerformanceMonitor SimpleDefault = new MethodPerformanceMonitor("Default");

        private Dictionary<string, MethodPerformanceMonitor> benchmarkTestDataList;

        public PerformanceMonitor() =>
            this.benchmarkTestDataList = new Dictionary<string, MethodPerformanceMonitor>();

        public void Start(string methodName)
        {
            // The method's entry is created lazily, so the first Start for a name registers it and
            // later calls reuse it.
            if (!this.benchmarkTestDataList.ContainsKey(methodName))
                this.benchmarkTestDataList.Add(methodName, new MethodPerformanceMonitor(methodName));
            this.GetData(methodName).Start();
        }

        public void Start(string methodName, string processingName)
        {
            // A processing step is timed only after its method has been started once. Otherwise
            // the call is ignored rather than creating the entry.
            if (!this.benchmarkTestDataList.ContainsKey(methodName))
                return;
            this.GetData(methodName).Start(processingName);
        }

        public void Stop(string methodName)
        {
            if (!this.benchmarkTestDataList.ContainsKey(methodName))
                return;
            this.GetData(methodName).Stop();
        }

        public void Stop(string methodName, string processingName)
        {
            if (!this.benchmarkTestDataList.ContainsKey(methodName))
                return;
            this.GetData(methodName).Stop(processingName);
        }

        public void WriteResult(string filePath)
        {
            // With nothing recorded, no file is opened and nothing is written.
            if (this.benchmarkTestDataList.Count <= 0)
                return;
            // The file is opened in append mode, so repeated reports accumulate.
            // FileShare.ReadWrite lets other handles keep the file open meanwhile.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (MethodPerformanceMonitor methodPerformanceMonitor in this.benchmarkTestDataList.Values)
                {
                    stringBuilder.AppendLine("======================================================================").AppendLine(string.Format("[MethodName: {0}]", (object)methodPerformanceMonitor.Name)).AppendLine(string.Format("100.00%, {0}, {1}, {2}, {3}, {4}, {5, 8}, [Total]", (object)methodPerformanceMonitor.Elapsed, (object)methodPerformanceMonitor.TotalElapsed, (object)methodPerformanceMonitor.AverageElapsed, (object)methodPerformanceMonitor.MinElapsed, (object)methodPerformanceMonitor.MaxElapsed, (object)methodPerformanceMonitor.Count)).AppendLine("----------------------------------------------------------------------");
                    foreach (ProcessingPerformanceMonitor performanceMonitor in methodPerformanceMonitor)
                    {
                        // The step's share is its total ticks divided by the method's total ticks.
                        // For example, 250 ms of 1000 ms gives 0.25, which the {0, 7:P2} format
                        // prints right-aligned as " 25.00%".
                        double num = (double)performanceMonitor.TotalElapsed.Ticks / (double)methodPerformanceMonitor.TotalElapsed.Ticks;
                        stringBuilder.AppendLine(string.Format("{0, 7:P2}, {1}, {2}, {3}, {4}, {5}, {6, 8}, [{7}]", (object)num, (object)performanceMonitor.Elapsed, (object)performanceMonitor.TotalElapsed, (object)performanceMonitor.AverageElapsed, (object)performanceMonitor.MinElapsed, (object)performanceMonitor.MaxElapsed, (object)methodPerformanceMonitor.Count, (object)performanceMonitor.Name));
                    }
                }
                // The whole report is built in memory first and then written in one WriteLine
                // call. Disposing the writer flushes it to the stream.
                using (StreamWriter streamWriter = new StreamWriter((Stream)fileStream))
                    streamWriter.WriteLine(stringBuilder.ToString());
            }
        }

        private MethodPerformanceMonitor GetData(string key)
        {
            this.benchmarkTestDataList.TryGetValue(key, out MethodPerformanceMonitor monitor);
            return monitor;
        }
    }
}
