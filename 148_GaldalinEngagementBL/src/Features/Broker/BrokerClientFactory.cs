/*
 * Turns a broker description into a client for that broker: Engagement brokers get an
 * EngagementBrokerClient built on a new ClientFactory, and every other type throws
 * NotSupportedException.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class BrokerClientFactory : IBrokerClientFactory
    {
        public IBrokerClient CreateBrokerClient(IBrokerInfo brokerInfo)
        {
            if (brokerInfo.Type == BrokerType.Engagement)
                return new EngagementBrokerClient(brokerInfo as EngagementBrokerInfo, new ClientFactory());

            throw new NotSupportedException("Unsupported Broker Type: " + brokerInfo.Type);
        }
    }
}
