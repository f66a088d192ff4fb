/*
 * Holds the data for one risk entry and converts it between object form and an XML riskdetail
 * element. Serialize(ref XmlDocument) builds the element inside a caller-supplied document, so a
 * list owner can place many risks under one root; the string overload wraps it in a fresh
 * document. Deserialize(XmlNode) reads the same element names back, and the string overload either
 * delegates to it or reads only a few summary fields. Nested parts such as assertions, program
 * step links, workpaper info and flow data serialize themselves and are embedded as children or as
 * text. Both constructors create empty lists and sub-objects, so later calls can add to them
 * without null checks.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Defines the Risk library data
    /// </summary>
    [Serializable]
    public partial class RiskDetail : IRiskDetails, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RiskDetail(string riskId)
        {
            // RiskLevelType starts at None and most strings start empty, but Description, Comment
            // and PlannedResponse are not set here and stay null until assigned or deserialized.
            this.RiskLevelType = RiskType.None;
            this.MitigateRisk = string.Empty;
            this.Types = new List<string>();
            this.AuditAreaReleventAssertionList = new List<AuditAreaReleventAssertion>();
            // The given id is stored as is; the parameterless constructor below leaves Id null.
            this.Id = riskId;
            this.ProgarmStepLink = new ProgarmStepLinkList();
            this.Name = string.Empty;
            this.IR = string.Empty;
            this.CR = string.Empty;
            this.RMM = string.Empty;
            this.FlowDataInformation = new DataFlowInformationList();
            this.WorkpaperIdentifedID = string.Empty;
            this.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
            this.RiskRows = new List<IObject>();
            this.CashReceipts = false;
            this.CashDisbursements = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RiskDetail()
        {
            this.RiskLevelType = RiskType.None;
            this.MitigateRisk = string.Empty;
            this.Types = new List<string>();
            this.AuditAreaReleventAssertionList = new List<AuditAreaReleventAssertion>();
            this.ProgarmStepLink = new ProgarmStepLinkList();
            this.Name = string.Empty;
            this.IR = string.Empty;
            this.CR = string.Empty;
            this.RMM = string.Empty;
            this.FlowDataInformation = new DataFlowInformationList();
            this.WorkpaperIdentifedID = string.Empty;
            this.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
            this.RiskRows = new List<IObject>();
            this.CashReceipts = false;
            this.CashDisbursements = false;
        }

        #region Public Members
        /// <summary>
        /// Gets or sets the Risk Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the Risk Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the Risk Level
        /// </summary>
        public RiskType RiskLevelType { get; set; }

        /// <summary>
        /// Gets or sets the Types
        /// </summary>
        public List<string> Types { get; set; }

        /// <summary>
        /// Gets or Sets the Mitigate Risk
        /// </summary>
        public string MitigateRisk { get; set; }

        /// <summary>
        /// Gets or Sets the Flow Data Information
        /// </summary>
        public DataFlowInformationList FlowDataInformation { get; set; }

        /// <summary>
        ///  Gets or Sets the related assertion
        /// </summary>
        public List<AuditAreaReleventAssertion> AuditAreaReleventAssertionList { get; set; }

        /// <summary>
        /// Gets or Sets the Combine
        /// </summary>
        public bool Combine { get; set; }

        /// <summary>
        /// Gets or Sets the Substantive Analytical
        /// </summary>
        public bool SubstantiveAnalytical { get; set; }

        /// <summary>
        /// Gets or Sets the Substantive In depth
        /// </summary>
        public bool SubstantiveInDepth { get; set; }

        /// <summary>
        /// Gets or Sets the Planned response
        /// </summary>
        public string PlannedResponse { get; set; }

        /// <summary>
        /// Gets or Sets the Workpaper Id
        /// </summary>
        public string WorkpaperIdentifedID { get; set; }

        /// <summary>
        /// Gets or Sets the Cash Receipts
        /// </summary>
        public bool CashReceipts { get; set; }

        /// <summary>
        /// Gets or Sets the Cash Disbursements
        /// </summary>
        public bool CashDisbursements { get; set; }

        /// <summary>
        /// Gets or Sets the Workpaper Info For Risk Identified
        /// </summary>
        public WorkpaperIdentifiedInRisk WorkpaperInfoForRiskIdentified { get; set; }

        /// <summary>
        /// Gets or Sets the IR
        /// </summary>
        public string IR { get; set; }

        /// <summary>
        /// Gets or Sets the CR
        /// </summary>
        public string CR { get; set; }

        /// <summary>
        /// Gets or Sets the RMM
        /// </summary>
        public string RMM { get; set; }

        /// <summary>
        /// Gets or Sets the Program Step Link List
        /// </summary>
        public ProgarmStepLinkList ProgarmStepLink { get; set; }

        /// <summary>
        /// Gets the Risk Rows
        /// </summary>
        public List<IObject> RiskRows { get; set; }
        #endregion

        #region public members
        /// <summary>
        /// Serialize the RiskDetail into xml string
        /// </summary>
        /// <returns>Serialized library node into string</returns>
        public virtual XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlElement node = null;
                XmlElement child = null;

                // Nodes created by one XmlDocument cannot be appended to another, so xmlDocument
                // must be the document the returned element will join. The caller attaches the
                // result; this method does not add it to the document.
                XmlElement riskNode = xmlDocument.CreateElement("riskdetail");

                // Id
                node = xmlDocument.CreateElement("id");
                node.InnerText = Id;
                riskNode.AppendChild(node);

                // Name
                node = xmlDocument.CreateElement("name");
                node.InnerText = Name;
                riskNode.AppendChild(node);

                // Description
                node = xmlDocument.CreateElement("desc");
                node.InnerText = Description;
                riskNode.AppendChild(node);

                // Comment
                node = xmlDocument.CreateElement("comment");
                node.InnerText = Comment;
                riskNode.AppendChild(node);

                // Risk Level
                node = xmlDocument.CreateElement("risktype");
                // The enum is written by name, for example None, and Deserialize parses it back
                // case-insensitively.
                node.InnerText = RiskLevelType.ToString();
                riskNode.AppendChild(node);

                // The types element is always written, even when the list is null or empty,
                // because Deserialize selects it unconditionally and would throw without it.
                node = xmlDocument.CreateElement("types");
                if ((this.Types != null) && (this.Types.Count > 0))
                {
                    foreach (string type in this.Types)
                    {
                        child = xmlDocument.CreateElement("type");
                        child.InnerText = type;
                        node.AppendChild(child);
                    }

                    
                }

                 riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("mitigaterisk");
                node.InnerText = MitigateRisk;
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("combine");
                // bool.ToString writes True or False, which is the form Convert.ToBoolean accepts
                // when reading back.
                node.InnerText = this.Combine.ToString();
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("subanalytical");
                node.InnerText = this.SubstantiveAnalytical.ToString();
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("subindepth");
                node.InnerText = this.SubstantiveInDepth.ToString();
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("plannedresponse");
                node.InnerText = this.PlannedResponse;
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("workpaperidentifed");
                node.InnerText = this.WorkpaperIdentifedID;
                riskNode.AppendChild(node);


                node = xmlDocument.CreateElement("workpaperidentifedinrisk");
                // WorkpaperInfoForRiskIdentified serializes itself into the same document and is
                // wrapped in workpaperidentifedinrisk; Deserialize reads it back as that wrapper's
                // first child. If the object is null, this line throws and the catch rethrows.
                node.AppendChild(this.WorkpaperInfoForRiskIdentified.Serialize(ref xmlDocument));
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("ir");
                node.InnerText = this.IR;
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("cr");
                node.InnerText = this.CR;
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("rmm");
                node.InnerText = this.RMM;
                riskNode.AppendChild(node);


                // cshrcpt and cshdrb are the only elements Deserialize treats as optional, so
                // input lacking them still loads, with both flags kept at false.
                node = xmlDocument.CreateElement("cshrcpt");
                node.InnerText = this.CashReceipts.ToString();
                riskNode.AppendChild(node);

                node = xmlDocument.CreateElement("cshdrb");
                node.InnerText = this.CashDisbursements.ToString();
                riskNode.AppendChild(node);

                // The auditrelassertions and programStepLink wrappers are always emitted, even
                // when empty. Each item appends its own element, and Deserialize looks for items
                // named auditrelassertion and pslink.
                node = xmlDocument.CreateElement("auditrelassertions");

                if ((this.AuditAreaReleventAssertionList != null) && (this.AuditAreaReleventAssertionList.Count > 0))
                {
                    foreach (AuditAreaReleventAssertion auditRelAssertion in this.AuditAreaReleventAssertionList)
                    {
                        node.AppendChild(auditRelAssertion.Serialize(ref xmlDocument ));
                    }

                   
                }

               riskNode.AppendChild(node);

               node = xmlDocument.CreateElement("programStepLink");

               if ((this.ProgarmStepLink != null) && (this.ProgarmStepLink.Count > 0))
               {
                   foreach (ProgarmStepLinkItems audNodeIndex in this.ProgarmStepLink)
                   {
                       node.AppendChild(audNodeIndex.Serialize(ref xmlDocument ));
                   }

                   
               }

               riskNode.AppendChild(node);

               // The flow data is stored as escaped text rather than as child elements.
               // Deserialize reads it back through InnerText and passes that string to
               // DeSerialize.
               node = xmlDocument.CreateElement("srcdata");
               if (this.FlowDataInformation != null)
               {
                   node.InnerText = this.FlowDataInformation.Serialize();
               }

               riskNode.AppendChild(node);
                
                return riskNode;
            }

            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                // Failures are rethrown after tracing, so the caller gets an exception instead of
                // a partly built element.
                throw;
            }
        }

        /// <summary>
        /// Deserialize Risk
        /// </summary>
        /// <param name="xmlNode">risk node</param>
        public virtual void Deserialize(XmlNode xmlNode)
        {
            try
            {
                // Required elements are read with SelectSingleNode and dereferenced directly. If
                // any is missing, a NullReferenceException ends the method and the catch only
                // traces it. Fields read before that point keep their new values, and later ones
                // are left untouched.
                if (xmlNode == null)
                {
                    return;
                }

                AuditAreaReleventAssertion auditRelAssertion = null;
                ProgarmStepLinkItems progarmStepLinkItem = null;
                XmlNodeList nodeList = null;

                // Id
                this.Id = xmlNode.SelectSingleNode("id").InnerText;

                // Name
                this.Name = xmlNode.SelectSingleNode("name").InnerText;

                // Desc
                this.Description = xmlNode.SelectSingleNode("desc").InnerText;

                // Comment
                this.Comment = xmlNode.SelectSingleNode("comment").InnerText;

                // RiskLevel
                this.RiskLevelType = (RiskType)Enum.Parse(typeof(RiskType),
                         xmlNode.SelectSingleNode("risktype").InnerText, true);

                // Items are appended to the existing lists rather than replacing them.
                // Deserializing into an object that already holds types, assertions or step links
                // keeps the old entries alongside the new ones.
                nodeList = xmlNode.SelectSingleNode("types").SelectNodes("type");
                if ((nodeList != null) && (nodeList.Count > 0))
                {
                    foreach (XmlNode node in nodeList)
                    {
                        this.Types.Add(node.InnerText);
                    }
                }

                // Mitigate Risk
                this.MitigateRisk = xmlNode.SelectSingleNode("mitigaterisk").InnerText;

                // A value that is not a true or false string makes Convert.ToBoolean throw, which
                // ends the method through the catch.
                this.Combine = Convert.ToBoolean(xmlNode.SelectSingleNode("combine").InnerText.Trim());
                this.SubstantiveAnalytical = Convert.ToBoolean(xmlNode.SelectSingleNode("subanalytical").InnerText.Trim());
                this.SubstantiveInDepth = Convert.ToBoolean(xmlNode.SelectSingleNode("subindepth").InnerText.Trim());

                this.PlannedResponse = xmlNode.SelectSingleNode("plannedresponse").InnerText.ToString();

                this.WorkpaperIdentifedID = xmlNode.SelectSingleNode("workpaperidentifed").InnerText;
                // The wrapper's first child is the element written by
                // WorkpaperIdentifiedInRisk.Serialize. The existing object is updated in place, so
                // it must not be null, as it is after Dispose.
                this.WorkpaperInfoForRiskIdentified.Deserialize(
               xmlNode.SelectSingleNode("workpaperidentifedinrisk").FirstChild as XmlElement);
                
                this.IR = xmlNode.SelectSingleNode("ir").InnerText;
                this.CR = xmlNode.SelectSingleNode("cr").InnerText;
                this.RMM = xmlNode.SelectSingleNode("rmm").InnerText;

                // AuditareRelatedAssertion
                nodeList = xmlNode.SelectSingleNode("auditrelassertions").SelectNodes("auditrelassertion");

                if ((nodeList != null) && (nodeList.Count > 0))
                {
                    foreach (XmlNode node in nodeList)
                    {
                        auditRelAssertion = new AuditAreaReleventAssertion();
                        auditRelAssertion.Deserialize(node);
                        this.AuditAreaReleventAssertionList.Add(auditRelAssertion);
                    }
                }

                // Program Step Links
                nodeList = xmlNode.SelectSingleNode("programStepLink").SelectNodes("pslink");

                if ((nodeList != null) && (nodeList.Count > 0))
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // Each pslink node becomes a new item, is read through DeSerialize as an
                        // XmlElement, and is appended to ProgarmStepLink.
                        progarmStepLinkItem = new ProgarmStepLinkItems();
                        progarmStepLinkItem.DeSerialize(node as XmlElement);
                        this.ProgarmStepLink.Add(progarmStepLinkItem);
                    }
                }
                
                // FlowDataInfo
                if (this.FlowDataInformation == null)
                {
                    this.FlowDataInformation = new DataFlowInformationList();
                }

                // The list is recreated just above when null, so DeSerialize always has an
                // instance to fill. The srcdata text is the string that Serialize stored.
                this.FlowDataInformation.DeSerialize(xmlNode.SelectSingleNode("srcdata").InnerText);

                // When the element is absent, the current flag value is kept (false from the
                // constructor); GetBoolSafely also receives false as its fallback.
                if (xmlNode.SelectSingleNode("cshrcpt") != null)
                {
                    this.CashReceipts = CommonFunctions.GetBoolSafely(xmlNode.SelectSingleNode("cshrcpt").InnerText, false);
                }

                if (xmlNode.SelectSingleNode("cshdrb") != null)
                {
                    this.CashDisbursements = CommonFunctions.GetBoolSafely(xmlNode.SelectSingleNode("cshdrb").InnerText, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Serializes the riskdetail into string
        /// </summary>
        /// <returns>xml string</returns>
        public virtual string Serialize()
        {
            try
            {
                // Makes the riskdetail element the root of a fresh document and returns only that
                // element's markup, with no XML declaration. Errors are traced and rethrown.
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.AppendChild(this.Serialize(ref xmlDocument));

                return xmlDocument.DocumentElement.OuterXml;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Deserialize string into Object
        /// </summary>
        /// <param name="xmlNodeString">Serialized string</param>
        /// <param name="complete">Determines to deerialize full data</param>
        public virtual void Deserialize(string xmlNodeString, bool complete)
        {
            try
            {
                // Null or empty input returns without changing the object.
                if ((xmlNodeString == null) || (xmlNodeString == string.Empty))
                    return;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlNodeString);
                XmlNode xmlNode = xmlDoc.DocumentElement;

                // complete selects the full read through Deserialize(XmlNode). Otherwise only id,
                // name, description, planned response and risk level are set, and lists, flags and
                // nested objects stay as they are. Both paths expect the same riskdetail element
                // layout.
                if (complete == true)
                {
                    this.Deserialize(xmlNode);
                    return;
                }
                else
                {
                    // Id
                    this.Id = xmlNode.SelectSingleNode("id").InnerText;

                    // Name
                    this.Name = xmlNode.SelectSingleNode("name").InnerText;

                    // Desc
                    this.Description = xmlNode.SelectSingleNode("desc").InnerText;

                    this.PlannedResponse = xmlNode.SelectSingleNode("plannedresponse").InnerText;

                    // RiskLevel
                    this.RiskLevelType = (RiskType)Enum.Parse(typeof(RiskType),
                             xmlNode.SelectSingleNode("risktype").InnerText, true);
                }

                return;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Function to update Program Step
        /// </summary>
        /// <param name="wpDataStore">Workpaper Data Store</param>
        /// <param name="programStepObject">Program Step object</param>
        /// <param name="programStepData">Program Step data</param>
        /// <param name="bAddProgramStep"> Determines to add program set or not</param>
        public void UpdateProgramStep(  WorkpaperDataStore wpDataStore,
                                        IObject programStepObject,
                                        IProgramStepData programStepData,
                                        bool bAddProgramStep)
        {
            try 
            { 
                string stepHeading  = string.Empty;
                string stepID = string.Empty;

                // The heading comes from the step object's Name cell and the id from its key. A
                // null result from the cell lookup would throw here, and the catch traces it
                // before any link changes.
                stepHeading = programStepObject.SearchCellsBasedOnKey("Name").Value;
                stepID = programStepObject.Key; 

                // The list is recreated if null, for example after Dispose, so adding or removing
                // a step can still proceed.
                if (this.ProgarmStepLink == null)
                {
                    this.ProgarmStepLink = new ProgarmStepLinkList();
                }

                // true adds the step with its heading and id; false removes it by id alone. Both
                // calls receive the data store.
                if (bAddProgramStep == true)
                {
                    this.ProgarmStepLink.AddStep(wpDataStore, stepHeading, stepID);
                }
                else
                {
                    this.ProgarmStepLink.RemoveStep(wpDataStore, stepID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // Lists are cleared and nested objects disposed, then every reference is set to
                // null. WorkpaperInfoForRiskIdentified is only dropped, not disposed. A later
                // Deserialize on this instance throws once it reaches Types, and only traces that.
                if (this.Types != null)
                {
                    this.Types.Clear();
                }

                if (this.AuditAreaReleventAssertionList != null)
                {
                    this.AuditAreaReleventAssertionList.Clear();
                }

                if (this.FlowDataInformation != null)
                {
                    this.FlowDataInformation.Dispose(); 
                }

                this.FlowDataInformation = null;
                this.WorkpaperInfoForRiskIdentified = null;
                
               

                if (this.ProgarmStepLink != null)
                {
                    this.ProgarmStepLink.Dispose();
                }

                this.ProgarmStepLink = null;
                this.Types = null;
                this.AuditAreaReleventAssertionList = null;
                this.ProgarmStepLink = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the source data
        /// </summary>
        /// <returns>source data</returns>
        public FlowInfo GetSourceData()
        {
            try
            {
                // Only the first entry is consulted, which matches AddDataFlowInformation leaving
                // at most one entry. Returns null when the list is null or empty, or when the
                // first entry has no source data.
                if ((this.FlowDataInformation != null) && (this.FlowDataInformation.Count > 0))
                {
                    DataFlowInformation flowInformation = this.FlowDataInformation[0];
                    if ((flowInformation.SourceData != null))
                    {
                        return flowInformation.SourceData;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Adds flow data imformation 
        /// </summary>
        /// <param name="flowInformation">Risk Information</param>
        public void AddDataFlowInformation(DataFlowInformation flowInformation)                       
        {
            try
            {
                // A null argument leaves the current list untouched. Otherwise the list is created
                // or emptied first, so the call replaces any entries with this one; for example,
                // three entries become one.
                if (flowInformation != null)
                {
                    if (this.FlowDataInformation == null)
                    {
                        this.FlowDataInformation = new DataFlowInformationList();
                    }
                    else
                    {
                        this.FlowDataInformation.Clear();    
                    }

                    this.FlowDataInformation.Add(flowInformation);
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
