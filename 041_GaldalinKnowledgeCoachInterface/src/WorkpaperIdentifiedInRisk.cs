/*
 * Identifies a workpaper by reference tag, data binding key and major container list, compares
 * such identities, and reads and writes them as a single "wpidentified" XML element with three
 * attributes. The class is marked Serializable. Its errors are traced, and the string Serialize
 * returns an empty string on failure.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class WorkpaperIdentifiedInRisk: IDisposable
    {
        public WorkpaperIdentifiedInRisk()
        {
            // Starts with an empty tag and a fresh DataBindingInfo so that IsEqual and Deserialize
            // can use it without null checks.
            this.WorkpaperReferenceTag = string.Empty;
            this.DataBindingInfo = new DataBindingInfo();
        }
        
        public string WorkpaperReferenceTag { get; set; }

        public IDataBindingInfo DataBindingInfo { get; set; }

        /// <summary>
        /// Compares only the tag, the binding key and the major container list; no other binding
        /// field plays a part.
        /// </summary>
        public bool IsEqual(string workPaperReferenceTag, string dataBindingKey, string majorContainerListKey)
        {
            return this.WorkpaperReferenceTag.IsStringEqual(workPaperReferenceTag) && this.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingKey) && this.DataBindingInfo.MajorContainerList.IsStringEqual(majorContainerListKey);
        }

        public bool IsEqual(WorkpaperIdentifiedInRisk wpIdentifiedInRisk)
        {
            return IsEqual(wpIdentifiedInRisk.WorkpaperReferenceTag, wpIdentifiedInRisk.DataBindingInfo.DataBindingKey, wpIdentifiedInRisk.DataBindingInfo.MajorContainerList);
        }

        /// <summary>
        /// Method to serialize the WorkpaperIdentifiedInRisk object to Xml string.
        /// </summary>
        /// <returns>Serialized Xml string</returns>
        public string Serialize()
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // The element is created by the document but never appended to it, so OuterXml is
                // read from the element itself.
                return Serialize(ref xmlDoc).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Method to serialize the WorkpaperIdentifiedInRisk Object to XmlElement Object
        /// </summary>
        /// <param name="xmlDoc">Reference Xml Document</param>
        /// <returns>WorkpaperIdentifiedInRisk serialized Xml Element</returns>
        public System.Xml.XmlElement Serialize(ref System.Xml.XmlDocument xmlDoc)
        {
            try
            {
                System.Xml.XmlElement wpdNode = xmlDoc.CreateElement("wpidentified");
                // Writes exactly the three fields that IsEqual compares, so a round trip through
                // Deserialize keeps the object equal to the original.
                wpdNode.SetAttribute("wpreftag", WorkpaperReferenceTag);
                wpdNode.SetAttribute("dbkey", DataBindingInfo.DataBindingKey);
                wpdNode.SetAttribute("mclkey", DataBindingInfo.MajorContainerList);
                return wpdNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Method to deserialize the string to WorkpaperIdentifiedInRisk Object
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(string xml)
        {
            try
            {
                // A null or empty string leaves the object unchanged.
                if (string.IsNullOrEmpty(xml) == false)
                {
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(xml);
                    Deserialize(xmlDoc.DocumentElement);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Method to deserialize the XmlElement to WorkpaperIdentifiedInRisk Object
        /// </summary>
        /// <param name="xmlNode">Xml Element to deserialize</param>
        public void Deserialize(System.Xml.XmlElement xmlNode)
        {
            try
            {
                // GetAttribute returns an empty string for a missing attribute, so absent values
                // become empty strings rather than null. Values are written into the existing
                // DataBindingInfo, which must not be null; after Dispose it is null.
                WorkpaperReferenceTag = xmlNode.GetAttribute("wpreftag");
                DataBindingInfo.DataBindingKey = xmlNode.GetAttribute("dbkey");
                DataBindingInfo.MajorContainerList = xmlNode.GetAttribute("mclkey");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Only the binding info reference is dropped; WorkpaperReferenceTag keeps its
                // value.
                this.DataBindingInfo = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
