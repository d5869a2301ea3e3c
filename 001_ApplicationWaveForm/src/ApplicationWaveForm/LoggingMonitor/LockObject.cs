/*
 * Wraps a display name that LoggingMonitor uses as its bookkeeping key, while locking on the
 * instance itself.
 */
namespace ApplicationWaveForm
{
    public class LockObject
    {
        public LockObject(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name. (to be identification).
        /// </summary>
        public string Name
        {
            get;
            private set;
        }
    }
}
