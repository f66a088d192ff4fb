using System;
using System.Data;
using System.Data.Common;
using MELRILIX.Infrastructure.ELExtension.TransientFaultHandling;
using Microsoft.Practices.TransientFaultHandling;
using Xunit;

namespace MELRILIX.Infrastructure.ELExtension.TransientFaultHandling.Tests
{
    public class RetryTests
    {
        /// <summary>
        /// Only timeouts count as transient here, so any other exception must end the retries at
        /// once.
        /// </summary>
        private sealed class TimeoutIsTransient : ITransientErrorDetectionStrategy
        {
            public bool IsTransient(Exception ex)
            {
                return ex is TimeoutException;
            }
        }

        [Fact]
        public void RetryAction_RunsAgainAfterTransientFailures_AndReturnsTheResult()
        {
            int calls = 0;
            // Fails twice, then succeeds on the third call, within the three retries allowed.
            int result = RetryOperation.RetryAction(() =>
            {
                calls++;
                if (calls < 3) throw new TimeoutException();
                return 42;
            }, 3, 0, 0, new TimeoutIsTransient());

            Assert.Equal(42, result);
            Assert.Equal(3, calls);
        }

        [Fact]
        public void RetryAction_GivesUpAfterMaxRetry_WithTheLastError()
        {
            int calls = 0;
            // A max retry of 2 means three calls in all, the first plus two retries, after which
            // the last error is rethrown.
            Assert.Throws<TimeoutException>(() => RetryOperation.RetryAction<int>(() =>
            {
                calls++;
                throw new TimeoutException();
            }, 2, 0, 0, new TimeoutIsTransient()));

            Assert.Equal(3, calls);
        }

        [Fact]
        public void RetryAction_DoesNotRetryAnErrorTheStrategyCallsPermanent()
        {
            int calls = 0;
            // An error the strategy calls permanent is thrown after the first call, with no retry.
            Assert.Throws<InvalidOperationException>(() => RetryOperation.RetryAction<int>(() =>
            {
                calls++;
                throw new InvalidOperationException();
            }, 3, 0, 0, new TimeoutIsTransient()));

            Assert.Equal(1, calls);
        }

        [Fact]
        public void SqlStrategy_TreatsNullAndNonSqlErrorsAsPermanent()
        {
            // Null and errors that are not SQL errors are both permanent, so a timeout is not
            // retried by this strategy.
            var strategy = new GaldalinSQLTransientErrorDetectionStrategy();

            Assert.False(strategy.IsTransient(null));
            Assert.False(strategy.IsTransient(new TimeoutException()));
        }

        /// <summary>
        /// Open counts each attempt and always throws, so any retry would show in Opens; State
        /// always reports Closed.
        /// </summary>
        private sealed class CountingConnection : DbConnection
        {
            public int Opens;
            public override string ConnectionString { get; set; }
            public override string Database { get { return ""; } }
            public override string DataSource { get { return ""; } }
            public override string ServerVersion { get { return ""; } }
            public override ConnectionState State { get { return ConnectionState.Closed; } }
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { }
            public override void Open() { Opens++; throw new TimeoutException(); }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { throw new NotSupportedException(); }
        }

        [Fact]
        public void OpenConnectionWithRetry_WithoutTheSettingsFile_OpensOnceWithNoRetry()
        {
            // No CommonDAL.config in the working folder: retry stays off, so a failing open is tried once.
            Assert.False(System.IO.File.Exists("CommonDAL.config"));
            var connection = new CountingConnection();

            Assert.Throws<TimeoutException>(() => connection.OpenConnectionWithRetry());
            Assert.Equal(1, connection.Opens);
        }
    }
}
