/*
 * Opens a binder, then runs its follow-up rules, and also serves row insertion and data-binding
 * lookups. Open reads the stored binder XML, builds one BinderWorkpaperDataStore and its user
 * customization data per Workpaper element, and records each workpaper's sync timestamp in
 * SyncLastUpdatedDtTm. RunRulesAfterOpenBinder depends on that state and should follow Open. It
 * runs title extension hooks in phases over UserCustomizeDataList and DataObjectsList, then saves
 * a rollforward binder under a resource lock only when HasAnyWorkpaperSyncDateChanged finds no
 * timestamp drift since Open. RunRulesAfterOpenBinderAsync starts the same pass through a
 * delegate, and WaitForRunRuleCompleteOnOpenBinder joins it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderCommands, IBinderDataStore, IBinderInfo, IDREBaseDataStore, IDisposable
    {
        /// <summary>
        /// Loads the persisted binder and rebuilds all workpaper data stores from it. When no
        /// binder data is returned, the workpaper list and customization list are left as they
        /// were, but the binder is still flagged as opened and saved.
        /// </summary>
        public void Open()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Taking the opened-state flags and timestamps only after this read means a
                    // failure here leaves IsBinderOpened untouched, because the exception is
                    // logged and rethrown.
                    var binder = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetBinderData(this);
                    // CheckForDeadWorkpaper adds entries to this map for each workpaper.
                    // MarkDeadWorkpaperFlag uses the result once, after every workpaper has been
                    // read.
                    var dictRollOverKeysToBeDeleted = new Dictionary<string, SortedDictionary<DateTime, List<BaseWorkpaperDefinition>>>(); 
                    // This snapshot of per-workpaper sync times is the baseline that
                    // HasAnyWorkpaperSyncDateChanged later compares against a fresh read to detect
                    // background updates.
                    SyncLastUpdatedDtTm = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetSyncLastUpdatedDtTmForBinder(ID);

                    UpdateWorkpapersInfoFromWM();

                    if (binder != null)
                    {
                        // A fresh list is created per open, so customization data from an earlier
                        // open is not merged into this one.
                        UserCustomizeDataList = new BinderUserCustomizeDataList();

                        // Clearing first makes repeated calls to Open rebuild the list instead of
                        // appending duplicate workpapers.
                        WorkpaperDataStores.Clear();
                        foreach (var wpElement in binder.Elements("Workpaper"))
                        {
                            var wpDataStore = new BinderWorkpaperDataStore(this);
                            wpDataStore.Read(wpElement);
                            WorkpaperDataStores.Add(wpDataStore);

                            //update the list of titlenames.
                            UpdateAvailableWorkpaperInfo(wpDataStore, true);

                            // The workpaper's own format flag decides which reader parses the
                            // customization data inside the same XML element.
                            if (wpDataStore.IsSaveInNewFormat)
                                ((BinderUserCustomizeDataList)UserCustomizeDataList).ReadList1(wpElement, wpDataStore, this);
                            else
                                ((BinderUserCustomizeDataList)UserCustomizeDataList).ReadList(wpElement, wpDataStore, this);

                            CheckForDeadWorkpaper(dictRollOverKeysToBeDeleted, wpDataStore);

                            if (SyncLastUpdatedDtTm != null)
                            {
                                // The lookup key is the instance GUID trimmed and upper-cased, so
                                // the snapshot's keys must use that same form for a match.
                                if (SyncLastUpdatedDtTm.ContainsKey(wpDataStore.InstanceID.ToString().Trim().ToUpper()))
                                {
                                    double dtTm = SyncLastUpdatedDtTm[wpDataStore.InstanceID.ToString().Trim().ToUpper()];
                                    // The value is stored with fifteen decimal places. For
                                    // example, 1.5 becomes "1.500000000000000", which keeps the
                                    // precision of the double.
                                    CommonFunctions.SetInfo(CommonFunctions.GetInfoKey(ID, wpDataStore.InstanceID.ToString(), "infokeysync"),dtTm.ToString("F15"));
                                }
                            }
                        }

                        // This runs after the loop because the dead-workpaper decision needs the
                        // entries gathered from all workpapers.
                        MarkDeadWorkpaperFlag(dictRollOverKeysToBeDeleted);
                    }
                    IsBinderOpened = true;
                    IsBinderSaved = true;
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                    // Every exception is rethrown after tracing, so a failed open reaches the
                    // caller and the opened flags stay unset.
                    throw ex1;
                }
            }
        }

        /// <summary>
        /// Applies every deletion before any update. An audit area whose Industry yields no title
        /// extension is skipped silently. A null or empty list simply skips its phase.
        /// </summary>
        public void UpdateAuditAreaListObjectCollection(AuditAreaDataList auditAreaDataList,
                                                        AuditAreaDataList deletedAuditAreaDataList)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (deletedAuditAreaDataList != null && deletedAuditAreaDataList.Count > 0)
                    {
                        foreach (AuditAreaData deletedAuditAreaData in deletedAuditAreaDataList)
                        {
                            var titleExtn = GetTitleExtensionObject(deletedAuditAreaData.Industry);
                            if (titleExtn != null)
                            {
                                titleExtn.DeleteAuditArea(deletedAuditAreaData);
                            }
                        }
                    }

                    if (auditAreaDataList != null && auditAreaDataList.Count > 0)
                    {
                        foreach (AuditAreaData auditAreaData in auditAreaDataList)
                        {
                            var titleExtn = GetTitleExtensionObject(auditAreaData.Industry);
                            if (titleExtn != null)
                            {
                                titleExtn.UpdateAuditArea(auditAreaData);
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deserializes the definition XML into a list and delegates to the list overload with a
        /// false flag. A malformed XML string surfaces as a traced and rethrown exception.
        /// </summary>
        public void CreateWorkpaperDataStore(string workPaperDefinationXML)
        {
            using (new FunctionTimer(workPaperDefinationXML))
            {
                try
                {
                    var baseWPDefinitionList = new BaseWorkpaperDefinitionList();
                    baseWPDefinitionList.Deserialize(workPaperDefinationXML);

                    CreateWorkpaperDataStore(baseWPDefinitionList, false);
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens a workpaper only once. If the instance is not a BinderWorkpaperDataStore, or it
        /// already has HasCreateDataOccurred set, nothing happens.
        /// </summary>
        public void OpenWorkpaperDataStore(string instanceID, string wpName, bool HasBeenSignOff)
        {
            using (new FunctionTimer(instanceID + "  wpName='" + wpName + "'"))
            {
                try
                {
                    var workpaperDataStore = WorkpaperDataStores[instanceID] as BinderWorkpaperDataStore;
                    if (workpaperDataStore != null && !workpaperDataStore.HasCreateDataOccurred)
                    {
                        // A name already stored on the data store wins over wpName, which only
                        // fills a missing or empty name.
                        if (String.IsNullOrEmpty(workpaperDataStore.WorkpaperName))
                        {
                            workpaperDataStore.WorkpaperName = wpName;
                        }
                        OpenExistingWorkpaperDataStore(workpaperDataStore);
                        // The sign-off flag is set after OpenExistingWorkpaperDataStore, so the
                        // open step sees the previous value.
                        workpaperDataStore.HasBeenSignedOff = HasBeenSignOff;
                    }
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Hands the DRE this same instance through its IBinderDataStore interface.
        /// </summary>
        public IBinderDataStore GetDataStoreForDRE()
        {
            using (new FunctionTimer())
            {
                try
                {
                    return this;
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Finds the program step object whose key matches rowGUID in the workpaper's volatile
        /// container and returns that key. It returns null when the workpaper, its container, the
        /// program step collection, the match or the key is missing or empty.
        /// </summary>
        public string GetProgramStepID(string workPaperInstanceID, string rowGUID)
        {
            try
            {

                IObjectCollection matchedCollection = null;
                IObject matchedObject = null;

                //Get the wpDataStore
                WorkpaperDataStore wpDataStore = WorkpaperDataStores[workPaperInstanceID];
                if (wpDataStore != null && wpDataStore.VolatileContainer != null)
                {
                    //Get the ProgramStep's collection from the WP's container
                    matchedCollection = wpDataStore.VolatileContainer.GetContent(GetProgramStepObjectCollectionKey(wpDataStore.TitleID));
                    if (matchedCollection != null)
                    {
                        //search in the Collection for the object which has the key as RowGUID of a respective Workpaper's Table's row
                        matchedObject = matchedCollection.ObjectList.SearchBasedOnKey(rowGUID);
                        //Get the key of the matched object.
                        if (matchedObject != null && !String.IsNullOrEmpty(matchedObject.Key))
                        {
                            return matchedObject.Key;
                        }
                    }
                }
                return null;

            }
            catch (Exception ex1)
            {
                GaldalinTrace.WriteException(ex1);
                throw;
            }
        }

        /// <summary>
        /// Runs the after-open rule phases in a fixed order: backward-compatibility hooks and
        /// default data, loading customization collections, OnOpenBinder rules on a dummy
        /// workpaper, rollforward customization transfer, RF settings, version-7 rules, hidden
        /// customization handling, and finally an optional save. Each phase checks
        /// IsBinderCloseInitiated and returns at once when a close has begun. IsRuleRunInProgress
        /// stays true until the finally block, whichever way the method exits.
        /// </summary>
        public void RunRulesAfterOpenBinder()
        {
            using (new FunctionTimer())
            {
                try
                {
                    IsRuleRunInProgress = true;
                    // The title list is read once and reused by the later per-title phases, so
                    // titles added during the run are not visited.
                    List<string> titleIDs = GetListOfTitlesInBinder();

                    using (new FunctionTimer("Create Default Object Collection and SupportBackwardCompatibility..."))
                    {

                        foreach (string titleID in titleIDs)
                        {
                            // The close check sits before each title's work, so a close request
                            // stops the pass between titles, not in the middle of one.
                            if(IsBinderCloseInitiated)return;

                            using (new FunctionTimer("SupportBackward Compatibility..." + titleID))
                            {
                                var titleExtn = GetTitleExtensionObject(titleID);
                                if (titleExtn != null)
                                {
                                    // The backward-compatibility hook for a title runs before
                                    // CreateDefaultData for that same title.
                                    titleExtn.BeforeRunRuleOnOpenBinder();
                                }
                            }

                            CreateDefaultData(titleID);
                        }
                    }
                    

                    using (new FunctionTimer("Load ObjectCollections..."))
                    {
                        //Complete the loading of all the secondary data collection that are not required during binder open.
                        foreach (Container container in UserCustomizeDataList as IEnumerable<IObjectContainer>)
                        {
                            if (IsBinderCloseInitiated) return;

                            foreach (var userCustomizeCollectionData in container.ContentList)
                            {
                                if (IsBinderCloseInitiated) return;

                                //Update the UserDataObjectModel property of user customize collection data that was created during open binder.
                                if (userCustomizeCollectionData.Value.UserDataObjectModel == null)
                                {
                                    // Fills a missing UserDataObjectModel from the title's model
                                    // map, using the collection key. If no model is found, the
                                    // entry stays null and is skipped below.
                                    WrapperUserDataObjectModel wrapperUserDataObjectModel = WrapperUserDataObjectModel.GetData(container.TitleID);
                                    UserDataObjectModel containerUserDataObjectModel = null;
                                    if (wrapperUserDataObjectModel != null && wrapperUserDataObjectModel.TryGetValue(userCustomizeCollectionData.Key, out containerUserDataObjectModel))
                                        userCustomizeCollectionData.Value.UserDataObjectModel = containerUserDataObjectModel;
                                }

                                // Only collections with a resolved model are materialized. The
                                // same null test gates the OnOpenBinder phase later.
                                if (userCustomizeCollectionData.Value.UserDataObjectModel != null)
                                {
                                    //Create the UserCustomize collection.
                                    GetCollection(container.MajorContainerList, container.TitleID,
                                                  container.Key, userCustomizeCollectionData.Key,
                                                  container.DataBindingInfo.DataBindingTypeID);
                                    
                                }
                            }
                        }
                    }

                    //Create a Dummy WP on which we will execute the Rule
                    //We also want to add the Dummy WP to the WPDataStoreList of the BinderDataStore so that
                    //the GarbageCollectionRules can be executed properly even if no WP Info is supplied
                    BinderWorkpaperDataStore wpDataStore = new BinderWorkpaperDataStore(this);

                    //OnOpenBinderRule will be executed to initialize values in the collection like ws_indicator, AccessLevel, RowState
                    using (new FunctionTimer("Run ObjectCollection->OnOpenBinder() function..."))
                    {
                        // The dummy workpaper gets a fresh GUID so it can join the workpaper list
                        // through the change transaction. The same InstanceID is later passed to
                        // SaveWorkpaperChanges.
                        wpDataStore.InstanceID = Guid.NewGuid();
                        ((BinderWorkpaperDataStoreList)WorkpaperDataStores).BeginChangeTransaction(wpDataStore, NotificationTransactionType.AddWorkPaper);
                        foreach (Container containerList in UserCustomizeDataList as IEnumerable<IObjectContainer>)
                        {
                            foreach (var userCustomizeCollectionData in containerList.ContentList)
                            {
                                // Entries without a model, or without an OnOpenBinderRule name,
                                // are skipped. The close check therefore only runs for entries
                                // that would execute a rule.
                                if (userCustomizeCollectionData.Value.UserDataObjectModel != null && !String.IsNullOrEmpty(userCustomizeCollectionData.Value.UserDataObjectModel.OnOpenBinderRule))
                                {
                                    if (IsBinderCloseInitiated) return;

                                    var titleExtn = GetTitleExtensionObject(containerList.TitleID);
                                    // The named rule method receives these three arguments in this
                                    // order: container key, collection key, then the container's
                                    // DataBindingInfo.
                                    object[] paramList = { containerList.Key, userCustomizeCollectionData.Key, containerList.DataBindingInfo };
                                    if (titleExtn != null)
                                    {
                                        CommonFunctions.ExecuteMethod(titleExtn, userCustomizeCollectionData.Value.UserDataObjectModel.OnOpenBinderRule, paramList);
                                    }
                                }
                            }
                        }
                    }

                    //Backend for Transfer Customization During Rollforward that are not completed yet..
                    using (new FunctionTimer("Run TransferCustomizationDuringRollforward ( If Any )..."))
                    {
                        foreach (string titleID in titleIDs)
                        {
                            if (IsBinderCloseInitiated) return;

                            // Only title extensions that implement IKnowledgeCoachTitleExtension4
                            // take part. Others yield null from the cast and are skipped.
                            var titleExtn = GetTitleExtensionObject(titleID) as IKnowledgeCoachTitleExtension4;
                            if (titleExtn != null)
                            {
                                titleExtn.TransferCustomizationDuringRollforward();
                            }
                        }
                    }

                    //Marking the objects as rollover initial objects for preserving the hierarchy in future rollforward.
                    using (new FunctionTimer("Apply RF Settings ( If Any )..."))
                    {
                        // Each nesting level is copied with ToList, so enumeration walks a
                        // snapshot even if ApplyRFSettings changes the underlying lists.
                        foreach (var titleCollection in DataObjectsList.ToList())
                        {
                            if (IsBinderCloseInitiated) return;

                            foreach (var containerList in titleCollection.ToList())
                            {
                                if (IsBinderCloseInitiated) return;

                                foreach (var container in containerList.ToList())
                                {
                                    if (IsBinderCloseInitiated) return;

                                    container.ApplyRFSettings();
                                }
                            }
                        }
                    }

                    //Execute the Run Rule behavior version 2.
                    using (new FunctionTimer("Run Rule After Apply RF Settings"))
                    {
                        foreach (string titleID in titleIDs)
                        {
                            if (IsBinderCloseInitiated) return;

                            // This phase runs after RF settings are applied, and only for
                            // extensions that implement IKnowledgeCoachTitleExtension7.
                            var titleExtn = GetTitleExtensionObject(titleID) as IKnowledgeCoachTitleExtension7;
                            if (titleExtn != null)
                            {
                                titleExtn.RunRuleAfterApplyRFSettings();
                            }
                        }
                    }

                    using (new FunctionTimer("Reject Hidden Customization ( If Any )..."))
                    {
                        // For each object with hidden customization, the customization is rejected
                        // only when every Answer property can be reset. An object with no Answer
                        // properties counts as resettable too, because cond starts true. Otherwise
                        // the customization is made visible instead.
                        var cond = false;
                        foreach (var item in ObjectWithHiddenCustomization)
                        {
                            cond = true;
                            foreach (var objProp in item.PropertyList.Where(pred=>pred.Type==ObjectPropertyType.Answer))
                            {
                                if(!objProp.CanResetAnswerBasedOnResetCondition())
                                {
                                    cond = false;
                                    break;
                                }
                            }
                            
                            if (cond)
                                item.RejectCustomization(false, false);
                            else
                                item.ShowInvisibleCustomization = true;
                        }
                        // Clearing the list means a later pass does not handle the same objects
                        // again.
                        ObjectWithHiddenCustomization.Clear();
                    }

                    if (IsBinderCloseInitiated) return;

                    //Once all the collections are loaded in order to start tracking changes
                    //we need to Set the end of Transaction.
                    ((BinderWorkpaperDataStoreList)WorkpaperDataStores).EndChangeTransaction();

                    if (IsBinderCloseInitiated) return;
                    using (new FunctionTimer("Save Workpaper Changes..."))
                    {
                        // The save step runs only when three things hold: the binder lock is
                        // granted for write, no workpaper's sync time changed since Open, and the
                        // binder is a rollforward binder.
                        using (Galdalin.CommonLibrary.ResourceLock rLock = new Galdalin.CommonLibrary.ResourceLock())
                        {
                            string lrfGuid = EngagementData.GetLFRGuid(ID);
                            string wpBinderGuid = EngagementData.GetWMBinderGuid(ID);
                            string binderPath = EngagementData.GetBinderPath(ID);

                            GaldalinTrace.WriteLine("Binder ID : " + wpBinderGuid);
                            GaldalinTrace.WriteLine("Lfr Guid : " + lrfGuid);

                            var lockBinder = false;
                            try
                            {
                                // If either GUID string cannot be parsed, or LockBinder throws,
                                // the exception is logged, lockBinder stays false and no save
                                // happens.
                                lockBinder = rLock.LockBinder(CommonFunctions.LoggedComputerName, new Guid(lrfGuid), new Guid(wpBinderGuid), "Galdalin KnowledgeCoach", Galdalin.CommonLibrary.ResourceLockAccess.Write, Galdalin.CommonLibrary.ResourceLockAccess.None);
                            }
                            catch (Exception ex)
                            {
                                CommonFunctions.AppendToCriticalLog(wpBinderGuid, binderPath, "Exception during ResourceLock.LockBinder() call." + ex.Message);
                                GaldalinTrace.WriteException(ex);
                            }


                            GaldalinTrace.WriteLine("Can Lock Binder : " + lockBinder.ToString());
                            if (lockBinder)
                            {
                                if (!HasAnyWorkpaperSyncDateChanged())
                                {
                                    if (Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.IsRollforwardBinder(ID))
                                    {
                                        GaldalinTrace.WriteLine("Resource Lock is set and saving in progress...");
                                        // Saves the changes recorded under the dummy workpaper's
                                        // InstanceID. Then it saves every workpaper with the
                                        // initial rollforward, and only after that deletes older
                                        // collections and objects.
                                        SaveWorkpaperChanges(wpDataStore.InstanceID, true);

                                        SaveAllWorkpaperWithInitialRollforward();

                                        DeleteAllOlderCollectionAndObjects();
                                    }
                                    else
                                    {
                                        GaldalinTrace.WriteLine("Binder identified as not a rollforwarded binder.");
                                    }
                                    // The forced-save flag is cleared whenever the sync check
                                    // passes, even when the binder is not a rollforward binder and
                                    // nothing was saved.
                                    CommonFunctions.SaveForceFullyDuringOpenBinder = false;
                                }
                                else
                                {
                                    CommonFunctions.AppendToCriticalLog(wpBinderGuid, binderPath, "Open binder save prevented due to Sync time mismatched.");
                                    GaldalinTrace.WriteLine("Open binder save prevented due to Sync time mismatched.");
                                }
                            }
                            else
                            {
                                CommonFunctions.AppendToCriticalLog(wpBinderGuid, binderPath, "Open binder save prevented due to lock returned false.");    
                                GaldalinTrace.WriteLine("Open binder save prevented due to lock returned false.");
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    // Unlike most methods here, exceptions are traced but not rethrown. A failure
                    // in any phase ends the pass without reaching the caller or the async
                    // EndInvoke.
                    GaldalinTrace.WriteException(ex1);
                }
                finally
                {
                    IsRuleRunInProgress = false;
                }
            }
        }

        /// <summary>
        /// Returns true, after showing a message box that lists the instances, when any workpaper's
        /// stored sync time differs from the snapshot taken in Open. For example, with a snapshot
        /// {A:1.0} and a database read of {A:1.5, B:2.0}, A is reported and B is ignored because it
        /// was not in the snapshot. It returns false when there is no drift, the snapshot is empty,
        /// or an exception is traced.
        /// </summary>
        public bool HasAnyWorkpaperSyncDateChanged()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (SyncLastUpdatedDtTm.Count > 0)
                    {
                        var dbDtTmList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetSyncLastUpdatedDtTmForBinder(ID);
                        var instanceList = new List<string>();
                        var sbInstances = new System.Text.StringBuilder();
                        if (dbDtTmList != null)
                        {
                            foreach (var item in dbDtTmList)
                            {
                                if (SyncLastUpdatedDtTm != null && SyncLastUpdatedDtTm.ContainsKey(item.Key))
                                {
                                    // Compares with CompareTo rather than a tolerance, so any
                                    // difference in the stored double counts as a change.
                                    if (item.Value.CompareTo(SyncLastUpdatedDtTm[item.Key]) != 0)
                                    {
                                        instanceList.Add(item.Key);
                                        sbInstances.Append(item.Key + Environment.NewLine);
                                    }
                                }
                            }
                        }

                        if (instanceList.Count > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Following workpapers were updated in background while opening this binder. Please close and reopen the binder again." + Environment.NewLine + sbInstances.ToString(),
                                ResourceHelper.GetMessageCaption(),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Asterisk);

                            return true;
                        }
                    }
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                }

                return false;
            }
        }

        /// <summary>
        /// Starts RunRulesAfterOpenBinder through a delegate's BeginInvoke and keeps the delegate
        /// and IAsyncResult. WaitForRunRuleCompleteOnOpenBinder needs both to join the pass.
        /// </summary>
        public void RunRulesAfterOpenBinderAsync()
        {
            using (new FunctionTimer())
            {
                try
                {
                    OnRunRulesBackProcess = new RunRulesBackProcess(RunRulesAfterOpenBinder);
                    if (OnRunRulesBackProcess != null)
                    {
                        AsyncResultForRunRulesAsync = OnRunRulesBackProcess.BeginInvoke(null, null);
                    }

                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                }
            }
        }

        /// <summary>
        /// Blocks until the background rule pass finishes, if it is still running. Then it drops
        /// both references, so a second call returns at once.
        /// </summary>
        public void WaitForRunRuleCompleteOnOpenBinder()
        {
            using (new FunctionTimer())
            {
                try
                {
                    //Wait for the completion of Async method OnOpenBinder.
                    if (AsyncResultForRunRulesAsync != null && OnRunRulesBackProcess != null &&
                        !AsyncResultForRunRulesAsync.IsCompleted)
                        OnRunRulesBackProcess.EndInvoke(AsyncResultForRunRulesAsync);

                    // Both references are reset even when the pass had already completed, which
                    // makes the wait callable more than once.
                    AsyncResultForRunRulesAsync = null;
                    OnRunRulesBackProcess = null;
                }
                catch (Exception ex1)
                {
                    GaldalinTrace.WriteException(ex1);
                }
            }
        }

        #region "Data Binding"

        /// <summary>
        /// This is called by the DRE functions.
        /// </summary>
        public string GetMatchedContainerInfo(string titleID, string bindingKey, string majorContainerList,
                                              string wpRefTag, string bindingName)
        {
            try
            {
                IObjectCollection objectCollectionToBeSearched = null;
                IObjectProperty objectProperty = null;
                BaseWorkpaperDefinition wpDefinition = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);

                // Returns a code string: "U" or "T" for Create bindings depending on whether a
                // matching workpaper exists, "T" for TableLookup, and "T,<key>", "U" or "F" for
                // other types after a row search. Any unknown workpaper definition or exception
                // yields "F".
                if (wpDefinition != null)
                {
                    switch (wpDefinition.DataBindingInfo.DataBindingTypeID)
                    {
                        case (int)DataBindingType.Create:
                            {
                                // A Create binding matches an existing workpaper only when the
                                // title, the major container list and the binding key all compare
                                // equal.
                                if(WorkpaperDataStores.Exists(pred=>pred.TitleID.IsStringEqual(titleID)
                                    && pred.DataBindingInfo.MajorContainerList.IsStringEqual(majorContainerList)
                                    && pred.DataBindingInfo.DataBindingKey.IsStringEqual(bindingKey)))
                                        return "U";
                                else
                                    return "T";
                            }
                        case (int)DataBindingType.TableLookup:
                            return "T";
                        default:
                            {
                                //Get all the Collection
                                objectCollectionToBeSearched = GetSourceCollectionForAssociatedWorkpaper(titleID, wpRefTag, majorContainerList) as IObjectCollection;
                                break;
                            }
                    }

                }

                // This is reached only in the default binding case, because the Create and
                // TableLookup cases return directly.
                if (objectCollectionToBeSearched != null)
                {
                    //Search the rows to see whether the data entry cell property = bindingName
                    foreach (IObject objectData in objectCollectionToBeSearched.ObjectList)
                    {
                        objectProperty = objectData.GetDataEntryCellProperty();
                        // The first row whose data entry cell value equals bindingName decides the
                        // result. Later rows are not examined.
                        if (objectProperty != null && objectProperty.Value.IsStringEqual(bindingName))
                        {
                            // A row already bound to a workpaper of the same title yields "U". An
                            // unbound row returns "T," followed by its key, so the caller receives
                            // the row key to bind.
                            if(WorkpaperDataStores.FirstOrDefault(pred => pred.TitleID.IsStringEqual(titleID)
                                && pred.DataBindingInfo.DataBindingKey.IsStringEqual(objectData.Key)) != null)
                                return "U";
                            else
                                return "T," + objectData.Key;
                        }
                    }
                }
                return @"F";
            }
            catch (Exception ex1)
            {
                GaldalinTrace.WriteException(ex1);
            }
            return @"F";
        }

        #endregion

        /// <summary>
        /// Inserts NumOfRows rows at the index of the row with selectedRowID in a BinderObjectList.
        /// Any other collection type, or null, returns null without inserting. The new rows are not
        /// passed to RuleBuilder here.
        /// </summary>
        public IObject InsertRow(System.Collections.ICollection parentCollection, string selectedRowID, int NumOfRows, bool bInsertBefore)
        {
            try
            {
                if (parentCollection != null && parentCollection is BinderObjectList)
                {
                    int parentRowIndex = (parentCollection as BinderObjectList).IndexOfRowBasedOnId(parentCollection as BinderObjectList, selectedRowID);
                    return InsertRow(NumOfRows, parentCollection as BinderObjectList, parentRowIndex);
                }

                return null;
            }
            catch (Exception ex1)
            {
                GaldalinTrace.WriteException(ex1);
                throw;
            }
        }
        /// <summary>
        /// Inserts rows relative to a selected table row and then builds rules for the inserted
        /// object. An unknown tableId returns without doing anything.
        /// </summary>
        public void InsertRow(WorkpaperDataStore wpDataStore, string tableId, string selectedRowID, int NumOfRows, string RowTemplateID, bool bInsertBefore)
        {
            try
            {
                RowData rowData = null;
                BinderObjectList objectList = null;
                WorkpaperTable table = null;
                IObject insertedObject = null;
                int nIndex = -1;

                //get parent collection from row datastore
                table = (wpDataStore as BinderWorkpaperDataStore).WorkpaperElementList[tableId] as WorkpaperTable;
                if (table == null)
                {
                    return;
                }

                // When the selected row is bound to an object, the insert targets that object's
                // parent list. Otherwise the target collection is resolved from the row template's
                // data reference expression.
                rowData = (wpDataStore as BinderWorkpaperDataStore).GetWorkPaperRowData(tableId, selectedRowID);
                if (rowData != null && rowData.BindedObject != null)
                {
                    objectList = rowData.BindedObject.ParentObjectList as BinderObjectList;

                    //The insert should be done only for the same tempaltes and not for multi-template tables
                    if (RowTemplateID != null && RowTemplateID != string.Empty && objectList != null)
                    {
                        // When the requested template fits the selected row's template, rows
                        // become siblings of it. When it does not, a single row goes into the
                        // selected object's child list instead, whatever NumOfRows is.
                        if (table.TableTemplate.IsContainerTemplateExists(table.TableTemplate.Rows,
                            RowTemplateID, rowData.RowTemplateID))
                        {
                            // If the selected object sits at index 3, an insert after it uses
                            // index 4, and an insert before it keeps index 3.
                            nIndex = objectList.IndexOf(rowData.BindedObject);
                            if (bInsertBefore == false)
                                nIndex = nIndex + 1;

                            insertedObject = InsertRow(NumOfRows, objectList, nIndex);
                            if (insertedObject != null)
                            {
                                RuleBuilder.BuildRule(insertedObject);
                            }
                            // This path builds rules itself and returns early, so rules are not
                            // built a second time at the end.
                            return;
                        }
                        else
                        {
                            insertedObject = InsertRow(1, rowData.BindedObject.ChildObjectList, -1);
                        }
                    }
                }
                else
                {
                    // Keywords in the expression are replaced only when the workpaper has a
                    // binding key. The resolved path is then passed to the data reference engine
                    // to find the target collection.
                    string Xpath = table.TableTemplate.Rows.GetDataReferenceExpressionForRowTemplate(RowTemplateID);
                    if (wpDataStore != null && wpDataStore.DataBindingInfo.DataBindingKey != null && Xpath != null)
                    {
                        Xpath = CommonFunctions.ReplaceKeywords(Xpath, table.WorkpaperDataStore);
                    }
                    System.Collections.ICollection objectCollection = this.DataReferenceEngine.GetCollection(Xpath, wpDataStore);
                    // If the resolved collection is not a BinderObjectList, nothing is inserted
                    // and no rules are built.
                    if (objectCollection != null && objectCollection is BinderObjectList)
                    {
                        insertedObject = InsertRow(NumOfRows, objectCollection as BinderObjectList, -1);
                    }
                }


                //Build rules for inserted Object
                if (insertedObject != null)
                {
                    RuleBuilder.BuildRule(insertedObject);
                }
            }
            catch (Exception ex1)
            {
                GaldalinTrace.WriteException(ex1);
                throw;
            }
        }
    }
}
