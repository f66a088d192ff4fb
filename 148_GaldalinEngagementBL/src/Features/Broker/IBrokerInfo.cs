using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker
{
    /// <summary>
    /// Interface for the broker info. 
    /// Extend this interface in each module to contain 
    /// information that make the broker unique
    /// i.e. EngagementBrokerInfo
    /// </summary>
    public interface IBrokerInfo : IXmlSerializable
    {
        /// <summary>
        /// Type tells which kind of broker issued a token.
        /// </summary>
        BrokerType Type { get; }
        /// <summary>
        /// An overload distinct from object.Equals, used to compare brokers.
        /// </summary>
        bool Equals(IBrokerInfo brokerInfo);
    }
}
