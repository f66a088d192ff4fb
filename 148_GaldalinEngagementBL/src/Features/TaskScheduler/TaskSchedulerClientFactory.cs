/*
 * Builds a SocketTaskSchedulerClient for a named server and passes it a new socket-client factory
 * and a new broker-client factory on each call.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
  public class TaskSchedulerClientFactory : ITaskSchedulerClientFactory
  {
    #region ITaskSchedulerClientFactory Members
    /// <summary>
    /// Each call returns a new client that does not connect until its first request.
    /// </summary>
    public ITaskSchedulerClient TaskSchedulerClient( string serverName )
    {
      var brokerClientFactory = new Broker.BrokerClientFactory();
      return new SocketTaskSchedulerClient(serverName, new ClientFactory(), brokerClientFactory);
    }

    #endregion //ITaskSchedulerClientFactory Members
  }
}
