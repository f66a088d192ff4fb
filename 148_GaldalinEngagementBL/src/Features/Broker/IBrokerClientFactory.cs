/*
 * Creates a broker client for the broker described by the broker info.
 */
namespace Galdalin.Engagement.BL.Features.Broker
{
    public interface IBrokerClientFactory
    {
        IBrokerClient CreateBrokerClient(IBrokerInfo brokerInfo);
    }
}
