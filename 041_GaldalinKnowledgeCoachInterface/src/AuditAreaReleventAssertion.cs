/*
 * Holds one audit area's true/false flags for a fixed set of six codes, plus an associated risk
 * ID, drill-down info and collected program-step links. The flags live in a dictionary seeded with
 * all six codes as false. Deserialize overwrites flags by key, and GetReleventAssertionsText lists
 * the true ones separated by commas. Serialize writes the risk ID, the area fields and every flag
 * under an auditrelassertion element. Deserialize reads back only those, so WorkpaperDrillDown and
 * CollectedProgramSteps are never stored in or restored from this XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class AuditAreaReleventAssertion : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Every instance starts with all six codes present and false, which
        /// ResetReleventAssertions and the text output rely on.
        /// </summary>
        public AuditAreaReleventAssertion()
        {
            this.AuditArea = new AuditAreaData();
            this.ReleventAssertions = new Dictionary<string, bool>();
            this.CollectedProgramSteps = new ProgarmStepLinkList();
            this.WorkpaperDrillDown = new DrillDownInfo();

            this.ReleventAssertions.Add("EO", false);
            this.ReleventAssertions.Add("RO", false);
            this.ReleventAssertions.Add("CO", false);
            this.ReleventAssertions.Add("AV", false);
            this.ReleventAssertions.Add("CU", false);
            this.ReleventAssertions.Add("UC", false);

            this.AssociatedRiskId = string.Empty;
        }

        #endregion

        #region Properties

        public string AssociatedRiskId
        {
            get;
            set;
        }

        public AuditAreaData AuditArea
        {
            get;
            set;
        }

        public Dictionary<string, bool> ReleventAssertions
        {
            get;
            set;
        }

        // To add drill down info for reffered workpaper
        public DrillDownInfo WorkpaperDrillDown
        {
            get;
            set;
        }

        // To store Collected programs stpes for each audit area in risk library
        public ProgarmStepLinkList CollectedProgramSteps
        {
            get; set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Example: with only CO and CU true the loop builds "CO, CU, ". Trim removes the trailing
        /// space and Trim(',') the trailing comma, giving "CO, CU". With no true flags the result
        /// is an empty string.
        /// </summary>
        public string GetReleventAssertionsText()
        {
            try
            {
                string result = String.Empty;
                foreach (KeyValuePair<string, bool> pair in this.ReleventAssertions)
                {
                    if (Convert.ToBoolean(pair.Value))
                    {
                        result += pair.Key + ", ";
                    }
                }
                result = result.Trim();
                result = result.Trim(char.Parse(","));
                return result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Null risk ID, area name and industry are written as empty strings, while Key is written
        /// as it is. An empty or null flag dictionary still produces an empty relventassertions
        /// element. AuditArea must not be null.
        /// </summary>
        public System.Xml.XmlNode Serialize(ref System.Xml.XmlDocument xmlDocument)
        {

            try
            {
                XmlNode rootNode = xmlDocument.CreateElement("auditrelassertion");

                ((XmlElement)rootNode).SetAttribute("ascriskid", this.AssociatedRiskId != null ? this.AssociatedRiskId : string.Empty);
                ((XmlElement)rootNode).SetAttribute("auditname", this.AuditArea.Name != null ? this.AuditArea.Name : string.Empty);
                ((XmlElement)rootNode).SetAttribute("auditkey", this.AuditArea.Key);
                ((XmlElement)rootNode).SetAttribute("industry", this.AuditArea.Industry != null ? this.AuditArea.Industry : string.Empty);

                XmlElement relventAssertionsNode = (XmlElement)xmlDocument.CreateElement("relventassertions");
                XmlElement assertionNode = null;
                if (this.ReleventAssertions != null && this.ReleventAssertions.Count > 0)
                {
                    foreach (KeyValuePair<string, bool> assertion in this.ReleventAssertions)
                    {
                        assertionNode = (XmlElement)xmlDocument.CreateElement("relventassertion");
                        assertionNode.SetAttribute("key", assertion.Key);
                        assertionNode.SetAttribute("value", assertion.Value.ToString());
                        relventAssertionsNode.AppendChild(assertionNode);
                    }
                }


                rootNode.AppendChild(relventAssertionsNode);
                return rootNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The node is cast to XmlElement, so a non-element node throws. Missing attributes read as
        /// empty strings. Flags overwrite or add entries by trimmed key, and codes absent from the
        /// XML keep their current values. Exceptions are swallowed, which leaves partial results. A
        /// missing relventassertions element fails after the area fields are already set. A
        /// non-boolean value stops the loop with earlier flags already applied.
        /// </summary>
        public void Deserialize(System.Xml.XmlNode xmlNode)
        {
            try
            {
                if (ReferenceEquals(xmlNode, null))
                {
                    return;
                }
                XmlNodeList relventAssertions = null;
                string key = null;

                this.AssociatedRiskId = ((XmlElement)xmlNode).GetAttribute("ascriskid");
                this.AuditArea.Name = ((XmlElement)xmlNode).GetAttribute("auditname");
                this.AuditArea.Key = ((XmlElement)xmlNode).GetAttribute("auditkey");
                this.AuditArea.Industry = ((XmlElement)xmlNode).GetAttribute("industry");


                relventAssertions = xmlNode.SelectSingleNode("relventassertions").SelectNodes("relventassertion");

                if (relventAssertions != null && relventAssertions.Count > 0)
                {
                    foreach (XmlNode node in relventAssertions)
                    {
                        key = node.Attributes["key"].InnerText.Trim();
                        this.ReleventAssertions[key] = Convert.ToBoolean(node.Attributes["value"].InnerText);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Only drops references and clears the flag dictionary; the area, drill-down info and step
        /// links are not disposed. Afterwards Serialize and Deserialize fail on the null AuditArea.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.AuditArea = null;
                if (this.ReleventAssertions != null)
                {
                    this.ReleventAssertions.Clear();
                }
                this.ReleventAssertions = null;
                this.WorkpaperDrillDown = null;
                this.CollectedProgramSteps = null;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Assigning through the indexer sets each code to false and would also add a code if it
        /// were missing. Any extra keys added by Deserialize keep their values. A null or empty
        /// dictionary is left untouched.
        /// </summary>
        public void ResetReleventAssertions()
        {
            try
            {
                if (this.ReleventAssertions != null && this.ReleventAssertions.Count > 0)
                {
                    this.ReleventAssertions["EO"] = false;
                    this.ReleventAssertions["RO"] = false;
                    this.ReleventAssertions["CO"] = false;
                    this.ReleventAssertions["AV"] = false;
                    this.ReleventAssertions["CU"] = false;
                    this.ReleventAssertions["UC"] = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
