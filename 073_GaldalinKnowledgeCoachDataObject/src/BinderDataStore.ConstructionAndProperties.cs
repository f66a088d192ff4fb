/*
 * Looks up and caches binder-wide data for a knowledge coach binder. It resolves workpaper
 * instance IDs and names, including the KBA-502 risk workpaper, through a workpaper information
 * list fetched from the host application. It maps query identifiers to containers and object
 * collections under either an older or a newer data model, chosen per title by
 * DoesTitleUseNewDataModel and cached in TitleRecency. The workpaper information list is reloaded
 * lazily whenever it is null or empty, so clearing it forces a refetch on the next lookup.
 * SaveWorkpaperChanges and UndoWorkpaperChanges walk every container of every container list to
 * push a workpaper's customizations to the affected stores or roll them back, and most members
 * trace and swallow exceptions and return a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderCommands, IBinderDataStore, IBinderInfo, IDREBaseDataStore, IDisposable
    {
        /// <summary>
        /// Decides whether the user may edit the KBA-502 workpaper by resolving its instance ID
        /// from the risk workpaper collection key, then matching it in the host's workpaper
        /// information list. It returns true when there is no host interface, the ID is empty, an
        /// exception occurs, or the workpaper is not in the list. It returns false in a shared file
        /// room, and otherwise the entry's IsCurrentEditor value, so an entry found with
        /// IsCurrentEditor false gives false.
        /// </summary>
        public bool IsUserHasCurrentEditorRightForKBA502(string titleID, string majorContainerListKey)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    if (Factory.GetHostAppIntefaceObject() != null)
                    {
                        string wp502InstanceID = GetWorkPaperInstanceID(titleID, majorContainerListKey, GetObjectCollectionKeyToIdentifyRiskWorkpaper(titleID));

                        GaldalinTrace.WriteLine("502 Instance ID : " + wp502InstanceID);

                        // GetWorkPaperInstanceID returns an empty string when no workpaper store
                        // matches, so an unresolved workpaper lands on the final return of true.
                        if (!string.IsNullOrEmpty(wp502InstanceID.Trim()))
                        {
                            bool isUserHasCurrentEditorRight = false;
                            // In a shared file room the flag stays false, so the method returns
                            // false without consulting the list at all.
                            if (!CommonFunctions.IsSharedFileRoom)
                            {
                                // The cached list is reloaded first when it is empty.
                                if (WorkpaperInformationListFromWM == null || WorkpaperInformationListFromWM.Count == 0)
                                {
                                    UpdateWorkpapersInfoFromWM();
                                }
                                // Instance IDs are compared with IsStringEqual; a workpaper absent
                                // from the list is treated as editable.
                                var wp502 = WorkpaperInformationListFromWM.FirstOrDefault(x => x.WorkpaperInstanceID.IsStringEqual(wp502InstanceID));
                                if (wp502 == null)
                                {
                                    isUserHasCurrentEditorRight = true;
                                }
                                else
                                {
                                    isUserHasCurrentEditorRight = wp502.IsCurrentEditor;
                                }
                            }

                            return isUserHasCurrentEditorRight;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// To Get Index and Name Of KBA502.
        /// </summary>
        /// <param name="titleID">Title ID</param>
        /// <param name="majorContainerListKey">Major container list Key</param>
        /// <returns>Returns Work paper Name/Index</returns>
        public string GetIndexAndNameOfKBA502(string titleID, string majorContainerListKey)
        {
            // Resolves the KBA-502 instance ID the same way as
            // IsUserHasCurrentEditorRightForKBA502, then reads the index and name from the host's
            // workpaper information list, reloading the list first when it is null or empty.
            using (new FunctionTimer(null))
            {
                try
                {
                    if (Factory.GetHostAppIntefaceObject() != null)
                    {
                        string wp502InstanceID = GetWorkPaperInstanceID(titleID, majorContainerListKey, GetObjectCollectionKeyToIdentifyRiskWorkpaper(titleID));

                        GaldalinTrace.WriteLine("502 Instance ID : " + wp502InstanceID);

                        if (!string.IsNullOrEmpty(wp502InstanceID.Trim()))
                        {
                            // get the workpaper info from WM DB.
                            if (WorkpaperInformationListFromWM == null || (WorkpaperInformationListFromWM.Count == 0))
                            {
                                UpdateWorkpapersInfoFromWM();
                            }
                            WorkpaperInformation wp502 = WorkpaperInformationListFromWM.GetWorkpaperByInstanceID(wp502InstanceID);
                            // Example: index "A1" and name "Risks" give "A1 Risks"; an empty index
                            // gives just "Risks".
                            if (wp502 != null)
                            {
                                // WorkpaperIndex may be an empty string. Hence check before appending to name.
                                if (string.IsNullOrEmpty(wp502.WorkpaperIndex))
                                    return wp502.WorkpaperName;
                                else
                                    return wp502.WorkpaperIndex.ToString() + " " + wp502.WorkpaperName;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Returned when there is no host interface, no instance ID, no matching list
                // entry, or an exception was traced.
                return "KBA-502";
            }
        }

        /// Get Workpaper Instance id based on titleid,majorcontainer and content key
        public string GetWorkPaperInstanceID(string titleID, string majorContainerListKey, string contentKey)
        {
            // Resolves the object collection for the content key, then finds the workpaper store
            // bound to that collection's container by its major container list and key. The
            // store's InstanceID is returned as a string, or an empty string if the collection,
            // its container or a binder workpaper store is missing, or if any step throws.
            try
            {
                // titleID may not be required. It is anyway inside Container object.
                IObjectCollection collection = GetCollection(titleID, majorContainerListKey, contentKey);
                if (collection != null && collection.Container != null)
                {
                    // The as cast gives null for a store that is not a BinderWorkpaperDataStore,
                    // which falls through to the empty result.
                    BinderWorkpaperDataStore bWPDataStore = WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, collection.Container.MajorContainerList, collection.Container.Key) as BinderWorkpaperDataStore;
                    if (bWPDataStore != null)
                    {
                        return bWPDataStore.InstanceID.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// This method is used to get the Element Index from the workpaper table 
        /// based on Element Definition ref tag
        public int GetWorkpaperTableElementIndexNumber(WorkpaperDataStore wpDataStore, string tableDefinationID)
        {
            // Returns the ItemIndexNumber of the element template of the table that
            // GetWorkPaperTable finds by definition ref tag or element ID; -1 means no table
            // matched or the lookup failed.
            try
            {
                WorkpaperTable wpTable = GetWorkPaperTable(wpDataStore, tableDefinationID);
                if (wpTable != null)
                {
                    return wpTable.ElementTemplate.ItemIndexNumber;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return -1;
        }

        /// Method which gets the Workpaper table from workpaper definition object for
        /// a given table ref tag .
        private WorkpaperTable GetWorkPaperTable(WorkpaperDataStore wpDataStore, string strTableRefTag)
        {
            // Scans the store's element list in order and returns the first WorkpaperTable whose
            // template DefinitionRefTag or ElementId equals the tag under IsStringEqual, skipping
            // non-table elements. If wpDataStore is not a BinderWorkpaperDataStore, the cast
            // yields null, the foreach throws, and the catch leads to a null result.
            try
            {
                foreach (BaseWorkpaperElementData workpaperElement in (wpDataStore as BinderWorkpaperDataStore).WorkpaperElementList)
                {
                    WorkpaperTable wpTable = workpaperElement as WorkpaperTable;
                    if (wpTable != null)
                    {
                        if ((wpTable.TableTemplate.DefinitionRefTag.IsStringEqual(strTableRefTag))
                            || (wpTable.ElementId.IsStringEqual(strTableRefTag)))
                        {
                            return workpaperElement as WorkpaperTable;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        #region Binder Data Store File

        /// <summary>
        /// Get container key based on data binding type
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="dataBindingType"></param>
        /// <returns>Container Key for the input dataBingType and TitleID</returns>
        private string GetContainerKeyBasedOnDataBindingType(string titleID, int dataBindingType)
        {
            // Picks the container list key for a data binding type. Titles on the new data model
            // always use COMMON. On the old model, types 0 and 4 map to COMMON, and any other type
            // is looked up in the title's DataBindingTypeAndContainerMapKey. For example, type 2
            // mapped to "X" returns "X", while an unmapped type or a missing OtherInfoMap returns
            // an empty string.
            try
            {
                if (DoesTitleUseNewDataModel(titleID))
                {
                    // All containers are stored under key COMMON
                    return "COMMON";
                }
                else
                {
                    OtherInfoMap oim = WrapperOtherInfoMap.GetData(titleID);

                    if (dataBindingType == 0 || dataBindingType == 4)
                    {
                        return "COMMON";
                    }
                    else
                    {

                        if (oim != null && oim.DataBindingTypeAndContainerMapKey.ContainsKey(dataBindingType))
                        {
                            return oim.DataBindingTypeAndContainerMapKey[dataBindingType];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return string.Empty;
        }


        /// <summary>
        /// Get Workpaper Name based on workpaper instance id
        /// </summary>
        /// <param name="wpInstanceId">WorkPaper Instance id</param>
        /// <returns></returns>
        public string GetWorkpaperNameBasedOnWorkpaperInstanceId(string wpInstanceId)
        {
            // Looks up a workpaper name by instance ID, reloading the host's workpaper information
            // list first when it is null or empty; an unknown ID or any exception gives an empty
            // string.
            try
            {
                string strWorkpaperName = string.Empty;
                WorkpaperInformation wInfo = null;

                if ((WorkpaperInformationListFromWM == null) || (WorkpaperInformationListFromWM.Count == 0))
                {
                    UpdateWorkpapersInfoFromWM();
                }

                wInfo = WorkpaperInformationListFromWM.GetWorkpaperByInstanceID(wpInstanceId);

                if (wInfo != null)
                {
                    strWorkpaperName = wInfo.WorkpaperName;
                }

                return strWorkpaperName;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Refetches this binder's workpaper information from the host application and deserializes
        /// it into WorkpaperInformationListFromWM. When the list object already exists it is
        /// cleared and reused rather than replaced. Unlike the lookup methods, this one rethrows
        /// after tracing, so a failure reaches whichever lookup triggered the reload.
        /// </summary>
        public void UpdateWorkpapersInfoFromWM()
        {
            try
            {
                string workpaperInfoList = string.Empty;
                IBinderFunctionsForKC binder = Factory.GetHostAppIntefaceObject();

                if (WorkpaperInformationListFromWM == null)
                {
                    WorkpaperInformationListFromWM = new WorkpaperInformationList();
                }
                else
                {
                    // The list is emptied before the fetch, so if the host call fails or returns
                    // nothing the list stays empty and the next lookup tries again.
                    WorkpaperInformationListFromWM.Clear();
                }

                // ID must parse as a Guid; the Guid constructor throws for an empty or malformed
                // ID, and that exception is traced and rethrown.
                workpaperInfoList = binder.GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(ID));

                // An empty reply leaves the list empty instead of calling DeSerialize.
                if (!string.IsNullOrEmpty(workpaperInfoList))
                {
                    WorkpaperInformationListFromWM.DeSerialize(workpaperInfoList);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw e;
            }
        }

        /// <summary>
        /// Emptying the list is the refresh signal: each lookup in this class checks for a null or
        /// empty list and calls UpdateWorkpapersInfoFromWM before reading. A null list is left as
        /// it is, which triggers a reload as well.
        /// </summary>
        public void SetFlagToRefreshWorkpaperInfoFromWM()
        {
            try
            {
                if (WorkpaperInformationListFromWM != null)
                {
                    WorkpaperInformationListFromWM.Clear();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region File Path, Client Name, Year Name
        /// <summary>
        /// Gets the object collection for the given id
        /// Workpaper -> container -> container, customized
        /// Container -> container, customized Object Collection, No customized WP.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IObjectCollection GetCollection(QueryIdentifier identifier)
        {
            // Resolves an object collection for a query identifier. Both branches fill in
            // DataBindingInfo.DataBindingKey on the passed identifier when it is empty, so the
            // caller's object is changed by the call. Any exception gives null.
            try
            {
                if (!DoesTitleUseNewDataModel(identifier.TitleID))
                {
                    if (string.IsNullOrEmpty(identifier.DataBindingInfo.DataBindingKey))
                    {
                        // Old model: the binding key is taken from the SourcePath.ContainerKey of
                        // the title's data source model for the content key; if the model or data
                        // source is missing, the key stays empty.
                        WrapperDataReferenceObjectModel wDroot = WrapperDataReferenceObjectModel.GetData(identifier.TitleID);
                        if (wDroot != null)
                        {
                            DataSourceModel dsModel = wDroot.GetDataSourceModel(identifier.ContentKey);
                            if (dsModel != null)
                            {
                                identifier.DataBindingInfo.DataBindingKey = dsModel.SourcePath.ContainerKey;
                            }
                        }
                    }
                    // The container list is found or created by GetContainerListWOTitleID, the
                    // container is located by binding key, type and major list, and the content
                    // key then selects the collection.
                    return GetContainerListWOTitleID(identifier.DataBindingInfo.MajorContainerList, identifier.ContainerListKey).NEWGetContainerByKey(identifier.TitleID, identifier.DataBindingInfo.DataBindingKey, identifier.DataBindingInfo.DataBindingTypeID, identifier.DataBindingInfo.MajorContainerList).GetContent(identifier.ContentKey);
                }
                else
                {
                    // New model: the binding key comes from the title's user data object for the
                    // content key, and resolution is handed to the four-argument GetCollection
                    // overload.
                    if (string.IsNullOrEmpty(identifier.DataBindingInfo.DataBindingKey))
                    {
                        WrapperUserDataObjectModel udRoot = WrapperUserDataObjectModel.GetData(identifier.TitleID);

                        UserDataObjectModel userDataObject = null;

                        if (udRoot.TryGetValue(identifier.ContentKey, out userDataObject))
                        {
                            identifier.DataBindingInfo.DataBindingKey = userDataObject.WorkpaperDataBindingKey;
                        }
                    }
                    return GetCollection(identifier.TitleID, identifier.DataBindingInfo.MajorContainerList, identifier.DataBindingInfo.DataBindingKey, identifier.ContentKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the container for the given id.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Container GetContainer(QueryIdentifier identifier)
        {
            try
            {
                // Under the new model every container lives in the COMMON container list, so the
                // identifier's ContainerListKey is ignored; unlike GetCollection, an empty
                // DataBindingKey is passed through unchanged.
                string containerListKey = DoesTitleUseNewDataModel(identifier.TitleID) ? "COMMON" : identifier.ContainerListKey;
                return GetContainerListWOTitleID(identifier.DataBindingInfo.MajorContainerList, containerListKey).NEWGetContainerByKey(identifier.TitleID, identifier.DataBindingInfo.DataBindingKey, identifier.DataBindingInfo.DataBindingTypeID, identifier.DataBindingInfo.MajorContainerList);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #endregion

        #region File ContainerList
        /// <summary>
        /// The new list is bound to the given data objects and to this store; it is not added to
        /// any dictionary here.
        /// </summary>
        public ContainerList CreateContainerList(BinderDataObjects binderDataObjects, string containerListKey)
        {
            return new ContainerList(containerListKey, binderDataObjects, this);
        }

        /// <summary>
        /// Takes the data objects for the named major list from DataObjectsList before building, so
        /// that name has to be present there.
        /// </summary>
        public ContainerList CreateContainerList(string majorContainerList, string containerListKey)
        {
            return new ContainerList(containerListKey, DataObjectsList[majorContainerList], this);
        }

        /// <summary>
        /// Returns the cached container list for the major list and key, creating and caching it on
        /// first request. The dictionary key is the trimmed, upper-cased containerListKey, so "
        /// common " and "COMMON" share one entry. Failures, including a null key, are traced and
        /// give null.
        /// </summary>
        public ContainerList GetContainerListWOTitleID(string majorContainerList, string containerListKey)
        {
            try
            {
                ContainerList containerList = null;

                // check if available and return else create
                DataObjectsList[majorContainerList].TryGetValue(containerListKey.Trim().ToUpper(), out containerList);
                if (containerList == null)
                {
                    containerList = CreateContainerList(DataObjectsList[majorContainerList], containerListKey);
                    if (containerList != null)
                    {
                        DataObjectsList[majorContainerList].Add(containerListKey.Trim().ToUpper(), containerList);
                    }
                }

                return containerList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Shortcut for the COMMON container list, which new-model titles use for all of their
        /// containers.
        /// </summary>
        public ContainerList GetCommonSpecificDataContainerList(string majorContainerList)
        {
            return GetContainerListWOTitleID(majorContainerList, "COMMON");
        }
        #endregion

        /// <summary>
        /// Creates the collection properties except SyncLastUpdatedDtTm, clears the busy and state
        /// flags, and loads global registry settings. IsBinderSaved, EngagementData,
        /// BinderSessionEvents and SyncLastUpdatedDtTm are not set here and keep their defaults.
        /// Failures are traced and rethrown, so construction fails rather than yielding a partly
        /// built store.
        /// </summary>
        public BinderDataStore()
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    // ID starts empty; it has to be set to a Guid string before
                    // UpdateWorkpapersInfoFromWM can succeed.
                    ID = string.Empty;
                    Name = string.Empty;
                    Path = string.Empty;
                    DataObjectsList = new BinderDataObjectsList(this);
                    DeletedDiagnosticsList = new DeletedDiagnostcis();
                    IsBinderOpened = false;
                    IsBinderOperationInProgress = false;
                    IsRuleRunInProgress = false;
                    IsBinderCloseInitiated = false;
                    UserCustomizeDataList = new BinderUserCustomizeDataList();
                    WorkpaperDataStores = new BinderWorkpaperDataStoreList(this);
                    WorkpaperLicence = new KCLicense();
                    TitleExtensions = new Dictionary<string, IKnowledgeCoachTitleExtension>();
                    m_CachedOtherInformation = new Dictionary<string, IObjectCollection>();
                    // Starts empty, so the first workpaper lookup fetches the list from the host.
                    WorkpaperInformationListFromWM = new WorkpaperInformationList();
                    TitleRecency = new Dictionary<string, bool>();
                    RuleListOnCollectionChange = new Dictionary<System.Collections.ICollection, Dictionary<string, BaseRuleInfoList>>();
                    ObjectWithHiddenCustomization = new List<IObject>();
                    ShowNotificationInTargetWp = true;
                    IsUndoInProgress = false;
                    CommonFunctions.ReadGlobalRegistrySettings();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Holds the binder identifier as text; UpdateWorkpapersInfoFromWM parses it as a Guid, and
        /// Create passes it to SessionEvents.GetNewSessionEvents.
        /// </summary>
        public string ID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// While false, Create writes the binder data through DataStorage.SaveBinderData; once
        /// true, Create skips that save.
        /// </summary>
        public bool IsBinderOpened
        {
            get;
            set;
        }

        public bool IsRuleRunInProgress
        {
            get;
            set;
        }

        public bool IsBinderCloseInitiated
        {
            get;
            set;
        }

        public bool IsBinderSaved
        {
            get;
            set;
        }

        /// <summary>
        /// While true, SaveWorkpaperChanges skips capturing the source workpaper's current element
        /// state.
        /// </summary>
        public bool IsUndoInProgress
        {
            get;
            set;
        }

        public KCLicense WorkpaperLicence
        {
            get;
            set;
        }

        public DeletedDiagnostcis DeletedDiagnosticsList
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by major container list name; each value maps container list keys to ContainerList
        /// objects, and each ContainerList enumerates its containers, as walked by
        /// SaveWorkpaperChanges and UndoWorkpaperChanges.
        /// </summary>
        public BinderDataObjectsList DataObjectsList
        {
            get;
            set;
        }

        /// <summary>
        /// Declared as WorkpaperDataStoreList but constructed as BinderWorkpaperDataStoreList;
        /// SaveWorkpaperChanges casts it back to that type.
        /// </summary>
        public WorkpaperDataStoreList WorkpaperDataStores
        {
            get;
            set;
        }

        public UserCustomizeDataList UserCustomizeDataList
        {
            get;
            set;
        }

        public Dictionary<string, IKnowledgeCoachTitleExtension> TitleExtensions
        {
            get;
            set;
        }

        public IEngagementData EngagementData
        {
            get;
            set;
        }

        /// <summary>
        /// Create sets this for its duration and resets it on both success and failure.
        /// </summary>
        public bool IsBinderOperationInProgress
        {
            get;
            set;
        }

        public bool ShowNotificationInTargetWp
        {
            get;
            set;
        }

        public SessionEvents BinderSessionEvents
        {
            get;
            set;
        }

        /// <summary>
        /// To Store information about all the workpapers in a binder.
        /// Used for refreshing the customizations when a workpaper is saved. 
        /// </summary>
        public WorkpaperInformationList WorkpaperInformationListFromWM
        {
            get;
            set;
        }

        private RunRulesBackProcess OnRunRulesBackProcess
        {
            get;
            set;
        }
        private IAsyncResult AsyncResultForRunRulesAsync
        {
            get;
            set;
        }

        /// <summary>
        /// this contains titleId and bollean value to track wether title is new or not
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> TitleRecency
        {
            get;
            set;
        }

        /// <summary>
        /// This dicationry holds list ruleIDs to run on which collection change
        /// the RuleInfoList key is persistence layer
        /// </summary>
        public Dictionary<System.Collections.ICollection, Dictionary<string, BaseRuleInfoList>> RuleListOnCollectionChange
        {
            get;
            set;
        }

        public List<IObject> ObjectWithHiddenCustomization
        {
            get;
            set;
        }

        /// <summary>
        /// Not initialized by the constructor, so it is null until assigned.
        /// </summary>
        public Dictionary<string, double> SyncLastUpdatedDtTm { get; set; }
        #endregion

        /// <summary>
        /// Reports whether a title uses the new data reference model, caching the answer in
        /// TitleRecency under the upper-cased title ID so lookups ignore case. When the content
        /// library has no version data for the title, false is returned and nothing is cached, so
        /// the next call asks the library again. A null titleID throws from ToUpper.
        /// </summary>
        public bool DoesTitleUseNewDataModel(string titleID)
        {
            bool isNewTitle = false;
            if (!TitleRecency.TryGetValue(titleID.ToUpper(), out isNewTitle))
            {
                BaseTitleVersionData tVersion = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                if (tVersion != null)
                {
                    TitleRecency.Add(titleID.ToUpper(), tVersion.DoesTitleUseNewDataReferenceModel);
                    isNewTitle = tVersion.DoesTitleUseNewDataReferenceModel;
                }
            }
            return isNewTitle;
        }

        /// <summary>
        /// Persists the binder file only when the binder is not already open.
        /// If saving throws, IsBinderOperationInProgress is reset and the error is rethrown.
        /// </summary>
        public void Create()
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    IsBinderOperationInProgress = true;

                    // Create binder data store if its not opened
                    if (!IsBinderOpened)
                    {
                        // create binder file data
                        DataStorage.SaveBinderData(this);
                    }

                    // Create Session events
                    if (CommonFunctions.LogSessionEvents)
                    {
                        // A session events object for this binder ID is created only when session
                        // event logging is enabled; otherwise BinderSessionEvents keeps its
                        // previous value.
                        BinderSessionEvents = SessionEvents.GetNewSessionEvents(ID);
                    }
                    IsBinderOperationInProgress = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    IsBinderOperationInProgress = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs the data reference engine's CreateDefaultObjects command for a title, passing a
        /// workpaper info that carries only the title ID; failures are traced and not rethrown.
        /// </summary>
        public void CreateDefaultData(string titleID)
        {
            try
            {
                BaseWorkpaperInfo wInfo = new BaseWorkpaperInfo();
                wInfo.TitleID = titleID;

                this.DataReferenceEngine.ExecuteDRE("CreateDefaultObjects", wInfo, null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Save the customization changed to the respective workpaper.
        /// </summary>
        /// <param name="referenceWorkPaperInstanceID">The workpaper in which the user made the changes.</param>
        /// <param name="includeReferenceWorkPaperInstanceID">Used to force a refresh of the referene workpaper.</param>
        public void SaveWorkpaperChanges(Guid referenceWorkPaperInstanceID, bool includeReferenceWorkPaperInstanceID)
        {
            // Pushes the customizations made in one workpaper to each workpaper store they affect
            // and persists them. In order, it collects the customized collections for the
            // reference workpaper from every container, empties the stores' pending customized
            // data, attaches each collection's change list to the store that owns it, saves, and
            // then clears the change lists. Exceptions are traced and swallowed, and a failure
            // before the clearing step leaves the change lists in place.
            using (var ft = new FunctionTimer(referenceWorkPaperInstanceID.ToString()))
            {
                try
                {
                    List<IObjectCollection> lstObjectCollection = new List<IObjectCollection>();
                    WorkpaperBasedChangedList workpaperChangeList = null;
                    BinderWorkpaperDataStore sourceWorkpaperDataStore = null;

                    // Get customized collection
                    foreach (var dataObject in this.DataObjectsList)
                    {
                        foreach (var containerList in dataObject.Value)
                        {
                            foreach (Container cont in containerList.Value)
                            {
                                // GetCustomizedObjects is called on every container of every
                                // container list in every major list, so the scan covers the whole
                                // binder.
                                lstObjectCollection.AddRange(cont.GetCustomizedObjects(referenceWorkPaperInstanceID));
                            }
                        }
                    }

                    (WorkpaperDataStores as BinderWorkpaperDataStoreList).ClearCustomizedDataFromWorkpaper();

                    // By this point ClearCustomizedDataFromWorkpaper has emptied the stores'
                    // pending customized data, so only change lists added in this pass get saved.
                    // The source store is the workpaper where the user made the changes, and later
                    // steps check it for null.
                    sourceWorkpaperDataStore = WorkpaperDataStores[referenceWorkPaperInstanceID] as BinderWorkpaperDataStore;

                    {
                        // Perform check for each collection
                        foreach (var collection in lstObjectCollection)
                        {
                            // get all customized objects
                            collection.ChangeList.TryGetValue(referenceWorkPaperInstanceID, out workpaperChangeList);
                            // Collections with no change list for the reference workpaper are
                            // skipped.
                            if (workpaperChangeList != null)
                            {
                                // The target is the workpaper store that owns this collection.
                                BinderWorkpaperDataStore wpDataStore = WorkpaperDataStores.GetWorkpaperByObjectCollectionForSave(collection) as BinderWorkpaperDataStore;

                                if (wpDataStore != null)
                                {
                                    // In the case of refreshing the current workpaper (like making start up conditions hidden/deleted etc)
                                    //  or clearing the "Show this change in other workpapers" checkbox - we need to refresh the source workpaper also
                                    bool forceRefreshSourceWorkpaper =
                                          String.Compare(wpDataStore.InstanceID.ToString(),
                                          referenceWorkPaperInstanceID.ToString(), true) == 0 && includeReferenceWorkPaperInstanceID;

                                    // Change lists go to other workpapers, and the source
                                    // workpaper receives its own only when forced. With
                                    // includeReferenceWorkPaperInstanceID true, a collection owned
                                    // by the source gets forceRefreshSourceWorkpaper true and is
                                    // added, but its notification flag is false because the IDs
                                    // match. A collection owned by workpaper B is added with the
                                    // flag true only when the source store exists and has
                                    // ShowNotification set.
                                    if (!wpDataStore.InstanceID.Equals(referenceWorkPaperInstanceID) || forceRefreshSourceWorkpaper)
                                    {
                                        // whether notification triangle of other workpaper should be show or not 
                                        // depends on user selection in preference page.

                                        wpDataStore.NotificationDataChangeFlg =
                                          !wpDataStore.InstanceID.Equals(referenceWorkPaperInstanceID) &&
                                            sourceWorkpaperDataStore != null &&
                                            sourceWorkpaperDataStore.ShowNotification;

                                        wpDataStore.CustomizedObjects.Add(workpaperChangeList);
                                    }
                                }
                                else if (collection != null && collection.Container != null && !collection.Container.IsCustomized)
                                {
                                    // A missing store is logged as an error only for
                                    // non-customized containers; collections of customized
                                    // containers without a store are skipped silently.
                                    GaldalinTrace.WriteLine("**** Error : No workpaper was found to save Object collection : " + collection.Key);
                                }
                            }
                        }

                        // If the current workpaper is being refreshed - we need to persist the workpaper elements and layout into the workpaper

                        if (sourceWorkpaperDataStore != null && includeReferenceWorkPaperInstanceID)
                        {
                            // SaveForceFully is set only when the source workpaper is being
                            // refreshed, and this happens before SaveCustomizedData runs; the
                            // visibility call that follows also passes the source store to the
                            // store list ahead of that save.
                            sourceWorkpaperDataStore.SaveForceFully = true;
                        }

                        // Now save to workpaper stream
                        if (sourceWorkpaperDataStore != null)
                        {
                            ((WorkpaperDataStores as BinderWorkpaperDataStoreList)).SetTargetVisibilityChangeBySource(sourceWorkpaperDataStore);
                        }

                        (WorkpaperDataStores as BinderWorkpaperDataStoreList).SaveCustomizedData();

                        // Now clear the changelist
                        foreach (var collection in lstObjectCollection)
                        {
                            // Change lists are cleared only after SaveCustomizedData has run, and
                            // only their entries for the reference workpaper.
                            collection.ChangeList.ClearChangeList(referenceWorkPaperInstanceID);
                        }

                        // The source workpaper's element state is captured last, after saving, and
                        // not while an undo is in progress.
                        if (!IsUndoInProgress && sourceWorkpaperDataStore != null && includeReferenceWorkPaperInstanceID)
                        {
                            //Before save the source workpaper under focus , get the summary of workpaper for comparison with new customization
                            sourceWorkpaperDataStore.SaveCurrentElementState();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Undo the customization changes
        /// </summary>
        /// <param name="referenceWorkPaperInstanceID"></param> This is the workpaper instance id used to identify customized object
        public void UndoWorkpaperChanges(Guid referenceWorkPaperInstanceID)
        {
            // Rolls back the customizations made in one workpaper across the whole binder in four
            // passes over every container: build the undo lists, undo every container except the
            // workpaper's volatile container, undo the volatile container, then run rules and
            // reset the undo lists. Finally, the workpaper store's own dependent data is undone.
            // Exceptions are traced and swallowed.
            using (var ft = new FunctionTimer(referenceWorkPaperInstanceID.ToString()))
            {
                try
                {
                    BinderWorkpaperDataStore wDataStore = WorkpaperDataStores[referenceWorkPaperInstanceID] as BinderWorkpaperDataStore;
                    // The volatile container belongs to the reference workpaper's store and is
                    // handled apart from the container scan.
                    IObjectContainer volatileContainer = wDataStore.VolatileContainer;

                    // first build list for undo
                    foreach (var bDataObject in DataObjectsList)
                    {
                        // Undo lists for all containers are built in a full pass before any undo
                        // runs.
                        foreach (var containerList in bDataObject.Value)
                        {
                            foreach (var container in containerList.Value)
                            {
                                (container as Container).BuildListForUndoCustomizationObjects(referenceWorkPaperInstanceID);
                            }
                        }
                    }

                    // Undo all customization other than volatile container first
                    foreach (var bDataObject in DataObjectsList)
                    {
                        foreach (var containerList in bDataObject.Value)
                        {
                            foreach (var container in containerList.Value)
                            {
                                // The comparison is by reference; skipping the volatile container
                                // here means it is undone exactly once, after all the others.
                                if (container != volatileContainer)
                                {
                                    container.UndoCustomizedObjects(referenceWorkPaperInstanceID);
                                }
                            }
                        }
                    }

                    // Now undo volatile container customized objects
                    if (volatileContainer != null)
                    {
                        volatileContainer.UndoCustomizedObjects(referenceWorkPaperInstanceID);
                    }

                    // This pass starts only after every undo, the volatile container's included,
                    // has finished.
                    foreach (var bDataObject in DataObjectsList)
                    {
                        foreach (var containerList in bDataObject.Value)
                        {
                            foreach (var container in containerList.Value)
                            {
                                // Now run rules for all containers, this ensures, the derived objects as well are regenerated
                                (container as Container).RunRulesAndResetUndoList(referenceWorkPaperInstanceID);
                            }
                        }
                    }

                    {
                        // Clear workpaper dependent data
                        if (wDataStore != null)
                        {
                            // Store-level data is undone last, after the container rules have run.
                            wDataStore.UndoChanges();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
