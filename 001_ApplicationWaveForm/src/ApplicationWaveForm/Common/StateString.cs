/*
 * Cycles through a fixed list of status texts on a timer for callers that poll Update. Once more
 * than Interval has passed since the last advance, Update moves to the next text, wrapping to the
 * first, and restarts the stopwatch; otherwise it returns the current text. Reset and Restart go
 * back to the first text.
 */
using System;
using System.Diagnostics;

namespace ApplicationWaveForm
{
	internal class StateString
    {
		private string[] StatusTexts { get; set; }
		private Stopwatch Stopwatch { get; set; }
		private TimeSpan LastElapsed { get; set; }
		private TimeSpan Interval { get; set; }
		private int CurrentIndex { get; set; }
		/// <summary>
		/// At least one status text is needed, since State indexes the array directly.
		/// </summary>
		public StateString(TimeSpan interval, params string[] status)
		{
			this.StatusTexts = status;
			this.Stopwatch = new Stopwatch();
			this.CurrentIndex = 0;
			this.Interval = interval;
		}

		public bool IsRunning { get { return this.Stopwatch.IsRunning; } }
		public string State { get { return this.StatusTexts[this.CurrentIndex]; } }
		public string Next
		{
			get
			{
				CurrentIndex++;
				if (CurrentIndex >= StatusTexts.Length)
				{
					CurrentIndex = 0;
				}
				return this.State;
			}
		}
		public void Start()
		{
			this.LastElapsed = TimeSpan.Zero;
			this.Stopwatch.Start();
		}
		public void Stop() { this.Stopwatch.Stop(); }

		public void Reset()
		{
			this.Stop();
			this.CurrentIndex = 0;
		}

		public void Restart()
		{
			this.Reset();
			this.Start();
		}

		public string Update()
		{
			var result = string.Empty;
			if (this.Stopwatch.Elapsed - this.LastElapsed > this.Interval)
			{
				result = Next;
				this.LastElapsed = TimeSpan.Zero;
				this.Stopwatch.Restart();
			}
			else
			{
				result = State;
			}
			return result;
		}
	}
}
