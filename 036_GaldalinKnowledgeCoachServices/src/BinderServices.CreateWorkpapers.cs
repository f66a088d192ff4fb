/*
 * Handles the binder side of workpaper work: deleting diagnostics, starting and stopping a WCF
 * service process, workpaper sign-off, reading title licences, and creating workpapers. The field
 * m_bIsServiceHosted records whether the service process is up; HostService, OnEngagementStartup
 * and ReleaseService all read or reset it. Workpapers can be created from a dialog backed by a
 * background worker, singly by reference tag, or as the missing core set. All three paths end in
 * CreateWorkpaperInstance, which builds a data store through ClientServices, fetches the skeleton
 * from the content library, creates the instance, saves it and refreshes the diagnostic summary.
 * Most public methods log and swallow exceptions and return empty or false defaults; the
 * custom-property helpers rethrow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.BdsProxy;
using Galdalin.CommonLibrary.EventManagement;
using static Galdalin.CommonLibrary.ExceptionHandler;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel.DataTable;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.INotifier;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services.UI;
using Galdalin.KnowledgeCoach.WorkpaperManager;

namespace Galdalin.KnowledgeCoach.Services
{
    public partial class BinderServices : IKCService
    {
        #region Public Methods

        /// <summary>
        /// Deletes one diagnostic and refreshes the summary. Ids that mark a duplicate or
        /// incompatible diagnostics group are refused with an error box and nothing is deleted.
        /// </summary>
        public void DeleteDiagnosticFromBinderFrame(string binderId, string binderName, string binderPath,
            string wpInstanceID, string wpCaption, string diagnosticID, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The check uses substring matching, so any id that contains either marker tag
                    // is refused. A null diagnosticID throws here and is only logged by the catch
                    // below.
                    if (diagnosticID.Contains("<DuplicateWpDiagnostics>") || diagnosticID.Contains("<IncompatibleWpDiagnostics>"))
                    {
                    MessageBox.Show(ResourceHelper.GetString("Msg_NoDeleteDiagnostics"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                    // If the binder is not found, nothing is deleted and no refresh happens.
                    if (ClientServices.IsBinderExists(binderId, true))
                    {
                        ClientServices.DeleteDiagnostic(binderId, wpInstanceID, diagnosticID);
                        // Refreshes only after a delete, so the summary drops the removed
                        // diagnostic.
                        RefreshDiagnosticSummary(binderId, DiagnosticUI.DiagSummaryRefreshAction.RefreshDiagnostics);
                    }
                }
                catch (Exception exp)
                {
                    // Failures are logged only; the caller gets no error and no return value.
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Removes every diagnostic of one workpaper. Unlike the single-delete path, this method
        /// does not refresh the diagnostic summary.
        /// </summary>
        public void DeleteAllDiagnosticsInWorkpaper(string binderId, string wpInstanceID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (ClientServices.IsBinderExists(binderId, true))
                    {
                        ClientServices.DeleteAllDiagnosticsInWorkpaper(binderId, wpInstanceID);
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //Start WCF Process for Knowledge Coach Services
        public void HostService()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The flag becomes true only when HostServiceProcess reports success. A failed
                    // start therefore leaves it false, and a later call tries again, while a
                    // successful start is never repeated.
                    if (!m_bIsServiceHosted)
                        m_bIsServiceHosted = WcfServiceHost.HostServiceProcess();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Kills any orphaned shared service and then hosts again. The flag is cleared first so
        /// HostService does not skip because of a true value left from earlier. Exceptions from the
        /// kill call are not caught here and reach the caller.
        /// </summary>
        public void OnEngagementStartup()
        {
            using (new FunctionTimer())
            {
                WcfServiceHost.ForceKillOrphanSharedServiceOnEngagementStartUp();
                m_bIsServiceHosted = false;
                this.HostService();
            }
        }

        /// <summary>
        /// Sets a workpaper's sign-off status, then recomputes its diagnostics and stores them with
        /// the user's current-editor right.
        /// </summary>
        public void SetWorkpaperSignOff(string binderID, string binderName, string binderPath,
            string workPaperInstanceID, string workpaperCaption, string licenceXML, string signOffStatus)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (new FunctionTimer())
                    {
                        IBinderInfo _binderInfo = new BinderInfo(binderID, binderName, binderPath);
                        // An instance id that is not a valid GUID throws here, before anything is
                        // opened or changed, and the catch only logs it.
                        Guid _wpGUID = new Guid(workPaperInstanceID);                        
                        // This runs before the binder existence check, so the data store is opened
                        // even when the binder turns out not to exist.
                        OpenWorkpaperDataStore(binderID, binderName, binderPath, workPaperInstanceID, workpaperCaption, licenceXML);

                        if (ClientServices.IsBinderExists(binderID, true))
                        {
                            ClientServices.SetWorkpaperSignOff(binderID, workPaperInstanceID, signOffStatus);
                            // The diagnostics string is read after SetWorkpaperSignOff, so the
                            // value stored below is taken after the status change.
                            string _wpDiagnosticsXml =
                            GetWorkPaperDiagnosticsString(binderID, binderName, binderPath, workPaperInstanceID,
                                workpaperCaption, licenceXML);
                            DataStorage.UpdateWorkpaperDiagnosticsData(_binderInfo, _wpGUID, _wpDiagnosticsXml,
                                IsUserHasCurrentEditorRight(binderID, workPaperInstanceID)
                                );
                        }
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //Shutdown WCF Process for Knowledge Coach Services
        public void ReleaseService()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Shuts down only a process this object recorded as hosted. The flag is
                    // cleared only after ShutDownServiceProcess returns, so if it throws, the flag
                    // stays true and a later call tries again.
                    if (m_bIsServiceHosted)
                    {
                        WcfServiceHost.ShutDownServiceProcess();
                        m_bIsServiceHosted = false;
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Returns the OuterXml of the first titles element below the root, or an empty string when
        /// the input is empty or has none. This method has no catch, so malformed or null input
        /// throws to the caller.
        /// </summary>
        public string GetTitleLicenses(string sXml)
        {
            string titlesXml = string.Empty;
            if (sXml != string.Empty)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(sXml);
                XmlElement docElement = xmlDocument.DocumentElement;
                // The path starts from the document element and selects titles elements among its
                // descendants at any depth. With <security><a><titles>…</titles></a></security> it
                // returns the titles element, but a root element that is itself named titles is
                // not matched.
                string xpath = ".//titles";
                XmlNode titleSetNode = docElement.SelectSingleNode(xpath);
                if (titleSetNode != null)
                {
                    titlesXml = titleSetNode.OuterXml;
                }
            }
            return titlesXml;
        }

        /// <summary>
        /// Opens the title-version dialog modally with every known title version and the titles
        /// this user is licensed for. The two flags are handed to the form as authorisation
        /// settings.
        /// </summary>
        public void DisplayTitleVersions(bool bAuthAddRemove, bool bAuthRelease, string UserSecurityXml, ISyncServiceForKCTitleImport syncServiceForKCTitleImport)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Parse errors from GetTitleLicenses are caught and logged below, so a bad
                    // security XML means the dialog is not shown.
                    string userTitles = GetTitleLicenses(UserSecurityXml);
                    var titleVersionForm = new TitleVersion(ContentLibrary.ContentLibrary.GetTitleVersions(), 
                        bAuthAddRemove, 
                        bAuthRelease, 
                        userTitles,
                        syncServiceForKCTitleImport);
                    if (titleVersionForm.ShowDialog() == DialogResult.Cancel)
                        titleVersionForm.Close();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Shows the create-workpapers dialog and returns the serialized list of what it created.
        /// An empty string is returned when duplicates are not resolved, when the dialog ends with
        /// anything but OK, or when an exception occurs.
        /// </summary>
        public string CreateNewWorkpapers(string binderID, string binderName, string binderPath, string licenceXML)
        {
            string strSelectedWpInstanceIDs = string.Empty;
            using (new FunctionTimer())
            {
                try
                {
                    // Duplicates must be resolved first; a false result returns before the form is
                    // built.
                    if (!this.CheckAndResolveDuplicateWorkpapers(binderID, false))
                        return string.Empty;

                    var createForm = new CreateNewWorkpapersForm(new BinderInfo(binderID, binderName, binderPath), this, licenceXML);
                    // The form runs ProcessCreateSelectedWorkpapers through this delegate. That
                    // method casts sender to BackgroundWorker and reports progress, so the invoker
                    // must pass a BackgroundWorker that reports progress.
                    createForm.LongProcess = new LongBackProcess(ProcessCreateSelectedWorkpapers);
                    BringCreateNewWorkpapersFormToTop();
                    if (createForm.ShowDialog() == DialogResult.OK)
                        strSelectedWpInstanceIDs = createForm.SelectedWorkPaperList.Serialize();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
            return strSelectedWpInstanceIDs;
        }
        #endregion

        #region Public Exposed Methods

        /// <summary>
        /// Inserts one workpaper by reference tag and returns a serialized one-item list of it, or
        /// an empty string when insertion is refused, the definition is missing, or creation fails.
        /// </summary>
        public string CreateNewWorkpaper(string binderID, string binderName, string binderPath, string titleID, string wpRefTag, string databindingkey, string licenceXML)
        {
            string strSelectedWpInstanceIDs = string.Empty;
            string dbName = string.Empty;
            bool isFullDataBindingName= false;
            using (new FunctionTimer(wpRefTag))
            {
                try
                {
                    // Refused outright in a shared file room; no binder is opened.
                    if (CommonFunctions.IsSharedFileRoom)
                    {
                        MessageBox.Show("Knowledge Coach workpapers cannot be inserted in a shared file room",
                           ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                        return String.Empty;
                    }

                    BaseWorkpaperDefinition wp = null;
                    IBinderInfo binderInfo = new BinderInfo(binderID,binderName, binderPath, titleID);
                    bool bToBeCreated = true;
                    var versions = ContentLibrary.ContentLibrary.GetTitleVersions();
                    // A null list is treated as a binder with no workpapers, so the duplicate scan
                    // is skipped.
                    BaseWorkpaperDefinitionList workpaperList = PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);

                    if (workpaperList != null)
                    {
                        // Existing workpapers are compared against the host-supplied major
                        // container list, or against the literal default when the host returns
                        // none.
                        string majorconrainerlist = ClientServices.GetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER");
                        if (string.IsNullOrEmpty(majorconrainerlist))
                            majorconrainerlist = "PRIMARYMAJORCONTAINERLIST";

                        foreach (var workpaperDetails in workpaperList)
                        {
                            // A match needs the same reference tag, the same container list and a
                            // title from the same family. For example, if an existing StandAlone
                            // copy has key "A", a request with key "B" is not blocked, but a
                            // request with key "A" is.
                            if (workpaperDetails.ReferenceTag.IsStringEqual(wpRefTag) &&
                                workpaperDetails.DataBindingInfo.MajorContainerList.IsStringEqual(majorconrainerlist) &&
                                ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(workpaperDetails.TitleID, titleID, versions)
                                )
                            {
                                //If workpaper is independent one on which atleast one association workpapers are drawn
                                if (workpaperDetails.DataBindingInfo.DataBindingTypeID==(int)DataBindingType.None)
                                {
                                     bToBeCreated = false;
                                }
                                //If workpaper is designed to become an association workpaper -- Need to validate by Databinding name
                                else if ( workpaperDetails.DataBindingInfo.DataBindingKey.IsStringEqual(databindingkey))
                                {
                                    bToBeCreated = false;                                    
                                }

                                // Stops at the first blocking match. Matches with a different key
                                // do not block, so the scan goes on.
                                if (!bToBeCreated)
                                    break;
                            }
                        }
                    }

                    if (bToBeCreated)
                    {
                        // If the content library has no definition for the tag and title, wp stays
                        // null and the method returns empty without a message.
                        wp = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                        wp = wp?.Clone();
                        if (wp != null)
                        {
                            // A fresh GUID gives the inserted instance its own identity, separate
                            // from the library definition's.
                            wp.InstanceID = Guid.NewGuid();
                            wp.TitleID = titleID;

                            bool isSpecial = false;
                            // A UNIVERSAL container type always qualifies. Otherwise the workpaper
                            // qualifies only when the host supplies a container key, which then
                            // replaces the definition's list.
                            if (wp.MajorContainerListTypeID == (int)taxDataBaseMajorContainerRef.UNIVERSAL)
                            {
                                isSpecial = true;
                            }
                            else
                            {
                             string majorconrainerlist = ClientServices.GetInfo("MAJORCONTAINERKEYFORCREATEWORKPAPER");
                             if(!string.IsNullOrEmpty(majorconrainerlist))
                             {
                                 wp.DataBindingInfo.MajorContainerList = majorconrainerlist;
                                 isSpecial=true;
                             }
                            }

                            if (isSpecial)
                            {
                                // The binding type decides how the name and key are set. None
                                // leaves both as they are.
                                switch (wp.DataBindingInfo.DataBindingTypeID)
                                {
                                    case (int)DataBindingType.None:
                                        break;
                                    case (int)DataBindingType.StandAlone:
                                        #region Stand Alone
                                        dbName = ClientServices.GetInfo("BINDINGNAMEFORCREATEWORKPAPER");

                                        // The binding name is prepended without a separator: with
                                        // dbName "Entity1" and WorkpaperName "Planning", the
                                        // result is "Entity1Planning". A name already equal to
                                        // dbName is set to dbName.
                                        if (dbName.IsStringEqual(wp.WorkpaperName))
                                            wp.WorkpaperName = dbName;
                                        else
                                            wp.WorkpaperName = dbName + wp.WorkpaperName;

                                        // A blank or whitespace-only key becomes a new GUID. The
                                        // six-argument overload passes string.Empty, so that path
                                        // always gets a fresh key.
                                        wp.DataBindingInfo.DataBindingKey = databindingkey.Trim() == string.Empty ? Guid.NewGuid().ToString() : databindingkey;
                                        #endregion
                                        break;
                                    default:
                                        #region Other Cases

                                        // The host's key, name and full-name flag are used only
                                        // when the caller gave no key. With a caller key, dbName
                                        // stays empty and the flag stays false.
                                        if (string.IsNullOrEmpty(databindingkey))
                                        {                                            
                                            databindingkey = ClientServices.GetInfo("BINDINGKEYFORCREATEWORKPAPER");
                                            dbName = ClientServices.GetInfo("BINDINGNAMEFORCREATEWORKPAPER");
                                            isFullDataBindingName = CommonFunctions.GetBoolSafely(ClientServices.GetInfo("ISFULLBINDINGNAMENAME"), false);
                                        }

                                        // Refused when neither the caller or host nor the
                                        // definition supplies a key; a key already on the
                                        // definition is kept as is.
                                        if (databindingkey.Trim() == string.Empty && wp.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                        {
                                            bToBeCreated = false;
                                            MessageBox.Show(ResourceHelper.GetString("Msg_AssociatedWP"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                                        }
                                        else
                                        {
                                            if (wp.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                                wp.DataBindingInfo.DataBindingKey = databindingkey;

                                            // Either the whole name becomes dbName, or "(Custom)"
                                            // is replaced. "Risk (Custom)" with dbName "Sales"
                                            // becomes "Risk Sales"; with a caller key it becomes
                                            // "Risk " because dbName is empty.
                                            wp.WorkpaperName = isFullDataBindingName ? dbName : wp.WorkpaperName.Replace("(Custom)", dbName);
                                        }


                                        // The program-steps association key is applied whenever
                                        // the host supplies one, even if creation was refused just
                                        // above.
                                        string associationKey = ClientServices.GetInfo("BINDINGKEYFORPROGRAMSTEPS");
                                        if (!string.IsNullOrEmpty(associationKey))
                                        {
                                            wp.Level2AssociationKey = associationKey;
                                        }

                                        #endregion
                                        break;
                                }
                               


                            }
                            else
                            {
                                // Non-universal definitions with no host container key are refused
                                // with the associated-workpaper message.
                                bToBeCreated = false;
                                MessageBox.Show(ResourceHelper.GetString("Msg_AssociatedWP"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);

                            }

                            if (bToBeCreated)
                            {
                                // The binder is created or opened only after all checks pass, so
                                // refused requests leave the binder untouched.
                                CreateOrOpenBinder(binderID, binderName, binderPath, titleID, licenceXML);
                                // Passing true makes a missing skeleton show its own error box;
                                // only a successful instance is serialized.
                                if (this.CreateWorkpaperInstance(binderInfo, new WorkpaperManager.WorkpaperManager(), wp, true))
                                {
                                    BaseWorkpaperDefinitionList workpaperDefnList = new BaseWorkpaperDefinitionList();                                   
                                    workpaperDefnList.Add(wp);
                                    strSelectedWpInstanceIDs = workpaperDefnList.Serialize();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Logged instead of shown when an existing workpaper blocks the insert.
                        GaldalinTrace.WriteLine("Workpaper already exists. Following are the information.");
                        GaldalinTrace.WriteLine("Binder ID : " + binderID);
                        GaldalinTrace.WriteLine("Binder Name : " + binderName);
                        GaldalinTrace.WriteLine("Binder Path : " + binderPath);
                        GaldalinTrace.WriteLine("Workpaper Ref Tag : " + wpRefTag);
                        GaldalinTrace.WriteLine("Workpaper Data Binding Key : " + databindingkey);
                    }
                }
                catch (Exception exp)
                {
                    // Any exception is logged, and the method returns whatever was serialized
                    // before it, normally an empty string.
                    GaldalinTrace.WriteException(exp);
                }

            }
            return strSelectedWpInstanceIDs;
        }

        /// <summary>
        /// Adds every core workpaper from the title's definitions whose reference tag is not yet in
        /// the binder. It returns the serialized list of those created, or an empty string when
        /// none are missing or an exception occurs.
        /// </summary>
        public string CreateMissingFoundationWorkpapers(string binderID, string binderName, string binderPath, string titleID, string licenceXML)
        {
            string strSelectedWpInstanceIDs = string.Empty;
            using (new FunctionTimer(binderName))
            {
                try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath, titleID);
                    WorkpaperManager.WorkpaperManager workpaperManager = new WorkpaperManager.WorkpaperManager();

                    BaseWorkpaperDefinitionList cloudWorkpaperList = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);
                    BaseWorkpaperDefinitionList existingWorkpaperList = PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    BaseWorkpaperDefinitionList wpToInsertList = new BaseWorkpaperDefinitionList();

                    foreach (BaseWorkpaperDefinition cloudWorkpaper in cloudWorkpaperList)
                    {
                        // The existing list is looked up by reference tag, and a null result
                        // counts as missing.
                        if (cloudWorkpaper.IsCoreWorkpaper
                            && existingWorkpaperList[cloudWorkpaper.ReferenceTag] == null)
                        {
                            BaseWorkpaperDefinition newWorkpaperDefinition = cloudWorkpaper.Clone();
                            newWorkpaperDefinition.InstanceID = Guid.NewGuid();
                            // Each new copy gets its own GUID and the binder's title, and is
                            // marked as not yet in the binder.
                            newWorkpaperDefinition.TitleID = binderInfo.TitleId;
                            newWorkpaperDefinition.IsExistingInBinder = false;
                            wpToInsertList.Add(newWorkpaperDefinition);
                        }
                    }

                    if (wpToInsertList.Count > 0)
                    {
                        // The binder is opened once, and only when there is something to insert.
                        CreateOrOpenBinder(binderInfo.ID, binderInfo.Name, binderInfo.Path, binderInfo.TitleId, licenceXML);
                        List<BaseWorkpaperDefinition> removedItems = new List<BaseWorkpaperDefinition>();
                        foreach (BaseWorkpaperDefinition workpaper in wpToInsertList)
                        {
                            // Each failed skeleton download shows its own message box here, since
                            // true is passed.
                            if (this.CreateWorkpaperInstance(binderInfo, workpaperManager, workpaper, true) == false)
                            {
                                removedItems.Add(workpaper);
                            }
                        }
                        //Remove items which have failed during creation
                        wpToInsertList.RemoveAll((pred) => { return (removedItems.Contains(pred)); });
                        // Only workpapers whose creation succeeded remain in the returned list.
                        strSelectedWpInstanceIDs = wpToInsertList.Serialize();
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
            return strSelectedWpInstanceIDs;
        }

        /// <summary>
        /// Shows the conversion intro dialog and returns true only when it closes with OK; cancel
        /// or an exception returns false.
        /// </summary>
        public bool ConvertTorreZaToKnowledgeCoachIntro(string binderID, string binderName, string binderPath, string titleID, string licenceXML)
        {
            try
            {
                // The binder counts as existing when it already has at least one title.
                bool binderExists = PersistentBDS.DataStorage.GetBinderTitles(new BinderInfo(binderID, binderName, binderPath, titleID)).Count > 0;
                ConvertKTToKCIntro kcConvertIntro = new ConvertKTToKCIntro(titleID, binderExists);
                kcConvertIntro.ShowDialog();
                if (kcConvertIntro.DialogResult == DialogResult.OK)
                {
                    if (!binderExists)
                    {
                        // The industry chosen in the dialog is passed as the title for a new
                        // binder; an existing binder is not reopened.
                        CreateOrOpenBinder(binderID, binderName, binderPath, kcConvertIntro.IndustryID, licenceXML);                           
                    }

                    return true;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return false;
        }

        /// <summary>
        /// Passes an empty binding key, so a StandAlone workpaper gets a new GUID key, and other
        /// types fall back to host-supplied binding data.
        /// </summary>
        public string CreateNewWorkpaper(string binderID, string binderName, string binderPath, string titleID, string wpRefTag, string licenceXML)
        {
            return CreateNewWorkpaper(binderID, binderName, binderPath, titleID, wpRefTag, string.Empty, licenceXML);
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Background routine run by the create dialog. It opens the binder, creates each selected
        /// workpaper with progress reports, shows one combined message for failures, and removes
        /// the failed items from wplist in place.
        /// </summary>
        internal void ProcessCreateSelectedWorkpapers(BaseWorkpaperDefinitionList wplist, BinderInfo binderInfo, object sender, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BackgroundWorker _backgroundWorker = sender as BackgroundWorker;
                    WorkpaperManager.WorkpaperManager workpaperManager = new WorkpaperManager.WorkpaperManager();
                    // One step for the binder plus one per workpaper. With three workpapers the
                    // total is 4: the binder step reports 25, and the workpapers report 50, 75 and
                    // 100.
                    int iTotalSteps = wplist.Count + 1;
                    int iCurrentStep = -1;
                    string strProgress = string.Empty;
                    // The first report sends -1 as the percentage and the step total as user
                    // state, then moves the counter to 0.
                    _backgroundWorker.ReportProgress(iCurrentStep++, iTotalSteps);
                    _backgroundWorker.ReportProgress((++iCurrentStep * 100) / iTotalSteps, "Creating Knowledge Coach binder...");
                    CreateOrOpenBinder(binderInfo.ID, binderInfo.Name, binderInfo.Path, binderInfo.TitleId, licenceXML);
                    List<BaseWorkpaperDefinition> removedList = new List<BaseWorkpaperDefinition>();

                    //New workpapers
                    foreach (BaseWorkpaperDefinition wpDefinition in wplist)
                    {
                        _backgroundWorker.ReportProgress((++iCurrentStep * 100) / iTotalSteps, wpDefinition.WorkpaperName);
                        // False suppresses the per-item message box, so failures can be gathered
                        // into the single message below.
                        if (this.CreateWorkpaperInstance(binderInfo, workpaperManager, wpDefinition, false) == false)
                        {
                            removedList.Add(wpDefinition);
                        }
                    }
                    if (removedList.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("The following workpapers could not be downloaded. Confirm your internet connection and retry inserting the workpaper or contact MELRILIX Support if the problem persists." + Environment.NewLine + Environment.NewLine);
                        foreach (var wpDef in removedList)
                        {
                            sb.Append(wpDef.WorkpaperName + Environment.NewLine);
                        }
                        MessageBox.Show(sb.ToString(), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //Remove items which have failed during creation
                    wplist.RemoveAll((pred) => { return (removedList.Contains(pred)); });
                    _backgroundWorker.ReportProgress((++iCurrentStep * 100 )/ iTotalSteps, "Completed");
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    // Unlike most methods here, errors are rethrown after logging, so the
                    // background worker sees the failure.
                    throw exp;
                }
            }
        }

        /// <summary>
        /// Creates one workpaper instance in the binder and returns true on success. Callers rely
        /// on false for any failure: null arguments, a missing skeleton, or an exception.
        /// </summary>
        private bool CreateWorkpaperInstance(IBinderInfo binderInfo, WorkpaperManager.WorkpaperManager wpManager, BaseWorkpaperDefinition wpDefinition, bool showErrorMessageForNoSkeleton)
        {
            using (FunctionTimer timer = new FunctionTimer(wpDefinition.ReferenceTag))
            {
                try
                {
                    if (binderInfo == null || wpDefinition == null || wpManager == null)
                        return false;

                    XmlDocument _wpDataStoreXDoc = new XmlDocument();
                    BinderWorkpaperDataStore workpaperDataStore = null;
                    IDataBindingInfo dataBindingInfo = null;
                    string titleId = string.Empty;
                    
                    _wpDataStoreXDoc = new XmlDocument();
                    // The serialized definition is wrapped in a wpdefnlist root element, and that
                    // XML is what the data store is created from.
                    XmlElement defnRoot = _wpDataStoreXDoc.CreateElement("wpdefnlist");
                    defnRoot.InnerXml = wpDefinition.Serialize(_wpDataStoreXDoc).OuterXml;
                    _wpDataStoreXDoc.AppendChild(defnRoot);

                    ClientServices.CreateWorkPaperDataStore(binderInfo.ID, _wpDataStoreXDoc.OuterXml);
                    // The new store is read back by instance id, and its binding info and title id
                    // are kept for later.
                    workpaperDataStore = ClientServices.GetWorkPaperData(binderInfo.ID, wpDefinition.InstanceID.ToString(), false);
                    dataBindingInfo = workpaperDataStore.DataBindingInfo;
                    titleId = workpaperDataStore.TitleID;

                    WorkpaperDefination workpaperDefinition = workpaperDataStore;
                    // Fills the skeleton and definition details from the content library for this
                    // reference tag and title.
                    ContentLibrary.ContentLibrary.GetWorkpaperDefination(wpDefinition.ReferenceTag, wpDefinition.TitleID, ref workpaperDefinition, true, true);

                    // A missing skeleton counts as a failed download; the message is shown only
                    // when the caller asks for it.
                    if (workpaperDefinition.WorkpaperSkeletonStream == null)
                    {
                        if (showErrorMessageForNoSkeleton)
                        {
                            MessageBox.Show((wpDefinition.WorkpaperName != string.Empty ? wpDefinition.WorkpaperName : wpDefinition.ReferenceTag) + " could not be downloaded. Confirm your internet connection and retry inserting the workpaper or contact MELRILIX Support if the problem persists."
                                            ,
                                        ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return false;
                    }

                    // The values captured before the content-library call are put back on the
                    // store, so it keeps its own binding info and title id.
                    workpaperDataStore.DataBindingInfo = dataBindingInfo;
                    workpaperDataStore.TitleID = titleId;
                    // Template details are filled in before the instance is created; the changes
                    // are then saved, and the summary is refreshed in its insert mode.
                    ElementTemplateList templateDetails = ClientServices.GetWorkPaperTableTemplate(binderInfo.ID, wpDefinition.InstanceID.ToString());
                    FillTemplateInfo(workpaperDataStore, templateDetails);
                    wpManager.CreateWorkpaperInstance(workpaperDataStore, binderInfo);
                    ClientServices.SaveWorkpaperChanges(binderInfo.ID, wpDefinition.InstanceID.ToString());
                    RefreshDiagnosticSummary(binderInfo.ID, DiagnosticUI.DiagSummaryRefreshAction.RefreshWaitInsertWp);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads a custom document property. The file's attributes are switched to normal for the
        /// read and restored in finally, even if the read fails; errors are logged and rethrown.
        /// </summary>
        public object GetCustomDataProperty(string file, string propertyName, CDPTypes types)
        {
            try
            {
                object value = null;
                WorkpaperAttributes wpAttributes = null;
                wpAttributes = new WorkpaperAttributes(file);
                wpAttributes.ReadFileAttributes();

                try
                {
                    wpAttributes.ChangeFileAttributeToNormal();
                    value = OpenXmlAPI.OpenXMLLibrary.GetCustomProperty(file, propertyName, types);
                }
                finally
                {
                    wpAttributes.SetFileAttributes();
                }

                return value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        
        /// <summary>
        /// Gets the custom property value. This method is used for custom properties which are being added after the KC product is released.
        /// Since the new properties will not exist in the master copy they throw error if 'GetCustomProperty' method is used. 
        /// The problem can be solved by, deleting the master copies, reinserting them, reindexing their properties, publishing them back to MELRILIX server. 
        /// However this process has to be done for existing versions of release. So this method comes into play where GetCustomProperty is called inside this method but eats the error.
        /// </summary>
        public object GetCustomDataPropertyNoThrow(string file, string propertyName, CDPTypes types)
        {
            try
            {
                object value = null;
                WorkpaperAttributes wpAttributes = null;
                wpAttributes = new WorkpaperAttributes(file);
                wpAttributes.ReadFileAttributes();

                try
                {
                    wpAttributes.ChangeFileAttributeToNormal();
                    value = OpenXmlAPI.OpenXMLLibrary.GetCustomProperty(file, propertyName, types);
                }
                finally
                {
                    wpAttributes.SetFileAttributes();
                }

                return value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Writes a custom property using the same attribute switch and restore as the readers.
        /// Errors are logged and rethrown, so the caller knows the write failed.
        /// </summary>
        public void SetCustomDataProperty(string file, string propertyName, object propertyValue, CDPTypes types)
        {
            try
            {
                WorkpaperAttributes wpAttributes = null;
                wpAttributes = new WorkpaperAttributes(file);
                wpAttributes.ReadFileAttributes();
                try
                {
                    wpAttributes.ChangeFileAttributeToNormal();
                    OpenXmlAPI.OpenXMLLibrary.SetCustomProperty(file, propertyName, propertyValue, types);
                }
                finally
                {
                    wpAttributes.SetFileAttributes();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        #endregion
    }
}
