/*
 * Applies a packaged binder template to an existing binder, updating roll-forward settings and
 * program steps per matching workpaper and writing a session log. LoadMetaInfoFromTemplateFile
 * must run first: it extracts the package into a temporary folder and loads KC.xml and Doc.btr
 * into KCMetaInfo and WMDocInfo, which the update methods read. UpdateBinderBaseOnTemplate visits
 * each template workpaper in display-name order, calls the two wrapper methods, reports progress
 * through OnProgressIncrease, and reopens the binder if anything changed. Every step appends text
 * to one shared log buffer. ShowDialogSessionLog and CleanUpAndWriteToSuperLog then write that
 * buffer out, and the cleanup also deletes the extracted folder.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Text;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.IO;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Interface.Providers;
using Galdalin.KnowledgeCoach.Services;
using static Galdalin.KnowledgeCoach.Interface.Constants;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Factory = Galdalin.KnowledgeCoach.Interface.Factory;
using System.Diagnostics;
using Galdalin.KnowledgeCoach.Interface.DataContracts;
using Galdalin.KnowledgeCoach.Services.WorkpaperPaneHelper;
using Galdalin.CommonLibrary.Zip;
using Galdalin.CommonLibrary.IO;
using Galdalin.KnowledgeCoach.Services.Models;

namespace Galdalin.KnowledgeCoach.Services.Models
{
    /// <summary>
    /// Holds the state for one template-apply session on one binder: binder identity, the loaded
    /// template XML, and the accumulated log text.
    /// </summary>
    public class TemplateUpdateModel
    {
        /// <summary>
        /// Starts as true and stays true if loading the template fails before the check at the end
        /// of LoadMetaInfoFromTemplateFile runs.
        /// </summary>
        public bool IsTemplateOlderVersion { get; protected set; } = true;

        /// <summary>
        /// Cache for BinderTemplateDefaultPath. An empty value means the lookup has not found a
        /// path yet, so the lookup runs again on the next read.
        /// </summary>
        private string _binderTemplateDefaultPath = string.Empty;

        private string _licenseXml = string.Empty;
        private string _logPath = string.Empty;
        private string _binderPath = string.Empty;
        private string _binderName = string.Empty;
        private string _lfrGuid = string.Empty;
        private string _wmBinderGuid = string.Empty;
        BinderServices _binderService;

        /// <summary>
        /// Collects the session log for every call on this instance and is never cleared, so both
        /// log writers output everything appended since construction.
        /// </summary>
        private StringBuilder _logContent = new StringBuilder();

        /// <summary>
        /// Extraction folder for the template package. It is shared by loading, by roll-forward
        /// file lookup, and by cleanup, so only one session should use it at a time.
        /// </summary>
        private readonly string TEMPORARY_PATH = Path.Combine(System.IO.Path.GetTempPath(), "ApplyTemplate");
        private readonly string INSTANCE_LOG_FILENAME = "ApplyTemplateInstanceLog.txt";

        /// <summary>
        /// Resolves the binder's path, name, file-room GUID and binder GUID once, because later
        /// steps build file paths and GUID arguments from these cached values.
        /// </summary>
        public TemplateUpdateModel(string binderId, string licenseXML, BinderServices binderService)
        {
            this.BinderId = binderId;
            _licenseXml = licenseXML;
            _binderService = binderService;

            // Each value comes from ClientServices by a string key; the GUID fields are later
            // passed to new Guid, which throws if they are empty or malformed.
            _binderPath = ClientServices.GetBinderInformation(this.BinderId, "binderpath");
            _binderName = ClientServices.GetBinderInformation(this.BinderId, "bindername");
            _lfrGuid = ClientServices.GetBinderInformation(this.BinderId, "fileroomguid");
            _wmBinderGuid = ClientServices.GetBinderInformation(this.BinderId, "binderid");

            // Sets _logPath. If it stays empty, both log-writing methods return without writing
            // anything.
            GetLogPath();
        }

        public ProgressIncrease OnProgressIncrease { get; set; }

        public string BinderId { get; protected set; }

        public XElement KCMetaInfo { get; protected set; }

        public XElement WMDocInfo { get; protected set; }

        /// <summary>
        /// Reads the template directory lazily from the engagement settings, falling back to the
        /// user's engage.opt file under the registry FilePath. The result is cached only when it is
        /// non-empty.
        /// </summary>
        public string BinderTemplateDefaultPath
        {
            get
            {
                // Only a non-empty cached value skips the lookup, so a failed lookup is retried on
                // every get.
                if (string.IsNullOrEmpty(_binderTemplateDefaultPath))
                {
                    _binderTemplateDefaultPath = ClientServices.GetEngagementInformation("bindertemplatepath");

                    if (string.IsNullOrEmpty(_binderTemplateDefaultPath))
                    {
                        // The fallback file is FilePath\<logged-in user ID>\engage.opt, read only
                        // if it exists.
                        string common_path = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "FilePath", string.Empty);
                        string currentEngageFile = Path.Combine(common_path, KnowledgeCoach.Interface.CommonFunctions.LoggedInUserID, "engage.opt");
                        if (System.IO.File.Exists(currentEngageFile))
                        {
                            // Takes the path attribute of the first BINDER_TEMPLATE_DIR element.
                            // FirstOrDefault yields null when no such element exists, and
                            // GetAttribute is called on that result.
                            _binderTemplateDefaultPath = XElement.Load(currentEngageFile).Descendants("BINDER_TEMPLATE_DIR").FirstOrDefault().GetAttribute("path");
                            // A path that names no existing directory is discarded, so callers see
                            // either an existing directory or an empty string.
                            if (!System.IO.Directory.Exists(_binderTemplateDefaultPath))
                                _binderTemplateDefaultPath = string.Empty;
                        }
                    }
                }

                return _binderTemplateDefaultPath;
            }
        }

        /// <summary>
        /// Matches the number of OnProgressIncrease calls in UpdateBinderBaseOnTemplate: one per
        /// Workpaper element plus three at the end on both branches. For example, 5 workpapers give
        /// 8. KCMetaInfo must already be loaded.
        /// </summary>
        public int TotalProgressSteps()
        {
            // Counts only direct Workpaper children, the same set the update loop walks.
            return KCMetaInfo.Elements("Workpaper").Count() + 3;
        }

        /// <summary>
        /// Runs the whole update on a worker thread. Per-workpaper CannotProcessWarning is logged
        /// and the loop continues; any other exception ends the run and only its message is logged,
        /// which also skips the remaining progress calls.
        /// </summary>
        public async Task UpdateBinderBaseOnTemplate()
        {
            // Writes the session header before the try, so the log shows the binder even if the
            // update fails at once.
            _logContent.Append(@"--------------------------------------------------------------------------------------------------" + Environment.NewLine);
            _logContent.Append(@"Binder ID : " + this.BinderId + Environment.NewLine);
            _logContent.Append(@"Binder Name : " + this._binderName + Environment.NewLine);
            _logContent.Append(@"Update Time : " + DateTime.Now.ToString() + Environment.NewLine);
            try
            {
                // Binder services and XML work are synchronous, so the entire loop and the binder
                // reopen run inside Task.Run.
                await Task.Run(() =>
                {
                    BinderInfo binderInfo = new BinderInfo(this.BinderId);
                    BaseWorkpaperDefinitionList binderWorkpapers = DataStorage.GetWorkpapersForBinder(binderInfo);
                    WorkpaperInformationList nonAutoAppWorkpaperInfo = new WorkpaperInformationList();
                    // Loads workpaper information without an AutoApp for this binder from the
                    // local database. Its names take priority as display titles.
                    nonAutoAppWorkpaperInfo.DeSerialize(((IWorkpaperReferenceEngine)Factory.GetHostAppIntefaceObject()).GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(this.BinderId)));

                    // Display titles are computed up front so the main loop can sort by them. The
                    // dictionary is keyed by XElement reference, so each Workpaper element gets
                    // one entry.
                    Dictionary<XElement, string> displayNameMap = new Dictionary<XElement, string>();
                    foreach (XElement w in this.KCMetaInfo.Elements("Workpaper"))
                    {
                        string templateWorkpaperInstanceID = w.GetAttribute("WorkpaperGuid");
                        WorkpaperInformation nonAutoAppWp = nonAutoAppWorkpaperInfo.GetWorkpaperByInstanceID(templateWorkpaperInstanceID);
                        // Falls back from the Doc entry whose did matches the instance ID to the
                        // instance ID itself. For example, with no Doc match the title is the GUID
                        // string.
                        string titleFromKC = WMDocInfo.Descendants("Doc").Where(pred => pred.Element("did").Value.IsStringEqual(templateWorkpaperInstanceID)).FirstOrDefault()?.Element("name")?.Value ?? templateWorkpaperInstanceID;
                        string displayTitle = nonAutoAppWp?.WorkpaperName ?? titleFromKC;
                        displayNameMap.Add(w, displayTitle);
                    }

                    // Caches CheckApplicationContentCompatibility per template title ID, so the
                    // check runs once per title no matching how many workpapers share it.
                    Dictionary<string, bool> titlesCompatibilityMap = new Dictionary<string, bool>();
                    bool workpaperModified = false;
                    // Sorting by display title makes the per-workpaper log lines appear in
                    // alphabetical order.
                    foreach (XElement w in this.KCMetaInfo.Elements("Workpaper").OrderBy(w => { return displayNameMap[w]; }))
                    {
                        try
                        {
                            WorkpaperAssociation wpAssociationInfo = new WorkpaperAssociation(w.GetAttribute("AssociationName"));
                            int rfSettings = CommonFunctions.GetIntSafely(w.GetAttribute("RollForwardSettings"), 0);
                            string templateWorkpaperRefTag = w.GetAttribute("WorkpaperDefinitionID");
                            string templateWorkpaperTitleID = w.GetAttribute("TitleVersionID");
                            string templateWorkpaperInstanceID = w.GetAttribute("WorkpaperGuid");
                            string titleFromKC = WMDocInfo.Descendants("Doc").Where(pred => pred.Element("did").Value.IsStringEqual(templateWorkpaperInstanceID)).FirstOrDefault()?.Element("name")?.Value ?? templateWorkpaperInstanceID;
                            WorkpaperInformation nonAutoAppWp = nonAutoAppWorkpaperInfo.GetWorkpaperByInstanceID(templateWorkpaperInstanceID);
                            string displayTitle = displayNameMap[w];

                            //process title and other content
                            BaseTitleVersionData titleInfo = ContentLibrary.ContentLibrary.GetTitleVersion(templateWorkpaperTitleID);
                            // A title missing from the content library is still looked up as
                            // unknown only to build the warning text. The workpaper is then
                            // skipped through CannotProcessWarning.
                            if (titleInfo == null)
                            {
                                titleInfo = ContentLibrary.ContentLibrary.GetUnknownTitleVersion(templateWorkpaperTitleID);
                                throw new CannotProcessWarning("Template title " + (titleInfo?.Year ?? string.Empty) + " " + (titleInfo?.ShortNameDisplay ?? templateWorkpaperTitleID) + " not installed.");
                            }

                            // The first workpaper of a title records its compatibility; later ones
                            // reuse the cached result.
                            if (!titlesCompatibilityMap.ContainsKey(templateWorkpaperTitleID))
                            {
                                titlesCompatibilityMap.Add(templateWorkpaperTitleID, _binderService.CheckApplicationContentCompatibility(titleInfo));
                            }

                            if (!titlesCompatibilityMap[templateWorkpaperTitleID])
                            {
                                throw new CannotProcessWarning("Template title " + (titleInfo?.Year ?? string.Empty) + " " + (titleInfo?.ShortNameDisplay ?? templateWorkpaperTitleID) + " not installed.");
                            }

                            // A binder workpaper matches only when reference tag, title ID, data
                            // binding key and major container list all equal the template's
                            // values.
                            BaseWorkpaperDefinition binderWorkpaper = binderWorkpapers.FirstOrDefault(pred => pred.ReferenceTag.IsStringEqual(templateWorkpaperRefTag) &&
                                                                                                                    pred.TitleID.IsStringEqual(templateWorkpaperTitleID) &&
                                                                                                                    pred.DataBindingInfo.DataBindingKey.IsStringEqual(wpAssociationInfo.BindingInfo.DataBindingKey) &&
                                                                                                                    pred.DataBindingInfo.MajorContainerList.IsStringEqual(wpAssociationInfo.BindingInfo.MajorContainerList));
                            if (binderWorkpaper == null)
                            {
                                throw new CannotProcessWarning("Unable to find " + titleFromKC + " in target binder.");
                            }

                            // Workpapers the current user cannot edit are skipped with a warning
                            // before either update runs.
                            if (!Services.BinderServices.IsUserHasCurrentEditorRight(this.BinderId, binderWorkpaper.InstanceID.ToString()))
                            {
                                throw new CannotProcessWarning("Unable to process " + displayTitle + "; no current editor rights for this workpaper.");
                            }

                            // Returns 0 when roll-forward settings already match, a positive value
                            // when they were applied, and -1 on failure.
                            int rfResult = UpdateWorkpaperPropertiesWrapper(
                                binderWorkpaper,
                                templateWorkpaperInstanceID,
                                wpAssociationInfo,
                                templateWorkpaperRefTag,
                                templateWorkpaperTitleID,
                                rfSettings);

                            // Returns -1 on failure, 0 when nothing changed, and a positive count
                            // of changes (plus 100000 per step made visible) otherwise.
                            int psResult = UpdateWorkpaperProgramStepsWrapper(
                                binderWorkpaper,
                                binderInfo,
                                w,
                                displayTitle);

                            // Both results are checked only after both updates have run, so a
                            // roll-forward failure does not stop the program-step update.
                            if (rfResult < 0)
                            {
                                _logContent.Append("Unable to apply Roll forward settings to " + displayTitle + "." + Environment.NewLine);
                            }
                            else if (rfResult > 0)
                            {
                                _logContent.Append(displayTitle + ". Completed. Applied New roll forward settings." + Environment.NewLine);
                                workpaperModified = true;
                            }

                            // Program-step changes set workpaperModified but write no line here,
                            // because UpdateWorkpaperProgramSteps logs each step itself.
                            if (psResult < 0)
                            {
                                _logContent.Append("Unable to process " + displayTitle + "; no matching workpaper ID in target binder." + Environment.NewLine);
                            }
                            else if (psResult > 0)
                            {
                                workpaperModified = true;
                            }
                        }
                        catch (CannotProcessWarning cpe)
                        {
                            // Warnings end only the current workpaper; the loop continues with the
                            // next one.
                            _logContent.Append(cpe.Message + Environment.NewLine);
                        }
                        // Runs once per workpaper, including skipped ones, keeping the count in
                        // line with TotalProgressSteps.
                        OnProgressIncrease?.Invoke();
                    }

                    // Both branches invoke progress twice before the final call, so the total
                    // stays workpaper count plus three.
                    if (workpaperModified)
                    {
                        // Waits until the binder is open before closing it. Closing and reopening
                        // makes the binder pick up the changed files and data.
                        ClientServices.CheckAndWaitForOpenBinder(this.BinderId);
                        OnProgressIncrease?.Invoke();
                        // The one-second delays after close and open give the host time to finish
                        // each operation before the next step.
                        _binderService.CloseBinder(this.BinderId, false);
                        Task.Delay(1000).Wait();

                        OnProgressIncrease?.Invoke();
                        _binderService.OpenBinder(this.BinderId, _binderName, _binderPath, _licenseXml, false);
                        Task.Delay(1000).Wait();
                    }
                    else
                    {
                        // No reopen is needed, but the two progress ticks that reopen would have
                        // made are still reported.
                        OnProgressIncrease?.Invoke();
                        OnProgressIncrease?.Invoke();
                    }

                    OnProgressIncrease?.Invoke();
                });
            }
            catch (Exception ex)
            {
                // Errors outside the per-workpaper handler, including those from the binder
                // reopen, reach only the log.
                _logContent.Append(ex.Message + Environment.NewLine);
            }
        }

        //If return -1, failed
        //If return 0, do not do any update
        //Else refresh workpaper's content
        private int UpdateWorkpaperProgramStepsWrapper(BaseWorkpaperDefinition binderWorkpaper, IBinderInfo binderInfo, XElement templateWorkpaper, string displayName)
        {
            // recCount is returned unchanged when the workpaper has no program-step pane, meaning
            // nothing was updated.
            int recCount = 0;
            BaseWorkpaperDefinition st_wpd = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(binderWorkpaper.ReferenceTag, binderWorkpaper.TitleID);
            // A workpaper definition missing from the content library counts as a failure (-1),
            // not as "nothing to do".
            if (st_wpd == null)
                return -1;
            // Workpapers whose definition hides the program-step pane are skipped with 0.
            if (!st_wpd.ShowPSPane)
                return recCount;

            // The binder workpaper's other-info XML is required; an empty result counts as
            // failure.
            string binderWpOtherInfo = DataStorage.GetWorkpaperOtherInfo(binderInfo, binderWorkpaper.InstanceID);
            if (string.IsNullOrEmpty(binderWpOtherInfo))
                return -1;
            XElement binderWPOtherInfo = XElement.Parse(binderWpOtherInfo);
            XElement templateWPOtherInfo = XElement.Parse(templateWorkpaper.GetAttribute("WorkpaperOtherInfo"));

            // Titles with a wrapper map use their own collection key; others use PROGRAMSTEPS.
            OtherInfoMap map = WrapperOtherInfoMap.GetData(binderWorkpaper.TitleID);
            recCount = UpdateWorkpaperProgramSteps(binderWPOtherInfo, templateWPOtherInfo, displayName, map != null ? map.ObjectCollectionKeyToIdentifyProgramStep : "PROGRAMSTEPS");

            // binderWPOtherInfo is changed in place by UpdateWorkpaperProgramSteps and saved only
            // when the count is positive. A -1 result, even after partial edits, is never written.
            if (recCount > 0)
            {
                DataStorage.UpdateWorkpaperOtherInfo(binderInfo, binderWorkpaper.InstanceID, binderWPOtherInfo.ToString(), true);
                // Each step made visible adds 100000, so integer division shows whether any did.
                // For example, 100003 / 100000 = 1, which updates the modified date; 3 / 100000 =
                // 0, which does not.
                if (recCount / 100000 > 0)
                {
                    Factory.GetHostAppIntefaceObject().UpdateWorkpaperModifiedDate(CommonFunctions.LoggedComputerName,
                        new Guid(CommonFunctions.LoggedInUserID), new Guid(_lfrGuid), new Guid(_wmBinderGuid), binderWorkpaper.InstanceID, DateTime.UtcNow);
                }
            }
            return recCount;
        }

        /// <summary>
        /// Applies the template's roll-forward setting for one workpaper to the binder database,
        /// the binder's workpaper file and the host. Any exception is traced and reported as -1.
        /// </summary>
        private int UpdateWorkpaperPropertiesWrapper(BaseWorkpaperDefinition wp, string wpInstanceID, WorkpaperAssociation wpAssociationInfo, string wpRefTag, string wpTitleID, int rfSettings)
        {
            try
            {
                // Returns 0 when the stored setting already equals the template's value, so no
                // file or host update is done.
                if (DataStorage.GetRollforwardSettings(BinderId, wpRefTag, wpTitleID, wpAssociationInfo.BindingInfo.DataBindingKey) == rfSettings)
                    return 0;

                // File and host updates happen only when the database update reports affected
                // rows; otherwise its non-positive result is returned as is.
                int updateResult = DataStorage.UpdateRollforwardSettings(BinderId, wpRefTag, wpTitleID, wpAssociationInfo.BindingInfo.DataBindingKey, rfSettings);
                if (updateResult > 0)
                {
                    // Template files were extracted as {instance-id}.docx or .xlsx. The .xlsx name
                    // is used whenever the .docx is absent, without checking that it exists.
                    string templateWorkpaperFileName = Path.Combine(TEMPORARY_PATH, "{" + wpInstanceID + "}.docx");
                    if (!System.IO.File.Exists(templateWorkpaperFileName))
                        templateWorkpaperFileName = Path.Combine(TEMPORARY_PATH, "{" + wpInstanceID + "}.xlsx");

                    // The binder file is located the same way, by its own instance ID in the
                    // binder folder.
                    string binderWorkpaperFileName = Path.Combine(_binderPath, "{" + wp.InstanceID.ToString() + "}.docx");
                    if (!System.IO.File.Exists(binderWorkpaperFileName))
                        binderWorkpaperFileName = Path.Combine(_binderPath, "{" + wp.InstanceID.ToString() + "}.xlsx");


                    updateResult = UpdateWorkpaperProperties(templateWorkpaperFileName, binderWorkpaperFileName, rfSettings);

                    // Reads the rollforward value from the Doc entry whose did matches the
                    // template instance ID. A missing entry or a non-numeric value throws and is
                    // caught below as -1.
                    int csRefreshContent = int.Parse(WMDocInfo.Descendants("did").Where(did => did.Value.IsStringEqual(wpInstanceID)).First().Parent.Element("rollforward").Value);
                    Factory.GetHostAppIntefaceObject().UpdateWorkpaperRollForwardSettings(CommonFunctions.LoggedComputerName, new Guid(CommonFunctions.LoggedInUserID), new Guid(_lfrGuid), new Guid(_wmBinderGuid), wp.InstanceID, csRefreshContent);
                }
                return updateResult;
            }
            catch (Exception ex)
            {
                // Failures are traced only; the caller logs a generic roll-forward failure for the
                // workpaper.
                GaldalinTrace.WriteException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Copies seven boolean custom properties from the template workpaper file to the binder
        /// file, then stores rfSettings as _KCRefreshContent. Returns 1 on success and -1 on any
        /// exception.
        /// </summary>
        public int UpdateWorkpaperProperties(string templateWorkpaperFileName, string binderWorkpaperFileName, int rfSettings)
        {
            // Every name is copied whether or not the template sets it; whatever
            // GetCustomDataProperty returns is written as is.
            List<string> allPossibleProperties = new List<string>() { "UseRFSetting", "keepResponses", "ResetResponses", "mergePriorRowCustomization", "KeepAuditProgam", "KeepCustomProgram", "KeepModifications" };
            try
            {
                foreach (string pn in allPossibleProperties)
                {
                    object propertyValue = _binderService.GetCustomDataProperty(templateWorkpaperFileName, pn, CDPTypes.BoolType);
                    _binderService.SetCustomDataProperty(binderWorkpaperFileName, pn, propertyValue, CDPTypes.BoolType);
                }
                // Written after the boolean properties, so a failure partway leaves earlier
                // properties already copied while still returning -1.
                _binderService.SetCustomDataProperty(binderWorkpaperFileName, "_KCRefreshContent", rfSettings, CDPTypes.IntType);
                return 1;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Merges program steps from the template's object collection into the binder's, editing
        /// binderWorkpaperOtherInfo in place. Returns the number of property or step changes, plus
        /// 100000 for each step that becomes visible in the workpaper, or -1 on any exception.
        /// </summary>
        public int UpdateWorkpaperProgramSteps(XElement binderWorkpaperOtherInfo, XElement templateWorkpaperOtherInfo, string displayName, string programStepKey)
        {
            int recCount = 0;
            try
            {
                // Collections are oc elements whose k attribute equals programStepKey; a template
                // without one yields 0 changes.
                XElement templateWorkpaperProgramStepCollection = templateWorkpaperOtherInfo.Descendants("oc").FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(programStepKey));
                if (templateWorkpaperProgramStepCollection == null)
                    return recCount;

                // If the binder has no such collection, an empty one is added under its first
                // workpaper element, so new steps have somewhere to go.
                XElement workpaperPSCollection = binderWorkpaperOtherInfo.Descendants("oc").FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(programStepKey));
                if (workpaperPSCollection == null)
                {
                    // The key is inserted into XML text unescaped, so a key containing a quote or
                    // angle bracket would fail to parse and return -1.
                    workpaperPSCollection = XElement.Parse(@"<oc k=""" + programStepKey + @""" />");
                    binderWorkpaperOtherInfo.Descendants("workpaper").First().Add(workpaperPSCollection);
                }
                // Steps are o elements matched to binder steps by their k attribute.
                foreach (XElement templatePSObject in templateWorkpaperProgramStepCollection.Descendants("o"))
                {

                    IEnumerable<XElement> templatePSObjectProperties = templatePSObject.Descendants("p");
                    XElement workpaperPSObject = workpaperPSCollection.Descendants("o").FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(templatePSObject.GetAttribute("k")));

                    // A step counts as custom when the template has an isuserentry property whose
                    // value is true.
                    bool customStep = templatePSObjectProperties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("isuserentry") && pred.GetAttribute("v").IsStringEqual("true")) != null;

                    // An existing binder step is updated only while it is hidden; a step not found
                    // in the binder is copied in the else branch.
                    if (workpaperPSObject != null)
                    {
                        IEnumerable<XElement> workpaperPSObjectProperties = workpaperPSObject.Descendants("p");

                        // Despite its name, this reads the visible property of the binder's step,
                        // not the template's.
                        XElement templatePSObjectProperty_Visible = workpaperPSObjectProperties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual("visible"));

                        // A missing visible property counts as visible for custom steps and hidden
                        // for other steps.
                        bool originalVisibleStatus = false;
                        if (templatePSObjectProperty_Visible == null)
                        {
                            if (customStep)
                                originalVisibleStatus = true;
                        }
                        else
                        {
                            originalVisibleStatus = templatePSObjectProperty_Visible.GetAttribute("v").GetBoolSafely(false);
                        }

                        // Steps already visible in the binder are left untouched, preserving the
                        // user's edits.
                        if (!originalVisibleStatus)
                        {
                            // Updates one property of the binder step from the template and
                            // returns (new value, previous value). Empty strings mean no value,
                            // and recCount is increased once per handled property.
                            Func<string, Tuple<string, string>> processProperty = (propertyName) =>
                            {
                                string originalWorkpaperProperty = "";
                                string newWorkpaperProperty = "";
                                XElement templatePSObjectProperty = templatePSObjectProperties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(propertyName));
                                // When the template has the property, it is copied into the binder
                                // step or overwrites the existing v value.
                                if (templatePSObjectProperty != null)
                                {
                                    recCount++;

                                    XElement workpaperPSObjectProperty = workpaperPSObjectProperties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(propertyName));
                                    if (workpaperPSObjectProperty == null)
                                    {
                                        // The property is cloned by reparsing its text, so the
                                        // template element is not moved out of the template tree.
                                        XElement newWorkpaperPSObjectProperty = XElement.Parse(templatePSObjectProperty.ToString());
                                        workpaperPSObject.Add(newWorkpaperPSObjectProperty);
                                    }
                                    else
                                    {
                                        originalWorkpaperProperty = workpaperPSObjectProperty.GetAttribute("v");
                                        workpaperPSObjectProperty.SetAttributeValue("v", templatePSObjectProperty.GetAttribute("v"));
                                    }

                                    newWorkpaperProperty = templatePSObjectProperty.GetAttribute("v");
                                    // When a step becomes visible, the IsDeleted markers are
                                    // removed from it and from every ancestor, first along the prk
                                    // chain and then along the pk chain. Each walk stops at an
                                    // empty key or at a key with no matching step.
                                    if (propertyName.IsStringEqual("visible") && newWorkpaperProperty.IsStringEqual("True"))
                                    {
                                        string pk = workpaperPSObject.GetAttribute("k");
                                        string currentK = pk;
                                        // For example, a step with prk = A where A has no prk
                                        // clears IsDeleted on the step and on A, then stops.
                                        while (!string.IsNullOrEmpty(currentK))
                                        {
                                            XElement fatherElement = workpaperPSCollection.Descendants("o")?.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(currentK));
                                            if (fatherElement == null)
                                                break;
                                            fatherElement.Descendants("p").Where(p => p.GetAttribute("k").IsStringEqual("IsDeleted")).Remove();
                                            currentK = fatherElement.GetAttribute("prk");
                                        }

                                        // The second walk starts again from the step itself and
                                        // follows pk instead of prk.
                                        string currentPK = pk;
                                        while (!string.IsNullOrEmpty(currentPK))
                                        {
                                            XElement fatherElement = workpaperPSCollection.Descendants("o")?.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(currentPK));
                                            if (fatherElement == null)
                                                break;
                                            fatherElement.Descendants("p").Where(p => p.GetAttribute("k").IsStringEqual("IsDeleted")).Remove();
                                            currentPK = fatherElement.GetAttribute("pk");
                                        }
                                    }
                                }
                                else if (customStep && propertyName.IsStringEqual("visible"))
                                {
                                    // A custom step whose template has no visible property becomes
                                    // visible by removing the binder's visible property, because a
                                    // missing property means visible for custom steps.
                                    recCount++;

                                    XElement workpaperPSObjectProperty = workpaperPSObjectProperties.FirstOrDefault(pred => pred.GetAttribute("k").IsStringEqual(propertyName));
                                    if (workpaperPSObjectProperty != null)
                                    {
                                        originalWorkpaperProperty = workpaperPSObjectProperty.GetAttribute("v");
                                        // The previous value is recorded before removal so the
                                        // caller can tell whether visibility changed.
                                        workpaperPSObjectProperty.Remove();
                                    }
                                    else
                                    {
                                        originalWorkpaperProperty = "True";
                                    }
                                    newWorkpaperProperty = "True";
                                }
                                // Item1 is the new value and Item2 the previous one. Both stay
                                // empty when neither branch applies.
                                return new Tuple<string, string>(newWorkpaperProperty, originalWorkpaperProperty);
                            };

                            // Name and description are processed before visible, so the log label
                            // uses the updated text.
                            Tuple<string, string> nameUpdateStatus = processProperty("name");
                            Tuple<string, string> descriptionUpdateStatus = processProperty("description");
                            Tuple<string, string> visibleUpdateStatus = processProperty("visible");

                            // The label is the new name or, failing that, the description run
                            // through descriptionStr. It is quoted only when non-empty.
                            string nameString = string.IsNullOrEmpty(nameUpdateStatus.Item1) ? descriptionStr(descriptionUpdateStatus.Item1) : nameUpdateStatus.Item1;
                            if (!string.IsNullOrEmpty(nameString))
                            {
                                nameString = "\"" + nameString + "\"";
                            }

                            if (customStep)
                            {
                                // A step counts as added when the visible value changed and is now
                                // True. It adds 100000 so the wrapper can detect visibility
                                // changes separately from ordinary edits.
                                if (visibleUpdateStatus.Item1 != visibleUpdateStatus.Item2 && visibleUpdateStatus.Item1.IsStringEqual("True"))
                                {
                                    _logContent.Append(displayName + ". Completed. Custom Steps " + nameString + " Added to the workpaper" + Environment.NewLine);
                                    // For example, a hidden custom step whose name and visible
                                    // property were updated returns 2 + 100000 for this step.
                                    recCount += 100000;
                                }
                                else if (visibleUpdateStatus.Item1.IsStringEqual("False"))
                                    _logContent.Append(displayName + ". Completed. Custom Steps " + nameString + " Updated in Library" + Environment.NewLine);
                            }
                            else
                            {
                                if (visibleUpdateStatus.Item1 != visibleUpdateStatus.Item2 && visibleUpdateStatus.Item1.IsStringEqual("True"))
                                {
                                    _logContent.Append(displayName + ". Completed. MELRILIX Steps " + nameString + " Added to the workpaper" + Environment.NewLine);
                                    recCount += 100000;
                                }
                                else if (visibleUpdateStatus.Item1.IsStringEqual("False"))
                                    _logContent.Append(displayName + ". Completed. MELRILIX Steps " + nameString + " Updated in Library" + Environment.NewLine);
                            }
                        }
                    }
                    else
                    {

                        // The new step counts as one change before any visibility bonus.
                        recCount++;
                        XElement newWorkpaperPSObject = XElement.Parse(templatePSObject.ToString());
                        // The template step is copied without its Assertion, SIGNOFF, Risks and
                        // COMMENT properties, so only the step definition reaches the binder.
                        newWorkpaperPSObject.Descendants("p").Where(pred => pred.GetAttribute("k").IsStringEqual("Assertion")).Remove();
                        newWorkpaperPSObject.Descendants("p").Where(pred => pred.GetAttribute("k").IsStringEqual("SIGNOFF")).Remove();
                        newWorkpaperPSObject.Descendants("p").Where(pred => pred.GetAttribute("k").IsStringEqual("Risks")).Remove();
                        newWorkpaperPSObject.Descendants("p").Where(pred => pred.GetAttribute("k").IsStringEqual("COMMENT")).Remove();

                        workpaperPSCollection.Add(newWorkpaperPSObject);

                        IEnumerable<XElement> questionaireProperties = newWorkpaperPSObject.Descendants("p");
                        string pName = questionaireProperties.Where(pred => pred.GetAttribute("k").IsStringEqual("name")).FirstOrDefault()?.GetAttribute("v") ?? string.Empty;
                        string pDescription = questionaireProperties.Where(pred => pred.GetAttribute("k").IsStringEqual("description")).FirstOrDefault()?.GetAttribute("v") ?? string.Empty;
                        string nameString = string.IsNullOrEmpty(pName) ? descriptionStr(pDescription) : pName;
                        if (!string.IsNullOrEmpty(nameString))
                        {
                            nameString = "\"" + nameString + "\"";
                        }

                        // The visible property of the copied step decides whether the new step is
                        // logged as appearing in the workpaper.
                        XElement pVisible = questionaireProperties.Where(pred => pred.GetAttribute("k").IsStringEqual("visible")).FirstOrDefault();
                        if (customStep)
                        {
                            // Custom steps are visible unless visible is present with another
                            // value, matching the missing-means-visible rule above.
                            if (pVisible == null || pVisible.GetAttribute("v").IsStringEqual("True"))
                            {
                                _logContent.Append(displayName + ". Completed. Customs Steps " + nameString + " Added to Library and Workpaper" + Environment.NewLine);
                                recCount += 100000;
                            }
                            else
                            {
                                _logContent.Append(displayName + ". Completed. Customs Steps " + nameString + " Added to Library" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            // Non-custom steps count as visible only when visible is present and
                            // not False; without it they are added silently with no bonus.
                            if (pVisible != null && !pVisible.GetAttribute("v").IsStringEqual("False"))
                            {
                                _logContent.Append(displayName + ". Completed. MELRILIX Steps " + nameString + " Updated to Library and Workpaper" + Environment.NewLine);
                                recCount += 100000;
                            }

                        }

                    }
                }
                // Edits made before an exception stay in the XML, but the -1 return keeps the
                // wrapper from saving them.
                return recCount;
            }
            catch (Exception ex)
            {
                // Any exception is traced and reported as -1, which the caller logs as a missing
                // matching workpaper.
                GaldalinTrace.WriteException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Writes the session log to a fixed file name under the log path, opens it in Notepad,
        /// blocks until Notepad exits, and then deletes the file. Without a log path it does
        /// nothing.
        /// </summary>
        public async Task ShowDialogSessionLog()
        {
            if (string.IsNullOrEmpty(_logPath))
            {
                return;
            }

            // The fixed file name is overwritten on each call, and the file is removed again after
            // viewing.
            string logPath = Path.Combine(_logPath, INSTANCE_LOG_FILENAME);
            await Task.Run(() =>
            {
                System.IO.File.WriteAllText(logPath, _logContent.ToString());
            });
            // WaitForExit blocks the calling thread after the await, so the delete runs only once
            // the user has closed Notepad.
            Process.Start("notepad.exe", logPath).WaitForExit();
            System.IO.File.Delete(logPath);
        }

        /// <summary>
        /// Appends the session log to a versioned log file and deletes the extracted template
        /// folder. Both steps are skipped when no log path is known.
        /// </summary>
        public async Task CleanUpAndWriteToSuperLog()
        {
            await Task.Run(() =>
            {
                if (string.IsNullOrEmpty(_logPath))
                {
                    return;
                }

                // The cumulative file name includes the product version, so each version keeps its
                // own history.
                string superLogPath = Path.Combine(_logPath, "ApplyTemplateLog_" + CommonFunctions.GetProductVersionToString() + ".txt");
                System.IO.File.AppendAllText(superLogPath, _logContent.ToString());

                // Read-only flags are cleared on every file first so DeleteReadOnly can remove the
                // whole folder.
                if (System.IO.Directory.Exists(TEMPORARY_PATH))
                {
                    SetAttributeNormal(new DirectoryInfo(TEMPORARY_PATH));
                    TEMPORARY_PATH.DeleteReadOnly();
                }
            });
        }

        /// <summary>
        /// Returns the title version IDs used by both the template and the binder. IDs are trimmed
        /// and upper-cased on both sides so the match ignores case and whitespace, and each ID
        /// appears once.
        /// </summary>
        public async Task<List<string>> CommonTitleIdsInTemplateAndBinder(XElement templateKcXml, BinderInfo binderInfo)
        {
            return await Task.Run(() =>
            {
                // Only direct Workpaper children of the given XML are read, not KCMetaInfo.
                HashSet<string> templateTitleIds = new HashSet<string>(templateKcXml.Elements("Workpaper").Select(wp => wp.GetAttribute("TitleVersionID").Trim().ToUpper()));
                return new HashSet<string>(DataStorage.GetWorkpapersForBinder(binderInfo).Select(wp => { return wp.TitleID.Trim().ToUpper(); })).Intersect(templateTitleIds).ToList();
            });
        }

        /// <summary>
        /// Extracts the template package into TEMPORARY_PATH and loads KC.xml and Doc.btr. Any
        /// failure is traced and swallowed, so callers must inspect KCMetaInfo and WMDocInfo to
        /// learn whether loading worked.
        /// </summary>
        public async Task LoadMetaInfoFromTemplateFile(string templateFilePath)
        {
            try
            {
                // Clears leftovers from an earlier session so the extracted files and the later
                // file lookups reflect only this template.
                if (System.IO.Directory.Exists(TEMPORARY_PATH))
                {
                    SetAttributeNormal(new DirectoryInfo(TEMPORARY_PATH));
                    TEMPORARY_PATH.DeleteReadOnly();
                }
                // Stops loading if the old folder survived deletion, rather than mixing old and
                // new files.
                if (System.IO.Directory.Exists(TEMPORARY_PATH))
                {
                    throw new Exception(TEMPORARY_PATH + " cannot be deleted");
                }
                // The unzip runs on a worker thread; its exception is captured and rethrown here
                // so the outer handler traces it.
                IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();
                Exception exZip = null;
                await Task.Run(() =>
                {
                    try
                    {
                        zipProvider.UnZip(templateFilePath, "*", TEMPORARY_PATH, "TEMPLATE_ZIP_PASSWORD", false);
                    }
                    catch (Exception ex)
                    {
                        exZip = ex;
                    }
                });
                // The rethrow sends a failed extraction to the outer catch, which leaves both XML
                // properties unchanged.
                if (exZip != null)
                    throw exZip;

                // Both files must exist in the extracted root, or the load is aborted.
                string kcXmlFile = Path.Combine(TEMPORARY_PATH, "KC.xml");
                string wmDocFile = Path.Combine(TEMPORARY_PATH, "Doc.btr");
                if (!System.IO.File.Exists(kcXmlFile))
                    throw new Exception(kcXmlFile + " not exists");
                if (!System.IO.File.Exists(wmDocFile))
                    throw new Exception(wmDocFile + " not exists");

                KCMetaInfo = await Task.Run(() =>
                {
                    return XElement.Load(kcXmlFile);
                });

                WMDocInfo = await Task.Run(() =>
                {
                    return XElement.Load(wmDocFile);
                });

                //If there's >>"WorkpaperContentObjectProperty" that has attributes<<true; otherwise false.
                IsTemplateOlderVersion = true;

                // KCMetaInfo is reassigned just above; a null leaves IsTemplateOlderVersion at
                // true.
                if (KCMetaInfo == null)
                    return;
                // For example, a template whose WorkpaperContentObjectProperty elements carry no
                // attributes gives false.
                IsTemplateOlderVersion = KCMetaInfo.Descendants("WorkpaperContentObjectProperty").Any(pred => pred.HasAttributes);

            }
            catch (Exception ex)
            {
                // The exception is traced only; the method still completes normally for its
                // caller.
                GaldalinTrace.WriteException(ex);
                return;
            }
        }

        /// <summary>
        /// Recursively clears attributes on all files below the directory, children first.
        /// Directories themselves keep their attributes.
        /// </summary>
        private void SetAttributeNormal(DirectoryInfo di)
        {
            foreach (DirectoryInfo dir in di.GetDirectories())
                SetAttributeNormal(dir);
            foreach (FileInfo file in di.GetFiles())
                file.Attributes = FileAttributes.Normal;
        }

        /// <summary>
        /// Uses the engagement common path, or the registry PfxsdPath value when that is empty. An
        /// empty result turns off both log writers.
        /// </summary>
        private void GetLogPath()
        {
            _logPath = ClientServices.GetEngagementInformation("commonpath");
            if (string.IsNullOrEmpty(_logPath))
            {
                _logPath = RegistryHelper.GetStringSafely(RegKeys.HKLM_ENGAGEMENT30, "PfxsdPath", string.Empty);
            }
        }

        /// <summary>
        /// Turns a stored description into plain text for log labels. Plain strings are returned
        /// unchanged; OPENXML# strings are parsed as XML and their matching descendant values
        /// joined.
        /// </summary>
        private string descriptionStr(string str)
        {
            // Returns input without the OPENXML# prefix as is, including an empty string.
            if (!str.StartsWith("OPENXML#"))
            {
                return str;
            }

            // The XML is the text between the OPENXML# prefix and the last ACTUALTEXT# marker. A
            // prefixed string without that marker makes Substring throw, which the caller's
            // handler turns into -1.
            int index = str.LastIndexOf("ACTUALTEXT#");
            System.Xml.Linq.XElement xcontent = XElement.Parse(str.Substring("OPENXML#".Length, index - "OPENXML#".Length));

            StringBuilder sb = new StringBuilder();

            // The values of the selected descendants are joined in document order with no
            // separator.
            foreach (var element in xcontent.Descendants(t))
            {
                sb.Append(element.Value);
            }

            return sb.ToString();
        }
    }
}
