/*
 * Reads, creates and updates risk rows for the current title in the binder data store, moving
 * values between row cells and a RiskDetail. Financial-level risks live in one
 * "FinancialLevelRisks" collection and are keyed by row key. Assertion-level risks are copied into
 * the CachedAssertionRisk of each audit-area container, and a shared "RiskId" cell ties the copies
 * together. A lookup by name tries the financial collection first and falls back to the containers
 * only when nothing matched there. The assertion-level insert and edit trace exceptions and
 * return, while the other three methods trace and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Returns null when no row's cleaned "name" cell equals the cleaned name. With detail
        /// false, the assertion-level search stops at the first audit area holding a match. With
        /// detail true it scans every area, keeps the shared fields from the first match and adds
        /// one AuditAreaReleventAssertion and one row per matching area. Example: a risk named in
        /// areas A and B takes Name and IR from A's row and ends with two list entries and two
        /// RiskRows.
        /// </summary>
        protected virtual RiskDetail GetRiskDetailByName(string name, bool detail)
        {
            try
            {
                RiskDetail retVal = null;

                IObject risk = null;
                // If this collection is null or empty, the financial search is skipped and the
                // assertion-level search runs.
                var frColl = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");

                // Both the argument and each row's name pass through RemoveInvalidInputChar, so
                // the comparison is made on cleaned text on both sides.
                name = CommonFunctions.RemoveInvalidInputChar(name);
                if (frColl != null && frColl.ObjectList.Count > 0)
                {
                    // Only the first matching financial row is used; a later row with the same
                    // cleaned name is ignored.
                    risk = frColl.ObjectList.FirstOrDefault(pred => CommonFunctions.RemoveInvalidInputChar(pred.SearchCellsBasedOnKey("name").Value).IsStringEqual(name));
                    if (risk != null)
                    {
                        retVal = new RiskDetail();
                        retVal.RiskLevelType = RiskType.FinancialLevel;

                        // A financial risk's Id is the row key, which EditFinancialLevelRisk later
                        // uses to find this row again.
                        retVal.Id = risk.Key;
                        retVal.Description = risk.SearchCellsBasedOnKey("Description").Value;
                        retVal.Name = risk.SearchCellsBasedOnKey("Name").Value;
                        retVal.Types = CommonFunctions.ConvertStringToList(risk.SearchCellsBasedOnKey("Type").Value);
                        retVal.Comment = risk.SearchCellsBasedOnKey("Comment").Value;

                        // CheckForKBA202InRiskWorkpaperIdentified is called only for cells holding
                        // text. Both cells are read again afterwards, so whatever that call leaves
                        // in them is what gets copied.
                        if (!string.IsNullOrEmpty(risk.SearchCellsBasedOnKey("wpidentified").Value))
                        {
                            this.CheckForKBA202InRiskWorkpaperIdentified(risk.SearchCellsBasedOnKey("wpidentified"));
                        }
                        if (!string.IsNullOrEmpty(risk.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                        {
                            this.CheckForKBA202InRiskWorkpaperIdentified(risk.SearchCellsBasedOnKey("wpidentifiedinfo"));
                        }

                        retVal.WorkpaperIdentifedID = risk.SearchCellsBasedOnKey("wpidentified").Value;
                        retVal.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                        // The serialized workpaper info is deserialized into a fresh
                        // WorkpaperIdentifiedInRisk; the edit methods write it back with
                        // Serialize.
                        retVal.WorkpaperInfoForRiskIdentified.Deserialize(risk.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                        retVal.PlannedResponse = risk.SearchCellsBasedOnKey("PlannedAuditApproach").Value;
                        // Missing or unparsable flags fall back to false.
                        retVal.Combine = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("Combine").Value, false);
                        retVal.SubstantiveAnalytical = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("SubAnalytical").Value, false);
                        retVal.SubstantiveInDepth = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("SubInDepth").Value, false);
                        // Reading a risk also blanks the matched row's "sourcedata" cell.
                        risk.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;

                        retVal.RiskRows.Add(risk);
                    }
                }
                // The assertion-level search runs only when no financial risk matched, so a name
                // present at both levels resolves to the financial one.
                if (retVal == null)
                {
                    AuditAreaReleventAssertion aar = null;

                    ContainerList cntrList = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    var overallAuditAreas = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                    IObjectAuditProgramContainer container = null;
                    // Each overall audit area key is mapped to its program container; keys with no
                    // container of that type are skipped.
                    foreach (var item in overallAuditAreas.ObjectList)
                    {
                        container = cntrList.GetContainerByKey(this.TitleID, item.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            risk = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => CommonFunctions.RemoveInvalidInputChar(pred.SearchCellsBasedOnKey("name").Value).IsStringEqual(name));
                            if (risk != null)
                            {
                                // Only the first matching area fills the shared fields; later
                                // areas contribute only their assertion list entry and row.
                                if (retVal == null)
                                {
                                    retVal = new RiskDetail();
                                    retVal.RiskLevelType = RiskType.AssertionLevel;

                                    // Unlike the financial path, the Id comes from the "RiskId"
                                    // cell, the value shared by this risk's rows in every
                                    // container.
                                    retVal.Id = risk.SearchCellsBasedOnKey("RiskId").Value;
                                    retVal.Description = risk.SearchCellsBasedOnKey("Description").Value;
                                    retVal.Name = risk.SearchCellsBasedOnKey("Name").Value;
                                    retVal.Types = CommonFunctions.ConvertStringToList(risk.SearchCellsBasedOnKey("Type").Value);

                                    retVal.MitigateRisk = risk.SearchCellsBasedOnKey("Control").Value;
                                    retVal.Comment = risk.SearchCellsBasedOnKey("Comment").Value;

                                    if (!string.IsNullOrEmpty(risk.SearchCellsBasedOnKey("wpidentified").Value))
                                    {
                                        this.CheckForKBA202InRiskWorkpaperIdentified(risk.SearchCellsBasedOnKey("wpidentified"));
                                    }
                                    if (!string.IsNullOrEmpty(risk.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                                    {
                                        this.CheckForKBA202InRiskWorkpaperIdentified(risk.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                    }

                                    retVal.WorkpaperIdentifedID = risk.SearchCellsBasedOnKey("wpidentified").Value;
                                    retVal.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                                    retVal.WorkpaperInfoForRiskIdentified.Deserialize(risk.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                                    // IR, CR and RMM are copied only for assertion-level risks;
                                    // the financial path does not set them.
                                    retVal.IR = risk.SearchCellsBasedOnKey("ir").Value;
                                    retVal.CR = risk.SearchCellsBasedOnKey("cr").Value;
                                    retVal.RMM = risk.SearchCellsBasedOnKey("rmm").Value;
                                    retVal.Combine = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("Combine").Value, false);
                                    retVal.SubstantiveAnalytical = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("SubAnalytical").Value, false);
                                    retVal.SubstantiveInDepth = CommonFunctions.GetBoolSafely(risk.SearchCellsBasedOnKey("SubInDepth").Value, false);
                                }

                                risk.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
                                // Without detail, the loop over audit areas ends here. No
                                // AuditAreaReleventAssertion is built, and RiskRows stays empty
                                // for an assertion-level risk.
                                if (!detail)
                                {
                                    break;
                                }

                                aar = new AuditAreaReleventAssertion();
                                // This holds the risk id from the row's "RiskId" cell.
                                aar.AssociatedRiskId = risk.SearchCellsBasedOnKey("RiskId").Value;
                                // The audit area is described by the container's name, key and
                                // title.
                                aar.AuditArea.Name = container.AuditAreaName;
                                aar.AuditArea.Key = container.Key;
                                aar.AuditArea.Industry = container.TitleID;

                                // The "RelevantAssertion" cell is split into a list, and each
                                // trimmed name is marked true. Spaces around a name therefore do
                                // not produce a separate entry.
                                foreach (var assertion in CommonFunctions.ConvertStringToList(risk.SearchCellsBasedOnKey("RelevantAssertion").Value))
                                {
                                    aar.ReleventAssertions[assertion.Trim()] = true;
                                }

                                retVal.AuditAreaReleventAssertionList.Add(aar);
                                retVal.RiskRows.Add(risk);
                            }
                        }
                    }
                }

                return retVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds one new row per audit area in the RiskDetail's list, each carrying that area's
        /// assertion text; areas whose key has no container are skipped. A null argument does
        /// nothing. Any exception is traced and not rethrown, so the caller gets no signal that the
        /// insert stopped partway.
        /// </summary>
        protected virtual void InsertAssertionLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                if (riskDetail != null)
                {
                    IObjectAuditProgramContainer container = null;
                    ContainerList cntrList = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    IObject row = null;

                    foreach (var aarItem in riskDetail.AuditAreaReleventAssertionList)
                    {
                        container = cntrList.GetContainerByKey(this.TitleID, aarItem.AuditArea.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            row = this.CreateAssertionRiskRow(container.CachedAssertionRisk, riskDetail);
                            row.SearchCellsBasedOnKey("RelevantAssertion").Value = aarItem.GetReleventAssertionsText();
                            // BuildRule is called on each new row after its assertion text is set.
                            row.BuildRule();
                        }
                    }

                    // Called once after all areas are processed, whether or not any row was
                    // created.
                    this.UpdateSpecificRiskrefferedAssertion(riskDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Brings this risk's assertion-level rows in line with the RiskDetail's audit-area list,
        /// matching rows by their "RiskId" cell against riskDetail.Id. Example: rows exist in areas
        /// A and B and the list now holds B and C. B's row is updated in place, a row is created
        /// for C and A's row is removed. Exceptions are traced and swallowed.
        /// </summary>
        protected virtual void EditAssertionLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                if (riskDetail != null)
                {
                    IObject row = null;
                    IObjectAuditProgramContainer container = null;
                    ContainerList cntrList = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");

                    foreach (var aarItem in riskDetail.AuditAreaReleventAssertionList)
                    {
                        container = cntrList.GetContainerByKey(this.TitleID, aarItem.AuditArea.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            // Only the first row with this RiskId in the container is updated.
                            row = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(riskDetail.Id));
                            if (row != null)
                            {
                                row.SearchCellsBasedOnKey("Name").Value = riskDetail.Name;
                                row.SearchCellsBasedOnKey("Description").Value = riskDetail.Description;
                                row.SearchCellsBasedOnKey("Type").Value = CommonFunctions.ConvertListToString(riskDetail.Types);

                                row.SearchCellsBasedOnKey("RelevantAssertion").Value = aarItem.GetReleventAssertionsText();
                                row.SearchCellsBasedOnKey("Control").Value = riskDetail.MitigateRisk;

                                // The serialized workpaper info is stored, and the plain
                                // "wpidentified" cell is cleared, so only the serialized form
                                // remains.
                                row.SearchCellsBasedOnKey("wpidentifiedinfo").Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                                row.SearchCellsBasedOnKey("wpidentified").Value = string.Empty;

                                row.SearchCellsBasedOnKey("Comment").Value = riskDetail.Comment;
                                // Booleans are stored as their ToString text, which
                                // GetRiskDetailByName reads back with GetBoolSafely.
                                row.SearchCellsBasedOnKey("Combine").Value = riskDetail.Combine.ToString();
                                row.SearchCellsBasedOnKey("SubAnalytical").Value = riskDetail.SubstantiveAnalytical.ToString();
                                row.SearchCellsBasedOnKey("SubInDepth").Value = riskDetail.SubstantiveInDepth.ToString();

                                row.SearchCellsBasedOnKey("ir").Value = riskDetail.IR;
                                row.SearchCellsBasedOnKey("cr").Value = riskDetail.CR;
                                row.SearchCellsBasedOnKey("rmm").Value = riskDetail.RMM;

                                // The planned approach cell is computed by GetRiskInformation,
                                // unlike the financial edit, which copies PlannedResponse as
                                // given.
                                row.SearchCellsBasedOnKey("PlannedAuditApproach").Value = this.GetRiskInformation(riskDetail);

                                // The cash cells are written only when the row has them.
                                if (row.SearchCellsBasedOnKey("cshrcpt") != null)
                                {
                                    row.SearchCellsBasedOnKey("cshrcpt").Value = riskDetail.CashReceipts.ToString();
                                }

                                if (row.SearchCellsBasedOnKey("cshdrb") != null)
                                {
                                    row.SearchCellsBasedOnKey("cshdrb").Value = riskDetail.CashDisbursements.ToString();
                                }

                                // Updated rows are appended to RiskRows; rows created in the else
                                // branch are not.
                                riskDetail.RiskRows.Add(row);
                            }
                            else
                            {
                                // An area newly added to the list has no row yet, so one is
                                // created the same way InsertAssertionLevelRisk does it.
                                row = this.CreateAssertionRiskRow(container.CachedAssertionRisk, riskDetail);
                                row.SearchCellsBasedOnKey("RelevantAssertion").Value = aarItem.GetReleventAssertionsText();
                                row.BuildRule();
                            }
                        }
                    }

                    // In this second pass, every container of this title whose key is absent from
                    // the list loses its row for this risk.
                    foreach (IObjectAuditProgramContainer itemContainer in cntrList)
                    {
                        if (itemContainer.TitleID.IsStringEqual(this.TitleID) &&
                            !riskDetail.AuditAreaReleventAssertionList.Any(pred => pred.AuditArea.Key.IsStringEqual(itemContainer.Key)))
                        {
                            row = itemContainer.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(riskDetail.Id));
                            if (row != null)
                            {
                                // The row is removed from the cached list before BuildRule is
                                // called on it.
                                itemContainer.CachedAssertionRisk.ObjectList.Remove(row);
                                row.BuildRule();
                            }
                        }
                    }

                    // Called once, after both the update pass and the removal pass.
                    this.UpdateSpecificRiskrefferedAssertion(riskDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates one row in the financial collection from riskDetail and calls BuildRule on it.
        /// Returns that row, or null when riskDetail is null; errors are traced and rethrown.
        /// </summary>
        protected virtual IObject InsertFinancialLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                IObject retVal = null;

                if (riskDetail != null)
                {
                    var frColl = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                    retVal = this.CreateFinancialRiskRow(frColl, riskDetail);
                    retVal.BuildRule();
                }

                return retVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Finds the financial row whose key equals riskDetail.Id and overwrites its cells; when no
        /// row has that key, nothing changes. A null riskDetail or collection raises an exception
        /// that is traced and rethrown.
        /// </summary>
        protected virtual void EditFinancialLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                var frColl = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                IObject risk = frColl.ObjectList.SearchBasedOnKey(riskDetail.Id);
                if (risk != null)
                {
                    risk.SearchCellsBasedOnKey("Name").Value = riskDetail.Name;
                    risk.SearchCellsBasedOnKey("Description").Value = riskDetail.Description;
                    risk.SearchCellsBasedOnKey("Type").Value = CommonFunctions.ConvertListToString(riskDetail.Types);
                    risk.SearchCellsBasedOnKey("Comment").Value = riskDetail.Comment;
                    // PlannedResponse goes into "PlannedAuditApproach", the cell
                    // GetRiskDetailByName reads it from.
                    risk.SearchCellsBasedOnKey("PlannedAuditApproach").Value = riskDetail.PlannedResponse;

                    // As in the assertion-level edit, the serialized info is stored and the plain
                    // "wpidentified" cell is cleared.
                    risk.SearchCellsBasedOnKey("wpidentifiedinfo").Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                    risk.SearchCellsBasedOnKey("wpidentified").Value = string.Empty;

                    risk.SearchCellsBasedOnKey("Combine").Value = riskDetail.Combine.ToString();
                    risk.SearchCellsBasedOnKey("SubAnalytical").Value = riskDetail.SubstantiveAnalytical.ToString();
                    risk.SearchCellsBasedOnKey("SubInDepth").Value = riskDetail.SubstantiveInDepth.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
    }
}
