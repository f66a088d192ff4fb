using System;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Holds the infro for WP Links defined in the WP-WP relationship.
    /// </summary>
    public class WorkpaperReferenceDetail : IDisposable
    {
        /// <summary>
        /// Creates a new instance of class WPReferenceDetail
        /// </summary>
        public WorkpaperReferenceDetail()
        {
            ReferenceID = string.Empty;
            WorkpaperReferenceTag = string.Empty;
            InstanceID = string.Empty;
            WorkpaperIndex = string.Empty;
        }

        /// <summary>
        /// Specified whether the linkin involves 2way or 1way binding
        /// </summary>
        public ReferenceLinkType ReferenceLinkType { get; set; }

        /// <summary>
        /// Workpaper Reference ID
        /// </summary>
        public string ReferenceID { get; set; }

        /// <summary>
        /// Workpaper reference tag to which the wp is linked to
        /// </summary>
        public string WorkpaperReferenceTag { get; set; }

        /// <summary>
        /// Identifies a specific instance of the referenced work paper
        /// </summary>
        public string InstanceID { get; set; }

        public string WorkpaperName { get; set; }

        public string Link { get; set; }

        public string WorkpaperIndex { get; set; }

        /// <summary>
        /// Writes a "wpref" element. The link type is stored by enum name. Failures are traced and
        /// rethrown.
        /// </summary>
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            try
            {
                XmlElement wPRef = xmlDoc.CreateElement("wpref");
                wPRef.SetAttribute("linktype", ReferenceLinkType.ToString());
                wPRef.SetAttribute("refid", ReferenceID);
                wPRef.SetAttribute("wpreftag", WorkpaperReferenceTag);
                wPRef.SetAttribute("instanceid", InstanceID);
                wPRef.SetAttribute("wpname", WorkpaperName);
                wPRef.SetAttribute("link", Link);
                wPRef.SetAttribute("index", WorkpaperIndex);                
                return wPRef;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Dedserialze WPRefDetail object from a XmlNode
        /// </summary>
        /// <param name="xElement">XmlElement object that represent WPRefDetail object</param>
        public void Deserialize(XmlElement xElement)
        {
            try
            {
                // The link type is parsed ignoring case. A missing or unknown value throws, and
                // the exception is traced with the element and rethrown.
                ReferenceLinkType = (ReferenceLinkType)Enum.Parse(typeof(ReferenceLinkType), xElement.GetAttribute("linktype"), true);
                ReferenceID = xElement.GetAttribute("refid");
                WorkpaperReferenceTag = xElement.GetAttribute("wpreftag");
                InstanceID = xElement.GetAttribute("instanceid");
                WorkpaperName = xElement.GetAttribute("wpname");
                Link = xElement.GetAttribute("link");
                WorkpaperIndex = xElement.GetAttribute("index");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xElement.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Serialize WPRefDetail object to XML
        /// </summary>
        /// <returns>String that represent the serialized XML</returns>
        public string Serialize()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                return this.Serialize(xDoc).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Dedserialze WPRefDetail object from a XmlString
        /// </summary>
        /// <param name="xmlString">XmlString that represent the object</param>
        public void Deserialize(string xmlString)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(xmlString);
                this.Deserialize(xDoc.DocumentElement);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xmlString);
                throw;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
