/*
 * Remote IVersionClient that answers version queries over one lazily opened connection to a named
 * server. Every public query calls Connect first, which creates the client through the factory on
 * first use and writes an initial 0 Int32, then hands the shared connection to a one-shot command
 * object that writes its request and reads the string reply. The connection stays open across
 * queries until Dispose releases it.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.Services.Version.Commands;

namespace Galdalin.Engagement.Services.Version
{
    public class SocketVersionClient : IVersionClient, IDisposable
    {
        public const Int32 Timeout = 60000;
        private readonly IClientFactory _clientFactory;
        private readonly String _serverName;

        /// <summary>
        /// Null until the first query and again after Dispose; a query made after Dispose opens a
        /// new connection through Connect.
        /// </summary>
        private IClient _client;

        public SocketVersionClient(String serverName, IClientFactory clientFactory)
        {
            _serverName = serverName;
            _clientFactory = clientFactory;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Exceptions from disposing the connection are caught and discarded, so Dispose does not
        /// throw.
        /// </summary>
        protected virtual void Dispose(Boolean ignored)
        {
            try
            {
                if (_client != null)
                {
                    _client.Dispose();
                    _client = null;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Connect()
        {
            if (_client == null)
            {
                _client = _clientFactory.CreateIClient(_serverName);
                // Sent once per new connection, before the first request code.
                _client.WriteInt32(0, false);
            }
        }

        public string GetVersionOf(VersionApplicationType versionOf)
        {
            Connect();

            return new SocketClientGetApplicationVersionOfCommand(_client, versionOf).Execute();
        }

        public string GetVersionOf(VersionDatabaseType versionOf)
        {
            Connect();

            return new SocketClientGetDatabaseVersionOfCommand(_client, versionOf).Execute();
        }

        public string GetMinimumSupportedVersionOf(VersionApplicationType minimumSupportedVersionOf)
        {
            Connect();

            return new SocketClientGetMinimumSupportedApplicationVersionOfCommand(_client, minimumSupportedVersionOf).Execute();
        }

        public string GetMinimumSupportedVersionOf(VersionDatabaseType minimumSupportedVersionOf)
        {
            Connect();

            return new SocketClientGetMinimumSupportedDatabaseVersionOfCommand(_client, minimumSupportedVersionOf).Execute();
        }
    }
}
