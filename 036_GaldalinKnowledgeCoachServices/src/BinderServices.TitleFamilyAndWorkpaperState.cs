/*
 * Binder-level workpaper services: writing the binder ID property into workpaper files, saving and
 * loading workpaper data, building workpaper XML, finding core workpapers within a title family,
 * reading workpaper state, resolving display names, and registering Office trusted locations. Each
 * method catches every exception, writes it with GaldalinTrace.WriteException and returns a
 * fallback such as false, an empty string, the passed title ID or WorkpaperState.Normal, so
 * callers cannot tell a failure from a real negative answer. The title lookups share one pattern.
 * They list the binder's workpapers from DataStorage and fetch each title's short definitions from
 * ContentLibrary. They cache those in a dictionary keyed by the trimmed upper-case title ID, then
 * index by reference tag to read flags such as IsCoreWorkpaper or IsInterdependentWorkpaper. The
 * load and refresh paths stop early when duplicate workpapers or missing or incompatible titles
 * are found.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Windows.Forms; 
using Galdalin.CommonLibrary; 
using Galdalin.CommonLibrary.Tracing; 
using Galdalin.KnowledgeCoach.DataModel; 
using Galdalin.KnowledgeCoach.Interface; 
using Galdalin.KnowledgeCoach.PersistentBDS; 
using Galdalin.KnowledgeCoach.WorkpaperManager; 
using System.IO; 
using Galdalin.CommonLibrary.Office2007TrustedLocations; 
using Galdalin.KnowledgeCoach.ContentLibrary; 
using System.Xml.Linq; 
using Galdalin.KnowledgeCoach.DataObjects; 

namespace Galdalin.KnowledgeCoach.Services 
{ 
    public partial class BinderServices : IKCService 
    { 
        /// <summary>
        /// Stamps the binder ID as a custom document property into the file of every workpaper
        /// DataStorage lists for the binder. The try wraps the whole loop, so one failing file
        /// stops the stamping of all the workpapers after it.
        /// </summary>
        public void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath, bool preserveDateTime) 
        { 
            using (new FunctionTimer()) 
            { 
                try 
                { 
                    BinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty); 
                    WorkpaperManager.WorkpaperManager wpMgr = new WorkpaperManager.WorkpaperManager(); 
                    var wpList = DataStorage.GetWorkpapersForBinder(binderInfo); 
                    foreach (BaseWorkpaperDefinition item in wpList) 
                    { 
                        string wpFilePath = WorkpaperManager.WorkpaperManager.GetFileName(binderID, binderPath, item.InstanceID.ToString()); 
                        // Read before SetWorkpaperCDP so that the time restored below is the one
                        // from before the property was written.
                        System.DateTime lwt = System.IO.File.GetLastWriteTimeUtc(wpFilePath); 
                        wpMgr.SetWorkpaperCDP(binderID, binderPath, item.InstanceID.ToString(), CustomDocProperties.CDP_BinderID, binderID); 
                        // When preserveDateTime is false, the file keeps whatever last-write time
                        // the property write leaves on it.
                        if (preserveDateTime) 
                        { 
                            // Order matters here: the current attributes are read first, then set
                            // to normal, then the old time is written, and SetFileAttributes is
                            // called last.
                            WorkpaperAttributes dc = new WorkpaperAttributes(wpFilePath); 
                            dc.ReadFileAttributes(); 
                            dc.ChangeFileAttributeToNormal(); 
                            System.IO.File.SetLastWriteTimeUtc(wpFilePath, lwt); 
                            dc.SetFileAttributes(); 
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
        /// Saves only when CheckAndResolveDuplicateWorkpapers(binderID, false) returns true; on
        /// false the call returns silently and nothing is passed to ClientServices.
        /// </summary>
        public void SaveWorkpaperChanges(string binderID, string wpInstanceID) 
        { 
            using (new FunctionTimer()) 
            { 
                try 
                { 
                    if (CheckAndResolveDuplicateWorkpapers(binderID, false) == false) 
                        return; 

                    GaldalinTrace.WriteLine(binderID); 
                    GaldalinTrace.WriteLine(wpInstanceID); 
                    ClientServices.SaveWorkpaperChanges(binderID, wpInstanceID); 
                } 
                catch (Exception ex) 
                { 
                    GaldalinTrace.WriteException(ex); 
                } 
            } 
        } 

        /// <summary>
        /// Any exception gives false, the same answer as data that does not exist.
        /// </summary>
        public bool IsWorkpaperDataExists(string binderID, string wpInstanceID) 
        { 
            using (new FunctionTimer()) 
            { 
                try 
                { 
                    return ClientServices.IsWorkpaperDataExists(binderID, wpInstanceID); 
                } 
                catch (Exception ex) 
                { 
                    GaldalinTrace.WriteException(ex); 
                } 
                return false; 
            } 
        } 

        /// <summary>
        /// The binder must pass both guards before it is opened. OpenBinder runs before
        /// ClientServices.LoadAllWorkpaperDataStore, because the load is given only the binder ID.
        /// </summary>
        public void LoadAllWorkpaperDataStore(string binderId, string binderName, string binderPath, string licenceXML) 
        { 
            try 
            { 
                if (IsDuplicateWorkpaperExists1(binderId) == true) 
                    return; 

                if (this.IsMissingOrIncomptiableTitleExists(binderId, false) == true) 
                    return; 

                this.OpenBinder(binderId, binderName, binderPath, licenceXML); 
                ClientServices.LoadAllWorkpaperDataStore(binderId); 
            } 
            catch (Exception ex) 
            { 
                GaldalinTrace.WriteException(ex); 
            } 
        } 

        /// <summary>
        /// A wpInstanceID that is not a valid Guid makes the Guid constructor throw. After the
        /// trace, the input ID itself is returned, so on any failure the caller gets back what it
        /// passed in.
        /// </summary>
        public string GetKCWorkpaperGuid(string binderId, string wpInstanceID) 
        { 
            try 
            { 
                IBinderInfo binderInfo = new BinderInfo(binderId); 
                Guid wpInstance = new Guid(wpInstanceID); 
                return DataStorage.GetKCWorkpaperGuid(binderInfo, wpInstance); 
            } 
            catch (Exception ex) 
            { 
                GaldalinTrace.WriteException(ex); 
            } 
            return wpInstanceID; 
        } 

        /// <summary>
        /// Builds a wpinfos element with one wpinfo child per binder workpaper whose reference tag
        /// exists in its title's short definitions. For example, a core workpaper gives instanceid,
        /// titleid, reftag, foundation="true" and related="false". Workpapers with unknown tags or
        /// titles are left out. An empty result is "&lt;wpinfos /&gt;", while a failure returns
        /// string.Empty.
        /// </summary>
        public string GetWorkpaperProperties(string dataSourceName, string binderID,bool bIsCFR) 
        { 
            try 
            { 
                XElement wps = new XElement("wpinfos"); 
                Dictionary<string, BaseWorkpaperDefinitionList> dicCache = new Dictionary<string, BaseWorkpaperDefinitionList>(); 
                BaseWorkpaperDefinitionList wpsForTitle = null; 
                BaseWorkpaperDefinition wpInfo = null;
                IBinderInfo binderInfo = new BinderInfo(binderID); 
                var wpList = DataStorage.GetWorkpapersForBinder(dataSourceName, binderInfo, bIsCFR);
                foreach (BaseWorkpaperDefinition item in wpList)
                { 
                    if (dicCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wpsForTitle) == false) 
                    { 
                        wpsForTitle = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(dataSourceName, item.TitleID); 
                    } 
                    if (wpsForTitle != null) 
                    { 
                        // The indexer yields null when the tag is not defined for the title, and
                        // that workpaper is then skipped.
                        wpInfo = wpsForTitle[item.ReferenceTag]; 
                        if (wpInfo != null) 
                        { 
                            XElement elem = new XElement("wpinfo", new XAttribute("instanceid", item.InstanceID.ToString()), 
                                new XAttribute("titleid", item.TitleID), 
                                new XAttribute("reftag", item.ReferenceTag), 
                                new XAttribute("foundation", wpInfo.IsCoreWorkpaper), 
                                new XAttribute("related", wpInfo.IsInterdependentWorkpaper) 
                                ); 
                            wps.Add(elem); 
                        } 
                    } 
                } 
                return wps.ToString(); 
            } 
            catch (Exception ex) 
            { 
                GaldalinTrace.WriteException(ex); 
            } 
            return string.Empty; 
        } 

        /// <summary>
        /// Returns early on duplicates, on missing or incompatible titles, or when
        /// ClientServices.IsBinderExists(binderID, true) is true. Otherwise it loads the data
        /// store, which opens the binder and repeats the first two checks. It then refreshes only
        /// the workpapers whose definition is marked interdependent.
        /// </summary>
        public void RefreshBinderForBinderPortfolio(string binderID, string binderName, string binderPath, string licenceXML) 
        { 
            try 
            { 
                if (IsDuplicateWorkpaperExists1(binderID) == true) 
                    return; 

                if (IsMissingOrIncomptiableTitleExists(binderID, false) == true) 
                    return; 

                if (ClientServices.IsBinderExists(binderID, true) == true) 
                    return; 

                WorkpaperManager.WorkpaperManager wpMgr = new WorkpaperManager.WorkpaperManager();
                IBinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty); 
                LoadAllWorkpaperDataStore(binderID, binderName, binderPath, licenceXML);
                var wpList = DataStorage.GetWorkpapersForBinder(binderInfo); 

                foreach (BaseWorkpaperDefinition item in wpList) 
                { 
                    // The definition is fetched for each workpaper by reference tag and title,
                    // with no per-title cache.
                    BaseWorkpaperDefinition wpInfo = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(item.ReferenceTag, item.TitleID); 
                    if (wpInfo != null) 
                    { 
                        if (wpInfo.IsInterdependentWorkpaper == true) 
                        { 
                            // Core workpapers that are not also interdependent are never refreshed
                            // here.
                            wpMgr.RefreshWorkPaper(binderInfo, item.TitleID, item.InstanceID.ToString(), string.Empty); 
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
        /// Deletes the title's extension DLL from the application folder when the title's version
        /// data is known and the file exists. An unknown title does nothing.
        /// </summary>
        public void DeleteExtensionDLL(string titleID) 
        { 
            using (new FunctionTimer("Title ID : " + titleID)) 
            { 
                try 
                { 
                    BaseTitleVersionData titleVersionData = ContentLibrary.ContentLibrary.GetTitleVersion(titleID); 
                    if (titleVersionData != null) 
                    { 
                        // If ExtensionDLL is an absolute path, Path.Combine returns it unchanged
                        // and the application path is ignored. A null ExtensionDLL throws, and the
                        // exception is only traced.
                        string sysExtn = System.IO.Path.Combine(Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetAppPath(), titleVersionData.ExtensionDLL); 
                        if (System.IO.File.Exists(sysExtn)) 
                        { 
                            System.IO.File.Delete(sysExtn); 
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
        /// When the DataStorage lookup throws, the binder is reported as an EngagementBinder, so
        /// errors and real engagement binders look the same to the caller.
        /// </summary>
        static public Galdalin.KnowledgeCoach.Interface.BinderType GetBinderType(string binderID) 
        { 
            using (new FunctionTimer()) 
            { 
                try 
                { 
                    IBinderInfo binderInfo = new BinderInfo(binderID); 
                    return DataStorage.GetBinderType(binderInfo);
                } 
                catch (Exception ex) 
                { 
                    GaldalinTrace.WriteException(ex); 
                } 
                return BinderType.EngagementBinder; 
            } 
        }

        /// <summary>
        /// Walks the binder's workpapers in DataStorage order and returns the title ID of the first
        /// core workpaper whose title is in the same family as titleID, judged against the full
        /// title version list. For example, if the binder holds a non-core workpaper of title A and
        /// a core workpaper of title B in C's family, asking for C returns B. With no match,
        /// titleID itself is returned.
        /// </summary>
        static public string GetPrimaryTitleAmongTitleFamily(string binderID, string titleID)
        {
            try
            {
                var TitleVersions = ContentLibrary.ContentLibrary.GetTitleVersions();
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                IBinderInfo binderInfo = new BinderInfo(binderID);
                var wpList = DataStorage.GetWorkpapersForBinder(binderInfo);
                foreach (BaseWorkpaperDefinition item in wpList)
                {
                    wps = null;
                    // The key is trimmed and upper-cased, so " abc" and "ABC" share one fetch. A
                    // null result is cached too, so a title with no definitions is looked up only
                    // once.
                    if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                    {
                        wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                        // The key was just missed by TryGetValue, so Add cannot meet a duplicate
                        // key.
                        wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                    }
                    if (wps != null)
                    {
                        BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                        if (wpInfo != null && wpInfo.IsCoreWorkpaper == true)
                        {
                            if (ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleID, item.TitleID, TitleVersions))
                                return item.TitleID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return titleID;
        }

        /// <summary>
        /// The same family walk as GetPrimaryTitleAmongTitleFamily, reduced to a yes or no. It
        /// answers true at the first core workpaper from titleID's family, and false when there is
        /// none or on error.
        /// </summary>
        static public bool IsCoreWorkpaperExistsInBinderForTitle(string binderID, string titleID)
        {
            try
            {
                var TitleVersions = ContentLibrary.ContentLibrary.GetTitleVersions();
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                IBinderInfo binderInfo = new BinderInfo(binderID);
                var wpList = DataStorage.GetWorkpapersForBinder(binderInfo);
                foreach (BaseWorkpaperDefinition item in wpList)
                {
                    wps = null;
                    if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                    {
                        wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                        wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                    }
                    if (wps != null)
                    {
                        BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                        if (wpInfo != null && wpInfo.IsCoreWorkpaper == true)
                        {
                            if (ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleID, item.TitleID, TitleVersions))
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Unlike the family checks, this one counts only workpapers whose TitleID matches titleID
        /// through IsStringEqual. Callers that already hold the binder's list can pass it as
        /// binderWorkpapers; null makes the method load the list from DataStorage.
        /// </summary>
        static public bool IsCoreWorkpaperExistsInBinderForThisTitleOnly(string binderID, string titleID,BaseWorkpaperDefinitionList binderWorkpapers)
        {
            try
            {
                var TitleVersions = ContentLibrary.ContentLibrary.GetTitleVersions();
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                IBinderInfo binderInfo = new BinderInfo(binderID);
                if (binderWorkpapers == null)
                    binderWorkpapers = DataStorage.GetWorkpapersForBinder(binderInfo);
                foreach (BaseWorkpaperDefinition item in binderWorkpapers)
                {
                    if (titleID.IsStringEqual(item.TitleID) == true)
                    {
                        wps = null;
                        if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                        {
                            wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                            wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                        }
                        if (wps != null)
                        {
                            BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                            if (wpInfo != null && wpInfo.IsCoreWorkpaper == true)
                            {
                                return true; //Found one core workpaper
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }


        /// <summary>
        /// Returns the instance ID of the first core workpaper from titleID's family, found in the
        /// same order as GetPrimaryTitleAmongTitleFamily. When none is found or an error occurs,
        /// the passed title ID is returned instead of an instance ID.
        /// </summary>
        static public string GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(string binderID, string titleID)
        {
            try
            {
                var TitleVersions = ContentLibrary.ContentLibrary.GetTitleVersions();
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                IBinderInfo binderInfo = new BinderInfo(binderID);
                var wpList = DataStorage.GetWorkpapersForBinder(binderInfo);
                foreach (BaseWorkpaperDefinition item in wpList)
                {
                    wps = null;
                    if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                    {
                        wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                        wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                    }
                    if (wps != null)
                    {
                        BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                        if (wpInfo != null && wpInfo.IsCoreWorkpaper == true)
                        {
                            if (ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleID, item.TitleID, TitleVersions))
                                return item.InstanceID.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return titleID;
        }

        /// <summary>
        /// Loads the binder's workpapers and delegates to the list overload. A null list or an
        /// exception gives an empty list.
        /// </summary>
        public static List<string> GetTitlesWithCoreWorkpaper(string binderID)
        {
            List<string> titles = new List<string>();
            try
            {
                BaseWorkpaperDefinitionList wpList = DataStorage.GetWorkpapersForBinder(new BinderInfo(
                    binderID));
                if (wpList != null)
                {
                    titles = GetTitlesWithCoreWorkpaper(wpList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return titles;
        }

        /// <summary>
        /// Returns the distinct trimmed upper-case IDs of titles that have at least one core
        /// workpaper, in the order they are first found. For example, workpapers (" abc", core tag)
        /// then ("ABC", any tag) give ["ABC"], and the second is skipped by the Contains check. A
        /// title whose workpapers are not core is checked again on each of its workpapers. A null
        /// binderWps throws in the foreach, and an empty list is returned.
        /// </summary>
        public static List<string> GetTitlesWithCoreWorkpaper(BaseWorkpaperDefinitionList binderWps)
        {
            List<string> titles = new List<string>();
            try
            {
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                foreach (BaseWorkpaperDefinition item in binderWps)
                {
                    if (titles.Contains(item.TitleID.Trim().ToUpper()) == false)
                    {
                        wps = null;
                        if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                        {
                            wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                            // Unlike the family walks, a null definition list is not cached, so a
                            // title without definitions is fetched again for each of its
                            // workpapers.
                            if (wps != null)
                            {
                                wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                            }
                        }
                        if (wps != null)
                        {
                            BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                            if (wpInfo != null && wpInfo.IsCoreWorkpaper == true)
                            {
                                titles.Add(item.TitleID.Trim().ToUpper());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return titles;
        }

        /// <summary>
        /// The same as GetTitlesWithCoreWorkpaper, except that a title counts when any of its
        /// workpapers is core or interdependent.
        /// </summary>
        public static List<string> GetTitlesWithCoreAndRelatedWorkpaper(BaseWorkpaperDefinitionList binderWps)
        {
            List<string> titles = new List<string>();
            try
            {
                Dictionary<string, BaseWorkpaperDefinitionList> wpCache = new Dictionary<string, BaseWorkpaperDefinitionList>();
                BaseWorkpaperDefinitionList wps = null;
                foreach (BaseWorkpaperDefinition item in binderWps)
                {
                    if (titles.Contains(item.TitleID.Trim().ToUpper()) == false)
                    {
                        wps = null;
                        if (wpCache.TryGetValue(item.TitleID.Trim().ToUpper(), out wps) == false)
                        {
                            wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(item.TitleID);
                            if (wps != null)
                            {
                                wpCache.Add(item.TitleID.Trim().ToUpper(), wps);
                            }
                        }
                        if (wps != null)
                        {
                            BaseWorkpaperDefinition wpInfo = wps[item.ReferenceTag];
                            if (wpInfo != null)
                            {
                                if (wpInfo.IsCoreWorkpaper == true || wpInfo.IsInterdependentWorkpaper == true)
                                {
                                    titles.Add(item.TitleID.Trim().ToUpper());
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
            return titles;
        }

        /// <summary>
        /// Looks up the workpaper by binder ID and instance Guid and returns its State. An unknown
        /// workpaper, a malformed ID or any exception gives WorkpaperState.Normal.
        /// </summary>
        public static WorkpaperState GetWorkpaperState(string binderID, string wpInstanceID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, string.Empty, string.Empty,string.Empty);
                    var wpInstance = new Guid(wpInstanceID);
                    BaseWorkpaperDefinition wpDetails = DataStorage.GetWorkpaperInfo(binderInfo,wpInstance);
                    if (wpDetails != null)
                    {
                        return wpDetails.State;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return WorkpaperState.Normal;
            }
        }

        /// <summary>
        /// Finds the instance ID that ClientServices holds for this title and container key, and
        /// reads that workpaper's state. With no instance ID found, the state is Normal.
        /// </summary>
        public static WorkpaperState GetRiskWorkpaperState(string binderID, string titleID, string majorContainerListKey)
        {
            try
            {
                string wpInstanceID = ClientServices.GetKBA502WorkpaperInstanceId(binderID, titleID, majorContainerListKey);
                if (string.IsNullOrEmpty(wpInstanceID) == false)
                {
                    return GetWorkpaperState(binderID, wpInstanceID);
                }
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return WorkpaperState.Normal;
        }

        /// <summary>
        /// Editing is allowed only when the state is Normal. Because a missing workpaper also reads
        /// as Normal, it counts as editable. Any other state returns false and, when showMessage is
        /// set, first shows a modal error box, so callers must be on a thread that may show UI.
        /// </summary>
        public static bool IsRiskWorkpaperStateForEditing(string binderID, string titleID, string majorContainerListKey,bool showMessage)
        {
            try
            {
                if (GetRiskWorkpaperState(binderID, titleID, majorContainerListKey) == WorkpaperState.Normal)
                    return true;

                if(showMessage)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_KBA502_HasCustomization"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }


        /// <summary>
        /// Resolves the display name for wpRefTag in the title and may rewrite both ref arguments
        /// when the tag has been renamed. Control and single-control data bindings take the name
        /// from the definition. Other bindings first try the title's association names by
        /// bindingKey. With forRendering, a non-empty ReferenceName wins over WorkpaperName.
        /// Returns string.Empty when the definition is not found, or when a non-control binding has
        /// no OtherInfoMap.
        /// </summary>
        public static string GetWorkpaperName(string titleID, ref string wpRefTag, ref string bindingKey,bool forRendering)
        {
            try
            {
                var wps = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);
                if (wps != null)
                {
                    BaseWorkpaperDefinition wpInfo = wps[wpRefTag];
                    if (wpInfo == null) //Try to see if its modified.
                    {
                        OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
                        KeyValuePair<string, string> oldRefDetails;
                        // The rename map is keyed by the trimmed upper-case tag. Its value is the
                        // tag to use and its key is the binding key. Both ref arguments are
                        // overwritten before the retry, so the caller sees the new tag even if the
                        // lookup on the next lines also misses.
                        if (otherInfoMap != null && otherInfoMap.WorkpaperRefTagChanges.TryGetValue(wpRefTag.Trim().ToUpper(), out oldRefDetails))
                        {
                            wpRefTag = oldRefDetails.Value;
                            bindingKey = oldRefDetails.Key;
                            wpInfo = wps[wpRefTag];
                        }
                    }

                    if (wpInfo != null)
                    {
                        var dataBindingType = wpInfo.DataBindingInfo.DataBindingTypeID;
                        // For control bindings the name comes straight from the definition, and
                        // OtherInfoMap is not read.
                        if (dataBindingType == (int)eGuidTypes.ControlDataBinding || dataBindingType == (int)eGuidTypes.SingleControlDataBinding)
                        {
                            if (forRendering)
                                return string.IsNullOrEmpty(wpInfo.ReferenceName) ? wpInfo.WorkpaperName : wpInfo.ReferenceName;
                            return wpInfo.WorkpaperName;
                        }

                        var otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
                        if (otherInfoMap != null)
                        {
                            KeyValuePair<string, string> oldRefDetails;
                            // This lookup uses bindingKey exactly as given, without trimming or
                            // upper-casing. A hit builds the name from the stored pair through
                            // GetWorkpaperaName.
                            if (otherInfoMap.WorkpaperNamesForAssociation.TryGetValue(bindingKey, out oldRefDetails))
                                return Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetWorkpaperaName(oldRefDetails.Key, oldRefDetails.Value);
                            else
                            {
                                if (forRendering)
                                    return string.IsNullOrEmpty(wpInfo.ReferenceName) ? wpInfo.WorkpaperName : wpInfo.ReferenceName;

                                return wpInfo.WorkpaperName;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Registers a folder as a Word and an Excel trusted location, and does nothing when the
        /// machine-level WMCitrixInstalled flag is true. The user-level flags are checked in order,
        /// so KCTrustedLocations0 wins when both are set. For a path X\Y\Z, flag 0 adds Z, flag 1
        /// adds Y, and neither flag adds X.
        /// </summary>
        private void EnsureTrustedLocations(string binderPath)
        {
            using (new FunctionTimer(binderPath))
            {
                try
                {
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "WMCitrixInstalled", false) == true)
                    {
                        return;
                    }

                    DirectoryInfo RootFolder = new DirectoryInfo(binderPath);
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCTrustedLocations0", false) == true)
                    {
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Word, RootFolder.FullName, string.Empty, string.Empty, true);
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Excel, RootFolder.FullName, string.Empty, string.Empty, true);
                    }
                    else if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCTrustedLocations1", false) == true)
                    {
                        // For a binder path too close to the drive root, Parent is null and the
                        // exception is traced. In that case no location is added, because the Word
                        // call fails first.
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Word, RootFolder.Parent.FullName, string.Empty, string.Empty, true);
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Excel, RootFolder.Parent.FullName, string.Empty, string.Empty, true);
                    }
                    else
                    {
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Word, RootFolder.Parent.Parent.FullName, string.Empty, string.Empty, true);
                        CommonFunctions.AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application.Excel, RootFolder.Parent.Parent.FullName, string.Empty, string.Empty, true);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Asks the host application interface for all workpaper info of the binder from the local
        /// database server. It deserializes that XML and returns the entry with the given instance
        /// ID. strBinderID must parse as a Guid; on any failure null is returned.
        /// </summary>
        private WorkpaperInformation GetBinderWorkPaperInfo(string strWorkPaperInstanceID, string strBinderID)
        {
            try
            {
                string strWPInfoXML = string.Empty;
                var wpRefEngnie = Factory.GetHostAppIntefaceObject();

                ClientServices.GetBinderInformation(strBinderID, "binderpath");
                strWPInfoXML = wpRefEngnie.GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(strBinderID));
                WorkpaperInformationList lbindertWPList = new WorkpaperInformationList();
                lbindertWPList.DeSerialize(strWPInfoXML);
                return lbindertWPList.GetWorkpaperByInstanceID(strWorkPaperInstanceID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Only when the licence check reports that no licence is set up, fetches the binder's
        /// workpaper licence from ClientServices and sets it up for titleID.
        /// </summary>
        private void SetupLicense(string binderID, string titleID)
        {
            try
            {
                ILicenceCheck lobjLicence = Factory.GetLicenceCheck();
                if (lobjLicence.IsLicenseSetup() == false)
                {
                    var licenseDetails = ClientServices.GetWorkpaperLicence(binderID);
                    Factory.GetLicenceCheck().SetupLicence(licenseDetails, titleID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
