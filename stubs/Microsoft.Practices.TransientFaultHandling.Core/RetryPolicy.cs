// Stands in for Microsoft.Practices.TransientFaultHandling (Transient Fault Handling Application Block, Core):
// RetryPolicy and RetryPolicy<T>.
using System;
using System.Threading;

namespace Microsoft.Practices.TransientFaultHandling
{
    public class RetryPolicy
    {
        private static readonly RetryPolicy noRetry = new RetryPolicy(new TransientErrorIgnoreStrategy(), new Incremental(0, TimeSpan.Zero, TimeSpan.Zero));

        public RetryPolicy(ITransientErrorDetectionStrategy errorDetectionStrategy, RetryStrategy retryStrategy)
        {
            if (errorDetectionStrategy == null) throw new ArgumentNullException("errorDetectionStrategy");
            if (retryStrategy == null) throw new ArgumentNullException("retryStrategy");
            ErrorDetectionStrategy = errorDetectionStrategy;
            RetryStrategy = retryStrategy;
        }

        /// <summary>A policy that never retries.</summary>
        public static RetryPolicy NoRetry
        {
            get { return noRetry; }
        }

        public RetryStrategy RetryStrategy { get; private set; }

        public ITransientErrorDetectionStrategy ErrorDetectionStrategy { get; private set; }

        public virtual void ExecuteAction(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");
            ExecuteAction<object>(() => { action(); return null; });
        }

        /// <summary>
        /// Runs func; when it throws an exception the detection strategy calls transient and the retry strategy
        /// allows another try, waits the strategy's delay (not before the first retry if FastFirstRetry) and runs
        /// it again; otherwise the exception propagates.
        /// </summary>
        public virtual TResult ExecuteAction<TResult>(Func<TResult> func)
        {
            if (func == null) throw new ArgumentNullException("func");
            int retryCount = 0;
            ShouldRetry shouldRetry = RetryStrategy.GetShouldRetry();
            for (;;)
            {
                TimeSpan delay;
                try
                {
                    return func();
                }
                catch (Exception ex)
                {
                    if (!(ErrorDetectionStrategy.IsTransient(ex) && shouldRetry(retryCount++, ex, out delay)))
                    {
                        throw;
                    }
                }
                if (delay < TimeSpan.Zero) delay = TimeSpan.Zero;
                if (retryCount > 1 || !RetryStrategy.FastFirstRetry)
                {
                    Thread.Sleep(delay);
                }
            }
        }

        private sealed class TransientErrorIgnoreStrategy : ITransientErrorDetectionStrategy
        {
            public bool IsTransient(Exception ex)
            {
                return false;
            }
        }
    }

    public class RetryPolicy<T> : RetryPolicy where T : ITransientErrorDetectionStrategy, new()
    {
        public RetryPolicy(RetryStrategy retryStrategy)
            : base(new T(), retryStrategy)
        {
        }
    }
}
