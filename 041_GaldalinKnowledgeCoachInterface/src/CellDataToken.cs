using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Wrapper class.
    /// </summary>
    public class CellDataToken : IDisposable
    {
        /// <summary>
        /// Text to be displayed in the presenter for this cell.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Unique if for each Cell Data Token. 
        /// Typically the drilldown's GUID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// The RegionActionInfo is the container for the action that will be performed when the cell token is clicked by the user.
        /// </summary>
        public RegionActionInfo CellRegionAction { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CellDataToken()
        {
            Id = String.Empty;
            Text = String.Empty;
            CellRegionAction = new RegionActionInfo();
        }
        /// <summary>
        /// Constructor to create a token directly from ID and Text.
        /// </summary>
        /// <param name="strId">ID of the token.</param>
        /// <param name="strText"> Text to be displayed in the token.</param>
        public CellDataToken(string strId, string strText)
        {
            Id = strId;
            Text = strText;
            CellRegionAction = new RegionActionInfo();
        }
        /// <summary>
        /// Serialize this object to Xml.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            try
            {
                // Output has the form <ctkn id=".." txt=".."><crgnact>..</crgnact></ctkn>. If any
                // step fails, the method returns an empty string instead of throwing.
                XmlDocument xmlTemp = new XmlDocument();
                XmlElement xmlElement = xmlTemp.CreateElement("ctkn");
                xmlElement.SetAttribute("id", Id);
                xmlElement.SetAttribute("txt", Text);

                XmlElement xmlRegion = xmlTemp.CreateElement("crgnact");
                xmlElement.AppendChild(xmlRegion);
                // Setting InnerXml means RegionActionInfo.Serialize must return well-formed XML
                // fragment text.
                xmlRegion.InnerXml = CellRegionAction.Serialize();
                return xmlElement.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return String.Empty;
        }
        /// <summary>
        /// De serialize the node to XML.
        /// </summary>
        /// <param name="nodeXML"></param>
        public void Deserialize(string nodeXML)
        {
            try
            {
                XmlDocument tempxml = new XmlDocument();
                XmlNode x_DataNode = null;

                if (String.IsNullOrEmpty(nodeXML)) return;

                tempxml.LoadXml(nodeXML);
                // The ctkn element is looked for as a child of the document element, so the input
                // must wrap it, as in <celltoken><ctkn .../></celltoken>. A bare <ctkn> string
                // leaves the token unchanged.
                x_DataNode = tempxml.DocumentElement.SelectSingleNode("ctkn");

                if (x_DataNode != null)
                {
                    CellRegionAction = new RegionActionInfo();
                    // A missing id or txt attribute throws here and leaves CellRegionAction
                    // already replaced with an empty one.
                    Id = x_DataNode.Attributes.GetNamedItem("id").Value;
                    Text = x_DataNode.Attributes.GetNamedItem("txt").Value;
                    CellRegionAction.Deserialize(x_DataNode.SelectSingleNode("crgnact").InnerXml);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Dispose the same.
        /// </summary>
        public void Dispose()
        {
            try
            {
                CellRegionAction = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Creates a new drilldown token from the given text.
        /// </summary>
        /// <param name="strText">Text to be displayed in the token.</param>
        public void CreateDrillDownToken(string strText)
        {
            try
            {
                Text = strText;
                // Each call gives the token a new identity, so earlier lookups by Id no longer
                // find it.
                Id = Guid.NewGuid().ToString();
                this.CellRegionAction = new RegionActionInfo();
                this.CellRegionAction.ActionData = new DrillDownActionData();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
    }
}
