/*
 * Runs the VSTO workbook's life cycle for this add-in. On startup it decides whether the open
 * workbook is one of its workpapers and, if so, plans and runs an ordered set of startup steps
 * chosen by workpaper mode and by named mutexes that other processes hold. The plan lives in
 * m_startup, and the Activate handler reads it again later to build menus and attach command-bar
 * handlers. Each step runs only while ErrorDuringStartup is false, so the first failing step stops
 * the rest. Lazily cached flags, some static and so shared by every instance of the class, hold
 * the answers about freezing, template generation, licensing and workpaper identity; shutdown
 * removes menus, closes the help viewer and releases the COM wrapper.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Permissions;
using System.Diagnostics;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using System.Resources;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.Excel.BusinessLogic;
using Galdalin.TorreZa.CCW;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.GenerateTemplates;
using Galdalin.TorreZa.Excel.UserInterface;
using Galdalin.TorreZa.Excel.Helper.Messages;

namespace Galdalin.TorreZa.Excel
{
    [StartupObject(0)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisWorkbook
    {
        #region [ Declaration ]
        /// <summary>
        /// COM wrapper created by InitCCW and disposed by ReleaseCCW at shutdown. It stays null
        /// when the plan skips that step or the constructor fails.
        /// </summary>
        private ExcelCCW m_CCW = null;
        /// <summary>
        /// Custom control hosted inside the VSTO ActionsPane. Only AttachActionPane sets it, so it
        /// is null in Use mode, and each caller checks for null before using it.
        /// </summary>
        private KtActionsPane m_KtActionsPane = null;
        /// <summary>
        /// Workpaper data access, set in InitializeKTDataAccess. While it is null, KTWorkpaperMode
        /// reads the mode from custom document properties instead, and BeforeSave skips writing
        /// properties.
        /// </summary>
        private KtDataAccess m_PstDataAccess = null;
        /// <summary>
        /// Makes ExcelCommandBarHandler.AddEventHandlers run once, on the first activation whose
        /// plan asks for it, although Activate fires repeatedly.
        /// </summary>
        private bool m_bMenuEventHandlerInitialized = false;
        /// <summary>
        /// Cached result of IsFreezingOrUnfreezing; meaningful only once
        /// m_bTestedFreezingOrUnfreezing is true.
        /// </summary>
        private bool m_bFreezingOrUnfreezing = false;
        /// <summary>
        /// Set after the freezing mutex has been probed, so the probe runs at most once per
        /// instance.
        /// </summary>
        private bool m_bTestedFreezingOrUnfreezing = false;
        /// <summary>
        /// Cached value and tested flag for IsGeneratingTemplate, following the same pattern as the
        /// freezing pair.
        /// </summary>
        private bool m_bGeneratingTemplate = false;
        private bool m_bTestedIsGeneratingTemplate = false;
        /// <summary>
        /// Static, so the licence answer computed by DetermineLicenseStatus is reused by every
        /// instance of this class.
        /// </summary>
        private static bool m_bHasLicense = false;
        /// <summary>
        /// Set only when DetermineLicenseStatus finishes without an exception, so a failed check is
        /// retried on the next HasLicense read.
        /// </summary>
        private static bool m_bTestedHasLicense = false;

        /// <summary>
        /// File name that InitializeKTDataAccess searches for in the workbook's folder, or in
        /// ApplicationPath when the workbook has no path. It contains no wildcard characters, so
        /// Directory.GetFiles matches only that exact name.
        /// </summary>
        public string m_strTitleFile = "{D0AFCF68-7D0E-11D2-BAA8-0020AF740601}.xml";
        /// <summary>
        /// Full path of the title help file. It stays empty until GetHelpFilePath finds or copies
        /// one, and ShowTitleHelp launches whatever is stored here.
        /// </summary>
        private string m_strHelpFilePath = string.Empty;
        private string m_strHelpFilename = string.Empty;
        /// <summary>
        /// True only when GetHelpFilePath located the help file; it stays false in Build mode when
        /// no engagement is running.
        /// </summary>
        private bool m_bHelpFileExisted = false;
        /// <summary>
        /// Help viewer started by ShowTitleHelp, kept so that the next call and shutdown can close
        /// it first.
        /// </summary>
        private Process m_HelpProcess = null;
        /// <summary>
        /// Set by any failing startup step; every later step tests it and is skipped.
        /// </summary>
        private bool m_bErrorDuringStartup = false;

        /// <summary>
        /// Static cache behind IsThisWorkbookKTDoc. CheckAndReadStandAloneInfo also sets it to true
        /// directly for StandAlone workpapers.
        /// </summary>
        private static bool m_bIsThisWorkbookKTDoc = false;
        /// <summary>
        /// Static flag telling IsThisWorkbookKTDoc that its check has already run.
        /// </summary>
        private static bool m_bTestThisWorkbookKTDoc = false;
        /// <summary>
        /// Static; set only by CheckAndReadStandAloneInfo, when the StandAlone custom property
        /// parses as true.
        /// </summary>
        private static bool m_bIsThisWorkbookKTStandAlone = false;

        /// <summary>
        /// Client and StandAlone variable data; created only for StandAlone workpapers.
        /// </summary>
        private StandAloneInfo m_StandAloneInfo = null;
        /// <summary>
        /// Created lazily in ThisWorkbook_Activate for StandAlone workpapers;
        /// ShowTickMarkDefination depends on it existing.
        /// </summary>
        private StandAloneTickMarkHandler m_StandAloneTickMarkHandler = null;
        /// <summary>
        /// True when the workbook was opened as a StandAlone template preview; BeforeSave refuses
        /// to save such a workbook.
        /// </summary>
        private bool m_StandAlonePreviewTemplate = false;
        /// <summary>
        /// Passed for optional COM parameters so that they take their defaults.
        /// </summary>
        private object missing = System.Type.Missing;

        /// <summary>
        /// Startup plan. The PlanStartup methods set its Do* flags, and ThisWorkbook_Startup and
        /// ThisWorkbook_Activate read them. Any flag no plan method sets keeps the value
        /// KtDocumentStartup gives it.
        /// </summary>
        private KtDocumentStartup m_startup = new KtDocumentStartup();
        #endregion

        /// <summary>
        /// Exposes the hosted pane control; null unless AttachActionPane has run.
        /// </summary>
        public KtActionsPane KTActionsPane
        {
            get { return m_KtActionsPane; }
        }

        #region [ Startup ]
        /// <summary>
        /// Entry point after VSTO initialization. The sequence is: stop if events are disabled for
        /// this file; read StandAlone info; refuse StandAlone workpapers when the StandAlone
        /// application path is missing; stop for workbooks that are not workpapers; then plan and
        /// run the steps. Every return inside the try still runs the finally, so reactivation and
        /// the status trace happen on all paths.
        /// </summary>
        private void ThisWorkbook_Startup(object sender, System.EventArgs e)
        {
            using (new FunctionTimer())
            {
                // A current-user registry switch that blocks startup on an information box before
                // anything else runs.
                if (KtRegistryCurrentUser.PauseOnStartup)
                {
                    ExcelMessageBox.ShowInfo("Pausing at beginning of ThisWorkbook_Startup");
                }

                // Because of the using scope, the ExcelScreenUpdating object is disposed on every
                // exit path, including the early returns below.
                using (new ExcelScreenUpdating(false))
                {
                    try
                    {
                        // When this file's VSTO events are marked as disabled, the handlers are
                        // unwired and nothing else is initialized.
                        if (KtMutexHelper.IsVSTOEventsDisabled(FullName))
                        {
                            GaldalinTrace.WriteLine("IsVSTOEventsDisabled=true");
                            UnwireEvents();
                            return;
                        }

                        // ReactivateIfNotActive is called before each step so that every step
                        // starts with this workbook active. It does nothing when the workbook
                        // already is active.
                        ReactivateIfNotActive();

                        GaldalinTrace.WriteLine("Name : " + Name.ToString());
                        GaldalinTrace.WriteLine("FullName : " + FullName.ToString());
                        GaldalinTrace.WriteLine("IsActiveWorkbook : " + IsActiveWorkbook.ToString());
                        GaldalinTrace.WriteLine("ReadOnly : " + ReadOnly.ToString());
                        GaldalinTrace.WriteLine("Saved : " + Saved.ToString());

                        ReactivateIfNotActive();
                        // Must run before the StandAlone test below and before
                        // IsThisWorkbookKTDoc, because this call sets the StandAlone flag and may
                        // set the workpaper flag.
                        CheckAndReadStandAloneInfo();

                        // The mode here still comes from custom document properties, because
                        // KTDataAccess is null. A StandAlone workpaper outside Build mode with no
                        // StandAlone application path is switched to read-only, and startup stops
                        // after an error message.
                        if (KTWorkpaperMode != WorkpaperMode.Build && IsThisWorkbookKTStandAlone && string.IsNullOrEmpty(ApplicationPath))
                        {
                            // DisplayAlerts is saved and then restored in finally, so the user's
                            // setting survives even if ChangeFileAccess throws. Alerts stay off
                            // while the access change runs.
                            bool bDisplayAlerts = this.ThisApplication.DisplayAlerts;
                            try
                            {
                                this.ThisApplication.DisplayAlerts = false;
                                ChangeFileAccess(XlFileAccess.xlReadOnly, missing, missing);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            finally
                            {
                                this.ThisApplication.DisplayAlerts = bDisplayAlerts;
                            }

                            ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_StandAlone_NotInstalled);
                            return;
                        }

                        // This first read evaluates and caches IsThisWorkbookKTDoc. Ordinary
                        // workbooks stop here with no plan, so Activate later finds none of the
                        // plan flags set by this class.
                        if (!IsThisWorkbookKTDoc)
                        {
                            GaldalinTrace.WriteLine("*** Not a TorreZa workpaper");
                            return;
                        }

                        // Fills m_startup's Do* flags for the current mode. Exceptions from it
                        // reach the outer catch and are shown to the user.
                        PlanStartup();

                        // Each step below follows one pattern: it is skipped once
                        // ErrorDuringStartup is set, and any exception is traced and turned into
                        // ErrorDuringStartup = true. InitCCW and GetHelpFilePath trace their own
                        // exceptions without rethrowing, so they do not set the flag through this
                        // path.
                        if (!ErrorDuringStartup && m_startup.DoInitCCW)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                                InitCCW();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // Must run before GetHelpFilePath, because in Use mode that step reads
                        // workpaper metadata from KTDataAccess.
                        if (!ErrorDuringStartup && m_startup.DoInitializeKTDataAccess)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                                InitializeKTDataAccess();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if (!ErrorDuringStartup && m_startup.DoGetHelpFilePath)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                                GetHelpFilePath();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        // Attaching and clearing are alternatives. The Build plan attaches the
                        // custom pane; the Use plan sets DoAttachActionPane to false and
                        // DoClearActionsPane to true, so the pane is emptied instead.
                        if (!ErrorDuringStartup && m_startup.DoAttachActionPane)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                                AttachActionPane();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }
                        else if (!ErrorDuringStartup && m_startup.DoClearActionsPane)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                                ActionsPane.Clear();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }

                        if (!ErrorDuringStartup && m_startup.DoAddEventHandlers)
                        {
                            try
                            {
                                ReactivateIfNotActive();
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                ErrorDuringStartup = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Anything not handled inside a step, including exceptions from
                        // PlanStartup, is traced and shown in an error box. Startup then ends
                        // without setting ErrorDuringStartup.
                        GaldalinTrace.WriteException(ex);
                        ExcelMessageBox.ShowError(ex.Message);
                    }
                    finally
                    {
                        ReactivateIfNotActive();
                        // Runs on every exit, including the early returns, so the trace always
                        // records the final workbook and Excel state.
                        TraceExcelStatus();
                        ReactivateIfNotActive();
                    }
                }
            }
        }

        /// <summary>
        /// Creates KtDataAccess, initializes its metadata and populates custom document properties,
        /// then in Build mode loads title data from the title XML file. The file is sought in the
        /// workbook's folder, or in ApplicationPath for an unsaved workbook. A missing file is
        /// reported only in Build mode; in other modes it passes silently. Exceptions are traced
        /// and rethrown, so the startup caller sets ErrorDuringStartup.
        /// </summary>
        private void InitializeKTDataAccess()
        {
            using (new FunctionTimer())
            {
                try
                {
                    string strError = string.Empty;
                    string strTitleXmlFile = string.Empty;
                    string strPath = Path;

                    // An unsaved workbook has an empty Path, so the installation path is searched
                    // instead.
                    if (string.IsNullOrEmpty(strPath))
                    {
                        strPath = ApplicationPath;
                    }

                    // Only the first match is used; the name has no wildcards, so there is at most
                    // one.
                    string[] titleFiles = Directory.GetFiles(strPath, m_strTitleFile);

                    if (titleFiles.Length > 0)
                    {
                        strTitleXmlFile = titleFiles[0];
                    }
                    else
                    {
                        strTitleXmlFile = "";
                        strError = string.Format(Galdalin_TorreZa_Excel_MessageResources.Msg_TitleXml_Missing, strPath, m_strTitleFile);
                    }

                    // Data access is created and its metadata initialized even when the title file
                    // is missing.
                    m_PstDataAccess = new KtDataAccess();
                    m_PstDataAccess.InitializeMetaData();
                    KtDocumentMetaData.PopulateCustomDocProperties();

                    // From here on, KTWorkpaperMode reads the mode from KTDataAccess metadata
                    // rather than from custom document properties, because m_PstDataAccess is now
                    // set.
                    if (KTWorkpaperMode == WorkpaperMode.Build)
                    {
                        if (string.IsNullOrEmpty(strTitleXmlFile))
                        {
                            ExcelMessageBox.ShowError(strError);
                        }
                        else
                        {
                            m_PstDataAccess.LoadDataFromTitleXml(strTitleXmlFile);
                        }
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
        /// Fallback mode reader, used while KTDataAccess is null. It reads the mode string from a
        /// custom document property and parses it as a WorkpaperMode name. If the property is
        /// missing or unreadable, the string stays empty and Enum.Parse throws; the result is then
        /// Build when a debugger is attached, otherwise Use. Example: a workbook with no mode
        /// property, opened without a debugger, yields Use.
        /// </summary>
        private WorkpaperMode PeekWorkpaperModeInCDP()
        {
            using (new FunctionTimer())
            {
                WorkpaperMode mode = WorkpaperMode.Use;
                string strMode = string.Empty;

                try
                {
                    // A missing property makes the indexer throw. The empty catch leaves strMode
                    // empty, so the parse below picks the fallback.
                    Microsoft.Office.Core.DocumentProperties oCDP = (Microsoft.Office.Core.DocumentProperties)this.CustomDocumentProperties;
                    Microsoft.Office.Core.DocumentProperty oCDPMode = oCDP[WorkpaperMetaData.CDP_ST_MODE];
                    strMode = oCDPMode.Value.ToString();
                }
                catch (Exception)
                {
                }

                try
                {
                    mode = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), strMode);
                }
                catch
                {
                    if (Debugger.IsAttached)
                    {
                        mode = WorkpaperMode.Build;
                    }
                    else
                    {
                        mode = WorkpaperMode.Use;
                    }
                }

                return mode;
            }
        }

        /// <summary>
        /// Dispatches on the mode. Any value other than the three listed sets no flags, so the plan
        /// stays as constructed.
        /// </summary>
        private void PlanStartup()
        {
            using (new FunctionTimer())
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
        /// Build mode plan. Nothing is planned while another process freezes or unfreezes this
        /// file. Otherwise the first matching mutex wins: silent validation, then silent repair,
        /// then template generation, each with a reduced set of steps. With no mutex, the full
        /// interactive set runs, with pane, menus and help. Exceptions are only traced, so a partly
        /// filled plan may remain.
        /// </summary>
        private void PlanStartupBuildMode()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!IsFreezingOrUnfreezing)
                    {
                        if (KtMutexHelper.IsValidatingSilently(FullName))
                        {
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoSilentValidation = true;
                        }
                        else if (KtMutexHelper.IsRepairingSilently(FullName))
                        {
                            m_startup.DoInitCCW = true;
                            m_startup.DoInitializeKTDataAccess = true;
                        }
                        else if (KtMutexHelper.IsGeneratingTemplate(FullName))
                        {
                            m_startup.DoInitCCW = true;
                            m_startup.DoGenerateTemplate = true;
                        }
                        else
                        {
                            m_startup.DoInitCCW = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoAddEventHandlers = true;
                            m_startup.DoAttachActionPane = true;
                            m_startup.DoCreateMenusAndToolbar = true;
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
        /// Use mode plan. Silent repair gets data access only. The normal case gets the full
        /// interactive set but clears the actions pane rather than attaching the custom one. A file
        /// being frozen or unfrozen gets no plan.
        /// </summary>
        private void PlanStartupUseMode()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!IsFreezingOrUnfreezing)
                    {
                        if (KtMutexHelper.IsRepairingSilently(FullName))
                        {
                            m_startup.DoInitializeKTDataAccess = true;
                        }
                        else
                        {
                            m_startup.DoInitCCW = true;
                            m_startup.DoGetHelpFilePath = true;
                            m_startup.DoInitializeKTDataAccess = true;
                            m_startup.DoClearActionsPane = true;
                            m_startup.DoAddEventHandlers = true;
                            m_startup.DoAttachActionPane = false;
                            m_startup.DoCreateMenusAndToolbar = true;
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
            using (new FunctionTimer())
            {
            }
        }
        #endregion

        #region [ Find and Reactivate ]
        /// <summary>
        /// Removes menus and toolbar, then asks an open help viewer to close its main window and
        /// waits up to 10000 ms (10 seconds) for it to exit. ReleaseCCW sits in finally, so the COM
        /// wrapper is disposed even if menu removal or closing the viewer throws.
        /// </summary>
        private void ThisWorkbook_Shutdown(object sender, System.EventArgs e)
        {
            const int timeout = 10000;
            using (FunctionTimer log = new FunctionTimer(FullName.ToString()))
            {
                try
                {
                    UserInterface.Menu.DeleteMenusAndToolbar();

                    if (m_HelpProcess != null && !m_HelpProcess.HasExited)
                    {
                        m_HelpProcess.CloseMainWindow();
                        m_HelpProcess.WaitForExit(timeout);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ExcelMessageBox.ShowError(ex.Message);
                }
                finally
                {
                    ReleaseCCW();
                }            
            }

        }
        #endregion

        #region [ EventHandler ]	
        /// <summary>
        /// Cancels the save for a StandAlone template preview, and for any workbook that is not a
        /// workpaper, which is also marked as saved. Otherwise it writes custom document properties
        /// when data access exists. It reads the static field m_bIsThisWorkbookKTDoc rather than
        /// the property, so it sees the value cached at startup or set by
        /// CheckAndReadStandAloneInfo, and false if neither ran.
        /// </summary>
        private void ThisWorkbook_BeforeSave(bool SaveAsUI, ref bool Cancel)
        {
            using (FunctionTimer log = new FunctionTimer(FullName.ToString()))
            {
                try
                {
                    if (m_StandAlonePreviewTemplate)
                    {
                        ExcelMessageBox.ShowError("Template cannot be saved. Use StandAlone shell to save the template as workpaper.");
                        Cancel = true;
                        return;
                    }

                    if (!m_bIsThisWorkbookKTDoc)
                    {
                        // Fix for issue 15295
                        Saved = true;

                        // Issue 12131
                        if (!IsPathless)
                        {
                            // Saved workbooks get the general not-a-workpaper message; pathless
                            // ones, which have never been saved, get the template message.
                            ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_NotKTWorkpaper);
                        }
                        else
                        {
                            ExcelMessageBox.ShowError("Template cannot be saved directly. Use engagement or StandAlone Shell to save the template as Workpaper.");
                        }

                        Cancel = true;
                        return;
                    }

                    // Skipped when startup never created KTDataAccess, for example when the file
                    // was being frozen or when an earlier step failed.
                    if (m_PstDataAccess != null)
                    {
                        KtDocumentMetaData.SaveCustomDocProperties();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ExcelMessageBox.ShowError(ex.Message);
                }          
                finally
                {
                    TraceExcelStatus();
                }
            }
        }

        /// <summary>
        /// Runs on every activation. Menus and toolbar are recreated each time the plan asks for
        /// them. The StandAlone tick-mark handler is built once, guarded by its null check, and
        /// loaded from the registry-configured location. Command-bar handlers are attached once.
        /// Exceptions are only traced.
        /// </summary>
        private void ThisWorkbook_Activate()
        {
            using (FunctionTimer log = new FunctionTimer(FullName.ToString()))
            {
                try
                {
                    if (m_startup.DoCreateMenusAndToolbar)
                    {
                        UserInterface.Menu.CreateMenusAndToolbar();

                        if (IsThisWorkbookKTStandAlone && StandAloneTickMarkHandler == null)
                        {
                            StandAloneTickMarkHandler = new StandAloneTickMarkHandler(UserInterface.Menu.TickmarkToolBar);
                            StandAloneTickMarkHandler.ClearTickMarks();
                            StandAloneTickMarkHandler.Data.ReadTickMark(KtRegistryCurrentUser.TickmarkLocationStandAlone, StandAloneTickMarkHandler.TickMarkDBConnection);
                        }
                    }
                    // The flag is set only after AddEventHandlers returns; if it throws, the flag
                    // stays false and the next activation tries again.
                    if ((m_startup.DoAddEventHandlers && !m_bMenuEventHandlerInitialized))
                    {
                        ExcelCommandBarHandler.AddEventHandlers();
                        m_bMenuEventHandlerInitialized = true;
                    }					
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }              
            }
        }

        private void ThisWorkbook_DeActivate()
        {
            using (FunctionTimer log = new FunctionTimer(FullName.ToString()))
            {						
            }                
        }

        /// <summary>
        /// Only traces state; Cancel is left untouched, so closing goes ahead.
        /// </summary>
        private void ThisWorkbook_BeforeClose(ref bool Cancel)
        {
            using (FunctionTimer log = new FunctionTimer(FullName.ToString()))
            {
                TraceExcelStatus();			
            }                 
        }

        /// <summary>
        /// ThisWorkbook_BeforePrint called when a user print a workpaper
        /// Decided not to call FormatDocumentToPrint from this event because it will be called multiple times
        /// when users print multiple sheets in the workpaper
        /// </summary>
        /// <param name="Cancel"></param>
        private void ThisWorkbook_BeforePrint(ref bool Cancel)
        {
            using (new FunctionTimer())
            {
                TraceExcelStatus();
            }
        }

        #endregion

        #region [ Template generated event Handle ]	
        /// <summary>
        /// This handler and the others in this region do nothing beyond creating and disposing a
        /// FunctionTimer.
        /// </summary>
        private void ThisWorkbook_BindingContextChanged(object sender, System.EventArgs e)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_Disposed(object sender, System.EventArgs e)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_New()
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_NewSheet(object Sh)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_Open()
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_SheetActivate(object Sh)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_SheetDeactivate(object Sh)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_WindowActivate(Microsoft.Office.Interop.Excel.Window Wn)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_WindowDeactivate(Microsoft.Office.Interop.Excel.Window Wn)
        {											
            using (new FunctionTimer())
            {
            }
        }
        private void ThisWorkbook_WindowResize(Microsoft.Office.Interop.Excel.Window Wn)
        {											
            using (new FunctionTimer())
            {						
            }
        }
        #endregion

        #region [ Action Pane ]
        /// <summary>
        /// Keeps the hosted KtActionsPane the same size as the VSTO pane. Before AttachActionPane
        /// runs, the control is null and nothing happens.
        /// </summary>
        private void ActionsPane_Resize(object sender, System.EventArgs e)
        {
            try
            {
                if (m_KtActionsPane != null)
                {
                    m_KtActionsPane.Size = ActionsPane.Size;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region [ Help ]
        /// <summary>
        /// Finds m_strHelpFilePath by one of two routes. In Use mode the help file name comes from
        /// workpaper metadata, as the stored GUID string plus .CHM in the workbook folder; for
        /// StandAlone workpapers a missing file may be copied in. Otherwise, when an engagement is
        /// running, the binder database supplies the help GUID. In Build mode with no engagement
        /// nothing happens. All exceptions are traced, and the path keeps its earlier value.
        /// </summary>
        private void GetHelpFilePath()
        {
            using (FunctionTimer log = new FunctionTimer())
            {

                try
                {

                    if (KTWorkpaperMode == WorkpaperMode.Use)
                    {
                        // The Guid constructor throws on a malformed string, and the outer catch
                        // then leaves the help path unset. An all-empty GUID means there is no
                        // help file.
                        Guid guidKTTitleCHMFile = new Guid(KTDataAccess.GetWorkpaperMetaData().STTitleHelpCHMFile);

                        if (guidKTTitleCHMFile != Guid.Empty)
                        {
                            // Uses the metadata string as stored, so its letter case and braces
                            // carry into the file name unchanged, unlike the engagement branch
                            // below.
                            string strCHMFileName = KTDataAccess.GetWorkpaperMetaData().STTitleHelpCHMFile + ".CHM";

                            // An unsaved workbook has an empty Path, and Path.Combine with an
                            // empty first part returns just the file name.
                            string strPath = Path;

                            string strHelpFileName = System.IO.Path.Combine(strPath, strCHMFileName);

                            if (System.IO.File.Exists(strHelpFileName))
                            {
                                m_strHelpFilePath = strHelpFileName;
                                m_bHelpFileExisted = true;
                            }
                            else if (TryCopyingHelpFile(strCHMFileName, strHelpFileName))
                            {
                                m_strHelpFilePath = strHelpFileName;
                                m_bHelpFileExisted = true;
                            }
                            else
                            {
                                m_bHelpFileExisted = false;
                            }
                        }
                    }
                    else if (KtMutexHelper.IsEngagementRunning())
                    {
                        Guid BinderGuid = Guid.Empty;
                        string binderName;
                        Galdalin.Engagement.DataAccess.DBAccessMgr localMgr = new Galdalin.Engagement.DataAccess.DBAccessMgr();

                        // If we failed to get the binder Guid from the docID, just break out of the function,
                        // no help file is possible then.
                        if (!localMgr.GetBinderGuidFromDocPath(this.FullName, ref BinderGuid, out binderName))
                        {
                            return;
                        }

                        // binderName is reused as the out argument, so the name returned by the
                        // earlier call is overwritten.
                        Guid CHMFileName = localMgr.GetTitleHelpDocGuid(localMgr.LocalDBServer, BinderGuid, localMgr.CurrentProfileGuid, out binderName);

                        if (CHMFileName != Guid.Empty)
                        {
                            // Format "B" gives the 38-character braced form, such as
                            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}, which is upper-cased; adding
                            // ".CHM" makes a 42-character file name.
                            string strHelpFileName = System.IO.Path.Combine(Path, CHMFileName.ToString("B").ToUpper() + ".CHM");

                            if (System.IO.File.Exists(strHelpFileName))
                            {
                                m_strHelpFilePath = strHelpFileName;
                                m_bHelpFileExisted = true;
                            }
                            else
                            {
                                // Unlike the Use branch, a missing file here is reported to the
                                // user, and no copy is attempted.
                                ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_TitleHelp_NotFoundInBinder);
                                m_bHelpFileExisted = false;
                            }
                        }
                        else
                        {
                            ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_TitleHelp_NotFoundInBinder);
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
        /// Searches for the help file only for StandAlone workpapers. It looks in each immediate
        /// subdirectory of the StandAlone template location, not in the location itself or deeper,
        /// and copies the first match to the target path. It returns false when the workpaper is
        /// not StandAlone, when nothing matches, or on any exception, such as a missing template
        /// location.
        /// </summary>
        private bool TryCopyingHelpFile(string strCHMFileName, string strHelpFileName)
        {
            using (FunctionTimer log = new FunctionTimer(3u))
            {
                try
                {
                    string strPath = string.Empty;

                    if (m_bIsThisWorkbookKTDoc && m_bIsThisWorkbookKTStandAlone)
                    {
                        strPath = KtRegistryCurrentUser.WorkPaperTemplateLocationStandAlone;
                    }

                    if (strPath != string.Empty)
                    {
                        string[] directoryList = Directory.GetDirectories(strPath);
                        string strFile = string.Empty;

                        foreach (string directory in directoryList)
                        {
                            strFile = directory + "\\" + strCHMFileName;
                            if (File.Exists(strFile))
                            {
                                // File.Copy without overwrite throws if the target exists. The
                                // caller reaches this only after File.Exists returned false for
                                // that target.
                                File.Copy(strFile, strHelpFileName);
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


        #endregion		

        #region [ Sub Pane ]
        /// <summary>
        /// Creates the custom pane and adds it to the VSTO ActionsPane controls; after this,
        /// KTActionsPane and ActionsPane_Resize see it. Exceptions are rethrown so the startup
        /// caller records the failure.
        /// </summary>
        private void AttachActionPane()
        {
            using (new FunctionTimer())
            {
                try
                {
                    m_KtActionsPane = new KtActionsPane();
                    this.ActionsPane.Controls.Add(m_KtActionsPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Does nothing when the pane was never attached, as in Use mode or after a failed startup.
        /// Otherwise it makes Excel show the document action task pane before switching the pane to
        /// properties. Exceptions are traced and then rethrown to the caller.
        /// </summary>
        public void ShowWorkpaperPropertiesPane()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_KtActionsPane != null)
                    {
                        this.Application.DisplayDocumentActionTaskPane = true;
                        m_KtActionsPane.ShowWorkpaperPropertiesPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region [ Title Help ]
        /// <summary>
        /// Closes a viewer left from an earlier call, waiting up to 10 seconds, then opens
        /// HelpFilePath through the shell and waits up to 10 seconds for the new process to become
        /// idle. With an empty HelpFilePath, Process.Start throws and the exception is only traced.
        /// </summary>
        public void ShowTitleHelp()
        {
            const int timeout = 10000;
            using (FunctionTimer log = new FunctionTimer())
            {
                try
                {
                    if (m_HelpProcess != null && !m_HelpProcess.HasExited)
                    {
                        m_HelpProcess.CloseMainWindow();
                        m_HelpProcess.WaitForExit(timeout);
                    }
                    m_HelpProcess = Process.Start(HelpFilePath);
                    m_HelpProcess.WaitForInputIdle(timeout);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region [ CCW ]
        /// <summary>
        /// Wraps the host workbook's underlying Excel object together with the shared CCWProxy
        /// instance. Errors are shown and traced but not rethrown, so m_CCW stays null and startup
        /// goes on.
        /// </summary>
        private void InitCCW()
        {
            using (new FunctionTimer())
            {
                try
                {
                    m_CCW = new ExcelCCW(Globals.ThisWorkbook.InnerObject, CCWProxy.Singleton);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ExcelMessageBox.ShowError(ex.Message);
                }
            }
        }

        private void ReleaseCCW()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Clearing the field after Dispose makes a second call do nothing.
                    if (m_CCW != null)
                    {
                        m_CCW.Dispose();
                        m_CCW = null;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region [ Private Methods ]
        /// <summary>
        /// Activates this workbook only when Excel has at least one workbook open and a different
        /// one is active. Any COM error is traced and ignored, so callers can use it between steps
        /// without guarding it.
        /// </summary>
        public void ReactivateIfNotActive()
        {
            try
            {
                if (this.ThisApplication.Workbooks.Count > 0 && !IsActiveWorkbook)
                {
                    using (new ScopeTimer("*** REACTIVATING WORKBOOK ***"))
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
        /// Writes a diagnostic snapshot of the workbook, the mutex-based states and Excel
        /// application settings to the trace. Any failure ends the snapshot at that point and is
        /// traced.
        /// </summary>
        public void TraceExcelStatus()
        {
            try
            {
                GaldalinTrace.WriteLine("***********************************************************");
                GaldalinTrace.WriteLine(this.Application.Caption.ToString());
                GaldalinTrace.WriteLine("Name : " + this.Name);
                GaldalinTrace.WriteLine("FullName : " + this.FullName.ToString());
                GaldalinTrace.WriteLine("IsActiveDocument : " + this.IsActiveWorkbook.ToString());
                GaldalinTrace.WriteLine("ReadOnly : " + this.ReadOnly.ToString());
                GaldalinTrace.WriteLine("Saved : " + this.Saved.ToString());
                GaldalinTrace.WriteLine(".");
                GaldalinTrace.WriteLine("ErrorDuringStartup : " + this.ErrorDuringStartup.ToString());
                GaldalinTrace.WriteLine("IsEngagementRunning : " + KtMutexHelper.IsEngagementRunning());
                GaldalinTrace.WriteLine("IsFreezingOrUnfreezing : " + this.IsFreezingOrUnfreezing.ToString());
                GaldalinTrace.WriteLine("IsGeneratingTemplate : " + this.IsGeneratingTemplate.ToString());
                GaldalinTrace.WriteLine(".");
                GaldalinTrace.WriteLine("Application.DisplayAlerts : " + this.ThisApplication.DisplayAlerts.ToString());
                GaldalinTrace.WriteLine("Application.ScreenUpdating : " + this.ThisApplication.ScreenUpdating.ToString());
                GaldalinTrace.WriteLine("Application.UserName : " + this.ThisApplication.UserName.ToString());
                GaldalinTrace.WriteLine("Application.Version : " + this.ThisApplication.Version.ToString());
                GaldalinTrace.WriteLine("Application.Visible : " + this.ThisApplication.Visible.ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region [ Properties for Error Handle ]
		
        /// <summary>
        /// The file counts as being frozen or unfrozen when a mutex named "freezewp " followed by
        /// the purified full name is not available. The mutex is probed once per instance, so later
        /// changes to it are not seen.
        /// </summary>
        private bool IsFreezingOrUnfreezing
        {
            get
            {
                if (!m_bTestedFreezingOrUnfreezing)
                {
                    m_bFreezingOrUnfreezing = !MutexHelper.IsMutexAvailable("freezewp " + MutexHelper.PurifyMutexName(FullName));
                    m_bTestedFreezingOrUnfreezing = true;
                }

                return m_bFreezingOrUnfreezing;
            }
        }

        /// <summary>
        /// Cached once per instance, like IsFreezingOrUnfreezing. PlanStartupBuildMode calls
        /// KtMutexHelper directly rather than using this cache.
        /// </summary>
        private bool IsGeneratingTemplate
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

        #endregion

        #region [ Properties for License / Security ]
        /// <summary>
        /// The first read computes the answer through DetermineLicenseStatus. If that threw, the
        /// tested flag stays false and the next read tries again.
        /// </summary>
        public bool HasLicense
        {
            get
            {
                if (!m_bTestedHasLicense)
                {
                    DetermineLicenseStatus();
                }

                return m_bHasLicense;
            }
        }

        /// <summary>
        /// Decision order: StandAlone is always licensed; a workbook that is not a workpaper never
        /// is; Build mode always is. Otherwise the title licence GUID from metadata decides, but
        /// only when it is non-empty and an engagement is running. When those conditions fail, no
        /// branch assigns, and the static value stays as it was, false by default. That last branch
        /// needs KTDataAccess; if it is null, the exception is traced and the flag stays untested.
        /// </summary>
        private bool DetermineLicenseStatus()
        {
            try
            {
                using (FunctionTimer log = new FunctionTimer())
                {
                    if (IsThisWorkbookKTStandAlone)
                    {
                        m_bHasLicense = true;
                    }
                    else if (!IsThisWorkbookKTDoc)
                    {
                        m_bHasLicense = false;
                    }
                    else if (KTWorkpaperMode == WorkpaperMode.Build)
                    {
                        // If we're in build mode, we always have license
                        m_bHasLicense = true;
                    }
                    else
                    {
                        Guid stTitleLicenseGUID = KTDataAccess.GetWorkpaperMetaData().STTitleLicenseGUID;

                        if (stTitleLicenseGUID != Guid.Empty && KtMutexHelper.IsEngagementRunning())
                        {
                            // This one fixed GUID grants a licence without a database lookup; any
                            // other GUID is checked against the engagement database.
                            if (stTitleLicenseGUID == new Guid("{440A0000-7939-11D4-BD34-0050DAB66630}"))
                            {
                                m_bHasLicense = true;
                            }
                            else
                            {
                                Galdalin.Engagement.DataAccess.DBAccessMgr localMgr = new Galdalin.Engagement.DataAccess.DBAccessMgr();
                                m_bHasLicense = localMgr.HasLicense(Guid.Empty, stTitleLicenseGUID);
                            }
                        }                    
                    }

                    m_bTestedHasLicense = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return m_bHasLicense;
        }
        #endregion
        #region [ Properties ]

        /// <summary>
        /// Once data access exists, the mode comes from its metadata, and an unparseable value
        /// falls back to Use. Before that it comes from PeekWorkpaperModeInCDP, which can yield
        /// Build when a debugger is attached. So the same workbook can report different modes
        /// before and after InitializeKTDataAccess if the two sources disagree.
        /// </summary>
        public WorkpaperMode KTWorkpaperMode
        {
            get
            {
                if (KTDataAccess != null)
                {
                    try
                    {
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

        public KtDataAccess KTDataAccess
        {
            get { return m_PstDataAccess; }
        }

        public string HelpFilePath
        {
            get { return m_strHelpFilePath; }
        }

        public string HelpFileName
        {
            get { return m_strHelpFilename; }
        }

        public bool IsHelpFileExisted
        {
            get { return m_bHelpFileExisted; }
        }

        public Process HelpFileProcess
        {
            get { return m_HelpProcess; }
            set { m_HelpProcess = value; }
        }

        public bool ErrorDuringStartup
        {
            get { return m_bErrorDuringStartup; }
            set { m_bErrorDuringStartup = value; }
        }

        /// <summary>
        /// Empty means the matching application is not installed. Startup treats that as fatal for
        /// StandAlone workpapers outside Build mode, and InitializeKTDataAccess uses this path for
        /// unsaved workbooks.
        /// </summary>
        internal string ApplicationPath
        {
            get
            {
                if (IsThisWorkbookKTStandAlone)
                {
                    // StandAlone workpapers will read path from separate registry
                    return KtRegistryLocalMachine.StandaloneApplicationPath;
                }
                else
                {
                    return Galdalin.Engagement.Common.WmRegistryLocalMachine.ApplicationPath;
                }
            }
        }

        /// <summary>
        /// Compares the COM identity of the active workbook's custom document properties with this
        /// workbook's, through InteropHelper.IsSameIUnknownPtr, rather than comparing wrapper
        /// objects. With no active workbook the access throws, and the result is false.
        /// </summary>
        public bool IsActiveWorkbook
        {
            get
            {
                bool bActive = false;
                try
                {
                    bActive = InteropHelper.IsSameIUnknownPtr(this.ThisApplication.ActiveWorkbook.CustomDocumentProperties, this.CustomDocumentProperties);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                GaldalinTrace.WriteLine(5u, "IsActiveWorkbook : " + bActive.ToString());

                return bActive;
            }
        }

        public StandAloneInfo StandAloneInfo
        {
            get { return m_StandAloneInfo; }
            set { m_StandAloneInfo = value; }
        }

        public StandAloneTickMarkHandler StandAloneTickMarkHandler
        {
            get { return m_StandAloneTickMarkHandler; }
            set { m_StandAloneTickMarkHandler = value; }
        }

        /// <summary>
        /// Evaluated once and cached in static fields. A workbook counts as a workpaper if any
        /// mutex says it is being inserted (a pathless insert, or an insert of this file),
        /// template-generated, silently repaired or silently validated. Otherwise, with an
        /// engagement running, the first 38 characters of its name must parse as a braced GUID that
        /// the engagement database lists as an Excel workpaper in the binder found from the file
        /// path. Branches that assign nothing keep the earlier value, such as true from
        /// CheckAndReadStandAloneInfo.
        /// </summary>
        public bool IsThisWorkbookKTDoc
        {
            get
            {
                string strEngagementGuid;

                if (m_bTestThisWorkbookKTDoc == false)
                {
                    if ((IsPathless &&
                            KtMutexHelper.IsInsertExcelWorkpaper()) ||
                        KtMutexHelper.IsInsertWorkpaper(FullName) ||
                        KtMutexHelper.IsGeneratingTemplate(FullName) ||
                        KtMutexHelper.IsRepairingSilently(FullName) ||
                        KtMutexHelper.IsValidatingSilently(FullName))
                    {
                        m_bIsThisWorkbookKTDoc = true;
                    }
                    else if (KtMutexHelper.IsEngagementRunning())
                    {
                        Guid binderGuid = Guid.Empty;

                        Galdalin.Engagement.DataAccess.DBAccessMgr localMgr = new Galdalin.Engagement.DataAccess.DBAccessMgr();
                        localMgr.GetBinderGuidFromDocPath(this.FullName, ref binderGuid, out strEngagementGuid);

                        // Length > 37 guarantees the 38 characters that Substring needs, the
                        // length of a braced GUID. A name such as "{GUID}.xlsx" is checked, while
                        // "Book1.xlsx" (10 characters) is skipped and keeps the earlier value.
                        if (Name.Length > 37)
                        {
                            bool bGuidParsed = true;
                            System.Guid WorkpaperGuid = Guid.Empty;

                            try
                            {
                                WorkpaperGuid = new Guid(Name.Substring(0, 38));
                            }
                            catch
                            {
                                // A name that does not start with a valid GUID leaves the cached
                                // value unchanged.
                                bGuidParsed = false;
                            }

                            if (bGuidParsed)
                            {
                                if (localMgr.GetWorkpaperType(binderGuid, WorkpaperGuid) == Galdalin.Engagement.Schema.WorkpaperType.ktExcelWorkpaper)
                                {
                                    m_bIsThisWorkbookKTDoc = true;
                                }
                                else
                                {
                                    m_bIsThisWorkbookKTDoc = false;
                                }
                            }
                        }
                    }
                    m_bTestThisWorkbookKTDoc = true;
                }
                return m_bIsThisWorkbookKTDoc;
            }
        }

        public bool IsThisWorkbookKTStandAlone
        {
            get { return m_bIsThisWorkbookKTStandAlone; }
        }

        public bool IsPathless
        {
            // Excel reports an empty Path for a workbook that has never been saved.
            get { return this.Path == string.Empty; }
        }

        public bool IsStandAlonePreviewTemplate
        {
            get { return m_StandAlonePreviewTemplate; }
            set { m_StandAlonePreviewTemplate = true; }
        }


        internal string Locale
        {
            get { return Galdalin.Engagement.Common.WmRegistryLocalMachine.Locale; }
        }
        
		#endregion


        #region [ VSTO Control Methods ]

        /// <summary>
        /// Checks if this is a StandAlone workpaper and reads its StandAlone info
        /// </summary>
        public void CheckAndReadStandAloneInfo()
        {
            using (FunctionTimer log = new FunctionTimer(3u))
            {
                try
                {
                    Microsoft.Office.Core.DocumentProperties oCDP = this.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
                    Microsoft.Office.Core.DocumentProperty oCDPStandAlone = null;
                    object objValue = null;

                    // Preview-template state is set for every workbook, before the StandAlone
                    // check and whether or not it succeeds.
                    m_StandAlonePreviewTemplate = KtMutexHelper.IsStandAlonePreviewTemplate(this.ThisApplication.TemplatesPath);

                    try
                    {
                        // A missing property makes the indexer throw. It is ignored here, so the
                        // value defaults to "false" below.
                        oCDPStandAlone = oCDP[WorkpaperMetaData.CDP_KT_STANDALONE_DOCUMENT];
                    }
                    catch { }

                    objValue = (oCDPStandAlone != null) ? oCDPStandAlone.Value.ToString() : "false";

                    // bool.Parse accepts only "true" or "false" in any letter case. Any other text
                    // throws; the outer catch traces it, and the workbook is not treated as
                    // StandAlone.
                    if (objValue != null && bool.Parse(objValue.ToString()))
                    {
                        m_bIsThisWorkbookKTDoc = true;
                        m_bIsThisWorkbookKTStandAlone = true;

                        m_StandAloneInfo = new StandAloneInfo();

                        // Client info is read from the folder that contains the workbook; unsaved
                        // workbooks skip it.
                        if (!IsPathless)
                        {
                            m_StandAloneInfo.ReadClientInfo(System.IO.Path.GetDirectoryName(FullName));
                        }

                        // Below calling will overide StandAlone variables with the latest value
                        m_StandAloneInfo.UpdateStandAloneVariables();
                        m_StandAloneInfo.RefreshFields();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// HandleWordCommand, HandleExcelCommand, ExecuteXml and IsSelectionValidTarget each show
        /// an error box and then return their initial value, false or an empty string, so the
        /// caller always sees the request as not handled.
        /// </summary>
        public bool HandleWordCommand(string strWordCommand)
        {
            using (new FunctionTimer())
            {
                bool bHandled = false;
                try
                {
                    ExcelMessageBox.ShowError("HandleWordCommand() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bHandled;
            }
        }

        public bool HandleExcelCommand(string strExcelCommand)
        {
            using (new FunctionTimer())
            {
                bool bHandled = false;
                try
                {
                    ExcelMessageBox.ShowError("HandleExcelCommand() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bHandled;
            }
        }

        /// <summary>
        /// SignOff, InsertWPReference, OpenWPReference, RefreshWorkpaperReferences and
        /// FormatDocumentToPrint each show a not-supported error box and change no state.
        /// </summary>
        public void SignOff()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowError("SignOff() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void InsertWPReference(string strIndex, string strName)
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowError("InsertWPReference() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void OpenWPReference(Guid guidWorkpaper, bool bRelated, bool bRequired)
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowError("OpenWPReference() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        [Obsolete("RefreshWorkpaperReferences() never called via CCW")]
        public void RefreshWorkpaperReferences()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowError("RefreshWorkpaperReferences() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void FormatDocumentToPrint()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowError("FormatDocumentToPrint() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void PrepareTemplate(int nKTApp, string strWorkpaperFilename, string strTemplateFilename, string strTitleName, int nTitleVersion, Guid guidNewCHM, Dictionary<Guid, Guid> templateGuidDictionary, DateTime dtReleaseDate, Guid guidTitleLicense, ref string strErrors, bool bClearParentTitleGuid, bool bClearParentTemplateGuid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    ExcelMessageBox.ShowInfo("TEST ONLY - Actual template generation is not yet implemented through CCW");

                    PrepareTemplateTask task = new PrepareTemplateTask((KTApp)nKTApp, MSApp.Excel, strWorkpaperFilename, strTemplateFilename, strTitleName, nTitleVersion, guidNewCHM, templateGuidDictionary, dtReleaseDate, guidTitleLicense, bClearParentTitleGuid, bClearParentTemplateGuid);
                    BusinessLogic.GenerateTemplates.Prepare(task);
                    strErrors = task.ErrorString;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public string ExecuteXml(string strXml)
        {
            using (new FunctionTimer())
            {
                string strResult = string.Empty;
                try
                {
                    ExcelMessageBox.ShowError("ExecuteXml() not supported in Galdalin.TorreZa.Excel.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return strResult;
            }
        }

        public string HandleCustomCommand(string commandName)
        {
            MessageBox.Show(commandName);
            return string.Empty;
        }

        public void InsertTickMark(int Index, string Label)
        {
        }

        /// <summary>
        /// Needs StandAloneTickMarkHandler, which exists only after a StandAlone workpaper with
        /// menus planned has been activated; otherwise this call throws.
        /// </summary>
        public void ShowTickMarkDefination()
        {
            Globals.ThisWorkbook.StandAloneTickMarkHandler.ShowUI();
        }

        public bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
        {
            using (new FunctionTimer())
            {
                bool bValid = false;
                try
                {
                    ExcelMessageBox.ShowError("Not a valid target");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bValid;
            }
        }
        #endregion
    }
}
