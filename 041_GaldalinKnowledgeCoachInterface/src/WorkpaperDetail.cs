/*
 * Models one workpaper detail entry, a name and ID with drill-down information and a list of
 * program step details, and converts it to and from a "wpdetail" XML element. Serialize writes the
 * name and ID as attributes, wraps the drill-down in a "ddown" child and appends the step list's
 * own XML; DeSerialize reads the same layout back. Both methods trace exceptions instead of
 * throwing, and Serialize then returns null.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkpaperDetail: IDisposable  
    {
        public WorkpaperDetail()
        {
            this.DrillDownDetail = new DrillDownInfo();
            this.ProgramStepDetailList = new ProgramStepDetailList();
            this.Name = string.Empty;
            this.ID = string.Empty;      
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one stores the given name and ID as passed,
        /// including null.
        /// </summary>
        public WorkpaperDetail(string strName, string strID)
        {
            this.Name = strName;
            this.ID = strID;
            this.DrillDownDetail = new DrillDownInfo();
            this.ProgramStepDetailList = new ProgramStepDetailList();
        }

        public string Name { get; set; }

        public string ID { get; set; }

        public DrillDownInfo DrillDownDetail { get; set; }

        /// <summary>
        /// A List that defines all children of the workpaper
        /// </summary>
        public ProgramStepDetailList ProgramStepDetailList
        {
            get;
            set;
        }

        public XmlElement Serialize(XmlDocument xmlDocument)
        {
            try
            {
                XmlElement wpNode = xmlDocument.CreateElement("wpdetail");
                XmlAttribute wpElementProperty = xmlDocument.CreateAttribute("name");
                wpElementProperty.Value = this.Name;
                wpNode.Attributes.Append(wpElementProperty);

                wpElementProperty = xmlDocument.CreateAttribute("id");
                wpElementProperty.Value = this.ID;
                wpNode.Attributes.Append(wpElementProperty);

                //Drill down
                XmlNode wpDD = xmlDocument.CreateElement("ddown");
                // An empty "ddown" element is still written when there is no drill-down, so a
                // successful Serialize always gives DeSerialize a "ddown" to find.
                if (this.DrillDownDetail != null)
                {
                   XmlNode DDNode = this.DrillDownDetail.Serialize(xmlDocument);
                   wpDD.AppendChild(DDNode);
                }
                wpNode.AppendChild(wpDD);

                wpNode.AppendChild(this.ProgramStepDetailList.Serialize(xmlDocument));

                return wpNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void  DeSerialize(XmlElement xmlElement)
        {
            try
            {
                this.Name = xmlElement.GetAttribute("name");
                this.ID = xmlElement.GetAttribute("id");

                XmlNode drillDownList = xmlElement.SelectSingleNode("ddown");
                XmlNode drilldownNode = drillDownList.SelectSingleNode("drilldown");

                // When no "drilldown" child exists, the current DrillDownDetail is kept as it is
                // rather than reset.
                if (drilldownNode != null)
                {
                    this.DrillDownDetail = new DrillDownInfo();
                    this.DrillDownDetail.Deserialize(drilldownNode);
                }
                // The step list is rebuilt from scratch and given the whole wpdetail element, not
                // the ddown child.
                this.ProgramStepDetailList = new ProgramStepDetailList();
                this.ProgramStepDetailList.DeSerialize(xmlElement);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

		#region IDisposable Members

		/// <summary>
		/// Drops the drill-down reference and disposes the step list, leaving both properties null.
		/// </summary>
		public void Dispose()
        {
            try
            {
                this.DrillDownDetail = null;
                if (this.ProgramStepDetailList != null)
                {                    
                    this.ProgramStepDetailList.Dispose();
                }
                this.ProgramStepDetailList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

		#endregion
	}
}
