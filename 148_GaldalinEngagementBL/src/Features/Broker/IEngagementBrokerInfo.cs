using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker
{
    /// <summary>
    /// Specific information about EngagementBroker
    /// </summary>
    public interface IEngagementBrokerInfo : IBrokerInfo, IXmlSerializable
    {
        /// <summary>
        /// Identifies this broker by machine.
        /// </summary>
        string MachineName { get; }
    }
}
