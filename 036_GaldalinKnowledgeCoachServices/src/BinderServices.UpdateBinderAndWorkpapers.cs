/*
 * These BinderServices members serve requests that open, update and describe workpapers inside a
 * binder, and they pass most of the work on to ClientServices, DataStorage, WorkpaperManager and
 * ContentLibrary. OpenWorkpaper reads and writes the workpaper's custom document properties around
 * opening the binder, then opens the workpaper and saves its element state. UpdateBinder and
 * UpdateWorkpaper find workpapers whose content title has a newer rollforward version and mark
 * their rollforward settings and state NotCreatedInExtendedView. If anything was marked, they
 * collect the latest title version data, close the binder and reopen it with that data, and then
 * show which titles were already current. The remaining methods read sign-off status, rollforward
 * settings and the KC workpaper ID, or push binder and engagement XML into the client services and
 * their caches. Most public methods log exceptions to the trace instead of throwing, so callers
 * get no failure signal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;  //WCF
using System.Xml.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.WorkpaperManager;
using Galdalin.KnowledgeCoach.DataObjects;

using Galdalin.CommonLibrary;
using Windows = System.Windows;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Services
{
    public partial class BinderServices : Galdalin.CommonLibrary.IKCService
    {
        /// <summary>
        /// Opens one workpaper after preparing both its file and its data store. It returns early,
        /// logging an exception object without throwing it, when the binder ID, the instance ID or
        /// the title ID property read from the file is empty.
        /// </summary>
        public void OpenWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML, bool doOpenPhysicalWorkpaper)
        {
            // The FunctionTimer is disposed when this block ends, whether the method returns
            // early, runs to the end or passes through the catch.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteLine("KC Binder ID : " + binderID);
                    GaldalinTrace.WriteLine("KC Binder Path : " + binderPath);
                    GaldalinTrace.WriteLine("Workpaper Instance ID : " + workPaperInstanceID);
                    GaldalinTrace.WriteLine("Do open physical file from KC : " + doOpenPhysicalWorkpaper);

                    // The exception is only written to the trace and never thrown, so a caller
                    // that sends an empty binder ID gets a silent no-op.
                    if (string.IsNullOrEmpty(binderID))
                    {
                        GaldalinTrace.WriteException(new Exception("KC Binder ID sent from WM module is Empty."));
                        return;
                    }

                    if (string.IsNullOrEmpty(workPaperInstanceID))
                    {
                        GaldalinTrace.WriteException(new Exception("Workpaper Instance ID sent from WM module is Empty."));
                        return;
                    }
                    
                    // This call comes first, so reading the sign-off status and writing the binder
                    // ID property below happen only after it returns.
                    ClientServices.CheckAndWaitForOpenBinder(binderID);

                    WorkpaperManager.WorkpaperManager wpManager = new WorkpaperManager.WorkpaperManager();
                    BinderInfo BinderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);

                    // The sign-off flag is read from the file's HasBeenSignedOff property before
                    // the binder is opened and synced. The same value then goes to
                    // SyncDataStoreAndPhysicalWorkpaper and SetWorkpaperSignOff. It is false when
                    // the property is missing or cannot be read.
                    bool isWorkpaperSignedOff = this.GetSignOffStatus(binderID, binderName, binderPath, workPaperInstanceID);
                    // Writes this binder's ID into the workpaper's BinderID custom document
                    // property.
                    wpManager.SetWorkpaperCDP(binderID, binderPath, workPaperInstanceID, CustomDocProperties.CDP_BinderID, binderID);

                    // Element state is recovered before the binder opens. SaveCurrentElementState
                    // at the end stores it again once the workpaper is open.
                    ClientServices.RecoverElementStateFromLastSaved(binderID, workPaperInstanceID);

                    this.OpenBinder(binderID, binderName, binderPath, licenceXML);

                    
                    // The data store is synced with the physical file using the sign-off value
                    // captured above.
                    ClientServices.SyncDataStoreAndPhysicalWorkpaper(binderID, workPaperInstanceID, workPaperCaption, isWorkpaperSignedOff);
                    // This runs before the TitleID property is read, so the title ID used below is
                    // whatever this update leaves in the file.
                    UpdateWorkPaperWithLatestTitleVersion(BinderInfo, workPaperInstanceID);

                    string resourceID = wpManager.GetWorkpaperCDP(binderID, binderPath, workPaperInstanceID, CustomDocProperties.CDP_TitleID) as string;
                    string titleID = string.Empty;
                    if (resourceID != null)
                    {
                        titleID = resourceID;
                    }
                    if (string.IsNullOrEmpty(titleID))
                    {
                        GaldalinTrace.WriteException(new Exception("Title ID CDP read from workpaper is empty : " + workPaperInstanceID));
                        return;
                    }

                    // The flag is passed as text, either "True" or "False".
                    ClientServices.SetWorkpaperSignOff(binderID, workPaperInstanceID, isWorkpaperSignedOff.ToString());

                    // doOpenPhysicalWorkpaper is passed through unchanged to
                    // WorkpaperManager.OpenWorkpaper.
                    wpManager.OpenWorkpaper(BinderInfo, titleID, workPaperInstanceID, workPaperCaption, doOpenPhysicalWorkpaper);
                    ClientServices.SaveCurrentElementState(binderID, workPaperInstanceID);
                }
                catch (Exception ex)
                {
                    // Any failure in the sequence above stops the remaining steps, so a workpaper
                    // can be left partly prepared, for example with the CDP written but not
                    // opened.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// This method will update the binder in chronological order of workpapers..
        /// </summary>
        public void UpdateBinder(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // When the duplicate-workpaper check returns false, the update stops before
                    // the user is prompted or anything changes.
                    if (!CheckAndResolveDuplicateWorkpapers(binderID, false))
                        return;

                    // Cancel on the close-all prompt ends the method before any workpaper is
                    // touched.
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_CloseAll")
                        , ResourceHelper.GetMessageCaption()
                        , System.Windows.Forms.MessageBoxButtons.OKCancel
                        , System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                        return;

                    ClientServices.CheckAndWaitForOpenBinder(binderID);
                    IBinderInfo BinderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);
                    // One retention value is read up front and applied to every workpaper this run
                    // updates.
                    int defaultDataRetention = DataRetentionSettings.GetUpdateWorkpaperDefaultRFSettings();
                    string sLatestTitleID = string.Empty;
                    bool isChangesToSave = false;
                    bool isCurrentEditor = false;

                    List<string> nonUpdatedTitles = new List<string>(); // List of titles that already have latest version
                    // Three-state answer to the Excel prompt: 0 means not asked yet, 1 means Yes,
                    // 2 means No. The prompt therefore appears at most once per run.
                    int excelWpMessageConfirmationOption = 0;
                    // A null or empty collection ends the method with only a trace line, and no
                    // content update message is shown.
                    var workpaperCollection = DataStorage.GetWorkpapersForBinder(BinderInfo);
                    if (workpaperCollection == null || workpaperCollection.Count == 0)
                    {
                        GaldalinTrace.WriteLine("**** No workpapers found in the binder.");
                        return;
                    }
                    // Holds trimmed, uppercased title IDs of core or interdependent workpapers
                    // that have a newer title. Their workpapers are marked together in the second
                    // pass below.
                    List<string> checkedOutTitle = new List<string>(); // List of titles the user has current workpaper editor rights

                    foreach (var workpaper in workpaperCollection) //sorted workpapers in chronological order.. 
                    {
                        // The definition lookup uses the binder's current TitleID, not the latest
                        // one. The indexer result can be null, so each use of workpaperDef below
                        // checks it first.
                        BaseWorkpaperDefinition workpaperDef = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workpaper.TitleID)[workpaper.ReferenceTag];
                        // Only Excel workpapers that are not interdependent trigger the Excel
                        // prompt. A null definition skips the prompt and goes straight to the
                        // title check.
                        if (workpaperDef != null && workpaperDef.WorkpaperRenderType == WorkpaperRenderType.Excel && !workpaperDef.IsInterdependentWorkpaper)
                        {
                            //Update Binder prompts for Excel workpapers only if user changes default option
                            if (excelWpMessageConfirmationOption == 0)
                            {
                                // No is the default button. Answering No sets the option to 2,
                                // which skips this and every later standalone Excel workpaper in
                                // the run.
                                var result = MessageBox.Show(ResourceHelper.GetString("Msg_UpdateBinderForExcel")
                                , ResourceHelper.GetString("Msg_UpdateAllWorkpaper")
                                , System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                                excelWpMessageConfirmationOption = result == System.Windows.Forms.DialogResult.Yes ? 1 : 2;                                    
                            }

                            if (excelWpMessageConfirmationOption == 2)
                                continue;
                        }

                        // The latest rollforward title is looked up from the workpaper's current
                        // title and reference tag. An empty result, or one equal to the current
                        // title, means this workpaper is already up to date.
                        sLatestTitleID = ContentLibrary.ContentLibrary.GetLatestTitleIDForRF(workpaper.TitleID, workpaper.ReferenceTag);
                        if (string.IsNullOrEmpty(sLatestTitleID) || sLatestTitleID.IsStringEqual(workpaper.TitleID))
                        {
                            GaldalinTrace.WriteLine("**** No latest title id found " + sLatestTitleID);

                            // Keys are trimmed and uppercased, so " ab1" and "AB1" count as one
                            // title and are listed once.
                            if (!nonUpdatedTitles.Contains(workpaper.TitleID.Trim().ToUpper()))
                                nonUpdatedTitles.Add(workpaper.TitleID.Trim().ToUpper());
                        }
                        else
                        {
                            //For Interdependent workpapers, we have to look into the entire list of workpapers for the latest 
                            //title version.
                            if (workpaperDef != null && (workpaperDef.IsCoreWorkpaper || workpaperDef.IsInterdependentWorkpaper))
                            {
                                // Core or interdependent workpapers are not updated one by one
                                // here; only their title is recorded. The second pass then marks
                                // every core or interdependent workpaper of that title, including
                                // ones that were already current.
                                if (!checkedOutTitle.Contains(workpaper.TitleID.Trim().ToUpper()))
                                    checkedOutTitle.Add(workpaper.TitleID.Trim().ToUpper());
                            }
                            else
                            {
                                // The editor-right flag is passed to both DataStorage calls. In
                                // this method the calls run whether the flag is true or false.
                                isCurrentEditor = IsUserHasCurrentEditorRight(binderID, workpaper.InstanceID.ToString());

                                //Update Rollforward settings...
                                DataStorage.UpdateRollforwardSettings(BinderInfo, workpaper.InstanceID,
                                    defaultDataRetention, isCurrentEditor);

                                DataStorage.UpdateWorkpaperState(BinderInfo, workpaper.InstanceID
                                    , WorkpaperState.NotCreatedInExtendedView, isCurrentEditor);                                    
                            }

                            // Set for any workpaper with a newer title, deferred ones included.
                            // This is what triggers the binder reopen below.
                            isChangesToSave = true;
                        }
                    }

                    // When nothing needs updating, the binder is not reopened, but the content
                    // update message is still shown.
                    if (isChangesToSave)
                    {
                        //Update the Interdependent binder'workpapers with their latest version with only those titles that have latest versions..
                        if (checkedOutTitle.Count > 0)
                        {
                            foreach (var workpaper in workpaperCollection)
                            {
                                // The second pass walks the whole collection again, in the same
                                // order, and picks up every workpaper whose title was recorded in
                                // the first pass.
                                if (checkedOutTitle.Contains(workpaper.TitleID.Trim().ToUpper()))
                                {
                                    BaseWorkpaperDefinition workpaperDef = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(workpaper.TitleID)[workpaper.ReferenceTag];
                                    if (workpaperDef != null && (workpaperDef.IsCoreWorkpaper || workpaperDef.IsInterdependentWorkpaper))
                                    {
                                        isCurrentEditor = IsUserHasCurrentEditorRight(binderID, workpaper.InstanceID.ToString());
                                        DataStorage.UpdateRollforwardSettings(BinderInfo, workpaper.InstanceID, defaultDataRetention, isCurrentEditor);
                                        DataStorage.UpdateWorkpaperState(BinderInfo, workpaper.InstanceID
                                            , WorkpaperState.NotCreatedInExtendedView, isCurrentEditor);                                        
                                        
                                        // A title can land in both lists. For example, if title T1
                                        // has workpaper A already current and workpaper B with a
                                        // newer version, the first pass adds T1 to
                                        // nonUpdatedTitles (from A) and to checkedOutTitle (from
                                        // B). This line removes T1 again, so it is no longer
                                        // reported as already current.
                                        if (nonUpdatedTitles.Contains(workpaper.TitleID.Trim().ToUpper()))
                                            nonUpdatedTitles.Remove(workpaper.TitleID.Trim().ToUpper());
                                    }
                                }
                            }
                        }

                        // The wait is repeated before the latest title version data is read for
                        // the reopen.
                        ClientServices.CheckAndWaitForOpenBinder(binderID);

                        // Passes null for the title list, whereas UpdateWorkpaper passes the
                        // titles it changed.
                        Dictionary<string, string> bindersLatestTitleVersionData = GetBinderLatestTitleVersion(binderID, null, licenceXML);

                        // The version data is collected before CloseBinder and handed to the
                        // reopening OpenBinder overload, so it is read while the binder is still
                        // open.
                        CloseBinder(binderID, false);
                        this.OpenBinder(binderID, binderName, binderPath, licenceXML, false, bindersLatestTitleVersionData);
                    }

                    // UpdateBinder never collects instances without editor rights, so it passes an
                    // empty list for them.
                    ShowContentUpdateMessage(binderID, nonUpdatedTitles, new List<string>());
                }
                catch (Exception ex)
                {
                    // An exception during marking stops the run, and the binder is then neither
                    // reopened nor is the message shown.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// To update single or set of workpapers in the binder..Set of workpapers are seperated by literal ","
        /// eg: <workPaperInstanceID>,<workPaperInstanceID>
        /// </summary>
        public void UpdateWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceIDs, string licenceXML)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {                    
                    //Binder content update restricted if sync issue resolution is in progress..
                    if (!CheckAndResolveDuplicateWorkpapers(binderID, false))
                        return;

                    if (MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_CloseAll")
                        , ResourceHelper.GetMessageCaption()
                        , System.Windows.Forms.MessageBoxButtons.OKCancel
                        , System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                        return;

                    // The wait happens after the user confirms the close-all prompt and before the
                    // binder's workpapers are read.
                    ClientServices.CheckAndWaitForOpenBinder(binderID);
                    BinderInfo BinderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);

                    // The IDs are split on commas only. Each piece is then parsed as a Guid, and
                    // one that cannot be parsed throws. That exception is caught below and ends
                    // the whole run, skipping the reopen and the message.
                    string[] arrWorkpaperIDs = workPaperInstanceIDs.Split(',');
                    bool isChangesToSave = false;
                    int defaultDataRetention = DataRetentionSettings.GetUpdateWorkpaperDefaultRFSettings();
                    int normalWorkpaperDefaultDataRetention = DataRetentionSettings.GetNormalWorkpaperDefaultRFSettings();

                    // Holds trimmed, uppercased instance IDs already handled, including
                    // interdependent siblings marked as a group. Later IDs in the request that
                    // match are skipped.
                    List<string> updatedInstanceIDs = new List<string>(); // List of instance IDs that is updated to latest content
                    // Three-state answer to the interdependent prompt: 0 means not asked yet, 1
                    // means OK, 2 means Cancel. Cancel skips every core or interdependent
                    // workpaper for the rest of the run.
                    int intUpdateInterdependentWPs = 0;

                    // Caches content library definition lists by uppercased title ID, so each
                    // title's list is fetched at most once per run.
                    Dictionary<string, BaseWorkpaperDefinitionList> dicContentWPContainer = new Dictionary<string, BaseWorkpaperDefinitionList>();
                    bool isCurrentEditor = false;

                    List<string> nonUpdatedTitles = new List<string>(); // List of titles that already have latest version
                    List<string> checkedOutTitle = new List<string>(); // List of titles the user has current workpaper editor rights
                    // Despite the name, this list receives instance IDs, not title IDs.
                    // ShowContentUpdateMessage receives it as its third argument.
                    List<string> nonCheckedOutTitle = new List<string>(); // List of titles the user doesn't have current workpaper editor rights

                    
                    // Same three-state scheme as in UpdateBinder: 0 not asked, 1 Yes, 2 No.
                    int excelWpMessageConfirmationOption = 0;
                    // Titles passed to GetBinderLatestTitleVersion. A title is added at the end of
                    // each loop pass that runs to the end after some change has been made.
                    List<string> lstTitles = new List<string>();

                    var binderWorkpapers = DataStorage.GetWorkpapersForBinder(BinderInfo);
                    if (binderWorkpapers == null || binderWorkpapers.Count == 0)
                    {
                        GaldalinTrace.WriteLine("**** No workpapers found in the binder.");
                        return;
                    }

                    // Each ID is handled in request order. An ID may be skipped here because an
                    // earlier ID's interdependent group already covered it.
                    foreach (string strInstanceID in arrWorkpaperIDs)
                    {
                        Guid instanceID = new Guid(strInstanceID);
                        
                        // Guid.ToString gives lowercase text and the stored IDs are uppercased, so
                        // this check does not depend on the letter case of the request.
                        if (updatedInstanceIDs.Contains(strInstanceID.Trim().ToUpper()))
                        {
                            GaldalinTrace.WriteLine("**** Workpaper already updated : " + strInstanceID);
                            continue;
                        }

                        // Looks the instance up among the binder's own workpapers. An ID that is
                        // not in the binder is logged and skipped.
                        BaseWorkpaperDefinition wpDef = binderWorkpapers.SearchBasedOnInstanceId(instanceID);
                        if (wpDef == null)
                        {
                            GaldalinTrace.WriteLine("**** Workpaper " + strInstanceID + " not found in the binder.");
                            continue;
                        }

                        BaseWorkpaperDefinitionList contentWPContainer = null;
                        
                        //Get the updating workpapers content library base 
                        if (!dicContentWPContainer.TryGetValue(wpDef.TitleID.Trim().ToUpper(), out contentWPContainer)) //Find title in dictionary
                        {
                            // When the library has no definitions for the title, the ID is skipped
                            // without caching. A later ID with the same title will query the
                            // library again.
                            contentWPContainer = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(wpDef.TitleID); //Take titles from Content Library and add to dictionary container.
                            
                            if (contentWPContainer == null)
                            {
                                GaldalinTrace.WriteLine("**** No workpaper definations found for title " + wpDef.TitleID);
                                continue;
                            }

                            dicContentWPContainer.Add(wpDef.TitleID.Trim().ToUpper(), contentWPContainer);
                        }

                        //Get the updating workpaper definition from the content library by search based on reference tag
                        BaseWorkpaperDefinition cntWPDef = contentWPContainer[wpDef.ReferenceTag];
                        // A reference tag missing from the library list skips the workpaper before
                        // any prompt is shown.
                        if (cntWPDef == null)
                        {
                            GaldalinTrace.WriteLine("**** Content library doesn't contain workpaper with reference tag " + wpDef.ReferenceTag);
                            continue;
                        }

                        //User confirmation related handling..
                        if (cntWPDef.IsCoreWorkpaper || cntWPDef.IsInterdependentWorkpaper)
                        {
                            // The interdependent prompt is shown only when the first core or
                            // interdependent workpaper reaches this point.
                            if (intUpdateInterdependentWPs == 0)
                            {
                                if (MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_Interdependent")
                                , ResourceHelper.GetMessageCaption()
                                , System.Windows.Forms.MessageBoxButtons.OKCancel
                                , System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    intUpdateInterdependentWPs = 2;
                                }
                                else
                                    intUpdateInterdependentWPs = 1;
                            }

                            if (intUpdateInterdependentWPs == 2)
                                continue;
                        }

                        // A core workpaper that renders as Excel and is not interdependent passes
                        // both this prompt and the interdependent one above.
                        if (contentWPContainer != null && cntWPDef.WorkpaperRenderType == WorkpaperRenderType.Excel && !cntWPDef.IsInterdependentWorkpaper)
                        {
                            if (excelWpMessageConfirmationOption == 0)
                            {
                                var result = MessageBox.Show(ResourceHelper.GetString("Msg_UpdateBinderForExcel")
                                    , ResourceHelper.GetString("Msg_UpdateSelectedWorkpaper")
                                    , System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                                excelWpMessageConfirmationOption = result == System.Windows.Forms.DialogResult.Yes ? 1 : 2;
                            }

                            if (excelWpMessageConfirmationOption == 2)
                                continue;
                        }

                        //Get dictionary of workpaper instance id's as unique key and current editor rights flag as value.
                        Dictionary<Guid, bool> dicRelatedWPKeys;
                        bool isInterdependentWPHaveCurrentEditorRights;

                        //For the interdependent workpapers - update all the sections which the user has open for current editing...
                        if (cntWPDef.IsCoreWorkpaper || cntWPDef.IsInterdependentWorkpaper)
                        {
                            // Maps each related instance ID to the user's editor right on it. It
                            // is filled only when at least one related workpaper has a newer
                            // title.
                            dicRelatedWPKeys = new Dictionary<Guid, bool>();
                            // Starts true. If the dictionary stays empty, the update loop below
                            // runs zero times and nothing is marked for this workpaper.
                            isInterdependentWPHaveCurrentEditorRights = true;

                            //Search for same titles and get all related interdependent workpapers title and instance id's
                            //Along with the current editor rights as value
                            if (IsAnyRelatedWorkpaperHasLatestTitle(binderWorkpapers, wpDef.TitleID, nonUpdatedTitles))
                            {
                                //Update all the workpapers...
                                foreach (var binderWP in binderWorkpapers)
                                {
                                    // Scans the whole binder for workpapers with the same title,
                                    // so a single requested ID pulls in its entire interdependent
                                    // group.
                                    if (binderWP.TitleID.IsStringEqual(wpDef.TitleID))
                                    {
                                        // The cached container belongs to wpDef.TitleID, and
                                        // binderWP has the same title, so the same definition list
                                        // serves every sibling. This overwrites cntWPDef for the
                                        // rest of the pass.
                                        cntWPDef = contentWPContainer[binderWP.ReferenceTag];
                                        if (cntWPDef != null && (cntWPDef.IsCoreWorkpaper || cntWPDef.IsInterdependentWorkpaper))
                                        {
                                            // One sibling without editor rights is enough to clear
                                            // the group flag, and then no member of the group is
                                            // updated.
                                            isCurrentEditor = IsUserHasCurrentEditorRight(BinderInfo.ID, binderWP.InstanceID.ToString());
                                            if (!isCurrentEditor)
                                                isInterdependentWPHaveCurrentEditorRights = false;

                                            dicRelatedWPKeys.Add(binderWP.InstanceID, isCurrentEditor);
                                            updatedInstanceIDs.Add(binderWP.InstanceID.ToString().Trim().ToUpper());
                                        }
                                    }
                                }
                            }

                            //if user has one of the current editor rights for all the workpapers then update all as well as the content library..
                            if (isInterdependentWPHaveCurrentEditorRights)
                            {
                                // In this branch every flag collected in the scan was true, so
                                // isCurrentEditor, which still holds the value from the last
                                // sibling scanned, is true for each call.
                                foreach (KeyValuePair<Guid, bool> keyValue in dicRelatedWPKeys)
                                {
                                    DataStorage.UpdateRollforwardSettings(BinderInfo, keyValue.Key, defaultDataRetention, isCurrentEditor);
                                    DataStorage.UpdateWorkpaperState(BinderInfo, keyValue.Key, WorkpaperState.NotCreatedInExtendedView, isCurrentEditor);
                                    
                                    isChangesToSave = true;
                                }
                            }
                            else
                            {
                                //Will come here if any of the interdependent workpaper sections doesn't have current editor rights.
                                foreach (var dicItem in dicRelatedWPKeys)
                                {
                                    // Only siblings without editor rights are reported, but the
                                    // group is left unchanged, including members where the user
                                    // has rights.
                                    if (!dicItem.Value)
                                    {
                                        nonCheckedOutTitle.Add(dicItem.Key.ToString().Trim().ToUpper());                                    
                                    }
                                }
                            }
                        }

                        //For non-interdependent workpapers we can simply update if the workpaper has latest version..
                        else
                        {
                            // Standalone workpapers are compared to the latest rollforward title
                            // one at a time.
                            string titleId = ContentLibrary.ContentLibrary.GetLatestTitleIDForRF(wpDef.TitleID, wpDef.ReferenceTag);
                            if (string.IsNullOrEmpty(titleId) || titleId.IsStringEqual(wpDef.TitleID))
                            {
                                GaldalinTrace.WriteLine("**** No latest title id found " + titleId);
                                // The current TitleID is recorded. When titleId is non-empty, it
                                // equals the current TitleID anyway.
                                if (!nonUpdatedTitles.Contains(wpDef.TitleID.Trim().ToUpper()))
                                    nonUpdatedTitles.Add(wpDef.TitleID.Trim().ToUpper());
                                // The continue skips adding to lstTitles for a workpaper that is
                                // already current.
                                continue;
                            } 
                            else 
                            {
                                // The instance is marked as handled before the rights check, so it
                                // is not retried later in the request either way.
                                isCurrentEditor = IsUserHasCurrentEditorRight(BinderInfo.ID, wpDef.InstanceID.ToString());
                                updatedInstanceIDs.Add(wpDef.InstanceID.ToString().Trim().ToUpper());

                                // Unlike UpdateBinder, a standalone workpaper is changed only when
                                // the user holds the current editor right. Otherwise its ID is
                                // reported.
                                if (isCurrentEditor)
                                {
                                    DataStorage.UpdateRollforwardSettings(BinderInfo, wpDef.InstanceID, defaultDataRetention, isCurrentEditor);
                                    DataStorage.UpdateWorkpaperState(BinderInfo, wpDef.InstanceID, WorkpaperState.NotCreatedInExtendedView, isCurrentEditor);
                                    isChangesToSave = true;
                                }
                                else
                                {
                                    nonCheckedOutTitle.Add(wpDef.InstanceID.ToString().Trim().ToUpper());                                    
                                }
                            }
                        }

                        if (isChangesToSave)
                        {
                            lstTitles.Add(wpDef.TitleID);
                        }
                    }

                    // The binder is reopened only when at least one workpaper was marked.
                    // Otherwise it stays open and unchanged.
                    if (isChangesToSave)
                    {
                        ClientServices.CheckAndWaitForOpenBinder(binderID);
                        Dictionary<string, string> bindersLatestTitleVersionData = GetBinderLatestTitleVersion(binderID, lstTitles, licenceXML);

                        CloseBinder(binderID, false);
                        this.OpenBinder(binderID, binderName, binderPath, licenceXML, false, bindersLatestTitleVersionData);
                    }

                    // Reports both titles already current and instance IDs without editor rights,
                    // even when nothing changed.
                    ShowContentUpdateMessage(binderID, nonUpdatedTitles, nonCheckedOutTitle);

                    // The diagnostic summary is refreshed with the CloseSummary action after every
                    // update that gets this far, whether or not anything changed.
                    RefreshDiagnosticSummary(binderID, Galdalin.KnowledgeCoach.Services.DiagnosticUI.DiagSummaryRefreshAction.CloseSummary);
                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// <summary>
        /// Returns true as soon as one core or interdependent workpaper of the given title has a
        /// rollforward title different from its own. Before that point, each such workpaper found
        /// to be current adds its title to nonUpdatedTitles. Any exception is logged and reported
        /// as false.
        /// </summary>
        private bool IsAnyRelatedWorkpaperHasLatestTitle(BaseWorkpaperDefinitionList binderWorkpapers, string titleID, List<string> nonUpdatedTitles)
        {
            try
            {
                if (binderWorkpapers != null)
                {
                    foreach (var binderWP in binderWorkpapers)
                    {
                        // Only workpapers with the requested title are examined. Others are passed
                        // over without a library lookup.
                        if (binderWP.TitleID.IsStringEqual(titleID))
                        {
                            // This uses the library's single-definition lookup by reference tag
                            // and title, not the indexer on a cached list that the callers use.
                            BaseWorkpaperDefinition cntWPDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(binderWP.ReferenceTag, binderWP.TitleID);
                            if (cntWPDef != null && (cntWPDef.IsCoreWorkpaper || cntWPDef.IsInterdependentWorkpaper))
                            {
                                string latestTitleID = ContentLibrary.ContentLibrary.GetLatestTitleIDForRF(titleID, binderWP.ReferenceTag); ;
                                // The early return stops the scan, so workpapers after the first
                                // stale one add nothing to nonUpdatedTitles. When the IDs are
                                // equal, latestTitleID is the current title, and that is what gets
                                // recorded.
                                if (!latestTitleID.IsStringEqual(binderWP.TitleID))
                                    return true;
                                else if (!nonUpdatedTitles.Contains(latestTitleID.Trim().ToUpper()))
                                    nonUpdatedTitles.Add(latestTitleID.Trim().ToUpper());
                            }
                        }
                    }                        
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached when the list is null, when no matching workpaper is stale, or after an
            // exception. In each case UpdateWorkpaper marks nothing for the group.
            return false;
        }

        /// <summary>
        /// Opens only the data store of a workpaper, and does nothing when data for that instance
        /// already exists.
        /// </summary>
        public void OpenWorkpaperDataStore(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (ClientServices.IsWorkpaperDataExists(binderID, workPaperInstanceID))
                        return;

                    BinderInfo BinderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);
                    // As in OpenWorkpaper, the sign-off status is read before OpenBinder and then
                    // passed to OpenWorkPaperDataStore.
                    bool isWorkpaperSignedOff = this.GetSignOffStatus(binderID, binderName, binderPath, workPaperInstanceID);
                    
                    this.OpenBinder(binderID, binderName, binderPath, licenceXML);
                    ClientServices.OpenWorkPaperDataStore(binderID, workPaperInstanceID, workPaperCaption, string.Empty, isWorkpaperSignedOff);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Reads the HasBeenSignedOff custom document property from the workpaper file found from
        /// the binder ID, path and instance ID. Unlike most methods here, it does not use
        /// FunctionTimer.
        /// </summary>
        public bool GetSignOffStatus(string binderID, string binderName, string binderPath, string workPaperInstanceID)
        {
            try
            {
                string filename = WorkpaperManager.WorkpaperManager.GetFileName(binderID, binderPath, workPaperInstanceID);

                // The value is read as the Bool CDP type and then converted through its text with
                // GetBoolSafely(false). Text that cannot be read as a bool therefore gives false.
                object cdpHasBeenSignedOff = GetCustomDataProperty(filename, CustomDocProperties.CDP_HasBeenSignedOff, CDPTypes.Bool);

                if (cdpHasBeenSignedOff != null)
                    return cdpHasBeenSignedOff.ToString().GetBoolSafely(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached when the property is missing (null) or an exception was logged, so both
            // cases report the workpaper as not signed off.
            return false;
        }

        /// <summary>
        /// Always returns a settings object. When the data store read fails, it is the one built on
        /// the next line, left as its constructor made it.
        /// </summary>
        public DataRetentionSettings GetRollforwardSettings(string binderID, string binderName, string binderPath, string workPaperInstanceID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                DataRetentionSettings rfSettings = new DataRetentionSettings();
                try
                {
                    BinderInfo BinderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);
                    // A null result makes the next line throw, which is caught and logged, and the
                    // default settings are returned.
                    XElement xmlWpData = DataStorage.GetWorkpaperData(BinderInfo, new Guid(workPaperInstanceID));
                    xmlWpData = xmlWpData.Element("Workpaper");
                    // The RollForwardSettings attribute of the Workpaper child holds an integer
                    // that ReadFromBit unpacks into the settings. The fallback given to
                    // GetIntSafely is 0.
                    rfSettings.ReadFromBit(xmlWpData.GetAttribute("RollForwardSettings").GetIntSafely(0));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return rfSettings;
            }
        }

        /// <summary>
        /// Returns the KCWorkpaperGuid attribute of the second-level Workpaper element in the
        /// workpaper data, or an empty string when an outer element is missing or an exception is
        /// logged.
        /// </summary>
        public string GetKCWorkpaperID(string binderID, string binderName, string binderPath, string workpaperID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                string KCWorkpaperID = string.Empty;
                try
                {
                    // BinderInfo is built here with an object initializer rather than the
                    // four-argument constructor the other methods use.
                    BinderInfo BinderInfo = new BinderInfo { ID = binderID, Path = binderPath, Name = binderName };
                    XElement xmlWpData = DataStorage.GetWorkpaperData(BinderInfo, new Guid(workpaperID));

                    if (xmlWpData != null)
                    {
                        XElement xmlWPContent = xmlWpData.Element("Workpaper");
                        if (xmlWPContent != null)
                        {
                            // This reads from Workpaper nested in Workpaper, one level deeper than
                            // GetRollforwardSettings reads its attribute.
                            KCWorkpaperID = xmlWPContent.Element("Workpaper").GetAttribute("KCWorkpaperGuid");
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return KCWorkpaperID;
            }
        }
        /// <summary>
        /// Applies the binder XML to the binder and also stores it under the binder's key.
        /// SetBinderInformationFromCache reads it back from that key.
        /// </summary>
        public void SetBinderInformation(string binderId, string binderInfoXML)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The full binder XML is written to the trace.
                    GaldalinTrace.WriteLine("Binder Information from WM : " + Environment.NewLine + binderInfoXML);
                    ClientServices.SetBinderInformation(binderId, binderInfoXML);
                    ClientServices.SetInfo(CommonFunctions.GetBinderXMLKey(binderId), binderInfoXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Copies engagement XML cached under the key "engagementinformationxml" into the given
        /// binder. A null or empty value is skipped without a trace line.
        /// </summary>
        public void SetEngagementInformationFromCache(string binderID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    string engagementInformationXML = ClientServices.GetEngagementInformation("engagementinformationxml");
                    if (!string.IsNullOrEmpty(engagementInformationXML))
                    {                        
                        ClientServices.SetEngagementInformationIntoBinder(binderID, engagementInformationXML);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Re-applies binder XML stored earlier by SetBinderInformation under the same key.
        /// </summary>
        public void SetBinderInformationFromCache(string binderId)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    string BinderInfoXML = ClientServices.GetInfo(CommonFunctions.GetBinderXMLKey(binderId));

                    // Only the exact empty string is treated as a cache miss and logged. Any other
                    // value goes to SetBinderInformation.
                    if (BinderInfoXML == string.Empty)
                    {
                        GaldalinTrace.WriteLine("Binder Information from Cache returned Empty !!!");
                    }
                    else
                    {
                        ClientServices.SetBinderInformation(binderId, BinderInfoXML);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Has an empty body, so calls to it change nothing. Engagement data is applied through the
        /// XML overload below.
        /// </summary>
        [Obsolete]
        public void SetEngagementInformation(string loggedInUserID, string loggedInUserName, bool bDisplaySignOffData, bool bDisplayNADate, bool bDisplayNAInitial, bool bDisplayDataChangeNotification)
        {
        }

        /// <summary>
        /// Stores the engagement XML and then reads four values back into CommonFunctions static
        /// properties.
        /// </summary>
        public void SetEngagementInformation(string engagementInfoXML)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteLine("Engagement Information from WM : " + Environment.NewLine + engagementInfoXML);
                    // This must come first, because the reads below query the data this call
                    // stores.
                    ClientServices.SetEngagementInformation(engagementInfoXML);
                    CommonFunctions.LoggedInUserID = ClientServices.GetEngagementInformation("loggedinuserid");
                    CommonFunctions.LoggedComputerName = ClientServices.GetEngagementInformation("logoncomputername");
                    // Missing or unreadable flag text gives false for both the shared file room
                    // flag and the CFR flag.
                    CommonFunctions.IsSharedFileRoom = ClientServices.GetEngagementInformation("issharedfileroom").GetBoolSafely(false);
                    CommonFunctions.UseCFR = ClientServices.GetEngagementInformation("usecfr").GetBoolSafely(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// To remove the diagnostics resource from kcbd
        /// </summary>
        public void DeleteDiagnostic(string binderId, string wpInstanceID, string diagnosticsID)
        {
            // Deletes the diagnostic only when the binder exists. Otherwise the request is ignored
            // with no trace entry.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (ClientServices.IsBinderExists(binderId, true))
                    {
                        ClientServices.DeleteDiagnostic(binderId, wpInstanceID, diagnosticsID);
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
