/*
 * Is the shared base for the timers. Start and Stop guard the running flag and call abstract hooks
 * that a subclass implements with a real clock. Each Stop adds the measured interval to the count,
 * total, minimum and maximum. Reset seeds the minimum and maximum with extreme values so that the
 * first Stop replaces both.
 */
using System;

namespace ApplicationWaveForm
{
    public abstract class PerformanceMonitorBase
    {
        public string Name { get; protected set; }

        public bool IsRunning { get; protected set; }

        public long Count { get; protected set; }

        public TimeSpan Elapsed => this.InnerElapsed;

        public TimeSpan TotalElapsed { get; protected set; }

        public TimeSpan MinElapsed { get; protected set; }

        public TimeSpan MaxElapsed { get; protected set; }

        public TimeSpan AverageElapsed
        {
            get
            {
                // The average is total ticks divided by count. For example, 30 ms over 3 stops
                // gives 10 ms. With a count of zero it returns zero instead of dividing by zero.
                return (long)this.Count != 0L ? TimeSpan.FromTicks(this.TotalElapsed.Ticks / this.Count) : TimeSpan.Zero;
            }
        }

        protected abstract TimeSpan InnerElapsed { get; set; }

        public PerformanceMonitorBase(string name) => this.Name = name;

        protected abstract void InnerStart();

        public void Start()
        {
            if (this.IsRunning)
                return;
            this.InnerStart();
            this.IsRunning = true;
        }

        protected abstract void InnerStop();

        public void Stop()
        {
            if (!this.IsRunning)
                return;
            this.InnerStop();
            long num1 = this.Count + 1L;
            this.Count = num1;
            TimeSpan totalElapsed = this.TotalElapsed;
            // Elapsed is read after InnerStop, so it holds the interval just measured as the
            // subclass reports it.
            TimeSpan elapsed = this.Elapsed;
            this.TotalElapsed = totalElapsed + elapsed;
            if (this.Elapsed < this.MinElapsed)
                this.MinElapsed = this.Elapsed;
            if (this.Elapsed > this.MaxElapsed)
                this.MaxElapsed = this.Elapsed;
            this.IsRunning = false;
        }

        protected abstract void InnerReset();

        public void Reset()
        {
            this.Count = 0L;
            this.TotalElapsed = TimeSpan.Zero;
            // Starting the minimum at TimeSpan.MaxValue and the maximum at MinValue makes the
            // first measured interval win both comparisons. Without Reset, the minimum would stay
            // at its default of zero.
            this.MinElapsed = TimeSpan.MaxValue;
            this.MaxElapsed = TimeSpan.MinValue;
            this.InnerReset();
            this.IsRunning = false;
        }
    }
}
