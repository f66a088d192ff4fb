// Stands in for Microsoft.Practices.TransientFaultHandling (Transient Fault Handling Application Block, Core):
// ITransientErrorDetectionStrategy, RetryStrategy, Incremental, ShouldRetry.
using System;

namespace Microsoft.Practices.TransientFaultHandling
{
    public interface ITransientErrorDetectionStrategy
    {
        bool IsTransient(Exception ex);
    }

    public delegate bool ShouldRetry(int retryCount, Exception lastException, out TimeSpan delay);

    public abstract class RetryStrategy
    {
        protected RetryStrategy(string name, bool firstFastRetry)
        {
            Name = name;
            FastFirstRetry = firstFastRetry;
        }

        /// <summary>When true the first retry runs at once; later retries wait their delay.</summary>
        public bool FastFirstRetry { get; set; }

        public string Name { get; private set; }

        public abstract ShouldRetry GetShouldRetry();
    }

    /// <summary>Retries retryCount times; retry n (0-based) waits initialInterval + n * increment.</summary>
    public class Incremental : RetryStrategy
    {
        private readonly int retryCount;
        private readonly TimeSpan initialInterval;
        private readonly TimeSpan increment;

        public Incremental(int retryCount, TimeSpan initialInterval, TimeSpan increment)
            : this(null, retryCount, initialInterval, increment, true)
        {
        }

        public Incremental(string name, int retryCount, TimeSpan initialInterval, TimeSpan increment, bool firstFastRetry)
            : base(name, firstFastRetry)
        {
            if (retryCount < 0) throw new ArgumentOutOfRangeException("retryCount");
            if (initialInterval < TimeSpan.Zero) throw new ArgumentOutOfRangeException("initialInterval");
            if (increment < TimeSpan.Zero) throw new ArgumentOutOfRangeException("increment");
            this.retryCount = retryCount;
            this.initialInterval = initialInterval;
            this.increment = increment;
        }

        public override ShouldRetry GetShouldRetry()
        {
            return delegate (int currentRetryCount, Exception lastException, out TimeSpan retryInterval)
            {
                if (currentRetryCount < retryCount)
                {
                    retryInterval = TimeSpan.FromMilliseconds(initialInterval.TotalMilliseconds + increment.TotalMilliseconds * currentRetryCount);
                    return true;
                }
                retryInterval = TimeSpan.Zero;
                return false;
            };
        }
    }
}
