/*
 * Declares a pluggable handler that takes a failed call and the exception it threw, then uses a
 * detection strategy and a RetryBehavior to decide how to retry it. Overloads cover channel-based
 * functions, channel-based actions and plain functions.
 */
using System;
using System.Data.SqlClient;
using System.Timers;
using Microsoft.Practices.TransientFaultHandling;

namespace MELRILIX.Infrastructure.ELExtension.TransientFaultHandling
{
    /// <summary>
    /// ConfirmRetry is 0, so it is the value of an uninitialized RetryBehavior.
    /// </summary>
    public enum RetryBehavior
    {
        ConfirmRetry = 0,
        SilentRetry,
        RetryAndShowProgress,
        NoRetry
    }

    public interface IGaldalinTransientExceptionHandler
    {
        TReturn HandleException<TChannel, TReturn>(Func<TChannel, TReturn> code, Exception exception, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy, RetryBehavior retryBehavior, TChannel channel, int MaxRetry = 3, int initialIntervalSeconds = 15, int retryIncrementSeconds = 15);
        void HandleException<TChannel>(Action<TChannel> code, Exception exception, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy, RetryBehavior retryBehavior, TChannel channel, int MaxRetry = 3, int initialIntervalSeconds = 15, int retryIncrementSeconds = 15);
        TReturn HandleException<TReturn>(Func<TReturn> code, Exception exception, ITransientErrorDetectionStrategy TransientErrorDetectionStrategy, RetryBehavior retryBehavior, int MaxRetry = 3, int initialIntervalSeconds = 15, int retryIncrementSeconds = 15);
    }
}
