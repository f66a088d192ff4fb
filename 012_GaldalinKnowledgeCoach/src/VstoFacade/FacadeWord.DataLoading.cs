/*
 * Loads a workpaper's saved state when a Word document is opened and connects the document to the
 * ribbon add-in, the program step and diagnostic panes, the context menu and the licence check.
 * ReadCustomDocumentProperty copies identifiers and flags from the document's custom properties
 * into fields, then uses the binder and instance IDs it just read to fetch workpaper info from
 * DataStorage. Later steps read some of those fields: SetupLicence passes m_TitleID. Most methods
 * trace exceptions and carry on, so a failure leaves a field unset. LoadDocumentOpenXml and
 * InitializeWorkpaperElements instead rethrow to their caller.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Schema;
using System.Xml.Xsl;
using Galdalin.KnowledgeCoach.Word.Commands;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.PersistentBDS;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ComInterfaces;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using O15_Core = Microsoft.Office.Core;


namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
        #region Data Loading
        /// <summary>
        /// Each property is read in its own try block, so one missing or malformed property only
        /// leaves its field at its previous value while the others still load. A null Value fails
        /// on ToString and is handled the same way.
        /// </summary>
        public void ReadCustomDocumentProperty()
        {
            try
            {
                //  store some info in custom document properties 
                //     ShowProgramStepPane = 1
                //     BinderID = 98234ee0889
                //     WorkpaperInstanceID = wefjka-234--234-234-f

                Object cdp_wptype = CustomDocProperties.CDP_WorkpaperType;
                Object cdp_aa = CustomDocProperties.CDP_WorkpaperAuditarea;
                Object cdp_wpid = CustomDocProperties.CDP_WorkpaperInstanceID;
                Object cdp_binderid = CustomDocProperties.CDP_BinderID;
                Object cdp_showprogramsteppane = CustomDocProperties.CDP_ShowProgramStepPane;
                Object cdp_TitleID = CustomDocProperties.CDP_TitleID;
                Object cdp_lastcontentcontrolid = CustomDocProperties.LastContentControlId;
                Object cdp_workpaperauditarea = CustomDocProperties.CDP_WorkpaperAuditarea;
                Object cdp_hasbeensignedoff = CustomDocProperties.CDP_HasBeenSignedOff;
                // The Office core DocumentProperties collection is indexed by the property-name
                // objects prepared above.
                O15_Core.DocumentProperties customDocumentProperties = (O15_Core.DocumentProperties)WorkPaperDocument.CustomDocumentProperties;
				try
                {
                    // The property value is stored as text; its ToString result is kept as-is.
                    strWorkPaperType = customDocumentProperties[cdp_wptype].Value.ToString();
                    GaldalinTrace.WriteLine("Workpaper Properties : " + strWorkPaperType);
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_wptype.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    // cdp_aa and cdp_workpaperauditarea both hold CDP_WorkpaperAuditarea, so this
                    // field and m_workPaperAuditAreaID below receive the same value.
                    strWorkpaperAuditarea = customDocumentProperties[cdp_aa].Value.ToString();
                    GaldalinTrace.WriteLine("Workpaper Audit Area : " + strWorkpaperAuditarea);
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_aa.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    // A readable value is converted with false as the second argument to
                    // GetBoolSafely.
                    bShowProgramStepPane = CommonFunctions.GetBoolSafely(customDocumentProperties[cdp_showprogramsteppane].Value.ToString(),false);
                    GaldalinTrace.WriteLine("Show Program Step : " + bShowProgramStepPane.ToString());
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_showprogramsteppane.ToString());
                    // When the property cannot be read, pane visibility falls back to
                    // IsWorkPaperAUDType() rather than to false.
                    bShowProgramStepPane = IsWorkPaperAUDType();
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    m_WorkpaperInstanceId = customDocumentProperties[cdp_wpid].Value.ToString();
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_wpid.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    m_workPaperAuditAreaID = customDocumentProperties[cdp_workpaperauditarea].Value.ToString();
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_workpaperauditarea.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }


                try
                {
                    m_BinderID = customDocumentProperties[cdp_binderid].Value.ToString();
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_binderid.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
                    // whitespace allowed). Any other text throws and leaves m_WPHasBeenSignedOff
                    // unchanged.
                    m_WPHasBeenSignedOff = bool.Parse(customDocumentProperties[cdp_hasbeensignedoff].Value.ToString());
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_hasbeensignedoff.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    m_TitleID = customDocumentProperties[cdp_TitleID].Value.ToString();
                    // The title version is looked up only after the ID has been read. If the
                    // lookup throws, m_TitleID is already set but m_TitleData is not, and the
                    // trace still names the TitleID property.
                    m_TitleData = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetTitleVersion(m_TitleID);
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_TitleID.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                try
                {
                    // Convert.ToInt32 works on the raw Value, so a numeric property converts
                    // directly. A non-numeric string throws FormatException, and a value above
                    // int.MaxValue throws OverflowException.
                    m_LastContentControlId = Convert.ToInt32(customDocumentProperties[cdp_lastcontentcontrolid].Value);
                }
                catch (Exception galdalin)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + cdp_lastcontentcontrolid.ToString());
                    GaldalinTrace.WriteException(galdalin);
                }

                // This line sits outside the per-property guards. If the instance ID was never
                // read (null), new Guid throws ArgumentNullException; a malformed ID throws
                // FormatException. Either way the outer catch below handles it and m_WorkpaperInfo
                // is not updated.
                m_WorkpaperInfo = DataStorage.GetWorkpaperInfo(new Interface.BinderInfo(m_BinderID), new Guid(m_WorkpaperInstanceId));
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
                // Only a failure that reaches the outer try is shown to the user; failures on
                // single properties are only traced.
                MessageBox.Show("Error Reading CDP");
            }

        }


        /// <summary>
        /// Objects are created only when missing, so calling this again keeps any cached data and
        /// view-state list that already exist.
        /// </summary>
        public void LoadCachedData()
        {
            try
            {
                if (CachedData == null)
                {
                    CachedData = new CachedDataStore();
                }

                if (CachedData.RollForwardSettingsViewStateInfo == null)
                {
                    CachedData.RollForwardSettingsViewStateInfo = new TableRFSettingsViewStateList();
                }
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
            }
        }

       /// <summary>
       /// Finds the ribbon COM add-in by name. If the object it exposes implements
       /// ICommunicateOfficeToRibbon, it is wrapped in a KCRibbon and this document is registered
       /// under its full path.
       /// </summary>
       public void SendEngagementRibbonObjectInterface()
        {
            //AddIn Invalid/unregistered
            string strAddinName = "Galdalin.Ribbon.WordAddIn";
            bool bError = false;
            try
            {
                O15_Core.COMAddIn activeAddIn = WordLibrary.GetActiveCOMAddIn(this, strAddinName, out bError);
                // A null add-in with no error reported ends the method quietly, without the
                // message box.
                if (!bError && activeAddIn != null)
                {
                    ICommunicateOfficeToRibbon addinInterface = activeAddIn.Object as ICommunicateOfficeToRibbon;
                    if (addinInterface != null)
                    {
                        m_kcRibbon = new KCRibbon(addinInterface);
                        m_kcRibbon.Word = this;
                        addinInterface.RegisterDocument(WorkPaperDocument.FullName, m_kcRibbon);
                    }
                    else
                    {
                        // An add-in whose object does not implement the expected interface counts
                        // as an error.
                        bError = true;

                    }
                }
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
                bError = true;
            }

            // Every failure path (an error from the lookup, the wrong interface, or an exception)
            // leads to this single message.
            if (bError)
            {
                MessageBox.Show("Error initializing : " + strAddinName);
            }
        }


		/// <summary>
		/// A failure here is only traced, so kcLicence and the licence check stay as they were.
		/// </summary>
		public void SetupLicence()
        {
            try
            {
                kcLicence = ClientServices.GetWorkpaperLicence(BinderId);
                Factory.GetLicenceCheck().SetupLicence(kcLicence, m_TitleID);
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
            }
        }


        public void LoadDocumentOpenXml()
        {
            try
            {
                // WordOpenXML is the document's current content as one XML string, so the parsed
                // copy reflects the document only at the moment of this call.
                m_DocumentOpenXml = new OpenXmlDocument(WorkPaperDocument.WordOpenXML);
            }
            catch(Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
                // throw; rethrows while keeping the original stack trace, so the caller sees why
                // parsing failed.
                throw;
            }
            
        }

        /// <summary>
        /// Builds new table and paragraph collections on each call. Handlers are attached before
        /// tables are added, so any OnTableAdded event raised while the list fills reaches
        /// Tables_OnTableAdded. Any exception is traced and rethrown.
        /// </summary>
        public void InitializeWorkpaperElements()
        {
            try
            {
                //Create Table List
                TableList = new WordTablesCollection(this);
                TableList.Word = this;
                TableList.OnTableAdded += new TableAdded(Tables_OnTableAdded);

                //Create Paragraph List
                ParagraphList = new WordParagraphCollection(this);
                ParagraphList.Word = this;
                ParagraphList.OnParagraphAdded += new ParagraphAdded(Paragraphs_OnParagraphAdded);
                
                // Only tables for which GetTableBookMark returns a bookmark are added; any other
                // tables in the document are skipped. The paragraph collection gets no elements in
                // this method.
                Bookmark b = null;
                //GET ALL TABLES
                foreach (Table t in WorkPaperDocument.Tables)
                {
                    //Get Tables BookMark
                    b = WordLibrary.GetTableBookMark(t.Range.Bookmarks);


                    //Add table to the list if its is knowledge coach table
                    if (b != null)
                    {
                        TableList.AddWordElement(b);
                    }
                }

            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
                throw;
            }
        }



        /// <summary>
        /// SetInfoToProgramStepPaneObject runs first so that m_InfoToProgramStepPane is filled
        /// before registration. The controller is created only once and reused on later calls.
        /// </summary>
        public void RegisterDocumentInProgramStepAddin()
        {
            try {
                //register the document with Program Step
                SetInfoToProgramStepPaneObject();
                if (PSPaneHelper == null)
                {
                    PSPaneHelper = new ProgramStepPaneController();
                    PSPaneHelper.Word = this;
                }
                PSPaneHelper.RegisterProgramStepAddin(m_InfoToProgramStepPane, DocumentCommands);
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
            }
        }

        /// <summary>
        /// Creates a new menu manager for the Word application on each call and subscribes this
        /// class's handler to its click event.
        /// </summary>
        public void SetupMenu()
        {
            try
            {
                //Handle menu modification
                menuManager = new KCContextMenuManager(WorkPaperDocument.Application, this);
                menuManager.ContextMenuClicked += new MenuItemClickedEventHandler(menuManager_ContextMenuClicked);
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
            }
        }

        
        /// <summary>
        /// The steps run in order: the controller gets this facade, the info object is built, then
        /// registered and refreshed. bDiagnosticAddinRegistered becomes true only if every step
        /// succeeds, because any exception skips it.
        /// </summary>
        public void InitializeDiagnosticPaneController()
        {
            try
            {
                DiagnosticPaneController = new Galdalin.KnowledgeCoach.Word.DiagnosticPaneController();
                DiagnosticPaneController.Word = this;
                SetInfoToDiagnosticPaneObject();
                DiagnosticPaneController.RegisterDiagnostic(m_InfoToDiagnosticPane, DocumentCommands);
                DiagnosticPaneController.RefreshDiagnostics();
                bDiagnosticAddinRegistered = true;
            }
            catch (Exception galdalin)
            {
                GaldalinTrace.WriteException(galdalin);
            }
        }

        #endregion Data Loading

    }
}
