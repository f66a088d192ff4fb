/*
 * Keeps a binder's scoping-driven data in line with which audit areas are marked significant,
 * where an area counts as significant when one of its flag columns holds "X". It filters or hides
 * audit-area rows, and it moves KBA202 findings either into KBA201's findings or into the
 * significant-matters and internal-control-deficiency entry collections. It also redirects
 * workpaper references that point at KBA202, and it rebuilds per-area missing and unnecessary
 * workpaper diagnostics. Every method reads and writes collections through BinderDataStore keyed
 * by TitleID. Each method catches and traces any exception, so a failure partway keeps whatever
 * changes were already made.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using System;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
     public partial class BaseExtension: IKnowledgeCoachTitleExtension4
    {
        #region Protected Method

        /// <summary>
        /// When bRefreshAuditSources is true, each row's source is looked up by key in the scoping
        /// collection, rows that are not significant are hidden by setting "visible" to False, and
        /// UpdateAuditSources runs at the end. When it is false, the source comes from the row's
        /// "AuditAreaName" flow info and rows that are not significant are removed from the
        /// collection. A row with no source found is treated as not significant.
        /// </summary>
        protected virtual void RefreshAuditAreaRelevantInfo(bool bRefreshAuditSources, params object[] arrParameters)
        {
            try
            {
                bool isValidAuditArea = false;
                IObject mAudit = null;
                IObjectCollection workPaperScopedAuditAreaCol = null, conMajorAreaCol = null;
                FlowInfo fInfoMajorArea = null;
                IObject mAuditSource = null;
                // The marker that a significance column must equal for the area to count as
                // significant.
                string strFlagXConfidential = "X";

                string strDataBindingKey = string.Empty, strDataBoundMajorAreaList = string.Empty;
                IDataBindingInfo dataBindingInfo = null;

                // Fills the binding key, the bound major-area list and the binding info from
                // arrParameters; these select which work-paper collection is filtered below.
                GetParamValues(out strDataBindingKey, out strDataBoundMajorAreaList, out dataBindingInfo,
                    arrParameters);

                // The scoping collection of major areas; if it is absent the method returns before
                // changing anything, and UpdateAuditSources is not called.
                conMajorAreaCol = BinderDataStore.GetCollection(TitleID,
                                                  "PRIMARYMAJORCONTAINERLIST",
                                                  "Scoping");

                if (conMajorAreaCol == null)
                    return;

                workPaperScopedAuditAreaCol = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID,
                                                          strDataBindingKey,
                                                          strDataBoundMajorAreaList,
                                                          dataBindingInfo.DataBindingTypeID);



                if (workPaperScopedAuditAreaCol != null && workPaperScopedAuditAreaCol.ObjectList != null
                    && workPaperScopedAuditAreaCol.ObjectList.Count > 0)
                {
                    // Walks from the last index down to 0 because the false branch removes items;
                    // for a count of 3, i runs 3, 2, 1 and reads indexes 2, 1, 0, so a removal
                    // never shifts an item that is still to be visited.
                    for (int i = workPaperScopedAuditAreaCol.ObjectList.Count; i > 0; i--)
                    {
                        // Reset for every row so that a significant row does not carry its result
                        // over to the next one.
                        isValidAuditArea = false;
                        mAudit = workPaperScopedAuditAreaCol.ObjectList[i - 1];

                        if (bRefreshAuditSources)
                        {
                            // In refresh mode the row and its scoping source share the same key.
                            mAuditSource = conMajorAreaCol.ObjectList.SearchBasedOnKey(mAudit.Key);
                        }
                        else
                        {
                            // Outside refresh mode the source object is resolved through the
                            // flow-info data of the row's "AuditAreaName" cell instead.
                            BinderDataStore.GetFlowInfoData(TitleID, mAudit, "AuditAreaName", out fInfoMajorArea, out mAuditSource);
                        }

                        if (mAuditSource != null)
                        {
                            // Any one of the five columns SigClassTans, MaterialAccount,
                            // SigFraudRisk, substantivetesting or SigDisclosure being "X" is
                            // enough to keep the row.
                            if (GetObjectPropertyValue(mAuditSource, "SigClassTans").IsStringEqual(strFlagXConfidential) ||
                                GetObjectPropertyValue(mAuditSource, "MaterialAccount").IsStringEqual(strFlagXConfidential) ||
                                GetObjectPropertyValue(mAuditSource, "SigFraudRisk").IsStringEqual(strFlagXConfidential) ||
                                GetObjectPropertyValue(mAuditSource, "substantivetesting").IsStringEqual(strFlagXConfidential) ||
                                    GetObjectPropertyValue(mAuditSource, "SigDisclosure").IsStringEqual(strFlagXConfidential))
                            {
                                isValidAuditArea = true;
                            }

                        }
                        if (!isValidAuditArea)
                        {

                            // Refresh mode only hides the row, so it stays in the collection; the
                            // other mode drops it from the bound collection.
                            if (bRefreshAuditSources)
                            {
                                SetObjectPropertyValue(mAudit, "visible", bool.FalseString);
                            }
                            else
                            {
                                workPaperScopedAuditAreaCol.ObjectList.Remove(mAudit);
                            }

                        }

                    }


                }

                // Runs whenever the scoping collection existed, even if the work-paper collection
                // was null or empty.
                if (bRefreshAuditSources)
                {
                    UpdateAuditSources();
                }


            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Acts only when the given collection belongs to container KBA202 and holds at least one
        /// finding. It first drops flow findings whose refreshed target is KBA202. If a KBA201
        /// workpaper exists, it copies the findings into KBA201's findingsUserEntry and returns.
        /// Otherwise it extracts them into the KBA103 significant-matters and KBA104
        /// internal-control-deficiency entry collections.
        /// </summary>
        protected virtual void ResolveKBA202FindingConflict(IObjectCollection kba202FindingUserEntryCol)
        {
            try
            {

                IObjectCollection userEntryCol = null;
                IObject uFinding = null;
                string kba202ContainerKey = "KBA202"; string kba201 = "KBA201";
                FlowInfo targetFlowInfo = null;

                // The key is trimmed and upper-cased before the comparison, so " kba202 " also
                // matches.
                if (kba202FindingUserEntryCol != null && kba202FindingUserEntryCol.Container.Key.Trim().ToUpper() == kba202ContainerKey
                    && kba202FindingUserEntryCol != null && kba202FindingUserEntryCol.ObjectList.Count > 0)
                {

                    IObjectCollection tempFindingCol = null; IObjectCollection sourceFindingCol = null;

                    // The significant-matter flow findings; any entry whose target now resolves to
                    // KBA202 is removed.
                    tempFindingCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SigFlowfindingsUserEntry");
                    if (tempFindingCol != null && tempFindingCol.ObjectList.Count > 0)
                    {
                        // Iterates backward so that removing the current item does not skip the
                        // next one.
                        for (int i = tempFindingCol.ObjectList.Count; i > 0; i--)
                        {
                            uFinding = tempFindingCol.ObjectList[i - 1];
                            // RefreshTargets recomputes where the finding flows; only its output
                            // targetFlowInfo is checked, and a null result keeps the finding.
                            BinderDataStore.RefreshTargets(TitleID, uFinding, uFinding.Key, out targetFlowInfo);
                            if (targetFlowInfo != null && targetFlowInfo.ContainerKey.Trim().ToUpper() == kba202ContainerKey)
                            {

                                tempFindingCol.ObjectList.Remove(uFinding);

                            }
                        }
                    }
                    // The same removal pass, applied to the internal-control flow findings.
                    tempFindingCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "IntCtrlFlowfindingsUserEntry");
                    if (tempFindingCol != null && tempFindingCol.ObjectList.Count > 0)
                    {
                        for (int i = tempFindingCol.ObjectList.Count; i > 0; i--)
                        {
                            uFinding = tempFindingCol.ObjectList[i - 1];
                            BinderDataStore.RefreshTargets(TitleID, uFinding, uFinding.Key, out targetFlowInfo);
                            if (targetFlowInfo != null && targetFlowInfo.ContainerKey.Trim().ToUpper() == kba202ContainerKey)
                            {

                                tempFindingCol.ObjectList.Remove(uFinding);

                            }
                        }

                    }

                    // With a KBA201 workpaper in the binder, the findings go to KBA201 and the
                    // KBA103/KBA104 extraction below is skipped.
                    if (BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                     kba201) != null)
                    {


                        userEntryCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "COMMON", kba201, "findingsUserEntry");


                        // A finding already present by key in SignificantMattersUserEntry or
                        // InternalControlDeficienciesUserEntry is skipped, so it is not also added
                        // to KBA201.
                        foreach (IObject finding in kba202FindingUserEntryCol.ObjectList)
                        {
                            sourceFindingCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                                "SignificantMattersUserEntry");
                            if (sourceFindingCol != null && sourceFindingCol.ObjectList.SearchBasedOnKey(finding.Key) != null)
                            {
                                continue;
                            }

                            sourceFindingCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                               "InternalControlDeficienciesUserEntry");
                            if (sourceFindingCol != null && sourceFindingCol.ObjectList.SearchBasedOnKey(finding.Key) != null)
                            {
                                continue;
                            }

                            // Creates an entry only when none with this key exists, so a repeated
                            // call does not duplicate it and never overwrites an existing entry.
                            // The new entry uses the finding key as both key and name, is marked
                            // as an added user entry, and has BuildRule run before its description
                            // and FindingType are copied.
                            uFinding = userEntryCol.ObjectList.SearchBasedOnKey(finding.Key);
                            if (uFinding == null)
                            {
                                uFinding = userEntryCol.NewObject(finding.Key, finding.Key);
                                uFinding.IsUserEntry = true;
                                uFinding.CustomizationStatus = CustomizeStatus.Added;
                                uFinding.BuildRule();
                                userEntryCol.ObjectList.Add(uFinding);

                                ((IDREData)uFinding.SearchCellsBasedOnKey("description")).Value = ((IDREData)finding.SearchCellsBasedOnKey("description")).Value;
                                ((IDREData)uFinding.SearchCellsBasedOnKey("FindingType")).Value = ((IDREData)finding.SearchCellsBasedOnKey("FindingType")).Value;
                            }
                        }

                        // Ends the method here, so none of the persisted-collection extraction
                        // runs when KBA201 exists.
                        return;

                    }

                    #region "Extraction from userObjectCollection"

                    #region "Significant Matters"
                    // Reads the persisted customization data of KBA103; when no persisted
                    // user-entry collection exists, it falls back to the live
                    // SignificantMattersUserEntry collection.
                    tempFindingCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", TitleID, "SigFlowfindingsUserEntry");
                    userEntryCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", TitleID, "SignificantMattersUserEntry");
                    if (userEntryCol == null)
                    {
                        userEntryCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                   "SignificantMattersUserEntry");
                    }
                    // Copies matching flow findings into the significant-matters entries;
                    // substantive-matter findings are also added here because the target key is
                    // SignificantMattersUserEntry.
                    ExtractFromFindingFlowToUserEntry(kba202FindingUserEntryCol, tempFindingCol, userEntryCol);
                    #endregion

                    #region "InternalControlDeficiencies"
                    // The same pattern for KBA104 and the internal-control-deficiency collections.
                    tempFindingCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", TitleID, "IntCtrlFlowfindingsUserEntry");
                    userEntryCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", TitleID, "InternalControlDeficienciesUserEntry");
                    if (userEntryCol == null)
                    {
                        userEntryCol = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                   "InternalControlDeficienciesUserEntry");
                    }
                    ExtractFromFindingFlowToUserEntry(kba202FindingUserEntryCol, tempFindingCol, userEntryCol);

                    #endregion



                    #endregion




                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }


        /// <summary>
        /// For each finding whose key exists in flowCol, a new entry with that key is created in
        /// userEntryCol, filled from the flow object's properties, and its "source" is cleared. A
        /// finding missing from flowCol is added only when its FindingType is "Substantive Matter"
        /// and the target collection is SignificantMattersUserEntry, and then only its description
        /// is copied. Existing entries with the same key are left untouched.
        /// </summary>
        protected virtual void ExtractFromFindingFlowToUserEntry(IObjectCollection findingUserEntryCol, IObjectCollection flowCol, IObjectCollection userEntryCol)
        {
            try
            {
                IObject uFindingEntry = null;
                IObject sFinding = null;
                foreach (IObject finding in findingUserEntryCol.ObjectList)
                {
                    if (flowCol.ObjectList.SearchBasedOnKey(finding.Key) != null)
                    {
                        sFinding = flowCol.ObjectList.SearchBasedOnKey(finding.Key);

                        if (sFinding != null)
                        {
                            // Entries are matched by key; an existing entry means the finding was
                            // already extracted, so nothing is copied.
                            uFindingEntry = userEntryCol.ObjectList.SearchBasedOnKey(sFinding.Key);
                            if (uFindingEntry == null)
                            {
                                uFindingEntry = userEntryCol.NewObject(sFinding.Key, sFinding.Key);
                                uFindingEntry.IsUserEntry = true;
                                uFindingEntry.CustomizationStatus = CustomizeStatus.Added;
                                uFindingEntry.BuildRule();
                                userEntryCol.ObjectList.Add(uFindingEntry);

                                sFinding = flowCol.ObjectList.SearchBasedOnKey(finding.Key);
                                if (sFinding != null)
                                {
                                    // Copies only the properties the new entry also defines; a
                                    // flow property with no matching key on the entry is ignored.
                                    foreach (IObjectProperty property in sFinding.PropertyList)
                                    {

                                        if (uFindingEntry.PropertyList.SearchBasedOnKey(property.Key) != null)
                                        {
                                            ((IDREData)uFindingEntry.PropertyList.SearchBasedOnKey(property.Key)).Value = ((IDREData)property).Value;
                                        }
                                    }
                                    // Blanks "source" after the copy, so a source value taken from
                                    // the flow object does not remain on the user entry.
                                    if (uFindingEntry.PropertyList.SearchBasedOnKey("source") != null)
                                    {
                                        ((IDREData)uFindingEntry.PropertyList.SearchBasedOnKey("source")).Value = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                    // Added for Substantive Matter
                    else if (finding.SearchCellsBasedOnKey("FindingType") != null
                        && ((IDREData)finding.SearchCellsBasedOnKey("FindingType")).Value.Trim().ToUpper() == "Substantive Matter".Trim().ToUpper()
                        && userEntryCol.Key.Trim().ToUpper() == "SignificantMattersUserEntry".Trim().ToUpper())
                    {
                        // This branch can only fire for the significant-matters collection; the
                        // FindingType and collection-key comparisons both trim and upper-case, so
                        // "substantive matter" also qualifies.
                        uFindingEntry = userEntryCol.ObjectList.SearchBasedOnKey(finding.Key);
                        if (uFindingEntry == null)
                        {
                            uFindingEntry = userEntryCol.NewObject(finding.Key, finding.Key);
                            uFindingEntry.IsUserEntry = true;
                            uFindingEntry.CustomizationStatus = CustomizeStatus.Added;
                            uFindingEntry.BuildRule();
                            userEntryCol.ObjectList.Add(uFindingEntry);
                            ((IDREData)uFindingEntry.SearchCellsBasedOnKey("description")).Value = ((IDREData)finding.SearchCellsBasedOnKey("description")).Value;
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }


        /// <summary>
        /// Resolves the workpaper that the property names, either by deserializing a
        /// WorkpaperIdentifiedInRisk for the "wpidentifiedinfo" key or by indexing
        /// WorkpaperDataStores with the raw value. If that workpaper is bound to KBA202, the value
        /// is replaced by the instance ID of the KBA201 workpaper, or of KBA502 when KBA201 is
        /// absent. An empty value, or no replacement workpaper, leaves the property unchanged.
        /// </summary>
        protected virtual void CheckForKBA202InRiskWorkpaperIdentified(IObjectProperty workpaperIdentifiedProp)
        {
            try
            {
                string KBA202 = "KBA202"; ;
                string KBA201 = "KBA201";
                string KBA502 = "KBA502";

                WorkpaperDataStore wDataStore = null;
                // An empty or null value means no workpaper is identified, so the method does
                // nothing.
                if (!string.IsNullOrEmpty(((IDREData)workpaperIdentifiedProp).Value))
                {
                    if (workpaperIdentifiedProp.Key.IsStringEqual("wpidentifiedinfo"))
                    {
                        WorkpaperIdentifiedInRisk wp = new WorkpaperIdentifiedInRisk();
                        wp.Deserialize(((IDREData)workpaperIdentifiedProp).Value);
                        // Looks the workpaper up by the major container list and binding key
                        // carried inside the serialized value.
                        wDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, wp.DataBindingInfo.MajorContainerList, wp.DataBindingInfo.DataBindingKey);
                    }

                    // Falls back to treating the raw value as a key into WorkpaperDataStores, both
                    // for other property keys and when the deserialized lookup finds nothing.
                    if (wDataStore == null)
                    {
                        wDataStore = BinderDataStore.WorkpaperDataStores[((IDREData)workpaperIdentifiedProp).Value];
                    }
                    // Only references to KBA202 are rewritten; the binding key is trimmed and
                    // upper-cased before comparing.
                    if (wDataStore != null
                        && wDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper() == KBA202)
                    {

                        wDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                    KBA201);

                        if (wDataStore == null)
                        {
                            wDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                      KBA502);
                        }
                        // After this the value holds a plain instance ID, including for a property
                        // that held serialized "wpidentifiedinfo" data.
                        if (wDataStore != null)
                        {
                           ((IDREData) workpaperIdentifiedProp).Value = wDataStore.InstanceID.ToString();
                        }

                    }
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Loads the title's workpaper definitions once into the shared
        /// CachedTitleWorkpaperDefinations and reuses them on later calls. For each audit-area row
        /// it clears the Name cell's unnecessary and missing diagnostics. Then, when the area's
        /// audit program has no workpaper in the binder and the area is significant, it adds a
        /// missing-workpaper diagnostic. This method removes both diagnostic types, so running it
        /// after GenerateAUDUnnecessaryWorkPaperDiagnostics discards that method's diagnostics.
        /// </summary>
        protected virtual void GenerateAUDMissingWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                if (CachedTitleWorkpaperDefinations == null)
                {
                    CachedTitleWorkpaperDefinations = BinderDataStore.GetWorkpaperDefinationsFromContentLibrary(TitleID);
                }
                if (property.MainObjectCollection.ObjectList.Count > 0)
                {
                    foreach (IObject item in property.MainObjectCollection.ObjectList)
                    {
                        IDREData TxName = (IDREData)item.SearchCellsBasedOnKey("Name");
                        IDREData TxSigClassTans = (IDREData)item.SearchCellsBasedOnKey("SigClassTans");
                        IDREData TxMaterialAccount = (IDREData)item.SearchCellsBasedOnKey("MaterialAccount");
                        IDREData TxSigFraudRisk = (IDREData)item.SearchCellsBasedOnKey("SigFraudRisk");
                        IDREData TxSubstantiveTesting = (IDREData)item.SearchCellsBasedOnKey("substantivetesting");
                        // Snapshot taken before the removals so that the deleted flag of an
                        // earlier diagnostic can still be checked below.
                        DiagnosticData[] delDiagnosticCol = TxName.DiagnosticList.ToArray();
                        TxName.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);
                        TxName.DiagnosticList.RemoveByType(MissingWorkPapertype);
                        // The audit program is looked up by the area name, trimmed and
                        // upper-cased.
                        IObjectAuditProgramContainer amcContainer = FindAuditprogram(TxName.Value.Trim().ToUpper());
                        if (BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(amcContainer.TitleID,
                                                  amcContainer.DataBindingInfo.MajorContainerList,
                                                  amcContainer.DataBindingInfo.DataBindingKey) == null)
                        {
                            // Exact, case-sensitive comparison with "X" on four columns; unlike
                            // RefreshAuditAreaRelevantInfo, SigDisclosure is not checked here.
                            if (TxSigClassTans.Value == "X" || TxMaterialAccount.Value == "X" || TxSigFraudRisk.Value == "X" || TxSubstantiveTesting.Value == "X")
                            {
                                DiagnosticData diagData = new DiagnosticData();
                                // The first definition with binding type 1 that matches wins
                                // because of the break; if none matches, the diagnostic is still
                                // added, carrying only the Type and ID set below.
                                foreach (BaseWorkpaperDefinition workpaperDefinition in CachedTitleWorkpaperDefinations)
                                {
                                    if (amcContainer.IsCustomized)
                                    {
                                        if (workpaperDefinition.DataBindingInfo.DataBindingTypeID == 1 && workpaperDefinition.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                        {
                                            // For a customized program, the definition with an
                                            // empty binding key is used and "(Custom)" in its name
                                            // becomes the area name; for example, area Cash turns
                                            // "Audit Program (Custom)" into "Audit Program
                                            // (Cash)".
                                            diagData.Description = "The Audit area " + TxName.Value + " is selected, so you should add and complete workpaper " + workpaperDefinition.WorkpaperName.Replace("(Custom)", "(" + TxName.Value + ")");
                                            diagData.OtherInformation = workpaperDefinition.ReferenceTag;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (workpaperDefinition.DataBindingInfo.DataBindingTypeID == 1 && workpaperDefinition.DataBindingInfo.DataBindingKey.Trim().ToUpper() == amcContainer.Key.Trim().ToUpper())
                                        {
                                            diagData.Description = "The Audit area " + TxName.Value + " is selected, so you should add and complete workpaper " + workpaperDefinition.WorkpaperName;
                                            diagData.OtherInformation = workpaperDefinition.ReferenceTag;
                                            break;
                                        }
                                    }
                                }
                                diagData.Type = MissingWorkPapertype;
                                // The ID combines the program's binding key with "MissingWP", so
                                // the same area and program always give the same ID across runs.
                                diagData.ID = TxName.GetDiagnosticsID(amcContainer.DataBindingInfo.DataBindingKey + "MissingWP", diagData.Type);
                                DiagnosticData delData = null;
                                try
                                {
                                    // First throws when no snapshot entry has this ID; the catch
                                    // traces that and leaves delData null, so the diagnostic is
                                    // added.
                                    delData = delDiagnosticCol.First(predicate => predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper());
                                }
                                catch
                                {
                                    GaldalinTrace.WriteLine("Diagnostics is not found with same ID");
                                }

                                // A diagnostic the user previously deleted stays suppressed
                                // because its snapshot copy with the same ID is marked deleted.
                                if (delData == null || !delData.IsDeleted)
                                {
                                    TxName.DiagnosticList.Add(diagData);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }


        /// <summary>
        /// Collects this title's workpapers with binding type 1, comparing TitleID after trimming
        /// and upper-casing. For every such workpaper and every audit-area row whose audit program
        /// key equals the workpaper's binding key, it clears the row's unnecessary diagnostics.
        /// When none of the four significance columns is "X", it adds one saying the workpaper can
        /// be removed, unless the user had deleted a diagnostic with the same ID.
        /// </summary>
        protected virtual void GenerateAUDUnnecessaryWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                List<WorkpaperDataStore> audDataStoreList = BinderDataStore.WorkpaperDataStores.FindAll(
                        pred => pred.DataBindingInfo.DataBindingTypeID == 1
                             && pred.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());

                if (audDataStoreList != null && audDataStoreList.Count > 0)
                {
                    foreach (WorkpaperDataStore workpaperDataStore in audDataStoreList)
                    {
                        if (workpaperDataStore.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper() &&
                            property.MainObjectCollection.ObjectList.Count > 0)
                        {
                            foreach (IObject item in property.MainObjectCollection.ObjectList)
                            {
                                IDREData TxName = (IDREData)item.SearchCellsBasedOnKey("Name");
                                IDREData TxSigClassTans = (IDREData)item.SearchCellsBasedOnKey("SigClassTans");
                                IDREData TxMaterialAccount = (IDREData)item.SearchCellsBasedOnKey("MaterialAccount");
                                IDREData TxSigFraudRisk = (IDREData)item.SearchCellsBasedOnKey("SigFraudRisk");
                                IDREData TxSubstantiveTesting = (IDREData)item.SearchCellsBasedOnKey("substantivetesting");
                                DiagnosticData[] delDiagnosticCol = TxName.DiagnosticList.ToArray();


                                // Pairs a row with a workpaper only when the program found for the
                                // area name is the one the workpaper is bound to.
                                if (FindAuditprogram(TxName.Value).Key.Trim().ToUpper() ==
                                    workpaperDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                                {
                                    TxName.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);
                                    // Exact "X" checks on the same four columns as the
                                    // missing-workpaper check; SigDisclosure does not count here
                                    // either.
                                    if (TxSigClassTans.Value != "X" && TxMaterialAccount.Value != "X" && TxSigFraudRisk.Value != "X" && TxSubstantiveTesting.Value != "X")
                                    {
                                        DiagnosticData diagData = new DiagnosticData();

                                        diagData.Description = "The Audit area that workpaper " + workpaperDataStore.WorkpaperName + " is associated with is not marked as significant in the scoping table and is not needed in your binder.\u00A0 Remove the workpaper.";

                                        diagData.Type = UnNecessaryWorkPapertype;
                                        // The ID does not include the workpaper, so one area
                                        // always yields the same ID whichever matching workpaper
                                        // triggered it.
                                        diagData.ID = TxName.GetDiagnosticsID("AUDUNNECESSARYWPDIAGNOSTICS", diagData.Type);
                                        DiagnosticData delData = null;
                                        try
                                        {
                                            // When no snapshot entry matches, First throws and the
                                            // empty catch leaves delData null, so the diagnostic
                                            // is added without a trace line.
                                            delData = delDiagnosticCol.First(predicate => predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper());
                                        }
                                        catch
                                        {
                                        }
                                        if (delData == null || !delData.IsDeleted)
                                        {
                                            TxName.DiagnosticList.Add(diagData);
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion
    }
}
