/*
 * Holds one collected risk and converts it to and from a "crisk" XML element. The constructor sets
 * every string to empty and Type to None, and creates an empty drill-down and workpaper list, so
 * Serialize can run on a fresh object. Serialize writes the values as child elements, then a
 * wrapped drill-down and then the workpaper list. Deserialize reads them back but does not restore
 * RiskDetail, which only AddRisk in the list class sets. Dispose releases the workpaper list and
 * drops the references.
 */
using System;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class CollectedRiskDetail : IDisposable
    {
        public CollectedRiskDetail()
        {
            DrillDownDetail = new DrillDownInfo();
            WorkpaperDetailList = new WorkpaperDetailList();
            Name = string.Empty;
            Description = string.Empty;
            Id = string.Empty;
            Type = RiskType.None;
            PlannedResponse = string.Empty;
            TitleID = string.Empty;
        }

        public string TitleID
        {
            get;
            set;
        }

        /// <summary>
        /// Source risk this entry was built from; it is neither written to nor read from XML, so
        /// after Deserialize it stays null.
        /// </summary>
        public RiskDetail RiskDetail
        {
            get;
            set;
        }

        public DrillDownInfo DrillDownDetail
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public string PlannedResponse
        {
            get;
            set;
        }

        public RiskType Type
        {
            get;
            set;
        }

        public WorkpaperDetailList WorkpaperDetailList
        {
            get;
            set;
        }

        /// <summary>
        /// Serialize to xml
        /// </summary>
        public virtual XmlNode Serialize(XmlDocument xmlDocument)
        {
            try
            {
                XmlNode drillDownNode = null;
                XmlElement childElement = null;
                // The title ID goes on the element as an attribute while the other values are
                // child elements; Deserialize reads it back with an empty-string default when the
                // attribute is absent.
                XmlElement riskNode = xmlDocument.CreateElement("crisk");
                riskNode.SetAttribute("titleid", TitleID);
                //Risk Name
                childElement = xmlDocument.CreateElement("rname");
                childElement.InnerText = Name;
                riskNode.AppendChild(childElement);
                //Risk Id
                childElement = xmlDocument.CreateElement("rid");
                childElement.InnerText = Id;
                riskNode.AppendChild(childElement);
                //Risk Planned Response
                childElement = xmlDocument.CreateElement("plannedresponse");
                childElement.InnerText = PlannedResponse;
                riskNode.AppendChild(childElement);
                //Risk Type
                childElement = xmlDocument.CreateElement("rtype");
                // The enum name is written, for example "AuditAreaLevel", and Deserialize parses
                // it back ignoring case.
                childElement.InnerText = Type.ToString();
                riskNode.AppendChild(childElement);
                //Risk Description
                childElement = xmlDocument.CreateElement("rdescription");
                childElement.InnerText = Description;
                riskNode.AppendChild(childElement);
                //Drilldown
                childElement = xmlDocument.CreateElement("rddown");
                if (DrillDownDetail != null)
                {
                    drillDownNode = DrillDownDetail.Serialize(xmlDocument);
                    childElement.AppendChild(drillDownNode);
                }
                riskNode.AppendChild(childElement);
                // WorkpaperDetailList is used without a null check; a null list throws, and the
                // exception is logged and rethrown to the caller.
                riskNode.AppendChild(WorkpaperDetailList.Serialize(xmlDocument));

                return riskNode;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Deserialize from xml
        /// </summary>
        public virtual void Deserialize(XmlNode xmlNode)
        {
            try
            {
                // A null node leaves every property at its current value.
                if (xmlNode == null)
                {
                    return;
                }

                XmlNode childNode = null;

                TitleID = xmlNode.Attributes["titleid"] != null ? xmlNode.Attributes["titleid"].InnerText : string.Empty;

                // A missing child element makes SelectSingleNode return null and the InnerText
                // access throw; the catch logs it, and properties assigned before that point keep
                // their new values.
                Name = xmlNode.SelectSingleNode("rname").InnerText;
                Id = xmlNode.SelectSingleNode("rid").InnerText;
                Description = xmlNode.SelectSingleNode("rdescription").InnerText;
                PlannedResponse = xmlNode.SelectSingleNode("plannedresponse").InnerText;
                Type = (RiskType)Enum.Parse(typeof(RiskType), xmlNode.SelectSingleNode("rtype").InnerText, true);

                // When rddown holds no drilldown element, DrillDownDetail keeps the instance it
                // already had rather than being reset.
                childNode = xmlNode.SelectSingleNode("rddown").SelectSingleNode("drilldown");
                if (childNode != null)
                {
                    DrillDownDetail = new DrillDownInfo();
                    DrillDownDetail.Deserialize(childNode);
                }

                // The workpaper list is rebuilt from the crisk node itself, replacing the one
                // created by the constructor.
                WorkpaperDetailList = new WorkpaperDetailList();
                WorkpaperDetailList.DeSerialize(xmlNode);
            }
            catch (Exception err)
            {
                // Unlike Serialize, failures here are only logged and not rethrown.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
            }
        }

        public void Dispose()
        {
            try
            {
                // Only the workpaper list is disposed; the drill-down and source risk references
                // are just released.
                if (WorkpaperDetailList != null)
                {
                    WorkpaperDetailList.Dispose();
                }

                WorkpaperDetailList = null;
                DrillDownDetail = null;
                RiskDetail = null;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
    }
}
