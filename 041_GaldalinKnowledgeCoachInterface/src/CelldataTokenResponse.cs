using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Pairs a cell token with the status and value of a drilldown request, for sending as XML.
    /// </summary>
    public class CelldataTokenResponse : IDisposable
    {
        public CellDataToken CellDataToken { get; set; }
        public DrillDownStatus DrillDownStatus { get; set; }
        public string ResponseValue { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CelldataTokenResponse()
        {
            CellDataToken = new CellDataToken();
            ResponseValue = string.Empty;
            DrillDownStatus = DrillDownStatus.Success;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="strValue"></param>
        public CelldataTokenResponse(string strID, string strValue)
        {
            CellDataToken = new CellDataToken(strID, strValue);
            ResponseValue = string.Empty;
            DrillDownStatus = DrillDownStatus.Success;
        }
        /// <summary>
        /// Dispose the same.
        /// </summary>
        public void Dispose()
        {
            try
            {
                CellDataToken = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Serialize to XML string.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            XmlDocument tempxml = new XmlDocument();
            XmlElement xElement = tempxml.CreateElement("ctknsttus");
            xElement.SetAttribute("stat", DrillDownStatus.ToString());
            // ResponseValue must not be null, because ToString is called on it. Unlike
            // Deserialize, this method has no try/catch, so errors reach the caller.
            xElement.SetAttribute("resp", ResponseValue.ToString());
            // The token's XML becomes a child of ctknsttus, which is the wrapper that
            // CellDataToken.Deserialize looks under.
            xElement.InnerXml = CellDataToken.Serialize();
            tempxml.AppendChild(xElement);
            return tempxml.OuterXml;
        }
        /// <summary>
        /// Deserialize to this object from given XML string.
        /// </summary>
        /// <param name="nodeXML">XML string of the object serialized.</param>
        public void Deserialize(string nodeXML)
        {
            try
            {
                XmlDocument tempxml = new XmlDocument();
                XmlElement ActionNode = null;
                // The token is reset before the empty check, so empty input leaves a blank token
                // while the status and response keep their old values.
                this.CellDataToken = new CellDataToken();
                if (String.IsNullOrEmpty(nodeXML)) return;
                tempxml.LoadXml(nodeXML);
                ActionNode = tempxml.DocumentElement as XmlElement;
                this.CellDataToken.Deserialize(ActionNode.OuterXml);
                // A missing or unknown stat value throws. The token is already loaded by then, but
                // ResponseValue is not updated.
                this.DrillDownStatus = (DrillDownStatus)Enum.Parse(typeof(DrillDownStatus), ActionNode.GetAttribute("stat"));
                this.ResponseValue = ActionNode.GetAttribute("resp");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
