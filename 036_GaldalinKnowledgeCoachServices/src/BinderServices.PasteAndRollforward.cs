/*
 * Pastes workpapers from one binder into another and handles the binder updates that follow a
 * rollforward, as one part of a partial service class. PasteWorkpapers reads the paste request XML
 * and checks that all found workpapers share one title. It then takes the user through
 * compatibility, open-file, reference and options steps, copies data, settings and files for each
 * accepted workpaper, and reopens the target binder. The rollforward methods build a map from each
 * binder title to a chosen latest version, usually through a selector dialog, and can pass that
 * map as XML between calls. They then close and reopen the binder with a license XML marked to
 * skip the current-editor check. Two template methods export a binder's data to a file and build a
 * new binder's data from such a file.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Timers;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;

using DevComponents.DotNetBar;
using Galdalin.CommonControls;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Configuration;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.WorkpaperManager;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services.BdsUtility;
using Galdalin.KnowledgeCoach.Services.UI;
namespace Galdalin.KnowledgeCoach.Services
{
    public partial class BinderServices : Galdalin.CommonLibrary.IKCService
    {
        #region Implementation of Paste Workpaper..

        //management pack start
        public string PasteWorkpapers(string sourceBinderId, string sourceBinderPath, string targetBinderId, string targetBinderName, string targetBinderPath, string copyWorkpaperesXml, string licenceXML)
        {
            // The using block disposes the FunctionTimer on every exit path, including the early
            // return below and the path through the catch.
            using (new FunctionTimer())
            {
                try
                {
                    // A false result ends the paste before anything is read or changed, and the
                    // caller gets the same empty string it would get on failure.
                    if (!CheckAndResolveDuplicateWorkpapers(targetBinderId, false))
                    {
                        return string.Empty;
                    }

                    // Both binder descriptors carry only an ID and a path; the other two
                    // constructor arguments are empty strings.
                    IBinderInfo sourceBinderInfo = new BinderInfo(sourceBinderId, string.Empty, sourceBinderPath, string.Empty);
                    IBinderInfo targetBinderInfo = new BinderInfo(targetBinderId, string.Empty, targetBinderPath, string.Empty);
                    List<PasteWorkpaperInfo> tobePastewpList = new List<PasteWorkpaperInfo>();
                    BaseWorkpaperDefinitionList incompatibleWorkpapers = new BaseWorkpaperDefinitionList();
                    BaseWorkpaperDefinitionList targetWpList = null;
                    BaseWorkpaperDefinitionList sourceWpList = null;
                    BaseWorkpaperDefinitionList tobeCopiedWpList = new BaseWorkpaperDefinitionList();
                    WorkpaperManager.WorkpaperManager wpMgr = new WorkpaperManager.WorkpaperManager();
                    DataRetentionSettings rollforwardSettings = new DataRetentionSettings();
                    DataRetentionSettings userinputRollforwardSettings = new DataRetentionSettings();
                    // continueLoopFlag gates every later stage. The stage that clears it also sets
                    // failedReason, and each later stage is then skipped.
                    bool continueLoopFlag = true;
                    XmlDocument doc = null;
                    int rfSettingsInt = 0;
                    string dbtwise = string.Empty;
                    string datBindingDestKey = string.Empty;
                    string command = string.Empty;
                    string titleID = string.Empty;
                    bool IsCoreWpBDProcess = false;
                    bool changeDefReq = false;
                    // Starts true and turns false as soon as any pasted workpaper's content
                    // definition has the Native render type. The paste options dialog is shown
                    // only when it is false.
                    bool recalculateRequired = true;
                    // Holds whether the target binder had no titles before the paste, so that
                    // title data saved for the paste can be deleted again if nothing is copied.
                    bool isTargetBinderData = false;
                    bool isBinderChanged = false;
                    // Stays 0 unless a stage fails. Among the reasons set in this method, only 1
                    // (title mismatch) has a message in the final switch; cancellations and the
                    // missing-reference case end without one.
                    int failedReason = 0;
                    //reload titles before paste.
                    ContentLibrary.ContentLibrary.GetTitleVersions();
                    // Check is Target Binder Has Title
                    isTargetBinderData = DataStorage.GetBinderTitles(targetBinderInfo).Count == 0;

                    // Both lists are loaded once and then searched by instance ID in the loops
                    // below.
                    targetWpList = DataStorage.GetWorkpapersForBinder(targetBinderInfo);
                    sourceWpList = DataStorage.GetWorkpapersForBinder(sourceBinderInfo);

                    XmlDocument paste_wps_xml = new XmlDocument();

                    // Malformed request XML throws here and reaches the catch, so the method
                    // returns an empty string.
                    paste_wps_xml.LoadXml(copyWorkpaperesXml);

                    // Selects only the direct children of the root element that are named wpdefn.
                    XmlNodeList wpList = paste_wps_xml.DocumentElement.SelectNodes("wpdefn");

                    // to be copied workpapers fetch from xml..
                    foreach (XmlElement wpdefn in wpList)
                    {
                        // Each element becomes a PasteWorkpaperInfo that holds the source ID, the
                        // target ID and the source name used below.
                        PasteWorkpaperInfo pwpi = new PasteWorkpaperInfo(wpdefn);

                        //if its empty guid , there is no case of duplication to be resolved, else paste Definition would handle...
                        if (pwpi.TargetWorkpaperID == System.Guid.Empty)
                        {
                            // An empty target ID means no new ID was assigned during duplicate
                            // resolution, so the workpaper keeps its source instance ID in the
                            // target binder.
                            pwpi.TargetWorkpaperID = pwpi.SourceWorkpaperID;
                        }

                        // Every entry goes into this list even when its source workpaper is not
                        // found. Such entries are written to the returned XML instead of being
                        // copied.
                        tobePastewpList.Add(pwpi);
                        // get workpaper instance from workpaper list..
                        BaseWorkpaperDefinition tobePasteWorkpaper = sourceWpList.SearchBasedOnInstanceId(pwpi.SourceWorkpaperID);

                        //addded for name display in dialogs..
                        if (tobePasteWorkpaper != null)
                        {
                            //in case of dstr workpaper.. the instance id's may not be matching ..we need to replace it with what is coming in paste xml..
                            tobePasteWorkpaper.WorkpaperName = pwpi.SourceWorkpaperName;
                            // if wp instance is available- add workpaper..
                            ((List<BaseWorkpaperDefinition>)tobeCopiedWpList).Add(tobePasteWorkpaper);
                            // Looks up the content library's definition by reference tag and
                            // title. This is used only to read the render type.
                            BaseWorkpaperDefinition contentWpDef = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(tobePasteWorkpaper.ReferenceTag, tobePasteWorkpaper.TitleID);

                            if ((contentWpDef != null) && (contentWpDef.WorkpaperRenderType == WorkpaperRenderType.Native))
                            {
                                // One Native workpaper clears the flag for the whole paste. For
                                // example, pasting three workpapers where only one is Native still
                                // brings up the options dialog.
                                recalculateRequired = false;
                            }
                        }
                    }

                    //soruce and target title validation..
                    foreach (BaseWorkpaperDefinition tobeCopiedwp in tobeCopiedWpList)
                    {
                        // Searches the source list again by the instance ID of an entry taken from
                        // that same list.
                        BaseWorkpaperDefinition tobePasteWorkpaper = sourceWpList.SearchBasedOnInstanceId(tobeCopiedwp.InstanceID);
                        // The first workpaper's title becomes the reference. If no requested
                        // workpaper was found in the source, this loop runs zero times and titleID
                        // stays empty.
                        if (titleID == string.Empty)
                        {
                            titleID = tobePasteWorkpaper.TitleID;
                        }
                        // The comparison trims and upper-cases both sides, so " abc " and "ABC"
                        // count as the same title.
                        if (titleID.Trim().ToUpper() != tobePasteWorkpaper.TitleID.Trim().ToUpper())
                        {
                            continueLoopFlag = false;
                            failedReason = 1; //Title Missmatch...
                            // The loop stops at the first mismatch. Reason 1 later shows the title
                            // mismatch warning and leads to deleting the target title data if it
                            // was added.
                            break;
                        }
                    }

                    if (continueLoopFlag)
                    {
                        // Holds every content definition for the shared title, which is handed to
                        // the incompatibility check.
                        BaseWorkpaperDefinitionList AllTobeCopiedWpList = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);

                        //Import Binder Title Into Target Binder, If Title Is Not Available In Target Binder
                        if (isTargetBinderData)
                        {
                            // The title is saved into an empty target before validation. If
                            // nothing ends up copied, the deletion near the end undoes this.
                            DataStorage.SaveBinderData(targetBinderInfo);
                        }

                        // Workpapers in the returned list are left out of the copy loop and
                        // reported back in the result XML by target ID.
                        incompatibleWorkpapers = GetAllInvalidWorkpaperForPaste(sourceBinderId, targetBinderId, sourceWpList, targetWpList, tobeCopiedWpList, AllTobeCopiedWpList, tobePastewpList);

                        if (incompatibleWorkpapers.Count > 0)
                        {
                            // Updates Tool Tip Information From File..
                            UpdateWorkpaperDefinitionWithIndex(sourceBinderId, incompatibleWorkpapers);
                            // DisableSkip is set only when every found workpaper is incompatible,
                            // for example 2 incompatible out of 2 found.
                            bool DisableSkipConditionallyFlag = incompatibleWorkpapers.Count == tobeCopiedWpList.Count;
                            CompatiblityWarning compatibleWarningDlg = new CompatiblityWarning(incompatibleWorkpapers, titleID);
                            compatibleWarningDlg.DisableSkip = DisableSkipConditionallyFlag;
                            // Only Cancel stops the paste, with reason 4; any other dialog result
                            // lets it go on.
                            if (compatibleWarningDlg.ShowDialog() == DialogResult.Cancel)
                            {
                                continueLoopFlag = false;
                                failedReason = 4; //compatibility warning cancelled...
                            }
                        }
                    }

                    if (continueLoopFlag)
                    {
                        // The user must confirm with OK before files are touched. Cancel ends the
                        // paste with reason 5.
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_UpdateWp_CloseAll"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                        {
                            continueLoopFlag = false;
                            failedReason = 5; //warning for file being opened..
                        }
                    }

                    if (continueLoopFlag)
                    {
                        // A false result ends the paste with reason 6. This check runs against the
                        // target binder using the list of found workpapers.
                        if (!DoCompatibilityCheck(targetBinderId, targetBinderPath, tobeCopiedWpList, false, null))
                        {
                            //"Missing Referenced Document and Hence Could Not Activate Linked Documents."
                            continueLoopFlag = false;
                            failedReason = 6; //documentreference missing....
                        }
                    }

                    //if copied workpapers count not same as Incompatible workpapers List , show RF and Issue Options UI.
                    if (continueLoopFlag && (incompatibleWorkpapers.Count != tobePastewpList.Count) && !recalculateRequired)
                    {
                        //management pack start
                        PasteWorkpaper userInputsDlg = new PasteWorkpaper(titleID, targetBinderPath, licenceXML);
                        //management pack end
                        if (userInputsDlg.ShowDialog() == DialogResult.OK)
                        {
                            // Results are read only after OK. When this dialog is not shown,
                            // rfSettingsInt stays 0 and changeDefReq stays false, so every pasted
                            // workpaper gets settings value 0.
                            userinputRollforwardSettings = userInputsDlg.RFSettings;
                            //Need to do RFSettings as apply to all workpapers
                            {
                                // Starts from the default update-workpaper bits and overlays only
                                // three user choices (sign-off, retained data and type) before
                                // packing them into one int. Every other setting keeps its
                                // default.
                                rollforwardSettings = new DataRetentionSettings();
                                rollforwardSettings.ReadFromBit(DataRetentionSettings.GetUpdateWorkpaperDefaultRFSettings());
                                rollforwardSettings.KeepSignOff = userinputRollforwardSettings.KeepSignOff;
                                rollforwardSettings.RFRetainData = userinputRollforwardSettings.RFRetainData;
                                rollforwardSettings.Type = userinputRollforwardSettings.Type;

                                rfSettingsInt = rollforwardSettings.GetBitValue();
                            }
                            // When true, the copy loop replaces RFRetainData for each workpaper
                            // with that workpaper's own source value before writing settings.
                            changeDefReq = userInputsDlg.UseRollForwardSettings;
                        }
                        else
                        {
                            // Cancelling the options dialog ends the paste with reason 7.
                            continueLoopFlag = false;
                            failedReason = 7; //paste options cancelled...
                        }
                    }

                    if (continueLoopFlag)
                    {
                        // The result document exists only when every check passed. Otherwise doc
                        // stays null and the method returns an empty string.
                        doc = new XmlDocument();
                        XmlElement pasteXml = null;
                        XmlElement rootElement = (XmlElement)doc.CreateElement("wpdefnlist");

                        doc.AppendChild(rootElement);

                        // Looks up the same title's content definitions as before; the reference
                        // tag indexer below selects from them.
                        BaseWorkpaperDefinitionList getWorkPapersDef = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);
                        //paste workpapers..
                        foreach (PasteWorkpaperInfo tobePasteWorkpaperInfo in tobePastewpList)
                        {
                            // Entries whose source workpaper was not found are reported with their
                            // target ID in the else branch.
                            if (tobeCopiedWpList.SearchBasedOnInstanceId(tobePasteWorkpaperInfo.SourceWorkpaperID) != null)
                            {
                                BaseWorkpaperDefinition wpDef = sourceWpList.SearchBasedOnInstanceId(tobePasteWorkpaperInfo.SourceWorkpaperID);
                                if (!incompatibleWorkpapers.Contains(wpDef))
                                {
                                    // A null result means the title's content lacks this reference
                                    // tag. That workpaper is then neither copied nor reported in
                                    // the result XML.
                                    BaseWorkpaperDefinition tobeCopiedWorkpaper = getWorkPapersDef[wpDef.ReferenceTag];
                                    //Paste Only Those Workpapers Which Titles Available In Target Content...
                                    if (tobeCopiedWorkpaper != null)
                                    {
                                        // A pipe-joined string in this order: binding key twice,
                                        // customized flag, used flag, binding name, render type as
                                        // an int, major container list, old title ID, level-2
                                        // association key.
                                        dbtwise = wpDef.DataBindingInfo.DataBindingKey + "|" + wpDef.DataBindingInfo.DataBindingKey + "|" + wpDef.IsCustomized + "|" + wpDef.IsUsed + "|" + wpDef.BindingName + "|" + ((int)wpDef.WorkpaperRenderType).ToString() + "|" + wpDef.DataBindingInfo.MajorContainerList + "|" + wpDef.OldTitleID + "|" + wpDef.Level2AssociationKey;
                                        // Begins with the binding type ID, followed by the binding
                                        // key twice, the customized and used flags, and the major
                                        // container list.
                                        command = wpDef.DataBindingInfo.DataBindingTypeID.ToString() + "|" + wpDef.DataBindingInfo.DataBindingKey + "|" + wpDef.DataBindingInfo.DataBindingKey + "|" + wpDef.IsCustomized + "|" + wpDef.IsUsed + "|" + wpDef.DataBindingInfo.MajorContainerList;

                                        datBindingDestKey = wpDef.DataBindingInfo.DataBindingKey;
                                        // True for workpapers that are neither interdependent nor
                                        // core in the content definition.
                                        IsCoreWpBDProcess = (!(tobeCopiedWorkpaper.IsInterdependentWorkpaper || tobeCopiedWorkpaper.IsCoreWorkpaper)) ? true : false;

                                        // Core or interdependent workpapers are also set to true
                                        // when their content binding type is non-zero. The flag
                                        // ends false only when the workpaper is core or
                                        // interdependent and its binding type is 0.
                                        if (!IsCoreWpBDProcess && tobeCopiedWorkpaper.DataBindingInfo.DataBindingTypeID != 0)
                                        {
                                            IsCoreWpBDProcess = true;
                                        }

                                        // Copies data from the source ID to the target ID. These
                                        // are the same GUID when the request carried an empty
                                        // target ID.
                                        DataStorage.CopyWorkpaperData(sourceBinderInfo, targetBinderInfo, tobePasteWorkpaperInfo.SourceWorkpaperID, tobePasteWorkpaperInfo.TargetWorkpaperID, dbtwise, datBindingDestKey, command, IsCoreWpBDProcess);
                                        DataStorage.UpdateWorkpaperState(targetBinderInfo, tobePasteWorkpaperInfo.TargetWorkpaperID, WorkpaperState.LinkTransversalNotProvided, true);
                                        if (IsCoreWpBDProcess)
                                        {
                                            // Content object names are updated only for workpapers
                                            // that took the binding-data path chosen above.
                                            DataStorage.CopyPasteUpdateContentObjectName(sourceBinderInfo, targetBinderInfo, tobePasteWorkpaperInfo.SourceWorkpaperID, tobePasteWorkpaperInfo.TargetWorkpaperID, datBindingDestKey);
                                        }

                                        if (changeDefReq == true)
                                        {
                                            // Modifies the shared settings object in place.
                                            // Because RFRetainData is overwritten on each pass,
                                            // the previous workpaper's value does not carry over.
                                            rollforwardSettings.RFRetainData = wpDef.RFSettings.RFRetainData;
                                            rfSettingsInt = rollforwardSettings.GetBitValue();
                                        }

                                        // Writes whatever rfSettingsInt holds at this point: the
                                        // packed dialog choice, the per-workpaper override, or 0
                                        // if the dialog was not shown.
                                        DataStorage.UpdateCopyPasteSettings(targetBinderInfo, tobePasteWorkpaperInfo.TargetWorkpaperID, rfSettingsInt, true);

                                        // Workpaper files are copied only after the data and
                                        // settings rows for the target ID are in place.
                                        wpMgr.CopyWorkpaper(sourceBinderInfo, targetBinderInfo, tobePasteWorkpaperInfo.SourceWorkpaperID.ToString(), tobePasteWorkpaperInfo.TargetWorkpaperID.ToString());

                                        //Fix for workpaper audit area property after pasting..
                                        wpMgr.SetWorkpaperCDP(targetBinderId, targetBinderPath, tobePasteWorkpaperInfo.TargetWorkpaperID.ToString(), CustomDocProperties.CDP_WorkpaperAuditarea, wpDef.DataBindingInfo.DataBindingKey);
                                        // Set once at least one workpaper is copied. This selects
                                        // the reopen branch below instead of the error and cleanup
                                        // branch.
                                        isBinderChanged = true;
                                    }
                                }
                                else
                                {
                                    //This Workpaper Content Not Avalbale In Target Also And Not Copied In Workpaper..
                                    pasteXml = doc.CreateElement("wpdefn");
                                    // Incompatible workpapers are reported by the ID they would
                                    // have had in the target.
                                    pasteXml.SetAttribute("instanceid", tobePasteWorkpaperInfo.TargetWorkpaperID.ToString());
                                    rootElement.AppendChild(pasteXml);
                                }
                            }
                            else
                            {
                                pasteXml = doc.CreateElement("wpdefn");
                                pasteXml.SetAttribute("instanceid", tobePasteWorkpaperInfo.TargetWorkpaperID.ToString());
                                rootElement.AppendChild(pasteXml);
                            }
                        }
                    }

                    // Success and failure are told apart by whether anything was copied, not by
                    // continueLoopFlag. A paste that passed every check but copied nothing still
                    // takes the cleanup branch.
                    if (isBinderChanged)
                    {
                        //Refreshes Binder Bds As We Don't Know Whether Binder Is Open or Closed
                        if (ClientServices.IsBinderExists(targetBinderId, true))
                        {
                            // Waits for the binder to be open before closing it and opening it
                            // again, so that the binder reloads the pasted workpapers.
                            ClientServices.CheckAndWaitForOpenBinder(targetBinderId);
                            CloseBinder(targetBinderId, false);
                            OpenBinder(targetBinderId, targetBinderName, targetBinderPath, licenceXML, false);
                        }
                    }
                    else
                    {
                        if (!continueLoopFlag)
                        {
                            // Shows a warning only for the reasons listed here. Any other value,
                            // including 0, shows nothing.
                            switch (failedReason)
                            {
                                case 1:
                                    MessageBox.Show(ResourceHelper.GetString("Msg_PasteError_TitleMissmatch"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case 2:
                                    MessageBox.Show(ResourceHelper.GetString("Msg_PasteError_WpExists"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case 3:
                                    MessageBox.Show(ResourceHelper.GetString("Msg_PasteError_SA_WpExists"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case 8:
                                    MessageBox.Show(ResourceHelper.GetString("Msg_PasteError_CoreWpNotExists"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                            }
                        }

                        if (isTargetBinderData)
                        {
                            // Removes the title data that was saved into a previously empty
                            // target, so the target returns to having no titles.
                            DataStorage.DeleteBinderData(targetBinderInfo);
                        }
                    }
                    // The diagnostic summary is closed on both the success and the failure branch,
                    // but not when an exception reaches the catch.
                    RefreshDiagnosticSummary(targetBinderId, Services.DiagnosticUI.DiagSummaryRefreshAction.CloseSummary);
                    // Returns the list of workpapers that were not pasted, for example a
                    // wpdefnlist holding one wpdefn with an instanceid. When everything was
                    // pasted, this is an empty wpdefnlist element.
                    return doc == null ? string.Empty : doc.OuterXml;
                }
                catch (Exception ex)
                {
                    // Any exception, including one raised while a dialog step runs, is only
                    // traced, and the caller gets an empty string.
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reopens the binder if it exists, waiting first for it to be open. Returns 0 when that
        /// finishes or the binder does not exist, and 2 when an exception was traced.
        /// </summary>
        public int ResolveConflicts(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (ClientServices.IsBinderExists(binderID, true))
                    {
                        ClientServices.CheckAndWaitForOpenBinder(binderID);
//management pack start
                        CloseBinder(binderID, false);
//management pack end
                        OpenBinder(binderID, binderName, binderPath, licenceXML, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return 2;
                }
                return 0;
            }
        }

        // 4371 - Sl No 1 - Start
        private string UpdateLicenseXMLToIgnoreCurrentEditorCheck(string licenseXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Null or empty input skips parsing and is returned unchanged by the final
                    // return.
                    if (!string.IsNullOrEmpty(licenseXML))
                    {
                        XElement root = XElement.Parse(licenseXML);
                        // Matches on the local name only, so a namespace prefix on the child does
                        // not prevent a match.
                        XElement element = root.Elements().FirstOrDefault(pred => pred.Name.LocalName.IsStringEqual("ignorececheck"));

                        // Adds the child when it is missing and otherwise overwrites its value, so
                        // the result always holds a single child set to "true". For example, a
                        // root with no children gains ignorececheck with the value "true".
                        if (element == null)
                            root.Add(new XElement("ignorececheck", "true"));
                        else
                            element.Value = "true";

                        // XElement.ToString formats the XML with indentation, so the returned
                        // string may differ in whitespace from the input.
                        licenseXML = root.ToString();
                        // The full modified license XML is written to the trace.
                        GaldalinTrace.WriteLine("New Licence XML : " + Environment.NewLine + licenseXML);

                        return licenseXML;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // Reached when the input was empty or parsing failed; the original string is
                // returned unchanged.
                return licenseXML;
            }
        }
        // 4371 - Sl No 1 - End

        private string UpdateLicenseXMLToSaveForceFully(string licenseXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Works the same way as the current-editor variant, but sets the
                    // saveforcefullyduetooldformat child instead.
                    if (!string.IsNullOrEmpty(licenseXML))
                    {
                        XElement root = XElement.Parse(licenseXML);
                        // The match uses only the local name, so a child element with a namespace
                        // is still found and updated.
                        XElement element = root.Elements().FirstOrDefault(pred => pred.Name.LocalName.IsStringEqual("saveforcefullyduetooldformat"));

                        if (element == null)
                            root.Add(new XElement("saveforcefullyduetooldformat", "true"));
                        else
                            element.Value = "true";

                        licenseXML = root.ToString();
                        GaldalinTrace.WriteLine("New Licence XML : " + Environment.NewLine + licenseXML);

                        return licenseXML;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // Empty input or a parse failure returns the original license XML unchanged.
                return licenseXML;
            }
        }
//management pack end

        //management pack start
        public int UpdateBinderAfterRollforward(string binderID, string binderName, string binderPath, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The title map is built before the license is changed. This overload asks for
                    // rolled-forward workpapers only, and may show the title selector dialog.
                    Dictionary<string, string> titleLst = GetBinderLatestTitleVersion(binderID, null, licenceXML);

                    // The reopen below uses the license with ignorececheck set to true.
                    licenceXML = UpdateLicenseXMLToIgnoreCurrentEditorCheck(licenceXML); // 4371 - Sl No 2

                    // Closes, reopens with the title map, and closes again, so the binder ends up
                    // closed. The three calls must stay in this order.
                    CloseBinder(binderID, false);
                    OpenBinder(binderID, binderName, binderPath, licenceXML, false, titleLst);
                    CloseBinder(binderID, false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Returns 0 on success and 2 when an exception was traced.
                    return 2;
                }
                return 0;
            }
        }

        //Above method calls are exposed , to address performance issues caused by 
        //repeated calls to resolve title/latest titile/titleList.
        public int UpdateBinderAfterRollforward(string binderID, string binderName, string binderPath, string licenceXML, string titleListXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Dictionary<string, string> titleLst = null;
                    if (!string.IsNullOrEmpty(titleListXML))
                    {
                        // Expects the format that GetBinderLatestTitleVersionXML produces: a root
                        // with val elements that each carry a key attribute and a val attribute.
                        XElement xmlRoot = XElement.Parse(titleListXML);
                        string key = string.Empty, val = string.Empty;

                        foreach (XElement ele in xmlRoot.Elements("val"))
                        {
                            // A val element missing either attribute makes FirstOrDefault return
                            // null and throws. The catch below then traces it and the method
                            // returns 0.
                            key = ele.Attributes("key").FirstOrDefault().Value;
                            val = ele.Attributes("val").FirstOrDefault().Value;

                            // The dictionary is created only when the first element is read. With
                            // empty input or no val elements it stays null, and the overload
                            // called next then builds the map itself.
                            if (titleLst == null)
                            {
                                titleLst = new Dictionary<string, string>();
                            }
                            // When a key repeats, the first value is kept and later ones are
                            // dropped.
                            if (!titleLst.ContainsKey(key))
                            {
                                titleLst.Add(key, val);
                            }
                        }
                    }

                    // Delegates to the dictionary overload, which returns 0 or 2. Unlike its
                    // sibling overloads, this one returns 0 from its own catch.
                    return UpdateBinderAfterRollforward(binderID, binderName, binderPath, licenceXML, titleLst);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return 0;
            }
        }
        /// <summary>
        /// Reopens the binder with a given title map, building the map itself when none is passed.
        /// This avoids looking up titles again when a caller already has them.
        /// </summary>
        public int UpdateBinderAfterRollforward(string binderID, string binderName, string binderPath, string licenceXML, Dictionary<string, string> titleLst)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Falls back to the state-aware lookup, which may show the title selector
                    // dialog.
                    if (titleLst == null)
                    {
                        titleLst = GetBinderLatestTitleVersion(binderID, null, licenceXML);
                    }
                    licenceXML = UpdateLicenseXMLToIgnoreCurrentEditorCheck(licenceXML); // 4371 - Sl No 2
                    
                    // Same close, open, close order as the first overload, so the binder is left
                    // closed.
                    CloseBinder(binderID, false);
                    OpenBinder(binderID, binderName, binderPath, licenceXML, false, titleLst);
                    CloseBinder(binderID, false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return 2;
                }
                return 0;
            }
        }
        //management pack end

        //management pack start
        public string GetBinderLatestTitleVersionXML(string binderInfoXML, string licenceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // An empty request returns an empty string without looking at the binder.
                    if (string.IsNullOrEmpty(binderInfoXML))
                        return string.Empty;

                    Dictionary<string, bool> wpReplaceInfoList = new Dictionary<string, bool>();
                    string binderID = string.Empty;
                    try
                    {
                        // The input is either XML whose root carries the binder id and
                        // wpinstanceid children, or a plain binder ID. If parsing fails, the catch
                        // treats the whole string as the ID.
                        XElement xmlRoot = XElement.Parse(binderInfoXML);
                        binderID = xmlRoot.GetAttribute("id");

                        foreach (XElement ele in xmlRoot.Elements("wpinstanceid"))
                        {
                            string wpInstanceID = ele.GetAttribute("id");
                            // Keys are trimmed and upper-cased so they match the lookup in
                            // GetBinderLatestTitleVersion; the first occurrence of an ID wins.
                            if (!wpReplaceInfoList.ContainsKey(wpInstanceID.Trim().ToUpper()))
                            {
                                // A missing or unreadable replace attribute counts as false.
                                wpReplaceInfoList.Add(wpInstanceID.Trim().ToUpper(), CommonFunctions.GetBoolSafely(ele.GetAttribute("replace"), false));
                            }
                        }
                    }
                    catch
                    {
                        binderID = binderInfoXML;
                    }

                    // Passing false makes the lookup ignore workpaper state, so only the replace
                    // flags and rollforward types decide which titles are included.
                    Dictionary<string, string> titleLst = GetBinderLatestTitleVersion(binderID, null, licenceXML, false, wpReplaceInfoList);
                    XElement root = new XElement("vals");
                    foreach (KeyValuePair<string, string> kvp in titleLst)
                    {
                        // Each entry becomes a val element with key and val attributes, which the
                        // XML overload of UpdateBinderAfterRollforward reads back.
                        XElement ele = new XElement("val", new XAttribute("key", kvp.Key), new XAttribute("val", kvp.Value));
                        root.Add(ele);
                    }

                    return root.ToString();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the state-aware mode with no replace flags.
        /// </summary>
        public Dictionary<string, string> GetBinderLatestTitleVersion(string binderID, List<string> binderTitles, string licenceXML)
        {
            return GetBinderLatestTitleVersion(binderID, binderTitles, licenceXML, true, null);
        }

        /// <summary>
        /// Returns a map from upper-cased title ID to the chosen latest title ID, letting the user
        /// pick through a selector dialog. It returns an empty map when no title qualifies, or
        /// whatever was collected before an exception.
        /// </summary>
        public Dictionary<string, string> GetBinderLatestTitleVersion(string binderID, List<string> binderTitles, string licenceXML, bool bConsiderWpState, Dictionary<string, bool> wpReplaceInfoList)
        {
            using (new FunctionTimer())
            {
                Dictionary<string, string> tileLatestTitleList = new Dictionary<string, string>();

                try
                {
                    IBinderInfo myBinder = new BinderInfo(binderID);
                    List<BaseTitleVersionDataWithLatestTitles> titlePresent = new List<BaseTitleVersionDataWithLatestTitles>();
                    KCLicense licObj = new KCLicense();
                    BaseWorkpaperDefinitionList workpapers = DataStorage.GetWorkpapersForBinder(myBinder);
                    //MultipleEditor_Issue1
                    int nCount = 0;
                    // The license is read only for its flag on inserting unreleased titles, which
                    // filters the candidates below.
                    licObj.Deserialize(licenceXML);

                    // Titles are taken from the binder's workpapers only when the caller passed
                    // none.
                    if (binderTitles == null)
                    {
                        binderTitles = new List<string>();

                        foreach (BaseWorkpaperDefinition wpd in workpapers)
                        {
                            if (wpReplaceInfoList != null)
                            {
                                // A workpaper's replace flag overrides its rollforward type: true
                                // counts as 1 and false as 0. Workpapers without a flag use
                                // RFSettings.Type.
                                if (wpReplaceInfoList.ContainsKey(wpd.InstanceID.ToString().Trim().ToUpper()))
                                    nCount = wpReplaceInfoList[wpd.InstanceID.ToString().Trim().ToUpper()] ? 1 : 0;
                                else
                                    nCount = wpd.RFSettings.Type;
                            }
                            else
                            {
                                nCount = wpd.RFSettings.Type;
                            }

                            if (bConsiderWpState == true)
                            {
                                // In state-aware mode a title is included only through a workpaper
                                // that is RolledForward with a count of 1.
                                // UpdateWorkpaperOpenAfterRFFlag sets that state.
                                if (wpd.State == WorkpaperState.RolledForward &&
                                    nCount == 1 &&
                                    binderTitles.Contains(wpd.TitleID.Trim().ToUpper()) == false)
                                {
                                    binderTitles.Add(wpd.TitleID.Trim().ToUpper());
                                }
                            }
                            else
                            {
                                // Without the state check, any workpaper with a count of 1 adds
                                // its title. Titles are stored trimmed and upper-cased with no
                                // duplicates.
                                if (nCount == 1 &&
                                    binderTitles.Contains(wpd.TitleID.Trim().ToUpper()) == false)
                                {
                                    binderTitles.Add(wpd.TitleID.Trim().ToUpper());
                                }
                            }
                        }
                    }

                    if (binderTitles != null && binderTitles.Count > 0)
                    {
                        // Used only to label each title as a primary title or as
                        // independent-workpaper only in the selector.
                        List<string> titlesWithCoreWorkpaper = GetTitlesWithCoreAndRelatedWorkpaper(workpapers);
                        foreach (string tkey in binderTitles)
                        {
                            BaseTitleVersionDataWithLatestTitles tempTitle = ContentLibrary.ContentLibrary.GetTitleVersionWithLatestTitles(tkey);
                            tempTitle.Use = (titlesWithCoreWorkpaper.Contains(tkey.Trim().ToUpper())) ? "Primary title" : "Independent workpaper only";

                            // Walks backwards so that removing index k does not shift entries that
                            // are still to be visited.
                            for (int k = tempTitle.LatestTitles.Count - 1; k >= 0; k--)
                            {
                                //add only if new title is different from same one
                                if (tempTitle.Title.ID.Trim().ToUpper() != tempTitle.LatestTitles[k].ID.Trim().ToUpper())
                                {
                                    // Removes versions the license does not allow. The rest pass
                                    // on to the base-title filter.
                                    if (!tempTitle.LatestTitles[k].CanUse(licObj.CanUserInsertUnReleased))
                                    {
                                        tempTitle.LatestTitles.Remove(tempTitle.LatestTitles[k]);
                                    }
                                    else if(tempTitle.LatestTitles[k].IsBaseTitle == true) // To Filter "Not Released Base Title" from combobox
                                    {
                                        tempTitle.LatestTitles.Remove(tempTitle.LatestTitles[k]);
                                    }
                                }
                            }
                            // Titles with no remaining candidates are dropped. For the rest, the
                            // first remaining candidate is the default choice.
                            if (tempTitle.LatestTitles.Count > 0)
                            {
                                tempTitle.SelectedLatestTitle = tempTitle.LatestTitles[0];
                                titlePresent.Add(tempTitle);
                            }
                        }
                    }

                    if (titlePresent.Count > 0)
                    {
                        LatestTitleSelectorUI titleSelector = new LatestTitleSelectorUI();
                        titleSelector.SetDataSource(titlePresent);
                        // The dialog result is not read; the selections are taken from each title
                        // object after the dialog closes.
                        titleSelector.ShowDialog();

                        foreach (BaseTitleVersionDataWithLatestTitles tVersion in titlePresent)
                        {
                            if (tVersion.LatestTitles.Count > 0)
                            {
                                // Keys are the trimmed, upper-cased current title IDs and values
                                // are the selected IDs as given. Titles arrive here already
                                // de-duplicated, so Add does not meet a repeated key.
                                tileLatestTitleList.Add(tVersion.Title.ID.Trim().ToUpper(), tVersion.SelectedLatestTitle.ID);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return tileLatestTitleList;
            }
        }

        public void UpdateWorkpaperRollforwardSettings(string binderID, string wpInstanceID, int rfSettings)
        {
            using (new FunctionTimer())
            {
                try
                {
                    IBinderInfo myBinder = new BinderInfo();
                    myBinder.ID = binderID;
                    // A wpInstanceID that is not a valid GUID throws here and is only traced. The
                    // editor-right result is passed through to the storage call.
                    DataStorage.UpdateRollforwardSettings(myBinder, new Guid(wpInstanceID), rfSettings, IsUserHasCurrentEditorRight(binderID, wpInstanceID));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void UpdateWorkpaperOpenAfterRFFlag(string binderID, string wpInstanceID, char openAfterRF)
        {
            using (new FunctionTimer())
            {
                try
                {
                    IBinderInfo myBinder = new BinderInfo();

                    myBinder.ID = binderID;

                    // An empty or null instance ID does nothing. Otherwise the workpaper is marked
                    // RolledForward, the state that GetBinderLatestTitleVersion looks for in
                    // state-aware mode.
                    if (!string.IsNullOrEmpty(wpInstanceID))
                    {
                        DataStorage.UpdateWorkpaperState(myBinder, new Guid(wpInstanceID), WorkpaperState.RolledForward, IsUserHasCurrentEditorRight(binderID, wpInstanceID));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        //management pack end
        #endregion Implementation of Paste Workpaper..

        #region New Binder Creation

        //management pack start
        public string GetBinderDataAsTemplate(string binderID, string binderName, string binderPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Returns the storage layer's output for the binder, or an empty string if an
                    // exception was traced.
                    return DataStorage.GetBinderDataInFile(new BinderInfo() { ID = binderID, Path = binderPath, Name = binderName });
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return string.Empty;
            }
        }

        public void CreateBinderDataFromTemplate(string binderTemplatePath, string newBinderID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool requiredSaveForcefullyDueToOldFormat = false;
                    // The new binder is identified by ID only. The out flag reports whether the
                    // template was in an old format that requires a forced save.
                    DataStorage.SaveBinder(new BinderInfo() { ID = newBinderID }, binderTemplatePath, out requiredSaveForcefullyDueToOldFormat);
                    // Stored on the service so that later calls can check whether the forced save
                    // is needed.
                    RequiredSaveForcefullyDueToOldFormat = requiredSaveForcefullyDueToOldFormat; //#4402, Sprint-214
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike the other methods here, this one traces the exception and rethrows
                    // it, so callers see a failure to create the binder data.
                    throw; //#4402, Sprint-214
                }
            }
        }
        //management pack end

        #endregion
    }
}
