using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// Knowledge coach tags are tags that are bound not to a cell, but rather to the worksheet.
    /// </summary>
    /// <remarks>
    /// They consist of the following metadata used by the knowledge coach.
    /// <para>1) CoachType</para>
    /// <para>2) Assertion</para>
    /// <para>3) Risk</para>
    /// <para>4) Control</para>
    /// </remarks>
    public class WorkpaperKnowledgeCoachTag : WorkpaperBaseObject
    {

        /// <summary>
        /// The value is stored as the element's inner XML, not as text. Markup inside it becomes
        /// child nodes, and text that is not well-formed XML throws when assigned.
        /// </summary>
        private string m_strValue = String.Empty;

        public string Value
        {
            get { return m_strValue; }
            set
            {
                m_strValue = value;
                XmlNodeData.InnerXml = value;
            }
        }

        /// <summary>
        /// The element name comes from strName, so it must be a valid XML name or CreateElement
        /// throws.
        /// </summary>
        public WorkpaperKnowledgeCoachTag(XmlDocument xmlDoc, string strName, string strValue, WorkpaperBaseObject objParent)
            : base(objParent)
        {
            XmlElement xmlNode = xmlDoc.CreateElement(strName);

            // Store it in base objects data node.
            this.XmlNodeData = xmlNode;

            this.Value = strValue;
        }

        /// <summary>
        /// Same as above, but the element name is always "KnowledgeCoachTag".
        /// </summary>
        public WorkpaperKnowledgeCoachTag(XmlDocument xmlDoc, string strValue, WorkpaperBaseObject objParent)
            : base(objParent)
        {
            XmlElement xmlNode = xmlDoc.CreateElement("KnowledgeCoachTag");

            // Store it in base objects data node.
            this.XmlNodeData = xmlNode;

            this.Value = strValue;
        }


        public WorkpaperKnowledgeCoachTag(ref XmlNode nodeKnowledgeCoachTag, WorkpaperBaseObject objParent)
            : base(ref nodeKnowledgeCoachTag, objParent)
        {
            // Load the data
            ReadFromXML();
        }

        protected override void ReadFromXML()
        {
            try
            {
                // Load the value
                m_strValue = XmlNodeData.InnerXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


    }
}
