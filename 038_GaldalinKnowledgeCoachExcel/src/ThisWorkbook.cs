using System;
using System.Data;
using System.Text;
using System.Windows.Forms;



using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel.Extensions;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ComInterfaces;

using Galdalin.CommonControls;


using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.Excel
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisWorkbook : Microsoft.Office.Tools.Excel.WorkbookBase
    {
        #region CommonFunctions

        internal BaseTitleVersionData m_TitleData;
        internal KCLicense kcLicence;
        internal KCRibbon m_kcRibbon;
        internal IInfoToRiskPane m_InfoToRiskPane;
        internal IInfoToTipPane m_InfoToTipPane;
        private AddRiskDialog riskDialog;
        private TipDialog tipDialog;

        internal string m_BinderID;
        internal string m_titleID;
        internal string m_WorkpaperInstanceId;

        public BinderType BinderType
        {
            get {
                return BinderServices.GetBinderType(m_BinderID);
               
            }
        }

        #region Events

        private void ThisWorkbook_Startup(object sender, System.EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteAssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());

                    if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCExcelStartup", false))
                    {
                        // If you want to debug in a recently created new file, you may not have an opportunity
                        // to attach the debugger to this process.  Hack this value using regedit
                        // to cause a dialog to be displayed.
                        MessageBox.Show("Pausing at beginning of ThisWorkbook_Startup");
                    }

                    // Read the document properties to find our BinderID and title, etc.
                    ReadDocumentProperties();

                    //code for ribbon changes
                    SendEngagementRibbonObjectInterface();

                    //Gets Engagement information
                    GetEngagementInformation();


                    // Setup object that other components can use to interact with our AddIn/document.
                    SetInfoToRiskPaneObject();
                    SetInfoToTipPaneObject();

                    riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    tipDialog = new TipDialog(m_InfoToTipPane);



                    kcLicence = ClientServices.GetWorkpaperLicence(m_BinderID);
                    var klc = Interface.Factory.GetLicenceCheck();
                    klc.SetupLicence(kcLicence, this.m_titleID);
                    
                    GaldalinTrace.WriteLine("ExcelRibbon: Created KC License");
                    SaveOnStartUp();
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

       internal void GetEngagementInformation()
        {

            try
            {
               //get engagement information

                CommonFunctions.LoggedInUserID = ClientServices.GetEngagementInformation("loggedinuserid");
                CommonFunctions.LoggedComputerName = ClientServices.GetEngagementInformation("logoncomputername");                
                CommonFunctions.IsSharedFileRoom = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("issharedfileroom"),false);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region ribbon Related code.
        private void SendEngagementRibbonObjectInterface()
        {
            string strErrorMessage;
            Office.COMAddIn activeComAddin;
            ICommunicateOfficeToRibbon ribbonAddIn;

            using (FunctionTimer tr = new FunctionTimer())
            {
                strErrorMessage = String.Empty;
                try
                {
                    // Find the Ribbon AddIn and obtain the ICommunicateOfficeToRibbon interface.                
                    activeComAddin = GetActiveCOMAddIn("Galdalin.Ribbon.ExcelAddIn", out strErrorMessage);
                    if (activeComAddin != null)
                    {
                        ribbonAddIn = activeComAddin.Object as ICommunicateOfficeToRibbon;
                        if (ribbonAddIn != null)
                        {
                            // Install within Ribbon, our new Tool Bar into the ribbon, set it up and register a new who is who with ribbon
                            m_kcRibbon = new KCRibbon(ribbonAddIn);

                            // Register our VSTO document with Ribbon AddIn using ICommunicateRibbonToOffice interface.
                            ribbonAddIn.RegisterDocument(this.FullName, m_kcRibbon);
                        }
                        else
                        {
                            strErrorMessage = "Error initializing Galdalin.Ribbon.ExcelAddIn\n\nCommunicator object not setup";
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    strErrorMessage = "Error initializing Galdalin.Ribbon.ExcelAddIn\n\n" + ex.Message;
                }
                if (!String.IsNullOrEmpty(strErrorMessage))
                {
                    System.Windows.Forms.MessageBox.Show(strErrorMessage);
                }
            }
        }

#endregion

        // Reads the document custom properties
        private void ReadDocumentProperties()
        {
            string tempBinderID;
            string TitleVersionID;

            try
            {
                string WorkpaperTypeName = CustomDocProperties.CDP_WorkpaperType;
                object WorkpaperInstanceIDName = CustomDocProperties.CDP_WorkpaperInstanceID;
                object BinderIDName = CustomDocProperties.CDP_BinderID;
                object TitleIDName = CustomDocProperties.CDP_TitleID;

                Office.DocumentProperties docProps = (Office.DocumentProperties)Globals.ThisWorkbook.CustomDocumentProperties;

                try
                {
                    tempBinderID = docProps[BinderIDName].Value.ToString();
                    this.m_BinderID = tempBinderID;
                }
                catch { }

                try
                {
                     TitleVersionID = docProps[TitleIDName].Value.ToString();
                    this.m_titleID = TitleVersionID;
                    if (string.IsNullOrEmpty(m_titleID))
                    {
                        m_titleID = "1";
                    }

                    m_TitleData = ContentLibrary.ContentLibrary.GetTitleVersion(this.m_titleID);
                }
                catch { }
                
                try
                {
                    this.m_WorkpaperInstanceId = docProps[WorkpaperInstanceIDName].Value.ToString();
                }
                catch { }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void ThisWorkbook_BeforeClose(ref bool Cancel)
        {
            using (FunctionTimer fTime = new FunctionTimer(this.FullName.ToString()))
            {
                int i;
                DialogResult sg;
                try
                {
                    
                    // Check if document was saved/unmodified already before closing.
                    if (this.Saved == false)
                    {
                        i = ClientServices.IsCloseWorkpaperActivatedFromOutside(m_BinderID, m_WorkpaperInstanceId);
                        sg = DialogResult.None;
                        switch (i)
                        {
                            case 0:
                                sg = MessageBox.Show("Do you want to save the changes to " + Globals.ThisWorkbook.Windows[1].Caption + "?", "Microsoft Office Excel", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                break;
                            case 1:
                                sg = DialogResult.Yes;
                                break;
                            case 2:
                                sg = DialogResult.No;
                                break;
                        }

                        // Ask the user to save/discard changes before exiting.
                        if (sg == DialogResult.Yes)
                        {
                            if (BeforeSaveValidations())
                            {
                                SaveDocument();
                                if (this.Saved == false)
                                {
                                    MessageBox.Show("The changes could not be saved.", (ResourceHelper.GetString("Msg_Caption_Text")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                Cancel = true;
                                return;
                            }
                        }
                        else if (sg == DialogResult.No)
                        {
                            // Tell the Engagement that the Excel was closed without saving, so the 
                            // Engagement can discard any changes to this workbook.
                            ClientServices.UndoWorkpaperChanges(this.m_BinderID, this.m_WorkpaperInstanceId);
                            this.Saved = true;


                        }
                        else if (sg == DialogResult.Cancel)
                        {
                            // User canceled closing workbook.
                            Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // Tell the Engagement that the Excel was closed without saving, so the 
                        // Engagement can discard any changes to this workbook.
                        ClientServices.UndoWorkpaperChanges(this.m_BinderID, this.m_WorkpaperInstanceId);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Clean up the UI Dialog Controls, needed as Globals are not accessible
                    // in ThisWorkbook_Shutdown event.
                    if (this.riskDialog != null)
                    {
                        this.riskDialog.Dispose();
                        this.riskDialog = null;
                    }

                    if (this.tipDialog != null)
                    {
                        this.tipDialog.Dispose();
                        this.tipDialog = null;
                    }
                    TraceExcelStatus();
                }
            }
        }

        private void ThisWorkbook_BeforeSave(bool SaveAsUI, ref bool Cancel)
        {
            using (FunctionTimer fTime = new FunctionTimer(SaveAsUI.ToString() + "  " + this.FullName.ToString()))
            {
                try
                {
                    {
                        if (SaveAsUI)
                        {
                            //SaveAs is automatically cancelled because SyvaLor doesn't manage
                            // the WpRecordInfo nor allow saving to different file locations
                            Cancel = true;

                        }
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
    #endregion
        #region Add Risk Menu Handlers

        internal void AddRisk(RiskType riskType)
        {
            using (FunctionTimer fTime = new FunctionTimer())
            {
                try
                {
                    if (!CanShowRisk(riskType, true))
                    {
                        return;
                    }
                    SetInfoToRiskPaneObject();
                    m_InfoToRiskPane.RiskType = riskType;
                    if (riskDialog == null || riskDialog.IsDisposed)
                    {
                        riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    }

                    riskDialog.OnRiskDrillDown -= new RiskDrillDown(riskDialog_OnRiskDrillDown);
                    riskDialog.OnRiskDrillDown += new RiskDrillDown(riskDialog_OnRiskDrillDown);
                    riskDialog.addRiskControl.OnRefreshWorkpaper -= new RefreshWorkpaperFromAddIns(RiskControl_OnRefreshWorkpaper);
                    riskDialog.addRiskControl.OnRefreshWorkpaper += new RefreshWorkpaperFromAddIns(RiskControl_OnRefreshWorkpaper);
                    riskDialog.ShowRiskDialog(m_InfoToRiskPane);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        private void RiskControl_OnRefreshWorkpaper()
        {
            try
            {
                this.Saved = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        private bool CanShowRisk(RiskType riskType, bool showMessage)
        {
            using (FunctionTimer fTime = new FunctionTimer())
            {
                try
                {
                    switch (this.BinderType)
                    {
                        case BinderType.SINGLE:

                            if (riskType == RiskType.Cumulative || riskType == RiskType.Individual)
                            {
                                var messageBoxWithLinkLabel = new MessageBoxWithLinkLabel();
                                if (showMessage)
                                {
                                    messageBoxWithLinkLabel.ShowMessage(ResourceHelper.GetString("Msg_Risk"), ResourceHelper.GetString("Msg_SingleAuditRisk"), ResourceHelper.GetMessageCaption());
                                }
                                return false;
                            }

                            break;

                        case BinderType.GROUP:
                            if (riskType == RiskType.Account || riskType == RiskType.Location)
                            {
                                var messageBoxWithLinkLabel = new MessageBoxWithLinkLabel();
                                if (showMessage)
                                {
                                    messageBoxWithLinkLabel.ShowMessage(ResourceHelper.GetString("Msg_Risk"), ResourceHelper.GetString("Msg_SingleAuditRisk"), ResourceHelper.GetMessageCaption());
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
                return true;
            }
        }
        void riskDialog_OnRiskDrillDown(RiskEventArgs refreshargs)
        {
            DrillDownHelper drilldownhelper = new DrillDownHelper();
            drilldownhelper.DrillDown(refreshargs);
        }
        #endregion

        internal void ShowRiskSummary()
        {
            using (FunctionTimer fTime = new FunctionTimer())
            {
                try
                {
                    SetInfoToRiskPaneObject();
                    m_InfoToRiskPane.RiskType = RiskType.RiskSummary;
                    if (riskDialog == null || riskDialog.IsDisposed)
                    {
                        riskDialog = new AddRiskDialog(m_InfoToRiskPane);
                    }
                    riskDialog.OnRiskDrillDown -= new RiskDrillDown(riskDialog_OnRiskDrillDown);
                    riskDialog.OnRiskDrillDown += new RiskDrillDown(riskDialog_OnRiskDrillDown);
                    riskDialog.ShowRiskDialog(m_InfoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #region Tips menu handlers

        internal void ShowTipDialog(string tipType)
        {
            using (FunctionTimer fTime = new FunctionTimer(tipType))
            {
                try
                {


                    //Get information to build Tip
                    m_InfoToTipPane.TipCategrory = TipCategory.None;
                    m_InfoToTipPane.TipExpression = string.Empty;

                    if (tipType.ToLower() == "viewupdates")
                    {
                        m_InfoToTipPane.TipExpression = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);                        
                        m_InfoToTipPane.TipCategrory = TipCategory.UpdatesForTopic;
                    }
                    if (tipType.ToLower() == "viewanswereffects")
                    {
                        m_InfoToTipPane.TipExpression = ClientServices.GetAnswerAffectInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                        m_InfoToTipPane.TipCategrory = TipCategory.AnswerAffectsForTopic;
                    }
                    
                    //Create the new Tips Dialog object if it does not exist.
                    if (tipDialog == null || tipDialog.IsDisposed)
                        tipDialog = new TipDialog(m_InfoToTipPane);

                    tipDialog.ShowTipDialog();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        #endregion

        public bool IsUserHasCurrentEditorRightForKBA502(string majorContainerListKey)
        {
            try
            {
                BinderServices bs = new BinderServices();
                string primaryTitle = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_titleID);
                if (!bs.IsBinderContainsKBA502(m_BinderID, primaryTitle, majorContainerListKey))
                {
                    string message1;
                    message1 = "Your risk cannot be added because KBA-502S does not exist in the binder for at least one of the selected major programs. Go to New Knowledge Coach Workpaper and insert KBA-502S before adding the risk.";
                    MessageBox.Show(message1, "SyvaLor fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!bs.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_titleID, majorContainerListKey))
                {
                    string indexText = bs.GetIndexAndNameOfKBA502(m_BinderID, m_titleID, majorContainerListKey);
                    string message;
                    message = "You cannot modify risks because you are not the current editor for the following summary of risk assessment workpapers. Become the current editor before adding or editing a risk." + Environment.NewLine + indexText;
                    MessageBox.Show(message, "SyvaLor fx Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        #region Debugging & Tracing
        public void TraceExcelStatus()
        {
            try
            {
                GaldalinTrace.WriteLine("***********************************************************");
                GaldalinTrace.WriteLine(this.Application.Caption.ToString());
                GaldalinTrace.WriteLine("Name : " + this.Name);
                GaldalinTrace.WriteLine("FullName : " + this.FullName.ToString());
                GaldalinTrace.WriteLine("ReadOnly : " + this.ReadOnly.ToString());
                GaldalinTrace.WriteLine("Saved : " + this.Saved.ToString());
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

        

        public void SaveOnStartUp()
        {
            using (FunctionTimer fTime = new FunctionTimer())
            {
                try
                {
                    this.Save();
                    this.Saved = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns an Office COM AddIn object for a given AddIn name.
        /// </summary>
        /// <param name="name">The name of the AddIn.</param>
        /// <param name="errorMessage">The error message, if any, or else String.Empty.</param>
        /// <returns>A Microsoft.Office.Core.COMAddIn object or else null upon failure.</returns>
        private Microsoft.Office.Core.COMAddIn GetActiveCOMAddIn(string name, out string errorMessage)
        {
            using (FunctionTimer ft = new FunctionTimer(name))
            {

                Microsoft.Office.Core.COMAddIn addin = null;
                errorMessage = String.Empty;
                bool convertSucceded = false;

                try
                {

                    object obj = (object)name;

                    try
                    {
                        addin = this.Application.COMAddIns.Item(ref obj);
                    }
                    catch (Exception ex)
                    {
                        // The name must not be registered to an AddIn
                        GaldalinTrace.WriteException(ex);
                    }

                    if (addin != null)
                    {

                        try
                        {
                            // Check if the AddIn is already activated.
                            convertSucceded = addin.Connect;
                            if (convertSucceded == false)
                            {
                                // If found, but not yet activated, then 
                                // attempt to activate it programmatically
                                // then re-examine it.

                                using (new ScopeTimer(name + " is installed but not active; attempting to activate..."))
                                {
                                    try
                                    {
                                        addin.Connect = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        throw;
                                    }
                                }
                                using (new ScopeTimer(name + " status is being rechecked..."))
                                {
                                    try
                                    {
                                        // Recheck the activation status.
                                        convertSucceded = addin.Connect;
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                    }
                                }
                                if (convertSucceded == false)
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
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            convertSucceded = false;
                        }
                        finally
                        {
                            if (convertSucceded == false)
                            {
                                // Make reference to the AddIn null so the GC will clean 
                                // it up.
                                errorMessage = name + " is installed but could not be activated programmatically.";
                                try
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(addin);
                                }
                                catch (Exception ex2)
                                {
                                    GaldalinTrace.WriteException(ex2);
                                }
                                addin = null;
                            }
                        }
                    }
                    else
                    {
                        errorMessage = name + " is not installed.";
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    if (!String.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = errorMessage + "\n";
                    }
                    errorMessage = errorMessage + ex.Message;
                }
                GaldalinTrace.WriteLine(errorMessage);
                return addin;
            }
        }

        public void SetInfoToRiskPaneObject()
        {
            try
            {
                if ((m_InfoToRiskPane == null))
                {
                    m_InfoToRiskPane = new InfoToRiskPane(this.m_BinderID, this.m_titleID, RiskType.LocationAndAccount, this.m_WorkpaperInstanceId, this.Path, Services.BinderServices.GetBinderType(m_BinderID), this.m_TitleData.Type, WorkpaperRenderType.Excel, this.m_titleID, this.m_WorkpaperInstanceId);
                }
                else
                {
                    m_InfoToRiskPane.BinderType = Services.BinderServices.GetBinderType(m_BinderID);
                    m_InfoToRiskPane.WorkingTitleID = Services.BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, this.m_titleID);
                    if ((m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper() != this.m_titleID.Trim().ToUpper()))
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = Services.BinderServices.GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(m_BinderID, this.m_titleID);
                    }
                    else
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = this.m_WorkpaperInstanceId;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void SetInfoToTipPaneObject()
        {
            try
            {
                if ((m_InfoToTipPane == null))
                {
                    BinderType bt = (m_InfoToRiskPane == null) ? BinderServices.GetBinderType(m_BinderID) : m_InfoToRiskPane.BinderType;
                    m_InfoToTipPane = new InfoToTipPane(this.m_BinderID, this.m_titleID, this.m_WorkpaperInstanceId, this.Path, bt, this.m_TitleData.Type);
                    m_InfoToTipPane.TipExpression = string.Empty;
                    m_InfoToTipPane.TipCategrory = TipCategory.None;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        public bool BeforeSaveValidations()
        {
            try
            {
                if ((Globals.ThisWorkbook.ReadOnly))
                {
                    MessageBox.Show((ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly")), (ResourceHelper.GetString("Msg_Caption_Text")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                WorkpaperAttributes wAtt = new WorkpaperAttributes(this.FullName);
                wAtt.ReadFileAttributes();
                if ((wAtt.ReadOnly))
                {
                    MessageBox.Show((ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly")), (ResourceHelper.GetString("Msg_Caption_Text")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }
        public void SaveDocument()
        {
            using (FunctionTimer fTime = new FunctionTimer(this.FullName.ToString()))
            {
                // Calls Engagement to have it start accepting WorkpaperChanges on the server.
                try
                {
                    ClientServices.SaveWorkpaperChanges(Globals.ThisWorkbook.m_BinderID, Globals.ThisWorkbook.m_WorkpaperInstanceId);
                    try
                    {
                        this.Save();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }

                    this.Saved = true;
                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        public bool SaveAsDocument()
        {
            using (FunctionTimer fTime = new FunctionTimer())
            {
                try
                {
                    MessageBox.Show((ResourceHelper.GetString("Msg_SaveAsValidation")), (ResourceHelper.GetString("Msg_Caption_Text")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        #region VSTO generated code

        internal Microsoft.Office.Tools.ActionsPane ActionsPane;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        internal Microsoft.Office.Interop.Excel.Application ThisApplication;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        private object missing;

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.ThisApplication = this.GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
            Globals.ThisWorkbook = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).IsCacheInitialized)
            {
                ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).StartCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).StopCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).IsCached(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.ActionsPane.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.ActionsPane.EndInit();
            this.EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.ActionsPane = Globals.Factory.CreateActionsPane(null, null, "ActionsPane", "ActionsPane", this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).NeedsFill(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            this.ActionsPane.Dispose();
            base.OnShutdown();
        }

        #endregion
    }

    #endregion
}
