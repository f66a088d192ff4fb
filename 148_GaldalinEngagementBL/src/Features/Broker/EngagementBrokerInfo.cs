/*
 * Describes an Engagement broker by the name of the machine it runs on, and lets that name travel
 * through XML as a single MachineName attribute.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class EngagementBrokerInfo : IEngagementBrokerInfo
    {
        private string _machineName;

        public string MachineName
        {
            get { return _machineName; }
            private set { _machineName = value; }
        }

        public BrokerType Type => BrokerType.Engagement;

        internal EngagementBrokerInfo()
        {
        }

        public EngagementBrokerInfo(string machineName)
        {
            MachineName = machineName;
        }

        #region IBrokerInfo
        public bool Equals(IBrokerInfo brokerInfo)
        {
            // Type is compared first, and && stops there for other broker types, so the cast only
            // runs on Engagement brokers.
            return brokerInfo.Type == Type && ((IEngagementBrokerInfo)brokerInfo).MachineName == MachineName;
        }
        #endregion

        #region IXmlSerializable 
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads the attribute from the current element. A missing attribute leaves MachineName
            // null.
            MachineName = reader["MachineName"];
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("MachineName", MachineName);
        }
        #endregion
    }
}
