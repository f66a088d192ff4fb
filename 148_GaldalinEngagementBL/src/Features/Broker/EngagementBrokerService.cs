/*
 * Server side of the broker for the local machine. It owns a BrokerService named after
 * Environment.MachineName and, for each connected client, keeps running server commands made by
 * the injected factory against that service.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.BL.Features.Broker.Commands;
using System;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class EngagementBrokerService : IDisposable
    {
        private IBrokerService _brokerService;
        private readonly IBrokerCommandFactory _brokerCommandFactory;

        public EngagementBrokerService(IBrokerCommandFactory brokerCommandFactory, IBrokerClientFactory brokerClientFactory)
        {
            _brokerCommandFactory = brokerCommandFactory;
            this._brokerService = new BrokerService(new EngagementBrokerInfo(System.Environment.MachineName), brokerClientFactory);
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool ignored)
        {
            try
            {
                // Errors from the inner disposal are traced and swallowed, and the finally block
                // clears the field so a second Dispose does nothing.
                if (_brokerService != null)
                    this._brokerService.Dispose();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                _brokerService = null;
            }
        }
        
        public void HandleClient(IClient client)
        {
            using (new FunctionTimer())
            {
                // This loop never ends by itself. Each pass builds and executes one command, and
                // the loop is left only through an exception from the factory or from Execute.
                while (true)
                {
                    _brokerCommandFactory.CreateBrokerServerCommand(client, this._brokerService).Execute();
                }
            }
        }
    }
}
