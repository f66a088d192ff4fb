using System;
using System.Linq;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A class which maintains information about the program steps
    /// </summary>
    public class ProgramStepDetail : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Default Constructor for ProgramStepDetail.
        /// </summary>
        public ProgramStepDetail()
        {
            DrillDownDetail = new DrillDownInfo();
        }

        /// <summary>
        /// Overloaded constructor of ProgramStepDetail.
        /// </summary>
        /// <param name="strName">The name.</param>
        /// <param name="strID">The ID.</param>
        public ProgramStepDetail(string strName, string strID)
        {
            Name = strName;
            Id = strID;
            DrillDownDetail = new DrillDownInfo();

        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the drill down details.
        /// </summary>
        /// <value>The drill down details.</value>
        public DrillDownInfo DrillDownDetail
        {
            get;
            set;
        }

        #endregion 

        #region Methods and Functions

        /// <summary>
        /// Serializes the specified xml document.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <returns></returns>
        public XmlElement Serialize(XmlDocument xmlDocument)
        {
            try
            {
                XmlElement xmlProgarmStep = xmlDocument.CreateElement("psdet");
                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("name");
                xmlAttribute.Value = this.Name;
                xmlProgarmStep.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = this.Id;
                xmlProgarmStep.Attributes.Append(xmlAttribute);

                XmlNode xmlDrillDown = xmlDocument.CreateElement("ddown");
                if (this.DrillDownDetail != null)
                {
                    XmlNode xmlNodeDrillDownDetail = this.DrillDownDetail.Serialize(xmlDocument);
                    xmlDrillDown.AppendChild(xmlNodeDrillDownDetail);
                }
                xmlProgarmStep.AppendChild(xmlDrillDown);
                return xmlProgarmStep;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return null;
        }

        /// <summary>
        /// Deserializes the specified xml element.
        /// </summary>
        /// <param name="xmlElement">The xml element.</param>
        public void DeSerialize(XmlElement xmlElement)
        {
            try
            {
                this.Name = xmlElement.GetAttribute("name");
                this.Id = xmlElement.GetAttribute("id");
                // A missing "ddown" element throws at SelectSingleNode on null; the exception is
                // traced after name and id are already set. A missing "drilldown" inside it keeps
                // the existing DrillDownDetail.
                XmlNode xmlDrillDownNode = xmlElement.SelectSingleNode("ddown").SelectSingleNode("drilldown");
                if (xmlDrillDownNode != null)
                {
                    this.DrillDownDetail = new DrillDownInfo();
                    this.DrillDownDetail.Deserialize(xmlDrillDownNode);
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion 
        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.DrillDownDetail = null;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
    }
}
