/*
 * Keeps the risks collected for a title and builds their drill-down links into workpapers. AddRisk
 * turns a RiskDetail into a CollectedRiskDetail whose drill-down points at the risk row of a
 * workpaper found through the binder data store. AddWorkPaperDetail then attaches one
 * WorkpaperDetail per linked workpaper, with a ProgramStepDetail for each program-step link.
 * ContainsRisk and AppendProgramStepLink let a caller find an existing entry by its
 * name-plus-description text or source risk ID and add links to it instead of adding a duplicate.
 * Serialize and Deserialize move the list through a "collist" XML document.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class CollectedRiskDetailList : List<CollectedRiskDetail>, ICollectedRiskDetailList, IDisposable
    {
        /// <summary>
        /// Linear search by Id with IsStringEqual; returns the first match, or null when none
        /// matches or the list is empty.
        /// </summary>
        public CollectedRiskDetail this[string riskKey]
        {
            get
            {
                foreach(CollectedRiskDetail risk in this)
                {
                    if(risk.Id.IsStringEqual(riskKey))
                    {
                        return risk;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Add Risk
        /// </summary>
        public void AddRisk(string titleID,
            string majorContainerListKey,
            RiskDetail riskDetail, IBinderDataStore binderDataStore, string strContainerKey)
        {
            try
            {
                string strWpInstanceID = string.Empty;

                // A null risk adds nothing and raises no error.
                if (riskDetail != null)
                {
                    CollectedRiskDetail needFillCollectiRiskDetail = new CollectedRiskDetail();
                    WorkpaperDataStore wpDataStore = null;

                    needFillCollectiRiskDetail.TitleID = titleID;
                    needFillCollectiRiskDetail.RiskDetail = riskDetail;
                    needFillCollectiRiskDetail.Name = riskDetail.Name;
                    needFillCollectiRiskDetail.Description = riskDetail.Description;
                    needFillCollectiRiskDetail.Type = riskDetail.RiskLevelType;

                    // Id comes from the risk itself for financial-level risks and from the first
                    // relevant assertion for audit-area risks; any other case, including an
                    // audit-area risk with no assertions, keeps the empty Id set by the
                    // constructor, and the drill-down RowId below copies that value.
                    if (riskDetail.RiskLevelType == RiskType.FinancialLevel)
                    {
                        needFillCollectiRiskDetail.Id = riskDetail.Id;
                    }
                    else if (riskDetail.RiskLevelType == RiskType.AuditAreaLevel && riskDetail.AuditAreaReleventAssertionList.Count > 0)
                    {
                        needFillCollectiRiskDetail.Id = riskDetail.AuditAreaReleventAssertionList[0].AssociatedRiskId;
                    }

                    needFillCollectiRiskDetail.PlannedResponse = riskDetail.PlannedResponse;
                    needFillCollectiRiskDetail.DrillDownDetail = new DrillDownInfo();
                    needFillCollectiRiskDetail.DrillDownDetail.TargetType = DrillDownTargetType.DrillToRow;
                    needFillCollectiRiskDetail.DrillDownDetail.RowId = needFillCollectiRiskDetail.Id;

                    if (binderDataStore != null)
                    {
                        // The workpaper that holds risks for this title and major container list
                        // is looked up by instance ID; when no store is found, the drill-down
                        // keeps only its row target and gets no workpaper or table.
                        strWpInstanceID = binderDataStore.GetWorkPaperInstanceID(titleID, majorContainerListKey, binderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(titleID));
                        wpDataStore = binderDataStore.WorkpaperDataStores[strWpInstanceID];
                    }

                    if (wpDataStore != null)
                    {
                        needFillCollectiRiskDetail.DrillDownDetail.WorkpaperInstanceId = wpDataStore.InstanceID.ToString();
                        needFillCollectiRiskDetail.DrillDownDetail.WorkpaperName = wpDataStore.WorkpaperName;
                        // Audit-area risks point to the FinancialLevelRisk table, and every other
                        // level, financial-level included, points to MajorProgramLevelRisk.
                        needFillCollectiRiskDetail.DrillDownDetail.TableType = riskDetail.RiskLevelType == RiskType.AuditAreaLevel ? TemplateTableType.FinancialLevelRisk : TemplateTableType.MajorProgramLevelRisk;
                        needFillCollectiRiskDetail.DrillDownDetail.TableId = binderDataStore.GetWorkpaperTableElementID(wpDataStore, riskDetail.RiskLevelType == RiskType.AuditAreaLevel ? TemplateTableType.FinancialLevelRisk : TemplateTableType.MajorProgramLevelRisk);
                    }

                    // Workpaper details are attached before the entry is added to the list; an
                    // exception inside AddWorkPaperDetail is caught there, so the entry is still
                    // added, with whatever links were built before the failure.
                    AddWorkPaperDetail(riskDetail, binderDataStore, needFillCollectiRiskDetail, strContainerKey);

                    Add(needFillCollectiRiskDetail);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Groups a risk's program-step links by workpaper: each link's workpaper instance ID
        /// selects an existing WorkpaperDetail in the collected risk or creates one, and the link
        /// becomes a ProgramStepDetail under it. For example, three links spread over two
        /// workpapers give two WorkpaperDetail entries, one holding two steps and the other one
        /// step.
        /// </summary>
        private void AddWorkPaperDetail(RiskDetail riskDetail, IBinderDataStore binderDataStore, CollectedRiskDetail collectedRisk, string strContainerKey)
        {
            try
            {
                WorkpaperDataStore wpDataStore = null;
                foreach (ProgarmStepLinkItems psLinkItems in riskDetail.ProgarmStepLink)
                {
                    // For audit-area risks only links from the given container are used; for other
                    // risk levels every link is taken.
                    if (riskDetail.RiskLevelType == RiskType.AuditAreaLevel && !psLinkItems.ContainerKey.IsStringEqual(strContainerKey))
                    {
                        continue;
                    }
                    WorkpaperDetail workpaperDetail = collectedRisk.WorkpaperDetailList[psLinkItems.WorkPaperInstanceID];
                    // binderDataStore is used without a null check, so a null store throws on the
                    // first link; the exception is logged and the loop ends.
                    wpDataStore = binderDataStore.WorkpaperDataStores[psLinkItems.WorkPaperInstanceID];

                    if (workpaperDetail == null)
                    {
                        workpaperDetail = new WorkpaperDetail(psLinkItems.WorkPaperName, psLinkItems.WorkPaperInstanceID);
                        // When the workpaper store is not found, the new WorkpaperDetail keeps
                        // only the name and ID from the link and gets no table or row target.
                        if (wpDataStore != null)
                        {
                            workpaperDetail.DrillDownDetail.WorkpaperInstanceId = wpDataStore.InstanceID.ToString();
                            workpaperDetail.DrillDownDetail.WorkpaperName = wpDataStore.WorkpaperName;
                            workpaperDetail.DrillDownDetail.TableType = riskDetail.RiskLevelType == RiskType.AuditAreaLevel ? TemplateTableType.FinancialLevelProgramStepRisk : TemplateTableType.MajorProgramLevelProgramStepRisk;
                            workpaperDetail.DrillDownDetail.TableId = binderDataStore.GetWorkpaperTableElementID(wpDataStore, riskDetail.RiskLevelType == RiskType.AuditAreaLevel ? TemplateTableType.FinancialLevelProgramStepRisk : TemplateTableType.MajorProgramLevelProgramStepRisk);
                            workpaperDetail.DrillDownDetail.RowId = collectedRisk.Id;
                            workpaperDetail.DrillDownDetail.TargetType = DrillDownTargetType.DrillToRow;
                        }

                        collectedRisk.WorkpaperDetailList.Add(workpaperDetail);
                    }

                    ProgramStepDetail programStepDetail = new ProgramStepDetail(psLinkItems.Name, psLinkItems.Id);
                    // The step's workpaper identity falls back to the link's own instance ID and
                    // name when the store lookup returned null.
                    if (wpDataStore != null)
                    {
                        programStepDetail.DrillDownDetail.WorkpaperInstanceId = wpDataStore.InstanceID.ToString();
                        programStepDetail.DrillDownDetail.WorkpaperName = wpDataStore.WorkpaperName;
                    }
                    else
                    {
                        programStepDetail.DrillDownDetail.WorkpaperInstanceId = psLinkItems.WorkPaperInstanceID;
                        programStepDetail.DrillDownDetail.WorkpaperName = psLinkItems.WorkPaperName;
                    }

                    programStepDetail.DrillDownDetail.RowId = psLinkItems.Id;
                    programStepDetail.DrillDownDetail.TableType = TemplateTableType.ProgramStep;
                    programStepDetail.DrillDownDetail.TargetType = DrillDownTargetType.DrillToRow;
                    programStepDetail.DrillDownDetail.TableId = binderDataStore.GetWorkpaperTableElementID(wpDataStore, TemplateTableType.ProgramStep);

                    // The step is added whether the WorkpaperDetail was just created or already
                    // existed, so several links to one workpaper accumulate under it.
                    workpaperDetail.ProgramStepDetailList.Add(programStepDetail);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Contains Risk
        /// @return - bool return true if found otherwise return false
        /// @param - strText 
        /// </summary>
        public bool ContainsRisk(string strText)
        {
            try
            {
                foreach (CollectedRiskDetail riskDetail in this)
                {
                    // Matches on Name and Description joined with no separator, with null or empty
                    // parts counted as empty: Name "Cash" with Description "Overstated" matches
                    // "CashOverstated", and so does Name "CashOverstated" with no description.
                    if (((string.IsNullOrEmpty(riskDetail.Name) ? string.Empty : riskDetail.Name) + (string.IsNullOrEmpty(riskDetail.Description) ? string.Empty : riskDetail.Description)).IsStringEqual(strText))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public bool ContainsRisk(RiskDetail riskDetail)
        {
            try
            {
                foreach (CollectedRiskDetail collectedRiskDetail in this)
                {
                    // Compares the source RiskDetail IDs; an entry whose RiskDetail is null, as
                    // for entries rebuilt by Deserialize, throws here, and the catch makes the
                    // method return false without checking later entries.
                    if (collectedRiskDetail.RiskDetail.Id.IsStringEqual(riskDetail.Id))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Append Programe Step Link
        /// @param - strText - Name/Description of the risk
        /// @param - riskDetail - Risk Detail Object
        /// @param - binderDataStore - Binder Data Store
        /// @param - containerKey - Container Key
        /// </summary>
        public void AppendProgramStepLink(string strText, RiskDetail riskDetail, IBinderDataStore binderDataStore, string containerKey)
        {
            try
            {
                foreach (CollectedRiskDetail riskDetails in this)
                {
                    // Same joined name-and-description match as ContainsRisk, but every matching
                    // entry, not only the first, receives the links of riskDetail.
                    if (((string.IsNullOrEmpty(riskDetails.Name) ? string.Empty : riskDetails.Name) + (string.IsNullOrEmpty(riskDetails.Description) ? string.Empty : riskDetails.Description)).IsStringEqual(strText))
                    {
                        AddWorkPaperDetail(riskDetail, binderDataStore, riskDetails, containerKey);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #region Serialize/Deserialize

        /// <summary>
        /// Serialize to XML
        /// </summary>
        /// <returns>string</returns>
        public string Serialize()
        {
            // The document is created outside the try so its InnerXml can still be returned after
            // a failure; because the root is appended only after the loop, a failure returns an
            // empty string.
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                XmlNode childNode = null;
                // Each entry's crisk element goes under one collist root, which is the path
                // Deserialize selects with "collist/crisk".
                XmlNode rootNode = xmlDocument.CreateElement("collist");
                foreach (CollectedRiskDetail risk in this)
                {
                    childNode = risk.Serialize(xmlDocument);
                    rootNode.AppendChild(childNode);
                }
                xmlDocument.AppendChild(rootNode);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="strXML">string strXML</param>
        public void Deserialize(string strXML)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlNodeList riskNodeList = null;
                CollectedRiskDetail collectedRiskDetail = null;
                RiskType strRiskType = RiskType.None;
                // Null or empty input leaves the list unchanged; parsed entries are appended to
                // what the list already holds rather than replacing it.
                if (strXML != null && strXML != string.Empty)
                {
                    xmlDocument.LoadXml(strXML);
                    riskNodeList = xmlDocument.SelectNodes("collist/crisk");

                    if (riskNodeList != null && riskNodeList.Count > 0)
                    {
                        foreach (XmlElement element in riskNodeList)
                        {
                            if (element != null)
                            {
                                if (!string.IsNullOrEmpty(element.SelectSingleNode("rtype").InnerText))
                                {
                                    // This parse is case-sensitive, unlike the one in
                                    // CollectedRiskDetail.Deserialize; an unrecognized name
                                    // throws, and the catch keeps the entries already added while
                                    // the remaining elements are not read.
                                    strRiskType = (RiskType)Enum.Parse(typeof(RiskType), element.SelectSingleNode("rtype").InnerText);
                                }

                                // Financial and audit-area risks load as CollectedRiskDetail,
                                // while major-program and compliance-requirement risks load as
                                // CollectedMajorProgramComReqRisk.
                                if (strRiskType == RiskType.FinancialLevel || strRiskType == RiskType.AuditAreaLevel)
                                {
                                    collectedRiskDetail = new CollectedRiskDetail();
                                    collectedRiskDetail.Deserialize(element);
                                }
                                else if (strRiskType == RiskType.MajorProgramLevel || strRiskType == RiskType.ComplianceRequirementLevel)
                                {
                                    collectedRiskDetail = new CollectedMajorProgramComReqRisk();
                                    collectedRiskDetail.Deserialize(element);
                                }

                                if (collectedRiskDetail != null)
                                {
                                    Add(collectedRiskDetail);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        public void Dispose()
        {
            try
            {
                // Each entry's Dispose runs before the list is emptied.
                foreach (CollectedRiskDetail collectedRisk in this)
                {
                    collectedRisk.Dispose();
                }

                Clear();
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Forwards with the primary major container list key, the same value Container.SaveKey
        /// treats as primary.
        /// </summary>
        [Obsolete]
        public void AddRisk(string titleID, RiskDetail riskDetail, IBinderDataStore binderDataStore, string strContainerKey)
        {
            AddRisk(titleID, "PRIMARYMAJORCONTAINERLIST", riskDetail, binderDataStore, strContainerKey);
        }
    }
}
