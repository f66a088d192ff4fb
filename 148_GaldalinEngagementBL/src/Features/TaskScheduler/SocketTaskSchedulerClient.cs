/*
 * Client side of the task scheduler link. Each instance opens one socket connection on first use,
 * authenticates it with a broker token, and then runs every request as a command object over that
 * same connection. Connect creates the IClient lazily, writes a connection-type value and then
 * calls Authenticate to send the token. Dispose closes the connection and sets it to null, so a
 * call made after Dispose opens and authenticates a new one.
 */
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.TaskScheduler.Commands;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Services.Client;
using System;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
  public class SocketTaskSchedulerClient : ITaskSchedulerClient
  {
    public const int Timeout = 60000;
    #region Fields
    private readonly IClientFactory _clientFactory;
    private readonly string _serverName;
    /// <summary>
    /// Null until Connect creates it, and null again after Dispose; every command this instance
    /// runs shares it.
    /// </summary>
    private IClient _client;
    private readonly Broker.IBrokerClientFactory _brokerClientFactory;
    #endregion
    #region Constructors
    public SocketTaskSchedulerClient( string serverName, IClientFactory clientFactory, Broker.IBrokerClientFactory brokerClientFactory )
    {
      _serverName = serverName;
      _clientFactory = clientFactory;
      _brokerClientFactory = brokerClientFactory;
    }
    #endregion

    #region IDisposable Members
    public void Dispose()
    {
      Dispose(true);

      // Take yourself off the FinalizerQueue ...
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool ignored)
    {
      if (_client != null)
      {
        // Free managed resources
        _client.Dispose();
        _client = null;
      }
    }
    #endregion

    #region Methods
    private void Connect()
    {
      if (_client == null)
      {
        // Connect
        _client = _clientFactory.CreateIClient(_serverName);
        try
        {
          // Create requested server connection type
          _client.WriteInt32(3);

          Authenticate();
        }
        catch
        {
          // A failed handshake drops the connection, so the next call opens and authenticates a
          // new one.
          Dispose(true);
          throw;
        }
      }
    }
    #endregion
    #region ITaskScheduler Members
    public void UpdateStartTime(UpdateStartTimeCommandModel model)
    {
      // Reuses the open connection when there is one, so requests on the same instance share a
      // single authenticated session.
      Connect();

      new SocketClientUpdateStartTimeCommand(_client, model).Execute();
    }
    public GaldalinTaskProperties GetTaskProperties(GetTaskPropertiesCommandModel model)
    {
      Connect();

      return new SocketClientGetTaskPropertiesCommand(_client, model).Execute();
    }
    #endregion

    /// <summary>
    /// Asks the local broker for a token, exchanges it for one from the broker on the target
    /// server, and sends that token as its XML text followed by its assembly-qualified type name.
    /// SocketTaskSchedulerService.HandleClient reads the two strings in the same order to rebuild
    /// the token and validate it.
    /// </summary>
    private void Authenticate()
    {
      // Grant our token
      Broker.IEngagementBrokerInfo localMachineInfo = new Broker.EngagementBrokerInfo(Environment.MachineName);
      Broker.IEngagementBrokerInfo remoteMachineInfo = new Broker.EngagementBrokerInfo(_serverName);

      Broker.IBrokerClient brokerClient = _brokerClientFactory.CreateBrokerClient(localMachineInfo);
      Broker.IToken token = brokerClient.GrantToken();
      Broker.IToken remoteToken = brokerClient.GrantTokenFromRemoteBroker(token, remoteMachineInfo);

      _client.WriteString(((IXmlSerializable)remoteToken).ToXmlString());
      _client.WriteString(remoteToken.GetType().AssemblyQualifiedName, true);
    }
  }
}
