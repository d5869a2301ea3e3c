/*
 * Times one processing step with a Stopwatch. The constructor calls Reset so the minimum and
 * maximum are seeded before the first measurement.
 */
using System;
using System.Diagnostics;

namespace ApplicationWaveForm
{
    public class ProcessingPerformanceMonitor : PerformanceMonitorBase
    {
        private Stopwatch stopwatch;

        public ProcessingPerformanceMonitor(string name)
          : base(name)
        {
            this.stopwatch = new Stopwatch();
            this.Reset();
        }

        protected override TimeSpan InnerElapsed
        {
            get => this.stopwatch.Elapsed;
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Restart clears the stopwatch, so Elapsed covers only the latest Start–Stop interval and
        /// not a running sum.
        /// </summary>
        protected override void InnerStart() => this.stopwatch.Restart();

        protected override void InnerStop() => this.stopwatch.Stop();

        protected override void InnerReset() => this.stopwatch.Reset();
    }
}
