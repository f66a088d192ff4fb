/*
 * Extends the base audit area with an industry value and carries the customized flag through XML.
 * It adds iscust and ind attributes to the aarea element that the base class writes and reads,
 * calling the base first in both directions.
 */
using System;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class AuditAreaData : BaseAuditArea
    {
        #region Constructors

        public AuditAreaData()
        {
            this.Index = -1;
        }

        /// <summary>
        /// Copies only name, key and index from the given area; IsCustomized, IsUsed and Industry
        /// keep their constructor defaults.
        /// </summary>
        public AuditAreaData(IAuditArea auditArea)
        {
            this.Name = auditArea.Name;
            this.Key = auditArea.Key;
            this.Index = auditArea.Index;
        }

        /// <summary>
        /// Index keeps the -1 assigned by the base constructor.
        /// </summary>
        public AuditAreaData(string strAuditName, string strAuditKey)
        {
            this.Name = strAuditName;
            this.Key = strAuditKey;
        }

        #endregion

        #region Properties

        public string Industry
        {
            get;
            set;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// On any exception the error is traced and null is returned, so a caller appending the
        /// result must be ready for a null node.
        /// </summary>
        public override XmlNode Serialize(XmlDocument xmlDocument)
        {
            try
            {
                XmlNode node = base.Serialize(xmlDocument);
                //set our properties
                XmlAttribute attrib = xmlDocument.CreateAttribute("iscust");
                attrib.Value = this.IsCustomized.ToString();
                node.Attributes.Append(attrib);
                attrib = xmlDocument.CreateAttribute("ind");
                attrib.Value = this.Industry;
                node.Attributes.Append(attrib);
                return node;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public override void DeSerialize(XmlElement xmlElement)
        {
            try
            {
                // The base reads name, key, issued and index first; only the two attributes
                // specific to this class are read here.
                base.DeSerialize(xmlElement);
                //parse our specific attribs now
                this.Industry = xmlElement.GetAttribute("ind");
                // A missing or unparsable iscust value is passed to the helper with false as the
                // fallback.
                this.IsCustomized = CommonFunctions.GetBoolSafely(xmlElement.GetAttribute("iscust"), false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        #endregion
    }
}
