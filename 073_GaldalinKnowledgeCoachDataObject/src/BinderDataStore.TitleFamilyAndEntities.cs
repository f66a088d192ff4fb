using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataModel;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// This class represents the BinderDataStore.
    /// </summary>
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore, IBinderCommands
    {
        #region Public Properties

        /// <summary>
        /// Get the titles that has
        /// a) Foundation workpapers
        /// and b) Having atleast one Core workpaper
        /// </summary>
        public List<string> GetTitlesWithFoundationWorkpaper()
        {
            List<string> workpapersWithCoreWP = new List<string>();
            Dictionary<string, BaseWorkpaperDefinitionList> wpDefinitionList = new Dictionary<string, BaseWorkpaperDefinitionList>();
            BaseWorkpaperDefinitionList wpDefinition = null;

            try
            {
                // Each title's definitions are fetched once per call and cached under the trimmed
                // upper-case TitleID, so "abc " and "ABC" share one entry. A null result from the
                // content library is also stored and is not looked up again for that title.
                foreach (WorkpaperDataStore workpaperDataStore in WorkpaperDataStores)
                {
                    if (!wpDefinitionList.TryGetValue(workpaperDataStore.TitleID.Trim().ToUpper(), out wpDefinition))
                    {
                        wpDefinition = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workpaperDataStore.TitleID);
                        wpDefinitionList.Add(workpaperDataStore.TitleID.Trim().ToUpper(), wpDefinition);
                    }

                    if (wpDefinition != null)
                    {
                        BaseWorkpaperDefinition wpDef = wpDefinition[workpaperDataStore.ReferenceTag];
                        // A title is added once, in trimmed upper-case form, however many core
                        // workpapers it has. A workpaper whose ReferenceTag is not in the
                        // definitions returns no title.
                        if (wpDef != null && wpDef.IsCoreWorkpaper &&
                            !workpapersWithCoreWP.Contains(workpaperDataStore.TitleID.Trim().ToUpper()))
                        {
                            workpapersWithCoreWP.Add(workpaperDataStore.TitleID.Trim().ToUpper());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced. The caller gets the partial list collected up to
                // that point, never an exception.
                GaldalinTrace.WriteException(ex);
            }
            return workpapersWithCoreWP;
        }

        /// <summary>
        /// this function identifies if there is a version in the title family that is already use in the engagement
        /// that has core workpapers. If there is some version it return that version.
        /// It requires titleID, BaseID and a list of TitleVersionID in the engagement to check if version is in family
        /// Start by Reading the Title to Find Primary if not Primary call this function
        /// </summary>
        /// <param name="titleID">titleID for which we want to find the primary Title</param>
        public string GetPrimaryTitleAmongTitleFamily(string titleID)
        {
            try
            {
                // The version list is read once and passed to every family check, so it is not
                // fetched again for each workpaper.
                var listWorkingVersionData = ContentLibrary.ContentLibrary.GetTitleVersions();

                Dictionary<string, BaseWorkpaperDefinitionList> wpDefinitionList = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wpDefinition = null;

                // The first workpaper in WorkpaperDataStores order that is core and from the same
                // family wins. The result depends on that order when several family versions have
                // core workpapers.
                foreach (WorkpaperDataStore workpaperDataStore in WorkpaperDataStores)
                {
                    // This uses the same per-call definition cache as
                    // GetTitlesWithFoundationWorkpaper, with the same cached null when a title
                    // has no definitions.
                    if (!wpDefinitionList.TryGetValue(workpaperDataStore.TitleID.Trim().ToUpper(), out wpDefinition))
                    {
                        wpDefinition = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workpaperDataStore.TitleID);
                        wpDefinitionList.Add(workpaperDataStore.TitleID.Trim().ToUpper(), wpDefinition);
                    }

                    if (wpDefinition != null)
                    {
                        BaseWorkpaperDefinition wpDef = wpDefinition[workpaperDataStore.ReferenceTag];
                        if (wpDef != null && wpDef.IsCoreWorkpaper && ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleID, workpaperDataStore.TitleID, listWorkingVersionData))
                        {
                            return workpaperDataStore.TitleID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // If no family version has a core workpaper, or the scan fails, the given titleID is
            // returned unchanged. Callers can always use the result as a title.
            return titleID;
        }

        /// <summary>
        /// this function identifies primary title among family
        /// From that title read the core workpaper and send back the instance ID.
        /// Status in the binder should be considered.
        /// </summary>
        public string GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(string titleID)
        {
            try
            {
                var listWorkingVersionData = ContentLibrary.ContentLibrary.GetTitleVersions();

                Dictionary<string, BaseWorkpaperDefinitionList> wpDefinitionList = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wpDefinition = null;

                // The matching rule is the same as in GetPrimaryTitleAmongTitleFamily, but this
                // returns the workpaper's instance ID instead of its title.
                foreach (WorkpaperDataStore workpaperDataStore in WorkpaperDataStores)
                {
                    if (!wpDefinitionList.TryGetValue(workpaperDataStore.TitleID.Trim().ToUpper(), out wpDefinition))
                    {
                        wpDefinition = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workpaperDataStore.TitleID);
                        wpDefinitionList.Add(workpaperDataStore.TitleID.Trim().ToUpper(), wpDefinition);
                    }

                    if (wpDefinition != null)
                    {
                        BaseWorkpaperDefinition wpDef = wpDefinition[workpaperDataStore.ReferenceTag];
                        if (wpDef != null && wpDef.IsCoreWorkpaper && ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleID, workpaperDataStore.TitleID, listWorkingVersionData))
                        {
                            return workpaperDataStore.InstanceID.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An empty string means no core workpaper was found in the family, or the scan failed.
            return string.Empty;
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// depending on the name of Risk, we would find the list of workpapers in which risk key is same.
        /// </summary>
        /// <param name="titleID"> Title name</param>
        /// <param name="riskName">Name of risk</param>
        public List<string> GetWorkpapersForLinkedRiskInProgramStep(string titleID,string riskName)
        {
            List<string> workpaperInstanceIDs = new List<string>();
            IObjectContainer volatileContainer = null;
            IObjectCollection programStepCollection = null;

            try
            {
                // An empty risk name returns an empty list without touching the content library
                // keys.
                if (!string.IsNullOrEmpty(riskName))
                {
                    string programStepCollectionKey = GetProgramStepObjectCollectionKey(titleID);
                    string linkRiskPropertyKey = GetProgramStepLinkRiskPropertyKey(titleID);

                    // A title that has no program step collection or link-risk property key yields
                    // no matches.
                    if (!string.IsNullOrEmpty(programStepCollectionKey) && !string.IsNullOrEmpty(linkRiskPropertyKey))
                    {
                        foreach (WorkpaperDataStore workpaperDataStore in WorkpaperDataStores.FindAll((pred) => pred.TitleID.IsStringEqual(titleID)))
                        {
                            volatileContainer = workpaperDataStore.VolatileContainer;
                            // Collection keys in ContentList are looked up in trimmed upper-case
                            // form.
                            if (volatileContainer != null &&
                                volatileContainer.ContentList.TryGetValue(programStepCollectionKey.Trim().ToUpper(), out programStepCollection) &&
                                programStepCollection != null)
                            {
                                foreach (IObject programStep in programStepCollection.ObjectList)
                                {
                                    IObjectProperty linkedRiskProperty = programStep.SearchCellsBasedOnKey(linkRiskPropertyKey);
                                    if (linkedRiskProperty != null && !string.IsNullOrEmpty(linkedRiskProperty.Value))
                                    {
                                        // Linked risks are stored as one ';'-separated string and
                                        // compared one entry at a time, so "R1;R2" matches both
                                        // "R1" and "R2". The instance ID is added once for every
                                        // matching step and entry, so the list can hold the same
                                        // workpaper more than once.
                                        foreach (string linkedRisk in linkedRiskProperty.Value.Split(new char[] { ';' }))
                                        {
                                            if (linkedRisk.IsStringEqual(riskName))
                                            {
                                                workpaperInstanceIDs.Add(workpaperDataStore.InstanceID.ToString());
                                            }
                                        }
                                    }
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
            return workpaperInstanceIDs;
        }

        /// <summary>
        /// Get index and name of KBA502
        /// </summary>
        public string GetIndexAndNameOfKBA502(string titleID)
        {
            // The overload is called with the fixed major container list key
            // "PRIMARYMAJORCONTAINERLIST".
            return GetIndexAndNameOfKBA502(titleID, "PRIMARYMAJORCONTAINERLIST");
        }

        /// <summary>
        /// Determines if the user has rights to current editor for KBA502 (General Workpaper) or not.
        /// </summary>
        public bool IsUserHasCurrentEditorRightForKBA502(string titleID)
        {
            // The check uses the same fixed major container list key as GetIndexAndNameOfKBA502.
            return IsUserHasCurrentEditorRightForKBA502(titleID, "PRIMARYMAJORCONTAINERLIST");
        }

        /// <summary>
        /// Method to retrieve the Entities of the Title from GA100. Will create the Object Collection 'Other
        /// Information' if it doesn't exists and returns the list of entities in it.
        /// </summary>
        public WorkpaperDataBindingInfoList GetEntities(string titleID)
        {
            WorkpaperDataBindingInfoList dataBindingInfoList = new WorkpaperDataBindingInfoList();

            try
            {
                OtherInfoMap infoMap = WrapperOtherInfoMap.GetData(titleID);

                // Only workpapers of this title whose reference tag is the one the other-info map
                // marks for entity information are read.
                foreach (WorkpaperDataStore wpDataStore in WorkpaperDataStores)
                {
                    if (wpDataStore.TitleID.IsStringEqual(titleID) &&
                       wpDataStore.ReferenceTag.IsStringEqual(infoMap.WorkpaperReferenceTagToIdentifyEntityInfo))
                    {
                        // Verify whether the DB has the OtherInfoCollection
                        IObjectCollection objCollection = null;

                        objCollection = GetCollection(wpDataStore.DataBindingInfo.MajorContainerList,
                                                      titleID,
                                                      wpDataStore.DataBindingInfo.DataBindingKey,
                                                      infoMap.ObjectCollectionKeyToIdentifyEntityInfo,
                                                      wpDataStore.DataBindingInfo.DataBindingTypeID);

                        if (objCollection != null)
                        {
                            // Only the first object of the collection is looked at. Both branches
                            // leave the loop, so each matching workpaper adds at most one entity.
                            foreach (IObject obj in objCollection.ObjectList)
                            {
                                IObjectProperty propertyToCheckEntityName =
                                                obj.PropertyList.SearchBasedOnKey(infoMap.PropertyKeyToIdentifyEntityName);
                                if (propertyToCheckEntityName == null)
                                {
                                    // If the first object lacks the entity-name property, this
                                    // workpaper adds no entity.
                                    break;
                                }
                                else
                                {
                                    DataBindingInfoForUI dataBindingInfo = new DataBindingInfoForUI();
                                    // Entities read back from the store are marked as used, so
                                    // passing this list to UpdateEntities writes none of them
                                    // again.
                                    dataBindingInfo.IsBindingUsed = true;
                                    dataBindingInfo.DataBindingKey = obj.Key;
                                    dataBindingInfo.DataBindingName = propertyToCheckEntityName.Value;
                                    dataBindingInfo.MajorContainerList =
                                                        wpDataStore.DataBindingInfo.MajorContainerList;

                                    dataBindingInfoList.Add(dataBindingInfo);
                                    break;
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

            return dataBindingInfoList;
        }

        /// <summary>
        /// Method to update the Engagement Information. If GA100 not in Binder - will create the
        /// Binding and then update the Collection
        /// </summary>
        public void UpdateEntities(string titleID, WorkpaperDataBindingInfoList wpDataBindingInfoList)
        {
            try
            {
                OtherInfoMap infoMap = WrapperOtherInfoMap.GetData(titleID);

                // Create the Object if not found.
                foreach (DataBindingInfoForUI dataBindingInfo in wpDataBindingInfoList)
                {
                    // Only entries not already bound are created. Entries that came from
                    // GetEntities are skipped.
                    if (!dataBindingInfo.IsBindingUsed)
                    {
                        // Create the Object Collection
                        IObjectCollection objCollection = GetCollection(titleID,
                                                      dataBindingInfo.MajorContainerList,
                                                      infoMap.ObjectCollectionKeyToIdentifyEntityInfo);

                        if (objCollection != null)
                        {
                            // The binding key is used both as the key and as the name of the new
                            // object.
                            IObject objectToUpdate = objCollection.NewObject(dataBindingInfo.DataBindingKey,
                                                                         dataBindingInfo.DataBindingKey);
                            objectToUpdate.IsUserEntry = true;

                            // This null check comes after IsUserEntry has already been set on the
                            // object.
                            if (objectToUpdate != null)
                            {
                                IObjectProperty propertyToUpdate =
                                        objectToUpdate.PropertyList.SearchBasedOnKey(infoMap.PropertyKeyToIdentifyEntityName);

                                if (propertyToUpdate != null)
                                {
                                    propertyToUpdate.Value = dataBindingInfo.DataBindingName;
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
        /// Initial load of workpaper required rollforwarding of the values.
        /// This functions identifies the status of the workpaper and based on it updates
        /// it sets the rollforwarded flag to true.
        /// </summary>
        public void SaveAllWorkpaperWithInitialRollforward()
        {
            try
            {
                foreach (BinderWorkpaperDataStore workpaperDataStore in WorkpaperDataStores)
                {
                    // Only workpapers in the New, NewUpdateAvailable or Old state are moved on.
                    // Every item in WorkpaperDataStores is cast to BinderWorkpaperDataStore, so an
                    // item of another type throws an InvalidCastException. That exception is
                    // caught below and stops the remaining workpapers.
                    if (workpaperDataStore.State == WorkpaperState.New ||
                        workpaperDataStore.State == WorkpaperState.NewUpdateAvailable ||
                        workpaperDataStore.State == WorkpaperState.Old)
                    {
                        workpaperDataStore.UpdateNewState();
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// This functions deletes all the collection and objects that requires to be deleted due to
        /// version change or due to cloning and pasting of user updated values.
        /// After the function it seetts all the oldCollection lists to prevent any re-deletion of collections.
        /// </summary>
        public void DeleteAllOlderCollectionAndObjects()
        {
            try
            {
                // Storage is skipped only when all three pending lists are null or empty. If any
                // list has entries, all three are passed on.
                if (UserCustomizeDataList.AllOldCollections == null ||
                    UserCustomizeDataList.AllOldCollections.Count == 0)
                {
                    if (UserCustomizeDataList.AllOldObjects == null ||
                        UserCustomizeDataList.AllOldObjects.Count == 0)
                    {
                        if (UserCustomizeDataList.AllOldProperties == null ||
                            UserCustomizeDataList.AllOldProperties.Count == 0)
                        {
                            return;
                        }
                    }
                }

                // A list that is null here, while another list has entries, makes the Clear calls
                // below throw. The delete has already run by then.
                DataStorage.DeleteData(new BinderInfo(ID),
                                       UserCustomizeDataList.AllOldCollections,
                                       UserCustomizeDataList.AllOldObjects,
                                       UserCustomizeDataList.AllOldProperties);

                // The lists are cleared only after DeleteData returns, so a failed delete keeps
                // them for the next call.
                UserCustomizeDataList.AllOldCollections.Clear();
                UserCustomizeDataList.AllOldObjects.Clear();
                UserCustomizeDataList.AllOldProperties.Clear();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Based on the title id, this function gets the assertion descriptions from the other information map
        /// for the title.
        /// </summary>
        public Dictionary<string, string> GetAssertionDescriptionsFromOtherInfo(string titleVersionID)
        {
            try
            {
                OtherInfoMap infoMap = WrapperOtherInfoMap.GetData(titleVersionID);

                return infoMap.AssertionDescriptions;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Null means the map could not be read. It differs from an empty dictionary.
            return null;
        }

        /// <summary>
        /// Based on the binding key and title id, returns the assopciation key for the assocaited workpaper.
        /// </summary>
        public string GetLevel2AssociationKeyForWorkpaper(IDataBindingInfo dataBindingInfo, string titleVersionID)
        {
            try
            {
                // The match needs the title, the binding key and the major container list to all
                // be equal. The first match is used.
                WorkpaperDataStore dataStore = WorkpaperDataStores.Find((pred) =>
                                        pred.TitleID.IsStringEqual(titleVersionID) &&
                                        pred.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingInfo.DataBindingKey) &&
                                        pred.DataBindingInfo.MajorContainerList.IsStringEqual(dataBindingInfo.MajorContainerList));

                if (dataStore != null)
                {
                    return dataStore.Level2AssociationKey;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// returns true if the title contains the value key business risk calibration workpaper, false otherwise
        /// </summary>
        /// <param name="titleVersionID">the title id as a paramater</param>
        public bool DoesTitleContainValueKeyFrameWork(string titleVersionID)
        {
            BaseTitleVersionData btvd = ContentLibrary.ContentLibrary.GetTitleVersion(titleVersionID);

            // A title version that is unknown to the content library counts as having no value key
            // framework.
            if (btvd == null)
            {
                return false;
            }

            return btvd.DoesTitleContainValueKeyFramework;
        }

        /// <summary>
        /// Gets the data list of custom steps from content library.
        /// </summary>
        public DataList GetCSLStepsFromContentLibrary(string titleVersionID, string inString)
        {
            return ContentLibrary.ContentLibrary.GetCustomProgramStepList(titleVersionID, inString);
        }

        /// <summary>
        /// Performance issue is that whenever a new WorkpaperEdit is created
        /// an objectcollection is created and cell is inserted which cause loop in BinderDataStore
        /// due to notification. Now this function is recommended to be used which return last saved information.
        /// </summary>
        public IObjectCollection GetCachedOtherInformation(string titleID, string majorContainerListKey)
        {
            try
            {
                // The cache key is the trimmed upper-case title, so different spellings of the
                // same title share one entry.
                titleID = titleID.Trim().ToUpper();

                IObjectCollection objectCollection = null;

                if (m_CachedOtherInformation == null)
                {
                    m_CachedOtherInformation = new Dictionary<string, IObjectCollection>();
                }

                // The key is only the title, so majorContainerListKey takes effect only on the
                // first call for that title. Later calls return the cached collection even for
                // another container. A failed creation is not cached, so the next call tries
                // again.
                if (!m_CachedOtherInformation.TryGetValue(titleID, out objectCollection))
                {
                    objectCollection = CreateOtherInformation(titleID, majorContainerListKey);
                    if (objectCollection != null)
                    {
                        m_CachedOtherInformation.Add(titleID, objectCollection);
                    }
                }
                return objectCollection;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Overridden Method : This method returns the Title Extension Object..
        /// Instantiating the extension dll.
        /// </summary>
        public override IKnowledgeCoachTitleExtension GetTitleExtensionObject(string titleID)
        {
            try
            {
                IKnowledgeCoachTitleExtension titleExtensionObject = null;
                string filePath = string.Empty;
                string baseDLLName = string.Empty;

                // Extension objects are cached per trimmed upper-case title. A cached object skips
                // the file check and the upgrade check entirely.
                TitleExtensions.TryGetValue(titleID.Trim().ToUpper(), out titleExtensionObject);

                if (titleExtensionObject == null)
                {
                    BaseTitleVersionData titleVersionData = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                    if (titleVersionData != null)
                    {
                        // The base title's extension is fetched or upgraded first. Its file name
                        // is passed to the content library along with the title's own download.
                        if (!string.IsNullOrEmpty(titleVersionData.BaseID))
                        {
                            baseDLLName = CheckforBaseExtensionFile(titleVersionData.BaseID);
                        }

                        // Verify if the dll exist in the path
                        filePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), titleVersionData.ExtensionDLL);

                        if (!System.IO.File.Exists(filePath))
                        {
                            // Extension DLL  not found in folder. Get the DLL from DB.
                            GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + filePath);
                            ContentLibrary.ContentLibrary.GetExtensionDLLFile(titleID, filePath, baseDLLName);
                        }
                        else
                        {
                            // if the dll exist in the path, check for upgrade.
                            DateTime versionDate = System.IO.File.GetLastWriteTimeUtc(filePath);

                            // The upgrade is decided from the file's last write time in UTC.
                            if (ContentLibrary.ContentLibrary.DoesExtensionNeedUpgrade(titleID, versionDate))
                            {
                                GaldalinTrace.WriteLine("**** Extension DLL needs updgrade" + versionDate.ToShortDateString());
                                try
                                {

                                    // A failed delete is only traced. The File.Exists check below
                                    // then skips the download, and the old file is kept and
                                    // loaded.
                                    System.IO.File.Delete(filePath);
                                }
                                catch
                                {
                                    GaldalinTrace.WriteLine("*** Unable to delete the file for upgrading the extension.");
                                }

                                if (!System.IO.File.Exists(filePath))
                                {
                                    GaldalinTrace.WriteLine("**** Upgrading the Extension DLL : " + filePath);
                                    ContentLibrary.ContentLibrary.GetExtensionDLLFile(titleID, filePath, baseDLLName);
                                }

                            }
                        }

                        // Getting the TitleExtensionObject from the factory.
                        titleExtensionObject = Factory.GetExtensionObject(titleVersionData.ExtensionDLL);
                        // The object is set up with this binder before it is cached. A null result
                        // is not cached, so a later call tries the load again.
                        if (titleExtensionObject != null)
                        {
                            titleExtensionObject.SetupBinderDataStore(titleID, this);
                            TitleExtensions.Add(titleID.Trim().ToUpper(), titleExtensionObject);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("*** Title Extension " + titleVersionData.ExtensionDLL + " not found in app Path.");
                        }
                    }
                    else
                    {
                        // This message is only traced. The method still returns null to the
                        // caller.
                        GaldalinTrace.WriteLine("The Knowledge Coach title required for this binder could not be found. You must have Knowledge Coach title available before opening this binder. Try one of the following:\n1.   Log in to the Office Server in Office Mode.\n2.   Synchronize with a peer that has the title.\n3.   Contact your firm administrator.");
                    }
                }
                return titleExtensionObject;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method returns the name of the WorkpaperName from the titleID.
        /// Call to Content Library GetShortWorkPaperDefinitions and Getting the WorkpaperName.
        /// </summary>
        public string GetWorkpaperName(string titleID, ref string wpRefTag, ref string bindingKey)
        {
            try
            {
                BaseWorkpaperDefinitionList pairGDefs = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);
                if (pairGDefs != null)
                {
                    // If the reference tag is unknown, the other-info map is checked for a renamed
                    // tag. The new tag and binding key are written back to the caller through ref.
                    BaseWorkpaperDefinition workpaper = pairGDefs[wpRefTag];

                    if (workpaper == null)
                    {
                        OtherInfoMap infoMap = WrapperOtherInfoMap.GetData(titleID);
                        if (infoMap != null)
                        {
                            KeyValuePair<string, string> keyValue;
                            if (infoMap.WorkpaperRefTagChanges.TryGetValue(wpRefTag.Trim().ToUpper(), out keyValue))
                            {
                                wpRefTag = keyValue.Value;
                                bindingKey = keyValue.Key;
                                workpaper = pairGDefs[wpRefTag];
                            }
                        }
                    }

                    if (workpaper != null)
                    {
                        int dataBindingType = -1;
                        dataBindingType = workpaper.DataBindingInfo.DataBindingTypeID;

                        // Workpapers with no data binding, or that use their grouping workpaper's
                        // binding, always keep their plain definition name.
                        if (dataBindingType == (int)DataBindingType.NoDataBinding ||
                            dataBindingType == (int)DataBindingType.UseDataBindingFromGroupingWorkpaper)
                        {
                            return workpaper.WorkpaperName;
                        }

                        OtherInfoMap infoMap = WrapperOtherInfoMap.GetData(titleID);
                        if (infoMap != null)
                        {
                            KeyValuePair<string, string> keyValue;
                            // An association-specific name is built from the pair stored under the
                            // upper-case binding key. Without one, the definition name is used.
                            if (infoMap.WorkpaperNamesForAssociation.TryGetValue(bindingKey.Trim().ToUpper(), out keyValue))
                            {
                                return CommonFunctions.GetWorkpaperaName(keyValue.Key, keyValue.Value);
                            }
                            else
                            {
                                return workpaper.WorkpaperName;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An empty string is returned when no definition is found, when the binding name needs
            // a missing info map, or when an error occurs.
            return string.Empty;
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// dispose method of BinderDataStore
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Every member is set to null whether its Dispose succeeds or not. An exception
                // part way through stops the rest of the cleanup.
                EngagementData = null;
                WorkpaperLicence = null;

                if (DataObjectsList != null)
                {
                    DataObjectsList.Dispose();
                }
                DataObjectsList = null;

                if (WorkpaperDataStores != null)
                {
                    WorkpaperDataStores.Dispose();
                }
                WorkpaperDataStores = null;

                if (UserCustomizeDataList != null)
                {
                    UserCustomizeDataList.Dispose();
                }
                UserCustomizeDataList = null;

                if (DataReferenceEngine != null)
                {
                    ((IDisposable)DataReferenceEngine).Dispose();
                }
                DataReferenceEngine = null;

                if (DeletedDiagnosticsList != null)
                {
                    DeletedDiagnosticsList.Clear();
                }
                DeletedDiagnosticsList = null;

                // Every cached extension is cast to IDisposable. An extension that does not
                // implement it throws here, and the cleanup after this point does not run.
                foreach (KeyValuePair<string, IKnowledgeCoachTitleExtension> titleExtension in TitleExtensions)
                {
                    ((IDisposable)titleExtension.Value).Dispose();
                }
                TitleExtensions.Clear();
                // After this, a second Dispose call throws inside the foreach, and that exception
                // is only traced.
                TitleExtensions = null;

                if (WorkpaperInformationListFromWM != null)
                {
                    WorkpaperInformationListFromWM.Clear();
                }
                WorkpaperInformationListFromWM = null;

                if (BinderSessionEvents != null)
                {
                    BinderSessionEvents.Dispose();
                }
                BinderSessionEvents = null;

                if (RuleListOnCollectionChange != null)
                {
                    RuleListOnCollectionChange.Clear();
                }
                RuleListOnCollectionChange = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// this function identifies the correct dll and downloads it if required 
        /// and returns the concerned title extension file
        /// this file has to be identified only for base title
        /// as all other extensions are influence by it and not the other way around
        /// </summary>
        /// <param name="baseTitleVersionID">the titleVersionID of the title whose base file has to be fetched</param>
        /// <returns>extension file name of the base title</returns>
        private string CheckforBaseExtensionFile(string baseTitleVersionID)
        {
            try
            {
                BaseTitleVersionData baseTitleVersionData = ContentLibrary.ContentLibrary.GetTitleVersion(baseTitleVersionID);
                if (baseTitleVersionData != null)
                {
                    // Verify if the dll exist in the path
                    string filePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), baseTitleVersionData.ExtensionDLL);

                    if (!System.IO.File.Exists(filePath))
                    {
                        // Extension DLL  not found in folder. Get the DLL from DB.
                        GaldalinTrace.WriteLine("**** Extension DLL not found in folder : " + filePath);
                        ContentLibrary.ContentLibrary.GetExtensionDLLFile(baseTitleVersionID, filePath, string.Empty);
                    }
                    else
                    {
                        // if the dll exist in the path, check for upgrade.
                        DateTime versionDate = System.IO.File.GetLastWriteTimeUtc(filePath);

                        if (ContentLibrary.ContentLibrary.DoesExtensionNeedUpgrade(baseTitleVersionID, versionDate))
                        {
                            GaldalinTrace.WriteLine("**** Extension DLL needs updgrade" + versionDate.ToShortDateString());
                            try
                            {
                                System.IO.File.Delete(filePath);
                            }
                            catch
                            {
                                GaldalinTrace.WriteLine("*** Unable to delete the file for upgrading the extension.");
                            }

                            if (!System.IO.File.Exists(filePath))
                            {
                                GaldalinTrace.WriteLine("**** Upgrading the Extension DLL : " + filePath);
                                ContentLibrary.ContentLibrary.GetExtensionDLLFile(baseTitleVersionID, filePath, string.Empty);
                            }

                        }
                    }
                    return baseTitleVersionData.ExtensionDLL;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// this method creates the other information collection with its status objects
        /// </summary>
        private IObjectCollection CreateOtherInformation(string titleID, string majorContainerListKey)
        {
            try
            {
                // The collection is used without a null check. A missing collection throws a
                // NullReferenceException, which is traced, and null is returned.
                IObjectCollection objectCollection = GetCollection(titleID, majorContainerListKey, GetBinderOtherInformationObjectCollectionKey(titleID));

                // what are the available workpapers
                IObject obj = objectCollection.NewObject("availableworkpapers", "availableworkpapers");
                objectCollection.ObjectList.Add(obj);

                // workpaper information
                obj = objectCollection.NewObject("WorkPaperInfo", "WorkPaperInfo");
                objectCollection.ObjectList.Add(obj);

                // change in Audit Plan (Pending rollforward)
                obj = objectCollection.NewObject("changeinauditplan", "changeinauditplan");
                objectCollection.ObjectList.Add(obj);

                // This is to notify us that the user has clicked
                // on the rollver button once.
                obj = objectCollection.NewObject("newupdatedprogramstepavailable", "newupdatedprogramstepavailable");
                objectCollection.ObjectList.Add(obj);

                // The flag would be zero. Once the user clicks
                // on the rollover, the flag is incremented.
                obj = objectCollection.NewObject("outdatedworkpaper", "outdatedworkpaper");
                objectCollection.ObjectList.Add(obj);

                // Closing workpaper notification
                obj = objectCollection.NewObject("openworkpapers", "openworkpapers");
                objectCollection.ObjectList.Add(obj);

                return objectCollection;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        #endregion Private Methods
    }
}
