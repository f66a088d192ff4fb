/*
 * Keeps the risk rows of the binder data store in step with a RiskDetail, for both assertion-level
 * risks (one row per audit area container) and financial-level risks (one row in the title's
 * FinancialLevelRisks collection). The create methods build a row from a RiskDetail and append it
 * to the target collection. The insert and edit methods look rows up by risk id and rewrite their
 * cells, and the assertion edit also adds or removes rows as the risk's audit areas change. Helper
 * methods compose cell text, compare old and new semicolon-separated link lists, move the default
 * financial risk to the top, and clear program-step links from relevant assertions. Assertion-side
 * errors are traced and swallowed, while the financial insert, edit and create methods rethrow.
 */
using System;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Protected Methods

        /// <summary>
        /// Edits the assertion level risk.
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        protected virtual void EditAssertionLevelRisk(RiskDetail riskDetail)
        {
            // Any exception here, including an InvalidCastException from an audit area that is not
            // a BaseAuditArea, is traced and swallowed, so areas after the failing one are left
            // unprocessed and the stale-row removal below does not run.
            try
            {
                if (riskDetail != null)
                {
                    IObject riskRow = null;
                    IObjectAuditProgramContainer containerData = null;

                    // Both loops below work on this one list: the first visits the containers for
                    // the risk's current audit areas, the second visits every container of this
                    // title.
                    ContainerList containerList1 = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");

                    foreach (AuditAreaReleventAssertion itemAuditAreaReleventAssertionInfo in riskDetail.AuditAreaReleventAssertionList)
                    {
                        // Containers are keyed by title and audit area key, so each relevant
                        // assertion entry maps to at most one container, and an area with no
                        // container is skipped silently.
                        containerData = containerList1.GetContainerByKey(TitleID, ((BaseAuditArea)itemAuditAreaReleventAssertionInfo.AuditArea).Key) as IObjectAuditProgramContainer;
                        if (containerData != null)
                        {
                            // Assertion rows are found by the value of their RiskId cell, not by
                            // row key, because CreateAssertionRiskRow gives each row a fresh GUID
                            // key and stores the risk id only in that cell.
                            riskRow = containerData.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => ExtentionMethods.IsStringEqual(pred.SearchCellsBasedOnKey("RiskId").Value, riskDetail.Id));
                            if (riskRow != null)
                            {
                                riskRow.SearchCellsBasedOnKey("Name").Value = riskDetail.Name;
                                riskRow.SearchCellsBasedOnKey("Description").Value = riskDetail.Description;
                                riskRow.SearchCellsBasedOnKey("Type").Value = CommonFunctions.ConvertListToString(riskDetail.Types);
                                riskRow.SearchCellsBasedOnKey("RelevantAssertion").Value = itemAuditAreaReleventAssertionInfo.GetReleventAssertionsText();
                                riskRow.SearchCellsBasedOnKey("Control").Value = riskDetail.MitigateRisk;
                                // The workpaper information is stored serialized in
                                // wpidentifiedinfo, and the wpidentified cell is reset to empty on
                                // every edit.
                                riskRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                                riskRow.SearchCellsBasedOnKey("wpidentified").Value = string.Empty;
                                riskRow.SearchCellsBasedOnKey("Comment").Value = riskDetail.Comment;
                                riskRow.SearchCellsBasedOnKey("Combine").Value = riskDetail.Combine.ToString();
                                riskRow.SearchCellsBasedOnKey("SubAnalytical").Value = riskDetail.SubstantiveAnalytical.ToString();
                                riskRow.SearchCellsBasedOnKey("SubInDepth").Value = riskDetail.SubstantiveInDepth.ToString();
                                riskRow.SearchCellsBasedOnKey("ir").Value = riskDetail.IR;
                                riskRow.SearchCellsBasedOnKey("cr").Value = riskDetail.CR;
                                riskRow.SearchCellsBasedOnKey("rmm").Value = riskDetail.RMM;

                                // The planned approach text is composed from the Combine and
                                // substantive flags plus the comment. For example, Combine and
                                // SubstantiveInDepth set with comment "X" gives "Combined,
                                // Substantive In-depth X".
                                riskRow.SearchCellsBasedOnKey("PlannedAuditApproach").Value = GetRiskInformation(riskDetail);

                                // The updated row is recorded on the risk, so RiskRows collects
                                // one row for each container where the risk now appears. The
                                // create branch below records its row inside
                                // CreateAssertionRiskRow.
                                riskDetail.RiskRows.Add(riskRow);
                            }
                            else
                            {
                                // No row exists yet in this area's container, so a new one is
                                // appended with a GUID key and filled from the risk detail. Only
                                // the area-specific RelevantAssertion text still needs to be set
                                // afterwards.
                                riskRow = CreateAssertionRiskRow(containerData.CachedAssertionRisk, riskDetail);
                                riskRow.SearchCellsBasedOnKey("RelevantAssertion").Value = itemAuditAreaReleventAssertionInfo.GetReleventAssertionsText();

                                // BuildRule is called here on the newly created row, while rows
                                // updated in place in the branch above are not rebuilt.
                                riskRow.BuildRule();
                            }
                        }
                    }

                    // This second pass removes the risk from every container of this title whose
                    // audit area key is no longer in the risk's relevant-assertion list. For
                    // example, if the risk moved from areas A and B to just A, its row in B's
                    // container is deleted.
                    foreach (IObjectAuditProgramContainer itemContainer in containerList1)
                    {
                        // Containers of other titles are skipped, as are containers whose key
                        // matches one of the risk's current areas.
                        if (itemContainer.TitleID.IsStringEqual(TitleID) && !riskDetail.AuditAreaReleventAssertionList.Any(pred => ((BaseAuditArea)pred.AuditArea).Key.IsStringEqual(itemContainer.Key)))
                        {
                            riskRow = itemContainer.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => ExtentionMethods.IsStringEqual(pred.SearchCellsBasedOnKey("RiskId").Value, riskDetail.Id));
                            if (riskRow != null)
                            {
                                // The row is detached from the collection before BuildRule runs on
                                // it.
                                itemContainer.CachedAssertionRisk.ObjectList.Remove(riskRow);

                                riskRow.BuildRule();
                            }
                        }
                    }

                    // This runs only after both the add/update pass and the removal pass have
                    // completed without an exception.
                    UpdateSpecificRiskrefferedAssertion(riskDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Inserts the financial level risk.
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        /// <returns></returns>
        protected virtual IObject InsertFinancialLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                // The result stays null when riskDetail is null, and the caller receives null
                // rather than an exception in that case.
                IObject isAdded = null;
                if (riskDetail != null)
                {
                    // get the collection index
                    IObjectCollection riskTable = BinderDataStore.GetCollection(TitleID,
                        "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");

                    // Fill the Collection
                    isAdded = CreateFinancialRiskRow(riskTable, riskDetail);

                    // CreateFinancialRiskRow has already appended the row to the collection, so
                    // BuildRule runs on a row that is already in the table.
                    isAdded.BuildRule();
                }
                return isAdded;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // CreateFinancialRiskRow rethrows without tracing, so an exception from it is
                // traced here first and then rethrown to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Edits the financial level risk.
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        protected virtual void EditFinancialLevelRisk(RiskDetail riskDetail)
        {
            try
            {
                // The same title-scoped FinancialLevelRisks collection that
                // InsertFinancialLevelRisk and SetDefaultFinancialRisk use.
                IObjectCollection riskTable = BinderDataStore.GetCollection(TitleID,
                        "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");

                // Financial rows are keyed by the risk id itself, as set by
                // CreateFinancialRiskRow, so a direct key search finds them. A null riskDetail
                // throws here, and that exception is traced and rethrown.
                IObject riskRow = riskTable.ObjectList.SearchBasedOnKey(riskDetail.Id);
                // When no row has this id, nothing is created and the call has no effect.
                if (riskRow != null)
                {
                    riskRow.SearchCellsBasedOnKey("Name").Value = riskDetail.Name;
                    riskRow.SearchCellsBasedOnKey("Description").Value = riskDetail.Description;
                    riskRow.SearchCellsBasedOnKey("Type").Value = CommonFunctions.ConvertListToString(riskDetail.Types);
                    riskRow.SearchCellsBasedOnKey("Comment").Value = riskDetail.Comment;
                    // Financial rows take PlannedResponse verbatim, unlike assertion rows, whose
                    // approach text is composed by GetRiskInformation. Unlike the assertion edit,
                    // IR, CR, RMM and Control are not written here.
                    riskRow.SearchCellsBasedOnKey("PlannedAuditApproach").Value = riskDetail.PlannedResponse;
                    riskRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                    riskRow.SearchCellsBasedOnKey("wpidentified").Value = string.Empty;
                    riskRow.SearchCellsBasedOnKey("Combine").Value = riskDetail.Combine.ToString();
                    riskRow.SearchCellsBasedOnKey("SubAnalytical").Value = riskDetail.SubstantiveAnalytical.ToString();
                    riskRow.SearchCellsBasedOnKey("SubInDepth").Value = riskDetail.SubstantiveInDepth.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Creates the assertion risk row.
        /// </summary>
        /// <param name="riskTable">The risk table.</param>
        /// <param name="riskDetail">The risk detail.</param>
        /// <returns></returns>
        protected virtual IObject CreateAssertionRiskRow(IObjectCollection riskTable, RiskDetail riskDetail)
        {
            try
            {
                IObjectProperty objProperty = null;
                // A fresh GUID serves as both identifiers of the new row, so several rows for the
                // same risk can coexist in different containers. The risk id is kept separately in
                // the riskid cell.
                string strObjKey = Guid.NewGuid().ToString();
                // The row is created by the collection, which supplies its property list, and is
                // appended before its cells are filled.
                IObject isAdded = riskTable.NewObject(strObjKey, strObjKey);

                // Add the new object to the table
                riskTable.ObjectList.Add(isAdded);

                // Marks the row as a user entry, as CreateFinancialRiskRow also does.
                isAdded.IsUserEntry = true;
                objProperty = isAdded.SearchCellsBasedOnKey("riskid");
                if (objProperty != null)
                {
                    // The risk id is written to Value, DefaultValue and LastSavedValue, so the
                    // lookup by RiskId cell in EditAssertionLevelRisk matches it from the start.
                    objProperty.LastSavedValue = objProperty.DefaultValue = objProperty.Value = riskDetail.Id;
                }

                // Cell keys are compared after Trim and ToUpper, so a key such as " name " still
                // matches NAME. Each matched cell gets the same value in Value and LastSavedValue.
                for (int offset = 0; offset < isAdded.PropertyList.Count; offset++)
                {
                    objProperty = isAdded.PropertyList[offset];
                    // This is a separate if rather than part of the else-if chain, so the ID cell
                    // is set to the GUID and then still tested against the remaining keys, none of
                    // which it can match.
                    if (objProperty.Key.Trim().ToUpper() == "ID")
                    {
                        objProperty.LastSavedValue = objProperty.Value = strObjKey;
                    }

                    if (objProperty.Key.Trim().ToUpper() == "DESCRIPTION")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.Description : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "NAME")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.Name : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "TYPE")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? CommonFunctions.ConvertListToString(riskDetail.Types) : string.Empty;
                        if (!string.IsNullOrEmpty(objProperty.Value))
                        {
                            // Any ampersand is stripped from the joined type text after
                            // ConvertListToString, and empty or null text is left as is.
                            objProperty.LastSavedValue = objProperty.Value = objProperty.Value.Replace("&", "");
                        }
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "CONTROL")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.MitigateRisk : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "COMMENT")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.Comment : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "COMBINE")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.Combine.ToString() : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "SUBANALYTICAL")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.SubstantiveAnalytical.ToString() : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "SUBINDEPTH")
                    {
                        objProperty.LastSavedValue = objProperty.Value = (riskDetail != null) ? riskDetail.SubstantiveInDepth.ToString() : string.Empty;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "PLANNEDAUDITAPPROACH")
                    {
                        // Uses the same composed approach text that EditAssertionLevelRisk writes,
                        // so created and edited rows agree.
                        objProperty.LastSavedValue = objProperty.Value = GetRiskInformation(riskDetail);
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "WPIDENTIFIEDINFO")
                    {
                        // This cell and the IR, CR and RMM cells below read riskDetail without the
                        // null guard used for the cells above.
                        objProperty.LastSavedValue = objProperty.Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "IR")
                    {
                        objProperty.LastSavedValue = objProperty.Value = riskDetail.IR;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "CR")
                    {
                        objProperty.LastSavedValue = objProperty.Value = riskDetail.CR;
                    }
                    else if (objProperty.Key.Trim().ToUpper() == "RMM")
                    {
                        objProperty.LastSavedValue = objProperty.Value = riskDetail.RMM;
                    }
                }
                // The new row is recorded on the risk, matching what EditAssertionLevelRisk does
                // for rows it updates in place.
                riskDetail.RiskRows.Add(isAdded);

                return isAdded;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Creates the financial risk row.
        /// </summary>
        /// <param name="riskTable">The risk table.</param>
        /// <param name="riskDetail">The risk detail.</param>
        /// <returns></returns>
        protected virtual IObject CreateFinancialRiskRow(IObjectCollection riskTable, RiskDetail riskDetail)
        {
            try
            {
                IObject isAdded = null;
                if (riskDetail != null)
                {
                    // Unlike assertion rows, the risk id is the row key, which lets
                    // EditFinancialLevelRisk find the row with SearchBasedOnKey.
                    isAdded = riskTable.NewObject(riskDetail.Id, riskDetail.Id);

                    // Add the new object to the table
                    riskTable.ObjectList.Add(isAdded);

                    // The row is appended and marked as a user entry before its cells are filled.
                    isAdded.IsUserEntry = true;

                    // Fill the Row
                    foreach (IObjectProperty itemProperty in isAdded.PropertyList)
                    {
                        if (itemProperty.Key.Trim().ToUpper() == "DESCRIPTION")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.Description;
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "NAME")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.Name;
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "TYPE")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = CommonFunctions.ConvertListToString(riskDetail.Types);
                            if (!string.IsNullOrEmpty(itemProperty.Value))
                            {
                                itemProperty.LastSavedValue = itemProperty.Value = itemProperty.Value.Replace("&", "");
                            }
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "COMMENT")
                        {
                            // A null comment leaves whatever value the new row's COMMENT cell
                            // already has.
                            if (riskDetail != null && riskDetail.Comment != null)
                            {
                                itemProperty.LastSavedValue = itemProperty.Value = riskDetail.Comment;
                            }
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "COMBINE")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.Combine.ToString();
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "SUBANALYTICAL")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.SubstantiveAnalytical.ToString();
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "SUBINDEPTH")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.SubstantiveInDepth.ToString();
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "PLANNEDAUDITAPPROACH")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.PlannedResponse;
                        }
                        else if (itemProperty.Key.Trim().ToUpper() == "WPIDENTIFIEDINFO")
                        {
                            itemProperty.LastSavedValue = itemProperty.Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                        }
                    }
                    // The riskname cell is not assigned a new Value here. Its LastSavedValue is
                    // only aligned with the Value the row already has, and SetDefaultFinancialRisk
                    // is where riskname is composed for the default row.
                    var riskNameProperty = isAdded.SearchCellsBasedOnKey("riskname");
                    riskNameProperty.LastSavedValue = riskNameProperty.Value;
                }
                return isAdded;
            }
            catch (Exception ex)
            {
                // The exception is rethrown without being traced, and InsertFinancialLevelRisk
                // traces it on the way out.
                throw ex;
            }
        }

        /// <summary>
        /// Gets the program step link text.
        /// </summary>
        /// <param name="containerKey">The container key.</param>
        /// <param name="progarmStepLink">The progarm step link.</param>
        /// <returns></returns>
        protected virtual string GetProgramStepLinkText(string containerKey, DataFlowInformationList progarmStepLink)
        {
            // An empty list yields an empty string, while an exception yields null, so callers can
            // see either.
            string programStepLinkText = string.Empty;
            try
            {
                foreach (DataFlowInformation itemProgramStepLink in progarmStepLink)
                {
                    // The separator is added only once the accumulated text is non-empty. For
                    // example, texts "S1" and "S2" give "S1", the separator, then "S2", and a
                    // leading empty text contributes nothing.
                    if (!string.IsNullOrEmpty(programStepLinkText))
                    {
                        programStepLinkText += Constants.FloatieSeparator.ToString() + itemProgramStepLink.SourceData.Text;
                    }
                    else
                    {
                        programStepLinkText = itemProgramStepLink.SourceData.Text;
                    }
                }
                return programStepLinkText;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Gets the risk information.
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        /// <returns></returns>
        protected virtual string GetRiskInformation(RiskDetail riskDetail)
        {

            // A null riskDetail returns an empty string.
            string information = string.Empty;
            try
            {
                if (riskDetail != null)
                {
                    // Each flag adds a fixed phrase, and the later phrases carry a leading ", "
                    // that is stripped below if nothing precedes it.
                    if (riskDetail.Combine)
                    {
                        information += "Combined";
                    }
                    if (riskDetail.SubstantiveAnalytical)
                    {
                        information += ", Substantive Analytical";
                    }
                    if (riskDetail.SubstantiveInDepth)
                    {
                        information += ", Substantive In-depth";
                    }
                    if (information != null)
                    {
                        // Trims surrounding whitespace and then any leading or trailing commas.
                        // For example, Combine plus SubstantiveAnalytical gives "Combined,
                        // Substantive Analytical".
                        information = information.Trim();
                        information = information.Trim(new char[] { ',' });
                    }
                    // The comment is appended after a space. With comment "X" the result above
                    // becomes "Combined, Substantive Analytical X", and a null comment leaves a
                    // trailing space.
                    information = information + " " + riskDetail.Comment;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return information;
        }

        /// <summary>
        /// Updates the risk link.
        /// </summary>
        /// <param name="currentValue">The current value.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="unLinkedRisk">The un linked risk.</param>
        /// <param name="linkedRisk">The linked risk.</param>
        /// <param name="existingLinkedRisk">The existing linked risk.</param>
        protected virtual void UpdateRiskLink(string currentValue, string oldValue,
            out List<string> unLinkedRisk, out List<string> linkedRisk, out List<string> existingLinkedRisk)
        {
            // All three out lists are created before anything else, so on null input or an
            // exception the caller gets empty or partly filled lists rather than nulls.
            unLinkedRisk = new List<string>();
            linkedRisk = new List<string>();
            existingLinkedRisk = new List<string>();

            string[] oldValues = null;
            string[] currentValues = null;
            try
            {
                // Both values are semicolon-separated lists, and a null value is treated as an
                // empty list.
                oldValues = (oldValue != null) ? oldValue.Split(new char[] { ';' }) : new string[0];
                currentValues = (currentValue != null) ? currentValue.Split(new char[] { ';' }) : new string[0];

                // Classifies each old entry. For example, old "A;B" and current "B;C" give
                // unLinkedRisk [A] and existingLinkedRisk [B], and the loop below adds C to
                // linkedRisk.
                if (oldValue != null)
                {
                    foreach (string itemValue in oldValues)
                    {
                        // Membership is decided by CommonFunctions.ContainsValue against the other
                        // list.
                        if (!CommonFunctions.ContainsValue(itemValue, currentValues))
                        {
                            unLinkedRisk.Add(itemValue);
                        }
                        else if (!existingLinkedRisk.Contains(itemValue))
                        {
                            existingLinkedRisk.Add(itemValue);
                        }
                    }
                }

                // A null or empty current value adds nothing to linkedRisk.
                if (!string.IsNullOrEmpty(currentValue))
                {
                    foreach (string itemValue in currentValues)
                    {
                        // Entries present in the current list but not in the old one are newly
                        // linked.
                        if (!CommonFunctions.ContainsValue(itemValue, oldValues))
                        {
                            linkedRisk.Add(itemValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the default financial risk.
        /// </summary>
        protected virtual void SetDefaultFinancialRisk()
        {
            try
            {
                IObject riskRow = null;
                IObjectCollection riskTable = BinderDataStore.GetCollection(TitleID,
                                "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");

                // Nothing happens when the collection is missing or empty.
                if (riskTable != null && riskTable.ObjectList.Count > 0)
                {
                    // Takes the first row flagged IsDefault, and if none is flagged the method
                    // does nothing.
                    riskRow = riskTable.ObjectList.FirstOrDefault(pred => pred.IsDefault == true);
                    if (riskRow != null)
                    {
                        // Both the value and the default value of riskname become name, a newline,
                        // then description, each taken from the matching side of the name and
                        // description cells.
                        riskRow.SearchCellsBasedOnKey("riskname").Value = riskRow.SearchCellsBasedOnKey("name").Value
                            + Environment.NewLine + riskRow.SearchCellsBasedOnKey("description").Value;
                        riskRow.SearchCellsBasedOnKey("riskname").DefaultValue = riskRow.SearchCellsBasedOnKey("name").DefaultValue
                            + Environment.NewLine + riskRow.SearchCellsBasedOnKey("description").DefaultValue;

                        // The default row is moved to index 0 of the title's financial risk
                        // collection unless it is already first.
                        var itemIndex = riskTable.ObjectList.IndexOf(riskRow);

                        if (itemIndex != 0)
                        {
                            riskTable.ObjectList.Move(itemIndex, 0);
                        }

                        // The same default row is then moved to the top of every container of this
                        // title, matched by row key in each container's AuditFinancialLevelRisks
                        // content.
                        ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                        var key = riskRow.Key;

                        foreach (Container itemContainer in containerList)
                        {
                            if (itemContainer.TitleID.IsStringEqual(TitleID))
                            {
                                // riskTable and riskRow are reused here for each container's own
                                // collection and row, so the title-level row found above is no
                                // longer referenced after this point.
                                riskTable = itemContainer.GetContent("AuditFinancialLevelRisks");
                                riskRow = riskTable.ObjectList.FirstOrDefault(pred => ExtentionMethods.IsStringEqual(pred.Key, key));
                                itemIndex = riskTable.ObjectList.IndexOf(riskRow);
                                if (itemIndex != 0)
                                {
                                    riskTable.ObjectList.Move(itemIndex, 0);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the p sto relevat assertion.
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        protected virtual void RemovePSToRelevatAssertion(IObjectProperty objectProperty)
        {
            try
            {
                // The relevant assertions are found through the container that owns the property's
                // collection, and nothing happens if that content is not an IObjectCollection.
                IObjectCollection assertions = objectProperty.MainObjectCollection.Container.GetContent("RelevantAssertion") as IObjectCollection;
                if (assertions != null)
                {
                    foreach (IObject assertion in assertions.ObjectList)
                    {
                        // For every relevant assertion, RefreshProgramStepAssociation is called
                        // with no first argument, the row owning the property, the assertion's
                        // ProgramSteps cell and true.
                        RefreshProgramStepAssociation(null, objectProperty.ParentPropertyList.ParentRow, assertion.SearchCellsBasedOnKey("ProgramSteps"), true);

                        // IsProgramStepRequired on the property's own row is set to "False". It is
                        // rewritten once per assertion but ends with the same value.
                        objectProperty.ParentPropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = bool.FalseString;
                    }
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
