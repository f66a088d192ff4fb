/*
 * Builds and maintains the per-workpaper data stores of a binder. New workpapers are created from
 * content-library definitions, added to WorkpaperDataStores, recorded in the cached WorkPaperInfo
 * list, saved, and then passed to the title's extension hook. Opening an existing workpaper
 * instead refreshes its definition-derived fields and rebuilds its physical data. Creation first
 * blocks in WaitForBinderCurrentOperationComplete until IsBinderOperationInProgress clears, so it
 * does not overlap a running binder operation. A separate pass groups interdependent workpapers by
 * main title and release date so that copies from older releases can be flagged dead, and the
 * obsolete tail converts audit program steps to and from nested programsteps/programstep XML.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Threading;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Text;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore
    {
        #region "Private Functions"

        /// <summary>
        /// Creates the Workpaper Datastore.
        /// </summary>
        /// <param name="wpDefinationLst">The wp defination LST.</param>
        /// <param name="isFromOpen">if set to <c>true</c> [is from open].</param>
        private void CreateWorkpaperDataStore(BaseWorkpaperDefinitionList wpDefinationLst, bool isFromOpen)
        {
            using (FunctionTimer fxTimer = new FunctionTimer())
            {
                try
                {
                    // A null or empty list does nothing: there is no wait and no store is added.
                    if (wpDefinationLst != null && wpDefinationLst.Count > 0)
                    {
                        BinderWorkpaperDataStore workpaperDataStore = null;
                        // Blocks once before the loop until the binder is idle;
                        // CreateNewWorkpaperDataStore waits again for each definition, so each
                        // creation also starts after any operation begun in the meantime.
                        WaitForBinderCurrentOperationComplete();
                        foreach (BaseWorkpaperDefinition workpaperDefinitionInfo in wpDefinationLst)
                        {
                            // Null comes back for an instance already present, a kind already in
                            // the binder or an empty binding key, and such definitions are skipped
                            // without error.
                            workpaperDataStore = this.CreateNewWorkpaperDataStore(workpaperDefinitionInfo);

                            if (null != workpaperDataStore)
                            {
                                // The store joins WorkpaperDataStores before its physical data is
                                // built, its tag recorded and it is saved, so all of those steps
                                // run with it already part of the binder.
                                this.WorkpaperDataStores.Add(workpaperDataStore);
                                //Create the base data for workpaper ex. headers and program steps
                                workpaperDataStore.CreateDataForPhysicalWorkpaper();
                                // Appends this workpaper's upper-cased reference tag to the
                                // title's cached WorkPaperInfo list.
                                this.UpdateAvailableWorkpaperInfo(workpaperDataStore, true);
                                // Saved before the extension hook runs, so the hook's
                                // customisations happen after the first save.
                                workpaperDataStore.Save();

                                //Read the key from hosted assembly to trigger the specified methods
                                if (string.IsNullOrEmpty(workpaperDataStore.OnInsertWorkpaper))
                                {
                                    // With no named insert method, the extension is used only if
                                    // it implements IKnowledgeCoachTitleExtension4; otherwise the
                                    // as cast gives null and no customisation runs.
                                    IKnowledgeCoachTitleExtension4 titleExtension = this.GetTitleExtensionObject(workpaperDataStore.TitleID) as IKnowledgeCoachTitleExtension4;
                                    if (titleExtension != null)
                                    { titleExtension.FillRequiredCustomizationAfterCreateWorkpaper(workpaperDataStore); }
                                }
                                else
                                {
                                    // A named OnInsertWorkpaper method is invoked by name on the
                                    // title extension, with the new store as its single argument.
                                    IKnowledgeCoachTitleExtension titleExtension = this.GetTitleExtensionObject(workpaperDataStore.TitleID);
                                    object[] methodArguments = { workpaperDataStore };
                                    if (titleExtension != null)
                                    { CommonFunctions.ExecuteMethod(titleExtension, workpaperDataStore.OnInsertWorkpaper, methodArguments); }
                                }
                            }
                        } //end of WorkpaperDefinitionList
                    }//null
                }
                catch (Exception exc)
                {
                    // Workpapers created and saved earlier in the loop stay in the binder when a
                    // later one, or its extension hook, fails.
                    GaldalinTrace.WriteException(exc);
                    throw;//throw the error to the sprinter so that it will show the message box that a issue in DataObject.//It will help to user to understand the error that thrown by Knowledge coach.
                }
            }
        }

        /// <summary>
        /// Creates the new workpaper datastore.
        /// </summary>
        /// <param name="workpaperDefinitionInfo">The Workpaper defination Info.</param>
        /// <returns></returns>
        private BinderWorkpaperDataStore CreateNewWorkpaperDataStore(BaseWorkpaperDefinition workpaperDefinitionInfo)
        {
            using (FunctionTimer fxTimer = new FunctionTimer(workpaperDefinitionInfo.ReferenceTag))
            {
                try
                {
                    BinderWorkpaperDataStore workpaperDataStore = null;
                    WorkpaperDefination workpaperDefination = null;
                    
                    // Waits again so the duplicate checks below run against a collection that no
                    // binder operation is still changing.
                    WaitForBinderCurrentOperationComplete();

                    // A hit on the instance ID means this exact workpaper instance is already in
                    // the binder.
                    workpaperDataStore = this.WorkpaperDataStores[workpaperDefinitionInfo.InstanceID] as BinderWorkpaperDataStore;
                    //first -- Check for exist binder wp from same reference.
                    if (workpaperDataStore == null)
                    {                        
                        // second - Check for only one workpaper of a particular kind Same TitleID and workpaperReferenceTag
                        if (false == this.WorkpaperDataStores.IsWorkpaperKindAvailable(workpaperDefinitionInfo))
                        {
                            // The new store belongs to this binder and is also referenced through
                            // its WorkpaperDefination base type, so the content library can fill
                            // it in place.
                            workpaperDataStore = new BinderWorkpaperDataStore(this);
                            // The ref variable is not read after the fill, so only changes made to
                            // the passed object reach the store.
                            workpaperDefination = workpaperDataStore;

                            //fill workpaper defination because we do not get entire workpaper defination from ContentLibrary.GetLightBinderWorkpaperDefinition
                            ContentLibrary.ContentLibrary.GetWorkpaperDefination(workpaperDefinitionInfo.ReferenceTag, workpaperDefinitionInfo.TitleID, ref workpaperDefination, false, false);

                            //Assign Workpaper defination information 
                            workpaperDataStore.DataBindingInfo.DataBindingTypeID = workpaperDefinitionInfo.DataBindingInfo.DataBindingTypeID;
                            // These fields are assigned after the content-library fill, so the
                            // caller's definition overrides whatever that fill set for the same
                            // fields.
                            workpaperDataStore.DataBindingInfo.DataBindingKey = workpaperDefinitionInfo.DataBindingInfo.DataBindingKey;
                            workpaperDataStore.DataBindingInfo.MajorContainerList = workpaperDefinitionInfo.DataBindingInfo.MajorContainerList;
                            workpaperDataStore.InstanceID = workpaperDefinitionInfo.InstanceID;
                            workpaperDataStore.WorkpaperName = workpaperDefinitionInfo.WorkpaperName;
                            workpaperDataStore.TitleID = workpaperDefinitionInfo.TitleID;
                            workpaperDataStore.NotificationDataChangeFlg = workpaperDefinitionInfo.NotificationDataChangeFlg;
                            // Replaces the name set above with a file-system-safe version, e.g.
                            // "Plan/Risk: A" becomes "Plan-Risk- A".
                            workpaperDataStore.WorkpaperName = GetFileName(workpaperDefinitionInfo.WorkpaperName);
                            workpaperDataStore.ContentUpdateInfo = workpaperDefinitionInfo.ContentUpdateInfo;
                            workpaperDataStore.AnswerAffectInfo = workpaperDefinitionInfo.AnswerAffectInfo;
                            workpaperDataStore.ShowPSPane = workpaperDefinitionInfo.ShowPSPane;
                            workpaperDataStore.WorkpaperFamily = workpaperDefinitionInfo.WorkpaperFamily;
                            workpaperDataStore.GroupID = workpaperDefinitionInfo.GroupID;
                            workpaperDataStore.IsCoreWorkpaper = workpaperDefinitionInfo.IsCoreWorkpaper;
                            workpaperDataStore.OnGenerateDiagnosticsRule = workpaperDefinitionInfo.OnGenerateDiagnosticsRule;
                            workpaperDataStore.OnInsertWorkpaper = workpaperDefinitionInfo.OnInsertWorkpaper;
                            workpaperDataStore.MajorContainerListTypeID = workpaperDefinitionInfo.MajorContainerListTypeID;
                            workpaperDataStore.IsInterdependentWorkpaper = workpaperDefinitionInfo.IsInterdependentWorkpaper;
                            workpaperDataStore.Level2AssociationKey = workpaperDefinitionInfo.Level2AssociationKey;

                            // Only a key that is non-blank after trimming is accepted; a key of
                            // spaces counts as empty and the store is dropped after the warning,
                            // and since it was never added to the collection nothing else is left
                            // behind.
                            if (workpaperDataStore.DataBindingInfo.DataBindingKey.Trim() != string.Empty)
                            { return workpaperDataStore; }
                            else { GaldalinTrace.WriteLine("Warning !!! The data binding key is empty and it cannot be empty : " + workpaperDefinitionInfo.DataBindingInfo.DataBindingKey); }
                        }
                        else { GaldalinTrace.WriteLine("Warning !!! This kind of workpaper is already available in binder : " + workpaperDefinitionInfo.WorkpaperName); }
                    }
                    else { GaldalinTrace.WriteLine("Warning !!! Workpaper Instance already found : " + workpaperDefinitionInfo.WorkpaperName.ToString()); }
                }

                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
                // Reached for every rejected definition; the caller treats null as "skip".
                return null;
            }
        }

        /// <summary>
        /// Opens the existing workpaper datastore.
        /// </summary>
        /// <param name="workpaperDataStore">The workpaper datastore.</param>
        private void OpenExistingWorkpaperDataStore(BinderWorkpaperDataStore workpaperDataStore)
        {
            using (FunctionTimer fxTimer = new FunctionTimer())
            {
                try
                {

                    // The full definition supplies templates, skeleton and rendering data, while
                    // the short definition supplies the flags and display options.
                    BaseWorkpaperDefinition baseWorkpaperDefination = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workpaperDataStore.ReferenceTag, workpaperDataStore.TitleID);
                    WorkpaperDefination workpaperDefination = ContentLibrary.ContentLibrary.GetWorkpaperDefination(workpaperDataStore.ReferenceTag, workpaperDataStore.TitleID, false, false);

                    // The old template and element lists are emptied before the fresh templates
                    // are assigned.
                    if (workpaperDataStore.ElementTemplates != null) { workpaperDataStore.ElementTemplates.Clear(); }
                    if (workpaperDataStore.WorkpaperElementList != null) { workpaperDataStore.WorkpaperElementList.Clear(); }
                    workpaperDataStore.ElementTemplates = workpaperDefination.ElementTemplates;
                    workpaperDataStore.GroupID = workpaperDefination.GroupID;
                    //10 Aug 2006 - refreshing workpaper skeleton
                    workpaperDataStore.WorkpaperSkeletonStream = workpaperDefination.WorkpaperSkeletonStream;
                    workpaperDataStore.WorkpaperRenderType = workpaperDefination.WorkpaperRenderType;
                    workpaperDataStore.IsCoreWorkpaper = baseWorkpaperDefination.IsCoreWorkpaper;
                    workpaperDataStore.SkeletonID = workpaperDefination.SkeletonID;
                    workpaperDataStore.ShowPSPane = baseWorkpaperDefination.ShowPSPane;
                    workpaperDataStore.WorkpaperFamily = baseWorkpaperDefination.WorkpaperFamily;
                    workpaperDataStore.ContentUpdateInfo = baseWorkpaperDefination.ContentUpdateInfo;
                    workpaperDataStore.IsInterdependentWorkpaper = baseWorkpaperDefination.IsInterdependentWorkpaper;
                    // Rebuilt last, so the physical data comes from the refreshed templates and
                    // skeleton.
                    workpaperDataStore.CreateDataForPhysicalWorkpaper();
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            }
        }

        /// <summary>
        /// Updates the available workpaper info.
        /// </summary>
        /// <param name="workpaperDefinitionInfo">The binder workpaper definition info.</param>
        /// <param name="bAddWorkPaperInfo">if set to <c>true</c> [B add work paper info].</param>
        private void UpdateAvailableWorkpaperInfo(BaseWorkpaperDefinition workpaperDefinitionInfo, bool bAddWorkPaperInfo)
        {
            try
            {
                if (workpaperDefinitionInfo != null)
                {
                    string newWPReferenceTag = workpaperDefinitionInfo.ReferenceTag.ToString();
                    // Looks up the value cell of the WorkPaperInfo row in the cached information
                    // for this title and major container list; if the cell is missing, the list is
                    // left untouched.
                    IObjectProperty prop = this.GetCachedOtherInformation(workpaperDefinitionInfo.TitleID, workpaperDefinitionInfo.DataBindingInfo.MajorContainerList).GetRowByKey("WorkPaperInfo").SearchCellsBasedOnKey("value");
                    if (prop != null)
                    {
                        // Tags are stored trimmed, upper-cased and separated by semicolons. Adding
                        // "ab01" to an empty value gives "AB01", and then adding "cd02" gives
                        // "AB01;CD02". Existing tags are not checked before appending.
                        if (bAddWorkPaperInfo) { prop.Value += (string.IsNullOrEmpty(prop.Value) ? newWPReferenceTag.Trim().ToUpper() : ";" + newWPReferenceTag.Trim().ToUpper()); }
                        else { prop.Value = CommonFunctions.RemoveString(prop.Value, newWPReferenceTag); }
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }

        #region Section to insert a number of Row(s) to Grid after given Index

        /// <summary>
        /// Inserts a Row after a given index in ObjectList.
        /// </summary>
        /// <param name="numOfRows">Number of rows.</param>
        /// <param name="rowDataList">Object Collection.</param>
        /// <param name="iIndex">Index at which to insert.</param>
        /// <returns></returns>
        private IObject InsertRow(int numOfRows, ObjectList rowDataList, int iIndex)
        {
            IObject rowData = null;
            try
            {
                // Creates a row through the list's NewRow on each pass; a numOfRows of zero or
                // less creates nothing and returns null.
                for (int iCount = 0; iCount < numOfRows; ++iCount)
                {
                    rowData = rowDataList.NewRow(string.Empty, string.Empty, true);
                    // An index of -1 appends. Any other index inserts at that same position every
                    // time, so with numOfRows 3 and iIndex 2 the rows occupy 2, 3 and 4, with the
                    // last created at 2 and the first at 4.
                    if (-1 == iIndex) { rowDataList.Add(rowData); }
                    else { rowDataList.Insert(iIndex, rowData); }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            // Only the last row created is returned.
            return rowData;
        }
        #endregion

        /// <summary>
        /// Get the file name after removing invalid chracter
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetFileName(string filename)
        {
            using (FunctionTimer fxTimer = new FunctionTimer())
            {
                try
                {
                    StringBuilder FileName = new StringBuilder(filename);

                    // Each of / \ : * ? < > | becomes a hyphen, so "A/B|C" yields "A-B-C"; all
                    // other characters pass through unchanged.
                    return FileName.Replace(@"/", @"-").Replace(@"\", @"-").Replace(@":", @"-").Replace(@"*", @"-").Replace(@"?", @"-").Replace(@"<", @"-").Replace(@">", @"-").Replace(@"|", @"-").ToString();
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            }
        }

        /// <summary>
        /// Get the list of title which are in the binder
        /// </summary>
        /// <returns></returns>
        private List<string> GetListOfTitlesInBinder()
        {
            List<string> _listOfTitlesInBinder = new List<string>();
            try
            {
                foreach (WorkpaperDataStore wpDataStore in this.WorkpaperDataStores)
                {
                    // Title IDs are compared trimmed and upper-cased, so " tx1" and "TX1" count as
                    // one title and appear once in the list.
                    if (!_listOfTitlesInBinder.Contains(wpDataStore.TitleID.Trim().ToUpper()))
                    {
                        _listOfTitlesInBinder.Add(wpDataStore.TitleID.Trim().ToUpper());
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }

            // If enumeration fails, the exception is only traced and the titles gathered so far
            // are returned.
            return _listOfTitlesInBinder;
        }


        /// <summary>
        /// This function will wait if there is any oreration which will be executed.
        /// </summary>
        public void WaitForBinderCurrentOperationComplete()
        {
            try
            {
                // Rule runs started by opening the binder are waited for first, then the
                // binder-operation flag.
                WaitForRunRuleCompleteOnOpenBinder();
                // The polling runs on its own thread, but Join blocks the caller until that loop
                // ends, so this returns only once IsBinderOperationInProgress is false.
                Thread waitForOperationCompeteThread = new Thread(new ThreadStart(ThreadWaitForBinderCurrentOperationComplete)); waitForOperationCompeteThread.Start(); waitForOperationCompeteThread.Join();
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }

        /// <summary>
        /// Waits for binder current operation complete.
        /// </summary>
        private void ThreadWaitForBinderCurrentOperationComplete()
        {
            try
            {
                // Rechecks the flag every 500 ms and writes one trace line per check; there is no
                // timeout, so a flag that stays set keeps the caller waiting.
                while (this.IsBinderOperationInProgress)
                {
                    GaldalinTrace.WriteLine("Waiting for binder to create");
                    Thread.Sleep(500);
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }
        #endregion

        /// <summary>
        /// Checks for dead workpaper.
        /// </summary>
        /// <param name="wpTitleStructureList">The workpaper title structure list.</param>
        /// <param name="workPaperDataStore">The work paper data store.</param>
        private void CheckForDeadWorkpaper(
            Dictionary<string, SortedDictionary<DateTime, List<BaseWorkpaperDefinition>>> wpTitleStructureList, WorkpaperDataStore workPaperDataStore)
        {
            try
            {
                //get the status of interdependent workpaper from workpaper definition.
                BaseWorkpaperDefinition workPaperDefinitionInfo =
                    ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workPaperDataStore.TitleID)[workPaperDataStore.ReferenceTag];
                // A workpaper with no short definition for its reference tag, or one not marked
                // interdependent, is left out of the structure.
                if (workPaperDefinitionInfo == null || !workPaperDefinitionInfo.IsInterdependentWorkpaper) { return; }

                //Check if workpaper is interdependnet workpaper;
                //If the workpaper is interdedendent workpaper, insert workpaper into ordered list i.e workpaper Title structure.
                BaseTitleVersionData titleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(workPaperDataStore.TitleID);
                workPaperDataStore.IsInterdependentWorkpaper = workPaperDefinitionInfo.IsInterdependentWorkpaper;

                // Entries are keyed by the trimmed, upper-cased main title ID, so versions of one
                // title released at different dates share one entry.
                if (wpTitleStructureList.ContainsKey(titleVersion.MainTitleID.Trim().ToUpper()))
                {
                    SortedDictionary<DateTime, List<BaseWorkpaperDefinition>> workpaperList = wpTitleStructureList[titleVersion.MainTitleID.Trim().ToUpper()];
                    // A release date that DateTime.Parse cannot read throws; the catch below only
                    // traces it, and this workpaper is simply not added.
                    DateTime titleReleaseDate = DateTime.Parse(titleVersion.MELRILIXReleaseDate);
                    // Workpapers from the same title version share one list under that release
                    // date.
                    if (workpaperList.ContainsKey(titleReleaseDate))
                    {
                        workpaperList[titleReleaseDate].Add(workPaperDataStore);
                    }
                    else
                    {
                        List<BaseWorkpaperDefinition> _workpaperDefinationList = new List<BaseWorkpaperDefinition>();
                        _workpaperDefinationList.Add(workPaperDataStore);
                        workpaperList.Add(titleReleaseDate, _workpaperDefinationList);
                    }
                }
                else
                {
                    // The first interdependent workpaper seen for a main title creates that
                    // title's date-sorted dictionary.
                    SortedDictionary<DateTime, List<BaseWorkpaperDefinition>> _titleCollection
                        = new SortedDictionary<DateTime, List<BaseWorkpaperDefinition>>();
                    List<BaseWorkpaperDefinition> _workpaperDefinationList = new List<BaseWorkpaperDefinition>();
                    _workpaperDefinationList.Add(workPaperDataStore);
                    _titleCollection.Add(DateTime.Parse(titleVersion.MELRILIXReleaseDate), _workpaperDefinationList);
                    wpTitleStructureList.Add(titleVersion.MainTitleID.Trim().ToUpper(), _titleCollection);
                }

            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
        }

        /// <summary>
        /// Marks the dead workpaper.
        /// </summary>
        /// <param name="wpTitleStructureList">The workpaper title structure list.</param>
        private void MarkDeadWorkpaperFlag(Dictionary<string, SortedDictionary<DateTime, List<BaseWorkpaperDefinition>>> wpTitleStructureList)
        {
            try
            {
                //Mark dead workpaper
                foreach (KeyValuePair<string, SortedDictionary<DateTime, List<BaseWorkpaperDefinition>>> kvp in wpTitleStructureList)
                {
                    if (kvp.Value.Count > 0)
                    {
                        // SortedDictionary enumerates release dates in ascending order, and i
                        // counts the dates visited. Every list except the one under the newest
                        // date is marked. With dates D1 < D2 < D3 (count 3), i is 1 and 2 for D1
                        // and D2, which are marked, and 3 for D3, which is skipped.
                        int i = 1;
                        //following loop is to mark the other older version available for the interdependent workpaper.
                        foreach (KeyValuePair<DateTime, List<BaseWorkpaperDefinition>> titleDate in kvp.Value)
                        {
                            // A main title with only one release date has nothing marked.
                            if (i < kvp.Value.Count)
                            {
                                foreach (WorkpaperDataStore workPaperDataStore in titleDate.Value)
                                {
                                    // The interdependent flag is checked again from the current
                                    // short definition before a workpaper is marked dead.
                                    BaseWorkpaperDefinition workPaperDefinitionInfo =
                                        ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workPaperDataStore.ReferenceTag, workPaperDataStore.TitleID);
                                    if (workPaperDefinitionInfo != null && workPaperDefinitionInfo.IsInterdependentWorkpaper)
                                    { workPaperDataStore.IsDeadWorkpaper = true; }
                                }
                                i++;
                            }
                        } //This is dictionary for second title release date onwards      
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
        }

        #region "Save audit program object - obsolete in version 2008.03 t3 onwards, as we are not required to save with client anymore"

        /// <summary>
        /// Sets the program step details.
        /// </summary>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <param name="psXML">The ps XML.</param>
        [Obsolete()]
        public void SetProgramStepDetails(string wpInstanceID, string psXML)
        {
            try
            {
                WorkpaperDataStore wpDataStore = this.WorkpaperDataStores[wpInstanceID];
                if (null != wpDataStore)
                {
                    IObjectContainer auditProgramContainer = wpDataStore.VolatileContainer;//Now, Audit program will be saved / retrived from RuleExecution results.
                    if (auditProgramContainer is IObjectAuditProgramContainer)
                    {
                        //Cachedprogramsteps o moves objects around, not copys, so this pointer should fall on
                        //MainProgramStep (This will need to be updated if .Move is overridden to do a copy in ObjectList)
                        IObjectCollection cachedProgramSteps = (auditProgramContainer as IObjectAuditProgramContainer).CachedProgramSteps;

                        if (null != cachedProgramSteps)
                        {
                            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                            // Program steps are expected as programstep elements directly under
                            // the root, with deeper levels handled by UpdateProgramStep's
                            // recursion. Malformed XML throws in LoadXml and is only traced.
                            xmlDocument.LoadXml(psXML);
                            UpdateProgramStep(cachedProgramSteps, xmlDocument.DocumentElement.SelectNodes("programstep"));
                        }
                    }//IObjectAuditProgramContainer - should never fail..its a manditory object
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
        }

        /// <summary>
        /// Gets the program step details.
        /// </summary>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        [Obsolete()]
        public string GetProgramStepDetails(string wpInstanceID)
        {
            try
            {
                // An unknown instance ID or any other failure is traced and produces an empty
                // string.
                IObjectContainer auditProgramContainer = this.WorkpaperDataStores[wpInstanceID].VolatileContainer;//Now, Audit program will be saved / retrived from RuleExecution results.
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();

                if (null != auditProgramContainer && auditProgramContainer is IObjectAuditProgramContainer)//should always be found if this is called
                {
                    IObjectCollection cachedProgramSteps = (auditProgramContainer as IObjectAuditProgramContainer).CachedProgramSteps;

                    if (null != cachedProgramSteps)
                    {
                        // The root programsteps element holds one element per top-level step, with
                        // each step's children nested inside it.
                        xmlDocument.AppendChild(GetProgramStepDetail(ref xmlDocument, cachedProgramSteps.ObjectList));
                    }
                    // With no cached steps the document stays empty, and its OuterXml is an empty
                    // string.
                    return xmlDocument.OuterXml;
                }//found WP
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }

            return string.Empty;
        }

        /// <summary>
        /// This is used to recursively put the xml thru the object model
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="objectList">The object LST.</param>
        [Obsolete()]
        private System.Xml.XmlElement GetProgramStepDetail(ref System.Xml.XmlDocument xmlDocument, ObjectList objectList)
        {
            System.Xml.XmlElement xmlProgSteps = xmlDocument.CreateElement("programsteps");
            try
            {
                foreach (IObject objectData in objectList)
                {
                    // A step whose conversion failed comes back null and is left out together with
                    // its whole subtree.
                    BaseProgramStepData psData = GetProgramStepDetail(ref xmlDocument, objectData);

                    if (psData != null)
                    {
                        System.Xml.XmlElement xmlArtifactInfo = psData.Serialize(ref xmlDocument) as System.Xml.XmlElement;
                        // Recurses into the child list, so every step gets its own programsteps
                        // wrapper, even an empty one.
                        xmlArtifactInfo.AppendChild(GetProgramStepDetail(ref xmlDocument, objectData.ChildObjectList));
                        xmlProgSteps.AppendChild(xmlArtifactInfo);
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            return xmlProgSteps;
        }

        /// <summary>
        /// Gets the program step detail.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="objectData">The object data.</param>
        /// <returns></returns>
        [Obsolete()]
        private BaseProgramStepData GetProgramStepDetail(ref System.Xml.XmlDocument xmlDocument, IObject objectData)
        {
            try
            {
                // Fields are filled from cells looked up by key; a missing cell leaves the
                // matching property at its default.
                BaseProgramStepData psData = new BaseProgramStepData(null);
                IObjectProperty prop = null;
                IObjectProperty propertyData = null;
                IObjectProperty objectPropertyData = null;
                string defaultValue = string.Empty;

                // User-entered steps are custom steps and always count as modified.
                if (objectData.IsUserEntry) { psData.IsCustomStep = true; }

                psData.ID = objectData.Key;

                propertyData = objectData.SearchCellsBasedOnKey("Name");
                if (propertyData != null)
                    psData.Name = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(propertyData.Value, propertyData.MainObjectCollection.Container.TitleID);

                // A null default value compares as empty text.
                defaultValue = propertyData == null || propertyData.DefaultValue == null ? string.Empty : propertyData.DefaultValue;
                if (propertyData != null)
                {
                    // The name counts as modified when it differs from its default, ignoring case
                    // and surrounding spaces.
                    if (defaultValue.Trim().ToUpper() != propertyData.Value.Trim().ToUpper()
                        || psData.IsCustomStep)
                        psData.IsStepModified = true;
                }

                objectPropertyData = objectData.SearchCellsBasedOnKey("Description");
                if (objectPropertyData != null)
                    psData.Description = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(objectPropertyData.Value, objectPropertyData.MainObjectCollection.Container.TitleID);

                defaultValue = objectPropertyData == null || objectPropertyData.DefaultValue == null ? string.Empty : objectPropertyData.DefaultValue;
                // Because && binds tighter than ||, a custom step is marked modified even without
                // a Description cell; otherwise CompareText decides whether the description
                // differs from its default.
                if (objectPropertyData != null && !CommonFunctions.CompareText(defaultValue, objectPropertyData.Value) || psData.IsCustomStep)
                    psData.IsStepModified = true;

                prop = objectData.SearchCellsBasedOnKey("Assertion");
                if (prop != null)
                {
                    psData.Assertion = prop.Value;
                    if (!string.IsNullOrEmpty(psData.Assertion))
                    {
                        // Only line feed characters are stripped from the assertion text.
                        psData.Assertion = psData.Assertion.Replace("\n", string.Empty);
                    }
                }

                prop = objectData.SearchCellsBasedOnKey("visible");
                // The visible cell sets the initial selection, with false as the fallback value.
                if (prop != null)
                    psData.IsSelected = CommonFunctions.GetBoolSafely(prop.Value, false);

                prop = objectData.SearchCellsBasedOnKey("IsDeleted");
                if (prop != null)
                {
                    // A deleted step is never selected. A step that is not deleted itself is still
                    // deselected when its parent row's IsDeleted is true, but the parent is
                    // checked only when the step has its own IsDeleted cell.
                    if (CommonFunctions.GetBoolSafely(prop.Value, false))
                        psData.IsSelected = false;
                    else if (objectData.ParentObjectList != null && objectData.ParentObjectList.ParentRow != null)
                    {
                        prop = objectData.ParentObjectList.ParentRow.SearchCellsBasedOnKey("IsDeleted");
                        if (prop != null && CommonFunctions.GetBoolSafely(prop.Value, false))
                            psData.IsSelected = false;
                    }
                }

                prop = objectData.SearchCellsBasedOnKey("IsApplicable");
                if (prop != null)
                    psData.IsApplicable = CommonFunctions.GetBoolSafely(prop.Value, false);
                return psData;
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }

            // Returned after any exception; the list-level caller then skips the step.
            return null;
        }

        /// <summary>
        /// Updates the program step.
        /// </summary>
        /// <param name="psCollection">The program step collection.</param>
        /// <param name="xmlProgramSteps">The XML program steps.</param>
        [Obsolete()]
        private void UpdateProgramStep(IObjectCollection psCollection, System.Xml.XmlNodeList xmlProgramSteps)
        {
            try
            {
                foreach (System.Xml.XmlElement xmlProgramStepData in xmlProgramSteps)
                {
                    // XML steps are matched to objects by their id attribute; nested XML levels
                    // search the same psCollection.ObjectList as the top level.
                    IObject objectData = psCollection.ObjectList.SearchBasedOnKey(xmlProgramStepData.GetAttribute("id"));

                    // An XML step with no matching object is skipped, but its nested steps are
                    // still processed.
                    if (objectData != null)
                    {
                        // The selected attribute drives visibility, with false as the fallback, so
                        // a missing value hides the step.
                        objectData.IsVisible = CommonFunctions.GetBoolSafely(xmlProgramStepData.GetAttribute("selected"), false);
                        if (objectData.IsVisible)
                        {
                            IObjectProperty prop = objectData.SearchCellsBasedOnKey("IsDeleted");
                            // Reselecting a step clears its IsDeleted cell by writing "False".
                            if (prop != null) { prop.Value = false.ToString(); }
                        }
                        else
                        {
                            // A deselected user-entered step is removed from its parent list,
                            // while a deselected content step is only hidden.
                            if (objectData.IsUserEntry)
                            { objectData.ParentObjectList.Remove(objectData); }
                        }
                    }

                    if (xmlProgramStepData.SelectSingleNode("programsteps") != null)
                    {
                        // Recurses into this step's nested programsteps element.
                        UpdateProgramStep(psCollection, xmlProgramStepData.SelectSingleNode("programsteps").SelectNodes("programstep"));
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
        }
        #endregion
    }
}
