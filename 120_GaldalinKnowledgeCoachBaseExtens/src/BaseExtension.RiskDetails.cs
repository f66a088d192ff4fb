/*
 * Answers questions about audit risks held in the binder data store, and inserts or edits them. A
 * risk is stored either as a row in the title's "FinancialLevelRisks" collection or as rows in the
 * cached assertion-risk lists of the audit-area containers listed under "OverallAuditAreas". The
 * lookups by id, by name and for existence search the financial collection first and scan the area
 * containers only when it yields nothing. RefreshRisk uses IsRiskExists to choose between insert
 * and edit for each risk level. The detail lookups also blank the "sourcedata" cell of every row
 * they match, so reading changes stored rows. Some methods log and swallow exceptions; others log
 * and rethrow them.
 */
namespace Galdalin.KnowledgeCoach.Base.Extension
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.CommonLibrary.Tracing;


    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Reports as a string whether any risk linked to the program step chosen by the parameters
        /// is typed "Significant". The step's "Risks" property is read as a semicolon-separated
        /// list of risk names, and each name is resolved through GetRiskDetailByName. For example,
        /// "R1;R2", where only R2 lists "Significant" among its types, yields "True". A missing
        /// step or no matching risk yields "False", and an exception yields null.
        /// </summary>
        public virtual IDREData GetPSLinkedRiskSignificant(params string[] arrparameters)
        {
            try
            {
                // Starts as "False", so a missing step, an empty list or a list with no
                // significant risk all return a non-null "False" value.
                IDREData result = new BaseDREData { Value = false.ToString() };
                IObject ProgramStepRow;
                ProgramStepRow = this.GetProgramStep(arrparameters);

                // The step lookup can come back empty; in that case the default "False" result is
                // returned without reading any risks.
                if (ProgramStepRow == null)
                    return result;

                IObjectProperty objectProprty = ProgramStepRow.PropertyList.SearchBasedOnKey("Risks");
                RiskDetail riskDetailobtained = null;
                // Each segment is passed on exactly as split, with no trimming here, so "A; B"
                // looks up " B" with its leading space. Names that resolve to no risk give null
                // and are skipped.
                foreach (string risk in objectProprty.Value.Split(';'))
                {
                    // Passing false stops the area scan at the first matching row and builds no
                    // relevant-assertion list, because only the type list is needed here.
                    riskDetailobtained = this.GetRiskDetailByName(risk, false);
                    // The "Significant" check is made against the risk's type list, which is built
                    // from its "Type" cell.
                    if (riskDetailobtained != null && riskDetailobtained.Types.Contains("Significant"))
                    {
                        result.Value = true.ToString();
                        // One significant risk decides the answer, so the remaining names are not
                        // looked up.
                        break;
                    }
                }
                return result;

            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            // Reached only after an exception has been logged. Callers therefore get null rather
            // than "False" and must tell the two apart.
            return null;
        }
        /// <summary>
        /// Inserts or edits a risk according to its RiskLevelType. Existence is checked once, by
        /// id, across both the financial collection and the area containers. A risk that is not
        /// found gets a new GUID when its id is empty and is then inserted; a risk that is found is
        /// edited. The two level checks are separate ifs, and a level matching neither does
        /// nothing. Exceptions are logged and not rethrown, so a failed refresh is silent to the
        /// caller.
        /// </summary>
        protected virtual void RefreshRisk(RiskDetail riskDetail)
        {
            try
            {
                // The check runs before any id is generated, so it reflects the id the caller
                // supplied.
                bool riskExists = this.IsRiskExists(riskDetail.Id);
                if (riskDetail.RiskLevelType == RiskType.AssertionLevel)
                {
                    if (!riskExists)
                    {
                        if (string.IsNullOrEmpty(riskDetail.Id))
                        {
                            // The generated id is written onto the caller's object, so after the
                            // call the caller can see the id under which the risk was inserted.
                            riskDetail.Id = Guid.NewGuid().ToString();
                        }
                        this.InsertAssertionLevelRisk(riskDetail);
                    }
                    else
                    {
                        this.EditAssertionLevelRisk(riskDetail);
                    }
                }

                // Handled the same way as the assertion-level branch, but through the
                // financial-level insert and edit methods.
                if (riskDetail.RiskLevelType == RiskType.FinancialStatementLevel)
                {
                    if (!riskExists)
                    {
                        if (string.IsNullOrEmpty(riskDetail.Id))
                        {
                            riskDetail.Id = Guid.NewGuid().ToString();
                        }
                        this.InsertFinancialLevelRisk(riskDetail);
                    }
                    else
                    {
                        this.EditFinancialLevelRisk(riskDetail);
                    }
                }
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        /// <summary>
        /// Builds a RiskDetail for a risk id. A null or empty id returns null without touching the
        /// store. A key match in the financial collection wins; otherwise every audit-area
        /// container is scanned. With detail set to true, the result collects the matching row and
        /// relevant assertions from every area that holds the risk. With detail set to false, it
        /// stops at the first match. Exceptions are logged and rethrown.
        /// </summary>
        protected virtual RiskDetail GetRiskDetail(string id, bool detail)
        {
            try
            {
                RiskDetail riskDetail = null;
                if (!string.IsNullOrEmpty(id))
                {
                    IObject row = null;
                    // Financial-statement-level risks live in one title-wide collection keyed by
                    // risk id.
                    IObjectCollection collection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                    // The Count guard skips the search entirely when the collection is empty.
                    if (collection != null && collection.ObjectList.Count > 0)
                    {
                        row = collection.ObjectList.SearchBasedOnKey(id);
                        if (row != null)
                        {
                            riskDetail = new RiskDetail();
                            riskDetail.RiskLevelType = RiskType.FinancialStatementLevel;
                            riskDetail.Id = row.Key;
                            riskDetail.Description = row.SearchCellsBasedOnKey("Description").Value;
                            riskDetail.Name = row.SearchCellsBasedOnKey("Name").Value;
                            riskDetail.Types = row.SearchCellsBasedOnKey("Type").Value.ConvertStringToList();
                            riskDetail.Comment = row.SearchCellsBasedOnKey("Comment").Value;
                            // The workpaper check runs on the cell before its value is copied into
                            // the detail below, so whatever it does to the cell is what gets read.
                            if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentified").Value))
                            {
                                this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentified"));
                            }
                            if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                            {
                                this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentifiedinfo"));
                            }
                            riskDetail.WorkpaperIdentifedID = row.SearchCellsBasedOnKey("wpidentified").Value;
                            // A fresh info object is always created, so a found risk never carries
                            // a null WorkpaperInfoForRiskIdentified.
                            riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                            riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                            riskDetail.PlannedResponse = row.SearchCellsBasedOnKey("PlannedAuditApproach").Value;
                            // Each of these flags is parsed with false as the fallback argument.
                            riskDetail.Combine = row.SearchCellsBasedOnKey("Combine").Value.GetBoolSafely(false);
                            riskDetail.SubstantiveAnalytical = row.SearchCellsBasedOnKey("SubAnalytical").Value.GetBoolSafely(false);
                            riskDetail.SubstantiveInDepth = row.SearchCellsBasedOnKey("SubInDepth").Value.GetBoolSafely(false);
                            // This writes to the stored row itself, so a lookup blanks that row's
                            // "sourcedata" cell as a side effect.
                            row.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
                            riskDetail.RiskRows.Add(row);
                        }
                    }

                    // Assertion-level risks are searched only when the financial lookup found
                    // nothing. If the same id exists in both places, the financial-level risk is
                    // returned.
                    if (riskDetail == null)
                    {
                        AuditAreaReleventAssertion releventAssertion = null;
                        ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                        IObjectCollection areaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                        IObjectAuditProgramContainer container = null;
                        // Each overall audit area is mapped by its key to its program container,
                        // and containers of any other type are skipped.
                        foreach (var area in areaList.ObjectList)
                        {
                            container = containerList.GetContainerByKey(this.TitleID, area.Key) as IObjectAuditProgramContainer;
                            if (container != null)
                            {
                                // The row key is tried first and the "RiskId" cell second. For
                                // example, a row keyed "row-7" whose RiskId is "abc" is missed by
                                // key for "abc" but then found through the cell.
                                row = container.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);
                                if (row == null)
                                {
                                    row = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(id));
                                }
                                if (row != null)
                                {
                                    // The first area that matches fills the scalar fields. Later
                                    // areas holding the same risk only add their rows and relevant
                                    // assertions.
                                    if (riskDetail == null)
                                    {
                                        riskDetail = new RiskDetail();
                                        riskDetail.RiskLevelType = RiskType.AssertionLevel;
                                        // The id is taken from the "RiskId" cell rather than the
                                        // row key, so a match found by key still reports the
                                        // cell's id.
                                        riskDetail.Id = row.SearchCellsBasedOnKey("RiskId").Value;
                                        riskDetail.Description = row.SearchCellsBasedOnKey("Description").Value;
                                        riskDetail.Name = row.SearchCellsBasedOnKey("Name").Value;
                                        riskDetail.Types = row.SearchCellsBasedOnKey("Type").Value.ConvertStringToList();
                                        riskDetail.MitigateRisk = row.SearchCellsBasedOnKey("Control").Value;
                                        riskDetail.Comment = row.SearchCellsBasedOnKey("Comment").Value;
                                        if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentified").Value))
                                        {
                                            this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentified"));
                                        }
                                        if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                                        {
                                            this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                        }
                                        riskDetail.WorkpaperIdentifedID = row.SearchCellsBasedOnKey("wpidentified").Value;
                                        riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                                        riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                                        riskDetail.IR = row.SearchCellsBasedOnKey("ir").Value;
                                        riskDetail.CR = row.SearchCellsBasedOnKey("cr").Value;
                                        riskDetail.RMM = row.SearchCellsBasedOnKey("rmm").Value;
                                        riskDetail.Combine = row.SearchCellsBasedOnKey("Combine").Value.GetBoolSafely(false);
                                        riskDetail.SubstantiveAnalytical = row.SearchCellsBasedOnKey("SubAnalytical").Value.GetBoolSafely(false);
                                        riskDetail.SubstantiveInDepth = row.SearchCellsBasedOnKey("SubInDepth").Value.GetBoolSafely(false);
                                    }
                                    // Every matched area row has its "sourcedata" cell blanked and
                                    // is added to RiskRows, including in non-detail mode before
                                    // the break.
                                    row.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
                                    riskDetail.RiskRows.Add(row);
                                    // In non-detail mode the result holds exactly one row and an
                                    // empty AuditAreaReleventAssertionList.
                                    if (!detail)
                                    {
                                        break;
                                    }
                                    releventAssertion = new AuditAreaReleventAssertion();
                                    // Here AssociatedRiskId holds the container's key, while
                                    // GetRiskDetailByName stores the row's RiskId in it instead.
                                    releventAssertion.AssociatedRiskId = container.Key;
                                    releventAssertion.AuditArea.Name = container.AuditAreaName;
                                    releventAssertion.AuditArea.Key = container.Key;
                                    releventAssertion.AuditArea.Industry = container.TitleID;
                                    // Each entry is trimmed before use, so " Completeness" and
                                    // "Completeness" set the same key. Repeated entries just set
                                    // true again.
                                    foreach (var application in row.SearchCellsBasedOnKey("RelevantAssertion").Value.ConvertStringToList())
                                    {
                                        releventAssertion.ReleventAssertions[application.Trim()] = true;
                                    }
                                    riskDetail.AuditAreaReleventAssertionList.Add(releventAssertion);
                                }
                            }
                        }
                    }

                }
                return riskDetail;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw e;
            }
        }
        /// <summary>
        /// Returns the stored rows for a risk id, using the same two-tier search as GetRiskDetail
        /// but without building a detail or blanking "sourcedata". The result is an empty list when
        /// nothing matches. There is no empty-id guard, and exceptions are logged and rethrown.
        /// </summary>
        protected virtual List<IObject> GetRiskObjects(string id)
        {
            try
            {
                List<IObject> rows = new List<IObject>();
                IObject row = null;

                IObjectCollection collection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                if (collection != null && collection.ObjectList.Count > 0)
                {
                    row = collection.ObjectList.SearchBasedOnKey(id);
                    if (row != null)
                    {
                        rows.Add(row);
                    }
                }

                // Areas are searched only when the financial collection had no row with this key.
                if (rows.Count == 0)
                {
                    ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    IObjectCollection areaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                    IObjectAuditProgramContainer container = null;
                    // The scan does not stop early, so a risk shared by several areas returns one
                    // row per area.
                    foreach (var area in areaList.ObjectList)
                    {
                        container = containerList.GetContainerByKey(this.TitleID, area.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            row = container.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);
                            if (row == null)
                            {
                                // The first row whose "RiskId" cell equals the id is taken, so
                                // each area adds at most one row.
                                row = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(id));
                            }
                            if (row != null)
                            {
                                rows.Add(row);
                            }

                        }
                    }

                }
                return rows;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw e;
            }

        }
        /// <summary>
        /// Reports whether a risk id is present, stopping at the first hit. The financial
        /// collection is checked by key; each area container is checked by row key and then by its
        /// "RiskId" cell. Exceptions are logged and rethrown, unlike in RefreshRisk, which catches
        /// them.
        /// </summary>
        protected virtual bool IsRiskExists(string id)
        {
            try
            {
                IObject row = null;
                IObjectCollection collection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                if (collection != null && collection.ObjectList.Count > 0)
                {
                    row = collection.ObjectList.SearchBasedOnKey(id);
                    if (row != null)
                    {
                        return true;
                    }
                }

                // This fallback runs whenever the financial check did not return true, including
                // when that collection is missing or empty.
                ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                IObjectCollection areaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                IObjectAuditProgramContainer container = null;
                foreach (var area in areaList.ObjectList)
                {
                    container = containerList.GetContainerByKey(this.TitleID, area.Key) as IObjectAuditProgramContainer;
                    // Containers with an empty cached list are skipped before any search is made.
                    if (container != null && container.CachedAssertionRisk.ObjectList.Count > 0)
                    {
                        row = container.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);
                        if (row == null)
                        {
                            row = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(id));
                        }
                        if (row != null)
                        {
                            return true;

                        }

                    }
                }
                return false;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw e;
            }
        }
        /// <summary>
        /// Same as GetRiskDetail, but risks are matched by comparing their "name" cell with the
        /// given name instead of by key or RiskId. A financial-level match wins. Otherwise the
        /// first row whose name matches is taken from each area container. Unlike GetRiskDetail,
        /// the area row is added to RiskRows only after the detail check, so in non-detail mode an
        /// assertion-level result has an empty RiskRows. There is no guard for an empty name, and
        /// exceptions are logged and rethrown.
        /// </summary>
        protected virtual RiskDetail GetRiskDetailByName(string name, bool detail)
        {
            try
            {
                RiskDetail riskDetail = null;

                IObject row = null;
                IObjectCollection collection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                if (collection != null && collection.ObjectList.Count > 0)
                {
                    // The first financial row whose name matches is used, so duplicate names
                    // resolve to the earliest row in the list.
                    row = collection.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(name));
                    if (row != null)
                    {
                        riskDetail = new RiskDetail();
                        riskDetail.RiskLevelType = RiskType.FinancialStatementLevel;
                        riskDetail.Id = row.Key;
                        riskDetail.Description = row.SearchCellsBasedOnKey("Description").Value;
                        riskDetail.Name = row.SearchCellsBasedOnKey("Name").Value;
                        riskDetail.Types = row.SearchCellsBasedOnKey("Type").Value.ConvertStringToList();
                        riskDetail.Comment = row.SearchCellsBasedOnKey("Comment").Value;
                        if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentified").Value))
                        {
                            this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentified"));
                        }
                        if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                        {
                            this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentifiedinfo"));
                        }
                        riskDetail.WorkpaperIdentifedID = row.SearchCellsBasedOnKey("wpidentified").Value;
                        riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                        riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                        riskDetail.PlannedResponse = row.SearchCellsBasedOnKey("PlannedAuditApproach").Value;
                        riskDetail.Combine = row.SearchCellsBasedOnKey("Combine").Value.GetBoolSafely(false);
                        riskDetail.SubstantiveAnalytical = row.SearchCellsBasedOnKey("SubAnalytical").Value.GetBoolSafely(false);
                        riskDetail.SubstantiveInDepth = row.SearchCellsBasedOnKey("SubInDepth").Value.GetBoolSafely(false);
                        row.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
                        riskDetail.RiskRows.Add(row);
                    }
                }

                if (riskDetail == null)
                {
                    AuditAreaReleventAssertion releventAssertion = null;
                    ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    IObjectCollection areaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                    IObjectAuditProgramContainer container = null;
                    foreach (var area in areaList.ObjectList)
                    {
                        container = containerList.GetContainerByKey(this.TitleID, area.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            // Only the first row in each area whose name matches is taken.
                            row = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(name));
                            if (row != null)
                            {
                                // The first matching area supplies the scalar fields; later areas
                                // add only their assertions and rows.
                                if (riskDetail == null)
                                {
                                    riskDetail = new RiskDetail();
                                    riskDetail.RiskLevelType = RiskType.AssertionLevel;
                                    riskDetail.Id = row.SearchCellsBasedOnKey("RiskId").Value;
                                    riskDetail.Description = row.SearchCellsBasedOnKey("Description").Value;
                                    riskDetail.Name = row.SearchCellsBasedOnKey("Name").Value;
                                    riskDetail.Types = row.SearchCellsBasedOnKey("Type").Value.ConvertStringToList();
                                    riskDetail.MitigateRisk = row.SearchCellsBasedOnKey("Control").Value;
                                    riskDetail.Comment = row.SearchCellsBasedOnKey("Comment").Value;
                                    if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentified").Value))
                                    {
                                        this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentified"));
                                    }
                                    if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                                    {
                                        this.CheckForKBA202InRiskWorkpaperIdentified(row.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                    }
                                    riskDetail.WorkpaperIdentifedID = row.SearchCellsBasedOnKey("wpidentified").Value;
                                    riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                                    riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(row.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                                    riskDetail.IR = row.SearchCellsBasedOnKey("ir").Value;
                                    riskDetail.CR = row.SearchCellsBasedOnKey("cr").Value;
                                    riskDetail.RMM = row.SearchCellsBasedOnKey("rmm").Value;
                                    riskDetail.Combine = row.SearchCellsBasedOnKey("Combine").Value.GetBoolSafely(false);
                                    riskDetail.SubstantiveAnalytical = row.SearchCellsBasedOnKey("SubAnalytical").Value.GetBoolSafely(false);
                                    riskDetail.SubstantiveInDepth = row.SearchCellsBasedOnKey("SubInDepth").Value.GetBoolSafely(false);
                                }
                                // The cell is blanked before the detail check, so non-detail
                                // lookups such as the one in GetPSLinkedRiskSignificant also
                                // change the row.
                                row.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
                                if (!detail)
                                {
                                    break;
                                }
                                releventAssertion = new AuditAreaReleventAssertion();
                                // The risk id from the row is recorded, so each entry in the list
                                // ties its area back to the risk row found there.
                                releventAssertion.AssociatedRiskId = row.SearchCellsBasedOnKey("RiskId").Value;
                                releventAssertion.AuditArea.Name = container.AuditAreaName;
                                releventAssertion.AuditArea.Key = container.Key;
                                releventAssertion.AuditArea.Industry = container.TitleID;
                                foreach (var application in row.SearchCellsBasedOnKey("RelevantAssertion").Value.ConvertStringToList())
                                {
                                    releventAssertion.ReleventAssertions[application.Trim()] = true;
                                }
                                riskDetail.AuditAreaReleventAssertionList.Add(releventAssertion);
                                // Adding the row after the assertion entry keeps RiskRows and
                                // AuditAreaReleventAssertionList in the same area order when
                                // detail is true.
                                riskDetail.RiskRows.Add(row);
                            }

                        }
                    }
                }
                return riskDetail;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw e;
            }
        }
        /// <summary>
        /// Creates one assertion-risk row for each relevant-assertion entry on the detail, in the
        /// cached list of the area container named by that entry's AuditArea.Key. Entries whose
        /// container is not found are skipped. UpdateSpecificRiskrefferedAssertion then runs once
        /// for the whole risk, even when no row was created. A null detail does nothing, and
        /// exceptions are logged and swallowed.
        /// </summary>
        protected virtual void InsertAssertionLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                if (riskDetail != null)
                {
                    IObjectAuditProgramContainer container = null;
                    ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    foreach (var releventAssertion in riskDetail.AuditAreaReleventAssertionList)
                    {
                        // The entry's AuditArea.Key picks the container, so each entry lands in
                        // its own area.
                        container = containerList.GetContainerByKey(this.TitleID, releventAssertion.AuditArea.Key) as IObjectAuditProgramContainer;
                        if (container != null)
                        {
                            IObject assertionRow = this.CreateAssertionRiskRow(container.CachedAssertionRisk, riskDetail);
                            // Each area's row gets only that area's assertions, written as text
                            // from the entry's dictionary.
                            assertionRow.SearchCellsBasedOnKey("RelevantAssertion").Value = releventAssertion.GetReleventAssertionsText();
                            // BuildRule is called only after the RelevantAssertion cell has been
                            // set, so it sees the final value.
                            assertionRow.BuildRule();
                        }
                    }
                    // Runs after every area row exists, so it sees all the rows inserted above.
                    this.UpdateSpecificRiskrefferedAssertion(riskDetail);
                }
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
    }
}
