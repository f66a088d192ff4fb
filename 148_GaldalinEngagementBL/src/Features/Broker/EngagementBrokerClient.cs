/*
 * Client side of the Engagement broker protocol. Each token operation opens its own connection to
 * the broker's machine through Connect, builds the matching ClientBrokerCommand around that
 * connection and the arguments, executes it and disposes the connection, so no connection outlives
 * a call. Failures are traced and rethrown.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Broker.Commands;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class EngagementBrokerClient : IBrokerClient
    {
        public const int Timeout = 60000;
        private IBrokerInfo _brokerInfo;
        private readonly IClientFactory _clientFactory;

        public IBrokerInfo BrokerInfo
        {
            get { return _brokerInfo; }
            private set { _brokerInfo = value; }
        }

        /// <summary>
        /// Takes IEngagementBrokerInfo rather than IBrokerInfo, which is what lets Connect cast
        /// BrokerInfo back to read MachineName.
        /// </summary>
        public EngagementBrokerClient(IEngagementBrokerInfo brokerInfo, IClientFactory clientFactory)
        {
            BrokerInfo = brokerInfo;
            _clientFactory = clientFactory;
        }

        /// <summary>
        /// There is nothing to release here, because every connection is opened and disposed inside
        /// a single call.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Creates a client for the broker's MachineName and writes the Int32 1, with false as the
        /// second argument, before handing it back. Every command is therefore sent after that
        /// value on a fresh connection.
        /// </summary>
        private IClient Connect()
        {
            try
            {
                var client = _clientFactory.CreateIClient(((IEngagementBrokerInfo)BrokerInfo).MachineName);
                client.WriteInt32(1, false);
                return client;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public bool IsTokenValid(IToken token)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = Connect())
                    {
                        // The command writes and reads over the connection opened above. That
                        // connection is disposed when the using block exits, after Execute
                        // returns.
                        return new ClientBrokerCommand_IsTokenValid(client, token).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public IToken GrantToken()
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = this.Connect())
                    {
                        return new ClientBrokerCommand_GrantToken(client).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes both the original token and the remote broker's details to the command, so the
        /// request goes to the broker at MachineName rather than straight to brokerInfo.
        /// </summary>
        public IToken GrantTokenFromRemoteBroker(IToken originalToken, IBrokerInfo brokerInfo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = Connect())
                    {
                        return new ClientBrokerCommand_GrantTokenFromRemoteBroker(client, originalToken, brokerInfo).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Asks the connected broker for a new token derived from originalToken. The result is
        /// whatever the command's Execute returns.
        /// </summary>
        public IToken GrantTokenFromToken(IToken originalToken)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = Connect())
                    {
                        return new ClientBrokerCommand_GrantTokenFromToken(client, originalToken).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Execute's result, if there is one, is not used here. A failure reaches the caller only
        /// as an exception.
        /// </summary>
        public void RefreshToken(IToken token)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = this.Connect())
                    {
                        new ClientBrokerCommand_RefreshToken(client, token).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Follows the same shape as RefreshToken: one connection and one command, with the
        /// connection disposed afterwards.
        /// </summary>
        public void RevokeToken(IToken token)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = Connect())
                    {
                        new ClientBrokerCommand_RevokeToken(client, token).Execute();
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }
    }
}
