/*
 * Handles the binder and workpaper lifecycle: creating, opening, copying, rolling forward, closing
 * and deleting binders and workpapers, plus helpers that choose which workpaper instance IDs go
 * with a selection. Stored binder data is read and changed through DataStorage, while the running,
 * already-open binder state is reached through ClientServices. Open and create calls check with
 * ClientServices first, so a binder that is already open is not opened twice. Deletions remove
 * stored data first, then sync an open binder, then call the workpaper manager. OpenBinder reads
 * the RequiredSaveForcefullyDueToOldFormat flag after its compatibility check and clears it after
 * each successful pass. Most methods trace exceptions and swallow them, but the create, open and
 * ID-conversion calls rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;

namespace Galdalin.KnowledgeCoach.Services
{
    public partial class BinderServices : IKCService
    {
        /// <summary>
        /// Win32 imports for finding a top-level window by class or title and bringing it to the
        /// front; window handles are marshalled as int in all three declarations, so the types must
        /// stay in step.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr SetForegroundWindow(int hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern bool ShowWindow(int hWnd, int nCmdShow);
        /// <summary>
        /// ShowWindow command value that restores a minimized or maximized window to its normal
        /// size and position.
        /// </summary>
        const int SW_RESTORE = 9;

        private Thread TopWindowThread;

        /// <summary>
        /// Does no work, so calling it any number of times leaves binder state unchanged.
        /// </summary>
        public void InitializeService()
        {
        }

        /// <summary>
        /// Creates the binder through ClientServices only when it is not already open there, and
        /// runs the compatibility check only for a binder created by this call; otherwise it waits
        /// until the open binder is ready. Errors are traced and passed on to the caller.
        /// </summary>
        public void CreateOrOpenBinder(string binderID, string binderName, string binderPath, string titleID, string licenceXML)
        {
            // The timing scope is keyed by the binder path and covers the whole body, so it ends
            // even when the exception below is rethrown.
            using (new FunctionTimer(binderPath))
            {
                try
                {
                    // Runs before the existence check, so both the create branch and the
                    // already-open branch get the path handled.
                    EnsureTrustedLocations(binderPath);
                    //Since Binder is new, needs to create first.
                    if (!ClientServices.IsBinderExists(binderID, true))
                    {
                        // Creation comes before the compatibility check so the check sees the new
                        // binder; no latest titles list is passed here.
                        ClientServices.CreateOrOpenBinder(binderID, binderName, binderPath, titleID, licenceXML);
                        DoCompatibilityCheck(binderID, binderPath, null, false, null);
                    }
                    else
                    {
                        // The binder is already present, so it is not created again; the call
                        // blocks until its open completes, so the caller can use it once this
                        // returns.
                        ClientServices.CheckAndWaitForOpenBinder(binderID);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then rethrown, so callers still see the failure.
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Opens asynchronously with no latest titles list.
        /// </summary>
        public void OpenBinder(string binderID, string binderName, string binderPath, string licenceXML)
        {
            OpenBinder(binderID, binderName, binderPath, licenceXML, true, null);
        }

        /// <summary>
        /// Lets the caller choose synchronous or asynchronous opening, still with no latest titles
        /// list.
        /// </summary>
        public void OpenBinder(string binderID, string binderName, string binderPath, string licenceXML, bool runAsync)
        {
            OpenBinder(binderID, binderName, binderPath, licenceXML, runAsync, null);
        }

        /// <summary>
        /// Full open path. It logs the inputs and handles trusted locations, then does open work
        /// only when ClientServices does not already hold the binder. That work is a compatibility
        /// check, restoring engagement and binder information from cache, an optional licence
        /// rewrite, and the open itself. Pending summary refresh handling runs on both paths.
        /// </summary>
        public void OpenBinder(string binderID, string binderName, string binderPath, string licenceXML, bool runAsync, Dictionary<string, string> latestTitlesList)
        {
            using (new FunctionTimer(binderPath))
            {
                try
                {
                    // Every argument is logged before any work, including the whole licence XML,
                    // so a failed open can be matched to its inputs in the trace.
                    GaldalinTrace.WriteLine("Binder ID : " + binderID);
                    GaldalinTrace.WriteLine("Binder Name : " + binderName);
                    GaldalinTrace.WriteLine("Binder Path : " + binderPath);
                    GaldalinTrace.WriteLine("Licence XML : " + licenceXML);

                    EnsureTrustedLocations(binderPath);

                    // Since Binder is already opened, no need to open it again in volatile WCF service.
                    if (!ClientServices.IsBinderExists(binderID, true))
                    {
                        // Only this overload chain can pass a titles list to the check; both
                        // shorter overloads pass null.
                        DoCompatibilityCheck(binderID, binderPath, null, false, latestTitlesList);

                        // Engagement and binder information are restored from cache between the
                        // compatibility check and the open call, so both are in place before
                        // ClientServices.OpenBinder runs.
                        SetEngagementInformationFromCache(binderID);
                        SetBinderInformationFromCache(binderID);

                        // The flag is read right after the compatibility check; when it is set,
                        // the licence XML handed to the open is replaced by the output of
                        // UpdateLicenseXMLToSaveForceFully.
                        if (RequiredSaveForcefullyDueToOldFormat)
                        {
                            licenceXML = UpdateLicenseXMLToSaveForceFully(licenceXML);
                        }
                        ClientServices.OpenBinder(binderID, binderName, binderPath, licenceXML, runAsync);
                    }

                    // This runs whether or not the binder was opened by this call, so a binder
                    // that was already open still gets its pending refresh.
                    BinderVariables binderVariableObject = GetBinderVariableObject(binderID);
                    if (binderVariableObject != null && binderVariableObject.RefreshDSAfterSync == true)
                    {
                        RefreshDiagnosticSummary(binderID, DiagnosticUI.DiagSummaryRefreshAction.RefreshWorkpaperAfterSync);
                        // Cleared after the refresh so the next OpenBinder on this binder does not
                        // repeat it.
                        binderVariableObject.RefreshDSAfterSync = false;
                    }
                    // Reset on every successful pass, including the already-open path; if an
                    // exception is thrown earlier, the flag keeps its value.
                    RequiredSaveForcefullyDueToOldFormat = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Copies the source binder into the target, then empties the deleted-diagnostics record of
        /// each target workpaper, so the rolled-forward binder starts with none. Failures are
        /// traced only, and the method returns normally.
        /// </summary>
        public void RollForwardBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    CopyBinder(sourceBinderID, sourceBinderName, sourceBinderPath, targetBinderID, targetBinderName, targetBinderPath);

                    // A single XmlDocument is reused for every workpaper; LoadXml replaces its
                    // whole content on each pass.
                    XmlDocument xmlDoc = new XmlDocument();

                    // Only the target binder is read and written after the copy; the source is
                    // touched only inside CopyBinder.
                    BinderInfo targetbinderInfo = new BinderInfo(targetBinderID, targetBinderName, targetBinderPath, string.Empty);
                    BaseWorkpaperDefinitionList wpDefList = DataStorage.GetWorkpapersForBinder(targetbinderInfo);
                    
                    XmlNode deletedDiagnosticNode;
                    string otherInfo;
                    // A null or empty workpaper list leaves the target as CopyBinder produced it.
                    if (wpDefList != null && wpDefList.Count > 0)
                    {
                        foreach (BaseWorkpaperDefinition wpDef in wpDefList)
                        {
                            otherInfo = DataStorage.GetWorkpaperOtherInfo(targetbinderInfo, wpDef.InstanceID);
                            // Workpapers with no other-info text are skipped and keep it as it is.
                            if (!string.IsNullOrEmpty(otherInfo))
                            {
                                xmlDoc.LoadXml(otherInfo);
                                // Looks for the deleteddiagnostics element directly under the root
                                // and clears its children while keeping the element. For example,
                                // <info><deleteddiagnostics><d/></deleteddiagnostics></info>
                                // becomes <info><deleteddiagnostics></deleteddiagnostics></info>.
                                deletedDiagnosticNode = xmlDoc.DocumentElement.SelectSingleNode("deleteddiagnostics");
                                deletedDiagnosticNode.InnerXml = string.Empty;
                                // OuterXml writes the whole edited document back, not just the
                                // cleared node.
                                DataStorage.UpdateWorkpaperOtherInfo(targetbinderInfo, wpDef.InstanceID, xmlDoc.OuterXml, true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Because CopyBinder swallows its own errors, this step still runs after a
                    // failed copy and then works on whatever the target holds.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Builds source and target BinderInfo objects from ID, name and path, has DataStorage copy
        /// the binder, and then records a change notification for each workpaper in the target.
        /// Errors are traced and never reach the caller.
        /// </summary>
        public void CopyBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderInfo sourceBinderInfo = new BinderInfo();
                    BinderInfo targetBinderInfo = new BinderInfo();

                    sourceBinderInfo.ID = sourceBinderID;
                    sourceBinderInfo.Name = sourceBinderName;
                    sourceBinderInfo.Path = sourceBinderPath;

                    targetBinderInfo.ID = targetBinderID;
                    targetBinderInfo.Name = targetBinderName;
                    targetBinderInfo.Path = targetBinderPath;

                    DataStorage.CopyBinder(sourceBinderInfo, targetBinderInfo);

                    BaseWorkpaperDefinitionList wpDefList = DataStorage.GetWorkpapersForBinder(targetBinderInfo);
                    if (wpDefList != null && wpDefList.Count > 0)
                    {
                        foreach (BaseWorkpaperDefinition wpDef in wpDefList)
                        {
                            // Each copied workpaper gets a notification data change with the flag
                            // 'F'; a null or empty list records none.
                            DataStorage.UpdateNotificationDataChange(targetBinderInfo, wpDef.InstanceID, 'F', true);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The error is swallowed, so callers such as RollForwardBinder continue as if
                    // the copy had succeeded.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        /// <summary>
        /// Only opens and closes a timing scope; nothing is saved here.
        /// </summary>
        public void SaveBinder(string binderID)
        {
            using (new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Closes with service release allowed, and adds its own catch around the two-argument
        /// close.
        /// </summary>
        public void CloseBinder(string binderID)
        {
            try
            {
                CloseBinder(binderID, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Behaviour depends on the service-per-binder setting. In KB mode it closes the binder in
        /// ClientServices and, when allowed and no binder is left, releases the service and hosts
        /// it again. In PerBinder mode it also shuts down the service process for that binder. Any
        /// other setting does nothing.
        /// </summary>
        public void CloseBinder(string binderID, bool bReleaseServiceIfNoBinder)
        {
            using (new FunctionTimer())
            {
                try
                {
                    ServicePerBinder servicePerBinderValue = WcfClientHelper.GetServicePerBinderFlag();
                    if (servicePerBinderValue == ServicePerBinder.KB)
                    {
                        //If binder is not exists in volatile, ingore.
                        if (ClientServices.IsBinderExists(binderID, true) == false)
                            return;

                        // An empty ID skips the close and the variable cleanup but still reaches
                        // the release check below.
                        if (string.IsNullOrEmpty(binderID) == false)
                        {
                            ClientServices.CloseBinder(binderID);

                            DeleteBinderVariableObject(binderID);
                        }

                        //Probably client is not kb and releasing the application
                        if (bReleaseServiceIfNoBinder && ClientServices.IsAnyBinderExists() == false)
                        {
                            ReleaseService();
                            Thread.Sleep(500);
                            HostService();
                        }
                    }
                    else if (servicePerBinderValue == ServicePerBinder.PerBinder)
                    {
                        if (string.IsNullOrEmpty(binderID) == false)
                        {
                            // Closes in ClientServices only when GetInfo returns text for the ID;
                            // the process shutdown and variable cleanup below run either way.
                            if (string.IsNullOrEmpty(ClientServices.GetInfo(binderID)) == false)
                            {
                                ClientServices.CloseBinder(binderID);
                            }

                            // The service process is shut down before the binder's variable object
                            // is deleted.
                            WcfServiceHost.ShutDownServiceProcess(binderID);
                            DeleteBinderVariableObject(binderID);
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
        /// Maps a host binder ID to the binder ID used by ClientServices. An empty or null ID
        /// throws ArgumentException, which is traced and rethrown with throw; like any other
        /// failure.
        /// </summary>
        public string ConvertHostBinderIDToKCBinderID(string hostBinderID)
        {
            using (new FunctionTimer(hostBinderID))
            {
                try
                {
                    if (string.IsNullOrEmpty(hostBinderID))
                    {
                        throw (new System.ArgumentException("Invalid host binder ID: '" + hostBinderID + "'"));
                    }

                    return ClientServices.ConvertHostBinderIDToKCBinderID(hostBinderID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Before opening anything, checks for duplicate workpapers and for missing or incompatible
        /// titles. If any are found, it returns diagnostics describing those problems and leaves
        /// the binder unopened; otherwise it opens the binder and returns the diagnostics for one
        /// workpaper.
        /// </summary>
        public string GetWorkPaperDiagnosticsString(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool bfoundDuplicateWorkpapers = IsDuplicateWorkpaperExists1(binderID);

                    List<string> incompatibleTitles;
                    List<string> missingTitles;

                    GetAllUnavailableAndIncompatibleTitlesForBinder(binderID, out missingTitles, out incompatibleTitles);

                    // Any single problem is enough. For example, no duplicates, one missing title
                    // and no incompatible titles still returns the problem diagnostics.
                    if (bfoundDuplicateWorkpapers || incompatibleTitles.Count > 0 || missingTitles.Count > 0)
                    {
                        return GetDuplicateIncompatibleMissingWorkpaperDiagnostics(bfoundDuplicateWorkpapers, incompatibleTitles, missingTitles);
                    }
                    else
                    {
                        // Uses the four-argument overload, so the open runs with runAsync true and
                        // no titles list.
                        OpenBinder(binderID, binderName, binderPath, licenceXML);
                        return ClientServices.GetWorkPaperDiagnosticsString(binderID, workPaperInstanceID);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // Reached after a traced exception, so a failure shows up to the caller as an
                // empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes every workpaper of the binder, both its stored data and its workpaper through
        /// the manager, and then removes the binder's own data. The binder is not closed here, and
        /// errors are traced only.
        /// </summary>
        public void DeleteBinder(string binderId, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    IBinderInfo binderInfo = new BinderInfo(binderId, string.Empty, binderPath, string.Empty);
                    WorkpaperManager.WorkpaperManager workpaperManager = new WorkpaperManager.WorkpaperManager();
                    BaseWorkpaperDefinitionList list = DataStorage.GetWorkpapersForBinder(binderInfo);
                    // For each workpaper, stored data is deleted before the manager's delete, and
                    // all workpapers go before the binder data below.
                    foreach (BaseWorkpaperDefinition wp in list)
                    {
                        DataStorage.DeleteWorkpaperData(binderInfo, wp.InstanceID);
                        workpaperManager.DeleteWorkpaper(binderInfo, wp.InstanceID.ToString());
                    }

                    DataStorage.DeleteBinderData(binderInfo);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes workpapers listed as comma-separated instance IDs. If the binder is open, each
        /// deletion is synced to it. When no titles remain, the binder data is deleted and the
        /// binder closed, and the diagnostic summary is refreshed whenever at least one ID was
        /// processed.
        /// </summary>
        public void DeleteWorkPaper(string binderId, string binderName, string binderPath, string workPaperInstanceIDs, string licenceXML)
        {
            using (new FunctionTimer())
            {
                BinderInfo binderInfo = new BinderInfo(binderId, binderName, binderPath, string.Empty);
                WorkpaperManager.WorkpaperManager workpaperManager = new WorkpaperManager.WorkpaperManager();

                // The split runs before the try block, so a null ID string throws to the caller
                // instead of being traced.
                string[] workpaperIDs = workPaperInstanceIDs.Split(',');

                bool bworkpaperDeleted = false;
                bool bBinderOpend = false;

                try
                {
                    if (workpaperIDs.Length == 0)
                    {
                        return;
                    }

                    // When the binder is open in ClientServices, waits for it to be ready and
                    // remembers that, so each deletion below is also synced there.
                    if (ClientServices.IsBinderExists(binderId, true))
                    {
                        ClientServices.CheckAndWaitForOpenBinder(binderId);
                        bBinderOpend = true;
                    }

                    foreach (string workPaperID in workpaperIDs)
                    {
                        // Empty entries, as in "a,,b" or a trailing comma, are skipped; input made
                        // only of such entries deletes nothing and skips the title check and
                        // refresh.
                        if (string.IsNullOrEmpty(workPaperID))
                            continue;

                        bworkpaperDeleted = true;

                        // A malformed ID makes the Guid constructor throw; the catch below then
                        // ends the loop, so earlier IDs stay deleted and later ones are left
                        // untouched.
                        DataStorage.DeleteWorkpaperData(binderInfo, new Guid(workPaperID));

                        if (bBinderOpend == true)
                        {
                            // Synced after the stored data is removed, so the open binder picks up
                            // the deletion, and before the manager deletes the workpaper.
                            ClientServices.SyncWorkpaperFromPersistentToVolatile(binderId, workPaperID);
                        }

                        workpaperManager.DeleteWorkpaper(binderInfo, workPaperID);
                    }

                    // If completed all workpapers for this title get deleted, delete the Titles too..
                    if (bworkpaperDeleted == true)
                    {
                        // Here if title get deleted, persistent will be removed.
                        // Need to close the Binder.
                        if (DataStorage.GetBinderTitles(binderInfo).Count == 0)
                        {
                            DataStorage.DeleteBinderData(binderInfo);
                            CloseBinder(binderId);
                        }

                        // The refresh runs even when the binder was just closed above.
                        RefreshDiagnosticSummary(binderId, DiagnosticUI.DiagSummaryRefreshAction.RefreshWorkpaperAfterDelete);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                }
            }
        }

        /// <summary>
        /// Same behaviour as DeleteWorkPaper, with the arguments passed unchanged.
        /// </summary>
        public void DeleteWorkPaperFromSelectedWorkpaperProperties(string binderId, string binderName, string binderPath, string workPaperInstanceIDs, string licenceXML)
        {
            DeleteWorkPaper(binderId, binderName, binderPath, workPaperInstanceIDs, licenceXML);
        }

        /// <summary>
        /// Asks the user to confirm with OK or Cancel, and returns false only on Cancel. IDs that
        /// are not found in the binder are written to the trace but do not change the result, and a
        /// traced exception such as a malformed GUID also ends in true.
        /// </summary>
        public bool ValidateWorkpapersBeforeDelete(string binderID, string binderPath, List<string> workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_CloseAll"), ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return false;
                    }

                    BaseWorkpaperDefinitionList wpDefList = DataStorage.GetWorkpapersForBinder(new BinderInfo(binderID));

                    Guid wpInstId = Guid.Empty;
                    foreach (string wpId in workPaperInstanceIDs)
                    {
                        wpInstId = new Guid(wpId);
                        if (wpDefList.SearchBasedOnInstanceId(wpInstId) == null)
                        {
                            GaldalinTrace.WriteLine("**** Instance ID is not found in binder workpaper list " + wpId);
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
        /// Returns true at the first binder workpaper that is in the list and marked obsolete in a
        /// newer version. Matching compares against upper-case GUID text, so the caller must pass
        /// upper-case IDs; for example, "ab12..." in the list never matches.
        /// </summary>
        public bool IsObsoleteWorkpaperExistsInList(string binderID, string binderName, string binderPath, List<string> workpaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);
                    BaseWorkpaperDefinitionList wpList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        if (workpaperInstanceIDs.Contains(wp.InstanceID.ToString().ToUpper()))
                        {
                            // False means no listed workpaper is flagged obsolete, or an error was
                            // traced along the way.
                            if (Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID).IsObsoleteInNewerVersion == true)
                            {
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
        }

        /// <summary>
        /// Same matching rules as IsObsoleteWorkpaperExistsInList, but it tests for core
        /// workpapers; list IDs must be upper-case GUID text to match.
        /// </summary>
        public bool IsFoundationWorkpaperExistsInList(string binderID, string binderName, string binderPath, List<string> workpaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                    try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath, string.Empty);
                    BaseWorkpaperDefinitionList wpList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        if (workpaperInstanceIDs.Contains(wp.InstanceID.ToString().ToUpper()))
                        {
                            if (Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID).IsCoreWorkpaper == true)
                            {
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
        }

        /// <summary>
        /// Returns true when the workpaper is not found, has no short definition, or needs no
        /// extended licence check. When extended title IDs are set, the licence XML is deserialized
        /// and the result depends on the licence check over those titles. Any exception, such as a
        /// malformed ID, gives false.
        /// </summary>
        public bool ValidateWorkpapersBeforeOpen(string binderID, string workPaperInstanceID, string licenseXML)
        {
            try
            {
                IBinderInfo binderInfo = new BinderInfo(binderID);
                Guid wpInstId = new Guid(workPaperInstanceID);
                BaseWorkpaperDefinition wpDef = DataStorage.GetWorkpaperInfo(binderInfo, wpInstId);
                if (wpDef != null)
                {
                    //Check license if workpaper has extended title Id for license check
                    BaseWorkpaperDefinition wpShortDef = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpDef.ReferenceTag, wpDef.TitleID);
                    if (wpShortDef != null)
                    {
                        if (!string.IsNullOrEmpty(wpShortDef.ExtendedTitleIDsForLicenseCheck))
                        {
                            KCLicense lic = new KCLicense();
                            lic.Deserialize(licenseXML);
                            if (!Factory.GetLicenceCheck().CheckIfAnyTitleHasKBALicense(lic, wpShortDef.ExtendedTitleIDsForLicenseCheck, true))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Collects the instance IDs of all core workpapers in the binder, and also of
        /// interdependent ones when the AllowCopyRelatedWp registry value is false. IDs come back
        /// in Guid.ToString form, so they are lower case, unlike the upper-case input that the list
        /// checks expect.
        /// </summary>
        public List<string> GetFoundationWorkpaperInBinder(string binderID)
        {
            using (new FunctionTimer())
            {
                List<string> workpaperInstanceIDs = new List<string>();
                try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, string.Empty, string.Empty, string.Empty);

                    BaseWorkpaperDefinitionList wpList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    BaseWorkpaperDefinition workpaperShortDefinition = null;

                    // Read once per call; when the value cannot be read, true is used, which
                    // leaves interdependent workpapers out.
                    bool allowCopyRelatedWP = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "AllowCopyRelatedWp", true);

                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        workpaperShortDefinition = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);
                        // Workpapers with no short definition in the content library are left out.
                        if (workpaperShortDefinition == null)
                            continue;

                        if (workpaperShortDefinition.IsCoreWorkpaper == true)
                        {
                            workpaperInstanceIDs.Add(wp.InstanceID.ToString());
                        }
                        else if(workpaperShortDefinition.IsInterdependentWorkpaper == true && allowCopyRelatedWP == false)
                        {
                            workpaperInstanceIDs.Add(wp.InstanceID.ToString());
                        }
                    } 
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return workpaperInstanceIDs;
            }
        }

        /// <summary>
        /// Makes two passes. The first marks each title that has a selected workpaper which is core
        /// or interdependent. The second returns every selected workpaper plus the unselected core
        /// workpapers of marked titles, and their interdependent ones when copying related
        /// workpapers is not allowed. For example, selecting core workpaper A of title T1 adds the
        /// other core workpapers of T1.
        /// </summary>
        public List<string> GetFoundationWorkpaperInBinder(string binderID, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                List<string> workpaperInstanceIDs = new List<string>();
                try
                {
                    // The input is upper-cased but its entries are not trimmed, so in "id1, id2"
                    // the second ID, with its leading space, never matches.
                    string[] workpaperIDs = workPaperInstanceIDs.ToUpper().Split(',');

                    Dictionary<string, bool> titleMapping = new Dictionary<string, bool>();

                    BinderInfo binderInfo = new BinderInfo(binderID, string.Empty, string.Empty, string.Empty);

                    BaseWorkpaperDefinitionList wpList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    BaseWorkpaperDefinition workpaperShortDefinition = null;

                    bool allowCopyRelatedWP = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "AllowCopyRelatedWp", true);

                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        //String parameter contains this wp ID in it means this wp('s title) need to be add
                        if (workpaperIDs.Contains(wp.InstanceID.ToString().ToUpper()))
                        {
                            if (!titleMapping.ContainsKey(wp.TitleID.Trim().ToUpper()))
                            {
                                // (True - This title is required)
                                titleMapping.Add(wp.TitleID.Trim().ToUpper(), false);
                            }

                            workpaperShortDefinition = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);

                            // Once a title has been marked true, later selected workpapers of that
                            // title are not looked up again.
                            if (workpaperShortDefinition != null && titleMapping[wp.TitleID.Trim().ToUpper()] == false)
                            {
                                if (workpaperShortDefinition.IsCoreWorkpaper == true || workpaperShortDefinition.IsInterdependentWorkpaper == true)
                                {
                                    titleMapping[wp.TitleID.Trim().ToUpper()] = true;
                                }
                            }
                        }
                    }

                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        if (workpaperIDs.Contains(wp.InstanceID.ToString().ToUpper()))
                        {
                            // Selected workpapers are always returned, whatever their flags.
                            workpaperInstanceIDs.Add(wp.InstanceID.ToString());
                        }
                        // The extra title which has been added.
                        else if (titleMapping.ContainsKey(wp.TitleID.Trim().ToUpper()) && titleMapping[wp.TitleID.Trim().ToUpper()] == true)
                        {
                            workpaperShortDefinition = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);
                            if (workpaperShortDefinition != null)
                            {
                                if (workpaperShortDefinition.IsCoreWorkpaper == true)
                                {
                                    workpaperInstanceIDs.Add(wp.InstanceID.ToString());
                                }
                                else if (workpaperShortDefinition.IsInterdependentWorkpaper == true && allowCopyRelatedWP == false)
                                {
                                    workpaperInstanceIDs.Add(wp.InstanceID.ToString());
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
        }

        /// <summary>
        /// Expands a selection of workpapers to delete. A selected primary core workpaper pulls in
        /// every workpaper of its title and of titles in the same version family. A selected
        /// secondary core workpaper pulls in workpapers with the same title and major container
        /// list. Selected workpapers are always included.
        /// </summary>
        public List<string> GetWorkpapersToDelete(string binderID, string workPaperInstanceIDs)
        {
            using (new FunctionTimer())
            {
                List<string> workpaperInstanceIDs = new List<string>();
                try
                {
                    string[] workpaperIDs = workPaperInstanceIDs.ToUpper().Split(',');

                    BinderInfo binderInfo = new BinderInfo(binderID, string.Empty, string.Empty, string.Empty);

                    BaseWorkpaperDefinitionList wpList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(binderInfo);
                    BaseWorkpaperDefinition workpaperDefinition = null;
                    List<string> corePrimaryWp = new List<string>();
                    List<string> coreSecondaryWp = new List<string>();
                    string key = string.Empty;
                    // Title versions are loaded once and reused for every family check below.
                    List<BaseTitleVersionData> titleVersions = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetTitleVersions();

                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        //String parameter contains this wp ID in it means this wp('s title) need to be add
                        if (workpaperIDs.Contains(wp.InstanceID.ToString().Trim().ToUpper()))
                        {
                            workpaperDefinition = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);

                            if (workpaperDefinition != null)
                            {
                                if (workpaperDefinition.IsPrimaryCoreWorkpaper == true)
                                {
                                    if (!corePrimaryWp.Contains(wp.TitleID.Trim().ToUpper()))
                                    {
                                        corePrimaryWp.Add(wp.TitleID.Trim().ToUpper());
                                    }
                                }
                                else if (workpaperDefinition.IsSecondaryCoreWorkpaper == true)
                                {
                                    // Key made from the title ID, an underscore and
                                    // MajorContainerList, upper-cased and trimmed when stored; a
                                    // workpaper matches only when both parts are equal.
                                    key = wp.TitleID + "_" + wp.DataBindingInfo.MajorContainerList;
                                    if (!coreSecondaryWp.Contains(key.Trim().ToUpper()))
                                    {
                                        coreSecondaryWp.Add(key.Trim().ToUpper());
                                    }
                                }
                            }
                        }
                    }

                    bool isTitleVersionOfCoreWP = false;
                    foreach (BaseWorkpaperDefinition wp in wpList)
                    {
                        key = wp.TitleID + "_" + wp.DataBindingInfo.MajorContainerList;
                        isTitleVersionOfCoreWP = false;
                        if (workpaperIDs.Contains(wp.InstanceID.ToString().ToUpper().Trim()))
                        {
                            isTitleVersionOfCoreWP = true;
                        }
                        else if (corePrimaryWp.Contains(wp.TitleID.Trim().ToUpper()))
                        {
                            isTitleVersionOfCoreWP = true;
                        }
                        else if (coreSecondaryWp.Contains(key.Trim().ToUpper()))
                        {
                            isTitleVersionOfCoreWP = true;
                        }
                        else
                        {
                            // Family matching is tried only against primary core titles; secondary
                            // keys need an exact title and container match.
                            foreach (string titleId in corePrimaryWp)
                            {
                                if (Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(titleId, wp.TitleID, titleVersions))
                                {
                                    isTitleVersionOfCoreWP = true;
                                    break;
                                }
                            }
                        }

                        if (isTitleVersionOfCoreWP == true)
                        {
                            // Output IDs use Guid.ToString form, in lower case, and follow the
                            // binder's workpaper order.
                            workpaperInstanceIDs.Add(wp.InstanceID.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return workpaperInstanceIDs;
            }
        }

        /// <summary>
        /// Opens the workpaper with the final flag set to false.
        /// </summary>
        public void OpenWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML)
        {
            OpenWorkpaper(binderID, binderName, binderPath, workPaperInstanceID, workPaperCaption, licenceXML, false);
        }

    }
}
