using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Practices.TransientFaultHandling;

namespace MELRILIX.Infrastructure.ELExtension.TransientFaultHandling
{
    /// <summary>
    /// Runs service calls under an Incremental retry policy, using the detection strategy the
    /// caller passes in to decide which failures are retried.
    /// </summary>
    public static class RetryOperation
    {
        /// <summary>
        /// This method will call the Action with the params, and retry till MaxRetry
        /// reached if it fails with transient error.
        /// </summary>
        /// <typeparam name="TChannel">channel object type</typeparam>
        /// <param name="code">Action with channel. This method will be called with channel code(channel)</param>
        public static void RetryAction<TChannel>(Action<TChannel> code, int MaxRetry, int initialIntervalSeconds, int retryIncrementSeconds, TChannel channel, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy)
        {
            // For example, 3, 15 and 15 give waits of 15, 30 and 45 seconds before the three
            // retries.
            TimeSpan initialInterval = new TimeSpan(0, 0, initialIntervalSeconds);
            TimeSpan retryIncrement = new TimeSpan(0, 0, retryIncrementSeconds);
            RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(MaxRetry, initialInterval, retryIncrement);
            // With FastFirstRetry off, the first retry also waits initialInterval instead of
            // running at once.
            DefaultFixedTermRetryStrategy.FastFirstRetry = false;
            RetryPolicy retryPolicy = new RetryPolicy(TransientErrorDetectionStrategy, DefaultFixedTermRetryStrategy);
            (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() =>
            {
                //use this to call operation on channel
                using (new OperationContextScope((IContextChannel)channel))
                {
                    // A fresh OperationContextScope is opened on every attempt, so the header is
                    // added to each outgoing request, including the first, not only to retries.
                    // The cast throws if the channel is not an IContextChannel.
                    AddRetryOperationHeader(channel);
                    code(channel);
                }
            });
        }

        /// <summary>
        /// This method will call the Function with the params, and retry till MaxRetry
        /// reached if it fails with transient error.
        /// </summary>
        /// <typeparam name="TChannel">channel object type</typeparam>
        /// <typeparam name="TReturn">return value</typeparam>
        /// <param name="code">Function with channel. This method will be called with channel code(channel)</param>
        public static TReturn RetryAction<TChannel, TReturn>(Func<TChannel, TReturn> code, int MaxRetry, int initialIntervalSeconds, int retryIncrementSeconds, TChannel channel, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy)
        {
            // If every attempt fails, the last exception propagates and this default is never
            // returned.
            TReturn result = default(TReturn);
            TimeSpan initialInterval = new TimeSpan(0, 0, initialIntervalSeconds);
            TimeSpan retryIncrement = new TimeSpan(0, 0, retryIncrementSeconds);
            RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(MaxRetry, initialInterval, retryIncrement);
            DefaultFixedTermRetryStrategy.FastFirstRetry = false;
            RetryPolicy retryPolicy = new RetryPolicy(TransientErrorDetectionStrategy, DefaultFixedTermRetryStrategy);
            (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() =>
            {
                //use this to call operation on channel
                using (new OperationContextScope((IContextChannel)channel))
                {
                    AddRetryOperationHeader(channel);
                    result = code(channel);
                }
            });
            return result;
        }

        /// <summary>
        /// This method will call the Function, and retry till MaxRetry
        /// reached if it fails with transient error.
        /// </summary>
        /// <typeparam name="TReturn">return value</typeparam>
        /// <param name="code">Function to be called. This method will be called as code()</param>
        public static TReturn RetryAction<TReturn>(Func<TReturn> code, int MaxRetry, int initialIntervalSeconds, int retryIncrementSeconds, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy)
        {
            TReturn result = default(TReturn);
            TimeSpan initialInterval = new TimeSpan(0, 0, initialIntervalSeconds);
            TimeSpan retryIncrement = new TimeSpan(0, 0, retryIncrementSeconds);
            RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(MaxRetry, initialInterval, retryIncrement);
            DefaultFixedTermRetryStrategy.FastFirstRetry = false;
            RetryPolicy retryPolicy = new RetryPolicy(TransientErrorDetectionStrategy, DefaultFixedTermRetryStrategy);
            (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() =>
            {
                // This overload opens no OperationContextScope and adds no header, so code is
                // invoked as it stands.
                result = code();
            });
            return result;
        }

        /// <summary>
        /// This method will call the Function with the params, and retry till MaxRetry
        /// reached if it fails with transient error.
        /// </summary>
        /// <typeparam name="TChannel">channel object type</typeparam>
        /// <typeparam name="TReturn">return value</typeparam>
        /// <typeparam name="TInput">input params</typeparam>
        /// <param name="code">Function with channel, input params. This method will be called with channel, input code(channel, input)</param>
        public static TReturn RetryAction<TChannel, TInput, TReturn>(Func<TChannel, TInput, TReturn> code, int MaxRetry, int initialIntervalSeconds, int retryIncrementSeconds, TChannel channel, TInput input, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy)
        {
            TReturn result = default(TReturn);
            TimeSpan initialInterval = new TimeSpan(0, 0, initialIntervalSeconds);
            TimeSpan retryIncrement = new TimeSpan(0, 0, retryIncrementSeconds);
            RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(MaxRetry, initialInterval, retryIncrement);
            DefaultFixedTermRetryStrategy.FastFirstRetry = false;
            RetryPolicy retryPolicy = new RetryPolicy(TransientErrorDetectionStrategy, DefaultFixedTermRetryStrategy);
            (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() =>
            {
                //use this to call operation on channel
                using (new OperationContextScope((IContextChannel)channel))
                {
                    AddRetryOperationHeader(channel);
                    // input is captured once and passed unchanged to every attempt.
                    result = code(channel, input);
                }
            });
            return result;
        }

        /// <summary>
        /// Adds a custom message header to an outgoing WCF request to denote that the current request has been retried.
        /// </summary>
        private static void AddRetryOperationHeader<TChannel>(TChannel Channel)
        {
            // Failures while adding the header are swallowed so that marking a request never makes
            // the call itself fail.
            try
            {
                // With no current operation context the header is skipped and the call still goes
                // ahead.
                if ((OperationContext.Current != null) && 
                    (OperationContext.Current.OutgoingMessageHeaders != null)) 
                {
                    var retryHeaders = OperationContext.Current.OutgoingMessageHeaders;
                    // The name check stops the header from being added twice within the same
                    // scope.
                    if (retryHeaders.Where(a => a.Name == "ReTryFramework").FirstOrDefault() == null)
                    {
                        // The header is created with an empty namespace and the value "Retry".
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("ReTryFramework", "", "Retry"));
                    }
                }
            }
            catch
            { }
        }
    }
}
