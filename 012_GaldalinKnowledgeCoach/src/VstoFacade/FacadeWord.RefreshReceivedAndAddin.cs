using System;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.Interface;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Office.Tools.Word.Extensions;
using Microsoft.Office.Tools.Word;
using Galdalin.CommonLibrary.Tracing;
using System.Threading;
using Tracing = Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Microsoft.Office.Core;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Interface.Helpers;
using System.Dynamic;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using System.Reflection;
using System.Windows.Threading;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.KnowledgeCoach.Interface.Loggers;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface.CommandProcessors;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Diagnostics.CodeAnalysis;


namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord : Galdalin.KnowledgeCoach.Word.BusinessLogic.IWorkpaperUI, IWorkPaperData, Galdalin.KnowledgeCoach.Interface.IWordCallback, Galdalin.KnowledgeCoach.OpenXMLWordRenderer.IRefreshableWorkpaper, Galdalin.KnowledgeCoach.Interface.IWorkpaper
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        private object missing = global::System.Type.Missing;


        internal string strWorkPaperType = string.Empty;
        internal string strWorkpaperAuditarea = string.Empty;

        internal string m_lastContentControlText = string.Empty;
        internal string m_WorkpaperInstanceId = string.Empty;
        internal string m_BinderID = string.Empty;
        internal string m_TitleID = string.Empty;

        string m_selectedTableID = string.Empty;

        internal Galdalin.KnowledgeCoach.DataObjects.CellData m_CellData = new Galdalin.KnowledgeCoach.DataObjects.CellData();
        internal int m_LastContentControlId = -1;
        internal string m_workPaperAuditAreaID = string.Empty;


        internal object m_LockObjectForProtection = new object();

        internal Galdalin.KnowledgeCoach.Interface.RolledForwardItemInfoList m_RolledForwardItemInfoList = new Galdalin.KnowledgeCoach.Interface.RolledForwardItemInfoList();

        internal string m_selectedParagraphText = string.Empty;
        internal Galdalin.KnowledgeCoach.Word.GlobalVariables GlobalVariables = new Galdalin.KnowledgeCoach.Word.GlobalVariables();

        internal NativeWindow nw = new NativeWindow();
        IntPtr m_WindowHandle = IntPtr.Zero;
        internal object thisLock = new object();

        internal string m_LoggedInUserID = string.Empty;
        internal string m_ComputerName = string.Empty;

        private List<object> OrderedElements = new List<object>();

        internal bool bDiagnosticStartBottom = true;

        List<WorkpaperTable> refreshTableList = new List<WorkpaperTable>();

        public bool AutomaticRefresh = true;

        public RolledForwardItemInfoList ResolvedRolledForwardItemList = new RolledForwardItemInfoList();


		private bool IsSelectedTable(Galdalin.KnowledgeCoach.Word.BusinessLogic.WordTable table)
        {
            return table.ElementBookmark.Name.ToUpper() == m_selectedTableID.ToUpper();
        }

        public void OnWorkpaperRefreshReceivedCall()
        {
            try
            {
                GlobalVariables.Timer = DateTime.Now;
                TimeSpan delayTime = GlobalVariables.Timer - GlobalVariables.UpdateCellTimer;
                m_UIDis.Invoke(new Galdalin.KnowledgeCoach.Word.BusinessLogic.CallBackRefreshRecieved(RefreshRecieved));
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        public void RefreshRecieved()
        {
            using (FunctionTimer refreshTimer = new FunctionTimer())
            {
                try
                {
                    RemoveDocumentProtection();
                    EnsureEnteredContentControlSavedToBDS(false);
                    WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing = true;
                    GlobalVariables.FloatieDisplaying = false;

                    SuspendWordScreenRefresh();

                    Galdalin.KnowledgeCoach.Word.ElementSelection selection = Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetElementSelectionIDs(WorkPaperDocument.Application.Selection, this);
                    if (selection != null)
                    {
                        this.m_selectedTableID = selection.TableBookMarkID;
                    }

                    this.RefreshWorkPaper();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    // The refresh did not start, so its completion will not clear the flag or
                    // put the protection back.
                    WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing = false;
                    CheckAndApplyDocumentProtection();
                }
                finally
                {
                    ResumeWordScreenRefresh();
                }
            }
        }

    }

    public partial class FacadeWordAddin
    {
        private Dictionary<string, Microsoft.Office.Tools.CustomTaskPane> m_TaskPaneList = new Dictionary<string, Microsoft.Office.Tools.CustomTaskPane>();
        private Dictionary<string, IDocumentCommands> m_DocumentCommands = new Dictionary<string, IDocumentCommands>();
        private List<Galdalin.KnowledgeCoach.WordAddIn.PendingTaskPane> PendingSetupTaskPaneList = new List<Galdalin.KnowledgeCoach.WordAddIn.PendingTaskPane>();
        private IKCAddinCommands KCAddInCommands = null;
        private bool m_StartupEventReceived = false;

        public Microsoft.Office.Tools.AddInBase ThisAddin { get; set; }
        public Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes { get; set; }
        public Microsoft.Office.Tools.SmartTagCollection VstoSmartTags { get; set; }
        public Microsoft.Office.Interop.Word.Application Application { get; set; }

        #region Methods

        public void SetUpTaskPane(Microsoft.Office.Interop.Word.Document document, IDocumentCommands docCommands, IPaneHelper paneControl, string title)
        {
            //////////////////////////////////////////////////
            //These were happening even when no KC document exists
            //would cause breakage, and memory leaks.
            //////////////////////////////////////////////////

            try
            {
                if (IsKnowledgeCoachDocument(document))
                {
                    string id = GetAddInID(document, title);

                    if (m_StartupEventReceived == false)
                    {
                        //it's possible for KC2003 docs to create the addin, and the hwnd is not correctly
                        //setup during Microsoft.Office.Tools.Word.Factory.GetManager(document)
                        //in the above function
                        //the fix is to wait until this.Application_Startup event fires, at which point
                        //the hwnd for all documents seems to exist correctly

                        GaldalinTrace.WriteLine("*** SetupCustomTaskPane() deferred until AddIn Startup event ***");
                        PendingSetupTaskPaneList.Add(new Galdalin.KnowledgeCoach.WordAddIn.PendingTaskPane(document, docCommands, paneControl, title));
                    }
                    else//we have already received our Main AddIn startup event
                    {
                        Microsoft.Office.Tools.CustomTaskPane pane = this.CustomTaskPanes.Add(paneControl.UI as System.Windows.Forms.UserControl, title, document.ActiveWindow);
                        if (m_TaskPaneList.ContainsKey(id))
                        {
                            m_TaskPaneList.Remove(id);
                        }
                        m_TaskPaneList.Add(id, pane);

                        //get rid of any older object first
                        if (m_DocumentCommands.ContainsKey(id))
                        {
                            m_DocumentCommands.Remove(id);
                        }

                        //add our new dictionary item
                        m_DocumentCommands.Add(id, docCommands);

                        pane.Visible = false;
                        pane.Width = 285;
                        pane.VisibleChanged+= taskPane_VisibleChanged;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        public void RegisterDocument(Microsoft.Office.Interop.Word.Document doc, IDocumentCommands docCommands, IPaneHelper paneControl, string paneTitle)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    this.SetUpTaskPane(doc, docCommands, paneControl, paneTitle);
                    return;

                }
                catch (Exception exc)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        public Microsoft.Office.Tools.CustomTaskPane GetActivePaneData(Microsoft.Office.Interop.Word.Document doc, string paneTitle)
        {
            using (FunctionTimer t = new FunctionTimer(doc != null ? doc.Name : ""))
            {
                try
                {
                    string id = GetAddInID(doc, paneTitle);

                    if (id != string.Empty)
                    {
                        if (m_TaskPaneList.ContainsKey(id))
                        {
                            return m_TaskPaneList[id];
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return null;
            }
        }
        #region AddIn events

        public void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    m_StartupEventReceived = true;
                    //we now have received our first real AddIn Startup event
                    //here we can create all our pending task panes that we deferred creation for

                    foreach (Galdalin.KnowledgeCoach.WordAddIn.PendingTaskPane item in PendingSetupTaskPaneList)
                    {
                        SetUpTaskPane(item.Document, item.DocumentCommand, item.PaneControl, item.PaneTitle);
                    }

                    PendingSetupTaskPaneList.Clear();  //done with our list
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }
        public void Application_DocumentChange()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
            }
        }
        #endregion

        public object RequestComAddInAutomationService()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    GaldalinTrace.WriteAssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
                    this.WireApplicationLevelEvents();
                    //catch inappropriately reconnecting an AddIn twice without disconnecting.
                    if (KCAddInCommands == null)
                    {
                        Galdalin.KnowledgeCoach.WordAddIn.KCAddInCommands kcAddinCommands;
                        kcAddinCommands = new Galdalin.KnowledgeCoach.WordAddIn.KCAddInCommands();
                        kcAddinCommands.WordAddin = this;
                        KCAddInCommands = kcAddinCommands;
                    }
                }
                catch (Exception exc)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                }

                return KCAddInCommands;
            }
        }

        public void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
            }
        }




        /// <param name="doc">takes a word document object and generates a unique ID for it based on the unique workpaper ID </param>
        /// <param name="taskPaneType">takes the document and generates a unique task pane ID</param>
        public static string GetAddInID(Microsoft.Office.Interop.Word.Document doc, string taskPaneType)
        {
            try
            {
                string workpaperInstanceID = FacadeWordAddin.GetDocumentProperty(doc, CustomDocProperties.CDP_WorkpaperInstanceID, false);
                string binderID = FacadeWordAddin.GetDocumentProperty(doc, CustomDocProperties.CDP_BinderID, false);
                if (!string.IsNullOrEmpty(binderID) && !string.IsNullOrEmpty(workpaperInstanceID))
                {
                    return (binderID + "|" + workpaperInstanceID + "|" + taskPaneType).Trim().ToUpper();
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return "";
        }

        public static string GetDocumentProperty(Microsoft.Office.Interop.Word.Document doc, string propertyName, bool exceptionIfMissing)
        {
            string propertyObjectAsString = string.Empty;
            try
            {
                var documentProperties = (DocumentProperties)doc.CustomDocumentProperties;
                if (documentProperties[propertyName] != null)
                {
                    propertyObjectAsString = documentProperties[propertyName].Value.ToString();
                }
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(propertyObjectAsString))
            {
                if (exceptionIfMissing)
                {
                    throw new System.ApplicationException("Could not find Custom Document Property: " + propertyName);
                }
            }
            GaldalinTrace.WriteLine("CDP " + propertyName + ": " + propertyObjectAsString);

            return propertyObjectAsString;
        }
        public static bool IsKnowledgeCoachDocument(Microsoft.Office.Interop.Word.Document Doc)
        {
            try
            {
                object isKCDocument;
                isKCDocument = FacadeWordAddin.GetDocumentProperty(Doc, CustomDocProperties.CDP_IsKCDocument, false).ToString();
                if (isKCDocument != null && !string.IsNullOrEmpty(isKCDocument.ToString()) && isKCDocument.ToString().ToUpper().Trim().Equals("TRUE"))
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

            return false;

        }

        public void ShowTaskPane(string taskPaneTitle)
        {
            try
            {
                Microsoft.Office.Tools.CustomTaskPane pane = this.GetActivePaneData(this.Application.ActiveDocument, taskPaneTitle);
                if (pane != null)
                {
                    if (!pane.Visible)
                    {
                        pane.Visible = true;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        public void ShowHideActionPane(string taskPaneTitle, bool bVisible)
        {
            try
            {
                Microsoft.Office.Tools.CustomTaskPane pane = this.GetActivePaneData(this.Application.ActiveDocument, taskPaneTitle);
                if (pane != null)
                {
                    if (pane.Visible != bVisible)
                    {
                        pane.Visible = bVisible;
                    }
                    if (bVisible == false)
                    {
                        pane.Control.Dispose();
                        m_TaskPaneList.Remove(GetAddInID(this.Application.ActiveDocument, taskPaneTitle));
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

        }

        public void ToggleActionPaneVisible(string taskpaneTitle)
        {
            Microsoft.Office.Tools.CustomTaskPane pane = GetActivePaneData(this.Application.ActiveDocument, taskpaneTitle);
            if (pane != null)
            {
                if (taskpaneTitle == "")
                {
                    pane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionBottom;
                }
                pane.Visible = !pane.Visible;
            }
        }

        public void ToggleActionPaneVisible(string taskpaneTitle, bool bStartBottom)
        {
            Microsoft.Office.Tools.CustomTaskPane pane = GetActivePaneData(this.Application.ActiveDocument, taskpaneTitle);
            if (pane != null)
            {
                if (bStartBottom)
                {
                    pane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionBottom;
                }
                pane.Visible = !pane.Visible;
            }
        }

        public void ShowTaskPane(string taskpaneTitle, bool bStartBottom)
        {
            Microsoft.Office.Tools.CustomTaskPane pane = GetActivePaneData(this.Application.ActiveDocument, taskpaneTitle);
            if (pane != null)
            {
                if (bStartBottom)
                {
                    pane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionBottom;
                }
                if (!pane.Visible)
                {
                    pane.Visible = true;
                }
            }
        }

        public bool IsPanevisible(string taskPaneTitle)
        {
            Microsoft.Office.Tools.CustomTaskPane pane = GetActivePaneData(this.Application.ActiveDocument, taskPaneTitle);
            if (pane != null && pane.Visible)
            {
                return true;
            }
            return false;
        }

        public void taskPane_VisibleChanged(object sender, System.EventArgs e)
        {
            try
            {
                string id = GetAddInID(this.Application.ActiveDocument, ((Microsoft.Office.Tools.CustomTaskPane)sender).Title);

                IDocumentCommands docCommands = null;
                if (this.m_DocumentCommands.TryGetValue(id, out docCommands))
                {
                    docCommands.PaneVisibleChange(((Microsoft.Office.Tools.CustomTaskPane)sender).Title);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion


        public void InternalStartup()
        {
            this.ThisAddin.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.ThisAddin.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
