/*
 * Loads a workpaper's settings from the document and connects it to the ribbon, licensing, menu
 * and task-pane components. ReadCustomDocumentProperty copies custom document properties into
 * fields that later steps use: SetupLicence passes m_TitleID, and the pane and ribbon setup rely
 * on the shared Facade. Most steps catch and trace their own exceptions, so a failure leaves that
 * part uninitialised and loading goes on. LoadDocumentOpenXml and InitializeWorkpaperElements
 * rethrow after tracing, so their failures reach the caller.
 */
using System;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Word;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Interface.KCRTServices;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.UserControl.Definitions;
using Galdalin.KnowledgeCoach.UserControl.PaneForms.IonDesign;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CCW.Models;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Exceptions;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : IWorkpaper, IWorkPaperData
    {
        #region Internal Methods
        /// <summary>
        /// Each property is read in its own try block, so a missing or malformed property leaves
        /// only that field at its previous value and the remaining properties are still read.
        /// </summary>
        private void ReadCustomDocumentProperty()
        {
            try
            {
                object categoryKey = CustomDocProperties.CDP_WorkpaperType;
                object auditAreakey = CustomDocProperties.CDP_WorkpaperAuditarea;
                object workPaperKey = CustomDocProperties.CDP_WorkpaperInstanceID;
                object isBinderKey = CustomDocProperties.CDP_BinderID;
                object shwPSPsKey = CustomDocProperties.CDP_ShowProgramStepPane;
                object docIDKey = CustomDocProperties.CDP_TitleID;
                object lastCCIdKey = CustomDocProperties.LastContentControlId;
                // This key is the same CDP_WorkpaperAuditarea key as auditAreakey, so
                // strWorkpaperAuditarea and m_workPaperAuditAreaID end up holding the same
                // property value.
                object woraAreaIdKey = CustomDocProperties.CDP_WorkpaperAuditarea;
                object hasBeenSignedOff = CustomDocProperties.CDP_HasBeenSignedOff;
                // If this cast or the CustomDocumentProperties lookup throws, no inner block runs
                // and control goes straight to the outer catch and its message box.
                Office.DocumentProperties custDocProperties = (Office.DocumentProperties)Globals.WorkPaperDocument.CustomDocumentProperties;

                try
                {
                    //pull the workpaper type
                    strWorkPaperType = custDocProperties[categoryKey].Value.ToString();
                    GaldalinTrace.WriteLine("Workpaper Properties : " + strWorkPaperType);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + categoryKey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //pull the Workpaper audit area
                try
                {
                    strWorkpaperAuditarea = custDocProperties[auditAreakey].Value.ToString();
                    GaldalinTrace.WriteLine("Workpaper Audit Area : " + strWorkpaperAuditarea);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + auditAreakey.ToString());
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    //Does the workpaper have a Program Step Pane or is it a Diagnostic
                    bShowProgramStepPane = CommonFunctions.GetBoolSafely(custDocProperties[shwPSPsKey].Value.ToString(), false);
                    GaldalinTrace.WriteLine("Show Program Step : " + bShowProgramStepPane.ToString());
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + shwPSPsKey.ToString());
                    // When the pane property cannot be read at all, the flag falls back to
                    // IsWorkPaperAUDType(). A value that is present but not a valid bool instead
                    // gets GetBoolSafely's default of false.
                    bShowProgramStepPane = IsWorkPaperAUDType();
                    GaldalinTrace.WriteException(ex);
                }
                //instance ID
                try
                {
                    m_WorkpaperInstanceId = custDocProperties[workPaperKey].Value.ToString();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + workPaperKey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //audit area
                try
                {
                    //pull the Workpaper audit area
                    m_workPaperAuditAreaID = custDocProperties[woraAreaIdKey].Value.ToString();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + auditAreakey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //BinderId
                try
                {
                    // The binder id read here is what later ties the workpaper to its binder.
                    m_BinderID = custDocProperties[isBinderKey].Value.ToString();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + isBinderKey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //Has Signed Off
                try
                {
                    //Has the workpaper been signed off
                    m_WPHasBeenSignedOff = bool.Parse(custDocProperties[hasBeenSignedOff].Value.ToString());
                }
                catch (Exception ex)
                {
                    // bool.Parse accepts only "True" or "False", ignoring case, so any other text
                    // throws FormatException here and m_WPHasBeenSignedOff keeps its earlier
                    // value.
                    GaldalinTrace.WriteLine("Error Reading CDP " + hasBeenSignedOff.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //TitleID
                try
                {
                    //pull the Title ID
                    m_TitleID = custDocProperties[docIDKey].Value.ToString();
                    // GetTitleVersion runs only if the title id was read; if it throws, the error
                    // is logged under the title property name even though the id itself was read.
                    m_TitleData = ContentLibrary.ContentLibrary.GetTitleVersion(m_TitleID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + docIDKey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
                //initialize the id of the last CC used
                try
                {
                    // Convert.ToInt32 accepts a numeric value or a numeric string, so "42" gives
                    // 42. A null Value gives 0, while non-numeric text throws and leaves the
                    // previous counter.
                    m_LastContentControlId = Convert.ToInt32(custDocProperties[lastCCIdKey].Value);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("Error Reading CDP " + lastCCIdKey.ToString());
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Only failures outside the per-property blocks reach this message, so individual
                // missing properties never show a dialog.
                System.Windows.Forms.MessageBox.Show("Error Reading CDP");
            }
        }

        /// <summary>
        /// Both checks only create objects when they are missing, so calling this again keeps the
        /// existing cache and any roll-forward view state already stored in it.
        /// </summary>
        private void LoadCachedData()
        {
            //Idea put in here any cached data, that needs to persist over the life of the document
            try
            {
                if (CachedData == null)
                {
                    CachedData = new CachedDataStore();
                }

                if (CachedData.RollForwardSettingsViewStateInfo == null)
                {
                    //Load System RF settings
                    CachedData.RollForwardSettingsViewStateInfo = new TableRFSettingsViewStateList();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The helper reports problems through bShowMessage. The ribbon is wired up only when that
        /// flag is false, the add-in was found and its Object implements
        /// ICommunicateOfficeToRibbon.
        /// </summary>
        private void SendEngagementRibbonObjectInterface()
        {
            string strRibbonAddin = "Galdalin.Ribbon.WordAddIn";
            bool bShowMessage = false;

            try
            {
                Microsoft.Office.Core.COMAddIn addin = WordLibrary.GetActiveCOMAddIn(Facade, strRibbonAddin, out bShowMessage);
                if (!bShowMessage)
                {
                    // If the helper returns a null add-in without setting the flag, nothing is
                    // registered and no message is shown.
                    if ((addin != null))
                    {
                        ICommunicateOfficeToRibbon objKCRibbon = addin.Object as ICommunicateOfficeToRibbon;

                        if (objKCRibbon != null)
                        {
                            this.m_kcRibbon = new KCRibbon(objKCRibbon);
                            this.m_kcRibbon.Word = Facade;
                            // The ribbon add-in keeps the wrapper keyed by this document's full
                            // name, so the document is registered under the path it has at this
                            // point.
                            objKCRibbon.RegisterDocument(this.FullName, this.m_kcRibbon);
                        }
                        else
                        {
                            bShowMessage = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                bShowMessage = true;
            }
            finally
            {
                // The finally block shows a single message for any of the three failure routes:
                // the helper flag, a missing interface or an exception.
                if (bShowMessage)
                {
                    System.Windows.Forms.MessageBox.Show("Error initializing : " + strRibbonAddin);
                }
            }
        }

        /// <summary>
        /// The licence is looked up by binder and checked against m_TitleID, so it depends on
        /// ReadCustomDocumentProperty having run. Errors are only traced, which can leave kcLicence
        /// unset.
        /// </summary>
        private void SetupLicence()
        {
            try
            {
                kcLicence = ClientServices.GetWorkpaperLicence(this.BinderId);

                Factory.GetLicenceCheck().SetupLicence(kcLicence, this.m_TitleID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        internal void LoadDocumentOpenXml()
        {
            try
            {
                // WordOpenXML is read once as a string, so m_DocumentOpenXml reflects the document
                // only as it was at this call; later edits need another call.
                this.m_DocumentOpenXml = new OpenXmlDocument(this.WordOpenXML);


            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// New collections replace any earlier ones. The add handlers are attached before the loop,
        /// so any events raised while existing tables are added reach them.
        /// </summary>
        private void InitializeWorkpaperElements()
        {
            try
            {
                //Tables
                TableList = new TablesCollection(this);
                TableList.Word = Facade;
                TableList.OnTableAdded += new TableAdded(Tables_OnTableAdded);

                //Paragraphs
                ParagraphList = new ParagraphCollection(this);
                ParagraphList.Word = Facade;
                ParagraphList.OnParagraphAdded += new ParagraphAdded(Paragraphs_OnParagraphAdded);

                Microsoft.Office.Interop.Word.Bookmark oBookMark = null;
                //cycle through the tables, adding the ones that have a table bookmark
                foreach (Microsoft.Office.Interop.Word.Table tbl in Document.Tables)
                {
                    // Only tables whose range carries a bookmark that GetTableBookMark recognises
                    // are tracked; other tables are skipped. No paragraphs are added here.
                    oBookMark = WordLibrary.GetTableBookMark(tbl.Range.Bookmarks);
                    if (oBookMark != null)
                    {
                        TableList.AddWordElement(oBookMark);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The exception is rethrown after tracing so the caller can stop loading when the
                // table and paragraph lists could not be built.
                throw;
            }
        }


        private void RegisterDocumentInProgramStepAddin()
        {
            try
            {
                // The pane info object is filled first because the registration call below sends
                // m_InfoToProgramStepPane to the add-in.
                SetInfoToProgramStepPaneObject();

                // The controller is created only once and reused on later calls, so repeated
                // registration does not replace its Word facade.
                if (this.PSPaneHelper == null)
                {
                    this.PSPaneHelper = new ProgramStepPaneController();
                    this.PSPaneHelper.Word = Facade;
                }
                this.PSPaneHelper.RegisterProgramStepAddin(m_InfoToProgramStepPane, DocumentCommands);
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private void SetupMenu()
        {
            try
            {
                // Each call builds a new menu manager and subscribes the click handler to it.
                menuManager = new KCContextMenuManager(this.Application, Facade);
                menuManager.ContextMenuClicked += new MenuItemClickedEventHandler(menuManager_ContextMenuClicked);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The steps run in order: create the controller, fill m_InfoToDiagnosticPane, register and
        /// then refresh. An exception at any step skips the rest, so bDiagnosticAddinRegistered
        /// becomes true only when every step succeeded.
        /// </summary>
        private void InitializeDiagnosticPaneController()
        {
            try
            {
                this.DiagnosticPaneController = new DiagnosticPaneController();
                this.DiagnosticPaneController.Word = Facade;

                SetInfoToDiagnosticPaneObject();

                this.DiagnosticPaneController.RegisterDiagnostic(m_InfoToDiagnosticPane, DocumentCommands);

                this.DiagnosticPaneController.RefreshDiagnostics();

                this.bDiagnosticAddinRegistered = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Internal Methods
    }
}
