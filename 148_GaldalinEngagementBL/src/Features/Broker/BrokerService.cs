/*
 * Keeps the local broker's tokens in memory and expires them. Granting, refreshing, revoking and
 * validity checks all lock one dictionary keyed by Id, and a token lasts one hour from its grant
 * or refresh. A thread started by the constructor sweeps the dictionary about once a minute and
 * removes tokens that are no longer valid. It stops when Dispose signals it and waits for it to
 * finish. Granting from another broker goes out through a client made by the injected factory and
 * leaves the dictionary untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Services.Client;
using System.Threading;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class BrokerService : IBrokerService
    {
        private readonly IBrokerInfo _brokerInfo;
        /// <summary>
        /// Holds every live token by its Id. It is also the lock object for all reads and writes,
        /// including those from the sweep thread.
        /// </summary>
        private readonly Dictionary<Guid, IToken> _tokens;
        private Thread _invalidTokenRevoker;
        private readonly ManualResetEvent _invalidTokenRevokerEvent;
        private readonly IBrokerClientFactory _brokerClientFactory;

        /// <summary>
        /// Dispose sets this before it signals the event, so the woken sweep loop sees it and
        /// exits.
        /// </summary>
        private bool _disposing;

        public IBrokerInfo BrokerInfo => _brokerInfo;

        public BrokerService(IBrokerInfo brokerInfo, IBrokerClientFactory brokerClientFactory)
        {
            _tokens = new Dictionary<Guid, IToken>();
            _invalidTokenRevokerEvent = new ManualResetEvent(false);

            this._brokerInfo = brokerInfo;
            _brokerClientFactory = brokerClientFactory;
            // The sweep thread starts as soon as the service exists. It is a foreground thread by
            // default, so Dispose is what ends it.
            _invalidTokenRevoker = new Thread(RevokeInvalidTokens);
            _invalidTokenRevoker.Start();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool ignored)
        {
            try
            {
                this._disposing = true;
                // Clearing the field below makes a second Dispose skip this block. The event is
                // closed only after the join, so the sweep thread is no longer waiting on it.
                if (_invalidTokenRevoker != null)
                {
                    this._invalidTokenRevokerEvent.Set();
                    this._invalidTokenRevoker.JoinSafely();
                    this._invalidTokenRevoker = null;
                    this._invalidTokenRevokerEvent.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public IToken GrantToken()
        {
            using (new FunctionTimer())
            {
                try
                {
                    lock (_tokens)
                    {
                        IToken iToken = new Token(BrokerInfo, DateTime.Now.AddHours(1.0));
                        // Dictionary.Add throws on a duplicate Id, and that exception is traced
                        // and rethrown like any other.
                        _tokens.Add(iToken.Id, iToken);
                        return iToken;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public IToken GrantTokenFromToken(IToken originalToken)
        {
            using (new FunctionTimer())
            {
                try
                {
                    lock (_tokens)
                    {
                        IToken iToken = new Token(BrokerInfo, originalToken, DateTime.Now.AddHours(1.0));
                        _tokens.Add(iToken.Id, iToken);
                        return iToken;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public IToken GrantTokenFromRemoteBroker(IToken originalToken, IBrokerInfo brokerInfo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var brokerClient = _brokerClientFactory.CreateBrokerClient(brokerInfo))
                    {
                        return brokerClient.GrantTokenFromToken(originalToken);
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public void RefreshToken(IToken token)
        {
            using (new FunctionTimer())
            {
                try
                {
                    lock (_tokens)
                    {
                        // Unknown or already expired tokens are ignored without error. An expired
                        // one stays in the dictionary until the sweep removes it.
                        if (_tokens.ContainsKey(token.Id))
                        {
                            var orgToken = _tokens[token.Id];
                            if (orgToken.ExpirationDate > DateTime.Now)
                            {
                                // The new Token keeps the Id, issuer and original token and moves
                                // only the expiry: refreshing at 10:20 a token due at 10:30 sets
                                // its expiry to 11:20.
                                var newToken = new Token(orgToken.Id, orgToken.Issuer, orgToken.OriginalToken, System.DateTime.Now.AddHours(1.0));
                                _tokens[token.Id] = newToken;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public void RevokeToken(IToken token)
        {
            using (new FunctionTimer())
            {
                try
                {
                    lock (_tokens)
                    {
                        if (_tokens.ContainsKey(token.Id))
                        {
                            _tokens.Remove(token.Id);
                        }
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
        /// Validate Tokens every minutes and Revoke them if they are not valid anymore.
        /// </summary>
        private void RevokeInvalidTokens()
        {
            try
            {
                while (!_disposing)
                {
                    List<IToken> tokens;
                    // The values are copied under the lock and checked after it is released,
                    // because RevokeToken removes entries, which would break an enumeration over
                    // the live dictionary.
                    lock (_tokens)
                    {
                        tokens = _tokens.Values.ToList();
                    }

                    foreach (var token in tokens)
                    {
                        if (!IsTokenValid(token))
                        {
                            RevokeToken(token);
                        }
                    }

                    // Sleeps for up to 60 seconds, or returns early when Dispose sets the event.
                    _invalidTokenRevokerEvent.WaitOne(60000);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public bool IsTokenValid(IToken token)
        {
            try
            {
                IToken dictionaryToken;
                lock (_tokens)
                {
                    _tokens.TryGetValue(token.Id, out dictionaryToken);
                }

                // Validity is judged on the stored copy, not the object passed in, so a revoke or
                // refresh done here decides the result. An unknown Id gives false.
                return dictionaryToken != null && dictionaryToken.ExpirationDate > DateTime.Now;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
    }
}
