/*
 * Server side of the task scheduler link. For each connected client it rebuilds the token the
 * client sent, checks it with the local broker, and then runs that client's commands against the
 * one TaskSchedulerService created in the constructor. A failed check ends the session with
 * UnauthorizedAccessException before any command is read.
 */
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.TaskScheduler.Commands;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
  /// <summary>
  /// The server "layer" - handles commands from clients.
  /// </summary>
  public class SocketTaskSchedulerService : IDisposable
  {
    #region Fields
    private ITaskSchedulerService _service;
    private readonly ISocketServerTaskSchedulerCommandFactory _commandFactory;
    private readonly Broker.IBrokerClientFactory _brokerClientFactory;
    #endregion

    #region Constructors
    public SocketTaskSchedulerService( ISocketServerTaskSchedulerCommandFactory commandFactory, Broker.IBrokerClientFactory brokerClientFactory )
    {
      _commandFactory = commandFactory;
      _service = new TaskSchedulerService();
      _brokerClientFactory = brokerClientFactory;
    }

    #endregion

    #region IDisposable

    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    protected virtual void Dispose( bool ignored )
    {
      if ( _service != null )
      {
        _service.Dispose();
        _service = null;
      }
    }
    #endregion

    public void HandleClient( IClient client )
    {
      // Access allowed, see whether reply from
      // client can be accepted as a token
      string value = client.ReadString();
      string type = client.ReadString();
      // Type.GetType needs an assembly-qualified name to find types outside this assembly and
      // mscorlib, and that is the form the client sends.
      Type tokenType = Type.GetType( type );
      if ( tokenType == null || !typeof( Broker.IToken ).IsAssignableFrom( tokenType ) )
      {
        throw new UnauthorizedAccessException();
      }
      Broker.IToken token = (Broker.IToken)IXmlSerializableExtensions.Deserialize( value, tokenType );
      Broker.IEngagementBrokerInfo brokerInfo = new Broker.EngagementBrokerInfo( Environment.MachineName );
      Broker.IBrokerClient brokerClient = _brokerClientFactory.CreateBrokerClient( brokerInfo );
      // The broker on this machine does the check, which matches the client asking for its token
      // from the server's broker.
      if ( !brokerClient.IsTokenValid( token ) )
      {
        throw new UnauthorizedAccessException();
      }

      // The loop has no exit, so HandleClient returns only when a command throws an exception.
      while ( true )
      {
        _commandFactory.CreateSocketServerTaskSchedulerCommand( client, _service ).Execute();
      }
    }

  }


}
