/*
 * Hosts an Excel workbook as a binder workpaper, wiring its workbook events to binder services, a
 * ribbon add-in and the risk and tip dialogs. On startup it reads the binder, title and workpaper
 * ids from the custom document properties, registers the workbook with the ribbon add-in, builds
 * the shared pane info objects and dialogs, sets up the licence and saves the workbook once. Those
 * ids, held in fields, feed every later call to the binder services. On close, an unsaved workbook
 * is either saved to the binder and file after validation or has its binder changes undone. Save
 * As with a dialog is cancelled. Nearly every method logs exceptions to the trace and carries on
 * instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Excel;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Services.Messages;
using System.IO;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;


namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeExcel
    {
        /// <summary>
        /// Title version loaded from the title id in ReadDocumentProperties; its Type is passed
        /// into both pane info objects, so those must be built after it is loaded.
        /// </summary>
        internal BaseTitleVersionData m_TitleData;

        #region kcLicence
        /// <summary>
        /// Licence fetched for the binder at startup and passed to the licence check together with
        /// the title id.
        /// </summary>
        internal KCLicense kcLicence;
        #endregion

        #region Ribbon
        /// <summary>
        /// Set only when the ribbon add-in is found, connected and exposes the communicator
        /// interface; otherwise it stays null.
        /// </summary>
        internal KCRibbon m_kcRibbon = null;
        #endregion

        #region Information between KC Addin and Riskpane
        /// <summary>
        /// Created on the first SetInfoToRiskPaneObject call and reused afterwards; later calls
        /// only refresh its binder type and working title and instance ids.
        /// </summary>
        internal IInfoToRiskPane m_InfoToRiskPane;
        /// <summary>
        /// Created once by SetInfoToTipPaneObject; ShowTipDialog rewrites its category and
        /// expression before each display.
        /// </summary>
        internal IInfoToTipPane m_InfoToTipPane;
        #endregion


        /// <summary>
        /// Read from the custom document properties; it stays empty if the property is missing or
        /// unreadable, and every binder service call then gets the empty string.
        /// </summary>
        internal string m_BinderID = string.Empty;
        internal string m_titleID = string.Empty;

        /// <summary>
        /// Kept as a string and parsed as a Guid only when the workpaper info is fetched.
        /// </summary>
        internal string m_WorkpaperInstanceId = string.Empty;

        /// <summary>
        /// Stays null when the lookup fails, which makes CheckForTitleMismatch, and so every
        /// close-time save, refuse.
        /// </summary>
        internal BaseWorkpaperDefinition m_WorkpaperInfo;

        public ActionsPane ActionsPane { get; set; }

        public Microsoft.Office.Interop.Excel.Application ThisApplication { get; set; }

        /// <summary>
        /// Not cached; each read asks the binder services again for the current binder id.
        /// </summary>
        public BinderType BinderType
        {
            get
            {
                return BinderServices.GetBinderType(m_BinderID);
            }
        }

        /// <remarks>Handles the ThisWorkbook.Startup event.</remarks>
        public void ThisWorkbook_Startup(object sender, EventArgs e)
        {
            // Runs the startup steps in a fixed order: document properties first, because every
            // later step uses the binder, title and instance ids and the title data read there.
            using (new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteAssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
                    // Set the KCExcelStartup registry value under HKCU_WM to break here
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCExcelStartup", false))  // Already using default for Boolean
                    {
                        MessageBox.Show("Pausing at beginning of ThisWorkbook_Startup");
                    }

                    // Reading document custom properties entries.
                    ReadDocumentProperties();
                    // Needs ThisWorkbook.FullName, which the ribbon uses to identify this
                    // document.
                    SendEngagementRibbonObjectInterface();
                    GetEngagementInformation();

                    // The risk pane object is built before the tip pane object so the tip pane can
                    // reuse its binder type instead of asking the binder services again.
                    SetInfoToRiskPaneObject();
                    SetInfoToTipPaneObject();

                    // The dialogs are created up front from the shared info objects; the risk and
                    // tip methods create them again only when these are null or disposed.
                    riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    tipDialog = new TipDialog(m_InfoToTipPane);

                    kcLicence = ClientServices.GetWorkpaperLicence(m_BinderID);

                    ILicenceCheck kcLicenceCheck = Factory.GetLicenceCheck();
                    kcLicenceCheck.SetupLicence(kcLicence, m_titleID);

                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("ExcelRibbon: Created KC License");

                    // The save marks the workbook as saved, so BeforeClose treats only edits made
                    // after opening as unsaved changes.
                    SaveOnStartUp();

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Runs whether or not startup succeeded, so the trace always shows the
                    // workbook state at the end of startup.
                    TraceExcelStatus();
                }
            }
        }

        /// <summary>
        /// Stores four engagement values as static state in CommonFunctions; a failure in one call
        /// skips the assignments after it.
        /// </summary>
        public void GetEngagementInformation()
        {
            try
            {
                #region LoggedInUserID
                CommonFunctions.LoggedInUserID = ClientServices.GetEngagementInformation("loggedinuserid");
                #endregion
                #region LoggedComputerName
                CommonFunctions.LoggedComputerName = ClientServices.GetEngagementInformation("logoncomputername");
                #endregion
                #region IsSharedFileRoom
                // The two flags are parsed with false as the fallback passed in, so a missing or
                // unparsable value turns the feature off.
                CommonFunctions.IsSharedFileRoom = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("issharedfileroom"), false);
                #endregion
                #region UseCFR
                CommonFunctions.UseCFR = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("usecfr"), false);
                #endregion
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public void SendEngagementRibbonObjectInterface()
        {
            using (new FunctionTimer())
            {
                // Any non-empty msg left at the end is shown to the user, whether it came from the
                // add-in lookup, a missing communicator or an exception.
                string msg = string.Empty;
                try
                {
                    COMAddIn comAddIn = GetActiveCOMAddIn("Galdalin.Ribbon.ExcelAddIn", out msg);
                    if (comAddIn != null)
                    {
                        ICommunicateOfficeToRibbon communicator = comAddIn.Object as ICommunicateOfficeToRibbon;
                        if (communicator != null)
                        {
                            // The ribbon wrapper keeps a back-reference to this facade so ribbon
                            // commands can call into the workbook.
                            m_kcRibbon = new KCRibbon(communicator) { Excel = this };
                            communicator.RegisterDocument(ThisWorkbook.FullName, m_kcRibbon);
                        }
                        else
                        {
                            msg = "Error initializing Galdalin.Ribbon.ExcelAddIn\n\n" +
                                "Communicator object not setup";
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    msg = "Error initializing Galdalin.Ribbon.ExcelAddIn\n\n" +
                                ex.Message;
                }

                if (!String.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg);
                }
            }
        }

        #region Reading Document Properties
        /// <summary>
        /// Each property is read inside its own try block, so one missing or bad property leaves
        /// only its field at the previous value and the rest are still read.
        /// </summary>
        public void ReadDocumentProperties()
        {
            try
            {
                object cdpWorkpaperTypeObj = CustomDocProperties.CDP_WorkpaperType;
                object cdpWorkpaperInstanceIdObj = CustomDocProperties.CDP_WorkpaperInstanceID;
                object cdpBinderID_Obj = CustomDocProperties.CDP_BinderID;
                object cdpShowProgramStepPaneObj = CustomDocProperties.CDP_ShowProgramStepPane;
                object cdpTitleIDObj = CustomDocProperties.CDP_TitleID;

                DocumentProperties docProps = (DocumentProperties)ThisWorkbook.CustomDocumentProperties;

                try
                {
                    m_BinderID = docProps[cdpBinderID_Obj].Value.ToString();
                }
                catch
                {
                }
                try
                {
                    m_titleID = docProps[cdpTitleIDObj].Value.ToString();
                    if (string.IsNullOrEmpty(m_titleID))
                    {
                        // An empty title id falls back to "1" before the title version is looked
                        // up.
                        m_titleID = "1";
                    }

                    // Skipped when reading the title property throws, which leaves m_TitleData
                    // unset.
                    m_TitleData = ContentLibrary.ContentLibrary.GetTitleVersion(m_titleID);


                }
                catch
                {
                }

                try
                {
                    m_WorkpaperInstanceId = docProps[cdpWorkpaperInstanceIdObj].Value.ToString();
                }
                catch
                {
                }

                // An empty or malformed instance id makes the Guid constructor throw; the outer
                // catch logs it and m_WorkpaperInfo keeps its previous value.
                m_WorkpaperInfo = DataStorage.GetWorkpaperInfo(new BinderInfo(m_BinderID), new Guid(m_WorkpaperInstanceId));

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion

        /// <param name="Cancel"></param>
        /// <remarks>Handles the ThisWorkbook.BeforeClose event.</remarks>
        public void ThisWorkbook_BeforeClose(ref bool Cancel)
        {
            // Decides between saving, undoing and cancelling. Setting Cancel to true stops Excel
            // from closing the workbook.
            using (new FunctionTimer(ThisWorkbook.FullName.ToString()))
            {
                try
                {
                    if (!ThisWorkbook.Saved)
                    {
                        DialogResult dRslt = DialogResult.None;

                        //Excel  0:None 1:Yes 2:No
                        int retVal = ClientServices.IsCloseWorkpaperActivatedFromOutside(m_BinderID,
                                                                                          m_WorkpaperInstanceId);
                        // Values other than 0, 1 and 2 leave dRslt at None, so no branch below
                        // runs and the close goes ahead without a save or an undo.
                        switch (retVal)
                        {
                            case 0: //Show the dialog
                                // Only case 0 asks the user; cases 1 and 2 take the answer from
                                // the caller that requested the close.
                                dRslt = MessageBox.Show("Do you want to save the changes to " + ThisWorkbook.Windows[1].Caption + "?",
                                    "Microsoft Office Excel", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                                break;

                            case 1: //Yes
                                dRslt = DialogResult.Yes;
                                break;

                            case 2: //No
                                dRslt = DialogResult.No;
                                break;
                        }

                        if (dRslt == DialogResult.Yes)
                        {
                            // Failed validations have already shown their own message, so this
                            // path only cancels the close.
                            bool SaveDocument = BeforeSaveValidations();

                            if (SaveDocument == true)
                            {
                                // SaveDocument swallows its own errors, so a failed save is seen
                                // by Saved staying false, and the close is then cancelled.
                                this.SaveDocument();
                                if (ThisWorkbook.Saved == false)
                                {
                                    MessageBox.Show("The changes could not be saved.", ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                // Validation refused the save, so the workbook stays open and the
                                // user's changes are not lost.
                                Cancel = true;
                                return;
                            }
                        }
                        else if (dRslt == DialogResult.No)
                        {
                            //Undo all changes to the binder
                            ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                            // Excel seems to need this when No is selected or will come back with a second msgbox
                            ThisWorkbook.Saved = true;
                        }
                        else if (dRslt == DialogResult.Cancel)
                        {
                            // Cancel keeps the workbook open and leaves the binder changes neither
                            // saved nor undone.
                            Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        //Undo all changes to the binder
                        ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    /* some of our code relies upon Excel's code actually running to 
                     * generate a significant event and before_close should trigger 
                     * reset of riskPane
                     */
                    if (riskDialog != null)
                    {
                        ((Component)riskDialog).Dispose();
                        // Because finally runs even after the returns that cancel the close, the
                        // dialogs are disposed and nulled on a cancelled close too. The risk and
                        // tip methods then rebuild them when they are next needed.
                        riskDialog = null;
                    }

                    if (tipDialog != null)
                    {
                        ((Component)tipDialog).Dispose();
                        tipDialog = null;
                    }
                    TraceExcelStatus();
                }
            }

        }

        /// <param name="SaveAsUI"></param>
        /// <param name="Cancel"></param>
        /// <remarks>Handles the ThisWorkbook.BeforeSave event.</remarks>
        public void ThisWorkbook_BeforeSave(bool SaveAsUI, ref bool Cancel)
        {
            // Only Save As with the dialog is blocked here. A plain save proceeds and is not
            // checked by BeforeSaveValidations.
            using (new FunctionTimer(SaveAsUI + "  " + ThisWorkbook.FullName.ToString()))
            {
                try
                {
                    /*Commented:: In VSO, suppress SaveasDialog save operation with a Save operation.
                     SaveAsUI-->It displays the SaveAs dialog box. If True, Microsoft Excel displays the SaveAs 
                     dialog box and prompts the user for a file name when you call the SaveAs method.
                     If False/Nothing, Excel saves the file without prompting the user.
                     The default value is False. */

                    if (SaveAsUI == true)
                    {
                        Cancel = true;
                        return;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    TraceExcelStatus();
                }
            }
        }


        /// <param name="riskType"></param>
        public void AddRisk(RiskType riskType)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Passing true makes CanShowRisk show the refusal message itself, so this
                    // method just returns.
                    if (CanShowRisk(riskType, true) == false)
                    {
                        return;
                    }

                    // Refreshes the working title and instance ids before each display, because
                    // the binder's primary title can differ from this workpaper's title.
                    SetInfoToRiskPaneObject();
                    m_InfoToRiskPane.RiskType = riskType;
                    if (riskDialog == null || riskDialog.IsDisposed)
                    {
                        riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    }
                    // Removing the handler before adding it keeps exactly one subscription when
                    // the same dialog instance is reused, so a drill-down or refresh is not
                    // handled twice.
                    riskDialog.OnRiskDrillDown -= riskDialog_OnRiskDrillDown;
                    riskDialog.OnRiskDrillDown += riskDialog_OnRiskDrillDown;
                    riskDialog.addRiskControl.OnRefreshWorkpaper -= RiskControl_OnRefreshWorkpaper;
                    riskDialog.addRiskControl.OnRefreshWorkpaper += RiskControl_OnRefreshWorkpaper;
                    riskDialog.ShowRiskDialog(m_InfoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        #region Refresh Workpaper From RiskPane
        /// <summary>
        /// Marks the workbook dirty after the risk pane changes workpaper data, so closing it goes
        /// through the save prompt.
        /// </summary>
        public void RiskControl_OnRefreshWorkpaper()
        {
            try
            {
                ThisWorkbook.Saved = false;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion

        /// <param name="riskType"></param>
        /// <param name="showMessage"></param>
        public bool CanShowRisk(RiskType riskType, bool showMessage)
        {
            // Only two combinations are refused: Audit binders with engagement or
            // engagement-summary risks, and brief individual tax binders with individual tax or
            // individual tax summary risks. For example, an Audit binder asking for
            // RiskType.Engagement returns false. Every other binder type and risk type returns
            // true.
            using (new FunctionTimer())
            {
                try
                {
                    //SUMMARY and ENGAGEMENTS CANNOT BE OPENED FROM RIBBON (ADD RISK,EDIT RISK)
                    switch (BinderType)
                    {
                        case BinderType.Audit:
                            if (riskType == RiskType.Engagement || riskType == RiskType.SummaryOfEngagement)
                            {
                                // The message box object is created even when showMessage is
                                // false; it is only displayed when showMessage is true.
                                Galdalin.CommonControls.MessageBoxWithLinkLabel ms = new Galdalin.CommonControls.MessageBoxWithLinkLabel();
                                if (showMessage)
                                {
                                    ms.ShowMessage(ResourceHelper.GetString("Msg_Risk"),
                                      ResourceHelper.GetString("Msg_SingleAuditRisk"), ResourceHelper.GetMessageCaption());
                                }
                                return false;
                            }
                            break;

                        case BinderType.BriefIndividualTax:
                            if (riskType == RiskType.IndividualTaxRisk || riskType == RiskType.SummaryOfIndividualTaxRisk)
                            {
                                Galdalin.CommonControls.MessageBoxWithLinkLabel ms = new Galdalin.CommonControls.MessageBoxWithLinkLabel();
                                if (showMessage)
                                {
                                    ms.ShowMessage(ResourceHelper.GetString("Msg_Risk"),
                                      ResourceHelper.GetString("Msg_SingleAuditRisk"), ResourceHelper.GetMessageCaption());
                                }
                                return false;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Also reached after an exception is logged, so a failure while checking allows
                // the risk to be shown.
                return true;
            }
        }


        #region riskdialog
        private AddRiskDialog riskDialog = null;
        #endregion

        /// <param name="refreshargs"></param>
        #region Drilldown
        public void riskDialog_OnRiskDrillDown(RiskEventArgs refreshargs)
        {
            // Each drill-down gets a new helper with a back-reference to this facade.
            DrillDownHelper helper = new DrillDownHelper() { Excel = this };
            helper.DrillDown(refreshargs);
        }

        #endregion

        public void ShowRiskSummary()
        {
            using (new FunctionTimer())
            {
                try
                {
                    SetInfoToRiskPaneObject();

                    // Always shows the summary view, overriding whatever risk type AddRisk last
                    // set on the shared pane object.
                    m_InfoToRiskPane.RiskType = RiskType.SummaryOfRisk;

                    if (riskDialog == null || riskDialog.IsDisposed)
                    {
                        riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    }
                    // Only the drill-down handler is attached here; the workpaper refresh handler
                    // is wired only by AddRisk.
                    riskDialog.OnRiskDrillDown -= riskDialog_OnRiskDrillDown;
                    riskDialog.OnRiskDrillDown += riskDialog_OnRiskDrillDown;
                    riskDialog.ShowRiskDialog(m_InfoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #region tipdialog
        private TipDialog tipDialog = null;
        #endregion

        public void ShowTipDialog(string tipType)
        {
            using (new FunctionTimer(tipType))
            {
                try
                {
                    // Resets the category to -1 and clears the expression, so any tipType other
                    // than the two handled below opens the dialog with these reset values.
                    m_InfoToTipPane.TipCategrory = (TipCategory)(-1);
                    m_InfoToTipPane.TipExpression = String.Empty;

                    // The comparison is case-insensitive through ToLower. A null tipType throws
                    // here and is only logged.
                    if (tipType.ToLower() == "viewupdates")
                    {
                        m_InfoToTipPane.TipExpression = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                        m_InfoToTipPane.TipCategrory = TipCategory.ViewUpdates;
                    }
                    if (tipType.ToLower() == "viewanswereffects")
                    {
                        m_InfoToTipPane.TipExpression = ClientServices.GetAnswerAffectInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                        m_InfoToTipPane.TipCategrory = TipCategory.ViewAnswerEffects;
                    }

                    if (tipDialog == null || tipDialog.IsDisposed)
                    {
                        tipDialog = new TipDialog(m_InfoToTipPane);
                    }
                    tipDialog.ShowTipDialog();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns true only when both checks pass. Each failed check shows its own error message,
        /// and an exception is logged and yields false.
        /// </summary>
        public bool IsUserHasCurrentEditorRightForKBA502(string majorContainerListKey)
        {
            try
            {
                BinderServices srv = new BinderServices();

                // The existence check uses the primary title of the title family, but the
                // editor-rights check below uses this workpaper's own title id.
                string primaryTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_titleID);

                if (!srv.IsBinderContainsKBA502(m_BinderID, primaryTitleID, majorContainerListKey))
                {
                    MessageBox.Show("Your risk cannot be added because KBA-502S does not exist " +
                        "in the binder for at least one of the selected major programs. " +
                        "Go to New Knowledge Coach Workpaper and insert KBA-502S " +
                        "before adding the risk.",
                        "SyvaLor fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (!srv.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_titleID, majorContainerListKey))
                {
                    // The names from this call are listed in the message so the user knows which
                    // workpapers to take over as editor.
                    string KBA502_workpapersNames = srv.GetIndexAndNameOfKBA502(m_BinderID, m_titleID, majorContainerListKey);

                    MessageBox.Show("You cannot modify risks because you are not the current " +
                        "editor for the following summary of risk assessment workpapers. " +
                        "Become the current editor before adding or editing a risk." + Environment.NewLine +
                        KBA502_workpapersNames,
                        "SyvaLor fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

        #region Trace Excel object status
        /// <summary>
        /// Writes a block of workbook and application state to the trace. If any property read
        /// throws, the remaining lines are skipped and only the exception is logged.
        /// </summary>
        public void TraceExcelStatus()
        {
            try
            {
                GaldalinTrace.WriteLine("***********************************************************");
                GaldalinTrace.WriteLine(ThisWorkbook.Application.Caption.ToString());
                GaldalinTrace.WriteLine("Name : " + ThisWorkbook.Name);
                GaldalinTrace.WriteLine("FullName : " + ThisWorkbook.FullName.ToString());
                GaldalinTrace.WriteLine("ReadOnly : " + ThisWorkbook.ReadOnly.ToString());
                GaldalinTrace.WriteLine("Saved : " + ThisWorkbook.Saved.ToString());
                GaldalinTrace.WriteLine(".");
                GaldalinTrace.WriteLine("Application.DisplayAlerts : " + ThisApplication.DisplayAlerts.ToString());
                GaldalinTrace.WriteLine("Application.ScreenUpdating : " + ThisApplication.ScreenUpdating.ToString());
                GaldalinTrace.WriteLine("Application.UserName : " + ThisApplication.UserName.ToString());
                GaldalinTrace.WriteLine("Application.Version : " + ThisApplication.Version.ToString());
                GaldalinTrace.WriteLine("Application.Visible : " + ThisApplication.Visible.ToString());
                GaldalinTrace.WriteLine("***********************************************************");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region On Start up save Excel object
        /// <summary>
        /// Called at the end of startup so a freshly opened workpaper starts in the saved state.
        /// </summary>
        public void SaveOnStartUp()
        {
            using (new FunctionTimer())
            {
                try
                {
                    ThisWorkbook.Save();
                    ThisWorkbook.Saved = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the named COM add-in only if it is installed and connected, trying to connect it
        /// when needed; otherwise it returns null with the reason in errorMessage.
        /// </summary>
        public COMAddIn GetActiveCOMAddIn(string name, out string errorMessage)
        {
            using (new FunctionTimer(name))
            {
                COMAddIn comAddIn = null;
                errorMessage = string.Empty;
                bool isConnected = false;

                try
                {
                    object objName = name;

                    try
                    {
                        // COMAddIns.Item takes its index by ref as an object, hence the boxed copy
                        // of the name. A lookup that throws is logged and treated as not
                        // installed.
                        comAddIn = ThisWorkbook.Application.COMAddIns.Item(ref objName);
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    if (comAddIn != null)
                    {
                        try
                        {
                            isConnected = comAddIn.Connect;

                            if (!isConnected)
                            {
                                using (new ScopeTimer(name + " is installed but not active; attempting to activate..."))
                                {
                                    try
                                    {
                                        comAddIn.Connect = true;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        // Rethrown so the catch below sets isConnected to false
                                        // and the finally block releases the add-in.
                                        throw;
                                    }
                                }

                                using (new ScopeTimer(name + " status is being rechecked..."))
                                {
                                    try
                                    {
                                        // Connect is read again because setting it may not take
                                        // effect; the result decides whether the add-in is kept.
                                        isConnected = comAddIn.Connect;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                    }
                                }

                                if (!isConnected)
                                {
                                    GaldalinTrace.WriteLine(name + " could not be activated programmatically.");
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine(name + " was successfully activated.");
                                }
                            }
                            else
                            {
                                GaldalinTrace.WriteLine(name + " is installed and activated.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            isConnected = false;
                        }
                        finally
                        {
                            // Runs on every path, so an add-in that is not connected is always
                            // released and returned as null, never handed back half-connected.
                            if (!isConnected)
                            {
                                errorMessage = name + " is installed but could not be activated programmatically.";

                                try
                                {
                                    Marshal.ReleaseComObject(comAddIn);
                                }
                                catch (System.Exception ex)
                                {
                                    GaldalinTrace.WriteException(ex);
                                }

                                comAddIn = null;
                            }
                        }
                    }
                    else
                    {
                        errorMessage = name + " is not installed.";
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    if (!String.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage += "\n";
                    }
                    // A newline separates an earlier message from the exception text when both are
                    // present.
                    errorMessage += ex.Message;
                }

                // Logged even when empty, i.e. on success.
                GaldalinTrace.WriteLine(errorMessage);

                return comAddIn;
            }
        }

        #region Helper methods
        /// <summary>
        /// On first use builds the risk pane info with this workpaper's own title and instance ids
        /// as the working ones. Later calls re-resolve the primary title of the title family and
        /// pick the matching workpaper instance.
        /// </summary>
        public void SetInfoToRiskPaneObject()
        {
            try
            {
                if (m_InfoToRiskPane == null)
                {
                    m_InfoToRiskPane = new InfoToRiskPane(m_BinderID, m_titleID, RiskType.SummaryOfRisk,
                            m_WorkpaperInstanceId, ThisWorkbook.Path, BinderServices.GetBinderType(m_BinderID), m_TitleData.Type,
                            WorkpaperRenderType.Excel, m_titleID, m_WorkpaperInstanceId);
                }
                else
                {
                    m_InfoToRiskPane.BinderType = BinderServices.GetBinderType(m_BinderID);
                    m_InfoToRiskPane.WorkingTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_titleID);

                    //FIX 231531 If the openedWorkpaper is a CoreWork paper among title family
                    //Get the VariantInstanceID correpsonding to the primary Title
                    if (m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper() != m_titleID.Trim().ToUpper())
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = BinderServices.GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(m_BinderID,
                            m_titleID); //Get CoreWorkInstanceID based upon Primary title ID
                    }
                    else
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = m_WorkpaperInstanceId;
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Builds the tip pane info only once; later calls leave the existing object unchanged.
        /// </summary>
        public void SetInfoToTipPaneObject()
        {
            try
            {
                if (m_InfoToTipPane == null)
                {
                    // Reuses the binder type already held by the risk pane object when it exists,
                    // avoiding another service call.
                    BinderType binderType = m_InfoToRiskPane != null ? m_InfoToRiskPane.BinderType : BinderServices.GetBinderType(m_BinderID);
                    m_InfoToTipPane = new InfoToTipPane(m_BinderID,
                                                        m_titleID,
                                                        this.m_WorkpaperInstanceId,
                                                        ThisWorkbook.Path,
                                                        binderType,
                                                        m_TitleData.Type);

                    m_InfoToTipPane.TipExpression = "";
                    m_InfoToTipPane.TipCategrory = (TipCategory)(-1);

                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <remarks>Validation for before saving an Excel Object.Will be checking Read-only
        /// property and some other validations for Excel object</remarks>
        #region Method BeforeSaveValidations added for Msd Issue 43310
        public bool BeforeSaveValidations()
        {
            // Runs three checks in order: the workbook's own read-only flag, the file's read-only
            // attribute on disk, then the title match against the stored workpaper info. The first
            // failure returns false, and an exception also returns false.
            try
            {
                //Msd--Issue 43328--Save message needs to be modified
                if (ThisWorkbook.ReadOnly)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                //For MSD Issue 43310.
                WorkpaperAttributes wp = new WorkpaperAttributes(ThisWorkbook.FullName);
                // The file attributes are read separately because the file can be read-only on
                // disk even when Excel opened the workbook for editing.
                wp.ReadFileAttributes();
                if (wp.ReadOnly)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                if (CheckForTitleMismatch() == false)
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
            return true;
        }
        #endregion


        /// <summary>
        /// 60012 - Intermittent Issue: Wrong title in an open Excel workpaper
        /// Method Check if title of the workpaper to be saved matches with that of the one in the SQL database 
        /// </summary>
        /// <returns></returns>
        internal bool CheckForTitleMismatch()
        {
            // Null workpaper info means it could not be loaded at startup. Saving is then refused
            // without a message.
            if (m_WorkpaperInfo == null)
            {
                return false;
            }

            if (m_WorkpaperInfo.TitleID.IsStringEqual(m_titleID) == false)
            {
                // The message explains that the file could not be downloaded, since a title
                // mismatch means the open copy does not match the workpaper record.
                MessageBox.Show(
                    "This workpaper has not been updated because the file could not be downloaded. Any changes that you make to this workpaper will not be saved. Confirm your internet connection and retry opening the workpaper or contact MELRILIX Support if the problem persists.",
                    ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #region SaveDocument Method
        /// <summary>
        /// Saves the binder-side changes first and then the workbook file. If the file save throws,
        /// the binder changes stay saved, the exception is logged, and Saved is left unset for the
        /// caller to check.
        /// </summary>
        public void SaveDocument()
        {
            using (new FunctionTimer(ThisWorkbook.FullName.ToString()))
            {
                try
                {
                    /****CFR Functionality Starts**********/
                    //*******On closing the workpaper which was edited****

                    //Save all changes to the binder
                    ClientServices.SaveWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                    try
                    {
                        ThisWorkbook.Save();
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        // Rethrown so the outer catch logs it and the line that sets Saved to true
                        // is skipped.
                        throw;
                    }
                    // Set explicitly after a successful save so Excel does not treat the workbook
                    // as dirty when it closes.
                    ThisWorkbook.Saved = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the Save As validation message.
        /// </summary>
        /// <returns></returns>
        /// <remarks>Method added for Msd Issue 43310</remarks>
        #region SaveAsValidation
        public bool SaveAsDocument()
        {
            // Only shows the Save As validation message and returns true. It returns false only if
            // showing the message throws.
            using (new FunctionTimer())
            {
                try
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SaveAsValidation"), ResourceHelper.GetString("Msg_Caption_Text"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }
        #endregion
        #endregion

    }
}
