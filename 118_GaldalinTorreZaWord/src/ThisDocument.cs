/*
 * Hosts the workpaper logic for a Word document: it decides whether the open document is one of
 * its workpapers, plans and runs a staged startup, and then routes Word, bookmark and command-bar
 * events to business-logic helpers. ThisDocument_Startup reads the stand-alone flag and the
 * workpaper mode, and PlanStartup turns them into flags on m_startup. Each later step runs only
 * while its flag is set and ErrorDuringStartup is still false, and any step that throws sets that
 * flag. Many properties cache a mutex or database answer the first time they are read, some in
 * static fields shared by every instance. The public wrappers and the bookmark handlers trace
 * exceptions and swallow them, so a failure inside a helper does not reach Word.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

using Microsoft.Office.Core;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

using Galdalin.Engagement.DataAccess;
using Galdalin.Engagement.Common;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.UserInterface;
using Galdalin.TorreZa.Word.Helper;
using MessageResources = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources;

namespace Galdalin.TorreZa.Word
{
    public partial class ThisDocument
    {
        //*************************************************************
        // Initialization and Cleanup
        //*************************************************************

        #region Private Methods

        // *************************************************************

        #region Initialization and Cleanup

        #pragma warning disable

        private object missing = System.Type.Missing;
        /// <summary>
        /// Taxonomy file name; InitializeKTDataAccess appends it to ApplicationPath by plain
        /// concatenation, so that path has to end with a separator.
        /// </summary>
        public string m_strTaxonomyFile = "Galdalin.TorreZa.Taxonomy.xml";
        /// <summary>
        /// File name searched for in the document's folder (or in ApplicationPath when the document
        /// has no path) to find the title XML; it is used as a Directory.GetFiles pattern.
        /// </summary>
        public string m_strTitleFile = "{D0AFCF68-7D0E-11D2-BAA8-0020AF740601}.xml";
        /// <summary>
        /// Name of the cell bookmark last selected; Cell_BookmarkSelected and
        /// TipIndicator_BookmarkSelectionChange write it.
        /// </summary>
        private string m_CurrentCellBookmarkName = string.Empty;
        /// <summary>
        /// Last known visibility of the document-actions task pane; CommandBars_OnUpdate compares
        /// it with the live state so that it acts once for each show or hide.
        /// </summary>
        private bool m_bTaskPaneVisible = true;
        /// <summary>
        /// The user's drag-and-drop setting, captured at startup before it is turned off;
        /// ThisDocument_DeActivate puts it back, and it stays true if the capture step never runs.
        /// </summary>
        private bool m_bAllowDragAndDrop = true;
        /// <summary>
        /// Starts unsignalled; the IsActiveDocument getter sets it while this document is Word's
        /// active document and resets it otherwise, so a thread can wait on it until activation.
        /// </summary>
        private System.Threading.ManualResetEvent m_eventWaitDocumentActive = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Startup plan: PlanStartup and its per-mode helpers set its Do flags, and
        /// ThisDocument_Startup reads them to choose which steps run.
        /// </summary>
        private KtDocumentStartup m_startup = new KtDocumentStartup();
        /// <summary>
        /// COM wrapper created by InitCCW and released by ReleaseCCW; it stays null when creation
        /// fails or the plan skips it.
        /// </summary>
        private CCW.WordCCW m_CCW;
        /// <summary>
        /// Custom control hosted in the VSTO ActionsPane; null until AttachActionPane runs, so
        /// every user of it checks for null first.
        /// </summary>
        private KtActionsPane m_ktActionsPane;
        private Office.CommandBars m_cbActionPane;
        /// <summary>
        /// OLE control whose ProgID contains "VSTO.RuntimeStorage"; FindRuntimeStorageControl sets
        /// it, and startup treats a null value as an error.
        /// </summary>
        private Microsoft.Office.Interop.Word.Shape m_ctrlRuntimeStorage;
        /// <summary>
        /// Last floatie opened by Cell_BookmarkSelectionChange; Cell_BeforeRightClick closes its UI
        /// if it is still visible.
        /// </summary>
        private Floatie m_CurrentFlotie;

        /// <summary>
        /// Creates the COM wrapper around the document's Word object; a failure is traced and shown
        /// to the user but not rethrown, so m_CCW stays null and startup carries on.
        /// </summary>
        private void InitCCW()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Screen updating is left as it is here and only restored when the scope ends,
                    // so the wrapper's construction cannot leave it changed.
                    using (new WordScreenUpdating(TempSetting.UnchangedNow_RestoreWhenDisposed))
                    {
                        // Uses Globals.ThisDocument rather than this; Initialize assigns that
                        // global to this instance before startup runs.
                        m_CCW = new CCW.WordCCW(Globals.ThisDocument.InnerObject, CCWProxy.Singleton);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Disposes the wrapper and clears the field, so a second call does nothing;
        /// ThisDocument_Shutdown calls it from a finally block so that it runs even when shutdown
        /// work fails.
        /// </summary>
        private void ReleaseCCW()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_CCW != null)
                    {
                        m_CCW.Dispose();
                        m_CCW = null;
                    }
                }
                catch (Exception ex)
                {
                    // Dispose failures are only traced; m_CCW has already been cleared or the
                    // exception came from Dispose itself.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion 

        // *************************************************************

        #region Public microsoft.word Method wrappers

        public bool HandleWordCommand(String strWordCommand)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                // False is returned when the handler throws, as well as when it reports that the
                // command was not handled.
                bool bResult = false;
                try
                {
                    bResult = WordCommandHandler.HandleWordCommand(strWordCommand);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bResult;
            }
        }

        /// <summary>
        /// Always shows an error and returns false; Excel commands have no handler in this Word
        /// document.
        /// </summary>
        public bool HandleExcelCommand(String strExcelCommand)
        {
            using (new FunctionTimer())
            {
                WordMessageBox.ShowError("HandleExcelCommand() not supported in Galdalin.TorreZa.Excel.dll");
                return false;
            }
        }

        /// <summary>
        /// Forwards to SignoffBL.Signoff; errors are traced and not reported back to the caller.
        /// </summary>
        public void SignOff()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    SignoffBL.Signoff();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Inserts a workpaper reference from an index and a name through WPReference; exceptions
        /// stay inside this method.
        /// </summary>
        public void InsertWPReference(string strIndex, string strName)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WPReference.InsertWPReference(strIndex, strName);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Opens the referenced workpaper by GUID;
        /// RelatedWorkpaperReference_BookmarkBeforeDoubleClick also goes through this wrapper.
        /// </summary>
        public void OpenWPReference(Guid guidWorkpaper, bool bRelated, bool bRequired)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WPReference.OpenWPReference(guidWorkpaper, bRelated, bRequired);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Never called in the CCW
        [Obsolete("RefreshWorkpaperReferences() never called via CCW")]
        public void RefreshWorkpaperReferences()
        {
            // Same refresh that startup runs when DoRefreshWorkpaperReferences is set and the
            // engagement is running.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WPReference.RefreshWorkpaperReferences();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void FormatDocumentToPrint()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The false argument is passed on unchanged to
                    // FormatDocument.FormatDocumentToPrint.
                    FormatDocument.FormatDocumentToPrint(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Builds a template preparation task from the arguments and runs it; the task's error text
        /// comes back through strErrors. Unlike the other wrappers, exceptions are traced and
        /// rethrown, so the caller sees failures.
        /// </summary>
        public void PrepareTemplate(int nKTApp,
                                    string strWorkpaperFilename,
                                    string strTemplateFilename,
                                    string strTitleName,
                                    int nTitleVersion,
                                    Guid guidNewCHM,
                                    Dictionary<Guid, Guid> templateGuidDictionary,
                                    DateTime dtReleaseDate,
                                    Guid guidTitleLicense,
                                    ref string strErrors,
                                    bool bClearParentTitleGuid,
                                    bool bClearParentTemplateGuid)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The integer nKTApp is cast straight to the KTApp enum, so the caller must
                    // pass a defined value; a cast does not check the range.
                    GenerateTemplates.PrepareTemplateTask pt = new GenerateTemplates.PrepareTemplateTask((Galdalin.TorreZa.Common.KTApp)nKTApp,
                                                                                              MSApp.Excel,
                                                                                              strWorkpaperFilename,
                                                                                              strTemplateFilename,
                                                                                              strTitleName,
                                                                                              nTitleVersion,
                                                                                              guidNewCHM,
                                                                                              templateGuidDictionary,
                                                                                              dtReleaseDate,
                                                                                              guidTitleLicense,
                                                                                              bClearParentTitleGuid,
                                                                                              bClearParentTemplateGuid);
                    BusinessLogic.GenerateTemplates.Prepare(pt);
                    // strErrors is set only when Prepare returns normally; after an exception the
                    // caller's string is left unchanged.
                    strErrors = pt.ErrorString;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion 
        
        // *************************************************************

        #region HandleCustomCommand

        public string HandleCustomCommand(string commandName)
        {
            // Command names are matched after trimming and upper-casing, so " signOff " selects
            // the SIGNOFF case. The method always returns an empty string, whether the name
            // matches, is unknown or throws.
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    // A null commandName throws here; the catch traces it and the method still
                    // returns an empty string.
                    switch (commandName.Trim().ToUpper())
                    {
                        case "SIGNOFF":
                            WordCommandBarHandler.SignOff();
                            break;
                        case "MARKNA":
                            WordCommandBarHandler.MarkNA();
                            break;
                        case "DELETESIGNOFF":
                            WordCommandBarHandler.DeleteSignOff();
                            break;
                        case "CONFIGURESIGNOFF":
                            WordCommandBarHandler.ConfigureSignOff();
                            break;
                        case "RESETANSWER":
                            WordCommandBarHandler.ResetAnswer();
                            break;
                        case "VIEWTIPS":
                            WordCommandBarHandler.ViewTips();
                            break;
                        case "GUIDANCE":
                            WordCommandBarHandler.HelpKTGuidance();
                            break;
                        case "ABOUTKT":
                            WordCommandBarHandler.HelpAboutKT();
                            break;
                        case "ARM":
                            WordCommandBarHandler.HelpARM();
                            break;
                        case "INSERTROWABOVE":
                            WordCommandBarHandler.InsertRowAbove();
                            break;
                        case "INSERTROWBELOW":
                            WordCommandBarHandler.InsertRowBelow();
                            break;
                        case "DELETEROW":
                            WordCommandBarHandler.DeleteRows();
                            break;
                        case "UNPROTECTTABLE":
                            WordCommandBarHandler.UnProtectTable();
                            break;
                        case "TRACKCHANGES":
                            WordCommandBarHandler.PerformTrackChanges();
                            break;
                        case "ACCEPTALLCHANGES":
                            WordCommandBarHandler.AcceptAllChanges();
                            break;
                        case "SHOWALLREVIEWERS":
                            WordCommandBarHandler.ShowAllReviewers();
                            break;
                        case "WPPROPERTIES":
                            WordCommandBarHandler.WorkPaperProperties();
                            break;
                        case "CLIENTNAME":
                            WordCommandBarHandler.InsertClientName();
                            break;
                        case "CLIENTBEGINDATE":
                            WordCommandBarHandler.InsertClientBeginDate();
                            break;
                        case "CLIENTENDDATE":
                            WordCommandBarHandler.InsertClientEndDate();
                            break;
                        case "CLIENTEDITDATA":
                            WordCommandBarHandler.ClientInfo();
                            break;
                        case "REFRESHCLIENTDATA":
                            WordCommandBarHandler.RefreshClientInfo();
                            break;
                        case "CUSTOMIZATIONREVIEW":
                            WordCommandBarHandler.ShowCustomizationPane();
                            break;
                        case "UNPROTECTKTWORKPAPER":
                            WordCommandBarHandler.UnProtectKTWorkPaper();
                            break;
                        case "PROTECTKTWORKPAPER":
                            WordCommandBarHandler.ProtectKTWorkPaper();
                            break;
                        // Unknown names fall through silently with no trace line.
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        #endregion

        // *************************************************************

        #region Tickmark related

        public void InsertTickMark(int Index, string Label)
        {
            // Uses the tick-mark handler that is created only for stand-alone documents in the
            // menu startup step; when that step did not run the property is null and the call
            // throws to the caller.
            this.StandAloneTickMarkHandler.InsertTickMarkRibbon(Index, Label);
        }

        public void ShowTickMarkDefination()
        {
            // Same dependency on StandAloneTickMarkHandler as InsertTickMark.
            this.StandAloneTickMarkHandler.ShowUI();
        }

        #endregion
        
        // *************************************************************

        #region IsWorkPaperHasCustomization - distributing call to Ribbon for stand alone

        public bool IsWorkPaperHasCustomization()
        {
            // Returns true only when a MergeCustomization object exists and reports that it has
            // customization; any exception yields false.
            using (new FunctionTimer(3U))
            {
                bool bResult = false;
                try
                {
                    if ((MergeCustomization != null) && (MergeCustomization.HasCustomization))
                    {
                        bResult = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bResult;
            }
        }

        #endregion

        /// <summary>
        /// nTargetType is cast to TBOperation and routes to one of three validators, each with its
        /// own pair of messages for an invalid cell and an invalid area. If customization
        /// validation fails the method returns false before any check. Unsupported operations are
        /// traced and return false.
        /// </summary>
        public bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
        {
            using (FunctionTimer ft = new FunctionTimer(nTargetType.ToString()))
            {
                bool bResult = false;
                try
                {
                    TBOperation targetType = (TBOperation) nTargetType;
                    // With no MergeCustomization object this call throws NullReferenceException,
                    // which the catch below turns into a false result.
                    if (!MergeCustomization.ValidateCustomizationPending()) return false;
                    switch (targetType)
                    {
                        // Both sign-off operations share the name/date messages, so a divider and
                        // a normal sign-off are validated the same way.
                        case TBOperation.SignOffDivider:
                        case TBOperation.SignOff:
                            bResult = WPReference.IsSelectionValidTarget(bDisplayMessageIfInvalid,
                                                                         MessageResources.Msg_InsertNameDate_InvalidCell,
                                                                         MessageResources.Msg_InsertNameDate_InvalidArea);
                            break;
                        case TBOperation.InsertTBLink:
                            bResult = WPReference.IsSelectionValidTarget(bDisplayMessageIfInvalid,
                                                                         MessageResources.Msg_InsertTBLink_InvalidCell,
                                                                         MessageResources.Msg_InsertTBLink_InvalidArea);
                            break;
                        case TBOperation.InsertTickmark:
                            // Tick marks use their own validator, which takes no message
                            // arguments.
                            bResult = Tickmarks.IsSelectionValidTarget(bDisplayMessageIfInvalid);
                            break;
                        case TBOperation.InsertRWRef:
                            bResult = WPReference.IsSelectionValidTarget(bDisplayMessageIfInvalid,
                                                                         MessageResources.Msg_InsertWPRef_InvalidCell,
                                                                         MessageResources.Msg_InsertWPRef_InvalidArea);
                            break;
                        default:
                            GaldalinTrace.WriteLine("Unsupported operation " + targetType.ToString());
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bResult;
            }
        }

        #endregion

        // *************************************************************

        #region Action Pane Related Events

        private void ActionsPane_Resize(object sender, EventArgs e) 
        {
            try
            {
                if (m_ktActionsPane != null)
                {
                    // Keeps the hosted control the same size as the VSTO pane each time the pane
                    // resizes.
                    m_ktActionsPane.Size = this.ActionsPane.Size;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The empty FunctionTimer scopes in these pane handlers only time and trace that the event
        /// fired.
        /// </summary>
        private void ActionsPane_VisibleChanged(object sender, EventArgs e)  
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ActionsPane_StyleChanged(object sender, EventArgs e)    
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ActionsPane_ParentChanged(object sender, EventArgs e)   
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ActionsPane_OrientationChanged(object sender, EventArgs e) 
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ActionsPane_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e) 
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ActionsPane_GotFocus(object sender, EventArgs e)   
        {
            using (new FunctionTimer())
            {
            }
        }

        #endregion

        // *************************************************************

        #region View Properties

        internal void ShowWorkpaperPropertiesPane()
        {
            // Makes the document-actions task pane visible before asking the hosted control to
            // switch, since the control is shown inside that pane.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_ktActionsPane != null)
                    {
                        // The Visible setter is called only when the pane is hidden, so an already
                        // visible pane is not touched.
                        if (!ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible)
                        {
                            ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible = true;
                        }
                        m_ktActionsPane.ShowWorkpaperPropertiesPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike ShowTipPane, failures here propagate to the caller after tracing.
                    throw;
                }
            }
        }

        /// <summary>
        /// Shows the task pane if needed and switches the hosted control to its tip view; errors
        /// are traced and swallowed. AttachActionPane calls this for Use-mode documents.
        /// </summary>
        internal void ShowTipPane()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_ktActionsPane != null)
                    {
                        if (!ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible)
                        {
                            ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible = true;
                        }
                        m_ktActionsPane.ShowTipPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        // *************************************************************

        #region Properties

        private bool m_bFreezingOrUnfreezing = false;
        private bool m_bTestedFreezingOrUnfreezing = false;
        /// <summary>
        /// Tests once per instance whether the "freezewp" mutex for this document is held. The
        /// mutex being unavailable means it is held, which reads as freezing or unfreezing in
        /// progress; PlanStartupBuildMode and PlanStartupUseMode set no steps in that case.
        /// </summary>
        private bool IsFreezingOrUnfreezing
        {
            get
            {
                if (!m_bTestedFreezingOrUnfreezing)
                {
                    // must be carefully name to match application
                    m_bFreezingOrUnfreezing = !MutexHelper.IsMutexAvailable("freezewp " +
                        MutexHelper.PurifyMutexName(FullName));
                    // The flag is set only after the mutex test returns, so a throwing test is
                    // retried on the next read.
                    m_bTestedFreezingOrUnfreezing = true;
                }
                return m_bFreezingOrUnfreezing;
            }
        }

        private bool m_bGeneratingTemplate = false;
        private bool m_bTestedIsGeneratingTemplate = false;
        /// <summary>
        /// Caches per instance whether KtMutexHelper reports template generation for this
        /// document's full name; the startup code calls KtMutexHelper directly instead of this
        /// cached value.
        /// </summary>
        internal bool IsGeneratingTemplate
        {
            get
            {
                if (!m_bTestedIsGeneratingTemplate)
                {
                    m_bGeneratingTemplate = KtMutexHelper.IsGeneratingTemplate(FullName); 
                    m_bTestedIsGeneratingTemplate = true;
                }
                return m_bGeneratingTemplate;
            }
        }

        /// <summary>
        /// Static, so one answer is shared by all ThisDocument instances and is computed once
        /// unless DetermineLicenseStatus throws before marking it tested.
        /// </summary>
        private static bool m_bHasLicense = false;
        private static bool m_bTestedHasLicense = false;
        internal bool HasLicense
        {
            get
            {
                if (!m_bTestedHasLicense)
                {
                    // The return value of DetermineLicenseStatus is ignored; the getter reads the
                    // static field it fills.
                    DetermineLicenseStatus();
                }
                return m_bHasLicense;
            }
        }

        /// <summary>
        /// True for stand-alone and build mode documents; other workpapers need a valid title license
        /// </summary>
        private bool DetermineLicenseStatus()
        {
            // Checks run in order: stand-alone gives true, non-workpaper gives false, Build mode
            // gives true. Otherwise the metadata's title license GUID is used, and the field is
            // left unchanged when that GUID is empty or the engagement is not running.
            try
            {
                using (FunctionTimer ft = new FunctionTimer())
                {
                    if (IsThisDocumentKTStandAlone)
                    {
                        m_bHasLicense = true;
                    }
                    else if (!IsThisDocumentKTDoc)
                    {
                        m_bHasLicense = false;
                    }
                    else if (KTWorkpaperMode == WorkpaperMode.Build)
                    {
                        m_bHasLicense = true;
                    }
                    else
                    {

                        Guid g = KTDataAccess.GetWorkpaperMetaData().STTitleLicenseGUID;
                        // Example: a Use-mode workpaper whose license GUID is empty keeps the
                        // static default false, because neither branch below assigns the field.
                        if (g != System.Guid.Empty && KtMutexHelper.IsEngagementRunning())
                        {
                            // This fixed GUID is accepted without a database lookup; any other
                            // non-empty GUID is checked through DBAccessMgr.HasLicense with an
                            // empty first GUID.
                            if (g == new Guid("{440A0000-7939-11D4-BD34-0050DAB66630}")) //XML Title
                            {
                                m_bHasLicense = true;
                            }
                            else
                            {
                                DBAccessMgr dbAccessMgr = new DBAccessMgr();
                                m_bHasLicense = dbAccessMgr.HasLicense(System.Guid.Empty, g);
                            }
                        }
                    }
                    // Reached only when no exception occurred, so a failed lookup leaves the
                    // status untested and the next HasLicense read tries again.
                    m_bTestedHasLicense = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return m_bHasLicense;
        }

        private bool m_bInTrash = false;
        private bool m_bTestedInTrash = false;
        /// <summary>
        /// Asks the database, once per instance, whether this workpaper is in the trash. The binder
        /// GUID comes from the document path and the workpaper GUID from the first
        /// SIZE_OF_GUID_IN_FILENAME characters of Name. If the engagement is not running, or the
        /// name is not longer than that size, the answer stays false.
        /// </summary>
        internal bool IsWorkpaperInTrash
        {
            get
            {
                if (!m_bTestedInTrash)
                {
                    string strWPFullPath;
                    if (KtMutexHelper.IsEngagementRunning())
                    {

                        Guid docGuid = System.Guid.Empty;

                        DBAccessMgr dbAccessMgr = new DBAccessMgr();
                        // docGuid is filled from FullName; the out path is not used here.
                        dbAccessMgr.GetBinderGuidFromDocPath(FullName, ref docGuid, out strWPFullPath);

                        if (Name.Length > WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME)
                        {
                            // Has no try block: a name whose leading characters do not parse as a
                            // GUID throws out of this getter, and the tested flag stays unset.
                            Guid guidWorkpaper = new System.Guid(Name.Substring(0, WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME));
                            m_bInTrash = dbAccessMgr.IsWorkpaperInTrash(docGuid, guidWorkpaper);
                        }
                    }
                    m_bTestedInTrash = true;
                }
                return m_bInTrash;
            }
        }

        private bool m_bInConflict = false;
        private bool m_bTestedInConflict = false;
        /// <summary>
        /// Same lookup as IsWorkpaperInTrash, but it asks whether the workpaper is in conflict; the
        /// answer is cached per instance.
        /// </summary>
        internal bool IsWorkpaperInConflict
        {
            get
            {
                if (!m_bTestedInConflict)
                {
                    string strWPFullPath;
                    if (KtMutexHelper.IsEngagementRunning())
                    {

                        Guid docGuid = System.Guid.Empty;

                        DBAccessMgr dbAccessMgr = new DBAccessMgr();
                        dbAccessMgr.GetBinderGuidFromDocPath(FullName, ref docGuid, out strWPFullPath);

                        if (Name.Length > WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME)
                        {
                            Guid guidWorkpaper = new System.Guid(Name.Substring(0, WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME));
                            m_bInConflict = dbAccessMgr.IsWorkpaperInConflict(docGuid, guidWorkpaper);
                        }
                    }
                    m_bTestedInConflict = true;
                }
                return m_bInConflict;
            }
        }

        /// <summary>
        /// Reads the mode from the loaded workpaper metadata once data access exists; before that
        /// (InitializeKTDataAccess has not yet run) it falls back to the document's custom
        /// property. An unparsable metadata mode returns Use.
        /// </summary>
        internal WorkpaperMode KTWorkpaperMode
        {
            get
            {
                if (KTDataAccess != null)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive, so the stored STMode must match a
                        // WorkpaperMode name exactly.
                        return (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), KTDataAccess.GetWorkpaperMetaData().STMode);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        return WorkpaperMode.Use;
                    }
                }
                return PeekWorkpaperModeInCDP();
            }
        }

        private KtDataAccess m_PstDataAccess;
        /// <summary>
        /// Null until InitializeKTDataAccess runs; KTWorkpaperMode and the bookmark handlers depend
        /// on it.
        /// </summary>
        internal KtDataAccess KTDataAccess
        {
            get
            {
                return m_PstDataAccess;
            }
        }

        private string m_strHelpFilePath = String.Empty;
        internal string HelpFilePath
        {
            get { return m_strHelpFilePath; }
        }

        private string m_strHelpFilename = String.Empty;
        internal string HelpFileName
        {
            get { return m_strHelpFilename; }
        }

        private bool m_bHelpFileExisted = false;
        /// <summary>
        /// True only after GetHelpFilePath found the help file in the document folder or copied it
        /// there.
        /// </summary>
        internal bool IsHelpFileExisted
        {
            get { return m_bHelpFileExisted; }
        }

        private Process m_HelpProcess = null;
        /// <summary>
        /// Settable so that other code can record a help viewer it started; ThisDocument_Disposed
        /// closes it when it is still running.
        /// </summary>
        internal Process HelpFileProcess
        {
            get { return m_HelpProcess; }
            set { m_HelpProcess = value; }
        }

        private bool m_bErrorDuringStartup = false;
        /// <summary>
        /// Once true, every later startup step guarded by it is skipped; steps set it when they
        /// throw or when their checks fail.
        /// </summary>
        internal bool ErrorDuringStartup
        {
            get { return m_bErrorDuringStartup; }
            set { m_bErrorDuringStartup = value; }
        }

        /// <summary>
        /// Stand-alone documents take their install path from a different registry value than
        /// engagement documents; an empty result for a stand-alone non-Build document stops
        /// startup.
        /// </summary>
        internal string ApplicationPath
        {
            get 
            {
                if (IsThisDocumentKTStandAlone)
                {
                    return KtRegistryLocalMachine.StandaloneApplicationPath;
                }
                
                return WmRegistryLocalMachine.ApplicationPath;
            }
        }

        private String m_strWorkpaperName = String.Empty;
        internal String WorkpaperName
        {
            get { return m_strWorkpaperName; }
            set { m_strWorkpaperName = value; }
        }

        internal System.Threading.ManualResetEvent DocumentActiveWaitEvent
        {
            get { return m_eventWaitDocumentActive; }
        }

        /// <summary>
        /// Compares the COM identity of Word's active document with this document's inner object,
        /// not the wrapper references. Every read also sets or resets DocumentActiveWaitEvent to
        /// match, and an exception counts as not active, which resets the event.
        /// </summary>
        internal bool IsActiveDocument
        {
            get 
            { 
                bool bRet = false;
                try
                {
                    bRet = InteropHelper.IsSameIUnknownPtr(ThisApplication.ActiveDocument, InnerObject);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                GaldalinTrace.WriteLine(5, "IsActiveDocument : " + bRet.ToString());
                if (bRet)
                {
                    DocumentActiveWaitEvent.Set();
                }
                else
                {
                    DocumentActiveWaitEvent.Reset();
                }
                return bRet;
            }
        }

        /// <summary>
        /// Reads IsActiveDocument only for its side effect on the wait event; the activate and
        /// deactivate handlers call it in their finally blocks.
        /// </summary>
        internal void RefreshActiveDocumentWaitEvent()
        {
            // this property call causes the reevaluation of IsActiveDocument
            bool bTrigger = IsActiveDocument;
        }

        private DateTime m_dtUnsavedValidationDate = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue means no pending date; UpdateLastValidatedDateTime copies any other
        /// value into metadata and then resets it to MinValue.
        /// </summary>
        public DateTime UnsavedValidationDate
        {
            get { return m_dtUnsavedValidationDate; }
            set { m_dtUnsavedValidationDate = value; }
        }

        /// <summary>
        /// Static, so the answer is shared by all instances; CheckAndReadStandAloneInfo also sets
        /// it to true directly for stand-alone documents.
        /// </summary>
        private static bool m_bIsThisDocumentKTDoc = false;
        private static bool m_bTestedThisDocumentKTDoc = false;
        internal bool IsThisDocumentKTDoc
        {
            get
            {
                if (!m_bTestedThisDocumentKTDoc)
                {
                    // Marked tested before the checks run, so an exception leaves the current
                    // value cached and the checks are never repeated.
                    m_bTestedThisDocumentKTDoc = true;

                    try
                    {
                        // Any of the insert, generate, repair or validate mutex states for this
                        // document makes it a workpaper without a database lookup.
                        if (KtMutexHelper.IsInsertWorkpaper(((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).FullName) ||
                            KtMutexHelper.IsGeneratingTemplate(FullName) ||
                            KtMutexHelper.IsRepairingSilently(FullName) ||
                            KtMutexHelper.IsValidatingSilently(FullName))
                        {
                            // Branches that match nothing leave the field as it was, so a true
                            // value set earlier by CheckAndReadStandAloneInfo survives them.
                            m_bIsThisDocumentKTDoc = true;
                        }
                        else if (KtMutexHelper.IsEngagementRunning())
                        {
                            System.Guid docGuid = System.Guid.Empty;
                            string strWPFullPath;

                            DBAccessMgr dbAccessMgr = new DBAccessMgr();
                            dbAccessMgr.GetBinderGuidFromDocPath(FullName, ref docGuid, out strWPFullPath);

                            // Names not longer than the GUID prefix length skip the database type
                            // check and keep the current value.
                            if (Name.Length > WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME)
                            {
                                bool bValidGuid = true;
                                System.Guid guidWorkpaper = System.Guid.Empty;
                                try
                                {
                                    // A bad GUID prefix is caught here, unlike in the trash and
                                    // conflict getters, and leaves the value unchanged.
                                    guidWorkpaper = new System.Guid(Name.Substring(0, WorkpaperMetaData.SIZE_OF_GUID_IN_FILENAME));
                                }
                                catch
                                {
                                    bValidGuid = false;
                                }

                                if (bValidGuid)
                                {
                                    DBAccessMgr.WorkpaperType wpType = dbAccessMgr.GetWorkpaperType(docGuid, guidWorkpaper);
                                    // Only the SmartTools workpaper type counts; any other type
                                    // returns false.
                                    if (wpType == DBAccessMgr.WorkpaperType.SmartTools)
                                    {
                                        m_bIsThisDocumentKTDoc = true;
                                    }
                                    else
                                    {
                                        m_bIsThisDocumentKTDoc = false;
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
                return m_bIsThisDocumentKTDoc;
            }
        }

        private StandAloneInfo m_StandAloneInfo;
        internal StandAloneInfo StandAloneInfo
        {
            get
            {
                return this.m_StandAloneInfo;
            }

            set
            {
                this.m_StandAloneInfo = value;
            }
        }

        private StandAloneTickMarkHandler m_StandAloneTickMarkHandler;
        internal StandAloneTickMarkHandler StandAloneTickMarkHandler
        {
            get
            {
                return this.m_StandAloneTickMarkHandler;
            }

            set
            {
                this.m_StandAloneTickMarkHandler = value;
            }
        }

        private static bool m_bIsThisDocumentKTStandAlone = false;
        /// <summary>
        /// Backed by a static field that only CheckAndReadStandAloneInfo sets, so it reads false
        /// until that method has run.
        /// </summary>
        internal bool IsThisDocumentKTStandAlone
        {
            get
            {
                return m_bIsThisDocumentKTStandAlone;
            }
        }


        internal bool IsPathless
        {
            get
            {
                // A document that has never been saved has an empty Path, and this property is
                // true for it.
                return (this.Path == string.Empty);
            }
        }

        private bool m_StandAlonePreviewTemplate = false;
        internal bool IsStandAlonePreviewTemplate
        {
            get
            {
                return this.m_StandAlonePreviewTemplate;
            }

            set
            {
                this.m_StandAlonePreviewTemplate = true;
            }
        }


        /// <summary>
        /// Decides whether this is a stand-alone document from a custom property and, if so, loads
        /// its stand-alone info. A missing property reads as "false"; a value other than True or
        /// False makes bool.Parse throw, which is traced and leaves stand-alone off.
        /// ThisDocument_Startup calls this before it checks IsThisDocumentKTDoc or ApplicationPath.
        /// </summary>
        internal void CheckAndReadStandAloneInfo()
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    Office.DocumentProperties objProperties = CustomDocumentProperties as Office.DocumentProperties;
                    Office.DocumentProperty objDocProperty = null;
                    // The preview-template flag is read from the attached template's mutex state
                    // on every call, whether the document is stand-alone or not.
                    this.m_StandAlonePreviewTemplate = KtMutexHelper.IsStandAlonePreviewTemplate(((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).FullName);
                    try
                    {
                         // The indexer throws when the property is absent; the empty catch leaves
                         // objDocProperty null so the default applies.
                         objDocProperty = (Office.DocumentProperty)objProperties[WorkpaperMetaData.CDP_KT_STANDALONE_DOCUMENT];
                    }
                    catch
                    { }

                    object value = (objDocProperty != null) ? ((Office.DocumentProperty)objDocProperty).Value.ToString() : "false";
                    if ((value != null) && bool.Parse(value.ToString()))
                    {
                        // Sets both static flags, so later reads of IsThisDocumentKTDoc and
                        // IsThisDocumentKTStandAlone see a stand-alone workpaper.
                        m_bIsThisDocumentKTDoc = true;
                        m_bIsThisDocumentKTStandAlone = true;
                        this.m_StandAloneInfo = new StandAloneInfo();
                        // Read Client Info if workpaper has a path
                        if (! this.IsPathless)
                        {
                            // Client info is read from the folder that holds the document, so
                            // pathless documents skip it but still update variables and refresh
                            // fields.
                            this.m_StandAloneInfo.ReadClientInfo(System.IO.Path.GetDirectoryName(FullName));
                        }
                        this.m_StandAloneInfo.UpdateStandAloneVariables();
                        this.m_StandAloneInfo.RefreshFields();
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Customization related declarations
        private MergeCustomization m_objMergeCustomization = null;
        /// <summary>
        /// Set at the end of startup when a Use-mode workpaper's metadata has a delta; many
        /// handlers check it for null before use.
        /// </summary>
        internal MergeCustomization MergeCustomization
        {
            get
            {
                return m_objMergeCustomization;
            }
            set
            {
                m_objMergeCustomization = value;
            }
        }

        internal String Locale
        {
            get { return WmRegistryLocalMachine.Locale; }
        }

        #endregion properties

        // *************************************************************

        #region Event Handlers

        private void ThisDocument_Shutdown(object sender, System.EventArgs e)
        {
            // Shuts down the hosted pane, removes stand-alone tick marks and their toolbar, and
            // marks the normal and attached templates as saved so Word treats them as unchanged.
            // The finally block releases the COM wrapper even when those steps throw.
            using (FunctionTimer ft = new FunctionTimer(this.FullName.ToString()))
            {
                try
                {
                    if (m_ktActionsPane != null)
                    {
                        m_ktActionsPane.Shutdown();
                    }
                    // Tick-mark cleanup has its own empty catch so that its failure does not skip
                    // marking the templates saved.
                    try
                    {
                        if (Globals.ThisDocument.StandAloneTickMarkHandler != null)
                        {
                            Globals.ThisDocument.StandAloneTickMarkHandler.ClearTickMarks();
                            Globals.ThisDocument.StandAloneTickMarkHandler.TickMark.Delete();
                        }
                    }
                    catch
                    {
                    }
                    
                    (this.ThisApplication as Microsoft.Office.Interop.Word.Application).NormalTemplate.Saved = true;
                    ((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    ReleaseCCW();
                }
            }
        }

        /// <summary>
        /// Grows the runtime-storage shape by one point and shrinks it back; the width ends where
        /// it began, and only the two writes reach Word.
        /// </summary>
        private void SetDirtyRuntimeStorageControl()
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    if (m_ctrlRuntimeStorage != null)
                    {
                        m_ctrlRuntimeStorage.Width += 1.0F;
                        m_ctrlRuntimeStorage.Width -= 1.0F;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void FindRuntimeStorageControl()
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    // Takes the first OLE control shape whose ProgID contains
                    // "VSTO.RuntimeStorage" and stops; if none matches the field stays null, which
                    // startup counts as an error.
                    foreach (Microsoft.Office.Interop.Word.Shape shape in Shapes)
                    {
                        if (shape.Type == Office.MsoShapeType.msoOLEControlObject)
                        {
                            if (shape.OLEFormat.ProgID.Contains("VSTO.RuntimeStorage"))
                            {
                                m_ctrlRuntimeStorage = shape;
                                break;
                            }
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
        /// Moves a pending validation date into the workpaper metadata; MinValue means none is
        /// pending, and the pending value is cleared afterwards either way.
        /// </summary>
        private void UpdateLastValidatedDateTime()
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    if (Globals.ThisDocument.UnsavedValidationDate != DateTime.MinValue)
                    {
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTagValidationDate = Globals.ThisDocument.UnsavedValidationDate;
                    }
                    Globals.ThisDocument.UnsavedValidationDate = DateTime.MinValue;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void ThisDocument_Disposed(object sender, EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Closes a still-running help viewer by its main window and waits up to 10000
                    // ms (10 seconds) for it to exit; it is not killed if it keeps running.
                    if (m_HelpProcess != null)
                    {
                        if (!m_HelpProcess.HasExited)
                        {
                            using (new ScopeTimer("Closing help"))
                            {
                                m_HelpProcess.CloseMainWindow();
                                m_HelpProcess.WaitForExit(10000);
                            }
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
        /// Subscribed only for Build-mode documents during the event-handler startup step; it
        /// refreshes the hosted pane on every selection change.
        /// </summary>
        private void ThisDocument_SelectionChange(object sender, SelectionEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(4U))
            {
                try
                {
                    if (m_ktActionsPane != null)
                    {
                        m_ktActionsPane.RefreshNow();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// On activation it restores menu state, syncs the stand-alone tick-mark toolbar with the
        /// saved registry state, rebuilds the hidden Px menu, brings the merge dialog forward and
        /// turns drag-and-drop off. The finally block updates the activation wait event even when
        /// one of these throws.
        /// </summary>
        private void ThisDocument_Activate(object sender, WindowEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(this.Name.ToString()))
            {
                try
                {
                    UserInterface.Menu.SetMenuState();

                    // Reading IsActiveDocument here also updates the wait event; the toolbar's
                    // Visible is written only when it differs from the registry value.
                    if (IsThisDocumentKTStandAlone &&
                        Globals.ThisDocument.IsActiveDocument &&
                        Globals.ThisDocument.StandAloneTickMarkHandler.TickMark.Visible != KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState)
                        Globals.ThisDocument.StandAloneTickMarkHandler.TickMark.Visible = KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState;
                    ProtectFromPPCMenu();
                    BringMergeCustomizationDialog();
                    // Drag-and-drop stays off while this document is active;
                    // ThisDocument_DeActivate restores the user's captured setting.
                    WordLibrary.SetAllowDragAndDrop(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    RefreshActiveDocumentWaitEvent();
                }
            }
        }

        public void BringMergeCustomizationDialog()
        {
            try
            {
                if (m_objMergeCustomization != null)
                {
                    m_objMergeCustomization.BringToFrontDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Unlike BringMergeCustomizationDialog, this has no try block, so dialog errors reach the
        /// caller.
        /// </summary>
        public void ShowCustomizationDialog()
        {
            if (m_objMergeCustomization != null)
            {
                m_objMergeCustomization.ShowUIDialog();
            }
        }

        private void ThisDocument_DeActivate(object sender, WindowEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(this.Name.ToString()))
            {
                try
                {
                    // Puts back the setting captured at startup, which is true when the capture
                    // step never ran.
                    WordLibrary.SetAllowDragAndDrop(m_bAllowDragAndDrop);
                    if (m_objMergeCustomization != null)
                    {
                        m_objMergeCustomization.DeactivateCustomizationDialog();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    RefreshActiveDocumentWaitEvent();
                }
            }
        }

        /// <summary>
        /// Acts only on a change in the task pane's visibility, using m_bTaskPaneVisible as the
        /// last known state. Example: the user hides the pane, so Visible=false while the flag is
        /// true; unsaved pane edits are thrown away once and the flag becomes false. When the pane
        /// is shown again it refreshes once when not busy.
        /// </summary>
        private void CommandBars_OnUpdate()
        {
            using (FunctionTimer ft = new FunctionTimer(5U))
            {
                try
                {
                    if (m_ktActionsPane != null && ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions] != null)
                    {
                        if (!ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible && m_bTaskPaneVisible)
                        {
                            m_bTaskPaneVisible = false;
                            m_ktActionsPane.ThrowAwayUnsavedChanges();
                        }
                        else if (ThisApplication.TaskPanes[WdTaskPanes.wdTaskPaneDocumentActions].Visible && !m_bTaskPaneVisible)
                        {
                            m_bTaskPaneVisible = true;
                            m_ktActionsPane.RefreshWhenNotBusy();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        private void ThisDocument_BeforeRightClick(object sender, Microsoft.Office.Tools.Word.ClickEventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    if (MergeCustomization != null)
                    {
                        MergeCustomization.SetAcceptRejectMenuState();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Closes the merge UI, waits for Word to be idle and marks both templates saved so Word
        /// treats them as unchanged at close. The finally block traces state and waits for Word
        /// again whether or not the first part threw.
        /// </summary>
        private void ThisDocument_BeforeClose(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(this.FullName.ToString()))
            {
                try
                {
                    if (Globals.ThisDocument.MergeCustomization != null)
                    {
                        Globals.ThisDocument.MergeCustomization.CloseUIOnWordClose();
                    }

                    WordLibrary.WaitForWord(this.InnerObject);
                    // The Saved properties are written only when one of them is false, which
                    // avoids extra COM writes when both are already saved.
                    if (!ThisApplication.NormalTemplate.Saved ||
                        !((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved)
                    {
                       (this.ThisApplication as Microsoft.Office.Interop.Word.Application).NormalTemplate.Saved = true;
                        ((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    TraceWordStatus();
                    WordLibrary.WaitForWord(this.InnerObject);
                }
            }
        }

        private void ThisDocument_BindingContextChanged(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Same template-saved handling as ThisDocument_BeforeClose, without closing the merge UI.
        /// </summary>
        private void ThisDocument_CloseEvent()
        {
            using (FunctionTimer ft = new FunctionTimer(this.FullName.ToString()))
            {
                try
                {
                    WordLibrary.WaitForWord(this.InnerObject);
                    if (!ThisApplication.NormalTemplate.Saved ||
                        !((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved)
                    {
                        (this.ThisApplication as Microsoft.Office.Interop.Word.Application).NormalTemplate.Saved = true;
                        ((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    TraceWordStatus();
                    WordLibrary.WaitForWord(this.InnerObject);
                }
            }
        }

        private void ThisDocument_New()
        {
            using (new FunctionTimer())
            {
            }
        }

        private void ThisDocument_Open()
        {
            using (new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Passes the window event to the merge dialog so it can follow the window's state; with no
        /// MergeCustomization object nothing happens.
        /// </summary>
        private void ThisDocument_WindowSize(object sender, WindowEventArgs e) 
        { 
            using (new FunctionTimer())
            {
                if (MergeCustomization != null)
                {
                    MergeCustomization.SetCustomizationDialogState(e);
                }
            }
        }

        #endregion

        // *************************************************************

        #region Private methods

        internal void ReactivateIfNotActive()
        {
            try
            {
                // Activates this document only when Word's active document is a different one;
                // startup calls this before nearly every step.
                if (!IsActiveDocument)
                {
                    using (new ScopeTimer("*** REACTIVATING DOCUMENT ***"))
                    {
                        this.Activate();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Calls to this method exist only in builds that define DEBUG; even then it writes only
        /// when the registry switch is on.
        /// </summary>
        [Conditional("DEBUG")]
        private void SaveDebugWorkpaperXml(string strSuffix)
        {
            try
            {
                if (KtRegistryCurrentUser.SaveDebugWorkpaperXml)
                {
                    using (FunctionTimer ft = new FunctionTimer())
                    {
                        try
                        {
                            XmlDocument doc;
                            m_PstDataAccess.GetCopyOfXmlDocument(false, out doc);
                            // The file name is the fixed prefix followed by the caller's suffix
                            // and ".xml".
                            doc.Save(@"C:\KtWord" + strSuffix + ".xml");
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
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
        /// Writes a block of document and application state to the trace. Any property that throws
        /// stops the remaining lines, and the exception is traced. Reading IsActiveDocument here
        /// also updates the wait event, and reading the freezing and template flags caches them.
        /// </summary>
        internal void TraceWordStatus()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteLine("     ***********************************************************");
                    GaldalinTrace.WriteLine("     Workpaper : " + ActiveWindow.Caption);
                    GaldalinTrace.WriteLine("     Name : " + Name);
                    GaldalinTrace.WriteLine("     FullName : " + FullName);
                    GaldalinTrace.WriteLine("     IsActiveDocument : " + IsActiveDocument.ToString());
                    GaldalinTrace.WriteLine("     ReadOnly : " + ReadOnly.ToString());
                    GaldalinTrace.WriteLine("     Saved : " + Saved.ToString());
                    GaldalinTrace.WriteLine("     InnerObject.Saved : " + InnerObject.Saved.ToString());
                    GaldalinTrace.WriteLine("     .");
                    GaldalinTrace.WriteLine("     AttachedTemplate.FullName : " + ((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).FullName);
                    GaldalinTrace.WriteLine("     AttachedTemplate.Saved : " + ((Microsoft.Office.Interop.Word.Template)this.AttachedTemplate).Saved.ToString());
                    GaldalinTrace.WriteLine("     ErrorDuringStartup : " + this.ErrorDuringStartup.ToString());
                    GaldalinTrace.WriteLine("     IsEngagementRunning : " + KtMutexHelper.IsEngagementRunning().ToString());
                    GaldalinTrace.WriteLine("     IsFreezingOrUnfreezing : " + this.IsFreezingOrUnfreezing.ToString());
                    GaldalinTrace.WriteLine("     IsGeneratingTemplate : " + this.IsGeneratingTemplate.ToString());
                    GaldalinTrace.WriteLine("     SaveFormat : " + SaveFormat.ToString());
                    GaldalinTrace.WriteLine("     ShowRevisions : " + ShowRevisions.ToString());
                    GaldalinTrace.WriteLine("     TrackRevisions : " + TrackRevisions.ToString());
                    GaldalinTrace.WriteLine("     .");
                    GaldalinTrace.WriteLine("     Application.NormalTemplate.FullName : " + ThisApplication.NormalTemplate.FullName);
                    GaldalinTrace.WriteLine("     Application.NormalTemplate.Saved : " + ThisApplication.NormalTemplate.Saved.ToString());
                    GaldalinTrace.WriteLine("     Application.DisplayAlerts : " + ThisApplication.DisplayAlerts.ToString());
                    GaldalinTrace.WriteLine("     Application.ScreenUpdating : " + ThisApplication.ScreenUpdating.ToString());
                    GaldalinTrace.WriteLine("     Application.UserName : " + ThisApplication.UserName);
                    GaldalinTrace.WriteLine("     Application.Version : " + ThisApplication.Version);
                    GaldalinTrace.WriteLine("     Application.Visible : " + ThisApplication.Visible.ToString());
                    GaldalinTrace.WriteLine("     ***********************************************************");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void TraceWPReferences()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    m_PstDataAccess.TraceWPReferences();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        // *************************************************************

        #region Bookmark creation and hosting bookmarks inside tables are fully deferred
        public void DeferredTable_BookmarkSelected(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                // Word collections are 1-based, and each deferred table bookmark is assumed to
                // cover one table.
                Table table = bookmark.Tables[1]; // one table per bookmark
                WorkpaperTable workpaperTable = WordToDataAccess.GetWorkpaperTable(table);
                using (FunctionTimer ft = new FunctionTimer(bookmark.Name))
                {
                    // The hosted bookmarks inside the table are created only when the table is
                    // first selected, and the table's own bookmark is then recreated.
                    BookmarkManager.CreateDeferredHostedBookmarks(workpaperTable, table);
                    BookmarkManager.RecreateTableBookmark(workpaperTable, table);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Handles the first selection of a row whose bookmarks were deferred: it creates the
        /// hosted bookmarks inside the row, switches the bookmark from this handler to the normal
        /// row handlers, and then runs the row-selected logic for the current selection.
        /// </summary>
        public void DeferredRow_BookmarkSelected(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                Row row = bookmark.Rows[1]; // one row per bookmark
                WorkpaperRow workpaperRow = WordToDataAccess.GetWorkpaperRow(row);
                using (FunctionTimer ft = new FunctionTimer(bookmark.Name))
                {
                   BookmarkManager.CreateDeferredHostedBookmarks(workpaperRow, row);
                    // Removing this handler means the deferred work runs only once for this
                    // bookmark.
                    bookmark.Selected -= new SelectionEventHandler(this.DeferredRow_BookmarkSelected);
                    // Each handler is removed before it is added, so repeated calls leave exactly
                    // one subscription of each.
                    bookmark.Selected -= new SelectionEventHandler(this.Row_BookmarkSelected);
                    bookmark.Selected += new SelectionEventHandler(this.Row_BookmarkSelected);
                    bookmark.Deselected -= new SelectionEventHandler(this.Row_BookmarkDeselected);
                    bookmark.Deselected += new SelectionEventHandler(this.Row_BookmarkDeselected);
                    // Called directly because the Selected event that brought control here has
                    // already fired, and the new subscription would otherwise first act on the
                    // next selection.
                    Row_BookmarkSelected(sender, e);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        // *************************************************************

        #region Row Bookmark event handlers
        public void Row_BookmarkSelected(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    // Only bookmarks that map to a WorkpaperRow refresh the pane; other objects
                    // are ignored.
                    WorkpaperRow workpaperRow = KTDataAccess.GetWorkpaperObjectByBookmark(bookmark.Name) as WorkpaperRow;
                    if (workpaperRow != null && m_ktActionsPane != null)
                    {
                        m_ktActionsPane.RowSelectionChange();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Row_BookmarkDeselected(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    WorkpaperRow workpaperRow = KTDataAccess.GetWorkpaperObjectByBookmark(bookmark.Name) as WorkpaperRow;
                    if (workpaperRow != null)
                    {
                        if (m_ktActionsPane != null)
                        {
                            m_ktActionsPane.RowSelectionChange();
                        }
                        // On leaving a row every cell in it is stored or refreshed, with null in
                        // place of a bookmark range, unlike Cell_BookmarkDeselected which passes
                        // its own bookmark.
                        foreach (WorkpaperCell cell in workpaperRow.Cells)
                        {
                            CellValues.StoreOrRefreshCellText(cell, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        // *************************************************************

        #region Cell Bookmark event handlers

        public void Cell_BeforeRightClick(object sender, Microsoft.Office.Tools.Word.ClickEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    // Closes any visible floatie before Word shows its context menu; null checks
                    // cover no floatie yet and a floatie without UI.
                    if (m_CurrentFlotie != null)
                    {
                        if (m_CurrentFlotie.FloatieUI != null)
                        {
                            if (m_CurrentFlotie.FloatieUI.Visible)
                            {
                                m_CurrentFlotie.FloatieUI.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void Cell_BookmarkSelected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    m_CurrentCellBookmarkName = bookmark.Name;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Cell_BookmarkDeselected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    // Non-cell objects are ignored; for a cell, its text is saved or refreshed
                    // from the bookmark's Word range as the selection leaves it.
                    WorkpaperCell workpaperCell = KTDataAccess.GetWorkpaperObjectByBookmark(bookmark.Name) as WorkpaperCell;
                    if (workpaperCell != null)
                    {
                        CellValues.StoreOrRefreshCellText(workpaperCell, bookmark.InnerObject);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens a floatie for check-box, drop-down and numeric cells in Use mode, or in Build mode
        /// when the registry allows it. It refuses, with a message, while multi-editor protection
        /// is in use and any table is unprotected. The cell is refreshed first, and the floatie is
        /// created only when HasLicense is true.
        /// </summary>
        public void Cell_BookmarkSelectionChange(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    WorkpaperCell workpaperCell = KTDataAccess.GetWorkpaperObjectByBookmark(bookmark.Name) as WorkpaperCell;
                    
                    if (workpaperCell != null)
                    {
                        switch (workpaperCell.Type)
                        {
                            case CellType.CheckBox:
                            case CellType.DropDown:
                            case CellType.Numeric:
                                if (KTWorkpaperMode == WorkpaperMode.Use || KtRegistryCurrentUser.BuildModeFloatiesEnabled)
                                {
                                    if ((DocumentProtectionMultipleEditors.IsUsed) && 
                                        (DocumentProtectionMultipleEditors.IsAnyTableUnprotected))
                                    {
                                        WordMessageBox.ShowError(MessageResources.Msg_Floatie_Cannot_Open_In_UnprotectedTable);
                                        // Returns before refreshing the cell, so an unprotected
                                        // table leaves the cell untouched.
                                        return;
                                    }
                                    CellValues.RefreshContentsOfWordCell(workpaperCell);

                                    if (Globals.ThisDocument.HasLicense)
                                    {
                                        // The floatie is anchored to the first Word cell of the
                                        // bookmark and kept as the current floatie; the previous
                                        // one is not closed here.
                                        Floatie floatie = new Floatie(workpaperCell, bookmark.Cells[1]);
                                        m_CurrentFlotie = floatie;
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        // *************************************************************

        #region Tip Bookmark event handlers

        public void Tip_BookmarkSelected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    if (m_ktActionsPane != null)
                    {
                        // Selecting and deselecting a tip bookmark both just ask the pane to
                        // update its tip view.
                        m_ktActionsPane.BookmarkTipSelectionChange();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Tip_BookmarkDeselected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    if (m_ktActionsPane != null)
                    {
                        m_ktActionsPane.BookmarkTipSelectionChange();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void TipIndicator_BookmarkBeforeDoubleClick(System.Object sender, Microsoft.Office.Tools.Word.ClickEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer())
                {
                    WorkpaperCell workpaperCell = KTDataAccess.GetWorkpaperObjectByBookmark(bookmark.Name) as WorkpaperCell;
                    // Double-clicks on cells of any type other than Komment are left to Word;
                    // Komment cells and bookmarks that are not cells open the tip pane instead.
                    if (workpaperCell != null && workpaperCell.Type != CellType.Komment)
                    {
                        return;
                    }
                    ShowTipPane();
                    // Cancelling stops Word's own double-click action after the tip pane has been
                    // shown.
                    e.Cancel = true;
                    TipIndicator.MoveInsertionPointToLeft(e.Selection, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void TipIndicator_BookmarkSelected(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    // Moves the insertion point to the left of the tip indicator whenever the
                    // indicator is selected; the false argument differs from the double-click
                    // path, which passes true.
                    TipIndicator.MoveInsertionPointToLeft(e.Selection, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void TipIndicator_BookmarkSelectionChange(System.Object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    // Also records the bookmark as the current cell, the same way
                    // Cell_BookmarkSelected does.
                    m_CurrentCellBookmarkName = bookmark.Name;
                    TipIndicator.MoveInsertionPointToLeft(e.Selection, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        // *************************************************************

        #region Related Workpaper BeforeDoubleClick
        
        public void RelatedWorkpaperReference_BookmarkBeforeDoubleClick(System.Object sender, Microsoft.Office.Tools.Word.ClickEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark bookmark = sender as Microsoft.Office.Tools.Word.Bookmark;
                using (new FunctionTimer(bookmark.Name))
                {
                    WorkpaperReference workpaperReference = Globals.ThisDocument.KTDataAccess.GetWorkpaperReferenceByBookmarkName(bookmark.Name);
                    if (workpaperReference == null)
                    {
                        // The thrown exception is caught below and its message shown to the user.
                        throw new GaldalinApplicationException(GaldalinExceptionCode.None, "Unable to retrieve Workpaper Reference Object.");
                    }
                    
                    Object direction = WdCollapseDirection.wdCollapseEnd;
                    Microsoft.Office.Interop.Word.Range bookmarkRange = bookmark.Range;
                    // Collapsing to the end and selecting moves the caret past the reference, so
                    // the reference text does not stay selected.
                    bookmarkRange.Collapse(ref direction);
                    bookmarkRange.Select();
                    if (m_ktActionsPane != null)
                    {
                        m_ktActionsPane.RefreshNow();
                    }
                    OpenWPReference(workpaperReference.Workpaper, workpaperReference.Related, workpaperReference.Related);
                    // Cancelled after the open call, so Word does not also handle the
                    // double-click.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                WordMessageBox.ShowError(ex.Message);
            }
        }
        #endregion

        // *************************************************************

        #region Startup & Initialization
        private void ThisDocument_Startup(object sender, System.EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                // A registry switch that shows a message box before any work, letting a debugger
                // be attached.
                if (KtRegistryCurrentUser.PauseOnStartup)
                {
                    WordMessageBox.ShowInfo("Pausing at beginning of ThisDocument_Startup");
                }

                // Screen updating stays off for the whole startup and is restored when this scope
                // ends, including on the early returns.
                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                {
                    try
                    {
                        // When events are disabled for this document, the handlers are unwired and
                        // startup stops; the finally block still traces and reactivates.
                        if (KtMutexHelper.IsVSTOEventsDisabled(FullName))
                        {
                            GaldalinTrace.WriteLine("IsVSTOEventsDisabled=true");
                            UnwireEvents();
                            return;
                        }

                        ReactivateIfNotActive();
                        GaldalinTrace.WriteLine("Name : " + Name.ToString());
                        GaldalinTrace.WriteLine("FullName : " + FullName.ToString());
                        GaldalinTrace.WriteLine("ReadOnly : " + ReadOnly.ToString());
                        GaldalinTrace.WriteLine("Saved : " + Saved.ToString());
                        GaldalinTrace.WriteLine("InnerObject.Saved : " + InnerObject.Saved.ToString());

                        // Must run before the checks below, because it sets the static stand-alone
                        // and workpaper flags they read.
                        CheckAndReadStandAloneInfo();

                        // A stand-alone document outside Build mode with no installed application
                        // path is made read-only on disk where possible, the user is told, and
                        // startup stops.
                        if ((KTWorkpaperMode != WorkpaperMode.Build) && IsThisDocumentKTStandAlone &&
                            (string.IsNullOrEmpty(ApplicationPath)))
                        {
                            // Attempt to make document Read-only
                            try
                            {
                                System.IO.File.SetAttributes(FullName, System.IO.File.GetAttributes(FullName) | System.IO.FileAttributes.ReadOnly);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            WordMessageBox.ShowError(MessageResources.Msg_StandAlone_NotInstalled);
                            return;
                        }

                        // Ordinary Word documents stop here, so no plan is made and none of the
                        // steps below run.
                        if (!IsThisDocumentKTDoc)
                        {
                            return;
                        }

                        // Fills the m_startup flags; the steps below run in fixed order, each
                        // gated by its flag and by ErrorDuringStartup.
                        PlanStartup();

                        if (!ErrorDuringStartup)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    // Runs whenever no error has been recorded, whatever the plan
                                    // says; a missing runtime storage control stops all later
                                    // guarded steps.
                                    FindRuntimeStorageControl();
                                    if (m_ctrlRuntimeStorage == null)
                                    {
                                        ErrorDuringStartup = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoAttachTemplate)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // Reactivation runs on both sides because attaching a template
                                    // can change the active document; the customization context is
                                    // then pointed at the newly attached template.
                                    AttachTemplate();
                                    ReactivateIfNotActive();
                                    ThisApplication.CustomizationContext = (Microsoft.Office.Interop.Word.Template)this.AttachedTemplate;
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoInitializeKTDataAccess)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // After this call KTDataAccess is set, so KTWorkpaperMode
                                    // reads from the workpaper metadata instead of the custom
                                    // property.
                                    InitializeKTDataAccess();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoGetHelpFilePath)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    GetHelpFilePath();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // For Use-mode documents that are not being generated as templates,
                        // protection is removed here; later
                        // DocumentProtection.InitializeProtection runs under the same mode test.
                        if ((!ErrorDuringStartup) && (KTWorkpaperMode == WorkpaperMode.Use) && 
                            !KtMutexHelper.IsGeneratingTemplate(FullName))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    WordProtection.SetProtection(WdProtectionType.wdNoProtection);
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // Style setup shares the DoAttachTemplate flag, so it runs only in plans
                        // that attach the template.
                        if ((!ErrorDuringStartup) && (m_startup.DoAttachTemplate))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    InitializeSmartToolsStyle();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoInitCCW)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // InitCCW catches its own exceptions, so a failed wrapper does
                                    // not set ErrorDuringStartup here.
                                    InitCCW();

                                    // The command map is loaded from the install folder first; if
                                    // that load reports failure, the copy embedded in resources is
                                    // used.
                                    bool bWranglerSuccess = WordCommandHandlerXml.LoadFromFile(ApplicationPath + "WordCommands.xml");
                                    if (!bWranglerSuccess)
                                    {
                                        WordCommandHandlerXml.LoadFromString(Helper.Resources.Resources.WordCommands);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoGlobalOptionsFromWM)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    InitializeGlobalOptionFromWM();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoEnsureBookmarks)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    BookmarkManager.CreateHostedBookmarks();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoRefreshFromXml)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    RefreshContentsFromDAL();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && (m_startup.DoSilentValidation))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    RunSilentValidation();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoRefreshSignoffs)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    SignoffBL.RefreshSignoffs();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoRefreshWorkpaperReferences)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    // The references are refreshed only while the engagement is
                                    // running; otherwise the step passes without doing anything.
                                    if (KtMutexHelper.IsEngagementRunning())
                                    {
                                        ReactivateIfNotActive();
                                        WPReference.RefreshWorkpaperReferences();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup)
                            && (m_startup.DoVerifyRelatedWorkpaperReferences))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // Use mode verifies with true and shows no summary here; Build
                                    // mode verifies with false and shows a summary message when
                                    // any reference is invalid. Template mode does nothing in this
                                    // step.
                                    switch (KTWorkpaperMode)
                                    {
                                        case WorkpaperMode.Use:
                                            WPReference.VerifyRelatedWorkpaperReferences(true);
                                            break;
                                        case WorkpaperMode.Build:
                                            int nInvalidCount = WPReference.VerifyRelatedWorkpaperReferences(false);
                                            if (nInvalidCount > 0)
                                            {
                                                WordMessageBox.ShowError("Invalid workpaper references were found. Please run View/Validate for details.");
                                            }
                                            break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoRefreshHeaderFooterFields)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    RefreshHeaderFooterFields();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoAttachVisualIndicators)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    TipBookmarks.InitializeBookmarkTips();
                                    TipIndicator.EnsureInTaggedTables();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoChangeDocumentView)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // Only on the first open is the view switched to print layout
                                    // at 100% zoom; later opens keep the user's view.
                                    if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIsFirstOpened)
                                    {
                                        ActiveWindow.View.Type = WdViewType.wdPrintView;
                                        ActiveWindow.View.Zoom.Percentage = 100;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoTrackRevision)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    TrackChanges.InitializeTrackRevisionsAndShowRevisions();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoAutomaticRepair)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    AutomaticRepair.DoAutomaticRepairs();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // This step does not check ErrorDuringStartup, so protection is set up for
                        // Use-mode documents even after an earlier step failed.
                        if ((KTWorkpaperMode == WorkpaperMode.Use) && !KtMutexHelper.IsGeneratingTemplate(FullName))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    DocumentProtection.InitializeProtection();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && (m_startup.DoSelectEachTableOneByOne))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    WordLibrary.SelectEachTableOneByOne();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }


                        if ((!ErrorDuringStartup) && (m_startup.DoForceRepaginateDocument))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    WordLibrary.ForceRepaginateDocument();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && (m_startup.DoCreateMenusAndToolbar))
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // SetMenuState returning false counts as a startup error; the
                                    // stand-alone tick-mark handler is created only after it.
                                    ErrorDuringStartup = !UserInterface.Menu.SetMenuState();
                                    if (IsThisDocumentKTStandAlone)
                                    {
                                        this.m_StandAloneTickMarkHandler = new StandAloneTickMarkHandler(WordCommandBarHandler.TorreZaTickMarkToolBar);
                                        this.m_StandAloneTickMarkHandler.Data.ReadTickMark(KtRegistryCurrentUser.TickmarkLocationStandAlone, this.m_StandAloneTickMarkHandler.TickMarkDBConnection);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoAddEventHandlers)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // A false result from adding command-bar handlers stops the
                                    // remaining steps.
                                    ErrorDuringStartup = !WordCommandBarHandler.AddEventHandlers();
                                    if (KTWorkpaperMode == WorkpaperMode.Build)
                                    {
                                        SelectionChange += new SelectionEventHandler(this.ThisDocument_SelectionChange);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if ((!ErrorDuringStartup) && m_startup.DoAttachActionPane)
                        {
                            try
                            {
                                // No reactivation before this step; AttachActionPane itself adds
                                // the control only when no error has been recorded.
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    AttachActionPane();
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if (!ErrorDuringStartup)
                        {
                            try
                            {
                                using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                                {
                                    ReactivateIfNotActive();
                                    // The user's current drag-and-drop setting is captured before
                                    // it is turned off, so deactivation can restore it.
                                    m_bAllowDragAndDrop = WordLibrary.GetAllowDragAndDrop();
                                    WordLibrary.SetAllowDragAndDrop(false);
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // Runs only when the metadata exists and reports a delta; the merge is not
                        // wrapped in its own try, so a failure reaches the outer catch and is
                        // shown to the user.
                        if ((!ErrorDuringStartup) 
                            && KTWorkpaperMode == WorkpaperMode.Use
                            && WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData != null
                            && WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.HasDelta)
                        {
                            MergeCustomization = new MergeCustomization();
                            MergeCustomization.DoComapreAndMerge();
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        WordMessageBox.ShowError(ex.Message);
                    }
                    finally
                    {
                        // Runs after every path through startup, including the early returns;
                        // reactivation runs on both sides of the trace because the trace reads
                        // window state.
                        ReactivateIfNotActive();
                        TraceWordStatus();
                        ReactivateIfNotActive();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the data access object from the taxonomy file, the document's full name, the
        /// cached workpaper XML and the title file. Load failures are shown and set
        /// ErrorDuringStartup without throwing, while exceptions are rethrown so the caller also
        /// sets it. Build mode also requires a title file that loads and has at least one list.
        /// </summary>
        private void InitializeKTDataAccess()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    string strXmlTaxonomyFile = string.Empty;
                    string strXmlTaxonomyFile2 = ApplicationPath + m_strTaxonomyFile;

                    string strXmlTitleFile = string.Empty;
                    string strPath = this.Path;
                    // A pathless (never saved) document searches the application path for the
                    // title file instead.
                    if (String.IsNullOrEmpty(strPath))
                    {
                        strPath = ApplicationPath;
                    }
                    string[] files = Directory.GetFiles(strPath, m_strTitleFile);
                    // Only with a debugger attached is the application base directory searched as
                    // a fallback.
                    if ((files.Length == 0) && (Debugger.IsAttached))
                    {
                        files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, m_strTitleFile);
                    }
                    if (files.Length > 0)
                    {
                        // With several matches the first one returned by GetFiles is used.
                        strXmlTitleFile = files[0];
                    }
                    else
                    {
                        strXmlTitleFile = "";
                    }

                    m_PstDataAccess = new KtDataAccess(strXmlTaxonomyFile2, FullName, SmartToolsWorkpaperXmlData, strXmlTitleFile);
                    TraceWPReferences();

                    if (Debugger.IsAttached)
                    {
                        // With a debugger attached the stored mode is forced to Build, so the
                        // KTWorkpaperMode reads that follow return Build.
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STMode = WorkpaperMode.Build.ToString();
                    }
                    KtDocumentMetaData.STDocMetaDataInstance.PopulateCustomDocProperties();
                    // Runs before the load checks below, so the delta attributes are added even
                    // when a later check fails.
                    SetRequiredInformationForDelta();
                    if (!m_PstDataAccess.TaxonomyDataLoaded)
                    {
                        WordMessageBox.ShowError("Error loading taxonomy file: " + strXmlTaxonomyFile2);
                        ErrorDuringStartup = true;
                    }
                    if (KTWorkpaperMode == WorkpaperMode.Build)
                    {
                        if (string.IsNullOrEmpty(strXmlTitleFile))
                        {
                            WordMessageBox.ShowError(String.Format("Failed to find title xml file:\n\n{0}\n{1}", strPath, m_strTitleFile));
                            ErrorDuringStartup = true;
                        }
                        else if (!m_PstDataAccess.TitleDataLoaded)
                        {
                            WordMessageBox.ShowError("Error loading title xml file: " + strXmlTitleFile);
                            ErrorDuringStartup = true;
                        }
                        else
                        {
                            // A title file that loads but yields zero lists is treated as an error
                            // in Build mode.
                            if (m_PstDataAccess.GetAllTitleLists().Count == 0)
                            {
                                WordMessageBox.ShowError("No lists found in title xml file: " + strXmlTitleFile
                                    + "\n\nPerhaps the root element needs to be renamed from GaldalinSmartToolsTitle to GaldalinTorreZaTitle?");
                                ErrorDuringStartup = true;
                            }
                        }
                    }
                    if (!m_PstDataAccess.WorkpaperDataLoaded)
                    {
                        WordMessageBox.ShowError("Error loading workpaper xml");
                        ErrorDuringStartup = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Attaches the template from the user's Application Data template folder, whatever
        /// template the document named before. If the file is absent an exception is thrown, shown
        /// and rethrown, and the caller records a startup error.
        /// </summary>
        private void AttachTemplate()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // always get the default version from Application Data!

                    string strTemplateFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                        "\\Microsoft\\Templates\\Galdalin.TorreZa.dot";
                    if (!File.Exists(strTemplateFileName))
                    {
                        throw new GaldalinApplicationException("Galdalin.TorreZa.dot is missing\r\n\r\n" + strTemplateFileName);
                    }
                    AttachedTemplate = strTemplateFileName;
                }
                catch (Exception ex)
                {
                    WordMessageBox.ShowError("Error attaching Galdalin.TorreZa.dot\r\n\r\n" + ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// On a workpaper without the IsFindDeltaBaseGUID root attribute, it adds the attribute
        /// with the value "True" and records false for IsApplyDeltaBaseGUID. On the first open in
        /// Use mode it appends a TemplateData element to the root that copies the root's attributes
        /// and inner XML. Example: an older workpaper opened for the first time gets
        /// IsApplyDeltaBaseGUID="False", while one that already carries the attribute gets "True".
        /// </summary>
        private void SetRequiredInformationForDelta()
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
                    bool bIsApplyDeltaBaseGUID = true;

                    XmlAttribute attrIsFindDeltaBaseGUID = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.Attributes["IsFindDeltaBaseGUID"];
                    if (attrIsFindDeltaBaseGUID == null)
                    {
                        // This is the first time we have opened the workpaper with a delta merge
                        bIsApplyDeltaBaseGUID = false;
                        attrIsFindDeltaBaseGUID = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.CreateAttribute("IsFindDeltaBaseGUID");
                        attrIsFindDeltaBaseGUID.Value = true.ToString();
                        WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.Attributes.Append(attrIsFindDeltaBaseGUID);
                    }

                    // Create an embedded version of the pre-merged title in each workpaper for debugging purposes
                    if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIsFirstOpened &&
                        KTWorkpaperMode == WorkpaperMode.Use)
                    {
                        XmlElement preMergedTitleElem = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.CreateElement("TemplateData");
                        // The attributes are copied after IsFindDeltaBaseGUID has been added, so
                        // the snapshot includes it.
                        foreach (XmlAttribute attribute in WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.Attributes)
                        {
                            XmlAttribute attrT = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.CreateAttribute(attribute.Name);
                            attrT.Value = attribute.Value;
                            preMergedTitleElem.Attributes.Append(attrT);
                        }
                        WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.HasTemplateEmbedded = true;

                        XmlAttribute attr = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.CreateAttribute("IsApplyDeltaBaseGUID");
                        attr.Value = bIsApplyDeltaBaseGUID.ToString();

                        preMergedTitleElem.Attributes.Append(attr);
                        // The inner XML is copied before the element is appended, so the snapshot
                        // does not contain itself.
                        preMergedTitleElem.InnerXml = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.InnerXml;
                        WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.AppendChild(preMergedTitleElem);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Template mode looks for a help file named after the metadata's help GUID string plus
        /// ".CHM" in the document's folder, and tries to copy it there if it is absent. Otherwise,
        /// with the engagement running, the help GUID comes from the database and is formatted in
        /// braces and upper case. A missing database file is reported to the user, and an
        /// unparsable GUID string is traced.
        /// </summary>
        private void GetHelpFilePath()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (KTWorkpaperMode == WorkpaperMode.Template)
                    {
                        // new Guid throws on an empty or malformed string; the catch below traces
                        // it and leaves the help fields as they were.
                        Guid guidHelpChm = new Guid(KTDataAccess.GetWorkpaperMetaData().STTitleHelpCHMFile);
                        if (guidHelpChm != System.Guid.Empty)
                        {
                            string strFile = KTDataAccess.GetWorkpaperMetaData().STTitleHelpCHMFile + ".CHM"; // like {GUID}.CHM
                            string strPath = this.Path;
                            string strHelpPath = System.IO.Path.Combine(strPath, strFile);
                            if (File.Exists(strHelpPath))
                            {
                                m_strHelpFilename = strFile;
                                m_strHelpFilePath = strHelpPath;
                                m_bHelpFileExisted = true;
                            }
                            else
                            {
                                if (TryCopyingHelpFile(strFile, strHelpPath))
                                {
                                    m_strHelpFilename = strFile;
                                    m_strHelpFilePath = strHelpPath;
                                    m_bHelpFileExisted = true;
                                }
                                else
                                {
                                    m_bHelpFileExisted = false;
                                }
                            }
                        }
                    }
                    else if (KtMutexHelper.IsEngagementRunning())
                    {
                        DBAccessMgr dbAccessMgr = new DBAccessMgr();
                        Guid guidDoc = Guid.Empty;
                        string strChildPath = "";
                        // If the binder cannot be resolved from the document path, the method
                        // returns without a message and the help fields keep their defaults.
                        if (!dbAccessMgr.GetBinderGuidFromDocPath(FullName, ref guidDoc, out strChildPath))
                        {
                            return;
                        }
                        Guid guidHelp = dbAccessMgr.GetTitleHelpDocGuid(dbAccessMgr.LocalDBServer, guidDoc, dbAccessMgr.CurrentProfileGuid, out strChildPath);
                        if (guidHelp != Guid.Empty)
                        {
                            StringBuilder sbHelpFilePath = new StringBuilder();
                            // Path is this document's folder; the "B" format gives the braced
                            // form, so the name is the braced GUID in upper case followed by
                            // ".CHM".
                            sbHelpFilePath = sbHelpFilePath.Append(Path);
                            sbHelpFilePath = sbHelpFilePath.Append(@"\");
                            sbHelpFilePath = sbHelpFilePath.Append(guidHelp.ToString("B").ToUpper());
                            sbHelpFilePath = sbHelpFilePath.Append(".CHM");

                            if (File.Exists(sbHelpFilePath.ToString()))
                            {
                                m_strHelpFilename = guidHelp.ToString("B").ToUpper() + ".CHM";
                                m_strHelpFilePath = sbHelpFilePath.ToString();
                                m_bHelpFileExisted = true;
                            }
                            else
                            {
                                WordMessageBox.ShowError(MessageResources.Msg_TitleHelp_NotFoundInBinder);
                                m_bHelpFileExisted = false;
                            }
                        }
                        else
                        {
                            WordMessageBox.ShowError(MessageResources.Msg_TitleHelp_NotFoundInBinder);
                            m_bHelpFileExisted = false;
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
        /// Only stand-alone documents have a search root. Each immediate subfolder of that root is
        /// checked, not deeper ones, and the first copy of the help file found is copied to the
        /// target. File.Copy does not overwrite, so an existing target throws; that is traced and
        /// false is returned.
        /// </summary>
        private bool TryCopyingHelpFile(string strCHMFileName, string strHelpFileName)
        {
            using (FunctionTimer ft = new FunctionTimer(3U))
            {
                try
                {
		            string TemplatesPath = "";
        		    // Reads the static flags directly, so CheckAndReadStandAloneInfo must have run
        		    // for the search to happen.
        		    if (m_bIsThisDocumentKTDoc && m_bIsThisDocumentKTStandAlone)
		            {
			            TemplatesPath = KtRegistryCurrentUser.WorkPaperTemplateLocationStandAlone;
		            }

                    if (TemplatesPath != string.Empty)
                    {
				        string[] direcotories = Directory.GetDirectories(TemplatesPath);
				        string strCHMFilePath = string.Empty;
				        foreach (string directory in direcotories)
				        {
					        strCHMFilePath = directory + "\\" + strCHMFileName;
					        if (File.Exists(strCHMFilePath))
					        {
						        File.Copy(strCHMFilePath, strHelpFileName);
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
        /// Turns off thumbnails and the document map while the control is added to the pane, then
        /// turns back on whichever of them was on. The control is created even after an error but
        /// added only when none is recorded. Use-mode documents then open the tip view.
        /// </summary>
        internal void AttachActionPane()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Set up the actions pane
                    bool prevThumbNails = ActiveWindow.Thumbnails;
                    if (prevThumbNails) ActiveWindow.Thumbnails = false;
                    bool prevDocMap = ActiveWindow.DocumentMap;
                    if (prevDocMap) ActiveWindow.DocumentMap = false;

                    m_ktActionsPane = new KtActionsPane();
                    if (!ErrorDuringStartup)
                    {
                        ActionsPane.Controls.Add(m_ktActionsPane);
                    }
                    
                    if (prevDocMap) ActiveWindow.DocumentMap = true;
                    if (prevThumbNails) ActiveWindow.Thumbnails = true;

                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Use)
                    {
                        ShowTipPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// In Use mode, a non-zero STRefreshContent requests a reset of data in the data island,
        /// with bits 1, 2, 4 and 8 as four separate switches. Example: the value 5 sets the first
        /// and third switches, and RefreshContentsOfWordCells receives false because bit 8 is
        /// clear. The value is then cleared so the reset runs once, and the sign-off options are
        /// stored.
        /// </summary>
        private void RefreshContentsFromDAL()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    int nRefreshContentStorage = KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STRefreshContent;
                    if ((KTWorkpaperMode == WorkpaperMode.Use) && (nRefreshContentStorage != 0))
                    {
                        CellValues.ResetDataInDataIsland(
                            System.Convert.ToBoolean(nRefreshContentStorage & 1),
                            System.Convert.ToBoolean(nRefreshContentStorage & 2),
                            System.Convert.ToBoolean(nRefreshContentStorage & 4),
                            System.Convert.ToBoolean(nRefreshContentStorage & 8));

                        CellValues.RefreshContentsOfWordCells(System.Convert.ToBoolean(nRefreshContentStorage & 8));

                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STRefreshContent = 0;

						// Update the SignOffOptions from the replaced (merged) title
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STProgStepSignOffOptions = SignoffOptions.OptionsAsInteger;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError("Error refreshing document contents during document initialization.");
                }
            }
        }

        /// <summary>
        /// Copies three sign-off display options from the engagement database into SignoffOptions;
        /// the header string that comes back is not used. Exceptions are rethrown so startup
        /// records the error.
        /// </summary>
        private void InitializeGlobalOptionFromWM()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (KtMutexHelper.IsEngagementRunning())
                    {
                        string strHeader = "";
                        DBAccessMgr dbAccessMgr = new DBAccessMgr();
                        bool bShowDateWithUserInitials = false;
                        bool bShowUserInitialsWithNAMark = false;
                        bool bShowDateWithNAMark = false;
                        dbAccessMgr.GetSignOffGlobalOptions(dbAccessMgr.LocalDBServer, out bShowDateWithUserInitials, out bShowUserInitialsWithNAMark, out bShowDateWithNAMark, out strHeader);
                        SignoffOptions.ShowDateWithUserInitials = bShowDateWithUserInitials;
                        SignoffOptions.ShowUserInitialsWithNAMark = bShowUserInitialsWithNAMark;
                        SignoffOptions.ShowDateWithNAMark = bShowDateWithNAMark;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void RunSilentValidation()
        {
        }

        /// <summary>
        /// For each section it visits the first-page and primary headers and footers. Fields of any
        /// kind other than None are unlocked; date, save-date, print-date and page-count fields are
        /// then updated and locked again, so they keep the value computed now. Other fields are
        /// left unlocked.
        /// </summary>
        private void RefreshHeaderFooterFields()
        {
            try
            {
                foreach (Microsoft.Office.Interop.Word.Section docSection in Sections)
                {
                    foreach (Microsoft.Office.Interop.Word.Field wordField in docSection.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                    {
                        if (wordField.Kind != WdFieldKind.wdFieldKindNone)
                        {
                            wordField.Locked = false;
                            if ((wordField.Type == WdFieldType.wdFieldDate) ||
                                (wordField.Type == WdFieldType.wdFieldSaveDate) ||
                                (wordField.Type == WdFieldType.wdFieldPrintDate) ||
                                (wordField.Type == WdFieldType.wdFieldNumPages))
                            {
                                wordField.Update();
                                wordField.Locked = true;
                            }
                        }
                    }
                    foreach (Microsoft.Office.Interop.Word.Field wordField in docSection.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
                    {
                        if (wordField.Kind != WdFieldKind.wdFieldKindNone)
                        {
                            wordField.Locked = false;
                            if ((wordField.Type == WdFieldType.wdFieldDate) ||
                                (wordField.Type == WdFieldType.wdFieldSaveDate) ||
                                (wordField.Type == WdFieldType.wdFieldPrintDate) ||
                                (wordField.Type == WdFieldType.wdFieldNumPages))
                            {
                                wordField.Update();
                                wordField.Locked = true;
                            }
                        }
                    }
                    foreach (Microsoft.Office.Interop.Word.Field wordField in docSection.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    {
                        if (wordField.Kind != WdFieldKind.wdFieldKindNone)
                        {
                            wordField.Locked = false;
                            if ((wordField.Type == WdFieldType.wdFieldDate) ||
                                (wordField.Type == WdFieldType.wdFieldSaveDate) ||
                                (wordField.Type == WdFieldType.wdFieldPrintDate) ||
                                (wordField.Type == WdFieldType.wdFieldNumPages))
                            {
                                wordField.Update();
                                wordField.Locked = true;
                            }
                        }
                    }
                    foreach (Microsoft.Office.Interop.Word.Field wordField in docSection.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
                    {
                        if (wordField.Kind != WdFieldKind.wdFieldKindNone)
                        {
                            wordField.Locked = false;
                            if ((wordField.Type == WdFieldType.wdFieldDate) ||
                                (wordField.Type == WdFieldType.wdFieldSaveDate) ||
                                (wordField.Type == WdFieldType.wdFieldPrintDate) ||
                                (wordField.Type == WdFieldType.wdFieldNumPages))
                            {
                                wordField.Update();
                                wordField.Locked = true;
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
        /// Reads the mode from a custom document property before data access exists. A missing
        /// property leaves an empty string, which Enum.Parse rejects. Any parse failure gives Build
        /// with a debugger attached and Use otherwise.
        /// </summary>
        private WorkpaperMode PeekWorkpaperModeInCDP()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                WorkpaperMode nResult = WorkpaperMode.Use;
                string strMode = string.Empty;
                try
                {
                    Microsoft.Office.Core.DocumentProperties props = (Microsoft.Office.Core.DocumentProperties)CustomDocumentProperties;
                    Microsoft.Office.Core.DocumentProperty objDocProperty = (Microsoft.Office.Core.DocumentProperty)props[WorkpaperMetaData.CDP_ST_MODE];
                    strMode = objDocProperty.Value.ToString();
                }
                catch (Exception)
                {
                }
                try
                {
                    nResult = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), strMode);
                }
                catch
                {
                    if (Debugger.IsAttached)
                    {
                        nResult = WorkpaperMode.Build;
                    }
                    else
                    {
                        nResult = WorkpaperMode.Use;
                    }
                }
                return nResult;
            }
        }

        /// <summary>
        /// Picks the plan by mode; any mode other than Build, Use or Template sets no flags, so the
        /// gated steps are skipped.
        /// </summary>
        private void PlanStartup()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    switch (KTWorkpaperMode)
                    {
                        case WorkpaperMode.Build:
                            PlanStartupBuildMode();
                            break;

                        case WorkpaperMode.Use:
                            PlanStartupUseMode();
                            break;

                        case WorkpaperMode.Template:
                            PlanStartupTemplateMode();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// While the document is freezing or unfreezing no flags are set. Otherwise the first
        /// matching case of silent validation, silent repair and template generation chooses a
        /// reduced plan, and plain Build use gets the full one. Flags not set here keep their
        /// values in KtDocumentStartup.
        /// </summary>
        private void PlanStartupBuildMode()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (!IsFreezingOrUnfreezing)
                    {
                        // Silent validation, silent repair, template generation and normal use
                        // each have their own plan; only one branch runs.
                        if (KtMutexHelper.IsValidatingSilently(FullName))
                        {
                            // Silent validation attaches no template, creates no COM wrapper and
                            // attaches no pane; it only loads data, repairs, ensures bookmarks and
                            // refreshes from XML.
                            m_startup.DoAutomaticRepair = true;
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoRefreshFromXml = true;
                            m_startup.DoSilentValidation = true;
                        }
                        else if (KtMutexHelper.IsRepairingSilently(FullName))
                        {
                            // Silent repair also refreshes sign-offs, references and header and
                            // footer fields, but adds no UI.
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAutomaticRepair = true;
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoGlobalOptionsFromWM = true;
                            m_startup.DoRefreshFromXml = true;
                            m_startup.DoRefreshHeaderFooterFields = true;
                            m_startup.DoRefreshSignoffs = true;
                            m_startup.DoRefreshWorkpaperReferences = true;
                            m_startup.DoVerifyRelatedWorkpaperReferences = true;
                        }
                        else if (KtMutexHelper.IsGeneratingTemplate(FullName))
                        {
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAutomaticRepair = false; // let front-end do it
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoGenerateTemplate = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoInitCCW = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoRefreshFromXml = true;
                        }
                        else
                        {
                            // The full Build plan; it differs from the full Use plan in always
                            // verifying related references.
                            m_startup.DoAddEventHandlers = true;
                            m_startup.DoAttachActionPane = true;
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAttachVisualIndicators = true;
                            m_startup.DoAutomaticRepair = true;
                            m_startup.DoCreateMenusAndToolbar = true;
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoGlobalOptionsFromWM = true;
                            m_startup.DoInitCCW = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoRefreshFromXml = true;
                            m_startup.DoRefreshHeaderFooterFields = true;
                            m_startup.DoRefreshSignoffs = true;
                            m_startup.DoRefreshWorkpaperReferences = true;
                            m_startup.DoVerifyRelatedWorkpaperReferences = true;
                            m_startup.DoTrackRevision = true;
                            m_startup.DoChangeDocumentView = true;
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
        /// Same pattern as the Build plan, without a silent-validation case. Verifying related
        /// references here depends on a registry opt-in.
        /// </summary>
        private void PlanStartupUseMode()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (!IsFreezingOrUnfreezing)
                    {
                        if (KtMutexHelper.IsRepairingSilently(FullName))
                        {
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAutomaticRepair = true;
                            m_startup.DoGlobalOptionsFromWM = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoRefreshHeaderFooterFields = true;
                            m_startup.DoRefreshFromXml = true;
                            m_startup.DoRefreshSignoffs = true;
                            m_startup.DoRefreshWorkpaperReferences = true;
                            if (KtRegistryCurrentUser.UseModeVerifyRelatedWorkpaperReferences)
                            {
                                m_startup.DoVerifyRelatedWorkpaperReferences = true;
                            }
                        }
                        else if (KtMutexHelper.IsGeneratingTemplate(FullName))
                        {
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAutomaticRepair = false; // let front-end do it
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoGenerateTemplate = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoInitCCW = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoRefreshFromXml = true;
                        }
                        else
                        {
                            m_startup.DoAddEventHandlers = true;
                            m_startup.DoAttachActionPane = true;
                            m_startup.DoAttachTemplate = true;
                            m_startup.DoAttachVisualIndicators = true;
                            m_startup.DoAutomaticRepair = true;
                            m_startup.DoCreateMenusAndToolbar = true;
                            m_startup.DoEnsureBookmarks = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoGlobalOptionsFromWM = true;
                            m_startup.DoInitCCW = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoRefreshFromXml = true;
                            m_startup.DoRefreshHeaderFooterFields = true;
                            m_startup.DoRefreshSignoffs = true;
                            m_startup.DoRefreshWorkpaperReferences = true;

                            m_startup.DoTrackRevision = true;
                            m_startup.DoChangeDocumentView = true;

                            if (KtRegistryCurrentUser.UseModeVerifyRelatedWorkpaperReferences)
                            {
                                m_startup.DoVerifyRelatedWorkpaperReferences = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void PlanStartupTemplateMode()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Application.Version is parsed with the invariant culture; a string that is
                    // not a plain decimal throws, is traced, and leaves repagination off.
                    double d = Convert.ToDouble(Application.Version, System.Globalization.CultureInfo.InvariantCulture);

                    if (d >= 12)
                    {
                        m_startup.DoForceRepaginateDocument = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// When the 'PPC' menu is present, replaces any existing 'Px' menu with a new hidden
        /// 'Px' popup inserted at the position of the 'PPC' menu.
        /// </summary>
        private void ProtectFromPPCMenu()
        {
 
            try
            {
                CommandBar menuBar = null;
                CommandBarPopup PpcPopup = null;
                int iIndex = -1;
                try { menuBar = ((Microsoft.Office.Interop.Word.Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"]; }
                catch {  }
                if (menuBar != null)
                {
                    try
                    {
                        // The popup's Index is kept so the new hidden popup can be inserted at
                        // that position; -1 means the menu was not found.
                        PpcPopup = menuBar.Controls["&PPC"] as CommandBarPopup;
                        if (PpcPopup != null) iIndex = PpcPopup.Index;
                        GaldalinTrace.WriteLine(5, "PPC Menu found.");
                    }
                    catch {}

                    if (iIndex != -1)
                    {
                        try
                        {
                            PpcPopup = null;
                            // Any existing Px popup is deleted so that repeated activations leave
                            // only one.
                            PpcPopup = menuBar.Controls["Px"] as CommandBarPopup;
                        }
                        catch { }
                        try
                        {
                            if (PpcPopup != null)
                            {
                                PpcPopup.Delete(missing);
                                GaldalinTrace.WriteLine(5, "Deleting Px menu.");
                            }
                            // Cleared on every path, so a fresh popup is always added once the PPC
                            // menu has been found.
                            PpcPopup = null;
                        }
                        catch { PpcPopup = null; }

                        if (PpcPopup == null)
                        {
                            // Inserted before the PPC menu's index as a temporary control, then
                            // hidden and captioned "Px".
                            PpcPopup = menuBar.Controls.Add(MsoControlType.msoControlPopup, 1, System.Type.Missing, iIndex, true) as CommandBarPopup;
                            PpcPopup.Visible = false;
                            PpcPopup.Caption = "Px";
                            GaldalinTrace.WriteLine(5, "Created Px menu.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
