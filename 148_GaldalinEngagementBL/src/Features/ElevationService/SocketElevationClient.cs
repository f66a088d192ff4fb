/*
 * Client side of the elevation protocol. Each public operation first calls Connect, which on the
 * first call creates an IClient for the server name and sends an identification code. The
 * operation then builds a command object bound to that shared connection and executes it. One
 * connection therefore carries a sequence of requests until Dispose closes it.
 */
using System;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.OS;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Configuration;
using Galdalin.Engagement.Data.Model;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    public class SocketElevationClient : IElevationClient
    {
        //
        // Private members
        //
        public const int Timeout = 60000;
        private readonly IClientFactory _clientFactory;
        private readonly string _serverName;
        /// <summary>
        /// Null until the first operation and again after Dispose. Connect relies on this null
        /// check to decide whether a new connection, and a new identification code, is needed.
        /// </summary>
        private IClient _client;


        //
        // Constructor and Destructor
        //
        public SocketElevationClient(string serverName, IClientFactory clientFactory)
        {
            try
            {
                _serverName = serverName;
                _clientFactory = clientFactory;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // IDisposable : Supported
        //

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes and clears the connection, so calling Dispose twice does nothing extra, and a
        /// later operation opens a fresh connection through Connect.
        /// </summary>
        protected virtual void Dispose(bool ignored)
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
                throw;
            }
        }

        //
        // Private functions
        // 
        private void Connect()
        {
            try
            {
                //
                // Connect to the service and identify as an elevation client.
                //
                if (_client == null)
                {
                    _client = _clientFactory.CreateIClient(_serverName);
                    // Identification uses eCommands, a different enumeration from the
                    // eElevationClientCommands codes that the command objects write. It is sent
                    // once per connection rather than once per request.
                    _client.WriteInt32((int)eCommands.eElevationClient, false);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // IElevationClient : Supported Methods
        //

        public void ElevatedFileAccessCopy(string sourcePath, string destinationPath, bool overWrite)
        {
            try
            {
                // Reuses an open connection, so only the first operation after construction or
                // Dispose creates one.
                Connect();

                //
                // Execute file copy command on the server
                //
                var command = new Commands.SocketClientElevateFileCopyCommand(_client, sourcePath, destinationPath, overWrite);
                command.Execute();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedServiceStart(string serviceName)
        {
            try
            {
                Connect();

                //
                // Execute service start command on the server
                //
                var command = new Commands.SocketClientElevateServiceStartCommand(_client, serviceName);
                command.Execute();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedRegistrySetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            try
            {
                Connect();

                //
                // Execute registry set value command on the server
                //
                var command = new Commands.SocketClientElevateRegistrySetValueCommand(_client, keyName, valueName, value, (int)valueKind);
                command.Execute();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedRegistryDeleteValue(string keyName, string valueName)
        {
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedRegistryCreateKey(string keyName)
        {
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ElevatedRegistryDeleteKey(string keyName, bool recursive)
        {
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
