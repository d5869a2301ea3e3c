/*
 * Counts outstanding scoped flags. MakeFlag raises the count and returns a DisposeFlag whose
 * Dispose lowers it once, and IsActive is true while any flag remains undisposed. Both changes
 * take the same lock, and the count stops at UInt32.MaxValue and never drops below zero.
 */
using System;

namespace ApplicationWaveForm
{ 
    public class UsingFlagManager
    {
        private object LockObject { get; set; }
        private uint Count { get; set; }

        public bool IsActive
        {
            get { return Count != 0; } 
        }

        public UsingFlagManager()
        {
            this.LockObject = new object();
            this.Count = 0;
        }
        
        private void CountUp()
        {
            lock (LockObject)
            {
                if (Count < UInt32.MaxValue)
                {
                    ++Count;
                }
            }
        }

        private void CountDown()
        {
            lock(LockObject)
            {
                if (Count > 0)
                {
                    --Count;
                }
            }
        }

        public DisposeFlag MakeFlag()
        {
            CountUp();

            return new DisposeFlag(new Action(CountDown));
        }
    }

    public class DisposeFlag : IDisposable
    {
        private bool _Disposed { get; set; }
        private Action DisposeAction { get; set; }

        public DisposeFlag(Action disposeAction)
        {
            this._Disposed = false;
            this.DisposeAction = disposeAction;
        }

        /// <summary>
        /// Repeated calls run the action only once, so one flag lowers the count at most one time.
        /// </summary>
        public void Dispose()
        {
            if (!_Disposed)
            {
                _Disposed = true;

                DisposeAction.Invoke();
            }
        }
    }
}
