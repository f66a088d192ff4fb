/*
 * Extends a collected risk with the major programs it belongs to. Each program holds a workpaper
 * drilldown and a list of compliance requirements, and each requirement has its own drilldown and
 * program-step links. Serialize writes all of this as one crisk element and Deserialize reads the
 * same layout back, so element names must match between the two. Dispose releases the base risk
 * data and then the program list.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Data captured for major program risks risk.
    /// This is derived from CollectedRiskDetail and added some more functionanlity to handle 
    /// major programs and compliance requirement based on the program based.
    /// </summary>
    public class CollectedMajorProgramComReqRisk : CollectedRiskDetail, IDisposable
    {
        /// <summary>
        /// List of all the programs that the risk is associated with.
        /// </summary>
        public MajorProgramListData MajorProgramRiskAssociationList { get; set; }
        /// <summary>
        /// Constructor.
        /// </summary>
        public CollectedMajorProgramComReqRisk()
        {
            // Starts with an empty program list so that Serialize can iterate it and Deserialize
            // can add to it without null checks.
            MajorProgramRiskAssociationList = new MajorProgramListData();
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public override XmlNode Serialize(XmlDocument xmlDoc)
        {
            try
            {
                XmlNode nRiskAddln = null;
                XmlNode nprogramListAdln = null;
                XmlNode nProgramAddln = null;
                XmlNode nCompReqListAdln = null;
                XmlNode nCompReqestSet = null;
                XmlElement xElement = null;
                // Layout: crisk with a titleid attribute, then rname, rid, plannedresponse, rtype
                // and rdescription, then mjps holding one mjp per program.
                XmlElement xCRisk = xmlDoc.CreateElement("crisk");
                xCRisk.SetAttribute("titleid", this.TitleID);
                xElement = xmlDoc.CreateElement("rname");
                xElement.InnerText = this.Name;
                xCRisk.AppendChild(xElement);
                xElement = xmlDoc.CreateElement("rid");
                xElement.InnerText = this.Id;
                xCRisk.AppendChild(xElement);
                xElement = xmlDoc.CreateElement("plannedresponse");
                xElement.InnerText = this.PlannedResponse;
                xCRisk.AppendChild(xElement);
                xElement = xmlDoc.CreateElement("rtype");
                // The enum name is stored so that Deserialize can turn it back into the value with
                // Enum.Parse.
                xElement.InnerText = this.Type.ToString();
                xCRisk.AppendChild(xElement);
                xElement = xmlDoc.CreateElement("rdescription");
                xElement.InnerText = this.Description;
                xCRisk.AppendChild(xElement);
                nprogramListAdln = xmlDoc.CreateElement("mjps");
                foreach (MajorProgramRiskAssociation programRisk in this.MajorProgramRiskAssociationList)
                {
                    nProgramAddln = xmlDoc.CreateElement("mjp");
                    xElement = xmlDoc.CreateElement("mjpid");
                    xElement.InnerText = programRisk.Key;
                    nProgramAddln.AppendChild(xElement);
                    xElement = xmlDoc.CreateElement("mjpname");
                    xElement.InnerText = programRisk.Name;
                    nProgramAddln.AppendChild(xElement);
                    // An rddown element is written even when there is no drilldown, so every
                    // program entry keeps the same shape. Deserialize then finds no drilldown
                    // inside it.
                    xElement = xmlDoc.CreateElement("rddown");
                    if (programRisk.WorkpaperDrillDown != null)
                    {
                        nRiskAddln = programRisk.WorkpaperDrillDown.Serialize(xmlDoc);
                        xElement.AppendChild(nRiskAddln);
                    }
                    nProgramAddln.AppendChild(xElement);
                    nCompReqListAdln = xmlDoc.CreateElement("compreqs");
                    // Each compliance requirement becomes a compreq holding its own rddown and,
                    // when present, its program-step node.
                    foreach (AuditAreaReleventAssertion compReq in programRisk.ComplianceRequirementList)
                    {
                        nCompReqestSet = xmlDoc.CreateElement("compreq");
                        xElement = xmlDoc.CreateElement("rddown");
                        if (compReq.WorkpaperDrillDown != null)
                        {
                            nRiskAddln = compReq.WorkpaperDrillDown.Serialize(xmlDoc);
                            xElement.AppendChild(nRiskAddln);
                        }
                        nCompReqestSet.AppendChild(xElement);
                        if (compReq.CollectedProgramSteps != null)
                        {
                            // CollectedProgramSteps.Serialize takes the document by ref, and the
                            // node it returns is appended to this compreq.
                            nRiskAddln = compReq.CollectedProgramSteps.Serialize(ref xmlDoc);
                            nCompReqestSet.AppendChild(nRiskAddln);
                        }
                        nCompReqListAdln.AppendChild(nCompReqestSet);
                    }
                    nProgramAddln.AppendChild(nCompReqListAdln);
                    nprogramListAdln.AppendChild(nProgramAddln);
                }
                xCRisk.AppendChild(nprogramListAdln);
                // The element is returned unattached, so the caller must append it. Any failure
                // returns null after tracing.
                return xCRisk;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
        /// <summary>
        /// De serialize.
        /// </summary>
        /// <param name="xmlNode"></param>
        public override void Deserialize(XmlNode xmlNode)
        {
            try
            {
                XmlNodeList xProgramList = null;
                XmlNodeList xCList = null;
                MajorProgramRiskAssociation programRiskData = null;
                AuditAreaReleventAssertion programContentData = null;
                // The five child elements are required. A missing one throws, is traced and stops
                // reading, which leaves the fields set so far and adds no programs.
                this.Name = xmlNode.SelectSingleNode("rname").InnerText;
                this.Id = xmlNode.SelectSingleNode("rid").InnerText;
                this.PlannedResponse = xmlNode.SelectSingleNode("plannedresponse").InnerText;
                this.Type = (RiskType)Enum.Parse(typeof(RiskType), xmlNode.SelectSingleNode("rtype").InnerText);
                this.Description = xmlNode.SelectSingleNode("rdescription").InnerText;
                //Title id is optional to understand for backward compatibility.
                this.TitleID = (xmlNode.Attributes["titleid"] != null) ? xmlNode.Attributes["titleid"].InnerText : string.Empty;
                xProgramList = xmlNode.SelectNodes("mjps/mjp");
                // Programs are added to whatever the list already holds; the list is not cleared
                // first.
                if (xProgramList != null && xProgramList.Count > 0)
                {
                    for (int PrgRiskCount = 0; PrgRiskCount < xProgramList.Count; PrgRiskCount++)
                    {
                        programRiskData = new MajorProgramRiskAssociation();
                        programRiskData.Key = xProgramList[PrgRiskCount].SelectSingleNode("mjpid").InnerText;
                        programRiskData.Name = xProgramList[PrgRiskCount].SelectSingleNode("mjpname").InnerText;
                        // If deserializing a drilldown or a step list throws, the catch ends all
                        // reading, and the association being built is not added.
                        programRiskData.WorkpaperDrillDown.Deserialize(xProgramList[PrgRiskCount].SelectSingleNode("rddown/drilldown"));
                        xCList = xProgramList[PrgRiskCount].SelectNodes("compreqs/compreq");
                        if (xCList != null && xCList.Count > 0)
                        {
                            for (int PrgReqCount = 0; PrgReqCount < xCList.Count; PrgReqCount++)
                            {
                                programContentData = new AuditAreaReleventAssertion();
                                programContentData.WorkpaperDrillDown.Deserialize(xCList[PrgReqCount].SelectSingleNode("rddown/drilldown"));
                                // The step links are expected in a pslinks element directly under
                                // compreq.
                                programContentData.CollectedProgramSteps.DeSerialize(xCList[PrgReqCount].SelectSingleNode("pslinks"));
                                programRiskData.ComplianceRequirementList.Add(programContentData);
                            }

                        }
                        // An association is added only after all of its compliance requirements
                        // have been read.
                        this.MajorProgramRiskAssociationList.Add(programRiskData);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Dispose this object.
        /// </summary>
        public new void Dispose()
        {
            try
            {
                // Because the class lists IDisposable again, IDisposable calls reach this method,
                // while a call through a CollectedRiskDetail reference runs only the base Dispose.
                base.Dispose();
                if (this.MajorProgramRiskAssociationList != null) this.MajorProgramRiskAssociationList.Dispose();
                this.MajorProgramRiskAssociationList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
