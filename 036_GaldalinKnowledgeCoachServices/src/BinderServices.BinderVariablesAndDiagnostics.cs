// The members of BinderServices that its other parts (BinderServices.cs and the other BinderServices.*.cs pieces, the diagnostic summary, the
// template update model) call or that IKCService (027) asks for, and that no part of the tree declares. Each does
// what its callers and the ClientServices call it wraps show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services.DiagnosticUI;
using Galdalin.KnowledgeCoach.Services.UI;

namespace Galdalin.KnowledgeCoach.Services
{
    /// <summary>Per-binder state kept by the services while the binder is open.</summary>
    public class BinderVariables
    {
        /// <summary>Set when a sync changed the binder: the next open refreshes the diagnostic summary.</summary>
        public bool RefreshDSAfterSync { get; set; }
    }

    /// <summary>Major container list types of a workpaper definition (MajorContainerListTypeID).</summary>
    public enum taxDataBaseMajorContainerRef
    {
        // The tree gives no stored number; 0 collides with nothing (an unset MajorContainerListTypeID is -1).
        UNIVERSAL = 0,
    }

    /// <summary>Data binding types (DataBindingTypeID) of workpapers bound to a single control.</summary>
    public enum eGuidTypes
    {
        // The tree gives no stored numbers; 76 and 77 collide with no DataBindingType member.
        ControlDataBinding = 76,
        SingleControlDataBinding = 77,
    }

    public partial class BinderServices
    {
        private static bool m_bIsServiceHosted;
        private static readonly Dictionary<string, BinderVariables> m_BinderVariables = new Dictionary<string, BinderVariables>(StringComparer.OrdinalIgnoreCase);
        private static DiagnosticSummary m_DiagnosticSummary;

        /// <summary>Set when a binder template in an old format was loaded: the next open saves it forcefully.</summary>
        public static bool RequiredSaveForcefullyDueToOldFormat { get; set; }

        /// <summary>True only while a debugger is attached (a debugging session of the product).</summary>
        private static bool IsDebugBuild
        {
            get { return System.Diagnostics.Debugger.IsAttached; }
        }

        private static string BinderKey(string binderID)
        {
            return (binderID ?? string.Empty).Trim().TrimStart('{').TrimEnd('}').ToUpper();
        }

        /// <summary>The binder's variables, created on first use.</summary>
        public static BinderVariables GetBinderVariableObject(string binderID)
        {
            lock (m_BinderVariables)
            {
                BinderVariables variables;
                if (!m_BinderVariables.TryGetValue(BinderKey(binderID), out variables))
                {
                    variables = new BinderVariables();
                    m_BinderVariables.Add(BinderKey(binderID), variables);
                }
                return variables;
            }
        }

        public static void DeleteBinderVariableObject(string binderID)
        {
            lock (m_BinderVariables)
            {
                m_BinderVariables.Remove(BinderKey(binderID));
            }
        }

        #region IKCService members

        public void CreateBinder(string binderID, string binderName, string titleID, string binderPath, string licenceXML)
        {
            using (new FunctionTimer(binderPath))
            {
                try
                {
                    EnsureTrustedLocations(binderPath);
                    ClientServices.CreateBinder(binderID, binderName, binderPath, titleID, licenceXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>Lets the user pick the industry (the title a new binder starts from); empty when cancelled.</summary>
        public string GetIndustry()
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var industryDialog = new ConvertKTToKCIntro(string.Empty, false))
                    {
                        if (industryDialog.ShowDialog() == DialogResult.OK)
                            return industryDialog.IndustryID;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>Every installed title version, serialized under a "titles" element.</summary>
        public string GetTitleVersions()
        {
            using (new FunctionTimer())
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    XmlElement elemTitles = doc.CreateElement("titles");
                    doc.AppendChild(elemTitles);
                    List<BaseTitleVersionData> versions = ContentLibrary.ContentLibrary.GetTitleVersions();
                    if (versions != null)
                    {
                        foreach (BaseTitleVersionData version in versions)
                            elemTitles.AppendChild(version.Serialize(doc));
                    }
                    return doc.OuterXml;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True when the title of every source workpaper (ids separated by commas) is in the target binder, as the
        /// same title or one of its family.
        /// </summary>
        public bool DoesTitleExist(string binderIDSource, string binderIDTarget, string workPaperInstanceIDsSource)
        {
            using (new FunctionTimer())
            {
                try
                {
                    List<string> targetTitles = DataStorage.GetBinderTitles(new BinderInfo(binderIDTarget));
                    List<BaseTitleVersionData> versions = ContentLibrary.ContentLibrary.GetTitleVersions();
                    BinderInfo sourceBinderInfo = new BinderInfo(binderIDSource);
                    foreach (string wpID in workPaperInstanceIDsSource.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        BaseWorkpaperDefinition wpInfo = DataStorage.GetWorkpaperInfo(sourceBinderInfo, new Guid(wpID.Trim()));
                        if (wpInfo == null)
                            continue;
                        if (!targetTitles.Any(t => t.IsStringEqual(wpInfo.TitleID) || ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(t, wpInfo.TitleID, versions)))
                            return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>The serialized title version of one workpaper; empty when unknown.</summary>
        public string GetWorkpaperTitleInfo(string binderID, string wpInstanceID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BaseWorkpaperDefinition wpInfo = DataStorage.GetWorkpaperInfo(new BinderInfo(binderID), new Guid(wpInstanceID));
                    if (wpInfo != null)
                    {
                        BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetTitleVersion(wpInfo.TitleID);
                        if (version != null)
                            return version.Serialize();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        public void DisplayDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath)
        {
            DisplayDiagnosticSummary(binderID, binderName, binderIndex, binderPath, string.Empty);
        }

        /// <summary>
        /// Shows the binder's diagnostic summary; one summary is open at a time, so a summary of another binder is
        /// closed first and the summary of this binder is brought to the front.
        /// </summary>
        public void DisplayDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_DiagnosticSummary != null && !m_DiagnosticSummary.IsDisposed)
                    {
                        if (BinderKey(m_DiagnosticSummary.Tag as string) == BinderKey(binderID))
                        {
                            m_DiagnosticSummary.Activate();
                            return;
                        }
                        m_DiagnosticSummary.Close();
                    }
                    m_DiagnosticSummary = new DiagnosticSummary(binderID, binderName, binderIndex, binderPath, licenceXML);
                    m_DiagnosticSummary.Tag = binderID;
                    m_DiagnosticSummary.Show();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>Refresh asked for by the host; types is a DiagSummaryRefreshAction value.</summary>
        public void WMRefreshDiagnosticSummary(string binderID, int types)
        {
            RefreshDiagnosticSummary(binderID, (DiagSummaryRefreshAction)types);
        }

        /// <summary>
        /// Rebuilds one workpaper's data from its content and saves it, then refreshes the diagnostic summary.
        /// </summary>
        public void RepairWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (IsDuplicateWorkpaperExists1(binderID) || IsMissingOrIncomptiableTitleExists(binderID, true))
                        return;

                    OpenBinder(binderID, binderName, binderPath, licenceXML);
                    ClientServices.RegenerateWorkpaperData(binderID, workPaperInstanceID);
                    ClientServices.SaveWorkpaperChanges(binderID, workPaperInstanceID);
                    RefreshDiagnosticSummary(binderID, DiagSummaryRefreshAction.RefreshWorkpaper);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// The binder's diagnostics status. Duplicate workpapers or missing/incompatible titles are reported as
        /// their diagnostics without opening the binder; otherwise the binder is opened and the service asked.
        /// </summary>
        public string GetBinderDiagnosticsStatus(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool bfoundDuplicateWorkpapers = IsDuplicateWorkpaperExists1(binderID);
                    List<string> incompatibleTitles;
                    List<string> missingTitles;
                    GetAllUnavailableAndIncompatibleTitlesForBinder(binderID, out missingTitles, out incompatibleTitles);

                    if (bfoundDuplicateWorkpapers || incompatibleTitles.Count > 0 || missingTitles.Count > 0)
                        return GetDuplicateIncompatibleMissingWorkpaperDiagnostics(bfoundDuplicateWorkpapers, incompatibleTitles, missingTitles);

                    OpenBinder(binderID, binderName, binderPath, licenceXML);
                    return ClientServices.GetBinderDiagnosticsStatus(binderID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        public void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID)
        {
            using (new FunctionTimer())
            {
                ClientServices.SyncWorkpaperFromPersistentToVolatile(binderID, wpInstanceID);
            }
        }

        public List<string> GetAllUnavailableTitlesForBinder(string binderID)
        {
            List<string> missingTitles;
            List<string> incompatibleTitles;
            GetAllUnavailableAndIncompatibleTitlesForBinder(binderID, out missingTitles, out incompatibleTitles);
            return missingTitles;
        }

        public void ActivateCloseWorkpaperFromOutside(string binderID, string wpInstanceID, bool doSave)
        {
            using (new FunctionTimer())
            {
                ClientServices.ActivateCloseWorkpaperFromOutside(binderID, wpInstanceID, doSave);
            }
        }

        /// <summary>
        /// True when the knowledge-coach database has the version of this program; otherwise the user is told
        /// both versions.
        /// </summary>
        public bool ValidateKCDatabaseVersion()
        {
            using (new FunctionTimer())
            {
                try
                {
                    string assemblyVersion = string.Empty;
                    string databaseVersion = string.Empty;
                    if (ContentLibrary.ContentLibrary.CheckKCDatabaseVersion(ref assemblyVersion, ref databaseVersion))
                        return true;

                    MessageBox.Show("The Knowledge Coach database version (" + databaseVersion + ") does not match the application version (" + assemblyVersion + ").",
                        ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        public void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath)
        {
            SetBinderIDCDPToAllPhysicalWorkpapers(binderID, binderName, binderPath, false);
        }

        /// <summary>
        /// Moves every foundation (core) workpaper of the binder to the latest title of its family: the stored
        /// title and the workpaper file's title property both get the new title ID.
        /// </summary>
        public void UpdateNewFoundationTitleIDInBinder(string binderID, string binderName, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderInfo binderInfo = new BinderInfo(binderID, binderName, binderPath);
                    WorkpaperManager.WorkpaperManager wpManager = new WorkpaperManager.WorkpaperManager();
                    foreach (BaseWorkpaperDefinition wp in DataStorage.GetWorkpapersForBinder(binderInfo))
                    {
                        BaseWorkpaperDefinition wpShort = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);
                        if (wpShort == null || !wpShort.IsCoreWorkpaper)
                            continue;

                        string latestTitleID = ContentLibrary.ContentLibrary.GetLatestTitleID(wp.TitleID, wp.ReferenceTag);
                        if (string.IsNullOrEmpty(latestTitleID) || latestTitleID.IsStringEqual(wp.TitleID))
                            continue;

                        DataStorage.UpdateWorkpaperTitleID(binderInfo, wp.InstanceID, latestTitleID, IsUserHasCurrentEditorRight(binderID, wp.InstanceID.ToString()));
                        wpManager.SetWorkpaperCDP(binderID, binderPath, wp.InstanceID.ToString(), CustomDocProperties.CDP_TitleID, latestTitleID);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public bool IsDuplicateWorkpaperExists(string binderID)
        {
            using (new FunctionTimer())
            {
                return IsDuplicateWorkpaperExists1(binderID);
            }
        }

        public bool CheckAndResolveDuplicateWorkpapers(string binderID)
        {
            return CheckAndResolveDuplicateWorkpapers(binderID, true);
        }

        #endregion

        /// <summary>Asks the binder store whether the binder holds the same workpaper more than once.</summary>
        private bool IsDuplicateWorkpaperExists1(string binderID)
        {
            try
            {
                return DataStorage.IsDuplicateWorkpaperExists(new BinderInfo(BinderKey(binderID)));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Removes the data of duplicated workpapers (the same reference tag, title and binding key as one listed
        /// before it), keeping the first. True when the binder has no duplicates left; otherwise false, after
        /// telling the user when showMessage is set.
        /// </summary>
        public bool CheckAndResolveDuplicateWorkpapers(string binderID, bool showMessage)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!IsDuplicateWorkpaperExists1(binderID))
                        return true;

                    BinderInfo binderInfo = new BinderInfo(BinderKey(binderID));
                    HashSet<string> seen = new HashSet<string>();
                    foreach (BaseWorkpaperDefinition wp in DataStorage.GetWorkpapersForBinder(binderInfo))
                    {
                        string key = (wp.ReferenceTag + "|" + wp.TitleID + "|" + (wp.DataBindingInfo == null ? string.Empty : wp.DataBindingInfo.DataBindingKey)).Trim().ToUpper();
                        if (!seen.Add(key))
                            DataStorage.DeleteWorkpaperData(binderInfo, wp.InstanceID);
                    }

                    if (!IsDuplicateWorkpaperExists1(binderID))
                        return true;

                    if (showMessage)
                        MessageBox.Show(ResourceHelper.GetString("Msg_DuplicateWorkpapers"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Splits the binder's titles into those not installed and those installed but not compatible with this
        /// program.
        /// </summary>
        private void GetAllUnavailableAndIncompatibleTitlesForBinder(string binderID, out List<string> missingTitles, out List<string> incompatibleTitles)
        {
            missingTitles = new List<string>();
            incompatibleTitles = new List<string>();
            try
            {
                foreach (string titleID in DataStorage.GetBinderTitles(new BinderInfo(BinderKey(binderID))))
                {
                    BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                    if (version == null)
                        missingTitles.Add(titleID);
                    else if (!CheckApplicationContentCompatibility(version))
                        incompatibleTitles.Add(titleID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>True when the binder has a missing or incompatible title; showMessage lists them to the user.</summary>
        public bool IsMissingOrIncomptiableTitleExists(string binderID, bool showMessage)
        {
            List<string> missingTitles;
            List<string> incompatibleTitles;
            GetAllUnavailableAndIncompatibleTitlesForBinder(binderID, out missingTitles, out incompatibleTitles);
            if (showMessage)
            {
                DisplayUnavailableTitle(missingTitles);
                DisplayInCompatibleTitle(incompatibleTitles);
            }
            return missingTitles.Count > 0 || incompatibleTitles.Count > 0;
        }

        /// <summary>
        /// A title is compatible when the program version it was made with (KCVersionApp) is not newer than this
        /// program; a title that names no version is compatible.
        /// </summary>
        public bool CheckApplicationContentCompatibility(BaseTitleVersionData titleInfo)
        {
            Version titleAppVersion;
            if (titleInfo == null || !Version.TryParse(titleInfo.KCVersionApp ?? string.Empty, out titleAppVersion))
                return true;
            return titleAppVersion <= typeof(BinderServices).Assembly.GetName().Version;
        }

        /// <summary>
        /// The binder-level diagnostics ("dglist") that stand in for a binder that cannot be opened: one for
        /// duplicate workpapers, one per incompatible title and one per missing title.
        /// </summary>
        private string GetDuplicateIncompatibleMissingWorkpaperDiagnostics(bool duplicateWorkpapers, List<string> incompatibleTitles, List<string> missingTitles)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement list = doc.CreateElement("dglist");
            doc.AppendChild(list);
            if (duplicateWorkpapers)
            {
                list.AppendChild(new DiagnosticData { ID = Constants.DuplicateWpDiagnosticsID, Type = Constants.DuplicateWpDiagnosticsType,
                    DiagnosticText = "The binder contains duplicate workpapers." }.Serialize(doc));
            }
            foreach (string titleID in incompatibleTitles)
            {
                BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                list.AppendChild(new DiagnosticData { ID = Constants.IncompatibleWpDiagnosticsID, Type = Constants.IncompatibleWpDiagnosticsType,
                    DiagnosticText = "Incompatible title: " + (version == null ? titleID : version.Year + " " + version.Name) }.Serialize(doc));
            }
            foreach (string titleID in missingTitles)
            {
                BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(titleID);
                list.AppendChild(new DiagnosticData { ID = Constants.MissingTitleDiagnosticsID, Type = Constants.MissingTitleDiagnosticsType,
                    DiagnosticText = "Missing title: " + (version == null ? titleID : version.Year + " " + version.Name) }.Serialize(doc));
            }
            return doc.OuterXml;
        }

        /// <summary>Passes a refresh to the open diagnostic summary of that binder; CloseSummary closes it.</summary>
        public void RefreshDiagnosticSummary(string binderID, DiagSummaryRefreshAction action)
        {
            try
            {
                DiagnosticSummary summary = m_DiagnosticSummary;
                if (summary == null || summary.IsDisposed || BinderKey(summary.Tag as string) != BinderKey(binderID))
                    return;

                if (action == DiagSummaryRefreshAction.CloseSummary)
                {
                    summary.Close();
                    m_DiagnosticSummary = null;
                }
                else
                {
                    summary.RefreshDiagnosticSummary(binderID, action);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>After the summary changed diagnostics, the host refreshes the diagnostics its binder frame shows.</summary>
        public void RefreshDiagnosticsInBinderFrame(string binderID)
        {
            using (new FunctionTimer())
            {
                IBinderFunctionsForKC host = Factory.GetHostAppIntefaceObject();
                if (host != null)
                    host.RefreshDiagnosticsInBinder(binderID);
            }
        }

        /// <summary>Tells the user which titles were not updated and which workpapers were not checked out.</summary>
        private void ShowContentUpdateMessage(string binderID, List<string> nonUpdatedTitles, List<string> nonCheckedOutTitles)
        {
            if ((nonUpdatedTitles == null || nonUpdatedTitles.Count == 0) && (nonCheckedOutTitles == null || nonCheckedOutTitles.Count == 0))
                return;

            StringBuilder message = new StringBuilder();
            if (nonUpdatedTitles != null && nonUpdatedTitles.Count > 0)
            {
                message.AppendLine("The following titles were not updated:");
                foreach (string titleID in nonUpdatedTitles)
                {
                    BaseTitleVersionData version = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(titleID);
                    message.AppendLine(version == null ? titleID : version.Year + " " + version.Name);
                }
            }
            if (nonCheckedOutTitles != null && nonCheckedOutTitles.Count > 0)
            {
                message.AppendLine("The following workpapers were not updated because you are not their current editor:");
                foreach (string name in nonCheckedOutTitles)
                    message.AppendLine(name);
            }
            MessageBox.Show(message.ToString(), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Moves an opened workpaper to the latest title version of its reference tag, in the binder store and in
        /// the workpaper file's title property.
        /// </summary>
        private void UpdateWorkPaperWithLatestTitleVersion(BinderInfo binderInfo, string workPaperInstanceID)
        {
            try
            {
                BaseWorkpaperDefinition wp = DataStorage.GetWorkpaperInfo(binderInfo, new Guid(workPaperInstanceID));
                if (wp == null)
                    return;
                string latestTitleID = ContentLibrary.ContentLibrary.GetLatestTitleID(wp.TitleID, wp.ReferenceTag);
                if (string.IsNullOrEmpty(latestTitleID) || latestTitleID.IsStringEqual(wp.TitleID))
                    return;

                DataStorage.UpdateWorkpaperTitleID(binderInfo, wp.InstanceID, latestTitleID, IsUserHasCurrentEditorRight(binderInfo.ID, workPaperInstanceID));
                ClientServices.SyncWorkpaperFromPersistentToVolatile(binderInfo.ID, workPaperInstanceID);
                new WorkpaperManager.WorkpaperManager().SetWorkpaperCDP(binderInfo.ID, binderInfo.Path, workPaperInstanceID, CustomDocProperties.CDP_TitleID, latestTitleID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>Brings the new-workpapers window to the front once it has appeared (waits up to five seconds).</summary>
        private void BringCreateNewWorkpapersFormToTop()
        {
            string caption = ResourceHelper.GetString("Cntl_CreateNewWorkpapers_Text");
            if (string.IsNullOrEmpty(caption))
                return;

            TopWindowThread = new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 50; i++)
                    {
                        int hWnd = FindWindow(null, caption);
                        if (hWnd != 0)
                        {
                            ShowWindow(hWnd, SW_RESTORE);
                            SetForegroundWindow(hWnd);
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            });
            TopWindowThread.IsBackground = true;
            TopWindowThread.Start();
        }

        /// <summary>Puts the table templates read from the service into the workpaper's data store.</summary>
        private void FillTemplateInfo(BinderWorkpaperDataStore workpaperDataStore, ElementTemplateList templateDetails)
        {
            if (workpaperDataStore != null && templateDetails != null)
                workpaperDataStore.ElementTemplates = templateDetails;
        }

        /// <summary>
        /// The workpapers to be copied that cannot be pasted: those whose reference tag the pasted title does not
        /// define, and those the title lists as incompatible.
        /// </summary>
        private BaseWorkpaperDefinitionList GetAllInvalidWorkpaperForPaste(string sourceBinderId, string targetBinderId, BaseWorkpaperDefinitionList sourceWpList,
            BaseWorkpaperDefinitionList targetWpList, BaseWorkpaperDefinitionList tobeCopiedWpList, BaseWorkpaperDefinitionList allTitleWpList, List<PasteWorkpaperInfo> tobePastewpList)
        {
            BaseWorkpaperDefinitionList invalid = new BaseWorkpaperDefinitionList();
            foreach (BaseWorkpaperDefinition wp in tobeCopiedWpList)
            {
                bool defined = allTitleWpList != null && allTitleWpList.Any(def => def.ReferenceTag.IsStringEqual(wp.ReferenceTag));
                if (!defined || wp.IsWorkpaperInCompatible)
                    invalid.Add(wp);
            }
            return invalid;
        }

        /// <summary>Gives each listed workpaper the index and name the host shows for it (the warning's tool tip).</summary>
        private void UpdateWorkpaperDefinitionWithIndex(string binderID, BaseWorkpaperDefinitionList workpapers)
        {
            foreach (BaseWorkpaperDefinition wp in workpapers)
            {
                string indexAndName = GetIndexAndNameOfWorkpaper(binderID, wp.InstanceID.ToString());
                if (!string.IsNullOrEmpty(indexAndName))
                    wp.WorkPaperIndex = indexAndName;
            }
        }

        /// <summary>
        /// The binder's workpapers with their compatibility worked out: a workpaper whose title has a latest title
        /// in latestTitlesList (keyed by upper-case title ID) is moved to it (IsTitleUpgraded), and each workpaper,
        /// add-on ones included, is marked incompatible when a title of the binder lists its title as incompatible.
        /// </summary>
        private void GetBinderWorkpaperCompatibility(string binderID, BaseWorkpaperDefinitionList addOnWorkpapers, out BaseWorkpaperDefinitionList workpapers,
            Dictionary<string, string> latestTitlesList)
        {
            workpapers = DataStorage.GetWorkpapersForBinder(new BinderInfo(binderID)) ?? new BaseWorkpaperDefinitionList();
            List<string> titles = new List<string>();
            foreach (BaseWorkpaperDefinition wp in workpapers)
            {
                string latestTitleID;
                if (latestTitlesList != null && latestTitlesList.TryGetValue(wp.TitleID.Trim().ToUpper(), out latestTitleID)
                    && !string.IsNullOrEmpty(latestTitleID) && !latestTitleID.IsStringEqual(wp.TitleID))
                {
                    wp.TitleID = latestTitleID;
                    wp.IsTitleUpgraded = true;
                }
                if (!titles.Contains(wp.TitleID.Trim().ToUpper()))
                    titles.Add(wp.TitleID.Trim().ToUpper());
            }

            List<BaseWorkpaperDefinition> all = new List<BaseWorkpaperDefinition>(workpapers);
            if (addOnWorkpapers != null)
                all.AddRange(addOnWorkpapers);
            foreach (string titleID in titles)
                ContentLibrary.ContentLibrary.SetIncompatibeWorkpapers(titleID, all);
        }
    }
}
