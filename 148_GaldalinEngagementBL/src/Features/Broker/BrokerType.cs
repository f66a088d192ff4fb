/*
 * Broker kinds; Engagement is the only member, with value 0.
 */
namespace Galdalin.Engagement.BL.Features.Broker
{
    public enum BrokerType
    {
        Engagement
    }
}
