/*
 * Runs API calls on behalf of a signed-in context. Each call first has its token checked by the
 * broker for the context's machine. It then sets the process-wide data settings and runs the
 * delegate inside one static lock. ApiFactory.CreateApiContext takes the same lock, so sign-ins
 * and calls from every invoker in the process run one at a time.
 */
using System;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.BL.Features.Broker.Resolvers;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.API
{
    internal class ApiInvoker : IApiInvoker
    {
        private readonly IBrokerClientFactory _brokerClientFactory;

        /// <summary>
        /// Static so every invoker and the factory share a single lock.
        /// </summary>
        internal static readonly object DataContextLock = new object();

        public ApiInvoker()
            : this(new BrokerClientFactory()) { }

        public ApiInvoker(IBrokerClientFactory brokerClientFactory)
        {
            this._brokerClientFactory = brokerClientFactory;
        }

        /// <summary>
        /// Checks the token, then resets the process-wide data settings to this context before
        /// running the call, since another context may have changed them; the lock keeps them
        /// unchanged until the call ends.
        /// </summary>
        public T Invoke<T>(IApiContext apiContext, Func<T> apiCall)
        {
            // Checked before taking the lock, so a broker round trip for a bad token does not hold
            // up other callers.
            ValidateContext(apiContext);

            lock (DataContextLock)
            {
                DataContext.SingletonSqlComputerName = apiContext.MachineName;
                DataContext.SingletonIsCentral = apiContext.IsCentral;

                var toReturn = apiCall();

                return toReturn;
            }
        }

        /// <summary>
        /// Same steps as the generic overload, for calls that return nothing.
        /// </summary>
        public void Invoke(IApiContext apiContext, Action apiCall)
        {
            ValidateContext(apiContext);
            lock (DataContextLock)
            {
                DataContext.SingletonSqlComputerName = apiContext.MachineName;
                DataContext.SingletonIsCentral = apiContext.IsCentral;
                apiCall();
            }
        }

        /// <summary>
        /// A null context throws ArgumentNullException and an invalid token throws
        /// ArgumentException. Each check opens and disposes its own broker client.
        /// </summary>
        private void ValidateContext(IApiContext apiContext)
        {
            if (apiContext == null)
            {
                throw new ArgumentNullException("apiContext");
            }

            using (var client = this._brokerClientFactory.CreateBrokerClient(new EngagementBrokerInfo(apiContext.MachineName)))
            {
                if (!client.IsTokenValid(apiContext.Token))
                {
                    throw new ArgumentException("Invalid or expired token", "Token");
                }
            }
        }
    }
}
